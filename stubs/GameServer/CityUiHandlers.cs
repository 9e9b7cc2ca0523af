// Stands in for the game server's city part (not rebuilt): the city of the role, its building
// queues, the buffs of used items, the city's defence and its fire, the tutorial steps done, and the
// GM commands. Answer(request id, body, role) gives the replies (reply id, message) of one request,
// from the request, this state and the role's gold; StandInServer sends them to the client.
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

		/// <summary>The error code of a refused build or upgrade (GameProcessMsg.S2CErrorCode).</summary>
		public const int BUILD_FAILED = -10100;

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_BUILD,
			C2S_ActionEnumEnum.C2S_UPGRADE,
			C2S_ActionEnumEnum.C2S_DESTROY,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER,
			C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH,
			C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE,
			C2S_ActionEnumEnum.C2S_GM_COMMAND,
			C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INFO,
			C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INCR,
			C2S_ActionEnumEnum.C2S_CITY_DEFENCE_OUTFIRE,
		};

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
			lock (_Lock)
			{
				return IntMap(_Guides);
			}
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
		/// The buff of an item the bag has given up (C2S_ITEM_USE, answered by the bag's part): an
		/// item whose Arg2 names a boost gives it with the value Arg3 (as BufferItem reads them) for
		/// Arg1 seconds per item; a running buff of that boost is lengthened.
		/// </summary>
		public List<KeyValuePair<int, object>> ItemUsed(int itemId, int count)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
			if (item == null || (int)item.GetRowField(ExlField_Item.Arg2) <= 0)
			{
				return replies;
			}
			lock (_Lock)
			{
				PBBoostsLimitCount buff;
				int boost = (int)item.GetRowField(ExlField_Item.Arg2);
				if (!_Buffs.TryGetValue(boost, out buff) || buff.end_time <= Now())
				{
					buff = new PBBoostsLimitCount { id = boost, begin_time = Now(), end_time = Now() };
					_Buffs[boost] = buff;
				}
				buff.end_time += (int)item.GetRowField(ExlField_Item.Arg1) * Math.Max(count, 1);
				buff.count = (int)item.GetRowField(ExlField_Item.Arg3);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CBufferUpdate, buff));
			}
			return replies;
		}

		/// <summary>
		/// What the server does by itself as time passes (called about once a second for each role in
		/// the game): the messages to push to the role.
		/// </summary>
		public List<KeyValuePair<int, object>> Tick(PBRoleInfo role)
		{
			return new List<KeyValuePair<int, object>>();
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
						if (build.opt_type != 1 && BuilderBusy(replies))
						{
							break;
						}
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
						if (upgrade.opt_type != 1 && BuilderBusy(replies))
						{
							break;
						}
						if (_Lands.TryGetValue(upgrade.land_id, out building) && !building.is_empty && building.state == (int)EBuildingState.ENORMAL)
						{
							StartWork(building, EBuildingState.EUPGRADEING, upgrade.opt_type, replies);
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
							Empty(removed, replies);
						}
						else if (!BuilderBusy(replies))
						{
							StartWork(removed, EBuildingState.EREMOVEING, destroy.opt_type, replies);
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
					case C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH:
						C2SBuyFinshTimeQueue buy = Read<C2SBuyFinshTimeQueue>(body);
						PBQueueTimeInfo bought = FindQueue(buy.queue_type, buy.queue_index);
						if (bought != null && PayGold(role, FinishGold(bought), replies))
						{
							Finish(bought, replies);
						}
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
				}
			}
			return replies;
		}

		/// <summary>
		/// opt_type 1 pays gold and finishes at once; otherwise a building queue (type 1, args: land
		/// id, building type, level it goes to, builder slot) runs for the level's time. A
		/// demolition (BuildingDeconstructUI) runs for the time of the building's own level.
		/// </summary>
		private void StartWork(S2CBuildingInfo building, EBuildingState state, int optType, List<KeyValuePair<int, object>> replies)
		{
			int toLevel = state == EBuildingState.EREMOVEING ? building.level : building.level + 1;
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
			queue.endTime = queue.beginTime + BuildSeconds(building.type, toLevel);
			queue.finalTime = queue.endTime;
			queue.args = new PBStrings();
			queue.args.values.AddRange(new string[] { building.id.ToString(), building.type.ToString(), toLevel.ToString(), "1" });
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
			ExlRow building = ExlDataMgr.Building.GetRowById(type);
			ExlData levels = building == null ? null : ExlDataMgr.GetDataByName((string)building.GetRowField(ExlField_Building.Upgrade));
			int levelIndex;
			int timeIndex;
			if (levels != null && levels.GetFieldByName("Level", out levelIndex) && levels.GetFieldByName("OriginalTime", out timeIndex))
			{
				for (int i = 0; i < levels.GetRowCount(); i++)
				{
					if ((int)levels.GetRowByIndex(i).GetRowField(levelIndex) == level)
					{
						return (int)levels.GetRowByIndex(i).GetRowField(timeIndex);
					}
				}
			}
			return BUILD_SECONDS_PER_LEVEL * level;
		}

		/// <summary>
		/// One builder: a timed build or upgrade waits for the running building queue to end
		/// (CityBuildNeedChecker.CheckNeedQueueTime on the client).
		/// </summary>
		private bool BuilderBusy(List<KeyValuePair<int, object>> replies)
		{
			if (!_Queues.Exists(q => q.type == (int)QueueTimeType.QUEUE_BUILDING))
			{
				return false;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = BUILD_FAILED }));
			return true;
		}

		/// <summary>
		/// speed_type 1 uses items (each takes its Arg1 seconds of the Item table); 2 (free) finishes
		/// the queue when no more than the free time of the VIPLimit table (VIP 0) is left.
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
				queue.endTime -= ExlField_Item.GetItemTime(request.item_id) * Math.Max(request.item_num, 1);
				if (queue.endTime > Now())
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
					return;
				}
			}
			else if (request.speed_type != 2 || queue.endTime - Now() > ExlField_VIPLimit.GetVIPLimit(0, VIPEnum.FREE_TIME))
			{
				return;
			}
			Finish(queue, replies);
		}

		/// <summary>
		/// The finish button's price (QueueTimeBuildList.SetNeedGold): the speed-up items that cover
		/// the time left (ItemInstantCost), at the AccelerateDiscounts discount, plus for a building
		/// queue the GameConfig CONFIG_FILLMONEY_IMMEDIATELY charge.
		/// </summary>
		private static int FinishGold(PBQueueTimeInfo queue)
		{
			int gold = ExlField_AccelerateDiscounts.GetDisCount(ExlField_ItemInstantCost.GetCostGoldByTime(queue.endTime - Now()));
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
				replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
			}
		}

		private void Empty(S2CBuildingInfo land, List<KeyValuePair<int, object>> replies)
		{
			land.is_empty = true;
			land.type = 0;
			land.level = 0;
			land.state = 0;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(land)));
		}

		/// <summary>
		/// "setbuilding type level" sets the level of the city's building of that type (the GmCmd
		/// table's Building command); "burn" sets the wall on fire, as a lost defence does, for the
		/// GameConfig 184 time (Arg1) and tells the client; other commands are taken without answer.
		/// </summary>
		private void Gm(C2SGM request, List<KeyValuePair<int, object>> replies)
		{
			int type = 0;
			int level;
			// the GM panel writes a type of 2 as "all" (GMItemBean.GetGmCmdStr): every building
			bool all = request.command_args.Count >= 2 && request.command_args[0] == "all";
			if (request.command == "setbuilding" && request.command_args.Count >= 2
				&& (all || int.TryParse(request.command_args[0], out type)) && int.TryParse(request.command_args[1], out level))
			{
				foreach (S2CBuildingInfo building in _Lands.Values)
				{
					if (!building.is_empty && (all || building.type == type))
					{
						building.level = level;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetBuildingInfo, Copy(building)));
					}
				}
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

		private PBQueueTimeInfo FindQueue(int type, int index)
		{
			return _Queues.Find(q => q.type == type && q.index == index);
		}


		private static S2CBuildingInfo Copy(S2CBuildingInfo land)
		{
			return new S2CBuildingInfo { id = land.id, is_empty = land.is_empty, type = land.type, level = land.level, state = land.state, unlock = land.unlock };
		}
	}
}
