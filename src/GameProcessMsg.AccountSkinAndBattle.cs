/*
 * Decodes server-to-client protobuf messages and hands them to the game: account binding,
 * translation, country flag, avatars, analytics events, ship skins, capsule toys, city defence, CV
 * equipment, power-rank and rebate events, league battles, supply boxes, exchange shops, account
 * transfer, submarines and alliance bosses. Every handler follows the same path:
 * DeSerializeProtocol turns the MessageStruct into a typed object, some handlers copy fields onto
 * Singleton<Game>.Instance, and then a manager reached through Game and/or a Game notification
 * method is called. Where both are called, the manager usually runs first and the notification
 * second, so the notification sees updated manager data; S2CSubmarineBuffSmelt reverses this. The
 * handlers write no field of this class; the state they change is on Game or on objects reached
 * through Game.
 */
using System;
using ProtoBuf;
using net_pb;

public partial class GameProcessMsg : IGameProcess_bw
{
    #region 玩家信息更新

    /// <summary>
    /// Reads the single integer carried by the PBInt payload and passes it unchanged to
    /// Game.RoleInfoGagUpdate.
    /// </summary>
    public void RoleInfoGagUpdate(MessageStruct message)
    {
        PBInt s2cRoleInfoGagUpdate = DeSerializeProtocol<PBInt>(message);
        Singleton<Game>.Instance.RoleInfoGagUpdate(s2cRoleInfoGagUpdate.value);
    }

    public void S2CAccountBind(MessageStruct message)
    {
        // The message body is never decoded. BindType is set to 4 before Game.S2CAccountBind runs,
        // so that call already sees the new value.
        Singleton<Game>.Instance.BindType = 4;
        Game.S2CAccountBind();
    }

    public void S2CAccountUnbind(MessageStruct message)
    {
        // The message body is ignored and BindType is reset to 1. Because the log line comes after
        // this write, it always prints 1.
        Singleton<Game>.Instance.BindType = 1;


        GameDebug.Log("----------S2CAccountUnbind : " + Singleton<Game>.Instance.BindType);

        Game.S2CAccountUnbind();
    }

    public void S2CAccountSwitch(MessageStruct message)
    {
        // The whole decoded S2CAccountChange is forwarded, so every field is interpreted by
        // Game.S2CAccountSwitch.
        S2CAccountChange s2cAccountSwitch = DeSerializeProtocol<S2CAccountChange>(message);
        Game.S2CAccountSwitch(s2cAccountSwitch);
    }
    #endregion
    #region 新账号系统

    public void s2cAccountName(MessageStruct message)
    {
        // The bound account name is stored on the Game instance before S2CAccountBindName is
        // raised, and that call is made with no arguments.
        S2CAccountName accountName = DeSerializeProtocol<S2CAccountName>(message);
        Singleton<Game>.Instance.AccountBindName = accountName.name;
        Game.S2CAccountBindName();
    }

    /// <summary>
    /// 绑定账号返回
    /// </summary>
    /// <param name="message"></param>
    public void s2cAccountTypeBind(MessageStruct message)
    {
        // Unlike S2CAccountBind, the new bind type comes from the message. It is stored on Game
        // and also passed to the notification.
        S2CAccountTypeInfo accountTypeInfo = DeSerializeProtocol<S2CAccountTypeInfo>(message);
        Singleton<Game>.Instance.BindType = accountTypeInfo.type;
        Game.S2CAccountBindType(accountTypeInfo.type);
    }

    /// <summary>
    /// 解绑账号返回
    /// </summary>
    /// <param name="message"></param>
    public void s2cAccountTypeUnbind(MessageStruct message)
    {
        S2CAccountTypeInfo accountTypeInfo = DeSerializeProtocol<S2CAccountTypeInfo>(message);
        // This log runs before BindType is overwritten, so it prints the value held before the
        // unbind. The type in the message goes only to the notification, while BindType itself is
        // always set to 1.
        GameDebug.Log("----------s2cAccountTypeUnbind : " + Singleton<Game>.Instance.BindType);

        Singleton<Game>.Instance.BindType = 1;
        Game.S2CAccountUnBindType(accountTypeInfo.type);
    }
    #endregion

    #region 穿甲海盗

    private void S2CSeekResUpdate(MessageStruct message)
    {
        // The resource update is forwarded as a whole to the pirate manager.
        PBSeekResUpdate update = DeSerializeProtocol<PBSeekResUpdate>(message);
        Game.PirateMgr.UpdateResInfo(update);

    }

    private void S2CSeekRes(MessageStruct message)
    {
        // The decoded PBPoint is the target that Game.PirateMgr.MoveToTargetRes is asked to move
        // to.
        PBPoint point = DeSerializeProtocol<PBPoint>(message);
        Game.PirateMgr.MoveToTargetRes(point);
    }
    #endregion
    #region 世界聊天翻译

    /// <summary>翻译账号类型</summary>
    public void s2cAccountNewGame(MessageStruct message)
    {
        // Only the platform field of the message is forwarded; any other field is dropped here.
        S2CAccountNewGame s2cAccountNewGame = DeSerializeProtocol<S2CAccountNewGame>(message);
        Game.S2CAccountNewGame(s2cAccountNewGame.platform);
    }

    /// <summary>翻译消息返回</summary>
    public void s2cTranslationText(MessageStruct message)
    {
        // The translated-text reply is passed through whole to Game.S2CTranslationText.
        S2CTranslateText s2cTranslateText = DeSerializeProtocol<S2CTranslateText>(message);
        Game.S2CTranslationText(s2cTranslateText);
    }
    #endregion

    #region n国旗

