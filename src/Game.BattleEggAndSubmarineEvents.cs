/*
 * Relays incoming messages and client notifications to subscribers through events on the Game
 * singleton. Each static relay method reads its event from Singleton<Game>.instance. If nothing is
 * subscribed the call does nothing and the payload is dropped; otherwise every handler gets the
 * same object. Handlers therefore have to be attached to the instance before a relay runs, or that
 * message is never seen. The class also holds a few shared static values and exposes the socket
 * manager's state, disconnect and event-processing switch.
 */
using System;
using UnityEngine;
using net_pb;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 接收服务器的消息。。。。
/// 当接收到消息后。。。就向界面（view）发出消息。。。。
/// </summary>
public partial class Game : Singleton<Game> {

	/// <summary>
	/// This is a public static field and not readonly, so any code can change it at runtime, and
	/// every later reader sees the new value.
	/// </summary>
	public static int MAX_PASSPORT_COUNT = 5;
	/// <summary>
	/// Both volume values are shared statics that start at 1.0f. Nothing in this class bounds or
	/// checks what is written to them.
	/// </summary>
	public static float KeyMusicVolumeControlflt = 1.0f;
	public static float BgMusicVolumeControlflt =1.0f;

    /// <summary>
    /// The backing fields start as string.Empty rather than null, so readers can use them without a
    /// null check until someone assigns null through the public setter.
    /// </summary>
    private static string _MarkingMessage = string.Empty;//记录操作的码
    /// <summary>
    /// This is a pass-through property with no validation, and the other three string properties
    /// below follow the same pattern.
    /// </summary>
    public static string MarkingMessage { get { return _MarkingMessage; } set { _MarkingMessage = value; } }
    private static string _channel = string.Empty;//记录渠道码
    public static string Channel { get { return _channel; } set { _channel = value; } }

    private static string _Fpid = string.Empty;//记录平台ID
    public static string Fpid { get { return _Fpid; } set { _Fpid = value; } }
    private static string _MarkingMsgCode = string.Empty;//记录发送记录的操作码
    public static string MarkingMsgCode { get { return _MarkingMsgCode; } set { _MarkingMsgCode = value; } }

    /// <summary>
    /// Returns the singleton's socket manager as-is. The field can be null (SocketState checks for
    /// that), so callers of this getter must check too.
    /// </summary>
    public static SocketNetWorkMgr_bw ClientNetWork
    {
        get { return Singleton<Game>.Instance._SocketNetWorkMgr; }
    }
    /// <summary>
    /// Hands the error text to the socket manager, which does the actual disconnect. This wrapper
    /// adds no handling of its own.
    /// </summary>
    public void DisConnectSocket(string error)
    {
        _SocketNetWorkMgr.DisConnectSocket(error);
    }
    /// <summary>
    /// The flag goes unchanged to the socket manager, which decides what switching event processing
    /// on or off means.
    /// </summary>
    public void SetEventProcessState(bool state)
    {
        _SocketNetWorkMgr.SetEventProcessState(state);
    }
    /// <summary>
    /// Returns 1 when no socket manager exists. A caller that reads 1 therefore cannot tell "no
    /// manager" apart from a manager that itself reports 1.
    /// </summary>
    public int SocketState
    {
        get 
        {
            if (_SocketNetWorkMgr != null) return _SocketNetWorkMgr.SocketState;
            else return 1;
        }
    }

	#region BookMark MyRegion
	/// <summary>
	/// These are delegate shapes only. Add and edit pass a full bookmark record, delete passes just
	/// the id, and the list form passes every bookmark at once.
	/// </summary>
	public delegate void BookMarkAddDelegate(S2CBookMarkInfo info);

	public delegate void BookMarkEditDelegate(S2CBookMarkInfo info);

	public delegate void BookMarkDeleteDelegate(System.Int32 id);

	public delegate void BookMarkInfoDelegate(List<S2CBookMarkInfo> bookMarkInfoList);
	#endregion
	#region S2C  ActivityDetailRankAvatar MyRegion
	public delegate void OnS2CActivityDetailRankAvatar(S2CRoleAvatars ays);
	#endregion

