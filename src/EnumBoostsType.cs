/// <summary>
/// RoleBoosts ids of boosts that are read by id: ResetNum is the talents' finds a day that
/// RecruitNew's rows allow more (BoostsEnum.FindGeniusCount).
/// </summary>
public enum EnumBoostsType
{
	ResetNum = 75,
}
