/// <summary>
/// The armyTypeBattle values that WorldLandCityUIInfo use, numbered in the order the code first names them.
/// </summary>
public enum armyTypeBattle
{
    BATTLE_GO_FIGHT,
    BATTLE_RESOURCE,
    BATTLE_RESOURCE_COLLECT,
    BATTLE_GO_BACK,
    BATTLE_REINFORCE,
    BATTLE_GARRISON,
}
