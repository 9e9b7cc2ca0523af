/// <summary>
/// 返利向导配置(FL_Rebate_Data)
/// </summary>
public class ExlField_RebateData
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :活动开启日期
    /// </summary>
    public static readonly int Date;
    /// <summary>
    /// 3 :开启服数
    /// </summary>
    public static readonly int ServerID;
    /// <summary>
    /// 4 :生效持续天数1-31
    /// </summary>
    public static readonly int OverTime;

    /// <summary>
    /// Column indices are read from ExlDataMgr.PayRebateData by name. A null table leaves them at
    /// 0.
    /// </summary>
    static ExlField_RebateData()
    {
        ExlData exlData = ExlDataMgr.PayRebateData;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("Date", out Date);
            exlData.GetFieldByName("ServerID", out ServerID);
            exlData.GetFieldByName("OverTime", out OverTime);
        }
    }

    /// <summary>
    /// Looks the row up by id and returns OverTime cast to int. A missing row gives 0, which cannot
    /// be told apart from a configured 0.
    /// </summary>
    public static int GetOverTime(int id)
    {
        ExlRow exlRow = ExlDataMgr.PayRebateData.GetRowById(id);
        if (null != exlRow)
        {
            return (int)exlRow.GetRowField(ExlField_RebateData.OverTime);
        }
        return 0;
    }

    /// <summary>
    /// Returns the Date cell as text through ToString, without parsing it. A missing row gives an
    /// empty string.
    /// </summary>
    public static string GetDate(int id)
    {
        ExlRow exlRow = ExlDataMgr.PayRebateData.GetRowById(id);
        if (null != exlRow)
        {
            return exlRow.GetRowField(ExlField_RebateData.Date).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the ServerID cell as text, so a numeric cell of 12 comes back as "12". A missing row
    /// gives an empty string.
    /// </summary>
    public static string GetServerId(int id)
    {
        ExlRow exlRow = ExlDataMgr.PayRebateData.GetRowById(id);
        if (null != exlRow)
        {
            return exlRow.GetRowField(ExlField_RebateData.ServerID).ToString();
        }
        return string.Empty;
    }
}
