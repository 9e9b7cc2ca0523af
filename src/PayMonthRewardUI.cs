/*
 * Fills a pay-offer popup from one S2CPayReward and keeps a countdown running until the offer
 * expires. InitData picks the title, icons and layout by reward type (3, 5 and 6 have branches),
 * builds the current and crossed-out price strings, computes the remaining seconds, and fills the
 * reward grid from a pool of at most six entries. Update counts down only after InitData sets bol
 * as its very last step, and closes the window at zero. A month reward event from Game also closes
 * it while the component is enabled. The pay buttons use the product found during InitData, or the
 * raw goods id when there is none.
 */
using UnityEngine;
using net_pb;
using System;
using LitJson;

public class PayMonthRewardUI : ComponentBase
{
    public UILabel Title;
    public UILabel SaleLabel;
    public UILabel TimeLabel;

    public UILabel TotalGoldLabel;
    public UILabel DayGoldLabel;

    public GameObject DayTitleObj;

    public UILabel OldPriceLabel;
    public UILabel CurPriceLabel;
	public UILabel PermanentPrice;
	public PayOffObj OffObj;
	

    public UIScrollView ItemParentScrollView;
    public UIGrid ItemParentGrid;

	public GameObject GetGold;
	public UILabel LabelTips;
	public UILabel GoldTips;
	public UILabel GoldLabel;

	
	public GameObject MonthIcon;
	public GameObject ForeverIcon;

	public UILabel TotalTitleLab;
	public UILabel BenefitDesLabel;

    /// <summary>
    /// Remaining seconds of the offer, set by InitData and reduced every frame by Update.
    /// </summary>
    double times;
    /// <summary>
    /// Turns the countdown on in Update; InitData sets it only at its end, so an early return or a
    /// throwing parse leaves the timer stopped.
    /// </summary>
    bool bol;

    /// <summary>
    /// Lazily created pool of grid entries; non-null slots always form a prefix, because a new
    /// entry is stored at the index equal to the current count.
    /// </summary>
    PayActivityItemList[] _PayActivityItemList;
    GameObject _PayActivityItemListPrefab;
    const int MAX_PAY_ACTIVITY_ITEM_COUNT = 6;

