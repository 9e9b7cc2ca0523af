// Stands in for the game server's events and shop part (not rebuilt): the lucky wheel (its sixteen
// slots and chests), the daily missions of the role (offered, under way, finished, reward taken)
// and the day's activity points they earn (and the boxes those open), the bag (items used, bought
// for gold, chests opened, VIP points and time), the black market, the munitions exchange, the
// capsule toys, the seven days' login rewards, the new role's 24-hour gift pack and the orders of
// the pay screens (never paid here: no store's receipt ever reaches this server).
// Answer(request id, body, role) gives the replies (reply id, message) of one request, from the
// request, this state and the role (gold, VIP); StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
			C2S_ActionEnumEnum.C2S_ITEM_USE,
			C2S_ActionEnumEnum.C2S_BUY_MALL,
			C2S_ActionEnumEnum.C2S_EXCHANGE_INFOS_NEW,
			C2S_ActionEnumEnum.C2S_EXCHANGE_SHOP_NEW,
			C2S_ActionEnumEnum.C2S_LOAD_GASHAPON_INFO,
			C2S_ActionEnumEnum.C2S_SYNC_GASHAPON_NUM,
			C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON,
			C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD_NEW,
			C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO,
			C2S_ActionEnumEnum.C2S_BORN_PAY_GIFT,
			C2S_ActionEnumEnum.C2S_BLACK_MARKEY_TIME_REF,
			C2S_ActionEnumEnum.C2S_BLACK_MARKEY_BUY,
			C2S_ActionEnumEnum.C2S_ANIMATE_PANE,
			C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE,
		};

		/// <summary>The BehaviorAndScore row of a daily mission's reward taken: its GetPoints each time, up to Arg3 times a day.</summary>
		public const int MISSION_BEHAVIOUR = 1;

		/// <summary>Goods the black market lays out, and the hours until it restocks with the next ones of the BlackGoods table.</summary>
		public const int BLACK_SLOTS = 3;
		public const int BLACK_HOURS = 6;

		/// <summary>The gift pack a new role is offered for its first GIFT_HOURS hours: item id, count.</summary>
		public static readonly int[][] GIFT = { new int[] { 1002, 5 }, new int[] { 2001, 3 } };
		public const int GIFT_HOURS = 24;

		/// <summary>Days of login rewards (LoginRewardMgr counts seven): day d unlocks d - 1 days after the role's start.</summary>
		public const int LOGIN_DAYS = 7;

		/// <summary>The bag of a new role: item id, count (a chest of the Chest table, munitions coins).</summary>
		public static readonly int[][] BAG = { new int[] { 3001, 2 }, new int[] { 4001, 30 } };

		/// <summary>The bag type of items (Game.BackPackStaple: 1).</summary>
		public const int BAG_ITEMS = 1;

		/// <summary>ItemBox rows of the VIP items (ItemCommon.ItemArryType): each gives Arg1 VIP points, or Arg1 seconds of VIP.</summary>
		public const int VIP_POINT_BOX = 21;
		public const int VIP_TIME_BOX = 22;

		/// <summary>The reward type of items (PBReward.type, as MunitionStoreMgr credits them).</summary>
		public const int REWARD_ITEM = 7;

		/// <summary>Item type of a chest whose contents the Chest table fixes (ItemChestReward: type 30, Arg1 1).</summary>
		public const int CHEST_TYPE = 30;

		/// <summary>Error codes of a refused request: not enough gold (ZeroGoldBuyUI), not enough items, limit reached (MunitionsShop).</summary>
		public const int NO_GOLD = -10100;
		public const int NO_ITEMS = -127151;
		public const int LIMIT_REACHED = -127146;

		/// <summary>Capsule toy boxes of a new role: its EggItem row (the box's egg and orderId, whose ItemId it holds), pulls in it.</summary>
		public static readonly int[][] CAPSULES = { new int[] { 1, 3 }, new int[] { 2, 2 } };

		/// <summary>Free capsule toy pulls a day; a pull after them costs the gold of EggConfig row 5, many pulls that times their number times row 6's discount (in ten-thousandths), as CapsuleToysPanel shows.</summary>
		public const int CAPSULE_FREE = 1;
		public const int CAPSULE_GOLD_ROW = 5;
		public const int CAPSULE_DISCOUNT_ROW = 6;

		/// <summary>What an item used does beyond the bag (its buff: CityUiHandlers.ItemUsed, joined by StandInServer): the replies for item id, count.</summary>
		public Func<int, int, List<KeyValuePair<int, object>>> ItemUsed;

		private readonly object _Lock = new object();
		private readonly List<S2CDailyMissionInfo> _Missions = new List<S2CDailyMissionInfo>();
		private readonly Dictionary<int, DateTime> _MissionEnds = new Dictionary<int, DateTime>();
		private readonly Dictionary<int, int> _Bag = new Dictionary<int, int>();
		private readonly Dictionary<int, int> _Exchanged = new Dictionary<int, int>();
		private readonly Dictionary<int, int> _FirstExchange = new Dictionary<int, int>();
		private readonly List<PBGashapon> _Capsules = new List<PBGashapon>();
		private readonly List<PBGashaponRecord> _CapsuleRecords = new List<PBGashaponRecord>();
		private int _CapsuleFree = CAPSULE_FREE;
		private readonly DateTime _Start = DateTime.UtcNow;
		private readonly List<int> _LoginRewards = new List<int>();
		private readonly List<string> _Orders = new List<string>();
		private readonly List<int> _BlackGoods = new List<int>();
		private DateTime _BlackNext = DateTime.MinValue;
		private int _BlackRound;
		private DateTime _ActiveDay = DateTime.UtcNow.Date;
		private readonly Dictionary<int, int> _ActivePoints = new Dictionary<int, int>();
		private readonly List<int> _ActiveBoxes = new List<int>();

		public EventsShopHandlers()
		{
			foreach (int[] mission in MISSIONS)
			{
				_Missions.Add(new S2CDailyMissionInfo { id = mission[0], type = mission[1], state = (int)QuestState.QUEST_STATE_INIT });
			}
			foreach (int[] item in BAG)
			{
				_Bag[item[0]] = item[1];
			}
			foreach (int[] box in CAPSULES)
			{
				_Capsules.Add(new PBGashapon { eggId = box[0], itemId = (int)ExlDataMgr.EggItem.GetRowById(box[0]).GetRowField(ExlField_EggItem.ID), itemNum = box[1], orderId = box[0] });
			}
		}

		/// <summary>What the after-enter-game answer carries: the role's bag of items.</summary>
		public List<PBAllBags> Bags()
		{
			lock (_Lock)
			{
				PBAllBags items = new PBAllBags { type = BAG_ITEMS };
				foreach (KeyValuePair<int, int> item in _Bag)
				{
					items.items.Add(new PBItem { item_id = item.Key, num = item.Value });
				}
				return new List<PBAllBags> { items };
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

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role = null)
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
							Earn(MISSION_BEHAVIOUR, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_ITEM_USE:
						Use(Read<PBIntKeyValue>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_BUY_MALL:
						Buy(Read<PBIntKeyValue>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_EXCHANGE_INFOS_NEW:
						S2CExchangeInfosNew infos = new S2CExchangeInfosNew();
						foreach (KeyValuePair<int, int> made in _Exchanged)
						{
							infos.infos.Add(new PBIntKeyValue { key = made.Key, value = made.Value });
							infos.firstExchangeTimes.Add(new PBIntKeyValue { key = made.Key, value = _FirstExchange[made.Key] });
						}
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CExchangeUIPanelNew, infos));
						break;
					case C2S_ActionEnumEnum.C2S_EXCHANGE_SHOP_NEW:
						Exchange(Read<C2SExchangeShop>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_LOAD_GASHAPON_INFO:
						S2CLoadGashaponInfo capsules = new S2CLoadGashaponInfo();
						capsules.gashaponList.AddRange(_Capsules.ConvertAll(Copy));
						capsules.records.AddRange(_CapsuleRecords);
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.s2cCapsuleToysInfo, capsules));
						break;
					case C2S_ActionEnumEnum.C2S_SYNC_GASHAPON_NUM:
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.s2cCapsuleToysTimes, CapsuleTimes()));
						break;
					case C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD_NEW:
						// a day unlocked and not taken gives its reward; either way the rewards' state
						// follows, which sets right the day the screen has marked taken (LoginRewardItem)
						int day = Read<PBInt>(body).value;
						ExlRow reward = ExlDataMgr.LoginReward.GetRowById(day);
						if (reward != null && day < LockedDay() && !_LoginRewards.Contains(day))
						{
							_LoginRewards.Add(day);
							PBReward got = new PBReward { type = (int)reward.GetRowField(ExlField_LoginReward.ItemType), arg1 = (int)reward.GetRowField(ExlField_LoginReward.ItemId), arg2 = (int)reward.GetRowField(ExlField_LoginReward.ItemNumber) };
							Add((int)got.arg1, got.arg2, replies);
							replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CGetLoginRewardRespNew, got));
						}
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CLoginRewardNew, Logins()));
						break;
					case C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO:
						// the order the store's receipt would name; it stays open, as no receipt comes
						_Orders.Add("order-" + (_Orders.Count + 1));
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.GetPayThroughArg, new PBString { value = _Orders[_Orders.Count - 1] }));
						break;
					case C2S_ActionEnumEnum.C2S_BORN_PAY_GIFT:
						S2CBornPayGift gift = new S2CBornPayGift();
						int left = (int)(_Start.AddHours(GIFT_HOURS) - DateTime.UtcNow).TotalSeconds;
						if (left > 0)
						{
							gift.isCurrentShow = 1;
							gift.time = left;
							foreach (int[] item in GIFT)
							{
								gift.reward.Add(new PBReward { type = REWARD_ITEM, arg1 = item[0], arg2 = item[1] });
							}
						}
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CBornPayGift, gift));
						break;
					case C2S_ActionEnumEnum.C2S_BLACK_MARKEY_TIME_REF:
						if (DateTime.UtcNow >= _BlackNext)
						{
							Restock();
						}
						S2CBlackMarket market = new S2CBlackMarket { refTime = new DateTimeOffset(_BlackNext).ToUnixTimeSeconds() };
						market.goodId.AddRange(_BlackGoods);
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.InitBlackMarketGoods, market));
						break;
					case C2S_ActionEnumEnum.C2S_BLACK_MARKEY_BUY:
						BuyBlack(Read<PBInt>(body).value, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_ANIMATE_PANE:
						NewDay();
						S2CAnimateInfo active = new S2CAnimateInfo { beginTime = new DateTimeOffset(_ActiveDay).ToUnixTimeSeconds() };
						active.receive.AddRange(_ActiveBoxes.ConvertAll(box => new PBIntKeyValue { key = box, value = 1 }));
						foreach (KeyValuePair<int, int> points in _ActivePoints)
						{
							active.idAndScore.Add(new PBIntKeyValue { key = points.Key, value = points.Value });
						}
						replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CGetActiveDaily, active));
						break;
					case C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE:
						OpenActiveBox(Read<PBInt>(body).value, replies);
						break;
					case C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON:
						Pull(Read<C2SExtractGashapon>(body).type == 2 ? 10 : 1, role, replies);
						break;
				}
			}
			return replies;
		}

		/// <summary>What the login answer carries: the login rewards (S2CLoginRewardNew), also sent after each one taken.</summary>
		public S2CContinueRewardInfo LoginRewards()
		{
			lock (_Lock)
			{
				return Logins();
			}
		}

		private S2CContinueRewardInfo Logins()
		{
			S2CContinueRewardInfo info = new S2CContinueRewardInfo { receiveId = LockedDay(), isUnlock = true };
			info.beginTime = new DateTimeOffset(_Start.AddDays(info.receiveId - 1)).ToUnixTimeSeconds();
			info.receiveList.AddRange(_LoginRewards);
			return info;
		}

		/// <summary>The first login reward day not unlocked yet (LOGIN_DAYS + 1 once all are).</summary>
		private int LockedDay()
		{
			return Math.Min((int)(DateTime.UtcNow - _Start).TotalDays + 2, LOGIN_DAYS + 1);
		}

		/// <summary>Uses count of an owned item; a chest (CHEST_TYPE, Arg1 1) gives its Chest row's items for each one opened.</summary>
		private void Use(PBIntKeyValue use, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow item = ExlDataMgr.Item.GetRowById(use.key);
			bool vipPoints = InBox(VIP_POINT_BOX, use.key), vipTime = InBox(VIP_TIME_BOX, use.key);
			if (item == null || use.value <= 0 || Owned(use.key) < use.value || (role == null && (vipPoints || vipTime)))
			{
				replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_ITEMS }));
				return;
			}
			Add(use.key, -use.value, replies);
			if ((int)item.GetRowField(ExlField_Item.ItemType) == CHEST_TYPE && (int)item.GetRowField(ExlField_Item.Arg1) == 1)
			{
				foreach (PBIntKeyValue content in ExlField_Chest.GetItemIdNumForBoxId(use.key))
				{
					Add(content.key, content.value * use.value, replies);
				}
			}
			int arg1 = (int)item.GetRowField(ExlField_Item.Arg1) * use.value;
			if (vipPoints)
			{
				// the points raise the VIP level to the last whose VIPLimit NeedPt they reach
				role.vip_point += arg1;
				replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.VIPPoint, new PBInt { value = role.vip_point }));
				int level = role.vip_level;
				while (ExlDataMgr.VIPLimit.GetRowById(level + 1) != null && (int)ExlDataMgr.VIPLimit.GetRowById(level + 1).GetRowField(ExlField_VIPLimit.NeedPt) <= role.vip_point)
				{
					level++;
				}
				if (level != role.vip_level)
				{
					role.vip_level = level;
					replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.VIPLevel, new PBInt { value = level }));
				}
			}
			if (vipTime)
			{
				role.vip_expire_time = Math.Max(role.vip_expire_time, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()) + arg1;
				replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.VIPTime, new PBInt { value = role.vip_expire_time }));
			}
			if (ItemUsed != null)
			{
				replies.AddRange(ItemUsed(use.key, use.value));
			}
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CItemUseSuccess, new PBIntKeyValue { key = use.key, value = use.value }));
		}

		/// <summary>Buys count of an item on sale (IFSell 1) for its Cost in gold each.</summary>
		private void Buy(PBIntKeyValue buy, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow item = ExlDataMgr.Item.GetRowById(buy.key);
			if (item == null || buy.value <= 0 || (int)item.GetRowField(ExlField_Item.IFSell) != 1)
			{
				return;
			}
			if (!Pay(role, (int)item.GetRowField(ExlField_Item.Cost) * buy.value, replies))
			{
				return;
			}
			Add(buy.key, buy.value, replies);
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CItemBuySuccess, new PBIntKeyValue { key = buy.key, value = buy.key }));
		}

		/// <summary>Takes gold from the role and tells the client its gold; without the gold (or a role) refuses with NO_GOLD.</summary>
		private static bool Pay(PBRoleInfo role, int gold, List<KeyValuePair<int, object>> replies)
		{
			if (role == null || role.gold < gold)
			{
				replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_GOLD }));
				return false;
			}
			role.gold -= gold;
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
			return true;
		}

		/// <summary>A new day (UTC) starts the activity points and boxes afresh.</summary>
		private void NewDay()
		{
			if (DateTime.UtcNow.Date != _ActiveDay)
			{
				_ActiveDay = DateTime.UtcNow.Date;
				_ActivePoints.Clear();
				_ActiveBoxes.Clear();
			}
		}

		/// <summary>A behaviour done: its GetPoints, up to GetPoints times Arg3 a day, told to the client (S2CGetActiveDailyScore).</summary>
		private void Earn(int behaviour, List<KeyValuePair<int, object>> replies)
		{
			NewDay();
			ExlRow row = ExlDataMgr.BehaviorAndScore.GetRowById(behaviour);
			int points;
			_ActivePoints.TryGetValue(behaviour, out points);
			int each = (int)row.GetRowField(ExlField_BehaviorAndScore.GetPoints);
			_ActivePoints[behaviour] = Math.Min(points + each, each * (int)row.GetRowField(ExlField_BehaviorAndScore.Arg3));
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CGetActiveDailyScore, new PBIntKeyValue { key = behaviour, value = _ActivePoints[behaviour] }));
		}

		/// <summary>An activity box (PointsCorrespondingReward row) not opened today, once the day's points reach its Target_1: its Arg1_1 items, Arg1_2 of each.</summary>
		private void OpenActiveBox(int box, List<KeyValuePair<int, object>> replies)
		{
			NewDay();
			ExlRow row = ExlDataMgr.PointsCorrespondingReward.GetRowById(box);
			if (row == null || _ActiveBoxes.Contains(box) || _ActivePoints.Values.Sum() < (int)row.GetRowField(ExlField_PointsCorrespondingReward.Target_1))
			{
				return;
			}
			_ActiveBoxes.Add(box);
			string[] items = row.GetRowField(ExlField_PointsCorrespondingReward.Arg1_1).ToString().Split('|');
			string[] nums = row.GetRowField(ExlField_PointsCorrespondingReward.Arg1_2).ToString().Split('|');
			for (int i = 0; i < items.Length && i < nums.Length; i++)
			{
				Add(int.Parse(items[i]), int.Parse(nums[i]), replies);
			}
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CGetActiveDailyReward, new S2CAnimateReceive { id = box, receiveTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() }));
		}

		/// <summary>The black market's next BLACK_SLOTS goods, in turn through the BlackGoods table, until the next restock.</summary>
		private void Restock()
		{
			ExlRow[] goods = ExlDataMgr.BlackGoods.RowList;
			_BlackGoods.Clear();
			for (int i = 0; i < BLACK_SLOTS; i++)
			{
				_BlackGoods.Add((int)goods[(_BlackRound * BLACK_SLOTS + i) % goods.Length].GetRowField(ExlField_BlackGoods.BlackGoodsID));
			}
			_BlackRound++;
			_BlackNext = DateTime.UtcNow.AddHours(BLACK_HOURS);
		}

		/// <summary>
		/// Buys the goods of a black market slot (1-based, BlackMarketItem) for its CostNUM of gold (the
		/// shipped goods' CostType 1); the slot is then empty (goods id 0) until the restock.
		/// </summary>
		private void BuyBlack(int slot, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow goods = slot >= 1 && slot <= _BlackGoods.Count ? ExlDataMgr.BlackGoods.GetRowById(_BlackGoods[slot - 1]) : null;
			if (goods == null || (int)goods.GetRowField(ExlField_BlackGoods.CostType) != 1 || !Pay(role, (int)goods.GetRowField(ExlField_BlackGoods.CostNUM), replies))
			{
				return;
			}
			_BlackGoods[slot - 1] = 0;
			Add((int)goods.GetRowField(ExlField_BlackGoods.ItemID), (int)goods.GetRowField(ExlField_BlackGoods.ItemNUM), replies);
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.UpdateBlackMarket, new PBIntKeyValue { key = slot, value = 0 }));
		}

		/// <summary>
		/// An exchange of the munitions shop: num times its ConsumeNumber of the tab's ConsumeItemID
		/// for num times ItemNumber of its ItemID, within RestrictNumber exchanges when Restrict is 1.
		/// </summary>
		private void Exchange(C2SExchangeShop exchange, List<KeyValuePair<int, object>> replies)
		{
			ExlRow row = ExlDataMgr.ExchangeConfig.GetRowById(exchange.eid);
			ExlRow tab = ExlDataMgr.ActivityTab.GetRowById(exchange.tabId);
			if (row == null || tab == null || exchange.num <= 0)
			{
				return;
			}
			int done;
			_Exchanged.TryGetValue(exchange.eid, out done);
			if ((int)row.GetRowField(ExlField_ExchangeConfig.Restrict) == 1 && done + exchange.num > (int)row.GetRowField(ExlField_ExchangeConfig.RestrictNumber))
			{
				replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
				return;
			}
			int coin = (int)tab.GetRowField(ExlField_ActivityTab.ConsumeItemID);
			int cost = (int)row.GetRowField(ExlField_ExchangeConfig.ConsumeNumber) * exchange.num;
			if (Owned(coin) < cost)
			{
				replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_ITEMS }));
				return;
			}
			Add(coin, -cost, replies);
			Add((int)row.GetRowField(ExlField_ExchangeConfig.ItemID), (int)row.GetRowField(ExlField_ExchangeConfig.ItemNumber) * exchange.num, replies);
			if (done == 0)
			{
				_FirstExchange[exchange.eid] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			}
			_Exchanged[exchange.eid] = done + exchange.num;
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CExchangeItemInfoNew, new S2CExchangeShopNew { eid = exchange.eid, exchangeNum = done + exchange.num, everyRoundNum = done + exchange.num, firstExchangeTime = _FirstExchange[exchange.eid] }));
		}

		/// <summary>
		/// Pulls of the capsule toys, box by box in turn while they hold any: one item of the box each.
		/// A single pull is free while the day's free pulls last; others cost gold (CAPSULE_GOLD_ROW).
		/// </summary>
		private void Pull(int pulls, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			pulls = Math.Min(pulls, _Capsules.Sum(box => box.itemNum));
			if (pulls == 0)
			{
				return;
			}
			if (pulls == 1 && _CapsuleFree > 0)
			{
				_CapsuleFree--;
			}
			else if (!Pay(role, (int)(int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_GOLD_ROW)) * pulls * (pulls > 1 ? int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_DISCOUNT_ROW)) / 10000.0 : 1)), replies))
			{
				return;
			}
			S2CExtractGashapon pulled = new S2CExtractGashapon();
			for (int i = 0; i < pulls; i++)
			{
				PBGashapon box = _Capsules.Find(b => b.itemNum > 0);
				box.itemNum--;
				Add(box.itemId, 1, replies);
				pulled.rewards.Add(new PBReward { type = REWARD_ITEM, arg1 = box.itemId, arg2 = 1 });
				pulled.addRecords.Add(new PBGashaponRecord { recordTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), itemId = box.itemId, itemNum = 1, orderId = box.orderId });
			}
			_CapsuleRecords.AddRange(pulled.addRecords);
			pulled.gashaponList.AddRange(_Capsules.ConvertAll(Copy));
			pulled.gashaponNum = CapsuleTimes();
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.s2cCapsuleToysOpen, pulled));
		}

		private S2CSyncGashaponNum CapsuleTimes()
		{
			return new S2CSyncGashaponNum { freeExtractNum = _CapsuleFree, freeExtractTime = _CapsuleFree > 0 ? 0 : (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 24 * 3600 };
		}

		/// <summary>Whether an ItemBox row (BoxRule 1: TypeOrID lists item ids) holds the item.</summary>
		private static bool InBox(int box, int item)
		{
			ExlRow row = ExlDataMgr.ItemBox.GetRowById(box);
			return row != null && Array.IndexOf(row.GetRowField(ExlField_ItemBox.TypeOrID).ToString().Split(','), item.ToString()) >= 0;
		}

		private int Owned(int item)
		{
			int num;
			return _Bag.TryGetValue(item, out num) ? num : 0;
		}

		/// <summary>Adds (or with a negative count takes) items to the bag and tells the client the new count.</summary>
		private void Add(int item, int count, List<KeyValuePair<int, object>> replies)
		{
			int num = Owned(item) + count;
			if (num > 0)
			{
				_Bag[item] = num;
			}
			else
			{
				_Bag.Remove(item);
			}
			replies.Add(new KeyValuePair<int, object>(S2C_ActionEnumEnum.S2CItemUpdate, new S2CItemUpdate { type = BAG_ITEMS, item_id = item, num = num }));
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

		private static PBGashapon Copy(PBGashapon box)
		{
			return new PBGashapon { eggId = box.eggId, itemId = box.itemId, itemNum = box.itemNum, orderId = box.orderId };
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
