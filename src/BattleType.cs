/// <summary>
/// The BattleType values that PirateUI uses: march types (PBMarchInfo.marchType) of a PvE march on a
/// pirate camp, as WorldMarchEnum numbers them (20 pve 攻打野怪, 21 pve 集结攻打野怪).
/// </summary>
public enum BattleType
{
    PVE_Confederacy = 21,
    PVE = 20,
}
