/// <summary>
/// 卡牌改造
/// </summary>
public class ExlField_CVRefit
{
    /// <summary>
    /// These are column indices into CVRefit rows, filled by the static constructor; with no table
    /// loaded they all stay 0.
    /// </summary>
    public static readonly int Id;
    public static readonly int ShipType;
    public static readonly int Trigger_Ugrrade;
    public static readonly int GetShipType;
    public static readonly int KeepTime;
    public static readonly int LimitNum;
    public static readonly int LimitGroup;
    public static readonly int Price;
    public static readonly int GroupFirst;
    public static readonly int First;
    public static readonly int PerDay;
    public static readonly int SubHeading;
    public static readonly int Explain;
    public static readonly int IconName_1;
    public static readonly int IconName_2;
    public static readonly int IconName_3;
    public static readonly int IfWork;

    static ExlField_CVRefit()
    {
        ExlData CVRefitExl = ExlDataMgr.CVRefit;
        if (CVRefitExl != null)
        {
            CVRefitExl.GetFieldByName("Id", out Id);
            CVRefitExl.GetFieldByName("ShipType", out ShipType);
            CVRefitExl.GetFieldByName("Trigger_Ugrrade", out Trigger_Ugrrade);
            CVRefitExl.GetFieldByName("GetShipType", out GetShipType);
            CVRefitExl.GetFieldByName("KeepTime", out KeepTime);
            CVRefitExl.GetFieldByName("LimitNum", out LimitNum);
            CVRefitExl.GetFieldByName("LimitGroup", out LimitGroup);
            CVRefitExl.GetFieldByName("Price", out Price);
            CVRefitExl.GetFieldByName("GroupFirst", out GroupFirst);
            CVRefitExl.GetFieldByName("First", out First);
            CVRefitExl.GetFieldByName("PerDay", out PerDay);
            CVRefitExl.GetFieldByName("SubHeading", out SubHeading);
            CVRefitExl.GetFieldByName("Explain", out Explain);
            CVRefitExl.GetFieldByName("IconName_1", out IconName_1);
            CVRefitExl.GetFieldByName("IconName_2", out IconName_2);
            CVRefitExl.GetFieldByName("IconName_3", out IconName_3);
            CVRefitExl.GetFieldByName("IfWork", out IfWork);
        }
    }
    /// <summary>
    /// IfWork判断是否在改造表里
    /// </summary>
    /// <param name="line"></param>
    /// <returns></returns>
    public static bool GetIfWork(ExlRow line) 
    {
        // Returns true only for a non-null row whose IfWork cell is 1; any other value, or a null
        // row, gives false.
        if (line!=null && (int)line.GetRowField(IfWork)==1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获取最升N次卡牌ID的基本信息ID
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public static int GetFristCvInfoId(int Id)
    {
        // Moves one link backwards: it returns the ShipType of the first row whose GetShipType
        // equals Id, or 0 when no row leads to Id. Each call moves back one link, so repeated
        // calls walk further.
        ExlRow line = null;
        for (int i = 0; i < ExlDataMgr.CVRefit.GetRowCount(); i++)
        {
            line = ExlDataMgr.CVRefit.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(GetShipType) == Id)
                {
                    return (int)line.GetRowField(ShipType);
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取下一次改造型卡的ID
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public static int GetNextCvInfoId(int Id)
    {
        // This is the inverse of GetFristCvInfoId: it returns the GetShipType of the first row
        // whose ShipType equals Id, or 0 when none does. For example, a row with ShipType 10 and
        // GetShipType 11 makes this return 11 for 10, and GetFristCvInfoId return 10 for 11.
        ExlRow line = null;
        for (int i = 0; i < ExlDataMgr.CVRefit.GetRowCount(); i++)
        {
            line = ExlDataMgr.CVRefit.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ShipType) == Id)
                {
                    return (int)line.GetRowField(GetShipType);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 得到卡牌的品种（种类）
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetShipTypeById(int id)
    {
        // Fetches the row by its id rather than by scanning; a missing row gives 0.
        ExlRow line = ExlDataMgr.CVRefit.GetRowById(id);
        if (line !=null)
        {
            return (int)line.GetRowField(ShipType);
        }
        return 0;
    }
    /// <summary>
    /// 获取改造价格
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int getPrice(int id)
    {
        // Looks the row up by id and unboxes the Price cell as an int; a missing row gives 0.
        ExlRow line = ExlDataMgr.CVRefit.GetRowById(id);
        if (line != null)
        {
            return (int)line.GetRowField(Price);
        }
        return 0;
    }
}
