/*
 * Fills the reward panel of a small wonder from a PBRss record. InitMiracleRewardRss stores the
 * record and calls SetInfo, which reads the wonder's MinWonder and WorldBuilding rows to fill the
 * header and both reward areas. The owner name and state text are set next. Special rewards reuse
 * pooled big items under OneSpecialObj, while common rewards are laid out in rows of four cross
 * items under minItem. Update refreshes the countdown label every frame from the same stored
 * record.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class MinMiracleReward : ComponentBase
{
	private PBRss pbRss;

	private GameObject _RewardBigItem;

	private GameObject _RewardCrossItem;

	private ExlRow _itemRow;

	public UITable OneSpecialObj;

	public GameObject TableAnchor;

	public UITable minItem;

	public UITable SpecialRewardTable;

	public MinMiracleRewardHeard mirHeard;

	private ExlRow minMiracleRow;

	private string MinMiracleStrctStr;

	private float InTime;

	private List<MinMiracleRewardItem> totallist = new List<MinMiracleRewardItem>();

	/// <summary>
	/// Passing null skips SetInfo and the header text, and Update then changes nothing.
	/// </summary>
	public void InitMiracleRewardRss(PBRss pb = null)
	{
		pbRss = pb;
		InitSetInfo();
	}

	private void OnEnable()
	{
		// The item prefabs are loaded here, so the object must have been enabled before SetInfo
		// builds any reward items.
		_RewardBigItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/MinMiracle/MinMiracleRewardBigItem");
		_RewardCrossItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/MinMiracle/MinMiracleRewardCrossItem");
	}

	private void InitSetInfo()
	{
		if (pbRss != null)
		{
			SetInfo(pbRss.wonderId);
		}
		SetMinMiracleShowInfo();
	}

	private void SetInfo(int minMiracleID = 0)
	{
		// An id with no MinWonder row leaves both reward areas untouched, but the panel is still
		// repositioned and toggled.
		minMiracleRow = ExlDataMgr.MinWonder.GetRowById(minMiracleID);
		ExlRow rowById = ExlDataMgr.WorldBuilding.GetRowById(minMiracleID);
		if (minMiracleRow != null)
		{
			if (mirHeard != null && rowById != null)
			{
				mirHeard.InitHerd(minMiracleRow, rowById);
			}
			string idsText = minMiracleRow.GetRowField(ExlField_MinWonder.SpecialReward_ID).ToString();
			string countsText = minMiracleRow.GetRowField(ExlField_MinWonder.SpecialReward_Num).ToString();
			// Id and count fields are parallel '|' lists whose entries match by index. An empty
			// field splits into one empty string, which int.Parse rejects.
			string[] rewardStrArr = idsText.Split('|');
			string[] rewardNumArr = countsText.Split('|');
			SetSpecialReward(rewardStrArr, rewardNumArr);
			idsText = minMiracleRow.GetRowField(ExlField_MinWonder.Reward_ID).ToString();
			countsText = minMiracleRow.GetRowField(ExlField_MinWonder.Reward_Num).ToString();
			string effectsText = minMiracleRow.GetRowField(ExlField_MinWonder.Reward_Eff).ToString();
			rewardStrArr = idsText.Split('|');
			rewardNumArr = countsText.Split('|');
			string[] rewardEffectArr = effectsText.Split('|');
			SetCommonReward(rewardStrArr, rewardNumArr, rewardEffectArr);
		}
		SpecialRewardTable.Reposition();
		// Turning the object off and on runs OnDisable and OnEnable again on this object and its
		// active children, which reloads the prefabs held in the item fields.
		base.gameObject.SetActive(value: false);
		base.gameObject.SetActive(value: true);
	}

	private void SetSpecialReward(string[] RewardStrArr, string[] RewardNumArr)
	{
		string[] itemIds = RewardStrArr;
		string[] itemCounts = RewardNumArr;
		// Hiding every child marks all pooled items as free, so GetFreeObj hands them out again
		// from the start of the pool.
		for (int i = 0; i < OneSpecialObj.transform.childCount; i++)
		{
			OneSpecialObj.transform.GetChild(i).gameObject.SetActive(value: false);
		}
		TableAnchor.SetActive(value: true);
		int itemNumber = 1;
		for (int j = 0; j < itemIds.Length; j++)
		{
			MinMiracleRewardItem freeObj = GetFreeObj();
			freeObj.gameObject.name = "Item" + itemNumber;
			freeObj.InitReward(int.Parse(itemIds[j]), int.Parse(itemCounts[j]), false, false);
			itemNumber++;
		}
		OneSpecialObj.RepositionLate();
	}

	public MinMiracleRewardItem GetFreeObj()
	{
		// The first inactive pooled item is reused; only when none is free is a new one made from
		// the big-item prefab and added to the pool.
		for (int i = 0; i < totallist.Count; i++)
		{
			if (totallist[i] != null && !totallist[i].gameObject.activeSelf)
			{
				totallist[i].gameObject.SetActive(value: true);
				return totallist[i];
			}
		}
		GameObject gameObject = NGUITools.AddChild(OneSpecialObj.gameObject, _RewardBigItem);
		MinMiracleRewardItem rewardItem = gameObject.GetComponent<MinMiracleRewardItem>();
		totallist.Add(rewardItem);
		return rewardItem;
	}

	private void SetCommonReward(string[] RewardStrArr, string[] RewardNumArr, string[] RewardEffectArr)
	{
		string[] itemIds = RewardStrArr;
		string[] itemCounts = RewardNumArr;
		string[] effectFlags = RewardEffectArr;
		// For 10 rewards rowCount is 3. Rows 0 and 1 take 4 items each. Row 2 starts at index 8,
		// finds lastIndex 11 past the end, and takes 10 - 8 = 2.
		int rowCount = Mathf.CeilToInt(itemIds.Length / 4f);
		List<MinMiracleRewardCrossItem> list = CloneInner<MinMiracleRewardCrossItem>(minItem, rowCount, _RewardCrossItem);
		for (int i = 0; i < rowCount; i++)
		{
			int firstIndex = i * 4;
			int lastIndex = firstIndex + 3;
			int countInRow = 0;
			countInRow = ((lastIndex < itemIds.Length) ? 4 : (itemIds.Length - firstIndex));
			string[] rowItemIds = new string[countInRow];
			string[] rowItemCounts = new string[countInRow];
			string[] rowEffectFlags = new string[countInRow];
			int slot = 0;
			for (int j = firstIndex; j < firstIndex + countInRow; j++)
			{
				rowItemIds[slot] = RewardStrArr[j];
				rowItemCounts[slot] = RewardNumArr[j];
				rowEffectFlags[slot] = RewardEffectArr[j];
				slot++;
			}
			MinMiracleRewardCrossItem minMiracleRewardCrossItem = list[i];
			minMiracleRewardCrossItem.gameObject.transform.name = "MinMiracleRewardCrossItem00" + (i + 1);
			minMiracleRewardCrossItem.InItRewardCross(rowItemIds, rowItemCounts, rowEffectFlags);
		}
		// The reposition is queued through CallDelay with zero delay rather than run at once.
		CallDelay(delegate
		{
			minItem.Reposition();
		}, 0f);
	}

	public void ClickSpecialDown()
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000175), base.gameObject, new Vector3(-50f, 120f, 0f));
	}

	public void ClickSpecialsUp()
	{
		DesTipMgr.CloseTip();
	}

	public void ClickCommonRewardDown()
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000176), base.gameObject, new Vector3(-50f, -150f, 0f));
	}

	public void ClickCommonRewardUp()
	{
		DesTipMgr.CloseTip();
	}

	private void Update()
	{
		SetMinMiracleShowUpdate();
	}

	private void SetMinMiracleShowInfo()
	{
		if (pbRss == null)
		{
			return;
		}
		// The owner line is blank without a role name, the plain name without a tag, and
		// "(TAG)Name" otherwise.
		if (pbRss.roleName == string.Empty)
		{
			mirHeard.minMiraclePlayer.text = string.Empty;
		}
		else if (pbRss.allianceTag == string.Empty)
		{
			mirHeard.minMiraclePlayer.text = pbRss.roleName;
		}
		else
		{
			mirHeard.minMiraclePlayer.text = "(" + pbRss.allianceTag + ")" + pbRss.roleName;
		}
		// States 3, 7 and 8 show in red and state 6 in green; any other state keeps the previous
		// text and colour.
		if (pbRss.state == 3)
		{
			mirHeard.minMiracleStract.color = Color.red;
			MinMiracleStrctStr = ExlDataMgr.GetText(2000184);
		}
		else if (pbRss.state == 8)
		{
			mirHeard.minMiracleStract.color = Color.red;
			MinMiracleStrctStr = "关闭中";
		}
		else if (pbRss.state == 7)
		{
			mirHeard.minMiracleStract.color = Color.red;
			MinMiracleStrctStr = ExlDataMgr.GetText(2000185);
		}
		else if (pbRss.state == 6)
		{
			mirHeard.minMiracleStract.color = Color.green;
			MinMiracleStrctStr = ExlDataMgr.GetText(2000183);
		}
		mirHeard.minMiracleStract.text = MinMiracleStrctStr;
	}

	private void SetMinMiracleShowUpdate()
	{
		if (pbRss != null)
		{
			if (pbRss.allianceId == 0L)
			{
				// With no owning alliance the countdown runs to wonderNextOpenTime, held in
				// seconds. With 1000 there and a server time of 940000 ms, 1000 - 940 minus the
				// frame time truncates to 59.
				int openSecondsLeft = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeMilliseconds() / 1000 - RealTime.deltaTime);
				if (openSecondsLeft <= 0)
				{
					openSecondsLeft = 0;
					mirHeard.minMiracleTime.text = string.Empty;
				}
				else
				{
					mirHeard.minMiracleTime.text = DateTimeExtend.ToDayHourMinuteSecondString(openSecondsLeft);
				}
			}
			else if (pbRss.state == 6 || pbRss.state == 7)
			{
				int nextOpenSecondsLeft = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeMilliseconds() / 1000 - RealTime.deltaTime);
				if (nextOpenSecondsLeft <= 0)
				{
					mirHeard.minMiracleTime.text = string.Empty;
				}
				else
				{
					mirHeard.minMiracleTime.text = DateTimeExtend.ToDayHourMinuteSecondString(nextOpenSecondsLeft);
				}
			}
			else if (pbRss.state == 3)
			{
				InTime += RealTime.deltaTime;
				// In state 3 the target time and the server time are both in milliseconds, so
				// their difference is divided by 1000.
				int targetSecondsLeft = (int)((World.Instance.GetTargetTimeForPBRss(pbRss) - Game.GetServerTimeMilliseconds()) / 1000);
				if (targetSecondsLeft <= 0)
				{
					targetSecondsLeft = 0;
					mirHeard.minMiracleTime.text = string.Empty;
				}
				else
				{
					mirHeard.minMiracleTime.text = DateTimeExtend.ToDayHourMinuteSecondString(targetSecondsLeft);
				}
			}
		}
	}
}
