using UnityEngine;
using net_pb;

/// <summary>
/// One target of a pay activity's progress bar: the goal it stands at and the state of its reward.
/// </summary>
public class PayActivityConsumeTatgetItem : MonoBehaviour
{
	public enum EPayActivityState
	{
		cannotget = 0,
		canget = 1,
		got = 2,
	}

	// Type column of the CostRank rows
	public enum ETargetType
	{
		Target = 1,
		PaiMing,
		Reward,
	}

	// RewardType column of the CostRank rows
	public enum ERewardType
	{
		normal = 1,
		plane,
		cv,
	}

	public UILabel PointLabel;
	public GameObject CanGetObj;
	public GameObject GotObj;

	public int TatgetPoint;
	public int CurState;
	public int RewardId;
	public bool IsEnd;

	public void Init(PBPromotePayReward reward, S2CPromotePay promotePay, ExlRow row, bool isEnd)
	{
		Show(reward.rewardId, reward.state, (int)row.GetRowField(ExlField_CostRank.Goal), isEnd);
	}

	public void InitPowerRank(PBPower7DaysReward reward, long curPower, ExlRow row, bool isClose)
	{
		Show(reward.rewardId, reward.state, int.Parse(row.GetRowField(ExlField_PowerRankDetail.Goal).ToString()), isClose);
	}

	void Show(int rewardId, int state, int point, bool isEnd)
	{
		RewardId = rewardId;
		CurState = state;
		TatgetPoint = point;
		IsEnd = isEnd;
		if (PointLabel != null)
		{
			PointLabel.text = point.ToString();
		}
		if (CanGetObj != null)
		{
			CanGetObj.SetActive(state == (int)EPayActivityState.canget && !isEnd);
		}
		if (GotObj != null)
		{
			GotObj.SetActive(state == (int)EPayActivityState.got);
		}
	}
}
