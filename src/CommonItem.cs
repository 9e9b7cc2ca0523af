/*
 * Shows one item reward with a rank and lowest-count title, its name, an "X" count and an icon,
 * and opens a tip when clicked. InitCommonItem prepares the tip text in namedes and Dec, and
 * ClickItem picks which of them to show.
 */
using System;
using UnityEngine;

public class CommonItem : MonoBehaviour
{
	[SerializeField]
	public UILabel Title;

	[SerializeField]
	public UILabel ItemTitle;

	[SerializeField]
	public UILabel TtemCount;

	[SerializeField]
	public UITexture ItemIcon;

	private int ItemId;

	private string IconRes;

	private string namedes = string.Empty;

	private string Dec = string.Empty;

	public void InitCommonItem(int itemid, int num, int RewardRank, int LowestCount)
	{
		this.Title.text = string.Format(ExlDataMgr.GetText(2000842, null), RewardRank, LowestCount);
		this.ItemId = itemid;
		this.ItemTitle.text = ExlField_Item.GetItemName(itemid, 0);
		this.TtemCount.text = "X" + num;
		this.IconRes = ExlField_Item.GetItemRes(itemid);
		this.ItemIcon.mainTexture = GameAssetCache.LoadTexture(this.IconRes, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		ExlRow rowById = ExlDataMgr.Item.GetRowById(this.ItemId);
		if (rowById != null)
		{
			this.Dec = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemDescription).ToString(), null);
			// For one item type the name is formatted with the owned count. Otherwise the
			// description is formatted, and that text also replaces Dec.
			if (ExlField_Item.GetItemTypeState(this.ItemId))
			{
				this.namedes = string.Format(ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString(), null), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(this.ItemId)));
			}
			else
			{
				// If formatting throws, the item id is logged, and namedes and Dec keep their
				// earlier values.
				try
				{
					this.namedes = string.Format(ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemDescription).ToString(), null), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(this.ItemId)));
					this.Dec = this.namedes;
				}
				catch
				{
					GameDebug.Log("有异常了     ItemId: " + this.ItemId);
				}
			}
			// A description of "0" counts as empty, which sends ClickItem to the untitled tip.
			if (this.Dec == "0")
			{
				this.Dec = string.Empty;
			}
		}
	}

	public void ClickItem()
	{
		// An empty Dec shows namedes without a title at offset (10, -30). Otherwise the item name
		// and Dec are shown at (0, -50).
		if (this.Dec == string.Empty)
		{
			DesTipMgr.OnenTip(string.Empty, this.namedes, base.gameObject, new Vector3(10f, -30f, 0f), false, true);
		}
		else
		{
			DesTipMgr.OnenTip(ExlField_Item.GetItemName(this.ItemId, 0), this.Dec, base.gameObject, new Vector3(0f, -50f, 0f), true, true);
		}
	}

	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return;
		}
		assetName = assetName.ToLower();
		if (this.IconRes.ToLower() == assetName)
		{
			this.ItemIcon.mainTexture = GameAssetCache.LoadTexture(this.IconRes, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}
}
