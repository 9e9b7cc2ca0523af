/*
 * Displays an item-type reward (type 3 or 4) inside an exchange row. InitItem reads the item id
 * and count from the exchange row, then takes the name, quality colour and icon path from the item
 * sheet. ShowIcon then shows one of two icon textures. Textures load through GameAssetCache with
 * DownLoaAssetCallback, which reassigns them once the asset named IconPath has arrived. OnClick
 * passes the id and count on to ResupplyMgr.
 */
using UnityEngine;
using System;


public class ExchangeItemInfo : MonoBehaviour
{
    public UILabel Name;
    public UILabel Count;
    public UITexture EquipItemIcon;
    public UITexture TCItemIcon;
    public UITexture QualityBg;
    int ItemType;
    private int ItemID;
    private int QualityId;
    private string IconPath;
    private int ItemCount;

    public void InitItem(ExlRow row, int _itemType)
    {
        ItemType = _itemType;
        if (row != null)
        {
            this.ItemID = (int)row.GetRowField(ExlField_ExchangeConfig.ItemID);
            this.ItemCount = (int)row.GetRowField(ExlField_ExchangeConfig.ItemNumber);
            this.Count.text = row.GetRowField(ExlField_ExchangeConfig.ItemNumber).ToString();
        }
        // If row is null, ItemID keeps its earlier value (0 at first), and that value is used for
        // the lookup.
        ExlRow itemSheetRow = ExlDataMgr.Item.GetRowById(ItemID);
        if (itemSheetRow != null)
        {
            this.Name.text = ExlDataMgr.GetTranslation(itemSheetRow.GetRowField(ExlField_Item.ItemName).ToString()); ;
            QualityId = (int)(itemSheetRow.GetRowField(ExlField_Item.ItemQuality)); ;
             this.QualityBg.color = GameAssetCache.GetQualityTipBgColor(this.QualityId);

            IconPath = itemSheetRow.GetRowField(ExlField_Item.Res).ToString();
        }
        ShowIcon();
    }
    private void ShowIcon()
    {
        EquipItemIcon.gameObject.SetActive(ItemType == 3);
        TCItemIcon.gameObject.SetActive(ItemType == 4);
        // Any type other than 3 loads into the TC icon, but only type 4 makes that icon visible.
        if (ItemType == 3)
        {
            EquipItemIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
        else
        {
            TCItemIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }

    public void OnClick()
    {
        Game.ResupplyMgr.ClickItem(this.ItemID, this.ItemCount, this.gameObject);
    }


    private void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        // Both names are lowercased, so the match ignores case; both textures are refreshed,
        // though only one is active.
        if (this.IconPath.ToLower() == assetName)
        {
            EquipItemIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
            TCItemIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }


}
