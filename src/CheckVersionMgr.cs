/*
 * Decides at startup whether the client may enter the game, must reinstall from a store, or must
 * download resources or data. Server info arrives through a CheckCurrentVerson overload (protobuf
 * or XML) and CheckCurrentVersonLanguages, which set the must/can version strings, download
 * directory and language folder. CheckVersion then compares them with the four-part version stored
 * in the local Version.txt: the first two parts decide store updates, the third resources and the
 * fourth data, recorded in UpdateResState and UpdateDataState. Optional updates go through yes/no
 * dialogs whose callbacks continue the chain to GotoUpdate or EnterGame, and declined prompts are
 * remembered per can_version in the cache and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using net_pb;

public class CheckVersionMgr
{
    private string LOCAL_VERSION_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "Version.txt";
    private string LocalVersionStr;//本地版本
    private string DownloadDir;//downlaod dir  地址
    
    /// <summary>
    /// Folder of the language text data checked by IsMustUpdateLanguage; the protobuf path falls
    /// back to english when the server lists no match.
    /// </summary>
    public string LanguageDir;//语言版本文件夹
    /// <summary>
    /// Server's must_version and can_version, four dot-separated parts each; both stay empty until
    /// a CheckCurrentVerson overload runs.
    /// </summary>
    public string NeedUpdateVersion = string.Empty;
    public string MustUpdateVersion = string.Empty;

    /// <summary>
    /// Last XML version document passed in, kept so that CheckCurrentVerson() with no argument can
    /// read it again.
    /// </summary>
    private System.Xml.XmlDocument CurrectVersionXml;
    /// <summary>
    /// Set by HotUpdateGD2; makes EnterGame log in again through Game.ReLoginAfterUpdate instead of
    /// the normal Loadddd entry.
    /// </summary>
    public bool IsHotUpdate = false;
    public int DownLoadNum=0;

    /// <summary>
    /// File name that isMustUpdateRes looks for under the update root folder.
    /// </summary>
    public string LOCAL_MD5_FILENAME = "versionMD5.ab.txt";

    private string AndroidAppName;
    private string IOSAppName;
    /// <summary>
    /// Store action chosen by GoToTheStore: 0 opens an app detail page through PluginMgr, 1 opens
    /// AndroidAppName as a URL, other values do nothing.
    /// </summary>
    private int upGradeType = 0;
    /// <summary>
    /// Factor Setprogress applies to every progress value; CheckVersion resets it to 0.8.
    /// </summary>
    public float waitSliderValue = 0.8f;
    /// <summary>
    /// States set by ReCheckVersion: 0 no update, 1 optional update still awaiting the user's
    /// answer, 2 required update; UpdateDataState can also be 3 when only the language text file is
    /// missing.
    /// </summary>
    public int UpdateResState = 0;
    public int UpdateDataState = 0;

    /// <summary>
    /// Maximum count for repeating the optional store-update prompt after one can_version was
    /// declined; replaced by the server's hintCount.
    /// </summary>
    private int UpdatePackageCounts = 10;
    private List<S2CCDNLanguage> _AllLanguages = new List<S2CCDNLanguage>();
    public List<S2CCDNLanguage> AllLanguages { get { return _AllLanguages; } set { _AllLanguages = value; } }

    /// <summary>
    /// DataLoaderFlag 1 returns the built-in ClientVersion without reading the file; otherwise the
    /// stored version wins and ClientVersion is only the fallback for a missing or blank
    /// Version.txt. Also refreshes LocalVersionStr.
    /// </summary>
    public string GetCurrectVersion()
    {
        if (GameDataLoaderConfig.DataLoaderFlag == 1)//debug模式下，读取GamePlayerConfig.ClientVersion
        {
            return GamePlayerConfig.ClientVersion;
        }

        LocalVersionStr = GetLocalCacheVersion();
        if (LocalVersionStr == null || LocalVersionStr == string.Empty)
        {
            LocalVersionStr = GamePlayerConfig.ClientVersion;
        }
        return LocalVersionStr;
    }

    public bool NeedMoveData()
    {
        LocalVersionStr = GetLocalCacheVersion();

        if (LocalVersionStr == null || LocalVersionStr == string.Empty)
        { 
            return true;
        }

        string tempVersion = GamePlayerConfig.ClientVersion;
        GameDebug.Log("---------Gameplayer tempVersion : " + tempVersion + "   loacal version : " + LocalVersionStr);

        string[] tempVersions = tempVersion.Split('.');
        string[] LocalVersions = LocalVersionStr.Split('.');
        
        for (int i = 0; i < tempVersions.Length;i++)
        {
            if (int.Parse(tempVersions[i]) > int.Parse(LocalVersions[i]))
            {
                return true;
            }
        }
        
        return false;
    }

    public void CheckCurrentVerson(S2CCDNVersion info)
    {
        // Copies the server's version record into the fields CheckVersion reads; it must run
        // before CheckVersion, otherwise the empty version strings make CheckVersion enter the
        // game without comparing.
        GameDebug.Log("----------------------------CheckCurrentVerson");
        //最新游戏下载的地址
        Singleton<Game>.Instance.CurrUrl = info.ToString();
        MustUpdateVersion = info.mustVersion;
        NeedUpdateVersion = info.canVersion;
        UpdatePackageCounts = info.hintCount;
        upGradeType = info.upGradeType;
        GameDebug.Log("upGradeType" + upGradeType);
        DownloadDir = info.androidDir;
        // The head-icon URL is the download directory cut just before its last "client":
        // host/res/client1/ gives host/res/client2/headIcons/. If "client" is absent, LastIndexOf
        // returns -1 and Substring throws.
        int i = DownloadDir.LastIndexOf("client");        
        string downloadstr = DownloadDir.Substring(0, i);
        SdkforWin.downloadPhotoUrl = downloadstr + "client2/headIcons/";
        GameDebug.Log("===CheckCurrentVerson SdkforWin.downloadPhotoUrl==" + SdkforWin.downloadPhotoUrl);
        AndroidAppName = info.androidInfo;
        IOSAppName = info.iosInfo;

        GameDebug.Log(" MustUpdateVersion = " + MustUpdateVersion + " NeedUpdateVersion " + NeedUpdateVersion + "  info.languages.Count =  " + info.languages.Count);
    }

    /// <summary>
    /// 检查各个语言是否正确
    /// </summary>
    /// <param name="info"></param>
    public void CheckCurrentVersonLanguages(S2CCDNLanguages info)
    {
        // Resets LanguageDir to english, then replaces the stored language list with the server's.
        // The preferred language is matched case-insensitively, and because the loop keeps going,
        // the last matching entry sets LanguageDir; with no match, english stays.
        GameDebug.Log("----------------------------CheckCurrentVersonLanguages");
        LanguageDir = "english";
        string language = getLanguage().ToLower();//如果不存在对应的语言文件夹，那么就取english

        if (_AllLanguages.Count != 0)
            _AllLanguages.Clear();

        for (int i = 0; i < info.languages.Count;i++)
        {
            if (string.Equals(info.languages[i].language, language, StringComparison.OrdinalIgnoreCase))
                LanguageDir = info.languages[i].dir;

            _AllLanguages.Add(info.languages[i]);
        }

        GameDebug.Log("语言：" + info.languages.Count + " 种类 ");
        for (int i = 0; i < info.languages.Count; i++)
        {
            GameDebug.Log("语言：" + info.languages[i].language + " " + info.languages[i].dir);
        }
    }

    public void CheckCurrentVerson(XmlDocument xmldoc = null)
    {
        // Reads the versions from an XML document, or from the last stored one when called without
        // an argument. The version element is the document's second top-level node; its
        // must_version, can_version and android_dir attributes must exist, and every child must be
        // an element with name and dir attributes. Unlike the protobuf path, LanguageDir keeps its
        // previous value when no child matches.
        if (xmldoc != null)
        {
            CurrectVersionXml = xmldoc;
        }
        if (CurrectVersionXml == null)
        {
            GameDebug.Log("没有找到下载的版本信息");
            return;
        }

        XmlNode tempNode = CurrectVersionXml.ChildNodes[1];
        MustUpdateVersion = tempNode.Attributes["must_version"].Value.ToString();
        NeedUpdateVersion = tempNode.Attributes["can_version"].Value.ToString();
        DownloadDir = "http://203.0.113.10:8080/windows/";

        // The android_dir attribute becomes the download directory that GetDownUrl returns.
        DownloadDir = tempNode.Attributes["android_dir"].Value.ToString();  

        string language = getLanguage().ToLower();

        foreach (System.Xml.XmlElement e in tempNode)
        {
            if (e.Attributes["name"].Value.ToLower() == language)
            {
                LanguageDir = e.Attributes["dir"].Value;
            }
        }
    }

    public void CheckVersion()
    {
        // Entry point once the server versions are known. Creates Version.txt from ClientVersion
        // when it is missing. A different first part, or a second part below must_version, forces
        // the store update. A second part between must and can_version offers it, subject to
        // IfNeedTips(1). Otherwise ReCheckVersion handles resources and data.
        waitSliderValue = 0.8f;
        LocalVersionStr = GetLocalCacheVersion();
        GameDebug.Log("=====CheckVersionMgr  CheckVersion LocalVersionStr: " + LocalVersionStr);
        if (string.IsNullOrEmpty(LocalVersionStr))
        {

            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("=====CheckVersionMgr  CheckVersion LocalVersionStr local version null: " + LocalVersionStr);
            }

            LocalVersionStr = GamePlayerConfig.ClientVersion;
            WriteNewVersionFile(LocalVersionStr);
        }
        else
        {
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("=====CheckVersionMgr  CheckVersion LocalVersionStr: " + LocalVersionStr);
            }
        }
        string[] localVersionNum = LocalVersionStr.Split('.');
        // With either server version still empty no comparison is possible, so the game is entered
        // directly.
        if (string.IsNullOrEmpty(MustUpdateVersion) || string.IsNullOrEmpty(NeedUpdateVersion))
        {
            EnterGame();
            return;
        }
        string[] mustVersionNum = MustUpdateVersion.Split('.');
        string[] needVersionNum = NeedUpdateVersion.Split('.');
        GameDebug.Log("  ==currectlvs ==" + localVersionNum + ",,Mustlvs :" + mustVersionNum + ",,Needlvs :  " + needVersionNum);

        if(GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("  ==currectlvs ==" + localVersionNum + ",,Mustlvs :,Needlvs :  " + needVersionNum);
        }
        
        //检查格式
        if (localVersionNum == null || mustVersionNum == null || needVersionNum == null ||
            localVersionNum.Length != 4 || mustVersionNum.Length != 4 || needVersionNum.Length != 4)
        {
            // Reached when any of the three versions does not have exactly four dot-separated
            // parts, so updating is skipped; parts that pass this check must still be numeric, or
            // int.Parse throws.
            EnterGame();
            return;
        }

        int currect_lv1 = int.Parse(localVersionNum[0]);
        int currect_lv2 = int.Parse(localVersionNum[1]);

        int must_lv1 = int.Parse(mustVersionNum[0]);
        int must_lv2 = int.Parse(mustVersionNum[1]);

        int need_lv1 = int.Parse(needVersionNum[0]);
        int need_lv2 = int.Parse(needVersionNum[1]);

        if (currect_lv1 != need_lv1 || currect_lv2 < must_lv2)
        {
            MustUpdate();
        }
        else if (currect_lv2 >= must_lv2 && currect_lv2 < need_lv2 && IfNeedTips(1))
        {
            NeedUpdate();
        }
        else
        {
            ReCheckVersion();
        }
    }

    private void ReCheckVersion()
    {
        // Compares the third part (resources) and fourth part (data) and sets the two update
        // states; it is also reached from ReCheck after the user declines the store update.
        string[] localVersionNum = LocalVersionStr.Split('.');
        if (string.IsNullOrEmpty(MustUpdateVersion) || string.IsNullOrEmpty(NeedUpdateVersion))
        {
            EnterGame();
            return;
        }
        string[] mustVersionNum = MustUpdateVersion.Split('.');
        string[] needVersionNum = NeedUpdateVersion.Split('.');

        //检查格式
        if (localVersionNum == null || mustVersionNum == null || needVersionNum == null ||
            localVersionNum.Length != 4 || mustVersionNum.Length != 4 || needVersionNum.Length != 4)
        {
            EnterGame();
            return;
        }

        // Reset on every pass so that answers from an earlier pass do not carry over.
        UpdateResState = 0;
        UpdateDataState = 0;

        int currect_lv3 = int.Parse(localVersionNum[2]);
        int currect_lv4 = int.Parse(localVersionNum[3]);

        int must_lv3 = int.Parse(mustVersionNum[2]);
        int must_lv4 = int.Parse(mustVersionNum[3]);

        int need_lv3 = int.Parse(needVersionNum[2]);
        int need_lv4 = int.Parse(needVersionNum[3]);

        GameDebug.Log("=================currectlv3 : " + currect_lv3 + "   currectlv4 : " + currect_lv4);
        GameDebug.Log("=================Mustlvs3 : " + must_lv3 + "   Mustlvs4 : " + must_lv4);
        GameDebug.Log("=================Needlvs3 : " + need_lv3 + "   Needlvs4 : " + need_lv4);
        GameDebug.Log("Loaddd   ResLoaderFlag  : " + GameDataLoaderConfig.ResLoaderFlag + " , DataLoaderFlag : : " + GameDataLoaderConfig.DataLoaderFlag);
        
        // Resource checks run only when ResLoaderFlag is 0. A missing versionMD5.ab.txt forces
        // state 2 even when the parts are equal. In the example, resource part 5 equals must 5 and
        // is below can 6, so the state becomes 1.
        if (GameDataLoaderConfig.ResLoaderFlag == 0)
        {
            if (currect_lv3 < must_lv3 || isMustUpdateRes())
            {
                UpdateResState = 2;
            }
            else if (currect_lv3 >= must_lv3 && currect_lv3 < need_lv3)
            {
                UpdateResState = 1;
            }
        }

        if (GameDataLoaderConfig.DataLoaderFlag == 0)
        {
            // State 3 survives only when the data check below matches neither branch. A data part
            // below must_version, or a missing data.ab, turns it into 2, and a part between must
            // and can turns it into 1; in the example, data part 7 below must 8 gives 2.
            if (IsMustUpdateLanguage()) //必须强制更新的语言文件且没有下载过
            {
                UpdateDataState = 3;
            }

            if (currect_lv4 < must_lv4 || isMustUpdateData())
            {
                UpdateDataState = 2;
            }
            else if (currect_lv4 >= must_lv4 && currect_lv4 < need_lv4)
            {
                UpdateDataState = 1;
            }
        }

        // With nothing to update, JudgeIFEnterGame still checks the separately updatable
        // resources; otherwise the prompt chain starts.
        if (UpdateResState == 0 && UpdateDataState == 0)
        {
            JudgeIFEnterGame();
        }
        else
        {
            JudgeUpdate();
        }
    }

    private void JudgeUpdate()
    { 
        // First step of the prompt chain: an optional resource update asks the user, unless it was
        // already declined for this can_version, in which case it is dropped. Every path continues
        // in JudgeUpdate2, directly or from a dialog callback.
        if(UpdateResState == 1)
        {
            //询问是否更新
            if (IfNeedTips(2))
            {
                MessageCase mgs = new MessageCase();
                mgs.Show(ExlDataMgr.GetText(2000199), null, DoUpdate1, DoNotUpdate1);
            }
            else
            {
                UpdateResState = 0;
                JudgeUpdate2();
            }
        }
        else
        { 
            JudgeUpdate2();           
        }
    }

    private void DoUpdate1(object obj)
    {
        // Yes answer: turns an optional resource update into a required one; a state already at 2
        // is kept.
        if (UpdateResState == 1)
        {
            UpdateResState = 2;
        }      
        JudgeUpdate2();
    }

    private void DoNotUpdate1(object obj)
    {
        // No answer: drops the resource update and records this can_version under UpdateTip2, so
        // IfNeedTips(2) skips the question until the version changes.
        if (UpdateResState == 1)
        {
            UpdateResState = 0;
            SetNeedTips(2);
        }     
        JudgeUpdate2();
    }

    private void JudgeUpdate2()
    {
        // Same pattern for data, using UpdateTip3; every path ends in GotoUpdate.
        if (UpdateDataState == 1)
        {
            if (IfNeedTips(3))
            {
                MessageCase mgs = new MessageCase();
                mgs.Show(ExlDataMgr.GetText(2000141), null, DoUpdate2, DoNotUpdate2);
            }
            else
            {
                UpdateDataState = 0;
                GotoUpdate();
            }
        }
        else
        {
            GotoUpdate();
        }
    }

    private void DoUpdate2(object obj)
    {
        // Turns an optional data update into a required one.
        if (UpdateDataState == 1)
        {
            UpdateDataState = 2;
        }
        GotoUpdate();
    }

    private void DoNotUpdate2(object obj)
    {
        // Drops the optional data update and records this can_version under UpdateTip3.
        if (UpdateDataState == 1)
        {
            UpdateDataState = 0;
            SetNeedTips(3);
        }
        GotoUpdate();
    }

    public string GetDownUrl()
    { 
        return DownloadDir;
    }

    ////获取本地语种
    public string getLanguage()
    {
        ////如果缓存中有本地语种
        string tempstr = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
        // The saved language is looked up first in the cache, then in PlayerPrefs, and a
        // PlayerPrefs value is copied into the cache. Only when both are empty is the system
        // language used, and that value is saved to both stores. Either way the result passes
        // through Global.checkLanguage.
        if (string.IsNullOrEmpty(tempstr))
        {
            tempstr = UnityEngine.PlayerPrefs.GetString("SystemLanguage");
            //缓存中数据持久化
            if (!string.IsNullOrEmpty(tempstr))
            {
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage", tempstr);
            }
        }
        if (string.IsNullOrEmpty(tempstr))
        {
            tempstr = Global.checkLanguage(UnityEngine.Application.systemLanguage.ToString());
            UnityEngine.PlayerPrefs.SetString("SystemLanguage", tempstr);
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage", tempstr); //系统短语为语言的简拼 ,如:简体中文为：CN
        }
        else
        {
            tempstr = Global.checkLanguage(tempstr);
        }
        return tempstr;
    }

    /// <summary>
    /// 初次安装，获取系统语种
    /// </summary>
    /// <returns></returns>
    public string GetSystemLanguage()
    {
        return UnityEngine.Application.systemLanguage.ToString();
    }
    public string GetLocalCacheVersion()
    {
        // Returns the first line of Version.txt, or an empty string when the file is missing or
        // its first line is empty; IsExistVersion opens the file once before this read.
        string tempstr = string.Empty;
        if (IsExistVersion())
        {
            GameDebug.Log("=====CheckVersionMgr  GetLocalCacheVersion IsExistVersion=====");
            using (StreamReader strVersion = new StreamReader(LOCAL_VERSION_PATH))
            {
                tempstr = strVersion.ReadLine();
                strVersion.Close();
                strVersion.Dispose();
            }
        }
        return tempstr;
    }

    public bool IsExistVersion()
    {
        // True only when Version.txt exists and its first line is not empty.
        FileInfo versionfile = new FileInfo(LOCAL_VERSION_PATH);
        if (versionfile.Exists)
        {
            using (StreamReader versionFile = new StreamReader(LOCAL_VERSION_PATH))
            {
                string tempStr = versionFile.ReadLine();
                if (string.IsNullOrEmpty(tempStr))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

        }
        return false;
    }

    public string UpdateServerVersionToLocal(int type)
    {
        if (LocalVersionStr == null || NeedUpdateVersion == null)
            return string.Empty;
        string[] strlool = LocalVersionStr.Split('.');
        string[] strNeed = NeedUpdateVersion.Split('.');
        
        if (type < strlool.Length && type < strNeed.Length)
        {
            strlool[type] = strNeed[type];
            LocalVersionStr = strlool[0] + "." + strlool[1] + "." + strlool[2] + "." + strlool[3];
            //保存文件到本地
            WriteNewVersionFile(LocalVersionStr);
        }

        return LocalVersionStr;
    }

    public void WriteNewVersionFile(string version)
    {
        GameDebug.Log("写入新的版本 " + version);
        // FileMode.Create replaces any previous file, so Version.txt holds only this one line.
        using (var stream = new FileStream(LOCAL_VERSION_PATH, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete))
        {
            using (var writer = new System.IO.StreamWriter(stream))
            {
                writer.WriteLine(version);
                writer.Close();
                writer.Dispose();
            }
            stream.Close();
            stream.Dispose();
        }
    }


    public void MustUpdate()
    {
        // Single-button dialog; the only callback passed is GoToTheStore.
        MessageCase mgs = new MessageCase();
        mgs.ShowSingleBtn(ExlDataMgr.GetText(2000139), null, GoToTheStore, null, null, true, true);
    }

    public void NeedUpdate()
    {
        // Confirming opens the store; declining goes to ReCheck, which remembers the refusal and
        // continues with the resource and data checks.
        MessageCase mgs = new MessageCase();
        mgs.Show(ExlDataMgr.GetText(2000140), null, GoToTheStore, ReCheck);
    }

    private void ReCheck(object obj)
    {
        GameDebug.Log("再次检查");
        SetNeedTips(1);
        ReCheckVersion();
    }

    public void GotoUpdate()
    {
        GameDebug.Log("开始准备更新 UpdateResState = " + UpdateResState + "     UpdateDataState = " + UpdateDataState);
        // Starts the download through the loader singleton if one exists; otherwise nothing
        // happens.
        if (Loadddd.Instance != null)
        { 
            Loadddd.Instance.load();
        }
    }


    /// <summary>
    /// 数据热更新
    /// </summary>
    public void HotUpdateGD()
    {
        // Checks for a required data update while in the game: after sending two requests it makes
        // sure Version.txt exists, then compares the fourth part with must_version.
        // MustUpdateVersion must already be set, since splitting null throws. A lower data part
        // shows a single-button prompt that leads to HotUpdateGD2.
        GameSendMsg.C2SGetPayRewardsNew();
        GameSendMsg.C2SGetLotteryInfo();
        LocalVersionStr = GetLocalCacheVersion();
        if (string.IsNullOrEmpty(LocalVersionStr))
        {
            LocalVersionStr = GamePlayerConfig.ClientVersion;
            WriteNewVersionFile(LocalVersionStr);
        }
        string[] localVersionNum = LocalVersionStr.Split('.');
        string[] mustVersionNum = MustUpdateVersion.Split('.');

        if (localVersionNum.Length == 4 && mustVersionNum.Length == 4 &&
            int.Parse(localVersionNum[3]) < int.Parse(mustVersionNum[3]))
        {
            MessageCase mgs = new MessageCase();
            mgs.ShowSingleBtn(ExlDataMgr.GetText(2000142), null, HotUpdateGD2, null, null, true, false);
        }
    }

    private void HotUpdateGD2(object obj)
    {
        GameDebug.Log("数据热更新！");
        // Marks the run as a hot update so that EnterGame logs in again, creates the Update_GD
        // prefab, sets the data loader flag to 2 and reruns the full CheckVersion.
        Game.CheckVersionMgr.IsHotUpdate = true;
        UnityEngine.GameObject uiobject = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_GD", false, true, true, null) as UnityEngine.GameObject;
        UnityEngine.GameObject update = UnityEngine.GameObject.Instantiate(uiobject);
        Singleton<GameDataLoader_bw>.Instance.flag = 2;
        Loadddd loaddd = update.GetComponent<Loadddd>();
        CheckVersion();
    }

    /// <summary>
    /// 去更新地址
    /// </summary>
    /// <param name="obj"></param>
    public void GoToTheStore(object obj)
    {
        GameDebug.Log("去商店");
        if (upGradeType == 0)
        {
            Singleton<PluginMgr>.Instance.OpenAppDetail(AndroidAppName);
        }
        else if (upGradeType == 1)
        {
            UnityEngine.Application.OpenURL(AndroidAppName);
        }
    }

    public void JudgeIFEnterGame(object obj = null)
    {
        // When Game.CheckCanUpdateVersionMgr reports resources to update, only their MD5 list
        // download starts and the game is not entered here; otherwise the local list of those
        // resources is loaded before entering.
        if (Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes())
        {
            if (Loadddd.Instance != null)
            {
                Loadddd.Instance.startDownLoadCanUpdateResMD5();
            }
        }
        else
        {
            InitNeedCanUpdateResList();
            EnterGame();
        }
    }

    public void InitNeedCanUpdateResList()
    {
        // Merges canupdateresMD5.ab.txt into BundleConfig.CanUpdateResMd5Dic without clearing it.
        // Each line is name$md5; blank lines, lines starting with # and lines without exactly one
        // $ are skipped, and a later line for the same name replaces the earlier value. A missing
        // file leaves the dictionary untouched.
        string compareFilePath = BundleConfig.LOCAL_RESOURCE_PATH + "canupdateresMD5.ab.txt";
        if (!File.Exists(compareFilePath))
        {
            return;
        }
 
        FileStream fs = new FileStream(compareFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        StreamReader sr = new StreamReader(fs);
        if (sr != null)
        {
            //记录每次读取的一行记录 
            string strLine = null;
            if (BundleConfig.CanUpdateResMd5Dic == null)
            {
                BundleConfig.CanUpdateResMd5Dic = new Dictionary<string, string>();
            }

            string[] splitResult = null;
            while ((strLine = sr.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(strLine) || strLine.StartsWith("#"))
                {
                    continue;
                }
                splitResult = strLine.Split('$');

                if (splitResult.Length != 2)
                {
                    continue;
                }

                if (BundleConfig.CanUpdateResMd5Dic.ContainsKey(splitResult[0]))
                {
                    BundleConfig.CanUpdateResMd5Dic[splitResult[0]] = splitResult[1];
                    continue;
                }
                else
                {
                    BundleConfig.CanUpdateResMd5Dic.Add(splitResult[0], splitResult[1]);
                }
            }
            sr.Close();
            fs.Close();
        }
    }

    /// <summary>
    /// 重新进入游戏
    /// </summary>
    public void EnterGame(object obj = null)
    {
        GameDebug.Log("进入游戏");
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("=====CheckVersionMgr  EnterGame");
        }
        // After a hot update the player logs in again; otherwise the loader, if it exists, enters
        // the game.
        if (IsHotUpdate)
        {
            Game.ReLoginAfterUpdate();
        }
        else 
        {
            if (Loadddd.Instance != null)
            {
                Loadddd.Instance.InitEnterGame();
            }
        }
    }

    public void Setprogress(float value, string text = "")
    {
        // Values above 1 are capped and then scaled: with waitSliderValue 0.8, an input of 0.5
        // shows as 0.4 and an input of 2 as 0.8. Values below 0 are not clamped.
        if (value > 1)
            value = 1;
        GameDebug.Log("waitSliderValue = " + waitSliderValue + "   value = " + value + "  waitSliderValue * value" + waitSliderValue * value);
        Game.SetProgress(waitSliderValue * value, text);
    }

    public bool isMustUpdateRes()
    {
        // Resources count as required when versionMD5.ab.txt is missing from the update root
        // folder.
        if (!File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + LOCAL_MD5_FILENAME))
        {
            GameDebug.Log("isMustUpdateRes----File.Exists..................");
            return true;
        }
        return false;
    }

    public bool IsMustUpdateLanguage()
    {
        // Applies only when IfContainLanguage is 1: true when the text data file is missing from
        // the current LanguageDir folder.
        if (GameDataLoaderConfig.IfContainLanguage == 1)
        {
            if (!File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
            {
                return true;
            }
        }

        return false;
    }

    public bool isMustUpdateData()
    {
        // Data counts as required when data.ab is missing from the update root.
        if (!File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + "data.ab"))
        {
            return true;
        }
        return false;
    }

    private bool IfNeedTips(int updatatype)
    {
        // UpdateTip<n> holds the can_version the user last declined for prompt type n, read from
        // the cache first and then from PlayerPrefs.
        if (updatatype == 1)
        {
            string tipStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("UpdateTip" + updatatype);
            if (string.IsNullOrEmpty(tipStr))
            {
                tipStr = UnityEngine.PlayerPrefs.GetString("UpdateTip" + updatatype);
                //缓存中数据持久化
                if (!string.IsNullOrEmpty(tipStr))
                {
                    Singleton<CacheDataManager>.Instance.SaveCacheStringData("UpdateTip" + updatatype, tipStr);
                }
            }

            int tipCount = Singleton<CacheDataManager>.Instance.GetCacheIntData("UpdatePackageCount");
            // -1 from the cache is treated as not cached, so PlayerPrefs is read instead.
            if (tipCount == -1)
            { 
                tipCount = UnityEngine.PlayerPrefs.GetInt("UpdatePackageCount");
                Singleton<CacheDataManager>.Instance.SaveCacheIntData("UpdatePackageCount", tipCount);
            }

            // Type 1 after this can_version was declined: the prompt shows while the counter is
            // below UpdatePackageCounts, counting up each time. With 10, the counter climbs from 1
            // to 10 and then prompts stop. A different or missing stored version resets the
            // counter to 1 and prompts.
            if (!string.IsNullOrEmpty(NeedUpdateVersion) && tipStr == NeedUpdateVersion)
            {
                if (tipCount < UpdatePackageCounts)
                {
                    tipCount++;
                    SetUpdatePackageCount(tipCount);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                tipCount = 1;
                SetUpdatePackageCount(tipCount);
                return true;
            }
        }
        else
        { 
            string tipStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("UpdateTip" + updatatype);
            if (string.IsNullOrEmpty(tipStr))
            {
                tipStr = UnityEngine.PlayerPrefs.GetString("UpdateTip" + updatatype);
                //缓存中数据持久化
                if (!string.IsNullOrEmpty(tipStr))
                {
                    Singleton<CacheDataManager>.Instance.SaveCacheStringData("UpdateTip" + updatatype, tipStr);
                }
            }

            // Types 2 and 3 never prompt again once this can_version has been declined.
            if (tipStr == NeedUpdateVersion)
            {
                return false;
            }
        }
        return true;
    }

    private void SetNeedTips(int updatatype)
    {
        // Records the current can_version as declined for this prompt type in both PlayerPrefs and
        // the cache.
        UnityEngine.PlayerPrefs.SetString("UpdateTip" + updatatype, NeedUpdateVersion);
        Singleton<CacheDataManager>.Instance.SaveCacheStringData("UpdateTip" + updatatype, NeedUpdateVersion);
    }

    private void SetUpdatePackageCount(int updataCount)
    {
        UnityEngine.PlayerPrefs.SetInt("UpdatePackageCount", updataCount);
        Singleton<CacheDataManager>.Instance.SaveCacheIntData("UpdatePackageCount", updataCount);
    }

    public void JudgeIfChangSlider()//判断进度条是否需要变小
    {
        // Returns early when the resource folder (its path without the trailing character) has no
        // files or the server versions are unset. Otherwise waitSliderValue becomes 0.8 as soon as
        // any part of the built-in ClientVersion is larger than the can_version part at the same
        // position. The local LocalVersionStr here hides the field and holds ClientVersion, not
        // the stored version.
        string resPath = BundleConfig.LOCAL_RESOURCE_PATH;
        resPath = resPath.Substring(0, resPath.Length - 1);
        string[] files = Directory.GetFiles(resPath);
        if (files.Length == 0)
        {
            return;
        }
        string LocalVersionStr = GamePlayerConfig.ClientVersion;
        string[] localVersionNum = LocalVersionStr.Split('.');

        if (string.IsNullOrEmpty(MustUpdateVersion) || string.IsNullOrEmpty(NeedUpdateVersion))
        {
            return;
        }
        string[] needVersionNum = NeedUpdateVersion.Split('.');
        string[] mustVersionNum = MustUpdateVersion.Split('.');

        if (localVersionNum.Length != 4 || needVersionNum.Length != 4)
        {
            return;
        }

        for (int i = 0; i < localVersionNum.Length; i++)
        {
            if (int.Parse(localVersionNum[i]) > int.Parse(needVersionNum[i]))
            {
                waitSliderValue = 0.8f;
                return;
            }
        }
    }
}
