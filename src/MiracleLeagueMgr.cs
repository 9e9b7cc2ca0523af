/*
 * Tracks the current season through one season bean, derives countdowns from server time,
 * throttles ranking requests per data type, and supplies reward rows from the season reward table.
 * GetData records the data type last requested, and the two S2C ranking handlers use that record
 * to decide whether an incoming ranking belongs to the season or the stage, so GetData must run
 * before the matching response arrives. Init must run before the handlers, which use the bean
 * without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiracleLeagueMgr
{
	/// <summary>
	/// 1,800,000 milliseconds, the width of one 30-minute request window in GetData.
	/// </summary>
	private static readonly int halfTime = 1800000;

	private MiracleLeagueBean seasonBean;

	/// <summary>
	/// Last window index in which each data type was allowed to fetch; 0 until a fetch passes.
	/// </summary>
	private Dictionary<MLDataType, int> dataTimeDic;

	private MLDataType getDataType;

	public int BaseLevel
	{
		get;
		private set;
	}

	public void Init()
	{
		this.seasonBean = new MiracleLeagueBean(MiracleLeagueType.Season);
		this.BaseLevel = int.Parse(ExlField_GameConfig.GetArg1(214));
	}

	public MiracleLeagueBean GetStageBean()
	{
		if (this.seasonBean != null)
		{
			return this.seasonBean.GetStageBean();
		}
		return null;
	}

	public MiracleLeagueBean GetSeasonBean()
	{
		return this.seasonBean;
	}

	public MLDataType GetOpenDataType()
	{
		return this.getDataType;
	}

	public int GetMLCd(long serverTime)
	{
		// Seconds left to the season end, given only while the show state is positive; e.g. an end
		// of 1,090,000 ms at server time 1,000,000 ms gives 90. Otherwise the result is -1.
		if (this.seasonBean != null && this.seasonBean.GetShowState(serverTime) > 0L)
		{
			return (int)((this.seasonBean.GetEndTime() - serverTime) / 1000L);
		}
		return -1;
	}

	public int GetStageBeanCd(long serverTime)
	{
		MiracleLeagueBean stageBean = this.GetStageBean();
		if (stageBean == null)
		{
			return -1;
		}
		// Unlike the season countdowns, a show state of 0 still yields a countdown here; only a
		// negative state gives -1.
		if (stageBean.GetShowState(serverTime) < 0L)
		{
			return -1;
		}
		return (int)((stageBean.GetEndTime() - serverTime) / 1000L);
	}

	public int GetMLShowCd(long serverTime)
	{
		if (this.seasonBean != null && this.seasonBean.GetShowState(serverTime) > 0L)
		{
			return (int)((this.seasonBean.GetShowEndTime() - serverTime) / 1000L);
		}
		return -1;
	}

	public int GetSeasonId()
	{
		if (this.seasonBean != null)
		{
			return this.seasonBean.GetActivityId();
		}
		return -1;
	}

	public bool GetData(MLDataType btnType, long serverTime)
	{
		if (this.dataTimeDic == null)
		{
			this.dataTimeDic = new Dictionary<MLDataType, int>();
		}
		bool typeSeen = true;
		if (!this.dataTimeDic.ContainsKey(btnType))
		{
			typeSeen = false;
			this.dataTimeDic.Add(btnType, 0);
		}
		// In show state 3, a type that was requested before is refused outright, and getDataType
		// keeps its previous value; a first request still goes through the window check.
		if (this.seasonBean != null && this.seasonBean.GetShowState(serverTime) == 3L && typeSeen)
		{
			return false;
		}
		// Server time is cut into 30-minute windows, so 3,600,000 ms is window 2. A request passes
		// only when its window is above the stored one, so a second call at 5,000,000 ms (still
		// window 2) returns false until window 3 begins.
		int bucket = Mathf.FloorToInt(serverTime / halfTime);
		bool result = bucket > this.dataTimeDic[btnType];
		if (result)
		{
			this.dataTimeDic[btnType] = bucket;
		}
		// Set even when the request is throttled, so the next ranking response is routed by this
		// type.
		this.getDataType = btnType;
		return result;
	}

	public void S2CSeasonRanking(global::net_pb.S2CCommonRanking ranking)
	{
		LittleLoading.Close();
		// A response that arrives while getDataType is a show type does nothing here, and the
		// reverse holds in S2CSeasonRankingShow.
		if (this.getDataType == MLDataType.Season)
		{
			this.seasonBean.SetSeasonRanking(ranking, MiracleLeagueType.Season);
		}
		else if (this.getDataType == MLDataType.Stage)
		{
			this.seasonBean.SetSeasonRanking(ranking, MiracleLeagueType.Stage);
		}
	}

	public void S2CSeasonRankingShow(global::net_pb.S2CCommonRanking ranking)
	{
		LittleLoading.Close();
		if (this.getDataType == MLDataType.SeasonShow)
		{
			this.seasonBean.SetSeasonRankingShow(ranking, MiracleLeagueType.Season);
		}
		else if (this.getDataType == MLDataType.StageShow)
		{
			this.seasonBean.SetSeasonRankingShow(ranking, MiracleLeagueType.Stage);
		}
	}

	public void ClearRankInfo()
	{
		if (this.seasonBean != null)
		{
			this.seasonBean.ClearRankInfo();
		}
	}

	public void ResetRankInfo()
	{
		this.ClearRankInfo();
		if (this.dataTimeDic != null)
		{
			this.dataTimeDic.Clear();
		}
		if (this.seasonBean != null)
		{
			this.seasonBean.ResetRankInfo();
		}
	}

	public List<ExlRow> GetAllExlRowList()
	{
		return ExlField_SeasonReward.GetRewardForType(Game.MiracleLeagueMgr.GetSeasonId(), 101);
	}

	public List<ExlRow> GetWeekExlRowList(int index)
	{
		if (this.seasonBean == null)
		{
			return null;
		}
		// Once the show state is 3, the requested index is replaced by the last stage; e.g. a
		// season with 4 stages reads reward type 4.
		if (this.seasonBean.GetShowState(Game.GetServerTimeMilliseconds()) == 3L)
		{
			index = this.seasonBean.GetStageLength() - 1;
		}
		return ExlField_SeasonReward.GetRewardForType(Game.MiracleLeagueMgr.GetSeasonId(), 1 + index);
	}

	public List<ExlRow> GetTargetRewardList()
	{
		if (this.seasonBean == null)
		{
			return null;
		}
		List<ExlRow> rewardForType = ExlField_SeasonReward.GetRewardForType(this.seasonBean.GetActivityId(), 100);
		// Bubble sort, ascending by reward points, done in place on the list returned by the
		// table; e.g. 30, 10, 20 becomes 10, 20, 30.
		for (int i = 0; i < rewardForType.Count - 1; i++)
		{
			for (int j = 0; j < rewardForType.Count - 1 - i; j++)
			{
				if (this.ZhengXu(rewardForType[j], rewardForType[j + 1]) > 0)
				{
					ExlRow exlRow = rewardForType[j];
					rewardForType[j] = rewardForType[j + 1];
					rewardForType[j + 1] = exlRow;
				}
			}
		}
		return rewardForType;
	}

	/// <summary>
	/// Returns 1, -1 or 0 by RewardPoint. A row whose points fail to parse always counts as
	/// smaller, so GetTargetRewardList puts such rows first.
	/// </summary>
	public int ZhengXu(ExlRow season1, ExlRow season2)
	{
		int firstPoints = 0;
		bool firstParsed = int.TryParse(season1.GetRowField(ExlField_SeasonReward.RewardPoint).ToString(), out firstPoints);
		if (!firstParsed)
		{
			return -1;
		}
		int secondPoints = 0;
		bool secondParsed = int.TryParse(season2.GetRowField(ExlField_SeasonReward.RewardPoint).ToString(), out secondPoints);
		if (!secondParsed)
		{
			return 1;
		}
		if (firstPoints > secondPoints)
		{
			return 1;
		}
		if (secondPoints > firstPoints)
		{
			return -1;
		}
		return 0;
	}
}
