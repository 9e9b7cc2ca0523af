// The rallies, reinforcements, the wonder and its titles through the game's own screens (WorldArmSendFormationUI's
// rally, EmbassyUI and its rows, WorldResInfo's wonder popup and WorldWonderUI, RoleTitlePanelList) and reply
// handlers, against the game server stand-in's world part (stubs/GameServer/WorldWarHandlers.Rally.cs and
// .Wonder.cs): a rally on a city fought with the ships joined, a reinforcement staying in a city and sent home
// from the embassy's list, the wonder's tap, its war won by a rally and its title screen, a title granted by
// the king and one refused, the wonder's garrison losing the ships a rally sinks, the small wonder attacked from its
// popup once the alliance's waits are over. The other roles play beside (GameSession.Beside); the world's windows
// and helpers are WorldWarTests'.
using System;
using System.Collections.Generic;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class WonderTests : WorldSession
{
	public WonderTests() : base("device-wonder-test")
	{
	}

	/// <summary>The role joins the alliance that exists (SocialHandlers.OLD_ALLIANCE_ID).</summary>
	private static void JoinAlliance()
	{
		long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		Assert.True(GameSendMsg.C2SAllianceJoin(SocialHandlers.OLD_ALLIANCE_ID));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.members.Exists(m => m.role_id == me)));
	}

	/// <summary>The role's march in the client's march list (which the roles playing beside share), in the state given; null without one.</summary>
	private static PBMarchInfo March(long roleId, int state)
	{
		return new List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).Find(m => m.roleId == roleId && m.state == state);
	}

	/// <summary>Whether the role has a march in the client's march list.</summary>
	private static bool Marching(long roleId)
	{
		return new List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values).Exists(m => m.roleId == roleId);
	}

	/// <summary>The formation screen's rally (WorldArmSendFormationUI.InitRally, as WorldRallyUI opens it with the time chosen) sent with formation 1.</summary>
	private static void SendRally(PBRss target, int seconds, WorldMarchEnum type)
	{
		WorldArmSendFormationUI send = (WorldArmSendFormationUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI", 0);
		send.InitRally(target, seconds, type);
		send.SetFormationID(1);
		send.OnMarchGo();
	}

	private static readonly object[] RallyPrefabs = { "Prefabs/WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) }, "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) } };

	/// <summary>
	/// A rally on another role's city, sent from the formation screen with its time to wait, waits at the city (state 7)
	/// while an alliance member's join (five warships) marches there and waits with it; then it sails as one and fights
	/// the city: the leader's battle report shows its side with both formations' ships, and both come home.
	/// </summary>
	[Fact]
	public void ARallyOnACityFightsWithTheJoinedShips()
	{
		WorldWarTests.Fleet();
		JoinAlliance();
		PBRss target = null;
		Beside("device-rally-target", () => target = new PBRss { point = Singleton<Game>.Instance.ClientRoleInfo.point, roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id });
		S2CMaillInfo report = null;
		Game.OnMailNew reported = mail => report = mail.accessory != null && mail.accessory.fightMail != null ? mail : report;
		Singleton<Game>.Instance.MailNewEvent += reported;
		try
		{
			WorldWarTests.WithWorldWindows(() =>
			{
				SendRally(target, 12, WorldMarchEnum.CityRally);
				Assert.True(Pump(() => WorldWarTests.MyMarch() != null && WorldWarTests.MyMarch().state == WorldWarHandlers.MARCH_RALLY));
			}, RallyPrefabs);
			PBMarchInfo rally = WorldWarTests.MyMarch();
			long joiner = 0;
			PBPoint home = WorldWarTests.MyCity();
			Beside("device-rally-join", () =>
			{
				JoinAlliance();
				joiner = Singleton<Game>.Instance.ClientRoleInfo.role_id;
				Assert.True(GMCommon.Execute("addship 1 5"));
				Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 5));
				WorldUnit at = World.TransformLandToUnit(home.x, home.y);
				Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRallyJoin, at.x, at.y, rally.roleId, -1, 0, 0, new List<PBArg3> { new PBArg3 { arg1 = 1, arg2 = 1, arg3 = 5 } }, 0, rally.rallyId));
				Assert.True(WorldWarTests.PumpMarch(() => March(joiner, WorldWarHandlers.MARCH_RALLY) != null));
			});
			Assert.True(WorldWarTests.PumpMarch(() => report != null));
			// both formations on its side: fifteen warships of a hundred hp each, against a city with none on alert
			Assert.Equal(1500, report.accessory.fightMail.attacker.leader.maxHp);
			Assert.Equal(SocialHandlers.REPORT_ALLIED_WON, report.branch_type);
			Assert.True(WorldWarTests.PumpMarch(() => !Marching(rally.roleId)));
		}
		finally
		{
			Singleton<Game>.Instance.MailNewEvent -= reported;
		}
	}

	/// <summary>
	/// An alliance member's reinforcement stays in the role's city (state 8); the embassy (EmbassyUI, as it opens in an
	/// alliance) lists it, and its row's send-home button (EmbassyList.ClickSendHomeBtn) sends it home: the list empties.
	/// </summary>
	[Fact]
	public void AReinforcementIsSentHomeFromTheEmbassyList()
	{
		JoinAlliance();
		PBPoint home = WorldWarTests.MyCity();
		long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		Beside("device-reinforce", () =>
		{
			JoinAlliance();
			Assert.True(GMCommon.Execute("addship 1 5"));
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 5));
			WorldUnit at = World.TransformLandToUnit(home.x, home.y);
			Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.Reinforce, at.x, at.y, me, -1, 0, 0, new List<PBArg3> { new PBArg3 { arg1 = 1, arg2 = 1, arg3 = 5 } }));
			Assert.True(WorldWarTests.PumpMarch(() => March(Singleton<Game>.Instance.ClientRoleInfo.role_id, WorldWarHandlers.MARCH_DEFEND) != null));
		});
		// the list's row and its troop line, as their prefabs hold them
		GameObject row = StandInScene.CreateRoot("EmbassyList", 1, typeof(EmbassyList));
		GameObject troops = StandInScene.CreateRoot("EmbassyListTropInfo", 1, typeof(EmbassyListTropInfo));
		GameObject screen = StandInScene.CreateRoot("EmbassyUI", 2, typeof(EmbassyUI));
		try
		{
			// active, as a prefab asset is
			row.SetActive(true);
			troops.SetActive(true);
			GameAssetCache.CachePrefabs["Prefabs/Embassy/EmbassyList"] = row;
			GameAssetCache.CachePrefabs["Prefabs/Embassy/EmbassyListTropInfo"] = troops;
			EmbassyUI embassy = screen.GetComponent<EmbassyUI>();
			// the list's table in its scroll view, as the prefab holds it
			GameObject scroll = new GameObject("Scroll");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			scroll.transform.SetParent(screen.transform, false);
			embassy.Table.transform.SetParent(scroll.transform, false);
			screen.SetActive(true);
			embassy.gameObject.SendMessage("CheckAllianceState");
			EmbassyList listed = null;
			Assert.True(Pump(() => (listed = embassy.EmbassyListParent.GetComponentInChildren<EmbassyList>()) != null));
			Assert.True(embassy.SendHomeAllBtn.isEnabled);
			listed.gameObject.SendMessage("ClickSendHomeBtn");
			Assert.True(Frames(() => embassy.EmbassyListParent.GetComponentInChildren<EmbassyList>() == null));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Embassy/EmbassyList");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Embassy/EmbassyListTropInfo");
			Array.ForEach(new[] { screen, row, troops }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The alliance's war hall (HallOfWarUI, as it opens in an alliance) lists the members' rallies: the role's rally on a
	/// city, waiting, is counted and the hall's empty label goes.
	/// </summary>
	[Fact]
	public void TheWarHallListsTheAlliancesRally()
	{
		JoinAlliance();
		PBPoint target = null;
		Beside("device-hall-target", () => target = Singleton<Game>.Instance.ClientRoleInfo.point);
		WorldUnit at = World.TransformLandToUnit(target.x, target.y);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.CityRally, at.x, at.y, -1, -1, 1, 0, null, 60));
		GameObject screen = StandInScene.CreateRoot("HallOfWarUI", 2, typeof(HallOfWarUI));
		try
		{
			HallOfWarUI hall = screen.GetComponent<HallOfWarUI>();
			hall.NoHallWarLab.gameObject.SetActive(true);
			screen.SetActive(true);
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceWarCount.key == 1));
			Assert.False(hall.NoHallWarLab.gameObject.activeSelf);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(screen);
		}
	}

	/// <summary>The legion pirate (its PirateData row: AttackType 3, a rally's; the second kind of level 1 the map draws).</summary>
	private const int LEGION_PIRATE = 22;

	/// <summary>
	/// A legion pirate on a pirate base: its popup (PirateUI.InitPirate, with the level and kind the map keeps for the base)
	/// offers the rally, and its button (OnRally), with the arm tower unlocked and holding energy, opens the rally screen
	/// (WorldRallyUI); the rally sent from the formation screen with the time chosen takes a point of the arm tower's
	/// energy, waits, sails and fights the legion as a city rally fights its city (the first-kill record names it), and
	/// comes home.
	/// </summary>
	[Fact]
	public void ALegionPirateIsRalliedFromItsPopupForTheArmTowersEnergy()
	{
		WorldWarTests.Fleet();
		JoinAlliance();
		long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		if (Singleton<Game>.Instance.RoleData[WorldWarHandlers.ARM_TOWER_DATA] == 0)
		{
			Assert.True(GameSendMsg.C2SUnlockArmTower());
		}
		Assert.True(Pump(() => Game.ArmTowerMgr.GetEnergy() > 0));
		int energy = Game.ArmTowerMgr.GetEnergy();
		int[] p = WorldWarHandlers.PIRATES[0];
		object[] prefabs = new object[RallyPrefabs.Length + 2];
		RallyPrefabs.CopyTo(prefabs, 0);
		new object[] { "Prefabs/WorldUI/WorldRallyUI", new[] { typeof(WorldRallyUI) } }.CopyTo(prefabs, RallyPrefabs.Length);
		WorldWarTests.WithWorldWindows(() =>
		{
			GameObject scene = WorldWarTests.MainScene();
			try
			{
				// the rally screen's times, as its prefab holds them
				((GameObject)GameAssetCache.CachePrefabs["Prefabs/WorldUI/WorldRallyUI"]).GetComponent<WorldRallyUI>().raidobtns = Array.ConvertAll(new int[6], i => new GameObject("Time").AddComponent<UIRadioButton>());
				WorldUnit unit = World.TransformLandToUnit(p[0], p[1]);
				WorldLandData land = World.Instance.GetWorldLandData(unit.x, unit.y);
				// the base's level and kind as the map keeps them (level 1, the second kind)
				Game.PirateMgr.SavePirateInfo(land.xIndex, land.yIndex, 1, 1, false);
				PirateUI pirate = StandInScene.CreateRoot("PirateUI", 1, typeof(PirateUI)).GetComponent<PirateUI>();
				// the drops' slots, as its prefab holds them (none here)
				pirate.GetDetail = new PirateGetDetail[0];
				pirate.gameObject.SetActive(true);
				pirate.InitPirate(land);
				Assert.True(pirate.RallyBtn.gameObject.activeSelf);
				pirate.OnRally();
				UnityEngine.Object.DestroyImmediate(pirate.gameObject);
				Assert.NotNull(WorldUIMain.Instance.GetComponentInChildren<WorldRallyUI>(true));
				Game.PirateFirstBloodMgr.CurrPirateId = 0;
				SendRally(new PBRss { type = (int)AssetType.PIRATE, point = new PBPoint { x = p[0], y = p[1] } }, 1, WorldMarchEnum.PVERally);
				Assert.True(Pump(() => Game.ArmTowerMgr.GetEnergy() == energy - WorldWarHandlers.RALLY_TOWER_ENERGY));
				Assert.True(WorldWarTests.PumpMarch(() => Game.PirateFirstBloodMgr.CurrPirateId == LEGION_PIRATE));
				Assert.True(WorldWarTests.PumpMarch(() => !Marching(me)));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, prefabs);
	}

	/// <summary>
	/// The small wonder of the MinWonder row stands open on the map: its tap (World.OnClick) shows its popup (WorldResInfo)
	/// with the buttons of an open small wonder, its attack marked while the role has no march there (and its points
	/// button asking for the role's points, C2S_MINWONDER_SEE_SCORE).
	/// </summary>
	[Fact]
	public void TheSmallWondersPopupShowsItOpen()
	{
		Assert.True(Pump(() => Game.MiracleMgr.MinWoderList.Count == 1));
		PBPoint at = Game.MiracleMgr.MinWoderList[0].wonderPoint;
		WorldWarTests.WithWorldWindows(() =>
		{
			WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
			popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => WorldWarTests.Land(at.x, at.y) != null && WorldWarTests.Land(at.x, at.y).res != null));
			WorldLandData wonder = WorldWarTests.Land(at.x, at.y);
			Assert.Equal(WorldWarHandlers.MIN_WONDER_OPEN, wonder.res.state);
			World.Instance.OnClick(wonder);
			WorldResInfo shown = World.Instance.GetWorldResInfoUI();
			Assert.True(Pump(() => shown.AttackBtnEffect.activeSelf));
		}, "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/CommonPrefab/CommonUITitleSmall", new[] { typeof(CommonUITitleSmall) });
	}

	/// <summary>
	/// The small wonder's popup attack (WorldResInfo.OnLittleWonderAttack, its close tween done) with the carrier base
	/// above GameConfig 53's level: from a new alliance it is refused with the time left till GameConfig 164's waits
	/// after the alliance's founding and the role's joining are over (Cue -127052); those passed on the stand-in's clock,
	/// it opens the formation screen (WorldUIMain.OnWorldAttack), whose march beats the guards: the land is the
	/// alliance's.
	/// </summary>
	[Fact]
	public void ASmallWonderIsAttackedFromItsPopupOnceTheAllianceHasStoodItsWait()
	{
		int level = int.Parse(ExlField_GameConfig.GetArg1(53)) + 1;
		Assert.True(GMCommon.Execute("setbuilding " + (int)BuildingType.CVBase + " " + level));
		Assert.True(Pump(() => Game.CityMgr.BuildLevel(BuildingType.CVBase) == level));
		FoundAlliance("Small Fleet", "SF");
		WorldWarTests.Fleet();
		Assert.True(Pump(() => Game.MiracleMgr.MinWoderList.Count == 1));
		PBPoint at = Game.MiracleMgr.MinWoderList[0].wonderPoint;
		long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		object[] prefabs = new object[RallyPrefabs.Length + 4];
		RallyPrefabs.CopyTo(prefabs, 0);
		new object[] { "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/CommonPrefab/CommonUITitleSmall", new[] { typeof(CommonUITitleSmall) } }.CopyTo(prefabs, RallyPrefabs.Length);
		try
		{
			WorldWarTests.WithWorldWindows(() =>
			{
				WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
				popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
				// the top bar's pirate button, whose finger opening a screen hides
				StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
				World.Instance.GotoMyPosition();
				Assert.True(Pump(() => WorldWarTests.Land(at.x, at.y) != null && WorldWarTests.Land(at.x, at.y).res != null));
				WorldLandData wonder = WorldWarTests.Land(at.x, at.y);
				World.Instance.OnClick(wonder);
				World.Instance.GetWorldResInfoUI().OnLittleWonderAttack();
				string wait = ExlField_Cue.GetMessageById(-127052);
				Assert.True(Frames(() => ErrorText() != null && ErrorText().StartsWith(wait.Substring(0, wait.IndexOf("{0}")))));
				Assert.Null(WorldUIMain.Instance.GetComponentInChildren<WorldArmSendFormationUI>(true));

				// both waits over
				Replies.ClockOffset = TimeSpan.FromSeconds(Math.Max(int.Parse(ExlField_GameConfig.GetArg1(164)), int.Parse(ExlField_GameConfig.GetArg2(164))) + 60);
				Singleton<Game>.Instance.GetServerTimes();
				Assert.True(Pump(() => Game.GetServerTimeMilliseconds() / 1000L > Game.AlliancesMgr.AllianceInfo.create_time + int.Parse(ExlField_GameConfig.GetArg1(164))));
				World.Instance.OnClick(wonder);
				World.Instance.GetWorldResInfoUI().OnLittleWonderAttack();
				WorldArmSendFormationUI send = null;
				Assert.True(Frames(() => (send = WorldUIMain.Instance.GetComponentInChildren<WorldArmSendFormationUI>(true)) != null));
				send.SetFormationID(1);
				send.OnMarchGo();
				Assert.True(WorldWarTests.PumpMarch(() => WorldWarTests.Land(at.x, at.y).res.allianceId == Game.AlliancesMgr.AllianceInfo.id));
				Assert.True(WorldWarTests.PumpMarch(() => !Marching(me)));
			}, prefabs);
		}
		finally
		{
			Replies.ClockOffset = TimeSpan.Zero;
			Singleton<Game>.Instance.GetServerTimes();
		}
	}

	/// <summary>
	/// The cross-server war screen (CrossServerUI, as CrossServerMgr.OpenCrossServerUI opens it) joins the war from its
	/// transfer button (the pass's use, ItemSingle): the role goes to the first war zone, the one the screen selects (3).
	/// Shown again there, the screen asks for that zone's scores and shows the role's; its ranking button (ClickRank) opens
	/// the zone's ranking (CrossServerDetail), whose own row is the role's. The role leaves the war after.
	/// </summary>
	[Fact]
	public void TheCrossServerScreenRanksTheWarZoneJoined()
	{
		Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.MELEE_PASS + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.MELEE_PASS) == 1));
		// the time the war's schedule is read at (the world's cross-server entries ask it first)
		Assert.True(Game.CrossServerMgr.SendGetCorssServerTime());
		Assert.True(Pump(() => Game.CrossServerMgr.CrossState == MeleeActivityEnum.Start));
		try
		{
			WorldWarTests.WithWorldWindows(() =>
			{
				// the screen's zone buttons and its detail's own rows, as their prefabs hold them
				CrossServerUI prefab = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/CrossServer/CrossServerUI"]).GetComponent<CrossServerUI>();
				prefab.CompetitionAreaBtns = Array.ConvertAll(new int[3], i => new GameObject("Zone").AddComponent<UIRadioButton>());
				prefab.TransFerBtnBgs = new UISprite[0];
				prefab.TransformLabel = new UILabel[0];
				prefab.AllianceRankItem = new CrossServerAllianceRankItem[0];
				((GameObject)GameAssetCache.CachePrefabs["Prefabs/CrossServer/CrossServerDetail"]).GetComponent<CrossServerDetail>().MyRanks = Array.ConvertAll(new int[3], i => StandInScene.CreateRoot("MyRank", 1, typeof(WorldBossHistroyItem)).GetComponent<WorldBossHistroyItem>());
				// the top bar's pirate button, whose finger opening a screen hides, and the bottom bar that a screen hides
				StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
				StandInScene.FillReferences(WorldUIMain.Instance.BottomUI, 2);
				Game.CrossServerMgr.OpenCrossServerUI();
				CrossServerUI screen = WorldUIMain.Instance.GetComponentInChildren<CrossServerUI>();
				screen.ClickTransferBtn();
				WorldUIMain.Instance.GetComponentInChildren<ItemSingle>(true).gameObject.SendMessage("ClickUseItem");
				Assert.True(Pump(() => Game.CrossServerMgr.IsCrossServer));
				Assert.Equal((int)WorldMarchType.MeleeWorldOne, Game.CrossServerMgr.CurrentWorldServer);
				// shown again in the war zone
				screen.gameObject.SetActive(false);
				screen.gameObject.SetActive(true);
				screen.InitCrossServerUI(false);
				Assert.True(Pump(() => screen.ScoreObj.activeSelf));
				Assert.StartsWith(ExlDataMgr.GetText(2707), screen.MyPoint.text);
				screen.ClickRank();
				// its own row: the role's place in the zone
				WorldBossHistroyItem own = WorldUIMain.Instance.GetComponentInChildren<CrossServerDetail>(true).MyRanks[0];
				Assert.True(own.gameObject.activeSelf);
				Assert.Contains(Singleton<Game>.Instance.ClientRoleInfo.city_name, own.Dec2.text);
			}, "Prefabs/CrossServer/CrossServerUI", new[] { typeof(CrossServerUI) }, "Prefabs/CrossServer/CrossScoreItem", new[] { typeof(CrossScoreItem) },
				"Prefabs/Activity/ActivityRewardList", new[] { typeof(ActivityRewardItemList) }, "Prefabs/Items/ItemSingle", new[] { typeof(ItemSingle) },
				"Prefabs/CrossServer/CrossServerDetail", new[] { typeof(CrossServerDetail) }, "Prefabs/WorldBoss/WorldBossHistroyItem", new[] { typeof(WorldBossHistroyItem) },
				"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
		}
		finally
		{
			Assert.True(GameSendMsg.C2SLeaveUniverseWar(1));
			Assert.True(Pump(() => !Game.CrossServerMgr.IsCrossServer));
		}
	}

	/// <summary>The role founds an alliance, whose leader it is.</summary>
	private static void FoundAlliance(string name, string tag)
	{
		Assert.True(GameSendMsg.C2SCreatAlliance(name, tag, "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.tag == tag));
	}

	/// <summary>Whether the wonder's land on the world map is held by the role's alliance and the role holds the king's title (S2CTitleUpdate).</summary>
	private static bool Crowned()
	{
		WorldLandData wonder = WorldWarTests.Land(WorldWarHandlers.WONDER_X, WorldWarHandlers.WONDER_Y);
		return wonder != null && wonder.res != null && wonder.res.allianceId == Game.AlliancesMgr.AllianceInfo.id && Singleton<Game>.Instance.ClientRoleInfo.title == WorldWarHandlers.TITLE_KING;
	}

	/// <summary>
	/// The wonder stands at the map's centre (World.OnGotoQiji loads its land, type 4); its tap (WorldLandObj.OnClick on a
	/// wonder: its info asked, World.OnClick) shows its popup with the buttons of a wonder not held, the rally's among them.
	/// A wonder rally from the formation screen (as WorldRallyUI opens it) takes the empty wonder: its land turns to the
	/// role's alliance and the role, the alliance's leader, is the king; the holder's title screen (WorldWonderUI, the
	/// popup's OnWonder2) names the king.
	/// </summary>
	[Fact]
	public void ARallyTakesTheEmptyWonderAndItsLeaderIsKing()
	{
		FoundAlliance("Wonder Fleet", "WF");
		WorldWarTests.Fleet();
		object[] prefabs = new object[RallyPrefabs.Length + 8];
		RallyPrefabs.CopyTo(prefabs, 0);
		new object[] { "Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) }, "Prefabs/CommonPrefab/CommonUITitleSmall", new[] { typeof(CommonUITitleSmall) },
			"Prefabs/WorldUI/WorldWonderUI", new[] { typeof(WorldWonder) }, "Prefabs/WorldUI/WorldWonderItem", new[] { typeof(WorldWonderItem), typeof(UIDragScrollView) } }.CopyTo(prefabs, RallyPrefabs.Length);
		WorldWarTests.WithWorldWindows(() =>
		{
			WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
			popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
			World.Instance.OnGotoQiji();
			Assert.True(Pump(() => WorldWarTests.Land(WorldWarHandlers.WONDER_X, WorldWarHandlers.WONDER_Y) != null && WorldWarTests.Land(WorldWarHandlers.WONDER_X, WorldWarHandlers.WONDER_Y).res != null));
			WorldLandData wonder = WorldWarTests.Land(WorldWarHandlers.WONDER_X, WorldWarHandlers.WONDER_Y);
			Assert.Equal(WorldWarHandlers.TYPE_WONDER, wonder.res.type);
			Assert.True(GameSendMsg.C2SShowWonderInfo());
			World.Instance.OnClick(wonder);
			WorldResInfo shown = World.Instance.GetWorldResInfoUI();
			// the rally's button (11) of a wonder another alliance may take
			Assert.True(Pump(() => shown.ButtonTP[11].gameObject.activeSelf));

			SendRally(wonder.res, 1, WorldMarchEnum.QijiRally);
			Assert.True(WorldWarTests.PumpMarch(Crowned));

			// the title screen, its title bar and its list in their scroll view as the prefabs hold them
			WorldWonder screen = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/WorldUI/WorldWonderUI"]).GetComponent<WorldWonder>();
			GameObject scroll = new GameObject("Scroll");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			scroll.transform.SetParent(screen.transform, false);
			screen.RoleTitleListParents.transform.SetParent(scroll.transform, false);
			screen.RoleTitleListParents.AddComponent<UITable>();
			// the top bar's pirate button, whose finger opening a screen hides, and the bottom bar that a screen hides
			StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
			StandInScene.FillReferences(WorldUIMain.Instance.BottomUI, 2);
			shown.OnWonder2();
			WorldWonder titles = WorldUIMain.Instance.GetComponentInChildren<WorldWonder>(true);
			PBRoleInfo me = Singleton<Game>.Instance.ClientRoleInfo;
			Assert.True(Frames(() => titles.RoleName.text == "(WF)" + me.city_name));
		}, prefabs);
	}

	/// <summary>
	/// The king grants a title from a role's title row (RoleTitlePanelList, its button and the confirm's OK): the title
	/// list holds it, the king's info panel of the title names its holder, and the role, on its next entry, holds the title. That role, no king, granting one from its own row is
	/// refused with the client's code (the tip of a feature not open to it).
	/// </summary>
	[Fact]
	public void TheKingGrantsATitleAndOthersAreRefused()
	{
		PBRoleInfo other = null;
		Beside("device-title-other", () => other = Singleton<Game>.Instance.ClientRoleInfo);
		FoundAlliance("Crown Fleet", "CF");
		WorldUnit at = World.TransformLandToUnit(WorldWarHandlers.WONDER_X, WorldWarHandlers.WONDER_Y);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.QijiRally, at.x, at.y, -1, -1, 1, 0, null, 1));
		Assert.True(WorldWarTests.PumpMarch(() => Singleton<Game>.Instance.ClientRoleInfo.title == WorldWarHandlers.TITLE_KING));

		int granted = 0;
		Game.OnSetTitleSuccess told = title => granted = title;
		Singleton<Game>.Instance.SetTitleSuccess += told;
		try
		{
			GrantFromRow(101, other);
			Assert.True(Pump(() => granted == 101));
		}
		finally
		{
			Singleton<Game>.Instance.SetTitleSuccess -= told;
		}
		Game.MiracleMgr.MiracleNameList = null;
		Assert.True(GameSendMsg.C2SGetTitles());
		Assert.True(Pump(() => Game.MiracleMgr.MiracleNameList != null));
		Assert.Equal(other.role_id, Game.MiracleMgr.MiracleNameList.Find(t => t.MiracleNameInfo.title == 101).MiracleNameInfo.roleId);
		// the king's info panel of that title (MiracleChangeInfo, as a title's slot opens it), one with no Cancel button, names the holder
		GameObject panel = StandInScene.CreateRoot("MiraclePlayerInfoPop", 1, typeof(MiracleChangeInfo));
		MiracleChangeInfo info = panel.GetComponent<MiracleChangeInfo>();
		info.Cancel = null;
		info.miracleSingInfo = new MiracleSingInfo { titleId = 101, roleId = other.role_id, playerName = other.city_name, IsOpenName = true, Res = "Textures/HeadIcons/1" };
		info.InitInfo();
		Assert.Equal(other.city_name, info.PlayerName.text);
		UnityEngine.Object.DestroyImmediate(panel);

		PBRoleInfo me = Singleton<Game>.Instance.ClientRoleInfo;
		Beside("device-title-other", () =>
		{
			Assert.Equal(101, Singleton<Game>.Instance.ClientRoleInfo.title);
			GrantFromRow(102, me);
			Assert.True(Pump(() => ErrorText() == ExlField_Cue.GetMessageById(WorldWarHandlers.NOT_KING)));
		});
	}

	/// <summary>A title's row (RoleTitlePanelList) on the card of the role given, its button pressed and the confirm's OK.</summary>
	private static void GrantFromRow(int title, PBRoleInfo role)
	{
		GameObject box = StandInScene.CreateRoot("MessageBox", 1, typeof(MessageBoxMgr));
		GameObject row = StandInScene.CreateRoot("RoleTitlePanelList", 1, typeof(RoleTitlePanelList));
		try
		{
			box.SetActive(true);
			GameAssetCache.CachePrefabs["Prefabs/TipBox/MessageBox"] = box;
			row.SetActive(true);
			RoleTitlePanelList list = row.GetComponent<RoleTitlePanelList>();
			list.InitRoleTitlePanelList(title, role.title, 0, role.role_id, role.city_name);
			list.ClickSetTitleBtn();
			MessageBoxMgr shown = null;
			Assert.True(Frames(() => (shown = SceneCamera.GetComponentInChildren<MessageBoxMgr>()) != null));
			shown.gameObject.SendMessage("OnClickOK");
			StandInPlayer.Frame();
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/TipBox/MessageBox");
			Array.ForEach(new[] { row, box }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// An alliance holding the wonder garrisons it with a member's ten warships (QijiReinforce, staying: state 8); another
	/// alliance's rally of ten takes it, sinking the garrison's ten (out of its role's barracks while away): they go to the dock's
	/// wounded that it repairs (HospitalMgr), and the garrison, with none left, goes home.
	/// </summary>
	[Fact]
	public void TheWondersGarrisonLosesTheShipsSunkByARally()
	{
		S2CTroop wounded = new S2CTroop();
		wounded.troops.AddRange(Game.HospitalMgr.WoundTroopInfo);
		WorldUnit at = World.TransformLandToUnit(WorldWarHandlers.WONDER_X, WorldWarHandlers.WONDER_Y);
		try
		{
			Beside("device-garrison-holder", () =>
			{
				long me = Singleton<Game>.Instance.ClientRoleInfo.role_id;
				FoundAlliance("Garrison Fleet", "GH");
				Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.QijiRally, at.x, at.y, -1, -1, 1, 0, null, 1));
				Assert.True(WorldWarTests.PumpMarch(() => Singleton<Game>.Instance.ClientRoleInfo.title == WorldWarHandlers.TITLE_KING));
				Assert.True(GMCommon.Execute("addship 1 10"));
				Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 10));
				Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.QijiReinforce, at.x, at.y, -1, -1, 0, 0, new List<PBArg3> { new PBArg3 { arg1 = 1, arg2 = 1, arg3 = 10 } }));
				Assert.True(WorldWarTests.PumpMarch(() => March(me, WorldWarHandlers.MARCH_DEFEND) != null));
				Beside("device-garrison-siege", () =>
				{
					FoundAlliance("Siege Fleet", "SG");
					WorldWarTests.Fleet();
					Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.QijiRally, at.x, at.y, -1, -1, 1, 0, null, 1));
					Assert.True(WorldWarTests.PumpMarch(() => Singleton<Game>.Instance.ClientRoleInfo.title == WorldWarHandlers.TITLE_KING));
				});
				// its ten sunk went to the dock's repair, beside the wounded a new role has
				Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 0 && Game.HospitalMgr.GetCountByShipId(1) == FleetHandlers.FIRST_WOUNDED[0][1] + 10));
				Assert.True(Pump(() => March(me, WorldWarHandlers.MARCH_BACK) != null));
			});
		}
		finally
		{
			Game.HospitalMgr.Init(wounded);
		}
	}
}
