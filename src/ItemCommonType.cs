/// <summary>
/// Which panel ItemCommon shows: the common item panel or the resource item panel.
/// </summary>
public enum ItemCommonType
{
	ItemCommonPanel,
	ItemResourceCommonPanel,
}
