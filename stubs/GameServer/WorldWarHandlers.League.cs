// Stands in for the game server's league after its sign-up and the cross-server war's rankings (not rebuilt),
// a piece of the world part (WorldWarHandlers), whose sign-ups, confirmations and storm war times it reads: the
// league's cycle, run on the stand-in's clock from its start (LeaguePhaseSeconds, a setting): the sign-up, the duel
// (the sign-up over), the race course (the RaceCourse row's days of its group) and the season's end (the next
// season's sign-up awaited, the RaceCourse row's show days), each season of the BattleCycle row pushed
// (S2CBattleTop) at entry and at each change of phase (LeagueTick), a new season's sign-up clearing the last one's
// sign-ups and rosters; the duel's end told to the members in its arena (S2CBattleBermudaWarInfo, finished: the
// sides' points); the sign-up's red mark (the role's alliance signed for a time the role has not confirmed), the
// duel's roster and the race course's (kept by alliance and time), joining the arena of the alliance's duel in the
// duel's phase (its zone, BattleConfig 9's corner) and leaving it, the arena's members and the reminder pushed to a member,
// the arena's score ranking and its guide's alliance powers, the race course's times (the storm war's picked slots, with the alliances that
// picked them) and its win ranking; the cross-server war's rankings (the roles and alliances of a zone, by the
// points their fights there earned: the damage they dealt) and the mini-map's badges of the zone's top cities.
// League(request id, body, role) gives the replies; LeagueEntered(role) what the entry sends (BossesEntered sends it);
// LeagueTick(role) what a change of phase pushes.
using System;
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>The arena zones of the league's duels (LeagueMatchMgr.ChangerWorldServer), one for each battle time in LEAGUE_TIMES' order.</summary>
		public static readonly int[] ARENA_ZONES = { 13, 14, 15 };
		/// <summary>The BattleConfig row of the arena's corners (Arg1, Arg3 the lowest land x, y).</summary>
		public const int CONFIG_ARENA = 9;
		/// <summary>The league's season (the BattleCycle row's BattleRank).</summary>
		public const int LEAGUE_SEASON = 1;
		/// <summary>
		/// The league's phases in the stand-in's cycle, in turn (LeaguePhaseSeconds' order): the sign-up, the duel (the
		/// sign-up over: LeagueMatchState.SignUpOver), the race course, the season's end (the next sign-up awaited).
		/// </summary>
		public const int PHASE_SIGN_UP = 0, PHASE_DUEL = 1, PHASE_RACE = 2, PHASE_SEASON_END = 3;
		/// <summary>The race course's group the cycle runs: ERaceCourse's first (of 64), its days the RaceCourse row's Time_2.</summary>
		public const int RACE_GROUP = 1;
		/// <summary>The default lengths of the sign-up and of the duel, in seconds.</summary>
		public const int SIGN_UP_SECONDS = 2 * 86400, DUEL_SECONDS = 2 * 86400;
		/// <summary>The sides of an arena's war (S2CBattleBermudaAllianceInfo.battleGroup, DuelFieldBean.SetWarInfo): blue, red.</summary>
		public const int SIDE_BLUE = 2, SIDE_RED = 3;
		/// <summary>
		/// A setting of the stand-in: the lengths in seconds of the league's phases (PHASE_ order), the cycle running from
		/// the server's start; null for the defaults (SIGN_UP_SECONDS, DUEL_SECONDS, the race course's and the show's days
		/// of the RaceCourse row). A test shortens them.
		/// </summary>
		public static int[] LeaguePhaseSeconds;

		/// <summary>The cross-server screen's score block: its top rows.</summary>
		public const int MELEE_SHOWN = 6;
		/// <summary>A page of the cross-server war's rankings, and the mini-map's badges.</summary>
		public const int MELEE_PAGE = 20, MELEE_BADGES = 10;

		public static readonly int[] LeagueRequests =
		{
			C2S_ActionEnumEnum.C2S_BATTLE_NEED_CONFIRM_SIGNUP,
			C2S_ActionEnumEnum.C2S_BATTLE_GET_MEMBERS,
			C2S_ActionEnumEnum.C2S_BATTLE_SET_MEMBERS,
			C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_MEMBERS,
			C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_MEMBERS,
			C2S_ActionEnumEnum.C2S_BATTLE_JOIN_BERMUDA_WAR,
			C2S_ActionEnumEnum.C2S_BATTLE_LEAVE_BERMUDA_WAR,
			C2S_ActionEnumEnum.C2S_GET_BERMUDA_WAR_MEMBERS,
			C2S_ActionEnumEnum.C2S_BERMUDA_WAR_REMIND,
			C2S_ActionEnumEnum.C2S_BERMUDA_WAR_RANKING,
			C2S_ActionEnumEnum.C2S_BATTLE_TOP_BATTLE_TIMES,
			C2S_ActionEnumEnum.C2S_BATTLE_CYCLE_WIN_RANK,
			C2S_ActionEnumEnum.C2S_BATTLE_ALLIANCE_POWER,
			C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING,
			C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_SHOW,
			C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_ALLIANCE_RANKING,
			C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_TOP,
		};

		/// <summary>What the league's later phases and the cross-server war keep for the server.</summary>
		public partial class Shared
		{
			/// <summary>The rosters: by alliance, by battle time (the duel's), the members picked.</summary>
			public readonly Dictionary<long, Dictionary<int, List<long>>> LeagueMembers = new Dictionary<long, Dictionary<int, List<long>>>();
			/// <summary>The race course's rosters: by alliance, by battle time.</summary>
			public readonly Dictionary<long, Dictionary<int, List<long>>> TopMembers = new Dictionary<long, Dictionary<int, List<long>>>();
			/// <summary>The members reminded to join the arena: by role.</summary>
			public readonly HashSet<long> Reminded = new HashSet<long>();
			/// <summary>The points each role earned in the zone it fought in: by zone, by role.</summary>
			public readonly Dictionary<int, Dictionary<long, long>> ZonePoints = new Dictionary<int, Dictionary<long, long>>();
			/// <summary>When the league's cycle began: the server's start.</summary>
			public readonly DateTime LeagueStart = UtcNow;
			/// <summary>The season (0 the first) whose sign-ups and rosters are kept.</summary>
			public int LeagueSeason;
		}

		/// <summary>The step of the league's cycle last sent to the role (season * 4 + phase), -1 before the entry's.</summary>
		private long _LeagueStep = -1;

		/// <summary>The arena zone of a league battle time (0 for none).</summary>
		public static int ArenaZone(int battleTimeId)
		{
			int i = Array.IndexOf(LEAGUE_TIMES, battleTimeId);
			return i < 0 || i >= ARENA_ZONES.Length ? 0 : ARENA_ZONES[i];
		}

		/// <summary>What the entry sends of this part: the league's season, at its phase now (S2CBattleTop).</summary>
		public List<KeyValuePair<int, object>> LeagueEntered(PBRoleInfo role)
		{
			lock (_Lock)
			{
				_LeagueStep = -1;
				return LeagueTick(role);
			}
		}

		/// <summary>
		/// What the league's cycle pushes to the role as time passes: the season at its new phase when the phase changed
		/// since the last sent (S2CBattleTop), a new season clearing the last one's sign-ups; a role in the arena of the
		/// duel that ended is told its war's end first.
		/// </summary>
		public List<KeyValuePair<int, object>> LeagueTick(PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				int season;
				DateTime seasonStart;
				int phase = LeaguePhase(UtcNow, out season, out seasonStart);
				long step = (long)season * 4 + phase;
				if (step == _LeagueStep || ExlDataMgr.BattleCycle.GetRowById(LEAGUE_SEASON) == null)
				{
					return replies;
				}
				if (_LeagueStep % 4 == PHASE_DUEL && Array.IndexOf(ARENA_ZONES, role.zone) >= 0)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleBermudaWarInfo, WarEnd(role.zone)));
				}
				_LeagueStep = step;
				if (season != _World.LeagueSeason)
				{
					_World.LeagueSeason = season;
					_World.LeagueSigned.Clear();
					_World.LeagueConfirmed.Clear();
					_World.LeagueMembers.Clear();
					_World.Reminded.Clear();
				}
				if (phase >= PHASE_DUEL)
				{
					MatchDuels();
				}
				replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleTop, Season(season, phase, seasonStart)));
			}
			return replies;
		}

		/// <summary>
		/// The sign-up closed, the duels are matched: in each time's arena the alliances signed for it face each other in
		/// the order they signed, the first blue, the second red (S2CBattleAlliance.battleGroup, DuelFieldBean's sides);
		/// those after them have no duel.
		/// </summary>
		private void MatchDuels()
		{
			foreach (int time in LEAGUE_TIMES)
			{
				int matched = 0;
				foreach (Dictionary<int, S2CBattleAlliance> signed in _World.LeagueSigned.Values)
				{
					S2CBattleAlliance side;
					if (signed.TryGetValue(time, out side) && matched < 2)
					{
						side.battleGroup = matched++ == 0 ? SIDE_BLUE : SIDE_RED;
					}
				}
			}
		}

		/// <summary>The lengths of the league's phases now, in seconds (LeaguePhaseSeconds or its defaults).</summary>
		private static int[] LeaguePhases()
		{
			if (LeaguePhaseSeconds != null)
			{
				return LeaguePhaseSeconds;
			}
			// the client's own reckoning of the race course's end and of the ranking's show, in milliseconds
			int race = (int)(ExlField_RaceCourse.GetRaceCourseEndTime(LEAGUE_SEASON, RACE_GROUP, 0) / 1000);
			int show = (int)(ExlField_RaceCourse.GetPaiWeiShowTime(LEAGUE_SEASON) / 1000);
			return new int[] { SIGN_UP_SECONDS, DUEL_SECONDS, race, show };
		}

		/// <summary>Where the league's cycle stands at a time: its phase, the season (0 the first) and the season's start.</summary>
		private int LeaguePhase(DateTime now, out int season, out DateTime seasonStart)
		{
			int[] lengths = LeaguePhases();
			double cycle = 0;
			Array.ForEach(lengths, l => cycle += l);
			cycle = Math.Max(cycle, 1);
			double since = Math.Max(0, (now - _World.LeagueStart).TotalSeconds);
			season = (int)Math.Floor(since / cycle);
			seasonStart = _World.LeagueStart.AddSeconds(season * cycle);
			double into = since - season * cycle;
			int phase = PHASE_SIGN_UP;
			while (phase < PHASE_SEASON_END && into >= lengths[phase])
			{
				into -= lengths[phase];
				phase++;
			}
			return phase;
		}

		/// <summary>
		/// The season at a phase as LeagueMatchBean.SetCurrentRow reads it: the BattleCycle row (preBattleCycleId), the
		/// sign-up's times (the duel follows their end); in the race course its group, begun at signupEndTime; at the
		/// season's end the next season's sign-up, still to come.
		/// </summary>
		private S2CBattleTop Season(int season, int phase, DateTime seasonStart)
		{
			int[] lengths = LeaguePhases();
			int start = (int)new DateTimeOffset(seasonStart).ToUnixTimeSeconds();
			int raceStart = start + lengths[PHASE_SIGN_UP] + lengths[PHASE_DUEL];
			int next = raceStart + lengths[PHASE_RACE] + lengths[PHASE_SEASON_END];
			S2CBattleTop top = new S2CBattleTop { id = season + 1, preBattleCycleId = LEAGUE_SEASON, startTime = start, endTime = next, showEndTime = next };
			top.signupStartTime = start;
			top.signupEndTime = start + lengths[PHASE_SIGN_UP];
			if (phase == PHASE_RACE)
			{
				top.group = RACE_GROUP;
				top.signupEndTime = raceStart;
			}
			else if (phase == PHASE_SEASON_END)
			{
				top.signupStartTime = next;
				top.signupEndTime = next + lengths[PHASE_SIGN_UP];
			}
			return top;
		}

		/// <summary>
		/// The end of the war in an arena (finished): the sides of its duel (MatchDuels), each with the points its members
		/// earned there.
		/// </summary>
		private S2CBattleBermudaWarInfos WarEnd(int zone)
		{
			S2CBattleBermudaWarInfos war = new S2CBattleBermudaWarInfos { isFinish = 1 };
			int time = Array.Find(LEAGUE_TIMES, t => ArenaZone(t) == zone);
			Dictionary<long, long> points;
			_World.ZonePoints.TryGetValue(zone, out points);
			foreach (KeyValuePair<long, Dictionary<int, S2CBattleAlliance>> signed in _World.LeagueSigned)
			{
				S2CBattleAlliance side;
				if (!signed.Value.TryGetValue(time, out side) || side.battleGroup == 0)
				{
					continue;
				}
				S2CBattleBermudaAllianceInfo info = new S2CBattleBermudaAllianceInfo { allianceId = side.allianceId, allianceName = side.allianceName, allianceTag = side.allianceTag, allianceIcon = side.allianceIcon, memberCount = side.memberCount, battleGroup = side.battleGroup };
				foreach (long member in Roster(_World.LeagueMembers, new PBAlliance { id = side.allianceId }, time))
				{
					long earned;
					if (points != null && points.TryGetValue(member, out earned))
					{
						info.point += earned;
					}
				}
				war.allianceInfos.Add(info);
			}
			return war;
		}

		public List<KeyValuePair<int, object>> League(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				PBAlliance alliance = Alliance == null ? null : Alliance();
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_BATTLE_NEED_CONFIRM_SIGNUP:
						// 1 while the role's alliance is signed for a time whose confirmed members lack the role
						bool need = false;
						foreach (int time in _LeagueSigned.Keys)
						{
							List<S2CBattleConfirmMember> confirmed;
							need |= !_LeagueConfirmed.TryGetValue(time, out confirmed) || !confirmed.Exists(m => m.memberId == role.role_id);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleNeedConfirmSignup, new PBInt { value = alliance != null && need ? 1 : 0 }));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_GET_MEMBERS:
						int asked = Read<C2SBattleGetMembers>(body).battleTimeId;
						S2CBattleGetMembers roster = new S2CBattleGetMembers { battleTimeId = asked };
						roster.members.AddRange(Roster(_World.LeagueMembers, alliance, asked));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleGetMembers, roster));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_SET_MEMBERS:
						// the alliance's roster of a time it signed for
						C2SBattleSetMembers picked = Read<C2SBattleSetMembers>(body);
						if (alliance != null && _LeagueSigned.ContainsKey(picked.battleTimeId))
						{
							List<long> members = Roster(_World.LeagueMembers, alliance, picked.battleTimeId);
							members.Clear();
							members.AddRange(picked.members);
							S2CBattleSetMembers saved = new S2CBattleSetMembers { battleTimeId = picked.battleTimeId };
							saved.members.AddRange(members);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleSetMembers, saved));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_MEMBERS:
						int topAsked = Read<C2SBattleGetMembers>(body).battleTimeId;
						S2CBattleTopGetMembers topRoster = new S2CBattleTopGetMembers { battleTimeId = topAsked };
						topRoster.members.AddRange(Roster(_World.TopMembers, alliance, topAsked));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleGetTopMembers, topRoster));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_MEMBERS:
						// a race-course roster of a storm war slot the alliance picked
						C2SBattleSetMembers topPicked = Read<C2SBattleSetMembers>(body);
						if (alliance != null && _StormTimes.times.Exists(t => t.time == topPicked.battleTimeId.ToString()))
						{
							List<long> members = Roster(_World.TopMembers, alliance, topPicked.battleTimeId);
							members.Clear();
							members.AddRange(topPicked.members);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleSetTopMembers, new S2CBattleTopSetMembers()));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_JOIN_BERMUDA_WAR:
						// in the duel's phase, a member of the alliance's roster for that time goes to its arena, at its corner (BattleConfig 9)
						int joined = Read<PBInt>(body).value;
						int duelSeason;
						DateTime duelSeasonStart;
						if (LeaguePhase(UtcNow, out duelSeason, out duelSeasonStart) == PHASE_DUEL && role.zone == 0 && role.point != null && alliance != null && _LeagueSigned.ContainsKey(joined) && Roster(_World.LeagueMembers, alliance, joined).Contains(role.role_id))
						{
							ExlRow corner = ExlDataMgr.BattleConfig.GetRowById(CONFIG_ARENA);
							_Home = role.point;
							role.zone = ArenaZone(joined);
							role.point = new PBPoint { x = int.Parse(corner.GetRowField(ExlField_BattleConfig.Arg1).ToString()), y = int.Parse(corner.GetRowField(ExlField_BattleConfig.Arg3).ToString()) };
							_World.Reminded.Remove(role.role_id);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CJoinUniverseWar, new S2CWorldPoint { zone = role.zone, point = role.point }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_LEAVE_BERMUDA_WAR:
						if (Array.IndexOf(ARENA_ZONES, role.zone) >= 0)
						{
							role.zone = 0;
							role.point = _Home;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CLeaveUniverseWar, new S2CWorldPoint { zone = role.zone, point = role.point }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_GET_BERMUDA_WAR_MEMBERS:
						// the alliance's roster members in the arena, and those reminded
						PBLongIntKeyValue warAsked = Read<PBLongIntKeyValue>(body);
						int warTime = Array.Find(LEAGUE_TIMES, t => ArenaZone(t) == warAsked.value);
						S2CBermudaWarAllianceMembers inWar = new S2CBermudaWarAllianceMembers { battleTimeId = warTime };
						foreach (long member in Roster(_World.LeagueMembers, alliance, warTime))
						{
							WorldWarHandlers city;
							if (_World.Cities.TryGetValue(member, out city) && city._Role.zone == warAsked.value)
							{
								inWar.inWarMembers.Add(member);
							}
							else if (_World.Reminded.Contains(member))
							{
								inWar.memberReminds.Add(new S2CBermudaWarAllianceMember { memberId = member, isRemind = 1 });
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBermudaWarMembers, inWar));
						break;
					case C2S_ActionEnumEnum.C2S_BERMUDA_WAR_REMIND:
						// the reminded member is told (no answer to the sender)
						PBLongIntKeyValue remind = Read<PBLongIntKeyValue>(body);
						if (_World.Reminded.Add(remind.key))
						{
							Push(remind.key, S2C_ActionEnumEnum.S2CBermudaWarRemind, null);
						}
						break;
					case C2S_ActionEnumEnum.C2S_BERMUDA_WAR_RANKING:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBermudaWarRanking, ZoneRanking(Read<PBInt>(body).value, role, 1, int.MaxValue)));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_BATTLE_TIMES:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleTopGetBattleTimes, RaceTimes()));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_CYCLE_WIN_RANK:
						// the race course's win ranking: the alliances of the race (those that picked its times), by power; no race is won here
						S2CBattleCycleRank wins = new S2CBattleCycleRank();
						List<S2CBattleTopAlliance> racing = new List<S2CBattleTopAlliance>();
						RaceTimes().battleTopTimes.ForEach(t => racing.AddRange(t.battleTopAlliances));
						racing.Sort((a, b) => b.alliancePower.CompareTo(a.alliancePower));
						foreach (S2CBattleTopAlliance a in racing)
						{
							if (!wins.rank.Exists(r => r.allianceId == a.allianceId))
							{
								wins.rank.Add(new S2CBattleCycleRankInfo { rank = wins.rank.Count + 1, allianceId = a.allianceId, allianceName = a.allianceName, allianceTag = a.allianceTag, allianceIcon = a.allianceIcon, power = a.alliancePower, win = a.win });
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleCycleRank, wins));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_ALLIANCE_POWER:
						// the arena guide's sides: the powers of the alliances signed for the duel's time
						int powerTime = Read<PBInt>(body).value;
						S2CBattleAlliancePowers powers = new S2CBattleAlliancePowers();
						foreach (Dictionary<int, S2CBattleAlliance> signed in _World.LeagueSigned.Values)
						{
							S2CBattleAlliance side;
							if (signed.TryGetValue(powerTime, out side))
							{
								powers.alliancePowers.Add(new PBLongKeyValue { key = side.allianceId, value = side.alliancePower });
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleAlliancePower, powers));
						break;
					case C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING:
						C2SUniverseWarRanking page = Read<C2SUniverseWarRanking>(body);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUniverseWarRanking, ZoneRanking(page.zone, role, page.page, MELEE_PAGE)));
						break;
					case C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_SHOW:
						// the screen's score block: the top rows, the role's own points and its alliance's
						int zone = Read<PBInt>(body).value;
						S2CCommonRanking shown = ZoneRanking(zone, role, 1, MELEE_SHOWN);
						S2CUniverseWarRankingTop alliances = AllianceRanking(zone);
						PBRanker own = alliance == null ? null : alliances.ranking.Find(a => a.allianceId == alliance.id);
						shown.selfAlliancePoint = own == null ? -1 : (int)own.value;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUniverseWarRankingShow, shown));
						break;
					case C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_ALLIANCE_RANKING:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUniverseAllianceRank, AllianceRanking(Read<C2SUniverseWarRanking>(body).zone)));
						break;
					case C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_TOP:
						// the mini-map's badges: the zone's top roles and where their cities stand
						int topZone = Read<C2SUniverseWarRankingTop>(body).zone;
						S2CUniverseWarRankingTop badges = new S2CUniverseWarRankingTop();
						foreach (PBRanker ranker in ZoneRanking(topZone, role, 1, MELEE_BADGES).ranking)
						{
							badges.ranking.Add(ranker);
							badges.cityPoint.Add(new PBRankerPoint { rankerId = ranker.role_id, cityPoint = _World.Cities[ranker.role_id]._Role.point });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUniverseWarRankingTop, badges));
						break;
				}
			}
			return replies;
		}

		/// <summary>An alliance's roster of a battle time (a new one, kept by no one, outside an alliance).</summary>
		private static List<long> Roster(Dictionary<long, Dictionary<int, List<long>>> rosters, PBAlliance alliance, int battleTimeId)
		{
			if (alliance == null)
			{
				return new List<long>();
			}
			Dictionary<int, List<long>> times;
			if (!rosters.TryGetValue(alliance.id, out times))
			{
				times = rosters[alliance.id] = new Dictionary<int, List<long>>();
			}
			List<long> members;
			if (!times.TryGetValue(battleTimeId, out members))
			{
				members = times[battleTimeId] = new List<long>();
			}
			return members;
		}

		/// <summary>
		/// The race course's times: each storm war slot an alliance picked (ExclusiveTime rows, today), with the
		/// alliances that picked it in its arena zone.
		/// </summary>
		private S2CBattleTopTimes RaceTimes()
		{
			S2CBattleTopTimes times = new S2CBattleTopTimes();
			string day = UtcNow.ToString("yyyy-MM-dd");
			foreach (KeyValuePair<long, PBBattleSelectTime> picks in _World.StormTimes)
			{
				WorldWarHandlers member = new List<WorldWarHandlers>(_World.Cities.Values).Find(c => c.Alliance != null && c.Alliance() != null && c.Alliance().id == picks.Key);
				PBAlliance alliance = member == null ? null : member.Alliance();
				foreach (PBBattleSelectTimeInfo pick in picks.Value.times)
				{
					int slot = int.Parse(pick.time);
					S2CBattleTopTime time = times.battleTopTimes.Find(t => t.battleTimeId == slot);
					if (time == null)
					{
						ExlRow row = ExlDataMgr.ExclusiveTime.GetRowById(slot);
						time = new S2CBattleTopTime { battleTimeId = slot, beginTime = day + " " + row.GetRowField(ExlField_ExclusiveTime.StarTime) + ":00", endTime = day + " " + row.GetRowField(ExlField_ExclusiveTime.EndTime) + ":00" };
						times.battleTopTimes.Add(time);
					}
					if (alliance != null)
					{
						time.battleTopAlliances.Add(new S2CBattleTopAlliance { allianceId = alliance.id, allianceName = alliance.name, allianceTag = alliance.tag, allianceIcon = alliance.symbol, alliancePower = alliance.power, memberCount = alliance.members_num, battleZone = ARENA_ZONES[0], state = 1 });
					}
				}
			}
			times.battleTopTimes.Sort((a, b) => a.battleTimeId.CompareTo(b.battleTimeId));
			return times;
		}

		/// <summary>
		/// The roles of a zone (their cities there now), ranked by the points they earned there, most first: a page
		/// of them, and the role's own place and points.
		/// </summary>
		private S2CCommonRanking ZoneRanking(int zone, PBRoleInfo role, int page, int perPage)
		{
			S2CCommonRanking ranking = new S2CCommonRanking { eventId = zone };
			List<PBRanker> all = new List<PBRanker>();
			Dictionary<long, long> points;
			_World.ZonePoints.TryGetValue(zone, out points);
			foreach (WorldWarHandlers city in _World.Cities.Values)
			{
				if (city._Role.zone == zone)
				{
					PBAlliance of = city.Alliance == null ? null : city.Alliance();
					long earned = 0;
					if (points != null)
					{
						points.TryGetValue(city._Role.role_id, out earned);
					}
					all.Add(new PBRanker { role_id = city._Role.role_id, role_name = city._Role.city_name, avatar = city._Role.avatar, allianceId = of == null ? 0 : of.id, aliance_tag = of == null ? string.Empty : of.tag, aliance_name = of == null ? string.Empty : of.name, value = earned });
				}
			}
			all.Sort((a, b) => b.value.CompareTo(a.value));
			int own = all.FindIndex(r => r.role_id == role.role_id);
			if (own >= 0)
			{
				ranking.selfRank = own + 1;
				ranking.selfData = all[own];
			}
			int first = (Math.Max(1, page) - 1) * perPage;
			if (first < all.Count)
			{
				ranking.ranking.AddRange(all.GetRange(first, Math.Min(perPage, all.Count - first)));
			}
			return ranking;
		}

		/// <summary>The alliances of a zone's roles, ranked by their members' points there, most first.</summary>
		private S2CUniverseWarRankingTop AllianceRanking(int zone)
		{
			S2CUniverseWarRankingTop ranking = new S2CUniverseWarRankingTop();
			foreach (PBRanker member in ZoneRanking(zone, _Role, 1, int.MaxValue).ranking)
			{
				if (member.allianceId == 0)
				{
					continue;
				}
				PBRanker alliance = ranking.ranking.Find(a => a.allianceId == member.allianceId);
				if (alliance == null)
				{
					ranking.ranking.Add(alliance = new PBRanker { allianceId = member.allianceId, aliance_tag = member.aliance_tag, aliance_name = member.aliance_name });
				}
				alliance.value += member.value;
			}
			ranking.ranking.Sort((a, b) => b.value.CompareTo(a.value));
			return ranking;
		}

		/// <summary>
		/// A fight fought by a march in a cross-server world or an arena scores there: the damage the role dealt in it
		/// are its points in that zone.
		/// </summary>
		private void Scored(PBMarchInfo march, PBRoleInfo role)
		{
			S2CFightResult fight;
			if (role.zone == 0 || march.fightId == 0 || !_Fights.TryGetValue(march.fightId, out fight))
			{
				return;
			}
			Dictionary<long, long> points;
			if (!_World.ZonePoints.TryGetValue(role.zone, out points))
			{
				points = _World.ZonePoints[role.zone] = new Dictionary<long, long>();
			}
			long had;
			points.TryGetValue(role.role_id, out had);
			points[role.role_id] = had + fight.defender.hp - fight.defender.currentHp;
		}
	}
}
