/// <summary>
/// Binds the BottomBtn table's columns to static indices by name, once, for reading its rows
/// elsewhere; with a null table, every index stays 0.
/// </summary>
public class ExlField_BottomBtn
{

	public static readonly int ID;

	public static readonly int Condition1;

	public static readonly int Condition2_1;

	public static readonly int Condition2_2;

	public static readonly int GuideID;

	public static readonly int Music;

	public static readonly int UpdateTask;

	public static readonly int Delay;

    /// <summary>
    /// Each quoted string must equal its table header exactly, and the lookups run only when the
    /// table exists.
    /// </summary>
    static ExlField_BottomBtn()
    {
        ExlData ex = ExlDataMgr.BottomBtn;

        if (ex != null)
        {
            ex.GetFieldByName("ID", out ID);
            ex.GetFieldByName("Condition1", out Condition1);
            ex.GetFieldByName("Condition2_1", out Condition2_1);
            ex.GetFieldByName("Condition2_2", out Condition2_2);
            ex.GetFieldByName("GuideID", out GuideID);
            ex.GetFieldByName("Music", out Music);
            ex.GetFieldByName("UpdateTask", out UpdateTask);
            ex.GetFieldByName("Delay", out Delay);
        }
    }
}
