// The game as the tests drive it: the game server stand-in (stubs/GameServer) started on free
// 127.0.0.1 ports, the managers made as Global's start makes them, and the login through the game's
// own network layer (Game.ClientNetWork), request senders (GameSendMsg) and reply handlers
// (GameProcessMsg). Replies are handed to the handlers by Game.ProCessMsg, as the frame loop
// (Global.Update) does.
using System;
using System.Threading;
using GameServer;
using net_pb;
using Xunit;

public abstract class GameSession : IDisposable
{
	protected readonly StandInServer Server = new StandInServer(Console.WriteLine);

	/// <summary>
	/// What the game (GameDebug, through the engine stand-in's Debug) and the stand-in print goes on to the console;
	/// its last lines of errors, requests and closed connections are kept, to tell where a login's wait stopped.
	/// </summary>
	private sealed class PrintedLines : System.IO.TextWriter
	{
		private readonly System.IO.TextWriter _Console;
		private readonly System.Collections.Generic.Queue<string> _Kept = new System.Collections.Generic.Queue<string>();

		internal PrintedLines(System.IO.TextWriter console)
		{
			_Console = console;
		}

		public override System.Text.Encoding Encoding
		{
			get { return _Console.Encoding; }
		}

		public override void Write(char value)
		{
			_Console.Write(value);
		}

		public override void WriteLine(string value)
		{
			_Console.WriteLine(value);
			if (value != null && (value.Contains("error") || value.Contains(" <- ") || value.Contains(" closed") || value.Contains("no answer")))
			{
				lock (_Kept)
				{
					_Kept.Enqueue(value.Length > 300 ? value.Substring(0, 300) : value);
					if (_Kept.Count > 12)
					{
						_Kept.Dequeue();
					}
				}
			}
		}

		public override string ToString()
		{
			lock (_Kept)
			{
				return string.Join(Environment.NewLine, _Kept);
			}
		}
	}

	private static readonly PrintedLines Printed = new PrintedLines(Console.Out);

	static GameSession()
	{
		Console.SetOut(Printed);
	}

	/// <summary>Where a login stands, and the last lines printed, for a wait that failed.</summary>
	private static string LoginState(string waitedFor)
	{
		return "no " + waitedFor + " in 10 s; connected " + Game.ClientNetWork._SocketNetWork.Connected + ", user " + Singleton<Game>.Instance._UserID
			+ ", entered " + (Singleton<Game>.Instance.ays_EnterGame != null) + Environment.NewLine + Printed;
	}

	protected GameSession()
	{
		Singleton<GameClientConfig>.Instance.Init();
		// the text and translation tables, as Global's start reads them (Game.InitBaseData)
		Singleton<ExlDataMgr>.Instance.InitBase();
		Server.Start(0, 0);
		GameIpConfig.LocalServerIp = "127.0.0.1";
		GameIpConfig.LocalPort = (ushort)Server.PassportPort;
		// Global.BeginInitGame makes the version manager that the auth request reads
		Singleton<Game>.Instance.InitBaseGame_bw();
		Singleton<Game>.Instance.InitGame_bw();
		Game.ClientNetWork.SetGameProcessMsgHandle(new GameProcessMsg());
		// the start scene's root Global, as Player makes it: its Awake gives Global.Instance, which the
		// enter-game handler reads, and its OnEnable listens to the ping and the socket's errors; its
		// Start, the start-up, runs only in a frame
		if (Global.Instance == null)
		{
			UnityEngine.StandInScene.CreateRoot("Global", 2, typeof(Global)).SetActive(true);
		}
		// the start scene's UI camera (layer MyUI), under which the error tips show, and the mild
		// error tip's prefab (a blank placeholder with its components)
		if (SceneCamera == null)
		{
			SceneCamera = new UnityEngine.GameObject("Camera");
			SceneCamera.layer = UnityEngine.LayerMask.NameToLayer("MyUI");
			SceneCamera.AddComponent<UnityEngine.Camera>().cullingMask = 1 << SceneCamera.layer;
			SceneCamera.AddComponent<global::UICamera>();
			UnityEngine.GameObject tip = UnityEngine.StandInScene.CreateRoot("ErrorTipMild", 1, typeof(ErrorBox), typeof(TweenScale), typeof(UIPanel));
			tip.SetActive(true);
			GameAssetCache.CachePrefabs["Prefabs/TipBox/ErrorTipMild"] = tip;
		}
		// an earlier test's tip goes
		foreach (ErrorBox shown in SceneCamera.GetComponentsInChildren<ErrorBox>(true))
		{
			UnityEngine.Object.DestroyImmediate(shown.gameObject);
		}
	}

