/// <summary>
/// 宝箱道具的类型
/// </summary>
public enum BaseItemType
{
	TYPE_BOX_HEROLIST,
	TYPE_BOX_HEROLIST_EX,
}
