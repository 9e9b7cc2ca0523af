/*
 * Handles server-to-client messages for titles, equipment, aircraft items, bookmarks, tips, mail
 * and alliance features. Each public handler turns the MessageStruct into its protocol type with
 * DeSerializeProtocol<T> and passes the result to a manager reached through Game (EquipmentMgr,
 * AirPlaneMgr, MailMgr, AlliancesMgr, DockMgr and others) or to a Game callback. Some handlers
 * write directly into shared state on Singleton<Game>.Instance.ClientRoleInfo or AlliancesMgr
 * fields. Many queue a player notice through Singleton<MessageTotalMgr>.Instance.PushMessage,
 * using a numeric id and an argument array. The handlers here keep no state of their own between
 * calls, so their effect depends only on the message and on the managers they touch.
 */
using net_pb;
using System.Collections.Generic;

public partial class GameProcessMsg : IGameProcess_bw
{
    /// <summary>
    /// Acts only when the pushed title differs from the one stored in ClientRoleInfo. A repeated
    /// value therefore does nothing. When the new value is zero or negative, notice 144 is raised
    /// about the title being left before the stored value is replaced.
    /// </summary>
    public void S2CTitleUpdate(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        if (Singleton<Game>.Instance.ClientRoleInfo.title != s2cbuffer.value)
        {
            if (s2cbuffer.value <= 0)
            {
                // Looks up the row of the title still stored, which is the old one. This must run
                // before the assignment below overwrites it. For example, going from title 5 to 0
                // reads row 5.
                ExlRow row2 = ExlDataMgr.Title.GetRowById(Singleton<Game>.Instance.ClientRoleInfo.title);
                string name1 = string.Empty;
                string name2 = string.Empty;
                // If the old title has no row, notice 144 still goes out, but with two empty
                // strings.
                if (row2 != null)
                {
                    // The display name goes through GetTranslation, while the Res field is passed
                    // as raw text.
                    name1 = ExlDataMgr.GetTranslation(row2.GetRowField(ExlField_Title.TitleName).ToString());
                    name2 = row2.GetRowField(ExlField_Title.Res).ToString();
                }
                Singleton<MessageTotalMgr>.Instance.PushMessage(144, false, new object[] { name1, name2 });
            }
            // Runs for every changed value, positive or not, after any notice has been pushed.
            Singleton<Game>.Instance.ClientRoleInfo.title = s2cbuffer.value;
        }
    }

    public void S2CEquipSwitch(MessageStruct message)
    {
        // The loading indicator is closed before the reply is read, then the switch value goes
        // unchanged to EquipmentMgr.EquipmentSwitch.
        LittleLoading.Close();
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);

