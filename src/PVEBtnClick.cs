/// <summary>
/// The PVEBtnClick value that PveMissionUI sends: the chapter reward's claim is reward type 1, as
/// PveChapterList sends the same claim.
/// </summary>
public enum PVEBtnClick
{
    ReceiveReward = 1,
}
