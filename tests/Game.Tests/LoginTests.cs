// The login through the game's own network layer (Game.ClientNetWork), its request senders
// (GameSendMsg) and its reply handlers (GameProcessMsg), against the game server stand-in
// (stubs/GameServer) started here on free 127.0.0.1 ports. Replies are handed to the handlers by
// Game.ProCessMsg, as the frame loop (Global.Update) does.
using System;
using System.Threading;
using GameServer;
using net_pb;
using Xunit;

public class LoginTests : GameSession
{
	public LoginTests()
	{
		Singleton<Game>.Instance.ClientRoleInfo = new PBRoleInfo();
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
		Assert.True(Pump(() => Game.GetServerTimeSeconds() > 0));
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

		Assert.True(GameSendMsg.C2STroopBuild(1, 4, (int)BBCoinType.ECT_Gold));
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

	/// <summary>
	/// The account screen's bind, after the platform sign-in (AccountUIPanel.LoginSuccess): the game
	/// takes the bind type and the device's next login says bound, under the platform's name; the
	/// same platform account is refused to another game account; after the unbind the login says
	/// unbound.
	/// </summary>
	[Fact]
	public void ABindIsKeptOnTheAccountUntilUnbound()
	{
		EnterGame("device-bind");
		Singleton<Game>.Instance.BindType = 1;
		Assert.True(GameSendMsg.C2SAccountBind(4, "fb-bind", "fb-token"));
		Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 4));
		Passport("device-bind");
		Assert.Equal(1, Singleton<Game>.Instance.IsBind);
		Assert.Equal("fb-bind", Singleton<Game>.Instance.AccountBindName);

		EnterGame("device-bind-other");
		S2CAccountErrCode refused = null;
		Game.OnS2CAccountBindErr onError = e => refused = e;
		Singleton<Game>.Instance.S2CAccountBindErrEvent += onError;
		try
		{
			Assert.True(GameSendMsg.C2SAccountBind(4, "fb-bind", "fb-token"));
			Assert.True(Pump(() => refused != null));
		}
		finally
		{
			Singleton<Game>.Instance.S2CAccountBindErrEvent -= onError;
		}
		Assert.Equal(1, refused.code);

		EnterGame("device-bind");
		Assert.True(GameSendMsg.C2SAccountUnBindByType(4));
		Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 1));
		Passport("device-bind");
		Assert.Equal(0, Singleton<Game>.Instance.IsBind);
	}

	/// <summary>
	/// The switch screen, after the platform sign-in (AccountSwitchPanel.TwitterLoginSuccess), learns
	/// the role the platform account holds, or that it holds none; its OK then logs in with that
	/// platform, into the other account's role.
	/// </summary>
	[Fact]
	public void SwitchingAccountsShowsTheOtherRoleAndLogsIntoIt()
	{
		long other = EnterGame("device-switch-a");
		string otherName = Singleton<Game>.Instance.ClientRoleInfo.city_name;
		Assert.True(GameSendMsg.C2SAccountBind(5, "tw-switch", "tw-token"));
		Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 5));

		long own = EnterGame("device-switch-b");
		S2CAccountChange answer = null;
		Game.OnS2CAccountSwitch onSwitch = info => answer = info;
		Singleton<Game>.Instance.OnS2CAccountSwitchEvent += onSwitch;
		try
		{
			Assert.True(GameSendMsg.C2SAccountSwitch(5, "tw-nobody", string.Empty));
			Assert.True(Pump(() => answer != null));
			Assert.Equal(0, answer.result);
			answer = null;
			Assert.True(GameSendMsg.C2SAccountSwitch(5, "tw-switch", string.Empty));
			Assert.True(Pump(() => answer != null));
		}
		finally
		{
			Singleton<Game>.Instance.OnS2CAccountSwitchEvent -= onSwitch;
		}
		Assert.Equal(1, answer.result);
		Assert.Equal(otherName, answer.roleName);
		Assert.Equal(other, PlatformLogin(5, "tw-switch"));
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
