/// <summary>
/// Item types (Item table's type column) that open land or people screens.
/// </summary>
public enum EItemType
{
	DefLand = 1,
	ExpandLand,
	UpPeaple,
}
