/// <summary>
/// Only resolves column indices of the table held in ExlDataMgr.IntegralData, mapping four argument
/// columns, a text column, and the points and way columns by name. This happens in the static
/// constructor on first use of the class. Callers pass these indices to ExlRow.GetRowField; if the
/// table is null when the class is first touched, every index stays 0.
/// </summary>
public class ExlField_MinMiracleIntegralData
{
    public static readonly int ID;
    public static readonly int Arg1;
    public static readonly int Arg2;
    public static readonly int Arg3;
    public static readonly int Arg4;
    public static readonly int _Text;
    public static readonly int GetPt;
    public static readonly int GetPt_1;
    public static readonly int GetWay;
    public static readonly int GetWay_1;
    public static readonly int _GetWay;

    static ExlField_MinMiracleIntegralData()
    {
        ExlData exl = ExlDataMgr.IntegralData;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("Arg1", out Arg1);
        exl.GetFieldByName("Arg2", out Arg2);
        exl.GetFieldByName("Arg3", out Arg3);
        exl.GetFieldByName("Arg4", out Arg4);
        exl.GetFieldByName("_Text", out _Text);
        exl.GetFieldByName("GetPt", out GetPt);
        exl.GetFieldByName("GetPt_1", out GetPt_1);
        exl.GetFieldByName("GetWay", out GetWay);
        exl.GetFieldByName("GetWay_1", out GetWay_1);
        exl.GetFieldByName("_GetWay", out _GetWay);
    }

}
