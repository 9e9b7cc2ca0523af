/*
 * Turns static calls into events on the single Game instance, so callers can notify listeners
 * without holding a reference to Game or to them. Each static method reads one event on the
 * singleton and invokes it with its own arguments only when at least one handler is subscribed;
 * otherwise the call does nothing. Handlers run synchronously on the caller's thread, in the order
 * they subscribed. The events are field-like, so other classes can only add or remove handlers,
 * and these methods are how they get raised. Two methods also change state first:
 * LoginGameServer_bw stores the chosen login address and port in GameIpConfig, and
 * S2C_CheckVersionLater stores the server list on the instance.
 */
using System;
using System.Collections.Generic;

public partial class Game : Singleton<Game>
{
    //布置据点协议
    public static void S2CAppointAPowerAreaHero()
    {
        // When no handler is subscribed the call is dropped, not queued, so a screen that
        // subscribes later never sees this notification.
        if (Singleton<Game>.instance.AppointAPowerAreaHero != null)
        {
            // Invoking the multicast delegate runs every subscribed handler in turn; if one
            // throws, the handlers after it are skipped and the exception reaches whoever called
            // S2CAppointAPowerAreaHero.
            Singleton<Game>.instance.AppointAPowerAreaHero();
        }
    }
    //历练据点协议
    public event OnS2CExperienceAHero ExperienceAHero;
    /// <summary>
    /// Carries no payload, so handlers learn only that the event happened and must read any hero
    /// state they need from elsewhere.
    /// </summary>
    public static void S2CExperienceAHero()
    {
        if (Singleton<Game>.instance.ExperienceAHero != null)
        {
            Singleton<Game>.instance.ExperienceAHero();
        }
    }
    //回收天赋物品协议
    public event OnS2CPowerAreaUpdateItem PowerAreaUpdateItem;
    /// <summary>
    /// info is forwarded untouched and is not checked here, so a null message reaches the handlers
    /// as null.
    /// </summary>
    public static void S2CPowerAreaUpdateItem(net_pb.S2CItemUpdate info)
    {
        if (Singleton<Game>.instance.PowerAreaUpdateItem != null)
        {
            Singleton<Game>.instance.PowerAreaUpdateItem(info);
        }
    }
    //天赋熔炼协议
    public event OnS2CPowerAreaGeniusFuse PowerAreaGeniusFuseEve;
    /// <summary>
    /// The raiser is PowerAreaGeniusFuse while the event is PowerAreaGeniusFuseEve, so callers use
    /// the method name, not the event name.
    /// </summary>
    public static void PowerAreaGeniusFuse(net_pb.S2CPeculiarMemberFuse info)
    {
        if (Singleton<Game>.instance.PowerAreaGeniusFuseEve != null)
        {
            Singleton<Game>.instance.PowerAreaGeniusFuseEve(info);
        }
    }
    //评价君主协议
    public event OnS2CAppraiseHero EventAppraiseHero;
    /// <summary>
    /// Takes the same PBPeculiarMemberInfo type as S2CGetEventAPowerAreaHero below; only the event
    /// raised differs, so subscribers tell the two cases apart by which event they listen to.
    /// </summary>
    public static void S2CEventAppraiseHero(net_pb.PBPeculiarMemberInfo info)
    {
        if (Singleton<Game>.instance.EventAppraiseHero != null)
        {
            Singleton<Game>.instance.EventAppraiseHero(info);
        }
    }
    //英雄回归据点（抓取英雄 此时监听 英雄走向据点）
    public event OnS2CGetAPowerAreaHero GetEventAPowerAreaHero;
    /// <summary>
    /// The hero message is passed through as received; any move of the hero toward the power area
    /// is left to the subscribed handlers.
    /// </summary>
    public static void S2CGetEventAPowerAreaHero(net_pb.PBPeculiarMemberInfo info)
    {
        if (Singleton<Game>.instance.GetEventAPowerAreaHero != null)
        {
            Singleton<Game>.instance.GetEventAPowerAreaHero(info);
        }
    }
    //解聘军团据点君主协议
    public event OnS2CFireAPowerAreaHero FireAPowerAreaHero;
    /// <summary>
    /// No argument, so handlers must already know which hero was dismissed or look it up
    /// themselves.
    /// </summary>
    public static void S2CFireAPowerAreaHero()
    {
        if (Singleton<Game>.instance.FireAPowerAreaHero != null)
        {
            Singleton<Game>.instance.FireAPowerAreaHero();
        }
    }
    //获取天赋排行榜
    public event OnS2CGetGeniusRank S2CGetGeniusRankEve;
    /// <summary>
    /// Forwards the ranking message whole; any sorting or paging of entries happens in the
    /// handlers.
    /// </summary>
    public static void GetGeniusRank(net_pb.S2CPeculiarGeniusRanking info)
    {
        if (Singleton<Game>.instance.S2CGetGeniusRankEve != null)
        {
            Singleton<Game>.instance.S2CGetGeniusRankEve(info);
        }
    }
    //将领能量更新
    public event OnUpdateArmTowerEnergy UpdateArmTowerEvent;
    /// <summary>
    /// Despite the C2C prefix it works like the S2C raisers: a direct synchronous call into the
    /// subscribers with no data.
    /// </summary>
    public static void C2CUpdateArmTower()
    {
        if (Singleton<Game>.instance.UpdateArmTowerEvent != null)
        {
            Singleton<Game>.instance.UpdateArmTowerEvent();
        }
    }
    //攻击野怪能量更新
    public event OnUpdateAttackPirateEnergy UpdateAttackPirateEvent;
    /// <summary>
    /// Separate from the army tower energy event above, so a handler on one is not told about
    /// changes to the other.
    /// </summary>
    public static void C2CUpdateAttackPirate()
    {
        if (Singleton<Game>.instance.UpdateAttackPirateEvent != null)
        {
            Singleton<Game>.instance.UpdateAttackPirateEvent();
        }
    }
    //显示下部菜单按钮
    public event OnC2CShowBottomBtn ShowBottomBtn;
    /// <summary>
    /// id is forwarded with no range check, so handlers must cope with any int value.
    /// </summary>
    public static void C2CShowBottomBtn(int id)
    {
        if (Singleton<Game>.instance.ShowBottomBtn != null)
        {
            Singleton<Game>.instance.ShowBottomBtn(id);
        }
    }
    //取消当前选中状态
    public event OnC2CCancleEffect CancleEffect;
    /// <summary>
    /// Only signals; clearing any selection is up to each subscribed handler.
    /// </summary>
    public static void C2CCancleEffect()
    {
        if (Singleton<Game>.instance.CancleEffect != null)
        {
            Singleton<Game>.instance.CancleEffect();
        }
    }
    //重置左边任连图标
    public event OnC2CResetDockBtns ResetDockBtns;
    /// <summary>
    /// No data is passed; handlers rebuild the dock buttons from their own state.
    /// </summary>
    public static void C2CResetDockBtns()
    {
        if (Singleton<Game>.instance.ResetDockBtns != null)
        {
            Singleton<Game>.instance.ResetDockBtns();
        }
    }
    /******************************VIP**************************/
    //等级
    public event OnS2CVIPLevel VIPLevel;
    /// <summary>
    /// The three VIP raisers pass nothing, so handlers must read the current level, points or time
    /// from wherever the VIP data is kept.
    /// </summary>
    public static void S2CVIPLevel()
    {
        if (Singleton<Game>.instance.VIPLevel != null)
        {
            Singleton<Game>.instance.VIPLevel();
        }
    }
    //点数
    public event OnS2CVIPPoint VIPPoint;
    /// <summary>
    /// Independent of the level event; raising one does not raise the other.
    /// </summary>
    public static void S2CVIPPoint()
    {
        if (Singleton<Game>.instance.VIPPoint != null)
        {
            Singleton<Game>.instance.VIPPoint();
        }
    }
    //时间
    public event OnS2CVIPTime VIPTime;
    /// <summary>
    /// Raised on its own; no timer is started or checked here.
    /// </summary>
    public static void S2CVIPTime()
    {
        if (Singleton<Game>.instance.VIPTime != null)
        {
            Singleton<Game>.instance.VIPTime();
        }
    }
    //=========================改变音效
    public event ChangSoundStateDelegate ChangSoundStateEve;

