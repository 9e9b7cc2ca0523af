/*
 * Fills a gift-pack offer card from an S2CPayReward: discount tag, old and new price, a countdown
 * or alliance gift count, icon and title. A null reward hides the card. The countdown runs in a
 * coroutine that lowers times each frame and hides the card at zero. Clicking opens a purchase
 * panel chosen by openType and passes it the stored reward and price string.
 */
using UnityEngine;
using System.Collections;
using net_pb;
using System;

public class CommonPayInfo : MonoBehaviour {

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

	public GameObject Effect;

	public double times;
	
	public Product_Pay payItemInfo;
	
	private S2CPayReward CurPayReward;
	
	
	private string priceStr;
	
	private int curPayId;
	
	private int openType = 0;
	public void InitCommonPayInfo(S2CPayReward payReward,int openType=0,bool showEffect=true){
		if(Effect != null)
		{
			Effect.SetActive(showEffect);
		}
        GiftTitle.gameObject.SetActive(false);
		CurPayReward = payReward;
		if(payReward == null){
			GameDebug.Log("hide");
			gameObject.SetActive(false);
			return;
		}else{
			if(!gameObject.activeSelf){
				gameObject.SetActive(true);
			}
		}
		
		this.openType = openType;
		curPayId = payReward.id;
		
		String oldPriceStr = String.Empty;
		payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
		string subStr = string.Empty;
        // An empty payShould reads as 0 and shows no discount.
        float ff = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
        // Discount percent is (1 - 1/ff) * 100, e.g. payShould "4" gives 75 and shows "(75%OFF)".
        // With ff 0 the float division gives infinity, so discountNum is negative infinity and no
        // tag is shown.
        float discountNum = (1f - 1f / ff) * 10000f / 100f;
        GameDebug.Log("  CommonPayInfo InitCommonPayInfo should : "+ff+",  value:" + discountNum);
        if (!string.IsNullOrEmpty(payReward.payShould) && !payReward.payShould.Equals("0") 
            && discountNum > 0)
        {
                subStr = "(" + Mathf.RoundToInt(discountNum) + "%OFF)";
        }
		
		string prizeStr = string.Empty; 
		GiftName.text = ExlDataMgr.GetTranslation(payReward.heading) + subStr;

        if (Singleton<Game>.Instance.IfInAuditService())
        {
            GiftName.text = GiftName.text.Replace("OFF", "已售");
        }
		// The name is hidden only when its final text is exactly "0".
		GiftName.gameObject.SetActive (GiftName.text != "0");
		if(payItemInfo != null){
			prizeStr = payItemInfo.GetFormat_Price();
			
		    // Keeps every character that is not a digit (48–57) or '.' (46), so "US$4.99" leaves
		    // the prefix "US$" for the old price.
		    for(int i=0;i<prizeStr.Length;i++)
		    {
				int k = prizeStr[i];
				if( (k>=48 && k<=57)|| k == 46) {
					
				}else{
					 oldPriceStr += prizeStr[i];
				}
		    }
			// Old price is the product price times payShould / 1000000, e.g. 4.99 with "2000000"
			// gives "9.98" after the prefix.
			OldPrize.text =  oldPriceStr+ 
				string.Format("{0:f2}", payItemInfo.GetPrice()*
				                         ((string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould))/1000000));
		}else{
			// Without a product entry the price string is built directly from payReward.pay.
			prizeStr = string.Format("US${0}",payReward.pay);
			
		    for(int i=0;i<prizeStr.Length;i++)
		    {
				int k = prizeStr[i];
				if( (k>=48 && k<=57)|| k == 46) {
					
				}else{
					 oldPriceStr += prizeStr[i];
				}
		    }
			
			// Here the old price is pay times payShould with no scaling, e.g. "4.99" and "2" give
			// "US$9.98".
			float curPrice = float.Parse(payReward.pay);float curModuls = string.IsNullOrEmpty(payReward.payShould) ? 0f : float.Parse(payReward.payShould);
			OldPrize.text =  oldPriceStr+ string.Format("{0:f2}",
                                curPrice * curModuls);
		}
		NewPrize.text = prizeStr;
		
		// Kept for OnClick when no product entry exists.
		priceStr = prizeStr;
		int cnd = payReward.rewardCnd;
		long curtimes = long.Parse( PayAcvitityList.xDateSeconds());
        long endtime = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
		
