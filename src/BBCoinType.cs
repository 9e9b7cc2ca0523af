/// <summary>
/// 造舰的支付方式（C2STroopBuild）
/// As SoldierOK sends the same field: 0 a build in time (Train), 1 an instant build (InstantTrain); the
/// resources bought with gold before a build in time take 2.
/// </summary>
public enum BBCoinType
{
	ECT_Gold,
	ECT_Money = 2,
	ECT_BB = 1,
}
