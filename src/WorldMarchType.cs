/// <summary>
/// The cross-server (melee) worlds that CrossServerMgr tells from a role's zone: zone 0 is the home
/// world, the melee worlds are the war zones 3 to 5 as CrossServerUI and CrossServerWindow number
/// them (a home world of 0 shown as zone 3; MeleeRank's Tier).
/// </summary>
public enum WorldMarchType
{
    MeleeWorldOne = 3,
    MeleeWorldTwo,
    MeleeWorldThree,
}