    /// <summary>
    /// state is an int forwarded without validation, so the meaning of each value is defined only
    /// by the handlers.
    /// </summary>
    public static void ChangSoundState(int state)
    {
        if (Singleton<Game>.instance.ChangSoundStateEve != null)
        {
            Singleton<Game>.instance.ChangSoundStateEve(state);
        }
    }

    //活跃度监听
    public event OnActiveDailyScore ActiveDailyScoreEve;
    /// <summary>
    /// Paired with S2CActiveDailyBox below, but the two are separate events; a score change does
    /// not notify box listeners.
    /// </summary>
    public static void S2CActiveDailyScore()
    {
        if (Singleton<Game>.instance.ActiveDailyScoreEve != null)
        {
            Singleton<Game>.instance.ActiveDailyScoreEve();
        }
    }
    //活跃度监听
    public event OnActiveDailyBox ActiveDailyBoxEve;
    /// <summary>
    /// Raised with no payload; subscribers read box status themselves.
    /// </summary>
    public static void S2CActiveDailyBox()
    {
        if (Singleton<Game>.instance.ActiveDailyBoxEve != null)
        {
            Singleton<Game>.instance.ActiveDailyBoxEve();
        }
    }
    //活动通知 监听
    public event OnActivityRefreshDel OnActivityRefreshEvt;
    /// <summary>
    /// A general refresh signal with no data; every subscribed handler runs on each call.
    /// </summary>
    public static void OnActivityRefresh()
    {
        if (Singleton<Game>.instance.OnActivityRefreshEvt != null)
        {
            Singleton<Game>.instance.OnActivityRefreshEvt();
        }
    }
    //68元限购礼包每日奖励
    public event OnS2CPay_Get_Charge_Activity_Resp Pay_Get_Charge_Activity_Resp;
    /// <summary>
    /// The list is passed by reference, so a handler that adds or removes entries changes the list
    /// the caller and later handlers see.
    /// </summary>
    public static void S2CPay_Get_Charge_Activity_Resp(List<net_pb.PBChargeActivity> ChargeActivity)
    {
        if (Singleton<Game>.instance.Pay_Get_Charge_Activity_Resp != null)
        {
            Singleton<Game>.instance.Pay_Get_Charge_Activity_Resp(ChargeActivity);
        }
    }

    public event OnS2CAllWorldBossActivity S2CAllWorldBossActivityEve;
    /// <summary>
    /// No arguments; handlers fetch the full world boss activity data themselves.
    /// </summary>
    public static void S2CAllWorldBossActivity()
    {
        if (Singleton<Game>.instance.S2CAllWorldBossActivityEve != null)
        {
            Singleton<Game>.instance.S2CAllWorldBossActivityEve();
        }
    }

    public event OnS2CUpdateWorldBossActivity S2CUpdateWorldBossActivityEve;
    /// <summary>
    /// Carries one PBWorldBoss, unlike S2CAllWorldBossActivity, which carries none.
    /// </summary>
    public static void S2CUpdateWorldBossActivity(net_pb.PBWorldBoss info)
    {
        if (Singleton<Game>.instance.S2CUpdateWorldBossActivityEve != null)
        {
            Singleton<Game>.instance.S2CUpdateWorldBossActivityEve(info);
        }
    }

