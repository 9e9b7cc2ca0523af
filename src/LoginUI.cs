/*
 * Drives the game's login screen for a Unity client: it picks a login route, sends the login
 * request and reacts to the server's replies. On session creation, SessionSuccess chooses passport
 * auth, device-code login, or GameLogin_Auto, which branches on Game.BindType (4 to 8, one per
 * external SDK path, else device code). Each SDK route either reuses a saved session JSON (if its
 * saved time is recent enough) or runs a fresh SDK login whose success callback saves a new
 * session and calls GameSendMsg.LoginByAccountBind. Server failures come back through events
 * hooked in OnEnable and lead to a forced SDK re-login or a token reset. The mc message box,
 * errorType and TestLoginState are shared between these callbacks.
 */
using UnityEngine;
using System.Collections;
using BattleWarShip.SDK;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour placed on the login UI; the inspector fields below must be assigned in the
/// scene, because the methods use them without null checks.
/// </summary>
public class LoginUI : MonoBehaviour
{

	/// <summary>
	/// These two inputs are declared here but no method of this class reads them.
	/// </summary>
	public UIInput UserNameLabValue;
	public UIInput ServerLabValue;

	/// <summary>
	/// Read by OnClickSwitchRegisterGameBtn; both must be non-empty before a username/password
	/// login is sent.
	/// </summary>
	public UIInput UserNameValue;
	public UIInput PasswordValue;

	/// <summary>
	/// These four panels are shown one at a time by the OnClick*Btn methods and setAllUnActive.
	/// </summary>
	public GameObject LoginSwitchRegisterUI;
	public GameObject LoginEnterGameUI;
	public GameObject LoginSelectServerUI;

	/// <summary>
	/// Holds the typed player id in test login; Start fills it from the saved PlayerID and
	/// inputChange mirrors every edit into curInputDevice.
	/// </summary>
	public UIInput DeviceTestValue;
	/// <summary>
	/// Holds "ip;port" text; GetIpPortLater fills it and OnClickEnterGameServerByInputIP splits it
	/// on ';'.
	/// </summary>
	public UIInput IpPortInput;
	public GameObject EnterGameBtn;
	public GameObject EnterGameByInputBtn;
	public GameObject LoginDeviceTestUI;

	public LoginMain MainLogin;
	public UISprite BiaoshiSpr;

	/// <summary>
	/// Set to true by the first OnClickGameLogin_Input; after that the button reconnects to the
	/// server instead of sending a new login.
	/// </summary>
	private bool isOnClickLogin = false;

	/// <summary>
	/// The id sent by DeviceCodeGameLogin(1, curInputDevice) in test login; it is kept in sync with
	/// DeviceTestValue.
	/// </summary>
	private string curInputDevice = string.Empty;

	/// <summary>
	/// Read from GamePlayerConfig "TestLogin"; 0 means normal login through GameLogin_Auto, any
	/// other value shows the test id and IP inputs.
	/// </summary>
	private int TestLoginState;

	/// <summary>
	/// Set by InitConnect and cleared by ConnectOver; Update is empty, so nothing else in this
	/// class reads it.
	/// </summary>
	private bool StartCountDown;

	public string playerID;

	/// <summary>
	/// Set by accountErrorCode to the BindType to retry (4 to 8) and read later by
	/// accountErrorCode2 when the message box button is pressed.
	/// </summary>
	private int errorType;

	/// <summary>
	/// The message box, created on first need in accountErrorCode and reused; each SDK callback
	/// hides it before going on.
	/// </summary>
	private MessageCase mc;

	/// <summary>
	/// _WaitTime is reset by InitConnect; these retry fields are not read elsewhere in this class.
	/// </summary>
	private float _WaitTime = 0.5f;

	private int _MaxWaitTime = 2;

	private int _TryNum = 1;


