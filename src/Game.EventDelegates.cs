/*
 * Declares the public delegate types nested in Game, which fix the parameter lists that handlers
 * of these callbacks must accept. Most names start with S2C or OnS2C. Every delegate returns void.
 * No fields, events or methods are declared here, so the file holds no state and needs no order of
 * calls. Payloads are mostly net_pb types, with some plain ints, Int64 values, strings, floats,
 * IMiracle instances and generic lists, which need the two using directives.
 */
using System;
using System.Collections.Generic;

public partial class Game : Singleton<Game>
{

    /// <summary>
    /// A void() signature carries no data, so it can only signal that something happened. Any
    /// parameterless void method can be attached. Each name is still its own type, so an instance
    /// of OnS2CHeroExpUpdate cannot be assigned to an OnS2CHeroLevelUpdate variable without
    /// wrapping it, even though the shapes match.
    /// </summary>
    public delegate void OnS2CHeroExpUpdate();

    public delegate void OnS2CHeroLevelUpdate();

    public delegate void S2CExchangeShopEgg();


    public delegate void S2CExchangeInfosEgg();

    /// <summary>
    /// The id is a plain int passed by value. The delegate type checks nothing beyond that, so a
    /// zero or negative id reaches handlers as it is.
    /// </summary>
    public delegate void OnS2CItemUpdate(int itemId);

    public delegate void OnS2CItemUseSuccess(int itemId);

    public delegate void OnS2CQueueTimeUpdate(net_pb.PBQueueTimeInfo ays);
    //成功登录主城
    public delegate void OnS2CMainCityDel();
    public delegate void OnS2CSeekResUpdate(net_pb.PBSeekResUpdate data);

    /// <summary>
    /// C# delegates are multicast: invoking one with several handlers attached runs them in the
    /// order they were added. If one handler throws, the ones after it do not run, and a void
    /// return means no handler result is passed back.
    /// </summary>
    public delegate void OnS2CTroopAllUpdate();

    public delegate void OnS2CTrapAllUpdate();

    public delegate void OnS2CResUpdate(net_pb.S2CBuildingInfo info);
    public delegate void OnS2CGetARes(net_pb.S2CRoleCreateRss info);

    public delegate void OnS2CMiracleChangeState(net_pb.PBRss info = null);

    public delegate void OnS2CMiracleWar(net_pb.S2CWonderWar info = null);//威档信息

    public delegate void OnS2CMiracleWarMarch(net_pb.S2CWonderWarMarch info = null);//威档行军信息

    /// <summary>
    /// The parameter is typed as the IMiracle interface, so any implementation can be passed, or
    /// null when the argument is left out.
    /// </summary>
    public delegate void OnS2CMiracleWarMarchAdd(IMiracle info = null);//威档行军信息

    public delegate void OnS2CMiracleWarMarchDel(IMiracle info = null);//威档行军信息

    public delegate void OnS2CMiracleWarMarchUpdata(IMiracle info = null);//威档行军信息

    public delegate void OnS2CMiracleWarMarchStateNoAction(net_pb.S2CWonderWar info = null);//威档行军信息

    public delegate void OnS2CMiracleWarMarchStateWaiting(net_pb.S2CWonderWar info = null);//威档行军信息

    public delegate void OnS2CMiracleWarMarchStateResult(net_pb.S2CWonderWar info = null);//威档行军信息

    /// <summary>
    /// This one has no defaults, so both arguments must be given. The type puts no limit on the
    /// values of addordel.
    /// </summary>
    public delegate void OnS2CMiracleMarchAction(IMiracle info, int addordel);//威档行军信息

    public delegate void OnS2CMiracleMarchGuard(IMiracle info, int addordel);//威档行军信息

    public delegate void OnS2CMiracleVideoList();//威档战报

    public delegate void OnUpdateArmTowerEnergy();

    public delegate void OnUpdateAttackPirateEnergy();

    public delegate void OnWantedResUpdate();


    //主线任务状态改变
    public delegate void OnS2CMainMissionInfo();

