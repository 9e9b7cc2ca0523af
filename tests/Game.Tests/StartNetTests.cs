// The start and the plumbing of part start-net: the start-up callback chain and the channel
// info asset, the keep-alive ping against the game server stand-in (stubs/GameServer), the lost
// connection's retry box, the server switch and the account switch from Player's start scene, the
// language screen, the GM panel's commands, the online reward's countdown, and the rules of the
// managers the start creates (function switches, version of the updatable resources, Android back
// key, shown parts) and of the game's JSON reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class StartNetTests : GameSession
{
	public StartNetTests()
	{

	}

	[Fact]
	public void StartUpCallsTheGameBackAndTheChannelInfoLoads()
	{
		bool began = false;
		Singleton<Game>.Instance.InitGameClient(() => began = true);
		Assert.True(began);

		// Global.StartInitGame loads this asset for the channel of the settings (1)
		Assert.Equal((int)ChannelType.Main_IOS, GamePlayerConfig.ClientChannel);
		ChannelInfo info = Resources.Load<ChannelInfo>("ChannelInfo/Channel_Normal");
		Assert.NotNull(info);
		Assert.Equal(string.Empty, info.HelpShiftInfo.ApiKey);
		Assert.NotNull(info.WeChatInfo);
	}

	[Fact]
	public void PingIsAnsweredByTheServer()
	{
		bool connected = false;
		Assert.True(Game.ClientNetWork.SocketConnectByIp(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, () => connected = true));
		Assert.True(Pump(() => connected));
		int pings = 0;
		Game.OnGamePing onPing = () => pings++;
		Singleton<Game>.Instance.GamePing += onPing;
		try
		{
			Assert.True(GameSendMsg.C2SGamePing());
			Assert.True(Pump(() => pings == 1));
		}
		finally
		{
			Singleton<Game>.Instance.GamePing -= onPing;
		}
	}

	/// <summary>
	/// The server drops the game connection: the socket layer reports it (the event Global and
	/// LoginMain listen to) and is left unconnected; its ReConnect to the same address gets a new
	/// session, on which the auth with the login's token (as LoginUI.SessionSuccess sends it) gives
	/// the same role back.
	/// </summary>
	[Fact]
	public void AfterTheServerDropsTheSocketReconnectGetsTheRoleBack()
	{
		long role = EnterGame("device-reconnect");
		long session = Singleton<Game>.Instance.CInfo.Session;
		string error = null;
		SocketNetWork_bw.OnDidConnectError onError = e => error = e;
		Game.OnS2CCreatSessionSuccess_bw auth = () => GameSendMsg.LoginGameAuth_bw();
		Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError += onError;
		try
		{
			Server.DropGameConnections();
			Assert.True(Pump(() => error != null));
			Assert.Equal((int)ESocketState_bw.ENOT_CONNECT, Game.ClientNetWork.SocketState);

			Singleton<Game>.Instance.CreatSessionSuccess += auth;
			Singleton<Game>.Instance.ClientRoleInfo = new PBRoleInfo();
			Assert.True(Game.ClientNetWork._SocketNetWork.ReConnect());
			Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.role_id == role));
			Assert.NotEqual(session, Singleton<Game>.Instance.CInfo.Session);
		}
		finally
		{
			Singleton<Game>.Instance.CreatSessionSuccess -= auth;
			Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError -= onError;
		}
	}

	/// <summary>
	/// From Player's start scene into the game; the city shows (its background starts the ping watch) and the server
	/// drops the connection: Global's frame shows the retry box under the UI camera, whose OK (Global.ReLogin) loads
	/// the start scene again, whose new login screen logs in from the start into the same role.
	/// </summary>
	[Fact]
	public void ALostConnectionsBoxLogsInAgainOnItsOk()
	{
		WithStartScene(() =>
		{
			long roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			LoginMain login = LoginMain.Instance;
			Global.Instance.GamePingWorking = true;

			Server.DropGameConnections();
			Camera ui = null;
			MessageBoxMgr box = null;
			Assert.True(PlayerFrames(() => (ui = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI"))) != null && (box = ui.GetComponentInChildren<MessageBoxMgr>()) != null));
			Assert.Equal(ExlDataMgr.GetText(1), box.Message);

			box.gameObject.SendMessage("OnClickOK");
			Assert.True(PlayerFrames(() => _Entries == 2));
			Assert.NotSame(login, LoginMain.Instance);
			Assert.Equal(roleId, Singleton<Game>.Instance.ClientRoleInfo.role_id);
		});
	}

	/// <summary>
	/// The server switch screen (SwitchServerPanel, over the city's main screen) lists both servers, the other one
	/// as S2; its row's click asks to confirm, whose OK loads the start scene, whose login enters the other server
	/// with a new role. A server the list does not hold is refused.
	/// </summary>
	[Fact]
	public void TheSwitchScreensRowEntersTheOtherServerWithANewRole()
	{
		WithStartScene(() =>
		{
			long first = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			Assert.Equal(StandInServer.SERVER_ID, Singleton<Game>.Instance.ClientRoleInfo.serverId);
			GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
			main.SetActive(true);
			// the screen's prefab: its title, and the scroll view's rows
			GameObject screen = StandInScene.CreateRoot("SwitchServerPanel", 2, typeof(SwitchServerPanel), typeof(UIPanel), typeof(UIScrollView));
			screen.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			StandInScene.FillReferences(NGUITools.AddChild<CommonUITitleSmall>(screen), 1);
			GameObject list = screen.GetComponent<SwitchServerPanel>().ListParemt;
			list.AddComponent<UIWrapContent>();
			for (int i = 0; i < 2; i++)
			{
				StandInScene.FillReferences(NGUITools.AddChild<SwitchServerList>(list), 1);
			}
			try
			{
				screen.SetActive(true);
				SwitchServerList other = null;
				Assert.True(PlayerFrames(() => (other = Array.Find(list.GetComponentsInChildren<SwitchServerList>(), row => row.ServerIdLab.text == "S2")) != null));

				UICamera.Notify(other.gameObject, "OnClick", null);
				MessageBoxMgr confirm = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>();
				Assert.Equal(string.Format(ExlDataMgr.GetText(2000167), StandInServer.ServerName(1002)), confirm.Message);
				confirm.gameObject.SendMessage("OnClickOK");
				Assert.True(PlayerFrames(() => _Entries == 2));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(screen);
				UnityEngine.Object.DestroyImmediate(main);
			}
			Assert.Equal(1002, Singleton<Game>.Instance.ClientRoleInfo.serverId);
			Assert.NotEqual(first, Singleton<Game>.Instance.ClientRoleInfo.role_id);
			Assert.Equal(StandInServer.ServerName(1002), Singleton<Game>.Instance.ays_EnterGame.server_name);

			// the choice of a server that the list does not hold: its Cue text in the error box
			GameObject error = StandInScene.CreateRoot("ErrorTipMild", 1, typeof(ErrorBox), typeof(TweenScale));
			error.SetActive(true);
			GameAssetCache.CachePrefabs["Prefabs/TipBox/ErrorTipMild"] = error;
			try
			{
				Connect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort);
				Assert.True(GameSendMsg.SendEnterServerId(1003));
				ErrorBox shown = null;
				Assert.True(Pump(() => (shown = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<ErrorBox>()) != null));
				Assert.Equal("This server does not exist.", shown.ErrorLab.text);
			}
			finally
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/TipBox/ErrorTipMild");
				UnityEngine.Object.DestroyImmediate(error);
			}
		});
	}

	/// <summary>
	/// Another account's role is bound to the platform account this build (test buy, no SDK) signs in with. The
	/// account screen opens and binds the game account; its switch screen asks what the platform account holds and
	/// shows the warning, whose OK loads the start scene, whose new login signs in with that platform account into
	/// the other role.
	/// </summary>
	[Fact]
	public void TheSwitchAccountsOkLogsIntoTheOtherAccountsRole()
	{
		long other = EnterGame("device-switch-other");
		Assert.True(GameSendMsg.C2SAccountBind(5, "userId118", "accountToken"));
		Assert.True(Pump(() => Singleton<Game>.Instance.BindType == 5));
		Singleton<Game>.Instance.BindType = 1;
		WithStartScene(() =>
		{
			long own = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			GameObject account = StandInScene.CreateRoot("AccountUIPanel", 2, typeof(AccountUIPanel));
			GameObject switching = StandInScene.CreateRoot("AccountSwitchPanel", 2, typeof(AccountSwitchPanel));
			try
			{
				BindOnAccountScreen(account);

				// the account screen's switch (OnClickSwitchBtn) opens the switch screen so
				switching.SetActive(true);
				AccountSwitchPanel screen = switching.GetComponent<AccountSwitchPanel>();
				screen.Init(0);
				// the warning, hidden in the prefab, shows the answer
				screen.WarningWindows.SetActive(false);
				screen.OnClickSwitchTwitterAccount();
				Assert.True(PlayerFrames(() => screen.WarningWindows.activeSelf));
				screen.OnClickSingleOKBind();
				Assert.True(PlayerFrames(() => _Entries == 2));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(account);
				UnityEngine.Object.DestroyImmediate(switching);
			}
			Assert.Equal(other, Singleton<Game>.Instance.ClientRoleInfo.role_id);
			Assert.NotEqual(own, other);
			Assert.Equal(5, Singleton<Game>.Instance.BindType);
		});
	}

	/// <summary>
	/// A role bound on its account screen's Facebook button starts a new game on the same screen: its warning's OK asks
	/// the server, whose answer loads the start scene, whose login by the device enters a new account's new role; the
	/// old role stays with the platform account.
	/// </summary>
	[Fact]
	public void TheAccountScreensNewGameStartsANewRole()
	{
		Singleton<Game>.Instance.BindType = 1;
		WithStartScene(() =>
		{
			long old = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			GameObject account = StandInScene.CreateRoot("AccountUIPanel", 2, typeof(AccountUIPanel));
			try
			{
				AccountUIPanel panel = BindOnAccountScreen(account);
				panel.OnClickBeginNewGame();
				Assert.Equal(ExlDataMgr.GetText(2000310), panel.WarningDes.text);
				panel.OnClickOKBtn();
				Assert.True(PlayerFrames(() => _Entries == 2));
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(account);
			}
			Assert.NotEqual(old, Singleton<Game>.Instance.ClientRoleInfo.role_id);
			Assert.Equal(1, Singleton<Game>.Instance.BindType);
		});
	}

	/// <summary>The account screen (AccountUIPanel) shown, and its Facebook button's bind of the game account (BindType 4) done.</summary>
	private static AccountUIPanel BindOnAccountScreen(GameObject account)
	{
		account.SetActive(true);
		AccountUIPanel panel = account.GetComponent<AccountUIPanel>();
		panel.Init(0);
		panel.OnClickTopBtn();
		Assert.True(PlayerFrames(() => Singleton<Game>.Instance.BindType == 4));
		return panel;
	}

	/// <summary>
	/// The language screen lists a row of the Language table's languages under its title from the More table.
	/// </summary>
	[Fact]
	public void TheLanguageScreenListsTheLanguages()
	{
		// the text tables as the start loads them (Global.BeginInitGame)
		Singleton<Game>.Instance.InitBaseData();
		GameObject row = new GameObject("MoreRowLine");
		GameObject item = StandInScene.CreateRoot("LanguageFunctionItem", 1, typeof(SetItemValue_Language));
		item.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/More/MoreRowLine"] = row;
		GameAssetCache.CachePrefabs["Prefabs/Language/LanguageFunctionItem"] = item;
		GameObject screen = StandInScene.CreateRoot("Language", 2, typeof(LanguageUI));
		try
		{
			screen.SetActive(true);
			LanguageUI language = screen.GetComponent<LanguageUI>();
			Assert.Equal("Language", language.title.text);
			SetItemValue_Language[] items = language.table.GetComponentsInChildren<SetItemValue_Language>();
			Assert.Equal(new[] { "English", "Chinese" }, Array.ConvertAll(items, i => i.desc.text));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/More/MoreRowLine");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Language/LanguageFunctionItem");
			Array.ForEach(new[] { screen, row, item }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The GM panel (GMPanel.Init makes a row of each GmCmd type, with its table's ids to pick and its
	/// parameters to type): an item picked with a count, a warship with a count, a carrier; the panel's add sends
	/// "additem id count", "addship id count" and "addcv id", and the bag, the shipyard and the carriers hold them.
	/// </summary>
	[Fact]
	public void TheGmPanelsCommandsFillTheBagShipyardAndCarriers()
	{
		EnterGame("device-gm");
		int item = 1002, ship = 1, carrier = 10002;
		int before = Game.ItemsMgr.ItemOwnCount(item);
		int ships = Game.BarrackMgr.GetShipNumById(ship);
		int carriers = Game.CVMgr.CVInfoList.FindAll(cv => cv.infoId == carrier).Count;
		WithGmPanel((panel, type) =>
		{
			panel.GmTypeInfoUIPre = type;
			panel.Init();
			foreach (int[] pick in new[] { new[] { (int)GMCmdEnum.Item, item, 5 }, new[] { (int)GMCmdEnum.Ship, ship, 3 }, new[] { (int)GMCmdEnum.CV, carrier, 0 } })
			{
				GMTypeInfoUI row = panel.tpList.Find(r => r.gtBean.gmCmdEnum == (GMCmdEnum)pick[0]);
				Array.Find(row.GetComponentsInChildren<GmMainIdInfoUI>(), id => id.mainBean.param == pick[1]).OnClick();
				GmCommonInfoUI count = row.GetComponentInChildren<GmCommonInfoUI>();
				if (count != null)
				{
					count.valueInput.value = pick[2].ToString();
					count.OnCommonValueCommit();
				}
			}
			panel.AddBtnClick();
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) == before + 5 && Game.BarrackMgr.GetShipNumById(ship) == ships + 3
				&& Game.CVMgr.CVInfoList.FindAll(cv => cv.infoId == carrier).Count == carriers + 1));
		});
	}

	/// <summary>
	/// The frame loop's online reward countdown (RewardMgr, which starts at 0 after the entry) ends: the server
	/// tells the time left to the first reward, which the countdown then runs.
	/// </summary>
	[Fact]
	public void TheOnlineRewardsCountdownComesFromTheServer()
	{
		EnterGame("device-online");
		Game.RewardMgr.Update(1f);
		Assert.True(Pump(() => Game.RewardMgr.CountDown > 0));
		Assert.False(Game.RewardMgr.CanGetReward);
		Assert.InRange(Game.RewardMgr.CountDown, StandInServer.ONLINE_REWARDS[0][0] - 5, StandInServer.ONLINE_REWARDS[0][0]);
	}

	private int _Entries;

	/// <summary>
	/// Player's start scene (with the message box prefab where it would be), its login into the game, then the test;
	/// _Entries counts the entries (their after-enter-game answers).
	/// </summary>
	private void WithStartScene(Action test)
	{
		if (Global.Instance != null) UnityEngine.Object.DestroyImmediate(Global.Instance.gameObject);
		Game.OnAfterEnterGame onEntry = () => _Entries++;
		Singleton<Game>.Instance.AfterEnterGame += onEntry;
		GameObject prefab = StandInScene.CreateRoot("MessageBox", 2, typeof(MessageBoxMgr));
		prefab.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/TipBox/MessageBox"] = prefab;
		try
		{
			Program.CreateStartScene();
			Assert.True(PlayerFrames(() => Global.Instance != null && Global.Instance._Inited));
			// Global.Start reads the settings file, which names the passport port 9000: it is pointed at this test's server
			GameIpConfig.LocalPort = (ushort)Server.PassportPort;
			Assert.True(PlayerFrames(() => _Entries == 1));
			test();
		}
		finally
		{
			Singleton<Game>.Instance.AfterEnterGame -= onEntry;
			GameAssetCache.CachePrefabs.Remove("Prefabs/TipBox/MessageBox");
			UnityEngine.Object.DestroyImmediate(prefab);
			// the start scene's objects (those of its last load) go with the test
			foreach (string root in new[] { "LoginMain", "UI Root" })
			{
				for (GameObject go = GameObject.Find(root); go != null; go = GameObject.Find(root))
				{
					UnityEngine.Object.DestroyImmediate(go);
				}
			}
		}
	}

	/// <summary>Frames alone, as the player runs them: the replies are handled by Global's Update only.</summary>
	static bool PlayerFrames(Func<bool> done)
	{
		for (int i = 0; i < 1000; i++)
		{
			StandInPlayer.Frame();
			if (done())
			{
				return true;
			}
			Thread.Sleep(2);
		}
		return false;
	}

	/// <summary>
	/// The server closes the connection with a goodbye (its end of the stream, where the stand-in's
	/// drop resets): the socket layer reports it as it reports a drop and is left unconnected.
	/// </summary>
	[Fact]
	public void AServersCloseIsReportedAsALostConnection()
	{
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		string error = null;
		SocketNetWork_bw.OnDidConnectError onError = e => error = e;
		Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError += onError;
		try
		{
			Connect("127.0.0.1", (ushort)((IPEndPoint)server.LocalEndpoint).Port);
			server.AcceptSocket().Close();
			Assert.True(Pump(() => error != null));
			Assert.Equal((int)ESocketState_bw.ENOT_CONNECT, Game.ClientNetWork.SocketState);
		}
		finally
		{
			Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError -= onError;
			server.Stop();
		}
	}

	/// <summary>
	/// The sound settings' switches (MusicVolumeControlPanel), both on before: background music off
	/// silences its source, effects off mutes the effect sources and tells the game; the sound
	/// manager of the next start (its Awake) reads both back off.
	/// </summary>
	[Fact]
	public void SoundSwitchesSilenceTheSourcesAndAreKeptForTheNextStart()
	{
		foreach (string key in new[] { "BgSound", "MusicSound" })
		{
			PlayerPrefs.SetInt(key, 1);
			Singleton<CacheDataManager>.Instance.SaveCacheIntData(key, 1);
		}
		BackSoundMgr sound = new GameObject("BackSoundMgr").AddComponent<BackSoundMgr>();
		GameObject screen = StandInScene.CreateRoot("MusicVolumeControlPanel", 1, typeof(MusicVolumeControlPanel));
		screen.SetActive(true);
		MusicVolumeControlPanel panel = screen.GetComponent<MusicVolumeControlPanel>();
		int told = -1;
		Game.ChangSoundStateDelegate onSound = state => told = state;
		Singleton<Game>.Instance.ChangSoundStateEve += onSound;
		try
		{
			panel.OnClickChangeBg();
			panel.OnClickChangeMusic();
		}
		finally
		{
			Singleton<Game>.Instance.ChangSoundStateEve -= onSound;
		}
		Assert.Equal(0f, sound.BackgroudSoundRes.volume);
		Assert.True(sound.SoundRes.mute);
		Assert.Equal(0, told);
		Assert.Equal("TY_shurukuang2", panel.BgStateBgSpr.spriteName);

		BackSoundMgr next = new GameObject("BackSoundMgr").AddComponent<BackSoundMgr>();
		Assert.Equal(0, next.BgState);
		Assert.Equal(0, next.MusicState);
		Assert.Equal(0f, next.BackgroudSoundRes.volume);
		Assert.True(next.SpeakSoundRes.mute);
	}

	[Fact]
	public void OnlyModulesTheServerSwitchedOnAreOpen()
	{
		S2CFunctionSwitch msg = new S2CFunctionSwitch();
		msg.funcSwitchs = new PBIntMap();
		msg.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.QiJi, value = 1 });
		msg.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.NewEgg, value = 0 });
		Game.FunctionMgr.AddFuncSwitchs(msg);
		Assert.True(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.QiJi));
		Assert.False(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.NewEgg));
		Assert.False(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.AllianceBoss));

		// a later message switches the module named again
		msg.funcSwitchs.entry.RemoveAt(1);
		msg.funcSwitchs.entry[0].value = 0;
		Game.FunctionMgr.AddFuncSwitchs(msg);
		Assert.False(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.QiJi));
	}

	[Fact]
	public void UpdatableResourcesNeedAnUpdateUntilTheServersVersionIsWritten()
	{
		string dir = Path.Combine(Path.GetTempPath(), "startnet-" + Guid.NewGuid().ToString("N")) + "/";
		string old = BundleConfig.LOCAL_RESOURCE_PATH;
		BundleConfig.LOCAL_RESOURCE_PATH = dir;
		// the start (Global.BeginInitGame) creates the version managers
		Singleton<Game>.Instance.InitBaseGame_bw();
		try
		{
			Assert.False(Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes());
			Game.CheckCanUpdateVersionMgr.CheckCurrentVerson(new S2CCDNVersion { canVersion = "1.0.2" });
			Assert.True(Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes());
			Game.CheckCanUpdateVersionMgr.WriteNewVersionFile();
			Assert.False(Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes());
			Game.CheckCanUpdateVersionMgr.CheckCurrentVerson(new S2CCDNVersion { canVersion = "1.0.3" });
			Assert.True(Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes());
		}
		finally
		{
			BundleConfig.LOCAL_RESOURCE_PATH = old;
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void BackKeyClosesTheTopScreenUnlessSwitchedOff()
	{
		List<string> closed = new List<string>();
		Transform first = new GameObject("first").transform;
		Transform second = new GameObject("second").transform;
		Game.AndroidBackBtnMgr.PushUI(first, () => { closed.Add("first"); Game.AndroidBackBtnMgr.PopUI(); });
		Game.AndroidBackBtnMgr.PushUI(second, () => { closed.Add("second"); Game.AndroidBackBtnMgr.PopUI(); });

		Game.AndroidBackBtnMgr.ifOpen = false;
		Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
		Assert.Empty(closed);

		Game.AndroidBackBtnMgr.ifOpen = true;
		Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
		Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
		Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
		Assert.Equal(new[] { "second", "first" }, closed);
	}

	[Fact]
	public void PartsTheServerListsAreShownOthersHidden()
	{
		Game.HideOrShowMgr.InitHideList(new List<int> { 10000 });
		Assert.True(Game.HideOrShowMgr.GetIfShowByID(10000));
		Assert.False(Game.HideOrShowMgr.GetIfShowByID(0x2711));
	}

	[Fact]
	public void JsonTextBecomesTheGamesJsonObjects()
	{
		JSONObject json = JSONConvert.DeserializeObject("{\"channel\":\"gp\",\"n\":3,\"list\":[1,\"a\"],\"sub\":{\"ok\":true}}");
		Assert.Equal("gp", json["channel"]);
		Assert.Equal("3", json["n"].ToString());
		Assert.Equal(2, ((JSONArray)json["list"]).Count);
		Assert.Equal(true, ((JSONObject)json["sub"])["ok"]);
		Assert.ThrowsAny<Exception>(() => JSONConvert.DeserializeObject("not json"));
	}
}
