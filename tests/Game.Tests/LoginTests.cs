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
		long roleId = Auth();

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
