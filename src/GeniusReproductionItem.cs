/*
 * Shows one selectable item cell. Init looks up the item row by id, loads the icon and quality
 * background textures, and writes how many of that item the player owns. A click hands the row to
 * the owner's callback before turning this cell's highlight on, so the owner can clear every
 * highlight first and this cell still ends up selected. Texture loads pass DownLoaAssetCallback,
 * which reloads whichever of the two textures matches a finished download by case-insensitive
 * path.
 */
using UnityEngine;
using net_pb;

public class GeniusReproductionItem : MonoBehaviour
{
    public UILabel OwnNum;

    public UITexture IconTex;

    public UITexture IconQua;

    public UISprite SelctSpr;

    /// <summary>
    /// Callback the owning list supplies through Init; it receives the clicked item's table row.
    /// </summary>
    public delegate void SelectOwn(ExlRow row);

    string IconPath;//物品图标路径
    string bgIconPath;//物品背景路径

    int ItemId;
    ExlRow exlRow;
    SelectOwn selectOwn;
    public void Init(int Itemid,SelectOwn select)
    {
        ItemId = Itemid;
        selectOwn = select;

         exlRow = ExlDataMgr.Item.GetRowById(Itemid);
         // ItemQuality is cast to int and drives both the background texture path and whether
         // IconQua is shown.
         SetItemBg((int)exlRow.GetRowField(ExlField_Item.ItemQuality));
        IconPath = exlRow.GetRowField(ExlField_Item.Res).ToString();
        IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        OwnNum.text = Game.ItemsMgr.ItemOwnCount(Itemid) + "";
    
    }
    public void OnBtnClick()
    {
        // The callback runs before the highlight is set because the owner's handler clears every
        // visible cell's highlight; in the other order nothing would stay selected.
        selectOwn(exlRow);
        SetSelectActivy(true);
    }
    public void SetSelectActivy(bool activy)
    {
        SelctSpr.gameObject.SetActive(activy);
    }
    void SetItemBg(int itemquality)
    {
        bgIconPath = GameAssetCache.GetQualityPath(itemquality);
        IconQua.mainTexture = GameAssetCache.LoadTexture(bgIconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        // -1 hides the background and 1 through 6 show it; any other value only logs and leaves
        // IconQua's visibility as it was.
        switch (itemquality)
        {
            case -1:
                IconQua.gameObject.SetActive(false);
                break;
            case 1:
                IconQua.gameObject.SetActive(true);
                break;
            case 2:
                IconQua.gameObject.SetActive(true);
                break;

            case 3:
                IconQua.gameObject.SetActive(true);
                break;
            case 4:
                IconQua.gameObject.SetActive(true);
                break;
            case 5:
                IconQua.gameObject.SetActive(true);
                break;
            case 6:
                IconQua.gameObject.SetActive(true);
                break;
            default:
                GameDebug.Log("出现了不同颜色的背景");
                break;
        }

    }
    //下载事件
    private void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        // Both sides are lowered before comparing, so "Icons/A" matches "icons/a"; the icon path
        // is checked first, so if both paths are equal only the icon is reloaded.
        assetName = assetName.ToLower();
        if (IconPath.ToLower() == assetName)
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
        else if (bgIconPath.ToLower() == assetName)
        {
            IconQua.mainTexture = GameAssetCache.LoadTexture(bgIconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }


}
