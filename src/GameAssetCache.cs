using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's art, prefabs and sounds by their Resources path. With ResLoaderFlag 0 an asset
/// comes from its downloaded bundle (AssetBundleLoadMgr; textures are bundled as
/// "path_texture2d", materials as "path_material"); a bundle not on disk yet is queued for download
/// and the callback gets the lower-case path when it arrives. Otherwise, and when the bundle has
/// nothing, Resources is used. A missing asset gives null, as Unity does.
/// Quality helpers turn an item quality (1 white, 2 green, 3 blue, 4 purple, 5 gold, 6 red) into
/// the texture path, sprite name or colour of its background and frame; other values give "".
/// </summary>
public class GameAssetCache
{
	/// <summary>
	/// Prefabs kept loaded, by path; LoadingUI fills it ahead of the first scene.
	/// </summary>
	public static Dictionary<string, UnityEngine.Object> CachePrefabs = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// Textures kept loaded, by lower-case path.
	/// </summary>
	private static Dictionary<string, Texture2D> CacheTextures = new Dictionary<string, Texture2D>();

	private static readonly string[] QualityColorNames = { "bai", "lv", "lan", "zi", "huang", "hong" };

	private static bool FromBundles
	{
		get { return GameDataLoaderConfig.ResLoaderFlag == 0 && AssetBundleLoadMgr.Instance != null; }
	}

