/*
 * Shows one resource or item slot with an icon and a count, and hides itself when the amount is 0
 * or less. InitCommonGetResItem rounds a resource amount up to what the cost items in the
 * ItemInstantCost row deliver. InitItem shows an item's count, icon and quality frame. The icon
 * and the frame share one download callback.
 */
using System;
using UnityEngine;

public class CommonGetResItem : MonoBehaviour
{
	[SerializeField]
	public UITexture Icon;

	[SerializeField]
	public UILabel Count;

	[SerializeField]
	public UITexture QualitySpr;

	private int GetRes;

	private string _CurrIcon;

	private string _CurrQuality;

	/// <summary>
	/// GetRes starts as the requested amount. The count label is set only when a row exists.
	/// </summary>
	public void InitCommonGetResItem(CostTypes type, int realCostValue)
	{
		this.GetRes = realCostValue;
		if (realCostValue <= 0)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		ExlRow rowById = ExlDataMgr.ItemInstantCost.GetRowById((int)type);
		this.SetTexture(type);
		if (rowById != null)
		{
			string costItems = rowById.GetRowField(ExlField_ItemInstantCost.CostItem).ToString();
			string[] costItemIds = costItems.Split(new char[]
			{
				','
			});
			// Each pass looks for the first item whose amount covers what is left. If none does,
			// the last item's amount is subtracted and the search repeats. Example with items of
			// 100 and 1000 and a request of 1500: no item covers 1500, so 1000 is taken and 500 is
			// left. Then 1000 covers 500, which leaves -500, and GetRes becomes 1500 + 500 = 2000.
			while (realCostValue > 0)
			{
				for (int i = 0; i < costItemIds.Length; i++)
				{
					int itemArg = ExlField_Item.GetItemArg1(int.Parse(costItemIds[i]));
					if (itemArg >= realCostValue)
					{
						realCostValue -= itemArg;
						this.GetRes -= realCostValue;
						this.Count.text = GameCoinUtil.ToQianFenHaoString(this.GetRes);
						return;
					}
				}
				realCostValue -= ExlField_Item.GetItemArg1(int.Parse(costItemIds[costItemIds.Length - 1]));
			}
		}
	}

	public void InitItem(int itemid, int itemcount)
	{
		if (itemcount <= 0)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		this.Count.text = GameCoinUtil.ToQianFenHaoString(itemcount);
		this._CurrIcon = ExlField_Item.GetItemRes(itemid);
		this.Icon.mainTexture = GameAssetCache.LoadTexture(this._CurrIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		int itemQua = ExlField_Item.GetItemQua(itemid);
		this._CurrQuality = GameAssetCache.GetQualityPath(itemQua);
		this.QualitySpr.mainTexture = GameAssetCache.LoadTexture(this._CurrQuality, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// Both paths are checked against the same finished asset name, ignoring case, so whichever
		// texture matches is reloaded.
		if (!string.IsNullOrEmpty(this._CurrIcon) && this._CurrIcon.ToLower() == assetName.ToLower())
		{
			this.Icon.mainTexture = GameAssetCache.LoadTexture(this._CurrIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
		if (!string.IsNullOrEmpty(this._CurrQuality) && this._CurrQuality.ToLower() == assetName.ToLower())
		{
			this.QualitySpr.mainTexture = GameAssetCache.LoadTexture(this._CurrQuality, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	private void SetTexture(CostTypes icontype)
	{
		// Any other cost type keeps the previous _CurrIcon for the load below.
		switch (icontype)
		{
		case CostTypes.WOOD:
			this._CurrIcon = "Textures/CommonIcons/TY-electric";
			break;
		case CostTypes.STONE:
			this._CurrIcon = "Textures/CommonIcons/TY-oil";
			break;
		case CostTypes.SILVER:
			this._CurrIcon = "Textures/CommonIcons/TY-uranium";
			break;
		}
		this.Icon.mainTexture = GameAssetCache.LoadTexture(this._CurrIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
	}
}
