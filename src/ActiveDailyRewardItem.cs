/*
 * One reward slot. InitActiveDailyRewardItem takes an item id and count and fills the icon,
 * quality background, name, count and a corner number from the Item table. It also keeps the
 * description text that OnClick shows as a tip. Textures load through GameAssetCache with a
 * download callback that reloads the icon once its asset arrives. namedes and Dec, both set during
 * init, decide which tip OnClick opens.
 */
using UnityEngine;


public class ActiveDailyRewardItem : MonoBehaviour
{

    public UITexture IconSpr;
    private string IconStr;

    public UILabel Goldpackage_DescLabel;
    public UILabel GoldPackage_Count;
    public GameObject fangkuang;
    public UITexture QualityBg;
    public UILabel ItemNameLab;


    /// <summary>
    /// Item id of the last init, used by OnClick.
    /// </summary>
    private int ItemID = 0;
    /// <summary>
    /// Description formatted with the owned count. It keeps its previous value if formatting throws
    /// or the row is missing.
    /// </summary>
    string namedes = string.Empty;
    /// <summary>
    /// Tip text for OnClick: the formatted description when formatting worked, else the raw
    /// translation, with "0" turned into empty.
    /// </summary>
    string Dec = string.Empty;

    public void InitActiveDailyRewardItem(int itemID = 0, int count = 0)
    {

        ItemID = itemID;
        ExlRow itemLine = ExlDataMgr.Item.GetRowById(itemID);
        if (itemLine != null)
        {
            string formatted = null;
            try
            {
                // The description is a format string whose {0} receives the owned count via
                // GameCoinUtil.ToQianFenHaoString. A malformed format throws and is caught, which
                // leaves formatted null.
                namedes = string.Format(ExlDataMgr.GetTranslation (itemLine.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(itemID)));
                formatted = namedes;
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: "+itemID);
            }
            // Falls back to the raw translated description when formatting failed.
            Dec = ExlDataMgr.GetTranslation(itemLine.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (formatted != null)
                Dec = formatted;
            if (Dec == "0")
                Dec = string.Empty;
        }
        IconStr = ExlField_Item.GetItemRes(itemID);
        IconSpr.mainTexture = GameAssetCache.LoadTexture(IconStr,downLoadEndCallback: DownLoadAssetCallback);
        // When GetItemTypeState is true, the count goes into the name and the count label shows
        // x1. Otherwise the name is built with 0 and the label shows the count, so a count of 5
        // gives x5.
        if (ExlField_Item.GetItemTypeState(itemID))
        {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemID, count);
            GoldPackage_Count.text = string.Format("x{0}", 1);
        }
        else
        {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemID, 0);
            GoldPackage_Count.text = string.Format("x{0}", count);
        }

        string showNum = ExlField_Item.GetItemShowNum(itemID);
        // "-1" hides the corner label; a numeric value is shown through ToQianFenHaoString, and
        // any other text is shown as is.
        if (showNum == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int parsedShowNum=-1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(showNum, out parsedShowNum))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(parsedShowNum);
            }
            else
            {
                ItemNameLab.text = showNum;
            }
        }

        // QualityBg may be unset on the prefab, so it is checked before use.
        if (QualityBg != null)
        {
            QualityBg.mainTexture = GameAssetCache.LoadTexture(GetQuality(itemID), downLoadEndCallback: DownLoadAssetCallback);
        }
    }
    private void DownLoadAssetCallback(string assetName)
    {
        // Only the main icon is reloaded here; a download matching the quality texture name
        // changes nothing.
        if (string.IsNullOrEmpty(assetName))
            return;
        assetName = assetName.ToLower();
        if((IconStr.ToLower() == assetName))
        {

            IconSpr.mainTexture = GameAssetCache.LoadTexture(IconStr, downLoadEndCallback: DownLoadAssetCallback);
            return;
        }
    }
    /// <summary>
    /// Maps item quality 1 to 5 to a background texture path; -1 and any other value give an empty
    /// string.
    /// </summary>
    private string GetQuality(int itemID)
    {

        string name = string.Empty;
        switch (ExlField_Item.GetItemQua(itemID))
        {
            case -1:
                break;
            case 1:
                name = "Textures/NewCommonIcons/TY_pinzhidi_bai";
                break;

            case 2:
                name = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                break;
            case 3:
                name = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case 4:
                name = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case 5:
                name = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;
        }
        return name;
    }


    /// <summary>
    /// Position codes 0 to 8 set the pivot and an offset of 18 horizontally and 15 vertically from
    /// the centre. 0 is centre, 1 top, 2 to 4 the right side from top to bottom, 5 bottom, and 6 to
    /// 8 the left side from bottom to top. Other values leave the label where it was.
    /// </summary>
    void SetItemNameLabPosition(int position)
    {
         switch(position)
         {
             case 0:
                 ItemNameLab.pivot = UIWidget.Pivot.Center;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                 break;
             case 1:
                 ItemNameLab.pivot = UIWidget.Pivot.Center;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(0, 15, 0);
                 break;
             case 2:
                 ItemNameLab.pivot = UIWidget.Pivot.Right;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(18, 15, 0);
                 break;
             case 3:
                 ItemNameLab.pivot = UIWidget.Pivot.Right;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(18, 0, 0);
                 break;
             case 4:
                 ItemNameLab.pivot = UIWidget.Pivot.Right;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(18, -15, 0);
                 break;
             case 5:
                 ItemNameLab.pivot = UIWidget.Pivot.Center;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(0, -15, 0);
                 break;
             case 6:
                 ItemNameLab.pivot = UIWidget.Pivot.Left;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(-18, -15, 0);
                 break;
             case 7:
                 ItemNameLab.pivot = UIWidget.Pivot.Left;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(-18, 0, 0);
                 break;
             case 8:
                 ItemNameLab.pivot = UIWidget.Pivot.Left;
                 ItemNameLab.gameObject.transform.localPosition = new Vector3(-18, 15, 0);
                 break;
         }
    }
    void OnClick()
    {
        // Returns early when TipMessageMgr shows its own box for this item.
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemID))
            return;
        // With no description, the tip shows namedes, or the item name when namedes is "0".
        // Otherwise the tip has the name as its title and the description as its body, with a
        // higher offset.
        if (Dec == string.Empty)
        {
            if (namedes != "0")
                DesTipMgr.OnenTip(string.Empty, namedes, base.gameObject, new Vector3(0, 20, 0), false);
            else
                DesTipMgr.OnenTip(string.Empty, Goldpackage_DescLabel.text, base.gameObject, new Vector3(0, 20, 0), false);
        }
        else
        {
            DesTipMgr.OnenTip(Goldpackage_DescLabel.text, Dec, base.gameObject, new Vector3(0, 123, 0), true);
        }
    }
}
