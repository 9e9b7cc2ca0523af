/// <summary>
/// 资源功能界面可视化(FL_ResourceDatailed)
/// </summary>
public class ExlField_ResourceInfo
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :资源ID
    /// </summary>
    public static readonly int ResourceID;
    /// <summary>
    /// 3 :资源数值阶段
    /// </summary>
    public static readonly int ResourceLevel;
    /// <summary>
    /// 4 :素材ID_1
    /// </summary>
    public static readonly int MaterialID_1;
    /// <summary>
    /// 5 :素材描述_1
    /// </summary>
    public static readonly int Describe_1;
    /// <summary>
    /// 6 :素材ID_2
    /// </summary>
    public static readonly int MaterialID_2;
    /// <summary>
    /// 7 :素材描述_2
    /// </summary>
    public static readonly int Describe_2;
    /// <summary>
    /// 8 :素材ID_3
    /// </summary>
    public static readonly int MaterialID_3;
    /// <summary>
    /// 9 :素材描述_3
    /// </summary>
    public static readonly int Describe_3;
    /// <summary>
    /// 10 :文本
    /// </summary>
    public static readonly int text;
    /// <summary>
    /// 11 :提示
    /// </summary>
    public static readonly int tip;

    /// <summary>
    /// Fills the eleven indices from ExlDataMgr.RescouseInfo on the first use of the class. The
    /// lower-case text and tip fields are looked up by the lower-case names "text" and "tip". If
    /// the table is null, every index stays 0.
    /// </summary>
    static ExlField_ResourceInfo()
    {
        ExlData exlData = ExlDataMgr.RescouseInfo;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("ResourceID", out ResourceID);
            exlData.GetFieldByName("ResourceLevel", out ResourceLevel);
            exlData.GetFieldByName("MaterialID_1", out MaterialID_1);
            exlData.GetFieldByName("Describe_1", out Describe_1);
            exlData.GetFieldByName("MaterialID_2", out MaterialID_2);
            exlData.GetFieldByName("Describe_2", out Describe_2);
            exlData.GetFieldByName("MaterialID_3", out MaterialID_3);
            exlData.GetFieldByName("Describe_3", out Describe_3);
            exlData.GetFieldByName("text", out text);
            exlData.GetFieldByName("tip", out tip);
        }
    }
}
