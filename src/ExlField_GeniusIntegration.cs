/// <summary>
/// Resolves the column positions of ExlDataMgr.GeniusIntegration once by name, and GetPercentLine
/// finds the row for a genius type and talent pair.
/// </summary>
public class ExlField_GeniusIntegration
{
	public static readonly int ID;

	public static readonly int GeniusType;

	public static readonly int Talent;

	public static readonly int Add_NUM;

	public static readonly int ProArg;

	public static readonly int ResourceType;

	public static readonly int ResourceBaseNum;

	static ExlField_GeniusIntegration()
	{
		ExlData geniusIntegration = ExlDataMgr.GeniusIntegration;
		if (geniusIntegration != null)
		{
			geniusIntegration.GetFieldByName("ID", out ExlField_GeniusIntegration.ID);
			geniusIntegration.GetFieldByName("GeniusType", out ExlField_GeniusIntegration.GeniusType);
			geniusIntegration.GetFieldByName("Talent", out ExlField_GeniusIntegration.Talent);
			geniusIntegration.GetFieldByName("Add_NUM", out ExlField_GeniusIntegration.Add_NUM);
			geniusIntegration.GetFieldByName("ProArg", out ExlField_GeniusIntegration.ProArg);
			geniusIntegration.GetFieldByName("ResourceType", out ExlField_GeniusIntegration.ResourceType);
			geniusIntegration.GetFieldByName("ResourceBaseNum", out ExlField_GeniusIntegration.ResourceBaseNum);
		}
	}

	public static ExlRow GetPercentLine(int geniusType, int talent)
	{
		int rowCount = ExlDataMgr.GeniusIntegration.GetRowCount();
		ExlRow result = null;
		// Linear scan in table order; the first row whose GeniusType and Talent both equal the
		// arguments is returned, and null means no row matched. Both cells must box ints for the
		// casts.
		for (int i = 0; i < rowCount; i++)
		{
			result = ExlDataMgr.GeniusIntegration.GetRowByIndex(i);
			if (result != null && (int)result.GetRowField(ExlField_GeniusIntegration.GeniusType) == geniusType && (int)result.GetRowField(ExlField_GeniusIntegration.Talent) == talent)
			{
				return result;
			}
		}
		return null;
	}
}
