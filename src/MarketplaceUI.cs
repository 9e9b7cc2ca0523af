/*
 * Drives the marketplace building window. InitMarketplace stores the building info, builds a
 * shared title bar once and prompts players outside an alliance to join one. OnEnable subscribes
 * to game events and rebuilds the member list, and each alliance member change clears and rebuilds
 * it again through InitMarketList. InitMarketList adds one MarketplaceList row per member except
 * the local player. The information window reads the stored building level, so InitMarketplace
 * must have run before ClickMarketplaceInformation.
 */
using System;
using net_pb;
using UnityEngine;

public class MarketplaceUI : ComponentBase
{
	public GameObject MarketListParents;

	public GameObject InformationBtn;

	public UILabel MarketDesc;

	private S2CBuildingInfo info;

	private CommonUITitle uiTitle;

	private void Start()
	{
		MarketListParents.GetComponent<UITable>().RepositionLate();
		MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
	}

	private void Update()
	{
	}

	private new void OnEnable()
	{
		// Both handlers are removed again in OnDisable, so each enable adds one subscription of
		// each.
		Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
		Singleton<Game>.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
		if (MarketListParents.GetComponentsInChildren<Transform>().Length > 0)
		{
			// Rows left from the last time the window was shown are destroyed before the rebuild,
			// so members are not listed twice.
			NGUITools.ClearChildren(MarketListParents.transform, false);
		}
		InitMarketList();
	}

	private new void OnDisable()
	{
		Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
		Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
	}

	private void Instance_AllianceChangeMember()
	{
		if (MarketListParents != null)
		{
			NGUITools.ClearChildren(MarketListParents.transform, false);
			InitMarketList();
		}
	}

	private void BuildUpdate()
	{
	}

	public void InitMarketplace(S2CBuildingInfo info)
	{
		this.info = info;
		// The title bar is created only on the first call; later calls re-initialise the same
		// instance with the new info.
		if (uiTitle == null)
		{
			GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
			uiTitle = NGUITools.AddChild(base.gameObject, original).GetComponent<CommonUITitle>();
		}
		uiTitle.Init(info, null, MarketListParents.transform.parent.gameObject);
		uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("MarketPlaceUI"));
		CheckAllianceState();
	}

	private void CheckAllianceState()
	{
		if (!Game.AlliancesMgr.AllianceState)
		{
			if (!Game.AlliancesMgr.AllianceState)
			{
				AllianceMgr.OpenAllianceJoinTipsUI(false);
			}
		}
	}

	public void InitAllianceResourceHelp()
	{
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
		NGUITools.AddChild(base.gameObject, original).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(119));
	}

	private void InfoBtnState()
	{
		// The description shows in place of the list when the alliance has one member or none.
		if (Game.AlliancesMgr.AllianceInfo.members.Count <= 1)
		{
			MarketDesc.gameObject.SetActive(true);
		}
		else
		{
			MarketDesc.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Members are rank-sorted first so rows appear in rank order; the local player is skipped, so
	/// rowIndex counts only added rows and names run MarketList00, MarketList01 and so on.
	/// </summary>
	private void InitMarketList()
	{
		Game.AlliancesMgr.MemberRankSort();
		InfoBtnState();
		int rowIndex = 0;
		foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
		{
			if (member.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/MarketplaceList");
				GameObject gameObject = NGUITools.AddChild(MarketListParents, original);
				gameObject.name = "MarketList" + $"{rowIndex:d2}";
				UIDragScrollView uIDragScrollView = gameObject.GetComponent<UIDragScrollView>();
				// Each row forwards drags to the scroll view on the parent of MarketListParents,
				// so the list scrolls when dragged by a row.
				uIDragScrollView.scrollView = MarketListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
				MarketplaceList marketplaceList = gameObject.GetComponent<MarketplaceList>();
				marketplaceList.InitMarketplaceList(member);
				rowIndex++;
			}
		}
		MarketListTabel();
	}

	private void MarketListTabel()
	{
		// With one member or none the table and scroll view are not repositioned.
		if (Game.AlliancesMgr.AllianceInfo.members.Count > 1)
		{
			MarketListParents.GetComponent<UITable>().RepositionLate();
			MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
		}
	}

	private void ClickMarketplaceInformation()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
		if (componentBase == null)
		{
			return;
		}
		InformationUI informationUI = (InformationUI)componentBase;
		informationUI.SetInfoHeading(ExlDataMgr.GetText(1042));
		informationUI.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription(30)));
		informationUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1905));
		informationUI.SetInfoValueLabelThreeCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1906), ExlDataMgr.GetText(1907));
		ExlRow exlRow = null;
		int rowLevel = 0;
		long helpCapacity = 0L;
		long marketTax = 0L;
		// Each MarketPlaceUP row adds one line of level, help capacity and tax to the information
		// window.
		for (int i = 0; i < ExlDataMgr.MarketPlaceUP.GetRowCount(); i++)
		{
			exlRow = ExlDataMgr.MarketPlaceUP.GetRowByIndex(i);
			rowLevel = (int)exlRow.GetRowField(ExlField_MarketplaceUP.ID);
			helpCapacity = long.Parse(exlRow.GetRowField(ExlField_MarketplaceUP.ResourcesHelpCapacity).ToString());
			marketTax = long.Parse(exlRow.GetRowField(ExlField_MarketplaceUP.MarketTax).ToString());
			// The row whose level equals the building's level is sent with an extra true argument,
			// which is its only difference from the other rows.
			if (rowLevel == info.level)
			{
				// MarketTax is divided by 100 with integer division, so a stored 550 shows as
				// "5%".
				informationUI.SetInfoValueLabelThreeCenter(rowLevel.ToString(), GameCoinUtil.ToQianFenHaoString(helpCapacity), marketTax / 100 + "%", true);
			}
			else
			{
				informationUI.SetInfoValueLabelThreeCenter(rowLevel.ToString(), GameCoinUtil.ToQianFenHaoString(helpCapacity), marketTax / 100 + "%");
			}
		}
	}
}
