/*
 * Keeps one persistent object alive across scenes that starts the client, runs the connection
 * keep-alive, and offers HTTP DNS lookup and IP probing. Start picks a startup path by channel,
 * with a Google Play OBB check first on the main Android channel, and the Game client then calls
 * StartInitGame, which loads channel settings and ends in BeginInitGame. BeginInitGame sets
 * _Inited, and only after that does Update advance server time, process messages and run the ping
 * cycle. That cycle sends a server-time request, waits for the GamePing event, and after repeated
 * timeouts closes the socket and offers a relogin. The HTTP DNS coroutines cache resolved IPs per
 * domain with a TTL, and the probing methods time candidate IPs and sort them fastest first before
 * entering the game.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using LitJson;
using OneSDK_Json;

public class Global : MonoBehaviour
{
    #region baseSetting
    /// <summary>
    /// Static switch with a default of true, readable without an instance.
    /// </summary>
    public static bool Bi_data_Log = true;

    #endregion

    /// <summary>
    /// Callback type handed to Game.InitGameClient; StartInitGame is what gets passed.
    /// </summary>
    public delegate void OnBeginInitGame();

    [HideInInspector]
    private BundleConfig bundleConfig;

    LocalBundleControl_bw localBundleControl_bw;
   

    /// <summary>
    /// Gate for Update: until BeginInitGame sets it, Update only tracks real time and returns
    /// early.
    /// </summary>
    public bool _Inited = false;

    /// <summary>
    /// Seconds to wait for a ping reply in state 2. A missed reply adds one to Count and goes back
    /// to state 1.
    /// </summary>
    const float ACCEPT_TICKT_TIME = 40f;
    /// <summary>
    /// Seconds to wait in state 1 before sending the next server-time request used as a ping.
    /// </summary>
    const float SEND_TICKT_TIME  = 10f;

    

    /// <summary>
    /// Missed replies allowed before the socket is closed. With 10 s to send and 40 s to wait, two
    /// misses in a row take about 100 s of game time.
    /// </summary>
    const int COUNT_MAX = 2;
	private bool PingState = false;
	/// <summary>
	/// Ping state: 1 waits to send, 2 waits for the reply. GamePing, GamePingWorking and
	/// OnDidConnectError reset it or move it forward.
	/// </summary>
	private int state = 0;
	public bool SendPing = true;

	/// <summary>
	/// Seconds spent in the current ping state, advanced by Time.deltaTime in Update.
	/// </summary>
	private float currTime = 50f;
	/// <summary>
	/// Starts as a server timestamp, but Update overwrites it with Time.deltaTime every frame, so
	/// after the first frame it holds a frame delta that is only logged.
	/// </summary>
	private float time  = Game.GetServerTimeMilliseconds();
	private int Count = 0;

    /// <summary>
    /// Static, so OnApplicationPause and Update share it. Update handles the pause only after
    /// PAUSD_MAX_FRAME frames have passed.
    /// </summary>
    public static Boolean isPausd = false;
    private int _PausdFrame = 0;
    private const int PAUSD_MAX_FRAME = 3;

    /// <summary>
    /// Created lazily in OnApplicationPause while pinging is active. Update stops it after a pause,
    /// and OnDestroy stops and aborts it.
    /// </summary>
    private SocketPingThread _PingThread = null;
    /// <summary>
    /// Holds the UtcNow ticks at which a ping was sent. GamePing then overwrites it with the round
    /// trip in milliseconds.
    /// </summary>
    private long _PingStartTime = 0;
    /// <summary>
    /// Ticks of the last slow-ping report, used to space out reports in GamePing.
    /// </summary>
    private long _PingStartTimeLong = 0;
    private const float SEND_TICKT_TIME_LONG = 100f;
    /// <summary>
    /// Round trips of this many milliseconds or more count as slow and may be reported.
    /// </summary>
    private const int PingNetWorkMaxTime=200;

	/// <summary>
	/// When set, the end of a pause sends the client back to the Login scene instead of pinging.
	/// </summary>
	public bool ISReLogin = false;

    /// <summary>
    /// Public cache flag for CheckSendPingTime. Setting it to false makes the next call read the
    /// config again.
    /// </summary>
    public bool CheckedPingTime = false;
    private bool _SendPingTimeLong = false;

    /// <summary>
    /// Game.Update runs at most once per this many real seconds and is passed this value as its
    /// step.
    /// </summary>
    private const float _freshTimer = 1f;
    private float nextCuredTime = 0f;
    private float _CurrRealtimeSinceStartup = 0f;
    private float _DeltaTime = 0f;


    /// <summary>
    /// Points to the last Global whose Awake ran. Start then keeps that object alive across scene
    /// loads.
    /// </summary>
    public static Global Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// FIFO of battle rewards waiting to be shown. ShowRewardForBattle adds one and ShowGetRewardUI
    /// removes one.
    /// </summary>
    public Queue<net_pb.PBRewardList> RewardForBattleStack = new Queue<net_pb.PBRewardList>();
    private static Global _instance;

    private void Awake()
    {
        _instance = this;
    }

	/// <summary>
	/// Subscribes to ping replies, socket connect errors and the two relogin-after-update events.
	/// OnDisable removes the same handlers.
	/// </summary>
	void OnEnable ()
	{
        Singleton<Game>.Instance.GamePing += new Game.OnGamePing(GamePing);
        Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError += new SocketNetWork_bw.OnDidConnectError(OnDidConnectError);
        Singleton<Game>.Instance.ReLoginAfterUpdateEvent += new Game.OnReLoginAfterUpdate(ReLoginAfterUpdateDate);
        Singleton<Game>.Instance.ReAccountLoginAfterUpdateEvent += new Game.OnAccountReLoginAfterUpdate(ReAccountLoginAfterUpdate);
	}
	
	void OnDisable ()
	{
        // Removing with a new delegate instance works because delegates compare equal when they
        // have the same target and method.
        Singleton<Game>.Instance.GamePing -= new Game.OnGamePing(GamePing);
        Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError -= new SocketNetWork_bw.OnDidConnectError(OnDidConnectError);
        Singleton<Game>.Instance.ReLoginAfterUpdateEvent -= new Game.OnReLoginAfterUpdate(ReLoginAfterUpdateDate);
        Singleton<Game>.Instance.ReAccountLoginAfterUpdateEvent -= new Game.OnAccountReLoginAfterUpdate(ReAccountLoginAfterUpdate);
        GameDebug.Log("------globe OnDisable..............");
	}

    void Start()
    {
        // Keeps the screen awake and lets the app run in the background, so the socket and ping
        // timing keep going.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		DontDestroyOnLoad(gameObject);
		Application.runInBackground = true;

        // Caches the notch flag before anything else reads IsBumpScreen.
        IsBumpScreen = BattleWarShip.SDK.SDKManager.GetIsBumpScreen();
        GameObject go = GameObject.Find("LoginMain");
        if (go != null)
        {
            LoginMainUI = go.GetComponent<LoginMain>();
            if (LoginMainUI != null)
            {
                // Turns off the login background's colour tween if it has one.
                TweenColor tweenColor = LoginMainUI.BgSpr.GetComponent<TweenColor>();
                if (tweenColor != null)
                {
                    tweenColor.enabled = false;
                }
            }
        }
        
        Singleton<GameClientConfig>.Instance.Init();
        Singleton<PluginMgr>.Instance.GetPhoneStateRight();
        string phoneState = Singleton<PluginMgr>.Instance.GetDeviceInfo();
        
        // On the main Android channel, startup waits for the OBB check. Every other channel starts
        // the client at once, with StartInitGame as its callback.
        if (GamePlayerConfig.ClientChannel == (int)ChannelType.Main_Anroid)
        {
            OnDownloadGoogleObb();
        }
        

        if (GamePlayerConfig.ClientChannel != (int)ChannelType.Main_Anroid)
        {
            Singleton<Game>.Instance.InitGameClient(new OnBeginInitGame(StartInitGame));  
        }
    }
    private string expPath;
    private LoginMain LoginMainUI;

    /// <summary>
    /// Decides whether the main Android channel can start now. If the main OBB file is present, it
    /// starts the client. If it is missing, it begins the download and starts a poll that restarts
    /// the app once the file appears. Off-device, only a log line is written and InitGameClient is
    /// not called from here.
    /// </summary>
    private void OnDownloadGoogleObb()
    {
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
           
            GameDebug.Log("Use GooglePlayDownloader only on Android device!");
        }
        else
        {
            expPath = GooglePlayDownloader.GetExpansionFilePath();
            if (expPath == null)
            {
                GameDebug.Log("External storage is not available!");
            }
            else
            {
                GameDebug.Log("expPath = ..." + expPath + ", Application.persistentDataPath:" + Application.persistentDataPath);

                string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
                // Logs only the part of the main path after expPath, or a not-available note when
                // there is no path.
                GameDebug.Log("Main = ..." + ((mainPath == null) ? (" NOT AVAILABLE") : mainPath.Substring(expPath.Length)));

                if (mainPath == null)
                {
                    StartCoroutine(LaterInit());
                    GotoGoogleObb(null);
                }
                else
                {
                    Singleton<Game>.Instance.InitGameClient(new OnBeginInitGame(StartInitGame));
                }
            }

        }
    }
    /// <summary>
    /// The object parameter is ignored. Exceptions from the fetch are logged so that they do not
    /// end startup.
    /// </summary>
    private void GotoGoogleObb(object obj)
    {
        try
        {
            GooglePlayDownloader.FetchOBB();
        }
        catch (Exception e)
        {
            GameDebug.Log("GotoGoogleObb download error" + e.Data);
        }
    }
    /// <summary>
    /// Checks the main OBB path once a second until it is non-null, then restarts the app through
    /// PluginMgr instead of going on in this process.
    /// </summary>
    private IEnumerator LaterInit()
    {
        string mainpath = null;
        while (mainpath == null)
        {
            mainpath = GooglePlayDownloader.GetMainOBBPath(expPath);
            GameDebug.Log("Global LaterInit mainpath :" + mainpath);
            yield return new WaitForSeconds(1);
        }
        if (Singleton<PluginMgr>.Instance != null)
        {
            Singleton<PluginMgr>.Instance.RestartApp();
        }
    }
    /// <summary>
    /// Startup step that continues after the client is ready. It is reached from the InitGameClient
    /// callback and from ExporeIpOverAndEnterGame. It loads channel settings, starts logging, the
    /// monitor SDK and the help system, then calls BeginInitGame.
    /// </summary>
    void StartInitGame()
    {
        GameDebug.Log("这个是回调  开始初始化游戏 StartInitGame");

        GameFps gameFpsTest = GameFps.GetInstance();
        if (gameFpsTest != null)
        {
            gameFpsTest.logPost("this is a call back  StartInitGame");
        }
        
        // Maps the client channel to a ChannelInfo asset name. The main iOS and main Android
        // channels share one asset. A channel with no match here loads no ChannelInfo, so
        // ChannelInfoConfig keeps its previous value.
        if (GamePlayerConfig.ClientChannel == (int)ChannelType.Main_IOS || GamePlayerConfig.ClientChannel == (int)ChannelType.Main_Anroid)
        {
            GetChannelInfo("Channel_Normal");
        }
        else if (GamePlayerConfig.ClientChannel == (int)ChannelType.MMO_Anroid)
        {
            GetChannelInfo("Channel_3");
        }
        else if (GamePlayerConfig.ClientChannel == (int)ChannelType.CN_Anroid)
        {
            GetChannelInfo("Channel_4");
        }
        else if (GamePlayerConfig.ClientChannel == (int)ClientChannelEnum.IND)
        {
            GetChannelInfo("Channel_5");
        }
        else if (GamePlayerConfig.ClientChannel == (int)ChannelType.OPPO_Anroid)
        {
            GetChannelInfo("Channel_6");
        }
        
        LogManager.Instance.PushTest();
        LogManager.Instance.InitCommonInfo();
        LogManager.Instance.PushLoginLog((int)LogStatus.Login);
        MonitorSDK.MonitorSDKManager.InitMonitorSDK(Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IMEI"), Singleton<PluginMgr>.Instance.GetDeviceInfoByName("AndroidId"));
        Singleton<PluginMgr>.Instance.InitHelpSystem();

        BeginInitGame();
    }

    /// <summary>
    /// Loads Resources/ChannelInfo/&lt;infoName&gt; into ChannelInfoConfig. ShareSDK is initialised
    /// only when the asset loads. A missing asset is only logged.
    /// </summary>
    private void GetChannelInfo(string infoName)
    {
        ChannelInfoConfig = Resources.Load<ChannelInfo>("ChannelInfo/" + infoName);
        if (ChannelInfoConfig == null)
        {
            GameDebug.Log(" Gloabl GetChannelInfo Error");
        }
        else
        {
            GameDebug.Log(" Gloabl GetChannelInfo success ShareSDK_Key :" + ChannelInfoConfig.ShareSDK_Key);
            if (ShareSDK.Instance != null)
            {
                ShareSDK.Instance.InitSDK();
            }
        }
    }

    [HideInInspector]
    public ChannelInfo ChannelInfoConfig;

    /// <summary>
    /// Last startup step. It settles the language setting, starts the SDKs and base game data,
    /// loads texts, sets _Inited so Update starts work, and then hands off to the LoginMain screen
    /// if that object exists in the scene.
    /// </summary>
    private void BeginInitGame()
    {
        // The language is read from the cache first and then from PlayerPrefs. A PlayerPrefs value
        // is copied into the cache, so later reads come from the cache.
        string strSystemLanguage = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
        if (string.IsNullOrEmpty(strSystemLanguage))
        {
            strSystemLanguage = PlayerPrefs.GetString("SystemLanguage");
            if (!string.IsNullOrEmpty(strSystemLanguage))
            {
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage", strSystemLanguage);
            }
        }

        // With no stored language, the device language goes through checkLanguage and is written
        // to PlayerPrefs only. The next launch copies it into the cache.
        if (string.IsNullOrEmpty(strSystemLanguage))
        {
            PlayerPrefs.SetString("SystemLanguage", checkLanguage(Application.systemLanguage.ToString()));
        }

        SpecialWarShips_SDK.Instance.InitSDKInfo();

        GameObject go = GameObject.Find("LoginMain");
        if (go != null)
        {
            LoginMainUI = go.GetComponent<LoginMain>();
            if (LoginMainUI != null)
            {
                LoginMainUI.LoginUI.InitState();
            }
        }

        GameDebug.Log("Globe.BeginInitGame....111111");
        // The base data and base game are set up before GameTexts.Init, so the texts load after
        // the game data exists.
        Singleton<Game>.Instance.InitBaseData();
        GameDebug.Log("Globe.BeginInitGame....111111");
        Singleton<Game>.Instance.InitBaseGame_bw();
        Singleton<GameTexts>.Instance.Init(string.Empty);
        Singleton<LoginTipsText>.Instance.InitTipsText();
        if (LoginMainUI != null && Singleton<GameTexts>.Instance.IsExistsLanguage)
        {
            LoginMainUI.TipTextLabel.transform.parent.gameObject.SetActive(true);
        }
        // Update begins processing messages and pinging from the next frame.
        _Inited = true;
        // If there is no LoginMain object, startup stops here without calling InitGameLoginMain.
        if(go == null) return;
        if (LoginMainUI == null)
        {
             LoginMainUI = go.GetComponent<LoginMain>();   
        }
        if (LoginMainUI != null)
        {
            LoginMainUI.InitGameLoginMain();
        }
    }

    /// <summary>
    /// Lets other code send the login screen into its invalid-token relogin flow. It does nothing
    /// if no LoginMain was found.
    /// </summary>
    public void InitReLoginMainUI()
    {
        if (LoginMainUI != null)
        {
            LoginMainUI.ReLoginInvalidToken();
        }
    }
    

    /// <summary>
    /// Runs every frame, in this order: real-time delta, pause recovery, message processing, a
    /// once-per-second Game.Update, the ping state machine, and the Escape or back key.
    /// </summary>
    void Update()
    {
        // The delta is taken before the _Inited check so that the stored time stays current. The
        // first frame after init then gets one frame's delta, not the whole startup time.
        _DeltaTime = Time.realtimeSinceStartup - _CurrRealtimeSinceStartup;
        _CurrRealtimeSinceStartup = Time.realtimeSinceStartup;

        if (!_Inited)
        {
            return;
        }

        Game.UpdateLocalServerTime(_DeltaTime);

        // The pause is handled only on its third frame after OnApplicationPause. By then the ping
        // thread is stopped and the client either relogs in or pings again at once.
        if (isPausd)
        {
            _PausdFrame++;
            if (_PausdFrame >= PAUSD_MAX_FRAME)
            {
                if (_PingThread != null && _PingThread.ThreadRuning)
                {
                    _PingThread.Stop();
                }
                
                GameDebug.Log("------------ddddd--------------" + time);
                Game.IsInGamePausding = false;
                if (ISReLogin)
                {
                    // The relogin path resets the timers and puts the ping cycle in state 1 before
                    // loading the Login scene. It returns before any message processing this
                    // frame.
                    time = 0f;
                    ReLogin();
                    Singleton<Game>.Instance.GetServerTimes();
                    currTime = 0f;
                    state = 1;
                    ISReLogin = false;
                    return;
                }
                else
                {
                    // GamePing resets the cycle and measures the time since the last send, the
                    // same as a real reply.
                    GamePing();
                    isPausd = false;
                    _PausdFrame = 0;
                    GameDebug.Log("--------------------------------------" + time);
                }
            }
        }
        if (Singleton<Game>.Instance != null)
        {   
            Singleton<Game>.Instance.ProCessMsg();
        }
        // Caps Game.Update at once per _freshTimer seconds, always passing 1 s as the step however
        // much real time has passed.
        if (Time.realtimeSinceStartup > nextCuredTime)
        {
            nextCuredTime = Time.realtimeSinceStartup + _freshTimer;
            Singleton<Game>.Instance.Update(_freshTimer);
        }
		time = Time.deltaTime;
		// The ping cycle advances only while pinging is on and the client is in the game-server or
		// begin-animation state. Otherwise currTime stays where it is.
		if (PingState) 
		{
			if(Singleton<Game>.Instance.EnterGameServerState || (Singleton<Game>.Instance.EnterBeginAnimServerState))
			{
				currTime += time;
				switch(state)
				{
				case 1:
                    // Sends a server-time request as the ping once 10 s have passed in state 1,
                    // and records the send time for GamePing's round-trip figure.
                    if (currTime > SEND_TICKT_TIME)
                    {
                        GameDebug.Log("==============send ping ...................Begin.........");
                        _PingStartTime = System.DateTime.UtcNow.Ticks;
                        Singleton<Game>.Instance.GetServerTimes();
                        GameDebug.Log("==============send ping ...................End.............");
                        currTime = 0;
                        state = 2;
                    }

					break;
				case 2:
					// After 40 s in state 2 with no GamePing reset, the miss is counted and the
					// cycle returns to state 1. Example: two misses in a row make Count 2, which
					// is COUNT_MAX.
					if (currTime > ACCEPT_TICKT_TIME)
					{
						Count ++;
						if(Count >= COUNT_MAX)
						{
                            // When the miss limit is reached and SendPing is true, the socket is
                            // closed, the stream is reset, the disconnect dialog is shown and
                            // pinging stops. When SendPing is false, only the state and timer are
                            // reset and Count keeps growing.
                            if (SendPing)
                            {
                                Game.ClientNetWork.SocketClose();
                                Game.ClientNetWork.StreamReset();
                                CreatMessageCase();
                                long roleId = 0;
                                if (Singleton<Game>.Instance.ClientRoleInfo != null)
                                {
                                    roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
                                }

                                GameDebug.Log("Global.Update socket ping timeout tanchu duan xian chong lian : currTime" + currTime + "   Count : " + Count 
                                    + "    roleId : " + roleId + "    _SocketError : " + _SocketError);
                                if (GameFps.GetInstance() != null)
                                {
                                    GameFps.GetInstance().logPost("Global.Update socket ping timeout tanchu duan xian chong lian : currTime : " + currTime + "   Count : " + Count
                                    + "    roleId : " + roleId + "    _SocketError : " + _SocketError);
                                }
                                PingState = false;
                                _SocketError = string.Empty;
                            }
						}
						state = 1;
						currTime = 0;
					}
					break;
				}
				
			}
		}

        // The Escape key is Android's back button. It is also handled in Windows builds and the
        // editor for testing.
        if(Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.WindowsEditor 
            || Application.platform == RuntimePlatform.WindowsPlayer)
        {
             if(Input.GetKeyDown(KeyCode.Escape))
            {
                // This return skips nothing else, because the back-key check is the last step of
                // Update.
                if (Game.AndroidBackBtnMgr == null) { return; }
                Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
            }            
        }
		
    }

    /// <summary>
    /// Queues the reward and schedules one ShowGetRewardUI call after 1.5 s. Each call adds one
    /// scheduled call, so N rewards are shown one by one in arrival order.
    /// </summary>
    public void ShowRewardForBattle(net_pb.PBRewardList pbRewardList)
    {
        if (RewardForBattleStack == null)
        {
            RewardForBattleStack = new Queue<net_pb.PBRewardList>();
        }
        RewardForBattleStack.Enqueue(pbRewardList);
        Invoke("ShowGetRewardUI", 1.5f);
    }
    /// <summary>
    /// Takes the oldest queued reward and passes its reward list to GetResAndGoosMgr.
    /// </summary>
    private void ShowGetRewardUI()
    {
        Singleton<GetResAndGoosMgr>.Instance.ItemUpDateForBattle(RewardForBattleStack.Dequeue().reward);
    }

	void OnApplicationFocus() 
    {
	}

	/// <summary>
	/// Marks the pause for Update to handle. If pinging is active, it also makes sure a
	/// SocketPingThread is running while the app is away.
	/// </summary>
	void OnApplicationPause()
	{
        isPausd = true;
        GameDebug.Log("=================OnApplicationPause---------- = " + isPausd + "   PingState : " + PingState);
        
        
        if (!PingState)
        {
            return;
        }
        
        if (_PingThread == null)
        {
            _PingThread = new SocketPingThread();
        }

        if (!_PingThread.ThreadRuning)
        {
            _PingThread.Start();
        }
        
        GameDebug.Log("------globe OnApplicationPause..............");
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("------globe OnApplicationPause..............");
        }
	}

    /// <summary>
    /// Reports whether slow-ping reporting applies to this player's server, and caches the answer
    /// after the first call. Config row 102 enables it when Arg2 is "1". Arg3 lists servers: empty,
    /// "-1" or "0" means every server; otherwise it is a ";"-separated list of single ids or
    /// inclusive "a-b" ranges. Example: "3;10-20" with serverId 15 gives true. A non-numeric entry
    /// makes int.Parse throw.
    /// </summary>
    private bool CheckSendPingTime()
    {
        if (CheckedPingTime)
        {
            return _SendPingTimeLong;
        }
        
        // The cache flag is set before the config is read, so every return below also fixes the
        // result for later calls.
        _SendPingTimeLong = false;
        CheckedPingTime = true;
        if (ExlField_GameConfig.GetArg2(102) != "1")
        {
            return _SendPingTimeLong;
        }

        string strServerIds = ExlField_GameConfig.GetArg3(102);
        if (string.IsNullOrEmpty(strServerIds) || strServerIds == "-1" || strServerIds == "0")
        {
            _SendPingTimeLong = true;
            return _SendPingTimeLong;
        }
        
        string[] arrayServerStr = strServerIds.Split(';');
        if (arrayServerStr != null)
        {
            string[] serverRange = null;
            for (int i = 0; i < arrayServerStr.Length; ++i )
            {
                if (string.IsNullOrEmpty(arrayServerStr[i]))
                {
                    continue;
                }
                
                // An entry with more than one "-" splits into three or more parts and matches
                // nothing.
                serverRange = arrayServerStr[i].Split('-');
                if (serverRange == null)
                {
                    continue;
                }

                if (serverRange.Length == 1)
                {
                    if (Singleton<Game>.Instance.ClientRoleInfo.serverId == int.Parse(serverRange[0]))
                    {
                        _SendPingTimeLong = true;
                        break;
                    }
                }
                else if (serverRange.Length == 2)
                {
                    if (Singleton<Game>.Instance.ClientRoleInfo.serverId >= int.Parse(serverRange[0]) && Singleton<Game>.Instance.ClientRoleInfo.serverId <= int.Parse(serverRange[1]))
                    {
                        _SendPingTimeLong = true;
                        break;
                    }
                }
                
            }
        }
        return _SendPingTimeLong;    
    }

	/// <summary>
	/// Turning pinging on or off restarts the cycle from state 1 with a cleared timer and miss
	/// count. Setting the value it already has changes nothing, so a running cycle is not
	/// restarted.
	/// </summary>
	public Boolean GamePingWorking
	{
		get
			{
				return PingState;
			}
		set{
            if (PingState == value)
            {
                return;
            }
            GameDebug.Log("----------------BeginGamePing = " + value);
			PingState = value;
			currTime = 0f;
			Count = 0;
			state = 1;
		}
	}

	/// <summary>
	/// Handler for the server's ping reply, also called after a pause. It always restarts the
	/// cycle. In the game states, if CheckSendPingTime allows it, it works out the round trip and
	/// reports slow pings.
	/// </summary>
	public void GamePing()
	{
        
        GameDebug.Log("----------------GamePing = " + Count);

		currTime = 0f;
		Count = 0;
		state = 1;

        if (!(Singleton<Game>.Instance.EnterGameServerState || (Singleton<Game>.Instance.EnterBeginAnimServerState)))
        {
            return;
        }
        if (!CheckSendPingTime())
        {
            return;
        }

        // Ticks are 100 ns, so dividing by 10000 gives milliseconds. The field now holds the
        // duration, not a timestamp. If it held 0 or a stored duration, the result is huge and the
        // 100000 upper bound leaves it out.
        _PingStartTime = (System.DateTime.UtcNow.Ticks - _PingStartTime) / 10000;
        
        // Example: a reply 350 ms after the send is at least 200 and under 100000, so it is
        // reported, as long as the last report was more than SEND_TICKT_TIME_LONG milliseconds
        // ago.
        if (_PingStartTime < 100000 && _PingStartTime >= PingNetWorkMaxTime)
        {
            if ((System.DateTime.UtcNow.Ticks - _PingStartTimeLong) / 10000 > SEND_TICKT_TIME_LONG)
            {
                _PingStartTimeLong = System.DateTime.UtcNow.Ticks;

                Dictionary<string, string> logParam = new Dictionary<string, string>();
                logParam.Add("country", Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country"));
                logParam.Add("deviceId", Singleton<PluginMgr>.Instance.GetDeviceNumber());
                logParam.Add("deviceId2", Singleton<PluginMgr>.Instance.GetDeviceNumber2());
                logParam.Add("time",  _PingStartTime.ToString());
                logParam.Add("server", Singleton<Game>.Instance.ClientRoleInfo.serverId.ToString());
                logParam.Add("name", "PingTimeLong");
                // The "data" entry is the JSON of the fields added so far, so it holds everything
                // except itself.
                logParam.Add("data", NGUIJson.jsonEncode(logParam));

                StartCoroutine(SdkforWin.Post(SdkforWin.logAllURL,logParam));
            }            
        }
	}
    private string _SocketError = string.Empty;
    /// <summary>
    /// A socket connect error pushes the cycle to the end of state 2 with the miss limit reached.
    /// If pinging is active in a game state, the next Update raises Count past COUNT_MAX and runs
    /// the timeout path at once.
    /// </summary>
    void OnDidConnectError(string error)
    {
        GameDebug.Log("------------socket connect error : " + error);
        _SocketError = error;
        state = 2;
        currTime = ACCEPT_TICKT_TIME;
        Count = COUNT_MAX;
    }

    /// <summary>
    /// Shows the single-button disconnect dialog on the camera for the MyUI layer. Both of its
    /// callbacks relogin. If no camera renders that layer, no dialog appears.
    /// </summary>
    public void CreatMessageCase()
    {
        GameDebug.Log("connect fail create message case...........");
        MessageCase msgBox = new MessageCase();
        Camera uiCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI"));
        GameObject centerCityUI = uiCamera != null ? uiCamera.gameObject : null;
        if (centerCityUI != null)
        {
            msgBox.ShowSingleBtnDisConnect(ExlDataMgr.GetText(1), centerCityUI, (object o) =>
            {
                ReLogin();
            }, (object o) =>
            {
                ReLogin();
            }, null, null, true, false);
        }
    }

    
    /// <summary>
    /// Marks the game as not entered, clears local data, forces a GC and loads the Login scene, so
    /// the client starts its login flow again.
    /// </summary>
    private void ReLogin()
    {
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData_bw();
        System.GC.Collect();
        Application.LoadLevel("Login");
    }
    /// <summary>
    /// Same reset as ReLogin, used for the relogin-after-update event.
    /// </summary>
    private void ReLoginAfterUpdateDate()
    {
        GameDebug.Log("更新版本后进入游戏");
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData_bw();
        System.GC.Collect();
        Application.LoadLevel("Login");
    }

    /// <summary>
    /// Clears AuthType before the shared reset, used when the account has been switched.
    /// </summary>
    private void ReAccountLoginAfterUpdate()
    {
        Singleton<Game>.Instance.AuthType = 0;
        GameDebug.Log("切换账号后进入游戏");
        ReLoginAfterUpdateDate();
    }
    /// <summary>
    /// Normalises a language name. Null or empty gives "English". "Chinese" and "ChineseSimplified"
    /// give "Chinese". Anything else is returned as it is, so "ChineseTraditional" stays separate.
    /// </summary>
    public static string checkLanguage(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return "English";
        }

        if (name == "Chinese" || name == "ChineseSimplified")
        {
            return "Chinese";
        }
        return name;
    }


    /// <summary>
    /// On destroy, this stops and aborts any ping thread, shuts down the help service and closes
    /// the socket.
    /// </summary>
    public void OnDestroy()
    {
        if (_PingThread != null)
        {
            _PingThread.Stop();
            _PingThread.Abort();
        }
        if (Singleton<PluginMgr>.Instance != null)
        {
            Singleton<PluginMgr>.Instance.QuitHelpShift();
        }

        if (Game.ClientNetWork != null)
        {
            Game.ClientNetWork.SocketClose();
            Game.ClientNetWork.StreamReset();
        }
    }

    #region 使用httpdns
    private const string GET_HTTPDNS_URL = "http://203.0.113.10/?ws_domain=";
    private const string GET_HTTPDNS_CN_URL_END = "&&ws_ret_type=json";
    private const string GET_HTTPDNS_URL_END = "&ws_ret_type=json";
    /// <summary>
    /// Countries compared case-insensitively in JudgeGetHttpDns.
    /// </summary>
    private string[] GetHttpDnsCountrys = new string[] { "JP", "US", "KR", "ID", "CN", "IN", "BR", "VN", "GB", "TW", "DE", "AU", "HK", "CA", "IT", "MY", "SA", "SG", "CH", "NO", "FR", "AE", "TH", "RU", "PH", "TR" };
    /// <summary>
    /// 地区或国家不允许进行httpdns解析
    /// </summary>
    /// <returns></returns>
    public bool JudgeGetHttpDns()
    {        
        string country = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        if (country == null)
        {
            return false;
        }

        country = country.ToLower();
        for (int i = 0; i < GetHttpDnsCountrys.Length; i++)
        {
            if (GetHttpDnsCountrys[i].ToLower() == country)
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// IPs to probe, kept in insertion order. Failed probes are removed and the rest are sorted
    /// fastest first when probing ends.
    /// </summary>
    private List<string> CurrentIps = new List<string>();
    /// <summary>
    /// Probe time in seconds per IP, used only by SortIps and cleared once the list is sorted.
    /// </summary>
    public Dictionary<string, float> IpsAndTime = new Dictionary<string, float>();
    /// <summary>
    /// Cached lookup results, one HttpDnsItem per WWWGetPost success. Lookups use the first entry
    /// matching a domain, so the oldest one wins.
    /// </summary>
    private List<HttpDnsItem> HttpDnsList;

    /// <summary>
    /// Returns the default lookup endpoint prefix. The domain and a query suffix are added after
    /// it.
    /// </summary>
    private string Get_HTTPDNS_URLByCountry()
    {

        string countryUrl = "http://203.0.113.11/?ws_domain=";
        return countryUrl;
    }
    /// <summary>
    /// 获取最新的ip
    /// </summary>
    /// <param name="yuMing"></param>
    /// <returns></returns>
    public string GetCurrHttpDnsIP(string yuMing)
    {
        GameDebug.Log("根据域名获取已经通过httpdns获取的ip中的当前正在使用的ip");


        GameDebug.Log("=================== http dns list : " + HttpDnsList);
        if (HttpDnsList == null)
        {
            return null;
        }
        for (int i = 0; i < HttpDnsList.Count; i++)
        {
            GameDebug.Log("===================HttpDnsList [i].yuming : " + HttpDnsList[i].YuMing + "    ttl : " + HttpDnsList[i].Ttl
                + "    HttpDnsList [i].BeginTime : " + HttpDnsList[i].BeginTime + "   Game.GetLocaleUTCTimeMilliseconds () : " + Game.GetLocaleUTCTimeMilliseconds() + "   HttpDnsList [i].CurrIndex : " + HttpDnsList[i].CurrIndex);


            if (HttpDnsList[i] != null && HttpDnsList[i].YuMing == yuMing)
            {
                if (((Game.GetLocaleUTCTimeMilliseconds() - HttpDnsList[i].BeginTime) / 1000) >= (HttpDnsList[i].Ttl) || HttpDnsList[i].IpList == null)
                {
                    HttpDnsList.RemoveAt(i);
                    return null;
                }
                if (HttpDnsList[i].CurrIndex >= 0 && HttpDnsList[i].CurrIndex < HttpDnsList[i].IpList.Length)
                {
                    return HttpDnsList[i].IpList[HttpDnsList[i].CurrIndex];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 判断当前这个域名的http 解析的ip 是否是最后一个
    /// </summary>
    /// <returns></returns>
    public bool JudgeHttpDnsIsEndIp(string yuMing)
    {
        GameDebug.Log(" begin ...-----JudgeHttpDnsIsEndIp : " + yuMing);
        if (HttpDnsList == null)
        {
            return false;
        }
        for (int i = 0; i < HttpDnsList.Count; i++)
        {
            if (HttpDnsList[i] != null)
            {
                if (HttpDnsList[i].YuMing == yuMing)
                {
                    GameDebug.Log("end...-----JudgeHttpDnsIsEndIp : " + HttpDnsList[i].HttpDns + "   HttpDnsList [i].CurrIndex : " + HttpDnsList[i].CurrIndex);
                    if (HttpDnsList[i].IpList == null)
                    {
                        return false;
                    }
                    if (HttpDnsList[i].CurrIndex >= (HttpDnsList[i].IpList.Length - 1))
                    {
                        return true;
                    }
                }

            }
        }



        GameDebug.Log("end...-----JudgeHttpDnsIsEndIp : " + yuMing);
        return false;
    }

    /// <summary>
    /// 获取最新的ip
    /// </summary>
    /// <param name="yuMing"></param>
    /// <returns></returns>
    public string GetCurrHttpDnsNextIP(string yuMing)
    {
        GameDebug.Log("根据域名获取已经通过httpdns获取的ip中的当前正在使用的ip的下个ip");
        if (HttpDnsList == null)
        {
            return null;
        }
        for (int i = 0; i < HttpDnsList.Count; i++)
        {
            if (HttpDnsList[i] != null)
            {
                if (HttpDnsList[i].YuMing == yuMing)
                {
                    if (((Game.GetLocaleUTCTimeMilliseconds() - HttpDnsList[i].BeginTime) / 1000) >= HttpDnsList[i].Ttl || HttpDnsList[i].IpList == null)
                    {
                        HttpDnsList.RemoveAt(i);
                        GameDebug.Log("移除一个HttpDnsList");
                        return null;
                    }
                    HttpDnsList[i].CurrIndex = HttpDnsList[i].CurrIndex + 1;
                    if (HttpDnsList[i].CurrIndex >= HttpDnsList[i].IpList.Length)
                    {
                        HttpDnsList[i].CurrIndex = 0;
                    }
                    return HttpDnsList[i].IpList[HttpDnsList[i].CurrIndex];
                }

            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前正在使用的IP
    /// </summary>
    public string GetCurrentIp()
    {
        if (CurrentIps.Count > 0)
        {
            return CurrentIps[0];
        }
        return string.Empty;
    }

    /// <summary>
    /// Successful probes in the current round, reset by ExporeIp. Probing is complete once it
    /// reaches CurrentIps.Count.
    /// </summary>
    int ExporeCount = 0;
    /// <summary>
    /// 移除当前正在使用的IP
    /// </summary>
    public void RemoveCurrentIp()
    {
        if (ExporeCount < CurrentIps.Count)
        {
            return;
        }
        if (CurrentIps != null && CurrentIps.Count > 0)
        {
            GameDebug.Log("移除一个不行的Ip " + CurrentIps[0] + " | 还剩这么多个探测出来的Ip ：" + CurrentIps.Count);


            GameFps gameFpsTest = GameFps.GetInstance();
            if (gameFpsTest != null)
            {
                gameFpsTest.logPost("Remove one CurrentIp " + CurrentIps[0] + " | have left ip.counts ：" + CurrentIps.Count);
            }



            CurrentIps.RemoveAt(0);
        }

    }

    /// <summary>
    /// 移除一个IP,这个ip是探测完成之前超时了
    /// </summary>
    /// <param name="ip"></param>
    private void RemoveOneIp(string ip)
    {
        if (CurrentIps != null && CurrentIps.Count > 0)
        {
            for (int i = 0; i < CurrentIps.Count; i++)
            {
                if (CurrentIps[i] == ip)
                {
                    CurrentIps.Remove(CurrentIps[i]);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 给外面设置IPS
    /// </summary>
    /// <param name="ips"></param>
    public void SetCurrentIp(List<string> ips)
    {
        if (CurrentIps.Count > 0)
        {
            CurrentIps.Clear();
        }
        if (IpsAndTime.Count > 0)
        {
            IpsAndTime.Clear();
        }

        if (ips != null && ips.Count > 0)
        {
            for (int i = 0; i < ips.Count; i++)
            {
                if (!CurrentIps.Contains(ips[i]))
                {
                    CurrentIps.Add(ips[i]);
                    GameFps gameFpsTest = GameFps.GetInstance();
                    if (gameFpsTest != null)
                    {
                        gameFpsTest.logPost("Get The IP：" + i + " == " + ips[i]);
                    }
                }
            }
        }
        GameFps gameFps = GameFps.GetInstance();
        if (gameFps != null)
        {
            gameFps.logPost("Get all Ips.Count： " + CurrentIps.Count + " Then start to Explore The IPS ");
        }

        for (int i = 0; i < CurrentIps.Count; i++)
        {
            GameDebug.Log("start to Explore The IPS " + CurrentIps[i]);
        }
    }
    /// <summary>
    /// 开始探索
    /// </summary>
    public void StartExpore()
    {
        if (CurrentIps.Count > 0)
        {
            ExporeIp();
        }
        else
        {
            ExporeIpOverAndEnterGame();
        }


    }

    /// <summary>
    /// 探索ip
    /// </summary>
    private void ExporeIp()
    {
        string exploreUrl = GameHttpUrlConfig.ExploreUrl;
        string yuMing = Singleton<Game>.Instance.ParseUrlYuMing(exploreUrl);
        ExporeCount = 0;
        for (int i = 0; i < CurrentIps.Count; i++)
        {
            string url = exploreUrl.Replace(yuMing, CurrentIps[i]);

            StartCoroutine(WWWExplorePost(url, CurrentIps[i], ExporeOneIpOver));

        }
    }
    /// <summary>
    /// 获取客户端的IP
    /// </summary>
    public void GetClientIP()
    {
        string url = GameHttpUrlConfig.GetMyIPUrl;
        GameDebug.Log("Get Client IP  uil " + url);
        StartCoroutine(WWWGetClientIP(url));
    }
    /// <summary>
    /// 探测完了一个
    /// </summary>
    /// <param name="result"></param>
    /// <param name="Ip"></param>
    /// <param name="time"></param>
    private void ExporeOneIpOver(string result, string Ip, float time)
    {
        if (result == "success")
        {
            ExporeCount++;

            GameFps gameFpsTest = GameFps.GetInstance();
            if (gameFpsTest != null)
            {
                gameFpsTest.logPost("ExporeOneIpOver success   " + Ip + " " + time);
            }
            GameDebug.Log("探测完成功   " + Ip + " " + time);
            if (!IpsAndTime.ContainsKey(Ip))
            {
                IpsAndTime.Add(Ip, time);
            }
            else
            {
                IpsAndTime[Ip] = time;
            }
        }
        else
        {
            GameFps gameFpsTest = GameFps.GetInstance();
            if (gameFpsTest != null)
            {
                gameFpsTest.logPost("ExporeOneIpOver error   " + Ip + " " + time);
            }
            GameDebug.Log("探测完失败   " + Ip + " " + time);
            RemoveOneIp(Ip);

        }
        if (ExporeCount >= CurrentIps.Count)
        {
            CurrentIps.Sort(SortIps);
            IpsAndTime.Clear();
            ExporeAllIpsOver();
        }
    }

    /// <summary>
    /// 排序IP
    /// </summary>
    /// <param name="ipa"></param>
    /// <param name="ipb"></param>
    /// <returns></returns>
    private int SortIps(string ipa, string ipb)
    {
        if (IpsAndTime.ContainsKey(ipa) && IpsAndTime.ContainsKey(ipb))
        {
            if (IpsAndTime[ipa] < IpsAndTime[ipb])
            {
                return -1;
            }
            if (IpsAndTime[ipb] < IpsAndTime[ipa])
            {
                return 1;
            }
        }
        return 0;

    }
    /// <summary>
    /// 探测完了所有的ip
    /// </summary>
    private void ExporeAllIpsOver()
    {

        ExporeIpOverAndEnterGame();

    }
    /// <summary>
    /// wwww获取本机外网形象的ip
    /// </summary>
    /// <returns></returns>
    public IEnumerator WWWGetClientIP(string url)
    {
        var www = new WWW(url);
        float time = 0;
        while (!www.isDone)
        {
            time += Time.deltaTime;
            if (time >= 15)
            {
                GameDebug.Log("get Client IP www time out");
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get Client IP www time out: " + time);
                }
                yield break;
            }
            yield return 1;
        }
        try
        {
            if (www.error != null)
            {
                GameDebug.Log("get Client IP www error is :" + www.error);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get Client IP www error is :" + www.error);
                }
            }
            else
            {
                GameDebug.Log("WWW Get My IP  time = " + time + "  Client IP = " + www.text);
                string channelIP = string.Empty;
                if (www.responseHeaders.ContainsKey("BRAROVAN_CLIENT_IP"))
                {
                    channelIP = www.responseHeaders["BRAROVAN_CLIENT_IP"];
                    GameDebug.Log("WWW Have BRAROVAN_CLIENT_IP" + MiniJsonExtensions.toJson(www.responseHeaders));
                }
                else
                {
                    channelIP = www.text;
                }

                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("WWW Get My IP  time = " + time + "  Client IP = " + channelIP);
                }
                if (Singleton<Game>.Instance != null)
                {
                    Singleton<Game>.Instance.ClientIp = channelIP;
                    GameDebug.Log("clientip " + channelIP);
                    if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("clientip " + channelIP);
                    }
                }
                www.Dispose();
            }
            www = null;
        }
        catch (Exception e)
        {
            GameDebug.Log("get Client IP www exception :" + e.Message);
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("get Client IP www exception :" + e.Message);
            }
        }
    }
    //探测ip会返回一个success或者error
    public delegate void OnExploreOneIpOver(string result, string Ip, float time);
    /// <summary>
    /// wwww探索ip 
    /// </summary>
    /// <returns></returns>
    public IEnumerator WWWExplorePost(string url, string originalIp, OnExploreOneIpOver callback)
    {
        var www = new WWW(url);
        float time = 0;
        while (!www.isDone)
        {
            time += Time.deltaTime;
            if (time >= 5)
            {
                if (callback != null)
                {
                    callback("error", originalIp, 99);
                    callback = null;
                }
                yield break;
            }
            yield return 1;
        }
        try
        {
            if (www.error != null)
            {
                GameDebug.Log("get http dns www error is :" + www.error);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get http dns www error is :" + www.error);
                }
                if (callback != null)
                {
                    callback("error", originalIp, 99);
                    callback = null;
                }
            }
            else
            {
                if (callback != null)
                {
                    callback("success", originalIp, time);
                    callback = null;
                }

                www.Dispose();
            }
            www = null;
        }
        catch (Exception e)
        {
            if (callback != null)
            {
                callback("error", originalIp, 99);
                callback = null;
            }



            GameDebug.Log("get http dns www exception :" + e.Message);

            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("get http dns www exception :" + e.Message);
            }
        }


    }
    /// <summary>
    /// 探测完成后进入游戏
    /// </summary>
    public void ExporeIpOverAndEnterGame()
    {
        GameDebug.Log("探索完成进入游戏 StartInitGame ");
        GameFps gameFpsTest = GameFps.GetInstance();
        if (gameFpsTest != null)
        {
            gameFpsTest.logPost("ExporeIpOverAndEnterGame and go to StartInitGame ");
        }

        StartInitGame();
    }


    //======================================获取ip方法
    public delegate void OnExploreHttpDnsCallBack(string result, List<string> IpList, ushort port);
    /// <summary>
    /// 解析httpDns的结果
    /// </summary>
    /// <param name="yuming"></param>
    /// <param name="port"></param>
    /// <param name="callback"></param>
    public void ExploreGetHttpDns(string yuMing, ushort port, OnExploreHttpDnsCallBack callback)
    {
        GameDebug.Log("===========================ExploreGetHttpDns");
        string country = Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country");
        if (country != null && country.ToLower() == "cn")
        {
            // The value read here is always replaced by the random pick below.
            string countryUrl = Get_HTTPDNS_URLByCountry();
            int value = UnityEngine.Random.Range(0, 2);
            if (value == 0)
            {
                countryUrl = "http://203.0.113.12/?ws_domain=";
            }
            else
            {
                countryUrl = "http://203.0.113.13/?ws_domain=";
            }
            StartCoroutine(WWWExploreGetPost(countryUrl + yuMing + GET_HTTPDNS_CN_URL_END, null, yuMing, port, callback));
}
        else
        {
            StartCoroutine(WWWExploreGetPost(Get_HTTPDNS_URLByCountry() + yuMing + GET_HTTPDNS_URL_END, null, yuMing, port, callback));
        }

    }

    /// <summary>
    /// Runs the DNS request and passes the parsed IPs to the callback as a list. Non-null form
    /// fields make it a POST. The 5 s of game time count down per frame. Timeouts, HTTP errors,
    /// empty results and exceptions all report "error". The callback runs at most once.
    /// </summary>
    public IEnumerator WWWExploreGetPost(string url, Dictionary<string, string> postData, string originalIp, ushort port, OnExploreHttpDnsCallBack callback)
    {
        GameDebug.Log("www请求httpdns 获得ip " + url);
        var GetHttpDnsCallback = callback;
        WWW www = null;
        if (postData != null)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> post_arg in postData)
            {
                if (post_arg.Value != null)
                {
                    if (post_arg.Key != null)
                    {
                        form.AddField(post_arg.Key, post_arg.Value);
                    }
                }
            }

            www = new WWW(url, form);
        }
        else
        {
            www = new WWW(url);
        }

        float time = 5;
        while (!www.isDone)
        {
            time -= Time.deltaTime;
            if (time <= 0f)
            {
                if (GetHttpDnsCallback != null)
                {
                    GetHttpDnsCallback("error", null, port);
                }
                GetHttpDnsCallback = null;
                yield break;
            }
            yield return 1;
        }
        try
        {
            if (www.error != null)
            {
                GameDebug.Log("get http dns www error is :" + www.error);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get http dns www error is :" + www.error);
                }
                if (GetHttpDnsCallback != null)
                {
                    GetHttpDnsCallback("error", null, port);
                }
                GetHttpDnsCallback = null;
            }
            else
            {
                float ttl = 0f;
                string[] pareHttpDns = ParseHttpDns(www.text, originalIp, out ttl);
                GameDebug.Log("get http dns www result :" + www.text + "   pareHttpDns : " + pareHttpDns.Length + "|" + pareHttpDns);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get http dns www result :" + www.text + "   pareHttpDns : " + pareHttpDns);
                }
                if (GetHttpDnsCallback != null)
                {
                    if (pareHttpDns != null && pareHttpDns.Length > 0)
                    {
                        GameDebug.Log("获取成功" + originalIp + ":" + port + "| ips 个数" + pareHttpDns.Length);

                        List<string> ips = new List<string>();
                        for (int i = 0; i < pareHttpDns.Length; i++)
                        {
                            ips.Add(pareHttpDns[i]);
                        }
                        GetHttpDnsCallback("success", ips, port);
                        GetHttpDnsCallback = null;
                    }
                    else
                    {
                        GameDebug.Log("获取失败" + originalIp + ":" + port);
                        GetHttpDnsCallback("error", null, port);
                        GetHttpDnsCallback = null;
                    }
                }

                www.Dispose();
            }
            www = null;
        }
        catch (Exception e)
        {
            if (GetHttpDnsCallback != null)
            {
                GetHttpDnsCallback("error", null, port);
            }
            GetHttpDnsCallback = null;



            GameDebug.Log("get http dns www exception :" + e.Message);

            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("get http dns www exception :" + e.Message);
            }
        }




    }




    public delegate void OnGetHttpDnsCallback(string result, string originalIp, ushort port);

    /// <summary>
    /// Same request flow as WWWExploreGetPost, but a success is cached in HttpDnsList with the
    /// response TTL and only one IP is returned.
    /// </summary>
    public IEnumerator WWWGetPost(string url, Dictionary<string, string> postData, string originalIp, ushort port, OnGetHttpDnsCallback callback)
    {
        GameDebug.Log("www请求httpdns 获得ip " + url);
        var GetHttpDnsCallback = callback;
        WWW www = null;
        if (postData != null)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> post_arg in postData)
            {
                if (post_arg.Value != null)
                {
                    if (post_arg.Key != null)
                    {
                        form.AddField(post_arg.Key, post_arg.Value);
                    }
                }
            }

            www = new WWW(url, form);
        }
        else
        {
            www = new WWW(url);
        }

        float time = 5;
        while (!www.isDone)
        {
            time -= Time.deltaTime;
            if (time <= 0f)
            {
                if (GetHttpDnsCallback != null)
                {
                    GetHttpDnsCallback("error", originalIp, port);
                }
                GetHttpDnsCallback = null;
                yield break;
            }
            yield return 1;
        }
        try
        {
            if (www.error != null)
            {
                GameDebug.Log("get http dns www error is :" + www.error);

                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get http dns www error is :" + www.error);
                }
                if (GetHttpDnsCallback != null)
                {
                    GetHttpDnsCallback("error", originalIp, port);
                }
                GetHttpDnsCallback = null;
            }
            else
            {
                float ttl = 0f;
                string[] pareHttpDns = ParseHttpDns(www.text, originalIp, out ttl);
                GameDebug.Log("get http dns www result :" + www.text + "   pareHttpDns : " + pareHttpDns.Length + "|" + pareHttpDns);

                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("get http dns www result :" + www.text + "   pareHttpDns : " + pareHttpDns);
                }
                if (GetHttpDnsCallback != null)
                {
                    if (pareHttpDns != null && pareHttpDns.Length > 0)
                    {
                        // The new item starts at index 0, and GetCurrHttpDnsNextIP advances it
                        // before returning. The first IP returned is therefore index 1, or index 0
                        // when there is only one IP. An older cached entry for the same domain is
                        // found first.
                        HttpDnsItem item = new HttpDnsItem();
                        item.YuMing = originalIp;
                        item.HttpDns = www.text;
                        item.CurrIndex = 0;
                        item.IpList = pareHttpDns;
                        item.Ttl = ttl;
                        item.BeginTime = Game.GetLocaleUTCTimeMilliseconds();
                        if (HttpDnsList == null)
                        {
                            HttpDnsList = new List<HttpDnsItem>();
                        }
                        HttpDnsList.Add(item);

                        GetHttpDnsCallback("success", GetCurrHttpDnsNextIP(originalIp), port);
                        GetHttpDnsCallback = null;
                    }
                    else
                    {
                        GameDebug.Log("获取失败" + originalIp + ":" + port);
                        GetHttpDnsCallback("error", originalIp, port);
                        GetHttpDnsCallback = null;
                    }
                }

                www.Dispose();
            }
            www = null;
        }
        catch (Exception e)
        {
            if (GetHttpDnsCallback != null)
            {
                GetHttpDnsCallback("error", originalIp, port);
            }
            GetHttpDnsCallback = null;



            GameDebug.Log("get http dns www exception :" + e.Message);

            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("get http dns www exception :" + e.Message);
            }
        }
    }

    /// <summary>
    /// Gets the IP list for originalIp from a response shaped like
    /// {"retCode":"0","data":{domain:{"ips":[...],"ttl":n}}}. ttl falls back to 500 seconds when
    /// the domain entry has no "ttl". A non-"0" retCode, a missing key or any exception, such as a
    /// retCode that is not a string, returns null.
    /// </summary>
    private string[] ParseHttpDns(string httpdnsResult, string originalIp, out float ttl)
    {
        ttl = 500;
        try
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(httpdnsResult);
            httpdnsResult = System.Text.Encoding.UTF8.GetString(bytes);
            GameDebug.Log("ParseHttpDns :" + httpdnsResult + "   ParseHttpDns : " + originalIp);
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("ParseHttpDns :" + httpdnsResult + "   ParseHttpDns : " + originalIp);
            }

            if (string.IsNullOrEmpty(httpdnsResult))
            {
                return null;
            }
            JsonData jsonData = JsonMapper.ToObject(httpdnsResult);
            if (jsonData == null)
            {
                return null;
            }
            if (!((IDictionary)jsonData).Contains("retCode"))
            {
                return null;
            }
            System.String errorCode = jsonData["retCode"] == null ? string.Empty : (string)jsonData["retCode"];


            if (errorCode != "0")
            {
                GameDebug.Log("ParseHttpDns :" + httpdnsResult + "   ParseHttpDns : " + originalIp + "   error code: " + errorCode + "  msg : " + jsonData["msg"].ToString());
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("ParseHttpDns :" + httpdnsResult + "   ParseHttpDns : " + originalIp + "   error code: " + errorCode + "  msg : " + jsonData["msg"].ToString());
                }
                return null;
            }
            if (!((IDictionary)jsonData).Contains("data"))
            {
                return null;
            }
            JsonData jsonData_data = jsonData["data"];
            if (jsonData == null)
            {
                return null;
            }
            if (!((IDictionary)jsonData_data).Contains(originalIp))
            {
                return null;
            }
            jsonData = null;
            jsonData = jsonData_data[originalIp];

            if (jsonData == null)
            {
                return null;
            }
            if (!((IDictionary)jsonData).Contains("ips"))
            {
                return null;
            }

            if (((IDictionary)jsonData).Contains("ttl"))
            {
                // The JSON value is cast to int, so the TTL is whole seconds.
                ttl = (int)jsonData["ttl"];
            }


            if (!(jsonData["ips"] != null))
            {
                return null;
            }
            IList ips = jsonData["ips"];
            if (ips == null && ips.Count < 1)
            {
                return null;
            }

            // Each IP is converted to text with ToString.
            string[] ipStrs = new string[ips.Count];
            for (int i = 0; i < ips.Count; i++)
            {
                ipStrs[i] = ips[i].ToString();
            }
            return ipStrs;


        }
        catch (Exception e)
        {

            GameDebug.Log("get http dns ParseHttpDns error :" + e.Message);
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("get http dns ParseHttpDns error :" + e.Message);
            }

            return null;
        }
    }
    #endregion

    /// <summary>
    /// 这个是极光推送沟通到的设备ID 通过回调服务器返回设备ID
    /// </summary>
    /// <param name="RegistrationId"></param>
    public void MobPushGetRegistrationIdCallback(string RegistrationId)
    {
        GameDebug.Log("-----------------------MobPushGetRegistrationIdCallback : " + RegistrationId);
        Singleton<Game>.Instance.ServerPushToken = RegistrationId;
    }

    private bool _IsBumpScreen = false;

    public bool IsBumpScreen
    {
        get { return _IsBumpScreen; }
        set { _IsBumpScreen = value; }
    }

    /// <summary>
    /// Defaults to 80 until something sets it.
    /// </summary>
    private float _FixedHeightPixel = 80;

    public float FixedHeightPixel
    {
        get { return _FixedHeightPixel; }
        set { _FixedHeightPixel = value; }
    }
    //------app应用权限是否满足
    public void GetRightsTips(string arg)
    {
        GameDebug.Log("-------------------GetRightsTips : " + arg);
        MessageCase msgBox = new MessageCase();
        msgBox.Show(ExlDataMgr.GetText(2001118), WorldUIMain.Instance.CenterCityUI, GetTheRights, null, null, null, string.Empty, 0);
    }

    private void GetTheRights(object obj)
    {
        GameDebug.Log("-------------------GetTheRights : " + obj);
        Singleton<PluginMgr>.Instance.StartAppSettings();
    }

    /// <summary>
    /// After the phone-state permission is granted, sends the IMEI and Android id to the monitor
    /// SDK.
    /// </summary>
    public void GetPhoneStateInfoOk(string arg)//这里面或者加入apppflyer的imei等信息
    {
        GameDebug.Log("-------------------GetPhoneStateInfoOkRight : " + arg);

        //读取并且上传imei等信息
        string value = Singleton<PluginMgr>.Instance.GetDeviceInfoForApppflyer();
        MonitorSDK.MonitorSDKManager.InitImeiForAppsFlyer(Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IMEI"), Singleton<PluginMgr>.Instance.GetDeviceInfoByName("AndroidId"));
    }

    public void GetPhoneStateInfoNo(string arg)
    {
        GameDebug.Log("-------------------GetPhoneStateInfoOkRight : " + arg);
    }

    /// <summary>
    /// Logs the error text from Android and also posts it to GameFps when that exists.
    /// </summary>
    public void GetSomeErrorfromAndroid(string arg)
    {
        GameDebug.Log("-------------------GetPhoneStateInfoOkRight : " + arg);


        GameFps gameFpsTest = GameFps.GetInstance();
        if (gameFpsTest != null)
        {
            gameFpsTest.logPost("GetSomeErrorfromAndroid " + arg);
        }
    }


}
