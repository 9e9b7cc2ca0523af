/// <summary>
/// Ids of Text table rows (ExlDataMgr.GetText) that the marketplace help screen names.
/// </summary>
public enum TextForMatEnum
{
	_position_assistance = 2200015,
	_at_resource_cannot_be_empty = 2200016,
}
