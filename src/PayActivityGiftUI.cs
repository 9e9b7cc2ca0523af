/*
 * Popup for one paid reward offer. InitPayActivityGiftUI fills textures, titles, the old and
 * current price, bonus gold, description and reward slots, then computes the remaining seconds
 * into times. The SetTime coroutine counts times down each frame and closes the window at zero.
 * The buttons open a fuller pay popup or start a purchase through SdkforWin, and CloseWindows
 * tells PopupControlMgr to continue with its next call.
 */
using System;
using System.Collections;
using UnityEngine;


public class PayActivityGiftUI : ComponentBase
{
	/// <summary>
	/// A null reward closes the window at once. If the current time is outside the start to
	/// rewardTs range, the method returns with titles and old price set, but without the current
	/// price, gold, description, reward slots or countdown.
	/// </summary>
	public void InitPayActivityGiftUI(net_pb.S2CPayReward reward)
	{
		this.SetPosition = true;
		this.CurPayReward = reward;
		this.InitTexture();
		if (this.CurPayReward == null)
		{
			this.CloseWindows();
			return;
		}
		this.curPayId = this.CurPayReward.id;
		string currencySymbols = string.Empty;
		this.payItemInfo = Game.PayMsg.getProductItem(this.CurPayReward.goodsId);
		string priceText = string.Empty;
		this.ActivityDay.text = ExlDataMgr.GetText(2000494) + ExlDataMgr.GetTranslation(this.CurPayReward.heading);
		// int.Parse throws if rewardStatus is not a number.
		this.SetLabelSaleTitle(ExlDataMgr.GetText(int.Parse(this.CurPayReward.rewardStatus)));
		if (this.payItemInfo != null)
		{
			priceText = this.payItemInfo.GetFormat_Price();
			// Keeps every character that is not a digit or '.', so "US$4.99" yields the prefix
			// "US$". payShould is scaled down by 1,000,000, so "2000000" doubles 4.99 into
			// "US$9.98".
			for (int i = 0; i < priceText.Length; i++)
			{
				int storeCharCode = priceText[i];
				if (storeCharCode < 48 || storeCharCode > 57)
				{
					if (storeCharCode != 46)
					{
						currencySymbols += priceText[i];
					}
				}
			}
			this.OldPrice.text = currencySymbols + string.Format("{0:f2}", this.payItemInfo.GetPrice() * (float.Parse(this.CurPayReward.payShould) / 1000000f));
		}
		else
		{
			// Without product info, the price text is pay prefixed with "US$". Here payShould
			// multiplies pay directly: pay "4.99" with payShould "2" gives "US$9.98".
			priceText = string.Format("US${0}", this.CurPayReward.pay);
			for (int j = 0; j < priceText.Length; j++)
			{
				int fallbackCharCode = priceText[j];
				if (fallbackCharCode < 48 || fallbackCharCode > 57)
				{
					if (fallbackCharCode != 46)
					{
						currencySymbols += priceText[j];
					}
				}
			}
			float payAmount = float.Parse(this.CurPayReward.pay);
			float payMultiplier = float.Parse(this.CurPayReward.payShould);
			this.OldPrice.text = currencySymbols + string.Format("{0:f2}", payAmount * payMultiplier);
		}
		int rewardCnd = this.CurPayReward.rewardCnd;
		long nowSeconds = long.Parse(PayAcvitityList.xDateSeconds());
		long startSeconds = long.Parse(PayAcvitityList.endDateSeconds(this.CurPayReward.startingTime));
		long endSeconds = long.Parse(PayAcvitityList.endDateSeconds(this.CurPayReward.rewardTs));
		// For example, rewardHour 2 gives 7200 seconds.
		long durationSeconds = this.CurPayReward.rewardHour * 3600;
		if (nowSeconds > endSeconds || nowSeconds < startSeconds)
		{
			return;
		}
		// rewardCnd 0 counts down to rewardTs. Otherwise the end is the start plus the duration,
		// capped at rewardTs. For example, start 1000 plus 7200 gives 8200; past a rewardTs of
		// 5000, the timer counts to 5000 instead.
		if (rewardCnd == 0)
		{
			this.times = double.Parse(PayAcvitityList.endDateSeconds(this.CurPayReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
		}
		else if (SdkforWin.isTestBuy)
		{
			int testStartTime = SdkforWin.testRewardGetItem(this.CurPayReward.id);
			long testEndSeconds = testStartTime + durationSeconds;
			if (testEndSeconds > endSeconds)
			{
				this.times = endSeconds - nowSeconds;
			}
			else if (testEndSeconds <= endSeconds)
			{
				this.times = testEndSeconds - nowSeconds;
			}
		}
		else
		{
			Product_Pay productItem = Game.PayMsg.getProductItem(this.CurPayReward.goodsId);
			// A missing product falls back to rewardTs as the end.
			long offerEndSeconds = productItem != null ? productItem.GetCND_Start_time() + durationSeconds : endSeconds;
			if (offerEndSeconds > endSeconds)
			{
				this.times = endSeconds - nowSeconds;
			}
			else if (offerEndSeconds <= endSeconds)
			{
				this.times = offerEndSeconds - nowSeconds;
			}
		}
		this.CurrentPrice.text = priceText;
		this.priceStr = priceText;
		this.SetGetGold(this.CurPayReward.getgold);
		this.SetActivityDec(this.CurPayReward.rewardText);
		this.InitGetItems();
		// Stopping earlier coroutines keeps a re-init from running two countdowns on the same
		// times field.
		base.StopAllCoroutines();
		base.StartCoroutine(this.SetTime());
	}

	/// <summary>
	/// The label updates after each frame's yield. When times reaches zero or below, the window
	/// closes; a value that starts at zero or below closes it on the first run.
	/// </summary>
	private IEnumerator SetTime()
	{
		while (this.times > 0.0)
		{
			this.times -= RealTime.deltaTime;
			yield return 1;
			string timeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)this.times);
			this.SaleTime.text = string.Format(ExlDataMgr.GetText(2905), timeStr);
		}
		if ((int)this.times <= 0)
		{
			this.CloseWindows();
		}
		yield break;
	}

