/*
 * Fills one item cell of the UI from an item ID and count, given directly, parsed from an
 * "id:count" string, or taken from a reward's arg1 and arg2, and opens a detail window or tip when
 * the cell is clicked. Each InitItemList overload and InitItemShow takes the same path: look up
 * the icon resource and item type in ExlField_Item, load the icon through SetItemIcon, write the
 * count label, place and fill ItemNameLab from the item's show value, then load the quality frame
 * through SetBgIcon. Texture loads pass callbacks that redo the work only if the arriving asset
 * name still matches _CurrIconAsset or IconQuaSprStr, so a late download for an earlier item is
 * ignored. OnClick uses itemID and falls back to PVeitemID, which only the int overload sets and
 * OnDisable does not clear.
 */
using UnityEngine;
using System;

/// <summary>
/// 物品详细信息显示： 带弹窗 
/// </summary>
public class Paypackage_info : MonoBehaviour {

    /// <summary>
    /// Item icon; SetItemIcon keeps its current height and derives the width from it.
    /// </summary>
    public UITexture IconSpr;
    
    /// <summary>
    /// Hidden by the int and single-string InitItemList overloads when active; the other init
    /// methods leave it as it is.
    /// </summary>
    public GameObject GeniusKuang;

    /// <summary>
    /// 装备品质边框
    /// </summary>
    public UITexture IconQuaSpr;

    /// <summary>
    /// 物品品质底框
    /// </summary>
    public UISprite IconQuaDiSpr;
    /// <summary>
    /// 道具描述文字
    /// </summary>
    public UILabel Goldpackage_DescLabel;

    /// <summary>
    /// 数量
    /// </summary>
    public UILabel GoldPackage_Count;

    /// <summary>
    /// 武将转换碎片底框
    /// </summary>
    public GameObject fangkuang;

    /// <summary>
    /// 碎片 或 数值
    /// </summary>
    public UILabel ItemNameLab; 

    /// <summary>
    /// Icon resource path of the item last shown; the icon download callback compares incoming
    /// asset names against it, ignoring case.
    /// </summary>
    private string _CurrIconAsset = string.Empty;
    /// <summary>
    /// Item type of the item last shown, kept so the download callback can redo the icon sizing
    /// with the same type.
    /// </summary>
    private int _Itemtype;

    /// <summary>
    /// 物品数量
    /// </summary>
    private int itemCcount;

    /// <summary>
    /// 物品的ID
    /// </summary>
    private int itemID;

    /// <summary>
    /// 备份ID 有的地方会强制赋值为0 用在点击tip提示中
    /// </summary>
    private int PVeitemID;

    /// <summary>
    /// 装备品质边框图片
    /// </summary>
    private string IconQuaSprStr;

    /// <summary>
    /// A disabled cell loses itemID, so a later OnClick falls back to PVeitemID, or does nothing if
    /// that is also 0.
    /// </summary>
    void OnDisable()
    {
        itemID = 0;
    }

    /// <summary>
    /// Changes only the ID that OnClick uses; icon, labels and PVeitemID stay as they were.
    /// </summary>
    public void SetItemId(int id)
    {
        itemID = id;
    }


    /// <summary>
    /// 初始化单个实力物品
    /// </summary>
    public void InitItemList(int ItemID, int ItemCcount)
    {
        itemID = ItemID;
        // PVeitemID keeps the same ID so a click still works after OnDisable has zeroed itemID.
        PVeitemID = ItemID;
        itemCcount = ItemCcount;
        //隐藏单个手牌 并默认为中间挂空 
        if (GeniusKuang != null && GeniusKuang.activeSelf)
        { GeniusKuang.SetActive(false); }

        // Icon path and type are stored in fields before loading because the download callback
        // reads them back.
        _CurrIconAsset = ExlField_Item.GetItemRes(itemID);
        _Itemtype = ExlField_Item.GetItemType(itemID);

        SetItemIcon(_Itemtype,_CurrIconAsset);
        // The description label gets the count text here; the count label below gets the same "x"
        // text.
        Goldpackage_DescLabel.text = string.Format("x{0}", itemCcount);
        ItemNameLab.text = string.Empty;
        string itemShow = ExlField_Item.GetItemShowNum(itemID);
        // A show value of "-1" hides the name label; any other value places the label by the
        // item's format and shows it, e.g. "1500" goes through GameCoinUtil.ToQianFenHaoString
        // while non-numeric text such as "abc" is shown as it stands.
        if (itemShow == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int itemNameShow = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            // TryParse keeps non-numeric show values from throwing; they drop to the raw-text
            // branch.
            if (int.TryParse(itemShow ,out itemNameShow))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(itemNameShow);
            }
            else
            {
                ItemNameLab.text = itemShow;
            }
        }

