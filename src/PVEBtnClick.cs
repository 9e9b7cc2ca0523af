/// <summary>
/// The PVEBtnClick values that PveMissionUI use, numbered in the order the code first names them.
/// </summary>
public enum PVEBtnClick
{
    ReceiveReward,
}
