/*
 * Maps an egg level to the ShipLevel cell of its EggLevel row, which is stored under the field
 * name BaseLevel. Returns string.Empty when the level has no row.
 */
using UnityEngine;

public class ExlField_EggLevel
{
    public static readonly int EggLevel;
    public static readonly int BaseLevel;
    static ExlField_EggLevel()
    {
        ExlData exlData = ExlDataMgr.EggLevel;

        if (exlData == null)
        {
            return;
        }
        exlData.GetFieldByName("EggLevel", out EggLevel);
        exlData.GetFieldByName("ShipLevel", out BaseLevel);
    }

    public static string GetEggLevel(int level)
    {
        ExlRow er = ExlDataMgr.EggLevel.GetRowById(level);
        if (er != null)
        {
            return er.GetRowField(BaseLevel).ToString();
        }
        return string.Empty;
    }
}
