/*
 * Shows the marches listed as reinforcing the local player's city and lets the player send one or
 * all of them home. InitEmbassyUI checks alliance membership. Inside an alliance it requests the
 * list under a loading overlay. The reply arrives through the reinforcement event, is stored in
 * S2CMarchInfo, and is rebuilt as one EmbassyList row per march. Send results shrink or empty that
 * list, and march changes aimed at the player's city trigger a new request. Handlers are attached
 * in OnEnable and removed in OnDisable, so updates reach the view only while it is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmbassyUI : MonoBehaviour
{
	public GameObject EmbassyListParent;
	public UIButton SendHomeAllBtn;
	public UILabel NoReinforceLab;
	public UITable Table;
	/// <summary>
	/// Set by InitEmbassyUI; ClickInformation reads its level, so InitEmbassyUI must run first.
	/// </summary>
	private net_pb.S2CBuildingInfo info;
	private CommonUITitle uiTitle;
	/// <summary>
	/// Marches from the last server reply; every rebuild of the rows reads this list.
	/// </summary>
	List<net_pb.PBMarchInfo> S2CMarchInfo = new List<net_pb.PBMarchInfo>();

	void OnEnable()
	{
		Singleton<Game>.Instance.EmbassyReinforcesSuccess += PlayerReinforcesSuccess;
		Singleton<Game>.Instance.EmbassySendOneSuccess += SendOneSuccess;
		Singleton<Game>.Instance.EmbassySendAllSuccess += SendAllSuccess;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
    }
	
	void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info)
	{
		// Only marches targeting the local player's city point count. For march types 12 and 15,
		// state 8 always re-requests the list, while state 6 re-requests only when the march is
		// already listed.
		if(info.target.x==Singleton<Game>.Instance.ClientRoleInfo.point.x&&info.target.y==Singleton<Game>.Instance.ClientRoleInfo.point.y)
		{
			if(info.marchType==12||info.marchType==15)
			{
                //targetMarchType=12;//去往他人城市支援 （驻军）（动画）
				//targetMarchType=15;//去往他人城市驻军（无动画）
				if(info.state==8)
				{
					GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x,Singleton<Game>.Instance.ClientRoleInfo.point.y);
				}
			}
			if(info.marchType==12||info.marchType==15)
			{
				if(info.state==6)
				{
					foreach(net_pb.PBMarchInfo dea in S2CMarchInfo)
					{
						if(dea.marchId.Equals (info.marchId))
						{
							GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x,Singleton<Game>.Instance.ClientRoleInfo.point.y);
							break;
						}
					}
				}
			}
		}
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.EmbassyReinforcesSuccess -= PlayerReinforcesSuccess;
		Singleton<Game>.Instance.EmbassySendOneSuccess -= SendOneSuccess;
		Singleton<Game>.Instance.EmbassySendAllSuccess -= SendAllSuccess;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
    }

	void Update()
	{
	}
	
	public void InitEmbassyUI(net_pb.S2CBuildingInfo info)
	{
		this.info = info;
		// 基本信息
        if (uiTitle == null)
        {
            UnityEngine.GameObject pfb = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(this.gameObject, pfb).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, EmbassyListParent.transform.parent.gameObject, -1);
		uiTitle.InitStrategyId(true,ExlField_StrategyId.GetUIToStrategyId("EmbassyUI"));
		CheckAllianceState();
	}

    private void BuildUpdate()
    {
    }
	
		//检测联盟是否改变了
	void CheckAllianceState()
	{	
		// Outside an alliance no request is sent: the join prompt opens and send-all stays
		// disabled.
		if(!Game.AlliancesMgr.AllianceState)
		{
			#region check msg has
			if(!Game.AlliancesMgr.AllianceState)
			{
				AllianceMgr.OpenAllianceJoinTipsUI(false);
			}	
			#endregion
            SendHomeAllBtn.isEnabled=false;
		}
		else 
		{
			// Each success handler closes this overlay again when its reply arrives.
			LittleLoading.Open(10f);
			GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x,Singleton<Game>.Instance.ClientRoleInfo.point.y);
		}
	}
	
	
	void SendAllSuccess()
	{
		LittleLoading.Close();
		// The list and rows are emptied locally rather than re-requested, then the empty-state
		// label is shown.
		if(S2CMarchInfo.Count>0)
		{
			S2CMarchInfo.Clear();
		}
		ClearTransform();
        SendHomeAllBtn.isEnabled = false;
		NoReinforceLab.gameObject.SetActive(true);
	}
	
	void SendOneSuccess(int marchId)
	{
		LittleLoading.Close();
		foreach(net_pb.PBMarchInfo dea in S2CMarchInfo)
		{
			if(dea.marchId==marchId)
			{
				// The break right after Remove ends the foreach before it enumerates the changed
				// list. An id that is not in the list only closes the overlay.
				S2CMarchInfo.Remove(dea);
				CreatPlayerReinforces();
				break;
			}
		}
	}
	
	void PlayerReinforcesSuccess(List<net_pb.PBMarchInfo> MarchInfo)
	{
		LittleLoading.Close();
		if(S2CMarchInfo.Count>0)
		{
			S2CMarchInfo.Clear();
		}
		// The field now refers to the event's list itself, not a copy; the label and send-all
		// button follow its count.
		S2CMarchInfo=MarchInfo;
		if (MarchInfo.Count > 0)
		{
			NoReinforceLab.gameObject.SetActive(false);
			SendHomeAllBtn.isEnabled=true;
		}
		else 
		{
			NoReinforceLab.gameObject.SetActive(true);
			SendHomeAllBtn.isEnabled=false;
		}
		CreatPlayerReinforces();
	}
	
	void ClearTransform()
	{
		if (EmbassyListParent.transform.childCount>0)
		{
			NGUITools.ClearChildren(EmbassyListParent.transform,false);
		}
	}
	
	void CreatPlayerReinforces()
	{
		GameObject pfb= (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");
		
		// Old rows are removed before one row per stored march is added, so repeated calls never
		// duplicate rows.
		ClearTransform();
		foreach(net_pb.PBMarchInfo dea in S2CMarchInfo)
		{
			GameObject item= NGUITools.AddChild(EmbassyListParent, pfb);
			EmbassyList  Embassy=item.GetComponent<EmbassyList>();
			Embassy.InitEmbassyList(dea,0);
		}
		Table.RepositionLate();
		Table.transform.parent.GetComponent<UIScrollView>().RepositionLate();
	}
	
	void ClickSendAllHome()
	{
		LittleLoading.Open(10f);
		GameSendMsg.EmbassySendAllHome();
	}
	
	void ClickInformation()
	{
		ComponentBase ui=WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
		if(ui==null){
			return;
		}
		InformationUI item=(InformationUI)ui;
		item.SetInfoHeading(ExlDataMgr.GetText(1042));
		item.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(3000));
		item.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328),ExlDataMgr.GetText(3001),false,false);
		ExlRow row=null;
		int Lv=0;
		long Capacity=0;
		// One window row per EmbassyUP level, showing level and capacity; the third argument is
		// true only for the row whose ID equals info.level.
		for(int i=0;i<ExlDataMgr.EmbassyUP.GetRowCount();i++)
		{
			row=ExlDataMgr.EmbassyUP.GetRowByIndex(i);
			Lv=(int)row.GetRowField(ExlField_EmbassyUP.ID);
			Capacity=long.Parse(row.GetRowField(ExlField_EmbassyUP.ReinforcementCapacity).ToString());
			if(Lv==info.level)
			{
				item.SetInfoValueLabelTwoCenter(Lv.ToString (),GameCoinUtil.ToQianFenHaoString(Capacity),true,false);
			}
			else 
			{
				item.SetInfoValueLabelTwoCenter(Lv.ToString (),GameCoinUtil.ToQianFenHaoString(Capacity),false,false);
			}
		}
	}

}
