/// <summary>
/// GameConfig 表的行 id（每个常量一行）
/// </summary>
public enum GameConfig_Type
{
    CvBaseLevel = 1640,
}
