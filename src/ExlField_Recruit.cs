/// <summary>
/// 武将招募表1.(FL_Recruit)
/// </summary>
public class ExlField_Recruit
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :招募时间。招募冷却时间。单位：分钟
    /// </summary>
    public static readonly int Time;
    /// <summary>
    /// 4 :招募付费配置。积分货币数量，充值展示列表
    /// </summary>
    public static readonly int Quantity;
    /// <summary>
    /// 3 :VIP。vip等级开启和报价
    /// </summary>
    public static readonly int VIP;

    /// <summary>
    /// Each index is resolved by column name from ExlDataMgr.Recruit, so neither the numbers in the
    /// field comments nor the declaration order affect it. A null table leaves all four indices at
    /// 0.
    /// </summary>
    static ExlField_Recruit()
    {
        ExlData exlData = ExlDataMgr.Recruit;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("Time", out Time);
            exlData.GetFieldByName("Quantity", out Quantity);
            exlData.GetFieldByName("VIP", out VIP);
        }
    }
}
