// Stands in for the game server's events and shop part (not rebuilt): the lucky wheel (its sixteen
// slots and chests, its draws: the day's free one, one or ten for lottery coins), the daily
// missions of the role (offered, under way with their time queue, finished when their time is up, told to the role in
// the game, reward taken; refreshed for the change button's item or its gold) and the day's activity points they earn (and the day's boxes those open), the bag (items used, bought for gold, chests opened, VIP
// points, VIP time and lottery coins; plane chips and materials in their own bags), the black market (restocked on time or for gold), the
// munitions exchange, the capsule toys (pulls, the lever's refill), the seven days' login rewards,
// the thirty login days' rewards, the new role's 24-hour gift pack, the gift packs on sale, the egg
// draws (resupply and box gacha: their configuration, the eggs drawn and the refreshes), the
// zero-gold offer (its gold given back at an entry some days after the buy), the function switches of these modules, the pack the shop's timed offer button
// shows, the gold shop's pack check and the orders of the pay screens (never paid here: no
// store's receipt ever reaches this server), the lucky wheel's unlock, an item bought and used in one
// step (the free-time queues' permits among them), the weekly first-recharge entry, the timed promotion
// (offered at the entry, bought for its gold or resources, then over), the pay activities (the spenders' ranking,
// the growth fund bought and its gold taken back as the headquarters grow, the continuous pay whose rewards need
// a payment, the score ranking of the daily missions' points; each runs from its Register day after the role's
// start for its OverTime days, is still shown its OverShow seconds once ended, then told over) and the
// seven-day power race (its ranking, its power goals' rewards, its prize for its first once it is over: a carrier); their rankings are SocialHandlers' of every role,
// and once a ranking is over the role's place in it earns its row's reward, mailed to the role; a pay activity that begins or
// ends while the role is in the game is told then (Tick), as the entry tells it.
// Answer(request id, body, role) gives the replies (reply id, message) of one request, from the
// request, this state and the role (gold, VIP); StandInServer sends them to the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using net_pb;
using static GameServer.Replies;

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

		/// <summary>What a draw stopping on a chest slot gives: a chest of the Chest table.</summary>
		public const int WHEEL_CHEST_ITEM = 3001;

		/// <summary>The GameConfig rows of a draw's lottery coins (Arg1, LotteryUI.InitCost): one draw, ten draws.</summary>
		public const int WISH_ONE_CONFIG = 64;
		public const int WISH_TEN_CONFIG = 65;

		/// <summary>The role data of the free draws left (LotteryUI.UpdateFreeCount), and the draws a ten draw makes.</summary>
		public const int WISH_FREE_DATA = 110;
		public const int WISH_TEN = 10;

		/// <summary>The ItemBox row of the lottery coin items (LotteryUI.GetLotteryCoins): each gives Arg1 coins.</summary>
		public const int CHIP_BOX = 35;

		/// <summary>Seconds a daily mission takes once started.</summary>
		public const int MISSION_SECONDS = 1;

		/// <summary>Daily missions of a new role: mission id, mission type (QuestTab), quality (a QuestType row) and name (a QuestArg row), as the quest list's rows show them.</summary>
		public static readonly int[][] MISSIONS =
		{
			new int[] { 101, (int)QuestTab.QUEST_TAB_DAILY, 1, 1 },
			new int[] { 102, (int)QuestTab.QUEST_TAB_DAILY, 2, 2 },
			new int[] { 201, (int)QuestTab.QUEST_TAB_VIP, 3, 3 },
			new int[] { 301, (int)QuestTab.QUEST_TAB_ALLIANCE, 1, 4 },
		};

		/// <summary>
		/// Per mission type: its refresh item (DailyQuestListMgr.OnChangeBtnClick; without it the item's Cost
		/// in gold, as ItemSingle shows it) and the time queue of its mission under way, whose first arg is
		/// the mission (QuestItemMgr.QueueTimeState counts the row down from it).
		/// </summary>
		public static readonly int[][] MISSION_TABS =
		{
			new int[] { (int)QuestTab.QUEST_TAB_DAILY, 15, (int)QueueTimeType.QUEUE_QUESTDAILY },
			new int[] { (int)QuestTab.QUEST_TAB_ALLIANCE, 16, (int)QueueTimeType.QUEUE_ALLIANCE },
			new int[] { (int)QuestTab.QUEST_TAB_VIP, 17, (int)QueueTimeType.QUEUE_VIP },
		};

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_WISH_INFO,
			C2S_ActionEnumEnum.C2S_WISH,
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
			C2S_ActionEnumEnum.C2S_REFRESH_GASHAPON_BOX,
			C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD_NEW,
			C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO,
			C2S_ActionEnumEnum.C2S_CHARGE_CHECK,
			C2S_ActionEnumEnum.C2S_BORN_PAY_GIFT,
			C2S_ActionEnumEnum.C2S_BLACK_MARKEY_TIME_REF,
			C2S_ActionEnumEnum.C2S_BLACK_MARKEY_BUY,
			C2S_ActionEnumEnum.C2S_BLACK_MARKEY_MANUAL_REF,
			C2S_ActionEnumEnum.C2S_ANIMATE_PANE,
			C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE,
			C2S_ActionEnumEnum.C2S_EGG_CONFIGURATION,
			C2S_ActionEnumEnum.C2S_SEE_GASHAPON_FIRST_PRIZE_NEW,
			C2S_ActionEnumEnum.C2S_SEE_GASHAPON_NUMS_NEW,
			C2S_ActionEnumEnum.C2S_SEE_GASHAPON_NEW,
			C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON_NEW,
			C2S_ActionEnumEnum.C2S_REFRESH_GASHAPON_NEW,
			C2S_ActionEnumEnum.C2S_ZERO_BUY_INFO,
			C2S_ActionEnumEnum.C2S_THIRTY_DAY_REWARD_INTO,
			C2S_ActionEnumEnum.C2S_THIRTY_DAY_REWARD,
			C2S_ActionEnumEnum.C2S_CHARGE_INFO_NEW,
			C2S_ActionEnumEnum.C2S_FULL_SCREEN_REWARD,
			C2S_ActionEnumEnum.C2S_WISH_UNLOCK,
			C2S_ActionEnumEnum.C2S_ITEM_BUY_AND_USE,
			C2S_ActionEnumEnum.C2S_FIRST_RECHARGE_WEEK,
			C2S_ActionEnumEnum.C2S_PROMOTION_BUY,
			C2S_ActionEnumEnum.C2S_COST_PROMOTE_PAY_RANK,
			C2S_ActionEnumEnum.C2S_COST_PROMOTE_PAY_RANKING,
			C2S_ActionEnumEnum.C2S_POWER7DAYS_EVENT_RANKING,
			C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_SCORE,
			C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_RANK,
			C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_RANKING,
			C2S_ActionEnumEnum.C2S_PROMOTE_PAY_GROWTHFUND,
			C2S_ActionEnumEnum.C2S_GET_PROMOTE_PAY_REWARD,
			C2S_ActionEnumEnum.C2S_POWER7DAYS_GOAL_REWARD,
		};

		/// <summary>The pay activities' kinds (PromotePayNew PromoteID, as PayActivityPanel opens their tabs): continuous pay, growth fund, single consume (the spenders' ranking), score ranking.</summary>
		public const int DAILY_RECHARGE = 1, GROWTH_FUND = 3, SINGLE_CONSUME = 5, SCORE_RANK = 8;

		/// <summary>The seven-day power ranking a role is offered from its start (a PowerRankEvent row), and its days.</summary>
		public const int POWER_RANK_EVENT = 1, POWER_RANK_DAYS = 7;

		/// <summary>A pay activity reward's states (ReceiveState): out of reach, to take, taken.</summary>
		public const int REWARD_OUT_OF_REACH = 0, REWARD_TO_TAKE = 1, REWARD_TAKEN = 2;

		/// <summary>The power ranking's rows (PowerRankEventDetail Type): its goals, shown as targets; its prize (a carrier: PayActivityPowerRankPanel shows Type 3 rows as one) for the places its Goal names ("a,b"), taken once the race is over.</summary>
		public const int POWER_GOAL = 1, POWER_PRIZE = 3;

		/// <summary>The rankings' rows of the rewards by place (their Type, the places a "first,last" range): the spenders' (CostRank, as PayActivityConsume_2Panel lists them), the score ranking's (RankItem, as PayActivityRankActivity.ClickReward shows them), the power race's (PowerRankEventDetail, as PayActivityPowerRankPanel lists them).</summary>
		public const int RANK_ROW_SPENDERS = 2, RANK_ROW_SCORE = 1, RANK_ROW_RACE = 2;

		/// <summary>The Text row a ranking reward's mail tells the role's place with (as the rankings' screens label it).</summary>
		public const int MY_RANK_TEXT = 3403;

		/// <summary>The update that tells the growth fund bought (S2CPromoteUpdate type, PayMgr.PromotePayUpdate).</summary>
		public const int FUND_BOUGHT = 3;

		/// <summary>The land of the headquarters, whose level the growth fund's rows name (PayMgr.setRedSpr: CityMgr.GetBuildingInfoById(1)).</summary>
		public const int HEADQUARTERS_LAND = 1;

		/// <summary>The resource (Replies' index) a timed promotion's price is paid in, by its SaleRandom currency (PaySalePromotionUI: 1 gold, 2 uranium, 3 electricity, 4 oil); -1 gold.</summary>
		public static readonly int[] SALE_RESOURCES = { -1, -1, URANIUM, ELECTRIC, OIL };

		/// <summary>No timed promotion offered (S2CShopPromotion, S2CPromotion: the sale button hidden, the sale window closed).</summary>
		public const int NO_PROMOTION = -1;

		/// <summary>The role data of the lucky wheel's lock (CityBuildingMgr, CityBuildingText: 0 the lottery tower's click asks to unlock it, 1 opens the wheel).</summary>
		public const int WISH_LOCK_DATA = 107;

		/// <summary>The items that give the city's free-time queues (CityFreeTime): item, the role data of the queue's end time (QueueTimeUI reads it), which the item's Arg1 seconds lengthen.</summary>
		public static readonly int[][] FREE_TIME_ITEMS = { new int[] { 195, 123 }, new int[] { 212, 128 } };

		/// <summary>What the weekly first-recharge entry (PayRewardGiftMgr) offers a role that has not paid yet: item id, count.</summary>
		public static readonly int[][] WEEK_GIFT = { new int[] { 1002, 10 }, new int[] { 2001, 5 } };

		/// <summary>The gift packs the pay screens offer (S2CPayRewardNewList): id, PayReward row (its store goods, pay group, price, old price and sale title), item id, count, purchases allowed; on sale GIFT_HOURS from the role's start.</summary>
		public static readonly int[][] GIFT_PACKS = { new int[] { 1, 101, 1002, 10, 1 } };

		/// <summary>Login days the cumulative login counts (AccumulativeLoginMgr: thirty).</summary>
		public const int THIRTY_DAYS = 30;

		/// <summary>
		/// Egg libraries (the BoxGacha rows the server sends): id, activity (order), content id,
		/// ifBoxGacha (0 resupply, 1 box gacha); each runs EGG_HOURS from the role's start on this
		/// server.
		/// </summary>
		public static readonly int[][] EGG_LIBRARIES = { new int[] { 1, 1, 11, 0 }, new int[] { 2, 2, 21, 1 } };
		public const int EGG_HOURS = 7 * 24;

		/// <summary>Eggs of the libraries (Egg rows): egg id, content id, item id, count, limit; a library's first egg is its top prize (egg level 1, its limit the top prizes that allow a refresh).</summary>
		public static readonly int[][] EGGS =
		{
			new int[] { 101, 11, 1002, 1, 2 }, new int[] { 102, 11, 1001, 2, 0 }, new int[] { 103, 11, 2001, 1, 0 },
			new int[] { 201, 21, 1002, 2, 1 }, new int[] { 202, 21, 1001, 1, 0 },
		};

		/// <summary>The egg's item type (NewEggBean: 4, a card put in the bag) and the gold of a round's draws in turn (Gold_New, price type 1), the last for any later draw.</summary>
		public const int EGG_ITEM_TYPE = 4;
		public static readonly int[] EGG_PRICES = { 0, 50, 100 };

		/// <summary>The GameConfig rows of the paid egg refresh (Arg1 its gold) and of the zero-gold offer (Arg1 its items, the first a plane, Arg2 their counts, Arg3 its gold).</summary>
		public const int EGG_REFRESH_CONFIG = 208;
		public const int ZERO_CONFIG = 212;

		/// <summary>Hours the zero-gold offer stays open after the role's start; its buy states (S2CZeroBuyInfo): open, bought, over.</summary>
		public const int ZERO_HOURS = 72;
		public const int ZERO_OPEN = 1, ZERO_BOUGHT = 2, ZERO_OVER = 0;

		/// <summary>The GameConfig row of the zero-gold offer's refund: Arg3 the days after the buy when its gold comes back (the offer's tip and confirmation, ZeroGoldBuyUI, tell them).</summary>
		public const int ZERO_REFUND_CONFIG = 211;

		/// <summary>The BehaviorAndScore row of a daily mission's reward taken: its GetPoints each time, up to Arg3 times a day.</summary>
		public const int MISSION_BEHAVIOUR = 1;

		/// <summary>Goods the black market lays out, and the hours until it restocks with the next ones of the BlackGoods table.</summary>
		public const int BLACK_SLOTS = 3;
		public const int BLACK_HOURS = 6;

		/// <summary>The GameConfig row of the manual restocks' gold between two timed ones (Arg1, one price each in turn: StoreMgr.GetCost).</summary>
		public const int BLACK_REFRESH_CONFIG = (int)GameConfigEnum.BlackMarketRefreshCost;

		/// <summary>The gift pack a new role is offered for its first GIFT_HOURS hours: item id, count.</summary>
		public static readonly int[][] GIFT = { new int[] { 1002, 5 }, new int[] { 2001, 3 } };
		public const int GIFT_HOURS = 24;

		/// <summary>Days of login rewards (LoginRewardMgr counts seven): day d unlocks d - 1 days after the role's start.</summary>
		public const int LOGIN_DAYS = 7;

		/// <summary>The bag of a new role: item id, count (a chest of the Chest table, munitions coins).</summary>
		public static readonly int[][] BAG = { new int[] { 3001, 2 }, new int[] { 4001, 30 } };

		/// <summary>The bag type of items (Game.BackPackStaple: 1).</summary>
		public const int BAG_ITEMS = 1;

		/// <summary>The bag an item is kept in (Game.BackPackStaple): a plane's chip (an AirPlaneMake row) the chips' bag, a plane material (a Material row) the plane materials' bag, a carrier's piece the carrier pieces' bag, any other the items' bag.</summary>
		public static int BagOf(int item)
		{
			return ExlDataMgr.AirPlaneMake.GetRowById(item) != null ? BackBagMgr.UPDATE_BAG_TYPE_AIR : ExlDataMgr.Material.GetRowById(item) != null ? BackBagMgr.UPDATE_BAG_TYPE_MATERIAL : FleetHandlers.IsCarrierPiece(item) ? CVMgr.BAG_CV_PIECE : BAG_ITEMS;
		}

		/// <summary>ItemBox rows of the VIP items (ItemCommon.ItemArryType): each gives Arg1 VIP points, or Arg1 seconds of VIP.</summary>
		public const int VIP_POINT_BOX = ItemCommon.ItemArryType.GetPoint;
		public const int VIP_TIME_BOX = ItemCommon.ItemArryType.Active;

		/// <summary>The reward type of items (PBReward.type, as MunitionStoreMgr credits them).</summary>
		public const int REWARD_ITEM = 7;

		/// <summary>Item type of a chest whose contents the Chest table fixes (ItemChestReward: type 30, Arg1 1).</summary>
		public const int CHEST_TYPE = 30;

		/// <summary>Error codes of a refused request: not enough gold (ZeroGoldBuyUI), not enough supplies (the munitions exchange's coin, as ItemCostUI shows it), limit reached (MunitionsShop).</summary>
		public const int NO_GOLD = -10100;
		public const int NO_SUPPLIES = -127151;
		public const int LIMIT_REACHED = -127146;

		/// <summary>Capsule toy boxes of a new role: its EggItem row (the box's egg and orderId, whose ItemId it holds), pulls in it.</summary>
		public static readonly int[][] CAPSULES = { new int[] { 1, 3 }, new int[] { 2, 2 } };

		/// <summary>The EggConfig row of the free capsule toy pulls a day (UTC, given afresh on a new day as the wheel's free draw), which CapsuleToysPanel's description tells; a pull after them costs the gold of EggConfig row 5, many pulls that times their number times row 6's discount (in ten-thousandths), as CapsuleToysPanel shows.</summary>
		public const int CAPSULE_FREE_ROW = 9;
		public const int CAPSULE_GOLD_ROW = 5;
		public const int CAPSULE_DISCOUNT_ROW = 6;

		/// <summary>The EggConfig rows of the lever's refill (CapsuleToysPanel): the first free, the next for row 1's Arg1 gold, each later one row 2's Arg1 more, up to row 1's Arg2.</summary>
		public const int CAPSULE_REFRESH_ROW = 1;
		public const int CAPSULE_REFRESH_STEP_ROW = 2;

		/// <summary>What an item used does beyond the bag (its buff: CityUiHandlers.ItemUsed, joined by StandInServer): the replies for item id, count, the role.</summary>
		public Func<int, int, PBRoleInfo, List<KeyValuePair<int, object>>> ItemUsed;

		/// <summary>Gives the role a plane of this kind (FleetHandlers.AddPlane, joined by StandInServer): the replies.</summary>
		public Func<int, List<KeyValuePair<int, object>>> PlaneGiven;

		/// <summary>Gives the role a carrier of this kind (a CVData id; FleetHandlers.AddCarrier, joined by StandInServer): the replies.</summary>
		public Func<int, List<KeyValuePair<int, object>>> CarrierGiven;

		private readonly object _Lock = new object();
		private readonly List<S2CDailyMissionInfo> _Missions = new List<S2CDailyMissionInfo>();
		private readonly Dictionary<int, DateTime> _MissionEnds = new Dictionary<int, DateTime>();
		/// <summary>The time queues of the missions under way (by mission id), which a new entry hands over again.</summary>
		private readonly Dictionary<int, PBQueueTimeInfo> _MissionQueues = new Dictionary<int, PBQueueTimeInfo>();
		private int _MissionIds = 1000, _MissionRefreshes;
		private readonly Dictionary<int, int> _Bag = new Dictionary<int, int>();
		private readonly Dictionary<int, int> _Exchanged = new Dictionary<int, int>();
		private readonly Dictionary<int, int> _FirstExchange = new Dictionary<int, int>();
		private readonly List<PBGashapon> _Capsules = new List<PBGashapon>();
		private readonly List<PBGashaponRecord> _CapsuleRecords = new List<PBGashaponRecord>();
		private int _CapsuleFree = int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_FREE_ROW));
		private DateTime _CapsuleDay = UtcNow.Date;
		private int _CapsuleRefreshes;
		private int _WheelAt;
		private DateTime _WishDay;
		private int _BlackRefreshes;
		private readonly DateTime _Start = UtcNow;
		private readonly List<int> _LoginRewards = new List<int>();
		private readonly List<string> _Orders = new List<string>();
		private readonly List<int> _BlackGoods = new List<int>();
		private DateTime _BlackNext = DateTime.MinValue;
		private int _BlackRound;
		private DateTime _ActiveDay = UtcNow.Date;
		private readonly Dictionary<int, int> _ActivePoints = new Dictionary<int, int>();
		private readonly List<int> _ActiveBoxes = new List<int>();
		private readonly Dictionary<int, List<PBNewGasahpon>> _EggsDrawn = new Dictionary<int, List<PBNewGasahpon>>();
		private readonly Dictionary<int, int> _TopPrizes = new Dictionary<int, int>();
		private readonly Dictionary<int, int> _EggDraws = new Dictionary<int, int>();
		private bool _ZeroBought;
		/// <summary>When the zero-gold offer's gold comes back (ZERO_REFUND_CONFIG's days after the buy); null before the buy and once given back.</summary>
		private DateTime? _ZeroRefund;
		private readonly List<S2CThirtyDayReward> _LoginDays = new List<S2CThirtyDayReward>();
		private DateTime _LastLogin;
		/// <summary>The timed promotion offered (a SaleRandom row paid in the game's gold or resources: the first), NO_PROMOTION once bought.</summary>
		private int _Promotion = FirstPromotion();
		private bool _FundBought;
		/// <summary>The headquarters' level the growth fund's rewards were last told with (Tick tells them again as it rises).</summary>
		private int _FundLevelTold;
		/// <summary>The rankings ended whose reward the role's place was given (pay activity ids; the power race as -POWER_RANK_EVENT).</summary>
		private readonly HashSet<int> _Ranked = new HashSet<int>();
		/// <summary>Each pay activity's state (PayState) as last told to the role, by activity id (Tick tells the changes).</summary>
		private readonly Dictionary<int, int> _PayTold = new Dictionary<int, int>();
		/// <summary>The pay activities' rewards taken: activity id, reward id.</summary>
		private readonly HashSet<KeyValuePair<int, int>> _Taken = new HashSet<KeyValuePair<int, int>>();
		/// <summary>The rankings of every role (SocialHandlers, given at the entry) and the role's city (its headquarters' level).</summary>
		private SocialHandlers _Social;
		private Func<S2CMainCityInfo> _City;
		/// <summary>The points each role's daily missions earned while the score ranking runs (BehaviorAndScore), by role.</summary>
		private static readonly ConditionalWeakTable<PBRoleInfo, long[]> _Scores = new ConditionalWeakTable<PBRoleInfo, long[]>();

		public EventsShopHandlers()
		{
			foreach (int[] mission in MISSIONS)
			{
				_Missions.Add(new S2CDailyMissionInfo { id = mission[0], type = mission[1], quality = mission[2], nameId = mission[3], time = MISSION_SECONDS, state = (int)QuestState.QUEST_STATE_INIT });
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

		/// <summary>What the after-enter-game answer carries: the role's bags of items, each item in its bag (BagOf).</summary>
		public List<PBAllBags> Bags()
		{
			lock (_Lock)
			{
				List<PBAllBags> bags = new List<PBAllBags> { new PBAllBags { type = BAG_ITEMS } };
				foreach (KeyValuePair<int, int> item in _Bag)
				{
					PBAllBags bag = bags.Find(b => b.type == BagOf(item.Key));
					if (bag == null)
					{
						bags.Add(bag = new PBAllBags { type = BagOf(item.Key) });
					}
					bag.items.Add(new PBItem { item_id = item.Key, num = item.Value });
				}
				return bags;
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
			if (PayActivityRequest(request, body, role, replies))
			{
				return replies;
			}
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_WISH_INFO:
						// the first look at the wheel on a day (UTC) gives the day's free draw
						if (role != null && _WishDay != UtcNow.Date)
						{
							_WishDay = UtcNow.Date;
							SetRoleData(role, WISH_FREE_DATA, 1, replies);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CWishTurnTableInfo, Wheel()));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CWishBoxInfo, Chests()));
						break;
					case C2S_ActionEnumEnum.C2S_WISH:
						Wish(Read<C2SWish>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_DAILY_MISSION_REFRESH:
						// opt 1: the change button's refresh of one type; else the list, as the day's refresh time asks
						C2SMissionRefresh refresh = Read<C2SMissionRefresh>(body);
						if (refresh.opt_type == 1)
						{
							RefreshMissions(refresh.mission_type, role, replies);
							break;
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CDailyMissionInfo, Missions()));
						break;
					case C2S_ActionEnumEnum.C2S_DO_DAILY_MISSION:
						C2SDoMission start = Read<C2SDoMission>(body);
						S2CDailyMissionInfo offered = Find(start.missionId, start.mission_type);
						if (offered != null && offered.state == (int)QuestState.QUEST_STATE_INIT)
						{
							offered.state = (int)QuestState.QUEST_STATE_GIVED;
							_MissionEnds[offered.id] = UtcNow.AddSeconds(MISSION_SECONDS);
							// the row's countdown: the time queue of the mission's type, before the mission the row reads it for
							PBQueueTimeInfo queue = new PBQueueTimeInfo { type = Array.Find(MISSION_TABS, t => t[0] == offered.type)[2], index = offered.id, beginTime = Now(), args = new PBStrings() };
							queue.endTime = queue.finalTime = queue.beginTime + MISSION_SECONDS;
							queue.args.values.Add(offered.id.ToString());
							_MissionQueues[offered.id] = queue;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CQueueTimeUpdate, queue));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CDailyMissionResp, Copy(offered)));
							long owner = role == null ? 0 : role.role_id;
							System.Threading.Tasks.Task.Delay(MISSION_SECONDS * 1000).ContinueWith(t => MissionEnded(offered, queue, owner));
						}
						break;
					case C2S_ActionEnumEnum.C2S_DELIVER_MISSION:
						C2SMissionReward deliver = Read<C2SMissionReward>(body);
						S2CDailyMissionInfo done = Find(deliver.missionId, deliver.mission_type);
						if (done != null && done.state == (int)QuestState.QUEST_STATE_FINISHED)
						{
							done.state = (int)QuestState.QUEST_STATE_DELIVERED;
							_Missions.Remove(done);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CDailyMissionResp, Copy(done)));
							Earn(MISSION_BEHAVIOUR, role, replies);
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
						replies.Add(Reply(S2C_ActionEnumEnum.S2CExchangeUIPanelNew, infos));
						break;
					case C2S_ActionEnumEnum.C2S_EXCHANGE_SHOP_NEW:
						Exchange(Read<C2SExchangeShop>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_LOAD_GASHAPON_INFO:
						S2CLoadGashaponInfo capsules = new S2CLoadGashaponInfo();
						capsules.gashaponList.AddRange(_Capsules.ConvertAll(Copy));
						capsules.records.AddRange(_CapsuleRecords);
						replies.Add(Reply(S2C_ActionEnumEnum.s2cCapsuleToysInfo, capsules));
						break;
					case C2S_ActionEnumEnum.C2S_SYNC_GASHAPON_NUM:
						CapsuleDay();
						replies.Add(Reply(S2C_ActionEnumEnum.s2cCapsuleToysTimes, CapsuleTimes()));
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
							replies.Add(Reply(S2C_ActionEnumEnum.S2CGetLoginRewardRespNew, got));
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CLoginRewardNew, Logins()));
						break;
					case C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO:
						// the order the store's receipt would name; it stays open, as no receipt comes
						_Orders.Add("order-" + (_Orders.Count + 1));
						replies.Add(Reply(S2C_ActionEnumEnum.GetPayThroughArg, new PBString { value = _Orders[_Orders.Count - 1] }));
						break;
					case C2S_ActionEnumEnum.C2S_CHARGE_CHECK:
						// the gold shop's pack (its Pay row) before its order: 0 lets the store go on, 1
						// refuses it (payInfo's -10017); no pack is ever paid here, so only an unknown pack is refused
						int pack = Read<PBInt>(body).value;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPayCheck, new PBIntKeyValue { key = pack, value = ExlDataMgr.Pay.GetRowById(pack) == null ? 1 : 0 }));
						break;
					case C2S_ActionEnumEnum.C2S_BORN_PAY_GIFT:
						S2CBornPayGift gift = new S2CBornPayGift();
						int left = (int)(_Start.AddHours(GIFT_HOURS) - UtcNow).TotalSeconds;
						if (left > 0)
						{
							gift.isCurrentShow = 1;
							gift.time = left;
							foreach (int[] item in GIFT)
							{
								gift.reward.Add(new PBReward { type = REWARD_ITEM, arg1 = item[0], arg2 = item[1] });
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CBornPayGift, gift));
						break;
					case C2S_ActionEnumEnum.C2S_BLACK_MARKEY_TIME_REF:
						if (UtcNow >= _BlackNext)
						{
							Restock();
						}
						replies.Add(Reply(S2C_ActionEnumEnum.InitBlackMarketGoods, BlackMarket()));
						break;
					case C2S_ActionEnumEnum.C2S_BLACK_MARKEY_BUY:
						BuyBlack(Read<PBInt>(body).value, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_BLACK_MARKEY_MANUAL_REF:
						// a manual restock for the next of its prices, refused once they are used up
						string[] prices = ExlField_GameConfig.GetArg1(BLACK_REFRESH_CONFIG).Split('|');
						if (UtcNow >= _BlackNext)
						{
							Restock();
						}
						if (_BlackRefreshes >= prices.Length)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
						}
						else if (PayGold(role, int.Parse(prices[_BlackRefreshes]), replies))
						{
							// the timed restock's time and the count of manual ones since it stay
							DateTime next = _BlackNext;
							int made = _BlackRefreshes;
							Restock();
							_BlackNext = next;
							_BlackRefreshes = made + 1;
						}
						replies.Add(Reply(S2C_ActionEnumEnum.InitBlackMarketGoods, BlackMarket()));
						break;
					case C2S_ActionEnumEnum.C2S_ANIMATE_PANE:
						NewDay();
						S2CAnimateInfo active = new S2CAnimateInfo { beginTime = new DateTimeOffset(_ActiveDay).ToUnixTimeSeconds() };
						// the day's boxes (PointsCorrespondingReward rows), 1 those opened, as the activity screen lays them out
						foreach (ExlRow box in ExlDataMgr.PointsCorrespondingReward.RowList)
						{
							int id = (int)box.GetRowField(ExlField_PointsCorrespondingReward.ID);
							active.receive.Add(new PBIntKeyValue { key = id, value = _ActiveBoxes.Contains(id) ? 1 : 0 });
						}
						foreach (KeyValuePair<int, int> points in _ActivePoints)
						{
							active.idAndScore.Add(new PBIntKeyValue { key = points.Key, value = points.Value });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetActiveDaily, active));
						break;
					case C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE:
						OpenActiveBox(Read<PBInt>(body).value, replies);
						break;
					case C2S_ActionEnumEnum.C2S_EGG_CONFIGURATION:
						replies.AddRange(Eggs(role));
						break;
					case C2S_ActionEnumEnum.C2S_SEE_GASHAPON_FIRST_PRIZE_NEW:
						int order = Read<PBInt>(body).value;
						S2CSeeFirstPirceContentId tops = new S2CSeeFirstPirceContentId();
						foreach (int[] lib in Array.FindAll(EGG_LIBRARIES, l => l[1] == order))
						{
							tops.contentIds.Add(new PBNewGashaponFirstPirce { contentId = lib[2], FirstPirceNum = Count(_TopPrizes, lib[2]) });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CLookHasGotFirstReward, tops));
						break;
					case C2S_ActionEnumEnum.C2S_SEE_GASHAPON_NUMS_NEW:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetEggNum, new PBInt { value = Count(_EggDraws, Read<PBInt>(body).value) }));
						break;
					case C2S_ActionEnumEnum.C2S_SEE_GASHAPON_NEW:
						S2CSeeAllGashaponNew seen = new S2CSeeAllGashaponNew();
						seen.gashaponBoxIds.AddRange(Drawn(Read<C2SGashaponNew>(body).contentId));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CLookHasGotEgg, seen));
						break;
					case C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON_NEW:
						Draw(Read<C2SExtratGashpon>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_REFRESH_GASHAPON_NEW:
						RefreshEggs(Read<C2SGashaponNew>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_THIRTY_DAY_REWARD_INTO:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CThirtyDayRewardInto, ThirtyDays()));
						break;
					case C2S_ActionEnumEnum.C2S_THIRTY_DAY_REWARD:
						ClaimThirtyDay(Read<C2SThirtyDayReward>(body), role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_CHARGE_INFO_NEW:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPayRewardNewList, GiftPacks()));
						break;
					case C2S_ActionEnumEnum.C2S_FULL_SCREEN_REWARD:
						// the pack the shop's timed offer button (FullScreenReward) offers: the first on sale, none (-1) after their sale
						replies.Add(Reply(S2C_ActionEnumEnum.GetFullScreenArg, new PBInt { value = UtcNow < _Start.AddHours(GIFT_HOURS) ? GIFT_PACKS[0][0] : -1 }));
						break;
					case C2S_ActionEnumEnum.C2S_ZERO_BUY_INFO:
						BuyZero(role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_WISH_UNLOCK:
						// the lottery tower unlocked (the client checks its base level, GameConfig 64 Arg2; the row names no cost)
						if (role != null)
						{
							SetRoleData(role, WISH_LOCK_DATA, 1, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_ITEM_BUY_AND_USE:
						// key the carrier it is for (ItemCommon's ProduceId, not used here), value the item: bought, then used
						int wanted = Read<PBIntKeyValue>(body).value, had = Owned(wanted);
						Buy(new PBIntKeyValue { key = wanted, value = 1 }, role, replies);
						if (Owned(wanted) > had)
						{
							Use(new PBIntKeyValue { key = wanted, value = 1 }, role, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_FIRST_RECHARGE_WEEK:
						// shown while the role has paid nothing (its total charge 0, always here: no order is ever paid)
						S2CFirstRechargeWeek week = new S2CFirstRechargeWeek { isCurrentShow = role == null || role.total_charge == 0 ? 1 : 0 };
						foreach (int[] item in week.isCurrentShow == 1 ? WEEK_GIFT : new int[0][])
						{
							week.reward.Add(new PBReward { type = REWARD_ITEM, arg1 = item[0], arg2 = item[1] });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CFirstRechargeWeekGift, week));
						break;
					case C2S_ActionEnumEnum.C2S_PROMOTION_BUY:
						BuyPromotion(Read<PBInt>(body).value, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON:
						Pull(Read<C2SExtractGashapon>(body).type == 2 ? 10 : 1, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_REFRESH_GASHAPON_BOX:
						RefillCapsules(role, replies);
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// The switches of this part's modules that the enter-game answers carry (module id, 1 on):
		/// the eggs while a library runs, the zero-gold gift while its offer is open, the exchange
		/// shop that this part serves.
		/// </summary>
		public S2CFunctionSwitch Switches()
		{
			lock (_Lock)
			{
				S2CFunctionSwitch switches = new S2CFunctionSwitch { funcSwitchs = new PBIntMap() };
				switches.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.NewEgg, value = Array.Exists(EGG_LIBRARIES, EggOpen) ? 1 : 0 });
				switches.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.ZeroGoldGift, value = ZeroState().buyState == ZERO_OPEN ? 1 : 0 });
				switches.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.ExchangeShop, value = 1 });
				return switches;
			}
		}

		/// <summary>
		/// What the entry pushes after the after-enter-game answer: the timed promotion offered (the
		/// store's sale item, S2CShopPromotion; the sale button, S2CPromotion), the pay activities that run
		/// (S2CPromotePay), those ended but still shown their OverShow seconds (S2CPromoteOverShowList) and those ended
		/// past it (S2CPromoteOver), the seven-day power ranking (S2CPowerRankEvent), once its day has come the
		/// zero-gold offer's gold given back, and once a ranking is over (the spenders', the score ranking, the
		/// power race) the reward of the role's place in it, by a system mail (the social part's mailbox). The server's rankings
		/// (social) and the role's city (city) serve the pay activities' requests after it.
		/// </summary>
		public List<KeyValuePair<int, object>> Entered(PBRoleInfo role, SocialHandlers social, Func<S2CMainCityInfo> city)
		{
			_Social = social;
			_City = city;
			return PayActivities(role, true);
		}

		/// <summary>
		/// What the pay activities push as time passes (called about once a second for each role in the game): once one
		/// begins, ends or is no longer shown since the entry or the last tick, what the entry would tell of it (PayActivities),
		/// the list of those still shown again, and a ranking's reward mailed as it ends.
		/// </summary>
		public List<KeyValuePair<int, object>> Tick(PBRoleInfo role)
		{
			bool due;
			int headquarters = Headquarters();
			lock (_Lock)
			{
				due = _Social != null && (Array.Exists(ExlDataMgr.PromotePayNew.RowList, a => { int told; return !_PayTold.TryGetValue((int)a.GetRowField(ExlField_PromotePayNew.ID), out told) || told != PayState(a); })
					|| UtcNow >= _Start.AddDays(POWER_RANK_DAYS) && !_Ranked.Contains(-POWER_RANK_EVENT) || _FundBought && headquarters != _FundLevelTold);
			}
			return due ? PayActivities(role, false) : new List<KeyValuePair<int, object>>();
		}

		/// <summary>
		/// The pay activities as the entry tells them (entry) or as a tick tells what changed since: each one begun
		/// (S2CPromotePay), those still shown (S2CPromoteOverShowList, the whole list), each one over (S2CPromoteOver), the rankings'
		/// rewards; the power race at the entry and as it ends; at the entry also the timed promotion and the zero-gold offer's gold given back.
		/// </summary>
		private List<KeyValuePair<int, object>> PayActivities(PBRoleInfo role, bool entry)
		{
			SocialHandlers social = _Social;
			// the rankings and the city read outside this part's lock (their parts take items from this bag under theirs)
			int powerRank = Ranking(POWER_RANK_EVENT, Ranked(SocialHandlers.Power), role).selfRank;
			int spendersRank = Ranking(0, Ranked(GoldSpent), role).selfRank;
			int scoreRank = Ranking(0, Ranked(Score), role).selfRank;
			int headquarters = Headquarters();
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			// the rankings' rewards that the role's place earned, mailed after this part's lock (the mailbox is the social part's)
			List<Tuple<string, int, List<PBReward>>> prizes = new List<Tuple<string, int, List<PBReward>>>();
			lock (_Lock)
			{
				if (entry)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CShopPromotion, new PBInt { value = _Promotion }));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPromotion, new PBInt { value = _Promotion }));
				}
				S2COverShowPromotePays shown = new S2COverShowPromotePays();
				int shownAt = replies.Count;
				bool changed = entry;
				foreach (ExlRow activity in ExlDataMgr.PromotePayNew.RowList)
				{
					int id = (int)activity.GetRowField(ExlField_PromotePayNew.ID);
					int kind = (int)activity.GetRowField(ExlField_PromotePayNew.PromoteID);
					// a tick tells only an activity whose state changed since it was last told (the growth fund also as the headquarters rise)
					int state = PayState(activity), told;
					bool tell = entry || !_PayTold.TryGetValue(id, out told) || told != state || kind == GROWTH_FUND && headquarters != _FundLevelTold;
					changed |= tell;
					_PayTold[id] = state;
					if (state == PAY_RUNS)
					{
						if (tell)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPromotePay, PayActivity(activity, role, headquarters)));
						}
					}
					else if (state == PAY_SHOWN)
					{
						// an ended one is still shown for its OverShow seconds, then dropped by the client
						S2CPromotePay over = PayActivity(activity, role, headquarters);
						over.overTime = (int)new DateTimeOffset(ActivityShown(activity)).ToUnixTimeSeconds();
						shown.overShowPromotePay.Add(over);
					}
					else if (state == PAY_OVER && tell)
					{
						// an ended one is told over, so that the client drops what an earlier entry showed
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPromoteOver, new S2CRemovePromotePay { promotePayId = id, overTime = (int)new DateTimeOffset(ActivityEnd(activity)).ToUnixTimeSeconds() }));
					}
					// a ranking ended: the role's place earns its row's reward, once
					if (UtcNow >= ActivityEnd(activity) && (kind == SINGLE_CONSUME || kind == SCORE_RANK) && _Ranked.Add(id))
					{
						List<PBReward> prize = kind == SINGLE_CONSUME ? RankPrize(ExlDataMgr.CostRank, id, RANK_ROW_SPENDERS, "Goal", spendersRank) : RankPrize(ExlDataMgr.RankItem, id, RANK_ROW_SCORE, "RankingRange", scoreRank);
						if (prize.Count > 0)
						{
							prizes.Add(Tuple.Create(ExlDataMgr.GetTranslation(activity.GetRowField(ExlField_PromotePayNew.Heading).ToString()), kind == SINGLE_CONSUME ? spendersRank : scoreRank, prize));
						}
					}
				}
				_FundLevelTold = headquarters;
				// the list of those shown, even none, replaces the client's list of those to drop (an earlier entry's): before the ones told over
				if (changed)
				{
					replies.Insert(shownAt, Reply(S2C_ActionEnumEnum.S2CPromoteOverShowList, shown));
				}
				if (UtcNow < RaceShown() && (entry || UtcNow >= _Start.AddDays(POWER_RANK_DAYS) && !_Ranked.Contains(-POWER_RANK_EVENT)))
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerRankEvent, PowerRace(role, powerRank)));
				}
				// the power race over: the role's place earns its ranking row's reward (its power at the race's LimitPower), once
				if (UtcNow >= _Start.AddDays(POWER_RANK_DAYS) && _Ranked.Add(-POWER_RANK_EVENT) && SocialHandlers.Power(role) >= (int)ExlDataMgr.PowerRankEvent.GetRowById(POWER_RANK_EVENT).GetRowField(ExlField_PowerRankEvent.LimitPower))
				{
					List<PBReward> prize = RankPrize(ExlDataMgr.PowerRankEventDetail, POWER_RANK_EVENT, RANK_ROW_RACE, "Goal", powerRank);
					if (prize.Count > 0)
					{
						prizes.Add(Tuple.Create(ExlDataMgr.GetTranslation(ExlDataMgr.PowerRankEvent.GetRowById(POWER_RANK_EVENT).GetRowField(ExlField_PowerRankEvent.Heading).ToString()), powerRank, prize));
					}
				}
				// the zero-gold offer's gold comes back at the first entry on or after its day
				if (entry && _ZeroRefund.HasValue && UtcNow >= _ZeroRefund.Value && role != null)
				{
					_ZeroRefund = null;
					role.gold += int.Parse(ExlField_GameConfig.GetArg3(ZERO_CONFIG));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
				}
			}
			foreach (Tuple<string, int, List<PBReward>> prize in prizes)
			{
				replies.Add(social.SystemMail(role, prize.Item1, ExlDataMgr.GetText(MY_RANK_TEXT) + ": " + prize.Item2, prize.Item3));
			}
			return replies;
		}

		/// <summary>The first SaleRandom row paid in the game's gold or resources (SALE_RESOURCES' currencies), or NO_PROMOTION.</summary>
		private static int FirstPromotion()
		{
			ExlRow sale = Array.Find(ExlDataMgr.SaleRandom.RowList, r => (int)r.GetRowField(ExlField_SaleRandom.currency) >= 1 && (int)r.GetRowField(ExlField_SaleRandom.currency) < SALE_RESOURCES.Length);
			return sale == null ? NO_PROMOTION : (int)sale.GetRowField(ExlField_SaleRandom.ID);
		}

		/// <summary>
		/// The timed promotion offered bought: its Cost in its currency (gold, or a resource:
		/// SALE_RESOURCES) taken, its Item_Count of Item_ID given, and the offer ends; either way the
		/// offer is told (S2CShopPromotion, S2CPromotion: the sale window's wait ends).
		/// </summary>
		private void BuyPromotion(int id, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow sale = id == _Promotion ? ExlDataMgr.SaleRandom.GetRowById(id) : null;
			if (sale != null && role != null)
			{
				int resource = SALE_RESOURCES[(int)sale.GetRowField(ExlField_SaleRandom.currency)];
				int cost = (int)sale.GetRowField(ExlField_SaleRandom.Cost);
				if (resource < 0 ? PayGold(role, cost, replies) : TakeResources(role, new long[] { resource, cost }, replies))
				{
					Add((int)sale.GetRowField(ExlField_SaleRandom.Item_ID), (int)sale.GetRowField(ExlField_SaleRandom.Item_Count), replies);
					_Promotion = NO_PROMOTION;
				}
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CShopPromotion, new PBInt { value = _Promotion }));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPromotion, new PBInt { value = _Promotion }));
		}

		/// <summary>
		/// A login (the enter-game answers): the first of a day (UTC) counts one more login day, up
		/// to THIRTY_DAYS; gives the state of the login days' rewards.
		/// </summary>
		public S2CThirtyDayRewardInto Login()
		{
			lock (_Lock)
			{
				if (_LastLogin != UtcNow.Date && _LoginDays.Count < THIRTY_DAYS)
				{
					_LastLogin = UtcNow.Date;
					_LoginDays.Add(new S2CThirtyDayReward { dayNum = _LoginDays.Count + 1 });
				}
				return ThirtyDays();
			}
		}

		private S2CThirtyDayRewardInto ThirtyDays()
		{
			S2CThirtyDayRewardInto days = new S2CThirtyDayRewardInto();
			days.thirtyDayRewardList.AddRange(_LoginDays.ConvertAll(Copy));
			return days;
		}

		/// <summary>
		/// The reward of a login day (RewardConfig row: RewardNum of its RewardID) or of a stage
		/// (StageReward row: one RewardID), of the server's group, once the role has logged in on
		/// that many days; each once.
		/// </summary>
		private void ClaimThirtyDay(C2SThirtyDayReward claim, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			bool stage = claim.stageId > 0;
			ExlRow row = stage ? ExlDataMgr.StageReward.GetRowById(claim.stageId) : ExlDataMgr.RewardConfig.GetRowById(claim.dayId);
			if (row == null || role == null || row.GetRowFieldInt(stage ? ExlField_StageReward.Type : ExlField_RewardConfig.Type) != ExlField_SeverGroup.GetTypeByServerid(role.serverId))
			{
				return;
			}
			int day = row.GetRowFieldInt(stage ? ExlField_StageReward.NeedDay : ExlField_RewardConfig.Days);
			S2CThirtyDayReward record = day >= 1 && day <= _LoginDays.Count ? _LoginDays[day - 1] : null;
			if (record == null || (stage ? record.stageRewardState : record.rewardState) != 0)
			{
				return;
			}
			if (stage)
			{
				record.stageRewardState = 1;
				Add(row.GetRowFieldInt(ExlField_StageReward.RewardID), 1, replies);
			}
			else
			{
				record.rewardState = 1;
				Add(row.GetRowFieldInt(ExlField_RewardConfig.RewardID), row.GetRowFieldInt(ExlField_RewardConfig.RewardNum), replies);
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CThirtyDayReward, Copy(record)));
		}

		/// <summary>
		/// The gift packs on sale, each with its store goods, items, limit and sale times (UTC, as the
		/// client reads them); none has a purchase made, as no store's receipt reaches this server.
		/// </summary>
		private S2CPayRewardsNew GiftPacks()
		{
			S2CPayRewardsNew packs = new S2CPayRewardsNew();
			foreach (int[] pack in GIFT_PACKS)
			{
				ExlRow goods = ExlDataMgr.PayReward.GetRowById(pack[1]);
				S2CPayReward reward = new S2CPayReward { id = pack[0], goodsId = goods.GetRowField(ExlField_PayReward.Goods_ID).ToString(), dealType = (int)goods.GetRowField(ExlField_PayReward.DealType), reward = pack[2] + ":" + pack[3], rewardLimit = pack[4], res = pack[0].ToString() };
				reward.startingTime = _Start.ToString("yyyy/MM/dd HH:mm:ss");
				reward.rewardTs = _Start.AddHours(GIFT_HOURS).ToString("yyyy/MM/dd HH:mm:ss");
				reward.heading = reward.carrierR = reward.rewardText = string.Empty;
				// the price, the factor of the old price and the sale title's Text row, from the pack's row
				reward.pay = goods.GetRowField(ExlField_PayReward.Pay).ToString();
				reward.payShould = goods.GetRowField(ExlField_PayReward.Pay_Should).ToString();
				reward.rewardStatus = goods.GetRowField(ExlField_PayReward.Reward_status).ToString();
				// the group the screens find the pack by (the box gacha's key packs, BuyKey's PayGroup)
				reward.payGroup = (int)goods.GetRowField(ExlField_PayReward.PayGroupID);
				// the window that shows it (FullScreenReward: 3 the gift pack's screen)
				reward.giftType = (int)goods.GetRowField(ExlField_PayReward.GiftType);
				packs.payReward.Add(new S2CPayRewardNew { reward = reward });
			}
			return packs;
		}

		/// <summary>What the enter-game answers carry: the zero-gold offer, also sent after a buy.</summary>
		public S2CZeroBuyInfo ZeroBuy()
		{
			lock (_Lock)
			{
				return ZeroState();
			}
		}

		private S2CZeroBuyInfo ZeroState()
		{
			DateTime end = _Start.AddHours(ZERO_HOURS);
			return new S2CZeroBuyInfo { buyState = _ZeroBought ? ZERO_BOUGHT : UtcNow < end ? ZERO_OPEN : ZERO_OVER, showEndTime = (int)new DateTimeOffset(end).ToUnixTimeSeconds() };
		}

		/// <summary>The zero-gold offer bought while open: GameConfig ZERO_CONFIG's Arg3 gold for its plane (the fleet's part holds planes: PlaneGiven) and the items after it; the gold comes back ZERO_REFUND_CONFIG's Arg3 days later (Entered).</summary>
		private void BuyZero(PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (ZeroState().buyState == ZERO_OPEN && PayGold(role, int.Parse(ExlField_GameConfig.GetArg3(ZERO_CONFIG)), replies))
			{
				_ZeroBought = true;
				_ZeroRefund = UtcNow.AddDays(int.Parse(ExlField_GameConfig.GetArg3(ZERO_REFUND_CONFIG)));
				string[] items = ExlField_GameConfig.GetArg1(ZERO_CONFIG).Split('|'), nums = ExlField_GameConfig.GetArg2(ZERO_CONFIG).Split('|');
				for (int n = 0; PlaneGiven != null && n < int.Parse(nums[0]); n++)
				{
					replies.AddRange(PlaneGiven(int.Parse(items[0])));
				}
				for (int i = 1; i < items.Length && i < nums.Length; i++)
				{
					Add(int.Parse(items[i]), int.Parse(nums[i]), replies);
				}
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CZeroBuy, ZeroState()));
		}

		/// <summary>What the enter-game answers carry and the egg configuration request gets: the libraries, their eggs and the gold of their draws.</summary>
		public List<KeyValuePair<int, object>> Eggs(PBRoleInfo role)
		{
			S2CEggBoxGachas libraries = new S2CEggBoxGachas();
			S2CEggEggs eggs = new S2CEggEggs();
			S2CEggGoldNews prices = new S2CEggGoldNews();
			string server = role == null ? string.Empty : role.serverId + "," + role.serverId;
			foreach (int[] lib in EGG_LIBRARIES)
			{
				libraries.gachas.Add(new S2CEggBoxGacha { id = lib[0], order = lib[1], startTime = _Start.ToString("yyyy-MM-dd HH:mm:ss"), contentId = lib[2], workServer = server, continueTime = EGG_HOURS, show = 1, ifBoxGacha = lib[3] });
				foreach (int[] egg in Array.FindAll(EGGS, e => e[1] == lib[2]))
				{
					eggs.eggs.Add(new S2CEgg { id = egg[0], order = lib[1], contentId = lib[2], itemType = EGG_ITEM_TYPE, itemId = egg[2], quantity = egg[3], limitNum = egg[4], eggLevel = egg == TopPrize(lib[2]) ? 1 : 2 });
				}
				for (int i = 0; i < EGG_PRICES.Length; i++)
				{
					prices.goldNews.Add(new S2CEggGoldNew { id = lib[2] * 100 + i + 1, order = i + 1, contentId = lib[2], price = EGG_PRICES[i], priceType = 1 });
				}
			}
			return new List<KeyValuePair<int, object>>
			{
				Reply(S2C_ActionEnumEnum.S2CEggBoxGachas, libraries),
				Reply(S2C_ActionEnumEnum.S2CEggEggs, eggs),
				Reply(S2C_ActionEnumEnum.S2CEggGoldNews, prices),
			};
		}

		/// <summary>Whether a library runs now (each runs EGG_HOURS from the role's start).</summary>
		private bool EggOpen(int[] library)
		{
			return UtcNow < _Start.AddHours(EGG_HOURS);
		}

		private static int[] TopPrize(int content)
		{
			return Array.Find(EGGS, e => e[1] == content);
		}

		private List<PBNewGasahpon> Drawn(int content)
		{
			List<PBNewGasahpon> drawn;
			if (!_EggsDrawn.TryGetValue(content, out drawn))
			{
				drawn = _EggsDrawn[content] = new List<PBNewGasahpon>();
			}
			return drawn;
		}

		private static int Count(Dictionary<int, int> counts, int key)
		{
			int n;
			return counts.TryGetValue(key, out n) ? n : 0;
		}

		/// <summary>
		/// Opens the clicked slot (an egg of the library) of a running library, once a round, for the
		/// gold of the round's next draw: its items go to the bag; the top prize is counted. A slot
		/// already opened this round, or a library over, is refused (LIMIT_REACHED, as EggBoxItem shows).
		/// </summary>
		private void Draw(C2SExtratGashpon draw, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			int[] lib = Array.Find(EGG_LIBRARIES, l => l[1] == draw.orderId && l[2] == draw.contentId);
			int[] egg = Array.Find(EGGS, e => e[0] == draw.clientBoxId && e[1] == draw.contentId);
			List<PBNewGasahpon> drawn = Drawn(draw.contentId);
			if (lib == null || egg == null)
			{
				return;
			}
			if (!EggOpen(lib) || drawn.Exists(d => d.clientBoxId == draw.clientBoxId))
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
				return;
			}
			if (!PayGold(role, EGG_PRICES[Math.Min(drawn.Count, EGG_PRICES.Length - 1)], replies))
			{
				return;
			}
			drawn.Add(new PBNewGasahpon { boxId = egg[0], clientBoxId = draw.clientBoxId });
			_EggDraws[lib[1]] = Count(_EggDraws, lib[1]) + 1;
			if (egg == TopPrize(lib[2]))
			{
				_TopPrizes[lib[2]] = Count(_TopPrizes, lib[2]) + 1;
			}
			Add(egg[2], egg[3], replies);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetEgg, new S2CExtractGashaponNew { boxId = egg[0], clientBoxId = draw.clientBoxId, FirstPriceNum = Count(_TopPrizes, lib[2]) }));
		}

		/// <summary>
		/// Lays a running library's eggs out afresh: free once its top prize is drawn this round,
		/// else for GameConfig EGG_REFRESH_CONFIG's gold; refused (LIMIT_REACHED) once its top
		/// prizes reach their limit.
		/// </summary>
		private void RefreshEggs(C2SGashaponNew refresh, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			int[] lib = Array.Find(EGG_LIBRARIES, l => l[1] == refresh.orderId && l[2] == refresh.contentId);
			if (lib == null || !EggOpen(lib) || Count(_TopPrizes, lib[2]) >= TopPrize(lib[2])[4])
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
				return;
			}
			List<PBNewGasahpon> drawn = Drawn(lib[2]);
			if (!drawn.Exists(d => d.boxId == TopPrize(lib[2])[0]) && !PayGold(role, int.Parse(ExlField_GameConfig.GetArg1(EGG_REFRESH_CONFIG)), replies))
			{
				return;
			}
			drawn.Clear();
			replies.Add(Reply(S2C_ActionEnumEnum.S2CRefreshEgg, new PBInt { value = 1 }));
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
			return Math.Min((int)(UtcNow - _Start).TotalDays + 2, LOGIN_DAYS + 1);
		}

		/// <summary>Uses count of an owned item; a chest (CHEST_TYPE, Arg1 1) gives its Chest row's items for each one opened, a lottery coin item (CHIP_BOX) its Arg1 coins.</summary>
		private void Use(PBIntKeyValue use, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow item = ExlDataMgr.Item.GetRowById(use.key);
			bool vipPoints = InBox(VIP_POINT_BOX, use.key), vipTime = InBox(VIP_TIME_BOX, use.key), chips = InBox(CHIP_BOX, use.key);
			if (item == null || use.value <= 0 || Owned(use.key) < use.value || (role == null && (vipPoints || vipTime || chips)))
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_ITEMS }));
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
				replies.Add(Reply(S2C_ActionEnumEnum.VIPPoint, new PBInt { value = role.vip_point }));
				int level = role.vip_level;
				while (ExlDataMgr.VIPLimit.GetRowById(level + 1) != null && (int)ExlDataMgr.VIPLimit.GetRowById(level + 1).GetRowField(ExlField_VIPLimit.NeedPt) <= role.vip_point)
				{
					level++;
				}
				if (level != role.vip_level)
				{
					role.vip_level = level;
					replies.Add(Reply(S2C_ActionEnumEnum.VIPLevel, new PBInt { value = level }));
				}
			}
			if (vipTime)
			{
				role.vip_expire_time = Math.Max(role.vip_expire_time, Now()) + arg1;
				replies.Add(Reply(S2C_ActionEnumEnum.VIPTime, new PBInt { value = role.vip_expire_time }));
			}
			int[] freeTime = Array.Find(FREE_TIME_ITEMS, f => f[0] == use.key);
			if (freeTime != null && role != null)
			{
				// the free-time queue's end time, from now or from its end if it still runs
				Dictionary<int, long> data = RoleData(role);
				long end;
				lock (data)
				{
					data.TryGetValue(freeTime[1], out end);
				}
				SetRoleData(role, freeTime[1], Math.Max(end, Now()) + arg1, replies);
			}
			if (chips)
			{
				role.chip += arg1;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CChipRespUpdate, new PBLongKeyValue { key = role.role_id, value = role.chip }));
			}
			if (ItemUsed != null)
			{
				replies.AddRange(ItemUsed(use.key, use.value, role));
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CItemUseSuccess, new PBIntKeyValue { key = use.key, value = use.value }));
		}

		/// <summary>Buys count of an item on sale (IFSell 1) for its Cost in gold each.</summary>
		private void Buy(PBIntKeyValue buy, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow item = ExlDataMgr.Item.GetRowById(buy.key);
			if (item == null || buy.value <= 0 || (int)item.GetRowField(ExlField_Item.IFSell) != 1)
			{
				return;
			}
			if (!PayGold(role, (int)item.GetRowField(ExlField_Item.Cost) * buy.value, replies))
			{
				return;
			}
			Add(buy.key, buy.value, replies);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CItemBuySuccess, new PBIntKeyValue { key = buy.key, value = buy.key }));
		}


		/// <summary>A new day (UTC) starts the activity points and boxes afresh.</summary>
		private void NewDay()
		{
			if (UtcNow.Date != _ActiveDay)
			{
				_ActiveDay = UtcNow.Date;
				_ActivePoints.Clear();
				_ActiveBoxes.Clear();
			}
		}

		/// <summary>A behaviour done: its GetPoints, up to GetPoints times Arg3 a day, told to the client (S2CGetActiveDailyScore); the points also count in the score ranking.</summary>
		private void Earn(int behaviour, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			NewDay();
			ExlRow row = ExlDataMgr.BehaviorAndScore.GetRowById(behaviour);
			int points;
			_ActivePoints.TryGetValue(behaviour, out points);
			int each = (int)row.GetRowField(ExlField_BehaviorAndScore.GetPoints);
			_ActivePoints[behaviour] = Math.Min(points + each, each * (int)row.GetRowField(ExlField_BehaviorAndScore.Arg3));
			// the points earned count in the score ranking while it runs
			ExlRow contest = Array.Find(ExlDataMgr.PromotePayNew.RowList, r => (int)r.GetRowField(ExlField_PromotePayNew.PromoteID) == SCORE_RANK);
			if (role != null && contest != null && Runs(contest))
			{
				_Scores.GetValue(role, r => new long[1])[0] += _ActivePoints[behaviour] - points;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetActiveDailyScore, new PBIntKeyValue { key = behaviour, value = _ActivePoints[behaviour] }));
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
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGetActiveDailyReward, new S2CAnimateReceive { id = box, receiveTime = Now() }));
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
			_BlackNext = UtcNow.AddHours(BLACK_HOURS);
			_BlackRefreshes = 0;
		}

		/// <summary>The goods laid out, the time of the next timed restock and the manual restocks made since the last.</summary>
		private S2CBlackMarket BlackMarket()
		{
			S2CBlackMarket market = new S2CBlackMarket { refTime = new DateTimeOffset(_BlackNext).ToUnixTimeSeconds(), refNum = _BlackRefreshes };
			market.goodId.AddRange(_BlackGoods);
			return market;
		}

		/// <summary>
		/// Buys the goods of a black market slot (1-based, BlackMarketItem) for its CostNUM of gold (the
		/// shipped goods' CostType 1); the slot is then empty (goods id 0) until the restock.
		/// </summary>
		private void BuyBlack(int slot, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			ExlRow goods = slot >= 1 && slot <= _BlackGoods.Count ? ExlDataMgr.BlackGoods.GetRowById(_BlackGoods[slot - 1]) : null;
			if (goods == null || (int)goods.GetRowField(ExlField_BlackGoods.CostType) != 1)
			{
				// no goods in the slot (bought, or no such slot): the limit is reached
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
				return;
			}
			if (!PayGold(role, (int)goods.GetRowField(ExlField_BlackGoods.CostNUM), replies))
			{
				return;
			}
			_BlackGoods[slot - 1] = 0;
			Add((int)goods.GetRowField(ExlField_BlackGoods.ItemID), (int)goods.GetRowField(ExlField_BlackGoods.ItemNUM), replies);
			replies.Add(Reply(S2C_ActionEnumEnum.UpdateBlackMarket, new PBIntKeyValue { key = slot, value = 0 }));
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
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
				return;
			}
			int coin = (int)tab.GetRowField(ExlField_ActivityTab.ConsumeItemID);
			int cost = (int)row.GetRowField(ExlField_ExchangeConfig.ConsumeNumber) * exchange.num;
			if (Owned(coin) < cost)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_SUPPLIES }));
				return;
			}
			Add(coin, -cost, replies);
			Add((int)row.GetRowField(ExlField_ExchangeConfig.ItemID), (int)row.GetRowField(ExlField_ExchangeConfig.ItemNumber) * exchange.num, replies);
			if (done == 0)
			{
				_FirstExchange[exchange.eid] = Now();
			}
			_Exchanged[exchange.eid] = done + exchange.num;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CExchangeItemInfoNew, new S2CExchangeShopNew { eid = exchange.eid, exchangeNum = done + exchange.num, everyRoundNum = done + exchange.num, firstExchangeTime = _FirstExchange[exchange.eid] }));
		}

		/// <summary>
		/// Pulls of the capsule toys, box by box in turn while they hold any: one item of the box each.
		/// A single pull is free while the day's free pulls last; others cost gold (CAPSULE_GOLD_ROW).
		/// </summary>
		private void Pull(int pulls, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			CapsuleDay();
			pulls = Math.Min(pulls, _Capsules.Sum(box => box.itemNum));
			if (pulls == 0)
			{
				return;
			}
			if (pulls == 1 && _CapsuleFree > 0)
			{
				_CapsuleFree--;
			}
			else if (!PayGold(role, (int)(int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_GOLD_ROW)) * pulls * (pulls > 1 ? int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_DISCOUNT_ROW)) / 10000.0 : 1)), replies))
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
				pulled.addRecords.Add(new PBGashaponRecord { recordTime = Now(), itemId = box.itemId, itemNum = 1, orderId = box.orderId });
			}
			_CapsuleRecords.AddRange(pulled.addRecords);
			pulled.gashaponList.AddRange(_Capsules.ConvertAll(Copy));
			pulled.gashaponNum = CapsuleTimes();
			replies.Add(Reply(S2C_ActionEnumEnum.s2cCapsuleToysOpen, pulled));
		}

		/// <summary>
		/// The lever: the boxes filled again as a new role's (CAPSULES); the first refill is free, the
		/// others cost the gold CapsuleToysPanel shows (EggConfig CAPSULE_REFRESH_ROW and _STEP_ROW).
		/// </summary>
		private void RefillCapsules(PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (_CapsuleRefreshes > 0)
			{
				int gold = Math.Min(int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_REFRESH_ROW)) + (_CapsuleRefreshes - 1) * int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_REFRESH_STEP_ROW)), int.Parse(ExlField_EggConfig.GetEggConfigArg2(CAPSULE_REFRESH_ROW)));
				if (!PayGold(role, gold, replies))
				{
					return;
				}
			}
			_CapsuleRefreshes++;
			foreach (int[] box in CAPSULES)
			{
				_Capsules.Find(b => b.eggId == box[0]).itemNum = box[1];
			}
			S2CRefreshGashaponBox refilled = new S2CRefreshGashaponBox { refreshBoxNum = _CapsuleRefreshes };
			refilled.gashaponList.AddRange(_Capsules.ConvertAll(Copy));
			replies.Add(Reply(S2C_ActionEnumEnum.s2cRefreshCapsuleToysBox, refilled));
		}

		/// <summary>The lever's refills, the free pulls left and, with none left, the seconds until the new day gives them back.</summary>
		private S2CSyncGashaponNum CapsuleTimes()
		{
			return new S2CSyncGashaponNum { refreshBoxNum = _CapsuleRefreshes, freeExtractNum = _CapsuleFree, freeExtractTime = _CapsuleFree > 0 ? 0 : (int)Math.Ceiling((_CapsuleDay.AddDays(1) - UtcNow).TotalSeconds) };
		}

		/// <summary>A new day (UTC) gives the day's free pulls again.</summary>
		private void CapsuleDay()
		{
			if (_CapsuleDay != UtcNow.Date)
			{
				_CapsuleDay = UtcNow.Date;
				_CapsuleFree = int.Parse(ExlField_EggConfig.GetEggConfigArg1(CAPSULE_FREE_ROW));
			}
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

		/// <summary>
		/// Items given or taken (a negative count) by another part (the city's speed-ups, resource items and rewards,
		/// CityUiHandlers.AddItems, joined by StandInServer; a GM command: GmCommands.ItemsGiven): the replies, or null when the bag holds too few to take.
		/// </summary>
		public List<KeyValuePair<int, object>> AddItems(int item, int count)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				if (Owned(item) + count < 0)
				{
					return null;
				}
				Add(item, count, replies);
			}
			return replies;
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
			replies.Add(Reply(S2C_ActionEnumEnum.S2CItemUpdate, new S2CItemUpdate { type = BagOf(item), item_id = item, num = num }));
		}

		/// <summary>The mission of this id and type, its state brought up to now (a started mission finishes when its time is up).</summary>
		private S2CDailyMissionInfo Find(int id, int type)
		{
			S2CDailyMissionInfo mission = _Missions.Find(m => m.id == id && m.type == type);
			DateTime end;
			if (mission != null && mission.state == (int)QuestState.QUEST_STATE_GIVED && _MissionEnds.TryGetValue(id, out end) && UtcNow >= end)
			{
				mission.state = (int)QuestState.QUEST_STATE_FINISHED;
			}
			return mission;
		}

		/// <summary>The time queues of the missions under way, as the enter-game answer hands them over.</summary>
		public List<PBQueueTimeInfo> QueueTimes()
		{
			lock (_Lock)
			{
				return new List<PBQueueTimeInfo>(_MissionQueues.Values);
			}
		}

		/// <summary>
		/// A started mission whose time is up finishes, told to the role in the game (its time queue ended, S2CDailyMissionResp): the
		/// quest list's row then offers its reward. Its queue ends even when a request found it finished first (Find).
		/// </summary>
		private void MissionEnded(S2CDailyMissionInfo mission, PBQueueTimeInfo queue, long roleId)
		{
			lock (_Lock)
			{
				if (_MissionQueues.Remove(mission.id))
				{
					Push(roleId, S2C_ActionEnumEnum.S2CQueueTimeDelete, queue);
				}
				if (mission.state == (int)QuestState.QUEST_STATE_GIVED)
				{
					mission.state = (int)QuestState.QUEST_STATE_FINISHED;
					Push(roleId, S2C_ActionEnumEnum.S2CDailyMissionResp, Copy(mission));
				}
			}
		}

		/// <summary>
		/// The change button's refresh of a mission type: its refresh item (MISSION_TABS) taken, or without
		/// it the item's Cost in gold; the type's missions not started give way to as many new ones as a new
		/// role's of the type, each the next QuestType and QuestArg row in turn, told as the type's list
		/// (S2CRefreshMission).
		/// </summary>
		private void RefreshMissions(int type, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			int[] tab = Array.Find(MISSION_TABS, t => t[0] == type);
			if (tab == null || !PayItemOrGold(AddItems, role, tab[1], replies))
			{
				return;
			}
			_MissionRefreshes++;
			_Missions.RemoveAll(m => m.type == type && m.state == (int)QuestState.QUEST_STATE_INIT);
			foreach (int[] mission in Array.FindAll(MISSIONS, m => m[1] == type))
			{
				_Missions.Add(new S2CDailyMissionInfo { id = ++_MissionIds, type = type, quality = NextRow(ExlDataMgr.QuestType, mission[2]), nameId = NextRow(ExlDataMgr.QuestArg, mission[3]), time = MISSION_SECONDS, state = (int)QuestState.QUEST_STATE_INIT });
			}
			S2CRefreshMission list = new S2CRefreshMission { type = type };
			list.info.AddRange(_Missions.FindAll(m => m.type == type).ConvertAll(m => Copy(Find(m.id, m.type))));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CRefreshMission, list));
		}

		/// <summary>The id of the row as many rows on from the row of this id as the refreshes made, in turn through the table.</summary>
		private int NextRow(ExlData table, int id)
		{
			ExlRow[] rows = table.RowList;
			return (int)rows[(Array.FindIndex(rows, r => (int)r.GetRowField(0) == id) + _MissionRefreshes) % rows.Length].GetRowField(0);
		}

		private S2CDailyMission Missions()
		{
			S2CDailyMission list = new S2CDailyMission();
			list.refreshTime = Now() + 24 * 3600;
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

		/// <summary>
		/// A draw of the wheel (mode 1 one, 2 ten): a free draw while the role has one (one draw only),
		/// else the lottery coins of GameConfig WISH_ONE_CONFIG or WISH_TEN_CONFIG (the latter at VIP's
		/// price while VIP is active). The wheel turns on from where it stopped, one slot and as many
		/// more as the charge (per, 0 to 1) of fifteen; the slot's stack goes to the bag, ten times
		/// over for ten draws (a chest slot: a chest).
		/// </summary>
		private void Wish(C2SWish wish, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			if (role == null)
			{
				return;
			}
			bool ten = wish.mode == 2;
			Dictionary<int, long> data = RoleData(role);
			long free;
			lock (data)
			{
				data.TryGetValue(WISH_FREE_DATA, out free);
			}
			if (!ten && free > 0)
			{
				SetRoleData(role, WISH_FREE_DATA, free - 1, replies);
			}
			else
			{
				int cost = int.Parse(ExlField_GameConfig.GetArg1(ten ? WISH_TEN_CONFIG : WISH_ONE_CONFIG));
				if (ten && role.vip_expire_time > Now())
				{
					// VIP's price of ten draws, in ten-thousandths (VIPLimit DiscountPumpingTimes), as LotteryUI.InitCost shows it
					cost = (int)(cost * (ExlField_VIPLimit.GetVIPLimit(role.vip_level, VIPEnum.DrawLotteryCost) / 10000.0f));
				}
				if (role.chip < cost)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_ITEMS }));
					return;
				}
				role.chip -= cost;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CChipRespUpdate, new PBLongKeyValue { key = role.role_id, value = role.chip }));
			}
			_WheelAt = (_WheelAt + 1 + (int)(Math.Max(0f, Math.Min(1f, wish.per)) * (WHEEL_SLOTS - 1))) % WHEEL_SLOTS;
			S2CTunTable slot = Wheel().tunTable[_WheelAt];
			int item = slot.ifchest == 1 ? WHEEL_CHEST_ITEM : slot.itemId;
			int count = (slot.ifchest == 1 ? 1 : slot.commonNum) * (ten ? WISH_TEN : 1);
			Add(item, count, replies);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CWishResp, new S2CNewWishInfo { location = _WheelAt + 1, reward = new PBReward { type = REWARD_ITEM, arg1 = item, arg2 = count } }));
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

		private static S2CThirtyDayReward Copy(S2CThirtyDayReward day)
		{
			return new S2CThirtyDayReward { dayNum = day.dayNum, rewardState = day.rewardState, stageRewardState = day.stageRewardState };
		}

		private static S2CDailyMissionInfo Copy(S2CDailyMissionInfo mission)
		{
			return new S2CDailyMissionInfo { id = mission.id, type = mission.type, quality = mission.quality, nameId = mission.nameId, time = mission.time, state = mission.state };
		}
			#region The pay activities (PayActivityPanel's tabs) and the seven-day power ranking

		/// <summary>A pay activity's state (PayState): not begun, running, ended and still shown, over.</summary>
		private const int PAY_AHEAD = 0, PAY_RUNS = 1, PAY_SHOWN = 2, PAY_OVER = 3;

		/// <summary>A pay activity's state now (PAY_AHEAD ... PAY_OVER).</summary>
		private int PayState(ExlRow activity)
		{
			return Runs(activity) ? PAY_RUNS : UtcNow < ActivityBegin(activity) ? PAY_AHEAD : UtcNow < ActivityShown(activity) ? PAY_SHOWN : PAY_OVER;
		}

		/// <summary>When a pay activity (a PromotePayNew row) begins: its Register days from the role's start.</summary>
		private DateTime ActivityBegin(ExlRow activity)
		{
			return _Start.AddDays((int)activity.GetRowField(ExlField_PromotePayNew.Register));
		}

		/// <summary>When a pay activity ends: its OverTime days from its begin.</summary>
		private DateTime ActivityEnd(ExlRow activity)
		{
			return ActivityBegin(activity).AddDays((int)activity.GetRowField(ExlField_PromotePayNew.OverTime));
		}

		/// <summary>Until when an ended pay activity is still shown: its OverShow seconds after its end (as PayActivityPanel counts its tab's time down).</summary>
		private DateTime ActivityShown(ExlRow activity)
		{
			return ActivityEnd(activity).AddSeconds((int)activity.GetRowField(ExlField_PromotePayNew.OverShow));
		}

		/// <summary>
		/// The items a place earns in a ranking: those of the table's row of this activity (its PromotePayID, or the
		/// power race's SevenDayID) and Type whose range ("first,last", or one place) holds the place; none unranked.
		/// </summary>
		private static List<PBReward> RankPrize(ExlData table, int activity, int type, string range, int place)
		{
			List<PBReward> items = new List<PBReward>();
			int activityAt, typeAt, rangeAt;
			if (!table.GetFieldByName("PromotePayID", out activityAt))
			{
				table.GetFieldByName("SevenDayID", out activityAt);
			}
			table.GetFieldByName("Type", out typeAt);
			table.GetFieldByName(range, out rangeAt);
			foreach (ExlRow row in table.RowList)
			{
				string[] places = row.GetRowField(rangeAt).ToString().Split(',');
				if (place < 1 || (int)row.GetRowField(activityAt) != activity || (int)row.GetRowField(typeAt) != type || place < int.Parse(places[0]) || place > int.Parse(places[places.Length - 1]))
				{
					continue;
				}
				for (int n = 1; n <= 3; n++)
				{
					int itemAt, countAt;
					table.GetFieldByName("RewardID_" + n, out itemAt);
					table.GetFieldByName("RewardNUM_" + n, out countAt);
					int item = (int)row.GetRowField(itemAt);
					if (item != 0 && item != -1)
					{
						items.Add(new PBReward { type = REWARD_ITEM, arg1 = item, arg2 = (int)row.GetRowField(countAt) });
					}
				}
			}
			return items;
		}

		/// <summary>Whether a pay activity runs now: from its begin to its end.</summary>
		private bool Runs(ExlRow activity)
		{
			return UtcNow >= ActivityBegin(activity) && UtcNow < ActivityEnd(activity);
		}

		/// <summary>The headquarters' level (0 before the entry gives the city).</summary>
		private int Headquarters()
		{
			S2CBuildingInfo headquarters = _City == null ? null : _City().building_info.Find(b => b.id == HEADQUARTERS_LAND);
			return headquarters == null ? 0 : headquarters.level;
		}

		/// <summary>
		/// A pay activity as the role has it (S2CPromotePay): from its begin, its end, what it counts
		/// (single consume: the gold spent; growth fund: 1 once bought; score ranking: the points; continuous
		/// pay: the charge, none here) and its rewards' states: the growth fund's rows to take once it is
		/// bought and the headquarters reach their level; the continuous pay's rows never, as no order is paid.
		/// </summary>
		private S2CPromotePay PayActivity(ExlRow activity, PBRoleInfo role, int headquarters)
		{
			int id = (int)activity.GetRowField(ExlField_PromotePayNew.ID);
			int kind = (int)activity.GetRowField(ExlField_PromotePayNew.PromoteID);
			S2CPromotePay pay = new S2CPromotePay { promotePayId = id, beginDate = ActivityBegin(activity).ToString("yyyy/MM/dd HH:mm:ss"), overTime = (int)new DateTimeOffset(ActivityEnd(activity)).ToUnixTimeSeconds() };
			pay.condValue = kind == SINGLE_CONSUME ? (int)GoldSpent(role) : kind == GROWTH_FUND ? (_FundBought ? 1 : 0) : kind == SCORE_RANK ? (int)Score(role) : kind == DAILY_RECHARGE && role != null ? (int)role.total_charge : 0;
			if (kind == GROWTH_FUND)
			{
				foreach (ExlRow fund in ExlField_GrowthFund.GetEntryListsByType(id))
				{
					pay.rewards.Add(Reward(id, (int)fund.GetRowField(ExlField_GrowthFund.ID), _FundBought && headquarters >= (int)fund.GetRowField(ExlField_GrowthFund.Level)));
				}
			}
			if (kind == DAILY_RECHARGE)
			{
				foreach (ExlRow day in ExlField_DailyRecharge.GetEntryListsByType(id))
				{
					pay.rewards.Add(Reward(id, (int)day.GetRowField(ExlField_DailyRecharge.ID), false));
				}
			}
			pay.hasReward = pay.rewards.Exists(r => r.state == REWARD_TO_TAKE) ? 1 : 0;
			return pay;
		}

		/// <summary>A reward's state: taken, to take once its goal is reached, else out of reach.</summary>
		private PBPromotePayReward Reward(int activity, int reward, bool reached)
		{
			return new PBPromotePayReward { rewardId = reward, state = _Taken.Contains(new KeyValuePair<int, int>(activity, reward)) ? REWARD_TAKEN : reached ? REWARD_TO_TAKE : REWARD_OUT_OF_REACH };
		}

		/// <summary>Until when the seven-day power ranking is shown: its OverShow days after its end.</summary>
		private DateTime RaceShown()
		{
			return _Start.AddDays(POWER_RANK_DAYS + (int)ExlDataMgr.PowerRankEvent.GetRowById(POWER_RANK_EVENT).GetRowField(ExlField_PowerRankEvent.OverShow));
		}

		/// <summary>Whether a power ranking row is reached: a goal while the race runs, the role's power at least its Goal; the prize once it is over (until RaceShown), the role's place within the last of its Goal's places and its power at least the race's LimitPower.</summary>
		private bool RaceReached(ExlRow row, long power, int rank)
		{
			int type = (int)row.GetRowField(ExlField_PowerRankDetail.RewardType);
			string[] goal = row.GetRowField(ExlField_PowerRankDetail.Goal).ToString().Split(',');
			bool over = UtcNow >= _Start.AddDays(POWER_RANK_DAYS) && UtcNow < RaceShown();
			if (type == POWER_PRIZE)
			{
				return over && rank >= 1 && rank <= int.Parse(goal[goal.Length - 1]) && power >= (int)ExlDataMgr.PowerRankEvent.GetRowById(POWER_RANK_EVENT).GetRowField(ExlField_PowerRankEvent.LimitPower);
			}
			return type == POWER_GOAL && UtcNow < _Start.AddDays(POWER_RANK_DAYS) && power >= int.Parse(goal[0]);
		}

		/// <summary>The seven-day power ranking as the role has it: its days from the role's start, shown OverShow days more, the role's place, and its goals' and prize's states (RaceReached).</summary>
		private S2CPower7DaysEvent PowerRace(PBRoleInfo role, int rank)
		{
			DateTime end = _Start.AddDays(POWER_RANK_DAYS);
			S2CPower7DaysEvent power = new S2CPower7DaysEvent { eventId = POWER_RANK_EVENT, startTime = (int)new DateTimeOffset(_Start).ToUnixTimeSeconds(), endTime = (int)new DateTimeOffset(end).ToUnixTimeSeconds(), selfRank = rank };
			power.overTime = (int)new DateTimeOffset(RaceShown()).ToUnixTimeSeconds();
			foreach (ExlRow goal in ExlField_PowerRankDetail.GetEntryListsByType(POWER_RANK_EVENT))
			{
				int type = (int)goal.GetRowField(ExlField_PowerRankDetail.RewardType);
				if (type == POWER_GOAL || type == POWER_PRIZE)
				{
					PBPromotePayReward state = Reward(POWER_RANK_EVENT, (int)goal.GetRowField(ExlField_PowerRankDetail.ID), RaceReached(goal, SocialHandlers.Power(role), rank));
					power.rewards.Add(new PBPower7DaysReward { eventId = POWER_RANK_EVENT, rewardId = state.rewardId, state = state.state });
				}
			}
			return power;
		}

		/// <summary>The role's points in the score ranking.</summary>
		private static long Score(PBRoleInfo role)
		{
			long[] score;
			return role != null && _Scores.TryGetValue(role, out score) ? score[0] : 0;
		}

		/// <summary>The pay activity of this id that runs, of this kind (PromoteID), or null.</summary>
		private ExlRow RunningActivity(int id, int kind)
		{
			ExlRow activity = ExlDataMgr.PromotePayNew.GetRowById(id);
			return activity != null && (int)activity.GetRowField(ExlField_PromotePayNew.PromoteID) == kind && Runs(activity) ? activity : null;
		}

		/// <summary>Every role ranked by the value (SocialHandlers' ranking of the server's roles), those with none left out; none before the entry.</summary>
		private List<PBRanker> Ranked(Func<PBRoleInfo, long> valueOf)
		{
			return _Social == null ? new List<PBRanker>() : _Social.RankRolesBy(valueOf).FindAll(r => r.value > 0);
		}

		/// <summary>A ranking (S2CCommonRanking) of an event: the ranked roles, the role's place (0 unranked, shown "10000+") and its entry.</summary>
		private static S2CCommonRanking Ranking(int eventId, List<PBRanker> ranked, PBRoleInfo role)
		{
			S2CCommonRanking ranking = new S2CCommonRanking { eventId = eventId, selfRank = 1 + ranked.FindIndex(r => role != null && r.role_id == role.role_id) };
			ranking.selfData = ranking.selfRank > 0 ? ranked[ranking.selfRank - 1] : new PBRanker { role_id = role == null ? 0 : role.role_id, role_name = role == null ? string.Empty : role.city_name ?? string.Empty };
			ranking.ranking.AddRange(ranked);
			return ranking;
		}

		/// <summary>
		/// The pay activities' requests: the spenders' ranking of the single consume (the role's place, the
		/// list), the seven-day power ranking's list (a page of it), the score ranking (the role's points, its
		/// place, the list), the growth fund bought and a reward taken. The rankings are SocialHandlers' of
		/// every role (by the gold spent, the power, the points), read outside this part's lock. False for
		/// another request.
		/// </summary>
		private bool PayActivityRequest(int request, byte[] body, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			switch (request)
			{
				case C2S_ActionEnumEnum.C2S_COST_PROMOTE_PAY_RANK:
					int spending = Read<PBInt>(body).value;
					if (RunningActivity(spending, SINGLE_CONSUME) != null)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPromoteSelfCostRank, new PBInt { value = Ranking(spending, Ranked(GoldSpent), role).selfRank }));
					}
					return true;
				case C2S_ActionEnumEnum.C2S_COST_PROMOTE_PAY_RANKING:
					int spent = Read<PBInt>(body).value;
					if (RunningActivity(spent, SINGLE_CONSUME) != null)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CPromoteCostRankList, Ranking(spent, Ranked(GoldSpent), role)));
					}
					return true;
				case C2S_ActionEnumEnum.C2S_POWER7DAYS_EVENT_RANKING:
					C2SPower7DaysEventRanking page = Read<C2SPower7DaysEventRanking>(body);
					S2CCommonRanking powers = Ranking(POWER_RANK_EVENT, Ranked(SocialHandlers.Power), role);
					S2CPower7DaysEventRanking race = new S2CPower7DaysEventRanking { eventId = POWER_RANK_EVENT, page = page.page, pageCount = page.pageCount, selfRank = powers.selfRank, selfData = powers.selfData };
					race.rankings.AddRange(powers.ranking.Skip(Math.Max(page.page - 1, 0) * page.pageCount).Take(page.pageCount));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerRankList, race));
					return true;
				case C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_SCORE:
					int contest = Read<C2SScoreActivityScore>(body).promotePayId;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CScoreActivityScore, new S2CScoreActivityScore { promotePayId = contest, promotePayScore = (int)Score(role) }));
					return true;
				case C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_RANK:
					int place = Read<C2SScoreActivityRank>(body).promotePayId;
					S2CCommonRanking scores = Ranking(place, Ranked(Score), role);
					S2CIndexCommonRanking mine = new S2CIndexCommonRanking { eventId = place, selfRank = scores.selfRank, selfData = scores.selfData };
					for (int i = 0; i < scores.ranking.Count; i++)
					{
						mine.ranking.Add(new PBIndexRanker { rank = i + 1, ranker = scores.ranking[i] });
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CScoreActivityRank, mine));
					return true;
				case C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_RANKING:
					int listed = Read<C2SScoreActivityRanking>(body).promotePayId;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CScoreActivityAllRank, Ranking(listed, Ranked(Score), role)));
					return true;
				case C2S_ActionEnumEnum.C2S_PROMOTE_PAY_GROWTHFUND:
					BuyFund(role, Headquarters(), replies);
					return true;
				case C2S_ActionEnumEnum.C2S_GET_PROMOTE_PAY_REWARD:
					TakeReward(Read<PBIntKeyValue>(body), role, Headquarters(), replies);
					return true;
				case C2S_ActionEnumEnum.C2S_POWER7DAYS_GOAL_REWARD:
					C2SPower7DaysGoalReward goal = Read<C2SPower7DaysGoalReward>(body);
					TakeReward(new PBIntKeyValue { key = goal.eventId, value = goal.rewardId }, role, Headquarters(), replies);
					return true;
			}
			return false;
		}

		/// <summary>The growth fund (the running PromotePayNew row of GROWTH_FUND) bought once, for its GrowthCost in gold: told bought (S2CPromoteUpdate) and with its rewards' states (S2CPromotePay); bought again, refused (LIMIT_REACHED).</summary>
		private void BuyFund(PBRoleInfo role, int headquarters, List<KeyValuePair<int, object>> replies)
		{
			lock (_Lock)
			{
				ExlRow fund = Array.Find(ExlDataMgr.PromotePayNew.RowList, r => (int)r.GetRowField(ExlField_PromotePayNew.PromoteID) == GROWTH_FUND && Runs(r));
				if (fund == null || _FundBought)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = LIMIT_REACHED }));
					return;
				}
				if (PayGold(role, (int)fund.GetRowField(ExlField_PromotePayNew.GrowthCost), replies))
				{
					_FundBought = true;
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPromoteUpdate, new S2CPromotePayCond { type = FUND_BOUGHT }));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPromotePay, PayActivity(fund, role, headquarters)));
				}
			}
		}

		/// <summary>
		/// A pay activity's reward taken once its goal is reached: a growth fund row's Fund in gold (the fund
		/// bought, the headquarters at its Level; S2CPromotePayReward), a power goal's items (the role's power at
		/// its Goal) or the power race's prize, its carriers (the role's place among its places once the race is
		/// over; both S2CPowerRankReward). One taken already or out of reach (a continuous pay's day, which needs
		/// a payment) is refused (GIFT_GONE): nothing is given.
		/// </summary>
		private void TakeReward(PBIntKeyValue taken, PBRoleInfo role, int headquarters, List<KeyValuePair<int, object>> replies)
		{
			long power = SocialHandlers.Power(role);
			int rank = Ranking(POWER_RANK_EVENT, Ranked(SocialHandlers.Power), role).selfRank;
			lock (_Lock)
			{
				KeyValuePair<int, int> key = new KeyValuePair<int, int>(taken.key, taken.value);
				ExlRow fund = RunningActivity(taken.key, GROWTH_FUND) != null ? ExlField_GrowthFund.GetRowByTypeAndId(taken.key, taken.value) : null;
				ExlRow goal = taken.key == POWER_RANK_EVENT ? ExlDataMgr.PowerRankEventDetail.GetRowById(taken.value) : null;
				bool open = role != null && !_Taken.Contains(key);
				if (open && fund != null && _FundBought && headquarters >= (int)fund.GetRowField(ExlField_GrowthFund.Level))
				{
					_Taken.Add(key);
					role.gold += (int)fund.GetRowField(ExlField_GrowthFund.Fund);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGoldUpdate, new PBLongKeyValue { key = role.role_id, value = role.gold }));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPromotePayReward, new PBIntKeyValue { key = taken.key, value = taken.value }));
				}
				else if (open && goal != null && (int)goal.GetRowField(ExlField_PowerRankDetail.SevenDayID) == POWER_RANK_EVENT && RaceReached(goal, power, rank))
				{
					_Taken.Add(key);
					// the prize (as the panel shows it): RewardNUM_1 carriers of the kind its RewardID_1 item names (Arg1)
					bool prize = (int)goal.GetRowField(ExlField_PowerRankDetail.RewardType) == POWER_PRIZE;
					for (int n = 0; prize && CarrierGiven != null && n < (int)goal.GetRowField(ExlField_PowerRankDetail.RewardNUM_1); n++)
					{
						replies.AddRange(CarrierGiven(ExlField_Item.GetItemArg1((int)goal.GetRowField(ExlField_PowerRankDetail.RewardID_1))));
					}
					foreach (PBReward item in ExlField_PowerRankDetail.GetRewardByTypeAndId(POWER_RANK_EVENT, taken.value))
					{
						Add((int)item.arg1, item.arg2, replies);
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerRankReward, new PBPower7DaysReward { eventId = POWER_RANK_EVENT, rewardId = taken.value, state = REWARD_TAKEN }));
				}
				else
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = SocialHandlers.GIFT_GONE }));
				}
			}
		}

		#endregion
	}
}
