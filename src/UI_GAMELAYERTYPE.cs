/// <summary>
/// 界面层
/// </summary>
public enum UI_GAMELAYERTYPE
{
	FUNCTION,
}
