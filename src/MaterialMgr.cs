/*
 * Caches one material per texture name, keyed by the lowercased name so lookups ignore case.
 * ObtainTextureMaterial_bw builds and caches a material on the first request and returns the
 * cached one afterwards. The removal methods detach shaders, may unload textures, and drop cache
 * entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaterialMgr : Singleton<MaterialMgr>
{
	private Dictionary<string, Material> _TexMaterialList = new Dictionary<string, Material>();

	public void RemoveAll_bw()
	{
		foreach (Material current in this._TexMaterialList.Values)
		{
			// Materials without a texture are skipped here, but Clear below still removes them
			// from the cache.
			if (current != null && current.mainTexture != null)
			{
				Resources.UnloadAsset(current.mainTexture);
				current.shader = null;
				current.mainTexture = null;
			}
		}
		this._TexMaterialList.Clear();
		GC.Collect();
	}

	public void RemoveTextureMaterial_bw(string name)
	{
		Material material;
		if (this._TexMaterialList.TryGetValue(name.ToLower(), out material))
		{
			Resources.UnloadAsset(material.mainTexture);
			material.shader = null;
			material = null;
			GameDebug.Log("RemoveTextureMaterial_bw name : " + name.ToLower());
			this._TexMaterialList.Remove(name.ToLower());
		}
	}

	public void RemoveMaterial_bw(string name)
	{
		Material material;
		if (this._TexMaterialList.TryGetValue(name.ToLower(), out material))
		{
			// Unlike RemoveTextureMaterial_bw, this leaves the texture loaded and only detaches
			// the shader.
			material.shader = null;
			material = null;
			GameDebug.Log("RemoveMaterial_bw name : " + name.ToLower());
			this._TexMaterialList.Remove(name.ToLower());
		}
	}

	public Material ObtainTextureMaterial_bw(string name, bool isFullPath = false, string shaderName = "Unlit/Transparent Colored", DownLoadEndCallback callback = null)
	{
		GameDebug.Log("ObtainTextureMaterial_bw name : " + name.ToLower());
		// A cache hit ignores isFullPath, shaderName and callback, so the callback reaches the
		// loader only when a new material is built.
		if (this._TexMaterialList.ContainsKey(name.ToLower()))
		{
			return this._TexMaterialList[name.ToLower()];
		}
		Shader shader = Shader.Find(shaderName);
		Material material = new Material(shader);
		if (isFullPath)
		{
			material.mainTexture = GameAssetCache.LoadTexture(name, true, true, true, true, true, null, callback);
		}
		else
		{
			// Without isFullPath, the name is treated as relative to the UI icon folder.
			material.mainTexture = GameAssetCache.LoadTexture("Textures/UI/Icon/" + name, true, true, true, true, true, null, callback);
		}
		this._TexMaterialList.Add(name.ToLower(), material);
		return material;
	}
}
