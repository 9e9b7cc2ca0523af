/*
 * Reads the free-pick price table. GetCurrentLine finds the row for a VIP level, and GetCostGold
 * turns that row's Quantity_New list into the price of the n-th pick. GetNeedVip finds the first
 * row whose free count, plus a boost from Game.RoleBoostsBufferMgr, exceeds a pick count. Column
 * indices are resolved once in the static constructor.
 */
using System;
/// <summary>
/// 自由挑选价格表(FL_Recruit_New)
/// </summary>
public class ExlField_RecruitNew
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :VIP等级
    /// </summary>
    public static readonly int VIP;
    /// <summary>
    /// 3 :免费次数
    /// </summary>
    public static readonly int Time;
    /// <summary>
    /// 4 :付费配置
    /// </summary>
    public static readonly int Quantity;
    /// <summary>
    /// 5 :付费配置_New
    /// </summary>
    public static readonly int Quantity_New;

    static ExlField_RecruitNew()
    {
        ExlData exlData = ExlDataMgr.RecruitNew;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("VIP", out VIP);
            exlData.GetFieldByName("Time", out Time);
            exlData.GetFieldByName("Quantity", out Quantity);
            exlData.GetFieldByName("Quantity_New", out Quantity_New);
        }
    }

    /// <summary>
    /// Returns the first row, in table order, whose VIP equals vip. It returns null if the table is
    /// null or no row matches.
    /// </summary>
    public static ExlRow GetCurrentLine(int vip)
    {
        ExlData exlData = ExlDataMgr.RecruitNew;
        if (null != exlData)
        {
            for (int i = 0; i < exlData.GetRowCount(); i++)
            {
                ExlRow line = exlData.GetRowByIndex(i);
                if (line != null)
                {
                    var v = (int)line.GetRowField(ExlField_RecruitNew.VIP);
                    if (v == vip)
                    {
                        return line;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// count is 1-based. With Quantity_New "10,20,50", count 1 gives 10 and count 3 gives 50, while
    /// count 0 or 4 gives 0. A null row also gives 0.
    /// </summary>
    public static int GetCostGold(ExlRow line, int count)
    {
        int result = 0;
        if (line != null)
        {
            var costpattern = line.GetRowField(ExlField_RecruitNew.Quantity_New).ToString();
            string[] costs = costpattern.Split(',');
            // Converts count to a 0-based index. The check below rejects both a negative index and
            // one past the end of the list.
            count--;
            if (costs.Length > count && count >= 0)
                return int.Parse(costs[count]);
        }
        return result;
    }

    /// <summary>
    /// Returns the VIP of the first row, in table order, where findcount is below that row's Time
    /// plus the ResetNum boost. With Time 2 and a boost of 1, findcount 2 matches but 3 does not.
    /// The result is -1 when no row qualifies.
    /// </summary>
    public static int GetNeedVip(int findcount)
    {
        ExlData exlData = ExlDataMgr.RecruitNew;
        if (null != exlData)
        {
            for (int i = 0; i < exlData.GetRowCount(); i++)
            {
                ExlRow line = exlData.GetRowByIndex(i);
                if (line != null)
                {
                    // Time and VIP here are this class's own column indices. The boost total is
                    // fetched again for each row.
                    int recruitTimes = (int)line.GetRowField(Time) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)EnumBoostsType.ResetNum);

                    if (findcount < recruitTimes)
                    {
                        return (int)line.GetRowField(VIP);
                    }
                }
            }
        }
        return -1;
    }
}
