/*
 * A quantity picker for exchanging several units at once. InitItemCostMoreUI caps the quantity at
 * 10, or at canbuyCount when that is lower and positive. It reads the per-unit cost and exchange
 * ids from the row, loads the reward and cost item visuals, and resets the count to 1. The slider,
 * plus and minus handlers keep ExchangeCount and the slider position in step, and InitNum
 * refreshes the count and total-cost labels. ClickExchangeItem runs the callback once, checks that
 * the activity has not ended and that enough is owned, then either sends the request or pushes a
 * message; it closes the window in every case.
 */
using UnityEngine;
using System;

public class ItemCostMoreUI : ComponentBase
{
    public UITexture ItemIcon;
    public UILabel ItemName;
    public UITexture ItemBack;
    private string ItemIconStr = string.Empty;
    private string CostItemIconStr = string.Empty;
    public UISlider CountSlider;
    public UILabel ItemCount;
    /// <summary>
    /// Static, so the value is shared by all instances; each init resets it to 1.
    /// </summary>
    public static int ExchangeCount = 1;
    public UITexture CostItemIcon;
    public UILabel CostItemCount;
    public UISprite CostItemBack;
    private System.Action okAction;
    private int TabEid;
    private int OnecostCount;
    private int typeId;
    private int ItemId;
    private int CostItemID;
    private int Eid;
    private int MaxExchangeCount = 10;

    public void InitItemCostMoreUI(ExlRow row, int tabEid,int canbuyCount, System.Action okAction = null)
    {
        // A value of 0 or below is treated as no limit given, which falls back to 10.
        if (canbuyCount <= 0)
        {
            canbuyCount = 10;
        }
        this.MaxExchangeCount = canbuyCount;
        if (this.MaxExchangeCount > 10)
        {
            this.MaxExchangeCount = 10;
        }

        this.okAction = okAction;
        TabEid = tabEid;
        if (row != null)
        {
            OnecostCount = (int)row.GetRowField(ExlField_ExchangeConfig.ConsumeNumber);
            typeId = (int)row.GetRowField(ExlField_ExchangeConfig.ExchangeGroupID);
            ItemId = (int)row.GetRowField(ExlField_ExchangeConfig.ItemID);
            Eid = (int)row.GetRowField(ExlField_ExchangeConfig.Eid);
            ExlRow rows = ExlDataMgr.Item.GetRowById(ItemId);
            int QuaId = (int)rows.GetRowField(ExlField_Item.ItemQuality);
            ItemBack.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(QuaId), true, true, true, true, true);
            ItemIconStr = rows.GetRowField(ExlField_Item.Res).ToString();
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(ItemIconStr, true, true, true, true, true, null, DownLoaAssetCallback);
            ItemName.text = ExlField_Item.GetItemName(ItemId, 0);
            if (ExlDataMgr.ActivityTab.GetRowById(TabEid) != null)
            {
                CostItemID = (int)ExlDataMgr.ActivityTab.GetRowById(TabEid).GetRowField(ExlField_ActivityTab.ConsumeItemID);
                ExlRow costrows = ExlDataMgr.Item.GetRowById(CostItemID);
                if (costrows != null)
                {
                    int QuaId2 = (int)costrows.GetRowField(ExlField_Item.ItemQuality);
                    CostItemBack.spriteName = GameAssetCache.GetQualityBgItem(QuaId2);
                    CostItemIconStr = costrows.GetRowField(ExlField_Item.Res).ToString();
                    CostItemIcon.mainTexture = GameAssetCache.LoadTexture(CostItemIconStr, true, true, true, true, true, null, DownLoaAssetCallback);
                }
            }
            ExchangeCount = 1;
            this.CountSlider.value = 0;
            InitNum();
        }
    }

    private void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        if (this.ItemIconStr.ToLower() == assetName)
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(ItemIconStr, true, true, true, true, true, null, DownLoaAssetCallback);
        }
        if (this.CostItemIconStr.ToLower() == assetName)
        {
            CostItemIcon.mainTexture = GameAssetCache.LoadTexture(CostItemIconStr, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }


    public void SLiderChange()
    {
        // Maps slider values 0..1 onto 1..Max. Example: with Max 10, a value of 0.5 gives (int)4.5
        // + 1 = 5, and a value of 1 gives 10.
        ExchangeCount = (int)(this.CountSlider.value * (MaxExchangeCount - 1)) + 1;
        InitNum();
    }
    public void ClickAdd()
    {
        ExchangeCount ++;
        if (ExchangeCount >= MaxExchangeCount)
        {
            ExchangeCount = MaxExchangeCount;
        }
        // The inverse mapping back to the slider. Example: a count of 5 of 10 sets the slider to
        // 4/9.
        this.CountSlider.value = (ExchangeCount - 1) / (float)(MaxExchangeCount - 1);
        InitNum();
    }
    public void ClickCut()
    {
        ExchangeCount--;
        // Keeps the count at 1 or more.
        if (ExchangeCount <= 0)
        {
            ExchangeCount = 1;
        }
        this.CountSlider.value = (ExchangeCount - 1) / (float)(MaxExchangeCount - 1);
        InitNum();
    }
    private void InitNum()
    {
        ItemCount.text = ExchangeCount.ToString();
        // The total cost is the per-unit cost times the count.
        CostItemCount.text = GameCoinUtil.ToQianFenHaoString(OnecostCount * ExchangeCount);
    }
    public void ClickExchangeItem()
    {
        if (okAction != null)
        {
            okAction();
            // Cleared so the callback runs only once per init.
            okAction = null;
        }
        // A fresh checker is used on each click; ISOpenAtlastType reloads the same row itself.
        ExchangeShopCro IfIn = new ExchangeShopCro();
        ExlRow libLine = ExlDataMgr.ActivityTab.GetRowById(TabEid);
        IfIn.UpdateConfig(libLine);
        if (IfIn.ISOpenAtlastType(TabEid))
        {
            int owncount = 0;

            if (ExlField_Item.GetItemType(CostItemID) == 66)
            {
                owncount = Game.CVMgr.GetOwnEquipmentNum(CostItemID);
            }
            else
            {
                owncount = Game.ItemsMgr.ItemOwnCount(CostItemID);
            }
            // Example: 150 per unit × 3 = 450 against 400 owned pushes the shortage message, and
            // nothing is sent.
            if (OnecostCount * ExchangeCount > owncount)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127151, false);
            }
            else
            {
                GameSendMsg.C2SExchangeItemInformationNew(Eid, TabEid, ExchangeCount);
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146, false);
        }
        CloseWindows();
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }


}
