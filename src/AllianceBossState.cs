/// <summary>
/// 联盟Boss部位状态
/// </summary>
public enum AllianceBossState
{
    Nothing,
    Lock,
    UnLock,
    Pass,
}