	#region EgeExchange MyRegion
	#region S2CBattleCanSignupAlliances MyRegion
	/// <summary>
	/// This is the relay pattern used throughout. It null-checks the singleton's event and then
	/// invokes it, so with no subscribers the alliances payload is discarded.
	/// </summary>
	static public void S2CBattleCanSignupAlliances(S2CBattleAlliances ays)
	{
		if (Singleton<Game>.instance.S2CBattleCanSignupAlliancesEvent != null) {
			Singleton<Game>.instance.S2CBattleCanSignupAlliancesEvent (ays);
		}
	}
	#endregion

	#region S2CLookHasGotFirstReward MyRegion
	public event OnS2CLookHasGotFirstReward S2CLookHasGotFirstRewardEvent;
	static public void S2CLookHasGotFirstReward(S2CSeeFirstPirceContentId ays)
	{
		if (Singleton<Game>.instance.S2CLookHasGotFirstRewardEvent != null) {
			Singleton<Game>.instance.S2CLookHasGotFirstRewardEvent (ays);
		}
	}
	#endregion

	#region S2CGetEggNum MyRegion
	public event OnS2CGetEggNum S2CGetEggNumEvent;
	/// <summary>
	/// The PBInt wrapper is passed through without being unwrapped, so handlers read the value
	/// themselves.
	/// </summary>
	static public void S2CGetEggNum(PBInt ays)
	{
		if (Singleton<Game>.instance.S2CGetEggNumEvent != null) {
			Singleton<Game>.instance.S2CGetEggNumEvent (ays);
		}
	}
	#endregion

	#region C2CGetEgg MyRegion
	/// <summary>
	/// Unlike the other egg relays, this one carries two values: the caller's clientBoxId,
	/// forwarded unchanged, and the server's gashapon result.
	/// </summary>
	public delegate void OnC2CGetEgg(int clientBoxId,S2CExtractGashaponNew pbdata);
	public event OnC2CGetEgg C2CGetEggEvent;
	/// <summary>
	/// clientBoxId is not checked or changed here. Handlers receive exactly the id the caller
	/// passed, even if it does not match the result.
	/// </summary>
	static public void C2CGetEgg(int clientBoxId,S2CExtractGashaponNew ays)
	{
		if (Singleton<Game>.instance.C2CGetEggEvent != null) {
			Singleton<Game>.instance.C2CGetEggEvent(clientBoxId,ays);
		}
	}
	#endregion

	#region S2CRefreshEgg MyRegion
	public event OnS2CRefreshEgg S2CRefreshEggEvent;
	/// <summary>
	/// Uses the same PBInt payload type as S2CGetEggNum but a separate event, so a refresh never
	/// reaches egg-count handlers.
	/// </summary>
	static public void S2CRefreshEgg(PBInt ays)
	{
		if (Singleton<Game>.instance.S2CRefreshEggEvent != null) {
			Singleton<Game>.instance.S2CRefreshEggEvent (ays);
		}
	}
	#endregion

	#region LookHasGotEgg MyRegion
	public event OnS2CLookHasGotEgg S2CLookHasGotEggEvent;
	/// <summary>
	/// The method name differs from its event name, S2CLookHasGotEggEvent. Subscribers must attach
	/// to the event, not look for a matching method name.
	/// </summary>
	static public void LookHasGotEgg(S2CSeeAllGashaponNew ays)
	{
		if (Singleton<Game>.instance.S2CLookHasGotEggEvent != null) {
			Singleton<Game>.instance.S2CLookHasGotEggEvent(ays);
		}
	}
	#endregion
    #endregion

    #region S2CSeasonRanking MyRegion
    public event OnS2CSeasonRanking S2CSeasonRankingEvent;
    /// <summary>
    /// S2CSeasonRanking and S2CSeasonRankingShow take the same S2CCommonRanking type but raise
    /// different events, so a handler on one never hears the other.
    /// </summary>
    static public void S2CSeasonRanking(S2CCommonRanking ays)
    {
        if (Singleton<Game>.instance.S2CSeasonRankingEvent != null)
        {
            Singleton<Game>.instance.S2CSeasonRankingEvent(ays);
        }
    }
    #endregion
    #region S2CSeasonRankingShow MyRegion
    public event OnS2CSeasonRankingShow S2CSeasonRankingShowEvent;
    static public void S2CSeasonRankingShow(S2CCommonRanking ays)
    {
        if (Singleton<Game>.instance.S2CSeasonRankingShowEvent != null)
        {
            Singleton<Game>.instance.S2CSeasonRankingShowEvent(ays);
        }
    }
    #endregion
	#region BattleMap MyRegion

