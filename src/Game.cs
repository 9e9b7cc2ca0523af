/*
 * Holds the client's global game state in one singleton: resource path prefixes, login and account
 * data, device identifiers, UI flags and a long set of feature managers exposed through static
 * accessors. Account binding and session strings are stored twice, in PlayerPrefs and in
 * CacheDataManager. Their getters read the cache first and, when it is empty, fall back to
 * PlayerPrefs and copy that value into the cache. Last-login server records are keyed by
 * GameIpConfig.LocalServerIp, so each configured login endpoint keeps its own record.
 * IsLoginPassport combines those records with a game-config row to decide whether the client's own
 * login screen is shown. The static manager properties all resolve through
 * Singleton<Game>.Instance, so they read whatever the single instance's fields hold at the moment
 * of the call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Pay;
using UnityEngine.SceneManagement;

public partial class Game : Singleton<Game>
{
    public long CurrTime;       //当前时间
	/// <summary>
	/// Folder constants end with a slash so a file name can be appended directly, as in
	/// HeadImageStr + name, while the two -hui constants hold a bare asset name with no folder.
	/// </summary>
	public const string AllianceIconStr = "Textures/AllianceIcon/";//联盟图片
	public const string AllianceIconHuiStr = "AllianceSymbol-hui";//联盟图片
	public const string HeadImageStr = "Textures/HeadIcons/";	//头像图片
    public const string HeadImageHuiStr = "HeadImage-hui";//灰色头像图片
	public const string CommonIconStr = "Textures/CommonIcons/";//通用图标
	public const string BuildIconStr = "Textures/City/CityBuilding/";//建筑图标
	public const string ItemIconStr = "Textures/Item/";//道具icon
	public const string MailInfoIconStr = "Textures/MailInfoImage/";//邮件信息头像图片

	public const string HeroSkillIconStr = "Textures/City/AcademyIcons/";//英雄技能icon
	public const string HeroImageStr = "Textures/HeroImage/";//英雄图片
    public const string NewCommonIconStr = "Textures/NewCommonIcons/";//新的通用图标
    public string CurrUrl;
    private int AuditServiceID = 1000;              //苹果审核服的logicid
    public int RequestInt;
    public bool BeginGetResList = false;  //gamebeginlistmgr用以判断是否获取了配置相关信息
    public static bool IsInGamePausding;
    /// <summary>
    /// Created as a field initializer, so the socket manager exists as soon as the Game instance
    /// does, before any login step runs.
    /// </summary>
    private SocketNetWorkMgr_bw _SocketNetWorkMgr = new SocketNetWorkMgr_bw();

	private GameBase _ClientInfo = new GameBase();

	/// <summary>
	/// Starts as an empty message object rather than null; ClientRoleInfo hands out this reference
	/// and its setter replaces it wholesale.
	/// </summary>
	private net_pb.PBRoleInfo RoleInfo = new net_pb.PBRoleInfo();

    /// <summary>
    /// Both dictionaries map an int key to a long value; the RoleData and RolePower setters swap
    /// the whole dictionary reference, so code still holding the old reference keeps seeing the old
    /// contents.
    /// </summary>
    private Dictionary<int, long> _roleDataList = new Dictionary<int, long>();
    private Dictionary<int, long> _rolePower = new Dictionary<int, long>();
    private long _oldTotaPower;
    public bool EnterGameState = false;

    public bool EnterGameServerState = false;
    public bool EnterBeginAnimServerState = false;
	
	/// <summary>
	/// The equipment an inventory item carries.
	/// </summary>
	public static net_pb.PBEquipInfo GetEquipInfo(net_pb.PBItem item)
	{
		// Throws NullReferenceException when item is null; otherwise it returns the item's equip
		// field as it stands, with no copy made.
		return item.equip;
	}

	public Dictionary<int,long> RoleData
	{
		get
		{
			return _roleDataList;
		}
		set
		{
			// Replaces the dictionary reference instead of copying entries into the existing one.
			_roleDataList = value;
		}
	}
    public Dictionary<int, long> RolePower
    {
        get
        {
            return _rolePower;
        }
        set
        {
            _rolePower = value;
        }
    }
	//登陆方式
	private ELoginMode _LoginMode = ELoginMode.EMyPassword;

    public ELoginMode LoginMode
    {
        get { return _LoginMode; }
        set { _LoginMode = value; }
    }
    
    public bool isLoadingFirst = true;
    public string User_Account = string.Empty;

	//token

	public string _TokenStr
	{
		set
		{
			// Writes the token to both PlayerPrefs and the CacheDataManager under the same key, so
			// either store can satisfy the getter later.
			PlayerPrefs.SetString("LastToken",value);
            Singleton<CacheDataManager>.instance.SaveCacheStringData("LastToken",value);
		}
		get
		{
            // Reads the cache first; an empty result falls back to PlayerPrefs and copies that
            // value into the cache so later reads stay on the cache path. When neither store has a
            // value, the PlayerPrefs default is returned and cached, and because the cached value
            // is still empty the fallback runs again on the next read.
            string CacheLastToken = Singleton<CacheDataManager>.instance.GetCacheStringData("LastToken");
            if (string.IsNullOrEmpty(CacheLastToken))
            {
                CacheLastToken = PlayerPrefs.GetString("LastToken");
                Singleton<CacheDataManager>.instance.SaveCacheStringData("LastToken", CacheLastToken);
            }
            return CacheLastToken;
		}
	}

	private int _AuthType;       //当前登录账号类型 

    public int AuthType
    {
        get { return _AuthType; }
        set { _AuthType = value; }
    }

	/// <summary>
	/// Starts at -1 and keeps that value until the setter first runs; after any assignment it is at
	/// least 1, which IsLoginPassport relies on when it tests BindType &gt; 0.
	/// </summary>
	private int _BindType = -1;     //本账号绑定，绑定Facebook类型   1:PP账号 2:Facebook  3.Twitter
    public int BindType
    {
        get
        {
            GameDebug.Log("---------------------BindType get  : " + _BindType);
            return _BindType;
        }
        set
        {
            // This log line runs before the assignment, so it prints the previous value, while the
            // next log prints the new one before clamping.
            GameDebug.Log("-----======================pe set  : " + _BindType);
            _BindType = value;
            GameDebug.Log("---------==============--BindType set  : " + _BindType);
            // Any value below 1 is raised to 1, so assigning 0 or -5 stores 1; values of 1 and
            // above are kept unchanged.
            if (_BindType < 1)
            {
                _BindType = 1;
            }
        }
    }		
    /// <summary>
    /// 是否已经绑定Facebook  1：没绑定 2：绑定过 3：绑定过，但是解除当前绑定，本次并未绑定操作 
    /// </summary>
	private string _FaceBookIsBind;
    public string FaceBookIsBind
    {
		get
		{
			// Unlike the token, the value is held in _FaceBookIsBind, so the stores are consulted
			// only while that field is null or empty; once a non-empty value is loaded or
			// assigned, reads return the field without touching the cache.
			if (string.IsNullOrEmpty (_FaceBookIsBind)) {
                _FaceBookIsBind = Singleton<CacheDataManager>.instance.GetCacheStringData("FBIsBind");
                if (string.IsNullOrEmpty(_FaceBookIsBind))
                {
                    _FaceBookIsBind = PlayerPrefs.GetString("FBIsBind");
                    Singleton<CacheDataManager>.instance.SaveCacheStringData("FBIsBind", _FaceBookIsBind);
                }		
			}
			return _FaceBookIsBind;
		}
		set
		{
			// Writes PlayerPrefs, the cache and the in-memory field together, so the next get
			// returns this value straight from the field.
			PlayerPrefs.SetString("FBIsBind",value);
            Singleton<CacheDataManager>.instance.SaveCacheStringData("FBIsBind", value);
			_FaceBookIsBind = value;
        }
    }
    /// <summary>
    /// 存储的FB用户 并用来审核
    /// </summary>
    public string FBAccountSession
    {
        get 
        {
            // No in-memory copy is kept here, so every read queries CacheDataManager and logs, and
            // falls back to PlayerPrefs whenever the cache returns empty.
            string FBsessionstr = Singleton<CacheDataManager>.instance.GetCacheStringData("FBAccountSession");
            GameDebug.Log("读取FBAccountSession");
            if (string.IsNullOrEmpty(FBsessionstr))
            {
                FBsessionstr = PlayerPrefs.GetString("FBAccountSession");
                GameDebug.Log("从缓存中读取FBAccountSession");
                Singleton<CacheDataManager>.instance.SaveCacheStringData("FBAccountSession", FBsessionstr);
                GameDebug.Log("保存FBAccountSession");
            }
            return FBsessionstr;
        }
        set 
        {
            // Writes the cache before PlayerPrefs; both end up holding the same value, so the
            // getter finds it on the cache path.
            Singleton<CacheDataManager>.instance.SaveCacheStringData("FBAccountSession", value);
            PlayerPrefs.SetString("FBAccountSession", value);
            GameDebug.Log("保存FBAccountSession");
        }
    }

	private int _Port;				//端口号

	public int SocketPort 
	{
		get { return _Port; }
		set { _Port = value; }
	}

    /// <summary>
    /// 是否已经绑定Twitter
    /// </summary>
    private string _TwitterIsBind;
    public string TwitterIsBind
    {
        get
        {
            // Same lazy pattern as FaceBookIsBind: the stores are read only while _TwitterIsBind
            // is null or empty, and the first non-empty value found stays in the field.
            if (string.IsNullOrEmpty(_TwitterIsBind))
            {
                _TwitterIsBind = Singleton<CacheDataManager>.Instance.GetCacheStringData("TwitterIsBind");
                if (string.IsNullOrEmpty(_TwitterIsBind))
                {
                    _TwitterIsBind = PlayerPrefs.GetString("TwitterIsBind");
                    Singleton<CacheDataManager>.Instance.SaveCacheStringData("TwitterIsBind", _TwitterIsBind);
                }
            }
            return _TwitterIsBind;
        }
        set
        {
            // Updating the field along with both stores keeps the getter from returning a stale
            // in-memory value after a change.
            PlayerPrefs.SetString("TwitterIsBind", value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("TwitterIsBind", value);
            _TwitterIsBind = value;
        }
    }

    /// <summary>
    /// 存储的Twitter用户
    /// </summary>
    public string TwitterAccountSession
    {
        get
        {
            // Same cache-then-PlayerPrefs read as FBAccountSession, with no in-memory copy, so
            // each get queries CacheDataManager and backfills it from PlayerPrefs when empty.
            string sessionStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("TwitterAccountSession");
            if (string.IsNullOrEmpty(sessionStr))
            {
                sessionStr = PlayerPrefs.GetString("TwitterAccountSession");
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("TwitterAccountSession", sessionStr);
            }
            return sessionStr;
        }
        set
        {
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("TwitterAccountSession", value);
            PlayerPrefs.SetString("TwitterAccountSession", value);
        }
    }

    /// <summary>
    /// 存储的微信绑定
    /// </summary>
    public string WeChatBindSession
    {
        get
        {
            // Follows the session pattern above: cache first, PlayerPrefs as fallback, and the
            // fallback value copied into the cache.
            string sessionStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("WeChatBindSession");
            if (string.IsNullOrEmpty(sessionStr))
            {
                sessionStr = PlayerPrefs.GetString("WeChatBindSession");
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("WeChatBindSession", sessionStr);
            }
            return sessionStr;
        }
        set
        {
            // The setter writes PlayerPrefs first and then the cache, so both stores hold the same
            // value after it returns.
            PlayerPrefs.SetString("WeChatBindSession", value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("WeChatBindSession", value);
        }
    }

    /// <summary>
    /// 存储的QQ绑定
    /// </summary>
    public string QQBindSession
    {
        get
        {
            // Same cache-first read with PlayerPrefs backfill as the other binding sessions.
            string sessionStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("QQBindSession");
            if (string.IsNullOrEmpty(sessionStr))
            {
                sessionStr = PlayerPrefs.GetString("QQBindSession");
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("QQBindSession", sessionStr);
            }
            return sessionStr;
        }
        set
        {
            PlayerPrefs.SetString("QQBindSession", value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("QQBindSession", value);
        }
    }

    /// <summary>
    /// 存储的OPPO绑定
    /// </summary>
    public string OPPOBindSession
    {
        get
        {
            // Same cache-first read with PlayerPrefs backfill as the other binding sessions.
            string sessionStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("OPPOBindSession");
            if (string.IsNullOrEmpty(sessionStr))
            {
                sessionStr = PlayerPrefs.GetString("OPPOBindSession");
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("OPPOBindSession", sessionStr);
            }
            return sessionStr;
        }
        set
        {
            PlayerPrefs.SetString("OPPOBindSession", value);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("OPPOBindSession", value);
        }
    }

    private bool _isReviewServer;
    /// <summary>
    /// 是否为审核服 
    /// </summary>
    public bool IsReviewServer
    {
        get { return _isReviewServer; }
        set { _isReviewServer = value; }
    }

    /// <summary>
    /// 进入过服务器一次， 0 ：第一次，1:第二次。。。
    /// </summary>
	private int is_first_login;

    /// <summary>
    /// 进入过服务器 0 ：第一次，1:不是第一次。。。
    /// </summary>
    public int IsFirstLogin
    {
        get { return is_first_login; }
        set { is_first_login = value; }
    }

    //玩家名字		
	public string RoleName;		

	public string Rolepwd;	//玩家角色重置密码

	public int IsBind;		//授权绑定

    public string ServerName;       //服务器名称

    public long _UserID;            //玩家账户Id

    public int _ServerID;           //服务器逻辑ID

    public long _RoleID;            //账号角色ID，玩家选角色。这两个一样

    
    /// <summary>
    /// 最后登录的区服
    /// </summary>
    public int LastLoginServerId
    {
        get 
        {
            // The key joins a fixed prefix with GameIpConfig.LocalServerIp, so with a local server
            // ip A the value lives under "lastLoginServerId_A", and switching login endpoint reads
            // a separate record. Nothing is held in memory, so each access, including the several
            // inside IsLoginPassport, is a fresh cache lookup.
            int _lastLoginServerId = Singleton<CacheDataManager>.Instance.GetCacheIntData("lastLoginServerId_" + GameIpConfig.LocalServerIp);
            GameDebug.Log("Get lastLoginServerId_" + _lastLoginServerId);
            return _lastLoginServerId;
        }
        set 
        {
            // Stored only in the CacheDataManager, not in PlayerPrefs, unlike the binding sessions
            // above.
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("lastLoginServerId_" + GameIpConfig.LocalServerIp, value);
        }
    }
    /// <summary>
    /// 上次登录过的XmlSeverId 跨服用
    /// </summary>
    public int LastXmlSeverId
    {
        get
        {
            // This key has no LocalServerIp suffix, so a single value is shared across all login
            // endpoints, unlike the other last-login records.
            int _lastLoginServerId = Singleton<CacheDataManager>.Instance.GetCacheIntData("LastXmlSeverId");
            return _lastLoginServerId;
        }
        set
        {
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("LastXmlSeverId", value);
        }
    }
    /// <summary>
    /// 最后登录过的区服Ip
    /// </summary>
    private string _lastLoginServerIp = string.Empty;
    public string LastLoginServerIp
    {
        get
        {
            // Each get overwrites _lastLoginServerIp with the cached value; that refresh is what
            // keeps GetLastLoginServerIp current.
            _lastLoginServerIp = Singleton<CacheDataManager>.Instance.GetCacheStringData("lastLoginServerIp_" + GameIpConfig.LocalServerIp);
            GameDebug.Log("Get lastLoginServerIp_" + _lastLoginServerIp);
            return _lastLoginServerIp;
        }
        set
        {
            // The setter saves to the cache and mirrors the value into the backing field, so
            // GetLastLoginServerIp reflects it at once.
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("lastLoginServerIp_" + GameIpConfig.LocalServerIp, value);
            _lastLoginServerIp = value;
        }
    }
    /// <summary>
    /// 最后登录过的区服端口
    /// </summary>
    private string _lastLoginServerPort = string.Empty;
    public string LastLoginServerPort
    {
        get
        {
            // Each get refreshes _lastLoginServerPort from the cache under the same
            // LocalServerIp-suffixed key scheme as the server id.
            _lastLoginServerPort = Singleton<CacheDataManager>.Instance.GetCacheStringData("lastLoginServerPort_" + GameIpConfig.LocalServerIp);
            GameDebug.Log("Get lastLoginServerPort_" + _lastLoginServerPort);
            return _lastLoginServerPort;
        }
        set
        {
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("lastLoginServerPort_" + GameIpConfig.LocalServerIp, value);
            _lastLoginServerPort = value;
        }
    }
    /// <summary>
    /// Returns the backing field without reading the cache, so it reflects only the most recent get
    /// or set of LastLoginServerPort, and stays string.Empty before either has run.
    /// </summary>
    public string GetLastLoginServerPort
    {
        get { return _lastLoginServerPort; }
    }
    /// <summary>
    /// Like GetLastLoginServerPort, this returns only what the last get or set of LastLoginServerIp
    /// left in the field.
    /// </summary>
    public string GetLastLoginServerIp
    {
        get { return _lastLoginServerIp; }
    }
    /// <summary>
    /// 最后登录过的区服绑定类型
    /// </summary>
    private int _lastLoginBingType = -1;
    public int LastLoginBingType
    {
        get
        {
            // This log line reads LastLoginServerId, which is a separate cache lookup with its own
            // log output, on every get of the bind type.
            GameDebug.Log("Game.Instance.LastLoginServerId " + Game.Instance.LastLoginServerId);
            // IsLoginPassport treats any cached value not above 0 as no recorded binding for the
            // last server.
            _lastLoginBingType = Singleton<CacheDataManager>.Instance.GetCacheIntData("lastLoginBingType_" + GameIpConfig.LocalServerIp);
            return _lastLoginBingType;
        }
        set
        {
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("lastLoginBingType_" + GameIpConfig.LocalServerIp, value);
            _lastLoginBingType = value;
        }
    }
    /// <summary>
    /// 通过配置文件判断是否登录界面需要显示。
    /// </summary>
    /// <returns>是否显示</returns>
    public bool IsLoginPassport()
    {
        //0 表示判断客户端控制，1 表示通过配置控制
        if (GamePlayerConfig.IsLoginPassport == (int)GamePlayerConfig.GamePlayerConfigEnum.DefultEnum)
        {
            // Arg2 of the isclientshowclientlogin game-config row is the on/off switch; an empty
            // value, the literal text "null" or a non-number all keep the client login screen
            // shown by returning true.
            string arg2 = ExlField_GameConfig.GetArg2((int)gamesetStringEnumElemId.isclientshowclientlogin);
            if (string.IsNullOrEmpty(arg2) || arg2 == "null")
            {
                //返回默认值，不开启功能
                return true;
            }
            int isOpen = 0;
            if (!int.TryParse(arg2, out isOpen))
            {
                //返回默认值，不开启功能
                return true;
            }

            // Only the OpenFunction value turns on the server-list check; any other number skips
            // it and reaches the final return true.
            if (isOpen == (int)GamePlayerConfig.GamePlayerConfigEnum.OpenFunction)
            {
                bool isInRange = false; //true在配置表区服中
                // Arg3 lists servers separated by '|', each entry either a single id or an
                // inclusive "start,end" range. Example: "5|10,20" with last server 15 skips 5,
                // then finds 15 inside 10..20 and sets isInRange.
                string arg3 = ExlField_GameConfig.GetArg3((int)gamesetStringEnumElemId.isclientshowclientlogin);
                string[] serverList = arg3.Split('|');
                if (serverList != null)
                {
                    string[] tempArray = null;
                    for (int i = 0; i < serverList.Length; i++)
                    {
                        // Empty segments, such as the one produced by a trailing '|', are skipped
                        // instead of failing the parse.
                        if (string.IsNullOrEmpty(serverList[i]))
                        {
                            continue;
                        }
                        // Entries that split into more than two parts match neither branch below
                        // and are passed over without stopping the scan.
                        tempArray = serverList[i].Split(',');
                        if (tempArray == null)
                        {
                            continue;
                        }
                        if (tempArray.Length == 1)
                        {
                            int serverId = 0;
                            // A non-numeric single id ends the whole scan with break, so later
                            // entries are not checked and isInRange stays false.
                            if (!int.TryParse(tempArray[0], out serverId))
                            {
                                break;
                            }
                            if (Game.Instance.LastLoginServerId == serverId)
                            {
                                isInRange = true;
                                // Stops at the first match; the order of entries in Arg3 only
                                // decides how early the loop ends, not the result.
                                break;
                            }
                        }
                        else if (tempArray.Length == 2)
                        {
                            int starId = 0;
                            int endId = 0;

                            // A malformed bound in a range entry also ends the scan, the same as a
                            // bad single id.
                            if (!int.TryParse(tempArray[0], out starId))
                            {
                                break;
                            }
                            if (!int.TryParse(tempArray[1], out endId))
                            {
                                break;
                            }
                            // Both ends are inclusive, so with "10,20" the servers 10 and 20 both
                            // count as in range.
                            if (Game.Instance.LastLoginServerId >= starId && Game.Instance.LastLoginServerId <= endId)
                            {
                                isInRange = true;
                                break;
                            }
                        }
                    }
                }
                // Hiding the client login screen requires all of these together: last server in
                // the configured list, not a review server, a cached IP and port, and a recorded
                // bind type above 0. Each Game.Instance property here rereads the cache, and
                // LastLoginBingType logs on every read.
                if (isInRange && !Game.Instance.IsReviewServer && !string.IsNullOrEmpty(Game.Instance.LastLoginServerIp) && !string.IsNullOrEmpty(Game.Instance.LastLoginServerPort) && LastLoginBingType > 0)
                {
                    //如果有绑定关系， 且绑定类型不一致，显示自己的PP登录界面
                    if (Game.Instance.BindType > 0 && Game.Instance.BindType != LastLoginBingType)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

        }
        // Reached when config control is off, the switch is not OpenFunction, or any of the hide
        // conditions above fails, so showing the screen is the default outcome.
        return true;
    }

	/// <summary>
	/// 客户端Ip 
	/// </summary>
	private string _ClientIp = string.Empty;


	/// <summary>
	/// 客户端Ip
	/// </summary>
	public string ClientIp
	{
		get{return _ClientIp;}
		set{_ClientIp = value;}

	}

	/// <summary>
	/// CDNIp
	/// </summary>
	private string _CdnIp = string.Empty;

	/// <summary>
	/// CDNIp
	/// </summary>
	public string CdnIp
	{
		get{return _CdnIp;}

		set{_CdnIp = value;}
	}
	

	/// <summary>
	/// 客户端Dns
	/// </summary>
	private string _LocalDns = string.Empty;


	/// <summary>
	/// 客户端Dns
	/// </summary>
	public string LocalDns
	{
		get{return _LocalDns;}
		set{_LocalDns = value;}

	}

    /// <summary>
    /// _switchServerId and curServerId are independent fields; SwitchServerId and CurrentServerId
    /// do not sync them, so setting one leaves the other unchanged.
    /// </summary>
    private int _switchServerId;
    private int curServerId;

	/// <summary>
	/// 当前切换到的服务器Id
	/// </summary>
	public int SwitchServerId
	{
		get{return _switchServerId;}
		set{_switchServerId = value;}
	}
    /// <summary>
    /// 判断是否有服务器list
    /// </summary>
    private bool _CheckSocketServerIp;
    public bool CheckSocketServerIp
    {
        get
        {
            return _CheckSocketServerIp;
        }
        set
        {
            _CheckSocketServerIp = value;
        }
    }
	/// <summary>
	/// 当前切换到的服务器Id
	/// </summary>
	public int CurrentServerId
	{
		get{return curServerId;}
		set{curServerId = value;}
	}

    /// <summary>
    /// 玩家角色列表
    /// </summary>
    private Dictionary<int, long> _havaRoleId =
        new Dictionary<int, long>();

    public Dictionary<int, long> HavaRoleId
    {
        get { return _havaRoleId; }
        // Replaces the dictionary reference, so earlier holders of HavaRoleId keep the previous
        // collection.
        set { _havaRoleId = value; }
    }
    /// <summary>
    /// 每台设备唯一码
    /// </summary>
    public string QuickDeviceId = string.Empty;

    /// <summary>
    /// 每台设备登陆码
    /// </summary>
    public string devicecode = string.Empty;
    /// <summary>
    /// 每台设备登陆码
    /// </summary>
    public string devicecode2 = string.Empty;
    /// <summary>
    /// 每台设备登陆类型
    /// </summary>
    public string deviceType = string.Empty;
    /// <summary>
    /// 每台设备登陆的token
    /// </summary>
    public string deviceToken = string.Empty; 
    /// <summary>
    /// 每台设备登陆的机型
    /// </summary>
    public string deviceModel = string.Empty;
    /// <summary>
    /// 设备唯一码，华为
    /// </summary>
    public string _OtherID = string.Empty;

    public bool IsCityScene = true;//判断是在野外还是在城内

    public bool IsOnClickSwtichServer = false;

    public bool IsOnClickFBAccount = false;

    /// <summary>
    /// Static flags belong to the type rather than the instance, so they hold their values
    /// independently of the singleton's fields.
    /// </summary>
    public static bool BaseUped = false;//当前建筑是否已经升级 除devicebase
    public static bool CVUped = false;//当前建筑是否已经升级 devicebase

    private bool _isShowBattleTip = true;

    public bool IsShowBattaleTip
    {
        get { return _isShowBattleTip; }
        set { _isShowBattleTip = value; }
    }

    private float _screenwidth;
    /// <summary>
    /// Read-only from outside; only Game's own code can change _screenwidth and _screenheight.
    /// </summary>
    public float ScreenWidth
    {
        get { return _screenwidth; }        
    }

    private float _screenheight;
    public float ScreenHeight
    {
        get { return _screenheight; }
    }

    public bool IsAllianceToAttr = false;	//是否打开个人属性面板直接打开联盟属性面板

    /// <summary>
    /// 游戏进行到的第几天
    /// </summary>
    public int GameStartDays;

    public int RallyCount = 0;

    public int DefenCount = 0;


	private bool isAllianceShipHelp;//是否是联盟帮助建造
	public bool IsAllianceShipHelp{
		get{ return isAllianceShipHelp;}	
		set{isAllianceShipHelp = value;}
	}

	private bool isClickShipHelpBtn;
	public bool IsClickShipHelpBtn{
		get { return isClickShipHelpBtn; }
		set{isClickShipHelpBtn = value;}
	}

	private bool isOpenByLevelUp;
	public bool IsOpenByLevelUp{
		get { return isOpenByLevelUp; }
		set{isOpenByLevelUp = value;}
	}

    private int oldvipLevel;
    private int oldvipPoint;
	private bool isVipUpdateByLogin = false;



    public int OldVipLevel
    {
        get
        {
            return oldvipLevel;
        }
        set
        {
            oldvipLevel = value;
        }
    }

    public int OldVipPoint
    {
        get
        {
            return oldvipPoint;
        }
        set
        {
            oldvipPoint = value;
        }

    }

	public bool IsVipUpdateByLogin
	{
		get
		{
			return isVipUpdateByLogin;
		}
		set
		{
			isVipUpdateByLogin = value;
		}
	}
    /// <summary>
    /// 上传图片 获得的sureid
    /// </summary>
    private string _uploadPhotoAuth = string.Empty;
    public string UploadPhotoAuth
    {
        get
        {
            return _uploadPhotoAuth;
        }
        set
        {
            _uploadPhotoAuth = value;
        }
    }
    /// <summary>
    /// 帮助了多少次
    /// </summary>
    private int _helpShiftMsgCount = 0;
    public int HelpShiftMsgCount
    {
        get
        {
            return _helpShiftMsgCount;
        }
        set
        {
            _helpShiftMsgCount = value;
        }

    }
    /// <summary>
    /// 点开首冲返利才能添加红点，设置true ，点开设置false。
    /// </summary>
    private bool _payRebateFlag = true;
    public bool PayRebateFlag
    {
        get
        {
            return _payRebateFlag;
        }
        set
        {
            _payRebateFlag = value;
        }
    }
    /// <summary>
    /// 判断语言是阿拉伯语
    /// </summary>
    public bool isArabic()
    {
        // Returns false for null or empty before any comparison is made.
        if (string.IsNullOrEmpty(Game.instance.languageStr))
        {
            return false;
        }
        // An exact, case-sensitive match on "Arabic" or "ar"; forms such as "AR" or "ar-SA" return
        // false.
        if (Game.instance.languageStr == "Arabic" ||Game.instance.languageStr=="ar")
        {
            return true;
        }
        return false;
    }

    public bool _EnterGamed = false;            //进入过游戏
    private bool _IsNextIp = false;

    #region 游戏初始化进度
    private bool _IsInitGame = false;
	private Global.OnBeginInitGame _OnBeginInitGame;
    public string languageStr;
    #endregion

    //该属性监听登陆初始化数据处理工作
    public bool isNeedInitEnterGame = false;
    public net_pb.S2CEnterGame ays_EnterGame;

    public bool LoadObjectForCityScence;

	/// <summary>
	/// 切换场景
	/// </summary>
	private ESceneType _ESceneType = ESceneType.ECity;
	public ESceneType SceneType
	{
		get{ return _ESceneType;	}

		set{ _ESceneType = value;	}
	}
    //玩家绑定token
    public string _accountBindName = string.Empty;

    public string AccountBindName
    {
        get { return _accountBindName; }
        set { _accountBindName = value; }
    }

    private string pushtoken = string.Empty;



    /// <summary>
    /// 玩家服务器推送用的token
    /// </summary>
    public string ServerPushToken
    {
        get { return pushtoken; }
        set { pushtoken = value; }
    }

    /// <summary>
    /// 当前玩家的总个数
    /// </summary>
	public static int CurrPassportCount = 0;
	/// <summary>
	/// 跨服选择服务器列表
	/// </summary>
	private List<net_pb.PBServerInfo> _serverList = new List<net_pb.PBServerInfo>();
	public List<net_pb.PBServerInfo> ServerList {
		get{ return _serverList; }
		// Replaces the list reference, so code holding the old list does not see the new server
		// entries.
		set{ _serverList = value; }
	} 

    /// <summary>
    /// 客户端信息
    /// </summary>
    public GameBase CInfo
    {
        // Read-only accessor for the GameBase created as a field initializer, so it is never
        // reassigned from outside.
        get { return _ClientInfo; }
    }

    #region 引导游戏管理

    private LocalResMgr _LocalResMgr;
	public static LocalResMgr LocalResMgr
	{
		// Static accessors like this one read the field from Singleton<Game>.Instance on every
		// call, so they return null while that field is unassigned, and a reference captured
		// earlier stays on the old manager if the field is later replaced.
		get{ return Singleton<Game>.Instance._LocalResMgr;}
	}

    #region 翻滚活动
    private BufferMgr _BufferMgr;
    public static BufferMgr BufferMgr
    {
        get { return Singleton<Game>.Instance._BufferMgr; }
    }
    #endregion

    ///书签管理
    private BookMarkMgr _BookMarkMgr;
    public static BookMarkMgr BookMarkMgr
    {
        get { return Singleton<Game>.Instance._BookMarkMgr; }
    }

    /// <summary>
    /// 行军列表
    /// </summary>
    private MyMarchListMgr _MyMarchListMgr;
    public static MyMarchListMgr MyMarchListMgr
    {
        get { return Singleton<Game>.Instance._MyMarchListMgr; }
    }
	public net_pb.PBRoleInfo ClientRoleInfo
	{
		get{ return RoleInfo;}
		set{ RoleInfo = value;}
	}

	public static net_pb.S2CFightResult S2CFightResult
	{
		// Both get and set route to the instance field _S2CFightResult, which starts explicitly as
		// null, so static callers share one stored fight result.
		get{ return Singleton<Game>.Instance._S2CFightResult;}
		set{ Singleton<Game>.Instance._S2CFightResult = value;}
	}

    private DayCountMgr _DayCountMgr;
	public static DayCountMgr DayCountMgr
	{
		get{ return Singleton<Game>.Instance._DayCountMgr;}
	}

	/// <summary>
	/// 医院管理
	/// </summary>
    private HospitalMgr _HospitalMgr;
	public static HospitalMgr HospitalMgr
	{
		get{ return Singleton<Game>.Instance._HospitalMgr;}
	}
	/// <summary>
	/// 装备管理
	/// </summary>
    private EquipmentMgr _EquipmentMgr;
	public static EquipmentMgr EquipmentMgr
	{
		get{ return Singleton<Game>.Instance._EquipmentMgr;}
	}
    /// <summary>
    /// 战机管理
    /// </summary>
    private AirPlaneMgr _AirPlaneMgr;
    public static AirPlaneMgr AirPlaneMgr
    {
        get { return Singleton<Game>.Instance._AirPlaneMgr; }
    }
    /// <summary>
    /// 升级礼包管理
    /// </summary>
    private UpgradeGiftMgr _UpgradeGiftMgr;
    public static UpgradeGiftMgr UpgradeGiftMgr
    {
        // Reads through Singleton<Game>.instance, the same singleton path the other accessors take
        // through Instance.
        get { return Singleton<Game>.instance._UpgradeGiftMgr; }
    }
    /// <summary>
    /// 战机进化
    /// </summary>
    private ACEvolutionMgr _ACEvolutionMgr;
    public static ACEvolutionMgr ACEvolutionMgr
    {
        get { return Singleton<Game>.instance._ACEvolutionMgr; }
    }
    /// <summary>
    /// 战舰进化
    /// </summary>
    private EvolutionMgr _EvolutionMgr;
    public static EvolutionMgr EvolutionMgr
    {
        get { return Singleton<Game>.instance._EvolutionMgr; }
    }
	/// <summary>
	/// 军团武器管理
	/// </summary>
    private DockArtiMgr _DockArtiMgr;
	public static DockArtiMgr DockArtiMgr
	{
		get{ return Singleton<Game>.Instance._DockArtiMgr;}
	}
    /// <summary>
    /// 舰队精华兑换管理
    /// </summary>
    private FleetCardMgr _FleetCardMgr;
    public static FleetCardMgr FleetCardMgr
    {
        get { return Singleton<Game>.Instance._FleetCardMgr; }
    }
    /// <summary>
    /// 转盘管理
    /// </summary>
    private LotteryMgr _LotteryMgr;
    public static LotteryMgr LotteryMgr
    {
        get { return Singleton<Game>.Instance._LotteryMgr; }
    }

    /// <summary>
    /// 隐藏UI管理类
    /// </summary>
    private HideOrShowMgr _HideOrShowMgr;
    
    /// <summary>
    /// 隐藏UI管理类
    /// </summary>
    public static HideOrShowMgr HideOrShowMgr
    {
        get { return Singleton<Game>.instance._HideOrShowMgr; }
    }

    /// <summary>
    /// 按android返回键的管理器 
    /// </summary>
    private AndroidBackBtnMgr _AndroidBackBtnMgr;
    /// <summary>
    /// 按android返回键的管理器 
    /// </summary>
    public static AndroidBackBtnMgr AndroidBackBtnMgr
    {
        get { return Singleton<Game>.instance._AndroidBackBtnMgr; }
    }

    /// <summary>
    /// 登录奖励管理
    /// </summary>
    private LoginRewardMgr _LoginRewardMgr;
    /// <summary>
    /// 登录奖励管理
    /// </summary>
    public static LoginRewardMgr LoginRewardMgr
    {
        get { return Singleton<Game>.instance._LoginRewardMgr; }
    }

    /// <summary>
    /// Buffer管理
    /// </summary>
    private RoleBoostsBufferMgr _RoleBoostsBufferMgr;
    public static RoleBoostsBufferMgr RoleBoostsBufferMgr
    {
        get
        {
            return Singleton<Game>.Instance._RoleBoostsBufferMgr;
        }
    }

    /// <summary>
    /// 邮件管理
    /// </summary>
    private MailMgr _MailMgr;
    public static MailMgr MailMgr
    {
        get { return Singleton<Game>.Instance._MailMgr; }
    }

    /// <summary>
    /// 战舰中心管理
    /// </summary>
    public static DockMgr DockMgr
	{
		// Reads _DockMgr, which is declared with an explicit null initializer, so this returns
		// null until that field is assigned.
		get{ return Singleton<Game>.Instance._DockMgr;}
	}

    /// <summary>
    /// 付费——PayMgr
    /// </summary>
    private PayMgr _PayMsg;
    public static PayMgr PayMsg
    {
        get { return Singleton<Game>.instance._PayMsg; }
    }

	/// <summary>
	/// The explicit null matches the default value for a reference field; it only makes the
	/// starting state visible.
	/// </summary>
	private DockMgr _DockMgr = null;				//战舰制造厂

    private ShipFactoryMgr _BarrackMgr;
    /// <summary>
    /// 兵营管理
    /// </summary>
    public static ShipFactoryMgr BarrackMgr
    {
        // The field and the accessor carry different names, _BarrackMgr and BarrackMgr, for a
        // ShipFactoryMgr instance.
        get { return Singleton<Game>.Instance._BarrackMgr; }
    }

    /// <summary>
    /// VIP管理
    /// </summary>
    private VIPMgr _VIPMgr;

    /// <summary>
    /// VIP管理
    /// </summary>
    public static VIPMgr VIPMgr
    {
        get { return Singleton<Game>.Instance._VIPMgr; }
    }

    /// <summary>
    ///海盗管理类
    /// </summary>
    private PirateMgr _PirateMgr;

    public static PirateMgr PirateMgr
    {
        get { return Singleton<Game>.instance._PirateMgr; }
    }
    /// <summary>
    /// 便捷道具盒
    /// </summary>
    private ConvenientItemBoxMgr _ConvenientItemBoxMgr;
    public static ConvenientItemBoxMgr ConvenientItemBoxMgr
    {
        get { return Singleton<Game>.instance._ConvenientItemBoxMgr; }
    }
    /// <summary>
    /// 新手管理
    /// </summary>
    private FreshmanGuideMgr _FreshmanGuideMgr;

    public static FreshmanGuideMgr FreshmanGuideMgr
    {
        get { return Singleton<Game>.instance._FreshmanGuideMgr; }
    }

    /// <summary>
    /// 活动管理类
    /// </summary>
    private ActivityMgr _ActivityMgr;

    public static ActivityMgr ActivityMgr
    {
        get { return Singleton<Game>.Instance._ActivityMgr; }
    }

    /// <summary>
    /// 世界boss管理类
    /// </summary>
    private WorldBossMgr _WorldBossMgr;
    public static WorldBossMgr WorldBossMgr
    {
        get { return Singleton<Game>.Instance._WorldBossMgr; }
    }

    /// <summary>
    /// 零元购买类
    /// </summary>
    private ZeroGoldBuyMgr _ZeroGoldBuyMgr;
    public static ZeroGoldBuyMgr ZeroGoldBuyMgr
    {
        get
        {
            return Singleton<Game>.instance._ZeroGoldBuyMgr;
        }
    }
    /// <summary>
    /// 获取队列时间套用
    /// </summary>
	private QueueTimeMgr _QueueTimeMgr;
	/// <summary>
	/// Exposed as QueTimeMgr although the field is _QueueTimeMgr; both name the same QueueTimeMgr
	/// instance.
	/// </summary>
	public static QueueTimeMgr QueTimeMgr
	{
		get{ return Singleton<Game>.Instance._QueueTimeMgr;}
	}

	/// <summary>
	/// 道具
	/// </summary>
	private ItemMgr _ItemMgr;
	/// <summary>
	/// 道具
	/// </summary>
	public static ItemMgr ItemsMgr
	{
		get{ return Singleton<Game>.Instance._ItemMgr;}
	}

	/// <summary>
	/// 商店
	/// </summary>
	private StoreMgr _StoreMgr;

	/// <summary>
	/// 商店
	/// </summary>
	public static StoreMgr StoreMgr
	{
		get{ return Singleton<Game>.Instance._StoreMgr;}
	}

	/// <summary>
	/// buffer
	/// </summary>
    private RoleBoostsMgr _RoleBoostsMgr;
	public static RoleBoostsMgr RoleBoostsMgr
	{
		get{ return Singleton<Game>.Instance._RoleBoostsMgr;}
	}

    /// <summary>
    /// 奖励管理
    /// </summary>
    private RewardMgr _RewardMgr;

	/// <summary>
	/// 联盟
	/// </summary>
	private AllianceMgr _AllianceMgr;
	/// <summary>
	/// 联盟
	/// </summary>
	public static AllianceMgr AlliancesMgr
	{
		get{ return Singleton<Game>.Instance._AllianceMgr;}
	}
	/// <summary>
	/// 联盟Boss
	/// </summary>
	private AllianceBossMgr _AlliancesBossMgr;
	/// <summary>
	/// 联盟Boss
	/// </summary>
	public static AllianceBossMgr AlliancesBossMgr
	{
		get{ return Singleton<Game>.Instance._AlliancesBossMgr;}
	}
    /// <summary>
    /// 联盟充值活动管理类
    /// </summary>
    private AllianceChargeActivityMgr _AllianceChargeActivityMgr;
    public static AllianceChargeActivityMgr AllianceChargeActivityMgr
    {
        get { return Singleton<Game>.instance._AllianceChargeActivityMgr; }
    }

    /// <summary>
    /// 累积奖励
    /// </summary>
    private AccumulativeLoginMgr _AccumulativeLoginMgr;

    /// <summary>
    /// 累积奖励
    /// </summary>
    public static AccumulativeLoginMgr AccumulativeLoginMgr
    {
        get { return Singleton<Game>.Instance._AccumulativeLoginMgr; }
    }

	/// <summary>
	/// CV界面管理
	/// </summary>
    private CVMgr _CVMgr;

	public static CVMgr CVMgr
	{
		get{ return Singleton<Game>.Instance._CVMgr;}
	}

    private CrossServerMgr _CrossServerMgr;
    /// <summary>
    /// 跨服管理类
    /// </summary>
    public static CrossServerMgr CrossServerMgr
    {
        get { return Singleton<Game>.instance._CrossServerMgr; }
    }

    /// <summary>
    /// 客户端GM后台管理类
    /// </summary>
    private ClientControlMgr _ClientControlMgr;

    public static ClientControlMgr ClientControlMgr
    {
        get { return Singleton<Game>.instance._ClientControlMgr; }
    }


    /// <summary>
    /// 学院管理
    /// </summary>
    private AcademyMgr _AcademyMgr;
    public static AcademyMgr AcademyMgr
    {
        get
        {
            return Singleton<Game>.Instance._AcademyMgr;
        }
    }

    /// <summary>
    /// 讨伐 活跃度管理类
    /// </summary>
    private ActiveDailyMgr _ActiveDailyMgr;

    public static ActiveDailyMgr ActiveDailyMgr
    {
        get { return Singleton<Game>.instance._ActiveDailyMgr; }
    }

    /// <summary>
    /// 战舰学院管理
    /// </summary>
    private WarshipAcademyMgr _WarshipAcademyMgr;

    public static WarshipAcademyMgr WarshipAcademyMgr
    {
        get { return Singleton<Game>.instance._WarshipAcademyMgr; }
    }

    /// <summary>
    /// 军械库管理
    /// </summary>
    private MunitionStoreMgr _MunitionStoreMgr;
    /// <summary>
    /// A static property despite its Get prefix, so callers use it without parentheses.
    /// </summary>
    public static MunitionStoreMgr GetMunitionStoreMgr
    {
        get { return Singleton<Game>.instance._MunitionStoreMgr; }
    }

    /// <summary>
    /// 聊天管理器
    /// </summary>
    private ChatMgr _ChatMgr;

    public static ChatMgr ChatMgr
    {
        get { return Singleton<Game>.Instance._ChatMgr; }
    }

    /// <summary>
    /// 好友管理器
    /// </summary>
    private FriendMgr _FriendMgr;

    public static FriendMgr FriendMgr
    {
        get { return Singleton<Game>.Instance._FriendMgr; }
    }

    /// <summary>
    /// 排行榜管理器
    /// </summary>
    private RankingMgr _RankingMgr;
    public static RankingMgr RankingMgr
    {
        get
        {
            return Singleton<Game>.instance._RankingMgr;
        }
    }

    /// <summary>
    /// 翻牌管理器
    /// </summary>
    private MiracleMgr _MiracleMgr;

    public static MiracleMgr MiracleMgr
    {
        get { return Singleton<Game>.Instance._MiracleMgr; }
    }

    /// <summary>
    /// 弹出窗口管理类
    /// </summary>
    private PopupControlMgr _PopupControlMgr;
    public static PopupControlMgr PopupControlMgr
    {
        get
        {
            return Singleton<Game>.instance._PopupControlMgr;
        }
    }

    /// <summary>
    /// 升级有礼
    /// </summary>
    private LevelUpRewardMgr _LevelUpRewardMgr;

    public static LevelUpRewardMgr LevelUpRewardManger
    {
        get
        {
            return Singleton<Game>.instance._LevelUpRewardMgr;
        }
    }

    /// <summary>
    /// 棱镜管理器
    /// </summary>
    private ArmTowerMgr _ArmTowerMgr;

    public static ArmTowerMgr ArmTowerMgr
    {
        get { return Singleton<Game>.instance._ArmTowerMgr; }
    }

    /// <summary>
    /// 表情管理器
    /// </summary>
    private ExpressionMgr _ExpressionMgr;

    /// <summary>
    /// 表情管理器
    /// </summary>
    public static ExpressionMgr ExpressionMgr
    {
        get { return Singleton<Game>.instance._ExpressionMgr; }
    }

    /// <summary>
    /// 保塔管理器
    /// </summary>
    private DefenceCityMgr _DefenceCityMgr;

    public static DefenceCityMgr DefenceMgr
    {
        get { return Singleton<Game>.instance._DefenceCityMgr; }
    }

   
    /// <summary>
    /// 开关功能管理器
    /// </summary>
    private FunctionSwitchMgr _FunctionMgr;
    public static FunctionSwitchMgr FunctionMgr
    {
        get
        {
            return Singleton<Game>.instance._FunctionMgr;
        }
    }

    private BoxGaChaMgr _BoxGaChaMgr;

    /// <summary>
    /// 充值买送
    /// </summary>
    public PayRewardGiftMgr _PayRewardGiftMgr;
    /// <summary>
    /// The backing field _PayRewardGiftMgr is public, so code can assign the manager directly as
    /// well as read it through this static accessor.
    /// </summary>
    public static PayRewardGiftMgr PayRewardGiftManager
    {
        get
        {
            return Singleton<Game>.instance._PayRewardGiftMgr;
        }
    }

    /// <summary>
    /// 24小时奖励
    /// </summary>
    public TwentyFourHourRewardMgr _TwentyFourHourRewardMgr;
    /// <summary>
    /// Same arrangement as PayRewardGiftManager: a public instance field behind a static read-only
    /// accessor.
    /// </summary>
    public static TwentyFourHourRewardMgr TwentyFourHourRewardMgr
    {
        get
        {
            return Singleton<Game>.instance._TwentyFourHourRewardMgr;
        }
    }


    /// <summary>
    /// 付费——PayCheckGoogleMgr
    /// </summary>
    private PayCheckGoogleMgr payCheckMgr;
    public static PayCheckGoogleMgr PaycheckMgr
    {
        // The Google and iOS payment check managers sit in separate fields, each with its own
        // static accessor.
        get { return Singleton<Game>.instance.payCheckMgr; }
    }
    /// <summary>
    /// 付费——PayCheckIOSMgr
    /// </summary>
    private PayCheckIOSMgr payCheckIOSMgr;
    public static PayCheckIOSMgr PayCheckIOSMgr
    {
        get { return Singleton<Game>.instance.payCheckIOSMgr; }
    }

    //任务管理
    private TaskMgr _TaskMgr;

    /// <summary>
    /// 头像下载管理
    /// </summary>
    private HeadImageDownAndLoadMgr _HeadImageDownAndLoadMgr;
    /// <summary>
    /// 勇者路管理
    /// </summary>
    private PowerAreaMgr _PowerAreaMgr;

    /// <summary>
    /// 跑马灯
    /// </summary>
    private MarqueeMgr _MarqueeMgr;

    private CityMgr _CityMgr;

    /// <summary>
    /// 每日任务
    /// </summary>
    private QuestMgr _questMgr;

    /// <summary>
    /// Starts explicitly as null; the static S2CFightResult property is the only path shown that
    /// reads or writes it.
    /// </summary>
    private net_pb.S2CFightResult _S2CFightResult = null;
    private PayCvMgr _PayCvMgr;

    /// <summary>
    /// 版本检测
    /// </summary>
    private CheckVersionMgr _CheckVersionMgr;

    /// <summary>
    /// 版本检测
    /// </summary>
    public static CheckVersionMgr CheckVersionMgr
    {
        // Like the other manager accessors, this returns whatever the instance field holds at the
        // time of the call.
        get { return Singleton<Game>.Instance._CheckVersionMgr; }
    }

    private CheckCanUpdateVersionMgr _CheckCanUpdateVersionMgr;

    /// <summary>
    /// 版本检测
    /// </summary>
    public static CheckCanUpdateVersionMgr CheckCanUpdateVersionMgr
    {
        get { return Singleton<Game>.instance._CheckCanUpdateVersionMgr; }
    }

    /// <summary>
    /// 迷雾联赛管理类
    /// </summary>
    private MiracleLeagueMgr _MiracleLeagueMgr;
    public static MiracleLeagueMgr MiracleLeagueMgr
    {
        get
        {
            return Singleton<Game>.instance._MiracleLeagueMgr;
        }
    }
    /// <summary>
    /// 联赛管理类
    /// </summary>
    private LeagueMatchMgr _LeagueMatchMgr;
    #region 海盗第一血活动
    /// <summary>
    /// 海盗第一血类
    /// </summary>
    private PirateFirstBloodMgr _PirateFirstBloodMgr;
    #endregion

    #region 全服资源补给
    /// <summary>
    /// 全服资源补给
    /// </summary>
    private ResupplyMgr _ResupplyMgr;
    #endregion

    #region 全服buff
    /// <summary>
    /// 全服buff活动管理器
    /// </summary>
    private AllBuffMgr _AllBuffMgr;
    #endregion

    #region  潜艇战管理
    private SubmarineMgr _SubmarineMgr;
    #endregion
    /// <summary>
    ///推图管理器
    /// </summary>
    private PveMgr _PveMgr;

    #endregion

    /// <summary>
    /// Callback signature taking two ints, passed as a group id and a description id.
    /// </summary>
    public delegate void OnClickCvDes(int groupId,int descId);
    /// <summary>
    /// A public delegate field, so handlers are combined with += and invoking it with no handler
    /// attached throws NullReferenceException.
    /// </summary>
    public OnClickCvDes OnClickCvDesCallBack;

    public bool OnStartCustomerService = false;  //只加一次 用于客服
    


}
