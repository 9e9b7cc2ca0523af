/*
 * Fills one reward cell for an item id and count: the count label, the icon, a quality frame and
 * an optional number label, all read from the item tables. It also prepares the description
 * strings that a press on the cell shows. On press, an item that maps to a plane opens the plane
 * info window. Otherwise TipMessageMgr may show its own box, and failing that a description tip
 * opens; release closes the tip. Icons load asynchronously, and a callback reloads the icon once
 * its download finishes.
 */
using UnityEngine;
using net_pb;

public class TaskGetItem : MonoBehaviour
{
    public UITexture ItemIcon;
    string IconStr;

    public UITexture qualityKT;
    public UILabel ItemNameLab;
    public UILabel ItemNumLab;
    string ResDes;
    /// <summary>
    /// Item id from the last InitGetItem call, used by ClickPhotoDown.
    /// </summary>
    int PlaneId;
    /// <summary>
    /// Description formatted with the owned count; it stays "0" when the description text is "0",
    /// which sends the tip to ResDes instead.
    /// </summary>
    string namedes = string.Empty;
    string Dec = string.Empty;
    string ItemName = string.Empty;

    /// <summary>
    /// Dec first holds the raw translated description; inside the try it becomes that text
    /// formatted with the player's owned count, so a format failure is logged and leaves Dec as the
    /// raw text.
    /// </summary>
    public void InitGetItem(int itemID = 0, int count = 0)
    {
        PlaneId = itemID;
        ExlRow line = ExlDataMgr.Item.GetRowById(itemID);
        if (line != null)
        {
            Dec = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString());
            try
            {
                namedes = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(itemID)));
                Dec = namedes;
                ItemName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + itemID);
            }
            // A description of "0" means none, so Dec is emptied and ClickPhotoDown takes its
            // no-description path.
            if (Dec == "0")
            {
                Dec = string.Empty;
            }
        }
        // ResDes is set only for items GetItemTypeState accepts; otherwise it keeps its earlier
        // value.
        if (ExlField_Item.GetItemTypeState(itemID))
        {
            ResDes = ExlField_Item.GetItemName(itemID, count) ;
        }

        ItemNumLab.text = "x" + count;

        //获取图片资源信息
        IconStr = ExlField_Item.GetItemRes(itemID);
        // The icon may not be ready yet; DownLoadAssetCallback reloads it when the download
        // finishes.
        ItemIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        // "-1" hides the number label; a numeric value is formatted with
        // GameCoinUtil.ToQianFenHaoString; any other text is shown unchanged.
        string imageStr = ExlField_Item.GetItemShowNum(itemID);
        if (imageStr == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int parsedNumber = -1;
            ItemNameLab.gameObject.SetActive(true);
            if(int.TryParse(imageStr , out parsedNumber))
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(parsedNumber);
            else
                ItemNameLab.text = imageStr;
        }

        if (qualityKT != null)
        {
            qualityKT.mainTexture = GameAssetCache.LoadTexture(GetQuality(itemID), true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Only the icon path is matched, case ignored; other finished assets are ignored.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
            return;
        assetName = assetName.ToLower();
        if (IconStr.ToLower() == assetName)
        {
            //获取图片资源信息
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    /// <summary>
    /// Qualities 1 to 6 map to frame textures; -1 and any other value give an empty path.
    /// </summary>
    string GetQuality(int itemID)
    {
        string returnstr = string.Empty;
        switch (ExlField_Item.GetItemQua(itemID))
        {
            case -1:
                break;
            case 1:
                returnstr = "Textures/NewCommonIcons/TY_pinzhidi_bai";
                break;
            case 2:
                returnstr = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                break;
            case 3:
                returnstr = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case 4:
                returnstr = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case 5:
                returnstr = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;
            case 6:
                returnstr = "Textures/NewCommonIcons/TY_pinzhidi_hong";
                break;
        }
        return returnstr;
    }

    /// <summary>
    /// Places the label around the icon: 0 is centred, 1 is above, then clockwise 2 upper right
    /// through 8 upper left. Right-side spots use a right pivot, left-side ones a left pivot, and
    /// other values leave the label unchanged.
    /// </summary>
    void SetItemNameLabPosition(int position)
    {
        switch (position)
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
    // 显示物品信息
    public void ClickPhotoDown()
    {
        // Items that GetMakePlaneID maps to a plane open the plane info window with a level-1
        // plane; these messages are built only for that window.
        PBItem item = new PBItem();
        PBPlaneInfo info = new PBPlaneInfo();
        int id = ExlField_AirPlaneMake.GetMakePlaneID(PlaneId);
        if (id != 0)
        {
            ComponentBase UI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI");
            AirInfoUI Infor = (AirInfoUI)UI;
            info.level = 1;
            info.plane_id = id;
            item.item_id = id;
            item.plane = info;
            ExlRow line1 = ExlDataMgr.AirPlane.GetRowById(id);
            Infor.InitAirInfoState(item, line1, 0, false, false, false);
            Infor.SetInfoShow();
            WorldUIMain.Instance.HideWeakGuide();
        }
        else
        {
            //没有天赋，开始寻找装备大宝箱
            if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(PlaneId))
            {
                // TipMessageMgr has shown its own box for this item, so no description tip is
                // opened.
                return;
            }
            // With no description, the tip shows namedes, or ResDes when namedes is "0"; with a
            // description, it shows ResDes as title and Dec, placed higher at 123.
            if (Dec == string.Empty)
            {
                if (namedes != "0")
                {
                    DesTipMgr.OnenTip(string.Empty, namedes, this.gameObject, new Vector3(0, 20, 0), false);
                }
                else
                {
                    DesTipMgr.OnenTip(string.Empty, ResDes, this.gameObject, new Vector3(0, 20, 0), false);
                }
            }
            else
            {
                DesTipMgr.OnenTip(ResDes, Dec, this.gameObject, new Vector3(0, 123, 0), true);
            }
        }
    }

    public void ClickPhotoUp()
    {
        DesTipMgr.CloseTip();
    }
}
