// The world map's jobs through the game's own request senders (GameSendMsg) and reply handlers
// (GameProcessMsg, the World of the main scene, MyMarchListMgr), against the game server
// stand-in's world part (stubs/GameServer/WorldWarHandlers): view an area (another role's city
// and marches shared), march to a resource point, turn it home, speed it up and recall it, scout, teleport the city, bookmarks, the pirate search, PVE stages, the
// power area and its buildings' upgrade, wonder titles, the league's sign-ups, ranking and rules, the storm war's
// times, the cross-server war, replays, a talent's training and clone, the pirate energy, the dock's alert switches, the search
// presets, a march's flag, sharing a point, the arm tower, resource help, a fight's ships sunk leaving the formations for the dock's
// repair, a reinforcement's share of the ships its city lost and its report, the energy boost, a city rally from its popup, a
// rally's join with the leader's ships, a member's city's reinforcement screen, a rally's report from the mailbox with the
// leader's own losses, a march out listed at the next login, a join still under way left out of its rally's fight, each report of one tick's pirate fights at its own place. A refusal is seen once a later request's answer is in,
// as the server answers a connection's requests in order. The jobs start at their screens
// (WorldArmSendFormationUI, WorldScoutUI, WorldMarchItemUI and ItemSingle, Worldteleport, WorldCollectUI and
// WorldCollectEditUI, LeagueMatchPanel and BattleSignUpPanel, StormSelectTime, PowerAreaBuildingUI, MailInfoWar, WorldBattleTip, PirateFindItem,
// WorldRallyUI, WarMassUI and RallyDefendInfo, WorldAllianceArmyUI and WorldSupportArmyUI ...)
// with the world's windows (WorldUIMain) as the main scene holds them; a march takes the time its
// distance and the march speed (GameConfig 17) give, to the near points of the stand-in's map.
using System;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// A role of the device in the game with the main scene's world map object, its marches on this server as its
/// entry gives them: the world parts' tests (WorldWarTests, WonderTests, LeagueBossTests).
/// </summary>
public abstract class WorldSession : GameSession
{
	private readonly GameObject _WorldObj;

	protected WorldSession(string device)
	{
		// as the start does before the login (the version the auth request sends)
		EnterGame(device);
		// the world map object of the main scene, as the scene would hold it
		_WorldObj = new GameObject("World");
		_WorldObj.AddComponent<World>();
		// the role's marches on this server, as its entry gives them (the march list is the game's, kept from earlier sessions)
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0));
	}

	public override void Dispose()
	{
		UnityEngine.Object.DestroyImmediate(_WorldObj);
		base.Dispose();
	}
}

public class WorldWarTests : WorldSession
{
	public WorldWarTests() : base("device-world-test")
	{
	}

	internal static PBPoint MyCity()
	{
		return Singleton<Game>.Instance.ClientRoleInfo.point;
	}

	internal static WorldLandData Land(int landX, int landY)
	{
		WorldUnit unit = World.TransformLandToUnit(landX, landY);
		return World.Instance.GetWorldLandData(unit.x, unit.y, false);
	}

	/// <summary>
	/// Viewing an area (World.DisplayWorld, as moving the map does) loads the lands around the view:
	/// the own city and the resource points near it become the world map's lands. A tap on a
	/// resource point (World.OnClick) shows its popup (WorldResInfo) and asks for the land's info,
	/// which the popup shows: what the point holds.
	/// </summary>
	[Fact]
	public void ViewingAnAreaLoadsItsLands()
	{
		Assert.NotNull(MyCity());
		WithWorldWindows(() =>
		{
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => Land(MyCity().x, MyCity().y) != null && Land(MyCity().x, MyCity().y).res != null));
			Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.role_id, Land(MyCity().x, MyCity().y).res.roleId);
			int[] r = WorldWarHandlers.RESOURCES[0];
			Assert.True(Pump(() => Land(r[0], r[1]) != null && Land(r[0], r[1]).res != null));
			Assert.Equal(WorldWarHandlers.TYPE_RESOURCE, Land(r[0], r[1]).res.type);

