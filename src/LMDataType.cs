/// <summary>
/// League ranking lists that LeagueMatchMgr.GetData refreshes at most once per half period.
/// </summary>
public enum LMDataType
{
    TopRank,
    TopRankAll,
    CycleRank,
    CycleRankAll,
}
