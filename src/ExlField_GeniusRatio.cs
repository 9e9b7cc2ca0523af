/*
 * Looks up an adjustment value from ExlDataMgr.GeniusRatio for a pair of talents, matching on
 * their difference and on which TalentArea range holds the larger one. Column positions are
 * resolved once by name.
 */
using System;

public class ExlField_GeniusRatio
{
	public static readonly int ID;

	public static readonly int TalentArea;

	public static readonly int D_value;

	public static readonly int D_value_Arg;

	static ExlField_GeniusRatio()
	{
		ExlData geniusRatio = ExlDataMgr.GeniusRatio;
		if (geniusRatio != null)
		{
			geniusRatio.GetFieldByName("ID", out ExlField_GeniusRatio.ID);
			geniusRatio.GetFieldByName("TalentArea", out ExlField_GeniusRatio.TalentArea);
			geniusRatio.GetFieldByName("D_value", out ExlField_GeniusRatio.D_value);
			geniusRatio.GetFieldByName("D_value_Arg", out ExlField_GeniusRatio.D_value_Arg);
		}
	}

	public static int GetD_value_Arg(int talentA, int TalentB)
	{
		// Argument order does not matter: talents 65 and 80 give higher 80 and difference 15, so a
		// row needs D_value 15 and a TalentArea such as "70|90" whose inclusive bounds contain 80.
		int higher = (talentA < TalentB) ? TalentB : talentA;
		int lower = (talentA < TalentB) ? talentA : TalentB;
		int difference = higher - lower;
		int rowCount = ExlDataMgr.GeniusRatio.GetRowCount();
		ExlRow exlRow = null;
		for (int i = 0; i < rowCount; i++)
		{
			exlRow = ExlDataMgr.GeniusRatio.GetRowByIndex(i);
			if (exlRow != null)
			{
				int rowDifference = (int)exlRow.GetRowField(ExlField_GeniusRatio.D_value);
				if (rowDifference == difference)
				{
					string areaText = exlRow.GetRowField(ExlField_GeniusRatio.TalentArea).ToString();
					string[] areaBounds = areaText.Split(new char[]
					{
						'|'
					});
					if (areaBounds.Length == 2)
					{
						int areaMin = int.Parse(areaBounds[0]);
						int areaMax = int.Parse(areaBounds[1]);
						if (higher >= areaMin && higher <= areaMax)
						{
							return (int)exlRow.GetRowField(ExlField_GeniusRatio.D_value_Arg);
						}
					}
				}
			}
		}
		// No matching row, or none with a two-part TalentArea, gives 0.
		return 0;
	}
}