    //跨服战活动更新
public event OnS2CCrossWorldActivityUpdate OnS2CCrossWorldActivityUpdateEve;
    /// <summary>
    /// The method name orders its words differently from the event name; callers must use
    /// S2CCrossActivityUpdateWorld.
    /// </summary>
    public static void S2CCrossActivityUpdateWorld()
    {
        if (Singleton<Game>.instance.OnS2CCrossWorldActivityUpdateEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossWorldActivityUpdateEve();
        }
    }
    public event OnS2CCrossWorld OnS2CCrossWorldEve;
    /// <summary>
    /// Signal only, with no payload.
    /// </summary>
    public static void S2CCrossWorld()
    {
        if (Singleton<Game>.instance.OnS2CCrossWorldEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossWorldEve();
        }
    }

    public event OnS2CCrossServerRank OnS2CCrossServerRankEve;
    /// <summary>
    /// Uses the same S2CCommonRanking type as S2CCrossServerRankShow and S2CWorldBossRanking, but
    /// each raises its own event, so the caller picks the listener set by choosing the method.
    /// </summary>
    public static void S2CCrossServerRank(net_pb.S2CCommonRanking info)
    {
        if (Singleton<Game>.instance.OnS2CCrossServerRankEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossServerRankEve(info);
        }
    }

    public event OnS2CCrossServerAllianceRank OnS2CCrossServerAllianceRankEve;
    /// <summary>
    /// S2CUniverseWarRankingTop is shared by three raisers here (this one, the record variant and
    /// the detail variant); only the event raised differs.
    /// </summary>
    public static void S2CCrossServerAllianceRank(net_pb.S2CUniverseWarRankingTop info)
    {
        if (Singleton<Game>.instance.OnS2CCrossServerAllianceRankEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossServerAllianceRankEve(info);
        }
    }

    public event OnS2CCrossServerAllianceRankRecord OnS2CCrossServerAllianceRankRecordEve;
    /// <summary>
    /// Same payload type as S2CCrossServerAllianceRank but a different event, so the two listener
    /// sets never receive each other's data.
    /// </summary>
    public static void S2CCrossServerAllianceRankRecord(net_pb.S2CUniverseWarRankingTop info)
    {
        if (Singleton<Game>.instance.OnS2CCrossServerAllianceRankRecordEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossServerAllianceRankRecordEve(info);
        }
    }

    public event OnS2CCrossServerRankRecord OnS2CCrossServerRankRecordEve;
    /// <summary>
    /// The only raiser here taking S2CUniverseWarRankingRecords.
    /// </summary>
    public static void S2CCrossServerRankRecord(net_pb.S2CUniverseWarRankingRecords info)
    {
        if (Singleton<Game>.instance.OnS2CCrossServerRankRecordEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossServerRankRecordEve(info);
        }
    }

    public event OnS2CCrossServerRankDetail OnS2CCrossServerRankDetailEve;
    /// <summary>
    /// The third raiser of S2CUniverseWarRankingTop; handlers for the rank or record events do not
    /// run.
    /// </summary>
    public static void S2CCrossServerRankDetail(net_pb.S2CUniverseWarRankingTop info)
    {
        if (Singleton<Game>.instance.OnS2CCrossServerRankDetailEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossServerRankDetailEve(info);
        }
    }

    public event OnS2CCrossServerRankShow OnS2CCrossServerRankShowEve;
    /// <summary>
    /// Same payload type as S2CCrossServerRank, routed to a different event.
    /// </summary>
    public static void S2CCrossServerRankShow(net_pb.S2CCommonRanking info)
    {
        if (Singleton<Game>.instance.OnS2CCrossServerRankShowEve != null)
        {
            Singleton<Game>.instance.OnS2CCrossServerRankShowEve(info);
        }
    }

    public event OnS2CWorldBossPoint S2CWorldBossPointEve;
    /// <summary>
    /// The boss point message is forwarded as received.
    /// </summary>
    public static void S2CWorldBossPoint(net_pb.S2CBossPoint info)
    {
        if (Singleton<Game>.instance.S2CWorldBossPointEve != null)
        {
            Singleton<Game>.instance.S2CWorldBossPointEve(info);
        }
    }

    public event OnS2CWorldBossRanking S2CWorldBossRankingEve;
    /// <summary>
    /// A world boss ranking is delivered with the general ranking type, separate from the
    /// cross-server events.
    /// </summary>
    public static void S2CWorldBossRanking(net_pb.S2CCommonRanking info)
    {
        if (Singleton<Game>.instance.S2CWorldBossRankingEve != null)
        {
            Singleton<Game>.instance.S2CWorldBossRankingEve(info);
        }
    }

    public event OnS2CWorldBossHistroy S2CWorldBossHistroyEve;
    /// <summary>
    /// Delivers a PBAllWorldBoss, the collection type, rather than a single PBWorldBoss.
    /// </summary>
    public static void S2CWorldBossHistroy(net_pb.PBAllWorldBoss info)
    {
        if (Singleton<Game>.instance.S2CWorldBossHistroyEve != null)
        {
            Singleton<Game>.instance.S2CWorldBossHistroyEve(info);
        }
    }

    public event OnS2CUpdateWorldBossCD S2CUpdateWorldBossCDEve;
    /// <summary>
    /// The cooldown message is passed on; no time is computed here.
    /// </summary>
    public static void S2CUpdateWorldBossCD(net_pb.PBWorldBossCD info)
    {
        if (Singleton<Game>.instance.S2CUpdateWorldBossCDEve != null)
        {
            Singleton<Game>.instance.S2CUpdateWorldBossCDEve(info);
        }
    }

    public event OnS2CWorldBossCrit S2CWorldBossCritEve;
    /// <summary>
    /// Only the int marchid is forwarded; handlers must resolve which march it refers to.
    /// </summary>
    public static void S2CWorldBossCrit(int marchid)
    {
        if (Singleton<Game>.instance.S2CWorldBossCritEve != null)
        {
            Singleton<Game>.instance.S2CWorldBossCritEve(marchid);
        }
    }

