/*
 * Shows or hides a red-dot marker according to the is_new flag of the player's items. It listens
 * to both item update events of the Game singleton while enabled. A single-item cell shows only
 * its own item's flag. Bookmark tabs and the main UI show the dot when any item in their group is
 * new.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class ItemNewController : MonoBehaviour
{
	public enum RedDotParentType
	{
		ItemUI_Item = 0,
		ItemUI_BookMark_SpecialItem,
		ItemUI_BookMark_ResourcesItem,
		ItemUI_BookMark_SpeedUpItem,
		ItemUI_BookMark_WarItem,
		ItemUI_BookMark_TreasuresItem,
		MainUI_Item,
    }

    public RedDotParentType ParentType;
    public GameObject redDot;

    void OnEnable()
    {
        // OnDisable removes these handlers, so each enable adds exactly one pair.
        Singleton<Game>.Instance.ItemUpdate += CheckNewItem;
        Singleton<Game>.Instance.ItemUpdateC2C += CheckNewItem;
		// Single-item cells wait for an update that names their item. Other types refresh at once
		// and ignore itemId.
		if (ParentType != RedDotParentType.ItemUI_Item)
		{
			CheckNewItem(-1);
		}
    }

	void OnDisable()
	{
		Singleton<Game>.Instance.ItemUpdate -= CheckNewItem;
		Singleton<Game>.Instance.ItemUpdateC2C -= CheckNewItem;
	}

	public void CheckNewItem(int itemId)
	{
		if (ParentType == RedDotParentType.ItemUI_Item)
		{
			var itemInfoItem = gameObject.GetComponent<ItemInfoItem>();
			if (itemInfoItem == null)
			{
				return;
			}
			// Updates for other items leave this cell's dot unchanged.
			if (itemId != itemInfoItem.ItemId)
			{
				return;
			}
			var pbItem = Game.ItemsMgr.ItemAllList.Find((PBItem item) =>
			{
				return item.item_id == itemId;
			});
            if (pbItem == null)
            {
                return;
            }
            redDot.SetActive(pbItem.is_new);
			return;
		}
		// Bookmark tabs need the open ItemUI, and an ItemState of 0 hides their dot.
		if (ParentType != RedDotParentType.ItemUI_Item && ParentType != RedDotParentType.MainUI_Item)
		{
			if (ItemUI.Instance == null)
			{
				return;
			}
			if (ItemUI.Instance.ItemState == 0)
			{
				redDot.SetActive(false);
				return;
			}
		}
		List<PBItem> newItem = null;
		List<PBItem> itemList = null;
		if (ParentType == RedDotParentType.MainUI_Item)
		{
			// The main UI counts items whose table ItemGroup is 1 to 5. Items missing from the
			// table are left out.
			itemList = Game.ItemsMgr.ItemAllList.FindAll((PBItem item) =>
			{
				ExlRow row = ExlDataMgr.Item.GetRowById(item.item_id);
				if (row == null)
				{
					return false;
				}
				int ItemGroup = (int)row.GetRowField(ExlField_Item.ItemGroup);
                return ItemGroup >= 1 && ItemGroup <= 5;
            });
		}
		if (ParentType == RedDotParentType.ItemUI_BookMark_ResourcesItem)
		{
			itemList = Game.ItemsMgr.ResourcesItem;
		}
		if (ParentType == RedDotParentType.ItemUI_BookMark_SpecialItem)
		{
			itemList = Game.ItemsMgr.SpecialItem;
		}
		if (ParentType == RedDotParentType.ItemUI_BookMark_SpeedUpItem)
		{
			itemList = Game.ItemsMgr.SpeedUpItem;
		}
		if (ParentType == RedDotParentType.ItemUI_BookMark_TreasuresItem)
		{
			itemList = Game.ItemsMgr.TreasuresItem;
		}
		if (ParentType == RedDotParentType.ItemUI_BookMark_WarItem)
		{
			itemList = Game.ItemsMgr.WarItem;
		}
		newItem = itemList.FindAll((PBItem item) =>
		{
			return item.is_new == true;
		});
		redDot.SetActive(newItem != null && newItem.Count > 0);
	}
}