        GoldPackage_Count.text = "x" + itemCcount;
        // Quality -1 hides both frame widgets; SetBgIcon handles every other value.
        SetBgIcon(ExlField_Item.GetItemQua(itemID));
    }

   
    /// <summary>
    /// 初始化单个实物物品
    /// </summary>
    public void InitItemList(string itemStr)
    {
        // The string must be "id:count", e.g. "1001:5" gives itemID 1001 and count 5; any other
        // number of parts keeps the previous itemID and count, and a non-numeric part makes
        // int.Parse throw.
        string[] tempStr = itemStr.Split(':');
        if (tempStr.Length == 2)
        {
            itemID = int.Parse(tempStr[0]);
            itemCcount = int.Parse(tempStr[1]);
        }
        //隐藏单个手牌 并默认为中间挂空 
        if (GeniusKuang != null && GeniusKuang.activeSelf)
        { GeniusKuang.SetActive(false); } 
        _CurrIconAsset = ExlField_Item.TryToGetItemRes(itemID);
        _Itemtype = ExlField_Item.GetItemType(itemID);
        SetItemIcon(_Itemtype, _CurrIconAsset);
        // Unlike the int overload, the description label is not written here.
        GoldPackage_Count.text = string.Format("x{0}", itemCcount);
        ItemNameLab.text = string.Empty;
        string itemShow = ExlField_Item.GetItemShowNum(itemID);
        if (itemShow == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int itemNameShow = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(itemShow, out itemNameShow))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(itemNameShow);
            }
            else
            {
                ItemNameLab.text = itemShow;
            }
        }
        SetBgIcon(ExlField_Item.GetItemQua(itemID));
    }

	/// <summary>
	/// Download callback for the quality frame: when the arriving name matches IconQuaSprStr
	/// ignoring case, the texture is assigned again from LoadTexture with this method passed back
	/// as callback; a name from an older quality is ignored.
	/// </summary>
	private void DownLoadQuaSpr(string assetName)
	{
		if (!string.IsNullOrEmpty (assetName) && (IconQuaSprStr.ToLower () == assetName.ToLower ())) {
			IconQuaSpr.mainTexture = GameAssetCache.LoadTexture (IconQuaSprStr, true, true, true, true,true,null, DownLoadQuaSpr);
		}
	}

	/// <summary>
	/// Runs when an icon download arrives and redoes SetItemIcon only if the asset is still the
	/// current one, so a download for an item the cell no longer shows cannot replace the icon.
	/// </summary>
	private void DownLoadIconCallbackByInitItemList(string assetName)
	{
		if(!string.IsNullOrEmpty(_CurrIconAsset) && (_CurrIconAsset.ToLower() == assetName.ToLower()))
		{
			SetItemIcon(_Itemtype, _CurrIconAsset);
		}
	}

    private void SetItemIcon(int itemType, string iconName)
    {
        IconSpr.mainTexture = GameAssetCache.LoadTexture(iconName, true, true, true, 
		                                                 true, true, null, DownLoadIconCallbackByInitItemList);  
        if(IconSpr != null)
        {
            int size = IconSpr.height;
            // For item types 62 to 64 the width keeps the texture's aspect ratio at the old
            // height: with height 100 and a 200x300 texture the width becomes (int)(200/300*100) =
            // 66; MakePixelPerfect runs first, so the height is set back to size afterwards. Other
            // types become a size by size square.
            if (itemType == 62 || itemType == 63 || itemType == 64)
            {
                IconSpr.MakePixelPerfect();
                IconSpr.width = (int)((float)IconSpr.mainTexture.width / IconSpr.mainTexture.height * size);

                IconSpr.height = size;
            }
            else
            {
                IconSpr.width = size;
            }
            
        }
    }

    /// <summary>
    /// 初始化单个实物物品
    /// 带描述正文 和事件点击
    /// </summary>
    public void InitItemList(string itemStr, int depth, Game.OnClickCvDes onclickcvDes = null)
    {
        //拆出itemStr
        string[] tempStr = itemStr.Split(':');
        // Same "id:count" rule as the single-string overload; a string without exactly one colon
        // keeps the previous itemID and count.
        if (tempStr.Length == 2)
        {
            itemID = int.Parse(tempStr[0]);
            itemCcount = int.Parse(tempStr[1]);
        }

        _CurrIconAsset = ExlField_Item.TryToGetItemRes(itemID);
        _Itemtype = ExlField_Item.GetItemType(itemID);
        SetItemIcon(_Itemtype, _CurrIconAsset);
        GoldPackage_Count.text = string.Format("x{0}", itemCcount);


        // Unlike the other overloads, ItemNameLab.text is not cleared first, so with a "-1" show
        // value the hidden label keeps its old text, which OnClick may later use as the tip body.
        string itemShow = ExlField_Item.GetItemShowNum(itemID);
        if (itemShow == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int itemNameShow = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(itemShow, out itemNameShow))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(itemNameShow);
            }
            else
            {
                ItemNameLab.text = itemShow;
            }
        }
        SetBgIcon(ExlField_Item.GetItemQua(itemID));

    }


    /// <summary>
    /// 用奖励初始化
    /// </summary>
    public void InitItemList(net_pb.PBReward reward, Game.OnClickCvDes onclickcvDes = null)
    {

        // The icon type is looked up from the reward's item before itemID is taken from it.
        // arg1 is the item ID and arg2 is the count.
        _CurrIconAsset = RewardTools.GetRewardIconPath(reward).ToString();
        _Itemtype = ExlField_Item.GetItemType((int)reward.arg1);
        SetItemIcon(_Itemtype, _CurrIconAsset);
        itemID = (int)reward.arg1;
        itemCcount = reward.arg2;

        GoldPackage_Count.text = string.Format("x{0}", itemCcount);

        string itemShow = ExlField_Item.GetItemShowNum(itemID);
        if (itemShow == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int itemNameShow = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(itemShow, out itemNameShow))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(itemNameShow);
            }
            else
            {
                ItemNameLab.text = itemShow;
            }
        }
        SetBgIcon(ExlField_Item.GetItemQua(itemID));

    }
    /// <summary>
    /// 只用于界面显示
    /// </summary>
    public void InitItemShow(int itemid, int count)
    {
        // Same steps as the int InitItemList but GeniusKuang, the description label and PVeitemID
        // are left unchanged, so after OnDisable a click falls back to whatever PVeitemID held
        // before.
        itemID = itemid;
        itemCcount = count;
        _CurrIconAsset = ExlField_Item.TryToGetItemRes(itemid);
        _Itemtype = ExlField_Item.GetItemType(itemID);
        SetItemIcon(_Itemtype, _CurrIconAsset);
        ItemNameLab.text = string.Empty;
        string itemShow = ExlField_Item.GetItemShowNum(itemID);

        if (itemShow == "-1")
        {
            ItemNameLab.gameObject.SetActive(false);
        }
        else
        {
            int itemNameShow = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(itemShow, out itemNameShow))
            {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(itemNameShow);
            }
            else
            {
                ItemNameLab.text = itemShow;
            }
        }
        GoldPackage_Count.text = string.Format("x{0}", itemCcount);
        SetBgIcon(ExlField_Item.GetItemQua(itemid));
    }

    /// <summary>
    /// pinzhi is the quality from ExlField_Item.GetItemQua; -1 hides the frame texture and the base
    /// sprite, any other value shows both, taking the frame path from GameAssetCache.GetQualityPath
    /// and the sprite name from GetQualityBgItem.
    /// </summary>
    private void SetBgIcon(int pinzhi)
    {
        if (pinzhi == -1)
        {
            IconQuaSpr.gameObject.SetActive(false);
            IconQuaDiSpr.gameObject.SetActive(false);
        }
        else
        {
            if (IconQuaSpr != null)
            {
                IconQuaSpr.gameObject.SetActive(true);
                // IconQuaSprStr is set before the load so DownLoadQuaSpr can recognise the
                // matching download.
                IconQuaSprStr = GameAssetCache.GetQualityPath(pinzhi);
                IconQuaSpr.mainTexture = GameAssetCache.LoadTexture(IconQuaSprStr, true, true, true, 
				                                                    true,true,null, DownLoadQuaSpr);
                
            }
            if (IconQuaDiSpr != null)
            {
                IconQuaDiSpr.gameObject.SetActive(true);
                IconQuaDiSpr.spriteName = GameAssetCache.GetQualityBgItem(pinzhi);
            }
        }


    }

    /// <summary>
    /// Shows a fixed chest texture, a fixed text from ExlDataMgr and an empty count; the item type
    /// still comes from the current itemID and only affects icon sizing.
    /// </summary>
    public void showfaerie()
    {
        _CurrIconAsset = "Textures/Item/GoldChest";
        _Itemtype = ExlField_Item.GetItemType(itemID);
        SetItemIcon(_Itemtype, _CurrIconAsset); 
        Goldpackage_DescLabel.text = ExlDataMgr.GetText(2915);
        GoldPackage_Count.text = string.Empty;

    }

    /// <summary>
    /// 数值显示控制
    /// </summary>
    private void SetItemNameLabPosition(int position)
    {
        // The format value picks pivot and offset: 0 centres the label, 1 and 5 centre it at y 38
        // or -38, 2 to 4 right-align it on the right side, 6 to 8 left-align it on the left side;
        // values outside 0 to 8 leave pivot and position unchanged.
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
                ItemNameLab.gameObject.transform.localPosition = new Vector3(40, -31, 0);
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
        }
        
    
    }


    public void OnClick()
    {
        // Both IDs 0 means the cell was never set, so the click does nothing; an itemID zeroed by
        // OnDisable is restored from PVeitemID.
        if (itemID == 0 && PVeitemID == 0)
        {
            return;
        }
        if (itemID == 0 && PVeitemID != 0)
        {
            itemID = PVeitemID;
        } 
        string tipTitle = string.Empty;
        string tipDescribe = string.Empty;

        int itemTpye = ExlField_Item.GetItemType(itemID);
        // Type 66 opens the decompose detail only when CVEquipment has a row for the ID; without a
        // row it falls through to the group checks below.
        if (itemTpye == 66)
        {
            ExlRow itemRow = ExlDataMgr.CVEquipment.GetRowById(itemID);
            if (itemRow != null)
            {
                ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec");

                DecomposeDec detailEquipment = (DecomposeDec)panel;
                detailEquipment.InitDecomposeDec(itemID);
                return;
            }
        }
        else if ((itemTpye >= 62 && itemTpye <= 64) || itemTpye == 68)
        {
            // Hero-style types build the detail from the item's arg1 to arg3: arg1 is passed as
            // the hero, arg2 as the quality and arg3 as the key for the GeniusGrow row.
            ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherHeroDetailUI", -500);  
 
            PowerAreaOtherHeroDetailUI detailEquipment = (PowerAreaOtherHeroDetailUI)panel;
            int heroId = ExlField_Item.GetItemArg1(itemID);
 
            int heroQua = ExlField_Item.GetItemArg2(itemID);
            int hireLine = ExlField_Item.GetItemArg3(itemID);
            if (itemTpye == 64)
            { heroQua = 40; }   //万能卡片


			if (itemTpye == 68)
            { heroQua = 45; }   //神将万能卡片

            // Row lookup: by line for type 62, by QuaTier from arg3 for 63 and 64, by QuaTier 45
            // for 68. With quality 45 or 40, forced or read from arg2, and a row found, pint is
            // the row's QuaTier field; otherwise GetPointByLevel(row, heroQua) is used, a null row
            // included. Example: type 64 forces quality 40, so pint is the QuaTier of the row
            // found by arg3.
            ExlRow row = null;
            double pint = 0;

            if (itemTpye == 62)
            {
                row = ExlField_GeniusGrow.GetRowByLine(hireLine);
            }
            else if (itemTpye == 63 || itemTpye == 64)
            {
                row = ExlField_GeniusGrow.GetRowByQuaTier(hireLine);
            }
            else if (itemTpye == 68)
            {
                row = ExlField_GeniusGrow.GetRowByQuaTier(heroQua);
            }
            
			if (heroQua == 45 && row != null)
			{ pint = (int)row.GetRowField(ExlField_GeniusGrow.QuaTier); }
			else if (heroQua == 40 && row != null)
			{ pint = (int)row.GetRowField(ExlField_GeniusGrow.QuaTier); }
			else
			{ pint = ExlField_GeniusGrow.GetPointByLevel(row, heroQua); }
         
            detailEquipment.InitPowerAreaHeroDetailUI(heroId, heroQua, pint);
            // Only types 64 and 68, whose quality was forced, call ShowItemHero.
            if (itemTpye == 64 || itemTpye == 68)
            {
                detailEquipment.ShowItemHero();
            }
            return;
        }

        // Other items go by group: 10 builds a level-1 carrier with exp 0 and colour quality 1
        // from arg1 and opens its description, 9 builds a level-1 plane item for this ID and opens
        // the plane info window, and anything else shows a tip.
        int itemGroup = ExlField_Item.GetItemGroup(itemID);
        if (itemGroup == 10)
        {
            //开启玩家的飞机
            int carrierid = ExlField_Item.GetItemArg1(itemID);
            if (itemID > 0)
            {
                net_pb.S2CAirCraftCarrier cv = new net_pb.S2CAirCraftCarrier();
                cv.exp = 0;
                cv.infoId = carrierid;
                cv.level = 1;
                cv.colorQuality = 1;
                ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel");
                ((CVDesOtherPanel)panel).Init(cv, true);
            }
        }
        else if (itemGroup == 9)
        {
            ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI");
            AirInfoUI Airinfo = (AirInfoUI)panel;
            net_pb.PBItem taporailitem = new net_pb.PBItem();
            net_pb.PBPlaneInfo taporailitem_plane_info = new net_pb.PBPlaneInfo();
            taporailitem_plane_info.level = 1;
            taporailitem_plane_info.plane_id = itemID;
            taporailitem.item_id = itemID;
            taporailitem.plane = taporailitem_plane_info;
            ExlRow row = ExlDataMgr.AirPlane.GetRowById(itemID);
            Airinfo.InitAirInfoState(taporailitem, row, 0, false, true);
            Airinfo.SetInfoShow();
            Airinfo.setCheckDecBtn(true);
            WorldUIMain.Instance.HideWeakGuide();
        }
        else
        {
            #region  //对应没数据物品点击 显示信息弹窗
            // When TipMessageMgr.CanShowGeniusAndItemBox returns true for this ID, the method ends
            // without opening a tip.
            if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(itemID))
            {
                return;
            }
            
            tipTitle = ExlField_Item.GetItemName(itemID, itemCcount); //标题
            tipDescribe = ExlField_Item.GetItemDes(itemID);           //正文

            // A name that is empty or "0" gives a tip with no title whose body is ItemNameLab's
            // current text; otherwise title and body come from the item table.
            if (string.IsNullOrEmpty(tipTitle) || tipTitle == "0")
            {
                DesTipMgr.OnenTip(string.Empty, ItemNameLab.text, this.gameObject, new Vector3(0, 20, 0), false, true);
            }
            else
            {
                DesTipMgr.OnenTip(tipTitle, tipDescribe, this.gameObject, new Vector3(0, 20, 0), true, true);
            }
        
		#endregion
        }
    }


}
