// Stands in for the game server's city part (not rebuilt): the city of the role, its building
// queues, the buffs of used items, the tutorial steps done, and the GM commands. Answer(request id,
// body) gives the replies (reply id, message) of one request, from the request and this state;
// StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;

namespace GameServer
{
	public class CityUiHandlers
	{
		/// <summary>Seconds a building takes per level it goes to.</summary>
		public const int BUILD_SECONDS_PER_LEVEL = 60;

		/// <summary>Seconds one speed-up item takes off a queue.</summary>
		public const int ITEM_SPEED_UP_SECONDS = 300;

		/// <summary>Items whose use gives a buff: item id, boost id, seconds, value.</summary>
		public static readonly int[][] BUFF_ITEMS =
		{
			new int[] { 201, (int)BoostsEnum.OTHER_UNABLEIN, 8 * 3600, 1 },
			new int[] { 202, (int)BoostsEnum.ECONOMICS_OIL_OUTPUT, 24 * 3600, 2500 },
		};

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_BUILD,
			C2S_ActionEnumEnum.C2S_UPGRADE,
			C2S_ActionEnumEnum.C2S_DESTROY,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER,
			C2S_ActionEnumEnum.C2S_ITEM_USE,
			C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE,
			C2S_ActionEnumEnum.C2S_GM_COMMAND,
		};

		private readonly object _Lock = new object();
		private readonly Dictionary<int, S2CBuildingInfo> _Lands = new Dictionary<int, S2CBuildingInfo>();
		private readonly List<PBQueueTimeInfo> _Queues = new List<PBQueueTimeInfo>();
		private readonly Dictionary<int, int> _Guides = new Dictionary<int, int>();
		private int _NextQueueIndex = 0;

		/// <summary>
		/// The city of a new role: the carrier base (land 1) and empty lands 2 to 10.
		/// </summary>
		public CityUiHandlers()
		{
			_Lands[1] = new S2CBuildingInfo { id = 1, type = (int)BuildingType.CVBase, level = 1, state = (int)EBuildingState.ENORMAL, unlock = 1 };
			for (int land = 2; land <= 10; land++)
			{
				_Lands[land] = new S2CBuildingInfo { id = land, is_empty = true, unlock = 1 };
			}
		}

		/// <summary>What the enter-game answers carry: the city, its queues, the guide steps done.</summary>
		public S2CMainCityInfo City()
		{
			S2CMainCityInfo city = new S2CMainCityInfo();
			lock (_Lock)
			{
				foreach (S2CBuildingInfo land in _Lands.Values)
				{
					city.building_info.Add(Copy(land));
				}
			}
			return city;
		}

		public S2CQueueTimesList Queues()
		{
			S2CQueueTimesList list = new S2CQueueTimesList();
			lock (_Lock)
			{
				list.queueTimeList.AddRange(_Queues);
			}
			return list;
		}

