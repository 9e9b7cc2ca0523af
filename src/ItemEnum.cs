/// <summary>
/// The ItemEnum values that WorldArmSendFormationUI use: buff ids of BufferMgr.BuffList; its
/// IsCityInProtect looks for the city's protection buff, the 58 (BoostsEnum.OTHER_PEACE_TIME) that
/// DockUI.IsCityInProtect looks for.
/// </summary>
public enum ItemEnum
{
    MoveCity = BoostsEnum.OTHER_PEACE_TIME,
}
