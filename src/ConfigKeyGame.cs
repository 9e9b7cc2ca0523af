/// <summary>
/// GameConfig 表的行 id（每个常量一行）
/// </summary>
public enum ConfigKeyGame
{
    AllianceTowerRepairSpeed = 1631,
    AllianceTowerRepairDistance = 1632,
}