    /// <summary> 更換國旗 </summary>
    public void s2cChangeCountryFlag(MessageStruct message)
    {
        // The loading indicator is closed before the message is decoded, so it is already closed
        // whatever the rest of the handler does.
        LittleLoading.Close();
        S2CChangeCountryFlag msg = DeSerializeProtocol<S2CChangeCountryFlag>(message);
        // The new flag is written to ClientRoleInfo before Game.s2cChangeCountryFlag receives the
        // same value, so the stored and announced flags match.
        Singleton<Game>.Instance.ClientRoleInfo.countryFlag = msg.nowCountryFlag;
        Game.s2cChangeCountryFlag(msg.nowCountryFlag);
    }
    #endregion

    #region 自定义头像

    /// <summary>获取鉴权值</summary>
    private void s2cGetPhotoAuth(MessageStruct message)
    {
        // The upload auth value is kept on the Game instance, where later code can read it, and is
        // also handed directly to Game.S2CGetUploadAuth.
        S2CAvatarUploadAuth msg = DeSerializeProtocol<S2CAvatarUploadAuth>(message);
        Singleton<Game>.Instance.UploadPhotoAuth = msg.uploadAuth;
        Game.S2CGetUploadAuth(msg.uploadAuth);
    }

    /// <summary>通知修改头像</summary>
    private void s2cChangePhoto(MessageStruct message)
    {
        S2CRoleAvatarInfo msg = DeSerializeProtocol<S2CRoleAvatarInfo>(message);
        // Both the custom avatar and its cooldown are written before Game.S2CChangePhoto runs.
        // That call takes no arguments, so the new values are already on ClientRoleInfo when it
        // executes.
        Singleton<Game>.Instance.ClientRoleInfo.avatarCustom = msg.avatarCustom;
        Singleton<Game>.Instance.ClientRoleInfo.avatarCustomCD = msg.avatarCustomCD;
        Game.S2CChangePhoto();
    }

    /// <summary>拉自定義頭像</summary>
    private void s2cGetUploadPhoto(MessageStruct message)
    {
        // The decoded avatar reply is passed as a whole to Game.S2CGetUploadPhoto.
        S2CRoleAvatar msg = DeSerializeProtocol<S2CRoleAvatar>(message);
        Game.S2CGetUploadPhoto(msg);
    }
    #endregion
    #region 多玩家头像
    private void s2cGetUploadPhotos(MessageStruct message)
    {
        // Routes one avatar batch by showType: 1 goes to the activity-detail rank view, 2 goes to
        // RankingMgr.InitRankingAvatars, and every other value, including 0, goes to
        // Game.S2CGetUploadPhotos. A batch with showType 2 never reaches the general handler.
        S2CRoleAvatars msg = DeSerializeProtocol<S2CRoleAvatars>(message);
        if (msg.showType == 1)
        {
            Game.S2CActivityDetailRankAvatar(msg);
        }
        else if (msg.showType == 2)
        {
            Game.RankingMgr.InitRankingAvatars(msg);
        }
        else
       {
            Game.S2CGetUploadPhotos(msg);
        }
       
    }
    #endregion

    #region 艾浦斯
    private void s2cAFLogEvent(MessageStruct message)
    {
        // Turns a server analytics event into a call on AppsFlyerTrackerCallbacks. Only types 2
        // and 3 can reach the tracker; every other type stops after decoding.
        S2CAfEvent msg = DeSerializeProtocol<S2CAfEvent>(message);
        if (msg.type == 1)
        {
            
        }
        else if (msg.type == 2 || msg.type == 3) //收藏 加入购物车
        {
            // These are the defaults used when a key is missing from args: quantity 1, item id 0
            // and cost 0, so a reported quantity is never below 1 unless the server sends it.
            int itemId = 0;
            int itemNum = 1;
            int costGold = 0;
            // Scans every key/value entry with case-sensitive key matching. Unknown keys are
            // ignored, a repeated key keeps its last value, and a value that is not a valid
            // integer makes int.Parse throw, which ends the handler before any tracker call.
            for (int i = 0; i < msg.args.entry.Count; i++)
            {
                if (msg.args.entry[i].key.Equals("itemId"))
                {
                    itemId = int.Parse(msg.args.entry[i].value);
                }
                else if (msg.args.entry[i].key.Equals("itemNum"))
                {
                    itemNum = int.Parse(msg.args.entry[i].value);
                }
                else if (msg.args.entry[i].key.Equals("costGold"))
                {
                    costGold = int.Parse(msg.args.entry[i].value);
                }
            }
            if (msg.type == 2)
            {
                // For type 2, only item id 208 is reported. For example, entries itemId=208 and
                // costGold=50 with no itemNum produce SetBuyItemToCart("208", "1", "50"); any
                // other id sends nothing.
                if (itemId == 208)
                {
                    AppsFlyerTrackerCallbacks.Instance.SetBuyItemToCart(itemId.ToString(), itemNum.ToString(), costGold.ToString());
                }
            }
            else if (msg.type == 3)
            {
                bool add = false;
                // The accepted wish-list ids are split from a pipe-separated string on every call
                // and compared as integers. The loop stops at the first match.
                string[] ids = "29331|29332|29333|29334".Split('|');
                for (int i = 0; i < ids.Length; i++)
                {
                    if (itemId == int.Parse(ids[i]))
                    {
                        add = true;
                        break;
                    }
                }
                // Example: itemId 29332 matches the second entry and is reported; 29335 matches
                // none, and the message produces no call.
                if (add)
                {
                    AppsFlyerTrackerCallbacks.Instance.SetBuyItemToWishList(itemId.ToString(), itemNum.ToString(), costGold.ToString());
                }
            }
        }
    }
    #endregion
    #region 皮肤
    /// <summary>
    /// 皮肤信息
    /// </summary>
    /// <param name="message"></param>
    private void s2cSkinInfo(MessageStruct message)
    {
        // The full skin list is handed to CVMgr for initialisation, so skin state on the client
        // starts from this message.
        S2CShipSkinInfo msg = DeSerializeProtocol<S2CShipSkinInfo>(message);
        Game.CVMgr.ShipSkinInfoInit(msg);
    }

