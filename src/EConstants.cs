/// <summary>
/// 联盟操作类型（opt_type）：客户端直接写的数：2 邀请（RoleOtherAttrbute/WorldResInfo）, 8 招募开关,
/// 11 屏蔽（AllianceBlackManage 收 11 的回复）, 1 处理申请（AllianceJoinUI 以 1 刷新自己的申请列表）；
/// 踢出、升级、降级、转让没有代码写出的数，保留 4-7
/// </summary>
public enum EConstants
{
    OPT_TYPE_ACCEPT = 1,
    // AllianceOpenRecruitment sends 8 to switch recruiting
    OPT_TYPE_RECRUIT_STATUS_CHANGE = 8,
    // RoleOtherAttrbute/WorldResInfo send 2 to invite a player (S2CAllianceOptResp's opt_type 2)
    OPT_TYPE_INVITE = 2,
    // the block list's rows (AllianceBlackManage builds them) send it; extend "0" a player, extend1 "0" block, "1" unblock
    OPT_TYPE_RESET_BLACKLIST = 11,
    OPT_TYPE_KICK = 4,
    OPT_TYPE_UP_RANK,
    OPT_TYPE_DOWN_RANK,
    OPT_TYPE_DIMISSION,
}
