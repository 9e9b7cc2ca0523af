// The city's queues and the role's statistics through the game's own screens: the city's queue panel
// (QueueTimeUI, its buttons CityTimeBt and their rows CityTimeInfoControl, each a QueueTimeCity of the
// Slots and SlotsCount tables, and its march rows QueueTimeMarchInfo), the queue bar of a running job
// (QueueTimeBuildList) and its finish and stop buttons (a build's, a plane's forging), the science queue's bar (QueueTimeStudyList) and its delete
// button, the speed-up window (QueueTimeSpeedUp) that a row's
// button opens, the role's attribute screen (RoleAttrbute, its rows RoleAttrbuteList of the
// RoleStats table), and the labs' tabs (the Improved Lab's StrengthenAcademyUI and its research
// window, the Warship Lab's WarshipAcademyUI), against the game server stand-in's city, fleet and
// world parts.
using System;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class QueueTests : GameSession
{
	private const int LAND = 3;

	public QueueTests()
	{
		EnterGame("device-queue-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
		// as LoadingUI does when the city scene loads
		Game.QueTimeMgr.InitQueueTimeList(Singleton<Game>.Instance.ays_EnterGame.timeQueue.queueTimeList);
	}

	private static S2CBuildingInfo Land(int id)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	private static PBQueueTimeInfo BuildingQueue()
	{
		return Game.QueTimeMgr.QueueTimeList.Find(q => q.type == (int)QueueTimeType.QUEUE_BUILDING);
	}

	/// <summary>
	/// The city's queue panel as the city scene holds it: the five queue buttons (building, making,
	/// research, tasks, marches) and their five row panels, the rows' tables, and the row's prefab
	/// (QueueTimeCity: its timer CommQueueTime and its idle view CityFreeTime).
	/// </summary>
	private static GameObject QueuePanel()
	{
		GameObject panel = StandInScene.CreateRoot("QueueTimeUI", 2, typeof(QueueTimeUI));
		QueueTimeUI ui = panel.GetComponent<QueueTimeUI>();
		// the row's prefab, gone with the panel
		GameObject row = StandInScene.CreateRoot("QueueTimeCity", 3, typeof(QueueTimeCity));
		row.transform.SetParent(panel.transform, false);
		row.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeCity"] = row;
		ui.QueueTimeParent_5.AddComponent<UITable>();
		CityTimeBt buttons = ui.CityTimeBT;
		buttons.cityTimeBtn = new CityTimeBtn[5];
		buttons.PanelClose = new QueuePanelClose[0];
		CityTimeInfoControl rows = buttons.cityTimeInfoControl;
		rows.cityTimePan = new CityTimePan[5];
		rows._Obj = new GameObject[4];
		for (int i = 0; i < 5; i++)
		{
			buttons.cityTimeBtn[i] = StandInScene.CreateRoot("CityTimeBtn" + i, 2, typeof(CityTimeBtn)).GetComponent<CityTimeBtn>();
			buttons.cityTimeBtn[i].transform.SetParent(buttons.transform, false);
			rows.cityTimePan[i] = StandInScene.CreateRoot("CityTimePan" + i, 2, typeof(CityTimePan)).GetComponent<CityTimePan>();
			rows.cityTimePan[i].transform.SetParent(rows.transform, false);
		}
		for (int i = 0; i < 4; i++)
		{
			rows._Obj[i] = new GameObject("Table" + i);
			rows._Obj[i].transform.SetParent(rows.cityTimePan[i].transform, false);
			rows._Obj[i].AddComponent<UITable>();
		}
		Array.ForEach(buttons.cityTimeBtn, b => b.gameObject.SetActive(true));
		Array.ForEach(rows.cityTimePan, p => p.gameObject.SetActive(true));
		// the city scene's objects are awake (the rows have read SlotsCount) when the panel shows
		ui.enabled = false;
		panel.SetActive(true);
		ui.enabled = true;
		return panel;
	}

	/// <summary>
	/// A timed build runs the builder's queue: the city's queue panel
	/// shows it on the builder's row (its Slots name, the building button busy 1 of 1); the queue bar
	/// that the building's screens open for it (QueueTimeBuildList.InitQueueTimeBottomUI) shows its
	/// name and its finish button (ClickFinishBtn) buys the rest with gold: the land's building
	/// stands, the bar closes and the builder's row is idle again.
	/// </summary>
	[Fact]
	public void QueueBarOfARunningBuildFinishesIt()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.AircraftFactory, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue() != null));
		GameObject panel = QueuePanel();
		GameObject bar = StandInScene.CreateRoot("CreateBuildTimeUI", 2, typeof(QueueTimeBuildList));
		try
		{
			CityTimeInfoControl rows = panel.GetComponent<QueueTimeUI>().CityTimeBT.cityTimeInfoControl;
			QueueTimeCity builder = rows._Obj[0].GetComponentInChildren<QueueTimeCity>();
			Assert.True(builder.commQueue.gameObject.activeSelf);
			Assert.Equal("Building", builder.commQueue.labName.text);
			Assert.Equal("Speed Up", builder.commQueue.timeListBtnLab.text);
			Assert.Equal("1/1", panel.GetComponent<QueueTimeUI>().CityTimeBT.cityTimeBtn[0]._Text.text);

			QueueTimeBuildList queueBar = bar.GetComponent<QueueTimeBuildList>();
			bar.SetActive(true);
			queueBar.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BUILDING, 1);
			Assert.True(bar.activeSelf);
			Assert.Equal("Building", queueBar.labName.text);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			queueBar.ClickFinishBtn();
			Assert.True(Pump(() => Land(LAND).level == 1 && BuildingQueue() == null));
			Assert.True(Singleton<Game>.Instance.ClientRoleInfo.gold < gold);
			Assert.False(bar.activeSelf);
			Assert.False(builder.commQueue.gameObject.activeSelf);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeCity");
			UnityEngine.Object.DestroyImmediate(bar);
			UnityEngine.Object.DestroyImmediate(panel);
		}
	}

	/// <summary>
	/// Opens the speed-up window (QueueTimeSpeedUp, on the city's main screen) from the builder's
	/// row on the city's queue panel (CommQueueTime.ClickQueueSpeedUp) and gives it to use.
	/// </summary>
	private static void WithSpeedUpWindow(Action<QueueTimeSpeedUp> use)
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		// the city scene's objects that a free finish closes and moves: the scene that the main
		// screen shows then, and the city's background, whose camera goes to the land
		GameObject init = StandInScene.CreateRoot("WorldInit", 1, typeof(WorldInit));
		GameObject world = StandInScene.CreateRoot("World", 1, typeof(World));
		GameObject background = StandInScene.CreateRoot("CityGameBackGroup", 1, typeof(CityMainBackgroupMgr));
		GameObject window = StandInScene.CreateRoot("QueueTimeSpeedUp", 2, typeof(QueueTimeSpeedUp));
		QueueTimeSpeedUp speedUp = window.GetComponent<QueueTimeSpeedUp>();
		StandInScene.FillReferences(speedUp.QueueListObj.AddComponent<QueueTimeList>(), 2);
		speedUp.ItemParents.AddComponent<UITable>();
		speedUp.ItemParents.transform.parent.gameObject.AddComponent<UIScrollView>();
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeSpeedUp"] = window;
		// the window's item row
		GameObject itemRow = StandInScene.CreateRoot("ItemList", 2, typeof(ItemInfo), typeof(UIDragScrollView));
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemList"] = itemRow;
		// the window's dark back (a blank placeholder)
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		Array.ForEach(new[] { main, init, world, background }, o => o.SetActive(true));
		WorldUIMain.Instance.UIObjects = new GameObject[0];
		WorldUIMain.Instance.BottomUI.FunctionBtn = new UIRadioButton[0];
		GameObject panel = QueuePanel();
		try
		{
			CommQueueTime builder = panel.GetComponent<QueueTimeUI>().CityTimeBT.cityTimeInfoControl._Obj[0].GetComponentInChildren<QueueTimeCity>().commQueue;
			builder.gameObject.SendMessage("ClickQueueSpeedUp");
			QueueTimeSpeedUp opened = Array.Find(main.GetComponentsInChildren<QueueTimeSpeedUp>(), w => w.gameObject != window);
			Assert.NotNull(opened);
			// the prefab (which the opening activates) is an asset, not a screen that hears replies
			window.SetActive(false);
			use(opened);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeCity");
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemList");
			Array.ForEach(new[] { panel, window, main, init, world, background, itemRow }, UnityEngine.Object.DestroyImmediate);
			// the background's ping watch ends with the scene
			Global.Instance.GamePingWorking = false;
		}
	}

	/// <summary>
	/// A 15-minute build is past the free time: the builder's row on the city's queue panel offers
	/// the speed-up, which opens the speed-up window for its queue; the window's row of the
	/// 5-minute speed-up item (ItemInfo, its button ClickItemBtn) uses the owned one: the item
	/// leaves the bag and the queue ends 300 seconds sooner, on the window's queue bar too. With
	/// none left, the row buys and uses one for the gold it shows (the Item row's Cost, 50). The
	/// time left now within the free time (VIPLimit FreeTime), the window's queue bar offers the free
	/// finish (QueueTimeList.ClickQueueSpeedUp), which ends the build.
	/// </summary>
	[Fact]
	public void QueueRowSpeedUpUsesASpeedUpItem()
	{
		Assert.True(GameSendMsg.C2SItemBuy(2001));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.AircraftFactory, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue() != null));
		int endTime = BuildingQueue().endTime;
		WithSpeedUpWindow(opened =>
		{
			Assert.True(opened.QueueListObj.activeSelf);

			StandInPlayer.Frame();
			ItemInfo row = Array.Find(opened.ItemParents.GetComponentsInChildren<ItemInfo>(), r => r.ItemId == 2001);
			Assert.Equal("50", row.UseGold.text);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			row.gameObject.SendMessage("ClickItemBtn");
			Assert.True(Pump(() => BuildingQueue().endTime == endTime - 300));
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.Equal(0, Land(LAND).level);
			// past the free time, what is left to pay for: about 900 - 300 - 300 seconds
			Assert.InRange(opened.QueueListObj.GetComponent<QueueTimeList>().GetQueueTimeLeft(), 295, 305);

			Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
			row.gameObject.SendMessage("ClickItemBtn");
			Assert.True(Pump(() => BuildingQueue().endTime == endTime - 600));
			Assert.Equal(gold - 50, Singleton<Game>.Instance.ClientRoleInfo.gold);

			// the bar offers the free finish once below 300 seconds left, a moment later
			QueueTimeList bar = opened.QueueListObj.GetComponent<QueueTimeList>();
			Assert.True(Frames(() => bar.QState == (int)QueueFinishType.FINISH_TIME_EVENT));
			bar.gameObject.SendMessage("ClickQueueSpeedUp");
			Assert.True(Pump(() => Land(LAND).level == 1 && BuildingQueue() == null));
		});
	}

	/// <summary>
	/// The speed-up window's one-key button (ClickOneKeySpeedUp) opens its window
	/// (QueueTimeOneKeySpeedUpUI), which shows the owned 5-minute speed-up item, as it fits in the
	/// time past the free time (about 600 seconds of the 15-minute build); its OK button uses it:
	/// it leaves the bag and the queue ends 300 seconds sooner. On a research queue (the fleet
	/// part's) the window's one-key button uses the item in the same way.
	/// </summary>
	[Fact]
	public void OneKeySpeedUpUsesTheItemsItsWindowShows()
	{
		Assert.True(GameSendMsg.C2SItemBuy(2001));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1));
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.AircraftFactory, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue() != null));
		int endTime = BuildingQueue().endTime;
		GameObject oneKey = StandInScene.CreateRoot("QueueTimeOneKeySpeedUpUI", 2, typeof(QueueTimeOneKeySpeedUpUI));
		GameObject itemRow = StandInScene.CreateRoot("QueueTimeOneKeyItem", 2, typeof(QueueTimeOneKeyItem));
		itemRow.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeOneKeySpeedUpUI"] = oneKey;
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeOneKeyItem"] = itemRow;
		try
		{
			WithSpeedUpWindow(speedUp =>
			{
				speedUp.Toggle.value = false;
				speedUp.ClickOneKeySpeedUp();
				QueueTimeOneKeySpeedUpUI opened = Array.Find(WorldUIMain.Instance.GetComponentsInChildren<QueueTimeOneKeySpeedUpUI>(), w => w.gameObject != oneKey);
				QueueTimeOneKeyItem shown = Assert.Single(opened.ItemParent.GetComponentsInChildren<QueueTimeOneKeyItem>());
				Assert.Equal("1", shown.ItemCount.text);
				opened.ClickOkBtn();
				Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 0 && BuildingQueue().endTime == endTime - 300));
				// the same window on a research queue (the fleet part's) with its one-key switch on sends at once
				Assert.True(GameSendMsg.C2SItemBuy(2001));
				Assert.True(GameSendMsg.C2SSkillUp(0, 202));
				Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1 && QueueTimeUI.GetCurrentResearchQueue(202) != null));
				PBQueueTimeInfo research = QueueTimeUI.GetCurrentResearchQueue(202);
				int researchEnd = research.endTime;
				speedUp.InitQueueSpeedUp(research.type, research.index);
				speedUp.Toggle.value = true;
				speedUp.ClickOneKeySpeedUp();
				Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 0 && (QueueTimeUI.GetCurrentResearchQueue(202) == null || QueueTimeUI.GetCurrentResearchQueue(202).endTime == researchEnd - 300)));
			});
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeOneKeySpeedUpUI");
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeOneKeyItem");
			Array.ForEach(new[] { oneKey, itemRow }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The fleet's queues on the city's queue panel's making rows (SlotsCount group 2, one row a
	/// queue type): a forging and a battleship unlock (the forge's and the shipyard's timed
	/// buttons) each busy its own type's row, the cruiser and destroyer rows stay idle and the
	/// repair row is hidden while no warship is wounded; the making button counts 2 busy of 4.
	/// </summary>
	[Fact]
	public void FleetQueuesBusyTheirMakingRows()
	{
		Assert.True(GameSendMsg.SendC2S_EQUIP_CONBINE(5001, 0));
		Assert.True(GameSendMsg.C2SUnlockSkill(0, 301));
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) != null));
		GameObject panel = QueuePanel();
		try
		{
			QueueTimeUI ui = panel.GetComponent<QueueTimeUI>();
			QueueTimeCity[] making = ui.CityTimeBT.cityTimeInfoControl._Obj[1].GetComponentsInChildren<QueueTimeCity>(true);
			Func<QueueTimeType, QueueTimeCity> row = type => Array.Find(making, r => r.TypeInfo == (int)type);
			Assert.True(row(QueueTimeType.QUEUE_FORGING).commQueue.gameObject.activeSelf);
			Assert.True(row(QueueTimeType.QUEUE_BBSHIP).commQueue.gameObject.activeSelf);
			Assert.False(row(QueueTimeType.QUEUE_CCSHIP).commQueue.gameObject.activeSelf);
			Assert.False(row(QueueTimeType.QUEUE_DDSHIP).commQueue.gameObject.activeSelf);
			Assert.False(row(QueueTimeType.QUEUE_HEALING).gameObject.activeSelf);
			Assert.Equal("2/4", ui.CityTimeBT.cityTimeBtn[1]._Text.text);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeCity");
			UnityEngine.Object.DestroyImmediate(panel);
		}
	}

	/// <summary>
	/// A march to a resource point (the land's occupy button's C2SMarch) shows on the city's queue
	/// panel's march rows (QueueTimeMarchInfo): named by its Slots row while it marches, the march
	/// button counting it.
	/// </summary>
	[Fact]
	public void MarchShowsOnTheMarchRows()
	{
		GameObject world = new GameObject("World");
		world.AddComponent<World>();
		GameObject march = StandInScene.CreateRoot("QueueTimeMarchInfo", 2, typeof(QueueTimeMarchInfo));
		GameAssetCache.CachePrefabs["Prefabs/QueueTimePrefab/QueueTimeMarchInfo"] = march;
		GameObject panel = null;
		try
		{
			int[] r = WorldWarHandlers.RESOURCES[0];
			WorldUnit unit = World.TransformLandToUnit(r[0], r[1]);
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.OccupyRes, unit.x, unit.y, 0, 0));
			Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 1));
			march.SetActive(true);
			panel = QueuePanel();
			QueueTimeUI ui = panel.GetComponent<QueueTimeUI>();
			QueueTimeMarchInfo[] rows = ui.QueueTimeParent_5.GetComponentsInChildren<QueueTimeMarchInfo>();
			Assert.Equal("Marching", Assert.Single(rows).labName.text);
			Assert.Equal("1", ui.CityTimeBT.cityTimeBtn[4]._Text.text);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeCity");
			GameAssetCache.CachePrefabs.Remove("Prefabs/QueueTimePrefab/QueueTimeMarchInfo");
			Array.ForEach(new[] { panel, march, world }, o => { if (o != null) UnityEngine.Object.DestroyImmediate(o); });
		}
	}

	/// <summary>
	/// A join waiting in a rally (a march row, MarchQueueMore, of a CityRallyJoin in the Rally state):
	/// its icon's click (PosAndTimeIcon) asks for the rally, whose answer the row takes: it closes
	/// the loading cover.
	/// </summary>
	[Fact]
	public void WaitingRallyRowTakesTheRallysAnswer()
	{
		GameObject row = StandInScene.CreateRoot("MarchQueueMore", 2, typeof(MarchQueueMore));
		try
		{
			row.SetActive(true);
			MarchQueueMore more = row.GetComponent<MarchQueueMore>();
			more.InitQueueTimeMarchInfo(new PBMarchInfo { marchType = (int)WorldMarchEnum.CityRallyJoin, state = (int)WorldMarchStateEnum.Rally, rallyId = 1, target = new PBPoint() });
			more.PosAndTimeIcon();
			Assert.NotNull(GameObject.Find("LittleLoading"));
			Assert.True(Pump(() => GameObject.Find("LittleLoading") == null));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(row);
		}
	}

	/// <summary>
	/// The role's attribute screen (RoleAttrbute, as the city's role button opens it) lists on its
	/// statistics tab one row (the RoleAttrbuteList prefab) for each RoleStats row shown, with the
	/// role's data: the attacks won (key 1) as a number, the win rate from keys 1 and 2, the
	/// destroyed/lost ratio from keys 9 to 12; its power tab's rows (PowerInfo.Init) are RoleStats'
	/// powers. The screen asks for the role's ranks, which the server answers; it lists, on its first
	/// showing as when shown again, the role's place in each ranked stat (the Stats table's rows).
	/// </summary>
	[Fact]
	public void RoleAttributeScreenListsTheRolesStats()
	{
		GameObject row = StandInScene.CreateRoot("RoleAttrbuteList", 2, typeof(RoleAttrbuteList));
		GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/RoleAttrbuteList"] = row;
		GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/HeroRoleAttrbuteList"] = row;
		row.SetActive(true);
		GameObject screen = StandInScene.CreateRoot("RoleAttrbute", 2, typeof(RoleAttrbute));
		GameObject power = StandInScene.CreateRoot("PowerInfo", 2, typeof(PowerInfo));
		try
		{
			RoleAttrbute ui = screen.GetComponent<RoleAttrbute>();
			ui.Buttons = new UIRadioButton[3];
			for (int i = 0; i < 3; i++)
			{
				ui.Buttons[i] = StandInScene.CreateRoot("Button" + i, 1, typeof(UIRadioButton)).GetComponent<UIRadioButton>();
				ui.Buttons[i].transform.SetParent(ui.AllButtons.transform, false);
				ui.Buttons[i].gameObject.SetActive(true);
			}
			ui.StatsParents.AddComponent<UITable>();
			ui.AttributePanel.AddComponent<UIScrollView>();
			screen.SetActive(true);
			Assert.True(Pump(() => GameObject.Find("LittleLoading") == null));

			RoleAttrbuteList[] rows = Array.FindAll(ui.StatsParents.GetComponentsInChildren<RoleAttrbuteList>(), r => !r.name.StartsWith("Stats2"));
			Assert.Equal(ExlDataMgr.RoleStats.GetRowCount(), rows.Length);
			Assert.Equal(5, ui.StatsParents.transform.childCount - rows.Length);
			Assert.Equal("0", Array.Find(rows, r => r.AttrbuteName.text == "Attacks Won").AttrbuteNum.text);
			Assert.Equal("0", Array.Find(rows, r => r.AttrbuteName.text == "Win Rate").AttrbuteNum.text);
			Assert.Equal("1", Array.Find(rows, r => r.AttrbuteName.text == "Destroyed/Lost Ratio").AttrbuteNum.text);

			screen.SetActive(false);
			screen.SetActive(true);
			Assert.True(Pump(() => GameObject.Find("LittleLoading") == null && ui.StatsParents.transform.childCount > rows.Length));
			RoleAttrbuteList[] ranks = Array.FindAll(ui.StatsParents.GetComponentsInChildren<RoleAttrbuteList>(), r => r.name.StartsWith("Stats2"));
			Assert.Equal(5, ranks.Length);
			Assert.All(ranks, r => Assert.Equal((Game.RankingMgr.userRanking[int.Parse(r.name.Substring(6))] + 1).ToString(), r.AttrbuteNum.text));

			power.GetComponent<PowerInfo>().Grid.AddComponent<UITable>();
			power.SetActive(true);
			power.GetComponent<PowerInfo>().Init();
			Assert.Equal(4, power.GetComponent<PowerInfo>().Grid.transform.childCount);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList");
			GameAssetCache.CachePrefabs.Remove("Prefabs/RoleAttrbutePrefab/HeroRoleAttrbuteList");
			Array.ForEach(new[] { row, screen, power }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The city's main screen (WorldUIMain, over which message boxes open) and the message box's
	/// prefab (MessageBoxMgr), blank placeholders, while the test runs.
	/// </summary>
	private static void WithMessageBox(Action test)
	{
		GameObject box = StandInScene.CreateRoot("MessageBox", 1, typeof(MessageBoxMgr));
		box.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/TipBox/MessageBox"] = box;
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		main.SetActive(true);
		try
		{
			test();
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/TipBox/MessageBox");
			Array.ForEach(new[] { main, box }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>The message box opened last over the city's main screen, its OK pressed: its message.</summary>
	private static string ConfirmMessageBox()
	{
		MessageBoxMgr[] boxes = WorldUIMain.Instance.CenterCityUI.GetComponentsInChildren<MessageBoxMgr>(true);
		boxes[boxes.Length - 1].gameObject.SendMessage("OnClickOK");
		return boxes[boxes.Length - 1].Message;
	}

	/// <summary>
	/// The stop button of a running build's queue bar (QueueTimeBuildList.ClickStopBtn) asks first;
	/// its OK cancels the build: the queue goes, the bar closes, the land is empty again and the
	/// electricity and oil that the factory's level 1 took (FactoryUP NeedNum_1, NeedNum_2) come back.
	/// </summary>
	[Fact]
	public void StopButtonOfABuildsBarCancelsItAndGivesBackItsCost()
	{
		long electric = Singleton<Game>.Instance.ClientRoleInfo.electric, oil = Singleton<Game>.Instance.ClientRoleInfo.oil;
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.AircraftFactory, land_id = LAND, opt_type = 0 }));
		Assert.True(Pump(() => BuildingQueue() != null && Singleton<Game>.Instance.ClientRoleInfo.oil == oil - 300));
		WithMessageBox(() =>
		{
			GameObject bar = StandInScene.CreateRoot("CreateBuildTimeUI", 2, typeof(QueueTimeBuildList));
			bar.SetActive(true);
			bar.GetComponent<QueueTimeBuildList>().InitQueueTimeBottomUI(QueueTimeType.QUEUE_BUILDING, BuildingQueue().index);
			bar.SendMessage("ClickStopBtn");
			Assert.Equal("Cancel this construction?", ConfirmMessageBox());
			Assert.True(Pump(() => BuildingQueue() == null && Land(LAND).is_empty && Singleton<Game>.Instance.ClientRoleInfo.oil == oil));
			Assert.Equal(electric, Singleton<Game>.Instance.ClientRoleInfo.electric);
			Assert.False(bar.activeSelf);
			UnityEngine.Object.DestroyImmediate(bar);
		});
	}

	/// <summary>
	/// The stop button of a plane's forging bar (QueueTimeBuildList.ClickStopBtn), over the plane
	/// factory's screen, asks first (a plane's making from its chip: the queue's args 1 and the chip);
	/// its OK cancels the making that the chip window sent (its uranium way): the queue goes and the
	/// chip, the materials of its AirPlaneMake row and the row's uranium come back.
	/// </summary>
	[Fact]
	public void StopButtonOfAPlanesForgingGivesBackTheChipAndItsUranium()
	{
		const int CHIP = 20111;
		ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(CHIP);
		string[] materials = row.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString().Split(',');
		string[] counts = row.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString().Split(',');
		Assert.True(GMCommon.Execute("additem " + CHIP + " 1"));
		for (int i = 0; i < materials.Length; i++)
		{
			Assert.True(GMCommon.Execute("additem " + materials[i] + " " + counts[i]));
		}
		Assert.True(Pump(() => Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP && c.num == 1) && Array.TrueForAll(materials, m => Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(m)) > 0)));
		long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
		Assert.True(GameSendMsg.C2SSendComBinAirItem(CHIP));
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null && Singleton<Game>.Instance.ClientRoleInfo.uranium < uranium));
		WithMessageBox(() =>
		{
			// the factory's screen, as its opening sets it
			GameObject factory = StandInScene.CreateRoot("AirPlaneUI", 2, typeof(AirPlaneUI));
			AirPlaneUI.CB = factory.GetComponent<AirPlaneUI>();
			GameObject bar = StandInScene.CreateRoot("CreateBuildTimeUI", 2, typeof(QueueTimeBuildList));
			bar.SetActive(true);
			bar.GetComponent<QueueTimeBuildList>().InitQueueTimeBottomUI(QueueTimeType.QUEUE_FORGING);
			bar.SendMessage("ClickStopBtn");
			Assert.Equal(ExlDataMgr.GetText((int)GameTextItemEnum.CONFIRM_FOR_SAMPLE_CANCLE), ConfirmMessageBox());
			Assert.Equal(CHIP, AirPlaneUI.CB.cancelChipItem);
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) == null && Singleton<Game>.Instance.ClientRoleInfo.uranium == uranium));
			Assert.Equal(0, AirPlaneUI.CB.cancelChipItem);
			AirPlaneUI.CB = null;
			Array.ForEach(new[] { bar, factory }, UnityEngine.Object.DestroyImmediate);
		});
		Assert.True(Pump(() => Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP && c.num == 1)));
		Assert.Equal(int.Parse(counts[0]), Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(materials[0])));
	}

	/// <summary>
	/// The delete button of the science queue's bar (QueueTimeStudyList.ClickDeleteQueueTimeBtn) asks
	/// first (Text 1579); its OK cancels the research (the fleet part's queue): the queue goes, the
	/// level stays and the oil and electricity of its Skill row come back.
	/// </summary>
	[Fact]
	public void DeleteButtonOfAResearchBarCancelsItAndGivesBackItsCost()
	{
		long electric = Singleton<Game>.Instance.ClientRoleInfo.electric, oil = Singleton<Game>.Instance.ClientRoleInfo.oil;
		Assert.True(GameSendMsg.C2SSkillUp(0, 202));
		Assert.True(Pump(() => QueueTimeUI.GetCurrentResearchQueue(202) != null && Singleton<Game>.Instance.ClientRoleInfo.oil == oil - 100));
		WithMessageBox(() =>
		{
			GameObject bar = StandInScene.CreateRoot("QueueTimeStudyList", 2, typeof(QueueTimeStudyList));
			bar.SetActive(true);
			bar.GetComponent<QueueTimeStudyList>().QueueTimeStudyInfo(QueueTimeType.QUEUE_SCIENCE);
			bar.SendMessage("ClickDeleteQueueTimeBtn");
			Assert.Equal("Are you sure you want to cancel?", ConfirmMessageBox());
			Assert.True(Pump(() => QueueTimeUI.GetCurrentResearchQueue(202) == null && Singleton<Game>.Instance.ClientRoleInfo.oil == oil));
			Assert.Equal(electric, Singleton<Game>.Instance.ClientRoleInfo.electric);
			Assert.Equal(0, Game.AcademyMgr.GetLevel(202));
			UnityEngine.Object.DestroyImmediate(bar);
		});
	}

	/// <summary>
	/// A lab's screen over the city's main screen (WorldUIMain, with its top bar's pirate button that
	/// a window's close reads), with the prefabs that the screens load: blank placeholders with their
	/// components, the common title and dark back among them; the scene's objects taken down after the test.
	/// </summary>
	private static void WithLabScreen(GameObject[] scene, Action test, params (string path, Type component)[] prefabs)
	{
		Array.Resize(ref prefabs, prefabs.Length + 2);
		prefabs[prefabs.Length - 2] = ("Prefabs/CommonPrefab/CommonUITitle", typeof(CommonUITitle));
		prefabs[prefabs.Length - 1] = ("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		GameObject[] made = Array.ConvertAll(prefabs, p => StandInScene.CreateRoot(System.IO.Path.GetFileName(p.path), 2, p.component));
		for (int i = 0; i < prefabs.Length; i++)
		{
			GameAssetCache.CachePrefabs[prefabs[i].path] = made[i];
		}
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		StandInScene.FillReferences(main.GetComponent<WorldUIMain>().WorldTopUI, 2);
		main.SetActive(true);
		try
		{
			test();
		}
		finally
		{
			Array.ForEach(prefabs, p => GameAssetCache.CachePrefabs.Remove(p.path));
			Array.ForEach(made, UnityEngine.Object.DestroyImmediate);
			Array.ForEach(scene, UnityEngine.Object.DestroyImmediate);
			UnityEngine.Object.DestroyImmediate(main);
		}
	}

	/// <summary>
	/// The Improved Lab's screen (StrengthenAcademyUI) opens on its Develop tab (ClickDevelopSkill,
	/// SkillType rows of type 2, placed by SkillPlace "x,y"); its row's tap (StrengthenSkillList.OnClick)
	/// opens the research window (StrengthenOneSkill), whose research button starts the research's
	/// science queue. Its War and Warship tabs lay out their rows too.
	/// </summary>
	[Fact]
	public void ImprovedLabsDevelopTabStartsAResearch()
	{
		GameObject lab = StandInScene.CreateRoot("StrengthenAcademyUI", 2, typeof(StrengthenAcademyUI));
		StrengthenAcademyUI screen = lab.GetComponent<StrengthenAcademyUI>();
		// its four tab buttons (War, Develop, Warship, Upgrade) side by side
		screen.Buttons = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Button" + i, 1, typeof(UIRadioButton)));
		Array.ForEach(screen.Buttons, b => { b.transform.SetParent(lab.transform, false); b.SetActive(true); });
		// the city screen's queue panel, whose free research time the research window reads
		GameObject queues = StandInScene.CreateRoot("QueueTimeUI", 1, typeof(QueueTimeUI));
		WithLabScreen(new[] { lab, queues }, () =>
		{
			// the tree row, active as an asset is, its four glows sprites
			StrengthenSkillList row = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/LabImproved/StrengthenSkillList"]).GetComponent<StrengthenSkillList>();
			Array.ForEach(new[] { row.LightTop, row.LightLeft, row.LightRight, row.LightBottom }, light => light.AddComponent<UISprite>());
			row.gameObject.SetActive(true);
			queues.SetActive(true);
			lab.SetActive(true);
			screen.Init(new S2CBuildingInfo { id = LAND, type = (int)BuildingType.ImprovedLab, level = 1 });
			StrengthenSkillList develop = null;
			Assert.True(Frames(() => (develop = screen.GetSkill(211)) != null));
			develop.gameObject.SendMessage("OnClick");
			WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<StrengthenOneSkill>(true).ClickResearch();
			Assert.True(Pump(() => QueueTimeUI.GetCurrentResearchQueue(211) != null));
			screen.ClickWarSkill();
			Assert.True(Frames(() => screen.GetSkill(204) != null));
			// each at its own place
			Assert.Equal(4, new System.Collections.Generic.HashSet<Vector3>(Array.ConvertAll(new[] { 201, 202, 203, 204 }, id => screen.GetSkill(id).transform.localPosition)).Count);
			screen.ClickWarShipSkill();
			Assert.True(Frames(() => screen.GetSkill(221) != null));
		},
			("Prefabs/LabImproved/StrengthenSkillList", typeof(StrengthenSkillList)),
			("Prefabs/LabImproved/StrengthenOneSkill", typeof(StrengthenOneSkill)),
			("Prefabs/LabImproved/LabRequireitem", typeof(LabRequireitem)),
			("Prefabs/QueueTimePrefab/QueueTimeBottomUI", typeof(QueueTimeBuildList)));
	}

	/// <summary>
	/// The Warship Lab's screen (WarshipAcademyUI) lists the destroyers' Unlock rows (group 3) on its
	/// destroyer tab (ClickDestroyerBtn); the card at the centre (WarshipSkillList, under the city
	/// scene's UI camera) shows its warship's Ship row on the slider, locked. The destroyer factory's
	/// screen (ShipFactoryUI) lists that warship; its row's choice (ShipFactoryList.GetInfo) shows the
	/// lock panel, whose unlock-now button (ShipFactoryWarShipLock.OnClickUnlockNowBtn) unlocks it
	/// for gold, and the lab's card and slider open their locks.
	/// </summary>
	[Fact]
	public void WarshipLabsDestroyerTabShowsItsUnlock()
	{
		GameObject lab = StandInScene.CreateRoot("WarshipAcademyUI", 2, typeof(WarshipAcademyUI));
		WarshipAcademyUI screen = lab.GetComponent<WarshipAcademyUI>();
		screen.Buttons = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Button" + i, 1, typeof(UIRadioButton)));
		screen.Weapons = Array.ConvertAll(new int[5], i => new GameObject("Weapon" + i));
		Array.ForEach(new[] { screen.BattleshipParent, screen.CruiserParent, screen.DestroyerParent }, parent => parent.AddComponent<UIGrid>());
		// the city scene's UI camera, by which the cards find their place
		GameObject camera = new GameObject("UICamera");
		camera.AddComponent<Camera>();
		// the destroyer factory's screen, its lock panel's need rows
		GameObject yard = StandInScene.CreateRoot("ShipFactoryUI", 2, typeof(ShipFactoryUI));
		ShipFactoryUI factory = yard.GetComponent<ShipFactoryUI>();
		factory.LockPanel.LockNeedParent.AddComponent<UITable>();
		WithLabScreen(new[] { lab, camera, yard }, () =>
		{
			// the card, active as an asset is, drags its tab's scroll view
			GameObject cardPrefab = (GameObject)GameAssetCache.CachePrefabs["Prefabs/LabWarship/WarshipSkillList"];
			cardPrefab.AddComponent<UIDragScrollView>();
			cardPrefab.SetActive(true);
			// the factory's row, its three weapon slots
			ShipFactoryList rowPrefab = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/Shipyard/ShipFactoryList"]).GetComponent<ShipFactoryList>();
			rowPrefab.Weapons = Array.ConvertAll(new int[3], i => new GameObject("Weapon" + i));
			Array.ForEach(rowPrefab.Weapons, w => w.transform.SetParent(rowPrefab.transform, false));
			lab.SetActive(true);
			screen.Init(new S2CBuildingInfo { id = LAND, type = (int)BuildingType.WarshipLab, level = 1 });
			Assert.True(Frames(() => screen.BattleshipParent.transform.childCount > 0));
			screen.ClickDestroyerBtn();
			WarshipSkillList card = Assert.Single(screen.DestroyerParent.GetComponentsInChildren<WarshipSkillList>());
			// the card's prefab is an asset, not a card that hears replies
			cardPrefab.SetActive(false);
			Assert.Equal("DD1", card.WarshipName.text);
			Assert.True(Frames(() => screen.HealthNum.text == "100"));
			Assert.True(card.Suo.activeSelf && screen.SliderSuo.activeSelf);
			yard.SetActive(true);
			factory.Init(new S2CBuildingInfo { type = (int)BuildingType.DestoryShipFactory, level = 1 });
			ShipFactoryList row = Array.Find(factory.WarShipListParents.GetComponentsInChildren<ShipFactoryList>(true), r => r.warShipId == 6);
			row.GetInfo();
			Assert.True(factory.LockPanel.gameObject.activeSelf);
			factory.LockPanel.OnClickUnlockNowBtn();
			Assert.True(Pump(() => !card.Suo.activeSelf && !screen.SliderSuo.activeSelf));
		},
			("Prefabs/LabWarship/WarshipSkillList", typeof(WarshipSkillList)),
			("Prefabs/QueueTimePrefab/QueueTimeBottomUI", typeof(QueueTimeBottomUI)),
			("Prefabs/Shipyard/ShipFactoryList", typeof(ShipFactoryList)),
			("Prefabs/Model/Ship/ShipShowModel", typeof(ShipShowModel)),
			("Prefabs/ResourceMgr/ResourceMgr", typeof(ResourceMgr)),
			("Prefabs/CityUI/ShipRequireItem", typeof(CityBUildingRequireItemMgr)),
			("Prefabs/CommonPrefab/CommonCostGold", typeof(CommonCostGold)));
	}
}