    /// <summary>
    /// 购买皮肤
    /// </summary>
    /// <param name="message"></param>
    private void s2cSkinBuy(MessageStruct message)
    {
        S2CShipSkinBuy msg = DeSerializeProtocol<S2CShipSkinBuy>(message);
        // The purchase result is forwarded whole to CVMgr.ShipBuySkin.
        Game.CVMgr.ShipBuySkin(msg);
    }

    /// <summary>
    /// 使用皮肤
    /// </summary>
    /// <param name="message"></param>
    private void s2cSkinUse(MessageStruct message)
    {
        S2CShipSkinUse msg = DeSerializeProtocol<S2CShipSkinUse>(message);
        // The skin-use result is forwarded whole to CVMgr.ShipUseSkin.
        Game.CVMgr.ShipUseSkin(msg);
    }

    /// <summary>
    /// 其他玩家的皮肤信息
    /// </summary>
    /// <param name="message"></param>
    private void s2cOtherSkin(MessageStruct message)
    {
        S2CShipSkinShow msg = DeSerializeProtocol<S2CShipSkinShow>(message);
    }

    /// <summary>
    /// 皮肤更新红点信息
    /// </summary>
    /// <param name="message"></param>
    private void s2cSkinReddot(MessageStruct message)
    {
        S2CShipSkinReddot msg = DeSerializeProtocol<S2CShipSkinReddot>(message);
        // Only the skinId field is passed on to the red-dot update.
        Game.CVMgr.ShipSkinReddot(msg.skinId);
    }
    #endregion

    #region 扭蛋玩具
    /// <summary>扭蛋玩具信息</summary>
    private void s2cCapsuleToysInfo(MessageStruct message)
    {
        S2CLoadGashaponInfo msg = DeSerializeProtocol<S2CLoadGashaponInfo>(message);
        // The capsule toy inventory is initialised on the PayMsg object from this message.
        Game.PayMsg.InitCapsuleToysInventory(msg);
    }

    /// <summary>扭蛋玩具次数</summary>
    private void s2cCapsuleToysTimes(MessageStruct message)
    {
        S2CSyncGashaponNum msg = DeSerializeProtocol<S2CSyncGashaponNum>(message);
        // The remaining draw count is passed to PayMsg as a whole message.
        Game.PayMsg.InitCapsuleToysTimes(msg);
    }

    /// <summary>打開扭蛋玩具</summary>
    private void s2cCapsuleToysOpen(MessageStruct message)
    {
        S2CExtractGashapon msg = DeSerializeProtocol<S2CExtractGashapon>(message);
        // A draw result updates the opened capsule toy state on PayMsg.
        Game.PayMsg.UpdateOpenCapsuleToys(msg);
    }

    /// <summary>扭蛋玩具刷新盒子</summary>
    private void s2cRefreshCapsuleToysBox(MessageStruct message)
    {
        S2CRefreshGashaponBox msg = DeSerializeProtocol<S2CRefreshGashaponBox>(message);
        // A box refresh replaces capsule toy box data through PayMsg.
        Game.PayMsg.RefreshCapsuleToysBox(msg);
    }
    #endregion
    #region 复活城点攻防
    private void s2cDefenceInfo(MessageStruct message)
    {
        S2CCityDefenceInfo msg = DeSerializeProtocol<S2CCityDefenceInfo>(message);
        // The city defence snapshot is handed to Game.CityDefenceInfo.
        Game.CityDefenceInfo(msg);
    }


    private void s2cDefenceIncr(MessageStruct message)
    {
        S2CCityDefenceIncr msg = DeSerializeProtocol<S2CCityDefenceIncr>(message);
        // Defence increments go to Game.CityDefenceIncr.
        Game.CityDefenceIncr(msg);
    }

    private void s2cDefenceOutfire(MessageStruct message)
    {
        S2CCityDefenceOutFire msg = DeSerializeProtocol<S2CCityDefenceOutFire>(message);
        // The fire-out notice goes to Game.CityDefenceOutFire.
        Game.CityDefenceOutFire(msg);
    }
    private void S2CTeleportNotice(MessageStruct message)
    {
        S2CRandomTeleportNotice msg = DeSerializeProtocol<S2CRandomTeleportNotice>(message);
        // MoveCity runs only when DefenceMgr exists. Otherwise the notice is decoded and nothing
        // else happens, so a teleport that arrives before the manager is set is not replayed
        // later.
        if (Game.DefenceMgr != null)
        {
            Game.DefenceMgr.MoveCity();
        }
    }
    #endregion
    #region 功能开关

    /// <summary>
    /// 功能开关
    /// </summary>
    /// <param name="message"></param>
    private void S2CFunctionSwitch(MessageStruct message)
    {
        S2CFunctionSwitch msg = DeSerializeProtocol<S2CFunctionSwitch>(message);
        // Switch states are added to FunctionMgr. Whether an entry replaces or adds to an earlier
        // one is decided there.
        Game.FunctionMgr.AddFuncSwitchs(msg);
    }
    #endregion
    #region cv玩法

    private void S2CRoleItemCVEquips(MessageStruct message)
    {
        S2CRoleItemCVEquips list = DeSerializeProtocol<S2CRoleItemCVEquips>(message);
        // One Add call is made per CV item equipment, in message order; an empty list makes no
        // calls.
        for (int i = 0; i < list.itemCVEquips.Count; i++)
        {
            Game.CVMgr.AddRoleItemCVEquipList(list.itemCVEquips[i]);
        }
    }

