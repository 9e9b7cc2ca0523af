/*
 * Builds the alliance store from the item table and keeps it current. On enable it shows the
 * player's loyalty, hides every pooled row, then walks the item table and places each sellable
 * item into a two-slot row. Items with a sell value of 2 or more go to the special pool, and items
 * with value 1 go to the normal pool. Rows are reused from a pool or instantiated from the
 * ItemTwoList prefab. Item updates refresh the matching slot, and a purchase success plays the
 * item effect, refreshes loyalty and closes the casual window.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceStore : ComponentBase
{
	public UILabel LoyaltyNum;

	public GameObject StoreListParents;

    public GameObject StoreListTitle1;

    public GameObject StoreListTitle2;

	private GameObject ItemListPrefab;

	/// <summary>
	/// Pooled rows for items with a sell value of 2 or more; rows stay in this list across enables
	/// and are hidden rather than destroyed.
	/// </summary>
	private List<ItemInfoGroup> totalSpeItemList = new List<ItemInfoGroup>();
	
	private List<ItemInfoGroup> totalItemList = new List<ItemInfoGroup>();

	private void Awake()
	{
		CommonUITitleSmall comTitle = transform.gameObject.GetComponentInChildren<CommonUITitleSmall> ();
		comTitle.Init (ExlDataMgr.GetText (116));
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList", false, true, true);
	}
	
	private void OnEnable()
	{
		Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.AllianceStoreItemBuy += AllianceBuyItemSuccess;
		InitAllianceStore ();
    }

	private void OnDisable()
	{
		Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.AllianceStoreItemBuy -= AllianceBuyItemSuccess;
    }

	private void AllianceBuyItemSuccess(int successID)
    {
        // The effect plays only if the item manager's last updated entry is the item that was just
        // bought.
        if(Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == successID)
        Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID);

        LoyaltyNum.text = ExlDataMgr.GetText(137) + " " + GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.ClientRoleInfo.loyalty);

        WorldUIMain.Instance.CloseUIWindow(WindowParent.Casual);
    }

	private void ItemS2CUpdate(int itemId)
	{
		for (int i = 0; i < totalSpeItemList.Count; i++) {
			ItemInfoGroup group = totalSpeItemList [i];
			if (group != null) {
				// Each row holds two slots; only the first slot whose id matches is refreshed.
				if(group.Iteminfo[0] != null && group.Iteminfo[0].ItemId == itemId)
				{
					group.Iteminfo[0].InitItemList (itemId, 3, group.Iteminfo[0].AllianceItemQua);
				}
				else if(group.Iteminfo[1] != null && group.Iteminfo[1].ItemId == itemId)
				{
					group.Iteminfo[1].InitItemList (itemId, 3, group.Iteminfo[1].AllianceItemQua);
				}
			}
		}
		for (int i = 0; i < totalItemList.Count; i++) {
			ItemInfoGroup group = totalItemList [i];
			if (group != null) {
				if(group.Iteminfo[0] != null && group.Iteminfo[0].ItemId == itemId)
				{
					group.Iteminfo[0].InitItemList (itemId, 3, group.Iteminfo[0].AllianceItemQua);
				}
				else if(group.Iteminfo[1] != null && group.Iteminfo[1].ItemId == itemId)
				{
					group.Iteminfo[1].InitItemList (itemId, 3, group.Iteminfo[1].AllianceItemQua);
				}
			}
		}
	}

	private void InitAllianceStore()
	{
		LoyaltyNum.text = ExlDataMgr.GetText (137) + " " + GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.ClientRoleInfo.loyalty);

		// 初始化联盟商店里所有商品的按钮状态都设为不可用
		SetItemInfo (false);

		// This counter is shared by both pools, so the names follow table order rather than each
		// row's position. A row that receives two items keeps the name from the second.
		int allItemNum = 1;
		// Index values for which GetRowByIndex returns null are skipped by the check below.
		for (int i=0; i<=ExlDataMgr.Item.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.Item.GetRowByIndex(i);
            if (line != null)
            {
				int allianceQua = (int)line.GetRowField(ExlField_Item.IFAllianceSell);
				if(allianceQua >= 2)
				{
					ItemInfoGroup tempItem = this.GetFreeSpeItemInfo();
					tempItem.gameObject.name = "item1" + string.Format ("{0:d2}", allItemNum);
					if(!tempItem.gameObject.activeSelf)
					{
						tempItem.gameObject.SetActive(true);
					}
					tempItem.InitItemInfo((int)line.GetRowField(ExlField_Item.ItemID), 3, allianceQua);
					allItemNum ++;
				}
				else if(allianceQua == 1)
				{
					ItemInfoGroup tempItem = this.GetFreeItemInfo();
					tempItem.gameObject.name = "item2" + string.Format ("{0:d2}", allItemNum);
					if(!tempItem.gameObject.activeSelf)
					{
						tempItem.gameObject.SetActive(true);
					}
					tempItem.InitItemInfo((int)line.GetRowField(ExlField_Item.ItemID), 3, allianceQua);
					allItemNum ++;
				}
            }
        }
        StoreListParents.GetComponent<UITable>().Reposition();
        StoreListParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

	private ItemInfoGroup GetFreeSpeItemInfo()
	{
		for (int i = 0; i < totalSpeItemList.Count; ++i)
			
		{
			ItemInfoGroup tempItem = totalSpeItemList[i];
			// A hidden row counts as free. An active row is also returned while either slot id is
			// still 0, so consecutive items fill both slots before a new row is made.
			if (tempItem != null && !tempItem.gameObject.activeSelf)
				return tempItem;
			if(tempItem.ItemId[0] == 0 || tempItem.ItemId[1] == 0)
				return tempItem;
		}
		
		// When no row is free, a new one is instantiated and added to the pool so that later
		// refreshes and resets reach it.
		GameObject tempObj = NGUITools.AddChild(StoreListParents, ItemListPrefab);
		ItemInfoGroup newItem = tempObj.GetComponent<ItemInfoGroup>();
		totalSpeItemList.Add(newItem);
		return newItem;
	}

	private void SetItemInfo(bool active)
	{
		foreach (var item in totalSpeItemList)
        {
			// Only rows whose active state differs from the requested one are touched, so an
			// already hidden row keeps its ids.
			if(item != null && item.gameObject.activeSelf != active)
			{
				if(!active)
				{
					// Zeroing both ids marks the row as empty for GetFreeSpeItemInfo, and hiding
					// the slots stops the previous enable's items from showing.
					item.ItemId[0] = 0;
					item.ItemId[1] = 0;
					if(item.Iteminfo[0].gameObject.activeSelf)
					{
						item.Iteminfo[0].gameObject.SetActive(false);
					}
					if(item.Iteminfo[1].gameObject.activeSelf)
					{
						item.Iteminfo[1].gameObject.SetActive(false);
					}
				}
				item.gameObject.SetActive(active);
			}
        }
		foreach (var item in totalItemList)
        {
			if(item != null && item.gameObject.activeSelf != active)
			{
				if(!active)
				{
					// Same reset as the special pool, applied to the normal-item rows.
					item.ItemId[0] = 0;
					item.ItemId[1] = 0;
					if(item.Iteminfo[0].gameObject.activeSelf)
					{
						item.Iteminfo[0].gameObject.SetActive(false);
					}
					if(item.Iteminfo[1].gameObject.activeSelf)
					{
						item.Iteminfo[1].gameObject.SetActive(false);
					}
				}
				item.gameObject.SetActive(active);
			}
        }
	}
	
	
	private ItemInfoGroup GetFreeItemInfo()
	{
		for (int i = 0; i < totalItemList.Count; ++i)
		{
			ItemInfoGroup tempItem = totalItemList[i];
			if (tempItem != null && !tempItem.gameObject.activeSelf)
				return tempItem;
			if(tempItem.ItemId[0] == 0 || tempItem.ItemId[1] == 0)
				return tempItem;
		}
		
		GameObject tempObj = NGUITools.AddChild(StoreListParents, ItemListPrefab);
		ItemInfoGroup newItem = tempObj.GetComponent<ItemInfoGroup>();
		totalItemList.Add(newItem);
		return newItem;
	}

}
