/// <summary>
/// The march state (PBMarchInfo.state) that WarMassUI uses: returning is 6 (WorldMarchStateEnum.Returning,
/// the state MyMarchListMgr leaves out of a march that goes on).
/// </summary>
public enum March_State
{
    MARCH_STATE_RETURN = 6,
}