    //按照等级限时充值触发回调
    public event PayChestByLevelRespDel PayChestByLevelResp;
    /// <summary>
    /// The chest list message is forwarded unchanged to subscribers.
    /// </summary>
    public static void S2CPayChestByLevelResp(net_pb.S2CGotPayChestList mess)
    {
        if (Singleton<Game>.instance.PayChestByLevelResp != null)
        {
            Singleton<Game>.instance.PayChestByLevelResp(mess);
        }
    }
    public event PayRewardRespDel PayRewardResp;
    /// <summary>
    /// Separate from the chest list event; a charge reward does not notify chest handlers.
    /// </summary>
    public static void S2CPayRewardResp(net_pb.S2CGotChargeReward mess)
    {
        if (Singleton<Game>.instance.PayRewardResp != null)
        {
            Singleton<Game>.instance.PayRewardResp(mess);
        }
    }

    //设置领取奖励条件达成状态单条
    public event setRewardCNDSingle OnsetRewardCNDSingle;
    /// <summary>
    /// Updates one key/value entry; S2CsetRewardCNDALL below sends the whole set as a list instead.
    /// </summary>
    public static void S2CsetRewardCNDSingle(net_pb.PBIntKeyValue value)
    {
        if (Singleton<Game>.instance.OnsetRewardCNDSingle != null)
        {
            Singleton<Game>.instance.OnsetRewardCNDSingle(value);
        }
    }
    //设置领取奖励条件达成状态全部
    public event setRewardCNDALL OnsetRewardCNDALL;
    /// <summary>
    /// The list is shared by reference with every handler, so changes one handler makes are visible
    /// to the next and to the caller.
    /// </summary>
    public static void S2CsetRewardCNDALL(List<net_pb.PBIntKeyValue> value)
    {
        if (Singleton<Game>.instance.OnsetRewardCNDALL != null)
        {
            Singleton<Game>.instance.OnsetRewardCNDALL(value);
        }
    }

    public event OnS2CPayCheck S2CPayCheckEvent;
    /// <summary>
    /// A single PBIntKeyValue is forwarded; how key and value are read is up to the handlers.
    /// </summary>
    public static void S2CPayCheck(net_pb.PBIntKeyValue value)
    {
        if (Singleton<Game>.instance.S2CPayCheckEvent != null)
        {
            Singleton<Game>.instance.S2CPayCheckEvent(value);
        }
    }

    public event OnS2CGetChannelOrder OnS2CGetChannelOrderEvent;
    /// <summary>
    /// The order message is forwarded as is; nothing is stored on Game.
    /// </summary>
    public static void S2CGetChannelOrder(net_pb.S2CPayChannelOrder value)
    {
        if (Singleton<Game>.instance.OnS2CGetChannelOrderEvent != null)
        {
            Singleton<Game>.instance.OnS2CGetChannelOrderEvent(value);
        }
    }

    public event OnChannelPayResult OnChannelPayResultEvent;
    /// <summary>
    /// Takes no arguments, so handlers must get the pay outcome from another source.
    /// </summary>
    public static void ChannelPayResult()
    {
        if (Singleton<Game>.instance.OnChannelPayResultEvent != null)
        {
            Singleton<Game>.instance.OnChannelPayResultEvent();
        }
    }

    public event OnS2CGetPayInfoEvent S2CGetPayInfoEvent;
    /// <summary>
    /// The goods list message is passed through to subscribers.
    /// </summary>
    public static void S2CGetPayInfo(net_pb.S2CPayChannelGoodsList value)
    {
        if (Singleton<Game>.instance.S2CGetPayInfoEvent != null)
        {
            Singleton<Game>.instance.S2CGetPayInfoEvent(value);
        }
    }

    public event OnS2CPromotion S2CPromotionEvent;
    /// <summary>
    /// An int flag forwarded without a range check.
    /// </summary>
    public static void S2CPromotion(int value)
    {
        if (Singleton<Game>.instance.S2CPromotionEvent != null)
        {
            Singleton<Game>.instance.S2CPromotionEvent(value);
        }
    }

    public event OnS2CShopPromotion S2CShopPromotionEvent;
    /// <summary>
    /// Same int shape as S2CPromotion but a separate event, so shop listeners and general listeners
    /// are notified independently.
    /// </summary>
    public static void S2CShopPromotion(int value)
    {
        if (Singleton<Game>.instance.S2CShopPromotionEvent != null)
        {
            Singleton<Game>.instance.S2CShopPromotionEvent(value);
        }
    }

    //队列时间监听
    public event OnQueueTimeFinish QueueTimeFinish;
    /// <summary>
    /// Only the queue type is passed; handlers needing a specific queue entry use
    /// S2CQueueTimeFinshInMgr.
    /// </summary>
    public static void S2CQueueTimeFinish(QueueTimeType type)
    {
        if (Singleton<Game>.instance.QueueTimeFinish != null)
        {
            Singleton<Game>.instance.QueueTimeFinish(type);
        }
    }

    //队列管理时间监听
    public event OnQueueTimeFinshInMgr QueueTimeFinshInMgr;
    /// <summary>
    /// info defaults to null, so callers that omit it hand every handler a null info; handlers must
    /// check it before use.
    /// </summary>
    public static void S2CQueueTimeFinshInMgr(QueueTimeType type, int indID, net_pb.PBQueueTimeInfo info = null)
    {
        if (Singleton<Game>.instance.QueueTimeFinshInMgr != null)
        {
           Singleton<Game>.instance.QueueTimeFinshInMgr(type, indID, info);
        }
    }

