/// <summary>
/// GameConfig 表的行 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ConfigKeyGame
{
    AllianceTowerRepairSpeed,
    AllianceTowerRepairDistance,
}
