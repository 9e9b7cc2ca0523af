using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 头像下载管理: puts a head image on a texture. A player without an uploaded photo (no url) gets
/// the built-in picture at localPath; one with a photo gets it from the cache, or first the built-in
/// picture and the photo once HeadImageDownAndLoadUI_New has downloaded it (it hands the texture
/// back through AddTextureToCache). onSet is called after the photo is on the texture.
/// </summary>
public class HeadImageDownAndLoadMgr
{
	private Dictionary<string, Texture> _TextureCache = new Dictionary<string, Texture>();

	public void AddTextureToCache(string url, Texture texture)
	{
		if (!string.IsNullOrEmpty(url) && texture != null)
		{
			_TextureCache[url] = texture;
		}
	}

	public void SetImage(UITexture uiTexture, string localPath, string url, Action onSet = null)
	{
		if (uiTexture == null)
		{
			return;
		}
		Texture cached;
		if (!string.IsNullOrEmpty(url) && _TextureCache.TryGetValue(url, out cached))
		{
			uiTexture.mainTexture = cached;
			if (onSet != null) onSet();
			return;
		}
		uiTexture.mainTexture = Resources.Load<Texture>(localPath);
		if (string.IsNullOrEmpty(url))
		{
			return;
		}
		HeadImageDownAndLoadUI_New.GetInstance().DownLoadAndSetImage(url, delegate (Texture texture)
		{
			if (uiTexture != null && texture != null)
			{
				uiTexture.mainTexture = texture;
				if (onSet != null) onSet();
			}
		});
	}
}
