/*
 * Builds a fresh set of up to nine battle reward items each time ItemInit runs. The previous
 * objects in the singleton's MoreItemsForBattle list are destroyed, and new ones are cloned from
 * one of two loaded prefabs. Each item is parented to a layout slot and filled from the item
 * table. As in ItemMores, named Invoke calls toggle the effect children, and the one-shot
 * animation ends in PrenSetActive, which here also destroys the items.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

[ExecuteInEditMode]
public class ItemMoresForBattle : MonoBehaviour
{
	public ItemStruct[] ItemEffectPosArr;
	public UIAnimationCtrl uiAnimationCtrl;

	private GameObject EffectUp;
	private GameObject EffectDown;

	List<PBReward> _ItemLists = null;

	public GameObject PrentGameObject;

	[SerializeField] public float effPlayStart;
	[SerializeField] public float effPlayEnd;
	[SerializeField] public float chindSurvive;

	Vector3 _oldPos = Vector3.zero;
	Vector3 _oldSca = Vector3.zero;

	void ShowMoresEffect()
	{
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle != null)
		{
			for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Count; i++)
			{
				if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.activeSelf == false)
				{
					Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.SetActive(true);
				}
			}
		}
	}

	void ColseMore()
	{
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle != null)
		{
			for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Count; i++)
			{
				if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.activeSelf == true)
				{
					Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.SetActive(false);
				}
			}
		}
	}

	public void ItemInit(List<PBReward> ItemLists)
	{
		// Both prefabs are loaded on every ItemInit, before SetItemInfo clones them.
		EffectUp = GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffectsUp", false, true) as GameObject;
		EffectDown = GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffectsDown", false, true) as GameObject;
		_ItemLists = ItemLists;
		SetItemInfo();
		Invoke("ShowMoresEffect", effPlayStart);
		Invoke("ColseMore", effPlayEnd);
		if (uiAnimationCtrl != null)
		{
			uiAnimationCtrl.InitUIAnimations();
			// The animation is re-initialised and its depth re-applied before it plays. It is then
			// given one callback that calls PrenSetActive at TotalTime.
			uiAnimationCtrl.SetDepth(uiAnimationCtrl.depth);
			uiAnimationCtrl.IsLoop = false;
			uiAnimationCtrl.Play();
			uiAnimationCtrl.CallbackList = new UIAnimationCallback[1];
			uiAnimationCtrl.CallbackList[0] = new UIAnimationCallback();
			uiAnimationCtrl.CallbackList[0]._CallbackTime = uiAnimationCtrl.TotalTime;
			uiAnimationCtrl.CallbackList[0]._CallbackFunction = "PrenSetActive";
			uiAnimationCtrl.CallbackList[0]._CallbackTarget = this.gameObject;
		}
	}

	public void PrenSetActive()
	{
		uiAnimationCtrl.Stop();
		this.CancelInvoke();
		if (PrentGameObject.activeSelf == true)
		{
			PrentGameObject.SetActive(false);
		}
		DestroyItemObjes();
	}

	void SetItemInfo()
	{
		int Len = _ItemLists.Count;
		// 如果当前没有可刷新的东西则直接返回
		if (Len == 0) return;

		if (Singleton<GetResAndGoosMgr>.Instance.SingItemMoreForBattle != null)
		{
			Singleton<GetResAndGoosMgr>.Instance.SingItemMoreForBattle.gameObject.SetActive(true);
		}
		if (Len > 9)
		{
			Len = 9;
		}
		// Old objects are destroyed before the list is replaced, so repeated calls do not stack
		// items.
		DestroyItemObjes();
		Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle = new List<ItemEffectsForBattle>();
		for (int i = 0; i < Len; i++)
		{
			// Rewards of type 7 use the down prefab and carry their item id in arg1. Other types
			// use the up prefab and take their id from GetItemId.
			ItemEffectsForBattle ObjComponet = NGUITools.AddChild(gameObject, (_ItemLists[i].type == 7) ? EffectDown : EffectUp)
				.GetComponent<ItemEffectsForBattle>();
			ObjComponet.BtendTime = chindSurvive;
			int itemId = (_ItemLists[i].type == 7) ? (int)_ItemLists[i].arg1 : GetItemId(_ItemLists[i].type);
			ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
			// Rewards with no row in the item table are skipped and are not added to
			// MoreItemsForBattle.
			if (item == null)
			{
				continue;
			}
			ObjComponet.ItemReward = _ItemLists[i];
			// The item is placed exactly on its slot by parenting it there and resetting local
			// position, scale and rotation. The slot set depends on the count: 3 items use
			// ItemEffectPosArr[2].PosArr[0..2].
			ObjComponet.gameObject.transform.parent = ItemEffectPosArr[Len - 1].PosArr[i].transform;
			ObjComponet.gameObject.transform.localPosition = Vector3.zero;
			ObjComponet.gameObject.transform.localScale = Vector3.one;
			ObjComponet.gameObject.transform.localRotation = Quaternion.identity;
			ObjComponet.EffectsItemId = itemId;
			ObjComponet.BgSpName = GameAssetCache.GetQualityPath((int)item.GetRowField(ExlField_Item.ItemQuality));
			ObjComponet.IconTxName = item.GetRowField(ExlField_Item.Res).ToString();
			ObjComponet.SinlgeInit(chindSurvive, false, false, null);
			ObjComponet.gameObject.SetActive(true);
			ObjComponet.SinlgeInit(chindSurvive, false, false, null);
			Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Add(ObjComponet);
		}
	}

	/// <summary>
	/// Maps reward types 1 to 4 to fixed item ids; any other type gives -1.
	/// </summary>
	private int GetItemId(int type)
	{
		if (type == 1) return 10001;
		if (type == 2) return 10002;
		if (type == 3) return 10003;
		if (type == 4) return 10004;
		return -1;
	}

	void OnDisable()
	{	
	}

	void DestroyItemObjes()
	{
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle != null)
		{
			for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Count; i++)
			{
				GameObject.DestroyImmediate(Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].gameObject);
			}
			// Once the list is null, later calls skip the loop until SetItemInfo creates a new
			// list.
			Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle = null;
		}
	}

	void OnDestroy()
	{
		DestroyItemObjes();
	}
}
