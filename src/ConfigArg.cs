/// <summary>
/// GameConfig table rows that WorldArmSendFormationUI reads, each its own row.
/// </summary>
public enum ConfigArg
{
    First = 1626,
    WorldBoss = 1627,
}
