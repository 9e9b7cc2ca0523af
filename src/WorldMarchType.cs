/// <summary>
/// The WorldMarchType values that CrossServerMgr use, numbered in the order the code first names them.
/// </summary>
public enum WorldMarchType
{
    MeleeWorldOne,
    MeleeWorldTwo,
    MeleeWorldThree,
}
