/// <summary>
/// 造舰的支付方式（C2STroopBuild）
/// </summary>
public enum BBCoinType
{
	ECT_Gold,
	ECT_Money,
	ECT_BB,
}
