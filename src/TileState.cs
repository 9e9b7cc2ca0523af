/// <summary>
/// The watched march types RadarLevelDiffPanel switches on, at the numbers WatchTowerItem hands it
/// (1 attack, 2 aid, 5 tracking; TroopAim holds 3 scouting and 4 garrison aid).
/// </summary>
public enum TileState
{
    TS_ATTACK = 1,
    TS_REINFORCE = 2,
    TS_PURSUE = 5,
}
