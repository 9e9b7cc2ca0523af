/*
 * A single purchasable item row: it fills icon, quality background, name, description and per-unit
 * cost from the item table, opens a description tip on click, and opens the quantity window to
 * buy. The quantity window starts at needed minus owned, and its callback sends the chosen count
 * and id to the server.
 */
using UnityEngine;

/// <summary>
/// 我的道具
/// </summary>
public class ItemBuyMoreCommonItem : MonoBehaviour
{

    public UITexture ItemIcon;
    public UITexture ItemQualityBg;
    public UILabel ItemName;
    public UILabel ItemDec;
    public UILabel CostGoldLabel;



    private int NeedCount;
    private int ItemID;

    public void InitItemBuyMoreCommonItem(int itemid, int needcount)
    {
        ExlRow row = ExlDataMgr.Item.GetRowById(itemid);
        NeedCount = needcount;
        ItemID = itemid;
        if (row != null)
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Item.Res).ToString(), true, true, true, true, true, null, null);
            int quality = (int)row.GetRowField(ExlField_Item.ItemQuality);
            ItemQualityBg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality), true, true, true, true, true, null, null);
            ItemName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            ItemDec.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            // A description that translates to "0" is treated as no description.
            if (ItemDec.text == "0")
            {
                ItemDec.text = string.Empty;
            }
            CostGoldLabel.text = GameCoinUtil.ToQianFenHaoString((int)row.GetRowField(ExlField_Item.Cost));
        }
    }

    public void ClickItemDetail()
    {
        DesTipMgr.OnenTip(ItemName.text, ItemDec.text, gameObject, new Vector3(0, -50, 0),true,true);
    }

    public void ClickBuyItem()
    {
        ComponentBase windows = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreUI", -500);
        ItemBuyMoreUI itembuy = (ItemBuyMoreUI)windows;
        int ownCount = Game.ItemsMgr.ItemOwnCount(ItemID);
        // Needed minus owned can be zero or negative once enough is owned; InitItemBuyMoreUI
        // raises it to its minimum of 1.
        itembuy.InitItemBuyMoreUI(NeedCount - ownCount, ItemID, BuyItemOK);
    }

    /// <summary>
    /// Arguments arrive boxed in the order count, id, matching ItemBuyMoreUI's submit call, and are
    /// unboxed to int before the buy request.
    /// </summary>
    private void BuyItemOK(object itemcount, object itemid)
    {
        int id = (int)itemid;
        int buycount = (int)itemcount;
        GameSendMsg.C2SItemBuy(id, buycount);
    }
}
