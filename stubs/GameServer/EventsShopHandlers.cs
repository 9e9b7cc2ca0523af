// Stands in for the game server's events and shop part (not rebuilt): the lucky wheel (its sixteen
// slots and chests) and the daily missions of the role (offered, under way, finished, reward
// taken). Answer(request id, body) gives the replies (reply id, message) of one request, from the
// request and this state; StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;

namespace GameServer
{
	public class EventsShopHandlers
	{
		/// <summary>Slots of the lucky wheel (LotteryUI turns through sixteen).</summary>
		public const int WHEEL_SLOTS = 16;

		/// <summary>Every WHEEL_CHEST_EVERY-th slot of the wheel holds a chest instead of an item.</summary>
		public const int WHEEL_CHEST_EVERY = 4;

		/// <summary>Items of the wheel's item slots, in turn (rows of the Item table).</summary>
		public static readonly int[] WHEEL_ITEMS = { 1001, 1002, 2001 };

		/// <summary>Seconds a daily mission takes once started.</summary>
		public const int MISSION_SECONDS = 1;

		/// <summary>Daily missions of a new role: mission id, mission type (QuestTab).</summary>
		public static readonly int[][] MISSIONS =
		{
			new int[] { 101, (int)QuestTab.QUEST_TAB_DAILY },
			new int[] { 102, (int)QuestTab.QUEST_TAB_DAILY },
			new int[] { 201, (int)QuestTab.QUEST_TAB_VIP },
			new int[] { 301, (int)QuestTab.QUEST_TAB_ALLIANCE },
		};

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_WISH_INFO,
			C2S_ActionEnumEnum.C2S_DAILY_MISSION_REFRESH,
			C2S_ActionEnumEnum.C2S_DO_DAILY_MISSION,
			C2S_ActionEnumEnum.C2S_DELIVER_MISSION,
		};

		private readonly object _Lock = new object();
		private readonly List<S2CDailyMissionInfo> _Missions = new List<S2CDailyMissionInfo>();
		private readonly Dictionary<int, DateTime> _MissionEnds = new Dictionary<int, DateTime>();

		public EventsShopHandlers()
		{
			foreach (int[] mission in MISSIONS)
			{
				_Missions.Add(new S2CDailyMissionInfo { id = mission[0], type = mission[1], state = (int)QuestState.QUEST_STATE_INIT });
			}
		}

		/// <summary>What the enter-game answer carries: the role's daily missions.</summary>
		public S2CDailyMission DailyMissions()
		{
			lock (_Lock)
			{
				return Missions();
			}
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_WISH_INFO:
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CWishTurnTableInfo, Wheel()));
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CWishBoxInfo, Chests()));
						break;
					case C2S_ActionEnumEnum.C2S_DAILY_MISSION_REFRESH:
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CDailyMissionInfo, Missions()));
						break;
					case C2S_ActionEnumEnum.C2S_DO_DAILY_MISSION:
						C2SDoMission start = Read<C2SDoMission>(body);
						S2CDailyMissionInfo offered = Find(start.missionId, start.mission_type);
						if (offered != null && offered.state == (int)QuestState.QUEST_STATE_INIT)
						{
							offered.state = (int)QuestState.QUEST_STATE_GIVED;
							_MissionEnds[offered.id] = DateTime.UtcNow.AddSeconds(MISSION_SECONDS);
							replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CDailyMissionResp, Copy(offered)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_DELIVER_MISSION:
						C2SMissionReward deliver = Read<C2SMissionReward>(body);
						S2CDailyMissionInfo done = Find(deliver.missionId, deliver.mission_type);
						if (done != null && done.state == (int)QuestState.QUEST_STATE_FINISHED)
						{
							done.state = (int)QuestState.QUEST_STATE_DELIVERED;
							_Missions.Remove(done);
							replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CDailyMissionResp, Copy(done)));
						}
						break;
				}
			}
			return replies;
		}

		/// <summary>The mission of this id and type, its state brought up to now (a started mission finishes when its time is up).</summary>
		private S2CDailyMissionInfo Find(int id, int type)
		{
			S2CDailyMissionInfo mission = _Missions.Find(m => m.id == id && m.type == type);
			DateTime end;
			if (mission != null && mission.state == (int)QuestState.QUEST_STATE_GIVED && _MissionEnds.TryGetValue(id, out end) && DateTime.UtcNow >= end)
			{
				mission.state = (int)QuestState.QUEST_STATE_FINISHED;
			}
			return mission;
		}

		private S2CDailyMission Missions()
		{
			S2CDailyMission list = new S2CDailyMission();
			list.refreshTime = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 24 * 3600);
			foreach (S2CDailyMissionInfo mission in _Missions)
			{
				list.info.Add(Copy(Find(mission.id, mission.type)));
			}
			return list;
		}

		/// <summary>The wheel: every fourth slot a chest, the others a stack of an item.</summary>
		private static S2CTunTables Wheel()
		{
			S2CTunTables wheel = new S2CTunTables();
			for (int slot = 0; slot < WHEEL_SLOTS; slot++)
			{
				bool chest = slot % WHEEL_CHEST_EVERY == WHEEL_CHEST_EVERY - 1;
				wheel.tunTable.Add(new S2CTunTable { id = slot + 1, ifchest = chest ? 1 : 0, itemId = chest ? 0 : WHEEL_ITEMS[slot % WHEEL_ITEMS.Length], commonNum = chest ? 0 : slot + 1 });
			}
			return wheel;
		}

		/// <summary>The chests a wheel's chest slot may open, one per quality (LotteryMgr.GetBoxRes counts quality from 2).</summary>
		private static S2CTurnChests Chests()
		{
			S2CTurnChests chests = new S2CTurnChests();
			for (int quality = 2; quality <= 4; quality++)
			{
				chests.turnChest.Add(new S2CTurnChest { id = quality - 1, quality = quality, chestRes = "chest" + quality });
			}
			return chests;
		}

		private static S2CDailyMissionInfo Copy(S2CDailyMissionInfo mission)
		{
			return new S2CDailyMissionInfo { id = mission.id, type = mission.type, state = mission.state };
		}

		private static T Read<T>(byte[] body)
		{
			return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
		}
	}
}