    public delegate void OnS2CMainMissionResp(net_pb.S2CMissionInfo info);

    //登录奖励
    public delegate void OnS2COnlineRewardInfo(net_pb.S2COnlineRewardInfo bInfo);

    public delegate void OnS2COnlineRewardDeliverResp(net_pb.PBRewardList bInfo);

    public delegate void OnS2CVIPLevel();

    public delegate void OnS2CPayCheck(net_pb.PBIntKeyValue value);

    public delegate void OnS2CPromotion(int value);

    public delegate void OnS2CShopPromotion(int value);

    public delegate void OnS2CVIPPoint();

    public delegate void OnS2CVIPTime();

    public delegate void OnS2CGetPayInfoEvent(net_pb.S2CPayChannelGoodsList value);

    public delegate void OnS2CGetChannelOrder(net_pb.S2CPayChannelOrder value);


    public delegate void OnS2CUnlockOk(int id);


    public delegate void OnS2CchaterInfo(net_pb.S2CChaterInfo info);

    public delegate void OnS2CKingdomChatUpdate(net_pb.PBChatRecord info);

    public delegate void OnS2CWorldLandResDataDel(net_pb.S2CRsses reses);

    public delegate void OnS2CWorldLandResInfoDel(net_pb.PBRss info);

    public delegate void OnS2CWorldLandBuildingInfoDel(net_pb.PBRss info);

    public delegate void OnS2CWorldMarchDataDel(net_pb.S2CRsses reses);

    public delegate void OnS2CWonderMarchsDel(net_pb.S2CMarches info);

    public delegate void OnS2COneFormationState(net_pb.PBIntKeyValue info);

    public delegate void OnS2CInitBlackItems();

    public delegate void OnS2CUpdateBlackItem(net_pb.PBIntKeyValue info);

    public delegate void S2CUpdateItem(net_pb.S2CItemUpdate ays);

    public delegate void OnS2CCreatSessionSuccess_bw();
    /// <summary>
    /// Int64 resolves through the using System directive. The type carries no unit or epoch, so
    /// what serverTime counts is settled only between invoker and handlers.
    /// </summary>
    public delegate void OnS2CGetServerTimes_bw(Int64 serverTime);
    public delegate void OnS2CLoginGameServer_bw();

    //提示
    public delegate void OnS2CTeleport(net_pb.S2CTeleport info);


    /// <summary>
    /// Like the other Int64 parameters in this file, the value is passed by value and is not
    /// range-checked by the delegate type.
    /// </summary>
    public delegate void OnS2CWorldKingID(Int64 KingID);

    public delegate void OnS2CGetCV(net_pb.S2CAirCraftCarrier newinfo);

    public delegate void OnS2CGetGoAllOut();

    public delegate void OnS2CExperienceAHero();

    public delegate void OnS2CRefreshGetAHero();

    public delegate void OnS2CGetAllicesList();

    public delegate void OnS2CGetCanHelpList(net_pb.S2CGetCanHelpList info);

    public delegate void OnS2CSearchPlayerList();
    //搜索联盟信息list
    public delegate void OnS2CSearchAllianceList();

    public delegate void OnS2CGetRallyTroops(net_pb.PBMarchInfo info);

    public delegate void OnS2COneFormation(net_pb.S2CWarShipFormation info);
    public delegate void OnS2CGetPrepareFormation();
    public delegate void OnS2CGetAlertFormation();
    public delegate void OnS2CGetSupportArmy();

    public delegate void OnS2CFriendUpdate(net_pb.S2CFriendInfo info);

    public delegate void OnS2CSearchFriend(net_pb.S2CPlayerInfoList info);

    public delegate void OnS2CDeliverShip(net_pb.S2CTroopInfo info);

    public delegate void OnS2CGetAutoDefence();

    //己方迁城回应
    public delegate void OnS2CTeleportHome(net_pb.PBPoint point);

    public delegate void OnS2CGetEggNum(net_pb.PBInt pbdata);

