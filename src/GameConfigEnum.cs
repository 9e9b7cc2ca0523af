/// <summary>
/// GameConfig 表的行 id（每个常量一行）
/// </summary>
public enum GameConfigEnum
{
    AllianceLeaderAbandonLeadTimeout = 1633,
    AllianceWarOpenCondition = 1634,
    BlackMarketRefreshCost = 1635,
}
