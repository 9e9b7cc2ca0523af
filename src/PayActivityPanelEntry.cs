using UnityEngine;
using net_pb;

/// <summary>
/// One row of a pay activity list (growth fund, daily recharge, total pay, consume): the config
/// row it shows, and the state of its reward in the server's PromotePay.
/// </summary>
public class PayActivityPanelEntry : MonoBehaviour
{
	public UILabel DesLabel;
	public GameObject GetBtn;

	public int ActivityType;
	public ExlRow Row;
	public S2CPromotePay PromotePay;
	public bool IsEnd;
	// PBPromotePayReward.state of this row's reward (ReceiveState), -1 when the server sent none
	public int RewardState = -1;
	public int RewardId;

	public void InitGrowthFund(int activityType, ExlRow row, S2CPromotePay promotePay)
	{
		Show(activityType, row, (int)row.GetRowField(ExlField_GrowthFund.ID), promotePay, false);
	}

	public void InitConsume_2(int activityType, ExlRow row, S2CPromotePay promotePay)
	{
		Show(activityType, row, (int)row.GetRowField(ExlField_CostRank.ID), promotePay, false);
	}

	public void InitDailyRecharge(int activityType, ExlRow row, S2CPromotePay promotePay, bool isEnd)
	{
		Show(activityType, row, (int)row.GetRowField(ExlField_DailyRecharge.ID), promotePay, isEnd);
	}

	public void InitTotalPay(int activityType, ExlRow row, S2CPromotePay promotePay)
	{
		Show(activityType, row, (int)row.GetRowField(ExlField_TotalRecharge.ID), promotePay, false);
	}

	void Show(int activityType, ExlRow row, int rewardId, S2CPromotePay promotePay, bool isEnd)
	{
		ActivityType = activityType;
		Row = row;
		PromotePay = promotePay;
		IsEnd = isEnd;
		RewardId = rewardId;
		RewardState = -1;
		if (promotePay != null)
		{
			for (int i = 0; i < promotePay.rewards.Count; i++)
			{
				if (promotePay.rewards[i].rewardId == rewardId)
				{
					RewardState = promotePay.rewards[i].state;
				}
			}
		}
		if (GetBtn != null)
		{
			UIEventListener.Get(GetBtn).onClick = OnClickGetBtn;
			GetBtn.SetActive(RewardState == (int)ReceiveState.RSCanReveive && !isEnd);
		}
	}

	void OnClickGetBtn(GameObject go)
	{
		LittleLoading.Open();
		GameSendMsg.C2SGetPromoteReward(PromotePay.promotePayId, RewardId);
	}
}
