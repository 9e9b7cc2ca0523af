/// <summary>
/// Resolves the AnimRes table's thirteen column names to static indexes in a static constructor,
/// which runs once before any of these fields is first read. Each field takes the column with
/// exactly its own name, spelling included, so the string here must change whenever a column is
/// renamed.
/// </summary>
public class ExlField_AnimRes
{
    public static readonly int ID;
    public static readonly int TriggerCondition;
    public static readonly int Type;
    public static readonly int Depth;
    public static readonly int IsPlay1Frame;
    public static readonly int StopedActive;
    public static readonly int LoacalScale;
    public static readonly int LoacalPosition;
    public static readonly int PlayMaxCount;
    public static readonly int PlayMinCount;
    public static readonly int StopMaxTime;
    public static readonly int StopMinTime;
    public static readonly int Res;

    static ExlField_AnimRes()
    {
        // The return comes before any lookup, so when the table is not loaded every index below
        // stays at 0 and nothing fails here.
        ExlData Data = ExlDataMgr.AnimRes; if (Data == null) return;
        Data.GetFieldByName("ID", out ID);
        Data.GetFieldByName("TriggerCondition", out TriggerCondition);
        Data.GetFieldByName("Type", out Type);
        Data.GetFieldByName("Depth", out Depth);
        Data.GetFieldByName("IsPlay1Frame", out IsPlay1Frame);
        Data.GetFieldByName("StopedActive", out StopedActive);
        Data.GetFieldByName("LoacalScale", out LoacalScale);
        Data.GetFieldByName("LoacalPosition", out LoacalPosition);
        Data.GetFieldByName("PlayMaxCount", out PlayMaxCount);
        Data.GetFieldByName("PlayMinCount", out PlayMinCount);
        Data.GetFieldByName("StopMaxTime", out StopMaxTime);
        Data.GetFieldByName("StopMinTime", out StopMinTime);
        Data.GetFieldByName("Res", out Res);
    }
}
