/*
 * Turns a row of the point reward table into five RewardInfoResult entries and finds the smallest
 * power value listed across all rows. The static constructor caches the column indices once.
 * GetResultByRow reads the five target and argument groups of one row, using GetIsEffect to pull a
 * per-group flag out of the SpecialEffects_1 cell. GetMinPower scans every row's PowerRange. Cell
 * text is converted with long.Parse and int.Parse, so a non-numeric cell throws FormatException.
 */
using System;
using System.Collections.Generic;

public class ExlField_MinMiraclePointReward
{
    public static readonly int ID;
    public static readonly int AreaStart;
    public static readonly int PowerRange;
    public static readonly int Target_1;
    public static readonly int Arg1_1;
    public static readonly int Arg1_2;
    public static readonly int Arg1_3;
    public static readonly int Target_2;
    public static readonly int Arg2_1;
    public static readonly int Arg2_2;
    public static readonly int Arg2_3;
    public static readonly int Target_3;
    public static readonly int Arg3_1;
    public static readonly int Arg3_2;
    public static readonly int Arg3_3;
    public static readonly int Target_4;
    public static readonly int Arg4_1;
    public static readonly int Arg4_2;
    public static readonly int Arg4_3;
    public static readonly int Target_5;
    public static readonly int Arg5_1;
    public static readonly int Arg5_2;
    public static readonly int Arg5_3;
    public static readonly int SpecialEffects_1;

    static ExlField_MinMiraclePointReward()
    {
        ExlData exl = ExlDataMgr.MinWonderPointReward;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("AreaStart", out AreaStart);
        exl.GetFieldByName("PowerRange", out PowerRange);
        exl.GetFieldByName("Target_1", out Target_1);
        exl.GetFieldByName("Arg1_1", out Arg1_1);
        exl.GetFieldByName("Arg1_2", out Arg1_2);
        exl.GetFieldByName("Arg1_3", out Arg1_3);
        exl.GetFieldByName("Target_2", out Target_2);
        exl.GetFieldByName("Arg2_1", out Arg2_1);
        exl.GetFieldByName("Arg2_2", out Arg2_2);
        exl.GetFieldByName("Arg2_3", out Arg2_3);
        exl.GetFieldByName("Target_3", out Target_3);
        exl.GetFieldByName("Arg3_1", out Arg3_1);
        exl.GetFieldByName("Arg3_2", out Arg3_2);
        exl.GetFieldByName("Arg3_3", out Arg3_3);
        exl.GetFieldByName("Target_4", out Target_4);
        exl.GetFieldByName("Arg4_1", out Arg4_1);
        exl.GetFieldByName("Arg4_2", out Arg4_2);
        exl.GetFieldByName("Arg4_3", out Arg4_3);
        exl.GetFieldByName("Target_5", out Target_5);
        exl.GetFieldByName("Arg5_1", out Arg5_1);
        exl.GetFieldByName("Arg5_2", out Arg5_2);
        exl.GetFieldByName("Arg5_3", out Arg5_3);
        exl.GetFieldByName("SpecialEffects_1", out SpecialEffects_1);
    }

