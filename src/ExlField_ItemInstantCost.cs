/*
 * Converts an amount to be skipped into a gold price by covering that amount with items. The
 * ItemInstantCost row whose id equals the cost type lists item ids separated by commas. Each
 * listed item's Arg1 is the amount it covers and its Cost is its price, both read through
 * ExlField_Item. For the TIME type, two different coverings are priced and the cheaper one is
 * charged; other types use only one covering.
 */
using System;
using UnityEngine;


public class ExlField_ItemInstantCost
{
    public static readonly int CostType;
    public static readonly int CostItem;

    #region 构造函数 -- ExlField_ItemInstantCost

    static ExlField_ItemInstantCost()
    {
        ExlData xmlData = ExlDataMgr.ItemInstantCost;

        if (xmlData != null)
        {
            xmlData.GetFieldByName("CostType", out CostType);
            xmlData.GetFieldByName("CostItem", out CostItem);
        }
    }
    #endregion

    #region 取得冷却时间费用
    /// <summary>
    /// Amounts of 0 or less cost nothing. For TIME, the long amount is narrowed to int before the
    /// time path runs.
    /// </summary>
    public static int GetCostGold(CostTypes type, long realCostValue)
    {
        if (realCostValue <= 0)
        {
            return 0;
        }
        if (type == CostTypes.TIME)
        {
            return GetCostGoldByTime((int)realCostValue);
        }
        else
        {
            int cost = GetOverCostGold(type, realCostValue);
            return cost;
        }
    }

    public static int GetCostGoldByTime(int realCostValue)
    {
        if (realCostValue <= 0)
        {
            return 0;
        }

        int overCost = GetOverCostGold(CostTypes.TIME, realCostValue);

        int limitCost = GetLimitCost(CostTypes.TIME, realCostValue);

        // Returns the cheaper of the two coverings; on a tie, the GetOverCostGold price is
        // returned.
        if (limitCost < overCost)
        {
            return limitCost;
        }

        return overCost;
    }

    /// <summary>
    /// On each pass, finds the first listed item whose Arg1 covers the whole remainder and adds its
    /// Cost. If no item covers it, buys the last listed item and subtracts its Arg1. Example with
    /// items covering 60 at price 1 and 3600 at price 20: 4000 first buys the last item (20,
    /// remainder 400), and then the 3600 item covers 400, for a total of 40. A missing row gives 0.
    /// </summary>
    private static int GetOverCostGold(CostTypes type, long realCostValue)
    {
        int cost = 0;

        ExlRow row = ExlDataMgr.ItemInstantCost.GetRowById((int)type);
        if (row != null)
        {
            string itemid = row.GetRowField(CostItem).ToString();
            string[] strs = itemid.Split(',');

            while (realCostValue > 0L)
            {
                for (int i = 0; i < strs.Length; i++)
                {
                    int count = ExlField_Item.GetItemArg1(int.Parse(strs[i]));
                    if (count >= realCostValue)
                    {
                        cost += ExlField_Item.GetItemCost(int.Parse(strs[i]));
                        return cost;
                    }
                }
                cost += ExlField_Item.GetItemCost(int.Parse(strs[strs.Length - 1]));

                realCostValue -= ExlField_Item.GetItemArg1(int.Parse(strs[strs.Length - 1]));
            }
        }

        return cost;
    }

    /// <summary>
    /// Repeatedly buys the item just before the first one whose Arg1 exceeds the remainder, or the
    /// first item when even that one exceeds it. It subtracts the bought amount and rescans. When
    /// no item exceeds the remainder, it buys the last item. Example with 60 at 1 and 3600 at 20:
    /// 200 buys the 60 item three times, leaving 20, and then once more, for a total of 4. For the
    /// same amount, GetOverCostGold gives 20.
    /// </summary>
    private static int GetLimitCost(CostTypes type, int realCostValue)
    {
        int cost = 0;

        ExlRow row = ExlDataMgr.ItemInstantCost.GetRowById((int)type);
        if (row != null)
        {
            string itemid = row.GetRowField(CostItem).ToString();
            string[] strs = itemid.Split(',');

            while (realCostValue > 0)
            {
                for (int i = 0; i < strs.Length; i++)
                {
                    int count = ExlField_Item.GetItemArg1(int.Parse(strs[i]));
                    if (count > realCostValue)
                    {
                        int price = i - 1;
                        if (price < 0)
                        {
                            price = 0;
                        }
                        int priceId = int.Parse(strs[price]);
                        cost += ExlField_Item.GetItemCost(priceId);
                        realCostValue -= ExlField_Item.GetItemArg1(priceId);

                        if (realCostValue <= 0)
                        {
                            return cost;
                        }
                        // Setting i to -1 lets the loop's increment restart the scan at the first
                        // item, now with the reduced remainder.
                        i = -1;
                    }
                }

                cost += ExlField_Item.GetItemCost(int.Parse(strs[strs.Length - 1]));

                realCostValue -= ExlField_Item.GetItemArg1(int.Parse(strs[strs.Length - 1]));
            }
        }

        return cost;
    }
    #endregion
}
