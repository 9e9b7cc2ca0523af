/// <summary>
/// 联盟科技增益 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum TBoostType
{
    VirtualMoneyDonateCoefficient,
    DonationTimeIntervalCoefficient,
}
