/// <summary>
/// The cross-server (melee) worlds that CrossServerMgr tells from a role's zone: zone 0 is the home
/// world, the melee worlds are 1 to 3 (CrossServerUI joins world 1).
/// </summary>
public enum WorldMarchType
{
    MeleeWorldOne = 1,
    MeleeWorldTwo,
    MeleeWorldThree,
}
