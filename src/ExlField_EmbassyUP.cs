/*
 * Resolves the EmbassyUP table's column indices once and offers two lookups by row id: the Res
 * cell as text and the ReinforcementCapacity cell as an int. A missing row falls back to "0" for
 * the first and 0 for the second.
 */
using UnityEngine;

public class ExlField_EmbassyUP
{
    public static readonly int ID;
    public static readonly int NeedBuilding_1;
    public static readonly int NeedBuilding_1_lv;
    public static readonly int NeedBuilding_2;
    public static readonly int NeedBuilding_2_lv;
    public static readonly int NeedStone;
    public static readonly int NeedWood;
    public static readonly int NeedOre;
    public static readonly int NeedFood;
    public static readonly int HeroXp;
    public static readonly int Power;
    public static readonly int OriginalTime;
    public static readonly int Res;
    public static readonly int ReinforcementCapacity;
    public static readonly int ReinforcementCapacityText;
    public static readonly int Extra;

    /// <summary>
    /// Runs on first use of the class. If ExlDataMgr.EmbassyUP is null then, the indices stay 0 for
    /// the rest of the run, because the fields are readonly.
    /// </summary>
    static ExlField_EmbassyUP()
    {
        ExlData exlData = ExlDataMgr.EmbassyUP;
        if (exlData != null)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
            exlData.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
            exlData.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
            exlData.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
            exlData.GetFieldByName("NeedStone", out NeedStone);
            exlData.GetFieldByName("NeedWood", out NeedWood);
            exlData.GetFieldByName("NeedOre", out NeedOre);
            exlData.GetFieldByName("NeedFood", out NeedFood);
            exlData.GetFieldByName("HeroXp", out HeroXp);
            exlData.GetFieldByName("Power", out Power);
            exlData.GetFieldByName("OriginalTime", out OriginalTime);
            exlData.GetFieldByName("Res", out Res);
            exlData.GetFieldByName("ReinforcementCapacity", out ReinforcementCapacity);
            exlData.GetFieldByName("ReinforcementCapacityText", out ReinforcementCapacityText);
            exlData.GetFieldByName("Extra", out Extra);
        }
    }

    /// <summary>
    /// The fallback is the text "0" rather than string.Empty, so a caller that parses the result as
    /// a number still gets 0.
    /// </summary>
    public static string GetRes(int Id)
    {
        ExlRow er = ExlDataMgr.EmbassyUP.GetRowById(Id);
        if (er != null)
        {
            return er.GetRowField(Res).ToString();
        }
        return "0";
    }


    /// <summary>
    /// A missing row gives a capacity of 0.
    /// </summary>
    public static int GetReinforcementCapacity(int Id)
    {
        ExlRow er = ExlDataMgr.EmbassyUP.GetRowById(Id);
        if(er != null)
        {
            return (int)er.GetRowField(ReinforcementCapacity) ;
        }
        return 0;
    }
}
