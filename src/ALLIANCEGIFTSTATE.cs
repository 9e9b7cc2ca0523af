/// <summary>
/// 联盟礼物状态（PBAllianceGift.state）：NEW 为开启后的 1；OPEN、FROZEN、CLOSE 没有代码写出的数，按首次出现的顺序编号
/// </summary>
public enum ALLIANCEGIFTSTATE
{
    // a gift opened (claimed): server state 1 (AllianceGiftsList shows every state but 0/2/3 as claimed)
    NEW = 1,
    OPEN,
    FROZEN,
    CLOSE,
}
