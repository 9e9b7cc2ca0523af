/// <summary>
/// The EnumOperateAlliance values that WorldLandCityUIInfo use: C2SAllianceOperate.opt_type; the invite
/// is the 2 that RoleOtherAttrbute and WorldResInfo send with the same arguments.
/// </summary>
public enum EnumOperateAlliance
{
    OPERATE_INVITE = 2,
}
