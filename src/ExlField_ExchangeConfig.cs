
/// <summary>
/// Holds column indexes for the ExchangeConfig table, looked up by header name once in the static
/// constructor so that other code can read cells of ExlDataMgr.ExchangeConfig rows by index. Two
/// fields differ from their headers: ExchangeGroupID reads the "EGroup" column, and ExchangLevel
/// keeps the header's spelling. If ExlDataMgr.ExchangeConfig is null when the type first
/// initializes, every index stays at its default 0, because readonly static fields can only be
/// assigned during type initialization.
/// </summary>
public class ExlField_ExchangeConfig
{
    public static readonly int Eid;
	public static readonly int ExchangeGroupID;
	public static readonly int ItemType;
	public static readonly int ItemID;
	public static readonly int ItemNumber;
	public static readonly int ConsumeNumber;
	public static readonly int Restrict;
	public static readonly int RestrictNumber;
	public static readonly int ShowPriority;
	public static readonly int SpecialShow;
	public static readonly int FillUp;
	public static readonly int FUTime;
	public static readonly int ShowLevel;
	public static readonly int ExchangLevel;
	
    static ExlField_ExchangeConfig()
    {
        ExlData exlData = ExlDataMgr.ExchangeConfig;
        if(exlData != null)
        {
            exlData.GetFieldByName("Eid", out Eid) ;
			exlData.GetFieldByName("EGroup", out ExchangeGroupID) ;
			exlData.GetFieldByName("ItemType", out ItemType) ;
			exlData.GetFieldByName("ItemID", out ItemID) ;
			exlData.GetFieldByName("ItemNumber", out ItemNumber) ;
			exlData.GetFieldByName("ConsumeNumber", out ConsumeNumber) ;
			exlData.GetFieldByName("Restrict", out Restrict) ;
			exlData.GetFieldByName("RestrictNumber", out RestrictNumber) ;
			exlData.GetFieldByName("ShowPriority", out ShowPriority) ;
			exlData.GetFieldByName("SpecialShow", out SpecialShow) ;
			exlData.GetFieldByName("FillUp", out FillUp) ;
			exlData.GetFieldByName("FUTime", out FUTime) ;
			exlData.GetFieldByName("ShowLevel", out ShowLevel) ;
			exlData.GetFieldByName("ExchangLevel", out ExchangLevel) ;
        }
    }
}
