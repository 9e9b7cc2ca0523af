/// <summary>
/// Caches column indices for the small wonder table and reads a building's map coordinates from it.
/// GetBuildingX and GetBuildingY each fetch the row by id, convert the coordinate cell's text with
/// int.Parse, and return 0 for an unknown id. A missing building and a building at coordinate 0
/// therefore give the same answer. The reward columns have indices here but no accessor, and
/// resolving happens once, on the class's first use.
/// </summary>
public class ExlField_MinWonder
{
    public static readonly int ID;
    public static readonly int Coordinate_X;
    public static readonly int Coordinate_Y;
    public static readonly int DAU;
    public static readonly int SpecialReward_ID;
    public static readonly int SpecialReward_Pro;
    public static readonly int SpecialReward_Num;
    public static readonly int Reward_ID;
    public static readonly int Reward_Pro;
    public static readonly int Reward_Num;
    public static readonly int Reward_Eff;

    static ExlField_MinWonder()
    {
        ExlData exl = ExlDataMgr.MinWonder;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("Coordinate_X", out Coordinate_X);
        exl.GetFieldByName("Coordinate_Y", out Coordinate_Y);
        exl.GetFieldByName("DAU", out DAU);
        exl.GetFieldByName("SpecialReward_ID", out SpecialReward_ID);
        exl.GetFieldByName("SpecialReward_Pro", out SpecialReward_Pro);
        exl.GetFieldByName("SpecialReward_Num", out SpecialReward_Num);
        exl.GetFieldByName("Reward_ID", out Reward_ID);
        exl.GetFieldByName("Reward_Pro", out Reward_Pro);
        exl.GetFieldByName("Reward_Num", out Reward_Num);
        exl.GetFieldByName("Reward_Eff", out Reward_Eff);
    }

    /// <summary>
    /// Reads the cell as text and parses it rather than casting, so a cell holding "120" gives 120,
    /// while non-numeric text throws FormatException.
    /// </summary>
    public static int GetBuildingX(int id)
    {
        int x = 0;
        ExlRow row = ExlDataMgr.MinWonder.GetRowById(id);
        if(row!=null)
        {
            x =int.Parse(row.GetRowField(Coordinate_X).ToString());
        }
        return x;
    }

    public static int GetBuildingY(int id)
    {
        int y = 0;
        ExlRow row = ExlDataMgr.MinWonder.GetRowById(id);
        if(row!=null)
        {
            y = int.Parse(row.GetRowField(Coordinate_Y).ToString());
        }
        return y;
    }
}
