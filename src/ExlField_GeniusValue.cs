/// <summary>
/// Computes a boost from ExlDataMgr.GeniusValue: the row whose ValueID and GeniusValue match the
/// request supplies a base and a per-level increment, and the result grows linearly with level.
/// </summary>
public class ExlField_GeniusValue
{
	public static readonly int ID;

	public static readonly int ValueID;

	public static readonly int GeniusValue;

	public static readonly int BonusID_Arg1;

	public static readonly int BonusID_Arg2;

	static ExlField_GeniusValue()
	{
		ExlData geniusValue = ExlDataMgr.GeniusValue;
		if (geniusValue != null)
		{
			geniusValue.GetFieldByName("ID", out ExlField_GeniusValue.ID);
			geniusValue.GetFieldByName("ValueID", out ExlField_GeniusValue.ValueID);
			geniusValue.GetFieldByName("GeniusValue", out ExlField_GeniusValue.GeniusValue);
			geniusValue.GetFieldByName("BonusID_Arg1", out ExlField_GeniusValue.BonusID_Arg1);
			geniusValue.GetFieldByName("BonusID_Arg2", out ExlField_GeniusValue.BonusID_Arg2);
		}
	}

	public static int GetBoostValue(int boostvalue, int talent, int level)
	{
		for (int i = 0; i < ExlDataMgr.GeniusValue.GetRowCount(); i++)
		{
			ExlRow rowByIndex = ExlDataMgr.GeniusValue.GetRowByIndex(i);
			if (rowByIndex != null && (int)rowByIndex.GetRowField(ExlField_GeniusValue.ValueID) == boostvalue && (int)rowByIndex.GetRowField(ExlField_GeniusValue.GeniusValue) == talent)
			{
				float baseValue = (float)((float)rowByIndex.GetRowField(ExlField_GeniusValue.BonusID_Arg1));
				float perLevel = (float)((float)rowByIndex.GetRowField(ExlField_GeniusValue.BonusID_Arg2));
				// Both argument cells must box floats; the sum is truncated toward zero, so base
				// 10.5, step 2.25 and level 3 give 10.5 + 6.75 = 17.25, returned as 17. No
				// matching row gives 0.
				return (int)(baseValue + perLevel * level);
			}
		}
		return 0;
	}
}
