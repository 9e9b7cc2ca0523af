/// <summary>
/// 提示消息 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ErrorCode
{
    AllianceRepairArmyFarestTransfer,
}
