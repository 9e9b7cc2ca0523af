/*
 * Relays server responses and a few local signals to listeners. Each static method looks up the
 * shared Game `instance`, checks whether its event has any subscribers and, if it does, raises the
 * event with the argument it was given, unchanged. A C# event can only be raised from inside the
 * class that declares it, so these static wrappers are how outside code, such as message handlers,
 * fires the events. Other code can only add or remove handlers. The only state involved is the
 * per-event handler list held on the single Game instance, so that instance must exist before any
 * wrapper is called. No wrapper stores, checks or transforms its payload, and none returns a
 * value.
 */
using net_pb;
using System.Collections.Generic;

public partial class Game : Singleton<Game>
{
    /// <summary>
    /// Each delegate type sits next to its event and its raising method. A handler must match the
    /// delegate's signature, here a single List&lt;PBPlayerInfo&gt; parameter, or it cannot be
    /// attached.
    /// </summary>
    public delegate void OnAllianceBlockPlayerResp(List<PBPlayerInfo> AllianceBlockPlayerList);
    public event OnAllianceBlockPlayerResp AllianceBlockPlayerResp;
    /// <summary>
    /// If `instance` is null at this point, the member access throws NullReferenceException. The
    /// check below only guards against an event that has no handlers.
    /// </summary>
    public static void S2CAllianceBlockPlayerResp(List<PBPlayerInfo> AllianceBlockPlayerList)
    {
        // An event with no subscribers is a null delegate, and invoking null throws, so this check
        // turns an unheard response into a no-op. If handlers A and then B were added, a call runs
        // A(list) and then B(list) synchronously, in the order they subscribed.
        if (instance.AllianceBlockPlayerResp != null)
            instance.AllianceBlockPlayerResp(AllianceBlockPlayerList);
    }

    /// <summary>
    /// Passes the list by reference, so every handler sees the same List&lt;PBAlliance&gt; object.
    /// If one handler adds or removes entries, the handlers after it receive the changed list.
    /// </summary>
    public static void S2CAllianceBlockListResp(List<PBAlliance> AllianceBlockList)
    {
        if (instance.AllianceBlockListResp != null)
            instance.AllianceBlockListResp(AllianceBlockList);
    }

    /// <summary>
    /// Has the same shape as the apply-list response below but is a separate delegate type. Two
    /// delegate types with identical signatures cannot be converted into each other, although one
    /// method can be attached to both events.
    /// </summary>
    public delegate void OnAllianceGetInvitedMyApplyResp(List<PBAlliance> AllianceInvitedList);
    public event OnAllianceGetInvitedMyApplyResp AllianceGetInvitedMyApplyResp;
    /// <summary>
    /// The list itself is not checked: a null or empty list goes straight to every handler, which
    /// must cope with both.
    /// </summary>
    public static void S2CAllianceGetInvitedMyApplyResp(List<PBAlliance> AllianceInvitedList)
    {
        if (instance.AllianceGetInvitedMyApplyResp != null)
            instance.AllianceGetInvitedMyApplyResp(AllianceInvitedList);
    }

    public delegate void OnAllianceGetMyApplyResp(List<PBAlliance> AllianceMyApplyList);

    /// <summary>
    /// If the same handler is added twice, it runs twice per response. Removing it once takes away
    /// only one of the two subscriptions.
    /// </summary>
    public event OnAllianceGetMyApplyResp AllianceGetMyApplyResp;
    public static void S2CAllianceGetMyApplyResp(List<PBAlliance> AllianceMyApplyList)
    {
        if (instance.AllianceGetMyApplyResp != null)
            instance.AllianceGetMyApplyResp(AllianceMyApplyList);
    }

    /// <summary>
    /// Carries no payload. Handlers learn only that the response arrived and must get any data they
    /// need from elsewhere.
    /// </summary>
    public delegate void OnS2CAllianceTech();
    public event OnS2CAllianceTech S2CAllianceTechEvent;
    /// <summary>
    /// The method name (S2CAllianceTechResp) differs from the event it raises
    /// (S2CAllianceTechEvent), so search by the event name when tracing who listens.
    /// </summary>
    public static void S2CAllianceTechResp()
    {
        if (instance.S2CAllianceTechEvent != null)
            instance.S2CAllianceTechEvent();
    }

    public delegate void OnS2CAllianceTechUpdate(PBAllianceScienceInfo info);
    public event OnS2CAllianceTechUpdate S2CAllianceTechUpdateEvent;
    /// <summary>
    /// If a handler throws, the exception propagates out of this call, and the handlers after it in
    /// the subscription list do not run.
    /// </summary>
    public static void S2CAllianceTechUpdate(PBAllianceScienceInfo info)
    {
        if (instance.S2CAllianceTechUpdateEvent != null)
            instance.S2CAllianceTechUpdateEvent(info);
    }

    public delegate void OnS2CAllianceSelfDonateUpdate(PBAllianceScienceDonate info);
    public event OnS2CAllianceSelfDonateUpdate S2CAllianceSelfDonateUpdateEvent;
    /// <summary>
    /// Raised with a PBAllianceScienceDonate. The all-members donate update below is a separate
    /// event with its own payload type, S2CAllianceScienceNoticDonate.
    /// </summary>
    public static void S2CAllianceSelfDonateUpdate(PBAllianceScienceDonate info)
    {
        if (instance.S2CAllianceSelfDonateUpdateEvent != null)
            instance.S2CAllianceSelfDonateUpdateEvent(info);
    }

    public delegate void OnS2CAllianceAllDonateUpdate(S2CAllianceScienceNoticDonate info);
    public event OnS2CAllianceAllDonateUpdate S2CAllianceAllDonateUpdateEvent;
    public static void S2CAllianceAllDonateUpdate(S2CAllianceScienceNoticDonate info)
    {
        if (instance.S2CAllianceAllDonateUpdateEvent != null)
            instance.S2CAllianceAllDonateUpdateEvent(info);
    }