	private static UnityEngine.Object Load(string path, string bundleSuffix, bool isMaterial, DownLoadEndCallback callback)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		if (FromBundles)
		{
			UnityEngine.Object obj = AssetBundleLoadMgr.Instance.LoadBundleResource(path.ToLower() + bundleSuffix, isMaterial, callback);
			if (obj != null)
			{
				return obj;
			}
		}
		return Resources.Load(path);
	}

	/// <summary>
	/// A prefab (or other asset) by path; with useCache it is kept in CachePrefabs, and a path found
	/// there is not loaded again. exitScene and exitRelease mark what the scene change may release;
	/// nothing here releases on its own, DestroyAndUnloadPrefag does.
	/// </summary>
	public static UnityEngine.Object LoadPrefab(string path, bool useCache = true, bool exitScene = true, bool exitRelease = true, DownLoadEndCallback callback = null)
	{
		return LoadCached(path, string.Empty, false, useCache, callback);
	}

	private static UnityEngine.Object LoadCached(string path, string bundleSuffix, bool isMaterial, bool useCache, DownLoadEndCallback callback)
	{
		UnityEngine.Object obj;
		if (CachePrefabs.TryGetValue(path, out obj) && obj != null)
		{
			return obj;
		}
		obj = Load(path, bundleSuffix, isMaterial, callback);
		if (useCache && obj != null)
		{
			CachePrefabs[path] = obj;
		}
		return obj;
	}

	/// <summary>
	/// Drops a prefab from the cache so that Resources.UnloadUnusedAssets can free it.
	/// </summary>
	public static void DestroyAndUnloadPrefag(string path)
	{
		CachePrefabs.Remove(path);
	}

	/// <summary>
	/// A texture by path. With cacheToMomery (and not isTemporary) it stays in the cache until
	/// UnLoadTexture. A texture still downloading is set on icon when it arrives.
	/// </summary>
	public static Texture2D LoadTexture(string path, bool istoDestory = true, bool isNeedNetwork = true, bool cacheToMomery = true, bool isNeedCache = true, bool isNeedVersion = true, UITexture icon = null, DownLoadEndCallback downLoadEndCallback = null, bool isTemporary = false)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		string key = path.ToLower();
		Texture2D texture;
		if (CacheTextures.TryGetValue(key, out texture) && texture != null)
		{
			return texture;
		}
		texture = Load(path, "_texture2d", false, downLoadEndCallback) as Texture2D;
		if (texture == null && icon != null && FromBundles)
		{
			AddToDownLoadList(key + "_texture2d", icon, downLoadEndCallback);
		}
		if (texture != null && cacheToMomery && !isTemporary)
		{
			CacheTextures[key] = texture;
		}
		return texture;
	}

	public static Texture2D LoadTexture(string path, bool useCache, bool exitScene, bool exitRelease, bool nonReadable)
	{
		return LoadTexture(path, cacheToMomery: useCache);
	}

	public static Texture2D LoadTexture(string path, DownLoadEndCallback onDownLoaded)
	{
		return LoadTexture(path, downLoadEndCallback: onDownLoaded);
	}

	/// <summary>
	/// Takes a texture out of the cache and unloads it; a bundle name ("path_texture2d") is taken
	/// as its path.
	/// </summary>
	public static void UnLoadTexture(string path)
	{
		string key = path.ToLower().Replace("_texture2d", string.Empty);
		Texture2D texture;
		if (CacheTextures.TryGetValue(key, out texture))
		{
			CacheTextures.Remove(key);
			if (texture != null)
			{
				Resources.UnloadAsset(texture);
			}
		}
	}

	/// <summary>
	/// Shows the texture of path on tex now, or when its download ends.
	/// </summary>
	public static void SetUITexture(UITexture tex, string path)
	{
		tex.mainTexture = LoadTexture(path, true, true, true, true, true, tex, null);
	}

	/// <summary>
	/// Queues a bundle (name without ".ab") for download; the downloader starts when the first
	/// name is queued and ends when its list is empty.
	/// </summary>
	public static void AddToDownLoadList(string name, UITexture icon, DownLoadEndCallback callback)
	{
		if (Update_Assetbundle.Instance == null)
		{
			new GameObject("Update_Assetbundle").AddComponent<Update_Assetbundle>();
		}
		Update_Assetbundle.Instance.AddToDownloadList(name, icon, callback);
	}

	/// <summary>
	/// A material by path, kept with the prefabs when useCache.
	/// </summary>
	public static Material LoadMaterial(string path, bool useCache = true)
	{
		return LoadCached(path, "_material", true, useCache, null) as Material;
	}

	/// <summary>
	/// The NGUI atlas of an atlas prefab path, e.g. "AnimationAtlas/XinjunAnimation/Jiafuer".
	/// </summary>
	public static UIAtlas LoadAtlas(string path, bool useCache = true, bool exitScene = true, bool exitRelease = true, DownLoadEndCallback callback = null)
	{
		GameObject prefab = LoadPrefab(path, useCache, exitScene, exitRelease, callback) as GameObject;
		return prefab != null ? prefab.GetComponent<UIAtlas>() : null;
	}

	/// <summary>
	/// A UGUI sprite by name, from Textures/UGUI.
	/// </summary>
	public static Sprite LoadSprite_UGUI(string name)
	{
		return Load("Textures/UGUI/" + name, string.Empty, false, null) as Sprite;
	}

	/// <summary>
	/// A sound of the FunctionSound table by id.
	/// </summary>
	public static AudioClip LoadAudioClip(int id, DownLoadEndCallback callback = null)
	{
		return LoadAudioClip(ExlField_FunctionSound.GetSoundRes(id), ExlField_FunctionSound.GetSoundLanguage(id) ? 1 : 0, callback);
	}

	/// <summary>
	/// A sound by name from Musics/gnmusic; a spoken one (language 1) from the folder of the
	/// current language, Musics/(LanguageDir).
	/// </summary>
	public static AudioClip LoadAudioClip(string name, int language = 0, DownLoadEndCallback callback = null)
	{
		string folder = "Musics/gnmusic/";
		if (language == 1 && Game.CheckVersionMgr != null && !string.IsNullOrEmpty(Game.CheckVersionMgr.LanguageDir))
		{
			folder = "Musics/" + Game.CheckVersionMgr.LanguageDir + "/";
		}
		return Load(folder + name, string.Empty, false, callback) as AudioClip;
	}

	private static string QualityColorName(int quality)
	{
		return quality >= 1 && quality <= QualityColorNames.Length ? QualityColorNames[quality - 1] : null;
	}

	private static string QualityName(string prefix, int quality)
	{
		string color = QualityColorName(quality);
		return color == null ? string.Empty : prefix + color;
	}

	/// <summary>
	/// The quality background texture of an item, e.g. "Textures/NewCommonIcons/TY_pinzhidi_lan".
	/// </summary>
	public static string GetQualityPath(int quality)
	{
		return QualityName("Textures/NewCommonIcons/TY_pinzhidi_", quality);
	}

	/// <summary>
	/// The coloured background texture under a skill's frame: the same quality background.
	/// </summary>
	public static string GetQualityColorPath(int quality)
	{
		return GetQualityPath(quality);
	}

	/// <summary>
	/// The quality frame sprite, e.g. "TY_pinzhikuang_lan".
	/// </summary>
	public static string GetQualityFrame(int quality)
	{
		return QualityName("TY_pinzhikuang_", quality);
	}

	/// <summary>
	/// The quality frame as a texture path, e.g. "Textures/NewCommonIcons/TY_pinzhikuang_lan".
	/// </summary>
	public static string GetQualityFrameTexture(int quality)
	{
		return QualityName("Textures/NewCommonIcons/TY_pinzhikuang_", quality);
	}

	/// <summary>
	/// The quality background sprite of an item cell, e.g. "TY_pinzhidi_lan".
	/// </summary>
	public static string GetQualityBgItem(int quality)
	{
		return QualityName("TY_pinzhidi_", quality);
	}

	/// <summary>
	/// The quality background sprite of a skill or carrier, e.g. "TY_pinzhibg_lan".
	/// </summary>
	public static string GetQualityBg(int quality)
	{
		return QualityName("TY_pinzhibg_", quality);
	}

	/// <summary>
	/// The quality background sprite of a tip, e.g. "TY_pinzhitips_lan".
	/// </summary>
	public static string GetQualityTipBg(int quality)
	{
		return QualityName("TY_pinzhitips_", quality);
	}

	/// <summary>
	/// The quality background sprite of an equipment (zhuangbei) icon, e.g. "ZB_pinzhidi_lan".
	/// </summary>
	public static string GetZhuangbeiQualityBg(int quality)
	{
		return QualityName("ZB_pinzhidi_", quality);
	}

	/// <summary>
	/// The tint of a quality background, the colours of the equipment backgrounds.
	/// </summary>
	public static Color GetQualityTipBgColor(int quality)
	{
		return ExlField_CVEquipment.GetQualityEquipBgColor(quality);
	}

	/// <summary>
	/// The tint of a plane's or carrier's quality ground; light grey for other values.
	/// </summary>
	public static Color GetQualityPlaneBgColor(int quality)
	{
		return EquipmentUpgradePanel.ShowQualgroundSpr(quality);
	}

	/// <summary>
	/// The map mark of a pirate by its PirateType number (0 Mediterranean, 1 East Sea, 2 Somali, the
	/// regions of the pirate flags), 100 for a burning base: "Textures/WroldLand/PirateMark/hdjd_donghai".
	/// </summary>
	public static string GetPirateMarkIcon(int num)
	{
		switch (num)
		{
			case 0:
				return "Textures/WroldLand/PirateMark/hdjd_dizhonghai";
			case 1:
				return "Textures/WroldLand/PirateMark/hdjd_donghai";
			case 2:
				return "Textures/WroldLand/PirateMark/hdjd_suomali";
			case 100:
				return "Textures/WroldLand/PirateMark/hdjd_ranshao";
		}
		return string.Empty;
	}
}
