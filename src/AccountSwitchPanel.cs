/*
 * Switches the player's game account to one from a third-party login (Facebook, Twitter, WeChat,
 * QQ or OPPO) through the SDK wrapper and the game server. Init sets which platform buttons show
 * for the client channel and stores the open flag. A switch click then either stores the bind type
 * on Game and re-logs in through LoginMain, or runs the SDK login. The SDK's success callback
 * stores a session JSON on Game and sends C2SAccountSwitch. The server's reply reaches
 * accountSwitch, which opens the warning window; OnClickSingleOKBind then resets Game and reloads
 * the Login scene, using curBindType, curOpenFlag and state along the way.
 */
using BattleWarShip.SDK;
using cn.sharesdk.unity3d;
using LitJson;
using System;
using UnityEngine;

public class AccountSwitchPanel : ComponentBase
{
	public GameObject WarningWindows;

	public UILabel WarningDesLab;

	public GameObject NormalBtns;

	public GameObject ToBindBtn;

	public GameObject AllBtnObj;

	public GameObject NotCNBtn;

	public GameObject CNBtn;

	public UIButton FBBoundBtn;

	public UILabel FBBoundBtnLabel;

	public UIButton TwitterBoundBtn;

	public UILabel TwitterBoundBtnLab;

	public UIButton More_TwitterBoundBtn;

	public UIButton QQBoundBtn;

	public UILabel QQBoundBtnLab;

	public UIButton More_QQBoundBtn;

	public UILabel More_QQBoundBtnLab;

	public UIButton WeChatBoundBtn;

	public UILabel WeChatBoundBtnLab;

	public UIButton More_WeChatBoundBtn;

	public UILabel More_WeChatBoundBtnLab;

	public UIButton OPPOBoundBtn;

	public UILabel OPPOBoundBtnLab;

	public GameObject MorePlatfromObj;

	/// <summary>
	/// Platform code of the last switch button clicked: 4, 5, 6, 7 or 8. OnClickOKBtn and
	/// OnClickSingleOKBind read it later to repeat or commit that same platform.
	/// </summary>
	private int curBindType;

	/// <summary>
	/// A value of 0 makes switch clicks run the SDK login and makes close go through WorldUIMain. A
	/// value of 1 makes them re-log in and close through LoginMain. Any other value makes switch
	/// clicks and the close button do nothing.
	/// </summary>
	private int curOpenFlag;

	/// <summary>
	/// Set by accountSwitch to 1 when the server reply has result 1, otherwise to 0.
	/// OnClickSingleOKBind only performs the switch when it is 1.
	/// </summary>
	private int state;

	/// <summary>
	/// Subscribes only while the panel is active, so server replies reach it only when it is
	/// visible.
	/// </summary>
	private void OnEnable()
	{
		Singleton<Game>.Instance.OnS2CAccountSwitchEvent += new Game.OnS2CAccountSwitch(accountSwitch);
	}

	private void OnDisable()
	{
		// Removing a newly built delegate still works, because C# delegates compare equal by
		// target and method.
		Singleton<Game>.Instance.OnS2CAccountSwitchEvent -= new Game.OnS2CAccountSwitch(accountSwitch);
	}

