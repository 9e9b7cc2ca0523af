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
	// the activity's id (promotePayId, or the power race's eventId) that the claim is sent with
	public int ActivityId;
	public bool IsPowerRank;

	public void Init(PBPromotePayReward reward, S2CPromotePay promotePay, ExlRow row, bool isEnd)
	{
		ActivityId = promotePay.promotePayId;
		IsPowerRank = false;
		Show(reward.rewardId, reward.state, (int)row.GetRowField(ExlField_CostRank.Goal), isEnd);
	}

	public void InitPowerRank(PBPower7DaysReward reward, long curPower, ExlRow row, bool isClose)
	{
		ActivityId = reward.eventId;
		IsPowerRank = true;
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
			UIEventListener.Get(CanGetObj).onClick = OnClickGet;
			CanGetObj.SetActive(state == (int)EPayActivityState.canget && !isEnd);
		}
		if (GotObj != null)
		{
			GotObj.SetActive(state == (int)EPayActivityState.got);
		}
	}

	void OnClickGet(GameObject go)
	{
		LittleLoading.Open();
		if (IsPowerRank)
		{
			GameSendMsg.C2SGetPowerRankReward(ActivityId, RewardId);
		}
		else
		{
			GameSendMsg.C2SGetPromoteReward(ActivityId, RewardId);
		}
	}
}