    Product_Pay payItemInfo;
    S2CPayReward curMothRewardInfo;

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable means only a visible window reacts to the
    /// event.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
    }

    void S2CMonthRewardUpdate()
    {
        OnClickClose();
    }

    void Update()
    {
        if (bol && TimeLabel != null)
        {
            // The fraction stays in times while the label and the end check use the truncated int,
            // so 0.7 s left shows 0 and closes the window.
            times -= RealTime.deltaTime;
            TimeLabel.text = string.Format(ExlDataMgr.GetText(2905), ((int)times).ToDayHourMinuteSecondString());
           
            if ((int)times <= 0)
            {
                // Cleared before closing so later frames do not call OnClickClose again if the
                // component stays active.
                bol = false;
                OnClickClose();
            }
        }
    }

    public void InitData( S2CPayReward mothRewardInfo, int rewardtype )
	{
        // Without the pay reward list or a reward message, InitData returns before changing
        // anything and the countdown stays off.
        if (null == Game.PayMsg.PayRewardList) return;
		if (null == mothRewardInfo) return;

		// Both tip labels start hidden; only type 3 turns GoldTips back on, and only type 5 with
		// tip text shows LabelTips.
		if (LabelTips != null)
			LabelTips.gameObject.SetActive (false);

		if (GoldTips != null)
			GoldTips.gameObject.SetActive (false);

        curMothRewardInfo = mothRewardInfo;




		// The whole block is skipped when Title is unassigned, and types other than 3, 5 and 6
		// keep the title and grid position from the prefab or an earlier call.
		if (Title != null)
        {
			if(rewardtype == 3)
			{
				Title.text = ExlDataMgr.GetText (2000468);
				if(GetGold!=null)
					GetGold.SetActive(false);

				ItemParentGrid.transform.localPosition = new Vector3(0,66,0);
			}
			if(rewardtype == 5)
			{
				Title.text = ExlDataMgr.GetText (2000989);
				// Type 5 shows the gold block only for a non-zero getgold.
				if(mothRewardInfo.getgold == 0)
				{
					if(GetGold != null)
						GetGold.SetActive(false);
				}
				else
				{
					if(GetGold!= null)
						GetGold.SetActive(true);
					GoldLabel.text = GameCoinUtil.ToQianFenHaoString (mothRewardInfo.getgold);
				}

				// The grid sits at y 66 when the tip label has no text, and moves to y 45 when the
				// tip is shown.
				if(LabelTips.text == string.Empty)
				{
					ItemParentGrid.transform.localPosition = new Vector3(0,66,0);
				}
				else 
				{
					if(LabelTips != null)
						LabelTips.gameObject.SetActive(true);
					ItemParentGrid.transform.localPosition = new Vector3(0,45,0);
				}

			}

			if(rewardtype == 6)
			{
				Title.text = ExlDataMgr.GetText (2000990);
				
				if(GetGold!=null)
					GetGold.SetActive(false);

				ItemParentGrid.transform.localPosition = new Vector3(0,66,0);
			}
		}


		// Types 3 and 6 set up the header in opposite ways: type 3 shows DayTitleObj, MonthIcon
		// and both price labels, while type 6 shows ForeverIcon and PermanentPrice instead; type 5
		// leaves all of these alone.
		if (rewardtype == 3)
		{
			if (DayTitleObj != null)
			{
				DayTitleObj.SetActive (true);
			}
			
			if (TotalGoldLabel != null)
			{
				TotalGoldLabel.transform.localPosition = new Vector3 (170, 131, 0);
				TotalGoldLabel.transform.localScale = Vector3.one;
			}

			if (MonthIcon != null)
			{
				MonthIcon.SetActive (true);
			}

			if(GoldTips != null)
			{
				GoldTips.gameObject.SetActive(true);
			}

			if(ForeverIcon != null)
			{
				ForeverIcon.SetActive(false);
			}
			if(TotalTitleLab != null)
			{
				TotalTitleLab.text = ExlDataMgr.GetText (2000215);
			}

			if(BenefitDesLabel != null)
			{
				BenefitDesLabel.gameObject.SetActive(true);
				BenefitDesLabel.text = ExlDataMgr.GetText (2000216);
			}

			if(OldPriceLabel != null)
			{
				OldPriceLabel.gameObject.SetActive (true);
			}

			if(CurPriceLabel != null)
			{
				CurPriceLabel.gameObject.SetActive (true);
			}

			if(PermanentPrice != null)
			{
				PermanentPrice.gameObject.SetActive (false);
			}
		}
		if (rewardtype == 6)
		{
			if (DayTitleObj != null)
			{
				DayTitleObj.SetActive (false);
			}
			
			if (TotalGoldLabel != null)
			{
				TotalGoldLabel.transform.localPosition = new Vector3 (170, 114, 0);
				TotalGoldLabel.transform.localScale = Vector3.one;
			}

			if (MonthIcon != null)
			{
				MonthIcon.SetActive (false);
			}
			
			if (ForeverIcon != null)
			{
				ForeverIcon.SetActive (true);
			}

			if(TotalTitleLab != null)
			{
				TotalTitleLab.text = ExlDataMgr.GetText (2000990);
			}

			if(BenefitDesLabel != null)
			{
				BenefitDesLabel.gameObject.SetActive(true);
				BenefitDesLabel.text = ExlDataMgr.GetText (10551);
			}
			
			if(OldPriceLabel != null)
			{
				OldPriceLabel.gameObject.SetActive (false);
			}
			
			if(CurPriceLabel != null)
			{
				CurPriceLabel.gameObject.SetActive (false);
			}
			
			if(PermanentPrice != null)
			{
				PermanentPrice.gameObject.SetActive (true);
			}
		}


        // The product found here is kept for the pay buttons; a null result makes the price come
        // from the message's pay field instead.
        payItemInfo = Game.PayMsg.getProductItem(mothRewardInfo.goodsId);
        string oldPriceStr = string.Empty;
        string priceStr = string.Empty;
        if (payItemInfo != null)
        {
            priceStr = payItemInfo.GetFormat_Price();
            // Keeps every character that is not a digit or '.', so that the currency marks can be
            // reused; for example, "US$4.99" leaves "US$".
            for (int j = 0; j < priceStr.Length; j++)
            {
                int tmpInt = priceStr[j];
                if (!((tmpInt >= 48 && tmpInt <= 57) || tmpInt == 46))// '0-9', '.'
                {
                    oldPriceStr += priceStr[j];
                }
            }
            // The crossed-out price is GetPrice() times payShould, divided by 1,000,000, with two
            // decimals; GetPrice() 4,990,000 with payShould "2" gives "US$9.98". payShould must
            // parse as a float, or float.Parse throws here.
            if (OldPriceLabel != null)
                OldPriceLabel.text = oldPriceStr + string.Format("{0:f2}", (payItemInfo.GetPrice() * float.Parse(mothRewardInfo.payShould) / 1000000f));

        }
        else
        {
            // Without a product the price string is "US$" plus the pay field, so the kept prefix
            // is always "US$".
            priceStr = string.Format("US${0}", mothRewardInfo.pay);
            for (int j = 0; j < priceStr.Length; j++)
            {
                int tmpInt = priceStr[j];
                if (!((tmpInt >= 48 && tmpInt <= 57) || tmpInt == 46))// '0-9', '.'
                {
                    oldPriceStr += priceStr[j];
                }
            }
            // On this path the old price is pay times payShould with no scaling; pay "4.99" with
            // payShould "2" gives "US$9.98".
            float orig = float.Parse(mothRewardInfo.pay);
            float should = float.Parse(mothRewardInfo.payShould);
            if (OldPriceLabel != null)
                OldPriceLabel.text = oldPriceStr + string.Format("{0:f2}", orig * should);
        }

        // Both price labels get the same string; the type branches above decided which of them is
        // visible.
        if (CurPriceLabel != null)
        {
            CurPriceLabel.text = priceStr;
        }

		if(PermanentPrice != null)
		{
			PermanentPrice.text = priceStr;
		}

		if (SaleLabel != null)
		{
			// A rewardStatus of "0" hides the sale label, and any other value is used as a text
			// id; a non-numeric status makes int.Parse throw.
			if(int.Parse(mothRewardInfo.rewardStatus ) == 0)
			{
				SaleLabel.gameObject.SetActive (false);
			}
			else
			{
				SaleLabel.text = ExlDataMgr.GetText (int.Parse (mothRewardInfo.rewardStatus ) );
			}
		}

        // rewardCnd chooses how the end is found: 0 counts down to the offer end, and any other
        // value counts from a start time plus rewardHour hours, capped at the offer end.
        int cnd = mothRewardInfo.rewardCnd;



		GUIDebugger.AddDebugString("--PayMonthRewardUI InitData() ---mothRewardInfo.id==="+mothRewardInfo.id+",,mothRewardInfo.startingTime==="+mothRewardInfo.startingTime+",,mothRewardInfo.rewardTs==="+mothRewardInfo.rewardTs);

        // The date helpers return strings that long.Parse must accept, and addtime turns hours
        // into seconds, so 2 hours give 7200.
        long endtime = long.Parse(PayAcvitityList.endDateSeconds(mothRewardInfo.rewardTs));
        long addtime = mothRewardInfo.rewardHour * 3600;
        if (cnd == 0)//0为不限 
        {
            // Offer end minus now; an end of 10,000 and a now of 4,000 give 6,000 seconds.
            times = double.Parse(PayAcvitityList.endDateSeconds(mothRewardInfo.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else//大于0内购完成时间
        {
            long offset = long.Parse(PayAcvitityList.xDateSeconds());

            // In test-buy mode the start time comes from SdkforWin.testRewardGetItem for this
            // reward id.
            if(SdkforWin.isTestBuy)
            {
                int buyTime = SdkforWin.testRewardGetItem(mothRewardInfo.id);
                long resultT = buyTime + addtime ;
                // Uses the earlier of start plus duration and the offer end: start 1,000 plus
                // 7,200 gives 8,200, so with an end of 10,000 and a now of 5,000 times is 3,200,
                // and with an end of 6,000 it is 1,000.
                if( (buyTime + addtime) > endtime )
                {
                    times = endtime - offset;
                }
                else if( (buyTime + addtime) <= endtime)
                {
                    times = resultT - offset;
                }
            }
            else
            {
				GUIDebugger.AddDebugString("=======FullScreenPop=====");
				// Outside test mode the start time is the product's GetCND_Start_time().
				Product_Pay product =  Game.PayMsg.getProductItem (mothRewardInfo.goodsId);
				// A missing product counts down to the offer end.
				long tiem = product != null ? product.GetCND_Start_time() + addtime : endtime;
				// Same cap as in the test branch, based on the product start time.
				if(tiem > endtime)
				{
					times = endtime - offset;
				}
				else if(tiem <= endtime )
				{
					times = tiem - offset;
				}
            }


        }


  
		// The daily text uses getgold, and the total is 31 times it, so 1,000 a day gives 31,000
		// before formatting.
		if (DayGoldLabel != null)
		{
		  DayGoldLabel.text = GameCoinUtil.ToQianFenHaoString (mothRewardInfo.getgold) +" "+ExlDataMgr.GetText (1081);
		}

		if (TotalGoldLabel != null)
		{
			TotalGoldLabel.text = GameCoinUtil.ToQianFenHaoString (mothRewardInfo.getgold * 31);
		}

		// For type 6 the total is replaced by the count of the "10001" entry; "39:1,10001:50000"
		// shows 50000. A later match overwrites an earlier one, and with no match the 31-day total
		// stays.
		if(rewardtype == 6)
		{
			string rewardItems = mothRewardInfo.reward;

			string[] rewardItem = rewardItems.Split(',');

			for( int i=0; i< rewardItem.Length; i++)
			{
				string[] item = rewardItem[i].Split(':');



				if( item[0]=="10001" )
				{
					int id =int.Parse(item[1]);
					
					TotalGoldLabel.text = GameCoinUtil.ToQianFenHaoString(id);
				}
			}


		}

		// The grid is rebuilt from the same reward string, which can also set the LabelTips text
		// for item ids 39 and 46.
		InitRewardItemData (curMothRewardInfo.reward);

		// OffObj gets the raw payShould string and treats an empty value or "0" as no bonus.
		if (OffObj != null)
		{	
			OffObj.Init(curMothRewardInfo.payShould);
		}

		bol = true;
    }

    /// <summary>
    /// Hides every pooled entry first, then activates one entry per "id:count" item in order, so
    /// reusing the pool with a shorter list leaves the extra entries hidden.
    /// </summary>
    public void InitRewardItemData(string rewardItems)
    {
        SetPayActivityItemVisable(false);

        // Returning here leaves all entries hidden.
        if (string.IsNullOrEmpty(rewardItems) || ItemParentGrid == null || ItemParentScrollView == null) { return; }
        string[] rewardItem = rewardItems.Split(',');
        if (rewardItem == null) { return; }
        string[] item = null;

        int itemId = 0;
        int itemCount = 1;
        PayActivityItemList payItemList = null;

        for (int i = 0; i < rewardItem.Length; i++)
        {
            if (string.IsNullOrEmpty(rewardItem[i])) { continue; }
            item = rewardItem[i].Split(':');
            if (item == null) { continue; }
            // The count resets to 0 for each item, so "39" without ":count" shows 0; a non-numeric
            // id or count makes int.Parse throw.
            itemCount = 0;
            if (item.Length > 0)
            {
                itemId= int.Parse(item[0]);
            }
            if (item.Length > 1)
            {
                itemCount = int.Parse(item[1]);
            }
            // When all six entries are in use the pool returns null and the remaining rewards are
            // not shown.
            payItemList = GetFreePayActivityItemList();
            if (payItemList == null) { return; }

			// Item ids 39 and 46 choose the tip text; if both appear, the later one wins.
			if (itemId == 39)
			{
				if(LabelTips != null)
					LabelTips.text = ExlDataMgr.GetText (2000993);
			}
			if (itemId == 46)
			{
				if(LabelTips != null)
					LabelTips.text = ExlDataMgr.GetText (2000994);
			}

            payItemList.Init(itemId, itemCount);
            payItemList.gameObject.SetActive(true);
        }

        // Layout is recalculated once all entries are set.
        ItemParentGrid.Reposition();
        ItemParentScrollView.RepositionLate();
    }

    /// <summary>
    /// Returns the first created but inactive entry; otherwise it adds a new one under the grid in
    /// the next empty slot, or returns null when all six slots hold active entries. With slots 0–2
    /// active, count is 3 and the new entry goes into slot 3.
    /// </summary>
    private PayActivityItemList GetFreePayActivityItemList()
    {
        if (_PayActivityItemList == null)
        {
            _PayActivityItemList = new PayActivityItemList[MAX_PAY_ACTIVITY_ITEM_COUNT];
        }

        int count = 0;

        for (int i = 0; i < _PayActivityItemList.Length; i++)
        {
            if (_PayActivityItemList[i] != null)
            {
                count++;
                if (!_PayActivityItemList[i].gameObject.activeSelf)
                {
                    return _PayActivityItemList[i];
                }
            }
        }

        if (count >= _PayActivityItemList.Length) { return null; }

        if (_PayActivityItemListPrefab == null)
        {
            // Loaded once and then reused for every entry created later.
            _PayActivityItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList", false, true, true) as GameObject;
        }

        GameObject obj = NGUITools.AddChild(ItemParentGrid.gameObject, _PayActivityItemListPrefab);
        if (obj == null) { return null; }

        PayActivityItemList payItemList = obj.GetComponent<PayActivityItemList>();

        _PayActivityItemList[count] = payItemList;

        return payItemList;
    }

    /// <summary>
    /// Changes only the entries whose active state differs from the requested one.
    /// </summary>
    private void SetPayActivityItemVisable(bool visable)
    {
        if (_PayActivityItemList == null) { return; }

        for (int i = 0; i < _PayActivityItemList.Length; i++)
        {
            if (_PayActivityItemList[i] != null)
            {
                if (_PayActivityItemList[i].gameObject.activeSelf != visable)
                {
                    _PayActivityItemList[i].gameObject.SetActive(visable);
                }
            }
        }
    }

	/// <summary>
	/// Pays with the product id when InitData found the product, and with the reward's goods id
	/// otherwise.
	/// </summary>
	public void OnClickPayBtn()
	{
        if(payItemInfo != null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
			SdkforWin.ThroughArgs(curMothRewardInfo.goodsId);
        }
	}

	private void OnClickPayBtn2()
	{
		if(payItemInfo != null)
		{
			SdkforWin.ThroughArgs(payItemInfo.GetProductID());
		}
		else
		{
			SdkforWin.ThroughArgs(curMothRewardInfo.goodsId);
		}
	}

    /// <summary>
    /// Both the countdown end and the month reward event close the window through this call.
    /// </summary>
    public void OnClickClose()
    {
		WorldUIMain.Instance.CloseWindowsBase (null);
    }
}
