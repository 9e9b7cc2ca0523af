/*
 * Lists PVE chapters. On each enable it rebuilds one PveChapterList row per PVEChapter table row
 * under the UITable, then repositions the table and scroll view. Awake stores the static instance,
 * subscribes to four server events and requests stage infos for the current role; OnDestroy
 * unsubscribes them. Stage-info events refresh rows whose chapter id matches, while reward events
 * refresh every row.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PveUI : ComponentBase {

	public UITable Parent;
	public UIScrollView ScrollView;
	GameObject chaterListPrefab;

	/// <summary>
	/// Mirrors the rows created under Parent. Null checks elsewhere skip entries whose GameObjects
	/// were destroyed, since Unity makes them compare equal to null.
	/// </summary>
	private List<PveChapterList> chapterList = new List<PveChapterList>();
	private static PveUI _instance;
	public static PveUI Instance {
		get { return _instance; }
	}

	void OnEnable(){
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.PVE_Message, 0);
		InitPveUI();
	}

	void Awake(){
		_instance = this;
		Singleton<Game>.Instance.EventPveChapterInitEvent+= initState;
		Singleton<Game>.Instance.S2CEventPveChapterUpdateEvent += UpdateState;
		Singleton<Game>.Instance.getPVEAttaclRewardEvent += rewardUpdateState;
		Singleton<Game>.Instance.getPVEStageReceive += UpdateReward;
		GameSendMsg.C2SPVEStageInfos (Singleton<Game>.Instance.ClientRoleInfo.role_id);
		
		// Awake runs before the first OnEnable, so the prefab is loaded before InitPveUI first
		// instantiates it.
		chaterListPrefab = GameAssetCache.LoadPrefab("Prefabs/PVE/PveList",false,true,true) as GameObject;
	}

	void OnDestroy() {
		Singleton<Game>.Instance.EventPveChapterInitEvent -= initState;
		Singleton<Game>.Instance.S2CEventPveChapterUpdateEvent-= UpdateState;
		Singleton<Game>.Instance.getPVEAttaclRewardEvent -= rewardUpdateState;
		Singleton<Game>.Instance.getPVEStageReceive -= UpdateReward;
	}

	/// <summary>
	/// Rebuilds all rows first, then refreshes each row whose chapter appears in StageInfo.
	/// Duplicate entries for one chapter call GetState more than once.
	/// </summary>
	void initState(List<PBPVEStageInfo> StageInfo)
	{
		InitPveUI ();
		for(int i=0;i<StageInfo.Count;i++)
		{
			for(int j=0;j<chapterList.Count ;j++)
			{
				if(chapterList[j]==null)
				{
					continue;
				}
				if(StageInfo[i].chapterId!=chapterList[j].curChapterId)
				{
					continue;
				}
				chapterList[j].GetState(StageInfo[i].chapterId);
			}
		}
	}

	/// <summary>
	/// Same matching as initState but without rebuilding, so existing rows are refreshed in place.
	/// </summary>
	public void UpdateState(List<PBPVEStageInfo> StageInfo)
	{
		for(int i=0;i<StageInfo.Count;i++)
		{
			for(int j=0;j<chapterList.Count ;j++)
			{
				if(chapterList[j]==null)
				{
					continue;
				}
				if(StageInfo[i].chapterId!=chapterList[j].curChapterId)
				{
					continue;
				}
				chapterList[j].GetState(StageInfo[i].chapterId);
			}
		}
	}
	
	/// <summary>
	/// The payload is ignored; every row re-reads its own chapter state.
	/// </summary>
	public void rewardUpdateState(S2CPVEStageAttackRewards ays)
	{
		for(int j=0;j<chapterList.Count ;j++)
		{
			if(chapterList[j]==null)
			{
				continue;
			}
			chapterList[j].GetState (chapterList[j].curChapterId);
		}

	}
	void UpdateReward(S2CPVEStageReceive ays)
	{
		for(int j=0;j<chapterList.Count ;j++)
		{
			if(chapterList[j]==null)
			{
				continue;
			}
			chapterList[j].GetState (chapterList[j].curChapterId);
		}
	}




	/// <summary>
	/// Clearing both the list and the table children first keeps repeated enables from stacking
	/// duplicate rows.
	/// </summary>
	public void InitPveUI(){
		if(chapterList!= null && chapterList.Count >0){
			chapterList.Clear ();
		}
		if(Parent != null){
			Parent.transform.ClearChildren (false);
		}
		for(int i=0; i<ExlDataMgr.PVEChapter.GetRowCount(); i++){
			ExlRow rexl = ExlDataMgr.PVEChapter.GetRowByIndex(i);
			if(rexl != null && Parent != null){
				// This local shadows the field, which is why the add below uses this.chapterList.
				GameObject chapterList = NGUITools.AddChild(Parent.gameObject, chaterListPrefab);
				if(chapterList != null){
					PveChapterList pveList = chapterList.GetComponent<PveChapterList>();
					if(pveList != null){
						pveList.InitChapterList(rexl);
						this.chapterList.Add (pveList);
					}
				}
			}
			
		}
		
		BaseGridRepositon ();
	}
	
	public void BaseGridRepositon(){
		if(Parent != null){
			Parent.Reposition();
		}
		if(ScrollView != null){
			ScrollView.RepositionLate();
		}
		
	}
	


	public void CloseWindow(){
		if(WorldUIMain.Instance != null){
			// Closes all UI panels rather than only this one, and does nothing when no WorldUIMain
			// exists.
			WorldUIMain.Instance.CloseAllUIPanel();
			return;	
		}
	}

	public void ClickTipsDown(){
		ComponentBase cbase = 		WorldUIMain.Instance.OpenWindowsBase ("Prefabs/PowerArea/PowerAreaInfoUI", -800);
		if(cbase != null){
			PowerAreaInfoUI powerInfo = (PowerAreaInfoUI)cbase;
			powerInfo.InitPowerAreaInfoUI(true);
		}
	}

	public void  ClickTipsUp(){
		DesTipMgr.CloseTip ();
	}
}
