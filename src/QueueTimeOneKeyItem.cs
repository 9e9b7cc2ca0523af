/*
 * Fills one item row of the speed-up list from the item table with its icon, quality frame, name,
 * count and reward text. InitOneKeyItem does the setup and passes DownLoadAssetCallback with the
 * icon load, so a texture that finishes downloading later is applied only if it is still the icon
 * this row wants.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class QueueTimeOneKeyItem : MonoBehaviour
{
    public UILabel ItemName;
    public UILabel ItemCount;
    public UILabel RewardCount;
    public UITexture ItemIcon;
    public UITexture IconBack;
    private int itemid;
    /// <summary>
    /// Icon asset name of the current item; the download callback compares it without regard to
    /// case.
    /// </summary>
    private string IconStr = string.Empty;

    /// <summary>
    /// Ignores empty names and downloads for any icon other than IconStr, which can arrive after
    /// the row has been reused for another item.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            assetName = assetName.ToLower();
            if (this.IconStr.ToLower() == assetName)
            {
                this.ItemIcon.mainTexture = GameAssetCache.LoadTexture(this.IconStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
            }
        }
    }

    public void InitOneKeyItem(int itemid, int itemcount)
    {
        this.itemid = itemid;
        ExlRow rowById = ExlDataMgr.Item.GetRowById(itemid);
        if (rowById != null)
        {
            this.IconStr = rowById.GetRowField(ExlField_Item.Res).ToString();
            this.ItemIcon.mainTexture = GameAssetCache.LoadTexture(this.IconStr, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
            // When GetItemTypeState is true, the name is a format string filled with the owned
            // count and the count column shows 1; otherwise the name is plain and the given count
            // is shown.
            if (ExlField_Item.GetItemTypeState(itemid))
            {
                this.ItemName.text = string.Format(ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(itemid)));
                this.ItemCount.text = "1";
            }
            else
            {
                this.ItemName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString());
                this.ItemCount.text = GameCoinUtil.ToQianFenHaoString(itemcount);
            }
            this.IconBack.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath((int) rowById.GetRowField(ExlField_Item.ItemQuality)), true, true, true, true, true, null, null);
            this.SetShowNum(rowById.GetRowField(ExlField_Item.ShowNum).ToString());
        }
    }

    /// <summary>
    /// A ShowNum of -1 hides the reward label. Values without a percent sign are translated first.
    /// The result is formatted as a number if it parses as an int and shown as text otherwise, so
    /// 50% stays 50%.
    /// </summary>
    private void SetShowNum(string showNum)
    {
        if (showNum == "-1")
        {
            this.RewardCount.gameObject.SetActive(false);
        }
        else
        {
            if (!showNum.Contains("%"))
            {
                showNum = ExlDataMgr.GetTranslation(showNum);
            }
            int result = -1;
            this.RewardCount.gameObject.SetActive(true);
            if (int.TryParse(showNum, out result))
            {
                this.RewardCount.text = GameCoinUtil.ToQianFenHaoString(result);
            }
            else
            {
                this.RewardCount.text = showNum;
            }
        }
    }
}