	#region S2CBattleConfirmMembers MyRegion
	/// <summary>
	/// An event may be declared before its delegate type in C#, because member order inside a class
	/// does not affect name resolution.
	/// </summary>
	public event OnS2CBattleConfirmMembers S2CBattleConfirmMembersEvent;
	public delegate void OnS2CBattleConfirmMembers(S2CBattleConfirmMembers pbdata);
	/// <summary>
	/// 查看战阵 
	/// </summary>
	public static void S2CBattleConfirmMembers(S2CBattleConfirmMembers ays)
	{
		if (Singleton<Game>.instance.S2CBattleConfirmMembersEvent != null)
		{
			Singleton<Game>.instance.S2CBattleConfirmMembersEvent(ays);
		}
	}
	#endregion
	#region S2CBattleConfirm MyRegion
	/// <summary>
	/// 战阵 提交阵容 成功
	/// </summary>
	public event OnS2CBattleConfirm S2CBattleConfirmEvent;
	public delegate void OnS2CBattleConfirm(PBInt pbdata);
	/// <summary>
	/// The confirm, signed and need-confirm-signup relays all carry a PBInt, but each keeps its own
	/// event. A subscriber to one never receives another's value.
	/// </summary>
	public static void S2CBattleConfirm(PBInt ays)
	{
		if (Singleton<Game>.instance.S2CBattleConfirmEvent != null)
		{
			Singleton<Game>.instance.S2CBattleConfirmEvent(ays);
		}
	}
	#endregion
	#region S2CBattleSigned MyRegion
	/// <summary>
	/// 查看  已签到联盟 信息
	/// </summary>
	public event OnS2CBattleSigned S2CBattleSignedEvent;
	public delegate void OnS2CBattleSigned(PBInt pbdata);
	public static void S2CBattleSigned(PBInt ays)
	{
		if (Singleton<Game>.instance.S2CBattleSignedEvent != null)
		{
			Singleton<Game>.instance.S2CBattleSignedEvent(ays);
		}
	}
	#endregion
	#region S2CBattleNeedConfirmSignup MyRegion
	/// <summary>
	/// 需要手动签到 
	/// </summary>
	public event OnS2CBattleNeedConfirmSignup S2CBattleNeedConfirmSignupEvent;
	public delegate void OnS2CBattleNeedConfirmSignup(PBInt pbdata);
	public static void S2CBattleNeedConfirmSignup(PBInt ays)
	{
		if (Singleton<Game>.instance.S2CBattleNeedConfirmSignupEvent != null)
		{
			Singleton<Game>.instance.S2CBattleNeedConfirmSignupEvent(ays);
		}
	}
	#endregion
	#region S2CBattleConfirmedAvatars MyRegion
	/// <summary>
	/// 战阵领取头像信息返回
	/// </summary>
	public event OnS2CBattleConfirmedAvatars S2CBattleConfirmedAvatarsEvent;
	public delegate void OnS2CBattleConfirmedAvatars(S2CRoleAvatars pbdata);
	/// <summary>
	/// The avatars payload goes to whichever handlers subscribed to this event only.
	/// </summary>
	public static void S2CBattleConfirmedAvatars(S2CRoleAvatars ays)
	{
		if (Singleton<Game>.instance.S2CBattleConfirmedAvatarsEvent != null)
		{
			Singleton<Game>.instance.S2CBattleConfirmedAvatarsEvent(ays);
		}
	}
	#endregion
	#endregion

	public event OnS2CSeekResUpdate S2CSeekResUpdateEvent;
	/// <summary>
	/// Forwards the resource-update message unchanged. Every subscriber shares the same object, so
	/// a change one handler makes to it is visible to later handlers.
	/// </summary>
	public static void S2CSeekResUpdate(PBSeekResUpdate ays)
	{
		if (Singleton<Game>.instance.S2CSeekResUpdateEvent != null)
		{
			Singleton<Game>.instance.S2CSeekResUpdateEvent(ays);
		}
	}

	#region  Soul 相关

