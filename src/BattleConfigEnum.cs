/// <summary>
/// Row ids of the BattleConfig table.
/// </summary>
public enum BattleConfigEnum
{
	SignSucMemberCount = 1,
	WinScore = 2,
	PreselectedRankings = 3,
}