	protected static UnityEngine.GameObject SceneCamera;

	/// <summary>The text of the mild error tip shown under the UI camera, or null.</summary>
	protected static string ErrorText()
	{
		ErrorBox shown = SceneCamera.GetComponentInChildren<ErrorBox>();
		return shown != null && shown.gameObject.activeSelf ? shown.ErrorLab.text : null;
	}

	/// <summary>
	/// The GM panel (GMPanel) shown, its type row's prefab (GMTypeInfoUI) with that row's id and parameter rows'
	/// prefabs, blank placeholders, while the test runs on the panel and the type row's prefab; taken down after it.
	/// </summary>
	protected static void WithGmPanel(Action<GMPanel, UnityEngine.GameObject> test)
	{
		UnityEngine.GameObject mainId = UnityEngine.StandInScene.CreateRoot("GmMainIdInfoUI", 1, typeof(GmMainIdInfoUI));
		UnityEngine.GameObject common = UnityEngine.StandInScene.CreateRoot("GmCommonInfoUI", 1, typeof(GmCommonInfoUI));
		UnityEngine.GameObject type = UnityEngine.StandInScene.CreateRoot("GmTypeInfoUI", 1, typeof(GMTypeInfoUI));
		UnityEngine.GameObject screen = UnityEngine.StandInScene.CreateRoot("GMPanel", 1, typeof(GMPanel));
		try
		{
			type.GetComponent<GMTypeInfoUI>().GmMainIdInfoUIPre = mainId;
			type.GetComponent<GMTypeInfoUI>().GmCommonInfoUIPre = common;
			screen.SetActive(true);
			test(screen.GetComponent<GMPanel>(), type);
		}
		finally
		{
			Array.ForEach(new[] { screen, type, common, mainId }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// What the item window's prefab (ItemCommon) gives: its two item lists, each in a scroll view with its panel; the
	/// window, not yet active.
	/// </summary>
	protected static UnityEngine.GameObject ItemCommonPrefab()
	{
		UnityEngine.GameObject window = UnityEngine.StandInScene.CreateRoot("ItemCommon", 2, typeof(ItemCommon));
		ItemCommon items = window.GetComponent<ItemCommon>();
		foreach (UnityEngine.GameObject list in new[] { items.ItemParents, items.ItemWrapContentHelper })
		{
			UnityEngine.GameObject scroll = new UnityEngine.GameObject(list.name + "Scroll");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			scroll.transform.SetParent(window.transform, false);
			list.transform.SetParent(scroll.transform, false);
		}
		return window;
	}

	/// <summary>
	/// A power area screen's component on the object given (a blank placeholder of the screen or of its prefab),
	/// with the prefab's three talent buff rows (its HeroBuffer) under it.
	/// </summary>
	protected static T TalentBuffers<T>(UnityEngine.GameObject screen) where T : UnityEngine.Component
	{
		PowerAreaHeroBuffer[] rows = Array.ConvertAll(new int[3], i =>
		{
			UnityEngine.GameObject row = UnityEngine.StandInScene.CreateRoot("PowerAreaHeroBuffer", 2, typeof(PowerAreaHeroBuffer));
			row.transform.parent = screen.transform;
			return row.GetComponent<PowerAreaHeroBuffer>();
		});
		switch ((object)screen.GetComponent<T>())
		{
			case PowerAreaOperationHeroUI operation:
				operation.HeroBuffer = rows;
				break;
			case PowerAreaHeroDetailUI detail:
				detail.HeroBuffer = rows;
				break;
			case PowerAreaGetAHeroUI result:
				result.HeroBuffer = rows;
				break;
		}
		return screen.GetComponent<T>();
	}

	public virtual void Dispose()
	{
		Game.ClientNetWork.SocketClose();
		Game.ClientNetWork.StreamReset();
		Server.Stop();
	}

	/// <summary>The game's replies handled until done, for 10 s at most (a loaded machine answers late).</summary>
	protected static bool Pump(Func<bool> done)
	{
		System.Diagnostics.Stopwatch time = System.Diagnostics.Stopwatch.StartNew();
		while (time.Elapsed.TotalSeconds < 10)
		{
			Singleton<Game>.Instance.ProCessMsg();
			if (done())
			{
				return true;
			}
			Thread.Sleep(10);
		}
		return false;
	}

	/// <summary>The game's frames run (Start, Update, coroutines, Invoke, tweens) and its replies handled until done.</summary>
	protected static bool Frames(Func<bool> done)
	{
		return Pump(() =>
		{
			UnityEngine.StandInPlayer.Frame();
			return done();
		});
	}

	protected static void Connect(string ip, ushort port)
	{
		bool connected = false;
		Game.ClientNetWork.SocketClose();
		Game.ClientNetWork.StreamReset();
		Assert.True(Game.ClientNetWork.SocketConnectByIp(ip, port, () => connected = true));
		Assert.True(Pump(() => connected));
	}

	/// <summary>
	/// Account login and choice of server on the passport server.
	/// </summary>
	protected void Passport(string device)
	{
		Connect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort);
		Singleton<Game>.Instance._UserID = 0;
		C2SLogin login = new C2SLogin();
		login.auth_type = 1;
		login.devicecode = device;
		Assert.True(Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, login));
		Assert.True(Pump(() => Singleton<Game>.Instance._UserID != 0), LoginState("login answer"));
		Assert.Equal(StandInServer.SERVER_ID, Singleton<Game>.Instance.LastLoginServerId);

		GameIpConfig.LoginServerPort = 0;
		Assert.True(GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId));
		Assert.True(Pump(() => GameIpConfig.LoginServerPort == Server.GamePort));
		Assert.Equal("127.0.0.1", GameIpConfig.LoginServerIp);
	}

