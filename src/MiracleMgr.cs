/*
 * Tracks the world-wonder battle for the client: the wonder resource record, the attacking and
 * defending march lists, the current battle title and loser, name titles, minor wonders and occupy
 * records. Server pushes come in through the public update methods. Each update stores the new
 * data and then calls the matching notifier on Game. UpDateMiracleData must run first to create
 * ActionList and GuardList; until then UpdataAction and UpdataGuard return at once. During the
 * result state (waring_state 3) removals are held back by IsDelMarch, so that LosepPlayer's march
 * can be updated in place instead of removed.
 */
using UnityEngine;
using net_pb;
using System;
using System.Collections.Generic;
public class MiracleMgr
{
	private PBRss _miracleWorld;

	/// <summary>
	/// Defending marches. This is null until UpDateMiracleData runs. After inserts it is kept in
	/// descending power order, and each entry's Index matches its position.
	/// </summary>
	public List<IMiracle> GuardList;

	/// <summary>
	/// Guard entries that received a state 6 removal are moved here, with AddOrDel set to 4.
	/// </summary>
	public List<IMiracle> GuardDelList = new List<IMiracle>();

	/// <summary>
	/// Attacking marches. This is null until UpDateMiracleData runs. Inserts keep ascending
	/// createTime order, and each entry's Index matches its position.
	/// </summary>
	public List<IMiracle> ActionList;
	
	/// <summary>
	/// Removed attack entries end up here. GetAttckMarch still finds them, and UpdataTitleInfo
	/// clears this list when waring_state becomes 1.
	/// </summary>
	public List<IMiracle> ActionDelList = new List<IMiracle>();
	/// <summary>
	/// Each channel is a 0–255 value divided by 255f, giving Unity's 0–1 range; for example
	/// 155/255f ≈ 0.608.
	/// </summary>
	public static Color greenColor = new Color(155/255f,1f,124/255f);
	public static Color redColor = new Color(1f,83/255f,83/255f);
	public static Color qinggroudColor = new Color(27/255f,210/255f,226/255f);
	public static Color qingseColor = new Color(123/255f,207/255f,1f);
	public static Color blueColor = new Color(123/255f,207/255f,223/255f);
	public static Color zhandouliColor = new Color(142/255f,232/255f,16/255f);
	
	public static Color chengseColor = new Color(255/255f,163/255f,0/255f);
	public static Color whiteColor = new Color(255/255f,255/255f,255/255f);
	/// <summary>
	/// Unlike the other colours, grayColor's alpha is also 142/255 (≈ 0.557), so it is drawn partly
	/// transparent.
	/// </summary>
	public static Color grayColor = new Color(142/255f,142/255f,142/255f,142/255f);
	public static Color blackPColor = new Color(0f,0f,0f,1f);
	public static Color bulePColor = new Color(1f/255f,171/255f,1f,1f);
	public static Color grayPColor = new Color(142/255f,142/255f,142/255f,1f);
	
	public static Color RedPColor = new Color(1f,53/255f,53/255f,1f);
	public static Color BlackPColor = new Color(0f,0f,0f,1f);
	public static Color normalPColor = new Color(1f,1f,1f,1f);
	//胜利者信息
	private S2CWonderWar _miracleTitle;
	
	private int isUpdateTitle = 0;

	private int _losePlayerId;

	public int ResNameId;

    private int _MiracleTypeId = 0;
	
	public static string NameOffLiftOrRight = "CH-renwuxianshidi";
	
	public static string NameOffCenter = "CH-renwuxianshidi_zhong";
	
	public static string NamePrifLiftOrRight = "CH-renwuxianshidiheise";
	
	public static string NamePrifCenter = "CH-renwuxianshidiheise_zhong";
	
	/// <summary>
	/// This holds the last S2CWonderWar in which the attacker won with waring_state 3.
	/// UpdateVictoryMarchInfo sets it, and it is not cleared afterwards.
	/// </summary>
	private S2CWonderWar victoryWonderWarInfo;
	
	/// <summary>
	/// This is the losing march of the current result. LosePlayerInfo builds it when MiracleTitle
	/// receives waring_state 3.
	/// </summary>
	private IMiracle _losepPlayer;
	
	public int MiracleTypeId{
		get{return _MiracleTypeId;}
		set{ _MiracleTypeId = value;}
	}
	
	public S2CWonderWar GetAttackVictoryHuiheInfo()
	{
		return victoryWonderWarInfo;
	}
	
	public IMiracle LosepPlayer{
		get{return _losepPlayer;}
		set{_losepPlayer = value;}
	}

