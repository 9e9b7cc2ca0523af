/*
 * Bridges the game to native platform code: on Android it calls the current Unity activity and
 * app-specific Java classes through AndroidJavaClass, and on iOS it calls functions imported from
 * "__Internal". It gathers device identity and device details and keeps them. The device number
 * goes into CacheDataManager and PlayerPrefs, and the device details go into a shared static
 * Hashtable that GetDeviceInfoByName and GetStringKeyValue read to build key-value messages.
 * InitHelpShiftInstance must run before the Helpshift support screens, because every show method
 * returns early while the SDK instance is null. Each show method sets the user id, name and spend
 * metadata from the current role before it opens a screen. The TouTiao and Mob Push calls check
 * for an activity first, and all calls except the two PlayMad ones catch Java-side exceptions and
 * turn them into log lines.
 */
using System;
using UnityEngine;
using net_pb;
using Helpshift;
using System.Collections;
using System.Collections.Generic;
using Helpshift.Campaigns;
using System.Runtime.InteropServices;


/// <summary>
/// 监听 第三方接口
/// </summary>
public class PluginMgr : Singleton<PluginMgr> {
    /// <summary>
    /// Functions imported from "__Internal" are linked statically into the iOS player, so they only
    /// resolve there; InitIosDeviceInfo is the method in this class that reads the device getters
    /// below.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void CopyTextToPasteboard (string text);

    [DllImport("__Internal")]
    private static extern string GetIOSDeviceNumber ();

    [DllImport("__Internal")]
    private static extern string GetBundleId ();

    [DllImport("__Internal")]
    private static extern string GetIOSDeviceName ();

    [DllImport("__Internal")]
    private static extern string GetOsVersion ();

    [DllImport("__Internal")]
    private static extern string GetVersionName ();

    [DllImport("__Internal")]
    private static extern string GetOperatorName ();

    [DllImport("__Internal")]
    private static extern string GetNetworkType ();

    [DllImport("__Internal")]
    private static extern string GetMemorySize ();

    [DllImport("__Internal")]
    private static extern string GetMacAddress ();

    [DllImport("__Internal")]
    private static extern string GetIDFA ();

    [DllImport("__Internal")]
    private static extern string GetIDFV ();

    [DllImport("__Internal")]
    private static extern string GetIPAddress ();

    [DllImport("__Internal")]
    private static extern string GetCountry ();


    /// <summary>
    /// These reporting entry points pass method names, flags, levels and purchase fields straight
    /// to native code as strings and numbers, mirroring the arguments of the TouTiao Java calls
    /// further down.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void RegisterEventByMethod(string method, bool isSuccess);

    [DllImport("__Internal")]
    private static extern void LoginEventByMethod(string method, bool isSuccess);


    [DllImport("__Internal")]
    private static extern void AccessAccountEventByType(string method, bool isSuccess);

    [DllImport("__Internal")]
    private static extern void updateLevelEventWithLevel(string level);

    [DllImport("__Internal")]
    private static extern void QuestEventWithQuestID(string questID, string questType, string questName, string questNumer, string description);


    [DllImport("__Internal")]
    private static extern void SetCurrentUserUniqueID(string userId);

    [DllImport("__Internal")]
    private static extern void PurchaseEventWithContentType(string content_type, string content_name, string content_id, int content_num, string payment_channel, string currency, int currency_amount);

    public const string IOSAppId = "YOUR_IOS_APP_ID";

    public const string FCMSendID = "YOUR_FCM_SENDER_ID";

    /// <summary>
    /// The {0} placeholder is where an app id goes when this string is formatted.
    /// </summary>
    public const string IOSAppUrl = "https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id={0}&mt=8";

    public const string Customer_TITLE = "Battle Warship";

    /// <summary>
    /// Caches the Unity player's current activity; read it only through AndroidActivity, which
    /// fills it on first use.
    /// </summary>
    AndroidJavaObject _androidActivity;

    public const string CustomServiceProductCode = "YOUR_CUSTOM_SERVICE_PRODUCT_CODE";

    private const string bundleids = "com.special.warship";

    /// <summary>
    /// Assigned by InitHelpShiftInstance before its try block, so it stays non-null even when
    /// install throws; the public Helpshift methods test it, and the private helpers rely on their
    /// callers having done so.
    /// </summary>
    private HelpshiftSdk help;

