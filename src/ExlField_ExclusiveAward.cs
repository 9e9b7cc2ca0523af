/*
 * Resolves ExclusiveAward column indexes by name once and gathers the rows of one season.
 * GetRewardListForSeasonId scans all rows in order and collects those whose CompetitionSeasonID
 * equals the argument.
 */
using System.Collections.Generic;

public class ExlField_ExclusiveAward
{
    public static readonly int OrderId;
	public static readonly int CompetitionSeasonID;
	public static readonly int LowestRanking;
	public static readonly int TopRanking;
	public static readonly int RewardID;
	public static readonly int RewardNumber;
	
    static ExlField_ExclusiveAward()
    {
        ExlData exlData = ExlDataMgr.ExclusiveAward;
        if(exlData != null)
        {
            exlData.GetFieldByName("OrderId", out OrderId) ;
			exlData.GetFieldByName("CompetitionSeasonID", out CompetitionSeasonID) ;
			exlData.GetFieldByName("LowestRanking", out LowestRanking) ;
			exlData.GetFieldByName("TopRanking", out TopRanking) ;
			exlData.GetFieldByName("RewardID", out RewardID) ;
			exlData.GetFieldByName("RewardNumber", out RewardNumber) ;
        }
    }

    //找到满足赛季Id的行并返回
    public static List<ExlRow> GetRewardListForSeasonId(int seasonId)
    {
        // Creates a new list on each call; it is empty when no row carries the season and is never
        // null.
        List<ExlRow> _list = new List<ExlRow>();

        for(int i= 0;i<ExlDataMgr.ExclusiveAward.GetRowCount();i++)
        {
            ExlRow row = ExlDataMgr.ExclusiveAward.GetRowByIndex(i);
            // The cell is parsed from its ToString text, so any value printing as an integer
            // works; other text makes int.Parse throw.
            int _seasonId = int.Parse(row.GetRowField(CompetitionSeasonID).ToString());
            if(_seasonId == seasonId)
            {
                _list.Add(row);
            }
        }

        return _list;
    }
}