	#region S2CExchangeInfosEgg MyRegion
	/// <summary>
	/// S2C兑换商店界面
	/// </summary>
	public event S2CExchangeInfosEgg S2CExchangeInfosEggEvent;
	/// <summary>
	/// Raises the exchange event with no payload, so handlers get nothing from this call and must
	/// read any data they need from other state.
	/// </summary>
	public static void ExchangeUIPanelEgg()
	{
		if (Singleton<Game>.instance.S2CExchangeInfosEggEvent != null)
		{
			Singleton<Game>.instance.S2CExchangeInfosEggEvent();
		}
	}
	#endregion
	#region S2CExchangeShopEgg MyRegion
	public event S2CExchangeShopEgg S2CExchangeShopEggEvent;
	/// <summary>
	/// This is a parameterless relay like ExchangeUIPanelEgg, but its event is separate, so each
	/// one notifies only its own subscribers.
	/// </summary>
	public static void ExchangeShopEgg()
	{
		if (Singleton<Game>.instance.S2CExchangeShopEggEvent != null)
		{
			Singleton<Game>.instance.S2CExchangeShopEggEvent();
		}
	}
	#endregion

	#region S2CUpdateItemEgg MyRegion
	/// <summary>
	/// S2C更新背包物品
	/// </summary>
	public event S2CUpdateItem S2CUpdateItemEvent;
	/// <summary>
	/// Despite the Egg suffix, this raises S2CUpdateItemEvent. Every subscriber to that item-update
	/// event receives these calls.
	/// </summary>
	public static void S2CUpdateItemEgg(S2CItemUpdate ays)
	{
		if (Singleton<Game>.instance.S2CUpdateItemEvent != null)
		{
			Singleton<Game>.instance.S2CUpdateItemEvent(ays);
		}
	}
	#endregion
	#endregion

	#region Cash-CooperativeTask MyRegion
	public event OnWantedResUpdate WantedResUpdateEve;

	/// <summary>
	/// Carries no payload and only signals that the relay was called.
	/// </summary>
	public static void WantedResUpdate()
	{
		if (Singleton<Game>.instance.WantedResUpdateEve != null)
		{
			Singleton<Game>.instance.WantedResUpdateEve();
		}
	}
	#endregion

	#region Cash-Skill MyRegion
	public event OnSetBtnUseSkillState SetBtnUseSkillStateEvent;

	/// <summary>
	/// Also parameterless. Handlers decide the skill button state on their own, because nothing is
	/// passed in.
	/// </summary>
	public static void SetBtnUseSkillState()
	{
		if (Singleton<Game>.instance.SetBtnUseSkillStateEvent != null)
		{
			Singleton<Game>.instance.SetBtnUseSkillStateEvent();
		}
	}
	#endregion


	public delegate void AccountTransferCode(PBString pBString);
	public event AccountTransferCode AccountTransferCodeEvent;
	/// <summary>
	/// The transfer code comes wrapped in a PBString and is forwarded without unwrapping or
	/// checking.
	/// </summary>
	public static void SetAccountTransferCode(PBString pBString)
	{
		if (Singleton<Game>.instance.AccountTransferCodeEvent != null)
		{
			Singleton<Game>.instance.AccountTransferCodeEvent(pBString);
		}
	}

	public delegate void AccountTransfer();
	public event AccountTransfer AccountTransferEvent;
	/// <summary>
	/// This step of the account transfer passes nothing. The code and the finished result travel
	/// through their own events.
	/// </summary>
	public static void SetAccountTransfer()
	{
		if (Singleton<Game>.instance.AccountTransferEvent != null)
		{
			Singleton<Game>.instance.AccountTransferEvent();
		}
	}

	public delegate void AccountTransferFinished(PBBoolean pBBoolean);
	public event AccountTransferFinished AccountTransferFinishedEvent;
	/// <summary>
	/// The PBBoolean result reaches handlers as-is, and they read its value themselves.
	/// </summary>
	public static void SetAccountTransferFinished(PBBoolean pBBoolean)
	{
		if (Singleton<Game>.instance.AccountTransferFinishedEvent != null)
		{
			Singleton<Game>.instance.AccountTransferFinishedEvent(pBBoolean);
		}
	}


