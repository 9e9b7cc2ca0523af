/*
 * Keeps the client-side state for paid offers and events: reward packs from the server, permanent,
 * weekly and monthly cards, promotions and a power-ranking event (held together in one sorted
 * list), capsule-toy draws, rebate events and a set of countdown timers. Server messages arrive
 * through the public S2C-style handlers, which rebuild or patch the stored lists and then notify
 * the Game facade so UI can refresh. Update is polled by its owner. Each call drains queued
 * reward-condition messages, ticks every active countdown and removes promotions or ranking events
 * whose overTime has passed. Card lists depend on the owned-id list filled by InitMonthReward,
 * InitWeekReward and InitPerManentReward, and capsule-toy counts depend on the inventory being
 * loaded before draws are applied.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;

public class PayMgr
{
    /// <summary>
    /// Static, so every PayMgr shares one product cache. getProductItem appends a synthesized entry
    /// on each miss, so the list only grows unless the setter replaces it.
    /// </summary>
    private static List<Product_Pay> _payItemList = new List<Product_Pay>();
    /// <summary>
    /// Filtered reward list rebuilt by S2CPayRewardList and S2CPayRewardsNewList through
    /// getUnExceptList. Most lookups in this class scan it linearly and return the first match.
    /// </summary>
    private List<net_pb.S2CPayReward> _payRewardList = new List<net_pb.S2CPayReward>();

    public bool isAssignFinishBySDK = false;
    public bool isAssignFinishByServer = false;
    public bool isAssignFinishBySDKCount = false;
    public bool isAssignFinishByCount = false;

    public static List<Product_Pay> payItemList
    {
        get { return _payItemList; }
        set { _payItemList = value; }
    }
    public List<net_pb.S2CPayReward> PayRewardList
    {
        get { return _payRewardList; }
        set { _payRewardList = value; }
    }
    /// <summary>
    /// Last S2CPayRewardsNew message, kept whole so GetLeftCount can read per-reward purchase
    /// counts. It stays null until that message arrives.
    /// </summary>
    private net_pb.S2CPayRewardsNew payRewardsCount;

    /// <summary>
    /// Single reward-condition updates are held here and forwarded from Update rather than at once;
    /// JudgesetRewardCNDSingles forwards at most ten per call.
    /// </summary>
    private Queue<PBIntKeyValue> setRewardCNDSingles = new Queue<PBIntKeyValue>();
    /// <summary>
    /// Set by AddToQueue and cleared only when the drain finds the queue empty, so Update can skip
    /// the drain with one check.
    /// </summary>
    private bool judgeMsg = false;

    public void AddToQueue(PBIntKeyValue info)
    {
        judgeMsg = true;
        setRewardCNDSingles.Enqueue(info);
    }

    /// <summary>
    /// These three lists are filled by AddPermannetRewardList and InitPermanentRewardList, keyed on
    /// specialGoods equal to the PayRewardEnum value. The getters hand out the live lists, not
    /// copies.
    /// </summary>
    private List<net_pb.S2CPayReward> _payMonthRewardList = new List<net_pb.S2CPayReward>();    //月卡奖励
    private List<net_pb.S2CPayReward> _payWeekRewardList = new List<net_pb.S2CPayReward>();   //周卡奖励
    private List<net_pb.S2CPayReward> _payPermanentRewardList = new List<net_pb.S2CPayReward>();//永久卡奖励
    public List<net_pb.S2CPayReward> PayMonthRewardList
    {
        get { return _payMonthRewardList; }
    }
    public List<net_pb.S2CPayReward> PayWeekRewardList
    {
        get { return _payWeekRewardList; }
    }
    public List<net_pb.S2CPayReward> PayPermanentRewardList
    {
        get { return _payPermanentRewardList; }
    }
    public long ReturnRewardMailId = 0;                                  //回流奖励活动，邮件ID，降日志上报时候使用
    private List<PBReward> returnRewardInfoList = new List<PBReward>();     //回流奖励活动，奖励ID，降日志上报时候使用
    public List<PBReward> ReturnRewardInfoList        //回流奖励活动，奖励ID，降日志上报时候使用
    {
        get { return returnRewardInfoList; }
        set { returnRewardInfoList = value; }
    }

    /// <summary>
    /// True while a promotion in remoPromotePay or _removePowerRankEvent has an overTime still to
    /// be checked. Update clears it as soon as it handles one expiry.
    /// </summary>
    private bool canUpdate = false;
    private float nextCuredTime;
    private float delayCuredTime = 1;
    /// <summary>
    /// Real-time gates for the two capsule-toy countdowns: each counter steps down once a gate time
    /// passes, and the gate is then moved delayEndTime or delayFreeTime seconds ahead, giving one
    /// step per real second.
    /// </summary>
    private float nextEndTime;
    private float delayEndTime = 1;
    private float nextFreeTime;
    private float delayFreeTime = 1;

    public bool IsConsume_2CD = false;                           //消费2倍活动时间戳没有到
    /// <summary>
    /// The three reward timers of each group below run in sequence in Update: the item timer counts
    /// down first, then the plane timer, then the commander timer, and the group flag drops only
    /// after all three are zero.
    /// </summary>
    public long Consume_2_RewardItemTime = 0;                      //道具的时间
    public long Consume_2_RewardPlaneTime = 0;                     //飞机的时间
    public long Consume_2_RewardCVTime = 0;                        //指挥官的时间

    public bool IsConsumeCD = false;                         //见面豪礼时间戳没有到
    public long ConsumeCDTime = 0;                             //见面豪礼的时间

    public bool IsContinuousCD = false;                           //连续充值时间没到
    public long Continuous_RewardItemTime = 0;                  //道具的时间
    public long Continuous_RewardPlaneTime = 0;                //飞机的时间
    public long Continuous_RewardCVTime = 0;                   //指挥官的时间
    public long ContinuousPayCDTime = 0;                 //连续充值活动的时间


    public bool IsPowerRankCD = false;                           //实力冲榜结束时间没到
    public long PowerRank_RewardItemTime = 0;                  //道具的时间
    public long PowerRank_RewardPlaneTime = 0;                //飞机的时间
    public long PowerRank_RewardCVTime = 0;                   //指挥官的时间

    public bool IsTotalPayCD = false;                         //累计充值结束时间没到
    /// <summary>
    /// A float, unlike the other countdowns, but Update steps it down by one per call just like the
    /// long timers.
    /// </summary>
    public float TotalPayCDTime = 0;                      //累计充值结束的时间

    public bool IsPromoteCDTime1 = false;                     //限定折扣结束时间没到
    public long promoteCDTime1 = 0;                //结束时间

    public bool IsPromoteCDTime2 = false;                     //累计消费结束时间没到
    public bool IsPromoteCDTime2Extra = false;
    public long promoteCDTime2 = 0;                //结束时间

    public bool IsPromoteCDTime3 = false;                     //成长基金结束时间没到
    public long promoteCDTime3 = 0;                //结束时间

    public bool IsPromoteCDTime4 = false;                     //mmmmm结束时间没到
    public long promoteCDTime4 = 0;                //mmmmm结束时间
    /// <summary>
    /// Set by PromotePayOverShowList, which replaces it with the incoming list, and by
    /// PromotePayRemove, which appends. Update compares each entry's overTime with server seconds.
    /// </summary>
    private List<S2CPromotePay> remoPromotePay = new List<S2CPromotePay>();       //促销礼包正在展示的，移除的Item列表


    private S2CPower7DaysEvent _powerRankEvent;
    /// <summary>
    /// True while the latest event passed to PowerRank still has endTime in the future. Update
    /// watches for that endTime to pass.
    /// </summary>
    private bool isPowerRankEventCd = false;
    /// <summary>
    /// An event past endTime but not yet past overTime. Update removes it from sortPromotePay once
    /// overTime is reached.
    /// </summary>
    private S2CPower7DaysEvent _removePowerRankEvent;


    private bool _giftgivingState;               //送礼台状态

    public bool GiftgivingState
    {
        get { return _giftgivingState; }
    }

    /// <summary>
    /// Per-call work in a fixed order. First the queued messages are drained. Then expired
    /// promotions and ranking events are removed, ranking events that just ended are detected, the
    /// capsule-toy timers tick on real time, and the promotion and activity counters tick once per
    /// call. Last, the activity panel end times are refreshed.
    /// </summary>
    public void Update()
    {
        JudgesetRewardCNDSingles();
        if (canUpdate)
        {
            // Server time is in milliseconds. Integer division gives whole seconds, for example
            // 5,000,999 ms gives 5000, so an overTime of 5000 counts as reached.
            int seconds = (int)(Game.GetServerTimeMilliseconds() / 1000);
            for (int i = 0; i < remoPromotePay.Count; i++)
            {
                // A zero or negative difference means this entry's overTime has come.
                if (remoPromotePay[i].overTime - seconds <= 0)
                {
                    // Cleared on the first expiry found. Entries that expire later are seen only
                    // after something sets canUpdate again.
                    canUpdate = false;
                    for (int j = 0; j < sortPromotePay.Count; j++)
                    {
                        // Only EvetnType 1 entries carry a PromotePay; type 2 entries hold a
                        // ranking event instead.
                        if (sortPromotePay[j].EvetnType != 1)
                        {
                            continue;
                        }
                        if (sortPromotePay[j].PromotePay == null || sortPromotePay[j].PromotePay.promotePayId <= 0)
                        {
                            continue;
                        }
                        if (remoPromotePay[i].promotePayId == sortPromotePay[j].PromotePay.promotePayId)
                        {
                            // PromotePayRemove2 removes the entry, re-sorts and notifies. The
                            // inner loop stops here because the list has just changed under it.
                            PromotePayRemove2(sortPromotePay[j].PromotePay.promotePayId);
                            break;
                        }
                    }
                }
            }
            // The second removal path: the ranking event parked in _removePowerRankEvent is
            // dropped from sortPromotePay once its overTime is reached.
            if (_removePowerRankEvent != null && _removePowerRankEvent.eventId != 0 && _removePowerRankEvent.overTime - seconds <= 0)
            {
                canUpdate = false;
                for (int k = 0; k < sortPromotePay.Count; k++)
                {
                    if (sortPromotePay[k].EvetnType != 2)
                    {
                        continue;
                    }
                    if (sortPromotePay[k].PowerRankEvent == null || sortPromotePay[k].PowerRankEvent.eventId <= 0)
                    {
                        continue;
                    }
                    if (_removePowerRankEvent.eventId == sortPromotePay[k].PowerRankEvent.eventId)
                    {
                        PowerRankEventRemove(sortPromotePay[k].PowerRankEvent.eventId);
                        break;
                    }
                }
            }
        }
        // Detects a ranking event whose endTime has passed. It is parked in _removePowerRankEvent
        // and canUpdate is raised, so a later Update removes it after overTime. Game.PromotePayNew
        // lets the UI show the ended state.
        if (isPowerRankEventCd)
        {
            int seconds = (int)(Game.GetServerTimeMilliseconds() / 1000);
            for (int i = 0; i < sortPromotePay.Count; i++)
            {
                if (sortPromotePay[i].EvetnType != 2)
                {
                    continue;
                }
                if (sortPromotePay[i].PowerRankEvent == null || sortPromotePay[i].PowerRankEvent.eventId <= 0)
                {
                    continue;
                }
                if (sortPromotePay[i].PowerRankEvent.endTime - seconds <= 0)
                {
                    isPowerRankEventCd = false;
                    _removePowerRankEvent = sortPromotePay[i].PowerRankEvent;
                    canUpdate = true;
                    Game.PromotePayNew();
                    break;
                }
            }
        }
        // The gate makes this one step per real second regardless of call rate. With
        // CapsuleToysCdTime 3 the flag drops on the third step, about three seconds after the
        // timer starts.
        if (isCapsuleToysCd && Time.realtimeSinceStartup > nextEndTime)
        {
            nextEndTime = Time.realtimeSinceStartup + delayEndTime;
            CapsuleToysCdTime--;
            if (CapsuleToysCdTime <= 0)
            {
                isCapsuleToysCd = false;
            }
        }
        if (isCapsuleToysFreeCd && Time.realtimeSinceStartup > nextFreeTime)
        {
            nextFreeTime = Time.realtimeSinceStartup + delayFreeTime;
            CapsuleToysFreeTime--;
            if (CapsuleToysFreeTime <= 0)
            {
                isCapsuleToysFreeCd = false;
            }
        }
        // The four promotion countdowns step down by one on each Update call with no time gate. A
        // counter that reaches zero drops its flag on the following call, and each branch
        // refreshes the panel with all four values.
        if (IsPromoteCDTime1)
        {
            if (promoteCDTime1 > 0)
            {
                promoteCDTime1--;
            }
            else
            {
                promoteCDTime1 = 0;
                IsPromoteCDTime1 = false;
            }
            if (PayActivityPanel.Instance != null)
            {
                PayActivityPanel.Instance.UpdateTime(promoteCDTime1, promoteCDTime2, promoteCDTime3, promoteCDTime4);
            }
        }
        if (IsPromoteCDTime2)
        {
            if (promoteCDTime2 > 0)
            {
                promoteCDTime2--;
            }
            else
            {
                promoteCDTime2 = 0;
                IsPromoteCDTime2 = false;
            }
            if (PayActivityPanel.Instance != null)
            {
                PayActivityPanel.Instance.UpdateTime(promoteCDTime1, promoteCDTime2, promoteCDTime3, promoteCDTime4);
            }
        }
        if (IsPromoteCDTime3)
        {
            if (promoteCDTime3 > 0)
            {
                promoteCDTime3--;
            }
            else
            {
                promoteCDTime3 = 0;
                IsPromoteCDTime3 = false;
            }
            if (PayActivityPanel.Instance != null)
            {
                PayActivityPanel.Instance.UpdateTime(promoteCDTime1, promoteCDTime2, promoteCDTime3, promoteCDTime4);
            }
        }
        if (IsPromoteCDTime4)
        {
            if (promoteCDTime4 > 0)
            {
                promoteCDTime4--;
            }
            else
            {
                promoteCDTime4 = 0;
                IsPromoteCDTime4 = false;
            }
            if (PayActivityPanel.Instance != null)
            {
                PayActivityPanel.Instance.UpdateTime(promoteCDTime1, promoteCDTime2, promoteCDTime3, promoteCDTime4);
            }
        }
        // Sequential chain. With item 2, plane 1 and commander 0, calls go item 2 to 1, item 1 to
        // 0, plane 1 to 0, and the fourth call clears the flag. The panel receives the values in
        // the order item, commander, plane.
        if (IsConsume_2CD)
        {
            if (Consume_2_RewardItemTime > 0)
            {
                Consume_2_RewardItemTime--;
            }
            else if (Consume_2_RewardPlaneTime > 0)
            {
                Consume_2_RewardPlaneTime--;
            }
            else if (Consume_2_RewardCVTime > 0)
            {
                Consume_2_RewardCVTime--;
            }
            else
            {
                Consume_2_RewardItemTime = 0;
                Consume_2_RewardPlaneTime = 0;
                Consume_2_RewardCVTime = 0;
                IsConsume_2CD = false;
            }
            if (PayActivityConsume_2Panel.Instance != null)
            {
                PayActivityConsume_2Panel.Instance.UpdateTime(Consume_2_RewardItemTime, Consume_2_RewardCVTime, Consume_2_RewardPlaneTime);
            }
        }
        if (IsConsumeCD)
        {
            if (ConsumeCDTime > 0)
            {
                ConsumeCDTime--;
            }
            else
            {
                ConsumeCDTime = 0;
                IsConsumeCD = false;
            }
            if (PayActivityConsumePanel.Instance != null)
            {
                PayActivityConsumePanel.Instance.UpdateTime(ConsumeCDTime);
            }
        }
        // The reward chain and ContinuousPayCDTime tick on the same call. Either one running out
        // clears IsContinuousCD and stops both.
        if (IsContinuousCD)
        {
            if (Continuous_RewardItemTime > 0)
            {
                Continuous_RewardItemTime--;
            }
            else if (Continuous_RewardPlaneTime > 0)
            {
                Continuous_RewardPlaneTime--;
            }
            else if (Continuous_RewardCVTime > 0)
            {
                Continuous_RewardCVTime--;
            }
            else
            {
                Continuous_RewardItemTime = 0;
                Continuous_RewardPlaneTime = 0;
                Continuous_RewardCVTime = 0;
                IsContinuousCD = false;
            }
            if (ContinuousPayCDTime > 0)
            {
                ContinuousPayCDTime--;
            }
            else
            {
                ContinuousPayCDTime = 0;
                IsContinuousCD = false;
            }
            if (PayActivityContinuousPanel.Instance != null)
            {
                PayActivityContinuousPanel.Instance.UpdateTime(ContinuousPayCDTime, Continuous_RewardItemTime, Continuous_RewardCVTime, Continuous_RewardPlaneTime);
            }
        }
        // Same item, plane, commander chain as above, but no panel is refreshed from here.
        if (IsPowerRankCD)
        {
            if (PowerRank_RewardItemTime > 0)
            {
                PowerRank_RewardItemTime--;
            }
            else if (PowerRank_RewardPlaneTime > 0)
            {
                PowerRank_RewardPlaneTime--;
            }
            else if (PowerRank_RewardCVTime > 0)
            {
                PowerRank_RewardCVTime--;
            }
            else
            {
                PowerRank_RewardItemTime = 0;
                PowerRank_RewardPlaneTime = 0;
                PowerRank_RewardCVTime = 0;
                IsPowerRankCD = false;
            }
        }
        if (IsTotalPayCD)
        {
            if (TotalPayCDTime > 0)
            {
                TotalPayCDTime--;
            }
            else
            {
                TotalPayCDTime = 0;
                IsTotalPayCD = false;
            }
            if (PayActivityTotalPanel.Instance != null)
            {
                PayActivityTotalPanel.Instance.UpdateTime(TotalPayCDTime);
            }
        }
        // Refreshed on every call while the panel's object is active, independent of the countdown
        // flags.
        if (PayActivityPanel.Instance != null && PayActivityPanel.Instance.gameObject.activeSelf)
        {
            PayActivityPanel.Instance.UpdateActivityEndsTime();
        }
    }

    /// <summary>
    /// Forwards at most ten queued entries per call to Game.S2CsetRewardCNDSingle. With 25 queued,
    /// calls handle 10, 10 and 5, and the third call also clears judgeMsg on finding the queue
    /// empty. With exactly 10 queued, the first call handles all ten and the second call clears the
    /// flag.
    /// </summary>
    private void JudgesetRewardCNDSingles()
    {
        if (!judgeMsg)
        {
            return;
        }
        for (int count = 10; judgeMsg && count > 0; count--)
        {
            if (setRewardCNDSingles.Count > 0)
            {
                PBIntKeyValue info = setRewardCNDSingles.Dequeue();
                Game.S2CsetRewardCNDSingle(info);
            }
            else
            {
                judgeMsg = false;
            }
        }
    }


    //转蛋
    private S2CLoadGashaponInfo _capsuleToysInfo;
    private bool isCapsuleToysCd = false;
    private bool isCapsuleToysFreeCd = false;

    public float CapsuleToysCdTime = 0;
    public float CapsuleToysFreeTime = 0;

    public S2CLoadGashaponInfo CapsuleToysInfo
    {
        get { return _capsuleToysInfo; }
    }

    /// <summary>
    /// Stores the inventory, sorts boxes by ascending egg size and records newest first, and starts
    /// the event countdown only when eventTime is positive. _curOpenCount is not recomputed here;
    /// InitCapsuleToysTimes, UpdateOpenCapsuleToys and RefreshCapsuleToysBox recompute it.
    /// </summary>
    public void InitCapsuleToysInventory(S2CLoadGashaponInfo info)
    {
        _capsuleToysInfo = info;
        _capsuleToysInfo.gashaponList.Sort(sortSize);
        _capsuleToysInfo.records.Sort(sortRecord);
        if (info.eventTime > 0)
        {
            CapsuleToysCdTime = info.eventTime;
            isCapsuleToysCd = true;
        }
        else
        {
            isCapsuleToysCd = false;
        }
        Game.S2CCapsuleToysInfo();
    }

    private S2CSyncGashaponNum _capsuleToysTimes;

    public S2CSyncGashaponNum CapsuleToysTimes
    {
        get { return _capsuleToysTimes; }
    }

    /// <summary>
    /// GetCanOpenCount sums the inventory loaded earlier, so InitCapsuleToysInventory has to run
    /// first. Without it the count comes back as zero.
    /// </summary>
    public void InitCapsuleToysTimes(S2CSyncGashaponNum info)
    {
        _capsuleToysTimes = info;
        _refreshBoxNum = info.refreshBoxNum;
        _curOpenCount = GetCanOpenCount();
        if (info.freeExtractTime > 0)
        {
            CapsuleToysFreeTime = info.freeExtractTime;
            isCapsuleToysFreeCd = true;
        }
        else
        {
            isCapsuleToysFreeCd = false;
        }
        Game.S2CCapsuleToysTimes();
    }

    private int _curOpenCount;
    public int CurOpenCount
    {
        get { return _curOpenCount; }
    }

    /// <summary>
    /// Applies a draw result. _capsuleToysInfo is used without a null check, so the inventory must
    /// already be loaded. Boxes are matched on the eggId and orderId pair, and only itemNum is
    /// updated. Result entries with no matching box are ignored.
    /// </summary>
    public void UpdateOpenCapsuleToys(S2CExtractGashapon info)
    {
        _capsuleToysTimes = info.gashaponNum;
        _refreshBoxNum = info.gashaponNum.refreshBoxNum;
        if (info.gashaponNum.freeExtractTime > 0)
        {
            CapsuleToysFreeTime = info.gashaponNum.freeExtractTime;
            isCapsuleToysFreeCd = true;
        }
        else
        {
            isCapsuleToysFreeCd = false;
        }
        // Nested scan, so the cost grows with the product of both list sizes; break stops at the
        // first box with the same pair.
        for (int i = 0; i < info.gashaponList.Count; i++)
        {
            for (int j = 0; j < _capsuleToysInfo.gashaponList.Count; j++)
            {
                if (_capsuleToysInfo.gashaponList[j].eggId == info.gashaponList[i].eggId && _capsuleToysInfo.gashaponList[j].orderId == info.gashaponList[i].orderId)
                {
                    _capsuleToysInfo.gashaponList[j].itemNum = info.gashaponList[i].itemNum;
                    break;
                }
            }
        }
        _curOpenCount = GetCanOpenCount();
        // New records are appended and the whole list re-sorted, so the newest still comes first.
        _capsuleToysInfo.records.AddRange(info.addRecords);
        _capsuleToysInfo.records.Sort(sortRecord);
        Game.S2COpenCapsuleToys(info);
    }

    private int _refreshBoxNum;
    public int RefreshBoxNum
    {
        get { return _refreshBoxNum; }
    }

    /// <summary>
    /// Builds a fresh inventory that keeps the old eventTime and records but takes its boxes from
    /// the refresh message. The count and refresh number are updated before both notifications so
    /// listeners read current values.
    /// </summary>
    public void RefreshCapsuleToysBox(S2CRefreshGashaponBox info)
    {
        S2CLoadGashaponInfo newGasponInfo = new S2CLoadGashaponInfo();
        newGasponInfo.eventTime = _capsuleToysInfo.eventTime;
        newGasponInfo.gashaponList.AddRange(info.gashaponList);
        newGasponInfo.records.AddRange(_capsuleToysInfo.records);
        _capsuleToysInfo = newGasponInfo;
        _capsuleToysInfo.gashaponList.Sort(sortSize);
        _curOpenCount = GetCanOpenCount();
        _refreshBoxNum = info.refreshBoxNum;
        Game.S2CCapsuleToysInfo();
        Game.S2CCapsuleToysTimes();
    }

    /// <summary>
    /// Total items left across all boxes, for example itemNum 3, 0 and 2 give 5. It returns 0 when
    /// no inventory is loaded.
    /// </summary>
    private int GetCanOpenCount()
    {
        int openCount = 0;
        if (_capsuleToysInfo == null || _capsuleToysInfo.gashaponList == null)
        {
            return openCount;
        }
        for (int k = 0; k < _capsuleToysInfo.gashaponList.Count; k++)
        {
            openCount += _capsuleToysInfo.gashaponList[k].itemNum;
        }
        return openCount;
    }

    /// <summary>
    /// Descending on recordTime, so the latest record sorts to index 0.
    /// </summary>
    private int sortRecord(PBGashaponRecord a, PBGashaponRecord b)
    {
        if (a.recordTime > b.recordTime)
        {
            return -1;
        }
        else if (a.recordTime < b.recordTime)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Ascending on the egg size looked up from config by orderId; equal sizes compare as 0, and
    /// List.Sort keeps no particular order between them.
    /// </summary>
    private int sortSize(PBGashapon a, PBGashapon b)
    {
        int ai = ExlField_EggItem.GetEggItemSize(a.orderId);
        int bi = ExlField_EggItem.GetEggItemSize(b.orderId);
        if (ai > bi)
        {
            return 1;
        }
        else if (ai < bi)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Returns the cached product for ID. On a miss it synthesizes one from config, trying the
    /// PayReward table first and the Pay table second for the current platform, then caches it.
    /// This method never returns null.
    /// </summary>
    public Product_Pay getProductItem(string ID)
    {
        for (int i = 0; i < payItemList.Count; i++)
        {
            if (ID == payItemList[i].GetProductID())
            {
                return payItemList[i];
            }
        }
        int payType = GamePlayerConfig.Platform;
        Product_Pay payinfo = new Product_Pay();
        payinfo.SetProductID(ID);
        string price = string.Empty;
        ExlRow row = ExlField_PayReward.GetRowByGoodId(ID, payType);
        if (row == null)
        {
            row = ExlField_Pay.GetRowByGoodId(ID, payType);
            if (row != null)
            {
                price = (string)row.GetRowField(ExlField_Pay.Pay);
            }
            GameDebug.Log("ExlField_Pay  row == null=="+ price+"    ID = "+ID + "   payType = " + payType);
        }
        else
        {
            price = (string)row.GetRowField(ExlField_PayReward.Pay);
            GameDebug.Log("ExlField_PayReward  row != null==" + price + "    ID = " + ID + "   payType = " + payType);
        }
        float dollar = 0f;
        // The price string is read as dollars and stored in micros, for example "2.5" gives
        // 2,500,000. If parsing fails, micros stay unset but the raw string is still used for the
        // formatted price.
        if (float.TryParse(price, out dollar))
        {
            payinfo.SetPrice_Micros((long)(decimal)(dollar * 1000000f));
        }
        // With no config row, price stays empty and the formatted price is just "$"; the entry is
        // still cached.
        payinfo.SetFormattedPrice("$" + price);
        payItemList.Add(payinfo);
        return payinfo;
    }


    private List<int> _payRewardCndTypeList = new List<int>();
    /// <summary>
    /// The exclusion list must be stored before getUnExceptList, which reads it through
    /// ExceptCndType. SDK condition and buy-limit data are pushed before JudgeIfPopWindows, whose
    /// checks consult SdkforWin in test-buy mode. The three card lists are rebuilt last, from the
    /// filtered list.
    /// </summary>
    public void S2CPayRewardList(net_pb.S2CPayRewards payRewards)
    {
        _payRewardCndTypeList = payRewards.exceptCondType;
        _payRewardList = getUnExceptList(payRewards.payReward);
        if (SdkforWin.isTestBuy)
        {
            SdkforWin.SetRewardCNDALL(SdkforWin.testReward);
            SdkforWin.SetBuyLimit(SdkforWin.testBuyList);
        }
        else
        {
            SdkforWin.SetRewardCNDALL(SdkforWin.argList);
            SdkforWin.SetBuyLimit(SdkforWin.arg3List);
        }
        JudgeIfPopWindows();
        AddPermannetRewardList(_payMonthRewardList, PayRewardEnum.MonthReward);
        AddPermannetRewardList(_payWeekRewardList, PayRewardEnum.WeekReward);
        AddPermannetRewardList(_payPermanentRewardList, PayRewardEnum.PermanentReward);
        Game.S2COnPayReward();
    }

    /// <summary>
    /// Same flow as S2CPayRewardList, but the message is also kept whole for GetLeftCount, and each
    /// S2CPayRewardNew is unwrapped to its inner reward.
    /// </summary>
    public void S2CPayRewardsNewList(net_pb.S2CPayRewardsNew payRewards)
    {
        payRewardsCount = payRewards;
        _payRewardCndTypeList = payRewards.exceptCondType;
        _payRewardList = getUnExceptList(payRewards.payReward);
        if (SdkforWin.isTestBuy)
        {
            SdkforWin.SetRewardCNDALL(SdkforWin.testReward);
            SdkforWin.SetBuyLimit(SdkforWin.testBuyList);
        }
        else
        {
            SdkforWin.SetRewardCNDALL(SdkforWin.argList);
            SdkforWin.SetBuyLimit(SdkforWin.arg3List);
        }
        JudgeIfPopWindows();
        for (int i = 0;i<_payRewardList.Count;i++)
        {
            GameDebug.Log("PayMgr S2CPayRewardList===" + _payRewardList[i].goodsId + ",, special good id ==" + _payRewardList[i].specialGoods);
        }
        AddPermannetRewardList(_payMonthRewardList, PayRewardEnum.MonthReward);
        AddPermannetRewardList(_payWeekRewardList, PayRewardEnum.WeekReward);
        AddPermannetRewardList(_payPermanentRewardList, PayRewardEnum.PermanentReward);
        Game.S2COnPayReward();
    }

    /// <summary>
    /// Remaining purchases are rewardLimit minus num for the first entry with the same reward id,
    /// for example limit 5 with 2 bought gives 3. It returns 0 when no message is stored or the id
    /// is not found.
    /// </summary>
    public int GetLeftCount(S2CPayReward reward)
    {
        if (payRewardsCount == null || payRewardsCount.payReward == null)
        {
            return 0;
        }
        for (int i = 0; i < payRewardsCount.payReward.Count; i++)
        {
            if (payRewardsCount.payReward[i].reward.id == reward.id)
            {
                return payRewardsCount.payReward[i].reward.rewardLimit - payRewardsCount.payReward[i].num;
            }
        }
        return 0;
    }


    /// <summary>
    /// Rebuilds one card list from _payRewardList entries whose specialGoods equals the enum value.
    /// When owned ids exist, owned cards are left out and duplicates by id are skipped. Otherwise
    /// every matching entry is added. GetPayRewardById returns the first entry with that id from
    /// the same list, not a copy.
    /// </summary>
    private void AddPermannetRewardList(List<net_pb.S2CPayReward> RewardList, PayRewardEnum rewardtype)
    {
        if (RewardList != null && RewardList.Count > 0)
        {
            RewardList.Clear();
        }
        GameDebug.Log("_havaPerManentRewadList==="+ _havaPerManentRewadList.Count);
        if (_havaPerManentRewadList != null && _havaPerManentRewadList.Count > 0)
        {
            for (int i = 0; i < _payRewardList.Count; i++)
            {
                GameDebug.Log("PayMgr S2CPayRewardList===" + _payRewardList[i].goodsId + ",, special good id ==" + _payRewardList[i].specialGoods);
                if (_payRewardList[i].specialGoods == (int) rewardtype)
                {
                    bool isHave = false;
                    for (int j = 0; j < _havaPerManentRewadList.Count; j++)
                    {
                        if (_havaPerManentRewadList[j] == _payRewardList[i].id)
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave)
                    {
                        net_pb.S2CPayReward payReward = GetPayRewardById(_payRewardList[i].id);
                        if (payReward != null && !CheckIsHave(RewardList,payReward))
                        {
                            RewardList.Add(payReward);
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < _payRewardList.Count; i++)
            {
                GameDebug.Log("PayMgr S2CPayRewardList===" + _payRewardList[i].goodsId + ",, special good id ==" + _payRewardList[i].specialGoods);
                if (_payRewardList[i] != null)
                {
                    if (_payRewardList[i].specialGoods == (int)rewardtype)
                    {
                        RewardList.Add(_payRewardList[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when cndType is in the server's exclusion list; an empty or null list excludes
    /// nothing.
    /// </summary>
    public bool ExceptCndType(int cndType)
    {
        if(_payRewardCndTypeList == null || _payRewardCndTypeList.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < _payRewardCndTypeList.Count; i++)
        {
            if(cndType == _payRewardCndTypeList[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only while the game reports it is in the audit service and the resource type is 6.
    /// </summary>
    public bool ExceptGeniusType(int resType)
    {
        if (Singleton<Game>.Instance.IfInAuditService() && resType == 6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A reward is dropped only when both checks are true. Because of short-circuiting, int.Parse
    /// on res runs only for rewards whose condition type is excluded, and it throws FormatException
    /// if res is not an integer string.
    /// </summary>
    List<net_pb.S2CPayReward> getUnExceptList(List<net_pb.S2CPayReward> rewards)
    {
        bool isExcept = false;
        List<net_pb.S2CPayReward> tempReward = new List<net_pb.S2CPayReward>();
        for (int i = 0; i < rewards.Count; i++)
        {
            isExcept = ExceptCndType(rewards[i].rewardCnd) && ExceptGeniusType(int.Parse(rewards[i].res));
            if (!isExcept)
            {
                tempReward.Add(rewards[i]);
            }
        }
        return tempReward;
    }

    /// <summary>
    /// Same filter for the wrapped message type. Wrappers with a null reward are skipped, and only
    /// the inner reward objects go into the result.
    /// </summary>
    List<net_pb.S2CPayReward> getUnExceptList(List<net_pb.S2CPayRewardNew> rewards)
    {
        bool isExcept = false;
        List<net_pb.S2CPayReward> tempReward = new List<net_pb.S2CPayReward>();
        for (int i = 0; i < rewards.Count; i++)
        {
            if(rewards[i].reward == null)
            {
                continue;
            }
            isExcept = ExceptCndType(rewards[i].reward.rewardCnd) && ExceptGeniusType(int.Parse(rewards[i].reward.res));
            if (!isExcept)
            {
                tempReward.Add(rewards[i].reward);
            }
        }
        return tempReward;
    }

    /// <summary>
    /// Rewards whose rewardCnd is 7, where rewardCndnum holds a quest id. JudgeRewardByQuest pops
    /// one of them once its quest is finished.
    /// </summary>
    public List<net_pb.S2CPayReward> RewardQuestIds = new List<net_pb.S2CPayReward>();
    /// <summary>
    /// Rebuilds RewardQuestIds and queues popups for rewards that can be bought now. Nothing
    /// happens below the configured CVBase level. Checks go through Game.PayMsg, including
    /// getProductItem, which adds to the shared product cache.
    /// </summary>
    private void JudgeIfPopWindows()
    {
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(160)))
        {//军需库等级小于
            return;
        }
        if (RewardQuestIds.Count > 0)
        {
            RewardQuestIds.Clear();
        }
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
        {
            net_pb.S2CPayReward reward = Game.PayMsg.PayRewardList[i];
            if (reward == null)
            {
                continue;

            }
            // Quest-bound rewards are only collected here; their popup waits for
            // JudgeRewardByQuest.
            if (reward.rewardCnd == 7)//argument == 任务id
            {
                RewardQuestIds.Add(reward);
            }
            else if ((reward.specialGoods != 3 && reward.specialGoods != 5 && reward.specialGoods != 6 &&
                      isAvailable(reward) && CheckLimitCount(reward) && checkCreateTime(reward) &&
                      reward.res != "0")
                  || ((reward.specialGoods == 3 || reward.specialGoods == 5 || reward.specialGoods == 6)  //永久
                      && isAvailable(reward) && CheckLimitCount(reward) && CheckMonthRewardCanBuy(reward)))
            {
                // Outside test-buy mode, a popup is queued only when payItemList holds a product
                // with this goodsId. In test mode it is queued directly.
                if (!SdkforWin.isTestBuy)
                {
                    for (int ii = 0; ii < payItemList.Count; ++ii)
                    {
                        if (payItemList[ii].GetProductID() == reward.goodsId)
                        {
                            GameDebug.Log("GetActivityCount PayMgr.payItemList[ii]==" + payItemList[ii].GetAllCount());
                            InitOpenCommonGift(reward);
                            break;
                        }
                    }
                }
                else
                {
                    InitOpenCommonGift(reward);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds only the quest-bound list, behind the same CVBase level gate as JudgeIfPopWindows,
    /// and queues no popups.
    /// </summary>
    public void InitRewardByQuest()
    {
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(160)))
        {//军需库等级小于
            return;
        }
        if (RewardQuestIds.Count > 0)
        {
            RewardQuestIds.Clear();
        }
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
        {
            net_pb.S2CPayReward reward = Game.PayMsg.PayRewardList[i];
            if (reward == null)
            {
                continue;

            }
            if (reward.rewardCnd == 7)//argument == 任务id
            {
                RewardQuestIds.Add(reward);
            }
        }
    }

    /// <summary>
    /// For the reward with this pay id, once its quest is done, the popup info is set, NowOpen is
    /// reset and playback starts, in that order. Only the first matching reward with a finished
    /// quest is shown.
    /// </summary>
    public void JudgeRewardByQuest(int payId)
    {
        if (RewardQuestIds == null || RewardQuestIds.Count == 0)
        {
            return;
        }
        for (int i = 0; i < RewardQuestIds.Count; i++)
        {
            if (payId != RewardQuestIds[i].id)
            {
                continue;
            }
            if (checkQuestId(RewardQuestIds[i]))
            {
                Game.PopupControlMgr.SetPopInfo(new object[]{ (int)UIPopupWindowType.Payment_Item, RewardQuestIds[i].id, 1});
                Game.PopupControlMgr.NowOpen = false;
                Game.PopupControlMgr.InitPlay();
                break;
            }
        }
    }

    /// <summary>
    /// Three gates in order. First, the current seconds must fall inside the startingTime to
    /// rewardTs window. Second, a condition type of 0 needs nothing more. Third, conditional
    /// rewards last rewardHour hours from their condition start time. For example, start 1000 and
    /// rewardHour 2 stay valid while now is below 8200. A start time of 0 means the condition has
    /// not begun, so the result is false.
    /// </summary>
    public static bool isAvailable(net_pb.S2CPayReward payreward)
    {
        if (payreward == null)
        {
            return false;
        }
        long SecondInt = long.Parse(PayAcvitityList.xDateSeconds());  //  startingTime
        GameDebug.Log("--PayMgr isAvailable() ---payreward.id===" + payreward.id + ",,payreward.startingTime===" + payreward.startingTime + ",,payreward.rewardTs===" + payreward.rewardTs);
        long END_TIME = long.Parse(PayAcvitityList.endDateSeconds(payreward.rewardTs));
        long CND_START_TIME = long.Parse(PayAcvitityList.endDateSeconds(payreward.startingTime));
        if (SecondInt > END_TIME || SecondInt < CND_START_TIME)
        {
            return false;
        }

        int cndType = payreward.rewardCnd;
        if (cndType == 0)
        {
            return true;
        }

        GameDebug.Log("----------------------Goods_ID = " + payreward.goodsId);
        // Test-buy mode takes the condition start time from SdkforWin instead of the product
        // record and returns without touching getProductItem.
        if (SdkforWin.isTestBuy)
        {
            int time = SdkforWin.testRewardGetItem(payreward.id);
            if (time == 0)
            {
                return false;
            }
            long TimesLimit = (long)(time + payreward.rewardHour * 3600);
            if (SecondInt < TimesLimit)
            {
                return true;
            }

            return false;
        }
        Product_Pay payinfo = Game.PayMsg.getProductItem(payreward.goodsId);
        if (payinfo == null)
        {
            GameDebug.Log("===================payInfopayInfopayInfopayInfopayInfopayInfo------------");
            return false;
        }
        int CND_Start_Time = payinfo.GetCND_Start_time();
        GameDebug.Log("==================CND_Start_Time = " + CND_Start_Time);
        if (CND_Start_Time == 0)
        {
            return false;
        }

        long TimesInt = (long)(CND_Start_Time + payreward.rewardHour * 3600);
        if (SecondInt < TimesInt)
        {
            return true;
        }
        GameDebug.Log("=================SecondInt = " + SecondInt + "    CND_END_TIME = " + TimesInt);
        return false;
    }

    /// <summary>
    /// A limit of 0 means unlimited. Otherwise the reward is refused once purchases reach the
    /// limit; with limit 3, a count of 3 gives false and 2 gives true. In test-buy mode a missing
    /// SDK record gives false before the limit is even read.
    /// </summary>
    public static bool CheckLimitCount(net_pb.S2CPayReward payreward)
    {
        if (payreward == null)
        {
            return false;
        }
        int limit = payreward.rewardLimit;
            net_pb.PBArg3 arg3 = null;
            Product_Pay payinfo = null;
            if (SdkforWin.isTestBuy)
            {
                arg3 = SdkforWin.testGetItem(payreward.id);
            if (arg3 == null)
            {
                return false;
            }
            int orderCount = arg3.arg2;
            if (limit == 0)
            {
                return true;
            }
            if (orderCount >= limit)
            {
                return false;
            }
            }
            else
            {
                payinfo = Game.PayMsg.getProductItem(payreward.goodsId);
            if (payinfo == null)
            {
                return false;
            }
            if (limit == 0)
                {
                    return true;
                }
                GameDebug.Log("============PayMgr CheckLimitCount = limit ：" + limit + " ,,GetAllCount ： " + payinfo.GetAllCount());
                if (payinfo.GetAllCount() >= limit)
                {
                    return false;
                }
            }

        return true;
    }

    /// <summary>
    /// Applies only to condition type 6. bornTime "0" means no window; otherwise it is "begin,end"
    /// in days since account creation, and any other shape gives false.
    /// </summary>
    public static bool checkCreateTime(net_pb.S2CPayReward payreward)
    {
        if (payreward.rewardCnd != 6)
        {
            return true;
        }
        if (payreward.bornTime.Equals("0"))
        {
            return true;
        }
        string[] cndTime = payreward.bornTime.Split(new char[]{','});
        if (cndTime.Length == 2)
        {
            int createTime = (int)(Game.GetServerTimeMilliseconds()/1000f - LocalPushManager.instance.accountCreateTime);
            int begin = int.Parse(cndTime[0]);
            int end = int.Parse(cndTime[1]);
            string d2 = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds()/1000), 0);
            string d1 = DateTimeExtend.ToTimeFormatStringByQuan(LocalPushManager.instance.accountCreateTime, 0);
            DateTime dt1 = Convert.ToDateTime(d1);
            GameDebug.Log("d1 string =="+ dt1.ToString());
            DateTime dt2 = Convert.ToDateTime(d2);
            GameDebug.Log("d2.ToString== " + dt2.ToString()+ ", d1 string ==" + dt1.ToString());

            // Days are counted 1-based between the formatted calendar dates, so creation day is
            // day 1. With "1,3" the reward shows on the creation day and the two days after.
            TimeSpan d3 = dt2.Subtract(dt1);
            GameDebug.Log("============PayMgr checkCreateTime = " + d3.Days + " ,,begin = " + begin + ",,,end ==" + end);
            if (d3.Days+1 >= begin && d3.Days+1 <= end)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// False once the reward id is in the owned permanent-card list, which is read through
    /// Game.PayMsg.
    /// </summary>
    public static bool CheckMonthRewardCanBuy(net_pb.S2CPayReward payreward)
    {
        if (Game.PayMsg._havaPerManentRewadList != null && Game.PayMsg._havaPerManentRewadList.Count > 0)
        {
            for (int i = 0; i < Game.PayMsg._havaPerManentRewadList.Count; i++)
            {
                if (payreward.id == Game.PayMsg._havaPerManentRewadList[i])
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Only condition type 7 is tied to a quest; every other reward passes. For type 7 it defers to
    /// the quest manager with rewardCndnum as the quest id.
    /// </summary>
    public static bool checkQuestId(net_pb.S2CPayReward payReward)
    {
        if (payReward.rewardCnd != 7)
        {
            return true;
        }
        bool isFinish = Game.QuestMgr.IfFinishQuestById(payReward.rewardCndnum);
        GameDebug.Log("============PayMgr checkQuestId = isFinish ：" + isFinish);
        if (isFinish)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only queues popup info, it does not open anything. autoOpen 1 with giftType 3 uses the
    /// luxury popup, autoOpen 2 the payment popup, and any other combination queues nothing.
    /// </summary>
    public void InitOpenCommonGift(net_pb.S2CPayReward reward)
    {
        if (reward == null)
        {
            return;
        }
        if (reward.autoOpen == 1 && reward.giftType == 3) //图文
        {
            Game.PopupControlMgr.SetPopInfo(new object[] { (int)UIPopupWindowType.CommanderLuxuryLiBao, reward.id });
        }
        else if (reward.autoOpen == 2)
        {
            Game.PopupControlMgr.SetPopInfo(new object[] { (int)UIPopupWindowType.Payment_Item, reward.id });
        }
    }

    /// <summary>
    /// First entry with the id, skipping null entries; null when no entry matches or the list is
    /// null.
    /// </summary>
    public net_pb.S2CPayReward GetPayRewardById(int id)
    {
        if (_payRewardList == null)
        {
            return null;
        }
        for (int i = 0; i < _payRewardList.Count; i++)
        {
            if (_payRewardList[i] != null)
            {
                if (id == _payRewardList[i].id)
                {
                    return _payRewardList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds a card list, leaving out only the ids in this message, not the accumulated owned
    /// list, and without the duplicate check used by AddPermannetRewardList. Game.S2CMonthReward
    /// fires only when _payRewardList has entries.
    /// </summary>
    private void InitPermanentRewardList(List<net_pb.S2CPayReward> RewardList, PBInts list, PayRewardEnum rewardtype)
    {
        if (RewardList != null && RewardList.Count > 0)
        {
            RewardList.Clear();
        }
        if (_payRewardList != null && _payRewardList.Count > 0)
        {
            for (int i = 0; i < _payRewardList.Count; i++)
            {
                if (_payRewardList[i].specialGoods == (int)rewardtype)
                {
                    bool isHave = false;
                    for (int j = 0; j < list.ids.Count; j++)
                    {
                        if (list.ids[j] == _payRewardList[i].id)
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave)
                    {
                        net_pb.S2CPayReward payReward = GetPayRewardById(_payRewardList[i].id);
                        if (payReward != null)
                        {
                            RewardList.Add(payReward);
                        }
                        else
                        {
                            Debug.Log("为空了");
                        }
                    }
                }
            }
            Game.S2CMonthReward();
        }
    }

    /// <summary>
    /// The message ids are appended to the owned list before the rebuild. The same append runs for
    /// week and permanent cards, so the owned list mixes all three kinds.
    /// </summary>
    public void InitMonthReward(PBInts list)   //月卡奖励
    {
        if (_havaPerManentRewadList != null)
        {
            _havaPerManentRewadList.AddRange(list.ids);
        }
        InitPermanentRewardList(_payMonthRewardList, list, PayRewardEnum.MonthReward);
    }

    public void InitWeekReward(PBInts list)   //周卡奖励
    {
        if (_havaPerManentRewadList != null)
        {
            _havaPerManentRewadList.AddRange(list.ids);
        }
        InitPermanentRewardList(_payWeekRewardList, list, PayRewardEnum.WeekReward);
    }

    /// <summary>
    /// Ids of owned permanent, weekly and monthly cards. It is only added to here and never
    /// cleared, so repeated messages can add the same id again.
    /// </summary>
    private List<int> _havaPerManentRewadList = new List<int>();
    public void InitPerManentReward(PBInts list) //永久卡奖励
    {
        if (_havaPerManentRewadList != null)
        {
            _havaPerManentRewadList.AddRange(list.ids);
        }
        InitPermanentRewardList(_payPermanentRewardList, list, PayRewardEnum.PermanentReward);
    }

    /// <summary>
    /// Promotions (EvetnType 1, PromotePay set) and power-ranking events (EvetnType 2,
    /// PowerRankEvent set) share this list. It is kept sorted by descending SortIndex through
    /// sortpro.
    /// </summary>
    private List<PromotePayEvent> sortPromotePay = new List<PromotePayEvent>();


    private S2CCommonRanking costRank = new S2CCommonRanking();
    private S2CPower7DaysEventRanking _powerRankEventRankList = new S2CPower7DaysEventRanking();

    private S2CPayRebateEvent rebateList = new S2CPayRebateEvent();



    public List<PromotePayEvent> PromotePayNew
    {
        get { return sortPromotePay; }
    }

    /// <summary>
    /// New ids are added with their config rank. An id already present is replaced only when the
    /// current server id appears in the config's '|' separated list. For example, "3|7|" with
    /// server 7 replaces it, and empty segments are skipped. The list is re-sorted and listeners
    /// notified either way.
    /// </summary>
    public void PromotePayList(net_pb.S2CPromotePay promotePay)
    {
        int promoteType = ExlField_PromotePayNew.GetPromoteId(promotePay.promotePayId);
        if (!promotePayListContains(promotePay.promotePayId))
        {
            PromotePayEvent promo = new PromotePayEvent();
            promo.EvetnType = 1;
            promo.PromotePay = promotePay;
            promo.PowerRankEvent = null;
            int rank = ExlField_PromotePayNew.GetRank(promotePay.promotePayId);
            promo.SortIndex = rank;
            sortPromotePay.Add(promo);
        }
        else
        {
            for (int k = 0; k < sortPromotePay.Count; k++)
            {
                if (sortPromotePay[k].EvetnType == 2)
                {
                    continue;
                }
                if (sortPromotePay[k].PromotePay == null)
                {
                    continue;
                }
                if (sortPromotePay[k].PromotePay.promotePayId == promotePay.promotePayId)
                {
                    string serverIds = ExlField_PromotePayNew.GetSeverId(promotePay.promotePayId);
                    string[] serverIdSplit = serverIds.Split('|');
                    for (int i = 0; i < serverIdSplit.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(serverIdSplit[i]) && int.Parse(serverIdSplit[i]) == Singleton<Game>.Instance.CurrentServerId)
                        {
                            sortPromotePay[k].EvetnType = 1;
                            sortPromotePay[k].PromotePay = promotePay;
                            int rank = ExlField_PromotePayNew.GetRank(promotePay.promotePayId);
                            sortPromotePay[k].SortIndex = rank;
                            break;
                        }
                    }
                }
            }
        }
        sortPromotePay.Sort(sortpro);
        Game.PromotePayNew();
    }

    /// <summary>
    /// Returns rewards in _payRewardList order whose id is in cardIdList. Each match removes one
    /// occurrence from the caller's list, so cardIdList is changed. Ids [5, 9] against rewards 9
    /// and 5 give [9, 5] and leave cardIdList empty.
    /// </summary>
    public List<S2CPayReward> GetRewardListByIdList(List<int> cardIdList)
    {
        List<S2CPayReward> returnList = new List<S2CPayReward>(cardIdList.Count);
        for (int i=0; i< _payRewardList.Count; i++)
        {
            if (cardIdList.Contains(_payRewardList[i].id))
            {
                cardIdList.Remove(_payRewardList[i].id);
                returnList.Add(_payRewardList[i]);
            }
        }
        return returnList;
    }

    /// <summary>
    /// Each promotion is merged through PromotePayList. The same list object then becomes
    /// remoPromotePay, so later PromotePayRemove calls append to the caller's list, and canUpdate
    /// is raised when it has entries.
    /// </summary>
    public void PromotePayOverShowList(List<net_pb.S2CPromotePay> overShowPromotePay)
    {
        for (int i = 0; i < overShowPromotePay.Count; i++)
        {
            if (overShowPromotePay != null && overShowPromotePay.Count > 0)
            {
                PromotePayList(overShowPromotePay[i]);
            }
        }
        remoPromotePay = overShowPromotePay;
        if (remoPromotePay.Count > 0)
        {
            canUpdate = true;
        }
    }
    /// <summary>
    /// Marks the claimed reward as state 2. For the four listed promotion types with reward type 1
    /// in config, the rewards are shown through ItemUpDate. Listeners receive the matched
    /// promotion, or an empty S2CPromotePay when no id matched.
    /// </summary>
    public void PromotePayGetReward(net_pb.PBIntKeyValue info)
    {
        LittleLoading.Close();
        net_pb.S2CPromotePay promotePay = new net_pb.S2CPromotePay();
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType == 2)
            {
                continue;
            }
            if (sortPromotePay[i].PromotePay == null)
            {
                continue;
            }
            if (info.key == sortPromotePay[i].PromotePay.promotePayId)
            {
                for (int j = 0; j < sortPromotePay[i].PromotePay.rewards.Count; j++)
                {
                    if (info.value == sortPromotePay[i].PromotePay.rewards[j].rewardId)
                    {
                        sortPromotePay[i].PromotePay.rewards[j].state = 2;
                    }
                }
                int type = ExlField_PromotePayNew.GetPromoteId(sortPromotePay[i].PromotePay.promotePayId);
                if (type == (int)PromotePayEnum.DailyRecharge)
                {
                    ExlRow row = ExlField_DailyRecharge.GetRowByTypeAndId(info.key, info.value);
                    if (row != null)
                    {
                        int rewardType = (int)row.GetRowField(ExlField_DailyRecharge.RewardType);
                        if (rewardType == 1)
                        {
                            List<PBReward> reward = ExlField_DailyRecharge.GetRewardByTypeAndId(info.key, info.value);
                            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(reward, 0, false, 1);
                        }
                    }
                }
                else if (type == (int)PromotePayEnum.TotalCost)
                {
                    ExlRow row = ExlField_TotalCost.GetRowByTypeAndId(info.key, info.value);
                    if (row != null)
                    {
                        int rewardType = (int)row.GetRowField(ExlField_TotalCost.RewardType);
                        if (rewardType == 1)
                        {
                            List<PBReward> reward = ExlField_TotalCost.GetRewardByTypeAndId(info.key, info.value);
                            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(reward, 0, false, 1);
                        }
                    }
                }
                else if (type == (int)PromotePayEnum.TotalRecharge)
                {
                    ExlRow row = ExlField_TotalRecharge.GetRowByTypeAndId(info.key, info.value);
                    if (row != null)
                    {
                        int rewardType = (int)row.GetRowField(ExlField_TotalRecharge.RewardType);
                        if (rewardType == 1)
                        {
                            List<PBReward> reward = ExlField_TotalRecharge.GetRewardByTypeAndId(info.key, info.value);
                            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(reward, 0, false, 1);
                        }
                    }
                }
                else if (type == (int)PromotePayEnum.CostRank)
                {
                    ExlRow row = ExlField_CostRank.GetRowByTypeAndId(info.key, info.value);
                    if (row != null)
                    {
                        int rewardType = (int)row.GetRowField(ExlField_CostRank.RewardType);
                        if (rewardType == 1)
                        {
                            List<PBReward> reward = ExlField_CostRank.GetRewardByTypeAndId(info.key, info.value);
                            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(reward, 0, false, 1);
                        }
                    }
                }
                promotePay = sortPromotePay[i].PromotePay;
            }

        }
        Game.PromotePayUpdate(promotePay);
    }
    /// <summary>
    /// Applies a purchase or spend update. Type 1 is a purchase, which moves daily-recharge
    /// progress and permanent-card goods. Type 2 adds spend to TotalCost and CostRank. Type 3 marks
    /// GrowthFund bought. Listeners get the last promotion touched, or an empty one.
    /// </summary>
    public void PromotePayUpdate(net_pb.S2CPromotePayCond updateIfno)
    {
        LittleLoading.Close();
        if (sortPromotePay == null || sortPromotePay.Count <= 0)
        {
            return;
        }
        net_pb.S2CPromotePay promotePay = new net_pb.S2CPromotePay();
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType == 2)
            {
                continue;
            }
            if (sortPromotePay[i].PromotePay == null)
            {
                continue;
            }

            int type = ExlField_PromotePayNew.GetPromoteId(sortPromotePay[i].PromotePay.promotePayId);
            GameDebug.Log("----------type : " + type + "     sortPromotePay[i].promotePayId : " + sortPromotePay[i].PromotePay.promotePayId);
            if (updateIfno.type == 1)
            {
                if (type == (int)PromotePayEnum.DailyRecharge)  //充值返利 1
                {
                    GameDebug.Log("----------type = 1 : " + type + "     sortPromotePay[i].promotePayId : " + sortPromotePay[i].PromotePay.promotePayId);
                    int reNum = 0;
                    // Day number from the promotion's beginDate, 1-based, so the first day selects
                    // day 1 rows.
                    int currentDay = GetCurrentDay(sortPromotePay[i].PromotePay.beginDate);
                    double rechargeNum = 0f;
                    List<ExlRow> rows = new List<ExlRow>();
                    if (type == (int)PromotePayEnum.DailyRecharge)
                    {
                        rows = ExlField_DailyRecharge.GetRowByTypeAndDay(sortPromotePay[i].PromotePay.promotePayId, currentDay);
                    }
                    else if (type == (int)PromotePayEnum.DailyCommonRecharge)
                    {
                        rows = ExlField_DailyRecharge.GetRowByTypeAndDay(sortPromotePay[i].PromotePay.promotePayId, currentDay);
                    }
                    for (int j = 0; j < rows.Count; j++)
                    {
                        if (rows[j] != null)
                        {
                            int rewardId = (int)rows[j].GetRowField(ExlField_DailyRecharge.ID);
                            int arg = (int)rows[j].GetRowField(ExlField_DailyRecharge.Arg);
                            int goodsIndex = ExlField_DailyRecharge.GoodsID_GP;
                            // The goods column follows the client channel: iOS, GP, or else a
                            // field named "ClientChannel_" plus channel, underscore and platform.
                            // GP is the default.
                            if (GamePlayerConfig.ClientChannel == (int)ClientChannelEnum.IOS)
                            {
                                goodsIndex = ExlField_DailyRecharge.GoodsID_IOS;
                            }
                            else if (GamePlayerConfig.ClientChannel == (int)ClientChannelEnum.GP)
                            {
                                goodsIndex = ExlField_DailyRecharge.GoodsID_GP;
                            }
                            else
                            {
                                ExlDataMgr.DailyRecharge.GetFieldByName("ClientChannel_" + GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out goodsIndex);
                            }
                            string goodId = (string)rows[j].GetRowField(goodsIndex);
                            int dayIndex = (int)rows[j].GetRowField(ExlField_DailyRecharge.Day);
                            if (currentDay == dayIndex)
                            {
                                sortPromotePay[i].PromotePay.goodsIds.Add(updateIfno.goodsId);
                            }
                            double allCost = GetAllPrice(sortPromotePay[i].PromotePay.goodsIds);
                            Product_Pay payinfo = Game.PayMsg.getProductItem(goodId);
                            if (payinfo != null)
                            {
                                // Threshold equals the row's goods price in units times arg. For
                                // example, 2,000,000 micros with arg 3 gives 6.0, and a total
                                // spend of 6.0 moves an unclaimed reward to state 1. Claimed
                                // rewards (state 2) are left alone.
                                rechargeNum = (payinfo.GetPrice() / 1000000f) * (arg * 1f);
                                for (int k = 0; k < sortPromotePay[i].PromotePay.rewards.Count; k++)
                                {
                                    if (sortPromotePay[i].PromotePay.rewards[k].rewardId == rewardId && allCost >= rechargeNum && sortPromotePay[i].PromotePay.rewards[k].state != 2)
                                    {
                                        sortPromotePay[i].PromotePay.rewards[k].state = 1;
                                    }
                                    if (sortPromotePay[i].PromotePay.rewards[k].state == 1)
                                    {
                                        reNum++;
                                    }
                                }
                                // getProductItem never returns null, so this branch runs for the
                                // first non-null row and the row loop stops there.
                                break;
                            }
                        }
                    }
                    // hasReward is raised only when at least one reward is claimable (state 1).
                    if (reNum > 0)
                    {
                        sortPromotePay[i].PromotePay.hasReward = 1;
                    }
                    promotePay = sortPromotePay[i].PromotePay;
                }
                else if (type == (int)PromotePayEnum.PermanentCard)    //永久卡 4
                {
                    GameDebug.Log("----------type = 4 : " + type + "     sortPromotePay[i].promotePayId : " + sortPromotePay[i].PromotePay.promotePayId);
                    if (updateIfno.type == 1)
                    {
                        sortPromotePay[i].PromotePay.goodsIds.Add(updateIfno.goodsId);
                        promotePay = sortPromotePay[i].PromotePay;
                    }
                    promotePay = sortPromotePay[i].PromotePay;
                }
            }
            else if (updateIfno.type == 2)
            {
                if (type == (int)PromotePayEnum.TotalCost)
                {
                    sortPromotePay[i].PromotePay.condValue += updateIfno.cost;
                    promotePay = sortPromotePay[i].PromotePay;
                }
                else if (type == (int)PromotePayEnum.CostRank)
                {
                    sortPromotePay[i].PromotePay.condValue += updateIfno.cost;
                    promotePay = sortPromotePay[i].PromotePay;
                }
            }
            else if (updateIfno.type == 3)
            {
                if (type == (int)PromotePayEnum.GrowthFund)
                {
                    sortPromotePay[i].PromotePay.condValue = 1;
                    promotePay = sortPromotePay[i].PromotePay;
                }
            }
        }
        Game.PromotePayUpdate(promotePay);
    }

    /// <summary>
    /// Marks every matching promotion as read, which clears the unread case in setRedSpr, then asks
    /// listeners to refresh red dots.
    /// </summary>
    public void SetIsRead(int promotePayId)
    {
        if (sortPromotePay == null || sortPromotePay.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType == 2)
            {
                continue;
            }

            if (sortPromotePay[i].PromotePay == null)
            {
                continue;
            }
            if (sortPromotePay[i].PromotePay.promotePayId == promotePayId)
            {
                sortPromotePay[i].PromotePay.isRead = 1;
            }
        }
        Game.HaveRewardUpdate();
    }

    /// <summary>
    /// Copies the server's hasReward value onto each promotion with the key's id; ids of zero or
    /// below are skipped.
    /// </summary>
    public void PromotePayHaveReward(net_pb.PBIntKeyValue info)
    {
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType == 2)
            {
                continue;
            }
            if (sortPromotePay[i].PromotePay == null)
            {
                continue;
            }

            if (sortPromotePay[i].PromotePay == null || sortPromotePay[i].PromotePay.promotePayId <= 0)
            {
                continue;
            }
            if (info.key == sortPromotePay[i].PromotePay.promotePayId)
            {
                sortPromotePay[i].PromotePay.hasReward = info.value;
            }
        }
        Game.HaveRewardUpdate();
    }

    public void PromotePaySelfCostRank(int myRank)
    {
        Game.PromotePaySelfCostRank(myRank);
    }
    public S2CCommonRanking CostRank
    {
        get { return costRank; }
    }

    public void PromotePayCostRankList(S2CCommonRanking ranks)
    {
        costRank = ranks;
        Game.PromotePayCostRankList();
    }

    /// <summary>
    /// Both dates are parsed with Convert.ToDateTime and the whole-day difference plus one is
    /// returned. A begin at midnight and a current time 36 hours later give ts.Days 1, so day 2.
    /// </summary>
    public int GetCurrentDay(string beginDate)
    {
        DateTime begin = Convert.ToDateTime(beginDate);
        DateTime current = Convert.ToDateTime(DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000), 0));
        TimeSpan ts = current.Subtract(begin);
        return ts.Days+1;
    }
    /// <summary>
    /// Prices are summed in micros and returned in units, for example 2,000,000 plus 3,500,000
    /// gives 5.5.
    /// </summary>
    public float GetAllPrice(List<string> goodsIds)
    {
        long goodsCost = 0;
        for (int i = 0; i < goodsIds.Count; i++)
        {
            Product_Pay payinfo = Game.PayMsg.getProductItem(goodsIds[i]);
            if (payinfo != null)
            {
                goodsCost += payinfo.GetPrice();
            }
            GameDebug.Log("=======GetAllPrice " + payinfo + ",,, goodsIds[i]=== " + goodsIds[i] + ",  payinfo.GetPrice()==" + payinfo.GetPrice() + ",,, price==" + goodsCost);
        }
        return goodsCost / 1000000f;
    }

    /// <summary>
    /// Descending by SortIndex, so ranking events with 99 come before promotions with lower ranks.
    /// </summary>
    int sortpro(PromotePayEvent a, PromotePayEvent b)
    {
        if (a.SortIndex > b.SortIndex)
            return -1;
        else if (a.SortIndex < b.SortIndex)
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// Only EvetnType 1 entries with a PromotePay are compared, so ranking events never match a
    /// promotion id.
    /// </summary>
    public bool promotePayListContains(int id)
    {
        if (sortPromotePay == null || sortPromotePay.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType != 1)
            {
                continue;
            }
            if (sortPromotePay[i].PromotePay == null)
            {
                continue;
            }
            if (sortPromotePay[i].PromotePay.promotePayId == id)
            {
                return true;
            }
        }
        return false;
    }

    private bool removePromotePayListContains(int id)
    {
        if (remoPromotePay == null || remoPromotePay.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < remoPromotePay.Count; i++)
        {
            if (remoPromotePay[i] == null)
            {
                continue;
            }
            if (remoPromotePay[i].promotePayId == id)
            {
                return true;
            }
        }
        return false;
    }
    private bool powerRankEventListContains(int id)
    {
        if (sortPromotePay == null || sortPromotePay.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType != 2)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent == null)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent.eventId == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Records the id once in remoPromotePay with its overTime. If the promotion is still listed,
    /// its overTime is updated and canUpdate raised, so Update removes it when overTime passes.
    /// Listeners are notified either way.
    /// </summary>
    public void PromotePayRemove(net_pb.S2CRemovePromotePay removePromotePay)
    {
        if (!removePromotePayListContains(removePromotePay.promotePayId))
        {
            net_pb.S2CPromotePay temp = new net_pb.S2CPromotePay();
            temp.promotePayId = removePromotePay.promotePayId;
            temp.overTime = removePromotePay.overTime;
            remoPromotePay.Add(temp);
        }

        if (promotePayListContains(removePromotePay.promotePayId))
        {
            for (int i = 0; i < sortPromotePay.Count; i++)
            {
                if (sortPromotePay[i].EvetnType == 2)
                {
                    continue;
                }
                if (sortPromotePay[i].PromotePay == null)
                {
                    continue;
                }
                if (sortPromotePay[i].PromotePay.promotePayId == removePromotePay.promotePayId)
                {
                    int seconds = (int)(Game.GetServerTimeMilliseconds() / 1000);
                    sortPromotePay[i].PromotePay.overTime = removePromotePay.overTime;
                    canUpdate = true;
                }
            }
        }
        Game.PromotePayNew();
    }


    /// <summary>
    /// Removes type 1 entries with this id, then re-sorts and notifies. It is called from Update on
    /// expiry.
    /// </summary>
    public void PromotePayRemove2(int promotePayId)
    {
        if (promotePayListContains(promotePayId))
        {
            for (int i = 0; i < sortPromotePay.Count; i++)
            {
                if (sortPromotePay[i].EvetnType != 1)
                {
                    continue;
                }
                if (sortPromotePay[i].PromotePay == null)
                {
                    continue;
                }
                if (sortPromotePay[i].PromotePay.promotePayId == promotePayId)
                {
                    sortPromotePay.Remove(sortPromotePay[i]);
                }
            }
        }
        sortPromotePay.Sort(sortpro);
        Game.PromotePayNew();
    }

    /// <summary>
    /// Returns -1 when the list is null, empty or holds more than one entry. With exactly one entry
    /// it returns that promotion's id or ranking event id, or -1 if the id is missing or not
    /// positive.
    /// </summary>
    public int GetPromotePayID(int promoteType)
    {
        if (sortPromotePay == null || sortPromotePay.Count > 1)
        {
            return -1;
        }
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType == 1)
            {
                if (sortPromotePay[i].PromotePay == null)
                {
                    return -1;
                }
                if (sortPromotePay[i].PromotePay.promotePayId <= 0)
                {
                    return -1;
                }
                return sortPromotePay[i].PromotePay.promotePayId;
            }
            else if (sortPromotePay[i].EvetnType == 2)
            {
                if (sortPromotePay[i].PowerRankEvent == null)
                {
                    return -1;
                }
                if (sortPromotePay[i].PowerRankEvent.eventId <= 0)
                {
                    return -1;
                }
                return sortPromotePay[i].PowerRankEvent.eventId;
            }
        }
        return -1;
    }

    public S2CPower7DaysEvent PowerRankEvent
    {
        get { return _powerRankEvent; }
    }

    public S2CPower7DaysEvent RemovePowerRankEvent
    {
        get { return _removePowerRankEvent; }
    }

    /// <summary>
    /// Null or id 0 is ignored. An event already past overTime is dropped before any list change.
    /// isPowerRankEventCd is reset first, so it follows only the latest event, and it turns true
    /// when endTime is still ahead.
    /// </summary>
    public void PowerRank(S2CPower7DaysEvent ays)
    {
        if (ays == null || ays.eventId == 0)
        {
            return;
        }
        isPowerRankEventCd = false;
        if (ays.overTime < Game.GetServerTimeMilliseconds() / 1000)
        {
            //除掉，已经过去了
            return;
        }
        if (ays.endTime > Game.GetServerTimeMilliseconds() / 1000)
        {
            isPowerRankEventCd = true;
        }
        // New events join with SortIndex 99; an existing entry with the same event id has its
        // event object replaced.
        if (!powerRankEventListContains(ays.eventId))
        {
            PromotePayEvent promo = new PromotePayEvent();
            promo.EvetnType = 2;
            promo.PromotePay = null;
            promo.PowerRankEvent = ays;
            int rank = 99;
            promo.SortIndex = rank;
            sortPromotePay.Add(promo);
        }
        else
        {
            for (int k = 0; k < sortPromotePay.Count; k++)
            {
                if (sortPromotePay[k].EvetnType == 1)
                {
                    continue;
                }
                if (sortPromotePay[k].PowerRankEvent == null)
                {
                    continue;
                }
                if (sortPromotePay[k].PowerRankEvent.eventId == ays.eventId)
                {
                    sortPromotePay[k].EvetnType = 2;
                    sortPromotePay[k].PromotePay = null;
                    sortPromotePay[k].PowerRankEvent = ays;
                    int rank = 99;
                    sortPromotePay[k].SortIndex = rank;
                }
            }
        }
        sortPromotePay.Sort(sortpro);
        long time = Game.GetServerTimeMilliseconds() / 1000;
        // Between endTime and overTime the event is parked for removal and canUpdate raised, so
        // Update drops it once overTime comes.
        if (time > ays.endTime && time < ays.overTime)
        {
            _removePowerRankEvent = ays;
            if (_removePowerRankEvent != null && _removePowerRankEvent.eventId != 0)
            {
                canUpdate = true;
            }
        }

    }

    public S2CPower7DaysEventRanking PowerRankEventRankList
    {
        get { return _powerRankEventRankList; }
    }

    /// <summary>
    /// Stores the ranking and copies selfRank onto the first listed event with the same id before
    /// notifying.
    /// </summary>
    public void PowerRankEventRankingList(S2CPower7DaysEventRanking ays)
    {
        _powerRankEventRankList = ays;
        for (int k = 0; k < sortPromotePay.Count; k++)
        {
            if (sortPromotePay[k].EvetnType == 1)
            {
                continue;
            }
            if (sortPromotePay[k].PowerRankEvent == null)
            {
                continue;
            }
            if (sortPromotePay[k].PowerRankEvent.eventId == ays.eventId)
            {
                sortPromotePay[k].PowerRankEvent.selfRank = ays.selfRank;
                break;
            }
        }
        Game.PromotePayPowerRankList();
    }

    /// <summary>
    /// Marks the claimed reward as state 2 on the matching event. When config gives reward type 1,
    /// the reward items are shown, then the reward and red-dot listeners are notified.
    /// </summary>
    public void PowerRankEventReward(PBPower7DaysReward eventReward)
    {
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType != 2)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent == null)
            {
                continue;
            }
            if (eventReward.eventId == sortPromotePay[i].PowerRankEvent.eventId)
            {
                for (int j = 0; j < sortPromotePay[i].PowerRankEvent.rewards.Count; j++)
                {
                    if (eventReward.rewardId == sortPromotePay[i].PowerRankEvent.rewards[j].rewardId)
                    {
                        sortPromotePay[i].PowerRankEvent.rewards[j].state = 2;
                    }
                }
            }
        }

        ExlRow row = ExlField_PowerRankDetail.GetRowByTypeAndId(eventReward.eventId, eventReward.rewardId);
        if (row != null)
        {
            int rewardType = (int)row.GetRowField(ExlField_PowerRankDetail.RewardType);
            if (rewardType == 1)
            {
                List<PBReward> reward = ExlField_PowerRankDetail.GetRewardByTypeAndId(eventReward.eventId, eventReward.rewardId);
                Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(reward, 0, false, 1);
            }
        }
        Game.PowerRankReward(eventReward);
        Game.HavePowerRankRewardUpdate();
    }

    /// <summary>
    /// Replaces the matching event's rewards in place with the notice's rewards, then notifies the
    /// target listeners.
    /// </summary>
    public void PowerRankEventTarget(S2CPower7DaysEventNotice ays)
    {
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType != 2)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent == null)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent.eventId == ays.eventId)
            {
                sortPromotePay[i].PowerRankEvent.rewards.Clear();
                S2CPower7DaysEvent temp = new S2CPower7DaysEvent();
                temp = sortPromotePay[i].PowerRankEvent;
                temp.rewards.AddRange(ays.rewards);
                sortPromotePay[i].PowerRankEvent = temp;
                break;
            }
        }
        Game.HavePowerRankTargetUpdate();
    }

    /// <summary>
    /// Removes type 2 entries with this id, then re-sorts and notifies. It is called from Update
    /// after overTime.
    /// </summary>
    public void PowerRankEventRemove(int eventId)
    {
        for (int i = 0; i < sortPromotePay.Count; i++)
        {
            if (sortPromotePay[i].EvetnType != 2)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent == null)
            {
                continue;
            }
            if (sortPromotePay[i].PowerRankEvent.eventId == eventId)
            {
                sortPromotePay.Remove(sortPromotePay[i]);
            }
        }
        sortPromotePay.Sort(sortpro);
        Game.PromotePayNew();
    }
    /// <summary>
    /// Decides the red dot. For a promotion: unread gives true; a bought GrowthFund gives true when
    /// any unclaimed reward's required level is at or below building 1's level; other types follow
    /// hasReward. A promotion missing from config gives false. For a ranking event: reddot above
    /// zero gives true, otherwise any claimable reward counts only before endTime.
    /// </summary>
    public bool setRedSpr(PromotePayEvent promotePay)
    {
        if (promotePay.EvetnType == 1)
        {
            if (promotePay.PromotePay != null && promotePay.PromotePay.promotePayId != 0)
            {
                GameDebug.Log("promotePay.PromotePay  id  :" + promotePay.PromotePay.promotePayId + ",, promotePay isRead : " + promotePay.PromotePay.isRead);
                ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(promotePay.PromotePay.promotePayId);
                if (row != null)
                {
                    int type = (int)row.GetRowField(ExlField_PromotePayNew.PromoteID);
                    if (promotePay.PromotePay.isRead == 0)
                    {
                        return true;
                    }
                    if (type == (int)PromotePayEnum.GrowthFund)
                    {
                        if (promotePay.PromotePay.condValue == 1)
                        {
                            for (int i = 0; i < promotePay.PromotePay.rewards.Count; i++)
                            {
                                ExlRow rw = ExlField_GrowthFund.GetRowByTypeAndId(promotePay.PromotePay.promotePayId, promotePay.PromotePay.rewards[i].rewardId);
                                if (rw != null)
                                {
                                    int level = (int)rw.GetRowField(ExlField_GrowthFund.Level);
                                    if (Game.CityMgr.GetBuildingInfoById(1).level >= level)
                                    {
                                        if (promotePay.PromotePay.rewards[i].state != 2)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        if (promotePay.PromotePay.hasReward == 0)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            else
            {
                return false;
            }
        }
        else if (promotePay.EvetnType == 2)
        {
            if (promotePay.PowerRankEvent == null)
            {
                return false;
            }
            if (promotePay.PowerRankEvent.reddot > 0)
            {
                return true;
            }
            long time = Game.GetServerTimeMilliseconds() / 1000;
            for (int i = 0; i < promotePay.PowerRankEvent.rewards.Count; i++)
            {
                if (time >= promotePay.PowerRankEvent.endTime)
                {
                    continue;
                }
                if (promotePay.PowerRankEvent.rewards[i].state == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The mail reward state is updated before listeners hear of it; listeners are notified even
    /// when the message is null.
    /// </summary>
    public void ChargeHelpFinish(S2CChargeHelpFinsh ays)
    {
        if (ays != null)
        {
            Game.MailMgr.GetRewardUpdateState(ays.groupId, ays.argId, ays.mailId);
        }
        Game.ChargeHelpFinish(ays);
    }

    /// <summary>
    /// Scans the whole list, so the last reward with this id supplies the heading; it is empty when
    /// none match.
    /// </summary>
    public string GetGiftHeading(int payid)
    {
        string heading = string.Empty;
        for (int i = 0; i < PayRewardList.Count; i++)
        {
            if (PayRewardList[i].id == payid)
            {
                heading = PayRewardList[i].heading;
            }
        }
        return heading;
    }

    public bool havePayRebateEvent()
    {
        if (rebateList != null && rebateList.payRebates != null && rebateList.payRebates.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// First reward in the group, or null.
    /// </summary>
    public net_pb.S2CPayReward GetPayRewardByGroupId(int groupId)
    {
        for (int i = 0; i < _payRewardList.Count; ++i)
        {
            if (_payRewardList[i] != null)
            {
                if (_payRewardList[i].payGroup == groupId)
                {
                    return _payRewardList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Rewards with ids at or below ActivityEnum.Activity are returned without a time check. Others
    /// must satisfy start at or before now and now before end, and an out-of-window match lets the
    /// search go on to later entries.
    /// </summary>
    public net_pb.S2CPayReward GetPayRewardByGoodsId(string goodsId)
    {
        for (int i = 0; i < _payRewardList.Count; ++i)
        {
            if (_payRewardList[i] != null)
            {
                if (_payRewardList[i].goodsId.Equals(goodsId))
                {
                    int currentTimer = (int)(Game.GetServerTimeMilliseconds() / 1000f);
                    long CND_Start_Time = 0;
                    long CND_END_TIME = 0;
                    CND_Start_Time = long.Parse(PayAcvitityList.endDateSeconds(_payRewardList[i].startingTime));
                    CND_END_TIME = long.Parse(PayAcvitityList.endDateSeconds(_payRewardList[i].rewardTs));
                    bool isAwards = _payRewardList[i].id > (int)ActivityEnum.Activity ? false : true;

                    if (!isAwards) //是赠送就不受时间限制
                    {
                        if (currentTimer >= CND_Start_Time &&
                     currentTimer < CND_END_TIME)
                        {
                            return _payRewardList[i];
                        }
                    }
                    else
                    {
                        return _payRewardList[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Start and end seconds are formatted as "yyyy-M-d HH:mm:ss" and must equal the reward's
    /// stored strings exactly, with ifPresent 2, for the goods to be sendable.
    /// </summary>
    public bool GoodsCanSend(string goodsId, int starttime, int endtime)
    {
        if (string.IsNullOrEmpty(goodsId))
        {
            return false;
        }
        string startT = Game.GetPayTime(starttime, "yyyy-M-d HH:mm:ss");
        string endT = Game.GetPayTime(endtime, "yyyy-M-d HH:mm:ss");
        for (int i = 0; i < _payRewardList.Count; ++i)
        {
            if (_payRewardList[i] != null)
            {
                if (_payRewardList[i].goodsId.Equals(goodsId) && startT == _payRewardList[i].startingTime &&
                    endT == _payRewardList[i].rewardTs
                    && _payRewardList[i].ifPresent == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// First reward with the goodsId, with no time check, unlike GetPayRewardByGoodsId.
    /// </summary>
    public net_pb.S2CPayReward GetPayRewardByGoodsIdSingle(string goodsId)
    {
        for (int i = 0; i < _payRewardList.Count; ++i)
        {
            if (_payRewardList[i] != null)
            {
                if (_payRewardList[i].goodsId.Equals(goodsId))
                {
                    return _payRewardList[i];
                }
            }
        }
        return null;
    }


    private bool CheckIsHave(List<net_pb.S2CPayReward> RewardList, net_pb.S2CPayReward info)
    {
        if (RewardList != null)
        {
            for (int i = 0; i < RewardList.Count; i++)
            {
                if (RewardList[i].id == info.id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds one JSON-style record per goods entry, each followed by '|', and hands the joined
    /// string to the SDK singleton when it exists. pay is in hundredths: "600" gives 6.0 and
    /// 6,000,000 micros.
    /// </summary>
    public void InitChannelList(net_pb.S2CPayChannelGoodsList lists)
    {
        if (lists == null || lists.goods == null || lists.goods.Count == 0)
        {
            return;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < lists.goods.Count; i++)
        {
            if (lists.goods[i] == null)
            {
                continue;
            }
            GameDebug.Log("PayMgr  InitChannelList lists.goods:" + lists.goods[i].goodsId + ",  title :" + lists.goods[i].title+", des :"+lists.goods[i].body);
            System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
            sb1.Append("{\"productId\":\"" + lists.goods[i].goodsId + "\"");
            sb1.Append(",\"title\":\"" + lists.goods[i].title + "\"");
            sb1.Append(",\"description\":\"" + lists.goods[i].body + "\"");
            float price_amount_micros = float.Parse(lists.goods[i].pay) / 100.0f;
            sb1.Append(",\"price_amount_micros\":" + (long)(price_amount_micros * 1000000));
            string price = string.Empty;
            // KR uses CNY with an extra virtual price, which defaults to 0 when payVirtual is
            // empty. IND uses INR.
            if (GamePlayerConfig.ClientChannel == (int)ClientChannelEnum.KR)
            {
                sb1.Append(",\"price_currency_code\":\"CNY\"");
                float price_amount_micros_virtual = 0f;
                if(!string.IsNullOrEmpty(lists.goods[i].payVirtual))
                {
                    price_amount_micros_virtual = float.Parse(lists.goods[i].payVirtual) / 100.0f;
                }
                sb1.Append(",\"price_amount_micros_virtual\":" + (long)(price_amount_micros_virtual * 1000000));
                price = "￥";
                sb1.Append(",\"price\":\"" + price + price_amount_micros + "\"");
                sb1.Append(",\"price_virtual\":\"" + price + price_amount_micros_virtual + "\"}");
            }
            else if (GamePlayerConfig.ClientChannel == (int)ClientChannelEnum.IND)
            {
                sb1.Append(",\"price_currency_code\":\"INR\"");
                price = "₹";
                sb1.Append(",\"price\":\"" + price + price_amount_micros + "\"}");
            }
           
            sb.Append(sb1.ToString()+"|");
            string str = sb1.ToString();
            GameDebug.Log("PayMgr  InitChannelList json :" + str + ",, sb : " + sb.ToString());
        }
      
        if (SpecialWarShips_SDK.Instance != null)
        {
            SpecialWarShips_SDK.Instance.RequestChannelPayInfosResult(sb.ToString());
        }
    }

    /// <summary>
    /// Finds the first BranchRanking promotion in list order and returns the promote timer matching
    /// its position 0 to 3. A match at position 4 or later is passed over, and 0 means none was
    /// found.
    /// </summary>
    public long GetScoreActivityCountdown()
    {
        for (int i = 0; i < PromotePayNew.Count; i++)
        {
            PromotePayEvent tmp = PromotePayNew[i];
            if (tmp.PromotePay == null)
            {
                continue;
            }
            int prid = tmp.PromotePay.promotePayId;
            ExlRow row = ExlDataMgr.PromotePayNew.GetRowById(prid);
            if (row != null)
            {
                int rowType = (int)row.GetRowField(ExlField_PromotePayNew.PromoteID);
                if(rowType == (int)PromotePayEnum.BranchRanking)
                {
                    if(i == 0)
                    {
                        return promoteCDTime1;
                    }
                    if (i == 1)
                    {
                        return promoteCDTime2;
                    }
                    if (i == 2)
                    {
                        return promoteCDTime3;
                    }
                    if (i == 3)
                    {
                        return promoteCDTime4;
                    }
                }
            }
        }
        return 0;
    }

    public void PayRebateEvent(net_pb.S2CPayRebateEvent events)
    {
        rebateList = events;
        Game.PayRebateEvent();
    }

    /// <summary>
    /// Ignored when no rebate event is stored or the event id differs. Otherwise the first rebate
    /// with the same payGroup is replaced by the new goods info before notifying.
    /// </summary>
    public void PayRebateGoods(net_pb.S2CPayRebateGoods goods)
    {
        if (rebateList == null || rebateList.payRebates.Count <= 0)
        {
            return;
        }
        if (rebateList.eventId != goods.eventId)
        {
            return;
        }
        for (int i = 0; i < rebateList.payRebates.Count; i++)
        {
            if (rebateList.payRebates[i].payGroup == goods.goodsInfo.payGroup)
            {
                rebateList.payRebates[i] = goods.goodsInfo;
                break;
            }
        }
        Game.PayRebateGoods(goods);
    }

    public net_pb.S2CPayRebateEvent PayRebateList
    {
        get { return rebateList; }
    }
}
