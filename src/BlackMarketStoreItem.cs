/*
 * Shows the black-market gold gift offer with its prices and a countdown, and opens the payment
 * popup when clicked. InitBlackMarketStoreItem looks up the configured gift, then scans the server
 * pay rewards for its pay group; each match calls InitCommonPayInfo, so the last match wins, and
 * with no match the entry hides. InitCommonPayInfo fills the name, discount tag and both prices,
 * then starts the countdown coroutine, which hides the entry when time runs out.
 */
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
			bool hasOffer = false;
			for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
			{
				net_pb.S2CPayReward s2CPayReward = Game.PayMsg.PayRewardList[i];
				if (s2CPayReward != null && s2CPayReward.payGroup == payGroup)
				{
					hasOffer = true;
					InitCommonPayInfo(s2CPayReward);
				}
			}
			if (!hasOffer)
			{
				SetUnVisable();
			}
		}
		else
		{
			SetUnVisable();
		}
	}

	/// <summary>
	/// A null reward is still stored, so OnClick would later pass null to the popup.
	/// </summary>
	public void InitCommonPayInfo(net_pb.S2CPayReward payReward)
	{
		CurPayReward = payReward;
		if (payReward == null)
		{
			return;
		}
		curPayId = payReward.id;
		string currencyPrefix = string.Empty;
		payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
		string offTag = string.Empty;
		float priceRatio = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
		// The discount is (1 - 1/ratio) * 100 percent: payShould "2" gives 50, shown as
		// "(50%OFF)". An empty value gives ratio 0 and a negative infinite percent, so no tag is
		// added.
		float offPercent = (1f - 1f / priceRatio) * 10000f / 100f;
		GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : " + priceRatio + ",  value:" + offPercent);
		if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") && offPercent > 0f)
		{
			offTag = "(" + Mathf.RoundToInt(offPercent) + "%OFF)";
		}
		string formattedPrice = string.Empty;
		GiftName.text = ExlDataMgr.GetTranslation(payReward.heading) + offTag;
		if (Singleton<Game>.Instance.IfInAuditService())
		{
			GiftName.text = GiftName.text.Replace("OFF", "已售");
		}
		GiftName.gameObject.SetActive(GiftName.text != "0");
		if (payItemInfo != null)
		{
			formattedPrice = payItemInfo.GetFormat_Price();
			// Keeps every character that is not a digit or '.' as the currency prefix; "US$4.99"
			// yields "US$". The old price is then this prefix plus a scaled amount with two
			// decimals.
			for (int i = 0; i < formattedPrice.Length; i++)
			{
				int charCode = formattedPrice[i];
				if ((charCode >= 48 && charCode <= 57) || charCode == 46)
				{
					continue;
				}
				currencyPrefix += formattedPrice[i];
			}
			OldPrize.text = currencyPrefix + $"{payItemInfo.GetPrice() * (priceRatio / 1000000f):f2}";
		}
		else
		{
			formattedPrice = $"US${payReward.pay}";
			for (int i = 0; i < formattedPrice.Length; i++)
			{
				int charCode = formattedPrice[i];
				if ((charCode >= 48 && charCode <= 57) || charCode == 46)
				{
					continue;
				}
				currencyPrefix += formattedPrice[i];
			}
			// Without product info, the old price is pay times the ratio; pay "4.99" with ratio 2
			// gives "US$9.98".
			float listPrice = float.Parse(payReward.pay);
			float ratio = priceRatio;
			OldPrize.text = currencyPrefix + $"{listPrice * ratio:f2}";
		}
		NewPrize.text = formattedPrice;
		priceStr = formattedPrice;
		times = Game.StoreMgr.GetBlackMarketGiftCountdown();
		// Stopping the coroutines first keeps a repeated initialisation from running two
		// countdowns on the same label.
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

	/// <summary>
	/// Counts down once per frame using real time and shows the remaining seconds through text
	/// 2905. At zero or below, the entry is hidden.
	/// </summary>
	private IEnumerator SetTime()
	{
		while (times > 0.0)
		{
			times -= RealTime.deltaTime;
			string timeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)times);
			GiftTime.text = string.Format(ExlDataMgr.GetText(2905), timeStr);
			yield return 1;
		}
		SetUnVisable();
	}

	/// <summary>
	/// Requires this item to sit two levels below a UIScrollView, which is repositioned to close
	/// the gap.
	/// </summary>
	private void SetUnVisable()
	{
		base.gameObject.SetActive(value: false);
		if (StoreUI != null)
		{
			StoreUI.BlackMarketPoint.SetActive(value: false);
		}
		base.gameObject.transform.parent.parent.GetComponent<UIScrollView>().RepositionLate();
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