    private void S2CRoleAircraftCVEquips(MessageStruct message)
    {
        S2CRoleAircraftCVEquips list = DeSerializeProtocol<S2CRoleAircraftCVEquips>(message);
        // The same per-element pattern applies to aircraft CV equipment lists.
        for (int i = 0; i < list.cvEquips.Count; i++)
        {
            Game.CVMgr.AddRoleAircraftCVEquipList(list.cvEquips[i]);
        }
    }

    private void S2CRoleAircraftCVEquipSkills(MessageStruct message)
    {
        S2CRoleAircraftCVEquipSkills list = DeSerializeProtocol<S2CRoleAircraftCVEquipSkills>(message);
        // The same pattern adds each equipment skill entry in order.
        for (int i = 0; i < list.skillInfos.Count; i++)
        {
            Game.CVMgr.AddRoleAircraftCVEquipSkillList(list.skillInfos[i]);
        }
    }

    private void S2CPBRoleItemCVEquip(MessageStruct message)
    {
        PBRoleItemCVEquip cvEquip = DeSerializeProtocol<PBRoleItemCVEquip>(message);
        // The order of steps: update the item list, set the red-dot flag, refresh the CV equipment
        // view, announce the gained equipment, then announce an item update for its itemId.
        Game.CVMgr.UpdateRoleItemCVEquipList(cvEquip);
        Game.CVMgr.isOpenRedDot = true;//item上面默认有更新信息提示
        Game.UpdateCVEquip();
        Game.CVEquipGet(cvEquip);
        Game.S2CItemUpdate(cvEquip.itemId);
    }

    private void S2CPBRoleAircraftCVEquip(MessageStruct message)
    {
        PBRoleAircraftCVEquip cvEquip = DeSerializeProtocol<PBRoleAircraftCVEquip>(message);
        // An aircraft equipment update refreshes the list and view but does not set isOpenRedDot,
        // unlike item equipment.
        Game.CVMgr.UpdateRoleAircraftCVEquipList(cvEquip);
        Game.UpdateCVEquip();
    }

    private void S2CPBRoleAircraftCVEquipSkill(MessageStruct message)
    {
        PBRoleAircraftCVEquipSkill skill = DeSerializeProtocol<PBRoleAircraftCVEquipSkill>(message);
        // The skill list is updated before UpdateCVEquip and CVEquipmengSkillUse run, so both see
        // the new skill.
        Game.CVMgr.UpdateRoleAircraftCVEquipSkillList(skill);
        Game.UpdateCVEquip();
        Game.CVEquipmengSkillUse();
    }

    private void S2CPBRoleAircraftCVEquip_ON(MessageStruct message)
    {
        PBRoleAircraftCVEquip cvEquip = DeSerializeProtocol<PBRoleAircraftCVEquip>(message);
        // Installing uses the same list update as a plain aircraft update, then raises
        // CVEquipInstall with the installed equipment.
        Game.CVMgr.UpdateRoleAircraftCVEquipList(cvEquip);
        Game.UpdateCVEquip();
        Game.CVEquipInstall(cvEquip);
    }

    private void S2CPBRoleAircraftCVEquip_OFF(MessageStruct message)
    {
        PBRoleAircraftCVEquip cvEquip = DeSerializeProtocol<PBRoleAircraftCVEquip>(message);
        // Uninstalling removes the entry from the list instead of updating it, before the view
        // refresh and the uninstall notification.
        Game.CVMgr.RemoveRoleAircraftCVEquipList(cvEquip);
        Game.UpdateCVEquip();
        Game.CVEquipUninstall(cvEquip);
    }

    private void S2CCVEquipUPLV(MessageStruct message)
    {
        PBRoleItemCVEquip cvEquip = DeSerializeProtocol<PBRoleItemCVEquip>(message);
        // The level-up and quality-up handlers run the same code: both set the red-dot flag and
        // call Game.EquipUPQC with the decoded item equipment.
        Game.CVMgr.isOpenRedDot = true;//item上面默认有更新信息提示
        Game.EquipUPQC(cvEquip);
    }

    private void S2CCVEquipUPQC(MessageStruct message)
    {
        PBRoleItemCVEquip cvEquip = DeSerializeProtocol<PBRoleItemCVEquip>(message);
        Game.CVMgr.isOpenRedDot = true;
        // The quality-up message is decoded as a PBRoleItemCVEquip and handled exactly like the
        // level-up message above.
        Game.EquipUPQC(cvEquip);
    }
    #endregion
    #region 七日活动
    private void S2CPowerRankEvent(MessageStruct message)
    {
        S2CPower7DaysEvent msg = DeSerializeProtocol<S2CPower7DaysEvent>(message);
        // The seven-day power event state is passed to PayMsg.PowerRank.
        Game.PayMsg.PowerRank(msg); 
    }

    private void S2CPowerRankList(MessageStruct message)
    {
        S2CPower7DaysEventRanking msg = DeSerializeProtocol<S2CPower7DaysEventRanking>(message);
        // The ranking list for the same event is passed to PayMsg.
        Game.PayMsg.PowerRankEventRankingList(msg);
    }

    private void S2CPowerRankReward(MessageStruct message)
    {
        PBPower7DaysReward msg = DeSerializeProtocol<PBPower7DaysReward>(message);
        // Reward data arrives as PBPower7DaysReward and is forwarded unchanged.
        Game.PayMsg.PowerRankEventReward(msg);
    }

