// Stands in for the game server (not rebuilt): listens on 127.0.0.1, reads the client's frames
// (4-byte big-endian size, 4-byte id, 4-byte type, 1 reward byte, protobuf body: see
// SocketStreamReader_bw) and answers the requests of the login and the first steps in the game
// from a small in-memory state. Two listeners, as the client expects: the passport server
// (version check, account login by device or bound platform account, server list, choice of game
// server: GameIpConfig.LocalServerIp) and the game server (session on connect, auth, enter game and
// after-enter-game answers from the account's parts, server time, ping, server list, account bind,
// unbind, switch and new game, the photo upload's key, the online rewards, the GM commands that give the parts'
// things: GameIpConfig.LoginServerIp). Each request and answer is logged in one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public class StandInServer
	{
		/// <summary>The servers listed, by id in the client's form (it shows id - 1000: S1, S2); the first is the default.</summary>
		public static readonly int[] SERVER_IDS = { 1001, 1002 };
		public const int SERVER_ID = 1001;
		public const string SERVER_NAME = "Local 1";
		/// <summary>The refusal of a server id that the list does not hold (its Cue row says so).</summary>
		public const int NO_SUCH_SERVER = -10031;
		/// <summary>The online rewards, one after another: seconds online (since the entry or the last one taken), item, count.</summary>
		public static readonly int[][] ONLINE_REWARDS = { new int[] { 60, 1001, 1 }, new int[] { 300, 1002, 1 } };

		private class Account
		{
			public long UserId;
			public string Token;
			public int LastServer = SERVER_ID;	// the server of the last entry
			public int OnlineStage;		// the online reward to come (ONLINE_REWARDS)
			public int OnlineSince;		// when its time online began
			public Dictionary<int, PBRoleInfo> Roles = new Dictionary<int, PBRoleInfo>();
			public Dictionary<int, string> Binds = new Dictionary<int, string>();	// platform (bind type) -> its account id
			public CityUiHandlers CityUi = new CityUiHandlers();
			/// <summary>The world map's part: what players share on the map is one for the server (WorldWarHandlers.Shared).</summary>
			public WorldWarHandlers WorldWar;
			public FleetHandlers Fleet = new FleetHandlers();
			public EventsShopHandlers EventsShop = new EventsShopHandlers();
			public GmCommands Gm = new GmCommands();
			/// <summary>What players share (mail, chat, friends, alliances, rankings): one for the server.</summary>
			public SocialHandlers Social;

			public Account(SocialHandlers social, WorldWarHandlers.Shared world)
			{
				Social = social;
				WorldWar = new WorldWarHandlers(world);
				// an item used from the bag gives the city its buff, an energy item the pirate energy
				EventsShop.ItemUsed = (item, count, role) => { List<KeyValuePair<int, object>> used = CityUi.ItemUsed(item, count, role); used.AddRange(WorldWar.ItemUsed(item, count, role)); return used; };
				// and the city's shield is on its land on the map
				CityUi.BuffChanged = WorldWar.CityBuff;
				// the city's speed-ups, resource items and rewards take and give items of the bag
				CityUi.AddItems = EventsShop.AddItems;
				// the fleet's, the talents' and the cross-server pass's item costs are taken from the bag
				Fleet.AddItems = EventsShop.AddItems;
				WorldWar.AddItems = EventsShop.AddItems;
				EventsShop.PlaneGiven = Fleet.AddPlane;
				EventsShop.CarrierGiven = Fleet.AddCarrier;
				// the GM commands give the bag's items and the fleet's warships and carriers
				Gm.ItemsGiven = EventsShop.AddItems;
				Gm.ShipsGiven = Fleet.AddShips;
				Gm.CarrierGiven = Fleet.AddCarrier;
				// a march takes one of the role's formations
				WorldWar.Formations = Fleet.Formations;
				// a member's city shows its formation on alert's carrier to a reinforcement
				WorldWar.Carriers = Fleet.Carriers;
				// the shipyard's store and the carrier repair's gold off are the city's boosts; a fight hurts the carrier
				Fleet.Boosts = CityUi.Boosts;
				// the pirate energy comes back faster by the city's boost
				WorldWar.Boosts = CityUi.Boosts;
				WorldWar.CarrierHurt = Fleet.Hurt;
				// a fight's ships sunk leave the formation (a join's or a reinforcement's are away) for the dock's wounded
				WorldWar.ShipsLost = Fleet.Sunk;
				// a join's or a reinforcement's ships are the barracks', out of them while away
				WorldWar.Barracks = Fleet.Troops;
				WorldWar.ShipsAway = Fleet.AddShips;
				// a carrier equipment's skill used on a march shows on the march
				Fleet.SkillUsed = WorldWar.SkillUsed;
				// a donation march at the alliance's tower gives the bag's items to the alliance's science
				WorldWar.Donated = (role, count) => Social.Donate(role, count, EventsShop.AddItems);
				// a point shared is a line on the chat
				WorldWar.Chat = (role, body) => Social.Answer(C2S_ActionEnumEnum.C2S_CHAT, body, role, EventsShop.AddItems);
				// an attack on the alliance's boss hurts the battle the social part keeps
				WorldWar.AllianceBosses = Social.Bosses;
			}
		}

		private class Client
		{
			public Stream Stream;
			public Account Account;		// set by a successful auth
			public PBRoleInfo Role;		// the account's role on the server it entered
		}

		private readonly Action<string> _Log;
		private readonly object _Lock = new object();
		private readonly Dictionary<string, Account> _AccountsByDevice = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> _AccountsByToken = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> _AccountsByBind = new Dictionary<string, Account>();
		private readonly Dictionary<int, Action<Client, byte[]>> _Requests = new Dictionary<int, Action<Client, byte[]>>();
		private readonly List<TcpListener> _Listeners = new List<TcpListener>();
		private readonly List<TcpClient> _GameClients = new List<TcpClient>();
		/// <summary>The game-server connections whose role is in the game.</summary>
		private readonly List<Client> _InGame = new List<Client>();
		private readonly SocialHandlers _Social = new SocialHandlers();
		private readonly WorldWarHandlers.Shared _World = new WorldWarHandlers.Shared();
		private Timer _Tick;
		private long _NextUserId = 10000;
		private long _NextRoleId = 500000;
		private long _NextSession = 0;

		public int PassportPort { get; private set; }
		public int GamePort { get; private set; }

		public StandInServer(Action<string> log)
		{
			_Log = log;
			_Social.World = _World;
			_Requests[C2S_ActionEnumEnum.C2S_CHECK_VERSION_NEW] = CheckVersion;
			_Requests[C2S_ActionEnumEnum.C2S_LOGIN] = (c, b) => Login(c, b, S2C_ActionEnumEnum.LoginGameServer_bw);
			_Requests[C2S_ActionEnumEnum.C2S_GAME_LOGIN] = (c, b) => Login(c, b, S2C_ActionEnumEnum.LoginGameServer_New);
			_Requests[C2S_ActionEnumEnum.C2S_LOGIN_SERVER] = LoginServer;
			_Requests[C2S_ActionEnumEnum.C2S_GET_SERVERS] = (c, b) => Send(c, S2C_ActionEnumEnum.S2CGetServerList, ServerList(c));
			_Requests[C2S_ActionEnumEnum.C2S_AUTH] = Auth;
			_Requests[C2S_ActionEnumEnum.C2S_GET_SERVER_TIME] = (c, b) => ServerTime(c, b, S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER);
			_Requests[C2S_ActionEnumEnum.C2S_GET_ACT_SERVER_TIME] = (c, b) => ServerTime(c, b, S2C_ActionEnumEnum.S2CActivityGetServerTime);
			_Requests[C2S_ActionEnumEnum.C2S_PING_ALIVE] = (c, b) => Send(c, S2C_ActionEnumEnum.S2CGamePing, null);
			_Requests[C2S_ActionEnumEnum.C2S_ACCOUNT_BIND] = AccountBind;
			_Requests[C2S_ActionEnumEnum.C2S_ACCOUNT_TYPE_UNBIND] = AccountUnbind;
			_Requests[C2S_ActionEnumEnum.C2S_ACCOUNT_CHANGE] = AccountChange;
			_Requests[C2S_ActionEnumEnum.C2S_ACCOUNT_NEW_GAME] = AccountNewGame;
			_Requests[C2S_ActionEnumEnum.C2S_AVATAR_UPLOAD_AUTH] = AvatarUploadAuth;
			_Requests[C2S_ActionEnumEnum.C2S_ONLINE_REWARD_END] = (c, b) => OnlineReward(c, false);
			_Requests[C2S_ActionEnumEnum.C2S_ONLINE_REWARD_DELIVER] = (c, b) => OnlineReward(c, true);
			Register(CityUiHandlers.Requests, (c, id, b) => c.Account.CityUi.Answer(id, b, c.Role));
			// a GM command: the city's own (setbuilding, burn), then those that give the other parts' things
			Register(new int[] { C2S_ActionEnumEnum.C2S_GM_COMMAND }, (c, id, b) =>
			{
				List<KeyValuePair<int, object>> replies = c.Account.CityUi.Answer(id, b, c.Role);
				replies.AddRange(c.Account.Gm.Answer(Read<C2SGM>(b)));
				return replies;
			});
			// the fleet part's time queues (science, forging, warship unlocks, builds and upgrades, the dock's healing) end, speed up (one-key too), finish with gold and are cancelled there, the others in the city's
			Register(new int[] { C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER, C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP, C2S_ActionEnumEnum.C2S_TIME_QUEUE_PUSH_TO_PASS, C2S_ActionEnumEnum.C2S_TIME_QUEUE_BUY_FINSH }, (c, id, b) => c.Account.Fleet.Queue(id, b, c.Role) ?? c.Account.CityUi.Answer(id, b, c.Role));
			Register(new int[] { C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE }, (c, id, b) => c.Account.Fleet.Cancel(b, c.Role) ?? c.Account.CityUi.Answer(id, b, c.Role));
			// the world's fights come back to the role as battle-report mails
			Register(WorldWarHandlers.Requests, (c, id, b) => c.Account.Social.Reports(c.Account.WorldWar.Answer(id, b, c.Role), c.Role));
			Register(FleetHandlers.Requests, (c, id, b) => c.Account.Fleet.Answer(id, b, c.Role));
			Register(WorldWarHandlers.TalentRequests, (c, id, b) => c.Account.WorldWar.Talent(id, b, c.Role));
			Register(WorldWarHandlers.BossRequests, (c, id, b) => c.Account.WorldWar.Boss(id, b, c.Role));
			Register(WorldWarHandlers.LeagueRequests, (c, id, b) => c.Account.WorldWar.League(id, b, c.Role));
			Register(WorldWarHandlers.RallyRequests, (c, id, b) => c.Account.WorldWar.Rally(id, b, c.Role));
			Register(WorldWarHandlers.WonderRequests, (c, id, b) => c.Account.WorldWar.Wonder(id, b, c.Role));
			Register(EventsShopHandlers.Requests, (c, id, b) => c.Account.EventsShop.Answer(id, b, c.Role));
			// a main quest's reward is the city's to give, a daily mission's the events part's
			Register(new int[] { C2S_ActionEnumEnum.C2S_DELIVER_MISSION }, (c, id, b) => c.Account.CityUi.Deliver(id, b, c.Role) ?? c.Account.EventsShop.Answer(id, b, c.Role));
			// what players share is one for the server; a rename card comes from the requesting account's bag
			Register(SocialHandlers.Requests, (c, id, b) => c.Account.Social.Answer(id, b, c.Role, c.Account.EventsShop.AddItems));
			Register(RoleDatas.Requests, (c, id, b) => RoleDatas.Answer(id, b, c.Role));
		}

		/// <summary>
		/// Requests that a part of the game's state answers: each reply (id, message) is sent back.
		/// </summary>
		private void Register(int[] requests, Func<Client, int, byte[], List<KeyValuePair<int, object>>> answer)
		{
			foreach (int r in requests)
			{
				int id = r;
				_Requests[id] = (c, b) => Send(c, answer(c, id, b));
			}
		}

		/// <summary>
		/// Port 0 takes a free port; PassportPort and GamePort tell which.
		/// </summary>
		public void Start(int passportPort, int gamePort)
		{
			PassportPort = Listen(passportPort, false);
			GamePort = Listen(gamePort, true);
			Replies.Push = Push;
			_Tick = new Timer(_ => Tick(), null, 1000, 1000);
		}

		public void Stop()
		{
			_Tick?.Dispose();
			foreach (TcpListener listener in _Listeners)
			{
				listener.Stop();
			}
		}

		private int Listen(int port, bool gameServer)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			_Listeners.Add(listener);
			Thread thread = new Thread(() => Accept(listener, gameServer));
			thread.IsBackground = true;
			thread.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		private void Accept(TcpListener listener, bool gameServer)
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Thread thread = new Thread(() => Serve(client, gameServer));
					thread.IsBackground = true;
					thread.Start();
				}
			}
			catch (Exception)
			{
				// the listener was stopped
			}
		}

		/// <summary>
		/// The connections to the game server break off as a lost network does (reset, no goodbye).
		/// </summary>
		public void DropGameConnections()
		{
			lock (_GameClients)
			{
				foreach (TcpClient client in _GameClients)
				{
					client.Client.LingerState = new LingerOption(true, 0);
					client.Client.Close();
				}
				_GameClients.Clear();
			}
		}

		private void Serve(TcpClient client, bool gameServer)
		{
			string who = (gameServer ? "game " : "passport ") + client.Client.RemoteEndPoint;
			_Log(who + " connected");
			if (gameServer)
			{
				lock (_GameClients) _GameClients.Add(client);
			}
			Client connection = new Client();
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					connection.Stream = stream;
					if (gameServer)
					{
						// the game server gives each connection its session first
						Send(connection, S2C_ActionEnumEnum.CreateSessionSuccessProcessMsg_bw, new PBLong { value = Interlocked.Increment(ref _NextSession) });
					}
					byte[] head = new byte[4];
					while (ReadFully(stream, head))
					{
						int size = ReadInt(head, 0);
						// the sizes SocketStreamReader_bw accepts
						if (size < 9 || size > 2 * 1024 * 1000)
						{
							break;
						}
						byte[] frame = new byte[size];
						if (!ReadFully(stream, frame))
						{
							break;
						}
						int id = ReadInt(frame, 0);
						byte[] body = new byte[frame.Length - 9];
						Array.Copy(frame, 9, body, 0, body.Length);
						_Log(who + " <- " + Name(typeof(C2S_ActionEnumEnum), id) + " (" + id + ") " + body.Length + " bytes");
						Action<Client, byte[]> answer;
						if (_Requests.TryGetValue(id, out answer))
						{
							answer(connection, body);
						}
						else
						{
							_Log("   no answer for " + Name(typeof(C2S_ActionEnumEnum), id));
						}
					}
				}
			}
			catch (Exception e)
			{
				_Log(who + " error : " + e.Message);
			}
			lock (_GameClients) _GameClients.Remove(client);
			lock (_InGame) _InGame.RemoveAll(c => c.Stream == connection.Stream);
			if (connection.Role != null) connection.Role.logoutTime = Now();
			_Log(who + " closed");
		}

		private void CheckVersion(Client client, byte[] body)
		{
			C2SCheckVersionNew request = Read<C2SCheckVersionNew>(body);
			// the client's own version is the current one: nothing to update; the account platform
			// comes back as the bind type
			S2CCDNVersion version = new S2CCDNVersion();
			version.canVersion = request.version;
			version.mustVersion = request.version;
			version.platform = request.platform;
			// the download folders on this machine's content address (nothing serves it); the
			// client takes the head icons' address from the part before "client"
			version.androidDir = "http://127.0.0.1:9080/client/android/";
			version.iosDir = "http://127.0.0.1:9080/client/ios/";
			Send(client, S2C_ActionEnumEnum.S2CVerSion, version);
			PBServerList servers = new PBServerList();
			servers.servers.AddRange(ServerList(client).servers);
			Send(client, S2C_ActionEnumEnum.S2C_CheckGetServerLst, servers);
			Send(client, S2C_ActionEnumEnum.S2CVerSionLanguage, new S2CCDNLanguages());
		}

		private void Login(Client client, byte[] body, int reply)
		{
			C2SLogin request = Read<C2SLogin>(body);
			S2CLogin login = new S2CLogin();
			lock (_Lock)
			{
				Account account;
				string device = request.devicecode ?? string.Empty;
				// a platform sign-in (LoginByAccountBind: bind type and the platform's account id)
				// gives the game account bound to it, a device login the device's own
				string bind = string.IsNullOrEmpty(request.other_id) ? null : BindKey(request.auth_type, request.other_id);
				login.is_first_login = (bind != null ? _AccountsByBind.TryGetValue(bind, out account) : _AccountsByDevice.TryGetValue(device, out account)) ? 0 : 1;
				if (account == null)
				{
					account = new Account(_Social, _World) { UserId = ++_NextUserId };
					if (bind != null)
					{
						account.Binds[request.auth_type] = request.other_id;
						_AccountsByBind[bind] = account;
					}
					else
					{
						_AccountsByDevice[device] = account;
					}
				}
				// bound or not, and the name of a bound platform account
				login.is_bind = account.Binds.Count > 0 ? 1 : 0;
				foreach (string name in account.Binds.Values)
				{
					login.account_name = name;
				}
				_AccountsByToken.Remove(account.Token ?? string.Empty);
				account.Token = Guid.NewGuid().ToString("N");
				_AccountsByToken[account.Token] = account;
				login.userId = account.UserId;
				login.token = account.Token;
				login.last_login_server_id = account.LastServer;
				foreach (KeyValuePair<int, PBRoleInfo> role in account.Roles)
				{
					login.roles.Add(new PBIntLongKeyValue { key = role.Key, value = role.Value.role_id });
				}
			}
			Send(client, reply, login);
		}

		private void LoginServer(Client client, byte[] body)
		{
			if (Array.IndexOf(SERVER_IDS, (int)Read<PBLong>(body).value) < 0)
			{
				Send(client, S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_SUCH_SERVER });
				return;
			}
			// every listed server is served by this stand-in's game server; the client takes the
			// address from "test|overseas" by its GetLoginServer setting
			PBStringKeyValue address = new PBStringKeyValue();
			address.key = IPAddress.Loopback + "|" + IPAddress.Loopback;
			address.value = GamePort.ToString();
			Send(client, S2C_ActionEnumEnum.GetServerIpPort, address);
		}

		/// <summary>A listed server's name: "Local 1" for 1001.</summary>
		public static string ServerName(int serverId)
		{
			return "Local " + (serverId - 1000);
		}

		/// <summary>
		/// The servers, open (the newest recommended), and the roles of the account authenticated on this connection.
		/// </summary>
		private S2CServerList ServerList(Client client)
		{
			S2CServerList list = new S2CServerList();
			foreach (int id in SERVER_IDS)
			{
				PBServerInfo info = new PBServerInfo();
				info.server_id = id;
				info.server_name = ServerName(id);
				info.state = 1;
				info.is_recommend = id == SERVER_IDS[SERVER_IDS.Length - 1] ? 1 : 0;
				list.servers.Add(info);
			}
			lock (_Lock)
			{
				if (client.Account != null)
				{
					foreach (KeyValuePair<int, PBRoleInfo> role in client.Account.Roles)
					{
						list.roles.Add(new PBUserRole { server_id = role.Key, role_id = (int)role.Value.role_id });
					}
				}
			}
			return list;
		}

		private void Auth(Client client, byte[] body)
		{
			C2SAuth request = Read<C2SAuth>(body);
			PBRoleInfo role = null;
			bool unknown = false;
			lock (_Lock)
			{
				Account account;
				int serverId = request.server_id > 0 ? (int)request.server_id : SERVER_ID;
				if (Array.IndexOf(SERVER_IDS, serverId) < 0)
				{
					unknown = true;
				}
				else if (request.token != null && _AccountsByToken.TryGetValue(request.token, out account) && account.UserId == request.user_id)
				{
					if (!account.Roles.TryGetValue(serverId, out role))
					{
						role = NewRole(serverId);
						account.Roles[serverId] = role;
						_Log("   created role " + role.role_id + " on server " + serverId);
					}
					client.Account = account;
					client.Role = role;
					account.LastServer = serverId;
					account.OnlineSince = Now();
					account.WorldWar.PlaceCity(role);
					PBRoleInfo entered = role;
					account.WorldWar.Alliance = () => _Social.Alliance(entered);
				}
			}
			if (role == null)
			{
				// the login failure the client knows: token check failed; or a server not listed
				Send(client, S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = unknown ? NO_SUCH_SERVER : -10012 });
				return;
			}
			S2CEnterGame enter = new S2CEnterGame();
			enter.has_role = true;
			enter.server_id = role.serverId;
			enter.server_name = ServerName(role.serverId);
			Send(client, S2C_ActionEnumEnum.S2CEnterGame, enter);
			Send(client, S2C_ActionEnumEnum.S2CEnterGameRoleInfo, role);
			Send(client, S2C_ActionEnumEnum.S2CEnterGameCityInfo, client.Account.CityUi.City());
			// every part's time queues under way: the city's, the fleet's, the daily missions'
			S2CQueueTimesList queues = client.Account.CityUi.Queues();
			queues.queueTimeList.AddRange(client.Account.Fleet.QueueTimes());
			queues.queueTimeList.AddRange(client.Account.EventsShop.QueueTimes());
			Send(client, S2C_ActionEnumEnum.S2CEnterGameQueueTimes, queues);
			Send(client, S2C_ActionEnumEnum.S2CEnterGameTroop, client.Account.Fleet.Wounded());
			Send(client, S2C_ActionEnumEnum.S2CEnterGameTrack, _Social.Tracks(role));
			// the online reward to come, its time counted from this login (RewardMgr counts it down); none once all are taken
			int[] online = client.Account.OnlineStage < ONLINE_REWARDS.Length ? ONLINE_REWARDS[client.Account.OnlineStage] : null;
			Send(client, S2C_ActionEnumEnum.S2CEnterGameOnlineReward, online == null ? new S2COnlineRewardInfo() : new S2COnlineRewardInfo { lef_time = online[0], start_time = client.Account.OnlineSince, rewards = OnlineRewards(online) });
			Send(client, S2C_ActionEnumEnum.S2CEnterGameNewGuide, client.Account.CityUi.NewGuide());
			// the switches of the modules, then what their managers start from: the login rewards
			// (the login counted among the thirty login days), the egg draws' configuration, the
			// zero-gold offer
			Send(client, S2C_ActionEnumEnum.S2CFunctionSwitch, client.Account.EventsShop.Switches());
			Send(client, S2C_ActionEnumEnum.S2CFunctionSwitch, WorldWarHandlers.TalentSwitches());
			Send(client, S2C_ActionEnumEnum.S2CLoginRewardNew, client.Account.EventsShop.LoginRewards());
			Send(client, S2C_ActionEnumEnum.S2CThirtyDayRewardInto, client.Account.EventsShop.Login());
			Send(client, client.Account.EventsShop.Eggs(role));
			Send(client, S2C_ActionEnumEnum.S2CZeroBuy, client.Account.EventsShop.ZeroBuy());
			// the chapter under way and its tasks (TaskMgr)
			Send(client, S2C_ActionEnumEnum.S2CAllTask, client.Account.CityUi.Chapter());
			// what follows the entry, the after-enter-game answer last: its handler's end (the address
			// saved) closes the entry
			Send(client, S2C_ActionEnumEnum.S2CAfterEnterGameSubmarines, client.Account.Fleet.Submarines());
			Send(client, S2C_ActionEnumEnum.S2CRoleItemCVEquips, client.Account.Fleet.Equips());
			Send(client, S2C_ActionEnumEnum.S2CRoleAircraftCVEquips, client.Account.Fleet.EquipsOnCarriers());
			Send(client, client.Account.Fleet.Entered());
			Send(client, S2C_ActionEnumEnum.S2CAfterEnterGame, AfterEnterGame(client.Account, role));
			// the league's season, the world bosses and the small wonders
			Send(client, client.Account.WorldWar.BossesEntered(role));
			Send(client, _Social.Entered(role));
			Send(client, client.Account.EventsShop.Entered(role, client.Account.Social, client.Account.CityUi.City));
			Send(client, client.Account.WorldWar.Entered(role));
			lock (_InGame) _InGame.Add(client);
		}

		/// <summary>
		/// Sends a message to each connection whose role (by id) is in the game.
		/// </summary>
		private bool Push(long roleId, int id, object message)
		{
			List<Client> to;
			lock (_InGame) to = _InGame.FindAll(c => c.Role.role_id == roleId);
			foreach (Client client in to)
			{
				TrySend(client, id, message);
			}
			return to.Count > 0;
		}

		/// <summary>
		/// About once a second: what each part does by itself as time passes, pushed to the roles in the game.
		/// </summary>
		private void Tick()
		{
			List<Client> clients;
			lock (_InGame) clients = new List<Client>(_InGame);
			foreach (Client client in clients)
			{
				List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
				replies.AddRange(client.Account.CityUi.Tick(client.Role));
				// a fight of a march that arrived leaves its battle report, as one answered does
				replies.AddRange(client.Account.Social.Reports(client.Account.WorldWar.Tick(client.Role), client.Role));
				replies.AddRange(client.Account.Fleet.Tick(client.Role));
				replies.AddRange(client.Account.WorldWar.LeagueTick(client.Role));
				replies.AddRange(client.Account.EventsShop.Tick(client.Role));
				foreach (KeyValuePair<int, object> reply in replies)
				{
					TrySend(client, reply.Key, reply.Value);
				}
			}
		}

		/// <summary>A send to a connection that may have gone meanwhile.</summary>
		private void TrySend(Client client, int id, object message)
		{
			try
			{
				Send(client, id, message);
			}
			catch (Exception e)
			{
				_Log("   push failed : " + e.Message);
			}
		}

		/// <summary>
		/// What follows the enter-game answers, from the account's parts: the warships, carriers,
		/// research, unlocks and formations, the bags (items, equipment, planes), the daily missions,
		/// the running buffs, the role's creation time; the other parts present and empty.
		/// </summary>
		private static S2CAfterEnterGame AfterEnterGame(Account account, PBRoleInfo role)
		{
			S2CAfterEnterGame after = new S2CAfterEnterGame();
			after.research_skills = account.Fleet.Research();
			after.traps = new S2CWallInfo();
			after.troops = account.Fleet.Troops();
			after.hero_skills = new PBIntMap();
			after.bags.AddRange(account.EventsShop.Bags());
			after.bags.Add(account.Fleet.Equipment());
			after.bags.Add(account.Fleet.Planes());
			after.dailyMission = account.EventsShop.DailyMissions();
			after.mission = account.CityUi.Missions();
			after.day_counts = new S2CDayCount();
			after.limitBoosts.AddRange(account.CityUi.LimitBoosts());
			after.boosts.AddRange(account.CityUi.Boosts());
			after.troopsTrained = new PBIntMap();
			after.roleEquip = new S2CRoleEquip();
			after.roleWish = new S2CRoleWish();
			after.roleAirCraft = account.Fleet.Carriers();
			after.roleFormation = account.Fleet.Formations();
			after.Allunlock = account.Fleet.Unlocked();
			after.defend = new PBInt { value = FleetHandlers.ALERT_FORMATION };
			after.allOut = new PBInt();
			after.autoDefend = new PBInt();
			after.isAttack = new PBInt();
			after.missionRequire = new S2CMissionTypeRequireList();
			after.deliver = new PBIntMap();
			after.chargeCount = new PBArg3List();
			after.wantedPirateId = new PBIntMap();
			account.WorldWar.AfterEnterGame(after);
			after.createTime = role.createTime;
			// the powers as the city and fleet count them now: a new role's before its first tick
			List<KeyValuePair<int, object>> counted = new List<KeyValuePair<int, object>>();
			RoleDatas.CityPower(role, account.CityUi.City().building_info, counted);
			RoleDatas.FleetPowers(role, after.research_skills, after.troops, after.roleAirCraft, account.Fleet.EquipsOnCarriers(), account.Fleet.Planes(), counted);
			Dictionary<int, long> data = RoleData(role);
			lock (data)
			{
				foreach (KeyValuePair<int, long> value in data)
				{
					after.role_datas.Add(new PBRoleData { type = value.Key, data = value.Value });
				}
			}
			return after;
		}

		/// <summary>
		/// The account screen binds the signed-in platform account to the game account; one that
		/// another game account holds is refused with the code of its platform (LoginUI's codes 1-5
		/// for bind types 4-8).
		/// </summary>
		private void AccountBind(Client client, byte[] body)
		{
			C2SAccountBind request = Read<C2SAccountBind>(body);
			string key = BindKey(request.type, request.account_id);
			Account holder;
			lock (_Lock)
			{
				if (!_AccountsByBind.TryGetValue(key, out holder) || holder == client.Account)
				{
					string old;
					if (client.Account.Binds.TryGetValue(request.type, out old))
					{
						_AccountsByBind.Remove(BindKey(request.type, old));
					}
					client.Account.Binds[request.type] = request.account_id;
					_AccountsByBind[key] = client.Account;
					holder = null;
				}
			}
			if (holder != null)
			{
				Send(client, S2C_ActionEnumEnum.S2CAccountBindErrcode, new S2CAccountErrCode { code = request.type - 3, loginName = request.account_id, bindName = holder.Roles.ContainsKey(SERVER_ID) ? holder.Roles[SERVER_ID].city_name : holder.UserId.ToString() });
				return;
			}
			Send(client, S2C_ActionEnumEnum.s2cAccountTypeBind, new S2CAccountTypeInfo { type = request.type });
		}

		/// <summary>A platform account (bind type, its account id) as the key of _AccountsByBind.</summary>
		private static string BindKey(int type, string platformId)
		{
			return type + ":" + platformId;
		}

		private void AccountUnbind(Client client, byte[] body)
		{
			C2SAccountUnBind request = Read<C2SAccountUnBind>(body);
			lock (_Lock)
			{
				string old;
				if (client.Account.Binds.TryGetValue(request.type, out old))
				{
					_AccountsByBind.Remove(BindKey(request.type, old));
					client.Account.Binds.Remove(request.type);
				}
			}
			Send(client, S2C_ActionEnumEnum.s2cAccountTypeUnbind, new S2CAccountTypeInfo { type = request.type });
		}

		/// <summary>
		/// The switch screen asks what the signed-in platform account holds: result 1 with its role
		/// on the server of this connection's role (the client then logs in with that platform), 0 when it holds none.
		/// </summary>
		private void AccountChange(Client client, byte[] body)
		{
			C2SAccountChange request = Read<C2SAccountChange>(body);
			S2CAccountChange change = new S2CAccountChange();
			lock (_Lock)
			{
				Account account;
				PBRoleInfo role;
				int serverId = client.Role != null ? client.Role.serverId : SERVER_ID;
				if (_AccountsByBind.TryGetValue(BindKey(request.type, request.account_id), out account) && account.Roles.TryGetValue(serverId, out role))
				{
					change.result = 1;
					change.serverName = ServerName(serverId);
					change.roleName = role.city_name;
					change.roleLevel = role.level;
				}
			}
			Send(client, S2C_ActionEnumEnum.S2CAccountSwitch, change);
		}

		/// <summary>
		/// The account screen's new game (an account bound to a platform): the device leaves the game account, which
		/// stays with its platform account, and the device's next login makes a new one; the client logs in again as a
		/// guest (bind type 1).
		/// </summary>
		private void AccountNewGame(Client client, byte[] body)
		{
			lock (_Lock)
			{
				foreach (string device in new List<string>(_AccountsByDevice.Keys))
				{
					if (_AccountsByDevice[device] == client.Account)
					{
						_AccountsByDevice.Remove(device);
					}
				}
			}
			Send(client, S2C_ActionEnumEnum.s2cAccountNewGame, new S2CAccountNewGame { platform = 1 });
		}

		/// <summary>
		/// The role screen's own photo asks leave to upload an image of the given kind: the role's photo as it is and a
		/// new key for this upload (role, kind, one use).
		/// </summary>
		private void AvatarUploadAuth(Client client, byte[] body)
		{
			string extension = Read<PBString>(body).value;
			S2CAvatarUploadAuth auth = new S2CAvatarUploadAuth();
			auth.avatarCustom = client.Role.avatarCustom;
			auth.avatarCustomCD = client.Role.avatarCustomCD;
			auth.uploadAuth = client.Role.role_id + "-" + Guid.NewGuid().ToString("N") + "." + extension;
			Send(client, S2C_ActionEnumEnum.s2cGetPhotoAuth, auth);
		}

		/// <summary>
		/// The frame loop's countdown to the online reward ended (RewardMgr): the reward, deliverable once its time
		/// online is over, else the time left; the take (deliver) gives its items to the bag and starts the next one's
		/// time. No answer once all are taken.
		/// </summary>
		private void OnlineReward(Client client, bool take)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				Account account = client.Account;
				if (account.OnlineStage >= ONLINE_REWARDS.Length)
				{
					return;
				}
				int[] reward = ONLINE_REWARDS[account.OnlineStage];
				int left = account.OnlineSince + reward[0] - Now();
				if (take && left <= 0)
				{
					replies.AddRange(account.EventsShop.AddItems(reward[1], reward[2]));
					replies.Add(Reply(S2C_ActionEnumEnum.S2COnlineRewardDeliverResp, OnlineRewards(reward)));
					account.OnlineStage++;
					account.OnlineSince = Now();
					if (account.OnlineStage >= ONLINE_REWARDS.Length)
					{
						reward = null;
					}
					else
					{
						reward = ONLINE_REWARDS[account.OnlineStage];
						left = reward[0];
					}
				}
				if (reward != null)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2COnlineRewardInfo, new S2COnlineRewardInfo { can_deliver = left <= 0, lef_time = Math.Max(left, 0), start_time = account.OnlineSince, rewards = OnlineRewards(reward) }));
				}
			}
			Send(client, replies);
		}

		private static PBRewardList OnlineRewards(int[] reward)
		{
			PBRewardList list = new PBRewardList();
			list.reward.Add(new PBReward { type = EventsShopHandlers.REWARD_ITEM, arg1 = reward[1], arg2 = reward[2] });
			return list;
		}

		private PBRoleInfo NewRole(int serverId)
		{
			PBRoleInfo role = new PBRoleInfo();
			role.role_id = ++_NextRoleId;
			role.city_name = "Commander" + role.role_id;
			role.level = 1;
			role.serverId = serverId;
			role.createTime = Now();
			role.loginTime = role.createTime;
			role.gold = 1000;
			role.oil = 5000;
			role.electric = 5000;
			role.uranium = 5000;
			// no carrier plane yet (opt 0), which the city's queue panel (QueueTimeUI) reads
			role.planeInfo = new PBHavePlaneInfo();
			return role;
		}

		private void ServerTime(Client client, byte[] body, int reply)
		{
			PBLong request = Read<PBLong>(body);
			// key: the client's time as sent, value: the server time, both in milliseconds
			Send(client, reply, new PBLongKeyValue { key = request.value, value = NowMs() });
		}

		/// <summary>Sends each reply (id, message) in turn.</summary>
		private void Send(Client client, IEnumerable<KeyValuePair<int, object>> replies)
		{
			foreach (KeyValuePair<int, object> reply in replies)
			{
				Send(client, reply.Key, reply.Value);
			}
		}

		/// <summary>
		/// A null message is an answer without body.
		/// </summary>
		private void Send(Client client, int id, object message)
		{
			MemoryStream body = new MemoryStream();
			if (message != null)
			{
				ProtoBuf.Serializer.NonGeneric.Serialize(body, message);
			}
			byte[] frame = new byte[13 + body.Length];
			WriteInt(frame, 0, frame.Length - 4);
			WriteInt(frame, 4, id);
			body.ToArray().CopyTo(frame, 13);
			lock (client)
			{
				client.Stream.Write(frame, 0, frame.Length);
			}
			_Log("   -> " + Name(typeof(S2C_ActionEnumEnum), id) + " (" + id + ") " + body.Length + " bytes");
		}

		/// <summary>
		/// The name of an id among the constants of C2S_ActionEnumEnum or S2C_ActionEnumEnum.
		/// </summary>
		private static string Name(Type ids, int id)
		{
			foreach (FieldInfo field in ids.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (field.IsLiteral && (int)field.GetValue(null) == id)
				{
					return field.Name;
				}
			}
			return "unknown";
		}

		private static bool ReadFully(Stream stream, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}
			return true;
		}

		private static int ReadInt(byte[] buffer, int offset)
		{
			return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, offset));
		}

		private static void WriteInt(byte[] buffer, int offset, int value)
		{
			BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)).CopyTo(buffer, offset);
		}
	}
}
