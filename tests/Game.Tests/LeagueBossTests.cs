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
		PBWorldBoss boss = Assert.Single(Game.WorldBossMgr.WorldBossActivityList);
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
}
