/// <summary>
/// 全部出征按钮
/// </summary>
public enum eGoAllOutBtn
{
	GoAllOut,
}
