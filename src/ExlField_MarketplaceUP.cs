/// <summary>
/// Holds column indices for the marketplace upgrade table, filled once from column names when the
/// class is first touched. Only the Res column has an accessor here; the other indices are for
/// callers that read rows directly through ExlRow.GetRowField. If ExlDataMgr.MarketPlaceUP is null
/// at that moment, every index stays 0 for the life of the process.
/// </summary>
public class ExlField_MarketplaceUP
{
    public static readonly int ID = 0;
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
    public static readonly int ResourcesHelpCapacity;
    public static readonly int ResourcesHelpCapacityText;
    public static readonly int MarketTax;
    public static readonly int Extra;


    /// <summary>
    /// The early return on a null table is permanent, since this constructor runs only once and the
    /// readonly fields cannot be set again elsewhere.
    /// </summary>
    static ExlField_MarketplaceUP()
    {
        ExlData exl = ExlDataMgr.MarketPlaceUP;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
        exl.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
        exl.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
        exl.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
        exl.GetFieldByName("NeedStone", out NeedStone);
        exl.GetFieldByName("NeedWood", out NeedWood);
        exl.GetFieldByName("NeedOre", out NeedOre);
        exl.GetFieldByName("NeedFood", out NeedFood);
        exl.GetFieldByName("HeroXp", out HeroXp);
        exl.GetFieldByName("Power", out Power);
        exl.GetFieldByName("OriginalTime", out OriginalTime);
        exl.GetFieldByName("Res", out Res);
        exl.GetFieldByName("ResourcesHelpCapacity", out ResourcesHelpCapacity);
        exl.GetFieldByName("ResourcesHelpCapacityText", out ResourcesHelpCapacityText);
        exl.GetFieldByName("MarketTax", out MarketTax);
        exl.GetFieldByName("Extra", out Extra);
    }

    /// <summary>
    /// Looks the row up by id and returns its Res cell as text. An unknown id yields the string
    /// "0", unlike the "null" that the other tables' string getters return.
    /// </summary>
    public static string GetRes(int Id)
    {
        ExlRow row= ExlDataMgr.MarketPlaceUP.GetRowById(Id);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "0";
        
    }
}