	/// <summary>
	/// Each comma-separated "id:count" entry goes to the slot at the same index. Unused slots are
	/// hidden, and entries beyond the number of slots are not shown.
	/// </summary>
	private void InitGetItems()
	{
		string[] rewardEntries = this.CurPayReward.reward.Split(new char[]
		{
			','
		});
		for (int i = 0; i < this.GetItems.Length; i++)
		{
			if (rewardEntries.Length > i)
			{
				this.GetItems[i].gameObject.SetActive(true);
				this.GetItems[i].InitPayActivityGetItem(rewardEntries[i]);
			}
			else
			{
				this.GetItems[i].gameObject.SetActive(false);
			}
		}
		this.Grid.Reposition();
	}

	private void SetActivityDec(string textstr)
	{
		int textId = 0;
		// rewardText holds a text id; 0 or non-numeric text clears the label.
		if (int.TryParse(textstr, out textId))
		{
			if (textId != 0)
			{
				this.ActivltyDec.text = ExlDataMgr.GetText(textId);
			}
			else
			{
				this.ActivltyDec.text = string.Empty;
			}
		}
		else
		{
			this.ActivltyDec.text = string.Empty;
		}
	}

	public void SetLabelSaleTitle(string label)
	{
		if (this.Sale == null)
		{
			return;
		}
		this.Sale.text = label;
		// Text lookups for rewardStatus can yield "0" or "-1", and these hide the title just like
		// empty text does.
		if (string.IsNullOrEmpty(label) || label == "0" || label == "-1")
		{
			this.Sale.gameObject.SetActive(false);
		}
		else
		{
			this.Sale.gameObject.SetActive(true);
		}
	}

	private void SetGetGold(int getgold)
	{
		if (getgold == 0)
		{
			this.GetGold.text = string.Empty;
		}
		else
		{
			// If formatting text 2000495 throws, the error is logged and the label keeps its
			// previous text.
			try
			{
				this.GetGold.text = string.Format(ExlDataMgr.GetText(2000495), GameCoinUtil.ToQianFenHaoString(getgold));
			}
			catch
			{
				GameDebug.Log("Format is error");
			}
		}
	}

