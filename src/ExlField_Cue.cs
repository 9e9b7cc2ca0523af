/// <summary>
/// 通知ID
/// </summary>
public class ExlField_Cue
{
    /// <summary>
    /// Looks up the column indexes once. If the table is null, every index is 0.
    /// </summary>
    static ExlField_Cue()
    {
        ExlData data = ExlDataMgr.Cue;
        if (data != null)
        {
            data.GetFieldByName("CueID", out CueID);
            data.GetFieldByName("Priority", out Priority);
            data.GetFieldByName("CueTitle", out CueTitle);
            data.GetFieldByName("CueText", out CueText);
            data.GetFieldByName("ResType", out ResType);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("CueType", out CueType);
            data.GetFieldByName("Push", out Push);
            data.GetFieldByName("IconType", out IconType);
            data.GetFieldByName("Music", out Music);
            data.GetFieldByName("LevelLimit", out LevelLimit);
            data.GetFieldByName("IconQuality", out IconQuality);
        }
    }

    /// <summary>
    /// 通过推送Id获取推送内容
    /// </summary>
    /// <param name="messageid">推送Id</param>
    /// <returns>推送内容</returns>
    public static string GetMessageById(int messageid)
    {
        // An unknown id gives string.Empty. Found text goes through GetTranslation.
        string value = string.Empty;
        ExlRow ExlCue = ExlDataMgr.Cue.GetRowById(messageid);
        if (ExlCue != null)
        {
            value = ExlDataMgr.GetTranslation(ExlCue.GetRowField(CueText).ToString());
        }
        return value;
    }

    /// <summary>
    /// 通过推送Id获取其等级限制
    /// </summary>
    /// <param name="messageid">推送Id</param>
    /// <returns>推送限制等级</returns>
    public static int GetLimitLvById(int messageid)
    {
        // An unknown id gives 0. The LevelLimit cell must hold an int, or the unboxing cast
        // throws.
        int value = 0;
        ExlRow ExlCue = ExlDataMgr.Cue.GetRowById(messageid);
        if (ExlCue != null)
        {
            value = (int)ExlCue.GetRowField(LevelLimit);
        }
        return value;
    }

    /*-----------ExlField_CUE--------------*/
    /// <summary>
    /// CUE ID
    /// </summary>
    public static readonly int CueID;

    /// <summary>
    /// 优先级
    /// </summary>
    public static readonly int Priority;

    /// <summary>
    /// 标题
    /// </summary>
    public static readonly int CueTitle;

    /// <summary>
    /// 内容
    /// </summary>
    public static readonly int CueText;

    /// <summary>
    /// 类型
    /// </summary>
    public static readonly int ResType;

    /// <summary>
    /// 资源
    /// </summary>
    public static readonly int Res;

    /// <summary>
    /// 推送类型
    /// </summary>
    public static readonly int CueType;

    /// <summary>
    /// 是否推送
    /// </summary>
    public static readonly int Push;

    /// <summary>
    /// 图标类型
    /// </summary>
    public static readonly int IconType;

    /// <summary>
    /// 音乐
    /// </summary>
    public static readonly int Music;

    /// <summary>
    /// 限制等级
    /// </summary>
    public static readonly int LevelLimit;

    /// <summary>
    /// 品质icon
    /// </summary>
    public static readonly int IconQuality;
}
