/// <summary>
/// The MarchState values that WarItemList, DockMgr use, numbered in the order the code first names them.
/// </summary>
public enum MarchState
{
    MARCH_GARRISON,
    MARCH_GO_BACK,
    MARCH_ATTACK_MONSTER,
    MARCH_READY,
    MarchState_Start,
    MarchState_Hurry,
    MarchState_Passby,
}
