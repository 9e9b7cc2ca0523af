// Stands in for the game server's world map part (not rebuilt): the lands of the map (the roles'
// cities, a few resource points and who gathers there), shared by the roles of the server with the wonder's
// titles, the alliances' league sign-ups and storm war times and the marches on the map (Shared; a land's or
// a march's change is pushed to the other roles), and each role's own: its marches, which move on by themselves as their time runs
// out (Tick): they arrive, gather a resource point's resources for its time, fight a pirate or the formation on
// alert of another role's city they attack (each side's ships sunk leave its fleet for the dock's wounded, by role's share), scout a land and send its report mail, give a donation to the alliance's science at its tower (the social
// part's), and come home with what they carry. Answer(request id, body, role) gives the
// replies (reply id, message) of one request, from the request, the role and this state:
// loading an area, a land's info, teleporting the city (for the teleport item or its gold), a march (a scout only to a land that holds
// something and no shield, it or an attack on a city ending the role's own shield, an attack on pirates only to a pirate base, a rally on pirates only to a legion's for the arm tower's energy), its recall (for the recall item or its gold), a gathering's
// return home (with what it gathered so far), a march's speed-up (its item) and the role's marches (told at entry too), the role's bookmarks, the pirate bases around the city; the PVE stages
// and their fights, the chapters' rewards, the power area's buildings and their upgrades, the wonder's titles, the league's
// battle times with the alliances signed up, the alliances that may sign up, its sign-ups (needing an alliance), their cancelling and its members' confirmations, the league's ranking of the alliances signed up, the alliance's pirate rallies, the storm war's chosen times, joining (paying its pass; into the war zone sent, else the first) and leaving the cross-server war and the time its schedule is read at; the replay of a kept fight;
// the role's own on the map: its pirate energy (an attack on pirates takes it, it comes back with time, faster by its boost, and from the energy item, told at entry),
// the dock's alert switches, the search presets (told at entry) and the nearest matching resource point, a march's flag, a point shared
// on the world chat (the social part's), the arm tower's unlock and energy, the resource help's time and march (its resources given to the
// role helped), the guide's resource point.
// StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>Where a role's city stands before it teleports (land point).</summary>
		public const int CITY_X = 256, CITY_Y = 1000;
		/// <summary>The lands between two roles' cities placed side by side.</summary>
		public const int CITY_GAP = 3;
		/// <summary>The state of a resource point that a march gathers at (WorldLandResUIInfo: its gatherer's).</summary>
		public const int LAND_HELD = 2;
		/// <summary>Land types of the map's buildings: a player city, a resource point.</summary>
		public const int TYPE_CITY = 5, TYPE_RESOURCE = 7;
		/// <summary>Resource points on the map: land x, land y, level, the resource they give (4 oil, 3 electric, 2 uranium, as PBReward's type), how much, and the seconds a march gathers it.</summary>
		public static readonly int[][] RESOURCES = { new int[] { 258, 1002, 1, 4, 5000, 2 }, new int[] { 250, 996, 2, 3, 8000, 4 } };
		/// <summary>March states: moving to the target, gathering at a resource point, going home, home (the march is gone).</summary>
		public const int MARCH_GO = 1, MARCH_GATHER = 5, MARCH_BACK = 6, MARCH_HOME = 100;
		/// <summary>The GameConfig row of a march's speed (view units a second, WorldScoutUI's time) and the one of the scout's cost.</summary>
		public const int CONFIG_MARCH_SPEED = 17, CONFIG_SCOUT_COST = 67;
		/// <summary>A fight ends after this many rounds at most; the attacker wins only when the defender's ships are all sunk.</summary>
		public const int MAX_ROUNDS = 10;
		/// <summary>Where a formation's grids (1..9) stand in a fight (BattleSceneCtl: 0 the carrier, 1..3 its planes).</summary>
		public const int FIRST_SHIP_POS = 3;
		/// <summary>A pirate's first cells (PirateData Cell1..) that hold its planes, not ships (PirateUI, BattleAnimation).</summary>
		public const int PIRATE_PLANES = 3;
		/// <summary>The attribute of a member's hit points and the change type of a hit (BattleSceneCtl.ProcessAttbuite).</summary>
		public const int ATTRIB_HP = 10, CHANGE_HIT = 1;
		/// <summary>Mail types of the reports sent here (MailTypeEnum): a scout's, a gathering's.</summary>
		public const int MAIL_WATCH = 20, MAIL_GATHER = 5;
		/// <summary>Ids of the report mails made here, apart from the social part's.</summary>
		public const int FIRST_MAIL_ID = 1000000;
		/// <summary>The power area's buildings (their ids are the building types 49..53), given at level 1 when it unlocks.</summary>
		public static readonly int[] POWER_AREA_BUILDINGS = { 49, 50, 51, 52, 53 };
		/// <summary>The role data of the power area: 0 while locked (CityBuildingMgr unlocks it then, CityBuildingText shows it locked), else open.</summary>
		public const int POWER_AREA_DATA = 216;
		/// <summary>An AbilityArea requirement of type 4 is a resource (PowerAreaBuildingUI.InitLevelUpDetail): its id 4 is oil, 3 electric, any other uranium.</summary>
		public const int NEED_RESOURCE = 4, RES_OIL = 4, RES_ELECTRIC = 3;
		/// <summary>PBArg3.arg6 of a PVE stage's fight, the value PveMissionUI listens for.</summary>
		public const int FIGHT_PVE = 33;
		/// <summary>The refusal of a locked PvE stage or chapter, or of a chapter's reward before its stages are passed (PveMissionItem, PveChapterList, PveMissionUI).</summary>
		public const int LOCKED = -127209;
		/// <summary>Not a message id: the key under which a fight fought goes among the replies for its battle report (SocialHandlers.Reports takes it out).</summary>
		public const int KEPT_FIGHT = 0;
		/// <summary>Pirate bases on the map (land x, land y): rings 2, 6, 7 and 12 around CITY_X, CITY_Y. The pirate a march fights is the PirateData row of its pirateId.</summary>
		public static readonly int[][] PIRATES = { new int[] { 254, 1002 }, new int[] { 262, 997 }, new int[] { 249, 1007 }, new int[] { 268, 1000 } };
		/// <summary>The first ring the pirate search asks for (PirateMgr starts its list over on it); other asks give one ring each.</summary>
		public const int PIRATE_FIRST_RING = 6;
		/// <summary>The wonder's king: title 1 comes from holding the wonder, not from a grant.</summary>
		public const int TITLE_KING = 1;
		/// <summary>The storm war's time picks a role may save, once.</summary>
		public const int STORM_MAX_TIMES = 3;
		/// <summary>The league's battle times of the sign-up now open (BattleSignUp's BattleTimeRank), and how many of them an alliance may sign up for (its BattleTimes).</summary>
		public static readonly int[] LEAGUE_TIMES = { 1, 2 };
		public const int LEAGUE_MAX_SIGNS = 1;
		/// <summary>Where a role lands in a cross-server (melee) world.</summary>
		public const int MELEE_X = 512, MELEE_Y = 512;
		/// <summary>The item whose use takes the city to a cross-server world (CrossServerWindow, ItemSingle).</summary>
		public const int MELEE_PASS = 215;
		/// <summary>The march speed-up items (ItemCommon lets them be used on a moving march; their Item row's Arg1 the percent faster).</summary>
		public static readonly int[] SPEED_UP_ITEMS = { 95, 96 };
		/// <summary>The item a teleport takes (Worldteleport): from the bag, else bought for its Item row's Cost in gold.</summary>
		public const int TELEPORT_ITEM = 34;

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES,
			C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO,
			C2S_ActionEnumEnum.C2S_TELEPORT,
			C2S_ActionEnumEnum.C2S_MARCH,
			C2S_ActionEnumEnum.C2S_MARCH_RECALL,
			C2S_ActionEnumEnum.C2S_MARCH_GO_HOME,
			C2S_ActionEnumEnum.C2S_MARCH_SPEED_UP,
			C2S_ActionEnumEnum.C2S_RELOAD_MARCHES,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK,
			C2S_ActionEnumEnum.C2S_PVE_STAGE_RECEIVE,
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
			C2S_ActionEnumEnum.C2S_BATTLE_CAN_SIGNUP_ALLIANCES,
			C2S_ActionEnumEnum.C2S_BATTLE_CONFIRM,
			C2S_ActionEnumEnum.C2S_BATTLE_CONFIRM_MEMBERS,
			C2S_ActionEnumEnum.C2S_BATTLE_TOP_RANK,
			C2S_ActionEnumEnum.C2S_ALLIANCE_PVE_RALLIES,
			C2S_ActionEnumEnum.C2S_JOIN_UNIVERSE_WAR,
			C2S_ActionEnumEnum.C2S_LEAVE_UNIVERSE_WAR,
			C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_TIME,
			C2S_ActionEnumEnum.C2S_PHYSICQUE_CHANGE,
			C2S_ActionEnumEnum.C2S_CHANGE_ALL_OUT,
			C2S_ActionEnumEnum.C2S_CHANGE_AUTO_DEFNED,
			C2S_ActionEnumEnum.C2S_PIRATE_WANTED_UPDATE,
			C2S_ActionEnumEnum.C2S_SEEK_RES_UPDATE,
			C2S_ActionEnumEnum.C2S_SEEK_RES,
			C2S_ActionEnumEnum.C2S_SET_MARCH_ICON,
			C2S_ActionEnumEnum.C2S_SHARE_POINT,
			C2S_ActionEnumEnum.C2S_PVE_TOWER_UNLOCK,
			C2S_ActionEnumEnum.C2S_REFRESH_PVE_TOWER_ENERGY,
			C2S_ActionEnumEnum.C2S_RSSHELP_TIME,
			C2S_ActionEnumEnum.C2S_ROLE_CREATE_RSS,
		};

		/// <summary>
		/// What the roles of the server share on the world map, one for the server (StandInServer gives it to each
		/// account's part, whose lock it is): the lands (the roles' cities, the resource points and who gathers
		/// there), the wonder's titles, every role's marches, the fights fought, each role's part by its city and, by alliance, the league's sign-ups, the members who confirmed them and the
		/// storm war's chosen times.
		/// </summary>
		public partial class Shared
		{
			public readonly Dictionary<long, PBRss> Lands = new Dictionary<long, PBRss>();
			public readonly Dictionary<int, PBTitle> Titles = new Dictionary<int, PBTitle>();
			public readonly Dictionary<long, Dictionary<int, S2CBattleAlliance>> LeagueSigned = new Dictionary<long, Dictionary<int, S2CBattleAlliance>>();
			public readonly Dictionary<long, Dictionary<int, List<S2CBattleConfirmMember>>> LeagueConfirmed = new Dictionary<long, Dictionary<int, List<S2CBattleConfirmMember>>>();
			public readonly Dictionary<long, PBBattleSelectTime> StormTimes = new Dictionary<long, PBBattleSelectTime>();
			/// <summary>Every role's marches on the map, by march id (one count for the server).</summary>
			public readonly Dictionary<int, PBMarchInfo> Marches = new Dictionary<int, PBMarchInfo>();
			public int NextMarchId;
			/// <summary>The roles' power areas, by role (another role's attribute screen shows them).</summary>
			public readonly Dictionary<long, S2CPeculiarInfo> PowerAreas = new Dictionary<long, S2CPeculiarInfo>();
			/// <summary>The fights fought, by fight id (from 1, one count for the server), kept for the replays of both sides' reports.</summary>
			public readonly Dictionary<int, S2CFightResult> Fights = new Dictionary<int, S2CFightResult>();
			/// <summary>Each role's part whose city stands on the map, by role (an attack on the city fights its formation on alert).</summary>
			public readonly Dictionary<long, WorldWarHandlers> Cities = new Dictionary<long, WorldWarHandlers>();

			public Shared()
			{
				foreach (int[] r in RESOURCES)
				{
					PBRss res = new PBRss { point = new PBPoint { x = r[0], y = r[1] }, type = TYPE_RESOURCE, level = r[2], leftCount = r[4] };
					Lands[Key(res.point.x, res.point.y)] = res;
				}
				Lands[Key(Wonder.point.x, Wonder.point.y)] = Wonder;
			}
		}

		private readonly Shared _World;
		private readonly object _Lock;
		private readonly Dictionary<long, PBRss> _Lands;
		private readonly Dictionary<int, PBMarchInfo> _Marches = new Dictionary<int, PBMarchInfo>();
		/// <summary>When each march's present state ends (unix milliseconds).</summary>
		private readonly Dictionary<int, long> _MarchEnds = new Dictionary<int, long>();
		/// <summary>When the effects of the skills used on each march end (unix milliseconds), in the order of its skillEffects (SkillUsed).</summary>
		private readonly Dictionary<int, List<long>> _SkillEnds = new Dictionary<int, List<long>>();
		/// <summary>The role's fights with each pirate (PirateData id): fought, won.</summary>
		private readonly Dictionary<int, PBRolePirateInfo> _Pirates = new Dictionary<int, PBRolePirateInfo>();
		private int _NextMailId = FIRST_MAIL_ID;
		/// <summary>The members of the role's alliance who confirmed a league battle time, by time.</summary>
		private Dictionary<int, List<S2CBattleConfirmMember>> _LeagueConfirmed { get { return Alliances(_World.LeagueConfirmed); } }
		/// <summary>The role's formations (the fleet part's), which its marches take.</summary>
		public Func<S2CRoleWarShipFormation> Formations;
		/// <summary>One of the role's formations (Formations), null when it has none such.</summary>
		private S2CWarShipFormation Formation(int formationId)
		{
			return Formations == null ? null : Formations().formation.Find(f => f.formationId == formationId);
		}
		/// <summary>The carrier leading a formation that fought (produce id, the side's hp before, hp left) loses its share (the fleet part's Hurt).</summary>
		public Func<int, int, int, List<KeyValuePair<int, object>>> CarrierHurt;
		/// <summary>The role's share of a fight's ships sunk (formation id, none for a join's or a reinforcement's; ship id, count) leaves its fleet for the dock's wounded (the fleet part's Sunk).</summary>
		public Func<int, List<PBIntKeyValue>, List<KeyValuePair<int, object>>> ShipsLost;
		/// <summary>The role's barracks (the fleet part's Troops), whose ships a join or a reinforcement takes.</summary>
		public Func<S2CTroop> Barracks;
		/// <summary>Ships (ship id, count; below 0 taken) out of the role's barracks while a join or a reinforcement has them away, and back when it comes home (the fleet part's AddShips).</summary>
		public Func<int, int, List<KeyValuePair<int, object>>> ShipsAway;
		private readonly List<PBPVEStageInfo> _Stages = new List<PBPVEStageInfo>();
		/// <summary>The chapters whose reward the role took (chapter id, 1).</summary>
		private readonly List<PBIntKeyValue> _ChapterRewards = new List<PBIntKeyValue>();
		/// <summary>The fights fought (the server's), kept for their replays.</summary>
		private readonly Dictionary<int, S2CFightResult> _Fights;
		private readonly S2CPeculiarInfo _PowerArea = new S2CPeculiarInfo();
		private readonly Dictionary<int, S2CBookMarkInfo> _Marks = new Dictionary<int, S2CBookMarkInfo>();
		private int _NextMarkId = 0;
		/// <summary>The wonder's titles given, by title.</summary>
		private readonly Dictionary<int, PBTitle> _Titles;
		/// <summary>The storm war's times the role's alliance chose.</summary>
		private PBBattleSelectTime _StormTimes { get { return Alliances(_World.StormTimes); } }
		/// <summary>The role's alliance signed up for each league battle time, by time.</summary>
		private Dictionary<int, S2CBattleAlliance> _LeagueSigned { get { return Alliances(_World.LeagueSigned); } }
		/// <summary>The role's alliance (the social part's), null outside one.</summary>
		public Func<PBAlliance> Alliance;
		/// <summary>The role whose city this part placed.</summary>
		private PBRoleInfo _Role;
		/// <summary>Where the city stands at home while the role is in a cross-server world.</summary>
		private PBPoint _Home;
		/// <summary>The role's shield (a copy of the city part's buff BoostsEnum.OTHER_PEACE_TIME), which its city's land carries and which keeps scouts off; null without one.</summary>
		private PBBoostsLimitCount _Shield;
		/// <summary>A shield the city part gave or lengthened since the last tick, which the tick puts on the city's land.</summary>
		private PBBoostsLimitCount _NewShield;
		/// <summary>Ends the city part's record of the shield.</summary>
		private Action _EndShield;
		/// <summary>The items each donation march carries to the alliance's tower, by march.</summary>
		private readonly Dictionary<int, int> _Donating = new Dictionary<int, int>();
		/// <summary>The alliance's science takes a donation (the role, the items) that arrived at its tower (the social part's): the replies, null when refused.</summary>
		public Func<PBRoleInfo, int, List<KeyValuePair<int, object>>> Donated;

		public WorldWarHandlers(Shared world)
		{
			_World = world;
			_Lock = world;
			_Lands = world.Lands;
			_Titles = world.Titles;
			_Fights = world.Fights;
		}

		/// <summary>The role's alliance's share of what alliances keep (a new one, kept by no one, outside an alliance).</summary>
		private T Alliances<T>(Dictionary<long, T> byAlliance) where T : new()
		{
			PBAlliance alliance = Alliance == null ? null : Alliance();
			T kept;
			if (alliance == null)
			{
				return new T();
			}
			if (!byAlliance.TryGetValue(alliance.id, out kept))
			{
				kept = byAlliance[alliance.id] = new T();
			}
			return kept;
		}

		/// <summary>Tells the other roles whose cities stand on the map (those in the game) a change of a land.</summary>
		private void Tell(PBRoleInfo role, int id, object message)
		{
			TellAll(_World, id, message, role.role_id);
		}

		/// <summary>
		/// Puts the role's city on the map (where it stands, else at CITY_X, CITY_Y, moved CITY_GAP lands east
		/// while the land is held or a pirate base), gives the role its point and tells the other roles.
		/// </summary>
		public void PlaceCity(PBRoleInfo role)
		{
			lock (_Lock)
			{
				if (role.point == null)
				{
					role.point = new PBPoint { x = CITY_X, y = CITY_Y };
					while (_Lands.ContainsKey(Key(role.point.x, role.point.y)) || Array.Exists(PIRATES, p => p[0] == role.point.x && p[1] == role.point.y))
					{
						role.point.x += CITY_GAP;
					}
				}
				_Lands[Key(role.point.x, role.point.y)] = City(role);
				Tell(role, S2C_ActionEnumEnum.S2CWorldLandUpdate, City(role));
				_Role = role;
				_World.Cities[role.role_id] = this;
			}
		}

		/// <summary>
		/// A buff of the city's (the city part's, and how its record ends): a copy of the shield goes on the city's land at
		/// the next tick (any role's), told to the other roles; the faster energy's is kept for the pirate energy. No world
		/// lock is taken here: the city part may hold the bag's.
		/// </summary>
		public void CityBuff(PBRoleInfo role, PBBoostsLimitCount buff, Action end)
		{
			if (buff.id == (int)BoostsEnum.OTHER_PEACE_TIME)
			{
				_EndShield = end;
				_NewShield = ProtoBuf.Serializer.DeepClone(buff);
			}
			if (buff.id == (int)BoostsEnum.BODY_POWER_RECOVERY)
			{
				// the energy come back so far is counted at the pace before
				lock (_EnergyLock)
				{
					Energy();
					_EnergyBuff = ProtoBuf.Serializer.DeepClone(buff);
				}
			}
		}

		/// <summary>A shield the city part gave or lengthened since the last tick goes on the city's land.</summary>
		private void PlaceShield()
		{
			PBBoostsLimitCount shield = Interlocked.Exchange(ref _NewShield, null);
			if (shield != null)
			{
				_Shield = shield;
				PlaceCity(_Role);
			}
		}

		/// <summary>
		/// What the server does by itself as time passes (called about once a second for each role in
		/// the game): the messages to push to the role.
		/// </summary>
		public List<KeyValuePair<int, object>> Tick(PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				// the shields the city parts gave since go on their lands (those of roles that left the game meanwhile too)
				foreach (WorldWarHandlers city in new List<WorldWarHandlers>(_World.Cities.Values))
				{
					city.PlaceShield();
				}
				long now = NowMs();
				foreach (PBMarchInfo march in new List<PBMarchInfo>(_Marches.Values))
				{
					long end;
					List<long> skillEnds;
					// the skills whose effect ended leave the march
					if (march.roleId == role.role_id && _SkillEnds.TryGetValue(march.marchId, out skillEnds) && skillEnds.Exists(e => e <= now))
					{
						for (int i = skillEnds.Count - 1; i >= 0; i--)
						{
							if (skillEnds[i] <= now)
							{
								skillEnds.RemoveAt(i);
								march.skillEffects.RemoveAt(i);
							}
						}
						Changed(march, role, replies);
					}
					if (march.roleId == role.role_id && _MarchEnds.TryGetValue(march.marchId, out end) && end <= now)
					{
						MoveOn(march, role, replies);
					}
				}
				AllianceBossTimeUp(role, replies);
				SortieOrderOver(replies);
			}
			return replies;
		}

		/// <summary>
		/// A march whose time ran out moves on: one that arrives scouts, fights (a pirate, a city) or gathers there; one
		/// that gathered turns home with the point's resources; one that comes home gives the role
		/// what it carries and is gone.
		/// </summary>
		private void MoveOn(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (Rallying(march, role, replies))
			{
				return;
			}
			switch (march.state)
			{
				case MARCH_GO:
					int[] point = Array.Find(RESOURCES, r => r[0] == march.target.x && r[1] == march.target.y);
					// a point another role gathers at is not taken: the march turns home
					if (march.marchType == (int)WorldMarchEnum.OccupyRes && point != null && _Lands[Key(point[0], point[1])].state != LAND_HELD)
					{
						march.getCount = point[4];
						Gatherer(march.target, role, role, replies);
						Start(march, MARCH_GATHER, point[5]);
						Changed(march, role, replies);
						return;
					}
					if (march.marchType == (int)WorldMarchEnum.Scout)
					{
						Scout(march, role, replies);
					}
					else if (march.marchType == (int)WorldMarchEnum.PVEAttack)
					{
						FightPirate(march, role, replies);
					}
					else if (march.marchType == (int)WorldMarchEnum.AttackCity)
					{
						FightCity(march, role, replies);
					}
					else if (march.marchType == (int)WorldMarchEnum.Donate && Donated != null)
					{
						List<KeyValuePair<int, object>> donated = Donated(role, _Donating[march.marchId]);
						if (donated != null)
						{
							replies.AddRange(donated);
						}
						_Donating.Remove(march.marchId);
					}
					else if (march.marchType == (int)WorldMarchEnum.ResourceHelp)
					{
						Deliver(march);
					}
					Arrived(march, role, replies);
					break;
				case MARCH_GATHER:
					int[] gathered = Array.Find(RESOURCES, r => r[0] == march.target.x && r[1] == march.target.y);
					march.rss.Add(new PBReward { type = gathered[3], arg1 = (long)march.getCount });
					Gatherer(march.target, role, null, replies);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, Report(role, MAIL_GATHER, GatherReport(march))));
					break;
				case MARCH_BACK:
					foreach (PBReward res in march.rss)
					{
						ChangeResource(role, Kind(res.type), res.arg1, replies);
					}
					// a join's or a reinforcement's ships left go back to the barracks
					if ((IsJoin(march.marchType) || IsDefend(march.marchType)) && ShipsAway != null)
					{
						march.troop.ForEach(t => replies.AddRange(ShipsAway(t.key, t.value)));
					}
					march.state = MARCH_HOME;
					_Marches.Remove(march.marchId);
					_World.Marches.Remove(march.marchId);
					_MarchEnds.Remove(march.marchId);
					_SkillEnds.Remove(march.marchId);
					// a donation recalled before it reached the tower comes home with its items
					_Donating.Remove(march.marchId);
					Changed(march, role, replies);
					return;
			}
			Start(march, MARCH_BACK, MarchSeconds(march.origin, march.target));
			Changed(march, role, replies);
		}

		/// <summary>A march's change: told to the role and to the other roles, whose maps show it.</summary>
		private void Changed(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPlayerMarchChange, march));
			S2CRsses seen = new S2CRsses();
			seen.marches.Add(march);
			Tell(role, S2C_ActionEnumEnum.S2CWorldMarches, seen);
		}

		/// <summary>
		/// A resource point's gatherer comes (the role) or goes (null): the land, held by it or free again, is told
		/// to the role and to the others.
		/// </summary>
		private void Gatherer(PBPoint at, PBRoleInfo role, PBRoleInfo gatherer, List<KeyValuePair<int, object>> replies)
		{
			PBRss free = _Lands[Key(at.x, at.y)];
			PBRss land = new PBRss { point = free.point, type = free.type, level = free.level, leftCount = free.leftCount };
			if (gatherer != null)
			{
				land.state = LAND_HELD;
				land.roleId = gatherer.role_id;
				land.roleName = gatherer.city_name;
			}
			_Lands[Key(at.x, at.y)] = land;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandUpdate, land));
			Tell(role, S2C_ActionEnumEnum.S2CWorldLandUpdate, land);
		}

		/// <summary>A march's state begins now and lasts the seconds given.</summary>
		private void Start(PBMarchInfo march, int state, float seconds)
		{
			march.state = state;
			march.curTime = 0;
			march.targetTime = seconds;
			_MarchEnds[march.marchId] = NowMs() + (long)(seconds * 1000);
		}

		/// <summary>
		/// The scout's report mail (REPORT_WATCH_MAIL): the land scouted, what it holds (a resource
		/// point's resources, a city's owner).
		/// </summary>
		private void Scout(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBRss land;
			_Lands.TryGetValue(Key(march.target.x, march.target.y), out land);
			S2CWatchMail watch = new S2CWatchMail { point = march.target, name = land == null ? string.Empty : land.roleName, watch_level = land == null ? 0 : land.level };
			int[] point = Array.Find(RESOURCES, r => r[0] == march.target.x && r[1] == march.target.y);
			if (point != null)
			{
				watch.rewards = new PBRewardList();
				watch.rewards.reward.Add(new PBReward { type = point[3], arg1 = point[4] });
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, Report(role, MAIL_WATCH, new S2CAccessory { watchMail = watch, point = march.target })));
		}

		private S2CMaillInfo Report(PBRoleInfo role, int type, S2CAccessory accessory)
		{
			return new S2CMaillInfo { id = ++_NextMailId, type = type, group = (int)GroupEnum.BattleRecord, time = Now(), to = role.city_name, to_id = role.role_id, accessory = accessory };
		}

		/// <summary>The gathering's report mail (REPORT_RES_GATH_MAIL): where, and what the march carries home.</summary>
		private static S2CAccessory GatherReport(PBMarchInfo march)
		{
			S2CAccessory report = new S2CAccessory { point = march.target, rewards = new S2CActivityRewards() };
			report.rewards.rewards.AddRange(march.rss);
			return report;
		}

		/// <summary>
		/// The march's formation fights the pirate's ships (its PirateData row); the fight is kept for
		/// its replay and the report and told (S2CFightScriptID: arg2 the formation, arg3 1 when won; from it the social part makes the battle report),
		/// with the role's record against this pirate and, on its first win, the first-kill message.
		/// </summary>
		private void FightPirate(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			S2CFightResult fight = Fight(Joined(march, Attacker(role, march.formationId)), Pirate(march.pirateId));
			Hurt(march.formationId, fight.attaker, replies);
			int fightId = Keep(fight, replies);
			march.fightId = fightId;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = fightId, arg2 = march.formationId, arg3 = fight.result.result ? 1 : 0 }));
			PBRolePirateInfo record;
			if (!_Pirates.TryGetValue(march.pirateId, out record))
			{
				record = _Pirates[march.pirateId] = new PBRolePirateInfo { pirateId = march.pirateId };
			}
			record.attCount++;
			if (fight.result.result && ++record.winCount == 1)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2C_PIRATE_First_Bloods, new S2CPirateFirstBloodPop { pirateId = march.pirateId, mailId = fightId }));
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2C_PIRATE_First_Info, new S2CRolePirateInfo { info = record }));
		}

		/// <summary>
		/// The march's formation fights the formation on alert (FleetHandlers.ALERT_FORMATION, its fleet part's) of the role
		/// whose city stands at the target, none when that role's city is not there now, and the reinforcements staying there; each side's leading carrier
		/// and formation lose their share (the defender told by a push), each reinforcement its share of the ships sunk. The fight
		/// is kept for its replay and told to the attacker (S2CFightScriptID: arg2 the formation, arg3 1 when won), from which
		/// the social part makes both roles' battle reports.
		/// </summary>
		private void FightCity(PBMarchInfo march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBRss land;
			WorldWarHandlers defending;
			// only the role whose city stands there now (not one gone to a cross-server world)
			if (!_Lands.TryGetValue(Key(march.target.x, march.target.y), out land) || land.type != TYPE_CITY || !_World.Cities.TryGetValue(land.roleId, out defending) || defending._Role.point.x != land.point.x || defending._Role.point.y != land.point.y)
			{
				return;
			}
			S2CFightResult fight = Fight(Joined(march, Attacker(role, march.formationId)), Defence(land.point, defending.Attacker(defending._Role, FleetHandlers.ALERT_FORMATION)));
			Hurt(march.formationId, fight.attaker, replies);
			List<KeyValuePair<int, object>> hurt = new List<KeyValuePair<int, object>>();
			defending.Hurt(FleetHandlers.ALERT_FORMATION, fight.defender, hurt);
			hurt.ForEach(h => Push(land.roleId, h.Key, h.Value));
			Lost(Reinforces(land.point), fight.defender);
			march.fightId = Keep(fight, replies);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = march.fightId, arg2 = march.formationId, arg3 = fight.result.result ? 1 : 0 }));
		}

		/// <summary>The role's side of a fight: the warships of its formation (the fleet part's), none when it has no such formation.</summary>
		private S2CFightTeam Attacker(PBRoleInfo role, int formationId)
		{
			S2CFightTeam attacker = new S2CFightTeam { name = role.city_name, level = role.level, avatar = role.avatar };
			attacker.roleId.Add(role.role_id);
			S2CWarShipFormation formation = Formation(formationId);
			if (formation != null)
			{
				foreach (S2CGridWarShip grid in formation.ship)
				{
					if (grid.warShipId > 0 && grid.num > 0)
					{
						attacker.member.Add(new S2CFightMember { pos = FIRST_SHIP_POS + grid.gridId, troopId = grid.warShipId, num = grid.num, level = 1 });
					}
				}
			}
			return attacker;
		}

		/// <summary>A pirate's side of a fight: the ships of its PirateData row.</summary>
		private static S2CFightTeam Pirate(int pirateId)
		{
			S2CFightTeam defender = new S2CFightTeam { prieId = pirateId };
			ExlRow pirate = ExlDataMgr.PirateData.GetRowById(pirateId);
			if (pirate != null)
			{
				defender.name = pirate.GetRowField(ExlField_PirateData.PirateName).ToString();
				defender.level = (int)pirate.GetRowField(ExlField_PirateData.Pirate_LV);
				// its Cell1..Cell3 are its planes, the others its ships' grids
				for (int cell = PIRATE_PLANES; cell < ExlField_PirateData.CellNum; cell++)
				{
					int ship = (int)pirate.GetRowField(ExlField_PirateData.Cell[cell]);
					if (ship > 0)
					{
						defender.member.Add(new S2CFightMember { pos = FIRST_SHIP_POS + cell + 1, troopId = ship, num = (int)pirate.GetRowField(ExlField_PirateData.Command), level = defender.level });
					}
				}
			}
			return defender;
		}

		/// <summary>
		/// The carrier leading the formation that fought loses its share of the hp its side lost (CarrierHurt), and the
		/// formation its side's leader's share of the ships sunk (ShipsLost; the joins' and reinforcements' are theirs, Sink).
		/// </summary>
		private void Hurt(int formationId, S2CFightTeam side, List<KeyValuePair<int, object>> replies)
		{
			S2CWarShipFormation formation = Formation(formationId);
			if (formation != null && CarrierHurt != null)
			{
				replies.AddRange(CarrierHurt(formation.airCraft, side.hp, side.currentHp));
			}
			if (formation != null && ShipsLost != null)
			{
				replies.AddRange(ShipsLost(formationId, Team(side).leader.lost));
			}
		}

		/// <summary>
		/// Keeps a fight for its replay: its id. The fight goes among the replies too (KEPT_FIGHT, before
		/// the S2CFightScriptID that tells it), for the battle report that the social part makes of it.
		/// </summary>
		private int Keep(S2CFightResult fight, List<KeyValuePair<int, object>> replies)
		{
			int fightId = _Fights.Count + 1;
			_Fights[fightId] = fight;
			replies.Add(Reply(KEPT_FIGHT, fight));
			return fightId;
		}

		/// <summary>
		/// Two sides' ships fight in rounds: in each, every stack still afloat (the attacker's first)
		/// hits the first afloat stack of the other side for (its Attack less the target's Defense, at
		/// least 1) times its ships, which sinks as many of the target's ships as the hit takes their
		/// Health (Ship table). The fight ends when a side is sunk or after MAX_ROUNDS; the attacker
		/// wins when the defender is sunk.
		/// </summary>
		private static S2CFightResult Fight(S2CFightTeam attacker, S2CFightTeam defender)
		{
			S2CFightTeam[] teams = { attacker, defender };
			// each side's stacks: hit points left, by member
			List<long>[] hp = { new List<long>(), new List<long>() };
			for (int side = 0; side < 2; side++)
			{
				foreach (S2CFightMember member in teams[side].member)
				{
					hp[side].Add((long)member.num * Stat(member.troopId, ExlField_Ship.Health));
				}
				teams[side].hp = (int)Sum(hp[side]);
			}
			S2CFightResult fight = new S2CFightResult { attaker = attacker, defender = defender };
			for (int round = 1; round <= MAX_ROUNDS && Sum(hp[0]) > 0 && Sum(hp[1]) > 0; round++)
			{
				S2CFightScript script = new S2CFightScript { round = round };
				for (int side = 0; side < 2; side++)
				{
					for (int i = 0; i < teams[side].member.Count; i++)
					{
						int target = hp[1 - side].FindIndex(h => h > 0);
						if (hp[side][i] <= 0 || target < 0)
						{
							continue;
						}
						S2CFightMember shooter = teams[side].member[i];
						S2CFightMember hit = teams[1 - side].member[target];
						int health = Stat(hit.troopId, ExlField_Ship.Health);
						long afloat = (hp[side][i] + Stat(shooter.troopId, ExlField_Ship.Health) - 1) / Stat(shooter.troopId, ExlField_Ship.Health);
						long damage = Math.Min(hp[1 - side][target], Math.Max(1, Stat(shooter.troopId, ExlField_Ship.Attack) - Stat(hit.troopId, ExlField_Ship.Defense)) * afloat);
						long before = (hp[1 - side][target] + health - 1) / health;
						hp[1 - side][target] -= damage;
						long after = (hp[1 - side][target] + health - 1) / health;
						S2CFightMemberChange change = new S2CFightMemberChange { isAttacker = side == 1, pos = hit.pos, isDead = hp[1 - side][target] <= 0 };
						change.attChange.Add(new S2CFightMemberAttribChange { type = CHANGE_HIT, attribId = ATTRIB_HP, attribValue = (int)-damage, numChange = (int)(after - before) });
						S2COneFightScript shot = new S2COneFightScript { attaker = new S2CFightMemberChange { isAttacker = side == 0, pos = shooter.pos } };
						shot.defender.Add(change);
						script.oneScript.Add(shot);
					}
				}
				fight.script.Add(script);
			}
			attacker.currentHp = (int)Sum(hp[0]);
			defender.currentHp = (int)Sum(hp[1]);
			fight.result = new S2CFightResultShow { result = defender.currentHp == 0 && attacker.currentHp > 0, attacker = new S2CFightReward(), defender = new S2CFightReward() };
			for (int side = 0; side < 2; side++)
			{
				S2CFightReward reward = side == 0 ? fight.result.attacker : fight.result.defender;
				for (int i = 0; i < teams[side].member.Count; i++)
				{
					S2CFightMember member = teams[side].member[i];
					int health = Stat(member.troopId, ExlField_Ship.Health);
					int lost = member.num - (int)((Math.Max(0, hp[side][i]) + health - 1) / health);
					if (lost > 0)
					{
						reward.lost.Add(new PBIntKeyValue { key = member.troopId, value = lost });
					}
				}
				_Sides.GetOrCreateValue(teams[side]).Result = reward;
			}
			return fight;
		}

		/// <summary>
		/// A carrier equipment's skill used on one of the role's marches (the fleet part's; the equipment's item id): the march
		/// carries the equipment among its skill effects (the icons of its map item, WorldMarchItem) for the skill's
		/// EquipmentSkill LastTime (Tick then drops it). The march's change, told; nothing for a march the role does not have.
		/// </summary>
		public List<KeyValuePair<int, object>> SkillUsed(PBRoleInfo role, int marchId, int itemId)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				PBMarchInfo march;
				ExlRow skill = ExlDataMgr.EquipmentSkill.GetRowById(ExlField_CVEquipment.GetSkillidById(itemId));
				if (_Marches.TryGetValue(marchId, out march) && skill != null)
				{
					List<long> ends;
					if (!_SkillEnds.TryGetValue(marchId, out ends))
					{
						ends = _SkillEnds[marchId] = new List<long>();
					}
					march.skillEffects.Add(itemId);
					ends.Add(NowMs() + 1000L * (int)skill.GetRowField(ExlField_EquipmentSkill.LastTime));
					Changed(march, role, replies);
				}
			}
			return replies;
		}

		/// <summary>A warship's stat from its Ship row (at least 1).</summary>
		private static int Stat(int shipId, int column)
		{
			return Math.Max(1, int.Parse(ExlDataMgr.Ship.GetRowById(shipId).GetRowField(column).ToString()));
		}

		private static long Sum(List<long> hp)
		{
			long sum = 0;
			hp.ForEach(h => sum += Math.Max(0, h));
			return sum;
		}

		/// <summary>A march's speed: view units a second (GameConfig CONFIG_MARCH_SPEED).</summary>
		private static float Speed()
		{
			return float.Parse(ExlField_GameConfig.GetArg1(CONFIG_MARCH_SPEED).ToString());
		}

		/// <summary>The seconds a march takes between two lands: their distance in view units (as WorldMarchMgr.GetMoveTotalTime measures it) over the march speed.</summary>
		private static float MarchSeconds(PBPoint from, PBPoint to)
		{
			WorldUnit a = World.TransformLandToViewUnit(from.x, from.y);
			WorldUnit b = World.TransformLandToViewUnit(to.x, to.y);
			return (float)Math.Sqrt((double)(a.x - b.x) * (a.x - b.x) + (double)(a.y - b.y) * (a.y - b.y)) / Speed();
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
						lands.marches.AddRange(_World.Marches.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandReses, lands));
						break;
					case C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO:
						PBPoint at = Read<PBPoint>(body);
						PBRss info;
						// the wonder's is C2S_SHOW_WONDER's (its popup's buttons would go)
						if (_Lands.TryGetValue(Key(at.x, at.y), out info) && info.type != TYPE_WONDER)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandCityInfo, info));
						}
						break;
					case C2S_ActionEnumEnum.C2S_TELEPORT:
						C2STeleport teleport = Read<C2STeleport>(body);
						if (teleport.target != null && !_Lands.ContainsKey(Key(teleport.target.x, teleport.target.y)) && PayItemOrGold(AddItems, role, TELEPORT_ITEM, replies))
						{
							if (role.point != null)
							{
								_Lands.Remove(Key(role.point.x, role.point.y));
								// the old land empties on the client too, and on the others'
								replies.Add(Reply(S2C_ActionEnumEnum.S2CWorldLandRemove, role.point));
								Tell(role, S2C_ActionEnumEnum.S2CWorldLandRemove, role.point);
							}
							role.point = new PBPoint { x = teleport.target.x, y = teleport.target.y };
							PBRss city = City(role);
							_Lands[Key(city.point.x, city.point.y)] = city;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CTeleport, new S2CTeleport { rss = city }));
							Tell(role, S2C_ActionEnumEnum.S2CWorldLandUpdate, city);
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH:
						C2SMarch march = Read<C2SMarch>(body);
						if (march.target != null && role.point != null && CanMarch(march, role) && Held(march, replies) && PayScout(march, role, replies) && PayMarch(march, role, replies))
						{
							PBMarchInfo go = new PBMarchInfo
							{
								marchId = ++_World.NextMarchId,
								marchType = march.marchType,
								origin = new PBPoint { x = role.point.x, y = role.point.y },
								target = march.target,
								roleId = role.role_id,
								targetRoleId = march.targetRoleId,
								formationId = march.formationId,
								pirateId = march.pirateId,
								state = MARCH_GO,
								speed = Speed(),
							};
							_Marches[go.marchId] = _World.Marches[go.marchId] = go;
							if (go.marchType == (int)WorldMarchEnum.Donate)
							{
								_Donating[go.marchId] = march.meteorite;
							}
							if (go.marchType == (int)WorldMarchEnum.ResourceHelp)
							{
								Help(march, go);
							}
							Start(go, go.state, MarchSeconds(go.origin, go.target));
							Rallied(go, march, role, replies);
							Changed(go, role, replies);
							// a scout or an attack on a city, a land or a resource point ends the role's own shield (WorldUIMain.OnWorldScout and OnWorldAttack ask first), the city part's record too;
							// one given since the last tick too
							PlaceShield();
							if ((go.marchType == (int)WorldMarchEnum.Scout || go.marchType == (int)WorldMarchEnum.AttackCity || go.marchType == (int)WorldMarchEnum.AttackLand || go.marchType == (int)WorldMarchEnum.AttackRes) && _Shield != null)
							{
								_Shield.end_time = 0;
								replies.Add(Reply(S2C_ActionEnumEnum.S2CBufferUpdate, _Shield));
								_EndShield();
								_Shield = null;
								PlaceCity(role);
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH_RECALL:
						C2SMarchRecall recall = Read<C2SMarchRecall>(body);
						PBMarchInfo back;
						// for the recall item, else its gold (ItemSingle's recall shows them)
						if (_Marches.TryGetValue(recall.marchId, out back) && back.state == MARCH_GO && PayItemOrGold(AddItems, role, (int)ArmPropType.RallyBuildingRecall, replies))
						{
							// it goes home the way it came so far
							Start(back, MARCH_BACK, back.targetTime - (_MarchEnds[back.marchId] - NowMs()) / 1000f);
							Changed(back, role, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH_GO_HOME:
						// a gathering march turns home with what it gathered so far, as its row counts it (getCount over the gathering's time)
						PBMarchInfo home;
						if (_Marches.TryGetValue(Read<PBInt>(body).value, out home) && home.state == MARCH_GATHER)
						{
							home.getCount = (float)Math.Floor(home.getCount / home.targetTime * Math.Min(home.targetTime, home.targetTime - (_MarchEnds[home.marchId] - NowMs()) / 1000f));
							MoveOn(home, role, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_MARCH_SPEED_UP:
						// a speed-up item (the march row's item window lists them) from the bag: the way left goes its Arg1 percent faster
						PBIntKeyValue speedUp = Read<PBIntKeyValue>(body);
						PBMarchInfo fast;
						if (_Marches.TryGetValue(speedUp.value, out fast) && (fast.state == MARCH_GO || fast.state == MARCH_BACK) && Array.IndexOf(SPEED_UP_ITEMS, speedUp.key) >= 0 && TakeItems(AddItems, new int[] { speedUp.key, 1 }, NO_ITEMS, replies))
						{
							float left = (_MarchEnds[fast.marchId] - NowMs()) / 1000f, faster = 1 + (int)ExlDataMgr.Item.GetRowById(speedUp.key).GetRowField(ExlField_Item.Arg1) / 100f;
							// the way done stays done: the whole time shrinks as the time left does
							fast.speed *= faster;
							fast.targetTime /= faster;
							fast.curTime = fast.targetTime - left / faster;
							_MarchEnds[fast.marchId] = NowMs() + (long)(left / faster * 1000);
							Changed(fast, role, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_RELOAD_MARCHES:
						replies.Add(MyMarches());
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS:
						S2CPVEStageInfos stages = new S2CPVEStageInfos { roleId = role.role_id };
						stages.infos.AddRange(_Stages);
						stages.chapters.AddRange(_ChapterRewards);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageInfos, stages));
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK:
						AttackStage(Read<C2SPVEStageAttack>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_PVE_STAGE_RECEIVE:
						TakeChapterReward(Read<C2SPVEStageReceive>(body), replies);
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
						_World.PowerAreas[role.role_id] = _PowerArea;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaBuildings, _PowerArea));
						SetRoleData(role, POWER_AREA_DATA, 1, replies);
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
						// the first ring gives every base within it (PirateMgr starts its list over on it), any other the bases on that ring only (added to the list)
						S2CRangePirate pirates = new S2CRangePirate { range = Read<PBInt>(body).value };
						foreach (int[] p in PIRATES)
						{
							PBPoint point = new PBPoint { x = p[0], y = p[1] };
							int ring = Steps(role.point, point);
							if (pirates.range == PIRATE_FIRST_RING ? ring <= pirates.range : ring == pirates.range)
							{
								pirates.point.Add(point);
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.GetPirates, pirates));
						break;
					case C2S_ActionEnumEnum.C2S_SET_TITLE:
						SetTitle(Read<C2SSetTitle>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_GET_TITLES:
						S2CTitles titles = new S2CTitles();
						titles.titles.AddRange(_Titles.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CShowGetTitle, titles));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_TIME:
						// the alliance's picks are saved once; later asks get the saved ones back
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
							// every alliance signed up for it
							foreach (Dictionary<int, S2CBattleAlliance> alliances in _World.LeagueSigned.Values)
							{
								S2CBattleAlliance signed;
								if (alliances.TryGetValue(id, out signed))
								{
									time.battleAlliances.Add(signed);
								}
							}
							times.battleTimes.Add(time);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleGetBattleTimes, times));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_SIGNUP:
						// an alliance signs up while the sign-up is open; it stands signed, its members not yet confirmed (state 1, as BattleSignup's SignCallBack adds it)
						int timeId = Read<C2SBattleSignUp>(body).battleTimeId;
						PBAlliance alliance = Alliance();
						if (alliance != null && LeagueSigningUp() && Array.IndexOf(LEAGUE_TIMES, timeId) >= 0 && !_LeagueSigned.ContainsKey(timeId) && _LeagueSigned.Count < LEAGUE_MAX_SIGNS)
						{
							_LeagueSigned[timeId] = new S2CBattleAlliance { allianceId = alliance.id, allianceName = alliance.name, allianceTag = alliance.tag, alliancePower = alliance.power, memberCount = alliance.members_num, state = 1, battleZone = ArenaZone(timeId) };
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleSignup, new S2CBattleSignUp { battleTimeId = timeId }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_CANCLE_SIGNUP:
						int cancelled = Read<C2SBattleCancleSignUp>(body).battleTimeId;
						if (LeagueSigningUp() && _LeagueSigned.Remove(cancelled))
						{
							_LeagueConfirmed.Remove(cancelled);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleCancleSignup, new S2CBattleCancleSignUp { battleTimeId = cancelled }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_CAN_SIGNUP_ALLIANCES:
						// the alliances that may sign up: the role's own
						S2CBattleAlliances may = new S2CBattleAlliances();
						PBAlliance own = Alliance();
						if (own != null)
						{
							may.battleAlliances.Add(new S2CBattleAlliance { allianceId = own.id, allianceName = own.name, allianceTag = own.tag, alliancePower = own.power, memberCount = own.members_num });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleCanSignupAlliances, may));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_CONFIRM:
						// a member of the signed alliance confirms that it fights at that time
						int confirmed = Read<PBInt>(body).value;
						if (_LeagueSigned.ContainsKey(confirmed) && Alliance() != null)
						{
							List<S2CBattleConfirmMember> members;
							if (!_LeagueConfirmed.TryGetValue(confirmed, out members))
							{
								members = _LeagueConfirmed[confirmed] = new List<S2CBattleConfirmMember>();
							}
							if (!members.Exists(m => m.memberId == role.role_id))
							{
								members.Add(new S2CBattleConfirmMember { memberId = role.role_id, memberName = role.city_name });
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleConfirm, new PBInt { value = 1 }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_CONFIRM_MEMBERS:
						int asked = Read<PBInt>(body).value;
						S2CBattleConfirmMembers listed = new S2CBattleConfirmMembers { battleTimeId = asked };
						List<S2CBattleConfirmMember> who;
						if (_LeagueConfirmed.TryGetValue(asked, out who))
						{
							listed.members.AddRange(who);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBattleConfirmMembers, listed));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_TOP_RANK:
						// the league's ranking: the alliances signed up, by power, with the race course's rounds they won
						S2CBattleCycleRank top = new S2CBattleCycleRank();
						List<S2CBattleAlliance> ranked = new List<S2CBattleAlliance>();
						foreach (Dictionary<int, S2CBattleAlliance> alliances in _World.LeagueSigned.Values)
						{
							ranked.AddRange(alliances.Values);
						}
						ranked.Sort((a, b) => b.alliancePower.CompareTo(a.alliancePower));
						foreach (S2CBattleAlliance a in ranked)
						{
							if (!top.rank.Exists(r => r.allianceId == a.allianceId))
							{
								top.rank.Add(new S2CBattleCycleRankInfo { rank = top.rank.Count + 1, allianceId = a.allianceId, allianceName = a.allianceName, allianceTag = a.allianceTag, allianceIcon = a.allianceIcon, power = a.alliancePower, win = Wins(a.allianceId) });
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetTopRank, top));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_PVE_RALLIES:
						// the alliance's rallies on pirates: the role's, while it is in an alliance
						S2CMarches rallies = new S2CMarches();
						if (Alliance() != null)
						{
							rallies.marches.AddRange(new List<PBMarchInfo>(_Marches.Values).FindAll(m => m.marchType == (int)WorldMarchEnum.PVERally));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.GetPVERallyList, rallies));
						break;
					case C2S_ActionEnumEnum.C2S_JOIN_UNIVERSE_WAR:
						// the war zone (melee world) sent, else the first (CrossServerUI sends 1, CrossServerWindow JoinKing.Melee)
						int zone = Read<PBInt>(body).value;
						zone = zone >= (int)WorldMarchType.MeleeWorldOne && zone <= (int)WorldMarchType.MeleeWorldThree ? zone : (int)WorldMarchType.MeleeWorldOne;
						if (role.zone == 0 && role.point != null && PayItemOrGold(AddItems, role, MELEE_PASS, replies))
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
					case C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_TIME:
						// the time (unix milliseconds) from which the client works out the war's state in its schedule (MeleeWorldOpen)
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetCrossTimes, new PBLong { value = NowMs() }));
						break;
					default:
						Role(request, body, role, replies);
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// A scout goes only to a land that holds something, not to the role's own city nor to a shielded one; an attack
		/// on pirates goes only to a pirate base, a rally on pirates only to a legion's; a donation only to the role's alliance's tower.
		/// </summary>
		private bool CanMarch(C2SMarch march, PBRoleInfo role)
		{
			PBRss land;
			switch (march.marchType)
			{
				case (int)WorldMarchEnum.Scout:
					return _Lands.TryGetValue(Key(march.target.x, march.target.y), out land) && land.roleId != role.role_id && !land.buffs.Exists(b => b.id == (int)BoostsEnum.OTHER_PEACE_TIME && b.end_time > Now());
				case (int)WorldMarchEnum.PVEAttack:
					return Array.Exists(PIRATES, p => p[0] == march.target.x && p[1] == march.target.y);
				case (int)WorldMarchEnum.PVERally:
					// a rally only on a pirate of a rally (a legion's: PirateData AttackType above 1, PirateUI.SetDetail)
					return Array.Exists(PIRATES, p => p[0] == march.target.x && p[1] == march.target.y) && ExlField_PirateData.GetRallyCountByID(march.pirateId) > 1;
				case (int)WorldMarchEnum.Donate:
					PBAlliance alliance = Alliance == null ? null : Alliance();
					return march.meteorite > 0 && alliance != null && alliance.towerPoint != null && alliance.towerPoint.x == march.target.x && alliance.towerPoint.y == march.target.y;
			}
			return true;
		}

		/// <summary>
		/// A scout costs the uranium its screen shows (WorldScoutUI: GameConfig CONFIG_SCOUT_COST's
		/// Arg1 + Arg2 times the land's level); one the role cannot pay is refused with the code of
		/// too little uranium.
		/// </summary>
		private bool PayScout(C2SMarch march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (march.marchType != (int)WorldMarchEnum.Scout)
			{
				return true;
			}
			int cost = int.Parse(ExlField_GameConfig.GetArg1(CONFIG_SCOUT_COST)) + int.Parse(ExlField_GameConfig.GetArg2(CONFIG_SCOUT_COST)) * _Lands[Key(march.target.x, march.target.y)].level;
			return TakeResources(role, new long[] { URANIUM, cost }, replies);
		}

		private static S2CBookMarkInfo ToMark(C2SBookMarkInfo ask)
		{
			return new S2CBookMarkInfo { id = ask.id, name = ask.name, type = ask.type, point = ask.point, time = Now() };
		}

		/// <summary>
		/// A stage (its PVESubsection row) opens as PveMgr shows it: once the stage of its chapter that
		/// its ProSubsectionId names is passed, a chapter's first stage once every stage of the chapter
		/// before it (PVEChapter's ProChapterId) is passed. The formation sent fights the stage's enemy,
		/// the PirateData row of its order id; a won fight passes the stage, the first one with the stage's
		/// reward (its RewardIds, RewardNums) into the bag; a stage not open is refused (LOCKED). The fight is kept for its
		/// replay and the report and its id told in S2CFightScriptID (arg2 the formation, arg3 1 when won).
		/// </summary>
		private void AttackStage(C2SPVEStageAttack attack, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow row = ExlDataMgr.PVESubsection.GetRowById(attack.orderId);
			if (row == null || (int)row.GetRowField(ExlField_PVESubsection.ChapterId) != attack.chapterId)
			{
				return;
			}
			if (!StageOpen(row))
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LOCKED }));
				return;
			}
			PBPVEStageInfo stage = _Stages.Find(s => s.chapterId == attack.chapterId && s.orderId == attack.orderId);
			if (stage == null)
			{
				stage = new PBPVEStageInfo { chapterId = attack.chapterId, orderId = attack.orderId };
				_Stages.Add(stage);
			}
			S2CFightResult fight = Fight(Attacker(role, attack.formationId), Pirate(attack.orderId));
			Hurt(attack.formationId, fight.attaker, replies);
			bool first = fight.result.result && stage.pass != 1;
			if (fight.result.result)
			{
				stage.pass = 1;
			}
			stage.attackCount++;
			int fightId = Keep(fight, replies);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageAttack, new S2CPVEStageAttack { info = stage }));
			if (first)
			{
				// the stage's reward, on its first win
				replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageAttackRewards, new S2CPVEStageAttackRewards { chapterId = attack.chapterId, orderId = attack.orderId, rewards = GiveRewards(row.GetRowField(ExlField_PVESubsection.RewardIds), row.GetRowField(ExlField_PVESubsection.RewardNums), replies) }));
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CFightScriptID, new PBArg3 { arg1 = fightId, arg2 = attack.formationId, arg3 = fight.result.result ? 1 : 0, arg6 = FIGHT_PVE }));
		}

		/// <summary>
		/// A chapter's reward (its PVEChapter RewardIds, RewardNums, into the bag) is taken once, when
		/// every stage of the chapter is passed, as the chapter list and the stage screen offer it; before, it is refused (LOCKED).
		/// </summary>
		private void TakeChapterReward(C2SPVEStageReceive ask, List<KeyValuePair<int, object>> replies)
		{
			ExlRow chapter = ExlDataMgr.PVEChapter.GetRowById(ask.chapterId);
			if (chapter == null || AddItems == null || _ChapterRewards.Exists(c => c.key == ask.chapterId))
			{
				return;
			}
			if (!ExlField_PVESubsection.GetSubsectionCount(ask.chapterId).TrueForAll(r => Passed((int)r.GetRowField(ExlField_PVESubsection.OrderId))))
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LOCKED }));
				return;
			}
			PBRewardList given = GiveRewards(chapter.GetRowField(ExlField_PVEChapter.RewardIds), chapter.GetRowField(ExlField_PVEChapter.RewardNums), replies);
			_ChapterRewards.Add(new PBIntKeyValue { key = ask.chapterId, value = 1 });
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPVEStageReceive, new S2CPVEStageReceive { rewardType = ask.rewardType, chapterId = ask.chapterId, orderId = ask.orderId, receive = 1, rewards = given }));
		}

		/// <summary>Gives a row's reward (its item ids and counts, each joined by '|') into the bag: what it gave.</summary>
		private PBRewardList GiveRewards(object ids, object counts, List<KeyValuePair<int, object>> replies)
		{
			PBRewardList given = new PBRewardList();
			string[] items = ids.ToString().Split('|');
			string[] nums = counts.ToString().Split('|');
			for (int i = 0; AddItems != null && i < items.Length && i < nums.Length; i++)
			{
				replies.AddRange(AddItems(int.Parse(items[i]), int.Parse(nums[i])));
				given.reward.Add(new PBReward { type = (int)GameReward.ITEM, arg1 = int.Parse(items[i]), arg2 = int.Parse(nums[i]) });
			}
			return given;
		}

		private bool StageOpen(ExlRow row)
		{
			int chapter = (int)row.GetRowField(ExlField_PVESubsection.ChapterId);
			if ((int)row.GetRowField(ExlField_PVESubsection.ProSubsectionId) > 0)
			{
				return Passed(ExlField_PVESubsection.GetProOrderId(chapter, (int)row.GetRowField(ExlField_PVESubsection.OrderId)));
			}
			int before = ExlField_PVEChapter.GetProChapterId(chapter);
			return before <= 0 || ExlField_PVESubsection.GetSubsectionCount(before).TrueForAll(r => Passed((int)r.GetRowField(ExlField_PVESubsection.OrderId)));
		}

		private bool Passed(int orderId)
		{
			return _Stages.Exists(s => s.orderId == orderId && s.pass == 1);
		}

		/// <summary>
		/// A power area building goes up one level at once (the building screen's upgrade button) when
		/// the AbilityArea table has its next level and the role holds the resources that level asks
		/// for, which it pays (else it is refused with the lacking resource's code); its other requirements (city buildings, research, items) are the other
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
			List<long> costs = new List<long>();
			foreach (int[] need in needs)
			{
				if ((int)next.GetRowField(need[0]) == NEED_RESOURCE)
				{
					costs.AddRange(new long[] { Kind((int)next.GetRowField(need[1])), (int)next.GetRowField(need[2]) });
				}
			}
			// a lack is refused with the resource's code
			if (!TakeResources(role, costs.ToArray(), replies))
			{
				return;
			}
			building.buildLevel++;
			S2CPeculiarBuildUpLevel up = new S2CPeculiarBuildUpLevel { buildId = buildId, buildLevel = building.buildLevel, geniusId = building.geniusId, upgradeId = building.upgradeId, upgradeTime = building.upgradeTime, surplusTime = building.surplusTime, upgSpeedUpTime = building.upgSpeedUpTime };
			up.geniusIds.AddRange(building.geniusIds);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaBuildingUpgrade, up));
		}

		/// <summary>The role's resource (Replies' index) of an AbilityArea resource id or a PBReward type: 4 oil, 3 electricity, any other uranium.</summary>
		private static int Kind(int resource)
		{
			return resource == RES_OIL ? OIL : resource == RES_ELECTRIC ? ELECTRIC : URANIUM;
		}

		#region The role's own on the map: pirate energy, the dock's alert, search presets, a march's flag, sharing, the arm tower, resource help, the guide's point

		/// <summary>The GameConfig row of the pirate energy (Arg1 the most, Arg2 the seconds a point comes back in, PirateMgr), the item that gives energy (PirateEnergyUI; its Item row's Arg1 the points).</summary>
		public const int CONFIG_ENERGY = 153, ENERGY_ITEM = 207;
		/// <summary>The role data of the arm tower (0 while locked, CityBuildingMgr), the most energy it holds, and the GameConfig row of the seconds a point comes back in (Arg2, one a rank, ArmTowerMgr).</summary>
		public const int ARM_TOWER_DATA = 124, ARM_TOWER_ENERGY = 5, CONFIG_TOWER_TIMES = (int)GameConfigNames.pve_energy_lost_times;
		/// <summary>The arm tower's energy a rally on pirates or its join takes.</summary>
		public const int RALLY_TOWER_ENERGY = 1;
		/// <summary>A search preset's slots (PirateFindUI: the pirates' and the resource points'), numbered from 1.</summary>
		public const int SEARCH_SLOTS = 4;
		/// <summary>The role's pirate energy when last counted, and when the point under way began (unix seconds).</summary>
		private int _Energy = -1;
		private int _EnergyFrom;
		/// <summary>The energy's own lock: an item used comes from the bag's part, which may hold the bag's lock, so not the world's.</summary>
		private readonly object _EnergyLock = new object();
		/// <summary>The city's COMMON boosts (the city part's), and the running buff of the faster energy (BODY_POWER_RECOVERY, the city part's; null without one).</summary>
		public Func<List<S2CBoosts>> Boosts;
		private PBBoostsLimitCount _EnergyBuff;
		/// <summary>The dock's alert switches (DockAlertLayOut): all ships sortie, auto defence (1 on).</summary>
		private int _AllOut, _AutoDefend;
		/// <summary>The search presets: the pirate wanted in each slot (PirateData id), the resource point sought in each (land type, level).</summary>
		private readonly Dictionary<int, int> _Wanted = new Dictionary<int, int>();
		private readonly List<PBSeekResUpdate> _Sought = new List<PBSeekResUpdate>();
		/// <summary>The resources each resource-help march carries, by march: the role it goes to.</summary>
		private readonly Dictionary<int, long> _Helping = new Dictionary<int, long>();
		/// <summary>Posts a chat line (the social part's C2S_CHAT, its body) for the role: the replies.</summary>
		public Func<PBRoleInfo, byte[], List<KeyValuePair<int, object>>> Chat;

		/// <summary>
		/// The role's pirate energy now (a new role's full): a point comes back every EnergySeconds() up to GameConfig
		/// CONFIG_ENERGY's Arg1; and the seconds left till full (S2CPhysicqueInfo, as PirateMgr reads it).
		/// </summary>
		private S2CPhysicqueInfo Energy()
		{
			int most = int.Parse(ExlField_GameConfig.GetArg1(CONFIG_ENERGY)), each = EnergySeconds(), now = Now();
			lock (_EnergyLock)
			{
				if (_Energy < 0)
				{
					_Energy = most;
				}
				if (_Energy >= most)
				{
					_EnergyFrom = now;
				}
				else
				{
					int back = Math.Min(most - _Energy, (now - _EnergyFrom) / each);
					_Energy += back;
					_EnergyFrom = _Energy >= most ? now : _EnergyFrom + back * each;
				}
				return new S2CPhysicqueInfo { physicque = _Energy, overTime = _Energy >= most ? 0 : (most - _Energy) * each - (now - _EnergyFrom) };
			}
		}

		/// <summary>
		/// The seconds a point of pirate energy comes back in: GameConfig CONFIG_ENERGY's Arg2 over 1 plus the role's boost
		/// BODY_POWER_RECOVERY in ten-thousandths (the city's boosts and the running buff), as PirateMgr reckons it.
		/// </summary>
		private int EnergySeconds()
		{
			int boost = 0;
			foreach (S2CBoosts group in Boosts == null ? new List<S2CBoosts>() : Boosts())
			{
				group.boosts_count.ForEach(b => boost += b.id == (int)BoostsEnum.BODY_POWER_RECOVERY ? b.count : 0);
			}
			PBBoostsLimitCount buff = _EnergyBuff;
			if (buff != null && buff.end_time > Now())
			{
				boost += buff.count;
			}
			return Math.Max(1, (int)(int.Parse(ExlField_GameConfig.GetArg2(CONFIG_ENERGY)) / (1.0f + boost / 10000f)));
		}

		/// <summary>
		/// What a march costs beyond the scout's: an attack on pirates its PirateData row's Physique of the energy (refused
		/// without it, the role told the energy left); a rally on pirates or a join a point of the arm tower's energy (PirateUI.OnRally
		/// and RallyDefendInfo ask for one; refused without it, the role told the energy left); a resource help the resources it
		/// carries, going to the target role's city.
		/// </summary>
		private bool PayMarch(C2SMarch march, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (march.marchType == (int)WorldMarchEnum.PVERally || march.marchType == (int)WorldMarchEnum.PVERallyJoin)
			{
				if (!TowerOpen(role))
				{
					return false;
				}
				bool paid = Tower(role).pve_tower_cur_energy >= RALLY_TOWER_ENERGY;
				if (paid)
				{
					role.pve_tower_cur_energy -= RALLY_TOWER_ENERGY;
				}
				replies.Add(Reply(S2C_ActionEnumEnum.S2CRefreshTowerEnergy, Tower(role)));
				return paid;
			}
			if (march.marchType == (int)WorldMarchEnum.PVEAttack)
			{
				ExlRow pirate = ExlDataMgr.PirateData.GetRowById(march.pirateId);
				int cost = pirate == null ? 0 : (int)pirate.GetRowField(ExlField_PirateData.Physique);
				lock (_EnergyLock)
				{
					if (Energy().physicque < cost)
					{
						return false;
					}
					_Energy -= cost;
					replies.Add(Reply(S2C_ActionEnumEnum.ChangePirateAttackEnergy, Energy()));
				}
			}
			else if (march.marchType == (int)WorldMarchEnum.ResourceHelp)
			{
				WorldWarHandlers helped;
				if (march.res.Count == 0 || !_World.Cities.TryGetValue(march.targetRoleId, out helped) || march.targetRoleId == role.role_id)
				{
					return false;
				}
				march.target = new PBPoint { x = helped._Role.point.x, y = helped._Role.point.y };
				List<long> costs = new List<long>();
				march.res.ForEach(r => costs.AddRange(new long[] { HelpResource(r.resource_id), r.value }));
				return TakeResources(role, costs.ToArray(), replies);
			}
			return true;
		}

		/// <summary>The role's resource (Replies' index) of a resource the resource help sends (ResourceType: wood electricity, stone oil, silver uranium).</summary>
		private static int HelpResource(int resourceType)
		{
			return resourceType == (int)ResourceType.EWood ? ELECTRIC : resourceType == (int)ResourceType.EStone ? OIL : URANIUM;
		}

		/// <summary>A resource-help march sets out carrying its resources (as a PBReward's type) to the role it helps.</summary>
		private void Help(C2SMarch march, PBMarchInfo go)
		{
			int[] types = { RES_ELECTRIC, RES_OIL, 2 };
			march.res.ForEach(r => go.rss.Add(new PBReward { type = types[HelpResource(r.resource_id)], arg1 = r.value }));
			go.targetRoleId = march.targetRoleId;
			_Helping[go.marchId] = march.targetRoleId;
		}

		/// <summary>A resource-help march arrives: the role it helps gets what it carries (told if in the game), and it goes home empty.</summary>
		private void Deliver(PBMarchInfo march)
		{
			long to;
			WorldWarHandlers helped;
			if (_Helping.TryGetValue(march.marchId, out to) && _World.Cities.TryGetValue(to, out helped))
			{
				List<KeyValuePair<int, object>> given = new List<KeyValuePair<int, object>>();
				march.rss.ForEach(r => ChangeResource(helped._Role, Kind(r.type), r.arg1, given));
				given.ForEach(g => Push(to, g.Key, g.Value));
				march.rss.Clear();
			}
			_Helping.Remove(march.marchId);
		}

		/// <summary>
		/// The role's energy item used (the bag's part, EventsShopHandlers.ItemUsed, joined by StandInServer): each one adds its Item
		/// row's Arg1 points, told to the client (PirateEnergyUI redraws); other items give nothing here.
		/// </summary>
		public List<KeyValuePair<int, object>> ItemUsed(int itemId, int count, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			if (itemId == ENERGY_ITEM)
			{
				lock (_EnergyLock)
				{
					Energy();
					_Energy += (int)ExlDataMgr.Item.GetRowById(itemId).GetRowField(ExlField_Item.Arg1) * Math.Max(count, 1);
					replies.Add(Reply(S2C_ActionEnumEnum.ChangePirateAttackEnergy, Energy()));
				}
			}
			replies.AddRange(SortieOrderUsed(itemId, count));
			return replies;
		}

		/// <summary>What the role's own on the map sends at entry: its pirate energy, its resource search presets and its marches.</summary>
		public List<KeyValuePair<int, object>> Entered(PBRoleInfo role)
		{
			lock (_Lock)
			{
				S2CSeekResInfos sought = new S2CSeekResInfos();
				sought.infos.AddRange(_Sought);
				return new List<KeyValuePair<int, object>> { Reply(S2C_ActionEnumEnum.ChangePirateAttackEnergy, Energy()), Reply(S2C_ActionEnumEnum.S2CAfterEnterGameSeekRes, sought), MyMarches() };
			}
		}

		/// <summary>The role's marches (S2CPlayerMarchs, MyMarchListMgr.Init), at entry and to C2S_RELOAD_MARCHES.</summary>
		private KeyValuePair<int, object> MyMarches()
		{
			S2CMarches mine = new S2CMarches();
			mine.marches.AddRange(_Marches.Values);
			return Reply(S2C_ActionEnumEnum.S2CPlayerMarchs, mine);
		}

		/// <summary>The after-enter-game answer's part of the role's own: the dock's alert switches and the pirates wanted.</summary>
		public void AfterEnterGame(S2CAfterEnterGame after)
		{
			lock (_Lock)
			{
				after.allOut = new PBInt { value = _AllOut };
				after.autoDefend = new PBInt { value = _AutoDefend };
				after.wantedPirateId = IntMap(_Wanted);
			}
		}

		/// <summary>
		/// The role's own requests on the map: the energy's count, the dock's alert switches, the search presets and the search,
		/// a march's flag, a shared point, the arm tower, the resource help's time, the guide's resource point.
		/// </summary>
		private void Role(int request, byte[] body, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			switch (request)
			{
				case C2S_ActionEnumEnum.C2S_PHYSICQUE_CHANGE:
					// the client counted a point back (or its boost changed): the energy as the server counts it
					replies.Add(Reply(S2C_ActionEnumEnum.ChangePirateAttackEnergy, Energy()));
					break;
				case C2S_ActionEnumEnum.C2S_CHANGE_ALL_OUT:
					_AllOut = Read<PBInt>(body).value == 0 ? 0 : 1;
					replies.Add(Reply(S2C_ActionEnumEnum.InitGoAllOut, new PBInt { value = _AllOut }));
					break;
				case C2S_ActionEnumEnum.C2S_CHANGE_AUTO_DEFNED:
					_AutoDefend = Read<PBInt>(body).value == 0 ? 0 : 1;
					replies.Add(Reply(S2C_ActionEnumEnum.InitAutoDefence, new PBInt { value = _AutoDefend }));
					break;
				case C2S_ActionEnumEnum.C2S_PIRATE_WANTED_UPDATE:
					PBIntKeyValue wanted = Read<PBIntKeyValue>(body);
					if (wanted.key >= 1 && wanted.key <= SEARCH_SLOTS && ExlDataMgr.PirateData.GetRowById(wanted.value) != null)
					{
						_Wanted[wanted.key] = wanted.value;
						replies.Add(Reply(S2C_ActionEnumEnum.WantedPirateUpdate, wanted));
					}
					break;
				case C2S_ActionEnumEnum.C2S_SEEK_RES_UPDATE:
					PBSeekResUpdate sought = Read<PBSeekResUpdate>(body);
					if (sought.pos >= 1 && sought.pos <= SEARCH_SLOTS)
					{
						_Sought.RemoveAll(r => r.pos == sought.pos);
						_Sought.Add(sought);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CSeekResUpdate, sought));
					}
					break;
				case C2S_ActionEnumEnum.C2S_SEEK_RES:
					replies.Add(Reply(S2C_ActionEnumEnum.S2CSeekRes, Seek(_Sought.Find(r => r.pos == Read<PBInt>(body).value), role)));
					break;
				case C2S_ActionEnumEnum.C2S_SET_MARCH_ICON:
					PBStringKeyValue icon = Read<PBStringKeyValue>(body);
					int flagged;
					PBMarchInfo marked;
					if (int.TryParse(icon.key, out flagged) && _Marches.TryGetValue(flagged, out marked))
					{
						marked.icon = icon.value ?? string.Empty;
						Changed(marked, role, replies);
					}
					break;
				case C2S_ActionEnumEnum.C2S_SHARE_POINT:
					Share(Read<C2SSharePoint>(body), role, replies);
					break;
				case C2S_ActionEnumEnum.C2S_PVE_TOWER_UNLOCK:
					if (!TowerOpen(role))
					{
						SetRoleData(role, ARM_TOWER_DATA, 1, replies);
						role.pve_tower_cur_energy = role.pve_tower_max_energy = ARM_TOWER_ENERGY;
						role.pve_tower_last_refresh_time = Now();
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRefreshTowerEnergy, Tower(role)));
					}
					break;
				case C2S_ActionEnumEnum.C2S_REFRESH_PVE_TOWER_ENERGY:
					if (TowerOpen(role))
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRefreshTowerEnergy, Tower(role)));
					}
					break;
				case C2S_ActionEnumEnum.C2S_RSSHELP_TIME:
					// the way a resource help takes to the member's city
					WorldWarHandlers member;
					if (role.point != null && _World.Cities.TryGetValue(Read<PBLongKeyValue>(body).value, out member))
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMarketHelpTime, new PBInt { value = (int)Math.Ceiling(MarchSeconds(role.point, member._Role.point)) }));
					}
					break;
				case C2S_ActionEnumEnum.C2S_ROLE_CREATE_RSS:
					// the guide's resource point (UIGuideMgr.FindRes, a FINDRES step; no guide step runs while GamePlayerConfig.Guide is 0,
					// which nothing sets, so no screen of this build sends it): the nearest free one
					PBRss free = Nearest(role, land => land.type == TYPE_RESOURCE && land.state != LAND_HELD);
					replies.Add(Reply(S2C_ActionEnumEnum.GetARes, new S2CRoleCreateRss { isSuccess = free != null, rss = free }));
					break;
			}
		}

		/// <summary>The land nearest the role's city that matches, null for none.</summary>
		private PBRss Nearest(PBRoleInfo role, Predicate<PBRss> matches)
		{
			PBRss nearest = null;
			foreach (PBRss land in _Lands.Values)
			{
				if (matches(land) && (nearest == null || Steps(role.point, land.point) < Steps(role.point, nearest.point)))
				{
					nearest = land;
				}
			}
			return nearest;
		}

		/// <summary>
		/// A resource search from a preset's slot (its land type and level): the nearest free resource point that matches, in
		/// view units as PirateMgr.MoveToTargetRes reads them; (0, 0) for none.
		/// </summary>
		private PBPoint Seek(PBSeekResUpdate slot, PBRoleInfo role)
		{
			PBRss found = slot == null || role.point == null ? null : Nearest(role, land => land.type == slot.type && land.level == slot.level && land.state != LAND_HELD);
			if (found == null)
			{
				return new PBPoint();
			}
			WorldUnit view = World.TransformLandToViewUnit(found.point.x, found.point.y);
			return new PBPoint { x = view.x, y = view.y };
		}

		/// <summary>
		/// A point shared (a land's popup, a pirate base's): answered, and a line on the world chat names it: what the point
		/// holds (a resource point by its WorldBuilding name, else the name the client sent), its level (Text 2147) and where
		/// it is, the view units the client sent.
		/// </summary>
		private void Share(C2SSharePoint share, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (share.point == null || Chat == null)
			{
				return;
			}
			int type;
			string name = share.type == SHARE_RESOURCE && int.TryParse(share.value, out type) ? ExlField_WorldBuilding.GetBuildingNameByType(type) : share.value;
			string line = (string.IsNullOrEmpty(share.allianceName) ? string.Empty : share.allianceName + " ") + name + " " + ExlDataMgr.GetText(TEXT_LEVEL) + share.level + " (" + share.point.x + "," + share.point.y + ")";
			MemoryStream chat = new MemoryStream();
			ProtoBuf.Serializer.Serialize(chat, new C2SChat { type = (int)ResChat.KingDom, content = line });
			replies.AddRange(Chat(role, chat.ToArray()));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CShareSuccessResp, null));
		}

		/// <summary>The share of a resource point (WorldResInfo.OnShare2: its value the land type), and the Text of a level's "Lv.".</summary>
		public const int SHARE_RESOURCE = 2, TEXT_LEVEL = 2147;

		/// <summary>Whether the role's arm tower is unlocked (its role data ARM_TOWER_DATA not 0).</summary>
		private static bool TowerOpen(PBRoleInfo role)
		{
			Dictionary<int, long> data = RoleData(role);
			long open;
			lock (data)
			{
				return data.TryGetValue(ARM_TOWER_DATA, out open) && open != 0;
			}
		}

		/// <summary>The arm tower's energy now: a point back every GameConfig CONFIG_TOWER_TIMES Arg2 seconds (its first, the rank's alike) up to the most.</summary>
		private static S2CRefreshPveTower Tower(PBRoleInfo role)
		{
			int each = int.Parse(ExlField_GameConfig.GetArg2(CONFIG_TOWER_TIMES).Split('|')[0]), now = Now();
			int back = Math.Min(role.pve_tower_max_energy - role.pve_tower_cur_energy, (now - role.pve_tower_last_refresh_time) / each);
			if (back > 0 || role.pve_tower_cur_energy >= role.pve_tower_max_energy)
			{
				role.pve_tower_cur_energy += Math.Max(back, 0);
				role.pve_tower_last_refresh_time = role.pve_tower_cur_energy >= role.pve_tower_max_energy ? now : role.pve_tower_last_refresh_time + back * each;
			}
			return new S2CRefreshPveTower { pve_tower_cur_energy = role.pve_tower_cur_energy, pve_tower_max_energy = role.pve_tower_max_energy, pve_tower_last_refresh_time = role.pve_tower_last_refresh_time };
		}

		#endregion

		private PBRss City(PBRoleInfo role)
		{
			PBRss city = new PBRss { point = new PBPoint { x = role.point.x, y = role.point.y }, type = TYPE_CITY, roleId = role.role_id, roleName = role.city_name, level = role.level, title = role.title };
			// the role's alliance (the social part's), which a rally on it and a reinforcement of it read
			PBAlliance alliance = Alliance == null ? null : Alliance();
			if (alliance != null)
			{
				city.allianceId = alliance.id;
				city.allianceName = alliance.name;
				city.allianceTag = alliance.tag;
			}
			if (_Shield != null)
			{
				city.buffs.Add(_Shield);
			}
			return city;
		}

		private static int Steps(PBPoint from, PBPoint to)
		{
			return Math.Max(Math.Abs(from.x - to.x), Math.Abs(from.y - to.y));
		}

		private static long Key(int x, int y)
		{
			return ((long)x << 32) | (uint)y;
		}

		#region The social part's asks: the role at a land (tracking), a city expelled from an alliance tower's range, a city's alliance changed

		/// <summary>The role whose city stands on the land or who gathers there; 0 for none.</summary>
		public static long RoleAt(Shared world, PBPoint point)
		{
			lock (world)
			{
				PBRss land;
				return point != null && world.Lands.TryGetValue(Key(point.x, point.y), out land) ? land.roleId : 0;
			}
		}

		/// <summary>
		/// The role's city leaves its land for another free one as a teleport moves it, without its cost (PlaceCity's
		/// free land): the new one told to the other roles, the old land removed for every role, the role told its S2CTeleport.
		/// </summary>
		public static void Expel(Shared world, long roleId)
		{
			lock (world)
			{
				WorldWarHandlers city;
				if (!world.Cities.TryGetValue(roleId, out city) || city._Role == null || city._Role.point == null)
				{
					return;
				}
				// placed while its old land is still held, so elsewhere
				PBRoleInfo role = city._Role;
				PBPoint old = role.point;
				role.point = null;
				city.PlaceCity(role);
				world.Lands.Remove(Key(old.x, old.y));
				Push(role.role_id, S2C_ActionEnumEnum.S2CWorldLandRemove, old);
				city.Tell(role, S2C_ActionEnumEnum.S2CWorldLandRemove, old);
				Push(role.role_id, S2C_ActionEnumEnum.S2CTeleport, new S2CTeleport { rss = city.City(role) });
			}
		}

		/// <summary>
		/// The cities of roles whose alliance changed (the social part's join, leave, kick and disband) carry their alliance
		/// now, their lands told to every role on the map, their own too.
		/// </summary>
		public static void AllianceChanged(Shared world, List<long> roleIds)
		{
			lock (world)
			{
				foreach (long roleId in roleIds)
				{
					WorldWarHandlers city;
					if (world.Cities.TryGetValue(roleId, out city) && city._Role != null && city._Role.point != null)
					{
						city.PlaceCity(city._Role);
						Push(roleId, S2C_ActionEnumEnum.S2CWorldLandUpdate, city.City(city._Role));
					}
				}
			}
		}

		#endregion
	}
}