	private void InitTexture()
	{
		if (this.CurPayReward == null)
		{
			return;
		}
		// One to three parts fill the top, bottom and button textures in order. Split always
		// returns at least one part, so the default case means more than three, and then the whole
		// unsplit string goes to the top texture.
		string[] pictures = this.CurPayReward.picShow.Split(new char[]
		{
			'|'
		});
		int pictureCount = pictures.Length;
		switch (pictureCount)
		{
		case 1:
			GameAssetCache.SetUITexture(this.TopTexture, pictures[0]);
			break;
		case 2:
			GameAssetCache.SetUITexture(this.TopTexture, pictures[0]);
			GameAssetCache.SetUITexture(this.BottomTexture, pictures[1]);
			break;
		case 3:
			GameAssetCache.SetUITexture(this.TopTexture, pictures[0]);
			GameAssetCache.SetUITexture(this.BottomTexture, pictures[1]);
			GameAssetCache.SetUITexture(this.ButtonTexture, pictures[2]);
			break;
		default:
			GameAssetCache.SetUITexture(this.TopTexture, this.CurPayReward.picShow);
			break;
		}
	}

	private void OnEnable()
	{
		this.SetBtnPosition();
	}

	private void SetBtnPosition()
	{
		// A height-to-width ratio of 1.6 or more, such as 1080×1920 giving 1.78, lifts the button
		// to y 200 and hangs ChangeTransform under TopTransform. Shorter ratios use y 70 and
		// BottomTransforml.
		if (Screen.height / (float)Screen.width >= 1.6f)
		{
			if (this.GetPayBtn != null)
			{
				this.GetPayBtn.transform.localPosition = new Vector3(0f, 200f, 0f);
			}
			this.ChangeTransform.parent = this.TopTransform;
			this.ChangeTransform.localPosition = new Vector3(0f, -480f, 0f);
		}
		else
		{
			if (this.GetPayBtn != null)
			{
				this.GetPayBtn.transform.localPosition = new Vector3(0f, 70f, 0f);
			}
			this.ChangeTransform.parent = this.BottomTransforml;
			this.ChangeTransform.localPosition = new Vector3(0f, 485f, 0f);
		}
	}

	public void ClickMoreBtn()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI", 0);
		if (componentBase == null)
		{
			return;
		}
		Pay_ToPopup pay_ToPopup = (Pay_ToPopup)componentBase;
		if (this.payItemInfo != null)
		{
			// priceStr is set only when Init runs to the end, so it stays null after an early
			// return.
			pay_ToPopup.PayGetChargeActivityResp(this.CurPayReward, this.payItemInfo.GetFormat_Price(), null, null, 0);
		}
		else
		{
			pay_ToPopup.PayGetChargeActivityResp(this.CurPayReward, this.priceStr, null, null, 0);
		}
	}

	public void ClickGetGift()
	{
		if (this.payItemInfo != null)
		{
			// Uses the store product id when product info exists, and the reward's goodsId
			// otherwise.
			SdkforWin.ThroughArgs(this.payItemInfo.GetProductID());
		}
		else
		{
			SdkforWin.ThroughArgs(this.CurPayReward.goodsId);
		}
	}

	public void CloseWindows()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
		if (Game.PopupControlMgr != null)
		{
			// Clearing NowOpen before OverCallNext lets PopupControlMgr open whatever comes next.
			Game.PopupControlMgr.NowOpen = false;
			Game.PopupControlMgr.OverCallNext(0);
		}
	}

	public UILabel Sale;

	public UILabel SaleTime;

	public UILabel ActivityDay;

	public UILabel ActivltyDec;

	public GameObject GetGoldObj;

	public UILabel GetGold;

	public UITexture TopTexture;

	public UITexture BottomTexture;

	public UITexture ButtonTexture;

	public Transform ChangeTransform;

	public Transform TopTransform;

	public Transform BottomTransforml;

	public PayActivityGetItem[] GetItems;

	public UILabel OldPrice;

	public UILabel CurrentPrice;

	public UIGrid Grid;

	/// <summary>
	/// Seconds left in the offer, counted down by SetTime.
	/// </summary>
	public double times;

	private net_pb.S2CPayReward CurPayReward;

	/// <summary>
	/// Null when no product matched goodsId; it decides which price and id source is used.
	/// </summary>
	public Product_Pay payItemInfo;

	public GameObject GetPayBtn;

	private string priceStr;

	private int curPayId;

	private bool SetPosition = true;

	private int index;
}
