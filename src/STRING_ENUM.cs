/// <summary>
/// 文字 id（Text 表的行，每个常量一行）
/// </summary>
public static class STRING_ENUM
{
    /// <summary>
    /// Each constant is a Text table row id. Renumbering one points every user at a different row.
    /// </summary>
    public const int strOilRigRequest = 2200001;
    public const int strPowerPlantRequest = 2200002;
    public const int strUraniumMineRequest = 2200003;
    public const int StrVIPNotOpened = 2200004;
}
