/*
 * Turns each incoming server message into a typed protocol object with DeSerializeProtocol<T> and
 * passes it to a game-side handler. The handlers cover friends and chat, events, cross-server
 * rankings, power-area buildings and heroes, alliances, missions, items, gold, formations, troops
 * and queue timers. Most handlers forward the object to a manager reached through Game, or to a
 * method on Game itself. Some handlers also close LittleLoading, push numbered notices through
 * MessageTotalMgr, or write fields straight into Singleton<Game>.Instance.ClientRoleInfo. The two
 * queue-timer handlers first ask ClientControlMgr whether a queue type is tracked on the client,
 * and from that decide to drop the message, remove a matching local entry, or pass it on.
 */
using net_pb;
using System;
using UnityEngine;

public partial class GameProcessMsg : IGameProcess_bw
{
    public void S2CFriendMessage(MessageStruct message)
    {
        // The friend and chat handlers below only deserialize the message and hand the whole
        // object to FriendMgr or ChatMgr; all state changes happen in those managers.
        S2CFriendChatLogin S2CFriendChatLogin = DeSerializeProtocol<S2CFriendChatLogin>(message);
        Game.FriendMgr.FriendMessage(S2CFriendChatLogin);

    }

    public void S2CChaterResp(MessageStruct message)
    {
        S2CChaterInfo S2CChaterInfo = DeSerializeProtocol<S2CChaterInfo>(message);
        Game.ChatMgr.Chaterinfo(S2CChaterInfo);
    }

    //大喇叭人数
    public void S2CChatingCount(MessageStruct message)
    {
        S2CChatCountList S2CChatCountList = DeSerializeProtocol<S2CChatCountList>(message);
        Game.ChatMgr.ChatingCount(S2CChatCountList);
    }

    public void S2CFriendInfos(MessageStruct message)
    {
        S2CFriend S2CFriend = DeSerializeProtocol<S2CFriend>(message);
        Game.FriendMgr.FriendInit(S2CFriend);
    }

    public void S2CFriendOnLine(MessageStruct message)
    {
        // Online and offline notices share the PBLong payload and differ only in which FriendMgr
        // method receives it.
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendOnLine(PBLong);
    }

    public void S2CFriendOffLine(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendOffLine(PBLong);
    }

    public void S2CFriendInviteResp(MessageStruct message)
    {
        S2CFriendApply S2CFriendApply = DeSerializeProtocol<S2CFriendApply>(message);
        Game.FriendMgr.FriendInviteResp(S2CFriendApply);
    }

    public void S2CFriendInviteNotice(MessageStruct message)
    {
        S2CFriendApply S2CFriendApply = DeSerializeProtocol<S2CFriendApply>(message);
        Game.FriendMgr.S2CFriendInviteNotice(S2CFriendApply);
    }

    public void S2CFriendAcceptResp(MessageStruct message)
    {
        S2CFriendInfo S2CFriendInfo = DeSerializeProtocol<S2CFriendInfo>(message);
        Game.FriendMgr.FriendAcceptResp(S2CFriendInfo);
    }

    public void S2CFriendAcceptNotice(MessageStruct message)
    {
        S2CFriendInfo S2CFriendInfo = DeSerializeProtocol<S2CFriendInfo>(message);
        Game.FriendMgr.FriendAcceptNotice(S2CFriendInfo);
    }

    public void S2CFriendRejectResp(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendRejectResp(PBLong);
    }

    public void S2CFriendRejectNotice(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendRejectNotice(PBLong);
    }

    public void S2CFriendDeleteResp(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendDeleteResp(PBLong);
    }

    public void S2CFriendDeleteNotice(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendDeleteNotice(PBLong);
    }

    public void S2CFriendBlockResp(MessageStruct message)
    {
        // The loading overlay is closed before deserializing, so it goes away before FriendMgr or
        // the notice run.
        LittleLoading.Close();
        S2CFriendBlock S2CFriendBlock = DeSerializeProtocol<S2CFriendBlock>(message);
        Game.FriendMgr.FriendBlockResp(S2CFriendBlock);
        // Notice 91 is pushed after FriendMgr has handled the block, with the name taken from the
        // response as its argument.
        Singleton<MessageTotalMgr>.Instance.PushMessage(91, false, S2CFriendBlock.name);
    }

    public void S2CFriendBlockNotice(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        Game.FriendMgr.FriendBlockNotice(PBLong);
    }