	public event ResItemBatchUse ResItemBatchUseEvent;
	/// <summary>
	/// This batch-use relay has no payload, so handlers learn only that it fired.
	/// </summary>
	public static void ResItemBatchUseEgg()
	{
		if (Singleton<Game>.instance.ResItemBatchUseEvent != null)
		{
			Singleton<Game>.instance.ResItemBatchUseEvent();
		}
	}

	#region Submarine MyRegion

	#region S2CBattleTop MyRegion
	/// <summary>
	/// 获取潜艇的Top信息
	/// </summary>
	public event OnS2CBattleTop S2CBattleTopEvent;
	public delegate void OnS2CBattleTop(S2CBattleTop ays);
	/// <summary>
	/// The method shares its name with its parameter type. In a type position C# looks only for
	/// types, so the parameter still means the message class S2CBattleTop.
	/// </summary>
	public static void S2CBattleTop(S2CBattleTop ays)
	{
		if (Singleton<Game>.instance.S2CBattleTopEvent != null)
		{
			Singleton<Game>.instance.S2CBattleTopEvent(ays);
		}
	}
	#endregion

	#region S2CBattleTopRank MyRegion
	public event OnS2CBattleTopRank S2CBattleTopRankEvent;
	public delegate void OnS2CBattleTopRank(S2CBattleCycleRank ays);
	/// <summary>
	/// S2CGetTopRank and GetBattleCycleRank both take S2CBattleCycleRank but raise different
	/// events. Raising one does not notify the other's subscribers.
	/// </summary>
	public static void S2CGetTopRank(S2CBattleCycleRank ays)
	{
		if (Singleton<Game>.instance.S2CBattleTopRankEvent != null)
		{
			Singleton<Game>.instance.S2CBattleTopRankEvent(ays);
		}
	}
	#endregion

	#region 上赛季排行

	#region OnGetBattleCycleRank MyRegion
	public event OnGetBattleCycleRank GetBattleCycleRankEvent;
	public delegate void OnGetBattleCycleRank(S2CBattleCycleRank info);
	/// <summary>
	/// Passes the cycle-rank message to GetBattleCycleRankEvent subscribers only.
	/// </summary>
	public static void GetBattleCycleRank(S2CBattleCycleRank info)
	{
		if (Singleton<Game>.instance.GetBattleCycleRankEvent != null)
		{
			Singleton<Game>.instance.GetBattleCycleRankEvent(info);
		}
	}
	#endregion
	#endregion

	#region 赛季时间

	#region OnGetBattleSelectTime MyRegion
	public event OnGetBattleSelectTime GetBattleSelectTimeEvent;
	public delegate void OnGetBattleSelectTime(PBBattleSelectTime info);
	/// <summary>
	/// Forwards the season time object as received and does no time conversion.
	/// </summary>
	public static void GetBattleSelectTime(PBBattleSelectTime info)
	{
		if (Singleton<Game>.instance.GetBattleSelectTimeEvent != null)
		{
			Singleton<Game>.instance.GetBattleSelectTimeEvent(info);
		}
	}
	#endregion
	#endregion

	#region 潜艇高手

	#region OnGetBattleTopTimes MyRegion
	public event OnGetBattleTopTimes GetBattleTopTimesEvent;
	public delegate void OnGetBattleTopTimes(S2CBattleTopTimes info);
	/// <summary>
	/// The top-times payload goes straight to handlers.
	/// </summary>
	public static void GetBattleTopTimes(S2CBattleTopTimes info)
	{
		if (Singleton<Game>.instance.GetBattleTopTimesEvent != null)
		{
			Singleton<Game>.instance.GetBattleTopTimesEvent(info);
		}
	}
	#endregion
	#endregion

	#region 出战潜艇

	#region OnSubmarineAddOrUpdate MyRegion
	public event OnSubmarineAddOrUpdate SubmarineAddOrUpdateEvent;
	/// <summary>
	/// A single relay covers both add and update. Handlers get the whole PBSubmarines object and
	/// must tell the two cases apart themselves.
	/// </summary>
	public static void SubmarineAddOrUpdate(PBSubmarines info)
	{
		if (Singleton<Game>.instance.SubmarineAddOrUpdateEvent != null)
		{
			Singleton<Game>.instance.SubmarineAddOrUpdateEvent(info);
		}
	}
	#endregion
	#region OnSubmarineFresh MyRegion
	public event OnSubmarineFresh SubmarineFreshEvent;
	/// <summary>
	/// Passes the buff result to SubmarineFreshEvent handlers. The relay's name and its payload
	/// type differ, so subscribers should go by the event name.
	/// </summary>
	public static void SubmarineFresh(S2CSubmarineBuffSmelt info)
	{
		if (Singleton<Game>.instance.SubmarineFreshEvent != null)
		{
			Singleton<Game>.instance.SubmarineFreshEvent(info);
		}
	}
	#endregion