			// the popup's buttons, as its prefab holds them
			WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
			popup.ButtonTP = new TweenPosition[18];
			for (int i = 0; i < popup.ButtonTP.Length; i++)
			{
				popup.ButtonTP[i] = new GameObject("Button" + i).AddComponent<TweenPosition>();
				popup.ButtonTP[i].transform.SetParent(popup.transform, false);
			}
			PBRss told = null;
			Game.OnS2CWorldLandBuildingInfoDel info = land => told = land;
			Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt += info;
			World.Instance.OnClick(Land(r[0], r[1]));
			Assert.True(Pump(() => told != null));
			Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt -= info;
			Assert.Equal(r[1], told.point.y);
			Assert.Equal(r[4].ToQianFenHaoString(), World.Instance.GetWorldResInfoUI().ResNum.text);
		}, "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) });
	}

	/// <summary>
	/// A march's row in the march list (WorldMarchItemUI, its recall button) opens the recall item's
	/// window (ItemSingle, item 108), which shows the item owned or its gold price; its button turns
	/// the march home for the gold shown while the bag has no such item; with too little gold left
	/// it is refused (the Cue text of -10100) and the march goes on; with the item, the item is taken.
	/// </summary>
	[Fact]
	public void MarchRecalledFromItsRowForTheRecallItemOrItsGold()
	{
		WithWorldWindows(() =>
		{
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			ItemSingle recall = Recall(FarMarch());
			Assert.Equal("Use Item", recall.Title.text);
			Assert.Equal("0", recall.ItemNum.text);
			int cost = int.Parse(recall.CostNum.text, System.Globalization.NumberStyles.AllowThousands);
			recall.gameObject.SendMessage("ClickUseItem");
			Assert.True(Pump(() => MyMarch().state == WorldWarHandlers.MARCH_BACK));
			Assert.Equal(gold - cost, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.True(PumpMarch(() => MyMarch() == null));

			PBMarchInfo march = FarMarch();
			Recall(march).gameObject.SendMessage("ClickUseItem");
			ErrorBox shown = null;
			Assert.True(Pump(() => (shown = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<ErrorBox>()) != null));
			Assert.Equal(ExlField_Cue.GetMessageById(EventsShopHandlers.NO_GOLD), shown.ErrorLab.text);
			Assert.Equal(WorldWarHandlers.MARCH_GO, MyMarch().state);

			Assert.True(GMCommon.Execute("additem " + (int)ArmPropType.RallyBuildingRecall + " 1"));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount((int)ArmPropType.RallyBuildingRecall) == 1));
			recall = Recall(march);
			Assert.Equal("1", recall.ItemNum.text);
			recall.gameObject.SendMessage("ClickUseItem");
			Assert.True(Pump(() => MyMarch().state == WorldWarHandlers.MARCH_BACK));
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount((int)ArmPropType.RallyBuildingRecall));
			Assert.Equal(gold - cost, Singleton<Game>.Instance.ClientRoleInfo.gold);
		}, "Prefabs/Items/ItemSingle", new[] { typeof(ItemSingle) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) },
			"Prefabs/TipBox/ErrorTipMild", new[] { typeof(ErrorBox), typeof(TweenScale), typeof(UIPanel) });
	}

	/// <summary>
	/// A march's row's speed-up button (WorldMarchItemUI.OnSpeedUp) opens the march speed-up items' window
	/// (ItemCommon, ItemBox 7) over the march; the speed-up held, its row's use button takes it and the march's
	/// way left goes its Arg1 (50) percent faster.
	/// </summary>
	[Fact]
	public void MarchSpedUpFromItsRowForItsItem()
	{
		int speedUp = WorldWarHandlers.SPEED_UP_ITEMS[0];
		Assert.True(GMCommon.Execute("additem " + speedUp + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(speedUp) == 1));
		// the window's prefab: its two lists, each in a scroll view with its panel, and the march's queue bar
		GameObject window = ItemCommonPrefab();
		ItemCommon items = window.GetComponent<ItemCommon>();
		StandInScene.FillReferences(items.QueuetimeObj.AddComponent<QueueTimeMarchInItem>(), 1);
		window.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemCommon"] = window;
		WithWorldWindows(() =>
		{
			PBMarchInfo march = FarMarch();
			// on the world map, where the window finds it on its way
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => World.Instance.GetWorldMarchMgr(march.marchId) != null));
			WorldMarchItemUI row = MarchRow(march);
			row.gameObject.SendMessage("OnSpeedUp");
			ItemInfo item = null;
			Assert.True(Frames(() => (item = Array.Find(WorldUIMain.Instance.GetComponentsInChildren<ItemInfo>(), i => i.gameObject.activeInHierarchy && i.ItemId == speedUp)) != null));
			Assert.Equal("Use", item.BtnLab.text);
			item.gameObject.SendMessage("ClickItemBtn");
			Assert.True(Pump(() => MyMarch().speed > march.speed));
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(speedUp));
			Assert.Equal(march.speed * 1.5f, MyMarch().speed, 3);
			Assert.InRange(MyMarch().targetTime - MyMarch().curTime, 0, march.targetTime / 1.5f);
			UnityEngine.Object.DestroyImmediate(row.gameObject);
		}, "Prefabs/Items/ItemList", new[] { typeof(ItemInfo) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
		GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemCommon");
		UnityEngine.Object.DestroyImmediate(window);
	}

	/// <summary>
	/// A march list's row used again (WorldMarchItemUI.Init), first for a march with no action of its own
	/// (state 9), then for a march on its way, shows that march's recall button.
	/// </summary>
	[Fact]
	public void AReusedMarchRowShowsTheRecallButton()
	{
		WithWorldWindows(() =>
		{
			PBMarchInfo march = FarMarch();
			WorldMarchItemUI row = MarchRow(new PBMarchInfo { marchId = march.marchId, state = 9, target = march.target });
			Assert.False(row.Btn1.activeSelf);
			row.Init(march);
			Assert.True(row.Btn1.activeSelf);
			Assert.Equal("Recall", row.Btn1Lable.text);
			UnityEngine.Object.DestroyImmediate(row.gameObject);
		});
	}

	/// <summary>A march to a far land (sent as the land's occupy button does), long on its way.</summary>
	private static PBMarchInfo FarMarch()
	{
		WorldUnit unit = World.TransformLandToUnit(MyCity().x + 20, MyCity().y + 20);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.OccupyRes, unit.x, unit.y, 0, 0));
		Assert.True(Pump(() => MyMarch() != null));
		return MyMarch();
	}

	/// <summary>The march's row in the march list (its prefab's first button a UIButtonMessage).</summary>
	private static WorldMarchItemUI MarchRow(PBMarchInfo march)
	{
		GameObject row = StandInScene.CreateRoot("WorldMarchItem", 2, typeof(WorldMarchItemUI));
		WorldMarchItemUI item = row.GetComponent<WorldMarchItemUI>();
		item.Btn1.AddComponent<UIButtonMessage>();
		row.SetActive(true);
		item.Init(march);
		return item;
	}

	/// <summary>
	/// The march's row's recall button pressed: the recall item's window it opens, a frame later
	/// (its Update places the march on its way).
	/// </summary>
	private static ItemSingle Recall(PBMarchInfo march)
	{
		WorldMarchItemUI item = MarchRow(march);
		Assert.Equal("Recall", item.Btn1Lable.text);
		item.Btn1.SendMessage("OnClick");
		UnityEngine.Object.DestroyImmediate(item.gameObject);
		StandInPlayer.Frame();
		return WorldUIMain.Instance.GetComponentInChildren<ItemSingle>(true);
	}

	/// <summary>
	/// A role that logs in again with a march out (a far march on its way) finds it in its march list
	/// (MyMarchListMgr), which the entry fills.
	/// </summary>
	[Fact]
	public void AMarchOutIsListedWhenItsRoleLogsInAgain()
	{
		PBMarchInfo march = FarMarch();
		// the game started again holds no march
		Game.MyMarchListMgr.MyBattleMarchInfoList.Clear();
		EnterGame("device-world-test");
		Assert.True(Pump(() => MyMarch() != null));
		Assert.Equal(march.marchId, MyMarch().marchId);
	}

	/// <summary>
	/// The teleport screen (Worldteleport, opened on a land near the city): without the teleport
	/// item and with less gold than its price, its button tells so (the Cue text of -10100); with the
	/// item, once its button and the message box's OK confirm, a land that a building holds is
	/// refused, and a free land takes the city there for the item: the item is taken and the old land
	/// empties on the world map.
	/// </summary>
	[Fact]
	public void TeleportScreenMovesTheCityToAFreeLandAndEmptiesTheOldLand()
	{
		PBPoint old = new PBPoint { x = MyCity().x, y = MyCity().y };
		int[] r = WorldWarHandlers.RESOURCES[1];
		World.Instance.GotoMyPosition();
		Assert.True(Pump(() => Land(old.x, old.y) != null && Land(old.x, old.y).res != null));
		int moves = 0;
		Game.OnS2CTeleport moved = info => moves++;
		Singleton<Game>.Instance.S2CTeleportEvt += moved;
		WithWorldWindows(() =>
		{
			// the world's camera and its control, as the main scene holds them
			StandInScene.FillReferences(World.Instance, 1);
			Assert.True(Singleton<Game>.Instance.ClientRoleInfo.gold < (int)ExlDataMgr.Item.GetRowById(WorldWarHandlers.TELEPORT_ITEM).GetRowField(ExlField_Item.Cost));
			Worldteleport unpaid = OpenTeleport(old.x + 4, old.y + 6);
			Assert.True(unpaid.BuyUseObj.activeSelf);
			Assert.Equal(ExlField_Cue.GetMessageById(EventsShopHandlers.NO_GOLD), ErrorText());
			UnityEngine.Object.DestroyImmediate(unpaid.gameObject);

			Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.TELEPORT_ITEM + " 1"));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.TELEPORT_ITEM) == 1));
			Teleport(r[0], r[1]);
			Teleport(old.x + 4, old.y + 6);
			Assert.True(Pump(() => MyCity().x == old.x + 4 && MyCity().y == old.y + 6));
			Assert.Null(Land(old.x, old.y).res);
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.TELEPORT_ITEM));
			Assert.Equal(1, moves);
		}, TeleportPrefabs);
		Singleton<Game>.Instance.S2CTeleportEvt -= moved;
	}

	private static readonly object[] TeleportPrefabs = { "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) }, "Prefabs/ResourceMgr/ResourceMgr", new[] { typeof(ResourceMgr) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) } };

	/// <summary>The teleport screen (Worldteleport) opened on a land, its button pressed.</summary>
	private static Worldteleport OpenTeleport(int x, int y)
	{
		GameObject screen = StandInScene.CreateRoot("Worldteleport", 1, typeof(Worldteleport));
		Worldteleport teleport = screen.GetComponent<Worldteleport>();
		// the prefab's four tiles are meshes with their material
		Array.ForEach(new[] { teleport.Left, teleport.Right, teleport.Up, teleport.Down }, tile => tile.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null));
		screen.SetActive(true);
		teleport.InitWorldteleport(new WorldUnit(x, y));
		teleport.ClickTeleport();
		return teleport;
	}

	/// <summary>A teleport with the item held: the screen's button and the message box's OK confirm it.</summary>
	private static void Teleport(int x, int y)
	{
		Assert.True(OpenTeleport(x, y).TransObj.activeSelf);
		WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>(true).gameObject.SendMessage("OnClickOK");
		// the box and the screen go at the frame's end
		StandInPlayer.Frame();
	}

	/// <summary>
	/// Two roles share the world map: another player's role (its own device and connection), viewing its
	/// area (World.DisplayWorld), sees this role's city beside its own
	/// and this role's march; its teleport onto that city's
	/// land (the teleport screen's button and OK) is refused and takes no item, one onto a free land
	/// moves its city, and this role's map is told where it went and shows the march it sends.
	/// </summary>
	[Fact]
	public void TwoRolesShareTheWorldMap()
	{
		long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		PBPoint mine = MyCity();
		int myMarch = FarMarch().marchId;
		long other = 0;
		PBMarchInfo theirs = null;
		PBPoint to = null;
		PBRss told = null;
		Beside("device-world-other", () => WithWorldWindows(() =>
		{
			StandInScene.FillReferences(World.Instance, 1);
			other = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => Land(mine.x, mine.y) != null && Land(mine.x, mine.y).res != null));
			Assert.Equal(me, Land(mine.x, mine.y).res.roleId);
			Assert.Equal(other, Land(MyCity().x, MyCity().y).res.roleId);
			Assert.Equal(me, World.Instance.GetCachedMarchByID(myMarch).roleId);

			Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.TELEPORT_ITEM + " 2"));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.TELEPORT_ITEM) == 2));
			to = new PBPoint { x = MyCity().x + 4, y = MyCity().y + 6 };
			Teleport(mine.x, mine.y);
			Teleport(to.x, to.y);
			Assert.True(Pump(() => MyCity().x == to.x && MyCity().y == to.y));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.TELEPORT_ITEM));
			WorldUnit far = World.TransformLandToUnit(to.x - 20, to.y + 20);
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.OccupyRes, far.x, far.y, 0, 0));
			Assert.True(Pump(() => (theirs = new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).Find(m => m.roleId == other)) != null));
		}, TeleportPrefabs));
		Game.OnS2CLandResChange moved = land => told = land.roleId == other && land.point.x == to.x && land.point.y == to.y ? land : told;
		Singleton<Game>.Instance.S2CLandResChangeEvt += moved;
		Assert.True(Pump(() => told != null));
		Singleton<Game>.Instance.S2CLandResChangeEvt -= moved;
		Assert.Equal(me, Land(mine.x, mine.y).res.roleId);
		Assert.True(Pump(() => World.Instance.GetCachedMarchByID(theirs.marchId) != null));
		Assert.Equal(other, World.Instance.GetCachedMarchByID(theirs.marchId).roleId);
	}

	/// <summary>
	/// Attacks a PVE stage with formation 1 as the fleet screen does (GameSendMsg.C2SPVEStageAttack)
	/// and gives the fight id the server tells through S2CFightScriptID, or null when no fight comes.
	/// </summary>
	private static PBArg3 AttackStage(int chapterId, int orderId)
	{
		PBArg3 fight = null;
		Game.OnS2CFightScriptID told = info => fight = info;
		Singleton<Game>.Instance.S2CFightScriptID += told;
		try
		{
			Assert.True(GameSendMsg.C2SPVEStageAttack(new C2SPVEStageAttack { roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id, chapterId = chapterId, orderId = orderId, formationId = 1 }));
			Pump(() => fight != null);
			return fight;
		}
		finally
		{
			Singleton<Game>.Instance.S2CFightScriptID -= told;
		}
	}

	/// <summary>
	/// Ten built warships in formation 1, as the formation screen sets them.
	/// </summary>
	internal static void Fleet()
	{
		Assert.True(GMCommon.Execute("addship 1 10"));
		Assert.True(GameSendMsg.C2SForMationWarShip(1, new System.Collections.Generic.List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = 1, warshipId = 1, num = 10 } }));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 10));
	}

	/// <summary>
	/// A PVE stage opens once the one its row names before it (ProSubsectionId) is passed, and a
	/// chapter's first stage once the chapter before it is passed, though the stages are numbered
	/// across chapters: the second stage first is refused (the Cue text of -127209), as is chapter
	/// 2's first stage while chapter 1 has a stage left; the fights are won, a stage's first win gives
	/// its reward, and PveMgr holds the stages as passed.
	/// </summary>
	[Fact]
	public void PveStagesOpenInOrder()
	{
		Fleet();
		int owned = Game.ItemsMgr.ItemOwnCount(1001);
		Assert.Null(AttackStage(1, 2));
		Assert.Equal("This is locked: pass the stages before it first.", ErrorText());
		PBArg3 fight = AttackStage(1, 1);
		Assert.NotNull(fight);
		Assert.Equal(1, fight.arg3);
		Assert.Equal(WorldWarHandlers.FIGHT_PVE, fight.arg6);
		Assert.Equal(1, Game.PveMgr.PVEStageInfo.Find(s => s.chapterId == 1 && s.orderId == 1).pass);
		Assert.Null(AttackStage(2, 3));
		Assert.NotNull(AttackStage(1, 2));
		Assert.NotNull(AttackStage(2, 3));
		Assert.Equal(SubsectionState.Pass, Game.PveMgr.GetSubsectionState(3));
		// each stage's reward (PVESubsection) on its first win only
		Assert.NotNull(AttackStage(1, 1));
		Assert.Equal(owned + 1 + 2, Game.ItemsMgr.ItemOwnCount(1001));

		Game.PveMgr.PVEStageInfo = new System.Collections.Generic.List<PBPVEStageInfo>();
		Assert.True(GameSendMsg.C2SPVEStageInfos(Singleton<Game>.Instance.ClientRoleInfo.role_id));
		Assert.True(Pump(() => Game.PveMgr.PVEStageInfo.Count == 3));
		Assert.All(Game.PveMgr.PVEStageInfo, s => Assert.Equal(1, s.pass));
	}

	/// <summary>
	/// Unlocking the power area (as the city's power area building does while its role data 216 is 0)
	/// gives PowerAreaMgr its buildings at level 1 and opens it (the building then opens its screen).
	/// </summary>
	[Fact]
	public void UnlockingThePowerAreaGivesItsBuildings()
	{
		Assert.Equal(0, Singleton<Game>.Instance.RoleData[WorldWarHandlers.POWER_AREA_DATA]);
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[WorldWarHandlers.POWER_AREA_DATA] != 0));
		Assert.Equal(WorldWarHandlers.POWER_AREA_BUILDINGS.Length, Game.PowerAreaMgr.BuildingList.Count);
		Assert.Equal(1, Game.PowerAreaMgr.GetBuildingInfo((int)BuildingType.PowerArea_CommandCenter).buildLevel);
	}

	/// <summary>
	/// A power area building's screen (PowerAreaBuildingUI, as the building's item opens it) shows the
	/// oil its next level asks for (AbilityArea); its upgrade button raises the level at once and takes
	/// that oil. Refreshed, the screen offers no upgrade whose oil the role lacks, and one sent anyway
	/// is refused with the not-enough-oil Cue text.
	/// </summary>
	[Fact]
	public void PowerAreaBuildingUpgradePaysItsOil()
	{
		const int center = (int)BuildingType.PowerArea_CommandCenter;
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(center) != null));
		long oil = Singleton<Game>.Instance.ClientRoleInfo.oil;
		WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("PowerAreaBuildingUI", 1, typeof(PowerAreaBuildingUI));
			PowerAreaBuildingUI building = screen.GetComponent<PowerAreaBuildingUI>();
			// the requirements' table, as its prefab holds it
			building.NeedParent.AddComponent<UITable>();
			screen.SetActive(true);
			building.InitPowerAreaBuildingUI(Game.PowerAreaMgr.GetBuildingInfo(center));
			Assert.EndsWith("/3,000", building.NeedParent.GetComponentInChildren<CityBUildingRequireItemMgr>().nameLabel.text);
			Assert.True(building.LevelUpBtn.isEnabled);
			building.ClickLevelUpBtn();
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(center).buildLevel == 2));
			Assert.Equal(oil - 3000, Singleton<Game>.Instance.ClientRoleInfo.oil);
			Assert.False(building.LevelUpBtn.isEnabled);

			Assert.True(GameSendMsg.C2SPowerAreaBuildingUpgrade(center));
			ErrorBox shown = null;
			Assert.True(Pump(() => (shown = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<ErrorBox>()) != null));
			Assert.Equal(ExlField_Cue.GetMessageById(Replies.NO_RESOURCE[Replies.OIL]), shown.ErrorLab.text);
			// the name the top bar gives the resource
			Assert.Equal("Not enough oil.", shown.ErrorLab.text);
			Assert.Equal(2, Game.PowerAreaMgr.GetBuildingInfo(center).buildLevel);
			Assert.Equal(oil - 3000, Singleton<Game>.Instance.ClientRoleInfo.oil);
			UnityEngine.Object.DestroyImmediate(screen);
		}, "Prefabs/CityUI/BuildingRequirementItem", new[] { typeof(CityBUildingRequireItemMgr) },
			"Prefabs/TipBox/ErrorTipMild", new[] { typeof(ErrorBox), typeof(TweenScale), typeof(UIPanel) });
	}

	/// <summary>
	/// Unlocks the power area (as the city's power area building does) and waits for its buildings in
	/// PowerAreaMgr, whose list an earlier test's role left is emptied first, as a new role's.
	/// </summary>
	private static void UnlockPowerArea()
	{
		Game.PowerAreaMgr.InitBuildings(new S2CPeculiarInfo { roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id });
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(WorldWarHandlers.POWER_AREA_BUILDINGS[0]) != null));
	}

	/// <summary>
	/// A talent found in a power area building is sent to train from the building's talent list
	/// opened to train (PowerAreaHeroUI, its button): the building trains it from then on.
	/// </summary>
	[Fact]
	public void ATalentIsTrainedFromTheTalentList()
	{
		int building = WorldWarHandlers.POWER_AREA_BUILDINGS[0];
		UnlockPowerArea();
		Assert.True(GameSendMsg.C2SFindHero(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
		PBPeculiarMemberInfo found = Game.PowerAreaMgr.GetBuildingInfo(building).members[0];
		WithWorldWindows(() =>
		{
			GameObject list = StandInScene.CreateRoot("PowerAreaHeroUI", 1, typeof(PowerAreaHeroUI));
			list.SetActive(true);
			list.GetComponent<PowerAreaHeroUI>().InitPowerAreaHeroUI(Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			list.GetComponent<PowerAreaHeroUI>().ClickReplaceBtn();
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).upgradeId == found.memberId));
			Assert.True(Game.PowerAreaMgr.GetBuildingInfo(building).upgradeTime > 0);
			UnityEngine.Object.DestroyImmediate(list);
		}, "Prefabs/PowerArea/PowerAreaHeroItem", new[] { typeof(PowerAreaHeroItem), typeof(UIRadioButton) });
	}

	/// <summary>
	/// A talent's clone: a talent trained to the highest level a talent reaches (3, its building
	/// raised twice for the role's oil, the training sped up with three 5-minute items) shows the
	/// detail screen's clone button (PowerAreaHeroDetailUI.InitGeniusCloneBtn, from GameConfig 224's
	/// level, while the server has the clone module switched on: hidden when it is off); the button (ClickGeniusReproductionBtn) opens the clone window (GeniusReproductionUI) on
	/// the talent's GeniusClone items, the first chosen; its OK takes GameConfig 224's count of it from
	/// the bag. With none left, the window's own check refuses it (-10106) and sends nothing: the
	/// window stays open.
	/// </summary>
	[Fact]
	public void ATalentIsClonedForItsItem()
	{
		int building = WorldWarHandlers.POWER_AREA_BUILDINGS[0];
		UnlockPowerArea();
		Assert.True(GameSendMsg.C2SPowerAreaBuildingUpgrade(building));
		Assert.True(GameSendMsg.C2SPowerAreaBuildingUpgrade(building));
		Assert.True(GameSendMsg.C2SFindHero(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).buildLevel == 3 && Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
		Assert.True(GameSendMsg.C2SExperenceHeroNew(building, Game.PowerAreaMgr.GetBuildingInfo(building).members[0].memberId));
		Assert.True(GMCommon.Execute("additem 2001 3"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 3 && Game.PowerAreaMgr.GetBuildingInfo(building).upgradeId != 0));
		Assert.True(GameSendMsg.C2SUpgradeHeroSpeedUp(building, 2001, 3));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members[0].level == 3));
		int item = int.Parse(ExlDataMgr.GeniusClone.GetRowByIndex(0).GetRowField(ExlField_GeniusClone.ItemGroup).ToString());
		Assert.True(GMCommon.Execute("additem " + item + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) == 1));
		WithWorldWindows(() =>
		{
			// the item list's grid in its scroll view, as the window's prefab holds them
			GameObject window = (GameObject)GameAssetCache.CachePrefabs["Prefabs/PowerArea/GeniusReproduction"];
			window.GetComponent<GeniusReproductionUI>().GridObj.AddComponent<UIGrid>();
			window.AddComponent<UIScrollView>();
			GameObject detail = StandInScene.CreateRoot("PowerAreaHeroDetailUI", 2, typeof(PowerAreaHeroDetailUI));
			PowerAreaHeroDetailUI ui = TalentBuffers<PowerAreaHeroDetailUI>(detail);
			detail.SetActive(true);
			// with the clone module switched off, the button stays hidden as the prefab holds it
			S2CFunctionSwitch closed = new S2CFunctionSwitch { funcSwitchs = new PBIntMap() };
			closed.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.GeniusClone, value = 0 });
			Game.FunctionMgr.AddFuncSwitchs(closed);
			ui.BottomBtns2.ObjGeniusCloneBtn.SetActive(false);
			ui.InitPowerAreaHeroDetailUI(null, 0, Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			Assert.False(ui.BottomBtns2.ObjGeniusCloneBtn.activeSelf);
			Game.FunctionMgr.AddFuncSwitchs(WorldWarHandlers.TalentSwitches());
			ui.InitPowerAreaHeroDetailUI(null, 0, Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			Assert.True(ui.BottomBtns2.ObjGeniusCloneBtn.activeSelf);
			ui.ClickGeniusReproductionBtn();
			GeniusReproductionUI clone = WorldUIMain.Instance.GetComponentInChildren<GeniusReproductionUI>(true);
			Assert.StartsWith("Use Talent Gene to give this officer a level 1 copy of the talent ", clone.ItemDes.text);
			clone.ClickOK();
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) == 0));
			ui.ClickGeniusReproductionBtn();
			clone.ClickOK();
			Assert.Equal(ExlField_Cue.GetMessageById(Replies.NO_ITEMS), ErrorText());
			Assert.True(clone.gameObject.activeSelf);
			UnityEngine.Object.DestroyImmediate(detail);
		}, "Prefabs/PowerArea/GeniusReproduction", new[] { typeof(GeniusReproductionUI) }, "Prefabs/PowerArea/GeniusReproductionItem", new[] { typeof(GeniusReproductionItem) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The power area overview's ranking tab (PowerAreaPandectUI.ClickRankObj) lists every role's
	/// talents, a page at a time: the role's two talents, found in two buildings, each under the role's
	/// name, the first with the first medal.
	/// </summary>
	[Fact]
	public void TheTalentRankingListsEveryBuildingsTalents()
	{
		int[] buildings = { WorldWarHandlers.POWER_AREA_BUILDINGS[0], WorldWarHandlers.POWER_AREA_BUILDINGS[1] };
		UnlockPowerArea();
		Array.ForEach(buildings, b => Assert.True(GameSendMsg.C2SFindHero(b)));
		Assert.True(Pump(() => Array.TrueForAll(buildings, b => Game.PowerAreaMgr.GetBuildingInfo(b).members.Count == 1)));
		WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("PowerAreaPandectUI", 2, typeof(PowerAreaPandectUI));
			screen.SetActive(true);
			PowerAreaPandectUI overview = screen.GetComponent<PowerAreaPandectUI>();
			// the tabs' labels, as the prefab holds them
			overview.BtnLabel = new UILabel[0];
			overview.ClickRankObj();
			Assert.True(Pump(() => overview.RankTable.GetComponentsInChildren<PowerAreaPandectRankItem>().Length == 2));
			PowerAreaPandectRankItem[] rows = overview.RankTable.GetComponentsInChildren<PowerAreaPandectRankItem>();
			Assert.All(rows, row => Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.city_name, row.PlayerName.text));
			Assert.All(rows, row => Assert.True(row.SelfObj.activeSelf));
			Assert.Equal("paihang1", rows[0].RankSpr.spriteName);
			UnityEngine.Object.DestroyImmediate(screen);
		}, "Prefabs/PowerArea/PowerAreaPandectRankItem", new[] { typeof(PowerAreaPandectRankItem) });
	}

	/// <summary>
	/// A locked power area building's item (PowerAreaBuiildingItem.OnClick) opens it and tells the
	/// server, which keeps it open: the power area given again, as the next entry asks for it, shows
	/// the building unlocked.
	/// </summary>
	[Fact]
	public void AnUnlockedPowerAreaBuildingStaysUnlocked()
	{
		int building = WorldWarHandlers.POWER_AREA_BUILDINGS[0];
		UnlockPowerArea();
		PBPeculiarBuildInfo locked = Game.PowerAreaMgr.GetBuildingInfo(building);
		Assert.Equal(0, locked.buildState);
		WithWorldWindows(() =>
		{
			GameObject item = StandInScene.CreateRoot("PowerAreaBuiildingItem", 2, typeof(PowerAreaBuiildingItem));
			item.SetActive(true);
			PowerAreaBuiildingItem ui = item.GetComponent<PowerAreaBuiildingItem>();
			ui.InitPowerAreaBuiildingItem(locked);
			ui.OnClick();
			UnityEngine.Object.DestroyImmediate(item);
		}, "Prefabs/PowerArea/PowerAreaState", new[] { typeof(PowerAreaState) },
			"X_particle/prefabs/ui_jiesuojianzhu", new[] { typeof(ParticleSystem) }, "X_particle/prefabs/tx_jiesuo_jianzhu", new[] { typeof(ParticleSystem) });
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building) != locked));
		Assert.Equal(1, Game.PowerAreaMgr.GetBuildingInfo(building).buildState);
	}

	/// <summary>
	/// A battle report's replay button (MailInfoWar.ClickPlayBattleBtn), the report opened from the
	/// mailbox, brings the kept fight back as the game's fight result and sends the game to the
	/// battle scene through the loading scene; the report opened as one shared asks for the fight by
	/// its attacker's server and fight id (C2SFightScriptNew) and brings it back alike.
	/// </summary>
	[Fact]
	public void ReplayFromTheReportOpensTheBattleScene()
	{
		Fleet();
		Assert.NotNull(AttackStage(1, 1));
		WithWorldWindows(() =>
		{
			foreach (bool shared in new[] { true, false })
			{
				MailInfoWar report = ShowReport(OpenedMail(() => GameSendMsg.MailOpen(Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey((int)GroupEnum.BattleRecord, 0)].CurShowInfo.id)), shared);
				Game.S2CFightResult = null;
				Singleton<LoadingMgr>.Instance.NextScene = null;
				report.ClickPlayBattleBtn();
				Assert.True(Pump(() => Game.S2CFightResult != null));
				Assert.True(Game.S2CFightResult.result.result);
				Assert.Equal("BattleScene", Singleton<LoadingMgr>.Instance.NextScene);
				UnityEngine.Object.DestroyImmediate(report.gameObject);
			}
			// the loading scene comes, the world's objects go
			StandInPlayer.Frame();
		});
	}

	/// <summary>
	/// A scout (GameSendMsg.C2SMarch with WorldMarchEnum.Scout, as WorldScoutUI sends it) goes to a
	/// land that holds something; an empty land and the own city are refused.
	/// </summary>
	[Fact]
	public void ScoutGoesOnlyToALandThatHoldsSomething()
	{
		int[] r = WorldWarHandlers.RESOURCES[0];
		WorldUnit empty = World.TransformLandToUnit(MyCity().x + 3, MyCity().y + 5);
		WorldUnit city = World.TransformLandToUnit(MyCity().x, MyCity().y);
		WorldUnit res = World.TransformLandToUnit(r[0], r[1]);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.Scout, empty.x, empty.y, 0, -1));
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.Scout, city.x, city.y, 0, -1));
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.Scout, res.x, res.y, 0, -1));
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0));
		Assert.Single(Game.MyMarchListMgr.MyBattleMarchInfoList);
		PBMarchInfo scout = new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values)[0];
		Assert.Equal((int)WorldMarchEnum.Scout, scout.marchType);
		Assert.Equal(r[0], scout.target.x);
		Assert.Equal(r[1], scout.target.y);
	}

	/// <summary>
	/// A city's peace shield (item 97 used) is on its land on the other roles' maps: the scout of the land's popup
	/// (WorldResInfo.OnScout, as a tap on the land shows it) says the city is shielded (Text 1203) and opens no scout
	/// screen. The shielded role's own scout (the map's, confirmed on Text 1226, then
	/// the scout screen's) ends its shield: its land is told free of it, and a scout from the scout screen goes there.
	/// </summary>
	[Fact]
	public void AShieldedCityIsScoutedOnlyOnceItsOwnerScouts()
	{
		PBPoint theirs = null;
		Beside("device-world-shield", () =>
		{
			theirs = MyCity();
			Assert.True(GameSendMsg.C2SItemBuy(97));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 1));
			GameSendMsg.C2SItemUSe(97, 1);
			Assert.True(Pump(() => Game.BufferMgr.IsMyCityInProtect()));
		});
		// the popup's scout needs the radar
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Radar, land_id = 3, opt_type = 0 }));
		Assert.True(Pump(() => Game.CityMgr.IfUnlock(BuildingType.Radar)));
		Func<MessageBoxMgr> box = () => WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>();
		Func<WorldScoutUI> scout = () => WorldUIMain.Instance.GetComponentInChildren<WorldScoutUI>();
		object[] prefabs = { "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) },
			"Prefabs/WorldUI/WorldScoutUI", new[] { typeof(WorldScoutUI) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) } };
		int[] r = WorldWarHandlers.RESOURCES[0];
		WorldUnit city = World.TransformLandToUnit(theirs.x, theirs.y), res = World.TransformLandToUnit(r[0], r[1]);
		WithWorldWindows(() =>
		{
			WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
			popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => Land(theirs.x, theirs.y) != null && Land(theirs.x, theirs.y).res != null && Land(theirs.x, theirs.y).res.buffs.Count == 1));
			World.Instance.OnClick(Land(theirs.x, theirs.y));
			World.Instance.GetWorldResInfoUI().OnScout();
			Assert.True(Frames(() => box() != null));
			Assert.Equal(ExlDataMgr.GetText(1203), box().Message);
			Assert.Null(scout());
		}, prefabs);

		Beside("device-world-shield", () => WithWorldWindows(() =>
		{
			WorldUIMain.Instance.OnWorldScout(res.x, res.y, false, r[2]);
			Assert.Equal(ExlDataMgr.GetText(1226), box().Message);
			box().gameObject.SendMessage("OnClickOK");
			scout().OnScout();
			Assert.True(Pump(() => !Game.BufferMgr.IsMyCityInProtect()));
		}, prefabs));
		Assert.True(Pump(() => Land(theirs.x, theirs.y).res.buffs.Count == 0));
		int level = Land(theirs.x, theirs.y).res.level;
		WithWorldWindows(() =>
		{
			WorldUIMain.Instance.OnWorldScout(city.x, city.y, false, level);
			scout().OnScout();
			Assert.True(Pump(() => MyMarch() != null));
		}, prefabs);
	}

	/// <summary>
	/// An attack on another role's city from its land's popup (WorldResInfo.OnAttack, as a tap on the land shows it),
	/// made while the attacker's own shield is on, is confirmed on Text 1225 and ends that shield; the march sent from the
	/// formation screen it opens (WorldArmSendFormationUI.OnMarchGo) fights the city's formation on alert when it
	/// arrives: the attacker's ten warships against the defender's ten, shooting first, sink them with four left; the
	/// attacker is told the fight won, and both roles get its battle report, the attacked one as its defender's, lost.
	/// Each side's ships sunk leave its formation (the dock's formation counts: the attacker's four left, the defender's
	/// none) for the dock's wounded that it repairs (HospitalMgr), and each report's side carries its ships all told and sunk.
	/// </summary>
	[Fact]
	public void AnAttackOnACityFightsItsFormationOnAlert()
	{
		Fleet();
		PBPoint mine = MyCity();
		PBArg3 fought = null;
		S2CMaillInfo report = null;
		Game.OnS2CFightScriptID told = info => fought = info;
		Game.OnMailNew reported = mail => report = mail.accessory != null && mail.accessory.fightMail != null ? mail : report;
		Singleton<Game>.Instance.S2CFightScriptID += told;
		Singleton<Game>.Instance.MailNewEvent += reported;
		S2CTroop wounded = Wounded();
		try
		{
			Beside("device-world-attacker", () =>
			{
				Fleet();
				Assert.True(GameSendMsg.C2SItemBuy(97));
				Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(97) == 1));
				GameSendMsg.C2SItemUSe(97, 1);
				Assert.True(Pump(() => Game.BufferMgr.IsMyCityInProtect()));
				WithWorldWindows(() =>
				{
					WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
					popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
					// the top bar's pirate button, whose finger opening a screen hides
					StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
					World.Instance.GotoMyPosition();
					Assert.True(Pump(() => Land(mine.x, mine.y) != null && Land(mine.x, mine.y).res != null));
					World.Instance.OnClick(Land(mine.x, mine.y));
					World.Instance.GetWorldResInfoUI().OnAttack();
					MessageBoxMgr box = null;
					Assert.True(Frames(() => (box = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>()) != null));
					Assert.Equal(ExlDataMgr.GetText(1225), box.Message);
					box.gameObject.SendMessage("OnClickOK");
					WorldArmSendFormationUI send = WorldUIMain.Instance.GetComponentInChildren<WorldArmSendFormationUI>(true);
					send.SetFormationID(1);
					send.OnMarchGo();
					Assert.True(Pump(() => !Game.BufferMgr.IsMyCityInProtect()));
					Assert.True(PumpMarch(() => fought != null && report != null));
				}, "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) },
					"Prefabs/WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) }, "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) },
					"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
				// its six sunk have left its formation for the dock's repair, beside the wounded a new role has
				Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 4));
				Assert.Equal(FleetHandlers.FIRST_WOUNDED[0][1] + 6, Game.HospitalMgr.GetCountByShipId(1));
			});
			// won, four of its warships of a hundred hp each afloat
			Assert.Equal(1, fought.arg3);
			Assert.Equal(10, Assert.Single(report.accessory.fightMail.attacker.leader.total).value);
			Assert.Equal(6, Assert.Single(report.accessory.fightMail.attacker.leader.lost).value);
			Assert.Equal(fought.arg1, report.accessory.fightMail.fightId);
			Assert.Equal(SocialHandlers.REPORT_WON, report.branch_type);
			Assert.Equal(400, report.accessory.fightMail.attacker.leader.currentHp);
			// the attacked role's report, pushed to it meanwhile
			report = null;
			Assert.True(Pump(() => report != null));
			Assert.Equal(fought.arg1, report.accessory.fightMail.fightId);
			Assert.Equal(0, report.accessory.fightMail.attackOrdefen);
			Assert.Equal(SocialHandlers.REPORT_LOST, report.branch_type);
			// its side is its formation on alert: ten warships of a hundred hp each, all sunk
			Assert.Equal(1000, report.accessory.fightMail.defenser.leader.maxHp);
			Assert.Equal(0, report.accessory.fightMail.defenser.leader.currentHp);
			Assert.Equal(10, Assert.Single(report.accessory.fightMail.defenser.leader.lost).value);
			// and its formation on alert is empty
			Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 0));
		}
		finally
		{
			Singleton<Game>.Instance.S2CFightScriptID -= told;
			Singleton<Game>.Instance.MailNewEvent -= reported;
			Game.HospitalMgr.Init(wounded);
		}
	}

	/// <summary>
	/// The dock's wounded warships as the client holds them now: a test whose fights send other roles' (or its own) to the
	/// one client gives them back after, as the other tests' screens read them (the cross-server pass refuses a role with wounded).
	/// </summary>
	private static S2CTroop Wounded()
	{
		S2CTroop wounded = new S2CTroop();
		wounded.troops.AddRange(Game.HospitalMgr.WoundTroopInfo);
		return wounded;
	}

	/// <summary>
	/// The bookmark list (WorldCollectUI), opened by a client that has not listed them yet, asks for
	/// the role's bookmarks and shows a row for each; a row's delete button (WorldCollectItemUI
	/// .OnDelete) deletes its bookmark, and the list shows the one left.
	/// </summary>
	[Fact]
	public void BookmarksListedAndDeletedFromTheirScreen()
	{
		Assert.True(GameSendMsg.C2SBookMarkAdd("home", 1, MyCity().x, MyCity().y));
		Assert.True(GameSendMsg.C2SBookMarkAdd("ore", 3, 258, 1002));
		// the list this client kept from earlier sessions, not asked for yet
		Game.BookMarkMgr.hasInit = false;
		Game.BookMarkMgr.bookMarkInfoList = new System.Collections.Generic.List<S2CBookMarkInfo>();
		WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("WorldCollectUI", 1, typeof(WorldCollectUI));
			WorldCollectUI list = screen.GetComponent<WorldCollectUI>();
			// its type tabs and rows' table, as its prefab holds them
			list.RadionBtn = new UIRadioButton[0];
			list.Grid.AddComponent<UITable>();
			screen.SetActive(true);
			Func<WorldCollectItemUI[]> rows = () => list.Grid.GetComponentsInChildren<WorldCollectItemUI>();
			Assert.True(Pump(() => rows().Length == 2));
			Array.Find(rows(), r => r.Name.text == "home").OnDelete();
			Assert.True(Pump(() => rows().Length == 1));
			Assert.Equal("ore", rows()[0].Name.text);
			S2CBookMarkInfo ore = Assert.Single(Game.BookMarkMgr.bookMarkInfoList);
			Assert.Equal(3, ore.type);
			Assert.Equal(1002, ore.point.y);
			UnityEngine.Object.DestroyImmediate(screen);
		}, "Prefabs/WorldUI/WorldCollectItemUI", new[] { typeof(WorldCollectItemUI) });
	}

	/// <summary>
	/// The pirate finder (the world's top bar button PirateFindBtn.ClickFindPirate opens PirateFindUI, a
	/// slot a PirateFindItem showing the wanted pirate of WantedPirate's lowest level) searches from a
	/// slot's go button (GoToPirate): with no bases known, during a guide, it asks for the first ring,
	/// which gives the bases within it, nearest first; when none of them holds the wanted pirate (the
	/// levels the map draws for the bases from PirateRnd, here from a fixed seed), it asks for the next
	/// ring, which adds only the bases on it.
	/// </summary>
	[Fact]
	public void PirateSearchGivesTheBasesRingByRing()
	{
		WithWorldWindows(() =>
		{
			GameObject scene = MainScene();
			// the guide layer, its pieces showing
			GameObject guide = StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr));
			guide.SetActive(true);
			WorldUIMain.Instance.isInWorld = true;
			try
			{
				WorldUIMain.Instance.WorldTopUI.FindPirateBtn.ClickFindPirate();
				PirateFindItem slot = WorldUIMain.Instance.GetComponentInChildren<PirateFindItem>();
				Assert.Equal("Lv.1", slot.Lv.text);
				slot.GoToPirate();
				Assert.True(Pump(() => Game.PirateMgr.PirateList.Count == 2));
				Assert.Equal(WorldWarHandlers.PIRATES[0][0], Game.PirateMgr.PirateList[0].x);
				Assert.Equal(WorldWarHandlers.PIRATES[1][0], Game.PirateMgr.PirateList[1].x);

				UnityEngine.Random.seed = 2;
				slot.GoToPirate();
				Assert.True(Pump(() => Game.PirateMgr.PirateList.Count == 3));
				Assert.Equal(WorldWarHandlers.PIRATES[2][1], Game.PirateMgr.PirateList[2].y);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(guide);
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/Pirate/PirateFindUI", new[] { typeof(PirateFindUI) }, "Prefabs/Pirate/PirateFindItem", new[] { typeof(PirateFindItem) },
			"Prefabs/ResourceMgr/ResourceMgr", new[] { typeof(ResourceMgr) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// An attack on pirates (C2SMarch with WorldMarchEnum.PVEAttack and the pirate's id, as the fleet
	/// screen sends it) marches to a pirate base; one on a land without pirates is refused.
	/// </summary>
	[Fact]
	public void AttackOnPiratesGoesToAPirateBase()
	{
		int[] p = WorldWarHandlers.PIRATES[0];
		WorldUnit pirate = World.TransformLandToUnit(p[0], p[1]);
		WorldUnit empty = World.TransformLandToUnit(p[0] + 1, p[1]);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.PVEAttack, empty.x, empty.y, -1, -1, 1, 7));
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.PVEAttack, pirate.x, pirate.y, -1, -1, 1, 7));
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0));
		PBMarchInfo attack = Assert.Single(Game.MyMarchListMgr.MyBattleMarchInfoList).Value;
		Assert.Equal((int)WorldMarchEnum.PVEAttack, attack.marchType);
		Assert.Equal(p[0], attack.target.x);
		Assert.Equal(7, attack.pirateId);
	}

	/// <summary>
	/// The league's battle times (GameSendMsg.C2SGetBattleTimes) become LeagueMatchMgr's times of the
	/// sign-up now open; signing up for one (C2SBattleSignUp, as the league screen sends it) makes it
	/// signed, up to the sign-up's count: a second time is refused until the first is cancelled
	/// (C2SBattleCancelSignUp, as BattleSignUpPanel sends it). Only an alliance signs up, and a
	/// reload of the times keeps its signed time.
	/// </summary>
	[Fact]
	public void LeagueSignUpTakesTheOpenTimesUpToItsCount()
	{
		Assert.Equal(LeagueMatchState.SignUp, Game.LeagueMatchMgr.GetBean().GetState());
		Assert.True(GameSendMsg.C2SGetBattleTimes());
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetTimeCompetitionBeanList() != null && Game.LeagueMatchMgr.GetTimeCompetitionBeanList().Count == WorldWarHandlers.LEAGUE_TIMES.Length));
		Assert.Equal(WorldWarHandlers.LEAGUE_MAX_SIGNS, Game.LeagueMatchMgr.GetMaxSignCount());
		Assert.True(GameSendMsg.C2SBattleSignUp(WorldWarHandlers.LEAGUE_TIMES[1]));
		Assert.True(GameSendMsg.C2SCreatAlliance("League Fleet", "LF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "League Fleet"));
		Assert.Empty(Game.LeagueMatchMgr.GetSignUpTimeComBean());

		Assert.True(GameSendMsg.C2SBattleSignUp(WorldWarHandlers.LEAGUE_TIMES[1]));
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 1));
		Assert.True(GameSendMsg.C2SBattleSignUp(WorldWarHandlers.LEAGUE_TIMES[0]));
		Assert.True(GameSendMsg.C2SBattleCancelSignUp(WorldWarHandlers.LEAGUE_TIMES[1]));
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 0));

		Assert.True(GameSendMsg.C2SBattleSignUp(WorldWarHandlers.LEAGUE_TIMES[0]));
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 1));
		Assert.Equal(WorldWarHandlers.LEAGUE_TIMES[0], Game.LeagueMatchMgr.GetSignUpTimeComBean()[0].GetId());

		TimeCompetitionBean signed = Game.LeagueMatchMgr.GetSignUpTimeComBean()[0];
		System.Collections.Generic.List<S2CBattleAlliance> before = signed.GetAllianceList();
		Assert.True(GameSendMsg.C2SGetBattleTimes());
		Assert.True(Pump(() => signed.GetAllianceList() != before));
		Assert.Equal(WorldWarHandlers.LEAGUE_TIMES[0], Assert.Single(Game.LeagueMatchMgr.GetSignUpTimeComBean()).GetId());
		Assert.Equal(Game.AlliancesMgr.AllianceInfo.id, Assert.Single(signed.GetAllianceList()).allianceId);
	}

	/// <summary>
	/// The storm war's time screen (StormSelectTime), its rows the ExclusiveTime slots as its row
	/// template holds them (a label and a toggle), opened: it asks for the picks saved.
	/// </summary>
	private static StormSelectTime OpenStormTimes()
	{
		GameObject screen = StandInScene.CreateRoot("StormSelectTime", 1, typeof(StormSelectTime));
		StormSelectTime storm = screen.GetComponent<StormSelectTime>();
		new GameObject("Bg").transform.SetParent(storm.ItemTemp.transform, false);
		GameObject slot = new GameObject("Slot");
		slot.transform.SetParent(storm.ItemTemp.transform, false);
		new GameObject("Time").AddComponent<UILabel>().transform.SetParent(slot.transform, false);
		new GameObject("Toggle").AddComponent<UIToggle>().transform.SetParent(slot.transform, false);
		System.Collections.Generic.List<PBBattleSelectTimeInfo> before = Game.LeagueMatchMgr.GetSelectTimeList();
		screen.SetActive(true);
		// it starts (and listens for the answer), its toggles too
		StandInPlayer.Frame();
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSelectTimeList() != before));
		foreach (UIToggle toggle in storm.Grid.GetComponentsInChildren<UIToggle>())
		{
			// the prefab's change event
			toggle.onChange.Add(new EventDelegate(() => storm.OnClickToggle(toggle)));
		}
		return storm;
	}

	/// <summary>
	/// The storm war's time screen (StormSelectTime) lists the ExclusiveTime slots; three of them
	/// at most are picked (a fourth click is undone), and its OK with the message box's OK saves
	/// them (C2SSetBattleSelectTime) for the role's alliance. The picks saved are final: a click no longer picks, and the
	/// screen opened again shows them picked.
	/// </summary>
	[Fact]
	public void StormWarTimesPickedOnTheirScreenAreSavedOnce()
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("Storm Fleet", "SF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
		WithWorldWindows(() =>
		{
			StormSelectTime storm = OpenStormTimes();
			UIToggle[] slots = storm.Grid.GetComponentsInChildren<UIToggle>();
			Assert.Equal(ExlDataMgr.ExclusiveTime.GetRowCount(), slots.Length);
			Assert.Equal("Utc 12:00~13:00", storm.Grid.GetComponentsInChildren<UILabel>()[0].text);
			Array.ForEach(slots, slot => slot.gameObject.SendMessage("OnClick"));
			Assert.Equal(new[] { 1, 2, 3 }, storm.GetSelectIds());
			Assert.Equal("Confirm", storm.LblBtnOk.text);
			storm.OnClickBtnOk();
			System.Collections.Generic.List<PBBattleSelectTimeInfo> before = Game.LeagueMatchMgr.GetSelectTimeList();
			WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>(true).gameObject.SendMessage("OnClickOK");
			Assert.True(Pump(() => Game.LeagueMatchMgr.GetSelectTimeList() != before));
			Assert.Equal(new[] { "1", "2", "3" }, Game.LeagueMatchMgr.GetSelectTimeList().ConvertAll(t => t.time));
			Assert.Equal("Saved", storm.LblBtnOk.text);
			slots[3].gameObject.SendMessage("OnClick");
			Assert.False(slots[3].value);
			UnityEngine.Object.DestroyImmediate(storm.gameObject);

			storm = OpenStormTimes();
			Assert.Equal(new[] { 1, 2, 3 }, storm.GetSelectIds());
			UnityEngine.Object.DestroyImmediate(storm.gameObject);
		}, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The cross-server window's button (CrossServerWindow.ClickTransferBtn) opens the use of the
	/// war zone's pass (ItemSingle), whose use button joins the cross-server war while it is open:
	/// the city moves to the melee world and CrossServerMgr counts the role across; the button
	/// again asks (MessageCase over the message box) and its OK brings the city home.
	/// </summary>
	[Fact]
	public void CrossServerWindowJoinsAndLeaves()
	{
		// the main quests as LoginMain lists them (the top bar's pirate button reads them)
		Game.QuestMgr.Clear();
		Game.QuestMgr.InitEmpireQuestList();
		Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.MELEE_PASS + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.MELEE_PASS) == 1));
		PBPoint home = new PBPoint { x = MyCity().x, y = MyCity().y };
		WithWorldWindows(() =>
		{
			GameObject scene = MainScene();
			GameObject screen = StandInScene.CreateRoot("CrossServerWindow", 1, typeof(CrossServerWindow));
			CrossServerWindow cross = screen.GetComponent<CrossServerWindow>();
			// the button's backgrounds, as its prefab lists them
			cross.TransFerBtnBgs = new UISprite[0];
			screen.SetActive(true);
			try
			{
				// the window asks for the time the war's schedule (MeleeWorldOpen) is read at
				Assert.True(Pump(() => Game.CrossServerMgr.CrossState != MeleeActivityEnum.Unshow));
				Assert.Equal(MeleeActivityEnum.Start, Game.CrossServerMgr.CrossState);
				Assert.False(Game.CrossServerMgr.IsCrossServer);
				cross.ClickTransferBtn();
				WorldUIMain.Instance.GetComponentInChildren<ItemSingle>(true).gameObject.SendMessage("ClickUseItem");
				Assert.True(Pump(() => Game.CrossServerMgr.IsCrossServer));
				Assert.Equal(JoinKing.Melee, Game.CrossServerMgr.CurrentWorldServer);
				Assert.Equal(WorldWarHandlers.MELEE_X, MyCity().x);

				cross.ClickTransferBtn();
				WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>(true).gameObject.SendMessage("OnClickOK");
				Assert.True(Pump(() => !Game.CrossServerMgr.IsCrossServer));
				Assert.Equal(home.x, MyCity().x);
				Assert.Equal(home.y, MyCity().y);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/Items/ItemSingle", new[] { typeof(ItemSingle) }, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// Pumps the replies until done, for as long as a near march takes (its way there and back,
	/// its gathering).
	/// </summary>
	internal static bool PumpMarch(Func<bool> done)
	{
		for (int i = 0; i < 4; i++)
		{
			if (Pump(done))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs a job with the world's windows of the main scene (WorldUIMain, its placeholders) and
	/// the prefabs given (path, components) as the asset cache would hold them; taken down after.
	/// </summary>
	internal static void WithWorldWindows(Action test, params object[] prefabs)
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		main.SetActive(true);
		// the scene's UI camera, which draws the windows' backdrop (BackPanel)
		GameObject camera = new GameObject("UICamera");
		camera.AddComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("MyUI");
		camera.AddComponent<UICamera>();
		System.Collections.Generic.List<GameObject> made = new System.Collections.Generic.List<GameObject> { main, camera };
		for (int i = 0; i < prefabs.Length; i += 2)
		{
			Type[] components = (Type[])prefabs[i + 1];
			GameObject prefab = StandInScene.CreateRoot(components[0].Name, 2, components);
			// active, as a prefab asset is
			prefab.SetActive(true);
			GameAssetCache.CachePrefabs[(string)prefabs[i]] = prefab;
			made.Add(prefab);
		}
		try
		{
			test();
		}
		finally
		{
			for (int i = 0; i < prefabs.Length; i += 2)
			{
				GameAssetCache.CachePrefabs.Remove((string)prefabs[i]);
			}
			// disabled first, so the camera leaves NGUI's camera list
			made.ForEach(o => o.SetActive(false));
			made.ForEach(UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// What the main scene holds besides the world's windows, which the view's change between city
	/// and world shows and hides: its WorldInit (given), the world map's parents, the top bar with
	/// its pirate button, the objects shown in the world only (none here).
	/// </summary>
	internal static GameObject MainScene()
	{
		GameObject init = StandInScene.CreateRoot("WorldInit", 1, typeof(WorldInit));
		init.SetActive(true);
		StandInScene.FillReferences(World.Instance, 1);
		StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
		WorldUIMain.Instance.BottomUI.FunctionBtn = new UIRadioButton[0];
		WorldUIMain.Instance.UIObjects = new GameObject[0];
		return init;
	}

	internal static PBMarchInfo MyMarch()
	{
		System.Collections.Generic.List<PBMarchInfo> marches = new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values);
		return marches.Count == 1 ? marches[0] : null;
	}

	/// <summary>
	/// A resource point's screen (WorldLandResUIInfo, as a tap on its land opens it) names it and what it holds; a march
	/// to it sent from the formation screen (WorldArmSendFormationUI's
	/// OnMarchGo, with the point and a formation) arrives and gathers for the point's time, turns home with the
	/// point's resources, and once home is gone and the role holds them. Another, while it gathers, holds the point (whose
	/// screen then offers to go home) and turns home from its row's go-home button (WorldMarchItemUI.OnGoHome) with
	/// what it gathered so far.
	/// </summary>
	[Fact]
	public void GatherMarchArrivesGathersAndComesHomeWithResources()
	{
		WithWorldWindows(() =>
		{
			int[] r = WorldWarHandlers.RESOURCES[0];
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => Land(r[0], r[1]) != null && Land(r[0], r[1]).res != null));
			WorldUIMain.Instance.WorldResInfoLocal(Land(r[0], r[1]));
			WorldLandResUIInfo point = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<WorldLandResUIInfo>();
			Assert.Equal("Lv 1 Resource Point", point.Level.text);
			Assert.Equal(r[4].ToQianFenHaoString(), point.Quantity.text);
			WorldUnit unit = World.TransformLandToUnit(r[0], r[1]);
			WorldArmSendFormationUI send = StandInScene.CreateRoot("WorldArmSendFormationUI", 1, typeof(WorldArmSendFormationUI)).GetComponent<WorldArmSendFormationUI>();
			send.gameObject.SetActive(true);
			long oil = Singleton<Game>.Instance.ClientRoleInfo.oil;
			// the target as Init sets it from the land (its formation list reads the Dormation table,
			// which another part ships)
			send.type = WorldMarchEnum.OccupyRes;
			send.xIndex = unit.x;
			send.yIndex = unit.y;
			send.SetFormationID(1);
			send.OnMarchGo();
			Assert.True(Pump(() => MyMarch() != null));
			Assert.Equal((int)WorldMarchEnum.OccupyRes, MyMarch().marchType);

			Assert.True(PumpMarch(() => MyMarch().state == WorldWarHandlers.MARCH_GATHER));
			Assert.Equal(r[5], MyMarch().targetTime);
			Assert.True(PumpMarch(() => MyMarch().state == WorldWarHandlers.MARCH_BACK));
			PBReward carried = Assert.Single(MyMarch().rss);
			Assert.Equal(r[4], carried.arg1);
			Assert.True(PumpMarch(() => MyMarch() == null));
			Assert.Equal(oil + r[4], Singleton<Game>.Instance.ClientRoleInfo.oil);

			// another, gathering, holds the point (its screen offers to go home) and turns home from its row's
			// go-home button with what it gathered so far
			send.OnMarchGo();
			Assert.True(PumpMarch(() => MyMarch() != null && MyMarch().state == WorldWarHandlers.MARCH_GATHER));
			Assert.True(Pump(() => Land(r[0], r[1]).res.state == WorldWarHandlers.LAND_HELD));
			WorldUIMain.Instance.WorldResInfoLocal(Land(r[0], r[1]));
			Assert.True(point.GoHomeBtn.activeSelf);
			Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.city_name, point.Owner.text);
			Thread.Sleep(1000);
			WorldMarchItemUI row = MarchRow(MyMarch());
			Assert.Equal("Gathering", row.Name.text);
			Assert.Equal("Go Home", row.Btn1Lable.text);
			row.Btn1.SendMessage("OnClick");
			Assert.True(Pump(() => MyMarch().state == WorldWarHandlers.MARCH_BACK));
			long part = Assert.Single(MyMarch().rss).arg1;
			Assert.InRange(part, 1, r[4] - 1);
			Assert.NotEqual(WorldWarHandlers.LAND_HELD, Land(r[0], r[1]).res.state);
			Assert.True(PumpMarch(() => MyMarch() == null));
			Assert.Equal(oil + r[4] + part, Singleton<Game>.Instance.ClientRoleInfo.oil);
			UnityEngine.Object.DestroyImmediate(row.gameObject);
			UnityEngine.Object.DestroyImmediate(send.gameObject);
		}, "Prefabs/GetResourceEffect/GetResourceNumEffect", new[] { typeof(GetResourceNumEffect) }, "Prefabs/WorldUI/WorldLandResUIInfo", new[] { typeof(WorldLandResUIInfo) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(BackPanel) });
	}

	/// <summary>
	/// A scout sent from the scout screen (WorldScoutUI.Init with the land, as the land's scout
	/// button opens it, then OnScout) costs the uranium the screen shows, arrives, sends its report mail on the land scouted (what the
	/// resource point holds), kept in the mailbox, and comes home.
	/// </summary>
	[Fact]
	public void ScoutBringsItsReport()
	{
		WithWorldWindows(() =>
		{
			int[] r = WorldWarHandlers.RESOURCES[0];
			WorldUnit unit = World.TransformLandToUnit(r[0], r[1]);
			WorldScoutUI scout = StandInScene.CreateRoot("WorldScoutUI", 1, typeof(WorldScoutUI)).GetComponent<WorldScoutUI>();
			scout.gameObject.SetActive(true);
			S2CMaillInfo report = null;
			Game.OnMailNew reported = mail => report = mail;
			Singleton<Game>.Instance.MailNewEvent += reported;
			try
			{
				scout.Init("ore", unit.x, unit.y, r[2]);
				// the time the screen shows is the march's
				Assert.Equal("00:03", scout.TimeLab.text);
				long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
				scout.OnScout();
				Assert.True(Pump(() => MyMarch() != null));
				Assert.Equal((int)WorldMarchEnum.Scout, MyMarch().marchType);
				// it costs what the screen shows
				Assert.Equal(scout.Cost.text, (uranium - Singleton<Game>.Instance.ClientRoleInfo.uranium).ToString());
				Assert.Equal(3, (int)MyMarch().targetTime);
				Assert.True(PumpMarch(() => report != null));
				Assert.Equal(WorldWarHandlers.MAIL_WATCH, report.type);
				Assert.Equal(r[1], report.accessory.watchMail.point.y);
				Assert.Equal(r[4], report.accessory.watchMail.rewards.reward[0].arg1);
				Assert.True(Pump(() => MyMarch().state == WorldWarHandlers.MARCH_BACK));
				Assert.True(PumpMarch(() => MyMarch() == null));

				// it is kept in the mailbox: the reports' list, asked for later, holds it
				Game.MailMgr.MailGroupList.Clear();
				Assert.True(GameSendMsg.MailGroupOpen((int)GroupEnum.BattleRecord, 0));
				Assert.True(Pump(() => Game.MailMgr.CheckGroupListContainKey((int)GroupEnum.BattleRecord, 0)));
				Assert.Contains(Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey((int)GroupEnum.BattleRecord, 0)].GroupMail.mails, m => m.id == report.id);
			}
			finally
			{
				Singleton<Game>.Instance.MailNewEvent -= reported;
				UnityEngine.Object.DestroyImmediate(scout.gameObject);
			}
		});
	}

	/// <summary>
	/// An attack on a pirate base sent from the formation screen (OnMarchGo with the pirate and a
	/// formation of ten built warships) fights the pirate's ships when it arrives and sinks them:
	/// the world's battle tip shows and the first-kill message counts the pirate; the tip's
	/// replay (WorldBattleTip.ClickGoToSee) brings the fight back with both sides' ships and its
	/// rounds, and the march comes home.
	/// </summary>
	[Fact]
	public void PirateFightKillsAndItsReplayHasShipsAndRounds()
	{
		const int pirateId = 7;
		Fleet();
		WithWorldWindows(() =>
		{
			AttackPirateBase(pirateId);

			// the player's battle-tip setting on (role data 208, as the settings screen keeps it)
			Singleton<Game>.Instance.IsShowBattaleTip = true;
			// the record of this fight, not one an earlier fight of the process left
			Game.PirateFirstBloodMgr.CurrPirateId = 0;
			WorldBattleTip tip = null;
			Assert.True(PumpMarch(() => (tip = WorldUIMain.Instance.TopRight.GetComponentInChildren<WorldBattleTip>()) != null));
			Assert.True(Pump(() => Game.PirateFirstBloodMgr.CurrPirateId == pirateId));
			Assert.Equal(1, Game.PirateFirstBloodMgr.winCount);
			Assert.Contains(pirateId, Game.PirateFirstBloodMgr.BloodList);

			Game.S2CFightResult = null;
			tip.ClickGoToSee();
			Assert.True(Pump(() => Game.S2CFightResult != null));
			S2CFightResult fight = Game.S2CFightResult;
			Assert.True(fight.result.result);
			Assert.Equal(10, Assert.Single(fight.attaker.member).num);
			Assert.Equal(2, fight.defender.member.Count);
			Assert.Equal(pirateId, fight.defender.prieId);
			Assert.Equal(0, fight.defender.currentHp);
			Assert.NotEmpty(fight.script);
			Assert.All(fight.script, round => Assert.NotEmpty(round.oneScript));
			// its report, opened from the world (not the PvE screen's report button): the role against the pirate, won
			BattleRecordMgr._isPveEnter = false;
			MailInfoWar report = ShowReport(OpenedMail(() => GameSendMsg.MailOpen(Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey((int)GroupEnum.BattleRecord, 0)].CurShowInfo.id)));
			Assert.Equal("Pirate scouts", report.EnemyNameLabel.text);
			Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.city_name, report.MyNameLabel.text);
			Assert.True(report.MailResultLabelV.gameObject.activeSelf);
			Assert.False(report.MailResultLabel.gameObject.activeSelf);
			UnityEngine.Object.DestroyImmediate(report.gameObject);
			Assert.True(PumpMarch(() => MyMarch() == null));
			// the loading scene the replay asked for comes, the world's objects go
			StandInPlayer.Frame();
		}, "Prefabs/WorldUI/WorldBattleTip", new[] { typeof(WorldBattleTip), typeof(TweenPosition) });
	}

	/// <summary>
	/// An attack on the first pirate base sent from the formation screen (WorldArmSendFormationUI.OnMarchGo, with the
	/// pirate given and formation 1): the screen, once the march is on its way.
	/// </summary>
	private static WorldArmSendFormationUI AttackPirateBase(int pirateId)
	{
		int[] p = WorldWarHandlers.PIRATES[0];
		WorldUnit unit = World.TransformLandToUnit(p[0], p[1]);
		WorldArmSendFormationUI send = StandInScene.CreateRoot("WorldArmSendFormationUI", 1, typeof(WorldArmSendFormationUI)).GetComponent<WorldArmSendFormationUI>();
		send.gameObject.SetActive(true);
		// the pirate's land as Init sets it (see GatherMarchArrivesGathersAndComesHomeWithResources)
		send.type = WorldMarchEnum.PVEAttack;
		send.xIndex = unit.x;
		send.yIndex = unit.y;
		send.pirateID = pirateId;
		send.SetFormationID(1);
		send.OnMarchGo();
		Assert.True(Pump(() => MyMarch() != null));
		return send;
	}

	/// <summary>
	/// The PvE screen (PveUI, as the world's PvE button opens it) lists the chapters; a chapter's
	/// button opens its stages (PveMissionUI), a stage's challenge button the formations, a
	/// formation's row its formation screen (DockFormationInfo), whose send fights the stage with
	/// the formation's warships: the stage's battle tip shows the win, its replay brings both sides
	/// and the rounds back, and the stage screen's report button opens the report of both sides and the win.
	/// </summary>
	[Fact]
	public void PveStageFoughtFromItsScreens()
	{
		Fleet();
		WithWorldWindows(() =>
		{
			WorldBattleTip tip = FightStageFromItsScreens();
			// the win's colour
			Assert.Equal(new Color(224 / 255.0f, 200 / 255.0f, 132 / 255.0f, 1), tip.ResultLabel.color);

			Game.S2CFightResult = null;
			tip.ClickGoToSee();
			Assert.True(Pump(() => Game.S2CFightResult != null));
			Assert.Equal(10, Assert.Single(Game.S2CFightResult.attaker.member).num);
			Assert.Equal(1, Game.S2CFightResult.defender.prieId);
			Assert.NotEmpty(Game.S2CFightResult.script);

			// the stage screen's report button opens the fight's report: the role against the stage's carrier, won
			MailInfoWar report = ShowReport(OpenedMail(PveMissionUI.Instance.OnClickMail));
			Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.city_name, report.MyNameLabel.text);
			Assert.Equal(ExlField_CVData.GetName(10001), report.EnemyNameLabel.text);
			Assert.True(report.MailResultLabelV.gameObject.activeSelf);
			Assert.False(report.MailResultLabel.gameObject.activeSelf);
			UnityEngine.Object.DestroyImmediate(report.gameObject);
			StandInPlayer.Frame();
		}, PveScreens());
	}

	/// <summary>
	/// A stage fought from its screens shows one battle tip, though its stage screen (PveMissionUI)
	/// is shown twice as it is first opened (WorldUIMain.AddComponentBase, then the opening).
	/// </summary>
	[Fact]
	public void PveStageFightShowsOneBattleTip()
	{
		Fleet();
		WithWorldWindows(() =>
		{
			FightStageFromItsScreens();
			Assert.Single(PveMissionUI.Instance.BattleTipParent.GetComponentsInChildren<WorldBattleTip>(true));
		}, PveScreens());
	}

	/// <summary>
	/// Fights lost (formation 1 of one warship) show the battle tip's defeat: the attack on a pirate
	/// base sent from the formation screen, and the stage fought from its screens, whose loading cover
	/// (opened as the formation screen sends) closes on the result; the stage after it stays locked,
	/// and its challenge button tells so.
	/// </summary>
	[Fact]
	public void LostFightsShowTheDefeatAndThePveCoverCloses()
	{
		Assert.True(GMCommon.Execute("addship 1 1"));
		Assert.True(GameSendMsg.C2SForMationWarShip(1, new System.Collections.Generic.List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = 1, warshipId = 1, num = 1 } }));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 1));
		WithWorldWindows(() =>
		{
			WorldArmSendFormationUI send = AttackPirateBase(7);
			Singleton<Game>.Instance.IsShowBattaleTip = true;
			WorldBattleTip tip = null;
			Assert.True(PumpMarch(() => (tip = WorldUIMain.Instance.TopRight.GetComponentInChildren<WorldBattleTip>()) != null));
			Assert.Equal("Defeat", tip.ResultLabel.text);
			UnityEngine.Object.DestroyImmediate(send.gameObject);

			tip = FightStageFromItsScreens();
			Assert.Equal("Defeat", tip.ResultLabel.text);
			Assert.NotNull(WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<PveLoading>());
			// it closes a second after the result, not at its own 15 seconds' end
			Assert.True(Frames(() => WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<PveLoading>() == null));
			PveMissionItem next = PveMissionUI.Instance.MissionTable.GetComponentsInChildren<PveMissionItem>()[1];
			next.OnClickChallengeBtn();
			ErrorBox shown = null;
			Assert.True(Pump(() => (shown = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<ErrorBox>()) != null));
			Assert.Equal("This is locked: pass the stages before it first.", shown.ErrorLab.text);
			StandInPlayer.Frame();
		}, PveScreens("Prefabs/PVE/PveLoading", new[] { typeof(PveLoading) }));
	}

	/// <summary>
	/// The PvE screens' prefabs as the asset cache would hold them (see WithWorldWindows), and the
	/// others given.
	/// </summary>
	private static object[] PveScreens(params object[] more)
	{
		object[] screens = { "Prefabs/PVE/PveList", new[] { typeof(PveChapterList), typeof(UIPlayTween) }, "Prefabs/PVE/PveRewardItem", new[] { typeof(Paypackage_info) },
			"Prefabs/ResourceMgr/CreateModelHelper", new[] { typeof(CreateModelHelper) }, "Prefabs/PVE/PveMissionUI", new[] { typeof(PveMissionUI) },
			"Prefabs/PVE/PveMissionItem", new[] { typeof(PveMissionItem) }, "Prefabs/WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) },
			"Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Prefabs/Dock/DockFormationInfo", new[] { typeof(DockFormationInfo), typeof(UIPanel) },
			"Prefabs/Dock/DockChooseACList", new[] { typeof(DockChooseACList) }, "Prefabs/WorldUI/WorldBattleTip", new[] { typeof(WorldBattleTip), typeof(TweenPosition) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(BackPanel) }, "Prefabs/Base/CVBaseStarsPrefab", new[] { typeof(UISprite) } };
		object[] all = new object[screens.Length + more.Length];
		screens.CopyTo(all, 0);
		more.CopyTo(all, screens.Length);
		return all;
	}

	/// <summary>
	/// Fights chapter 1's first stage from its screens with formation 1 (see PveStageFoughtFromItsScreens):
	/// the stage's battle tip.
	/// </summary>
	private static WorldBattleTip FightStageFromItsScreens()
	{
		// the top bar's pirate button, whose finger opening a screen hides, and the bottom bar's quest view
		StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
		StandInScene.FillReferences(WorldUIMain.Instance.BottomUI, 2);
		// the formation row's labels that it shows and hides with their holders stand in holders of their own in its prefab
		GameObject row = (GameObject)GameAssetCache.CachePrefabs["Prefabs/Dock/DockFormationlist"];
		DockFormationlist rowLabels = row.GetComponent<DockFormationlist>();
		foreach (UILabel label in new[] { rowLabels.FormationNum, rowLabels.SpeedNum, rowLabels.LoadNum })
		{
			label.transform.parent = new GameObject("Holder").transform;
			label.transform.parent.parent = row.transform;
		}
		row.SetActive(true);
		// the formation screen's grid rows (none here: the stand-in fights with the formation it keeps)
		((GameObject)GameAssetCache.CachePrefabs["Prefabs/Dock/DockFormationInfo"]).GetComponent<DockFormationInfo>().FormationShips = new DockFormationShip[0];
		// the mailbox of this role only (the game keeps it from earlier sessions)
		Game.MailMgr.MailGroupList.Clear();
		System.Collections.Generic.List<PBPVEStageInfo> before = Game.PveMgr.PVEStageInfo;
		GameObject screen = StandInScene.CreateRoot("PveUI", 1, typeof(PveUI));
		screen.SetActive(true);
		// the role's stages, which the screen asks for as it opens
		Assert.True(Pump(() => Game.PveMgr.PVEStageInfo != before));
		PveChapterList chapter = screen.GetComponent<PveUI>().Parent.GetComponentInChildren<PveChapterList>();
		Assert.Equal("Coastal Waters", chapter.ChapterName.text);
		chapter.OnClickChallengeBtn();
		PveMissionItem stage = PveMissionUI.Instance.MissionTable.GetComponentInChildren<PveMissionItem>();
		Assert.Equal("Reef Patrol", stage.SubsectionName.text);
		Assert.Equal("Challenge", stage.ChallengeLabel.text);
		stage.OnClickChallengeBtn();
		WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<DockFormationlist>(true).gameObject.SendMessage("OnClickFormation");
		DockFormationInfo formation = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<DockFormationInfo>(true);
		// the carrier cards centre on the formation's carrier a moment after they are laid out
		Assert.True(Frames(() => formation.CenterOnChild.centeredObject != null));
		formation.IfSendArmy();
		WorldBattleTip tip = null;
		Assert.True(Pump(() => (tip = PveMissionUI.Instance.BattleTipParent.GetComponentInChildren<WorldBattleTip>()) != null));
		return tip;
	}

	/// <summary>
	/// The chapter list's button of a chapter whose stages are all passed (PveChapterList, as the
	/// PvE screen lists it) takes the chapter's reward (PVEChapter's items) into the bag, once: the
	/// chapter shows it taken, and the stages asked for again keep it so.
	/// </summary>
	[Fact]
	public void ChapterRewardTakenOnceFromTheChapterList()
	{
		Fleet();
		Assert.NotNull(AttackStage(1, 1));
		Assert.NotNull(AttackStage(1, 2));
		int owned = Game.ItemsMgr.ItemOwnCount(1003);
		WithWorldWindows(() =>
		{
			System.Collections.Generic.List<PBPVEStageInfo> before = Game.PveMgr.PVEStageInfo;
			GameObject screen = StandInScene.CreateRoot("PveUI", 1, typeof(PveUI));
			screen.SetActive(true);
			Assert.True(Pump(() => Game.PveMgr.PVEStageInfo != before));
			PveChapterList chapter = screen.GetComponent<PveUI>().Parent.GetComponentInChildren<PveChapterList>();
			Assert.Equal(ChapterBtnState.RECEIVE_NOT, Game.PveMgr.GetChapterBtnState(1));
			chapter.OnClickChallengeBtn();
			Assert.True(Pump(() => Game.PveMgr.GetChapterBtnState(1) == ChapterBtnState.RECEIVE_GOT));
			Assert.Equal(owned + 1, Game.ItemsMgr.ItemOwnCount(1003));

			// asked again: nothing more; the stages listed again tell it taken
			Assert.True(GameSendMsg.C2SPVEStageReceive(Singleton<Game>.Instance.ClientRoleInfo.role_id, 1, 1, 0));
			before = Game.PveMgr.PVEStageInfo;
			Assert.True(GameSendMsg.C2SPVEStageInfos(Singleton<Game>.Instance.ClientRoleInfo.role_id));
			Assert.True(Pump(() => Game.PveMgr.PVEStageInfo != before));
			Assert.Equal(owned + 1, Game.ItemsMgr.ItemOwnCount(1003));
			Assert.Equal(ChapterBtnState.RECEIVE_GOT, Game.PveMgr.GetChapterBtnState(1));
		}, "Prefabs/PVE/PveList", new[] { typeof(PveChapterList), typeof(UIPlayTween) }, "Prefabs/PVE/PveRewardItem", new[] { typeof(Paypackage_info) },
			"Prefabs/ResourceMgr/CreateModelHelper", new[] { typeof(CreateModelHelper) });
	}

	/// <summary>
	/// The battle report (MailInfoWar, its prefab's tables) shows the report mail opened (or shared).
	/// </summary>
	private static MailInfoWar ShowReport(S2CMaillInfo opened, bool shared = false)
	{
		GameObject screen = StandInScene.CreateRoot("MailInfoWar", 1, typeof(MailInfoWar));
		MailInfoWar report = screen.GetComponent<MailInfoWar>();
		Array.ForEach(new[] { report.MailWarParents, report.MyLossParent, report.EnemyLossParent, report.BottomLossParent, report.RewardItemParents, report.SelfSkillParent, report.EnemySkillParent }, t => t.AddComponent<UITable>());
		// the row of a ship's count and loss that the loss lists are made of, which the screen takes at its start
		GameObject row = StandInScene.CreateRoot("MailInfoWarShipList", 2, typeof(MailInfoSpyOnShipInfoList));
		row.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Mail/MailInfoWarShipList"] = row;
		screen.SetActive(true);
		try
		{
			report.InitMailInfoWar(opened, shared);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Mail/MailInfoWarShipList");
		}
		return report;
	}

	/// <summary>The report mail that the replies bring (MailOpen), once the action given is done.</summary>
	private static S2CMaillInfo OpenedMail(Action open)
	{
		S2CMaillInfo opened = null;
		Game.OnMailOpen told = mail => opened = mail;
		Singleton<Game>.Instance.MailOpen += told;
		try
		{
			open();
			Assert.True(Pump(() => opened != null));
			return opened;
		}
		finally
		{
			Singleton<Game>.Instance.MailOpen -= told;
		}
	}

	/// <summary>
	/// Confirms the bookmark screen (WorldCollectEditUI.OnConfirm): its name check (UpdateForbid,
	/// a coroutine over the Forbid table) runs in the frames that follow.
	/// </summary>
	private static void ConfirmMark(WorldCollectEditUI edit)
	{
		edit.OnConfirm();
		for (int i = 0; i < 5; i++)
		{
			StandInPlayer.Frame();
		}
	}

	/// <summary>
	/// A bookmark added and then renamed through the bookmark screen (WorldCollectEditUI.Init for
	/// the land, OnConfirm): the name passes the Forbid table's check and the bookmark list holds it
	/// at the land's view point, a favourite; a name with a forbidden word, confirmed first, is not sent.
	/// </summary>
	[Fact]
	public void BookmarkAddedAndEditedThroughItsScreen()
	{
		WithWorldWindows(() =>
		{
			// the list as the bookmark screen asks for it when it opens
			Assert.True(GameSendMsg.C2SBookMarkInfo());
			Assert.True(Pump(() => Game.BookMarkMgr.hasInit && Game.BookMarkMgr.bookMarkInfoList.Count == 0));
			WorldCollectEditUI edit = StandInScene.CreateRoot("WorldCollectEditUI", 1, typeof(WorldCollectEditUI)).GetComponent<WorldCollectEditUI>();
			edit.gameObject.SetActive(true);
			WorldUnit unit = World.TransformLandToUnit(MyCity().x, MyCity().y);
			WorldUnit view = World.TransformUnitToViewUnit(unit.x, unit.y);
			// a name with a forbidden word is not sent; the screen stays for another
			edit.Init(unit.x, unit.y, "GM home");
			ConfirmMark(edit);
			edit.Init(unit.x, unit.y, "home");
			ConfirmMark(edit);
			Assert.True(Pump(() => Game.BookMarkMgr.bookMarkInfoList.Count == 1));
			S2CBookMarkInfo home = Game.BookMarkMgr.bookMarkInfoList[0];
			Assert.Equal("home", home.name);
			Assert.Equal(view.x, home.point.x);
			Assert.Equal(view.y, home.point.y);
			// the screen's first type, which the little map (WorldLittleDiTuUI) shows as a favourite: 1
			Assert.Equal(1, home.type);

			edit.Init(unit.x, unit.y, "harbour", home.id);
			ConfirmMark(edit);
			Assert.True(Pump(() => Game.BookMarkMgr.bookMarkInfoList[0].name != "home"));
			Assert.Equal("harbour", Assert.Single(Game.BookMarkMgr.bookMarkInfoList).name);
			UnityEngine.Object.DestroyImmediate(edit.gameObject);
		}, "Prefabs/UpdateForbid/UpdateForbid", new[] { typeof(UpdateForbid) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(BackPanel) });
	}

	/// <summary>
	/// A bookmark's edit button on its row of the list (WorldCollectItemUI.OnEdit) opens the bookmark screen at
	/// its point: renamed there, the bookmark keeps its point and its type (a hostile one, 3).
	/// </summary>
	[Fact]
	public void BookmarkEditedFromItsRowKeepsItsPoint()
	{
		WithWorldWindows(() =>
		{
			Assert.True(GameSendMsg.C2SBookMarkInfo());
			Assert.True(Pump(() => Game.BookMarkMgr.hasInit && Game.BookMarkMgr.bookMarkInfoList.Count == 0));
			WorldUnit unit = World.TransformLandToUnit(MyCity().x, MyCity().y);
			WorldUnit view = World.TransformUnitToViewUnit(unit.x, unit.y);
			Assert.True(GameSendMsg.C2SBookMarkAdd("home", 3, view.x, view.y));
			Assert.True(Pump(() => Game.BookMarkMgr.bookMarkInfoList.Count == 1));
			GameObject row = StandInScene.CreateRoot("WorldCollectItemUI", 1, typeof(WorldCollectItemUI));
			row.SetActive(true);
			row.GetComponent<WorldCollectItemUI>().Init(Game.BookMarkMgr.bookMarkInfoList[0]);
			row.GetComponent<WorldCollectItemUI>().OnEdit();
			WorldCollectEditUI edit = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<WorldCollectEditUI>();
			edit.Name.text = "harbour";
			ConfirmMark(edit);
			Assert.True(Pump(() => Game.BookMarkMgr.bookMarkInfoList[0].name == "harbour"));
			Assert.Equal(view.x, Game.BookMarkMgr.bookMarkInfoList[0].point.x);
			Assert.Equal(view.y, Game.BookMarkMgr.bookMarkInfoList[0].point.y);
			Assert.Equal(3, Game.BookMarkMgr.bookMarkInfoList[0].type);
			UnityEngine.Object.DestroyImmediate(row);
		}, "Prefabs/WorldUI/WorldCollectEditUI", new[] { typeof(WorldCollectEditUI) }, "Prefabs/UpdateForbid/UpdateForbid", new[] { typeof(UpdateForbid) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(BackPanel) });
	}

	/// <summary>
	/// A bookmark (kept at its land's view point, as the bookmark screen sends it) shows on the little
	/// map (WorldUIMain's OnLittleDiTu) at that land: its mark holds the land's map unit, where a tap on it goes.
	/// </summary>
	[Fact]
	public void BookmarkShownOnTheLittleMapAtItsLand()
	{
		WithWorldWindows(() =>
		{
			WorldUnit unit = World.TransformLandToUnit(MyCity().x + 3, MyCity().y + 4);
			WorldUnit view = World.TransformUnitToViewUnit(unit.x, unit.y);
			Assert.True(GameSendMsg.C2SBookMarkAdd("harbour", 1, view.x, view.y));
			Assert.True(Pump(() => Game.BookMarkMgr.bookMarkInfoList != null && Game.BookMarkMgr.bookMarkInfoList.Exists(b => b.name == "harbour")));
			WorldUIMain.Instance.gameObject.SendMessage("OnLittleDiTu");
			WorldLittleData mark = null;
			Assert.True(Frames(() => (mark = Array.Find(WorldUIMain.Instance.GetComponentsInChildren<WorldLittleData>(), m => m.name == "harbour")) != null));
			Assert.Equal(unit.x, mark.point.x);
			Assert.Equal(unit.y, mark.point.y);
		}, "Prefabs/WorldUI/WorldLittleDiTuUI", new[] { typeof(WorldLittleDiTuUI) },
			"Prefabs/WorldUI/WorldLittleDiTuMarkSpriteUI", new[] { typeof(WorldLittleData), typeof(UIButtonMessage), typeof(UISprite) });
	}

	/// <summary>
	/// An alliance's leader signs it up from the league's screen (LeagueMatchPanel.Init, as the world
	/// opens it): it asks for the battle times and the alliances that may sign up, and shows the
	/// sign-up screen (BattleSignUpPanel), which shows the day's times once the day is picked; a time
	/// picked and the sign-up button (SignUpBtnClick) sign the alliance up for it; the confirm button
	/// (OnConfirmedBtnClick) confirms the leader as a member who fights then; the cancel button
	/// (OnCancelBtnClick) with the message box's OK cancels the sign-up.
	/// </summary>
	[Fact]
	public void AllianceSignsUpToTheLeagueFromTheSignUpScreen()
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("League Fleet", "LF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "League Fleet"));
		// the members (the role's rank in them), as the alliance screen lists them
		Assert.True(GameSendMsg.C2SGetAlliacnePartList(SocialHandlers.PART_MEMBERS));
		Assert.True(Pump(() => Game.AlliancesMgr.SelfRank == SocialHandlers.LEADER_RANK));
		WithWorldWindows(() =>
		{
			// the sign-up screen's prefab, with its time row's
			GameObject times = StandInScene.CreateRoot("TimeCompetitionInfo", 2, typeof(TimeCompetitionInfo));
			((GameObject)GameAssetCache.CachePrefabs["Prefabs/LeagueMatch/BattleSignUpPanel"]).GetComponent<BattleSignUpPanel>().TimeCompetitionPre = times;
			GameObject screen = StandInScene.CreateRoot("LeagueMatchPanel", 1, typeof(LeagueMatchPanel));
			screen.SetActive(true);
			try
			{
				screen.GetComponent<LeagueMatchPanel>().Init();
				BattleSignUpPanel panel = null;
				Assert.True(Pump(() => Game.LeagueMatchMgr.GetCanSignList() != null && (panel = screen.GetComponentInChildren<BattleSignUpPanel>()) != null));
				Assert.True(Game.LeagueMatchMgr.CanSignUpForRank());
				Assert.True(Game.LeagueMatchMgr.GetSignLimit());
				LeagueMatchDayItem day = panel.TypeBtnGrid.GetComponentInChildren<LeagueMatchDayItem>();
				day.OnClickList();
				TimeCompetitionInfo time = panel.TimeCompetitionTable.GetComponentInChildren<TimeCompetitionInfo>();
				time.gameObject.SendMessage("OnClick");
				Assert.Same(time.bean, panel.lastBean);
				Assert.True(panel.SignUpBtn.isEnabled);
				panel.SignUpBtnClick();
				Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 1));
				Assert.Equal(time.bean.GetId(), Game.LeagueMatchMgr.GetSignUpTimeComBean()[0].GetId());

				// the leader confirms that he fights at that time (the screen's confirm button);
				// the confirmed members the screen asks for list him
				TimeCompetitionBean signed = Game.LeagueMatchMgr.GetSignUpTimeComBean()[0];
				panel.SelectTimeCom(time, signed);
				panel.OnConfirmedBtnClick();
				Assert.True(Pump(() => signed.GetConfirmedMembers() != null && signed.GetConfirmedMembers().Count == 1));
				signed.GetConfirmedMembers().Clear();
				Assert.True(GameSendMsg.C2SBattleConfirmMembers(signed.GetId()));
				Assert.True(Pump(() => signed.GetConfirmedMembers().Count == 1));
				Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.role_id, signed.GetConfirmedMembers()[0].member.memberId);

				panel.OnCancelBtnClick();
				WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>(true).gameObject.SendMessage("OnClickOK");
				Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 0));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(times);
				UnityEngine.Object.DestroyImmediate(screen);
			}
		}, "Prefabs/LeagueMatch/LeagueMatchDayItem", new[] { typeof(LeagueMatchDayItem) }, "Prefabs/LeagueMatch/BattleSignUpPanel", new[] { typeof(BattleSignUpPanel) },
			"Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The league's ranking screen (RankingPromotionPanel.Init, as the league screen opens it) asks
	/// for the ranking and lists the alliances signed up: the role's, first, with its tag and the
	/// points of its wins; its header names how many alliances go through (BattleConfig 14).
	/// </summary>
	[Fact]
	public void LeagueRankingScreenListsTheAlliancesSignedUp()
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("League Fleet", "LF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "League Fleet"));
		Assert.True(GameSendMsg.C2SGetBattleTimes());
		Assert.True(GameSendMsg.C2SBattleSignUp(WorldWarHandlers.LEAGUE_TIMES[0]));
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 1));
		WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("RankingPromotionPanel", 2, typeof(RankingPromotionPanel));
			screen.SetActive(true);
			RankingPromotionPanel panel = screen.GetComponent<RankingPromotionPanel>();
			try
			{
				panel.Init();
				CrossScoreItem first = panel.ScoreParent.GetComponentsInChildren<CrossScoreItem>(true)[0];
				Assert.True(Pump(() => first.Dec2.text.StartsWith("(LF)League Fleet")));
				Assert.Equal("0", first.Dec3.text);
				Assert.Contains("16", panel.Label1.text);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
			}
		}, "Prefabs/CrossServer/CrossScoreItem", new[] { typeof(CrossScoreItem) });
	}

	/// <summary>
	/// The league's rules window (LeagueMatchDesPanel, the league screen's tip button opens it):
	/// its buildings page (OnBuildingIntroduceClick) describes each league building, with the
	/// percentages of BattleConfig rows 2 and 3 (hundredths of a percent) in the descriptions; its
	/// rewards page (OnRewardNoteClick) lists the BattleReward rows by type, each point range with
	/// its reward items.
	/// </summary>
	[Fact]
	public void LeagueRulesShowTheBuildingsPercentages()
	{
		WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("LeagueMatchDesPanel", 2, typeof(LeagueMatchDesPanel));
			LeagueMatchDesPanel rules = screen.GetComponent<LeagueMatchDesPanel>();
			// the page buttons and contents, and the tables' anchors, as its prefab holds them
			rules.PageBtnArray = new GameObject[0];
			rules.ContentObjArray = new GameObject[0];
			foreach (UITable table in new[] { rules.BuildingDesTable, rules.RewardNoteTable, rules.OtherRuelTable })
			{
				table.gameObject.AddComponent<UIAnchor>();
			}
			// a reward group's row, as its prefab holds it: a table with the range's title and three reward slots
			GameObject row = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/LeagueMatch/LeagueRewardGroupInfo"]).GetComponent<LeagueRewardGroupInfo>().RewardBgSpr;
			row.AddComponent<UITable>();
			new GameObject("Range").AddComponent<UILabel>().transform.SetParent(row.transform, false);
			for (int i = 0; i < 3; i++)
			{
				GameObject slot = StandInScene.CreateRoot("Reward", 1, typeof(RewardItemInfo));
				slot.transform.SetParent(row.transform, false);
				slot.SetActive(true);
			}
			screen.SetActive(true);
			try
			{
				rules.OnBuildingIntroduceClick();
				LeagueBuildingInfo[] buildings = rules.BuildingDesTable.GetComponentsInChildren<LeagueBuildingInfo>();
				Assert.Equal("The alliance that holds it attacks 10% harder and defends 5% better.", buildings[0].DesLabel.text);
				Assert.Equal("The alliance that holds it gets 20% of its wounded warships back.", buildings[1].DesLabel.text);

				rules.OnRewardNoteClick();
				LeagueRewardGroupInfo[] groups = rules.RewardNoteTable.GetComponentsInChildren<LeagueRewardGroupInfo>();
				Assert.Equal(new[] { "Alliance points in the season", "Personal points in the season", "Each member of the winning alliance", "Personal points in the match" },
					Array.ConvertAll(groups, g => g.VictoryLabel.text));
				Transform ranges = groups[0].VictoryTable.transform;
				Assert.Equal("8000+", ranges.GetChild(0).GetChild(0).GetComponent<UILabel>().text);
				Assert.Equal("4000-7999", ranges.GetChild(1).GetChild(0).GetComponent<UILabel>().text);
				Assert.Equal("X2", ranges.GetChild(0).GetComponentsInChildren<RewardItemInfo>()[0].MoreNumLabel.text);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
			}
		}, "Prefabs/LeagueMatch/LeagueBuildingInfo", new[] { typeof(LeagueBuildingInfo) },
			"Prefabs/LeagueMatch/LeagueRewardGroupInfo", new[] { typeof(LeagueRewardGroupInfo) });
	}

	/// <summary>
	/// The alliance tower's tech screen (AllianceTowerTechUI) of a new alliance's leader, its
	/// tower placed near the city and its research chosen, with the donated item in the bag, as the
	/// main scene shows it over the world's windows; taken down after.
	/// </summary>
	private static void WithTechScreen(int items, Action<AllianceTowerTechUI> test)
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("Tech Fleet", "TF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Tech Fleet"));
		Assert.True(GameSendMsg.C2SAllianceOperate(SocialHandlers.TOWER_PLACE, 0L, string.Empty, string.Empty, null, string.Empty, new PBPoint { x = MyCity().x, y = MyCity().y + 4 }));
		Assert.True(GameSendMsg.C2SAllianceTechUpdate(101));
		Assert.True(items == 0 || GMCommon.Execute("additem " + SocialHandlers.DONATE_ITEM + " " + items));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null && Game.ItemsMgr.ItemOwnCount(SocialHandlers.DONATE_ITEM) == items));
		WithWorldWindows(() =>
		{
			GameObject scene = MainScene();
			GameObject screen = StandInScene.CreateRoot("AllianceTowerTechUI", 1, typeof(AllianceTowerTechUI));
			screen.SetActive(true);
			AllianceTowerTechUI tech = screen.GetComponent<AllianceTowerTechUI>();
			try
			{
				// the screen shows the research's experience and what its level needs
				int need = (int)ExlField_SkillCVP.GetRowByIdAndLv(101, 1).GetRowField(ExlField_SkillCVP.NeedCVPEXP);
				Assert.True(Pump(() => tech.TechExpLabel.text == "0/" + need));
				test(tech);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/Alliance/AllianceTowerTechRecordList", new[] { typeof(UILabel) }, "Prefabs/Alliance/AllianceTowerDoanteRankUI", new[] { typeof(AllianceTowerDoanteRankUI) },
			"Prefabs/TipBox/ErrorTipMild", new[] { typeof(ErrorBox), typeof(TweenScale), typeof(UIPanel) });
	}

	/// <summary>
	/// A member donates from the tech screen (its donate button): the march goes to the tower,
	/// where the items become the research's experience, the member's donation and loyalty, its
	/// record on the screen, its place in the donation rank (the screen's rank button); the
	/// donations given are back only after their time.
	/// </summary>
	[Fact]
	public void DonationMarchGivesTheAlliancesScienceItsItems()
	{
		int given = 3;
		long role = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		WithTechScreen(given, tech =>
		{
			tech.OnClickDonateBtn();
			Assert.True(Pump(() => MyMarch() != null));
			Assert.Equal((int)WorldMarchEnum.Donate, MyMarch().marchType);
			Assert.True(PumpMarch(() => Game.AlliancesMgr.SelfDonate.donateNum == given && Game.AlliancesMgr.DonateRecordList.Count == 1));
			Assert.Equal(given, Game.AlliancesMgr.TechInfo.scienceInfo.scienceExp);
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(SocialHandlers.DONATE_ITEM));
			Assert.Equal(given, Singleton<Game>.Instance.ClientRoleInfo.loyalty);
			// the ones given are not back yet
			Assert.True(Game.AlliancesMgr.GetCanDonateNum() <= int.Parse(ExlField_GameConfig.GetArg1(SocialHandlers.CONFIG_DONATIONS)) - given);

			tech.OnClickRecordRank();
			Assert.True(Pump(() => Game.AlliancesMgr.DonateRankList != null && Game.AlliancesMgr.DonateRankList.Count == 1));
			Assert.Equal(role, Game.AlliancesMgr.DonateRankList[0].role_id);
			Assert.Equal(given, Game.AlliancesMgr.DonateRankList[0].value);
		});
	}

	/// <summary>A member with nothing to donate is told so (the Cue text of -127025), and no march goes.</summary>
	[Fact]
	public void DonatingWithNothingToGiveShowsTheRefusal()
	{
		WithTechScreen(0, tech =>
		{
			tech.OnClickDonateBtn();
			// the tip shows under the world's UI camera
			ErrorBox shown = null;
			Assert.True(Pump(() => (shown = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<ErrorBox>()) != null));
			Assert.Equal(ExlField_Cue.GetMessageById(-127025), shown.ErrorLab.text);
			Assert.Null(MyMarch());
		});
	}

	/// <summary>
	/// The pirate energy comes at entry, full (GameConfig 153's Arg1). A pirate base's map popup (PirateUI.InitPirate with the
	/// base's land and the level the map keeps for it) shows the energy against its PirateData row's Physique; its attack
	/// button (OnAttack) opens the formation screen, whose send takes the Physique of the energy; the popup's energy button
	/// (ClickAddEnergy) opens the energy window (PirateEnergyUI), and with its energy item held, the item's button
	/// (ItemInfo.GetItem) uses it: the window shows the energy its Item row's Arg1 gives back.
	/// </summary>
	[Fact]
	public void PirateAttackedFromItsPopupTakesItsEnergyRefilledFromItsWindow()
	{
		int most = int.Parse(ExlField_GameConfig.GetArg1(WorldWarHandlers.CONFIG_ENERGY)), item = WorldWarHandlers.ENERGY_ITEM;
		Assert.True(Pump(() => Game.PirateMgr.AttackEnergy == most));
		Fleet();
		Assert.True(GMCommon.Execute("additem " + item + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) == 1));
		int[] p = WorldWarHandlers.PIRATES[0];
		WithWorldWindows(() =>
		{
			GameObject scene = MainScene();
			try
			{
				// the base's land of the map, and the level and kind the map keeps for it (level 1, the first kind) as its search saves them
				WorldUnit unit = World.TransformLandToUnit(p[0], p[1]);
				WorldLandData land = World.Instance.GetWorldLandData(unit.x, unit.y);
				// a pirate land (type 11, as WorldLandObj.OnClick opens this popup for)
				Assert.Equal(11, World.GetTransformLandType(land.Data.landType));
				Game.PirateMgr.SavePirateInfo(land.xIndex, land.yIndex, 1, 0, false);
				// and a legion's for a base whose coordinates join to the same digits (x's last digit moved to the front of y)
				Game.PirateMgr.SavePirateInfo(land.xIndex / 10, int.Parse(land.xIndex % 10 + "" + land.yIndex), 1, 1, false);
				PirateUI pirate = StandInScene.CreateRoot("PirateUI", 1, typeof(PirateUI)).GetComponent<PirateUI>();
				// the drops' slots, as its prefab holds them (none here)
				pirate.GetDetail = new PirateGetDetail[0];
				pirate.gameObject.SetActive(true);
				pirate.InitPirate(land);
				int cost = (int)ExlField_PirateData.FindInfoLine(0, 1).GetRowField(ExlField_PirateData.Physique);
				Assert.Equal(most + "/" + cost, pirate.EnergyLabel.text);
				pirate.OnAttack();
				WorldArmSendFormationUI send = WorldUIMain.Instance.GetComponentInChildren<WorldArmSendFormationUI>(true);
				send.SetFormationID(1);
				send.OnMarchGo();
				Assert.True(Pump(() => MyMarch() != null && Game.PirateMgr.AttackEnergy == most - cost));
				Assert.Equal((int)WorldMarchEnum.PVEAttack, MyMarch().marchType);
				Assert.Equal(p[0], MyMarch().target.x);
				pirate.ClickAddEnergy();
				UnityEngine.Object.DestroyImmediate(pirate.gameObject);
				PirateEnergyUI window = WorldUIMain.Instance.GetComponentInChildren<PirateEnergyUI>();
				Assert.Equal((most - cost) + "/" + most, window.EnergyNum.text);
				window.ItemList.GetItem();
				Assert.True(Pump(() => window.EnergyNum.text == (most - cost + (int)ExlDataMgr.Item.GetRowById(item).GetRowField(ExlField_Item.Arg1)) + "/" + most));
				Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(item));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/Pirate/PirateEnergyUI", new[] { typeof(PirateEnergyUI) }, "Prefabs/WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) },
			"Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The dock's alert window (DockAlertLayOut, as the dock's alert button opens it): its buttons switch "all ships sortie"
	/// and the auto defence on, each toggle redrawn from the server's answer; the next entry brings both back.
	/// </summary>
	[Fact]
	public void DockAlertSwitchesAreKeptAndBackAtEntry()
	{
		Beside("device-world-alert", () =>
		{
			GameObject layout = StandInScene.CreateRoot("DockAlertLayOut", 2, typeof(DockAlertLayOut));
			DockAlertLayOut alert = layout.GetComponent<DockAlertLayOut>();
			layout.SetActive(true);
			Assert.False(alert.toggle1.value);
			alert.ClickBtn1();
			Assert.True(Pump(() => alert.toggle1.value));
			alert.ClickBtn2();
			Assert.True(Pump(() => alert.toggle2.value));
			UnityEngine.Object.DestroyImmediate(layout);
		});
		Game.DockMgr.InitGoAllOut(0);
		Game.DockMgr.InitAutoDefence(0);
		Beside("device-world-alert", () =>
		{
			Assert.True(Game.DockMgr.GetGoAllOut());
			Assert.True(Game.DockMgr.GetAutoDrfence());
		});
	}

	/// <summary>
	/// A search preset saved from its edit window (PirateFindEditUI.Close, resource mode, the type and level its pickers
	/// chose: the level 2 resource point) is kept for the slot and comes back at the next entry; the slot's go button
	/// (PirateFindItem.GoToFindRes) moves the map to the nearest matching resource point. A slot's wanted pirate, saved the
	/// same way in pirate mode, comes back with the after-enter-game answer.
	/// </summary>
	[Fact]
	public void SearchPresetsAreKeptAndFindTheNearestPoint()
	{
		int[] r = WorldWarHandlers.RESOURCES[1];
		WithWorldWindows(() =>
		{
			GameObject scene = MainScene();
			WorldUIMain.Instance.isInWorld = true;
			try
			{
				Game.PirateMgr.IsPirate = false;
				GameObject edit = StandInScene.CreateRoot("PirateFindEditUI", 1, typeof(PirateFindEditUI));
				foreach (object[] field in new[] { new object[] { "FormationID", 1 }, new object[] { "_resType", WorldWarHandlers.TYPE_RESOURCE }, new object[] { "_resLV", r[2] } })
				{
					typeof(PirateFindEditUI).GetField((string)field[0], System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(edit.GetComponent<PirateFindEditUI>(), field[1]);
				}
				edit.GetComponent<PirateFindEditUI>().Close();
				Assert.True(Pump(() => Game.PirateMgr.GetResDataByPos(1) != null && Game.PirateMgr.GetResDataByPos(1).level == r[2]));

				PirateFindItem slot = StandInScene.CreateRoot("PirateFindItem", 1, typeof(PirateFindItem)).GetComponent<PirateFindItem>();
				slot.GoToFindRes();
				WorldUnit unit = World.TransformLandToUnit(r[0], r[1]);
				Assert.True(Pump(() => World.Instance.GetCurrentUnitX() == unit.x && World.Instance.GetCurrentUnitY() == unit.y));
				UnityEngine.Object.DestroyImmediate(slot.gameObject);
			}
			finally
			{
				Game.PirateMgr.IsPirate = true;
				UnityEngine.Object.DestroyImmediate(scene);
			}
		});
		Assert.True(GameSendMsg.C2SPirateWantedUpdate(1, 2));
		Assert.True(Pump(() => Game.PirateMgr.GetPirateIdByKey(1) == 2));
		Game.PirateMgr.InitWantedPirateAll(new PBIntMap());
		Game.PirateMgr.InitSeekResInfo(new S2CSeekResInfos());
		Beside("device-world-test", () =>
		{
			Assert.Equal(2, Game.PirateMgr.GetPirateIdByKey(1));
			Assert.True(Pump(() => Game.PirateMgr.GetResDataByPos(1) != null && Game.PirateMgr.GetResDataByPos(1).level == r[2]));
		});
		// the presets are the client's for the process: none left for the tests after
		Game.PirateMgr.InitWantedPirateAll(new PBIntMap());
		Game.PirateMgr.InitSeekResInfo(new S2CSeekResInfos());
	}

	/// <summary>
	/// A flag chosen for the own march (WorldMyMarchSelectItem.OnClick, a MarchIcon row of the march popup's picker) is set
	/// on the march, whose change comes back to the march list.
	/// </summary>
	[Fact]
	public void AMarchsFlagChosenIsSetOnIt()
	{
		PBMarchInfo march = FarMarch();
		GameObject popup = new GameObject("WorldResInfo"), grid = new GameObject("Grid"), view = new GameObject("View");
		view.transform.SetParent(popup.transform, false);
		grid.transform.SetParent(view.transform, false);
		WorldMyMarchSelectItem flag = StandInScene.CreateRoot("WorldMyMarchSelectItem", 1, typeof(WorldMyMarchSelectItem), typeof(UIToggle)).GetComponent<WorldMyMarchSelectItem>();
		flag.transform.SetParent(grid.transform, false);
		flag.Init(ExlDataMgr.MarchIcon.GetRowById(3), march);
		flag.OnClick();
		Assert.True(Pump(() => MyMarch().icon == "3"));
		UnityEngine.Object.DestroyImmediate(popup);
	}

	/// <summary>
	/// The share button of a resource point's popup (WorldResInfo.OnShare2, as a tap on the land shows it) shares the
	/// point: a line on the world chat names the point, its level and where it is (the view units the popup shows).
	/// </summary>
	[Fact]
	public void APointSharedIsPostedOnTheWorldChat()
	{
		int[] r = WorldWarHandlers.RESOURCES[0];
		WithWorldWindows(() =>
		{
			WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
			popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => Land(r[0], r[1]) != null && Land(r[0], r[1]).res != null));
			World.Instance.OnClick(Land(r[0], r[1]));
			World.Instance.GetWorldResInfoUI().OnShare2();
			WorldUnit view = World.TransformLandToViewUnit(r[0], r[1]);
			string line = ExlField_WorldBuilding.GetBuildingNameByType(WorldWarHandlers.TYPE_RESOURCE) + " " + ExlDataMgr.GetText(WorldWarHandlers.TEXT_LEVEL) + r[2] + " (" + view.x + "," + view.y + ")";
			Assert.True(Pump(() => Game.ChatMgr.KingdomChatList.Exists(m => m.content == line)));
		}, "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) });
	}

	/// <summary>
	/// The arm tower unlocked (as the city's arm tower does while its role data 124 is 0) opens, full of energy
	/// (ArmTowerMgr). Its screen (ArmTowerUI), opened on a count whose point is overdue, asks for the energy and shows it
	/// as the server counts it.
	/// </summary>
	[Fact]
	public void TheArmTowerUnlocksFullOfEnergy()
	{
		int most = WorldWarHandlers.ARM_TOWER_ENERGY;
		Assert.Equal(0, Singleton<Game>.Instance.RoleData[WorldWarHandlers.ARM_TOWER_DATA]);
		Assert.True(GameSendMsg.C2SUnlockArmTower());
		Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[WorldWarHandlers.ARM_TOWER_DATA] != 0));
		Assert.True(Pump(() => Game.ArmTowerMgr.GetAllEnergy() == most && Game.ArmTowerMgr.GetEnergy() == most));
		Game.ArmTowerMgr.RefreshTowerEnergy(0, most, 0);
		GameObject screen = StandInScene.CreateRoot("ArmTowerUI", 1, typeof(ArmTowerUI));
		screen.SetActive(true);
		ArmTowerUI tower = screen.GetComponent<ArmTowerUI>();
		Assert.True(Pump(() => tower.EnergyNum.text.EndsWith(most + "/" + most)));
		UnityEngine.Object.DestroyImmediate(screen);
	}

	/// <summary>
	/// Resource help to a member of the alliance, from its role screen (RoleOtherAttrbute.OnClickResHelp): the help window
	/// (TrafficResouHelp) shows the way's time to the member's city (C2S_RSSHELP_TIME) and takes up to the capacity the
	/// helper's trade dock gives (its DockArtiUP level's boost); its send button (ClickHelpBtn, oil chosen on its slider)
	/// sends the help march, which takes the oil, goes to the city, gives it to that role and comes home empty.
	/// </summary>
	[Fact]
	public void ResourceHelpMarchGivesTheOtherRoleItsResources()
	{
		long theirs = 0, oil = 0;
		WithResourceHelpWindow(() => theirs = Singleton<Game>.Instance.ClientRoleInfo.oil, help =>
		{
			oil = Singleton<Game>.Instance.ClientRoleInfo.oil;
			help.StoneSlider.value = 100f / Game.LocalResMgr.GetLocalStone();
			help.SelectStoneSlider();
			Assert.Equal("100", help.SelectStoneNum.text);
			help.gameObject.SendMessage("ClickHelpBtn");
			Assert.True(Pump(() => MyMarch() != null));
			Assert.Equal((int)WorldMarchEnum.ResourceHelp, MyMarch().marchType);
			Assert.Equal(oil - 100, Singleton<Game>.Instance.ClientRoleInfo.oil);
			Assert.True(PumpMarch(() => MyMarch() == null));
		});
		Assert.Equal(oil - 100, Singleton<Game>.Instance.ClientRoleInfo.oil);
		Beside("device-world-helped", () => Assert.True(Singleton<Game>.Instance.ClientRoleInfo.oil >= theirs + 100));
	}

	/// <summary>
	/// The resource help window (TrafficResouHelp) with uranium and then electricity filling the load, and oil (its
	/// stone slider) pulled to the whole stock: the others give way, and the oil taken stays the stock, so the march sets out.
	/// </summary>
	[Fact]
	public void ResourceHelpTakesNoMoreOilThanTheStock()
	{
		WithResourceHelpWindow(() => { }, help =>
		{
			help.SilverSlider.value = 1f;
			help.SelectSilverSlider();
			help.WoodSlider.value = 0.1f;
			help.SelectWoodSlider();
			help.StoneSlider.value = 1f;
			help.SelectStoneSlider();
			help.gameObject.SendMessage("ClickHelpBtn");
			Assert.True(Pump(() => MyMarch() != null));
			Assert.Equal(0, Singleton<Game>.Instance.ClientRoleInfo.oil);
			Assert.True(PumpMarch(() => MyMarch() == null));
		});
	}

	/// <summary>
	/// The resource help tests' setting: an alliance that the role beside (device-world-helped) joins, after joined has
	/// run there, and the helper's trade dock built for gold on an empty land as the build screen does; then the help
	/// window to that member, opened from its role screen with its way's time shown, is handed to send.
	/// </summary>
	private void WithResourceHelpWindow(Action joined, Action<TrafficResouHelp> send)
	{
		long helped = 0;
		Assert.True(GameSendMsg.C2SCreatAlliance("Aid Fleet", "AF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Aid Fleet"));
		long alliance = Game.AlliancesMgr.AllianceInfo.id;
		Beside("device-world-helped", () =>
		{
			helped = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			joined();
			Assert.True(GameSendMsg.C2SAllianceJoin(alliance));
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
		});
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { land_id = 3, build_id = (int)BuildingType.ArtiDock, opt_type = 1 }));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.members.Exists(m => m.role_id == helped) && Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)MachineType.HelpAllianceArrCap) > 0));
		WithWorldWindows(() =>
		{
			GameObject scene = MainScene();
			try
			{
				RoleOtherAttrbute member = StandInScene.CreateRoot("RoleOtherAttrbute", 1, typeof(RoleOtherAttrbute)).GetComponent<RoleOtherAttrbute>();
				member.gameObject.SetActive(true);
				member.InitOtherAttrbute(helped);
				member.OnClickResHelp();
				UnityEngine.Object.DestroyImmediate(member.gameObject);
				TrafficResouHelp help = WorldUIMain.Instance.GetComponentInChildren<TrafficResouHelp>();
				Assert.True(Pump(() => help.TimeLab.text.Length > 0));
				send(help);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/DockArti/TrafficResouHelp", new[] { typeof(TrafficResouHelp) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// A reinforcement of ten warships staying in another role's city (sent as WorldSupportArmyUI.ClickAddOK sends it)
	/// fights in its defence beside the city's ten on alert when a third role attacks the city from the formation screen
	/// (WorldUIMain.OnWorldAttack, WorldArmSendFormationUI.OnMarchGo): the attacker's ten sink four of the twenty and are
	/// sunk; the reinforcement, half the side, loses two, and its march in its role's march list holds eight and stays.
	/// Its two go to the dock's repair (its ten are out of its barracks while away), and its role gets the battle report as the defending side's
	/// helper: the report screen's own ships (MailInfoWar's list) are the side's twenty, four sunk.
	/// </summary>
	[Fact]
	public void AReinforcementLosesItsShareOfTheShipsSunkDefendingTheCity()
	{
		PBPoint city = null;
		long defended = 0;
		Beside("device-world-defended", () =>
		{
			Fleet();
			city = MyCity();
			defended = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		});
		WorldUnit at = World.TransformLandToUnit(city.x, city.y);
		S2CTroop wounded = Wounded();
		// a new role's: the ten its barracks hold, sent
		Beside("device-world-reinforcer", () =>
		{
			Assert.True(GMCommon.Execute("addship 1 10"));
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 10));
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.Reinforce, at.x, at.y, defended, 0, 0, 0, new System.Collections.Generic.List<PBArg3> { new PBArg3 { arg1 = 1, arg2 = 1, arg3 = 10 } }));
			Assert.True(PumpMarch(() => MyMarch() != null && MyMarch().state == WorldWarHandlers.MARCH_DEFEND));
			int reinforcement = MyMarch().marchId;
			Beside("device-world-besieger", () =>
			{
				Fleet();
				PBArg3 fought = null;
				Game.OnS2CFightScriptID told = info => fought = info;
				Singleton<Game>.Instance.S2CFightScriptID += told;
				try
				{
					WithWorldWindows(() =>
					{
						// the top bar's pirate button, whose finger opening a screen hides
						StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
						WorldUIMain.Instance.OnWorldAttack(new PBRss { point = city, type = WorldWarHandlers.TYPE_CITY, roleId = defended }, at.x, at.y);
						WorldArmSendFormationUI send = WorldUIMain.Instance.GetComponentInChildren<WorldArmSendFormationUI>(true);
						send.SetFormationID(1);
						send.OnMarchGo();
						Assert.True(PumpMarch(() => fought != null));
					}, "Prefabs/WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) }, "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) },
						"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
				}
				finally
				{
					Singleton<Game>.Instance.S2CFightScriptID -= told;
				}
				Assert.Equal(0, fought.arg3);
			});
			S2CMaillInfo report = null;
			Game.OnMailNew reported = mail => report = mail.accessory != null && mail.accessory.fightMail != null ? mail : report;
			Singleton<Game>.Instance.MailNewEvent += reported;
			try
			{
				PBMarchInfo staying = null;
				Assert.True(Pump(() => (staying = new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).Find(m => m.marchId == reinforcement)) != null && staying.troop.Exists(t => t.value == 8)));
				Assert.Equal(WorldWarHandlers.MARCH_DEFEND, staying.state);
				// its two sunk went to the dock's repair, beside the wounded a new role has, and not again out of the barracks
				Assert.True(Pump(() => report != null && Game.HospitalMgr.GetCountByShipId(1) == FleetHandlers.FIRST_WOUNDED[0][1] + 2));
				Assert.Equal(0, Game.BarrackMgr.GetShipNumById(1));
				S2CFightHelper mine = Assert.Single(report.accessory.fightMail.defenser.helper);
				Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.role_id, mine.roleId);
				Assert.Equal(2, Assert.Single(mine.lost).value);
				WithWorldWindows(() =>
				{
					MailInfoWar screen = ShowReport(OpenedMail(() => GameSendMsg.MailOpen(report.id)));
					// the side's ships, its leader's and its helpers' (the list's holder hidden among the screen's placeholders)
					Assert.Equal("20[c20e10]-4[-]", Assert.Single(screen.MyLossParent.GetComponentsInChildren<MailInfoSpyOnShipInfoList>(true)).ShipNum.text);
					UnityEngine.Object.DestroyImmediate(screen.gameObject);
				});
			}
			finally
			{
				Singleton<Game>.Instance.MailNewEvent -= reported;
				Game.HospitalMgr.Init(wounded);
			}
		});
	}

	/// <summary>
	/// The energy boost (item 2014: its Item row's Arg2 the boost BODY_POWER_RECOVERY, Arg3 5000 ten-thousandths) used on the
	/// item window (ItemCommon's use button, ClickUseItem) makes the pirate energy come back half again as fast: once an attack
	/// on pirates takes a pirate's Physique, the time till full that the energy's screens count down (PirateMgr's, PirateUI's
	/// EnergyTime) is that many points at GameConfig 153's Arg2 over 1.5 each, as PirateMgr reckons a point.
	/// </summary>
	[Fact]
	public void TheEnergyBoostMakesThePirateEnergyComeBackFaster()
	{
		const int boostItem = 2014;
		int most = int.Parse(ExlField_GameConfig.GetArg1(WorldWarHandlers.CONFIG_ENERGY)), each = int.Parse(ExlField_GameConfig.GetArg2(WorldWarHandlers.CONFIG_ENERGY));
		Assert.True(Pump(() => Game.PirateMgr.AttackEnergy == most));
		Fleet();
		Assert.True(GameSendMsg.C2SItemBuy(boostItem));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(boostItem) == 1));
		GameObject window = StandInScene.CreateRoot("ItemCommon", 2, typeof(ItemCommon));
		window.SetActive(true);
		try
		{
			window.SendMessage("ClickUseItem", boostItem, SendMessageOptions.RequireReceiver);
			Assert.True(Pump(() => Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BODY_POWER_RECOVERY) == 5000));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(window);
		}
		ExlRow pirate = ExlField_PirateData.FindInfoLine(0, 1);
		int cost = (int)pirate.GetRowField(ExlField_PirateData.Physique);
		WorldUnit at = World.TransformLandToUnit(WorldWarHandlers.PIRATES[0][0], WorldWarHandlers.PIRATES[0][1]);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.PVEAttack, at.x, at.y, -1, -1, 1, (int)pirate.GetRowField(ExlField_PirateData.ID)));
		Assert.True(Pump(() => Game.PirateMgr.AttackEnergy == most - cost));
		Assert.InRange(Game.PirateMgr.EnergyRecoverCountDown, cost * (int)(each / 1.5f) - 30, cost * (int)(each / 1.5f));
	}

	/// <summary>
	/// The sortie order used from the dock's alert panel (DockRedLightAlert.ClickUseItem, one in the bag) turns "all ships
	/// sortie" on (DockMgr.GetGoAllOut, which the alert windows' toggles show); its Item row's Arg1 seconds passed on the
	/// stand-in's clock, the switch goes off again.
	/// </summary>
	[Fact]
	public void TheSortieOrderTurnsAllShipsSortieOnForItsTime()
	{
		Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.SORTIE_ORDER + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.SORTIE_ORDER) == 1));
		Assert.False(Game.DockMgr.GetGoAllOut());
		GameObject panel = StandInScene.CreateRoot("DockRedLightAlert", 2, typeof(DockRedLightAlert));
		try
		{
			// its Awake: the order its use button uses
			panel.SetActive(true);
			panel.GetComponent<DockRedLightAlert>().ClickUseItem();
			Assert.True(Pump(() => Game.DockMgr.GetGoAllOut()));
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.SORTIE_ORDER));
			Replies.ClockOffset = TimeSpan.FromSeconds((int)ExlDataMgr.Item.GetRowById(WorldWarHandlers.SORTIE_ORDER).GetRowField(ExlField_Item.Arg1) + 1);
			Assert.True(Pump(() => !Game.DockMgr.GetGoAllOut()));
		}
		finally
		{
			Replies.ClockOffset = TimeSpan.Zero;
			UnityEngine.Object.DestroyImmediate(panel);
		}
	}

	/// <summary>The trade dock (ArtiDock), which a rally, a join and a reinforcement need, built at once for its gold on a free land.</summary>
	private static void TradeDock()
	{
		Assert.True(GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.ArtiDock, land_id = 2, opt_type = 1 }));
		Assert.True(Pump(() => Game.CityMgr.IfUnlock(BuildingType.ArtiDock)));
	}

	/// <summary>The role founds an alliance (joins it, with the id given) and builds its trade dock.</summary>
	private static long RallyAlliance(string name, string tag, long id = 0)
	{
		Assert.True(id == 0 ? GameSendMsg.C2SCreatAlliance(name, tag, "1") : GameSendMsg.C2SAllianceJoin(id));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.tag == tag));
		TradeDock();
		return Game.AlliancesMgr.AllianceInfo.id;
	}

	/// <summary>The slots of a screen that takes ships by grid, one a formation's grid, and its OK button's label, as its prefab holds them.</summary>
	private static WorldsupportShip[] Slots(Component screen, UIButton ok)
	{
		new GameObject("Label").AddComponent<UILabel>().transform.SetParent(ok.transform, false);
		WorldsupportShip[] slots = Array.ConvertAll(new int[WorldWarHandlers.GRIDS], i => StandInScene.CreateRoot("Ship", 1, typeof(WorldsupportShip)).GetComponent<WorldsupportShip>());
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].GridID = i + 1;
			slots[i].transform.SetParent(screen.transform, false);
			slots[i].gameObject.SetActive(true);
		}
		return slots;
	}

	/// <summary>
	/// A city's land carries its role's alliance: the role's join is told to the roles on the map (its own city's land
	/// among them). The popup (WorldResInfo) of that city, tapped by a role of another alliance with its trade dock,
	/// opens the rally screen (WorldRallyUI) from its rally button (OnRally) on the city.
	/// </summary>
	[Fact]
	public void ACityRallyOpensFromItsPopup()
	{
		PBPoint city = null;
		Beside("device-rally-city", () => WithWorldWindows(() =>
		{
			city = MyCity();
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => Land(city.x, city.y) != null && Land(city.x, city.y).res != null));
			Assert.Equal(string.Empty, Land(city.x, city.y).res.allianceTag);
			Assert.True(GameSendMsg.C2SAllianceJoin(SocialHandlers.OLD_ALLIANCE_ID));
			Assert.True(Pump(() => Land(city.x, city.y).res.allianceTag == "HG"));
		}));
		Beside("device-rally-leader", () =>
		{
			RallyAlliance("Rally Fleet", "RF");
			WithWorldWindows(() =>
			{
				WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
				popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
				((GameObject)GameAssetCache.CachePrefabs["Prefabs/WorldUI/WorldRallyUI"]).GetComponent<WorldRallyUI>().raidobtns = Array.ConvertAll(new int[6], i => new GameObject("Time").AddComponent<UIRadioButton>());
				World.Instance.GotoMyPosition();
				Assert.True(Pump(() => Land(city.x, city.y) != null && Land(city.x, city.y).res != null));
				World.Instance.OnClick(Land(city.x, city.y));
				World.Instance.GetWorldResInfoUI().OnRally();
				Assert.True(Frames(() => WorldUIMain.Instance.GetComponentInChildren<WorldRallyUI>(true) != null));
			}, "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/WorldUI/WorldRallyUI", new[] { typeof(WorldRallyUI) }, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) },
				"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
		});
	}

	/// <summary>
	/// An alliance member's rally on a city waits with its formation's ships; another member opens its join screen
	/// (RallyDefendInfo, from the rally's window WarMassUI and its join button) as the alliance's war hall lists the rally:
	/// the screen's slots are the leader's formation's grids with their warships, each taking the rally's troops a grid. Its
	/// auto button fills them from the barracks, and its OK sends the join with the ships chosen.
	/// </summary>
	[Fact]
	public void ARallysJoinScreenShowsTheLeadersShipsAndTheJoinSailsWithThem()
	{
		WithHallRallyWindow(60, WorldWarHandlers.MARCH_RALLY, () =>
		{
			Assert.True(GMCommon.Execute("addship 1 10"));
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 10));
		}, (rally, window) =>
		{
			long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			window.gameObject.SendMessage("ClickReinforceBtn");
			RallyDefendInfo join = WorldUIMain.Instance.GetComponentInChildren<RallyDefendInfo>(true);
			// formation 1's grid 1 holds its ten warships of Ship 1
			WorldsupportShip grid = Array.Find(join.Ships, s => s.GridID == 1);
			Assert.Equal(1, grid.ShipId);
			Assert.Equal(WorldWarHandlers.RALLY_CAPACITY, grid.All);
			join.ClickAutoAdd();
			Assert.Equal(WorldWarHandlers.RALLY_CAPACITY, grid.Count);
			join.ClickAddOK();
			PBMarchInfo sent = null;
			Assert.True(Pump(() => (sent = new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).Find(m => m.roleId == me && m.marchType == (int)WorldMarchEnum.CityRallyJoin)) != null));
			Assert.Equal(WorldWarHandlers.RALLY_CAPACITY, Assert.Single(sent.troop, t => t.key == 1).value);
			Assert.Equal(rally.rallyId, sent.rallyId);
		});
	}

	/// <summary>
	/// A rally whose wait is over sails (state 1): its window (WarMassUI), opened by another member from the war hall,
	/// shows it arriving and offers no join, which the server refuses once the rally sails.
	/// </summary>
	[Fact]
	public void ASailingRallysWindowOffersNoJoin()
	{
		WithHallRallyWindow(1, WorldWarHandlers.MARCH_GO, () => { }, (rally, window) =>
		{
			Assert.Equal(ExlDataMgr.GetText(2838), window.TimeUnitlMarchLabel.text);
			Assert.False(window.ReinforceBtn.isEnabled);
		});
	}

	/// <summary>
	/// The rally tests' setting: a role beside (device-rally-leader) founds an alliance and rallies on another role's city
	/// (device-rally-target) with the wait given, until the rally is in the state given; another role (device-rally-member)
	/// joins the alliance, runs ready, and opens the rally's window (WarMassUI) as the alliance's war hall lists the rally,
	/// which is handed to test with the rally.
	/// </summary>
	private void WithHallRallyWindow(int wait, int state, Action ready, Action<PBMarchInfo, WarMassUI> test)
	{
		PBPoint target = null;
		Beside("device-rally-target", () => target = MyCity());
		long alliance = 0;
		Beside("device-rally-leader", () =>
		{
			alliance = RallyAlliance("Rally Fleet", "RF");
			Fleet();
			WorldUnit at = World.TransformLandToUnit(target.x, target.y);
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRally, at.x, at.y, -1, -1, 1, 0, null, wait));
			Assert.True(Pump(() => MyMarch() != null && MyMarch().state == state));
		});
		Beside("device-rally-member", () =>
		{
			RallyAlliance("Rally Fleet", "RF", alliance);
			ready();
			S2CAllianceMarches hall = null;
			Game.OnHallWarAllianceMarches listed = marches => hall = hall ?? marches;
			Singleton<Game>.Instance.HallWarAllianceMarches += listed;
			try
			{
				Assert.True(GameSendMsg.HallOfWarAllianceMarches(0));
				Assert.True(Pump(() => hall != null));
			}
			finally
			{
				Singleton<Game>.Instance.HallWarAllianceMarches -= listed;
			}
			PBMarchInfo rally = Assert.Single(hall.rally_marches);
			Assert.Equal(state, rally.state);
			WithRallyWindow(rally, hall.rally_troops, window => test(rally, window));
		});
	}

	/// <summary>
	/// The rally's window (WarMassUI, with the troops given) open in the world on the main scene, its join screen
	/// (RallyDefendInfo) with its slots as its prefab holds them: the test runs with the window.
	/// </summary>
	private static void WithRallyWindow(PBMarchInfo rally, System.Collections.Generic.List<PBIntKeyValue> troops, Action<WarMassUI> test)
	{
		WithWorldWindows(() =>
		{
			RallyDefendInfo screen = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/DockArti/RallyDefendInfo"]).GetComponent<RallyDefendInfo>();
			screen.Ships = Slots(screen, screen.OkBtn);
			// in the world, which the screens closed show
			GameObject scene = MainScene();
			WorldUIMain.Instance.isInWorld = true;
			try
			{
				WarMassUI window = (WarMassUI)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/WarMassUI");
				window.InitRallyInfo(rally, 0, troops, troops);
				test(window);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/DockArti/WarMassUI", new[] { typeof(WarMassUI) }, "Prefabs/DockArti/RallyDefendInfo", new[] { typeof(RallyDefendInfo) }, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>The rally window's join button (ClickReinforceBtn) opens the join screen (RallyDefendInfo), filled by its auto-add and sent by its OK.</summary>
	private static void JoinWithAll(WarMassUI window)
	{
		window.gameObject.SendMessage("ClickReinforceBtn");
		RallyDefendInfo join = WorldUIMain.Instance.GetComponentInChildren<RallyDefendInfo>(true);
		join.ClickAutoAdd();
		join.ClickAddOK();
	}

	/// <summary>
	/// A join sent from the rally's join screen (RallyDefendInfo, auto-filled from the barracks, which the screens count)
	/// takes its ships out of the barracks while away: a second join asking for them again (as many as the screen offered
	/// before) is refused (Cue -120023), and the join's ships come back to the barracks when it comes home.
	/// </summary>
	[Fact]
	public void AJoinsShipsLeaveTheBarracksWhileAwayAndComeBackHome()
	{
		PBPoint target = null;
		Beside("device-away-target", () => target = MyCity());
		Beside("device-away-leader", () =>
		{
			long alliance = RallyAlliance("Away Fleet", "AF");
			Fleet();
			WorldUnit at = World.TransformLandToUnit(target.x, target.y);
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRally, at.x, at.y, -1, -1, 1, 0, null, 5));
			Assert.True(Pump(() => MyMarch() != null && MyMarch().state == WorldWarHandlers.MARCH_RALLY));
			PBMarchInfo rally = MyMarch();
			Beside("device-away-member", () =>
			{
				RallyAlliance("Away Fleet", "AF", alliance);
				long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
				Func<System.Collections.Generic.List<PBMarchInfo>> joins = () => new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).FindAll(m => m.roleId == me && m.marchType == (int)WorldMarchEnum.CityRallyJoin);
				Assert.True(GMCommon.Execute("addship 1 10"));
				Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 10));
				WithRallyWindow(rally, new System.Collections.Generic.List<PBIntKeyValue>(), window =>
				{
					JoinWithAll(window);
					Assert.True(Pump(() => joins().Count == 1 && Game.BarrackMgr.GetShipNumById(1) == 10 - WorldWarHandlers.RALLY_CAPACITY));

					window.gameObject.SendMessage("ClickReinforceBtn");
					RallyDefendInfo join = WorldUIMain.Instance.GetComponentInChildren<RallyDefendInfo>(true);
					Array.Find(join.Ships, s => s.GridID == 1).SetNum(WorldWarHandlers.RALLY_CAPACITY, false);
					join.ClickAddOK();
					Assert.True(Pump(() => ErrorText() == ExlField_Cue.GetMessageById(WorldWarHandlers.TOO_FEW_SHIPS)));
					Assert.Single(joins());
					Assert.True(PumpMarch(() => joins().Count == 0));
					Assert.Equal(10, Game.BarrackMgr.GetShipNumById(1));
				});
			});
		});
	}

	/// <summary>
	/// A member's city tapped on the map (its popup, WorldResInfo) offers its support button (OnSuppotArmy): the member's
	/// defence asked for opens the alliance's army window (WorldAllianceArmyUI) on the city, its lead carrier's command
	/// counted; the window's reinforce button opens the reinforcement screen (WorldSupportArmyUI), whose slots are the grids
	/// of the member's formation on alert with their warships, each taking the city's reinforcement troops a grid.
	/// </summary>
	[Fact]
	public void AMembersCityOpensTheReinforcementScreenFromItsPopup()
	{
		PBPoint city = null;
		long alliance = 0;
		Beside("device-guard-city", () =>
		{
			alliance = RallyAlliance("Guard Fleet", "GF");
			city = MyCity();
		});
		Beside("device-guard-reinforcer", () =>
		{
			RallyAlliance("Guard Fleet", "GF", alliance);
			WithWorldWindows(() =>
			{
				WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
				popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
				WorldSupportArmyUI screen = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/WorldUI/WorldSupportArmyUI"]).GetComponent<WorldSupportArmyUI>();
				screen.Ships = Slots(screen, screen.OkBtn);
				World.Instance.GotoMyPosition();
				Assert.True(Pump(() => Land(city.x, city.y) != null && Land(city.x, city.y).res != null));
				World.Instance.OnClick(Land(city.x, city.y));
				World.Instance.GetWorldResInfoUI().OnSuppotArmy();
				WorldAllianceArmyUI army = null;
				Assert.True(Frames(() => (army = WorldUIMain.Instance.GetComponentInChildren<WorldAllianceArmyUI>(true)) != null));
				WorldUnit at = World.TransformLandToViewUnit(city.x, city.y);
				Assert.Equal("[u]X:" + at.x + " Y:" + at.y + "[/u]", army.Location.text);
				army.ClickReinForce();
				WorldsupportShip grid = Array.Find(WorldUIMain.Instance.GetComponentInChildren<WorldSupportArmyUI>(true).Ships, s => s.GridID == FleetHandlers.FIRST_SHIP_GRID);
				Assert.Equal(FleetHandlers.FIRST_GRID_SHIP, grid.ShipId);
				Assert.Equal(WorldWarHandlers.REINFORCE_CAPACITY, grid.All);
			}, "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/WorldUI/WorldAllianceArmyUI", new[] { typeof(WorldAllianceArmyUI) },
				"Prefabs/WorldUI/WorldSupportArmyUI", new[] { typeof(WorldSupportArmyUI) }, "Prefabs/TipBox/MessageBox", new[] { typeof(MessageBoxMgr) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
		});
	}

	/// <summary>
	/// The reinforcement screen (WorldSupportArmyUI, as the alliance's army window fills it) of a formation with one
	/// ship on two grids, one half taken by another member's reinforcement: its auto-fill (ClickAutoAddOK), none of that
	/// ship held, leaves both slots empty.
	/// </summary>
	[Fact]
	public void AutoFillWithoutTheShipLeavesTwoUnequalSlotsEmpty()
	{
		Assert.Equal(0, Game.BarrackMgr.GetShipNumById(3) + Game.DockMgr.GetAllPrepare(3));
		WithWorldWindows(() =>
		{
			GameObject root = StandInScene.CreateRoot("WorldSupportArmyUI", 1, typeof(WorldSupportArmyUI));
			WorldSupportArmyUI screen = root.GetComponent<WorldSupportArmyUI>();
			screen.Ships = Slots(screen, screen.OkBtn);
			root.SetActive(true);
			S2CDefendWarshipFormation formation = new S2CDefendWarshipFormation { reinforceCapacity = 20, defendWarShipFormation = new S2CWarShipFormation() };
			formation.defendWarShipFormation.ship.Add(new S2CGridWarShip { gridId = 4, warShipId = 3 });
			formation.defendWarShipFormation.ship.Add(new S2CGridWarShip { gridId = 5, warShipId = 3 });
			PBMarchInfo other = new PBMarchInfo();
			other.troop.Add(new PBIntKeyValue { key = 4, value = 10 });
			screen.InitSupportArmyUI(formation, new System.Collections.Generic.List<PBMarchInfo> { other }, "Guard", 1, 1, MyCity());
			screen.ClickAutoAddOK();
			Assert.All(screen.Ships, s => Assert.Equal(0, s.Count));
			UnityEngine.Object.DestroyImmediate(root);
		}, "Prefabs/TipBox/ErrorTipMild", new[] { typeof(ErrorBox), typeof(TweenScale), typeof(UIPanel) });
	}

	/// <summary>
	/// A carrier equipment's skill (CVEquipment 3002's EquipmentSkill 1) used from the skill window
	/// (EquipmentSkillChoosePanel.OnClickUse) of an attack on a pirate base under sail: the march carries the
	/// equipment among its skill effects (its map item's icons).
	/// </summary>
	[Fact]
	public void AnEquipmentSkillUsedOnAMarchShowsItsIconOnTheMarch()
	{
		const int pirateId = 7, SKILLED = 3002, CV = FleetHandlers.FIRST_CV_PRODUCE_ID;
		Fleet();
		Assert.True(GameSendMsg.C2SCVEquipInstall(SKILLED, CV, 1));
		Assert.True(Pump(() => Game.CVMgr.haveEquipmentSkill(CV)));
		WithWorldWindows(() =>
		{
			// the window's row of three skill entries
			GameObject row = (GameObject)GameAssetCache.CachePrefabs["Prefabs/Equipment/EquipmentSkillChooseList"];
			row.GetComponent<EquipmentSkillGroup>().Iteminfo = Array.ConvertAll(new int[3], i =>
			{
				GameObject entry = StandInScene.CreateRoot("EquipmentSkillChooseListItem", 2, typeof(EquipmentSkillChooseList));
				entry.transform.parent = row.transform;
				return entry.GetComponent<EquipmentSkillChooseList>();
			});
			AttackPirateBase(pirateId);
			EquipmentSkillChoosePanel panel = StandInScene.CreateRoot("EquipmentSkillChoosePanel", 2, typeof(EquipmentSkillChoosePanel)).GetComponent<EquipmentSkillChoosePanel>();
			try
			{
				panel.gameObject.SetActive(true);
				panel.Init(CV, MyMarch());
				StandInPlayer.Frame();
				panel.OnClickUse();
				Assert.True(Pump(() => MyMarch().skillEffects.Contains(SKILLED)));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(panel.gameObject);
			}
			Assert.True(PumpMarch(() => MyMarch() == null));
			StandInPlayer.Frame();
		}, "Prefabs/Equipment/EquipmentSkillChooseList", new[] { typeof(EquipmentSkillGroup) });
	}

	/// <summary>
	/// A rally on a city (its leader's formation of ten warships and a member's join of five) fights the city's ten on
	/// alert, sinking them and losing two: the leader's battle report is a rally's (won, branch type 66), and its row in the
	/// mailbox (MailList) tells the side's own ships lost against the enemy's. Opened from the row's click (MailOpen), the
	/// report screen (MailInfoWar) lists apart the leader's own ships lost (its bottom list): its ten, two sunk.
	/// </summary>
	[Fact]
	public void ARallysReportOpenedFromTheMailboxListsTheLeadersOwnLosses()
	{
		PBPoint target = null;
		Beside("device-report-target", () =>
		{
			Fleet();
			target = MyCity();
		});
		Beside("device-report-leader", () =>
		{
			long alliance = RallyAlliance("Report Fleet", "RP");
			Fleet();
			WorldUnit at = World.TransformLandToUnit(target.x, target.y);
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRally, at.x, at.y, -1, -1, 1, 0, null, 12));
			Assert.True(Pump(() => MyMarch() != null && MyMarch().state == WorldWarHandlers.MARCH_RALLY));
			PBMarchInfo rally = MyMarch();
			PBPoint home = MyCity();
			S2CMaillInfo report = null;
			Game.OnMailNew reported = mail => report = mail.accessory != null && mail.accessory.fightMail != null ? mail : report;
			Singleton<Game>.Instance.MailNewEvent += reported;
			S2CTroop wounded = Wounded();
			try
			{
				Beside("device-report-join", () =>
				{
					RallyAlliance("Report Fleet", "RP", alliance);
					Assert.True(GMCommon.Execute("addship 1 10"));
					Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 10));
					WorldUnit city = World.TransformLandToUnit(home.x, home.y);
					Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRallyJoin, city.x, city.y, rally.roleId, -1, 0, 0, new System.Collections.Generic.List<PBArg3> { new PBArg3 { arg1 = 1, arg2 = 1, arg3 = 5 } }, 0, rally.rallyId));
					Assert.True(PumpMarch(() => MyMarch() != null && MyMarch().state == WorldWarHandlers.MARCH_RALLY));
				});
				Assert.True(PumpMarch(() => report != null));
				Assert.Equal(SocialHandlers.REPORT_ALLIED_WON, report.branch_type);
				WithWorldWindows(() =>
				{
					// the mailbox's row, as MailUI makes it from its prefab
					GameObject made = StandInScene.CreateRoot("MailList", 2, typeof(MailList));
					made.SetActive(true);
					MailList row = made.GetComponent<MailList>();
					row.InitMailList(report, null, 1);
					Assert.Equal(string.Format(ExlDataMgr.GetText(2000256), 2, 10), row.LabDec.text);
					MailInfoWar screen = ShowReport(OpenedMail(() => made.SendMessage("OnClick")));
					// the leader's own ships (the list's holder hidden among the screen's placeholders)
					Assert.True(screen.BottomLossObj.activeSelf);
					Assert.Equal("10[c20e10]-2[-]", Assert.Single(screen.BottomLossParent.GetComponentsInChildren<MailInfoSpyOnShipInfoList>(true)).ShipNum.text);
					Array.ForEach(new[] { screen.gameObject, made }, UnityEngine.Object.DestroyImmediate);
				});
			}
			finally
			{
				Singleton<Game>.Instance.MailNewEvent -= reported;
				Game.HospitalMgr.Init(wounded);
			}
		});
	}

	/// <summary>
	/// A join sent from the rally's join screen (RallyDefendInfo, from WarMassUI) out of a city twice as far from the
	/// leader's as the rally's target is still under way when the rally sails and fights: it is not in the fight (its
	/// role gets no report of it) and turns home on arrival, its ships back in the barracks.
	/// </summary>
	[Fact]
	public void AJoinStillUnderWayWhenTheRallySailsIsNotInItsFightAndTurnsHome()
	{
		PBPoint target = null;
		Beside("device-late-target", () =>
		{
			Fleet();
			target = MyCity();
		});
		long alliance = RallyAlliance("Late Fleet", "LF");
		Fleet();
		WorldUnit at = World.TransformLandToUnit(target.x, target.y);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRally, at.x, at.y, -1, -1, 1, 0, null, 3));
		Assert.True(Pump(() => MyMarch() != null && MyMarch().state == WorldWarHandlers.MARCH_RALLY));
		PBMarchInfo rally = MyMarch();
		Beside("device-late-member", () =>
		{
			RallyAlliance("Late Fleet", "LF", alliance);
			long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			Func<System.Collections.Generic.List<PBMarchInfo>> joins = () => new System.Collections.Generic.List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).FindAll(m => m.roleId == me && m.marchType == (int)WorldMarchEnum.CityRallyJoin);
			Assert.True(GMCommon.Execute("addship 1 10"));
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 10));
			S2CMaillInfo report = null;
			Game.OnMailNew reported = mail => report = mail.accessory != null && mail.accessory.fightMail != null ? mail : report;
			Singleton<Game>.Instance.MailNewEvent += reported;
			try
			{
				WithRallyWindow(rally, new System.Collections.Generic.List<PBIntKeyValue>(), window =>
				{
					JoinWithAll(window);
					Assert.True(Pump(() => joins().Count == 1));
					Assert.True(PumpMarch(() => joins().Count == 0));
					Assert.Null(report);
					Assert.Equal(10, Game.BarrackMgr.GetShipNumById(1));
				});
			}
			finally
			{
				Singleton<Game>.Instance.MailNewEvent -= reported;
			}
		});
	}

	/// <summary>
	/// Two attacks on pirate bases sent from the formation screen (pirate 7 on the first base by formation 1, pirate 4 on the
	/// second by formation 2) fight in one tick of the stand-in (its clock moved past both arrivals): each report, opened from
	/// its mailbox row, tells its own pirate's place.
	/// </summary>
	[Fact]
	public void PirateReportsOfOneTickTellEachItsOwnPlace()
	{
		Fleet();
		Assert.True(GMCommon.Execute("addship 1 10"));
		Assert.True(GameSendMsg.C2SForMationWarShip(2, new System.Collections.Generic.List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = 1, warshipId = 1, num = 10 } }));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 20));
		System.Collections.Generic.List<S2CMaillInfo> reports = new System.Collections.Generic.List<S2CMaillInfo>();
		Game.OnMailNew reported = mail => { if (mail.accessory != null && mail.accessory.fightMail != null) reports.Add(mail); };
		Singleton<Game>.Instance.MailNewEvent += reported;
		WithWorldWindows(() =>
		{
			try
			{
				int[] pirates = { 7, 4 };
				for (int i = 0; i < 2; i++)
				{
					WorldUnit unit = World.TransformLandToUnit(WorldWarHandlers.PIRATES[i][0], WorldWarHandlers.PIRATES[i][1]);
					WorldArmSendFormationUI send = StandInScene.CreateRoot("WorldArmSendFormationUI", 1, typeof(WorldArmSendFormationUI)).GetComponent<WorldArmSendFormationUI>();
					send.gameObject.SetActive(true);
					send.type = WorldMarchEnum.PVEAttack;
					send.xIndex = unit.x;
					send.yIndex = unit.y;
					send.pirateID = pirates[i];
					send.SetFormationID(i + 1);
					send.OnMarchGo();
					Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == i + 1));
				}
				Replies.ClockOffset = TimeSpan.FromMinutes(1);
				Assert.True(PumpMarch(() => reports.Count == 2));
				string[] shown = reports.ConvertAll(r =>
				{
					GameObject made = StandInScene.CreateRoot("MailList", 2, typeof(MailList));
					made.SetActive(true);
					made.GetComponent<MailList>().InitMailList(r, null, 1);
					MailInfoWar screen = ShowReport(OpenedMail(() => made.SendMessage("OnClick")));
					string told = screen.EnemyNameLabel.text + " " + screen.EnemyPointLabel.text;
					Array.ForEach(new[] { screen.gameObject, made }, UnityEngine.Object.DestroyImmediate);
					return told;
				}).ToArray();
				Array.Sort(shown);
				Assert.Equal(new[] { "Anchorage raiders [u](X:262 Y:997)[/u]", "Pirate scouts [u](X:254 Y:1002)[/u]" }, shown);
				Assert.True(PumpMarch(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0));
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
				Singleton<Game>.Instance.MailNewEvent -= reported;
			}
		});
	}
}
