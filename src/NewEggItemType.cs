/// <summary>
/// Kinds of prize of the new gashapon, as NewEggBean.GetItemType returns them.
/// </summary>
public static class NewEggItemType
{
	public const int ITEM = 1;
	public const int CV = 2;
	public const int AIR = 3;
	public const int HERODEBRIS = 4;
	public const int SOLIDER = 5;
}
