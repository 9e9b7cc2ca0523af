/// <summary>
/// Guides the code treats specially, by their id in the Guide table.
/// </summary>
public enum GuideEnum
{
	Guide21 = 21,
}
