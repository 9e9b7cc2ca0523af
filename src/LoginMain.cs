/*
 * Runs the login scene's connection sequence as a per-frame state machine. OnEnable subscribes to
 * events on the Game singleton, and InitGameLoginMain picks the first step. Update runs two
 * timeout watchdogs and then ProcessLogin, which acts on _StepState: step 1 connects to the
 * passport server, step 2 runs version checking and data loading through InitGameInfo, and steps 3
 * and 4 connect to a game server. Game events and connect callbacks move between steps, while bol
 * pauses or resumes ProcessLogin. Passport connection waits until _CanConnectPassport is set,
 * which happens after the background tween finishes and the server-state notice has been
 * evaluated.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 远征军 登录主程序
/// </summary>
public class LoginMain : MonoBehaviour
{
	public LoginUI LoginUI;

	public GameObject LoginLoadingUI;

	public GameObject BgSpr;

	public UISlider slider;

	public UILabel ProgressText;

	public EffectUI EffectPanel;

	public UILabel TipTextLabel;

	public UILabel HealthAnnounceDec;

	public UILabel EditionLabel1;
	public UILabel EditionLabel2;
	public UILabel EditionLabel3;

	/// <summary>
	/// When true, Login sends a device-code login with InputSendLogin's value instead of taking the
	/// auto or test login path.
	/// </summary>
	[HideInInspector]
	public bool isClickAgain = false;
	public UIInput InputSendLogin;

	public AccountUIPanel AccountUI;

	public AccountSwitchPanel AccountSwitch;

	public GameObject ServiceObj;

	/// <summary>
	/// Gate for ProcessLogin: while false, none of the steps run. Retry boxes, successful connects
	/// and handoffs to other flows clear it, and retries or restarts set it again.
	/// </summary>
	public bool bol = false;
	/// <summary>
	/// Set in OnFinished; from then on Update changes the tip text every DelayRandomTime seconds.
	/// </summary>
	bool ChangTips = false;
	/// <summary>
	/// When set, steps 3 and 4 replace the login server address with the constant pair chosen by
	/// GamePlayerConfig.ClientEnvironment. Value 1 picks the Test pair and 2 the Product pair; any
	/// other value leaves GameIpConfig unchanged.
	/// </summary>
	public static bool ByCheckPackage = false;
	/// <summary>
	/// Loop condition for every StartAddSliderValue coroutine; clearing it stops them on their next
	/// frame.
	/// </summary>
	private bool AddValue = false;

	private int _platform;

	/// <summary>
	/// Fixed host and port pairs used only on the ByCheckPackage path in steps 3 and 4.
	/// </summary>
	private const string ByCheckServerIpTest = "warship-test.brarovan.com";
	private const ushort ByCheckServerShortTest = 10002;
	private const string ByCheckServerIpProduct = "warship-1001.brarovan.com";
	private const ushort ByCheckServerShortProduct = 20002;

	/// <summary>
	/// Set in Awake, so it returns the most recently awakened LoginMain.
	/// </summary>
	public static LoginMain Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Registers the singleton and looks up CityGameGroup by name. It hides the slider until
	/// OnFinished or Loading shows it, and marks the table data as not yet initialized.
	/// </summary>
	void Awake()
	{
		_instance = this;
		if (_CityGameGroup == null)
		{
			_CityGameGroup = GameObject.Find("CityGameGroup");
		}

		isClickAgain = false;
		slider.gameObject.SetActive(false);
		Singleton<ExlDataMgr>.Instance.InitedExlData = false;
	}

	/// <summary>
	/// Subscribes every Game event handler plus the socket connect-error callback. Login
	/// initialization runs here only when Global has finished initializing and this component has
	/// not run it yet.
	/// </summary>
	void OnEnable()
	{
		if (LoginUI != null) LoginUI.setAllUnActive();
		Singleton<Game>.Instance.CheckGetLaterEvent += new Game.OnCheckGetListLater(CheckGetListSuccess);
		Singleton<Game>.Instance.GetServerVersionEvent += new Game.OnGetServerVersion(GetServerVersion);
		Singleton<Game>.Instance.CheckVersionOverEvent += new Game.OnCheckVersionOver(CheckVersionOver);
		Singleton<Game>.Instance.LoginGameServerLaterNewEvent += new Game.OnLoginGameServerLaterNew(LoginGameLaterNew);
		Singleton<Game>.Instance.SetProgressEvent += new Game.OnSetProgress(SetProgress);
		Singleton<Game>.Instance.OnS2CEnterGameEvt += new Game.OnS2CEnterGameDel(EnterGame);
		Singleton<Game>.Instance.ExlDataInitEndEvt += new Game.OnExlDataInitEnd(EndInitExlData);
		Singleton<Game>.Instance.ReLoginInvalidToken += new Game.OnReLoginInvalidToken(ReLoginInvalidToken);
		Singleton<Game>.Instance.CreatSessionSuccess += new Game.OnS2CCreatSessionSuccess_bw(SessionSuccess);
		Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError += OnDidConnectError;
		AudioClip clip = Resources.Load("Musics/backmusic/Loading") as AudioClip;
		if (BackSoundMgr.Instance != null)
		{
			BackSoundMgr.Instance.PlaySound_bw(clip, true);
		}
		

		if (Global.Instance != null && Global.Instance._Inited && !_InitGameLoginMain)
		{
			InitGameLoginMain();
		}

		if (Global.Instance != null)
		{
			Global.Instance.GamePingWorking = false;
		}
	}
	/// <summary>
	/// Removes exactly the handlers added in OnEnable. Delegate equality compares target and
	/// method, so the freshly built delegates still match. Any handler added there but missing here
	/// would keep reaching this component while it is disabled.
	/// </summary>
	void OnDisable()
	{
		Singleton<Game>.Instance.CheckGetLaterEvent -= new Game.OnCheckGetListLater(CheckGetListSuccess);
		Singleton<Game>.Instance.GetServerVersionEvent -= new Game.OnGetServerVersion(GetServerVersion);
		Singleton<Game>.Instance.CheckVersionOverEvent -= new Game.OnCheckVersionOver(CheckVersionOver);
		Singleton<Game>.Instance.LoginGameServerLaterNewEvent -= new Game.OnLoginGameServerLaterNew(LoginGameLaterNew);
		Singleton<Game>.Instance.SetProgressEvent -= new Game.OnSetProgress(SetProgress);
		Singleton<Game>.Instance.OnS2CEnterGameEvt -= new Game.OnS2CEnterGameDel(EnterGame);
		Singleton<Game>.Instance.ExlDataInitEndEvt -= new Game.OnExlDataInitEnd(EndInitExlData);
		Singleton<Game>.Instance.ReLoginInvalidToken -= new Game.OnReLoginInvalidToken(ReLoginInvalidToken);
		Singleton<Game>.Instance.CreatSessionSuccess -= new Game.OnS2CCreatSessionSuccess_bw(SessionSuccess);
		Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError -= OnDidConnectError;
	}

	/// <summary>
	/// Resets per-attempt state and chooses the first step. The slider starts at the index field,
	/// which is initialized to 0.
	/// </summary>
	public void InitGameLoginMain()
	{
		GameDebug.Log("=============InitGameLoginMain=============");
        slider.value = index;
		AddValue = false;
		Singleton<Game>.Instance.EnterGameState = false;
		Singleton<Game>.Instance.CheckSocketServerIp = false;
		GameDebug.Log("LoginMain.InitGameLoginMain............");

		// The tween's onFinished calls OnFinished, which shows the loading UI and starts the
		// server-state check. Without a TweenColor on BgSpr, that check is not started from here,
		// and step 1 keeps waiting for _CanConnectPassport.
		TweenColor bg = BgSpr.GetComponent<TweenColor>();
		if (bg != null)
		{
			bg.enabled = true;
			EventDelegate.Add(bg.onFinished, OnFinished);
			bg.ResetToBeginning();
		}

		EffectPanel.InitEffectUI();
		EffectPanel.InitEffectUI2();

		// Switching server forces AuthType 0, so the flow below restarts at passport step 1.
		if (Singleton<Game>.Instance.IsOnClickSwtichServer)
		{
			Singleton<Game>.Instance.AuthType = 0;
		}
		// ReLoginInvalidToken also sets AuthType to 0 and step 1, so the branch below then
		// re-picks step 1.
		if (Singleton<Game>.Instance.IsOnClickFBAccount)
		{
			ReLoginInvalidToken();
		}
		GameDebug.Log("=============InitGameLoginMain==Game.Instance.AuthType====="+Singleton<Game>.Instance.AuthType);
		// AuthType 0 starts at step 1, with the first connect attempt about 0.1 s later. Any other
		// value skips the passport and goes straight to step 2.
		if (Singleton<Game>.Instance.AuthType == 0)
		{
			_WaitTime = 0.1f;
			_StepState = 1;
		}
		else
		{
			_StepState = 2;
		}

		_InitGameLoginMain = true;
	}

	/// <summary>
	/// Handles the server's enter-game event: it sets the city scene as the next scene, shows the
	/// loading UI, and hides the service button.
	/// </summary>
	private void EnterGame()
	{
		Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginMain.EnterGame");
		} 

		Loading();

		IsOpenServiceObj(false);
	}

	/// <summary>
	/// Shows the first tip only while the tip panel (the label's parent) is inactive, so repeated
	/// events do not reset it. Update rotates the tip after the 5 s delay set here.
	/// </summary>
	private void EndInitExlData()
	{
		if (!TipTextLabel.transform.parent.gameObject.activeSelf)
		{
			GameDebug.Log("=============LoginMain EndInitExlData=============");
			NextRandomTime = DelayRandomTime + Time.time;
			TipTextLabel.text = ExlDataMgr.GetTranslation(Singleton<LoginTipsText>.Instance.RandomText());
			TipTextLabel.transform.parent.gameObject.SetActive(true);
			GameDebug.Log("=============LoginMain TipTextLabel.text :" + TipTextLabel.text);
		}
	}

	public int StepState
	{
		get { return _StepState; }
	}

	/// <summary>
	/// Fills the health notice and edition labels only on the Tw channel; labels that are not
	/// assigned are skipped.
	/// </summary>
	private void InitHealthAnnounce()
	{
		GameDebug.Log("GamePlayerConfig.ClientChannel "+GamePlayerConfig.ClientChannel);
		if(GamePlayerConfig.ClientChannel!=(int)EChannel.Tw){
			return;
		}
		if (HealthAnnounceDec != null)
		{
			HealthAnnounceDec.text = ExlDataMgr.GetText(2000688) + "：" + ExlDataMgr.GetText(2000689);
		}
		if (EditionLabel1 != null)
		{
			EditionLabel1.text = ExlDataMgr.GetText(2000690);
		}
		if (EditionLabel2 != null)
		{
			EditionLabel2.text = ExlDataMgr.GetText(2000691);
		}
		if (EditionLabel3 != null)
		{
			EditionLabel3.text = ExlDataMgr.GetText(2000692);
		}
	}

	/// <summary>
	/// 1 = passport connect, 2 = version check and data init, 3 = game server at GameIpConfig's
	/// address (used when IsLoginPassport is true), 4 = game server at the last-login address.
	/// </summary>
	private int _StepState;
	private GameObject _CityGameGroup;

	/// <summary>
	/// Time.time at which Update next replaces the tip text.
	/// </summary>
	private float NextRandomTime;
	/// <summary>
	/// Makes step 2 call InitGameInfo once; ReLoginInvalidToken clears it so the step can run
	/// again.
	/// </summary>
	private bool StartCheckVersion;

	/// <summary>
	/// Keeps OnEnable from repeating InitGameLoginMain after the first successful run.
	/// </summary>
	private bool _InitGameLoginMain;

	/// <summary>
	/// Set by the socket error callback and consumed by the next connectPassPort call, which clears
	/// it.
	/// </summary>
	private bool _SocketConnectError;

	/// <summary>
	/// Seconds to wait after each connect attempt before retrying or giving up.
	/// </summary>
	private const float MAX_CONNECT_WAIT_TIME = 20.0f;

	/// <summary>
	/// _TryNum starts at 1 and each attempt adds 1, so with 2 the trace is: try 1 → connect,
	/// _TryNum = 2; after the wait, 2 &gt;= 2 → give up. Each cycle therefore makes one attempt.
	/// </summary>
	private const int MAX_WAIT_COUNT = 2;

	/// <summary>
	/// Countdown until the next attempt; 0.1 gives a short delay before the first one.
	/// </summary>
	private float _WaitTime = 0.1f;

	private int _TryNum = 1;

	private float DelayRandomTime = 5.0f;

	private float index = 0;

	/// <summary>
	/// Countdown shared by both watchdogs, the passport one and the game one. Beginning or stopping
	/// either watchdog resets it to PASSPORT_PROCESS_TIME.
	/// </summary>
	float _PassprotServerTime = PASSPORT_PROCESS_TIME;
	string _SocketConnectingError = string.Empty;
	/// <summary>
	/// Starts at 2 and is decremented on each game watchdog timeout; TryConnectAgain_bw sets it to
	/// 0.
	/// </summary>
	private int _ConnectGameCount = MAX_WAIT_COUNT;  //尝试连Game的次数 超出一定次数就连Passport

	/// <summary>
	/// Only records the error. It is acted on the next frame that connectPassPort runs, so outside
	/// step 1 it waits until step 1 runs again.
	/// </summary>
	void OnDidConnectError(string error)
	{
		GameDebug.Log("------------socket connect error : " + error);
		_SocketConnectingError = error;
		_SocketConnectError = true;
	}

	/// <summary>
	/// Runs when the background tween finishes. It shows the slider and loading UI, turns on tip
	/// rotation, fills the health labels, and blocks the passport until the server-state notice is
	/// handled.
	/// </summary>
	public void OnFinished()
	{
		GameDebug.Log("LoginMain.OnFinished............");
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginMain.OnFinished............");
		} 

		slider.gameObject.SetActive(true);
		LoginLoadingUI.gameObject.SetActive(true);

		bol = true;
		ChangTips = true;

		InitHealthAnnounce();

		//连接passport
		_CanConnectPassport = false;
		GetServerStateNotice();
	}

	/// <summary>
	/// With a LoadXmlMgr instance, the download starts and passport stays blocked until
	/// _CanConnectPassport is set (for example through SetCanConnectPassPort). Without one,
	/// passport is allowed at once.
	/// </summary>
	private void GetServerStateNotice()
	{
		LoadXmlMgr.InitLoadXmlMgr();
		if(LoadXmlMgr.Instance!=null)
			LoadXmlMgr.Instance.StartDownload(true);
		else
			_CanConnectPassport = true;
	}
	/// <summary>
	/// 重新跳回登录界面候重新登录
	/// </summary>
	public void ReLoginInvalidToken()
	{
		// Restarts from step 1 with fresh retry counters. It clears StartCheckVersion so step 2
		// can run again, and clears CheckSocketServerIp so connectPassPort tries a new connection.
		// _CanConnectPassport is left as it is.
		bol = true;
		_WaitTime = 0.1f;
		_TryNum = 1;

		Singleton<Game>.Instance.AuthType = 0;

		StartCheckVersion = false;
		Singleton<Game>.Instance.CheckSocketServerIp = false;
		_StepState = 1;

		if (this.AccountUI != null && this.AccountUI.gameObject.activeSelf)
		{
			this.AccountUI.gameObject.SetActive(false);
		}
		if (AccountSwitch != null && AccountSwitch.gameObject.activeSelf)
		{
			AccountSwitch.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Forgets the last game server address and binding type before restarting at step 1.
	/// </summary>
	public void LoginOldPassport()
	{
		Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
		Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
		Singleton<Game>.Instance.LastLoginBingType = -1;
		ReLoginInvalidToken();
	}

	/// <summary>
	/// Sends the game auth message when Game raises the login-later event.
	/// </summary>
	private void LoginGameLaterNew()
	{
		GameDebug.Log("LoginMain  LoginGameLaterNew== send auth");
		GameSendMsg.LoginGameAuth_bw();
	}

	/// <summary>
	/// Showing the panel calls Init(1) each time it is opened; hiding only deactivates it.
	/// </summary>
	public void SetAccountUIPanel(bool active)
	{
		if (active)
		{
			if (this.AccountUI != null)
			{
				this.AccountUI.gameObject.SetActive(true);
				this.AccountUI.Init(1);
			}
		}
		else
		{
			if (this.AccountUI != null)
			{
				this.AccountUI.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same show and hide pattern as SetAccountUIPanel, for the account switch panel.
	/// </summary>
	public void SetAccountSwitchUIPanel(bool active)
	{
		if (active)
		{
			if (AccountSwitch != null)
			{
				AccountSwitch.gameObject.SetActive(true);
				AccountSwitch.Init(1);
			}
		}
		else
		{
			if (AccountSwitch != null)
			{
				AccountSwitch.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Ignored while AuthType is 0. Otherwise it reloads the quest list and pauses ProcessLogin.
	/// </summary>
	private void SessionSuccess()
	{
		if (Singleton<Game>.Instance.AuthType == 0)
		{
			return;
		}
		InitQuest();
		bol = false;
	}

	/// <summary>
	/// Version checking, started from step 2 through InitGameInfo, ends here and continues into
	/// Login.
	/// </summary>
	private void CheckVersionOver()
	{
		GameDebug.Log("=====LoginMain CheckVersionOver=====");
		Login();
	}

	private static LoginMain _instance;
	/// <summary>
	/// The one-shot log, then tip rotation, then both watchdogs, then ProcessLogin. A watchdog
	/// timeout that changes _StepState or bol therefore takes effect in the same frame.
	/// </summary>
	void Update()
	{
		if (_SendConnectbackLogs)
		{
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("GameSendMsg. C2SCheckVersion : " + GamePlayerConfig.ClientVersion);
			} 

			_SendConnectbackLogs = false;
		}
		// Rotation waits until translations are loaded, so GetTranslation has data.
		if (ChangTips && Time.time > NextRandomTime&&GameTexts.InitedTranslation)
		{
			NextRandomTime = DelayRandomTime + Time.time;
			TipTextLabel.text = ExlDataMgr.GetTranslation(Singleton<LoginTipsText>.Instance.RandomText());
		}
		ProcessPassportServer();
		ProcessGameServer();
		ProcessLogin();
	}


	/// <summary>
	/// 处理连接passport
	/// </summary>
	void ProcessLogin()
	{
		// Nothing below runs while bol is false.
		if (!bol)
			return;
		//连接passport
		if (_StepState == 1 && _CanConnectPassport)
		{
			connectPassPort();
		}
		if (_StepState == 2)
		{
			//检查验证
			if (StartCheckVersion)
			{
				return;
			}

			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("begin check down load：" + StartCheckVersion);
			}                                 

			// Set before InitGameInfo so later frames in step 2 return at once; completion comes
			// back through the CheckVersionOver event.
			StartCheckVersion = true;

			OnProgress(GameTexts.InitGame);
			InitGameInfo();

		}
		else if (_StepState == 3)
		{
			//连接游戏服务器


			_WaitTime -= Time.deltaTime;

			GameDebug.Log("-------_StepState == 3：   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);

			// Example: BeginProcessGameRightNow sets _WaitTime 0.1 and _TryNum 1, so the first
			// frame after 0.1 s connects and sets _TryNum 2. If no callback arrives within 20 s,
			// the next pass gives up.
			if (_WaitTime <= 0)
			{
				if (_TryNum >= MAX_WAIT_COUNT)
				{
					// Giving up pauses ProcessLogin, shows the retry box (its button calls
					// TryConnectAgain_bw), cancels the game watchdog and shows the service button.
					bol = false;
					CreatMessageCase();
					StopProcessGameServer();
					
					GameDebug.Log("------服务器连接失败弹出弹框重新连接：" + GameIpConfig.LoginServerIp + " : " + GameIpConfig.LoginServerPort + "   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);
					if (GameFps.GetInstance() != null)
					{
						GameFps.GetInstance().logPost("step 3 connect server fail tan kuang reconnect server：" + GameIpConfig.LoginServerIp + " : " + GameIpConfig.LoginServerPort + "   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);
					} 

					IsOpenServiceObj(true);
				}
				else
				{
					// Game state is reinitialized before each connect attempt.
					Singleton<Game>.Instance.InitGame_bw();
					try
					{
						GameDebug.Log("------_StepState == 3  服务器连接：" + GameIpConfig.LoginServerIp + " : " + GameIpConfig.LoginServerPort);
						if (GameFps.GetInstance() != null)
						{
							GameFps.GetInstance().logPost("_StepState == 3  connect server：" + GameIpConfig.LoginServerIp + " : " + GameIpConfig.LoginServerPort);
						} 

						if (ByCheckPackage)
						{
							if (GamePlayerConfig.ClientEnvironment == 1)
							{
								GameIpConfig.LoginServerIp = ByCheckServerIpTest;
								GameIpConfig.LoginServerPort = ByCheckServerShortTest;
							}
							else if (GamePlayerConfig.ClientEnvironment == 2)
							{
								GameIpConfig.LoginServerIp = ByCheckServerIpProduct;
								GameIpConfig.LoginServerPort = ByCheckServerShortProduct;
							}
						}
						GameDebug.Log("----GameIpConfig.LoginServerIp ： " + GameIpConfig.LoginServerIp + "    GameIpConfig.LoginServerPort : " + GameIpConfig.LoginServerPort);
						// On connect, ConnectGameServerCallBack_bw pauses ProcessLogin and arms
						// the game watchdog.
						ProcessConnectServer(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort, ConnectGameServerCallBack_bw);
					}
					catch (System.Exception ex)
					{
						GameDebug.Log("---client socket close error ==== " + ex);
					}
					// Set after the try block, so an attempt that throws still uses up a try and
					// waits the full interval.
					_WaitTime = MAX_CONNECT_WAIT_TIME;
					_TryNum++;
				}
			}
		}
		else if (_StepState == 4)
		{
			// Same retry pattern as step 3, but it connects to the last-login address stored on
			// Game.
			_WaitTime -= Time.deltaTime;

			GameDebug.Log("------_StepState == 4：   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);

			if (_WaitTime <= 0)
			{
				if (_TryNum >= MAX_WAIT_COUNT)
				{
					bol = false;
					CreatMessageCase();
					StopProcessGameServer();
					GameDebug.Log("------服务器连接失败弹出弹框重新连接：" + Singleton<Game>.Instance.LastLoginServerIp + " : " + Singleton<Game>.Instance.LastLoginServerPort + "   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);
					if (GameFps.GetInstance() != null)
					{
						GameFps.GetInstance().logPost("connect server fail begin point reconnect：" + Singleton<Game>.Instance.LastLoginServerIp + " : " + Singleton<Game>.Instance.LastLoginServerPort + "   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);
					} 

					IsOpenServiceObj(true);
				}
				else
				{
					Singleton<Game>.Instance.InitGame_bw();
					try
					{
						GameDebug.Log("-------_StepState == 4 服务器连接：" + Singleton<Game>.Instance.LastLoginServerIp + " : " + Singleton<Game>.Instance.LastLoginServerPort);
						if (GameFps.GetInstance() != null)
						{
							GameFps.GetInstance().logPost("StepState == 4 connect game server：" + Singleton<Game>.Instance.LastLoginServerIp + " : " + Singleton<Game>.Instance.LastLoginServerPort);
						}

						// This branch counts the try and returns early, with the same effect as
						// the common code after the try block.
						if (ByCheckPackage)
						{
							if (GamePlayerConfig.ClientEnvironment == 1)
							{
								GameIpConfig.LoginServerIp = ByCheckServerIpTest;
								GameIpConfig.LoginServerPort = ByCheckServerShortTest;
							}
							else if (GamePlayerConfig.ClientEnvironment == 2)
							{
								GameIpConfig.LoginServerIp = ByCheckServerIpProduct;
								GameIpConfig.LoginServerPort = ByCheckServerShortProduct;
							}
							ProcessConnectServer(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort, ConnectGameServerCallBack_bw);
							_WaitTime = MAX_CONNECT_WAIT_TIME;
							_TryNum++;
							return;
						}
						else
						{
							GameDebug.Log("----GameIpConfig.LoginServerIp ： " + GameIpConfig.LoginServerIp + "    GameIpConfig.LoginServerPort : " + GameIpConfig.LoginServerPort);
							// ushort.Parse throws on an empty or non-numeric port
							// (LoginOldPassport sets it empty). The throw is caught below and
							// still counts as a try.
							ProcessConnectServer(Singleton<Game>.Instance.LastLoginServerIp, ushort.Parse(Singleton<Game>.Instance.LastLoginServerPort), ConnectGameServerCallBack_bw);
						}
					}
					catch (System.Exception ex)
					{
						GameDebug.Log("---client socket close error ==== " + ex);
					}
					_WaitTime = MAX_CONNECT_WAIT_TIME;
					_TryNum++;
				}
			}
		}
	}

	/// <summary>
	/// Runs each step-1 frame after _CanConnectPassport is set. It handles a pending socket error
	/// first, and then the connect, retry and give-up countdown.
	/// </summary>
	void connectPassPort()
	{
		if (_SocketConnectError)
		{
			GameDebug.Log("--------------_SocketConnectError : " + _SocketConnectError + "    _SocketConnectingError : " + _SocketConnectingError);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("socket connecting error : " + _SocketConnectingError);
			}

			// An error is acted on only after more than half the wait has passed. Example: an
			// attempt sets 20 s; an error at 3 s (about 17 left) is ignored, while one at 12 s
			// (about 8 left) switches to the game path.
			if (_WaitTime < MAX_CONNECT_WAIT_TIME / 2)
			{
				if (GameFps.GetInstance() != null)
				{
					GameFps.GetInstance().logPost("LoginMain.Connect _SocketConnectError  to connect game ---GetServerVersion->send gameLogin");
				} 
				//连接gameserver
				bol = false;

				InitGameInfo();


				StopProcessPassportServer();
			}
			// The flag is cleared either way, so an ignored error just lets the normal timeout run
			// its course.
			_SocketConnectError = false;
			return;
		}

		Singleton<Game>.Instance.InitGame_bw();

		OnProgress(GameTexts.ConnectServer);

		// Once ConnectCallBack_bw sets CheckSocketServerIp, the countdown stops and step 1 waits
		// for the version or list events to move on.
		if (!Singleton<Game>.Instance.CheckSocketServerIp)
		{
				
			_WaitTime -= Time.deltaTime;

			GameDebug.Log("----state == 1   _TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT + "    _WaitTime : " + _WaitTime);

			if (_WaitTime <= 0)
			{
				if (_TryNum >= MAX_WAIT_COUNT)
				{
					GameDebug.Log("----state == 1   _TryNum >= MAX_WAIT_COUNT ");
					// With a passport login, the current IP is dropped from Global and a retry box
					// is shown. Otherwise the flow goes to the game path through InitGameInfo and
					// the service button appears.
					if (Singleton<Game>.Instance.IsLoginPassport())
					{
						CreatMessageCase();

						if (Global.Instance != null)
						{
							Global.Instance.RemoveCurrentIp();
						}
						
						GameDebug.Log("------passport服务器连接失败弹出弹框重新连接：");
						if (GameFps.GetInstance() != null)
						{
							GameFps.GetInstance().logPost("step 1 connect passport server fail tan kuang reconnect server：");
						} 

					}
					else
					{
						if (GameFps.GetInstance() != null)
						{
							GameFps.GetInstance().logPost("LoginMain.Connect Passport Server end  to connect game ---send gameLogin");
						}
						InitGameInfo();
						IsOpenServiceObj(true);
					}

					

					// Both give-up branches cancel the passport watchdog and pause ProcessLogin.
					StopProcessPassportServer();

					bol = false;
				}
				else
				{
					// A successful connect calls ConnectCallBack_bw, which sends the version
					// check.
					ProcessConnectServer(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, ConnectCallBack_bw);

					_WaitTime = MAX_CONNECT_WAIT_TIME;
					_TryNum++;
				}
			}
		}
	}

	/// <summary>
	/// Carries the callback from ProcessConnectServer to ProcessHttpdnsCallback; it is cleared once
	/// the connect has been started.
	/// </summary>
	private ConnectedHandler_bw _CurrConnectCallback;

	private bool IsHttpDnsNextIp;

	/// <summary>
	/// Chooses the address to use. When Global has a current IP and ExploreNetConnection is 1, that
	/// IP is used with result "success"; otherwise the given host is used with "error". The port
	/// always comes from the argument. Exceptions are logged and swallowed.
	/// </summary>
	public void ProcessConnectServer(string ip, ushort port, ConnectedHandler_bw connectCallback)
	{
		try
		{
			_CurrConnectCallback = connectCallback;

			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginMain.Connect Server begin : " + ip + "   : " + port);
			}

			GameDebug.Log(" ip " + ip + " port " + port + "\n GetCurrentIp " + Global.Instance.GetCurrentIp());
			GameFps fff = GameFps.GetInstance();
			if (fff != null)
			{
				fff.logPost(" 打印连接游戏 ip " + ip + " port " + port + "\n GetCurrentIp " + Global.Instance.GetCurrentIp());
			}

			if (Global.Instance != null && Global.Instance.GetCurrentIp() != string.Empty && GamePlayerConfig.ExploreNetConnection == 1)
			{
				ProcessHttpdnsCallback("success", Global.Instance.GetCurrentIp(), port);
			}
			else
			{
				ProcessHttpdnsCallback("error", ip, port);
			}
			IsHttpDnsNextIp = false;
		}
		catch (System.Exception ex)
		{
			GameDebug.Log("---client socket close error ==== " + ex);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginMain.Connect Passport Server exception : " + ex.ToString());
			} 
		}

	}

	/// <summary>
	/// Closes any open socket and resets the stream before each new connect, so only one connection
	/// is in flight. "error" connects by host name; any other result connects by IP.
	/// </summary>
	void ProcessHttpdnsCallback(string result, string ip, ushort port)
	{
		try
		{
			GameDebug.Log("LoginMain.Connect Server callback... begin : " + ip + "   : " + port+"   result : "+result);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginMain.Connect Server callback... begin : " + ip + "   : " + port + "   result : " + result);
			}

			Game.ClientNetWork.SocketClose();
			Game.ClientNetWork.StreamReset();
			if (result == "error")
				Game.ClientNetWork.SocketConnect(ip, port, _CurrConnectCallback);
			else
			{
				Game.ClientNetWork.SocketConnectByIp(ip, port, _CurrConnectCallback);
			}
			_CurrConnectCallback = null;
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginMain.Connect Server callback... end : " + ip + "   : " + port);
			} 
		}
		catch (System.Exception ex)
		{
			GameDebug.Log("---client socket close error ==== " + ex);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginMain.Connect Server callback : " + ip + "   : " + port + "    exception : " + ex.ToString());
			} 
		}

	}

	
	/// <summary>
	/// Writes serverState.xml under LOCAL_RESOURCE_PATH, first creating the directory from the
	/// formatted path's text before its last '/'. FileMode.Create replaces an existing file.
	/// </summary>
	private void WriteFile(byte[] bytes)
	{
		string path = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml");
		string dir = path.Substring(0, path.LastIndexOf('/'));
		DirectoryInfo info = new DirectoryInfo(dir);
		if (!info.Exists)
		{
			info.Create();
		}
		FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml", FileMode.Create);

		fs.Write(bytes, 0, bytes.Length);
		fs.Flush();
		fs.Close();
	}


	/// <summary>
	/// Step 1 runs only once this is true.
	/// </summary>
	private bool _CanConnectPassport = false; //能否链接passport ture可以连, false则不能

	/// <summary>
	/// Holds "start,end" server-id range strings from rangeType 1 entries. Nothing here clears it,
	/// so calls add to the same list.
	/// </summary>
	private ArrayList maintainServerStateList = new ArrayList();

	/// <summary>
	/// Each rangeType 2 child overwrites it, so the last one decides: "0" blocks the passport, any
	/// other text allows it.
	/// </summary>
	private bool canConnectPassport = true;

	/// <summary>
	/// Reads serverState.xml to decide whether the passport may be used. A missing file or any
	/// error while reading or parsing the XML allows the connection.
	/// </summary>
	private void loadXml()
	{
		try
		{
			GameDebug.Log("==== loadXml : "+File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml"));
			if(!File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml"))
			{
				_CanConnectPassport = true;
				return;
			}
			GameDebug.Log("==== loadXml111111 : " + File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml"));

			XmlDocument doc = new XmlDocument();
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			// Comments are dropped so the XmlElement loops below only see elements.
			XmlReader reader = XmlReader.Create(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml", settings);
			GameDebug.Log("==== loadXml2222222 : " + File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml"));

			if (reader != null)
				doc.Load(reader);
			GameDebug.Log("==== loadXml3333333 : " + File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml"));
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("==== loadXml3333333 : " + File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "serverState.xml"));
			}

			// A document without an "objects" root makes SelectSingleNode return null. The
			// resulting exception is caught below and allows the connection.
			XmlNodeList nodeList = doc.SelectSingleNode("objects").ChildNodes;//遍历所有子节点 
			
			foreach(XmlElement xe in nodeList)
			{
				if(xe.GetAttribute("rangeType")=="1")
				{//rangeType=1  关闭某个服
					foreach (XmlElement xe1 in xe.ChildNodes)
					{
						GameDebug.Log("  loginMain loadXml rangeType 111== "+xe1.GetAttribute("server_name")+" :  "+xe1.InnerText);
						maintainServerStateList.Add(xe1.InnerText);
					}
				}else if(xe.GetAttribute("rangeType")=="2"){//rangeType=2  passport是否可以连接
					foreach (XmlElement xe1 in xe.ChildNodes)
					{
						GameDebug.Log("  loginMain loadXml  rangeType 222==  "+xe1.GetAttribute("passport")+" :  "+xe1.InnerText);
						if (xe1.InnerText.Equals("0"))
						{
							canConnectPassport=false;
						}else{
							canConnectPassport=true;
						}
					}
				}
			}

		}catch(System.Exception e){
			GameDebug.Log("  LoginMain loadXml  error :"+e.Message);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("  LoginMain loadXml  error :" + e.Message);
			} 
			_CanConnectPassport = true;
			return;
		}

		// When blocked, the notice is shown and _CanConnectPassport stays false.
		if (!canConnectPassport)
		{
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(2000469), null);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("not connect passprot tan kuang.");
			} 
		}else if(maintainServerStateList == null || maintainServerStateList.Count==0)
		{ //能连接且没有关闭服务器
			_CanConnectPassport = true; //可以连接passport
		}else{//如果维护玩家此服
			bool _isInTimerServer=false ;//是否在关闭服务器列表中
			int lasetServerId=Singleton<Game>.Instance.LastLoginServerId;//最后一次连Game的serverid
			
			// Each range is inclusive: "3,7" with last server id 5 matches. This loop runs outside
			// the try, so a range that int.Parse rejects or that has no comma throws out of
			// loadXml.
			for (int i=0;i<maintainServerStateList.Count;i++)
			{
				if(maintainServerStateList[i]==null) continue;
				string[] range=((string)maintainServerStateList[i]).Split(',');
				GameDebug.Log("  loginMain loadXml == range :"+maintainServerStateList[i]+",, lasetserver id =="+lasetServerId);
				
				if (lasetServerId >= (int.Parse(range[0])) && lasetServerId <= (int.Parse(range[1])))
				{ //玩家在关闭服务器列表中
					_isInTimerServer = true;
					break;
				}
			}
			
			// An id of 0 or less (no previous game login) is always allowed. Otherwise an id
			// outside every listed range is allowed; an id inside one gets the notice and stays blocked.
			if(lasetServerId<=0)
				_CanConnectPassport = true; //可以连接passport
			else if (!_isInTimerServer)
				_CanConnectPassport = true;
			else
			{
				// The last server falls in a listed range, so the notice is shown and the passport
				// stays blocked.
				MessageCase messageCase = new MessageCase();
				messageCase.ShowSingleBtn(ExlDataMgr.GetText(2000469), null);
				if (GameFps.GetInstance() != null)
				{
					GameFps.GetInstance().logPost("not connect passprot tan kuang 2222.");
				}
			}
		}

		GameDebug.Log("load xml _CanConnectPassport : " + _CanConnectPassport);
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("load xml _CanConnectPassport : " + _CanConnectPassport);
		}
	}

	public void SetCanConnectPassPort()
	{
		_CanConnectPassport = true;
	}

	public bool GetCanConnectPassPort()
	{
		return _CanConnectPassport;
	}

	/// <summary>
	/// Shows a one-button box on the "MyUI" layer's camera; pressing it calls TryConnectAgain_bw.
	/// </summary>
	void CreatMessageCase()
	{
		MessageCase messageCase = new MessageCase();

		GameObject obj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;

		if (obj != null)
		{
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(1), obj, delegate (object num)
			{
				TryConnectAgain_bw();
			});
		}
		IsHttpDnsNextIp = true;
	}

	/// <summary>
	/// Seconds either watchdog waits before acting.
	/// </summary>
	private const float PASSPORT_PROCESS_TIME = 40.0f;

	private bool _BeginPassportProcessWorking;

	private bool _BeginGameProcessWorking;

	/// <summary>
	/// Arms the passport watchdog with a full 40 s; StopProcessPassportServer cancels it.
	/// </summary>
	public void BeginProcessPassportServer()
	{
		_BeginPassportProcessWorking = true;
		_PassprotServerTime = PASSPORT_PROCESS_TIME;
		GameDebug.Log("====================BeginProcessPassportServer............");
	}

	public void StopProcessPassportServer()
	{
		_BeginPassportProcessWorking = false;
		_PassprotServerTime = PASSPORT_PROCESS_TIME;
		GameDebug.Log("====================StopProcessPassportServer............");
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginMain.StopProcessPassportServer LastLoginServerIp :" + Singleton<Game>.Instance.LastLoginServerIp + "    LastLoginServerPort" + Singleton<Game>.Instance.LastLoginServerPort + "   Game.Instance.IsLoginPassport() : " + Singleton<Game>.Instance.IsLoginPassport() + "   _step : " + _StepState);
		} 
	}
	/// <summary>
	/// After 40 s without being stopped: with TestLogin 1, the login UI and state are
	/// reinitialized. Then a passport login restarts at step 1, and otherwise ProcessLogin is
	/// paused and the game path runs through InitGameInfo. The watchdog ends after one firing.
	/// </summary>
	void ProcessPassportServer()
	{
		if (!_BeginPassportProcessWorking)
		{
			return;
		}

		_PassprotServerTime -= Time.deltaTime;

		if (_PassprotServerTime > 0)
		{
			return;
		}

		IsHttpDnsNextIp = true;

		GameDebug.Log("====================ProcessPassportServer.ReconnectProcessPassport............ + " + _PassprotServerTime);
		if (Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin") == 1)
		{
			if (LoginUI != null)
			{
				LoginUI.InitState();
			}
			InitGameLoginMain();
		}
		GameDebug.Log("====" + "ProcessPassportServer   LastLoginServerIp :" + Singleton<Game>.Instance.LastLoginServerIp + ",,LastLoginServerPort" + Singleton<Game>.Instance.LastLoginServerPort);
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("ProcessPassportServer.ReconnectProcessPassport............ + " + _PassprotServerTime + "  LastLoginServerIp :" + Singleton<Game>.Instance.LastLoginServerIp + "    LastLoginServerPort" + Singleton<Game>.Instance.LastLoginServerPort + "   Game.Instance.IsLoginPassport() : " + Singleton<Game>.Instance.IsLoginPassport());
		} 
		if (Singleton<Game>.Instance.IsLoginPassport())
		{
			ReLoginInvalidToken();
		}
		else
		{
			bol = false;
			InitGameInfo();
		}
		StopProcessPassportServer();
	}

	/// <summary>
	/// Step 3 when IsLoginPassport is true, otherwise step 4. Fresh counters make the first attempt
	/// about 0.1 s later.
	/// </summary>
	public void BeginProcessGameRightNow()
	{
		GameDebug.Log("   BeginProcessGameRightNow  BeginProcessGameRightNow   ");
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("BeginProcessGameRightNow  BeginProcessGameRightNow, Game.Instance.IsLoginPassport() :" + Singleton<Game>.Instance.IsLoginPassport());
		} 
		if (Singleton<Game>.Instance.IsLoginPassport())
		{
			_StepState = 3;
		}
		else
		{
			_StepState = 4;
		}
		_TryNum = 1;
		_WaitTime = 0.1f;
		bol = true;
	}

	/// <summary>
	/// Armed when the game server connects; it fires if StopProcessGameServer is not called within
	/// 40 s.
	/// </summary>
	public void BeginProcessGameServer()
	{
		_BeginGameProcessWorking = true;
		_PassprotServerTime = PASSPORT_PROCESS_TIME;
		GameDebug.Log("====================BeginProcessGameServer............");
	}

	public void StopProcessGameServer()
	{
		_BeginGameProcessWorking = false;
		_PassprotServerTime = PASSPORT_PROCESS_TIME;
		GameDebug.Log("====================StopProcessGameServer............");
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginMain.StopProcessGameServer LastLoginServerIp :" + GameIpConfig.LoginServerIp + "    LastLoginServerPort" + GameIpConfig.LoginServerPort + "   Game.Instance.IsLoginPassport() : " + Singleton<Game>.Instance.IsLoginPassport() + "   _step : " + _StepState);
		} 
	}
	/// <summary>
	/// On timeout it decrements _ConnectGameCount. Starting from 2, the first timeout leaves 1 and
	/// retries. The second leaves 0 and, with a passport login, falls back to LoginOldPassport.
	/// Without a passport login it keeps retrying step 4.
	/// </summary>
	void ProcessGameServer()
	{
		if (!_BeginGameProcessWorking)
		{
			return;
		}

		_PassprotServerTime -= Time.deltaTime;

		if (_PassprotServerTime > 0)
		{
			return;
		}
		StopProcessGameServer();
		GameDebug.Log("====================ProcessGameServer.ProcessGameServer............ + " + _PassprotServerTime);

		_ConnectGameCount--;
		if (_ConnectGameCount < 1 && Singleton<Game>.Instance.IsLoginPassport())
		{
			LoginOldPassport();

			return;
		}

		if (Singleton<Game>.Instance.IsLoginPassport())
		{
			_StepState = 3;
		}
		else
		{
			_StepState = 4;
		}
		_WaitTime = 0.1f;
		_TryNum = 1;
		bol = true;
	}

	/// <summary>
	/// Sets CheckSocketServerIp so the step-1 countdown does not run, pauses ProcessLogin, and
	/// shows the retry box.
	/// </summary>
	private void ReconnectProcessPassport()
	{
		GameDebug.Log("_TryNum : " + _TryNum + "   MAX_WAIT_COUNT : " + MAX_WAIT_COUNT);
		Singleton<Game>.Instance.CheckSocketServerIp = true;
		bol = false;
		_StepState = 1;

		CreatMessageCase();
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginMain. reConnect Passport Server create message Case");
		} 
	}

	private void ConnectGameServerCallBack_bw()
	{
		GameDebug.Log("=============Game服务器已经连接成功！：" + GameIpConfig.LoginServerIp + " : " + GameIpConfig.LoginServerPort);
		bol = false;
		BeginProcessGameServer();
	}

	/// <summary>
	/// Show progress text
	/// </summary>
	private void OnProgress(string text)
	{
		// The text is a translation key; a missing label is skipped.
		if (ProgressText != null)
		{
			ProgressText.text = ExlDataMgr.GetTranslation(text);
		}
	}

	/// <summary>
	/// Adds 3 plus the number of EMOVE walkers to TotalResCount, so 5 walkers add 8. The field is
	/// not reset here.
	/// </summary>
	private void InitResCompute()
	{
		TotalResCount += 2;
		beforePeopleList = CityMainManager.GetPeopleDataByType(EWalkPeopleType.EMOVE);
		if (beforePeopleList != null)
		{
			TotalResCount += beforePeopleList.Count;
		} 
		TotalResCount += 1;  
	}

	/// <summary>
	/// Needs Game's enter-game role info, which EnterGame gets from the server event, to register
	/// the role and server ids for local push messages.
	/// </summary>
	public void Loading()
	{
		slider.value = 0;
		AddValue = false;
		slider.gameObject.SetActive(true);
		if (LoginUI != null) LoginUI.setAllUnActive();
		LoginLoadingUI.gameObject.SetActive(true);
		LoginLoadingUI.GetComponent<LoadingUI>().Init();

		LocalPushManager.instance.SetAccountNameAndServiceName(Singleton<Game>.Instance.ays_EnterGame.roleInfo.role_id.ToString(), Singleton<Game>.Instance.ays_EnterGame.roleInfo.serverId.ToString());
		LocalPushManager.instance.SetOfflineTips();
	}

	/// <summary>
	/// With DataLoaderFlag 1, game data is cleared. When both loader flags are 1, the update step
	/// is skipped and Login runs directly. Otherwise Loadddd handles it: a pending hot update is
	/// consumed and enters the game, while any other case checks streaming assets. If no Loadddd
	/// exists, the update prefab is created first.
	/// </summary>
	private void InitGameInfo()
	{
		#region Test.
		if (GameDataLoaderConfig.DataLoaderFlag == 1)
		{
			Singleton<Game>.Instance.ClearData();
		}
		if (GameDataLoaderConfig.DataLoaderFlag == 1 && GameDataLoaderConfig.ResLoaderFlag == 1)
		{
			Login();
		}
		else
		{
			GameDebug.Log("检查更新");
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("check update Game.CheckVersionMgr.IsHotUpdate : " + Game.CheckVersionMgr.IsHotUpdate +"  Loadddd.Instance : "+Loadddd.Instance);
			} 
			GameDebug.Log("check update Game.CheckVersionMgr.IsHotUpdate : " + Game.CheckVersionMgr.IsHotUpdate);
			if (Loadddd.Instance != null)
			{
				if (Game.CheckVersionMgr.IsHotUpdate)
				{
					Game.CheckVersionMgr.IsHotUpdate = false;
					Loadddd.Instance.InitEnterGame();
				}
				else
				{
					Loadddd.Instance.CheckIfMoveStreamingAsset();
				}
			}
			else
			{
				GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_GD", false, true, true) as GameObject;
				GameObject obj = Instantiate(prefab);
				Singleton<GameDataLoader_bw>.Instance.flag = 2;
				Loadddd l = obj.GetComponent<Loadddd>();
				if (Game.CheckVersionMgr != null && Game.CheckVersionMgr.IsHotUpdate)
				{
					Game.CheckVersionMgr.IsHotUpdate = false;
					l.InitEnterGame();
				}
				else
				{
					l.CheckIfMoveStreamingAsset();
				}
			}
		}
		#endregion
	}

	private System.Collections.Generic.List<int> beforePeopleList;


	/// <summary>
	/// At or above waitSliderValue, each call starts another creeping coroutine; below it, clearing
	/// AddValue stops them all.
	/// </summary>
	private void SetProgress(float value, string text)
	{
		if (slider != null)
		{
			slider.value = value;
			if (slider.value >= Game.CheckVersionMgr.waitSliderValue)
			{
				AddValue = true;
				StartCoroutine(StartAddSliderValue());
			}
			else
			{
				AddValue = false;
			}
		}

		// An empty text leaves the current label text unchanged.
		if (text != string.Empty && ProgressText != null)
		{
			ProgressText.text = ExlDataMgr.GetTranslation(text);
			GameDebug.Log("--------------SetProgress  显示文字：" + ProgressText.text);
		}
	}

	/// <summary>
	/// The local index counts frames: every 4th frame adds 0.005. Going from 0.8 to 1.0 takes 40
	/// steps, about 160 frames.
	/// </summary>
	IEnumerator StartAddSliderValue()
	{
		int index = 0;
		while (AddValue)
		{
			index++;
			if (index >= 4)
			{
				index = 0;
				if (!AddSliderValue())
				{
					AddValue = false;
				}
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Returns false once the slider reaches 1, which ends the coroutine.
	/// </summary>
	bool AddSliderValue()
	{
		slider.value += 0.005f;
		if (slider.value >= 1f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Handler for the retry box. It resumes the current step with fresh counters.
	/// _ConnectGameCount is forced to 0, so in step 4 this restarts from the passport, and the next
	/// game watchdog timeout with a passport login falls back the same way.
	/// </summary>
	private void TryConnectAgain_bw()
	{
		Singleton<Game>.Instance.CheckSocketServerIp = false;
		bol = true;
		_WaitTime = 0.1f;
		_TryNum = 1;

		_ConnectGameCount = 0;

		if (_ConnectGameCount < 1 && _StepState == 4)
		{
			LoginOldPassport();
			return;
		}
	}

	/// <summary>
	/// Resumes the current step with fresh counters, leaving _ConnectGameCount unchanged.
	/// </summary>
	private void TryConnectAgainGameServer()
	{
		Singleton<Game>.Instance.CheckSocketServerIp = false;
		bol = true;
		_WaitTime = 0.1f;
		_TryNum = 1;
	}

	/// <summary>
	/// Set by ConnectCallBack_bw and cleared by Update after posting the version log once.
	/// </summary>
	private bool _SendConnectbackLogs;

	/// <summary>
	/// Passport connected: it marks CheckSocketServerIp so step 1 stops counting down, sends the
	/// version check, records the time, and starts fetching the resource list.
	/// </summary>
	private void ConnectCallBack_bw()
	{
		GameDebug.Log(" ---state == 1    ConnectCallBack_bw----");
		Singleton<Game>.Instance.CheckSocketServerIp = true;
		GameDebug.Log("发送版本验证信息" + GamePlayerConfig.ClientVersion);
		GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion);

		Singleton<Game>.Instance.CurrTime = Game.GetServerTimeMilliseconds();
		Singleton<Game>.Instance.BeginGetResList = true;

		_SendConnectbackLogs = true;
	}

	/// <summary>
	/// Moves to step 2 only when both loader flags are 1; otherwise GetServerVersion makes that
	/// move.
	/// </summary>
	private void CheckGetListSuccess()
	{
		GameDebug.Log("收到服务器列表");
		if (GameDataLoaderConfig.DataLoaderFlag == 1 && GameDataLoaderConfig.ResLoaderFlag == 1)
		{
			_StepState = 2;
		}
	}

	private void GetServerVersion()
	{
		GameDebug.Log("-----收到服务器版本-----");
		_StepState = 2;
	}

	/// <summary>
	/// Errors from InitQuest are logged and do not stop login. AuthType 1 restarts at step 1 for
	/// passport logins and otherwise goes straight to the game step. For other AuthTypes, TestLogin
	/// 1 shows the test login button, 0 auto-logs in or goes to the game step, and any other value
	/// does nothing.
	/// </summary>
	private void Login()
	{
		GameDebug.Log("LoginMain. Login, clinet auth type :" + Singleton<Game>.Instance.AuthType + "  isClickAgain : " + isClickAgain);
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginMain. Login, clinet auth type :" + Singleton<Game>.Instance.AuthType + "  isClickAgain : " + isClickAgain);
		} 
		try
		{
			InitQuest();
		}
		catch (System.Exception ex)
		{
			GameDebug.Log("LoginMain. Login, InitQuest error :" + ex.ToString());
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginMain. Login, InitQuest error :" + ex.ToString());
			} 
		}

		if (Singleton<Game>.Instance.AuthType == 1)
		{
			//连接游戏服务端失败，且连的passport，直接自动登录，已经换号不会进此处
			if (Singleton<Game>.Instance.IsLoginPassport())
			{
				ReLoginInvalidToken();
			}
			else
			{
				BeginProcessGameRightNow();
				StopProcessPassportServer();
			}
		}
		else
		{
			if (!isClickAgain)
			{
				int tempState = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");
				if (GameFps.GetInstance() != null)
				{
					GameFps.GetInstance().logPost("LoginMain. Login, clinet auth type :" + Singleton<Game>.Instance.AuthType + "  isClickAgain : " + isClickAgain+"   Game.Instance.IsLoginPassport() : "+Singleton<Game>.Instance.IsLoginPassport() + "   tempState : " + tempState);
				} 
				if (tempState == 1)
				{
					slider.value = 1;
					AddValue = false;
					slider.gameObject.SetActive(false);
					LoginLoadingUI.gameObject.SetActive(false);
					LoginUI.gameObject.SetActive(true);
					LoginUI.showTestLoginBtn();
					bol = false;
				}
				else if (tempState == 0)
				{
					if (GameFps.GetInstance() != null)
					{
						GameFps.GetInstance().logPost("LoginMain. Login, clinet auth type :" + Singleton<Game>.Instance.AuthType + "  isClickAgain : " + isClickAgain+"   Game.Instance.IsLoginPassport() : "+Singleton<Game>.Instance.IsLoginPassport());
					} 
					if (Singleton<Game>.Instance.IsLoginPassport())
					{
						LoginUI.AutoLogin();
						bol = false;
					}
					else
					{
                        BeginProcessGameRightNow();
						
						StopProcessPassportServer();
					}

				}
			}
			else
			{
				GameSendMsg.DeviceCodeGameLogin(1, InputSendLogin.value);
			}
		}
	}

	private void InitQuest()
	{
		Game.QuestMgr.Clear();
		Game.QuestMgr.InitEmpireQuestList();
	}

	public void NotescontactOnClickBtn()
	{
		Singleton<PluginMgr>.Instance.showFAQs();
	}

	/// <summary>
	/// Changes ServiceObj only when its active state differs from isOpen.
	/// </summary>
	public void IsOpenServiceObj(bool isOpen)
	{
		if (isOpen)
		{
			if (ServiceObj.activeSelf != isOpen)
			{
				ServiceObj.SetActive(true);
			}
		}
		else
		{
			if (ServiceObj.activeSelf == isOpen)
			{
				ServiceObj.SetActive(false);
			}
		}
	}

	private int TotalResCount;

	private GameObject _oldprefab;
	/// <summary>
	/// Opens the fixed privacy-statement address with the platform's default handler.
	/// </summary>
	public void OnClickPrivateStatement()
	{
		Application.OpenURL("http://privacy.brarovan.com/");
	}

}
