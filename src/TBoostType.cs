/// <summary>
/// 联盟科技增益 id: the donations' limit and cooldown, which AllianceMgr reads as
/// BoostType.TOWER_DONATE_MORE and TOWER_DONATE_FAST (GameConfig 138's count and time).
/// </summary>
public enum TBoostType
{
    VirtualMoneyDonateCoefficient = BoostsEnum.CVP_DONATE_LIMIT,
    DonationTimeIntervalCoefficient = BoostsEnum.CVP_DONATE_RECOVERY_SPEED,
}
