/// <summary>
/// Maps a progress fraction to a translated label: the static constructor finds the ID, Pro_MIN,
/// Pro_MAX and Show column positions, and GetShowText scans rows for the first whose inclusive
/// Pro_MIN to Pro_MAX range holds the scaled fraction.
/// </summary>
public class ExlField_GeniusDisplay
{
	public static readonly int ID;

	public static readonly int Pro_MIN;

	public static readonly int Pro_MAX;

	public static readonly int Show;

	static ExlField_GeniusDisplay()
	{
		ExlData geniusDisplay = ExlDataMgr.GeniusDisplay;
		if (geniusDisplay != null)
		{
			geniusDisplay.GetFieldByName("ID", out ExlField_GeniusDisplay.ID);
			geniusDisplay.GetFieldByName("Pro_MIN", out ExlField_GeniusDisplay.Pro_MIN);
			geniusDisplay.GetFieldByName("Pro_MAX", out ExlField_GeniusDisplay.Pro_MAX);
			geniusDisplay.GetFieldByName("Show", out ExlField_GeniusDisplay.Show);
		}
	}

	public static string GetShowText(float percent)
	{
		if (percent > 1f)
		{
			percent = 1f;
		}
		// Values above 1 are clamped first, negatives are not; 0.5 becomes 50000000 here, and each
		// row's range is compared against that integer. No matching row gives an empty string.
		int scaledPercent = (int)(percent * 100000000f);
		ExlRow exlRow = null;
		for (int i = 0; i < ExlDataMgr.GeniusDisplay.GetRowCount(); i++)
		{
			exlRow = ExlDataMgr.GeniusDisplay.GetRowByIndex(i);
			int minValue = (int)exlRow.GetRowField(ExlField_GeniusDisplay.Pro_MIN);
			int maxValue = (int)exlRow.GetRowField(ExlField_GeniusDisplay.Pro_MAX);
			if (scaledPercent >= minValue && scaledPercent <= maxValue)
			{
				return ExlDataMgr.GetTranslation(exlRow.GetRowField(ExlField_GeniusDisplay.Show).ToString());
			}
		}
		return string.Empty;
	}
}
