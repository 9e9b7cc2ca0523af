
/// <summary>
/// Holds column indexes for the EverydayPush table's ID, PushTime and PushID, resolved by name once
/// at type initialization; all stay 0 if the table is null then.
/// </summary>
public class ExlField_EverydayPush
{
    public static readonly int ID;
    public static readonly int PushTime;
    public static readonly int PushID;
    static ExlField_EverydayPush()
    {
        ExlData exlData = ExlDataMgr.EverydayPush;
        if (exlData != null)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("PushTime", out PushTime);
            exlData.GetFieldByName("PushID", out PushID);
        }
    }
}
