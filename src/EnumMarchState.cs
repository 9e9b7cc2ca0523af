/// <summary>
/// The march states (PBMarchInfo.state) that SweepThePiratesUI refuses an attack in, over the alliance rally on
/// the pirate (WorldUnitType.CITY 21): 1, 7 and 9, the states over which PirateUI (MARCH_REMOTE_START,
/// MARCH_SELF_START, MARCH_AREADY_ARRIVE) and PirateFirstVictoryUI (MarchState_Start, Passby, Hurry) refuse the
/// same attack with the same -120028.
/// </summary>
public enum EnumMarchState
{
    March_Back = 1,
    Back = 7,
    March_NotTaken = 9,
}
