/*
 * BundleConfig keeps static paths and file names for a local cache of downloaded bundles, and an
 * in-memory map from asset name to MD5 for pending updates that is saved as "name$md5" text lines.
 * Its file helpers resolve every path against LOCAL_RESOURCE_PATH, which stays empty until a
 * BundleConfig instance is constructed. DependControl loads a dependency tree from XML text into
 * nested DependInfo dictionaries, can save it back as XML, and walks it to collect leaf bundles or
 * every asset linked through shared children. Over_bw empties the tree after saving, so Begin_bw
 * must load it again before further lookups.
 */
using System.IO;
using System.Text;
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class BundleConfig
{
    //入口
    public static string LOCAL_RESOURCE_PATH = string.Empty;//沙盒路径
    public static string STEAMASSET_PATH = string.Empty;	//jar or www

    public static string ServerVersionUrl = string.Empty;
    public static string ServerLevelUrl = string.Empty;

    public const string DataMd5FileName = "dataMD5.ab";
    public const string TextDataMd5FileName = "textdataMD5.ab";
    public const string ResMd5FileName = "resMD5.ab";
    public const string ResDependName = "ResDepend.ab";
    public const string DependFileName = "bundleDepend.ab";
    public const string DataFileName = "data.ab";
    public const string DataTransFileName = "textdata.ab";
	public const string CanUpdateResMD5 = "canupdateresMD5.ab.txt";
	public const string UpdatedResMD5 = "UpdatedResMD5.ab.txt";
    public const string CAN_UPDATE_RES_PATH = "CanUpdateRes";
    public const string CanUpdateResMd5FileName = CAN_UPDATE_RES_PATH + "/" + ResMd5FileName;
    // 下载超时: seconds a download may go without progress before it counts as failed
    public const float downFileTimeOut = 10f;
	public static int MINI_CLIENT = 0;

	public static Dictionary<string, string> CanUpdateResMd5Dic = new Dictionary<string, string>();

    /// <summary>
    /// Reads the client bundle config once and fills the static fields. The cache path read from
    /// the config is afterwards replaced by the persistent data path plus "/", so only that value
    /// stays in effect.
    /// </summary>
    public BundleConfig()
    {
        GameConfig BundleCfg = new GameConfig("ClientConfig/BundleConfig",true);			
		LOCAL_RESOURCE_PATH = BundleCfg.GetString("android_cache_path", string.Empty);
        STEAMASSET_PATH = "jar:file://" + Application.dataPath + BundleCfg.GetString("android_bundle_url", string.Empty);
		
        ServerVersionUrl = BundleCfg.GetString("android_update_server", string.Empty);
        ServerLevelUrl = BundleCfg.GetString("android_levelupdate_server", string.Empty);

        //入口
        LOCAL_RESOURCE_PATH = Application.persistentDataPath + "/";

		GUIDebugger.AddDebugString("LOCAL_RESOURCE_PATH = " + LOCAL_RESOURCE_PATH);
		// 0 is passed as the fallback when the key is absent.
		MINI_CLIENT = BundleCfg.GetInteger("isMiniClient", 0);
    } 

	// 重写 canupdateresMD5.ab.txt.
	public static void WriteTOCanUpdateTxt()
	{
		// Joins the entries with CRLF and puts no separator before the first one, so {a:1, b:2}
		// gives "a$1\r\nb$2". WriteLine then adds one trailing newline. The StreamWriter
		// overwrites the file, so the file mirrors the dictionary exactly, and an empty dictionary
		// leaves just a newline.
		StringBuilder sb = new StringBuilder();
		int count = 0;
		foreach( KeyValuePair<string, string> kv in CanUpdateResMd5Dic )
		{
			if( count > 0 )
			{
				sb.Append( "\r\n" );
			}
			sb.Append(kv.Key + "$" + kv.Value);
			count++;
		}
		StreamWriter sw = new StreamWriter(LOCAL_RESOURCE_PATH + CanUpdateResMD5);
		sw.WriteLine(sb.ToString());
		sw.Flush();
		sw.Close();		
	}

	public static void DeleteFile( string filePath )
	{	
		GameDebug.Log("若有有的话 删除 " + filePath );
		// An ".asset" suffix is mapped to ".ab", so "ui/x.asset" removes "ui/x.ab". Names without
		// it are used as given, and a missing file is skipped silently.
		FileInfo fi = new FileInfo(LOCAL_RESOURCE_PATH + filePath.Replace(".asset", ".ab"));
		if (fi.Exists)
		{
			fi.Delete();
		}
	}
    /// <summary>
    /// 把bytes写入本地下载的文件中
    /// </summary>
    /// <param name="bytes">bytes</param>
    /// <param name="filePath">资源路径</param>
    public static void WriteFile(byte[] bytes, string filePath)
    {
        GameDebug.Log("写入文件 " + filePath);
		try
		{
		        string tempPath = GeneralPathFactory.FormatPath( LOCAL_RESOURCE_PATH + filePath );
		        // The directory is everything before the last '/' of the formatted path. A path
		        // with no '/' makes LastIndexOf return -1, so Substring throws, and that exception
		        // lands in the catch below.
		        string dirPath = tempPath.Substring(0, tempPath.LastIndexOf('/'));
                DirectoryInfo dir = new DirectoryInfo(dirPath);
		        if (!dir.Exists)
                {
		            dir.Create();
		        }
		        // Create truncates an existing file, so the file holds exactly the new bytes.
		        FileStream fileStream = new FileStream(LOCAL_RESOURCE_PATH + filePath, FileMode.Create, FileAccess.ReadWrite);
		        fileStream.Write(bytes, 0, bytes.Length);
		        fileStream.Flush();
		        fileStream.Close();
		}
		catch( Exception e )
		{
			// Failures are only logged, never rethrown, so a caller gets no signal that the bytes
			// were not written. Environment 2 logs through GameDebug and every other environment
			// through Debug.LogError. The message is also posted through GameFps when an instance
			// exists.
			if ( GamePlayerConfig.ClientEnvironment == 2 )
			{
      			GameDebug.Log( "BundleConfig write file (" + filePath + ") error : " + e.ToString() );	
			}
			else
			{
      			Debug.LogError( "BundleConfig write file (" + filePath + ") error : " + e.ToString() );	
			}
			if( GameFps.GetInstance() != null )
    		{
      			GameFps.GetInstance().logPost( "BundleConfig write file (" + filePath + ") error : " + e.ToString() );	
    		}
		}		
    }

	/// <summary>
	/// Appends one "name$md5" line in the same format that WriteTOCanUpdateTxt produces, and
	/// creates the file if it is absent. The parent directory is not created here, so it must
	/// already exist.
	/// </summary>
	public static void WriteFileLine(string filePath, string assetName, string md5)
    {
        GameDebug.Log("写入文件 " + filePath);
        string tempPath = GeneralPathFactory.FormatPath(LOCAL_RESOURCE_PATH + filePath);

        StreamWriter sw = null;
        if (!File.Exists(tempPath))
        {
            sw = File.CreateText(tempPath);
        }
        else
        {
            sw = File.AppendText(tempPath);
        }
        sw.WriteLine(assetName + "$" + md5);
        sw.Flush();
        sw.Close();
    }

	/// <summary>
	/// Returns the removed MD5, or null when the name is not pending. The text file is rewritten
	/// only when an entry was actually removed.
	/// </summary>
	public static string DeleteCanUpdateFileLineByName( string assetName )
	{
		GameDebug.Log( "-----------------DeleteCanUpdateFileLineByName : " + assetName + "   CanUpdateResMd5Dic : " + CanUpdateResMd5Dic.Count );
		if( CanUpdateResMd5Dic != null && CanUpdateResMd5Dic.ContainsKey( assetName ) )
		{
			string tmpMD5 = CanUpdateResMd5Dic[assetName];
			CanUpdateResMd5Dic.Remove( assetName );
			WriteTOCanUpdateTxt();
			return tmpMD5;
		}
		return null;
	}

	/// <summary>
	/// Requires an exact key match. Null or empty names return false.
	/// </summary>
	public static bool NeedUpdateAssetBundle( string assetNamePath )
	{
		if( assetNamePath == null || assetNamePath == string.Empty || CanUpdateResMd5Dic == null )
		{
			return false;
		}
		
		if( CanUpdateResMd5Dic.ContainsKey( assetNamePath ) )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
    /// <summary>
    /// 判断是否有差量资源
    /// </summary>
    public static bool JudgeCanUpdateHave()
    {
        // True only when at least one pending entry exists.
        if (CanUpdateResMd5Dic == null || CanUpdateResMd5Dic.Count == 0)
        {
            GameDebug.Log("--------------CanUpdateResMd5Dic : " + CanUpdateResMd5Dic.Count);
            return false;
        }
        return true;
    }

	/// <summary>
	/// Removes both text files from the cache but leaves CanUpdateResMd5Dic untouched.
	/// </summary>
	public static void DeleteCanUpdateAllFile()
	{
		DeleteFile( CanUpdateResMD5 );
		DeleteFile( UpdatedResMD5 );
	}
}

public class DependControl : Singleton<DependControl>
{
    const string _pathName = "Assets/ClientVersion/";
    const string _DependXml = "Assets/ClientVersion/Depend.xml";

    /// <summary>
    /// Root assets keyed by name. Each DependInfo holds its own _dictDepends of children, which
    /// forms a tree of any depth.
    /// </summary>
    Dictionary<string, DependInfo> _dictDepends = new Dictionary<string, DependInfo>();

    public DependControl()
	{

	}

    /// <summary>
    /// Takes XML text, not a file path, because it goes to LoadXml. Every child of Root becomes a
    /// root entry. A repeated name is skipped together with its whole subtree, so the first
    /// occurrence wins. Each child node is cast to XmlElement, so the input must contain only
    /// element children.
    /// </summary>
    public void Begin_bw(string xmlfile = "")
    {
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        xd.LoadXml(xmlfile);
        XmlNode xndata = xd.SelectSingleNode("Root");
        if (xndata == null) return;

        XmlNodeList xnList = xndata.ChildNodes;
        foreach (XmlNode xn in xnList)
        {
            XmlElement xe = (XmlElement)xn;
            if (_dictDepends.ContainsKey(xe.GetAttribute("Name"))) continue;
            DependInfo db = new DependInfo(xe.GetAttribute("Name"));
            db._Type = xe.GetAttribute("Type");
            _dictDepends.Add(xe.GetAttribute("Name"), db);
            XmlNodeList nodes = xe.ChildNodes;
            AppendXmlChild(nodes, db);
        }
    }
    /// <summary>
    /// Applies the same rules one level down and recurses, so the nesting in the XML becomes the
    /// nesting of DependInfo dictionaries.
    /// </summary>
    private void AppendXmlChild(XmlNodeList childNodes, DependInfo parent)
    {
        foreach (XmlNode xn in childNodes)
        {
            XmlElement chElmt = (XmlElement)xn;
            if (parent._dictDepends.ContainsKey(chElmt.GetAttribute("Name"))) continue;

            DependInfo sonDb = new DependInfo(chElmt.GetAttribute("Name"));
            sonDb._Type = chElmt.GetAttribute("Type");
            parent._dictDepends.Add(chElmt.GetAttribute("Name"), sonDb);

            XmlNodeList nodes = chElmt.ChildNodes;
            AppendXmlChild(nodes, sonDb);
        }
    }

    /// <summary>
    /// Writes to a relative project path and creates the folder first if needed. The tree is
    /// cleared after the save, so later queries find nothing until Begin_bw runs again.
    /// </summary>
    public void Over_bw()
    {
        if (!Directory.Exists(_pathName)) Directory.CreateDirectory(_pathName);
        XmlDocument xd = new XmlDocument();
        XmlNode dec = xd.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
        xd.AppendChild(dec);

        XmlElement root = xd.CreateElement("Root");
        xd.AppendChild(root);
        foreach (KeyValuePair<string, DependInfo> kp in _dictDepends)
        {
            DependInfo pb = kp.Value;
            XmlElement pxm = xd.CreateElement("File");
            pxm.SetAttribute("Type", pb._Type);
            pxm.SetAttribute("Name", pb._resName);
            root.AppendChild(pxm);
            AddChildDependInfo_bw(pb, pxm, xd);
        }
        xd.Save(_DependXml);
        _dictDepends.Clear();
    }

    /// <summary>
    /// Child elements take the same "File" name as roots, so saved output reloads with the same
    /// shape through Begin_bw.
    /// </summary>
    private void AddChildDependInfo_bw(DependInfo dpInfo, XmlElement parent, XmlDocument xd)
    {
        foreach (KeyValuePair<string, DependInfo> kp in dpInfo._dictDepends)
        {
            DependInfo pb = kp.Value;
            XmlElement pxm = xd.CreateElement("File");
            pxm.SetAttribute("Name", pb._resName);
            pxm.SetAttribute("Type", pb._Type);
            parent.AppendChild(pxm);

            AddChildDependInfo_bw(pb, pxm, xd);
        }
    }

    /// <summary>
    /// Finds the roots that list a given asset as a direct child only; deeper levels are not
    /// checked. A root matched by several assets is added once per match. Null or empty input
    /// returns null, which stops the recursion in DoFindAllDownLoadDepends.
    /// </summary>
    private List<string> FindBeDepended(List<string> assetList)
    {
        GameDebug.Log("---------FindBeDepended---------");
        List<string> nodeList = null;
        if (assetList != null && assetList.Count > 0)
        {
            nodeList = new List<string>();
            foreach (string asset in assetList)
            {
                foreach (KeyValuePair<string, DependInfo> kp in _dictDepends)
                {
                    DependInfo rootAssetInfo = kp.Value;
                    foreach (KeyValuePair<string, DependInfo> downLoad in rootAssetInfo._dictDepends)
                    {
                        if (asset == downLoad.Key)
                        {
                            GameDebug.Log("被依赖###:" + downLoad.Key);
                            nodeList.Add(rootAssetInfo._resName);
                        }
                    }
                }
            }
        }
        return nodeList;
    }
    /// <summary>
    /// Grows allAssetList to a closure. Roots A{x,y} and B{y,z} starting from [A] give [A,x,y].
    /// Their parents are A, A and B, so B and z are added next. The parent of z is B, which is
    /// already present, so nothing new appears, leafList stays empty and the walk stops with
    /// [A,x,y,B,z]. Every node must be a root key, or the indexer throws KeyNotFoundException.
    /// </summary>
    private void DoFindAllDownLoadDepends(List<string> nodeList, List<string> allAssetList)
    {
        GameDebug.Log("--DoFindAllDownLoadDepends--");
        if (allAssetList == null)
        {
            allAssetList = new List<string>();
        }
        List<string> leafList = new List<string>();
        if (nodeList != null && nodeList.Count > 0)
        {
            foreach (string node in nodeList)
            {
                if (allAssetList.Contains(node))
                    continue;
                else
                {
                    allAssetList.Add(node);
                }
                DependInfo dpInfo = _dictDepends[node];
                foreach (KeyValuePair<string, DependInfo> kp in dpInfo._dictDepends)
                {
                    GameDebug.Log("所有叶子###:" + kp.Key);
                    if (!leafList.Contains(kp.Key))
                    {
                        leafList.Add(kp.Key);
                    }

                    if (!allAssetList.Contains(kp.Key))
                    {
                        allAssetList.Add(kp.Key);
                    }
                }
            }
        }
        List<string> parentList = FindBeDepended(leafList);
        if (parentList != null && parentList.Count > 0)
        {
            DoFindAllDownLoadDepends(parentList, allAssetList);
        }
    }
    /// <summary>
    /// Returns the start asset first, followed by the related assets in the order the walk found
    /// them.
    /// </summary>
    public List<string> FindAllDownLoadDepends(string asset)
    {
        GameDebug.Log("-----FindAllDownLoadDepends-----");
        List<string> allAssetList = new List<string>();
        List<string> nodeList = new List<string>() { asset };
        DoFindAllDownLoadDepends(nodeList, allAssetList);
        return allAssetList;
    }
    /// <summary>
    /// Returns null when the asset is not a root. Otherwise it returns the distinct names of nodes
    /// typed "Leaf" at any depth, not counting the asset itself.
    /// </summary>
    public List<string> FindBundleDepends(string asset)
    {
        List<string> bds = null;
        if (_dictDepends.ContainsKey(asset))
        {
            bds = new List<string>(); ;
            DependInfo aInfo = _dictDepends[asset];
            FindBundleDepends(aInfo, bds);
        }
        return bds;
    }
    /// <summary>
    /// Descends through every non-Leaf child but never into a Leaf's children. So A{m{p:Leaf},
    /// q:Leaf} yields [p, q].
    /// </summary>
    private void FindBundleDepends(DependInfo dpInfo, List<string> bds)
    {
        foreach (KeyValuePair<string, DependInfo> kp in dpInfo._dictDepends)
        {
            if (kp.Value._Type != "Leaf")
            {
                FindBundleDepends(kp.Value, bds);
            }
            else
            {
                if (!bds.Contains(kp.Key))
                {
                    bds.Add(kp.Key);
                }
            }
        }
    }
}
