/// <summary>
/// GameConfig 表的行 id（每个常量一行）
/// </summary>
public enum GameConfigExplain
{
    傭兵兌換 = 1636,
}
