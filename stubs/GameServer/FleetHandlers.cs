// Stands in for the game server's fleet part (not rebuilt): the warships of the role (built at
// once, no build queue), its formations, its wounded warships and their repair, its carriers and
// their skins, its planes, the forged equipment and the forging queue, the carrier equipment in the
// bag and on the carriers, the research levels and queues, the unlocks and their queues.
// Answer(request id, body) gives the replies (reply id, message) of one request, from the request
// and this state (Queue those of the time queues it holds); StandInServer sends them to the client.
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
		/// plane gives: plane material (bag 4) per level of the plane.</summary>
		public const int FIRST_PLANE_PRODUCE_ID = 1;
		public const int FIRST_PLANE_ID = 101;
		public const int PLANE_DECOMPOSE_DROP_ITEM = 401;
		/// <summary>The formations a new role has (ids 1..FORMATIONS), each of FORMATION_GRIDS grids.</summary>
		public const int FORMATIONS = 2;
		public const int FORMATION_GRIDS = 9;
		/// <summary>Wounded warships a new role has (this stand-in fights no battles): ship id, count.</summary>
		public static readonly int[][] FIRST_WOUNDED = { new int[] { 1, 4 } };
		/// <summary>Seconds the dock's repair with resources takes per ship.</summary>
		public const int REPAIR_SECONDS_PER_SHIP = 1;
		/// <summary>Science queues that may run at once (a level takes the OriginalTime of its Skill row).</summary>
		public const int RESEARCH_QUEUES = 2;
		/// <summary>The queue of a warship's unlock, by its UnlockGroup (1 BB, 2 CC, 3 DD).</summary>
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
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_INFO,
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_BUY,
			C2S_ActionEnumEnum.C2S_SHIP_SKIN_USE,
			C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPLV,
			C2S_ActionEnumEnum.C2S_PLANE_DECOMPOSE,
			C2S_ActionEnumEnum.C2S_RESEARCH_UNLOCK,
			C2S_ActionEnumEnum.C2S_EQUIP_CONBINE,
			C2S_ActionEnumEnum.C2S_WORK_CONTENT_ITEM,
		};

		/// <summary>C2S_RESEARCH_SKILL_UP key: 1 finishes the research at once with gold.</summary>
		public const int RESEARCH_WITH_GOLD = 1;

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
		private int _RepairEnd;
		private readonly Dictionary<int, PBShipSkin> _Skins = new Dictionary<int, PBShipSkin>();
		private readonly List<PBQueueTimeInfo> _ResearchQueues = new List<PBQueueTimeInfo>();
		/// <summary>The forging queue and the warships' unlock queues, one of each type.</summary>
		private readonly List<PBQueueTimeInfo> _Queues = new List<PBQueueTimeInfo>();
		private int _NextQueueIndex;
		private readonly Dictionary<int, PBPlaneInfo> _Planes = new Dictionary<int, PBPlaneInfo>();
		private readonly Dictionary<int, int> _PlaneMaterials = new Dictionary<int, int>();
		private readonly PBInts _Unlocked = new PBInts();
		private readonly PBAllBags _Equipment = new PBAllBags { type = 2 };
		private int _LastCarrier = FIRST_CV_PRODUCE_ID;
		private int _LastPlane = FIRST_PLANE_PRODUCE_ID;

		public FleetHandlers()
		{
			_Carriers[FIRST_CV_PRODUCE_ID] = new S2CAirCraftCarrier { produceId = FIRST_CV_PRODUCE_ID, infoId = FIRST_CV_INFO_ID, level = 1, colorQuality = 1, skillPoint = SKILL_POINTS_PER_LEVEL };
			_Submarines[FIRST_SUB_PRODUCE_ID] = new PBSubmarine { produceId = FIRST_SUB_PRODUCE_ID, dataId = FIRST_SUB_DATA_ID };
			foreach (int[] equip in FIRST_EQUIPS)
			{
				_Bag[equip[0]] = equip[1];
			}
			for (int id = 1; id <= FORMATIONS; id++)
			{
				S2CWarShipFormation formation = new S2CWarShipFormation { formationId = id };
				for (int grid = 1; grid <= FORMATION_GRIDS; grid++)
				{
					formation.ship.Add(new S2CGridWarShip { gridId = grid });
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

		/// <summary>What the after-enter-game answer carries in its bags: the planes (bag 5).</summary>
		public PBAllBags Planes()
		{
			PBAllBags planes = new PBAllBags { type = BackBagMgr.UPDATE_BAG_TYPE_AIR };
			lock (_Lock)
			{
				foreach (PBPlaneInfo plane in _Planes.Values)
				{
					planes.items.Add(new PBItem { item_id = plane.produce_id, num = 1, plane = plane });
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
		/// C2S_TIME_QUEUE_OVER and C2S_TIME_QUEUE_SPEED_UP of the fleet's queues (science, forging,
		/// warship unlocks); null for the others (the city's). Over ends a queue that is due; the
		/// speed-up goes by the city's queue rules: speed_type 1 takes the items' time (Arg1 of the Item
		/// table) off, 2 (free) ends the queue when no more than the free time of the VIPLimit table
		/// (VIP 0) is left.
		/// </summary>
		public List<KeyValuePair<int, object>> Queue(int request, byte[] body)
		{
			C2SSpeedUpTimeQueue speed = request == C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP ? Read<C2SSpeedUpTimeQueue>(body) : null;
			PBQueueTimeInfo over = speed == null ? Read<PBQueueTimeInfo>(body) : null;
			int type = speed == null ? over.type : speed.queue_type;
			int index = speed == null ? over.index : speed.queue_index;
			if (type != (int)QueueTimeType.QUEUE_SCIENCE && type != (int)QueueTimeType.QUEUE_FORGING && System.Array.IndexOf(UNLOCK_QUEUES, type) < 0)
			{
				return null;
			}
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				PBQueueTimeInfo queue = (type == (int)QueueTimeType.QUEUE_SCIENCE ? _ResearchQueues : _Queues).Find(q => q.type == type && q.index == index);
				int free = 0;
				if (queue != null && speed != null && speed.speed_type == 1)
				{
					queue.endTime -= ExlField_Item.GetItemTime(speed.item_id) * System.Math.Max(speed.item_num, 1);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
				}
				else if (speed != null)
				{
					free = speed.speed_type == 2 ? ExlField_VIPLimit.GetVIPLimit(0, VIPEnum.FREE_TIME) : -1;
				}
				if (queue == null || free < 0 || queue.endTime - Now() > free)
				{
					return replies;
				}
				if (type == (int)QueueTimeType.QUEUE_SCIENCE)
				{
					return EndResearch(queue);
				}
				_Queues.Remove(queue);
				replies.Clear();
				replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue));
				int id = int.Parse(queue.args.values[0]);
				if (type == (int)QueueTimeType.QUEUE_FORGING)
				{
					replies.Add(Made(id));
				}
				else if (!_Unlocked.ids.Contains(id))
				{
					_Unlocked.ids.Add(id);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademyUnlock, new PBInt { value = id }));
				}
				return replies;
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

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_TROOP_BUILD:
						C2STroop build = Read<C2STroop>(body);
						if (build.id > 0 && build.count > 0)
						{
							replies.Add(AddTroops(build.id, build.count));
						}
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
						if (research.key == RESEARCH_WITH_GOLD)
						{
							_Research[research.value] = level + 1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdate, new PBIntKeyValue { key = research.value, value = level + 1 }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdateOk, null));
						}
						// keys 0 and 3 (resources held or bought) start a science queue of the next level's Skill
						// row: args skill id, level it reaches, slot; one queue per skill, RESEARCH_QUEUES at most
						else if (ExlField_Skill.GetSkillRowByTypeAndLevel(research.value, level + 1) != null && _ResearchQueues.Count < RESEARCH_QUEUES && !_ResearchQueues.Exists(q => q.args.values[0] == research.value.ToString()))
						{
							replies.Add(StartQueue(_ResearchQueues, (int)QueueTimeType.QUEUE_SCIENCE, (int)ExlField_Skill.GetSkillRowByTypeAndLevel(research.value, level + 1).GetRowField(ExlField_Skill.OriginalTime), research.value.ToString(), (level + 1).ToString(), (_ResearchQueues.Count + 1).ToString()));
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
						if (_Carriers.TryGetValue(skillUp.key, out learner) && learner.skillPoint > 0)
						{
							PBIntKeyValue skill = learner.skill.Find(s => s.key == skillUp.value);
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
						PBInt reset = Read<PBInt>(body);
						S2CAirCraftCarrier resetCv;
						if (_Carriers.TryGetValue(reset.value, out resetCv))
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
						if (unlock.key == RESEARCH_WITH_GOLD && unlock.value > 0 && !_Unlocked.ids.Contains(unlock.value))
						{
							_Unlocked.ids.Add(unlock.value);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademyUnlock, new PBInt { value = unlock.value }));
						}
						else if (unlock.key != RESEARCH_WITH_GOLD && group >= 1 && group <= UNLOCK_QUEUES.Length && !_Unlocked.ids.Contains(unlock.value) && !_Queues.Exists(q => q.type == UNLOCK_QUEUES[group - 1]))
						{
							replies.Add(StartQueue(_Queues, UNLOCK_QUEUES[group - 1], (int)unlockRow.GetRowField(ExlField_Unlock.OriginalTime), unlock.value.ToString()));
						}
						break;
					case C2S_ActionEnumEnum.C2S_EQUIP_CONBINE:
						// the recipe is the EquipmentMake row of the piece's equip id (the forge has checked the
						// materials): make-now (value 1) gives the piece at once; value 0 starts the forging
						// queue of the row's OriginalTime (args: equip id, quality, name, level), one at a time
						PBIntKeyValue forge = Read<PBIntKeyValue>(body);
						ExlRow recipe = ExlDataMgr.EquipmentMake.GetRowById(forge.key);
						if (recipe != null && forge.value == 1)
						{
							replies.Add(Made(forge.key));
						}
						else if (recipe != null && forge.value == 0 && !_Queues.Exists(q => q.type == (int)QueueTimeType.QUEUE_FORGING))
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
							int materials = CountOf(_PlaneMaterials, PLANE_DECOMPOSE_DROP_ITEM) + plane.level;
							_PlaneMaterials[PLANE_DECOMPOSE_DROP_ITEM] = materials;
							taken.result = 1;
							taken.drop.Add(new S2CPlaneDecomPoseDrop { dropId = PLANE_DECOMPOSE_DROP_ITEM, dropNum = plane.level });
							replies.Add(Reply(S2C_ActionEnumEnum.S2CItemUpdate, new S2CItemUpdate { type = BackBagMgr.UPDATE_BAG_TYPE_MATERIAL, item_id = PLANE_DECOMPOSE_DROP_ITEM, num = materials }));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPlaneDecompose, taken));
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
								before.formationId = other == null ? 0 : other.formationId;
								replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, before));
							}
							if (other != null)
							{
								other.airCraft = before == null ? 0 : before.produceId;
								replies.Add(Reply(S2C_ActionEnumEnum.FormationUpdate, other));
							}
							if (flagship != null)
							{
								flagship.formationId = target.formationId;
								replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, flagship));
							}
							replies.Add(Reply(S2C_ActionEnumEnum.FormationUpdate, target));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CURE:
						// type 1 repairs at once with gold: the ships go back to the barracks; type 0 (with
						// resources) takes REPAIR_SECONDS_PER_SHIP a ship, one repair at a time
						C2SCure cure = Read<C2SCure>(body);
						if ((cure.type == 1 || _Repairing.Count == 0) && cure.wound.TrueForAll(w => w.count > 0 && CountOf(_Wounded, w.id) >= w.count))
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
									_RepairEnd += REPAIR_SECONDS_PER_SHIP * healed.count;
								}
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CWound, Wounded()));
							if (cure.type != 1)
							{
								_RepairEnd += Now();
								replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = _RepairEnd }));
							}
						}
						break;
					case C2S_ActionEnumEnum.C2S_CURE_OUT_TIME_END:
						// asked before the end, the end time is sent again
						if (_Repairing.Count > 0 && _RepairEnd <= Now())
						{
							foreach (KeyValuePair<int, int> repaired in _Repairing)
							{
								replies.Add(AddTroops(repaired.Key, repaired.Value));
							}
							_Repairing.Clear();
							_RepairEnd = 0;
						}
						replies.Add(Reply(S2C_ActionEnumEnum.WouldCutDownTime, new PBInt { value = _RepairEnd }));
						break;
					case C2S_ActionEnumEnum.C2S_COLOR_QUALITY_UP_AIRCRAFTCARRIER:
						PBInt qualityUp = Read<PBInt>(body);
						S2CAirCraftCarrier raised;
						if (_Carriers.TryGetValue(qualityUp.value, out raised))
						{
							raised.colorQuality++;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, raised));
						}
						break;
					case C2S_ActionEnumEnum.C2S_BUY_AIRCRAFTCARRIER:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoAdd, NewCarrier(Read<PBInt>(body).value)));
						break;
					case C2S_ActionEnumEnum.C2S_WORK_CONTENT_ITEM:
						// the refit with items (the refit screen has checked them) gives the carrier (type 1)
						// or plane (type 2) of the kind asked for
						C2SWorkContentItem refit = Read<C2SWorkContentItem>(body);
						if (refit.type == 1 && refit.infoId > 0)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVInfoUpdate, NewCarrier(refit.infoId)));
						}
						else if (refit.type == 2 && refit.infoId > 0)
						{
							replies.AddRange(AddPlane(refit.infoId));
						}
						break;
					case C2S_ActionEnumEnum.C2S_SHIP_SKIN_INFO:
						S2CShipSkinInfo skins = new S2CShipSkinInfo();
						skins.shipSkins.AddRange(_Skins.Values);
						replies.Add(Reply(S2C_ActionEnumEnum.s2cSkinInfo, skins));
						break;
					case C2S_ActionEnumEnum.C2S_SHIP_SKIN_BUY:
						C2SShipSkinBuy skinBuy = Read<C2SShipSkinBuy>(body);
						PBShipSkin skin;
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
						// one piece from the bag becomes the next level's piece
						C2SCVEquipItemUpLv upLv = Read<C2SCVEquipItemUpLv>(body);
						int pieces;
						if (upLv.nextId > 0 && _Bag.TryGetValue(upLv.itemId, out pieces) && pieces > 0)
						{
							replies.Add(BagChange(upLv.itemId, -1));
							replies.Add(BagChange(upLv.nextId, 1));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCVEquipUPLV, new PBRoleItemCVEquip { itemId = upLv.nextId, num = _Bag[upLv.nextId] }));
						}
						break;
				}
			}
			return replies;
		}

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
				slot.warShipId = grid.num > 0 ? grid.warshipId : 0;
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

		S2CAirCraftCarrier NewCarrier(int infoId)
		{
			int produceId = ++_LastCarrier;
			S2CAirCraftCarrier cv = new S2CAirCraftCarrier { produceId = produceId, infoId = infoId, level = 1, colorQuality = 1, skillPoint = SKILL_POINTS_PER_LEVEL };
			_Carriers[produceId] = cv;
			return cv;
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
	}
}
