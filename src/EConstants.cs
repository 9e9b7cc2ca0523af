/// <summary>
/// 联盟操作类型（opt_type）：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum EConstants
{
    OPT_TYPE_ACCEPT,
    OPT_TYPE_RECRUIT_STATUS_CHANGE,
    OPT_TYPE_INVITE,
    OPT_TYPE_RESET_BLACKLIST,
    OPT_TYPE_KICK,
    OPT_TYPE_UP_RANK,
    OPT_TYPE_DOWN_RANK,
    OPT_TYPE_DIMISSION,
}
