/// <summary>
/// 行军类型（marchType）
/// The march types (PBMarchInfo.marchType, the numbers of WorldMarchEnum) that DockMgr compares: the garrison
/// 12 (Reinforce, the embassy's garrison at the role's city), the PvE rally 21 (PVERally), the rally on a
/// player 6 (CityRally), the attack on a pirate 20 (PVEAttack).
/// </summary>
public enum MarchActionName
{
	ACTION_ReinfoceGarrisonMarch = 12,
	ACTION_RallyAttackMonsterMarch = 21,
	ACTION_RallyAttackPlayerMarch = 6,
	ACTION_PirateMarch = 20,
}
