/*
 * Shows one reward item with its icon, quality background and "X" count, and opens a tip while
 * pressed. InitReward reads the item's row to fill these and to store the texts the tip uses.
 * ClickPhotoDown rebuilds the tip title from the same row before opening the tip, and ClickPhotoUp
 * closes it.
 */
using UnityEngine;

public class MinMiracleRewardItem : MonoBehaviour
{
	public UITexture ItemIcon;

	public UITexture ItemBg;

	public UILabel ItemInfo;

	public GameObject Effect;

	private string Dec;

	private int _itemNum;

	private string _CurrItemIcon;

	private string _CurrItemBg;

	private string namedes = string.Empty;

	private string namedesLab = string.Empty;

	private int itemId;

	public void InitReward(int itemId, int itemNum, bool isEffect = false, bool isMinItem = true)
	{
		_itemNum = itemNum;
		ExlRow rowById = ExlDataMgr.Item.GetRowById(itemId);
		this.itemId = itemId;
		// With no item row only the id and count are stored, and the labels and textures keep what
		// they showed before.
		if (rowById != null)
		{
			Dec = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemDescription).ToString());
			// A translated description of "0" is treated as no description.
			if (Dec == "0")
			{
				Dec = string.Empty;
			}
			namedes = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemDescription).ToString());
			namedesLab = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString());
			// Both branches write the same count text, such as "X5" for 5; only small items switch
			// the optional effect object on or off.
			if (isMinItem)
			{
				ItemInfo.text = "X" + itemNum;
				if (isEffect && Effect != null)
				{
					Effect.SetActive(value: true);
				}
				else if (!isEffect && Effect != null)
				{
					Effect.SetActive(value: false);
				}
			}
			else
			{
				ItemInfo.text = "X" + itemNum;
			}
			_CurrItemBg = GameAssetCache.GetQualityPath((int)rowById.GetRowField(ExlField_Item.ItemQuality));
			ItemBg.mainTexture = GameAssetCache.LoadTexture(_CurrItemBg, true, true, true, true, true, null, DownLoadAssetCallback);
			_CurrItemIcon = rowById.GetRowField(ExlField_Item.Res).ToString();
			ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}

	/// <summary>
	/// The item icon and the quality background reload when their own download ends.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		if (!string.IsNullOrEmpty(_CurrItemIcon) && _CurrItemIcon.ToLower() == assetName.ToLower())
		{
			ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
		}
		if (!string.IsNullOrEmpty(_CurrItemBg) && _CurrItemBg.ToLower() == assetName.ToLower())
		{
			ItemBg.mainTexture = GameAssetCache.LoadTexture(_CurrItemBg, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}

	public void ClickPhotoDown()
	{
		ExlRow rowById = ExlDataMgr.Item.GetRowById(itemId);
		if (rowById != null)
		{
			int itemType = (int)rowById.GetRowField(ExlField_Item.ItemType);
			// For these item types the translated name is used as a format string, and the
			// formatted count goes into its first placeholder.
			if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109 || itemType == 111)
			{
				namedesLab = string.Format(ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(_itemNum));
			}
			else
			{
				namedesLab = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString());
			}
		}
		// The description stored by InitReward is replaced here by the one
		// ExlField_Item.GetItemDes returns for the same id.
		Dec = ExlField_Item.GetItemDes(itemId);
		// A name of "0" counts as missing, and the tip then opens without a title at a different
		// offset.
		if (!string.IsNullOrEmpty(namedesLab) && namedesLab != "0")
		{
			DesTipMgr.OnenTip(namedesLab, Dec, base.gameObject, new Vector3(10f, -30f, 0f), true);
		}
		else
		{
			DesTipMgr.OnenTip(string.Empty, Dec, base.gameObject, new Vector3(0f, -50f, 0f));
		}
	}

	public void ClickPhotoUp()
	{
		DesTipMgr.CloseTip();
	}
}
