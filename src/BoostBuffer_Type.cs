/// <summary>
/// The BoostBuffer_Type values that DefencePanel use, numbered in the order the code first names them.
/// </summary>
public enum BoostBuffer_Type
{
    CAPITAL_REPAIR_VALUE_ONCE_,
}
