/// <summary>
/// 补偿表(FL_Replenish)
/// </summary>
public class ExlField_Replenish
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :邮件主旨内容类型
    /// </summary>
    public static readonly int ContentType;
    /// <summary>
    /// 3 :道具表图标ID
    /// </summary>
    public static readonly int CVImageID;
    /// <summary>
    /// 4 :品质_数量
    /// </summary>
    public static readonly int CVQualityNum;
    /// <summary>
    /// 5 :道具ID
    /// </summary>
    public static readonly int ItemID;
    /// <summary>
    /// 6 :道具数量
    /// </summary>
    public static readonly int ItemNum;

    /// <summary>
    /// Resolves the six compensation table indices from ExlDataMgr.Replenish by column name when
    /// the class is first used. A null table leaves them at 0.
    /// </summary>
    static ExlField_Replenish()
    {
        ExlData exlData = ExlDataMgr.Replenish;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("ContentType", out ContentType);
            exlData.GetFieldByName("CVImageID", out CVImageID);
            exlData.GetFieldByName("CVQualityNum", out CVQualityNum);
            exlData.GetFieldByName("ItemID", out ItemID);
            exlData.GetFieldByName("ItemNum", out ItemNum);
        }
    }
}
