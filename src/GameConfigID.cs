/// <summary>
/// GameConfig表的行（ExlField_GameConfig.GetArg1等的id）
/// </summary>
public enum GameConfigID
{
	/// <summary>
	/// These values must equal the table's row ids; renumbering them breaks the lookups.
	/// </summary>
	EVOLUTIONSET = 1641,
	Pay_ShellCostForPromoteRankRewardCost = 1642,
	IAP_StoreOpenBaseCond = 1643,
}
