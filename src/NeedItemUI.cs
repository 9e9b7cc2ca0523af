/*
 * Shows one required item as an icon, an owned/needed count coloured by whether enough is held,
 * and a quality background, and opens a description tip while the icon is pressed. Equipment
 * counts come from Game.CVMgr and other items from Game.ItemsMgr. This split recurs in the count
 * label, both sufficiency checks and both update handlers. While enabled, the cell listens to item
 * and equipment events and refreshes only for its own item, so InitItemInfo must run before
 * updates have anything to act on.
 */
using System;
using UnityEngine;
using net_pb;

public class NeedItemUI : MonoBehaviour
{
    /// <summary>
    /// 需要物品的头像
    /// </summary>
    public UITexture IconTex;
   

    /// <summary>
    /// 需要物品的数量描述
    /// </summary>
    public UILabel NumDesLabel;

    /// <summary>
    /// 底格背景图
    /// </summary>
    public UITexture BgSprite;
    public UISprite Bg;
    /// <summary>
    /// 条件满足的颜色
    /// </summary>
    public Color FulfilColor;
    /// <summary>
    /// 条件未满足的颜色
    /// </summary>
    public Color NoFulfilColor;

    private ExlRow _ItemRow;
    protected int _needCount;
    protected string _CurrIconTex;

