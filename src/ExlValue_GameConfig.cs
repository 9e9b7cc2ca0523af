/// <summary>
/// GameConfig表的行
/// </summary>
public enum ExlValue_GameConfig
{
	CVCureCost = 1650,
}