	/// <summary>
	/// Auth on the game server, as the session's arrival makes the game send it; gives the role id.
	/// </summary>
	protected long Auth()
	{
		Game.OnS2CCreatSessionSuccess_bw auth = () => GameSendMsg.LoginGameAuth_bw();
		bool after = false;
		Game.OnAfterEnterGame onAfter = () => after = true;
		Singleton<Game>.Instance.CreatSessionSuccess += auth;
		Singleton<Game>.Instance.AfterEnterGame += onAfter;
		try
		{
			Singleton<Game>.Instance.ClientRoleInfo = new PBRoleInfo();
			Singleton<Game>.Instance.ays_EnterGame = null;
			Connect(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort);
			// the entry ends with the after-enter-game answer
			Assert.True(Pump(() => after), LoginState("after-enter-game answer"));
		}
		finally
		{
			Singleton<Game>.Instance.CreatSessionSuccess -= auth;
			Singleton<Game>.Instance.AfterEnterGame -= onAfter;
		}
		return Singleton<Game>.Instance.ClientRoleInfo.role_id;
	}

	protected long EnterGame(string device)
	{
		Passport(device);
		return Auth();
	}

	/// <summary>
	/// Another account plays on a connection of its own (as another player's device would) while
	/// this one's stays in the game; then this one's connection, role and alliance (its join time too) are back, with
	/// what was pushed to it meanwhile waiting for its frames.
	/// </summary>
	protected void Beside(string device, Action play)
	{
		SocketNetWork_bw mine = Game.ClientNetWork._SocketNetWork;
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		PBAlliance alliance = Game.AlliancesMgr.AllianceInfo;
		bool inAlliance = Game.AlliancesMgr.AllianceState;
		int joined = Game.AlliancesMgr.SelfJoinTime;
		Game.ClientNetWork._SocketNetWork = new SocketNetWork_bw();
		Game.ClientNetWork.SetGameProcessMsgHandle(new GameProcessMsg());
		Switch(device);
		play();
		Game.ClientNetWork.SocketClose();
		TakeDown();
		Game.ClientNetWork._SocketNetWork = mine;
		Singleton<Game>.Instance.ClientRoleInfo = role;
		Game.AlliancesMgr.AllianceInfo = alliance;
		Game.AlliancesMgr.AllianceState = inAlliance;
		Game.AlliancesMgr.SelfJoinTime = joined;
	}

	/// <summary>The player logs in with another account: the passport address again, which the frames' start-up reset.</summary>
	protected virtual long Switch(string device)
	{
		GameIpConfig.LocalServerIp = "127.0.0.1";
		GameIpConfig.LocalPort = (ushort)Server.PassportPort;
		return EnterGame(device);
	}

	/// <summary>The screens a test class made, taken down as another account's play ends (Beside): none here.</summary>
	protected virtual void TakeDown()
	{
	}
}