    public delegate void OnS2CLookHasGotEgg(net_pb.S2CSeeAllGashaponNew pbdata);

    public delegate void OnS2CLookHasGotFirstReward(net_pb.S2CSeeFirstPirceContentId pbdata);

    public delegate void OnS2CRefreshEgg(net_pb.PBInt pbdata);

    //获取鱼雷碎片
    public delegate void OnS2CWeaponDebris();

    //事件
    public delegate void S2CWoundDelegate();
    //成功登录主城
    public delegate void OnS2CEnterGameDel();

    public delegate void OnS2CEventInfo(net_pb.S2CEventInfo info);

    public delegate void OnS2CEventRank(net_pb.S2CEventRanking info);

    public delegate void OnS2CEventRecord(net_pb.S2CEventRecords info);

    public delegate void OnS2CEventMemberPoint(net_pb.PBLongIntMap info);

    public delegate void OnS2CCrossEventRank(net_pb.S2CEventRankingShow info);

    public delegate void OnS2CCrossEventRankPage(net_pb.S2CCommonRanking info);

    public delegate void OnS2CEventRewards(net_pb.S2CEventRewards info);

    public delegate void ResItemBatchUse();

    public delegate void OnS2CWorldBossHistroy(net_pb.PBAllWorldBoss info);

    public delegate void OnS2CWorldBossPoint(net_pb.S2CBossPoint info);

    public delegate void OnS2CWorldBossRanking(net_pb.S2CCommonRanking info);

    public delegate void OnS2CWorldBossCrit(int marchid);

    public delegate void OnS2CUpdateWorldBossActivity(net_pb.PBWorldBoss info);

    public delegate void OnS2CUpdateWorldBossCD(net_pb.PBWorldBossCD info);

    public delegate void OnS2CRankingDetailDel();


    public delegate void OnS2CPlayerRankingDel();

    public delegate void OnS2CRankingAvatarCustoms();

    public delegate void OnS2CUserRankingDel();

    public delegate void OnS2CDailyMission(net_pb.S2CDailyMission info);

    /// <summary>
    /// These are five int parameters in a row, so the compiler cannot catch arguments passed in the
    /// wrong order. For example, swapping x and y at a call still compiles. Keep the order x, y,
    /// rallyId, count, rallyType both when invoking and in handler signatures.
    /// </summary>
    public delegate void OnS2CMaxRallyCountDel(int x, int y, int rallyId, int count, int rallyType);

    //同一个联盟只能发起一起战役
    public delegate void OnS2CGetPveRallyList();
    /// <summary>
    /// List&lt;T&gt; is a reference type, so handlers get the invoker's list itself, not a copy.
    /// Items one handler adds or removes show up in later handlers and in the invoker. A null or
    /// empty list is not ruled out by the type.
    /// </summary>
    public delegate void OnS2CPveChapterUpdate(List<net_pb.PBPVEStageInfo> info);
    public delegate void OnS2CUpdataPowerAreaBuildings();

    public delegate void OnS2CFireAPowerAreaHero();

    public delegate void OnS2CGetAPowerAreaHero(net_pb.PBPeculiarMemberInfo info);

    public delegate void OnS2CPowerAreaUpdateItem(net_pb.S2CItemUpdate info);

    public delegate void OnS2CPowerAreaGeniusFuse(net_pb.S2CPeculiarMemberFuse info);

    public delegate void OnS2CGetGeniusRank(net_pb.S2CPeculiarGeniusRanking info);

    public delegate void OnS2CWallRealCount(net_pb.PBInt info);
    /// <summary>
    /// The delegate type places no range on the float or the string, so bounds on value and an
    /// empty or null text are left to invokers and handlers.
    /// </summary>
    public delegate void OnSetProgress(float value, string text);

    public delegate void OnS2CHeadChange(string avatar);
    public delegate void OnS2CHeadIconChangeDel();

    public delegate void OnS2CStrongholdChangeName(string name);

    public delegate void OnStrongholdCheckName();

