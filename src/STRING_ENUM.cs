/// <summary>
/// 文字 id（Text 表）：代码用到的值，按首次出现的顺序编号
/// </summary>
public static class STRING_ENUM
{
    public const int strOilRigRequest = 0;
    public const int strPowerPlantRequest = 1;
    public const int strUraniumMineRequest = 2;
    public const int StrVIPNotOpened = 3;
}
