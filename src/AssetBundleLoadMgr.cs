/*
 * Loads assets from local asset bundles and resolves each bundle's dependencies through a manifest
 * read from ResDepend.ab. Every LoadBundleResource call first runs InitManifest. On its first
 * runs, InitManifest compares the local checksum of ResDepend.ab with the one in the updatable
 * list. If they differ, or the file is missing, it downloads a new copy through
 * Update_Assetbundle. DownloadCallBack then writes the new checksum to the local MD5 file and
 * reloads the manifest. Loading checks an object cache, opens bundles and their dependencies into
 * PathAssetDic, and queues any missing bundle for download. The destroy methods drop cached
 * objects and unload dependency bundles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class AssetBundleLoadMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; Instance returns null before that.
	/// </summary>
	private static AssetBundleLoadMgr _Instance;

	/// <summary>
	/// Loaded objects keyed by the asset name given to LoadBundleResource, without ".ab".
	/// </summary>
	private Dictionary<string, UnityEngine.Object> _dictLocalCatchs = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// Open bundles keyed by file name with ".ab" and without the "assets/resources/" prefix; the
	/// dependency check looks for keys here.
	/// </summary>
	private Dictionary<string, AssetBundle> PathAssetDic = new Dictionary<string, AssetBundle>();

	public Dictionary<string, string> LocalMD5Dic = new Dictionary<string, string>();

	public Dictionary<string, string> ServerMD5Dic = new Dictionary<string, string>();

	private AssetBundleManifest manifest;

	/// <summary>
	/// Reset to true at the start of each load and set false when any bundle in the chain is
	/// absent, which keeps a partial result out of the object cache.
	/// </summary>
	private bool IsFullObj = true;

	/// <summary>
	/// Set by InitmanifestAB; until it is true, InitManifest keeps re-running the checksum
	/// comparison.
	/// </summary>
	private bool JudgeResDependMd5;

	/// <summary>
	/// Server checksum of ResDepend.ab, remembered so DownloadCallBack can write it after a
	/// download; it stays empty when the download happened because the file was missing.
	/// </summary>
	private string NewMd5Value = string.Empty;

	/// <summary>
	/// Counts calls to JudgeResDependMd5Ab; after the tenth call, further calls return at once.
	/// </summary>
	private int DownloadCount;

	private const int MAX_DOWN_LAOD_RESDEPENDMD5AB_COUNT = 10;

	public static AssetBundleLoadMgr Instance
	{
		get
		{
			return AssetBundleLoadMgr._Instance;
		}
	}

	public Dictionary<string, string> CanUpdateMD5Dic
	{
		get
		{
			// Lazy fill: the list is read only when it is empty and the list file exists locally,
			// otherwise it is returned as it is.
			if (this.ServerMD5Dic == null || this.ServerMD5Dic.Count < 1)
			{
				if (System.IO.File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "CanUpdateRes/resMD5.ab"))
				{
					this.getServerMd5Dic(this.ServerMD5Dic);
				}
			}
			return this.ServerMD5Dic;
		}
	}

	private void Awake()
	{
		AssetBundleLoadMgr._Instance = this;
	}

	private void InitManifest()
	{
		// With no manifest there are three cases: the file is missing so it is downloaded, the
		// file exists but is unchecked so it is loaded and then compared, or the file is checked
		// so it is only loaded.
		if (this.manifest == null)
		{
			string manifestPath = BundleConfig.LOCAL_RESOURCE_PATH + "ResDepend.ab";
			if (!System.IO.File.Exists(manifestPath))
			{
				GameDebug.Log("!!!!!存在manifest文件");
				this.DownLoadResDepend();
			}
			else if (!this.JudgeResDependMd5)
			{
				GameDebug.Log("===========file exist but 不相同需要下载。。。。。。。。");
				this.InitmanifestAB();
				this.JudgeResDependMd5Ab(string.Empty);
			}
			else
			{
				GameDebug.Log("===========file exist and xiangtong init...。。。。。。。。");
				this.InitmanifestAB();
			}
		}
		else if (!this.JudgeResDependMd5)
		{
			GameDebug.Log("===========file 不存在。。。。。。。。");
			this.JudgeResDependMd5Ab(string.Empty);
		}
	}

	private void InitmanifestAB()
	{
		// The flag is set before the file check and the load, so it also marks the manifest as
		// checked when the file is missing or loading throws.
		this.JudgeResDependMd5 = true;
		if (this.manifest == null)
		{
			string manifestPath = BundleConfig.LOCAL_RESOURCE_PATH + "ResDepend.ab";
			GameDebug.Log(" manifestFileName  : " + manifestPath);
			if (System.IO.File.Exists(manifestPath))
			{
				try
				{
					AssetBundle assetBundle = AssetBundle.LoadFromFile(manifestPath);
					if (assetBundle != null)
					{
						this.manifest = (AssetBundleManifest)assetBundle.LoadAsset("AssetBundleManifest");
					}
					// Unload(false) releases the bundle but keeps the manifest object already
					// loaded from it.
					assetBundle.Unload(false);
					GameDebug.Log(" manifest  : " + this.manifest);
				}
				catch (Exception ex)
				{
					// With ClientEnvironment 2 the failure is logged through GameDebug instead of
					// as a Unity error; both paths also post it to GameFps if one exists.
					if (GamePlayerConfig.ClientEnvironment == 2)
					{
						GameDebug.Log("--------------InitManifest error : " + ex.ToString());
					}
					else
					{
						UnityEngine.Debug.LogError("--------------InitManifest error : " + ex.ToString());
					}
					if (GameFps.GetInstance() != null)
					{
						GameFps.GetInstance().logPost("InitManifest error : " + ex.ToString());
					}
				}
			}
		}
	}

	private void JudgeResDependMd5Ab(string assetNamePath = "")
	{
		this.DownloadCount++;
		if (this.DownloadCount > 10)
		{
			return;
		}
		this.DebugTips("比较ResDepend.ab的Md5");
		// Without the updatable checksum list there is nothing to compare against, so the list is
		// downloaded and this method is passed as the completion callback to run again.
		if (!System.IO.File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "CanUpdateRes/resMD5.ab"))
		{
			string md5FileName = "CanUpdateRes/resMD5.ab";
			this.DebugTips("没有 所以去下载 CanUpdateRes/ResMd5 = " + md5FileName);
			if (Update_Assetbundle.Instance != null && Update_Assetbundle.Instance.gameObject != null)
			{
				this.DebugTips("没有 所以去下载 CanUpdateRes/ResMd5 直接下载 = " + md5FileName);
				// The extension is stripped before queuing: "CanUpdateRes/resMD5.ab" becomes
				// "CanUpdateRes/resMD5".
				Update_Assetbundle.Instance.AddToDownloadList(md5FileName.Substring(0, md5FileName.LastIndexOf(".")), null, new DownLoadEndCallback(this.JudgeResDependMd5Ab));
			}
			else
			{
				this.DebugTips("没有 所以去下载 CanUpdateRes/ResMd5 创建后在下载 = " + md5FileName);
				// With no updater instance, one is created from its prefab just for this download.
				GameObject updaterPrefab = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_Assetbundle", false, true, true, null) as GameObject;
				GameObject updaterObject = UnityEngine.Object.Instantiate<GameObject>(updaterPrefab);
				Update_Assetbundle updater = updaterObject.GetComponent<Update_Assetbundle>();
				updater.AddToDownloadList(md5FileName.Substring(0, md5FileName.LastIndexOf(".")), null, new DownLoadEndCallback(this.JudgeResDependMd5Ab));
			}
			return;
		}
		try
		{
			if (this.LocalMD5Dic == null || this.LocalMD5Dic.Count < 1)
			{
				this.LocalMD5Dic = Loadddd.InitLocalMd5List();
			}
			string key = "ResDepend.ab";
			// A new copy is fetched only when both lists contain ResDepend.ab and their values
			// differ; a missing entry on either side just loads the file already present.
			if (this.LocalMD5Dic != null && this.CanUpdateMD5Dic != null && this.LocalMD5Dic.ContainsKey(key) && this.CanUpdateMD5Dic.ContainsKey(key) && this.LocalMD5Dic[key] != this.CanUpdateMD5Dic[key])
			{
				this.NewMd5Value = this.CanUpdateMD5Dic[key];
				this.DownLoadResDepend();
			}
			else
			{
				this.InitmanifestAB();
			}
		}
		catch (Exception ex)
		{
			this.DebugTips("JudgeResDependMd5Ab 有问题 catch " + ex.ToString());
		}
	}

	private void getServerMd5Dic(Dictionary<string, string> cacheMd5)
	{
		this.DebugTips("getServerMd5Dic");
		// The list is read from UpdateGD_asy's rootPath, while the existence checks before calling
		// this use LOCAL_RESOURCE_PATH.
		AssetBundle assetBundle = AssetBundle.LoadFromFile(Singleton<UpdateGD_asy>.Instance.rootPath + "CanUpdateRes/resMD5.ab");
		if (assetBundle == null)
		{
			return;
		}
		TextAsset textAsset = assetBundle.mainAsset as TextAsset;
		MemoryStream stream = new MemoryStream(textAsset.bytes);
		StreamReader streamReader = new StreamReader(stream);
		while (!streamReader.EndOfStream)
		{
			string line = streamReader.ReadLine();
			char[] separator = new char[]
			{
				'$'
			};
			// Each line is "name$checksum"; a line without '$' gives a single element, and
			// parts[1] then throws.
			string[] parts = line.Split(separator);
			if (parts[0] != null)
			{
				// Names containing "get resources" in either case are lowercased before they are
				// used as keys.
				if (parts[0].Contains("get resources") || parts[0].Contains("get Resources"))
				{
					parts[0] = parts[0].ToLower();
				}
				// A repeated name keeps the value from its last line.
				if (!cacheMd5.ContainsKey(parts[0]))
				{
					cacheMd5.Add(parts[0], parts[1]);
				}
				else
				{
					cacheMd5[parts[0]] = parts[1];
					GameDebug.Log(string.Concat(new string[]
					{
						" 已经有了 ",
						parts[0],
						" ",
						cacheMd5[parts[0]],
						"|",
						parts[1]
					}));
				}
			}
		}
		streamReader.Close();
		if (assetBundle != null)
		{
			// Unload(true) also destroys the text asset loaded from the bundle; its bytes have
			// already been read into the dictionary.
			assetBundle.Unload(true);
		}
		Resources.UnloadAsset(textAsset);
		Resources.UnloadAsset(assetBundle);
	}

	private void DownLoadResDepend()
	{
		GameDebug.Log("=========== DownLoadResDepend.....");
		this.DebugTips("下载ResDepend.ab");
		if (Update_Assetbundle.Instance != null && Update_Assetbundle.Instance.gameObject != null)
		{
			Update_Assetbundle.Instance.AddToDownloadList("ResDepend.ab".Substring(0, "ResDepend.ab".LastIndexOf(".")), null, new DownLoadEndCallback(this.DownloadCallBack));
			GameDebug.Log("=========== DownLoadResDepend..11111111111111.");
		}
		else
		{
			GameDebug.Log("=========== DownLoadResDepend..22222222222111111.");
			GameObject updaterPrefab = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_Assetbundle", false, true, true, null) as GameObject;
			GameObject updaterObject = UnityEngine.Object.Instantiate<GameObject>(updaterPrefab);
			Update_Assetbundle updater = updaterObject.GetComponent<Update_Assetbundle>();
			updater.AddToDownloadList("ResDepend.ab".Substring(0, "ResDepend.ab".LastIndexOf(".")), null, new DownLoadEndCallback(this.DownloadCallBack));
			GameDebug.Log("=========== DownLoadResDepend..22222222222111222222.");
		}
	}

	private void DownloadCallBack(string assetNamePath)
	{
		this.DebugTips("下载回调 " + assetNamePath);
		// Clearing the manifest makes InitmanifestAB reload it from the newly downloaded file.
		this.manifest = null;
		if (this.NewMd5Value != string.Empty)
		{
			this.ReplaceMd5ToFile("ResDepend.ab", this.NewMd5Value);
		}
		this.InitmanifestAB();
	}

	private void ReplaceMd5ToFile(string asset, string md5)
	{
		// Rewrites the local checksum file, replacing the line whose first '$' field equals asset:
		// "ResDepend.ab$old" becomes "ResDepend.ab$" plus md5. Other lines are copied unchanged
		// and joined with "\r\n".
		FileStream stream = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
		StreamReader streamReader = new StreamReader(stream);
		StringBuilder stringBuilder = new StringBuilder();
		int lineIndex = 0;
		string line = null;
		while ((line = streamReader.ReadLine()) != null)
		{
			if (lineIndex > 0)
			{
				stringBuilder.Append("\r\n");
			}
			string[] parts = line.Split(new char[]
			{
				'$'
			});
			if (parts[0] == asset)
			{
				stringBuilder.Append(asset + "$" + md5);
			}
			else
			{
				stringBuilder.Append(line);
			}
			lineIndex++;
		}
		stream.Close();
		streamReader.Close();
		// A new StreamWriter overwrites the whole file with the rebuilt text, and WriteLine adds a
		// final line break.
		StreamWriter streamWriter = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME);
		streamWriter.WriteLine(stringBuilder.ToString());
		streamWriter.Flush();
		streamWriter.Close();
	}

	public void ResetManifest()
	{
		// Closes every open bundle with Unload(false), so objects already loaded stay alive, then
		// empties both caches; the next load reads the manifest again without repeating the
		// checksum check.
		this.manifest = null;
		using (Dictionary<string, AssetBundle>.Enumerator enumerator = this.PathAssetDic.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, AssetBundle> entry = enumerator.Current;
				if (entry.Value != null)
				{
					entry.Value.Unload(false);
				}
			}
		}
		this._dictLocalCatchs.Clear();
		this.PathAssetDic.Clear();
	}

	public UnityEngine.Object LoadBundleResource(string assetName, bool isMaterial = false, DownLoadEndCallback callback = null)
	{
		this.InitManifest();
		this.IsFullObj = true;
		// A cached object is returned without touching any bundle.
		UnityEngine.Object @object = this.FindBundleInCache(assetName, false);
		if (@object != null)
		{
			return @object;
		}
		// Dependencies are opened before the bundle itself; a null result means some bundle was
		// missing or could not be opened.
		AssetBundle assetBundle = this.LoadAllDependAsseatBundle(assetName + ".ab", callback);
		if (assetBundle == null)
		{
			GameDebug.Log("获取的assetbundle空了 " + assetName);
			return null;
		}
		// Derives the name inside the bundle. For example, "ui/icons/sword_texture2d" drops the
		// suffix and keeps the text after the last '/', giving "sword"; with isMaterial,
		// "rock_material" becomes "rock".
		string bundleAssetName = assetName;
		if (bundleAssetName.EndsWith("_texture2d"))
		{
			bundleAssetName = bundleAssetName.Replace("_texture2d", string.Empty);
		}
		bundleAssetName = bundleAssetName.Substring(bundleAssetName.LastIndexOf("/") + 1).Replace("/", string.Empty);
		if (isMaterial)
		{
			@object = assetBundle.LoadAsset(bundleAssetName.Replace("_material", string.Empty));
		}
		else
		{
			@object = assetBundle.LoadAsset(bundleAssetName);
		}
		assetBundle.Unload(false);
		// Only complete loads are cached, so a load that queued downloads will be tried again on
		// the next call.
		if (!this._dictLocalCatchs.ContainsKey(assetName) && @object != null && this.IsFullObj)
		{
			this._dictLocalCatchs.Add(assetName, @object);
		}
		return @object;
	}

	private bool JudgeDependAssetLoaded(string assetName)
	{
		// Returns true only when a manifest is loaded and every dependency of assetName is already
		// in PathAssetDic; without a manifest it returns false, so no bundle is opened.
		if (this.PathAssetDic == null)
		{
			return false;
		}
		if (this.manifest != null)
		{
			GameDebug.Log("判断依赖 :" + this.manifest);
			// The manifest stores paths with this prefix, so it is added for the lookup and
			// stripped from each result: "assets/resources/ui/atlas.ab" becomes "ui/atlas.ab".
			string str = "assets/resources/";
			string[] allDependencies = this.manifest.GetAllDependencies(str + assetName);
			GameDebug.Log("加载 依赖 StartPath + assetName:" + str + assetName + "    == " + allDependencies.Length);
			for (int i = 0; i < allDependencies.Length; i++)
			{
				string dependName = allDependencies[i].Replace(str, string.Empty);
				GameDebug.Log("----------判断依赖 assetName:" + assetName + ", dependAssetName :" + dependName);
				GameDebug.Log("----------判断依赖 PathAssetDic ContainsKey:" + this.PathAssetDic.ContainsKey(dependName));
				if (!this.PathAssetDic.ContainsKey(dependName))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	private AssetBundle LoadAllDependAsseatBundle(string assetName, DownLoadEndCallback callback = null)
	{
		GameDebug.Log("加载:" + assetName);
		if (this.manifest != null)
		{
			GameDebug.Log(string.Concat(new object[]
			{
				"加载 依赖 :",
				this.manifest,
				",   assetName :",
				assetName
			}));
			string str = "assets/resources/";
			string[] allDependencies = this.manifest.GetAllDependencies(str + assetName);
			GameDebug.Log("加载 依赖 StartPath + assetName:" + str + assetName + "    == " + allDependencies.Length);
			string dependName = string.Empty;
			// Each dependency goes through this same method first, so it is opened, or queued for
			// download, before its dependent is considered.
			for (int i = 0; i < allDependencies.Length; i++)
			{
				dependName = allDependencies[i].Replace(str, string.Empty);
				GameDebug.Log("----------加载依赖:" + assetName + ", dependAssetName :" + dependName);
				this.LoadAllDependAsseatBundle(dependName, callback);
			}
		}
		using (Dictionary<string, AssetBundle>.Enumerator enumerator = this.PathAssetDic.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, AssetBundle> entry = enumerator.Current;
				GameDebug.Log(string.Concat(new object[]
				{
					"-----foreacj PathAssetDic  ab.key:",
					entry.Key,
					",  ab.value :",
					entry.Value
				}));
			}
		}
		// A bundle that is already open is reused rather than opened a second time.
		if (this.PathAssetDic.ContainsKey(assetName) && this.PathAssetDic[assetName] != null)
		{
			return this.PathAssetDic[assetName];
		}
		FileInfo fileInfo = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + assetName);
		GameDebug.Log(string.Concat(new object[]
		{
			"-----LoadAllDependAsseatBundle -RESOURCE_PATH :",
			BundleConfig.LOCAL_RESOURCE_PATH,
			assetName,
			", info.Exists: ",
			fileInfo.Exists
		}));
		if (fileInfo.Exists)
		{
			try
			{
				GameDebug.Log("-----LoadAllDependAsseatBundle -JudgeDependAssetLoaded(assetName) :" + this.JudgeDependAssetLoaded(assetName));
				// A bundle is opened only when all of its dependencies are open; otherwise null is
				// returned and nothing is queued here, because each missing dependency was queued
				// in its own call.
				if (this.JudgeDependAssetLoaded(assetName))
				{
					AssetBundle assetBundle = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + assetName);
					GameDebug.Log("-----JudgeDependAssetLoaded asset :" + assetBundle);
					if (assetBundle != null)
					{
						if (!this.PathAssetDic.ContainsKey(assetName))
						{
							this.PathAssetDic.Add(assetName, assetBundle);
						}
						else
						{
							this.PathAssetDic[assetName] = assetBundle;
						}
					}
					return assetBundle;
				}
			}
			catch (Exception ex)
			{
				GameDebug.Log("--------------LoadAllDependAsseatBundle error : " + ex.ToString() + "   load asset : " + assetName);
				if (GameFps.GetInstance() != null)
				{
					GameFps.GetInstance().logPost("LoadAllDependAsseatBundle error : " + ex.ToString() + "   load asset : " + assetName);
				}
			}
		}
		else
		{
			GameDebug.Log("*********************assetName : " + assetName.Substring(0, assetName.LastIndexOf(".")));
			// The missing file is queued without its extension, and callback is passed along;
			// IsFullObj is cleared so the finished object isn't cached.
			GameAssetCache.AddToDownLoadList(assetName.Substring(0, assetName.LastIndexOf(".")), null, callback);
			this.IsFullObj = false;
		}
		return null;
	}

	private UnityEngine.Object FindBundleInCache(string assetName, bool destoryInCacheBundle)
	{
		UnityEngine.Object result = null;
		// TryGetValue leaves result null on a miss; LoadBundleResource passes false, so lookups
		// never remove entries.
		this._dictLocalCatchs.TryGetValue(assetName, out result);
		if (destoryInCacheBundle)
		{
			this._dictLocalCatchs.Remove(assetName);
		}
		return result;
	}

	public void DestoryAllBundle(bool unloadAllLoadObjects)
	{
		if (this._dictLocalCatchs == null)
		{
			return;
		}
		// Only the object cache is cleared; open bundles in PathAssetDic stay loaded.
		this._dictLocalCatchs.Clear();
	}

	public void DestoryBundleByAssetName(string assetName)
	{
		// assetName is expected to end in ".ab": removing the last 3 characters turns
		// "ui/sword.ab" into "ui/sword".
		GameDebug.Log("============DestoryBundleByAssetName assetname : " + assetName + "     : " + assetName.Remove(assetName.Length - 3));
		if (string.IsNullOrEmpty(assetName) || this._dictLocalCatchs == null)
		{
			return;
		}
		if (this._dictLocalCatchs.ContainsKey(assetName))
		{
			UnityEngine.Object obj = this._dictLocalCatchs[assetName];
			this._dictLocalCatchs.Remove(assetName);
			Resources.UnloadAsset(obj);
		}
		GameAssetCache.UnLoadTexture(assetName.Remove(assetName.Length - 3));
		if (assetName.Contains("_texture2d"))
		{
			// Removing 13 characters strips "_texture2d.ab": "ui/sword_texture2d.ab" becomes
			// "ui/sword".
			Singleton<MaterialMgr>.Instance.RemoveMaterial_bw(assetName.Remove(assetName.Length - 13));
		}
		this.DestoryDependenBundleByAssetName(assetName);
	}

	public void DestoryDependenBundleByAssetName(string assetName)
	{
		GameDebug.Log("=====DestoryDependenBundleByAssetName=======assetname : " + assetName + "     : " + assetName.Remove(assetName.Length - 3));
		if (string.IsNullOrEmpty(assetName) || this.PathAssetDic == null)
		{
			return;
		}
		if (this.manifest != null)
		{
			GameDebug.Log("卸载 依赖 :" + this.manifest);
			string str = "assets/resources/";
			// Only the dependencies are unloaded; the bundle named by assetName stays in
			// PathAssetDic.
			string[] allDependencies = this.manifest.GetAllDependencies(str + assetName);
			GameDebug.Log("卸载 依赖 StartPath + assetName:" + str + assetName + "    == " + allDependencies.Length);
			UnityEngine.Object @object = null;
			for (int i = 0; i < allDependencies.Length; i++)
			{
				string dependName = allDependencies[i].Replace(str, string.Empty);
				if (this.PathAssetDic.ContainsKey(dependName))
				{
					@object = this.PathAssetDic[dependName];
					this.PathAssetDic.Remove(dependName);
					((AssetBundle)@object).Unload(false);
					@object = null;
				}
			}
		}
	}

	/// <summary>
	/// Writes each message both to GameDebug and, when a GameFps instance exists, to its logPost.
	/// </summary>
	public void DebugTips(string tips)
	{
		GameDebug.Log("AssetBundleLoadMgr: " + tips);
		GameFps instance = GameFps.GetInstance();
		if (instance != null)
		{
			instance.logPost("AssetBundleLoadMgr:" + tips);
		}
	}
}
