/// <summary>
/// 建造材料：运往联盟仓库的资源 id，与仓库记录（PBTowerStore.res）的类型相同（AllianceTowerResUI: 4 石油, 3 钢材, 2 铀），
/// 即 ResourceS2CType 的 STONE、WOOD、SILVER（MarketplaceHelp 以之援助资源）
/// </summary>
public enum BuildMaterialType
{
    PB_MATERIAL_OIL = 4,
    PB_MATERIAL_STEEL = 3,
    PB_MATERIAL_URANIUM = 2,
}