    //队列时间更新
    public event OnS2CQueueTimeUpdate QueueTimeUpdate;
    /// <summary>
    /// The queue time info is forwarded unchanged.
    /// </summary>
    public static void S2CQueueTimeUpdate(net_pb.PBQueueTimeInfo ays)
    {
        if (Singleton<Game>.instance.QueueTimeUpdate != null)
        {
            Singleton<Game>.instance.QueueTimeUpdate(ays);
        }
    }

    //世界地图资源监听
    public event OnS2CWorldLandResDataDel S2CWorldLandResDataEvt;
    /// <summary>
    /// Takes the same S2CRsses type as S2CWorldMarchData but raises a different event, so callers
    /// must pick the raiser that matches the data.
    /// </summary>
    public static void S2CWorldLandResData(net_pb.S2CRsses reses)
    {
        if (Singleton<Game>.instance.S2CWorldLandResDataEvt != null)
        {
            Singleton<Game>.instance.S2CWorldLandResDataEvt(reses);
        }
    }

    public event OnS2CWorldMarchDataDel S2CWorldMarchDataEvt;
    /// <summary>
    /// Same payload type as the land resource raiser, routed to march listeners only.
    /// </summary>
    public static void S2CWorldMarchData(net_pb.S2CRsses reses)
    {
        if (Singleton<Game>.instance.S2CWorldMarchDataEvt != null)
        {
            Singleton<Game>.instance.S2CWorldMarchDataEvt(reses);
        }
    }
    //帝王龙岗ID监听
    public event OnS2CWorldKingID S2CWorldKingIDEvt;
    /// <summary>
    /// The id is a long and is forwarded without checks.
    /// </summary>
    public static void S2CWorldKingID(long KingID)
    {
        if (Singleton<Game>.instance.S2CWorldKingIDEvt != null)
        {
            Singleton<Game>.instance.S2CWorldKingIDEvt(KingID);
        }
    }
    //建筑监听
    public event OnS2CWorldLandBuildingInfoDel S2CWorldLandBuildingInfoEvt;
    /// <summary>
    /// Shares PBRss with S2CWorldLandResInfo; the choice of method decides whether building or
    /// resource handlers run.
    /// </summary>
    public static void S2CWorldLandBuildingInfo(net_pb.PBRss info)
    {
        if (Singleton<Game>.instance.S2CWorldLandBuildingInfoEvt != null)
        {
            Singleton<Game>.instance.S2CWorldLandBuildingInfoEvt(info);
        }
    }

    public event OnS2CWorldLandResInfoDel S2CWorldLandResInfoEvt;
    /// <summary>
    /// Same PBRss payload as the building raiser, routed to resource listeners.
    /// </summary>
    public static void S2CWorldLandResInfo(net_pb.PBRss info)
    {
        if (Singleton<Game>.instance.S2CWorldLandResInfoEvt != null)
        {
            Singleton<Game>.instance.S2CWorldLandResInfoEvt(info);
        }
    }

    public event OnS2CMainCityDel MainCityDataEvt;
    /// <summary>
    /// Raised with no data; handlers read main city state themselves.
    /// </summary>
    public static void MonitorMainCityData()
    {
        if (Singleton<Game>.instance.MainCityDataEvt != null)
        {
            Singleton<Game>.instance.MainCityDataEvt();
        }
    }

    public event OnS2CResUpdate ResUpdateEvt;
    /// <summary>
    /// Forwards the building info message; any resource totals are worked out in the handlers.
    /// </summary>
    public static void S2CResUpdate(net_pb.S2CBuildingInfo info)
    {
        if (Singleton<Game>.instance.ResUpdateEvt != null)
        {
            Singleton<Game>.instance.ResUpdateEvt(info);
        }
    }

    /// <summary>
    /// Handlers of this event run only after the address and port have been written to
    /// GameIpConfig.
    /// </summary>
    public event OnS2CLoginGameServer_bw GetLoginGameServerIp;
    /// <summary>
    /// Picks the login server address and port, stores them in GameIpConfig, then tells
    /// subscribers. The ip argument holds one or more addresses separated by '|'. GetLoginServer
    /// decides which one is used: 0 takes the first entry, and any other value takes the second,
    /// or the only entry when there is just one.
    /// </summary>
    public static void LoginGameServer_bw(string ip, int port)
    {
        // With no '|' in ip, Split returns a one-element array. In that case the single entry is
        // used whatever GetLoginServer holds. For example, "a|b" with GetLoginServer 1 stores
        // "b", while "a" with GetLoginServer 1 stores "a".
        string[] str_ip = ip.Split('|');
        // A null ip would make Split throw before GameIpConfig is touched, leaving the old address
        // in place.
        if (GameDataLoaderConfig.GetLoginServer == 0)
        {

            GameIpConfig.LoginServerIp = str_ip[0];
        }
        else
        {
            GameIpConfig.LoginServerIp = str_ip.Length > 1 ? str_ip[1] : str_ip[0];
        }
        // Casting to ushort in an unchecked context keeps the low 16 bits, so 70000 is stored as
        // 4464 and -1 as 65535.
        GameIpConfig.LoginServerPort = (ushort)port;
        // The event has no arguments, so handlers can get the chosen address and port only through
        // GameIpConfig.
        if (Singleton<Game>.instance.GetLoginGameServerIp != null)
        {
            Singleton<Game>.instance.GetLoginGameServerIp();
        }
    }

    public event OnS2CActivityGetServerTimes_bw ActivityServerTimes;
    /// <summary>
    /// A separate event from S2CGetServerTimes_bw, though both carry a long server time; listeners
    /// on one do not receive the other.
    /// </summary>
    public static void S2CActivityGetServerTimes_bw(long serverTime)
    {
        if (Singleton<Game>.instance.ActivityServerTimes != null)
        {
            Singleton<Game>.instance.ActivityServerTimes(serverTime);
        }
    }

