/*
 * Fills one cost entry: the item's icon, a background chosen by its quality, and an "owned/needed"
 * count that is white when the player holds enough and light red otherwise. Both texture paths are
 * kept in fields so the shared load callback can tell which texture a reported asset belongs to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CostItemInfo : MonoBehaviour
{
    public UITexture IconTex;
    public UILabel CostCount;
    public UITexture IconBg;
    private String IconPath;
    private String IconBgPath;

    public void Init(int itemid,int NeecNum)
    {
        ExlRow ItemRow = ExlDataMgr.Item.GetRowById(itemid);
        IconPath = ItemRow.GetRowField(ExlField_Item.Res).ToString();
        IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoadAssetCallback);

        int quality = (int)ItemRow.GetRowField(ExlField_Item.ItemQuality);
        IconBgPath = GameAssetCache.GetQualityPath(quality);
        IconBg.mainTexture = GameAssetCache.LoadTexture(IconBgPath, true, true, true, true, true, null, DownLoadAssetCallback);

        int ownItemCount = Game.ItemsMgr.ItemOwnCount(itemid);

        // For example, 1500 owned against 2000 needed fails this test, so the label turns red and
        // shows both numbers as formatted by ToQianFenHaoString.
        if (ownItemCount >= NeecNum)
        {
            CostCount.color = Color.white;
        }
        else
        {
            CostCount.color = new Color(1f, 83f / 255f, 83f / 255f, 1f);
        }

        CostCount.text = GameCoinUtil.ToQianFenHaoString(ownItemCount) + "/" + GameCoinUtil.ToQianFenHaoString(NeecNum);
    }

    private void DownLoadAssetCallback(String assetName)
    {
        if (String.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        // Names are compared ignoring case. A name matching both paths requests both textures
        // again.
        if (IconPath.ToLower() == assetName)
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if(IconBgPath.ToLower() == assetName)
        {
            IconBg.mainTexture = GameAssetCache.LoadTexture(IconBgPath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
}