    public void S2CFriendUnBlockResp(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        // blockName stays String.Empty when no entry in BlockList matches, and notice 94 is still
        // pushed with that value.
        var blockName = String.Empty;
        // The lookup runs before FriendUnBlockResp, so BlockList is read as it stands before the
        // manager handles the unblock. The break keeps the first entry whose roleId matches.
        foreach (S2CFriendBlock _block in Game.FriendMgr.BlockList)
        {
            // In this handler PBLong.value is compared with each block entry's roleId, so the
            // payload carries the unblocked role's id.
            if (_block.roleId == PBLong.value)
            {
                blockName = _block.name;
                break;
            }
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(94, false, blockName);
        Game.FriendMgr.FriendUnBlockResp(PBLong);
    }

    public void S2CFriendChangeNameNotice(MessageStruct message)
    {
        PBLongStringKeyValue PBLongStringKeyValue = DeSerializeProtocol<PBLongStringKeyValue>(message);
        Game.FriendMgr.FriendChangeNameNotice(PBLongStringKeyValue);
    }

    public void S2CFriendChangePowerNotice(MessageStruct message)
    {
        PBLongIntKeyValue PBLongIntKeyValue = DeSerializeProtocol<PBLongIntKeyValue>(message);
        Game.FriendMgr.FriendChangePowerNotice(PBLongIntKeyValue);
    }

    public void S2CFriendApplyDeleteResp(MessageStruct message)
    {
        PBLongKeyValue PBLongKeyValue = DeSerializeProtocol<PBLongKeyValue>(message);
        Game.FriendMgr.FriendApplyDeleteResp(PBLongKeyValue);
    }

    public void S2CEventInfo(MessageStruct message)
    {
        S2CEventInfo S2CEventInfo = DeSerializeProtocol<S2CEventInfo>(message);
        Game.ActivityMgr.EventInfo(S2CEventInfo);
    }

    public void S2CEventMemberPoint(MessageStruct message)
    {
        // The member points come as a PBLongIntMap and go to ActivityMgr unchanged.
        PBLongIntMap PBLongIntMap = DeSerializeProtocol<PBLongIntMap>(message);
        Game.ActivityMgr.EventMemberPoint(PBLongIntMap);
    }

    public void S2CEventrecord(MessageStruct message)
    {
        S2CEventRecords S2CEventRecords = DeSerializeProtocol<S2CEventRecords>(message);
        Game.ActivityMgr.EventRecord(S2CEventRecords);
    }

    public void S2CEventRank(MessageStruct message)
    {
        S2CEventRanking S2CEventRanking = DeSerializeProtocol<S2CEventRanking>(message);
        Game.ActivityMgr.S2CEventRank(S2CEventRanking);
    }

    public void S2CEventRewards(MessageStruct message)
    {
        S2CEventRewards S2CEventRewards = DeSerializeProtocol<S2CEventRewards>(message);
        Game.ActivityMgr.S2CEventRewards(S2CEventRewards);
    }

    public void S2CCrossEventRank(MessageStruct message)
    {
        S2CEventRankingShow S2CEventRankingShow = DeSerializeProtocol<S2CEventRankingShow>(message);
        // The two cross-event ranking messages go to methods on Game itself rather than to
        // ActivityMgr.
        Game.CrossEventRank(S2CEventRankingShow);
    }

    public void S2CCrossEventRankPage(MessageStruct message)
    {
        S2CCommonRanking S2CCommonRanking = DeSerializeProtocol<S2CCommonRanking>(message);
        Game.CrossEventRankPage(S2CCommonRanking);
    }

    #region 跨服战
    /// <summary>
    ///  加入搓服战
    /// </summary>
    public void S2CJoinUniverseWar(MessageStruct message)
    {
        // The same S2CWorldPoint is handed to CrossServerMgr and then to LeagueMatchMgr. Join and
        // leave below are handled identically; only the message id differs.
        S2CWorldPoint S2CWorldPoint = DeSerializeProtocol<S2CWorldPoint>(message);
        Game.CrossServerMgr.ChangWorldPosition(S2CWorldPoint);
        Game.LeagueMatchMgr.ChangeWorldPosition(S2CWorldPoint);
    }

    /// <summary>
    ///  离开搓服战
    /// </summary>
    public void S2CLeaveUniverseWar(MessageStruct message)
    {
        S2CWorldPoint S2CWorldPoint = DeSerializeProtocol<S2CWorldPoint>(message);
        Game.CrossServerMgr.ChangWorldPosition(S2CWorldPoint);
        Game.LeagueMatchMgr.ChangeWorldPosition(S2CWorldPoint);
    }

    /// <summary>
    ///  查询搓服战剩余次数
    /// </summary>
    public void S2CGetCrossTimes(MessageStruct message)
    {
        PBLong PBLong = DeSerializeProtocol<PBLong>(message);
        // Only the long value of the reply reaches InitMeleeActivity; the wrapper object is not
        // kept.
        Game.CrossServerMgr.InitMeleeActivity(PBLong.value);
    }

    /// <summary>
    ///  搓服战排行榜
    /// </summary>
    public void S2CUniverseAllianceRank(MessageStruct message)
    {
        // Closes the loading overlay opened for the ranking request before the ranking is handed
        // to Game.
        LittleLoading.Close();
        S2CUniverseWarRankingTop S2CUniverseWarRankingTop = DeSerializeProtocol<S2CUniverseWarRankingTop>(message);
        Game.S2CCrossServerAllianceRank(S2CUniverseWarRankingTop);
    }

    /// <summary>
    ///  搓服战联盟胜利场次和对通胜利场次
    /// </summary>
    public void S2CUniverseAllianceRecord(MessageStruct message)
    {
        LittleLoading.Close();
        // This record reply uses the same S2CUniverseWarRankingTop type as the rank reply above,
        // but is routed to a different Game method.
        S2CUniverseWarRankingTop S2CUniverseWarRankingTop = DeSerializeProtocol<S2CUniverseWarRankingTop>(message);
        Game.S2CCrossServerAllianceRankRecord(S2CUniverseWarRankingTop);
    }

    /// <summary>
    ///  搓服战玩家积分排行
    /// </summary>
    public void S2CUniverseWarRanking(MessageStruct message)
    {
        S2CCommonRanking S2CCommonRanking = DeSerializeProtocol<S2CCommonRanking>(message);
        Game.S2CCrossServerRank(S2CCommonRanking);
    }

    /// <summary>
    ///  搓服战胜利场次和联盟胜利场次
    /// </summary>
    public void S2CUniverseWarRankingRecord(MessageStruct message)
    {
        S2CUniverseWarRankingRecords S2CUniverseWarRankingRecords = DeSerializeProtocol<S2CUniverseWarRankingRecords>(message);
        Game.S2CCrossServerRankRecord(S2CUniverseWarRankingRecords);
    }

    /// <summary>
    ///  各类排行榜详情
    /// </summary>
    public void S2CUniverseWarRankingTop(MessageStruct message)
    {
        // A third route for S2CUniverseWarRankingTop; the three handlers tell the payloads apart
        // only by the message they arrive on.
        S2CUniverseWarRankingTop S2CUniverseWarRankingTop = DeSerializeProtocol<S2CUniverseWarRankingTop>(message);
        Game.S2CCrossServerRankDetail(S2CUniverseWarRankingTop);
    }

    /// <summary>
    ///  搓服战排行的榜展示
    /// </summary>
    public void S2CUniverseWarRankingShow(MessageStruct message)
    {
        S2CCommonRanking S2CCommonRanking = DeSerializeProtocol<S2CCommonRanking>(message);
        Game.S2CCrossServerRankShow(S2CCommonRanking);
    }

    /// <summary>
    ///  搓服战世界解锁等级
    /// </summary>
    public void S2CUniverseWarUnlockID(MessageStruct message)
    {
        PBInt PBInt = DeSerializeProtocol<PBInt>(message);
        // The unlocked world range arrives as a plain int and is passed on as the new cross-server
        // range.
        Game.CrossServerMgr.ChangCrossServerWorldRange(PBInt.value);
    }
    #endregion

    #region 战权矿区
    public void S2CPowerAreaBuildings(MessageStruct message)
    {
        S2CPeculiarInfo S2CPeculiarInfo = DeSerializeProtocol<S2CPeculiarInfo>(message);
        // The full building list from the server goes to InitBuildings, while single-building
        // upgrades go to UpdateBuilding below.
        Game.PowerAreaMgr.InitBuildings(S2CPeculiarInfo);
    }

    public void S2CPowerAreaBuildingUpgrade(MessageStruct message)
    {
        S2CPeculiarBuildUpLevel S2CPeculiarBuildUpLevel = DeSerializeProtocol<S2CPeculiarBuildUpLevel>(message);
        Game.PowerAreaMgr.UpdateBuilding(S2CPeculiarBuildUpLevel);
    }

    public void S2CPowerAreaFindHero(MessageStruct message)
    {
        S2CPeculiarMemberFind S2CPeculiarMemberFind = DeSerializeProtocol<S2CPeculiarMemberFind>(message);
        Game.PowerAreaMgr.getAHero(S2CPeculiarMemberFind);
    }

    public void S2CPowerAreaApointHero(MessageStruct message)
    {
        S2CPeculiarMemberGen S2CPeculiarMemberGen = DeSerializeProtocol<S2CPeculiarMemberGen>(message);
        Game.PowerAreaMgr.AppointAHero(S2CPeculiarMemberGen);
    }


    public void S2CPowerAreaApointHeroNew(MessageStruct message)
    {
        // The newer appoint message goes through the same AppointAHero path as
        // S2CPowerAreaApointHero, with no flag to tell them apart.
        S2CPeculiarMemberGen S2CPeculiarMemberGen = DeSerializeProtocol<S2CPeculiarMemberGen>(message);
        Game.PowerAreaMgr.AppointAHero(S2CPeculiarMemberGen);
    }


    public void S2CPowerAreaExperenceHero(MessageStruct message)
    {
        S2CPeculiarMemberUpg S2CPeculiarMemberUpg = DeSerializeProtocol<S2CPeculiarMemberUpg>(message);
        // Passes false for the original experience message; the New variant below passes true.
        // That flag is the only difference between the two handlers.
        Game.PowerAreaMgr.ExperienceAHero(S2CPeculiarMemberUpg, false);
    }

    public void S2CPowerAreaExperenceHeroNew(MessageStruct message)
    {
        S2CPeculiarMemberUpg S2CPeculiarMemberUpg = DeSerializeProtocol<S2CPeculiarMemberUpg>(message);
        Game.PowerAreaMgr.ExperienceAHero(S2CPeculiarMemberUpg,true);
    }


    public void S2CPowerGetAreaExperenceHero(MessageStruct message)
    {
        // Closes the loading overlay for this reply; the deserialized object is not passed to any
        // manager.
        LittleLoading.Close();
        S2CPeculiarMemberUpg S2CPeculiarMemberUpg = DeSerializeProtocol<S2CPeculiarMemberUpg>(message);
    }


    public void S2CPowerAreaFireHero(MessageStruct message)
    {
        S2CPeculiarMemberFire S2CPeculiarMemberFire = DeSerializeProtocol<S2CPeculiarMemberFire>(message);
        Game.PowerAreaMgr.RemoveAHero(S2CPeculiarMemberFire);
    }

    /// <summary>
    ///  加速英雄经验（战权矿区）
    /// </summary>
    public void S2CPowerHeroUpSpeedUp(MessageStruct message)
    {
        S2CPeculiarMemberUpg S2CPeculiarMemberUpg = DeSerializeProtocol<S2CPeculiarMemberUpg>(message);
        // The speed-up reply uses the same S2CPeculiarMemberUpg payload as the experience
        // handlers, but goes to SpeedUp instead of ExperienceAHero.
        Game.PowerAreaMgr.SpeedUp(S2CPeculiarMemberUpg);
    }


    public void S2COtherRolePowerArea(MessageStruct message)
    {
        S2CPeculiarShowInfo S2CPeculiarShowInfo = DeSerializeProtocol<S2CPeculiarShowInfo>(message);
        // Another role's power-area data goes to its own method, so it is kept apart from the
        // local player's buildings.
        Game.PowerAreaMgr.GetOtherRolePowerInfo(S2CPeculiarShowInfo);
    }

    /// <summary>
    ///  刷新战权矿区
    /// </summary>
    public void S2CRefreshPowerAreaHero(MessageStruct message)
    {
        S2CPeculiarBuildRefresh S2CPeculiarBuildRefresh = DeSerializeProtocol<S2CPeculiarBuildRefresh>(message);
        Game.PowerAreaMgr.RefreshPowerAreaHero(S2CPeculiarBuildRefresh);
    }

    /// <summary>
    ///  天才排行
    /// </summary>
    public void S2CGetGeniusRanking(MessageStruct message)
    {
        S2CPeculiarGeniusRanking S2CPeculiarGeniusRanking = DeSerializeProtocol<S2CPeculiarGeniusRanking>(message);
        // Genius ranking is handled on Game directly, while fuse and appraise results go to
        // PowerAreaMgr.
        Game.GetGeniusRank(S2CPeculiarGeniusRanking);
    }

    /// <summary>
    ///  天才合成
    /// </summary>
    public void S2CPeculiarMemberFuse(MessageStruct message)
    {
        S2CPeculiarMemberFuse S2CPeculiarMemberFuse = DeSerializeProtocol<S2CPeculiarMemberFuse>(message);
        Game.PowerAreaMgr.GeniusFuse(S2CPeculiarMemberFuse);
    }

    /// <summary>
    //评估天才
    /// </summary>
    public void S2CPeculiarGeniusAuthenticate(MessageStruct message)
    {
        S2CPeculiarGeniusAuthenticate S2CPeculiarGeniusAuthenticateNew = DeSerializeProtocol<S2CPeculiarGeniusAuthenticate>(message);
        Game.PowerAreaMgr.AppraiseResult(S2CPeculiarGeniusAuthenticateNew);
    }
    #endregion



    #region 联盟
    /// <summary>
    ///  联盟积分排名变化
    /// </summary>
    public void S2CAlliancePointZone(MessageStruct message)
    {
        PBAllianceMember PBAllianceMember = DeSerializeProtocol<PBAllianceMember>(message);
        // The member payload goes whole to AlliancesMgr, which applies the point zone change.
        Game.AlliancesMgr.ChangAllianceZone(PBAllianceMember);
    }



    /// <summary>
    ///  查询本盟推荐语言
    /// </summary>
    public void S2CAllianceLanguageSelf(MessageStruct message)
    {
        S2CAllianceUpRecommendLang S2CAllianceUpRecommendLang = DeSerializeProtocol<S2CAllianceUpRecommendLang>(message);
        // The query reply and the change reply use different message types and separate
        // AlliancesMgr methods.
        Game.AlliancesMgr.ChangAllianceLanguageSelf(S2CAllianceUpRecommendLang);
    }

    /// <summary>
    ///  更改联盟推荐语言
    /// </summary>
    public void S2CAllianceLanguage(MessageStruct message)
    {
        S2CAllianceChangeRecLang S2CAllianceChangeRecLang = DeSerializeProtocol<S2CAllianceChangeRecLang>(message);
        Game.AlliancesMgr.ChangAllianceLanguage(S2CAllianceChangeRecLang);
    }
    #endregion

    public void S2CComment(MessageStruct message)
    {
        // The critique state bypasses any manager: both fields are copied straight onto the client
        // role info.
        S2CCriticizeInfo S2CCriticizeInfo = DeSerializeProtocol<S2CCriticizeInfo>(message);

        Singleton<Game>.Instance.ClientRoleInfo.criticize = S2CCriticizeInfo.criticize;
        Singleton<Game>.Instance.ClientRoleInfo.criticizeLaterCD = S2CCriticizeInfo.criticizeLaterCD;

    }



    public void S2CGetActiveDaily(MessageStruct message)
    {
        S2CAnimateInfo S2CAnimateInfo = DeSerializeProtocol<S2CAnimateInfo>(message);
        // The full daily activity state goes to InitActiveDaily; later reward and score messages
        // below update it in pieces.
        Game.ActiveDailyMgr.InitActiveDaily(S2CAnimateInfo);
    }

    public void S2CGetActiveDailyReward(MessageStruct message)
    {
        S2CAnimateReceive S2CAnimateReceive = DeSerializeProtocol<S2CAnimateReceive>(message);
        Game.ActiveDailyMgr.AddActiveDailyBox(S2CAnimateReceive);
    }

    public void S2CGetActiveDailyScore(MessageStruct message)
    {
        PBIntKeyValue PBIntKeyValue = DeSerializeProtocol<PBIntKeyValue>(message);
        // A single key/value pair updates the score list, rather than a full list.
        Game.ActiveDailyMgr.ChangeScoreList(PBIntKeyValue);
    }



    public void S2CRefreshMission(MessageStruct message)
    {
        // MonitorRefreshMission runs for every refresh type before any notice is chosen.
        S2CRefreshMission S2CRefreshMission = DeSerializeProtocol<S2CRefreshMission>(message);
        Game.MonitorRefreshMission(S2CRefreshMission);
        // Type 2 pushes notice 127, type 4 pushes 128 and type 3 pushes 129. Any other type gets
        // no notice.
        if (S2CRefreshMission.type == 2)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(127);
        }
        else if (S2CRefreshMission.type == 4)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(128);
        }
        else if (S2CRefreshMission.type == 3)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(129);
        }
    }

    public void S2CQuestReward(MessageStruct message)
    {
        S2CMissionRewrds S2CMissionRewrds = DeSerializeProtocol<S2CMissionRewrds>(message);
        // Builds the reward text from the reward list and turns every ':' into '*'. When power is
        // non-zero, text 1313 and the power value formatted by GameCoinUtil.ToQianFenHaoString are
        // appended.
        string Str1 = RewardTools.RewardInfoText(S2CMissionRewrds.rewards.reward);
        Str1 = Str1.Replace(":", "*");
        if (S2CMissionRewrds.power != 0)
            Str1 += ExlDataMgr.GetText(1313) + GameCoinUtil.ToQianFenHaoString(S2CMissionRewrds.power);
        // Type 1 only updates held items and pushes no notice from here. Str1 is built for every
        // type but is used only by types 2, 3 and 4.
        if (S2CMissionRewrds.type == 1) //主线任务 提示信息 移动到 监控模块中
        {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(S2CMissionRewrds.rewards.reward);
        }
        else if (S2CMissionRewrds.type == 2)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(31, false, Str1);

            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(S2CMissionRewrds.rewards.reward);
        }
        else if (S2CMissionRewrds.type == 4)
        {
            // Types 4 and 3 clear IsOpenByLevelUp before their notice (33 and 35). Type 2 pushes
            // notice 31 and leaves the flag alone.
            Singleton<Game>.Instance.IsOpenByLevelUp = false;

            Singleton<MessageTotalMgr>.Instance.PushMessage(33, false, Str1);
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(S2CMissionRewrds.rewards.reward);
        }
        else if (S2CMissionRewrds.type == 3)
        {
            Singleton<Game>.Instance.IsOpenByLevelUp = false;
            Singleton<MessageTotalMgr>.Instance.PushMessage(35, false, Str1);
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(S2CMissionRewrds.rewards.reward);
        }

        // Runs for every reward type, including ones matched by no branch above.
        Game.QuestRewardSuccess();
    }

    public void S2CUpdateQuestProgress(MessageStruct message)
    {
        S2CMissionRequire s2c = DeSerializeProtocol<S2CMissionRequire>(message);
        Game.QuestMgr.UpdateQuestProgress(s2c);
    }

    public void S2CMainMissionResp(MessageStruct message)
    {
        // Deserializes first, then closes both the loading overlay and BackPanel whatever the
        // mission state is.
        S2CMissionInfo s2c = DeSerializeProtocol<S2CMissionInfo>(message);
        LittleLoading.Close();
        BackPanel.Close();
        // State 1 pushes notice 28 and state 2 pushes notice 29, each with the mission id. Other
        // states push nothing, and MonitorMissionResp is called even when s2c is null.
        if (s2c != null)
        {
            if (s2c.state == 1)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(28, false, s2c.id);//自动完成一个主线	
            }
            else if (s2c.state == 2)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(29, false, s2c.id);//完成一个主线	
            }
        }
        Game.MonitorMissionResp(s2c);
    }

    public void S2CAllTask(MessageStruct message)
    {
        S2CEpicMissions s2c = DeSerializeProtocol<S2CEpicMissions>(message);
        Game.TaskMgr.AllTask(s2c);
    }

    public void S2CTaskUpdate(MessageStruct message)
    {
        S2CEpicMission s2c = DeSerializeProtocol<S2CEpicMission>(message);
        Game.TaskMgr.UpdateOneTask(s2c);
    }

    public void S2CetReward(MessageStruct message)
    {
        // The flag is cleared before deserializing, so it is reset even when the reward list is
        // null.
        Singleton<Game>.Instance.IsOpenByLevelUp = false;

        PBRewardList PBRewardList = DeSerializeProtocol<PBRewardList>(message);
        // The reward list is passed to GetResAndGoosMgr only when present.
        if (PBRewardList.reward != null)
        {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(PBRewardList.reward);
        }

    }

    public void InitBlackMarketGoods(MessageStruct message)
    {
        S2CBlackMarket PBBlackMarket = DeSerializeProtocol<S2CBlackMarket>(message);
        Game.StoreMgr.InitBlackMarket(PBBlackMarket);
    }

    private void S2CGoldUpdate_NEW(MessageStruct message)
    {
        S2CResourceChange PBResourceChange = DeSerializeProtocol<S2CResourceChange>(message);
        // The previous gold is saved into OldGoldNum before ClientRoleInfo.gold is overwritten.
        // Swapping these lines would store the new value as the old one.
        Game.LocalResMgr.OldGoldNum = Singleton<Game>.Instance.ClientRoleInfo.gold;

        Singleton<Game>.Instance.ClientRoleInfo.gold = PBResourceChange.value;
        Singleton<Game>.Instance.ClientRoleInfo.goldExtra = PBResourceChange.extra;
		
		 // The refresh runs only after both gold and goldExtra hold the new values.
		 Game.S2CRefresGoldUpdate();
    }

    /// <summary>
    /// 自己购买金币的世界喊话
    /// </summary>
    /// <param name="message"></param>
    public void SaleGoldBuy(MessageStruct message)
    {
        S2CSaleGoldBuy PBSaleGoldBuy = DeSerializeProtocol<S2CSaleGoldBuy>(message);
        Game.StoreMgr.SaleGoldBuy(PBSaleGoldBuy);
    }

    public void UpdateBlackMarket(MessageStruct message)
    {
        PBIntKeyValue PBIntKeyValue = DeSerializeProtocol<PBIntKeyValue>(message);
        // A single black-market slot changes through one key/value pair, while
        // InitBlackMarketGoods above replaces the whole set.
        Game.StoreMgr.UpdateBlackMarketItem(PBIntKeyValue);
    }

    public void S2CMainMissionInfo(MessageStruct message)
    {
        S2CMission S2CMission = DeSerializeProtocol<S2CMission>(message);
        Game.MonitorMissionInfo(S2CMission);
    }

    public void S2CDailyMissionResp(MessageStruct message)
    {
        S2CDailyMissionInfo S2CDailyMissionInfo = DeSerializeProtocol<S2CDailyMissionInfo>(message);
        // Loading is closed before the daily mission reply is handed on.
        LittleLoading.Close();
        Game.MonitorDailyMissionResp(S2CDailyMissionInfo);
    }

    public void S2CDailyMissionInfo(MessageStruct message)
    {
        S2CDailyMission S2CDailyMission = DeSerializeProtocol<S2CDailyMission>(message);
        Game.MonitorDailyMission(S2CDailyMission);
        // The FINISH_QUEST guide check runs after the daily mission data has been applied.
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
    }

    //物品更新
    public void S2CItemUpdate(MessageStruct message)
    {

        S2CItemUpdate S2CItemUpdate = DeSerializeProtocol<S2CItemUpdate>(message);
        // The power-area item update runs first, ahead of every other consumer of the same
        // message.
        Game.S2CPowerAreaUpdateItem(S2CItemUpdate);
        // The held count is read before ItemsMgr.ItemUpdate runs, so ConvenientItemBoxMgr receives
        // that earlier count alongside the new num from the message.
        int count = Game.ItemsMgr.ItemOwnCount(S2CItemUpdate.item_id);

        //飞机 材料更新
        Game.AirPlaneMgr.UpdateAirMaterialItem(S2CItemUpdate.type, S2CItemUpdate.item_id, S2CItemUpdate.num, S2CItemUpdate.destroy_time); //材料
        // Material and chip updates both get the type, id, num and destroy_time and run ahead of
        // the bag update.
        Game.AirPlaneMgr.UpdateAirChipItem(S2CItemUpdate.type, S2CItemUpdate.item_id, S2CItemUpdate.num, S2CItemUpdate.destroy_time);   //飞机碎片

        //  背包物品更新
        Game.ItemsMgr.ItemUpdate(S2CItemUpdate);
        // CV碎片更新
        Game.CVMgr.CVPieceListUpdate(S2CItemUpdate);
        //兵种碎片更新 
        Game.BarrackMgr.WeaponDebrisUpdate(S2CItemUpdate);
        //快捷物品栏
        Game.ConvenientItemBoxMgr.InitConvenientItemBoxMgr(S2CItemUpdate.item_id, S2CItemUpdate.num, count);
        //蛋
        Game.S2CUpdateItemEgg(S2CItemUpdate);

        // The loading overlay closes only after every manager has seen the update.
        LittleLoading.Close();

    }


    //使用物品        
    public void S2CItemUseSuccess(MessageStruct message)
    {
        LittleLoading.Close();

        PBIntKeyValue PBIntKeyValue = DeSerializeProtocol<PBIntKeyValue>(message);
        //第一次使用特权卡弹出频繁微软提示
        if (QueueTimeUI.Instance != null )
            QueueTimeUI.Instance.isVipActive = true;

        // Game.S2CItemUseSuccess runs before the item row lookup, so it runs even when the item
        // has no table row.
        Game.S2CItemUseSuccess(PBIntKeyValue.key);
        ExlRow section = ExlDataMgr.Item.GetRowById(PBIntKeyValue.key);

        // An item with no table row ends the handler without notice 39.
        if (section == null)
            return;

        // ItemGroup is parsed with int.Parse on its string form, so a non-numeric value throws
        // here. Group 5 items skip notice 39; all others push it with the item key and value.
        if (int.Parse(section.GetRowField(ExlField_Item.ItemGroup).ToString()) != 5)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(39, false, PBIntKeyValue.key, PBIntKeyValue.value);

        }
    }

    public void S2CItemBuySuccess(MessageStruct message)
    {
        LittleLoading.Close();
        PBIntKeyValue PBIntKeyValue = DeSerializeProtocol<PBIntKeyValue>(message);
        Game.S2CItemBuySuccess(PBIntKeyValue.key);
        //    世界喊话  购买成功     
        Singleton<MessageTotalMgr>.Instance.PushMessage(38, false, PBIntKeyValue.value, 1);
    }

    public void S2CChangeName(MessageStruct message)
    {
        // The rename counter goes up before the reply is deserialized.
        Singleton<Game>.Instance.ClientRoleInfo.change_name_count++;
        PBString PBString = DeSerializeProtocol<PBString>(message);
        // Notice 134 is pushed with the old city_name and the new name, so it must come before the
        // assignment below overwrites city_name.
        Singleton<MessageTotalMgr>.Instance.PushMessage(134, false, Singleton<Game>.Instance.ClientRoleInfo.city_name, PBString.value);

        Singleton<Game>.Instance.ClientRoleInfo.city_name = PBString.value;

        // FriendMgr and the stronghold view are updated with the new name after the local role
        // info holds it.
        Game.FriendMgr.ChangeNameResp(PBString.value);
        Game.S2CStrongholdChangeName(PBString.value); ;

    }
    public void S2CCheckName(MessageStruct message)
    {
        // 成功回来只是关闭LittleLoading  失败报错已封装好
        Game.S2CStrongholdCheckName();

    }
    #region 阵型

    /// <summary>
    /// 阵型升级成功推送
    /// </summary>
    /// <param name="message"></param>
    public void FormationUpdate(MessageStruct message)
    {
        S2CWarShipFormation msg = DeSerializeProtocol<S2CWarShipFormation>(message);
        // The upgraded formation is handed whole to DockMgr.
        Game.DockMgr.FormationUpdate(msg);
    }

    /// <summary>
    /// 解锁阵型
    /// </summary>
    /// <param name="message"></param>
    public void UnlockFormation(MessageStruct message)
    {
        GameDebug.Log("这里是解锁 待用");
    }

    /// <summary>
    /// 阵型状态推送
    /// </summary>
    /// <param name="message"></param>
    public void FormationState(MessageStruct message)
    {
        PBIntKeyValue msg = DeSerializeProtocol<PBIntKeyValue>(message);
        // Formation state arrives as a key/value pair and goes to DockMgr unchanged.
        Game.DockMgr.FormationState(msg);
    }
    #endregion

    /// <summary>
    /// 获取军队驻扎详细信息
    /// </summary>
    /// <param name="message"></param>
    public void GetSupportArmy(MessageStruct message)
    {
        S2CReinforcements msg = DeSerializeProtocol<S2CReinforcements>(message);
        Game.DockMgr.GetSupportArmy(msg);
    }

    /// <summary>
    /// 集结成员简版
    /// </summary>
    /// <param name="message"></param>
    public void GetAllRallyHelpers(MessageStruct message)
    {

        PBArg3List pb = DeSerializeProtocol<PBArg3List>(message);
        // The brief and detailed helper lists share the PBArg3List payload and differ only in
        // which DockMgr method receives them.
        Game.DockMgr.GetAllRallyHelpers(pb);
    }

    /// <summary>
    ///  补充兵成员详版
    /// </summary>
    /// <param name="message"></param>
    public void GetRallyHelpers(MessageStruct message)
    {
        PBArg3List pb = DeSerializeProtocol<PBArg3List>(message);
        Game.DockMgr.GetRallyHelpers(pb);
    }


    /// <summary>
    /// 获取警报阵型id
    /// </summary>
    /// <param name="message"></param>
    public void GetAlertFormationID(MessageStruct message)
    {
        PBInt msg = DeSerializeProtocol<PBInt>(message);
        Game.DockMgr.InitAlertFormation(msg.value);
        // Notice 206 is pushed after the alert formation id has been stored.
        Singleton<MessageTotalMgr>.Instance.PushMessage(206);
    }

    /// <summary>
    ///  初始化警报准备
    /// </summary>
    /// <param name="message"></param>
    public void GetAlertPrepare(MessageStruct message)
    {
        PBIntMap msg = DeSerializeProtocol<PBIntMap>(message);

        Game.DockMgr.InitAlertPrepare(msg);
    }

    /// <summary>
    /// 初始化 全力以赴推送
    /// </summary>
    /// <param name="message"></param>
    public void InitGoAllOut(MessageStruct message)
    {
        PBInt PBInt = DeSerializeProtocol<PBInt>(message);
        Game.DockMgr.InitGoAllOut(PBInt.value);
        // A value of 1 pushes notice 212; any other value pushes 213.
        if (PBInt.value == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(212);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(213);
        }
    }

    /// <summary>
    /// 被保护状态推送
    /// </summary>
    /// <param name="message"></param>
    public void InitSomeOneAttackMe(MessageStruct message)
    {
        PBInt PBInt = DeSerializeProtocol<PBInt>(message);
        // The protection state is passed as the raw int without any notice.
        Game.DockMgr.InitSomeoneAttackMe(PBInt.value);
    }

    /// <summary>
    /// 警报自动开关
    /// </summary>
    /// <param name="message"></param>
    public void InitAutoDefence(MessageStruct message)
    {
        PBInt pb = DeSerializeProtocol<PBInt>(message);
        Game.DockMgr.InitAutoDefence(pb.value);
        // As with go-all-out, 1 pushes notice 214 and any other value pushes 215.
        if (pb.value == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(214);
        }
        else 
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(215);
        }
    }
   
    /// <summary>
    /// 是否第一次开启免战
    /// </summary>
    public void InitIsFristPeaceTime(MessageStruct message)
    {
        // Closes the loading overlay, then passes the first-time peace flag to Game as a raw int.
        LittleLoading.Close();
        PBInt pb = DeSerializeProtocol<PBInt>(message);
        Game.S2CIsFristPeaceTime(pb.value);
    }

    public void S2CBarrackTroopUpdate(MessageStruct message)
    {
        S2CTroopInfo s2c = DeSerializeProtocol<S2CTroopInfo>(message);
        Game.BarrackMgr.BarrackTroopUpdate(s2c);
        // The FINISH_TRAIN guide check runs after the barrack has applied the troop update.
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_TRAIN);
    }

     

    public void S2CTroopAllUpdate(MessageStruct message)
    {
        // The full-update and slot-6 handlers deserialize the same S2CTroop type and differ only
        // in the BarrackMgr method they call.
        net_pb.S2CTroop s2c = DeSerializeProtocol<net_pb.S2CTroop>(message);
        Game.BarrackMgr.UpdateBarrackAll(s2c);
    }

    public void S2CTroop6Update(MessageStruct message)
    {
        net_pb.S2CTroop s2c = DeSerializeProtocol<net_pb.S2CTroop>(message);
        Game.BarrackMgr.UpdateBarrack6(s2c);
    }

    public void S2CDeliverShipUpdae(MessageStruct message)
    {
        S2CTroopInfo s2c = DeSerializeProtocol<S2CTroopInfo>(message);
        // Ship delivery reuses S2CTroopInfo, the same payload type as the barrack troop update.
        Game.BarrackMgr.DeliverShip(s2c);
    }

    public void S2CTroopRealCount(MessageStruct message)
    {
        PBInt pb = DeSerializeProtocol<PBInt>(message);
        // Unlike most PBInt handlers here, the whole PBInt is passed, not its value.
        Game.BarrackMgr.BarrackRealCount(pb);
    }

    public void TroopTrained(MessageStruct message)
    {
        PBIntKeyValue pb = DeSerializeProtocol<PBIntKeyValue>(message);
        // The trained-troop pair goes to the guide manager, not to BarrackMgr.
        Game.FreshmanGuideMgr.TroopTrained(pb);
    }
    #region 队列时间
    
    public void S2CQueueTimeList(MessageStruct message)
    {
    }

    public void S2CReloadQueueTimeInfo(MessageStruct message)
    {
        S2CQueueTimesList s2c = DeSerializeProtocol<S2CQueueTimesList>(message);
        // Each entry of the reload list is applied one at a time in list order. This path skips
        // the ClientControlMgr checks used by S2CQueueTimeUpdate.
        foreach (PBQueueTimeInfo pbQueueTimeInfo in s2c.queueTimeList)
        {
            Game.QueTimeMgr.QueueTimeUpdate(pbQueueTimeInfo);
        }
    }

    public void S2CQueueTimeUpdate(MessageStruct message)
    {
        PBQueueTimeInfo pbQueueTimeInfo = DeSerializeProtocol<PBQueueTimeInfo>(message);
        // If the queue type is client-controlled and IsSelfControlByLv also holds, the server
        // update is dropped entirely and QueTimeMgr never sees it.
        if (Game.ClientControlMgr.IsSelfControlByQueueType(pbQueueTimeInfo.type) && Game.ClientControlMgr.IsSelfControlByLv())
        {
            return;
        }

        //100以下 英雄升级队列 特殊处理
        //控制器自己处理队列，自己管理队列的数据存取..再排序后将队列信息传给ui
        if (Game.ClientControlMgr.IsSelfControlByQueueType(pbQueueTimeInfo.type))
        {
            PBQueueTimeInfo pbInfo = new PBQueueTimeInfo();
            //对英雄升级 特殊处理
            if (pbQueueTimeInfo.args != null && pbQueueTimeInfo.args.values.Count >= 4)
            {
                pbInfo = Game.ClientControlMgr.FindSelfQueueByTypeAndArg(pbQueueTimeInfo.type, int.Parse(pbQueueTimeInfo.args.values[0]));
            }
            else
            {
                pbInfo = Game.ClientControlMgr.FindSelfQueueByTypeAndArg(pbQueueTimeInfo.type, -1);
            }

            if (pbInfo != null)
            {
                Game.ClientControlMgr.DeleteQueue(pbInfo);

            }
        }

        //其余逻辑不变
        Game.QueTimeMgr.QueueTimeUpdate(pbQueueTimeInfo);
    }

    public void S2CQueueTimeDelete(MessageStruct message)
    {
        PBQueueTimeInfo pbQueueTimeInfo = DeSerializeProtocol<PBQueueTimeInfo>(message); ;
        // Same drop rule as S2CQueueTimeUpdate: a client-controlled type with the level check
        // passing ends the handler.
        if (Game.ClientControlMgr.IsSelfControlByQueueType(pbQueueTimeInfo.type) && Game.ClientControlMgr.IsSelfControlByLv())
        {
            return;
        }

        if (Game.ClientControlMgr.IsSelfControlByQueueType(pbQueueTimeInfo.type))
        {
            PBQueueTimeInfo pbInfo = new PBQueueTimeInfo();
            //创建事件 特殊处理
            if (pbQueueTimeInfo.args != null && pbQueueTimeInfo.args.values.Count >= 4)
            {
                pbInfo = Game.ClientControlMgr.FindSelfQueueByTypeAndArg(pbQueueTimeInfo.type, int.Parse(pbQueueTimeInfo.args.values[0]));
            }
            else
            {
                pbInfo = Game.ClientControlMgr.FindSelfQueueByTypeAndArg(pbQueueTimeInfo.type, -1);
            }

            if (pbInfo != null)
            {
                Game.ClientControlMgr.DeleteQueue(pbInfo);
                // Unlike the update path, removing a local entry ends the handler. The guide check
                // and QueTimeMgr.QueueTimeDelete are then skipped.
                return;
            }

        }

        // When guide 45 is active and the deleted queue is a building queue, that guide is ended
        // before QueTimeMgr removes the queue.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 45 && pbQueueTimeInfo.type == (int)QueueTimeType.QUEUE_BUILDING)
        {
            Game.FreshmanGuideMgr.EndGuide(45);
        }
        Game.QueTimeMgr.QueueTimeDelete(pbQueueTimeInfo);
    }
    #endregion

}
