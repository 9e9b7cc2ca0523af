/*
 * Fills an item cell from the Item table row for an id: icon, quality background, owned count and
 * a name coloured from the row. Clicks and SelectItem report the id through a delegate and turn on
 * this cell's selection frame. InitItemList must run first, because both return early while ItemId
 * is zero or less. After a click with none owned, if the item is sellable, a shortage window
 * opens.
 */
using UnityEngine;
using System;
public class ScouringCouponItem:ComponentBase
{
    public UITexture Bg;
    public UILabel OwnUnm;
    public UITexture IconSpr;
    public UILabel NameLab;
    public UISprite BgFrameObj;

    public int ItemId;
 
    private int itemCount;
    Color Green = new Color(61f / 255, 219f / 255, 41f / 255, 1f);
    public int ItemRank = 0;

    public ClickSweepItem OnClickSweepItemEvent;

    string _CurrIconSpr = string.Empty;

    public void InitItemList(int itemId, ClickSweepItem onClickEvent)
    {
        ExlRow line = ExlDataMgr.Item.GetRowById(itemId);
        // An unknown id returns before any field is set, so the previous ItemId and callback stay
        // in place.
        if (line == null)
        {
            return;
        }
        ItemId = itemId;
        OnClickSweepItemEvent = onClickEvent;
        int itemQuality = (int)line.GetRowField(ExlField_Item.ItemQuality);
        SetBGImage(itemQuality);
      
        _CurrIconSpr = ExlField_Item.GetItemRes(ItemId);
        // Passes DownLoadAssetCallback so the texture is assigned again once the asset has
        // downloaded.
        IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
        itemCount = 0;
        OwnUnm.color = Color.white;
        itemCount = Game.ItemsMgr.ItemOwnCount(ItemId);
        OwnUnm.text = GameCoinUtil.ToQianFenHaoString(itemCount);

        string color = line.GetRowField(ExlField_Item.ItemColor).ToString();//颜色
        // ItemColor holds 0–255 parts separated by '|'; for example, "255|128|0" gives (1, 0.502,
        // 0). Fewer than three parts throws.
        NameLab.color = new Color(float.Parse(color.Split('|')[0]) / 255, float.Parse(color.Split('|')[1]) / 255, float.Parse(color.Split('|')[2]) / 255);

        NameLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
    }
    void DownLoadAssetCallback(string assetName)
    {
        // The case-insensitive match ignores downloads for an icon that this cell has since
        // stopped showing.
        if (!string.IsNullOrEmpty(assetName) && _CurrIconSpr.ToLower() == assetName.ToLower())
        {
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    void SetBGImage(int itemquality)
    {
        // For -1, the method does nothing, so Bg keeps its earlier texture and visibility; values
        // other than 1–6 load a texture but leave visibility unchanged.
        if (itemquality != -1)
        {
            int Colour = itemquality;
            Bg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(Colour), true, true, true, true, true, null, null); ;

            switch (Colour)
            {
                case -1:                 
                    Bg.gameObject.SetActive(false);
                    break;
                case 1:
                    Bg.gameObject.SetActive(true);
                    break;
                case 2:                  
                    Bg.gameObject.SetActive(true);
                    break;
                case 3:                  
                    Bg.gameObject.SetActive(true);
                    break;
                case 4:                  
                    Bg.gameObject.SetActive(true);
                    break;
                case 5:                  
                    Bg.gameObject.SetActive(true);
                    break;
                case 6:                  
                    Bg.gameObject.SetActive(true);
                    break;
            }
        }
    }
    void OnClick()
    {
        if (ItemId <= 0)
        {
            return;
        }

        if (OnClickSweepItemEvent != null)
            OnClickSweepItemEvent(ItemId);
        // Only turns the frame on; this cell clears it only through setChoose(false).
        this.setChoose(true);

        // itemCount is the value read in InitItemList and is not refreshed when clicked.
        if (itemCount <= 0 && ExlField_Item.IfSellByItemID(ItemId))
        {
            ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (window == null)
                return;
            (window as ItemCommon).InitItemCommon((int)ItemCommonEnum.ShortCout);
        }
    }

    public void setChoose(bool isActive)
    {
        if (isActive)
            BgFrameObj.gameObject.SetActive(true);
        else
            BgFrameObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same selection as OnClick but never opens the shortage window.
    /// </summary>
    public void SelectItem()
    {
        if (ItemId <= 0)
        {
            return;
        }

        if (OnClickSweepItemEvent != null)
            OnClickSweepItemEvent(ItemId);
        this.setChoose(true);
    }

    /// <summary>
    /// Receives the ItemId of the cell that was clicked or selected.
    /// </summary>
    public delegate void ClickSweepItem(int itemId);
}
