/// <summary>
/// The PirateData AttackType that PirateUI compares: types up to 3 are the alliance legions, as
/// PirateFirstVictoryUI compares the same column with 3.
/// </summary>
public enum PirateType
{
    ARMYTYPE = 3,
}
