using System;
using UnityEngine;
using net_pb;

/// <summary>
/// The pay pop-up (Prefabs/Pay/PayPopupPayUI): shows one pay offer (S2CPayReward) with its price,
/// or a list of reward items; the screen that opened it may be told when it closes.
/// </summary>
public class Pay_ToPopup : ComponentBase
{
	public UILabel TitleLabel;
	public UILabel PriceLabel;
	public UILabel OldPriceLabel;
	public UILabel DesLabel;
	public UILabel BtnLabel;
	public GameObject CountDown;

	public S2CPayReward PayReward;
	public string Price;
	public string RewardItems;
	public int OpenType;
	public PayActivity Owner;
	private Action _onClose;

	public void PayGetChargeActivityResp(S2CPayReward payReward, string price, Action onClose = null, PayActivity owner = null, int openType = 0)
	{
		PayReward = payReward;
		Price = price;
		_onClose = onClose;
		Owner = owner;
		OpenType = openType;
		RewardItems = payReward.reward;
		SetText(TitleLabel, ExlDataMgr.GetTranslation(payReward.heading));
		SetText(PriceLabel, price);
	}

	public void InitItemDetail(string items, int titleId, int desId, int btnId)
	{
		RewardItems = items;
		SetText(TitleLabel, ExlDataMgr.GetText(titleId));
		SetText(DesLabel, ExlDataMgr.GetText(desId));
		SetText(BtnLabel, ExlDataMgr.GetText(btnId));
	}

	public void InitStoreSale(S2CPayReward payReward, string price, string oldPrice)
	{
		PayGetChargeActivityResp(payReward, price);
		SetText(OldPriceLabel, oldPrice);
	}

	public void SetPanelDepth(int depth)
	{
		PanelUI.depth = depth;
	}

	public void HideCountDown()
	{
		if (CountDown != null)
		{
			CountDown.SetActive(false);
		}
	}

	public void SetTimeForBlackMarketSaleGold()
	{
		if (CountDown != null)
		{
			// the black market's gold offers run on a time limit
			CountDown.SetActive(true);
		}
	}

	void OnDestroy()
	{
		if (_onClose != null)
		{
			_onClose();
		}
	}

	static void SetText(UILabel label, string text)
	{
		if (label != null)
		{
			label.text = text;
		}
	}
}
