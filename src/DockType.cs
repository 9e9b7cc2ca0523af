/// <summary>
/// The DockType values that CrossServerWindow use: the grid id of DockMgr.GetAllReinforcesArmy, where 0
/// counts every grid (CrossServerUI.ExitCrossServer passes 0 in the same check).
/// </summary>
public static class DockType
{
    public const int StayLongth = 0;
}
