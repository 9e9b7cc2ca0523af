/// <summary>
/// GameConfig 表的行 id（每个常量一行）
/// </summary>
public enum GameConfigField
{
    PG_AllianceCapitalMarket = 1637,
    PG_MarchSpeedRate = 1638,
}
