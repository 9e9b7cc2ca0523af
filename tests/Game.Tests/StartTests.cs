// The program's own start as Player runs it: the start scene's root objects (Program.CreateStartScene) and the engine
// stand-in's frames, from Global's start through the login screen's own steps (passport, version, device login,
// server, game server, auth) into the game, against the server stand-in started here on free ports.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests : GameSession
{
	[Fact]
	public void StartLogsInWithoutAClickAndEntersTheGameWithTheRole()
	{
		// the scene's own Global takes the place of the one the session made
		if (Global.Instance != null) UnityEngine.Object.DestroyImmediate(Global.Instance.gameObject);
		Program.CreateStartScene();
		// Global.Start reads the settings file, which names the passport port 9000: it is pointed at this test's server
		Assert.True(Frames(() => Global.Instance != null && Global.Instance._Inited));
		GameIpConfig.LocalPort = (ushort)Server.PassportPort;
		Assert.True(Frames(() => Singleton<Game>.Instance.EnterGameServerState));
		long roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		Assert.True(roleId > 0);
		Assert.Equal(roleId, Singleton<Game>.Instance.ays_EnterGame.roleInfo.role_id);
		// the enter-game event reached the login screen, which starts loading the city
		Assert.Equal(GamePlayerConfig.CitySceneName, Singleton<LoadingMgr>.Instance.NextScene);
	}

	/// <summary>
	/// After the entry the login's loading screen (LoadingUI) loads the city's prefabs, none of which this player
	/// holds: each missing one is passed over and the loading goes on to set up the city.
	/// </summary>
	[Fact]
	public void TheLoadingScreenPassesOverMissingCityPrefabs()
	{
		if (Global.Instance != null) UnityEngine.Object.DestroyImmediate(Global.Instance.gameObject);
		Singleton<Game>.Instance.LoadObjectForCityScence = false;
		Program.CreateStartScene();
		Assert.True(Frames(() => Global.Instance != null && Global.Instance._Inited));
		GameIpConfig.LocalPort = (ushort)Server.PassportPort;
		Assert.True(Frames(() => Singleton<Game>.Instance.LoadObjectForCityScence));
	}
}
