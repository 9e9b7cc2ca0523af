// The bosses, the small wonders, the league after its sign-up and the cross-server war's rankings through the
// game's own request senders and reply handlers, against the game server stand-in's world part
// (stubs/GameServer/WorldWarHandlers.Bosses and .League): the world boss and the small wonder, listed at entry and
// fought by marches sent from the formation screen (WorldArmSendFormationUI); the alliance boss's part fought and
// passed, its kill time on the kill-time ranking (AllianceBossRankUI); the small wonders' marks
// (MinMiracleEnterUI, WorldMinMiracleMarkList); the league's confirm mark, the race course's times and win ranking
// (StormReadyTime, StormAllRankDetail), the duel's roster, the arena's join; the cross-server war's ranking
// (CrossServerDetail). The world's windows and the fleet are WorldWarTests' (WithWorldWindows, Fleet).
using System;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class LeagueBossTests : GameSession
{
	private readonly GameObject _WorldObj;

	public LeagueBossTests()
	{
		EnterGame("device-league-boss-test");
		// the world map object of the main scene, as the scene would hold it
		_WorldObj = new GameObject("World");
		_WorldObj.AddComponent<World>();
		Assert.True(GameSendMsg.C2SReloadMyMarchsInfo());
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0));
	}

	public override void Dispose()
	{
		UnityEngine.Object.DestroyImmediate(_WorldObj);
		base.Dispose();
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

	private static void SendFormation(PBRss land)
	{
		WorldUnit unit = World.TransformLandToUnit(land.point.x, land.point.y);
		WorldArmSendFormationUI send = StandInScene.CreateRoot("WorldArmSendFormationUI", 1, typeof(WorldArmSendFormationUI)).GetComponent<WorldArmSendFormationUI>();
		send.gameObject.SetActive(true);
		send.Init(land, unit.x, unit.y);
		send.SetFormationID(1);
		send.OnMarchGo();
		Assert.True(Pump(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 1));
		Assert.True(WorldWarTests.PumpMarch(() => Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0));
		UnityEngine.Object.DestroyImmediate(send.gameObject);
	}

	/// <summary>
	/// The world boss of the WorldBoss row comes with the entry (AllWorldBoss); an attack from the formation screen on
	/// its land fights it and, its BossHP hit points gone, it falls to the role (UpdateWorldBoss), whose kill reward
	/// (BOSSReward's Kill_ID) comes into the bag; its damage ranking (the boss window's drawer) ranks the role first.
	/// </summary>
	[Fact]
	public void AnAttackFellsTheWorldBossAndRanksItsDamage()
	{
		// sent after the entry's answers
		Assert.True(Pump(() => Game.WorldBossMgr.WorldBossActivityList.Count == 1));
		PBWorldBoss boss = Game.WorldBossMgr.WorldBossActivityList[0];
		Assert.Equal((int)BossState.Start, boss.state);
		int owned = Game.ItemsMgr.ItemOwnCount(1001);
		WorldWarTests.Fleet();
		MarchOn(new PBRss { type = WorldWarHandlers.TYPE_WORLD_BOSS, wonderId = boss.worldBossId, point = new PBPoint { x = WorldWarHandlers.WORLD_BOSS_X, y = WorldWarHandlers.WORLD_BOSS_Y } });
		boss = Game.WorldBossMgr.GetWorldBossActivity(boss.worldBossId);
		Assert.Equal((int)BossState.Dead, boss.state);
		Assert.Equal(Me().role_id, boss.killerId);
		Assert.Equal(owned + 2, Game.ItemsMgr.ItemOwnCount(1001));

		S2CCommonRanking ranking = null;
		Game.OnS2CWorldBossRanking ranked = r => ranking = r;
		Singleton<Game>.Instance.S2CWorldBossRankingEve += ranked;
		try
		{
			Assert.True(GameSendMsg.GetWorldBossRanking(boss.worldBossId));
			Assert.True(Pump(() => ranking != null));
		}
		finally
		{
			Singleton<Game>.Instance.S2CWorldBossRankingEve -= ranked;
		}
		Assert.Equal(1, ranking.selfRank);
		Assert.Equal(boss.max_hp, ranking.selfData.value);
	}

	/// <summary>
	/// The alliance's boss summoned to the part 11, an attack from the formation screen on it (the land type 105 that
	/// AllianceBossMgr.AttackAllianceBoss makes) takes its hit points and passes the part: the alliance's bosses
	/// (the boss screen's ask) hold it passed, which opens part 12 (its PrePartID); the kill-time ranking window
	/// (AllianceBossRankUI, its first grade's tab) ranks the alliance first with the time since the summon.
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
		MarchOn(new PBRss { type = WorldWarHandlers.TYPE_ALLIANCE_BOSS, wonderId = 11, allianceId = Game.AlliancesMgr.AllianceInfo.id, point = at });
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
}