    private void S2CPowerRankTarget(MessageStruct message)
    {
        S2CPower7DaysEventNotice msg = DeSerializeProtocol<S2CPower7DaysEventNotice>(message);
        // Target notices for the event go to PayMsg.PowerRankEventTarget.
        Game.PayMsg.PowerRankEventTarget(msg);
    }
    private void S2CFirstRechargeWeekGift(MessageStruct message)
    {
        S2CFirstRechargeWeek msg = DeSerializeProtocol<S2CFirstRechargeWeek>(message);
        // Only the isCurrentShow flag and the reward field are passed to the gift manager; the
        // rest of the message is not used.
        Game.PayRewardGiftManager.UpdateData(msg.isCurrentShow, msg.reward);
    }
    #endregion
    #region 消费返利
    private void S2CPayRebate(MessageStruct message)
    {
        S2CPayRebateEvent msg = DeSerializeProtocol<S2CPayRebateEvent>(message);
        // The rebate event state goes to PayMsg.PayRebateEvent.
        Game.PayMsg.PayRebateEvent(msg);
    }
    private void S2CPayRebateGoods(MessageStruct message)
    {
        S2CPayRebateGoods msg = DeSerializeProtocol<S2CPayRebateGoods>(message);
        // The rebate goods list goes to PayMsg.PayRebateGoods.
        Game.PayMsg.PayRebateGoods(msg);
    }

    #endregion

    #region 新手24小时限时大礼
    private void S2CBornPayGift(MessageStruct message)
    {
        S2CBornPayGift msg = DeSerializeProtocol<S2CBornPayGift>(message);
        // The newcomer gift message is handed whole to TwentyFourHourRewardMgr.
        Game.TwentyFourHourRewardMgr.BornPayGift(msg);
    }
    #endregion
    #region 奇迹联赛
    private void S2CSeasonRanking(MessageStruct message)
    {
        S2CCommonRanking msg = DeSerializeProtocol<S2CCommonRanking>(message);

        // The same ranking object is given first to MiracleLeagueMgr and then to Game, so the
        // manager holds the data before the notification runs.
        Game.MiracleLeagueMgr.S2CSeasonRanking(msg);
        Game.S2CSeasonRanking(msg);
    }
    private void S2CSeasonRankingShow(MessageStruct message)
    {
        S2CCommonRanking msg = DeSerializeProtocol<S2CCommonRanking>(message);

        // Ranking display data follows the same manager-then-notification order.
        Game.MiracleLeagueMgr.S2CSeasonRankingShow(msg);
        Game.S2CSeasonRankingShow(msg);
    }
    private void S2CBattleNeedConfirmSignup(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);

