/// <summary>
/// 联盟权限表（AllianceLimit）的操作 id（每个常量一行）
/// </summary>
public enum ExlAllianceOperType
{
    AO_UP_RANK = 102,
    AO_DOWN_RANK = 103,
    AO_KICK = 104,
    AO_DIMISSION = 105,
}
