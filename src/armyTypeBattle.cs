/// <summary>
/// The march states (PBMarchInfo.state) whose marches WorldLandCityUIInfo counts as taking a slot: the states
/// WorldResInfo's same count takes, 1, 2, 3, 5, 6, 7. BATTLE_GO_FIGHT 1 (marching), BATTLE_RESOURCE_COLLECT
/// 5 (gathering) and BATTLE_GO_BACK 6 (returning) as WorldMarchStateEnum names them; the other three take 2,
/// 3, 7 in the order the code names them.
/// </summary>
public enum armyTypeBattle
{
    BATTLE_GO_FIGHT = 1,
    BATTLE_RESOURCE = 2,
    BATTLE_RESOURCE_COLLECT = 5,
    BATTLE_GO_BACK = 6,
    BATTLE_REINFORCE = 3,
    BATTLE_GARRISON = 7,
}
