// Stands in for the game server's bosses and small wonders (not rebuilt), a piece of the world part
// (WorldWarHandlers): the world bosses of the WorldBoss rows on the map (land type 102, their hit points the
// BossHP row's), whose attack marches fight them with the world part's Fight and take their hit points, the
// damage kept per role and alliance, the boss's window (its place, hit points and the role's rank), its
// damage ranking and the bosses fallen (their killers), the BOSSReward row's kill reward by mail when one
// falls, the role's attack limit (GameConfig 1628: Arg2 attacks in Arg1 seconds from the first, told at entry
// and after each attack, one more refused with the client's code), each carrier's cool-down on a boss after its attack
// (GameConfig 155's Arg2 seconds, told at entry and after the attack, an attack by it meanwhile refused with the
// client's code); the alliance boss (the social part's
// summoned battle): its land (type 105) on the map from its summon (AllianceBossSummoned), its part's first
// monster out at once, an attack on its part fights it and takes its hit points, each role's hurt kept for the
// battle's hurt ranking (AllianceBossHurts), each carrier's cool-down after its attack (GameConfig 228's Arg1 seconds,
// told with the battle's change and the boss's info, an attack by it meanwhile refused with the client's code), the part passed and its land gone when they are gone (the next
// part, PrePartID, opens), its kill time kept for the kill-time ranking (the alliance's or the server's, paged
// by GameConfig 226), the boss fled and its land gone once its time is up (AllianceBossTimeUp, from the world part's
// tick); the small wonders of
// the MinWonder rows on the map (land type 101), held by the alliance whose march wins there, its points
// (the damage dealt there) and their reward row (MinWonderPointReward), the alliance's attack marks.
// Boss(request id, body, role) gives the replies; BossesEntered(role) what the entry sends.
// The wonder's live view of the marches at it (S2CWonderMarchs, asked by C2S_GET_WONDER_MARCHES) is not served:
// its only asker, WorldLandWonderUI's view-army button, sits in a window nothing opens (WorldUIMain.WorldLandWonderInfo).
using System;
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>Land types of a small wonder, a world boss and an alliance boss's part (WorldLandObj, WorldArmSendFormationUI).</summary>
		public const int TYPE_MIN_WONDER = 101, TYPE_WORLD_BOSS = 102, TYPE_ALLIANCE_BOSS = 105;
		/// <summary>Where the world boss stands (land point).</summary>
		public const int WORLD_BOSS_X = 264, WORLD_BOSS_Y = 1008;
		/// <summary>The warship (Ship row) whose Health counts a boss's or a small wonder's guard's hit points in a fight.</summary>
		public const int BOSS_SHIP = 101;
		/// <summary>The guards of a small wonder no alliance holds: BOSS_SHIP warships.</summary>
		public const int WONDER_GUARDS = 2;
		/// <summary>A small wonder open to attack (MiracleMgr marks states 3 and 6), and the world boss up, dead (BossState).</summary>
		public const int MIN_WONDER_OPEN = 3, BOSS_UP = 0, BOSS_DEAD = 1;
		/// <summary>The GameConfig row of the alliance boss's kill-time ranking: Arg1 the most ranked, Arg2 a page.</summary>
		public const int CONFIG_BOSS_RANK = 226;
		/// <summary>The kill-time ranking of the own alliance, of the server (AllianceBossRankUI's opt).</summary>
		public const int RANK_ALLIANCE = 0, RANK_SERVER = 1;
		/// <summary>The GameConfig row of the world boss's attack limit (ConfigID.World_Boss_Attack): Arg1 its seconds, Arg2 the attacks in them.</summary>
		public const int CONFIG_BOSS_LIMIT = 1628;
		/// <summary>The client's refusal of a world boss attack beyond the limit (DockFormationlist shows it).</summary>
		public const int BOSS_LIMIT_REACHED = -127167;
		/// <summary>The GameConfig row of a carrier's cool-down between its attacks on a world boss: Arg2 its seconds (WorldBossMgr.GetWorldBossCDTime).</summary>
		public const int CONFIG_BOSS_CD = 155;
		/// <summary>The client's refusal of a march whose carrier is cooling down from a boss attack (DockFormationInfo.OnMarchGo).</summary>
		public const int BOSS_CD_RUNNING = -127047;
		/// <summary>The GameConfig row of a carrier's cool-down between its attacks on the alliance boss: Arg1 its seconds (AllianceBossMgr.GetWorldBossCDTime).</summary>
		public const int CONFIG_ALLIANCE_BOSS_CD = 228;

		public static readonly int[] BossRequests =
		{
			C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_KILLTIME_RANK,
			C2S_ActionEnumEnum.C2S_WORLD_BOSS_POINT,
			C2S_ActionEnumEnum.C2S_WORLD_BOSS_RANKING,
			C2S_ActionEnumEnum.C2S_WORLD_BOSS_RECORDS,
			C2S_ActionEnumEnum.C2S_ALLIANCE_MIN_WONDER_STATE,
			C2S_ActionEnumEnum.C2S_ALLIANCE_MIN_WONDER_SELECT,
			C2S_ActionEnumEnum.C2S_MINWONDER_SEE_SCORE,
		};

		/// <summary>What the bosses and small wonders keep for the server.</summary>
		public partial class Shared
		{
			/// <summary>The world bosses (up or fallen), by their id.</summary>
			public readonly Dictionary<int, PBWorldBoss> WorldBosses = new Dictionary<int, PBWorldBoss>();
			/// <summary>Each world boss's damage: by boss, by role (value the damage, with its alliance).</summary>
			public readonly Dictionary<int, Dictionary<long, PBRanker>> BossDamage = new Dictionary<int, Dictionary<long, PBRanker>>();
			/// <summary>The alliance boss parts' best kill times: by "boss:grade", by alliance (value the seconds).</summary>
			public readonly Dictionary<string, Dictionary<long, PBRanker>> BossKills = new Dictionary<string, Dictionary<long, PBRanker>>();
			/// <summary>The small wonders, by id (their land carries the holding alliance).</summary>
			public readonly Dictionary<int, S2CMinWonderInfo> MinWonders = new Dictionary<int, S2CMinWonderInfo>();
			/// <summary>The points each role earned at a small wonder: by wonder, by role.</summary>
			public readonly Dictionary<int, Dictionary<long, int>> MinWonderPoints = new Dictionary<int, Dictionary<long, int>>();
			/// <summary>Each alliance's small-wonder marks (the one to gather at, the one attacked).</summary>
			public readonly Dictionary<long, S2CAllianceMinWonderState> MinWonderMarks = new Dictionary<long, S2CAllianceMinWonderState>();
			/// <summary>The hurts dealt to the alliance bosses: by battle, by role (its own lock, as the social part reads them under its own).</summary>
			public readonly Dictionary<int, Dictionary<long, PBAllianceBossHurtRanker>> BossHurts = new Dictionary<int, Dictionary<long, PBAllianceBossHurtRanker>>();
			/// <summary>Each role's carriers' last attack on the alliance boss: by role, key the carrier, value the time (its own lock, as the social part reads them under its own).</summary>
			public readonly Dictionary<long, PBIntMap> AllianceBossCDs = new Dictionary<long, PBIntMap>();
		}

		/// <summary>The role's world boss attacks in the limit's time (none begun: 0s).</summary>
		private readonly S2CWorldBossLimit _BossLimit = new S2CWorldBossLimit();
		/// <summary>The role's carriers' last attack on each world boss (its cool-down's start).</summary>
		private readonly List<PBWorldBossCD> _BossCDs = new List<PBWorldBossCD>();

		/// <summary>The alliance's bosses and its battle (the social part's), which the attacks on its part hurt.</summary>
		public Func<PBAlliance, S2CAllianceBossInfos> AllianceBosses;

		/// <summary>
		/// The world bosses and small wonders go on the map once (a boss for each WorldBoss row, up till its EndTime
		/// hours from now; a small wonder for each MinWonder row, open, its land too as the popup reads it: WorldResInfo.ShowLittleWonder).
		/// </summary>
		private void PlaceBosses()
		{
			if (_World.WorldBosses.Count > 0 || ExlDataMgr.WorldBoss == null)
			{
				return;
			}
			foreach (ExlRow row in ExlDataMgr.WorldBoss.RowList)
			{
				int gdId = (int)row.GetRowField(ExlField_WorldBoss.ID);
				// its BossHP row's hit points
				ExlRow hpRow = Array.Find(ExlDataMgr.BossHP.RowList, r => (int)r.GetRowField(ExlField_BossHP.BossID) == (int)row.GetRowField(ExlField_WorldBoss.BossID));
				int hp = hpRow == null ? 0 : (int)hpRow.GetRowField(ExlField_BossHP.BossHP);
				PBWorldBoss boss = new PBWorldBoss { worldBossId = _World.WorldBosses.Count + 1, gdId = gdId, state = BOSS_UP, max_hp = hp, endTime = Now() + (int)row.GetRowField(ExlField_WorldBoss.EndTime) * 3600 };
				_World.WorldBosses[boss.worldBossId] = boss;
				PBRss land = new PBRss { point = new PBPoint { x = WORLD_BOSS_X + 2 * (boss.worldBossId - 1), y = WORLD_BOSS_Y }, type = TYPE_WORLD_BOSS, wonderId = boss.worldBossId, level = 1 };
				_Lands[Key(land.point.x, land.point.y)] = land;
			}
			foreach (ExlRow row in ExlDataMgr.MinWonder.RowList)
			{
				S2CMinWonderInfo wonder = new S2CMinWonderInfo { wonderId = (int)row.GetRowField(ExlField_MinWonder.ID), state = MIN_WONDER_OPEN, wonderPoint = new PBPoint { x = (int)row.GetRowField(ExlField_MinWonder.Coordinate_X), y = (int)row.GetRowField(ExlField_MinWonder.Coordinate_Y) } };
				_World.MinWonders[wonder.wonderId] = wonder;
				_Lands[Key(wonder.wonderPoint.x, wonder.wonderPoint.y)] = new PBRss { point = wonder.wonderPoint, type = TYPE_MIN_WONDER, wonderId = wonder.wonderId, level = 1, state = wonder.state };
			}
		}

		/// <summary>
		/// What the entry sends of this part and the league's: the league's season (LeagueEntered), the world bosses
		/// (AllWorldBoss), the small wonders (S2CMinMiracleList), the attack limit and the carriers' boss cool-downs (AllWorldBossCD).
		/// </summary>
		public List<KeyValuePair<int, object>> BossesEntered(PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = LeagueEntered(role);
			lock (_Lock)
			{
				PlaceBosses();
				PBAllWorldBoss bosses = new PBAllWorldBoss();
				bosses.worldBosses.AddRange(_World.WorldBosses.Values);
				replies.Add(Reply(S2C_ActionEnumEnum.AllWorldBoss, bosses));
				S2CMinWonderInfos wonders = new S2CMinWonderInfos();
				wonders.minWonders.AddRange(_World.MinWonders.Values);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CMinMiracleList, wonders));
				replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldBossLimit, BossLimit()));
				S2CWorldBossCDs cds = new S2CWorldBossCDs();
				cds.worldBossCDs.AddRange(_BossCDs);
				replies.Add(Reply(S2C_ActionEnumEnum.AllWorldBossCD, cds));
			}
			return replies;
		}

		/// <summary>The role's world boss attack limit now: its time and attacks, cleared once its time is over.</summary>
		private S2CWorldBossLimit BossLimit()
		{
			if (_BossLimit.cdEnd <= Now())
			{
				_BossLimit.cdStart = _BossLimit.cdEnd = _BossLimit.atkCount = 0;
			}
			return _BossLimit;
		}

		public List<KeyValuePair<int, object>> Boss(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				PlaceBosses();
				PBAlliance alliance = Alliance == null ? null : Alliance();
				PBWorldBoss boss;
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_KILLTIME_RANK:
						KillTimes(Read<C2SAllianceBossKillTimeRank>(body), alliance, replies);
						break;
					case C2S_ActionEnumEnum.C2S_WORLD_BOSS_POINT:
						if (_World.WorldBosses.TryGetValue(Read<PBInt>(body).value, out boss))
						{
							S2CCommonRanking ranked = BossRanking(boss, role);
							PBRss land = new List<PBRss>(_Lands.Values).Find(l => l.type == TYPE_WORLD_BOSS && l.wonderId == boss.worldBossId);
							replies.Add(Reply(S2C_ActionEnumEnum.WorldBossPoint, new S2CBossPoint { worldBoss = boss, bossPoint = land == null ? null : land.point, selfRank = ranked.selfRank, selfData = ranked.selfData }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_WORLD_BOSS_RANKING:
						if (_World.WorldBosses.TryGetValue(Read<PBInt>(body).value, out boss))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.WorldBossRanking, BossRanking(boss, role)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_WORLD_BOSS_RECORDS:
						// the bosses of that kind (the WorldBoss rows' BossID the history window asks with) fallen, with their killers
						int kind = Read<PBInt>(body).value;
						PBAllWorldBoss fallen = new PBAllWorldBoss();
						fallen.worldBosses.AddRange(new List<PBWorldBoss>(_World.WorldBosses.Values).FindAll(b => b.state == BOSS_DEAD && ExlField_WorldBoss.GetBossIDById(b.gdId) == kind));
						replies.Add(Reply(S2C_ActionEnumEnum.WorldBossHistroy, fallen));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_MIN_WONDER_STATE:
						if (alliance != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CMinMiracleMarkInit, Marks(alliance)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_MIN_WONDER_SELECT:
						// an officer marks the small wonder to gather at: told to every member in the game
						int selected = Read<PBInt>(body).value;
						if (alliance != null && (selected == 0 || _World.MinWonders.ContainsKey(selected)))
						{
							Marks(alliance).selectId = selected;
							TellAlliance(alliance, role, S2C_ActionEnumEnum.S2CMinMiracleMarkSelect, new PBInt { value = selected });
							replies.Add(Reply(S2C_ActionEnumEnum.S2CMinMiracleMarkSelect, new PBInt { value = selected }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MINWONDER_SEE_SCORE:
						// the role's points at the small wonder and the reward row they count toward
						int wonderId = Read<PBInt>(body).value;
						Dictionary<long, int> points;
						int mine = 0;
						if (_World.MinWonderPoints.TryGetValue(wonderId, out points))
						{
							points.TryGetValue(role.role_id, out mine);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2C_WONDER_SEE_SCORE, new PBIntKeyValue { key = (int)ExlDataMgr.MinWonderPointReward.RowList[0].GetRowField(0), value = mine }));
						break;
				}
			}
			return replies;
		}

		/// <summary>The alliance's small-wonder marks (none yet: 0).</summary>
		private S2CAllianceMinWonderState Marks(PBAlliance alliance)
		{
			S2CAllianceMinWonderState marks;
			if (!_World.MinWonderMarks.TryGetValue(alliance.id, out marks))
			{
				marks = _World.MinWonderMarks[alliance.id] = new S2CAllianceMinWonderState();
			}
			return marks;
		}

		/// <summary>
		/// The kill-time ranking of a boss's grade: the alliances' best times, shortest first (the own alliance's
		/// only, or the server's), the page asked for (GameConfig 226's Arg2 a page, no more than its Arg1), and the
		/// own alliance's place and time.
		/// </summary>
		private void KillTimes(C2SAllianceBossKillTimeRank ask, PBAlliance alliance, List<KeyValuePair<int, object>> replies)
		{
			S2CAllianceBossKillTimeRank rank = new S2CAllianceBossKillTimeRank { bossId = ask.bossId, degree = ask.degree, type = ask.type, opt = ask.opt };
			Dictionary<long, PBRanker> kills;
			List<PBRanker> all = new List<PBRanker>();
			if (_World.BossKills.TryGetValue(ask.bossId + ":" + ask.degree, out kills))
			{
				all.AddRange(kills.Values);
			}
			if (ask.opt == RANK_ALLIANCE)
			{
				all = all.FindAll(k => alliance != null && k.allianceId == alliance.id);
			}
			all.Sort((a, b) => a.value.CompareTo(b.value));
			int most = int.Parse(ExlField_GameConfig.GetArg1(CONFIG_BOSS_RANK)), page = int.Parse(ExlField_GameConfig.GetArg2(CONFIG_BOSS_RANK));
			all = all.GetRange(0, Math.Min(all.Count, most));
			int own = alliance == null ? -1 : all.FindIndex(k => k.allianceId == alliance.id);
			if (own >= 0)
			{
				rank.selfRank = own + 1;
				rank.selfData = all[own];
			}
			rank.ranking.AddRange(Page(all, ask.page, page));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossKillTimeRank, rank));
		}

		/// <summary>A world boss's damage ranking (most first) with the role's place in it.</summary>
		private S2CCommonRanking BossRanking(PBWorldBoss boss, PBRoleInfo role)
		{
			S2CCommonRanking ranking = new S2CCommonRanking { eventId = boss.worldBossId };
			Dictionary<long, PBRanker> damage;
			if (_World.BossDamage.TryGetValue(boss.worldBossId, out damage))
			{
				ranking.ranking.AddRange(damage.Values);
			}
			ranking.ranking.Sort((a, b) => b.value.CompareTo(a.value));
			int own = ranking.ranking.FindIndex(r => r.role_id == role.role_id);
			if (own >= 0)
			{
				ranking.selfRank = own + 1;
				ranking.selfData = ranking.ranking[own];
			}
			return ranking;
		}

		/// <summary>
		/// A march that arrived at a boss or a small wonder fights there (the world boss, the alliance boss's part, the
		/// small wonder's guards); and a fight fought in a cross-server world scores there (Scored).
		/// </summary>
		private void Arrived(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (march.marchType == (int)WorldMarchEnum.WorldBoss)
			{
				FightWorldBoss(march, role, replies);
			}
			else if (march.marchType == (int)WorldMarchEnum.AllianceBoss)
			{
				FightAllianceBoss(march, role, replies);
			}
			else if (march.marchType == (int)WorldMarchEnum.LittleWonder)
			{
				FightMinWonder(march, role, replies);
			}
			Scored(march, role);
		}

		/// <summary>
		/// The march's formation fights a foe of hit points left (BOSS_SHIP warships holding them): the fight kept for its
		/// replay and report and told (S2CFightScriptID), the damage dealt (no more than those hit points).
		/// </summary>
		private int FightFoe(PBMarchInfo march, PBRoleInfo role, string name, long hpLeft, List<KeyValuePair<int, object>> replies)
		{
			S2CFightTeam foe = new S2CFightTeam { name = name, level = 1 };
			int health = Stat(BOSS_SHIP, ExlField_Ship.Health);
			foe.member.Add(new S2CFightMember { pos = FIRST_SHIP_POS + 1, troopId = BOSS_SHIP, num = (int)((hpLeft + health - 1) / health), level = 1 });
			S2CFightResult fight = Fight(Attacker(role, march.formationId), foe);
			Hurt(march.formationId, fight.attaker, replies);
			march.fightId = Keep(fight, replies);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = march.fightId, arg2 = march.formationId, arg3 = fight.result.result ? 1 : 0 }));
			return _Dealt[march.fightId] = (int)Math.Min(hpLeft, foe.hp - foe.currentHp);
		}

		/// <summary>
		/// An attack on a world boss (the march's pirateId its id) takes hit points, counted in the role's attack limit (one
		/// beyond it refused, BOSS_LIMIT_REACHED) and starting its carrier's cool-down on that boss (one by the carrier while
		/// it runs refused, BOSS_CD_RUNNING); the damage is kept for the role (and its alliance). The boss's change goes
		/// to every role; when it falls, the killer is kept and the BOSSReward row's kill reward comes by mail.
		/// </summary>
		private void FightWorldBoss(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBWorldBoss boss;
			if (!_World.WorldBosses.TryGetValue(march.pirateId, out boss) || boss.state != BOSS_UP)
			{
				return;
			}
			// the limit's attacks all made in its time (begun with the first): refused
			S2CWorldBossLimit limit = BossLimit();
			if (limit.atkCount >= int.Parse(ExlField_GameConfig.GetArg2(CONFIG_BOSS_LIMIT)))
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = BOSS_LIMIT_REACHED }));
				return;
			}
			// the formation's carrier still cooling down from its last attack on this boss: refused
			S2CWarShipFormation formation = Formation(march.formationId);
			int carrier = formation == null ? 0 : formation.airCraft;
			PBWorldBossCD cd = _BossCDs.Find(c => c.productId == carrier && c.worldBossId == boss.worldBossId);
			if (carrier > 0 && cd != null && cd.lastCD + int.Parse(ExlField_GameConfig.GetArg2(CONFIG_BOSS_CD)) > Now())
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = BOSS_CD_RUNNING }));
				return;
			}
			if (carrier > 0)
			{
				if (cd == null)
				{
					_BossCDs.Add(cd = new PBWorldBossCD { worldBossId = boss.worldBossId, productId = carrier });
				}
				cd.lastCD = Now();
				replies.Add(Reply(S2C_ActionEnumEnum.UpdateOneWorldBossCD, cd));
			}
			if (limit.cdStart == 0)
			{
				limit.cdStart = Now();
				limit.cdEnd = limit.cdStart + int.Parse(ExlField_GameConfig.GetArg1(CONFIG_BOSS_LIMIT));
			}
			limit.atkCount++;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldBossLimit, limit));
			ExlRow row = ExlDataMgr.WorldBoss.GetRowById(boss.gdId);
			int damage = FightFoe(march, role, ExlDataMgr.GetTranslation(row.GetRowField(ExlField_WorldBoss.BossName).ToString()), boss.max_hp - boss.lost_hp, replies);
			boss.lost_hp += damage;
			Dictionary<long, PBRanker> damages;
			if (!_World.BossDamage.TryGetValue(boss.worldBossId, out damages))
			{
				damages = _World.BossDamage[boss.worldBossId] = new Dictionary<long, PBRanker>();
			}
			PBRanker dealt;
			if (!damages.TryGetValue(role.role_id, out dealt))
			{
				PBAlliance alliance = Alliance == null ? null : Alliance();
				dealt = damages[role.role_id] = new PBRanker { role_id = role.role_id, role_name = role.city_name, avatar = role.avatar, allianceId = alliance == null ? 0 : alliance.id, aliance_tag = alliance == null ? null : alliance.tag, aliance_name = alliance == null ? null : alliance.name };
			}
			dealt.value += damage;
			if (boss.lost_hp >= boss.max_hp)
			{
				boss.state = BOSS_DEAD;
				boss.killerId = role.role_id;
				boss.killerName = role.city_name;
				ExlRow reward = Array.Find(ExlDataMgr.BOSSReward.RowList, r => (int)r.GetRowField(ExlField_BOSSReward.BossID) == (int)row.GetRowField(ExlField_WorldBoss.BossID));
				if (reward != null)
				{
					S2CAccessory mailed = new S2CAccessory { point = march.target, rewards = new S2CActivityRewards() };
					mailed.rewards.rewards.AddRange(GiveRewards(reward.GetRowField(ExlField_BOSSReward.Kill_ID), reward.GetRowField(ExlField_BOSSReward.Kill_NUM), replies).reward);
					S2CMaillInfo mail = Report(role, (int)MailTypeEnum.INBOX_BOSS_KILL_REWARD, mailed);
					mail.group = SocialHandlers.SYSTEM_GROUP;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, mail));
				}
			}
			replies.Add(Reply(S2C_ActionEnumEnum.UpdateWorldBoss, boss));
			Tell(role, S2C_ActionEnumEnum.UpdateWorldBoss, boss);
		}

		/// <summary>
		/// An attack on the alliance's boss (its battle's part, the march's pirateId) takes the part's hit points
		/// (AllianceBossPart's PartMonsterHP for each of its monsters), the hurt kept for the role in the battle's hurts;
		/// it starts its carrier's cool-down (GameConfig 228's Arg1 seconds, whatever the part; one by the carrier while it
		/// runs refused, BOSS_CD_RUNNING), told to the attacker with the battle's change (S2CAllianceBossChange).
		/// When they are gone the boss's land leaves the map and the part is passed, which opens
		/// the part whose PrePartID it is, its week's kills counted and the time since the summon kept as the alliance's
		/// kill time of the boss's grade, if its best. The battle's change is told to the members in the game.
		/// </summary>
		private void FightAllianceBoss(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance alliance = Alliance == null ? null : Alliance();
			S2CAllianceBossInfos bosses = alliance == null || AllianceBosses == null ? null : AllianceBosses(alliance);
			PBAllianceBossBattle battle = bosses == null ? null : bosses.bossBattle;
			if (battle == null || battle.partId != march.pirateId || battle.state > AllianceBossLiveState.STATE_LIVE)
			{
				return;
			}
			if (battle.totalHp == 0)
			{
				battle.totalHp = ExlField_AllianceBossPart.GetPartMonsterSumHP(battle.partId);
			}
			// the formation's carrier still cooling down from its last attack on the alliance boss: refused
			S2CWarShipFormation formation = Formation(march.formationId);
			int carrier = formation == null ? 0 : formation.airCraft;
			lock (_World.AllianceBossCDs)
			{
				PBIntMap cds;
				if (!_World.AllianceBossCDs.TryGetValue(role.role_id, out cds))
				{
					cds = _World.AllianceBossCDs[role.role_id] = new PBIntMap();
				}
				PBIntKeyValue cd = cds.entry.Find(c => c.key == carrier);
				if (carrier > 0 && cd != null && cd.value + int.Parse(ExlField_GameConfig.GetArg1(CONFIG_ALLIANCE_BOSS_CD)) > Now())
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = BOSS_CD_RUNNING }));
					return;
				}
				if (carrier > 0)
				{
					if (cd == null)
					{
						cds.entry.Add(cd = new PBIntKeyValue { key = carrier });
					}
					cd.value = Now();
				}
			}
			int hurt = FightFoe(march, role, ExlField_AllianceBossPart.GetPartName(battle.partId), battle.totalHp - battle.lostHp, replies);
			battle.lostHp += hurt;
			battle.state = AllianceBossLiveState.STATE_LIVE;
			lock (_World.BossHurts)
			{
				Dictionary<long, PBAllianceBossHurtRanker> hurts;
				if (!_World.BossHurts.TryGetValue(battle.battleId, out hurts))
				{
					hurts = _World.BossHurts[battle.battleId] = new Dictionary<long, PBAllianceBossHurtRanker>();
				}
				PBAllianceBossHurtRanker dealt;
				if (!hurts.TryGetValue(role.role_id, out dealt))
				{
					dealt = hurts[role.role_id] = new PBAllianceBossHurtRanker { allianceId = alliance.id, roleId = role.role_id, roleName = role.city_name, allianceName = alliance.name, allianceTag = alliance.tag, allianceSymbol = alliance.symbol };
				}
				dealt.totalHurt += hurt;
				dealt.lastTime = Now();
			}
			if (battle.lostHp >= battle.totalHp)
			{
				battle.state = AllianceBossLiveState.STATE_KILLED;
				battle.diedTime = Now();
				PBAllianceBossInfo part = bosses.allInfos.Find(p => p.partId == battle.partId);
				if (part == null)
				{
					bosses.allInfos.Add(part = new PBAllianceBossInfo { allianceId = alliance.id, bossId = battle.bossId, partId = battle.partId });
				}
				part.pass = 1;
				part.weekKillNum++;
				int grade = ExlDataMgr.AllianceBossPart.GetRowById(battle.partId).GetRowFieldInt(ExlField_AllianceBossPart.PartGrade);
				Dictionary<long, PBRanker> kills;
				if (!_World.BossKills.TryGetValue(battle.bossId + ":" + grade, out kills))
				{
					kills = _World.BossKills[battle.bossId + ":" + grade] = new Dictionary<long, PBRanker>();
				}
				PBRanker best;
				int seconds = battle.diedTime - battle.startTime;
				if (!kills.TryGetValue(alliance.id, out best) || seconds < best.value)
				{
					kills[alliance.id] = new PBRanker { allianceId = alliance.id, aliance_tag = alliance.tag, aliance_name = alliance.name, aliance_icon = alliance.symbol, value = seconds };
				}
				// the boss is gone, off the map: the alliance may summon again
				bosses.bossBattle = null;
				RemoveBossLand(_World, battle.allianceId);
			}
			S2CAllianceBossBattle told = new S2CAllianceBossBattle { bossBattle = bosses.bossBattle ?? new PBAllianceBossBattle() };
			// the attacker's change carries its carriers' cool-downs
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossChange, new S2CAllianceBossChange { battle = told.bossBattle, cdTimes = AllianceBossCDs(_World, role.role_id) }));
			TellAlliance(alliance, role, S2C_ActionEnumEnum.S2CAllianceBossBattle, told);
		}

		/// <summary>The role's carriers' last attacks on the alliance boss (a copy; the social part asks it under its own lock for the boss's info).</summary>
		public static PBIntMap AllianceBossCDs(Shared world, long roleId)
		{
			PBIntMap cds = new PBIntMap();
			PBIntMap kept;
			if (world != null)
			{
				lock (world.AllianceBossCDs)
				{
					if (world.AllianceBossCDs.TryGetValue(roleId, out kept))
					{
						cds.entry.AddRange(kept.entry.ConvertAll(c => new PBIntKeyValue { key = c.key, value = c.value }));
					}
				}
			}
			return cds;
		}

		/// <summary>
		/// The role's alliance's boss whose time is up (its battle's endTime passed, not felled) flees: the battle ends, its land
		/// leaves the map (told to every role on it) and the battle's end is told to the role and the members in the game, as
		/// a passed part's; the alliance may summon again.
		/// </summary>
		private void AllianceBossTimeUp(PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance alliance = Alliance == null ? null : Alliance();
			S2CAllianceBossInfos bosses = alliance == null || AllianceBosses == null ? null : AllianceBosses(alliance);
			PBAllianceBossBattle battle = bosses == null ? null : bosses.bossBattle;
			if (battle == null || battle.endTime > Now())
			{
				return;
			}
			battle.state = AllianceBossLiveState.STATE_FLED;
			bosses.bossBattle = null;
			RemoveBossLand(_World, battle.allianceId);
			S2CAllianceBossBattle told = new S2CAllianceBossBattle { bossBattle = new PBAllianceBossBattle() };
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossBattle, told));
			TellAlliance(alliance, role, S2C_ActionEnumEnum.S2CAllianceBossBattle, told);
		}

		/// <summary>
		/// The social part's summon (its S2CAllianceBossSummon among the replies, asked outside its lock) puts the boss on the
		/// map: its part's first monster (AllianceBossMonster) out at once, the battle live; the alliance's boss land (type 105
		/// at the summon's point, its part and monster) told to every role on the map, an old one of the alliance taken off.
		/// </summary>
		public static void AllianceBossSummoned(Shared world, List<KeyValuePair<int, object>> replies)
		{
			KeyValuePair<int, object> summoned = replies.Find(r => r.Key == S2C_ActionEnumEnum.S2CAllianceBossSummon);
			PBAllianceBossBattle battle = summoned.Value == null ? null : ((S2CAllianceBossSummon)summoned.Value).bossBattle;
			if (world == null || battle == null || battle.point == null)
			{
				return;
			}
			lock (world)
			{
				List<ExlRow> monsters = ExlField_AllianceBossMonster.GetDatasForPartId(battle.partId);
				battle.monsterId = monsters.Count == 0 ? 0 : monsters[0].GetRowFieldInt(ExlField_AllianceBossMonster.BossMonsterID);
				battle.monsterHatchTime = battle.monsterBirthTime = battle.startTime;
				battle.monsterOverTime = battle.endTime;
				battle.state = AllianceBossLiveState.STATE_LIVE;
				RemoveBossLand(world, battle.allianceId);
				long at = Key(battle.point.x, battle.point.y);
				if (world.Lands.ContainsKey(at))
				{
					return;
				}
				PBRss land = world.Lands[at] = new PBRss { point = battle.point, type = TYPE_ALLIANCE_BOSS, allianceId = battle.allianceId, wonderId = battle.partId, skinId = battle.monsterId, level = 1 };
				TellAll(world, S2C_ActionEnumEnum.S2CWorldLandUpdate, land);
			}
		}

		/// <summary>The alliance's boss land taken off the map, told to every role on it.</summary>
		private static void RemoveBossLand(Shared world, long allianceId)
		{
			foreach (PBRss land in new List<PBRss>(world.Lands.Values))
			{
				if (land.type == TYPE_ALLIANCE_BOSS && land.allianceId == allianceId)
				{
					world.Lands.Remove(Key(land.point.x, land.point.y));
					TellAll(world, S2C_ActionEnumEnum.S2CWorldLandRemove, land.point);
				}
			}
		}

		/// <summary>Tells every role whose city stands on the map (those in the game) a change, but the role given (none: 0).</summary>
		private static void TellAll(Shared world, int id, object message, long but = 0)
		{
			foreach (PBRss land in new List<PBRss>(world.Lands.Values))
			{
				if (land.type == TYPE_CITY && land.roleId != but)
				{
					Push(land.roleId, id, message);
				}
			}
		}

		/// <summary>The hurt ranking of an alliance's boss battle (the social part asks it under its own lock): the hurts its roles dealt.</summary>
		public static S2CAllianceBossHurtRank AllianceBossHurts(Shared world, PBAllianceBossBattle battle)
		{
			S2CAllianceBossHurtRank rank = new S2CAllianceBossHurtRank { allianceId = battle.allianceId, battleId = battle.battleId, bossId = battle.bossId, partId = battle.partId };
			Dictionary<long, PBAllianceBossHurtRanker> hurts;
			if (world != null)
			{
				lock (world.BossHurts)
				{
					if (world.BossHurts.TryGetValue(battle.battleId, out hurts))
					{
						rank.hurtRankers.AddRange(hurts.Values);
					}
				}
			}
			return rank;
		}

		/// <summary>Tells the other members of the alliance whose cities stand on the map (those in the game) a change.</summary>
		private void TellAlliance(PBAlliance alliance, PBRoleInfo role, int id, object message)
		{
			foreach (WorldWarHandlers member in new List<WorldWarHandlers>(_World.Cities.Values))
			{
				PBAlliance of = member.Alliance == null ? null : member.Alliance();
				if (member._Role != role && of != null && of.id == alliance.id)
				{
					Push(member._Role.role_id, id, message);
				}
			}
		}

		/// <summary>
		/// A march on a small wonder fights its guards (WONDER_GUARDS, while no alliance holds it) or nothing (held by its
		/// own alliance); a win gives the wonder to the role's alliance, told to every role. The damage dealt is the role's
		/// points there.
		/// </summary>
		private void FightMinWonder(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBRss land;
			PBAlliance alliance = Alliance == null ? null : Alliance();
			if (alliance == null || !_Lands.TryGetValue(Key(march.target.x, march.target.y), out land) || land.type != TYPE_MIN_WONDER || land.allianceId == alliance.id)
			{
				return;
			}
			int guards = WONDER_GUARDS * Stat(BOSS_SHIP, ExlField_Ship.Health);
			int damage = FightFoe(march, role, ExlDataMgr.GetText(2000191), guards, replies);
			Dictionary<long, int> points;
			if (!_World.MinWonderPoints.TryGetValue(land.wonderId, out points))
			{
				points = _World.MinWonderPoints[land.wonderId] = new Dictionary<long, int>();
			}
			int had;
			points.TryGetValue(role.role_id, out had);
			points[role.role_id] = had + damage;
			if (damage >= guards)
			{
				PBRss held = new PBRss { point = land.point, type = land.type, wonderId = land.wonderId, level = land.level, state = land.state, allianceId = alliance.id, allianceName = alliance.name, allianceTag = alliance.tag };
				_Lands[Key(land.point.x, land.point.y)] = held;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandUpdate, held));
				Tell(role, S2C_ActionEnumEnum.S2CWorldLandUpdate, held);
			}
		}
	}
}