	/// <summary>
	/// Must run before any click handler, since it sets curOpenFlag. It may be called again to
	/// reset the buttons, and it also collapses the extra-platform list.
	/// </summary>
	public void Init(int openFlag = 0)
	{
		curOpenFlag = openFlag;
		// By default OPPO is hidden and Twitter disabled; only channel 6 shows the OPPO button
		// again.
		if (OPPOBoundBtn != null)
		{
			OPPOBoundBtn.gameObject.SetActive(false);
		}
		if (TwitterBoundBtn != null)
		{
			TwitterBoundBtn.isEnabled = false;
		}
		if (More_TwitterBoundBtn != null)
		{
			More_TwitterBoundBtn.isEnabled = false;
		}
		if (GamePlayerConfig.ClientChannel == 4)
		{
			if (AllBtnObj != null)
			{
				AllBtnObj.SetActive(false);
			}
			CNBtn.SetActive(true);
			NotCNBtn.SetActive(false);
			if (WeChatBoundBtn != null)
			{
				WeChatBoundBtn.isEnabled = true;
			}
			if (More_WeChatBoundBtn != null)
			{
				More_WeChatBoundBtn.isEnabled = true;
			}
		}
		else if (GamePlayerConfig.ClientChannel == 6)
		{
			if (AllBtnObj != null)
			{
				AllBtnObj.SetActive(false);
			}
			if (CNBtn != null)
			{
				CNBtn.SetActive(false);
			}
			if (NotCNBtn != null)
			{
				NotCNBtn.SetActive(true);
			}
			if (FBBoundBtn != null)
			{
				FBBoundBtn.gameObject.SetActive(false);
			}
			if (TwitterBoundBtn != null)
			{
				TwitterBoundBtn.gameObject.SetActive(false);
			}
			if (OPPOBoundBtn != null)
			{
				OPPOBoundBtn.gameObject.SetActive(true);
				// On channel 6 the OPPO button is visible but not clickable, and its label is
				// tinted grey to match.
				OPPOBoundBtn.isEnabled = false;
			}
			if (OPPOBoundBtnLab != null)
			{
				OPPOBoundBtnLab.color = new Color(0.5647059f, 0.5647059f, 0.5647059f);
			}
		}
		else
		{
			if (AllBtnObj != null)
			{
				AllBtnObj.SetActive(true);
			}
			if (CNBtn != null)
			{
				CNBtn.SetActive(false);
			}
			if (NotCNBtn != null)
			{
				NotCNBtn.SetActive(true);
			}
			if (FBBoundBtn != null)
			{
				FBBoundBtn.gameObject.SetActive(true);
			}
			if (TwitterBoundBtn != null)
			{
				TwitterBoundBtn.gameObject.SetActive(true);
			}
			if (OPPOBoundBtn != null)
			{
				OPPOBoundBtn.gameObject.SetActive(false);
			}
			if (WeChatBoundBtn != null)
			{
				WeChatBoundBtn.isEnabled = false;
			}
			if (More_WeChatBoundBtn != null)
			{
				More_WeChatBoundBtn.isEnabled = false;
			}
		}
		// Collapses the expanded platform list on each Init, so the panel always reopens with the
		// short list.
		if (MorePlatfromObj.activeSelf)
		{
			MorePlatfromObj.SetActive(false);
		}
		// QQ is disabled and greyed on every channel, whatever branch ran above.
		QQBoundBtn.isEnabled = false;
		QQBoundBtnLab.color = Color.gray;
		More_QQBoundBtn.isEnabled = false;
		More_QQBoundBtnLab.color = Color.gray;
		// This check runs after the channel branch and overrides its WeChat state. For example,
		// channel 1 goes through the else branch, which disables WeChat, and is then re-enabled
		// here. Channels 3 and 5 are the only ones left disabled.
		if (GamePlayerConfig.ClientChannel != 3 && GamePlayerConfig.ClientChannel != 5)
		{
			WeChatBoundBtn.isEnabled = true;
			More_WeChatBoundBtn.isEnabled = true;
			// All four sprite states are set to the same sprite, so the button looks the same when
			// hovered, pressed or disabled.
			WeChatBoundBtn.normalSprite = "TY_anniu1_lan";
			WeChatBoundBtn.hoverSprite = "TY_anniu1_lan";
			WeChatBoundBtn.pressedSprite = "TY_anniu1_lan";
			WeChatBoundBtn.disabledSprite = "TY_anniu1_lan";
			WeChatBoundBtnLab.text = ExlDataMgr.GetText(2000447);
		}
		else
		{
			WeChatBoundBtn.isEnabled = false;
			WeChatBoundBtnLab.color = Color.gray;
			More_WeChatBoundBtn.isEnabled = false;
			More_WeChatBoundBtnLab.color = Color.gray;
		}
	}

