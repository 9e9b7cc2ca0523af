/// <summary>
/// 联盟基地属性（PBAlliance.cvp_attrs 的 key）：联盟科技的非增益加成 id 1001-1004（AllianceTowerTechDetailUI.GetTextId）；
/// 1002 是成员上限（AllianceInformation 读 key 1002），其余三个按 AllianceMgr 与 GetTextId 相同的次序
/// </summary>
public enum CVPAttrType
{
    CVPRADIUS = 1001,
    MEMBERMAX = 1002,
    CAPACITY = 1003,
    PREPARE_LINE = 1004,
}
