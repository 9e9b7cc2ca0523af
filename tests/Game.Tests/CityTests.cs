// The city's jobs through the game's own screens (the build, upgrade and demolish screens, the queue
// bar, the defence window, the buff screen, the item window, the GM panel, the quest and chapter task
// rows) and reply handlers (GameProcessMsg), against the game server stand-in's city part
// (stubs/GameServer/CityUiHandlers): build (paid with gold or resources), speed-up, free finish,
// upgrade and removal of a building, the one builder's queue (a busy builder's refusal), the permit's second builder, its finish with gold, a buff from an
// item on the buff screen, resources produced and given by items, the main quests and chapter tasks
// and their rewards, the city defence's repair, a burning wall put out, a GM command from the GmCmd
// table, a tutorial step, the weak guide's steps (WorldUIMain) on the city's screen objects, the
// locked radar's refusal of another role's track button, a ship factory built from a land's build
// list and opened by its tap on the city (CityBuildingMgr), twice with its rows once, the arm tower's land and tower unlocked
// by its taps, a power plant built from the list that a free land's tap opens.
using System;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class CityTests : GameSession
{
	private const int LAND = 3;

	// what gold buys needs the role's gold: once StandInServer passes the role to the city's
	// answers (c.Role), the tests that pay run
	public CityTests()
	{
		EnterGame("device-city-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
		// as LoadingUI does when the city scene loads
		Game.QueTimeMgr.InitQueueTimeList(Singleton<Game>.Instance.ays_EnterGame.timeQueue.queueTimeList);
	}

	private static S2CBuildingInfo Land(int id)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	private static PBQueueTimeInfo BuildingQueue(int land)
	{
		return Game.QueTimeMgr.QueueTimeList.Find(q => q.type == (int)QueueTimeType.QUEUE_BUILDING && q.args.values[0] == land.ToString());
	}

	/// <summary>
	/// The city scene's objects that the city's buttons close or move (blank placeholders, taken down
	/// after the test): the main screen (WorldUIMain, whose panels a button closes), the scene objects
	/// that it shows then (WorldInit, World), and the city's background, whose camera moves to a land
	/// (CityMainBackgroupMgr, as CityMgr.GoToBuilding moves it).
	/// </summary>
	internal static void WithCityScene(Action test)
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject init = StandInScene.CreateRoot("WorldInit", 1, typeof(WorldInit));
		GameObject world = StandInScene.CreateRoot("World", 1, typeof(World));
		GameObject background = StandInScene.CreateRoot("CityGameBackGroup", 1, typeof(CityMainBackgroupMgr));
		Array.ForEach(new[] { main, init, world, background }, o => o.SetActive(true));
		WorldUIMain.Instance.UIObjects = new GameObject[0];
		WorldUIMain.Instance.BottomUI.FunctionBtn = new UIRadioButton[0];
		try
		{
			test();
		}
		finally
		{
			Array.ForEach(new[] { main, init, world, background }, UnityEngine.Object.DestroyImmediate);
			// the background's ping watch ends with the scene
			Global.Instance.GamePingWorking = false;
		}
	}

	/// <summary>
	/// The free finish from the builder's queue bar (QueueTimeBuildList, as a building's screens open
	/// it): with the time left within the free time (VIPLimit FreeTime) its button offers the free
	/// finish, and its press (ClickQueueSpeedUp) sends it and moves the city camera to the land.
	/// </summary>
	private static void FreeFinish()
	{
		WithCityScene(() =>
		{
			GameObject bar = StandInScene.CreateRoot("CreateBuildTimeUI", 2, typeof(QueueTimeBuildList));
			try
			{
				QueueTimeBuildList queueBar = bar.GetComponent<QueueTimeBuildList>();
				bar.SetActive(true);
				queueBar.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BUILDING, 1);
				StandInPlayer.Frame();
				Assert.Equal((int)QueueFinishType.FINISH_TIME_EVENT, queueBar.QueueTState);
				bar.SendMessage("ClickQueueSpeedUp");
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(bar);
			}
		});
	}

	/// <summary>The demolish screen (BuildingDeconstructUI) of the land's building, on the city scene.</summary>
	private static void WithDemolishScreen(Action<BuildingDeconstructUI> test)
	{
		WithCityScene(() =>
		{
			GameObject screen = StandInScene.CreateRoot("BuildingDeconstructUI", 1, typeof(BuildingDeconstructUI));
			screen.SetActive(true);
			try
			{
				screen.GetComponent<BuildingDeconstructUI>().Init(Land(LAND));
				test(screen.GetComponent<BuildingDeconstructUI>());
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
			}
		});
	}

	/// <summary>
	/// The build screen's build button (BuildingRequirementUpUI.OnRightButtonClick) starts a timed
	/// build: the land holds the building under construction and a building queue runs; its 60
	/// seconds are within the free time (VIPLimit FreeTime), so the queue bar's free finish ends it.
	/// </summary>
	[Fact]
	public void TimedBuildRunsAQueueThatFreeSpeedUpFinishes()
	{
		WithBuildScreen(BuildingType.PowerPlant, screen => screen.OnRightButtonClick());
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.Equal((int)BuildingType.PowerPlant, Land(LAND).type);
		Assert.Equal((int)EBuildingState.EBUILDING, Land(LAND).state);
		Assert.Equal("1", BuildingQueue(LAND).args.values[2]);

		FreeFinish();
		Assert.True(Pump(() => Land(LAND).level == 1 && Land(LAND).state == (int)EBuildingState.ENORMAL));
		Assert.True(Pump(() => BuildingQueue(LAND) == null));
	}

	/// <summary>
	/// The upgrade screen's timed button upgrades the oil rig in its level's 120 seconds, which the
	/// free finish ends. The demolish screen's remove-at-once button
	/// (BuildingDeconstructUI.OnBuildingDestroy) is refused without a Demolition Kit (item 33), with
	/// the not-enough-items tip; with one bought, it takes the kit and the building away.
	/// </summary>
	[Fact]
	public void UpgradeOnItsScreenAndRemoveAtOnceTakesADemolitionKit()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.OilRig, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		WithBuildScreen(Land(LAND), BuildingCreateOrUpgradeState.EUpgrade, screen => screen.OnRightButtonClick());
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.Equal((int)EBuildingState.EUPGRADEING, Land(LAND).state);
		FreeFinish();
		Assert.True(Pump(() => Land(LAND).level == 2 && BuildingQueue(LAND) == null));

		WithDemolishScreen(remove =>
		{
			remove.OnBuildingDestroy();
			Assert.True(Pump(() => ErrorText() != null));
			Assert.Equal("Not enough items.", ErrorText());
			Assert.True(GameSendMsg.C2SItemBuy(CityUiHandlers.DEMOLITION_KIT));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(CityUiHandlers.DEMOLITION_KIT) == 1));
			Assert.Equal((int)BuildingType.OilRig, Land(LAND).type);

			remove.Init(Land(LAND));
			remove.OnBuildingDestroy();
			Assert.True(Pump(() => Land(LAND).type == 0 && Game.ItemsMgr.ItemOwnCount(CityUiHandlers.DEMOLITION_KIT) == 0));
		});
	}

	/// <summary>
	/// The demolish button (BuildingDeconstructUI.OnBuildingDeconstruct, opt_type 0) takes the
	/// building down over the time of its level: the land is being removed while the queue runs,
	/// and empty when it ends.
	/// </summary>
	[Fact]
	public void TimedDemolitionEmptiesTheLandWhenItsQueueEnds()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		WithDemolishScreen(remove => remove.gameObject.SendMessage("OnBuildingDeconstruct"));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.Equal((int)EBuildingState.EREMOVEING, Land(LAND).state);

		FreeFinish();
		Assert.True(Pump(() => Land(LAND).is_empty && Land(LAND).type == 0));
		Assert.Null(BuildingQueue(LAND));
	}

	/// <summary>
	/// One builder: while a building queue runs, CityBuildNeedChecker reports the queue busy, and the
	/// next land's build screen turns its timed button off; its gold button needs no builder.
	/// </summary>
	[Fact]
	public void OneBuilderTakesOneTimedJobAtATime()
	{
		Assert.True(CityBuildNeedChecker.CheckNeedQueueTime());
		WithBuildScreen(BuildingType.PowerPlant, screen => screen.OnRightButtonClick());
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.False(CityBuildNeedChecker.CheckNeedQueueTime());

		WithBuildScreen(new S2CBuildingInfo { id = LAND + 1, type = (int)BuildingType.OilRig, is_empty = true, state = 1 }, BuildingCreateOrUpgradeState.ENormal, screen =>
		{
			Assert.False(screen.rightBtnObj.isEnabled);
			screen.OnLeftButtonClick();
			Assert.True(Pump(() => Land(LAND + 1).level == 1));
		});
		Assert.Single(Game.QueTimeMgr.QueueTimeList.FindAll(q => q.type == (int)QueueTimeType.QUEUE_BUILDING));
	}

	/// <summary>
	/// The building permit bought and used from the city's free building queue row (CityFreeTime, type
	/// 22: its item window's use button) gives a second builder while it runs: with a build under way,
	/// the next land's build screen keeps its timed button on, and its press starts a second building
	/// queue, builder 2's.
	/// </summary>
	[Fact]
	public void BuildingPermitGivesASecondBuilder()
	{
		WithBuildScreen(BuildingType.PowerPlant, screen => screen.OnRightButtonClick());
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		WithCityScene(() =>
		{
			GameObject window = StandInScene.CreateRoot("ItemSingle", 1, typeof(ItemSingle));
			GameAssetCache.CachePrefabs["Prefabs/Items/ItemSingle"] = window;
			GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
			GameObject row = StandInScene.CreateRoot("CityFreeTime", 2, typeof(CityFreeTime));
			try
			{
				row.SetActive(true);
				row.GetComponent<CityFreeTime>().FreeInit(22);
				row.GetComponent<CityFreeTime>().GotoClick();
				WorldUIMain.Instance.GetComponentInChildren<ItemSingle>().gameObject.SendMessage("ClickUseItem");
				Assert.True(Pump(() => CityBuildNeedChecker.CheckNeedQueueTime()));
			}
			finally
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemSingle");
				GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
				Array.ForEach(new[] { row, window }, UnityEngine.Object.DestroyImmediate);
			}
		});
		WithBuildScreen(new S2CBuildingInfo { id = LAND + 1, type = (int)BuildingType.OilRig, is_empty = true, state = 1 }, BuildingCreateOrUpgradeState.ENormal, screen =>
		{
			Assert.True(screen.rightBtnObj.isEnabled);
			screen.OnRightButtonClick();
			Assert.True(Pump(() => BuildingQueue(LAND + 1) != null));
		});
		Assert.Equal("2", BuildingQueue(LAND + 1).args.values[3]);
		Assert.Equal((int)EBuildingState.EBUILDING, Land(LAND + 1).state);
	}

	/// <summary>
	/// The demolish screen's timed button (BuildingDeconstructUI.OnBuildingDeconstruct, which does not
	/// look at the builder) while a build runs: refused, the builder is busy (Cue -10107), and the
	/// building stands as it was.
	/// </summary>
	[Fact]
	public void TimedDemolitionWaitsForTheBusyBuilder()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.OilRig, land_id = LAND + 1, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND + 1) != null));
		WithDemolishScreen(remove => remove.gameObject.SendMessage("OnBuildingDeconstruct"));
		Assert.True(Pump(() => ErrorText() != null));
		Assert.Equal("The builder is busy with another building.", ErrorText());
		Assert.Equal((int)EBuildingState.ENORMAL, Land(LAND).state);
		Assert.Null(BuildingQueue(LAND));
	}

	/// <summary>
	/// The queue bar's finish button (QueueTimeBuildList.ClickFinishBtn) buys the rest of the dock's
	/// 360 seconds past the free time (300 + 1): a 5-minute item's worth (ItemInstantCost: 50 gold)
	/// at the AccelerateDiscounts half price, plus a building queue's GameConfig 1001 charge of 20,
	/// the 45 that the bar's price (CommonCostGold) shows. With VIP 1 active (its points and time
	/// items used), the free time is VIP 1's 600 seconds (VIPLimit FreeTime): the factory's 900
	/// seconds then cost the same 45, not the 70 of VIP 0's free time.
	/// </summary>
	[Fact]
	public void FinishButtonBuysTheRestOfAQueueWithGold()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		GameObject bar = StandInScene.CreateRoot("CreateBuildTimeUI", 2, typeof(QueueTimeBuildList));
		GameObject price = StandInScene.CreateRoot("CommonCostGold", 2, typeof(CommonCostGold));
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/CommonCostGold"] = price;
		price.SetActive(true);
		try
		{
			QueueTimeBuildList queueBar = bar.GetComponent<QueueTimeBuildList>();
			bar.SetActive(true);
			queueBar.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BUILDING, 1);
			StandInPlayer.Frame();
			int shown = int.Parse(queueBar.FinishBtnCostGold.transform.parent.GetComponentInChildren<CommonCostGold>().NewGoldLabel.text.Replace(",", ""));
			Assert.Equal(45, shown);
			queueBar.ClickFinishBtn();
			Assert.True(Pump(() => Land(LAND).level == 1 && BuildingQueue(LAND) == null));
			Assert.Equal(gold - shown, Singleton<Game>.Instance.ClientRoleInfo.gold);

			foreach (int item in new[] { 5001, 5002 })
			{
				Assert.True(GameSendMsg.C2SItemBuy(item) && GameSendMsg.C2SItemUSe(item));
			}
			Assert.True(Pump(() => Game.VIPMgr.GetifActive() && Singleton<Game>.Instance.ClientRoleInfo.vip_level == 1));
			Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.AircraftFactory, land_id = LAND + 1, opt_type = 0 }));
			Assert.True(Pump(() => BuildingQueue(LAND + 1) != null));
			gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			queueBar.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BUILDING, 1);
			StandInPlayer.Frame();
			shown = int.Parse(queueBar.FinishBtnCostGold.transform.parent.GetComponentInChildren<CommonCostGold>().NewGoldLabel.text.Replace(",", ""));
			Assert.Equal(45, shown);
			queueBar.ClickFinishBtn();
			Assert.True(Pump(() => Land(LAND + 1).level == 1 && BuildingQueue(LAND + 1) == null));
			Assert.Equal(gold - shown, Singleton<Game>.Instance.ClientRoleInfo.gold);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/CommonCostGold");
			Array.ForEach(new[] { bar, price }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// With its gold spent on two shields (item 97, 500 gold each), the role cannot pay the dock's
	/// 45: the queue bar's finish button is refused with the not-enough-gold tip, and the queue runs
	/// on.
	/// </summary>
	[Fact]
	public void FinishWithoutEnoughGoldLeavesTheQueueRunning()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97) && GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 2));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(gold < 45);
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue(LAND) != null));

		GameObject bar = StandInScene.CreateRoot("CreateBuildTimeUI", 2, typeof(QueueTimeBuildList));
		try
		{
			bar.SetActive(true);
			bar.GetComponent<QueueTimeBuildList>().InitQueueTimeBottomUI(QueueTimeType.QUEUE_BUILDING, 1);
			bar.GetComponent<QueueTimeBuildList>().ClickFinishBtn();
			Assert.True(Pump(() => ErrorText() != null));
			Assert.Equal("Not enough gold.", ErrorText());
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(bar);
		}
		Assert.NotNull(BuildingQueue(LAND));
		Assert.Equal(0, Land(LAND).level);
		Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// The city defence window (DefenceOfCity, as the dock's screen opens it), which asks for the
	/// city's defence as it opens, and the panel with the repair and put-out buttons (the
	/// DefencePanel prefab) that it adds while the wall is not whole or burns.
	/// </summary>
	private static void WithDefenceWindow(Action<DefencePanel> test)
	{
		GameObject prefab = StandInScene.CreateRoot("DefencePanel", 1, typeof(DefencePanel));
		prefab.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/DefenceCity/DefencePanel"] = prefab;
		GameObject window = StandInScene.CreateRoot("DefenceOfCity", 2, typeof(DefenceOfCity));
		try
		{
			Game.DefenceMgr.Cur_defence_value = -1;
			window.SetActive(true);
			Assert.True(Frames(() => Game.DefenceMgr.Cur_defence_value >= 0));
			StandInPlayer.Frame();
			test(window.GetComponentInChildren<DefencePanel>());
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/DefenceCity/DefencePanel");
			Array.ForEach(new[] { window, prefab }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// A lost defence sets the wall on fire (the GM command line's "burn", as ChatWindow sends
	/// "!burn"), for GameConfig 184's 1800 seconds. The defence window's put-out button
	/// (DefencePanel.DestroyBurning) pays its 100 gold and the fire is out; the window opened again
	/// hears from the server that it is out (whether it then hides the panel it made while the client
	/// still thought the wall burning depends on which comes first, its first frame or the answer).
	/// </summary>
	[Fact]
	public void PutOutButtonEndsTheWallsFireForGold()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(GMCommon.Execute("burn"));
		Assert.True(Pump(() => Game.DefenceMgr.IsBurning));
		Assert.Equal(1800, Game.DefenceMgr.BurningTime);

		WithDefenceWindow(panel =>
		{
			Assert.True(Game.DefenceMgr.IsBurning);
			panel.DestroyBurning();
			Assert.True(Pump(() => !Game.DefenceMgr.IsBurning));
			Assert.Equal(gold - 100, Singleton<Game>.Instance.ClientRoleInfo.gold);
		});
		Game.DefenceMgr.IsBurning = true;
		WithDefenceWindow(panel => Assert.False(Game.DefenceMgr.IsBurning));
	}

	/// <summary>
	/// What the item window's prefab (ItemCommon) gives: its two item lists, each in its scroll view
	/// with its panel, the recycling one with its wrap content; and its item row's prefab (ItemList,
	/// cached): the window (not yet active) and the row.
	/// </summary>
	private static GameObject[] ItemWindow()
	{
		GameObject window = StandInScene.CreateRoot("ItemCommon", 2, typeof(ItemCommon));
		ItemCommon items = window.GetComponent<ItemCommon>();
		foreach (GameObject list in new[] { items.ItemParents, items.ItemWrapContentHelper })
		{
			UIScrollView view = NGUITools.AddChild<UIScrollView>(window);
			view.gameObject.AddComponent<UIPanel>();
			list.transform.SetParent(view.transform, false);
		}
		items.ItemWrapContentHelper.AddComponent<UIWrapContent>();
		GameObject row = StandInScene.CreateRoot("ItemList", 2, typeof(ItemInfo));
		row.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemList"] = row;
		return new[] { window, row };
	}

	/// <summary>
	/// The buff screen (BufferUI, as the main screen's buff button opens it: BufferBtnState.OnClick)
	/// lists the shown Buff rows; the peace shield's row (boost 58, OTHER_PEACE_TIME) opens the item
	/// window on its box (BufferItem.OnClick: ItemBox 50), whose row uses the shield bought first
	/// (item 97: Arg2 the boost, Arg1 its seconds, ItemBoxUse 1 usable in a box; the window calls
	/// BufferItem.CheckGetState, which sends the use). The buff protects the city while it lasts,
	/// and the shield's row shows its time left.
	/// </summary>
	[Fact]
	public void ShieldItemProtectsTheCity()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 1));
		WithCityScene(() =>
		{
			// the buff button on its grid of the main screen; the buff screen's prefab, its table, and
			// its row's, whose bar is a slider; the item window's
			GameObject grid = new GameObject("BufferGrid");
			grid.AddComponent<UIGrid>();
			GameObject button = StandInScene.CreateRoot("BufferBtn", 2, typeof(BufferBtnState));
			button.transform.SetParent(grid.transform, false);
			GameObject screen = StandInScene.CreateRoot("BufferUI", 2, typeof(BufferUI));
			screen.GetComponent<BufferUI>().BufferUIRoot.AddComponent<UITable>();
			GameObject row = StandInScene.CreateRoot("BufferUIItem", 2, typeof(BufferItem));
			row.GetComponent<BufferItem>().slider.AddComponent<UISlider>();
			GameObject[] window = ItemWindow();
			GameAssetCache.CachePrefabs["Prefabs/BufferUI/BufferUI"] = screen;
			GameAssetCache.CachePrefabs["Prefabs/BufferUI/BufferUIItem"] = row;
			GameAssetCache.CachePrefabs["Prefabs/Items/ItemCommon"] = window[0];
			GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
			try
			{
				button.SetActive(true);
				button.SendMessage("OnClick");
				BufferItem shield = null;
				Assert.True(Frames(() => (shield = Array.Find(WorldUIMain.Instance.GetComponentsInChildren<BufferItem>(), b => b.row != null && (int)b.row.GetRowField(ExlField_Buff.BoostsID) == (int)BoostsEnum.OTHER_PEACE_TIME)) != null));
				Assert.Equal("Peace Shield", shield.title.text);
				Assert.False(shield.slider.activeSelf);
				shield.gameObject.SendMessage("OnClick");
				ItemInfo item = null;
				Assert.True(Frames(() => (item = Array.Find(WorldUIMain.Instance.GetComponentsInChildren<ItemInfo>(), i => i.gameObject.activeInHierarchy && i.ItemId == 97)) != null));
				item.gameObject.SendMessage("ClickItemBtn");
				Assert.True(Pump(() => Game.BufferMgr.IsMyCityInProtect()));
				Assert.True(Frames(() => shield.slider.activeSelf && shield.ProBarLbl.text.StartsWith(ExlDataMgr.GetText(1036) + " 07:59:")));
			}
			finally
			{
				foreach (string prefab in new[] { "BufferUI/BufferUI", "BufferUI/BufferUIItem", "Items/ItemCommon", "Items/ItemList", "CommonPrefab/BackPanel" })
				{
					GameAssetCache.CachePrefabs.Remove("Prefabs/" + prefab);
				}
				Array.ForEach(new[] { grid, screen, row, window[0], window[1] }, UnityEngine.Object.DestroyImmediate);
			}
		});
		Assert.True(BufferMgr.GetBufferByID((int)BoostsEnum.OTHER_PEACE_TIME, BufferEnums.ITEM_USE).end_time > Game.GetServerTimeMilliseconds() / 1000L);
		Assert.Null(BufferMgr.GetBufferByID((int)BoostsEnum.OTHER_PEACE_TIME, BufferEnums.VIP));
	}

	/// <summary>
	/// In a cross-server world (joined with its pass), the buff screen's peace shield row (BufferItem, boost 58,
	/// shown without its bar there) refuses the shield bought first (item 97, type 25) that its item window
	/// offers (BufferItem.CheckGetState): the shield stays, so a second one bought makes two.
	/// </summary>
	[Fact]
	public void ShieldItemIsRefusedInACrossServerWorld()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97));
		Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.MELEE_PASS + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 1 && Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.MELEE_PASS) == 1));
		Assert.True(GameSendMsg.C2SJoinUniverseWar(1));
		Assert.True(Pump(() => Game.CrossServerMgr.IsCrossServer));
		GameObject row = StandInScene.CreateRoot("BufferUIItem", 2, typeof(BufferItem));
		row.SetActive(true);
		BufferItem shield = row.GetComponent<BufferItem>();
		shield.Init(ExlDataMgr.Buff.GetRowById(2), null, null, 0L);
		shield.CheckGetState(null, 97);
		Assert.True(GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 2));
		UnityEngine.Object.DestroyImmediate(row);
	}

	/// <summary>
	/// A buff update with end_time 0 takes the buff away, and its value with it.
	/// </summary>
	[Fact]
	public void BuffUpdateWithoutEndTimeRemovesTheBuff()
	{
		Game.BufferMgr.UpdateBuffer(new PBBoostsLimitCount { id = (int)BoostsEnum.ECONOMICS_OIL_OUTPUT, end_time = int.MaxValue, count = 2500 });
		Assert.Equal(2500, BufferMgr.GetSumValueByID((int)BoostsEnum.ECONOMICS_OIL_OUTPUT));
		Game.BufferMgr.UpdateBuffer(new PBBoostsLimitCount { id = (int)BoostsEnum.ECONOMICS_OIL_OUTPUT, end_time = 0 });
		Assert.Equal(0, BufferMgr.GetSumValueByID((int)BoostsEnum.ECONOMICS_OIL_OUTPUT));
		Assert.False(Game.BufferMgr.IsContainsBuff(BoostsEnum.ECONOMICS_OIL_OUTPUT));
	}

	/// <summary>
	/// The defence window, opened, shows the wall of the dock's limit (DockUP Defend) at 0; its
	/// repair button (DefencePanel.AddDefenceValue) adds the GameConfig 184 amount and is off for its
	/// cooldown, also in the window opened again.
	/// </summary>
	[Fact]
	public void WallRepairAddsOncePerCooldown()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		WithDefenceWindow(panel =>
		{
			Assert.Equal(1000, Game.DefenceMgr.DefenceValue);
			Assert.Equal(0, Game.DefenceMgr.Cur_defence_value);
			Assert.True(panel.Add_btn.isEnabled);
			panel.AddDefenceValue();
			Assert.True(Pump(() => Game.DefenceMgr.Cur_defence_value == 200));
			StandInPlayer.Frame();
			Assert.False(panel.Add_btn.isEnabled);
		});
		WithDefenceWindow(panel =>
		{
			Assert.Equal(200, Game.DefenceMgr.Cur_defence_value);
			Assert.False(panel.Add_btn.isEnabled);
		});
	}

	/// <summary>
	/// The GM panel's Building row (GMTypeInfoUI, as GMPanel.Init makes a row of each GmCmd type):
	/// a building picked (its type's row) and a level typed; the panel's add button sends
	/// "setbuilding type level". A parameter of 2 is written "all" (GMItemBean.GetGmCmdStr): the level 2
	/// as such, the Dock's row, type 2, as every building, the carrier base among them, whose level-up shows its reward row.
	/// </summary>
	[Fact]
	public void GmPanelSetsTheBuildingLevel()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		foreach (int[] pick in new[] { new[] { (int)BuildingType.PowerPlant, 2 }, new[] { (int)BuildingType.Dock, 4 } })
		{
			WithGmPanel((panel, type) =>
			{
				GameObject typeRow = NGUITools.AddChild(panel.GmTypeInfoUITable.gameObject, type);
				typeRow.SetActive(true);
				GMTypeInfoUI buildings = typeRow.GetComponent<GMTypeInfoUI>();
				buildings.SetGmTypeBean(ExlField_GmCmd.GetAllTypeBean()[GMCmdEnum.Building]);
				panel.tpList = new System.Collections.Generic.List<GMTypeInfoUI> { buildings };
				Array.Find(buildings.GetComponentsInChildren<GmMainIdInfoUI>(), id => id.mainBean.param == pick[0]).OnClick();
				GmCommonInfoUI level = buildings.GetComponentInChildren<GmCommonInfoUI>();
				level.valueInput.value = pick[1].ToString();
				level.OnCommonValueCommit();
				panel.AddBtnClick();
			});
			Assert.True(Pump(() => Land(LAND).level == pick[1]));
		}
		Assert.True(Pump(() => Game.CityMgr.BuildLevel(BuildingType.CVBase) == 4));
		Assert.Equal(4, Game.LevelUpRewardManger.Level);
		Assert.NotNull(Game.LevelUpRewardManger.RewardRow);
	}

	/// <summary>
	/// The city's main screen (WorldUIMain, which runs the weak guide) and quest bar (AjustQuest,
	/// whose recommended quest names the guide's steps), with the quests as LoginMain lists them,
	/// the given buttons of the screens, and the guide's finger prefab (WeakGuide), the scene and
	/// prefabs' objects as blank placeholders. Taken down after the test.
	/// </summary>
	private static void WithWeakGuideScene(Action<Func<GameObject, WeakGuide>> test, params string[] buttons)
	{
		Game.QuestMgr.Clear();
		Game.QuestMgr.InitEmpireQuestList();
		GameObject finger = StandInScene.CreateRoot("WeakGuide", 1, typeof(WeakGuide));
		finger.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/FreshmanGuide/WeakGuide"] = finger;
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		GameObject quest = StandInScene.CreateRoot("AjustQuest", 1, typeof(AjustQuest));
		main.SetActive(true);
		quest.SetActive(true);
		GameObject[] objects = Array.ConvertAll(buttons, name => new GameObject(name));
		Array.ForEach(objects, button => button.AddComponent<BoxCollider>());
		try
		{
			// the finger shown on a button once the guide's delay (Invoke) has run
			test(button =>
			{
				for (int i = 0; i < 30; i++)
				{
					StandInPlayer.Frame();
				}
				WeakGuide shown = button.GetComponentInChildren<WeakGuide>();
				return shown != null && shown.gameObject.activeSelf ? shown : null;
			});
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/FreshmanGuide/WeakGuide");
			Array.ForEach(new[] { main, quest, finger }, UnityEngine.Object.DestroyImmediate);
			Array.ForEach(objects, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The recommended quest (1004, the first by Sort) guides to the aircraft factory (Referralguide
	/// 9) by the weak-guide steps 11|12|13. A click on the factory (CityBuildingText) shows the first
	/// step's finger on its button, sized by the step's Xscale and Yscale; pressing that button
	/// (AirPlaneUI.ClickUpgrade) ends the step and, with no building queue, moves the finger to the
	/// second step's button, turned over on "5MakeBtn".
	/// </summary>
	[Fact]
	public void WeakGuideStepsFollowTheRecommendedQuest()
	{
		WithWeakGuideScene(fingerOn =>
		{
			Assert.Equal(1004, AjustQuest.Instance.RecommonedID);
			WorldUIMain.WeakGuideBuildingID = (int)BuildingType.AircraftFactory;
			WorldUIMain.Instance.OpenWeakGuide();
			WeakGuide first = fingerOn(GameObject.Find("4UpBtn"));
			Assert.NotNull(first);
			Assert.Equal(150, first.Toushi.width);
			Assert.Equal(80, first.Toushi.height);
			Assert.False(first.WeakGuideEffect.activeSelf);

			WorldUIMain.Instance.HideForUpAirFactury();
			WorldUIMain.Instance.OpenSecondWeakGuide();
			Assert.Null(fingerOn(GameObject.Find("4UpBtn")));
			WeakGuide second = fingerOn(GameObject.Find("5MakeBtn"));
			Assert.Same(first, second);
			Assert.Equal(-1f, second.transform.localScale.y);
		}, "4UpBtn", "5MakeBtn");
	}

	/// <summary>
	/// A click on a building other than the quest's shows no finger. While the carrier base or the
	/// radar is being built (a building queue from the server), the guide goes straight to the
	/// third step, the queue's.
	/// </summary>
	[Fact]
	public void WeakGuideSkipsToTheQueueStepWhileTheRadarIsBuilt()
	{
		WithWeakGuideScene(fingerOn =>
		{
			WorldUIMain.WeakGuideBuildingID = (int)BuildingType.PowerPlant;
			WorldUIMain.Instance.OpenWeakGuide();
			Assert.Null(fingerOn(GameObject.Find("QueueSpeedUpBtn")));
			Assert.Null(fingerOn(GameObject.Find("4UpBtn")));

			Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Radar, land_id = LAND, opt_type = 0 }));
			Assert.True(Pump(() => BuildingQueue(LAND) != null));
			WorldUIMain.WeakGuideBuildingID = (int)BuildingType.AircraftFactory;
			WorldUIMain.Instance.OpenWeakGuide();
			Assert.Null(fingerOn(GameObject.Find("4UpBtn")));
			Assert.NotNull(fingerOn(GameObject.Find("QueueSpeedUpBtn")));
		}, "4UpBtn", "QueueSpeedUpBtn");
	}

	/// <summary>
	/// The tutorial's dialogue (FreshmanGuide, as the guide layer UIGuideMgr shows a dialogue step:
	/// InitGuide with its GuideDetail row) on the city scene; the click on the last page of guide 1's
	/// last step (GuideDetail 102, Next -1: FreshmanGuide.ClickDown) ends the guide, which is done at
	/// the next enter game; a step report for the log (key -1, as the loading screens send) is no
	/// guide.
	/// </summary>
	[Fact]
	public void EndedGuideIsDoneAtTheNextEnterGame()
	{
		Assert.False(Game.FreshmanGuideMgr.ifHappendByID(1));
		WithCityScene(() =>
		{
			// the city camera's collider that the guide layer holds; the window that pops up after
			// the guide (the zero-gold offer's prefab, with its two reward rows) and its dark back
			GameObject collider = new GameObject("Collider");
			collider.AddComponent<CityCameraControl>();
			GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
			GameObject offer = StandInScene.CreateRoot("ZeroGoldBuyUI", 2, typeof(ZeroGoldBuyUI));
			offer.GetComponent<ZeroGoldBuyUI>().ItemInfos = Array.ConvertAll(new int[2], i => StandInScene.CreateRoot("ItemInfo", 1, typeof(Paypackage_info)).GetComponent<Paypackage_info>());
			offer.GetComponent<ZeroGoldBuyUI>().TopPanel.AddComponent<UIPanel>();
			GameAssetCache.CachePrefabs["Prefabs/ZeroGoldBuy/ZeroGoldBuyUI"] = offer;
			GameObject layer = StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr));
			GameObject dialogue = StandInScene.CreateRoot("GuideFreshman", 2, typeof(FreshmanGuide));
			FreshmanGuide guide = dialogue.GetComponent<FreshmanGuide>();
			guide.Des.gameObject.AddComponent<TypewriterEffect>();
			try
			{
				layer.SetActive(true);
				guide.Show();
				guide.InitGuide(ExlDataMgr.GuideDetail.GetRowById(102));
				dialogue.SetActive(true);
				// its page shows after the opening tween
				Assert.True(Frames(() => guide.Des.text != " "));
				guide.ClickDown();
				Assert.True(Frames(() => !dialogue.activeSelf));
			}
			finally
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
				GameAssetCache.CachePrefabs.Remove("Prefabs/ZeroGoldBuy/ZeroGoldBuyUI");
				Array.ForEach(new[] { dialogue, layer, collider, offer }, UnityEngine.Object.DestroyImmediate);
			}
		});
		Assert.True(GameSendMsg.C2SAddNewGuide(-1, ExlField_GuideDetail.GetNewGuideID(4)));
		// Global's start, run with the frames, read the settings' passport port: it is pointed at
		// this test's server again
		GameIpConfig.LocalPort = (ushort)Server.PassportPort;
		EnterGame("device-city-test");
		Assert.True(Game.FreshmanGuideMgr.ifHappendByID(1));
		Assert.Equal(new[] { 1 }, Game.FreshmanGuideMgr.GuidedList.ConvertAll(e => e.key));
	}

	/// <summary>
	/// The build screen of a land (BuildRequirementUI, as CityBuildingListUIMgr opens it for the
	/// building chosen) on the city scene (WithCityScene), with its rows' prefabs; the scene
	/// and prefabs' objects blank placeholders, the grids tables as the prefab has them. The
	/// screen's Init reads the building's upgrade table and the role's resources and gold.
	/// </summary>
	private static void WithBuildScreen(BuildingType type, Action<BuildingRequirementUpUI> test)
	{
		WithBuildScreen(new S2CBuildingInfo { id = LAND, type = (int)type, is_empty = true, state = 1 }, BuildingCreateOrUpgradeState.ENormal, test);
	}

	/// <summary>The screen for a building of the city, to upgrade it (as CVBaseUI, DockyardUI ... open it).</summary>
	private static void WithBuildScreen(S2CBuildingInfo info, BuildingCreateOrUpgradeState state, Action<BuildingRequirementUpUI> test)
	{
		WithCityScene(() =>
		{
			GameObject screen = StandInScene.CreateRoot("BuildingRequirementUI", 3, typeof(BuildRequirementUI));
			GameObject require = StandInScene.CreateRoot("BuildingRequirementItemRes", 2, typeof(CityBUildingRequireItemMgr));
			GameObject reward = StandInScene.CreateRoot("BuildingRewardItemRes", 2, typeof(BuildingRewardItem));
			GameObject price = StandInScene.CreateRoot("CommonCostGold", 2, typeof(CommonCostGold));
			BuildRequirementUI ui = screen.GetComponent<BuildRequirementUI>();
			ui.TopRequireGrid.AddComponent<UITable>();
			ui.CenterRewardGrid.AddComponent<UITable>();
			GameAssetCache.CachePrefabs["Prefabs/CityUI/BuildingRequirementItemRes"] = require;
			GameAssetCache.CachePrefabs["Prefabs/CityUI/BuildingRewardItemRes"] = reward;
			GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/CommonCostGold"] = price;
			Array.ForEach(new[] { screen, require, reward, price }, o => o.SetActive(true));
			try
			{
				ui.Init(info, state);
				test(ui.BuildingUI);
			}
			finally
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/CityUI/BuildingRequirementItemRes");
				GameAssetCache.CachePrefabs.Remove("Prefabs/CityUI/BuildingRewardItemRes");
				GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/CommonCostGold");
				Array.ForEach(new[] { screen, require, reward, price }, UnityEngine.Object.DestroyImmediate);
			}
		});
	}

	/// <summary>
	/// The build screen's gold button (BuildingRequirementUpUI.OnLeftButtonClick) for an aircraft
	/// factory shows (its price widget, CommonCostGold) the gold of the level's 900 seconds past
	/// the free time (FactoryUP) at the discount, and pays it: the factory stands at once, and the
	/// level's 300 oil and 200 electricity are taken.
	/// </summary>
	[Fact]
	public void GoldBuildPaysTheGoldTheScreenShows()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long gold = role.gold, oil = role.oil, electric = role.electric;
		WithBuildScreen(BuildingType.AircraftFactory, screen =>
		{
			int shown = int.Parse(screen.leftBtnGlodNumLab.transform.parent.GetComponentInChildren<CommonCostGold>().NewGoldLabel.text.Replace(",", ""));
			Assert.True(shown > 1);
			screen.OnLeftButtonClick();
			Assert.True(Pump(() => Land(LAND).type == (int)BuildingType.AircraftFactory && Land(LAND).level == 1));
			Assert.True(Pump(() => role.oil == oil - 300 && role.electric == electric - 200));
			Assert.Equal(gold - shown, role.gold);
			Assert.Null(BuildingQueue(LAND));
		});
	}

	/// <summary>
	/// With its gold spent on two shields, the gold button refuses before it sends (the
	/// not-enough-gold cue); the confirm box's send (OnLeftButtonClick2, as when the gold went
	/// meanwhile) is refused by the server, whose error closes the send's loading overlay: the land
	/// stays empty and nothing is taken.
	/// </summary>
	[Fact]
	public void GoldBuildIsRefusedWithoutTheGold()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97) && GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 2));
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long gold = role.gold, oil = role.oil;
		WithBuildScreen(BuildingType.AircraftFactory, screen =>
		{
			LittleLoading.Close();
			screen.OnLeftButtonClick();
			Assert.Null(GameObject.Find("LittleLoading"));

			screen.OnLeftButtonClick2(null);
			Assert.NotNull(GameObject.Find("LittleLoading"));
			Assert.True(Pump(() => GameObject.Find("LittleLoading") == null));
			Assert.True(Land(LAND).is_empty);
			Assert.Equal(gold, role.gold);
			Assert.Equal(oil, role.oil);
		});
	}

	/// <summary>
	/// The power plant's level 2 needs 6,000 oil (FarmUP), more than the role has: the upgrade
	/// screen turns its timed button off; its gold button pays the gold the screen shows, the
	/// lacking oil priced by its items (ItemInstantCost), and takes all the role's oil.
	/// </summary>
	[Fact]
	public void UpgradeBeyondTheOilIsRefusedOrPaidWithGold()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).level == 1));
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long gold = role.gold, oil = role.oil;
		Assert.True(oil < 6000);
		WithBuildScreen(Land(LAND), BuildingCreateOrUpgradeState.EUpgrade, screen =>
		{
			Assert.False(screen.rightBtnObj.isEnabled);
			int shown = int.Parse(screen.leftBtnGlodNumLab.transform.parent.GetComponentInChildren<CommonCostGold>().NewGoldLabel.text.Replace(",", ""));
			Assert.True(shown >= ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, 6000 - oil));
			screen.OnLeftButtonClick();
			Assert.True(Pump(() => Land(LAND).level == 2 && role.oil == 0));
			Assert.Equal(gold - shown, role.gold);
		});
	}

	/// <summary>
	/// An oil rig built on its screen (BuildingRequirementUpUI.OnRightButtonClick, a timed build
	/// ended by the free finish) takes its level's 100 electricity, then gathers its level's 3,600 oil
	/// an hour from then (summary_time). Its collect bubble on the city (CityBuildingMgr.Update) waits
	/// GameConfig 99's 300 seconds; past them it shows, and its tap (CityBuildingText.CollectRes,
	/// C2S_DELIVER_RESOURCE) gives the oil made (S2CStoneUpdate); the bubble then stays hidden and a
	/// second tap gives nothing.
	/// </summary>
	[Fact]
	public void OilRigProducesItsOil()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long electric = role.electric;
		WithBuildScreen(BuildingType.OilRig, screen => screen.OnRightButtonClick());
		Assert.True(Pump(() => BuildingQueue(LAND) != null));
		Assert.Equal(electric - 100, role.electric);
		FreeFinish();
		Assert.True(Pump(() => Land(LAND).level == 1));
		int wait = int.Parse(ExlField_GameConfig.GetArg1(99));
		WithPrefabs(() => WithCityBuilding(Land(LAND), building =>
		{
			CityBuildingText bubble = building.GetComponentInChildren<CityBuildingText>(true);
			float later = Time.realtimeSinceStartup + 0.2f;
			Frames(() => Time.realtimeSinceStartup > later);
			Assert.False(bubble.BtnStateBg.gameObject.activeSelf);
			long oil = role.oil;
			try
			{
				Replies.ClockOffset = TimeSpan.FromSeconds(wait + 1);
				Singleton<Game>.Instance.GetServerTimes();
				Assert.True(Frames(() => bubble.BtnStateBg.gameObject.activeSelf));
				bubble.CollectRes();
				Assert.True(Frames(() => role.oil >= oil + wait));
				oil = role.oil;
				bubble.CollectRes();
				Assert.False(Frames(() => role.oil != oil || bubble.BtnStateBg.gameObject.activeSelf));
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
				Singleton<Game>.Instance.GetServerTimes();
			}
		}),
			("Prefabs/CityPrefab/CityOutCityPrefab", StandInScene.CreateRoot("CityOutCityPrefab", 1)),
			("Prefabs/GetResourceEffect/GetResourceNumEffect", StandInScene.CreateRoot("GetResourceNumEffect", 2, typeof(GetResourceNumEffect))),
			("Prefabs/GetResourceEffect/GetResEffectControl", StandInScene.CreateRoot("GetResEffectControl", 1, typeof(GetResEffectControl))));
	}

	/// <summary>
	/// An oil item (1003) used on the item window (ItemCommon's use button, ClickUseItem) as the
	/// role's first city request after the entry gives its 1,000 oil.
	/// </summary>
	[Fact]
	public void ResourceItemUsedFirstAfterTheEntryGives()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		Assert.True(GameSendMsg.C2SItemBuy(1003));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1003) == 1));
		long oil = role.oil;
		GameObject window = StandInScene.CreateRoot("ItemCommon", 2, typeof(ItemCommon));
		window.SetActive(true);
		try
		{
			window.SendMessage("ClickUseItem", 1003, SendMessageOptions.RequireReceiver);
			Assert.True(Pump(() => role.oil == oil + 1000 && Game.ItemsMgr.ItemOwnCount(1003) == 0));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(window);
		}
	}

	/// <summary>
	/// The item window on a carrier's speed box (ItemCommon.InitBaseLevelUI, ItemBox 13) for a carrier of level
	/// 1, below the CVLevel table's last level: an unowned row's buy button (ClickBuyItem) buys the item and uses
	/// it at once (C2S_ITEM_BUY_AND_USE): the oil item gives its 1,000 oil and does not stay in the bag.
	/// </summary>
	[Fact]
	public void CarrierBoxBuysAndUsesTheItem()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long oil = role.oil;
		int owned = Game.ItemsMgr.ItemOwnCount(1003);
		GameObject[] window = ItemWindow();
		window[0].SetActive(true);
		try
		{
			window[0].GetComponent<ItemCommon>().InitBaseLevelUI(new S2CAirCraftCarrier { produceId = 1, infoId = 10001, level = 1 }, (int)ItemBox.ResourcesSpeed);
			window[0].SendMessage("ClickBuyItem", 1003, SendMessageOptions.RequireReceiver);
			Assert.True(Pump(() => role.oil == oil + 1000 && Game.ItemsMgr.ItemOwnCount(1003) == owned));
		}
		finally
		{
			LittleLoading.Close();
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemList");
			Array.ForEach(window, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The electricity items' window (ItemCommon), opened for 2,000 electricity that a build lacks
	/// (as a requirement row's get button opens it, CityBUildingRequireItemMgr), lists the owned
	/// electricity items (1004, 1,000 each) under its one-click row (the OneClickUseItem prefab);
	/// with its switch on, the row's use (C2S_RES_ITEM_BATCH_USE) takes both, which cover the need
	/// exactly (ItemCommon.Calculation keeps them), from the bag and gives their electricity, and
	/// its answer closes the loading overlay.
	/// </summary>
	[Fact]
	public void OneClickUseOfResourceItems()
	{
		Assert.True(GameSendMsg.C2SItemBuy(1004) && GameSendMsg.C2SItemBuy(1004));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1004) == 2));
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long electric = role.electric;
		GameObject[] itemWindow = ItemWindow();
		GameObject window = itemWindow[0], itemRow = itemWindow[1];
		GameObject oneClick = StandInScene.CreateRoot("OneClickUseItem", 1, typeof(OneClickUseItemUI));
		oneClick.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Items/OneClickUseItem"] = oneClick;
		WithCityScene(() =>
		{
			ItemCommon items = window.GetComponent<ItemCommon>();
			// the prefab's three resource tabs; its one-click switch, on
			items.RadionBtn = Array.ConvertAll(new int[3], i => NGUITools.AddChild<UILabel>(window).gameObject.AddComponent<UIRadioButton>());
			items.NumBg = Array.ConvertAll(new int[3], i => new GameObject("NumBg").AddComponent<UISprite>());
			items.ResSpr = Array.ConvertAll(new int[3], i => new GameObject("ResSpr").AddComponent<UISprite>());
			items.ResouseToggle.AddComponent<UIToggle>().value = true;
			window.SetActive(true);
			try
			{
				items.ResouseDifference = 2000;
				items.InitItemResources(ItemBox.ResourcesWood);
				OneClickUseItemUI use = null;
				Assert.True(Frames(() => (use = Array.Find(items.ItemParents.GetComponentsInChildren<OneClickUseItemUI>(), u => u.gameObject != oneClick)) != null));
				LittleLoading.Close();
				use.OneClickUse();
				Assert.True(Pump(() => role.electric == electric + 2000 && GameObject.Find("LittleLoading") == null));
				Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(1004));
			}
			finally
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemList");
				GameAssetCache.CachePrefabs.Remove("Prefabs/Items/OneClickUseItem");
				Array.ForEach(new[] { window, itemRow, oneClick }, UnityEngine.Object.DestroyImmediate);
			}
		});
	}

	/// <summary>
	/// The oil items' window opened for 2,000 oil that a build lacks, with two oil items (1003, 1,000 each) and a
	/// stack of 500 oil (1005, its count in its name) owned and its one-click switch off: the one-click row opens
	/// the confirm window (QueueTimeOneKeySpeedUpUI), which is closed; the row pressed again opens it again, and
	/// its OK uses both oil items and the stack, which the shortfall needs.
	/// </summary>
	[Fact]
	public void OneClickUseAgainAfterItsConfirmWindowIsClosed()
	{
		Assert.True(GMCommon.Execute("additem 1003 2") && GMCommon.Execute("additem 1005 500"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1003) == 2 && Game.ItemsMgr.ItemOwnCount(1005) == 500));
		GameObject[] itemWindow = ItemWindow();
		GameObject window = itemWindow[0];
		GameObject oneClick = StandInScene.CreateRoot("OneClickUseItem", 1, typeof(OneClickUseItemUI));
		GameObject confirm = StandInScene.CreateRoot("QueueTimeOneKeySpeedUpUI", 2, typeof(QueueTimeOneKeySpeedUpUI));
		GameObject confirmRow = StandInScene.CreateRoot("QueueTimeOneKeyItem", 2, typeof(QueueTimeOneKeyItem));
		oneClick.SetActive(true);
		confirmRow.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Items/OneClickUseItem"] = oneClick;
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeOneKeySpeedUpUI"] = confirm;
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeOneKeyItem"] = confirmRow;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		WithCityScene(() =>
		{
			ItemCommon items = window.GetComponent<ItemCommon>();
			items.RadionBtn = Array.ConvertAll(new int[3], i => NGUITools.AddChild<UILabel>(window).gameObject.AddComponent<UIRadioButton>());
			items.NumBg = Array.ConvertAll(new int[3], i => new GameObject("NumBg").AddComponent<UISprite>());
			items.ResSpr = Array.ConvertAll(new int[3], i => new GameObject("ResSpr").AddComponent<UISprite>());
			items.ResouseToggle.AddComponent<UIToggle>().value = false;
			window.SetActive(true);
			try
			{
				items.ResouseDifference = 2000;
				items.InitItemResources(ItemBox.ResourcesStone);
				OneClickUseItemUI use = null;
				Assert.True(Frames(() => (use = Array.Find(items.ItemParents.GetComponentsInChildren<OneClickUseItemUI>(), u => u.gameObject != oneClick)) != null));
				use.OneClickUse();
				QueueTimeOneKeySpeedUpUI opened = Array.Find(WorldUIMain.Instance.GetComponentsInChildren<QueueTimeOneKeySpeedUpUI>(), w => w.gameObject != confirm);
				opened.CloseWindows();
				use.OneClickUse();
				opened.ClickOkBtn();
				Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1003) == 0 && Game.ItemsMgr.ItemOwnCount(1005) == 499));
			}
			finally
			{
				foreach (string prefab in new[] { "Items/ItemList", "Items/OneClickUseItem", "QueueTimePrefab/QueueTimeOneKeySpeedUpUI", "QueueTimePrefab/QueueTimeOneKeyItem", "CommonPrefab/BackPanel" })
				{
					GameAssetCache.CachePrefabs.Remove("Prefabs/" + prefab);
				}
				Array.ForEach(new[] { window, itemWindow[1], oneClick, confirm, confirmRow }, UnityEngine.Object.DestroyImmediate);
			}
		});
	}

	/// <summary>
	/// Quest 1004 (build the aircraft factory) is done once the factory stands, and the next entry
	/// carries it done (QuestMgr lists it finished, after LoginMain has listed the quests from the
	/// table). The quest row's collect button (EmpireQuestItemMgr.OnCollectBtnClick) gives its 50
	/// gold, 500 electricity and 500 oil; the quest is collected.
	/// </summary>
	[Fact]
	public void AircraftFactoryQuestIsDoneAndCollected()
	{
		Game.QuestMgr.Clear();
		Game.QuestMgr.InitEmpireQuestList();
		Assert.Equal(2, Game.QuestMgr.GetEmpireQuestType(1004));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.AircraftFactory, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Game.QuestMgr.GetEmpireQuestType(1004) == 1));

		Game.QuestMgr.Clear();
		Game.QuestMgr.InitEmpireQuestList();
		EnterGame("device-city-test");
		Assert.Equal(1, Game.QuestMgr.GetEmpireQuestType(1004));
		Assert.Equal(2, Game.QuestMgr.GetEmpireQuestType(1005));

		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long gold = role.gold, oil = role.oil, electric = role.electric;
		GameObject row = StandInScene.CreateRoot("EmpireQuestItem", 1, typeof(EmpireQuestItemMgr));
		row.SetActive(true);
		try
		{
			EmpireQuestItemMgr quest = row.GetComponent<EmpireQuestItemMgr>();
			quest.Init(null, Game.QuestMgr.EmpireQuestFinished.Find(q => q.id == 1004));
			quest.TP.enabled = false;
			quest.OnCollectBtnClick();
			Assert.True(Pump(() => Game.QuestMgr.CollectedQuests.Exists(q => q.id == 1004)));
			Assert.True(Pump(() => role.gold == gold + 50 && role.oil == oil + 500 && role.electric == electric + 500));
			Assert.Equal(-1, Game.QuestMgr.GetEmpireQuestType(1004));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(row);
		}
	}

	/// <summary>
	/// The entry carries chapter 1's tasks (TaskMgr): an oil rig and a power plant to build. Once
	/// built, each is done with its reward to take; the task row's claim button
	/// (TaskNeedItem.GetbtnRew) gives the oil rig task's 200 oil and 100 electricity. With both
	/// taken, the chapter's reward (SectionTaskFinishUI.GetAllReward) gives its items (two 5-minute
	/// speed-ups, a uranium item) and chapter 2's task follows.
	/// </summary>
	[Fact]
	public void ChapterTasksAreRewarded()
	{
		Assert.Equal(new[] { 101, 102 }, Game.TaskMgr.TaskList.ConvertAll(t => t.missionId));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.OilRig, land_id = LAND, opt_type = 1 }));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.PowerPlant, land_id = LAND + 1, opt_type = 1 }));
		Assert.True(Pump(() => Game.TaskMgr.TaskList.TrueForAll(t => t.state == 1 && t.rewardState == 1)));

		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		GameObject row = StandInScene.CreateRoot("TaskNeedItem", 1, typeof(TaskNeedItem));
		row.SetActive(true);
		try
		{
			TaskNeedItem task = row.GetComponent<TaskNeedItem>();
			foreach (S2CEpicMission done in Game.TaskMgr.TaskList.ToArray())
			{
				long oil = role.oil, electric = role.electric;
				task.InitNeedTask(done, 0);
				task.GetbtnRew();
				Assert.True(Pump(() => Game.TaskMgr.TaskList.Find(t => t.missionId == done.missionId).rewardState == 2));
				if (done.missionId == 101)
				{
					Assert.True(Pump(() => role.oil == oil + 200 && role.electric == electric + 100));
				}
			}
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(row);
		}

		GameObject finish = StandInScene.CreateRoot("SectionTaskFinishUI", 1, typeof(SectionTaskFinishUI));
		try
		{
			finish.GetComponent<SectionTaskFinishUI>().GetAllReward();
			Assert.True(Pump(() => Game.TaskMgr._CurrSection == 2));
			Assert.Equal(new[] { 201 }, Game.TaskMgr.TaskList.ConvertAll(t => t.missionId));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1001));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(finish);
		}
	}

	/// <summary>
	/// The prefabs given (blank placeholders made as a test needs them) while the test runs, as the
	/// game's loader gives them; taken down after it.
	/// </summary>
	private static void WithPrefabs(Action test, params (string Path, GameObject Prefab)[] prefabs)
	{
		Array.ForEach(prefabs, p => GameAssetCache.CachePrefabs[p.Path] = p.Prefab);
		try
		{
			test();
		}
		finally
		{
			Array.ForEach(prefabs, p =>
			{
				GameAssetCache.CachePrefabs.Remove(p.Path);
				UnityEngine.Object.DestroyImmediate(p.Prefab);
			});
		}
	}

	/// <summary>
	/// The building of a land on the city (CityBuildingMgr, as CityMainManager makes it and Inits it
	/// with the land), on the city scene, with the prefabs that its Init and its tap load: its name
	/// label, its model, its queues' bar, its effects' holder, the arm tower's light and the windows'
	/// backdrop.
	/// </summary>
	private static void WithCityBuilding(S2CBuildingInfo land, Action<CityBuildingMgr> test)
	{
		WithCityScene(() => WithPrefabs(() =>
		{
			GameObject building = StandInScene.CreateRoot("CityBuilding", 2, typeof(CityBuildingMgr));
			building.SetActive(true);
			try
			{
				building.GetComponent<CityBuildingMgr>().Init(land);
				test(building.GetComponent<CityBuildingMgr>());
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(building);
			}
		},
			("Prefabs/CityPrefab/CityBuildingText", StandInScene.CreateRoot("CityBuildingText", 2, typeof(CityBuildingText))),
			("Prefabs/CityPrefab/CityBuildingPrefab", StandInScene.CreateRoot("CityBuildingPrefab", 1)),
			("Prefabs/QueueTimePrefab/ComBuildingTimeList", StandInScene.CreateRoot("ComBuildingTimeList", 2, typeof(ComBuildingTimeList))),
			("Prefabs/ResourceMgr/ResourceMgr", StandInScene.CreateRoot("ResourceMgr", 1, typeof(ResourceMgr))),
			("X_particle/prefabs/tx_dengta", StandInScene.CreateRoot("tx_dengta", 1)),
			("Prefabs/CommonPrefab/BackPanel", StandInScene.CreateRoot("BackPanel", 1, typeof(UIPanel)))));
	}

	/// <summary>
	/// The build list of a free land (CityBuildingListUIMgr.Initial, the buildings of its CitySpaceType
	/// row) offers the battleship factory; its row's press (BuildingItemSelected) opens the build
	/// screen (BuildRequirementUI), whose gold button builds it at once; its tap on the city
	/// (CityBuildingMgr.OnClickBuilding) opens its screen (ShipFactoryUI) for the battleships,
	/// titled with its name, a row for each with its model.
	/// </summary>
	[Fact]
	public void ShipFactoryBuiltFromTheBuildListOpensItsScreenByItsTap()
	{
		GameObject screen = StandInScene.CreateRoot("BuildingRequirementUI", 3, typeof(BuildRequirementUI));
		screen.GetComponent<BuildRequirementUI>().TopRequireGrid.AddComponent<UITable>();
		screen.GetComponent<BuildRequirementUI>().CenterRewardGrid.AddComponent<UITable>();
		// the list's row, active as an asset is
		GameObject row = StandInScene.CreateRoot("BuildingItem", 2, typeof(CityBuildingItemUIMgr), typeof(UIButtonMessage));
		row.SetActive(true);
		WithCityScene(() => WithPrefabs(() =>
		{
			GameObject list = StandInScene.CreateRoot("CityBuildingListUI", 2, typeof(CityBuildingListUIMgr));
			try
			{
				list.SetActive(true);
				list.GetComponent<CityBuildingListUIMgr>().Initial(1, LAND);
				CityBuildingItemUIMgr offered = Array.Find(list.GetComponentsInChildren<CityBuildingItemUIMgr>(), r => r.nameLabel.text == "Battleship Factory");
				offered.gameObject.SendMessage("OnClick");
				WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<BuildRequirementUI>(true).BuildingUI.OnLeftButtonClick();
				Assert.True(Pump(() => Land(LAND).type == (int)BuildingType.BattleshipFactory && Land(LAND).level == 1));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(list);
			}
		},
			("Prefabs/CityUI/BuildingItem", row),
			("Prefabs/CommonPrefab/BackPanel", StandInScene.CreateRoot("BackPanel", 1, typeof(UIPanel))),
			("Prefabs/ResourceMgr/ResourceMgr", StandInScene.CreateRoot("ResourceMgr", 1, typeof(ResourceMgr))),
			("Prefabs/CityUI/BuildingRequirementUI ", screen),
			("Prefabs/CityUI/BuildingRequirementItemRes", StandInScene.CreateRoot("BuildingRequirementItemRes", 2, typeof(CityBUildingRequireItemMgr))),
			("Prefabs/CityUI/BuildingRewardItemRes", StandInScene.CreateRoot("BuildingRewardItemRes", 2, typeof(BuildingRewardItem))),
			("Prefabs/CommonPrefab/CommonCostGold", StandInScene.CreateRoot("CommonCostGold", 2, typeof(CommonCostGold)))));

		WithPrefabs(() => WithCityBuilding(Land(LAND), building =>
		{
			building.OnClickBuilding();
			ShipFactoryUI yard = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ShipFactoryUI>(true);
			Assert.Equal(1, yard.ShipType);
			Assert.Equal("Battleship Factory", yard.uiTitle.TitleLab.text);
			// a row for each battleship, showing its model (the Ship row's Res)
			Assert.Equal(new[] { "1", "2" }, Array.ConvertAll(yard.WarShipListParents.GetComponentsInChildren<ShipShowModel>(true), m => m.ResId));
		}), BattleshipFactoryPrefabs());
	}

	/// <summary>
	/// What the battleship factory's tap loads: its screen (at the path of its Building row), a
	/// battleship's row (its three weapon slots) and its model.
	/// </summary>
	private static (string Path, GameObject Prefab)[] BattleshipFactoryPrefabs()
	{
		ShipFactoryList shipRow = StandInScene.CreateRoot("ShipFactoryList", 1, typeof(ShipFactoryList)).GetComponent<ShipFactoryList>();
		shipRow.Weapons = Array.ConvertAll(new int[3], i => new GameObject("Weapon" + i));
		Array.ForEach(shipRow.Weapons, w => w.transform.SetParent(shipRow.transform, false));
		return new[] {
			("Prefabs/Animation/3DMarchAnimation/mx_diaoche1", StandInScene.CreateRoot("mx_diaoche1", 1, typeof(BuildingPlayAnimation))),
			("Prefabs/Shipyard/BBShipyardUI", StandInScene.CreateRoot("ShipFactoryUI", 2, typeof(ShipFactoryUI))),
			("Prefabs/Shipyard/ShipFactoryList", shipRow.gameObject),
			("Prefabs/Model/Ship/ShipShowModel", StandInScene.CreateRoot("ShipShowModel", 1, typeof(ShipShowModel))) };
	}

	/// <summary>
	/// The battleship factory's screen, opened by its tap, closed by its title's close button and
	/// opened again by its tap (WorldUIMain gives back the same screen), lists its battleships once
	/// each (ShipFactoryUI.InitWarShip takes away the rows of the first time).
	/// </summary>
	[Fact]
	public void ShipFactoryOpenedTwiceByItsTapListsItsShipsOnce()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.BattleshipFactory, land_id = LAND, opt_type = 1 }));
		Assert.True(Pump(() => Land(LAND).type == (int)BuildingType.BattleshipFactory && Land(LAND).level == 1));
		WithPrefabs(() => WithCityBuilding(Land(LAND), building =>
		{
			building.OnClickBuilding();
			ShipFactoryUI yard = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ShipFactoryUI>(true);
			Assert.True(Frames(() => WorldUIMain.Instance.uiPanelStack.Count == 1));
			yard.uiTitle.CloseBtn.SendMessage("OnClick");
			Assert.True(Frames(() => !yard.gameObject.activeSelf));
			building.OnClickBuilding();
			Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(yard.WarShipListParents.GetComponentsInChildren<ShipFactoryList>(true), s => s.warShipId));
		}), BattleshipFactoryPrefabs());
	}

	/// <summary>
	/// The arm tower's land (CitySpaceNew) holds it locked, as the radar's: its first tap on the city
	/// unlocks the land (C2S_UNLOCK_LAND, the carrier base at the level the land's row needs); the
	/// next reaches the tower's own unlock (C2S_PVE_TOWER_UNLOCK), whose answer opens it (role data
	/// 124).
	/// </summary>
	[Fact]
	public void ArmTowerLandsTapsUnlockTheLandThenTheTower()
	{
		S2CBuildingInfo tower = Game.CityMgr.MainCityInfo.building_info.Find(b => b.type == (int)BuildingType.ArmTower);
		Assert.Equal(0, tower.unlock);
		Assert.Equal(0, Singleton<Game>.Instance.RoleData[WorldWarHandlers.ARM_TOWER_DATA]);
		WithCityBuilding(tower, building =>
		{
			building.OnClickBuilding();
			Assert.True(Pump(() => tower.unlock == 1));
			building.OnClickBuilding();
			Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[WorldWarHandlers.ARM_TOWER_DATA] == 1));
		});
	}

	/// <summary>
	/// Another role's attribute screen's track button (RoleOtherAttrbute.OnTrack) while the city's radar
	/// stands locked on its own land (CitySpaceNew BuildingId 4, as a new role's city comes) shows the
	/// radar's message (Cue -120036) and sends nothing.
	/// </summary>
	[Fact]
	public void TrackingFromAProfileWantsTheRadarUnlocked()
	{
		GameObject screen = StandInScene.CreateRoot("RoleOtherAttrbute", 1, typeof(RoleOtherAttrbute));
		try
		{
			screen.GetComponent<RoleOtherAttrbute>().OnTrack();
			Assert.True(Pump(() => ErrorText() != null));
			Assert.Equal("Build the radar first to scout.", ErrorText());
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(screen);
		}
	}

	/// <summary>
	/// A free land's tap on the city (CityBuildingMgr.OnClickBuilding, with its CitySpaceNew row's
	/// click effect) opens its build list (CityBuildingListUIMgr), whose rows check their needs in
	/// their own upgrade tables after the headquarters' upgrade screen has read BaseUP; the power
	/// plant's row opens its build screen, whose timed build puts it on the land.
	/// </summary>
	[Fact]
	public void FreeLandsTapBuildsFromItsListAfterTheHeadquartersScreen()
	{
		WithBuildScreen(Game.CityMgr.MainCityInfo.building_info.Find(b => b.type == (int)BuildingType.CVBase), BuildingCreateOrUpgradeState.EUpgrade, upgrade => { });
		GameObject screen = StandInScene.CreateRoot("BuildingRequirementUI", 3, typeof(BuildRequirementUI));
		screen.GetComponent<BuildRequirementUI>().TopRequireGrid.AddComponent<UITable>();
		screen.GetComponent<BuildRequirementUI>().CenterRewardGrid.AddComponent<UITable>();
		GameObject row = StandInScene.CreateRoot("BuildingItem", 2, typeof(CityBuildingItemUIMgr), typeof(UIButtonMessage));
		row.SetActive(true);
		WithPrefabs(() => WithCityBuilding(Land(LAND), building =>
		{
			building.OnClickBuilding();
			CityBuildingListUIMgr list = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<CityBuildingListUIMgr>(true);
			Array.Find(list.GetComponentsInChildren<CityBuildingItemUIMgr>(), r => r.nameLabel.text == "Power Plant").gameObject.SendMessage("OnClick");
			WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<BuildRequirementUI>(true).BuildingUI.OnRightButtonClick();
			Assert.True(Pump(() => Land(LAND).type == (int)BuildingType.PowerPlant && BuildingQueue(LAND) != null));
		}),
			("Prefabs/CityPrefab/CityOutCityPrefab", StandInScene.CreateRoot("CityOutCityPrefab", 1)),
			("Prefabs/CityUI/BuildingListUI", StandInScene.CreateRoot("CityBuildingListUI", 2, typeof(CityBuildingListUIMgr))),
			("Prefabs/CityUI/BuildingItem", row),
			("Prefabs/CityUI/BuildingRequirementUI ", screen),
			("Prefabs/CityUI/BuildingRequirementItemRes", StandInScene.CreateRoot("BuildingRequirementItemRes", 2, typeof(CityBUildingRequireItemMgr))),
			("Prefabs/CityUI/BuildingRewardItemRes", StandInScene.CreateRoot("BuildingRewardItemRes", 2, typeof(BuildingRewardItem))),
			("Prefabs/CommonPrefab/CommonCostGold", StandInScene.CreateRoot("CommonCostGold", 2, typeof(CommonCostGold))));
	}

	// counts the clicks that a feature button passes on to its own target
	public class ClickProbe : MonoBehaviour
	{
		public int Clicks;
		void OnOpen() { Clicks++; }
	}

	/// <summary>
	/// A feature button locked until a building's level (FunctionOpenCtrl, GameConfig 89: the
	/// headquarters at level 1), first shown while the headquarters is below it: once the level is
	/// reached, its click goes on to the button's own target, once.
	/// </summary>
	[Fact]
	public void OpenedFeatureButtonPassesItsClickOn()
	{
		S2CBuildingInfo headquarters = Game.CityMgr.MainCityInfo.building_info.Find(b => b.type == (int)BuildingType.CVBase);
		int level = headquarters.level;
		GameObject target = new GameObject("Target");
		ClickProbe probe = target.AddComponent<ClickProbe>();
		GameObject button = new GameObject("Button");
		button.SetActive(false);
		button.AddComponent<UIButtonMessage>().target = target;
		button.GetComponent<UIButtonMessage>().functionName = "OnOpen";
		button.AddComponent<FunctionOpenCtrl>().GameConfigId = 89;
		try
		{
			headquarters.level = 0;
			button.SetActive(true);
			StandInPlayer.Frame();
			headquarters.level = level;
			button.SendMessage("OnClick");
			Assert.Equal(1, probe.Clicks);
		}
		finally
		{
			headquarters.level = level;
			Array.ForEach(new[] { button, target }, UnityEngine.Object.DestroyImmediate);
		}
	}
}