	#region OnSubmarineReplace MyRegion
	public event OnSubmarineReplace SubmarineReplaceEvent;
	/// <summary>
	/// Replacement carries no data, so handlers re-read submarine state on their own.
	/// </summary>
	public static void SubmarineReplace()
	{
		if (Singleton<Game>.instance.SubmarineReplaceEvent != null)
		{
			Singleton<Game>.instance.SubmarineReplaceEvent();
		}
	}
	#endregion
	#endregion

	#endregion

	#region PVE-EventPVE MyRegion
	#region EventPveChapterInit MyRegion
    /// <summary>
    /// PVEChapterInit
    /// </summary>
    public event EventPveChapterInit EventPveChapterInitEvent;
    public delegate void EventPveChapterInit(List<PBPVEStageInfo> info);
    /// <summary>
    /// The list is passed by reference. Every handler sees the same List instance, so one that adds
    /// or removes entries changes what later handlers and the caller see.
    /// </summary>
    public static void S2CEventPveChapterInit(List<PBPVEStageInfo> info)
    {
        if (Singleton<Game>.instance.EventPveChapterInitEvent != null)
        {
            Singleton<Game>.instance.EventPveChapterInitEvent(info);
        }
    }
	#endregion
	#region S2CPveChapterUpdate MyRegion
		public event OnS2CPveChapterUpdate S2CEventPveChapterUpdateEvent;
		/// <summary>
		/// The update relay shares the same list-passing rule as chapter init but has its own
		/// event, so init handlers do not run on updates.
		/// </summary>
		public static void S2CEventPveChapterUpdate(List<PBPVEStageInfo> info)
		{
			if (Singleton<Game>.instance.S2CEventPveChapterUpdateEvent != null)
			{
				Singleton<Game>.instance.S2CEventPveChapterUpdateEvent(info);
			}
		}
	#endregion
	#region PVEStageRewardGet MyRegion
	#region OnGetPVEAttaclReward MyRegion
	public event OnGetPVEAttaclReward getPVEAttaclRewardEvent;
	public delegate void OnGetPVEAttaclReward(S2CPVEStageAttackRewards ays);


	/// <summary>
	/// The event field name is lower-case, so subscribers must use getPVEAttaclRewardEvent exactly
	/// as spelled.
	/// </summary>
	public static void GetPVEAttaclReward(S2CPVEStageAttackRewards ays)
	{
		if (Singleton<Game>.instance.getPVEAttaclRewardEvent != null)
		{
			Singleton<Game>.instance.getPVEAttaclRewardEvent(ays);
		}
	}
	#endregion
	#endregion
	#region PVEStageReceive MyRegion
	public event OnGetPVEStageReceive getPVEStageReceive;
	public delegate void OnGetPVEStageReceive(S2CPVEStageReceive ays);


	/// <summary>
	/// This relay's event has no Event suffix, getPVEStageReceive, and it forwards the
	/// stage-receive message unchanged.
	/// </summary>
	public static void GetPVEStageReceive(S2CPVEStageReceive ays)
	{
		if (Singleton<Game>.instance.getPVEStageReceive != null)
		{
			Singleton<Game>.instance.getPVEStageReceive(ays);
		}
	}
	#endregion
	#endregion