	private List<PBAttackVideo> _AttackVideoList;

    public bool IsOpenMiracle;

    /// <summary>
    /// When MiracleTypeId equals this value, UpDateMiracle accepts type 4 records no matter what
    /// their wonderId is.
    /// </summary>
    public const int globleIndex = 10000;
	

	//更新世界奇迹 数据
	public void UpDateMiracle(PBRss info)
	{
        // This method works on Game.MiracleMgr, not on this instance. It accepts a record when any
        // of three cases holds: its wonderId matches a nonzero MiracleTypeId; it is type 4 while
        // MiracleTypeId is globleIndex; or its type is between 200 and 300 inclusive. Any other
        // record is dropped.
        if (Game.MiracleMgr.MiracleTypeId != 0 && info.wonderId == Game.MiracleMgr.MiracleTypeId)
        {
            Game.MiracleMgr.MriacleWorld = info;
        }
        else if (info.type == 4)
        {
            if (Game.MiracleMgr.MiracleTypeId != 0 && Game.MiracleMgr.MiracleTypeId == globleIndex)
            {
                Game.MiracleMgr.MriacleWorld = info;
            }
        }
        else if (info.type > 199 && info.type < 301)
        {
            Game.MiracleMgr.MriacleWorld = info;
        }

	}

	//世界奇迹跟新
	public PBRss MriacleWorld{
		get{return _miracleWorld;}
		// Storing the record also runs MiracleRss and notifies Game.S2CMiracleChangeState. Each
		// accepted push therefore raises a change event, even when the data is the same.
		set{_miracleWorld = value;MiracleRss(value);Game.S2CMiracleChangeState(value);}		
	}
	
	public S2CWonderWar MiracleTitle{
		get{return _miracleTitle;}
		// Assigning a title in waring_state 3 rebuilds LosepPlayer immediately. The field is
		// written before that call because LosePlayerInfo reads the title back through
		// Game.MiracleMgr.
		set{_miracleTitle=value;if(value.waring_state == 3){LosePlayerInfo();}}		
	}

