/// <summary>
/// The march type that SweepThePiratesUI refuses an attack over: the alliance rally on the pirate, 21
/// (WorldMarchEnum.PVERally), as PirateFirstVictoryUI refuses the same attack over its 联盟集结.
/// </summary>
public enum WorldUnitType
{
    CITY = 21,
}
