/// <summary>
/// The MarchStateType values that ArmTowerMgr, PirateUI.2 use, numbered in the order the code first names them.
/// </summary>
public enum MarchStateType
{
    prepare,
    rallyIdle,
    MARCH_REMOTE_START,
    MARCH_SELF_START,
    MARCH_AREADY_ARRIVE,
}
