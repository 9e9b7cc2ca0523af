/*
 * Shows up to nine reward items as effect objects kept in the GetResAndGoosMgr singleton's
 * MoreItems list, which is reused across calls. ItemInit stores the rewards and prefab and lays
 * out the items through SetItemInfo. It then schedules ShowMoresEffect and ColseMore by name, at
 * effPlayStart and effPlayEnd seconds, to switch each item's EffectObj on and off. When
 * uiAnimationCtrl is set, its one-shot animation ends by calling PrenSetActive, which hides
 * PrentGameObject. OnDestroy destroys the pooled objects.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

[System.Serializable]
public class ItemStruct
{
	public GameObject[] PosArr;
}

[ExecuteInEditMode]
public class ItemMores : MonoBehaviour
{
	public ItemStruct[] ItemEffectPosArr;
	public GameObject IconMain;
	public UIAnimationCtrl uiAnimationCtrl;
	public string BgSpName;
	public string IconTxName;
	/// <summary>
	/// Prefab cloned for each pooled item; set by ItemInit before SetItemInfo reads it.
	/// </summary>
	private GameObject _Pre;
	List<PBReward> _ItemLists = null;
	public GameObject PrentGameObject;
	public GameObject InitVecObje= null;
	Vector3 _oldPos = Vector3.zero;
	Vector3 _oldSca = Vector3.zero;
	/// <summary>
	/// Set only once ItemInit has saved InitVecObje's transform, so OnDisable never writes back the
	/// initial zero vectors.
	/// </summary>
	bool _hasOldTransform = false;
	[SerializeField] public float effPlayStart;
	[SerializeField] public float effPlayEnd;
	[SerializeField] public float chindSurvive;
	public bool isLive;
	void ShowMoresEffect()
	{
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItems != null)
		{
			for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count; i++)
			{
				if (Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.activeSelf == false)
				{
					Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.SetActive(true);
				}
			}
		}
	}
	void ColseMore()
	{
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItems != null)
		{
			for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count; i++)
			{
				if (Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.activeSelf == true)
				{
					Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.SetActive(false);
				}
			}
		}
	}
	public void ItemInit(List<PBReward> ItemLists, GameObject Pre)
	{
		_ItemLists = ItemLists;
		_Pre = Pre;
		SetItemInfo();
		// Invoke finds methods by name, so renaming ShowMoresEffect, ColseMore, TimeToLive or
		// PrenSetActive silently breaks these calls.
		Invoke("ShowMoresEffect", effPlayStart);
		Invoke("ColseMore", effPlayEnd);
		if (uiAnimationCtrl != null)
		{
			// InitVecObje is read only in this branch, so it must be assigned whenever
			// uiAnimationCtrl is.
			_oldPos = InitVecObje.transform.localPosition;
			_oldSca = InitVecObje.transform.localScale;
			_hasOldTransform = true;
			uiAnimationCtrl.IsLoop = false;
			uiAnimationCtrl.Play();
			// A new one-entry callback list replaces any earlier one and calls PrenSetActive on
			// this object at TotalTime, when the animation ends.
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
		// Drops every pending Invoke on this component, including effect toggles and TimeToLive
		// that have not fired yet.
		this.CancelInvoke();
		if (PrentGameObject.activeSelf == true)
		{
			PrentGameObject.SetActive(false);
		}
	}

	void SetItemInfo()
	{
		// This is scheduled before the empty check, so a live instance hides itself after 1.5
		// seconds even when there are no rewards.
		if(isLive)
		Invoke("TimeToLive",1.5f);
		
		int Len = _ItemLists.Count;
		// 如果当前没有可刷新的东西则直接返回
		if (Len == 0) return;

		if (Singleton<GetResAndGoosMgr>.Instance.SingItemMore != null)
		{
			Singleton<GetResAndGoosMgr>.Instance.SingItemMore.gameObject.SetActive(true);
		}
		if(Len > 9)
		{
			Len = 9;
		}
		// The pool is created on first use and topped up when more rewards than pooled objects
		// arrive. Only OnDestroy empties it.
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItems == null)
		{
			Singleton<GetResAndGoosMgr>.Instance.MoreItems = new List<ItemEffects>();
			if(Len > 0)
			{
				for(int i = 0; i < Len; i++)
				{
					ItemEffects ObjComponet = NGUITools.AddChild(gameObject,_Pre).GetComponent<ItemEffects>();
					ObjComponet.BtendTime = chindSurvive;
					Singleton<GetResAndGoosMgr>.Instance.MoreItems.Add(ObjComponet);
				}
			}
		} 
		else if (_ItemLists.Count > Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count)
		{
			int CList = Len - Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count;
			for (int i = 0; i < CList; i++)
			{
				ItemEffects ObjComponet = NGUITools.AddChild(gameObject, _Pre).GetComponent<ItemEffects>();
				ObjComponet.BtendTime = chindSurvive;
				Singleton<GetResAndGoosMgr>.Instance.MoreItems.Add(ObjComponet);
			}
		}

		for (int i = 0; i < Len; i ++ )
		{
			Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].BtendTime = chindSurvive;
			ExlRow item = ExlDataMgr.Item.GetRowById((int)_ItemLists[i].arg1);
			if (item == null)
			{
				continue;
			}
			Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].ItemReward = _ItemLists[i]; 
			// Layout entry Len-1 holds the slots for a batch of Len items. For example, 4 rewards
			// use ItemEffectPosArr[3].PosArr[0..3], so each count up to nine needs an entry with
			// that many positions.
			Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].gameObject.transform.localPosition = ItemEffectPosArr[Len - 1].PosArr[i].transform.localPosition;
			
			if (item != null)
			{
				Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectsItemId = (int)_ItemLists[i].arg1;
				Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].BgSpName = GameAssetCache.GetQualityFrameTexture((int)item.GetRowField(ExlField_Item.ItemQuality));
				Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].IconTxName = item.GetRowField(ExlField_Item.Res).ToString();
				
			} 
			Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].SinlgeInit(chindSurvive, false, false, null, false);
			Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].gameObject.SetActive(true);
			Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].SinlgeInit(chindSurvive, false, false, null ,false);
		}
	}

	void OnDisable()
	{
		if (InitVecObje == null || !_hasOldTransform)
		{
			return;
		}
		InitVecObje.gameObject.transform.localPosition = _oldPos;
		InitVecObje.gameObject.transform.localScale = _oldSca;
	}
	void OnDestroy()
	{
		if (Singleton<GetResAndGoosMgr>.Instance.MoreItems != null)
		{
			for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count; i++)
			{
				// The list is reset to null after the objects are destroyed, so the next
				// SetItemInfo builds a new pool from the prefab.
				GameObject.DestroyImmediate(Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].gameObject);
			}
			Singleton<GetResAndGoosMgr>.Instance.MoreItems = null;
		}
	}
	void TimeToLive()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
		
}
