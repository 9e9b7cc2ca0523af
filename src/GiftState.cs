/// <summary>
/// 联盟礼物状态：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum GiftState
{
    CAN_GET,
    // the server's gift states: 0 can claim, 1 claimed, 2 waiting, 3 expired
    EXPIRED = 3,
}
