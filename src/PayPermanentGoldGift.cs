/*
 * Fills the gold summary of a month or permanent offer; any other reward type leaves every label
 * unchanged.
 */
using UnityEngine;
using net_pb;
using System;
using LitJson;

public class PayPermanentGoldGift : MonoBehaviour {

	public UILabel Title;
	public UILabel Tips;
	public GameObject GetGoldObj;
	public GameObject MonthGoldIcon;
	public GameObject ForeverGoldIcon;


	public UILabel OndayTitle;
	public UILabel OneDayGold;
	public UILabel AllGold;

	public void InitPayPermanentGoldGift(string Reward,int onedaygold,PayRewardEnum rewardtype)
	{
		if(rewardtype == PayRewardEnum.MonthReward)
		{
			GetGoldObj.transform.localPosition = new Vector3(0,24,0);
			GetGoldObj.transform.localScale = Vector3.one;
			OndayTitle.gameObject.SetActive(true);
			
			MonthGoldIcon.SetActive(true);
			ForeverGoldIcon.SetActive(false);
			
			// The month total is 31 times the daily gold, so 500 a day gives 15500 before
			// ToQianFenHaoString formats it.
			AllGold.text = GameCoinUtil.ToQianFenHaoString (onedaygold * 31);			
			Title.text = ExlDataMgr.GetText (2000215);
			OndayTitle.text = ExlDataMgr.GetText (2000217);
		}
		
		if(rewardtype == PayRewardEnum.PermanentReward)
		{
			GetGoldObj.transform.localPosition = new Vector3(0,24,0);
			GetGoldObj.transform.localScale = Vector3.one;
			OndayTitle.gameObject.SetActive(false);
			
			MonthGoldIcon.SetActive(false);
			ForeverGoldIcon.SetActive(true);
			
			// Permanent offers ignore the onedaygold argument and show the count from the "10001"
			// entry of Reward; "39:1,10001:80000" shows 80000, and a later match overwrites an
			// earlier one.
			string[] rewardItem = Reward.Split(',');
			
			for (int i = 0; i < rewardItem.Length; i++)
			{
				string[] items = rewardItem[i].Split(':');
				
				if(items[0] == "10001")
				{
					onedaygold = int.Parse(items[1]);
					AllGold.text = GameCoinUtil.ToQianFenHaoString (onedaygold);
				}
			}
			
			Title.text = ExlDataMgr.GetText (2000990);  

			Tips.text = ExlDataMgr.GetText(10551);
		}
	}
}
