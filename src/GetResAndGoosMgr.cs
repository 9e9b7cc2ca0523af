using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Shows what the player has just got: the popup of several rewards (ItemMores, its slots pooled in
/// MoreItems), the one after a battle (ItemMoresForBattle) and the single item that flies in
/// (SingObject, one at a time). Popups are built once from Prefabs/Items on the MyUI camera and
/// reused; without the prefab nothing is shown.
/// </summary>
public class GetResAndGoosMgr : Singleton<GetResAndGoosMgr>
{
	public List<ItemEffects> MoreItems;

	public List<ItemEffectsForBattle> MoreItemsForBattle;

	public ItemMores SingItemMore;

	public ItemMoresForBattle SingItemMoreForBattle;

	public GameObject SingObject;

	private static GameObject AddToUI(string prefabPath)
	{
		GameObject prefab = GameAssetCache.LoadPrefab(prefabPath, false, true) as GameObject;
		if (prefab == null)
		{
			GameDebug.Log("GetResAndGoosMgr: no prefab " + prefabPath);
			return null;
		}
		return NGUITools.AddChild(NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject, prefab);
	}

	/// <summary>
	/// The rewards popup, opened after delay seconds at the given scale; with isLive it hides itself
	/// after 1.5 s.
	/// </summary>
	public void ItemUpDate(List<PBReward> rewards, float delay = 0f, bool isLive = false, float scale = 1f)
	{
		if (SingItemMore == null)
		{
			GameObject go = AddToUI("Prefabs/Items/ItemMores");
			if (go == null)
			{
				return;
			}
			SingItemMore = go.GetComponent<ItemMores>();
		}
		SingItemMore.isLive = isLive;
		SingItemMore.transform.localScale = Vector3.one * scale;
		SingItemMore.gameObject.SetActive(true);
		SingItemMore.StartCoroutine(OpenItemMores(rewards, delay));
	}

	private IEnumerator OpenItemMores(List<PBReward> rewards, float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		SingItemMore.ItemInit(rewards, GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffects") as GameObject);
	}

	/// <summary>
	/// The rewards popup after a battle.
	/// </summary>
	public void ItemUpDateForBattle(List<PBReward> rewards)
	{
		if (SingItemMoreForBattle == null)
		{
			GameObject go = AddToUI("Prefabs/Items/ItemMoresForBattle");
			if (go == null)
			{
				return;
			}
			SingItemMoreForBattle = go.GetComponent<ItemMoresForBattle>();
		}
		SingItemMoreForBattle.gameObject.SetActive(true);
		SingItemMoreForBattle.ItemInit(rewards);
	}

	/// <summary>
	/// One item of the item table flying in under parent at pos; when it ends, prentObj (if
	/// active) gets "UpdateItemList".
	/// </summary>
	public void ShowItemEffect(Transform parent, Transform pos, int itemId, int num = 1, GameObject prentObj = null)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
		if (row == null)
		{
			return;
		}
		ShowSingle(parent, pos, itemId, num, GameAssetCache.GetQualityFrameTexture((int)row.GetRowField(ExlField_Item.ItemQuality)), row.GetRowField(ExlField_Item.Res).ToString(), prentObj);
	}

	/// <summary>
	/// One carrier equipment flying in, with its quality frame and icon.
	/// </summary>
	public void ShowCVEquipEffect(Transform parent, Transform pos, int equipId)
	{
		ShowSingle(parent, pos, equipId, 1, GameAssetCache.GetQualityFrameTexture(ExlField_CVEquipment.GetQualityById(equipId)), ExlField_CVEquipment.GetIconById(equipId), null);
	}

	private void ShowSingle(Transform parent, Transform pos, int id, int num, string bgName, string iconName, GameObject prentObj)
	{
		GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffects") as GameObject;
		if (prefab == null)
		{
			return;
		}
		if (SingObject != null)
		{
			Object.Destroy(SingObject);
		}
		SingObject = NGUITools.AddChild(parent.gameObject, prefab);
		SingObject.transform.position = pos.position;
		ItemEffects effect = SingObject.GetComponent<ItemEffects>();
		PBReward reward = new PBReward();
		reward.type = (int)PBRewardType.REWARD_TYPE_ITEM;
		reward.arg1 = id;
		reward.arg2 = num;
		effect.ItemReward = reward;
		effect.EffectsItemId = id;
		effect.BgSpName = bgName;
		effect.IconTxName = iconName;
		effect.SinlgeInit(0f, false, false, prentObj);
	}
}
