/// <summary>
/// Troop aims of a watched march (RadarLevelDiffPanel), at the watch types WatchTowerItem and WatchTowerDetail
/// write: 1 attack, 3 scouting, 4 garrison aid (WatchTowerDetailTroop skips the carrier for 4).
/// </summary>
public enum TroopAim
{
    TYPE_ATTACK = 1,
    TYPE_ATTACK_RC = 3,
    TYPE_REINFORCE_RC = 4,
    TYPE_ARMY_GARRISON = 4,
}
