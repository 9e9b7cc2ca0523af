/// <summary>
/// Caches column indices of the More table and returns a translated name, raw icon and music cells,
/// and a show type for a row id. Each getter's parameter is used only as the row id passed to
/// GetRowById, whatever its name. Missing rows yield the text "null" for the string getters and 1
/// for GetShowType. Indices stay 0 if the table is null on first use.
/// </summary>
public class ExlField_More
{
    public static readonly int ID = 0;
    public static readonly int Name;
    public static readonly int Icon;
    public static readonly int Music;
    public static readonly int Sort;
    public static readonly int ShowType;


    static ExlField_More()
    {
        ExlData exl = ExlDataMgr.More;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("Name", out Name);
        exl.GetFieldByName("Icon", out Icon);
        exl.GetFieldByName("Musci", out Music);
        exl.GetFieldByName("Sort", out Sort);
        exl.GetFieldByName("ShowType", out ShowType);
    }

    public static string GetName(int name)
    {
        ExlRow row = ExlDataMgr.More.GetRowById(name);
        if (row!=null)
        {
            // Only Name goes through GetTranslation; icon and music cells are returned as stored.
            return ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
        }
        return "null";
    }

    public static string GetIcon(int icon)
    {
        ExlRow row = ExlDataMgr.More.GetRowById(icon);
        if (row != null)
        {
            return row.GetRowField(Icon).ToString();
        }
        return "null";
    }

    public static string GetMusic(int music)
    {
        ExlRow row = ExlDataMgr.More.GetRowById(music);
        if (row != null)
        {
            return row.GetRowField(Music).ToString();
        }
        return "null";
    }

    public static int GetShowType(int music)
    {
        ExlRow row = ExlDataMgr.More.GetRowById(music);
        if (row != null)
        {
            return (int)row.GetRowField(ShowType);
        }
        // A missing row defaults to show type 1, not 0.
        return 1;
    }
}
