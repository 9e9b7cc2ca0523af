/*
 * Static helpers that load textures from GameAssetCache into NGUI UITextures. SetTextureAir takes
 * the path from the AirPlane table. SetTextureIcon loads by path, and its load callback either
 * reassigns the finished texture or starts a new load, up to repeatCount more times.
 */
using System;

using System.IO;

/// <summary>
/// 模块管理类
/// </summary>
public class UIItemHelper
{
    /// <summary>
    /// 设置飞机图标
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public static void SetTextureAir(int id,UITexture texture,bool makePixelPerfect = true)
    {
        var exlrow = ExlDataMgr.AirPlane.GetRowById(id);
        // With no row for the id, the texture is left as it was.
        if (exlrow != null)
        {
            var path =exlrow.GetRowField(ExlField_AirPlane.OneOfRes).ToString();
            texture.mainTexture = GameAssetCache.LoadTexture(path);
        }
    }

    /// <summary>
    /// 设置英雄头像图标
    /// </summary>
    /// <param name="path"></param>
    /// <param name="texture"></param>
    public static void SetTextureIcon(string path, UITexture texture, bool makePixelPerfect = true, int repeatCount = 5)
    {
        texture.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, (assetName) =>
        {
            // The callback counts as success only when its asset name matches path ignoring case;
            // a second load then assigns the loaded texture.
            if (!string.IsNullOrEmpty(assetName) && assetName.ToLower() == path.ToLower())
            {
                texture.mainTexture = GameAssetCache.LoadTexture(path, true, true);//再次main才有值
            }
            else
            {
                // Each retry passes repeatCount minus one and zero stops, so the default of 5
                // allows up to five retries in one chain.
                if (repeatCount == 0)
                {
                    return;
                }
                UIItemHelper.SetTextureIcon(path, texture, makePixelPerfect, repeatCount - 1);
                GameDebug.Log(" Start New Load Texture.  Path : " + path + "    " + repeatCount);
            }
        });
    }

    public static void SetTextureIcon()
    {
    }
}
