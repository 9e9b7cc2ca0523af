/*
 * Rebuilds a UITable of gift-choice rows for the promote pay id in slot 7. It clears the old
 * children, loads the row prefab once and caches it, adds one row per non-null entry and then
 * repositions the table. An id of 0 or less returns before anything is cleared.
 */
using System.Collections.Generic;
using UnityEngine;


public class PayActivityGiftChooseDetail : MonoBehaviour
{
	public void Init()
	{
		int promotePayId = Game.PayMsg.GetPromotePayID(7);
		if (promotePayId <= 0)
		{
			return;
		}
		if (this.TableParent.transform.childCount > 0)
		{
			NGUITools.ClearChildren(this.TableParent.transform, false);
		}
		List<ExlRow> entryListsByType = ExlField_PromoteGiftContent.GetEntryListsByType(promotePayId);
		if (this.giftListPrefab == null)
		{
			this.giftListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityGiftChooseList", false, true, true, null);
		}
		for (int i = 0; i < entryListsByType.Count; i++)
		{
			if (entryListsByType[i] != null)
			{
				GameObject gameObject = NGUITools.AddChild(this.TableParent.gameObject, this.giftListPrefab);
				PayActivityGiftChooseList giftList = gameObject.GetComponent<PayActivityGiftChooseList>();
				giftList.Init(entryListsByType[i]);
			}
		}
		this.TableParent.Reposition();
	}

	public UITable TableParent;

	private GameObject giftListPrefab;
}
