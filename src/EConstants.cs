/// <summary>
/// 联盟操作类型（opt_type）：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum EConstants
{
    OPT_TYPE_ACCEPT,
    // AllianceOpenRecruitment sends 8 to switch recruiting
    OPT_TYPE_RECRUIT_STATUS_CHANGE = 8,
    // RoleOtherAttrbute/WorldResInfo send 2 to invite a player (S2CAllianceOptResp's opt_type 2)
    OPT_TYPE_INVITE = 2,
    OPT_TYPE_RESET_BLACKLIST,
    OPT_TYPE_KICK,
    OPT_TYPE_UP_RANK,
    OPT_TYPE_DOWN_RANK,
    OPT_TYPE_DIMISSION,
}
