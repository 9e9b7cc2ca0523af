/// <summary>
/// Keys of Game.RoleData (an int-keyed table of the role's values) that RoleAttrbute and
/// DefenceCityMgr read by name. The code gives no numbers: these stay clear of the keys it names
/// by number (1 to 229) or the protocol names (301 to 308).
/// </summary>
public static class RoleAttributeType
{
    public const int GroundLineVisible = 401;
    public const int Kills = 402;
    public const int LoginFlyStatus = 403;
}
