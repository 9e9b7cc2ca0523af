/// <summary>
/// The WorldUnitType values that SweepThePiratesUI use, numbered in the order the code first names them.
/// </summary>
public enum WorldUnitType
{
    CITY,
}
