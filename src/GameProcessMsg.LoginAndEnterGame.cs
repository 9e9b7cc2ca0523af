/*
 * Handles server-to-client messages for the login, version, session and enter-game steps, plus
 * assorted time, reward, buff, error and building updates. Each handler deserializes the message
 * body into its protobuf type with DeSerializeProtocol, then stores the result on the shared
 * Singleton<Game>.Instance or hands it to a Game manager or callback. Enter-game data arrives in
 * pieces. S2CEnterGame stores the base object in ays_EnterGame, the S2CEnterGame* piece handlers
 * fill its fields, and S2CEnterGameNewGuide copies those fields into live game state and raises
 * OnS2CGameEnter. S2CAfterEnterGame then loads the remaining role data and closes the enter-game
 * loading screen. Several stage handlers stop LoginMain's passport-server or game-server
 * processing before they act.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using net_pb;
using LitJson;

public partial class GameProcessMsg : IGameProcess_bw
{

	/// <summary>
	/// The key is the queue type and the value is its argument. A value of 0 is not passed through;
	/// the lookup uses -1 instead. For example, {key 3, value 0} searches type 3 with argument -1,
	/// while {key 3, value 7} searches type 3 with argument 7. When no queue matches, nothing is
	/// deleted.
	/// </summary>
	public void S2CQueueTimeDeleteFack(MessageStruct message)
	{
		PBIntKeyValue queueType = DeSerializeProtocol<PBIntKeyValue>(message);
		if (queueType.value == 0)
		{
			PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByTypeAndArg(queueType.key, -1);
			if (info != null)
			{
				Game.ClientControlMgr.DeleteQueue(info);
			}
		}
		else
		{
			PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByTypeAndArg(queueType.key, queueType.value);
			if (info != null)
			{
				Game.ClientControlMgr.DeleteQueue(info);
			}
		}
	}



	public void S2CLoginOut(MessageStruct message)
	{
	}

	public void S2CFBAuthFail(MessageStruct message)
	{
		PBInt authFail = DeSerializeProtocol<PBInt>(message);
		Game.S2CFBAuthFail(authFail.value);
	}

	public void S2CAccountBindErrcode(MessageStruct message)
	{
		S2CAccountErrCode errCode = DeSerializeProtocol<S2CAccountErrCode>(message);
		Game.S2CAccountBindErrcode(errCode);
	}

	/// <summary>
	/// Reads the server clock in whole seconds before and after applying the new time, and raises
	/// OnServerTimeUpdateEvt only when that second changes. Integer division truncates, so 1000900
	/// ms gives 1000 and 1001200 ms gives 1001, and the event fires. A correction that stays inside
	/// the same second fires nothing. The raw value is then forwarded and a ping is sent on every
	/// call.
	/// </summary>
	public void S2CGetServerTime(MessageStruct message)
	{
		PBLongKeyValue serverTime = DeSerializeProtocol<PBLongKeyValue>(message);
        long l = Game.GetServerTimeMilliseconds()/1000;

		Singleton<Game>.Instance.CInfo.ServerTime.GetServerTimeHandle(serverTime);
        long l2 = Game.GetServerTimeMilliseconds()/1000;
        if (l2 != l)
        {
            Game.OnServerTimeUpdateEvt();
        }
        Game.S2CGetServerTimes_bw(serverTime.value);

        Game.S2CGamePing();

    }

    /// <summary>
    /// Applies the time the same way as S2CGetServerTime, but has no before/after second check and
    /// sends no ping.
    /// </summary>
    public void S2CActivityGetServerTime(MessageStruct message)
    {
        PBLongKeyValue serverTime = DeSerializeProtocol<PBLongKeyValue>(message);
        Singleton<Game>.Instance.CInfo.ServerTime.GetServerTimeHandle(serverTime);
        Game.S2CActivityGetServerTimes_bw(serverTime.value);
    }

    public void S2COnlineRewardInfo(MessageStruct message)
	{
		S2COnlineRewardInfo onlineRewardInfo = DeSerializeProtocol<S2COnlineRewardInfo>(message);
		Game.RewardMgr.OnlineRewardInfo(onlineRewardInfo);
		// Message 118 is pushed only when the server reports the reward as deliverable. Manager
		// state is updated either way.
		if (onlineRewardInfo.can_deliver)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(118, false);
		}
	}


    public void S2CWishResp(MessageStruct message)
    {
        S2CNewWishInfo wish = DeSerializeProtocol<S2CNewWishInfo>(message);
        Game.S2CWishingResp(wish);
    }
    public void S2CWishRespNew(MessageStruct message)
    {
        S2CNewWishInfoNew wish = DeSerializeProtocol<S2CNewWishInfoNew>(message);
        Game.S2CWishingRespNew(wish);
    }

    public void S2CWishBoxResp(MessageStruct message)
    {
        S2CNewWishInfo response = DeSerializeProtocol<S2CNewWishInfo>(message);
        Game.S2CWishBoxResp(response);
    }

    public void S2CWishBoxInfoItemNew(MessageStruct message)
    {
        S2CItemInfos response = DeSerializeProtocol<S2CItemInfos>(message);
        Game.S2CWishBoxInfoItemNew(response);
    }

    public void S2CWishTurnTableInfo(MessageStruct message)
    {
        S2CTunTables response = DeSerializeProtocol<S2CTunTables>(message);
        Game.LotteryMgr.InitLotteryList(response);
    }

    public void S2CWishBoxInfo(MessageStruct message)
    {
        S2CTurnChests response = DeSerializeProtocol<S2CTurnChests>(message);
        Game.LotteryMgr.InitBoxList(response);
    }


    public void S2CLoginReward(MessageStruct message)
    {
        S2CContinueRewardInfo response = DeSerializeProtocol<S2CContinueRewardInfo>(message);
        Game.LoginRewardMgr.InitRewardTime(response);
    }


    public void S2CGetLoginRewardResp(MessageStruct message)
    {
        PBReward reward = DeSerializeProtocol<PBReward>(message);
        Game.S2CGetLoginRewardResp(reward);
    }

    /// <summary>
    /// The New login-reward info goes to InitRewardTime_New. The matching claim response below
    /// still uses the same Game callback as the older claim handler.
    /// </summary>
    public void S2CLoginRewardNew(MessageStruct message)
    {
        S2CContinueRewardInfo response = DeSerializeProtocol<S2CContinueRewardInfo>(message);
        Game.LoginRewardMgr.InitRewardTime_New(response);
    }


    public void S2CGetLoginRewardRespNew(MessageStruct message)
    {
        PBReward reward = DeSerializeProtocol<PBReward>(message);
        Game.S2CGetLoginRewardResp(reward);
    }

    public void S2COnlineRewardDeliverResp(MessageStruct message)
	{
		PBRewardList rewards = DeSerializeProtocol<PBRewardList>(message);
		Game.RewardMgr.OnlineRewardDeliverResp(rewards);
	}

    public void S2CReloadTarckInfo(MessageStruct message)
    {
        S2CTrack track = DeSerializeProtocol<S2CTrack>(message);
        // Replaces the whole watch-tower list with the one in the message before the reload
        // callback runs.
        Game.MyMarchListMgr.WatchTowerInfoList = track.watch;
        Game.S2COnReloadWatchTower();
    }

    /// <summary>
    /// Stores the base enter-game object that the following piece handlers write into. Pieces that
    /// arrive before this message land on the previously stored object and are lost when this one
    /// replaces it.
    /// </summary>
    public void S2CEnterGame(MessageStruct message)
    {
        S2CEnterGame ays = DeSerializeProtocol<S2CEnterGame>(message);
        Singleton<Game>.Instance.ays_EnterGame = ays;
		GameDebug.Log ("----------------S2CEnterGame");
    }
    public void S2CEnterGameRoleInfo(MessageStruct message)
    {
        PBRoleInfo ays = DeSerializeProtocol<PBRoleInfo>(message);
        // ClientRoleInfo and ays_EnterGame.roleInfo are set to the same deserialized object.
        // LastXmlSeverId takes its serverId.
        Singleton<Game>.Instance.ClientRoleInfo = ays;
        Singleton<Game>.Instance.LastXmlSeverId = Singleton<Game>.Instance.ClientRoleInfo.serverId;
        Singleton<Game>.Instance.ays_EnterGame.roleInfo = Singleton<Game>.Instance.ClientRoleInfo;
		GameDebug.Log ("----------------S2CEnterGameRoleInfo");
    }
    public void S2CEnterGamePowers(MessageStruct message)
    {
        PBDataCounts ays = DeSerializeProtocol<PBDataCounts>(message);
        // Clear before AddRange makes a repeated powers message replace the list rather than
        // append to it.
        Singleton<Game>.Instance.ays_EnterGame.powers.Clear();
        Singleton<Game>.Instance.ays_EnterGame.powers.AddRange(ays.datas);
		GameDebug.Log ("----------------S2CEnterGamePowers");
    }
    public void S2CEnterGameCityInfo(MessageStruct message)
    {
        net_pb.S2CMainCityInfo ays = DeSerializeProtocol<S2CMainCityInfo>(message);
        Singleton<Game>.Instance.ays_EnterGame.city_info = ays;
		GameDebug.Log ("----------------S2CEnterGameCityInfo");
    }

    public void S2CEnterGameQueueTimes(MessageStruct message)
    {
        net_pb.S2CQueueTimesList ays = DeSerializeProtocol<S2CQueueTimesList>(message);
        Singleton<Game>.Instance.ays_EnterGame.timeQueue = ays;
		GameDebug.Log ("----------------S2CEnterGameQueueTimes");
    }

    public void S2CEnterGameTroop(MessageStruct message)
    {
        net_pb.S2CTroop ays = DeSerializeProtocol<S2CTroop>(message);
        Singleton<Game>.Instance.ays_EnterGame.wound = ays;
		GameDebug.Log ("----------------S2CEnterGameTroop");
    }

    public void S2CEnterGameTrack(MessageStruct message)
    {
        net_pb.S2CTrack ays = DeSerializeProtocol<S2CTrack>(message);
        Singleton<Game>.Instance.ays_EnterGame.track = ays;
		GameDebug.Log ("----------------S2CEnterGameTrack");
    }
    public void S2CEnterGameOnlineReward(MessageStruct message)
    {
        S2COnlineRewardInfo ays = DeSerializeProtocol<S2COnlineRewardInfo>(message);
        Singleton<Game>.Instance.ays_EnterGame.onlineReward = ays;
		GameDebug.Log ("----------------S2CEnterGameOnlineReward");
    }
    /// <summary>
    /// Last enter-game piece: it stops game-server processing, finishes SDK and payment setup, and
    /// then promotes everything collected in ays_EnterGame into live state.
    /// </summary>
    public void S2CEnterGameNewGuide(MessageStruct message)
    {
        GameDebug.Log("----------------S2CEnterGameNewGuide");
        if (LoginMain.Instance != null)
            LoginMain.Instance.StopProcessGameServer();

        Singleton<Game>.Instance.AuthType = 1;

        
		// QQ and WeiXin channels request pay info from both the SDK and the server. Every other
		// channel only asks the SDK to check products.
		if(GamePlayerConfig.ClientChannel == (int)ClientChannelType.QQ ||
			GamePlayerConfig.ClientChannel == (int)ClientChannelType.WeiXin)
        {
            if (SpecialWarShips_SDK.Instance != null)
                SpecialWarShips_SDK.Instance.RequestChannelPayInfos();

            GameSendMsg.RequestPayInfos(GamePlayerConfig.ClientChannel);
        }
        else
        {
			if (SpecialWarShips_SDK.Instance != null)
				SpecialWarShips_SDK.Instance.SendCheckProducts();
        }

        GameSendMsg.SendC2SPushToken(Singleton<Game>.Instance.ServerPushToken, Singleton<Game>.Instance.devicecode2);

		// MarkingMessage is parsed as JSON with channel, fpid and label fields, which form the
		// cache key "MakeCode_<channel>_<fpid>_<label>". A cached value of -1 triggers a fallback
		// to PlayerPrefs, which yields 0 when the key is absent, and that value is written back
		// into the cache. The serial is sent with C2S_USE_SERIAL whenever the resolved mark is
		// anything other than 1.
		if (!string.IsNullOrEmpty(Game.MarkingMessage))
        {
            GUIDebugger.AddDebugString("Marking message : " + Game.MarkingMessage);
            JSONObject jsonObj = JSONConvert.DeserializeObject(Game.MarkingMessage);
            if (jsonObj != null)
            {
                GUIDebugger.AddDebugString("Marking message : " + Game.MarkingMessage);
                Game.Channel = jsonObj["channel"].ToString();
                Game.Fpid = jsonObj["fpid"].ToString();
                Game.MarkingMsgCode = jsonObj["label"].ToString();
                GUIDebugger.AddDebugString("Marking message channel : " + Game.Channel + "   fpid : " + Game.Fpid + "  label : " + Game.MarkingMsgCode);
                int mark = Singleton<CacheDataManager>.Instance.GetCacheIntData("MakeCode_" + Game.Channel + "_" + Game.Fpid + "_" + Game.MarkingMsgCode);
                if(mark == -1)
                {
                    mark = PlayerPrefs.GetInt("MakeCode_" + Game.Channel + "_" + Game.Fpid + "_" + Game.MarkingMsgCode);
                    Singleton<CacheDataManager>.Instance.SaveCacheIntData("MakeCode_" + Game.Channel + "_" + Game.Fpid + "_" + Game.MarkingMsgCode, mark);
                }
                if (mark != 1)
                    GameSendMsg.C2S_USE_SERIAL(Game.MarkingMsgCode,0);
            }
        }
      
        // The entered flag is set before the new-guide payload is deserialized. The message body
        // here is the new-guide map, which is stored into ays_EnterGame.
        Singleton<Game>.Instance._EnterGamed = true;
        net_pb.PBIntMap ays = DeSerializeProtocol<PBIntMap>(message);
        Singleton<Game>.Instance.ays_EnterGame.new_guide = ays;


        // Copies the collected pieces into live fields. ClientRoleInfo is reassigned from
        // ays_EnterGame.roleInfo, which S2CEnterGameRoleInfo pointed at the same object unless a
        // later S2CEnterGame replaced ays_EnterGame.
        Singleton<Game>.Instance.ServerName = Singleton<Game>.Instance.ays_EnterGame.server_name;
        Singleton<Game>.Instance.ClientRoleInfo = Singleton<Game>.Instance.ays_EnterGame.roleInfo;
        Singleton<Game>.Instance.IsVipUpdateByLogin = true;
        Singleton<Game>.Instance.CurrentServerId = Singleton<Game>.Instance.ays_EnterGame.server_id;
        Game.ArmTowerMgr.RefreshTowerEnergy(Singleton<Game>.Instance.ClientRoleInfo.pve_tower_cur_energy, Singleton<Game>.Instance.ClientRoleInfo.pve_tower_max_energy, Singleton<Game>.Instance.ClientRoleInfo.pve_tower_last_refresh_time);
        Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
        Game.MyMarchListMgr.WatchTowerInfoList = Singleton<Game>.Instance.ays_EnterGame.track.watch;
        Game.AlliancesMgr.DonateCDFinish(Singleton<Game>.Instance.ClientRoleInfo.alliance_science_traffic_end, Singleton<Game>.Instance.ClientRoleInfo.AllianceDonateLeftTimes);
        // isNeedInitEnterGame is raised only when isLoadingFirst is false. It is not cleared here
        // otherwise.
        if (!Singleton<Game>.Instance.isLoadingFirst)
        {
            Singleton<Game>.Instance.isNeedInitEnterGame = true;
        }
        // The guide is initialised from the map stored just above, and the world server is
        // switched to the role's zone.
        Game.FreshmanGuideMgr.InitGuide(Singleton<Game>.Instance.ays_EnterGame.new_guide);
        Game.CrossServerMgr.ChangerWorldServer(Singleton<Game>.Instance.ClientRoleInfo.zone);
        MonitorSDK.MonitorSDKManager.SetUserLevel(Singleton<Game>.Instance.ClientRoleInfo.level);
        bool iscreateAccount = false;
        if (Singleton<Game>.Instance.HavaRoleId != null)
        {
            iscreateAccount = true;
        }
        string gangname = String.Empty;
        if (Game.AlliancesMgr != null && Game.AlliancesMgr.AllianceInfo != null)
        {
            gangname = Game.AlliancesMgr.AllianceInfo.name;
        }

        // OnS2CGameEnter fires only after city info, watch towers, tower energy and guide data are
        // in place. The state flags after it are set once listeners have run, and _ServerID is
        // reset to 0.
        Game.OnS2CGameEnter();
        Singleton<Game>.Instance.EnterGameServerState = true;
        Singleton<Game>.Instance.OnStartCustomerService = false;
        Global.Instance.CheckedPingTime = false;
        SdkforWin.uploadPhotoUrl = Singleton<Game>.Instance.ays_EnterGame.headIconUploadUrl;
        Singleton<Game>.Instance._ServerID = 0;
        GameDebug.Log("===GameProcessMsg SdkforWin.uploadPhotoUrl==" + SdkforWin.uploadPhotoUrl);

    }

    // 调用账号过期的重新登录
    public void S2CInvalidToken(MessageStruct message)
    {
        // The payload is not read; any invalid-token message goes straight to the relogin call.
        Game.CallReloginInvalidToken();
    }

    /// <summary>
    /// Distributes the post-enter payload to the managers in a fixed sequence.
    /// Game.S2CAfterEnterGame and ChatMgr.Init run only after role data, bags, missions, boosts,
    /// formations and quest progress are loaded.
    /// </summary>
    public void S2CAfterEnterGame(MessageStruct message)
    {
        S2CAfterEnterGame ays = DeSerializeProtocol<S2CAfterEnterGame>(message);
		Singleton<Game>.Instance.RoleDataDictionary (ays.role_datas);		
		Singleton<Game>.Instance.BuildingQueueItem (ays.role_datas);//建筑游戏数据

		Game.RoleBoostsMgr.RoleBoostsDictionary(ays.boosts);//资源加成，属兵增益score_boost加载

		Game.AcademyMgr.InitAcadmyList(ays.research_skills.entry);//科技数据

        Game.BarrackMgr.InitBarrackInfo(ays.troops);
		Game.DayCountMgr.DayCountDictionary(ays.day_counts.day_count);//日常寻宝数

		Game.CVMgr.HeroSkillLists(ays.hero_skills.entry);//指挥官技能
		Game.CVMgr.CVInfoListInit(ays.roleAirCraft);//飞机
        Game.CVMgr.CVPieceListInit(ays.bags);//碎片

		Game.CVMgr.CVReceiveInit(ays.deliver.entry);//导弹
       
		Singleton<Game>.Instance.BackPackStaple (ays.bags);//道具

        Game.FreshmanGuideMgr.InitTrained(ays.troopsTrained);

		Game.QuestMgr.RefreshTime = ays.dailyMission.refreshTime;
		Game.MonitorDailyMission(ays.dailyMission);
		// Each mission entry is passed to MonitorMissionResp on its own, in the order the server
		// sent them.
		foreach (var missionInfo in ays.mission.infos)
		{
			Game.MonitorMissionResp(missionInfo);
		}

		Game.BufferMgr.Init (ays.limitBoosts);//资源增益状态 25%攻击
		Game.DockMgr.AllFormations(ays.roleFormation);//怪物入侵阵形数据
		Game.WarshipAcademyMgr.AllUnlockOne(ays.Allunlock.ids);
		Game.PirateMgr.InitStrongHoldLevel();//海盗通知等级

		Game.QuestMgr.InitQuestProgress(ays.missionRequire);
		Game.S2CAfterEnterGame ();
		Game.ChatMgr.Init();

		// SdkforWin is torn down and initialised again on every call, and only then receives the
		// charge-count buy limits.
		SdkforWin.Destroy ();
		SdkforWin.init ();
		SdkforWin.SetBuyLimit (ays.chargeCount.args);


		Game.DockMgr.InitAlertFormation(ays.defend.value); //是否主动警戒

		Game.DockMgr.InitGoAllOut(ays.allOut.value);//全部出击
		Game.DockMgr.InitSomeoneAttackMe(ays.isAttack.value); //收到基地被攻击
		Game.DockMgr.InitAutoDefence(ays.autoDefend.value);//紧急出击水域防御

		Game.PirateMgr.InitWantedPirateAll (ays.wantedPirateId);//通缉海盗队伍列表
		Game.DefenceMgr.InitLoginTeleport ();//默认传送点列表数据
        // The account creation time and offline tips are set only when the local push manager
        // exists. The airplane is placed only when its animation instance exists.
        if (LocalPushManager.instance != null)
        {
            LocalPushManager.instance.accountCreateTime = ays.createTime;
            LocalPushManager.instance.SetOfflineTipsByRegistrationTime();
        }

        if (AirPlaneAnim.Intance != null)
        {
            AirPlaneAnim.Intance.PutAirPlane();
        }

		// Skipped when IsFirstLogin is 1. The login handlers already report sign-in through
		// ProfileSignIn with the first-login flag.
		if (Singleton<Game>.Instance.IsFirstLogin != 1)
		MonitorSDK.MonitorSDKManager.ProfileLogin(Singleton<Game>.Instance._UserID.ToString (), System.Enum.GetName (typeof(BattleWarShip.SDK.SDKLoginType), Singleton<Game>.Instance.BindType));

        GameDebug.Log("====LogManager PushLoginLog Begin=====");
        LogManager.Instance.PushLoginLog();

        // The last login server address is saved only when an IP is set. A port of 0 counts as
        // unset, so it leaves the stored port unchanged.
        if (!string.IsNullOrEmpty(GameIpConfig.LoginServerIp))
        {
            Singleton<Game>.Instance.LastLoginServerIp = GameIpConfig.LoginServerIp;
        }
        if (GameIpConfig.LoginServerPort != 0)
        {
            Singleton<Game>.Instance.LastLoginServerPort = GameIpConfig.LoginServerPort.ToString();
        }
        GameDebug.Log("====GameProcessMsg S2CAfterEnterGame=====Game.Instance.BindType:" + Singleton<Game>.Instance.BindType + ",,Game.Instance.LastLoginBingType  : " + Singleton<Game>.Instance.LastLoginBingType);
        // The log line reads the old LastLoginBingType before this line overwrites it with the
        // current BindType. The enter-game loading screen is closed last.
        Singleton<Game>.Instance.LastLoginBingType = Singleton<Game>.Instance.BindType;
        EnterGameLoading.Close();

    }

	/// <summary>
	/// BindType is taken from the server's platform value only while it is still negative, so a
	/// value already set on the client is kept.
	/// </summary>
	public void S2CVerSion(MessageStruct message)
	{
		net_pb.S2CCDNVersion ays = DeSerializeProtocol< net_pb.S2CCDNVersion>(message);
        if (Singleton<Game>.Instance.BindType < 0)
        {
            Singleton<Game>.Instance.BindType = ays.platform;
        }

		GameDebug.Log ("----------------S2CVerSion : " + Singleton<Game>.Instance.BindType + "    ays.platform : " + ays.platform);

		// isExamineVersion equal to 1 marks a review server; any other value clears the flag. Both
		// version managers then check the same payload.
		Singleton<Game>.Instance.IsReviewServer = (ays.isExamineVersion == 1) ? true : false;
		Game.CheckVersionMgr.CheckCurrentVerson(ays);
        Game.CheckCanUpdateVersionMgr.CheckCurrentVerson(ays);
        if (GameFps.GetInstance() != null)
            GameFps.GetInstance().logPost("GameProcess. Get Server to client Version : " + ays.canVersion + "#" + ays.mustVersion + "#" + ays.hintCount + "  android url : " + ays.androidDir + "   ios url : " + ays.iosDir);
	}


    /// <summary>
    /// Stops passport-server processing, hands the language versions to CheckVersionMgr, and then
    /// calls GetServerVersion.
    /// </summary>
    public void S2CVerSionLanguage(MessageStruct message)
    {

        //Stop get login server
        if (LoginMain.Instance != null)
            LoginMain.Instance.StopProcessPassportServer();

        net_pb.S2CCDNLanguages ays = DeSerializeProtocol<net_pb.S2CCDNLanguages>(message);
        Game.CheckVersionMgr.CheckCurrentVersonLanguages(ays);
        //Get Server IP Port
        Game.GetServerVersion();

        if (GameFps.GetInstance() != null)
            GameFps.GetInstance().logPost("GameProcess. Get Server to client Version languages: ");
    }


    public void S2CAfterEnterGameSeekRes(MessageStruct message)
    {
        net_pb.S2CSeekResInfos ays = DeSerializeProtocol<net_pb.S2CSeekResInfos>(message);
        Game.PirateMgr.InitSeekResInfo(ays);
    }

    public void S2CBufferUpdate(MessageStruct message)
    {
        net_pb.PBBoostsLimitCount boost = DeSerializeProtocol<net_pb.PBBoostsLimitCount>(message);
        Game.BufferMgr.UpdateBuffer(boost);

        // A popup is pushed only when show_msg is 1. The message id depends on whether end_time is
        // 0, and the boost id is passed as its argument.
        if (boost.show_msg.Equals(1))
            Singleton<MessageTotalMgr>.Instance.PushMessage(boost.end_time == 0 ? 109 : 126, false, boost.id);//0刷新 :获得加成
    }

    public void S2CTypeBufferUpdate(MessageStruct message)
    {
        net_pb.S2CTypeBoostsLimitCount bufferUpdate = DeSerializeProtocol<net_pb.S2CTypeBoostsLimitCount>(message);
        // Each boost in the list goes through the same UpdateBuffer path as a single
        // S2CBufferUpdate, in list order, with no popup.
        foreach (var boost in bufferUpdate.boosts)
        {
            Game.BufferMgr.UpdateBuffer(boost);
        }
    }

    public void S2CTypeBoostUpdate(MessageStruct message)
    {
        S2CBoosts boost = DeSerializeProtocol<S2CBoosts>(message);
        Game.RoleBoostsMgr.UpdateTypeBoost(boost);
    }

    /// <summary>
    /// The small loading overlay is closed first, so every error response dismisses it whatever the
    /// code.
    /// </summary>
    public void S2CErrorCode(MessageStruct message)
	{
		LittleLoading.Close();
        net_pb.S2CErrorCode errorCode = DeSerializeProtocol<net_pb.S2CErrorCode>(message);
        GameDebug.Log("Error Code===" + errorCode.code);
		if(GameFps.GetInstance() != null)
			GameFps.GetInstance().logPost("Error Code==="+errorCode.code + " " + ExlField_Cue.GetMessageById(errorCode.code));
        // Code -10100 ends the current guide only while the guide UI exists and
        // UIGuideMgr.gettype() is true.
        if (errorCode.code == -10100 && UIGuideMgr.Instance != null && UIGuideMgr.gettype())//新手教程点击建设--建筑失败，关闭教学
        {
            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
        }
        // These three codes go to S2CLoginFail and return early, so no popup message is pushed for
        // them.
        if (errorCode.code == -10022 || errorCode.code == -10023 || errorCode.code == -10012)
        {
			//账号错误
			//最新设备已登录账号
			//token 验证失败
            Game.S2CLoginFail(errorCode.code);
            return;
        }
        switch (errorCode.code)
        {
            case -127178:
                try
                {
                    // Subtracts c_msg from config arg 230 and shows the rest as an
                    // hour/minute/second string only when it is positive. For example, arg "600"
                    // with c_msg 150 gives 450 and a message, while c_msg 600 gives 0 and nothing.
                    // The catch covers a config value that int.Parse rejects, and anything else
                    // thrown inside the try.
                    int c = int.Parse(ExlField_GameConfig.GetArg1(230)) - errorCode.c_msg;
                    if (c > 0)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(errorCode.code, false, DateTimeExtend.ToHourMinuteSecondString(c));//复活时间
                    }
                }
                catch
                {
                    GameDebug.Log(" time format is over");
                }
                break;
            default:

                // Every other code is pushed as a message, with the server's argument list as
                // format arguments.
                Singleton<MessageTotalMgr>.Instance.PushMessage(errorCode.code, false, errorCode.arguments.ToArray());
                break;
        }
    }

    public void S2C_CheckGetServerLst(MessageStruct message)
    {
        PBServerList servers = DeSerializeProtocol<PBServerList>(message);
        Game.S2C_CheckVersionLater(servers.servers);
    }

    /// <summary>
    /// Stops passport-server processing and copies the login reply's user id, token, bind state,
    /// roles, account, quick id and first-login flag onto Game. It then reports sign-in, pushes
    /// login log 2 and continues with LoginGameServerLater.
    /// </summary>
    void LoginGameServer_bw(MessageStruct message)
    {
		GameDebug.Log ("====================================================LoginGameServer_bw");
        //Stop PassportServer
        if (LoginMain.Instance != null)
            LoginMain.Instance.StopProcessPassportServer();


        net_pb.S2CLogin enterGame = DeSerializeProtocol<net_pb.S2CLogin>(message);
        Singleton<Game>.Instance._UserID = enterGame.userId;
        Singleton<Game>.Instance._TokenStr = enterGame.token;
        Singleton<Game>.Instance.IsBind = enterGame.is_bind;
        Singleton<Game>.Instance.LastLoginServerId = enterGame.last_login_server_id;
        Singleton<Game>.Instance.HavaRoleSave(enterGame.roles);
        Singleton<Game>.Instance.User_Account = enterGame.user_account;
        Singleton<Game>.Instance.QuickDeviceId = enterGame.quick_id;      
        Singleton<Game>.Instance.IsFirstLogin = enterGame.is_first_login;
        Singleton<Game>.Instance.AccountBindName = enterGame.account_name;
		GameDebug.Log("====================================================LoginGameServer_bw + " + Singleton<Game>.Instance.LastLoginServerId);
		MonitorSDK.MonitorSDKManager.ProfileSignIn(enterGame.userId.ToString(), Enum.GetName(typeof(ELoginMode), Singleton<Game>.Instance.LoginMode), enterGame.is_first_login == 1 );
        //begin to login game
        LogManager.Instance.PushLoginLog(2);
		if(GameFps.GetInstance() != null)
			GameFps.GetInstance().logPost("GameProcess.LoginGameServer_bw PushLoginLog(2)");
		Game.LoginGameServerLater();
    }

    /// <summary>
    /// Sets only user id, token, last server, first-login flag and account name. IsBind, roles,
    /// User_Account and QuickDeviceId keep their earlier values before LoginGameServerLaterNew
    /// continues.
    /// </summary>
    void LoginGameServer_New(MessageStruct message)
    {
		GameDebug.Log ("================LoginGameServer_New=============");
        //Stop PassportServer
        if (LoginMain.Instance != null)
            LoginMain.Instance.StopProcessPassportServer();


        net_pb.S2CLogin enterGame = DeSerializeProtocol<net_pb.S2CLogin>(message);
        Singleton<Game>.Instance._UserID = enterGame.userId;
        Singleton<Game>.Instance._TokenStr = enterGame.token;
        Singleton<Game>.Instance.LastLoginServerId = enterGame.last_login_server_id;
    
        Singleton<Game>.Instance.IsFirstLogin = enterGame.is_first_login;
        Singleton<Game>.Instance.AccountBindName = enterGame.account_name;
        GameDebug.Log("====================================================LoginGameServer_New + " + Singleton<Game>.Instance.LastLoginServerId);
		MonitorSDK.MonitorSDKManager.ProfileSignIn(enterGame.userId.ToString(), Enum.GetName(typeof(ELoginMode), Singleton<Game>.Instance.LoginMode), enterGame.is_first_login == 1 );
        //begin to login game
        LogManager.Instance.PushLoginLog(2);
		if(GameFps.GetInstance() != null)
			GameFps.GetInstance().logPost("GameProcess.LoginGameServer_New PushLoginLog(2)");
		Game.LoginGameServerLaterNew();
    }

    void GetServerIpPort(MessageStruct message)
    {
        GameDebug.Log("---------------------GetServerIpPort.................");
        //Stop PassportServer
        if (LoginMain.Instance != null)
            LoginMain.Instance.StopProcessPassportServer();

        PBStringKeyValue ays = DeSerializeProtocol<PBStringKeyValue>(message);
        // The key holds IPs separated by '|'. With exactly two parts, GetLoginServer 0 picks the
        // first and any other value picks the second, so "x|y" with setting 1 gives "y". Any other
        // part count leaves LoginServerIp as it was.
        string[] ips = ays.key.Split('|');
        if (ips != null && ips.Length == 2)//测试服，海外服
        {
            if (GameDataLoaderConfig.GetLoginServer == 0)
            {
                GameIpConfig.LoginServerIp = ips[0];
            }
            else
            {
                GameIpConfig.LoginServerIp = ips[1];
            }
        }
        // ushort.Parse throws on text that is not numeric or is above 65535. In that case the
        // port, the log line and GetServerIpPortLater are all skipped.
        GameIpConfig.LoginServerPort = ushort.Parse(ays.value);

		if(GameFps.GetInstance() != null)
			GameFps.GetInstance().logPost("GameSendMsg.GetServerIpPort : " + GameIpConfig.LoginServerIp + ":" + GameIpConfig.LoginServerPort);
        Game.GetServerIpPortLater();
    }

    void GetMainCityInfo_bw(MessageStruct message)
    {
        net_pb.S2CMainCityInfo ays = DeSerializeProtocol<S2CMainCityInfo>(message);
        // Replaces the whole main-city object, and only then refreshes the city monitoring.
        Game.CityMgr.MainCityInfo = ays;
        Game.MonitorMainCityData();
    }

    void CreateSessionSuccessProcessMsg_bw(MessageStruct message)
    {
        GameDebug.Log("-------------------------------get session.....");
        //Stop GateServer
        if (LoginMain.Instance != null)
            LoginMain.Instance.StopProcessGameServer();
        PBLong ays = DeSerializeProtocol<PBLong>(message);
        // A non-positive session value leaves CInfo.Session untouched and skips both the
        // server-time request and the success callback.
        if (ays.value <= 0)
        {
            //Fail Create Session
            return;
        }
        Singleton<Game>.Instance.CInfo.Session = ays.value;

        //Game server has session, so get server time
        Singleton<Game>.Instance.GetServerTimes();
        Game.S2CCreatSessionSuccess_bw();
    }

    /// <summary>
    /// Merges a single-building update into the stored main-city list. It finds the entry with the
    /// same id and compares old and new values before overwriting them, so every comparison sees
    /// the previous level, unlock and summary time. When city info is null or no id matches, the
    /// list stays as it was, but the shipyard, summary, guide and radar checks below still run on
    /// the incoming data.
    /// </summary>
    void S2CGetBuildingInfo(MessageStruct message)
    {
        net_pb.S2CBuildingInfo buildInfo = DeSerializeProtocol<S2CBuildingInfo>(message);//intercept net data

        int preSummaryTime = 0;
        List<net_pb.S2CBuildingInfo> infos = new List<S2CBuildingInfo>();
            if (Game.CityMgr.MainCityInfo != null)
            {
                infos = Game.CityMgr.MainCityInfo.building_info;
            }

        foreach (var info in infos)
        {
            if (info.id == buildInfo.id)
            {
                // SDK建筑升级监控
				if (buildInfo.state == (int)EBuildingState.ENORMAL)
				{
					if (buildInfo.level > info.level)
					{
						// 建筑升级
						MonitorSDK.MonitorSDKManager.SetBuildingLevelUpgraded(buildInfo.type, buildInfo.level);
					}
				}

				// A base level-up in normal state opens the reward panel and sets the user level.
				// PushLvLog receives info.level, which still holds the level before this update.
				if (buildInfo.type==(int)BuildingType.CVBase
				    && buildInfo.state==(int)EBuildingState.ENORMAL
				    && buildInfo.level>info.level)
				{
					//base upgrade over to tip reward
                    Game.LevelUpRewardManger.OpenRewardPanel(buildInfo.id, buildInfo.level);

					string gangname=string.Empty;
					if (Game.AlliancesMgr != null && Game.AlliancesMgr.AllianceInfo != null)
					{
						gangname = Game.AlliancesMgr.AllianceInfo.name;
					} 
					MonitorSDK.MonitorSDKManager.SetUserLevel(buildInfo.level);

					LogManager.Instance.PushLvLog(info.level);
				}

                // Radar unlock changes are detected against the stored value before the overwrite
                // below.
                if (buildInfo.type == (int)BuildingType.Radar && info.unlock != buildInfo.unlock)
                {
                    Game.OnRadarUnLockEvt();
                }

                //Pirate notifyLv limit(parse use+)
                if (buildInfo.type == (int)BuildingType.CVBase 
                    && buildInfo.level > info.level
				    && buildInfo.state == (int)EBuildingState.ENORMAL)
                {
                    string punityStr = ExlField_GameConfig.GetArg1(101).ToString();
                    string[] puntitySplits = punityStr.Split('|');
                    Game.PirateMgr.StrongHoldLevelForPirate = buildInfo.level;
                    Game.PirateMgr.Min = ExlField_PirateRnd.GetMinLevel();
                    Game.PirateMgr.Max = ExlField_PirateRnd.GetMaxLevel();
                }

				// For non-base buildings that level up in normal state, fields are copied before
				// the guide check, so the AFTER_GRADE judge sees the new values. They are copied
				// again below in every case.
				if (buildInfo.type != (int)BuildingType.CVBase
				    && buildInfo.state == (int)EBuildingState.ENORMAL
				    && buildInfo.level > info.level)
                {
                    info.is_empty = buildInfo.is_empty;
                    info.level = buildInfo.level;
                    info.state = buildInfo.state;
                    info.type = buildInfo.type;
                    info.unlock = buildInfo.unlock;

                    Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE, 0);
                }
                // Resource buildings and type 0 keep the old summary_time in preSummaryTime before
                // storing the new one. The later monitoring check relies on that saved value.
                if (buildInfo.type == (int)BuildingType.NuclearReactor
                    || buildInfo.type == (int)BuildingType.OilRig
                    || buildInfo.type == (int)BuildingType.PowerPlant
                    || buildInfo.type == 0)
                {
                    preSummaryTime = info.summary_time;
                    info.summary_time = buildInfo.summary_time;
                    Game.S2CResUpdate(info);
                }

                info.is_empty = buildInfo.is_empty;
                info.level = buildInfo.level;
                info.state = buildInfo.state;
                info.type = buildInfo.type;
                info.unlock = buildInfo.unlock;
            }
        }
        // For a shipyard in normal state, level 1 sends a city-defence request. Levels 2 and up
        // look for DockUP rows on the current server at this level and the one below, and stop
        // scanning once both are found.
        if (buildInfo.type == (int)BuildingType.shipyard && 
            buildInfo.state == (int)EBuildingState.ENORMAL)
        {
            if (buildInfo.level == 1)
            {
                GameSendMsg.C2SCityDefence();
            }
            if (buildInfo.level >= 2)
            {
                ExlRow level = null;
                ExlRow levelCurrent = null;
                for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
                {
                    ExlRow row = ExlDataMgr.DockUP.GetRowByIndex(i);
                    if (row != null)
                    {
                        string serverid = row.GetRowField(ExlField_DockUP.ServerID).ToString();
                        int levelid = (int)row.GetRowField(ExlField_DockUP.Level);
                        if ((levelid == buildInfo.level || levelid == buildInfo.level - 1) &&
                            ExlDataMgr.IsCurrentServer(serverid))
                        {
                            if (levelid == buildInfo.level)
                            {
                                levelCurrent = row;
                            }
                            if (levelid == buildInfo.level - 1)
                            {
                                level = row;
                            }
                            if (level != null && levelCurrent != null)
                            {
                                break;
                            }
                        }
                    }

                }
                if (level != null && levelCurrent != null)
                {
                    // A message is pushed only when Num_3 grows by exactly 1 between the two
                    // levels. For example, a level 5 shipyard with Num_3 of 2 at level 4 and 3 at
                    // level 5 pushes message 217 with arguments (5, 3).
                    if (((int)levelCurrent.GetRowField(ExlField_DockUP.Num_3)) - ((int)level.GetRowField(ExlField_DockUP.Num_3)) == 1)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(217, false, buildInfo.level, ((int)levelCurrent.GetRowField(ExlField_DockUP.Num_3)));//可阻击怪物
                    }
                }
            }
        }
        // preSummaryTime stays 0 unless the resource branch ran, so updates to other buildings
        // always refresh monitoring. For a resource building, old 100 and new 200 skips the
        // refresh, while old 100 and new 100 runs it.
        if (buildInfo.summary_time == preSummaryTime || preSummaryTime == 0 || buildInfo.summary_time == 0)
        {
            Game.MonitorMainCityData();
        }

        LittleLoading.Close();
        // The upgrading-state guide check runs for any building whose new state is EUPGRADEING,
        // whether or not it was found in the stored list.
        if (buildInfo.state == (int)EBuildingState.EUPGRADEING)//新手指引 升级
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING, 0);
        }

        // Runs only for a radar update in normal state that is still not unlocked at level 1.
        if (buildInfo.type == (int)BuildingType.Radar && buildInfo.state == (int)EBuildingState.ENORMAL && buildInfo.unlock == (int)EBuildingUnLockType.NotUnLock && buildInfo.level == 1)//雷达 大本升级
        {
            WorldUIMain.Instance.PirateAttackMe();
        }
        // Only the building with id 2 passes its new level to ExlField_Dormation.IfOwnlv.
        if (buildInfo.id == 2)
        {
            //科技更新判断是否有升级科技
            ExlField_Dormation.IfOwnlv(buildInfo.level);
        }

    }
}
