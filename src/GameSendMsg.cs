/*
 * Builds the client's outgoing requests. Most public static methods fill a net_pb protobuf
 * message, or none, and hand it with a C2S_ActionEnumEnum action code to
 * Game.ClientNetWork.SendNetMessage or SendNetEmptyMessage, returning that call's bool. The class
 * holds no state of its own. Some methods first act on shared client singletons: they play march
 * sounds, open LittleLoading, move the city camera, or edit the time queues held by
 * Game.ClientControlMgr, where a negative queue index switches the request to a _FAKE action code.
 * The login methods gather device data through PluginMgr and hash a device code or token with
 * FMD5, then pick a passport or game login action; LoginGameAuth_bw authenticates against the game
 * server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Md5;
using net_pb;
using ProtoBuf;

/// <summary>
/// Has only static methods and no fields. Each call builds a new payload object, so one request
/// never depends on an earlier one. Ordering between requests, such as login before auth, is up to
/// the callers.
/// </summary>
public class GameSendMsg
{
    /// <summary>
    /// The march id is the only PBInt value. No range check is made here, so zero or negative ids
    /// are sent exactly as given.
    /// </summary>
    public static bool C2SWonderSendHome(int marchId)
    {
        PBInt pbData = new PBInt();
        pbData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEND_WONDER_REINFORCE_HOME, pbData);
    }

    public static bool C2SSetTitle(long userId, long roleId, string roleName, int titleId)
    {
        // Each argument is copied straight into C2SSetTitle; roleName goes into the roleNname
        // field. An empty name or a zero id is not rejected on the client.
        C2SSetTitle pbData = new C2SSetTitle();
        pbData.userId = userId;
        pbData.roleId = roleId;
        pbData.roleNname = roleName;
        pbData.title = titleId;
        return Game.ClientNetWork.SendNetMessage<C2SSetTitle>(C2S_ActionEnumEnum.C2S_SET_TITLE, pbData);
    }

    public static bool C2SGetTitles()
    {
        // Sends only the action code. The bool is the result of SendNetEmptyMessage, not the list
        // of titles, which has to come back in a separate reply.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_TITLES);
    }
    public static bool C2SGetWonderMarchs()
    {
        // No payload, so nothing picks a particular wonder. C2S_Minwonder_see_Score, by contrast,
        // passes an id.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_WONDER_MARCHES);
    }
    public static bool C2SShowWonderInfo()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SHOW_WONDER);
    }
    /// <summary>
    /// The panel id is the whole payload. The request names the target panel only, with no record
    /// of the panel shown now.
    /// </summary>
    public static bool C2SEquipmentSwitch(int panelId)
    {
        PBInt pbData = new PBInt();
        pbData.value = panelId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_PANEL_EXCHANGE, pbData);
    }

    public static bool C2SEquipmentPuton(int grilleId, int equipId)
    {
        // In PBIntKeyValue the grid slot is the key and the equipment id is the value. Swapping
        // the two arguments still produces a valid message, so no local error would show the
        // mistake.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = grilleId;
        pbData.value = equipId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_PUTON, pbData);
    }

    public static bool C2SEquipmentPutoff(int grilleId)
    {
        // Only the slot id is sent, the same value that C2SEquipmentPuton uses as its key.
        PBInt pbData = new PBInt();
        pbData.value = grilleId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_PUTOFF, pbData);
    }
    public static bool SendC2S_EQUIP_CONBINE(int key, int value)
    {
        // Key and value pass through unchanged under C2S_EQUIP_CONBINE. Their meaning comes from
        // the caller and the message definition, and neither is checked here.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = key;
        pbData.value = value;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_CONBINE, pbData);
    }

    public static bool C2SEquipmentAdvance(int equipId, int operatetype)
    {
        // The equipment id is the key and the operation type the value, so one message shape
        // carries every advance mode the action accepts.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = equipId;
        pbData.value = operatetype;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_ADVANCE, pbData);
    }

    public static bool C2SWish(int mode, float perValue)
    {
        // perValue is a float and goes into per without rounding or clamping, next to the int
        // mode.
        C2SWish pbData = new C2SWish();
        pbData.mode = mode;
        pbData.per = perValue;
        return Game.ClientNetWork.SendNetMessage<C2SWish>(C2S_ActionEnumEnum.C2S_WISH, pbData);
    }
    /// <param name="BoxID">客户端随机BoxID</param>]
    public static bool C2SWishBox(int mode, int BoxID, bool force = false)
    {
        // BoxID goes into the location field. force defaults to false, so callers that leave it
        // out send an unforced request.
        C2SGainWishBox pbData = new C2SGainWishBox();
        pbData.mode = mode;
        pbData.location = BoxID;
        pbData.force = force;
        return Game.ClientNetWork.SendNetMessage<C2SGainWishBox>(C2S_ActionEnumEnum.C2S_WISH_BOX, pbData);
    }

    public static bool C2SWishBoxNew(int mode, int BoxID, bool force = false)
    {
        // Builds the same C2SGainWishBox as C2SWishBox, field for field; only the action code
        // C2S_WISH_BOX_NEW differs. If the message gains fields, both methods need the change.
        C2SGainWishBox pbData = new C2SGainWishBox();
        pbData.mode = mode;
        pbData.location = BoxID;
        pbData.force = force;
        return Game.ClientNetWork.SendNetMessage<C2SGainWishBox>(C2S_ActionEnumEnum.C2S_WISH_BOX_NEW, pbData);
    }
    /// <summary>
    /// 查看抽奖箱最新数量
    /// </summary>
    public static bool C2SSeeWishBox()
    {
        // No payload. The current box count comes back from the server, not through this bool.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SEE_WISH_BOX);
    }

    /// <summary>
    /// 获取幸运转盘信息
    /// </summary>
    public static bool C2SGetLotteryInfo()
    {
        // The info request uses C2S_WISH_INFO, the same WISH action family as C2SWish and the box
        // requests above.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_WISH_INFO);
    }

    /// <summary>
    /// 幸运转盘是否打开
    /// </summary>
    public static bool C2SUnlockLottery()
    {
        // The unlock state comes back from the server. This bool only reports whether
        // SendNetEmptyMessage accepted the message.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_WISH_UNLOCK);
    }
    /// <summary>
    /// 中央竞技场是否打开
    /// </summary>
    public static bool C2SUnlockArmTower()
    {
        // Same pattern as C2SUnlockLottery with a different action code: no payload, and the
        // answer arrives separately.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PVE_TOWER_UNLOCK);
    }
    /// <summary>
    /// 商店街是否打开
    /// </summary>
    public static bool C2SUnlockStroeBuild()
    {
        // Same pattern again: an empty request whose result is not this bool.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SHOP_UNLOCK);
    }
    /// <summary>
    /// 是否打开特功竞技场解锁
    /// </summary>
    /// <returns></returns>
    public static bool C2SUnlockPowerArea()
    {
        // Empty request under C2S_PECULIAR_UNLOCK. The peculiar-area methods below all build on
        // the unlock state this asks for.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PECULIAR_UNLOCK);
    }
    /// <summary>
    /// 建筑升级
    /// </summary>
    /// <returns></returns>
    public static bool C2SPowerAreaBuildingUpgrade(int buildingid)
    {
        // The building id is the only field set. Costs, prerequisites and level caps are not
        // checked on the client here.
        C2SPeculiarBuildUpLevel pbData=new C2SPeculiarBuildUpLevel();
        pbData.buildId=buildingid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarBuildUpLevel>(C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_UPLV, pbData);
    }
    /// <summary>
    /// 刷新英雄列表
    /// </summary>
    /// <returns></returns>
    public static bool C2SGetRefreshHero()
    {
        // No building id is sent, so the refresh is not tied to one building by this request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_REFRESH);
    }
    /// <summary>
    /// 查询英雄信息
    /// </summary>
    /// <param name="buildingid"></param>
    /// <returns></returns>
    public static bool C2SFindHero(int buildingid)
    {
        // Requests member data for one building through the _NEW action code; the member search
        // sends no other field.
        C2SPeculiarMemberFind pbData = new C2SPeculiarMemberFind();
        pbData.buildId=buildingid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberFind>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FIND_NEW, pbData);
    }
    /// <summary>
    /// 抢聘英雄
    /// </summary>
    /// <returns></returns>
    public static bool C2SAppointHeroNew(int buildingid, int heroid,int gridid)
    {
    	C2SPeculiarMemberGen pbData = new C2SPeculiarMemberGen();
    	pbData.buildId = buildingid;
    	pbData.memberId = heroid;
    	// Callers pass a zero-based grid and the message field is one-based, so grid 0 is sent as
    	// 1 and grid 5 as 6. Passing a value that is already one-based moves the hire one slot
    	// along.
    	pbData.gridId = gridid + 1;//保存后台格子基础为0 抢优化1-6格子
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberGen>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_GEN_NEW, pbData);
    }
    /// <summary>
    /// 提升
    /// </summary>
    /// <param name="buildingid"></param>
    /// <param name="heroid"></param>
    /// <returns></returns>
    public static bool C2SExperenceHeroNew(int buildingid, int heroid)
    {
        // Building and member ids name the member to upgrade; the _NEW action code matches
        // C2SAppointHeroNew.
        C2SPeculiarMemberUpgrade pbData = new C2SPeculiarMemberUpgrade();
        pbData.buildId = buildingid;
        pbData.memberId = heroid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberUpgrade>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_NEW, pbData);
    }
    /// <summary>
    /// 获取当前提升英雄
    /// </summary>
    public static bool C2SGetExperenceHero(int buildingid)
    {
        // Only the building id is sent. The reply names whichever member is upgrading in that
        // building.
        C2SPeculiarMemberUpgInfo pbData = new C2SPeculiarMemberUpgInfo();
        pbData.buildId = buildingid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberUpgInfo>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_INFO, pbData);
    }
    /// <summary>
    /// 直接完成英雄提升
    /// </summary>
    /// <returns></returns>
    public static bool C2SUpgradeHeroSpeedUp(int buildingid, int itemid,int itemNum)
    {
        // itemNum lets one request spend several speed-up items of the same id. All three values
        // are sent as given, with no check of how many the player holds.
        C2SPeculiarMemberUpgUp pbData = new C2SPeculiarMemberUpgUp();
        pbData.buildId = buildingid;
        pbData.itemId = itemid;
        pbData.itemNum = itemNum;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberUpgUp>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_UP, pbData);
    }
    /// <summary>
    /// 解聘
    /// </summary>
    /// <param name="buildingid"></param>
    /// <param name="heroid"></param>
    /// <returns></returns>
    public static bool C2SFireHero(int buildingid, int heroid)
    {
        // The building and member pair identifies the member to dismiss. The client asks for no
        // confirmation here; any prompt has to happen before this call.
        C2SPeculiarMemberFire pbData = new C2SPeculiarMemberFire();
        pbData.buildId = buildingid;
        pbData.memberId = heroid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberFire>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FIRE, pbData);
    }
    public static bool C2SGetPowerAreaInfo(long roleid)
    {
        // showRoleId picks whose area is shown, so the same call serves the player's own view and
        // views of other roles.
        C2SPeculiarShowInfo pbData = new C2SPeculiarShowInfo();
        pbData.showRoleId = roleid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarShowInfo>(C2S_ActionEnumEnum.C2S_PECULIAR_SHOW, pbData);
    }
    public static bool C2SGetPowerAreaGeniusRank(int page, int pagecount)
    {
        // page and pageCount go straight into the ranking request. Whether pages start at 0 or 1,
        // and any size limit, are not applied here.
        C2SPeculiarGeniusRanking pbData = new C2SPeculiarGeniusRanking();
        pbData.page = page;
        pbData.pageCount = pagecount;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarGeniusRanking>(C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_RANKING, pbData);
    }
    public static bool C2SPeculiarMemberFuse(int buildingId,int UpId,int downId)
    {
        // The two member ids land in separate upMemberId and downMemberId fields, so their order
        // changes the meaning of the fuse.
        C2SPeculiarMemberFuse pbData = new C2SPeculiarMemberFuse();
        pbData.buildId = buildingId;
        pbData.upMemberId = UpId;
        pbData.downMemberId = downId;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarMemberFuse>(C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FUSE, pbData);
    }
    public static bool C2SPeculiarGeniusAuthenticate(int buildingId, int memberId)
    {
        // Building and member ids identify the member whose genius is authenticated; nothing else
        // is sent.
        C2SPeculiarGeniusAuthenticate pbData = new C2SPeculiarGeniusAuthenticate();
        pbData.buildId = buildingId;
        pbData.memberId = memberId;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarGeniusAuthenticate>(C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_AUTHENTICATE, pbData);
    }
    public static bool C2SAttackPirateEnergyChange(int value)
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PHYSICQUE_CHANGE);
    }
    public static bool C2SGetArmTowerEnergy()
    {
        // No payload; the tower energy value arrives in the server reply.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_REFRESH_PVE_TOWER_ENERGY);
    }
    public static bool C2SGetPVERallyList()
    {
        // Logs a debug line on every call before sending, so frequent calls show up in the
        // GameDebug output.
        GameDebug.Log("这个消息发送过多");
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_PVE_RALLIES);
    }
    //领取登录奖励
    public static bool C2SGetLoginReward(int id)
    {
        // Builds a PBInt with the reward id. C2SGetLoginRewardNew below builds the same payload
        // under a different action code.
        PBInt pbData = new PBInt();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD, pbData);
    }
    public static bool C2SGetLoginRewardNew(int id)
    {
        // Same payload as C2SGetLoginReward; only the action code C2S_RECEIVE_CONTINUE_REWARD_NEW
        // differs.
        PBInt pbData = new PBInt();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD_NEW, pbData);
    }
    //获取国王UI
    public static bool GetKingID(int ServerId)
    {
        // The server id passed in is the whole payload of C2S_GET_KING_ID.
        PBInt pbData = new PBInt();
        pbData.value = ServerId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_KING_ID, pbData);
    }
    //获取警报预备队
    public static bool C2SGetAlertPrepareArmy()
    {
        // Empty request. The reserve army data arrives in a separate reply.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_PREPARE);
    }
    //打开战斗回放
    public static bool C2SShowFight(int FightId)
    {
        // LittleLoading.Open(3f) runs before the message is built, so the loading overlay appears
        // even when SendNetMessage then returns false.
        LittleLoading.Open(3f);
        PBInt pbData = new PBInt();
        pbData.value = FightId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT, pbData);
    }
    
    public static bool C2SFightScriptNew(int serverId, int fightId)
    {
        // Also opens LittleLoading first. Unlike C2SShowFight it sends a server id next to the
        // fight script id, under the _NEW action.
        LittleLoading.Open(3f);
        C2SFightScript pbData = new C2SFightScript();
        pbData.serverId = serverId;
        pbData.fightScriptId = fightId;
        return Game.ClientNetWork.SendNetMessage<C2SFightScript>(C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT_NEW, pbData);
    }
    //编辑舰队
    public static bool C2SForMationWarShip(int FormationId , List<C2SFormationWarshipArrange> WarShipList)
    {
        // AddRange copies the list's elements into warshipId, so later changes to the caller's
        // list do not change which entries the message holds.
        C2SWarshipArrange pbData = new C2SWarshipArrange();
        pbData.id = FormationId;
        pbData.warshipId.AddRange(WarShipList);
        return Game.ClientNetWork.SendNetMessage<C2SWarshipArrange>(C2S_ActionEnumEnum.C2S_ARRANGE_FORMATION_WARSHIP,pbData);
    }
    //编辑舰队战机
    public static bool C2SForMationAircraftCarrier(int FormationId,int CVID)
    {
        LittleLoading.Open(3f);
        // The formation id is the key and the carrier id the value. LittleLoading opens before the
        // message is built.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = FormationId;
        pbData.value = CVID;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ARRANGE_AIRCRAFTCARRIER, pbData);
    }
    //战机分解
    public static bool C2SAirCraftcarroerDecompose(int produceId)
    {
        LittleLoading.Open(3f);
        // One produce id fills the decompose message, after LittleLoading is opened.
        C2SAirCraftCarrierDecompose pbData = new C2SAirCraftCarrierDecompose();
        pbData.produceId = produceId;
        return Game.ClientNetWork.SendNetMessage<C2SAirCraftCarrierDecompose>(C2S_ActionEnumEnum.C2S_AIRCRAFTCARRIER_DECOMPOSE, pbData);
    }
    //战机突破
    public static bool C2SCVColorQualityUp(int productId)
    {
        // The product id is the whole PBInt payload; no loading overlay is opened for this
        // request.
        PBInt pbData = new PBInt();
        pbData.value = productId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_COLOR_QUALITY_UP_AIRCRAFTCARRIER, pbData);
    }
    //获取战机信息
    public static bool C2SCVProfile(int productId)
    {
        // The produce id selects the carrier whose profile is returned.
        C2SAirCraftCarrierProfile pbData = new C2SAirCraftCarrierProfile();
        pbData.produceId = productId;
        return Game.ClientNetWork.SendNetMessage<C2SAirCraftCarrierProfile>(C2S_ActionEnumEnum.C2S_AIRCRAFTCARRIER_PROFILE, pbData);
    }
    //编辑舰队一键上阵
    public static bool C2SAutoAddFormation(int FormationId)
    {
        // Only the formation id is sent. The server picks the units to place, and nothing is
        // chosen on the client.
        PBInt pbData = new PBInt();
        pbData.value = FormationId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ARRANGE_AUTO_CREEPS,pbData);
    }
    //编辑舰队一键撤下
    public static bool C2SAutoCutFormation(int FormationId)
    {
        // Sends the formation id under C2S_CANCLE_WARSHIP to clear its ships in one request.
        PBInt pbData = new PBInt();
        pbData.value = FormationId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CANCLE_WARSHIP,pbData);
    }
    //更改舰队战斗状态
    public static bool C2SChangFormationState(int formationId)
    {
        // Only the formation id is sent, after LittleLoading opens. The new state is not passed
        // in, so the request names the formation without a target state.
        LittleLoading.Open(3f);
        PBInt pbData = new PBInt();
        pbData.value = formationId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_FORMATION_UPDATE_STATE, pbData);
    }
    //修改全出状态
    public static bool C2SGoAllOutState(int state)
    {
        LittleLoading.Open(3f);
        // The state int is sent as given under C2S_CHANGE_ALL_OUT. Values outside the accepted set
        // are not filtered here.
        PBInt pbData = new PBInt();
        pbData.value = state;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHANGE_ALL_OUT,pbData);
    }
    //修改自动防御状态
    public static bool C2SAutoDefenceState(int state)
    {
        LittleLoading.Open(3f);
        // Same shape as C2SGoAllOutState but with C2S_CHANGE_AUTO_DEFNED; both open LittleLoading
        // first.
        PBInt pbData = new PBInt();
        pbData.value = state;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHANGE_AUTO_DEFNED,pbData);
    }
    //今天第一次休战
    public static bool C2SIsFristPeaceTime()
    {
        LittleLoading.Open(3f);
        // LittleLoading opens even though no payload is built, so the overlay covers the wait for
        // the reply.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_IS_FIRST_PEACE_TIME);
    }
    //搜索邮件
    public static bool C2SMailSearch(string str)
    {
        // The search text goes out as typed. Empty or null strings are not filtered here.
        PBString pbData = new PBString();
        pbData.value = str;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_MAIL_SEARCH, pbData);
    }
    //分享邮件
    public static bool C2SShareMail(long roleid , long mailid)
    {
        // The role id is the key and the mail id the value in the PBLongKeyValue.
        PBLongKeyValue pbData = new PBLongKeyValue();
        pbData.key = roleid;
        pbData.value = mailid;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_SHARE_OPEN, pbData);
    }
    //测试跟踪
    public static bool C2SReloadTrackInfo()
    {
        // Asks the server to resend tracking data. Like the two reloads below, it carries no
        // payload.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RELOAD_TRACK);
    }
    public static bool C2SReloadMyMarchsInfo()
    {
        // Asks for the player's marches again, which lets callers resynchronise after local state
        // drifts.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RELOAD_MARCHES);
    }
    public static bool C2SReloadTimeQueueInfo()
    {
        // Asks for the time queue again. Its data is what ClientControlMgr keeps in step with the
        // queue methods further down.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RELOAD_TIME_QUEUE);
    }
    public static bool C2SGamePing()
    {
        // Keep-alive: only C2S_PING_ALIVE is sent. How often it runs is decided by its callers.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PING_ALIVE);
    }
    public static bool C2SMarketHelpTime(long userId, long roleId)
    {
        // The user id is the key and the role id the value, the same order used by
        // GetOtherRoleHeroInfo and C2SChater.
        PBLongKeyValue pbData = new PBLongKeyValue();
        pbData.key = userId;
        pbData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_RSSHELP_TIME, pbData);
    }
    public static bool C2SMailLoadMore(int type, int count)
    {
        // Mail type is the key and the count to load the value; the count is not capped here.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = type;
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_LOAD_MORE, pbData);
    }
    public static bool C2SLoadMoreGroup(int group, long argId, int count)
    {
        // group, argId and count go into C2SMailGroupLoad as group, arg and num.
        C2SMailGroupLoad pbData = new C2SMailGroupLoad();
        pbData.group = group;
        pbData.arg = argId;
        pbData.num = count;
        return Game.ClientNetWork.SendNetMessage<C2SMailGroupLoad>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_LOAD_MORE, pbData);
    }
    //加速行军道具id,行军ID
    public static bool C2SMarchSpeedUp(int marchId,int itemId)
    {
        // The parameter order is marchId, itemId, but the message puts itemId in key and marchId
        // in value. Callers must pass the march first even though it is sent second.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = itemId;
        pbData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MARCH_SPEED_UP, pbData);
    }
    //添加标记
    public static bool C2SBookMarkAdd(string name,int type, int x, int y)
    {
        // The land point is built first and attached to the bookmark. No id is set, which tells an
        // add apart from C2SBookMarkEdit, where id is filled in.
        PBPoint pbLand=new PBPoint();
        pbLand.x=x;
        pbLand.y=y;
        C2SBookMarkInfo pbData = new C2SBookMarkInfo();
        pbData.name = name;
        pbData.point = pbLand;
        pbData.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_ADD, pbData);
    }
    public static bool C2SShareLand(int type,string value,int level, int x, int y,string allianname="")
    {
        // allianname defaults to an empty string, so shares without an alliance still set
        // allianceName instead of leaving it unset by the caller.
        PBPoint pbLand = new PBPoint();
        pbLand.x = x;
        pbLand.y = y;
        C2SSharePoint pbData = new C2SSharePoint();
        pbData.point = pbLand;
        pbData.type = type;
        pbData.value = value;
        pbData.level = level;
        pbData.allianceName = allianname;

        return Game.ClientNetWork.SendNetMessage<C2SSharePoint>(C2S_ActionEnumEnum.C2S_SHARE_POINT, pbData);
    }
    public static bool RequestWonderOccupyRecord(int wonderId)
    {
        // The wonder id is the whole payload; the local is named pbInt as in several other
        // methods.
        PBInt pbInt = new PBInt();
        pbInt.value = wonderId;
        return Game.ClientNetWork.SendNetMessage<PBInt> (C2S_ActionEnumEnum.C2S_GET_WONDER_OCCUPY_RECORD, pbInt);
    }
    //编辑标记
    public static bool C2SBookMarkEdit(int id,string name,int type, int x, int y)
    {
        // Builds the same C2SBookMarkInfo as C2SBookMarkAdd plus the id. That id decides which
        // bookmark the server replaces.
        PBPoint pbLand = new PBPoint();
        pbLand.x = x;
        pbLand.y = y;
        C2SBookMarkInfo pbData = new C2SBookMarkInfo();
        pbData.id = id;
        pbData.name = name;
        pbData.point = pbLand;
        pbData.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_EDIT, pbData);
    }
    //删除标记
    public static bool C2SBookMarkDelete(int id)
    {
        // Deleting needs only the bookmark id.
        PBInt pbInt = new PBInt();
        pbInt.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BOOKMARK_DELETE, pbInt);
    }
    public static bool C2SBookMarkInfo()
    {
        // Empty request for the full bookmark list.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BOOKMARK_INFOS);
    }
    //海盗
    public static bool C2SPirateTime(int x, int y)
    {
        // Sends only the coordinates as a PBPoint under C2S_PIRATE_CD.
        PBPoint pbInt = new PBPoint();
        pbInt.x=x;
        pbInt.y=y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_CD, pbInt);
    }
    //海盗拔点结束
    public static bool C2SPirateTimeEnd(int x,int y)
    {
        // Writes a debug log before building the point; the payload is the same shape as
        // C2SPirateTime.
        GameDebug.Log("发送时间到了");
        PBPoint pbInt = new PBPoint();
        pbInt.x = x;
        pbInt.y = y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_FINISH_CD, pbInt);
    }
    //一堆海盗结束
    public static bool C2SPiratesTimeEnd(List<PBPoint> info)
    {
        GameDebug.Log("一堆海盗结束时间到了");
        // AddRange copies every PBPoint in info into points. An empty list still sends a message,
        // just with no points.
        C2SPirateStateCDs pbInt = new C2SPirateStateCDs();
        pbInt.points.AddRange(info);
        return Game.ClientNetWork.SendNetMessage<C2SPirateStateCDs>(C2S_ActionEnumEnum.C2S_PIRATES_FINISH_CDS, pbInt);
    }
    //过来选择坐标
    public static bool C2SPointAndType(int x, int y,int targetx,int targety,int starttime,int level,int num,int type)
    {
        GameDebug.Log("攻击我的海盗基地的点 : "+x+","+y+" target : "+targetx+","+targety+" level : "+level+" Type:"+type);

        // Origin and target need two separate PBPoint objects because they are separate fields.
        // Sharing one object would make both coordinates the same.
        PBPoint origin = new PBPoint();
        PBPoint target = new PBPoint();
        origin.x = x;
        origin.y = y;
        target.x = targetx;
        target.y = targety;
        C2SPirate pbInt = new C2SPirate();
        pbInt.origin = origin;
        // The target point goes into the message field named targe.
        pbInt.targe = target;
        pbInt.startTime = starttime;
        pbInt.level = level;
        pbInt.num = num;
        pbInt.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SPirate>(C2S_ActionEnumEnum.C2S_PIRATE_ATTACK, pbInt);
        
    }
    //切换海盗击杀次数和海盗ID
    public static bool C2SPirateWantedUpdate(int num,int pirateid)
    {
        // The kill count is the key and the pirate id the value, the reverse of the parameter
        // names' usual id-first order.
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = num;
        pbData.value = pirateid;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_PIRATE_WANTED_UPDATE, pbData);
    }
    public static bool C2SGetPirates(int range)
    {
        // The range int is the whole payload of C2S_GET_RANGE_PIRATES.
        PBInt pbData = new PBInt();
        pbData.value = range;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_RANGE_PIRATES, pbData);
    }
    //发送邮件
    public static bool MailSend(int type, long toRoleId, string title, string content)
    {
        // The recipient role id goes into receviceId. Title and content are neither trimmed nor
        // length-checked here.
        C2SSendMail pbData = new C2SSendMail();
        pbData.type = type;
        pbData.receviceId = toRoleId;
        pbData.title = title;
        pbData.content = content;
        return Game.ClientNetWork.SendNetMessage<C2SSendMail>(C2S_ActionEnumEnum.C2S_MAIL_SEND, pbData);
    }
    //查看邮件
    public static bool MailOpen(long Mid)
    {
        // Opening a mail sends only its long id.
        PBLong pbData = new PBLong();
        pbData.value = Mid;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_OPEN, pbData);
    }
    //批量删除邮件mails
    public static bool MailDeleteOnce(int Type, List<long> MailToggleList)
    {
        C2SDeleteMail pbData = new C2SDeleteMail();
        // mail_id is given a new PBLongs before the loop because ids are added to mail_id.ids. An
        // empty MailToggleList still sends a delete request with no ids.
        pbData.mail_id = new PBLongs();
        pbData.type = Type;
        foreach (long mail in MailToggleList)
        {
            pbData.mail_id.ids.Add(mail);
        }
        return Game.ClientNetWork.SendNetMessage<C2SDeleteMail>(C2S_ActionEnumEnum.C2S_MAIL_DELETE, pbData);
    }
    //一键删除邮件
    public static bool MailDeleteAll(int Type)
    {
        // The type alone selects which box is cleared; no ids are listed.
        PBInt pbData = new PBInt();
        pbData.value = Type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_DElETEALL, pbData);
    }
    //批量删除邮件
    public static bool MailDeleteGroup(int mailType, List<PBIntLongKeyValue> groups)
    {
        // Each group pair from the list is added to entry in order; an empty list sends a request
        // with no entries.
        C2SMailGroupsDelete pbData = new C2SMailGroupsDelete();
        pbData.type = mailType;
        foreach (PBIntLongKeyValue group in groups)
        {
            pbData.entry.Add(group);
        }
        return Game.ClientNetWork.SendNetMessage<C2SMailGroupsDelete>(C2S_ActionEnumEnum.C2S_MAIL_GROUPS_DELETE, pbData);
    }
    //批量打开邮件mails
    public static bool MailAllOpen(int mailType, List<long> groups)
    {
        C2SMailSelect pbData = new C2SMailSelect();
        pbData.type = mailType;
        // The PBLongs is filled on its own and attached afterwards. The result has the same shape
        // as MailAllGetReward, which differs only in action code.
        PBLongs pbgorups = new PBLongs();
        foreach (long group in groups)
        {
            pbgorups.ids.Add(group);
        }
        pbData.mail_id = pbgorups;
        return Game.ClientNetWork.SendNetMessage<C2SMailSelect>(C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_READ, pbData);

    }
    //批量获得奖励Mails
    public static bool MailAllGetReward(int mailType, List<long> groups)
    {
        C2SMailSelect pbData = new C2SMailSelect();
        pbData.type = mailType;
        // Same construction as MailAllOpen; only C2S_MAIL_MULTIPLE_REWARD differs.
        PBLongs pbgorups = new PBLongs();
        foreach (long group in groups)
        {
            pbgorups.ids.Add(group);
        }
        pbData.mail_id = pbgorups;
        return Game.ClientNetWork.SendNetMessage<C2SMailSelect>(C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD, pbData);
    }
    //绑定联盟
    public static bool C2SBindingAlliance()
    {
        // No payload; the alliance to bind is not named in this request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BINDING_ALLIANCE);
    }
    //绑定联盟邮件
    public static bool C2S_MailJoinAlliance(long mailId, long allianceId)
    {
        // The mail id is the key and the alliance id the value. Joining goes through the mail that
        // carried the invitation.
        PBLongKeyValue pbData = new PBLongKeyValue();
        pbData.key = mailId;
        pbData.value = allianceId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_ALLIANCE_JOIN, pbData);

    }
    public static bool C2S_MailOpenAll2(int groupId, long argId)
    {
        // Same PBIntLongKeyValue as MailGroupOpen, with the group id as key and argId as value,
        // but the action marks the whole group as read.
        PBIntLongKeyValue pbData = new PBIntLongKeyValue();
        pbData.key = groupId;
        pbData.value = argId;
        return Game.ClientNetWork.SendNetMessage<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN_ALL, pbData);
    }
    /// <summary>
    /// 一键已读
    /// </summary>
    /// <returns>The open all.</returns>
    /// <param name="Type">0为系统，1为战报，2 为收藏,4是联盟部落，5是联盟战</param>
    public static bool MailOpenAll(int Type)
    {
        // Type is sent unchanged. Values outside the ones listed in the doc comment are not
        // rejected here.
        PBInt pbData = new PBInt();
        pbData.value = Type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_OPENALL, pbData);
    }
    //收藏邮件
    public static bool MailCancelSave(long id)
    {
        // Takes the same PBLong mail id as MailSave below and differs only in action code.
        PBLong pbData = new PBLong();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_CANCEL_SAVE, pbData);
    }
    public static bool MailSave(long id)
    {
        // Mirror of MailCancelSave.
        PBLong pbData = new PBLong();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_SAVE, pbData);
    }
    //初始化邮件
    public static bool MailInit(int type)
    {
        // The mail type int picks which box the server opens.
        PBInt pbData = new PBInt();
        pbData.value = type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_BOX_OPEN, pbData);
    }
    //邮箱分组打开
    public static bool MailGroupOpen(int groupId, long argId)
    {
        // The group id is the key and argId the value, the same layout as C2S_MailOpenAll2 and the
        // first two fields of C2SLoadMoreGroup.
        PBIntLongKeyValue pbData = new PBIntLongKeyValue();
        pbData.key = groupId;
        pbData.value = argId;
        return Game.ClientNetWork.SendNetMessage<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN, pbData);
    }
    public static bool MailDeliverReward(long mailId)
    {
        // Claims the reward attached to one mail, identified by its long id.
        PBLong pbData = new PBLong();
        pbData.value = mailId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_DELIVER_REWARD,pbData);
    }
    public static bool C2SMailGMInit()
    {

        // Empty request under C2S_MAIL_VIST.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_MAIL_VIST);
    }
    public static bool MailShare(long mailId)
    {
        // Takes the same long mail id as MailOpen, under the share action.
        PBLong pbData = new PBLong();
        pbData.value = mailId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_SHARE, pbData);
    }
    //查看名人馆血量
    public static bool HallOfWallPlayerMaxRally(int RallyId)
    {
        // The rally id is the only value sent.
        PBInt pbData = new PBInt();
        pbData.value = RallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_PLAYER_MAX_RALLY, pbData);
    }
    //查看公会详细信息
    public static bool AllianceStatInfo(long allianceId, int countryId)
    {
        // The alliance id is the key and the country id the value in a PBLongIntKeyValue.
        // AllianceOtherMemberInfo and AllianceShowOtherInfo use the same layout.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = allianceId;
        pbData.value = countryId;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_STAT_INFO, pbData);
    }
    //获取联盟公会的动态
    public static bool AllianceGetEvent(int count)
    {
        // count is how many events to fetch; it is not capped here.
        PBInt pbData = new PBInt();
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_ALLIANCE_EVENT, pbData);
    }
    //其他联盟公会成员信息
    public static bool AllianceOtherMemberInfo(long AllianceId , int CityId)
    {
        // Same key/value layout as AllianceStatInfo, under the members action.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = AllianceId;
        pbData.value = CityId;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MEMBERS, pbData);
    }
    //其他联盟公会信息
    public static bool AllianceShowOtherInfo(long AllianceId, int CityId)
    {
        // Same layout again, under C2S_ALLIANCE_SHOW_INFO.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = AllianceId;
        pbData.value = CityId;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_SHOW_INFO, pbData);
    }
    //名人馆血量剩余marchs
    public static bool HallOfWarRallyMarches(int RallyId)
    {
        // The rally id selects the rally whose marches are listed.
        PBInt pbData = new PBInt();
        pbData.value = RallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RALLY_MARCHES, pbData);
    }
    //联盟加速
    public static bool AllianceHelpTime(long roleId,int queueType,int index,long userId, int optType = 0)
    {
        // optType defaults to 0. All five values go into the snake_case fields of
        // C2SAllianceHelpTime unchanged.
        C2SAllianceHelpTime pbData = new C2SAllianceHelpTime();
        pbData.role_id = roleId;
        pbData.queue_type = queueType;
        pbData.index = index;
        pbData.user_id = userId;
        pbData.opt_type = optType;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceHelpTime>(C2S_ActionEnumEnum.C2S_ALLIANCE_HELP_TIME, pbData);
    }
    //发没人能看到
    public static bool AllianceTowerResHelp(long marchId)
    {
        // The march id is a long here, unlike the int march ids used elsewhere in this class.
        PBLong pbData = new PBLong();
        pbData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP, pbData);
    }
    //发没人能看到
    public static bool AllianceTowerResHelpAll()
    {
        // No payload: help for every pending entry in one request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP_ALL);
    }
    //请求踢出成员原因
    public static bool JudgeKickOutFromAllianceTower(long roleid)
    {
        // Sends the role id to fetch tower attributes for that member before a kick decision.
        PBLong pbData = new PBLong();
        pbData.value = roleid;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_OTHER_FORCE_TOWER_ATTR, pbData);
    }
    //处理成员 踢出了
    public static bool KickOutFromAllianceTower(long roleid)
    {
        // The same role id shape as JudgeKickOutFromAllianceTower, under C2S_CVP_EXPEL.
        PBLong pbData = new PBLong();
        pbData.value = roleid;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_CVP_EXPEL, pbData);
    }
    //用于联盟中转
    public static bool GoToCVP()
    {
        // No payload; the teleport destination is not sent from the client.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GUIDE_TELEPORT);
    }
    //联盟马赛
    public static bool HallOfWarAllianceMarches(int warCount)
    {
        // The single int warCount is sent as the PBInt value.
        PBInt pbData = new PBInt();
        pbData.value = warCount;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_MARCHES, pbData);
    }
    //协议的东西太杂了，|分割的
    public static bool AllianceNoPlayerOpt(int OptType, long AllianceId ,string Extend)
    {
        // The alliance id is sent in be_operated_role_id, a field C2SAllianceOperate also uses for
        // role ids. Extend goes out as one string in extend1, and any splitting happens on the
        // receiving side.
        C2SAllianceOperate pbData = new C2SAllianceOperate();
        pbData.opt_type = OptType;
        pbData.be_operated_role_id = AllianceId;
        pbData.extend1 = Extend;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceOperate>(C2S_ActionEnumEnum.C2S_ALLIANCE_PLAYER_NOT_IN_OPT, pbData);
    }
    //屏蔽玩家列表
    public static bool AllianceBlockedPlayerList()
    {
        // Empty list request; the blocked alliance list below works the same way.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_PLAYER_LIST);
    }
    //屏蔽联盟列表
    public static bool AllianceBlockedList()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_LIST);
    }
    //已经邀请列表
    public static bool AllianceGetInvitedMyApplyList()
    {
        // Empty request; the lists fetched here and below differ only by action code.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_INVITED);
    }
    //已经申请列表
    public static bool AllianceGetMyApplyList()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_APPLY);
    }
    //地块内所有增援的发回去
    public static bool EmbassySendAllHome()
    {
        // No payload: every reinforcement in the tile is sent home by one request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SEND_ALL_REINFORCES_HOME);
    }
    //地块内的一个发回去
    public static bool EmbassySendOneHome(int marchId)
    {
        PBInt pbData = new PBInt();
        pbData.value = marchId;
        // A single march id picks the one reinforcement to send home.
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEND_REINFORCE_HOME, pbData);
    }
    public static bool EmbassyPlayerReinforces(int Myx, int Myy)
    {
        // Myx and Myy form the point whose reinforcements are listed.
        PBPoint pbData = new PBPoint();
        pbData.x = Myx;
        pbData.y = Myy;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_PLAYER_REINFORCES, pbData);
    }
    //已经申请列表
    public static bool AllianceGetApplyList()
    {
        // Empty request under C2S_ALLIANCE_APPLY_LIST.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_APPLY_LIST);
    }
    //已发送邀请列表
    public static bool AllianceGetSentInvitedList()
    {
        // Empty request for the invitations sent by the alliance.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_INVITED_LIST);
    }
    public static bool AllianceWonderReinforceMax(long roleId, long userId)
    {
        // Both role and user ids are sent, so the server can resolve the player across accounts.
        C2SWorldPlayer pbData = new C2SWorldPlayer();
        pbData.roleId = roleId;
        pbData.userId = userId;
        return Game.ClientNetWork.SendNetMessage<C2SWorldPlayer>(C2S_ActionEnumEnum.C2S_WONDER_MAX_REINFORCE, pbData);
    }
    public static bool AllianceReinforceDetail(long roleId)
    {
        // The role id selects the member whose defence data is returned.
        PBLong pbData = new PBLong();
        pbData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_MEMBER_DEFEND, pbData);
    }
    public static bool AllianceCommrntList(long allianceId, int index)
    {
        // The alliance id is the key and the index the value, which works as a paging offset.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = allianceId;
        pbData.value = index;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_COMMENT_LIST, pbData);
    }
    public static bool AlliancePostComment(string allianceId, string messsage)
    {
        // Here the alliance id is sent as a string key, unlike the long alliance ids used by the
        // other alliance methods.
        PBStringKeyValue pbData = new PBStringKeyValue();
        pbData.key = allianceId;
        pbData.value = messsage;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_POST_COMMENT, pbData);
    }
    public static bool GetPlayerListInfo(string serrchStr)
    {
        // The search text is sent as typed under C2S_GET_PLAYER_INFO; C2SSearchPlayer sends the
        // same shape under C2S_SEEK_PLAYER.
        PBString pbData = new PBString();
        pbData.value = serrchStr;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_GET_PLAYER_INFO, pbData);
    }
    public static bool GetOtherRoleHeroInfo(long userId, long roleId)
    {
        // The user id is the key and the role id the value. GetOtherRoleBoosts uses the same
        // layout.
        PBLongKeyValue pbData = new PBLongKeyValue();
        pbData.key= userId;
        pbData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_SHOW_OTHER_HERO, pbData);
    }

    public static bool GetOtherRoleBoosts(long userId, long roleId)
    {
        // Same pair as GetOtherRoleHeroInfo, under the attribute action.
        PBLongKeyValue pbData = new PBLongKeyValue();
        pbData.key = userId;
        pbData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_SHOW_OTHER_ATTRIBUTE, pbData);
    }
    
    public static bool C2SGetAlliacnePartList(int type)
    {
        // The type int picks which list is returned.
        PBInt pbData=new PBInt();
        pbData.value=type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_PART_LIST, pbData);
    }

    public static bool C2SAlliacneAutoJoin()
    {
        // No payload; the server chooses the alliance to join.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_SYS_JOIN);
    }

    //---------------------------------- 联盟科技 -----------------------------------
    public static bool C2SGetAllianceCVPTech()
    {
        // Empty request; the tech info, donation rank and upgrade requests below share the
        // ALLIANCE_SCIENCE action family.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_INFO);
    }
    public static bool C2SGetAllianceDonateRank()
    {
        // Empty request for the donation ranking.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_RANK);
    }
    public static bool C2SAllianceTechUpdate(int techId)
    {
        // The tech id is the whole payload of the upgrade request.
        PBInt pbData = new PBInt();
        pbData.value = techId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_UP, pbData);
    }
    
    public static bool C2SCVPCdRightNow(int count = 0)
    {
        // count defaults to 0 and is sent as num, so callers that omit it send a zero count.
        C2SAllianceScienceByCd pbData = new C2SAllianceScienceByCd();
        pbData.num = count;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceScienceByCd>(C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_BUY_CD, pbData);
    }

    // 领主战指挥中心开启状态与选择状态
    public static bool SendRequestMarkState()
    {
        // Empty request for open and selection state.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_MIN_WONDER_STATE);
    }
    //领主战选择分钟oi
    public static bool SendSelectMarkState(int selectId)
    {
        // The selected id is sent as given, with no check against the available options.
        PBInt pbData = new PBInt();
        pbData.value = selectId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_MIN_WONDER_SELECT, pbData);
    }
    //跟踪
    public static bool C2SAddTracking(long roleId,PBPoint point,string name, int countryId, string allianceName, string allianceTag)
    {
        // The caller's PBPoint is attached as is, with no copy made here. The rest of the target's
        // identity comes from the caller, not from a lookup.
        C2STrack pbInt = new C2STrack();
        pbInt.track_role_id = roleId;
        pbInt.point = point;
        pbInt.name = name;
        pbInt.countryId = countryId;
        pbInt.allianceName = allianceName;
        pbInt.allianceTag = allianceTag;
        return Game.ClientNetWork.SendNetMessage<C2STrack>(C2S_ActionEnumEnum.C2S_TRACK, pbInt);
    }
    //跟踪23
    public static bool C2SAddTrackingPosRoleId(int type, int x, int y, long roleId = 0)
    {
        // roleId defaults to 0. The type field tells whether the point or the role id is meant,
        // and both are always filled.
        C2STrackByPointOrRoleId pb = new C2STrackByPointOrRoleId();
        PBPoint pbPoint = new PBPoint();
        pbPoint.x = x;
        pbPoint.y = y;

        pb.type = type;
        pb.point = pbPoint;
        pb.roleId = roleId;
        
        return Game.ClientNetWork.SendNetMessage<C2STrackByPointOrRoleId>(C2S_ActionEnumEnum.C2S_TRACK_LOCAL, pb);
    }

    //撤军
    public static bool C2SMarchGoHome(int marchId)
    {
        // The march-back sound plays before the request is sent, so it plays even if sending
        // fails.
        World.Instance.PlayMarchBackSound();
        PBInt pbInt = new PBInt();
        pbInt.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_GO_HOME, pbInt);
    }
    //取消集结
    public static bool C2SRallyCancel(int rallyId)
    {
        // The rally id is the only value sent to cancel it.
        PBInt pbData = new PBInt();
        pbData.value = rallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_RALLY_CANCEL, pbData);
    }
    //召回
    public static bool C2SRecall(int marchId, int landx,int landy,float pixelPosX,float pixelPosY)
    {
        // Plays the march-back sound first, then sends both the tile coordinates and the float
        // pixel position, so the server gets the exact on-screen point where the recall happened.
        World.Instance.PlayMarchBackSound();
        C2SMarchRecall pbData = new C2SMarchRecall();
        pbData.marchId = marchId;
        pbData.curX = landx;
        pbData.curY = landy;
        pbData.pixelX = pixelPosX;
        pbData.pixelY = pixelPosY;
        return Game.ClientNetWork.SendNetMessage<C2SMarchRecall>(C2S_ActionEnumEnum.C2S_MARCH_RECALL, pbData);
    }
    //传送
    public static bool C2STeleport(int Targetx,int Targety,int towerStoreBackx = -1 , int towerStoreBacky = -1)
    {
        // towerStoreBackx and towerStoreBacky default to -1. The back point is always attached, so
        // a caller with no tower store still sends the point (-1, -1).
        C2STeleport pbData=new C2STeleport();
        PBPoint pbLand=new PBPoint();
        PBPoint towerStoreBackPoint = new PBPoint();
        pbLand.x=Targetx;
        pbLand.y=Targety;
        towerStoreBackPoint.x = towerStoreBackx;
        towerStoreBackPoint.y = towerStoreBacky;

        pbData.target=pbLand;
        pbData.towerStoreBackPoint = towerStoreBackPoint;
        return Game.ClientNetWork.SendNetMessage<C2STeleport>(C2S_ActionEnumEnum.C2S_TELEPORT, pbData);
    }


    public static bool C2SCollect(int id, int type)
    {
        return true;
    }
    public static bool C2SWorldWonderInfo()
    {
        return true;
    }
    //退出大世界
    public static bool C2SQuitWorld()
    {
        // Empty request under C2S_OUT_WORLD.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_OUT_WORLD);
    }
    //行军
    public static bool C2SMarch(WorldMarchEnum type, int x, int y, long roleid, long userid,  int formationID = 0,  int pirateID = 0, List<net_pb.PBArg3> ship = null, int rallyTime = 0, int rallyId = -1, List<net_pb.PBNeedResource> res = null, int donateNum = 0, int useCVEquipSkill = 0, int useMoppingUpItemId = 0)
    {
        // The march sound for this type plays before any payload work, so it plays even if a later
        // step throws.
        World.Instance.PlayMarchSound(type);
        C2SMarch pbData = new C2SMarch();
        // The enum's int value is what goes on the wire, so renumbering WorldMarchEnum changes the
        // requests sent.
        pbData.marchType = (int)type;
        // Incoming x and y pass through World.TransformUnitToLand before being stored. Callers
        // pass coordinates in the unit that converter expects, not ones already in land
        // coordinates.
        WorldUnit unit = World.TransformUnitToLand(x, y);
        PBPoint pbLand = new PBPoint();
        pbLand.x = unit.x;
        pbLand.y = unit.y;
        pbData.target = pbLand;
        pbData.targetRoleId = roleid;
        pbData.targetUserId = userid;
        pbData.formationId = formationID;
        pbData.pirateId = pirateID;
        pbData.meteorite = donateNum;
        pbData.useCVEquipSkill = useCVEquipSkill;
        pbData.useMoppingUpItemId = useMoppingUpItemId;

        // A null ship list leaves both ship and troop empty. A non-null list is copied in order.
        if (ship != null)
        {
            for (int i = 0; i < ship.Count; i++)
            {
                pbData.ship.Add(ship[i]);
            }

            // For AllianceTowerRepair each ship entry is also copied into troop, with arg2 as key
            // and arg3 as value. Other march types only fill ship.
            if (type == WorldMarchEnum.AllianceTowerRepair)
            {
                for (int j = 0; j < ship.Count; j++)
                {
                    PBIntKeyValue intKeyValue = new PBIntKeyValue();
                    intKeyValue.key = ship[j].arg2;
                    intKeyValue.value = ship[j].arg3;

                    pbData.troop.Add(intKeyValue);
                }
            }
        }

        // rallyTime defaults to 0 and rallyId to -1, so marches outside a rally carry -1.
        pbData.rallyTime = rallyTime;
        pbData.rallyId = rallyId;

        // Resource entries are copied only when res is non-null; a null list leaves res empty.
        if (res != null)
        {
            for (int i = 0; i < res.Count; i++)
            {
                pbData.res.Add(res[i]);
            }
        }
        // heroLevel is set to -1 on every march; no parameter reaches this field.
        pbData.heroLevel = -1;

        // skillList gets one C2SCVEquipAirCraftUseSkill per matched skill. When nothing matches it
        // stays empty and the later AddRange adds nothing.
        List<C2SCVEquipAirCraftUseSkill> skillList = new List<C2SCVEquipAirCraftUseSkill>();
        // Key/value pairs for the current carrier produce id. The loop below reads value as the
        // skill id and key as the slot.
        List<PBIntKeyValue> productIdData = Game.CVMgr.GetSkillIDbyCVProductID(Game.EquipmentMgr.CurProduceId);

        {
            // Both pixel positions start from the role's own land point.
            PBPoint point = Game.Instance.ClientRoleInfo.point;
            WorldUnit cvPixelPos1 = World.TransformLandToPixel(point.x, point.y);
            WorldUnit portPixelPos = World.TransformLandToPixel(point.x, point.y);
            // 80 * 4 / 5 is integer math: 320 / 5 = 64, so the first base position has its y
            // raised by 64 pixels.
            cvPixelPos1.y += 80 * 4 / 5;
            Vector3 cvBasePos1 = new Vector3(cvPixelPos1.x, cvPixelPos1.y, -200f);
            Vector3 cvBasePos2 = new Vector3(portPixelPos.x, portPixelPos.y, -200f);

            // With t = 1.0 Lerp returns cvBasePos2 exactly, so cvPixelPosResult is the port pixel
            // position at z -200. That point is converted back to land for curX and curY.
            Vector3 cvPixelPosResult = Vector3.Lerp(cvBasePos1, cvBasePos2, 1.0f);
            WorldUnit exitCVBasePos = World.TransformPixelToLand((int)cvPixelPosResult.x, (int)cvPixelPosResult.y);

            List<int> skillSet = Game.EquipmentMgr.EquipmentSkillInfo;               //技能ID，筛选技能
            // A null skill set skips the matching, so the march carries no skill uses.
            if (skillSet != null)
            {
                for (int i = 0; i < skillSet.Count; i++)
                {
                    // Matching compares s.value with each configured skill id. If several entries
                    // share a value, Find returns the first one.
                    PBIntKeyValue intKeyValue = productIdData.Find(s => (s.value == skillSet[i]));      //skillSet:配置表的技能ID 与 s.value：后台存储的技能ID
                    if (intKeyValue != null)
                    {
                        C2SCVEquipAirCraftUseSkill sendData = new C2SCVEquipAirCraftUseSkill();
                        sendData.produceId = Game.EquipmentMgr.CurProduceId;   //玩家战机产品ID             
                        sendData.position = intKeyValue.key;               //skill key其实是所在孔位     
                        // marchId is 0 because the march being requested has no id yet.
                        sendData.marchId = 0;              //march Id
                        sendData.curX = exitCVBasePos.x;     //exitCVBasePos创建战机的位置               
                        sendData.curY = exitCVBasePos.y;
                        sendData.pixelX = cvPixelPosResult.x;      //像素点上给战机定位
                        sendData.pixelY = cvPixelPosResult.y;

                        // optType 0 marks these entries as skill uses attached at march start, in
                        // the same message as C2SCVEquipSkillUse's optType.
                        sendData.optType = 0;
                        skillList.Add(sendData);
                    }
                }
            }
        }
        // All matched skill uses ride on the march request itself instead of separate
        // C2SCVEquipSkillUse calls.
        pbData.useSkills.AddRange(skillList);

        return Game.ClientNetWork.SendNetMessage<C2SMarch>(C2S_ActionEnumEnum.C2S_MARCH, pbData);
    }

    //地块信息，使用数据收发
    public static bool GetWorldBuildLandData(int x, int y, int xOffset, int yOffset, int serverId)
    {
        // The point and the two offsets describe a block of land to load; serverId lets the block
        // come from a server other than the current one.
        PBPoint pbLand = new PBPoint();
        pbLand.x = x;
        pbLand.y = y;
        C2SLoadWorldRss pbData = new C2SLoadWorldRss();
        pbData.point = pbLand;
        pbData.x_offset = xOffset;
        pbData.y_offset = yOffset;
        pbData.serverId = serverId;
        return Game.ClientNetWork.SendNetMessage<C2SLoadWorldRss>(C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES, pbData);
    }
    public static bool GetWorldBuildLandInfo(int x, int y)
    {
        // The PBPoint itself is the payload for a single tile's info.
        PBPoint pbLand=new PBPoint();
        pbLand.x=x;
        pbLand.y=y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO, pbLand);
    }
    //集结部队
    public static bool SendGetRallyTroops(int rallyId)
    {
        // The rally id picks the rally whose troops are listed.
        PBInt pbData = new PBInt();
        pbData.value = rallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_TROOPS, pbData);
    }
    //集结点
    public static bool SendGetRallyPoint(int rallyId)
    {
        // Same rally id payload as SendGetRallyTroops, asking for the rally's origin point.
        PBInt pbData = new PBInt();
        pbData.value = rallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_ORIGIN, pbData);
    }
    /// <summary>
    /// 各种功能操作
    /// </summary>
    /// <returns></returns>
    public static bool C2SAllianceOperate(int roleType, long roleId=0L,string extend1="",string extend2="", PBPlayerInfo playerInfo = null, string name = "", PBPoint TowerPoint = null)
    {
        // Every parameter except roleType has a default. An omitted playerInfo or TowerPoint is
        // written as null, and omitted strings as empty.
        C2SAllianceOperate pbData = new C2SAllianceOperate();
        pbData.opt_type = roleType;
        pbData.be_operated_role_id = roleId;
        pbData.extend1 = extend1;
        pbData.extend2 = extend2;
        pbData.player = playerInfo;
        pbData.name = name;
        pbData.towerPoint = TowerPoint;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceOperate>(C2S_ActionEnumEnum.C2S_ALLIANCE_OPERATE, pbData);
    }
    public static bool C2SAllianceBuyItem(int itemId)
    {
        // The item id is the only value sent to the alliance mall.
        PBInt pbData = new PBInt();
        pbData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_BUY_MALL, pbData);
    }
    //治疗按钮
    public static bool C2SHeal(int type, List<C2SCureTroop> list)
    {
        // Each troop entry is added to wound in list order. An empty list still sends a cure
        // request of the given type.
        C2SCure pbData = new C2SCure();
        pbData.type = type;
        foreach (C2SCureTroop troop in list)
        {
            pbData.wound.Add(troop);
        }
        return Game.ClientNetWork.SendNetMessage<C2SCure>(C2S_ActionEnumEnum.C2S_CURE, pbData);
    }
    //重新判断是否跟自己打
    public static bool RejudgeIsAttackMe()
    {
        // Empty request that asks the server to reassess whether the role is under attack.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SYN_IS_ATTACK);
    }
    ///<param name="allianceId="></param> 
    //确定加入联盟
    public static bool C2SAllianceJoin(long allianceId)
    {
        // The alliance id is the whole payload.
        PBLong pbData = new PBLong();
        pbData.value = allianceId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN, pbData);
    }
    //接受消息新手引导
    public static bool C2SAddNewGuide(int key, int value = -1)
    {
        // With key -1 and Global.Bi_data_Log false the method returns false before anything is
        // built, logged or sent. With logging on, key -1 goes through.
        if (key == -1 && !Global.Bi_data_Log)
        {
            return false;
        }
        PBIntKeyValue pbData = new PBIntKeyValue();
        pbData.key = key;
        // A value of -1 means the guide id is looked up instead of taken from the caller.
        if (value == -1)
        {
            // The sentinel is replaced by the guide id of the last detail in group key.
            // ResetClickBuildId runs only when the CityMainBackgroupMgr singleton exists.
            pbData.value = ExlField_GuideDetail.GetNewGuideID(ExlField_GuideDetail.getLastGuideDetail(key));
            if (CityMainBackgroupMgr.Instance != null)
            {
                CityMainBackgroupMgr.Instance.ResetClickBuildId();
            }
        }
        else
        {
            pbData.value = value;
        }
        if (key != -1)
        {
            // Finishing the guide quest is checked only when the client controls itself by level.
            // It compares the caller's original value, so passing -1 or the group's final guide id
            // both finish it.
            if (Game.ClientControlMgr.IsSelfControlByLv())
            {
                int lastgroup = ExlField_GuideDetail.getLastGuideDetail(key);
                if (value == ExlField_GuideDetail.GetNewGuideID(lastgroup) || value == -1)
                {
                    Game.ClientControlMgr.FinishGuideQuest();
                }
            }
        }
        // Both logs get the final pbData.value, which is the looked-up id when -1 was passed in.
        MonitorSDK.MonitorSDKManager.SetTutorialCompletion(pbData.value, string.Empty);
        LogManager.Instance.PushGuideLog(pbData.value, pbData.key);
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE, pbData);
    }
    public static bool FindResForGuide()
    {
        // Empty request under C2S_ROLE_CREATE_RSS.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ROLE_CREATE_RSS);
    }
    //重建新手引导数据
    public static bool C2SBreakGude()
    {
        // Empty request to rebuild guide data.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BREAK_NEW_GUIDE);
    }
    //修复资源点
    public static bool C2SRepairRes(int x,int y)
    {
        // The tile coordinates are the whole payload.
        PBPoint pbLand = new PBPoint();
        pbLand.x = x;
        pbLand.y = y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_REPAIR_RSS, pbLand);
    }
    //解散联盟
    public static bool C2SAllianceCancel(string AName)
    {
        // With the new join flow on, the name is sent as a nameLike search through
        // C2SAllianceListNew. Otherwise it goes as a PBString under C2S_ALLIANCE_LIST, the same
        // action C2SAllianceList sends with no payload.
        if(AllianceMgr.IsOpenNewJoin()) 
        {
            return C2SAllianceListNew(AName);
        }
        else
        {
            PBString pbData = new PBString();
            pbData.value = AName;
            return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST, pbData);
        }
    }
    //获取申请解散的十个联盟
    public static bool C2SAllianceList()
    {
        // With the new flow on, this asks for the recommended list (type 0) from page 0, leaving
        // out full alliances and ones with a different language.
        if(AllianceMgr.IsOpenNewJoin())
        {
            return C2SAllianceListNew (
                searchType:0,
                excludeFullMember:true, 
                excludeDiffLanguage: true, 
                page:0
            );
        }
        else
        {
            // Without the new flow, the list request carries no filters at all.
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST);
        }
    }
    /// <summary>
    /// 新联盟请求
    /// </summary>
    /// <param name="searchType">0：推荐，1：榜单，2：加入</param>
    /// <param name="excludeFullMember">0：不排除，1：排除</param>
    /// <param name="excludeDiffLanguage">0：不排除，1：排除</param>
    /// <param name="page">当前页数，从0开始</param>
    public static bool C2SAllianceListNew(int searchType, bool excludeFullMember, bool excludeDiffLanguage, int page)
    {
        // The two bools are sent as bools, even though the doc comment describes them as 0 and 1.
        C2SAlliancesSeek pbData = new C2SAlliancesSeek();
        pbData.searchType = searchType;
        pbData.excludeFullMember = excludeFullMember;
        pbData.excludeDiffLanguage = excludeDiffLanguage;
        pbData.page = page;
        return Game.ClientNetWork.SendNetMessage<C2SAlliancesSeek>(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST_NEW, pbData);
    }



    public static bool C2SAllianceListNew(string nameLike)
    {
        // Only nameLike is set. searchType, page and both exclude flags keep their message
        // defaults.
        C2SAlliancesSeek pbData = new C2SAlliancesSeek();
        pbData.nameLike = nameLike;
        return Game.ClientNetWork.SendNetMessage<C2SAlliancesSeek>(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST_NEW, pbData);
    }

    //检查名字类型
    public static bool C2SCreatCheck(string type, string value)
    { 
        // The type string is the key and the candidate name the value, so one action checks
        // several kinds of name.
        PBStringKeyValue pbData = new PBStringKeyValue();
        pbData.key = type;
        pbData.value = value;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_CHECK_NAME, pbData);
    }
    //创建联盟
    public static bool C2SCreatAlliance(string AName,string ATag,string Icon)
    {
        // Name, tag and icon go into name, tag and symbol unchanged; validation is left to
        // C2SCreatCheck or the server.
        C2SAllianceCreate pbData = new C2SAllianceCreate();
        pbData.name = AName;
        pbData.tag = ATag;
        pbData.symbol = Icon;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceCreate>(C2S_ActionEnumEnum.C2S_ALLIANCE_CREATE, pbData);
    }
    /// <summary>
    /// 技能洗点
    /// </summary>
    /// <returns></returns>
    public static bool HeroSkillReset (int itemId )
    {
        // The item id used for the reset is the only value sent.
        PBInt pbInt = new PBInt();
        pbInt.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_HERO_SKILL_RESET,pbInt);
    }

    public static bool C2SHeroSkillUp(int skillId)
    {
        // The skill id is the whole payload.
        PBInt pbInt = new PBInt();
        pbInt.value = skillId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_HERO_SKILL_UP, pbInt);
    }
    public static bool C2SSkillUp(int skillkey, int skillid)
    {
        // skillkey is the key and skillid the value under C2S_RESEARCH_SKILL_UP. C2SUnlockSkill
        // uses the same layout.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = skillkey;
        pbInt.value = skillid;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RESEARCH_SKILL_UP, pbInt);
    }
    /// <summary>
    /// 解锁技能
    /// </summary>
    /// <param name="skillkey"> key值</param>
    /// <param name="skillid">//格子id</param>
    /// <returns></returns>
    public static bool C2SUnlockSkill(int skillkey, int skillid)
    {
        // Same key/value layout as C2SSkillUp; per the doc comment the value is a grid id here.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = skillkey;
        pbInt.value = skillid;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RESEARCH_UNLOCK, pbInt);
    }
    /// <summary>
    /// 请求积分赛信息
    /// </summary>
    /// <returns></returns>
    public static bool C2SEventInfo(int id)
    {
        // The event id is the whole payload. The point, record and ranking requests below take the
        // same id.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_INFO, pb);
    }
    /// <summary>
    /// 请求玩家积分
    /// </summary>
    public static bool C2SEventMemberPoint(int id)
    {
        // Same event id payload, asking for the member's points.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_MEMBER_POINT, pb);
    }
    /// <summary>
    /// 请求下个可兑换等级和奖励物品
    /// </summary>
    public static bool C2SEventrecord(int id)
    {
        // Same event id payload, asking for the next redeemable level.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RECORD, pb);
    }
    /// <summary>
    /// 请求本赛季积分排行榜
    /// </summary>
    public static bool C2SEventRank(int id)
    {
        // Same event id payload for the ranking of this season.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RANKING, pb);
    }

    /// <summary>
    /// 请求跨服积分排行榜
    /// </summary>
    public static bool C2SGetCrossServerEventRank(int id)
    {
        // Same event id payload under C2S_EVENT_RANKING_SHOW.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RANKING_SHOW, pb);
    }
    
    /// <summary>
    /// 请求跨服积分排行榜对应的榜单
    /// </summary>
    public static bool C2SGetCrossServerEventRankPage(int id, int page)
    {
        // Adds a page to the event id for the paged ranking.
        C2SEventRankingTwo pb = new C2SEventRankingTwo();
        pb.eventId = id;
        pb.page = page;
        return Game.ClientNetWork.SendNetMessage<C2SEventRankingTwo>(C2S_ActionEnumEnum.C2S_EVENT_RANKING_TWO, pb);
    }

    /// <summary>
    /// 请求当日玩法活跃度信息
    /// </summary>
    /// <returns></returns>
    public static bool C2SActiveDaily()
    {
        // Empty request under C2S_ANIMATE_PANE.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ANIMATE_PANE);
    }
    /// <summary>
    /// 请求BOSS坐标
    /// </summary>
    public static bool C2SGetWorldPossPositionAndBlood(int worldbossID)
    {
        // The boss id is the only value sent.
        PBInt pb = new PBInt();
        pb.value = worldbossID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_WORLD_BOSS_POINT, pb);
    }
    /// <summary>
    /// 请求BOSS战斗历史
    /// </summary>
    public static bool GetWorldBossHistroy(int worldbossID)
    {
        // The boss id selects whose fight history is returned.
        PBInt pb = new PBInt();
        pb.value = worldbossID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_WORLD_BOSS_RECORDS, pb);
    }
    /// <summary>
    /// 获取世界BOSS排名信息
    /// </summary>
    /// <returns></returns>
    public static bool GetWorldBossRanking(int worldbossID)
    {
        // Same boss id payload for the ranking.
        PBInt pb = new PBInt();
        pb.value = worldbossID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_WORLD_BOSS_RANKING, pb);
    }
    /// <summary>
    /// 领取宝箱
    /// </summary>
    /// <returns></returns>
    public static bool C2SActiveDailyBox(int id)
    {
        // The box id picks which activity box is claimed.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE, pb);
    }
    //聊天发送   -1 默认国家  0 默认世界    整数为roomid
    ///<param name="type=-1"></param>
    public static bool C2SChatSend(int chattype,string chatcontent,long roomId=-1,long roleId=-1)
    {
        // The chat type and content are always set. The room and target fields depend on the -1
        // sentinels below.
        C2SChat pbData = new C2SChat();
        pbData.type=chattype;
        pbData.content=chatcontent;
        // The default -1 leaves chatRoom_id unset. Any other value, including 0, is written.
        if(roomId!=-1)
        {
            pbData.chatRoom_id = roomId;
        }
        // Likewise, chatTo is set only when roleId is not -1.
        if (roleId != -1)
        {
            pbData.chatTo = roleId;
        }
        return Game.ClientNetWork.SendNetMessage<C2SChat>(C2S_ActionEnumEnum.C2S_CHAT,pbData);
    }

    public static bool C2SChatTransSend(PBChatMessage pbData)
    {
        // A null message returns false without calling the network layer.
        if (pbData == null)
        {
            return false;
        }
        return Game.ClientNetWork.SendNetMessage<PBChatMessage>(C2S_ActionEnumEnum.C2S_CHAT_TRANS, pbData);
    }
    //检查聊天状态
    public static bool C2SChater(long userid,long roleid)
    {
        // The user id is the key and the role id the value.
        PBLongKeyValue pbData = new PBLongKeyValue();
        pbData.key = userid;
        pbData.value = roleid;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_CHATER,pbData);
    }
    //创建聊天室
    public static bool C2SChatCreatRoom(string name ,string welcome)
    {
        // The room name is the key and the welcome text the value.
        PBStringKeyValue pbData = new PBStringKeyValue();
        pbData.key = name;
        pbData.value = welcome;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_CREATE,pbData);
    }
    //加入聊天室
    public static bool C2SChatJointRoom(string name)
    {
        // Joining goes by room name, not id.
        PBString pbData = new PBString();    
        pbData.value=name;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHATROOM_JOIN,pbData);
    }
    //退出聊天室
    public static bool C2SChatRoomQuit(long id)
    {
        // Leaving goes by the long room id.
        PBLong pbData = new PBLong();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_CHATROOM_QUIT,pbData);
    }
	public static bool C2SChatAllianceRecord(int count)
    {
        // count is how many alliance chat records to fetch.
        PBInt pbData = new PBInt();
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHAT_ALLIANCE_RECORD, pbData);
    }
    public static bool C2SChatRoomRecord(long id,int count)
    {
        // The room id is the key and the record count the value.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = id;
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_RECORD, pbData);
    }
    public static bool C2SChatFriendRecord(long id, int count)
    {
        // Same layout and same C2S_CHATROOM_RECORD action as C2SChatRoomRecord, so with the same
        // arguments both requests are identical.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = id;
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_RECORD, pbData);
    }
    //聊天室成员列表
    public static bool C2SChatRoomMember(long id)
    {
        // The room id selects the room whose members are listed.
        PBLong pbData = new PBLong();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_CHATROOM_MEMBER,pbData);
    }
    //聊天室操作--0解散 1设置 2踢出 3转让 4申请
    ///param<roleid=-1></param>
    public static bool C2SChatRoomOperate(long roomID,int type,long roleID=-1)
    {
        // roleID defaults to -1, which leaves opt_role unset, as the operations without a target
        // role need.
        C2SOptChatRoom pbData = new C2SOptChatRoom();
        pbData.chatRoom_id=roomID;
        pbData.opt_type=type;
        if(roleID!=-1)
        {
            pbData.opt_role=roleID;
        }
        return Game.ClientNetWork.SendNetMessage<C2SOptChatRoom>(C2S_ActionEnumEnum.C2S_CHATROOM_OPERATE,pbData);
    }
    //聊天室欢迎语编辑
    public static bool C2SChatRoomWelcome(long roomID,string message)
    {
        // The room id is the key and the welcome text the value.
        PBLongStringKeyValue pbData = new PBLongStringKeyValue();
        pbData.key = roomID;
        pbData.value=message;
        return Game.ClientNetWork.SendNetMessage<PBLongStringKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_WELCOM,pbData);
    }
    //阅读消息回执
    public static bool C2SReadChating(int type,long ID)
    {
        // The chat type is the key and the id the value.
        PBIntLongKeyValue pbData = new PBIntLongKeyValue();
        pbData.key = type;
        pbData.value= ID;
        return Game.ClientNetWork.SendNetMessage<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_CHAT_READ,pbData);
    }
    /// <param name="roleID"></param>  
    //添加好友邀请
    ///<param name="userID=0"></param>  
    ///<param name="Name=''"> </param>  
    ///<param name="allianceFlag="</param>  
    ///<param name="Photo=''"> </param>
    public static bool C2SFriendInvite(long RoleID,long UserID=0,string Name="",string AllianceName="",string Photo="")
    {
        // Only role_id is always set. user_id is skipped when 0, and each string when it equals
        // string.Empty; a null string differs from string.Empty, so it is written as null.
        C2SInvite pbData = new C2SInvite();
        pbData.role_id = RoleID;
        if(UserID!=0)
            pbData.user_id=UserID;
        if (Name != string.Empty)
            pbData.name = Name;
        if (AllianceName != string.Empty)
            pbData.alliance_Tag = AllianceName;
        if (Photo != string.Empty)
            pbData.avatar = Photo;
        return Game.ClientNetWork.SendNetMessage<C2SInvite>(C2S_ActionEnumEnum.C2S_FRIEND_INVITE, pbData);
    }
    //接受好友邀请
    public static bool C2SFriendAccept(long ID)
    {
        // The invitation id is the only value sent.
        PBLong pbData = new PBLong();
        pbData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_ACCEPT, pbData);
    }
    //拒绝好友邀请
    public static bool C2SFriendReject(long ID)
    {
        // Same id payload as accept, under the reject action.
        PBLong pbData = new PBLong();
        pbData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_REJECT, pbData);
    }
    //撤销好友邀请
    public static bool C2SFriendRevoke(long ID)
    {
        // Same id payload, under C2S_FRIEND_APPLY_DELETE.
        PBLong pbData = new PBLong();
        pbData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_APPLY_DELETE, pbData);
    }
    //删除好友邀请
    public static bool C2SFriendDelete(long ID)
    {
        // Same id payload, under C2S_FRIEND_DELETE.
        PBLong pbData = new PBLong();
        pbData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_DELETE, pbData);
    }
    //屏蔽好友
    public static bool C2SFriendBlock(long ID,string name,string alliancejc,string photo,int power)
    {
        // The blocked role's display data is sent with its id, so the block list can show name,
        // tag, avatar and power.
        C2SFriendBlock pbData = new C2SFriendBlock();
        pbData.roleId = ID;
        pbData.name = name;
        pbData.allianceTag = alliancejc;
        pbData.avatar = photo;
        pbData.power = power;
        return Game.ClientNetWork.SendNetMessage<C2SFriendBlock>(C2S_ActionEnumEnum.C2S_FRIEND_BLOCK, pbData);
    }
    //解除屏蔽
    public static bool C2SFriendUnblock(long ID)
    {
        // Only the role id is needed to unblock.
        PBLong pbData = new PBLong();
        pbData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_UNBLOCK, pbData);
    }
    //刷新
    public static bool C2SDailyMissionRefresh(int optType, int missionType)
    {
        // opt_type is always set. mission_type is set only when non-zero, so 0 leaves the field
        // unset.
        C2SMissionRefresh pbData = new C2SMissionRefresh();
        pbData.opt_type=optType;
        
        if (missionType != 0)
        {
            pbData.mission_type = missionType;
        }
        return Game.ClientNetWork.SendNetMessage<C2SMissionRefresh>(C2S_ActionEnumEnum.C2S_DAILY_MISSION_REFRESH,pbData);
    }
    public static bool C2SDeliverMission(int type,int questID)
    {
        // Parameters come in (type, questID) order, the reverse of C2SDoDailyMission below.
        C2SMissionReward pbData = new C2SMissionReward();
        pbData.missionId=questID;
        pbData.mission_type = type;
        return Game.ClientNetWork.SendNetMessage<C2SMissionReward>(C2S_ActionEnumEnum.C2S_DELIVER_MISSION, pbData);
    }

    public static bool C2SDoDailyMission(int questID, int type)
    {
        // Parameters come in (questID, type) order, the reverse of C2SDeliverMission.
        C2SDoMission pbData = new C2SDoMission();
        pbData.missionId = questID;
        pbData.mission_type = type;
        return Game.ClientNetWork.SendNetMessage<C2SDoMission>(C2S_ActionEnumEnum.C2S_DO_DAILY_MISSION, pbData);
    }
    //任务完成后领取点击奖励按钮
    public static bool GetTaskReward()
    {
        // Empty request to claim the reward after the tasks are done.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_EPIC_MISSIONS_REWARD);
    }
    //(送花)发送评论
    public static bool SendComment(int state)
    {
        // The local criticize value is written before sending, so it changes even when
        // SendNetMessage returns false.
        Game.Instance.ClientRoleInfo.criticize = state;
        PBInt pbInt = new PBInt();
        pbInt.value = state;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CRITICIZE, pbInt);
    }
    public static bool C2SItemBuy(int itemId,int itemNums = 1)
    {
        // The item id is the key and the amount the value; itemNums defaults to 1.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = itemId;
        pbInt.value = itemNums;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_BUY_MALL,pbInt);
    }
    public static bool C2SItemUSe(int itemId, int count = 1)
    {
        // Same key/value layout as C2SItemBuy, for using items; count defaults to 1.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = itemId;
        pbInt.value = count;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ITEM_USE, pbInt);
    }

    public static bool C2SExpItemUSe(int ProduceId, int itemId, int count = 1)
    {
        // PBArg3 carries the produce id, item id and count in arg1, arg2 and arg3.
        PBArg3 pbInt = new PBArg3();
        pbInt.arg1 = ProduceId;
        pbInt.arg2 = itemId;
        pbInt.arg3 = count;
        return Game.ClientNetWork.SendNetMessage<PBArg3>(C2S_ActionEnumEnum.C2S_AIR_ITEM_USE, pbInt);
    }

    public static bool C2SItemBuyAndUse(int itemId, int ProduceId = 0)
    {
        // ProduceId goes into key and itemId into value, the reverse of the parameter order.
        // ProduceId defaults to 0.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = ProduceId;
        pbInt.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ITEM_BUY_AND_USE, pbInt);
    }
    public static bool C2SAircraftItemBuyAndUse(int ProduceId, int itemId, int count = 1)
    {
        // Same PBArg3 layout as C2SExpItemUSe, under the buy-and-use action.
        PBArg3 pbInt = new PBArg3();
        pbInt.arg1 = ProduceId;
        pbInt.arg2 = itemId;
        pbInt.arg3 = count;
        return Game.ClientNetWork.SendNetMessage<PBArg3>(C2S_ActionEnumEnum.C2S_AIR_ITEM_BUY_AND_USE, pbInt);
    }

    public static bool C2SBuyBlackItem(int itemId)
    {
        // The item id is the whole payload of the market purchase.
        PBInt pbInt = new PBInt();
        pbInt.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BLACK_MARKEY_BUY,pbInt);
    }
    public static bool C2SRefreshBlackItems()
    {
        // A manual refresh, as against the time-driven refresh below; both carry no payload.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BLACK_MARKEY_MANUAL_REF);
    }
    public static bool C2SRefreshBlackItemsByTime()
    {
        // Empty request for the time-driven refresh.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BLACK_MARKEY_TIME_REF);
    }
    public static bool C2SGmCommon(string command, string[] command_params)
    {
        C2SGM pbData = new C2SGM();
        pbData.command = command;
        // Each argument is added in order. A null command_params array makes the foreach throw
        // NullReferenceException before anything is sent.
        foreach (string param in command_params)
        {
            pbData.command_args.Add(param);
        }
        return Game.ClientNetWork.SendNetMessage<C2SGM>(C2S_ActionEnumEnum.C2S_GM_COMMAND, pbData);
    }
    public static bool C2SCheckName(string name)
    {
        // Only checks the name; C2SChangeName sends the same PBString to apply it.
        PBString pbInt = new PBString();
        pbInt.value = name;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHANGE_NAME_CHECK, pbInt);
    }
    //请求奖励
    public static bool C2SGetReward(int taskId)
    {
        // The task id goes into missionId.
        C2SEpicMissionReward pbInt = new C2SEpicMissionReward();
        pbInt.missionId = taskId;
        return Game.ClientNetWork.SendNetMessage<C2SEpicMissionReward>(C2S_ActionEnumEnum.C2S_EPIC_MISSION_REWARD, pbInt);
    }
    public static bool C2SThisSectionUnlock(int taskId)
    {
        // The task id here goes into groupId, so the value must be a group id.
        C2SEpicMissionUnlock pbInt = new C2SEpicMissionUnlock();
        pbInt.groupId = taskId;
        return Game.ClientNetWork.SendNetMessage<C2SEpicMissionUnlock>(C2S_ActionEnumEnum.C2S_EPIC_MISSION_UNLOCK, pbInt);
    }
    //改名
    public static bool C2SChangeName(string name)
    {
        // Same PBString shape as C2SCheckName, under the change action.
        PBString pbInt = new PBString();
        pbInt.value = name;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHANGE_NAME, pbInt);
    }
    //陷阱
    public static bool C2STrapDestroy(int trapId, int trapCount, int trapType = 0)
    {
        // trapType defaults to 0 and is sent as opt_type.
        C2STrap pbData = new C2STrap();
        pbData.trap_id = trapId;
        pbData.count = trapCount;
        pbData.opt_type = trapType;
        return Game.ClientNetWork.SendNetMessage<C2STrap>(C2S_ActionEnumEnum.C2S_TRAP_DESTROY, pbData);
    }
    //陷阱建造
    public static bool C2STrapBuild(int trapId, int trapCount, int trapType)
    {
        // Same C2STrap fields as C2STrapDestroy, but opt_type has no default here.
        C2STrap pbData = new C2STrap();
        pbData.trap_id = trapId;
        pbData.count = trapCount;
        pbData.opt_type = trapType;
        return Game.ClientNetWork.SendNetMessage<C2STrap>(C2S_ActionEnumEnum.C2S_TRAP_BUILD, pbData);
    }
    public static bool C2SVIPTimeEnd()
    {
        // Empty notice that the VIP time is over, and the four below work the same way.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_VIP_TIME_END);
    }
    public static bool C2SWoundCutDownTimeEnd()
    {
        // Empty notice that the cure countdown ended.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CURE_OUT_TIME_END);
    }

    public static bool C2SBuffTimeEnd()
    {
        // Empty notice that an item buff ended.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ITEM_BUFF_END);
    }

    public static bool C2SAllBuffTimeEnd()
    {
        // Empty request under C2S_ALL_BUFF.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALL_BUFF);
    }

    //部队
    public static bool C2STroopDestroy(int troopId, int troopCount, int troopType = 0)
    {
        // The troop id, count and operation type go into id, count and opt_type; troopType
        // defaults to 0.
        C2STroop pbData = new C2STroop();
        pbData.id = troopId;
        pbData.count = troopCount;
        pbData.opt_type = troopType;
        return Game.ClientNetWork.SendNetMessage<C2STroop>(C2S_ActionEnumEnum.C2S_TROOP_DESTROY, pbData);
    }
    //伤兵
    public static bool C2SWoundDestroy(int troopId, int troopCount, int troopType = 0)
    {
        // Same C2STroop fields as C2STroopDestroy, under the wound action.
        C2STroop pbData = new C2STroop();
        pbData.id = troopId;
        pbData.count = troopCount;
        pbData.opt_type = troopType;
        return Game.ClientNetWork.SendNetMessage<C2STroop>(C2S_ActionEnumEnum.C2S_WOUND_DESTROY, pbData);
    }
    //部队建造
    public static bool C2STroopBuild(int troopId, int troopCount, int troopType )
    {
        // Same fields again; opt_type has no default for building.
        C2STroop pbData = new C2STroop();
        pbData.id = troopId;
        pbData.count = troopCount;
        pbData.opt_type = troopType;
        return Game.ClientNetWork.SendNetMessage<C2STroop>(C2S_ActionEnumEnum.C2S_TROOP_BUILD, pbData);
    }
    //士兵升级
    public static bool C2SUpdateTroop(int troopid, int troopCount, int btnType)
    {
        // btnType goes into optType, so the button pressed decides how the upgrade is paid for.
        C2SUpgradeTroop pbData = new C2SUpgradeTroop();
        pbData.troopId = troopid;
        pbData.num = troopCount;
        pbData.optType = btnType;
        return Game.ClientNetWork.SendNetMessage<C2SUpgradeTroop>(C2S_ActionEnumEnum.C2S_UPGRADE_TROOP, pbData);
    }
    public static bool C2SQueueTimeDelete(PBQueueTimeInfo timeInfo)
    {
        // The caller's timeInfo object is what gets sent on the normal path.
        PBQueueTimeInfo pbData = new PBQueueTimeInfo();
        pbData = timeInfo;
        GameDebug.Log("发送时间队列删除速" + timeInfo.index);
        #region 提前发送 预测
        // A negative index marks a queue entry the client tracks locally. It is removed from
        // ClientControlMgr at once and the _FAKE action is sent with a reduced payload.
        if (timeInfo.index < 0)
        {
            Game.ClientControlMgr.DeleteQueue(timeInfo);
            PBIntKeyValue pbData1 = new PBIntKeyValue();
            pbData1.key = timeInfo.type;
            if (timeInfo.type == (int)QueueTimeType.CQT_BUILDING_OPT)
            {
                // For building queues the first arg is parsed as the land id. int.Parse throws on
                // non-numeric text, and nothing here catches it.
                pbData1.value = int.Parse(timeInfo.args.values[0]);
            }
            // Other queue types send the type key alone, with value left at its default.
            return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE_FAKE, pbData1);
        }
        else if (Game.ClientControlMgr.IsSelfControlByLv() &&
            Game.ClientControlMgr.IsSelfControlByQueueType(timeInfo.type))
        {
            // For a self-controlled queue type the local entry is also removed right away, before
            // the server confirms.
            Game.ClientControlMgr.DeleteQueue(timeInfo);
        }
        #endregion
        return Game.ClientNetWork.SendNetMessage<PBQueueTimeInfo>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE, pbData);
    }
    /// <summary>
    /// 时间队列加速
    /// </summary>
    /// <param name="speedType">0代表系统时间，1代表道具时间，2代表立即时间</param>
    /// <param name="queueType">时间队列类型</param>
    /// <param name="queueIndex">时间队列下标，1000无所谓</param>
    /// <param name="landId">3种时间UI兼容解决方案，当用这个东西时用landid,其他时候landid就是默认的数据</param>
    /// <returns>加速类型</returns>
    public static bool C2SQueueTimeSpeedUp(int speedType, int queueType, int queueIndex, int itemId = 0, string landid = "0", int itemCount = 1)
    {
        // speedType, queue type and index, item id and count are copied first. The building branch
        // may then replace queue_index.
        C2SSpeedUpTimeQueue pbData = new C2SSpeedUpTimeQueue();
        pbData.speed_type = speedType;
        pbData.queue_type = queueType;
        pbData.queue_index = queueIndex;
        pbData.item_id = itemId;
        pbData.item_num = itemCount;

        if (queueType == (int)QueueTimeType.CQT_BUILDING_OPT)
        {
            int landIdr = 0;
            // landid "12" gives 12. Non-numeric text leaves landIdr at 0, because the empty catch
            // swallows the exception.
            try
            {
                landIdr = int.Parse(landid);
                GameDebug.Log("获取的地块ID为：" + landIdr);
            }
            catch { }
            // A negative queueIndex means a local building queue, so the message carries the land
            // id as its index.
            if (queueIndex < 0)
            {
                pbData.queue_index = landIdr;
            }

            // Speed type 2 finishes at once, so the camera moves to that building before sending.
            if (speedType == 2)
            {
                Game.CityMgr.GoToBuilding(landIdr);
            }
            else if (speedType == 1)
            {
                // queueIndex here is the caller's argument, not the land id written into pbData.
                PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueIndex);
                if (info != null)
                {
                    // Server milliseconds are divided by 1000 before the subtraction, so endTime
                    // counts as seconds. Two 300-second items give 600, and with 500 s left 600 >=
                    // 500 moves the camera.
                    if (ExlField_Item.GetItemTime(itemId) * itemCount >= (double)(info.endTime - Game.GetServerTimeMilliseconds() / 1000))
                    {
                        Game.CityMgr.GoToBuilding(landIdr);
                    }
                }
            }
        }

        GameDebug.Log("发送时间队列加速" + speedType + " " + queueType + " " + queueIndex + " " + itemId);
        #region 提前发送 预测
        // For local negative-index queues the entry is deleted (instant finish) or shortened, and
        // the _FAKE action is sent in place of the normal one.
        if (queueIndex < 0)
        {
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueIndex);
            if (info != null)
            {
                if (speedType == 2)
                {
                    Game.ClientControlMgr.DeleteQueue(info);
                }
                else
                {
                    // The (long) cast applies to GetItemTime's result before it is multiplied by
                    // itemCount.
                    Game.ClientControlMgr.UpdateQueue(info, (long)ExlField_Item.GetItemTime(itemId) * itemCount);
                }
                // A negative index with no matching local entry falls through and goes out as a
                // normal speed-up.
                return Game.ClientNetWork.SendNetMessage<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP_FAKE, pbData);
            }
        }
        // Self-controlled queue types get the same local delete or update, and then the real
        // speed-up is also sent.
        if (Game.ClientControlMgr.IsSelfControlByLv() &&
                Game.ClientControlMgr.IsSelfControlByQueueType(queueType))
        {
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueIndex);
            if (info != null)
            {
                if (speedType == 2)
                {
                    Game.ClientControlMgr.DeleteQueue(info);
                }
                else
                {
                    Game.ClientControlMgr.UpdateQueue(info, (long)ExlField_Item.GetItemTime(itemId) * itemCount);
                }
            }
        }
        #endregion
        return Game.ClientNetWork.SendNetMessage<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP, pbData);
    }
    /// <summary>
    /// 时间队列结束
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    /// <param name="clientTime"></param>
    /// <param name="landId">3种时间UI兼容解决方案，当用这个东西时用landid,其他时候landid就是默认的数据</param>
    /// <returns></returns>
    public static bool C2SQueueTimeOver(int type, int index, long clientTime, string landid = "0")
    {
        // Type, index and clientTime are copied first; the local handling below decides which
        // action goes out.
        PBQueueTimeInfo pbData = new PBQueueTimeInfo();
        pbData.type = type;
        pbData.index = index;
        pbData.clientTime = clientTime;
        GameDebug.Log("发送时间队列结束" + type + " " + index + " " + clientTime);
        #region
        // A negative index whose local entry exists is deleted at once and sent as the _FAKE
        // action.
        if (index < 0)
        {
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(index);
            if (info != null)
            {
                Game.ClientControlMgr.DeleteQueue(info);
                PBIntKeyValue pbData1 = new PBIntKeyValue();
                pbData1.key = type;
                // The building check reads info.type from the local entry, not the type argument.
                if (info.type == (int)QueueTimeType.CQT_BUILDING_OPT)
                {
                    int landIdr = 0;
                    try
                    {
                        // A landid that fails to parse leaves 0 as the value, because the catch is
                        // empty.
                        landIdr = int.Parse(landid);
                        GameDebug.Log("获取的地块ID为：" + landIdr);
                    }
                    catch { }
                    pbData1.value = landIdr;
                }
                return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER_FAKE, pbData1);
            }
        }
        // Self-controlled types drop their local entry now and still send the real queue-over
        // request.
        if (Game.ClientControlMgr.IsSelfControlByLv() && Game.ClientControlMgr.IsSelfControlByQueueType(type))
        {
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(index);
            if (info != null)
            {
                Game.ClientControlMgr.DeleteQueue(info);
            }
        }
        #endregion
        return Game.ClientNetWork.SendNetMessage<PBQueueTimeInfo>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER, pbData);
    }
    public static bool QueueTimeBuyOver(int queueindex, int queuetype)
    {
        // Index and type always go in; queue_param is added only for local building queues.
        C2SBuyFinshTimeQueue c2sBuyFinshTimeQueue = new C2SBuyFinshTimeQueue();
        c2sBuyFinshTimeQueue.queue_index = queueindex;
        c2sBuyFinshTimeQueue.queue_type = queuetype;
        if (queueindex < 0)
        {
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueindex);
            if (info != null && info.type == (int)QueueTimeType.CQT_BUILDING_OPT)
            {
                int landId=0;
                try
                {
                    // The bare catch covers any failure of the parse or the index, such as an
                    // empty values list, and leaves landId at 0.
                    landId = int.Parse(info.args.values[0]);
                }
                catch { }
                c2sBuyFinshTimeQueue.queue_param = landId;
            }
        }
        return Game.ClientNetWork.SendNetMessage<C2SBuyFinshTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH, c2sBuyFinshTimeQueue);
    }
    public static bool GetServerTime_bw(long ClientTime)
    {
        // Sends the client's own time so the server reply can be matched to it.
        PBLong pbInt = new PBLong();
        pbInt.value = ClientTime;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_GET_SERVER_TIME,pbInt);
    }
	public static bool GetActivityServerTime_bw(long ClientTime)
    {
        // Same client time payload, under the activity server time action.
        PBLong pbInt = new PBLong();
        pbInt.value = ClientTime;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_GET_ACT_SERVER_TIME,pbInt);
    }
    public static bool LoginOut()
    {
       // Empty logout request.
       return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_LOGOUT);
    }

    public static bool QueueTimeOneKey(int queueindex, int queuetype)
    {
        // The queue type and index identify the queue to push through.
        C2SPushToPass pbData = new C2SPushToPass();
        pbData.queue_type = queuetype;
        pbData.queue_index = queueindex;
        return Game.ClientNetWork.SendNetMessage<C2SPushToPass>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_PUSH_TO_PASS,pbData);
    }
    
    public static bool C2SCheckVersion(string version)
    {
        C2SCheckVersionNew pbData = new C2SCheckVersionNew();
        pbData.version=version;
        // Channels up to pMax (2) are sent unchanged. A larger channel becomes the decimal text of
        // ClientChannel followed by Platform's text: channel 3 with a platform that prints as 1
        // gives 31.
        int pMax = 2;
        int pChannel = GamePlayerConfig.ClientChannel;
        if (pChannel > pMax)
        {
            pChannel = int.Parse(GamePlayerConfig.ClientChannel.ToString() + GamePlayerConfig.Platform.ToString());
        }
        pbData.channel = pChannel;
        // Starts from KZGoogle and is replaced only when a bound-account flag reads "1".
        int pPlatform = (int)Platform.KZGoogle;
        // Null or empty flags are written back to Game.Instance as "0", so later reads of these
        // fields see "0" instead of null.
        if (string.IsNullOrEmpty(Game.Instance.FaceBookIsBind))
        {
            Game.Instance.FaceBookIsBind = "0";
        }
        if (string.IsNullOrEmpty(Game.Instance.TwitterIsBind))
        {
            Game.Instance.TwitterIsBind = "0";
        }
        // The FaceBookIsBind flag is checked first, so when both flags are "1" KZFaceBook wins.
        if (Game.Instance.FaceBookIsBind == "1")
        {
            pPlatform = (int)Platform.KZFaceBook;
        }
        else if (Game.Instance.TwitterIsBind == "1")
        {
            pPlatform = (int)Platform.KZTwitter;
        }
        pbData.platform = pPlatform;
        pbData.device_code = Game.Instance.devicecode2;
        pbData.device_code2 = string.Empty;
        // last_login_server is "ip:port" only when both parts are non-empty; otherwise it is an
        // empty string.
        string lastLsName = string.Empty;
        if (!string.IsNullOrEmpty(Game.Instance.GetLastLoginServerIp) && !string.IsNullOrEmpty(Game.Instance.GetLastLoginServerPort))
        {
            lastLsName = Game.Instance.GetLastLoginServerIp + ":" + Game.Instance.GetLastLoginServerPort;
        }
        pbData.last_login_server = lastLsName;
        // subpackage is fixed at 1, the same value LoginGameAuth_bw sends.
        pbData.subpackage = 1;
        GameDebug.Log("========C2SCheckVersion pbData.platform : "+ pbData.platform + "    pbData.channel : " + pbData.channel);
        // The passport-server step begins before sending, when the LoginMain singleton exists.
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessPassportServer();
        }
        return Game.ClientNetWork.SendNetMessage<C2SCheckVersionNew>(C2S_ActionEnumEnum.C2S_CHECK_VERSION_NEW, pbData);
    }  
	//翻译：上传需要翻译的聊天文本
	//textType 0 聊天 1 邮件正文 2 邮件标题 
	//textId 动态文本Id
	//sourceLang 发言语言类型
    //targetLang 发言者母语类型
    public static bool C2STranslationText(int type, long id, string sourceLang="")
    {
        // targetLang comes from Game.Instance.languageStr, which LoginGameAuth_bw sets; sourceLang
        // defaults to an empty string.
        C2STranslateText pbData = new C2STranslateText();
		pbData.textType = type;
		pbData.textId = id;
		pbData.sourceLang = sourceLang;
		pbData.targetLang = Game.Instance.languageStr;
        return Game.ClientNetWork.SendNetMessage<C2STranslateText>(C2S_ActionEnumEnum.C2S_TRANSLATE_TEXT,pbData);
    }
	
	 public static bool C2SChangeCountryFlag(string countryCode)
    {
        // The country code string is the only field set.
        C2SChangeCountryFlag pbData = new C2SChangeCountryFlag();
		pbData.targetCountryFlag = countryCode;
        return Game.ClientNetWork.SendNetMessage<C2SChangeCountryFlag>(C2S_ActionEnumEnum.C2S_CHANGE_COUNTRY_FLAG, pbData);
    }

    private static string GetGAID()
    {
        // Reads the device value named "GAID" from PluginMgr.
        return Singleton<PluginMgr>.Instance.GetDeviceInfoByName("GAID");
    }
    private static string GetUDID()
    {
        // Falls back to the "DeviceID" value when "UDID" is null or empty, so the result can still
        // be empty when both are.
        string id = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("UDID");
        if (string.IsNullOrEmpty(id))
        {
            id = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("DeviceID");
        }

        return id;
    }

    public static bool DeviceCodeGameLogin(int authtype)
    {
		// A GameFps log marks the start when its instance exists; a matching end log follows
		// below.
		if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("GameSendMsg. DeviceCodeGameLogin begin");
        }

        C2SLogin pbData = new C2SLogin();
        pbData.auth_type=authtype;
        pbData.channel=GamePlayerConfig.ClientChannel;
        pbData.os=GamePlayerConfig.Platform;
        string language = Game.CheckVersionMgr.GetSystemLanguage();
        string counrtry = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        GameDebug.Log("==language=="+language + "==country=="+counrtry, 1);
        pbData.language = language;
        pbData.counrtry = counrtry;
        GameDebug.Log("DeviceCodeGameLogin1818============pbData.channel : "+pbData.channel);
        // The auto-login id comes from the cache first, then from PlayerPrefs (copied back into
        // the cache), then from devicecode2. The same id is reused on later logins.
        string autoLoginID = Singleton<CacheDataManager>.Instance.GetCacheStringData("AutoLoginID");
        if (string.IsNullOrEmpty(autoLoginID))
        {
            autoLoginID = PlayerPrefs.GetString("AutoLoginID");
            if (!string.IsNullOrEmpty(autoLoginID))
            {
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("AutoLoginID", autoLoginID);
            }
        }
        if (string.IsNullOrEmpty(autoLoginID))
        {
            // The device code is stored in both PlayerPrefs and the cache, so the next call finds
            // it at the first step.
            autoLoginID = Game.Instance.devicecode2;
            PlayerPrefs.SetString("AutoLoginID", autoLoginID);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("AutoLoginID", autoLoginID);
        }
        pbData.devicecode = autoLoginID;
        pbData.devicecode2 = string.Empty;
        // code is the 32-character MD5 text of devicecode, so the server can check the device code
        // against it.
        pbData.code = FMD5.MD5Encrypt32(pbData.devicecode);
        GameDebug.Log("===================pbData.code : "+pbData.code);
        // udid and gaid come from the helpers above; quick_id reads "DeviceID" directly.
        pbData.udid = GetUDID();
        pbData.gaid = GetGAID();
        // Sends the current token as lost_login_token, so an existing session can be resumed.
        pbData.lost_login_token = Game.Instance._TokenStr;
        pbData.quick_id = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("DeviceID");

        // The log map gets 15 device entries. The screen width, height and memory entries pass an
        // extra 1 to GetStringKeyValue.
        PBStringMap pbMap = new PBStringMap();
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vCountry", "Country"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vPackageName", "PackageName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vDeviceName", "DeviceName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOsVersion", "OsVersion"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vTelecomOper", "OperatorName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vNetwork", "NetworkType"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenWidth", "ScreenWidth", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenHight", "ScreenHeight", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iMemory", "MemorySize", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vMAC", "MAC"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vGAID", "GAID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vUDID", "UDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOpenUDID", "OpenUDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vAndroidID", "AndroidId"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vIMEI", "IMEI"));
        pbData.log_info = pbMap;
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("GameSendMsg. DeviceCodeGameLogin end : autoLoginID : " + autoLoginID);
        }
        // Starts the passport-server step after the payload is built and before sending.
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessPassportServer();
        }
        // IsLoginPassport picks C2S_LOGIN; otherwise the same payload goes as C2S_GAME_LOGIN.
        if (Game.Instance.IsLoginPassport())
        {
            return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, pbData);
        }
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_GAME_LOGIN, pbData);
    }
    public static bool DeviceCodeGameLogin(int authtype, string inputdevicecode)
    {
        // This overload uses the device code passed in and skips the cached auto-login id and its
        // storage.
        C2SLogin pbData = new C2SLogin();
        string language = Game.CheckVersionMgr.GetSystemLanguage();
        string counrtry = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        GameDebug.Log("==language==" + language + "==country==" + counrtry, 1);
        pbData.language = language;
        pbData.counrtry = counrtry;
        pbData.auth_type = authtype;
        pbData.devicecode = inputdevicecode;
        pbData.devicecode2 = string.Empty;
        pbData.code = FMD5.MD5Encrypt32(pbData.devicecode);
        GameDebug.Log("===================pbData.code : " + pbData.code);
        pbData.lost_login_token = Game.Instance._TokenStr;
        pbData.quick_id = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("DeviceID");
        pbData.channel = GamePlayerConfig.ClientChannel;
        pbData.os = GamePlayerConfig.Platform;
        GameDebug.Log("DeviceCodeGameLogin1889============pbData.channel : " + pbData.channel);
        PBStringMap pbMap = new PBStringMap();
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vCountry", "Country"));
        // The log map here has two extra entries, client version and language, for 17 in all.
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vClientVersion", "VersionName"));            
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vLang", "Language"));                          
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vPackageName", "PackageName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vDeviceName", "DeviceName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOsVersion", "OsVersion"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vTelecomOper", "OperatorName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vNetwork", "NetworkType"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenWidth", "ScreenWidth", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenHight", "ScreenHeight", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iMemory", "MemorySize", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vMAC", "MAC"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vGAID", "GAID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vUDID", "UDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOpenUDID", "OpenUDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vAndroidID", "AndroidId"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vIMEI", "IMEI"));
        pbData.log_info = pbMap;
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("GameSendMsg. DeviceCodeGameLogin end : authtype : " + authtype+ " # "+ inputdevicecode);
        }
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessPassportServer();
        }
        // The same passport check as the first overload chooses the action.
        if (Game.Instance.IsLoginPassport())
        {
            return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, pbData);
        }
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_GAME_LOGIN, pbData);
    }
    /// <summary>
    /// 输入账号和密码登录
    /// </summary>
    public static bool DeviceCodeGameLogin(int authtype,string username,string pwd)
    {
        // Logs entry and then builds the login from the stored device code.
        GameDebug.Log("--------- : DeviceCodeGameLogin");
        C2SLogin pbData = new C2SLogin();
        string language = Game.CheckVersionMgr.GetSystemLanguage();
        string counrtry = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        GameDebug.Log("==language==" + language + "==country==" + counrtry, 1);
        pbData.language = language;
        pbData.counrtry = counrtry;
        pbData.auth_type=authtype;
        pbData.username = Game.Instance.RoleName;
        pbData.password = Game.Instance.Rolepwd;
        // devicecode is devicecode2 directly, with no auto-login cache lookup.
        pbData.devicecode = Game.Instance.devicecode2;
        pbData.devicecode2 = string.Empty;
        pbData.code = FMD5.MD5Encrypt32(pbData.devicecode);
        GameDebug.Log("===================pbData.code : " + pbData.code);
        pbData.lost_login_token = Game.Instance._TokenStr;
        pbData.quick_id = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("DeviceID");
        pbData.channel = GamePlayerConfig.ClientChannel;
        pbData.os = GamePlayerConfig.Platform;
        GameDebug.Log("DeviceCodeGameLogin1950============pbData.channel : " + pbData.channel);
        PBStringMap pbMap = new PBStringMap();
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vCountry", "Country"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vPackageName", "PackageName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vDeviceName", "DeviceName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOsVersion", "OsVersion"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vTelecomOper", "OperatorName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vNetwork", "NetworkType"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenWidth", "ScreenWidth", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenHight", "ScreenHeight", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iMemory", "MemorySize", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vMAC", "MAC"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vGAID", "GAID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vUDID", "UDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOpenUDID", "OpenUDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vAndroidID", "AndroidId"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vIMEI", "IMEI"));

        pbData.log_info = pbMap;
        // Starts the passport-server step, then sends C2S_LOGIN without the IsLoginPassport check
        // the other overloads make.
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessPassportServer();
        }
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, pbData);
    }

    public static bool LoginByAccountBind(string uid,string token,int auth_type,long userId = 0)
    {
        // Login through a bound account: the token goes into sid and the account uid into
        // other_id.
        C2SLogin pbData = new C2SLogin();
        string language = Game.CheckVersionMgr.GetSystemLanguage();
        string counrtry = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        GameDebug.Log("==language==" + language + "==country==" + counrtry, 1);
        pbData.language = language;
        pbData.counrtry = counrtry;
        pbData.auth_type = auth_type;
        pbData.sid = token;
        pbData.other_id = uid;
        pbData.devicecode = Game.Instance.devicecode2;
        pbData.devicecode2 = string.Empty;
        pbData.code = FMD5.MD5Encrypt32(pbData.devicecode);
        GameDebug.Log("===================pbData.code : " + pbData.code);
        // device_type is sent here, along with udid and gaid, which the other login overloads do
        // not all set.
        pbData.device_type = Game.Instance.deviceType;
        pbData.udid = GetUDID();
        pbData.gaid = GetGAID();
        pbData.quick_id = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("DeviceID");
        pbData.channel=GamePlayerConfig.ClientChannel;
        pbData.os = GamePlayerConfig.Platform;
        GameDebug.Log("LoginByAccountBind2008============pbData.channel : " + pbData.channel);
        PBStringMap pbMap = new PBStringMap();
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vCountry", "Country"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vPackageName", "PackageName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vDeviceName", "DeviceName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOsVersion", "OsVersion"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vTelecomOper", "OperatorName"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vNetwork", "NetworkType"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenWidth", "ScreenWidth", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iScreenHight", "ScreenHeight", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("iMemory", "MemorySize", 1));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vMAC", "MAC"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vGAID", "GAID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vUDID", "UDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vOpenUDID", "OpenUDID"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vAndroidID", "AndroidId"));
        pbMap.entry.Add(Singleton<PluginMgr>.Instance.GetStringKeyValue("vIMEI", "IMEI"));
        pbData.log_info = pbMap;
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("GameSendMsg.LoginByAccountBind auth_type : " + auth_type + "    uid = " + uid);
        }
        // Starts the passport-server step, then picks the action with IsLoginPassport as the
        // device-code login does.
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessPassportServer();
        }
        if (Game.Instance.IsLoginPassport())
        {
            return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, pbData);
        }
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_GAME_LOGIN, pbData);
    }
    /// <summary>
    /// 游戏服务器验证
    /// serverId新服老服是有区分的
    /// </summary>
    public static bool LoginGameAuth_bw()
    {
        C2SAuth pbData = new C2SAuth();
        // The auth request sends the user id and token saved during login, plus the MD5 text of
        // that token as code.
        pbData.user_id=Game.Instance._UserID;
        pbData.token=Game.Instance._TokenStr;
        pbData.code = FMD5.MD5Encrypt32(pbData.token);
        GameDebug.Log("===================Auth pbData.code : " + pbData.code);
        pbData.other_id=Game.Instance._OtherID;
        // A positive _ServerID wins; 0 or negative falls back to LastLoginServerId. For example
        // _ServerID 0 with LastLoginServerId 7 sends 7.
        if(Game.Instance._ServerID>0)
        {
            pbData.server_id=Game.Instance._ServerID;
        }
        else
        {
            pbData.server_id=Game.Instance.LastLoginServerId;
        }
        pbData.role_id=Game.Instance._RoleID;
        pbData.devicecode = Game.Instance.devicecode2;
        pbData.devicecode2 = string.Empty;
        pbData.deviceType = Game.Instance.deviceType;
        // deviceToken is the same _TokenStr as token.
        pbData.deviceToken = Game.Instance._TokenStr;
        pbData.auth_type = Game.Instance.AuthType;
        pbData.channel = GamePlayerConfig.ClientChannel;
        GameDebug.Log("GameSendMsg LoginGameAuth_bw 2064============pbData.channel : " + pbData.channel);
        GameDebug.Log("====================================================pbData.server_id + " + pbData.server_id + "    Game.Instance.LastLoginServerId : " + Game.Instance.LastLoginServerId + "  Game.Instance._ServerID = " + Game.Instance._ServerID);
        // The language comes from the cache, then PlayerPrefs. The PlayerPrefs value is written to
        // the cache even when empty.
        string language = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
        if (string.IsNullOrEmpty(language))
        {
            language = PlayerPrefs.GetString("SystemLanguage");
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage", language);
        }
        // checkLanguage normalises the stored value. When the result is empty, the Unity system
        // language is used for both the payload and languageStr.
        language = Global.checkLanguage(language);
        if (!string.IsNullOrEmpty(language))
        {
            pbData.language = language;
            Game.Instance.languageStr = language;
        }
        else
        {
            pbData.language = Global.checkLanguage(UnityEngine.Application.systemLanguage.ToString());
            Game.Instance.languageStr = Global.checkLanguage(UnityEngine.Application.systemLanguage.ToString());
        }
        pbData.os = GamePlayerConfig.Platform;
        GameDebug.Log("GameSendMsg  LoginGameAuth_bw  2076============pbData.os : " + pbData.os);
        // Device name, OS, country, version, dpi, screen size and package name come from
        // PluginMgr, field by field.
        pbData.device_name = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("DeviceName");
        pbData.os_name = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("OsName");
        pbData.os_version = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("OsVersion");
        pbData.counrtry = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        pbData.cv_no = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("VersionName");
        pbData.screen_density = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Dpi");
        pbData.display_width = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("ScreenWidth");
        pbData.display_height = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("ScreenHeight");
        pbData.package_name = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("PackageName");
        // c_version is the current version from CheckVersionMgr, not a PluginMgr value.
        pbData.c_version = Game.CheckVersionMgr.GetCurrectVersion();
        pbData.subpackage = 1;
        // ipInfo is added when Game.Instance exists, even though Game.Instance was already used
        // above.
        if (Game.Instance != null)
        {
            pbData.ipInfo = Game.Instance.GetIpInfo();
        }
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("LoginUI.Get GameSendMsg.LoginGameAuth_bw");
        }
        // Starts the game-server step, not the passport step the login methods start.
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessGameServer();
        }
        return Game.ClientNetWork.SendNetMessage<C2SAuth>(C2S_ActionEnumEnum.C2S_AUTH, pbData);
    }
    /// <summary>
    /// 进入角色已经有的区服
    /// </summary>
    public static bool SendEnterServerId(long roldId)
    {
        GameDebug.Log("----------------------------server.............");
        // The role id picks which existing role to enter on its server.
        PBLong pbData =new PBLong();
        pbData.value=roldId;
        if (LoginMain.Instance != null)
        {
            LoginMain.Instance.BeginProcessPassportServer();
        }
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_LOGIN_SERVER, pbData);
    }
    /// <summary>
    /// 建筑升级
    /// </summary>
    public static bool SendC2SUpgrade(C2SUpgrade pbData)
    {
        // Instant upgrades move the camera to the building's land first, so the change is shown as
        // soon as the reply comes.
        if (pbData.opt_type == (int)BuildOptType.BOT_INSTANT)
        {
            Game.CityMgr.GoToBuilding(pbData.land_id);
        }
        return Game.ClientNetWork.SendNetMessage<C2SUpgrade>(C2S_ActionEnumEnum.C2S_UPGRADE, pbData);
    }
    /// <summary>
    /// 新手引导解锁建筑地块
    /// </summary>
    public static bool C2SUnlockLand(int landId)
    {
        // Closes the quest finger hint, when that singleton exists, before unlocking the land.
        if (AjustQuest.Instance != null)
            AjustQuest.Instance.CloseQuestFinger();
        PBInt pbInt = new PBInt();
        pbInt.value = landId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_UNLOCK_LAND, pbInt);
    }
    /// <summary>
    /// 销毁建筑
    /// </summary>
    public static bool SendC2SDestroy(C2SDestroy pbData)
    {
        // The caller builds the whole C2SDestroy; it is passed through unchanged.
        return Game.ClientNetWork.SendNetMessage<C2SDestroy>(C2S_ActionEnumEnum.C2S_DESTROY, pbData);
    }
    /// <summary>
    /// 建造
    /// </summary>
    public static bool SendC2SBuild(C2SBuild pbData)
    {
        // Same pass-through as SendC2SDestroy, for building.
        return Game.ClientNetWork.SendNetMessage<C2SBuild>(C2S_ActionEnumEnum.C2S_BUILD,pbData);
    }
    /// <summary>
    /// 时间队列在线奖励时间结束
    /// </summary>
    public static bool C2SOnlineRewardEnd()
    {
        // Empty notice that the online reward timer ran out.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ONLINE_REWARD_END);
    }
    /// <summary>
    /// 点击领取奖励按钮
    /// </summary>
    public static bool C2SOnlineRewardDeliver()
    {
        // Empty request to claim the online reward.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ONLINE_REWARD_DELIVER);
    }
	/// <summary>
	/// 宝石合成
	/// </summary>
	public static bool C2SSendCombine(int itemId)
    {
        // The gem item id to combine is the whole payload.
        PBInt pbLand = new PBInt();
        pbLand.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MATERIAL_GEM_COMBINE,pbLand);
    }
    public static bool C2SSendComBineAll(int itemId)
    {
        // Same payload as C2SSendCombine, under the combine-all action.
        PBInt pbLand = new PBInt();
        pbLand.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MATERIAL_GEM_COMBINE_All, pbLand);
    }
	/// <summary>
	/// 宝石嵌入
	/// </summary>
	public static bool C2SSendGemEmbed(int equipId,int gemId,int holdId)
    {
        // The equipment item, gem and grid go into three separate fields; the grid is holdId.
        C2SInlayGem pbLand =new C2SInlayGem();
        pbLand.equipItemId = equipId;
        pbLand.gemId = gemId;
        pbLand.gemGridId = holdId;
        return Game.ClientNetWork.SendNetMessage<C2SInlayGem>(C2S_ActionEnumEnum.C2S_EQUIP_INLAY_GEM,pbLand);
    }
	/// <summary>
	/// 宝石卸下
	/// </summary>
	public static bool C2SSendGemRemove(int equipId,int holdId)
    {
        // The equipment id is the key and the hole id the value.
        PBIntKeyValue pbLand =new PBIntKeyValue();
        pbLand.key = equipId;
        pbLand.value = holdId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_REMOVE_GEM,pbLand);
    }
	/// <summary>
	/// 整件分解
	/// </summary>
	public static bool C2SSendBreakItem(int equipId)
    {
        // The equipment id to break down is the only value.
        PBInt pbLand = new PBInt();
        pbLand.value = equipId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_DECOMPOSE,pbLand);
    }
	//抽取战机
	public static bool C2SGetPlane()
    {
        // Empty request to draw a plane.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_DELIVER_PLANE);
    }
	//出售战机
	public static bool C2SSellPlane(int PlaneID)
    {
        // The plane id to sell is the whole payload.
        PBInt pbEat = new PBInt ();
        pbEat.value = PlaneID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SELL_PLANE,pbEat);
    }
	//重铸战机
	public static bool C2SRemakePlane(int PlaneID)
    {
        // Same plane id payload under the repack action.
        PBInt pbEat = new PBInt ();
        pbEat.value = PlaneID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_REPACK_PLANE,pbEat);
    }

    public static bool C2SPlaneDecompose(int AirId)
    {
        // The plane id to decompose is the whole payload.
        PBInt pbEat = new PBInt();
        pbEat.value = AirId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_PLANE_DECOMPOSE, pbEat);
    }
	//战机合成
	public static bool  C2SSendComBinAirItem(int AirId, int type = 0)
    {
        // AirId is the key and type the value; type defaults to 0.
        PBIntKeyValue pbLand =new PBIntKeyValue();
        pbLand.key = AirId;
        pbLand.value = type;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_BATTLE_PLANE_COMBIM,pbLand);
    }
	//战机合成
    public static bool C2SSendComBineAll(int itemId,int airID)
    {
        // The item id is the key and the air id the value, under C2S_MATERIAL_COMBINE.
        PBIntKeyValue pbLand =new PBIntKeyValue();
        pbLand.key = itemId;
        pbLand.value = airID;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MATERIAL_COMBINE,pbLand);
    }
	//战机品质升级
	public static bool C2SPlaneQualityUp(int planeId)
    {
        // The plane id is the only value for the quality upgrade.
        PBInt pbLand =new PBInt();
        pbLand.value = planeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_QUALITY_UP_PLANE,pbLand);
    }
	//战机等级升级
	public static bool C2SPlaneLevelUp(int planeId)
    {
        // Same plane id payload for the level upgrade.
        PBInt pbLand =new PBInt();
        pbLand.value = planeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_LEVEL_UP_PLANE,pbLand);
    }
	//出售芯片 
	public static bool  C2SSellChip(int itemId,int num)
    {
        // The item id is the key and the number to sell the value.
        PBIntKeyValue pbland =new PBIntKeyValue();
        pbland.key = itemId;
        pbland.value = num;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_SELL_CHIP,pbland);
    }
	//发送排行榜请求
    public static bool C2SSendRankings()
    {
        // Empty request for the ranking overview.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RANKING);
    }
	//发送排行榜详细信息
    public static bool C2SSendRankingDetail(int rankType,long itemId)
    {
        // The rank type is the key and the item id the value.
        PBIntKeyValue pbUI =new PBIntKeyValue();
        pbUI.key = rankType;
        pbUI.value = (int)itemId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RANKING_DETAIL,pbUI);
    }
	//发送指定玩家排行榜信息
    public static bool C2SSendUserRanking(long id)
    {
        // The long id is handed to SendNetMessage directly, with no wrapper message around it.
        return Game.ClientNetWork.SendNetMessage<long>(C2S_ActionEnumEnum.C2S_USER_RANKING,id);
    }
	//发送战策按钮请求
    public static bool C2SSendStrategyBtnClick()
    {
        // Empty request under C2S_OPEN_STRATEGY.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_OPEN_STRATEGY);
    }

    public static bool C2SSETMARCHICON(string id,string value)
    {
        // The id string is the key and the icon value the value.
        PBStringKeyValue abc = new PBStringKeyValue();
        abc.key = id;
        abc.value = value;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_SET_MARCH_ICON, abc);
    }

    public static bool C2SPushNotification(int id, int state, bool isAll)
    { 
        // isAll is sent next to id and state, so one switch can cover every notification.
        C2SPushControlSwitch PushCControl =new C2SPushControlSwitch();
        PushCControl.id = id;
        PushCControl.state = state;
        PushCControl.isAll = isAll;
        return Game.ClientNetWork.SendNetMessage<C2SPushControlSwitch>(C2S_ActionEnumEnum.C2S_PUSH_CONTROL_SWITCH,PushCControl);
    }

    public static bool C2SSearchPlayer(string serrchStr)
    {
        // Same PBString search shape as GetPlayerListInfo, under C2S_SEEK_PLAYER.
        PBString pbData = new PBString();
        pbData.value = serrchStr;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_SEEK_PLAYER, pbData);
    }

    public static bool C2SSearchAlliance(string AName)
    {
        // The alliance name is sent as typed for the search.
        PBString pbData = new PBString();
        pbData.value = AName;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_SEEK_ALLIANCE, pbData);
    }
    public static bool C2SThroughArgs()
    {
        // Empty request for the pass-through data used by the charge requests.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO);
    }

    public static bool C2STestBuy(string goodsID,string throughArg)
    {
        // The goods id is the key and the pass-through argument the value.
        PBStringKeyValue pbData = new PBStringKeyValue();
        pbData.key = goodsID;
        pbData.value = throughArg;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_CHARGE_TEST, pbData);
    }
    public static bool C2SGetCanHelpList(int payGroup)
    {
        // The pay group is the only field set.
        C2SGetCanHelpList pbData = new C2SGetCanHelpList();
        pbData.payGroup = payGroup;
        return Game.ClientNetWork.SendNetMessage<C2SGetCanHelpList>(C2S_ActionEnumEnum.C2S_GET_CAN_HELP_LIST, pbData);
    }

    public static bool GetTwentyFourHourGift()
    {
        // Sends an empty C2SBornPayGift object, not SendNetEmptyMessage.
        C2SBornPayGift pbData = new C2SBornPayGift();
        return Game.ClientNetWork.SendNetMessage<C2SBornPayGift>(C2S_ActionEnumEnum.C2S_BORN_PAY_GIFT, pbData);
    }

    public static bool C2SSendGiftToOther(long toroleid, string rolename, string goodsid, int startTime, int endtime,int isBroadcast,long mailid,int chanel,int goodsos)
    {
        // Every gift field is copied from the arguments. The channel and OS of the goods go into
        // goodsChannel and goodsOs.
        C2SMailChargeGive pbData = new C2SMailChargeGive();
        pbData.forwardToRoleId = toroleid;
        pbData.forwardToRoleName = rolename;
        pbData.goodsId = goodsid;
        pbData.goodsStartTime = startTime;
        pbData.goodsEndTime = endtime;
        pbData.goodsChannel = chanel;
        pbData.goodsOs = goodsos;
        pbData.isBroadcast = isBroadcast;
        pbData.mailId = mailid;
        return Game.ClientNetWork.SendNetMessage<C2SMailChargeGive>(C2S_ActionEnumEnum.C2S_MAIL_CHARGE_GIVE, pbData);
    }

    public static bool C2SAddDefenceValue(C2SCityDefenceIncr member)
    {
        // The caller's message is passed through unchanged.
        return Game.ClientNetWork.SendNetMessage<C2SCityDefenceIncr>(C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INCR, member);
    }
    public static bool C2SDestroyBurning(C2SCityDefenceOutFire member)
    {
        // Same pass-through, for putting out the fire.
        return Game.ClientNetWork.SendNetMessage<C2SCityDefenceOutFire>(C2S_ActionEnumEnum.C2S_CITY_DEFENCE_OUTFIRE, member);
    }
    public static bool C2SCityDefence()
    {
        // Both roleId and destRoleId are the player's own role, so this asks about the player's
        // own city.
        C2SCityDefenceInfo pbData = new C2SCityDefenceInfo();
        pbData.roleId = Game.Instance.ClientRoleInfo.role_id;
        pbData.destRoleId = Game.Instance.ClientRoleInfo.role_id;
        return Game.ClientNetWork.SendNetMessage<C2SCityDefenceInfo>(C2S_ActionEnumEnum.C2S_CITY_DEFENCE_INFO, pbData);
    }
    public static bool C2SFullScreenGet()
    {
        // Logs before sending the empty request.
        GameDebug.Log("=====================C2SFullScreenGet");
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_FULL_SCREEN_REWARD);
    }
    public static bool C2SGetPayRewards()
    {
        // Empty request under C2S_CHARGE_INFO; the _NEW variant below differs only in action code.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CHARGE_INFO);
    }
    public static bool C2SGetPayRewardsNew()
    {
        // Same as C2SGetPayRewards, under C2S_CHARGE_INFO_NEW.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CHARGE_INFO_NEW);
    }

    public static bool C2SZeroGoldBuy()
    {
        // Sends an empty C2SZeroBuyInfo object.
        C2SZeroBuyInfo pbData=new C2SZeroBuyInfo();
        return Game.ClientNetWork.SendNetMessage<C2SZeroBuyInfo>(C2S_ActionEnumEnum.C2S_ZERO_BUY_INFO, pbData);
    }

    public static bool C2SSendBindInfo(int isBind)
    {
        // The isBind int is sent as given.
        PBInt pbData = new PBInt();
        pbData.value = isBind;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_UPDATE_BIND_ID, pbData);
    }
    public static bool C2SGetBindInfo()
    {
        // Empty request for the bind id.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_BIND_ID);
    }
    /// <summary>
    /// 充值检查
    /// </summary>
    public static bool SendC2SPayCheck(int payId)
    {
        // The pay id is the only value sent for the check.
        PBInt pbData = new PBInt();
        pbData.value = payId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHARGE_CHECK, pbData);
    }
    /// <summary>
    /// 请求充值商品列表
    /// </summary>
    public static bool RequestPayInfos(int channelType)
    {
        // The channel type picks which goods list is returned.
        C2SPayChannelGoods pbData = new C2SPayChannelGoods();
        pbData.type = channelType;
        return Game.ClientNetWork.SendNetMessage<C2SPayChannelGoods>(C2S_ActionEnumEnum.C2S_CHARGE_CHANNEL_GOODS, pbData);
    }
    /// <summary>
    /// 请求玩家充值列表通道订单
    /// </summary>

    public static bool RequestPayOrderInfo(int type, string goodsId, string throughCargo)
    {
        // The type, goods id and pass-through cargo go into the order request unchanged.
        C2SPayChannelOrder pbData = new C2SPayChannelOrder();
        pbData.type = type;
        pbData.goodsId = goodsId;
        pbData.throughCargo = throughCargo;
        return Game.ClientNetWork.SendNetMessage<C2SPayChannelOrder>(C2S_ActionEnumEnum.C2S_CHARGE_CHANNEL_ORDER, pbData);
    }

    public static bool SendC2SPromotionBuy(int promotionId)
    {
        // The promotion id is the whole payload.
        PBInt pbData = new PBInt();
        pbData.value = promotionId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_PROMOTION_BUY, pbData);
    }

    public static bool SendC2SPushToken(string token, string deviceId)
    {
        // The device id is the key and the token the value, the reverse of the parameter order.
        PBStringKeyValue pbData = new PBStringKeyValue();
        pbData.key = deviceId;
        pbData.value = token;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_PUSH_SIGN, pbData);
    }
	//战机突破
	public static bool C2SUpGradeCV(int CVId)
    {
        // The carrier id goes in as a PBInt under C2S_QUALITY_UP_AIRCRAFTCARRIER.
        PBInt pbInt = new PBInt();
        pbInt.value = CVId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_QUALITY_UP_AIRCRAFTCARRIER,pbInt);
    }
	//战机互换
	public static bool C2SExchangeCV(int CVId)
    {
        // Same single carrier id payload, under the exchange action.
        PBInt pbCV =new PBInt();
        pbCV.value = CVId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EXCHANGE_AIRCRAFTCARRIER, pbCV);
    }
    //发送舰载机编辑
    public static bool C2SArrangePlane(int CVProduceId, int gridId, int PlaneProduceId)
    {
        // The carrier produce id, grid and plane produce id go into three fields of
        // C2SBattlePlaneArrange.
        C2SBattlePlaneArrange sendLand =new C2SBattlePlaneArrange();
        sendLand.airCraftCarrierId = CVProduceId;
        sendLand.gridId = gridId;
        sendLand.battlePlaneId = PlaneProduceId;
        return Game.ClientNetWork.SendNetMessage<C2SBattlePlaneArrange>(C2S_ActionEnumEnum.C2S_ARRANGE_BATTLEPLANE,sendLand);
    }
	//发送战机分解
	public static bool C2SSellCV(int produceId)
    {
        // The produce id goes in as a PBInt under the sell action.
        PBInt pbInt = new PBInt();
        pbInt.value = produceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SELL_AIRCRAFTCARRIER,pbInt);
    }
    //战机技能升级
    public static bool C2SCVSkillUP(int cvproduceId,int skillId)
    {
        // The carrier produce id is the key and the skill id the value.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = cvproduceId;
        pbInt.value = skillId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_SKILL_UP_AIRCRAFTCARRIER,pbInt);
    }
    //重置战机技能
    public static bool C2SResetCVSkill(int cvproduceId)
    {
        // Only the carrier produce id is needed to reset its skills.
        PBInt pbInt = new PBInt();
        pbInt.value = cvproduceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RESET_AIRCRAFTCARRIER,pbInt);
    }
    //手动治疗
    public static bool C2SAutoCured(int cvproduceId)
    {
        // The carrier produce id is the only value sent under C2S_CURED_AIRCRAFTCARRIER.
        PBInt pbInt = new PBInt();
        pbInt.value = cvproduceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CURED_AIRCRAFTCARRIER,pbInt);
    }
    //立刻治疗
    public static bool C2SCureByMoney(int cvproduceId)
    {
        // Same payload, under the cure-by-money action.
        PBInt pbInt = new PBInt();
        pbInt.value = cvproduceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CURE_AIRCRAFTCARRIER_BY_MONEY,pbInt);
    }
    //抽取战机
    public static bool C2SBuyCV(int cvInfoId)
    {
        // The carrier info id is the only value sent to buy.
        PBInt pbInt = new PBInt();
        pbInt.value = cvInfoId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BUY_AIRCRAFTCARRIER,pbInt);
    }
    //领取战机
    public static bool C2SGetCV(int cvInfoId)
    {
        // Same info id payload, under the receive action.
        PBInt pbInt =new PBInt();
        pbInt.value = cvInfoId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_AIRCRAFTCARRIER,pbInt);
    }
    //发送-请求所有战机的装备
    public static bool C2SRoleCVEquips()
    {
        return Game.ClientNetWork.SendNetMessage<String>(C2S_ActionEnumEnum.C2S_CVEQUIP_LIST, String.Empty);
    }
    //战机装备时间队列升级
    public static bool C2SCVEquipUpQc(int id,int type=0)
    {
        // type defaults to 0 and is sent next to the item id.
        C2SCVEquipItemUpQc pbEat = new C2SCVEquipItemUpQc();
        pbEat.itemId = id;
        pbEat.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SCVEquipItemUpQc>(C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPQC, pbEat);
    }
    //战机装备升级
    public static bool C2SCVEquipUpLv(int id,int nextId)
    {
        // The next id is sent with the current one, so the client names the upgrade target.
        C2SCVEquipItemUpLv pbEat = new C2SCVEquipItemUpLv();
        pbEat.itemId = id;
        pbEat.nextId = nextId;
        return Game.ClientNetWork.SendNetMessage<C2SCVEquipItemUpLv>(C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_UPLV, pbEat);
    }
    //使用战机装备
    public static bool C2SCVEquipInstall(int id, int CVid,int place)
    {
        // The item, carrier and slot go into itemId, produceId and position.
        C2SCVEquipAirCraftOn pbEat = new C2SCVEquipAirCraftOn();
        pbEat.itemId = id;
        pbEat.produceId = CVid;
        pbEat.position = place;
        return Game.ClientNetWork.SendNetMessage<C2SCVEquipAirCraftOn>(C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_ON, pbEat);
    }
    //取消战机装备
    public static bool C2SCVEquipUninstall(int CVid, int place)
    {
        // Only the carrier and slot are needed to take equipment off.
        C2SCVEquipAirCraftOff pbEat = new C2SCVEquipAirCraftOff();
        pbEat.produceId = CVid;
        pbEat.position = place;
        return Game.ClientNetWork.SendNetMessage<C2SCVEquipAirCraftOff>(C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_OFF, pbEat);
    }
    //查看战机装备
    public static bool C2SCVEquipTouch(int id = 0, int position = 0)
    {
        // Both fields default to 0, so an argument-free call sends zeros.
        C2SCVEquipItemTouch pbData = new C2SCVEquipItemTouch();
        pbData.itemId = id;
        pbData.position = position;  
        return Game.ClientNetWork.SendNetMessage<C2SCVEquipItemTouch>(C2S_ActionEnumEnum.C2S_CVEQUIP_ITEM_TOUCH, pbData);
    }
    //发送-使用战机技能
    public static bool C2SCVEquipSkillUse(int produceId, int position, int marchId, int curX, int curY, float pixelX, float pixelY, int optType)
    {
        // Every field is copied unchanged. C2SMarch builds the same message itself with marchId 0
        // and optType 0.
        C2SCVEquipAirCraftUseSkill pbData = new C2SCVEquipAirCraftUseSkill();
        pbData.produceId = produceId;
        pbData.position = position;
        pbData.marchId = marchId;
        pbData.curX = curX;
        pbData.curY = curY;
        pbData.pixelX = pixelX;
        pbData.pixelY = pixelY;
        pbData.optType = optType;
        return Game.ClientNetWork.SendNetMessage<C2SCVEquipAirCraftUseSkill>(C2S_ActionEnumEnum.C2S_CVEQUIP_AIRCRAFT_USE_SKILL, pbData);
    }

    public static bool C2S_OPEN_WONDER_WAR(int WonderID = 0)
    {
        // A WonderID of 0 sends an empty message, so 0 can never be sent as a wonder id value.
        if (WonderID == 0)
        {
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR);
        }
        else
        {
            PBInt pbInt = new PBInt();
            pbInt.value = WonderID;
            return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR, pbInt);
        }
    }

    public static bool C2S_CLOSE_WONDER_WAR(int WonderID = 0)
    {
        // Same 0 sentinel as C2S_OPEN_WONDER_WAR: 0 means no payload.
        if (WonderID == 0)
        {
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR);
        }
        else
        {
            PBInt pbInt = new PBInt();
            pbInt.value = WonderID;
            return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR, pbInt);
        }

    }

    public static bool C2S_GET_WONDER_WAR_VIDEOS(int WonderID = 0)
    {
        // The same 0-means-empty rule applies to the video request.
        if (WonderID == 0)
        {
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS);
        }
        else
        {
            PBInt pbInt = new PBInt();
            pbInt.value = WonderID;
            return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS, pbInt);
        }
    }

    public static bool C2S_LOAD_END()
    {
        // Empty notice that loading finished.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_LOAD_END);
    }

    public static bool C2S_UPDATE_LANGUAGE(string languageName)
    {
        // The language name is sent as given.
        PBString pbData = new PBString();
        pbData.value = languageName;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_UPDATE_LANGUAGE, pbData);
    }

    public static bool C2S_USE_SERIAL(string codeStr, int showType)
    {
        // showType goes into showErrCode next to the serial text.
        C2SUseSerial pbData = new C2SUseSerial();
        pbData.serial = codeStr;
        pbData.showErrCode = showType;
        return Game.ClientNetWork.SendNetMessage<C2SUseSerial>(C2S_ActionEnumEnum.C2S_USE_SERIAL, pbData);
    }

    public static bool C2S_DELIVER_RESOURCE(int id)
    {
        // The id is the whole payload of the resource delivery.
        PBInt pbData = new PBInt();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_DELIVER_RESOURCE, pbData);
    }
	
	//选服界面列表
	public static bool C2S_GETSERVERLIST()
	{
		// Empty request for the server list.
		return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_SERVERS);
	}
	//切换账号
	public static bool C2SSwitchServer()
	{
		// Empty request under C2S_CHANGE_SERVER.
		return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CHANGE_SERVER);
	}	

    public static bool C2S_WONDER_SEE_SCORE()
    {
        // Empty request; the variant below adds an id.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_WONDER_SEE_SCORE);
    }

    public static bool C2S_Minwonder_see_Score(int minwonderId)
    {
        // The min wonder id is the only value sent.
        PBInt pbInt = new PBInt();
        pbInt.value = minwonderId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MINWONDER_SEE_SCORE, pbInt);
        
    }

    public static bool C2S_OPEN_ITEM_GROUP(int group)
    {
        // The group id is the whole payload.
        PBInt pbInt = new PBInt();
        pbInt.value = group;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_OPEN_ITEM_GROUP, pbInt);
    }

    
    public static bool C2SAccountBind(int type, string userId, string token)
    {
        // The account id and access token go into account_id and access_token.
        C2SAccountBind pbInt = new C2SAccountBind();
        pbInt.type = type;
        pbInt.account_id = userId;
        pbInt.access_token = token;
        return Game.ClientNetWork.SendNetMessage<C2SAccountBind>(C2S_ActionEnumEnum.C2S_ACCOUNT_BIND, pbInt);
    }

    public static bool C2SAccountUnBind()
    {
        // Empty unbind request; the typed variant below names the bind type.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ACCOUNT_UNBIND);
    }

    public static bool C2SAccountUnBindByType(int bindtype)
    {
        // The bind type is the only field set.
        C2SAccountUnBind pbInt = new C2SAccountUnBind();
        pbInt.type = bindtype;
        return Game.ClientNetWork.SendNetMessage<C2SAccountUnBind>(C2S_ActionEnumEnum.C2S_ACCOUNT_TYPE_UNBIND, pbInt);
    }

    public static bool C2SAccountNewGame(int bindtype)
    {
        C2SAccountNewGame pbInt = new C2SAccountNewGame();
        // The bind type goes into the platform field.
        pbInt.platform = bindtype;
        return Game.ClientNetWork.SendNetMessage<C2SAccountNewGame>(C2S_ActionEnumEnum.C2S_ACCOUNT_NEW_GAME, pbInt);
    }

    public static bool C2SAccountSwitch(int type,string userId, string accountToken)
    {
        // Same three values as C2SAccountBind, under C2S_ACCOUNT_CHANGE.
        C2SAccountChange pbInt = new C2SAccountChange();
        pbInt.type = type;
        pbInt.account_id = userId;
        pbInt.access_token = accountToken;
        return Game.ClientNetWork.SendNetMessage<C2SAccountChange>(C2S_ActionEnumEnum.C2S_ACCOUNT_CHANGE, pbInt);
    }

    public static bool C2SGetPromoteReward(int activityId, int rewardId)
    {
        // The activity id is the key and the reward id the value.
        PBIntKeyValue pbInt = new PBIntKeyValue();
        pbInt.key = activityId;
        pbInt.value = rewardId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_GET_PROMOTE_PAY_REWARD, pbInt);
    }


    public static bool C2SGetPowerRankReward(int eventId, int rewardId)
    {
        // The event and reward ids go into separate fields.
        C2SPower7DaysGoalReward pbInt = new C2SPower7DaysGoalReward();
        pbInt.eventId = eventId;
        pbInt.rewardId = rewardId;
        return Game.ClientNetWork.SendNetMessage<C2SPower7DaysGoalReward>(C2S_ActionEnumEnum.C2S_POWER7DAYS_GOAL_REWARD, pbInt);
    }
    
    public static bool C2SJoinUniverseWar(int ServerID)
    {
        // The server id is the only value sent to join.
        PBInt pbData = new PBInt();
        pbData.value = ServerID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_JOIN_UNIVERSE_WAR, pbData);
    }
    
    public static bool C2SLeaveUniverseWar(int ServerID)
    {
        // Same server id payload to leave.
        PBInt pbData = new PBInt();
        pbData.value = ServerID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_LEAVE_UNIVERSE_WAR, pbData);
    }
    public static bool C2SUniverseRank(int zone, int page)
    {
        // The zone and page go into the ranking request.
        C2SUniverseWarRanking pbData = new C2SUniverseWarRanking();
        pbData.zone = zone;
        pbData.page = page;
        return Game.ClientNetWork.SendNetMessage<C2SUniverseWarRanking>(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING, pbData);
    }
    public static bool C2SUniverseRankRecord(int zone)
    {
        // The zone is the only value for the record request.
        PBInt pbData = new PBInt();
        pbData.value = zone;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_RECORD, pbData);
    }

    public static bool C2SUniverseRankShow(int zone)
    {

        // Same zone payload under the show action.
        PBInt pbData = new PBInt();
        pbData.value = zone;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_SHOW, pbData);
    }
    public static bool C2SUniverseRankTop(int zone,string starttime="")
    {

        C2SUniverseWarRankingTop pbData = new C2SUniverseWarRankingTop();
        // Only string.Empty switches to CrossServerMgr.StartTime; a null starttime is sent as
        // null.
        if (starttime == string.Empty)
        {
            pbData.beginTime = Game.CrossServerMgr.StartTime;
        }
        else
        {
            pbData.beginTime = starttime;
        }
        pbData.zone = zone;
        return Game.ClientNetWork.SendNetMessage<C2SUniverseWarRankingTop>(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_RANKING_TOP, pbData);
    }

    public static bool C2SGetCrossServerTimes()
    {
        // Empty request for the cross-server times.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_TIME);
    }

    public static bool C2SGetCrossServeAllianceRank(int zone, int page)
    {
        // Same C2SUniverseWarRanking shape as C2SUniverseRank, under the alliance action.
        C2SUniverseWarRanking pbData = new C2SUniverseWarRanking();
        pbData.page = page;
        pbData.zone = zone;
        return Game.ClientNetWork.SendNetMessage<C2SUniverseWarRanking>(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_ALLIANCE_RANKING, pbData);
    }

    public static bool C2SGetCrossServerAllianceRecord(int zone,string beginTime="")
    {

        C2SUniverseWarRankingTop pbData = new C2SUniverseWarRankingTop();
        // Empty beginTime falls back to CrossServerMgr.StartTime, as in C2SUniverseRankTop.
        if (beginTime == string.Empty)
        {
            pbData.beginTime = Game.CrossServerMgr.StartTime;
        }
        else
        {
            pbData.beginTime = beginTime;
        }
        pbData.zone = zone;
        return Game.ClientNetWork.SendNetMessage<C2SUniverseWarRankingTop>(C2S_ActionEnumEnum.C2S_UNIVERSE_WAR_ALLIANCE_RANKING_TOP, pbData);
    }

	//触发航空队功能式开放
    public static bool C2SAirEvolutionTrigger(int paygroup)
    {
        // The pay group is the only field set.
        C2SPlaneEvolutionTrigger pbData = new C2SPlaneEvolutionTrigger();
        pbData.payGroup = paygroup;
        return Game.ClientNetWork.SendNetMessage<C2SPlaneEvolutionTrigger>(C2S_ActionEnumEnum.C2S_PLANE_EVOLUTION_TRIGGER, pbData);
    }
	//触发航母功能式开放
    public static bool C2SCvEvolutionTrigger(int id)
    {
        C2SCVEvolutionTrigger pbData = new C2SCVEvolutionTrigger();
        return Game.ClientNetWork.SendNetMessage<C2SCVEvolutionTrigger>(C2S_ActionEnumEnum.C2S_CV_EVOLUTION_TRIGGER, pbData);
    }

    public static bool C2SEvolutionByItem(int evolutiontype,int infoId)
    {
        // The evolution type and info id go into type and infoId.
        C2SWorkContentItem pbData = new C2SWorkContentItem();
        pbData.type = evolutiontype;
        pbData.infoId = infoId;
        return Game.ClientNetWork.SendNetMessage<C2SWorkContentItem>(C2S_ActionEnumEnum.C2S_WORK_CONTENT_ITEM, pbData);
    }

    public static bool C2SBuyInvestPromote()
    {
        // Empty purchase request for the growth fund.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PROMOTE_PAY_GROWTHFUND);
    }

    public static bool C2SSetRead(int promotePayId)
    {
        // The promote pay id is sent to mark it read.
        PBInt pbInt = new PBInt();
        pbInt.value = promotePayId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_READ_PROMOTE_PAY, pbInt);
    }

    public static bool C2SPowerRankEventSetRead()
    {
        // Empty red-dot notice.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_POWER7DAYS_EVENT_REDDOT);
    }
    
    public static bool C2SPayActivitySelfCostRank(int promotePayId )
    {
        // The promote pay id picks the activity for the player's own rank.
        PBInt pbData = new PBInt();
        pbData.value = promotePayId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_COST_PROMOTE_PAY_RANK, pbData);
    }

    public static bool C2SPayActivityCostRankList( int promotePayId)
    {
        // Same id payload for the full ranking.
        PBInt pbData = new PBInt();
        pbData.value = promotePayId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_COST_PROMOTE_PAY_RANKING, pbData);
    }

    public static bool C2SPayActivityPowerRankList()
    {
        // The page is fixed at 1 and the count at 100, so this always asks for the first 100
        // entries.
        C2SPower7DaysEventRanking pbData = new C2SPower7DaysEventRanking();
        pbData.page = 1;
        pbData.pageCount = 100;
        return Game.ClientNetWork.SendNetMessage<C2SPower7DaysEventRanking>(C2S_ActionEnumEnum.C2S_POWER7DAYS_EVENT_RANKING, pbData);
    }

    public static bool C2SScoreActivityRank(int activityid)
    {
        // The activity id goes into promotePayId; the score and ranking requests below use the
        // same field.
        C2SScoreActivityRank pbData = new C2SScoreActivityRank();
        pbData.promotePayId = activityid;
        return Game.ClientNetWork.SendNetMessage<C2SScoreActivityRank>(C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_RANK, pbData);

    }
    public static bool C2SScoreActivityScore(int activityid)
    {
        // Same activity id for the score.
        C2SScoreActivityScore pbData = new C2SScoreActivityScore();
        pbData.promotePayId = activityid;
        return Game.ClientNetWork.SendNetMessage<C2SScoreActivityScore>(C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_SCORE, pbData);
    }
    public static bool C2SScoreActivityAllRank(int activityid)
    {
        // Same activity id for the full ranking.
        C2SScoreActivityRanking pbData = new C2SScoreActivityRanking();
        pbData.promotePayId = activityid;
        return Game.ClientNetWork.SendNetMessage<C2SScoreActivityRanking>(C2S_ActionEnumEnum.C2S_SCORE_ACTIVITY_RANKING, pbData);
    }

    public static bool C2SNormalPhoto()
    {
        // Empty request to reset the avatar.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_AVATAR_RESET);
    }

    public static bool C2SUploadPhotoAuth(string extension)
    {
        // The file extension is sent to get upload permission.
        PBString pbData = new PBString();
        pbData.value = extension;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_AVATAR_UPLOAD_AUTH, pbData);
    }

    /// <summary>
    /// 自定义头像上传成功
    /// </summary>
    public static bool C2SUploadPhotoSuccess(string auth)
    {
        // The auth string returned by the upload is sent back as the notice.
        PBString pbData = new PBString();
        pbData.value = auth;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_AVATAR_UPLOAD_NOTICE, pbData);
    }

    /// <summary>
    /// 获取角色头像
    /// </summary>
    public static bool C2SGetUploadPhoto(long roleId)
    {
        // The role id selects whose avatar is fetched.
        PBLong pbData = new PBLong();
        pbData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ROLE_AVATAR, pbData);
    }

    /// <summary>
    /// 获取多个角色头像
    /// </summary>
    public static bool C2SGetUploadPhotos(int type, long curRoleId, List<long> roleIds)
    {
        // Each role id is added in order; an empty list sends a request with no ids.
        C2SRoleAvatars pbData = new C2SRoleAvatars();
        pbData.showType = type;
        pbData.roleId = curRoleId;
        for (int i = 0; i < roleIds.Count; i++)
        {
            pbData.showRoleIds.Add(roleIds[i]);
        }
        return Game.ClientNetWork.SendNetMessage<C2SRoleAvatars>(C2S_ActionEnumEnum.C2S_ROLE_AVATARS, pbData);
    }
    /// <summary>
    /// 皮肤信息
    /// </summary>
    /// <returns></returns>
    public static bool C2SShipSkinInfo() 
    {
        // Empty request for skin info.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SHIP_SKIN_INFO);
    }
    /// <summary>
    /// 购买
    /// </summary>
    /// <returns></returns>
    public static bool C2SBuyShipSkin(int skinId)
    { 
        // The skin id is the only field set to buy.
        C2SShipSkinBuy pbData=new C2SShipSkinBuy();
        pbData.skinId = skinId;
        return Game.ClientNetWork.SendNetMessage<C2SShipSkinBuy>(C2S_ActionEnumEnum.C2S_SHIP_SKIN_BUY, pbData);
    }
    /// <summary>
    /// 使用皮肤
    /// </summary>
    /// <returns></returns>
    public static bool C2SUseShipSkin(int skinId,int skinIdx)
    { 
        // Both the skin id and its index are sent.
        C2SShipSkinUse pbData=new C2SShipSkinUse();
        pbData.skinId = skinId;
        pbData.skinIdx = skinIdx;
        return Game.ClientNetWork.SendNetMessage<C2SShipSkinUse>(C2S_ActionEnumEnum.C2S_SHIP_SKIN_USE, pbData);
    }
    /// <summary>
    /// 获取其他人的皮肤
    /// </summary>
    /// <returns></returns>
	public static bool C2SGetOtherSkin(int otherRoldId)
    {
        // The other role's id goes into showRoleId.
        C2SShipSkinShow pbData =new C2SShipSkinShow();
        pbData.showRoleId=otherRoldId;
        return Game.ClientNetWork.SendNetMessage<C2SShipSkinShow>(C2S_ActionEnumEnum.C2S_SHIP_SKIN_SHOW, pbData);
    }
    /// <summary>
    /// 查看完皮肤更改红点
    /// </summary>
    /// <returns></returns>
    public static bool C2SSkinReddot(int skinid, int skinIdx)
    {
        // The same skin id and index pair as C2SUseShipSkin clears the red dot.
        C2SShipSkinReddot pbData = new C2SShipSkinReddot();
        pbData.skinId = skinid;
        pbData.skinIdx = skinIdx;
        return Game.ClientNetWork.SendNetMessage<C2SShipSkinReddot>(C2S_ActionEnumEnum.C2S_SHIP_SKIN_REDDOT, pbData);
    }

    /// <summary>
    /// 扭扭蛋信息
    /// </summary>
    /// <returns></returns>
    public static bool C2SCapsuleToysInfo()
    {
        // Sends an empty C2SLoadGashaponInfo object.
        C2SLoadGashaponInfo pbData = new C2SLoadGashaponInfo();
        return Game.ClientNetWork.SendNetMessage<C2SLoadGashaponInfo>(C2S_ActionEnumEnum.C2S_LOAD_GASHAPON_INFO, pbData);
    }


    /// <summary>
    /// 连击信息
    /// </summary>
    /// <returns></returns>
    public static bool C2SCapsuleToysTimes()
    {
        // Sends an empty C2SSyncGashaponNum object.
        C2SSyncGashaponNum pbData=new C2SSyncGashaponNum();
        return Game.ClientNetWork.SendNetMessage<C2SSyncGashaponNum>(C2S_ActionEnumEnum.C2S_SYNC_GASHAPON_NUM, pbData);
    }

    /// <summary>
    /// 扭开
    /// </summary>
    /// <returns></returns>
	public static bool C2SOpenCapsuleToys(int type)
    { 
        // The type decides how the capsule is opened.
        C2SExtractGashapon pbData=new C2SExtractGashapon();
        pbData.type=type;
        return Game.ClientNetWork.SendNetMessage<C2SExtractGashapon>(C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON, pbData);
    }

    public static bool C2SRefreshEgg(int activityid, int contentid)
    { 
        // The activity id goes into orderId and the content id into contentId.
        C2SGashaponNew pbData=new C2SGashaponNew();
        pbData.orderId = activityid;
        pbData.contentId = contentid;
        return Game.ClientNetWork.SendNetMessage<C2SGashaponNew>(C2S_ActionEnumEnum.C2S_REFRESH_GASHAPON_NEW, pbData);
    }

    public static bool C2SLookHasGotEgg(int activityid, int contentid)
    { 
        // Same two fields, under the see action.
        C2SGashaponNew pbData=new C2SGashaponNew();
        pbData.contentId = contentid;
        pbData.orderId = activityid;
        return Game.ClientNetWork.SendNetMessage<C2SGashaponNew>(C2S_ActionEnumEnum.C2S_SEE_GASHAPON_NEW, pbData);
    }

    public static bool C2SGetEgg(int activityid, int contentid, int boxid)
    { 
        // Adds the client-chosen box id to the activity and content ids.
        C2SExtratGashpon pbData=new C2SExtratGashpon();
        pbData.orderId = activityid;
        pbData.contentId = contentid;
        pbData.clientBoxId = boxid;
        return Game.ClientNetWork.SendNetMessage<C2SExtratGashpon>(C2S_ActionEnumEnum.C2S_EXTRACT_GASHAPON_NEW, pbData);
    }


    public static bool C2SLookHasGotFirstReward(int activityid)
    { 
        // The activity id is the whole payload.
        PBInt pbData=new PBInt();
        pbData.value = activityid;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEE_GASHAPON_FIRST_PRIZE_NEW, pbData);
    }
    
    public static bool C2SGetEggNum(int activityid)
    { 
        // Same activity id payload for the egg count.
        PBInt pbData=new PBInt();
        pbData.value = activityid;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEE_GASHAPON_NUMS_NEW, pbData);
    }


    /// <summary>
    /// 刷新
    /// </summary>
    /// <returns></returns>
    public static bool C2SRefreshCapsuleToys()
    {
        // Sends an empty C2SRefreshGashaponBox object.
        C2SRefreshGashaponBox pbData=new C2SRefreshGashaponBox();
        return Game.ClientNetWork.SendNetMessage<C2SRefreshGashaponBox>(C2S_ActionEnumEnum.C2S_REFRESH_GASHAPON_BOX, pbData);
    }
    
    public static bool C2SBattleSignUp(int battleId)
    {
        // The battle id goes into battleTimeId.
        C2SBattleSignUp pbData=new C2SBattleSignUp();
        pbData.battleTimeId=battleId;
        return Game.ClientNetWork.SendNetMessage<C2SBattleSignUp>(C2S_ActionEnumEnum.C2S_BATTLE_SIGNUP, pbData);
    }
    public static bool C2SBattleCancelSignUp(int battleId)
    {
        // Same battleTimeId field, to cancel.
        C2SBattleCancleSignUp pbData = new C2SBattleCancleSignUp();
        pbData.battleTimeId=battleId;
        return Game.ClientNetWork.SendNetMessage<C2SBattleCancleSignUp>(C2S_ActionEnumEnum.C2S_BATTLE_CANCLE_SIGNUP, pbData);
    }
    public static bool C2SBattleSetMembers(int battleTimeId, List<long> memberIdList)
    {
        C2SBattleSetMembers pbData=new C2SBattleSetMembers();
        pbData.battleTimeId = battleTimeId;
        // Each member id is added in order. C2SNewBattleSetMembers builds the same message under
        // another action.
        for (int i = 0; i < memberIdList.Count; i++)
        {
            pbData.members.Add(memberIdList[i]);
        }
        return Game.ClientNetWork.SendNetMessage<C2SBattleSetMembers>(C2S_ActionEnumEnum.C2S_BATTLE_SET_MEMBERS, pbData);
    }
    public static bool C2SBattleGetMembers(int battleTimeId)
    {
        // The battle time id selects whose members are returned.
        C2SBattleGetMembers pbData = new C2SBattleGetMembers();
        pbData.battleTimeId=battleTimeId;
        return Game.ClientNetWork.SendNetMessage<C2SBattleGetMembers>(C2S_ActionEnumEnum.C2S_BATTLE_GET_MEMBERS, pbData);
    }

	public static bool C2SGetBattleTimes()
    {
        // Sends an empty C2SBattleTimes object.
        C2SBattleTimes pbData = new C2SBattleTimes();
        return Game.ClientNetWork.SendNetMessage<C2SBattleTimes>(C2S_ActionEnumEnum.C2S_BATTLE_GET_BATTLE_TIMES, pbData);
    }

    public static bool C2SFirstRechargeWeek()
    {
        // Logs before sending an empty C2SFirstRechargeWeek object.
        C2SFirstRechargeWeek pbData=new C2SFirstRechargeWeek();
        GameDebug.Log("------------C2SFirstRechargeWeek");
        return Game.ClientNetWork.SendNetMessage<C2SFirstRechargeWeek>(C2S_ActionEnumEnum.C2S_FIRST_RECHARGE_WEEK,pbData);
    }
    
    public static bool C2SPexuliarBuildLock(int BuildID)
    {
        // The building id is the only field set.
        C2SPeculiarBuildUnlock pbData=new C2SPeculiarBuildUnlock();
        pbData.buildId=BuildID;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarBuildUnlock>(C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_UNLOCK,pbData);
    }

    public static bool C2SBattleJoinBermudaWar(int battleTimeId)
    {
        // The battle time id is the whole payload.
        PBInt pbData=new PBInt();
        pbData.value=battleTimeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BATTLE_JOIN_BERMUDA_WAR,pbData);
    }

    public static bool C2SBattleLeaveBermudaWar()
    {
        // Empty request to leave.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BATTLE_LEAVE_BERMUDA_WAR);
    }

    public static bool C2SGetFreedTeleportBuilding()
    {
        // Empty request for the free teleport building.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_FREED_TELEPORT_BUILDING);
    }

    public static bool C2S_BERMUDA_WAR_RANKING(int zone)
    {
        // The zone is the only value sent.
        PBInt pbData = new PBInt();
        pbData.value = zone;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BERMUDA_WAR_RANKING, pbData);
    }

    public static bool C2SGetBermudaWarMembers(int battleZone, long allianceId)
    {
        // The alliance id is the key and the zone the value.
        PBLongIntKeyValue data = new PBLongIntKeyValue();
        data.key = allianceId;
        data.value = battleZone;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_GET_BERMUDA_WAR_MEMBERS, data);
    }

    //百慕大 提醒
    public static bool C2SBermudaWarRemind(int battleZone, long roleId)
    {
        // The role id is the key and the zone the value.
        PBLongIntKeyValue data = new PBLongIntKeyValue();
        data.key = roleId;
        data.value = battleZone;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_BERMUDA_WAR_REMIND, data);
    }

    public static bool C2SPayRebateEvent(int eventId)
    {
        // The event id is the only field set.
        C2SPayRebateEvent pbData = new C2SPayRebateEvent();
        pbData.eventId = eventId;
        return Game.ClientNetWork.SendNetMessage<C2SPayRebateEvent>(C2S_ActionEnumEnum.C2S_PAY_REBATE_EVENT, pbData);
    }

    public static bool C2SBERMUDAWARWINEvent()
    {
        // Empty request for the win ranking.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BERMUDA_WAR_WIN_RANKING);
    }

    public static bool C2SBattleGetRepairCount()
    {
        // Empty request for the repair count.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BATTLE_GET_REPAIR_COUNT);
    }
    //联盟战战斗力计算
    public static bool C2SBattleAlliancePower(int battleTimeId)
    {
        // The battle time id is sent for the power calculation.
        PBInt pbData=new PBInt();
        pbData.value=battleTimeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BATTLE_ALLIANCE_POWER, pbData);
    }
    //联盟战是否可以报名
    public static bool C2SBattleCanSignupAlliances()
    {
        // Empty request under C2S_BATTLE_CAN_SIGNUP_ALLIANCES.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BATTLE_CAN_SIGNUP_ALLIANCES);
    }
    //联盟战过去一场联盟排名
    public static bool C2SSeasonRanking(int seasonType)
    {
        // The season type is the whole payload.
        PBInt pbData=new PBInt();
        pbData.value=seasonType;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEASON_RANKING, pbData);
    }
    //联盟战是否属于待确认联盟
    public static bool C2SBattleNeedConfirmSignUp()
    {
        // Empty request under C2S_BATTLE_NEED_CONFIRM_SIGNUP.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BATTLE_NEED_CONFIRM_SIGNUP);
    }
    //联盟战确认报名成员
    public static bool C2SBattleConfirmMembers(int battleTimeId)
    {
        // The battle time id picks the battle whose members are confirmed.
        PBInt pbData=new PBInt();
        pbData.value=battleTimeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BATTLE_CONFIRM_MEMBERS, pbData);
    }
    //联盟战确认报名成员ok没有报名成员
    public static bool C2SBattleConfirm(int battleTimeId)
    {
        // Same payload under C2S_BATTLE_CONFIRM.
        PBInt pbData=new PBInt();
        pbData.value=battleTimeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BATTLE_CONFIRM, pbData);
    }
    //联盟战看上一场排名
    public static bool C2SSeasonRankingShow(int seasonType)
    {
        // Same season type payload as C2SSeasonRanking, under the show action.
        PBInt pbData=new PBInt();
        pbData.value=seasonType;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEASON_RANKING_SHOW, pbData);
    }
    /// <summary>
    /// 兑换界面打开
    /// </summary>
    public static bool C2SExchangeUIOpen()
    {
        // Sends an empty C2SExchangeInfos object; the _NEW variant below sets tabId.
        C2SExchangeInfos pbData = new C2SExchangeInfos();
        return Game.ClientNetWork.SendNetMessage<C2SExchangeInfos>(C2S_ActionEnumEnum.C2S_EXCHANGE_INFOS, pbData);
    }
    /// <summary>
    /// 兑换某种物品
    /// </summary>
    public static bool C2SExchangeItemInformation(int itemId,int tabEid, int num)
    {
        // The item id goes into eid, with the tab id and amount.
        C2SExchangeShop pbData = new C2SExchangeShop();
        pbData.eid = itemId;
        pbData.tabId = tabEid;
        pbData.num = num;
        return Game.ClientNetWork.SendNetMessage<C2SExchangeShop>(C2S_ActionEnumEnum.C2S_EXCHANGE_SHOP, pbData);
    }
    /// <summary>
    /// 兑换界面打开（新）
    /// </summary>
    public static bool C2SExchangeUIOpenNew(int tableId)
    {
        // The table id goes into tabId.
        C2SExchangeInfos pbData = new C2SExchangeInfos();
        pbData.tabId = tableId;
        return Game.ClientNetWork.SendNetMessage<C2SExchangeInfos>(C2S_ActionEnumEnum.C2S_EXCHANGE_INFOS_NEW, pbData);
    }
    /// <summary>
    /// 兑换某种物品（新）
    /// </summary>
    public static bool C2SExchangeItemInformationNew(int itemId, int tabEid, int num = 1)
    {
        // Opens LittleLoading after building the message and before filling it; num defaults to 1.
        C2SExchangeShop pbData = new C2SExchangeShop();
        LittleLoading.Open(3f);
        pbData.eid = itemId;
        pbData.tabId = tabEid;
        pbData.num = num;
        return Game.ClientNetWork.SendNetMessage<C2SExchangeShop>(C2S_ActionEnumEnum.C2S_EXCHANGE_SHOP_NEW, pbData);
    }
    /// <summary>
    /// 资源点搜寻
    /// </summary>
    /// <param name="type">type是把食物1 金属2 矿石3都会位生2老 4都是新服</param>
    /// <returns></returns>
    public static bool C2SSeekRes(int type) 
    {
        // The type is sent as given.
        PBInt pbData = new PBInt();
        pbData.value = type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEEK_RES, pbData);
    }
    /// <summary>
    /// 返回搜寻资源点信息
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static bool C2SSeekResUpdate(int pos, int type, int level) 
    {
        // Position, type and level go into PBSeekResUpdate unchanged.
        PBSeekResUpdate pbData = new PBSeekResUpdate();
        pbData.pos = pos;
        pbData.type = type;
        pbData.level = level;
        return Game.ClientNetWork.SendNetMessage<PBSeekResUpdate>(C2S_ActionEnumEnum.C2S_SEEK_RES_UPDATE, pbData);
    }

    /// <summary>
    /// 转移界面拿到发给游戏的数据
    /// </summary>
    /// <returns>搜索激活码</returns>
    public static void C2SAccountTransferCode()
    {
        // Returns void, so callers get no result of the send.
        Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ACCOUNT_TRANSFER_CODE);
    }
    /// <summary>
    /// 可以转移
    /// </summary>
    public static void C2SAccountTransferFinished()
    {
        // Also void; empty request.
        Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ACCOUNT_TRANSFER_FINISHED);
    }
    /// <summary>
    /// 转移
    /// </summary>
    /// <param name="value"></param>
    public static void C2SAccountTransfer(string value)//账户转移输入密钥
    {
        // Void, so whether the send succeeded is not passed back.
        PBString pbData = new PBString();
        pbData.value = value;
        Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_ACCOUNT_TRANSFER, pbData);
    }
    /// <summary>
    /// 巅峰赛拿到审核时间
    /// </summary>
    public static bool C2SGetTopSeasonTime()
    {
        // Sends an empty C2SBattleTop object.
        C2SBattleTop pbData = new C2SBattleTop();
        return Game.ClientNetWork.SendNetMessage<C2SBattleTop>(C2S_ActionEnumEnum.C2S_BATTLE_TOP, pbData);
    }
    /// <summary>
    /// 周期内获奖积分排名
    /// </summary>
    public static bool C2SGetCycleRank(int type)
    {
        // The type goes into the cycle rank request.
        C2SBattleCycleRank pbData = new C2SBattleCycleRank();
        pbData.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBattleCycleRank>(C2S_ActionEnumEnum.C2S_BATTLE_CYCLE_WIN_RANK, pbData);
    }
    /// <summary>
    /// 获取巅峰赛赛季
    /// </summary>
    public static bool C2SGetTopRank(int type)
    {
        // Same C2SBattleCycleRank shape, under the top rank action.
        C2SBattleCycleRank pbData = new C2SBattleCycleRank();
        pbData.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBattleCycleRank>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_RANK, pbData);
    }
    /// <summary>
    /// setTime
    /// </summary>
    public static bool C2SSelectTime(List<string> times)
    {
        PBBattleSelectTime pbData = new PBBattleSelectTime();
        // Each time string is wrapped in its own PBBattleSelectTimeInfo in list order.
        for (int i = 0; i < times.Count; i++)
        {
            PBBattleSelectTimeInfo info=new PBBattleSelectTimeInfo();
            info.time = times[i];
            pbData.times.Add(info);
        }
        return Game.ClientNetWork.SendNetMessage<PBBattleSelectTime>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_TIME, pbData);
    }
    public static bool C2SGetSelectedTime()
    {
        // Sends an empty C2SBattleTopGetTime object.
        C2SBattleTopGetTime pbData = new C2SBattleTopGetTime();
        return Game.ClientNetWork.SendNetMessage<C2SBattleTopGetTime>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_TIME, pbData);
    }
    /// <summary>
    /// 巅峰赛拿到次数信息
    /// </summary>
    public static bool C2SNewGetBattleTimes()
    {
        // Sends an empty C2SBattleTopTimes object.
        C2SBattleTopTimes pbData = new C2SBattleTopTimes();
        return Game.ClientNetWork.SendNetMessage<C2SBattleTopTimes>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_BATTLE_TIMES,pbData);
    }
    /// <summary>
    /// 设置参与人员顶峰新
    /// </summary>
    public static bool C2SNewBattleSetMembers(int battleTimeId, List<long> memberIdList)
    {
        C2SBattleSetMembers pbData=new C2SBattleSetMembers();
        pbData.battleTimeId = battleTimeId;
        // Same member copy as C2SBattleSetMembers, under C2S_BATTLE_TOP_SET_MEMBERS.
        for (int i = 0; i < memberIdList.Count; i++)
        {
            pbData.members.Add(memberIdList[i]);
        }
        return Game.ClientNetWork.SendNetMessage<C2SBattleSetMembers>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_MEMBERS,pbData);
    }
    /// <summary>
    /// 最大论坛拿到参与人员名单
    /// </summary>
    public static bool C2SNewBattleGetMembers(int battleTimeId)
    {
        // Same battle time id payload as C2SBattleGetMembers, under the top action.
        C2SBattleGetMembers pbData=new C2SBattleGetMembers();
        pbData.battleTimeId=battleTimeId;
        return Game.ClientNetWork.SendNetMessage<C2SBattleGetMembers>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_MEMBERS, pbData);
    }


    public static void C2SResItemBatchUse(List<ResouseNote> resouseNotes)
    {
        // Opens LittleLoading first. The method returns void, so the send result is discarded.
        LittleLoading.Open(3f);
        PBIntMap pbData = new PBIntMap();
        for (int i = 0; i < resouseNotes.Count; i++)
        {
            // Each resource note becomes one key/value pair: item id as key, count as value.
            PBIntKeyValue itemData = new PBIntKeyValue();
            itemData.key = resouseNotes[i].ResouseItemID;
            itemData.value = resouseNotes[i].ResouseCount;
            pbData.entry.Add(itemData);
        }

        Game.ClientNetWork.SendNetMessage<PBIntMap>(C2S_ActionEnumEnum.C2S_RES_ITEM_BATCH_USE, pbData);
    }


    public static bool C2SSetBattleSelectTime(List<int> times)
    {
        PBBattleSelectTime pbData = new PBBattleSelectTime();
        for (int i = 0; i < times.Count; i++)
        {
            // Each int is turned into its decimal string, so 1800 is sent as "1800" in the same
            // message C2SSelectTime builds from strings.
            PBBattleSelectTimeInfo info = new PBBattleSelectTimeInfo();
            info.time = times[i].ToString();
            pbData.times.Add(info);
        }
        return Game.ClientNetWork.SendNetMessage<PBBattleSelectTime>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_SET_TIME, pbData);
    }
    public static bool C2SGetBattleTopGetTime()
    {
        // Same empty request as C2SGetSelectedTime.
        C2SBattleTopGetTime pbData = new C2SBattleTopGetTime();
        return Game.ClientNetWork.SendNetMessage<C2SBattleTopGetTime>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_GET_TIME,pbData);
    }
    public static bool C2SGetBattleCycleRank(int type)
    {
        // Same request as C2SGetCycleRank.
        C2SBattleCycleRank pbData = new C2SBattleCycleRank();
        pbData.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBattleCycleRank>(C2S_ActionEnumEnum.C2S_BATTLE_CYCLE_WIN_RANK,pbData);
    }

    public static bool C2SGetBattleTopTimes()
    {
        // Same empty request as C2SNewGetBattleTimes.
        C2SBattleTopTimes pbData = new C2SBattleTopTimes();
        return Game.ClientNetWork.SendNetMessage<C2SBattleTopTimes>(C2S_ActionEnumEnum.C2S_BATTLE_TOP_BATTLE_TIMES,pbData);
    }
    /// <summary>
    /// 克隆
    /// </summary>
    public static bool C2SPeculiarGeniusClone(int buildid,int memberid,int itemid)
    {
        // The building, member and item ids go into separate fields.
        C2SPeculiarGeniusClone pbData = new C2SPeculiarGeniusClone();
        pbData.buildId = buildid;
        pbData.memberId = memberid;
        pbData.itemId = itemid;
        return Game.ClientNetWork.SendNetMessage<C2SPeculiarGeniusClone>(C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_CLONE, pbData);
    }
    /// <summary>
    /// 查询联盟boss
    /// </summary>
    public static bool C2SAllianceBossInfos(long allianceId)
    {
        // The alliance id is the only field set.
        C2SAllianceBossInfos pbData = new C2SAllianceBossInfos();
        pbData.allianceId = allianceId;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceBossInfos>(C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_INFOS, pbData);
    }
    /// <summary>
    /// 查询联盟boss战伤害排行
    /// </summary>
    public static bool C2SAllianceBossHurtRank(long allianceId, int battleId)
    {
        // The alliance and battle ids go into the hurt ranking request.
        C2SAllianceBossHurtRank pbData = new C2SAllianceBossHurtRank();
        pbData.allianceId = allianceId;
        pbData.battleId = battleId;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceBossHurtRank>(C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_HURT_RANK, pbData);
    }
    /// <summary>
    /// 查询联盟boss击杀时间排行
    /// </summary>
    public static bool C2SAllianceBossKillTimeRank(int bossId, int degree, int type, int page, int opt)
    {
        // All five values go into the kill time ranking request unchanged.
        C2SAllianceBossKillTimeRank pbData = new C2SAllianceBossKillTimeRank();
        pbData.bossId = bossId;
        pbData.degree = degree;
        pbData.type = type;
        pbData.page = page;
        pbData.opt = opt;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceBossKillTimeRank>(C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_KILLTIME_RANK, pbData);
    }
    /// <summary>
    /// 查询联盟单个boss
    /// </summary>
    public static bool C2SAllianceBossInfo(long allianceId, int bossId)
    {
        // The alliance and boss ids select one boss.
        C2SAllianceBossInfo pbData = new C2SAllianceBossInfo();
        pbData.allianceId = allianceId;
        pbData.bossId = bossId;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceBossInfo>(C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_INFO, pbData);
    }
    /// <summary>
    /// 召唤联盟boss
    /// </summary>
    public static bool C2SAllianceBossSummon(long allianceId, int bossId, int partId, int x, int y)
    {
        // A new PBPoint is created for the summon location before x and y are set.
        C2SAllianceBossSummon pbData = new C2SAllianceBossSummon();
        pbData.allianceId = allianceId;
        pbData.bossId = bossId;
        pbData.partId = partId;
        pbData.point = new PBPoint();
        pbData.point.x = x;
        pbData.point.y = y;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceBossSummon>(C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_SUMMON, pbData);
    }
    /// <summary>
    /// 30天领奖
    /// </summary>
    public static bool C2SThirtyDayReward(int dayId, int stageId)
    {
        // The day and stage ids go into the reward request.
        C2SThirtyDayReward pbData = new C2SThirtyDayReward();
        pbData.dayId = dayId;
        pbData.stageId = stageId;
        return Game.ClientNetWork.SendNetMessage<C2SThirtyDayReward>(C2S_ActionEnumEnum.C2S_THIRTY_DAY_REWARD, pbData);
    }
    /// <summary>
    /// 查看界面
    /// </summary>
    public static bool C2SThirtyDayRewardInto()
    {
        // Sends an empty C2SThirtyDayRewardInto object.
        C2SThirtyDayRewardInto pbData = new C2SThirtyDayRewardInto();
        return Game.ClientNetWork.SendNetMessage<C2SThirtyDayRewardInto>(C2S_ActionEnumEnum.C2S_THIRTY_DAY_REWARD_INTO, pbData);
    }


    /// <summary>
    /// 潜艇熔炉兑换
    /// </summary>
    public static bool C2SSubmarineBuffSmelt(int submarineProduceId,List<int> buffIds)
    {
        // The buff ids are added with AddRange after the submarine produce id.
        C2SSubmarineBuffSmelt pbData = new C2SSubmarineBuffSmelt();
        pbData.submarineProduceId = submarineProduceId;
        pbData.buffDataIds.AddRange(buffIds);
        return Game.ClientNetWork.SendNetMessage<C2SSubmarineBuffSmelt>(C2S_ActionEnumEnum.C2S_SUBMARINE_BUFF_SMELT, pbData);
    }
    /// <summary>
    /// 替换
    /// </summary>
    public static void C2SubmarineSmeltReplace()
    {
        // Void empty request, so the send result is not returned.
        Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SUBMARINE_SMELT_REPLACE);
    }

    /// <summary>
    /// 一键加入联盟 新
    /// </summary>
    /// <returns></returns>
    public static bool C2SAlliacneAutoJoinNew()
    {
        // Empty request under the _NEW join action.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_SYS_JOIN_NEW);
    }

    ///<summary>
    ///潜艇上阵
    ///</summary>
    public static bool C2SSubmarineTakeOn(int shipId, int subId, int index)
    {
        // The ship id goes into airCraftProduceId, the submarine id into submarineProduceId and
        // the index into pos.
        C2SSubmarineTakeOn pbData=new C2SSubmarineTakeOn();
        pbData.airCraftProduceId=shipId;
        pbData.submarineProduceId=subId;
        pbData.pos=index;
        return Game.ClientNetWork.SendNetMessage<C2SSubmarineTakeOn>(C2S_ActionEnumEnum.C2S_SUBMARINE_TAKEON, pbData);
    }

    ///<summary>
    ///潜艇下阵
    ///</summary>
    public static bool C2SSubmarineTakeOff(int subId)
    {
        // Only the submarine id is needed to take it off.
        PBInt pbData = new PBInt();
        pbData.value = subId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SUBMARINE_TAKEOFF, pbData);
    }
    /// <summary>
    /// 扭蛋机第一个界面信息
    /// </summary>
    /// <returns></returns>
    public static bool C2SEggConfiguartion()
    {
        // Empty request under C2S_EGG_CONFIGURATION.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_EGG_CONFIGURATION);
    }
    /// <summary>
    /// 请求副本数据
    /// </summary>
    public static bool C2SPVEStageInfos(long roleId)
    {
        // The role id selects whose stage data is returned.
        C2SPVEStageInfos pbData = new C2SPVEStageInfos();
        pbData.roleId = roleId;
        return Game.ClientNetWork.SendNetMessage<C2SPVEStageInfos>(C2S_ActionEnumEnum.C2S_PVE_STAGE_INFOS, pbData);
    }
    /// <summary>
    /// 副本攻击
    /// </summary>
    public static bool C2SPVEStageAttack(C2SPVEStageAttack pbData)
    {
        // The caller's message is passed through unchanged.
        return Game.ClientNetWork.SendNetMessage<C2SPVEStageAttack>(C2S_ActionEnumEnum.C2S_PVE_STAGE_ATTACK, pbData);
    }
    /// <summary>
    /// 领奖
    /// </summary>
    public static bool C2SPVEStageReceive(long roleId, int rewardType, int chapterId, int orderId)
    {
        // The role, reward type, chapter and order ids go into the receive request unchanged.
        C2SPVEStageReceive pbData = new C2SPVEStageReceive();
        pbData.roleId = roleId;
        pbData.rewardType = rewardType;
        pbData.chapterId = chapterId;
        pbData.orderId = orderId;
        return Game.ClientNetWork.SendNetMessage<C2SPVEStageReceive>(C2S_ActionEnumEnum.C2S_PVE_STAGE_RECEIVE, pbData);
    }
}
