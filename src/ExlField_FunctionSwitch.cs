
/// <summary>
/// Holds column indexes for the FunctionSwitch table and offers two checks by row id.
/// IsOpenFunctionbyId is true only when the row exists and its IfWork cell equals 1.
/// IsIsCurrentServerbyId is true only when the row exists and ExlDataMgr.IsCurrentServer accepts
/// its ServerId text. A missing row gives false in both.
/// </summary>
public class ExlField_FunctionSwitch
{
    public static readonly int Id;
	public static readonly int IfWork;
	public static readonly int ServerId;
	
    static ExlField_FunctionSwitch()
    {
        ExlData exlData = ExlDataMgr.FunctionSwitch;
        if(exlData != null)
        {
			exlData.GetFieldByName("Id", out Id) ;
			exlData.GetFieldByName("IfWork", out IfWork) ;
			exlData.GetFieldByName("ServerId", out ServerId) ;
        }
    }

    public static bool IsOpenFunctionbyId(int id)
    {
        ExlRow exlRow = ExlDataMgr.FunctionSwitch.GetRowById(id);
        if(exlRow != null && (int)exlRow.GetRowField(IfWork) == 1)
        {
            return true;
        }
        return false;
    }

    public static bool IsIsCurrentServerbyId(int id)
    {
        ExlRow exlRow = ExlDataMgr.FunctionSwitch.GetRowById(id);
        if (exlRow != null && ExlDataMgr.IsCurrentServer(exlRow.GetRowField(ServerId).ToString()))
        {
            return true;
        }
        return false;
    }

}
