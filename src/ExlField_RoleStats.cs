/// <summary>
/// 玩家属性表(FL_Role_Attributes)
/// </summary>
public class ExlField_RoleStats
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :属性ID
    /// </summary>
    public static readonly int StatsID;
    /// <summary>
    /// 3 :提示名字
    /// </summary>
    public static readonly int StatsName;
    /// <summary>
    /// 4 :提示备注
    /// </summary>
    public static readonly int If_Show;
    /// <summary>
    /// 6 :判断5已经在读表
    /// </summary>
    public static readonly int If_Show_1;
    /// <summary>
    /// 7 :属性类型
    /// </summary>
    public static readonly int StatsType;
    /// <summary>
    /// 8 :特殊类型
    /// </summary>
    public static readonly int OtherType;
    /// <summary>
    /// 9 :属性类型名称
    /// </summary>
    public static readonly int StatsTypeName;
    /// <summary>
    /// 10 :是否参与排行
    /// </summary>
    public static readonly int If_Rank;
    /// <summary>
    /// 14 :数值类型
    /// </summary>
    public static readonly int ValueType;
    /// <summary>
    /// 15 :是否联盟排行
    /// </summary>
    public static readonly int Show_Alliance;
    /// <summary>
    /// 16 :联盟排行类型
    /// </summary>
    public static readonly int Alliance_Rank;

    /// <summary>
    /// Column indices stay zero when the attributes table is not loaded.
    /// </summary>
    static ExlField_RoleStats()
    {
        ExlData exlData = ExlDataMgr.RoleStats;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("StatsID", out StatsID);
            exlData.GetFieldByName("StatsName", out StatsName);
            exlData.GetFieldByName("If_Show", out If_Show);
            exlData.GetFieldByName("If_Show_1", out If_Show_1);
            exlData.GetFieldByName("StatsType", out StatsType);
            exlData.GetFieldByName("OtherType", out OtherType);
            exlData.GetFieldByName("StatsTypeName", out StatsTypeName);
            exlData.GetFieldByName("If_Rank", out If_Rank);
            exlData.GetFieldByName("ValueType", out ValueType);
            exlData.GetFieldByName("Show_Alliance", out Show_Alliance);
            exlData.GetFieldByName("Alliance_Rank", out Alliance_Rank);
        }
    }
}