    public event OnS2CGetServerTimes_bw ServerTimes;
    /// <summary>
    /// The time value is forwarded as received; no clock is adjusted here.
    /// </summary>
    public static void S2CGetServerTimes_bw(long serverTime)
    {
        if (Singleton<Game>.instance.ServerTimes != null)
        {
            Singleton<Game>.instance.ServerTimes(serverTime);
        }
    }

    public event OnCheckVersionOver CheckVersionOverEvent;
    /// <summary>
    /// Signal only; any version result is held elsewhere.
    /// </summary>
    public static void CheckVersionOver()
    {
        if (Singleton<Game>.instance.CheckVersionOverEvent != null)
        {
            Singleton<Game>.instance.CheckVersionOverEvent();
        }
    }

    public event OnReLoginAfterUpdate ReLoginAfterUpdateEvent;
    /// <summary>
    /// Separate from ReAccountLoginAfterUpdate; each has its own listeners.
    /// </summary>
    public static void ReLoginAfterUpdate()
    {
        if (Singleton<Game>.instance.ReLoginAfterUpdateEvent != null)
        {
            Singleton<Game>.instance.ReLoginAfterUpdateEvent();
        }
    }

    public event OnAccountReLoginAfterUpdate ReAccountLoginAfterUpdateEvent;
    /// <summary>
    /// No arguments are passed to handlers.
    /// </summary>
    public static void ReAccountLoginAfterUpdate()
    {
        if (Singleton<Game>.instance.ReAccountLoginAfterUpdateEvent != null)
        {
            Singleton<Game>.instance.ReAccountLoginAfterUpdateEvent();
        }
    }

    public event OnReLoginInvalidToken ReLoginInvalidToken;

    /// <summary>
    /// The method name differs from the event name ReLoginInvalidToken; callers use
    /// CallReloginInvalidToken.
    /// </summary>
    public static void CallReloginInvalidToken()
    {
        if (Singleton<Game>.instance.ReLoginInvalidToken != null)
        {
            Singleton<Game>.instance.ReLoginInvalidToken();
        }
    }


    public event OnSetProgress SetProgressEvent;
    /// <summary>
    /// value and text travel together; value is not clamped, so any float reaches handlers
    /// unchanged.
    /// </summary>
    public static void SetProgress(float value, String text)
    {
        if (Singleton<Game>.instance.SetProgressEvent != null)
        {
            Singleton<Game>.instance.SetProgressEvent(value, text);
        }
    }

    public event OnCheckGetListLater CheckGetLaterEvent;
    public static void S2C_CheckVersionLater(List<net_pb.PBServerInfo> serverlist)
    {
        // Stored before raising so handlers can read the new list from ServerList; it is stored
        // even when nobody subscribes, and the same list object is kept, not a copy.
        Singleton<Game>.instance.ServerList = serverlist;
        if (Singleton<Game>.instance.CheckGetLaterEvent != null)
        {
            Singleton<Game>.instance.CheckGetLaterEvent();
        }
    }

    public event OnGetServerVersion GetServerVersionEvent;
    /// <summary>
    /// No data is passed; handlers look up the version themselves.
    /// </summary>
    public static void GetServerVersion()
    {
        if (Singleton<Game>.instance.GetServerVersionEvent != null)
        {
            Singleton<Game>.instance.GetServerVersionEvent();
        }
    }

    public event OnLoginGameLater LoginGameLaterEvent;
    /// <summary>
    /// Separate from LoginGameServerLaterNew below; a call to one does not notify the other's
    /// listeners.
    /// </summary>
    public static void LoginGameServerLater()
    {
        if (Singleton<Game>.instance.LoginGameLaterEvent != null)
        {
            Singleton<Game>.instance.LoginGameLaterEvent();
        }
    }

    public event OnLoginGameServerLaterNew LoginGameServerLaterNewEvent;
    /// <summary>
    /// Raised with no arguments.
    /// </summary>
    public static void LoginGameServerLaterNew()
    {
        if (Singleton<Game>.instance.LoginGameServerLaterNewEvent != null)
        {
            Singleton<Game>.instance.LoginGameServerLaterNewEvent();
        }
    }

    public event OnS2CLoginFail OnS2CLoginFailEvent;
    /// <summary>
    /// errorCode is forwarded as an int; its meaning is defined by the handlers.
    /// </summary>
    public static void S2CLoginFail(int errorCode)
    {
        if (Singleton<Game>.instance.OnS2CLoginFailEvent != null)
        {
            Singleton<Game>.instance.OnS2CLoginFailEvent(errorCode);
        }
    }


    public event OnGetServerIpPortLater GetIpPortLater;
    /// <summary>
    /// Signal only; the address and port are not passed.
    /// </summary>
    public static void GetServerIpPortLater()
    {
        if (Singleton<Game>.instance.GetIpPortLater != null)
        {
            Singleton<Game>.instance.GetIpPortLater();
        }
    }

    public event OnS2CCreatSessionSuccess_bw CreatSessionSuccess;
    /// <summary>
    /// No session data is forwarded; handlers read it elsewhere.
    /// </summary>
    public static void S2CCreatSessionSuccess_bw()
    {
        if (Singleton<Game>.instance.CreatSessionSuccess != null)
        {
            Singleton<Game>.instance.CreatSessionSuccess();
        }
    }

    public event DisplayPromptCenterDelegate DisplayPromptCenterEvt;
    /// <summary>
    /// Reads Instance rather than instance, as the bookmark raisers below also do; the three values
    /// are forwarded together without checks.
    /// </summary>
    public static void MonitorPromptCenter_bw(int txtID, string txt, int colorVal)
    {
        if (Singleton<Game>.Instance.DisplayPromptCenterEvt != null)
        {
            Singleton<Game>.Instance.DisplayPromptCenterEvt(txtID, txt, colorVal);
        }
    }

