/// <summary>
/// Holds handles for the daily quest argument columns, read from ExlDataMgr.QuestArg once in the
/// static constructor and left 0 if that table is null. It also offers a translated name lookup.
/// </summary>
public class ExlField_DailyQuestArg
{
	static ExlField_DailyQuestArg()
	{
        ExlData data = ExlDataMgr.QuestArg;
		if (data != null)
		{
			data.GetFieldByName("DailyQuestID",out DailyQuestID);
			data.GetFieldByName("Name",out Name);
			data.GetFieldByName("Stone",out Stone);
			data.GetFieldByName("Wood",out Wood);
			data.GetFieldByName("Ore",out Ore);
            data.GetFieldByName("Food", out Food);
            data.GetFieldByName("Silver", out Silver);
            data.GetFieldByName("HeroXP", out HeroXP);
            data.GetFieldByName("Loyalty", out Loyalty);

		}
	}


    public static string GetDailyQuestName(int id)
    {
        ExlRow row = ExlDataMgr.QuestArg.GetRowById(id);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
        }
        // An unknown id returns the four-letter text "null", not a null reference, so a null check
        // does not catch it.
        return "null";
    }

	public static readonly int DailyQuestID;
    public static readonly int Name;
	public static readonly int Stone;
	public static readonly int Wood;
	public static readonly int Ore;
    public static readonly int Food;
    public static readonly int Silver;
    public static readonly int HeroXP;
    public static readonly int Loyalty; //忠诚度

}  
