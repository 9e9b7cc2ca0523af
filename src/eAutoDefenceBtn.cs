/// <summary>
/// 自动防守按钮
/// </summary>
public enum eAutoDefenceBtn
{
	AutoDefence,
}
