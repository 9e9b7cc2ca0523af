/// <summary>
/// 联盟礼物状态（PBAllianceGift.state）：AllianceGiftsList 写出的数
/// </summary>
public enum GiftState
{
    CAN_GET,
    // the server's gift states: 0 can claim, 1 claimed, 2 waiting, 3 expired
    EXPIRED = 3,
}
