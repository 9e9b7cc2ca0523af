/// <summary>
/// Battles a boost applies to (BattleType of the RoleBoosts table).
/// </summary>
public enum EnumBoostsBattleType
{
	Pvp = 1,
	Formation = 2,
}
