using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one entry of the Resources table: one ResourceItem child per ResourcesDetail row whose
/// ResourcesId is the entry's ID. Each item belongs to a state (E_Normal, E_Attacking ...), and
/// SetActive(state, ...) shows or hides the items of that state.
/// </summary>
public class ResourceMgr : ComponentBase
{
	private List<ResourceItem> _ItemList = new List<ResourceItem>();

	private int _ResId = 0;

	private float _CurrScale = 0f;

	public int ResId
	{
		get { return _ResId; }
	}

	public bool Active
	{
		get { return this.gameObject.activeSelf; }
		set { this.gameObject.SetActive(value); }
	}

	public void SetRes(int resId, int depth = 0, int show = 1, EResourceState state = EResourceState.E_Normal)
	{
		SetRes(ExlDataMgr.ResourcesData.GetRowById(resId), depth, show, state);
	}

	/// <summary>
	/// Asking again for the entry already shown keeps its items; another entry replaces them.
	/// </summary>
	public void SetRes(ExlRow row, int depth, int show, EResourceState state)
	{
		if (row == null)
		{
			return;
		}
		int resId = (int)row.GetRowField(ExlField_Resources.ID);
		if (resId == _ResId && _ItemList.Count > 0)
		{
			return;
		}
		DestroyAll();
		_ResId = resId;
		ExlData detail = ExlDataMgr.ResourcesDetail;
		for (int i = 0; i < detail.GetRowCount(); i++)
		{
			ExlRow detailRow = detail.GetRowByIndex(i);
			if ((int)detailRow.GetRowField(ExlField_ResourcesDetail.ResourcesId) != resId)
			{
				continue;
			}
			ResourceItem item = CreateResItem();
			if (item == null)
			{
				continue;
			}
			item.ResId = resId;
			item.SetResource((int)detailRow.GetRowField(ExlField_ResourcesDetail.ID), depth, show, state);
			_ItemList.Add(item);
		}
	}

	public void SetResAndInit(int resId, int depth, EResourceState state)
	{
		SetResAndInit(ExlDataMgr.ResourcesData.GetRowById(resId), depth, state);
	}

	/// <summary>
	/// Like SetRes, then shows the items of the given state and hides the others.
	/// </summary>
	public void SetResAndInit(ExlRow row, int depth, EResourceState state)
	{
		SetRes(row, depth, 1, state);
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].Active = _ItemList[i]._ItemState == state;
		}
	}

	public void SetActive(EResourceState state, bool active)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			if (_ItemList[i]._ItemState == state)
			{
				_ItemList[i].Active = active;
			}
		}
	}

	public void SetResAllItemsActive(bool active)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].Active = active;
		}
	}

	public void PlayParticle()
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].ParticlePlay();
		}
	}

	public ResourceItem GetResItemByResName(string resName)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			if (_ItemList[i]._PrefabName == resName)
			{
				return _ItemList[i];
			}
		}
		return null;
	}

	public void SetDepth(int depth)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].SetDepth(depth);
		}
	}

	public void SetColor(Color color)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].SetColor(color);
		}
	}

	public float GetCurrScale()
	{
		return _CurrScale;
	}

	public void SetScale(float scale)
	{
		_CurrScale = scale;
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].SetScale(scale);
		}
	}

	public void SetRotation(float rotation)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].SetRotation(rotation);
		}
	}

	public void SetResItemRotation(Vector3 angle)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].SetRotationV(angle);
		}
	}

	public void SetCanRotation(bool value)
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			if (_ItemList[i].RotationControl != null)
			{
				_ItemList[i].RotationControl.CanRotation = value;
			}
		}
	}

	/// <summary>
	/// Faces the items one way or the other: FResourceDir.RightDir or LeftDir.
	/// </summary>
	public void SetDir(Vector3 dir)
	{
		this.transform.localScale = dir;
	}

	public void DestroyAll()
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			if (_ItemList[i] != null)
			{
				_ItemList[i].DestroyAll();
			}
		}
		_ItemList.Clear();
		_ResId = 0;
	}

	private ResourceItem CreateResItem()
	{
		GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceItem", false) as GameObject;
		if (prefab == null)
		{
			return null;
		}
		GameObject item = NGUITools.AddChild(gameObject, prefab);
		return item.GetComponent<ResourceItem>();
	}
}
