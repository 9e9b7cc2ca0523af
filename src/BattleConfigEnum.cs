/// <summary>
/// Row ids of the BattleConfig table: row 1 holds the sign-up's member counts, as LeagueMatchMgr reads it; the
/// others rows of their own (rows 2 and 3 are the percentages that LeagueBuildingInfo reads).
/// </summary>
public enum BattleConfigEnum
{
	SignSucMemberCount = 1,
	WinScore = 13,
	PreselectedRankings = 14,
}
