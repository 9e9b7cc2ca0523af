/// <summary>
/// The PirateType values that PirateUI.2 use, numbered in the order the code first names them.
/// </summary>
public enum PirateType
{
    ARMYTYPE,
}
