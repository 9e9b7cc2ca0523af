/// <summary>
/// The BattleType values that PirateUI.2 use, numbered in the order the code first names them.
/// </summary>
public enum BattleType
{
    PVE_Confederacy,
    PVE,
}