    /// <summary>
    /// Reads the in-memory cache first and falls back to PlayerPrefs, so a value saved in an
    /// earlier run is still found after restart.
    /// </summary>
    public string PlayerDeviceType {
        get {
            string value = Singleton<CacheDataManager>.Instance.GetCacheStringData("DeviceType");
            // On an empty cache the PlayerPrefs value is copied into the cache, even when it is
            // empty too, so later reads may repeat this fallback.
            if (string.IsNullOrEmpty(value)) {
                value = PlayerPrefs.GetString("DeviceType");
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("DeviceType", value);
            }
            return value;
        }
        set {
            // Writes both stores so the cache and PlayerPrefs never differ after a set.
            PlayerPrefs.SetString("DeviceType", value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("DeviceType", value);
        }

    }
    /// <summary>
    /// Same cache-then-PlayerPrefs pattern as PlayerDeviceType, under the "LoginUserName" key.
    /// </summary>
    public string PlayerPrefsUsername {
        get {
            string value = Singleton<CacheDataManager>.Instance.GetCacheStringData("LoginUserName");
            if (string.IsNullOrEmpty(value)) {
                value = PlayerPrefs.GetString("LoginUserName");
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("LoginUserName", value);
            }
            return value;
        }
        set {
            PlayerPrefs.SetString("LoginUserName", value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("LoginUserName", value);
        }
    }

    private string _loginPassword = string.Empty;

    /// <summary>
    /// The password lives only in the _loginPassword field for this object's lifetime; it is never
    /// read back from storage.
    /// </summary>
    public string PlayerPrefsPassWord {
        get {
            return _loginPassword;
        }
        set {
            _loginPassword = value;
            // Each set removes the "LoginPassword" PlayerPrefs key and blanks the cached copy, so
            // no password value remains in either store.
            PlayerPrefs.DeleteKey("LoginPassword");
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("LoginPassword", string.Empty);
        }
    }

	/// <summary>
	/// Handlers are attached only while the object is enabled and detached in OnDisable, so server
	/// events arriving while the UI is hidden do not reach it.
	/// </summary>
	void OnEnable()
	{
		Singleton<Game>.Instance.LoginGameLaterEvent += LoginGameLater;
		Singleton<Game>.Instance.GetIpPortLater += GetIpPortLater;
		Singleton<Game>.Instance.OnS2CLoginFailEvent += S2CLoginFail;
		Singleton<Game>.Instance.CreatSessionSuccess += SessionSuccess;

		Singleton<Game>.Instance.S2CFBAuthFailEvent += s2cAuthFBFail;
		Singleton<Game>.Instance.S2CAccountBindErrEvent += accountErrorCode;

		// Keeps curInputDevice equal to the text in DeviceTestValue on every edit.
		EventDelegate.Add(DeviceTestValue.onChange, this.inputChange);
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.LoginGameLaterEvent -= LoginGameLater;
		Singleton<Game>.Instance.GetIpPortLater -= GetIpPortLater;
		Singleton<Game>.Instance.OnS2CLoginFailEvent -= S2CLoginFail;
		Singleton<Game>.Instance.CreatSessionSuccess -= SessionSuccess;

		Singleton<Game>.Instance.S2CFBAuthFailEvent -= s2cAuthFBFail;
		Singleton<Game>.Instance.S2CAccountBindErrEvent -= accountErrorCode;
	}



	/// <summary>
	/// Reads TestLoginState before Start and before any event can fire, because SessionSuccess and
	/// GetIpPortLater branch on it.
	/// </summary>
	private void Awake()
	{
		TestLoginState = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");
	}


	// Use this for initialization
	void Start()
    {
        // Restores the last typed player id, cache first and then PlayerPrefs, and fills the test
        // input with it.
        playerID = Singleton<CacheDataManager>.Instance.GetCacheStringData("PlayerID");
        if (string.IsNullOrEmpty(playerID)) {
            playerID = PlayerPrefs.GetString("PlayerID");
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("PlayerID", playerID);
        }

		// Only a non-empty id is written back, so the input keeps its scene text when nothing was
		// saved.
		if (playerID != null && playerID != string.Empty)
		{
			DeviceTestValue.value = playerID;
			curInputDevice = playerID;
		}
	}




	/// <summary>
	/// Rereads the test flag and stores the device numbers and fixed device fields on Game before a
	/// login starts; it also clears isOnClickLogin so the next click sends a fresh login.
	/// </summary>
	public void InitState()
	{
		TestLoginState   = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");
		Singleton<Game>.Instance.devicecode = Singleton<PluginMgr>.Instance.GetDeviceNumber();
		Singleton<Game>.Instance.devicecode2 = Singleton<PluginMgr>.Instance.GetDeviceNumber2();
		GameDebug.Log("设备号 ： " + Singleton<Game>.Instance.devicecode);
		// The device type is always set to "Android" here, whatever the running platform.
		Singleton<Game>.Instance.deviceType = "Android";
		Singleton<Game>.Instance.deviceToken = string.Empty;
		this.isOnClickLogin = false;
	}

	/// <summary>
	/// With TestLoginState 0 the test panel is hidden; otherwise OnClickAutoLogin shows the test-id
	/// panel.
	/// </summary>
	public void showTestLoginBtn()
	{
		if (TestLoginState == 0)
		{
			LoginDeviceTestUI.SetActive(false);
		}
		else
		{
			OnClickAutoLogin();
		}
	}

	private void inputChange()
	{
		curInputDevice = DeviceTestValue.value;
	}

	public void AutoLogin()
	{
		GameLogin_Auto();
	}

	/// <summary>
	/// Picks the login route from Game.BindType and either reuses a saved session or starts an SDK
	/// login. Each SDK branch parses the session JSON, checks it has a token, an id and a non-zero
	/// save time, then compares the time with now; a fresh session is sent at once with
	/// LoginByAccountBind, a stale or incomplete one causes SDK logout and login. Any BindType
	/// other than 4 to 8 falls to device-code login.
	/// </summary>
	private void GameLogin_Auto()
	{
		GameDebug.Log(" ==GameLogin_Auto  Game.Instance.BindType ==  " + Singleton<Game>.Instance.BindType 
		              + ",,Game.Instance.LastLoginBingType: "+Singleton<Game>.Instance.LastLoginBingType);
		// A negative BindType means none is set yet, so the last used positive bind type is
		// restored, letting auto login reuse the previous route.
		if (Singleton<Game>.Instance.BindType < 0 && Singleton<Game>.Instance.LastLoginBingType > 0)
		{
			Singleton<Game>.Instance.BindType = Singleton<Game>.Instance.LastLoginBingType;
		}
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI. GameLogin_Auto :" + Singleton<Game>.Instance.BindType +", LastLoginBingType :"+Singleton<Game>.Instance.LastLoginBingType);
		}
		// BindType 4 uses LoginGameBySDK with three callbacks (success, fail, cancel); the other
		// routes use two.
		if (Singleton<Game>.Instance.BindType == 4)
		{
			SDKLoginSession sSION = new SDKLoginSession(Singleton<Game>.Instance.FBAccountSession);
				GameDebug.Log("Game.Instance.FBTokenGetTime ==" + sSION.GetTime  + ",,Game.Instance.FBAccountUserId==" + sSION.OrderId);

			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginUI.GameLogin_Auto FB login : " + sSION.OrderId);
			}

			// The && order checks Token and OrderId for emptiness before int.Parse runs on
			// GetTime.
			if (!string.IsNullOrEmpty(sSION.Token) && !string.IsNullOrEmpty(sSION.OrderId) && int.Parse(sSION.GetTime) != 0)
			{
				// Both sides are in seconds: now in milliseconds divided by 1000 against the saved
				// seconds. Example: saved "1000000" and now 16552001 seconds, which is above
				// 1000000 + 15552000, so the session counts as expired.
				if ((Game.GetLocaleUTCTimeMilliseconds()/1000) > int.Parse(sSION.GetTime) + 15552000L)
				{
					if (SpecialWarShips_SDK.Instance != null)
					{
						LittleLoading.Open(10f);
						SpecialWarShips_SDK.Instance.LogOutFB();
						SpecialWarShips_SDK.Instance.LoginGameBySDK(this.fbLoginSuccess, this.fbLoginFail, this.fbLoginCancel);
					}
				}
				else
				{
					// Reuses the saved token; the loading indicator is opened for 3 seconds here
					// against 10 for the SDK flows.
					LittleLoading.Open(3f);
					GameSendMsg.LoginByAccountBind(sSION.OrderId, sSION.Token, 4, 0L);
				}
			}
			else
			{
				// An incomplete session goes straight to SDK login without logging out first,
				// unlike the expired case above.
				if (SpecialWarShips_SDK.Instance != null)
				{
					LittleLoading.Open(10f);
					SpecialWarShips_SDK.Instance.LoginGameBySDK(this.fbLoginSuccess, this.fbLoginFail, this.fbLoginCancel);
				}
			}
		}
		else if (Singleton<Game>.Instance.BindType == 5)
		{
			SDKLoginSession sSION = new SDKLoginSession(Singleton<Game>.Instance.TwitterAccountSession);
			if (GameFps.GetInstance() != null)
			{
				GameFps.GetInstance().logPost("LoginUI.GameLogin_Auto twitter login : " + Singleton<Game>.Instance.BindType);
			}
			GameDebug.Log("TwitterTokenGetTime==" + sSION.GetTime + 
				          ",,Game.Instance.TwitterAccountUId==" + sSION.OrderId);
			// Twitter sessions also need TokenSecret, because the server payload carries both
			// token and secret.
			if (!string.IsNullOrEmpty(sSION.Token) && !string.IsNullOrEmpty(sSION.OrderId) &&
			    !string.IsNullOrEmpty(sSION.TokenSecret) && int.Parse(sSION.GetTime) != 0)
			{

				if ((Game.GetLocaleUTCTimeMilliseconds()/1000) > int.Parse(sSION.GetTime) + 15552000L)
				{
					if (SpecialWarShips_SDK.Instance != null)
					{
						LittleLoading.Open(10f);
						SpecialWarShips_SDK.Instance.TwitterLogout();
						SpecialWarShips_SDK.Instance.StartTwitterLogin(this.TwitterLoginSuccess, this.TwitterLoginFail);
					}
				}
				else
				{
					LittleLoading.Open(3f);

					// The token and secret are packed as JSON {"token":…,"tokenSecret":…} and sent
					// in the token argument of LoginByAccountBind.
					string jsonP = string.Empty;
					JsonData jdP = new JsonData();
					jdP["token"] = sSION.Token;
					jdP["tokenSecret"] = sSION.TokenSecret;
					jsonP = jdP.ToJson();

					GameSendMsg.LoginByAccountBind(sSION.OrderId, jsonP, 5, 0L);
				}
			}
			else
			{
				if (SpecialWarShips_SDK.Instance != null)
				{
					LittleLoading.Open(10f);
					SpecialWarShips_SDK.Instance.TwitterLogout();
					SpecialWarShips_SDK.Instance.StartTwitterLogin(this.TwitterLoginSuccess, this.TwitterLoginFail);
				}
			}
		}
		else if (Singleton<Game>.Instance.BindType == 6)
		{
			SDKLoginSession sSION = new SDKLoginSession(Singleton<Game>.Instance.WeChatBindSession);
				GameDebug.Log("Game.Instance.WeChat TokenGetTime ==" + sSION.GetTime + ",," + "Game.Instance.WeChat AccountUserId==" + sSION.OrderId);
			// This route also needs a positive GetUserId, which is passed as the last
			// LoginByAccountBind argument instead of 0.
			if (!string.IsNullOrEmpty(sSION.Token) && !string.IsNullOrEmpty(sSION.OrderId) && int.Parse(sSION.GetTime) != 0 &&  sSION.GetUserId > 0)
			{
				// The limit here is 15811200 seconds and the time is parsed with long.Parse,
				// unlike the other branches.
				if ((Game.GetLocaleUTCTimeMilliseconds()/1000) > long.Parse(sSION.GetTime) + 15811200L)
				{
					if (SpecialWarShips_SDK.Instance != null)
					{
						LittleLoading.Open(10f);
						// SDK login runs only when IsClientValid reports the client app; otherwise
						// message -127065 is pushed and no login is sent.
						if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.WeChat))
						{
							SpecialWarShips_SDK.Instance.LogOutWeChat();
							SpecialWarShips_SDK.Instance.LoginByWeChat(this.LoginWeChatSuccess, this.LoginWeChatFail);
						}
						else
						{
							GameDebug.Log("------------需要wechat client-------------");
							Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
						}
					}
				}
				else
				{
					LittleLoading.Open(3f);
					GameSendMsg.LoginByAccountBind(sSION.OrderId, sSION.Token, 6,sSION.GetUserId);
				}
			}
			else
			{
				if (SpecialWarShips_SDK.Instance != null)
				{
					LittleLoading.Open(10f);
					if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.WeChat))
					{
						SpecialWarShips_SDK.Instance.LogOutWeChat();
						SpecialWarShips_SDK.Instance.LoginByWeChat(this.LoginWeChatSuccess, this.LoginWeChatFail);
					}
					else
					{
						GameDebug.Log("------------需要wechat client-------------");
						Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
					}
				}
			}
		}
		else if (Singleton<Game>.Instance.BindType == 7) //QQ
        {
            SDKLoginSession sSION = new SDKLoginSession(Singleton<Game>.Instance.QQBindSession);
				GameDebug.Log("QQ TokenGetTime ==" + sSION.GetTime + ",,"+"QQ AccountUserId==" + sSION.OrderId);
			if (!string.IsNullOrEmpty(sSION.Token) && !string.IsNullOrEmpty(sSION.OrderId) && int.Parse(sSION.GetTime) != 0)
			{
				// This route uses the smallest limit, 259200 seconds after the saved time.
				if ((Game.GetLocaleUTCTimeMilliseconds()/1000) > int.Parse(sSION.GetTime) + 259200L)
				{
					if (SpecialWarShips_SDK.Instance != null)
					{
						if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.QQ))
						{
							LittleLoading.Open(10f);
							SpecialWarShips_SDK.Instance.LogOutQQ();
							SpecialWarShips_SDK.Instance.LoginByQQ(this.LoginQQSuccess, this.LoginQQFail);
						}
						else
						{
							GameDebug.Log("------------需要qq client-------------");
							Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
						}
					}
				}
				else
				{
					LittleLoading.Open(3f);
					GameSendMsg.LoginByAccountBind(sSION.OrderId, sSION.Token, 7, 0L);
				}
			}
			else
			{
				if (SpecialWarShips_SDK.Instance != null)
				{
					if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.QQ))
					{
						LittleLoading.Open(10f);
						SpecialWarShips_SDK.Instance.LogOutQQ();
						SpecialWarShips_SDK.Instance.LoginByQQ(this.LoginQQSuccess, this.LoginQQFail);
					}
					else
					{
						GameDebug.Log("------------需要qq client-------------");
						Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
					}
				}
			}
		}
        else if (Singleton<Game>.Instance.BindType == 8) //OPPO
        {
            // BindType 8 keeps no saved session check and always runs the SDK login.
            if (SpecialWarShips_SDK.Instance != null)
            {
                LittleLoading.Open(10f);
                SpecialWarShips_SDK.Instance.LoginByOPPO(this.LoginOPPPOSuccess, this.LoginOPPPOFail);
            }
        }
        else
		{
			// Device-code login with mode 1 and no explicit id.
			GameSendMsg.DeviceCodeGameLogin(1);
		}
	}


	/// <summary>
	/// Called by the SDK after a successful login: hides the message box and account panel, saves a
	/// new session with the current time in seconds so later auto logins can reuse it, then sends
	/// the bind login with BindType 7.
	/// </summary>
	private void LoginQQSuccess(string opendId, string token)
	{
		GameDebug.Log("LoginQQSuccess mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		LoginMain.Instance.SetAccountUIPanel(false);
		
		SDKLoginSession pSession = new SDKLoginSession();
		pSession.Token = token;
		pSession.OrderId = opendId;
		// The time is stored as a decimal string, because GameLogin_Auto parses it back with
		// int.Parse.
		pSession.GetTime = (Game.GetLocaleUTCTimeMilliseconds()/1000) + string.Empty;
		Singleton<Game>.Instance.QQBindSession = pSession.GetSessionJson();

		LittleLoading.Open(3f);
		
		GameSendMsg.LoginByAccountBind(opendId, token, 7, 0L);
	}
	
	/// <summary>
	/// Closes the message box and shows the account panel again so the player can pick another
	/// login.
	/// </summary>
	private void LoginQQFail(string error)
	{
		GameDebug.Log("LoginQQFail mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI QQ LoginFail");
		}
		GameDebug.Log("==========login QQ fail=======");
		LoginMain.Instance.SetAccountUIPanel(true);
	}


    /// <summary>
    /// Same flow as LoginQQSuccess but saves into OPPOBindSession and sends BindType 8.
    /// </summary>
    private void LoginOPPPOSuccess(string ssoid, string token)
    {
        GameDebug.Log("LoginOPPPOSuccess mc== " + mc);
        if (mc != null)
        {
            mc.DisableMessageBox();
        }
        LoginMain.Instance.SetAccountUIPanel(false);

        SDKLoginSession pSession = new SDKLoginSession();
        pSession.Token = token;
        pSession.OrderId = ssoid;
        pSession.GetTime = (Game.GetLocaleUTCTimeMilliseconds() / 1000) + string.Empty;
        Singleton<Game>.Instance.OPPOBindSession = pSession.GetSessionJson();

        LittleLoading.Open(3f);

        GameSendMsg.LoginByAccountBind(ssoid, token, 8, 0L);
    }

    /// <summary>
    /// Same recovery as LoginQQFail for the BindType 8 route.
    /// </summary>
    private void LoginOPPPOFail(string error)
    {
        GameDebug.Log("LoginOPPOFail mc== " + mc);
        if (mc != null)
        {
            mc.DisableMessageBox();
        }
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("LoginUI OPPO LoginFail");
        }
        GameDebug.Log("==========login OPPO fail=======");
        LoginMain.Instance.SetAccountUIPanel(true);
    }

	/// <summary>
	/// Builds the refresh URL from the saved session's OrderId and Refresh_Token and starts
	/// getRefresh.
	/// </summary>
	private void wechat_refreshToken()
	{
		SDKLoginSession pSession = new SDKLoginSession(Singleton<Game>.Instance.WeChatBindSession);
		GameDebug.Log("LoginUI  wechat_refreshToken ：" + pSession.Refresh_Token + ",, OrderId=="+pSession.OrderId);
		string url = string.Format(refreshUrl,pSession.OrderId,pSession.Refresh_Token);
		StartCoroutine(getRefresh(url));
	}

	private const string refreshUrl = "https://api.weixin.qq.com/sns/oauth2/refresh_token?appid={0}&grant_type=refresh_token&refresh_token={1}";
	/// <summary>
	/// Requests a token refresh; on a network error or an "errcode" key in the reply it falls back
	/// to a full SDK login via getWechat.
	/// </summary>
	IEnumerator getRefresh(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		if (www.error == null)
		{
			GameDebug.Log("   getRefresh success");
			JSONObject ret = JSONConvert.DeserializeObject(www.text);
			
			if (ret.ContainsKey("errcode"))
			{
				// error msg
				GameDebug.Log(" erroe msg :" + (string)ret["errcode"]);
				getWechat();
			}
			else
			{
				SDKLoginSession pSession = new SDKLoginSession(Singleton<Game>.Instance.WeChatBindSession);
				string openId = (string)ret["openid"];
				string accessToken = (string)ret["access_token"];
				string refresh_token = (string)ret["refresh_token"];
				
				// The new tokens are used only when the returned openid matches the saved OrderId;
				// on a mismatch nothing is sent and the loading indicator is not reopened.
				if (pSession.OrderId == openId)
				{
					SDKLoginSession sessions = new SDKLoginSession();
					sessions.OrderId = openId;
					sessions.Token = accessToken;
					sessions.Refresh_Token = refresh_token;
					// The original GetTime is kept, so the expiry check in GameLogin_Auto still
					// counts from the first login.
					sessions.GetTime = pSession.GetTime;
					
					Singleton<Game>.Instance.WeChatBindSession = sessions.GetSessionJson();
										
					LittleLoading.Open(3f);

					GameSendMsg.LoginByAccountBind(sessions.OrderId, sessions.Token, 6, 0L);
				}
				
			}
		}
		else
		{
			GameDebug.Log("   getRefresh error:" + www.error);
			getWechat();
		}
	}

	/// <summary>
	/// Unlike the BindType 6 branches above, this does not check SpecialWarShips_SDK.Instance for
	/// null before use.
	/// </summary>
	private void getWechat()
	{
		LittleLoading.Open(10f);
		if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.WeChat))
		{
			SpecialWarShips_SDK.Instance.LogOutWeChat();
			SpecialWarShips_SDK.Instance.LoginByWeChat(this.LoginWeChatSuccess, this.LoginWeChatFail);
		}
		else
		{
			GameDebug.Log("------------需要wechat client-------------");
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
		}
	}

	/// <summary>
	/// Saves openId, token and refresh token with the current time, so auto login can reuse them
	/// and wechat_refreshToken can refresh them.
	/// </summary>
	private void LoginWeChatSuccess(string opendId, string token,string refresh_token)
	{
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		LoginMain.Instance.SetAccountUIPanel(false);
		
		SDKLoginSession pSession = new SDKLoginSession();
		pSession.Token = token;
		pSession.OrderId = opendId;
		pSession.Refresh_Token = refresh_token;
		pSession.GetTime = (Game.GetLocaleUTCTimeMilliseconds()/1000) + string.Empty;
		Singleton<Game>.Instance.WeChatBindSession = pSession.GetSessionJson();
		GameDebug.Log("==========login weichat success=======");
		LittleLoading.Open(3f);

		GameSendMsg.LoginByAccountBind(opendId, token, 6, 0L);
	}
	
	/// <summary>
	/// Unlike fbLoginFail, the loading indicator is left open here.
	/// </summary>
	private void LoginWeChatFail(string error)
	{
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI.weichat LoginFail");
		}
		GameDebug.Log("==========login weichat fail=======");
		LoginMain.Instance.SetAccountUIPanel(true);
	}
	
	/// <summary>
	/// Saves the Facebook-route session for BindType 4 and sends the user id and access token to
	/// the server.
	/// </summary>
	private void fbLoginSuccess(string userId, string accessToken)
	{
		GameDebug.Log("LoginUI fbLoginSuccess mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		LoginMain.Instance.SetAccountUIPanel(false);
		
		SDKLoginSession pSession = new SDKLoginSession();
		pSession.Token = accessToken;
		pSession.OrderId = userId;
		pSession.GetTime = (Game.GetLocaleUTCTimeMilliseconds()/1000) + string.Empty;
		Singleton<Game>.Instance.FBAccountSession = pSession.GetSessionJson();

		LittleLoading.Open(3f);

		GameSendMsg.LoginByAccountBind(userId, accessToken, 4, 0L);
	}
	
	/// <summary>
	/// The loading indicator is closed first, then the message box, and the account panel is shown
	/// again.
	/// </summary>
	private void fbLoginFail()
	{
		LittleLoading.Close();
		GameDebug.Log("LoginUI fbLoginFail mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI.fbLoginFail");
		}
		GameDebug.Log("==========login facebook fail=======");
		LoginMain.Instance.SetAccountUIPanel(true);
	}
	
	/// <summary>
	/// Cancel is handled like failure, with a different log line.
	/// </summary>
	private void fbLoginCancel()
	{
		LittleLoading.Close();
		GameDebug.Log("LoginUI fbLoginCancel mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		GameDebug.Log("==========login facebook Cancel=======");
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI.fbLoginCancel");
		}
		LoginMain.Instance.SetAccountUIPanel(true);
	}
	
	/// <summary>
	/// Saves token and secret in TwitterAccountSession, then sends both packed as JSON, matching
	/// the saved-session path in GameLogin_Auto.
	/// </summary>
	private void TwitterLoginSuccess(string userId, string token, string tokenSecret)
	{
		GameDebug.Log("LoginUI TwitterLoginSuccess mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		LoginMain.Instance.SetAccountUIPanel(false);
		
		SDKLoginSession pSession = new SDKLoginSession();
		pSession.Token = token;
		pSession.OrderId = userId;
		pSession.TokenSecret = tokenSecret;
		pSession.GetTime = (Game.GetLocaleUTCTimeMilliseconds()/1000) + string.Empty;
		Singleton<Game>.Instance.TwitterAccountSession = pSession.GetSessionJson();

		LittleLoading.Open(3f);

		string jsonP = string.Empty;
		JsonData jdP = new JsonData();
		jdP["token"] = token;
		jdP["tokenSecret"] = tokenSecret;
		jsonP = jdP.ToJson();

		GameSendMsg.LoginByAccountBind(userId, jsonP, 5, 0L);

	}
	
	/// <summary>
	/// Closes loading, hides the message box and returns to the account panel; the error is only
	/// logged.
	/// </summary>
	private void TwitterLoginFail(string error)
	{
		LittleLoading.Close();
		GameDebug.Log("LoginUI TwitterLoginFail mc== " + mc);
		if (mc != null)
		{
			mc.DisableMessageBox();
		}
		GameDebug.Log("TwitterLoginFail  code=" + error);
		
		LoginMain.Instance.SetAccountUIPanel(true);
	}


	/// <summary>
	/// Called when the server rejects the SDK auth, and by S2CLoginFail on -10012: it forces a new
	/// SDK login for the current BindType and stops the passport process.
	/// </summary>
	private void s2cAuthFBFail(int failType)
	{
		LittleLoading.Close();
		GameDebug.Log("==========LoginUI S2CAuthFBFail=======failType==" + failType);
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI.s2cAuthFBFail : " + Singleton<Game>.Instance.BindType);
		}
		loginPlatform(Singleton<Game>.Instance.BindType);
		if (LoginMain.Instance != null)
		{
			LoginMain.Instance.StopProcessPassportServer();
		}
	}

	/// <summary>
	/// Discards the saved session for the given route (4 to 8), logs out of that SDK and starts a
	/// new login. Clearing the session first means a later GameLogin_Auto cannot reuse the rejected
	/// token. Other values do nothing.
	/// </summary>
	private void loginPlatform(int platform)
	{
		if (platform == 4)//fb
		{
			if (SpecialWarShips_SDK.Instance != null)
			{
				Singleton<Game>.Instance.FBAccountSession = string.Empty;
				SpecialWarShips_SDK.Instance.LogOutFB();
				SpecialWarShips_SDK.Instance.LoginGameBySDK(this.fbLoginSuccess, this.fbLoginFail, this.fbLoginCancel);
			}
		}
		else if (platform == 5)//twitter
		{
			if (SpecialWarShips_SDK.Instance != null)
			{
				Singleton<Game>.Instance.TwitterAccountSession = string.Empty;
				SpecialWarShips_SDK.Instance.TwitterLogout();
				SpecialWarShips_SDK.Instance.StartTwitterLogin(this.TwitterLoginSuccess, this.TwitterLoginFail);
			}
			
		}
		else if (platform == 6)//weixin
		{
			if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid( cn.sharesdk.unity3d.PlatformType.WeChat))
			{
				Singleton<Game>.Instance.WeChatBindSession = string.Empty;
				SpecialWarShips_SDK.Instance.LogOutWeChat();
				SpecialWarShips_SDK.Instance.LoginByWeChat(this.LoginWeChatSuccess, this.LoginWeChatFail);
			}
			else
			{
				GameDebug.Log("------------需要wechat client-------------");
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
			}
		}
		else if (platform == 7)//qq
		{
			// This route logs out but does not clear QQBindSession, so the old session stays until
			// LoginQQSuccess overwrites it.
			if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(cn.sharesdk.unity3d.PlatformType.QQ))
			{
				SpecialWarShips_SDK.Instance.LogOutQQ();
				SpecialWarShips_SDK.Instance.LoginByQQ(this.LoginQQSuccess, this.LoginQQFail);
			}
			else
			{
				GameDebug.Log("------------需要qq client-------------");
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127065, false);
			}
		}
        else if (platform == 8)//OPPO
        {
            if (SpecialWarShips_SDK.Instance != null)
            {
                Singleton<Game>.Instance.OPPOBindSession = string.Empty;
                SpecialWarShips_SDK.Instance.OPPO_LogOut();
                SpecialWarShips_SDK.Instance.LoginByOPPO(this.LoginOPPPOSuccess, this.LoginOPPPOFail);
            }
        }
	}

	/// <summary>
	/// Handles an account-binding error from the server: stops the passport process, records which
	/// route to retry and shows a one-button message whose button calls accountErrorCode2.
	/// </summary>
	private void accountErrorCode(net_pb.S2CAccountErrCode ays)
	{
		if (LoginMain.Instance != null)
		{
			LoginMain.Instance.StopProcessPassportServer();
		}
		LittleLoading.Close();
		GameDebug.Log("LoginUI accountErrorCode code ==" + ays.code);
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI  accountErrorCode : " + ays.code + ",,Game.Instance.BindType == " + Singleton<Game>.Instance.BindType);
		}
		// code maps to errorType = code + 3, for example code 3 gives errorType 6, which later
		// calls loginPlatform(6). Other codes leave errorType at its previous value.
		if (ays.code == 1)
		{
			errorType = 4;
		}
		else if (ays.code == 2)
		{
			errorType = 5;
		}
		else if (ays.code == 3)
		{
			errorType = 6;
		}
		else if (ays.code == 4)
		{
			errorType = 7;
		}
        else if (ays.code == 5)
        {
            errorType = 8;
        }
		// With a bindName the message formats text 2000461 with loginName and bindName; otherwise
		// text 2000462 is shown.
		if (!string.IsNullOrEmpty(ays.bindName))
		{
			string str = string.Format(ExlDataMgr.GetText(2000461),ays.loginName,ays.bindName);
			// mc is created once and reused, so the SDK callbacks can later close this same box.
			if (mc == null)
			{
				mc = new MessageCase();
			}
			if (mc != null)
			{
				mc.ShowSingleBtn(str,null,this.accountErrorCode2,null,null, true, true);
			}
		}
		else
		{
			if (mc == null)
			{
				mc = new MessageCase();
			}
			if (mc != null)
			{
				mc.ShowSingleBtn(ExlDataMgr.GetText(2000462), null, this.accountErrorCode2, null, null, true, true);
			}
		}
	}

	/// <summary>
	/// Runs when the error message button is pressed and retries login on the route saved in
	/// errorType.
	/// </summary>
	private void accountErrorCode2(object obj)
	{
		if (errorType == 4)
		{
			loginPlatform(4);
		}
		else if (errorType == 5)
		{
			loginPlatform(5);
		}
		else if (errorType == 6)
		{
			loginPlatform(6);
		}
		else if (errorType == 7)
		{
			loginPlatform(7);
		}
        else if (errorType == 8)
        {
            loginPlatform(8);
        }
	}

	/// <summary>
	/// Test login button: the first click saves the typed id and sends a login; later clicks
	/// reconnect to the server and let ClickAgainCallBack restart the version check.
	/// </summary>
	private void OnClickGameLogin_Input()
	{
    
        // An empty id shows text 2 and returns without changing isOnClickLogin.
        if (this.DeviceTestValue.value == string.Empty)
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(2), null);
            return;
        }
		if (!isOnClickLogin)
		{
			isOnClickLogin = true;
			LittleLoading.Open(10f);
            PlayerPrefs.SetString("PlayerID", this.DeviceTestValue.value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("PlayerID", this.DeviceTestValue.value);

            // In passport mode the device-code login is sent only when BindType is 1; other
            // BindTypes send nothing here.
            if (Singleton<Game>.Instance.IsLoginPassport())
            {
                if (Singleton<Game>.Instance.BindType == 1)
                {
                    GameSendMsg.DeviceCodeGameLogin(1, curInputDevice);
                }
            }
            else
            {
                if (LoginMain.Instance != null)
                {
                    LoginMain.Instance.BeginProcessGameRightNow();
                }
            }
		}
		else
		{
			LittleLoading.Open(10f);
			//因为登陆后，客户端会主动与服务端断开连接而进入设备码录入界面，
			//当返回登录游戏界面的时候.与服务端重新建立，登陆游戏，或者通过上次服务端IP和端口直接登陆游戏，
			//（因为返回登陆游戏界面，客户端又会主动提交断开服务端连接）
			//为解决此问题，将客户端连接服务端的时候，设定回调方法。
			//目前选用的方法是，客户再度直接点击登录游戏，此时重新重连服务端，重新请求登录，是、登录游戏流程合理，使客户端人员不容易产生误解。
			try
			{
				if (LoginMain.Instance != null)
				{
					// Reconnects through LoginMain when it exists; otherwise the socket is closed,
					// reset and reopened directly, and any exception is only logged.
					LoginMain.Instance.ProcessConnectServer(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, this.ClickAgainCallBack);
				}
				else
				{
					Game.ClientNetWork.SocketClose();
					Game.ClientNetWork.StreamReset();
					Game.ClientNetWork.SocketConnect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, this.ClickAgainCallBack);
				}

			}
			catch (System.Exception ex)
			{
				Debug.Log("---client socket close error ==== " + ex);
			}
		}
	}

	/// <summary>
	/// Sends a GET request and only logs the error or the reply text.
	/// </summary>
	IEnumerator Get(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		
		if (www.error != null)
		{
			GameDebug.Log("LoginUI.get 795 url : " + url + "  error is :" + www.error);
		}
		else
		{   
			GameDebug.Log("LoginUI.get 795 url : " + url + "   request result :" + www.text);
		}
	}



	/// <summary>
	/// Connection callback for the repeated click: marks the retry on LoginMain and starts again
	/// from the version check.
	/// </summary>
	private void ClickAgainCallBack()
	{
		MainLogin.isClickAgain = true;
        GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion);
	}

	/// <summary>
	/// Username/password login: both fields must be non-empty, then they are stored through the
	/// properties and sent as device-code login mode 2.
	/// </summary>
	private void OnClickSwitchRegisterGameBtn()
	{
		if (this.UserNameValue.value == string.Empty || this.PasswordValue.value == string.Empty)
		{
			MessageCase mc = new MessageCase();
			mc.ShowSingleBtn(ExlDataMgr.GetText(2), null);
			return;
		}
        // The username is written to PlayerPrefs and the cache; the password is kept only in
        // memory by its setter.
        PlayerPrefsUsername = this.UserNameValue.value;
        PlayerPrefsPassWord = this.PasswordValue.value;
		Singleton<Game>.Instance.RoleName = PlayerPrefsUsername;
		Singleton<Game>.Instance.Rolepwd = PlayerPrefsPassWord;
		GameSendMsg.DeviceCodeGameLogin(2, Singleton<Game>.Instance.RoleName, Singleton<Game>.Instance.Rolepwd);
	}

	/// <summary>
	/// -10012 is handled as an SDK auth failure and leads to re-login; -10023 resets the saved
	/// login; other codes only stop the passport process and are logged.
	/// </summary>
	private void S2CLoginFail(int errorCode)
	{
		GameDebug.Log("LoginUi.ProcessErrorCode10023 error code : " + errorCode);
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUi.ProcessErrorCode10023 error code : " + errorCode);
		}
		if (LoginMain.Instance != null)
		{
			LoginMain.Instance.StopProcessPassportServer();
		}
		if (errorCode == -10012)
		{
			s2cAuthFBFail(Singleton<Game>.Instance.BindType);
		}
		else if (errorCode == -10023)
		{
			ProcessErrorCode10023();
		}
	}

	/// <summary>
	/// Clears the last bind type and last server so the next auto login does not reuse them, then
	/// asks LoginMain to log in again.
	/// </summary>
	private void ProcessErrorCode10023()
	{
		Singleton<Game>.Instance.LastLoginBingType = -1;
		Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
		Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
		if (MainLogin != null)
		{
			MainLogin.ReLoginInvalidToken();
		}
	}

	/// <summary>
	/// After login completes, enters the chosen server when switching servers, else the last used
	/// server.
	/// </summary>
	private void LoginGameLater()
	{
		LittleLoading.Close();
		if (Singleton<Game>.Instance.IsOnClickSwtichServer)
		{
			GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.SwitchServerId);
		}
		else
		{
			GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId);
		}
	}




	/// <summary>
	/// Once server IP/port are known, the test-id input is hidden; normal mode starts the game at
	/// once, while test mode shows the IP input filled with the current login address.
	/// </summary>
	private void GetIpPortLater()
	{
		this.DeviceTestValue.gameObject.SetActive(false);
		this.EnterGameBtn.gameObject.SetActive(false);

		if (TestLoginState == 0)
		{
			if (LoginMain.Instance != null)
			{
				LoginMain.Instance.BeginProcessGameRightNow();
			}
		}
		else
		{
			this.IpPortInput.gameObject.SetActive(true);
			this.EnterGameByInputBtn.gameObject.SetActive(true);
			// Written as "ip;port", the form that OnClickEnterGameServerByInputIP splits.
			IpPortInput.value = GameIpConfig.LoginServerIp + ";" + GameIpConfig.LoginServerPort ;

			// With ByCheckPackage the IP input is hidden and submitted straight away, and the
			// loading bar is reset to 0 and shown.
			if (LoginMain.ByCheckPackage)
			{
				IpPortInput.gameObject.SetActive(false);
				EnterGameByInputBtn.gameObject.SetActive(false);
				OnClickEnterGameServerByInputIP();
				
				MainLogin.LoginLoadingUI.SetActive(true);
				MainLogin.slider.value = 0f;
				MainLogin.slider.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// In test passport mode the typed "ip;port" replaces the login address before the game process
	/// starts.
	/// </summary>
	private void OnClickEnterGameServerByInputIP()
	{
		if (TestLoginState != 0 && GamePlayerConfig.IsLoginPassport == 1)
		{
			// Exactly two parts are needed: "host;9000" sets both, while text with no ';' or two
			// of them changes nothing.
			string[] process = IpPortInput.value.Split(';');
			if (process.Length == 2)
			{
				GameIpConfig.LoginServerIp = process[0];
				try
				{
					// A port that is not a number or falls outside 0 to 65535 fails ushort.Parse;
					// the error is only logged and the IP stays changed while the port keeps its
					// old value.
					GameIpConfig.LoginServerPort = ushort.Parse(process[1]);
				}
				catch
				{
					Debug.Log("port is error");
				}
			}
		}
		
		if (LoginMain.Instance != null)
		{
			LoginMain.Instance.BeginProcessGameRightNow();
		}

	}

	private void ConnectGameServerCallBack_bw()
	{
		GameDebug.Log("=============服务器已经连接成功！：" + GameIpConfig.LoginServerIp + " : " + GameIpConfig.LoginServerPort);
	}

	/// <summary>
	/// Resets the retry counters and sets StartCountDown; ConnectOver clears it.
	/// </summary>
	public void InitConnect()
	{
		_WaitTime = 0.0f;
		_TryNum = 1;
		StartCountDown = true;
	}

	private void ConnectOver()
	{
		StartCountDown = false;
	}

	private void Update()
	{
	}

	public void TryConnectAgain()
	{
		InitConnect();
	}

	/// <summary>
	/// Runs when the server session is created: ends the connect wait, then sends auth in passport
	/// mode or when AuthType is 1, otherwise starts the normal or test login.
	/// </summary>
	public void SessionSuccess()
	{
		ConnectOver();
		GameDebug.Log("@@@@@@@@@@@@@@@@@@@@@@@@----SessionSuccess");
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("LoginUI.Get SessionSuccess");
		}
		if (Singleton<Game>.Instance.IsLoginPassport())
		{
			GameSendMsg.LoginGameAuth_bw();
		}
		else if (Singleton<Game>.Instance.AuthType == 1)
		{
			GameSendMsg.LoginGameAuth_bw();
		}
		else
		{
			GameDebug.Log("----get SessionSuccess----Game.Instance.BindType : "+Singleton<Game>.Instance.BindType
			              +",,,Game.Instance.LastLoginBingType :" +Singleton<Game>.Instance.LastLoginBingType);
			// Normal mode runs the BindType routing; test mode sends the typed id only when
			// BindType is 1.
			if (TestLoginState == 0)
			{
				GameLogin_Auto();
			}
			else
			{
				if (Singleton<Game>.Instance.BindType == 1)
				{
					GameSendMsg.DeviceCodeGameLogin(1, curInputDevice);
				}
			}
		}
	}
	/// <summary>
	/// Enters the last used server with a 10-second loading indicator.
	/// </summary>
	public void OnClickEnterGame()
	{
		LittleLoading.Open(10f);
		GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId);
	}

	/// <summary>
	/// Shows only the username/password panel.
	/// </summary>
	public void OnClickSwitchBtn()
	{
		this.LoginEnterGameUI.SetActive(false);
		this.LoginSelectServerUI.SetActive(false);
		this.LoginSwitchRegisterUI.SetActive(true);
		this.LoginDeviceTestUI.SetActive(false);
	}

	public void OnclickSwitchServerBtn()
	{	
		this.LoginEnterGameUI.SetActive(false);
		this.LoginSwitchRegisterUI.SetActive(false);
		this.LoginSelectServerUI.SetActive(true);
		this.LoginDeviceTestUI.SetActive(false);
	}
	
	public void OnClickSwitchEnterBtn()
	{
		this.LoginEnterGameUI.SetActive(true);
		this.LoginSwitchRegisterUI.SetActive(false);
		this.LoginSelectServerUI.SetActive(false);
		this.LoginDeviceTestUI.SetActive(false);
	}

	/// <summary>
	/// Shows the test-id panel with its enter button and hides the IP input, the reverse of what
	/// GetIpPortLater does.
	/// </summary>
	public void OnClickAutoLogin()
	{
		this.LoginEnterGameUI.SetActive(false);
		this.LoginSwitchRegisterUI.SetActive(false);
		this.LoginSelectServerUI.SetActive(false);
		this.LoginDeviceTestUI.SetActive(true);
		this.EnterGameBtn.gameObject.SetActive(true);
		this.EnterGameByInputBtn.gameObject.SetActive(false);
		this.DeviceTestValue.gameObject.SetActive(true);
		this.IpPortInput.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides all four login panels.
	/// </summary>
	public void setAllUnActive()
	{
		this.LoginEnterGameUI.SetActive(false);
		this.LoginSwitchRegisterUI.SetActive(false);
		this.LoginSelectServerUI.SetActive(false);
		this.LoginDeviceTestUI.SetActive(false);
	}

}
