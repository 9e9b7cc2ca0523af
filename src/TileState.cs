/// <summary>
/// The TileState values that RadarLevelDiffPanel use, numbered in the order the code first names them.
/// </summary>
public enum TileState
{
    TS_ATTACK,
    TS_REINFORCE,
    TS_PURSUE,
}