        // The raw PBInt is passed to both the league manager and Game.
        Game.LeagueMatchMgr.S2CBattleNeedConfirmSignup(msg);
        Game.S2CBattleNeedConfirmSignup(msg);
    }
    private void S2CBattleConfirmMembers(MessageStruct message)
    {
        S2CBattleConfirmMembers msg = DeSerializeProtocol<S2CBattleConfirmMembers>(message);

        // Confirmed members are stored on LeagueMatchMgr before the Game notification.
        Game.LeagueMatchMgr.S2CBattleConfirmMembers(msg);
        Game.S2CBattleConfirmMembers(msg);
    }
    private void S2CBattleConfirm(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);

        // The confirm reply is passed as a PBInt to both receivers.
        Game.LeagueMatchMgr.S2CBattleConfirm(msg);
        Game.S2CBattleConfirm(msg);
    }
    private void S2CBattleSigned(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        // Here the manager receives only msg.value, while Game receives the whole PBInt.
        Game.LeagueMatchMgr.S2CBattleSigned(msg.value);
         Game.S2CBattleSigned(msg);
    }

    private void GetVersionHideOrShow(MessageStruct message)
    {
        PBInts msg = DeSerializeProtocol<PBInts>(message);
        // Only the ids list is used; it initialises the hide list on HideOrShowMgr.
        Game.HideOrShowMgr.InitHideList(msg.ids);
    }
    #endregion
    #region 热更新
    private void S2CUpdateGD(MessageStruct message)
    {
        // When both loader flags equal 1, the message is dropped without being decoded. Otherwise
        // it is decoded, both version managers check it, and only then does HotUpdateGD run.
        if (GameDataLoaderConfig.ResLoaderFlag == 1 && GameDataLoaderConfig.DataLoaderFlag == 1)
        {
            return;
        }
        S2CCDNVersion msg = DeSerializeProtocol<S2CCDNVersion>(message);
        Game.CheckVersionMgr.CheckCurrentVerson(msg);
        Game.CheckCanUpdateVersionMgr.CheckCurrentVerson(msg);
        Game.CheckVersionMgr.HotUpdateGD();
    }
    #endregion

    #region 开服天数

    //开服天数
    private void S2CGameStartDays(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        // The server's start-day count is stored on the Game instance before OnS2CGameStartDays is
        // raised with no arguments.
        Singleton<Game>.Instance.GameStartDays = msg.value;
        Game.OnS2CGameStartDays();
    }
    #endregion

    #region 世界boss
    //世界boss防守信息
    private void S2CWonderDevendInfo(MessageStruct message)
    {
        S2CWonderDefendInfo msg = DeSerializeProtocol<S2CWonderDefendInfo>(message);
        // The world boss defence info goes straight to Game, with no manager step.
        Game.S2CWonderDevendInfo(msg);
    }
    //世界boss连续防守胜利次数
    private void S2CWonderDevendWinCount(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        // The consecutive defence win count is forwarded as a PBInt.
        Game.S2CWonderDevendWinCount(msg);
    }
    #endregion

    #region 奇迹联赛
    private void S2CBattleSignup(MessageStruct message)
    {
        S2CBattleSignUp msg = DeSerializeProtocol<S2CBattleSignUp>(message);

        // Every league handler in this region uses the same pattern: the decoded message updates
        // LeagueMatchMgr, then the matching Game notification receives the same object.
        Game.LeagueMatchMgr.BattleSignup(msg);
        Game.S2CBattleSignup(msg);
    }
    private void S2CBattleCancleSignup(MessageStruct message)
    {
        S2CBattleCancleSignUp msg = DeSerializeProtocol<S2CBattleCancleSignUp>(message);

        // A cancelled sign-up is applied to the manager before Game is told.
        Game.LeagueMatchMgr.BattleCancleSignup(msg);
        Game.S2CBattleCancleSignup(msg);
    }

    private void S2CBattleSetMembers(MessageStruct message)
    {
        S2CBattleSetMembers msg = DeSerializeProtocol<S2CBattleSetMembers>(message);
        // Set members are applied to the manager first.
        Game.LeagueMatchMgr.BattleSetMembers(msg);
        Game.S2CBattleSetMembers(msg);
    }
    private void S2CBattleGetBattleTimes(MessageStruct message)
    {
        S2CBattleTimes msg = DeSerializeProtocol<S2CBattleTimes>(message);
        // Battle times are applied to the manager first.
        Game.LeagueMatchMgr.BattleGetBattleTimes(msg);
        Game.S2CBattleGetBattleTimes(msg);
    }

    private void S2CBattleGetMembers(MessageStruct message)
    {
        S2CBattleGetMembers msg = DeSerializeProtocol<S2CBattleGetMembers>(message);
        // The fetched members are applied to the manager first.
        Game.LeagueMatchMgr.BattleGetMembers(msg);
        Game.S2CBattleGetMembers(msg);
    }

    private void S2CBattleSetTopMembers(MessageStruct message)
    {
        S2CBattleTopSetMembers msg = DeSerializeProtocol<S2CBattleTopSetMembers>(message);
        // Top-level member settings follow the same order.
        Game.LeagueMatchMgr.BattleSetTopMembers(msg);
        Game.S2CBattleSetTopMembers(msg);
    }
    private void S2CBattleGetTopMembers(MessageStruct message)
    {
        S2CBattleTopGetMembers msg = DeSerializeProtocol<S2CBattleTopGetMembers>(message);
        // The manager method is BattleGetTopMemebers, spelled as it is, and it runs before
        // Game.S2CGetTopMembers.
        Game.LeagueMatchMgr.BattleGetTopMemebers(msg);
        Game.S2CBattleGetTopMembers(msg);
    }

    private void S2CGetFreedTeleportBuilding(MessageStruct message)
    {
        PBInts msg = DeSerializeProtocol<PBInts>(message);
        // A list of free teleport building ids goes to the manager, then to Game.
        Game.LeagueMatchMgr.GetFreedTeleportBuilding(msg);
        Game.S2CGetFreedTeleportBuilding(msg);
    }

    private void S2CBattleBermudaWarInfo(MessageStruct message)
    {
        S2CBattleBermudaWarInfos msg = DeSerializeProtocol<S2CBattleBermudaWarInfos>(message);
        // War info for the Bermuda battle follows the manager-then-Game order.
        Game.LeagueMatchMgr.BattleBermudaWarInfo(msg);
        Game.S2CBattleBermudaWarInfo(msg);
    }

    private void S2CBermudaWarRanking(MessageStruct message)
    {
        S2CCommonRanking msg = DeSerializeProtocol<S2CCommonRanking>(message);
        // The Bermuda war ranking uses the common ranking message type.
        Game.LeagueMatchMgr.BermudaWarRanking(msg);
        Game.S2CBermudaWarRanking(msg);
    }

    private void S2CGetBermudaWarMembers(MessageStruct message)
    {
        S2CBermudaWarAllianceMembers msg = DeSerializeProtocol<S2CBermudaWarAllianceMembers>(message);
        // Alliance members for the war are applied to the manager first.
        Game.LeagueMatchMgr.GetBermudaWarMembers(msg);
        Game.S2CGetBermudaWarMembers(msg);
    }
    private void S2CBermudaWarRemind(MessageStruct message)
    {
        // The reminder has no payload to decode; both calls take no arguments.
        Game.LeagueMatchMgr.BermudaWarRemind();
        Game.S2CBermudaWarRemind();
    }

    private void S2CBERMUDAWARWINRANKING(MessageStruct message)
    {
        S2CBattleAlliances msg = DeSerializeProtocol<S2CBattleAlliances>(message);
        // The decoded alliances go to the manager's win-ranking method and to
        // Game.S2CBattleAlliance, which is named differently from the handler.
        Game.LeagueMatchMgr.S2CBermudaWarWinRanking(msg);
        Game.S2CBattleAlliance(msg);
    }

    private void S2CBattleGetRepairCount(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        // The repair count is sent only to Game, with no manager step.
        Game.S2CBattleGetRepairCount(msg);
    }

    private void S2CBattleAlliancePower(MessageStruct message)
    {
        S2CBattleAlliancePowers msg = DeSerializeProtocol<S2CBattleAlliancePowers>(message);
        // Alliance power data also goes only to Game.
        Game.S2CBattleAlliancePower(msg);
    }

    private void S2CBattleCanSignupAlliances(MessageStruct message)
    {
        S2CBattleAlliances msg = DeSerializeProtocol<S2CBattleAlliances>(message);
        // The list of alliances that can sign up is applied to the manager before Game is
        // notified.
        Game.LeagueMatchMgr.BattleCanSignupAlliances(msg);
        Game.S2CBattleCanSignupAlliances(msg);
    }
    #endregion
    #region 炮弹补给站;炮弹扭蛋盒子(二期);
    //查看首领奖励详情
    private void S2CLookHasGotFirstReward(MessageStruct message)
    {
        S2CSeeFirstPirceContentId msg = DeSerializeProtocol<S2CSeeFirstPirceContentId>(message);
        // One message feeds both the supply-station manager and the box gacha manager, then Game.
        // Both managers receive the identical object.
        Game.ResupplyMgr.LookHasGotFirstReward(msg);
        Game.BoxGaChaMgr.LookHasGotFirstReward(msg);
        Game.S2CLookHasGotFirstReward(msg);
    }

    //获取补给箱数量
    private void S2CGetEggNum(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        // The supply box count is fanned out to both managers before Game.
        Game.ResupplyMgr.GetEggNum(msg);
        Game.BoxGaChaMgr.GetEggNum(msg);
        Game.S2CGetEggNum(msg);
    }

    //召唤通知
    private void S2CGetEgg(MessageStruct message)
    {
        S2CExtractGashaponNew msg = DeSerializeProtocol<S2CExtractGashaponNew>(message);
        // A draw result updates both managers, but no Game notification is raised for it.
        Game.ResupplyMgr.GetEgg(msg);
        Game.BoxGaChaMgr.GetEgg(msg);
    }

    //补给箱刷新通知
    private void S2CRefreshEgg(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        // A refresh notice reaches both managers and then Game.
        Game.ResupplyMgr.RefreshEgg(msg);
        Game.BoxGaChaMgr.RefreshEgg(msg);
        Game.S2CRefreshEgg(msg);
    }

    //查看补给箱显示信息详细通知
    private void S2CLookHasGotEgg(MessageStruct message)
    {
        S2CSeeAllGashaponNew msg = DeSerializeProtocol<S2CSeeAllGashaponNew>(message);
        // The detail view data goes to both managers and then Game.LookHasGotEgg.
        Game.ResupplyMgr.LookHasGotEgg(msg);
        Game.BoxGaChaMgr.LookHasGotEgg(msg);
        Game.LookHasGotEgg(msg);
    }
    #endregion
    #region 弹药兑换商店
    //获取兑换信息
    private void S2CExchangeUIPanel(MessageStruct message)
    {
        S2CExchangeInfos msg = DeSerializeProtocol<S2CExchangeInfos>(message);
        // Exchange data is loaded into the munition store manager before the panel notification
        // runs.
        Game.GetMunitionStoreMgr.SetCommodityEidAndBuyBum(msg);
        Game.ExchangeUIPanelEgg();
    }

    //购买商品信息
    private void S2CExchangeItemInfo(MessageStruct message)
    {
        S2CExchangeShop msg = DeSerializeProtocol<S2CExchangeShop>(message);
        // The old-format purchase reply passes only eid and exchangeNum. The loading indicator
        // closes after both calls, unlike the handlers that close it first.
        Game.GetMunitionStoreMgr.ModifyCommodityEidAndBuyBum(msg.eid, msg.exchangeNum);
        Game.ExchangeShopEgg();
        LittleLoading.Close();
    }
    #endregion
    #region 弹药兑换商店新界面
    //获取兑换信息
    private void S2CExchangeUIPanelNew(MessageStruct message)
    {
        S2CExchangeInfosNew msg = DeSerializeProtocol<S2CExchangeInfosNew>(message);
        // The new-format exchange info uses the overload that takes the whole message.
        Game.GetMunitionStoreMgr.SetCommodityEidAndBuyBum(msg);
        Game.ExchangeUIPanelEgg();
    }
    //购买商品信息
    private void S2CExchangeItemInfoNew(MessageStruct message)
    {
        S2CExchangeShopNew msg = DeSerializeProtocol<S2CExchangeShopNew>(message);
        // The new-format purchase reply passes the whole message to the same manager method name.
        // The loading indicator closes last here as well.
        Game.GetMunitionStoreMgr.ModifyCommodityEidAndBuyBum(msg);
        Game.ExchangeShopEgg();
        LittleLoading.Close();
    }
    #endregion
    #region 账号转移一期
    //账号转移返回转移码
    public void S2CAccountTransferCode(MessageStruct message)
    {
        PBString msg = DeSerializeProtocol<PBString>(message);
        // The transfer code string is forwarded in its PBString wrapper.
        Game.SetAccountTransferCode(msg);
    }

    //输入转移码转移账号界面返回
    public void S2CAccountTransfer(MessageStruct message)
    {
        // The message body is not read; the reply only triggers Game.SetAccountTransfer.
        Game.SetAccountTransfer();
    }

    public void S2CAccountTransferFinished(MessageStruct message)
    {
        PBBoolean msg = DeSerializeProtocol<PBBoolean>(message);
        // The PBBoolean result is passed to Game without being unwrapped.
        Game.SetAccountTransferFinished(msg);
    }
    #endregion

    #region  矿石一键使用
    public void S2CResItemBatchUse(MessageStruct message)
    {
        // The batch-use reply has no payload read. The notification runs and then the loading
        // indicator closes.
        Game.ResItemBatchUseEgg();
        LittleLoading.Close();
    }
    #endregion

    #region 奇迹联赛自动安排
    private void S2CBattleTop(MessageStruct message)
    {
        S2CBattleTop msg = DeSerializeProtocol<S2CBattleTop>(message);
        // The top battle state is applied to LeagueMatchMgr, then to Game.
        Game.LeagueMatchMgr.S2CBattleTop(msg);
        Game.S2CBattleTop(msg);
    }

    private void S2CBattleCycleRank(MessageStruct message)
    {
        S2CBattleCycleRank msg = DeSerializeProtocol<S2CBattleCycleRank>(message);
        // The cycle rank goes to the manager and then to Game.GetBattleCycleRank.
        Game.LeagueMatchMgr.S2CBattleCycleRank(msg);
        Game.GetBattleCycleRank(msg);
    }

    private void S2CGetTopRank(MessageStruct message)
    {
        S2CBattleCycleRank msg = DeSerializeProtocol<S2CBattleCycleRank>(message);
        // It reuses S2CBattleCycleRank as its message type but calls the top-rank methods.
        Game.LeagueMatchMgr.S2CGetTopRank(msg);
        Game.S2CGetTopRank(msg);
    }

    private void S2CBattleTopSelectTime(MessageStruct message)
    {
        PBBattleSelectTime msg = DeSerializeProtocol<PBBattleSelectTime>(message);
        // The selected time goes to the manager first, then to Game.GetBattleSelectTime.
        Game.LeagueMatchMgr.S2CBattleTopSelectTime(msg);
        Game.GetBattleSelectTime(msg);
    }

    private void S2CBattleTopGetBattleTimes(MessageStruct message)
    {
        // The loading indicator is closed before decoding, as in s2cChangeCountryFlag.
        LittleLoading.Close();
        S2CBattleTopTimes msg = DeSerializeProtocol<S2CBattleTopTimes>(message);
        Game.LeagueMatchMgr.S2CBattleTopGetBattleTimes(msg);
        Game.GetBattleTopTimes(msg);
    }
    #endregion

    #region 潜艇详细
    public void S2CAfterEnterGameSubmarines(MessageStruct message)
    {
        PBSubmarines msg = DeSerializeProtocol<PBSubmarines>(message);
        // The submarine list received after entering the game goes only to SubmarineMgr; no Game
        // notification is raised.
        Game.SubmarineMgr.OnGetSubInfo(msg);
    }

    public void S2CSubmarineAddOrUpdate(MessageStruct message)
    {
        PBSubmarines msg = DeSerializeProtocol<PBSubmarines>(message);
        // An add-or-update reaches the manager first and then Game.SubmarineAddOrUpdate.
        Game.SubmarineMgr.OnUpdateSubInfo(msg);
        Game.SubmarineAddOrUpdate(msg);
    }

    public void S2CSubmarineBuffSmelt(MessageStruct message)
    {
        S2CSubmarineBuffSmelt msg = DeSerializeProtocol<S2CSubmarineBuffSmelt>(message);
        // This handler reverses the usual order: Game.SubmarineFresh runs before
        // SubmarineMgr.OnFreshSubBuff receives the same message.
        Game.SubmarineFresh(msg);
        Game.SubmarineMgr.OnFreshSubBuff(msg);
    }

    public void S2CSubmarineSmeltReplace(MessageStruct message)
    {
        // No payload is decoded. The loading indicator closes, the manager replaces the buff, and
        // then Game is notified.
        LittleLoading.Close();
        Game.SubmarineMgr.OnReplaceSubBuff();
        Game.SubmarineReplace();
    }
    #endregion
    #region 联盟boss
    //获取所有boss信息通知
    private void S2CAllianceBossInfos(MessageStruct message)
    {
        S2CAllianceBossInfos msg = DeSerializeProtocol<S2CAllianceBossInfos>(message);
        // The full boss list is handled entirely by AlliancesBossMgr.
        Game.AlliancesBossMgr.ProcessS2CAllianceBossInfos(msg);
    }

    //获取单一boss信息通知
    private void S2CAllianceBossInfo(MessageStruct message)
    {
        S2CAllianceBossInfo msg = DeSerializeProtocol<S2CAllianceBossInfo>(message);
        // A single boss update is also handled by AlliancesBossMgr.
        Game.AlliancesBossMgr.ProcessS2CAllianceBossInfo(msg);
    }

    //更新联盟活跃度
    private void S2CAllianceActivePoint(MessageStruct message)
    {
        S2CAllianceActivePoint msg = DeSerializeProtocol<S2CAllianceActivePoint>(message);
        // The alliance active points go to AlliancesMgr, not to the boss manager.
        Game.AlliancesMgr.UpdateAllianceActivePoint(msg);
    }

    //召唤联盟boss返回通知
    private void S2CAllianceBossSummon(MessageStruct message)
    {
        S2CAllianceBossSummon msg = DeSerializeProtocol<S2CAllianceBossSummon>(message);
        // The summon reply is processed by AlliancesBossMgr.
        Game.AlliancesBossMgr.ProcessS2CAllianceBossSummon(msg);
    }

    //挑战联盟boss返回通知
    private void S2CAllianceBossBattle(MessageStruct message)
    {
        S2CAllianceBossBattle msg = DeSerializeProtocol<S2CAllianceBossBattle>(message);
        // The battle reply is processed by AlliancesBossMgr.
        Game.AlliancesBossMgr.ProcessS2CAllianceBossBattle(msg);
    }

    //更换Boss通知
    private void S2CAllianceBossChange(MessageStruct message)
    {
        S2CAllianceBossChange msg = DeSerializeProtocol<S2CAllianceBossChange>(message);
        // A boss change notice is processed by AlliancesBossMgr.
        Game.AlliancesBossMgr.ProcessS2CAllianceBossChange(msg);
    }

    //查看boss排行榜通知
    private void S2CAllianceBossHurtRank(MessageStruct message)
    {
        S2CAllianceBossHurtRank msg = DeSerializeProtocol<S2CAllianceBossHurtRank>(message);
        // The damage ranking is processed by AlliancesBossMgr.
        Game.AlliancesBossMgr.ProcessS2CAllianceBossHurtRank(msg);
    }
    #endregion

}
