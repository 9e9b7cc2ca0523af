/*
 * Holds the ranking and time state of one league kind, season or stage, for the league UI. A
 * Season bean reads its season from a SeasonTimeBean and owns a nested Stage bean; a Stage bean
 * reads its current part from a SeasonPartBean. Server rankings enter through SetRankList and
 * SetAllRankList, which store data of the bean's own type and pass Stage data from a Season bean
 * down to its stage bean. GetShowState polls the time beans with the server time and, for a season
 * that is running or was just reset, reports the stage's state instead.
 */
using System.Collections.Generic;
using net_pb;
#region 数据
public class MiracleLeagueBean
{
    public MiracleLeagueType MiracleLeagueType;

    private PBRanker selfAllianceInfo;  

    /// <summary>
    /// Set only in the constructor of a Season bean, so it is null on every Stage bean; Stage
    /// ranking data sent to a Season bean is forwarded here.
    /// </summary>
    private MiracleLeagueBean stageBean = null; // 阶段排行

    /// <summary>
    /// stBean exists only on Season beans and spBean only on Stage beans, which is why each getter
    /// checks for null and falls back to -1, 0 or an empty string on the other kind.
    /// </summary>
    private SeasonTimeBean stBean;
    private SeasonPartBean spBean;

    private int rank;
    private double point;
    /// <summary>
    /// rankList holds the display list, with the own alliance's entry, rank and points kept
    /// separately; allRankList holds the full ranking shown in the detail window.
    /// </summary>
    public List<PBRanker> rankList;
    public List<PBRanker> allRankList;
    
    public MiracleLeagueBean(MiracleLeagueType type)
    {
        MiracleLeagueType = type;
        if (type == MiracleLeagueType.Season)
        {
            stBean = new SeasonTimeBean();
            stBean.Init();
            if(stageBean == null)
                stageBean = new MiracleLeagueBean(MiracleLeagueType.Stage);
            // The manager holds no season bean yet while it builds this one, so the stage parts are
            // read again from this season's row.
            stageBean.spBean.Init(stBean.ActivityId);
        }
        else
        {
            spBean = new SeasonPartBean();
            // The stage parts are read from the row whose id the manager reports as the season id,
            // at the current server time (-1 while the manager builds its season bean, which then
            // reads them again).
            spBean.Init(Game.MiracleLeagueMgr.GetSeasonId());
        }
    }

    /// <summary>
    /// A ranking whose type matches this bean is stored here; a Stage ranking sent to a Season bean
    /// goes to its nested stage bean; any other type is ignored.
    /// </summary>
    public void SetRankList(S2CCommonRanking ranking, MiracleLeagueType mlType)
    {
        if (mlType == MiracleLeagueType)
        {
            // The old list is emptied first, so a message without a list leaves an empty list
            // rather than stale rows; a non-null server list is then kept by reference.
            if (rankList == null) rankList = new List<PBRanker>();
            else rankList.Clear();
            if (ranking.ranking != null) rankList = ranking.ranking;
            selfAllianceInfo = ranking.selfData;
            rank = ranking.selfRank;
            point = ranking.selfAlliancePoint;
        }
        else if(mlType == MiracleLeagueType.Stage)
        {
            if(stageBean!=null)
                stageBean.SetRankList(ranking, mlType);
        }
    }

    public void SetSeasonRanking(S2CCommonRanking ranking, MiracleLeagueType mlType)
    {
        SetAllRankList(ranking, mlType);
    }

    public void SetSeasonRankingShow(S2CCommonRanking ranking, MiracleLeagueType mlType)
    {
        SetRankList(ranking, mlType);
    }

    public void SetAllRankList(S2CCommonRanking ranking, MiracleLeagueType mlType)
    {
        if (mlType == MiracleLeagueType)
        {
            // Only the full list is replaced; the self rank and points from SetRankList stay as
            // they were, and a message without a list sets this to null.
            allRankList = ranking.ranking;
        }
        else if (mlType == MiracleLeagueType.Stage)
        {
            if (stageBean != null)
                stageBean.SetAllRankList(ranking, mlType);
        }
    }

    public List<PBRanker> GetRankList()
    {
        return rankList;
    }

    public List<PBRanker> GetAllRankList()
    {
        return allRankList;
    }

    public double GetIntegral()
    {
        // Returns 0 until a display ranking carrying self data has been stored.
        if (selfAllianceInfo == null)
            return 0;

        return selfAllianceInfo.value;
    }

