/*
 * Loads a texture by path through GameAssetCache into a UITexture and/or a MeshRenderer's shared
 * material. It loads on enable when StartLoad is set, and again whenever a finished download
 * matches TexturePath. IsDestory decides whether OnDestroy releases the texture and material; it
 * is passed negated into the cache load flags.
 */
using System;
using UnityEngine;

public class LoadTexture : MonoBehaviour
{
    public string TexturePath;
    public UITexture UIMainTexture;
    public MeshRenderer MainMeshRenderer;
    public bool StartLoad;
    public bool ReLoadTexture = true;
    public bool IsDestory = true;

    void OnEnable()
    {
        if (StartLoad)
            LoadTextureByPath(TexturePath);
    }

    public void LoadTextureByPath(string path)
    {
        if (string.IsNullOrEmpty(path))
            return;
        if (UIMainTexture != null)
        {
            // With ReLoadTexture off, an already assigned texture is kept and not replaced.
            if (ReLoadTexture || UIMainTexture.mainTexture == null)
            {
                UIMainTexture.mainTexture = GameAssetCache.LoadTexture(path, !IsDestory, !IsDestory, true, true, true,null, new DownLoadEndCallback(DownLoadAssetEndCallback));
            }
        }

        if (MainMeshRenderer != null)
        {
            if (MainMeshRenderer.sharedMaterial != null)
                MainMeshRenderer.sharedMaterial.mainTexture = GameAssetCache.LoadTexture(path, !IsDestory , true, true, true,true ,null, new DownLoadEndCallback(DownLoadAssetEndCallback));
            else
                MainMeshRenderer.sharedMaterial = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial_bw(path, true);
        }
    }

    private void DownLoadAssetEndCallback(string assetNamePath)
    {
        // Compares against TexturePath, not the path last passed in, ignoring case; other
        // downloads are ignored.
        if (assetNamePath.ToLower() != TexturePath.ToLower())
            return;

        LoadTextureByPath(TexturePath);
    }

    void OnDestroy()
    {
        // With IsDestory false the component releases nothing, matching the flags it passed to the
        // cache.
        if (!IsDestory)
            return;
        if (UIMainTexture != null)
        {
            if (!string.IsNullOrEmpty(TexturePath))
                GameAssetCache.UnLoadTexture(TexturePath);
            if (UIMainTexture.mainTexture != null)
            {
                Resources.UnloadAsset(UIMainTexture.mainTexture);
                UIMainTexture.mainTexture = null;
            }
        }
        if (MainMeshRenderer != null && MainMeshRenderer.sharedMaterial != null)
        {
            // Releases the MaterialMgr material keyed by TexturePath and unloads the texture on
            // the shared material.
            Singleton<MaterialMgr>.Instance.RemoveTextureMaterial_bw(TexturePath);
            Resources.UnloadAsset(MainMeshRenderer.sharedMaterial.mainTexture);
        }
    }
}
