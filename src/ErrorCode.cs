/// <summary>
/// 提示消息 id（Cue 表的行）
/// </summary>
public enum ErrorCode
{
    AllianceRepairArmyFarestTransfer = -16120,
}
