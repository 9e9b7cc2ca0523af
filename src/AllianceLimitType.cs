/// <summary>
/// 联盟权限表（AllianceLimit）的权限 id（每个常量一行）
/// </summary>
public enum AllianceLimitType
{
    Agree = 101,
}
