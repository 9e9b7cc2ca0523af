/// <summary>
/// GameConfig表的行（ExlField_GameConfig.GetArg1等的id）
/// </summary>
public enum GameConfigID
{
	EVOLUTIONSET,
	Pay_ShellCostForPromoteRankRewardCost,
	IAP_StoreOpenBaseCond,
}
