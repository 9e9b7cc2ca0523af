/// <summary>
/// 兵种: name, type, rank and upkeep of each troop.
/// </summary>
public class ExlField_Troop
{
    public static readonly int TroopID;
    public static readonly int TroopName;
    public static readonly int TroopType;
    public static readonly int TroopTypeName;
    public static readonly int TroopRank;
    public static readonly int Upkeep;

    /// <summary>
    /// Runs once, on the first use of any member; if the Troop table is not loaded, every index
    /// stays 0.
    /// </summary>
    static ExlField_Troop()
    {
        ExlData data = ExlDataMgr.Troop;
        if (data != null)
        {
            data.GetFieldByName("TroopID", out TroopID);
            data.GetFieldByName("TroopName", out TroopName);
            data.GetFieldByName("TroopType", out TroopType);
            data.GetFieldByName("TroopTypeName", out TroopTypeName);
            data.GetFieldByName("TroopRank", out TroopRank);
            data.GetFieldByName("Upkeep", out Upkeep);
        }
    }

    /// <summary>
    /// The name is looked up through GetTranslation; an unknown troop id gives an empty string.
    /// </summary>
    public static string GetTroopName(int troopId)
    {
        ExlRow row = ExlDataMgr.Troop.GetRowById(troopId);
        return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(TroopName).ToString()) : string.Empty;
    }

    /// <summary>
    /// The type name of the first troop of that type.
    /// </summary>
    public static string GetTroopsType(int troopType)
    {
        // The rows are scanned in table order, and the name comes from the first row of the given
        // type. Other rows of that type should carry the same TroopTypeName, because only the
        // first one is ever read. A type with no rows gives an empty string.
        for (int i = 0; i < ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Troop.GetRowByIndex(i);
            if ((int)row.GetRowField(TroopType) == troopType)
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(TroopTypeName).ToString());
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// An unknown troop id gives an upkeep of 0.
    /// </summary>
    public static int GetUpkeep(int troopId)
    {
        ExlRow row = ExlDataMgr.Troop.GetRowById(troopId);
        return row != null ? (int)row.GetRowField(Upkeep) : 0;
    }
}
