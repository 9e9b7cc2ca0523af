/// <summary>
/// The EnumMarchType values that WorldMarchItem, WarMassUI use, numbered in the order the code first names them.
/// </summary>
public enum EnumMarchType
{
    Spy,
    Produce,
    Expedition,
    ArtifactTreasureBox,
    FirecrackerTreasureBox,
    LeagueTreasureBox,
    GarrisonTroops,
    Pirate,
    ScoutPirateLand,
}