    #region Mono

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable limits updates to visible cells; removal
        // with a new delegate works because C# delegates compare equal by target and method.
        Game.Instance.ItemUpdate += new Game.OnS2CItemUpdate(ItemS2CUpdate);
        Game.Instance.onCVEquipGetEvent += new Game.OnCVEquipGet(EquipGetUpdate);
    }

    private void OnDisable()
    {
        Game.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(ItemS2CUpdate);
        Game.Instance.onCVEquipGetEvent -= new Game.OnCVEquipGet(EquipGetUpdate);
    }

    #endregion

    /// <summary>
    /// 初始化Item
    /// </summary>
    public void InitItemInfo(ExlRow row, int needCount)
    {
        // Row and count are kept so the event handlers and checks can recompute without the
        // caller.
        _ItemRow = row;
        SetIcon(row);
        _needCount = needCount;
        SetNumDesLabel(row, needCount);
        SetBgSprite(row);
    }

    public void SetIcon(ExlRow row)
    {
        _CurrIconTex = row.GetRowField(ExlField_Item.Res).ToString();
        IconTex.mainTexture = GameAssetCache.LoadTexture(_CurrIconTex, true, true, true, true, true, null,
            DownLoadAssetCallback);
    }

    /// <summary>
    /// Texture loads may finish later, so the icon is reloaded only when the finished asset matches
    /// the current icon path, ignoring case; a cell reused for another item ignores the stale
    /// download.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrIconTex) && _CurrIconTex.ToLower() == assetName.ToLower())
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(_CurrIconTex, true, true, true, true, true, null,
                DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// 初始化数量描述文本
    /// </summary>
    public void SetNumDesLabel(ExlRow row, int needCount)
    {
        // For example, 3 owned of 5 needed shows "3/5" in NoFulfilColor, while 5 or more uses
        // FulfilColor.
        var itemId = (int)row.GetRowField(ExlField_Item.ItemID);
        int currCount = 0;
        if (ExlField_Item.GetItemType(itemId) == (int) ItemType.E_ITEM_EQUIP)
        {
            currCount = Game.CVMgr.GetOwnEquipmentNum(itemId);
        }
        else
        {
            currCount = Game.ItemsMgr.ItemOwnCount(itemId);
        }
        NumDesLabel.text = FString.Format("{0}/{1}",new string[] { currCount.ToString(),needCount.ToString() });
        if (currCount < needCount)
        {
            NumDesLabel.color = NoFulfilColor;
        }
        else
        {
            NumDesLabel.color = FulfilColor;
        }
    }

    public void SetBgSprite(ExlRow row)
    {
        if(BgSprite!=null)
            BgSprite.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityItemBackgroundSpr((int) row.GetRowField(ExlField_Item.ItemQuality)));
        if (Bg != null)
            Bg.spriteName = Game.CVMgr.EquapQualityAttBgSpr((int) row.GetRowField(ExlField_Item.ItemQuality));
    }
    /// <summary>
    /// 条件是否满足本物品数量条件
    /// </summary>
    public bool HaveItemEnough()
    {
        // False before InitItemInfo; otherwise true once the owned count reaches _needCount.
        if (_ItemRow == null)
        {
            return false;
        }
        var itemId = (int)_ItemRow.GetRowField(ExlField_Item.ItemID);
        int currCount = 0;
        if (ExlField_Item.GetItemType(itemId) == (int)ItemType.E_ITEM_EQUIP)
        {
            currCount = Game.CVMgr.GetOwnEquipmentNum(itemId);
        }
        else
        {
            currCount = Game.ItemsMgr.ItemOwnCount(itemId);
        }

        if (currCount < _needCount)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks equipment only: any non-equipment item returns true whatever its count.
    /// </summary>
    public bool HaveEquipItemEnough()
    {
        if (_ItemRow == null)
        {
            return false;
        }
        var itemId = (int)_ItemRow.GetRowField(ExlField_Item.ItemID);
        int currCount = 0;
        if (ExlField_Item.GetItemType(itemId) != (int)ItemType.E_ITEM_EQUIP)
        {
           return true;
        }
        currCount = Game.CVMgr.GetOwnEquipmentNum(itemId);
        if (currCount < _needCount)
        {
            return false;
        }
        return true;
    }
    private void ItemS2CUpdate(int itemId)
    {
        if (_ItemRow == null)
        {
            return;
        }

        var rItemId = (int)_ItemRow.GetRowField(ExlField_Item.ItemID);

        // Equipment is skipped here because its counts arrive through EquipGetUpdate.
        if (ExlField_Item.GetItemType(rItemId) == (int)ItemType.E_ITEM_EQUIP)
        {
            return;
        }
        if (itemId == (int) _ItemRow.GetRowField(ExlField_Item.ItemID))
        {
            SetNumDesLabel(_ItemRow, _needCount);
        }
    }

    private void EquipGetUpdate(PBRoleItemCVEquip info)
    {
        if (_ItemRow == null)
        {
            return;
        }

        var rItemId = (int)_ItemRow.GetRowField(ExlField_Item.ItemID);

        if (ExlField_Item.GetItemType(rItemId) != (int)ItemType.E_ITEM_EQUIP)
        {
            return;
        }

        // Only this cell's equipment item refreshes the label, using the equipment count.
        if (info.itemId == rItemId)
        {
            SetEquipNumDesLabel(info.itemId,_needCount);
        }
    }

    /// <summary>
    /// 初始化数量描述文本
    /// </summary>
    public void SetEquipNumDesLabel(int itemId, int needCount)
    {
        var currCount = Game.CVMgr.GetOwnEquipmentNum(itemId);
        NumDesLabel.text = FString.Format("{0}/{1}", new string[] { currCount.ToString(), needCount.ToString() }); 
        if (currCount < needCount)
        {
            NumDesLabel.color = NoFulfilColor;
        }
        else
        {
            NumDesLabel.color = FulfilColor;
        }
    }

    public void ClickPhotoDown()
    {
        if (_ItemRow == null)
        {
            return;
        }
        string name = ExlDataMgr.GetTranslation(_ItemRow.GetRowField(ExlField_Item.ItemName).ToString());
        string des = ExlDataMgr.GetTranslation(_ItemRow.GetRowField(ExlField_Item.ItemDescription).ToString());
        // With no description, the name goes in the tip's second text slot and the tip opens at a
        // different offset; ClickPhotoUp closes it.
        if (des == string.Empty)
            DesTipMgr.OnenTip(string.Empty,name, gameObject,new Vector3(10,-30,0),false,true);
        else
        DesTipMgr.OnenTip(name, des, gameObject, new Vector3(0, -50, 0),true,true);
    }

    public void ClickPhotoUp()
    {
        DesTipMgr.CloseTip();
    }

}
