// The login through the game's own network layer (Game.ClientNetWork), its request senders
// (GameSendMsg) and its reply handlers (GameProcessMsg), against the game server stand-in
// (stubs/GameServer) started here on free 127.0.0.1 ports. Replies are handed to the handlers by
// Game.ProCessMsg, as the frame loop (Global.Update) does.
using System;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class LoginTests : GameSession
{
	public LoginTests()
	{
		Singleton<Game>.Instance.ClientRoleInfo = new PBRoleInfo();
		// as the game's start reads it (Game.InitGameClient): this build's platform makes it a test-buy
		// one, whose account screens sign in with no SDK
		SdkforWin.InitBaseInfo();
	}

	[Fact]
	public void SettingsPointEveryServerAndAddressAtThisMachine()
	{
		Singleton<GameClientConfig>.Instance.Init();
		Assert.Equal("127.0.0.1", GameIpConfig.LocalServerIp);
		Assert.Equal("127.0.0.1", GameIpConfig.LoginServerIp);
		Assert.Equal(0, Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin"));
		foreach (Type type in new[] { typeof(GameHttpUrlConfig), typeof(SdkforWin), typeof(BattleWarShip.SDK.SDKManager) })
		{
			foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			{
				string url = field.GetValue(null) as string;
				if (url != null && url.StartsWith("http"))
				{
					Assert.StartsWith("http://127.0.0.1:", url);
				}
			}
		}
	}

	[Fact]
	public void LoginEntersTheGameWithTheRoleFromTheServer()
	{
		Passport("device-login-test");
		// the server list's choice (SelectServerUI.OnClickServer), which the entry ends
		Singleton<Game>.Instance._ServerID = StandInServer.SERVER_ID;
		long roleId = Auth();
		Assert.Equal(0, Singleton<Game>.Instance._ServerID);

		Assert.True(Singleton<Game>.Instance.CInfo.Session > 0);
		Assert.Equal(StandInServer.SERVER_ID, Singleton<Game>.Instance.ClientRoleInfo.serverId);
		Assert.Equal(StandInServer.SERVER_NAME, Singleton<Game>.Instance.ays_EnterGame.server_name);
		Assert.Same(Singleton<Game>.Instance.ClientRoleInfo, Singleton<Game>.Instance.ays_EnterGame.roleInfo);
		Assert.Contains(Singleton<Game>.Instance.ays_EnterGame.city_info.building_info, b => b.id == 1 && !b.is_empty);
		// the session is followed by the server time request; its answer sets the game's clock
		Assert.True(Pump(() => Game.GetServerTimeMilliseconds() > 0));
		Assert.True(roleId > 0);
	}

	[Fact]
	public void SameDeviceGetsItsRoleBackAndAnotherDeviceANewOne()
	{
		Passport("device-role-a");
		long first = Auth();

		Passport("device-role-a");
		Assert.Equal(first, Singleton<Game>.Instance.HavaRoleId[StandInServer.SERVER_ID]);
		Assert.Equal(first, Auth());

		Passport("device-role-b");
		Assert.NotEqual(first, Auth());
	}

	/// <summary>
	/// The after-enter-game answers hand the account's carriers, submarines, daily missions, bag and
	/// carrier equipment to the managers and, at the end, save the game server's port; a warship
	/// built before is there again on the next entry.
	/// </summary>
	[Fact]
	public void AfterEnteringTheManagersHoldTheAccountsState()
	{
		EnterGame("device-after-enter");
		Assert.True(Pump(() => Singleton<Game>.Instance.LastLoginServerPort == Server.GamePort.ToString()));
		Assert.NotNull(Game.CVMgr.GetCVInfoByProduceId(FleetHandlers.FIRST_CV_PRODUCE_ID));
		Assert.Single(Game.SubmarineMgr.SubmarineInfos);
		Assert.Contains(Game.QuestMgr.dailyMissionList, m => m.id == EventsShopHandlers.MISSIONS[0][0]);
		Assert.Equal(EventsShopHandlers.BAG[1][1], Game.ItemsMgr.ItemOwnCount(EventsShopHandlers.BAG[1][0]));
		Assert.Equal(FleetHandlers.FIRST_EQUIPS[1][1], Game.CVMgr.GetOwnEquipmentNum(FleetHandlers.FIRST_EQUIPS[1][0]));

		Assert.True(GameSendMsg.C2STroopBuild(1, 4, (int)BBCoinType.ECT_BB));
		Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 4));
		Game.BarrackMgr.InitBarrackInfo(new S2CTroop());
		Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
		EnterGame("device-after-enter");
		Assert.True(Pump(() => Singleton<Game>.Instance.LastLoginServerPort == Server.GamePort.ToString()));
		Assert.Equal(4, Game.BarrackMgr.GetShipNumById(1));
	}

	/// <summary>
	/// The login of a platform sign-in (LoginUI's LoginByAccountBind), the choice of server and the
	/// auth: gives the role id.
	/// </summary>
	private long PlatformLogin(int type, string platformId)
	{
		Connect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort);
		Singleton<Game>.Instance._UserID = 0;
		Assert.True(GameSendMsg.LoginByAccountBind(platformId, "platform-token", type));
		Assert.True(Pump(() => Singleton<Game>.Instance._UserID != 0));
		GameIpConfig.LoginServerPort = 0;
		Assert.True(GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId));
		Assert.True(Pump(() => GameIpConfig.LoginServerPort == Server.GamePort));
		return Auth();
	}

	/// <summary>The account screen (AccountUIPanel, as the settings' account button opens it in the game).</summary>
	private static void WithAccountScreen(Action<AccountUIPanel> test)
	{
		GameObject screen = StandInScene.CreateRoot("AccountUIPanel", 2, typeof(AccountUIPanel));
		try
		{
			screen.SetActive(true);
			screen.GetComponent<AccountUIPanel>().Init(0);
			test(screen.GetComponent<AccountUIPanel>());
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(screen);
		}
	}

	/// <summary>
	/// The account screen's Facebook button binds a guest's account to the platform account that this
	/// build (test buy, no SDK) signs in with: the game takes the bind type and the device's next login
	/// says bound, under the platform's name; the same platform account is refused to another game
	/// account; the button of the bound account unbinds it (after its warning's OK), and the login says
	/// unbound.
	/// </summary>
	[Fact]
	public void ABindIsKeptOnTheAccountUntilUnbound()
	{
		EnterGame("device-bind");
		Singleton<Game>.Instance.BindType = 1;
		WithAccountScreen(panel =>
		{
			panel.OnClickTopBtn();
			Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 4));
		});
		Passport("device-bind");
		Assert.Equal(1, Singleton<Game>.Instance.IsBind);
		Assert.Equal("userId118", Singleton<Game>.Instance.AccountBindName);

		EnterGame("device-bind-other");
		Singleton<Game>.Instance.BindType = 1;
		S2CAccountErrCode refused = null;
		Game.OnS2CAccountBindErr onError = e => refused = e;
		Singleton<Game>.Instance.S2CAccountBindErrEvent += onError;
		try
		{
			WithAccountScreen(panel =>
			{
				panel.OnClickTopBtn();
				Assert.True(Pump(() => refused != null));
			});
		}
		finally
		{
			Singleton<Game>.Instance.S2CAccountBindErrEvent -= onError;
		}
		Assert.Equal(1, refused.code);
		Assert.Equal(1, Singleton<Game>.Instance.BindType);

		// the bound account's own bind type, as its login's version answer gives it
		EnterGame("device-bind");
		Singleton<Game>.Instance.BindType = 4;
		WithAccountScreen(panel =>
		{
			panel.OnClickTopBtn();
			Assert.True(panel.WarningWindows.activeSelf);
			panel.OnClickOKBtn();
			Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 1));
		});
		Passport("device-bind");
		Assert.Equal(0, Singleton<Game>.Instance.IsBind);
	}

	/// <summary>
	/// A Facebook-bound account whose login failed opens its account screen from the login screen
	/// (Init(1)); its new game's warning OK drops the bound platform's stored session and makes the
	/// account a guest again.
	/// </summary>
	[Fact]
	public void TheLoginScreensNewGameDropsTheBoundSession()
	{
		Singleton<Game>.Instance.BindType = 4;
		Singleton<Game>.Instance.FBAccountSession = "fb-session";
		GameObject screen = StandInScene.CreateRoot("AccountUIPanel", 2, typeof(AccountUIPanel));
		try
		{
			screen.SetActive(true);
			AccountUIPanel panel = screen.GetComponent<AccountUIPanel>();
			panel.Init(1);
			panel.OnClickBeginNewGame();
			panel.OnClickOKBtn();
			Assert.Equal(string.Empty, Singleton<Game>.Instance.FBAccountSession);
			Assert.Equal(1, Singleton<Game>.Instance.BindType);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(screen);
			Singleton<Game>.Instance.FBAccountSession = string.Empty;
		}
	}

	/// <summary>
	/// Another game account is bound to WeChat through its account screen. A bound account's switch
	/// screen (AccountSwitchPanel), after the platform sign-in, learns the role the platform account
	/// holds and names it in its warning, or that it holds none (Facebook: this build's sign-in is
	/// another platform account); the login with that platform then enters the other account's role.
	/// </summary>
	[Fact]
	public void SwitchingAccountsShowsTheOtherRoleAndLogsIntoIt()
	{
		long other = EnterGame("device-switch-a");
		PBRoleInfo otherRole = Singleton<Game>.Instance.ClientRoleInfo;
		Singleton<Game>.Instance.BindType = 1;
		WithAccountScreen(panel =>
		{
			panel.OnClickWeChatBind();
			Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 6));
		});

		long own = EnterGame("device-switch-b");
		Singleton<Game>.Instance.BindType = 1;
		WithAccountScreen(panel =>
		{
			panel.OnClickTopBtn();
			Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 4));
		});
		GameObject switching = StandInScene.CreateRoot("AccountSwitchPanel", 2, typeof(AccountSwitchPanel));
		try
		{
			switching.SetActive(true);
			AccountSwitchPanel screen = switching.GetComponent<AccountSwitchPanel>();
			screen.Init(0);
			// the warning, hidden in the prefab, shows the answer
			screen.WarningWindows.SetActive(false);
			screen.OnClickSwitchAccount();
			Assert.True(Pump(() => screen.WarningWindows.activeSelf));
			Assert.Equal(ExlDataMgr.GetText(2000308), screen.WarningDesLab.text);
			screen.OnClickSingleOKBind();
			Assert.False(screen.WarningWindows.activeSelf);

			screen.OnClickSwitchWeChatAccount();
			Assert.True(Pump(() => screen.WarningWindows.activeSelf));
			Assert.Equal(string.Format(ExlDataMgr.GetText(2000307), StandInServer.ServerName(StandInServer.SERVER_ID), otherRole.city_name, otherRole.level), screen.WarningDesLab.text);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(switching);
		}
		Assert.Equal(other, PlatformLogin(6, "userId118"));
		Assert.NotEqual(own, other);
	}

	[Fact]
	public void AuthWithAWrongTokenEndsInTheLoginFailure()
	{
		Passport("device-bad-token");
		Singleton<Game>.Instance._TokenStr = "not-the-token";
		int failure = 0;
		Game.OnS2CLoginFail onFail = code => failure = code;
		Singleton<Game>.Instance.OnS2CLoginFailEvent += onFail;
		Game.OnS2CCreatSessionSuccess_bw auth = () => GameSendMsg.LoginGameAuth_bw();
		Singleton<Game>.Instance.CreatSessionSuccess += auth;
		try
		{
			Connect(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort);
			Assert.True(Pump(() => failure != 0));
		}
		finally
		{
			Singleton<Game>.Instance.CreatSessionSuccess -= auth;
			Singleton<Game>.Instance.OnS2CLoginFailEvent -= onFail;
		}
		Assert.Equal(-10012, failure);
		Assert.Equal(0, Singleton<Game>.Instance.ClientRoleInfo.role_id);
	}
}