    public event BookMarkInfoDelegate BookMarkInfoEvt;
    /// <summary>
    /// The whole list is passed by reference to each handler.
    /// </summary>
    public static void MonitorBookMarkInfo(List<net_pb.S2CBookMarkInfo> bookMarkInfoList)
    {
        if (Singleton<Game>.Instance.BookMarkInfoEvt != null)
        {
            Singleton<Game>.Instance.BookMarkInfoEvt(bookMarkInfoList);
        }
    }

    public event BookMarkAddDelegate BookMarkAddEvt;
    /// <summary>
    /// A single bookmark is forwarded; no list is updated here.
    /// </summary>
    public static void MonitorBookMarkAdd(net_pb.S2CBookMarkInfo info)
    {
        if (Singleton<Game>.Instance.BookMarkAddEvt != null)
        {
            Singleton<Game>.Instance.BookMarkAddEvt(info);
        }
    }

    public event BookMarkEditDelegate BookMarkEditEvt;
    /// <summary>
    /// The edited bookmark is passed as received; handlers decide which stored entry it replaces.
    /// </summary>
    public static void MonitorBookMarkEdit(net_pb.S2CBookMarkInfo info)
    {
        if (Singleton<Game>.Instance.BookMarkEditEvt != null)
        {
            Singleton<Game>.Instance.BookMarkEditEvt(info);
        }
    }


    public event BookMarkDeleteDelegate BookMarkDeleteEvt;
    /// <summary>
    /// Only the int id is sent, so handlers find and remove the matching bookmark themselves.
    /// </summary>
    public static void MonitorBookMarkDelete(int id)
    {
        if (Singleton<Game>.Instance.BookMarkDeleteEvt != null)
        {
            Singleton<Game>.Instance.BookMarkDeleteEvt(id);
        }
    }

    public event OnS2COnlineRewardInfo OnlineRewardInfo;
    /// <summary>
    /// The reward info message is forwarded unchanged.
    /// </summary>
    public static void S2COnlineRewardInfo(net_pb.S2COnlineRewardInfo bInfo)
    {
        if (Singleton<Game>.instance.OnlineRewardInfo != null)
        {
            Singleton<Game>.instance.OnlineRewardInfo(bInfo);
        }
    }

    public event OnS2COnlineRewardDeliverResp OnlineRewardDeliverResp;
    /// <summary>
    /// Delivers the reward list message to subscribers as received.
    /// </summary>
    public static void S2COnlineRewardDeliverResp(net_pb.PBRewardList bInfo)
    {
        if (Singleton<Game>.instance.OnlineRewardDeliverResp != null)
        {
            Singleton<Game>.instance.OnlineRewardDeliverResp(bInfo);
        }
    }

    public event OnS2CGameStartDaysDel OnS2CGameStartDaysEvt;
    /// <summary>
    /// No arguments; the day count is read from elsewhere by handlers.
    /// </summary>
    public static void OnS2CGameStartDays()
    {
        if (Singleton<Game>.instance.OnS2CGameStartDaysEvt != null)
        {
            Singleton<Game>.instance.OnS2CGameStartDaysEvt();
        }
    }

    public event OnS2CEnterGameDel OnS2CEnterGameEvt;
    /// <summary>
    /// Signal only, with no payload.
    /// </summary>
    public static void OnS2CGameEnter()
    {
        if (Singleton<Game>.instance.OnS2CEnterGameEvt != null)
        {
            Singleton<Game>.instance.OnS2CEnterGameEvt();
        }
    }

    public event OnS2CPlayerRankingDel OnS2CPlayerRankingEvt;
    /// <summary>
    /// The ranking raisers from here to OnS2CUserRanking pass no data, so each handler fetches the
    /// rankings it shows.
    /// </summary>
    public static void OnS2CPlayerRankings()
    {
        if (Singleton<Game>.instance.OnS2CPlayerRankingEvt != null)
        {
            Singleton<Game>.instance.OnS2CPlayerRankingEvt();
        }
    }

    public event OnS2CAllianceRankingDel OnS2CAllianceRankingEvt;
    /// <summary>
    /// Independent of the player ranking event.
    /// </summary>
    public static void OnS2CAllianceRanking()
    {
        if (Singleton<Game>.instance.OnS2CAllianceRankingEvt != null)
        {
            Singleton<Game>.instance.OnS2CAllianceRankingEvt();
        }
    }

    public event OnS2CRankingDetailDel OnS2CRankingDetailEvt;
    /// <summary>
    /// Signal only.
    /// </summary>
    public static void OnS2CRankingDetail()
    {
        if (Singleton<Game>.instance.OnS2CRankingDetailEvt != null)
        {
            Singleton<Game>.instance.OnS2CRankingDetailEvt();
        }
    }

    //排行榜详细角色头像时装
    public event OnS2CRankingAvatarCustoms OnS2CRankingAvatarCustomsEvt;
    /// <summary>
    /// No payload, unlike S2CActivityDetailRankAvatar, which forwards an S2CRoleAvatars message.
    /// </summary>
    public static void S2CRankingAvatarCustoms()
    {
        if (Singleton<Game>.instance.OnS2CRankingAvatarCustomsEvt != null)
        {
            Singleton<Game>.instance.OnS2CRankingAvatarCustomsEvt();
        }
    }

    //活动排行榜详细角色头像时装
    public event OnS2CActivityDetailRankAvatar OnS2CActivityDetailRankAvatarEvt;
    /// <summary>
    /// The avatar message is forwarded to activity ranking listeners only.
    /// </summary>
    public static void S2CActivityDetailRankAvatar(net_pb.S2CRoleAvatars ays)
    {
        if (Singleton<Game>.instance.OnS2CActivityDetailRankAvatarEvt != null)
        {
            Singleton<Game>.instance.OnS2CActivityDetailRankAvatarEvt(ays);
        }
    }


