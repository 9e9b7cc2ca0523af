/*
 * Drives one idle-queue row in the city UI. FreeInit takes a type code, fills the description
 * label and the button caption from localized text ids, and records in _Tag which action the
 * button performs. For several types it scans the main city's building list for an unlocked
 * building and hides the button when none is found. GotoClick later reads _Tag, noLock, StratTime
 * and IsSpecialResearchQueue to open the matching panel, guide to a quest, or offer an item whose
 * confirm callback sends a buy or use request. For the build queue (type 22) and the research
 * queue (type 23), Update rewrites the label every frame with the time left, so FreeInit must run
 * before either of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 城内空闲时间的处理
/// </summary>
public class CityFreeTime : MonoBehaviour
{
	/// <summary>
	/// 建筑文本
	/// </summary>
	public UILabel _BuildingText;
	/// <summary>
	/// 按钮文本
	/// </summary>
	public UILabel _BtnLab;
	/// <summary>
	/// 路标
	/// </summary>
	private int _Tag;
	/// <summary>
	/// Seconds left on the free build or research queue, captured once in FreeInit for types 22 and
	/// 23. GotoClick branches on its sign without recomputing it, while Update uses it only as a
	/// gate and computes the shown time itself.
	/// </summary>
	private float StratTime;
	public UIButton BtnSpeed;
	/// <summary>
	/// Building type searched by GotoClick for tag 10; only FreeInit type 10 sets it, to 2.
	/// </summary>
	private int _Queue2City;
	/// <summary>
	/// Set for type 23 whenever Game.CityMgr exists, even when the time has run out, so GotoClick
	/// and Update also handle the research queue apart from the _Tag dispatch.
	/// </summary>
	private bool IsSpecialResearchQueue;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="type">Type.</param>
	public void FreeInit(int type = 0)
	{
		// Reset first so that an earlier type 23 setup does not carry over into a reused row.
		IsSpecialResearchQueue = false;
		// The components 123, 207, 255 are the hex 7B CF FF used as label markup in Update, so the
		// static text and the countdown text share one blue.
		BuildingLabColor = new Color(123/255f, 207/255f, 1f, 255/255f);
		_BuildingText.color = BuildingLabColor;
		_Tag = type;
		BtnSpeed.gameObject.SetActive(true);
		
		// The lab row (2) and the research queue row (23) share the lab unlock check. A missing
		// city manager returns before any text or layout is changed.
		if (type == 2 || type == 23)
		{
			if (Game.CityMgr == null)
			{
				return;
			}
			if(type == 23)
			{
				IsSpecialResearchQueue = true;
				StratTime = 0f;
				if(QueueTimeUI.Instance != null)
				{
					// Server milliseconds are divided by 1000 to compare in seconds. For example,
					// ResearchFreescount 5000 and server time 4,880,000 ms give 5000 − 4880 = 120
					// seconds left.
					StratTime = QueueTimeUI.Instance.ResearchFreescount -(Game.GetServerTimeMilliseconds()/1000);
				}
				// With no time left the method returns here, so both the lab unlock scan and the
				// label layout at the end are skipped; GotoClick then offers item 212.
				if( StratTime <= 0)
				{
					_BuildingText.text = ExlDataMgr.GetText(2000410);
					AddAutoTextText(_BuildingText, 2000410);
					_BtnLab.text = ExlDataMgr.GetText(6003);
					return;
				}
			}
			// Writes the noLock field, not a local, so GotoClick sees the result. This branch only
			// clears it and never sets it back to true.
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == 6 && item.unlock == 1)
				{
					noLock = false;
					break;
				}
			}
			// With no unlocked type 6 building the button is hidden. _Tag stays 2 (or 23), and
			// GotoClick's lab branches also require noLock to be false.
			if (!noLock)
			{
				_BuildingText.text = ExlDataMgr.GetText(6020);
				AddAutoTextText(_BuildingText, 6020);
				_BtnLab.text = ExlDataMgr.GetText(6021);
			}
			else
			{
				_BuildingText.text = ExlDataMgr.GetText(6001);
				AddAutoTextText(_BuildingText, 6001);
				BtnSpeed.gameObject.SetActive(false);          
			}
		}

		// Types 3, 4 and 5 only set text. _Tag keeps the type, which GotoClick maps to the daily,
		// alliance and VIP quest tabs.
		if (type == 3)
		{
			_BuildingText.text = ExlDataMgr.GetText(6022);
			AddAutoTextText(_BuildingText, 6022);
			_BtnLab.text = ExlDataMgr.GetText(6023);
		}
		if (type == 5)
		{
			_BuildingText.text = ExlDataMgr.GetText(6024);
			AddAutoTextText(_BuildingText, 6024);
			_BtnLab.text = ExlDataMgr.GetText(6023);
		}
		if (type == 4)
		{
			_BuildingText.text = ExlDataMgr.GetText(6026);
			AddAutoTextText(_BuildingText, 6026);
			_BtnLab.text = ExlDataMgr.GetText(6023);
		}
		// Same pattern as type 2, but it checks building type 9 and writes the same shared noLock
		// field.
		if ( type == 9)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == 9 && item.unlock == 1)
				{
					noLock = false;
					break;
				}
			}
			if (!noLock)
			{
				_BuildingText.text = ExlDataMgr.GetText(6015);
				AddAutoTextText(_BuildingText, 6015);
				_BtnLab.text = ExlDataMgr.GetText(6016);
			}
			else
			{
				_BuildingText.text = ExlDataMgr.GetText(6014);
				AddAutoTextText(_BuildingText, 6014);
				BtnSpeed.gameObject.SetActive(false);
			}
		}

		// GotoClick tag 10 opens the dock for the building whose type equals _Queue2City, which is
		// 2 here.
		if (type == 10)
		{
			_BuildingText.text = ExlDataMgr.GetText(6017);
			AddAutoTextText(_BuildingText, 6017);
			_BtnLab.text = ExlDataMgr.GetText(6018);
			_Queue2City = 2;
		}

		if (type == 7)
		{
			// This local noLock shadows the field, so the check does not affect GotoClick. On
			// success _Tag becomes 31, the BBShipyardUI branch. If the building is locked, _Tag
			// stays 7, for which GotoClick has no branch.
			bool noLock = true; ;
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == 31 && item.unlock == 1)
				{
					noLock = false;
					_Tag = 31;
                    break;
				}
			}
			if (!noLock)
			{
				_BuildingText.text = ExlDataMgr.GetText(6006);
				AddAutoTextText(_BuildingText, 6006);
				_BtnLab.text = ExlDataMgr.GetText(6007);
			}
			else
			{
				_BuildingText.text = ExlDataMgr.GetText(6005);
				AddAutoTextText(_BuildingText, 6005);
				BtnSpeed.gameObject.SetActive(false);
			}
		}

		if (type == 11)
		{
			// Same as type 7, using building type 32 and _Tag 32 (the CCShipyardUI branch).
			bool noLock = true; ;
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == 32 && item.unlock == 1)
				{
					noLock = false;
					_Tag = 32;
                    break;
				}
			}
			if (!noLock)
			{
				_BuildingText.text = ExlDataMgr.GetText(6009);
				AddAutoTextText(_BuildingText, 6009);
				_BtnLab.text = ExlDataMgr.GetText(6010);
			}
			else
			{
				_BuildingText.text = ExlDataMgr.GetText(6008);
				AddAutoTextText(_BuildingText, 6008);
				BtnSpeed.gameObject.SetActive(false);
			}
		}

		if (type == 12)
		{
			// Same as type 7, using building type 33 and _Tag 33 (the DDShipyardUI branch).
			bool noLock = true; ;
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == 33 && item.unlock == 1)
				{
					noLock = false;
					_Tag = 33;
                    break;
				}
			}
			if (!noLock)
			{
				_BuildingText.text = ExlDataMgr.GetText(6012);
				AddAutoTextText(_BuildingText, 6012);
				_BtnLab.text = ExlDataMgr.GetText(6013);
			}
			else
			{
				_BuildingText.text = ExlDataMgr.GetText(6011);
				AddAutoTextText(_BuildingText, 6011);
				BtnSpeed.gameObject.SetActive(false);
			}
		}
		// Remaps to tag 121, whose click guides the player to the recommended building quest.
		if (type == 21)
		{
			_Tag = 121;
			_BtnLab.text = ExlDataMgr.GetText(6002);
            _BuildingText.text = ExlDataMgr.GetText(6000);
			AddAutoTextText(_BuildingText, 6000);
		}
		// Free build queue row. StratTime comes from freenscount, the same way as in the research
		// case.
		if(type == 22)  
		{
			StratTime = 0f;
			if(QueueTimeUI.Instance != null)
			{
				StratTime = QueueTimeUI.Instance.freenscount -(Game.GetServerTimeMilliseconds()/1000);
			}
			// With time left, only the caption and a white base color are set; Update writes the
			// label text every frame.
			if(StratTime > 0)
			{
				_BtnLab.text = ExlDataMgr.GetText(6002);
				_BuildingText.color = Color.white;
			}
			else
			{
				_BuildingText.text = ExlDataMgr.GetText(6001);
				AddAutoTextText(_BuildingText, 6001);
				_BtnLab.text = ExlDataMgr.GetText(6003);
			}
			// Set after the branch so that both outcomes use tag 122.
			_Tag = 122;
			
		}

		//自动换行处理
		_BuildingText.gameObject.transform.localPosition = new Vector3(-50, 0, 0);
		// A fixed width with ShrinkContent makes long localized text scale down inside 290 units
		// instead of overflowing.
		_BuildingText.width = 290;
		_BuildingText.overflowMethod = UILabel.Overflow.ShrinkContent;
	}

	/// <summary>
	/// Gives the label a single AutoText, reusing one already present, and stores in its index the
	/// same id that was passed to ExlDataMgr.GetText.
	/// </summary>
	private void AddAutoTextText(UILabel label, int id)
	{
		AutoText comp = label.GetComponent<AutoText>();
		if (comp == null)
		{
			comp = label.gameObject.AddComponent<AutoText>();
		}
		comp.index = id;
	}
	
	/// <summary>
	/// Defaults to true. Only FreeInit types 2, 9 and 23 clear it, and GotoClick's tag 2, tag 6 and
	/// research queue branches require it to be false.
	/// </summary>
	private bool noLock = true;
	/// <summary>
	/// 照有空时间的人群定位
	/// </summary>
	public void GotoClick()
	{
		// Tag 0 is the default type and has no action. The branches below are independent ifs, so
		// every one that matches runs; type 23 acts only through the IsSpecialResearchQueue block
		// at the end.
		if (_Tag == 0)
		{
			return;
		}
		if (_Tag == 3)
		{
			ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Quest/QuestMainPanel", 0);
			if (window == null)
			{
				return;
			}
            QuestMainUIMgr mgr= (QuestMainUIMgr)window;
            mgr.OnDailyQuestBtnClick();
		}
        if (_Tag == 5)
        {
            // Without an active VIP, the VIPQuests window opens instead of the quest panel.
            if(Game.VIPMgr.GetifActive())
            {
                ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Quest/QuestMainPanel", 0);
                if (window == null)
                {
                    return;
                }
                QuestMainUIMgr mgr = (QuestMainUIMgr)window;
                mgr.OnVIPQuestBtnClick();
            }
            else
            {
                WorldUIMain.Instance.OpenUIWindowBase("Prefabs/VIP/VIPQuests", 0);
            }
        }
        // Alliance members go to the alliance quest tab; players outside an alliance get the join
        // prompt instead.
        if (_Tag == 4)
        {
            if (Game.AlliancesMgr.AllianceState)
            {
                ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Quest/QuestMainPanel", 0);
                if (window == null)
                {
                    return;
                }
                QuestMainUIMgr mgr = (QuestMainUIMgr)window;
                mgr.OnAllianceQuestBtnClick();
            }
            else if (!Game.AlliancesMgr.AllianceState)
            {
                AllianceMgr.OpenAllianceJoinTipsUI(false);
            }
        }
		if (_Tag == 2 && !noLock)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == 6)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI", 0);
					if (wc == null)
					{
						return;
					}
					StrengthenAcademyUI mgr = (StrengthenAcademyUI)wc;
					mgr.Init(item);
				}
			}
		}
		if (_Tag == 6 && !noLock)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == _Tag)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI", 0);
					if (wc == null)
					{
						return;
					}
					StrengthenAcademyUI mgr = (StrengthenAcademyUI)wc;
					mgr.Init(item);
				}
			}
		}
		// The dock panel receives StartOpenRepair, Init and OpenRepair in that order for the
		// matching building.
		if(_Tag == 10)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == _Queue2City)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI", 0);
					if (wc == null)
					{
						return;
					}
					DockUI mgr = (DockUI)wc;
					mgr.StartOpenRepair();
					mgr.Init(item);
					mgr.OpenRepair();
				}
			}
		}
		if (_Tag == 9)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == _Tag)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Factory/FactoryUI", 0);
					if (wc == null)
					{
						return;
					}
					AirPlaneUI mgr = (AirPlaneUI)wc;
					mgr.Init(item);
					mgr.GoToAirChip();
				}
			}
		}

		// Unlike tags 32 and 33, this branch returns after the first matching building.
		if (_Tag == 31)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == _Tag)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Shipyard/BBShipyardUI", 0);
					if (wc == null)
					{
						return;
					}
					ShipFactoryUI mgr = (ShipFactoryUI)wc;
					mgr.Init(item);
					return;
				}
			}
		}
		if (_Tag == 32)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == _Tag)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Shipyard/CCShipyardUI", 0);
					if (wc == null)
					{
						return;
					}
					ShipFactoryUI mgr = (ShipFactoryUI)wc;
					mgr.Init(item);
				}
			}
		}
		if (_Tag == 33)
		{
			foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type == _Tag)
				{
					ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Shipyard/DDShipyardUI", 0);
					if (wc == null)
					{
						return;
					}
					ShipFactoryUI mgr = (ShipFactoryUI)wc;
					mgr.Init(item);
				}
			}
		}
		// Closes the current panel first, then guides to the recommended building quest. An id of
		// zero or less means there is none, and message -127003 is pushed instead.
		if (_Tag == 121)
		{
			WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.CLOSE_EFFECT);
			int questid = Game.QuestMgr.GetBuildingRecommonedQuestId();
			if (questid > 0)
			{
				AjustQuest.Instance.Guide(questid);
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127003, false);
			}
		}
		if(_Tag ==122)
		{
			// StratTime is the value captured in FreeInit. With time left, this acts like tag 121;
			// otherwise it offers item 195, with ConfirmBuyVIPBuild as the confirm callback.
			if(StratTime > 0)
			{
				WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.CLOSE_EFFECT);
				int questid = Game.QuestMgr.GetBuildingRecommonedQuestId();
				if (questid > 0)
				{
					AjustQuest.Instance.Guide(questid);
				}
				else
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-127003, false);
				}
			}
			else
			{
				ComponentBase wc = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
				if (wc == null)
				{
					return;
				}
				ItemSingle mgr = (ItemSingle)wc;
				mgr.InitItemSingle(195, ConfirmBuyVIPBuild);
			}
		}
		// Independent of _Tag. With time left, it opens the lab panel when a type 6 building was
		// found unlocked; otherwise it offers item 212.
		if(IsSpecialResearchQueue)
		{
			if(StratTime > 0)
			{
				if (!noLock)
				{
					foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
					{
						if (item.type == 6)
						{
							ComponentBase wc = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI", 0);
							if (wc == null)
							{
								return;
							}
							StrengthenAcademyUI mgr = (StrengthenAcademyUI)wc;
							mgr.Init(item);
						}
					}
				}
			}
			else
			{
				ComponentBase wc = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
				if (wc == null)
				{
					return;
				}
				ItemSingle mgr = (ItemSingle)wc;
				mgr.InitItemSingle(212, ConfirmBuyVIPResearch);
			}
		}
    }

    /// <summary>
    /// 确认购买VIP建造队列
    /// </summary>
    /// <param name="data"></param>
    void ConfirmBuyVIPBuild(object data)
    {
		// The data argument is unused. The method scans Game.ItemsMgr.SpecialItem for id 195 and
		// sends buy-and-use when the item is absent or plain use when it is owned. Both paths open
		// LittleLoading(10) before sending, and the item window is closed afterwards.
		List<net_pb.PBItem> items = new List<net_pb.PBItem>();
		items = Game.ItemsMgr.SpecialItem;
		bool ifHaveItem = false;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].item_id == 195)
			{
				ifHaveItem = true;
			}
		}
		if(!ifHaveItem)
		{
			LittleLoading.Open(10);
			GameSendMsg.C2SItemBuyAndUse(195, 1);
		}
		else
		{
			LittleLoading.Open(10);
			GameSendMsg.C2SItemUSe(195, 1);
		}
		
		WorldUIMain.Instance.CloseUIWindow();
    }
	 /// <summary>
	 /// Same flow as ConfirmBuyVIPBuild, for item 212 and its research queue offer.
	 /// </summary>
	 void ConfirmBuyVIPResearch(object data)
    {
		List<net_pb.PBItem> items = new List<net_pb.PBItem>();
		items = Game.ItemsMgr.SpecialItem;
		bool ifHaveItem = false;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].item_id == 212)
			{
				ifHaveItem = true;
			}
		}
		if(!ifHaveItem)
		{
			LittleLoading.Open(10);
			GameSendMsg.C2SItemBuyAndUse(212, 1);
		}
		else
		{
			LittleLoading.Open(10);
			GameSendMsg.C2SItemUSe(212, 1);
		}
		
		WorldUIMain.Instance.CloseUIWindow();
    }
	/// <summary>
	/// 刷新剩余的空闲时间
	/// </summary>
	void Update()
	{
		// Every frame it recomputes the remaining seconds from freenscount and the server time,
		// subtracts RealTime.deltaTime and truncates to int; for example, 120.4 becomes 120. If
		// QueueTimeUI.Instance is null, time stays 0. The text is wrapped in [7BCFFF]…[-] color
		// markup.
		if(_Tag == 122)
		{
			if(StratTime > 0)
			{
				int time = 0;
				if(QueueTimeUI.Instance !=null)
				{
					time = (int)(QueueTimeUI.Instance.freenscount -(Game.GetServerTimeMilliseconds()/1000) - RealTime.deltaTime);
				}
				_BuildingText.text = "[7BCFFF]" + ExlDataMgr.GetText(6004) +" [-]" + DateTimeExtend.ToDayHourMinuteSecondString(time);
			}
		}
		// Same countdown for the research queue, using ResearchFreescount. It is still gated by
		// the StratTime captured in FreeInit.
		if(IsSpecialResearchQueue)
		{
			if(StratTime > 0)
			{
				int time = 0;
				if(QueueTimeUI.Instance !=null)
				{
					time = (int)(QueueTimeUI.Instance.ResearchFreescount - (Game.GetServerTimeMilliseconds()/1000) -RealTime.deltaTime);
				}
				_BuildingText.text = "[7BCFFF]" + ExlDataMgr.GetText(6004) +" [-]" + DateTimeExtend.ToDayHourMinuteSecondString(time);
			}
		}
	}
	/// <summary>
	///  建造文本的颜色
	/// </summary>
	Color BuildingLabColor  = Color.white;
}
