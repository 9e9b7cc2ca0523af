
/// <summary>
/// Holds column indexes for the Expression table's ID, ExpressionMark and Res, looked up by name
/// once at type initialization; all stay 0 if the table is null.
/// </summary>
public class ExlField_Expression
{
    public static readonly int ID;
    public static readonly int ExpressionMark;
	public static readonly int Res;
	
    static ExlField_Expression()
    {
        ExlData exlData = ExlDataMgr.Expression;
        if(exlData != null)
        {
            exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("ExpressionMark", out ExpressionMark) ;
			exlData.GetFieldByName("Res", out Res) ;
        }
    }
}
