/*
 * Keeps a local folder of asset bundles in step with a published version file, then loads those
 * bundles into memory and serves assets from them. Awake records the cache and data folders and
 * Start hands the update to a worker thread. That thread copies the version file and one md5 list
 * per bundle folder into the cache folder, seeds the data folder from the local asset folder, and
 * replaces any file whose md5 differs or is missing. Only after that are LoadAssetBundle and
 * GetResources meant to be used: they read the data folder's .ab files into mResourcesMap and
 * fetch assets by folder and name. ifDownLoad is the shared flag, and it is cleared only when an
 * update pass finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Net;
using System;

public class AssetBundleLoadManager : AssetBundleLoadManagerBase
{
    /// <summary>
    /// The three source constants are opened as ordinary file paths by NetToLocalTest. They name
    /// the version file, the root of the per-folder md5 lists and the root of the bundle folders.
    /// </summary>
    public const string downloadVersionFileUrl = @"E:\zhanjianProjectSvn\assetbundles\StandaloneWindows\Common\AssetbundleVersion.txt";
    public const string downloadMd5FileBaseUrl = @"E:\zhanjianProjectSvn\Assets\StreamingAssets\Md5File\StandaloneWindows";
    public const string downloadAbFileBaseUrl = @"E:\zhanjianProjectSvn\assetbundles\StandaloneWindows\Common\";
    /// <summary>
    /// Every key in the version file must end with this suffix, because stripping it gives the
    /// bundle folder name, for example "Car-md5.txt" becomes "Car". A key shorter than the suffix
    /// makes Substring throw.
    /// </summary>
    public const string FileSuffix_Md5 = "-md5.txt";

    public static string FileName_AssetbundleVersion = "AssetbundleVersion.txt";

    /// <summary>
    /// Set true when an update pass starts and false only at its two successful exits. An exception
    /// or the folder-mismatch return leaves it true.
    /// </summary>
    public bool ifDownLoad = true;

    /// <summary>
    /// Maps a load key to its bundle. The key is either a folder name or "folder-file". A null
    /// value marks a load that is still in flight.
    /// </summary>
    private Dictionary<string, AssetBundle> mResourcesMap = new Dictionary<string, AssetBundle>();

    public enum ABT
    {
        AssetBundleType_Prefab_GameMap,
        AssetBundleType_Prefab_GameWater,

        AssetBundleType_Txt_MapData,

        AssetBundleType_Texture_Car,
        AssetBundleType_Texture_City,
        AssetBundleType_Texture_Event,
        AssetBundleType_Texture_HeadIcons,
        AssetBundleType_Texture_Item,
        AssetBundleType_Texture_Language,
        AssetBundleType_Texture_MailInfoImage,
        AssetBundleType_Texture_Planes,
        AssetBundleType_Texture_WorldLand,
    }


    /// <summary>
    /// Gives each ABT value its project-relative resource folder. Names are kept exactly as
    /// written.
    /// </summary>
    public static Dictionary<ABT, string> TypePathDic = new Dictionary<ABT, string>()
    {
        { ABT.AssetBundleType_Prefab_GameMap, "Resources/GameMap"},
        { ABT.AssetBundleType_Prefab_GameWater, "Resources/GameWater"},



        { ABT.AssetBundleType_Txt_MapData, "Resources/MapData"},

        { ABT.AssetBundleType_Texture_Car, "Resources/Textures/Car"},
        { ABT.AssetBundleType_Texture_City, "Resources/Textures/City"},
        { ABT.AssetBundleType_Texture_Event, "Resources/Textures/Event"},
        { ABT.AssetBundleType_Texture_HeadIcons, "Resources/Textures/HeadIcons"},
        { ABT.AssetBundleType_Texture_Item, "Resources/Textures/Item"},
        { ABT.AssetBundleType_Texture_Language, "Resources/Textures/Language"},
        { ABT.AssetBundleType_Texture_MailInfoImage, "Resources/Textures/MailInfoImage"},
        { ABT.AssetBundleType_Texture_Planes, "Resources/Textures/Planes"},
        { ABT.AssetBundleType_Texture_WorldLand, "Resources/Textures/WroldLand"},
    };

    /// <summary>
    /// Each constant is a distinct power of two, so any set of types fits in one long as a bit
    /// mask.
    /// </summary>
    public static long CS_AssetBundleType_Prefab_GameMap = 2;
    public static long CS_AssetBundleType_Prefab_GameWater = 4;

    public static long CS_AssetBundleType_Txt_MapData = 8;

    public static long CS_AssetBundleType_Texture_Car = 16;
    public static long CS_AssetBundleType_Texture_City = 32;
    public static long CS_AssetBundleType_Texture_Event = 64;
    public static long CS_AssetBundleType_Texture_HeadIcons = 128;
    public static long CS_AssetBundleType_Texture_Item = 256;
    public static long CS_AssetBundleType_Texture_Language = 512;
    public static long CS_AssetBundleType_Texture_MailInfoImage = 1024;
    public static long CS_AssetBundleType_Texture_Planes = 2048;
    public static long CS_AssetBundleType_Texture_Ships = 4096;
    public static long CS_AssetBundleType_Texture_WorldLand = 8192;
    public static long CS_AssetBundleType_Texture_ZDPlanes = 16384;
    /// <summary>
    /// Bits 1 through 14 are set and bit 0 is clear: 2+4+…+16384 = 2^15 − 2 = 32766. Ships and
    /// ZDPlanes are included here but have no ABT value.
    /// </summary>
    public static long CS_ALL = CS_AssetBundleType_Prefab_GameMap
                                    | CS_AssetBundleType_Prefab_GameWater
                                    | CS_AssetBundleType_Txt_MapData

                                    | CS_AssetBundleType_Texture_Car
                                    | CS_AssetBundleType_Texture_City
                                    | CS_AssetBundleType_Texture_Event
                                    | CS_AssetBundleType_Texture_HeadIcons
                                    | CS_AssetBundleType_Texture_Item
                                    | CS_AssetBundleType_Texture_Language
                                    | CS_AssetBundleType_Texture_MailInfoImage
                                    | CS_AssetBundleType_Texture_Planes
                                    | CS_AssetBundleType_Texture_Ships
                                    | CS_AssetBundleType_Texture_WorldLand
                                    | CS_AssetBundleType_Texture_ZDPlanes;
    /// <summary>
    /// Bytes moved per Read/Write call in the copy loops below.
    /// </summary>
    private const int BUFF_SIZE = 65535;

    /// <summary>
    /// These are filled in Awake on the main thread, so the update thread reads only these strings
    /// and touches no Application properties.
    /// </summary>
    public static string StreamingAssetPath = string.Empty;
    public static string CachePath = string.Empty;
    public static string DestPath = string.Empty;
    /// <summary>
    /// Returns DestPath plus "/assetsBundle//" and creates that folder first if it does not exist.
    /// </summary>
    private string GetDestPathBundlePath()
    {

        return SafeGetDirectory(DestPath + "/assetsBundle//");
    }

    /// <summary>
    /// Pairs the key a bundle will be stored under in mResourcesMap with the .ab file it is read
    /// from.
    /// </summary>
    private class KeyFilePath
    {
        public string key = string.Empty;
        public string filePath = string.Empty;
        public KeyFilePath(string key, string filePath)
        {
            this.key = key;
            this.filePath = filePath;
        }
    }

    /// <summary>
    /// Creates the folder when missing and returns the same string, so callers can use the result
    /// as a path right away.
    /// </summary>
    static string SafeGetDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return path;
    }
    /// <summary>
    /// Holds the last instance to run Awake; OnDestroy clears it back to null.
    /// </summary>
    private static AssetBundleLoadManager mUpdateManager;
    public static AssetBundleLoadManager Instance { get { return mUpdateManager; } }

    /// <summary>
    /// Runs before Start, so every path is set before the update thread reads it.
    /// </summary>
    void Awake()
    {
        mUpdateManager = this;
        StreamingAssetPath = Application.dataPath;
        CachePath = Application.temporaryCachePath + "/cache";
        DestPath = Application.temporaryCachePath + "/data";
    }

    void Start()
    {
        ifDownLoad = true;
        StartUpdateAssetBundle();
    }

    /// <summary>
    /// The whole update runs on a new thread and this call returns at once. Progress is visible
    /// only through ifDownLoad.
    /// </summary>
    public void StartUpdateAssetBundle()
    {
        new Thread(StartUpdateAssetbundleFiles).Start();
    }

    /// <summary>
    /// Empties the cache folder, copies in the version file, then copies in each md5 list it names.
    /// The parsed version data is returned so the caller knows the full list of bundle folders.
    /// </summary>
    private DataPro DownloadVersionTxt()
    {
        if (Directory.Exists(CachePath))
        {
            DeleteDir(CachePath);
        }
        NetToLocalTest(downloadVersionFileUrl, CachePath + @"/" + FileName_AssetbundleVersion);
       
        DataPro properties = new DataPro(CachePath + @"/" + FileName_AssetbundleVersion);
        foreach (var pair in properties.keyAndValue)
        {
            // Each md5 list sits in a subfolder named after its key without the suffix. For
            // example "Car-md5.txt" is read from <md5 root>/Car/Car-md5.txt and written to
            // <cache>/Car-md5.txt.
            string orgPath = downloadMd5FileBaseUrl + @"/" + pair.Key.Substring(0, pair.Key.Length - FileSuffix_Md5.Length) + @"/" + pair.Key;
            string destPath = CachePath + @"/" + pair.Key;
            NetToLocalTest(orgPath, destPath);
        }


        return properties;
    }

    /// <summary>
    /// The version file in DestPath marks a complete data folder. It is deleted before reconciling
    /// and written again only as the last step, so an interrupted pass leaves none behind and the
    /// next run starts from scratch.
    /// </summary>
    public void StartUpdateAssetbundleFiles()
    {
        GameDebug.Log("StartUpdateAssetbundleFiles..");

        if (!Directory.Exists(DestPath))
        {
            Directory.CreateDirectory(DestPath);
        }
        if (!Directory.Exists(CachePath))
        {
            Directory.CreateDirectory(CachePath);
        }
        if (!Directory.Exists(StreamingAssetPath))
        {
            Directory.CreateDirectory(StreamingAssetPath);
        }
        //从线上下载haspcnt 文件到Cache文件中
        DataPro netVersion = DownloadVersionTxt();

        //如果字节点位置没有haspcnt
        if (!File.Exists(DestPath + @"/" + FileName_AssetbundleVersion))
        {
            // With no version file in DestPath, the data folder is treated as invalid and rebuilt.
            GameDebug.Log("destPath 不存在 " + FileName_AssetbundleVersion);

            //重新来过
            DeleteDir(DestPath);

            // Without a local version file either, every file listed in every cached md5 list is
            // copied from the bundle root. The method then returns early and skips the md5 check
            // below.
            if (!File.Exists(StreamingAssetPath + @"/" + FileName_AssetbundleVersion))
            {
                GameDebug.Log("satPath 不存在 " + FileName_AssetbundleVersion + "需要从服务器 下载所有资源");

                //遍历线上所有version
                foreach (var pair in netVersion.keyAndValue)
                {
                    string pathName = pair.Key.Substring(0, pair.Key.Length - FileSuffix_Md5.Length);
                    DataPro netMd5 = new DataPro(CachePath + @"/" + pair.Key);
                
                    foreach(var netPair in netMd5.keyAndValue)
                    {
                        NetToLocalTest(downloadAbFileBaseUrl +@"/" + pathName + @"/" + netPair.Key, DestPath +@"/" + pathName + @"/" + netPair.Key);
                    }
                }
                NetToLocalTest(downloadVersionFileUrl, DestPath + @"/" + FileName_AssetbundleVersion); //第二句代码不能缺少，非常重要

                ifDownLoad = false;
                return;
            }
            else
            {
                

                //当前的内网环境 则 将satPath的资源拷贝到 destPath 预加载资源
                GameDebug.Log("satPath 存在 " + FileName_AssetbundleVersion + " 拷贝所有资源到 destPath");

                //satPath 文件夹名称
                List<string> satTypes = GetAllDicStr(StreamingAssetPath, false, "*");
                // Copies each subfolder of the local asset folder into the same-named folder under
                // DestPath. The names come from GetLastPatternName with a backslash pattern, so
                // these paths assume backslash separators.
                satTypes.ForEach(dic =>
                {
                    List<string> files = GetAllFilesStr(dic, false, "*.*");
                    files.ForEach(file =>
                    {
                        string type = GetLastPatternName(dic, @"\");
                        StreamPathToDest(GetLastPatternName(dic, @"\") + @"\" + GetLastPatternName(file, @"\"), DestPath + @"/" + type + @"/" + GetLastPatternName(file, @"\"));
                    });
                });

                //satPath 文件
                List<string> files1 = GetAllFilesStr(StreamingAssetPath, false, "*.*");
                files1.ForEach((item) =>
                {
                    StreamPathToDest(GetLastPatternName(item, @"\"), DestPath + @"/" + GetLastPatternName(item, @"\"));
                });
            }
        }
        //如果字节点位置有haspcnt
        else
        {
            GameDebug.Log("destPath 存在 " + FileName_AssetbundleVersion);

            if (File.Exists(StreamingAssetPath + @"/" + FileName_AssetbundleVersion))
            {
                GameDebug.Log("satPath 存在 " + FileName_AssetbundleVersion);
                DataPro satPro = new DataPro(StreamingAssetPath + @"/" + FileName_AssetbundleVersion);
                DataPro destPro = new DataPro(DestPath + @"/" + FileName_AssetbundleVersion);
                List<string> keys = new List<string>(satPro.keyAndValue.Keys);
                // The predicate has a side effect: a key missing from the DestPath version is
                // added to destPro with the local value. A key is selected when it is new or its
                // local number is higher, for example a local 3 against a DestPath 2. Both values
                // must parse as int.
                List<string> overKeys = keys.FindAll((item) =>
                {
                    if (!destPro.keyAndValue.ContainsKey(item))
                    {
                        destPro.keyAndValue.Add(item, satPro.keyAndValue[item]);
                        return true;
                    }
                    else
                        return int.Parse(satPro.keyAndValue[item]) > int.Parse(destPro.keyAndValue[item]);
                });
                // Writes the merged version data, which now includes any key added by the
                // predicate above.
                destPro.Output();

                //将satPath里面version>destpath目录文件拷贝到destpath(预加载资源)
                overKeys.ForEach(type =>
                {
                    // Every selected folder is deleted and copied again in full from the local
                    // asset folder.
                    string type1 = type.Substring(0, type.LastIndexOf(FileSuffix_Md5));
                    if (Directory.Exists(DestPath + @"/" + type1))
                    {
                        DeleteDir(DestPath + @"/" + type1);
                    }
                    List<string> files = GetAllFilesStr(StreamingAssetPath + @"/" + type1, false, "*.*");
                    files.ForEach(file =>
                    {
                        StreamPathToDest(type1 + @"\" + GetLastPatternName(file, @"\"), DestPath + @"/" + type1 + @"/" + GetLastPatternName(file, @"\"));
                    });
                });
            }
            else
            {
                GameDebug.Log("satPath 不存在 " + FileName_AssetbundleVersion);
            }
        }
        //最后解压之前
        if (File.Exists(DestPath + @"/" + FileName_AssetbundleVersion))
            File.Delete(DestPath + @"/" + FileName_AssetbundleVersion);

        //删除资源目录、解压版本目录，如果线上资源目录文件或版本文件替换单个热更文件
        //删除文件夹
        List<string> netKeys = new List<string>(netVersion.keyAndValue.Keys);

        //AB的文件夹目录--netKeys 去掉-md5.txt 
        for (int i = 0; i < netKeys.Count; i++)
        {
            // Turns each version key into its folder name. The version file in DestPath is already
            // deleted at this point, so any failure from here on leads to a rebuild on the next
            // run.
            string type = netKeys[i].Substring(0, netKeys[i].LastIndexOf(FileSuffix_Md5));
            netKeys[i] = type;
        }
            
		//停之前下载到的文件--destType
        List<string> destTypes = GetAllDicStr(DestPath, false, "*");
        for (int i = 0; i < destTypes.Count; i++)
        {
            string type = GetLastPatternName(destTypes[i], @"\");
            destTypes[i] = type;
        }

        
        //(1) destPath新增目录-- createDir
        List<string> addKeys = netKeys.FindAll((item) => { return destTypes.Contains(item) == false; });
        // Creates a folder for each name listed online but not found in DestPath. Its files are
        // downloaded by the md5 pass below.
        addKeys.ForEach((string type) =>
        {
            if (Directory.Exists(DestPath + @"/" + type))
            {
                DeleteDir(DestPath + @"/" + type);
            }
            if (!Directory.Exists(DestPath + @"/" + type))
            {
                GameDebug.Log("destPath新增目录 " + type);
                Directory.CreateDirectory(DestPath + @"/" + type);
            }
        });

      
       
        //(2)交集-- replace next up
        //(3)删除目录destTypes -- deleteDir
        List<string> removeKeys = destTypes.FindAll((item) => { return netKeys.Contains(item) == false; });
        // Deletes folders in DestPath that the version file no longer lists. The folder is first
        // passed to DeleteDir, then removed itself.
        removeKeys.ForEach((type) =>
        {
            if (Directory.Exists(DestPath + @"/" + type))
            {
                DeleteDir(DestPath + @"/" + type);
                Directory.Delete(DestPath + @"/" + type);
            }
        });

        //当在destPath和分发的目录版本正好一致的时候 检查每个目录中的文件是否一致
        GameDebug.Log("对比 netVersion 和 destVersion 文件目录是否一致");

        
        List<string> destGetTypes = GetAllDicStr(DestPath, false, "*");
        for (int i = 0; i < destGetTypes.Count; i++)
        {
            string type = GetLastPatternName(destGetTypes[i], @"\");
            destGetTypes[i] = type;
        }

        // Both lists are sorted so they can be compared position by position. Equal counts plus
        // equal names at every index mean the same set of folders.
        destGetTypes.Sort();
        netKeys.Sort();

        bool ifSameDir = true;

        if (destGetTypes.Count != netKeys.Count)
        {
            ifSameDir = false;
        }
        else
        {
            for (int i = 0; i < netKeys.Count; i++)
            {
                if (destGetTypes[i] == null)
                {
                    ifSameDir = false;
                    break;
                }
                else
                {
                    if (!(netKeys[i].Equals(destGetTypes[i])))
                    {
                        ifSameDir = false;
                        break;
                    }
                }
            }
        }

        // On a mismatch the pass stops. No version file is written and ifDownLoad stays true.
        if (!ifSameDir)
        {
            Debug.LogError("netVersion 和 destVersion目录不一样");
            return;
        }

        GameDebug.Log("netVersion 和 destVersion 目录一致");
        for (int i = 0; i < netKeys.Count; i++)
        {
            //遍历线上文件夹中的md5一致性 发现不一致那么删除DestPath的线上文件夹重新下载
            DataPro abFilePro = new DataPro(CachePath + @"/" + netKeys[i] + FileSuffix_Md5);
            // The cached md5 list for this folder maps each file name to its expected md5 string.
            List<string> abFiles = new List<string>(abFilePro.keyAndValue.Keys);

            List<string> destFiles = GetAllFilesStr(DestPath + @"/" + netKeys[i] + "/", false, "*.*");
            for (int j = 0; j < destFiles.Count; j++)
            {
                string type = GetLastPatternName(destFiles[j], @"\");
                destFiles[j] = type;
            }

            //destPath 某种种类的 需要更新的资源文件
            List<string> needUpdateFiles = new List<string>();

            //destPath 某种种类的 需要删除的资源文件
            List<string> needRemoveFiles = destFiles.FindAll((item) => {
                // For example, the list names a, b and d and the folder holds a, b and c. If b's
                // md5 differs, this step selects b and c for removal and queues b for update, and
                // the next step adds d.
                if (!abFiles.Contains(item))
                {
                    Debug.LogError("abFiles 不包含文件 " + item + " 需要删除");
                    return true;
                }

                //遍历destPath 中的资源 若与网上不同则放入needRemoveFile
                if (!GetFileMd5(DestPath + @"/" + netKeys[i] + @"/" + item).Equals(abFilePro.keyAndValue[item]))
                {
                    Debug.LogError("文件 " + item + "md5值不一样 需要更新");
                    needUpdateFiles.Add(item);
                    return true;
                }
                return false;
            });

            //遍历netKeys[i]种类的文件每一个 若目标目录destPath 不包含其中的文件则更新
            needUpdateFiles.AddRange(abFiles.FindAll((item) => {
                // Files listed online but absent locally are downloaded as well.
                if (!destFiles.Contains(item))
                {
                    Debug.LogError("destFiles 不包含文件 " + item + " 需要更新");
                    return true;
                }
                return false;
            }));

            //一一删除注意路径
            for (int j = 0; j < needRemoveFiles.Count; j++)
            {
                string filePath = DestPath + @"/" + netKeys[i] + @"/" + needRemoveFiles[j];
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }



            // Each queued file is deleted, then copied again from the bundle root into the same
            // folder name.
            for (int j = 0; j < needUpdateFiles.Count; j++)
            {
                string filePath = DestPath + @"/" + netKeys[i] + @"/" + needUpdateFiles[j];
                if (File.Exists(filePath))
                    File.Delete(filePath);

                NetToLocalTest(downloadAbFileBaseUrl + @"/" + netKeys[i] + @"/" + needUpdateFiles[j], DestPath + @"/" + netKeys[i] + @"/" + needUpdateFiles[j]);
            }
        }

        // Writing the version file last marks DestPath as complete.
        NetToLocalTest(downloadVersionFileUrl, DestPath + @"/" + FileName_AssetbundleVersion);

        ifDownLoad = false;
    }

    void OnDestroy()
    {
        mUpdateManager = null;
    }

    #region 拷贝
    /// <summary>
    /// Copies one file to destPath through GetStreamAssetFile, and does so only when that call
    /// returns a stream. An existing target is replaced, and the parent folder is created from the
    /// text before the last "/".
    /// </summary>
    private void StreamPathToDest(string orgPath, string destPath)
    {
        string _fileName = orgPath.Substring(orgPath.LastIndexOf('\\') + 1);
            
        Stream _org = GetStreamAssetFile(orgPath);
            
        if (_org != null)
        {
            if (File.Exists(destPath))
            {
                File.Delete(destPath);
            }
            // destPath must contain "/", or LastIndexOf returns −1 and Substring throws.
            string _dir = destPath.Substring(0, destPath.LastIndexOf("/"));
            if (!Directory.Exists(_dir))
            {
                Directory.CreateDirectory(_dir);
            }
            FileStream _output = new FileStream(destPath, FileMode.Create);
            byte[] _buffer = new byte[BUFF_SIZE];
            int _len = 0;
            float _fileLength = Mathf.Max(1, _org.Length);
            float _posnow = 0.0f;
            while ((_len = _org.Read(_buffer, 0, BUFF_SIZE)) != 0)
            {
                _output.Write(_buffer, 0, _len);
                _posnow += _len;
            }
            _org.Close();
            _output.Close();
            _org.Dispose();
            _output.Dispose();
        }
    }

    /// <param name="testUrl">Test URL.</param>
    /// <param name="localPath">Local path.</param>
    private void NetToLocalTest(string testUrl, string localPath)
    {
        // Copies a file from a path to localPath with the same delete, create-folder and
        // buffered-copy steps. This is the copy every update step uses.
        Stream _org = null;
        try
        {
            _org = new FileStream(testUrl, FileMode.Open, FileAccess.Read);
           
        }
        catch (Exception er)
        {
            // Any failure to open the source comes back as a new Exception naming the path. It
            // escapes the update thread's method before ifDownLoad is cleared.
            throw new Exception("org file not found :" + testUrl);
        }

        //拿文件流  fileStream 流文件存在
        if (_org != null)
        {
            //输出流文件存在 测删除  
            if (File.Exists(localPath))
            {
                File.Delete(localPath);
            }
            //输出路径是否存在
            string _dir = localPath.Substring(0, localPath.LastIndexOf("/"));
            if (!Directory.Exists(_dir))
            {
                Directory.CreateDirectory(_dir);
            }
            //创建输出流
            FileStream _output = new FileStream(localPath, FileMode.Create);
            byte[] _buffer = new byte[BUFF_SIZE];
            int _len = 0;
            float _fileLength = Mathf.Max(1, _org.Length);
            float _posnow = 0.0f;
            while ((_len = _org.Read(_buffer, 0, BUFF_SIZE)) != 0)
            {
                _output.Write(_buffer, 0, _len);
                _posnow += _len;
            }
            _org.Close();
            _output.Close();

            _org.Dispose();
            _output.Dispose();
        }

    }
    /// <summary>
    /// 沙盒数据拷贝
    /// </summary>
    /// <param name="streamPath"></param>
    private Stream GetStreamAssetFile(string streamPath)
    {
        Stream _org = null;
        try
        {
        }
        catch (Exception ex)
        {
            throw new Exception("org file not found :" + streamPath);
        }
        return _org;
    }
       /// <summary>
        /// 从网络获取资源
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cachePath"></param>
    private void NetToCachePath(string url, string cachePath)
        {
            try
            {
                // The tick-count query string makes each request URL unique, which keeps HTTP
                // caches from serving an older copy.
                url += string.Format("?t={0}", DateTime.Now.Ticks);

                string _filename = cachePath.Substring(cachePath.LastIndexOf("/") + 1);

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                // Each read or write on the response stream may take up to 10 seconds. Getting the
                // response may take up to 6 seconds.
                req.ReadWriteTimeout = 10 * 1000;
                req.Timeout = 6000;

                WebResponse resp = req.GetResponse();
                Stream _org = resp.GetResponseStream();


                if (File.Exists(cachePath))
                {
                    File.Delete(cachePath);
                }
                FileStream _output = new FileStream(cachePath, FileMode.Create);
                byte[] _buffer = new byte[BUFF_SIZE];
                int _len = 0;
                long _fileLength = Math.Max(1, resp.ContentLength);
                long _posnow = 0;
                while ((_len = _org.Read(_buffer, 0, BUFF_SIZE)) != 0)
                {
                    _output.Write(_buffer, 0, _len);
                    _posnow += _len;
                   
                }
                _org.Close();
                _output.Close();
                resp.Close();

                _org.Dispose();
                _output.Dispose();
            }
            catch (Exception ex)
            {
            }
        }
    #endregion




    #region load asset bundle
    /// <summary>
    /// Starts the load coroutine on this MonoBehaviour. onFinish runs on the main thread once every
    /// queued bundle has been processed.
    /// </summary>
    public void LoadAssetBundle(long value, Action onFinish)
    {
        StartCoroutine(DoLoadAssetBundle(value, onFinish));
    }

    /// <summary>
    /// Works in order: unload the listed keys, release unused assets and collect garbage, then load
    /// each key one at a time, waiting for each to finish. Each yield of 1 spreads the work over
    /// frames.
    /// </summary>
    IEnumerator DoLoadAssetBundle(long value, Action onFinish)
    {
        List<string> loadList = new List<string>();
        List<string> unLoadList = new List<string>();

        yield return 1;

        for (int i = 0; i < unLoadList.Count; i++)
        {
            UnLoadResources(unLoadList[i]);
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();

        yield return 1;
        for (int i = 0; i < loadList.Count; i++)
        {
            yield return StartCoroutine(LoadResources(loadList[i]));
        }

        yield return 1;
        GameDebug.Log("所有资源加载完毕！ 开始执行 onFinis");
        foreach (var key in mResourcesMap.Keys)
        {
            GameDebug.Log("key == " + key+" assetBundle == "+ mResourcesMap[key].name);
        }

        if (onFinish != null)
        {
            onFinish();
        }
    }

    /// <summary>
    /// Removes every entry whose key starts with the given text, which covers both a single-package
    /// key and all of its "key-file" entries. Unload(true) also destroys objects already loaded
    /// from each bundle, and null placeholders are left in the map.
    /// </summary>
    private void UnLoadResources(string key)
    {
        if (mResourcesMap.Keys.Count == 0)
            return;

        List<string> mResourcesMapKeys = new List<string>(mResourcesMap.Keys);
        List<string> removeList = mResourcesMapKeys.FindAll((item) =>
        {
            // StartsWith already matches an equal key, and any other key with the same prefix also
            // matches, for example "Item" matches "ItemIcons".
            return item.Equals(key) || item.StartsWith(key);
        });
        for (int i = 0; i < removeList.Count; i++)
        {
            if (mResourcesMap.ContainsKey(removeList[i]) && mResourcesMap[removeList[i]] != null)
            {
				mResourcesMap[removeList[i]].Unload(true);
                mResourcesMap.Remove(removeList[i]);
            }
        }
    }

    /// <summary>
    /// Unloads and removes only the exact key. ifTrue is passed to Unload to choose whether loaded
    /// objects are destroyed as well.
    /// </summary>
    public void UnloadAllResources(string unloadKey, bool ifTrue)
    {
        if (mResourcesMap.ContainsKey(unloadKey))
        {
            mResourcesMap[unloadKey].Unload(ifTrue);
            mResourcesMap.Remove(unloadKey);
        }
    }

    /// <summary>
    /// Decides which bundle files in the DestPath folder still need loading, then loads them one
    /// after another.
    /// </summary>
    IEnumerator LoadResources(string key)
    {
        List<KeyFilePath> needLoadKeys = new List<KeyFilePath>();
        // A folder with exactly one .ab file is stored under the folder name alone, so that
        // GetFiles index 0 always exists.
        if (ifOnePackage(key))
        {
            if (mResourcesMap.ContainsKey(key))
            {
                yield break;
            }

            DirectoryInfo dic = new DirectoryInfo(DestPath + @"/" + key);

            string fileName = string.Empty;
            string filePath = string.Empty;
            fileName = (dic.GetFiles("*.ab", SearchOption.TopDirectoryOnly))[0].Name;
            filePath = DestPath + @"/" + key + @"/" + fileName;
           
            needLoadKeys.Add(new KeyFilePath(key, filePath));
        }
        else
        {
            string _path = DestPath + @"/" + key;
            if (!Directory.Exists(_path))
            {
                Debug.LogError("in LoadResource 不存在 " + _path + "这个文件夹");
                yield break;
            }

            DirectoryInfo dic = new DirectoryInfo(_path);
            FileInfo[] files = dic.GetFiles("*.ab", SearchOption.TopDirectoryOnly);
            List<string> fileNames = new List<string>();
            for (int i = 0; i < files.Length; i++)
            {
                fileNames.Add(files[i].Name.Substring(0, files[i].Name.LastIndexOf(".ab")));
            }
            for (int k = 0; k < fileNames.Count; k++)
            {
                // For example, a folder "Item" holding sword.ab and shield.ab produces the keys
                // "Item-sword" and "Item-shield". Keys already in the map are skipped.
                string resourceKey = key + "-" + fileNames[k];
                if (mResourcesMap.ContainsKey(resourceKey))
                {
                    continue;
                }
                needLoadKeys.Add(new KeyFilePath(resourceKey, DestPath + "/" + key + "/" + fileNames[k] + ".ab"));
            }

            // This is reached when every bundle in the folder is already loaded or the folder has
            // no .ab files.
            if (needLoadKeys.Count <= 0)
            {
                yield break;
            }

        }
        yield return 1;
        for (int i = 0; i < needLoadKeys.Count; i++)
        {
            yield return StartCoroutine(StartWWW(needLoadKeys[i]));
        }
    }

    /// <summary>
    /// Reads one bundle through a file URL and stores it under kp.key. A missing file is skipped
    /// without any entry.
    /// </summary>
    IEnumerator StartWWW(KeyFilePath kp)
    {
        string path = kp.filePath;


        if (!File.Exists(path))
        {
            yield break;
        }

        // The null placeholder makes ContainsKey true during the load, so LoadResources skips this
        // key if it is requested again. Add would throw if the key were already present.
        mResourcesMap.Add(kp.key, null);
        int _version = 1;
		string url = path;
        // The bundle is read straight from the file, so a file replaced on disk under the same
        // path is picked up on the next load.
        WWW www = new WWW("file:///" + url);
        yield return www;
        // On error the placeholder is removed, so a later call can try again.
        if (www.error != null)
        {
            Debug.LogError("www读取错误！ 文件为 "+ kp.filePath);
            mResourcesMap.Remove(kp.key);
        }
        else
        {
            GameDebug.Log("mResourcesMap添加 assetBundle key == " + kp.key+" assetBundle == "+ kp.filePath);
            mResourcesMap[kp.key] = www.assetBundle;
        }
    }

    /// <summary>
    /// True only when the folder exists and holds exactly one .ab file. A missing or empty folder
    /// logs an error and returns false.
    /// </summary>
    private bool ifOnePackage(string type)
    {
        string _path = DestPath + "/" + type;
        if (!Directory.Exists(_path))
        {
            Debug.LogError("in ifOnePackage 不存在 " + _path + " 这个文件夹");
            return false;
        }
        DirectoryInfo dic = new DirectoryInfo(_path);
        FileInfo[] files = dic.GetFiles("*.ab", SearchOption.TopDirectoryOnly);
        if (files.Length == 0)
        {
            Debug.LogError("路径 " + _path + " 下面没有文件");
            return false;
        }
        return files.Length == 1;
    }

    /// <summary>
    /// Uses the same key rule as LoadResources. In a multi-file folder sName therefore names both
    /// the .ab file without its extension and the asset inside it.
    /// </summary>
    public T GetResources<T>(string type, string sName) where T : UnityEngine.Object
    {
        string key = ifOnePackage(type) ? type : type + "-" + sName;

        // An asset is loaded only when its key is mapped and the bundle contains sName. Otherwise
        // an error is logged and null is returned.
        if (mResourcesMap.ContainsKey(key) && mResourcesMap[key].Contains(sName))
        {
            UnityEngine.Object obj = mResourcesMap[key].LoadAsset(sName, typeof(T));
            GameDebug.Log("mResourcesMap loadAsset " + sName + "结束");
            return obj as T;
        }
        Debug.LogError(string.Format("can not found \"{0}\" from res \"{1}\"", sName, type));
        return null;
    }
    #endregion
}
