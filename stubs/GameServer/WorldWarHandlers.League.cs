// Stands in for the game server's league after its sign-up and the cross-server war's rankings (not rebuilt),
// a piece of the world part (WorldWarHandlers), whose sign-ups, confirmations and storm war times it reads: the
// league's season of the BattleCycle row on the stand-in's clock, as the client's own tables set it (LeagueSchedule):
// the sign-up (the BattleSignUp row's), the duel (the sign-up over, till its BattleTime rows' last end), the race
// course (its RaceCourse groups, each its row's days, one after the other) and the season's end (the BattleCycle row's
// end, for the RaceCourse row's show days), pushed (S2CBattleTop) at entry and at each change of phase or of the race
// course's group (LeagueTick) with the times that give the
// client's phase (LeagueMatchBean.GetNewState), the duels matched as the sign-up ends; a duel's end (its BattleTime
// row's) told to the members in its arena (S2CBattleBermudaWarInfo, finished: the sides' points); the sign-up's red
// mark (the role's alliance signed for a time the role has not confirmed), the duel's roster and the race course's
// (kept by alliance and time), joining the arena of the alliance's duel while it runs (its zone, BattleConfig 9's
// corner) and leaving it, the arena's members and the reminder pushed to a member, the arena's score ranking and its
// guide's alliance powers, the race course's times (a round at each group: the alliances of the race, in the first
// those that picked storm war times, in a later one the winners of the round before, paired by power at a slot they
// picked on the round's day, each pair settled at the round's end, the stronger alliance winning) and its win ranking
// (the rounds won); the cross-server war's rankings (the roles and alliances of a zone, by the points their
// fights there earned: the damage they dealt) and the mini-map's badges of the zone's top cities.
// League(request id, body, role) gives the replies; LeagueEntered(role) what the entry sends (BossesEntered sends it);
// LeagueTick(role) what time brings; LeagueSigningUp() whether the sign-up is open (the world part's sign-up asks it).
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
		/// <summary>The league's season (the BattleCycle row's BattleRank, the RaceCourse row's and the BattleSignUp rows').</summary>
		public const int LEAGUE_SEASON = 1;
		/// <summary>
		/// The league's phases on the stand-in's clock, in turn, as the season's tables set them (LeagueSchedule): none
		/// (outside the season), the sign-up (and its wait), the duel (the sign-up over: LeagueMatchState.SignUpOver), the
		/// race course (and the season's end awaited), the season's end (the ranking shown: EndShow).
		/// </summary>
		public const int PHASE_NONE = -1, PHASE_SIGN_UP = 0, PHASE_DUEL = 1, PHASE_RACE = 2, PHASE_SEASON_END = 3;
		/// <summary>
		/// The times of LeagueSchedule, in its order: the season's start, the sign-up's start and end, the duels' end (the
		/// race course's start), the season's end and its show's end.
		/// </summary>
		private const int AT_START = 0, AT_SIGN_UP = 1, AT_SIGN_UP_END = 2, AT_DUELS_END = 3, AT_END = 4, AT_SHOW_END = 5;
		/// <summary>The race course's groups (ERaceCourse), in turn: the first (of 64) to the last (the final), each its RaceCourse row's days.</summary>
		public const int RACE_GROUP = (int)ERaceCourse.ERACE_COURE_ID_64, RACE_LAST_GROUP = (int)ERaceCourse.ERACE_COURE_ID_2;
		/// <summary>A race course pair's battle time id: its round's (1 the first) times this, and its place in the round from 1 (apart from the duels' BattleTime ids).</summary>
		public const int RACE_PAIR_IDS = 100;
		/// <summary>The sides of an arena's war (S2CBattleBermudaAllianceInfo.battleGroup, DuelFieldBean.SetWarInfo): blue, red.</summary>
		public const int SIDE_BLUE = 2, SIDE_RED = 3;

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
			/// <summary>The race course's rounds matched, one a group in turn.</summary>
			public readonly List<RaceRound> RaceRounds = new List<RaceRound>();
		}

		/// <summary>
		/// A round of the race course: its alliances in the order they were paired (by power), its pairs (a slot's
		/// time with its two alliances, blue and red; the winner's win 1 once settled), whether it is settled.
		/// </summary>
		public class RaceRound
		{
			public readonly List<S2CBattleTopAlliance> Alliances = new List<S2CBattleTopAlliance>();
			public readonly List<S2CBattleTopTime> Pairs = new List<S2CBattleTopTime>();
			public bool Settled;
		}

		/// <summary>The league's phase last sent to the role (PHASE_), null before the entry's.</summary>
		private int? _LeagueSent;
		/// <summary>The race course's group last sent to the role (0 outside the race course).</summary>
		private int _RaceGroupSent;
		/// <summary>Whether the role was told the end of the war of the arena it is in (reset as it joins one).</summary>
		private bool _WarEndTold;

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
				_LeagueSent = null;
				return LeagueTick(role);
			}
		}

		/// <summary>
		/// What the league's season pushes to the role as time passes: a role in an arena whose battle time is over is told
		/// its war's end; the race course's rounds begun or over matched or settled (Race); the season at its new phase when
		/// the phase or the race course's group changed since the last sent (S2CBattleTop), the duels matched once the
		/// sign-up is over.
		/// </summary>
		public List<KeyValuePair<int, object>> LeagueTick(PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				long now = NowMs();
				int arena = Array.IndexOf(ARENA_ZONES, role.zone);
				if (arena >= 0 && arena < LEAGUE_TIMES.Length && !_WarEndTold && ExlField_BattleTime.GetEndTimeById(LEAGUE_TIMES[arena]) <= now)
				{
					_WarEndTold = true;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleBermudaWarInfo, WarEnd(role.zone)));
				}
				long[] at;
				int phase = LeaguePhase(now, out at);
				long raceStart;
				int group = phase == PHASE_RACE ? RaceGroup(now, at, out raceStart) : 0;
				Race(now);
				if (phase == _LeagueSent && group == _RaceGroupSent)
				{
					return replies;
				}
				_LeagueSent = phase;
				_RaceGroupSent = group;
				if (phase >= PHASE_DUEL)
				{
					MatchDuels();
				}
				if (phase != PHASE_NONE)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleTop, Season(phase, at, now)));
				}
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

		/// <summary>
		/// The league's season at a time (milliseconds) as the client reckons it from the same tables, its times in AT_
		/// order (milliseconds): the BattleCycle row's start; the sign-up's start and end, of the BattleSignUp row the client picks
		/// (the first whose duels are not over, else the last: LeagueMatchBean.ReadSignTime); its duels' end (its battle
		/// times' last end), where the race course begins (the client reckons its group's end, its days after:
		/// ExlField_RaceCourse.GetRaceCourseEndTime); the BattleCycle row's end (the shipped row's at the race course's last group's end) and
		/// its show's end (the RaceCourse row's show days after it). Null without the season's rows.
		/// </summary>
		private static long[] LeagueSchedule(long now)
		{
			ExlRow cycle = ExlDataMgr.BattleCycle.GetRowById(LEAGUE_SEASON);
			List<LeagueMatchTimeBean> signUps = ExlField_BattleSignUp.GetTimes(LEAGUE_SEASON);
			if (cycle == null || signUps.Count == 0)
			{
				return null;
			}
			LeagueMatchTimeBean signUp = signUps.Find(s => !s.IsOver(now)) ?? signUps[signUps.Count - 1];
			long end = cycle.GetRowField(ExlField_BattleCycle.BattleEndTime).ToString().ToTimeStamp();
			return new long[]
			{
				cycle.GetRowField(ExlField_BattleCycle.BattleStarTime).ToString().ToTimeStamp(), signUp.startTime, signUp.endTime,
				ExlField_BattleTime.GetBattlesOverTime(signUp.BattleTimeIds), end, end + ExlField_RaceCourse.GetPaiWeiShowTime(LEAGUE_SEASON),
			};
		}

		/// <summary>
		/// Where the league's season stands at a time (milliseconds), and its schedule (LeagueSchedule): the sign-up till
		/// its end, the duel till the duels' end, the race course till the season's end, then the season's end till its
		/// show's end.
		/// </summary>
		private static int LeaguePhase(long now, out long[] at)
		{
			at = LeagueSchedule(now);
			if (at == null || now < at[AT_START] || now >= at[AT_SHOW_END])
			{
				return PHASE_NONE;
			}
			return now < at[AT_SIGN_UP_END] ? PHASE_SIGN_UP : now < at[AT_DUELS_END] ? PHASE_DUEL : now < at[AT_END] ? PHASE_RACE : PHASE_SEASON_END;
		}

		/// <summary>
		/// The race course's group at a time in it and the group's start (milliseconds): the first begins as the duels end
		/// (LeagueSchedule's), each ends its RaceCourse row's days after its start (ExlField_RaceCourse.GetRaceCourseEndTime),
		/// where the next begins; the last one past them.
		/// </summary>
		private static int RaceGroup(long now, long[] at, out long start)
		{
			start = at[AT_DUELS_END];
			int group = RACE_GROUP;
			for (long end; group < RACE_LAST_GROUP && now >= (end = ExlField_RaceCourse.GetRaceCourseEndTime(LEAGUE_SEASON, group, start)); group++)
			{
				start = end;
			}
			return group;
		}

		/// <summary>Whether the league's sign-up is open now (its phase, from the sign-up's start).</summary>
		private static bool LeagueSigningUp()
		{
			long now = NowMs();
			long[] at;
			return LeaguePhase(now, out at) == PHASE_SIGN_UP && now >= at[AT_SIGN_UP];
		}

		/// <summary>
		/// The season at a phase as LeagueMatchBean.SetCurrentRow and GetNewState read it (in seconds): the BattleCycle
		/// row (preBattleCycleId), the sign-up's start, and as signupEndTime the sign-up's end (SignUp, then SignUpOver);
		/// in the race course its group now and the group's start (RaceCourse, till the group's end: RaceGroup); at the
		/// season's end the show's end, which ends the ranking's show (EndShow), the race course's check finding none.
		/// </summary>
		private static S2CBattleTop Season(int phase, long[] at, long now)
		{
			S2CBattleTop top = new S2CBattleTop { id = LEAGUE_SEASON, preBattleCycleId = LEAGUE_SEASON, startTime = (int)(at[AT_START] / 1000), endTime = (int)(at[AT_END] / 1000), showEndTime = (int)(at[AT_SHOW_END] / 1000) };
			top.signupStartTime = (int)(at[AT_SIGN_UP] / 1000);
			top.signupEndTime = (int)(at[AT_SIGN_UP_END] / 1000);
			if (phase == PHASE_RACE)
			{
				long start;
				top.group = RaceGroup(now, at, out start);
				top.signupEndTime = (int)(start / 1000);
			}
			else if (phase == PHASE_SEASON_END)
			{
				top.signupEndTime = (int)(at[AT_SHOW_END] / 1000);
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
						// a race-course roster of a storm war slot the alliance picked, or of a pair of the race it is in
						C2SBattleSetMembers topPicked = Read<C2SBattleSetMembers>(body);
						if (alliance != null && (_StormTimes.times.Exists(t => t.time == topPicked.battleTimeId.ToString()) || _World.RaceRounds.Exists(r => r.Pairs.Exists(p => p.battleTimeId == topPicked.battleTimeId && p.battleTopAlliances.Exists(a => a.allianceId == alliance.id)))))
						{
							List<long> members = Roster(_World.TopMembers, alliance, topPicked.battleTimeId);
							members.Clear();
							members.AddRange(topPicked.members);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleSetTopMembers, new S2CBattleTopSetMembers()));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_JOIN_BERMUDA_WAR:
						// while that battle time runs, a member of the alliance's roster for it goes to its arena, at its corner (BattleConfig 9)
						int joined = Read<PBInt>(body).value;
						ExlRow duel = ExlDataMgr.BattleTime.GetRowById(joined);
						long joinedAt = NowMs();
						if (duel != null && duel.GetRowField(ExlField_BattleTime.StarTime).ToString().ToTimeStamp() <= joinedAt && joinedAt < ExlField_BattleTime.GetEndTimeById(joined) && role.zone == 0 && role.point != null && alliance != null && _LeagueSigned.ContainsKey(joined) && Roster(_World.LeagueMembers, alliance, joined).Contains(role.role_id))
						{
							ExlRow corner = ExlDataMgr.BattleConfig.GetRowById(CONFIG_ARENA);
							_Home = role.point;
							role.zone = ArenaZone(joined);
							role.point = new PBPoint { x = int.Parse(corner.GetRowField(ExlField_BattleConfig.Arg1).ToString()), y = int.Parse(corner.GetRowField(ExlField_BattleConfig.Arg3).ToString()) };
							_World.Reminded.Remove(role.role_id);
							_WarEndTold = false;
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
						// the race course's win ranking: the alliances of the race (its first round's, before it those that picked its times), by the rounds they won, then by power
						Race(NowMs());
						S2CBattleCycleRank wins = new S2CBattleCycleRank();
						List<S2CBattleTopAlliance> racing = _World.RaceRounds.Count > 0 ? _World.RaceRounds[0].Alliances : RaceEntrants();
						List<S2CBattleTopAlliance> ranked = new List<S2CBattleTopAlliance>(racing);
						ranked.Sort((a, b) => Wins(a.allianceId) != Wins(b.allianceId) ? Wins(b.allianceId).CompareTo(Wins(a.allianceId)) : a.alliancePower != b.alliancePower ? b.alliancePower.CompareTo(a.alliancePower) : racing.IndexOf(a).CompareTo(racing.IndexOf(b)));
						foreach (S2CBattleTopAlliance a in ranked)
						{
							wins.rank.Add(new S2CBattleCycleRankInfo { rank = wins.rank.Count + 1, allianceId = a.allianceId, allianceName = a.allianceName, allianceTag = a.allianceTag, allianceIcon = a.allianceIcon, power = a.alliancePower, win = Wins(a.allianceId) });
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
						S2CUniverseWarRankingTop alliances = AllianceRanking(zone, 1, int.MaxValue);
						PBRanker own = alliance == null ? null : alliances.ranking.Find(a => a.allianceId == alliance.id);
						shown.selfAlliancePoint = own == null ? -1 : (int)own.value;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUniverseWarRankingShow, shown));
						break;
					case C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_ALLIANCE_RANKING:
						C2SUniverseWarRanking alliancePage = Read<C2SUniverseWarRanking>(body);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUniverseAllianceRank, AllianceRanking(alliancePage.zone, alliancePage.page, MELEE_PAGE)));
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
		/// The race course's times: the pairs of its last round matched (Race), the group's now or, the race decided, the
		/// final's, each at its slot's time of the round's day with its two alliances, the winner's win 1 once the round is
		/// over (the client keeps a round's times by id: LeagueMatchMgr.S2CBattleTopGetBattleTimes). None before the race course.
		/// </summary>
		private S2CBattleTopTimes RaceTimes()
		{
			Race(NowMs());
			S2CBattleTopTimes times = new S2CBattleTopTimes();
			if (_World.RaceRounds.Count > 0)
			{
				times.battleTopTimes.AddRange(_World.RaceRounds[_World.RaceRounds.Count - 1].Pairs);
			}
			return times;
		}

		/// <summary>
		/// The race course's rounds up to a time: each group begun (RaceGroup's times) is matched once, its first round's
		/// alliances those of the race (RaceEntrants), a later one's the winners of the round before with the one left
		/// unpaired there; each group over has its round settled (Settle). No round is matched for fewer than two.
		/// </summary>
		private void Race(long now)
		{
			long[] at = LeagueSchedule(now);
			if (at == null)
			{
				return;
			}
			long start = at[AT_DUELS_END];
			for (int group = RACE_GROUP; group <= RACE_LAST_GROUP && now >= start; group++)
			{
				long end = ExlField_RaceCourse.GetRaceCourseEndTime(LEAGUE_SEASON, group, start);
				List<RaceRound> rounds = _World.RaceRounds;
				if (rounds.Count < group - RACE_GROUP + 1)
				{
					List<S2CBattleTopAlliance> alliances = group == RACE_GROUP ? RaceEntrants() : Advancing(rounds[rounds.Count - 1]);
					if (alliances.Count < 2)
					{
						return;
					}
					rounds.Add(Match(alliances, start));
				}
				if (now >= end && !rounds[group - RACE_GROUP].Settled)
				{
					Settle(rounds[group - RACE_GROUP]);
				}
				start = end;
			}
		}

		/// <summary>The alliances of the race: those that picked storm war times (ExclusiveTime rows), as they are now.</summary>
		private List<S2CBattleTopAlliance> RaceEntrants()
		{
			List<S2CBattleTopAlliance> entrants = new List<S2CBattleTopAlliance>();
			foreach (KeyValuePair<long, PBBattleSelectTime> picks in _World.StormTimes)
			{
				PBAlliance alliance = RaceAlliance(picks.Key);
				if (alliance != null && picks.Value.times.Count > 0)
				{
					entrants.Add(new S2CBattleTopAlliance { allianceId = alliance.id, allianceName = alliance.name, allianceTag = alliance.tag, allianceIcon = alliance.symbol, alliancePower = alliance.power, memberCount = alliance.members_num, battleZone = ARENA_ZONES[0], state = 1 });
				}
			}
			return entrants;
		}

		/// <summary>An alliance as a member's city finds it now (null when none).</summary>
		private PBAlliance RaceAlliance(long allianceId)
		{
			WorldWarHandlers member = new List<WorldWarHandlers>(_World.Cities.Values).Find(c => c.Alliance != null && c.Alliance() != null && c.Alliance().id == allianceId);
			return member == null ? null : member.Alliance();
		}

		/// <summary>
		/// A round of alliances beginning at a time (milliseconds): by power, the strongest first (ties in their order),
		/// paired in turn, the first of a pair blue, the second red, at the first slot of the blue one's picks the red one
		/// picked too (else its first), that slot's first time from the round's start on (ExclusiveTime's StarTime,
		/// EndTime), its battle time id the round's (RACE_PAIR_IDS) and its place; an odd one left passes unpaired.
		/// </summary>
		private RaceRound Match(List<S2CBattleTopAlliance> alliances, long start)
		{
			RaceRound round = new RaceRound();
			round.Alliances.AddRange(alliances);
			round.Alliances.Sort((a, b) => a.alliancePower != b.alliancePower ? b.alliancePower.CompareTo(a.alliancePower) : alliances.IndexOf(a).CompareTo(alliances.IndexOf(b)));
			DateTime from = DateTimeOffset.FromUnixTimeMilliseconds(start).UtcDateTime;
			for (int i = 0; i + 1 < round.Alliances.Count; i += 2)
			{
				S2CBattleTopAlliance blue = round.Alliances[i], red = round.Alliances[i + 1];
				List<PBBattleSelectTimeInfo> picks = _World.StormTimes[blue.allianceId].times;
				PBBattleSelectTimeInfo pick = picks.Find(p => _World.StormTimes[red.allianceId].times.Exists(q => q.time == p.time)) ?? picks[0];
				ExlRow slot = ExlDataMgr.ExclusiveTime.GetRowById(int.Parse(pick.time));
				DateTime begin = from.Date + TimeSpan.Parse(slot.GetRowField(ExlField_ExclusiveTime.StarTime).ToString());
				begin = begin < from ? begin.AddDays(1) : begin;
				DateTime end = begin.Date + TimeSpan.Parse(slot.GetRowField(ExlField_ExclusiveTime.EndTime).ToString());
				S2CBattleTopTime pair = new S2CBattleTopTime { battleTimeId = (_World.RaceRounds.Count + 1) * RACE_PAIR_IDS + round.Pairs.Count + 1, beginTime = begin.ToString("yyyy-MM-dd HH:mm:ss"), endTime = end.ToString("yyyy-MM-dd HH:mm:ss") };
				pair.battleTopAlliances.Add(Side(blue, SIDE_BLUE));
				pair.battleTopAlliances.Add(Side(red, SIDE_RED));
				round.Pairs.Add(pair);
			}
			return round;
		}

		/// <summary>An alliance of the race on a side of a pair (its win 0 till the pair is settled).</summary>
		private static S2CBattleTopAlliance Side(S2CBattleTopAlliance alliance, int side)
		{
			return new S2CBattleTopAlliance { allianceId = alliance.allianceId, allianceName = alliance.allianceName, allianceTag = alliance.allianceTag, allianceIcon = alliance.allianceIcon, alliancePower = alliance.alliancePower, memberCount = alliance.memberCount, battleZone = alliance.battleZone, state = alliance.state, battleGroup = side };
		}

		/// <summary>
		/// A round over: each pair's alliances at their power now (the alliance as it is), the stronger one winning (the
		/// blue one on a tie), its win 1.
		/// </summary>
		private void Settle(RaceRound round)
		{
			foreach (S2CBattleTopTime pair in round.Pairs)
			{
				foreach (S2CBattleTopAlliance side in pair.battleTopAlliances)
				{
					PBAlliance alliance = RaceAlliance(side.allianceId);
					side.alliancePower = alliance == null ? side.alliancePower : alliance.power;
				}
				S2CBattleTopAlliance blue = pair.battleTopAlliances[0], red = pair.battleTopAlliances[1];
				(red.alliancePower > blue.alliancePower ? red : blue).win = 1;
			}
			round.Settled = true;
		}

		/// <summary>The alliances of a round that go on: its pairs' winners and the one left unpaired, in the round's order.</summary>
		private static List<S2CBattleTopAlliance> Advancing(RaceRound round)
		{
			return round.Alliances.FindAll(a => !round.Pairs.Exists(p => p.battleTopAlliances.Exists(s => s.allianceId == a.allianceId && s.win == 0)));
		}

		/// <summary>The rounds of the race course an alliance won.</summary>
		private int Wins(long allianceId)
		{
			int wins = 0;
			_World.RaceRounds.ForEach(r => r.Pairs.ForEach(p => p.battleTopAlliances.ForEach(s => wins += s.allianceId == allianceId ? s.win : 0)));
			return wins;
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
			ranking.ranking.AddRange(Page(all, page, perPage));
			return ranking;
		}

		/// <summary>The rows of a ranking's page (1 the first), perPage a page.</summary>
		private static List<PBRanker> Page(List<PBRanker> all, int page, int perPage)
		{
			int first = Math.Min((Math.Max(1, page) - 1) * perPage, all.Count);
			return all.GetRange(first, Math.Min(perPage, all.Count - first));
		}

		/// <summary>The alliances of a zone's roles, ranked by their members' points there, most first: a page of them.</summary>
		private S2CUniverseWarRankingTop AllianceRanking(int zone, int page, int perPage)
		{
			S2CUniverseWarRankingTop ranking = new S2CUniverseWarRankingTop();
			List<PBRanker> all = new List<PBRanker>();
			foreach (PBRanker member in ZoneRanking(zone, _Role, 1, int.MaxValue).ranking)
			{
				if (member.allianceId == 0)
				{
					continue;
				}
				PBRanker alliance = all.Find(a => a.allianceId == member.allianceId);
				if (alliance == null)
				{
					all.Add(alliance = new PBRanker { allianceId = member.allianceId, aliance_tag = member.aliance_tag, aliance_name = member.aliance_name });
				}
				alliance.value += member.value;
			}
			all.Sort((a, b) => b.value.CompareTo(a.value));
			ranking.ranking.AddRange(Page(all, page, perPage));
			return ranking;
		}

		/// <summary>The damage a fight against a boss's or guards' hit points dealt (FightFoe's), by the fight's id.</summary>
		private readonly Dictionary<int, int> _Dealt = new Dictionary<int, int>();

		/// <summary>
		/// A fight fought by a march in a cross-server world or an arena scores there: the damage the role dealt in it
		/// are its points in that zone (against a boss or guards, FightFoe's, not its whole ships' hit points).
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
			int dealt;
			points[role.role_id] = had + (_Dealt.TryGetValue(march.fightId, out dealt) ? dealt : fight.defender.hp - fight.defender.currentHp);
		}
	}
}
