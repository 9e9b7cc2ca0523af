/*
 * Keeps the local resource cache in step with the packaged build and the update server before play
 * starts, then loads the data and language bundles. On a first run, or when the build needs it,
 * every file named in the packaged MD5 lists is copied from streaming assets into the cache, with
 * at most four copies running at once. Otherwise the server's MD5 lists are downloaded and
 * compared with the local "name$hash" record file, and the files that differ are fetched up to a
 * concurrency cap. The handlers subscribed in OnEnable only record a flag, a value or a name;
 * Update acts on them, so each stage hands over to the next through that state rather than by a
 * direct call. The record file, the static LoadState and the UpdateGD_asy singleton's paths and
 * counters are the state that the stages share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LitJson;
using System.Text;

/// <summary>
/// One instance is expected per run. Awake stores it in the static Instance, and Start keeps its
/// GameObject alive across scene loads until endInitExlData or loadLanguageGDAssetBundle destroys
/// it.
/// </summary>
public class Loadddd : MonoBehaviour
{
	/// <summary>
	/// Server-side map of asset name to hash, built by GetVersionMd5ListServer from the downloaded
	/// resource, data and language lists. ReWriteMd52 takes the hash to record from here, and
	/// DownloadCanUpdateResMd5 uses it as its baseline when it is not empty. checkMD5 does not
	/// clear it, so entries from an earlier check stay unless a later list overwrites them.
	/// </summary>
	public  Dictionary<string, string> serverMd5List = new Dictionary<string, string>();
	/// <summary>
	/// In-memory copy of the local MD5 record file, loaded by InitLocalMd5List in
	/// CheckIfMoveStreamingAsset and in GetLanguageMd5ListServer. MoveStreamAssetToCacheOne updates
	/// it as it copies. The download and language paths write only to the file, so this map can lag
	/// behind the file until the next reload.
	/// </summary>
	private Dictionary<string, string> _dictLocalMD5 = new Dictionary<string, string>();
    public int Update_Type;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
	/// its object is destroyed.
	/// </summary>
	public static Loadddd Instance = null;

	[HideInInspector]
	public GameObject labell;
	private BundleConfig bc;
	/// <summary>
	/// Created on demand by several methods rather than in Awake, so each of them checks for null
	/// first.
	/// </summary>
	private LocalBundleControl_bw localDown = null;
    /// <summary>
    /// Working copy of serverMd5List made in GetVersionMd5ListServer. Each entry is then checked
    /// against _dictLocalMD5 to decide whether the file must be downloaded.
    /// </summary>
    Dictionary<string, string> NeedDownloadDic = new Dictionary<string, string>();
    /// <summary>
    /// Why each queued asset is downloaded, set in GetVersionMd5ListServer. 1 means there is no
    /// local record, and ReWriteMd52 appends a line. 2 means the local hash differs, and 3 means
    /// the hash matches but the file is missing; for both, the existing line is replaced. Assets
    /// that need nothing are not added.
    /// </summary>
    Dictionary<string, int> NewNeedDownloadDic = new Dictionary<string, int>();

    /// <summary>
    /// DownloadList and DownloadUrlList are filled together, so entry i of DownloadUrlList is the
    /// URL for entry i of DownloadList. DownloadFiews walks both lists by the same index.
    /// </summary>
    List<string> DownloadList = new List<string>();
    List<string> DownloadUrlList = new List<string>();
    
    public  List<string> downloadList = new List<string>();
    /// <summary>
    /// Download state per file, used by DownloadFiews and StartDownLoading: 0 is queued, 1 is
    /// started and 2 is written to disk. The batch counts as finished only when no entry is 0 or 1.
    /// </summary>
    Dictionary<string, int> DownloadDic = new Dictionary<string, int>();
    /// <summary>
    /// Names whose download finished, added by DownloadOver and drained each frame by ReWriteMd5.
    /// ReWriteMd5 writes their MD5 records and then empties the list.
    /// </summary>
    List<string> DownloadOverList = new List<string>();
    
    /// <summary>
    /// isinit, AllResUpdate, isCheckMD5 and isDownLoadMd5 are set by the event handlers further
    /// down and read by Update. Update clears each flag before acting on it, so its action runs
    /// once per event.
    /// </summary>
    public bool isinit = false;
    bool AllResUpdate = false;
    bool isCheckMD5 = false;
    bool isDownLoadMd5 = false;
    /// <summary>
    /// Set only by load(string). It makes ini load just the chosen language bundle instead of
    /// taking the full data path.
    /// </summary>
    bool isChangeLanguage = false;

    /// <summary>
    /// While this is true, Update calls DownloadFiews every frame to start queued downloads and to
    /// detect the end of the batch. DownloadFiews clears it when every file is done.
    /// </summary>
    bool DownLoadingFiles = false;
    /// <summary>
    /// Set at the end of GetVersionMd5ListServer. Update then adds the language-dependent resource
    /// bundles to the download queue before any download starts.
    /// </summary>
    bool CheckContainLanguageResAb = false;

    /// <summary>
    /// Update passes CurrectProgress on to CheckVersionMgr only when it differs from LastProgress,
    /// so the bar is updated at most once per frame and not at all when nothing changed.
    /// </summary>
    float LastProgress = 0;
    float CurrectProgress=0;
    /// <summary>
    /// Phase value other classes can read: 0 after Awake or OnDestroy, 1 while packaged assets are
    /// copied into the cache, and 2 once the download queue is running.
    /// </summary>
    public static int LoadState = 0;

    /// <summary>
    /// moveAssetIndex is the next key index to hand out in MoveStreamingAssetToCache.
    /// currentMoveAssetIndex counts copy coroutines that have started and not yet finished;
    /// MoveStreamAssetToCacheOne lowers it when it ends.
    /// </summary>
    int moveAssetIndex;
    /// <summary>
    /// Cap on concurrent copy coroutines. When four are in flight, the dispatch loop yields a frame
    /// instead of starting another.
    /// </summary>
    private const int maxMoveAssetIndex = 4;
    int currentMoveAssetIndex;
    float _sliderVal = 0;
    /// <summary>
    /// Prefix that turns a cache path into a URL WWW can load. Only ReadFile uses it.
    /// </summary>
    private const string PROTOCOL = "file:///";
    /// <summary>
    /// Shared by every download coroutine in this class. Each one sets it to zero when it starts
    /// and whenever its own progress is nonzero, and adds the frame time while its progress is
    /// still zero.
    /// </summary>
    float _downLoadTimeout;
    /// <summary>
    /// Counted again from zero on every DownloadFiews call, as the number of downloads found
    /// running or started in that pass.
    /// </summary>
    int downloadnum;

	// Use this for initialization
	void Awake ()
    {
        // Reset so a new component starts at phase 0 even if an earlier instance left another
        // value in the static.
        LoadState = 0;
        Instance = this;
	}

    void OnDestroy()
    {
        // Both statics are cleared, so later readers see no live instance and phase 0.
        Instance = null;
        LoadState = 0;
    }

	void OnEnable()
    {
        Singleton<UpdateGD_asy>.Instance.checkMd5Evt += checkMD5_SWITCH;
        Singleton<UpdateGD_asy>.Instance.finshLoadEvt += SetAllResUpdate;
        // Added with an explicit delegate but removed in OnDisable as a method group. Delegate
        // equality compares target and method, so the removal still matches.
        Singleton<UpdateGD_asy>.Instance.CanUpdateResFininshEvt += new UpdateGD_asy.UpdateCanUpdateResFininsh(initDate);
        Singleton<UpdateGD_asy>.Instance.downloadMD5fileEvt += downLoadMd5_SWITCH;
        Singleton<Game>.Instance.ExlDataInitStartEvt += startInitExlData;
        Singleton<Game>.Instance.ExlDataInitEndEvt += endInitExlData;
        Singleton<UpdateGD_asy>.Instance.Setprogressevt += Setprogress;
        Singleton<UpdateGD_asy>.Instance.DownloadOverEvt += DownloadOver;
    }

    void OnDisable()
    {
        // Every subscription made in OnEnable is removed here. Without a removal, the singletons
        // would keep calling back into a destroyed component.
        Singleton<UpdateGD_asy>.Instance.checkMd5Evt -= checkMD5_SWITCH;
        Singleton<UpdateGD_asy>.Instance.finshLoadEvt -= SetAllResUpdate;
        Singleton<UpdateGD_asy>.Instance.CanUpdateResFininshEvt-= initDate;
        Singleton<UpdateGD_asy>.Instance.downloadMD5fileEvt -= downLoadMd5_SWITCH;
        Singleton<Game>.Instance.ExlDataInitStartEvt -= startInitExlData;
        Singleton<Game>.Instance.ExlDataInitEndEvt -= endInitExlData;
        
        Singleton<UpdateGD_asy>.Instance.Setprogressevt -= Setprogress;
        Singleton<UpdateGD_asy>.Instance.DownloadOverEvt -= DownloadOver;
    }

    void Start()
    {
      
        // The object has to survive scene changes made during the update flow. It is destroyed
        // explicitly once loading finishes.
        DontDestroyOnLoad(gameObject);	
    }
    void Update()
    {
        // Update services the flags in a fixed order each frame: can-update check, language bundle
        // merge, initialisation, MD5 check, MD5 download, file downloads, progress, then MD5
        // rewriting. A flag raised by an earlier step can therefore be picked up by a later step
        // in the same frame.
        if (AllResUpdate)
        {
            AllResUpdate = false;
            startDownLoadCanUpdateResMD5();
        }

        // Runs after GetVersionMd5ListServer has compared hashes, whether or not it found anything
        // to download.
        if (CheckContainLanguageResAb)
        {
            // The result is null when ResLoaderFlag is not 0 or the configured list is empty, and
            // then the merge below is skipped.
            List<string> NeedDownAssetList = GetNeedDownConLanguageResAb();
          
            if (NeedDownAssetList != null && NeedDownAssetList.Count > 0)
            {
                if (DownloadUrlList == null) DownloadUrlList = new List<string>();
                if (DownloadList == null) DownloadList = new List<string>();
             
                string s = string.Empty;
                int c = 0;
                for (int i = 0; i < NeedDownAssetList.Count; i++)
                {
                    s = NeedDownAssetList[i];
                    // A name that is already queued is skipped entirely. Otherwise its URL and
                    // name are added if absent, and it gets state 0 in DownloadDic so that
                    // DownloadFiews will start it.
                    if (DownloadList.Contains(s)) continue;
                    if (!DownloadUrlList.Contains(Game.CheckVersionMgr.GetDownUrl() + s))
                    {
                        DownloadUrlList.Add(Game.CheckVersionMgr.GetDownUrl() + s);
                    }
                    if (!DownloadList.Contains(s)) DownloadList.Add(s);
                    if (!DownloadDic.ContainsKey(s))
                        DownloadDic.Add(s, 0);
                }
            }
             GameDebug.Log("check all down res and language res ab ：" + DownloadUrlList.Count);
             if (null != GameFps.GetInstance())
             {
                 GameFps.GetInstance().logPost("check all down res and language res ab ：" + DownloadUrlList.Count);
             }
            // Neither source queued anything, so the game is entered at once. Update returns here
            // and skips its remaining steps for this frame.
            if (DownloadUrlList == null || DownloadUrlList.Count < 1)
            {
                InitEnterGame();
                return;
            }
            // From here on, Update drives DownloadFiews each frame. Clearing the flag stops this
            // merge from running again.
            DownLoadingFiles = true;
            LoadState = 2;
            CheckContainLanguageResAb = false;
        }


      
      
        // ini chooses how to enter the game once the can-update resource check has reported
        // completion.
        if (isinit == true)
        {
            isinit = false;
            ini();
        }
        // Set once the server MD5 files are on disk. checkMD5 resets the queues and starts the
        // comparison.
        if (isCheckMD5 == true)
        {
            isCheckMD5 = false;
            checkMD5();
        }
        // Set by downLoadMd5_SWITCH. load() asks for this step through
        // UpdateGD_asy.OndownloadMD5fileEvt.
        if (isDownLoadMd5 == true)
        {
            isDownLoadMd5 = false;
            downloadMD5();
        }

        if (DownLoadingFiles == true)
        {
            DownloadFiews();
        }
       
		
      
        
        if (LastProgress != CurrectProgress)
        {
            LastProgress = CurrectProgress;
			Game.CheckVersionMgr.Setprogress(LastProgress, string.Empty);
        }

        // Writes the MD5 lines for files whose downloads finished since the last frame.
        if (DownloadOverList.Count != 0)
        {
            ReWriteMd5();
        }
    }

    /// <summary>
    /// Builds the list of language-dependent resource bundles that still need fetching. Each
    /// configured entry is turned into a lower-case ".ab" name. An entry is dropped only when its
    /// file exists in the cache and its local hash equals the hash in
    /// AssetBundleLoadMgr.CanUpdateMD5Dic. Missing files are kept, and so are names absent from
    /// either map.
    /// </summary>
    List<string> GetNeedDownConLanguageResAb()
    {
        if (GameDataLoaderConfig.ResLoaderFlag != 0) return null;
        List<string> ContainLanguageresAbList = Singleton<LoadTextAsset>.Instance.ReadTextAsset("ClientConfig/ContainLanguageResAb", true);
        if (ContainLanguageresAbList == null || ContainLanguageresAbList.Count < 1) return null;
        string resAb = string.Empty;
        Dictionary<string, string> UpdateResMd5Dic = AssetBundleLoadMgr.Instance.CanUpdateMD5Dic;
        // The loop runs from the end, so removing the current entry does not shift the entries
        // still to be visited.
        for (int i = ContainLanguageresAbList.Count - 1; i >= 0; i--)
        {
            resAb = ContainLanguageresAbList[i].ToLower();
            // For example, "UI/Login.Prefab" becomes "ui/login.ab". An entry without a '.' makes
            // LastIndexOf return -1, and Substring then throws.
            resAb = resAb.Substring(0, resAb.LastIndexOf(".")) + ".ab";
            ContainLanguageresAbList[i] = resAb;
            GameDebug.Log("-**************-resAb : " + resAb);
            if (!File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + "/" + resAb))
            {
                GameDebug.Log("---------not exists--resAb : " + resAb);
                continue;
            }
            // Remove drops the first entry equal to resAb. When the list has no duplicates, that
            // is the entry just rewritten at index i.
            if (UpdateResMd5Dic != null && UpdateResMd5Dic.ContainsKey(resAb) && _dictLocalMD5 != null && _dictLocalMD5.ContainsKey(resAb) && _dictLocalMD5[resAb] == UpdateResMd5Dic[resAb])
            {
                ContainLanguageresAbList.Remove(resAb);
            }
        }
        return ContainLanguageresAbList;
    }

    /// <summary>
    /// Decides at startup whether the packaged assets must first be copied into the cache. It loads
    /// the local MD5 records, then starts the copy when the cache directory is missing, has no
    /// files, or CheckVersionMgr.NeedMoveData returns true. Otherwise it goes straight to
    /// CheckVersionMgr.CheckVersion. The copy coroutine also ends in CheckVersion, so both paths
    /// meet there.
    /// </summary>
    public void CheckIfMoveStreamingAsset()
    {
        GameDebug.Log("下载路径：" + BundleConfig.LOCAL_RESOURCE_PATH);
        if (null != GameFps.GetInstance())
        {
            // The guide message is sent only when a GameFps instance exists.
            GameSendMsg.C2SAddNewGuide(-1, ExlField_GuideDetail.GetNewGuideID(2));
           
            GameFps fps = GameFps.GetInstance();
            if (null != fps)
            {
                fps.logPost("loadddd.CheckIfMoveStreamingAsset1");
            }
        }

        if (localDown == null)
        {
            localDown = new LocalBundleControl_bw();
        }

        // The records are loaded before the copy decision so that MoveStreamingAssetToCache can
        // skip files whose recorded hash already matches the packaged one.
        _dictLocalMD5 = InitLocalMd5List();

        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            GameDebug.Log("------------------------本地文件夹不存在");
            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("CheckIfMoveStreamingAsset local path not exists..");
            }

            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
            ReadyStartMoveData();
        }
        else
        {
            string rootpath = BundleConfig.LOCAL_RESOURCE_PATH;
            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("CheckIfMoveStreamingAsset local path is ： " + rootpath);
            }

            // LOCAL_RESOURCE_PATH is treated as ending in a separator; dropping its last character
            // gives a directory path for Directory.GetFiles. Only files directly in that folder
            // are counted, not files in subfolders.
            rootpath = rootpath.Substring(0, rootpath.Length - 1);
            string[] rootfiles = Directory.GetFiles(rootpath);
            if (rootfiles.Length == 0)
            {
                GameDebug.Log("------------------------本地文件夹为空");
                ReadyStartMoveData();
                return;
            }

            // The cache already has files, so the copy runs again only when NeedMoveData asks for
            // it; otherwise the cache is used as it is.
            if (Game.CheckVersionMgr.NeedMoveData())
            {
                GameDebug.Log("------------------------程序版本比本地版本大");
                ReadyStartMoveData();
            }
            else
            {
                if (null != GameFps.GetInstance())
                {
                    GameFps.GetInstance().logPost("----Game.CheckVersionMgr.CheckVersion()---");
                }
                Game.CheckVersionMgr.CheckVersion();
            }
        }
    }

    /// <summary>
    /// Size of the last loaded local MD5 map. It is 0 until a method here has loaded the record
    /// file, and also when the file has no valid lines.
    /// </summary>
    public int GetdictLocalMD5Count()
    {
        return _dictLocalMD5.Count;
    }

    void ReadyStartMoveData()
    {
        GameDebug.Log("------------------------ReadyStartMoveData");
        // On client channel 5 the copy waits for the player to confirm in a dialog, and the other
        // button logs out and quits. On every other channel the copy starts at once.
        if (GamePlayerConfig.ClientChannel == 5)
        {
            MessageCase mMessageCase = new MessageCase();
            mMessageCase.Show(ExlDataMgr.GetText(2001115),
                    LoginMain.Instance.gameObject,
                   StartMoveData, ExitGame, null, null);
        }
        else
        {
            StartMoveData(null);
        }
    }

    void StartMoveData(object obj)
    {
        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("----StartMoveData---");
        }

        // Sets phase 1 and resets the bar before the copy coroutine starts. The client version
        // passed in is written as the cache version when the copy ends.
        Game.CheckVersionMgr.JudgeIfChangSlider();
        GameDebug.Log("要移动");
        GameDebug.Log("本地缓存地址 ：： " + BundleConfig.LOCAL_RESOURCE_PATH);
        LoadState = 1;
        Game.CheckVersionMgr.Setprogress(0, GameTexts.InitialResource1);
        StartCoroutine(MoveStreamingAssetToCache(GamePlayerConfig.ClientVersion));
    }

    void ExitGame(object obj)
    {
        GameSendMsg.LoginOut();
        Application.Quit();
    }

    /// <summary>
    /// 复制初始化数据到本地
    /// </summary>
    /// <returns></returns>
    IEnumerator MoveStreamingAssetToCache(string version)
    {

        // Union of the packaged data and resource MD5 lists. Every key in it is a file to copy,
        // unless the local record already has the same hash.
        Dictionary<string, string> tmpMD5List = new Dictionary<string, string>();

        // The data list is read only when DataLoaderFlag is 0, and the resource lists only when
        // ResLoaderFlag is 0. Any other flag value leaves those files out of the copy.
        if (0 == GameDataLoaderConfig.DataLoaderFlag)
        {
            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.MoveStreamingAssetToCache begin");
                }
            }

            ////////////////////////////////////////////////////////////////////////////////////////////
            //1.读取文件MD5
            GameDebug.Log("----开始从客户端复制dataMD5.ab文件到本地磁盘----");
            GameDebug.Log(BundleConfig.STEAMASSET_PATH + "dataMD5.ab");
            string md5Path = BundleConfig.STEAMASSET_PATH + "dataMD5.ab";
            // WWW reads from the streaming-assets folder as well as from the network. Yielding it
            // suspends the coroutine until the read completes.
            WWW md5WWW = new WWW(md5Path);
            yield return md5WWW;
            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.MoveStreamingAssetToCache move dataMd5 end");
                }
            }
            GameDebug.Log("----复制dataMD5.ab文件到本地磁盘完成----");

            if (!string.IsNullOrEmpty(md5WWW.error))
            {
                GameDebug.Log("Client md5 file can't read:" + md5WWW.error);
                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("loadddd.MoveStreamingAssetToCache move dataMd5 error : " + md5WWW.error);
                    }
                }

                md5WWW = null;
                // Yielding a plain value only waits one frame. The coroutine then goes on with the
                // next block, so an unreadable packaged list just adds no entries.
                yield return true;
            }
            else
            {
                // Each line must have the form "name$hash". Dictionary.Add throws when a name
                // appears twice, for example in both dataMD5.ab and resMD5.ab, and the exception
                // ends this coroutine.
                GetMoveVersionMd5List(md5WWW.assetBundle, tmpMD5List);

                // The packaged list itself is also saved into the cache. DeleteFile removes any
                // older copy first, though WriteFile's FileMode.Create would truncate it anyway.
                DeleteFile("dataMD5.ab");
                WriteFile(md5WWW.bytes, "dataMD5.ab");

                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;

                _sliderVal = 0;

                Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource1);
                moveAssetIndex = 0;
                currentMoveAssetIndex = 0;

                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("loadddd.MoveStreamingAssetToCache Init data md5 end ");
                    }
                }
            }
        }

        // Resource branch: resMD5.ab is read into the copy list, and CanUpdateRes/resMD5.ab is
        // copied as well.
        if (0 == GameDataLoaderConfig.ResLoaderFlag)
        {
            //ALL RES
            GameDebug.Log("----begin copy resMD5.ab from streaming asset to Cache----");
            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.MoveStreamingAssetToCache move res md5 begin ");
                }
            }
            string md5Path = BundleConfig.STEAMASSET_PATH + "resMD5.ab";
            WWW md5WWW = new WWW(md5Path);
            yield return md5WWW;
            GameDebug.Log("----begin copy resMD5.ab from streaming asset to Cache end");

            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.MoveStreamingAssetToCache move res md5 end ");
                }
            }

            if (!string.IsNullOrEmpty(md5WWW.error))
            {
                GameDebug.Log("Res md5 file can't read:" + md5WWW.error);

                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("loadddd.MoveStreamingAssetToCache move res md5 error : " + md5WWW.error);
                    }
                }

                md5WWW = null;
                yield return true;
            }
            else
            {
                GetMoveVersionMd5List(md5WWW.assetBundle, tmpMD5List);

                DeleteFile("resMD5.ab");
                WriteFile(md5WWW.bytes, "resMD5.ab");

                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;

                _sliderVal = 0;

                Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource1);
                moveAssetIndex = 0;
                currentMoveAssetIndex = 0;

                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("loadddd.MoveStreamingAssetToCache init res md5 end ");
                    }
                }

            }
            GameDebug.Log("----开始从客户端复制canupdate/resMD5.ab文件到本地磁盘----");

            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.MoveStreamingAssetToCache move canupdate/res md5 begin ");
                }
            }

            // This second resource list is saved into the cache without being parsed, so the files
            // it names are not copied by this coroutine.
            string md5Path1 = BundleConfig.STEAMASSET_PATH + "CanUpdateRes/resMD5.ab";
            WWW md5WWW1 = new WWW(md5Path1);
            yield return md5WWW1;
            GameDebug.Log("----复制canupdate/resMD5.ab文件到本地磁盘完成----");

            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.MoveStreamingAssetToCache move canupdate/res md5 end ");
                }
            }

            if (!string.IsNullOrEmpty(md5WWW1.error))
            {
                GameDebug.Log("canupdate/Res md5 file can't read:" + md5WWW1.error);

                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("loadddd.MoveStreamingAssetToCache move canupdate/res md5 error : " + md5WWW1.error);
                    }
                }

                md5WWW1 = null;
                yield return true;
            }
            else
            {
                DeleteFile("CanUpdateRes/resMD5.ab");
                WriteFile(md5WWW1.bytes, "CanUpdateRes/resMD5.ab");

                if (md5WWW1 != null && md5WWW1.assetBundle != null)
                {
                    md5WWW1.assetBundle.Unload(false);
                }
                md5WWW1.Dispose();
                md5WWW1 = null;

                _sliderVal = 0;

                Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource1);

                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("loadddd.MoveStreamingAssetToCache init Canupdate/res md5 end ");
                    }
                }
            }
        }

        GameDebug.Log("loadddd.MoveStreamingAssetToCache move all data and res asset begin : " + tmpMD5List.Count);

        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache move all data and res asset begin : " + tmpMD5List.Count);
        }

        string key = string.Empty;
        string value = string.Empty;
        moveAssetIndex = 0;
        currentMoveAssetIndex = 0;
        bool isMove = false;

        List<string> keyList = new List<string>(tmpMD5List.Keys);
        // Each pass of the dispatch loop either yields a frame because four copies are running, or
        // hands out the next key. The loop ends once every key has been handed out, not when the
        // copies finish, so some copies may still be running during the steps below.
        while (moveAssetIndex < tmpMD5List.Count)
        {
            if (currentMoveAssetIndex >= maxMoveAssetIndex)
            {
                yield return 0;
            }
            else
            {
                try
                {
                    isMove = true;
                    if (keyList.Count > moveAssetIndex)
                    {
                        key = keyList[moveAssetIndex];
                        if (tmpMD5List.ContainsKey(key))
                        {
                            value = tmpMD5List[key];
                        }
                        moveAssetIndex++;
                        // A key whose recorded local hash equals the packaged hash is counted but
                        // not copied, so files already in the cache with that hash are left alone.
                        if (_dictLocalMD5.ContainsKey(key))
                        {
                            string localvalue = _dictLocalMD5[key];
                            if (localvalue.Equals(value))
                            {
                                isMove = false;
                            }
                        }

                        if (isMove)
                        {
                            StartCoroutine(MoveStreamAssetToCacheOne(key, value, tmpMD5List.Count));
                            currentMoveAssetIndex++;
                        }
                        // Progress counts keys handed out, including skipped ones. With 200 keys
                        // and moveAssetIndex at 50, the bar shows 0.25, even if those copies have
                        // not finished.
                        _sliderVal = (float)moveAssetIndex / tmpMD5List.Count;

                        Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource2);
                    }
                }
                catch (System.Exception err)
                {
                    // The key index is advanced before the calls that can throw. A failing key is
                    // therefore logged and passed over, not retried on every pass.
                    GameDebug.Log("loadddd.MoveStreamingAssetToCache move all data and res error : " + err.Message);

                    if (null != GameFps.GetInstance())
                    {
                        GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache move all data and res error : " + err.Message);
                    }
                }
            }
        }
        GameDebug.Log("loadddd.MoveStreamingAssetToCache move all data and res asset end.. : " + tmpMD5List.Count + "    moveAssetIndex : " + moveAssetIndex);

        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache move all data and res asset end.. : " + tmpMD5List.Count + "    moveAssetIndex : " + moveAssetIndex);
        }


        ////////////////////////////////////////////////////////
        //5.复制bundle依赖文件
        string bundlePath = BundleConfig.STEAMASSET_PATH + "bundleDepend.ab";
        // The bundle dependency file is copied as it is. It is not in the MD5 lists and gets no
        // MD5 record.
        WWW bundleWWW = new WWW(bundlePath);
        yield return bundleWWW;

        if (!string.IsNullOrEmpty(bundleWWW.error))
        {
            GameDebug.Log("loadddd.MoveStreamingAssetToCache bundleWWW file can't read:" + bundleWWW.error);

            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache bundleWWW file can't read:" + bundleWWW.error);
            }

            bundleWWW = null;
            yield return true;
        }
        else
        {
            try
            {
                DeleteFile("bundleDepend.ab");
                WriteFile(bundleWWW.bytes, "bundleDepend.ab");
                if (bundleWWW != null && bundleWWW.assetBundle != null)
                {
                    bundleWWW.assetBundle.Unload(false);
                }
                bundleWWW.Dispose();
                bundleWWW = null;
                GameDebug.Log("loadddd.MoveStreamingAssetToCache bundleWWW file end....." + BundleConfig.STEAMASSET_PATH + "bundleDepend.ab");

                if (null != GameFps.GetInstance())
                {
                    GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache bundleWWW file end....." + BundleConfig.STEAMASSET_PATH + "bundleDepend.ab");
                }
            }
            catch (System.Exception err)
            {
                if (2 == GamePlayerConfig.ClientEnvironment)
                {
                    GameDebug.Log("loadddd.MoveStreamingAssetToCache bundleWWW file end exception ....." + err + "   " + BundleConfig.STEAMASSET_PATH + "bundleDepend.ab");
                }
                else
                {
                    Debug.LogError("loadddd.MoveStreamingAssetToCache bundleWWW file end exception ....." + err + "   " + BundleConfig.STEAMASSET_PATH + "bundleDepend.ab");
                }

                if (null != GameFps.GetInstance())
                {
                    GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache bundleWWW file end  exception ....." + err + "   " + BundleConfig.STEAMASSET_PATH + "bundleDepend.ab");
                }
            }
        }

        GameDebug.Log("loadddd.MoveStreamingAssetToCache move all languages begin .." + Game.CheckVersionMgr.AllLanguages.Count);
        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache move all languages begin .." + Game.CheckVersionMgr.AllLanguages.Count);
        }
        // Starts the text data and text MD5 copies for each known language, yielding one frame
        // between languages. The copies run on as separate coroutines, and nothing here waits for
        // them.
        for (int i = 0; i < Game.CheckVersionMgr.AllLanguages.Count; i++)
        {
            MoveLanguageAndMD5(Game.CheckVersionMgr.AllLanguages[i].dir);
            yield return 0;
        }

        GameDebug.Log("loadddd.MoveStreamingAssetToCache move all languages end .." + Game.CheckVersionMgr.AllLanguages.Count);
        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache move all languages  end.." + Game.CheckVersionMgr.AllLanguages.Count);
        }


        // Writes the build version as the cache version and moves on to CheckVersion. This runs
        // even when some earlier read failed, because those failures were only logged.
        try
        {
            //6.写新的version版本
            Game.CheckVersionMgr.WriteNewVersionFile(version);
            Game.CheckVersionMgr.Setprogress(1, string.Empty);
            Game.CheckVersionMgr.CheckVersion();
        }
        catch (System.Exception err)
        {
            GameDebug.Log("loadddd.MoveStreamingAssetToCache all file end exception ....." + err);
            if (2 == GamePlayerConfig.ClientEnvironment)
            {
                GameDebug.Log("loadddd.MoveStreamingAssetToCache all file end exception ....." + err);
            }
            else
            {
                Debug.LogError("loadddd.MoveStreamingAssetToCache all file end exception ....." + err);
            }

            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("loadddd.MoveStreamingAssetToCache all file end  exception ....." + err);
            }
        }
    }

    /// <summary>
    /// Copies one packaged file into the cache and records its hash. Unless the file is one of the
    /// listed exceptions, it is also decompressed with DecompressFileLZMA_DelInFile. The first try
    /// block only logs; the copy happens after the read completes.
    /// </summary>
    IEnumerator MoveStreamAssetToCacheOne(string k, string v, int count)
    {
        string name = string.Empty;
        bool n = true;

        try
        {
            name = k;
            GameDebug.Log("Loaddd. MoveStreamAssetToCacheOne : " + BundleConfig.STEAMASSET_PATH + name + "        moveAssetIndex : "
                + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
        }
        catch (System.Exception err)
        {
            if (2 == GamePlayerConfig.ClientEnvironment)
            {
                GameDebug.Log("Loaddd. MoveStreamAssetToCacheOne exception : " + err + "        moveAssetIndex : " + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex + "    " + BundleConfig.STEAMASSET_PATH + name +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
            }
            else
            {
                Debug.LogError("Loaddd. MoveStreamAssetToCacheOne exception : " + err + "        moveAssetIndex : " + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex + "    " + BundleConfig.STEAMASSET_PATH + name +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
            }
            
            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("Loaddd. MoveStreamAssetToCacheOne exception : " + err + "        moveAssetIndex : " + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex + "    " + BundleConfig.STEAMASSET_PATH + name +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
            }
        }

        // name is the relative key from the MD5 list. The same string is both the source path
        // under STEAMASSET_PATH and the destination under the cache root.
        WWW www = new WWW(BundleConfig.STEAMASSET_PATH + name);
        yield return www;

        try
        {
            // A read error goes through ErrorInit, which enters the game at once. The slot counter
            // is still released further down.
            if (!string.IsNullOrEmpty(www.error))
            {
                ErrorInit("Loadddd.MoveStreamAssetToCacheOne can't read " + www.url + "    : Error : " + www.error + "        moveAssetIndex : "
                    + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex);
            }
            else
            {
                DeleteFile(name);
                WriteFile(www.bytes, name);
                // data.ab, the text data file, bundleDepend.ab and the resource dependency file
                // are written unchanged. Every other file is decompressed in place at its cache
                // path.
                if (name != "data.ab" && name != Singleton<UpdateGD_asy>.Instance.textData_fileName
             && name != "bundleDepend.ab" &&
             name != BundleConfig.ResDependName)
                {
                    AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(BundleConfig.LOCAL_RESOURCE_PATH + name);
                }

                if (n)
                {
                    // The record goes into both the MD5 file and _dictLocalMD5. The next startup's
                    // comparison and any later check in this session both see the copied hash.
                    AppendMD5ToFile(k, v);
                    _dictLocalMD5[k] = v;
                }
                else
                {
                    ReplaceMd5ToFile(k, v);
                    _dictLocalMD5[k] = v;
                }
                
                // Audio keys (.mp3 and .ogg) are not asked for an asset bundle. For every other
                // key, the bundle from the read is unloaded with Unload(false).
                if (!k.ToString().Contains(".mp3") && !k.ToString().Contains(".ogg") && www != null && www.assetBundle != null)
                {
                    www.assetBundle.Unload(false);
                }
                www.Dispose();
            }

            www = null;
            GameDebug.Log("Loaddd. MoveStreamAssetToCacheOne end : " + BundleConfig.STEAMASSET_PATH + name + "        moveAssetIndex : "
                + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));

            if (2 == GamePlayerConfig.ClientEnvironment)
            {
                GameDebug.Log("Loaddd. MoveStreamAssetToCacheOne end : " + BundleConfig.STEAMASSET_PATH + name + "        moveAssetIndex : "
                + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
            }
            else
            {
                GameDebug.Log("Loaddd. MoveStreamAssetToCacheOne end : " + BundleConfig.STEAMASSET_PATH + name + "        moveAssetIndex : "
                + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex +
                "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
            }
            
            // The slot is released here, or in the catch below if anything above throws inside
            // this try.
            currentMoveAssetIndex--;
        }
        catch (System.Exception err)
        {
            currentMoveAssetIndex--;
            GameDebug.Log("Loaddd. MoveStreamAssetToCacheOne end exception : " + err + "        moveAssetIndex : " + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex + "    " +
               BundleConfig.STEAMASSET_PATH + name +
               "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
               Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));

            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("Loaddd. MoveStreamAssetToCacheOne  end exception : " + err + "        moveAssetIndex : " + moveAssetIndex + "    currentMoveAssetIndex : " + currentMoveAssetIndex +
                "    " + BundleConfig.STEAMASSET_PATH + name +
               "    " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
               Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
            }
        }
    }

    /// <summary>
    /// Starts two independent coroutines per language. One copies the text data file; the other
    /// copies textdataMD5.ab and records the text data hash from it. Neither waits for the other.
    /// </summary>
    void MoveLanguageAndMD5(string language)
    {
        StartCoroutine(MoveLanguage(language, language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName, false));
        StartCoroutine(MoveLanguage(language, language + "/textdataMD5.ab", true));
    }

    /// <summary>
    /// Copies one language file from streaming assets into the cache. When isMD5 is true, it also
    /// reads the copied list and stores the text data file's hash in the record file under the key
    /// "language/text data name".
    /// </summary>
    IEnumerator MoveLanguage(string language, string path, bool isMD5)
    {
        GameDebug.Log("loadddd.MoveLanguage move all languages begin .." + language + "   path : " + path + "   isMD5 : " + isMD5);
        WWW www = new WWW(BundleConfig.STEAMASSET_PATH + path);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            GameDebug.Log("loadddd.MoveLanguage move all languages begin .." + language + "   path : " + path + "   isMD5 : " + isMD5 + "    error : " + www.error);

            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("loadddd.MoveLanguage move all languages begin .." + language + "   path : " + path + "   isMD5 : " + isMD5 + "    error : " + www.error);
            }

            www = null;
            // A failed read is logged, and the coroutine ends after one frame without recording
            // anything for that language.
            yield return true;
        }
        else
        {
            try
            {
                DeleteFile(path);
                WriteFile(www.bytes, path);
                if (www != null && www.assetBundle != null)
                {
                    // The list is a bundle whose main asset is a text of "name$hash" lines. Only
                    // the line for the text data file is used, and if several lines match, the
                    // last one wins.
                    if (isMD5)
                    {
                        string textDataMd5Value = string.Empty;
                        AssetBundle ab = www.assetBundle;
                        TextAsset ta = ab.mainAsset as TextAsset;
                        MemoryStream stream = new MemoryStream(ta.bytes);
                        StreamReader sr = new StreamReader(stream);
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            char[] reg = new char[] { '$' };
                            string[] assetMd5 = line.Split(reg);
                            if (assetMd5[0] != null)
                            {
                                if (assetMd5[0] == Singleton<UpdateGD_asy>.Instance.textData_fileName)
                                {
                                    textDataMd5Value = assetMd5[1];
                                }
                            }
                        }
                        string stagef = language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName;
                        // _dictLocalMD5 decides between replacing a line and appending one. The
                        // map itself is not updated here, so it does not reflect this write.
                        if (_dictLocalMD5.ContainsKey(stagef))
                        {
                            ReplaceMd5ToFile(stagef, textDataMd5Value);
                        }
                        else
                        {
                            AppendMD5ToFile(stagef, textDataMd5Value);
                        }
                    }

                    www.assetBundle.Unload(false);
                }
                www.Dispose();

                www = null;

                GameDebug.Log("loadddd.MoveLanguage move all languages end .." + language + "   path : " + path + "   isMD5 : " + isMD5);
            }
            catch (System.Exception err)
            {
                GameDebug.Log("loadddd.MoveLanguage move languages exception .." + language + "   path : " + path + "   isMD5 : " + isMD5 + "   exception : " + err);
                if (null != GameFps.GetInstance())
                {
                    GameFps.GetInstance().logPost("loadddd.MoveLanguage move languages exception  .." + language + "   path : " + path + "   isMD5 : " + isMD5 + "   exception : " + err);
                }
            }
        }
    }

    /// <summary>
    ///获得资源的名字
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetAssetLoadName(string name)
    {
        // Keeps only the last path segment. Except for .mp3 and .ogg names, everything from its
        // first '.' on is swapped for ".ab". So "ui/login.prefab" gives "login.ab", "a/b.c.d"
        // gives "b.ab", and "sfx/hit.mp3" stays "hit.mp3". The audio test ignores case.
        string[] s = name.Split('/');
        name = s[s.Length - 1];
        if (name.ToLower().Contains(".mp3") || name.ToLower().Contains(".ogg"))    //MP3这些不用LZMP压缩
        {
            return name;
        }
        string[] nameParts = name.Split('.');
        name = nameParts[0] + ".ab";
        return name;
    }

    /// <summary>
    /// 获得资源的文件夹
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetFolder(string name)
    {
        // Returns the path up to and including the last '/'. For example, "ui/win/a.ab" gives
        // "ui/win/", and a name without '/' gives string.Empty.
        string[] s = name.Split('/');
        if (s.Length <= 1)
        {
            return string.Empty;
        }
        string folder = string.Empty;
        for (int i = 0; i < s.Length - 1; i++)
        {
            folder = folder + s[i] + "/";
        }
        return folder;
    }

    /// <summary>
    /// Reads the local MD5 record file into a map. Lines without a '$' are skipped. When a name
    /// repeats, the later line wins, which is what lets AppendMD5ToFile supersede an older line
    /// just by adding a new one. The file is created empty if it does not exist, so a first run
    /// gets an empty map.
    /// </summary>
    public static Dictionary<string, string> InitLocalMd5List()
    {
        // The share flags let other streams keep the file open at the same time. OpenOrCreate
        // still needs the cache directory to exist; FileStream throws if it does not.
        FileStream fileStream = new FileStream(
            BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME,
            FileMode.OpenOrCreate, FileAccess.ReadWrite,
            FileShare.ReadWrite | FileShare.Delete);

        Dictionary<string, string> results = new Dictionary<string, string>();
        StreamReader streamReader = new StreamReader(fileStream);
        if (streamReader != null)
        {
            string lineStr = null;
            while ((lineStr = streamReader.ReadLine()) != null)
            {                
                string[] assetMd5 = lineStr.Split('$');
                if (assetMd5.Length >= 2)
                {
                    if (!results.ContainsKey(assetMd5[0]))
                    {
                        results.Add(assetMd5[0], assetMd5[1]);
                    }
                    else
                    {
                        results[assetMd5[0]]=(assetMd5[1]);
                    }                   
                }
            }
        }
        streamReader.Close();
        fileStream.Close();
        return results;
    }
 
    /// <summary>
    /// Writes the MD5 record for each file finished since the last call, using the reason stored
    /// for it in NewNeedDownloadDic. Names with no entry there get no record. The list is emptied
    /// at the end in every case.
    /// </summary>
    void ReWriteMd5()
    {
        for (int i = 0; i < DownloadOverList.Count;i++)
        {
            foreach (KeyValuePair<string, int> kv in NewNeedDownloadDic)
            {
                if (kv.Key == DownloadOverList[i])
                {
                    ReWriteMd52(kv.Key, kv.Value);
                }
            }
        }
        DownloadOverList.Clear();
    }

    /// <summary>
    /// Finds the hash by scanning serverMd5List. State 1 appends a new line; states 2 and 3 rewrite
    /// the existing line. A key missing from serverMd5List writes nothing.
    /// </summary>
    void ReWriteMd52(string key,int state)
    {
        foreach (KeyValuePair<string, string> kv in serverMd5List)
        {
            if (kv.Key==key)
            {
                if (state == 1)
                {
                    AppendMD5ToFile(kv.Key, kv.Value);
                }
                else if (state == 2 || state == 3)
                {
                    ReplaceMd5ToFile(kv.Key, kv.Value);
                }
            }
        }
    }

    /// <summary>
    /// 将该资源添加入本地Md5表
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="md5"></param>
    void AppendMD5ToFile(string asset, string md5)
    {
        // The file is opened in append mode, so the line is added at the end even when the name
        // already has a line. InitLocalMd5List then takes the last one.
        StreamWriter swFromFileCreate = new StreamWriter(
             BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, true);

        if (swFromFileCreate != null)
        {
            swFromFileCreate.WriteLine(asset + "$" + md5);
            swFromFileCreate.Flush();
            swFromFileCreate.Close();
        }
    }

    /// <summary>
    /// 将该资源已经更新的Md5值替换本地的Md5值
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="md5"></param>
    void ReplaceMd5ToFile(string asset, string md5)
    {
        // Rewrites the whole record file, changing every line whose name equals asset to
        // "asset$md5". A name with no line is not added, which is why new names go through
        // AppendMD5ToFile. For example, lines "a$1" and "b$2" with ("b", "9") become "a$1" and
        // "b$9".
        FileStream fileStream = new FileStream(
            BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME,
            FileMode.OpenOrCreate, FileAccess.ReadWrite,
            FileShare.ReadWrite | FileShare.Delete);

        StreamReader streamReader = new StreamReader(fileStream);

        //StringBuilder是为了减少内存的使用
        StringBuilder sb = new StringBuilder();
        int index = 0;
        string lineStr = null;
        while ((lineStr = streamReader.ReadLine()) != null)
        {
            // Lines are joined again with "\r\n", whatever separator the file used before.
            if (index > 0)
            {
                sb.Append("\r\n");
            }

            string[] assetMd5 = lineStr.Split('$');
            if (assetMd5[0] == asset)
            {
                sb.Append(asset + "$" + md5);
            }
            else
            {
                sb.Append(lineStr);
            }
            index++;
        }

        fileStream.Close();
        streamReader.Close();

        // A writer opened without append truncates the file. That is why the content is gathered
        // in sb first and the reader is closed before writing.
        StreamWriter sw = new StreamWriter(
            BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME);

        // WriteLine adds one line break after the last record, so later AppendMD5ToFile calls
        // start on a new line.
        sw.WriteLine(sb.ToString());
        sw.Flush();
        sw.Close();
    }

    /// <summary>
    /// 将二进制写入文件中
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="filePath"></param>
    public void WriteFile(byte[] bytes, string filePath)
    {
        GameDebug.Log("写入文件 " + filePath);
        // Rejects a relative path that resolves outside the cache root, for example through "../".
        // The ArgumentException propagates to the caller.
        if (!IsUnderLocalResourcePath(filePath))
        {
            throw new ArgumentException("File path is outside the local resource path: " + filePath, "filePath");
        }
        string formatFilepath = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + filePath);
        // Parent directories are created as needed, so a nested name such as "lang/file.ab" can be
        // written into a fresh cache.
        string path = formatFilepath.Substring(0, formatFilepath.LastIndexOf('/'));
        GameDebug.Log("写入文件 WriteFile   formatFilepath :" + formatFilepath + ",. path :" + path);
        DirectoryInfo dir = new DirectoryInfo(path);
        if (!dir.Exists)
        {
            dir.Create();
        }
        // FileMode.Create replaces an existing file, so an older or partial copy is overwritten in
        // full.
        FileStream fileStream = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + filePath,
          FileMode.Create, FileAccess.ReadWrite);

        fileStream.Write(bytes, 0, bytes.Length);

        fileStream.Flush();
        fileStream.Close();
    }

    /// <summary>
    /// Turns the cache root, and the root plus the relative path, into absolute paths and checks
    /// that the second starts with the first. The root gets a trailing separator, so a root of
    /// "/cache" does not accept "/cache2/x". An empty root is taken as the working directory. The
    /// comparison is ordinal, so it is case-sensitive.
    /// </summary>
    private static bool IsUnderLocalResourcePath(string filePath)
    {
        string root = BundleConfig.LOCAL_RESOURCE_PATH ?? string.Empty;
        string baseFull = Path.GetFullPath(root.Length == 0 ? "." : root);
        if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
            !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            baseFull += Path.DirectorySeparatorChar;
        }
        // The relative path is joined by plain concatenation, the same way WriteFile and
        // DeleteFile build the path they open, so the check sees that same path.
        string full = Path.GetFullPath(root.Length == 0 ? Path.Combine(".", filePath) : root + filePath);
        return full.StartsWith(baseFull, StringComparison.Ordinal);
    }

    private WWW ReadFile(string filePath)
    {
        // The file URL lets WWW load a cache file the same way it loads a download.
        return new WWW(PROTOCOL + BundleConfig.LOCAL_RESOURCE_PATH + filePath);
    }

    //从本地删除过期文件
    public void DeleteFile(string filePath)
    {
        GameDebug.Log("若有有的话 删除 " + filePath);
        // Every ".asset" in the name is changed to ".ab" before both the check and the delete, so
        // an entry naming a source asset removes its built bundle. A missing file is not an error.
        if (!IsUnderLocalResourcePath(filePath.Replace(".asset", ".ab")))
        {
            throw new ArgumentException("File path is outside the local resource path: " + filePath, "filePath");
        }
        FileInfo file = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + filePath.Replace(".asset",".ab"));
        if(file.Exists)
        {
            file.Delete();
        }
    }
    void DownloadOver(string filename)
    {
        // Only queues the name. The MD5 rewrite happens in Update, through ReWriteMd5.
        DownloadOverList.Add(filename);
    }
    //正常载入
    public void load()
    {
        // Points UpdateGD_asy's root path and file names at BundleConfig's values, makes sure the
        // folder exists, then starts the server MD5 download step. When rootPath is already set
        // and bc is null, the existing UpdateGD_asy values are kept.
        if ((Singleton<UpdateGD_asy>.Instance.rootPath == string.Empty && bc == null))
        {
            BundleConfig newBC = new BundleConfig();
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = BundleConfig.DataFileName;
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = BundleConfig.DependFileName;
        }
        else if (bc != null)
        {
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = BundleConfig.DataFileName;
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = BundleConfig.DependFileName;
        }
        if (Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath) == false)
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        GameDebug.Log("准备下载MD5文件！");
        // Moves on to the MD5 download step; the matching handler in this class is
        // downLoadMd5_SWITCH.
        UpdateGD_asy.OndownloadMD5fileEvt();//下载MD5
    }

    /// <summary>
    /// 载入该语言的动态包
    /// </summary>
    /// <param name="languageName"></param>
    public void load(string languageName)
    {
        // Switches the game to another language's text pack. It marks the language change, sets
        // LanguageDir, prepares the cache folder, then fetches that language's MD5 list. Without a
        // download URL it pushes message -13115 and closes the loading indicator it just opened.
        LittleLoading.Open(10);
        GameDebug.Log("标记是语言:" + languageName);
        // Makes ini take the language-only path later on.
        isChangeLanguage = true;
		Game.CheckVersionMgr.LanguageDir = languageName;
        if ((Singleton<UpdateGD_asy>.Instance.rootPath == string.Empty && bc == null))
        {
            BundleConfig newBC = new BundleConfig();
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = BundleConfig.DataFileName;
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = BundleConfig.DependFileName;

        }
        else if (bc != null)
        {
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = BundleConfig.DataFileName;
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = BundleConfig.DependFileName;
        }
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        if (Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath) == false)
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }

        if (Game.CheckVersionMgr.GetDownUrl()==null)
        {
            GameDebug.Log("因为没有打开热更所以没有下载地址");
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115);
            LittleLoading.Close();
            return;
        }
        StartCoroutine(StartDownLoadingLanguageMD5(languageName));
    }
    /// <summary>
    /// 下载语言的md5文件
    /// </summary>
    /// <param name="language"></param>
    /// <returns></returns>
    IEnumerator StartDownLoadingLanguageMD5(string language)
    {
        // Downloads the language's textdataMD5.ab into the cache; GetLanguageMd5ListServer then
        // reads it back. The wait loop gives up through ErrorInit if progress stays at zero for
        // longer than BundleConfig.downFileTimeOut.
        _downLoadTimeout = 0;
        string md5path = Game.CheckVersionMgr.GetDownUrl()  + language + "/textdataMD5.ab";
        WWW md5WWW = new WWW(md5path);
        var currTime = DateTime.Now.Ticks / 10000L;
        // Every download wait loop in this class uses the same rule. Frame time is added only
        // while progress is 0 and is reset once progress moves, so it limits how long a request
        // may sit without starting, not its total length. With a limit of 10 and frames of 0.02 s,
        // about 500 frames at zero progress end the request.
        while (!md5WWW.isDone)
        {
            if (md5WWW.progress == 0)
            {
                _downLoadTimeout += Time.deltaTime;
            }
            else
            {
                _downLoadTimeout = 0;
            }
            if (_downLoadTimeout > BundleConfig.downFileTimeOut)
            {
                ErrorInit("time out  LanguageMD5Md5  url : " + md5WWW.url);
                yield break;
            }
            yield return 1;
        }
        var currTime2 = DateTime.Now.Ticks / 10000L;
        // On an error, ErrorInit enters the game with the data already in the cache. The yield
        // then ends this coroutine after one frame.
        if (md5WWW.error != null)
        {
            ErrorInit(md5WWW.error + " | " + Game.CheckVersionMgr.GetDownUrl()  + language + "/textdataMD5.ab");
            md5WWW = null;
            yield return true;
        }
        else
        {
            WriteFile(md5WWW.bytes, language + "/textdataMD5.ab");
            GameDebug.Log("下载完了语言MD5:" + language);
            _downLoadTimeout = 0;
            if (md5WWW != null && md5WWW.assetBundle != null)
            {
                md5WWW.assetBundle.Unload(false);
            }
            md5WWW.Dispose();
            md5WWW = null;

            // The list is read back from the cache through ReadFile, in a separate coroutine that
            // starts after the download has been written and disposed.
            StartCoroutine(GetLanguageMd5ListServer(language));
        }
    }

    /// <summary>
    /// 获得下载语言的MD5值
    /// </summary>
    /// <param name="language"></param>
    /// <returns></returns>
    IEnumerator GetLanguageMd5ListServer(string language)
    {
        string Md5Value = string.Empty;
        // Compares the server hash of this language's text data file with the local record. A
        // matching hash with the file present finishes at once. A differing hash downloads the
        // file and replaces the line (state 2). No record downloads it and appends a line (state
        // 1).
        WWW md5WWW = ReadFile(language + "/textdataMD5.ab");
        yield return md5WWW;
        AssetBundle ab = md5WWW.assetBundle;
        TextAsset ta = ab.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(ta.bytes);
        StreamReader sr = new StreamReader(stream);
        // Lines have the form "name$hash". Only the text data file's line is used, and a later
        // match overrides an earlier one.
        while (!sr.EndOfStream)
        {
            string line = sr.ReadLine();
            char[] reg = new char[] { '$' };
            string[] md5 = line.Split(reg);
            if (md5[0] != null)
            {
                if (md5[0] == Singleton<UpdateGD_asy>.Instance.textData_fileName)
                {
                    Md5Value = md5[1];
                }
            }
        }
        sr.Close();
        if (ab != null)
        {
            ab.Unload(false);
        }

        Resources.UnloadAsset(ta);

        if (localDown == null)
        {
            localDown = new LocalBundleControl_bw();
        }
        // The record file is read again here because earlier steps may have written to it since
        // the map was last loaded.
        _dictLocalMD5 = InitLocalMd5List();
          if (_dictLocalMD5.ContainsKey(language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
          {
              // Both conditions are needed: a matching record whose file was deleted still leads
              // to a download.
              if (_dictLocalMD5[language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName] == Md5Value && File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
              {
                  UpdateGD_asy.OnfinshLoadEvt();
              }
              else
              {
                  StartCoroutine(StartDownLoadingLanguage(language, 2, Md5Value));
              }
          }
          else
          {
              StartCoroutine(StartDownLoadingLanguage(language, 1, Md5Value));
          }
    }

    /// <summary>
    /// 下载每个语言的动态包
    /// </summary>
    /// <param name="language"></param>
    /// <param name="state"></param>
    /// <param name="newMd5Value"></param>
    /// <returns></returns>
    IEnumerator StartDownLoadingLanguage(string language, int state, string newMd5Value)
    {
        // Downloads the language's text data file, writes it into the cache and records its hash.
        // The state chooses between appending a line (1) and replacing one (2).
        _downLoadTimeout = 0;
        WWW textWWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
        var currTime = DateTime.Now.Ticks / 10000L;

        while (!textWWW.isDone)
        {
            if (textWWW.progress == 0)
            {
                _downLoadTimeout += Time.deltaTime;
            }
            else
            {
                _downLoadTimeout = 0;
            }
            if (_downLoadTimeout > BundleConfig.downFileTimeOut)
            {
                ErrorInit("time out language url : " + textWWW.url);
                yield break;
            }
            yield return 1;
        }

        var currTime2 = DateTime.Now.Ticks / 10000L;
        if (textWWW.error != null)
        {
            ErrorInit(textWWW.error + " language url : " + textWWW.url);
            textWWW = null;
            yield return true;
        }
        else
        {
            WriteFile(textWWW.bytes, language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
            GameDebug.Log("下载完了语言:" + language);
            // The finish event is raised before the record is written. Its handler in this class
            // only sets AllResUpdate, which Update reads later, and the record is written in the
            // same run of this coroutine before any Update.
            UpdateGD_asy.OnfinshLoadEvt();

            if (textWWW != null && textWWW.assetBundle != null)
            {
                textWWW.assetBundle.Unload(false);
            }
            textWWW.Dispose();
            textWWW = null;

            if (1 == state)
            {
                AppendMD5ToFile(language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName, newMd5Value);
            }
            else if (2 == state)
            {
                ReplaceMd5ToFile(language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName, newMd5Value);
            }
        }
    }

    //下载MD5.ab dataMD5，resMD5
    void downloadMD5()
    {
        // Makes sure the cache root exists, then downloads the server MD5 lists in a coroutine.
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        StartCoroutine(StartDownLoadingMD5());
    }

    IEnumerator StartDownLoadingMD5()
    {
        // Downloads only the lists whose state is 2: the resource list and the data list. When
        // languages are enabled and the data state is 2 or 3, the current language's text MD5 list
        // is downloaded too. The coroutine then moves on to the MD5 check.
        if (Game.CheckVersionMgr.UpdateResState == 2)
        {
            _downLoadTimeout = 0;
            WWW md5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + BundleConfig.ResMd5FileName);
            var currTime = DateTime.Now.Ticks / 10000L;
            while (!md5WWW.isDone)
            {
                if (md5WWW.progress == 0)
                {
                    _downLoadTimeout += Time.deltaTime;
                }
                else
                {
                    _downLoadTimeout = 0;
                }
                if (_downLoadTimeout > BundleConfig.downFileTimeOut)
                {
                    ErrorInit("timeout ResMd5FileName url : " + md5WWW.url);
                    yield break;
                }
                yield return 1;
            }
            var currTime2 = DateTime.Now.Ticks / 10000L;
            if (md5WWW.error != null)
            {
                ErrorInit(md5WWW.error + " ResMd5FileName url : " + md5WWW.url);
                md5WWW = null;
                // After an error, ErrorInit has already entered the game. yield return true then
                // waits one frame and the coroutine goes on to the next list, so the check step is
                // still raised at the end. A timeout uses yield break instead and raises nothing
                // further.
                yield return true;
            }
            else
            {
                WriteFile(md5WWW.bytes, BundleConfig.ResMd5FileName);
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;

                GameDebug.Log("下载完了ResMD5");
            }
        }

        if (Game.CheckVersionMgr.UpdateDataState == 2)
        {
            _downLoadTimeout = 0;
            WWW md5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + BundleConfig.DataMd5FileName);
            var currTime = DateTime.Now.Ticks / 10000L;
            while (!md5WWW.isDone)
            {
                if (md5WWW.progress == 0)
                {
                    _downLoadTimeout += Time.deltaTime;
                }
                else
                {
                    _downLoadTimeout = 0;
                }
                if (_downLoadTimeout > BundleConfig.downFileTimeOut)
                {
                    ErrorInit("timeout DataMd5FileName url : " + md5WWW.url);
                    md5WWW = null;
                    yield break;
                }
                yield return 1;
            }
            var currTime2 = DateTime.Now.Ticks / 10000L;
            if (md5WWW.error != null)
            {
                ErrorInit(md5WWW.error + " DataMd5FileName url : " + md5WWW.url);
                md5WWW = null;
                yield return true;
            }
            else
            {
                WriteFile(md5WWW.bytes, BundleConfig.DataMd5FileName);
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;

                GameDebug.Log("下载完了DataMD5");
            }
        }
        if (GameDataLoaderConfig.IfContainLanguage == 1)
        {
            if (Game.CheckVersionMgr.UpdateDataState == 2 ||
                Game.CheckVersionMgr.UpdateDataState == 3)
            {
                _downLoadTimeout = 0;
                string textdatamd5url = Game.CheckVersionMgr.GetDownUrl() + Game.CheckVersionMgr.LanguageDir + "/"
                                        + BundleConfig.TextDataMd5FileName;
                GameDebug.Log("------ down load url : " + textdatamd5url);
                WWW md5WWW = new WWW(textdatamd5url);
                var currTime = DateTime.Now.Ticks / 10000L;
                while (!md5WWW.isDone)
                {
                    if (md5WWW.progress == 0)
                    {
                        _downLoadTimeout += Time.deltaTime;
                    }
                    else
                    {
                        _downLoadTimeout = 0;
                    }
                    if (_downLoadTimeout > BundleConfig.downFileTimeOut)
                    {
                        ErrorInit("time out TextDataMd5FileName url : " + md5WWW.url);
                        md5WWW = null;
                        yield break;
                    }
                    yield return 1;
                }
                var currTime2 = DateTime.Now.Ticks / 10000L;
                if (md5WWW.error != null)
                {
                    ErrorInit(md5WWW.error + " TextDataMd5FileName url : " + md5WWW.url);
                    md5WWW = null;
                    yield return true;
                }
                else
                {
                    WriteFile(md5WWW.bytes, Game.CheckVersionMgr.LanguageDir + "/" + BundleConfig.TextDataMd5FileName);
                    if (md5WWW != null && md5WWW.assetBundle != null)
                    {
                        md5WWW.assetBundle.Unload(false);
                    }
                    md5WWW.Dispose();
                    md5WWW = null;

                    GameDebug.Log("下载完了textDataMD5");
                }
            }
        }
        GameDebug.Log("下载完了需要下载的所有MD5");
        // Next stage: checkMD5_SWITCH sets isCheckMD5, and Update then runs checkMD5.
        UpdateGD_asy.OncheckMd5Evt();
    }

    //检查MD5
    private void checkMD5()
    {
        GameDebug.Log("检查MD5");

        if (null != GameFps.GetInstance())
        {
            GameFps fps = GameFps.GetInstance();
            if (null != fps)
            {
                fps.logPost("loadddd.checkMD5 begin");
            }
        }

        // All queues are emptied so each check starts from a fresh batch. serverMd5List is kept
        // and reused as the target map.
        NeedDownloadDic.Clear();
        DownloadList.Clear();
        DownloadUrlList.Clear();
        DownloadDic.Clear();
        DownloadOverList.Clear();
        NewNeedDownloadDic.Clear();
        // GetVersionMd5ListServer fills serverMd5List from the downloaded lists and builds the new
        // queue.
        StartCoroutine(GetVersionMd5ListServer(serverMd5List));               
    }

    private void downLoadMd5_SWITCH()
    {
        // This handler and the three below only set flags; the work itself runs in Update.
        isDownLoadMd5 = true;
    }

    private void checkMD5_SWITCH()
    {
        GameDebug.Log("初始化检查MD5");
		isCheckMD5 = true;
    }

    void SetAllResUpdate()
    {
        AllResUpdate = true;
    }

    void initDate()
    {
        isinit = true;
    }

    void ErrorInit(string error)
    {
        // Logs the failure together with the device's country, IP and language, then enters the
        // game with whatever is in the cache. The calling coroutine keeps running until it reaches
        // its own yield break or end.
        GameDebug.Log("Loaddd. ErrorInit : " + error + "  country ip : " +
                      Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                      Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));

        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("Loaddd. ErrorInit : " + error + "  country ip : " +
                      Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country") + " : " +
                      Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP") + " : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Language"));
        }

        InitEnterGame();
    }

    public void InitEnterGame()
    {
        // Entry point after an update or an error. A hot update resets the bundle manifest and
        // logs in again. Otherwise the manifest is reset when ResLoaderFlag is 0; DataLoaderFlag 1
        // raises the data-init-end event directly, and any other value loads the data bundle
        // first.
        LittleLoading.Close();
        GameDebug.Log("初始化数据 准备进入游戏");
        if (Game.CheckVersionMgr.IsHotUpdate == true)
        {
            AssetBundleLoadMgr.Instance.ResetManifest();
            Game.ReLoginAfterUpdate();
        }
        else
        {
            if (GameDataLoaderConfig.ResLoaderFlag == 0)
            {
                AssetBundleLoadMgr.Instance.ResetManifest();
            }
            if (GameDataLoaderConfig.DataLoaderFlag == 1)
            {
                Game.OnExlDataInitEndEvt();
            }
            else
            {
                InitLoadAllResBundle();
            }
        }
    }

    /// <summary>
    /// Entry point after the can-update resource check. Unlike InitEnterGame, it does not reset the
    /// manifest. A language change loads only the language bundle, and a DataLoaderFlag other than
    /// 0 or 1 does nothing further.
    /// </summary>
    private void ini()
    {
        LittleLoading.Close();
        if (Game.CheckVersionMgr.IsHotUpdate==true)
        {
            Game.ReLoginAfterUpdate();
        }
        else
        {
            if (!isChangeLanguage)
            {
              
                if (GameDataLoaderConfig.DataLoaderFlag==1)
                {
                    Game.OnExlDataInitEndEvt();
                }
                else if (GameDataLoaderConfig.DataLoaderFlag==0)
                {
                    InitLoadAllResBundle();
                }
            }
            else
            {
                GameDebug.Log("-------Loaddddd Update  ini-------");
                loadLanguageGDAssetBundle();
            }
        }
    }

    void startInitExlData()
    {
        LittleLoading.Open(10f);
    }

    void Setprogress(float value)
    {
        // Only stores the value; Update passes it to CheckVersionMgr when it changes.
        CurrectProgress = value;
    }

    void endInitExlData()
    {
        GameDebug.Log("init完成");
        // Marks data loading as done, resets the UpdateGD_asy task counters, tells the game the
        // version check is over, and destroys this object at once. DestroyImmediate runs OnDisable
        // and OnDestroy before it returns, which removes the event subscriptions and clears
        // Instance.
        Singleton<GameDataLoader_bw>.Instance.flag = 1;
        Singleton<UpdateGD_asy>.Instance.LoadNUM = 0;
        Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = 0;
        Game.CheckVersionOver();

        GameSendMsg.C2SAddNewGuide(-1, ExlField_GuideDetail.GetNewGuideID(3));

        if (null != GameFps.GetInstance())
        {
            GameFps.GetInstance().logPost("loadddd.endInitExlData begin Enter Game");
        }
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// 获得目录MD5,初始化读取某个目录md5
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="cacheMd5"></param>
    /// <returns></returns>
    IEnumerator GetVersionMd5List(string fileName, Dictionary<string, string> cacheMd5)
    {
        if (localDown == null)
        {
            localDown = new LocalBundleControl_bw();
        }
        WWW md5WWW = localDown.Read(fileName);
        yield return md5WWW;
        AssetBundle ab = md5WWW.assetBundle;
        TextAsset ta = ab.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(ta.bytes);
        StreamReader sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
            string line = sr.ReadLine();
            char[] reg = new char[] { '$' };
            string[] md5 = line.Split(reg);

            if (md5[0] != null)
            {
                cacheMd5.Add(md5[0], md5[1]);
            }
        }
        sr.Close();
        if (ab != null)
        {
            ab.Unload(false);
        }

        Resources.UnloadAsset(ta);

        UpdateGD_asy.OndownloadMD5fileEvt();
    }

    /// <summary>
    /// Parses a packaged MD5 list bundle into cacheMd5. Each line must have the form "name$hash",
    /// and Add throws on a repeated name. Unlike the other parsers here, it unloads the bundle with
    /// Unload(true), which also destroys the assets loaded from it.
    /// </summary>
    void GetMoveVersionMd5List(AssetBundle ab, Dictionary<string, string> cacheMd5)
    {
        GameDebug.Log("获得versionMD5.ab资源版本文件中MD5的列表");
        TextAsset ta = ab.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(ta.bytes);
        StreamReader sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
            string line = sr.ReadLine();
            char[] reg = new char[] { '$' };
            string[] md5 = line.Split(reg);

            if (md5[0] != null)
            {
                cacheMd5.Add(md5[0], md5[1]);
            }
        }
        sr.Close();
        if (ab != null)
        {
            ab.Unload(true);
        }

        Resources.UnloadAsset(ta);
    }

    /// <summary>
    /// 得到服务器的Md5值——比较不同
    /// </summary>
    /// <param name="cacheMd5"></param>
    /// <returns></returns>
    IEnumerator GetVersionMd5ListServer(Dictionary<string, string> cacheMd5)
    {
        // Merges the downloaded server lists into serverMd5List, then compares every entry with
        // the local records to build the download queue. Resource entries overwrite earlier
        // values; data and language entries keep the first value, and language keys become
        // "LanguageDir/name". In every case it ends by setting CheckContainLanguageResAb, so
        // Update merges the language resources next.
        GameDebug.Log("-------------------开始检查MD5");
        if (localDown == null)
        {
            localDown = new LocalBundleControl_bw();
        }
        if (Game.CheckVersionMgr.UpdateResState == 2)
        {
            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("Game.CheckVersionMgr.UpdateResState == 2 ");
                }
            }

            WWW md5WWW = ReadFile(BundleConfig.ResMd5FileName);
            yield return md5WWW;
            AssetBundle ab = md5WWW.assetBundle;
            TextAsset ta = ab.mainAsset as TextAsset;
            MemoryStream stream = new MemoryStream(ta.bytes);
            StreamReader sr = new StreamReader(stream);
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                char[] reg = new char[] { '$' };
                string[] md5 = line.Split(reg);
                if (md5[0] != null)
                {
                    // Names containing "get resources" or "get Resources" are lower-cased. The
                    // Contains test is case-sensitive, so no other spelling of that text is
                    // changed.
                    if (md5[0].Contains("get resources") || md5[0].Contains("get Resources"))
                    {
                        md5[0] = md5[0].ToLower();
                    }
                    if (!cacheMd5.ContainsKey(md5[0]))
                    {
                        cacheMd5.Add(md5[0], md5[1]);
                    }
                    else
                    {
                        cacheMd5[md5[0]] = md5[1];
                        GameDebug.Log(" 已经有了 " + md5[0] + " " + cacheMd5[md5[0]] + "|" + md5[1]);
                    }
                }
            }
            sr.Close();
            if (ab != null)
            {
                ab.Unload(false);
            }

            Resources.UnloadAsset(ta);
        }
        if (Game.CheckVersionMgr.UpdateDataState == 2)
        {
            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("Game.CheckVersionMgr.UpdateDataState == 2 ");
                }
            }

            GameDebug.Log("GetVersionMd5ListServer  BundleConfig.DataMd5FileName :" + BundleConfig.DataMd5FileName);
            WWW md5WWW = ReadFile(BundleConfig.DataMd5FileName);
            yield return md5WWW;
            AssetBundle ab = md5WWW.assetBundle;
            TextAsset ta = ab.mainAsset as TextAsset;
            MemoryStream stream = new MemoryStream(ta.bytes);
            StreamReader sr = new StreamReader(stream);
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                char[] reg = new char[] { '$' };
                string[] md5 = line.Split(reg);

                if (md5[0] != null)
                {
                    if (!cacheMd5.ContainsKey(md5[0]))
                    {
                        cacheMd5.Add(md5[0], md5[1]);
                    }
                }
            }
            sr.Close();
            if (ab != null)
            {
                ab.Unload(false);
            }

            Resources.UnloadAsset(ta);

        }
        //text


        if (Game.CheckVersionMgr.UpdateDataState == 2 ||
            Game.CheckVersionMgr.UpdateDataState == 3)
        {
            if (GameDataLoaderConfig.IfContainLanguage == 1)
            {
                if (null != GameFps.GetInstance())
                {
                    GameFps fps = GameFps.GetInstance();
                    if (null != fps)
                    {
                        fps.logPost("Game.CheckVersionMgr.IfContainLanguage");
                    }
                }


                GameDebug.Log(" UpdateDataState == 2 : " + Game.CheckVersionMgr.LanguageDir + "/" + BundleConfig.TextDataMd5FileName);
                WWW md5WWW = ReadFile(Game.CheckVersionMgr.LanguageDir + "/" + BundleConfig.TextDataMd5FileName);
                yield return md5WWW;
                AssetBundle ab = md5WWW.assetBundle;
                TextAsset ta = ab.mainAsset as TextAsset;
                MemoryStream stream = new MemoryStream(ta.bytes);
                StreamReader sr = new StreamReader(stream);
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    char[] reg = new char[] { '$' };
                    string[] md5 = line.Split(reg);

                    if (md5[0] != null)
                    {
                        // The directory prefix matches the "language/file" keys that the language
                        // copy and download code writes into the record file.
                        if (!cacheMd5.ContainsKey(Game.CheckVersionMgr.LanguageDir + "/" + md5[0]))
                        {
                            cacheMd5.Add(Game.CheckVersionMgr.LanguageDir + "/" + md5[0], md5[1]);
                        }
                        else
                        {
                            GameDebug.Log("cacheMd5 已经包含了" + Game.CheckVersionMgr.LanguageDir + "/" + md5[0] + " | "
                                          + cacheMd5[Game.CheckVersionMgr.LanguageDir + "/" + md5[0]] + " | " + md5[1]);
                        }
                    }
                }
                sr.Close();
                if (ab != null)
                {
                    ab.Unload(false);
                }
                Resources.UnloadAsset(ta);
            }
        }

        if (null != GameFps.GetInstance())
        {
            GameFps fps = GameFps.GetInstance();
            if (null != fps)
            {
                fps.logPost("Loadd.PrepareDownloadList");
            }
        }

        // Copies serverMd5List into NeedDownloadDic, which checkMD5 emptied, so the comparison
        // works on a snapshot of the merged map.
        foreach (KeyValuePair<string, string> kv in serverMd5List)
        {
            string k = kv.Key;
            string v = kv.Value;
            if (!NeedDownloadDic.ContainsKey(k))
            {
                NeedDownloadDic.Add(k, v);
            }
            else
            {
                NeedDownloadDic[k] = v;
            }
        }

        if (null != GameFps.GetInstance())
        {
            GameFps fps = GameFps.GetInstance();
            if (null != fps)
            {
                fps.logPost("Loadd.PrepareDownloadList and CheckMD5");
            }
        }

        foreach (KeyValuePair<string, string> kv in NeedDownloadDic)
        {
            string k = kv.Key;
            string v = kv.Value;
            int ss = 0;

            // For example: local "a$1" against server "a$2" gives 2. The same hash with
            // IsExistFile false gives 3. No local line gives 1. The same hash with the file
            // present is not queued.
            if (_dictLocalMD5.ContainsKey(k))
            {
                string value = _dictLocalMD5[k];
                if (v != value)
                {
                    ss = 2;
                }
                else
                {
                    if (!IsExistFile(k))
                    {
                        ss = 3;
                    }
                }
            }
            else
            {
                ss = 1;
            }
           
            if (ss != 0)
            {
                NewNeedDownloadDic.Add(k, ss);
                // Only the queued name is lower-cased; NewNeedDownloadDic keeps the original key.
                if (k.Contains("get resources") || k.Contains("get Resources"))
                {
                    k = k.ToLower();
                }
                DownloadList.Add(k);
            }
        }


        if (null != GameFps.GetInstance())
        {
            GameFps fps = GameFps.GetInstance();
            if (null != fps)
            {
                fps.logPost("Loadd.PrepareDownloadList and CheckMD5 Over");
            }
        }

  

        if (DownloadList.Count != 0)
        {
            // A non-empty batch also downloads the dependency file, so the queue is one longer
            // than the number of changed files: 3 changed files give 4 downloads and MaxTaskNUM 4.
            DownloadList.Add(Singleton<UpdateGD_asy>.Instance.Depend_fileName);
            for (int i = 0; i < DownloadList.Count; i++)
            {
                DownloadUrlList.Add(Game.CheckVersionMgr.GetDownUrl() + DownloadList[i]);
            }
            for (int i = 0; i < DownloadList.Count; i++)
            {
                if (!DownloadDic.ContainsKey(DownloadList[i]))
                    DownloadDic.Add(DownloadList[i], 0);
                else
                {
                    GameDebug.Log("DownloadDic 中 存在了" + DownloadList[i]);
                }
            }
            Singleton<UpdateGD_asy>.Instance.LoadNUM = 0;
            // MaxTaskNUM is the divisor of the progress values set in StartDownLoading.
            Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = DownloadUrlList.Count;
            if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
            {
                Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
            }
            // Downloads do not start here. Update first merges the language resources and then
            // sets DownLoadingFiles.
            CheckContainLanguageResAb = true;
           

            GameDebug.Log("----------- Comparison md5 end：" + DownloadUrlList.Count);
            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("----------- Comparison md5 end：" + DownloadUrlList.Count);
            }
        }
        else
        {
            GameDebug.Log("不需要下载！");

            if (null != GameFps.GetInstance())
            {
                GameFps fps = GameFps.GetInstance();
                if (null != fps)
                {
                    fps.logPost("loadddd.checkMD5 Over 不需要下载 ");
                }
            }

            // Nothing changed, so progress is set to 1 and the versions are stored through
            // UpdateServerVersionToLocal: with 2 when resources were checked, with 3 when data
            // was.
            Singleton<UpdateGD_asy>.Instance.LoadNUM = 0;
            Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = 0;
            Singleton<GameDataLoader_bw>.Instance.flag = 1;
            UpdateGD_asy.OnSetprogress(1);
            if (0 == GameDataLoaderConfig.ResLoaderFlag && Game.CheckVersionMgr.UpdateResState == 2)
            {
                Game.CheckVersionMgr.UpdateServerVersionToLocal(2);
            }
            if (0 == GameDataLoaderConfig.DataLoaderFlag)
            {
                if (Game.CheckVersionMgr.UpdateDataState == 2 ||
                    Game.CheckVersionMgr.UpdateDataState == 3)
                {
                    Game.CheckVersionMgr.UpdateServerVersionToLocal(3);
                }
            }
            // Set here too, so language resources can still be queued when nothing else changed.
            CheckContainLanguageResAb = true;
        }
    }

    /// <summary>
    /// Called every frame while DownLoadingFiles is true. It counts running downloads and starts
    /// queued ones until MaxDownLoadNum are running. When a full pass finds every file at state 2,
    /// it empties the queue, stores the versions and raises the finish event. Example with
    /// MaxDownLoadNum 3 and states 1, 1, 0, 0: the pass counts two, starts the third entry, then
    /// returns at the fourth because three are running.
    /// </summary>
    public void DownloadFiews()
    {
        downloadnum = 0;
        GameDebug.Log("---------------DownloadUrlList.cout = " + DownloadUrlList.Count + "   DownloadDic.count : " + DownloadDic.Count + "   DownloadList.count : " + DownloadList.Count);
        for (int i = 0; i < DownloadUrlList.Count; i++)
        {

            // Walks by the length of DownloadUrlList and indexes DownloadList, relying on the two
            // lists being index-aligned.
            if (DownloadDic.ContainsKey(DownloadList[i]))
            {
                if (DownloadDic[DownloadList[i]] == 1)
                {
                    downloadnum++;
                }
                // The cap is checked before an entry is started. A pass that reaches
                // MaxDownLoadNum returns here and never gets to the completion test below.
                if (downloadnum >= Singleton<UpdateGD_asy>.Instance.MaxDownLoadNum)
                    return;
                if (DownloadDic[DownloadList[i]] == 0)
                {
                    _downLoadTimeout = 0;
                    GameDebug.Log("开始下载 ：" + DownloadList[i]);
                    StartCoroutine(StartDownLoading(DownloadUrlList[i], DownloadList[i]));
                    DownloadDic[DownloadList[i]] = 1;
                    downloadnum++;
                }
            }
            else
            {
                GameDebug.Log("出现错误了XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX" + DownloadList[i]);
            }
        }
        // An entry still queued or running means the batch is not done. A download that failed or
        // timed out stays at state 1, so this pass returns here for it, and ErrorInit has already
        // entered the game.
        foreach (KeyValuePair<string, int> kv in DownloadDic)
        {
            GameDebug.Log("-------kv name : " + kv.Key + "    state : " + kv.Value);
            if (kv.Value == 0 || kv.Value == 1)
                return;
        }
        GameDebug.Log("下载完成了");
        DownloadList.Clear();
        DownloadUrlList.Clear();
        DownloadDic.Clear();
        DownLoadingFiles = false;
        // Versions are stored only once the whole batch has reached state 2.
        if (0 == GameDataLoaderConfig.ResLoaderFlag && Game.CheckVersionMgr.UpdateResState == 2)
        {
            Game.CheckVersionMgr.UpdateServerVersionToLocal(2);
        }
        if (0 == GameDataLoaderConfig.DataLoaderFlag && Game.CheckVersionMgr.UpdateDataState == 2)
        {
            Game.CheckVersionMgr.UpdateServerVersionToLocal(3);
        }
        UpdateGD_asy.OnSetprogress(1);
        // Leads on to the can-update resource check through SetAllResUpdate.
        UpdateGD_asy.OnfinshLoadEvt();
    }

    /// <summary>
    /// Downloads one queued file and writes it into the cache, then decompresses it unless it is
    /// one of the four listed files. It reports the file through DownloadOverEvt and marks it state
    /// 2 in DownloadDic. Spaces in the URL become %20; every other character is sent as given.
    /// </summary>
    private IEnumerator StartDownLoading(string url, string name)
    {
        url=url.Replace(" ", "%20");
        GameDebug.Log("=========down loading : " + url);
        WWW downloadwww = new WWW(url);
        
        var currTime = DateTime.Now.Ticks / 10000L;
        _downLoadTimeout = 0;
        while (!downloadwww.isDone)
        {
            if (downloadwww.progress == 0)
            {
                _downLoadTimeout += Time.deltaTime;
            }
            else
            {
                _downLoadTimeout = 0;
            }
            if (_downLoadTimeout > BundleConfig.downFileTimeOut)
            {
                ErrorInit("timeout StartDownLoading url : " + downloadwww.url);
                downloadwww = null;
                yield break;
            }
            // Overall progress counts finished files plus this file's share. With MaxTaskNUM 4,
            // LoadNUM 1 and this request at 0.5, the value is 0.25 + 0.125 = 0.375. With several
            // downloads running, whichever reports last sets the value.
            UpdateGD_asy.OnSetprogress(Singleton<UpdateGD_asy>.Instance.LoadNUM / (float)(Singleton<UpdateGD_asy>.Instance.MaxTaskNUM) + downloadwww.progress / Singleton<UpdateGD_asy>.Instance.MaxTaskNUM);
            yield return 1;
        }
        var currTime2 = DateTime.Now.Ticks / 10000L;
        if (downloadwww.error != null)
        {
            GameDebug.Log("下载出错了" + downloadwww.error + " " + url);
            ErrorInit(downloadwww.error + " " + url);
            downloadwww = null;
            // After an error, the entry stays at state 1 in DownloadDic and no MD5 record is
            // written for it.
            yield return true;
        }
        else
        {
            WriteFile(downloadwww.bytes, name);
            if (downloadwww != null && downloadwww.assetBundle != null)
            {
                downloadwww.assetBundle.Unload(false);
            }
            downloadwww.Dispose();
            downloadwww = null;
            // The data file, the current language's text data, the dependency file and the
            // resource dependency file are stored as downloaded. Every other file is decompressed
            // in place by DecompressFileLZMA_DelInFile.
            if (name != BundleConfig.DataFileName && 
                name != Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName
                && name != BundleConfig.DependFileName &&
                name != BundleConfig.ResDependName)
            {
                AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(BundleConfig.LOCAL_RESOURCE_PATH + name);
            }
            GameDebug.Log("************下载完了" + url);
            // Raising this event queues the name for ReWriteMd5, through DownloadOver.
            UpdateGD_asy.OnDownloadOverEvt(name);
            if (DownloadDic.ContainsKey(name))
            {
                // name must match a DownloadDic key exactly. Otherwise only an error line is
                // logged and LoadNUM is not advanced.
                DownloadDic[name] = 2;
                Singleton<UpdateGD_asy>.Instance.LoadNUM++;
                UpdateGD_asy.OnSetprogress(Singleton<UpdateGD_asy>.Instance.LoadNUM / (float)(Singleton<UpdateGD_asy>.Instance.MaxTaskNUM));
            }
            else
            {
                GameDebug.Log("出现错误了XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
            }
            
        }
     

        
    }

    /// <summary>
    /// 判断文件是否已经存在
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool IsExistFile(string name)
    {       
        // Audio files are checked under their own name. Any other name is checked as its built
        // bundle: the part before the first '.' plus ".ab", so "ui/login.prefab" checks
        // "ui/login.ab". A dot in a folder name cuts the name there as well.
        if (name.ToLower().Contains(".mp3") || name.ToLower().Contains(".ogg"))
        {
            return File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + name);
        }
        string[] nameParts = name.Split('.');           
        return File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + nameParts[0] + ".ab");       
    }

    /// <summary>
    /// 资源预加载并创建
    /// </summary>
    void InitLoadAllResBundle()
    {
        // Leads to LoadingData with UpdateGD_asy's data file name.
        if (localDown == null)
        {
            localDown = new LocalBundleControl_bw();
        }
        LoadAllResBundle();

    }


    private void LoadAllResBundle()
    {

        GameFps fps = GameFps.GetInstance();
        if (null != fps)
        {
            fps.logPost("loadddd.LoadAllResBundle begin");
        }
        LoadingData(Singleton<UpdateGD_asy>.Instance.Data_fileName);
    }


    //载入游戏数据文件
    void LoadingData(string fileName)
    {
        try
        {
            // With DataLoaderFlag 0, the data bundle is loaded again from the cache. The previous
            // one is unloaded first, since Unity will not load a second bundle with the same name
            // while the first is still loaded.
            if (0 == GameDataLoaderConfig.DataLoaderFlag)
            {
                if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + fileName))
                {

                    GameDebug.Log("加载：" + fileName);
                    try
                    {
                        if (null != GameFps.GetInstance())
                        {
                            if (string.IsNullOrEmpty(fileName))
                            {
                                GameFps.GetInstance().logPost("LoadingData : fileName is null");
                            }
                            else
                            {
                                GameFps.GetInstance().logPost("LoadingData : " + fileName);
                            }
                        }

                        if (null != Singleton<GameDataLoader_bw>.Instance)
                        {
                            Singleton<GameDataLoader_bw>.Instance.UnloadDataBundle();
                            AssetBundle bundle = AssetBundle.LoadFromFile(Singleton<UpdateGD_asy>.Instance.rootPath + fileName);
                            Singleton<GameDataLoader_bw>.Instance.SetDataAB(bundle);
                        }
                    }
                    catch (Exception e)
                    {
                        GameDebug.Log("--------------LoadingData error : " + e);
                        
                        if (null != GameFps.GetInstance())
                        {
                            GameFps.GetInstance().logPost("LoadingData error : " + e);
                        }
                    }

                    // Table data is cleared whether or not the bundle load above succeeded.
                    Singleton<ExlDataMgr>.Instance.ClearData();
                    if (GameDataLoaderConfig.IfContainLanguage == 1)
                    {
                        // Marks translations as not yet set up; LoadingLanguageBundle sets the
                        // flag again once it has loaded the language bundle.
                        GameTexts.InitedTranslation = false;
                    }
                }
                else
                {

                    GameDebug.Log("data.ab 不存在 初始化本地数据");

                    if (null != GameFps.GetInstance())
                    {
                        GameFps.GetInstance().logPost("loadddd.LoadingData no have data.ab.");
                    }
                    Singleton<ExlDataMgr>.Instance.ClearData();
                }
            }
        }
        catch (System.Exception err)
        {

            GameDebug.Log("loadddd.LoadingData init data.ab is error : " + err);

            if (null != GameFps.GetInstance())
            {
                GameFps.GetInstance().logPost("loadddd.LoadingData init data.ab is error : " + err);
            }
        }

        // Language builds go on through LoadingLanguageBundle, which itself calls LoadOver. The
        // three ExlDataMgr calls after it therefore run after the init-end event has been raised.
        if (GameDataLoaderConfig.IfContainLanguage == 1)
        {
            LoadingLanguageBundle();
            Singleton<ExlDataMgr>.Instance.ClearTranslation();
            Singleton<ExlDataMgr>.Instance.InitTranslation();
            Singleton<ExlDataMgr>.Instance.InitText();
        }
        else
        {
            LoadOver();        
        }
    }
    void LoadingLanguageBundle()
    {
        // Loads the current language's text data bundle when its file exists, then rebuilds text
        // and translations, marks them set up and raises the language-change event. Whether or not
        // the file exists, it ends with LoadOver.
        if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" +
                        Singleton<UpdateGD_asy>.Instance.textData_fileName))
        {
            try
            {
                GameDebug.Log(" Loaddddd   LoadingLanguageBundle :" + Game.CheckVersionMgr.LanguageDir);

                try
                {
                    if (null != GameFps.GetInstance())
                    {
                        GameFps.GetInstance().logPost("LoadingData : LoadingLanguageBundle ");
                    }

                    Singleton<GameDataLoader_bw>.Instance.UnloadDataTransBundle();
                    AssetBundle bundle =
                        AssetBundle.LoadFromFile(
                            Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" +
                            Singleton<UpdateGD_asy>.Instance.textData_fileName);
                    Singleton<GameDataLoader_bw>.Instance.SetTransDataAB(bundle);
                }
                catch (Exception e)
                {
                    GameDebug.Log("--------------LoadingLanguageBundle error : " + e);

                    if (null != GameFps.GetInstance())
                    {
                        GameFps.GetInstance().logPost("LoadingLanguageBundle error : " + e);
                    }
                }

                // These calls run even if the bundle load threw, using whatever translation bundle
                // is now set.
                Singleton<ExlDataMgr>.Instance.ClearTranslation();
                Singleton<ExlDataMgr>.Instance.InitText();
                Singleton<ExlDataMgr>.Instance.InitTranslation();
                GameTexts.InitedTranslation = true;
                Game.OnChangeLanguageEvt();
            }
            catch (Exception e)
            {
                if (null != GameFps.GetInstance())
                {
                    GameFps.GetInstance().logPost("loadddd.LoadingLanguageBundle init language data.ab is error : " + e);
                }
            }
        }
        LoadOver();
    }

    void LoadOver()
    {
        // Fills the bar and raises Game's data-init-end event. endInitExlData handles that event
        // here and destroys this object.
        Game.CheckVersionMgr.Setprogress(1, string.Empty);
        Game.OnExlDataInitEndEvt();
    }

    void loadLanguageGDAssetBundle()
    {
        if (localDown == null)
        {
            localDown = new LocalBundleControl_bw();
        }

        // Language-switch ending used by ini. It does the same bundle load and text rebuild as
        // LoadingLanguageBundle, then destroys the object. If the language file is missing,
        // nothing happens, and the object stays alive with its flags cleared.
        if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
        {
            GameDebug.Log("-------Loaddddd loadLanguageGDAssetBundle LanguageDir :" + Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);

            try
            {
                Singleton<GameDataLoader_bw>.Instance.UnloadDataTransBundle();
                AssetBundle bundle =
                    AssetBundle.LoadFromFile(
                        Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" +
                        Singleton<UpdateGD_asy>.Instance.textData_fileName);
                Singleton<GameDataLoader_bw>.Instance.SetTransDataAB(bundle);
            }
            catch (Exception e)
            {
                GameDebug.Log("--------------loadLanguageGDAssetBundle error : " + e);

                if (null != GameFps.GetInstance())
                {
                    GameFps.GetInstance().logPost("loadLanguageGDAssetBundle error : " + e);
                }
            }

            Singleton<ExlDataMgr>.Instance.ClearTranslation();
            Singleton<ExlDataMgr>.Instance.InitText();
            Singleton<ExlDataMgr>.Instance.InitTranslation();

            Game.OnChangeLanguageEvt();

            // Destroy takes effect at the end of the frame, unlike the DestroyImmediate in
            // endInitExlData.
            Destroy(gameObject);
            GameDebug.Log("load finsh,then initdate!");
        }
    }


    /// <summary>
    /// 开始检测逻辑是下载资源文件MD5，然后比对md5不同的情况下进行下载
    /// </summary>
    public void startDownLoadCanUpdateResMD5()
    {
        GameDebug.Log("-------------------startDownLoadCanUpdateResMD5");
   
        StartCoroutine(DownloadCanUpdateResMd5());
    }
    IEnumerator DownloadCanUpdateResMd5()
    {
        // Works only when ResLoaderFlag is 0 and Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes
        // returns true; otherwise it reports completion at once. Every path reports completion
        // through OnUpdateCanUpdateResFininsh, whose handler initDate leads to ini.
        if (0 == GameDataLoaderConfig.ResLoaderFlag && Game.CheckCanUpdateVersionMgr.IFNeedUpdateRes())
        {
            _downLoadTimeout = 0;
            // UpdatedResMD5.ab.txt holds the hashes already recorded for can-update resources. A
            // name whose hash matches there is not listed again.
            Dictionary<string, string> UpdatedResMd5Dic = GetResMd5Dic();
            string resmd5path = Game.CheckVersionMgr.GetDownUrl()+ BundleConfig.CanUpdateResMd5FileName;
            WWW md5WWW = new WWW(resmd5path);
            while (!md5WWW.isDone)
            {
                if (md5WWW.progress == 0)
                {
                    _downLoadTimeout += Time.deltaTime;
                }
                else
                {
                    _downLoadTimeout = 0;
                }
                if (_downLoadTimeout > BundleConfig.downFileTimeOut)
                {
                    ErrorInit("timeout ResMd5FileName url : " + md5WWW.url);
                    UpdateGD_asy.OnUpdateCanUpdateResFininsh();
                    yield break;
                }
                yield return 1;
            }
            if (md5WWW.error != null)
            {
                ErrorInit(md5WWW.error + " ResMd5FileName url : " + md5WWW.url);
                md5WWW = null;
                UpdateGD_asy.OnUpdateCanUpdateResFininsh();
                yield return true;
            }
            else
            {
                WriteFile(md5WWW.bytes, BundleConfig.CanUpdateResMd5FileName);              
               
                Dictionary<string, string> LocalDownloadResMd5List = new Dictionary<string, string>();
                // Baseline server hashes: serverMd5List when it is not empty, otherwise the
                // resource MD5 list read from the cache. Assigning serverMd5List shares the same
                // map object; it is not copied.
                if (serverMd5List.Count == 0)
                {

                    WWW Serverwww = ReadFile(BundleConfig.ResMd5FileName);
                    yield return Serverwww;
                    AssetBundle Serverab = Serverwww.assetBundle;
                    TextAsset Serverta = Serverab.mainAsset as TextAsset;
                    MemoryStream Serverstream = new MemoryStream(Serverta.bytes);
                    StreamReader Serversr = new StreamReader(Serverstream);
                    while (!Serversr.EndOfStream)
                    {
                        string line = Serversr.ReadLine();
                        char[] reg = new char[] { '$' };
                        string[] md5 = line.Split(reg);
                        if (md5[0] != null)
                        {
                            if (md5[0].Contains("get resources") || md5[0].Contains("get Resources"))
                            {
                                md5[0] = md5[0].ToLower();
                            }
                            if (!LocalDownloadResMd5List.ContainsKey(md5[0]))
                            {
                                LocalDownloadResMd5List.Add(md5[0], md5[1]);
                            }
                            else
                            {
                                LocalDownloadResMd5List[md5[0]] = md5[1];
                                GameDebug.Log(" 已经有了 " + md5[0] + " " + LocalDownloadResMd5List[md5[0]] + "|" + md5[1]);
                            }
                        }
                    }
                    Serversr.Close();
                    if (Serverab != null)
                    {
                        Serverab.Unload(false);
                    }

                    Resources.UnloadAsset(Serverta);
                }
                else
                {
                    LocalDownloadResMd5List = serverMd5List;
                }



                AssetBundle ab = md5WWW.assetBundle;
                TextAsset ta = ab.mainAsset as TextAsset;
                MemoryStream stream = new MemoryStream(ta.bytes);
                StreamReader sr = new StreamReader(stream);
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    char[] reg = new char[] { '$' };
                    string[] md5 = line.Split(reg);
                    if (md5[0] != null)
                    {
                        if (md5[0].Contains("get resources") || md5[0].Contains("get Resources"))
                        {
                            md5[0] = md5[0].ToLower();
                        }

                        // A name goes into BundleConfig.CanUpdateResMd5Dic when its hash is
                        // missing or different in both the baseline and UpdatedResMD5.ab.txt.
                        // Example: with baseline a$1 and recorded a$2, a server line a$3 is added,
                        // while a server line a$1 or a$2 is skipped.
                        if (!LocalDownloadResMd5List.ContainsKey(md5[0]) || (LocalDownloadResMd5List.ContainsKey(md5[0]) && LocalDownloadResMd5List[md5[0]] != md5[1]))
                        {
                            if (!UpdatedResMd5Dic.ContainsKey(md5[0]) || (UpdatedResMd5Dic.ContainsKey(md5[0]) && UpdatedResMd5Dic[md5[0]] != md5[1]))
                            {
                                if (!BundleConfig.CanUpdateResMd5Dic.ContainsKey(md5[0]))
                                {
                                    BundleConfig.CanUpdateResMd5Dic.Add(md5[0], md5[1]);
                                }
                                else
                                {
                                    BundleConfig.CanUpdateResMd5Dic[md5[0]] = md5[1];
                                }
                            }
                        }
                    }
                }

                //第二次如果ResDepend.ab有更新的话
                if (BundleConfig.CanUpdateResMd5Dic.ContainsKey(BundleConfig.ResDependName))
                {
                    // When the resource dependency file is listed, it is downloaded at once and
                    // its record replaced. The dictionary belongs to BundleConfig, not to this
                    // call, so an entry left from an earlier call also triggers this.
                    _downLoadTimeout = 0;
                    WWW ResDependMd5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + BundleConfig.ResDependName);
                    while (!ResDependMd5WWW.isDone)
                    {
                        if (ResDependMd5WWW.progress == 0)
                        {
                            _downLoadTimeout += Time.deltaTime;
                        }
                        else
                        {
                            _downLoadTimeout = 0;
                        }
                        if (_downLoadTimeout > BundleConfig.downFileTimeOut)
                        {
                            ErrorInit("timeout ResMd5FileName url : " + ResDependMd5WWW.url);
                            UpdateGD_asy.OnUpdateCanUpdateResFininsh();
                            yield break;
                        }
                        yield return 1;
                    }
                    if (ResDependMd5WWW.error != null)
                    {
                        ErrorInit(ResDependMd5WWW.error + " ResMd5FileName url : " + ResDependMd5WWW.url);
                        ResDependMd5WWW = null;
                        UpdateGD_asy.OnUpdateCanUpdateResFininsh();
                        yield break;
                    }
                    else
                    {
                        WriteFile(ResDependMd5WWW.bytes, BundleConfig.ResDependName);             
                        // ReplaceMd5ToFile only changes an existing line, so if this file has no
                        // line, nothing is recorded.
                        ReplaceMd5ToFile(BundleConfig.ResDependName, BundleConfig.CanUpdateResMd5Dic[BundleConfig.ResDependName]);
                    }
                }
                sr.Close();
                if (ab != null)
                {
                    ab.Unload(false);
                }

                Resources.UnloadAsset(ta);


                //写入文件
                BundleConfig.WriteTOCanUpdateTxt();


                // The can-update list and version are saved before completion is reported.
                Game.CheckCanUpdateVersionMgr.WriteNewVersionFile();
                UpdateGD_asy.OnUpdateCanUpdateResFininsh();
            }
        }
        else
        {
            UpdateGD_asy.OnUpdateCanUpdateResFininsh();
        }


    }

    void PrintserverMd5List()
    {
        GameDebug.Log("===== PrintserverMd5List---------------");
        if (serverMd5List == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> kv in serverMd5List)
        {
            GameDebug.Log("===== keyvalue : " + kv.Key + "   =  " + kv.Value);
        }
    }
    void PrintCanUpdateResList()
    {
        GameDebug.Log("===== PrintCanUpdateResList---------------");
        if (BundleConfig.CanUpdateResMd5Dic == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> kv in BundleConfig.CanUpdateResMd5Dic)
        {
            GameDebug.Log("===== keyvalue : " + kv.Key + "   =  " + kv.Value);
        }
    }

    /// <summary>
    /// Same parsing as InitLocalMd5List, but for UpdatedResMD5.ab.txt in the cache root. The file
    /// is created empty when absent, lines without '$' are skipped, and a later duplicate wins.
    /// </summary>
    public Dictionary<string, string> GetResMd5Dic()
    {
        FileStream fileStream = new FileStream(
            BundleConfig.LOCAL_RESOURCE_PATH + "UpdatedResMD5.ab.txt",
            FileMode.OpenOrCreate, FileAccess.ReadWrite,
            FileShare.ReadWrite | FileShare.Delete);
        Dictionary<string, string> results = new Dictionary<string, string>();
        StreamReader streamReader = new StreamReader(fileStream);
        if (streamReader != null)
        {
            string lineStr = null;
            while ((lineStr = streamReader.ReadLine()) != null)
            {
                string[] assetMd5 = lineStr.Split('$');
                if (assetMd5.Length >= 2)
                {
                    if (!results.ContainsKey(assetMd5[0]))
                    {
                        results.Add(assetMd5[0], assetMd5[1]);
                    }
                    else
                    {
                        results[assetMd5[0]] = assetMd5[1];
                    }
                }
            }
        }
        streamReader.Close();
        fileStream.Close();
        return results;
    }
}