        Game.EquipmentMgr.EquipmentSwitch(s2cbuffer.value);
    }
    public void S2C_WONDER_SEE_SCORE(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        // Passes the whole key/value pair on to Game with no local handling;
        // S2C_PIRATE_CITY_REWARDS below does the same with its reward list.
        Game.S2CWONDER_SEE_SCORE(s2cbuffer);
    }

    public void S2C_PIRATE_CITY_REWARDS(MessageStruct message)
    {
        PBRewardList s2cbuffer = this.DeSerializeProtocol<PBRewardList>(message);
        Game.S2C_PIRATE_CITY_REWARDS(s2cbuffer);
    }

    public void S2C_PIRATE_First_Bloods(MessageStruct message)           //当前跨服据点首杀信息
    {
        S2CPirateFirstBloodPop s2cbuffer = this.DeSerializeProtocol<S2CPirateFirstBloodPop>(message);
        // Each of these three first-blood handlers fills a different part of PirateFirstBloodMgr
        // through its own Init method, so they can arrive in any order.
        Game.PirateFirstBloodMgr.InitFirstBloodInfo(s2cbuffer);
    }

    public void S2C_AllPIRATE_First_Infos(MessageStruct message)         //所有据点首杀信息
    {
        S2CRolePirateInfos s2cbuffer = this.DeSerializeProtocol<S2CRolePirateInfos>(message);
        Game.PirateFirstBloodMgr.InitAllpirateInfos(s2cbuffer);
    }
    public void S2C_PIRATE_First_Info(MessageStruct message)             //玩家的所有信息
    {
        S2CRolePirateInfo s2cbuffer = this.DeSerializeProtocol<S2CRolePirateInfo>(message);
        Game.PirateFirstBloodMgr.InitCurrpirateInfo(s2cbuffer);
    }

    public void S2C_Build_Unlock(MessageStruct message)
    {
        S2CPeculiarBuildUnlock s2cbuffer = this.DeSerializeProtocol<S2CPeculiarBuildUnlock>(message);
    }

    public void S2COpenLockEquip(MessageStruct message)
    {
        PBInts s2cbuffer = this.DeSerializeProtocol<PBInts>(message);
 
        // The whole list of ids is handed over in one call rather than one id at a time.
        Game.EquipmentMgr.OpenLockEquip(s2cbuffer.ids);
    }

    public void S2CEquipPutOn(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        // Closes the topmost UI panel without its closing effect before the equipment data
        // changes; S2CEquipPutOff does the same.
        WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.NO_CLOSE_EFFECT);
        // The leading 1 is the only difference from S2CEquipPutOff, which passes 0. Key and value
        // of the pair are forwarded untouched.
        Game.EquipmentMgr.EquipmentChange(1, s2cbuffer.key, s2cbuffer.value);
    }

    public void S2CEquipPutOff(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        WorldUIMain.Instance.CloseLastUIPanel(WorldUIMain.ClosePanelEnum.NO_CLOSE_EFFECT);
        Game.EquipmentMgr.EquipmentChange(0, s2cbuffer.key, s2cbuffer.value);
    }

    public void S2CEquipRoleInfo(MessageStruct message)
    {
        
    }

    public void S2CEquipAdd(MessageStruct message)
    {
        PBItem s2cbuffer = this.DeSerializeProtocol<PBItem>(message);

        // New items are added from the full PBItem, while S2CEquipUpdate below sends a PBItem for
        // an existing entry to EquipmentUpdate.
        Game.EquipmentMgr.EquipmentAdd(s2cbuffer);
    }
    //飞机
    public void S2CAirItemAdd(MessageStruct message)
    {
        PBItem s2cbuffer = this.DeSerializeProtocol<PBItem>(message);
        // AirPlaneMgr is updated first, so that PutAirPlane below reads the new item when an
        // AirPlaneAnim instance exists.
        Game.AirPlaneMgr.AirItemAdd(s2cbuffer);
        //如果动画的时候，第二步抢到了
        if(AirPlaneAnim.Intance != null)
        {
            // Skipped when no AirPlaneAnim instance is alive; only the manager data changes then.
            AirPlaneAnim.Intance.PutAirPlane();
        }
    }

    public void S2CEquipUpdate(MessageStruct message)
    {
        PBItem s2cbuffer = this.DeSerializeProtocol<PBItem>(message);

        Game.EquipmentMgr.EquipmentUpdate(s2cbuffer);
    }

    public void S2CAirItemDelete(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);

        // Deletion needs only the id carried in PBInt.value.
        Game.AirPlaneMgr.AirItemDelete(s2cbuffer.value);
    }
    //飞机一键穿戴
    public void S2CAirItemChanged(MessageStruct message)
    {
        PBItem s2cbuffer = this.DeSerializeProtocol<PBItem>(message);
        // Same order as S2CAirItemAdd: the manager changes first, then any live animation is
        // redrawn with PutAirPlane.
        Game.AirPlaneMgr.AirItemChanged(s2cbuffer);
        //需要重新刷新
        if (AirPlaneAnim.Intance != null)
        {
            AirPlaneAnim.Intance.PutAirPlane();
        }
    }

    public void S2CPlaneEvolutionTrigger(MessageStruct message)
    {
        S2CPlaneEvolutionTrigger s2cbuffer = this.DeSerializeProtocol<S2CPlaneEvolutionTrigger>(message);

    }

    public void S2CPlaneDecompose(MessageStruct message)
    {
        S2CPlaneDecomPose s2cbuffer = this.DeSerializeProtocol<S2CPlaneDecomPose>(message);
        // Only result 1 removes the plane and shows drops; any other result skips both steps but
        // still reaches Game.S2CAirDecompose.
        if (s2cbuffer.result == 1)
        {
            Game.AirPlaneMgr.AirDelete(s2cbuffer.produceId);
            List<PBReward> listRewards = new List<PBReward>();

            // Each drop becomes one PBReward of type 7, with dropId in arg1 and dropNum in arg2.
            // For example, drop {dropId 10, dropNum 3} gives a reward of type 7, arg1 10, arg2 3.
            for (int i = 0; i < s2cbuffer.drop.Count; i++)
            {
                PBReward pbReward = new PBReward();
                pbReward.type = 7;
                pbReward.arg1 = s2cbuffer.drop[i].dropId;
                pbReward.arg2 = s2cbuffer.drop[i].dropNum;
                listRewards.Add(pbReward);
            }

            // An empty drop list skips ItemUpDate entirely, so no reward display is started.
            if (listRewards.Count > 0)
            {
                Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(listRewards, 0.0f, false, 1f);
            }
            
        }
        // Called for every result value, so Game listeners always receive the raw reply, including
        // failures.
        Game.S2CAirDecompose(s2cbuffer);
    }

    public void S2CAirCDTastUpdate(MessageStruct message)
    {
        PBCdTaskPlaneInfo s2cbuffer = this.DeSerializeProtocol<PBCdTaskPlaneInfo>(message);

        //更新返回的角色控米数据
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo != null)
        {
            Singleton<Game>.Instance.ClientRoleInfo.planeInfo.info = s2cbuffer.info;
        }

    }

    public void S2CEquipDelete(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);

        // DeEquipID is set before EquipmentDelete runs, so code reached from that call can already
        // read the id being removed.
        Game.EquipmentMgr.DeEquipID = s2cbuffer.value;
        Game.EquipmentMgr.EquipmentDelete(s2cbuffer.value);
    }

    public void S2CNoTiceMessage(MessageStruct message)
    {
        PBString s2cbuffer = this.DeSerializeProtocol<PBString>(message);        
        // Unlike every other PushMessage call in this partial class, this one passes true as the
        // second argument, with id 0 and the pushed text as the only argument.
        Singleton<MessageTotalMgr>.Instance.PushMessage(0, true, new object[] { s2cbuffer.value });
    }

    public void S2CTipMessage(MessageStruct message)
    {
        S2CMessage s2cbuffer = this.DeSerializeProtocol<S2CMessage>(message);
        // Picks the argument layout by msg_id. Ids 39, 81, 211 and 2004 read msg_params[0], so
        // those messages need at least one parameter. Other ids forward the list as it is.
        if (s2cbuffer.msg_id == 25)
        {
            // Id 25 shows no notice; instead a request is sent through
            // GameSendMsg.EmbassyPlayerReinforces with the client's own map point x and y.
            GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        }
        else if (s2cbuffer.msg_id == 39)
        {
            // Builds exactly two arguments: the first parameter converted to a string, and the
            // integer 1. Any further parameters are dropped.
            Singleton<MessageTotalMgr>.Instance.PushMessage(s2cbuffer.msg_id, false, new object[] {s2cbuffer.msg_params[0].ToString(),1});
        }
           else if (s2cbuffer.msg_id == 204)//神符
        {
          
            Singleton<MessageTotalMgr>.Instance.PushMessage(s2cbuffer.msg_id, false, new object[]{ });
        }
        else if (s2cbuffer.msg_id == 81)//邮箱容量提示
        {        
            // Only the first parameter is kept. For example, params [x, y] reach notice 81 as just
            // [x].
            Singleton<MessageTotalMgr>.Instance.PushMessage(s2cbuffer.msg_id, false, new object[] { s2cbuffer.msg_params[0] });
        }
        else if (s2cbuffer.msg_id == 211)//船只氧气提示
        {          
            Singleton<MessageTotalMgr>.Instance.PushMessage(s2cbuffer.msg_id, false, new object[] { s2cbuffer.msg_params[0] });
        }
        else if (s2cbuffer.msg_id == 2004)//天气灾害移除提示
        {           
            Singleton<MessageTotalMgr>.Instance.PushMessage(s2cbuffer.msg_id, false, new object[] { s2cbuffer.msg_params[0] });
        }
        else
        {          
            // Forwards every parameter in order; an empty list gives an empty argument array.
            Singleton<MessageTotalMgr>.Instance.PushMessage(s2cbuffer.msg_id, false, s2cbuffer.msg_params.ToArray());
        }   
    }

    public void S2CMarquee(MessageStruct message)
    {
        S2CMarquee s2cbuffer = this.DeSerializeProtocol<S2CMarquee>(message);
        // The whole marquee message goes to MarqueeMgr, which builds the scrolling text from it.
        Game.MarqueeMgr.InitMarqueeText(s2cbuffer);
    }
    //每日任务传送次数帮助时间
    public void S2CMarketHelpTime(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        Game.S2CMarketHelpTime(s2cbuffer.value);
    }

    //服务器主动推送战力
    public void S2CRolePowerUpdate(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        // The full key/value pair is passed on; this handler does not split it.
        Singleton<Game>.Instance.RolePowerUpdate(s2cbuffer);
    }

    public void S2CBookMarkAdd(MessageStruct message)
    {
        S2CBookMarkInfo s2cbuffer = this.DeSerializeProtocol<S2CBookMarkInfo>(message);
        // Adding and editing both call AddAndUpdate and then push notice 36 with the bookmark's
        // type. S2CBookMarkEdit below repeats these exact two steps.
        Game.BookMarkMgr.AddAndUpdate(s2cbuffer);
        Singleton<MessageTotalMgr>.Instance.PushMessage(36, false, new object[]{s2cbuffer.type});
    }
    public void S2CBookMarkDelete(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // Removes by the id in PBInt.value, then pushes notice 37 with no arguments.
        Game.BookMarkMgr.Remove(s2cbuffer.value);
        Singleton<MessageTotalMgr>.Instance.PushMessage(37, false, new object[0]);
    }
    public void S2CBookMarkEdit(MessageStruct message)
    {
        S2CBookMarkInfo s2cbuffer = this.DeSerializeProtocol<S2CBookMarkInfo>(message);
        Game.BookMarkMgr.AddAndUpdate(s2cbuffer);
        Singleton<MessageTotalMgr>.Instance.PushMessage(36, false, new object[]{s2cbuffer.type});
    }

    public void S2CBookMarkInfo(MessageStruct message)
    {
        S2CBookmark s2cbuffer = this.DeSerializeProtocol<S2CBookmark>(message);
        // Init receives the full list in info, unlike the add, edit and delete handlers above,
        // which each change one entry.
        Game.BookMarkMgr.Init(s2cbuffer.info);
    }

    //-----------------邮件--------------
    //服务器推送新邮件
    public void S2CMailGroupNew(MessageStruct message)
    {
        S2CMaillInfo s2cbuffer = this.DeSerializeProtocol<S2CMaillInfo>(message);
        // A newly pushed mail group goes to MailGroupNew, while a successful send below goes
        // through S2CNewMailList, though both carry S2CMaillInfo.
        Game.MailMgr.MailGroupNew(s2cbuffer);       
    }

    public void S2CMailSendSuccess(MessageStruct message)
    {
        S2CMaillInfo s2cbuffer = this.DeSerializeProtocol<S2CMaillInfo>(message);
        Game.MailMgr.S2CNewMailList(s2cbuffer);
    }

    public void S2CMailOpenSuccess(MessageStruct message)
    {
        S2CMaillInfo s2cbuffer = this.DeSerializeProtocol<S2CMaillInfo>(message);      
        // Only the open state of the mail named in the reply is updated through MailMgr.
        Game.MailMgr.S2CMailOpenStateUpdate(s2cbuffer);
    }

    //邮件删除时服务器推送
    public void S2CMailDeleteOnce(MessageStruct message)
    {
        PBLongs s2cbuffer = this.DeSerializeProtocol<PBLongs>(message);

        // MailMgr drops the listed ids first; notice 76 follows.
        Game.MailMgr.MailDeleteUpdate(s2cbuffer);
        Singleton<MessageTotalMgr>.Instance.PushMessage(76, false, new object[0]);
    }

    public void S2CMailDeleteAll(MessageStruct message)
    {      
        // Unlike S2CMailDeleteOnce, only notice 76 is pushed; MailMgr is not called and the
        // payload is not read.
        Singleton<MessageTotalMgr>.Instance.PushMessage(76, false, new object[0]);
    }



    public void S2CGroupsDelelteResp(MessageStruct message)
    {
        C2SMailGroupsDelete s2cbuffer = this.DeSerializeProtocol<C2SMailGroupsDelete>(message);
        // MailMgr applies the group deletion before Game.S2CGroupDeleteResp fires, so listeners
        // see the updated groups.
        Game.MailMgr.S2CMailGroupDeleteUpdate(s2cbuffer);
        Game.S2CGroupDeleteResp();
    }

    public void S2CDeliverRewardReturn(MessageStruct message)
    { 
        // The payload is ignored; only the Game event is raised.
        Game.S2CGetReward();
    }

    public void S2CShareSuccessResp(MessageStruct message)
    {
        // Raises notice 230 without reading the payload.
        Singleton<MessageTotalMgr>.Instance.PushMessage(230, false, new object[0]);
    }



    public void S2CMailOpenAll(MessageStruct message)
    {
    }

    public void S2CMailSaveOpt(MessageStruct message)
    {
        PBLongIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBLongIntKeyValue>(message);
        // Notice 77 appears only when value is exactly 1. Every other value, and the key, leads to
        // no action.
        if (s2cbuffer.value == 1)
            Singleton<MessageTotalMgr>.Instance.PushMessage(77, false, new object[0]);
    }

    public void S2CMailInitCount(MessageStruct message)
    {
        S2CMailNoReadNum s2cbuffer = this.DeSerializeProtocol<S2CMailNoReadNum>(message);
        // This reply and the one in S2CGroupNum share the S2CMailNoReadNum type but go to
        // different MailMgr methods: MailGroupNotCountInit here, MailGroupCountInit there.
        Game.MailMgr.MailGroupNotCountInit(s2cbuffer);
    }

    public void S2CMailLinkMan(MessageStruct message)
    {
        PBStrings s2cbuffer = this.DeSerializeProtocol<PBStrings>(message);
        // Replaces MailLinkMan with the received values list as a whole, instead of merging it.
        Game.MailMgr.MailLinkMan = s2cbuffer.values;
    }

    public void S2CMailGroupLoadMore(MessageStruct message)
    {
        S2CTypeMail s2cbuffer = this.DeSerializeProtocol<S2CTypeMail>(message);
        // Group-level paging uses S2CTypeMail, while mail-level paging in S2CMailListLoadMore uses
        // S2CGroupMail. The initial loads below follow the same split.
        Game.MailMgr.MailGroupLoadMore(s2cbuffer);
    }

    public void S2CMailListLoadMore(MessageStruct message)
    {
        S2CGroupMail s2cbuffer = this.DeSerializeProtocol<S2CGroupMail>(message);
        Game.MailMgr.S2CMailListLoadMore(s2cbuffer);
    }

    public void S2CMailList(MessageStruct message)
    {
        S2CGroupMail s2cbuffer = this.DeSerializeProtocol<S2CGroupMail>(message);
        Game.MailMgr.S2CMailList(s2cbuffer);
        // Fires only after MailMgr has stored the list, so Game listeners read the new mails.
        Game.S2CMailList();
    }

    public void S2CMailGroupList(MessageStruct message)
    {
        S2CTypeMail s2cbuffer = this.DeSerializeProtocol<S2CTypeMail>(message);
        Game.MailMgr.S2CMailGroupListInit(s2cbuffer);
    }

    public void S2CShareMailOpenSuccess(MessageStruct message)
    {
        S2CMaillInfo s2cbuffer = this.DeSerializeProtocol<S2CMaillInfo>(message);          
        // Shared mails use their own MailMgr entry point, OpenShareMail, rather than the
        // open-state update used for ordinary mails.
        Game.MailMgr.OpenShareMail(s2cbuffer);
    }
    public void S2CGroupNum(MessageStruct message)
    {
        S2CMailNoReadNum s2cbuffer = this.DeSerializeProtocol<S2CMailNoReadNum>(message);
        Game.MailMgr.MailGroupCountInit(s2cbuffer);
    }

    //选择框一件打开
    public void S2CSelectOpenAll(MessageStruct message)
    {
        S2CReadMailInfos s2cbff = this.DeSerializeProtocol<S2CReadMailInfos>(message);
        // Only the id field of the reply is passed on.
        Game.MailMgr.MailSelectOpenAll(s2cbff.id);

    }
    public void S2CSelectGetAll(MessageStruct message)
    {
        S2CRewardMailInfos s2cbuffer = this.DeSerializeProtocol<S2CRewardMailInfos>(message);
        // The whole reward reply goes to MailSelectGetAll, unlike the open-all handler above,
        // which passes only ids.
        Game.MailMgr.MailSelectGetAll(s2cbuffer);
    }





    //联盟信息

    //改名字
    public void S2CAllianceMemberChangeName(MessageStruct message)
    {
        PBLongStringKeyValue s2cbuffer = this.DeSerializeProtocol<PBLongStringKeyValue>(message);
        // The long/string pair is passed whole; AlliancesMgr works out which member to rename from
        // it.
        Game.AlliancesMgr.AllianceMemberChangeName(s2cbuffer);
    }

    //绍介信息
    public void S2CAllianceStatInfo(MessageStruct message)
    {
        S2CAllianceStat s2cbuffer = this.DeSerializeProtocol<S2CAllianceStat>(message);
        // Statistics arrive on two paths: the full stat block here and incremental statistics in
        // S2CAllianceStatisticsUpdate below.
        Game.AlliancesMgr.AllianceStatInfo(s2cbuffer);
    }

    //数据更新
    public void S2CAllianceStatisticsUpdate(MessageStruct message)
    {
        S2CAllianceStatistics s2cbuffer = this.DeSerializeProtocol<S2CAllianceStatistics>(message);
        Game.AlliancesMgr.AllianceStatisticsUpdate(s2cbuffer);
    }

    //新的礼物达成
    public void S2CAllianceNewGift(MessageStruct message)
    {
        PBAllianceGift s2cbuffer = this.DeSerializeProtocol<PBAllianceGift>(message);
        // Appended directly to AllianceInfo.gifts without any duplicate check, so a gift pushed
        // twice is listed twice.
        Game.AlliancesMgr.AllianceInfo.gifts.Add(s2cbuffer);

        // Types 6, 7 and 8 with order 1 raise validWeekCardCnt by one. For example, type 7 with
        // order 1 gives +1, while type 7 with order 2 or type 5 with order 1 gives no change.
        if (s2cbuffer.type == 6 || s2cbuffer.type == 7 || s2cbuffer.type == 8)
        {
            if (s2cbuffer.order == 1)
            {
                Game.AlliancesMgr.validWeekCardCnt += 1;
            }
        }

        // The Game event and notice 1001 fire after the list and counter are updated, for every
        // gift type.
        Game.S2CAllianceNoticeNewGift();
        Singleton<MessageTotalMgr>.Instance.PushMessage(1001, false, new object[0]);
    }

    //联盟礼物更改等级
    public void S2CAllianceGiftChangeLevel(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // Level and experience share one event, S2CAllianceGiftExpLevelChange, which fires only
        // after the field is written.
        Game.AlliancesMgr.AllianceInfo.gift_level = s2cbuffer.value;
        Game.S2CAllianceGiftExpLevelChange();
    }

    public void S2CJudgeKickOutFromTower(MessageStruct message)
    {
        S2COtherForceTowerAttr s2cbuffer = this.DeSerializeProtocol<S2COtherForceTowerAttr>(message);
        // The tower attribute reply goes straight to Game; no manager state changes here.
        Game.S2COnJudgeKickOutFromTower(s2cbuffer);
    }


    //联盟礼物更改经验
    public void S2CAllianceGiftChangeExp(MessageStruct message)
    {
        PBLong s2cbuffer = this.DeSerializeProtocol<PBLong>(message);
        // Overwrites gift_exp with the pushed long instead of adding to it, then raises the same
        // event as a level change.
        Game.AlliancesMgr.AllianceInfo.gift_exp = s2cbuffer.value;
        Game.S2CAllianceGiftExpLevelChange();
    }
    //联盟改变颜色
    public void S2CAllianceChangeColor(MessageStruct message)
    {
        PBString s2cbuffer = this.DeSerializeProtocol<PBString>(message);
        // Only the color string is forwarded.
        Game.AlliancesMgr.AllianceChangeColor(s2cbuffer.value);
    }

    //击杀数变化
    public void S2CRoleKillsUpdate(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // The kill count is replaced, not incremented.
        Singleton<Game>.Instance.ClientRoleInfo.kills = s2cbuffer.value;
    }
	
    public void S2CDailyCountUpdate(MessageStruct message)
    {
        PBCount s2cbuffer = this.DeSerializeProtocol<PBCount>(message);
        // The whole count record goes to DayCountMgr.
        Game.DayCountMgr.DayCountUpdate(s2cbuffer);
    }


    //战争争夺的倒计时
    public void S2CAllianceWarCount(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        // The countdown pair is forwarded whole.
        Game.AlliancesMgr.AllianceWarCountUpdate(s2cbuffer);
    }

    //联盟事件击杀
    public void S2CAllianceEvent(MessageStruct message)
    {
        S2CAllianceEvent s2cbuffer = this.DeSerializeProtocol<S2CAllianceEvent>(message);
        // Only the allianceEvent field of the message reaches Game.
        Game.S2CGetAllianceEvent(s2cbuffer.allianceEvent);
    }
    //联盟成员在线
    public void S2CAllianceMemberOnLine(MessageStruct message)
    {
        PBLong s2cbuffer = this.DeSerializeProtocol<PBLong>(message);        
        // Going online passes a single long, while going offline below passes a long/int pair.
        Game.AlliancesMgr.MemberOnline(s2cbuffer);
    }
    //成员下线
    public void S2CAllianceMemberOutLine(MessageStruct message)
    {
        PBLongIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBLongIntKeyValue>(message);
        Game.AlliancesMgr.MemberOutline(s2cbuffer);
    }

    //成员改变头像
    public void S2CAllianceChangeHeadIcon(MessageStruct message)
    {
        PBLongStringKeyValue s2cbuffer = this.DeSerializeProtocol<PBLongStringKeyValue>(message);
        // Head icon changes use the same long/string pair shape as name changes.
        Game.AlliancesMgr.AllianceMemberChangeHeadIcon(s2cbuffer);
    }

    //成员改变地位
    public void S2CAllianceMemberChangePoint(MessageStruct message)
    {
        S2CAllianceMemberPoint s2cbuffer = this.DeSerializeProtocol<S2CAllianceMemberPoint>(message);
        // The member point message goes to ChangeMemberPosition.
        Game.AlliancesMgr.ChangeMemberPosition(s2cbuffer);
    }

    //塔的信息切换
    public void S2CAllianceTowerChangePoint(MessageStruct message)
    {
        PBPoint s2cbuffer = this.DeSerializeProtocol<PBPoint>(message);
        // The new point is passed as a PBPoint.
        Game.AlliancesMgr.TowerChangePoint(s2cbuffer);
    }

    //未读个数更新联盟事件
    public void S2CAllianceEventNoreadCount(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        // Unread counts arrive as a key/value pair.
        Game.AlliancesMgr.AllianceEventNoReadCountUpdate(s2cbuffer);
    }

    //联盟塔取资源信息刷新
    public void S2CAllianceTowerResInfo(MessageStruct message)
    {
        PBTowerStore s2cbuffer = this.DeSerializeProtocol<PBTowerStore>(message);
        // A single store record is updated here; removal in S2CAllianceTowerResInfoRemove uses
        // only its int id.
        Game.AlliancesMgr.AllianceTowerResUpdate(s2cbuffer);
    }

    //联盟塔取资源信息删除
    public void S2CAllianceTowerResInfoRemove(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        Game.AlliancesMgr.AllianceTowerResDel(s2cbuffer.value);
    }

    //联盟塔取资源成员信息刷新
    public void S2CAllianceTowerResHelp(MessageStruct message)
    {
        // Deserialized straight into a list of pairs instead of a wrapper message, and handed to
        // AlliancesMgr as that list.
        List<PBIntLongKeyValue> help = this.DeSerializeProtocol<List<PBIntLongKeyValue>>(message);
        Game.AlliancesMgr.AllianceTowerResHelpUpdate(help);
    }

    //联盟成员列表
    public void S2CGetMemebersList(MessageStruct message)
    {
        S2CAllianceMemberList s2cbuffer = this.DeSerializeProtocol<S2CAllianceMemberList>(message);
        // The full member list replaces the manager's state through MemberListInit.
        Game.AlliancesMgr.MemberListInit(s2cbuffer.allianceMemberList);
    }

    //联盟请求时间帮助列表
    public void S2CGetTimeHelpsList(MessageStruct message)
    {
        PBAllianceHelpInfos s2cbuffer = this.DeSerializeProtocol<PBAllianceHelpInfos>(message);
        // Only the helps field of the wrapper is passed on.
        Game.AlliancesMgr.HelpsListInit(s2cbuffer.helps); 
    }

    //礼物列表
    public void S2CGetGiftsList(MessageStruct message)
    {
        PBAllianceGifts s2cbuffer = this.DeSerializeProtocol<PBAllianceGifts>(message);
        // The whole gifts message is passed, not just its list.
        Game.AlliancesMgr.InitGiftsList(s2cbuffer);   
    }

    //取联盟塔资源信息列表
    public void S2CGetTowerRessList(MessageStruct message)
    {
        PBTowerStores s2cbuffer = this.DeSerializeProtocol<PBTowerStores>(message);
        // Only the stores list is used.
        Game.AlliancesMgr.GetTowerResOptInit(s2cbuffer.stores);
    }

    //联盟塔行军
    public void S2CAllianceTowerMarch(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // Raised as a Game event with the raw PBInt; no manager is touched.
        Game.OnAllianceTowerMarchEvt(s2cbuffer);
    }

    //申请审核的个数更新
    public void S2CAllianceApplianceNoticeCount(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // The count is always stored, even when it is 0. Notice 46 follows only for positive
        // counts.
        Game.AlliancesMgr.ApplianceCountUpdate(s2cbuffer.value);
        if (s2cbuffer.value > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(46, false, new object[] { });
        }
    }

    //联盟时间帮助增加列表
    public void S2CAllianceHelpTimeOtherAdd(MessageStruct message)
    {
        S2CAllianceHelpTime s2cbuffer = this.DeSerializeProtocol<S2CAllianceHelpTime>(message);
        Game.AlliancesMgr.AllianceHelpTimeOtherAdd(s2cbuffer);
        // Every recipient updates the help list, but notice 147 with helperName appears only for
        // the player whose role_id matches the help's role_id.
        if (s2cbuffer.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            Singleton<MessageTotalMgr>.Instance.PushMessage(147, false, new object[] { s2cbuffer.helperName });
    }

    //联盟时间帮助删除列表
    public void S2CAllianceHelpTimeDeleteInfo(MessageStruct message)
    {
        S2CAllianceHelpTime s2cbuffer = this.DeSerializeProtocol<S2CAllianceHelpTime>(message);
        // Removal is keyed by the full help record, the same call the opt_type 0 branch below
        // uses.
        Game.AlliancesMgr.AllianceDeleteHelpInfo(s2cbuffer);
    }

    //联盟时帮助（全部）
    public void S2CAllianceHelpTimeSuccess(MessageStruct message)
    {
        S2CAllianceHelpTime s2cbuffer = this.DeSerializeProtocol<S2CAllianceHelpTime>(message);
        
        // opt_type 0 removes the single help named in the message, while any other value treats
        // the action as helping all. Notice 70 follows in both cases.
        if (s2cbuffer.opt_type == 0)
        {
            Game.AlliancesMgr.AllianceDeleteHelpInfo(s2cbuffer);
        }
        else
        {
            Game.AlliancesMgr.AllianceTimeHelpAll();
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(70, false, new object[0]); 
    }

    //联盟建筑有新的时间帮助
    public void S2CAllianceAddNewHelp(MessageStruct message)
    {
        PBAllianceHelpInfo s2cbuffer = this.DeSerializeProtocol<PBAllianceHelpInfo>(message);       
        // A single new help entry is added to the list.
        Game.AlliancesMgr.AllianceAddNewHelpList(s2cbuffer);
    }

    //联盟大厅的行军消息
    public void S2CHallOfWarAllianceMarches(MessageStruct message)
    {
        S2CAllianceMarches s2cbuffer = this.DeSerializeProtocol<S2CAllianceMarches>(message);
        // Hall of war marches go straight to Game.
        Game.S2CHallWarAllianceMarches(s2cbuffer);
    }
    //防守当前游侠的反协
    public void S2CDefendWarshipInformation(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<S2CDefendWarshipFormation>(message);
        // The defence formation is forwarded to Game unchanged.
        Game.S2CDefendWarshipFormation(s2cbuffer);
    }
      //兰星功能邀请响应和驱逐处理
    public void S2CAllianceNoPlayerOpt(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<S2CAllianceOperate>(message);

        // The invite, response and expel result is passed whole to Game.
        Game.S2CAllianceNoInPlayerOpt(s2cbuffer);
    }

    //申请邀请的数量更新
    public void S2CAllianceInviteSendCount(MessageStruct message)
    {
        PBIntKeyValue s2cbuffer = this.DeSerializeProtocol<PBIntKeyValue>(message);
        // Unlike the application count above, the notice condition here reads key rather than
        // value: notice 49 appears only when key is positive.
        Game.AlliancesMgr.AllianceMYSentInviteCount(s2cbuffer);
        if (s2cbuffer.key > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(49, false, new object[] { });
        }
    }

    //取联盟屏蔽信息(屏蔽联盟和屏蔽人玩家)
    public void S2CAllianceBlockList(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<S2CAllianceList>(message);
        // Only allianceList is passed on; blocked players arrive separately in
        // S2CAllianceBlockPlayerList.
        Game.S2CAllianceBlockListResp(s2cbuffer.allianceList);
    }
    //屏蔽玩家信息
    public void S2CAllianceBlockPlayerList(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<S2CPlayerInfoList>(message);
        Game.S2CAllianceBlockPlayerResp(s2cbuffer.players);
    }


    ////代表我正在邀请的申请处理
    public void S2CAllianceInvitedMyApplyList(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<S2CAllianceList>(message);
        // Both of these handlers take an S2CAllianceList but feed different Game callbacks: one
        // for invitations received, one for applications sent.
        Game.S2CAllianceGetInvitedMyApplyResp(s2cbuffer.allianceList);
    }
    ////我正在申请的联盟的处理
    public void S2CAllianceMyApplyList(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<S2CAllianceList>(message);
        Game.S2CAllianceGetMyApplyResp(s2cbuffer.allianceList);
    }

    //联盟科技
    public void S2CAllianceTech(MessageStruct message)
    {
        PBAllianceSciencePanleInfo s2cbuffer = this.DeSerializeProtocol<PBAllianceSciencePanleInfo>(message);
        // The full science panel is loaded here; the handlers that follow apply single donations
        // or technology changes on top of it.
        Game.AlliancesMgr.S2CAllianceTechInit(s2cbuffer);
    }

    //联盟科技自己捐献后给自己的返回
    public void S2CAllianceSelfDonate(MessageStruct message)
    {
        PBAllianceScienceDonate s2cbuffer = this.DeSerializeProtocol<PBAllianceScienceDonate>(message);
        // The player's own donation result has its own update path, separate from the
        // AllDonateUpdate notice about other members.
        Game.AlliancesMgr.SelfDonateUpdate(s2cbuffer);
    }

    //联盟科技其它人捐献后通知自己的
    public void S2CAllianceOtherDonate(MessageStruct message)
    {
        S2CAllianceScienceNoticDonate s2cbuffer = this.DeSerializeProtocol<S2CAllianceScienceNoticDonate>(message);
        Game.AlliancesMgr.AllDonateUpdate(s2cbuffer);
    }

    //其它人升级科技或进度信息更新
    public void S2CAllianceTechUpdate(MessageStruct message)
    {
        PBAllianceScienceInfo s2cbuffer = this.DeSerializeProtocol<PBAllianceScienceInfo>(message);
        // A single science entry is updated after another member levels a technology or makes
        // progress.
        Game.AlliancesMgr.S2CAllianceTechUpdate(s2cbuffer);
    }

    //捐献历史
    public void S2CAllianceDonateRank(MessageStruct message)
    {
        S2CAllianceScienceRank s2cbuffer = this.DeSerializeProtocol<S2CAllianceScienceRank>(message);
        // Only the rank field is passed on.
        Game.AlliancesMgr.DonateRankInit(s2cbuffer.rank);
    }
    //捐献CD结束
    public void S2CAllianceDonateCDFinish(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // Forwards the pushed int with a fixed second argument of -99.
        Game.AlliancesMgr.DonateCDFinish(s2cbuffer.value, -99);
    }

    public void S2CAllianceCVPAttrs(MessageStruct message)
    {
        PBIntMap s2cbuffer = this.DeSerializeProtocol<PBIntMap>(message);

        // Only the entry map is passed to AllianceCVPAttrsUpdate.
        Game.AlliancesMgr.AllianceCVPAttrsUpdate(s2cbuffer.entry);
    }

   

    //收到一条联盟捐献消息
    public void S2CAllianceCVPDonateNew(MessageStruct message)
    {
        S2CAllianceDonate s2cbuffer = this.DeSerializeProtocol<S2CAllianceDonate>(message);
        // Each new donation message is passed whole to InitDonateInfo.
        Game.AlliancesMgr.InitDonateInfo(s2cbuffer);
    }

    //联盟奇迹战标记
    public void S2CMinMiracleMarkInit(MessageStruct message)
    {
        S2CAllianceMinWonderState s2cbuffer = this.DeSerializeProtocol<S2CAllianceMinWonderState>(message);
        // The full state is loaded here, while the select and attack handlers below each pass a
        // single int.
        Game.AlliancesMgr.MarkMinMiraclState(s2cbuffer);
    }

    public void S2CMinMiracleMarkSelect(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        Game.AlliancesMgr.MarkMinMiraclStateSelect(s2cbuffer.value);
    }

    public void S2CMinMiracleMarkAttack(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        Game.AlliancesMgr.MarkMinMiraclStateAttack(s2cbuffer.value);
    }


    //派遣全部军队成功(使馆)
    public void S2CEmbassySendAllReinforces(MessageStruct message)
    {
        // The payload is not read; only the Game event fires.
        Game.S2CEmbassySendAllSuccess();
    }

    //派遣一只全部军队成功(使馆)
    public void S2CEmbassySendOneReinforces(MessageStruct message)
    {
        PBInt s2cbuffer = this.DeSerializeProtocol<PBInt>(message);
        // The Game event runs before DockMgr.SendOneHome, and both receive the same value.
        Game.S2CEmbassySendOneSuccess(s2cbuffer.value);
        Game.DockMgr.SendOneHome(s2cbuffer.value);
    }

    //被派遣的军队（使馆）
    public void S2CEmbassyPlayerReinforces(MessageStruct message)
    {
        S2CMarches s2cbuffer = this.DeSerializeProtocol<S2CMarches>(message);
        // DockMgr records the marches before the Game event, and the loading indicator closes
        // last.
        Game.DockMgr.EmbassyReinforcesSuccess(s2cbuffer.marches);
        Game.S2CEmbassyReinforcesSuccess(s2cbuffer.marches);
        LittleLoading.Close();
    }

    ////被派遣的军队（使馆）
    public void S2CEmbassyPlayerReinforces2(MessageStruct message)
    {
        S2CMarches s2cbuffer = this.DeSerializeProtocol<S2CMarches>(message);
        // Same as S2CEmbassyPlayerReinforces except that DockMgr is not updated.
        Game.S2CEmbassyReinforcesSuccess(s2cbuffer.marches);
        LittleLoading.Close();
    }


    //天气灾害打劫体力信息更新
    public void ChangePirateAttackEnergy(MessageStruct message)
    {
        S2CPhysicqueInfo s2cbuffer = this.DeSerializeProtocol<S2CPhysicqueInfo>(message);
        // The energy record goes whole to PirateMgr.InitAttackPirateEnergy.
        Game.PirateMgr.InitAttackPirateEnergy(s2cbuffer);
    }

    //刷新据点坦克群资源（每隔多长时间刷新一次）
    public void S2CRefreshTowerEnergy(MessageStruct message)
    {
        S2CRefreshPveTower s2cbuffer = this.DeSerializeProtocol<S2CRefreshPveTower>(message);
        // The refresh record goes whole to ArmTowerMgr.
        Game.ArmTowerMgr.RefreshTowerEnergy(s2cbuffer);
    }

    public void S2CAllianceApplySuccess(MessageStruct message)
    {
        var s2cbuffer = this.DeSerializeProtocol<PBLong>(message);
        // Only the long value is passed to Game.
        Game.S2CAllianceApplySuccess(s2cbuffer.value);
    }

    ////我申请的联盟请求列表返回
    public void S2CAllianceApplyListResp(MessageStruct message)
    {
        S2CPlayerInfoList s2cbuffer = this.DeSerializeProtocol<S2CPlayerInfoList>(message);
        // The list reference replaces ApplicantsInvites before the Game event, so listeners read
        // the new list; S2CAllianceSentInvitedResp below does the same with SentInvites.
        Game.AlliancesMgr.ApplicantsInvites = s2cbuffer.players;
        Game.S2CAllianceApplyListResp();
    }

    ////发出的邀请列表返回
    public void S2CAllianceSentInvitedResp(MessageStruct message)
    {
        S2CPlayerInfoList s2cbuffer = this.DeSerializeProtocol<S2CPlayerInfoList>(message);
        Game.AlliancesMgr.SentInvites = s2cbuffer.players;
        Game.S2CAllianceSentListResp();
    }

}