    public delegate void PayRewardRespDel(net_pb.S2CGotChargeReward mess);
    public delegate void setRewardCNDALL(List<net_pb.PBIntKeyValue> value);

    public delegate void setRewardCNDSingle(net_pb.PBIntKeyValue value);

    public delegate void PayChestByLevelRespDel(net_pb.S2CGotPayChestList mess);

    public delegate void OnS2CChatRoomUpdate(net_pb.S2CChatRoomInfo info);

    public delegate void OnS2CChatUpdate(net_pb.PBChatMessage info);

    public delegate void OnS2CGameStartDaysDel();

    /// <summary>
    /// As with the other List parameters, handlers share the invoker's list object, and nothing
    /// here stops it from being null.
    /// </summary>
    public delegate void OnS2CPay_Get_Charge_Activity_Resp(List<net_pb.PBChargeActivity> ChargeActivity);

    public delegate void OnS2CFriendYaoqingUpdate();

    public delegate void OnS2CFriendBeiyaoqingUpdate();

    public delegate void OnS2CFriendChangePowerNotice(net_pb.PBLongIntKeyValue info);

    public delegate void OnS2CFriendChangeNameNotice(net_pb.PBLongStringKeyValue info);

    public delegate void OnS2CFriendMessageUpdate(net_pb.S2CFriendRecord info);

    public delegate void OnS2CFriendDelete(Int64 info);

    public delegate void OnS2CFriendBlockAdd(net_pb.S2CFriendBlock info);

    public delegate void OnS2CFriendBlockDelete(Int64 info);

    public delegate void OnShipFactoryDel();


    public delegate void OnS2CCrossServerRankShow(net_pb.S2CCommonRanking info);

    public delegate void OnS2CCrossServerRank(net_pb.S2CCommonRanking info);
    public delegate void OnS2CSeasonRanking(net_pb.S2CCommonRanking pbdata);

    public delegate void OnS2CSeasonRankingShow(net_pb.S2CCommonRanking pbdata);


    public delegate void OnS2CCrossServerAllianceRank(net_pb.S2CUniverseWarRankingTop info);

    public delegate void OnS2CCrossServerAllianceRankRecord(net_pb.S2CUniverseWarRankingTop info);

    public delegate void OnS2CCrossServerRankDetail(net_pb.S2CUniverseWarRankingTop info);

    public delegate void OnS2CCrossServerRankRecord(net_pb.S2CUniverseWarRankingRecords info);

    public delegate void OnS2CCrossWorld();

    public delegate void OnS2CCrossWorldActivityUpdate();

    public delegate void OnWorldCityPointChange();

    /// <summary>
    /// errorCode is a bare int. Which codes can occur is not fixed by this signature, so handlers
    /// should not assume a closed set.
    /// </summary>
    public delegate void OnS2CLoginFail(int errorCode);

    public delegate void OnS2CThroughArg(string Through_arg);

    public delegate void OnS2CIsFristPeaceTime(int index);

    public delegate void OnS2CGetAllReinforcesArmy();

    public delegate void OnSetBtnUseSkillState();

    public delegate void OnS2COnlineUpdate(Int64 info);

    public delegate void OnSubmarineAddOrUpdate(net_pb.PBSubmarines info);
    public delegate void OnSubmarineFresh(net_pb.S2CSubmarineBuffSmelt info);
    public delegate void OnSubmarineReplace();

    public delegate void OnS2CUpdateQuestProgress(int type);

    public delegate void OnS2CchargeUpdateAfter();

    public delegate void OnS2CchargeUpdate(net_pb.PBArg3List arg);

    //0420版本数据流改动
    public delegate void OnS2CUpdateOneTask(net_pb.S2CEpicMission info);
    /// <summary>
    /// Changing any signature here changes the type every attached method must match. A handler
    /// with a different parameter list then no longer converts to the delegate and fails to compile
    /// where it is attached.
    /// </summary>
    public delegate void OnS2CDailyMissionResp(net_pb.S2CDailyMissionInfo info);
    public delegate void OnS2CRefreshMission(net_pb.S2CRefreshMission info);

}
