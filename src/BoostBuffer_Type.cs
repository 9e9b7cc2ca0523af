/// <summary>
/// The RoleBoosts id that DefencePanel reads as one capital repair: BoostsEnum.Capital_Repair_One.
/// </summary>
public enum BoostBuffer_Type
{
    CAPITAL_REPAIR_VALUE_ONCE_ = BoostsEnum.Capital_Repair_One,
}
