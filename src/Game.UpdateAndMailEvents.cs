/*
 * Resolves logging and post endpoints through HTTP DNS, resets per-session state on logout, drives
 * per-frame manager updates and hosts the game's event hub. For HTTP DNS, ProcessHttpdnslogNext
 * picks one of three endpoints by a substring of the given URL and starts a lookup. The matching
 * callback then rebuilds the live URL from its initial form with the host replaced by the resolved
 * IP. InitBaseData and ClearLocalData_bw bracket a session: the first installs the socket message
 * handler and default account fields, the second drops manager references and clears _IsInitGame.
 * Update ticks whichever managers exist once _EnterGamed is set. The events are each paired with a
 * static raiser that reaches the Game singleton, so any code can fire them without holding a Game
 * reference.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using net_pb;
using System.Linq;



public partial class Game : Singleton<Game>
{
    /// <summary>
    /// 获取HttpDns
    /// </summary>
    /// <param name="url"></param>
    public void ProcessHttpdnslogNext(string url)
    {
        // Without the Global singleton no lookup is possible, so the method returns silently and
        // every URL keeps its current host.
        if (Global.Instance == null)
        {
            return;
        }
        // Global decides whether HTTP DNS is in use at all; when JudgeGetHttpDns is false nothing
        // below runs.
        if (!Global.Instance.JudgeGetHttpDns())
        {
            return;
        }
        // A null or empty url selects no endpoint.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        // Branches are tested in order by substring, so a URL containing "home" takes this branch
        // even if it also contains "ClientLog" or "logserver". Each branch resolves its configured
        // initial URL, not the url argument, which only chooses which of the three endpoints to
        // re-resolve.
        if (url.Contains("home"))
        {
            string yuming = ParseUrlYuMing(SdkforWin.InithomePostURL);
            // An empty host from ParseUrlYuMing leaves nothing to substitute, so the lookup is not
            // started.
            if (string.IsNullOrEmpty(yuming))
            {
                return;
            }
            // When Global's JudgeHttpDnsIsEndIp returns true for this host, the lookup is skipped;
            // the same check guards each of the three branches.
            if (Global.Instance.JudgeHttpDnsIsEndIp(yuming))
            {
                return;
            }
            ProcessHttpdnsClientlogHomeNext();
        }
        else if (url.Contains("ClientLog"))
        {
            // Same pattern as the home branch, applied to the client-log endpoint InitURL_.
            string yuming = ParseUrlYuMing(SdkforWin.InitURL_);
            if (string.IsNullOrEmpty(yuming))
            {
                return;
            }
            if (Global.Instance.JudgeHttpDnsIsEndIp(yuming))
            {
                return;
            }
            ProcessHttpdnsClientlogNext();
        }
        else if (url.Contains("logserver"))
        {
            // Same pattern again, applied to the player-log endpoint InitLogPlayerUrl.
            string yuming = ParseUrlYuMing(SdkforWin.InitLogPlayerUrl);
            if (string.IsNullOrEmpty(yuming))
            {
                return;
            }
            if (Global.Instance.JudgeHttpDnsIsEndIp(yuming))
            {
                return;
            }
            ProcessHttpdnsLogPlayerUrlNext();
        }
    }

    /// <summary>
    /// Starts a lookup for the host of InitURL_. The result is delivered to
    /// ProcessHttpdnsClientlogCallbackOne, and the flag true is passed through to ProcessUrlHttpdns
    /// as-is.
    /// </summary>
    public void ProcessHttpdnsClientlogNext()
    {
        GameDebug.Log("====================ProcessHttpdnsClientlogNext : " + SdkforWin.InitURL_);
        ProcessUrlHttpdns(SdkforWin.InitURL_, ProcessHttpdnsClientlogCallbackOne, true);
    }

    void ProcessHttpdnsClientlogCallbackOne(string result, string ip, ushort port) {
        // An empty ip leaves URL_ at whatever it held before.
        if (string.IsNullOrEmpty(ip))
        {
            return;
        }
        string yuming = ParseUrlYuMing(SdkforWin.InitURL_);
        if (!string.IsNullOrEmpty(yuming))
        {
            // string.Replace substitutes every occurrence of the host text, including any that
            // appear later in the path or query.
            SdkforWin.URL_ = SdkforWin.InitURL_.Replace(yuming, ip);
        }
        GameDebug.Log("====================ProcessHttpdnsClientlogCallbackOne : " + SdkforWin.URL_);
        // InitPostURL runs after the swap, so it sees the updated URL_.
        SdkforWin.InitPostURL();
    }

    /// <summary>
    /// Starts a lookup for the host of InithomePostURL; ProcessHttpdnsClientlogHomeCallbackOne
    /// receives the result.
    /// </summary>
    public void ProcessHttpdnsClientlogHomeNext()
    {
        GameDebug.Log("====================ProcessHttpdnsClientlogHomeNext : " + SdkforWin.InithomePostURL);
        ProcessUrlHttpdns(SdkforWin.InithomePostURL, ProcessHttpdnsClientlogHomeCallbackOne, true);
    }


    /// <summary>
    /// Mirrors the client-log callback but writes homePostURL from InithomePostURL, then calls
    /// InitPostURL so it sees the new value.
    /// </summary>
    void ProcessHttpdnsClientlogHomeCallbackOne(string result, string ip, ushort port)
    {
        if (string.IsNullOrEmpty(ip))
        {
            return;
        }
        string yuming = ParseUrlYuMing(SdkforWin.InithomePostURL);
        if (!string.IsNullOrEmpty(yuming))
        {
            SdkforWin.homePostURL = SdkforWin.InithomePostURL.Replace(yuming, ip);
        }
        GameDebug.Log("====================ProcessHttpdnsClientlogHomeCallbackOne : " + SdkforWin.homePostURL);
        SdkforWin.InitPostURL();
    }

    /// <summary>
    /// Starts a lookup for the host of InitLogPlayerUrl; ProcessHttpdnsLogPlayerUrlCallbackOne
    /// receives the result.
    /// </summary>
    public void ProcessHttpdnsLogPlayerUrlNext()
    {
        GameDebug.Log("====================ProcessHttpdnsLogPlayerUrlNext : " + SdkforWin.InitLogPlayerUrl);
        ProcessUrlHttpdns(SdkforWin.InitLogPlayerUrl, ProcessHttpdnsLogPlayerUrlCallbackOne, true);
    }

    /// <summary>
    /// Writes logPlayerUrl from InitLogPlayerUrl with the host swapped for the IP. Unlike the other
    /// two callbacks it ends after logging, without calling InitPostURL.
    /// </summary>
    void ProcessHttpdnsLogPlayerUrlCallbackOne(string result, string ip, ushort port)
    {
        if (string.IsNullOrEmpty(ip))
        {
            return;
        }
        string yuming = ParseUrlYuMing(SdkforWin.InitLogPlayerUrl);
        if (!string.IsNullOrEmpty(yuming))
        {
            SdkforWin.logPlayerUrl = SdkforWin.InitLogPlayerUrl.Replace(yuming, ip);
        }
        GameDebug.Log("====================ProcessHttpdnsLogPlayerUrlCallbackOne : " + SdkforWin.logPlayerUrl);
    }


    /// <summary>
    /// Delegates the clearing of table data entirely to ExlDataMgr.
    /// </summary>
    public void ClearData()
    {
        Singleton<ExlDataMgr>.Instance.ClearData();
    }

    /// <summary>
    /// Loads base table data first, then installs a new GameProcessMsg as the socket's message
    /// handler. Messages pumped by ProCessMsg are handled by whatever handler was set here.
    /// </summary>
    public void InitBaseData()
    {
        Singleton<ExlDataMgr>.Instance.InitBase();
        _SocketNetWorkMgr.SetGameProcessMsgHandle(new GameProcessMsg());
        #region 繫結信息帐号 
        // FaceBookIsBind and TwitterIsBind start as "0" whenever they are null or empty, so later
        // reads find a value set in this method.
        if (string.IsNullOrEmpty(Singleton<Game>.Instance.FaceBookIsBind))
        {
            Singleton<Game>.Instance.FaceBookIsBind = "0";// 初始化fb
        }
        if (string.IsNullOrEmpty(Singleton<Game>.Instance.TwitterIsBind))
        {
            Singleton<Game>.Instance.TwitterIsBind = "0";// 初始化tw
        }
        // Normalises a null server IP and port to string.Empty; existing non-empty values are
        // kept.
        if (string.IsNullOrEmpty(Singleton<Game>.Instance.LastLoginServerIp))
        {
            Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
        }
        if (string.IsNullOrEmpty(Singleton<Game>.Instance.LastLoginServerPort))
        {
            Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
        }
        // Any LastLoginBingType below 1 is collapsed to -1, so 0 and all negative values read the
        // same afterwards. For example, 0 becomes -1, while 2 is left as it is.
        if (Singleton<Game>.Instance.LastLoginBingType < 1)
        {
            Singleton<Game>.Instance.LastLoginBingType = -1;
        }
        #endregion
    }

    /// <summary>
    /// Tears down per-session state only if the game was initialised. Because _IsInitGame is
    /// cleared at the end, a second call returns after the first log line and changes nothing.
    /// </summary>
    public void ClearLocalData_bw()
    {
        GameDebug.Log("    Game  Begin  ClearLocalData_bw   ");
        if (!_IsInitGame)
            return;
        GameDebug.Log("    Game  End  ClearLocalData_bw   ");
        // Most managers are released just by dropping the reference. Any that Update ticks then
        // stop being updated, since Update skips null managers.
        _DockMgr = null;
        _PayMsg = null;
        _BarrackMgr = null;
        _VIPMgr = null;
        _PirateMgr = null;
        _FreshmanGuideMgr = null;

        //====== ↓ 活动 ↓ ======
        if (null != _ActivityMgr)
        {
            // _ActivityMgr gets Reset before its reference is dropped; together with
            // _LeagueMatchMgr's Release below, these are the only managers given a cleanup call
            // here.
            _ActivityMgr.Reset();
        }
        _ActivityMgr = null;
        _WorldBossMgr = null;
        _ZeroGoldBuyMgr = null;
        //====== ↑ 活动 ↑ ======
        _QueueTimeMgr = null;
        _ItemMgr = null;
        _StoreMgr = null;
        _AllianceMgr = null;
        _AlliancesBossMgr = null;
        _AllianceChargeActivityMgr = null;
        _RoleBoostsMgr = null;
        _CVMgr = null;
        _CrossServerMgr = null;
        _ClientControlMgr = null;
        _AcademyMgr = null;
        _ActiveDailyMgr = null;
        _WarshipAcademyMgr = null;
        _MunitionStoreMgr = null;
        _ChatMgr = null;
        _FriendMgr = null;
        _HospitalMgr = null;
        _MailMgr =null ;
        _DayCountMgr = null;
        _MyMarchListMgr = null;
        _LocalResMgr = null;
        _BookMarkMgr = null;
        _BufferMgr = null;
        _RoleBoostsBufferMgr = null;
        _EquipmentMgr = null;
        _DockArtiMgr = null;
        _LotteryMgr = null;
        _HideOrShowMgr = null;
        _AndroidBackBtnMgr = null;
        _LoginRewardMgr = null;
        _RewardMgr = null;
        _RankingMgr = null;
        _MiracleMgr = null;
        _PopupControlMgr = null;

        _LevelUpRewardMgr = null;
        _ArmTowerMgr = null;
        _ExpressionMgr = null;
        _FunctionMgr = null;
        _DefenceCityMgr = null;
        _AlliancesBossMgr = null;
        _BoxGaChaMgr = null;
        // _PayRewardGiftMgr is replaced with a new instance rather than null, so code reading it
        // after teardown still finds an object.
        _PayRewardGiftMgr = new PayRewardGiftMgr();
        _TwentyFourHourRewardMgr = null;
        _ClientInfo.clear();
        _MiracleLeagueMgr = null;
        _PirateFirstBloodMgr = null;
        if (_LeagueMatchMgr != null)
        {
            // Release is called only when a league-match manager exists, before the field is
            // nulled.
            _LeagueMatchMgr.Release();
        }
        _LeagueMatchMgr = null;
        _ResupplyMgr = null;
        _AllBuffMgr = null;
        _ClientInfo.clear();
        // Role data, role power and HavaRoleId are emptied in place with Clear, so any holder of
        // the same collection objects also sees them empty.
        _roleDataList.Clear();
        _rolePower.Clear();
        HavaRoleId.Clear();
        // Forces a full garbage collection right after the many references above were dropped.
        GC.Collect();
        // The SdkforWin argument lists may be null and are only cleared when present.
        if (SdkforWin.argList != null)
        {
            SdkforWin.argList.Clear();
        }
        if (SdkforWin.arg3List != null)
        {
            SdkforWin.arg3List.Clear();
        }
        _SubmarineMgr = null;
        // Cleared last, so the early-return guard at the top sees this teardown as done.
        _IsInitGame = false;
    }

    #region 方法
    /// <summary>
    /// Pumps queued socket messages into the handler installed by InitBaseData, and does nothing
    /// while no socket manager exists.
    /// </summary>
    public void ProCessMsg()
    {
        if (_SocketNetWorkMgr != null)
        {
            _SocketNetWorkMgr.ProcessMsg();
        }
    }

    #endregion

    #region EventUpdate
    /// <summary>
    /// Per-tick driver that does nothing until _EnterGamed is set. Each manager is ticked only if
    /// its field is non-null. interval is forwarded to the managers whose Update takes elapsed
    /// time; the others are called without it. Managers run in the fixed order written here on
    /// every tick.
    /// </summary>
    public void Update(float interval)
    {
        if (!_EnterGamed)
            return;
        if (_CVMgr != null)
        {
            _CVMgr.Update();
        }
        if (_MyMarchListMgr != null)
        {
            _MyMarchListMgr.Update(interval);
        }
        if (_RewardMgr != null)
        {
            _RewardMgr.Update(interval);
        }

        if (_BufferMgr != null)
        {
            _BufferMgr.Update();
        }
        // The quest manager and the power-area manager are ticked here too, although
        // ClearLocalData_bw does not touch their fields.
        if (_questMgr != null)
            _questMgr.Update();
        /////功勋力量区域
        if (_PowerAreaMgr != null)
        {
            _PowerAreaMgr.Update(interval);
        }
        /////活动系统        
        if (_ActivityMgr != null)
            _ActivityMgr.Update(interval);
        if(_VIPMgr != null)
        {
            _VIPMgr.Update(interval);
        }
        if (null != _QueueTimeMgr)
        {
            _QueueTimeMgr.Update();
        }
        if (null != _PirateMgr)
        {
            _PirateMgr.Update(interval);
        }
        if (null != _HospitalMgr)
        {
            _HospitalMgr.Update(interval);
        }
        if (null != _ActiveDailyMgr)
        {
            _ActiveDailyMgr.Update(interval);
        }
        if (_ChatMgr != null)
        {
            _ChatMgr.Update();
        }
        if (_ArmTowerMgr != null)
            _ArmTowerMgr.Update(interval);

        if (_StoreMgr != null)
        {
            _StoreMgr.Update(interval);
        }
        if (_CrossServerMgr != null)
        {
            _CrossServerMgr.Update(interval);
        }
        if (_PayMsg != null)
        {
            _PayMsg.Update();
        }
        if (_DefenceCityMgr != null)
        {
            _DefenceCityMgr.Update();
        }
        if (_LoginRewardMgr != null)
        {
            _LoginRewardMgr.Update(interval);
        }

        if (_TwentyFourHourRewardMgr != null)
        {
            _TwentyFourHourRewardMgr.Update(interval);
        }
        if (_ZeroGoldBuyMgr != null)
        {
            _ZeroGoldBuyMgr.Update(interval);
        }
        if (null != _AllBuffMgr)
        {
            _AllBuffMgr.Update(interval);
        }
        if (null != _WorldBossMgr)
        {
            _WorldBossMgr.Update(interval);
        }
    }
    #endregion

    #region 执行消息事件
    /// <summary>
    /// Each event below comes with a static raiser. The raiser reads the event from the Game
    /// singleton and invokes it only when it has subscribers, so firing with no listeners is a
    /// no-op. Handlers run synchronously on the caller's thread, in subscription order.
    /// </summary>
    public delegate void OnWindowsOpen(bool isOpen);
    public event OnWindowsOpen OnWindowsOpenEvent;
    /// <summary>
    /// Forwards isOpen unchanged to every subscriber.
    /// </summary>
    public static void OnWindowsOpened(bool isOpen) { if (Singleton<Game>.Instance.OnWindowsOpenEvent != null) { Singleton<Game>.Instance.OnWindowsOpenEvent(isOpen); } }


    /// <summary>
    /// ServerTimeUpdateEvt and FinishTimeUpdateEvt share the OnServerTimeUpdate delegate type but
    /// are separate events, each with its own raiser; raising one never raises the other.
    /// </summary>
    public delegate void OnServerTimeUpdate();
    public event OnServerTimeUpdate ServerTimeUpdateEvt;
    public static void OnServerTimeUpdateEvt()
    { if (Singleton<Game>.Instance.ServerTimeUpdateEvt != null) { Singleton<Game>.Instance.ServerTimeUpdateEvt(); } }
    public event OnServerTimeUpdate FinishTimeUpdateEvt;
    public static void OnFinishTimeUpdateEvt()
    { if (Singleton<Game>.Instance.FinishTimeUpdateEvt != null) { Singleton<Game>.Instance.FinishTimeUpdateEvt(); } }


    public delegate void OnEquipmentSwitch();
    public event OnEquipmentSwitch EquipmentSwitch;
    /// <summary>
    /// From here on the raisers go through Singleton&lt;Game&gt;.instance rather than the Instance
    /// used above.
    /// </summary>
    public static void EquipmentSwitchSuccess() { if (Singleton<Game>.instance.EquipmentSwitch != null) { Singleton<Game>.instance.EquipmentSwitch(); } }


    /// <summary>
    /// State, grilleId and equipId are passed through exactly as given; no range is checked here.
    /// </summary>
    public delegate void OnEquipmentChange(int State, int grilleId, int equipId);
    public event OnEquipmentChange EquipmentChange;
    public static void EquipmentChangeSuccess(int State, int grilleId, int equipId) { if (Singleton<Game>.instance.EquipmentChange != null) { Singleton<Game>.instance.EquipmentChange(State, grilleId, equipId); } }
    
    //添加
    public delegate void OnEquipmentAdd(PBItem Equip);
    /// <summary>
    /// EquipmentAdd and AirItemAdd take the same PBItem shape but are distinct events, so a
    /// subscriber to one is not told of the other.
    /// </summary>
    public event OnEquipmentAdd EquipmentAdd;
    public static void EquipmentAddSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.EquipmentAdd != null)
        { Singleton<Game>.instance.EquipmentAdd(Equip); }
    }
    //航空添加
    public delegate void OnAirItemAdd(PBItem Equip);
    public event OnAirItemAdd AirItemAdd;
    public static void AirItemAddSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.AirItemAdd != null)
        { Singleton<Game>.instance.AirItemAdd(Equip); }
    }
    public delegate void OnRefreshTwentyFour();
    public event OnRefreshTwentyFour RefreshTwentyFourEve;
    /// <summary>
    /// Raiser name and event name differ: RefreshTwentyFourGift fires RefreshTwentyFourEve.
    /// </summary>
    public static void RefreshTwentyFourGift()
    { if (Singleton<Game>.instance.RefreshTwentyFourEve != null) { Singleton<Game>.instance.RefreshTwentyFourEve(); } }



    public delegate void OnUpdateActivity();
    public event OnUpdateActivity UpdateActivity;
    /// <summary>
    /// UpdateActivityOK fires UpdateActivity with no payload, so subscribers must read any new
    /// state themselves.
    /// </summary>
    public static void UpdateActivityOK()
    { if (Singleton<Game>.instance.UpdateActivity != null) { Singleton<Game>.instance.UpdateActivity(); } }

    public delegate void OnPowerUpdate();
    public event OnPowerUpdate PowerUpdateEvent;
    public static void PowerUpdate()
    { if (Singleton<Game>.instance.PowerUpdateEvent != null) { Singleton<Game>.instance.PowerUpdateEvent(); } }

    public delegate void OnUpdateQueuetime();
    public event OnUpdateQueuetime UpdateQueuetime;
    public static void UpDateTimeQueue()
    { if (Singleton<Game>.instance.UpdateQueuetime != null) { Singleton<Game>.instance.UpdateQueuetime(); } }

    //修改
    public delegate void OnEquipmentUpdate(PBItem Equip);
    /// <summary>
    /// Equipment update and delete follow the add pattern. Delete carries only the item id, not the
    /// item.
    /// </summary>
    public event OnEquipmentUpdate EquipmentUpdate;
    public static void EquipmentUpdateSuccess(PBItem Equip)
    { if (Singleton<Game>.instance.EquipmentUpdate != null) { Singleton<Game>.instance.EquipmentUpdate(Equip); } }
    //删除
    public delegate void OnEquipmentDelete(int EquipId);
    public event OnEquipmentDelete EquipmentDelete;
    public static void EquipmentDeleteSuccess(int EquipId)
    { if (Singleton<Game>.instance.EquipmentDelete != null) { Singleton<Game>.instance.EquipmentDelete(EquipId); } }
    //航空删除
    public delegate void OnAirItemDelete(int AriId);
    /// <summary>
    /// AirItemDelete and AirDeleteSuccessEve both carry an id but are independent events; firing
    /// AirItemDeleteSuccess does not reach AirDeleteSuccessEve.
    /// </summary>
    public event OnAirItemDelete AirItemDelete;
    public static void AirItemDeleteSuccess(int AriId)
    { if (Singleton<Game>.instance.AirItemDelete != null) { Singleton<Game>.instance.AirItemDelete(AriId); } }
    //航空删除
    public delegate void OnAirDeleteSuccess(int AriId);
    public event OnAirDeleteSuccess AirDeleteSuccessEve;
    public static void AirDeleteSuccess(int AriId)
    { if (Singleton<Game>.instance.AirDeleteSuccessEve != null) { Singleton<Game>.instance.AirDeleteSuccessEve(AriId); } }



    /////战斗脚本
    public delegate void OnS2CFightScriptID(PBArg3 info);
    /// <summary>
    /// The PBArg3 payload object is handed to subscribers as-is, so every handler receives the same
    /// instance.
    /// </summary>
    public event OnS2CFightScriptID S2CFightScriptID;
    public static void S2CFightScriptIDSuccess(PBArg3 info)
    { if (Singleton<Game>.instance.S2CFightScriptID != null) { Singleton<Game>.instance.S2CFightScriptID(info); } }

    /// <summary>
    /// 资源变化事件
    /// </summary>
    /// <param name="type"> 资源类型</param>
    public delegate void ResourceUpdate(int type);
    /// <summary>
    /// Carries only the resource type, not the new amount.
    /// </summary>
    public event ResourceUpdate OnResourceUpdate;
    public static void OnResourceUpdateEvent(int type) { if (Singleton<Game>.instance.OnResourceUpdate != null) { Singleton<Game>.instance.OnResourceUpdate(type); } }
 

    public delegate void OnAllianceGiftOpen();
    public event OnAllianceGiftOpen AllianceGiftOpen;
    public static void S2CAllianceGiftOpen()
    {
        if (Singleton<Game>.instance.AllianceGiftOpen != null)
        { Singleton<Game>.instance.AllianceGiftOpen(); }
    }

    public delegate void OnAllianceChargeActivity(S2CPromotePayAllianceCharge info);
    public event OnAllianceChargeActivity AllianceChargeActivityEve;
    public static void AllianceChargeActivity(S2CPromotePayAllianceCharge info)
    { if (Singleton<Game>.instance.AllianceChargeActivityEve != null) { Singleton<Game>.instance.AllianceChargeActivityEve(info); } }

    public delegate void OnAfterEnterGame();
    public event OnAfterEnterGame AfterEnterGame;
    public static void S2CAfterEnterGame()
    {
        if (Singleton<Game>.instance.AfterEnterGame != null)
        { Singleton<Game>.instance.AfterEnterGame(); }
    }

    public delegate void OnGamePing();
    public event OnGamePing GamePing;
    public static void S2CGamePing()
    {
        if (Singleton<Game>.instance.GamePing != null)
        { Singleton<Game>.instance.GamePing(); }
    }

    /// <summary>
    /// failtype is forwarded without interpretation.
    /// </summary>
    public delegate void OnS2CFBAuthFail(int failtype);
    public event OnS2CFBAuthFail S2CFBAuthFailEvent;
    public static void S2CFBAuthFail(int failtype)
    {
        if (Singleton<Game>.instance.S2CFBAuthFailEvent != null)
        { Singleton<Game>.instance.S2CFBAuthFailEvent(failtype); }
    }
    public delegate void OnS2CAccountBindErr(S2CAccountErrCode ays);
    public event OnS2CAccountBindErr S2CAccountBindErrEvent;
    /// <summary>
    /// The server's error-code message is handed to subscribers unchanged.
    /// </summary>
    public static void S2CAccountBindErrcode(S2CAccountErrCode ays)
    {
        if (Singleton<Game>.instance.S2CAccountBindErrEvent != null)
        { Singleton<Game>.instance.S2CAccountBindErrEvent(ays); }
    }
    /// <summary>
    /// The volume events carry no value, so subscribers read the current setting themselves.
    /// </summary>
    public delegate void OnKeySoundVolume();//音效设置
    public event OnKeySoundVolume KeySoundVolume;
    public static void S2CKeySoundVolume()
    {
        if (Singleton<Game>.instance.KeySoundVolume != null)
        { Singleton<Game>.instance.KeySoundVolume(); }
    }
    public delegate void OnBgVolume();//背景声音
    public event OnBgVolume BgVolume;
    public static void S2CBgVolume()
    {
        if (Singleton<Game>.instance.BgVolume != null)
        { Singleton<Game>.instance.BgVolume(); }
    }
    #region 军事学院 分数看板
    /// <summary>
    /// Three separate score-board events: one for the indexed ranking, one for the score and one
    /// for the full ranking, each with its own payload type.
    /// </summary>
    public delegate void OnS2CScoreActivityRank(S2CIndexCommonRanking info);
    public event OnS2CScoreActivityRank S2CScoreActivityRankEve;
    public static void S2CScoreActivityRank(S2CIndexCommonRanking info)
    { if (Singleton<Game>.instance.S2CScoreActivityRankEve != null) { Singleton<Game>.instance.S2CScoreActivityRankEve(info); } }
    public delegate void OnS2CScoreActivityScore(S2CScoreActivityScore info);
    public event OnS2CScoreActivityScore S2CScoreActivityScoreEve;
    public static void S2CScoreActivityScore(S2CScoreActivityScore info)
    { if (Singleton<Game>.instance.S2CScoreActivityScoreEve != null) { Singleton<Game>.instance.S2CScoreActivityScoreEve(info); } }
    public delegate void OnS2CScoreActivityAllRank(S2CCommonRanking info);
    public event OnS2CScoreActivityAllRank S2CScoreActivityAllRankEve;
    public static void S2CScoreActivityAllRank(S2CCommonRanking info)
    { if (Singleton<Game>.instance.S2CScoreActivityAllRankEve != null) { Singleton<Game>.instance.S2CScoreActivityAllRankEve(info); } }
    #endregion

    /// <summary>
    /// C2C raisers take no payload; like the others, they call subscribers directly.
    /// </summary>
    public delegate void OnC2CRefreshActivity();
    public event OnC2CRefreshActivity C2CRefreshActivityEve;
    public static void C2CRefreshActivity()
    { if (Singleton<Game>.instance.C2CRefreshActivityEve != null) { Singleton<Game>.instance.C2CRefreshActivityEve(); } }
    public delegate void OnMoveInWorld();
    public event OnMoveInWorld MoveInWorld;
    public static void C2CMoveInWorld()
    { if (Singleton<Game>.instance.MoveInWorld != null) { Singleton<Game>.instance.MoveInWorld(); } }

    /// <summary>
    /// BuffUpdate and BufferInit are separate events, so subscribing to updates alone misses the
    /// initial fill.
    /// </summary>
    public delegate void OnBuffUpdate();
    public event OnBuffUpdate BuffUpdate;
    public static void S2CBuffUpdate()
    { if (Singleton<Game>.instance.BuffUpdate != null) { Singleton<Game>.instance.BuffUpdate(); } }

    public delegate void OnBuffInit();
    public event OnBuffInit BufferInit;
    public static void S2CBufferInit()
    { if (Singleton<Game>.instance.BufferInit != null) { Singleton<Game>.instance.BufferInit(); } }

    /// <summary>
    /// RoleBoostsUpdateTo and RoleDataUpdateTo carry no data; handlers re-read role state.
    /// </summary>
    public delegate void OnRoleBoostsUpdateTo();
    public event OnRoleBoostsUpdateTo RoleBoostsUpdateTo;
    public static void S2CRoleBoostsUpdate()
    { if (Singleton<Game>.instance.RoleBoostsUpdateTo != null) { Singleton<Game>.instance.RoleBoostsUpdateTo(); } }
    public delegate void OnRoleDataUpdate();
    public event OnRoleDataUpdate RoleDataUpdateTo;
    public static void S2CRoleDataUpdate()
    { if (Singleton<Game>.instance.RoleDataUpdateTo != null) { Singleton<Game>.instance.RoleDataUpdateTo(); } }

    public delegate void OnLevelUpRewardSuccess();
    public event OnLevelUpRewardSuccess LevelUpRewardSuccess;
    public static void S2CLevelUpRewardSuccess()
    { if (Singleton<Game>.instance.LevelUpRewardSuccess != null) { Singleton<Game>.instance.LevelUpRewardSuccess(); } }

    /// <summary>
    /// 世界界面切换事件
    /// </summary>
    /// <param name="StackCount"></param>
    public delegate void OnWorldMianRadioBtnState(int StackCount);
    public event OnWorldMianRadioBtnState WorldMianRadioBtnState;
    /// <summary>
    /// StackCount is forwarded unchanged to subscribers.
    /// </summary>
    public static void LocalWorldMianRadioBtnState(int StackCount)
    { if (Singleton<Game>.instance.WorldMianRadioBtnState != null) { Singleton<Game>.instance.WorldMianRadioBtnState(StackCount); } }

    public delegate void OnMarketHelpTime(Int32 time);
    public event OnMarketHelpTime MarketHelpTime;
    /// <summary>
    /// time is passed as a 32-bit value exactly as received.
    /// </summary>
    public static void S2CMarketHelpTime(Int32 time)
    {
        if (Singleton<Game>.instance.MarketHelpTime != null)
        { Singleton<Game>.instance.MarketHelpTime(time); }
    }

    public delegate void OnErrorBox(String messageStr);
    public event OnErrorBox ErrorBox;
    /// <summary>
    /// The message string, null included, goes to subscribers unchanged; this raiser does not
    /// format or check it.
    /// </summary>
    public static void S2CErrorBox(String messageStr)
    {
        if (Singleton<Game>.instance.ErrorBox != null)
        { Singleton<Game>.instance.ErrorBox(messageStr); }
    }

    public delegate void OnTopMessage(int messageId);
    public event OnTopMessage TopMessageEve;
    /// <summary>
    /// Only a message id is carried; subscribers look up what it refers to.
    /// </summary>
    public static void S2COnTopMessage(int messageId)
    {
        if (Singleton<Game>.instance.TopMessageEve != null)
        { Singleton<Game>.instance.TopMessageEve(messageId); }
    }

    public delegate void OnGoldUpdate();
    public event OnGoldUpdate GoldUpdate;
    /// <summary>
    /// Gold and chip refreshes are separate payload-free events.
    /// </summary>
    public static void S2CRefresGoldUpdate() { if (Singleton<Game>.instance.GoldUpdate != null) { Singleton<Game>.instance.GoldUpdate(); } }
    public delegate void OnChipUpdate();
    public event OnChipUpdate ChipUpdate;
    public static void S2CRefresChipUpdate() { if (Singleton<Game>.instance.ChipUpdate != null) { Singleton<Game>.instance.ChipUpdate(); } }

    /// <summary>
    /// The mail events carry server payloads straight to subscribers. Send, open and new-mail each
    /// take an S2CMaillInfo but are separate events.
    /// </summary>
    public delegate void OnMailSend(S2CMaillInfo ays);
    public event OnMailSend MailSend;
    public static void S2CMailSend(S2CMaillInfo ays)
    {
        if (Singleton<Game>.instance.MailSend != null)
        { Singleton<Game>.instance.MailSend(ays); }
    }
    public delegate void OnMailOpen(S2CMaillInfo ays);
    public event OnMailOpen MailOpen;
    public static void S2CMailOpen(S2CMaillInfo ays)
    {
        if (Singleton<Game>.instance.MailOpen != null)
        { Singleton<Game>.instance.MailOpen(ays); }
    }
    /// <summary>
    /// groupId and argId together name the mail to open; both are forwarded without validation.
    /// </summary>
    public delegate void OnMailSelectOpen(Int32 groupId, Int64 argId);
    public event OnMailSelectOpen MailSelectOpen;
    public static void S2CMailSelectOpen(Int32 groupId, Int64 argId)
    {
        if (Singleton<Game>.instance.MailSelectOpen != null)
        { Singleton<Game>.instance.MailSelectOpen(groupId, argId); }
    }
    public delegate void OnMailDeleteOnce(PBLongs ays);
    public event OnMailDeleteOnce MailDeleteOnce;
    /// <summary>
    /// PBLongs holds the ids for this delete and is passed to subscribers unchanged.
    /// </summary>
    public static void S2CMailDeleteOnce(PBLongs ays)
    {
        if (Singleton<Game>.instance.MailDeleteOnce != null)
        { Singleton<Game>.instance.MailDeleteOnce(ays); }
    }
    /// <summary>
    /// Group delete and the two reward events carry no payload; subscribers re-read mail state.
    /// </summary>
    public delegate void OnS2CGroupDelResp();
    public event OnS2CGroupDelResp MailGroupDeleteEvent;
    public static void S2CGroupDeleteResp()
    {
        if (Singleton<Game>.instance.MailGroupDeleteEvent != null)
        { Singleton<Game>.instance.MailGroupDeleteEvent(); }
    }
    public delegate void OnS2CGetRewardRet();
    public event OnS2CGetRewardRet MailGetRewardEvent;
    public static void S2CGetReward()
    {
        if (Singleton<Game>.instance.MailGetRewardEvent != null)
        { Singleton<Game>.instance.MailGetRewardEvent(); }
    }
    public delegate void OnS2CGetRewardSuccess();
    public event OnS2CGetRewardSuccess MailGetRewardSuc;
    public static void S2CGetRewardSuccess()
    {
        if (Singleton<Game>.instance.MailGetRewardSuc != null)
        { Singleton<Game>.instance.MailGetRewardSuc(); }
    }

    /// <summary>
    /// The reward list is passed by reference, so every handler sees the same List and any changes
    /// one handler makes to it.
    /// </summary>
    public delegate void OnS2CGetRewardAll(List<PBReward> infos);
    public event OnS2CGetRewardAll S2CGetRewardAllEvent;
    public static void S2CGetRewardAll(List<PBReward> infos)
    {
        if (Singleton<Game>.instance.S2CGetRewardAllEvent != null)
        { Singleton<Game>.instance.S2CGetRewardAllEvent(infos); }
    }
    public delegate void OnMailDeleteAll();
    public event OnMailDeleteAll MailDeleteAll;
    /// <summary>
    /// Delete-all and open-all are payload-free signals.
    /// </summary>
    public static void S2CMailDeleteAll()
    {
        if (Singleton<Game>.instance.MailDeleteAll != null)
        { Singleton<Game>.instance.MailDeleteAll(); }
    }
    public delegate void OnMailOpenAll();
    public event OnMailOpenAll MailOpenAll;
    public static void S2CMailOpenAll()
    {
        if (Singleton<Game>.instance.MailOpenAll != null)
        { Singleton<Game>.instance.MailOpenAll(); }
    }
    public delegate void OnMailSaveOpt(PBLongIntKeyValue ays);
    public event OnMailSaveOpt MailSaveOpt;
    /// <summary>
    /// PBLongIntKeyValue is forwarded unchanged to subscribers.
    /// </summary>
    public static void S2CMailSaveOpt(PBLongIntKeyValue ays)
    {
        if (Singleton<Game>.instance.MailSaveOpt != null)
        { Singleton<Game>.instance.MailSaveOpt(ays); }
    }
    public delegate void OnMailGroupInitCount();
    public event OnMailGroupInitCount MailGroupInitCount;
    /// <summary>
    /// The count and new-group events carry no data.
    /// </summary>
    public static void S2CMailGroupInitCount()
    {
        if (Singleton<Game>.instance.MailGroupInitCount != null)
        { Singleton<Game>.instance.MailGroupInitCount(); }
    }
    public delegate void OnMailGroupNew();
    public event OnMailGroupNew MailGroupNewEvent;
    public static void S2CMailGroupNew()
    {
        if (Singleton<Game>.instance.MailGroupNewEvent != null)
        { Singleton<Game>.instance.MailGroupNewEvent(); }
    }
    public delegate void OnMailNew(S2CMaillInfo mailInfo);
    public event OnMailNew MailNewEvent;
    public static void S2CMailNew(S2CMaillInfo mailInfo)
    {
        if (Singleton<Game>.instance.MailNewEvent != null)
        { Singleton<Game>.instance.MailNewEvent(mailInfo); }
    }
    public delegate void OnMailLoadMore(S2CTypeMail ays);
    public event OnMailLoadMore MailGroupLoadMore;
    /// <summary>
    /// Load-more comes in two events: MailGroupLoadMore with an S2CTypeMail page and
    /// MailListLoadMore with an S2CGroupMail page.
    /// </summary>
    public static void S2CMailGroupLoadMore(S2CTypeMail ays)
    {
        if (Singleton<Game>.instance.MailGroupLoadMore != null)
        { Singleton<Game>.instance.MailGroupLoadMore(ays); }
    }
    public delegate void OnMailListLoadMore(S2CGroupMail ays);
    public event OnMailListLoadMore MailListLoadMore;
    public static void S2CMailListLoadMore(S2CGroupMail ays)
    {
        if (Singleton<Game>.instance.MailListLoadMore != null)
        { Singleton<Game>.instance.MailListLoadMore(ays); }
    }
    public delegate void OnOpenMailInGroupList(Int32 groupId, Int64 argId);
    public event OnOpenMailInGroupList OpenMailInGroupListEvent;
    /// <summary>
    /// 当某个消息分组的明细在有新邮件的时候，应该刷新整个明细
    /// </summary>
    public static void OpenMailInGroupList(Int32 groupId, Int64 argId)
    {
        // Only subscribers of OpenMailInGroupListEvent are reached here; SortTable has the same
        // arguments but a separate event.
        if (Singleton<Game>.instance.OpenMailInGroupListEvent != null)
        { Singleton<Game>.instance.OpenMailInGroupListEvent(groupId, argId); }
    }

    public delegate void OnSortTable(Int32 groupId, Int64 argId);
    public event OnSortTable OnSortTableEvent;
    public static void SortTable(Int32 groupId, Int64 argId)
    {
        if (Singleton<Game>.instance.OnSortTableEvent != null)
        { Singleton<Game>.instance.OnSortTableEvent(groupId, argId); }
    }
    public delegate void OnUpdateGroupListInfo(S2CMaillInfo info);
    public event OnUpdateGroupListInfo UpdateGroupListInfoEvent;
    /// <summary>
    /// The single S2CMaillInfo is passed through for subscribers to update their group list.
    /// </summary>
    public static void UpdateGroupListInfo(S2CMaillInfo info)
    {
        if (Singleton<Game>.instance.UpdateGroupListInfoEvent != null)
        { Singleton<Game>.instance.UpdateGroupListInfoEvent(info); }
    }
    public delegate void OnMailInGroupCount();
    public event OnMailInGroupCount MailInGroupCountEvent;
    /// <summary>
    /// The in-group count, mail list and group list events carry no data.
    /// </summary>
    public static void S2CMailInGroupCount()
    {
        if (Singleton<Game>.instance.MailInGroupCountEvent != null)
        { Singleton<Game>.instance.MailInGroupCountEvent(); }
    }
    public delegate void OnMailList();
    public event OnMailList MailList;
    public static void S2CMailList()
    {
        if (Singleton<Game>.instance.MailList != null)
        { Singleton<Game>.instance.MailList(); }
    }
    public delegate void OnMailGroupList();
    public event OnMailGroupList MailGroupList;
    public static void S2CMailGroupList()
    {
        if (Singleton<Game>.instance.MailGroupList != null)
        { Singleton<Game>.instance.MailGroupList(); }
    }
    public delegate void OnS2CAllianceNoticeNewGift();
    public event OnS2CAllianceNoticeNewGift AllianceNoticeNewGift;
    /// <summary>
    /// The alliance gift events both take no arguments.
    /// </summary>
    public static void S2CAllianceNoticeNewGift()
    {
        if (Singleton<Game>.instance.AllianceNoticeNewGift != null)
        { Singleton<Game>.instance.AllianceNoticeNewGift(); }
    }
    public delegate void OnAllianceGiftExpLevelChange();
    public event OnAllianceGiftExpLevelChange AllianceGiftExpLevelChange;
    public static void S2CAllianceGiftExpLevelChange()
    {
        if (Singleton<Game>.instance.AllianceGiftExpLevelChange != null)
        { Singleton<Game>.instance.AllianceGiftExpLevelChange(); }
    }
    public delegate void OnJudgeKickOutFromTower(S2COtherForceTowerAttr info);
    public event OnJudgeKickOutFromTower JudgeKickOutFromTowerEve;
    /// <summary>
    /// The tower-attribute payload is forwarded unchanged; any kick-out decision is left to
    /// subscribers.
    /// </summary>
    public static void S2COnJudgeKickOutFromTower(S2COtherForceTowerAttr info)
    {
        if (Singleton<Game>.instance.JudgeKickOutFromTowerEve != null)
        {
            Singleton<Game>.instance.JudgeKickOutFromTowerEve(info);
        }
    }
    public delegate void OnAllianceHelpTimeDeleteInfo();
    public event OnAllianceHelpTimeDeleteInfo AllianceHelpTimeDeleteInfo;
    public static void S2CAllianceHelpTimeDeleteInfo()
    {
        if (Singleton<Game>.instance.AllianceHelpTimeDeleteInfo != null)
        { Singleton<Game>.instance.AllianceHelpTimeDeleteInfo(); }
    }
    public delegate void OnHallWarAllianceMarches(S2CAllianceMarches Marches);
    public event OnHallWarAllianceMarches HallWarAllianceMarches;
    /// <summary>
    /// The marches payload is passed through to HallWarAllianceMarches subscribers.
    /// </summary>
    public static void S2CHallWarAllianceMarches(S2CAllianceMarches Marches)
    {
        if (Singleton<Game>.instance.HallWarAllianceMarches != null)
        { Singleton<Game>.instance.HallWarAllianceMarches(Marches); }
    }

    public delegate void OnDefendWarshipFormation(S2CDefendWarshipFormation Marches);
    public event OnDefendWarshipFormation DefendWarshipFormation;
    /// <summary>
    /// The formation payload reaches DefendWarshipFormation subscribers as-is.
    /// </summary>
    public static void S2CDefendWarshipFormation(S2CDefendWarshipFormation Marches)
    {
        if (Singleton<Game>.instance.DefendWarshipFormation != null)
        { Singleton<Game>.instance.DefendWarshipFormation(Marches); }
    }

    public delegate void OnPirateAttack();
    public event OnPirateAttack PirateAttackEve;
    /// <summary>
    /// The three pirate signals carry no payload and do not read or change any pirate state here.
    /// </summary>
    public static void PirateAttack()
    {
        if (Singleton<Game>.instance.PirateAttackEve != null)
        {
            Singleton<Game>.instance.PirateAttackEve();
        }
    }

    public delegate void OnWantedPirateUpdate();
    public event OnWantedPirateUpdate WantedPirateUpdateEve;
    public static void WantedPirateUpdate()
    {
        if (Singleton<Game>.instance.WantedPirateUpdateEve != null)
        {
            Singleton<Game>.instance.WantedPirateUpdateEve();
        }
    }
    public delegate void OnFindPirateOver();
    public event OnFindPirateOver FindPirateOverEve;
    public static void FindPirateOver()
    {
        if (Singleton<Game>.instance.FindPirateOverEve != null)
        {
            Singleton<Game>.instance.FindPirateOverEve();
        }
    }

    public delegate void OnAllianceNoInPlayerOpt(S2CAllianceOperate NoOpt);
    public event OnAllianceNoInPlayerOpt AllianceNoInPlayerOpt;
    /// <summary>
    /// The operate payload is forwarded to AllianceNoInPlayerOpt subscribers.
    /// </summary>
    public static void S2CAllianceNoInPlayerOpt(S2CAllianceOperate NoOpt)
    {
        if (Singleton<Game>.instance.AllianceNoInPlayerOpt != null)
        { Singleton<Game>.instance.AllianceNoInPlayerOpt(NoOpt); }
    }
    public delegate void OnAllianceMyInviteSendCount();
    public event OnAllianceMyInviteSendCount AllianceMyInviteSendCount;
    /// <summary>
    /// Takes no count; subscribers read the invite count themselves.
    /// </summary>
    public static void S2CAllianceMyInviteSendCount()
    {
        if (Singleton<Game>.instance.AllianceMyInviteSendCount != null)
        { Singleton<Game>.instance.AllianceMyInviteSendCount(); }
    }
    /// <summary>
    /// This event has no static raiser next to it. C# lets an event be invoked only inside its
    /// declaring class, so only Game can fire it.
    /// </summary>
    public event OnAllianceBlockListResp AllianceBlockListResp;
    #endregion
}
