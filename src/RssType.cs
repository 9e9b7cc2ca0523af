/// <summary>
/// The PBRss.type of a pirate's land that PirateFirstVictoryUI sets: 11, the type that DockFormationInfo and
/// WorldArmSendFormationUI send a pirate attack to.
/// </summary>
public enum RssType
{
    Pirate = 11,
}
