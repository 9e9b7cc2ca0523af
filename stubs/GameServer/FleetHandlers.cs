// Stands in for the game server's fleet part (not rebuilt): the warships of the role (built up to
// the shipyard's store, the city's boosts, and upgraded to the next rank, in their type's queue or at once with gold),
// its formations (the first on alert, auto-fill, emptying, state; a fight's ships sunk leave them or the barracks for the wounded), its wounded warships and their repair (in the dock's healing queue, ended by the
// tick when due), its carriers (bought for their gold, class up to the last quality, the gold upgrade offer, hurt in their
// formation's fights and repaired in time or with gold, skills of CVSkillType and their reset for its item or gold, refits, sale,
// claimed from the carrier list up to their GetNum, traded for their pieces, their profile page's bonuses)
// and their skins (the ones seen kept), its planes (made from their chips in the forging queue, refitted by their type, put on
// the carriers' runway grids), the plane chips sold for uranium and the plane materials combined into the next tier,
// the forged equipment (advance up to the last LevelLimit quality) and the forging queue, the carrier equipment in the
// bag and on the carriers (level and quality up for their materials and resource; their skills used on a march for their
// resource, each category then cooling down, and taking effect on the march, the world part's), the research levels and queues (a second while the research permit runs), the
// unlocks (a warship's put in the barracks) and their queues, the submarines (made with their Sub row's buffs) and their buffs' smelt.
// Costs are the tables' (Ship, Skill, Unlock, EquipmentMake, EquipmentLevelUp, EquipmentQualityUp, CVQualityNew, CVData, Sub, ShipSkin, Item,
// WorkContent, AirPlaneMake, Material, EquipmentSkill, GameConfig), taken from the role (the items from the events part's bag, AddItems),
// refused with the client's codes when short.
// Answer(request id, body, role) gives the replies (reply id, message) of one request, from the
// request and this state (Queue those of the time queues it holds); StandInServer sends them.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public class FleetHandlers
	{
		/// <summary>The carrier a new role has: produce id, carrier kind (CVData id).</summary>
		public const int FIRST_CV_PRODUCE_ID = 1;
		public const int FIRST_CV_INFO_ID = 10001;
		/// <summary>Carrier equipment a new role has in the bag: item id, count.</summary>
		public static readonly int[][] FIRST_EQUIPS = { new int[] { 3001, 2 }, new int[] { 3002, 1 } };
		/// <summary>The submarine a new role has: produce id, kind (Sub table id).</summary>
		public const int FIRST_SUB_PRODUCE_ID = 1;
		public const int FIRST_SUB_DATA_ID = 1;
		/// <summary>Skill points a carrier gets per level.</summary>
		public const int SKILL_POINTS_PER_LEVEL = 1;
		/// <summary>What a decomposed carrier gives: item id per level of the carrier.</summary>
		public const int DECOMPOSE_DROP_ITEM = 3001;
		/// <summary>The plane a new role has: produce id, kind (AirPlane table id); what a decomposed
		/// plane gives: plane material (bag 4, the events part's bag) per level of the plane.</summary>
		public const int FIRST_PLANE_PRODUCE_ID = 1;
		public const int FIRST_PLANE_ID = 101;
		public const int PLANE_DECOMPOSE_DROP_ITEM = 401;
		/// <summary>The bag type of the planes (Game.BackPackStaple: 5).</summary>
		public const int BAG_PLANES = 5;
		/// <summary>The formations a new role has (ids 1..FORMATIONS), each of FORMATION_GRIDS grids.</summary>
		public const int FORMATIONS = 2;
		public const int FORMATION_GRIDS = 9;
		/// <summary>
		/// The warship grids are FIRST_SHIP_GRID..FORMATION_GRIDS, as the formation screen counts them
		/// (DockFormationInfo.GetAllNumByID); each holds a warship kind, FIRST_GRID_SHIP (Ship 1) in a new
		/// formation, kept while the grid is empty, for the grid's chooser opens on it (DockFormationShip
		/// .OnClick) and the auto button looks for it in the barracks (CanAdd).
		/// </summary>
		public const int FIRST_SHIP_GRID = 4, FIRST_GRID_SHIP = 1;
		/// <summary>The formation on alert, which guards the base (the after-enter answer's defend): the first.</summary>
		public const int ALERT_FORMATION = 1;
		/// <summary>Wounded warships a new role has (this stand-in fights no battles): ship id, count.</summary>
		public static readonly int[][] FIRST_WOUNDED = { new int[] { 1, 4 } };
		/// <summary>RoleBoosts id of the dock repair's resources off (in ten-thousandths), as the dock takes it off (DockUI.SetRes).</summary>
		public const int BOOST_REPAIR_COST = (int)BufferTypes.BT_AUTO_REPAIR;
		/// <summary>
		/// The role data of the research permit's end time (Define: RESEARCH_TIME_QUEUE_CAN_USE_ENDTIME; QueueTimeUI
		/// reads it), which item 212 lengthens: one science queue runs at once, a second only while it does
		/// (a level takes the OriginalTime of its Skill row).
		/// </summary>
		public const int RESEARCH_PERMIT_DATA = 128;
		/// <summary>The queue of a warship's unlock, by its UnlockGroup, and of its build or upgrade, by its ShipType (1 BB, 2 CC, 3 DD).</summary>
		private static readonly int[] UNLOCK_QUEUES = { (int)QueueTimeType.QUEUE_BBSHIP, (int)QueueTimeType.QUEUE_CCSHIP, (int)QueueTimeType.QUEUE_DDSHIP };

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_TROOP_BUILD,
			C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_ON,
			C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_OFF,
			C2S_ActionEnumEnum.C2S_AIRCRAFTCARRIER_DECOMPOSE,
			C2S_ActionEnumEnum.C2S_SKILL_UP_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_RESET_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_RESEARCH_SKILL_UP,
			C2S_ActionEnumEnum.C2S_SUBMARINE_TAKEON,
			C2S_ActionEnumEnum.C2S_SUBMARINE_TAKEOFF,
			C2S_ActionEnumEnum.C2S_ARRANGE_FORMATION_WARSHIP,
			C2S_ActionEnumEnum.C2S_ARRANGE_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_CURE,
			C2S_ActionEnumEnum.C2S_CURE_OUT_TIME_END,
			C2S_ActionEnumEnum.C2S_COLOR_QUALITY_UP_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_BUY_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_RECEIVE_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_EXCHANGE_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_AIRCRAFTCARRIER_PROFILE,
			C2S_ActionEnumEnum.C2S_SELL_CHIP,
			C2S_ActionEnumEnum.C2S_MATERIAL_COMBINE,
			C2S_ActionEnumEnum.C2S_ARRANGE_BATTLEPLANE,
			C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_USE_SKILL,
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_INFO,
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_BUY,
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_USE,
			C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPLV,
			C2S_ActionEnumEnum.C2S_PLANE_DECOMPOSE,
			C2S_ActionEnumEnum.C2S_BATTLE_PLANE_COMBIM,
			C2S_ActionEnumEnum.C2S_RESEARCH_UNLOCK,
			C2S_ActionEnumEnum.C2S_EQUIP_CONBINE,
			C2S_ActionEnumEnum.C2S_WORK_CONTENT_ITEM,
			C2S_ActionEnumEnum.C2S_UPGRADE_TROOP,
			C2S_ActionEnumEnum.C2S_ARRANGE_AUTO_CREEPS,
			C2S_ActionEnumEnum.C2S_CANCLE_WARSHIP,
			C2S_ActionEnumEnum.C2S_FORMATION_UPDATE_STATE,
			C2S_ActionEnumEnum.C2S_QUALITY_UP_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_CURE_AIRCRAFTCARRIER_BY_MONEY,
			C2S_ActionEnumEnum.C2S_SELL_AIRCRAFTCARRIER,
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_REDDOT,
			C2S_ActionEnumEnum.C2S_EQUIP_ADVANCE,
			C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPQC,
			C2S_ActionEnumEnum.C2S_SUBMARINE_BUFF_SMELT,
			C2S_ActionEnumEnum.C2S_SUBMARINE_SMELT_REPLACE,
		};

		/// <summary>GameConfig row: the item of the submarine's buff smelt (Arg1).</summary>
		public const int CONFIG_SMELT_ITEM = 223;
		/// <summary>Hours the gold upgrade offer of the first carrier stays open (S2CCVBuyAndUpTime), from the role's first second in the game.</summary>
		public const int UPGRADE_OFFER_HOURS = 72;
		/// <summary>GameConfig rows: the carrier repair's gold a minute (Arg2), the gold carrier upgrade's discount (Arg1).</summary>
		public const int CONFIG_CV_CURE_GOLD = 73, CONFIG_CV_UPGRADE_DISCOUNT = 103;

		/// <summary>The most carriers a role has (the carrier list's exchange refuses more with CARRIERS_FULL, as its item does).</summary>
		public const int MAX_CARRIERS = 20;
		/// <summary>The carrier list item's refusals: too many carriers, too few pieces (CVResearchList.OnClick2).</summary>
		public const int CARRIERS_FULL = -19310, TOO_FEW_PIECES = -19304;
		/// <summary>The runway grids of a carrier (the formation screen's three plane slots, DockFormationInfo.OnClickDeplayPlaneBtn1..3).</summary>
		public const int RUNWAYS = 3;
		/// <summary>GameConfig row of the plane material combine: Arg1 of a material used, Arg2 of the next made a combine (AirMaterialInfo.SetNum).</summary>
		public const int CONFIG_MATERIAL_COMBINE = 55;

		/// <summary>The item the carrier skill reset takes (its box, CVSkillPanel.ClickResetBtn, shows it), else its gold.</summary>
		public const int RESET_SKILL_ITEM = 14;

		/// <summary>C2S_RESEARCH_SKILL_UP key: 1 finishes the research at once with gold.</summary>
		public const int RESEARCH_WITH_GOLD = 1;

		/// <summary>
		/// Takes (count below 0) or gives items in the events part's bag (EventsShopHandlers.AddItems, joined by
		/// StandInServer): the replies, or null when the bag holds too few.
		/// </summary>
		public Func<int, int, List<KeyValuePair<int, object>>> AddItems;

		/// <summary>
		/// The role's COMMON boosts as the after-enter-game answer sends them (the city's CityUiHandlers.Boosts,
		/// joined by StandInServer): the shipyard's store, the carrier repair's gold off; none joined, no store.
		/// </summary>
		public Func<List<S2CBoosts>> Boosts;
		/// <summary>RoleBoosts id of the build cap added to each ship type's store (as the shipyard adds it).</summary>
		public const int BOOST_SHIP_STORE = 42;
		/// <summary>RoleBoosts id of the warships' build speed (in ten-thousandths), as the shipyard divides their time by it.</summary>
		public const int BOOST_SHIP_SPEED = 4;
		/// <summary>The store of each ship type (1 battleships, 2 cruisers, 3 destroyers), as the shipyard reads it.</summary>
		public static readonly int[] SHIP_STORES = { (int)PropertyChecker.BattleShipStore, (int)PropertyChecker.CruiserShipStore, (int)PropertyChecker.DestoryShipStore };

		private readonly object _Lock = new object();
		private readonly Dictionary<int, int> _Troops = new Dictionary<int, int>();
		private readonly Dictionary<int, S2CAirCraftCarrier> _Carriers = new Dictionary<int, S2CAirCraftCarrier>();
		private readonly Dictionary<int, int> _Bag = new Dictionary<int, int>();
		private readonly List<PBRoleAircraftCVEquip> _OnCarriers = new List<PBRoleAircraftCVEquip>();
		private readonly Dictionary<int, int> _Research = new Dictionary<int, int>();
		private readonly Dictionary<int, PBSubmarine> _Submarines = new Dictionary<int, PBSubmarine>();
		private readonly Dictionary<int, S2CWarShipFormation> _Formations = new Dictionary<int, S2CWarShipFormation>();
		private readonly Dictionary<int, int> _Wounded = new Dictionary<int, int>();
		private readonly Dictionary<int, int> _Repairing = new Dictionary<int, int>();
		/// <summary>When each hurt carrier's repair by time is due (by produce id).</summary>
		private readonly Dictionary<int, int> _CureEnds = new Dictionary<int, int>();
		private readonly Dictionary<int, PBShipSkin> _Skins = new Dictionary<int, PBShipSkin>();
		private readonly List<PBQueueTimeInfo> _ResearchQueues = new List<PBQueueTimeInfo>();
		/// <summary>The forging queue and the warships' queues (an unlock, a build or an upgrade), one of each type.</summary>
		private readonly List<PBQueueTimeInfo> _Queues = new List<PBQueueTimeInfo>();
		private int _NextQueueIndex;
		private readonly Dictionary<int, PBPlaneInfo> _Planes = new Dictionary<int, PBPlaneInfo>();
		private readonly PBInts _Unlocked = new PBInts();
		private readonly PBAllBags _Equipment = new PBAllBags { type = 2 };
		private int _LastCarrier = FIRST_CV_PRODUCE_ID;
		private int _LastPlane = FIRST_PLANE_PRODUCE_ID;
		/// <summary>The role the last request or tick came for: what costs are taken from.</summary>
		private PBRoleInfo _Role;
		/// <summary>When the gold upgrade offer ends (0: not opened yet, -1: taken).</summary>
		private int _UpgradeOfferEnd;
		/// <summary>A submarine's smelted buffs, waiting for the replace (by the sub's produce id).</summary>
		private readonly Dictionary<int, List<PBRanDataBuff>> _Smelted = new Dictionary<int, List<PBRanDataBuff>>();
		private readonly Random _Random = new Random();
		/// <summary>The carriers of the list claimed, by kind (CVData id), up to the kind's GetNum.</summary>
		private readonly Dictionary<int, int> _Received = new Dictionary<int, int>();
		/// <summary>The cool-downs of the carrier equipment skills used, one per carrier and skill category.</summary>
		private readonly List<PBRoleAircraftCVEquipSkill> _SkillCds = new List<PBRoleAircraftCVEquipSkill>();

		public FleetHandlers()
		{
			_Carriers[FIRST_CV_PRODUCE_ID] = Whole(new S2CAirCraftCarrier { produceId = FIRST_CV_PRODUCE_ID, infoId = FIRST_CV_INFO_ID, level = 1, colorQuality = 1, skillPoint = SKILL_POINTS_PER_LEVEL });
			_Submarines[FIRST_SUB_PRODUCE_ID] = WithBuffs(new PBSubmarine { produceId = FIRST_SUB_PRODUCE_ID, dataId = FIRST_SUB_DATA_ID });
			foreach (int[] equip in FIRST_EQUIPS)
			{
				_Bag[equip[0]] = equip[1];
			}
			for (int id = 1; id <= FORMATIONS; id++)
			{
				S2CWarShipFormation formation = new S2CWarShipFormation { formationId = id };
				for (int grid = 1; grid <= FORMATION_GRIDS; grid++)
				{
					formation.ship.Add(new S2CGridWarShip { gridId = grid, warShipId = grid >= FIRST_SHIP_GRID ? FIRST_GRID_SHIP : 0 });
				}
				_Formations[id] = formation;
			}
			foreach (int[] wound in FIRST_WOUNDED)
			{
				_Wounded[wound[0]] = wound[1];
			}
			_Planes[FIRST_PLANE_PRODUCE_ID] = new PBPlaneInfo { produce_id = FIRST_PLANE_PRODUCE_ID, plane_id = FIRST_PLANE_ID, level = 1 };
		}

		/// <summary>What the after-enter-game answer carries (Allunlock): the warships and weapons unlocked.</summary>
		public PBInts Unlocked()
		{
			PBInts unlocked = new PBInts();
			lock (_Lock)
			{
				unlocked.ids.AddRange(_Unlocked.ids);
			}
			return unlocked;
		}

		/// <summary>What the after-enter-game answer carries in its bags: the forged equipment (bag 2).</summary>
		public PBAllBags Equipment()
		{
			PBAllBags equipment = new PBAllBags { type = _Equipment.type };
			lock (_Lock)
			{
				equipment.items.AddRange(_Equipment.items);
			}
			return equipment;
		}

		/// <summary>What the after-enter-game answer carries in its bags: the hangar's planes (bag 5), not those on a runway.</summary>
		public PBAllBags Planes()
		{
			PBAllBags planes = new PBAllBags { type = BAG_PLANES };
			lock (_Lock)
			{
				foreach (PBPlaneInfo plane in _Planes.Values)
				{
					if (!OnRunway(plane.produce_id))
					{
						planes.items.Add(new PBItem { item_id = plane.produce_id, num = 1, plane = plane });
					}
				}
			}
			return planes;
		}

		/// <summary>A new plane of this kind (AirPlane table id), from a refit or another part (the zero-gold offer's buy), told to the client.</summary>
		public List<KeyValuePair<int, object>> AddPlane(int planeId)
		{
			lock (_Lock)
			{
				PBPlaneInfo plane = new PBPlaneInfo { produce_id = ++_LastPlane, plane_id = planeId, level = 1 };
				_Planes[plane.produce_id] = plane;
				return new List<KeyValuePair<int, object>> { Reply(S2C_ActionEnumEnum.S2CAirItemAdd, new PBItem { item_id = plane.produce_id, num = 1, plane = plane }) };
			}
		}

		/// <summary>What the after-enter-game answer carries (roleFormation): the formations.</summary>
		public S2CRoleWarShipFormation Formations()
		{
			S2CRoleWarShipFormation formations = new S2CRoleWarShipFormation();
			lock (_Lock)
			{
				formations.formation.AddRange(_Formations.Values);
			}
			return formations;
		}

		/// <summary>What the after-enter-game answer carries (wound): the wounded warships.</summary>
		public S2CTroop Wounded()
		{
			lock (_Lock)
			{
				return TroopList(_Wounded);
			}
		}

		/// <summary>What the after-enter-game answer carries: the warships.</summary>
		public S2CTroop Troops()
		{
			lock (_Lock)
			{
				return TroopList(_Troops);
			}
		}

		/// <summary>Warships by kind: their counts and total.</summary>
		private static S2CTroop TroopList(Dictionary<int, int> counts)
		{
			S2CTroop list = new S2CTroop();
			foreach (KeyValuePair<int, int> t in counts)
			{
				list.troops.Add(new S2CTroopInfo { id = t.Key, count = t.Value });
				list.troopsNum += t.Value;
			}
			return list;
		}

		/// <summary>What the after-enter-game answer carries: the carriers.</summary>
		public S2CRoleAirCraftCarrier Carriers()
		{
			S2CRoleAirCraftCarrier carriers = new S2CRoleAirCraftCarrier();
			lock (_Lock)
			{
				EndCures(new List<KeyValuePair<int, object>>());
				carriers.airCraftCarrier.AddRange(_Carriers.Values);
			}
			return carriers;
		}

		/// <summary>What the after-enter-game answer carries: the research levels.</summary>
		public PBIntMap Research()
		{
			lock (_Lock)
			{
				return IntMap(_Research);
			}
		}

		/// <summary>Sent after entering the game (S2CAfterEnterGameSubmarines): the submarines.</summary>
		public PBSubmarines Submarines()
		{
			PBSubmarines subs = new PBSubmarines();
			lock (_Lock)
			{
				subs.datas.AddRange(_Submarines.Values);
			}
			return subs;
		}

		/// <summary>Sent after entering the game: the carrier equipment in the bag.</summary>
		public S2CRoleItemCVEquips Equips()
		{
			S2CRoleItemCVEquips equips = new S2CRoleItemCVEquips();
			lock (_Lock)
			{
				foreach (KeyValuePair<int, int> e in _Bag)
				{
					equips.itemCVEquips.Add(new PBRoleItemCVEquip { itemId = e.Key, num = e.Value });
				}
			}
			return equips;
		}

		/// <summary>Sent after entering the game: the equipment on the carriers.</summary>
		public S2CRoleAircraftCVEquips EquipsOnCarriers()
		{
			S2CRoleAircraftCVEquips equips = new S2CRoleAircraftCVEquips();
			lock (_Lock)
			{
				equips.cvEquips.AddRange(_OnCarriers);
			}
			return equips;
		}

		/// <summary>
		/// The end of a science queue that Queue found ended: the research reaches its level.
		/// </summary>
		private List<KeyValuePair<int, object>> EndResearch(PBQueueTimeInfo queue)
		{
			_ResearchQueues.Remove(queue);
			int skill = int.Parse(queue.args.values[0]);
			_Research[skill] = int.Parse(queue.args.values[1]);
			return new List<KeyValuePair<int, object>>
			{
				Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue),
				Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdate, new PBIntKeyValue { key = skill, value = _Research[skill] }),
				Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdateOk, null),
			};
		}

		/// <summary>
		/// C2S_TIME_QUEUE_OVER, C2S_TIME_QUEUE_SPEED_UP, C2S_TIME_QUEUE_PUSH_TO_PASS and C2S_TIME_QUEUE_BUY_FINSH of the fleet's
		/// queues (science, forging, warship unlocks, builds and upgrades, the dock's healing); null for the others (the city's).
		/// Over ends a queue that is due; the speed-up and the one-key speed-up go by the city's queue rules (CityUiHandlers
		/// .SpeedUp, OneKey), paid by the role; the queue bar's finish button (QueueTimeBuildList.ClickFinishBtn) pays the
		/// gold of the time left that it shows.
		/// </summary>
		public List<KeyValuePair<int, object>> Queue(int request, byte[] body, PBRoleInfo role)
		{
			C2SSpeedUpTimeQueue speed = request == C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP ? Read<C2SSpeedUpTimeQueue>(body) : null;
			C2SPushToPass push = request == C2S_ActionEnumEnum.C2S_TIME_QUEUE_PUSH_TO_PASS ? Read<C2SPushToPass>(body) : null;
			C2SBuyFinshTimeQueue buy = request == C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH ? Read<C2SBuyFinshTimeQueue>(body) : null;
			PBQueueTimeInfo over = speed == null && push == null && buy == null ? Read<PBQueueTimeInfo>(body) : null;
			int type = speed != null ? speed.queue_type : push != null ? push.queue_type : buy != null ? buy.queue_type : over.type;
			int index = speed != null ? speed.queue_index : push != null ? push.queue_index : buy != null ? buy.queue_index : over.index;
			if (type != (int)QueueTimeType.QUEUE_SCIENCE && type != (int)QueueTimeType.QUEUE_FORGING && type != (int)QueueTimeType.QUEUE_HEALING && System.Array.IndexOf(UNLOCK_QUEUES, type) < 0)
			{
				return null;
			}
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				PBQueueTimeInfo queue = (type == (int)QueueTimeType.QUEUE_SCIENCE ? _ResearchQueues : _Queues).Find(q => q.type == type && q.index == index);
				bool done;
				if (queue == null)
				{
					done = false;
				}
				else if (push != null)
				{
					done = CityUiHandlers.OneKey(queue, role, AddItems, replies);
				}
				else if (buy != null)
				{
					done = PayGold(role, CityUiHandlers.FinishGold(queue, role), replies);
				}
				else if (speed == null)
				{
					done = queue.endTime <= Now();
				}
				else
				{
					done = CityUiHandlers.SpeedUp(speed, queue, role, AddItems, replies);
				}
				if (!done)
				{
					// the dock's countdown follows its healing queue
					if (queue != null && type == (int)QueueTimeType.QUEUE_HEALING)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = queue.endTime }));
					}
					return replies;
				}
				if (type == (int)QueueTimeType.QUEUE_HEALING)
				{
					EndRepair(replies);
					return replies;
				}
				if (type == (int)QueueTimeType.QUEUE_SCIENCE)
				{
					replies.AddRange(EndResearch(queue));
					return replies;
				}
				_Queues.Remove(queue);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue));
				int id = int.Parse(queue.args.values[type == (int)QueueTimeType.QUEUE_FORGING ? 0 : 1]);
				if (PlaneMaking(queue) != null)
				{
					replies.AddRange(AddPlane(int.Parse(queue.args.values[2])));
				}
				else if (type == (int)QueueTimeType.QUEUE_FORGING)
				{
					replies.Add(Made(id));
				}
				else if (queue.args.values[0] != ((int)UnlockType.UNLOCK_BUILDINGGRID).ToString())
				{
					// a build's ships, an upgrade's next rank (its args[3])
					replies.Add(AddTroops(QueuedShip(queue), int.Parse(queue.args.values[2])));
				}
				else if (!_Unlocked.ids.Contains(id))
				{
					Unlock(id, replies);
				}
				return replies;
			}
		}

		/// <summary>The ship a warship queue gives at its end: an upgrade's next rank (args[3]), else the build's ship (args[1]).</summary>
		static int QueuedShip(PBQueueTimeInfo queue)
		{
			return int.Parse(queue.args.values[queue.args.values.Count > 3 ? 3 : 1]);
		}

		/// <summary>
		/// An unlock granted: a warship's (UnlockType 1) puts its ship (SorWID) in the barracks, none built yet, for the
		/// shipyard takes a ship the barracks hold as unlocked (ShipFactoryList.UnlockOk, ShipFactoryMgr.GetIfUnlock).
		/// </summary>
		void Unlock(int unlockId, List<KeyValuePair<int, object>> replies)
		{
			_Unlocked.ids.Add(unlockId);
			ExlRow row = ExlDataMgr.Unlock.GetRowById(unlockId);
			if (row != null && (int)row.GetRowField(ExlField_Unlock.UnlockType) == 1)
			{
				replies.Add(AddTroops((int)row.GetRowField(ExlField_Unlock.SorWID), 0));
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademyUnlock, new PBInt { value = unlockId }));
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
				_Role = role;
				// a due repair ends here: the dock's countdown (HospitalMgr) stops at 0 on the frame
				// loop's whole seconds and never asks for its end
				EndRepair(replies);
				EndCures(replies);
				// the gold upgrade offer (CvGoldBuyItem) opens with the role's first second here
				if (_UpgradeOfferEnd == 0)
				{
					OpenUpgradeOffer();
					replies.Add(Reply(S2C_ActionEnumEnum.S2CCVBuyAndUpTime, new S2CQualityInfo { upTime = _UpgradeOfferEnd - Now(), isBuy = 1, buyType = 1 }));
				}
				RoleDatas.FleetPowers(role, Research(), Troops(), Carriers(), EquipsOnCarriers(), Planes(), replies);
			}
			return replies;
		}

		/// <summary>A request, its costs taken from the role of the last request or tick.</summary>
		public List<KeyValuePair<int, object>> Answer(int request, byte[] body)
		{
			return Answer(request, body, null);
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			// a skill used on a march: the march id, the equipment's item id (told to the world part after the lock)
			int[] skillOnMarch = null;
			lock (_Lock)
			{
				_Role = role ?? _Role;
				role = _Role;
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_TROOP_BUILD:
						// the Ship row's needs for each ship (PayShips' opt_type); at once (ECT_BB) the
						// ships come, else the ship type's queue (UNLOCK_QUEUES, one at a time) runs for
						// their time (args as the queue rows read them: UNLOCK_SHIPGRID, the ship, count)
						// and they come at its end
						C2STroop build = Read<C2STroop>(body);
						ExlRow built = ExlDataMgr.Ship.GetRowById(build.id);
						// no more than the store the shipyard shows: the ship type's store boost
						// (SHIP_STORES, type 1..3) and boost 42
						bool stored = built == null || Boosts == null || build.count <= Boost(SHIP_STORES[(int)built.GetRowField(ExlField_Ship.ShipType) - 1]) + Boost(BOOST_SHIP_STORE);
						if (built != null && build.count > 0 && stored && ShipQueueFree(built, build.opt_type) && PayShips(role, build.opt_type, built, null, build.count, replies))
						{
							if (build.opt_type == (int)BBCoinType.ECT_BB)
							{
								replies.Add(AddTroops(build.id, build.count));
							}
							else
							{
								replies.Add(StartQueue(_Queues, UNLOCK_QUEUES[(int)built.GetRowField(ExlField_Ship.ShipType) - 1], ShipSeconds(built, null, build.count), ((int)UnlockType.UNLOCK_SHIPGRID).ToString(), build.id.ToString(), build.count.ToString()));
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_UPGRADE_TROOP:
						// warships of the barracks become the next rank of their type (the shipyard's
						// upgrade), for what the next rank's row needs more than theirs: at once (ECT_BB),
						// else they leave the barracks for the ship type's queue (args: UNLOCK_TANKGRID,
						// the ship, count, the next rank) and the next rank's come at its end
						C2SUpgradeTroop upgrade = Read<C2SUpgradeTroop>(body);
						ExlRow from = ExlDataMgr.Ship.GetRowById(upgrade.troopId);
						int nextId = from == null ? 0 : ExlField_Ship.GetShipNextLvId((int)from.GetRowField(ExlField_Ship.ShipRank), (int)from.GetRowField(ExlField_Ship.ShipType));
						ExlRow to = nextId > 0 ? ExlDataMgr.Ship.GetRowById(nextId) : null;
						if (to != null && upgrade.num > 0 && CountOf(_Troops, upgrade.troopId) >= upgrade.num && ShipQueueFree(from, upgrade.optType) && PayShips(role, upgrade.optType, to, from, upgrade.num, replies))
						{
							replies.Add(AddTroops(upgrade.troopId, -upgrade.num));
							if (upgrade.optType == (int)BBCoinType.ECT_BB)
							{
								replies.Add(AddTroops(nextId, upgrade.num));
							}
							else
							{
								replies.Add(StartQueue(_Queues, UNLOCK_QUEUES[(int)from.GetRowField(ExlField_Ship.ShipType) - 1], ShipSeconds(to, from, upgrade.num), ((int)UnlockType.UNLOCK_TANKGRID).ToString(), upgrade.troopId.ToString(), upgrade.num.ToString(), nextId.ToString()));
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_ARRANGE_AUTO_CREEPS:
						AutoFill(Read<PBInt>(body).value, replies);
						break;
					case C2S_ActionEnumEnum.C2S_CANCLE_WARSHIP:
						// every grid's warships go back to the barracks
						S2CWarShipFormation emptied;
						if (_Formations.TryGetValue(Read<PBInt>(body).value, out emptied))
						{
							C2SWarshipArrange all = new C2SWarshipArrange { id = emptied.formationId };
							foreach (S2CGridWarShip grid in emptied.ship)
							{
								all.warshipId.Add(new C2SFormationWarshipArrange { gridId = grid.gridId, warshipId = grid.warShipId, num = 0 });
							}
							Arrange(all, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_FORMATION_UPDATE_STATE:
						// the state button sets a formation at home ready (SET) and back
						S2CWarShipFormation state;
						if (_Formations.TryGetValue(Read<PBInt>(body).value, out state) && (state.state == (int)eFormationState.JUNYING_STATE_HOME || state.state == (int)eFormationState.JUNYING_STATE_SET))
						{
							state.state = state.state == (int)eFormationState.JUNYING_STATE_HOME ? (int)eFormationState.JUNYING_STATE_SET : (int)eFormationState.JUNYING_STATE_HOME;
							replies.Add(Reply(S2C_ActionEnumEnum.FormationState, new PBIntKeyValue { key = state.formationId, value = state.state }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_QUALITY_UP_AIRCRAFTCARRIER:
						// the gold upgrade (CvGoldBuyItem) while its offer is open: the carrier becomes its
						// NextCVID kind for that kind's GoldPrice, times GameConfig 103's discount; the
						// offer is taken
						S2CAirCraftCarrier raisedCv;
						ExlRow cvRow = _Carriers.TryGetValue(Read<PBInt>(body).value, out raisedCv) ? ExlDataMgr.CVData.GetRowById(raisedCv.infoId) : null;
						int nextCv = cvRow == null ? 0 : (int)cvRow.GetRowField(ExlField_CVData.NextCVID);
						ExlRow nextCvRow = nextCv > 0 ? ExlDataMgr.CVData.GetRowById(nextCv) : null;
						float discount;
						if (!float.TryParse(ExlField_GameConfig.GetArg1(CONFIG_CV_UPGRADE_DISCOUNT), out discount))
						{
							discount = 1f;
						}
						OpenUpgradeOffer();
						if (nextCvRow != null && _UpgradeOfferEnd > Now() && PayGold(role, (int)(float.Parse(nextCvRow.GetRowField(ExlField_CVData.GoldPrice).ToString()) * discount), replies))
						{
							raisedCv.infoId = nextCv;
							_UpgradeOfferEnd = -1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, raisedCv));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVBuyAndUpTime, new S2CQualityInfo { isBuy = 1, buyType = 1 }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CURE_AIRCRAFTCARRIER_BY_MONEY:
						// a carrier under repair is whole at once for GameConfig 73's gold a minute begun
						// of its repair time left, less the repair's gold off (CureGoldReduce), as the repair box shows
						S2CAirCraftCarrier hurt;
						if (_Carriers.TryGetValue(Read<PBInt>(body).value, out hurt) && hurt.state == (int)CVState.CS_RECOVERING)
						{
							int perMinute;
							int.TryParse(ExlField_GameConfig.GetArg2(CONFIG_CV_CURE_GOLD), out perMinute);
							if (PayGold(role, System.Math.Max(0, System.Math.Max(1, (System.Math.Max(0, CountOf(_CureEnds, hurt.produceId) - Now()) + 59) / 60) * perMinute - Boost(BoostsBufferIndex.CureGoldReduce)), replies))
							{
								hurt.needTime = 0;
								hurt.currentHp = hurt.maxHp;
								hurt.state = CVMgr.STATE_WAIT;
								Lead(hurt, hurt.formationId);
								replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, hurt));
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_SELL_AIRCRAFTCARRIER:
						// a carrier leading no formation, not the last one, goes for its CVSale gold
						S2CAirCraftCarrier sold;
						if (_Carriers.TryGetValue(Read<PBInt>(body).value, out sold) && sold.formationId == 0 && _Carriers.Count > 1)
						{
							_Carriers.Remove(sold.produceId);
							replies.AddRange(sold.battlePlane.FindAll(g => g.info != null).ConvertAll(g => Hangar(g.info)));
							ExlRow soldRow = ExlDataMgr.CVData.GetRowById(sold.infoId);
							if (role != null && soldRow != null)
							{
								role.gold += (int)soldRow.GetRowField(ExlField_CVData.CVSale);
								replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoDelete, sold));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SHIP_SKIN_REDDOT:
						// the skin seen: its red dot goes (the copies seen kept)
						C2SShipSkinReddot seen = Read<C2SShipSkinReddot>(body);
						if (_Skins.ContainsKey(seen.skinId))
						{
							_Skins[seen.skinId].befCount = _Skins[seen.skinId].count;
							replies.Add(Reply(S2C_ActionEnumEnum.s2cSkinReddot, new S2CShipSkinReddot { skinId = seen.skinId, skinIdx = seen.skinIdx }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_EQUIP_ADVANCE:
						// a forged piece (its item id) goes up a quality: at once (value 1) for the gold of
						// its EquipmentMake row's time, or (0) for its resources; up to the last quality of
						// the LevelLimit table
						PBIntKeyValue advance = Read<PBIntKeyValue>(body);
						PBItem piece = _Equipment.items.Find(i => i.item_id == advance.key);
						ExlRow advanceRow = piece == null ? null : ExlDataMgr.EquipmentMake.GetRowById(piece.equip.equip_id);
						if (advanceRow != null && ExlDataMgr.LevelLimit.GetRowById(piece.equip.quality + 1) != null && PayForging(role, advanceRow, advance.value == 1, replies))
						{
							piece.equip.quality++;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CEquipUpdate, piece));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPQC:
						// a carrier equipment piece of the bag becomes the piece of the next quality
						// (EquipmentQualityUp's NextID) for the row's materials (from the events part's bag)
						// and resource (ResourceId 1 gold, 2 uranium, 3 electricity, 4 oil; NeedNum)
						C2SCVEquipItemUpQc upQc = Read<C2SCVEquipItemUpQc>(body);
						int better = ExlField_EquipmentQualityUp.GetNextIDbyid(upQc.itemId);
						int resource = ExlField_EquipmentQualityUp.GetResourceIDbyid(upQc.itemId);
						ExlRow qcRow = ExlDataMgr.EquipmentQualityUp.GetRowById(upQc.itemId);
						int needNum = qcRow == null ? 0 : (int)qcRow.GetRowField(ExlField_EquipmentQualityUp.NeedNum);
						int[] upQcItems = qcRow == null ? null : Materials(qcRow.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString(), qcRow.GetRowField(ExlField_EquipmentQualityUp.Material_Num).ToString());
						if (better > 0 && CountOf(_Bag, upQc.itemId) > 0 && TakeItems(AddItems, upQcItems, NO_ITEMS, replies))
						{
							if (!PayEquipResource(role, resource, needNum, replies))
							{
								GiveItems(AddItems, upQcItems, upQcItems.Length, replies);
								break;
							}
							replies.Add(BagChange(upQc.itemId, -1));
							replies.Add(BagChange(better, 1));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVEquipUPQC, new PBRoleItemCVEquip { itemId = better, num = _Bag[better] }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SUBMARINE_BUFF_SMELT:
						// the submarine's buffs chosen (the ids sent, whose prices the screen sums) get a
						// new value, half to one and a half of their BuffData row's Arg, shown until the
						// replace takes them, for the smelt item (GameConfig 223) of the Sub row's
						// Buff_price of each id sent (its BuffGroup's place)
						C2SSubmarineBuffSmelt smelt = Read<C2SSubmarineBuffSmelt>(body);
						PBSubmarine smelted;
						if (_Submarines.TryGetValue(smelt.submarineProduceId, out smelted) && TakeItems(AddItems, SmeltCost(smelted, smelt.buffDataIds), NO_ITEMS, replies))
						{
							S2CSubmarineBuffSmelt smelting = new S2CSubmarineBuffSmelt();
							foreach (PBRanDataBuff buff in smelted.buffDatas.FindAll(b => smelt.buffDataIds.Contains(b.dataId)))
							{
								ExlRow buffRow = ExlDataMgr.BuffData.GetRowById(buff.dataId);
								int arg = buffRow == null ? buff.value : (int)buffRow.GetRowField(ExlField_BuffData.AttributeValue);
								smelting.smeltDatas.Add(new PBRanDataBuff { dataId = buff.dataId, probability = buff.probability, times = buff.times, value = _Random.Next(arg / 2, arg * 3 / 2 + 1) });
							}
							_Smelted.Clear();
							_Smelted[smelted.produceId] = smelting.smeltDatas;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CSubmarineBuffSmelt, smelting));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SUBMARINE_SMELT_REPLACE:
						foreach (KeyValuePair<int, List<PBRanDataBuff>> waiting in _Smelted)
						{
							PBSubmarine changedSub = _Submarines[waiting.Key];
							foreach (PBRanDataBuff buff in waiting.Value)
							{
								changedSub.buffDatas[changedSub.buffDatas.FindIndex(b => b.dataId == buff.dataId)] = buff;
							}
							PBSubmarines subs = new PBSubmarines();
							subs.datas.Add(changedSub);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CSubmarineAddOrUpdate, subs));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CSubmarineSmeltReplace, null));
						}
						_Smelted.Clear();
						break;
					case C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_ON:
						C2SCVEquipAirCraftOn on = Read<C2SCVEquipAirCraftOn>(body);
						int num;
						if (_Carriers.ContainsKey(on.produceId) && _Bag.TryGetValue(on.itemId, out num) && num > 0)
						{
							TakeOff(on.produceId, on.position, replies);
							replies.Add(BagChange(on.itemId, -1));
							PBRoleAircraftCVEquip equip = new PBRoleAircraftCVEquip { produceId = on.produceId, pos = on.position, itemId = on.itemId };
							_OnCarriers.Add(equip);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPBRoleAircraftCVEquip_ON, equip));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_OFF:
						C2SCVEquipAirCraftOff off = Read<C2SCVEquipAirCraftOff>(body);
						TakeOff(off.produceId, off.position, replies);
						break;
					case C2S_ActionEnumEnum.C2S_AIRCRAFTCARRIER_DECOMPOSE:
						C2SAirCraftCarrierDecompose decompose = Read<C2SAirCraftCarrierDecompose>(body);
						S2CAirCraftCarrierDecompose result = new S2CAirCraftCarrierDecompose { produceId = decompose.produceId };
						S2CAirCraftCarrier cv;
						// the last carrier is kept; the formation it leads goes with it, its ships back to the
						// barracks
						if (_Carriers.TryGetValue(decompose.produceId, out cv) && _Carriers.Count > 1)
						{
							for (int pos = 1; pos <= 6; pos++)
							{
								TakeOff(cv.produceId, pos, replies);
							}
							S2CWarShipFormation led;
							if (_Formations.TryGetValue(cv.formationId, out led))
							{
								foreach (S2CGridWarShip grid in led.ship)
								{
									if (grid.num > 0)
									{
										replies.Add(AddTroops(grid.warShipId, grid.num));
									}
								}
								_Formations.Remove(led.formationId);
							}
							_Carriers.Remove(cv.produceId);
							replies.AddRange(cv.battlePlane.FindAll(g => g.info != null).ConvertAll(g => Hangar(g.info)));
							result.result = 1;
							result.formateionId = cv.formationId;
							result.drop.Add(new S2CAirCraftCarrierDecomposeDrop { dropId = DECOMPOSE_DROP_ITEM, dropNum = cv.level });
							replies.Add(BagChange(DECOMPOSE_DROP_ITEM, cv.level));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.AirCraftcarrierDecompose, result));
						break;
					case C2S_ActionEnumEnum.C2S_RESEARCH_SKILL_UP:
						PBIntKeyValue research = Read<PBIntKeyValue>(body);
						int level;
						_Research.TryGetValue(research.value, out level);
						ExlRow skillRow = ExlField_Skill.GetSkillRowByTypeAndLevel(research.value, level + 1);
						if (skillRow == null || _ResearchQueues.Exists(q => q.args.values[0] == research.value.ToString()) || research.key != RESEARCH_WITH_GOLD && ResearchSlot(role) == 0)
						{
							break;
						}
						// the next level's Skill row: its resources (key 3: the lacking ones bought with
						// gold), at once (key 1) with the gold of its time too, as the research window shows
						int researchGold = research.key == RESEARCH_WITH_GOLD ? ExlField_AccelerateDiscounts.GetDisCount(ExlField_ItemInstantCost.GetCostGoldByTime((int)skillRow.GetRowField(ExlField_Skill.OriginalTime))) : 0;
						if (!PayResources(role, Need(skillRow, ExlField_Skill.NeedOil), Need(skillRow, ExlField_Skill.NeedEnergy), Need(skillRow, ExlField_Skill.NeedUranium), research.key != 0, researchGold, replies))
						{
							break;
						}
						if (research.key == RESEARCH_WITH_GOLD)
						{
							_Research[research.value] = level + 1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdate, new PBIntKeyValue { key = research.value, value = level + 1 }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdateOk, null));
						}
						// keys 0 and 3 (resources held or bought) start a science queue of the next level's Skill
						// row: args skill id, level it reaches, slot (ResearchSlot); one queue per skill
						else
						{
							replies.Add(StartQueue(_ResearchQueues, (int)QueueTimeType.QUEUE_SCIENCE, (int)ExlField_Skill.GetSkillRowByTypeAndLevel(research.value, level + 1).GetRowField(ExlField_Skill.OriginalTime), research.value.ToString(), (level + 1).ToString(), ResearchSlot(role).ToString()));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SUBMARINE_TAKEON:
						C2SSubmarineTakeOn takeOn = Read<C2SSubmarineTakeOn>(body);
						PBSubmarine sub;
						// one submarine per carrier slot: the one there before comes off
						if (_Submarines.TryGetValue(takeOn.submarineProduceId, out sub) && _Carriers.ContainsKey(takeOn.airCraftProduceId))
						{
							PBSubmarines changed = new PBSubmarines();
							foreach (PBSubmarine other in _Submarines.Values)
							{
								if (other != sub && other.airCraftProduceId == takeOn.airCraftProduceId && other.airCraftPos == takeOn.pos)
								{
									other.airCraftProduceId = 0;
									other.airCraftPos = 0;
									changed.datas.Add(other);
								}
							}
							sub.airCraftProduceId = takeOn.airCraftProduceId;
							sub.airCraftPos = takeOn.pos;
							changed.datas.Add(sub);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CSubmarineAddOrUpdate, changed));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SUBMARINE_TAKEOFF:
						PBInt takeOff = Read<PBInt>(body);
						PBSubmarine docked;
						if (_Submarines.TryGetValue(takeOff.value, out docked) && docked.airCraftProduceId != 0)
						{
							docked.airCraftProduceId = 0;
							docked.airCraftPos = 0;
							PBSubmarines freed = new PBSubmarines();
							freed.datas.Add(docked);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CSubmarineAddOrUpdate, freed));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SKILL_UP_AIRCRAFTCARRIER:
						PBIntKeyValue skillUp = Read<PBIntKeyValue>(body);
						S2CAirCraftCarrier learner;
						// a skill of the CVSkillType table, up to its Skill_Lv
						ExlRow skillType = ExlDataMgr.CVSkillType.GetRowById(skillUp.value);
						if (_Carriers.TryGetValue(skillUp.key, out learner) && learner.skillPoint > 0 && skillType != null)
						{
							PBIntKeyValue skill = learner.skill.Find(s => s.key == skillUp.value);
							if (skill != null && skill.value >= (int)skillType.GetRowField(ExlField_CVSkillType.SkillMaxLv))
							{
								break;
							}
							if (skill == null)
							{
								skill = new PBIntKeyValue { key = skillUp.value };
								learner.skill.Add(skill);
							}
							skill.value++;
							learner.skillPoint--;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVSkillUpdate, new PBArg3 { arg1 = learner.produceId, arg2 = skill.key, arg3 = skill.value }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVPointUpdate, new PBIntKeyValue { key = learner.produceId, value = learner.skillPoint }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RESET_AIRCRAFTCARRIER:
						// for the reset item (RESET_SKILL_ITEM) or its gold, the skills go and their points come back
						PBInt reset = Read<PBInt>(body);
						S2CAirCraftCarrier resetCv;
						if (_Carriers.TryGetValue(reset.value, out resetCv) && PayItemOrGold(AddItems, role, RESET_SKILL_ITEM, replies))
						{
							resetCv.skill.Clear();
							resetCv.skillPoint = resetCv.level * SKILL_POINTS_PER_LEVEL;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVResetSkill, new PBInt { value = resetCv.produceId }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVPointUpdate, new PBIntKeyValue { key = resetCv.produceId, value = resetCv.skillPoint }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RESEARCH_UNLOCK:
						// key 1 unlocks at once with gold; keys 0 and 3 (resources held or bought) start the
						// unlock queue of a warship's Unlock row (UnlockType 1) for its OriginalTime, one per
						// queue (UNLOCK_QUEUES); an unlock is granted once
						PBIntKeyValue unlock = Read<PBIntKeyValue>(body);
						ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById(unlock.value);
						int group = unlockRow == null || (int)unlockRow.GetRowField(ExlField_Unlock.UnlockType) != 1 ? 0 : (int)unlockRow.GetRowField(ExlField_Unlock.UnlockGroup);
						// the Unlock row's resources (key 3: the lacking ones bought with gold), at once (key 1)
						// with the gold of its time too, as the shipyard's lock panel shows
						bool unlockable = unlockRow != null && !_Unlocked.ids.Contains(unlock.value) && (unlock.key == RESEARCH_WITH_GOLD || group >= 1 && group <= UNLOCK_QUEUES.Length && !_Queues.Exists(q => q.type == UNLOCK_QUEUES[group - 1]));
						int unlockGold = unlockable && unlock.key == RESEARCH_WITH_GOLD ? ExlField_AccelerateDiscounts.GetDisCount(ExlField_ItemInstantCost.GetCostGoldByTime((int)unlockRow.GetRowField(ExlField_Unlock.OriginalTime))) : 0;
						if (!unlockable || !PayResources(role, Need(unlockRow, ExlField_Unlock.NeedOil), Need(unlockRow, ExlField_Unlock.NeedEnergy), Need(unlockRow, ExlField_Unlock.NeedUranium), unlock.key != 0, unlockGold, replies))
						{
							break;
						}
						if (unlock.key == RESEARCH_WITH_GOLD)
						{
							Unlock(unlock.value, replies);
						}
						else
						{
							// args as the queue rows read them: kind (1, an Unlock row), its id, count
							replies.Add(StartQueue(_Queues, UNLOCK_QUEUES[group - 1], (int)unlockRow.GetRowField(ExlField_Unlock.OriginalTime), ((int)UnlockType.UNLOCK_BUILDINGGRID).ToString(), unlock.value.ToString(), "1"));
						}
						break;
					case C2S_ActionEnumEnum.C2S_EQUIP_CONBINE:
						// the recipe is the EquipmentMake row of the piece's equip id (the forge has checked the
						// materials): make-now (value 1) gives the piece at once; value 0 starts the forging
						// queue of the row's OriginalTime (args: equip id, quality, name, level), one at a time
						PBIntKeyValue forge = Read<PBIntKeyValue>(body);
						ExlRow recipe = ExlDataMgr.EquipmentMake.GetRowById(forge.key);
						if (recipe != null && forge.value == 1 && PayForging(role, recipe, true, replies))
						{
							replies.Add(Made(forge.key));
						}
						else if (recipe != null && forge.value == 0 && !_Queues.Exists(q => q.type == (int)QueueTimeType.QUEUE_FORGING) && PayForging(role, recipe, false, replies))
						{
							replies.Add(StartQueue(_Queues, (int)QueueTimeType.QUEUE_FORGING, (int)recipe.GetRowField(ExlField_EquipMentMaking.OriginalTime), forge.key.ToString(), "1", recipe.GetRowField(ExlField_EquipMentMaking.EquipName).ToString(), "1"));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PLANE_DECOMPOSE:
						PBInt planeId = Read<PBInt>(body);
						S2CPlaneDecomPose taken = new S2CPlaneDecomPose { produceId = planeId.value };
						PBPlaneInfo plane;
						if (_Planes.TryGetValue(planeId.value, out plane))
						{
							_Planes.Remove(plane.produce_id);
							OffRunways(plane, replies);
							taken.result = 1;
							taken.drop.Add(new S2CPlaneDecomPoseDrop { dropId = PLANE_DECOMPOSE_DROP_ITEM, dropNum = plane.level });
							replies.AddRange(AddItems(PLANE_DECOMPOSE_DROP_ITEM, plane.level));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPlaneDecompose, taken));
						break;
					case C2S_ActionEnumEnum.C2S_BATTLE_PLANE_COMBIM:
						// the chip window's make (AirChipMakeUI): the chip (key) and the materials of its
						// AirPlaneMake row from the bag, its uranium (the lack bought with gold), or (value 1)
						// the chip's Item Cost in gold instead of the chip and uranium; the plane is made in
						// the forging queue (args: 1, a plane's making as the queue bars read it, AirPlayerState
						// AIRPLAY_PART; the chip; the plane; the way it was paid: the request's value, for its cancel) for the row's time less the plane make boost, as the window
						// counts it, one at a time
						PBIntKeyValue make = Read<PBIntKeyValue>(body);
						ExlRow chip = ExlDataMgr.AirPlaneMake.GetRowById(make.key);
						ExlRow chipItem = ExlDataMgr.Item.GetRowById(make.key);
						int[] makeItems = chip == null ? null : ChipItems(chip, make.value == 1 ? 0 : make.key);
						if (makeItems == null || _Queues.Exists(q => q.type == (int)QueueTimeType.QUEUE_FORGING) || !TakeItems(AddItems, makeItems, NO_ITEMS, replies))
						{
							break;
						}
						if (make.value == 1 ? chipItem == null || !PayGold(role, (int)chipItem.GetRowField(ExlField_Item.Cost), replies) : !PayResources(role, 0, 0, System.Math.Max(0, (int)chip.GetRowField(ExlField_AirPlaneMake.NeedUranium)), true, 0, replies))
						{
							GiveItems(AddItems, makeItems, makeItems.Length, replies);
							break;
						}
						int madePlane = (int)chip.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
						replies.Add(StartQueue(_Queues, (int)QueueTimeType.QUEUE_FORGING, (int)((long)(int)chip.GetRowField(ExlField_AirPlaneMake.OriginalTime) * 10000 / (10000 + Boost((int)BoostsType.AIR_MAKE))), ((int)AirPlayerState.AIRPLAY_PART).ToString(), make.key.ToString(), madePlane.ToString(), make.value == 1 ? "1" : "0"));
						break;
					case C2S_ActionEnumEnum.C2S_SELL_CHIP:
						// plane chips (AirPlaneMake rows) sold for their Sell each, in uranium, the plane
						// factory's resource (the sale window shows "+Sell")
						PBIntKeyValue sale = Read<PBIntKeyValue>(body);
						ExlRow saleRow = ExlDataMgr.AirPlaneMake.GetRowById(sale.key);
						if (saleRow != null && role != null && sale.value > 0 && TakeItems(AddItems, new int[] { sale.key, sale.value }, NO_ITEMS, replies))
						{
							ChangeResource(role, URANIUM, (long)(int)saleRow.GetRowField(ExlField_AirPlaneMake.Sell) * sale.value, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_MATERIAL_COMBINE:
						// combines of a plane material (key, the count in value): GameConfig 55's Arg1 of it
						// each for Arg2 of its Material row's CombineID, as the combine window counts them
						PBIntKeyValue combine = Read<PBIntKeyValue>(body);
						ExlRow material = ExlDataMgr.Material.GetRowById(combine.key);
						int combined = material == null ? 0 : (int)material.GetRowField(ExlField_Material.CombineID);
						int perCombine, made;
						if (combined > 0 && ExlDataMgr.Material.GetRowById(combined) != null && combine.value > 0 && int.TryParse(ExlField_GameConfig.GetArg1(CONFIG_MATERIAL_COMBINE), out perCombine)
							&& int.TryParse(ExlField_GameConfig.GetArg2(CONFIG_MATERIAL_COMBINE), out made) && TakeItems(AddItems, new int[] { combine.key, perCombine * combine.value }, NO_ITEMS, replies))
						{
							replies.AddRange(AddItems(combined, made * combine.value));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ARRANGE_BATTLEPLANE:
						// a plane of the hangar onto a runway grid (1..RUNWAYS) of a carrier, off any other
						// grid it was on; plane 0 empties the grid. The client counts the hangar and the
						// runways apart: the plane leaves the hangar, the one the grid held comes back
						C2SBattlePlaneArrange runway = Read<C2SBattlePlaneArrange>(body);
						S2CAirCraftCarrier deck;
						PBPlaneInfo flying = null;
						if (_Carriers.TryGetValue(runway.airCraftCarrierId, out deck) && runway.gridId >= 1 && runway.gridId <= RUNWAYS && (runway.battlePlaneId == 0 || _Planes.TryGetValue(runway.battlePlaneId, out flying)))
						{
							if (flying != null && !OnRunway(flying.produce_id))
							{
								replies.Add(Reply(S2C_ActionEnumEnum.S2CAirItemDelete, new PBInt { value = flying.produce_id }));
							}
							PBIntPlaneInfo held = deck.battlePlane.Find(g => g.gridId == runway.gridId && g.info != null && g.info != flying);
							if (held != null)
							{
								replies.Add(Hangar(held.info));
							}
							OffRunways(flying, replies);
							deck.battlePlane.RemoveAll(g => g.gridId == runway.gridId);
							PBIntPlaneInfo landed = new PBIntPlaneInfo { gridId = runway.gridId, info = flying };
							if (flying != null)
							{
								deck.battlePlane.Add(landed);
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVPlaneUpdate, new S2CBattlePlaneArrange { airCraftCarrierId = deck.produceId, info = landed }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, deck));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_USE_SKILL:
						// the skill (CVEquipment Skill, an EquipmentSkill row) of the equipment at the position
						// of a carrier, once its category's cool-down is over: its resource (ResourceType 1
						// gold, 2 uranium, 3 electricity, 4 oil; ResourceNum; optType 1 buys the lack with
						// gold, as the skill window offers) and a new cool-down of its SkillCd
						C2SCVEquipAirCraftUseSkill cast = Read<C2SCVEquipAirCraftUseSkill>(body);
						PBRoleAircraftCVEquip caster = _OnCarriers.Find(e => e.produceId == cast.produceId && e.pos == cast.position);
						ExlRow skillUsed = caster == null ? null : ExlDataMgr.EquipmentSkill.GetRowById(ExlField_CVEquipment.GetSkillidById(caster.itemId));
						int category = skillUsed == null ? 0 : (int)skillUsed.GetRowField(ExlField_EquipmentSkill.SkillCategory);
						if (skillUsed == null || _SkillCds.Exists(c => c.produceId == cast.produceId && c.category == category && c.cdEnd > Now()))
						{
							break;
						}
						int skillResource = (int)skillUsed.GetRowField(ExlField_EquipmentSkill.ResourceType), skillCost = (int)skillUsed.GetRowField(ExlField_EquipmentSkill.ResourceNum);
						if (skillResource == 1 ? PayGold(role, skillCost, replies) : PayResources(role, skillResource == 4 ? skillCost : 0, skillResource == 3 ? skillCost : 0, skillResource == 2 ? skillCost : 0, cast.optType == 1, 0, replies))
						{
							PBRoleAircraftCVEquipSkill cooling = new PBRoleAircraftCVEquipSkill { produceId = cast.produceId, category = category, cdStart = Now(), cdEnd = Now() + (int)skillUsed.GetRowField(ExlField_EquipmentSkill.SkillCd) };
							_SkillCds.RemoveAll(c => c.produceId == cast.produceId && c.category == category);
							_SkillCds.Add(cooling);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPBRoleAircraftCVEquipSkill, cooling));
							skillOnMarch = new int[] { cast.marchId, caster.itemId };
						}
						break;
					case C2S_ActionEnumEnum.C2S_ARRANGE_FORMATION_WARSHIP:
						Arrange(Read<C2SWarshipArrange>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_ARRANGE_AIRCRAFTCARRIER:
						// value: the carrier's produce id, -1 takes the formation's carrier off
						PBIntKeyValue arrange = Read<PBIntKeyValue>(body);
						S2CWarShipFormation target;
						S2CAirCraftCarrier flagship = null;
						if (_Formations.TryGetValue(arrange.key, out target) && (arrange.value == -1 || _Carriers.TryGetValue(arrange.value, out flagship)))
						{
							// a carrier leads one formation: taken from another one, the two swap carriers
							S2CAirCraftCarrier before;
							_Carriers.TryGetValue(target.airCraft, out before);
							S2CWarShipFormation other = null;
							if (flagship != null)
							{
								_Formations.TryGetValue(flagship.formationId, out other);
							}
							target.airCraft = flagship == null ? 0 : flagship.produceId;
							if (before != null)
							{
								Lead(before, other == null ? 0 : other.formationId);
								replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, before));
							}
							if (other != null)
							{
								other.airCraft = before == null ? 0 : before.produceId;
								replies.Add(Reply(S2C_ActionEnumEnum.FormationUpdate, other));
							}
							if (flagship != null)
							{
								Lead(flagship, target.formationId);
								replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, flagship));
							}
							replies.Add(Reply(S2C_ActionEnumEnum.FormationUpdate, target));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CURE:
						// type 1 repairs at once with gold: the ships go back to the barracks; type 0 (with
						// resources) takes the Ship rows' HealTime for each ship, one repair at a time
						C2SCure cure = Read<C2SCure>(body);
						// the Ship rows' Heal resources for each ship, less the repair's boost; with gold (type 1)
						// what the role lacks of them is bought with gold, as the dock shows (DockUI.CutDownRes)
						long[] heal = new long[3];
						int healSeconds = 0, healOff = Boost(BOOST_REPAIR_COST);
						foreach (C2SCureTroop hurtShips in cure.wound)
						{
							ExlRow shipRow = ExlDataMgr.Ship.GetRowById(hurtShips.id);
							heal[0] += shipRow == null ? 0 : Need(shipRow, ExlField_Ship.HealOil) * hurtShips.count * (10000 - healOff) / 10000;
							heal[1] += shipRow == null ? 0 : Need(shipRow, ExlField_Ship.HealEnergy) * hurtShips.count * (10000 - healOff) / 10000;
							heal[2] += shipRow == null ? 0 : Need(shipRow, ExlField_Ship.HealUranium) * hurtShips.count * (10000 - healOff) / 10000;
							healSeconds += shipRow == null ? 0 : (int)Need(shipRow, ExlField_Ship.HealTime) * hurtShips.count;
						}
						if ((cure.type == 1 || _Repairing.Count == 0) && cure.wound.TrueForAll(w => w.count > 0 && CountOf(_Wounded, w.id) >= w.count) && PayResources(role, heal[0], heal[1], heal[2], cure.type == 1, 0, replies))
						{
							foreach (C2SCureTroop healed in cure.wound)
							{
								_Wounded[healed.id] -= healed.count;
								if (_Wounded[healed.id] == 0)
								{
									_Wounded.Remove(healed.id);
								}
								if (cure.type == 1)
								{
									replies.Add(AddTroops(healed.id, healed.count));
								}
								else
								{
									_Repairing[healed.id] = CountOf(_Repairing, healed.id) + healed.count;
								}
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CWound, Wounded()));
							if (cure.type != 1)
							{
								// the dock's healing queue (its bar, the ships in repair "id:count;..." as DockUI reads them)
								replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = Now() + healSeconds }));
								replies.Add(StartQueue(_Queues, (int)QueueTimeType.QUEUE_HEALING, healSeconds, string.Join(";", new List<KeyValuePair<int, int>>(_Repairing).ConvertAll(r => r.Key + ":" + r.Value))));
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_CURE_OUT_TIME_END:
						// asked before the end, the end time is sent again
						if (!EndRepair(replies) && Healing() != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = Healing().endTime }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_COLOR_QUALITY_UP_AIRCRAFTCARRIER:
						PBInt qualityUp = Read<PBInt>(body);
						S2CAirCraftCarrier raised;
						// the items (from the events part's bag) and uranium of the carrier's CVQualityNew row
						ExlRow qualityRow = _Carriers.TryGetValue(qualityUp.value, out raised) ? ExlField_CVQualityNew.GetQualityRow(raised.infoId, raised.colorQuality) : null;
						int[] classUpItems = qualityRow == null ? null : new int[]
						{
							(int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedItemID_1), (int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedItemNUM_1),
							(int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedItemID_2), (int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedItemNUM_2),
							(int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedItemID_3), (int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedItemNUM_3),
						};
						// the last quality (no next CVQualityNew row) goes no higher
						if (qualityRow != null && ExlField_CVQualityNew.GetNextQualityRow(raised.infoId, raised.colorQuality) != null && TakeItems(AddItems, classUpItems, NO_ITEMS, replies))
						{
							if (PayResources(role, 0, 0, System.Math.Max(0, (int)qualityRow.GetRowField(ExlField_CVQualityNew.NeedU)), false, 0, replies))
							{
								// its full hp of the new quality, less what it lacked
								int lacked = raised.maxHp - raised.currentHp;
								raised.colorQuality++;
								Whole(raised).currentHp -= lacked;
								replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, raised));
							}
							else
							{
								GiveItems(AddItems, classUpItems, classUpItems.Length, replies);
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_BUY_AIRCRAFTCARRIER:
						// for the gold the carrier list shows (CVData GoldPrice of a kind bought with gold, BuyWay 1)
						int boughtCv = Read<PBInt>(body).value;
						if (PayGold(role, ExlField_CVData.GetReceiveCVPriceGold(boughtCv), replies))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoAdd, NewCarrier(boughtCv)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RECEIVE_AIRCRAFTCARRIER:
						// a carrier of the list claimed for nothing, as many times as its CVData GetNum; the
						// list item is told the kind's claims (S2CCVReveice), refused or not
						int claimed = Read<PBInt>(body).value;
						ExlRow claimedRow = ExlDataMgr.CVData.GetRowById(claimed);
						int claims;
						if (claimedRow == null || !int.TryParse(claimedRow.GetRowField(ExlField_CVData.GetNum).ToString(), out claims))
						{
							break;
						}
						if (CountOf(_Received, claimed) < claims)
						{
							_Received[claimed] = CountOf(_Received, claimed) + 1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoAdd, NewCarrier(claimed)));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CCVReveice, new PBIntKeyValue { key = claimed, value = CountOf(_Received, claimed) }));
						break;
					case C2S_ActionEnumEnum.C2S_EXCHANGE_AIRCRAFTCARRIER:
						// a carrier of the list for its pieces (CVData PieceID, PieceNum, from the carrier
						// pieces' bag), refused as the list item refuses: MAX_CARRIERS, too few pieces
						int traded = Read<PBInt>(body).value;
						ExlRow tradedRow = ExlDataMgr.CVData.GetRowById(traded);
						int pieceNum;
						if (tradedRow == null || !int.TryParse(tradedRow.GetRowField(ExlField_CVData.CVPieceNum).ToString(), out pieceNum) || pieceNum <= 0)
						{
							break;
						}
						if (_Carriers.Count >= MAX_CARRIERS)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = CARRIERS_FULL }));
						}
						else if (TakeItems(AddItems, new int[] { (int)tradedRow.GetRowField(ExlField_CVData.CVPieceID), pieceNum }, TOO_FEW_PIECES, replies))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoAdd, NewCarrier(traded)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_AIRCRAFTCARRIER_PROFILE:
						// the carrier's bonuses of the profile page (the RoleBoosts rows it lists): the role's
						// boosts and the carrier's skills'; no rally or full-fleet bonus
						C2SAirCraftCarrierProfile profiled = Read<C2SAirCraftCarrierProfile>(body);
						S2CAirCraftCarrier shown;
						if (_Carriers.TryGetValue(profiled.produceId, out shown))
						{
							Dictionary<int, int> bonuses = new Dictionary<int, int>();
							foreach (WarProfileInfo listed in ExlField_RoleBoosts.GetProfileIdList())
							{
								bonuses[listed.ProfildId] = Boost(listed.ProfildId) + SkillBonus(shown, listed.ProfildId);
							}
							replies.Add(Reply(S2C_ActionEnumEnum.CVProfile, new S2CAirCraftCarrierProfile { produceId = shown.produceId, boosts = IntMap(bonuses) }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_WORK_CONTENT_ITEM:
						// the refit with items gives the carrier (type 1) or plane (type 2) of the kind asked
						// for, for the items its refit screen shows (the WorkContent tier of that class); a
						// plane's kind is a PlaneTypeID, made of the quality that the screen shows
						C2SWorkContentItem refit = Read<C2SWorkContentItem>(body);
						int[] refitItems = RefitItems(refit.type, refit.infoId);
						ExlRow refitPlane = refit.type == 1 ? null : ExlField_AirPlane.GetPlaneRowByTypeIdAndQuality(refit.infoId, RefitQuality(refit.infoId));
						if (refitItems == null || refit.type != 1 && refitPlane == null || !TakeItems(AddItems, refitItems, NO_ITEMS, replies))
						{
							break;
						}
						if (refit.type == 1)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, NewCarrier(refit.infoId)));
						}
						else
						{
							replies.AddRange(AddPlane((int)refitPlane.GetRowField(ExlField_AirPlane.PlaneID)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SHIP_SKIN_INFO:
						S2CShipSkinInfo skins = new S2CShipSkinInfo();
						skins.shipSkins.AddRange(_Skins.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.s2cSkinInfo, skins));
						break;
					case C2S_ActionEnumEnum.C2S_SHIP_SKIN_BUY:
						// for the gold of its ShipSkin row (Price), as the skin list shows it
						C2SShipSkinBuy skinBuy = Read<C2SShipSkinBuy>(body);
						ExlRow skinRow = ExlDataMgr.ShipSkin.GetRowById(skinBuy.skinId);
						PBShipSkin skin;
						if (skinRow == null || !PayGold(role, (int)skinRow.GetRowField(ExlField_ShipSkin.SkinPrice), replies))
						{
							break;
						}
						if (!_Skins.TryGetValue(skinBuy.skinId, out skin))
						{
							skin = new PBShipSkin { skinId = skinBuy.skinId };
							_Skins[skin.skinId] = skin;
						}
						skin.count++;
						replies.Add(Reply(S2C_ActionEnumEnum.s2cSkinBuy, new S2CShipSkinBuy { shipSkin = skin }));
						break;
					case C2S_ActionEnumEnum.C2S_SHIP_SKIN_USE:
						// a skin not yet active takes one bought copy; the skin in use before is put by
						C2SShipSkinUse skinUse = Read<C2SShipSkinUse>(body);
						PBShipSkin worn;
						if (_Skins.TryGetValue(skinUse.skinId, out worn) && (worn.active == 1 || worn.count > 0))
						{
							if (worn.active == 0)
							{
								worn.count--;
								worn.active = 1;
							}
							S2CShipSkinUse used = new S2CShipSkinUse { currSkinInfo = worn };
							foreach (PBShipSkin prev in _Skins.Values)
							{
								if (prev != worn && prev.inUse == 1)
								{
									prev.inUse = 0;
									used.prevSkinInfo = prev;
								}
							}
							worn.inUse = 1;
							worn.skinIdx = skinUse.skinIdx;
							replies.Add(Reply(S2C_ActionEnumEnum.s2cSkinUse, used));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPLV:
						// one piece from the bag becomes the next level's piece of the path chosen
						// (EquipmentLevelUp's NextID, NextID_2, NextID_3) for that path's materials (from
						// the events part's bag) and resource, as the upgrade panel shows them
						C2SCVEquipItemUpLv upLv = Read<C2SCVEquipItemUpLv>(body);
						List<int> paths = ExlField_EquipmentLevelUp.GetNextIDbyid(upLv.itemId);
						int path = paths == null ? -1 : paths.IndexOf(upLv.nextId);
						int[] upLvItems = path < 0 ? null : Materials(ExlField_EquipmentLevelUp.GetNeedMaterialById(upLv.itemId)[path], ExlField_EquipmentLevelUp.GetMaterialNumById(upLv.itemId)[path]);
						int pieces;
						if (upLv.nextId > 0 && path >= 0 && _Bag.TryGetValue(upLv.itemId, out pieces) && pieces > 0 && TakeItems(AddItems, upLvItems, NO_ITEMS, replies))
						{
							if (!PayEquipResource(role, ExlField_EquipmentLevelUp.GetResourceIDbyid(upLv.itemId)[path], ExlField_EquipmentLevelUp.GetNeedNumIDbyid(upLv.itemId)[path], replies))
							{
								GiveItems(AddItems, upLvItems, upLvItems.Length, replies);
								break;
							}
							replies.Add(BagChange(upLv.itemId, -1));
							replies.Add(BagChange(upLv.nextId, 1));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVEquipUPLV, new PBRoleItemCVEquip { itemId = upLv.nextId, num = _Bag[upLv.nextId] }));
						}
						break;
				}
			}
			if (skillOnMarch != null && SkillUsed != null)
			{
				replies.AddRange(SkillUsed(role, skillOnMarch[0], skillOnMarch[1]));
			}
			return replies;
		}

		/// <summary>
		/// A carrier equipment's skill used on a march (the role, the march id, the equipment's item id) takes effect there
		/// (the world part's WorldWarHandlers.SkillUsed, joined by StandInServer): the replies.
		/// </summary>
		public Func<PBRoleInfo, int, int, List<KeyValuePair<int, object>>> SkillUsed;

		/// <summary>
		/// The ships of each grid sent go back to the barracks and the grid takes the new ones from
		/// there; a request that asks for more ships than the barracks then hold changes nothing.
		/// </summary>
		void Arrange(C2SWarshipArrange arrange, List<KeyValuePair<int, object>> replies)
		{
			S2CWarShipFormation formation;
			if (!_Formations.TryGetValue(arrange.id, out formation))
			{
				return;
			}
			Dictionary<int, int> change = new Dictionary<int, int>();
			foreach (C2SFormationWarshipArrange grid in arrange.warshipId)
			{
				S2CGridWarShip slot = formation.ship.Find(g => g.gridId == grid.gridId);
				if (slot == null || grid.num < 0)
				{
					return;
				}
				int add;
				change.TryGetValue(slot.warShipId, out add);
				change[slot.warShipId] = add + slot.num;
				change.TryGetValue(grid.warshipId, out add);
				change[grid.warshipId] = add - grid.num;
			}
			foreach (KeyValuePair<int, int> c in change)
			{
				if (CountOf(_Troops, c.Key) + c.Value < 0)
				{
					return;
				}
			}
			foreach (C2SFormationWarshipArrange grid in arrange.warshipId)
			{
				S2CGridWarShip slot = formation.ship.Find(g => g.gridId == grid.gridId);
				slot.warShipId = grid.warshipId;
				slot.num = grid.num;
			}
			foreach (KeyValuePair<int, int> c in change)
			{
				if (c.Key > 0 && c.Value != 0)
				{
					replies.Add(AddTroops(c.Key, c.Value));
				}
			}
			replies.Add(Reply(S2C_ActionEnumEnum.FormationUpdate, formation));
		}

		/// <summary>
		/// The warships' cost (their Ship row's, less the row they are upgraded from, for each ship):
		/// opt 0 (ECT_Gold) the resources, refused with the lacking one's code; 2 (ECT_Money) what the
		/// role lacks bought with gold (ItemInstantCost); 1 (ECT_BB, at once) that and the gold of the
		/// time shown (ShipSeconds, AccelerateDiscounts' price).
		/// </summary>
		bool PayShips(PBRoleInfo role, int opt, ExlRow row, ExlRow less, int count, List<KeyValuePair<int, object>> replies)
		{
			long[] needs = ShipNeeds(row, less, count);
			int gold = opt == (int)BBCoinType.ECT_BB ? ExlField_AccelerateDiscounts.GetDisCount(ExlField_ItemInstantCost.GetCostGoldByTime(ShipSeconds(row, less, count))) : 0;
			return PayResources(role, needs[0], needs[1], needs[2], opt != (int)BBCoinType.ECT_Gold, gold, replies);
		}

		/// <summary>The warships' oil, electricity, uranium and time (MakeShipSpeed): their Ship row's, less the row they are upgraded from, for each ship.</summary>
		static long[] ShipNeeds(ExlRow row, ExlRow less, int count)
		{
			int[] columns = { ExlField_Ship.NeedOil, ExlField_Ship.NeedEnergy, ExlField_Ship.NeedUranium, ExlField_Ship.MakeShipSpeed };
			long[] needs = new long[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				needs[i] = (Need(row, columns[i]) - (less == null ? 0 : Need(less, columns[i]))) * count;
			}
			return needs;
		}

		/// <summary>The seconds of the warships' queue: their time less the build speed boost (BOOST_SHIP_SPEED), as the shipyard shows it.</summary>
		int ShipSeconds(ExlRow row, ExlRow less, int count)
		{
			return (int)(ShipNeeds(row, less, count)[3] * 10000 / (10000 + Boost(BOOST_SHIP_SPEED)));
		}

		/// <summary>Whether warships of the row's type are built or upgraded: at once (ECT_BB), or while no queue of the type runs (the shipyard hides its buttons then).</summary>
		bool ShipQueueFree(ExlRow row, int opt)
		{
			return opt == (int)BBCoinType.ECT_BB || !_Queues.Exists(q => q.type == UNLOCK_QUEUES[(int)row.GetRowField(ExlField_Ship.ShipType) - 1]);
		}

		/// <summary>The dock's healing queue of the repair under way, or null.</summary>
		PBQueueTimeInfo Healing()
		{
			return _Queues.Find(q => q.type == (int)QueueTimeType.QUEUE_HEALING);
		}

		/// <summary>A due repair's warships go back to the barracks, its healing queue and the dock's countdown end; false when none is due.</summary>
		bool EndRepair(List<KeyValuePair<int, object>> replies)
		{
			PBQueueTimeInfo healing = Healing();
			if (_Repairing.Count == 0 || healing == null || healing.endTime > Now())
			{
				return false;
			}
			_Queues.Remove(healing);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, healing));
			foreach (KeyValuePair<int, int> repaired in _Repairing)
			{
				replies.Add(AddTroops(repaired.Key, repaired.Value));
			}
			_Repairing.Clear();
			replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = 0 }));
			return true;
		}

		/// <summary>
		/// A carrier under repair by time has the time left (as its screens count it down); one whose repair is due
		/// is whole and stands by in its formation again.
		/// </summary>
		void EndCures(List<KeyValuePair<int, object>> replies)
		{
			int due;
			foreach (S2CAirCraftCarrier cv in _Carriers.Values)
			{
				if (cv.state == (int)CVState.CS_RECOVERING && _CureEnds.TryGetValue(cv.produceId, out due))
				{
					cv.needTime = System.Math.Max(0, due - Now());
				}
				if (cv.state == (int)CVState.CS_RECOVERING && _CureEnds.TryGetValue(cv.produceId, out due) && due <= Now())
				{
					cv.needTime = 0;
					cv.currentHp = cv.maxHp;
					cv.state = CVMgr.STATE_WAIT;
					Lead(cv, cv.formationId);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, cv));
				}
			}
		}

		/// <summary>The gold upgrade offer opens once, at the role's first second here (its first tick or request).</summary>
		void OpenUpgradeOffer()
		{
			if (_UpgradeOfferEnd == 0)
			{
				_UpgradeOfferEnd = Now() + UPGRADE_OFFER_HOURS * 3600;
			}
		}

		static long Need(ExlRow row, int column)
		{
			return long.Parse(row.GetRowField(column).ToString());
		}

		/// <summary>
		/// A forging's cost (its EquipmentMake row): the uranium (NeedSilver), or at once the gold
		/// of its time with the lacking uranium bought with gold, as the forge shows.
		/// </summary>
		bool PayForging(PBRoleInfo role, ExlRow recipe, bool now, List<KeyValuePair<int, object>> replies)
		{
			int gold = now ? ExlField_ItemInstantCost.GetCostGoldByTime((int)recipe.GetRowField(ExlField_EquipMentMaking.OriginalTime)) : 0;
			return PayResources(role, 0, 0, Need(recipe, ExlField_EquipMentMaking.NeedSilver), now, gold, replies);
		}

		/// <summary>A carrier equipment upgrade's resource (1 gold, 2 uranium, 3 electricity, 4 oil) and amount.</summary>
		bool PayEquipResource(PBRoleInfo role, int resource, int amount, List<KeyValuePair<int, object>> replies)
		{
			return resource == 1 ? PayGold(role, amount, replies) : PayResources(role, resource == 4 ? amount : 0, resource == 3 ? amount : 0, resource == 2 ? amount : 0, false, 0, replies);
		}

		/// <summary>
		/// Takes oil, electricity and uranium and the gold given; with buy, what the role lacks of a
		/// resource is bought with gold (ItemInstantCost) instead, else a lack refuses with its code.
		/// Each change is told (S2CStoneUpdate oil, S2CWoodUpdate electricity, S2CSilverUpdate
		/// uranium, S2CGoldUpdate).
		/// </summary>
		bool PayResources(PBRoleInfo role, long oil, long electric, long uranium, bool buy, int gold, List<KeyValuePair<int, object>> replies)
		{
			if (role == null)
			{
				return false;
			}
			long[] needs = { oil, electric, uranium };
			long[] held = { role.oil, role.electric, role.uranium };
			CostTypes[] kinds = { CostTypes.STONE, CostTypes.WOOD, CostTypes.SILVER };
			long[] costs = { OIL, oil, ELECTRIC, electric, URANIUM, uranium };
			for (int i = 0; buy && i < 3; i++)
			{
				costs[2 * i + 1] = System.Math.Min(System.Math.Max(needs[i], 0), held[i]);
				gold += ExlField_ItemInstantCost.GetCostGold(kinds[i], needs[i] - costs[2 * i + 1]);
			}
			if (gold > 0 && !PayGold(role, gold, replies))
			{
				return false;
			}
			return TakeResources(role, costs, replies);
		}

		/// <summary>
		/// The formation's auto-fill: each warship grid (FIRST_SHIP_GRID..) is filled up to the command of
		/// the formation's carrier (its CVData command at its level and CVQualityNew's, as the
		/// formation screen counts it) from the barracks: a grid keeps its warship kind, an empty one
		/// takes the kind of the highest rank the barracks hold most of. No carrier, nothing changes.
		/// </summary>
		void AutoFill(int formationId, List<KeyValuePair<int, object>> replies)
		{
			S2CWarShipFormation formation;
			S2CAirCraftCarrier carrier;
			if (!_Formations.TryGetValue(formationId, out formation) || !_Carriers.TryGetValue(formation.airCraft, out carrier))
			{
				return;
			}
			int command = (ExlField_CVData.GetCommandRealValue(carrier.infoId, carrier.level) + ExlField_CVQualityNew.GetQualityAttriValue(carrier.infoId, carrier.colorQuality, 11, 0)) * (10000 + ExlField_CVQualityNew.GetQualityAttriValue(carrier.infoId, carrier.colorQuality, 11, 1)) / 10000;
			Dictionary<int, int> barracks = new Dictionary<int, int>(_Troops);
			C2SWarshipArrange arrange = new C2SWarshipArrange { id = formationId };
			foreach (S2CGridWarShip grid in formation.ship)
			{
				if (grid.gridId < FIRST_SHIP_GRID || grid.num >= command)
				{
					continue;
				}
				int kind = grid.warShipId;
				if (grid.num == 0)
				{
					kind = 0;
					foreach (KeyValuePair<int, int> t in barracks)
					{
						if (t.Value > 0 && (kind == 0 || Rank(t.Key) > Rank(kind) || Rank(t.Key) == Rank(kind) && t.Value > barracks[kind]))
						{
							kind = t.Key;
						}
					}
				}
				int add = kind == 0 ? 0 : System.Math.Min(command - grid.num, CountOf(barracks, kind));
				if (add > 0)
				{
					barracks[kind] -= add;
					arrange.warshipId.Add(new C2SFormationWarshipArrange { gridId = grid.gridId, warshipId = kind, num = grid.num + add });
				}
			}
			if (arrange.warshipId.Count > 0)
			{
				Arrange(arrange, replies);
			}
		}

		static int Rank(int shipId)
		{
			ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
			return row == null ? 0 : (int)row.GetRowField(ExlField_Ship.ShipRank);
		}

		/// <summary>The fleet's time queues under way (research, forging, warships' unlocks, builds and upgrades, the dock's healing), as the enter-game answer hands them over.</summary>
		public List<PBQueueTimeInfo> QueueTimes()
		{
			lock (_Lock)
			{
				List<PBQueueTimeInfo> queues = new List<PBQueueTimeInfo>(_ResearchQueues);
				queues.AddRange(_Queues);
				return queues;
			}
		}

		/// <summary>
		/// The science queue's slot (its args[2]) free for a timed research, as the research window
		/// (StrengthenOneSkill.GetQueueTime) reads them: 1, else 2 while the research permit
		/// (RESEARCH_PERMIT_DATA) runs, else 0 (none: the window turns its button off).
		/// </summary>
		private int ResearchSlot(PBRoleInfo role)
		{
			return FreeSlot(slot => _ResearchQueues.Exists(q => q.args.values[2] == slot), role, RESEARCH_PERMIT_DATA);
		}

		/// <summary>Whether the plane is on a carrier's runway grid (the client lists it there, not in the hangar).</summary>
		bool OnRunway(int produceId)
		{
			foreach (S2CAirCraftCarrier carrier in _Carriers.Values)
			{
				if (carrier.battlePlane.Exists(g => g.info != null && g.info.produce_id == produceId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>A plane off the runways back into the client's hangar.</summary>
		KeyValuePair<int, object> Hangar(PBPlaneInfo plane)
		{
			return Reply(S2C_ActionEnumEnum.S2CAirItemAdd, new PBItem { item_id = plane.produce_id, num = 1, plane = plane });
		}

		/// <summary>The plane (none: nothing) off every carrier's runway grid it is on; the client is told each grid emptied and the carrier.</summary>
		void OffRunways(PBPlaneInfo plane, List<KeyValuePair<int, object>> replies)
		{
			foreach (S2CAirCraftCarrier other in _Carriers.Values)
			{
				foreach (PBIntPlaneInfo grid in other.battlePlane.FindAll(g => plane != null && g.info != null && g.info.produce_id == plane.produce_id))
				{
					other.battlePlane.Remove(grid);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CCVPlaneUpdate, new S2CBattlePlaneArrange { airCraftCarrierId = other.produceId, info = new PBIntPlaneInfo { gridId = grid.gridId } }));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, other));
				}
			}
		}

		/// <summary>The AirPlaneMake row of a plane's making in the forging queue (its args[0] AIRPLAY_PART, [1] the chip), or null.</summary>
		private static ExlRow PlaneMaking(PBQueueTimeInfo queue)
		{
			return queue.type == (int)QueueTimeType.QUEUE_FORGING && queue.args.values[0] == ((int)AirPlayerState.AIRPLAY_PART).ToString()
				? ExlDataMgr.AirPlaneMake.GetRowById(int.Parse(queue.args.values[1])) : null;
		}

		/// <summary>A queue of the type, from now for the seconds given, into the list.</summary>
		KeyValuePair<int, object> StartQueue(List<PBQueueTimeInfo> queues, int type, int seconds, params string[] args)
		{
			PBQueueTimeInfo queue = new PBQueueTimeInfo { type = type, index = ++_NextQueueIndex, beginTime = Now(), args = new PBStrings() };
			queue.endTime = queue.beginTime + seconds;
			queue.finalTime = queue.endTime;
			queue.args.values.AddRange(args);
			queues.Add(queue);
			return Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue);
		}

		/// <summary>A forged piece, quality 1, level 1, into the equipment list.</summary>
		KeyValuePair<int, object> Made(int equipId)
		{
			PBItem made = new PBItem { item_id = _Equipment.items.Count + 1, num = 1, equip = new PBEquipInfo { equip_id = equipId, quality = 1, level = 1 } };
			_Equipment.items.Add(made);
			return Reply(S2C_ActionEnumEnum.S2CEquipAdd, made);
		}

		/// <summary>Sent after entering the game: the claims of the carrier list's kinds (S2CCVReveice each), the equipment skills still cooling down.</summary>
		public List<KeyValuePair<int, object>> Entered()
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				foreach (KeyValuePair<int, int> received in _Received)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CCVReveice, new PBIntKeyValue { key = received.Key, value = received.Value }));
				}
				foreach (PBRoleAircraftCVEquipSkill cooling in _SkillCds.FindAll(c => c.cdEnd > Now()))
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPBRoleAircraftCVEquipSkill, cooling));
				}
			}
			return replies;
		}

		/// <summary>An item that a carrier kind is traded for (a CVData row's PieceID): it lies in the carrier pieces' bag (CVMgr.BAG_CV_PIECE).</summary>
		public static bool IsCarrierPiece(int item)
		{
			for (int i = 0; item > 0 && i < ExlDataMgr.CVData.GetRowCount(); i++)
			{
				if ((int)ExlDataMgr.CVData.GetRowByIndex(i).GetRowField(ExlField_CVData.CVPieceID) == item)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>What the carrier's skills (CVSkillType rows of the bonus, at their levels' CVSkillValue) add to a bonus, as the client sums them (CVMgr.GetCVSkillAdd).</summary>
		static int SkillBonus(S2CAirCraftCarrier cv, int bonusId)
		{
			int add = 0;
			foreach (PBIntKeyValue skill in cv.skill)
			{
				ExlRow row = ExlDataMgr.CVSkillType.GetRowById(skill.key);
				string[] values = row == null || (int)row.GetRowField(ExlField_CVSkillType.BonusId) != bonusId ? new string[0] : row.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
				if (skill.value >= 1 && values.Length >= skill.value)
				{
					add += ExlField_CVSkillValue.GetBonusNumById(int.Parse(values[skill.value - 1]));
				}
			}
			return add;
		}

		S2CAirCraftCarrier NewCarrier(int infoId)
		{
			int produceId = ++_LastCarrier;
			S2CAirCraftCarrier cv = Whole(new S2CAirCraftCarrier { produceId = produceId, infoId = infoId, level = 1, colorQuality = 1, skillPoint = SKILL_POINTS_PER_LEVEL });
			_Carriers[produceId] = cv;
			return cv;
		}

		/// <summary>
		/// The carrier leads the formation (0: none); one not under repair or sunk stands by in it
		/// (CVMgr.STATE_OUT), or waits (STATE_WAIT) when it leads none, as the formation screen reads
		/// the states (DockFormationInfo.AddAC).
		/// </summary>
		static void Lead(S2CAirCraftCarrier cv, int formationId)
		{
			cv.formationId = formationId;
			if (cv.state == CVMgr.STATE_WAIT || cv.state == CVMgr.STATE_OUT)
			{
				cv.state = formationId == 0 ? CVMgr.STATE_WAIT : CVMgr.STATE_OUT;
			}
		}

		/// <summary>
		/// The carrier at its full hp, as the client counts it (CVMgr.GetCVHpByCvId: its CVData hp at its
		/// level, its quality's and its skills' hp, and its equipment's).
		/// </summary>
		S2CAirCraftCarrier Whole(S2CAirCraftCarrier cv)
		{
			int qualityHp, qualityRatio, skillHp, skillRatio, equipHp = 0, equipRatio = 0;
			ExlField_CVQualityNew.GetCVQualityHpByCvId(cv.infoId, cv.colorQuality, out qualityHp, out qualityRatio);
			ExlField_CVSkillType.GetCVSkillHpByCvId(cv.skill, out skillHp, out skillRatio);
			foreach (PBRoleAircraftCVEquip equip in _OnCarriers.FindAll(e => e.produceId == cv.produceId))
			{
				equipHp += ExlField_CVEquipment.GetBoostAddHP(equip.itemId);
				equipRatio += ExlField_CVEquipment.GetBoostAddOnHP(equip.itemId);
			}
			cv.maxHp = System.Math.Max(1, (int)((long)(ExlField_CVData.GetHpRealValue(cv.infoId, cv.level) + qualityHp + skillHp + equipHp) * (10000 + qualityRatio + skillRatio + equipRatio) / 10000));
			cv.currentHp = cv.maxHp;
			return cv;
		}

		/// <summary>
		/// A fight of the formation the carrier leads (the world part's): the carrier loses the share of
		/// its hp that its formation lost (hp before, hp left) and is under repair for the time its
		/// screens show (the hp it lacks over GameConfig 73's Arg1 hp a second); told to the client.
		/// </summary>
		public List<KeyValuePair<int, object>> Hurt(int produceId, int hp, int left)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				S2CAirCraftCarrier cv;
				int perSecond;
				if (hp <= 0 || left >= hp || !_Carriers.TryGetValue(produceId, out cv) || !int.TryParse(ExlField_GameConfig.GetArg1(CONFIG_CV_CURE_GOLD), out perSecond))
				{
					return replies;
				}
				cv.currentHp -= (int)((long)cv.currentHp * (hp - System.Math.Max(left, 0)) / hp);
				cv.state = (int)CVState.CS_RECOVERING;
				cv.needTime = (cv.maxHp - cv.currentHp) / System.Math.Max(perSecond, 1);
				_CureEnds[cv.produceId] = Now() + cv.needTime;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CCVStateUpdate, new S2CAirCraftCarrierState { produceId = cv.produceId, state = cv.state, currentHp = cv.currentHp, needTime = cv.needTime }));
			}
			return replies;
		}

		/// <summary>
		/// A fight's ships sunk of the role's share (ship id, count; the world part's): they leave the formation that
		/// fought, taken from its grids of their kind in order (the formation screen's counts drop, FormationUpdate), or,
		/// for a formation id that is none (a rally's join, a reinforcement, whose ships are out of the barracks while away),
		/// all of them; either way they go to the wounded warships that the dock repairs (S2CWound).
		/// </summary>
		public List<KeyValuePair<int, object>> Sunk(int formationId, List<PBIntKeyValue> lost)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				S2CWarShipFormation formation;
				_Formations.TryGetValue(formationId, out formation);
				int wounded = 0;
				foreach (PBIntKeyValue sunk in lost)
				{
					int left = sunk.value;
					if (formation != null)
					{
						foreach (S2CGridWarShip grid in formation.ship.FindAll(g => g.warShipId == sunk.key))
						{
							int taken = System.Math.Min(left, grid.num);
							grid.num -= taken;
							left -= taken;
						}
					}
					else
					{
						left = 0;
					}
					if (sunk.value - left > 0)
					{
						_Wounded[sunk.key] = CountOf(_Wounded, sunk.key) + sunk.value - left;
						wounded += sunk.value - left;
					}
				}
				if (formation != null && wounded > 0)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.FormationUpdate, formation));
				}
				if (wounded > 0)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CWound, TroopList(_Wounded)));
				}
			}
			return replies;
		}

		/// <summary>
		/// A refit's items (item id, count): the WorkContent tier (1..4) of a content of the type (1
		/// carriers, 2 planes) whose Class_n is the kind, its ConsumeID_n and ConsumeNumber_n; null
		/// when no tier with an item gives the kind.
		/// </summary>
		static int[] RefitItems(int type, int infoId)
		{
			int[][] tiers =
			{
				new int[] { ExlField_WorkContent.Class_1, ExlField_WorkContent.ConsumeID_1, ExlField_WorkContent.ConsumeNumber_1 },
				new int[] { ExlField_WorkContent.Class_2, ExlField_WorkContent.ConsumeID_2, ExlField_WorkContent.ConsumeNumber_2 },
				new int[] { ExlField_WorkContent.Class_3, ExlField_WorkContent.ConsumeID_3, ExlField_WorkContent.ConsumeNumber_3 },
				new int[] { ExlField_WorkContent.Class_4, ExlField_WorkContent.ConsumeID_4, ExlField_WorkContent.ConsumeNumber_4 },
			};
			for (int i = 0; infoId > 0 && ExlDataMgr.WorkContent != null && i < ExlDataMgr.WorkContent.GetRowCount(); i++)
			{
				ExlRow content = ExlDataMgr.WorkContent.GetRowByIndex(i);
				foreach (int[] tier in (int)content.GetRowField(ExlField_WorkContent.ContentType) == type ? tiers : new int[0][])
				{
					// a tier with no item (the kind refitted from) is not refitted to
					if ((int)content.GetRowField(tier[0]) == infoId && (int)content.GetRowField(tier[1]) > 0)
					{
						return new int[] { (int)content.GetRowField(tier[1]), (int)content.GetRowField(tier[2]) };
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The quality of a plane refit to the kind (PlaneTypeID): the best of the role's planes of the
		/// tier's prerequisite kind (PreNeed_n), as the refit screen takes it (EvolutionMgr
		/// .GetTrggerAirQuailty), else 1.
		/// </summary>
		int RefitQuality(int typeId)
		{
			int quality = 1;
			int[][] tiers = { new int[] { ExlField_WorkContent.Class_1, ExlField_WorkContent.PreNeed_1 }, new int[] { ExlField_WorkContent.Class_2, ExlField_WorkContent.PreNeed_2 }, new int[] { ExlField_WorkContent.Class_3, ExlField_WorkContent.PreNeed_3 }, new int[] { ExlField_WorkContent.Class_4, ExlField_WorkContent.PreNeed_4 } };
			for (int i = 0; i < ExlDataMgr.WorkContent.GetRowCount(); i++)
			{
				ExlRow content = ExlDataMgr.WorkContent.GetRowByIndex(i);
				foreach (int[] tier in (int)content.GetRowField(ExlField_WorkContent.ContentType) == 2 ? tiers : new int[0][])
				{
					foreach (PBPlaneInfo plane in _Planes.Values)
					{
						ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane.plane_id);
						if ((int)content.GetRowField(tier[0]) == typeId && row != null && (int)row.GetRowField(ExlField_AirPlane.PlaneTypeID) == (int)content.GetRowField(tier[1]))
						{
							quality = System.Math.Max(quality, (int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
						}
					}
				}
			}
			return quality;
		}

		/// <summary>A COMMON boost of the role (Boosts), 0 when none is joined.</summary>
		int Boost(int id)
		{
			int value = 0;
			foreach (S2CBoosts group in Boosts == null ? new List<S2CBoosts>() : Boosts())
			{
				foreach (PBBoostsCount boost in group.boosts_count)
				{
					value += boost.id == id ? boost.count : 0;
				}
			}
			return value;
		}

		/// <summary>Warships given by another part (a GM command: GmCommands.ShipsGiven), told to the client.</summary>
		public List<KeyValuePair<int, object>> AddShips(int shipId, int count)
		{
			lock (_Lock)
			{
				return new List<KeyValuePair<int, object>> { AddTroops(shipId, count) };
			}
		}

		/// <summary>A carrier of this kind (CVData id) given by another part (a GM command: GmCommands.CarrierGiven), told to the client.</summary>
		public List<KeyValuePair<int, object>> AddCarrier(int infoId)
		{
			lock (_Lock)
			{
				return new List<KeyValuePair<int, object>> { Reply(S2C_ActionEnumEnum.S2CCVInfoAdd, NewCarrier(infoId)) };
			}
		}

		KeyValuePair<int, object> AddTroops(int shipId, int add)
		{
			_Troops[shipId] = CountOf(_Troops, shipId) + add;
			return Reply(S2C_ActionEnumEnum.S2CBarrackTroopUpdate, new S2CTroopInfo { id = shipId, count = _Troops[shipId] });
		}

		/// <summary>A plane make's items (item id, count): the chip given (0: none) and the AirPlaneMake row's materials (Need_Material, Material_Num).</summary>
		static int[] ChipItems(ExlRow chip, int chipId)
		{
			string[] materials = chip.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString().Split(',');
			string[] counts = chip.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString().Split(',');
			List<int> items = new List<int> { chipId, 1 };
			for (int i = 0; i < materials.Length && i < counts.Length; i++)
			{
				items.Add(int.Parse(materials[i]));
				items.Add(int.Parse(counts[i]));
			}
			return items.ToArray();
		}

		/// <summary>Item id, count pairs of the '|'-separated materials and counts of an equipment upgrade ("0": none).</summary>
		static int[] Materials(string ids, string counts)
		{
			string[] id = ids.Split('|'), count = counts.Split('|');
			int[] items = new int[id.Length * 2];
			for (int i = 0; i < id.Length && i < count.Length; i++)
			{
				items[2 * i] = int.Parse(id[i]);
				items[2 * i + 1] = int.Parse(count[i]);
			}
			return items;
		}

		/// <summary>A submarine made: the buffs of its Sub row's BuffGroup, each at its BuffData row's value (Arg), chance (Pro) and rounds (Time).</summary>
		static PBSubmarine WithBuffs(PBSubmarine sub)
		{
			ExlRow subRow = ExlDataMgr.Sub.GetRowById(sub.dataId);
			foreach (string id in subRow == null ? new string[0] : subRow.GetRowField(ExlField_Sub.BuffGroup).ToString().Split('|'))
			{
				ExlRow buff = ExlDataMgr.BuffData.GetRowById(int.Parse(id));
				if (buff != null)
				{
					sub.buffDatas.Add(new PBRanDataBuff { dataId = int.Parse(id), value = (int)buff.GetRowField(ExlField_BuffData.AttributeValue), probability = (int)buff.GetRowField(ExlField_BuffData.BuffPro), times = (int)buff.GetRowField(ExlField_BuffData.RroundCount) });
				}
			}
			return sub;
		}

		/// <summary>The smelt's items (GameConfig 223's item, the Sub row's Buff_price of each buff id sent, by its place in BuffGroup).</summary>
		static int[] SmeltCost(PBSubmarine sub, List<int> buffIds)
		{
			ExlRow subRow = ExlDataMgr.Sub.GetRowById(sub.dataId);
			int item, count = 0;
			int.TryParse(ExlField_GameConfig.GetArg1(CONFIG_SMELT_ITEM), out item);
			if (subRow != null)
			{
				List<string> group = new List<string>(subRow.GetRowField(ExlField_Sub.BuffGroup).ToString().Split('|'));
				string[] prices = subRow.GetRowField(ExlField_Sub.Buff_price).ToString().Split('|');
				foreach (int id in buffIds)
				{
					int place = group.IndexOf(id.ToString()), price;
					if (place >= 0 && place < prices.Length && int.TryParse(prices[place], out price))
					{
						count += price;
					}
				}
			}
			return new int[] { item, count };
		}

		static int CountOf(Dictionary<int, int> counts, int id)
		{
			int count;
			counts.TryGetValue(id, out count);
			return count;
		}

		void TakeOff(int produceId, int pos, List<KeyValuePair<int, object>> replies)
		{
			PBRoleAircraftCVEquip old = _OnCarriers.Find(e => e.produceId == produceId && e.pos == pos);
			if (old != null)
			{
				_OnCarriers.Remove(old);
				replies.Add(BagChange(old.itemId, 1));
				replies.Add(Reply(S2C_ActionEnumEnum.S2CPBRoleAircraftCVEquip_OFF, old));
			}
		}

		KeyValuePair<int, object> BagChange(int itemId, int add)
		{
			int num;
			_Bag.TryGetValue(itemId, out num);
			_Bag[itemId] = num + add;
			return Reply(S2C_ActionEnumEnum.S2CPBRoleItemCVEquip, new PBRoleItemCVEquip { itemId = itemId, num = num + add });
		}

		// The cancel of the fleet's time queues (C2S_TIME_QUEUE_DELETE, which StandInServer hands here before the city's).

		/// <summary>
		/// C2S_TIME_QUEUE_DELETE of the fleet's queues (the study list's delete button, QueueTimeStudyList; the stop
		/// buttons of the queue bars, QueueTimeBuildList, CommQueueTime, QueueTimeBottomUI); null for the others (the
		/// city's). The queue goes (S2CQueueTimeDelete) and what its start took comes back as its row says: a
		/// research's and a warship unlock's resources (Skill, Unlock: NeedOil, NeedEnergy, NeedUranium), an
		/// equipment forging's uranium (EquipmentMake NeedSilver), a plane's materials (its AirPlaneMake
		/// row's, as ChipItems takes them) with its chip and uranium (NeedUranium) or the chip's gold price, as it
		/// was paid, a repair's warships to the wounded with their resources (the Ship rows'
		/// Heal resources less the repair boost, as C2S_CURE takes them), a warships' build's or upgrade's
		/// resources (as PayShips takes them) with an upgrade's warships.
		/// </summary>
		public List<KeyValuePair<int, object>> Cancel(byte[] body, PBRoleInfo role)
		{
			PBQueueTimeInfo asked = Read<PBQueueTimeInfo>(body);
			int type = asked.type;
			if (type != (int)QueueTimeType.QUEUE_SCIENCE && type != (int)QueueTimeType.QUEUE_FORGING && type != (int)QueueTimeType.QUEUE_HEALING && System.Array.IndexOf(UNLOCK_QUEUES, type) < 0)
			{
				return null;
			}
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				List<PBQueueTimeInfo> queues = type == (int)QueueTimeType.QUEUE_SCIENCE ? _ResearchQueues : _Queues;
				PBQueueTimeInfo queue = queues.Find(q => q.type == type && q.index == asked.index);
				if (queue == null)
				{
					return replies;
				}
				queues.Remove(queue);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue));
				// oil, electricity, uranium
				long[] back = new long[3];
				ExlRow row = null;
				if (type == (int)QueueTimeType.QUEUE_SCIENCE)
				{
					row = ExlField_Skill.GetSkillRowByTypeAndLevel(int.Parse(queue.args.values[0]), int.Parse(queue.args.values[1]));
					back = row == null ? back : new long[] { Need(row, ExlField_Skill.NeedOil), Need(row, ExlField_Skill.NeedEnergy), Need(row, ExlField_Skill.NeedUranium) };
				}
				else if (type == (int)QueueTimeType.QUEUE_HEALING)
				{
					int off = Boost(BOOST_REPAIR_COST);
					foreach (KeyValuePair<int, int> repairing in _Repairing)
					{
						_Wounded[repairing.Key] = CountOf(_Wounded, repairing.Key) + repairing.Value;
						row = ExlDataMgr.Ship.GetRowById(repairing.Key);
						for (int i = 0; row != null && i < back.Length; i++)
						{
							back[i] += Need(row, new int[] { ExlField_Ship.HealOil, ExlField_Ship.HealEnergy, ExlField_Ship.HealUranium }[i]) * repairing.Value * (10000 - off) / 10000;
						}
					}
					_Repairing.Clear();
					replies.Add(Reply(S2C_ActionEnumEnum.S2CWound, Wounded()));
					replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = 0 }));
				}
				else if ((row = PlaneMaking(queue)) != null)
				{
					// paid as its args[3] says: the chip and its uranium, or (1) the chip's gold price
					bool goldPaid = queue.args.values.Count > 3 && queue.args.values[3] == "1";
					int[] items = ChipItems(row, goldPaid ? 0 : int.Parse(queue.args.values[1]));
					GiveItems(AddItems, items, items.Length, replies);
					ExlRow chipItem = ExlDataMgr.Item.GetRowById(int.Parse(queue.args.values[1]));
					if (!goldPaid)
					{
						back[2] = System.Math.Max(0, Need(row, ExlField_AirPlaneMake.NeedUranium));
					}
					else if (chipItem != null && role != null)
					{
						role.gold += (int)chipItem.GetRowField(ExlField_Item.Cost);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
					}
				}
				else if (type == (int)QueueTimeType.QUEUE_FORGING)
				{
					row = ExlDataMgr.EquipmentMake.GetRowById(int.Parse(queue.args.values[0]));
					back[2] = row == null ? 0 : Need(row, ExlField_EquipMentMaking.NeedSilver);
				}
				else if (queue.args.values[0] != ((int)UnlockType.UNLOCK_BUILDINGGRID).ToString())
				{
					// a build's or an upgrade's resources (PayShips'), an upgrade's ships back to the barracks
					row = ExlDataMgr.Ship.GetRowById(QueuedShip(queue));
					ExlRow from = queue.args.values.Count > 3 ? ExlDataMgr.Ship.GetRowById(int.Parse(queue.args.values[1])) : null;
					back = row == null ? back : ShipNeeds(row, from, int.Parse(queue.args.values[2]));
					if (from != null)
					{
						replies.Add(AddTroops(int.Parse(queue.args.values[1]), int.Parse(queue.args.values[2])));
					}
				}
				else
				{
					row = ExlDataMgr.Unlock.GetRowById(int.Parse(queue.args.values[1]));
					back = row == null ? back : new long[] { Need(row, ExlField_Unlock.NeedOil), Need(row, ExlField_Unlock.NeedEnergy), Need(row, ExlField_Unlock.NeedUranium) };
				}
				int[] resources = { OIL, ELECTRIC, URANIUM };
				for (int i = 0; role != null && i < resources.Length; i++)
				{
					if (back[i] > 0)
					{
						ChangeResource(role, resources[i], back[i], replies);
					}
				}
			}
			return replies;
		}
	}
}
