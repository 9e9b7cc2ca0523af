/// <summary>
/// 换装
/// </summary>
public class ExlField_CVReplace
{
    /// <summary>
    /// These are column indices into CVReplace rows, resolved by name once in the static
    /// constructor before any of them is read. If ExlDataMgr.CVReplace is null they all stay 0. The
    /// class defines no lookups of its own.
    /// </summary>
    public static readonly int CVImageID;
    public static readonly int ActCV;
    public static readonly int ActTime;
    public static readonly int ActCD;
    public static readonly int IfDisplay;
    public static readonly int PlaneCountry;
    static ExlField_CVReplace()
    {
        ExlData CVReplaceExl = ExlDataMgr.CVReplace;
        if (CVReplaceExl != null)
        {
            CVReplaceExl.GetFieldByName("CVImageID", out CVImageID);
            CVReplaceExl.GetFieldByName("ActCV", out ActCV);
            CVReplaceExl.GetFieldByName("ActTime", out ActTime);
            CVReplaceExl.GetFieldByName("ActCD", out ActCD);
            CVReplaceExl.GetFieldByName("IfDisplay", out IfDisplay);
            CVReplaceExl.GetFieldByName("PlaneCountry", out PlaneCountry);
        }
    }
}
