/*
 * Holds update settings and notification events on a singleton, and runs a queue of asset-bundle
 * downloads on a persistent MonoBehaviour. The static On* methods invoke the singleton's events
 * only when they have subscribers. Update_Assetbundle takes names through AddToDownloadList and
 * starts up to DownLoadMax coroutines each frame from Update. Each coroutine downloads with WWW,
 * writes the file, decompresses non-index files, updates the can-update records, fires callbacks
 * and sets waiting icon textures before leaving the queue. When the queue is empty, the object
 * destroys itself and clears Instance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;


#region 二级
/// <summary>
/// Shared configuration fields plus six events. Each event has a static On* raiser, so callers
/// never need their own null check on the event.
/// </summary>
public class UpdateGD_asy : Singleton<UpdateGD_asy>
{
    public int ThreadNUMnow = 0;//当前线程数
    public int MaxThreadNUM = 4;//最大多线程
    public int MaxTaskNUM = 0; //任务数量=下载的量
    public int LoadNUM = 0;//加载本地数量
    public int MaxDownLoadNum = 4;
    /// <summary>
    /// Local root under which downloaded files are written; it is read from BundleConfig when the
    /// singleton is constructed.
    /// </summary>
    public string rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
    public string Data_fileName = "data.ab";
    public string Depend_fileName = "bundleDepend.ab";
    public string ServerVersionUrl = BundleConfig.ServerVersionUrl;
    public string textData_fileName = "textdata.ab";
    public string DownLoadURL = "http://10.0.66.55:8080/windows/";
    public delegate void downloadMD5file();
    /// <summary>
    /// 下载的时候在提示界面显示识
    /// </summary>
    public event downloadMD5file downloadMD5fileEvt;

    /// <summary>
    /// Each On* method reads the singleton instance once for the null check and again to invoke;
    /// with no subscribers it does nothing.
    /// </summary>
    public static void OndownloadMD5fileEvt()
    {
        GameDebug.Log("---------------------OndownloadMD5fileEvt.........");
        if (Singleton<UpdateGD_asy>.Instance.downloadMD5fileEvt != null)
            Singleton<UpdateGD_asy>.Instance.downloadMD5fileEvt();
    }

    public delegate void checkMd5();
    /// <summary>
    /// 热更新-》检查[LOCAL_RESOURCE_PATH][StreamAssets]YK/Assetbundles/data.ab
    /// </summary>
    public event checkMd5 checkMd5Evt;
    public static void OncheckMd5Evt()
    {
        if (Singleton<UpdateGD_asy>.Instance.checkMd5Evt != null)
            Singleton<UpdateGD_asy>.Instance.checkMd5Evt();
    }

    public delegate void finshLoad();
    /// <summary>
    /// 热更新（应用）完成，一会bundleList列表中就会有数据
    /// </summary>
    public event finshLoad finshLoadEvt;
    public static void OnfinshLoadEvt()
    {
        if (Singleton<UpdateGD_asy>.Instance.finshLoadEvt != null)
            Singleton<UpdateGD_asy>.Instance.finshLoadEvt();
    }

    /// <summary>
    /// 下载完毕
    /// </summary>
    public delegate void DownloadOver(string filename);

    public event DownloadOver DownloadOverEvt;

    public static void OnDownloadOverEvt(string filename)
    {
        if (Singleton<UpdateGD_asy>.Instance.DownloadOverEvt != null)
            Singleton<UpdateGD_asy>.Instance.DownloadOverEvt(filename);
    }

    /// <summary>
    /// 进度回调
    /// </summary>
    /// <param name="value"></param>
    public delegate void Setprogress(float value);
    public event Setprogress Setprogressevt;

    public static void OnSetprogress(float value)
    {
        if (Singleton<UpdateGD_asy>.Instance.Setprogressevt != null)
            Singleton<UpdateGD_asy>.Instance.Setprogressevt(value);
    }

    /// <summary>
    /// 下载可选更新文件关闭进度条回调
    /// </summary>
    public delegate void UpdateCanUpdateResFininsh();
    public event UpdateCanUpdateResFininsh CanUpdateResFininshEvt;

    public static void OnUpdateCanUpdateResFininsh()
    {
        if (Singleton<UpdateGD_asy>.Instance.CanUpdateResFininshEvt != null)
            Singleton<UpdateGD_asy>.Instance.CanUpdateResFininshEvt();
    }
}
#endregion

#region Update_Assetbundle

/// <summary>
/// Persistent download queue. Instance points at the live object and is set back to null when the
/// queue drains and the object is destroyed.
/// </summary>
public class Update_Assetbundle : MonoBehaviour
{
    /// <summary>
    /// 等待下载到第一个资源的时间
    /// </summary>
    private const float DOWN_MAX_WAIT_BEGIN_TIME = 15;

    /// <summary>
    /// 等待下载完整个资源的时间
    /// </summary>
    private const float DOWN_MAX_WAIT_TIME = 40;

    /// <summary>
    /// Count of running DownLoadOneFile coroutines. It is incremented as each starts and
    /// decremented when it succeeds, times out or fails, which lets StartDownLoad cap concurrency
    /// at DownLoadMax.
    /// </summary>
    private int DownLoadNum = 0;

    public static Update_Assetbundle Instance;
    /// <summary>
    /// 要下载的队列
    /// </summary>
    private List<DownLoadInfo> DownloadList = new List<DownLoadInfo>();

    /// <summary>
    /// 下完图片后，赋给对应控件
    /// </summary>
    private Dictionary<UITexture, string> IconAndPath = new Dictionary<UITexture, string>();

    /// <summary>
    /// 同时下载个数
    /// </summary>
    private int DownLoadMax = 4;

    /// <summary>
    /// 下载错误最大次数
    /// </summary>
    private int MaxCount = 3;

    /// <summary>
    /// Setting Instance here and surviving scene loads lets other code queue downloads through
    /// Update_Assetbundle.Instance until the queue empties.
    /// </summary>
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 加入下载队列
    /// </summary>
    /// <param name="name"></param>
    public void AddToDownloadList(string name, UITexture icon = null, DownLoadEndCallback callback = null)
    {
        GameDebug.Log("加入下载：" + name + ",  IsCanDownLoad ： " + IsCanDownLoad(name));
        // Queue names carry the .ab suffix; the filter, the duplicate check, the URL and the icon
        // map all use the suffixed name.
        name += ".ab";
        if (!IsCanDownLoad(name))
        {
            return;
        }
        GameDebug.Log("加入下载------------：" + name);

        // A name already queued is not added again, and an icon passed with it is not recorded. A
        // new callback is merged into the existing entry unless an equal delegate is already in
        // its invocation list, so each distinct callback fires once per file.
        for (int i = 0; i < DownloadList.Count; i++)
        {
            if (DownloadList[i].Name == name)
            {
                if (callback != null)
                {
                    if (DownloadList[i].callback == null || !ContainDelegate(DownloadList[i].callback.GetInvocationList(), callback))
                    {
                        DownloadList[i].callback += callback;
                    }
                }
                return;
            }
        }
        DownLoadInfo info = new DownLoadInfo();
        info.Name = name;
        info.Url = GetUrl(name);
        info.DownLoading = false;
        info.ErrorCount = 0;
        if (callback != null)
        {
            info.callback += callback;
        }
        DownloadList.Add(info);
        // Each icon maps to one name; an icon already waiting on another file keeps its first
        // mapping.
        if (icon != null && !IconAndPath.ContainsKey(icon))
        {
            IconAndPath.Add(icon, name);
        }
    }

    /// <summary>
    /// 返回是否是可跟新内容
    /// </summary>
    /// <param name="pathName"></param>
    /// <returns></returns>
    public bool IsCanDownLoad(string pathName)
    {
        // With no load manager or an empty can-update dictionary, every name passes. Otherwise
        // only names present as keys in CanUpdateMD5Dic, such as "ui/a.ab", are allowed.
        if (AssetBundleLoadMgr.Instance == null)
            return true;
        else if (AssetBundleLoadMgr.Instance.CanUpdateMD5Dic == null || AssetBundleLoadMgr.Instance.CanUpdateMD5Dic.Count < 1)
            return true;
        else
            return AssetBundleLoadMgr.Instance.CanUpdateMD5Dic.ContainsKey(pathName);
    }

    /// <summary>
    /// Delegate.Equals treats two single-method delegates as equal when target and method match, so
    /// re-adding the same handler is detected.
    /// </summary>
    private bool ContainDelegate(Delegate[] totalDele, Delegate dele)
    {
        if (totalDele == null)
        {
            return false;
        }
        for (int i = 0; i < totalDele.Length; i++)
        {
            if (totalDele[i].Equals(dele))
            {
                return true;
            }
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        // The object removes itself on the first frame its queue is empty, so anything queued
        // later needs a new Update_Assetbundle instance.
        if (DownLoadOver())
        {
            GameDebug.Log("全下载完了:");
            IconAndPath.Clear();
            Update_Assetbundle.Instance = null;
            Destroy(this.gameObject);
        }
        else
        {
            StartDownLoad();
        }
    }

    /// <summary>
    /// 判断是否下载完成
    /// </summary>
    /// <returns></returns>
    private bool DownLoadOver()
    {
        if (DownloadList.Count == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    ///  开始下载
    /// </summary>
    private void StartDownLoad()
    {
        // StartCoroutine runs DownLoadOneFile up to its first yield at once. That sets DownLoading
        // and increments DownLoadNum before the next iteration, so the checks here see the updated
        // count and skip entries already started.
        if (DownLoadNum >= DownLoadMax)
        {
            return;
        }
        for (int i = 0; i < DownloadList.Count; i++)
        {
            if (DownLoadNum >= DownLoadMax)
            {
                break;
            }
            if (!DownloadList[i].DownLoading)
            {
                GameDebug.Log("==========================开始下载 : " + DownloadList[i].Name + "   url : " + DownloadList[i].Url);
                StartCoroutine(DownLoadOneFile(DownloadList[i]));
            }
        }
    }

    /// <summary>
    /// 开始下载单个文件
    /// </summary>
    /// <returns></returns>
    IEnumerator DownLoadOneFile(DownLoadInfo info)
    {
        info.DownLoading = true;
        DownLoadNum++;
        WWW downloadwww = null;
        try
        {
            downloadwww = new WWW(info.Url);
        }
        catch (System.Exception e)
        {
            GameDebug.Log("Update_Assetbundle.DownLoadOneFile create www catch error : " + e.ToString());
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("Update_Assetbundle.DownLoadOneFile create www catch error : " + e.ToString());
            }
        }
        float downLoadTimeout = 0;
        GameDebug.Log("DownLoadOneFile 准备下载: " + info.Url);
        while (!downloadwww.isDone)
        {
            downLoadTimeout += Time.deltaTime;
            // Times out when nothing has arrived after 15 s, or after 40 s in any case. At 16 s
            // with progress 0 it stops, while at 30 s with progress 0.3 it keeps waiting until 40
            // s.
            if (downloadwww.progress == 0 && downLoadTimeout > DOWN_MAX_WAIT_BEGIN_TIME
                || downLoadTimeout > DOWN_MAX_WAIT_TIME)
            {
                GameDebug.Log("--------------DownLoadOneFile time out : " + downLoadTimeout.ToString() + "   down load asset : " + info.Name + "   url : " + info.Url);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("DownLoadOneFile time out : " + downLoadTimeout.ToString() + "   down load asset : " + info.Name + "   url : " + info.Url);
                }
                // A timed-out entry is marked not-downloading so StartDownLoad retries it next
                // frame. On the third failure (MaxCount 3) it is dropped without its callbacks
                // running.
                info.ErrorCount++;
                info.DownLoading = false;
                DownLoadNum--;
                if (info.ErrorCount >= MaxCount)
                {
                    DownloadList.Remove(info);
                }
                downloadwww = null;
                yield break;
            }
            yield return 1;
        }
        //error
        if (downloadwww.error != null)
        {
            // Download errors count toward the same three-attempt limit as timeouts; until then
            // the entry stays queued for a retry.
            info.ErrorCount++;
            info.DownLoading = false;
            DownLoadNum--;
            if (info.ErrorCount >= MaxCount)
            {
                DownloadList.Remove(info);
            }
            GameDebug.Log("DownLoadOneFile error  " + info.Name + "    url : " + info.Url + "     error  : " + downloadwww.error);
            if (GameFps.GetInstance() != null)
            {
                GameFps.GetInstance().logPost("DownLoadOneFile error" + info.Name + "    url : " + info.Url + "     error  : " + downloadwww.error);
            }
            downloadwww = null;
            yield return true;
        }
        else
        {
            //write
            try
            {
                GameDebug.Log("DownLoadOneFile end " + info.Name + "    url : " + info.Url);
                // The old file is deleted and the downloaded bytes are written under the queue
                // name. If this throws, the entry is dropped at once with no retry and no
                // callbacks.
                BundleConfig.DeleteFile(info.Name);
                BundleConfig.WriteFile(downloadwww.bytes, info.Name);
                // Only the raw bytes are kept. A bundle the WWW may have loaded is unloaded with
                // false, which leaves any objects already taken from it alive.
                if (downloadwww.assetBundle != null)
                {
                    downloadwww.assetBundle.Unload(false);
                }
                downloadwww.Dispose();
                downloadwww = null;
            }
            catch (System.Exception e)
            {
                GameDebug.Log("--------------DownLoadOneFile11 error : " + e.ToString() + "   down load asset : " + info.Name + "   url : " + info.Url);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("DownLoadOneFile111 error : " + e.ToString() + "   down load asset : " + info.Name + "   url : " + info.Url);
                }
                DownloadList.Remove(info);
                info = null;
                DownLoadNum--;
                yield break;
            }


            //解压缩资源
            if (info.Name != "data.ab" &&
                info.Name != Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName &&
                info.Name != "bundleDepend.ab" &&
                info.Name != "ResDepend.ab" &&
                info.Name != "CanUpdateRes/resMD5.ab")
            {
                // Every file except data.ab, the language textdata file, bundleDepend.ab,
                // ResDepend.ab and CanUpdateRes/resMD5.ab goes through the LZMA decompression
                // step; those five stay exactly as downloaded.
                AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(BundleConfig.LOCAL_RESOURCE_PATH + info.Name);
            }
            

            //destory
            try
            {
                GameDebug.Log("DownLoadOneFile end 22222");
                // Any bundle the loader holds under this name is released before the callback
                // runs.
                AssetBundleLoadMgr.Instance.DestoryBundleByAssetName(info.Name);
                GameDebug.Log("DownLoadOneFile end 333333");
                // The file's line is taken out of the can-update list. When none remain, all
                // can-update files are deleted; otherwise the removed line is written via
                // WriteFileLine to UpdatedResMD5.ab.txt under this name.
                string tempLine = BundleConfig.DeleteCanUpdateFileLineByName(info.Name);
                GameDebug.Log("DownLoadOneFile end 444444");
                if (!BundleConfig.JudgeCanUpdateHave())
                {
                    GameDebug.Log("DownLoadOneFile end 555555");
                    BundleConfig.DeleteCanUpdateAllFile();
                }
                else if (!string.IsNullOrEmpty(tempLine))
                {
                    GameDebug.Log("DownLoadOneFile end 666666");
                    BundleConfig.WriteFileLine("UpdatedResMD5.ab.txt", info.Name, tempLine);
                }
                GameDebug.Log(" info.Name 777777777" + info.Name);
                if (info.callback != null)
                {
                    GameDebug.Log("==============down asset : " + info.Name + "    callback : " + info.callback.ToString() + "    asset name : " + info.Name);
                    // Callbacks receive the name without its suffix. A name ending in
                    // "_texture2d.ab" loses its last 13 characters ("ui/icon_texture2d.ab" becomes
                    // "ui/icon"); any other name loses ".ab" ("ui/panel.ab" becomes "ui/panel").
                    if (info.Name.Contains("_texture2d"))
                    {
                        info.callback(info.Name.Remove(info.Name.Length - 13));
                    }
                    else
                    {
                        info.callback(info.Name.Remove(info.Name.Length - 3));
                    }
                }
            }
            catch (System.Exception e)
            {
                GameDebug.Log("--------------DownLoadOneFile error : " + e.ToString() + "   down load asset : " + info.Name + "   url : " + info.Url);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("DownLoadOneFile error : " + e.ToString() + "   down load asset : " + info.Name + "   url : " + info.Url);
                }
                DownloadList.Remove(info);
                info = null;
                DownLoadNum--;
                yield break;
            }

            // Every icon waiting on this file gets the texture loaded by the bundle name without
            // extension, provided the file exists on disk. Entries stay in IconAndPath until the
            // whole queue drains.
            foreach (KeyValuePair<UITexture, string> kv in IconAndPath)
            {
                if (kv.Value == info.Name)
                {
                    FileInfo fi = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + info.Name);

                    if (fi.Exists)
                    {
                        Texture texture = AssetBundleLoadMgr.Instance.LoadBundleResource(
                            info.Name.Substring(0, info.Name.LastIndexOf(".")), false, null) as Texture;

                        if (texture != null)
                        {
                            kv.Key.mainTexture = texture;
                        }
                    }
                }
            }


            // Success removes the entry and frees its slot for the next frame's StartDownLoad.
            DownloadList.Remove(info);
            info = null;
            DownLoadNum--;
        }
    }
    /// <summary>
    /// Rewrites the local MD5 list, whose lines have the form name$md5, replacing the md5 of every
    /// line whose name part equals asset. For example, with asset "ui/a.ab" and md5 "222", the line
    /// "ui/a.ab$111" becomes "ui/a.ab$222". Unmatched lines are copied verbatim, and all lines are
    /// rejoined with a CR LF pair.
    /// </summary>
    private void ReplaceMd5ToFile(string asset, string md5)
    {
        // OpenOrCreate creates an absent file empty, in which case the rewrite produces just a
        // single line break.
        FileStream md5Localfs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        StreamReader m_md5Localfs = new StreamReader(md5Localfs);

        StringBuilder sb = new StringBuilder();

        //读取行数
        int j = 0;
        string strLine = null;
        while ((strLine = m_md5Localfs.ReadLine()) != null)
        {
            if (j > 0)
            {
                sb.Append("\r\n");
            }
            string[] name = strLine.Split('$');
            if (name[0] == asset)
            {
                sb.Append(asset + "$" + md5);
            }
            else
            {
                sb.Append(strLine);
            }

            j++;
        }

        // Reader and stream are both closed before the same path is reopened for writing;
        // WriteLine then adds one line break after the last line.
        md5Localfs.Close();
        m_md5Localfs.Close();
        StreamWriter sttr = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME);
        sttr.WriteLine(sb.ToString());
        sttr.Flush();
        sttr.Close();
    }

    /// <summary>
    /// 获取资源URL
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public string GetUrl(string filename)
    {
        // The URL is the download base from CheckVersionMgr followed directly by the queued name,
        // so the name supplies the sub-path and the .ab suffix.
        return Game.CheckVersionMgr.GetDownUrl() + filename;
    }

    /// <summary>
    /// 写入文件
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="filePath">文件大路径</param>
    public void WriteFile(byte[] bytes, string filePath)
    {
        // The folder is taken up to the last '/' of the formatted path and created if missing;
        // FileMode.Create then overwrites any existing file.
        string _path = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + filePath);
        string pathForder = _path.Substring(0, _path.LastIndexOf('/'));
        DirectoryInfo di = new DirectoryInfo(pathForder);
        if (!di.Exists)
        {
            di.Create();
        }
        FileStream m_FileStream = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + filePath, FileMode.Create);

        m_FileStream.Write(bytes, 0, bytes.Length);
        m_FileStream.Flush();
        m_FileStream.Close();
    }
}
/// <summary>
/// One queued download. Name includes the .ab suffix and is the key for duplicate checks, icon
/// lookups and callbacks.
/// </summary>
public class DownLoadInfo
{
    public string Name;
    public string Url;
    public bool DownLoading = false;
    public int ErrorCount = 0;
    /// <summary>
    /// Multicast delegate: AddToDownloadList may combine several distinct callbacks here, and all
    /// are invoked once after a successful download.
    /// </summary>
    public DownLoadEndCallback callback;
}
#endregion
