/// <summary>
/// Troop aims of a watched march (RadarLevelDiffPanel). Its switch on the march type mixes these with TileState,
/// so they are numbered on after TileState's values, in the order the code names them.
/// </summary>
public enum TroopAim
{
    TYPE_ATTACK = 3,
    TYPE_ATTACK_RC,
    TYPE_REINFORCE_RC,
    TYPE_ARMY_GARRISON,
}
