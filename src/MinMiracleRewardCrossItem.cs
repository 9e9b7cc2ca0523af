/*
 * Lays out one row of small reward items. InItRewardCross hides every slot in ParentArr. Then, for
 * each reward, it shows the slot at the same index and replaces that slot's content with a fresh
 * item built from the small-item prefab loaded in OnEnable.
 */
using UnityEngine;

public class MinMiracleRewardCrossItem : MonoBehaviour
{
	public GameObject OneParent;

	public GameObject TwoParent;

	public GameObject ThreeParent;

	public GameObject FourParent;

	public GameObject[] ParentArr;

	private GameObject minRewardObj;

	private void OnEnable()
	{
		minRewardObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/MinMiracle/MinMiracleRewardMinItem");
	}

	public void InItRewardCross(string[] RewardStrArr, string[] RewardNumArr, string[] RewardEffectArr)
	{
		string[] itemIds = RewardStrArr;
		string[] itemCounts = RewardNumArr;
		string[] effectFlags = RewardEffectArr;
		int rewardCount = RewardStrArr.Length;
		for (int i = 0; i < ParentArr.Length; i++)
		{
			ParentArr[i].SetActive(value: false);
		}
		// The id, count and effect arrays are read by the same index, and there must be no more
		// rewards than slots in ParentArr.
		for (int j = 0; j < rewardCount; j++)
		{
			ParentArr[j].SetActive(value: true);
			InstanceNormalObj(ParentArr[j], minRewardObj, int.Parse(itemIds[j]), int.Parse(itemCounts[j]), int.Parse(effectFlags[j]), ismin: true);
		}
	}

	private void InstanceNormalObj(GameObject parent, GameObject child, int itemId, int Num, int effectFlag = 0, bool ismin = false)
	{
		NGUITools.ClearChildren(parent.transform, true);
		MinMiracleRewardItem rewardItem = NGUITools.AddChild(parent, child).GetComponent<MinMiracleRewardItem>();
		bool isEffect = false;
		// Only an effect flag of exactly 1 turns the item's effect on.
		isEffect = ((effectFlag == 1) ? true : false);
		if (rewardItem != null)
		{
			rewardItem.InitReward(itemId, Num, isEffect, ismin);
		}
	}
}
