/*
 * Tracks the black market's client-side state: its item slots, the countdown to the next automatic
 * refresh, the refresh-cost tier and a timed gold gift. It also holds the current promotion row
 * from the SaleRandom table. Server messages feed InitBlackMarket, SaleGoldBuy and
 * UpdateBlackMarketItem, while Update runs each frame with the elapsed seconds and turns the two
 * countdowns into a refresh request and a gift refresh. InitPromotion stores the promotion row
 * that GetPromotionLine, GetRedPoint and BuySaleItem read later; when the promotion is priced in
 * currency 100, those methods choose per-channel goods columns.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class StoreMgr
{
    /// <summary>
    /// Seconds until the automatic black-market refresh; InitCountDown sets it and Update reduces
    /// it.
    /// </summary>
    float RefreshCountDown;
    /// <summary>
    /// Seconds left on the gold gift. -1 marks it as bought, and any value at or below zero means
    /// no gift is offered.
    /// </summary>
    float BlackMarketGiftCountdown;
    int BlackMarketGoldGiftId;
    int RefreshCount;
    /// <summary>
    /// Guards the timed refresh request so it is sent once per countdown; InitCountDown clears it
    /// when the server's next black-market state arrives.
    /// </summary>
    bool seconds;
    List<int> _BlackMarketItemList = new List<int>();
    public List<int> BlackMarketItemList
    {
        set { _BlackMarketItemList = value; }
        get { return _BlackMarketItemList; }
    }

    ExlRow SaleLine;
    int PromotionID = -1;

    public void Update(float interval)
    {
        // Once the countdown is used up, the refresh request goes out a single time. The flag then
        // stays set, so nothing more is sent until InitBlackMarket rearms it.
        if (RefreshCountDown > 0)
        {
            RefreshCountDown -= interval;
        }
        else if (!seconds)
        {
            seconds = true;
            GameSendMsg.C2SRefreshBlackItemsByTime();
        }
        if (BlackMarketGiftCountdown > 0)
        {
            BlackMarketGiftCountdown -= interval;
            // Fires only on the tick that crosses zero, because the outer check stops decrementing
            // afterwards; a bought gift parked at -1 never enters this branch.
            if (BlackMarketGiftCountdown <= 0)
            {
                Game.RefreshBlackMarketGoldGift();
            }
        }
    }

    public float GetCountDown()
    {
        return RefreshCountDown;
    }

    public float GetBlackMarketGiftCountdown()
    {
        return BlackMarketGiftCountdown;
    }

    public int GetBlackMarketGoldGiftId()
    {
        return BlackMarketGoldGiftId;
    }

    public bool ifHaveBlackMarketGoldGift()
    {
        // A gift counts as present only when FunctionMgr allows gold-gift purchases and its
        // countdown is still running.
        if (Game.FunctionMgr.JudgeIfCanBuyGoldGift() && BlackMarketGiftCountdown > 0)
        {
            return true;
        }
        return false;
    }

    public int GetRefreshCount()
    {
        return RefreshCount;
    }

    /// <summary>
    /// 获取刷新黑市需要钱数
    /// </summary>
    /// <param name="canbuy"></param>
    /// <returns></returns>
    public int GetCost(out bool canbuy)
    {
        // The config argument is a '|' list of prices indexed by how many refreshes have been
        // made. With "10|20|50", a count of 1 costs 20, while a count of 3 runs past the list and
        // returns 0 with canbuy false. Each price must parse as an int, or int.Parse throws.
        string costStr = ExlField_GameConfig.GetArg1((int)GameConfigEnum.BlackMarketRefreshCost);
        string[] costStrArray = costStr.Split('|');
        int i = Game.StoreMgr.GetRefreshCount();
        canbuy = true;
        if (i >= 0 && costStrArray.Length > i)
        {
            return int.Parse(costStrArray[i]);
        }
        else
        {
            canbuy = false;
        }
        return 0;
    }

    public void InitPromotion(int id)
    {
        PromotionID = id;
        // SaleLine stays null when the SaleRandom table is not loaded or has no row for the id,
        // and every reader below then treats the promotion as absent.
        SaleLine = ExlDataMgr.SaleRandom == null ? null : ExlDataMgr.SaleRandom.GetRowById(id);
        Game.S2CShopPromotion(id);
    }

    public ExlRow GetPromotionLine(int shopGroup)
    {
        if (SaleLine == null)
        {
            return null;
        }
        int itemGroup = 0;
        int itemId = (int)SaleLine.GetRowField(ExlField_SaleRandom.Item_ID);
        // For currency 100 the row matches only by its own Goods_ShopGroup. itemGroup stays 0
        // here, so a different group falls through to null.
        if ((int)SaleLine.GetRowField(ExlField_SaleRandom.currency) == 100)
        {
            if ((int)SaleLine.GetRowField(ExlField_SaleRandom.Goods_ShopGroup) == shopGroup)
            {
                return SaleLine;
            }
        }
        else
        {
            // For other currencies the tab matches when its item group is positive and equals the
            // item group of the promoted item.
            itemGroup = ExlField_ShopGroup.GetItemGroup(shopGroup);
        }
        if (itemGroup > 0 && itemGroup == ExlField_Item.GetItemGroup(itemId))
        {
            return SaleLine;
        }
        return null;
    }

    /// <summary>
    /// 返回显示第几页的扫荡券的红点
    /// 返回值是得出页签的值
    /// </summary>
    /// <returns></returns>
    public int GetRedPoint()
    {
        // The result is a zero-based tab index, one less than the chosen shop group ID; with no
        // promotion, showId stays 0 and the method returns -1.
        int showId = 0;
        if (SaleLine != null)
        {
            if ((int)SaleLine.GetRowField(ExlField_SaleRandom.currency) == 100)
            {
                string goodsId = string.Empty;
                // Only these five channel values pick a goods column. Any other channel keeps the
                // initial goodsId for the pay lookup.
                if (GamePlayerConfig.ClientChannel == (int)EM_GAMECHANNEL_EX.IOS)
                {
                    goodsId = (string)SaleLine.GetRowField(ExlField_SaleRandom.Goods_ID_IOS);
                }
                else if (GamePlayerConfig.ClientChannel == (int)EM_GAMECHANNEL_EX.YYB)
                {
                    goodsId = (string)SaleLine.GetRowField(ExlField_SaleRandom.Goods_ID);
                }
                else if (GamePlayerConfig.ClientChannel == 3)
                {
                    goodsId = (string)SaleLine.GetRowField(ExlField_SaleRandom.ClientChannel_3_2);
                }
                else if (GamePlayerConfig.ClientChannel == 4)
                {
                    goodsId = (string)SaleLine.GetRowField(ExlField_SaleRandom.ClientChannel_4_2);
                }
                else if (GamePlayerConfig.ClientChannel == 5)
                {
                    goodsId = (string)SaleLine.GetRowField(ExlField_SaleRandom.ClientChannel_5_1);
                }
                S2CPayReward reward = Game.PayMsg.GetPayRewardByGoodsId(goodsId);
                // The red point goes to the promotion's own Goods_ShopGroup minus one only while
                // its pay reward is available; otherwise no tab is marked.
                bool flag = PayMgr.isAvailable(reward);
                if (flag)
                {
                    return (int)SaleLine.GetRowField(ExlField_SaleRandom.Goods_ShopGroup) - 1;
                }
                return -1;
            }
            int itemGroup = ExlField_Item.GetItemGroup((int)SaleLine.GetRowField(ExlField_SaleRandom.Item_ID));
            // Items of group 10 map straight to showId 3, which gives tab index 2.
            if (itemGroup == 10)
            {
                showId = 3;
            }
            else
            {
                // Scans every ShopGroup row and skips null rows; if several rows share the item
                // group, the last one scanned wins. Example: a matching row with ID 4 yields tab
                // index 3.
                for (int i = 0; i <= ExlDataMgr.ShopGroup.GetRowCount(); i++)
                {
                    ExlRow shopGroup = ExlDataMgr.ShopGroup.GetRowByIndex(i);
                    if (shopGroup != null)
                    {
                        int iGroup = (int)shopGroup.GetRowField(ExlField_ShopGroup.ItemGroup);
                        if (iGroup > 0 && iGroup == itemGroup)
                        {
                            showId = (int)shopGroup.GetRowField(ExlField_ShopGroup.ID);
                        }
                    }
                }
            }
        }
        showId--;
        return showId;
    }

    public void InitBlackMarket(S2CBlackMarket info)
    {
        // Server times here are whole seconds, and GetServerTimeMilliseconds is divided by 1000 to
        // match, so the countdown is the number of seconds until refTime.
        InitCountDown((int)(info.refTime - (Game.GetServerTimeMilliseconds() / 1000)));

        BlackMarketGoldGiftId = info.saleGoldId;
        // A saleGoldBuy of 1 parks the countdown at -1, which Update and ifHaveBlackMarketGoldGift
        // treat as no live gift.
        if (info.saleGoldBuy == 1)
        {
            BlackMarketGiftCountdown = -1;
        }
        else
        {
            BlackMarketGiftCountdown = info.saleGoldCD - (Game.GetServerTimeMilliseconds() / 1000);
        }
        RefreshCount = info.refNum;
        InitBlackMarketItemList(info.goodId);
    }

    public void SaleGoldBuy(S2CSaleGoldBuy info)
    {
        BlackMarketGoldGiftId = info.saleGoldId;
        if (info.saleGoldBuy == 1)
        {
            BlackMarketGiftCountdown = -1;
        }
        else
        {
            BlackMarketGiftCountdown = info.saleGoldCD - (Game.GetServerTimeMilliseconds() / 1000);
        }
        Game.RefreshBlackMarketGoldGift();
    }

    void InitBlackMarketItemList(List<int> itemlist)
    {
        // The list is refilled in place rather than replaced, so callers holding the
        // BlackMarketItemList reference see the new items.
        if (_BlackMarketItemList.Count != 0)
        {
            _BlackMarketItemList.Clear();
        }
        _BlackMarketItemList.AddRange(itemlist);
        Game.S2CInitBlackItems();
    }


    public void UpdateBlackMarketItem(PBIntKeyValue info)
    {
        // info.key is a 1-based slot, so key 2 replaces index 1. The list is rebuilt from a copy
        // with the same length, so a key outside 1..Count changes nothing, yet the UI update is
        // still sent.
        List<int> temp = new List<int>();
        temp.AddRange(_BlackMarketItemList);
        _BlackMarketItemList.Clear();
        for (int i = 0; i < temp.Count; i++)
        {
            if (i == info.key - 1)
            {
                _BlackMarketItemList.Add(info.value);
            }
            else
            {
                _BlackMarketItemList.Add(temp[i]);
            }
        }

        Game.S2CUpdateBlackItem(info);
    }

    void InitCountDown(int countdown)
    {
        RefreshCountDown = countdown;
        // A refresh time already in the past becomes 1 second, so Update sends the refresh request
        // on a later tick instead of at once. Clearing seconds rearms that request.
        if (RefreshCountDown <= 0)
        {
            RefreshCountDown = 1;
        }
        seconds = false;
    }

    public void BuySaleItem()
    {
        if (SaleLine == null)
        {
            return;
        }
        int currency = (int)SaleLine.GetRowField(ExlField_SaleRandom.currency);
        // Currency values up to 4 buy through the game's own promotion message by row ID. Currency
        // 100 goes through the platform pay flow, and other values do nothing.
        if (currency <= 4)
        {
            int id = (int)SaleLine.GetRowField(ExlField_SaleRandom.ID);
            GameSendMsg.SendC2SPromotionBuy(id);
        }
        if (currency == 100)
        {
            string goodsId = string.Empty;
            int goodIndex = ExlField_SaleRandom.Goods_ID;
            if (GamePlayerConfig.ClientChannel == (int)EM_GAMECHANNEL_EX.IOS)
            {
                goodIndex = ExlField_SaleRandom.Goods_ID_IOS;
            }
            else if (GamePlayerConfig.ClientChannel == (int)EM_GAMECHANNEL_EX.YYB)
            {
                goodIndex = ExlField_SaleRandom.Goods_ID;
            }
            else
            {
                // Other channels read a column named from channel and platform; for example,
                // channel 3 on platform 2 reads "ClientChannel_3_2".
                ExlDataMgr.SaleRandom.GetFieldByName("ClientChannel_" +
                    GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out goodIndex);
            }
            goodsId = (string)SaleLine.GetRowField(goodIndex);
            GameDebug.Log("storeMgr .BuySaleItem goodsId : " + goodsId);
            S2CPayReward reward = Game.PayMsg.GetPayRewardByGoodsId(goodsId);
            if (reward != null)
            {
                // Uses the product ID from the pay product entry and falls back to the reward's
                // own goodsId when no product is found. When there is no reward, no purchase
                // starts.
                Product_Pay product = Game.PayMsg.getProductItem(reward.goodsId);
                if (product != null)
                {
                    SdkforWin.ThroughArgs(product.GetProductID());
                }
                else
                {
                    SdkforWin.ThroughArgs(reward.goodsId);
                }
            }
        }
    }

    public string GetResSprName(int resType)
    {
        // Only the four listed resource types have icons; any other type returns string.Empty.
        string resSprName = string.Empty;
        switch ((Game_Resource_Type_Enum)resType)
        {
            case Game_Resource_Type_Enum.Silver:
                resSprName = "ICON-DJ-jinbi"; //银币
                break;
            case Game_Resource_Type_Enum.Wood:
                resSprName = "ICON-DJ-you"; //弹药
                break;
            case Game_Resource_Type_Enum.Stone:
                resSprName = "ICON-DJ-shiyou"; //石油
                break;
            case Game_Resource_Type_Enum.Electric:
                resSprName = "ICON-DJ-dianli"; // 防卫核心
                break;
        }
        return resSprName;
    }
}
