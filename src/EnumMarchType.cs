/// <summary>
/// The EnumMarchType values that WorldMarchItem, WarMassUI use: march types (PBMarchInfo.marchType) as
/// WorldMarchEnum numbers them: 11 scout (WorldMarchItem's note: 侦查 11; WorldMarchMgr draws 11 as a
/// scout), 10 and 26 the transports (运输 10||26), 12 the garrison (the reinforcement hall's 12), 21 the
/// PvE rally on a pirate camp. The treasure-box rallies, which WarMassUI keeps apart from the rallies a
/// role may join, are named by no code with a number: they take 13, 14 and 16, which no WorldMarchEnum
/// type uses, so no city, land or resource attack is taken for one.
/// </summary>
public enum EnumMarchType
{
    Spy = 11,
    Produce = 10,
    Expedition = 26,
    ArtifactTreasureBox = 13,
    FirecrackerTreasureBox = 14,
    LeagueTreasureBox = 16,
    GarrisonTroops = 12,
    Pirate = 21,
    ScoutPirateLand = 11,
}
