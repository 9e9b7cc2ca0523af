// Stands in for the game server's world map part (not rebuilt): the lands of the map (the role's
// city, a few resource points), the role's marches. Answer(request id, body, role) gives the
// replies (reply id, message) of one request, from the request, the role and this state:
// loading an area, a land's info, teleporting the city, a march (a scout only to a land that holds
// something, an attack on pirates only to a pirate base), its recall and the role's marches, the role's bookmarks, the pirate bases around the city; the PVE stages
// and their fights, the power area's buildings and their upgrades, the wonder's titles, the league's
// battle times with the role's alliance signed up, its sign-ups (needing an alliance) and their cancelling, the storm war's chosen times, joining and leaving the cross-server war; the replay of a kept fight.
// StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>Where a role's city stands before it teleports (land point).</summary>
		public const int CITY_X = 256, CITY_Y = 1000;
		/// <summary>Land types of the map's buildings: a player city, a resource point.</summary>
		public const int TYPE_CITY = 5, TYPE_RESOURCE = 7;
		/// <summary>Resource points on the map: land x, land y, level.</summary>
		public static readonly int[][] RESOURCES = { new int[] { 258, 1002, 1 }, new int[] { 250, 996, 2 } };
		/// <summary>March states: moving to the target, going home.</summary>
		public const int MARCH_GO = 1, MARCH_BACK = 6;
		/// <summary>Seconds a march takes per land step.</summary>
		public const int SECONDS_PER_STEP = 10;
		/// <summary>The power area's buildings (their ids are the building types 49..53), given at level 1 when it unlocks.</summary>
		public static readonly int[] POWER_AREA_BUILDINGS = { 49, 50, 51, 52, 53 };
		/// <summary>An AbilityArea requirement of type 4 is a resource (PowerAreaBuildingUI.InitLevelUpDetail): its id 4 is oil, 3 electric, any other uranium.</summary>
		public const int NEED_RESOURCE = 4, RES_OIL = 4, RES_ELECTRIC = 3;
		/// <summary>PBArg3.arg6 of a PVE stage's fight, the value PveMissionUI listens for.</summary>
		public const int FIGHT_PVE = 33;
		/// <summary>Pirate bases on the map (land x, land y): rings 2, 6, 7 and 12 around CITY_X, CITY_Y.</summary>
		public static readonly int[][] PIRATES = { new int[] { 254, 1002 }, new int[] { 262, 997 }, new int[] { 249, 1007 }, new int[] { 268, 1000 } };
		/// <summary>The first ring the pirate search asks for (PirateMgr starts its list over on it); wider asks give one ring each.</summary>
		public const int PIRATE_FIRST_RING = 6;
		/// <summary>Seconds before a wonder title given can be given again.</summary>
		public const int TITLE_CD_SECONDS = 3600;
		/// <summary>The wonder's king: title 1 comes from holding the wonder, not from a grant.</summary>
		public const int TITLE_KING = 1;
		/// <summary>The storm war's time picks a role may save, once.</summary>
		public const int STORM_MAX_TIMES = 3;
		/// <summary>The league's battle times of the sign-up now open (BattleSignUp's BattleTimeRank), and how many of them an alliance may sign up for (its BattleTimes).</summary>
		public static readonly int[] LEAGUE_TIMES = { 1, 2 };
		public const int LEAGUE_MAX_SIGNS = 1;
		/// <summary>Where a role lands in a cross-server (melee) world.</summary>
		public const int MELEE_X = 512, MELEE_Y = 512;

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES,
			C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO,
			C2S_ActionEnumEnum.C2S_TELEPORT,
			C2S_ActionEnumEnum.C2S_MARCH,
			C2S_ActionEnumEnum.C2S_MARCH_RECALL,
			C2S_ActionEnumEnum.C2S_RELOAD_MARCHES,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK,
			C2S_ActionEnumEnum.C2S_PECULIAR_UNLOCK,
			C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_UPLV,
			C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT_NEW,
			C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT,
			C2S_ActionEnumEnum.C2S_BOOKMARK_ADD,
			C2S_ActionEnumEnum.C2S_BOOKMARK_EDIT,
			C2S_ActionEnumEnum.C2S_BOOKMARK_DELETE,
			C2S_ActionEnumEnum.C2S_BOOKMARK_INFOS,
			C2S_ActionEnumEnum.C2S_GET_RANGE_PIRATES,
			C2S_ActionEnumEnum.C2S_SET_TITLE,
			C2S_ActionEnumEnum.C2S_GET_TITLES,
			C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_TIME,
			C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_TIME,
			C2S_ActionEnumEnum.C2S_BATTLE_GET_BATTLE_TIMES,
			C2S_ActionEnumEnum.C2S_BATTLE_SIGNUP,
			C2S_ActionEnumEnum.C2S_BATTLE_CANCLE_SIGNUP,
			C2S_ActionEnumEnum.C2S_JOIN_UNIVERSE_WAR,
			C2S_ActionEnumEnum.C2S_LEAVE_UNIVERSE_WAR,
		};

		private readonly object _Lock = new object();
		private readonly Dictionary<long, PBRss> _Lands = new Dictionary<long, PBRss>();
		private readonly Dictionary<int, PBMarchInfo> _Marches = new Dictionary<int, PBMarchInfo>();
		private int _NextMarchId = 0;
		private readonly List<PBPVEStageInfo> _Stages = new List<PBPVEStageInfo>();
		/// <summary>The fights fought here, by fight id (from 1), kept for their replays.</summary>
		private readonly Dictionary<int, S2CFightResult> _Fights = new Dictionary<int, S2CFightResult>();
		private readonly S2CPeculiarInfo _PowerArea = new S2CPeculiarInfo();
		private readonly Dictionary<int, S2CBookMarkInfo> _Marks = new Dictionary<int, S2CBookMarkInfo>();
		private int _NextMarkId = 0;
		/// <summary>The wonder's titles given, by title.</summary>
		private readonly Dictionary<int, PBTitle> _Titles = new Dictionary<int, PBTitle>();
		private readonly PBBattleSelectTime _StormTimes = new PBBattleSelectTime();
		/// <summary>The role's alliance signed up for each league battle time, by time.</summary>
		private readonly Dictionary<int, S2CBattleAlliance> _LeagueSigned = new Dictionary<int, S2CBattleAlliance>();
		/// <summary>The role's alliance (the social part's), null outside one.</summary>
		public Func<PBAlliance> Alliance;
		/// <summary>Where the city stands at home while the role is in a cross-server world.</summary>
		private PBPoint _Home;

		public WorldWarHandlers()
		{
			foreach (int[] r in RESOURCES)
			{
				PBRss res = new PBRss { point = new PBPoint { x = r[0], y = r[1] }, type = TYPE_RESOURCE, level = r[2] };
				_Lands[Key(res.point.x, res.point.y)] = res;
			}
		}

		/// <summary>Puts the role's city on the map (where it stands, else at CITY_X, CITY_Y) and gives the role its point.</summary>
		public void PlaceCity(PBRoleInfo role)
		{
			lock (_Lock)
			{
				if (role.point == null)
				{
					role.point = new PBPoint { x = CITY_X, y = CITY_Y };
				}
				_Lands[Key(role.point.x, role.point.y)] = City(role);
			}
		}

		/// <summary>
		/// What the server does by itself as time passes (called about once a second for each role in
		/// the game): the messages to push to the role.
		/// </summary>
		public List<KeyValuePair<int, object>> Tick(PBRoleInfo role)
		{
			return new List<KeyValuePair<int, object>>();
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES:
						C2SLoadWorldRss area = Read<C2SLoadWorldRss>(body);
						S2CRsses lands = new S2CRsses();
						foreach (PBRss land in _Lands.Values)
						{
							if (Math.Abs(land.point.x - area.point.x) <= area.x_offset && Math.Abs(land.point.y - area.point.y) <= area.y_offset)
							{
								lands.rsses.Add(land);
							}
						}
						lands.marches.AddRange(_Marches.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandReses, lands));
						break;
					case C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO:
						PBPoint at = Read<PBPoint>(body);
						PBRss info;
						if (_Lands.TryGetValue(Key(at.x, at.y), out info))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandCityInfo, info));
						}
						break;
					case C2S_ActionEnumEnum.C2S_TELEPORT:
						C2STeleport teleport = Read<C2STeleport>(body);
						if (teleport.target != null && !_Lands.ContainsKey(Key(teleport.target.x, teleport.target.y)))
						{
							if (role.point != null)
							{
								_Lands.Remove(Key(role.point.x, role.point.y));
							}
							role.point = new PBPoint { x = teleport.target.x, y = teleport.target.y };
							PBRss city = City(role);
							_Lands[Key(city.point.x, city.point.y)] = city;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CTeleport, new S2CTeleport { rss = city }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH:
						C2SMarch march = Read<C2SMarch>(body);
						if (march.target != null && role.point != null && CanMarch(march, role))
						{
							PBMarchInfo go = new PBMarchInfo
							{
								marchId = ++_NextMarchId,
								marchType = march.marchType,
								origin = new PBPoint { x = role.point.x, y = role.point.y },
								target = march.target,
								roleId = role.role_id,
								targetRoleId = march.targetRoleId,
								formationId = march.formationId,
								pirateId = march.pirateId,
								state = MARCH_GO,
								targetTime = Steps(role.point, march.target) * SECONDS_PER_STEP,
							};
							_Marches[go.marchId] = go;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPlayerMarchChange, go));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH_RECALL:
						C2SMarchRecall recall = Read<C2SMarchRecall>(body);
						PBMarchInfo back;
						if (_Marches.TryGetValue(recall.marchId, out back) && back.state == MARCH_GO)
						{
							back.state = MARCH_BACK;
							back.curTime = 0;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPlayerMarchChange, back));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RELOAD_MARCHES:
						S2CMarches mine = new S2CMarches();
						mine.marches.AddRange(_Marches.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPlayerMarchs, mine));
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS:
						S2CPVEStageInfos stages = new S2CPVEStageInfos { roleId = role.role_id };
						stages.infos.AddRange(_Stages);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageInfos, stages));
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK:
						AttackStage(Read<C2SPVEStageAttack>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_UNLOCK:
						if (_PowerArea.buildInfos.Count == 0)
						{
							foreach (int id in POWER_AREA_BUILDINGS)
							{
								_PowerArea.buildInfos.Add(new PBPeculiarBuildInfo { buildId = id, buildLevel = 1 });
							}
						}
						_PowerArea.roleId = role.role_id;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaBuildings, _PowerArea));
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_UPLV:
						UpgradePowerBuilding(Read<C2SPeculiarBuildUpLevel>(body).buildId, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT_NEW:
						S2CFightResult fight;
						if (_Fights.TryGetValue(Read<C2SFightScript>(body).fightScriptId, out fight))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScript, fight));
						}
						break;
					case C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT:
						// the own battle report's replay, by fight id
						if (_Fights.TryGetValue(Read<PBInt>(body).value, out fight))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScript, fight));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BOOKMARK_ADD:
						S2CBookMarkInfo mark = ToMark(Read<C2SBookMarkInfo>(body));
						mark.id = ++_NextMarkId;
						_Marks[mark.id] = mark;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBookMarkAdd, mark));
						break;
					case C2S_ActionEnumEnum.C2S_BOOKMARK_EDIT:
						S2CBookMarkInfo edit = ToMark(Read<C2SBookMarkInfo>(body));
						if (_Marks.ContainsKey(edit.id))
						{
							_Marks[edit.id] = edit;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBookMarkEdit, edit));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BOOKMARK_DELETE:
						PBInt gone = Read<PBInt>(body);
						if (_Marks.Remove(gone.value))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBookMarkDelete, gone));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BOOKMARK_INFOS:
						S2CBookmark marks = new S2CBookmark();
						marks.info.AddRange(_Marks.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBookMarkInfo, marks));
						break;
					case C2S_ActionEnumEnum.C2S_GET_RANGE_PIRATES:
						// the first ring gives every base within it, a wider one the bases on that ring only
						S2CRangePirate pirates = new S2CRangePirate { range = Read<PBInt>(body).value };
						foreach (int[] p in PIRATES)
						{
							PBPoint point = new PBPoint { x = p[0], y = p[1] };
							int ring = Steps(role.point, point);
							if (pirates.range <= PIRATE_FIRST_RING ? ring <= pirates.range : ring == pirates.range)
							{
								pirates.point.Add(point);
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.GetPirates, pirates));
						break;
					case C2S_ActionEnumEnum.C2S_SET_TITLE:
						SetTitle(Read<C2SSetTitle>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_GET_TITLES:
						S2CTitles titles = new S2CTitles();
						titles.titles.AddRange(_Titles.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CShowGetTitle, titles));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_TIME:
						// the picks are saved once; later asks get the saved ones back
						PBBattleSelectTime picks = Read<PBBattleSelectTime>(body);
						if (_StormTimes.times.Count == 0 && picks.times.Count > 0 && picks.times.Count <= STORM_MAX_TIMES)
						{
							_StormTimes.times.AddRange(picks.times);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleTopSelectTime, _StormTimes));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_TIME:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleTopSelectTime, _StormTimes));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_GET_BATTLE_TIMES:
						S2CBattleTimes times = new S2CBattleTimes();
						foreach (int id in LEAGUE_TIMES)
						{
							S2CBattleTime time = new S2CBattleTime { battleTimeId = id };
							S2CBattleAlliance signed;
							if (_LeagueSigned.TryGetValue(id, out signed))
							{
								time.battleAlliances.Add(signed);
							}
							times.battleTimes.Add(time);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleGetBattleTimes, times));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_SIGNUP:
						// an alliance signs up; it stands signed, its members not yet confirmed (state 1, as BattleSignup's SignCallBack adds it)
						int timeId = Read<C2SBattleSignUp>(body).battleTimeId;
						PBAlliance alliance = Alliance();
						if (alliance != null && Array.IndexOf(LEAGUE_TIMES, timeId) >= 0 && !_LeagueSigned.ContainsKey(timeId) && _LeagueSigned.Count < LEAGUE_MAX_SIGNS)
						{
							_LeagueSigned[timeId] = new S2CBattleAlliance { allianceId = alliance.id, allianceName = alliance.name, allianceTag = alliance.tag, alliancePower = alliance.power, memberCount = alliance.members_num, state = 1 };
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleSignup, new S2CBattleSignUp { battleTimeId = timeId }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_CANCLE_SIGNUP:
						int cancelled = Read<C2SBattleCancleSignUp>(body).battleTimeId;
						if (_LeagueSigned.Remove(cancelled))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleCancleSignup, new S2CBattleCancleSignUp { battleTimeId = cancelled }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_JOIN_UNIVERSE_WAR:
						int zone = Read<PBInt>(body).value;
						if (role.zone == 0 && zone > 0 && role.point != null)
						{
							_Home = role.point;
							role.zone = zone;
							role.point = new PBPoint { x = MELEE_X, y = MELEE_Y };
							replies.Add(Reply(S2C_ActionEnumEnum.S2CJoinUniverseWar, new S2CWorldPoint { zone = role.zone, point = role.point }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_LEAVE_UNIVERSE_WAR:
						if (role.zone != 0)
						{
							role.zone = 0;
							role.point = _Home;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CLeaveUniverseWar, new S2CWorldPoint { zone = role.zone, point = role.point }));
						}
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// A scout goes only to a land that holds something, and not to the role's own city; an attack
		/// on pirates goes only to a pirate base.
		/// </summary>
		private bool CanMarch(C2SMarch march, PBRoleInfo role)
		{
			PBRss land;
			switch (march.marchType)
			{
				case (int)WorldMarchEnum.Scout:
					return _Lands.TryGetValue(Key(march.target.x, march.target.y), out land) && land.roleId != role.role_id;
				case (int)WorldMarchEnum.PVEAttack:
					return Array.Exists(PIRATES, p => p[0] == march.target.x && p[1] == march.target.y);
			}
			return true;
		}

		private static S2CBookMarkInfo ToMark(C2SBookMarkInfo ask)
		{
			return new S2CBookMarkInfo { id = ask.id, name = ask.name, type = ask.type, point = ask.point, time = Now() };
		}

		/// <summary>
		/// Gives a wonder title to a role (title 0 takes the role's title away): a role holds one title
		/// at most, a title moves only once its cool-down is over, and the king's title is not given.
		/// </summary>
		private void SetTitle(C2SSetTitle ask, List<KeyValuePair<int, object>> replies)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			PBTitle held;
			if (ask.title == TITLE_KING || (_Titles.TryGetValue(ask.title, out held) && held.cd > now))
			{
				return;
			}
			foreach (PBTitle old in new List<PBTitle>(_Titles.Values))
			{
				if (old.roleId == ask.roleId)
				{
					_Titles.Remove(old.title);
				}
			}
			if (ask.title != 0)
			{
				_Titles[ask.title] = new PBTitle { title = ask.title, roleId = ask.roleId, userId = ask.userId, roleName = ask.roleNname, cd = now + TITLE_CD_SECONDS };
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CSetTitle, new PBInt { value = ask.title }));
		}

		/// <summary>
		/// A stage opens once the one before it in its chapter is passed (order 1 is always open); the
		/// stand-in's fleets win every fight. The fight is kept for its replay and its id told in S2CFightScriptID.
		/// </summary>
		private void AttackStage(C2SPVEStageAttack attack, List<KeyValuePair<int, object>> replies)
		{
			if (attack.orderId > 1 && !_Stages.Exists(s => s.chapterId == attack.chapterId && s.orderId == attack.orderId - 1 && s.pass == 1))
			{
				return;
			}
			PBPVEStageInfo stage = _Stages.Find(s => s.chapterId == attack.chapterId && s.orderId == attack.orderId);
			if (stage == null)
			{
				stage = new PBPVEStageInfo { chapterId = attack.chapterId, orderId = attack.orderId };
				_Stages.Add(stage);
			}
			stage.pass = 1;
			stage.attackCount++;
			int fightId = _Fights.Count + 1;
			_Fights[fightId] = new S2CFightResult { result = new S2CFightResultShow { result = true } };
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageAttack, new S2CPVEStageAttack { info = stage }));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = fightId, arg3 = 1, arg6 = FIGHT_PVE }));
		}

		/// <summary>
		/// A power area building goes up one level at once (the building screen's upgrade button) when
		/// the AbilityArea table has its next level and the role holds the resources that level asks
		/// for, which it pays; its other requirements (city buildings, research, items) are the other
		/// parts' state, checked by the screen before it sends.
		/// </summary>
		private void UpgradePowerBuilding(int buildId, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBPeculiarBuildInfo building = _PowerArea.buildInfos.Find(b => b.buildId == buildId);
			ExlRow next = building == null ? null : ExlField_AbilityArea.GetBuildingLinebyIDAndLevel(buildId, building.buildLevel + 1);
			if (next == null)
			{
				return;
			}
			int[][] needs =
			{
				new int[] { ExlField_AbilityArea.Types_1, ExlField_AbilityArea.ID_1, ExlField_AbilityArea.Value_1 },
				new int[] { ExlField_AbilityArea.Types_2, ExlField_AbilityArea.ID_2, ExlField_AbilityArea.Value_2 },
				new int[] { ExlField_AbilityArea.Types_3, ExlField_AbilityArea.ID_3, ExlField_AbilityArea.Value_3 },
				new int[] { ExlField_AbilityArea.Types_4, ExlField_AbilityArea.ID_4, ExlField_AbilityArea.Value_4 },
				new int[] { ExlField_AbilityArea.Types_5, ExlField_AbilityArea.ID_5, ExlField_AbilityArea.Value_5 },
			};
			List<int[]> costs = new List<int[]>();
			foreach (int[] need in needs)
			{
				if ((int)next.GetRowField(need[0]) == NEED_RESOURCE)
				{
					costs.Add(new int[] { (int)next.GetRowField(need[1]), (int)next.GetRowField(need[2]) });
				}
			}
			// paying nothing tells what the role holds
			if (costs.Exists(c => Pay(role, c[0], 0).value < c[1]))
			{
				return;
			}
			foreach (int[] cost in costs)
			{
				S2CResourceChange left = Pay(role, cost[0], cost[1]);
				replies.Add(Reply(cost[0] == RES_OIL ? S2C_ActionEnumEnum.S2CStoneUpdate : cost[0] == RES_ELECTRIC ? S2C_ActionEnumEnum.S2CWoodUpdate : S2C_ActionEnumEnum.S2CSilverUpdate, left));
			}
			building.buildLevel++;
			S2CPeculiarBuildUpLevel up = new S2CPeculiarBuildUpLevel { buildId = buildId, buildLevel = building.buildLevel, geniusId = building.geniusId, upgradeId = building.upgradeId, upgradeTime = building.upgradeTime, surplusTime = building.surplusTime, upgSpeedUpTime = building.upgSpeedUpTime };
			up.geniusIds.AddRange(building.geniusIds);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaBuildingUpgrade, up));
		}

		/// <summary>Takes an amount of a resource (AbilityArea's resource id) from the role; gives what is left, as the resource's update tells it.</summary>
		private static S2CResourceChange Pay(PBRoleInfo role, int resource, int amount)
		{
			switch (resource)
			{
				case RES_OIL:
					role.oil -= amount;
					return new S2CResourceChange { type = (int)ResourceType.EStone, value = (int)role.oil, extra = role.oilExtra };
				case RES_ELECTRIC:
					role.electric -= amount;
					return new S2CResourceChange { type = (int)ResourceType.EWood, value = (int)role.electric, extra = role.electricExtra };
			}
			role.uranium -= amount;
			return new S2CResourceChange { type = (int)ResourceType.ESilver, value = (int)role.uranium, extra = role.uraniumExtra };
		}

		private static PBRss City(PBRoleInfo role)
		{
			return new PBRss { point = new PBPoint { x = role.point.x, y = role.point.y }, type = TYPE_CITY, roleId = role.role_id, roleName = role.city_name, level = role.level };
		}

		private static int Steps(PBPoint from, PBPoint to)
		{
			return Math.Max(Math.Abs(from.x - to.x), Math.Abs(from.y - to.y));
		}

		private static long Key(int x, int y)
		{
			return ((long)x << 32) | (uint)y;
		}
	}
}
