/// <summary>
/// 显示层次
/// </summary>
public enum eDepthLvl
{
	BUTTOM,
}
