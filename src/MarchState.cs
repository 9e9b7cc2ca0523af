/// <summary>
/// The march states (PBMarchInfo.state, the numbers of WorldMarchStateEnum) that DockMgr and
/// PirateFirstVictoryUI use. MARCH_GARRISON 8 and MARCH_GO_BACK 6: the garrison march at the role's own
/// city that EmbassyUI compares with 8 (驻防) and 6 (返回). MarchState_Start 1, MarchState_Passby 7,
/// MarchState_Hurry 9: the same refusals of PirateUI (MarchStateType's REMOTE_START, SELF_START,
/// AREADY_ARRIVE) over a pirate's attack march (states 1, 6, 9 in MarchQueueMore) and rally (7, 1, 9,
/// 6), the returning state left out. MARCH_READY 7: a rally's gathering (WorldMarchStateEnum.Rally,
/// 集合集结), in which DockMgr keeps the rally's helpers. MARCH_ATTACK_MONSTER 9: the attack state
/// (WorldMarchStateEnum.Attack, 攻击), the other state in which DockMgr keeps them.
/// </summary>
public enum MarchState
{
    MARCH_GARRISON = 8,
    MARCH_GO_BACK = 6,
    MARCH_ATTACK_MONSTER = 9,
    MARCH_READY = 7,
    MarchState_Start = 1,
    MarchState_Hurry = 9,
    MarchState_Passby = 7,
}
