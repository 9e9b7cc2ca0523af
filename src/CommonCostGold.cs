/*
 * Shows a cost either as one number or, when the values differ, as an old and a new number.
 * AddCostGold hides a caller's label and reuses or creates one CommonCostGold next to it.
 */
using UnityEngine;

public class CommonCostGold : MonoBehaviour
{
	[SerializeField]
	public UILabel OneGoldLabel;

	[SerializeField]
	public GameObject TwoGoldObj;

	[SerializeField]
	public UILabel OldGoldLabel;

	[SerializeField]
	public UILabel NewGoldLabel;

	private void InitCommonCostGold(int OldCostGold, int NewGold)
	{
		// Exactly one display is active. Equal values show only OneGoldLabel. For example, 100 and
		// 80 show TwoGoldObj with "100" and "80".
		this.OneGoldLabel.gameObject.SetActive(OldCostGold == NewGold);
		this.TwoGoldObj.SetActive(OldCostGold != NewGold);
		this.OldGoldLabel.text = GameCoinUtil.ToQianFenHaoString(OldCostGold);
		this.NewGoldLabel.text = GameCoinUtil.ToQianFenHaoString(NewGold);
		this.OneGoldLabel.text = GameCoinUtil.ToQianFenHaoString(NewGold);
	}

	public static void AddCostGold(UILabel OrialLabel, int OldCostGold, int NewGold, Vector3 v3)
	{
		if (OrialLabel == null)
		{
			return;
		}
		OrialLabel.text = string.Empty;
		OrialLabel.enabled = false;
		GameObject parentObj = OrialLabel.transform.parent.gameObject;
		// Searching the parent's subtree reuses an earlier instance, so repeated calls update one
		// display instead of adding copies. v3 positions only a newly created instance.
		CommonCostGold commonCostGold = parentObj.GetComponentInChildren<CommonCostGold>();
		if (commonCostGold == null)
		{
			GameObject costGoldPrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonCostGold", false, true, true, null) as GameObject;
			if (costGoldPrefab != null)
			{
				GameObject costGoldObj = NGUITools.AddChild(parentObj, costGoldPrefab);
				costGoldObj.transform.localPosition = v3;
				commonCostGold = costGoldObj.GetComponent<CommonCostGold>();
			}
		}
		if (commonCostGold != null)
		{
			commonCostGold.InitCommonCostGold(OldCostGold, NewGold);
		}
	}
}