    public double GetProgress(int pointNum)
    {
        if (selfAllianceInfo == null)
            return 0;
        // Percentage of pointNum reached, capped at 100: value 450 with pointNum 1000 gives 45,
        // value 1500 gives 100. With pointNum 0 a positive value divides to infinity and is capped
        // to 100.
        double progress = selfAllianceInfo.value * 100d / pointNum;
        if (progress > 100)
            progress = 100;
        return progress;
    }

    public int GetRank()
    {
        return rank;
    }

    public int GetStageLength()
    {
        if (stBean != null)
            return stBean.Length;
        else
            return 0;
    }

    public int GetIndex()
    {
        // A Season bean reports the part index of its nested stage bean; -1 means no part covered
        // the time of the last lookup.
        if (MiracleLeagueType == MiracleLeagueType.Season)
        {
            if (stageBean != null)
                return stageBean.GetIndex();
            else
                return -1;
        }
        else
        {
            if (spBean != null)
                return spBean.Index;
            else
                return -1;
        }
    }

    public int GetActivityId()
    {
        if (stBean != null)
            return stBean.ActivityId;
        else
            return 0;
    }

    public string GetTitleTrans()
    {
        if (stBean != null)
            return stBean.SeasonNameTrans;
        else
            return string.Empty;
    }

    public string GetTimeStr()
    {
        if (stBean != null)
            return stBean.SeasonTimeStr;
        else
            return string.Empty;
    }

    public long GetStartTime()
    {
        if (MiracleLeagueType == MiracleLeagueType.Season)
        {
            if (stBean != null)
                return stBean.StartTime;
        }
        else if (MiracleLeagueType == MiracleLeagueType.Stage)
        {
            if (spBean != null)
                return spBean.StartTime;
        }
        return -1;
    }

    public long GetEndTime()
    {
        if (MiracleLeagueType == MiracleLeagueType.Season)
        {
            if (stBean != null)
                return stBean.EndTime;
        }
        else if (MiracleLeagueType == MiracleLeagueType.Stage)
        {
            if (spBean != null)
                return spBean.EndTime;
        }
        return -1;
    }

    public long GetShowEndTime()
    {
        // Only Season beans have a show window after their end; Stage beans get -1.
        if (MiracleLeagueType == MiracleLeagueType.Season)
        {
            if (stBean != null)
                return stBean.EndShowTime;
        }
        return -1;
    }

    /// <summary>
    /// -1 挂起 1 正常 2 重置 3 展示期 -2 已结束
    /// </summary>
    public sbyte GetShowState(long serverTime)
    {
        if (MiracleLeagueType == MiracleLeagueType.Season)
        {
            if (stBean != null)
            {
                sbyte state = stBean.GetActivityShowState(serverTime);
                if (state > 0)
                {
                    if (state == 2) ResetData();
                    // For a season state of 1 (normal) or 2 (reset), the stage bean's state is
                    // returned instead, so the caller sees whether the current part runs; show
                    // period 3 and negative states are returned as they are.
                    if (state < 3 && stageBean != null)
                        return stageBean.GetShowState(serverTime);
                }
                return state;
            }
        }
        else if(MiracleLeagueType == MiracleLeagueType.Stage)
        {
            if (spBean != null)
            {
                // The manager's season id is passed in so the part bean rebuilds itself and
                // reports 2 when the season changes.
                sbyte state = spBean.GetPartShowState(Game.MiracleLeagueMgr.GetSeasonId(), serverTime);
                if (state == 2) ResetData();
                return state;
            }
        }
        return -1;
    }

    private void ResetData()
    {
    }

    public void ClearRankInfo()
    {
        // Clears the self rank data here and in the nested stage bean but keeps both rank lists.
        if(stageBean != null)
            stageBean.ClearRankInfo();
        selfAllianceInfo = null;
        rank = 0;
        point = 0;
    }

    public void ResetRankInfo()
    {
        ClearRankInfo();
        // Clear empties the list object itself, which may be the same instance a server message
        // supplied.
        if(rankList!=null) rankList.Clear();
        if(allRankList!=null) allRankList.Clear();

        if (stageBean != null)
            stageBean.ResetRankInfo();
    }

    public MiracleLeagueBean GetStageBean()
    {
        // Stage beans return themselves, so callers get a stage bean from either kind.
        if (MiracleLeagueType == MiracleLeagueType.Season)
            return stageBean;
        else
            return this;
    }
}
#endregion
