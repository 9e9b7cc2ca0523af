/// <summary>
/// 公共资源ID表(FL_Resources)
/// </summary>
public class ExlField_Resources
{
    /// <summary>
    /// 1 :ID。只有ID为101的音效有播放音乐的功能,其余都只播放声音
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :功能类型。
    /// </summary>
    public static readonly int Function;
    /// <summary>
    /// 3 :下一状态字段
    /// </summary>
    public static readonly int ResStateType;
    /// <summary>
    /// 4 :层级
    /// </summary>
    public static readonly int Level;
    /// <summary>
    /// 5 :深度
    /// </summary>
    public static readonly int Depth;
    /// <summary>
    /// 7 :特效资源地址
    /// </summary>
    public static readonly int SoundRes;

    /// <summary>
    /// Resolves the six column indices from ExlDataMgr.ResourcesData by name when the class is
    /// first used. A null table leaves each index at 0.
    /// </summary>
    static ExlField_Resources()
    {
        ExlData exlData = ExlDataMgr.ResourcesData;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("Function", out Function);
            exlData.GetFieldByName("ResStateType", out ResStateType);
            exlData.GetFieldByName("Level", out Level);
            exlData.GetFieldByName("Depth", out Depth);
            exlData.GetFieldByName("SoundRes", out SoundRes);
        }
    }
}