	/// <summary>
	/// Handles the server reply to C2SAccountSwitch. Both outcomes open the warning window with the
	/// bind row instead of the normal buttons. Only result 1 sets state to 1 and fills the text
	/// with the reply's serverName, roleName and roleLevel.
	/// </summary>
	private void accountSwitch(net_pb.S2CAccountChange info)
	{
		// Closes the loading indicator that the SDK success callbacks opened just before sending
		// the request.
		LittleLoading.Close();
		if (info.result == 1)
		{
			state = 1;
			WarningWindows.SetActive(true);
			WarningDesLab.text = string.Format(ExlDataMgr.GetText(2000307), info.serverName, info.roleName, info.roleLevel);
			NormalBtns.SetActive(false);
			ToBindBtn.SetActive(true);
		}
		else
		{
			state = 0;
			WarningWindows.SetActive(true);
			WarningDesLab.text = string.Format(ExlDataMgr.GetText(2000308));
			NormalBtns.SetActive(false);
			ToBindBtn.SetActive(true);
		}
	}

	/// <summary>
	/// The other switch handlers follow the same pattern. With curOpenFlag 1 it re-logs in with the
	/// chosen type. With 0 it checks the current bind type, then runs the SDK login, whose callback
	/// sends the switch request.
	/// </summary>
	public void OnClickSwitchAccount()
	{
		curBindType = 4;
		GameDebug.Log("--------switchpanel 切换账号--curOpenFlag==" + curOpenFlag);
		if (curOpenFlag == 1)
		{
			Singleton<Game>.Instance.BindType = 4;
			// The last login type, server IP and port are cleared, so ReLoginInvalidToken starts
			// without them.
			Singleton<Game>.Instance.LastLoginBingType = -1;
			Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
			Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
			if (LoginMain.Instance != null)
			{
				LoginMain.Instance.ReLoginInvalidToken();
			}
		}
		else
		{
			if (curOpenFlag != 0)
			{
				return;
			}
			// The switch is allowed only when the account is already bound with type 4 to 7. Any
			// other BindType opens the warning text 2000306 with the normal buttons instead.
			if (Singleton<Game>.Instance.BindType == 4 || Singleton<Game>.Instance.BindType == 5 || Singleton<Game>.Instance.BindType == 6 || Singleton<Game>.Instance.BindType == 7)
			{
				// With isTestBuy set, the SDK is skipped and the request is sent at once with
				// fixed values.
				if (!SdkforWin.isTestBuy)
				{
					if (SpecialWarShips_SDK.Instance != null)
					{
						// Logs out of the SDK first, then logs in; the result arrives in
						// LoginSuccess or LoginFail.
						SpecialWarShips_SDK.Instance.LogOutFB();
						SpecialWarShips_SDK.Instance.LoginGameBySDK(LoginSuccess, LoginFail, null);
					}
				}
				else
				{
					GameSendMsg.C2SAccountSwitch(4, "userId105", string.Empty);
				}
			}
			else
			{
				WarningWindows.SetActive(true);
				WarningDesLab.text = ExlDataMgr.GetText(2000306);
				NormalBtns.SetActive(true);
				ToBindBtn.SetActive(false);
			}
		}
	}

