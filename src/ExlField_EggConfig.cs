/*
 * Resolves the Type, Arg1 and Arg2 columns of the EggConfig table and returns either argument, as
 * text, from the row whose id equals the given type.
 */
using UnityEngine;

public class ExlField_EggConfig
{
    public static readonly int Type;
    public static readonly int Arg1;
    public static readonly int Arg2;

    static ExlField_EggConfig()
    {
        ExlData exlData = ExlDataMgr.EggConfig;

        if (exlData == null)
        {
            return;
        }

        exlData.GetFieldByName("Type", out Type);
        exlData.GetFieldByName("Arg1", out Arg1);
        exlData.GetFieldByName("Arg2", out Arg2);
    }

    /// <summary>
    /// Returns string.Empty when no row has that id; GetEggConfigArg2 follows the same rule.
    /// </summary>
    public static string GetEggConfigArg1(int type)
    {
        ExlRow er = ExlDataMgr.EggConfig.GetRowById(type);
        if (er != null)
        {
            return er.GetRowField(Arg1).ToString();
        }
        return string.Empty;
    }
    public static string GetEggConfigArg2(int type)
    {
        ExlRow er = ExlDataMgr.EggConfig.GetRowById(type);
        if (er != null)
        {
            return er.GetRowField(Arg2).ToString();
        }
        return string.Empty;
    }

}
