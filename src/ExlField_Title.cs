/// <summary>
/// 称号: name, description, sort order and icon of each title.
/// </summary>
public class ExlField_Title
{
    public static readonly int TitleID;
    public static readonly int TitleName;
    public static readonly int TitleInfo;
    public static readonly int Array;
    public static readonly int Res;

    /// <summary>
    /// Runs once, on the first use of any member; if the Title table is not loaded, every index
    /// stays 0.
    /// </summary>
    static ExlField_Title()
    {
        ExlData data = ExlDataMgr.Title;
        if (data != null)
        {
            data.GetFieldByName("TitleID", out TitleID);
            data.GetFieldByName("TitleName", out TitleName);
            data.GetFieldByName("TitleInfo", out TitleInfo);
            data.GetFieldByName("Array", out Array);
            data.GetFieldByName("Res", out Res);
        }
    }

    /// <summary>
    /// The cell holds a key that GetTranslation turns into display text. An unknown id returns an
    /// empty string and skips translation.
    /// </summary>
    public static string GetTitleName(int titleId)
    {
        ExlRow row = ExlDataMgr.Title.GetRowById(titleId);
        return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(TitleName).ToString()) : string.Empty;
    }

    /// <summary>
    /// Works like GetTitleName, but on the TitleInfo column: a translated description, or an empty
    /// string for an unknown id.
    /// </summary>
    public static string GetTitleInfo(int titleId)
    {
        ExlRow row = ExlDataMgr.Title.GetRowById(titleId);
        return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(TitleInfo).ToString()) : string.Empty;
    }

    /// <summary>
    /// Res is the icon's raw text and is not translated.
    /// </summary>
    public static string GetRes(int titleId)
    {
        ExlRow row = ExlDataMgr.Title.GetRowById(titleId);
        return row != null ? row.GetRowField(Res).ToString() : string.Empty;
    }
}
