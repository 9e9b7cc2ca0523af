/// <summary>
/// 行军类型（marchType）
/// </summary>
public enum MarchActionName
{
	ACTION_ReinfoceGarrisonMarch,
	ACTION_RallyAttackMonsterMarch,
	ACTION_RallyAttackPlayerMarch,
	ACTION_PirateMarch,
}