    public event OnS2CHeadIconChangeDel OnS2CHeadIconChangeEvt;
    /// <summary>
    /// No arguments; handlers read the new icon from player state.
    /// </summary>
    public static void OnS2CHeadIconChange()
    {
        if (Singleton<Game>.instance.OnS2CHeadIconChangeEvt != null)
        {
            Singleton<Game>.instance.OnS2CHeadIconChangeEvt();
        }
    }

    public event OnS2CUserRankingDel OnS2CUserRankingEvt;
    /// <summary>
    /// Raised with no data.
    /// </summary>
    public static void OnS2CUserRanking()
    {
        if (Singleton<Game>.instance.OnS2CUserRankingEvt != null)
        {
            Singleton<Game>.instance.OnS2CUserRankingEvt();
        }
    }

    public event OnS2CSearchPlayerList playerList;
    /// <summary>
    /// Handlers receive no list here and must read the search result elsewhere.
    /// </summary>
    public static void S2CSearchPlayerList()
    {
        if (Singleton<Game>.instance.playerList != null)
        {
            Singleton<Game>.instance.playerList();
        }
    }

    public event OnS2CSearchAllianceList AllianceList;
    /// <summary>
    /// Same as the player search signal but for alliances, through a separate event.
    /// </summary>
    public static void S2CSearchAllianceList()
    {
        if (Singleton<Game>.instance.AllianceList != null)
        {
            Singleton<Game>.instance.AllianceList();
        }
    }


    public event OnS2CGetARes GetARes;
    /// <summary>
    /// Forwards the S2CRoleCreateRss message unchanged.
    /// </summary>
    public static void S2CGetARes(net_pb.S2CRoleCreateRss info)
    {
        if (Singleton<Game>.instance.GetARes != null)
        {
            Singleton<Game>.instance.GetARes(info);
        }
    }


    //聚宝盆数据监听 碎片
    public event OnS2CCVPieceUpdate S2CCVPieceUpdateEvent;
    /// <summary>
    /// Despite the spelling of the method name, it raises S2CCVPieceUpdateEvent with no data.
    /// </summary>
    public static void CVPieveUpdate()
    {
        if (Singleton<Game>.instance.S2CCVPieceUpdateEvent != null)
        {
            Singleton<Game>.instance.S2CCVPieceUpdateEvent();
        }
    }

    //聚宝盆数据监听 升级
    public event OnS2CCVInfoUpdate S2CCVInfoUpdateEvent;
    /// <summary>
    /// The info message is forwarded; nothing is stored on Game.
    /// </summary>
    public static void CVInfoUpdate(net_pb.S2CAirCraftCarrier info)
    {
        if (Singleton<Game>.instance.S2CCVInfoUpdateEvent != null)
        {
            Singleton<Game>.instance.S2CCVInfoUpdateEvent(info);
        }
    }

    //得到一个新的聚宝盆
    public event OnS2CGetCV S2CGetCVEvent;
    /// <summary>
    /// Separate from CVInfoUpdate, so handlers can tell a new item from an update to an existing
    /// one.
    /// </summary>
    public static void GetCV(net_pb.S2CAirCraftCarrier newinfo)
    {
        if (Singleton<Game>.instance.S2CGetCVEvent != null)
        {
            Singleton<Game>.instance.S2CGetCVEvent(newinfo);
        }
    }

    public event OnS2CCVAddDelete CVAddDeleteEvent;
    /// <summary>
    /// Only the id is forwarded; handlers decide whether it is an add or a delete.
    /// </summary>
    public static void CVAddDelete(int curInfoId)
    {
        if (Singleton<Game>.instance.CVAddDeleteEvent != null)
        {
            Singleton<Game>.instance.CVAddDeleteEvent(curInfoId);
        }
    }

    //充值
    public event OnS2CThroughArg S2CThroughArgEvent;
    /// <summary>
    /// Despite the name, nothing is deleted here; the string is only forwarded to subscribers.
    /// </summary>
    public static void ThroughArgDelete(string Through_arg)
    {
        if (Singleton<Game>.instance.S2CThroughArgEvent != null)
        {
            Singleton<Game>.instance.S2CThroughArgEvent(Through_arg);
        }
    }

    //每日充值更新
    public event OnS2CchargeUpdate S2CchargeUpdateEvent;
    /// <summary>
    /// Despite the name, this only forwards the PBArg3List to the charge update handlers.
    /// </summary>
    public static void S2CchargeUpdateDelete(net_pb.PBArg3List arg)
    {
        if (Singleton<Game>.instance.S2CchargeUpdateEvent != null)
        {
            Singleton<Game>.instance.S2CchargeUpdateEvent(arg);
        }
    }

    public event OnS2CGetCanHelpList S2CGetCanHelpListEvent;
    /// <summary>
    /// The help list message is forwarded as received.
    /// </summary>
    public static void S2CGetCanHelpList(net_pb.S2CGetCanHelpList info)
    {
        if (Singleton<Game>.instance.S2CGetCanHelpListEvent != null)
        {
            Singleton<Game>.instance.S2CGetCanHelpListEvent(info);
        }
    }

    public event OnS2CChargeHelpFinish S2CChargeHelpFinishEvent;
    /// <summary>
    /// Delivers the finish message unchanged to subscribers.
    /// </summary>
    public static void ChargeHelpFinish(net_pb.S2CChargeHelpFinsh info)
    {
        if (Singleton<Game>.instance.S2CChargeHelpFinishEvent != null)
        {
            Singleton<Game>.instance.S2CChargeHelpFinishEvent(info);
        }
    }
    /// <summary>
    /// As a field-like event, other classes can only add or remove handlers, so raising it must be
    /// done by code inside Game.
    /// </summary>
    public event OnS2CchargeUpdateAfter S2CchargeUpdateAfterEvent;

}
