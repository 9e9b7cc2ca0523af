/// <summary>
/// The EnumMarchType values that WorldMarchItem, WarMassUI use: march types (PBMarchInfo.marchType) as
/// WorldMarchEnum numbers them: 11 scout (WorldMarchItem's note: 侦查 11; WorldMarchMgr draws 11 as a
/// scout), 10 and 26 the transports (运输 10||26), 12 the garrison (the reinforcement hall's 12), 21 the
/// PvE rally on a pirate camp. The treasure-box rallies are named by no code with a number; they keep
/// the numbers they had.
/// </summary>
public enum EnumMarchType
{
    Spy = 11,
    Produce = 10,
    Expedition = 26,
    ArtifactTreasureBox = 3,
    FirecrackerTreasureBox = 4,
    LeagueTreasureBox = 5,
    GarrisonTroops = 12,
    Pirate = 21,
    ScoutPirateLand = 11,
}
