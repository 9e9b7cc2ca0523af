/*
 * Shows one buff entry: a translated name, a value string, a quality frame sprite and an icon
 * texture loaded by resource name. The callback passed to the loader loads the icon again when the
 * reported asset name matches IconRes, ignoring case.
 */
using UnityEngine;

public class ACEvolutionBufferItem : MonoBehaviour
{
    public UILabel BufferName;
    public UILabel BufferValue;
    public UITexture Icon;
    public UISprite IconQuality;
    private string IconRes = string.Empty;

    public void InitBufferItem(string buffname, string value, string res, int quality)
    {
        IconRes = res;
        BufferName.text = ExlDataMgr.GetTranslation(buffname);
        BufferValue.text = value;
        Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);
        IconQuality.spriteName = GameAssetCache.GetZhuangbeiQualityBg(quality);
    }

    /// <summary>
    /// Null or empty names are ignored, and so is any name that differs from IconRes.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (IconRes.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }
}
