/// <summary>
/// 联盟仓库的资源状态（PBTowerStore.state）：可援助的运送为 0（AllianceTowerResUI 以 state == 0 作同一判断，
/// PBAllianceResOptInfo.State.STATE_OPEN）
/// </summary>
public enum ManufactureConsts
{
    TowerStoreState_Transport = 0,
}
