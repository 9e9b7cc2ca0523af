/// <summary>
/// ItemBox ids that ItemCommon opens from screens outside the backpack, after the ones ItemBox names.
/// </summary>
public enum ItemCommonEnum
{
	ShortCout = 23,
}
