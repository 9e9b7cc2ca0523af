/*
 * Builds JSON analytics records for player events (login, payment, level and VIP changes, guide
 * steps) and posts them to paths under SdkforWin.logPlayerUrl. A single persistent component is
 * reached through Instance. InitCommonInfo reads device details from the plugin once into string
 * fields, and each Push method copies those cached values into a new LitJson object along with
 * live role data from Game. Call InitCommonInfo before any Push method, or every device field is
 * sent as an empty string and the parsed sizes as 0. Each send runs as a coroutine on this
 * component, so the component's GameObject must be active.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using LitJson;

/// <summary>
/// It is a MonoBehaviour so that it can own the coroutines that post each log.
/// </summary>
public class LogManager : MonoBehaviour
{
/// <summary>
/// The device plugin's number, 0 where it gives none (no device info off Android and iOS).
/// </summary>
static int ParseDeviceInt(string value)
{
    int number;
    // TryParse writes 0 to number on any failure, including overflow. For example, "1920" gives
    // 1920, while "1920.5" or "99999999999" gives 0.
    int.TryParse(value, out number);
    return number;
}

/// <summary>
/// Finds the one LogManager lazily. It checks the cached field first, then any LogManager already
/// loaded in the scene, and creates a new GameObject with this component only if neither exists.
/// </summary>
public static LogManager Instance
{
    get
    {
        if (_instance == null)
        {
            _instance = UnityEngine.Object.FindObjectOfType<LogManager>();
            if(_instance == null)
            {
                // The created object is named InitRoleManager, not LogManager, so any lookup by
                // name must use that string.
                _instance = new GameObject("InitRoleManager").AddComponent<LogManager>();
            }
        }

        return _instance;
    }
}

void Awake()
{
    // Keeps the component, and any post coroutines it is running, alive across scene loads. Awake
    // does not set _instance, so the field is filled only through Instance.
    DontDestroyOnLoad(gameObject);
}

/// <summary>
/// Unity's overloaded null check also treats a destroyed component as null, so the getter finds or
/// creates a LogManager again after destruction.
/// </summary>
private static LogManager _instance = null;

/// <summary>
/// These are the device values cached by InitCommonInfo. Each stays string.Empty until that call
/// and is reused unchanged by every later log.
/// </summary>
string VEVICENAME_VALUE = string.Empty;
string VERSION_VALUE = string.Empty;
string OPERATORNAME_VALUE = string.Empty;
string NETWORK_VALUE = string.Empty;
string SCREENWIDTH_VALUE = string.Empty;
string SCREENHIGHT_VALUE = string.Empty;
string MEMORY_VALUE = string.Empty;
string MAC_VALUE = string.Empty;
string IDFA_VALUE = string.Empty;
string GAID_VALUE = string.Empty;
string UDID_VALUE = string.Empty;
string OPENUDID_VALUE = string.Empty;
string ANDROIDID_VALUE = string.Empty;
string IMEI_VALUE = string.Empty;
string LANG_VALUE = string.Empty;
string IP_VALUE = string.Empty;
string COUNTRY_VALUE = string.Empty;
string CLIENTVERSION_VALUE = string.Empty;
string PACKAGENAME_VALUE = string.Empty;
string OS_VALUE = string.Empty;

/// <summary>
/// These are the JSON key names written into the payloads. Each key is reused across the Push
/// methods, so every endpoint receives fields with the same names.
/// </summary>
const string VEVICENAME = "vDeviceName";
const string VERSION = "vOsVersion";
const string OPERATORNAME = "vTelecomOper";
const string NETWORK = "vNetwork";
const string SCREENWIDTH = "iScreenWidth";
const string SCREENHIGHT = "iScreenHight";
const string MEMORY = "iMemory";
const string MAC = "vMAC";
const string IDFA = "vIDFA";
const string GAID = "vGAID";
const string UDID = "vUDID";
const string OPENUDID = "vOpenUDID";
const string ANDROIDID = "vAndroidID";
const string IMEI = "vIMEI";
const string LANG = "vLang";
const string IP = "vIP";
const string COUNTRY = "vCountry";
const string CLIENTVERSION = "vClientVersion";
const string PACKAGENAME = "vPackageName";
const string OS = "vOS";
const string EVENTTIMESTRING = "dtEventTime";
const string EVENTTIMEINT = "iEventTime";
const string LEVEL = "iLevel";
const string VIPLEVEL = "iVipLevel";
const string TOTALPAY = "iTotalPay";
const string GAMESVRID = "vGameSvrID";
const string NAME = "vName";
const string UID = "vUID";
const string ROLEID = "iRoleID";

public void InitCommonInfo()
{
    // Each call asks the plugin for one fixed info name and stores the string exactly as returned.
    // Nothing here checks the value, so width, height and memory are converted only later, by
    // ParseDeviceInt. Calling again overwrites all twenty cached values.
    VEVICENAME_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("DeviceName");
    VERSION_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("OsVersion");
    OPERATORNAME_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("OperatorName");
    NETWORK_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("NetworkType");
    SCREENWIDTH_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("ScreenWidth");
    SCREENHIGHT_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("ScreenHeight");
    MEMORY_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("MemorySize");
    MAC_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("MAC");
    IDFA_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("IDFA");
    GAID_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("GAID");
    UDID_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("UDID");
    OPENUDID_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("OpenUDID");
    ANDROIDID_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("AndroidId");
    IMEI_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("IMEI");
    LANG_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("Language");
    IP_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("IP");
    COUNTRY_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("Country");
    CLIENTVERSION_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("VersionName");
    PACKAGENAME_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("PackageName");
    OS_VALUE = Singleton<PluginMgr>.Instance.GetDeviceInfoByName ("Platform");
}

public void PushTest()
{
    // Sends a one-field payload holding only vGameSvrID to the test path, with none of the device
    // or role fields.
    JsonData data = new JsonData();
    data[GAMESVRID] = "00000001";

    string value = JsonMapper.ToJson(data);
    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "test", value, "application/json"));
}

/// <summary>
/// Login record sent without reading role data. Every role field is a zero or empty placeholder,
/// only the user id is real, and the caller's step goes into iType. It posts to the same
/// PlayerLogin path as the parameterless overload.
/// </summary>
public void PushLoginLog(int step)
{
    JsonData data = new JsonData();
    // Appending "" turns the user id into a string, so vUID is always a JSON string.
    data[UID] = Singleton<Game>.Instance._UserID + "";
    data[ROLEID] = 0;
    data[EVENTTIMESTRING] = string.Empty;
    data[EVENTTIMEINT] = 0;
    data[LEVEL] = 0;
    data[VIPLEVEL] = 0; ;
    data[TOTALPAY] = 0;
    data[GAMESVRID] = 0; ;
    data[NAME] = string.Empty;
    data["iGold"] = 0;
    data["iTicket"] = 0;
    data["iPower"] = 0;
    data["iType"] = step;

    GameDebug.Log("LogManager  PlayerLogin=== step==" + step);
    data[LANG] = LANG_VALUE;
    data[IP] = IP_VALUE;
    data[COUNTRY] = COUNTRY_VALUE;
    data[CLIENTVERSION] = CLIENTVERSION_VALUE;
    data[PACKAGENAME] = PACKAGENAME_VALUE;

    // vOS is written as the integer 2, here and in every other Push method.
    data[OS] = 2;
    data[VEVICENAME] = VEVICENAME_VALUE;
    data[VERSION] = VERSION_VALUE;
    data[OPERATORNAME] = OPERATORNAME_VALUE;
    data[NETWORK] = NETWORK_VALUE;
    // A plugin value that is not a plain integer, such as the empty string of a player with no device info, logs 0.
    data[SCREENWIDTH] = ParseDeviceInt(SCREENWIDTH_VALUE);
    data[SCREENHIGHT] =  ParseDeviceInt(SCREENHIGHT_VALUE);
    data[MEMORY] = ParseDeviceInt(MEMORY_VALUE);
    data[MAC] = MAC_VALUE;
    data[IDFA] = IDFA_VALUE;
    data[GAID] = GAID_VALUE;
    data[UDID] = UDID_VALUE;
    data[OPENUDID] = OPENUDID_VALUE;
    data[ANDROIDID] = ANDROIDID_VALUE;
    data[IMEI] = IMEI_VALUE;
    // AddIps runs after vIP was set from IP_VALUE, so Game.ClientIp replaces the plugin's address.
    // Moving this call earlier would let IP_VALUE win instead.
    AddIps(data);
    // The nested object must exist before its keys can be set. devCode and devCode2 are fetched
    // from the plugin at send time, not cached.
    data["transmission"] = new JsonData();
    data["transmission"]["devCode"] = Singleton<PluginMgr>.Instance.GetDeviceNumber();
    data["transmission"]["devCode2"] = Singleton<PluginMgr>.Instance.GetDeviceNumber2();

    string value = JsonMapper.ToJson(data);
    GameDebug.Log("LogManager  PlayerLogin=== step==="  + value);

    GameDebug.Log("LogManager  PlayerLogin=== step SdkforWin.logPlayerUrl + curLogServerUrl==="  + SdkforWin.logPlayerUrl + "PlayerLogin");
    // The post runs as a coroutine on this component, so this method returns before the request
    // completes and gives its caller no result.
    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "PlayerLogin", value, "application/json"));
}

/// <summary>
/// Writes vIP, cdnIp and localDns from Game's current values, overwriting any vIP already in jd.
/// </summary>
private void AddIps(JsonData jd)
{
    jd[IP] = Singleton<Game>.Instance.ClientIp;
    jd["cdnIp"] = Singleton<Game>.Instance.CdnIp;
    jd["localDns"] = Singleton<Game>.Instance.LocalDns;
}

/// <summary>
/// Login record with live role data: role id, the CVBase building level as iLevel, VIP level, total
/// charge, server id and city name. iType is fixed to MISC_LOGINDEALY_TYPE.
/// </summary>
public void PushLoginLog()
{
    JsonData data = new JsonData();
    data[UID] = Singleton<Game>.Instance._UserID + "";
    data[ROLEID] = Singleton<Game>.Instance.ClientRoleInfo.role_id;
    // Server time is divided from milliseconds into whole seconds before the int cast, so 5,999 ms
    // gives 5. The string form is built from a second count computed the same way.
    data[EVENTTIMESTRING] = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000));
    data[EVENTTIMEINT] = (int)(Game.GetServerTimeMilliseconds() / 1000);
    data[LEVEL] = Game.CityMgr.BuildLevel(BuildingType.CVBase);
    data[VIPLEVEL] = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
    data[TOTALPAY] = Singleton<Game>.Instance.ClientRoleInfo.total_charge;
    // The server id is sent as a string here, but as the integer 0 in the step overload.
    data[GAMESVRID] = Singleton<Game>.Instance.CurrentServerId + "";
    data[NAME] = Singleton<Game>.Instance.ClientRoleInfo.city_name;
    data["iGold"] = 0;
    // The role's gold is logged under iTicket, while iGold is always 0. The int casts narrow gold
    // and total power to 32-bit values.
    data["iTicket"] = (int)Singleton<Game>.Instance.ClientRoleInfo.gold;
    data["iPower"] = (int)Singleton<Game>.Instance.GetTotalPower();
    data["iType"] = (int)BeProtocol.MiscType.MISC_LOGINDEALY_TYPE;
    
    GameDebug.Log("LogManager  PushLoginLog=== LANG" + LANG_VALUE + ", ,IP==" + IP_VALUE);
    data[LANG] = LANG_VALUE;
    data[IP] = IP_VALUE;
    data[COUNTRY] = COUNTRY_VALUE;
    data[CLIENTVERSION] = CLIENTVERSION_VALUE;
    data[PACKAGENAME] = PACKAGENAME_VALUE;

    data[OS] = 2;
    data[VEVICENAME] = VEVICENAME_VALUE;
    data[VERSION] = VERSION_VALUE;
    data[OPERATORNAME] = OPERATORNAME_VALUE;
    data[NETWORK] = NETWORK_VALUE;
    data[SCREENWIDTH] = ParseDeviceInt(SCREENWIDTH_VALUE);
    data[SCREENHIGHT] = ParseDeviceInt(SCREENHIGHT_VALUE);
    data[MEMORY] = ParseDeviceInt(MEMORY_VALUE);
    data[MAC] = MAC_VALUE;
    data[IDFA] = IDFA_VALUE;
    data[GAID] = GAID_VALUE;
    data[UDID] = UDID_VALUE;
    data[OPENUDID] = OPENUDID_VALUE;
    data[ANDROIDID] = ANDROIDID_VALUE;
    data[IMEI] = IMEI_VALUE;
    AddIps(data);
    data["transmission"] = new JsonData();
    data["transmission"]["devCode"] = Singleton<PluginMgr>.Instance.GetDeviceNumber();
    data["transmission"]["devCode2"] = Singleton<PluginMgr>.Instance.GetDeviceNumber2();

    string value = JsonMapper.ToJson(data);
    GameDebug.Log("LogManager  PushLoginLog===" + value);

    GameDebug.Log("LogManager  PushLoginLog SdkforWin.logPlayerUrl + curLogServerUrl==="  + SdkforWin.logPlayerUrl + "PlayerLogin");
    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "PlayerLogin", value, "application/json"));
}

void OnGUI()
{
}

/// <summary>
/// Payment record. Besides the shared role and device fields, it adds the price, ticket count,
/// product id and name, order id, and a pay channel label chosen from the client channel.
/// </summary>
public void PushPayChargeLog(string productId, string productName, string orderId, int dealType = -1)
{
    JsonData data = new JsonData();
    data[UID] = Singleton<Game>.Instance._UserID + "";
    data[ROLEID] = Singleton<Game>.Instance.ClientRoleInfo.role_id;
    data[EVENTTIMESTRING] = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000));
    data[EVENTTIMEINT] = (int)(Game.GetServerTimeMilliseconds() / 1000);
    data[LEVEL] = Game.CityMgr.BuildLevel(BuildingType.CVBase);
    data[VIPLEVEL] = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
    data[TOTALPAY] = Singleton<Game>.Instance.ClientRoleInfo.total_charge;
    data[GAMESVRID] = Singleton<Game>.Instance.CurrentServerId + "";
    data[NAME] = Singleton<Game>.Instance.ClientRoleInfo.city_name;

    data[LANG] = LANG_VALUE;
    data[IP] = IP_VALUE;
    data[COUNTRY] = COUNTRY_VALUE;
    data[CLIENTVERSION] = CLIENTVERSION_VALUE;
    data[PACKAGENAME] = PACKAGENAME_VALUE;

    data[OS] = 2;
    data[VEVICENAME] = VEVICENAME_VALUE;
    data[VERSION] = VERSION_VALUE;
    data[OPERATORNAME] = OPERATORNAME_VALUE;
    data[NETWORK] = NETWORK_VALUE;
    data[SCREENWIDTH] = ParseDeviceInt(SCREENWIDTH_VALUE);
    data[SCREENHIGHT] = ParseDeviceInt(SCREENHIGHT_VALUE);
    data[MEMORY] = ParseDeviceInt(MEMORY_VALUE);
    data[MAC] = MAC_VALUE;
    data[IDFA] = IDFA_VALUE;
    data[GAID] = GAID_VALUE;
    data[UDID] = UDID_VALUE;
    data[OPENUDID] = OPENUDID_VALUE;
    data[ANDROIDID] = ANDROIDID_VALUE;
    data[IMEI] = IMEI_VALUE;

    string iPayMoney = string.Empty;
    // The price is looked up first in the reward table and then in the general pay table. An id
    // found in neither logs the string "0".
    iPayMoney = ExlField_PayReward.GetPay(productId);
    if (string.IsNullOrEmpty(iPayMoney))
    {
        iPayMoney = ExlField_Pay.GetPay(productId);
    }
    data["iPayMoney"] = string.IsNullOrEmpty(iPayMoney) ? "0" : iPayMoney;


    int iTicketCount = 0;
    // The granted amount uses the same two-table lookup, but here 0 means not found. A reward
    // entry that really grants 0 therefore falls through to ExlField_Pay.
    iTicketCount = ExlField_PayReward.GetPay_GetGold(productId);
    if (iTicketCount == 0)
    {
        iTicketCount = ExlField_Pay.GetPay_GetGold(productId);
    }
    data["iTicketCount"] = iTicketCount;
    // The product id is the second-to-last dot segment: "com.x.12.y" splits into four parts, and
    // index 2 yields 12. productId needs at least two segments, with that one an integer;
    // otherwise the indexing or int.Parse throws and nothing is posted.
    string[] goodsID_Index = productId.Split(new[] { '.' });
    var goodsID = int.Parse(goodsID_Index[goodsID_Index.Length - 2]);
    data["iProductID"] = goodsID;
    // getProductItem must find productId, because its title becomes iProductName.
    data["iProductName"] = Game.PayMsg.getProductItem(productId).GetTitle(); 
    data["vOrderID"] = orderId;
    // Only five channels set vPayChannel. Any other channel leaves the key out of the payload
    // entirely.
    switch ((GameChannelType)GamePlayerConfig.ClientChannel)
    {
        case GameChannelType.GCT_APPLE_STORE:
            data["vPayChannel"] = "ApplePay";
            break;
        case GameChannelType.GCT_GOOGLE_PLAY:
            data["vPayChannel"] = "GooglePlay";
            break;
        case GameChannelType.GCT_GOOGLE_PLAY_MM0:
            data["vPayChannel"] = "GooglePlay-MMo";
            break;
        case GameChannelType.GCT_WDJ:
            // On GCT_WDJ, the caller's dealType picks the label. Any value other than the Alipay
            // or WeChat codes gives Other.
            if (dealType == (int)RealBackType.RBT_ALIPAY)
            {
                data["vPayChannel"] = "Alipay";
            }
            else if (dealType == (int)RealBackType.RBT_WECHAT)
            {
                data["vPayChannel"] = "WeChatPay";
            }
            else
            {
                data["vPayChannel"] = "Other";
            }
            break;
        case GameChannelType.GCT_APPLE_STORE_MM0:
            data["vPayChannel"] = "ApplePay-MMo";
            break;
    }

    data["iGold"] = 0;
    data["iTicket"] = (int)Singleton<Game>.Instance.ClientRoleInfo.gold;
    data["iPower"] = (int)Singleton<Game>.Instance.GetTotalPower();

    AddIps(data);
    data["transmission"] = new JsonData();
    data["transmission"]["devCode"] = Singleton<PluginMgr>.Instance.GetDeviceNumber();
    data["transmission"]["devCode2"] = Singleton<PluginMgr>.Instance.GetDeviceNumber2();

    GameDebug.Log("LogManager  PushPayChargeLog=== LANG==" + LANG_VALUE + ", ,IP==" + IP_VALUE + ",,,iProductID goosID_Index== " + goodsID);

    string value = JsonMapper.ToJson(data);
    GameDebug.Log("LogManager  PushPayChargeLog===" + value);
  
    GameDebug.Log("LogManager  PushPayChargeLog= SdkforWin.logPlayerUrl + curLogServerUrl==" + SdkforWin.logPlayerUrl + "PayFlow");

    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "PayFlow", value, "application/json"));
}
/// <summary>
/// Level-up record. iLevel is oldLv + 1 and iBeforeLevel is oldLv, so an oldLv of 4 logs a change
/// from 4 to 5, with iExpChange 0 and reason building_upgrade. It sends the language, IP, country,
/// version and package fields, but none of the device hardware or identifier fields.
/// </summary>
public void PushLvLog(int oldLv)
{
    JsonData data = new JsonData();
    data[UID] = Singleton<Game>.Instance._UserID + "";
    data[ROLEID] = Singleton<Game>.Instance.ClientRoleInfo.role_id;
    data[EVENTTIMESTRING] = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000));
    data[EVENTTIMEINT] = (int)(Game.GetServerTimeMilliseconds() / 1000);
    data[LEVEL] = oldLv + 1;
    data[VIPLEVEL] = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
    data[TOTALPAY] = Singleton<Game>.Instance.ClientRoleInfo.total_charge;
    data[GAMESVRID] = Singleton<Game>.Instance.CurrentServerId + "";
    data[NAME] = Singleton<Game>.Instance.ClientRoleInfo.city_name;

    data[LANG] = LANG_VALUE;
    data[IP] = IP_VALUE;
    data[COUNTRY] = COUNTRY_VALUE;
    data[CLIENTVERSION] = CLIENTVERSION_VALUE;
    data[PACKAGENAME] = PACKAGENAME_VALUE;

    data[OS] = 2;
    data["iExpChange"] = 0;
    data["iBeforeLevel"] = oldLv;
    data["vReason"] = "building_upgrade";

    AddIps(data);
    data["transmission"] = new JsonData();
    data["transmission"]["devCode"] = Singleton<PluginMgr>.Instance.GetDeviceNumber();
    data["transmission"]["devCode2"] = Singleton<PluginMgr>.Instance.GetDeviceNumber2();

    GameDebug.Log("LogManager  PushLvLog=== LANG" + LANG_VALUE + ", ,IP==" + IP_VALUE);
    string value = JsonMapper.ToJson(data);
    GameDebug.Log("LogManager  PushLvLog===" + value);

    GameDebug.Log("LogManager  PushLvLog SdkforWin.logPlayerUrl + curLogServerUrl===" + SdkforWin.logPlayerUrl + "PlayerExpFlow");

    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "PlayerExpFlow", value, "application/json"));
}

/// <summary>
/// VIP experience record. updateExp goes to iExpChange and oldLv to iBeforeLevel, while iLevel is
/// still the CVBase building level.
/// </summary>
public void PushVIPLvLog(int oldLv,int updateExp,int type)
{
    JsonData data = new JsonData();
    data[UID] = Singleton<Game>.Instance._UserID + "";
    data[ROLEID] = Singleton<Game>.Instance.ClientRoleInfo.role_id;
    data[EVENTTIMESTRING] = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000));
    data[EVENTTIMEINT] = (int)(Game.GetServerTimeMilliseconds() / 1000);
    data[LEVEL] = Game.CityMgr.BuildLevel(BuildingType.CVBase);
    data[VIPLEVEL] = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
    data[TOTALPAY] = Singleton<Game>.Instance.ClientRoleInfo.total_charge;
    data[GAMESVRID] = Singleton<Game>.Instance.CurrentServerId + "";
    data[NAME] = Singleton<Game>.Instance.ClientRoleInfo.city_name;

    data[LANG] = LANG_VALUE;
    data[IP] = IP_VALUE;
    data[COUNTRY] = COUNTRY_VALUE;
    data[CLIENTVERSION] = CLIENTVERSION_VALUE;
    data[PACKAGENAME] = PACKAGENAME_VALUE;

    data[OS] = 2;
    data["iExpChange"] = updateExp;
    data["iBeforeLevel"] = oldLv;
    // vReason is set only for the LoginUpate and UseItem types. Any other type sends no vReason
    // key.
    if (type == (int)Vipexp_Resaon_Type.LoginUpate)
    {
        data["vReason"] = "login_update";
    }
    if(type== (int)Vipexp_Resaon_Type.UseItem)
    {
        data["vReason"] = "use_item";
    }


    AddIps(data);
    data["transmission"] = new JsonData();
    data["transmission"]["devCode"] = Singleton<PluginMgr>.Instance.GetDeviceNumber();
    data["transmission"]["devCode2"] = Singleton<PluginMgr>.Instance.GetDeviceNumber2();

    GameDebug.Log("LogManager  PushVIPLvLog=== LANG" + LANG_VALUE + ", ,IP==" + IP_VALUE);
    string value = JsonMapper.ToJson(data);
    GameDebug.Log("LogManager  PushVIPLvLog===" + value);

    GameDebug.Log("LogManager  PushVIPLvLog SdkforWin.logPlayerUrl + curLogServerUrl===" + SdkforWin.logPlayerUrl + "PlayerVipExpFlow");

    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "PlayerVipExpFlow", value, "application/json"));
}

/// <summary>
/// Guide-step record, with guideId sent as iNodeID.
/// </summary>
public void PushGuideLog(int guideId, int key)
{
    JsonData data = new JsonData();
    data[UID] = Singleton<Game>.Instance._UserID + "";
    data[ROLEID] = Singleton<Game>.Instance.ClientRoleInfo.role_id;
    data[EVENTTIMESTRING] = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000));
    data[EVENTTIMEINT] = (int)(Game.GetServerTimeMilliseconds() / 1000);
    data[LEVEL] = Game.CityMgr.BuildLevel(BuildingType.CVBase);
    data[VIPLEVEL] = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
    data[TOTALPAY] = Singleton<Game>.Instance.ClientRoleInfo.total_charge;
    data[GAMESVRID] = Singleton<Game>.Instance.CurrentServerId + "";
    data[NAME] = Singleton<Game>.Instance.ClientRoleInfo.city_name;

    data["iNodeID"] = guideId;
    // A positive key takes the node title from the guide table. A key of zero or below uses a
    // fixed literal name, and guideId is still sent.
    if (key > 0)
    {
        data["vNodeName"] = ExlField_GuideDetail.GetTitleByID(guideId);
    }
    else
    {
        data["vNodeName"] = "启动游戏没进入主城之前操作";
    }

    data["iGold"] = 0;
    data["iTicket"] = (int)Singleton<Game>.Instance.ClientRoleInfo.gold;
    data["iPower"] = (int)Singleton<Game>.Instance.GetTotalPower();
    
    // Here the transmission block is added before the device fields, unlike the other records; the
    // same keys are sent either way.
    data["transmission"] = new JsonData();
    data["transmission"]["devCode"] = Singleton<PluginMgr>.Instance.GetDeviceNumber();
    data["transmission"]["devCode2"] = Singleton<PluginMgr>.Instance.GetDeviceNumber2();
    GameDebug.Log("LogManager  PushGuideLog=== LANG" + LANG_VALUE + ", ,IP==" + IP_VALUE);
    data[LANG] = LANG_VALUE;
    data[IP] = IP_VALUE;
    data[COUNTRY] = COUNTRY_VALUE;
    data[CLIENTVERSION] = CLIENTVERSION_VALUE;
    data[PACKAGENAME] = PACKAGENAME_VALUE;

    data[OS] = 2;
    data[VEVICENAME] = VEVICENAME_VALUE;
    data[VERSION] = VERSION_VALUE;
    data[OPERATORNAME] = OPERATORNAME_VALUE;
    data[NETWORK] = NETWORK_VALUE;
    data[SCREENWIDTH] = ParseDeviceInt(SCREENWIDTH_VALUE);
    data[SCREENHIGHT] = ParseDeviceInt(SCREENHIGHT_VALUE);
    data[MEMORY] = ParseDeviceInt(MEMORY_VALUE);
    data[MAC] = MAC_VALUE;
    data[IDFA] = IDFA_VALUE;
    data[GAID] = GAID_VALUE;
    data[UDID] = UDID_VALUE;
    data[OPENUDID] = OPENUDID_VALUE;
    data[ANDROIDID] = ANDROIDID_VALUE;
    data[IMEI] = IMEI_VALUE;
    // AddIps again runs after vIP is set, so Game.ClientIp is the address that reaches the server.
    AddIps(data);
    string value = JsonMapper.ToJson(data);
    GameDebug.Log("LogManager  PushGuideLog===" + value);

    GameDebug.Log("LogManager  PushGuideLog= SdkforWin.logPlayerUrl + curLogServerUrl==" + SdkforWin.logPlayerUrl + "NewPlayerNode");

    // Posts to the NewPlayerNode path, the only record type sent there.
    StartCoroutine(SdkforWin.PostHead(SdkforWin.logPlayerUrl + "NewPlayerNode", value, "application/json"));
}
}