	public void OnClickSwitchTwitterAccount()
	{
		curBindType = 5;
		GameDebug.Log("--------switchpanel 切换账号 ttwitter--curOpenFlag==" + curOpenFlag);
		if (curOpenFlag == 1)
		{
			Singleton<Game>.Instance.BindType = 5;
			Singleton<Game>.Instance.LastLoginBingType = -1;
			Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
			Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
			if (LoginMain.Instance != null)
			{
				LoginMain.Instance.ReLoginInvalidToken();
			}
		}
		else
		{
			if (curOpenFlag != 0)
			{
				return;
			}
			if (Singleton<Game>.Instance.BindType == 4 || Singleton<Game>.Instance.BindType == 5 || Singleton<Game>.Instance.BindType == 6 || Singleton<Game>.Instance.BindType == 7)
			{
				GameDebug.Log("------------开始切换twitter-------------");
				if (!SdkforWin.isTestBuy)
				{
					SpecialWarShips_SDK.Instance.TwitterLogout();
					SpecialWarShips_SDK.Instance.StartTwitterLogin(TwitterLoginSuccess, TwitterLoginFail);
				}
				else
				{
					// The test path calls the success callback directly. That callback closes this
					// indicator and opens a new one before sending.
					LittleLoading.Open(3f);
					TwitterLoginSuccess("userId118", "accountToken", "accountToken");
				}
			}
			else
			{
				WarningWindows.SetActive(true);
				WarningDesLab.text = ExlDataMgr.GetText(2000306);
				NormalBtns.SetActive(true);
				ToBindBtn.SetActive(false);
			}
		}
	}

