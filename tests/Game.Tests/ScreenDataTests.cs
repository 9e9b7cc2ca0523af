// Screens that open on the shipped config tables alone, through their own handlers, against the game
// server stand-in: the VIP screen (VIPLimit's perk columns, VIPPt, VIPRes, VipShow), a building's
// upgrade tab (AidTax), the carrier base's first card (CVData's BodyRes, a model id), the store's
// carrier tab (ShopGroup), the bag's speed-up tab (Item's ItemGroup) and the small wonder's point
// reward screen (MinMiracleIntegralData), each over the main screen's placeholders.
using System;
using net_pb;
using UnityEngine;
using Xunit;

public class ScreenDataTests : GameSession
{
	public ScreenDataTests()
	{
		EnterGame("device-screen-data-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
	}

	private static S2CBuildingInfo Land(int id)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	/// <summary>
	/// The main screen and the scene objects it shows (CityTests.WithCityScene), while the test runs
	/// with the prefabs given (path, object) and the back panel's, which are taken down after it.
	/// </summary>
	private static void WithMainScreen(Action test, params object[] prefabs)
	{
		for (int i = 0; i < prefabs.Length; i += 2)
		{
			GameAssetCache.CachePrefabs[(string)prefabs[i]] = (GameObject)prefabs[i + 1];
		}
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		try
		{
			CityTests.WithCityScene(test);
		}
		finally
		{
			for (int i = 0; i < prefabs.Length; i += 2)
			{
				GameAssetCache.CachePrefabs.Remove((string)prefabs[i]);
				UnityEngine.Object.DestroyImmediate((GameObject)prefabs[i + 1]);
			}
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
		}
	}

	/// <summary>A placeholder prefab with the components, active as an asset is.</summary>
	private static GameObject Asset(string name, int depth, params Type[] components)
	{
		GameObject asset = StandInScene.CreateRoot(name, depth, components);
		asset.SetActive(true);
		return asset;
	}

	/// <summary>
	/// The VIP screen from the top bar's VIP button (WorldTopCity.ClickVIPBtn): the role's level and
	/// points, one card per VIP level above 0; the card centred (UICenterOnChild.CenterOn, whose end
	/// calls VIPUI.ShowDetaiel) lists the level's perks, each named by its Text row with the level's
	/// VIPLimit value: VIP 1's free speed-up time, ten-draw price and task counts.
	/// </summary>
	[Fact]
	public void TheVipScreenListsTheCentredLevelsPerks()
	{
		GameObject screen = StandInScene.CreateRoot("VIPUI", 3, typeof(VIPUI), typeof(UIPanel));
		WithMainScreen(() =>
		{
			GameObject top = StandInScene.CreateRoot("WorldTopCity", 1, typeof(WorldTopCity));
			top.GetComponent<WorldTopCity>().ClickVIPBtn();
			UnityEngine.Object.DestroyImmediate(top);
			VIPUI vip = WorldUIMain.Instance.GetComponentInChildren<VIPUI>();
			Assert.Equal("VIP 0", vip.ThisLevelLabel.text);
			Assert.Equal("0 points", vip.totalPoints.text);
			Transform card = Assert.Single(vip.ItemParent.GetComponentsInChildren<VIPItem>()).transform;
			// the swipe's end: the card centred, then the centring's end (its onFinished)
			vip.CenterOnChild.CenterOn(card);
			vip.ShowDetaiel();
			UILabel[] perks = vip.DetailUI1.DetailParent.GetComponentsInChildren<UILabel>();
			string shown = string.Join("|", Array.ConvertAll(perks, l => l.text));
			Assert.Contains("Free speed-up|10:00", shown);
			Assert.Contains("Ten-draw price|90%", shown);
			Assert.Contains("VIP tasks|1", shown);
		}, "Prefabs/VIP/VIPUI", screen, "Prefabs/VIP/VIPItem", Asset("VIPItem", 1, typeof(VIPItem), typeof(UIDragScrollView)),
			"Prefabs/VIP/VIPLevelMark", Asset("VIPLevelMark", 1, typeof(VIPLevelMark)), "Prefabs/VIP/VIPItemLine", Asset("VIPItemLine", 1, typeof(VIPItemLine)));
	}

	/// <summary>
	/// A dock built with gold (its S2CGetBuildingInfo reply puts it on the land) opens its screen
	/// (DockUI.Init, as its tap does) on the upgrade tab (BuildingUpItemList), which lists what the
	/// next level adds: its rows read the current level's aid tax (AidTax).
	/// </summary>
	[Fact]
	public void TheDocksUpgradeTabListsWhatTheNextLevelAdds()
	{
		GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = 5, opt_type = 1 });
		Assert.True(Pump(() => Land(5).type == (int)BuildingType.Dock && Land(5).level == 1));
		GameObject upgrade = StandInScene.CreateRoot("BuildingUpItemList", 2, typeof(BuildingUpItemList));
		upgrade.GetComponent<BuildingUpItemList>().TopRequireGrid.AddComponent<UITable>();
		upgrade.GetComponent<BuildingUpItemList>().UnMaxPanel.AddComponent<UIScrollView>();
		upgrade.SetActive(true);
		WithMainScreen(() =>
		{
			GameObject guide = StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr));
			GameObject dock = StandInScene.CreateRoot("DockUI", 2, typeof(DockUI));
			try
			{
				guide.SetActive(true);
				DockUI screen = dock.GetComponent<DockUI>();
				// the prefab's four tab buttons
				screen.Buttons = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Tab", 2, typeof(UIRadioButton)));
				Array.ForEach(screen.Buttons, b => b.transform.parent = dock.transform);
				dock.SetActive(true);
				screen.Init(Land(5));
				string shown = string.Join("|", Array.ConvertAll(dock.GetComponentsInChildren<BuildingRewardItem>(), r => string.Join(" ", Array.ConvertAll(r.GetComponentsInChildren<UILabel>(), l => l.text))));
				Assert.Equal("Dock Capacity: +100|Power: +70", shown);
			}
			finally
			{
				Array.ForEach(new[] { dock, guide }, UnityEngine.Object.DestroyImmediate);
			}
		}, "Prefabs/CityUI/BuildingUpItemList", upgrade, "Prefabs/CityUI/BuildingRequirementItem", Asset("BuildingRequirementItem", 1, typeof(CityBUildingRequireItemMgr)),
			"Prefabs/CityUI/BuildingRewardItem", Asset("BuildingRewardItem", 1, typeof(BuildingRewardItem)));
	}

	/// <summary>
	/// The carrier base screen (CVBaseUI.InitStrongholdUI, as the headquarters' carrier button opens it)
	/// shows the role's first carrier on its first card (CVList), whose ship model (the ShipShowModel
	/// prefab) is made from the carrier's BodyRes model id.
	/// </summary>
	[Fact]
	public void TheCarrierBaseScreenShowsTheFirstCarrier()
	{
		Assert.True(Pump(() => Game.CVMgr.CVInfoList.Count > 0));
		S2CAirCraftCarrier first = Game.CVMgr.CVInfoList[0];
		WithMainScreen(() =>
		{
			GameObject screen = StandInScene.CreateRoot("CVBaseUI", 2, typeof(CVBaseUI));
			try
			{
				CVBaseUI cvBase = screen.GetComponent<CVBaseUI>();
				// the prefab's tab buttons
				foreach (GameObject tab in new[] { cvBase.CVBaseBtn, cvBase.CVResearchBtn, cvBase.CVEquipBtn, cvBase.CVSkinBtn, cvBase.CVUpdateBtn })
				{
					tab.AddComponent<UIRadioButton>();
				}
				// the prefab's buttons under the card: their sprites and colliders
				foreach (UIButton button in new[] { cvBase.CVLevelUpBtn, cvBase.CVStrengthBtn, cvBase.CVQualityBtn })
				{
					button.tweenTarget.AddComponent<UISprite>();
					button.gameObject.AddComponent<BoxCollider>();
				}
				screen.SetActive(true);
				cvBase.InitStrongholdUI(Game.CityMgr.MainCityInfo.building_info.Find(b => b.type == (int)BuildingType.CVBase));
				Assert.Equal(first.infoId, cvBase.CVListObj1.CVId);
				Assert.Equal(ExlField_CVData.GetName(first.infoId), cvBase.CVListObj1.CVNameLabel.text);
				Assert.Equal(ExlField_CVData.GetBodyRes(first.infoId), cvBase.CVListObj1.GetComponentInChildren<ShipShowModel>().ResId);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
			}
		}, "Prefabs/Model/Ship/ShipShowModel", Asset("ShipShowModel", 1, typeof(ShipShowModel)), "Prefabs/ResourceMgr/ResourceMgr", Asset("ResourceMgr", 1, typeof(ResourceMgr)));
	}

	/// <summary>
	/// The store screen (StoreUI, opened on the black market) names its tabs by their ShopGroup rows;
	/// its carrier tab (ClickAirCarrierBtn) opens and lists the carriers bought with gold or pay (CVData
	/// BuyWay 1 and 2), one CVResearchList each.
	/// </summary>
	[Fact]
	public void TheStoresCarrierTabListsTheCarriersOnSale()
	{
		GameObject screen = StandInScene.CreateRoot("StoreUI", 2, typeof(StoreUI));
		StoreUI store = screen.GetComponent<StoreUI>();
		// the prefab's ten tabs, their names under them; the lists scroll
		store.radioBtn = Array.ConvertAll(new int[10], i => new GameObject("radioBtn").AddComponent<UIRadioButton>());
		store.LabName = Array.ConvertAll(store.radioBtn, b => NGUITools.AddChild<UILabel>(b.gameObject));
		store.RedPoint = new[] { new GameObject("RedPoint") };
		store.Stars = new[] { new GameObject("Stars") };
		foreach (GameObject list in new[] { store.BlackMarketParent, store.AirCarrierParent })
		{
			GameObject scroll = new GameObject("Scroll");
			scroll.AddComponent<UIScrollView>();
			scroll.transform.SetParent(screen.transform, false);
			list.transform.SetParent(scroll.transform, false);
		}
		WithMainScreen(() =>
		{
			try
			{
				screen.SetActive(true);
				StandInPlayer.Frame();
				store.Init();
				Assert.Equal("Carriers", store.LabName[2].text);
				Assert.Equal("Speed-ups", store.LabName[7].text);
				screen.SendMessage("ClickAirCarrierBtn", SendMessageOptions.RequireReceiver);
				Assert.True(store.AirCarrierObj.activeSelf);
				Assert.False(store.BlackMarketObj.activeSelf);
				CVResearchList carrier = Assert.Single(store.AirCarrierParent.GetComponentsInChildren<CVResearchList>());
				Assert.Equal("Gold Carrier B", carrier.CVNameLabel.text);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
			}
		}, "Prefabs/Store/StoreCommonUITitleSmall", Asset("StoreCommonUITitleSmall", 1, typeof(CommonUITitleSmall)), "Prefabs/Store/BlackMarketItem", BlackMarketItem(),
			"Prefabs/Base/CVResearchList", Asset("CVResearchList", 2, typeof(CVResearchList)), "Prefabs/ResourceMgr/CreateModelHelper", Asset("CreateModelHelper", 1, typeof(CreateModelHelper)),
			"Prefabs/Base/CVBaseStarsPrefab", Asset("CVBaseStarsPrefab", 1, typeof(UISprite)));
	}

	/// <summary>A black market's goods row (BlackMarketItem), its references blank placeholders.</summary>
	private static GameObject BlackMarketItem()
	{
		GameObject goods = Asset("BlackMarketItem", 2, typeof(BlackMarketItem));
		goods.GetComponent<BlackMarketItem>().ResSprs = new[] { NGUITools.AddChild<UISprite>(goods) };
		goods.GetComponent<BlackMarketItem>().QualityEffect = new GameObject[0];
		return goods;
	}

	/// <summary>
	/// A speed-up bought (its S2CItemUpdate puts it in the bag) is listed by the bag screen (ItemUI, on
	/// My Items) under its speed-up tab (ClickSpeedUpItemBtn), the tab its Item row's ItemGroup names,
	/// and not under the special items' tab it opens on.
	/// </summary>
	[Fact]
	public void TheBagsSpeedUpTabListsABoughtSpeedUp()
	{
		Assert.True(GameSendMsg.C2SItemBuy(2001));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) > 0));
		GameObject screen = StandInScene.CreateRoot("ItemUI", 2, typeof(ItemUI));
		ItemUI bag = screen.GetComponent<ItemUI>();
		// the prefab's five tabs, their names; the list scrolls
		bag.radioBtn = Array.ConvertAll(new int[5], i => new GameObject("radioBtn").AddComponent<UIRadioButton>());
		bag.LabName = Array.ConvertAll(bag.radioBtn, b => NGUITools.AddChild<UILabel>(b.gameObject));
		bag.ItemParents.AddComponent<UITable>();
		GameObject scroll = new GameObject("Scroll");
		scroll.AddComponent<UIScrollView>();
		scroll.transform.SetParent(screen.transform, false);
		bag.ItemParents.transform.SetParent(scroll.transform, false);
		GameObject row = Asset("ItemTwoList", 1, typeof(ItemInfoGroup));
		row.GetComponent<ItemInfoGroup>().Iteminfo = Array.ConvertAll(new int[2], i => StandInScene.CreateRoot("Iteminfo", 2, typeof(ItemInfoItem)).GetComponent<ItemInfoItem>());
		Array.ForEach(row.GetComponent<ItemInfoGroup>().Iteminfo, e => e.transform.SetParent(row.transform, false));
		WithMainScreen(() =>
		{
			try
			{
				Func<int[]> listed = () => Array.ConvertAll(Array.FindAll(bag.ItemParents.GetComponentsInChildren<ItemInfoItem>(), e => e.gameObject.activeInHierarchy), e => e.ItemId);
				screen.SetActive(true);
				StandInPlayer.Frame();
				Assert.Equal("Speed-ups", bag.LabName[2].text);
				Assert.DoesNotContain(2001, listed());
				screen.SendMessage("ClickSpeedUpItemBtn", SendMessageOptions.RequireReceiver);
				Assert.Equal(new[] { 2001 }, listed());
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
			}
		}, "Prefabs/Items/ItemTwoList", row);
	}

	/// <summary>
	/// The small wonder's point reward screen (MiracleReward.StartInit, as the small wonder's popup opens
	/// it, WorldResInfo.OnLittleWonderPointReward2, while its event runs) lists the ways to earn points
	/// (MinMiracleIntegralData: two a row) and shows the role's points there, as the stand-in answers
	/// its ask (C2S_MINWONDER_SEE_SCORE).
	/// </summary>
	[Fact]
	public void TheSmallWondersRewardScreenListsHowPointsAreEarned()
	{
		Assert.True(Pump(() => Game.MiracleMgr.MinWoderList.Count > 0));
		GameObject way = Asset("ActivityGetWayList", 2, typeof(ActivityGetWayList));
		GameObject screen = StandInScene.CreateRoot("MiracleRewardUI", 2, typeof(MiracleReward));
		MiracleReward reward = screen.GetComponent<MiracleReward>();
		GameObject scroll = new GameObject("Scroll");
		scroll.AddComponent<UIScrollView>();
		scroll.transform.SetParent(screen.transform, false);
		reward.TablePointWay.transform.SetParent(scroll.transform, false);
		// the prefab's five reward tiers
		reward.pointItemList = new System.Collections.Generic.List<MiracleReward.PoinItem>(Array.ConvertAll(new int[5], i => new MiracleReward.PoinItem()));
		foreach (MiracleReward.PoinItem tier in reward.pointItemList)
		{
			foreach (System.Reflection.FieldInfo f in typeof(MiracleReward.PoinItem).GetFields())
			{
				GameObject part = f.FieldType == typeof(GameObject) ? new GameObject(f.Name) : StandInScene.CreateRoot(f.Name, 1, f.FieldType);
				part.transform.SetParent(screen.transform, false);
				part.SetActive(true);
				f.SetValue(tier, f.FieldType == typeof(GameObject) ? (object)part : part.GetComponent(f.FieldType));
			}
		}
		WithMainScreen(() =>
		{
			// as the small wonder's popup opens it while the wonder's event runs
			MiracleReward opened = (MiracleReward)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleRewardUI", 0);
			opened.MinMiracleStrct = true;
			opened.StartInit(1, Game.MiracleMgr.MinWoderList[0].wonderId);
			Assert.True(Pump(() => opened.labelPointNum.text == "0"));
			ActivityGetWayList[] ways = opened.TablePointWay.GetComponentsInChildren<ActivityGetWayList>();
			Assert.Equal(2 * ExlDataMgr.MinMiracleIntegralData.GetRowCount(), ways.Length);
		}, "Prefabs/Miracle/MiracleRewardUI", screen, "Prefabs/Activity/ActivityGetWayList", way, "Prefabs/CommonPrefab/CommonUITitleSmall", Asset("CommonUITitleSmall", 1, typeof(CommonUITitleSmall)));
	}

	/// <summary>
	/// The wonder reward screen's carrier point tables (FromInfo, as MiracleReward's point ways open
	/// them with the carrier loss points on: a table a star level, GameConfig 227) opened for the
	/// large wonder (CvIntegralExplain: lines at star 2) and then for the small one (CVTabulation:
	/// none at star 2): the star 2 table shows no line of the large wonder's.
	/// </summary>
	[Fact]
	public void TheCarrierPointTableKeepsNoLineOfTheOtherWonder()
	{
		GameObject table = Asset("AircraftCarrierFrom", 1, typeof(AircraftCarrierFrom));
		table.GetComponent<AircraftCarrierFrom>().ItemParent.AddComponent<UIGrid>();
		table.GetComponent<AircraftCarrierFrom>().StartParent.AddComponent<UIGrid>();
		GameObject line = Asset("AircraftCarrierFormLine", 1, typeof(FromLineInfo));
		// the prefab's seven column labels
		line.GetComponent<FromLineInfo>().FormText = Array.ConvertAll(new int[7], i => line.GetComponent<FromLineInfo>().LastLineWidget.gameObject.AddComponent<UILabel>());
		WithMainScreen(() =>
		{
			FromInfo points = Asset("AircraftCarrierIntegral", 1, typeof(FromInfo)).GetComponent<FromInfo>();
			points.ItemParent.AddComponent<UITable>();
			points.Init(true, true);
			Assert.Equal(2, points.ItemParent.GetComponentsInChildren<FromLineInfo>().Length);
			points.Init(true, false);
			Assert.Empty(points.ItemParent.GetComponentsInChildren<FromLineInfo>());
			UnityEngine.Object.DestroyImmediate(points.gameObject);
		}, "Prefabs/Miracle/AircraftCarrierFrom", table, "Prefabs/Miracle/AircraftCarrierFormLine", line, "Prefabs/Base/CVBaseStarsPrefab", Asset("CVBaseStarsPrefab", 0));
	}
}
