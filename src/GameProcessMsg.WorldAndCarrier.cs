/*
 * Handles server-to-client messages for the world map, fights, miracles, resources, the watch
 * tower, rankings, pirates, world bosses, carriers and planes. Almost every handler turns the
 * message body into one protobuf type with DeSerializeProtocol, then writes fields of
 * Singleton<Game>.Instance.ClientRoleInfo or passes the data to a manager reached through Game.
 * Several handlers depend on step order. S2CFightScript stores Game.S2CFightResult before its
 * disconnect check, and PrintFightScript reads that stored value. The resource handlers save the
 * old amounts before they overwrite them, and S2CGetPlane compares the stored plane info with the
 * new one before it replaces it.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;
using MonitorSDK;

public partial class GameProcessMsg : IGameProcess_bw
{
    #region 世界消息
    /// <summary>
    /// Copies x and y one by one into the role's existing point instead of swapping the object, as
    /// S2CTeleport does. It then notifies the world, moves the guide view back to the player's
    /// position when a guide is open, and updates the pirates.
    /// </summary>
    private void S2CWorldCityPointChang(MessageStruct message)
    {
        PBPoint point = DeSerializeProtocol<PBPoint>(message);
        Singleton<Game>.Instance.ClientRoleInfo.point.x = point.x;
        Singleton<Game>.Instance.ClientRoleInfo.point.y = point.y;
        Game.WorldCityPointChange();
        // The guide manager may not exist; in that case only the re-centering step is skipped.
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.ReGoToMyPosition();
        }
        // The pirate calls come after the point is written, so they run against the new
        // coordinates.
        Game.PirateMgr.TelePort();
        Game.PirateMgr.Sort(false);
    }

    // 世界土地信息
    private void S2CWorldLandReses(MessageStruct message)
    {
        S2CRsses data = DeSerializeProtocol<S2CRsses>(message);

        // The cross-server world range is updated from universeWarUnlokId before the land data
        // reaches Game, so that step runs with the range already changed.
        Game.CrossServerMgr.ChangCrossServerWorldRange(data.universeWarUnlokId);
        Game.S2CWorldLandResData(data);
    }

    // 世界地表部队
    private void S2CWorldMarches(MessageStruct message)
    {
        // Uses the same S2CRsses message type as the land-resource handler, but passes it to the
        // march entry on Game.
        S2CRsses data = DeSerializeProtocol<S2CRsses>(message);

        Game.S2CWorldMarchData(data);
    }

    //国王ID
    private void S2CWorldKingID(MessageStruct message)
    {
        PBLong data = DeSerializeProtocol<PBLong>(message);
        Game.S2CWorldKingID(data.value);
    }

    // 战斗
    private void S2CFightScript(MessageStruct message)
    {
        // Closes the small loading indicator first, so it is closed even when the handler returns
        // early on disconnect.
        LittleLoading.Close();
        S2CFightResult data = DeSerializeProtocol<S2CFightResult>(message);
        // The result is stored before the socket check, so Game.S2CFightResult holds the latest
        // fight even when no battle scene is loaded.
        Game.S2CFightResult = data;

        // When the socket state is EDISCONNECT, the handler stops after storing the result, with
        // no team-follow reset, emotion reset or scene change.
        if (Singleton<Game>.Instance.SocketState == (int)ESocketState_bw.EDISCONNECT)
        {
            return;
        }

        //关闭跟随主世界组队
        Game.PveMgr.PveMoveCong();

        // NextScene is assigned before the "Loading" scene is loaded, so the value is already set
        // when that scene begins.
        Singleton<LoadingMgr>.Instance.NextScene = "BattleScene";
        Game.ExpressionMgr.ReSetEmotion();
        UnityEngine.Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Writes the stored fight result line by line to both the Unity console and GUIDebugger:
    /// result code, attacker exp, losses and rewards, a separator, then the same data for the
    /// defender. It expects Game.S2CFightResult with result and attacker set; only the defender is
    /// checked for null.
    /// </summary>
    private void PrintFightScript()
    {
        string logString = "==============================================================";
        UnityEngine.Debug.Log(logString);
        GUIDebugger.AddDebugString(logString);

        logString = "result : " + Game.S2CFightResult.result.result;
        UnityEngine.Debug.Log(logString);
        GUIDebugger.AddDebugString(logString);
        // The line ends with " lost : ", and each lost entry follows as its own log line.
        logString = "Attack exp : " + Game.S2CFightResult.result.attacker.exp + " lost : ";
        UnityEngine.Debug.Log(logString);
        GUIDebugger.AddDebugString(logString);

        // Each lost entry gives one line; key 3 with value 120 logs " key : 3    value : 120".
        foreach (PBIntKeyValue keyValue in Game.S2CFightResult.result.attacker.lost)
        {
            logString = " key : " + keyValue.key + "    value : " + keyValue.value;
            UnityEngine.Debug.Log(logString);
            GUIDebugger.AddDebugString(logString);
        }

        // Each reward logs its type with arg1 and arg2; this handler gives them no further
        // meaning.
        foreach (PBReward reward in Game.S2CFightResult.result.attacker.rewards.reward)
        {            
            logString = " reward type: " + reward.type + "    arg1 : " + reward.arg1+ "   arg2 : " + reward.arg2;
            
            UnityEngine.Debug.Log(logString);
            GUIDebugger.AddDebugString(logString);
        }
        logString = "----------------------------------------------------------------------";
        UnityEngine.Debug.Log(logString);
        GUIDebugger.AddDebugString(logString);

        // With no defender, only the attacker section and the separator are written.
        if (Game.S2CFightResult.result.defender == null)
            return;

        logString = "Defender exp : " + Game.S2CFightResult.result.defender.exp + " lost : ";
        UnityEngine.Debug.Log(logString);
        GUIDebugger.AddDebugString(logString);

        foreach (PBIntKeyValue keyValue in Game.S2CFightResult.result.defender.lost)
        {
            logString = " key : " + keyValue.key + "    value : " + keyValue.value;
            UnityEngine.Debug.Log(logString);
            GUIDebugger.AddDebugString(logString);
        }

        foreach (PBReward reward in Game.S2CFightResult.result.defender.rewards.reward)
        {
            logString = " reward type: " + reward.type + "    arg1 : " + reward.arg1+ "   arg2 : " + reward.arg2;
            UnityEngine.Debug.Log(logString);
            GUIDebugger.AddDebugString(logString);
        }
    }

    //战报信息
    private void S2CFightScriptID(MessageStruct message)
    {
        PBArg3 data = DeSerializeProtocol<PBArg3>(message);
        
        // Game receives the report data first; the debug line is logged afterward.
        Game.S2CFightScriptIDSuccess(data);
        GameDebug.Log("战斗结束收到Tips消息");
    }

    // 资源点更新
    private void S2CWorldLandUpdate(MessageStruct message)
    {
        PBRss data = DeSerializeProtocol<PBRss>(message);
        // The miracle manager sees the changed land point before the general land-resource update
        // runs.
        Game.MiracleMgr.UpDateMiracle(data);
        Game.S2CLandResChange(data);
    }

    // 传送成功 进行locate
    private void S2CTeleport(MessageStruct message)
    {
        S2CTeleport data = DeSerializeProtocol<S2CTeleport>(message);
        // Only a teleport whose roleId matches the local role changes the client's own point.
        // Other roles' teleports go to Game.S2CTeleport only.
        if (data.rss.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // Replaces the point with the message's object, unlike S2CWorldLandCityPointChang,
            // which copies x and y into the existing one.
            Singleton<Game>.Instance.ClientRoleInfo.point = data.rss.point;
        }
        
        Game.S2CTeleport(data);
    }

    //城战开始结束
    private void S2CCityWarBegin(MessageStruct message)
    {
    }

    private void S2CCityWarEnd(MessageStruct message)
    {
    }

    //移除土地
    private void S2CWorldLandRemove(MessageStruct message)
    {
        PBPoint data = DeSerializeProtocol<PBPoint>(message);
        // When no World instance exists, the removal is skipped and the message has no effect.
        if (World.Instance != null)
        {
            World.Instance.RemoveBuildLandData(data, false);
        }
    }

    //世界城市信息
    private void S2CWorldLandCityInfo(MessageStruct message)
    {
        PBRss pbRss = DeSerializeProtocol<PBRss>(message);
        Game.S2CWorldLandBuildingInfo(pbRss);
    }

    // 玩家行军
    private void S2CPlayerMarchs(MessageStruct message)
    {
        S2CMarches data = DeSerializeProtocol<S2CMarches>(message);
       
        // The march list manager is loaded with the full list before Game is told that the march
        // list was initialised.
        Game.MyMarchListMgr.Init(data.marches);
        Game.S2CPlayerMarchInit();
        
    }

    private void S2CPlayerMarchChange(MessageStruct message)
    {
        // Each of the calls below receives the same data object. The miracle branch may rewrite
        // data.state, so the calls before it see the server's state and the calls after it may see
        // REST.
        PBMarchInfo data = DeSerializeProtocol<PBMarchInfo>(message);
        
        //行军队伍初始化

        Game.MyMarchListMgr.UpdateMyBattleMarchInfo(data);
        Game.DockMgr.JudgeIfClearSupportArmy(data);
        Game.DockMgr.GetOneHome(data);
        
        Game.S2CPlayerMarchChange(data);

        // The miracle handling runs only while a miracle world object exists.
        if (Game.MiracleMgr.MriacleWorld != null)
        {
            //判断如果是移营的士兵则变成休整状态
            if (data.state == (int)PBFormationState.TROOP_MOVING_ON_WONDER)
            {
                // This changes the shared message object, so MiracleMgr and
                // ArmTowerMgr.UpdatePveRally below receive REST.
                data.state = (int)PBFormationState.REST;
            }
            //判断在是否进入奇迹
            if (data.target.x == Game.MiracleMgr.MriacleWorld.point.x && data.target.y == Game.MiracleMgr.MriacleWorld.point.y || data.state == (int)PBFormationState.REST && (int)Game.MiracleMgr.MriacleWorld.allianceId == 0)
            {
                // Marches from the miracle's own alliance become guards, and marches from any
                // other non-zero alliance become actions. With a miracle allianceId of 0 and an
                // originAllianceId of 0, the first branch matches, so the removal branch is
                // reached only when the miracle has an alliance and the march has none.
                if (data.originAllianceId == Game.MiracleMgr.MriacleWorld.allianceId)
                {
                    Game.MiracleMgr.UpdataGuard(data);
                }
                else if(data.originAllianceId != 0)
                {
                    Game.MiracleMgr.UpdataAction(data);
                }
                else
                {
                    Game.MiracleMgr.UpdataRemoveData(data);
                }
            }
        }


        //pev军队变化后推送pve集合信息
        Game.ArmTowerMgr.UpdatePveRally(data);

        //通知箭塔界面自己的部队变化
        if (ArmTowerBtn.Instance != null)
        {
            // The arm tower button is refreshed only when its instance exists.
            ArmTowerBtn.Instance.JudgeIfShowArmTower();
        }
    }

    // 大本等级变化
    private void S2CPowerChange(MessageStruct message)
    {
        S2CTower data = DeSerializeProtocol<S2CTower>(message);

        Game.S2CTowerChange(data);
    }

    //点击我的部队返回
    private void S2CGetRallyOrign(MessageStruct message)
    {
        PBPoint data = DeSerializeProtocol<PBPoint>(message);

        // Nothing happens, and the loading indicator stays open, when the body decodes to null.
        if (data != null)
        {
            LittleLoading.Close();
            // Land coordinates are changed to a world unit, and then to a view unit, before the
            // camera is moved there.
            WorldUnit worldLandUnit = World.TransformLandToUnit(data.x, data.y);
            WorldUnit viewUnit = World.TransformUnitToViewUnit(worldLandUnit.x, worldLandUnit.y);

            World.Instance.GotoPositionByUnit(viewUnit.x, viewUnit.y, false, false, 0.3f);
        }

    }

    //可打次数
    private void S2CMaxRallyCount(MessageStruct message)
    {
        S2CCanRallies data = DeSerializeProtocol<S2CCanRallies>(message);
        // The fields of the message are passed to Game as separate arguments.
        Game.S2CMaxRallyCount(data.point.x, data.point.y, data.rallyId, data.canRallyNum, data.rallyType);
    }

    #endregion

    #region 奇迹
    //驻守奇迹
    private void S2CWonderMarchs(MessageStruct message)
    {
        S2CMarches data = DeSerializeProtocol<S2CMarches>(message);

        Game.S2CWonderMarchs(data);
    }

    //查看联盟集结队伍
    private void S2CGetRallyTroops(MessageStruct message)
    {
        PBMarchInfo data = DeSerializeProtocol<PBMarchInfo>(message);
        Game.S2CGetRallyTroops(data);
    }

    //传送回自己城市
    private void S2CTeleportHome(MessageStruct message)
    {
        PBPoint data = DeSerializeProtocol<PBPoint>(message);
        Game.S2CTeleportHome(data);
    }
    #endregion

    #region 设置玩家数据

    // 头像变化
    private void S2CHeadChange(MessageStruct message)
    {
        PBString data = DeSerializeProtocol<PBString>(message);

        // The avatar is written to the role before Game is notified, so code run by that
        // notification reads the new value.
        Singleton<Game>.Instance.ClientRoleInfo.avatar = data.value;
        Game.S2CHeadChange(data.value);
    }

    #endregion

    #region 奇迹信息
    private void S2CShowWonderInfo(MessageStruct message)
    {
        S2CWonderInfo data = DeSerializeProtocol<S2CWonderInfo>(message);
        Game.S2CShowWonderInfo(data);
    }

    private void S2CMiracleWarMarch(MessageStruct message)
    {
        S2CWonderWarMarch data = DeSerializeProtocol<S2CWonderWarMarch>(message);
        Game.MiracleMgr.UpDateMiracleData(data);
    }

    private void S2CMiracleVideosList(MessageStruct message)
    {
        S2CVideos data = DeSerializeProtocol<S2CVideos>(message);
        // Replaces the whole video list with the one in the message.
        Game.MiracleMgr.AttackVideoList = data.videos;
    }


    private void S2CMiracleOccpyRecord(MessageStruct message)
    {
        S2CWonderOccupyRecords data = DeSerializeProtocol<S2CWonderOccupyRecords>(message);
        // The occupy records are handed over as one list.
        Game.MiracleMgr.OccupyRecordList(data.records);
    }

    private void S2CMiracleWar(MessageStruct message)
    {
        S2CWonderWar data = DeSerializeProtocol<S2CWonderWar>(message);
        Game.MiracleMgr.UpdataTitleInfo(data);
    }

    private void S2CMinMiracleList(MessageStruct message)
    {
        S2CMinWonderInfos data = DeSerializeProtocol<S2CMinWonderInfos>(message);
        // The whole small-miracle list comes in one message; the close handler below carries a
        // single int value.
        Game.MiracleMgr.InitMinMirackList(data);
    }

    private void S2CMinMiracleClose(MessageStruct message)
    {
        PBInt data = DeSerializeProtocol<PBInt>(message);
        Game.MiracleMgr.MinmiracleCloseMark(data.value);
    }

    #endregion

    #region 刷新编队
    private void S2CRefreshMaxRallyCount(MessageStruct message)
    {
        PBInt data = DeSerializeProtocol<PBInt>(message);

        Game.S2CRefreshMaxRallyCount(data.value);
    }
    #endregion

    #region 刷新数据
    /// <summary>
    /// 服务器为服务器生成队列时间
    /// </summary>
    /// <param name="message"></param>
    private void S2CRoleDataUpdate(MessageStruct message)
    {
        PBRoleData data = DeSerializeProtocol<PBRoleData>(message);
        // The role data is applied to the Game singleton first, then to the queue timer manager,
        // and then Game raises its update.
        Singleton<Game>.Instance.RoleDataUpdate(data);
        Game.QueTimeMgr.RoleDataUpdateTo(data);
        Game.S2CRoleDataUpdate();
    }

    #endregion

    #region 生产类操作增益 查询返回

    private void S2CBoostResp(MessageStruct message)
    {
        PBBoostsCount data = DeSerializeProtocol<PBBoostsCount>(message);
        
        // Each case only overwrites the count for an id already in that type's dictionary. For
        // HERO with id 5 and count 2, HeroBoosts[5] becomes 2 if key 5 exists; otherwise nothing
        // is added. Unmatched types are ignored.
        switch (data.type)
        {
            case (int)PBBoostsType.HERO:
                // RoleBoostsMgr is checked for null inside each case before its dictionary is
                // used.
                if (Game.RoleBoostsMgr != null && Game.RoleBoostsMgr.HeroBoosts.ContainsKey(data.id))
                {
                    Game.RoleBoostsMgr.HeroBoosts[data.id] = data.count;
                }
                break;
            case (int)PBBoostsType.BEAUTY:
                if (Game.RoleBoostsMgr != null && Game.RoleBoostsMgr.SexyGirlBoosts.ContainsKey(data.id))
                {
                    Game.RoleBoostsMgr.SexyGirlBoosts[data.id] = data.count;
                }
                break;
            case (int)PBBoostsType.EQUIP:
                if (Game.RoleBoostsMgr != null && Game.RoleBoostsMgr.EquipBoosts.ContainsKey(data.id))
                {
                    Game.RoleBoostsMgr.EquipBoosts[data.id] = data.count;
                }
                break;
            case (int)PBBoostsType.COMMON:
                if (Game.RoleBoostsMgr != null && Game.RoleBoostsMgr.CommonBoosts.ContainsKey(data.id))
                {
                    Game.RoleBoostsMgr.CommonBoosts[data.id] = data.count;
                }
                break;
            case (int)PBBoostsType.ALLIANCE:
                if (Game.RoleBoostsMgr != null && Game.RoleBoostsMgr.AllianceBoosts.ContainsKey(data.id))
                {
                    Game.RoleBoostsMgr.AllianceBoosts[data.id] = data.count;
                }
                break;
        }
        // Game is notified whether or not any count changed.
        Game.S2CRoleBoostsUpdate();
    }
    #endregion

    #region 资源变化
    private void S2CGoldUpdate(MessageStruct message)
    {
        PBLongKeyValue data = DeSerializeProtocol<PBLongKeyValue>(message);
        // 先记录下来
        Game.LocalResMgr.OldGoldNum = Singleton<Game>.Instance.ClientRoleInfo.gold;
        // Overwritten only after the old gold amount has been saved.
        Singleton<Game>.Instance.ClientRoleInfo.gold = data.value;

        string aliasName = string.Empty;

        if (Game.AlliancesMgr != null && Game.AlliancesMgr.AllianceInfo != null)
        {
            aliasName = Game.AlliancesMgr.AllianceInfo.name;
        }
        // Game refreshes the gold display after both the old and new values are in place.
        Game.S2CRefresGoldUpdate(); 
    }

    private void S2CSilverUpdate(MessageStruct message)
    {
        S2CResourceChange data = DeSerializeProtocol<S2CResourceChange>(message);
        // All three resource handlers save the current silver, wood and stone amounts from
        // LocalResMgr before writing anything. Each message changes one resource only.
        Game.LocalResMgr.OldUraniumNum = Game.LocalResMgr.GetLocalSilver();
        Game.LocalResMgr.OldElectricNum = Game.LocalResMgr.GetLocalWood();
        Game.LocalResMgr.OldOilNum = Game.LocalResMgr.GetLocalStone();

        // The silver message writes the role's uraniumExtra and uranium fields.
        Singleton<Game>.Instance.ClientRoleInfo.uraniumExtra = data.extra;
        Singleton<Game>.Instance.ClientRoleInfo.uranium = data.value;

        // The upgrade gift manager gets the message's type and value before the resource event
        // fires for that type.
        Game.UpgradeGiftMgr.UpdateResource(data.type, data.value);
        Game.OnResourceUpdateEvent(data.type);
    }

    private void S2CWoodUpdate(MessageStruct message)
    {
        S2CResourceChange data = DeSerializeProtocol<S2CResourceChange>(message);
        Game.LocalResMgr.OldUraniumNum = Game.LocalResMgr.GetLocalSilver();
        Game.LocalResMgr.OldElectricNum = Game.LocalResMgr.GetLocalWood();
        Game.LocalResMgr.OldOilNum = Game.LocalResMgr.GetLocalStone();

        // The wood message writes the role's electricExtra and electric fields.
        Singleton<Game>.Instance.ClientRoleInfo.electricExtra = data.extra;
        Singleton<Game>.Instance.ClientRoleInfo.electric = data.value;

        Game.UpgradeGiftMgr.UpdateResource(data.type, data.value);

        Game.OnResourceUpdateEvent(data.type);
    }

    private void S2CStoneUpdate(MessageStruct message)
    {
        S2CResourceChange data = DeSerializeProtocol<S2CResourceChange>(message);
        Game.LocalResMgr.OldUraniumNum = Game.LocalResMgr.GetLocalSilver();
        Game.LocalResMgr.OldElectricNum = Game.LocalResMgr.GetLocalWood();
        Game.LocalResMgr.OldOilNum = Game.LocalResMgr.GetLocalStone();

        // The stone message writes the role's oilExtra and oil fields.
        Singleton<Game>.Instance.ClientRoleInfo.oilExtra = data.extra;
        Singleton<Game>.Instance.ClientRoleInfo.oil = data.value;
        Game.UpgradeGiftMgr.UpdateResource(data.type, data.value);
        Game.OnResourceUpdateEvent(data.type);

    }

    private void S2CChipRespUpdate(MessageStruct message)
    {
        PBLongKeyValue data = DeSerializeProtocol<PBLongKeyValue>(message);
        // 先记录下来
        Game.LocalResMgr.OldChipNum = Singleton<Game>.Instance.ClientRoleInfo.chip;
        // The chip amount follows the same pattern as gold: the old value is saved on LocalResMgr,
        // then the new value is written.
        Singleton<Game>.Instance.ClientRoleInfo.chip = data.value;

        Game.S2CRefresChipUpdate();
    }

    private void S2CLoyaltyUpdate(MessageStruct message)
    {
        PBLongKeyValue data = DeSerializeProtocol<PBLongKeyValue>(message);
        // Loyalty is only stored on the role; no manager or event is notified.
        Singleton<Game>.Instance.ClientRoleInfo.loyalty = data.value;
    }

    #endregion

    #region 观察塔
    /// <summary>
    /// 观察塔追踪信息
    /// </summary>
    /// <param name="message"></param>
    private void S2CUpdateWatchTowerInfo(MessageStruct message)
    {
        S2CWatchInfo data = DeSerializeProtocol<S2CWatchInfo>(message);
        // The march list manager's watch tower list is updated before Game's, and the trigger
        // event fires last.
        Game.MyMarchListMgr.UpdateWatchTowerInfoList(data);
        Game.S2CUpdateWatchTowerInfoList(data);

        Game.OnWathTowerInfoTriggerSt();
    }
    /// <summary>
    /// 增加追踪位置结果返回
    /// </summary>
    /// <param name="message"></param>
    private void S2CAddTrackingPosition(MessageStruct message)
    {
        S2CTrackLocal data = DeSerializeProtocol<S2CTrackLocal>(message);
        Game.S2CAddTrackingPositon(data);
    }
    /// <summary>
    /// 重置追踪目标
    /// </summary>
    /// <param name="message"></param>
    private void S2CWatchTowerInfoRemove(MessageStruct message)
    {
        PBInt data = DeSerializeProtocol<PBInt>(message);
        // Removes the entry whose id is the message's int value.
        Game.MyMarchListMgr.OnWatchTowerInfoRemove(data.value);
    }
    #endregion

    #region 冻结角色
    /// <summary>
    /// 冻结角色
    /// </summary>
    /// <param name="message"></param>
    private void S2CKickRole(MessageStruct message)
    {
        // Shows a one-button message box on the UI found through the "MyUI" camera layer; the box
        // is shown only if that GameObject is non-null.
        MessageCase messageCase = new MessageCase();
        GameObject uiPrent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        if (uiPrent != null)
        {
            // When the button is pressed, the entered-game flag is cleared, local data is cleared,
            // the game is reset, and the Login scene is loaded, in that order.
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1), uiPrent, (object a) =>
            {
                Singleton<Game>.Instance._EnterGamed = false;
                //selpath 号释放
                Singleton<Game>.Instance.ClearLocalData_bw();
                Singleton<Game>.Instance.InitGame_bw();
                UnityEngine.Application.LoadLevel("Login");
            }, null, null, true, false);
        }
    }
    #endregion
    #region 排行
    public void S2CRanking(MessageStruct message)
    {
        S2CRankings data = DeSerializeProtocol<S2CRankings>(message);
        // One message carries both the user and the alliance rankings.
        Game.RankingMgr.InitUserRank(data.userRankings);
        Game.RankingMgr.InitAllianceRank(data.allianceRankings);
    }
    public void S2CRankingDetail(MessageStruct message)
    {
        S2CRankingDetail data = DeSerializeProtocol<S2CRankingDetail>(message);
        Game.RankingMgr.InitRankingDetail(data);
    }
    public void S2CUserRanking(MessageStruct message)
    {
        PBIntMap data = DeSerializeProtocol<PBIntMap>(message);
        Game.RankingMgr.InitUserRanking(data.entry);
    }

    private void S2CGamePing(MessageStruct message)
    {
        // The ping message has no body to read; Game handles it directly.
        Game.S2CGamePing();
    }
    #endregion

    #region 我的好友
    public void S2CSearchPlayerInfo(MessageStruct message)
    {
        S2CPlayerInfoList data = DeSerializeProtocol<S2CPlayerInfoList>(message);
        // Clearing empties the old list object itself, and then the field is pointed at the new
        // list of players.
        if (Game.AlliancesMgr.SendInvites.Count > 0)
        {
            Game.AlliancesMgr.SendInvites.Clear();
        }
        Game.AlliancesMgr.SendInvites = data.players;
        // The friend manager and Game receive the search after the invite list is replaced.
        Game.FriendMgr.SearchFriend(data);
        Game.S2CSearchPlayerList();
    }
    #endregion

    #region 联盟搜索
    public void S2CSearchAllianceList(MessageStruct message)
    {
        S2CAllianceList data = DeSerializeProtocol<S2CAllianceList>(message);
        // The alliance list is stored before Game raises its search-result event.
        Game.AlliancesMgr.GetAllianceList(data.allianceList);
        Game.S2CSearchAllianceList();
    }
    #endregion

    #region 野蛮人
    private void PirateAttack(MessageStruct message)
    {
        S2CPirate data = DeSerializeProtocol<S2CPirate>(message);
        // The pirate manager receives the attack data as it is.
        Game.PirateMgr.SomeOneAttackMe(data);
    }

    private void GetARes(MessageStruct message)
    {
        S2CRoleCreateRss data = DeSerializeProtocol<S2CRoleCreateRss>(message);
        Game.S2CGetARes(data);
    }

    //野蛮人信息
    private void AllPirateCD(MessageStruct message)
    {
        S2CPirateCDs data = DeSerializeProtocol<S2CPirateCDs>(message);
        // The full pirate cooldown list sets the state; the next two handlers change one pirate
        // each.
        Game.PirateMgr.AllPirateCD(data);
    }

    private void OnePirateCD(MessageStruct message)
    {
        S2CPirateCD data = DeSerializeProtocol<S2CPirateCD>(message);
        Game.PirateMgr.OnePirateCD(data);
    }

    //野蛮人消失
    public void OnePirateCDEnd(MessageStruct message)
    {
        PBPoint data = DeSerializeProtocol<PBPoint>(message);
        Game.PirateMgr.OnePirateCDEnd(data);
    }


    //追击

    public void WantedPirateAll(MessageStruct message)
    {
        PBIntMap data = DeSerializeProtocol<PBIntMap>(message);
        Game.PirateMgr.InitWantedPirateAll(data);
    }

    public void WantedPirateUpdate(MessageStruct message)
    {
        // The loading indicator is closed before the wanted entry is applied.
        LittleLoading.Close();
        PBIntKeyValue data = DeSerializeProtocol<PBIntKeyValue>(message);
        Game.PirateMgr.InitWantedPirate(data);
    }

    //野蛮人
    public void GetPirates(MessageStruct message)
    {
        S2CRangePirate data = DeSerializeProtocol<S2CRangePirate>(message);
        Game.PirateMgr.GetPirates(data);
    }
    #endregion

    #region 世界Boss
    public void AllWorldBoss(MessageStruct message)
    {
        PBAllWorldBoss data = DeSerializeProtocol<PBAllWorldBoss>(message);
        // The full boss activity list is loaded here; UpdateWorldBoss below changes one activity.
        Game.WorldBossMgr.InitAllWorldBossActivity(data);
    }

    #region 世界Boss活动更新
    public void UpdateWorldBoss(MessageStruct message)
    {
        PBWorldBoss data = DeSerializeProtocol<PBWorldBoss>(message);
        Game.WorldBossMgr.UpdateWorldBossActivity(data);
    }

    #endregion

    //世界boss 击杀信息
    public void WorldBossPoint(MessageStruct message)
    {
        S2CBossPoint data = DeSerializeProtocol<S2CBossPoint>(message);
        Game.S2CWorldBossPoint(data);
    }

    //世界boss 排行
    public void WorldBossRanking(MessageStruct message)
    {
        S2CCommonRanking data = DeSerializeProtocol<S2CCommonRanking>(message);
        Game.S2CWorldBossRanking(data);
    }

    //世界boss 排行
    public void WorldBossHistroy(MessageStruct message)
    {
        PBAllWorldBoss data = DeSerializeProtocol<PBAllWorldBoss>(message);
        Game.S2CWorldBossHistroy(data);
    }

    //世界boss 部队消失时间

    public void AllWorldBossCD(MessageStruct message)
    {
        S2CWorldBossCDs data = DeSerializeProtocol<S2CWorldBossCDs>(message);
        // The full boss cooldown set is loaded; UpdateOneWorldBossCD changes one entry.
        Game.WorldBossMgr.InitAllWorldBossCDS(data);
    }

    public void UpdateOneWorldBossCD(MessageStruct message)
    {
        PBWorldBossCD data = DeSerializeProtocol<PBWorldBossCD>(message);
        Game.WorldBossMgr.UpdateOneWorldBossCD(data);
    }

    //暴击
    public void WorldBossCrit(MessageStruct message)
    {
        PBInt data = DeSerializeProtocol<PBInt>(message);

        // Only the int value of the crit message is passed on.
        Game.S2CWorldBossCrit(data.value);
    }

    public void S2CWorldBossLimit(MessageStruct message)
    {
        S2CWorldBossLimit  data = DeSerializeProtocol<S2CWorldBossLimit>(message);
        Game.WorldBossMgr.WorldBossCD(data);
    }
    #endregion
    #region 航母数据

    private void S2CCVInfo(MessageStruct message)
    {
        S2CRoleAirCraftCarrier data = DeSerializeProtocol<S2CRoleAirCraftCarrier>(message);
        
        // Loads the full carrier list; the add, delete and update handlers below each change one
        // carrier.
        Game.CVMgr.CVInfoListInit(data);
    }

    /// <summary>
    /// 航母动态添加
    /// </summary>
    /// <param name="message"></param>
    private void S2CCVInfoAdd(MessageStruct message)
    {
        S2CAirCraftCarrier data = DeSerializeProtocol<S2CAirCraftCarrier>(message);
        // The carrier is added to the list before Game.GetCV runs.
        Game.CVMgr.CVInfoListAdd(data);
        Game.GetCV(data);
    }

    /// <summary>
    /// 航母动态删除
    /// </summary>
    /// <param name="message"></param>
    private void S2CCVInfoDelete(MessageStruct message)
    {
        S2CAirCraftCarrier data = DeSerializeProtocol<S2CAirCraftCarrier>(message);
        Game.CVMgr.CVInfoListDelete(data);
    }

    /// <summary>
    /// 更新航母列表
    /// </summary>
    /// <param name="message"></param>
    private void S2CCVInfoUpdate(MessageStruct message)
    {
        S2CAirCraftCarrier data = DeSerializeProtocol<S2CAirCraftCarrier>(message);
        // The list entry is updated first, then two Game hooks run with the same data.
        Game.CVMgr.CVInfoListUpdate(data);
        Game.CVInfoUpdate(data);

        Game.S2CCVBuyAndUp(data);
    }

    private void S2CCVPlaneUpdate(MessageStruct message)
    {
        S2CBattlePlaneArrange data = DeSerializeProtocol<S2CBattlePlaneArrange>(message);
        Game.CVMgr.CVPlaneUpdate(data);
    }
    #endregion

    #region 飞机
    /// <summary>
    /// 更新飞机
    /// </summary>
    /// <param name="message"></param>
    private void S2CGetPlane(MessageStruct message)
    {
        PBHavePlaneInfo data = DeSerializeProtocol<PBHavePlaneInfo>(message);

        // opt 1 is reported to MonitorSDK as a plane obtain, and opt 3 as a plane upgrade; other
        // values are not reported.
        if (data.opt == 1) MonitorSDK.MonitorSDKManager.SetPlaneObtain(data.info.plane_id);

        if (data.opt == 3) MonitorSDK.MonitorSDKManager.SetPlaneUP(data.info.plane_id);
        
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0 && data.opt == 0)
        {
            WorldUIMain.Instance.GetAplane();
            AirPlaneAnim.Intance.PlayMakedPlane(Singleton<Game>.Instance.ClientRoleInfo.planeInfo.info.plane_id);
            
            AirPlaneAnim.Intance.PutAirPlane();
        }

        // The new plane info replaces the stored one only after the comparison above.
        Singleton<Game>.Instance.ClientRoleInfo.planeInfo = data;
        Game.S2CGetPlane(data);
    }

    private void S2CAirChangedOnAC(MessageStruct message)
    {
        PBPlaneInfo data = DeSerializeProtocol<PBPlaneInfo>(message);
        // A plane change on a carrier goes to the carrier manager only.
        Game.CVMgr.CAAirChanged(data);
    }
    #endregion
    #region 航母信息更新
    /// <summary>
    /// 航母经验
    /// </summary>
    /// <param name="message"></param>
    public void S2CCVExpUpdate(MessageStruct message)
    {
        PBIntLongKeyValue data = DeSerializeProtocol<PBIntLongKeyValue>(message);
        // Exp, level, skill point, skill, state and reset each arrive in their own message and go
        // to the matching CVMgr method.
        Game.CVMgr.CVExpUpdate(data);
    }
    public void S2CCVLevelUpdate(MessageStruct message)
    {
        PBIntKeyValue data = DeSerializeProtocol<PBIntKeyValue>(message);
        Game.CVMgr.CVLevelUpdate(data);
    }
    public void S2CCVPointUpdate(MessageStruct message)
    {
        PBIntKeyValue data = DeSerializeProtocol<PBIntKeyValue>(message);
        Game.CVMgr.CVSkillPointUpdate(data);
    }
    public void S2CCVSkillUpdate(MessageStruct message)
    {
        PBArg3 data = DeSerializeProtocol<PBArg3>(message);
        Game.CVMgr.CVSkillUpdate(data);
    }
    public void S2CCVStateUpdate(MessageStruct message)
    {
        S2CAirCraftCarrierState data = DeSerializeProtocol<S2CAirCraftCarrierState>(message);
        Game.CVMgr.CVStateUpdate(data);
    }
    public void S2CCVResetSkill(MessageStruct message)
    {
        PBInt data = DeSerializeProtocol<PBInt>(message); 
        Game.CVMgr.CVResetSkill(data.value);
    }
    public void S2CCVReveice(MessageStruct message)
    {
        PBIntKeyValue data = DeSerializeProtocol<PBIntKeyValue>(message);

        // The receive state is updated in CVMgr before Game is given the carrier key.
        Game.CVMgr.CVReceiveUpdate(data);
        Game.S2CCVReveice(data.key);
    }
    /// <summary>
    /// 航母购买计时
    /// </summary>
    /// <param name="message"></param>
    public void S2CCVBuyAndUpTime(MessageStruct message)
    {
        S2CQualityInfo data = DeSerializeProtocol<S2CQualityInfo>(message);

        // The buy and upgrade timing goes to the carrier manager only.
        Game.CVMgr.SetBuyAndUpTime(data);

    }
    #endregion
    #region CV显示信息
        public void CVShowBuyInit(MessageStruct message)
        {

            S2CAirCraftShowBuys data = DeSerializeProtocol<S2CAirCraftShowBuys>(message);
            // The full show-buy list is loaded; CVShowBuyUpdate below changes one entry.
            Game.CVMgr.CVShowBuyInit(data.airCraftShowBuys);
        }

        public void CVShowBuyUpdate(MessageStruct message)
        {
            S2CAirCraftShowBuy data = DeSerializeProtocol<S2CAirCraftShowBuy>(message);
            Game.CVMgr.CVShowBuyUpdate(data);
        }

        #endregion

        #region CV设置信息
        public void CVProfile(MessageStruct message)
        {
            S2CAirCraftCarrierProfile data = DeSerializeProtocol<S2CAirCraftCarrierProfile>(message);
            // The profile goes to CVMgr and then to Game.
            Game.CVMgr.CVProfile(data);
            Game.S2CCVProfile(data);
        }

        /// <summary>
        /// CV 计时器重置
        /// </summary>
        /// <param name="message"></param>
        private void ResetBuyCVTime(MessageStruct message)
        {
            S2cResetBuyTime data = DeSerializeProtocol<S2cResetBuyTime>(message);
             // The reset data goes to CVMgr as it is.
             Game.CVMgr.ResetBuyCVTime(data);
        }


    #endregion

        /// <summary>
        /// 航母分解
        /// </summary>
        /// <param name="message"></param>
        private void AirCraftcarrierDecompose(MessageStruct message)
        {
            S2CAirCraftCarrierDecompose data = DeSerializeProtocol<S2CAirCraftCarrierDecompose>(message);
            // This flag is set whether or not the decompose succeeded.
            Game.CVMgr.isFirstOpenEquip = true;
            // A result of 1 deletes the formation and the carrier, closes all panels and shows the
            // drops; any other result takes the failure path.
            if (data.result == 1)
            {
                Game.DockMgr.DeleteFormation(data.formateionId);
                Game.CVMgr.DeleteCV(data.produceId);
                WorldUIMain.Instance.CloseAllUIPanel();
                List<PBReward> reward = new List<PBReward>();
                // Drops become item rewards only when their id is in the item table. With drops
                // (1001,2) and (9999,1), and only 1001 in the table, one reward with arg1 1001 and
                // arg2 2 is built.
                for (int i = 0; i < data.drop.Count; i++)
                {
                    int ItemID = data.drop[i].dropId;
                    int ItemNum = data.drop[i].dropNum;
                    ExlRow excelitem = ExlDataMgr.Item.GetRowById(ItemID);
                    if (excelitem != null)
                    {
                        PBReward pbReward = new PBReward();
                        pbReward.type = (int)PBRewardType.REWARD_TYPE_ITEM;
                        pbReward.arg1 = ItemID;
                        pbReward.arg2 = ItemNum;
                        reward.Add(pbReward);
                    }
                }
                // The reward display is called only when at least one drop became a reward.
                if (reward.Count > 0)
                {
                    Singleton<GetResAndGoosMgr>.Instance.ItemUpDateForBattle(reward);
                }
            }
            else
            {
                // On failure, a fixed message id is pushed and the result code is logged.
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127113);
                GameDebug.Log(" 分解航母不成功 " + data.result);
            }
            // Both paths close the loading indicator and reset DecomposeTips.CVDecomposeId to 0.
            LittleLoading.Close();
            DecomposeTips.CVDecomposeId = 0;
        }

        /// <summary>
        /// 改造
        /// </summary>
        /// <param name="message"></param>
        private void AirCraftcarrierEvolution(MessageStruct message)
        {
            S2CCVEvolutionTrigger data = DeSerializeProtocol<S2CCVEvolutionTrigger>(message);

            // The evolution info is set up before the trigger id is passed to the item update.
            Game.ACEvolutionMgr.InitACEvolutionInfo(data);

            Game.S2CItemUpdate(data.triggerId);
        }

        /// <summary>
        /// 使用兑换码
        /// </summary>
        /// <param name="message"></param>
        public void S2CUseExchange(MessageStruct message)
        {
            PBRewardList data = DeSerializeProtocol<PBRewardList>(message);
            // Only the reward list from the message is passed to Game.
            Game.S2CUseExchange(data.reward);
        }

        /// <summary>
        /// 标记兑换码是否发送请求,请求成功收到服务器结果
        /// </summary>
        /// <param name="message"></param>
        public void MarkingMessageResult(MessageStruct message)
        {
            // The message body is not read. The same key, built from Channel, Fpid and
            // MarkingMsgCode (channel "a", fpid 7 and code 3 give "MakeCode_a_7_3"), is set to 1
            // in both CacheDataManager and Unity PlayerPrefs.
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("MakeCode_" + Game.Channel + "_" + Game.Fpid + "_" + Game.MarkingMsgCode, 1);
            PlayerPrefs.SetInt("MakeCode_" + Game.Channel + "_" + Game.Fpid + "_" + Game.MarkingMsgCode, 1);
        }

        /// <summary>
        /// 服务器登录界面返回服务器列表
        /// </summary>
        /// <param name="message"></param>
        public void S2CGetServerList(MessageStruct message)
        {
            S2CServerList data = DeSerializeProtocol<S2CServerList>(message);
            // The server list goes to Game as it is.
            Game.S2CGetServerList(data);
        }
}
