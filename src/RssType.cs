/// <summary>
/// The RssType values that PirateFirstVictoryUI use, numbered in the order the code first names them.
/// </summary>
public enum RssType
{
    Pirate,
}