    private HelpshiftCampaigns campaigns;

    /// <summary>
    /// Returns without doing anything when no activity can be obtained; otherwise it hands the
    /// parameters string (empty by default) and the activity to the static Show method of the
    /// ShowGooglePlayDetail Java class.
    /// </summary>
    public void OpenAppDetail(string parameters = "") {
        if (AndroidActivity == null) {
            return;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.push.ShowGooglePlayDetail")) {
            jc.CallStatic("Show", parameters, AndroidActivity);
        }
    }

    /// <summary>
    /// Fetches UnityPlayer.currentActivity once and reuses it; if the fetch yields null, the next
    /// access tries again, because the cache is only kept when it is non-null.
    /// </summary>
    AndroidJavaObject AndroidActivity {
        get {
            if (_androidActivity == null) {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _androidActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            return _androidActivity;
        }
    }

    /// <summary>
    /// Returns -1 when there is no activity, otherwise whatever int the activity's
    /// GetNotificationID Java method returns.
    /// </summary>
    public int GetOpenedFromPushNotificationId() {
        GameDebug.Log("====OpenedFromPushNotificationId===================AndroidActivity = " + AndroidActivity);

        if (AndroidActivity == null) {
            return -1;
        }

        int notificationId = AndroidActivity.Call<int>("GetNotificationID");

        GameDebug.Log("end=====OpenedFromPushNotificationId==================AndroidActivity = " + AndroidActivity + "   notificationId = " + notificationId);

        return notificationId;
    }

    /// <summary>
    /// One table is shared by all callers: GetDeviceInfo and GetDeviceInfoForApppflyer fill it from
    /// Java on Android, InitIosDeviceInfo fills it from native calls on iOS, and
    /// GetDeviceInfoByName reads from it.
    /// </summary>
    public static Hashtable _JsonObjDeviceInfo = null;

    /// <summary>
    /// Only forwards to GetDeviceNumber2, so both device-id entries built in InitIosDeviceInfo hold
    /// the same value.
    /// </summary>
    public string GetDeviceNumber() {
        return GetDeviceNumber2();        
    }

    /// <summary>
    /// Looks up the id in three places in turn: first the CacheDataManager entry, then PlayerPrefs,
    /// and finally a fresh value from the AndroidInfor Java class. The first non-empty value found
    /// is returned.
    /// </summary>
    public string GetDeviceNumber2() {
        string deviceId = CacheDataManager.instance.GetCacheStringData("DeviceNumber2");
        if (string.IsNullOrEmpty(deviceId)) {
            // 为了获取之前的账号，这里特意做了一次当前账号和之前账号的判定
            deviceId = PlayerPrefs.GetString("DeviceNumber2");
            // Copies whatever PlayerPrefs holds, including an empty string, so a later call sees
            // the same value in the cache.
            CacheDataManager.instance.SaveCacheStringData("DeviceNumber2", deviceId);
        }
        GameDebug.Log("============deviceNumber22222 : " + deviceId);

        if (!string.IsNullOrEmpty(deviceId)) {
            return deviceId;
        }

        // This fallback is not stored anywhere, so later calls repeat the lookup and will try the
        // Java path again once an activity is available.
        if (AndroidActivity == null) {
            return SystemInfo.deviceUniqueIdentifier;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.util.AndroidInfor")) {
            deviceId = jc.CallStatic<string>("GetDeviceNumber2", AndroidActivity);

            // 这儿加上这个，是为了把谷歌和快手的数据隔开
            if (GamePlayerConfig.ClientChannel >= (int)EPlatformType.cEPlatformType_Google) {
                // Example: if ClientChannel is 7 and at least the cEPlatformType_Google value, a
                // Java id "abc" becomes "7#abc"; channels below that value keep the bare id.
                deviceId = GamePlayerConfig.ClientChannel.ToString() + "#" + deviceId;
            }

            // Writes the value to both PlayerPrefs and the cache, so the next call returns early
            // from the first lookup without calling Java again.
            PlayerPrefs.SetString("DeviceNumber2", deviceId);

            CacheDataManager.instance.SaveCacheStringData("DeviceNumber2", deviceId);

            GameDebug.Log("============deviceNumber22222 : " + deviceId);

            return deviceId;
        }
    }

    /// <summary>
    /// After the first successful fetch, it returns the cached table re-encoded as JSON instead of
    /// calling Java, so any keys added to the table since then appear in the output. Without an
    /// activity it returns the Unity device identifier in place of JSON.
    /// </summary>
    public string GetDeviceInfo() {
        if (_JsonObjDeviceInfo != null) {
            return NGUIJson.jsonEncode(_JsonObjDeviceInfo);
        }

        if (AndroidActivity == null) {
            return SystemInfo.deviceUniqueIdentifier;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.util.AndroidInfor")) {
            string deviceInfoStr = jc.CallStatic<string>("GetDeviceInfo", AndroidActivity);
            // The JSON is expected to decode to an object; the cast to Hashtable fails for any
            // other top-level JSON value.
            _JsonObjDeviceInfo = (Hashtable)NGUIJson.jsonDecode(deviceInfoStr);
            GameDebug.Log("-----------device infor : " + deviceInfoStr + "    == : " + NGUIJson.jsonEncode(_JsonObjDeviceInfo));
            return deviceInfoStr;
        }
    }

    /// <summary>
    /// Unlike GetDeviceInfo, this never uses the cached table: every call asks Java again and
    /// replaces the shared table with the new result.
    /// </summary>
    public string GetDeviceInfoForApppflyer(){
        if (AndroidActivity == null) {
            return SystemInfo.deviceUniqueIdentifier;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.util.AndroidInfor")) {            
            string deviceInfoStr = jc.CallStatic<string>("GetDeviceInfo", AndroidActivity);
            _JsonObjDeviceInfo = (Hashtable)NGUIJson.jsonDecode(deviceInfoStr);
            GameDebug.Log("-----------device infor : " + deviceInfoStr + "    == : " + NGUIJson.jsonEncode(_JsonObjDeviceInfo));
            return deviceInfoStr;
        }
    }

    /// <summary>
    /// Acts only on the cEPlatformType_Amazon channel, where it calls the activity's
    /// requestPermission method; on every other channel it does nothing.
    /// </summary>
    public void GetPhoneStateRight() {
        if (GamePlayerConfig.ClientChannel == (int)EPlatformType.cEPlatformType_Amazon) {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("requestPermission");
                }
            }
        }
    }

    /// <summary>
    /// Returns an empty string when the table has not been filled yet or lacks the key, so callers
    /// cannot tell a missing key from an empty value.
    /// </summary>
    public string GetDeviceInfoByName(string name) {
        if ((_JsonObjDeviceInfo == null) || (!_JsonObjDeviceInfo.ContainsKey(name))) {
            return string.Empty;
        }

        return _JsonObjDeviceInfo[name].ToString();
    }

    /// <summary>
    /// Reuses an existing table and adds keys with Hashtable.Add, which throws on a key that is
    /// already present; the table must therefore not already hold any of these keys, so this should
    /// run once per session on a fresh table.
    /// </summary>
    public void InitIosDeviceInfo() {
        if (_JsonObjDeviceInfo == null) {
            _JsonObjDeviceInfo = new Hashtable();
        }

        # region 屏幕宽高
        _JsonObjDeviceInfo.Add("IP", GetIPAddress());       
        _JsonObjDeviceInfo.Add("IDFA", GetIDFA());
        _JsonObjDeviceInfo.Add("MAC", GetMacAddress());         // IOS系统高版本不能获取
        // UDID is stored as the four-character string "null", not as a null value, so
        // GetDeviceInfoByName returns "null" for it.
        _JsonObjDeviceInfo.Add("UDID", "null");
        _JsonObjDeviceInfo.Add("DeviceName", GetIOSDeviceName());
        _JsonObjDeviceInfo.Add("Language", GetLocalLanguages());
        _JsonObjDeviceInfo.Add("Country", GetCountry());
        _JsonObjDeviceInfo.Add("OsVersion", GetOsVersion());

        //这个应该一样
        _JsonObjDeviceInfo.Add("DeviceID", GetDeviceNumber2());
        // Because GetDeviceNumber forwards to GetDeviceNumber2, DeviceID and DeviceIDNew are
        // always equal.
        _JsonObjDeviceInfo.Add("DeviceIDNew", GetDeviceNumber());
        _JsonObjDeviceInfo.Add("VersionName", GetVersionName());
        _JsonObjDeviceInfo.Add("PackageName", GetBundleId());

        //还需要从原生代码获取
        _JsonObjDeviceInfo.Add("OperatorName", GetOperatorName());
        _JsonObjDeviceInfo.Add("MemorySize", GetMemorySize());
        _JsonObjDeviceInfo.Add("NetworkType", GetNetworkType());        

        // Screen sizes are stored as decimal strings in pixels, for example "1920" and "1080".
        _JsonObjDeviceInfo.Add("ScreenHeight", (Screen.height).ToString());
        _JsonObjDeviceInfo.Add("ScreenWidth", (Screen.width).ToString());
        # endregion

        GameDebug.Log("============" + NGUIJson.jsonEncode(_JsonObjDeviceInfo));
    }

    //valueType : 0 string 1 int
    public PBStringKeyValue GetStringKeyValue(string key, string value, int valueType = 0) {
        // The value argument is a key into the device-info table, not the value itself. When
        // valueType is 0, a missing entry becomes an empty string; for any other valueType it
        // becomes "0". Example: with key "vIMEI", value "IMEI" and valueType 1, and no IMEI in the
        // table, the result is key "vIMEI" with value "0".
        PBStringKeyValue pBStringKeyValue = new PBStringKeyValue();

        pBStringKeyValue.key = key;
        string deviceInfo = GetDeviceInfoByName(value);
        if (valueType == 0) {
            pBStringKeyValue.value = deviceInfo;
        } else  {
            pBStringKeyValue.value = string.IsNullOrEmpty(deviceInfo) ? "0" : deviceInfo;
        }

        if (key == "vIMEI"){
            GameDebug.Log("QRZ --------------------------IMEI== "+pBStringKeyValue.value );
        }

        return pBStringKeyValue;
    }


    /// <summary>
    /// Unlike most Android calls here, it fetches the activity directly without a null check or a
    /// try block, and passes the activity itself as the first argument of its CopyTextToClipboard
    /// Java method.
    /// </summary>
    public void CopyTextToClipboard(string text) {
        GameDebug.Log("只有Android和IOS才有客服系统");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("CopyTextToClipboard", jo, text);
            }
        }
    }

    #region Help Shift
    /// <summary>
    /// Helpshift credentials start out empty and are filled from Global's channel config in
    /// InitHelpShiftInstance; if that config is missing, install is called with empty strings.
    /// </summary>
    string apiKey = string.Empty;
    string appId_android = string.Empty;
    string appId_ios = string.Empty;
    string domain = string.Empty;
    /// <summary>
    /// Gets the SDK instance, builds the install config, reads the credentials, then installs the
    /// SDK, registers delegates and requests the unread message count, in that order, inside one
    /// try block.
    /// </summary>
    public void InitHelpShiftInstance() {
        help = HelpshiftSdk.getInstance();

        GameDebug.Log("--------调用HelpShift初始客服-------");

        Dictionary<string, object> config = new Dictionary<string, object>();

        // "Global" is the same GameObject name that MobPushGetRegistrationId passes to Java as its
        // callback target.
        config.Add("unityGameObject", "Global");

        config.Add("enableInAppNotification", "no");

        if ((Global.Instance != null) && (Global.Instance.ChannelInfoConfig != null)) {
            apiKey = Global.Instance.ChannelInfoConfig.HelpShiftInfo.ApiKey;
            appId_android = Global.Instance.ChannelInfoConfig.HelpShiftInfo.AppId_Android;
            appId_ios = Global.Instance.ChannelInfoConfig.HelpShiftInfo.AppId_IOS;
            domain = Global.Instance.ChannelInfoConfig.HelpShiftInfo.Domain;
        }

        

        // Any failure in install, delegate registration or the unread-count request is only
        // logged, and help stays set, so the show methods below still go ahead after a failed
        // install.
        try {
            // The app id matching the running platform is passed.
            help.install(apiKey, domain, Application.platform == RuntimePlatform.IPhonePlayer ? appId_ios : appId_android, config);
            help.registerDelegates();
            help.requestUnreadMessagesCount(true);
        } catch (Exception e) {
            GameDebug.Log("--------调用HelpShift error-------");
        }
    }

    public void HelpShiftPushNotification(Dictionary<string, object> pushNotificationData) {
        if (help != null) {
            GameDebug.Log("--------PluginMgr HelpShiftPushNotification-------");
        }
    }

    /// <summary>
    /// Needs InitHelpShiftInstance to have set help first. On the cEPlatformType_Amazon channel the
    /// token is only logged and is not registered.
    /// </summary>
    public void RegisterHelpShiftDeviceToken(string regisetToken) {
        if (help != null) {
            GameDebug.Log("--------PluginMgr Register HelpShift Token :" + regisetToken);
            if (GamePlayerConfig.ClientChannel != (int)EPlatformType.cEPlatformType_Amazon) {
                help.registerDeviceToken(regisetToken);
            }
        }
    }

    private bool _IsInitedHelp=false;
    public void InitHelpSystem(){

        // The flag only makes the log line run once. It does not install the SDK;
        // InitHelpShiftInstance must have set help first, or the screens after it show nothing.
        if(_IsInitedHelp){
            return;
        }
        GameDebug.Log("--------调用HelpShift初始客服-------");

        _IsInitedHelp=true;
    }

    /// <summary>
    /// Sets the identity and the spend metadata before the screen is opened, so the support session
    /// carries the role id, the city name as the display name, and the spend tags.
    /// </summary>
    public void showFAQs() {
        InitHelpSystem();
        if ((help == null) || (Game.Instance == null) || (Game.Instance.ClientRoleInfo == null)) {
            return;
        }
        // The pause flag is set before any screen opens; nothing in this class clears it.
        Game.IsInGamePausding = true;
        Dictionary<string, object> configMap = new Dictionary<string, object>();
        configMap.Add("enableContactUs", "always");
        help.setUserIdentifier(Game.Instance.ClientRoleInfo.role_id.ToString());
        help.setNameAndEmail(Game.Instance.ClientRoleInfo.city_name, String.Empty);
        ShowTotalCharge();

        // The FAQ screen opens only inside AssCustomIssuee, and only when a spend bucket is
        // available. With no game or role info nothing is shown and the game is not flagged as
        // paused.
        AssCustomIssuee(configMap);
    }

    /// <summary>
    /// Same identity and metadata setup as showFAQs, but it opens the single FAQ "64" directly,
    /// with the contact option set to "never" instead of "always".
    /// </summary>
    public void showSingleFAQ() {
        InitHelpSystem();
        if ((help == null) || (Game.Instance == null) || (Game.Instance.ClientRoleInfo == null)) {
            return;
        }
        Game.IsInGamePausding = true;
        Dictionary<string, object> configMap = new Dictionary<string, object>();
        configMap.Add("enableContactUs", "never");
        // Appending string.Empty turns role_id into its string form, the same result as the
        // ToString call in showFAQs.
        help.setUserIdentifier(Game.instance.ClientRoleInfo.role_id + string.Empty);
        help.setNameAndEmail(Game.instance.ClientRoleInfo.city_name, String.Empty);
        ShowTotalCharge();
        help.showSingleFAQ("64", configMap);
    }

    /// <summary>
    /// Opens the conversation screen with an empty config map, after the same identity and metadata
    /// setup as the FAQ methods.
    /// </summary>
    public void showConversation() {
        InitHelpSystem();
        if ((help == null) || (Game.Instance == null) || (Game.Instance.ClientRoleInfo == null)) {
            return;
        }
        Game.IsInGamePausding = true;
        Dictionary<string, object> configMap = new Dictionary<string, object>();
        
        help.setUserIdentifier(Game.instance.ClientRoleInfo.role_id + string.Empty);
        help.setNameAndEmail(Game.instance.ClientRoleInfo.city_name, String.Empty);
        ShowTotalCharge();
        help.showConversation(configMap);
    }

    #region 客服系统中标签
    /// <summary>
    /// Pushes the role's raw total_charge as "spend" metadata. It does not check help, so it may
    /// only be called after a caller has confirmed that help is non-null.
    /// </summary>
    private void ShowTotalCharge() {
        if ((Game.Instance == null) || (Game.Instance.ClientRoleInfo == null)) {
            return;
        }
        Dictionary<string, object> configMap = new Dictionary<string, object>();
        configMap.Add("spend", Game.Instance.ClientRoleInfo.total_charge.ToString());
        // The "Whale" tag is a constant and is attached for every role, whatever its spend.
        configMap.Add("hs-tags", new string[] { "Whale" });
        help.updateMetaData(configMap);
    }

    /// <summary>
    /// Adds the spend bucket to the caller's configMap under the custom-issue key, so the same map
    /// that carries enableContactUs also reaches showFAQs.
    /// </summary>
    private void AssCustomIssuee(Dictionary<string, object> configMap) {
        string spendStr = GetSpendDollar();

        if (string.IsNullOrEmpty(spendStr)) {
            return;
        }

        string hsCustomIssueField = "hs-custom-issue-field";

        Dictionary<string, string[]> issueMap = new Dictionary<string, string[]>();
        // The field is sent as a two-element array: the "dd" entry followed by the bucket text
        // produced by GetSpendDollar.
        issueMap.Add("spendmoney", new string[] { "dd", spendStr });

        configMap.Add(hsCustomIssueField, issueMap);
        help.showFAQs(configMap);
    }

    /// <summary>
    /// Maps total_charge into a text bucket; each lower bound is inclusive and each upper bound is
    /// exclusive. Examples: 0 gives "0", 999.5 gives "0-1k", 2500 gives "1k-5k", and exactly
    /// 1000000 falls through every branch to "1000k+". It returns an empty string only when there
    /// is no game or no role info.
    /// </summary>
    private string GetSpendDollar() {
        if ((Game.Instance != null) && (Game.Instance.ClientRoleInfo != null)) {
            double cash_spend = Game.Instance.ClientRoleInfo.total_charge;
            if (cash_spend == 0) {
                return "0";
            }else if ((cash_spend > 0) && (cash_spend < 1000)) {
                return "0-1k";
            } else if ((cash_spend >= 1000) && (cash_spend < 5000)) {
                return "1k-5k";
            } else if ((cash_spend >= 5000) && (cash_spend < 10000)) {
                return "5k-10k";
            } else if ((cash_spend >= 10000) && (cash_spend < 50000)) {
                return "10k-50k";
            } else if ((cash_spend >= 50000) && (cash_spend < 100000)) {
                return "50k-100k";
            } else if ((cash_spend >= 100000) && (cash_spend < 500000)) {
                return "100k-500k";
            } else if ((cash_spend >= 500000) && (cash_spend < 1000000)) {
                return "500k-1000k";
            }

            return "1000k+";
        }

        return string.Empty;
    }
    #endregion

    /// <summary>
    /// Does nothing when InitHelpShiftInstance never ran.
    /// </summary>
    public void QuitHelpShift() {
        if (help != null) {
            help.onApplicationQuit();
        }
    }

    #endregion

    /// <summary>
    /// Returns the name of Unity's SystemLanguage value, such as "English"; InitIosDeviceInfo
    /// stores it as "Language".
    /// </summary>
    public string GetLocalLanguages() {
        return UnityEngine.Application.systemLanguage.ToString();
    }

    #region 今日头条Push

    /// <summary>
    /// Only the cEPlatformType_Amazon and cEPlatformType_Android channels report to TouTiao; every
    /// TouTiao method below returns immediately on any other channel.
    /// </summary>
    public bool TouTiaoIsPushData() {
        if ((GamePlayerConfig.ClientChannel == (int)EPlatformType.cEPlatformType_Amazon) 
            || 
            (GamePlayerConfig.ClientChannel == (int)EPlatformType.cEPlatformType_Android)
            ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Every TouTiao method follows the same order: it checks the channel, then the activity, then
    /// calls a static method on the TouTiaoSDK Java class. If the Java signature does not match the
    /// argument types, the call throws, and the catch block logs it.
    /// </summary>
    public void TouTiaoSetHeaderInfo() {
        try {
            
            if (!TouTiaoIsPushData()) {
                return;
            }

            string device_id = string.Empty;
            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                // The header call always receives an empty device_id.
                jc.CallStatic("setHeaderInfo", device_id);
            }

        } catch (Exception e) {
            // Error logs are raised to Debug.LogError only in debug mode; in release mode they go
            // to GameDebug.Log. Either way they are also posted through GameFps when it exists.
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetHeaderInfo error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetHeaderInfo error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetHeaderInfo error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Debug mode is on for the channels that report to TouTiao unless ClientEnvironment equals 2;
    /// all other channels always get false.
    /// </summary>
    public bool IsTouTiaoDebug() {
        if (!TouTiaoIsPushData()) {
            return false;
        }

        if (GamePlayerConfig.ClientEnvironment == 2) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sends the result of IsTouTiaoDebug, so the Java SDK's debug flag follows the same channel
    /// and environment rule used to choose the log level.
    /// </summary>
    public void TouTiaoSetDebug() {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            bool isDebugMode = IsTouTiaoDebug();

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setDebug", isDebugMode);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk set debug error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk set debug error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk set debug error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Forwards the id unchanged; a null or empty userId is not replaced here, unlike loginMethod
    /// in TouTiaoSetLogin.
    /// </summary>
    public void TouTiaoSetUserUniqueID(string userId) {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setUserUniqueID", userId);
            }
        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetUserUniqueID error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetUserUniqueID error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetUserUniqueID error : " + e.Message);
            }
        }
    }

    public void TouTiaoSetLogin(string loginMethod, bool isSuccess) {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            // A missing login method is reported as "DeviceCode" rather than sent empty.
            if (string.IsNullOrEmpty(loginMethod)) {
                loginMethod = "DeviceCode";
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setLogin", loginMethod, isSuccess);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetLogin error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetLogin error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetLogin error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Forwards the registration method and result flag unchanged to setRegister.
    /// </summary>
    public void TouTiaoSetRegister(string registerMethod, bool isSuccess) {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setRegister", registerMethod, isSuccess);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetRegister error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetRegister error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetRegister error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Forwards the account type and result flag unchanged to setAccessAcount.
    /// </summary>
    public void TouTiaoSetAccessAcount(string accountType, bool isSuccess) {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setAccessAcount", accountType, isSuccess);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetAccessAcount error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetAccessAcount error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetAccessAcount error : " + e.Message);
            }
        }
    }

    public void TouTiaoSetQuest(string quest_id, string quest_type, string quest_name, int quest_no, bool is_success, string description) {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                // quest_no goes to Java as an int and is_success as a boolean, so the Java
                // setQuest parameters must match these types in this order.
                jc.CallStatic("setQuest", quest_id, quest_type, quest_name, quest_no, is_success, description);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetQuest error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetQuest error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetQuest error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Sends the level as an int, so the Java setUpdateLevel method must accept an int.
    /// </summary>
    public void TouTiaoSetUpdateLevel(int level) {
        try {
            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setUpdateLevel", level);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetUpdateLevel error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetUpdateLevel error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetUpdateLevel error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// The eight arguments are passed to setCheckout in the same order as declared here, with
    /// content_num as an int and both flags as booleans.
    /// </summary>
    public void TouTiaoSetCheckout(string content_type, string content_name, string content_id, int content_num, bool is_virtual_currency, 
        string virtual_currency, string currency, bool is_success) {
        try {

            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                jc.CallStatic("setCheckout", content_type, content_name, content_id, content_num, is_virtual_currency, virtual_currency, 
                    currency, is_success);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdk TouTiaoSetCheckout error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetCheckout error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetCheckout error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// The parameter order here differs from the Java call's order: is_success comes before
    /// currency_amount in both, and both pass them in that same order, so only the C# call sites
    /// must keep it.
    /// </summary>
    public void TouTiaoSetPurchase(string content_type, string content_name, string content_id, int content_num, string payment_channel, string currency, 
        bool is_success,int currency_amount) {
        try {
            // This log runs before the channel check, so it is written on every channel, including
            // those that never report.
            GameDebug.Log("---------设置push 今日头条push 充值信息 currency_amount : " + currency_amount);

            if (!TouTiaoIsPushData()) {
                return;
            }

            if (AndroidActivity == null) {
                GameDebug.Log("获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.toutiao.TouTiaoSDK")) {
                GameDebug.Log("---------设置push 今日头条push 充值信息 : " + content_type + "   : " + currency_amount + "    : " + content_num);
                jc.CallStatic("setPurchase", content_type, content_name, content_id, content_num, payment_channel, 
                    currency, is_success, currency_amount);
            }

        } catch (Exception e) {
            if (!IsTouTiaoDebug()) {
                GameDebug.Log("tou tiao sdkTouTiaoSetPurchase error : " + e.Message);
            } else {
                Debug.LogError("tou tiao sdk TouTiaoSetPurchase error : " + e.Message);
            }

            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("tou tiao sdk TouTiaoSetPurchase error : " + e.Message);
            }
        }
    }

    #endregion

    #region PlayMad
    /// <summary>
    /// Calls the activity's InitPlayMad method without a try block or an activity check, so any
    /// Java-side exception reaches the caller.
    /// </summary>
    public void InitPlayMad() {
        GameDebug.Log("----PluginMgr InitPlayMad ---");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("InitPlayMad");
            }
        }
    }

    /// <summary>
    /// Like InitPlayMad, it has no try block, so a failure in the activity's SendTransactEvent
    /// method reaches the caller.
    /// </summary>
    public void PlayMad_SendTransactEvent(string productName, string productValue) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("SendTransactEvent", productName, productValue);
            }
        }
    }

#endregion 


    #region Mob Push

    // push初始化 以下接口只对Android生效
    // 声明周期 Application生命周期 
    //com.mob.MobApplication

    public bool PlayMadIsPushData() {
        // True only for the cEPlatformType_Amazon channel; none of the Mob Push methods below
        // consult it.
        if (GamePlayerConfig.ClientChannel == (int)EPlatformType.cEPlatformType_Amazon){
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the TouTiao calls, the Mob Push methods do not check the channel; they need only an
    /// activity. Their failures are posted through GameFps when it exists, and otherwise dropped.
    /// </summary>
    public void MobPushInit() {
        try {
            if (AndroidActivity == null) {
                GameDebug.Log("初始化 Mob Push sdk 时获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.push.MobPushSDK")) {
                // The SDK is initialised with the activity, which the Java InitSDK method receives
                // as its only argument.
                jc.CallStatic("InitSDK", AndroidActivity);
            }

        } catch (Exception e) {
            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("MobPush Init error : " + e.Message);
            }
        }
    }

    // MobPush服务开启/关闭后，会对SDK其他功能产生影响，
    // 如开启保活服务，会导致其他模块间能互相保活和唤醒
    public void MobPushStartService()
    {
        // Restarts the push service through the RestartPush Java call; it needs an activity only
        // as a readiness check, because the activity is not passed.
        GameDebug.Log("---------MobPush sdk 打开 服务");

        try {
            if (AndroidActivity == null) {
                GameDebug.Log("MobPush sdk 打开 服务 时获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.push.MobPushSDK")) {
                jc.CallStatic("RestartPush");
            }

        } catch (Exception e) {
            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("MobPushStartService error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Returns nothing itself; it hands the GameObject name "Global" and the method name
    /// "MobPushGetRegistrationIdCallback" to Java as plain strings, so renaming that object or
    /// method must be matched in these arguments.
    /// </summary>
    public void MobPushGetRegistrationId() {
        GameDebug.Log("---------MobPushGetRegistrationId");
        try {
            if (AndroidActivity == null) {
                GameDebug.Log("MobPushGetRegistrationId 时获得当前Activity失败");
                return;
            }

            using (AndroidJavaClass jc = new AndroidJavaClass("com.special.warship.push.MobPushSDK")) {
                // unitygameObject 获取
                jc.CallStatic("GetRegistrationId", "Global", "MobPushGetRegistrationIdCallback");
            }

        } catch (Exception e) {
            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("MobPushGetRegistrationId error : " + e.Message);
            }
        }
    }

#endregion

    /// <summary>
    /// Calls the activity's StartAppSettings method; failures are only posted through GameFps.
    /// </summary>
    public void StartAppSettings() {
        GameDebug.Log("---------StartAppSettings");
        try {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("StartAppSettings");
                }
            }
        } catch (Exception e) {
            if (GameFps.GetInstance() != null) {
                GameFps.GetInstance().logPost("StartAppSettings error : " + e.Message);
            }
        }
    }

    /// <summary>
    /// Calls the activity's restartApp method and discards every exception without logging, so a
    /// failed restart leaves the app running with no trace.
    /// </summary>
    public void RestartApp() {
        GameDebug.Log("---------RestartApp--------");
        try {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("restartApp");
                }
            }
        } catch (Exception) {
        }
    }
}
