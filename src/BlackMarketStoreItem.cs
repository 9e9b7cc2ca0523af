using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackMarketStoreItem : MonoBehaviour
{
	public UILabel GiftTitle;

	public UILabel GiftName;

	public UILabel GiftTime;

	public UITexture GiftIcon;

	public UILabel OldPrize;

	public UILabel NewPrize;

	public UILabel onePrize;

	public GameObject PrizeObj;

	public GameObject DisCount;

	public UIButton PayBtn;

	private StoreUI StoreUI;

	private net_pb.S2CPayReward CurPayReward;

	private string priceStr;

	private int curPayId;

	public double times;

	private string TopIconStr = string.Empty;

	public Product_Pay payItemInfo;

	public void InitBlackMarketStoreItem(StoreUI _StoreUI)
	{
		StoreUI = _StoreUI;
		int blackMarketGoldGiftId = Game.StoreMgr.GetBlackMarketGoldGiftId();
		ExlRow rowById = ExlDataMgr.SaleGold.GetRowById(blackMarketGoldGiftId);
		if (rowById != null)
		{
			TopIconStr = rowById.GetRowField(ExlField_SaleGold.Goods_Icon).ToString();
			int payGroup = (int)rowById.GetRowField(ExlField_SaleGold.PayGroup);
			_ = GamePlayerConfig.ClientChannel;
			bool flag = false;
			for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
			{
				net_pb.S2CPayReward s2CPayReward = Game.PayMsg.PayRewardList[i];
				if (s2CPayReward != null && s2CPayReward.payGroup == payGroup)
				{
					flag = true;
					InitCommonPayInfo(s2CPayReward);
				}
			}
			if (!flag)
			{
				SetUnVisable();
			}
		}
		else
		{
			SetUnVisable();
		}
	}

	public void InitCommonPayInfo(net_pb.S2CPayReward payReward)
	{
		CurPayReward = payReward;
		if (payReward == null)
		{
			return;
		}
		curPayId = payReward.id;
		string text = string.Empty;
		payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
		string text2 = string.Empty;
		float num = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
		// payShould is a price ratio; 0.8 gives (1 - 1/0.8)*100 = -25, which shows no tag, while
		// 1.25 gives 20, shown as "(20%OFF)".
		float num2 = (1f - 1f / num) * 10000f / 100f;
		GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : " + num + ",  value:" + num2);
		if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") && num2 > 0f)
		{
			text2 = "(" + Mathf.RoundToInt(num2) + "%OFF)";
		}
		string text3 = string.Empty;
		GiftName.text = ExlDataMgr.GetTranslation(payReward.heading) + text2;
		if (Singleton<Game>.Instance.IfInAuditService())
		{
			GiftName.text = GiftName.text.Replace("OFF", "已售");
		}
		GiftName.gameObject.SetActive(GiftName.text != "0");
		if (payItemInfo != null)
		{
			text3 = payItemInfo.GetFormat_Price();
			// Digits and dots are dropped from the formatted price so only the currency prefix is
			// kept for the original price.
			for (int i = 0; i < text3.Length; i++)
			{
				int num3 = text3[i];
				if ((num3 >= 48 && num3 <= 57) || num3 == 46)
				{
					continue;
				}
				text += text3[i];
			}
			// Here payShould is divided by 1000000 before scaling the store price, unlike the
			// fallback branch, which uses it unscaled.
			OldPrize.text = text + $"{payItemInfo.GetPrice() * (num / 1000000f):f2}";
		}
		else
		{
			text3 = $"US${payReward.pay}";
			for (int i = 0; i < text3.Length; i++)
			{
				int num4 = text3[i];
				if ((num4 >= 48 && num4 <= 57) || num4 == 46)
				{
					continue;
				}
				text += text3[i];
			}
			float num5 = float.Parse(payReward.pay);
			float num6 = num;
			OldPrize.text = text + $"{num5 * num6:f2}";
		}
		NewPrize.text = text3;
		priceStr = text3;
		times = Game.StoreMgr.GetBlackMarketGiftCountdown();
		// Any running countdown is stopped before a new one starts, so repeated calls do not count
		// twice as fast.
		StopAllCoroutines();
		Invoke("SetTimes", 0.1f);
		int num7 = int.Parse(payReward.res);
		GiftIcon.mainTexture = GameAssetCache.LoadTexture(TopIconStr);
		SetGiftTitle(CurPayReward.rewardText);
	}

	private void SetGiftTitle(string textstr)
	{
		int result = 0;
		if (int.TryParse(textstr, out result))
		{
			if (result != 0)
			{
				GiftTitle.text = ExlDataMgr.GetText(result);
			}
			else
			{
				GiftTitle.text = string.Empty;
			}
		}
		else
		{
			GiftTitle.text = string.Empty;
		}
	}

	private void SetTimes()
	{
		StartCoroutine(SetTime());
	}

	private IEnumerator SetTime()
	{
		// When the countdown reaches zero the offer hides itself and the scroll view lays out
		// again.
		while (times > 0.0)
		{
			times -= RealTime.deltaTime;
			string text = DateTimeExtend.ToDayHourMinuteSecondString((int)times);
			GiftTime.text = string.Format(ExlDataMgr.GetText(2905), text);
			yield return 1;
		}
		SetUnVisable();
	}

	private void SetUnVisable()
	{
		base.gameObject.SetActive(value: false);
		if (StoreUI != null)
		{
			StoreUI.BlackMarketPoint.SetActive(value: false);
		}
		// The object must sit two levels under a UIScrollView.
		UIScrollView component = base.gameObject.transform.parent.parent.GetComponent<UIScrollView>();
		component.RepositionLate();
	}

	private void OnClick()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI", 0);
		if (componentBase == null)
		{
			return;
		}
		Pay_ToPopup obj = (Pay_ToPopup)(object)componentBase;
		if (payItemInfo != null)
		{
			obj.PayGetChargeActivityResp(CurPayReward, payItemInfo.GetFormat_Price());
		}
		else
		{
			obj.PayGetChargeActivityResp(CurPayReward, priceStr);
		}
		obj.SetTimeForBlackMarketSaleGold();
	}
}