		public PBIntMap NewGuide()
		{
			PBIntMap map = new PBIntMap();
			lock (_Lock)
			{
				foreach (KeyValuePair<int, int> step in _Guides)
				{
					map.entry.Add(new PBIntKeyValue { key = step.Key, value = step.Value });
				}
			}
			return map;
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_BUILD:
						C2SBuild build = Read<C2SBuild>(body);
						S2CBuildingInfo empty;
						if (_Lands.TryGetValue(build.land_id, out empty) && empty.is_empty)
						{
							empty.is_empty = false;
							empty.type = build.build_id;
							StartWork(empty, EBuildingState.EBUILDING, build.opt_type, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_UPGRADE:
						C2SUpgrade upgrade = Read<C2SUpgrade>(body);
						S2CBuildingInfo building;
						if (_Lands.TryGetValue(upgrade.land_id, out building) && !building.is_empty && building.state == (int)EBuildingState.ENORMAL)
						{
							StartWork(building, EBuildingState.EUPGRADEING, upgrade.opt_type, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_DESTROY:
						C2SDestroy destroy = Read<C2SDestroy>(body);
						S2CBuildingInfo removed;
						if (_Lands.TryGetValue(destroy.land_id, out removed) && !removed.is_empty && removed.type != (int)BuildingType.CVBase)
						{
							removed.is_empty = true;
							removed.type = 0;
							removed.level = 0;
							removed.state = 0;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(removed)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP:
						SpeedUp(Read<C2SSpeedUpTimeQueue>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER:
						PBQueueTimeInfo over = Read<PBQueueTimeInfo>(body);
						PBQueueTimeInfo due = FindQueue(over.type, over.index);
						if (due != null && due.endTime <= Now())
						{
							Finish(due, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_ITEM_USE:
						UseItem(Read<PBIntKeyValue>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE:
						PBIntKeyValue step = Read<PBIntKeyValue>(body);
						_Guides[step.key] = step.value;
						break;
					case C2S_ActionEnumEnum.C2S_GM_COMMAND:
						Gm(Read<C2SGM>(body), replies);
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// opt_type 1 pays gold and finishes at once; otherwise a building queue (type 1, args: land
		/// id, building type, level it goes to, builder slot) runs for the level's time.
		/// </summary>
		private void StartWork(S2CBuildingInfo building, EBuildingState state, int optType, List<KeyValuePair<int, object>> replies)
		{
			int toLevel = building.level + 1;
			if (optType == 1)
			{
				building.level = toLevel;
				building.state = (int)EBuildingState.ENORMAL;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
				return;
			}
			building.state = (int)state;
			PBQueueTimeInfo queue = new PBQueueTimeInfo();
			queue.type = (int)QueueTimeType.QUEUE_BUILDING;
			queue.index = ++_NextQueueIndex;
			queue.beginTime = Now();
			queue.endTime = queue.beginTime + BUILD_SECONDS_PER_LEVEL * toLevel;
			queue.finalTime = queue.endTime;
			queue.args = new PBStrings();
			queue.args.values.AddRange(new string[] { building.id.ToString(), building.type.ToString(), toLevel.ToString(), "1" });
			_Queues.Add(queue);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
		}

		/// <summary>
		/// speed_type 1 uses items (ITEM_SPEED_UP_SECONDS each); 0 (free time) and 2 (gold) finish
		/// the queue.
		/// </summary>
		private void SpeedUp(C2SSpeedUpTimeQueue request, List<KeyValuePair<int, object>> replies)
		{
			PBQueueTimeInfo queue = FindQueue(request.queue_type, request.queue_index);
			if (queue == null)
			{
				return;
			}
			if (request.speed_type == 1)
			{
				queue.endTime -= ITEM_SPEED_UP_SECONDS * Math.Max(request.item_num, 1);
				if (queue.endTime > Now())
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
					return;
				}
			}
			Finish(queue, replies);
		}

		private void Finish(PBQueueTimeInfo queue, List<KeyValuePair<int, object>> replies)
		{
			_Queues.Remove(queue);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue));
			S2CBuildingInfo building;
			if (queue.type == (int)QueueTimeType.QUEUE_BUILDING && _Lands.TryGetValue(int.Parse(queue.args.values[0]), out building))
			{
				building.level = int.Parse(queue.args.values[2]);
				building.state = (int)EBuildingState.ENORMAL;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
			}
		}

		private void UseItem(PBIntKeyValue request, List<KeyValuePair<int, object>> replies)
		{
			foreach (int[] item in BUFF_ITEMS)
			{
				if (item[0] == request.key)
				{
					PBBoostsLimitCount buff = new PBBoostsLimitCount();
					buff.id = item[1];
					buff.begin_time = Now();
					buff.end_time = buff.begin_time + item[2] * Math.Max(request.value, 1);
					buff.count = item[3];
					buff.show_msg = 0;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CBufferUpdate, buff));
				}
			}
		}

		/// <summary>
		/// "setbuilding type level" sets the level of the city's building of that type (the GmCmd
		/// table's Building command); other commands are taken without answer.
		/// </summary>
		private void Gm(C2SGM request, List<KeyValuePair<int, object>> replies)
		{
			int type;
			int level;
			if (request.command == "setbuilding" && request.command_args.Count >= 2
				&& int.TryParse(request.command_args[0], out type) && int.TryParse(request.command_args[1], out level))
			{
				foreach (S2CBuildingInfo building in _Lands.Values)
				{
					if (!building.is_empty && building.type == type)
					{
						building.level = level;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
					}
				}
			}
		}

		private PBQueueTimeInfo FindQueue(int type, int index)
		{
			return _Queues.Find(q => q.type == type && q.index == index);
		}

		private static int Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private static S2CBuildingInfo Copy(S2CBuildingInfo land)
		{
			return new S2CBuildingInfo { id = land.id, is_empty = land.is_empty, type = land.type, level = land.level, state = land.state, unlock = land.unlock };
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