    public delegate void OnS2CAllianceDonateRank();
    public event OnS2CAllianceDonateRank S2CAllianceDonateRankEvent;
    /// <summary>
    /// Takes no rank data, so a listener has to get any ranking it shows from another source.
    /// </summary>
    public static void S2CAllianceDonateRank()
    {
        if (instance.S2CAllianceDonateRankEvent != null)
            instance.S2CAllianceDonateRankEvent();
    }

    public delegate void OnEmbassySendAllSuccess();
    public event OnEmbassySendAllSuccess EmbassySendAllSuccess;
    public static void S2CEmbassySendAllSuccess()
    {
        if (instance.EmbassySendAllSuccess != null)
            instance.EmbassySendAllSuccess();
    }

    /// <summary>
    /// MarchId is an int, copied into each handler call, so a handler that reassigns its parameter
    /// does not affect the value the next handler receives.
    /// </summary>
    public delegate void OnEmbassySendOneSuccess(int MarchId);
    public event OnEmbassySendOneSuccess EmbassySendOneSuccess;
    public static void S2CEmbassySendOneSuccess(int MarchId)
    {
        if (instance.EmbassySendOneSuccess != null)
            instance.EmbassySendOneSuccess(MarchId);
    }

    public delegate void OnEmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo);
    public event OnEmbassyReinforcesSuccess EmbassyReinforcesSuccess;
    /// <summary>
    /// The same List&lt;PBMarchInfo&gt; instance is handed to every subscriber in turn.
    /// </summary>
    public static void S2CEmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        if (instance.EmbassyReinforcesSuccess != null)
            instance.EmbassyReinforcesSuccess(MarchInfo);
    }

    public delegate void OnAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo);
    public event OnAllianceHelpTimeNew AllianceHelpTimeNew;
    public static void S2CAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        if (instance.AllianceHelpTimeNew != null)
            instance.AllianceHelpTimeNew(helpInfo);
    }

    public delegate void OnAllianceApplySuccess(long allianceId);
    public event OnAllianceApplySuccess AllianceApplySuccess;
    /// <summary>
    /// With handlers A and B subscribed, S2CAllianceApplySuccess(42) calls A(42) and then B(42).
    /// With none subscribed, it returns without doing anything.
    /// </summary>
    public static void S2CAllianceApplySuccess(long allianceId)
    {
        if (instance.AllianceApplySuccess != null)
            instance.AllianceApplySuccess(allianceId);
    }


    public delegate void OnAllianceApplyListResp();
    public event OnAllianceApplyListResp AllianceApplyListResp;
    /// <summary>
    /// Has no arguments. Handlers must fetch the application list from elsewhere.
    /// </summary>
    public static void S2CAllianceApplyListResp()
    {
        if (instance.AllianceApplyListResp != null)
            instance.AllianceApplyListResp();
    }


    public delegate void OnAllianceApplyCountResp();
    public event OnAllianceApplyCountResp AllianceApplyCountRespEvent;
    /// <summary>
    /// Here the names of the method and the event do not match: S2CAllianceApplyResp raises
    /// AllianceApplyCountRespEvent, whose type is OnAllianceApplyCountResp.
    /// </summary>
    public static void S2CAllianceApplyResp()
    {
        if (instance.AllianceApplyCountRespEvent != null)
            instance.AllianceApplyCountRespEvent();
    }

    public delegate void OnAllianceSentListResp();
    public event OnAllianceSentListResp AllianceSentListResp;

    /// <summary>
    /// Raises AllianceSentListResp with no payload, after the same null check.
    /// </summary>
    public static void S2CAllianceSentListResp()
    {
        if (instance.AllianceSentListResp != null)
            instance.AllianceSentListResp();
    }

    public delegate void OnAllianceOptResp(S2CAllianceOperate ays);
    public event OnAllianceOptResp AllianceOptResp;

    /// <summary>
    /// Forwards the S2CAllianceOperate message object as received. Nothing here looks inside it.
    /// </summary>
    public static void S2CAllianceOptResp(S2CAllianceOperate ays)
    {
        if (instance.AllianceOptResp != null)
            instance.AllianceOptResp(ays);
    }

    public delegate void OnAllianceReinforceMax(S2CPlayerMaxReinforces ays);
    public event OnAllianceReinforceMax AllianceReinforceMax;
    /// <summary>
    /// Passes the S2CPlayerMaxReinforces message to each handler unchanged.
    /// </summary>
    public static void S2CAllianceReinforceMax(S2CPlayerMaxReinforces ays)
    {
        if (instance.AllianceReinforceMax != null)
            instance.AllianceReinforceMax(ays);
    }

    public delegate void OnS2CAirDecompose(S2CPlaneDecomPose info);
    public event OnS2CAirDecompose S2CAirDecomposeEve;
    /// <summary>
    /// S2CAirDecompose raises S2CAirDecomposeEve with an S2CPlaneDecomPose. The names are kept as
    /// they stand for searching.
    /// </summary>
    public static void S2CAirDecompose(S2CPlaneDecomPose info)
    {
        if (instance.S2CAirDecomposeEve != null)
            instance.S2CAirDecomposeEve(info);
    }

    public delegate void OnS2CEvolution();
    public event OnS2CEvolution S2CEvolutionEve;
    /// <summary>
    /// Raises S2CEvolutionEve with no data.
    /// </summary>
    public static void S2CEvolution()
    {
        if (instance.S2CEvolutionEve != null)
            instance.S2CEvolutionEve();
    }

    public delegate void OnAllianceChangeRank(List<S2CAllianceRankChange> changeRank);
    public event OnAllianceChangeRank AllianceChangeRank;
    /// <summary>
    /// The list of S2CAllianceRankChange entries is passed whole. Handlers see every entry in the
    /// order the list holds them.
    /// </summary>
    public static void S2CAllianceChangeRank(List<S2CAllianceRankChange> changeRank)
    {
        if (instance.AllianceChangeRank != null)
            instance.AllianceChangeRank(changeRank);
    }

    public delegate void OnS2CCVPCdRightNow();
    public event OnS2CCVPCdRightNow S2CCVPCdRightNowEvent;
    /// <summary>
    /// Raises S2CCVPCdRightNowEvent with no payload.
    /// </summary>
    public static void S2CCVPCdRightNow()
    {
        if (instance.S2CCVPCdRightNowEvent != null)
            instance.S2CCVPCdRightNowEvent();
    }

    public delegate void OnACommentAddResp(PBAllianceComment CommentAdd);
    public event OnACommentAddResp ACommentAddResp;
    /// <summary>
    /// ACommentAddResp and AlliancePostCommentSuccess both carry a PBAllianceComment but are
    /// separate events. A listener that cares about both must subscribe to each.
    /// </summary>
    public static void S2CACommentAddResp(PBAllianceComment CommentAdd)
    {
        if (instance.ACommentAddResp != null)
            instance.ACommentAddResp(CommentAdd);
    }

    public delegate void OnAllianceCommentResp(List<PBAllianceComment> Comment);
    public event OnAllianceCommentResp AllianceCommentResp;
    /// <summary>
    /// Delivers a list of comments, unlike ACommentAddResp above, which delivers a single one.
    /// </summary>
    public static void S2CAllianceCommentResp(List<PBAllianceComment> Comment)
    {
        if (instance.AllianceCommentResp != null)
            instance.AllianceCommentResp(Comment);
    }

    public delegate void OnAllianceEvent(List<PBAllianceEvent> events);
    /// <summary>
    /// Listeners attach to OnGetAllianceEvent; OnAllianceEvent is only its delegate type.
    /// </summary>
    public event OnAllianceEvent OnGetAllianceEvent;
    public static void S2CGetAllianceEvent(List<PBAllianceEvent> events)
    {
        if (instance.OnGetAllianceEvent != null)
            instance.OnGetAllianceEvent(events);
    }

    public delegate void OnAllianceEventNoread();
    public event OnAllianceEventNoread AllianceEventNoreadUpdate;
    /// <summary>
    /// Raises AllianceEventNoreadUpdate with no arguments.
    /// </summary>
    public static void S2CAllianceEventNoreadUpdate()
    {
        if (instance.AllianceEventNoreadUpdate != null)
            instance.AllianceEventNoreadUpdate();
    }
    public delegate void OnAllianceMemberOnLine(PBLong roleId);
    public event OnAllianceMemberOnLine OnAllianceMemberOnLineEvent;
    /// <summary>
    /// The online notice carries a PBLong, while the offline notice below carries a
    /// PBLongIntKeyValue. A view that tracks member presence needs handlers on both events.
    /// </summary>
    public static void S2CAllianceMemberOnlineEvent(PBLong roleId)
    {
        if (instance.OnAllianceMemberOnLineEvent != null)
            instance.OnAllianceMemberOnLineEvent(roleId);
    }

    public delegate void OnAllianceMemberOutLine(PBLongIntKeyValue roleTime);
    public event OnAllianceMemberOutLine OnAllianceMemberOutLineEvent;
    /// <summary>
    /// Forwards the PBLongIntKeyValue message as received, without reading either part of it.
    /// </summary>
    public static void S2CAllianceMemberOutlineEvent(PBLongIntKeyValue roleTime)
    {
        if (instance.OnAllianceMemberOutLineEvent != null)
            instance.OnAllianceMemberOutLineEvent(roleTime);
    }
    public delegate void OnAllianceTowerOptInfo(PBTowerStore info);
    public event OnAllianceTowerOptInfo AllianceTowerResOptEvent;
    /// <summary>
    /// This is one of three related tower-resource events: this one carries a PBTowerStore, the
    /// next carries nothing, and the third carries an int march id. Each is raised independently.
    /// </summary>
    public static void S2CAllianceTowerResOptInfo(PBTowerStore info)
    {
        if (instance.AllianceTowerResOptEvent != null)
            instance.AllianceTowerResOptEvent(info);
    }
    public delegate void OnAllianceTowerOptInfoUpdate();
    public event OnAllianceTowerOptInfoUpdate AllianceTowerResOptUpdateEvent;
    /// <summary>
    /// The method name is spelled S2CAllianceTowerResOptInfUpdate (Inf, not Info), while its event
    /// is AllianceTowerResOptUpdateEvent.
    /// </summary>
    public static void S2CAllianceTowerResOptInfUpdate()
    {
        if (instance.AllianceTowerResOptUpdateEvent != null)
            instance.AllianceTowerResOptUpdateEvent();
    }
    public delegate void OnAllianceTowerOptInfoRemove(int marchId);
    public event OnAllianceTowerOptInfoRemove AllianceTowerResOptRemoveEvent;
    /// <summary>
    /// marchId is passed by value, and nothing here checks whether the id is known.
    /// </summary>
    public static void S2CAllianceTowerResOptInfoRemove(int marchId)
    {
        if (instance.AllianceTowerResOptRemoveEvent != null)
            instance.AllianceTowerResOptRemoveEvent(marchId);
    }
    public delegate void OnAllianceTowerResHelp(List<PBIntLongKeyValue> helps);
    public event OnAllianceTowerResHelp AllianceTowerResHelpEvent;
    /// <summary>
    /// Hands the List&lt;PBIntLongKeyValue&gt; to handlers by reference, with no null or empty
    /// check.
    /// </summary>
    public static void S2CAllianceTowerResHelp(List<PBIntLongKeyValue> helps)
    {
        if (instance.AllianceTowerResHelpEvent != null)
            instance.AllianceTowerResHelpEvent(helps);
    }
    public delegate void OnAllianceChangeColor();
    public event OnAllianceChangeColor AllianceChangeColor;
    /// <summary>
    /// Raising AllianceChangeColor does not raise AllianceChangeDesc or any other change event;
    /// each has its own subscribers.
    /// </summary>
    public static void S2CAllianceChangeColor()
    {
        if (instance.AllianceChangeColor != null)
            instance.AllianceChangeColor();
    }
    public delegate void OnAllianceChangeDesc();
    public event OnAllianceChangeDesc AllianceChangeDesc;
    public static void S2CAllianceChangeDesc()
    {
        if (instance.AllianceChangeDesc != null)
            instance.AllianceChangeDesc();
    }
    public delegate void OnAlliancePostCommentSuccess(PBAllianceComment ays);
    public event OnAlliancePostCommentSuccess AlliancePostCommentSuccess;
    /// <summary>
    /// Forwards the posted PBAllianceComment unchanged to every subscriber.
    /// </summary>
    public static void S2CAlliancePostCommentSuccess(PBAllianceComment ays)
    {
        if (instance.AlliancePostCommentSuccess != null)
            instance.AlliancePostCommentSuccess(ays);
    }
    public delegate void OnAddTrackingPositonDel(S2CTrackLocal ays);
    public event OnAddTrackingPositonDel OnAddTrackingPositonEvt;
    /// <summary>
    /// The method name and event name keep the spelling "Positon" as declared.
    /// </summary>
    public static void S2CAddTrackingPositon(S2CTrackLocal ays)
    {
        if (instance.OnAddTrackingPositonEvt != null)
            instance.OnAddTrackingPositonEvt(ays);
    }

    public delegate void OnGetPlayerInfo();
    public event OnGetPlayerInfo GetPlayerInfo;
    /// <summary>
    /// Raises GetPlayerInfo with no payload.
    /// </summary>
    public static void S2CGetPlayerInfo()
    {
        if (instance.GetPlayerInfo != null)
            instance.GetPlayerInfo();
    }

    public delegate void OnOtherAllianceMemberInfo(S2CAllianceMemberList ays);
    public event OnOtherAllianceMemberInfo OtherAllianceMemberInfo;
    /// <summary>
    /// The S2CAllianceMemberList message goes to handlers of OtherAllianceMemberInfo as received.
    /// </summary>
    public static void S2COtherAllianceMemberInfo(S2CAllianceMemberList ays)
    {
        if (instance.OtherAllianceMemberInfo != null)
            instance.OtherAllianceMemberInfo(ays);
    }

    public delegate void OnOtherAllianceInfo(PBAlliance ays);
    public event OnOtherAllianceInfo OtherAllianceInfo;
    /// <summary>
    /// Forwards a single PBAlliance. The argument is not checked for null.
    /// </summary>
    public static void S2COtherAllianceInfo(PBAlliance ays)
    {
        if (instance.OtherAllianceInfo != null)
            instance.OtherAllianceInfo(ays);
    }

    public delegate void OnOtherRoleHeroInfo(S2CHeroInfo ays);
    public event OnOtherRoleHeroInfo OtherRoleHeroInfo;


    /// <summary>
    /// Raises OtherRoleHeroInfo with the S2CHeroInfo message.
    /// </summary>
    public static void S2COtherRoleHeroInfo(S2CHeroInfo ays)
    {
        if (instance.OtherRoleHeroInfo != null)
            instance.OtherRoleHeroInfo(ays);
    }
    public delegate void OnSetTitleSuccess(int titleId);
    public event OnSetTitleSuccess SetTitleSuccess;
    /// <summary>
    /// titleId is a plain int, handed to each handler in subscription order.
    /// </summary>
    public static void S2CSetTitleSuccess(int titleId)
    {
        if (instance.SetTitleSuccess != null)
            instance.SetTitleSuccess(titleId);
    }

    public delegate void OnGetTitleInfo(S2CTitles titleInfo);
    public event OnGetTitleInfo GetTitleInfo;
    /// <summary>
    /// Passes the S2CTitles message unchanged.
    /// </summary>
    public static void S2CGetTitleInfo(S2CTitles titleInfo)
    {
        if (instance.GetTitleInfo != null)
            instance.GetTitleInfo(titleInfo);
    }

    public delegate void OnMiracleTitleList();
    public event OnMiracleTitleList OnMiracleTitleListEvt;
    /// <summary>
    /// S2CMiracleNameList raises OnMiracleTitleListEvt. The method says "Name" but the event says
    /// "Title".
    /// </summary>
    public static void S2CMiracleNameList()
    {
        if (instance.OnMiracleTitleListEvt != null)
            instance.OnMiracleTitleListEvt();
    }

    public delegate void OnMinmiracleCloseMark(int wonderId);
    public event OnMinmiracleCloseMark MinmiracleCloseMarkEvent;
    /// <summary>
    /// Has no S2C prefix, unlike most methods here, but raises MinmiracleCloseMarkEvent the same
    /// way, with the int wonderId.
    /// </summary>
    public static void MinmiracleCloseMark(int wonderId)
    {
        if (instance.MinmiracleCloseMarkEvent != null)
            instance.MinmiracleCloseMarkEvent(wonderId);
    }

    public delegate void OnOccupyRecordList();
    public event OnOccupyRecordList OccupyRecordListEvent;

    /// <summary>
    /// Raises OccupyRecordListEvent with no arguments.
    /// </summary>
    public static void OccupyRecordList()
    {
        if (instance.OccupyRecordListEvent != null)
            instance.OccupyRecordListEvent();
    }


    public delegate void OnOtherRoleDateInfo(S2COtherAttbrInfo otherInfo);
    public event OnOtherRoleDateInfo OtherRoleDateInfo;
    /// <summary>
    /// Passes S2COtherAttbrInfo through to OtherRoleDateInfo handlers.
    /// </summary>
    public static void S2COtherRoleDateInfo(S2COtherAttbrInfo otherInfo)
    {
        if (instance.OtherRoleDateInfo != null)
            instance.OtherRoleDateInfo(otherInfo);
    }

    public delegate void OnReloadWatchTowerDel();
    public event OnReloadWatchTowerDel OnReloadWatchTowerEvt;
    /// <summary>
    /// Raises OnReloadWatchTowerEvt with no payload. It is separate from the per-entry update and
    /// remove events below.
    /// </summary>
    public static void S2COnReloadWatchTower()
    {
        if (instance.OnReloadWatchTowerEvt != null)
            instance.OnReloadWatchTowerEvt();
    }

    public delegate void OnUpdateWatchTowerInfoListDel(S2CWatchInfo watch);
    public event OnUpdateWatchTowerInfoListDel OnUpdateWatchTowerInfoListEvt;
    /// <summary>
    /// The update and remove events both carry an S2CWatchInfo. Which event fires, not the payload
    /// type, tells the listener what happened.
    /// </summary>
    public static void S2CUpdateWatchTowerInfoList(S2CWatchInfo watch)
    {
        if (instance.OnUpdateWatchTowerInfoListEvt != null)
            instance.OnUpdateWatchTowerInfoListEvt(watch);
    }

    public delegate void OnWathTowerInfoTrigger();
    public event OnWathTowerInfoTrigger OnWathTowerInfoTriggerEvt;
    /// <summary>
    /// OnWathTowerInfoTriggerSt raises OnWathTowerInfoTriggerEvt. The spelling "Wath" is kept as
    /// declared.
    /// </summary>
    public static void OnWathTowerInfoTriggerSt()
    {
        if (instance.OnWathTowerInfoTriggerEvt != null)
            instance.OnWathTowerInfoTriggerEvt();
    }

    public delegate void OnWatchTowerInfoRmDel(S2CWatchInfo watch);
    public event OnWatchTowerInfoRmDel OnWatchTowerInfoRmEvt;
    /// <summary>
    /// OnDoWatchTowerInfoRm raises OnWatchTowerInfoRmEvt with the watch entry it was given.
    /// </summary>
    public static void OnDoWatchTowerInfoRm(S2CWatchInfo watch)
    {
        if (instance.OnWatchTowerInfoRmEvt != null)
            instance.OnWatchTowerInfoRmEvt(watch);
    }

    public delegate void OnAllianceTowerMarch(PBInt info);
    public event OnAllianceTowerMarch onAllianceTowerMarchEvt;
    /// <summary>
    /// C# is case-sensitive, so this static method OnAllianceTowerMarchEvt and the event
    /// onAllianceTowerMarchEvt are two distinct members.
    /// </summary>
    public static void OnAllianceTowerMarchEvt(PBInt info)
    {
        if (instance.onAllianceTowerMarchEvt != null)
            instance.onAllianceTowerMarchEvt(info);
    }



    public delegate void OnGotPayChestDel(S2CGotPayChest say);
    public event OnGotPayChestDel PayChestInfo;
    /// <summary>
    /// OnGotPayChest raises PayChestInfo with the S2CGotPayChest message.
    /// </summary>
    public static void OnGotPayChest(S2CGotPayChest say)
    {
        if (instance.PayChestInfo != null)
            instance.PayChestInfo(say);
    }

    public delegate void nS2CZeroGoldInfo();
    public event nS2CZeroGoldInfo S2CZeroGoldInfoEve;
    /// <summary>
    /// Raises S2CZeroGoldInfoEve. The delegate type's lowercase name, nS2CZeroGoldInfo, is kept as
    /// declared.
    /// </summary>
    public static void S2CZeroGoldInfo()
    {
        if (instance.S2CZeroGoldInfoEve != null)
            instance.S2CZeroGoldInfoEve();
    }
    #region 许愿

    public delegate void OnWishRespDelagate(S2CNewWishInfo info);

    public event OnWishRespDelagate WishingResp;

    /// <summary>
    /// WishingResp and WishBoxResp both take S2CNewWishInfo. One method can subscribe to both
    /// events, but calling one wrapper never raises the other event.
    /// </summary>
    public static void S2CWishingResp(S2CNewWishInfo info)
    {
        if (instance.WishingResp != null)
            instance.WishingResp(info);
    }

    public delegate void OnWishRespNewDelagate(S2CNewWishInfoNew info);

    public event OnWishRespNewDelagate WishingRespNew;

    /// <summary>
    /// Carries S2CNewWishInfoNew, a different type from S2CNewWishInfo, so its handlers need a
    /// matching parameter type.
    /// </summary>
    public static void S2CWishingRespNew(S2CNewWishInfoNew info)
    {
        if (instance.WishingRespNew != null)
            instance.WishingRespNew(info);
    }

    public delegate void OnWishBoxRespDelagate(S2CNewWishInfo info);

    public event OnWishBoxRespDelagate WishBoxResp;

    /// <summary>
    /// Raises WishBoxResp with the message exactly as passed in.
    /// </summary>
    public static void S2CWishBoxResp(S2CNewWishInfo info)
    {
        if (instance.WishBoxResp != null)
            instance.WishBoxResp(info);
    }


    public delegate void OnWishBoxInfoItemNewDelagate(S2CItemInfos info);

    public event OnWishBoxInfoItemNewDelagate WishBoxInfoItemNew;

    /// <summary>
    /// Forwards the S2CItemInfos message to WishBoxInfoItemNew handlers.
    /// </summary>
    public static void S2CWishBoxInfoItemNew(S2CItemInfos info)
    {
        if (instance.WishBoxInfoItemNew != null)
            instance.WishBoxInfoItemNew(info);
    }

   

    #endregion


    #region 竞猜
    public delegate void OnLotteryInfoDelagate();

    public event OnLotteryInfoDelagate LotteryInfoResp;

    /// <summary>
    /// Raises LotteryInfoResp with no payload.
    /// </summary>
    public static void S2CLotteryInfo()
    {
        if (instance.LotteryInfoResp != null)
            instance.LotteryInfoResp();
    }

    public delegate void OnLotteryBoxInfoDelagate();

    public event OnLotteryBoxInfoDelagate LotteryBoxInfoResp;

    /// <summary>
    /// Raises LotteryBoxInfoResp. This is a separate event from the info response above.
    /// </summary>
    public static void S2CLotteryBoxInfo()
    {
        if (instance.LotteryBoxInfoResp != null)
            instance.LotteryBoxInfoResp();
    }
    #endregion

    #region 登录奖励
    public delegate void OnLoginRewardDelagate();

    public event OnLoginRewardDelagate LoginRewardResp;

    /// <summary>
    /// Raises LoginRewardResp with no data. GetLoginRewardResp below is the event that carries a
    /// PBReward.
    /// </summary>
    public static void S2CLoginReward()
    {
        if (instance.LoginRewardResp != null)
            instance.LoginRewardResp();
    }

    public delegate void OnGetLoginRewardRespDelagate(PBReward info);

    public event OnGetLoginRewardRespDelagate GetLoginRewardResp;

    /// <summary>
    /// Passes the PBReward to each handler unchanged.
    /// </summary>
    public static void S2CGetLoginRewardResp(PBReward info)
    {
        if (instance.GetLoginRewardResp != null)
            instance.GetLoginRewardResp(info);
    }

    #endregion
    #region 公会战
    public delegate void OnAllianceWarCountUpdate();
    public event OnAllianceWarCountUpdate AllianceWarCountUpdate;

    /// <summary>
    /// AllianceWarCountUpdate and AllianceWarCountUpdate2 are independent events. Raising one does
    /// not notify subscribers of the other.
    /// </summary>
    public static void S2CAllianceWarCountUpdate()
    {
        if (instance.AllianceWarCountUpdate != null)
            instance.AllianceWarCountUpdate();
    }
    public delegate void OnAllianceWarCountUpdate2();
    public event OnAllianceWarCountUpdate2 AllianceWarCountUpdate2;
    /// <summary>
    /// Raises AllianceWarCountUpdate2 with no payload.
    /// </summary>
    public static void S2CAllianceWarCountUpdate2()
    {
        if (instance.AllianceWarCountUpdate2 != null)
            instance.AllianceWarCountUpdate2();
    }
    public delegate void OnAllianceApplianceCountUpdate();
    public event OnAllianceApplianceCountUpdate AllianceApplianceCountUpdate;

    /// <summary>
    /// Raises AllianceApplianceCountUpdate with no arguments.
    /// </summary>
    public static void S2CAllianceApplianceCountUpdate()
    {
        if (instance.AllianceApplianceCountUpdate != null)
            instance.AllianceApplianceCountUpdate();
    }

    public delegate void OnAllianceStatInfo();
    public event OnAllianceStatInfo AllianceStatInfo;

    /// <summary>
    /// Raises AllianceStatInfo with no payload.
    /// </summary>
    public static void S2CAllianceStatInfo()
    {
        if (instance.AllianceStatInfo != null)
            instance.AllianceStatInfo();
    }
    #endregion

    /// <summary>
    /// 打开评论界面
    /// </summary>
    public delegate void OnOpenAllianceComments();
    public event OnOpenAllianceComments OpenAllianceComments;
    /// <summary>
    /// Named Local rather than S2C. It raises OpenAllianceComments in the same way as the server
    /// wrappers.
    /// </summary>
    public static void LocalOpenAllianceComments()
    {
        if (instance.OpenAllianceComments != null)
            instance.OpenAllianceComments();
    }

    #region 联盟内容

    public delegate void OnAllianceLeave();
    public event OnAllianceLeave AllianceLeave;
    /// <summary>
    /// Leaving and dismissing are separate events: a listener that reacts to both must subscribe to
    /// AllianceLeave and AllianceDisMiss separately.
    /// </summary>
    public static void S2CAllianceLeave()
    {
        if (instance.AllianceLeave != null)
            instance.AllianceLeave();
    }

    public delegate void OnAllianceDisMiss();
    public event OnAllianceDisMiss AllianceDisMiss;
    /// <summary>
    /// Raises AllianceDisMiss with no payload.
    /// </summary>
    public static void S2CAllianceDisMiss()
    {
        if (instance.AllianceDisMiss != null)
            instance.AllianceDisMiss();
    }


    public delegate void OnAllianceMessageClear();
    public event OnAllianceMessageClear AllianceMessageClear;
    /// <summary>
    /// Raises AllianceMessageClear with no data.
    /// </summary>
    public static void S2CAllianceMessageClear()
    {
        if (instance.AllianceMessageClear != null)
            instance.AllianceMessageClear();
    }

    
    public delegate void OnAllianceChangeLeaderSuccess();
    public event OnAllianceChangeLeaderSuccess AllianceChangeLeaderSuccess;
    /// <summary>
    /// Raises AllianceChangeLeaderSuccess with no payload.
    /// </summary>
    public static void S2CAllianceChangeLeaderSuccess()
    {
        if (instance.AllianceChangeLeaderSuccess != null)
            instance.AllianceChangeLeaderSuccess();
    }

    public delegate void OnAllianceChangeRecruitSuccess();
    public event OnAllianceChangeRecruitSuccess AllianceChangeRecruitSuccess;
    /// <summary>
    /// Raises AllianceChangeRecruitSuccess with no arguments.
    /// </summary>
    public static void S2CAllianceChangeRecruitSuccess()
    {
        if (instance.AllianceChangeRecruitSuccess != null)
            instance.AllianceChangeRecruitSuccess();
    }

    public delegate void OnAllianceChangeMember();
    public event OnAllianceChangeMember AllianceChangeMember;
    /// <summary>
    /// Raises AllianceChangeMember. Handlers learn nothing about which member changed from this
    /// call.
    /// </summary>
    public static void S2CAllianceChangeMember()
    {
        if (instance.AllianceChangeMember != null)
            instance.AllianceChangeMember();
    }

    public delegate void OnAllianceChangeNameSuccess();
    public event OnAllianceChangeNameSuccess AllianceChangeNameSuccess;
    /// <summary>
    /// Raises AllianceChangeNameSuccess. The new name is not passed along.
    /// </summary>
    public static void S2CAllianceChangeNameSuccess()
    {
        if (instance.AllianceChangeNameSuccess != null)
            instance.AllianceChangeNameSuccess();
    }

    public delegate void OnChangAllianceLanguage(string newLanguageName);

    public event OnChangAllianceLanguage OnChangAllianceLanguageEvent;

    /// <summary>
    /// newLanguageName is passed through as given. A null or empty string reaches every handler
    /// unchanged.
    /// </summary>
    public static void ChangAllianceLanguage(string newLanguageName)
    {
        if (instance.OnChangAllianceLanguageEvent != null)
            instance.OnChangAllianceLanguageEvent(newLanguageName);
    }

    public delegate void OnAllianceChangeSymbolSuccess();
    public event OnAllianceChangeSymbolSuccess AllianceChangeSymbolSuccess;
    /// <summary>
    /// Raises AllianceChangeSymbolSuccess with no payload.
    /// </summary>
    public static void S2CAllianceChangeSymbolSuccess()
    {
        if (instance.AllianceChangeSymbolSuccess != null)
            instance.AllianceChangeSymbolSuccess();
    }
    #endregion
    //联盟商城
    public delegate void OnS2CAllianceStoreItemBuy(int itemID);
    public event OnS2CAllianceStoreItemBuy AllianceStoreItemBuy;
    /// <summary>
    /// itemID is an int, copied into each handler call.
    /// </summary>
    public static void S2CAllianceStoreItemBuy(int itemID)
    {
        if (instance.AllianceStoreItemBuy != null)
            instance.AllianceStoreItemBuy(itemID);
    }

    //联盟boss
    public delegate void OnS2CAllianceBossChange(int value);
    public event OnS2CAllianceBossChange AllianceBossChange;
    /// <summary>
    /// value is forwarded untouched. This code gives it no meaning.
    /// </summary>
    public static void S2CAllianceBossChange(int value)
    {
        if (instance.AllianceBossChange != null)
            instance.AllianceBossChange(value);
    }
    public delegate void OnS2CAllianceBossInfos();
    public event OnS2CAllianceBossInfos AllianceBossInfos;
    /// <summary>
    /// AllianceBossInfos and AllianceBossInfo are separate events that differ only by the plural in
    /// their names, so take care to subscribe to the intended one.
    /// </summary>
    public static void S2CAllianceBossInfos()
    {
        if (instance.AllianceBossInfos != null)
            instance.AllianceBossInfos();
    }
    public delegate void OnS2CAllianceBossInfo();
    public event OnS2CAllianceBossInfo AllianceBossInfo;
    public static void S2CAllianceBossInfo()
    {
        if (instance.AllianceBossInfo != null)
            instance.AllianceBossInfo();
    }

    public delegate void OnS2CAllianceBossHurtRank();
    public event OnS2CAllianceBossHurtRank AllianceBossHurtRank;
    /// <summary>
    /// Raises AllianceBossHurtRank with no rank data.
    /// </summary>
    public static void S2CAllianceBossHurtRank()
    {
        if (instance.AllianceBossHurtRank != null)
            instance.AllianceBossHurtRank();
    }

    public delegate void OnS2CAllianceBossKillTimeRank(S2CAllianceBossKillTimeRank data);
    public event OnS2CAllianceBossKillTimeRank AllianceBossKillTimeRank;
    /// <summary>
    /// The delegate's parameter type and the static method share the name
    /// S2CAllianceBossKillTimeRank. The parameter refers to the message type.
    /// </summary>
    public static void S2CAllianceBossKillTimeRank(S2CAllianceBossKillTimeRank data)
    {
        if (instance.AllianceBossKillTimeRank != null)
            instance.AllianceBossKillTimeRank(data);
    }

    public delegate void OnS2CThirtyDayReward(S2CThirtyDayReward data);
    public event OnS2CThirtyDayReward ThirtyDayReward;
    /// <summary>
    /// Here too the message type and the method share the name S2CThirtyDayReward, and the payload
    /// is passed on unchanged.
    /// </summary>
    public static void S2CThirtyDayReward(S2CThirtyDayReward data)
    {
        if(instance.ThirtyDayReward != null)
            instance.ThirtyDayReward(data);
    }

    public delegate void OnS2CThirtyDayRewardInto();
    public event OnS2CThirtyDayRewardInto ThirtyDayRewardInto;
    /// <summary>
    /// Raises ThirtyDayRewardInto with no arguments.
    /// </summary>
    public static void S2CThirtyDayRewardInto()
    {
        if(instance.ThirtyDayRewardInto != null)
            instance.ThirtyDayRewardInto();
    }

    public delegate void OnS2CMarkStateInit();
    public event OnS2CMarkStateInit S2CMarkStateInitEvent;
    /// <summary>
    /// S2CMarkStateInit carries nothing, while S2CMarkState below carries a pair of ints. They are
    /// separate events.
    /// </summary>
    public static void S2CMarkStateInit()
    {
        if (instance.S2CMarkStateInitEvent != null)
            instance.S2CMarkStateInitEvent();
    }

    public delegate void OnS2CMarkState(int typeId, int valueId);

    public event OnS2CMarkState S2CMarkStateEvent;

    /// <summary>
    /// Arguments keep their order: S2CMarkState(3, 7) calls each handler with typeId 3 and valueId
    /// 7.
    /// </summary>
    public static void S2CMarkState(int typeId, int valueId)
    {
        if (instance.S2CMarkStateEvent != null)
            instance.S2CMarkStateEvent(typeId, valueId);
    }
    public delegate void OnS2CGetMemebersLater();
    public event OnS2CGetMemebersLater S2CGetMemebersLaterEvent;

    /// <summary>
    /// S2CGetMemebersLater is the first of four payload-free "Later" signals (members, helps, tower
    /// resources, gifts). Each has its own event.
    /// </summary>
    public static void S2CGetMemebersLater()
    {
        if (instance.S2CGetMemebersLaterEvent != null)
            instance.S2CGetMemebersLaterEvent();
    }

    public delegate void OnS2CGetHelpsLater();
    public event OnS2CGetHelpsLater S2CGetHelpsLaterEvent;

    /// <summary>
    /// Raises S2CGetHelpsLaterEvent with no payload.
    /// </summary>
    public static void S2CGetHelpsLater()
    {
        if (instance.S2CGetHelpsLaterEvent != null)
            instance.S2CGetHelpsLaterEvent();
    }

    public delegate void OnS2CGetTowerResLater();
    public event OnS2CGetTowerResLater S2CGetTowerResLaterEvent;

    /// <summary>
    /// Raises S2CGetTowerResLaterEvent with no arguments.
    /// </summary>
    public static void S2CGetTowerResLater()
    {
        if (instance.S2CGetTowerResLaterEvent != null)
            instance.S2CGetTowerResLaterEvent();
    }

    public delegate void OnS2CGetGiftsLater();
    public event OnS2CGetGiftsLater S2CGetGiftsLaterEvent;

    /// <summary>
    /// Raises S2CGetGiftsLaterEvent with no data.
    /// </summary>
    public static void S2CGetGiftsLater()
    {
        if (instance.S2CGetGiftsLaterEvent != null)
            instance.S2CGetGiftsLaterEvent();
    }


    public delegate void OnS2CPlayerMarchInit();
    public event OnS2CPlayerMarchInit S2CPlayerMarchInitEvt;

    /// <summary>
    /// The init event carries nothing, while the change event below carries a single PBMarchInfo.
    /// Listeners needing both must subscribe twice.
    /// </summary>
    public static void S2CPlayerMarchInit()
    {
        if (instance.S2CPlayerMarchInitEvt != null)
            instance.S2CPlayerMarchInitEvt();
    }

    public delegate void OnS2CPlayerMarchChange(PBMarchInfo info);

    public event OnS2CPlayerMarchChange S2CPlayerMarchChangeEvt;

    /// <summary>
    /// Forwards one PBMarchInfo per call to every subscriber.
    /// </summary>
    public static void S2CPlayerMarchChange(PBMarchInfo info)
    {
        if (instance.S2CPlayerMarchChangeEvt != null)
            instance.S2CPlayerMarchChangeEvt(info);
    }

    public delegate void OnS2CTowerChange(S2CTower info);

    public event OnS2CTowerChange S2CTowerChangeEvt;

    /// <summary>
    /// Passes the S2CTower message through unchanged.
    /// </summary>
    public static void S2CTowerChange(S2CTower info)
    {
        if (instance.S2CTowerChangeEvt != null)
            instance.S2CTowerChangeEvt(info);
    }

    public delegate void OnS2CLandResChange(PBRss info);

    public event OnS2CLandResChange S2CLandResChangeEvt;

    /// <summary>
    /// Forwards the PBRss message to S2CLandResChangeEvt handlers.
    /// </summary>
    public static void S2CLandResChange(PBRss info)
    {
        if (instance.S2CLandResChangeEvt != null)
            instance.S2CLandResChangeEvt(info);
    }

    public delegate void OnS2CCityWarBegin();

    public event OnS2CCityWarBegin S2CCityWarBeginEvt;

    /// <summary>
    /// S2CCityWarBegin carries no data, while S2CCityWarOver below carries an int result. They are
    /// separate events.
    /// </summary>
    public static void S2CCityWarBegin()
    {
        if (instance.S2CCityWarBeginEvt != null)
            instance.S2CCityWarBeginEvt();
    }

    public delegate void OnS2CCityWarOver(int result);

    public event OnS2CCityWarOver S2CCityWarOverEvt;

    /// <summary>
    /// result is relayed as given. This method does not interpret its value.
    /// </summary>
    public static void S2CCityWarOver(int result)
    {
        if (instance.S2CCityWarOverEvt != null)
            instance.S2CCityWarOverEvt(result);
    }

    public delegate void OnS2CRefreshMaxRallyCountDel(int count);

    public event OnS2CRefreshMaxRallyCountDel S2CRefreshMaxRallyCountEvt;

    /// <summary>
    /// count is passed through unchanged, with no range check.
    /// </summary>
    public static void S2CRefreshMaxRallyCount(int count)
    {
        if (instance.S2CRefreshMaxRallyCountEvt != null)
            instance.S2CRefreshMaxRallyCountEvt(count);
    }

    public delegate void OnS2CShowWonderInfoDel(S2CWonderInfo info);
    public event OnS2CShowWonderInfoDel OnS2CShowWonderInfoEvt;

    /// <summary>
    /// Forwards the S2CWonderInfo message unchanged to OnS2CShowWonderInfoEvt handlers, in
    /// subscription order.
    /// </summary>
    public static void S2CShowWonderInfo(S2CWonderInfo info)
    {
        if (instance.OnS2CShowWonderInfoEvt != null)
            instance.OnS2CShowWonderInfoEvt(info);
    }
}