        long showtimes = long.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs));
		long addSecond = (payReward.rewardHour )*3600;
		// Outside the window (after the rewardTs end or before the start) this returns early, so
		// the countdown, icon and title keep whatever they showed before.
		if(curtimes>showtimes || curtimes <endtime){
			return;
		}else{
			if(cnd == 0){
	            times = double.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs)) -
                        double.Parse(PayAcvitityList.xDateSeconds());
			}else{
				// The countdown ends at the earlier of start + rewardHour hours and the offer end.
				// E.g. start 1000, rewardHour 2 (7200 s), end 5000, now 2000: 8200 > 5000, so
				// times = 3000.
				if (SdkforWin.isTestBuy)
				{
					int curSecond = SdkforWin.testRewardGetItem(payReward.id);
					long totalSeconds = curSecond + addSecond;
					if(totalSeconds > showtimes)
					{
						times = showtimes - curtimes;
					}
					else
					if(totalSeconds <= showtimes)
					{
					
						times = totalSeconds - curtimes;
					}
				}
				else
				{
					// A missing product counts down to the offer end.
					Product_Pay pp = Game.PayMsg.getProductItem(payReward.goodsId);
					long totalSeconds = pp != null ? pp.GetCND_Start_time() + addSecond : showtimes;
					if(totalSeconds > showtimes)
					{
						times = showtimes - curtimes;
					}else
						if(totalSeconds <= showtimes)
					{
						
						times = totalSeconds - curtimes;
					}
				}
			}
			
				if(!(Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard() && openType == 2 ) ){ //openType == 2 表示是联盟礼包
					// Stopping first keeps a single SetTime loop; two running loops would each
					// subtract deltaTime and double the countdown speed.
					StopAllCoroutines();
					StartCoroutine(SetTime(openType));					
				}else{
					//display count
					int currCount = Game.AlliancesMgr.GetCurrentGiftCount();
					int maxCount = Game.AlliancesMgr.GetMaxGiftCount(payReward.id);
					// Shows remaining/max, e.g. 3 used of 5 shows "2/5" after the label text.
					GiftTime.text = string.Format("{2}：{0}/{1}",(maxCount-currCount),
						maxCount,ExlDataMgr.GetText(2000813));
					
					// An exhausted count switches to yellow text with a red outline; otherwise
					// white with an orange outline.
					if(currCount >= maxCount){
						GiftTime.color = new Color(255f/255f,195f/255f,16f/255f);
						GiftTime.effectColor = new Color(1,58f/255f,66f/255f);
					}else{
						GiftTime.color = Color.white;
						GiftTime.effectColor = new Color(1,129f/255f,0);
					}
				}
		}
		
		int topPic = int.Parse (payReward.res);
		ExlRow row = ExlField_PayReward.GetRowByID (payReward.id);
		if(row != null){
			// The icon comes from the TopIcon field of the PayReward table row for this reward id;
			// with no row the old texture stays.
			GiftIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_PayReward.TopIcon).ToString());
		}
		
		
		
		SetGiftTitle (CurPayReward.rewardText);
	}
    
	/// <summary>
	/// A numeric, non-zero id shows the looked-up text; zero or non-numeric input hides the title
	/// and clears it.
	/// </summary>
	private void SetGiftTitle(string textstr)
    {
        int tmpId = 0;
        if (Int32.TryParse(textstr, out tmpId))
        {
            if (tmpId != 0)
            {
                GiftTitle.gameObject.SetActive(true);
                GiftTitle.text = ExlDataMgr.GetText(tmpId);
            }
            else
            {
                GiftTitle.gameObject.SetActive(false);
                GiftTitle.text = string.Empty;
            }
        }
        else
        {
            GiftTitle.gameObject.SetActive(false);
            GiftTitle.text = string.Empty;
        }
    }



	/// <summary>
	/// Uses real time so the countdown does not depend on game time scale; the text is reformatted
	/// every frame. If times is already zero or below, the loop is skipped and the card hides at
	/// once without updating the text.
	/// </summary>
	IEnumerator SetTime(int openType) {

		while(times>0){
			times -= RealTime.deltaTime;
            string timeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)times);
            GiftTime.text = string.Format(ExlDataMgr.GetText(2905), timeStr);
            
			yield return 1;
		}
		if(openType == 1){
			GameDebug.Log("hide");
			gameObject.SetActive( false);
		}else{
			
			if((int)times <= 0){
				GameDebug.Log("hide "+times);
				gameObject.SetActive( false);
			}else{
				gameObject.SetActive( true);
			}
		}
	}

	
	/// <summary>
	/// Alliance offers (openType 2) open the alliance card panel, all others the pay popup. Both
	/// receive the product's formatted price when a product entry exists, else the priceStr built
	/// during init. The cast assumes the opened window has that component type.
	/// </summary>
	private void OnClick(){
		

		
		if(openType != 2){
			ComponentBase cbase = 	WorldUIMain.Instance.OpenWindowsBase ("Prefabs/Pay/PayPopupPayUI",0);
			if(cbase == null){
				return;
			}
			Pay_ToPopup payUI = (Pay_ToPopup)cbase;			
			if(payItemInfo != null){
				payUI.PayGetChargeActivityResp(CurPayReward,payItemInfo.GetFormat_Price(),null,null,openType);
			}else{
				payUI.PayGetChargeActivityResp(CurPayReward,priceStr,null,null,openType);
			}
			
		}else{
			ComponentBase cbase = 	WorldUIMain.Instance.OpenWindowsBase ("Prefabs/Alliance/AllianceCardPanel");
			if(cbase == null){
				return;
			}
			AllianceCardPanel payUI = (AllianceCardPanel)cbase;			
			if(payItemInfo != null){
				payUI.PayGetChargeActivityResp(CurPayReward,payItemInfo.GetFormat_Price(),null,null,openType);
			}else{
				payUI.PayGetChargeActivityResp(CurPayReward,priceStr,null,null,openType);
			}
		}
		
	}
}
