/*
 * Renders one reward cell. InitZeroGoldItem stores the item id, shows the count as "×N", loads the
 * icon texture, picks a quality background sprite and places an optional number label, all from
 * item config. Icon loads can finish later, so the download callback repeats SetItemIcon when the
 * asset matching _CurrIconAsset arrives. OnClick routes by item type and then by item group to a
 * detail window: equipment decompose info, a hero detail view, a carrier panel, the aircraft info
 * window, or a plain text tip.
 */
using UnityEngine;
using net_pb;

public class ZeroGoldItem : MonoBehaviour
{
    public UITexture IconSpr;
    public UISprite IconQuaDiSpr;

    public UILabel Goldpackage_DescLabel;
    public GameObject fangkuang;
    public UILabel ItemNameLab;

    /// <summary>
    /// Cached by InitZeroGoldItem so the download callback can rerun SetItemIcon with the same
    /// arguments.
    /// </summary>
    private int _Itemtype = 0;
    private string _CurrIconAsset = string.Empty;

    private int itemCcount;
    /// <summary>
    /// Zero means the cell was never initialised, and OnClick ignores clicks in that case.
    /// </summary>
    private int itemID;
    public void InitZeroGoldItem(int itemid, int itemcount)
    {
        itemID = itemid;
        Goldpackage_DescLabel.text = "×" + itemcount;

        _CurrIconAsset = ExlField_Item.GetItemRes(itemID);
        _Itemtype = ExlField_Item.GetItemType(itemID);

        //设置图片
        SetItemIcon(_Itemtype, _CurrIconAsset);

        //设置背景
        SetBgIcon(ExlField_Item.GetItemQua(itemID));

        //设置名字label
        ItemNameLab.text = string.Empty;
        // A show-number of "-1" hides the label; a string that parses as an integer goes through
        // GameCoinUtil.ToQianFenHaoString, and any other text is shown unchanged.
        string showNumStr = ExlField_Item.GetItemShowNum(itemID);
        if (showNumStr == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int shownum = -1;
            // The position is set only when the label is visible; format codes outside 0–8 leave
            // the label where it was.
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(showNumStr, out shownum))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(shownum); ;
            }
            else
            {
                ItemNameLab.text = showNumStr; ;
            }
        }
    }
    void SetItemIcon(int itemType, string iconName)
    {
        IconSpr.mainTexture = GameAssetCache.LoadTexture(iconName, true, true, true, true, true, null, this.DownLoadIconCallbackByInitItemList);
        if (IconSpr != null)
        {
            // The widget's current height is the reference size; fragment types keep the texture's
            // aspect ratio at that height, and all other types are forced square.
            int height = IconSpr.height;
            //碎片高和宽不对等做特殊处理
            if (itemType == 62 ||
                itemType == 63 ||
                itemType == 64)
            {
                // MakePixelPerfect resizes to the texture, then the width is rescaled at the
                // original height; for example, a 64x128 texture in a 100-high widget gets width
                // 64/128*100 = 50.
                IconSpr.MakePixelPerfect();
                IconSpr.width = (int)(((float)IconSpr.mainTexture.width / IconSpr.mainTexture.height) * height);
                IconSpr.height = height;
            }
            else
                IconSpr.width = height;
        }
    }


    void SetBgIcon(int pinzhi)
    {
        // Quality -1 hides the background; any other value takes its sprite name from
        // GameAssetCache.GetQualityBgItem.
        if (pinzhi == -1)
        {
            IconQuaDiSpr.gameObject.SetActive(false);
        }
        else if (IconQuaDiSpr != null)
        {
            IconQuaDiSpr.gameObject.SetActive(true);
            IconQuaDiSpr.spriteName = GameAssetCache.GetQualityBgItem(pinzhi);
        }
    }

    void SetItemNameLabPosition(int position)
    {
        // The codes go clockwise around the cell from the top: 1 top centre, 2 top right, 3 middle
        // right, 4 bottom right, 5 bottom centre, 6 bottom left, 7 middle left, 8 top left, and 0
        // is the centre. Right-side spots use a Right pivot and left-side spots a Left pivot, so
        // the text extends toward the middle.
        switch (position)
        {
            case 0:
                ItemNameLab.pivot = UIWidget.Pivot.Center;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 1:
                ItemNameLab.pivot = UIWidget.Pivot.Center;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(0, 38, 0);
                break;
            case 2:
                ItemNameLab.pivot = UIWidget.Pivot.Right;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(48, 38, 0);
                break;
            case 3:
                ItemNameLab.pivot = UIWidget.Pivot.Right;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(48, 0, 0);
                break;
            case 4:
                ItemNameLab.pivot = UIWidget.Pivot.Right;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(48, -38, 0);
                break;
            case 5:
                ItemNameLab.pivot = UIWidget.Pivot.Center;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(0, -38, 0);
                break;
            case 6:
                ItemNameLab.pivot = UIWidget.Pivot.Left;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(-48, -38, 0);
                break;
            case 7:
                ItemNameLab.pivot = UIWidget.Pivot.Left;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(-48, 0, 0);
                break;
            case 8:
                ItemNameLab.pivot = UIWidget.Pivot.Left;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(-48, 38, 0);
                break;
            default:
                break;
        }
    }


    void DownLoadIconCallbackByInitItemList(string assetName)
    {
        // The name is compared case-insensitively with the icon currently wanted, so a late
        // callback for an earlier icon of a reused cell is ignored.
        if (!string.IsNullOrEmpty(_CurrIconAsset) && _CurrIconAsset.ToLower() == assetName.ToLower())
        {
            SetItemIcon(_Itemtype, _CurrIconAsset);
        }
    }

    void OnClick()
    {
        if (itemID == 0)
        {
            return;
        }
        string ItemName = string.Empty;
        string des = string.Empty;
        int itemType = ExlField_Item.GetItemType(itemID);
        // Type 66 opens the decompose window only when a CVEquipment row exists; otherwise it
        // falls through to the group checks further down.
        if (itemType == 66)
        {
            ExlRow EquipRow = ExlDataMgr.CVEquipment.GetRowById(itemID);
            if (EquipRow != null)
            {
                ComponentBase equipInfoComponent = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec");
                DecomposeDec decomposeDec = (DecomposeDec)equipInfoComponent;
                decomposeDec.InitDecomposeDec(itemID);
                return;
            }
        }
        else if ((itemType >= 62 && itemType <= 64) ||
        itemType == 68
        )
        {
            // Types 62–64 and 68 open the hero detail view. arg2 is forced to 40 for type 64 and
            // to 45 for type 68. The growth row comes from arg3 by line for type 62 and by tier
            // for types 63 and 64; for type 68 it comes by tier from arg2, which is 45.
            var windowComponet = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI");
            var detailUI = (PowerAreaOtherHeroDetailUI)windowComponet;
            int arg1 = ExlField_Item.GetItemArg1(itemID);
            int arg2 = ExlField_Item.GetItemArg2(itemID);
            int arg3 = ExlField_Item.GetItemArg3(itemID);
            if (itemType == 64)
            {
                arg2 = 40;
            }
            if (itemType == 68)
            {
                arg2 = 45;
            }
            ExlRow genusrow = null;
            double arg1Pro = 0;
            if (itemType == 62)
            {
                genusrow = ExlField_GeniusGrow.GetRowByLine(arg3);
            }
            if (itemType == 63 || itemType == 64)
            {
                genusrow = ExlField_GeniusGrow.GetRowByQuaTier(arg3);
            }
            if (itemType == 68)
            {
                genusrow = ExlField_GeniusGrow.GetRowByQuaTier(arg2);
            }
            // With arg2 equal to 40 or 45 and a row found, the shown value is the row's QuaTier;
            // every other case takes GetPointByLevel of the row at level arg2.
            if (arg2 == 45 && genusrow != null)
            {
                arg1Pro = (int)genusrow.GetRowField(ExlField_GeniusGrow.QuaTier);
            }
            else if (arg2 == 40 && genusrow != null)
            {
                arg1Pro = (int)genusrow.GetRowField(ExlField_GeniusGrow.QuaTier);
            }
            else
            {
                arg1Pro = ExlField_GeniusGrow.GetPointByLevel(genusrow, arg2);
            }
            detailUI.InitPowerAreaHeroDetailUI(arg1, arg2, arg1Pro);
            // Only types 64 and 68 switch the view to the item hero display.
            if (itemType == 64 || itemType == 68)
            {
                detailUI.ShowItemHero();
            }
            return;
        }
        // Group 10 shows a carrier at level 1 with zero exp, built from the item's Arg1, in the
        // carrier panel; group 9 opens the aircraft info window the same way
        // ZeroGoldBuyUI.ClickAirInfo does.
        int itemGroup = ExlField_Item.GetItemGroup(itemID);
        if (itemGroup == 10)
        {
            int carriorID = ExlField_Item.GetItemArg1(itemID);
            if (itemID > 0)
            {
                S2CAirCraftCarrier carrior = new S2CAirCraftCarrier();
                carrior.exp = 0;
                carrior.infoId = carriorID;
                carrior.level = 1;
                carrior.colorQuality = 1;
                ComponentBase carrierInfo = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesPanel");
                ((CVDesPanel)carrierInfo).Init(carrior, true);
            }
        }
        else if (itemGroup == 9)
        {
            ComponentBase airIfoUi = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI");
            AirInfoUI airInfo = (AirInfoUI)airIfoUi;
            PBItem airItem = new PBItem();
            PBPlaneInfo info = new PBPlaneInfo();
            info.level = 1;
            info.plane_id = itemID;
            airItem.item_id = itemID;
            airItem.plane = info;
            ExlRow rows = ExlDataMgr.AirPlane.GetRowById(itemID);
            airInfo.InitAirInfoState(airItem, rows, 0, false, false);
            airInfo.SetInfoShow();
            airInfo.setCheckDecBtn(true);
            WorldUIMain.Instance.HideWeakGuide();
        }
        else
        {
            ItemName = ExlField_Item.GetItemName(itemID, itemCcount);
            des = ExlField_Item.GetItemDes(itemID);
            // A name that is empty or "0" falls back to an untitled tip showing the number label's
            // text.
            if (!string.IsNullOrEmpty(ItemName) && ItemName != "0")
            {
                DesTipMgr.OnenTip(ItemName, des, this.gameObject, new Vector3(0, 20, 0), true);
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, ItemNameLab.text, this.gameObject, new Vector3(0, 20, 0), false);
            }
        }


    }
}
