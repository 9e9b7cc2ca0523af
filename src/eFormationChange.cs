/// <summary>
/// 编队的改动方式
/// </summary>
public enum eFormationChange
{
	ChangeOnly,
}
