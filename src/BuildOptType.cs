/// <summary>
/// opt_type of C2SBuild / C2SUpgrade: 0 is the instant (gold) request.
/// </summary>
public enum BuildOptType
{
    BOT_INSTANT = 0
}
