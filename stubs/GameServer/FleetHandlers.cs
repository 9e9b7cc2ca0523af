// Stands in for the game server's fleet part (not rebuilt): the warships of the role (built at
// once, no build queue), its carriers, the carrier equipment in the bag and on the carriers.
// Answer(request id, body) gives the replies (reply id, message) of one request, from the request
// and this state; StandInServer sends them to the client.
using System.Collections.Generic;
using System.IO;
using net_pb;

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

		public FleetHandlers()
		{
			_Carriers[FIRST_CV_PRODUCE_ID] = new S2CAirCraftCarrier { produceId = FIRST_CV_PRODUCE_ID, infoId = FIRST_CV_INFO_ID, level = 1, colorQuality = 1, skillPoint = SKILL_POINTS_PER_LEVEL };
			_Submarines[FIRST_SUB_PRODUCE_ID] = new PBSubmarine { produceId = FIRST_SUB_PRODUCE_ID, dataId = FIRST_SUB_DATA_ID };
			foreach (int[] equip in FIRST_EQUIPS)
			{
				_Bag[equip[0]] = equip[1];
			}
		}

		/// <summary>What the after-enter-game answer carries: the warships.</summary>
		public S2CTroop Troops()
		{
			S2CTroop troops = new S2CTroop();
			lock (_Lock)
			{
				foreach (KeyValuePair<int, int> t in _Troops)
				{
					troops.troops.Add(new S2CTroopInfo { id = t.Key, count = t.Value });
					troops.troopsNum += t.Value;
				}
			}
			return troops;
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
			PBIntMap research = new PBIntMap();
			lock (_Lock)
			{
				foreach (KeyValuePair<int, int> r in _Research)
				{
					research.entry.Add(new PBIntKeyValue { key = r.Key, value = r.Value });
				}
			}
			return research;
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
							int had;
							_Troops.TryGetValue(build.id, out had);
							_Troops[build.id] = had + build.count;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CBarrackTroopUpdate, new S2CTroopInfo { id = build.id, count = had + build.count }));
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
						// the last carrier is kept
						if (_Carriers.TryGetValue(decompose.produceId, out cv) && _Carriers.Count > 1)
						{
							for (int pos = 1; pos <= 6; pos++)
							{
								TakeOff(cv.produceId, pos, replies);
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
						// the timed research (keys 0 and 3, a science queue) is not stood in for
						PBIntKeyValue research = Read<PBIntKeyValue>(body);
						if (research.key == RESEARCH_WITH_GOLD)
						{
							int level;
							_Research.TryGetValue(research.value, out level);
							_Research[research.value] = level + 1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdate, new PBIntKeyValue { key = research.value, value = level + 1 }));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAcademySkillUpdateOk, null));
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
				}
			}
			return replies;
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

		private static KeyValuePair<int, object> Reply(int id, object message)
		{
			return new KeyValuePair<int, object>(id, message);
		}

		private static T Read<T>(byte[] body)
		{
			return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
		}
	}
}
