// The bosses, the small wonders, the league after its sign-up and the cross-server war's rankings through the
// game's own request senders and reply handlers, against the game server stand-in's world part
// (stubs/GameServer/WorldWarHandlers.Bosses and .League): the world boss and the small wonder, listed at entry and
// fought by marches sent from the formation screen (WorldArmSendFormationUI), the fallen boss in its history
// (WorldBossHistroyUI) and the role's attack limit; the alliance boss on the map (its land), its window (AllianceBossInfoUI)
// attacking it and ranking the hurts dealt to it, its part fought and passed, its kill time on the kill-time ranking
// (AllianceBossRankUI); the small wonders' marks (WorldMinMiracleMarkPanel's rows); the league's confirm mark
// (LeagueMatchMgr.GetNeedRedPoint), the league's cycle from the sign-up to the duel (its screen, LeagueMatchPanel's
// BattleDuelWaitPanel) and the race course, the race course's win ranking (StormAllRankDetail), the duel's arena
// joined by the duel screen's fight button and its end's settlement (LeagueSettlementPanel), the season's end's
// ranking screen (RankingPromotionPanel), on the stand-in's clock moved to the league tables' dates;
// the cross-server war's ranking (CrossServerDetail). The world's windows and the fleet are WorldWarTests'
// (WithWorldWindows, MainScene, Fleet, PumpMarch).
using System;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class LeagueBossTests : WorldSession
{
	public LeagueBossTests() : base("device-league-boss-test")
	{
	}

	private static PBRoleInfo Me()
	{
		return Singleton<Game>.Instance.ClientRoleInfo;
	}

	private static void CreateAlliance(string name, string tag)
	{
		Assert.True(GameSendMsg.C2SCreatAlliance(name, tag, "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == name));
		// its members, as the alliance screen asks for them: the leader's own rank
		Game.AlliancesMgr.SelfRank = -1;
		Assert.True(GameSendMsg.C2SGetAlliacnePartList(SocialHandlers.PART_MEMBERS));
		Assert.True(Pump(() => Game.AlliancesMgr.SelfRank == SocialHandlers.LEADER_RANK));
	}

	/// <summary>
	/// The formation screen (WorldArmSendFormationUI) opened on a land (Init, as the land's attack button opens it,
	/// with the world's windows and its formation rows' prefab) sends formation 1 there; once the march is gone
	/// home after its fight.
	/// </summary>
	private static void MarchOn(PBRss land)
	{
		WorldWarTests.WithWorldWindows(() => SendFormation(land), "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) });
	}

	/// <summary>The server stand-in's world of this role (its bosses, to set their hit points).</summary>
	private WorldWarHandlers.Shared ServerWorld()
	{
		System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		object account = ((System.Collections.IDictionary)typeof(StandInServer).GetField("_AccountsByDevice", own).GetValue(Server))["device-league-boss-test"];
		return (WorldWarHandlers.Shared)typeof(WorldWarHandlers).GetField("_World", own).GetValue(account.GetType().GetField("WorldWar").GetValue(account));
	}

	private static void SendFormation(PBRss land)
	{
		SendFormation(land, () => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0);
	}

	/// <summary>The formation screen's march (SendFormation) sent, until done.</summary>
	private static void SendFormation(PBRss land, Func<bool> done)
	{
		WorldUnit unit = World.TransformLandToUnit(land.point.x, land.point.y);
		WorldArmSendFormationUI send = StandInScene.CreateRoot("WorldArmSendFormationUI", 1, typeof(WorldArmSendFormationUI)).GetComponent<WorldArmSendFormationUI>();
		send.gameObject.SetActive(true);
		send.Init(land, unit.x, unit.y);
		send.SetFormationID(1);
		send.OnMarchGo();
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 1));
		Assert.True(WorldWarTests.PumpMarch(done));
		UnityEngine.Object.DestroyImmediate(send.gameObject);
	}

	/// <summary>
	/// The world boss of the WorldBoss row comes with the entry (AllWorldBoss), and the role's attack limit (S2CWorldBossLimit:
	/// GameConfig 1628's attacks, none made); an attack from the formation screen on its land fights it, one attack of the
	/// limit made (its time running), and, its BossHP hit points gone, it falls to the role (UpdateWorldBoss), whose kill
	/// reward (BOSSReward's Kill_ID) comes into the bag; the boss window's history (WorldBossHistroyUI) lists it with its killer.
	/// </summary>
	[Fact]
	public void AnAttackFellsTheWorldBossAndItsHistoryNamesTheKiller()
	{
		// sent after the entry's answers
		Assert.True(Pump(() => Game.WorldBossMgr.WorldBossActivityList.Count == 1));
		PBWorldBoss boss = Game.WorldBossMgr.WorldBossActivityList[0];
		Assert.Equal((int)BossState.Start, boss.state);
		int limit = int.Parse(ExlField_GameConfig.GetArg2(WorldWarHandlers.CONFIG_BOSS_LIMIT));
		Assert.True(Pump(() => Game.WorldBossMgr.GetWorldBossLeftCount() == limit));
		int owned = Game.ItemsMgr.ItemOwnCount(1001);
		WorldWarTests.Fleet();
		MarchOn(new PBRss { type = WorldWarHandlers.TYPE_WORLD_BOSS, wonderId = boss.worldBossId, point = new PBPoint { x = WorldWarHandlers.WORLD_BOSS_X, y = WorldWarHandlers.WORLD_BOSS_Y } });
		boss = Game.WorldBossMgr.GetWorldBossActivity(boss.worldBossId);
		Assert.Equal((int)BossState.Dead, boss.state);
		Assert.Equal(Me().role_id, boss.killerId);
		Assert.Equal(owned + 2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(limit - 1, Game.WorldBossMgr.GetWorldBossLeftCount());
		Assert.True(Game.WorldBossMgr.GetWorldBossCDRefreshTime() > 0);

		WorldWarTests.WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("WorldBossHistroyUI", 1, typeof(WorldBossHistroyUI));
			screen.SetActive(true);
			screen.GetComponent<WorldBossHistroyUI>().InitWorldBossHistroyUI(ExlField_WorldBoss.GetBossIDById(boss.gdId));
			// the title row and the boss's
			Assert.True(Pump(() => screen.GetComponentsInChildren<WorldBossHistroyItem>().Length == 2));
			WorldBossHistroyItem row = screen.GetComponentsInChildren<WorldBossHistroyItem>()[1];
			Assert.Equal("Leviathan", row.Dec1.text);
			Assert.Equal(Me().city_name, row.Dec2.text);
			UnityEngine.Object.DestroyImmediate(screen);
		}, "Prefabs/WorldBoss/WorldBossHistroyItem", new[] { typeof(WorldBossHistroyItem) });
	}

	/// <summary>
	/// An attack from the formation screen on the world boss (made to outlast it: its hit points raised on the server) starts
	/// the formation's carrier's cool-down on it (UpdateOneWorldBossCD: WorldBossMgr.GetWorldBossCDTime, which the formation
	/// rows count down, GameConfig 155's seconds); the carrier's next attack meanwhile is refused with the formation screen's
	/// own Cue text (-127047): the boss loses nothing more and no attack of the limit is spent.
	/// </summary>
	[Fact]
	public void ACarrierCoolsDownAfterAWorldBossAttack()
	{
		Assert.True(Pump(() => Game.WorldBossMgr.WorldBossActivityList.Count == 1));
		PBWorldBoss boss = Game.WorldBossMgr.WorldBossActivityList[0];
		WorldWarHandlers.Shared world = ServerWorld();
		world.WorldBosses[boss.worldBossId].max_hp *= 10;
		WorldWarTests.Fleet();
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(1, FleetHandlers.FIRST_CV_PRODUCE_ID));
		Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(1) == FleetHandlers.FIRST_CV_PRODUCE_ID));
		PBRss land = new PBRss { type = WorldWarHandlers.TYPE_WORLD_BOSS, wonderId = boss.worldBossId, point = new PBPoint { x = WorldWarHandlers.WORLD_BOSS_X, y = WorldWarHandlers.WORLD_BOSS_Y } };
		// the formation row shows its carrier's stars and model (their prefabs)
		Action<Func<bool>> attack = done => WorldWarTests.WithWorldWindows(() => SendFormation(land, done), "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Prefabs/Base/CVBaseStarsPrefab", new[] { typeof(UISprite) }, "Prefabs/ResourceMgr/CreateModelHelper", new[] { typeof(CreateModelHelper) });
		attack(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0);
		Assert.True(Game.WorldBossMgr.GetWorldBossCDTime(FleetHandlers.FIRST_CV_PRODUCE_ID, boss.worldBossId) > 0);
		int lost = Game.WorldBossMgr.GetWorldBossActivity(boss.worldBossId).lost_hp;
		Assert.True(lost > 0);
		int left = Game.WorldBossMgr.GetWorldBossLeftCount();
		// refused as it arrives
		attack(() => ErrorText() == "This carrier is still cooling down from its last attack on this boss.");
		Assert.Equal(lost, Game.WorldBossMgr.GetWorldBossActivity(boss.worldBossId).lost_hp);
		Assert.Equal(left, Game.WorldBossMgr.GetWorldBossLeftCount());
	}

	/// <summary>
	/// An attack from the formation screen on the alliance boss's part 11 passes it and starts the formation's carrier's
	/// cool-down (the attacker's S2CAllianceBossChange: AllianceBossMgr.GetWorldBossCDTime, GameConfig 228's seconds, whatever
	/// the part); on part 12, summoned next, the formation screen's row of that carrier counts it down, and the carrier's
	/// attack meanwhile is refused with the formation screen's own Cue text (-127047): the part loses nothing.
	/// </summary>
	[Fact]
	public void ACarrierCoolsDownAfterAnAllianceBossAttack()
	{
		CreateAlliance("Cool Fleet", "CF");
		WorldWarTests.Fleet();
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(1, FleetHandlers.FIRST_CV_PRODUCE_ID));
		Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(1) == FleetHandlers.FIRST_CV_PRODUCE_ID));
		PBPoint at = new PBPoint { x = Me().point.x + 1, y = Me().point.y + 1 };
		// the formation row shows its carrier's stars and model (their prefabs)
		object[] prefabs = { "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Prefabs/Base/CVBaseStarsPrefab", new[] { typeof(UISprite) }, "Prefabs/ResourceMgr/CreateModelHelper", new[] { typeof(CreateModelHelper) } };
		Assert.True(GameSendMsg.C2SAllianceBossSummon(Game.AlliancesMgr.AllianceInfo.id, 1, 11, at.x, at.y));
		Assert.True(Pump(() => Game.AlliancesBossMgr.IfOwnAllianceBoss()));
		WorldWarTests.WithWorldWindows(() => SendFormation(new PBRss { type = WorldWarHandlers.TYPE_ALLIANCE_BOSS, wonderId = 11, allianceId = Game.AlliancesMgr.AllianceInfo.id, point = at }), prefabs);
		Assert.True(Game.AlliancesBossMgr.GetWorldBossCDTime(FleetHandlers.FIRST_CV_PRODUCE_ID) > 0);

		Assert.True(Pump(() => !Game.AlliancesBossMgr.IfOwnAllianceBoss()));
		Assert.True(GameSendMsg.C2SAllianceBossSummon(Game.AlliancesMgr.AllianceInfo.id, 1, 12, at.x, at.y));
		Assert.True(Pump(() => Game.AlliancesBossMgr.IfOwnAllianceBoss() && Game.AlliancesBossMgr.BossBattleInfo.partId == 12));
		WorldWarTests.WithWorldWindows(() =>
		{
			WorldUnit unit = World.TransformLandToUnit(at.x, at.y);
			WorldArmSendFormationUI send = StandInScene.CreateRoot("WorldArmSendFormationUI", 1, typeof(WorldArmSendFormationUI)).GetComponent<WorldArmSendFormationUI>();
			send.gameObject.SetActive(true);
			send.Init(new PBRss { type = WorldWarHandlers.TYPE_ALLIANCE_BOSS, wonderId = 12, allianceId = Game.AlliancesMgr.AllianceInfo.id, point = at }, unit.x, unit.y);
			DockFormationlist row = Array.Find(send.GetComponentsInChildren<DockFormationlist>(), r => r.GetFormationId() == 1);
			Assert.True(Frames(() => !string.IsNullOrEmpty(row.DockAcState.text)));
			send.SetFormationID(1);
			send.OnMarchGo();
			// refused as it arrives
			Assert.True(WorldWarTests.PumpMarch(() => ErrorText() == ExlField_Cue.GetMessageById(WorldWarHandlers.BOSS_CD_RUNNING)));
			UnityEngine.Object.DestroyImmediate(send.gameObject);
		}, prefabs);
		Assert.Equal(0, Game.AlliancesBossMgr.BossBattleInfo.lostHp);
	}

	/// <summary>
	/// The summon button of part 11's first monster (AllianceBossInfoNodeSummon, the boss screen's summon half) opens the
	/// summon marker on the map (AllianceWorldTeleport), whose OK summons that part's boss.
	/// </summary>
	[Fact]
	public void TheSummonButtonSummonsThePartsBoss()
	{
		CreateAlliance("Summon Fleet", "SM");
		WorldWarTests.WithWorldWindows(() =>
		{
			// the marker's ground, a mesh in its prefab
			((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/AllianceWorldTeleport"]).GetComponent<AllianceWorldTeleport>().Down.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			GameObject scene = WorldWarTests.MainScene();
			GameObject screen = StandInScene.CreateRoot("AllianceBossInfoNodeSummon", 1, typeof(AllianceBossInfoNodeSummon));
			try
			{
				AllianceBossInfoNodeSummon summon = screen.GetComponent<AllianceBossInfoNodeSummon>();
				summon.InitialRow(ExlDataMgr.AllianceBoss.GetRowById(1), ExlDataMgr.AllianceBossPart.GetRowById(11), ExlDataMgr.AllianceBossMonster.GetRowById(1101));
				summon.OnClickBtnSummon();
				AllianceWorldTeleport.Instance.ClickTeleport();
				Assert.True(Pump(() => Game.AlliancesBossMgr.IfOwnAllianceBoss()));
				Assert.Equal(11, Game.AlliancesBossMgr.BossBattleInfo.partId);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/World/AllianceWorldTeleport", new[] { typeof(AllianceWorldTeleport) });
	}

	/// <summary>
	/// The alliance's boss summoned to the part 11 stands on the map at the summon's point (its land, type 105, loaded with
	/// the area); its window (AllianceBossInfoUI, as the land's popup opens it, WorldResInfo.ShowAllianceBoss) shows it
	/// fighting, and its attack button opens the formation screen, whose march takes its hit points and passes the part:
	/// its land leaves the map, the alliance's bosses (the boss screen's ask) hold it passed, which opens part 12 (its
	/// PrePartID); the kill-time ranking window (AllianceBossRankUI, its first grade's tab) ranks the alliance first with
	/// the time since the summon.
	/// </summary>
	[Fact]
	public void AnAttackPassesTheAllianceBossPartAndRanksItsKillTime()
	{
		CreateAlliance("Boss Fleet", "BF");
		PBPoint at = new PBPoint { x = Me().point.x + 1, y = Me().point.y + 1 };
		Assert.True(GameSendMsg.C2SAllianceBossSummon(Game.AlliancesMgr.AllianceInfo.id, 1, 11, at.x, at.y));
		Assert.True(Pump(() => Game.AlliancesBossMgr.IfOwnAllianceBoss()));
		Assert.Equal(AllianceBossState.Lock, Game.AlliancesBossMgr.GetBossPartState(12));
		WorldWarTests.Fleet();
		WorldWarTests.WithWorldWindows(() =>
		{
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => WorldWarTests.Land(at.x, at.y) != null && WorldWarTests.Land(at.x, at.y).res != null));
			Assert.Equal(WorldWarHandlers.TYPE_ALLIANCE_BOSS, WorldWarTests.Land(at.x, at.y).res.type);
			// its tap: the land's popup, with the buttons its prefab holds
			WorldResInfo popup = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/World/WorldResInfo"]).GetComponent<WorldResInfo>();
			popup.ButtonTP = Array.ConvertAll(new int[35], i => new GameObject("Button").AddComponent<TweenPosition>());
			World.Instance.OnClick(WorldWarTests.Land(at.x, at.y));
			AllianceBossInfoUI window = WorldUIMain.Instance.GetComponentInChildren<AllianceBossInfoUI>();
			// shown fighting: the boss's level
			Assert.True(Pump(() => !string.IsNullOrEmpty(window.ObjNodeNormal.LabLevel.text)));
			// the top bar's pirate button, whose finger the window's close hides
			StandInScene.FillReferences(WorldUIMain.Instance.WorldTopUI, 2);
			window.ObjNodeNormal.OnClickBtnAttack();
			WorldArmSendFormationUI send = WorldUIMain.Instance.GetComponentInChildren<WorldArmSendFormationUI>();
			send.SetFormationID(1);
			send.OnMarchGo();
			Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 1));
			Assert.True(WorldWarTests.PumpMarch(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0));
			Assert.True(Pump(() => WorldWarTests.Land(at.x, at.y).res == null));
		}, "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Prefabs/Alliance/AllianceBossInfoUI", new[] { typeof(AllianceBossInfoUI) },
			"Prefabs/WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) },
			"Prefabs/World/WorldResInfo", new[] { typeof(WorldResInfo) });
		Assert.True(Pump(() => !Game.AlliancesBossMgr.IfOwnAllianceBoss()));
		AllianceBossMgr.SendMsgBossInfos();
		Assert.True(Pump(() => Game.AlliancesBossMgr.GetBossPartState(11) == AllianceBossState.Pass));
		Assert.Equal(AllianceBossState.UnLock, Game.AlliancesBossMgr.GetBossPartState(12));

		GameObject tab = StandInScene.CreateRoot("AllianceBossRankSubItem", 1, typeof(AllianceBossRankSubItem), typeof(UIRadioButton));
		tab.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Alliance/AllianceBossRankSubItem"] = tab;
		GameObject screen = StandInScene.CreateRoot("AllianceBossRankUI", 2, typeof(AllianceBossRankUI));
		try
		{
			AllianceBossRankUI rank = screen.GetComponent<AllianceBossRankUI>();
			// the own row's backdrop, a sprite in its prefab
			rank.MyRankItem.Back.AddComponent<UISprite>();
			screen.SetActive(true);
			rank.Initial(1, 0);
			Assert.True(Pump(() => Game.AlliancesBossMgr.RankTimes != null));
			Assert.Equal(1, Game.AlliancesBossMgr.RankTimes.selfRank);
			Assert.Equal(Game.AlliancesMgr.AllianceInfo.id, Assert.Single(Game.AlliancesBossMgr.RankTimes.ranking).allianceId);
			// the own row: first (its medal), with the kill time
			Assert.Equal("paihang1", rank.MyRankItem.MyBack.spriteName);
			Assert.Equal(DateTimeExtend.ToHourMinuteSecondString((int)Game.AlliancesBossMgr.RankTimes.selfData.value), rank.MyRankItem.Dec3.text);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Alliance/AllianceBossRankSubItem");
			UnityEngine.Object.DestroyImmediate(screen);
			UnityEngine.Object.DestroyImmediate(tab);
		}
	}

	/// <summary>
	/// The alliance's boss summoned and left alone past its time (the stand-in's clock moved its BOSS_SECONDS on) flees while
	/// the role is in the game: its land leaves the map around the role's city, and the alliance's boss screen holds none
	/// out (AllianceBossMgr.IfOwnAllianceBoss), so a new summon is open.
	/// </summary>
	[Fact]
	public void TheAllianceBossFleesWhenItsTimeIsUp()
	{
		CreateAlliance("Fled Fleet", "FF");
		PBPoint at = new PBPoint { x = Me().point.x + 1, y = Me().point.y + 1 };
		Assert.True(GameSendMsg.C2SAllianceBossSummon(Game.AlliancesMgr.AllianceInfo.id, 1, 11, at.x, at.y));
		Assert.True(Pump(() => Game.AlliancesBossMgr.IfOwnAllianceBoss()));
		WorldWarTests.WithWorldWindows(() =>
		{
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => WorldWarTests.Land(at.x, at.y) != null && WorldWarTests.Land(at.x, at.y).res != null));
			try
			{
				Replies.ClockOffset = TimeSpan.FromSeconds(SocialHandlers.BOSS_SECONDS + 1);
				Assert.True(Pump(() => WorldWarTests.Land(at.x, at.y).res == null));
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
			}
		});
		Assert.True(Pump(() => !Game.AlliancesBossMgr.IfOwnAllianceBoss()));
	}

	/// <summary>
	/// A new alliance's first boss part (its row on the boss screen, AllianceBossModesItem, clicked) opens the boss's
	/// window before any summon (AllianceBossInfoUI's summon half): it shows the part's whole weekly allowance of
	/// attacks left (AllianceBossPart's AttackTimes, 3 of 3).
	/// </summary>
	[Fact]
	public void TheBossWindowBeforeASummonShowsThePartsAttacksLeft()
	{
		CreateAlliance("Summon Fleet", "SF");
		AllianceBossMgr.SendMsgBossInfos();
		Assert.True(Pump(() => Game.AlliancesBossMgr.GetBossPartState(11) == AllianceBossState.UnLock));
		WorldWarTests.WithWorldWindows(() =>
		{
			GameObject row = StandInScene.CreateRoot("AllianceBossModesItem", 2, typeof(AllianceBossModesItem));
			try
			{
				row.SetActive(true);
				AllianceBossModesItem mode = row.GetComponent<AllianceBossModesItem>();
				mode.SetData(ExlDataMgr.AllianceBossPart.GetRowById(11));
				mode.ClickThisItem();
				AllianceBossInfoUI window = WorldUIMain.Instance.GetComponentInChildren<AllianceBossInfoUI>();
				Assert.EndsWith("[33C520]3/3[-]", window.ObjNodeSummon.LabLeftAttCount.text);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(row);
			}
		}, "Prefabs/Alliance/AllianceBossInfoUI", new[] { typeof(AllianceBossInfoUI) }, "Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The alliance boss's window (AllianceBossInfoUI, as its land's popup opens it) asks for the hurts dealt to the
	/// alliance's battle and ranks them: part 12 (open once part 11 is passed), attacked from the formation screen and
	/// not felled, ranks the role alone, first (the own row's medal), with the hit points the battle lost.
	/// </summary>
	[Fact]
	public void TheAllianceBossWindowRanksTheHurtsDealtToIt()
	{
		CreateAlliance("Hurt Fleet", "HF");
		WorldWarTests.Fleet();
		PBPoint at = new PBPoint { x = Me().point.x + 1, y = Me().point.y + 1 };
		for (int part = 11; part <= 12; part++)
		{
			Assert.True(GameSendMsg.C2SAllianceBossSummon(Game.AlliancesMgr.AllianceInfo.id, 1, part, at.x, at.y));
			Assert.True(Pump(() => Game.AlliancesBossMgr.IfOwnAllianceBoss()));
			MarchOn(new PBRss { type = WorldWarHandlers.TYPE_ALLIANCE_BOSS, wonderId = part, allianceId = Game.AlliancesMgr.AllianceInfo.id, point = at });
		}
		PBAllianceBossBattle battle = Game.AlliancesBossMgr.BossBattleInfo;
		Assert.Equal(12, battle.partId);
		WorldWarTests.WithWorldWindows(() =>
		{
			// the own row's labels and the rows' backdrop sprites, as the prefabs hold them
			WorldBossDamageItem mine = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/Alliance/AllianceBossInfoUI"]).GetComponent<AllianceBossInfoUI>().ObjNodeNormal.MyDamageItem;
			StandInScene.FillReferences(mine, 1);
			mine.Back.AddComponent<UISprite>();
			((GameObject)GameAssetCache.CachePrefabs["Prefabs/WorldBoss/WorldBossDamageItem"]).GetComponent<WorldBossDamageItem>().Back.AddComponent<UISprite>();
			Game.AlliancesBossMgr.SelectWorldMonster(new PBRss { type = WorldWarHandlers.TYPE_ALLIANCE_BOSS, wonderId = 12, allianceId = battle.allianceId, point = at });
			Assert.True(Pump(() => Game.AlliancesBossMgr.HasBattleRankInfo(battle.battleId)));
			PBAllianceBossHurtRanker hurt = Assert.Single(Game.AlliancesBossMgr.BossHurtRanks);
			Assert.Equal(Me().role_id, hurt.roleId);
			Assert.True(hurt.totalHurt > 0);
			Assert.Equal(Game.AlliancesBossMgr.BossBattleInfo.lostHp, hurt.totalHurt);
			mine = WorldUIMain.Instance.GetComponentInChildren<AllianceBossInfoUI>().ObjNodeNormal.MyDamageItem;
			Assert.Equal("paihang1", mine.MyBack.spriteName);
			Assert.Equal("(HF)" + Me().city_name, mine.Dec2.text);
			Assert.Equal(hurt.totalHurt.ToQianFenHaoString(), mine.Dec3.text);
		}, "Prefabs/WorldBoss/WorldBossDamageItem", new[] { typeof(WorldBossDamageItem) }, "Prefabs/Alliance/AllianceBossInfoUI", new[] { typeof(AllianceBossInfoUI) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The small wonder of the MinWonder row comes with the entry, open; an attack from the formation screen beats
	/// its guards: the land is the role's alliance's, and the damage dealt is the role's points there (the reward
	/// window's ask). The mark panel's row (WorldMinMiracleMarkPanel, as the small wonder's button opens it) marks
	/// it for the alliance (its mark button), after the alliance's marks are asked.
	/// </summary>
	[Fact]
	public void ASmallWonderWonIsHeldAndMarked()
	{
		// sent after the entry's answers
		Assert.True(Pump(() => Game.MiracleMgr.MinWoderList.Count == 1));
		S2CMinWonderInfo wonder = Game.MiracleMgr.MinWoderList[0];
		Assert.Equal(WorldWarHandlers.MIN_WONDER_OPEN, wonder.state);
		CreateAlliance("Wonder Fleet", "WF");
		WorldWarTests.Fleet();
		MarchOn(new PBRss { type = WorldWarHandlers.TYPE_MIN_WONDER, wonderId = wonder.wonderId, point = wonder.wonderPoint });
		PBIntKeyValue score = null;
		Game.OnS2CWONDER_SEE_SCORE scored = s => score = s;
		Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event += scored;
		try
		{
			Assert.True(GameSendMsg.C2S_Minwonder_see_Score(wonder.wonderId));
			Assert.True(Pump(() => score != null));
		}
		finally
		{
			Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event -= scored;
		}
		Assert.Equal(WorldWarHandlers.WONDER_GUARDS * 60, score.value);

		Assert.True(GameSendMsg.SendRequestMarkState());
		Assert.True(Pump(() => Game.AlliancesMgr.MarkState != null));
		WorldWarTests.WithWorldWindows(() =>
		{
			WorldUnit unit = World.TransformLandToUnit(wonder.wonderPoint.x, wonder.wonderPoint.y);
			World.Instance.GotoMyPosition();
			Assert.True(Pump(() => World.Instance.GetWorldLandData(unit.x, unit.y, false) != null && World.Instance.GetWorldLandData(unit.x, unit.y, false).res != null));
			Assert.Equal(Game.AlliancesMgr.AllianceInfo.id, World.Instance.GetWorldLandData(unit.x, unit.y, false).res.allianceId);

			WorldMinMiracleMarkPanel panel = (WorldMinMiracleMarkPanel)WorldUIMain.Instance.OpenWindowsBase("Prefabs/MinMiracle/WorldMinMiracleMarkPanel");
			panel.Init(true);
			WorldMinMiracleMarkList row = panel.Table.GetComponentInChildren<WorldMinMiracleMarkList>();
			Assert.Equal(wonder.wonderId, row.CurWonderId);
			row.OnClickMarkBtn();
			Assert.True(Pump(() => Game.AlliancesMgr.MarkState.selectId == wonder.wonderId));
			Assert.True(row.SelectMarkSpr.activeSelf);
		}, "Prefabs/MinMiracle/WorldMinMiracleMarkPanel", new[] { typeof(WorldMinMiracleMarkPanel) }, "Prefabs/MinMiracle/WorldMinMiracleMarkList", new[] { typeof(WorldMinMiracleMarkList) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>The league's battle times listed, and the role's new alliance signed up for the first.</summary>
	private static void SignUp()
	{
		CreateAlliance("League Fleet", "LF");
		Assert.True(GameSendMsg.C2SGetBattleTimes());
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetTimeCompetitionBeanList() != null && Game.LeagueMatchMgr.GetTimeCompetitionBeanList().Count == WorldWarHandlers.LEAGUE_TIMES.Length));
		Assert.True(GameSendMsg.C2SBattleSignUp(WorldWarHandlers.LEAGUE_TIMES[0]));
	}

	/// <summary>
	/// The activity button's ask for the league's red mark (LeagueMatchMgr.GetNeedRedPoint), while the sign-up's
	/// answer is on its way, finds the alliance signed and the role not confirmed: the mark is on; the sign-up's
	/// answer confirms the role (LeagueMatchMgr.BattleSignup), which takes it off.
	/// </summary>
	[Fact]
	public void TheLeagueMarkAsksToConfirmTheSignUp()
	{
		Assert.Equal(LeagueMatchState.SignUp, Game.LeagueMatchMgr.GetBean().GetState());
		SignUp();
		// the mark as the league's tile reads it on the answer (LeagueMatchItem.ConfirmedState)
		bool? marked = null;
		Game.OnS2CBattleNeedConfirmSignup told = answer => marked = Game.LeagueMatchMgr.GetConfirmedState();
		Singleton<Game>.Instance.S2CBattleNeedConfirmSignupEvent += told;
		try
		{
			Game.LeagueMatchMgr.GetNeedRedPoint();
			Assert.True(Pump(() => marked != null));
		}
		finally
		{
			Singleton<Game>.Instance.S2CBattleNeedConfirmSignupEvent -= told;
		}
		Assert.True(marked);
		Assert.True(Pump(() => !Game.LeagueMatchMgr.GetConfirmedState()));
	}

	/// <summary>A time of a league table's row (its column's "yyyy-MM-dd HH:mm:ss", UTC), some minutes after.</summary>
	private static DateTime At(ExlData table, int id, int column, int minutes)
	{
		return DateTime.SpecifyKind(DateTime.Parse(table.GetRowById(id).GetRowField(column).ToString(), System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc).AddMinutes(minutes);
	}

	/// <summary>
	/// The stand-in's clock moved to a time (Replies.ClockOffset), the league's phase there pushed first (S2CBattleTop)
	/// when it changes; then the client's clock asked for again (it moves by frames only), which the league screen's
	/// own reckoning reads as it opens.
	/// </summary>
	private static void MoveClockTo(DateTime time, bool newPhase)
	{
		S2CBattleTop pushed = null;
		Game.OnS2CBattleTop told = top => pushed = top;
		Singleton<Game>.Instance.S2CBattleTopEvent += told;
		try
		{
			Replies.ClockOffset = time - DateTime.UtcNow;
			Assert.True(!newPhase || Pump(() => pushed != null));
		}
		finally
		{
			Singleton<Game>.Instance.S2CBattleTopEvent -= told;
		}
		Singleton<Game>.Instance.GetServerTimes();
		Assert.True(Pump(() => Math.Abs(Game.GetServerTimeMilliseconds() - new DateTimeOffset(time).ToUnixTimeMilliseconds()) < 60000));
	}

	/// <summary>The sides (DuelAllianceInfo) of a duel's block (DuelFieldInfo) of a prefab with their labels, as the prefab holds them.</summary>
	private static void FillSides<T>(string prefab, Func<T, DuelFieldInfo> duel) where T : Component
	{
		DuelFieldInfo sides = duel(((GameObject)GameAssetCache.CachePrefabs[prefab]).GetComponent<T>());
		Array.ForEach(sides.GetComponentsInChildren<DuelAllianceInfo>(true), side => StandInScene.FillReferences(side, 1));
	}

	/// <summary>The league screen (LeagueMatchPanel) opened as the world opens it.</summary>
	private static LeagueMatchPanel LeagueScreen()
	{
		GameObject screen = StandInScene.CreateRoot("LeagueMatchPanel", 1, typeof(LeagueMatchPanel));
		screen.SetActive(true);
		screen.GetComponent<LeagueMatchPanel>().Init();
		return screen.GetComponent<LeagueMatchPanel>();
	}

	/// <summary>
	/// The league's season on the stand-in's clock moved to the tables' dates, the alliance signed up: on the first
	/// duel's day the sign-up is over, the phase pushed (S2CBattleTop) making LeagueMatchMgr's phase SignUpOver; the
	/// league screen shows the duel's screen (BattleDuelWaitPanel) on the alliance's duel. The duels over, the race
	/// course begins (LeagueMatchState.RaceCourse), as the screen opened again reckons.
	/// </summary>
	[Fact]
	public void TheLeaguesCycleGoesFromTheSignUpToTheDuelAndTheRaceCourse()
	{
		SignUp();
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 1));
		Assert.Equal(LeagueMatchState.SignUp, Game.LeagueMatchMgr.GetBean().GetState());
		WorldWarTests.WithWorldWindows(() =>
		{
			FillSides<BattleDuelWaitPanel>("Prefabs/LeagueMatch/BattleDuelWaitPanel", d => d.DuelMutualInfo);
			LeagueMatchPanel screen = null;
			try
			{
				MoveClockTo(At(ExlDataMgr.BattleTime, WorldWarHandlers.LEAGUE_TIMES[0], ExlField_BattleTime.StarTime, -60), true);
				screen = LeagueScreen();
				BattleDuelWaitPanel duel = null;
				Assert.True(Frames(() => (duel = screen.GetComponentInChildren<BattleDuelWaitPanel>()) != null && duel.DuelMutualScroll.gameObject.activeSelf));
				Assert.Equal(LeagueMatchState.SignUpOver, Game.LeagueMatchMgr.GetBean().GetState());
				Assert.Equal(WorldWarHandlers.LEAGUE_TIMES[0], Game.LeagueMatchMgr.GetCurrentDuelBean().GetBattleTimeId());

				MoveClockTo(At(ExlDataMgr.BattleTime, WorldWarHandlers.LEAGUE_TIMES[WorldWarHandlers.LEAGUE_TIMES.Length - 1], ExlField_BattleTime.EndTime, 60), true);
				screen.Init();
				Assert.Equal(LeagueMatchState.RaceCourse, Game.LeagueMatchMgr.GetBean().GetState());
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
				UnityEngine.Object.DestroyImmediate(screen == null ? null : screen.gameObject);
			}
		}, "Prefabs/LeagueMatch/BattleDuelWaitPanel", new[] { typeof(BattleDuelWaitPanel) });
	}

	/// <summary>
	/// A member on the roster of its alliance's duel (the fight management's OK, C2SBattleSetMembers), the stand-in's
	/// clock in the duel's battle time, joins its arena by the duel screen's fight button (BattleDuelWaitPanel.FightClick,
	/// the button shown while the duel runs): the city goes to the arena's zone and corner, and LeagueMatchMgr counts
	/// the role in the arena (GetJoinState, the top bar's). The battle time over, its end comes to the arena
	/// (S2CBattleBermudaWarInfo, finished): the settlement window (LeagueSettlementPanel) opens on the duel, the role's
	/// alliance its blue side; leaving brings the city home.
	/// </summary>
	[Fact]
	public void ARosteredMemberJoinsTheDuelsArenaTillItsEnd()
	{
		SignUp();
		PBPoint home = new PBPoint { x = Me().point.x, y = Me().point.y };
		Assert.True(GameSendMsg.C2SBattleSetMembers(WorldWarHandlers.LEAGUE_TIMES[0], new System.Collections.Generic.List<long> { Me().role_id }));
		WorldWarTests.WithWorldWindows(() =>
		{
			// the top bar that the change of world redraws, and the main quests as LoginMain lists them (its pirate button reads them)
			GameObject scene = WorldWarTests.MainScene();
			Game.QuestMgr.Clear();
			Game.QuestMgr.InitEmpireQuestList();
			FillSides<BattleDuelWaitPanel>("Prefabs/LeagueMatch/BattleDuelWaitPanel", d => d.DuelMutualInfo);
			FillSides<LeagueSettlementPanel>("Prefabs/LeagueMatch/LeagueSettlementPanel", s => s.DuelFieldInfo);
			LeagueMatchPanel screen = null;
			try
			{
				MoveClockTo(At(ExlDataMgr.BattleTime, WorldWarHandlers.LEAGUE_TIMES[0], ExlField_BattleTime.StarTime, 30), true);
				screen = LeagueScreen();
				BattleDuelWaitPanel duel = null;
				Assert.True(Frames(() => (duel = screen.GetComponentInChildren<BattleDuelWaitPanel>()) != null && duel.FightBtn.activeSelf));
				// the role's wounded as the loading screen holds them (its enter-game's, and the bosses' fights' since), repaired
				// first with gold: the arena takes no role with wounded (JoinFight)
				Game.HospitalMgr.Init(Singleton<Game>.Instance.ays_EnterGame.wound);
				Assert.True(GameSendMsg.C2SHeal(1, Game.HospitalMgr.WoundTroopInfo.ConvertAll(t => new C2SCureTroop { id = t.id, count = t.count })));
				Assert.True(Pump(() => Game.HospitalMgr.WoundNum == 0));
				duel.FightClick();
				Assert.True(Pump(() => Game.LeagueMatchMgr.GetJoinState()));
				Assert.Equal(WorldWarHandlers.ArenaZone(WorldWarHandlers.LEAGUE_TIMES[0]), Game.LeagueMatchMgr.GetServerId());
				Assert.Equal(int.Parse(ExlDataMgr.BattleConfig.GetRowById(WorldWarHandlers.CONFIG_ARENA).GetRowField(ExlField_BattleConfig.Arg1).ToString()), Me().point.x);
				// the blue side's power as the duel's sides gave it, which the arena's end (it carries no power) keeps
				long power = Game.LeagueMatchMgr.GetCurrentDuelBean().GetBlueBABean().GetPower();

				MoveClockTo(At(ExlDataMgr.BattleTime, WorldWarHandlers.LEAGUE_TIMES[0], ExlField_BattleTime.EndTime, 30), false);
				LeagueSettlementPanel settlement = null;
				Assert.True(Pump(() => (settlement = WorldUIMain.Instance.GetComponentInChildren<LeagueSettlementPanel>()) != null));
				Assert.Equal(Game.AlliancesMgr.AllianceInfo.id, Game.LeagueMatchMgr.GetCurrentDuelBean().GetBlueBABean().GetAllianceId());
				Assert.Equal(power, Game.LeagueMatchMgr.GetCurrentDuelBean().GetBlueBABean().GetPower());
				Assert.StartsWith("(LF)League Fleet", settlement.DuelFieldInfo.blueAllianceInfo.NameLabel.text);
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
				UnityEngine.Object.DestroyImmediate(screen == null ? null : screen.gameObject);
			}
			Assert.True(GameSendMsg.C2SBattleLeaveBermudaWar());
			Assert.True(Pump(() => !Game.LeagueMatchMgr.GetJoinState()));
			Assert.Equal(home.x, Me().point.x);
			UnityEngine.Object.DestroyImmediate(scene);
		}, "Prefabs/LeagueMatch/BattleDuelWaitPanel", new[] { typeof(BattleDuelWaitPanel) }, "Prefabs/LeagueMatch/LeagueSettlementPanel", new[] { typeof(LeagueSettlementPanel) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The season over (the BattleCycle row's end), the league screen (LeagueMatchPanel) finds the ranking's show
	/// (EndShow) and gives way to the ranking screen (RankingPromotionPanel), which lists the alliance signed up.
	/// </summary>
	[Fact]
	public void TheSeasonsEndOpensTheRankingScreen()
	{
		SignUp();
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSignUpTimeComBean().Count == 1));
		WorldWarTests.WithWorldWindows(() =>
		{
			// the top bar whose pirate button the opening window hides its finger on (and the main quests it reads), the bottom bar's quest view it sets
			GameObject scene = WorldWarTests.MainScene();
			StandInScene.FillReferences(WorldUIMain.Instance.BottomUI, 1);
			Game.QuestMgr.Clear();
			Game.QuestMgr.InitEmpireQuestList();
			LeagueMatchPanel screen = null;
			try
			{
				MoveClockTo(At(ExlDataMgr.BattleCycle, WorldWarHandlers.LEAGUE_SEASON, ExlField_BattleCycle.BattleEndTime, 60), true);
				screen = LeagueScreen();
				RankingPromotionPanel ranking = null;
				Assert.True(Frames(() => (ranking = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<RankingPromotionPanel>()) != null));
				Assert.Equal(LeagueMatchState.EndShow, Game.LeagueMatchMgr.GetBean().GetState());
				CrossScoreItem first = ranking.ScoreParent.GetComponentsInChildren<CrossScoreItem>(true)[0];
				Assert.True(Pump(() => first.Dec2.text.StartsWith("(LF)League Fleet")));
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
				UnityEngine.Object.DestroyImmediate(screen == null ? null : screen.gameObject);
				UnityEngine.Object.DestroyImmediate(scene);
			}
		}, "Prefabs/CrossServer/CrossScoreItem", new[] { typeof(CrossScoreItem) }, "Prefabs/LeagueMatch/RankingPromotionPanel", new[] { typeof(RankingPromotionPanel) },
			"Prefabs/CommonPrefab/BackPanel", new[] { typeof(UIPanel) });
	}

	/// <summary>
	/// The race course's win ranking (StormAllRankDetail, as the race course's item opens it) lists the alliances of
	/// the race, those that picked its storm war times.
	/// </summary>
	[Fact]
	public void TheRaceCoursesRankingListsItsAlliances()
	{
		CreateAlliance("Storm Fleet", "SF");
		Assert.True(GameSendMsg.C2SSetBattleSelectTime(new System.Collections.Generic.List<int> { 1, 2 }));
		GameObject screen = StandInScene.CreateRoot("StormAllRankDetail", 2, typeof(StormAllRankDetail));
		try
		{
			Game.LeagueMatchMgr.CycleRank = Game.LeagueMatchMgr.CycleRankAll = null;
			screen.SetActive(true);
			StandInPlayer.Frame();
			Assert.True(Pump(() => (Game.LeagueMatchMgr.CycleRankAll ?? Game.LeagueMatchMgr.CycleRank) != null));
			S2CBattleCycleRankInfo first = Assert.Single((Game.LeagueMatchMgr.CycleRankAll ?? Game.LeagueMatchMgr.CycleRank).rank);
			Assert.Equal(Game.AlliancesMgr.AllianceInfo.id, first.allianceId);
			Assert.Equal(1, first.rank);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(screen);
		}
	}

	/// <summary>
	/// In a cross-server world (joined with its pass), the ranking window of its zone (CrossServerDetail, as the
	/// cross-server screen's ranking button opens it) lists the zone's roles, the role among them with its points: the
	/// damage its attack from the formation screen dealt to the world boss there (250 hit points left, not its 5 whole ships' 300).
	/// </summary>
	[Fact]
	public void TheCrossServerRankingListsTheZonesRoles()
	{
		Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.MELEE_PASS + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.MELEE_PASS) == 1));
		Assert.True(GameSendMsg.C2SJoinUniverseWar(1));
		Assert.True(Pump(() => Game.CrossServerMgr.CurrentWorldServer == (int)WorldMarchType.MeleeWorldOne));
		Assert.True(Pump(() => Game.WorldBossMgr.WorldBossActivityList.Count == 1));
		PBWorldBoss boss = Game.WorldBossMgr.WorldBossActivityList[0];
		WorldWarHandlers.Shared world = ServerWorld();
		world.WorldBosses[boss.worldBossId].lost_hp = world.WorldBosses[boss.worldBossId].max_hp - 250;
		WorldWarTests.Fleet();
		PBRss land = new PBRss { type = WorldWarHandlers.TYPE_WORLD_BOSS, wonderId = boss.worldBossId, point = new PBPoint { x = WorldWarHandlers.WORLD_BOSS_X, y = WorldWarHandlers.WORLD_BOSS_Y } };
		WorldWarTests.WithWorldWindows(() => SendFormation(land, () => true), "Prefabs/Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) });
		try
		{
			// the way from the zone's city is long: the stand-in's clock moved past the arrival
			Replies.ClockOffset = TimeSpan.FromSeconds(WorldWarTests.MyMarch().targetTime + 1);
			Assert.True(Pump(() => Game.WorldBossMgr.GetWorldBossActivity(boss.worldBossId).state == (int)BossState.Dead));
		}
		finally
		{
			Replies.ClockOffset = TimeSpan.Zero;
		}
		WorldWarTests.WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("CrossServerDetail", 2, typeof(CrossServerDetail));
			// its own row and the two above, as its prefab holds them
			screen.GetComponent<CrossServerDetail>().MyRanks = Array.ConvertAll(new int[3], i => StandInScene.CreateRoot("MyRank", 1, typeof(WorldBossHistroyItem)).GetComponent<WorldBossHistroyItem>());
			screen.SetActive(true);
			screen.GetComponent<CrossServerDetail>().InitCrossWorldRankDetailUI((int)WorldMarchType.MeleeWorldOne, new S2CCommonRanking());
			Assert.True(Pump(() => screen.GetComponent<CrossServerDetail>().table.GetComponentsInChildren<WorldBossHistroyItem>().Length == 2));
			WorldBossHistroyItem row = screen.GetComponent<CrossServerDetail>().table.GetComponentsInChildren<WorldBossHistroyItem>()[1];
			Assert.Contains(Me().city_name, row.Dec2.text);
			Assert.Equal("250", row.Dec3.text);
			UnityEngine.Object.DestroyImmediate(screen);
		}, "Prefabs/WorldBoss/WorldBossHistroyItem", new[] { typeof(WorldBossHistroyItem) });
	}

	/// <summary>
	/// A war zone of 21 roles, the role last with no points: the ranking window (CrossServerDetail, opened as the
	/// cross-server screen's button opens it, with no scores of the zone cached and with them) lists the first page; pulled
	/// to its next page (GetNextPage) it shows that page's one row, the role's, as place 21 and marks it as the role's own.
	/// The alliances' ranking (CrossServerAllianceDetail), with a 21st alliance, shows it as place 21 on its next page.
	/// </summary>
	[Fact]
	public void TheCrossServerRankingsNextPageGoesOnFromTheFirst()
	{
		Assert.True(GMCommon.Execute("additem " + WorldWarHandlers.MELEE_PASS + " 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(WorldWarHandlers.MELEE_PASS) == 1));
		Assert.True(GameSendMsg.C2SJoinUniverseWar(1));
		int zone = (int)WorldMarchType.MeleeWorldOne;
		Assert.True(Pump(() => Game.CrossServerMgr.CurrentWorldServer == zone));
		WorldWarHandlers.Shared world = ServerWorld();
		world.ZonePoints[zone] = new System.Collections.Generic.Dictionary<long, long>();
		for (int i = 1; i <= WorldWarHandlers.MELEE_PAGE; i++)
		{
			WorldWarHandlers rival = new WorldWarHandlers(world);
			rival.PlaceCity(new PBRoleInfo { role_id = 900000 + i, city_name = "Rival " + i, zone = zone });
			PBAlliance own = new PBAlliance { id = 800000 + i, tag = "R" + i, name = "Rivals " + i };
			rival.Alliance = () => own;
			world.ZonePoints[zone][900000 + i] = 100 * i;
		}
		S2CCommonRanking scores = null;
		Game.OnS2CCrossServerRankShow got = r => scores = r;
		Singleton<Game>.Instance.OnS2CCrossServerRankShowEve += got;
		Assert.True(GameSendMsg.C2SUniverseRankShow(zone));
		Assert.True(Pump(() => scores != null));
		Singleton<Game>.Instance.OnS2CCrossServerRankShowEve -= got;
		WorldWarTests.WithWorldWindows(() =>
		{
			GameObject screen = StandInScene.CreateRoot("CrossServerDetail", 2, typeof(CrossServerDetail));
			CrossServerDetail detail = screen.GetComponent<CrossServerDetail>();
			detail.MyRanks = Array.ConvertAll(new int[3], i => StandInScene.CreateRoot("MyRank", 1, typeof(WorldBossHistroyItem)).GetComponent<WorldBossHistroyItem>());
			screen.SetActive(true);
			// first with no scores of the zone cached, as the button opens it before they come, then shown again with them
			detail.InitCrossWorldRankDetailUI(zone, null);
			Assert.True(Pump(() => detail.table.GetComponentsInChildren<WorldBossHistroyItem>().Length == 1 + WorldWarHandlers.MELEE_PAGE));
			screen.SetActive(false);
			screen.SetActive(true);
			detail.InitCrossWorldRankDetailUI(zone, scores);
			Assert.True(Pump(() => detail.table.GetComponentsInChildren<WorldBossHistroyItem>().Length == 1 + WorldWarHandlers.MELEE_PAGE));
			detail.GetNextPage();
			Assert.True(Pump(() => detail.table.GetComponentsInChildren<WorldBossHistroyItem>().Length == 2));
			WorldBossHistroyItem row = detail.table.GetComponentsInChildren<WorldBossHistroyItem>()[1];
			Assert.Contains(Me().city_name, row.Dec2.text);
			Assert.Equal("21", row.Dec1.text);
			// the own row's colour
			Assert.Equal(new Color(255.0f / 255.0f, 152.0f / 255.0f, 83.0f / 255.0f), row.Dec1.color);
			UnityEngine.Object.DestroyImmediate(screen);
			// the alliances' ranking, a 21st alliance on its second page
			WorldWarHandlers last = new WorldWarHandlers(world);
			last.PlaceCity(new PBRoleInfo { role_id = 900100, city_name = "Rival last", zone = zone });
			last.Alliance = () => new PBAlliance { id = 800100, tag = "RL", name = "Rivals last" };
			world.ZonePoints[zone][900100] = 1;
			GameObject alliances = StandInScene.CreateRoot("CrossServerAllianceDetail", 2, typeof(CrossServerAllianceDetail));
			alliances.SetActive(true);
			CrossServerAllianceDetail allianceDetail = alliances.GetComponent<CrossServerAllianceDetail>();
			allianceDetail.InitCrossWorldRankDetailUI(zone, null);
			Assert.True(Pump(() => allianceDetail.table.GetComponentsInChildren<CrossServerAllianceRankItem>().Length == WorldWarHandlers.MELEE_PAGE));
			allianceDetail.GetNextPage();
			Assert.True(Pump(() => allianceDetail.table.GetComponentsInChildren<CrossServerAllianceRankItem>()[0].propertyName.text.Contains("Rivals last")));
			Assert.Equal("21", allianceDetail.table.GetComponentsInChildren<CrossServerAllianceRankItem>()[0].RankLabel.text);
			UnityEngine.Object.DestroyImmediate(alliances);
		}, "Prefabs/WorldBoss/WorldBossHistroyItem", new[] { typeof(WorldBossHistroyItem) }, "Prefabs/CrossServer/CrossServerAllianceRankItem", new[] { typeof(CrossServerAllianceRankItem) });
	}

	/// <summary>The role's alliance picks the storm war's first time (C2SSetBattleSelectTime), which enters it in the race course.</summary>
	private static void PickStormTime()
	{
		System.Collections.Generic.List<PBBattleSelectTimeInfo> before = Game.LeagueMatchMgr.GetSelectTimeList();
		Assert.True(GameSendMsg.C2SSetBattleSelectTime(new System.Collections.Generic.List<int> { 1 }));
		Assert.True(Pump(() => Game.LeagueMatchMgr.GetSelectTimeList() != before));
	}

	/// <summary>
	/// Three alliances in the race course (the role's and two beside it, each picking a storm war time), the stand-in's
	/// clock moved into its second group (the RaceCourse row's first group's days after the duels' end): the group
	/// pushed (S2CBattleTop) keeps the race course on (the league's item, LeagueMatchItem); its screen (StormReadyTime,
	/// as the league's item opens it there) shows the second round's day and its pair; its win ranking
	/// (StormAllRankDetail) puts the first round's winner first, its one win, the others none, and the second round's
	/// pair holds that winner.
	/// </summary>
	[Fact]
	public void TheRaceCoursesSecondRoundFollowsTheFirstRoundsWin()
	{
		CreateAlliance("Race Fleet", "RF");
		PickStormTime();
		Beside("device-race-rival", () =>
		{
			CreateAlliance("Race Rival", "RR");
			PickStormTime();
		});
		Beside("device-race-third", () =>
		{
			CreateAlliance("Race Third", "RT");
			PickStormTime();
		});
		int days = int.Parse(ExlDataMgr.RaceCourse.GetRowById(WorldWarHandlers.LEAGUE_SEASON).GetRowField(ExlField_RaceCourse.Time_2).ToString());
		GameObject screen = StandInScene.CreateRoot("StormReadyTime", 1, typeof(StormReadyTime));
		// its date toggle's prefab: a radio button whose second child is the date's label
		GameObject toggle = StandInScene.CreateRoot("ToggleItem", 0, typeof(UIRadioButton));
		new GameObject("Background").transform.SetParent(toggle.transform, false);
		new GameObject("Date").AddComponent<UILabel>().transform.SetParent(toggle.transform, false);
		GameObject ranking = StandInScene.CreateRoot("StormAllRankDetail", 2, typeof(StormAllRankDetail));
		GameObject item = StandInScene.CreateRoot("LeagueMatchItem", 1, typeof(LeagueMatchItem));
		try
		{
			MoveClockTo(At(ExlDataMgr.BattleTime, WorldWarHandlers.LEAGUE_TIMES[WorldWarHandlers.LEAGUE_TIMES.Length - 1], ExlField_BattleTime.EndTime, days * 24 * 60 + 60), true);
			// the league's item on the activity list, whose countdown reckons the phase again each frame
			item.SetActive(true);
			Assert.True(Frames(() => Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse));
			StormReadyTime race = screen.GetComponent<StormReadyTime>();
			race.ToggleItemTemp = toggle;
			screen.SetActive(true);
			StandInPlayer.Frame();
			Assert.True(Pump(() => race.ToggleGrid.transform.childCount == 1));
			// the second round's pair, as LeagueMatchMgr keeps the race course's times from the same answer
			Assert.Equal(2, Assert.Single(Game.LeagueMatchMgr.GetTimeCompetitionBeanList()).GetAllianceList().Count);

			Game.LeagueMatchMgr.CycleRank = Game.LeagueMatchMgr.CycleRankAll = null;
			ranking.SetActive(true);
			StandInPlayer.Frame();
			Assert.True(Pump(() => (Game.LeagueMatchMgr.CycleRankAll ?? Game.LeagueMatchMgr.CycleRank) != null));
			System.Collections.Generic.List<S2CBattleCycleRankInfo> wins = (Game.LeagueMatchMgr.CycleRankAll ?? Game.LeagueMatchMgr.CycleRank).rank;
			Assert.Equal(new[] { 1, 0, 0 }, wins.ConvertAll(w => w.win).ToArray());
			// the first round's winner is in the second round's pair
			Assert.Contains(Game.LeagueMatchMgr.GetTimeCompetitionBeanList()[0].GetAllianceList(), a => a.allianceId == wins[0].allianceId);
		}
		finally
		{
			Replies.ClockOffset = TimeSpan.Zero;
			Array.ForEach(new[] { screen, toggle, ranking, item }, UnityEngine.Object.DestroyImmediate);
		}
	}
}
