/// <summary>
/// League-war building types as BuildingBean.GetBuildType returns them (BattleBuilding ids). WorldLittleData says
/// the rift (地裂) opens on 200; 201 is the one league land type (200-206) that LeagueLandType does not name.
/// </summary>
public static class EM_BuildingType
{
    public const int LeagueDiLie = 200;
    public const int LeagueDitu = 201;
}
