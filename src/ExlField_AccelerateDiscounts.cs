/*
 * Turns a gold cost into its discounted cost using the AccelerateDiscounts bands. Each row gives
 * an inclusive MinimumGold to MostGold range and a Discount rate in ten-thousandths.
 */
using UnityEngine;

public class ExlField_AccelerateDiscounts
{
    public static readonly int OrderId;
    public static readonly int MinimumGold;
    public static readonly int MostGold;
    public static readonly int Discount;
    
    static ExlField_AccelerateDiscounts()
    {
        ExlData accelerateExlData = ExlDataMgr.AccelerateDiscounts;
        if (accelerateExlData != null)
        {
            accelerateExlData.GetFieldByName("OrderId", out OrderId);
            accelerateExlData.GetFieldByName("MinimumGold", out MinimumGold);
            accelerateExlData.GetFieldByName("MostGold", out MostGold);
            accelerateExlData.GetFieldByName("Discount", out Discount);

        }
    }

    /// <summary>
    /// Returns the discounted cost, not the discount itself. The first band containing the cost
    /// wins: for example, Discount 8000 and cost 150 give 8000 * 150 / 10000 = 120, truncated. If
    /// no band matches, the last row read applies; an empty table returns the cost unchanged.
    /// </summary>
    public static int GetDisCount(int cost)
    {
        ExlRow exlRow = null;
        for (int i = 0; i < ExlDataMgr.AccelerateDiscounts.GetRowCount(); i++)
        {
            exlRow = ExlDataMgr.AccelerateDiscounts.GetRowByIndex(i);
            if (exlRow != null)
            {
                int minimumgold = (int)exlRow.GetRowField(MinimumGold);
                int mostgold = (int)exlRow.GetRowField(MostGold);
                if (cost <= mostgold && cost >= minimumgold)
                {
                    int percent = (int)exlRow.GetRowField(Discount);
                    return (int)(percent * (double)cost / 10000d);
                }
            }
        }
        if (exlRow != null)
        {
            int percent = (int)exlRow.GetRowField(Discount);
            cost = (int)(percent * (double)cost / 10000d);
        }
        return cost;
    }
}