	#region Delegates MyRegion
	/// <summary>
	/// Parameterless delegates here only signal that something happened. The others carry an id, a
	/// flag, a queue type or a message object.
	/// </summary>
	public delegate void ChangSoundStateDelegate(int state);
	/// <summary>
	/// Prompt handlers receive a text id, a text string and an int colour value together, and the
	/// delegate itself imposes no rule on which one wins.
	/// </summary>
	public delegate void DisplayPromptCenterDelegate(int txtID, string txt, int colorVal);
	public delegate void OnAccountReLoginAfterUpdate();
	public delegate void OnActiveDailyBox();
	public delegate void OnActiveDailyScore();
	public delegate void OnActivityRefreshDel();
	public delegate void OnAllianceBlockListResp(List<PBAlliance> AllianceBlockList);
	public delegate void OnC2CCancleEffect();
	public delegate void OnC2CChangeMessageNum(int info);
	public delegate void OnC2CChangeOnlineNum();
	public delegate void OnC2CChangeRoomMessageNum(int info);
	public delegate void OnC2CGuide();
	public delegate void OnC2CItemUpdate(int itemId);
	public delegate void OnC2CResetDockBtns();
	public delegate void OnC2CSectionTask();
	public delegate void OnC2CShowBottomBtn(int id);
	public delegate void OnC2CShowEffect(bool ifShow);
	public delegate void OnC2CShowWindowEffect(bool ifShow);
	public delegate void OnChannelPayResult();
	public delegate void OnCheckGetListLater();
	public delegate void OnCheckVersionOver();
	public delegate void OnExlDataInitEnd();
	public delegate void OnFinishTimeUpdate();
	public delegate void OnGetServerIpPortLater();
	public delegate void OnGetServerVersion();
	public delegate void OnItemBuySuccess(int itemId);
	public delegate void OnLoginGameLater();
	public delegate void OnLoginGameServerLaterNew();
	public delegate void OnQuestRewardSuccess();
	public delegate void OnQueueTimeFinish(QueueTimeType type);
	/// <summary>
	/// info defaults to null, so invokers may leave it out and handlers must cope with a null
	/// PBQueueTimeInfo.
	/// </summary>
	public delegate void OnQueueTimeFinshInMgr(QueueTimeType type, int indID, PBQueueTimeInfo info = null);
	public delegate void OnRadarUnLock();
	public delegate void OnReLoginAfterUpdate();
	public delegate void OnReLoginInvalidToken();
	public delegate void OnRefreshBlackMarketGoldGift();
	public delegate void OnS2CAcademySkillUpdate(int id);
	/// <summary>
	/// serverTime is a long handed through as-is. Handlers must know its unit, since nothing here
	/// converts it.
	/// </summary>
	public delegate void OnS2CActivityGetServerTimes_bw(long serverTime);
	public delegate void OnS2CAllFormation(S2CRoleWarShipFormation info);
	public delegate void OnS2CAllTask();
	public delegate void OnS2CAllWorldBossActivity();
	public delegate void OnS2CAllianceChatUpdate(PBChatRecord info);
	public delegate void OnS2CAllianceJoinOrCreate();
	public delegate void OnS2CAllianceRankingDel();
	public delegate void OnS2CAppointAPowerAreaHero();
	public delegate void OnS2CAppraiseHero(PBPeculiarMemberInfo info);
	/// <summary>
	/// The barrack count arrives wrapped in PBInt, like the other PBInt payloads above.
	/// </summary>
	public delegate void OnS2CBarrackRealCount(PBInt info);
	/// <summary>
	/// Add-update and update share the S2CTroopInfo signature, and events of the two delegate types
	/// stay separate.
	/// </summary>
	public delegate void OnS2CBarracksTroopAddUpdate(S2CTroopInfo bInfo);
	public delegate void OnS2CBarracksTroopUpdate(S2CTroopInfo bInfo);
	public delegate void OnS2CBattleAlliancePower(S2CBattleAlliancePowers pbdata);
	public delegate void OnS2CBattleGetRepairCount(PBInt pbdata);
	public delegate void OnS2CCVAddDelete(int curInfoId);
	public delegate void OnS2CCVInfoUpdate(S2CAirCraftCarrier info);
	public delegate void OnS2CCVPieceUpdate();
	public delegate void OnS2CChargeHelpFinish(S2CChargeHelpFinsh info);
	/// <summary>
	/// The deleted chat room arrives wrapped in PBLong.
	/// </summary>
	public delegate void OnS2CChatRoomDeleteUpdate(PBLong info);
	public delegate void OnS2CChatRoomGetMember(S2CChatRoomMember info);
	public delegate void OnS2CChatRoomJoinNotice(PBChatMember info);
	public delegate void OnS2CChatRoomMessageUpdate(S2CChatRoomRecord info);
	#endregion
}
