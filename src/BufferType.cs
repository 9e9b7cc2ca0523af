/// <summary>
/// RoleBoosts ids that ArmTowerMgr, WorldLandWonderUI and RallyDefendInfo use: a city on the map is
/// shielded while it carries buff 58 (as WorldResInfo, WorldLandCityUIInfo and DockUI read it), the
/// role's own city too (BufferMgr.IsMyCityInProtect); the PvE energy's
/// refill speed has an id of its own (as BoostsBufferIndex).
/// </summary>
public enum BufferType
{
    PveMonsterEnergyRefreshSpeed = 405,
    BufferProtect = BoostsEnum.OTHER_PEACE_TIME,
    CITY_PROTECT = BoostsEnum.OTHER_PEACE_TIME,
}
