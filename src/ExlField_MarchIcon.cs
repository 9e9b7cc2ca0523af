/// <summary>
/// Caches the column indices of the march icon table and maps an icon id to its Res cell, returning
/// the text "null" when the id has no row. The table must be loaded before this class is first
/// used, or all indices stay 0.
/// </summary>
public class ExlField_MarchIcon
{
    public static readonly int IconID;
    public static readonly int IfAlliance;
    public static readonly int IfResource;
    public static readonly int Res;

    static ExlField_MarchIcon()
    {
        ExlData exl = ExlDataMgr.MarchIcon;
        if (exl == null) return;
        exl.GetFieldByName("IconID", out IconID);
        exl.GetFieldByName("IfAlliance", out IfAlliance);
        exl.GetFieldByName("IfResource", out IfResource);
        exl.GetFieldByName("Res", out Res);        
    }

    public static string GetIconPath(int id)
    {
        ExlRow row = ExlDataMgr.MarchIcon.GetRowById(id);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }
}
