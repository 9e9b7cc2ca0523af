/*
 * Shows one bonus entry of a hero. It loads the icon and quality background, looks up the bonus
 * name and tip text by bonus id, and computes the displayed amount from the genius value table
 * scaled by arg. Initialising shows or hides the entry depending on whether that amount is zero,
 * then repositions the parent UIGrid so the visible entries close up. Clicking opens a tip through
 * DesTipMgr. A late icon download reloads the texture only if it still matches the icon currently
 * requested.
 */
using UnityEngine;

/// <summary>
/// 势力区-伙伴加成资源的管理
/// </summary>
public class PowerAreaHeroBuffer : MonoBehaviour
{
    public UITexture Icon;              //加成图标
    public UITexture QualityBack;       //品质背景
    public UILabel Dec;                 //名称
    public UILabel BoostValue;          //加成数值

    /// <summary>
    /// Starts empty so a click before initialisation takes the untitled tip branch.
    /// </summary>
    private string BoostTips = string.Empty;    //加成描述

    /// <summary>
    /// Name of the icon last requested; DownLoadAssetCallback compares against it to drop downloads
    /// for icons replaced since.
    /// </summary>
    private string IconStr;

    public void ResetBuffer()
    {
        // Hides the entry without repositioning the parent grid.
        gameObject.SetActive(false);
        IconStr = string.Empty;
        Icon.mainTexture = null;
        Dec.text = string.Empty;
        BoostValue.text = string.Empty;
        QualityBack.mainTexture = null;
    }

    /// <summary>
    /// 显示加成
    /// </summary>
    /// <param name="res">图标</param>
    /// <param name="boostid">属性Id</param>
    /// <param name="boostvalue"></param>
    /// <param name="quality">品质</param>
    public void InitPowerAreaHeroBuffer(string res, int boostid, int boostvalue, int talent, int level, float arg, int quality)
    {
        IconStr = res;
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        Dec.text = ExlField_RoleBoosts.GetBoostsName(boostid);
        BoostTips = ExlField_RoleBoosts.GetBoostsTipsInfo(boostid);
        QualityBack.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality), true, true, true, true, true, null, null);
        // The table value is scaled by arg and truncated, e.g. 150 * 0.5 gives 75 and 3 * 0.3
        // gives 0, which hides the entry.
        int value = (int)(ExlField_GeniusValue.GetBoostValue(boostvalue, talent, level) * arg);
        if (value == 0)
        {
            gameObject.SetActive(false);
            UIGrid uiGrid = gameObject.transform.parent.gameObject.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                uiGrid.Reposition();
            }
            // Returning here skips the value text, so a hidden entry keeps whatever BoostValue
            // text it had before.
            return;
        }
        else
        {
            gameObject.SetActive(true);
            UIGrid uiGrid = gameObject.transform.parent.gameObject.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                uiGrid.Reposition();
            }
        }


        //数值类型
        if (ExlField_RoleBoosts.GetValueType(boostid) == 0)
        {
            BoostValue.text = "+ " + GameCoinUtil.ToQianFenHaoString(value);
        }
        else
        {
            // Percent types are stored in hundredths, e.g. 250 shows as "+ 2.5 %".
            BoostValue.text = "+ " + value / 100f + " %"; ;
        }
    }

    /// <summary>
    /// 点击加成
    /// </summary>
    public void OnClick()
    {
        if (BoostTips == string.Empty || BoostTips == "0")
        {
            DesTipMgr.OnenTip(string.Empty, BoostTips, gameObject, new Vector3(10, -30, 0), false, true);
        }
        else
        {
            DesTipMgr.OnenTip(Dec.text, BoostTips, gameObject, new Vector3(0, -50, 0), true, true);
        }
    }

    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName)) { return; }
        assetName = assetName.ToLower();

        // Case-insensitive match against the current icon; downloads for other names are ignored.
        if (IconStr.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
}
