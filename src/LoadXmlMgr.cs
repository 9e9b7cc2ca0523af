/*
 * Downloads the server maintenance notice XML before login, saves it to the local resource folder,
 * and decides whether the player may go on to connect. StartDownload resets a ten-second timeout
 * and starts the download coroutine, and Update counts that timeout down. Whichever ends first
 * sets downXmlFinish. On success, loadXml picks the notice entry for the target server and
 * language, then either shows a LoginNotice popup or calls SetCanConnectPassPort. Download errors,
 * parse errors and the timeout also call SetCanConnectPassPort, which closes the loading indicator
 * and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml;
using net_pb;

public class LoadXmlMgr : MonoBehaviour
{
    #region  泛型

    /// <summary>
    /// Set by Awake, so it points at the last instance woken; InitLoadXmlMgr builds one from the
    /// prefab only when none is present.
    /// </summary>
    public static LoadXmlMgr Instance;

    /// <summary>
    /// Stops the timeout countdown in Update once the download has finished, failed or timed out.
    /// </summary>
    private bool downXmlFinish = false;
    private const string XmlName = "notice.xml";

    #endregion

    #region 变量

    /// <summary>
    /// Seconds left before Update gives up on the download; StartDownload resets it to 10.
    /// </summary>
    private float delayXmlTime = 10;
    /// <summary>
    /// Title and body of the chosen notice, filled by loadXml and read by ShowNotice. An empty body
    /// means no popup is shown.
    /// </summary>
    private string CurrentTitle = string.Empty;
    private string CurrentDec = string.Empty;
    /// <summary>
    /// Language key matched against each notice's val attribute, filled by GetLanguage.
    /// </summary>
    private string currentLanguage = string.Empty;
    /// <summary>
    /// True when the check runs from the login screen. SetCanConnectPassPort then notifies
    /// LoginMain, and the flag is passed on to the notice popup.
    /// </summary>
    private bool Islogin = true;

    #endregion
    void Awake()
    {
        Instance = this;
    }

    public static void InitLoadXmlMgr()
    {
        // A destroyed Unity component compares equal to null. So after SetCanConnectPassPort has
        // destroyed the previous object, this builds a new one under Global's GameObject.
        if (Instance == null)
        {
            if (Global.Instance != null)
            {
                var go = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/LoadXmlMgrUI", false, true, true) as GameObject;
                // Without the notice prefab there is no downloader: Instance stays null and the
                // login screen connects at once (LoginMain.GetServerStateNotice).
                if (go == null) return;
                GameObject goIns = NGUITools.AddChild(Global.Instance.gameObject, go);

                Instance = goIns.GetComponent<LoadXmlMgr>();
            }
        }
    }

    public void StartDownload(bool islogin = true)
    {
        // Resetting the flag and timer lets the timeout run again. LittleLoading stays open until
        // SetCanConnectPassPort or ShowNotice closes it.
        downXmlFinish = false;
        delayXmlTime = 10f;
        Islogin = islogin;
        LittleLoading.Open(3);
        StartCoroutine(downloadServerMaintenance(SdkforWin.ServersSateNotice));
    }

    void Update()
    {
        if (!downXmlFinish)
        {
            // Counts frame time down; after 10 seconds without a result the check gives up and
            // lets the player connect anyway.
            delayXmlTime -= Time.deltaTime;
            GameDebug.Log("LoadXmlMgr downXmlFinish : " + downXmlFinish + "    delayXmlTime : " + delayXmlTime);
            if (delayXmlTime <= 0f)
            {
                downXmlFinish = true;
                StopCoroutine("downloadServerMaintenance");
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("DownLoad xml Time Out And Set Can Connect PassPort ture");
                SetCanConnectPassPort();
            }
        }

    }
    IEnumerator downloadServerMaintenance(string downUrl)
    {
        GameDebug.Log("LoadXmlMgr.downloadServerMaintenance begin............ : " + downUrl);
        if (GameFps.GetInstance() != null)
            GameFps.GetInstance().logPost("LoadXmlMgr.downloadServerMaintenance begin............downUrl : " + downUrl);
        WWW downxml = null;
        // If building the request throws, downxml stays null. After the yield, reading it in the
        // next block lands in that block's catch, which lets the player connect.
        try
        {
            downxml = new WWW(Game.Instance.GetTransUrl(downUrl));
        }
        catch (Exception e)
        {
            GameDebug.Log("LoadXmlMgr.downloadServerMaintenance new www error : " + e.Message);
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("LoadXmlMgr.downloadServerMaintenance new www error : " + e.Message);
            if (Global.Instance != null)
                Global.Instance.RemoveCurrentIp();
        }
        yield return downxml;
        try
        {
            // Success needs both isDone and an empty error. The file is written before loadXml
            // runs, so loadXml reads the fresh copy from disk.
            if (downxml.isDone && string.IsNullOrEmpty(downxml.error))
            {
                downXmlFinish = true;
                byte[] m_data = downxml.bytes;
                WriteFile(m_data);
                m_data = null;
                downxml.Dispose();
                downxml = null;
                GameDebug.Log("==== down server maintenance xml success===");
                loadXml();

                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("LoadXmlMgr.downloadServerMaintenance==== down server maintenance xml success===");
            }
            else
            {
                // On a download error, the current address is dropped from Global and login is
                // allowed without a notice.
                downXmlFinish = true;
                SetCanConnectPassPort();
                GameDebug.Log("LoadXmlMgr.downloadServerMaintenance==== down server maintenance xml erro :" + downxml.error);
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("LoadXmlMgr.downloadServerMaintenance==== down server maintenance xml erro :" + downxml.error);
                downxml = null;

                if (Global.Instance != null)
                    Global.Instance.RemoveCurrentIp();
                
            }
        }
        catch(Exception e)
        {
            GameDebug.Log("LoadXmlMgr.downloadServerMaintenance down load xml end error : " + e.Message); 
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("LoadXmlMgr.downloadServerMaintenance down load xml end error : " + e.Message);
            downxml = null;
            downXmlFinish = true;      
            SetCanConnectPassPort();
            if (Global.Instance != null)
                Global.Instance.RemoveCurrentIp();
         
        }
       
    }

    void WriteFile(byte[] bytes)
    {


        // The folder is derived from the formatted path and created if missing. FileMode.Create
        // truncates any older copy of the file.
        string path = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + XmlName);
        string fileDir = path.Substring(0, path.LastIndexOf('/'));
        DirectoryInfo dir = new DirectoryInfo(fileDir);
        if (!dir.Exists)
        {
            dir.Create();    
        }
        FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + XmlName, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }


    /// <summary>
    /// 读取xml判断是否显示公告
    /// </summary>
    void loadXml()
    {
        CurrentTitle = string.Empty;
        CurrentDec = string.Empty;
        bool canConnect = true;
        // The server to check is the current server id, or LastXmlSeverId when that is zero or
        // below. If both are zero or below, no notice applies.
        int goToServerId = Game.Instance._ServerID;
        GameDebug.Log("Game.Instance._ServerID; " + Game.Instance._ServerID);
        GameDebug.Log("Game.Instance.LastLoginServerId; " + Game.Instance.LastLoginServerId);
        if (goToServerId <= 0)
        {
            goToServerId = Game.Instance.LastXmlSeverId;
        }
        currentLanguage = GetLanguage();
        GameDebug.Log("LastLoginServerId " + Game.Instance.LastLoginServerId);
        GameDebug.Log(" Islogin " + Islogin + " GoToServerID " + goToServerId);
        if (goToServerId <= 0) //如果不登陆 服务器编号错误 设置为 可以登录 protpass login
        {
            SetCanConnectPassPort();
            return;
        }
        try
        {
            GameDebug.Log("==== loadXml : " + File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + XmlName));
            if (!File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + XmlName))
            {
                SetCanConnectPassPort();
                return;
            }
            GameDebug.Log("==== loadXml111111 : ");
            // Comments are skipped, and with XmlResolver null no external DTDs or entities are
            // fetched while parsing.
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreComments = true;
            readerSettings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(BundleConfig.LOCAL_RESOURCE_PATH + XmlName, readerSettings);
            GameDebug.Log("==== loadXml2222222 : ");
            if (reader != null)
            {
                xmlDoc.Load(reader);
            }
            reader.Close();
            GameDebug.Log("==== loadXml3333333 : ");
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("==== loadXml3333333 : " + File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + XmlName));

            // Expected layout: a root content element whose first child lists notices per server
            // range and whose second child lists merged servers. A missing root throws and lands
            // in the catch below.
            XmlNodeList data = xmlDoc.SelectSingleNode("content").ChildNodes;
            GameDebug.Log("==== loadXml444444 :" + data.Count);
            int i = 0;
            // For client environments 1 and 2, the second child may remap the server id to the
            // server it was merged into, before any notice is matched.
            if (GamePlayerConfig.ClientEnvironment == 2 || GamePlayerConfig.ClientEnvironment == 1) //典藏服务器需要获取合服列表
            {
                foreach (XmlElement xmlInfo in data)
                {
                    ++i;
                    //合服列表
                    if (i == 2)
                    {
                        goToServerId = GetCombineLastServer(xmlInfo, goToServerId);
                    }
                }
            }
            i = 0;
            // In the first child, the first entry whose serverIds covers the server wins. Inside
            // it, the entry whose val equals the current language supplies title and content, and
            // later title or content tags overwrite earlier ones.
            foreach (XmlElement xmlInfo in data)
            {
                ++i;
                if (i == 1)
                {
                    foreach (XmlElement xmlDetail in xmlInfo.ChildNodes)
                    {
                        string serverIdsXml = xmlDetail.GetAttribute("serverIds");
                        GameDebug.Log("lastServerId " + goToServerId + "| serverIds " + serverIdsXml);
                        if (IsInServers(goToServerId, serverIdsXml))
                        {
                            foreach (XmlElement xmNoticeel in xmlDetail.ChildNodes)
                            {
                                string valXml = xmNoticeel.GetAttribute("val");
                                if (valXml == currentLanguage)
                                {
                                    foreach (XmlElement titleXmlEl in xmNoticeel.GetElementsByTagName("title"))
                                    {
                                        CurrentTitle = titleXmlEl.InnerText;
                                    }
                                    foreach (XmlElement contentXmlEl in xmNoticeel.GetElementsByTagName("content"))
                                    {
                                        CurrentDec = contentXmlEl.InnerText;
                                    }
                                    canConnect = false;
                                    break;
                                }
                            }
                            // If the language entry gave no body, an entry with val English is
                            // used instead. A matched entry sets canConnect false even with empty
                            // content; ShowNotice then lets the player connect anyway.
                            if (string.IsNullOrEmpty(CurrentDec))
                            {
                                foreach (XmlElement xmNoticeel in xmlDetail.ChildNodes)
                                {
                                    string valXml = xmNoticeel.GetAttribute("val");
                                    if (valXml == "English")
                                    {
                                        foreach (XmlElement titleXmlEl in xmNoticeel.GetElementsByTagName("title"))
                                        {
                                            CurrentTitle = titleXmlEl.InnerText;
                                        }
                                        foreach (XmlElement contentXmlEl in xmNoticeel.GetElementsByTagName("content"))
                                        {
                                            CurrentDec = contentXmlEl.InnerText;
                                        }
                                        canConnect = false;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            GameDebug.Log("  LoadXmlMgr loadXml  error :" + e.Message);
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("  LoadXmlMgr loadXml  error :" + e.Message);
            SetCanConnectPassPort();
            return;
        }
        // A blocked server shows the popup, and this object is not destroyed on that path;
        // otherwise the check ends through SetCanConnectPassPort.
        if (!canConnect)
        {
            ShowNotice();
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("Can not connect passprot tan kuang.");
        }
        else
        {
            SetCanConnectPassPort();
        }
        if (Islogin)
        {
            GameDebug.Log("load xml Mgr _CanConnectPassport : " + GetCanConnectPassPort());
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("load xml _CanConnectPassport : " + GetCanConnectPassPort());
        }

    }


    /// <summary>
    /// Each child carries a target attribute and a comma list of merged ids. Example: target "20"
    /// with text "12,13" turns 13 into 20. The first match wins, and an unmatched id is returned
    /// unchanged; a non-numeric entry throws into loadXml's catch.
    /// </summary>
    private int GetCombineLastServer(XmlElement xmlInfo, int lastServerId)
    {
        foreach (XmlElement xmlDetail in xmlInfo.ChildNodes)
        {
            GameDebug.Log(" combinservers -------------" + xmlDetail.GetAttribute("target") + " :  " + xmlDetail.InnerText);
            string target = xmlDetail.GetAttribute("target");
            string[] serverIdArr = xmlDetail.InnerText.Split(',');
            for (int i = 0; i < serverIdArr.Length; i++)
            {
                if (int.Parse(serverIdArr[i]) == lastServerId)
                {
                    lastServerId = int.Parse(target);
                    return lastServerId;
                }
            }
        }
        return lastServerId;

    }

    private string GetLanguage()
    {

        // Lookup order is the cache, then PlayerPrefs (copied into the cache when found), then the
        // device language mapped by Global.checkLanguage and saved to PlayerPrefs.
        string lang = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
        if (string.IsNullOrEmpty(lang))
        {
            lang = PlayerPrefs.GetString("SystemLanguage");
            if (!string.IsNullOrEmpty(lang))
            {
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage", lang);
            }
        }
        if (string.IsNullOrEmpty(lang))
        {
            lang = Global.checkLanguage(Application.systemLanguage.ToString());
            PlayerPrefs.SetString("SystemLanguage", lang);
        }
        return lang;
    }



    /// <summary>
    /// serverIds is a comma list of single ids and inclusive ranges. Example: "3,5-8" matches 3, 5,
    /// 6, 7 and 8 but not 4. Entries with more than one dash match nothing.
    /// </summary>
    private bool IsInServers(int LastServerId, string serversStrs)
    {
        string[] serverStrArr = serversStrs.Split(',');
        foreach (string serverStr in serverStrArr)
        {
            string[] rowArr = serverStr.Split('-');
            if (rowArr.Length == 1)
            {
                if (int.Parse(rowArr[0]) == LastServerId)
                {
                    return true;
                }
            }
            else if (rowArr.Length == 2 && int.Parse(rowArr[0]) <= LastServerId && LastServerId <= int.Parse(rowArr[1]))
            {
                return true;
            }
        }
        return false;
    }


    private void SetCanConnectPassPort()
    {
        // Closes the loading indicator, stops the timeout and destroys this GameObject in either
        // mode; only in login mode is LoginMain told it may connect.
        LittleLoading.Close();
        GameDebug.Log("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");
        downXmlFinish = true;
        if (Islogin)
        {
            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.SetCanConnectPassPort();
            }
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Reports LoginMain's flag, or false when there is no login screen; here it feeds only the log
    /// lines.
    /// </summary>
    bool GetCanConnectPassPort()
    {
        if (LoginMain.Instance != null)
        {
            return LoginMain.Instance.GetCanConnectPassPort();
        }
        else
            return false;
    }

    void ShowNotice()
    {
        // Without a body there is nothing to show, so the player is let through. Otherwise the
        // popup is parented under the city UI when present, else under the login screen.
        if (string.IsNullOrEmpty(CurrentDec))
        {
            SetCanConnectPassPort();
        }
        else
        {
            LittleLoading.Close();
            GameObject m_Parent = null;
            if (WorldUIMain.Instance != null && WorldUIMain.Instance.CenterCityUI != null)
            {
                m_Parent = WorldUIMain.Instance.CenterCityUI;
            }
            if (m_Parent == null)
                m_Parent = LoginMain.Instance.gameObject;
            if (m_Parent != null)
            {
                GameObject go = GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/LoginNotice", false, true, true) as GameObject;
                GameObject goIns = NGUITools.AddChild(m_Parent, go);
                LoginNotice loginNotice = goIns.GetComponent<LoginNotice>();
                loginNotice.InitLoginNotice(CurrentTitle, CurrentDec, Islogin);
            }
        }
    }

}
