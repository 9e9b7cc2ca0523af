/*
 * Fills a reward panel for month, week or permanent offers. InitPayPermanentGift sets the title,
 * tip visibility, table position and background by type, and CreateMonthPackage then adds one item
 * entry per "id:count" reward under the table, up to MaxCount. The background is loaded with
 * DownLoadAssetCallback, which loads it again once the matching asset finishes downloading.
 */
using UnityEngine;
using net_pb;
using System;
using LitJson;

public class PayPermanentGift : MonoBehaviour {

	public UILabel Title;

	public UITable table;

	private string CurBgRes = string.Empty;
	private GameObject  monthItemPrefab;

	public GameObject GoldObj;
	public UILabel GoldLAbel;

	public UILabel Tips;
	public UITexture Bg;

	/// <summary>
	/// Limit on the number of entries; week rewards with gold set it to 3.
	/// </summary>
	private int MaxCount = 6;

	private PayRewardEnum RewardType;

	public void InitPayPermanentGift(string Reward,string RewardPicShow,int Getgold,PayRewardEnum rewardtype)
	{
		GoldObj.SetActive (false);

		RewardType = rewardtype;

		if (Title != null)
		{
			if(rewardtype == PayRewardEnum.MonthReward)
			{
				Title.text = ExlDataMgr.GetText (2000468);

				Tips.gameObject.SetActive(false);
				table.transform.localPosition = new Vector3(85,0,0);

			}

			if(rewardtype == PayRewardEnum.WeekReward)
			{
				Title.text = ExlDataMgr.GetText (2000989);

				table.transform.localPosition = new Vector3(85,-13,0);


				Tips.gameObject.SetActive(true);

				// When gold is shown, at most three items are listed.
				if(Getgold > 0)
				{
					MaxCount = 3;

					GoldLAbel.text = GameCoinUtil.ToQianFenHaoString (Getgold);

					GoldObj.SetActive(true);
				}
			}

			if(rewardtype == PayRewardEnum.PermanentReward)
			{
				Tips.gameObject.SetActive(false);
				table.transform.localPosition = new Vector3(85,0,0);
				Title.text = ExlDataMgr.GetText (2000990);
			}

			if(Bg != null)
			{
				CurBgRes = RewardPicShow;
				Bg.mainTexture = GameAssetCache.LoadTexture (CurBgRes, true, true, true,true,true,null,DownLoadAssetCallback);
			}

		}

		CreateMonthPackage (Reward);
	}


	void CreateMonthPackage(string Reward)
	{
		if ((monthItemPrefab == null))
		{
			monthItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList", false, true, true);
		}
		
		if (monthItemPrefab == null)
		{
			return;
		}

		int count = 0;
		
		string[] rewardItem = Reward.Split(',');
		for (int i = 0; i < rewardItem.Length; i++)
		{
			if(count >= MaxCount)
			{
				break;
			}
			
			string[] items = rewardItem[i].Split(':');
			int itemid = int.Parse(items[0]);
			int itemCount = int.Parse(items[1]);

			// Ids 39 and 46 set the tip text, and any other id hides the tip and moves the table
			// to x 85, y 0; a 39 or 46 after that changes only the text of the hidden label.
			if(itemid == 39)
			{
				Tips.text = ExlDataMgr.GetText (2000993);
			}
			else if(itemid == 46)
			{
				Tips.text = ExlDataMgr.GetText (2000994);
			}
			else
			{
				Tips.gameObject.SetActive(false);
				table.transform.localPosition = new Vector3(85.0f,0,0);
			}

			GameObject obj = NGUITools.AddChild(table.gameObject, monthItemPrefab);
			obj.name = "PayPackage" + string.Format("{0:d3}", items[0]);
			
			PayActivityItemList item = obj.GetComponent<PayActivityItemList>();
			
			item.Init(itemid, itemCount);
			
			count ++;
		}
		
		table.Reposition();
	}


	/// <summary>
	/// The name is compared without regard to case and any other asset is ignored; "BG/Month"
	/// matches a current background of "bg/month".
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		if(string.IsNullOrEmpty(assetName))
			return;
		
		assetName = assetName.ToLower();
		
		if(CurBgRes.ToLower() == assetName)
		{
			Bg.mainTexture = GameAssetCache.LoadTexture (CurBgRes, true, true, true,true,true,null,DownLoadAssetCallback);
			return;
		}
	}

}