    /// <summary>
    /// The row must be non-null. Groups are read in order 1 to 5 and the list keeps that order, so
    /// list[0] is group 1. Within group n, Arg n_1 is the type, Arg n_2 the id and Arg n_3 the
    /// count, and Target_n is parsed as a long points goal.
    /// </summary>
    public static List<RewardInfoResult> GetResultByRow(ExlRow row)
    {
        List<RewardInfoResult> list = new List<RewardInfoResult>();

        RewardInfoResult result = new RewardInfoResult();
        result.targetPoint = long.Parse(row.GetRowField(Target_1).ToString());
        result.id = int.Parse(row.GetRowField(Arg1_2).ToString());
        result.num = int.Parse(row.GetRowField(Arg1_3).ToString());
        result.type = int.Parse(row.GetRowField(Arg1_1).ToString());
        result.isEffect = GetIsEffect(row, 1);
        // level counts down as the group number rises: group 1 gets 4 and group 5 gets 0, so level
        // = 5 - group.
        result.level = 4;
        // SetItemName is called only after id and type are set, as the last step before the entry
        // is added.
        result.SetItemName();
        list.Add(result);

        result = new RewardInfoResult();
        result.targetPoint = long.Parse(row.GetRowField(Target_2).ToString());
        result.id = int.Parse(row.GetRowField(Arg2_2).ToString());
        result.num = int.Parse(row.GetRowField(Arg2_3).ToString());
        result.type = int.Parse(row.GetRowField(Arg2_1).ToString());
        result.isEffect = GetIsEffect(row, 2);
        result.level = 3;
        result.SetItemName();
        list.Add(result);

        result = new RewardInfoResult();
        result.targetPoint = long.Parse(row.GetRowField(Target_3).ToString());
        result.id = int.Parse(row.GetRowField(Arg3_2).ToString());
        result.num = int.Parse(row.GetRowField(Arg3_3).ToString());
        result.type = int.Parse(row.GetRowField(Arg3_1).ToString());
        result.isEffect = GetIsEffect(row, 3);
        result.level = 2;
        result.SetItemName();
        list.Add(result);

        result = new RewardInfoResult();
        result.targetPoint = long.Parse(row.GetRowField(Target_4).ToString());
        result.id = int.Parse(row.GetRowField(Arg4_2).ToString());
        result.num = int.Parse(row.GetRowField(Arg4_3).ToString());
        result.type = int.Parse(row.GetRowField(Arg4_1).ToString());
        result.isEffect = GetIsEffect(row, 4);
        result.level = 1;
        result.SetItemName();
        list.Add(result);

        result = new RewardInfoResult();
        result.targetPoint = long.Parse(row.GetRowField(Target_5).ToString());
        result.id = int.Parse(row.GetRowField(Arg5_2).ToString());
        result.num = int.Parse(row.GetRowField(Arg5_3).ToString());
        result.type = int.Parse(row.GetRowField(Arg5_1).ToString());
        result.isEffect = GetIsEffect(row, 5);
        result.level = 0;
        result.SetItemName();
        list.Add(result);

        return list;
    }

    /// <summary>
    /// Splits SpecialEffects_1 on '|' and honours it only when it has exactly five parts, one per
    /// reward group; otherwise every group gets 0. Example: "0|1|0|0|1" with index 2 returns 1,
    /// while "0|1" returns 0 for every index.
    /// </summary>
    private static int GetIsEffect(ExlRow row, int index)
    {
        String str = row.GetRowField(SpecialEffects_1).ToString();
        String[] effects = str.Split('|');
        if (effects.Length == 5)
        {
            // index is 1-based, so 1..5 map to parts 0..4; anything outside that range returns 0.
            if (index <= effects.Length && index - 1 >= 0)
            {
                return int.Parse(effects[index - 1]);
            }
        }
        return 0;
    }


    /// <summary>
    /// Collects every comma-separated value from each row's PowerRange, drops -1 entries, sorts
    /// ascending and returns the first, or -1 when nothing remains. Example: cells "-1,5000" and
    /// "3000,8000" leave 5000, 3000 and 8000 after removal, which sort to 3000 first.
    /// </summary>
    public static long GetMinPower()
    {
        List<long> list = new List<long>();
        for (int i = 0; i < ExlDataMgr.MinWonderPointReward.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.MinWonderPointReward.GetRowByIndex(i);
            string[] powers = row.GetRowField(PowerRange).ToString().Split(',');
            if (powers != null && powers.Length > 0)
            {
                for (int j = 0; j < powers.Length; j++)
                {
                    list.Add(long.Parse(powers[j]));
                }
            }
        }
        // A -1 in a PowerRange cell is excluded so it cannot win as the minimum; -1 is also the
        // value returned when no other number exists.
        list.RemoveAll(item => (item == -1));
        list.Sort(SortByNum);
        if (list.Count > 0)
        {
            return list[0];
        }

        return -1;
    }

    /// <summary>
    /// Ascending comparer for List.Sort, so the smallest power ends up at index 0.
    /// </summary>
    private static int SortByNum(long a, long b)
    {
        return a.CompareTo(b);
    }
}
