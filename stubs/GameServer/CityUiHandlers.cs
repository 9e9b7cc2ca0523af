// Stands in for the game server's city part (not rebuilt): the city of the role (CitySpaceNew's lands, the
// locked lands of its radar, plane factory and arm tower opened by their tap), its building
// queues (a second builder while the building permit runs) and their costs (gold, resources, speed-up items, the one-key speed-up's), a queue's cancel (its building as it
// was, its resources given back), the resources its buildings produce (gathered in their lands, collected by
// their bubble's tap) and resource items give, the buffs of used items, the city's defence and its fire, the main quests
// and chapter tasks that its buildings fulfil and their rewards, the tutorial steps done, and the
// GM commands. Answer(request id, body, role) gives the replies (reply id, message) of one request,
// from the request, this state and the role's gold and resources; StandInServer sends them to the
// client.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public class CityUiHandlers
	{
		/// <summary>Seconds a building takes per level it goes to where its upgrade table has none.</summary>
		public const int BUILD_SECONDS_PER_LEVEL = 60;

		/// <summary>
		/// The refusal of a timed job while the one builder works (Cue row): the client's own check
		/// (CityBuildNeedChecker.CheckNeedQueueTime) turns the timed button off and has no code.
		/// </summary>
		public const int BUILDER_BUSY = -10107;

		/// <summary>
		/// The role data of the building permit's end time (Define: BUILDING_TIME_QUEUE_CAN_USE_ENDTIME, read at
		/// entry by Game.BuildingQueueItem), and the one whose update carries it to the client's queue
		/// manager afterwards (QueueTimeMgr.RoleDataUpdateTo: TIMELIMIT_ITEM); item 195 lengthens it.
		/// </summary>
		public const int BUILD_PERMIT_DATA = 123, BUILD_PERMIT_UPDATE = (int)PBRoleDataType.TIMELIMIT_ITEM, BUILD_PERMIT = 195;

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_BUILD,
			C2S_ActionEnumEnum.C2S_UPGRADE,
			C2S_ActionEnumEnum.C2S_DESTROY,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_PUSH_TO_PASS,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE,
			C2S_ActionEnumEnum.C2S_UNLOCK_LAND,
			C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE,
			C2S_ActionEnumEnum.C2S_GM_COMMAND,
			C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INFO,
			C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INCR,
			C2S_ActionEnumEnum.C2S_CITY_DEFENCE_OUTFIRE,
			C2S_ActionEnumEnum.C2S_RES_ITEM_BATCH_USE,
			C2S_ActionEnumEnum.C2S_EPIC_MISSION_REWARD,
			C2S_ActionEnumEnum.C2S_EPIC_MISSIONS_REWARD,
			C2S_ActionEnumEnum.C2S_DELIVER_RESOURCE,
		};

		// The role's resources, by index, as the build screens name and price them (BuildRequirementUI,
		// CityBuildNeedChecker.GetNeedResGold): 0 electricity (wood), 1 oil (stone), 2 uranium (silver).
		/// <summary>The upgrade tables' columns of what a level needs of each resource.</summary>
		private static readonly string[] NEED_COLUMNS = { "NeedNum_1", "NeedNum_2", "NeedNum_3" };
		/// <summary>The ItemInstantCost row that prices a resource the role lacks.</summary>
		private static readonly CostTypes[] COST_TYPES = { CostTypes.WOOD, CostTypes.STONE, CostTypes.SILVER };
		/// <summary>The ItemBox rows of the resource items (ItemCommon.InitItemResources: its tabs).</summary>
		private static readonly int[] ITEM_BOXES = { (int)ItemBox.ResourcesWood, (int)ItemBox.ResourcesStone, (int)ItemBox.ResourcesSilver };
		/// <summary>The buildings that produce the resource, their levels' HourlyIncome an hour (ResourceBuildingUIItem.SetIncome).</summary>
		private static readonly int[] PRODUCERS = { (int)BuildingType.PowerPlant, (int)BuildingType.OilRig, (int)BuildingType.NuclearReactor };
		/// <summary>The reward type of the resource in a reward list (RewardTools.GetRewardText: texts 11, 10, 14).</summary>
		private static readonly int[] REWARD_TYPES = { (int)GameReward.RES_ELE, (int)GameReward.RES_ORE, (int)GameReward.RES_OIL };

		/// <summary>The Demolition Kit (Item row) that a removal at once takes (BuildingDeconstructUI).</summary>
		public const int DEMOLITION_KIT = 33;

		/// <summary>Item type of a speed-up item that the speed-up window's one-key button uses (QueueTimeSpeedUp.SetOneKeySpeedUpObj).</summary>
		public const int SPEED_UP_TYPE = 23;

		/// <summary>Item type of a resource item: it gives its Arg1 of the resource whose ItemBox row lists it.</summary>
		public const int RESOURCE_ITEM = 1;

		/// <summary>Main quest types (EmpireQuest, EpicQuest): a building of type Arg1 built; one at level Arg2.</summary>
		public const int QUEST_BUILD = 1001;
		public const int QUEST_BUILDING_LEVEL = 1002;

		/// <summary>States of a main quest (S2CMissionInfo.state): under way, done, reward collected.</summary>
		public const int QUEST_OPEN = 0, QUEST_DONE = 1, QUEST_COLLECTED = 2;

		/// <summary>States of a chapter task's reward (S2CEpicMission.rewardState, TaskNeedItem): none yet, to take, taken.</summary>
		public const int TASK_REWARD_NONE = 0, TASK_REWARD_READY = 1, TASK_REWARD_TAKEN = 2;

		/// <summary>
		/// Takes (count below 0) or gives items in the events part's bag (EventsShopHandlers.AddItems, joined by
		/// StandInServer): the replies, or null when the bag holds too few to take.
		/// </summary>
		public Func<int, int, List<KeyValuePair<int, object>>> AddItems;
		/// <summary>A buff given or lengthened, and how to end it (the world part puts the city's shield on its land; the role's own scout or attack ends it).</summary>
		public Action<PBRoleInfo, PBBoostsLimitCount, Action> BuffChanged;

		/// <summary>PBCityDefence.defenceState of a burning wall (DefenceCityMgr); 1 is a whole one.</summary>
		public const int WALL_BURNING = 3;

		private readonly object _Lock = new object();
		private readonly Dictionary<int, S2CBuildingInfo> _Lands = new Dictionary<int, S2CBuildingInfo>();
		private readonly List<PBQueueTimeInfo> _Queues = new List<PBQueueTimeInfo>();
		private readonly Dictionary<int, int> _Guides = new Dictionary<int, int>();
		private int _NextQueueIndex = 0;
		private int _DefenceValue = 0;
		private int _DefenceIncrCD = 0;
		private int _BurnStart = 0;
		private int _BurnEnd = 0;
		private readonly Dictionary<int, PBBoostsLimitCount> _Buffs = new Dictionary<int, PBBoostsLimitCount>();
		/// <summary>The COMMON boosts (RoleBoosts id, count) the client was last told of.</summary>
		private SortedDictionary<int, int> _Boosts;
		/// <summary>What each producing land (by id) has gathered since its last collect, and when the gathering was last counted.</summary>
		private readonly Dictionary<int, double> _Produced = new Dictionary<int, double>();
		private DateTime _ProducedAt = DateTime.MinValue;
		/// <summary>The state of each main quest (EmpireQuest id).</summary>
		private readonly Dictionary<int, int> _Quests = new Dictionary<int, int>();
		/// <summary>The chapter (EpicGroup) under way and its tasks.</summary>
		private int _Chapter;
		private readonly List<S2CEpicMission> _Tasks = new List<S2CEpicMission>();

		/// <summary>
		/// The city of a new role: the lands of CitySpaceNew, by id. A land of a building (its BuildingId)
		/// holds it: the carrier base (land 1) at level 1, the others (the radar, the plane factory, which
		/// the screens look up by type: RoleOtherAttrbute.OnTrack, DockFormationInfo and CVList's plane
		/// slots; the arm tower, whose tap once unlocked sends its own unlock) at level 0 and locked until
		/// the land is unlocked; the other lands are empty.
		/// </summary>
		public CityUiHandlers()
		{
			SortedDictionary<int, int> spaces = new SortedDictionary<int, int>();
			for (int i = 0; i < ExlDataMgr.CitySpaceNew.GetRowCount(); i++)
			{
				ExlRow space = ExlDataMgr.CitySpaceNew.GetRowByIndex(i);
				spaces[(int)space.GetRowField(ExlField_CitySpaceNew.ID)] = (int)space.GetRowField(ExlField_CitySpaceNew.BuildingId);
			}
			foreach (KeyValuePair<int, int> space in spaces)
			{
				bool based = space.Value == (int)BuildingType.CVBase;
				_Lands[space.Key] = space.Value > 0
					? new S2CBuildingInfo { id = space.Key, type = space.Value, level = based ? 1 : 0, state = (int)EBuildingState.ENORMAL, unlock = based ? 1 : 0 }
					: new S2CBuildingInfo { id = space.Key, is_empty = true, unlock = 1 };
			}
			for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
			{
				_Quests[(int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID)] = QUEST_OPEN;
			}
			StartChapter(1);
			_Boosts = CommonBoosts();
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
			lock (_Lock)
			{
				return IntMap(_Guides);
			}
		}

		/// <summary>What the after-enter-game answer carries (mission): the main quests and their states.</summary>
		public S2CMission Missions()
		{
			S2CMission missions = new S2CMission();
			lock (_Lock)
			{
				foreach (KeyValuePair<int, int> quest in _Quests)
				{
					missions.infos.Add(Mission(quest.Key));
				}
			}
			return missions;
		}

		/// <summary>What follows the enter-game (S2CAllTask): the chapter under way and its tasks.</summary>
		public S2CEpicMissions Chapter()
		{
			lock (_Lock)
			{
				return Tasks();
			}
		}

		/// <summary>
		/// The collect button of a main quest (C2S_DELIVER_MISSION, mission_type 1: AjustQuest,
		/// EmpireQuestItemMgr) gives a done quest's reward; null for the daily missions, the events
		/// part's.
		/// </summary>
		public List<KeyValuePair<int, object>> Deliver(int request, byte[] body, PBRoleInfo role)
		{
			C2SMissionReward deliver = Read<C2SMissionReward>(body);
			if (deliver.mission_type != QuestConstant.QUEST_TYPE_EMPIRE)
			{
				return null;
			}
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				int state;
				if (_Quests.TryGetValue(deliver.missionId, out state) && state == QUEST_DONE)
				{
					_Quests[deliver.missionId] = QUEST_COLLECTED;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMainMissionResp, Mission(deliver.missionId)));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CQuestReward, new S2CMissionRewrds { type = QuestConstant.QUEST_TYPE_EMPIRE, rewards = QuestReward(deliver.missionId, role, replies) }));
				}
			}
			return replies;
		}

		/// <summary>
		/// What the after-enter-game answer carries (boosts, RoleBoostsMgr.RoleBoostsDictionary): the
		/// COMMON boosts that the city's buildings give by their levels.
		/// </summary>
		public List<S2CBoosts> Boosts()
		{
			S2CBoosts common = new S2CBoosts { type = (int)BoostType.COMMON };
			lock (_Lock)
			{
				_Boosts = CommonBoosts();
				foreach (KeyValuePair<int, int> boost in _Boosts)
				{
					common.boosts_count.Add(new PBBoostsCount { type = (int)PBBoostsType.COMMON, id = boost.Key, count = boost.Value });
				}
			}
			return new List<S2CBoosts> { common };
		}

		/// <summary>
		/// The boosts of the buildings' levels: each level row's Boosts_n (a RoleBoosts id, -1 none)
		/// gives its Num_n, as the build screens show them (BuildRequirementUI), summed over the city.
		/// Every id that a level row names is there, 0 while no building gives it, for the client
		/// writes an update (S2CBoostResp) only to an id it was given at the entry.
		/// </summary>
		private SortedDictionary<int, int> CommonBoosts()
		{
			SortedDictionary<int, int> boosts = new SortedDictionary<int, int>();
			for (int i = 0; i < ExlDataMgr.Building.GetRowCount(); i++)
			{
				ExlData levels = ExlDataMgr.GetDataByName((string)ExlDataMgr.Building.GetRowByIndex(i).GetRowField(ExlField_Building.Upgrade));
				int column;
				for (int n = 1; levels != null && n <= 3; n++)
				{
					for (int row = 0; levels.GetFieldByName("Boosts_" + n, out column) && row < levels.GetRowCount(); row++)
					{
						int id = (int)levels.GetRowByIndex(row).GetRowField(column);
						if (id >= 0)
						{
							boosts[id] = 0;
						}
					}
				}
			}
			foreach (S2CBuildingInfo land in _Lands.Values)
			{
				for (int n = 1; !land.is_empty && land.level > 0 && n <= 3; n++)
				{
					int id = LevelValue(land.type, land.level, "Boosts_" + n, -1);
					if (id >= 0)
					{
						boosts[id] += LevelValue(land.type, land.level, "Num_" + n, 0);
					}
				}
			}
			return boosts;
		}

		/// <summary>A building's level changed: each COMMON boost that changed with it, told to the client (S2CBoostResp).</summary>
		private void BoostsChanged(List<KeyValuePair<int, object>> replies)
		{
			SortedDictionary<int, int> boosts = CommonBoosts();
			foreach (KeyValuePair<int, int> boost in boosts)
			{
				int was;
				if (!_Boosts.TryGetValue(boost.Key, out was) || was != boost.Value)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CBoostResp, new PBBoostsCount { type = (int)PBBoostsType.COMMON, id = boost.Key, count = boost.Value }));
				}
			}
			_Boosts = boosts;
		}

		/// <summary>What the after-enter-game answer carries (limitBoosts): the buffs still running.</summary>
		public List<PBBoostsLimitCount> LimitBoosts()
		{
			lock (_Lock)
			{
				List<PBBoostsLimitCount> running = new List<PBBoostsLimitCount>();
				foreach (PBBoostsLimitCount buff in _Buffs.Values)
				{
					if (buff.end_time > Now())
					{
						running.Add(buff);
					}
				}
				return running;
			}
		}

		/// <summary>
		/// What an item the bag has given up does (C2S_ITEM_USE, answered by the bag's part): the
		/// building permit (item 195) tells the client its end time for the builders; a
		/// resource item (type 1) gives its Arg1 of its resource per item; an item whose Arg2 names
		/// a boost gives it with the value Arg3 (as BufferItem reads them) for
		/// Arg1 seconds per item; a running buff of that boost is lengthened.
		/// </summary>
		public List<KeyValuePair<int, object>> ItemUsed(int itemId, int count, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			if (itemId == BUILD_PERMIT && role != null)
			{
				// the bag's part has lengthened the permit's end (role data 123); the client's queue
				// manager learns it from the update of TIMELIMIT_ITEM
				Dictionary<int, long> data = RoleData(role);
				long end;
				lock (data)
				{
					data.TryGetValue(BUILD_PERMIT_DATA, out end);
				}
				SetRoleData(role, BUILD_PERMIT_UPDATE, end, replies);
			}
			ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
			if (item != null && (int)item.GetRowField(ExlField_Item.ItemType) == RESOURCE_ITEM)
			{
				lock (_Lock)
				{
					ResourceItem(itemId, count, false, role, replies);
				}
				return replies;
			}
			if (item == null || (int)item.GetRowField(ExlField_Item.Arg2) <= 0)
			{
				return replies;
			}
			PBBoostsLimitCount buff;
			int boost = (int)item.GetRowField(ExlField_Item.Arg2);
			lock (_Lock)
			{
				if (!_Buffs.TryGetValue(boost, out buff) || buff.end_time <= Now())
				{
					buff = new PBBoostsLimitCount { id = boost, begin_time = Now(), end_time = Now() };
					_Buffs[boost] = buff;
				}
				buff.end_time += (int)item.GetRowField(ExlField_Item.Arg1) * Math.Max(count, 1);
				buff.count = (int)item.GetRowField(ExlField_Item.Arg3);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CBufferUpdate, buff));
			}
			if (BuffChanged != null)
			{
				BuffChanged(role, buff, () => { lock (_Lock) _Buffs.Remove(boost); });
			}
			return replies;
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
				Produce();
				RoleDatas.CityPower(role, _Lands.Values, replies);
			}
			return replies;
		}

		/// <summary>
		/// The resource buildings produce their level's HourlyIncome an hour since the last time, gathered
		/// in their lands from their summary_time on, till their bubble's tap collects it.
		/// </summary>
		private void Produce()
		{
			DateTime now = UtcNow;
			double hours = _ProducedAt == DateTime.MinValue ? 0 : (now - _ProducedAt).TotalHours;
			_ProducedAt = now;
			foreach (S2CBuildingInfo land in _Lands.Values)
			{
				if (!land.is_empty && Array.IndexOf(PRODUCERS, land.type) >= 0 && land.level > 0 && land.summary_time > 0)
				{
					double gathered;
					_Produced.TryGetValue(land.id, out gathered);
					_Produced[land.id] = gathered + LevelValue(land.type, land.level, "HourlyIncome", 0) * hours;
				}
			}
		}

		/// <summary>
		/// A producing land's collect bubble tapped (CityBuildingText.setResBtn2, C2S_DELIVER_RESOURCE with the
		/// land id): the whole units gathered there are the role's, told to the client, and the land's
		/// summary_time is now, answered with its building info.
		/// </summary>
		private void Collect(int id, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			S2CBuildingInfo land;
			double gathered;
			Produce();
			if (role == null || !_Lands.TryGetValue(id, out land) || land.summary_time == 0)
			{
				return;
			}
			_Produced.TryGetValue(id, out gathered);
			long whole = (long)Math.Floor(gathered);
			_Produced[id] = gathered - whole;
			if (whole > 0)
			{
				ChangeResource(role, Array.IndexOf(PRODUCERS, land.type), whole, replies);
			}
			land.summary_time = Now();
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(land)));
		}

		/// <summary>
		/// A building at a new level: what the city made till now counted, a producer newly built starts
		/// gathering now (its summary_time, the server second from which the client counts its bubble's wait).
		/// </summary>
		private void Built(S2CBuildingInfo building)
		{
			Produce();
			if (building.summary_time == 0 && Array.IndexOf(PRODUCERS, building.type) >= 0)
			{
				building.summary_time = Now();
			}
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role = null)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_BUILD:
						C2SBuild build = Read<C2SBuild>(body);
						S2CBuildingInfo empty;
						if (build.opt_type != 1 && BuilderBusy(role, replies))
						{
							break;
						}
						if (_Lands.TryGetValue(build.land_id, out empty) && empty.is_empty && Pay(build.build_id, 1, build.opt_type, role, replies))
						{
							empty.is_empty = false;
							empty.type = build.build_id;
							StartWork(empty, EBuildingState.EBUILDING, build.opt_type, FreeBuilder(role), replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_UNLOCK_LAND:
						// a locked land's tap (CityBuildingMgr.OnClickEffectCallback, OnSpaceClickedEffectCallback)
						// opens it once the building its CitySpaceNew row needs stands at the level
						S2CBuildingInfo locked;
						ExlRow need = ExlDataMgr.CitySpaceNew.GetRowById(Read<PBInt>(body).value);
						if (need != null && _Lands.TryGetValue((int)need.GetRowField(ExlField_CitySpaceNew.ID), out locked) && locked.unlock == 0
							&& Met(QUEST_BUILDING_LEVEL, need.GetRowField(ExlField_CitySpaceNew.NeedBuildingId).ToString(), (int)need.GetRowField(ExlField_CitySpaceNew.NeedBuildingLv)))
						{
							locked.unlock = 1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(locked)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_UPGRADE:
						C2SUpgrade upgrade = Read<C2SUpgrade>(body);
						S2CBuildingInfo building;
						if (upgrade.opt_type != 1 && BuilderBusy(role, replies))
						{
							break;
						}
						if (_Lands.TryGetValue(upgrade.land_id, out building) && !building.is_empty && building.state == (int)EBuildingState.ENORMAL
							&& Pay(building.type, building.level + 1, upgrade.opt_type, role, replies))
						{
							StartWork(building, EBuildingState.EUPGRADEING, upgrade.opt_type, FreeBuilder(role), replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_DESTROY:
						C2SDestroy destroy = Read<C2SDestroy>(body);
						S2CBuildingInfo removed;
						if (!_Lands.TryGetValue(destroy.land_id, out removed) || removed.is_empty || removed.type == (int)BuildingType.CVBase || removed.state != (int)EBuildingState.ENORMAL)
						{
							break;
						}
						if (destroy.opt_type == (int)E_DestroyOptType.E_DestroyOpt_Remove)
						{
							// at once with a Demolition Kit (BuildingDeconstructUI shows its count), refused without one
							if (TakeItems(AddItems, new int[] { DEMOLITION_KIT, 1 }, NO_ITEMS, replies))
							{
								Empty(removed, replies);
							}
						}
						else if (!BuilderBusy(role, replies))
						{
							StartWork(removed, EBuildingState.EREMOVEING, destroy.opt_type, FreeBuilder(role), replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP:
						C2SSpeedUpTimeQueue speed = Read<C2SSpeedUpTimeQueue>(body);
						PBQueueTimeInfo sped = FindQueue(speed.queue_type, speed.queue_index);
						if (sped != null && SpeedUp(speed, sped, role, AddItems, replies))
						{
							Finish(sped, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER:
						PBQueueTimeInfo over = Read<PBQueueTimeInfo>(body);
						PBQueueTimeInfo due = FindQueue(over.type, over.index);
						if (due != null && due.endTime <= Now())
						{
							Finish(due, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH:
						C2SBuyFinshTimeQueue buy = Read<C2SBuyFinshTimeQueue>(body);
						PBQueueTimeInfo bought = FindQueue(buy.queue_type, buy.queue_index);
						if (bought != null && PayGold(role, FinishGold(bought, role), replies))
						{
							Finish(bought, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_PUSH_TO_PASS:
						C2SPushToPass push = Read<C2SPushToPass>(body);
						PBQueueTimeInfo pushed = FindQueue(push.queue_type, push.queue_index);
						if (pushed != null && OneKey(pushed, role, AddItems, replies))
						{
							Finish(pushed, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE:
						PBQueueTimeInfo cancelled = Read<PBQueueTimeInfo>(body);
						Cancel(FindQueue(cancelled.type, cancelled.index), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE:
						// key -1 is a step report for the log (GameSendMsg.C2SAddNewGuide), not a guide
						PBIntKeyValue step = Read<PBIntKeyValue>(body);
						if (step.key >= 0)
						{
							_Guides[step.key] = step.value;
						}
						break;
					case C2S_ActionEnumEnum.C2S_GM_COMMAND:
						Gm(Read<C2SGM>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INFO:
						replies.Add(Reply(S2C_ActionEnumEnum.s2cDefenceInfo, new S2CCityDefenceInfo { roleId = Read<C2SCityDefenceInfo>(body).destRoleId, defenceInfo = Defence() }));
						break;
					case C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INCR:
						RepairDefence(Read<C2SCityDefenceIncr>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_CITY_DEFENCE_OUTFIRE:
						// the put-out button costs the GameConfig 184 gold (Arg2, DefenceCityMgr.NeedMoney)
						if (Defence().defenceState == WALL_BURNING && PayGold(role, int.Parse(ExlField_GameConfig.GetArg2(184)) * Math.Max(Read<C2SCityDefenceOutFire>(body).ofCount, 1), replies))
						{
							_BurnEnd = 0;
							replies.Add(Reply(S2C_ActionEnumEnum.s2cDefenceOutfire, new S2CCityDefenceOutFire { outfireResult = 1 }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RES_ITEM_BATCH_USE:
						// the one-click use of the resource screen (ItemCommon): each item and count from the bag
						foreach (PBIntKeyValue use in Read<PBIntMap>(body).entry)
						{
							ResourceItem(use.key, use.value, true, role, replies);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CResItemBatchUse, null));
						break;
					case C2S_ActionEnumEnum.C2S_EPIC_MISSION_REWARD:
						TaskReward(Read<C2SEpicMissionReward>(body).missionId, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_EPIC_MISSIONS_REWARD:
						ChapterReward(replies);
						break;
					case C2S_ActionEnumEnum.C2S_DELIVER_RESOURCE:
						Collect(Read<PBInt>(body).value, role, replies);
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// opt_type 1 pays gold and finishes at once; otherwise a building queue (type 1, args: land
		/// id, building type, level it goes to, builder slot: the free builder) runs for the level's time. A
		/// demolition (BuildingDeconstructUI) runs for the time of the building's own level.
		/// </summary>
		private void StartWork(S2CBuildingInfo building, EBuildingState state, int optType, int builder, List<KeyValuePair<int, object>> replies)
		{
			int toLevel = state == EBuildingState.EREMOVEING ? building.level : building.level + 1;
			if (optType == 1)
			{
				building.level = toLevel;
				building.state = (int)EBuildingState.ENORMAL;
				Built(building);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
				QuestsDone(replies);
				BoostsChanged(replies);
				return;
			}
			building.state = (int)state;
			PBQueueTimeInfo queue = new PBQueueTimeInfo();
			queue.type = (int)QueueTimeType.QUEUE_BUILDING;
			queue.index = ++_NextQueueIndex;
			queue.beginTime = Now();
			queue.endTime = queue.beginTime + BuildSeconds(building.type, toLevel);
			queue.finalTime = queue.endTime;
			queue.args = new PBStrings();
			queue.args.values.AddRange(new string[] { building.id.ToString(), building.type.ToString(), toLevel.ToString(), builder.ToString() });
			_Queues.Add(queue);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
		}

		/// <summary>
		/// The OriginalTime of the level in the building's upgrade table (Building.Upgrade names it),
		/// as the client's building screens show it.
		/// </summary>
		private static int BuildSeconds(int type, int level)
		{
			return LevelValue(type, level, "OriginalTime", BUILD_SECONDS_PER_LEVEL * level);
		}

		/// <summary>
		/// A column of the level's row in the building's upgrade table (Building.Upgrade names it), or
		/// otherwise where the table, row or column is not there.
		/// </summary>
		public static int LevelValue(int type, int level, string column, int otherwise)
		{
			ExlRow building = ExlDataMgr.Building.GetRowById(type);
			ExlData levels = building == null ? null : ExlDataMgr.GetDataByName((string)building.GetRowField(ExlField_Building.Upgrade));
			int levelIndex;
			int valueIndex;
			if (levels != null && levels.GetFieldByName("Level", out levelIndex) && levels.GetFieldByName(column, out valueIndex))
			{
				for (int i = 0; i < levels.GetRowCount(); i++)
				{
					if ((int)levels.GetRowByIndex(i).GetRowField(levelIndex) == level)
					{
						return (int)levels.GetRowByIndex(i).GetRowField(valueIndex);
					}
				}
			}
			return otherwise;
		}

		/// <summary>
		/// What a build or upgrade to the level costs. A timed one (opt_type 0) takes the resources
		/// that the level's row needs, refused with the code of the first the role lacks. The gold
		/// button (opt_type 1) pays the gold the build screen shows (BuildRequirementUI.Init): the
		/// resources the role lacks priced by ItemInstantCost, and the level's time past the free
		/// time (CityBuildNeedChecker.GetNeedQueueTimeGold) at the AccelerateDiscounts discount; it
		/// then takes what the role has of the resources.
		/// </summary>
		private bool Pay(int type, int level, int optType, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			long[] need = new long[NEED_COLUMNS.Length];
			for (int resource = 0; resource < need.Length; resource++)
			{
				need[resource] = LevelValue(type, level, NEED_COLUMNS[resource], 0);
			}
			if (optType == 1)
			{
				int gold = ExlField_AccelerateDiscounts.GetDisCount(TimeGold(BuildSeconds(type, level), role));
				for (int resource = 0; role != null && resource < need.Length; resource++)
				{
					gold += ExlField_ItemInstantCost.GetCostGold(COST_TYPES[resource], Math.Max(0, need[resource] - Resource(role, resource)));
				}
				if (!PayGold(role, gold, replies))
				{
					return false;
				}
				for (int resource = 0; resource < need.Length; resource++)
				{
					need[resource] = Math.Min(need[resource], Resource(role, resource));
				}
			}
			return TakeResources(role, new long[] { ELECTRIC, need[ELECTRIC], OIL, need[OIL], URANIUM, need[URANIUM] }, replies);
		}

		/// <summary>
		/// The gold of a build's time (CityBuildNeedChecker.GetNeedQueueTimeGold): 1 within the free
		/// time (FreeTime), else 1 more than the speed-up items that cover the rest.
		/// </summary>
		private static int TimeGold(int seconds, PBRoleInfo role)
		{
			int free = FreeTime(role);
			return seconds <= free ? 1 : ExlField_ItemInstantCost.GetCostGoldByTime(seconds - free) + 1;
		}

		/// <summary>
		/// A resource item (type 1) gives its Arg1 per item of the resource whose ItemBox row lists it
		/// (BoxRule 1: item ids; 0: item types). From the bag first when taken is true.
		/// </summary>
		private void ResourceItem(int itemId, int count, bool take, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
			int resource = -1;
			for (int i = 0; item != null && i < ITEM_BOXES.Length; i++)
			{
				ExlRow box = ExlDataMgr.ItemBox.GetRowById(ITEM_BOXES[i]);
				string listed = (int)box.GetRowField(ExlField_ItemBox.BoxRule) == 1 ? itemId.ToString() : item.GetRowField(ExlField_Item.ItemType).ToString();
				if (Array.IndexOf(box.GetRowField(ExlField_ItemBox.TypeOrID).ToString().Split(','), listed) >= 0)
				{
					resource = i;
				}
			}
			if (resource < 0 || count <= 0 || role == null)
			{
				return;
			}
			if (take)
			{
				List<KeyValuePair<int, object>> taken = AddItems == null ? null : AddItems(itemId, -count);
				if (taken == null)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_ITEMS }));
					return;
				}
				replies.AddRange(taken);
			}
			ChangeResource(role, resource, (long)(int)item.GetRowField(ExlField_Item.Arg1) * count, replies);
		}

		/// <summary>
		/// The builders: the first always, the second while the building permit runs (role data 123,
		/// its end time, lengthened by item 195). A timed build or upgrade waits for a free one, as
		/// CityBuildNeedChecker.CheckNeedQueueTime on the client: one queue of builder 2 leaves builder
		/// 1 free; one of builder 1 leaves builder 2 free while the permit runs; two leave none.
		/// </summary>
		private bool BuilderBusy(PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (FreeBuilder(role) != 0)
			{
				return false;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = BUILDER_BUSY }));
			return true;
		}

		/// <summary>The builder (a building queue's args[3]) free for a timed job: 1, else 2 while the permit runs, else 0.</summary>
		private int FreeBuilder(PBRoleInfo role)
		{
			return FreeSlot(builder => _Queues.Exists(q => q.type == (int)QueueTimeType.QUEUE_BUILDING && q.args.values[3] == builder), role, BUILD_PERMIT_DATA);
		}

		/// <summary>
		/// The speed-up rules of every time queue, the city's and the fleet's (FleetHandlers.Queue).
		/// speed_type 1 takes the items from the bag (addItems); where the bag lacks them, an item on
		/// sale is bought for the gold of the speed-up window's buy-and-use row (ItemInfo: the Item
		/// row's Cost each), another is refused with the not-enough-items code; then their time (Arg1
		/// of the Item table) comes off. 2 (free) needs no more than the free time (FreeTime) left.
		/// True when the queue is to end now (the caller ends it).
		/// </summary>
		public static bool SpeedUp(C2SSpeedUpTimeQueue request, PBQueueTimeInfo queue, PBRoleInfo role, Func<int, int, List<KeyValuePair<int, object>>> addItems, List<KeyValuePair<int, object>> replies)
		{
			if (request.speed_type != 1)
			{
				return request.speed_type == 2 && queue.endTime - Now() <= FreeTime(role);
			}
			int count = Math.Max(request.item_num, 1);
			ExlRow item = ExlDataMgr.Item.GetRowById(request.item_id);
			List<KeyValuePair<int, object>> taken = new List<KeyValuePair<int, object>>();
			if (TakeItems(addItems, new int[] { request.item_id, count }, NO_ITEMS, taken))
			{
				replies.AddRange(taken);
			}
			else if (item == null || (int)item.GetRowField(ExlField_Item.IFSell) != 1)
			{
				replies.AddRange(taken);
				return false;
			}
			else if (!PayGold(role, (int)item.GetRowField(ExlField_Item.Cost) * count, replies))
			{
				return false;
			}
			return Cut(queue, ExlField_Item.GetItemTime(request.item_id) * count, replies);
		}

		/// <summary>
		/// The speed-up window's one-key button (QueueTimeSpeedUp.ClickOneKeySpeedUp, C2S_TIME_QUEUE_PUSH_TO_PASS
		/// with only the queue): the items that its window chooses (QueueTimeOneKeySpeedUpUI.InitUseItem)
		/// for the time it shows (QueueTimeSpeedUp.GetLastTime: for a building queue less the free time,
		/// plus GameConfig 231's Arg1): of the bag's speed-up items (SPEED_UP_TYPE), again and again the
		/// one that cuts most while cutting less than the time left, as many as fit and are owned. They
		/// leave the bag (none chosen is refused with the not-enough-items code), then their time comes
		/// off, as SpeedUp's. True when the queue is to end now (the caller ends it).
		/// </summary>
		public static bool OneKey(PBQueueTimeInfo queue, PBRoleInfo role, Func<int, int, List<KeyValuePair<int, object>>> addItems, List<KeyValuePair<int, object>> replies)
		{
			long left = queue.endTime - Now();
			if (queue.type == (int)QueueTimeType.QUEUE_BUILDING)
			{
				left += int.Parse(ExlField_GameConfig.GetArg1(231)) - FreeTime(role);
			}
			// the owned speed-up items (the time each cuts, id, count), by their time
			List<int[]> owned = new List<int[]>();
			for (int i = 0; addItems != null && i < ExlDataMgr.Item.GetRowCount(); i++)
			{
				ExlRow row = ExlDataMgr.Item.GetRowByIndex(i);
				if ((int)row.GetRowField(ExlField_Item.ItemType) == SPEED_UP_TYPE)
				{
					// giving none tells the count in the bag
					int id = (int)row.GetRowField(ExlField_Item.ItemID);
					owned.Add(new int[] { (int)row.GetRowField(ExlField_Item.Arg1), id, ((S2CItemUpdate)addItems(id, 0)[0].Value).num });
				}
			}
			owned.Sort((a, b) => a[0].CompareTo(b[0]));
			List<int> chosen = new List<int>();
			int cut = 0;
			int[] item;
			while ((item = owned.FindLast(o => o[0] < left && o[2] > 0)) != null)
			{
				int count = (int)Math.Min(left / item[0], item[2]);
				item[2] -= count;
				left -= (long)item[0] * count;
				cut += item[0] * count;
				chosen.AddRange(new int[] { item[1], count });
			}
			if (chosen.Count == 0)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_ITEMS }));
				return false;
			}
			if (!TakeItems(addItems, chosen.ToArray(), NO_ITEMS, replies))
			{
				return false;
			}
			return Cut(queue, cut, replies);
		}

		/// <summary>A speed-up's seconds come off the queue; true when it is to end now, else the client is told its new end.</summary>
		private static bool Cut(PBQueueTimeInfo queue, int seconds, List<KeyValuePair<int, object>> replies)
		{
			queue.endTime -= seconds;
			if (queue.endTime > Now())
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
				return false;
			}
			return true;
		}

		/// <summary>
		/// The free time of the role's VIP level while its VIP time runs, else VIP 0's (VIPMgr.GetVIPLimit:
		/// the VIPLimit table's FreeTime).
		/// </summary>
		public static int FreeTime(PBRoleInfo role)
		{
			return ExlField_VIPLimit.GetVIPLimit(role != null && role.vip_expire_time > Now() ? role.vip_level : 0, VIPEnum.FREE_TIME);
		}

		/// <summary>
		/// The finish button's price (QueueTimeBuildList.SetNeedGold): the speed-up items that cover
		/// the time left (ItemInstantCost), for a building queue only that past the free time (FreeTime
		/// + 1, none within it), at the AccelerateDiscounts discount, plus for a building
		/// queue the GameConfig CONFIG_FILLMONEY_IMMEDIATELY charge.
		/// </summary>
		public static int FinishGold(PBQueueTimeInfo queue, PBRoleInfo role)
		{
			int left = queue.endTime - Now();
			if (queue.type == (int)QueueTimeType.QUEUE_BUILDING)
			{
				left -= FreeTime(role) + 1;
			}
			int gold = ExlField_AccelerateDiscounts.GetDisCount(ExlField_ItemInstantCost.GetCostGoldByTime(left));
			if (queue.type == (int)QueueTimeType.QUEUE_BUILDING)
			{
				gold += int.Parse(ExlField_GameConfig.GetArg1((int)GameConfig_ConfigID.CONFIG_FILLMONEY_IMMEDIATELY));
			}
			return gold;
		}


		private void Finish(PBQueueTimeInfo queue, List<KeyValuePair<int, object>> replies)
		{
			_Queues.Remove(queue);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue));
			S2CBuildingInfo building;
			if (queue.type == (int)QueueTimeType.QUEUE_BUILDING && _Lands.TryGetValue(int.Parse(queue.args.values[0]), out building))
			{
				if (building.state == (int)EBuildingState.EREMOVEING)
				{
					Empty(building, replies);
					return;
				}
				building.level = int.Parse(queue.args.values[2]);
				building.state = (int)EBuildingState.ENORMAL;
				Built(building);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
				QuestsDone(replies);
				BoostsChanged(replies);
			}
		}

		/// <summary>
		/// A running building queue's cancel (the stop buttons of its bar, QueueTimeBuildList, and of the
		/// city's queue rows, CommQueueTime): the queue goes; a land being built is empty again, one
		/// being upgraded or taken down keeps its level; a build's or upgrade's resources (its level's
		/// NeedNum_1..3, as Pay took them) come back.
		/// </summary>
		private void Cancel(PBQueueTimeInfo queue, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			S2CBuildingInfo building;
			if (queue == null || !_Lands.TryGetValue(int.Parse(queue.args.values[0]), out building))
			{
				return;
			}
			_Queues.Remove(queue);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeDelete, queue));
			for (int resource = 0; role != null && building.state != (int)EBuildingState.EREMOVEING && resource < NEED_COLUMNS.Length; resource++)
			{
				int paid = LevelValue(building.type, int.Parse(queue.args.values[2]), NEED_COLUMNS[resource], 0);
				if (paid > 0)
				{
					ChangeResource(role, resource, paid, replies);
				}
			}
			if (building.state == (int)EBuildingState.EBUILDING)
			{
				Empty(building, replies);
				return;
			}
			building.state = (int)EBuildingState.ENORMAL;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
		}

		private void Empty(S2CBuildingInfo land, List<KeyValuePair<int, object>> replies)
		{
			land.is_empty = true;
			land.type = 0;
			land.level = 0;
			land.state = 0;
			land.summary_time = 0;
			_Produced.Remove(land.id);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(land)));
			BoostsChanged(replies);
		}

		/// <summary>
		/// "setbuilding type level" sets the level of the city's building of that type (the GmCmd
		/// table's Building command); "burn" sets the wall on fire, as a lost defence does, for the
		/// GameConfig 184 time (Arg1) and tells the client; other commands are taken without answer.
		/// </summary>
		private void Gm(C2SGM request, List<KeyValuePair<int, object>> replies)
		{
			int type = 0;
			int level = 2;
			// the GM panel writes a parameter of 2 as "all" (GMItemBean.GetGmCmdStr): in the type's place every
			// building, in the level's place level 2
			bool all = request.command_args.Count >= 2 && request.command_args[0] == "all";
			if (request.command == "setbuilding" && request.command_args.Count >= 2
				&& (all || int.TryParse(request.command_args[0], out type)) && (request.command_args[1] == "all" || int.TryParse(request.command_args[1], out level)))
			{
				foreach (S2CBuildingInfo building in _Lands.Values)
				{
					if (!building.is_empty && (all || building.type == type))
					{
						building.level = level;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
					}
				}
				BoostsChanged(replies);
			}
			else if (request.command == "burn")
			{
				_BurnStart = Now();
				_BurnEnd = _BurnStart + int.Parse(ExlField_GameConfig.GetArg1(184));
				replies.Add(Reply(S2C_ActionEnumEnum.s2cDefenceInfo, new S2CCityDefenceInfo { defenceInfo = Defence() }));
			}
		}

		/// <summary>
		/// The wall holds at most the Defend value of the dock's level (DockUP table); it only
		/// rises by repairs. A fire burns until its end time or until it is put out.
		/// </summary>
		private PBCityDefence Defence()
		{
			int limit = 0;
			foreach (S2CBuildingInfo land in _Lands.Values)
			{
				if (!land.is_empty && land.type == (int)BuildingType.Dock)
				{
					for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
					{
						ExlRow row = ExlDataMgr.DockUP.GetRowByIndex(i);
						if ((int)row.GetRowField(ExlField_DockUP.Level) == land.level)
						{
							limit = (int)row.GetRowField(ExlField_DockUP.Defend);
						}
					}
				}
			}
			_DefenceValue = Math.Min(_DefenceValue, limit);
			PBCityDefence defence = new PBCityDefence { defenceValue = _DefenceValue, defenceLimit = limit, defenceState = 1 };
			if (_BurnEnd > Now())
			{
				defence.defenceState = WALL_BURNING;
				defence.stateStartTime = _BurnStart;
				defence.stateEndTime = _BurnEnd;
				defence.stateKeepTime = _BurnEnd - _BurnStart;
			}
			return defence;
		}

		/// <summary>
		/// A repair adds the GameConfig 184 amount (Arg3), up to the limit, and may not be repeated
		/// for the cooldown (Arg4 seconds).
		/// </summary>
		private void RepairDefence(C2SCityDefenceIncr request, List<KeyValuePair<int, object>> replies)
		{
			if (_DefenceIncrCD > Now())
			{
				return;
			}
			int limit = Defence().defenceLimit;
			_DefenceValue = Math.Min(limit, _DefenceValue + int.Parse(ExlField_GameConfig.GetArg3(184)) * Math.Max(request.incrCount, 1));
			_DefenceIncrCD = Now() + int.Parse(ExlField_GameConfig.GetArg4(184));
			replies.Add(Reply(S2C_ActionEnumEnum.s2cDefenceIncr, new S2CCityDefenceIncr { defenceInfo = Defence(), cityDefenceIncrCD = _DefenceIncrCD }));
		}

		private S2CMissionInfo Mission(int id)
		{
			ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(id);
			return new S2CMissionInfo { id = id, state = _Quests[id], group = row == null ? 0 : (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) };
		}

		/// <summary>
		/// Whether the city fulfils a quest's condition: a building of type arg1 built (1001), or at
		/// level arg2 (1002).
		/// </summary>
		private bool Met(int questType, string arg1, int arg2)
		{
			int type;
			int level = questType == QUEST_BUILDING_LEVEL ? arg2 : 1;
			if ((questType != QUEST_BUILD && questType != QUEST_BUILDING_LEVEL) || !int.TryParse(arg1, out type))
			{
				return false;
			}
			foreach (S2CBuildingInfo land in _Lands.Values)
			{
				if (!land.is_empty && land.type == type && land.level >= level)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// After a build or upgrade: the main quests and the chapter's tasks that the city now
		/// fulfils are done, told to the client (the quest's progress, then the quest done; the
		/// task with its reward to take).
		/// </summary>
		private void QuestsDone(List<KeyValuePair<int, object>> replies)
		{
			for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
			{
				ExlRow row = ExlDataMgr.EmpireQuest.GetRowByIndex(i);
				int id = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestID);
				int type = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
				string arg1 = row.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
				int arg2 = (int)row.GetRowField(ExlField_EmpireQuest.Arg2);
				if (_Quests[id] == QUEST_OPEN && Met(type, arg1, arg2))
				{
					_Quests[id] = QUEST_DONE;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CUpdateQuestProgress, new S2CMissionRequire { type = type, arg1 = arg1, arg2 = arg2 }));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMainMissionResp, Mission(id)));
				}
			}
			foreach (S2CEpicMission task in _Tasks)
			{
				if (task.state == 0 && TaskMet(task.missionId))
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CTaskUpdate, Copy(task)));
				}
			}
		}

		/// <summary>
		/// A main quest's reward (EmpireQuest RewardGold, RewardEnergy, RewardOil, RewardUranium,
		/// RewardItem and Num), given to the role: the list the reward message shows.
		/// </summary>
		private PBRewardList QuestReward(int id, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(id);
			PBRewardList rewards = new PBRewardList();
			int gold = (int)row.GetRowField(ExlField_EmpireQuest.RewardGold);
			if (gold > 0 && role != null)
			{
				role.gold += gold;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
				rewards.reward.Add(new PBReward { type = (int)GameReward.RES_COIN, arg1 = gold });
			}
			int[] amounts =
			{
				(int)row.GetRowField(ExlField_EmpireQuest.RewardEnergy),
				(int)row.GetRowField(ExlField_EmpireQuest.RewardOil),
				(int)row.GetRowField(ExlField_EmpireQuest.RewardUranium),
			};
			for (int resource = 0; resource < amounts.Length; resource++)
			{
				GiveResource(role, resource, amounts[resource], rewards, replies);
			}
			GiveItems((int)row.GetRowField(ExlField_EmpireQuest.RewardItem), (int)row.GetRowField(ExlField_EmpireQuest.Num), rewards, replies);
			return rewards;
		}

		private void GiveResource(PBRoleInfo role, int resource, int amount, PBRewardList rewards, List<KeyValuePair<int, object>> replies)
		{
			if (amount > 0 && role != null)
			{
				ChangeResource(role, resource, amount, replies);
				rewards.reward.Add(new PBReward { type = REWARD_TYPES[resource], arg1 = amount });
			}
		}

		private void GiveItems(int item, int count, PBRewardList rewards, List<KeyValuePair<int, object>> replies)
		{
			if (item > 0 && count > 0 && AddItems != null)
			{
				replies.AddRange(AddItems(item, count));
				rewards.reward.Add(new PBReward { type = (int)GameReward.ITEM, arg1 = item, arg2 = count });
			}
		}

		/// <summary>
		/// The chapter's tasks (the EpicQuest rows of its EpicGroup), those the city already
		/// fulfils done.
		/// </summary>
		private void StartChapter(int chapter)
		{
			_Chapter = chapter;
			_Tasks.Clear();
			for (int i = 0; i < ExlDataMgr.EpicQuest.GetRowCount(); i++)
			{
				ExlRow row = ExlDataMgr.EpicQuest.GetRowByIndex(i);
				if ((int)row.GetRowField(ExlField_EpicQuest.EpicGroup) == chapter)
				{
					S2CEpicMission task = new S2CEpicMission { missionId = (int)row.GetRowField(ExlField_EpicQuest.EpicQuestID) };
					TaskMet(task.missionId, task);
					_Tasks.Add(task);
				}
			}
		}

		/// <summary>
		/// Whether the city fulfils the chapter task (its EpicQuestType, Arg1, Arg2 as a main
		/// quest's); a task newly done gets its reward to take.
		/// </summary>
		private bool TaskMet(int id, S2CEpicMission task = null)
		{
			ExlRow row = ExlDataMgr.EpicQuest.GetRowById(id);
			task = task ?? _Tasks.Find(t => t.missionId == id);
			if (row == null || task == null || task.state != 0
				|| !Met((int)row.GetRowField(ExlField_EpicQuest.EpicQuestType), row.GetRowField(ExlField_EpicQuest.Arg1).ToString(), (int)row.GetRowField(ExlField_EpicQuest.Arg2)))
			{
				return false;
			}
			task.state = 1;
			task.progress = (int)row.GetRowField(ExlField_EpicQuest.Arg2);
			task.rewardState = TASK_REWARD_READY;
			return true;
		}

		private S2CEpicMissions Tasks()
		{
			S2CEpicMissions tasks = new S2CEpicMissions { groupId = _Chapter };
			tasks.mission.AddRange(_Tasks.ConvertAll(Copy));
			return tasks;
		}

		/// <summary>
		/// A done task's reward (TaskNeedItem.GetbtnRew): its Reward_Type and Reward_NUM, as the
		/// chapter screen shows them (GetItem: 2 uranium, 3 oil, any other electricity).
		/// </summary>
		private void TaskReward(int id, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			S2CEpicMission task = _Tasks.Find(t => t.missionId == id);
			if (task == null || task.rewardState != TASK_REWARD_READY)
			{
				return;
			}
			task.rewardState = TASK_REWARD_TAKEN;
			ExlRow row = ExlDataMgr.EpicQuest.GetRowById(id);
			string[] types = row.GetRowField(ExlField_EpicQuest.Reward_Type).ToString().Split('|');
			string[] nums = row.GetRowField(ExlField_EpicQuest.Reward_NUM).ToString().Split('|');
			PBRewardList rewards = new PBRewardList();
			for (int i = 0; i < types.Length && i < nums.Length; i++)
			{
				int type = int.Parse(types[i]);
				GiveResource(role, type == 2 ? 2 : type == 3 ? 1 : 0, int.Parse(nums[i]), rewards, replies);
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CTaskUpdate, Copy(task)));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CetReward, rewards));
		}

		/// <summary>
		/// The chapter's reward (SectionTaskFinishUI.GetAllReward) once each of its tasks' rewards is
		/// taken: the EpicGroup's items (Reward_ID, Reward_NUM), then the next chapter's tasks (none
		/// after the last).
		/// </summary>
		private void ChapterReward(List<KeyValuePair<int, object>> replies)
		{
			ExlRow group = ExlDataMgr.EpicGroup.GetRowById(_Chapter);
			if (group == null || _Tasks.Count == 0 || _Tasks.Exists(t => t.rewardState != TASK_REWARD_TAKEN))
			{
				return;
			}
			string[] items = group.GetRowField(ExlField_EpicGroup.Reward_ID).ToString().Split('|');
			string[] nums = group.GetRowField(ExlField_EpicGroup.Reward_NUM).ToString().Split('|');
			for (int i = 0; i < items.Length && i < nums.Length; i++)
			{
				GiveItems(int.Parse(items[i]), int.Parse(nums[i]), new PBRewardList(), replies);
			}
			StartChapter(_Chapter + 1);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllTask, Tasks()));
		}

		private static S2CEpicMission Copy(S2CEpicMission task)
		{
			return new S2CEpicMission { missionId = task.missionId, state = task.state, progress = task.progress, rewardState = task.rewardState };
		}

		private PBQueueTimeInfo FindQueue(int type, int index)
		{
			return _Queues.Find(q => q.type == type && q.index == index);
		}


		private static S2CBuildingInfo Copy(S2CBuildingInfo land)
		{
			return new S2CBuildingInfo { id = land.id, is_empty = land.is_empty, type = land.type, level = land.level, state = land.state, unlock = land.unlock, summary_time = land.summary_time };
		}
	}
}
