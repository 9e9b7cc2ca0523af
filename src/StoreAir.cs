/*
 * Places a StoreAir prefab under a parent at a given height, shows the store refresh countdown and
 * fills its AirUI from a SaleRandom row. The countdown restarts from StoreMgr on every OnEnable,
 * and InitStoreAir builds a one-unit item that expires when that countdown ends.
 */
using System.Collections;
using UnityEngine;

public class StoreAir : MonoBehaviour
{
	public AirChipItemBigList AirUI;

	public UILabel CountDownLabel;

	public static StoreAir AddStoreAir(GameObject parent, float y)
	{
		GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Store/StoreAir", false, true, true, null);
		GameObject obj = NGUITools.AddChild(parent, go);
		obj.transform.localPosition = new Vector3(0f, y, 0f);
		return obj.GetComponent<StoreAir>();
	}

	private void OnEnable()
	{
		SetRefreshTime();
	}

	private void SetRefreshTime()
	{
		StartCoroutine(CountSeconds());
	}

	/// <summary>
	/// The loop never exits. It stops subtracting once seconds go below zero and runs until the
	/// object is disabled.
	/// </summary>
	private IEnumerator CountSeconds()
	{
		float seconds = Game.StoreMgr.GetCountDown();
		while (true)
		{
			if (seconds >= 0f)
			{
				seconds -= RealTime.deltaTime;
			}
			if ((bool)CountDownLabel)
			{
				CountDownLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)seconds);
			}
			yield return 0;
		}
	}

	public void InitStoreAir(ExlRow line)
	{
		int itemId = (int)line.GetRowField(ExlField_SaleRandom.Item_ID);
		ExlRow rowById = ExlDataMgr.AirPlaneMake.GetRowById(itemId);
		net_pb.PBItem pBItem = new net_pb.PBItem();
		pBItem.item_id = itemId;
		pBItem.num = 1;
		// Expiry is the server time in seconds plus the remaining countdown.
		pBItem.destroy_time = (int)(Game.GetServerTimeMilliseconds() / 1000 + Game.StoreMgr.GetCountDown());
		int currencyNum = (int)line.GetRowField(ExlField_SaleRandom.Cost);
		int curTableID = (int)line.GetRowField(ExlField_SaleRandom.ID);
		int currencyNumOriginal = (int)line.GetRowField(ExlField_SaleRandom.Qrginal_Cost);
		int currencyType = (int)line.GetRowField(ExlField_SaleRandom.currency);
		AirUI.InitAirChipItemBig(pBItem, rowById, itemId, curTableID, currencyNum, currencyNumOriginal, currencyType);
	}
}
