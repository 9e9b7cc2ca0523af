/*
 * Relays server pushes, plus a few client-side signals, to whatever UI or game systems have
 * subscribed. It covers wonder wars and marches, chat and friends, activity rankings, quests,
 * items and the black market, troops and formations. Each entry pairs an instance event on the
 * Game singleton with a static method that network or game code calls with the decoded payload.
 * The method reads the singleton's instance, checks whether the event has subscribers and invokes
 * it synchronously, so every handler has run before the static call returns. Subscribers must
 * register on the instance before a message arrives, because a push that finds no subscriber is
 * discarded rather than queued. A few raisers first update QuestMgr, report to MonitorSDK or close
 * LittleLoading, so listeners already see that state changed.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 游戏的核心服务器消息处理，接收到服务器消息的处理函数，如果要添加服务器消息，需要注册在这里。
/// </summary>
public partial class Game : Singleton<Game>
{
    #region 神迹
    /// <summary>
    /// Raised only through S2CMiracleWarMarch below. Handlers are called in the order they
    /// subscribed.
    /// </summary>
    public event OnS2CMiracleWarMarch OnS2CMiracleWarMarchEvt;

    /// <summary>
    /// The null default lets callers signal a refresh without a payload, so any handler of this
    /// event must accept a null info.
    /// </summary>
    public static void S2CMiracleWarMarch(S2CWonderWarMarch info = null)
    {
        // An event with no handlers holds null, and invoking it would throw. This test therefore
        // makes an unsubscribed push a silent no-op.
        if (instance.OnS2CMiracleWarMarchEvt != null)
        {
            // Handlers run synchronously on the caller's thread. If one throws, the handlers after
            // it are skipped and the exception propagates to whoever called S2CMiracleWarMarch.
            instance.OnS2CMiracleWarMarchEvt(info);
        }
    }

    /// <summary>
    /// The add, delete and update events share the IMiracle payload type but are separate events. A
    /// listener that needs all three kinds of change must subscribe to each one.
    /// </summary>
    public event OnS2CMiracleWarMarchAdd OnS2CMiracleWarMarchAddEvt;

    public static void S2CMiracleWarMarchAdd(IMiracle info = null)
    {
        if (instance.OnS2CMiracleWarMarchAddEvt != null)
        {
            instance.OnS2CMiracleWarMarchAddEvt(info);
        }
    }

    public event OnS2CMiracleWarMarchDel OnS2CMiracleWarMarchDelEvt;

    /// <summary>
    /// Same contract as the add raiser: calling it with no argument delivers null to every handler.
    /// </summary>
    public static void S2CMiracleWarMarchDel(IMiracle info = null)
    {
        if (instance.OnS2CMiracleWarMarchDelEvt != null)
        {
            instance.OnS2CMiracleWarMarchDelEvt(info);
        }
    }

    public event OnS2CMiracleWarMarchUpdata OnS2CMiracleWarMarchUpdataEvt;

    public static void S2CMiracleWarMarchUpdata(IMiracle info = null)
    {
        if (instance.OnS2CMiracleWarMarchUpdataEvt != null)
        {
            instance.OnS2CMiracleWarMarchUpdataEvt(info);
        }
    }


    /// <summary>
    /// The no-action, waiting and result events, and OnS2CMiracleWarEvt, all carry S2CWonderWar.
    /// Which one fires is chosen by the caller; nothing here inspects the payload.
    /// </summary>
    public event OnS2CMiracleWarMarchStateNoAction OnS2CMiracleWarMarchStateNoActionEvt;

    public static void S2CMiracleWarMarchStateNoAction(S2CWonderWar info = null)
    {
        if (instance.OnS2CMiracleWarMarchStateNoActionEvt != null)
        {
            instance.OnS2CMiracleWarMarchStateNoActionEvt(info);
        }
    }

    public event OnS2CMiracleWarMarchStateWaiting OnS2CMiracleWarMarchStateWaitingEvt;

    public static void S2CMiracleWarMarchStateWaiting(S2CWonderWar info = null)
    {
        if (instance.OnS2CMiracleWarMarchStateWaitingEvt != null)
        {
            instance.OnS2CMiracleWarMarchStateWaitingEvt(info);
        }
    }

    public event OnS2CMiracleWarMarchStateResult OnS2CMiracleWarMarchStateResultEvt;

    public static void S2CMiracleWarMarchStateResult(S2CWonderWar info = null)
    {
        if (instance.OnS2CMiracleWarMarchStateResultEvt != null)
        {
            instance.OnS2CMiracleWarMarchStateResultEvt(info);
        }
    }

    public event OnS2CMiracleWar OnS2CMiracleWarEvt;

    public static void S2CMiracleWar(S2CWonderWar info = null)
    {
        if (instance.OnS2CMiracleWarEvt != null)
        {
            instance.OnS2CMiracleWarEvt(info);
        }
    }

    public event OnS2CMiracleChangeState OnS2CMiracleChangeStateEvt;

    /// <summary>
    /// Delivers a PBRss rather than a wonder-war message. When called without an argument, handlers
    /// receive null.
    /// </summary>
    public static void S2CMiracleChangeState(PBRss info = null)
    {
        if (instance.OnS2CMiracleChangeStateEvt != null)
        {
            instance.OnS2CMiracleChangeStateEvt(info);
        }
    }

    public event OnS2CWonderMarchsDel OnS2CWonderMarchsEvt;

    /// <summary>
    /// Unlike the raisers above, info has no default, so every call must pass an S2CMarches
    /// argument. That argument is still forwarded without a null check.
    /// </summary>
    public static void S2CWonderMarchs(S2CMarches info)
    {
        if (instance.OnS2CWonderMarchsEvt != null)
        {
            instance.OnS2CWonderMarchsEvt(info);
        }
    }

    public event OnS2CMiracleMarchGuard OnS2CMiracleMarchGuardEvt;

    /// <summary>
    /// addordel is forwarded unchanged and never interpreted here. Its meaning is settled between
    /// the caller and the subscribers.
    /// </summary>
    public static void S2CMiracleMarchGuard(IMiracle info,int addordel)
    {
        if (Game.Instance.OnS2CMiracleMarchGuardEvt != null)
        {
            instance.OnS2CMiracleMarchGuardEvt(info, addordel);
        }
    }

    public event OnS2CMiracleMarchAction OnS2CMiracleMarchActionEvt;

    /// <summary>
    /// Same shape as S2CMiracleMarchGuard: an IMiracle and an int go straight to the handlers in
    /// that order.
    /// </summary>
    public static void S2CMiracleMarchAction(IMiracle info,int addordel)
    {
        if (Game.Instance.OnS2CMiracleMarchActionEvt != null)
        {
            Instance.OnS2CMiracleMarchActionEvt(info,addordel);
        }
    }
    #endregion
    public event OnS2CMiracleVideoList OnS2CMiracleVideoListEvt;

    /// <summary>
    /// This raiser carries no payload. It is the only one in this group that also touches UI state
    /// before notifying listeners.
    /// </summary>
    public static void OnS2CGetMiracleVideoList()
    {
        if (instance.OnS2CMiracleVideoListEvt != null)
        {
            // LittleLoading.Close runs only when at least one handler is registered, and always
            // before the handlers. With no subscriber, this method does not close the loading
            // indicator.
            LittleLoading.Close();
            instance.OnS2CMiracleVideoListEvt();
        }

    }

    public event OnS2CGetRallyTroops onS2CGetRallyTroops;

    /// <summary>
    /// Takes a single PBMarchInfo with no default, so callers must supply one. It reaches
    /// onS2CGetRallyTroops handlers as is.
    /// </summary>
    public static void S2CGetRallyTroops(PBMarchInfo info)
    {
        if (instance.onS2CGetRallyTroops != null)
        {
            instance.onS2CGetRallyTroops(info);
        }
    }

    public event OnS2CGetPveRallyList GetPveRallyListEve;

    /// <summary>
    /// No payload is passed. Handlers get only the signal and must obtain any rally list data
    /// themselves.
    /// </summary>
    public static void S2CGetPveRallyList()
    {
        if (instance.GetPveRallyListEve != null)
        {
            instance.GetPveRallyListEve();
        }
    }

    public event OnS2CTeleportHome TeleportHome;

    /// <summary>
    /// The PBPoint argument is handed on without validation. A null point reaches handlers
    /// unchanged.
    /// </summary>
    public static void S2CTeleportHome(PBPoint point)
    {
        if (instance.TeleportHome != null)
        {
            instance.TeleportHome(point);
        }
    }

    public event OnS2CHeadChange HeadChange;

    /// <summary>
    /// avatar is forwarded as given. Handlers must cope with null or empty strings themselves.
    /// </summary>
    public static void S2CHeadChange(string avatar)
    {
        if (instance.HeadChange != null)
        {
            instance.HeadChange(avatar);
        }
    }

    public event OnS2CMaxRallyCountDel S2CMaxRallyCountEvt;

    /// <summary>
    /// The five ints are forwarded positionally, so a handler must declare them in the same order.
    /// For example, S2CMaxRallyCount(10, 20, 5, 3, 1) gives the handler x=10, y=20, rallyId=5,
    /// count=3 and rallyType=1.
    /// </summary>
    public static void S2CMaxRallyCount(int x, int y, int rallyId, int count, int rallyType)
    {
        if (instance.S2CMaxRallyCountEvt != null)
        {
            instance.S2CMaxRallyCountEvt(x, y, rallyId, count, rallyType);
        }
    }

    /// <summary>
    /// 瞬间移动
    /// </summary>
    public event OnS2CTeleport S2CTeleportEvt;

    /// <summary>
    /// The parameter's type has the same name as this method. C# resolves the name as a type in the
    /// parameter list and as this method at call sites.
    /// </summary>
    public static void S2CTeleport(S2CTeleport info)
    {
        if (instance.S2CTeleportEvt != null)
        {
            instance.S2CTeleportEvt(info);
        }
    }

    public event OnWorldCityPointChange S2CWorldCityPointChange;

    /// <summary>
    /// Payload-free: handlers learn only that world city points changed, and must read the current
    /// points on their own.
    /// </summary>
    public static void WorldCityPointChange()
    {
        if (instance.S2CWorldCityPointChange != null)
        {
            instance.S2CWorldCityPointChange();
        }
    }

    public event OnS2CAllianceJoinOrCreate AllianceJoinOrCreate;

    /// <summary>
    /// No alliance data travels with this event. Subscribers are told only that a join or create
    /// completed.
    /// </summary>
    public static void S2CAllianceJoinOrCreate()
    {
        if (instance.AllianceJoinOrCreate != null)
        {
            instance.AllianceJoinOrCreate();
        }
    }

    //排序完成  通知刷新联盟列表界面
    public event OnS2CGetAllicesList AllicesList;

    public static void S2CGetAllicesList()
    {
        if (instance.AllicesList != null)
        {
            instance.AllicesList();
        }
    }

    public event S2CWoundDelegate S2CWoundEvt;

    /// <summary>
    /// Follows the same pattern despite the Monitor prefix: no payload, and the call is dropped
    /// when S2CWoundEvt has no handlers.
    /// </summary>
    public static void MonitorS2CWound()
    {
        if (instance.S2CWoundEvt != null)
        {
            instance.S2CWoundEvt();
        }
    }

    /// <summary>
    /// 主角等级有变化
    /// </summary>
    public event OnS2CHeroLevelUpdate HeroLevelUpdate;

    /// <summary>
    /// Level and experience changes are separate events that pass no values. A view showing both
    /// must subscribe to HeroLevelUpdate and HeroExpUpdate and read the current figures itself.
    /// </summary>
    public static void S2CHeroLevelUpdate()
    {
        if (instance.HeroLevelUpdate != null)
        {
            instance.HeroLevelUpdate();
        }
    }

    /// <summary>
    /// 主角经验发生变化
    /// </summary>
    public event OnS2CHeroExpUpdate HeroExpUpdate;

    public static void S2CHeroExpUpdate()
    {
        if (instance.HeroExpUpdate != null)
        {
            instance.HeroExpUpdate();
        }
    }

    /// <summary>
    /// 学院，科技已生效
    /// </summary>
    public event OnS2CAcademySkillUpdate AcademySkillUpdate;

    /// <summary>
    /// The int id is forwarded untouched. Zero or unknown ids are not filtered here.
    /// </summary>
    public static void S2CAcademySkillUpdate(int id)
    {
        if (instance.AcademySkillUpdate != null)
        {
            instance.AcademySkillUpdate(id);
        }
    }

    /// <summary>
    /// 副官已解锁成功
    /// </summary>
    public event OnS2CUnlockOk UnlockOK;

    /// <summary>
    /// Same single-id pattern as the academy event; the id is passed through to UnlockOK handlers
    /// without checks.
    /// </summary>
    public static void S2CUnlockOk(int id)
    {
        if (instance.UnlockOK != null)
        {
            instance.UnlockOK(id);
        }
    }

    /// <summary>
    /// 添加新的聊天信息到对应频道
    /// </summary>
    public event OnS2CChatUpdate ChatUpdate;

    /// <summary>
    /// ChatUpdate carries a PBChatMessage, while the alliance and kingdom events carry
    /// PBChatRecord. A handler written for one cannot subscribe to the other.
    /// </summary>
    public static void S2CChatUpdate(PBChatMessage info)
    {
        if (instance.ChatUpdate != null)
        {
            instance.ChatUpdate(info);
        }
    }


    /// <summary>
    /// 联盟聊天
    /// </summary>
    public event OnS2CAllianceChatUpdate AllianceChatUpdate;

    /// <summary>
    /// Alliance and kingdom chat share the PBChatRecord payload but use different events. The
    /// channel is known from which event fired, not from the record itself.
    /// </summary>
    public static void S2CAllianceChatUpdate(PBChatRecord info)
    {
        if (instance.AllianceChatUpdate != null)
        {
            instance.AllianceChatUpdate(info);
        }
    }

    /// <summary>
    /// 王国聊天
    /// </summary>
    public event OnS2CKingdomChatUpdate KingdomChatUpdate;

    public static void S2CKingdomChatUpdate(PBChatRecord info)
    {
        if (instance.KingdomChatUpdate != null)
        {
            instance.KingdomChatUpdate(info);
        }
    }

    /// <summary>
    /// 私聊
    /// </summary>
    public event OnS2CChatRoomMessageUpdate ChatRoomMessageUpdate;

    /// <summary>
    /// Room messages come as S2CChatRoomRecord and friend messages as S2CFriendRecord, each with
    /// its own event. A message reaches only the listeners of the matching channel.
    /// </summary>
    public static void S2CChatRoomMessageUpdate(S2CChatRoomRecord info)
    {
        if (instance.ChatRoomMessageUpdate != null)
        {
            instance.ChatRoomMessageUpdate(info);
        }
    }

    /// <summary>
    /// 好友私聊
    /// </summary>
    public event OnS2CFriendMessageUpdate FriendMessageUpdate;

    public static void S2CFriendMessageUpdate(S2CFriendRecord info)
    {
        if (instance.FriendMessageUpdate != null)
        {
            instance.FriendMessageUpdate(info);
        }
    }

    /// <summary>
    /// 私聊信息
    /// </summary>
    public event OnS2CChatRoomUpdate ChatRoomUpdate;

    /// <summary>
    /// Raised with the room info object as received. Handlers decide how to merge it with data they
    /// already hold.
    /// </summary>
    public static void S2CChatRoomUpdate(S2CChatRoomInfo info)
    {
        if (instance.ChatRoomUpdate != null)
        {
            instance.ChatRoomUpdate(info);
        }
    }

    /// <summary>
    /// 删除私聊信息
    /// </summary>
    public event OnS2CChatRoomDeleteUpdate ChatRoomDeleteUpdate;

    /// <summary>
    /// Only a PBLong is delivered on deletion, so handlers must locate the affected room from that
    /// value.
    /// </summary>
    public static void S2CChatRoomDeleteUpdate(PBLong info)
    {
        if (instance.ChatRoomDeleteUpdate != null)
        {
            instance.ChatRoomDeleteUpdate(info);
        }
    }

    /// <summary>
    /// 私聊房间成员
    /// </summary>
    public event OnS2CChatRoomGetMember ChatRoomGetMember;

    /// <summary>
    /// Forwards the member list message unchanged to ChatRoomGetMember handlers.
    /// </summary>
    public static void S2CChatRoomGetMember(S2CChatRoomMember info)
    {
        if (instance.ChatRoomGetMember != null)
        {
            instance.ChatRoomGetMember(info);
        }
    }

    /// <summary>
    /// 私聊房间信息推送
    /// </summary>
    public event OnS2CChatRoomJoinNotice ChatRoomJoinNotice;

    /// <summary>
    /// A single PBChatMember is pushed per join notice. Several joins therefore mean several
    /// raises, each running every handler.
    /// </summary>
    public static void S2CChatRoomJoinNotice(PBChatMember info)
    {
        if (instance.ChatRoomJoinNotice != null)
        {
            instance.ChatRoomJoinNotice(info);
        }
    }


    /// <summary>
    /// 聊天的新消息数量
    /// </summary>
    public event OnC2CChangeMessageNum ChangeMessageNum;

    /// <summary>
    /// The int is forwarded as is. Zero or negative counts are not clamped here, so any clamping is
    /// up to the handlers.
    /// </summary>
    public static void C2CChangeMessageNum(int info)
    {
        if (instance.ChangeMessageNum != null)
        {
            instance.ChangeMessageNum(info);
        }
    }


    /// <summary>
    /// 私聊推送的消息数量
    /// </summary>
    public event OnC2CChangeRoomMessageNum ChangeRoomMessageNum;

    /// <summary>
    /// Kept separate from ChangeMessageNum, so room counts and general chat counts update different
    /// subscribers.
    /// </summary>
    public static void C2CChangeRoomMessageNum(int info)
    {
        if (instance.ChangeRoomMessageNum != null)
        {
            instance.ChangeRoomMessageNum(info);
        }
    }

    /// <summary>
    ///  通过聊天界面聊天 服务器返回的chater
    /// </summary>
    public event OnS2CchaterInfo chaterInfo;
    /// <summary>
    /// The lower-case event chaterInfo is raised by C2CchaterInfo, even though the payload type is
    /// S2CChaterInfo.
    /// </summary>
    public static void C2CchaterInfo(S2CChaterInfo info)
    {
        if (instance.chaterInfo != null)
        {
            instance.chaterInfo(info);
        }
    }

    /// <summary>
    /// 聊天界面的在线人数
    /// </summary>
    public event OnC2CChangeOnlineNum ChangeOnlineNum;

    /// <summary>
    /// No number is passed with this signal. Handlers must read the online count from wherever it
    /// is stored.
    /// </summary>
    public static void C2CChangeOnlineNum()
    {
        if (instance.ChangeOnlineNum != null)
        {
            instance.ChangeOnlineNum();
        }
    }

    /// <summary>
    /// 搜索到的friends
    /// </summary>
    public event OnS2CSearchFriend SearchFriend;

    /// <summary>
    /// The search result list is forwarded whole. An empty or null list reaches handlers unchanged.
    /// </summary>
    public static void S2CSearchFriend(S2CPlayerInfoList info)
    {
        if (instance.SearchFriend != null)
        {
            instance.SearchFriend(info);
        }
    }

    /// <summary>
    /// 更新好友上线时间
    /// </summary>
    public event OnS2COnlineUpdate OnlineUpdate;

    /// <summary>
    /// The long value is passed through with no conversion. Its interpretation is left to
    /// OnlineUpdate handlers.
    /// </summary>
    public static void S2COnlineUpdate(long info)
    {
        if (instance.OnlineUpdate != null)
        {
            instance.OnlineUpdate(info);
        }
    }

    /// <summary>
    /// 删除好友成功
    /// </summary>
    public event OnS2CFriendDelete FriendDelete;

    /// <summary>
    /// Only a long identifies the removed friend. Handlers must remove their own entry for it.
    /// </summary>
    public static void S2CFriendDelete(long info)
    {
        if (instance.FriendDelete != null)
        {
            instance.FriendDelete(info);
        }
    }

    /// <summary>
    /// 更新好友时间
    /// </summary>
    public event OnS2CFriendUpdate FriendUpdate;

    /// <summary>
    /// Delivers a full S2CFriendInfo so handlers can replace their entry for that friend.
    /// </summary>
    public static void S2CFriendUpdate(S2CFriendInfo info)
    {
        if (instance.FriendUpdate != null)
        {
            instance.FriendUpdate(info);
        }
    }

    /// <summary>
    /// 发送邀请好友成功
    /// </summary>
    public event OnS2CFriendYaoqingUpdate FriendYaoqingUpdate;

    public static void S2CFriendYaoqingUpdate()
    {
        if (instance.FriendYaoqingUpdate != null)
        {
            instance.FriendYaoqingUpdate();
        }
    }

    /// <summary>
    /// 被好友邀请的列表
    /// </summary>
    public event OnS2CFriendBeiyaoqingUpdate FriendBeiyaoqingUpdate;

    /// <summary>
    /// The method is spelled S2CFriendBeiyaoaoqingUpdate, while the event is
    /// FriendBeiyaoqingUpdate. Callers must use the method's spelling.
    /// </summary>
    public static void S2CFriendBeiyaoaoqingUpdate()
    {
        if (instance.FriendBeiyaoqingUpdate != null)
        {
            instance.FriendBeiyaoqingUpdate();
        }
    }

    /// <summary>
    /// 发送屏蔽好友成功
    /// </summary>
    public event OnS2CFriendBlockAdd FriendBlockAdd;

    /// <summary>
    /// Block-add carries S2CFriendBlock, while block-delete carries only a long. Handlers for the
    /// two cannot share a signature.
    /// </summary>
    public static void S2CFriendBlockAdd(S2CFriendBlock info)
    {
        if (instance.FriendBlockAdd != null)
        {
            instance.FriendBlockAdd(info);
        }
    }

    /// <summary>
    /// 加入黑名单成功
    /// </summary>
    public event OnS2CFriendBlockDelete FriendBlockDelete;

    public static void S2CFriendBlockDelete(long info)
    {
        if (instance.FriendBlockDelete != null)
        {
            instance.FriendBlockDelete(info);
        }
    }

    /// <summary>
    /// 好友改名推送
    /// </summary>
    public event OnS2CFriendChangeNameNotice FriendChangeNameNotice;

    /// <summary>
    /// A PBLongStringKeyValue pairs a long with a string for the rename notice. Handlers read both
    /// from the one object.
    /// </summary>
    public static void S2CFriendChangeNameNotice(PBLongStringKeyValue info)
    {
        if (instance.FriendChangeNameNotice != null)
        {
            instance.FriendChangeNameNotice(info);
        }
    }

    /// <summary>
    /// 好友改变战力推送
    /// </summary>
    public event OnS2CFriendChangePowerNotice FriendChangePowerNotice;

    /// <summary>
    /// The power notice uses PBLongIntKeyValue, so the value side is an int rather than a string.
    /// </summary>
    public static void S2CFriendChangePowerNotice(PBLongIntKeyValue info)
    {
        if (instance.FriendChangePowerNotice != null)
        {
            instance.FriendChangePowerNotice(info);
        }
    }

    public event OnC2CShowEffect ShowEffect;

    /// <summary>
    /// Both true and false are forwarded. Handlers must implement hiding as well as showing.
    /// </summary>
    public static void C2CShowEffect(bool ifShow)
    {
        if (instance.ShowEffect != null)
        {
            instance.ShowEffect(ifShow);
        }
    }

    public event OnC2CShowWindowEffect ShowWindowEffect;

    /// <summary>
    /// Separate from ShowEffect, so toggling window effects does not notify ShowEffect subscribers.
    /// </summary>
    public static void C2CShowWindowEffect(bool ifShow)
    {
        if (instance.ShowWindowEffect != null)
        {
            instance.ShowWindowEffect(ifShow);
        }
    }


    public event OnS2CEventInfo EventInfo;

    /// <summary>
    /// Pushes the S2CEventInfo message as received to EventInfo handlers.
    /// </summary>
    public static void S2CEventInfo(S2CEventInfo info)
    {
        if (instance.EventInfo != null)
        {
            instance.EventInfo(info);
        }
    }

    public event OnS2CEventMemberPoint EventMemberPoint;

    /// <summary>
    /// The PBLongIntMap is passed through whole, without copying or filtering.
    /// </summary>
    public static void S2CEventMemberPoint(PBLongIntMap info)
    {
        if (instance.EventMemberPoint != null)
        {
            instance.EventMemberPoint(info);
        }
    }

    public event OnS2CEventRecord EventRecord;

    /// <summary>
    /// The records message goes to EventRecord handlers unchanged.
    /// </summary>
    public static void S2CEventRecord(S2CEventRecords info)
    {
        if (instance.EventRecord != null)
        {
            instance.EventRecord(info);
        }
    }

    /// <summary>
    /// 国家活动查看排行榜
    /// </summary>
    public event OnS2CEventRank S2CEventRankHandle;

    /// <summary>
    /// The ranking message is handed to S2CEventRankHandle subscribers as received.
    /// </summary>
    public static void S2CEventRank(S2CEventRanking info)
    {
        if (instance.S2CEventRankHandle != null)
        {
            instance.S2CEventRankHandle(info);
        }
    }

    /// <summary>
    /// 事件奖励
    /// </summary>
    public event OnS2CEventRewards S2CEventRewardsHandle;

    /// <summary>
    /// Reward data is forwarded as received. This method grants nothing itself.
    /// </summary>
    public static void S2CEventRewards(S2CEventRewards info)
    {
        if (instance.S2CEventRewardsHandle != null)
        {
            instance.S2CEventRewardsHandle(info);
        }
    }

    /// <summary>
    /// 跨服活动的排行榜
    /// </summary>
    public event OnS2CCrossEventRank CrossEventRankEve;

    /// <summary>
    /// Cross-server rankings come as S2CEventRankingShow, while page turns use S2CCommonRanking.
    /// The two payloads need different handlers.
    /// </summary>
    public static void CrossEventRank(S2CEventRankingShow info)
    {
        if (instance.CrossEventRankEve != null)
        {
            instance.CrossEventRankEve(info);
        }
    }

    /// <summary>
    /// 跨服活动的排行翻页
    /// </summary>
    public event OnS2CCrossEventRankPage CrossEventRankPageEve;

    /// <summary>
    /// Each page arrives as its own push, and handlers receive only that page.
    /// </summary>
    public static void CrossEventRankPage(S2CCommonRanking info)
    {
        if (instance.CrossEventRankPageEve != null)
        {
            instance.CrossEventRankPageEve(info);
        }
    }

    //====================================================任务=================================
    public event OnS2CRefreshMission RefreshMissionEvt;

    /// <summary>
    /// QuestMgr.RefreshDailyMission runs first and unconditionally. Quest data therefore stays
    /// current even when no UI listens, and any handler reading QuestMgr already sees the refreshed
    /// values.
    /// </summary>
    public static void MonitorRefreshMission(S2CRefreshMission info)
    {
        //任务进度军舰功防
        QuestMgr.RefreshDailyMission(info);
        if (instance.RefreshMissionEvt != null)
        {
            instance.RefreshMissionEvt(info);
        }
    }

    /// <summary>
    /// 领奖成功
    /// </summary>
    public event OnQuestRewardSuccess QuestRewardSuccessEvent;
    /// <summary>
    /// 领奖成功
    /// </summary>
    public static void QuestRewardSuccess()
    {
        // Payload-free reward signal. Handlers must query quest state themselves.
        if(instance.QuestRewardSuccessEvent!=null)
        {
            instance.QuestRewardSuccessEvent();
        }
    }

    public event OnS2CMainMissionResp MainMissionRespEvt;

    public static void MonitorMissionResp(S2CMissionInfo info)
    {
        // The empire quest in QuestMgr is updated before listeners run, and is updated even if
        // none are registered.
        QuestMgr.UpdateEmpireQuest(info);
        if (instance.MainMissionRespEvt != null)
        {
            instance.MainMissionRespEvt(info);
        }
    }

    /// <summary>
    /// 只用于监控功城城墙军功
    /// </summary>
    public event OnS2CUpdateQuestProgress UpdateQuestProgressEvt;

    /// <summary>
    /// The int type is forwarded unchanged. No filtering on its value happens here.
    /// </summary>
    public static void UpdateQuestProgress(int type)
    {
        if (instance.UpdateQuestProgressEvt != null)
        {
            instance.UpdateQuestProgressEvt(type);
        }
    }

    public event OnS2CMainMissionInfo MainMissionInfoEvt;

    public static void MonitorMissionInfo(S2CMission list)
    {
        // Each entry in list.infos is applied to QuestMgr in turn, and then one payload-free event
        // fires for the whole batch. An empty infos still raises the event, while a null list or
        // infos throws before any handler runs.
        foreach (var item in list.infos)
        {
            QuestMgr.UpdateEmpireQuest(item);
        }

        if (instance.MainMissionInfoEvt != null)
        {
            instance.MainMissionInfoEvt();
        }
    }

    public event OnS2CDailyMissionResp DailyMissionRespEvt;

    public static void MonitorDailyMissionResp(S2CDailyMissionInfo info)
    {
        // Daily quest info is written to QuestMgr before MonitorDailyMissionResp notifies anyone.
        QuestMgr.UpdateQuestInfo(info);
        if (instance.DailyMissionRespEvt != null)
        {
            instance.DailyMissionRespEvt(info);
        }
    }

    public event OnS2CDailyMission DailyMissionEvt;

    public static void MonitorDailyMission(S2CDailyMission info)
    {
        // QuestMgr.UpdateDailyMission runs unconditionally, then the same message is passed to
        // DailyMissionEvt handlers.
        QuestMgr.UpdateDailyMission(info);
        if (instance.DailyMissionEvt != null)
        {
            instance.DailyMissionEvt(info);
        }
    }
    /// <summary>
    /// 章节 时间改变 && 章节任务
    /// </summary>
    public event OnC2CSectionTask C2CSectionEve;

    /// <summary>
    /// No payload is sent. Subscribers must read chapter time and tasks themselves.
    /// </summary>
    public static void SectionTask()
    {
        if (instance.C2CSectionEve != null)
        {
            instance.C2CSectionEve();
        }
    }

    /// <summary>
    /// 服务器返回请求了所有章节信息
    /// </summary>
    public event OnS2CAllTask S2CAllTaskEve;

    /// <summary>
    /// Signals only that all chapter data has arrived.
    /// </summary>
    public static void AllTask()
    {
        if (instance.S2CAllTaskEve != null)
        {
            instance.S2CAllTaskEve();
        }
    }

    /// <summary>
    /// 更新1章节信息
    /// </summary>
    public event OnS2CUpdateOneTask S2CUpdateOneTaskEve;

    /// <summary>
    /// Delivers one S2CEpicMission per raise for a single chapter update.
    /// </summary>
    public static void UpdateOneTask(S2CEpicMission info)
    {
        if (instance.S2CUpdateOneTaskEve != null)
        {
            instance.S2CUpdateOneTaskEve(info);
        }
    }

    /// <summary>
    /// 物品改变
    /// </summary>
    public event OnS2CItemUpdate ItemUpdate;

    /// <summary>
    /// Server-side and client-side item changes are separate events, ItemUpdate and ItemUpdateC2C.
    /// A listener on one does not hear the other, even for the same itemId.
    /// </summary>
    public static void S2CItemUpdate(int itemId)
    {
        if (instance.ItemUpdate != null)
        {
            instance.ItemUpdate(itemId);
        }
    }

    public event OnC2CItemUpdate ItemUpdateC2C;

    /// <summary>
    /// Raised by client code rather than the server, with the same int item id shape as
    /// S2CItemUpdate.
    /// </summary>
    public static void C2CItemUpdate(int itemId)
    {
        if (instance.ItemUpdateC2C != null)
        {
            instance.ItemUpdateC2C(itemId);
        }
    }

    /// <summary>
    /// 服务器返回打开了黑市
    /// </summary>
    public event OnS2CInitBlackItems InitBlackItemsEve;

    /// <summary>
    /// Payload-free signal that the black market was opened.
    /// </summary>
    public static void S2CInitBlackItems()
    {
        if (instance.InitBlackItemsEve != null)
        {
            instance.InitBlackItemsEve();
        }
    }

    public event OnRefreshBlackMarketGoldGift RefreshBlackMarketGoldGiftEve;

    /// <summary>
    /// Payload-free refresh signal.
    /// </summary>
    public static void RefreshBlackMarketGoldGift()
    {
        if (instance.RefreshBlackMarketGoldGiftEve != null)
        {
            instance.RefreshBlackMarketGoldGiftEve();
        }
    }

    public event OnS2CUpdateBlackItem UpdateBlackItemEve;

    /// <summary>
    /// Updates to a single black-market entry arrive as a PBIntKeyValue.
    /// </summary>
    public static void S2CUpdateBlackItem(PBIntKeyValue info)
    {
        if (instance.UpdateBlackItemEve != null)
        {
            instance.UpdateBlackItemEve(info);
        }
    }

    public event OnS2CWeaponDebris OnS2CWeaponDebrisEvent;

    /// <summary>
    /// No debris data is passed with this signal.
    /// </summary>
    public static void S2CWeaponDebrisUpdate()
    {
        if (instance.OnS2CWeaponDebrisEvent != null)
        {
            instance.OnS2CWeaponDebrisEvent();
        }
    }

    /// <summary>
    /// 使用道具成功
    /// </summary>
    public event OnS2CItemUseSuccess ItemUseSuccess;

    /// <summary>
    /// The used item's id is forwarded. This method does not consume or count anything.
    /// </summary>
    public static void S2CItemUseSuccess(int itemId)
    {
        if (instance.ItemUseSuccess != null)
        {
            instance.ItemUseSuccess(itemId);
        }
    }

    /// <summary>
    /// 购买道具成功
    /// </summary>
    public event OnItemBuySuccess ItemBuySuccess;

    public static void S2CItemBuySuccess(int itemId)
    {
        // The purchase is reported to MonitorSDKManager with the id as a string and the arguments
        // 1 and 0. This happens before, and regardless of, any ItemBuySuccess subscriber.
        MonitorSDK.MonitorSDKManager.BuyItem(itemId.ToString(), 1, 0);

        if (instance.ItemBuySuccess != null)
        {
            instance.ItemBuySuccess(itemId);
        }
    }

    /// <summary>
    /// 要塞名字检查
    /// </summary>
    public event OnStrongholdCheckName StrongholdCheckName;

    /// <summary>
    /// Carries no result. Handlers are told only that the name check returned.
    /// </summary>
    public static void S2CStrongholdCheckName()
    {
        if (instance.StrongholdCheckName != null)
        {
            instance.StrongholdCheckName();
        }
    }

    /// <summary>
    /// 要塞更换名字推送
    /// </summary>
    public event OnS2CStrongholdChangeName StrongholdChangeName;

    /// <summary>
    /// The new name string goes to StrongholdChangeName handlers unchanged.
    /// </summary>
    public static void S2CStrongholdChangeName(string name)
    {
        if (instance.StrongholdChangeName != null)
        {
            instance.StrongholdChangeName(name);
        }
    }

    /// <summary>
    /// 陷阱 全部单位 推送
    /// </summary>
    public event OnS2CTrapAllUpdate AllTrapUpdate;

    /// <summary>
    /// Payload-free signal covering all traps at once.
    /// </summary>
    public static void S2CTrapAllUpdate()
    {
        if (instance.AllTrapUpdate != null)
        {
            instance.AllTrapUpdate();
        }
    }

    /// <summary>
    /// 兵营 全部单位 某个 战斗力 更新
    /// </summary>
    public event OnS2CBarracksTroopUpdate BarracksTroopUpdate;

    /// <summary>
    /// The same S2CTroopInfo type feeds both BarracksTroopUpdate and BarracksTroopAddUpdate. The
    /// choice of event is made by the caller.
    /// </summary>
    public static void S2CBarracksTroopUpdate(S2CTroopInfo bInfo)
    {
        if (instance.BarracksTroopUpdate != null)
        {
            instance.BarracksTroopUpdate(bInfo);
        }
    }

    /// <summary>
    /// 兵营 全部单位 某个 战斗力 更新（添加时，应该只刷新研究所发现新技能）
    /// </summary>
    public event OnS2CBarracksTroopAddUpdate BarracksTroopAddUpdate;

    /// <summary>
    /// Subscribers can react to additions separately from general troop updates, because this is a
    /// distinct event.
    /// </summary>
    public static void S2CBarracksTroopAddUpdate(S2CTroopInfo bInfo)
    {
        if (instance.BarracksTroopAddUpdate != null)
        {
            instance.BarracksTroopAddUpdate(bInfo);
        }
    }

    //================================研究=========================

    /// <summary>
    /// 生产军舰
    /// </summary>
    public event OnShipFactoryDel ShipFactoryEvt;

    /// <summary>
    /// 生产军舰
    /// </summary>
    public static void ShipFactory()
    {
        // No ship data is carried. Handlers must read factory state themselves.
        if (instance.ShipFactoryEvt != null)
        {
            instance.ShipFactoryEvt();
        }
    }

    /// <summary>
    /// 兵营 全部单位 战斗力 更新
    /// </summary>
    public event OnS2CTroopAllUpdate AllTroopUpdate;

    /// <summary>
    /// Payload-free counterpart to the per-troop barracks update.
    /// </summary>
    public static void S2CTroopAllUpdate()
    {
        if (instance.AllTroopUpdate != null)
        {
            instance.AllTroopUpdate();
        }
    }

    /// <summary>
    /// 兵营 带有的农民数量 更新
    /// </summary>
    public event OnS2CBarrackRealCount BarrackRealCount;

    /// <summary>
    /// Barracks and wall counts both arrive as PBInt but go to different events, so each count only
    /// reaches its own listeners.
    /// </summary>
    public static void S2CBarrackRealCount(PBInt info)
    {
        if (instance.BarrackRealCount != null)
        {
            instance.BarrackRealCount(info);
        }
    }

    //研究中心 产生一个建造完成的船
    public event OnS2CDeliverShip S2CDeliverShipEvent;

    /// <summary>
    /// Forwards the S2CTroopInfo describing the delivered ship.
    /// </summary>
    public static void S2CDeliverShip(S2CTroopInfo info)
    {
        if (instance.S2CDeliverShipEvent != null)
        {
            instance.S2CDeliverShipEvent(info);
        }
    }

    /// <summary>
    /// 城墙集合 - 带有的农民数量 更新
    /// </summary>
    public event OnS2CWallRealCount WallRealCount;

    /// <summary>
    /// The PBInt goes to WallRealCount handlers unchanged.
    /// </summary>
    public static void S2CWallRealCount(PBInt info)
    {
        if (instance.WallRealCount != null)
        {
            instance.WallRealCount(info);
        }
    }

    /// <summary>
    /// 一个阵型 的 信息 (某些阵型改变信息了)
    /// </summary>
    public event OnS2COneFormation OneFormation;

    /// <summary>
    /// One formation per raise. Several changed formations mean several calls.
    /// </summary>
    public static void S2COneFormation(S2CWarShipFormation info)
    {
        if (instance.OneFormation != null)
        {
            instance.OneFormation(info);
        }
    }

    /// <summary>
    /// 一个阵型 的使用 信息（某些阵型改变何堡垒的连接状态）
    /// </summary>
    public event OnS2COneFormationState OneFormationState;

    /// <summary>
    /// A formation's link state comes as a PBIntKeyValue. Handlers read both the key and the value.
    /// </summary>
    public static void S2COneFormationState(PBIntKeyValue info)
    {
        if (instance.OneFormationState != null)
        {
            instance.OneFormationState(info);
        }
    }

    #region 联盟援助按钮

    /// <summary>
    /// 联盟援助军队集合 
    /// </summary>
    public event OnS2CGetSupportArmy GetSupportArmy;

    /// <summary>
    /// Payload-free; subscribers fetch the support army data on their own.
    /// </summary>
    public static void S2CGetSupportArmy()
    {
        if (instance.GetSupportArmy != null)
        {
            instance.GetSupportArmy();
        }
    }

    /// <summary>
    /// 联盟所有人自己的援军集合 
    /// </summary>
    public event OnS2CGetAllReinforcesArmy GetReinforcesArmy;

    /// <summary>
    /// The method name lacks the S2C prefix but raises GetReinforcesArmy in the same way.
    /// </summary>
    public static void GetAllReinforcesArmy()
    {
        if (instance.GetReinforcesArmy != null)
        {
            instance.GetReinforcesArmy();
        }
    }

    /// <summary>
    /// 同类 创建警报 转移到 战备阵型推送
    /// </summary>
    public event OnS2CGetAlertFormation GetAlertFormation;

    /// <summary>
    /// Each formation-move signal in this region carries no data. Handlers must reread the
    /// formations after it fires.
    /// </summary>
    public static void S2CGetAlertFormation()
    {
        if (instance.GetAlertFormation != null)
        {
            instance.GetAlertFormation();
        }
    }

    /// <summary>
    /// 同类 准备阵型中的战船全部 推至 战斗阵型的推送
    /// </summary>
    public event OnS2CGetGoAllOut GetGoAllOut;

    /// <summary>
    /// Signals the move of ships from the prepare formation to the battle formation, without any
    /// payload.
    /// </summary>
    public static void S2CGetGoAllOut()
    {
        if (instance.GetGoAllOut != null)
        {
            instance.GetGoAllOut();
        }
    }

    /// <summary>
    /// 同类 将其他阵型的军队合并至 自动防御阵型中的推送
    /// </summary>
    public event OnS2CGetAutoDefence GetAutoDefence;

    /// <summary>
    /// Signals that troops were merged into the auto-defence formation, with no payload.
    /// </summary>
    public static void S2CGetAutoDefence()
    {
        if (instance.GetAutoDefence != null)
        {
            instance.GetAutoDefence();
        }
    }


    /// <summary>
    /// 同类 警报阵型中的战船全部 推至 准备阵型的推送
    /// </summary>
    public event OnS2CGetPrepareFormation GetPrepareFormation;

    /// <summary>
    /// Signals that the alert formation was pushed to the prepare formation.
    /// </summary>
    public static void S2CGetPrepareFormation()
    {
        if (instance.GetPrepareFormation != null)
        {
            instance.GetPrepareFormation();
        }
    }
    #endregion

    #region 集合界面所有部队战船信息推送

    /// <summary>
    /// 推送一波阵营内军舰数据，作用于所有阵营
    /// </summary>
    public event OnS2CAllFormation AllFormation;

    /// <summary>
    /// 推送一波阵营内军舰数据，作用于所有阵营
    /// </summary>
    public static void S2CAllFormation(S2CRoleWarShipFormation info)
    {
        // The whole S2CRoleWarShipFormation is forwarded once, covering every formation in one
        // raise.
        if (instance.AllFormation != null)
        {
            instance.AllFormation(info);
        }
    }
    #endregion

    //哪个区域第一次进和平状态区域
    public event OnS2CIsFristPeaceTime IsFristPeaceTime;

    /// <summary>
    /// The area index int is forwarded unchanged to IsFristPeaceTime handlers.
    /// </summary>
    public static void S2CIsFristPeaceTime(int index)
    {
        if (instance.IsFristPeaceTime != null)
        {
            instance.IsFristPeaceTime(index);
        }
    }

    public event OnC2CGuide Guide;

    /// <summary>
    /// A client-side guide signal with no payload.
    /// </summary>
    public static void C2CGuide()
    {
        if (instance.Guide != null)
        {
            instance.Guide();
        }
    }

    public event OnS2CUpdataPowerAreaBuildings UpdataPowerAreaBuildings;

    /// <summary>
    /// Payload-free refresh for power area buildings.
    /// </summary>
    public static void S2CUpdataPowerAreaBuildings()
    {
        if (instance.UpdataPowerAreaBuildings != null)
        {
            instance.UpdataPowerAreaBuildings();
        }
    }

    public event OnS2CRefreshGetAHero RefreshGetAHero;

    /// <summary>
    /// Payload-free signal for the get-a-hero refresh.
    /// </summary>
    public static void S2CRefreshGetAHero()
    {
        if (instance.RefreshGetAHero != null)
        {
            instance.RefreshGetAHero();
        }
    }

    public event OnS2CGetAPowerAreaHero GetAPowerAreaHero;

    /// <summary>
    /// A single PBPeculiarMemberInfo is forwarded for the hero that was obtained.
    /// </summary>
    public static void S2CGetAPowerAreaHero(PBPeculiarMemberInfo info)
    {
        if (instance.GetAPowerAreaHero != null)
        {
            instance.GetAPowerAreaHero(info);
        }
    }

    /// <summary>
    /// Subscribers attach handlers of the OnS2CAppointAPowerAreaHero delegate type, which fixes the
    /// handler signature.
    /// </summary>
    public event OnS2CAppointAPowerAreaHero AppointAPowerAreaHero;
}