	public void OnClickSwitchWeChatAccount()
	{
		curBindType = 6;
		GameDebug.Log("--------switchpanel 切换账号 wechat--curOpenFlag==" + curOpenFlag);
		if (curOpenFlag == 1)
		{
			Singleton<Game>.Instance.BindType = 6;
			Singleton<Game>.Instance.LastLoginBingType = -1;
			Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
			Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
			if (LoginMain.Instance != null)
			{
				LoginMain.Instance.ReLoginInvalidToken();
			}
		}
		else
		{
			if (curOpenFlag != 0)
			{
				return;
			}
			if (Singleton<Game>.Instance.BindType == 4 || Singleton<Game>.Instance.BindType == 5 || Singleton<Game>.Instance.BindType == 6 || Singleton<Game>.Instance.BindType == 7)
			{
				GameDebug.Log("------------开始切换wechat-------------");
				if (!SdkforWin.isTestBuy)
				{
					// WeChat login goes ahead only if ShareSDK reports a valid WeChat client.
					// Otherwise the player is shown message -127065, and no request is sent.
					if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(PlatformType.WeChat))
					{
						SpecialWarShips_SDK.Instance.LogOutWeChat();
						SpecialWarShips_SDK.Instance.LoginByWeChat(weChatLoginSuccess, weChatLoginFail);
					}
					else
					{
						GameDebug.Log("------------需要wechat client-------------");
						Singleton<MessageTotalMgr>.Instance.PushMessage(-127065);
					}
				}
				else
				{
					LittleLoading.Open(3f);
					GameSendMsg.C2SAccountSwitch(6, "userId118", "accountToken");
				}
			}
			else
			{
				WarningWindows.SetActive(true);
				WarningDesLab.text = ExlDataMgr.GetText(2000306);
				NormalBtns.SetActive(true);
				ToBindBtn.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds a session from the SDK result and stores its JSON in Game.WeChatBindSession. It then
	/// sends switch type 6 with the openId and access token, while a 3-second loading indicator
	/// waits for accountSwitch.
	/// </summary>
	private void weChatLoginSuccess(string userId, string token, string refresh_token)
	{
		LittleLoading.Close();
		SDKLoginSession sDKLoginSession = new SDKLoginSession();
		sDKLoginSession.Token = token;
		sDKLoginSession.Refresh_Token = refresh_token;
		sDKLoginSession.OrderId = userId;
		// Integer division turns milliseconds into whole seconds as a string; for example, 5,250
		// ms becomes "5".
		sDKLoginSession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000L + string.Empty;
		Singleton<Game>.Instance.WeChatBindSession = sDKLoginSession.GetSessionJson();
		LittleLoading.Open(3f);
		GameSendMsg.C2SAccountSwitch(6, userId, token);
		GameDebug.Log("------------WeChat LoginSuccess,,opendId ==" + userId);
	}

	/// <summary>
	/// On failure only the loading indicator is closed, so the panel stays as it was and no request
	/// is sent.
	/// </summary>
	private void weChatLoginFail(string error)
	{
		LittleLoading.Close();
		GameDebug.Log("------------WeChat Login Fail==" + error);
	}

	public void OnClickSwitchQQAccount()
	{
		curBindType = 7;
		GameDebug.Log("--------switchpanel 切换账号 QQ--curOpenFlag==" + curOpenFlag);
		if (curOpenFlag == 1)
		{
			Singleton<Game>.Instance.BindType = 7;
			Singleton<Game>.Instance.LastLoginBingType = -1;
			Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
			Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
			if (LoginMain.Instance != null)
			{
				LoginMain.Instance.ReLoginInvalidToken();
			}
		}
		else
		{
			if (curOpenFlag != 0)
			{
				return;
			}
			if (Singleton<Game>.Instance.BindType == 4 || Singleton<Game>.Instance.BindType == 5 || Singleton<Game>.Instance.BindType == 6 || Singleton<Game>.Instance.BindType == 7)
			{
				GameDebug.Log("------------开始切换 QQ-------------");
				if (!SdkforWin.isTestBuy)
				{
					// Uses the same client check as WeChat, and falls back to the same message
					// -127065.
					if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(PlatformType.QQ))
					{
						SpecialWarShips_SDK.Instance.LogOutQQ();
						SpecialWarShips_SDK.Instance.LoginByQQ(qqLoginSuccess, qqChatLoginFail);
					}
					else
					{
						GameDebug.Log("------------需要qq client-------------");
						Singleton<MessageTotalMgr>.Instance.PushMessage(-127065);
					}
				}
				else
				{
					LittleLoading.Open(3f);
					GameSendMsg.C2SAccountSwitch(6, "userId118", "accountToken");
				}
			}
			else
			{
				WarningWindows.SetActive(true);
				WarningDesLab.text = ExlDataMgr.GetText(2000306);
				NormalBtns.SetActive(true);
				ToBindBtn.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Like the WeChat callback, but QQ gives no refresh token. It stores QQBindSession and sends
	/// switch type 7.
	/// </summary>
	private void qqLoginSuccess(string opendId, string token)
	{
		LittleLoading.Close();
		SDKLoginSession sDKLoginSession = new SDKLoginSession();
		sDKLoginSession.OrderId = opendId;
		sDKLoginSession.Token = token;
		sDKLoginSession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000L + string.Empty;
		Singleton<Game>.Instance.QQBindSession = sDKLoginSession.GetSessionJson();
		LittleLoading.Open(3f);
		GameSendMsg.C2SAccountSwitch(7, opendId, token);
		GameDebug.Log("------------QQ LoginSuccess,,opendId ==" + opendId);
	}

	private void qqChatLoginFail(string error)
	{
		LittleLoading.Close();
		GameDebug.Log("------------QQ Login Fail ==" + error);
	}

	public void OnClickSwitchOppo()
	{
		curBindType = 8;
		GameDebug.Log("--------switchpanel 切换账号 oppo--curOpenFlag==" + curOpenFlag);
		if (curOpenFlag == 1)
		{
			Singleton<Game>.Instance.BindType = 8;
			Singleton<Game>.Instance.LastLoginBingType = -1;
			Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
			Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
			if (LoginMain.Instance != null)
			{
				LoginMain.Instance.ReLoginInvalidToken();
			}
		}
		else
		{
			if (curOpenFlag != 0)
			{
				return;
			}
			if (Singleton<Game>.Instance.BindType == 4 || Singleton<Game>.Instance.BindType == 5 || Singleton<Game>.Instance.BindType == 6 || Singleton<Game>.Instance.BindType == 7)
			{
				GameDebug.Log("------------开始切换 OPPO-------------");
				if (!SdkforWin.isTestBuy)
				{
					// OPPO has no logout step or client check before its SDK login.
					SpecialWarShips_SDK.Instance.LoginByOPPO(LoginOPPPOSuccess, LoginOPPPOFail);
				}
				else
				{
					LittleLoading.Open(3f);
					GameSendMsg.C2SAccountSwitch(6, "userId118", "accountToken");
				}
			}
			else
			{
				WarningWindows.SetActive(true);
				WarningDesLab.text = ExlDataMgr.GetText(2000306);
				NormalBtns.SetActive(true);
				ToBindBtn.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Stores OPPOBindSession and sends switch type 8 with the ssoid and token.
	/// </summary>
	private void LoginOPPPOSuccess(string ssoid, string token)
	{
		LittleLoading.Close();
		SDKLoginSession sDKLoginSession = new SDKLoginSession();
		sDKLoginSession.Token = token;
		sDKLoginSession.OrderId = ssoid;
		sDKLoginSession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000L + string.Empty;
		Singleton<Game>.Instance.OPPOBindSession = sDKLoginSession.GetSessionJson();
		LittleLoading.Open(3f);
		GameSendMsg.C2SAccountSwitch(8, ssoid, token);
		GameDebug.Log("------------OPPO LoginSuccess,,session.id ==" + ssoid);
	}

	private void LoginOPPPOFail(string error)
	{
		LittleLoading.Close();
		GameDebug.Log("==========switch OPPO fail=======");
	}

	/// <summary>
	/// This Facebook callback sends switch type 4. Unlike the others, it stamps GetTime with server
	/// time instead of local UTC time.
	/// </summary>
	private void LoginSuccess(string userId, string accountToken)
	{
		LittleLoading.Close();
		SDKLoginSession sDKLoginSession = new SDKLoginSession();
		sDKLoginSession.Token = accountToken;
		sDKLoginSession.OrderId = userId;
		sDKLoginSession.GetTime = Game.GetServerTimeMilliseconds() / 1000L + string.Empty;
		Singleton<Game>.Instance.FBAccountSession = sDKLoginSession.GetSessionJson();
		LittleLoading.Open(3f);
		GameSendMsg.C2SAccountSwitch(4, userId, accountToken);
		GameDebug.Log("login fb success : " + userId);
		// The extra log post is made only when a GameFps instance exists.
		if (GameFps.GetInstance() != null)
		{
			GameFps.GetInstance().logPost("login fb success : " + userId);
		}
	}

	private void LoginFail()
	{
		LittleLoading.Close();
		GameDebug.Log("------------登录fb失败-------------");
	}

	/// <summary>
	/// Stores TwitterAccountSession including the token secret. Unlike the other platforms, the
	/// server's token argument is a JSON object, for example {"token":"a","tokenSecret":"b"}.
	/// </summary>
	private void TwitterLoginSuccess(string userId, string token, string tokenSecret)
	{
		LittleLoading.Close();
		SDKLoginSession sDKLoginSession = new SDKLoginSession();
		sDKLoginSession.Token = token;
		sDKLoginSession.TokenSecret = tokenSecret;
		sDKLoginSession.OrderId = userId;
		sDKLoginSession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000L + string.Empty;
		Singleton<Game>.Instance.TwitterAccountSession = sDKLoginSession.GetSessionJson();
		LittleLoading.Open(3f);
		string empty = string.Empty;
		JsonData jsonData = new JsonData();
		jsonData["token"] = token;
		jsonData["tokenSecret"] = tokenSecret;
		empty = jsonData.ToJson();
		GameSendMsg.C2SAccountSwitch(5, userId, empty);
	}

	private void TwitterLoginFail(string error)
	{
		LittleLoading.Close();
		GameDebug.Log("------------绑定twitter失败,,==" + error);
	}

	public void OnClickShowAll()
	{
		MorePlatfromObj.SetActive(true);
	}

	private void CloseMorePlatfromWindows()
	{
		MorePlatfromObj.SetActive(false);
	}

	/// <summary>
	/// Confirm button on the warning window. With state 0 it only closes the window. With state 1
	/// it copies curBindType into Game.BindType for types 4 to 7; type 8 leaves BindType as it was.
	/// </summary>
	public void OnClickSingleOKBind()
	{
		if (state == 0)
		{
			CloseWindows();
			return;
		}
		if (curBindType == 4)
		{
			Singleton<Game>.Instance.BindType = 4;
		}
		else if (curBindType == 5)
		{
			Singleton<Game>.Instance.BindType = 5;
		}
		else if (curBindType == 6)
		{
			Singleton<Game>.Instance.BindType = 6;
		}
		else if (curBindType == 7)
		{
			Singleton<Game>.Instance.BindType = 7;
		}
		// Clears the remembered login, auth type and entered-game flag. Local data is cleared
		// before InitGame_bw rebuilds state, and then the Login scene is loaded with
		// IsOnClickFBAccount set.
		Singleton<Game>.Instance.LastLoginBingType = -1;
		Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
		Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
		Singleton<Game>.Instance.AuthType = 0;
		Singleton<Game>.Instance._EnterGamed = false;
		Singleton<Game>.Instance.ClearLocalData_bw();
		GC.Collect();
		Singleton<Game>.Instance.InitGame_bw();
		Singleton<Game>.Instance.IsOnClickSwtichServer = false;
		Singleton<Game>.Instance.IsOnClickFBAccount = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
	}

	/// <summary>
	/// Repeats the SDK login for curBindType behind a 20-second loading indicator, which the
	/// success or failure callbacks close. A curBindType outside 4 to 8 only opens the indicator.
	/// </summary>
	public void OnClickOKBtn()
	{
		LittleLoading.Open(20f);
		if (curBindType == 4)
		{
			SpecialWarShips_SDK.Instance.LogOutFB();
			SpecialWarShips_SDK.Instance.LoginGameBySDK(LoginSuccess, LoginFail, null);
		}
		else if (curBindType == 5)
		{
			SpecialWarShips_SDK.Instance.TwitterLogout();
			SpecialWarShips_SDK.Instance.StartTwitterLogin(TwitterLoginSuccess, TwitterLoginFail);
		}
		else if (curBindType == 6)
		{
			if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(PlatformType.WeChat))
			{
				SpecialWarShips_SDK.Instance.LogOutWeChat();
				SpecialWarShips_SDK.Instance.LoginByWeChat(weChatLoginSuccess, weChatLoginFail);
			}
			else
			{
				GameDebug.Log("------------需要wechat client-------------");
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127065);
			}
		}
		else if (curBindType == 7)
		{
			if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(PlatformType.QQ))
			{
				SpecialWarShips_SDK.Instance.LogOutQQ();
				SpecialWarShips_SDK.Instance.LoginByQQ(qqLoginSuccess, qqChatLoginFail);
			}
			else
			{
				GameDebug.Log("------------需要qq client-------------");
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127065);
			}
		}
		else if (curBindType == 8)
		{
			SpecialWarShips_SDK.Instance.LoginByOPPO(LoginOPPPOSuccess, LoginOPPPOFail);
		}
	}

	public void OnClickCancelBtn()
	{
		LittleLoading.Close();
		CloseWindows();
	}

	/// <summary>
	/// Hides the window and both button rows and empties the text, so the next opening starts
	/// blank.
	/// </summary>
	private void CloseWindows()
	{
		WarningWindows.SetActive(false);
		WarningDesLab.text = string.Empty;
		NormalBtns.SetActive(false);
		ToBindBtn.SetActive(false);
	}

	/// <summary>
	/// Closes the panel through whichever owner opened it, as curOpenFlag records.
	/// </summary>
	public void OnClickCloseBtn()
	{
		if (curOpenFlag == 0)
		{
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
		else if (curOpenFlag == 1 && LoginMain.Instance != null)
		{
			LoginMain.Instance.SetAccountSwitchUIPanel(false);
		}
	}
}
