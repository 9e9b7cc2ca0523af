/// <summary>
/// The ConfigArg values that WorldArmSendFormationUI use, numbered in the order the code first names them.
/// </summary>
public enum ConfigArg
{
    First,
    WorldBoss,
}
