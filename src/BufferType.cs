/// <summary>
/// The BufferType values that ArmTowerMgr, WorldLandWonderUI use, numbered in the order the code first names them.
/// </summary>
public enum BufferType
{
    PveMonsterEnergyRefreshSpeed,
    BufferProtect,
    CITY_PROTECT,
}