	public List<PBAttackVideo> AttackVideoList{
		get{return _AttackVideoList;}
		// Game.OnS2CGetMiracleVideoList is notified after the stored list has been replaced by
		// value.
		set{_AttackVideoList= new List<PBAttackVideo>(); _AttackVideoList = value; Game.OnS2CGetMiracleVideoList();}		
	}
	
	
	//奇迹资源刷新
	private void MiracleRss(PBRss changeRss = null)
	{
		if(changeRss!=null)
		{
		    if(changeRss.state == 1
				||changeRss.state == 2
				||changeRss.state == 3
				||changeRss.state == 4
				||changeRss.state == 5
				||changeRss.state == 6)
			{
			}
		}
	}
	
	
	public void UpDateMiracleData(S2CWonderWarMarch info)
	{
		// All four lists are rebuilt from scratch, which drops earlier deleted entries as well.
		// Entries keep the server's order, and Index is set to that order.
		ActionDelList = new List<IMiracle>();
		GuardDelList = new List<IMiracle>();
		GuardList = new List<IMiracle>();
		ActionList = new List<IMiracle>();

		if(info.defend_marches!=null&&info.defend_marches.Count>0)
		{
			int allCount = 0;
			allCount=info.defend_marches.Count;
            for (int i = 0; i < allCount; i++)
            {             
                // Defenders get Fight 2 and AddOrDel 3; attackers below get Fight 1.
                GuardList.Add(AddSingeToNew(i,info.defend_marches[i], 2 ,3));
            }
		}
		if(info.attack_marches!=null&&info.attack_marches.Count>0)
		{
			int allCount = 0;
			allCount = info.attack_marches.Count;
            for (int i = 0; i < allCount; i++)
            {                
                ActionList.Add(AddSingeToNew(i,info.attack_marches[i], 1, 3));
            }
		
		}	

		// The notifier receives null. Listeners must read ActionList and GuardList from this
		// manager rather than from the argument.
		Game.S2CMiracleWarMarch(null);
	}


	
	//排序
	private void SortActionAndGuardList(List<PBMarchInfo> list,int fighting = 1)
	{

		// For each pair (i, a), the code swaps whenever list[i] is larger. The nested full-range
		// passes leave the list in descending order: by createTime when fighting is 1, otherwise
		// by power.
		if(fighting==1)
		{
			int allCount = 0;
			allCount = list.Count;
			
			PBMarchInfo temp = null;
			for(int i = 0;i<allCount;i++)
			{
				for(int a= 0;a<allCount;a++)
				{
					if(list[i].createTime > list[a].createTime )
					{
						temp = list[a];
						list[a] = list[i];
						list[i] = temp;
					}
				}
			}
			
		}
		
		else
		{
			
			int allCount = 0;
			allCount = list.Count;
			
			PBMarchInfo temp = null;
			for(int i = 0;i<allCount;i++)
			{
				for(int a= 0;a<allCount;a++)
				{
					if(list[i].power > list[a].power )
					{
						temp = list[a];
						list[a] = list[i];
						list[i] = temp;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Wraps a march in a new MiracleData. Fight marks the side (1 for attack, 2 for guard), and
	/// Del is the AddOrDel code: 3 when listed, 4 when removed, 1 for the loser record.
	/// </summary>
	private IMiracle AddSingeToNew(int Index,PBMarchInfo info ,int Fight,int Del)
	{
		IMiracle data = new MiracleData();
		data.Index = Index;
		data.MriacleMarch = info;
		data.AddOrDel = Del;
		data.Fight = Fight;
		return data;
	}
	
	
	private void AddAttackList(List<IMiracle> upList,PBMarchInfo info, int Fight , int InsetAdd)
	{
		// The entry is inserted at InsetAdd, and its Index is set to that position. Fight is
		// always 1 and AddOrDel is always 3.
		upList.Insert(InsetAdd,AddSingeToNew(InsetAdd,info, 1, 3));
	}
	
	private void UpdataSingleInfo(List<IMiracle> upList,PBMarchInfo info , int Index)
	{
		upList[Index].MriacleMarch = info;
	}
	
	
	//推送
	public void UpdataRemoveData(PBMarchInfo info)
	{
		// The list is chosen by where the marchId is already listed. A march found in neither list
		// is ignored, so a new march pushed through this path is never added.
		if(GetRemoveFight(info) == 0)
		{
			return;
		}
		if(GetRemoveFight(info) == 1)
		{
			Game.MiracleMgr.UpdataAction(info );
		}else if(GetRemoveFight(info) == 2)
		{
			Game.MiracleMgr.UpdataGuard(info );
		}
    }
	
	
	/// <summary>
	/// Returns 2 for a defender, 1 for an attacker and 0 for not found. A list that is still
	/// null is treated as empty.
	/// </summary>
	private int GetRemoveFight(PBMarchInfo info)
	{
		
		
		int isFighting = 0;
		
		// The guard list is searched first, so a marchId present in both lists reports 2.
		if(GuardList != null && GuardList.Count >0)
		{
			for(int i =0; i< GuardList.Count;i++)
			{
				if(info.marchId == GuardList[i].MriacleMarch.marchId)
				{
					isFighting = 2;
					return isFighting;
				}
			}
		}
		if(ActionList != null && ActionList.Count>0)
		{
			for(int i =0; i< ActionList.Count;i++)
			{
				if(info.marchId == ActionList[i].MriacleMarch.marchId)
				{
					isFighting = 1;
					return isFighting;
				}
			}
		}
		
		return isFighting;
		
	}
	
	
	public void UpdataAction(PBMarchInfo info)
	{
		// Nothing happens while IsOpenMiracle is false or before UpDateMiracleData has created
		// ActionList. Only push states 9 and 6 are handled; any other state is ignored.
		if(IsOpenMiracle)
		{
			if (ActionList == null)
			{
				return;
			}
			int insertIndex = 0;
			int allCount = ActionList.Count;
			// In state 9 the march is added, or updated if it is already listed. Exactly one of
			// the Add or Updata notifiers fires.
			if(info.state == 9)
			{
				if(allCount<=0)
				{
					// With an empty list, the new entry goes in at position 0, so ActionList[0] is
					// the entry that was just added.
					ActionList.Add(AddSingeToNew(insertIndex,info, 1,3));
					GUIDebugger.AddDebugString("===================ActionList 为零增加 " + insertIndex);
					Game.S2CMiracleWarMarchAdd(ActionList[insertIndex]);
					return;
				}
				else if(allCount>0)
				{
					insertIndex = allCount;
					
					// When a march with the same marchId is already listed, only its data is
					// replaced. Its position and Index stay the same.
					for(int i=0;i<allCount;i++)
					{
						if(info.marchId == ActionList[i].MriacleMarch.marchId)
						{
							insertIndex = i;
							ActionList[i].MriacleMarch = info;
							GUIDebugger.AddDebugString("---------------ActionList 更新 ");
							Game.S2CMiracleWarMarchUpdata(ActionList[i]);
							return;
						}
					}
					
					GUIDebugger.AddDebugString("*******************ActionList 有队列增加 更新 ");
					// The position comes from createTime. See GetActionAddIndex.
					insertIndex = GetActionAddIndex(ActionList,info, 1, allCount);
					
					ActionList.Insert(insertIndex,AddSingeToNew(insertIndex,info, 1,3));
					
					// The insert shifts later entries, so every Index is renumbered before the
					// listeners read the new entry.
					ProoActionData();
					Game.S2CMiracleWarMarchAdd(ActionList[insertIndex]);
					return;
				}
			}
			else if(info.state == 6)
			{
				// In state 6 the march is either removed or, during the result state, updated in
				// place if it is the loser.
				allCount = ActionList.Count;
				if(allCount<=0)
				{
					return;
				}
				
				// insertIndex starts at allCount and means "loser not found". GetDelIndex returns
				// -1 for "no such march".
				insertIndex = allCount;
				for(int i =0 ;i < ActionList.Count;i++)
				{
					// IsDelMarch does not change inside this loop. Outside waring_state 3, the
					// first pass either removes the march and returns, or leaves insertIndex at -1
					// for every pass.
					if(IsDelMarch()==true)
					{
						insertIndex = GetDelIndex(ActionList,info , 1 , allCount);
						if(insertIndex>=0)
						{
							ActionDelList.Add(ActionList[insertIndex]);
							ActionList[insertIndex].AddOrDel = 4;
							GUIDebugger.AddDebugString(" 不是结果返回删除 " + i);
							Game.S2CMiracleWarMarchDel(ActionList[insertIndex]);
							DelAction(insertIndex);
							return;
						}
						
					}
					else
					{
						// Only an entry that is both LosepPlayer's march and the pushed march is
						// kept for an in-place update.
						if(LosepPlayer != null && ActionList[i].MriacleMarch.marchId == LosepPlayer.MriacleMarch.marchId
							&& info.marchId == ActionList[i].MriacleMarch.marchId)
						{
							insertIndex = i;
							break;
						}
					}
				}
				GUIDebugger.AddDebugString("-------------ActionList 删除  del Stact  ------  " + IsDelMarch());
				// The update branch runs only when the loser was found. A -1 from GetDelIndex also
				// passes this test but fails the >= 0 check, so nothing happens in that case.
				if(allCount != insertIndex)
				{
					if(insertIndex >= 0)
					{
						ActionList[insertIndex].MriacleMarch = info;
						Game.S2CMiracleWarMarchUpdata(ActionList[insertIndex]);
					}
				}
				else
				{
					// In the result state, a pushed march that is not the loser is still removed
					// normally.
					insertIndex = GetDelIndex(ActionList,info , 1 , allCount);
				    if(insertIndex >= 0)
				    {
						ActionDelList.Add(ActionList[insertIndex]);
						ActionList[insertIndex].AddOrDel = 4;
						GUIDebugger.AddDebugString("-------------ActionList 删除   ------  " + ActionList[insertIndex].MriacleMarch.marchId);
						Game.S2CMiracleWarMarchDel(ActionList[insertIndex]);
			            DelAction(insertIndex);
						return;
				    }
				}
				
			}
		}		
	}
	
	/// <summary>
	/// Sets each entry's Index to its current position after an insert.
	/// </summary>
	private void ProoActionData()
	{
		for(int i = 0;i <ActionList.Count; i++)
		{
			ActionList[i].Index = i;
		}
	}
	
	private void ProoGuardData()
	{
		for(int i = 0;i <GuardList.Count; i++)
		{
			GuardList[i].Index = i;
		}
	}
	
	private void DelGuard(int delIndex)
	{
		GuardList.RemoveAt(delIndex);
	}
	
	private void DelAction( int delIndex)
	{
		ActionList.RemoveAt(delIndex);
	}
	
	
	/// <summary>
	/// Scans from the end for the last entry whose createTime is less than or equal to the new
	/// march's, and returns the position just after it. Example: createTimes [10,20,30] with a new
	/// 25 gives index 2, so the list becomes [10,20,25,30]. If no entry qualifies, the result stays
	/// allCount and the march is appended.
	/// </summary>
	private int GetActionAddIndex(List<IMiracle> upList ,PBMarchInfo info , int Fight ,int allCount   )
	{
		int insertIndex = allCount;
		if(allCount-1>=0)
		{
			for(int i = allCount-1; i>=0;i--)
			{
			  if(insertIndex ==allCount)
				{
				  if(info.createTime >= upList[i].MriacleMarch.createTime)
					{
					  insertIndex = i+1;
					  break;
					}
				}
			}
		}
		else
		{
		  insertIndex = 0;
		}
		return insertIndex;
	}
	
	
	/// <summary>
	/// Returns the position of the entry with info's marchId, or -1 if there is none. While
	/// scanning, it already sets Index to i-1 on each later entry, ready for the RemoveAt the
	/// caller makes. Example: [a,b,c] removing b returns 1 and gives c Index 1.
	/// </summary>
	private int GetDelIndex(List<IMiracle> upList ,PBMarchInfo info , int Fight ,int allCount   )
	{
		int insertIndex = allCount;
		for(int i = 0; i<allCount;i++)
		{
			if(insertIndex ==allCount)
			{
				if(info.marchId == upList[i].MriacleMarch.marchId)
				{
					insertIndex = i;
				}
			}
			else
			{
				upList[i].Index = i-1;
			}
		}
		if(insertIndex!=allCount)
		{
			return insertIndex;
		}
		else
		{
			return -1;
		}
	}
	
	/// <summary>
	/// Returns the position of the first entry with strictly lower power, so the list stays in
	/// descending power order. Ties go after entries of equal power, and a march weaker than all
	/// others goes at allCount, the end.
	/// </summary>
	private int GetGuardAddIndex(List<IMiracle> upList ,PBMarchInfo info , int Fight ,int allCount   )
	{
		int insertIndex = allCount;
		if(allCount-1>=0)
		{
			for(int i = 0; i<allCount;i++)
			{
				if(insertIndex ==allCount)
				{
					if(info.power > upList[i].MriacleMarch.power)
					{
						insertIndex = i;
						break;
					}
				}
			}
		}

		else
		{
			insertIndex = 0;
		}
		
		
		return insertIndex;
	}
	//获取是否还能返回
	public bool RetrunMarch(int id)
	{
		// Only the attacker and defender marches of a title in waring_state 2 get false. With no
		// title, or in any other state, the result is true.
		bool IsReturn = true;
		if(MiracleTitle!=null)
		{
			if( MiracleTitle.waring_state == 2)
			{
				if(id == MiracleTitle.attacker_march || id == MiracleTitle.defender_march)
				{
					IsReturn = false;
				}
			}else{
				IsReturn = true ;
			}
			
		}
		
		return IsReturn;
	}
	/// <summary>
	/// Works the same way as UpdataAction, but on GuardList, with Fight 2 and positions ordered by
	/// power. A removed entry goes to GuardDelList.
	/// </summary>
	public void UpdataGuard(PBMarchInfo info)
	{
		GUIDebugger.AddDebugString("===UpdataGuard  更新 " + info.marchId);
		if(IsOpenMiracle)
		{
			if (GuardList == null)
			{
				return;
			}
			int insertIndex = 0;
			int allCount = GuardList.Count;
			if(info.state == 9)
			{
				if(allCount<=0)
				{
					GuardList.Add(AddSingeToNew(insertIndex,info , 2,3));
					GUIDebugger.AddDebugString("------------------GuardList 为零增加 更新 ");
					Game.S2CMiracleWarMarchAdd(GuardList[insertIndex]);
					return;
				}
				else if(allCount>0)
				{
					insertIndex = allCount;
					
					for(int i=0;i<allCount;i++)
					{
						if(info.marchId == GuardList[i].MriacleMarch.marchId)
						{
							insertIndex = i;
							GuardList[i].MriacleMarch = info;
							GUIDebugger.AddDebugString("------------------GuardList  更新 ");
							
							Game.S2CMiracleWarMarchUpdata(GuardList[i]);
							return;
						}
					}
					
					// Example: powers [900,500,100] with a new 600 gives index 1, so the list
					// becomes [900,600,500,100].
					insertIndex = GetGuardAddIndex(GuardList,info, 2, allCount);
					
					GuardList.Insert(insertIndex,AddSingeToNew(insertIndex,info, 2, 3));
					
					
					ProoGuardData();
					
					GUIDebugger.AddDebugString("------------------GuardList 增加 更新 : " + insertIndex );
					Game.S2CMiracleWarMarchAdd(GuardList[insertIndex]);
					return;
				}
			}
			else if(info.state == 6)
			{
				allCount = GuardList.Count;
				if(allCount<=0)
				{
					GUIDebugger.AddDebugString("------------------ allCount      " + allCount);
					return;
				}
				
				insertIndex = allCount;
				for(int i =0 ;i < GuardList.Count;i++)
				{
					if(IsDelMarch()==true)
					{
						insertIndex = GetDelIndex(GuardList,info , 2 , allCount);
						if(insertIndex>=0)
						{
							GuardDelList.Add(GuardList[insertIndex]);
							GUIDebugger.AddDebugString(" 不是结果返回删除 " + i);
							GuardList[insertIndex].AddOrDel = 4;
							Game.S2CMiracleWarMarchDel(GuardList[insertIndex]);
							DelGuard(insertIndex);
							return;
						}
						
					}
					else
					{
						GUIDebugger.AddDebugString("------------------GuardList[i].MriacleMarch = " + GuardList[i].MriacleMarch 
						                         + "   LosepPlayer = " + LosepPlayer + "    LosepPlayer.MriacleMarch = " + (LosepPlayer != null ? LosepPlayer.MriacleMarch : null) +"   info = " +info);
						// This is the same loser test as in UpdataAction. A guard entry matches
						// only when LosepPlayer is set and all three marchIds agree.
						if(LosepPlayer != null && GuardList[i].MriacleMarch.marchId == LosepPlayer.MriacleMarch.marchId
							&& info.marchId == GuardList[i].MriacleMarch.marchId)
						{
							GUIDebugger.AddDebugString("================LosepPlayer.MriacleMarch.marchId = " + LosepPlayer.MriacleMarch.marchId);
							insertIndex = i;
							break;
						}
					}
				}
				GUIDebugger.AddDebugString("-------------GuardList 删除  del Stact  ------  " + IsDelMarch());
				// This branch updates in place only when the loser loop set insertIndex.
				// LosepPlayer is non-null here, so the debug line below can read it.
				if(allCount != insertIndex)
				{
					GUIDebugger.AddDebugString("------------------GuardList.cout           ========     " + GuardList.Count);
					GUIDebugger.AddDebugString("==================insertIndex           ========     " + insertIndex);
					if(insertIndex >= 0)
					{
						GuardList[insertIndex].MriacleMarch = info;						
						GUIDebugger.AddDebugString("------------------ 更新队列 失败ID  " + LosepPlayer.MriacleMarch.marchId);
						GUIDebugger.AddDebugString("---**********更新队列 GuardList[i]" +GuardList[insertIndex].MriacleMarch.marchId);
						Game.S2CMiracleWarMarchUpdata(GuardList[insertIndex]);
					}
				
				}else
				{
					insertIndex= GetDelIndex(GuardList,info , 2 , allCount);
					
				    if(insertIndex >= 0)
				    {						
						GuardDelList.Add(GuardList[insertIndex]);
						GUIDebugger.AddDebugString("-------------GuardList 删除      ========     " + GuardList[insertIndex].MriacleMarch.marchId);
						GuardList[insertIndex].AddOrDel = 4;
						Game.S2CMiracleWarMarchDel(GuardList[insertIndex]);
			            DelGuard(insertIndex);
						return;
				    }
				}
			}
		}		
	}



	/// <summary>
	/// The active list is searched first, then the removed list. The result is null when neither
	/// holds marchId, which defaults to 0.
	/// </summary>
	public IMiracle GetAttckMarch(int marchId = 0)
	{
		IMiracle reslultMarch = null;
		if(ActionList != null && ActionList.Count > 0)
		{
			for(int i = 0 ;i < ActionList.Count;i++)
			{
				if(ActionList[i].MriacleMarch.marchId == marchId)
				{
					reslultMarch = ActionList[i];
					return reslultMarch;
				}
			}
			
		}
		if(ActionDelList != null && ActionDelList.Count>0)
		{
			for(int i = 0 ;i < ActionDelList.Count;i++)
			{
				if(ActionDelList[i].MriacleMarch.marchId == marchId)
				{
					reslultMarch = ActionDelList[i];
					return reslultMarch;
				}
			}
		}
		return reslultMarch;
		
	}
	
	
	/// <summary>
	/// The order matters: assigning MiracleTitle may rebuild LosepPlayer first, and then the
	/// victory record is stored. After that, exactly one state notifier is called for waring_state
	/// 1, 2 or 3.
	/// </summary>
	public void UpdataTitleInfo(S2CWonderWar Info)
	{	
		MiracleTitle = Info;		
		UpdateVictoryMarchInfo(Info);
		
		string reslutStr = null;
		int attcrker_March = 0;
		int defender_March = 0;
		int winner_March = 0;
		attcrker_March = MiracleTitle.attacker_march;
		defender_March = MiracleTitle.defender_march;
		winner_March = MiracleTitle.winner_march;
		if(MiracleTitle!=null)
		{
			if( MiracleTitle.waring_state == 1)
			{
				reslutStr = "=====非战斗状态======";
				Game.S2CMiracleWarMarchStateNoAction(MiracleTitle);
			    // Leaving the battle clears only the removed attack entries. GuardDelList is kept.
			    if(Game.MiracleMgr.ActionDelList != null && Game.MiracleMgr.ActionDelList.Count >0)
				{
					Game.MiracleMgr.ActionDelList = new List<IMiracle>();
				}
			}else if(MiracleTitle.waring_state == 2)
			{
				reslutStr = " ====准备状态======";
				Game.S2CMiracleWarMarchStateWaiting(MiracleTitle);
			}else if(MiracleTitle.waring_state == 3)
			{
				reslutStr = " ====== 结果返回=====";									
				Game.S2CMiracleWarMarchStateResult(MiracleTitle);
			}
			GUIDebugger.AddDebugString("----------------↓--↓↓---↓---当前状态----↓↓--" + reslutStr + "-----↓↓↓↓↓↓--------");
			GUIDebugger.AddDebugString(" 攻击     " +attcrker_March );
			GUIDebugger.AddDebugString(" 防守    " +defender_March );
			GUIDebugger.AddDebugString(" 胜利    "+winner_March );
			GUIDebugger.AddDebugString("----------@@@@--↑↑↑↑↑↑↑---状态结束-↑--↑↑↑↑↑↑-------@@@-------------");
		}
		
		
	}
	
	/// <summary>
	/// Only a result state (3) in which the attacker's march won is stored. A defender win leaves
	/// the earlier record untouched.
	/// </summary>
	private void UpdateVictoryMarchInfo(S2CWonderWar info)
	{
		if ( info.winner_march == info.attacker_march && info.waring_state == 3)
			victoryWonderWarInfo = info;
	}
	//在战斗中的才会返回为false
	public bool IsDelMarch()
	{
		// Returns false only in the result state (waring_state 3). A null title and any other
		// value give true, which lets state 6 pushes remove marches right away.
		bool isDel = true;
		if(MiracleTitle == null)
		{
			isDel = true;
		}else if(MiracleTitle.waring_state == 1) //非战斗
		{
			isDel = true;
		}else if(MiracleTitle.waring_state == 2) //战斗 准备
		{
			isDel = true;
		}else if(MiracleTitle.waring_state == 3) //战斗  结果返回 
		{
			isDel = false;
		}
		
		return isDel;
	}
	
	/// <summary>
	/// When the attacker won, the loser is the defender march (Fight 2); otherwise it is the
	/// attacker march (Fight 1). Example: attacker 7, defender 9, winner 7 gives loser 9 with Fight
	/// 2.
	/// </summary>
	private void LosePlayerInfo()
	{
		int Fighting ;
		
		PBMarchInfo  temp = null;
		if(MiracleTitle.attacker_march == MiracleTitle.winner_march)
		{
			Fighting = 2;
			temp = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.defender_march);
		}
		else
		{
			temp = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.attacker_march);
			Fighting = 1;
		}
		if(temp!=null)
		{
			// If the march is not in World's cache, LosepPlayer keeps its previous value. Setting
			// its march state to 6 makes it look like a removal push.
			LosepPlayer = AddSingeToNew( 0,temp   , Fighting,1);
			LosepPlayer.MriacleMarch.state = 6;
		}
	}
	
	public List<IMiracleName> MiracleNameList;
	
	/// <summary>
	/// MiracleNameList is rebuilt on every call. If nameList is null or empty, the list is left
	/// empty and listeners are still notified.
	/// </summary>
	public  void SetNameList(S2CTitles nameList)
	{
		MiracleNameList = new List<IMiracleName>();
		if(nameList!=null && nameList.titles.Count>0)
		{
			for(int i=0;i<nameList.titles.Count;i++)
			{

                // Every title except title 1 is listed, with its cd copied into MiracleSingleTime.
                // Title 1 goes into MiracleKingInfo instead. If no title 1 arrives,
                // MiracleKingInfo keeps its previous value.
                if (nameList.titles[i].title != 1)
                {
                    IMiracleName tempman = new MiracleNameData();
                    tempman.MiracleNameInfo = nameList.titles[i];
                    tempman.MiracleSingleTime = nameList.titles[i].cd;
                    MiracleNameList.Add(tempman);
                }
                else
                {
                    IMiracleName tempman = new MiracleNameData();
                    tempman.MiracleKingInfo = nameList.titles[i];
                    MiracleKingInfo = tempman;
                }

			}
		}
		
		Game.S2CMiracleNameList();
	}
	
	private  IMiracleName _miracleKingInfo;
	
	public  IMiracleName MiracleKingInfo 
	{
		
		get{return _miracleKingInfo;}
		set{_miracleKingInfo = value;}
		
	}
	
	
	private  S2COtherAttbrInfo _otherInfo;
	
	public  S2COtherAttbrInfo OtherInfo 
	{
		
		get{return _otherInfo;}
		set{_otherInfo = value;}		
	}
	
	private long _otherInfoRoleId;
	
	public  long OtherInfoRoleId 
	{
		
		get{return _otherInfoRoleId;}
		set{_otherInfoRoleId = value;}		
	}
	private int _isOtherInfo;
	public ChangeName changName;
	public int IsOtherInfo
	{
		get{return _isOtherInfo;}
		set
		{
			// The ChangeName holder is created on the first assignment and then reused, so
			// changName is non-null once IsOtherInfo has been set.
			if(changName == null)
			{
				changName = new ChangeName();
			}
			_isOtherInfo = value;
		}
	}
	
	private List<S2CMinWonderInfo> _MinWoderList = new List<S2CMinWonderInfo>();
	
	private List<S2CMinWonderInfo> _minWoderMarkList = new List<S2CMinWonderInfo>();
	
	public List<S2CMinWonderInfo> MinWoderList
	{
		get{return _MinWoderList;}
		set{_MinWoderList = value;}
	}

	public List<S2CMinWonderInfo> MinWoderMarkList
	{
		get{return _minWoderMarkList;}
		set{_minWoderMarkList = value;}
	}


	/// <summary>
	/// _MinWoderList is replaced by the server's list. Minor wonders in state 3 or 6 are appended
	/// to whatever _minWoderMarkList already holds.
	/// </summary>
	public void InitMinMirackList(S2CMinWonderInfos minWoderList)
	{
		if(_MinWoderList == null)
		{
			_MinWoderList = new List<S2CMinWonderInfo>();
		}
		_MinWoderList = minWoderList.minWonders;
		
		for(int i =0;i< _MinWoderList.Count;i++)
		{
			WorldUnit wordU = World.TransformLandToViewUnit(_MinWoderList[i].wonderPoint.x,_MinWoderList[i].wonderPoint.y);
			
			if( _MinWoderList[i].state == 3 ||  _MinWoderList[i].state == 6)
			{
			    _minWoderMarkList.Add(_MinWoderList[i]);
			}
		}
		
	}
	
	/// <summary>
	/// Removes entries with this wonderId from the mark list. The Game notifier runs only when the
	/// mark list is non-empty.
	/// </summary>
	public void MinmiracleCloseMark (int wonderId)
	{
		if(_minWoderMarkList == null || _minWoderMarkList.Count<=0)
		{
			return;
		}
		for(int i =0;i<_minWoderMarkList.Count;i++)
		{
			if(_minWoderMarkList[i].wonderId == wonderId)
			{
				_minWoderMarkList.RemoveAt( i);
			}
		}
		
		Game.MinmiracleCloseMark (wonderId);
	}
	
	/// <summary>
	/// Returns the wonderId of the first minor wonder at exactly (x, y), or 0 when none matches.
	/// </summary>
	public int PointGetMinId(int x ,int y)
	{
		int x1 = x;
		int y1 = y;
		int ID =0;
		if(_MinWoderList != null)
		{
			for(int i =0;i < _MinWoderList.Count;i++)
			{
				if(_MinWoderList[i].wonderPoint.x == x1 && _MinWoderList[i].wonderPoint.y == y1)
				{
					ID = _MinWoderList[i].wonderId;
					return ID;
				}
			}
		}
		return ID;
	}

    private List<S2CWonderOccupyRecord> records = new List<S2CWonderOccupyRecord>();
	
	public List<S2CWonderOccupyRecord> WonderOccupyRecords
	{
        get { return records; }
	}

    /// <summary>
    /// The occupy records are replaced by reference, then listeners are notified.
    /// </summary>
    public void OccupyRecordList(List<S2CWonderOccupyRecord> _records)
    {
        records = _records;
        Game.OccupyRecordList();
	}
	
	
	
}

public class ChangeName
{
	public int handle;
	public int oldTitleID;
	public int newTitleID;
	public long roleID;
	
}
