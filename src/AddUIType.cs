/// <summary>
/// 打开通用界面的方式
/// </summary>
public enum AddUIType
{
	eAdd,
}
