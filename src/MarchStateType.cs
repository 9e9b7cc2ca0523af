/// <summary>
/// The march states (PBMarchInfo.state, the numbers of WorldMarchStateEnum) that ArmTowerMgr, PirateUI
/// use. prepare 7: the rally that WarItemList counts as one to join (state 7) where ArmTowerMgr counts
/// prepare; rallyIdle 1: the hall lists a rally while it gathers (7) and marches (1). MARCH_REMOTE_START
/// 1 (marching), MARCH_SELF_START 7 (the rally gathering), MARCH_AREADY_ARRIVE 9 (arrived, attacking):
/// the states of a pirate's attack march (1, 6, 9 in MarchQueueMore) and rally (7, 1, 9, 6) that the
/// attack and rally buttons refuse on, the returning state left out.
/// </summary>
public enum MarchStateType
{
    prepare = 7,
    rallyIdle = 1,
    MARCH_REMOTE_START = 1,
    MARCH_SELF_START = 7,
    MARCH_AREADY_ARRIVE = 9,
}
