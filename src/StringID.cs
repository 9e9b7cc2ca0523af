/// <summary>
/// Ids of Text table rows passed as message parameters.
/// </summary>
public enum StringID
{
	StoreNeedBase = 1,
}
