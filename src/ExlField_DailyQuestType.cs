/// <summary>
/// DailyQuestType
/// </summary>
public class ExlField_DailyQuestType
{
	static ExlField_DailyQuestType()
	{
        // Handles come from ExlDataMgr.QuestType; if it is null, QuestType and Name both stay 0.
        ExlData data = ExlDataMgr.QuestType;
		if (data != null)
		{
			data.GetFieldByName("QuestType",out QuestType);
			data.GetFieldByName("Name",out Name);
		}
	}

	public static readonly int QuestType;
	public static readonly int Name;
}  
