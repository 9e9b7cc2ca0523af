/*
 * Shows an item panel with two modes: a store list of sellable rows from the item table, and an
 * owned list from the Game.ItemsMgr lists. Each mode is split into five groups picked by radio
 * buttons. Tab handlers set ItemState, ItemGroups and Game.ItemsMgr.TagIndex, then fill up to five
 * pooled ItemInfo rows through CreatMyItemList. When the scroll view reports its top or bottom
 * edge, one row is rebound to the data index just past the highest or just before the lowest
 * shown. This lets the view page through items without one object per item.
 * _IsAddedScrollViewPosChangeEvent must stay in step with every onPositionChange += and -=.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class ItemUIOld : MonoBehaviour
{
	/// <summary>
	/// Parent of the row objects; it carries the UITable, and its own parent carries the
	/// UIScrollView.
	/// </summary>
	public GameObject ItemParents;
	public UILabel ItemDec;
	public GameObject StoreBtn;
	public UILabel StoreBtnLab;
	public GameObject MyItemsBtn;
	public UILabel MyItemsBtnLab;
	/// <summary>
	/// InitItemGrop writes table group names into the first five entries, so this needs at least
	/// five labels.
	/// </summary>
	public UILabel[] LabName;
	public UIRadioButton[] radioBtn;
	
	private GameObject ItemListPrefab;
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened panel.
	/// </summary>
	public static ItemUIOld	Instance;
	/// <summary>
	/// 0 is store mode, where rows call ClickBuyItem; 1 is owned mode, where rows call
	/// ClickUseItem. The paging switches also treat 2 like the store.
	/// </summary>
	private int ItemState = 0;
	/// <summary>
	/// Group 1 to 5. In store mode it is matched against the table's ItemGroup column. In owned
	/// mode it picks a list: 1 special, 2 resources, 3 speed-up, 4 war, 5 treasures.
	/// </summary>
	private int ItemGroups = 1;
	/// <summary>
	/// Set true only by the treasures tab; changeItem rebuilds the treasure list only while it is
	/// true.
	/// </summary>
	private bool ifTreasures;
	
	private UIScrollView sView;
	private UIPanel _SoftClipPanel;
	/// <summary>
	/// Tracks whether onPositionChange is subscribed, so handlers never add it twice and only
	/// remove it when added.
	/// </summary>
	private bool _IsAddedScrollViewPosChangeEvent = false;

	/// <summary>
	/// Rows built when a tab opens. A list with fewer items than this has nothing to page, so the
	/// edge handler is removed.
	/// </summary>
	private const int InitItemCount = 5;
	private const int AddItemCount = 2;
	
	/// <summary>
	/// Pool of row components; hidden rows are reused by GetFreeItemInfo and ClearItemList empties
	/// it.
	/// </summary>
	private List<ItemInfo> itemList = new List<ItemInfo>();
	
	
	//------------------
	private void Awake()
	{
		ItemUIOld.Instance = this;
		ifTreasures = false;
		
		// Adds the shared small title bar as a child, with its text and strategy id taken from the
		// data tables.
		GameObject _uiObjTitle = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
		(NGUITools.AddChild(gameObject, _uiObjTitle)).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1715), ExlField_StrategyId.GetUIToStrategyId("ItemUI"));			//ItemUI
	}

	// Use this for initialization
	void Start ()
	{
		// The row prefab must be loaded before ClickStoreBtn, because CreatMyItemList instantiates
		// it. sView is already set, since OnEnable runs before Start.
		ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemList") as GameObject;
		InitItemGrop();
		ClickStoreBtn();
		this.ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
	}

	//开启界面
	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a re-enabled panel holds one handler.
		Game.Instance.ItemUpdate += ItemS2CUpdate; 
		if (ItemParents != null)
		{
			sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
		}
		// The clip panel is cached once and used by the edge handlers for their visibility checks.
		if (sView != null && _SoftClipPanel == null)
		{
			_SoftClipPanel = sView.GetComponent<UIPanel>();
		}
	}
	//折叠界面
	void OnDisable()
	{  
		Game.Instance.ItemUpdate -= ItemS2CUpdate; 
		if (this.sView != null) {
			// The subscribed flag is reset here, so after re-enabling, the next tab click
			// subscribes again.
			this.sView.onPositionChange -= onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Scroll edge callback: a top edge pages with the Up loaders and a bottom edge with the Bottom
	/// loaders.
	/// </summary>
	private void onPositionChange(UIScrollView.EPositionDir dir)
	{
		if (dir == UIScrollView.EPositionDir.Top)
		{
			TopMoveChangeLoad();
		}
		else if (dir == UIScrollView.EPositionDir.Bottom)
		{
			BottomMoveChangeLoad();
		}
	}
	
	//上边滚动
	void TopMoveChangeLoad()
	{
		if (this.itemList == null || this.sView == null)
		{
			return;
		}
		
		bool added = false;
		// Takes the first non-null row that the clip panel's NoContainTop check reports and
		// rebinds it to new data. It stops after that one row.
		foreach (var item in this.itemList)
		{
			if (item == null)
			{
				continue;
			}
			
			if (_SoftClipPanel.NoContainTop(item.transform))
			{
				if (!added)
				{
					added = LoadNextItemUp(item);
				}
				else
				{
					LoadNextItemUp(item);
				}
				break;
			}
		}
		
		// Only after a successful rebind: the table re-lays out, the drag amount is pinned to the
		// top, and the pool is re-sorted by rank.
		if (added)
		{
			ItemParents.GetComponent<UITable>().Reposition();
			sView.SetDragAmount(0, 0, false);
			SortItemList();
		}
	}
	
	//排序
	private void SortItemList()
	{	
		// Exchange sort of the pool by ascending ItemRank; it reorders only the list, not the
		// scene objects. Ranks [3,1,2] become [1,3,2] at i=0, then [1,2,3] at i=1.
		ItemInfo temp=null;
		for(int i=0;i<itemList.Count-1;i++)  
		{  
			for(int j=i+1;j<itemList.Count;j++)  
			{  
				if(itemList[i].ItemRank>itemList[j].ItemRank)  
				{  
					temp=itemList[i];  
					itemList[i]=itemList[j];  
					itemList[j]=temp;  
				}  
			}  
		}  
	}
	
	//下面滚动
	void BottomMoveChangeLoad()
	{
		if (this.itemList == null || this.sView == null)
		{
			return;
		}
		
		bool added = false;
		foreach (var item in this.itemList)
		{
			if (item == null)
			{
				continue;
			}
			
			// Mirror of the top handler: rebinds the first row the clip panel's NoContainBottom
			// check reports, then pins the drag amount to the bottom.
			if (_SoftClipPanel.NoContainBottom(item.transform))
			{
				if (!added)
				{
					added = LoadNextItemBottom(item);
				}
				else
				{
					LoadNextItemBottom(item);
				}
				break;
			}
		}
		if (added)
		{
			ItemParents.GetComponent<UITable>().Reposition();
			sView.SetDragAmount(0, 1, false);
			SortItemList();
		}
	}
	
	//排定物品list位置
	void ItemDestroyTabel()
	{
		// Invoke finds the method by name, so the string must match ItemTabel. The 0.1 s delay
		// lets a newly added child exist before the table re-lays out.
		this.Invoke("ItemTabel", 0.1f);
	}
	
	void ItemTabel()
	{
		ItemParents.GetComponent<UITable>().Reposition();
		if (sView != null)
		{
			sView.ResetPosition();
		}
	}
	
	//更新数据
	void ItemS2CUpdate(int itemId)
	{	
		// In owned mode the whole list is rebuilt, since counts or membership may change. In store
		// mode only rows showing that id are refreshed in place.
		if (ItemState == 1)
		{
			LoadItemRecource();
		}
		else
		{
			foreach (var item in itemList)
			{
				if (item != null)
				{
					if (item.ItemId == itemId)
					{
						item.InitItemList(itemId, ItemState, 0);
					}
				}
			}
		}
		// Runs after the refresh above; it may list the treasures again.
		changeItem(itemId);
	}
	
	private void LoadItemRecource()
	{
		List<PBItem> panelGameObjArr = new List<PBItem>();
		if (panelGameObjArr.Count != 0)
			panelGameObjArr = null;

		panelGameObjArr.Clear();
		// TagIndex picks the owned list. Speed-up keeps TagIndex 0 and is picked by its group.
		if (Game.ItemsMgr.TagIndex == 0 && ItemGroups == 3)
			panelGameObjArr = Game.ItemsMgr.SpeedUpItem;
		if (Game.ItemsMgr.TagIndex == 1)
			panelGameObjArr = Game.ItemsMgr.SpecialItem;
		if (Game.ItemsMgr.TagIndex == 2)
			panelGameObjArr = Game.ItemsMgr.ResourcesItem;
		if (Game.ItemsMgr.TagIndex == 4)

			panelGameObjArr = Game.ItemsMgr.WarItem;
		if (Game.ItemsMgr.TagIndex == 5)
			panelGameObjArr = Game.ItemsMgr.TreasuresItem;

		// The edge handler is subscribed before the rebuild; the check below removes it again when
		// the list is short.
		if (!_IsAddedScrollViewPosChangeEvent)
		{
			sView.onPositionChange += this.onPositionChange;
			_IsAddedScrollViewPosChangeEvent = true;
		}

		ClearItemList();

		int tempCount = 0;
		// Builds from the first five entries. Each Index is the entry's position in the list,
		// which the owned loaders continue from.
		foreach (var item in panelGameObjArr)
		{
			if (tempCount < InitItemCount)
			{
				CreatMyItemList(item.item_id, tempCount);
			}
			else
			{
				break;
			}
			
			tempCount++;
		}
		
		// Five or more entries means more remain to page in, so the handler stays; fewer removes
		// it.
		if (tempCount < InitItemCount)
		{
			if (this._IsAddedScrollViewPosChangeEvent)
			{
				this.sView.onPositionChange -= this.onPositionChange;
				this._IsAddedScrollViewPosChangeEvent = false;
			}
		}

		ItemParents.GetComponent<UITable>().Reposition();
		this.sView.RepositionLate();
	}
	
	//判断itemId
	void changeItem(int id)
	{
		// Acts only in owned mode on the treasures tab, and only for item ids 124 to 144.
		if (ItemState == 1 && ifTreasures == true && id >= 124 && id <= 144)
		{
			if (!this._IsAddedScrollViewPosChangeEvent)
			{
				this.sView.onPositionChange += this.onPositionChange;
				this._IsAddedScrollViewPosChangeEvent = true;
			}
			
			// Hides the pooled rows rather than destroying them. The loop below then reuses them
			// and adds one row per treasure item, with no five-row cap.
			SetItemInfo(false);			
			int tempCount = 0;
			foreach (var item in Game.ItemsMgr.TreasuresItem)
			{
				CreatMyItemList(item.item_id, tempCount);
				tempCount++;
			}
			
			if (tempCount < InitItemCount)
			{
				if (this._IsAddedScrollViewPosChangeEvent)
				{
					this.sView.onPositionChange -= this.onPositionChange;
					this._IsAddedScrollViewPosChangeEvent = false;
				}
			}

			ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}
	}
	
	//左边界面名字
	void InitItemGrop()
	{
		// Walks the group table and fills only the first five labels (i < 5).
		for (int i = 0; i <= ExlDataMgr.ItemGroup.GetRowCount (); i++) 
		{
			ExlRow row = ExlDataMgr.ItemGroup.GetRowByIndex (i);
			if (row != null) 
			{
				if (i < 5)
				{
					LabName [i].text = ExlDataMgr.GetTranslation (row.GetRowField (ExlField_ItemGroup.GroupName).ToString ());
				}
			}
		}
		// Shows the tip for group 1, matching the group ClickStoreBtn opens.
		ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(1);		//物品说明
	}
	
	//点击按钮发消息给服务器
	void ClickUseItem(int itemId)
	{
		// Opens a loading overlay for up to 10 seconds while the request is in flight.
		LittleLoading.Open(10.0f);

		// The quantity is 1, unless the item type uses the whole stack; then every owned unit is
		// sent, so owning 7 sends 7.
		int number = 1;
		if (ExlField_Item.GetItemTypeState (itemId))
			number = Game.ItemsMgr.ItemOwnCount(itemId);

		// When the player's point lies in the forest-land area, the overlay is closed first. Three
		// item types are refused with a message box, and other types are still sent.
		if (World.Instance.IsMyWorldLandInSenLin(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y))
		{
			LittleLoading.Close();
			if (ExlField_Item.GetItemType(itemId) == (int)EItemType.DefLand || ExlField_Item.GetItemType(itemId) == (int)EItemType.ExpandLand || ExlField_Item.GetItemType(itemId) == (int)EItemType.UpPeaple)
			{
				string refuseText = ExlDataMgr.GetText(1720);				//在丛林世界不能使用该道具！
				Game.S2CErrorBox(refuseText);
				return;
			}
		}

		GameSendMsg.C2SItemUSe(itemId, number);
	}

	void ClickBuyItem(int itemId)
	{
		LittleLoading.Open(10.0f);
		// Store purchases always request a quantity of 1.
		GameSendMsg.C2SItemBuy(itemId, 1);
	}
	
	void ClearItemList()
	{
		// Destroys every row object and empties the pool, so the next row built instantiates a
		// fresh prefab.
		if (ItemParents.transform.childCount > 0)
			NGUITools.ClearChildren(ItemParents.transform, false);
		itemList.Clear();
	}
	
	int ItemListSelectSmallId()
	{
		// Zero counts as not yet set, so the first rank seeds the minimum. Ranks [4,2,6] give 2,
		// and an empty pool gives 0.
		int smallId = 0;
		for (int i = 0; i < itemList.Count; i++)
		{
			ItemInfo item = itemList[i];
			if (smallId == 0)
			{
				smallId = item.ItemRank;
			}
			if (item != null && item.ItemRank < smallId)
			{
				smallId = item.ItemRank;
			}
		}
		
		return smallId;
	}
	
	bool LoadNextItemUp(ItemInfo info)
	{
		// Routes paging by mode: owned mode reads the ItemsMgr lists, and store modes scan the
		// item table.
		switch (ItemState)
		{
			case 0:
				return LoadNextItemUpStore(info);
			case 1:
				return LoadNextItemUpMy(info);
			case 2:
				return LoadNextItemUpStore(info);
			default:
				break;
		}
		return false;
	}
	
	bool LoadNextItemBottom(ItemInfo info)
	{
		switch (ItemState)
		{
			case 0:
				return LoadNextItemBottomStore(info);
			case 1:
				return LoadNextItemBottomMy(info);
			case 2:
				return LoadNextItemBottomStore(info);
			default:
				break;
		}
		return false;
	}
	
	private int GetNextUpItemIndex()
	{
		// Highest Index among pooled rows plus one. Rows holding 0 to 4 give 5; callers stop
		// earlier when the pool is empty.
		int maxindex = 0;
		foreach (var item in itemList)
		{
			if (item == null)
			{
				continue;
			}
			if (item.Index > maxindex)
			{
				maxindex = item.Index;
			}
		}
		maxindex++;
		return maxindex;
	}
	
	//下一个[物资]
	bool LoadNextItemUpMy(ItemInfo info)
	{
		if (itemList.Count == 0)
		{
			return false;
		}
		
		// Picks the owned list for the current group, the same mapping the tab handlers use.
		List<PBItem> items = null;
		if (ItemGroups == 1)
			items = Game.ItemsMgr.SpecialItem;
		else if (ItemGroups == 2)
			items = Game.ItemsMgr.ResourcesItem;
		else if (ItemGroups == 3)
			items = Game.ItemsMgr.SpeedUpItem;
		else if (ItemGroups == 4)
			items = Game.ItemsMgr.WarItem;
		else if (ItemGroups == 5)
			items = Game.ItemsMgr.TreasuresItem;
		
		int nextIndex = GetNextUpItemIndex();
		// Past the end of the list there is nothing further to show.
		if (nextIndex > items.Count - 1)
		{
			return false;
		}
		
		ExlRow row = null;
		PBItem item = null;
		// Scans forward, skipping null entries and ids missing from the item table. It rebinds the
		// given row and stores idx as its Index, so the next call starts after it.
		for (int idx = nextIndex; idx < items.Count; idx++)
		{
			item = items[idx];
			if (item == null)
			{
				continue;
			}
			row = ExlDataMgr.Item.GetRowById(item.item_id);
			if(row != null)
			{
				int itemID = (int)row.GetRowField (ExlField_Item.ItemID);
				int rank = (int)row.GetRowField (ExlField_Item.Rank);
				if (info != null)
				{
					info.gameObject.name = "Item" + String.Format ("{0:d3}", rank);
					info.InitItemList (itemID, ItemState, 0);
					info.Index = idx;
					return true;
				}
			}
		}
		
		return false;
	}
	
	//下一个[商店]
	bool LoadNextItemUpStore(ItemInfo info)
	{
		if (itemList.Count == 0)
		{
			return false;
		}
		
		// Here Index is a row number in the item table, the same value InitItem stores.
		int nextIndex = GetNextUpItemIndex();
		if (nextIndex > ExlDataMgr.Item.GetRowCount() - 1)
		{
			return false;
		}
		
		ExlRow row = null;
		// Scans forward for the next row in the current group with IFSell equal to 1.
		for (int i = nextIndex; i < ExlDataMgr.Item.GetRowCount(); i++)
		{
			row = ExlDataMgr.Item.GetRowByIndex (i);
			if (row != null)
			{
				int itemID = (int)row.GetRowField (ExlField_Item.ItemID);
				int rank = (int)row.GetRowField (ExlField_Item.Rank);
				if ((int)row.GetRowField (ExlField_Item.ItemGroup) == ItemGroups && (int)row.GetRowField (ExlField_Item.IFSell) == 1)
				{
					if (info != null)
					{
						info.gameObject.name = "Item" + String.Format ("{0:d3}", rank);
						info.InitItemList (itemID, ItemState, 0);
						info.Index = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	private int GetNextBottomItemIndex()
	{
		// Lowest Index among pooled rows minus one; the large start value only seeds the minimum.
		// Rows holding 3 to 7 give 2.
		int minindex = 999999999;
		foreach (var item in itemList)
		{
			if (item == null)
			{
				continue;
			}
			if (item.Index < minindex)
			{
				minindex = item.Index;
			}
		}
		minindex--;
		return minindex;
	}
	
	//下一个[商店]
	bool LoadNextItemBottomStore(ItemInfo info)
	{
		if (itemList.Count == 0)
		{
			return false;
		}
		
		int nextIndex = GetNextBottomItemIndex();
		// A result of 0 or below ends downward paging for the store.
		if (nextIndex <= 0)
		{
			return false;
		}
		
		ExlRow row = null;
		// Scans backward for a sellable row in the current group and rebinds the row to it.
		for (int i = nextIndex; i >= 0; i--)
		{
			row = ExlDataMgr.Item.GetRowByIndex (i);
			if (row != null)
			{
				int itemID = (int)row.GetRowField (ExlField_Item.ItemID);
				int rank = (int)row.GetRowField (ExlField_Item.Rank);
				if ((int)row.GetRowField (ExlField_Item.ItemGroup) == ItemGroups && (int)row.GetRowField (ExlField_Item.IFSell) == 1)
				{
					if (info != null)
					{
						info.gameObject.name = "Item" + String.Format ("{0:d3}", rank);
						info.InitItemList (itemID, ItemState, 0);
						info.Index = i;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	//下一个[物资]
	bool LoadNextItemBottomMy(ItemInfo info)
	{
		if (itemList.Count == 0)
		{
			return false;
		}
		
		List<PBItem> items = null;
		if (ItemGroups == 1)
			items = Game.ItemsMgr.SpecialItem;
		else if (ItemGroups == 2)
			items = Game.ItemsMgr.ResourcesItem;
		else if (ItemGroups == 3)
			items = Game.ItemsMgr.SpeedUpItem;
		else if (ItemGroups == 4)
			items = Game.ItemsMgr.WarItem;
		else if (ItemGroups == 5)
			items = Game.ItemsMgr.TreasuresItem;
		
		int nextIndex = GetNextBottomItemIndex();
		// In owned mode, downward paging ends below list position 0.
		if (nextIndex < 0)
		{
			return false;
		}
		
		ExlRow row = null;
		PBItem item = null;
		// Walks the list backward from nextIndex and binds the first entry with a table row.
		for (int i = nextIndex; i >= 0; i--)
		{
			item = items[i];
			if (item == null)
			{
				continue;
			}
			row = ExlDataMgr.Item.GetRowById(item.item_id);
			if(row != null)
			{
				
				int itemID = item.item_id;
				int rank = (int)row.GetRowField (ExlField_Item.Rank);
				if (info != null)
				{
					info.gameObject.name = "Item" + String.Format ("{0:d3}", rank);
					info.InitItemList (itemID, ItemState, 0);
					info.Index = i;
					return true;
				}
			}
		}
		return false;
	}

	//初始化物资列表
	void InitItem(int groupId)
	{
		// ItemGroups must be set before rows are built, because the paging loaders read it later.
		ItemGroups = groupId;
		SetItemInfo(false);

		int tempCount = 0;
		// Walks the item table in row order and builds the first five sellable rows of the group.
		// The table row number is stored as Index for the store loaders.
		for (int i = 0; i <= ExlDataMgr.Item.GetRowCount (); i++) 
		{
			ExlRow row = ExlDataMgr.Item.GetRowByIndex (i);
			if (row != null) 
			{
				int itemID = (int)row.GetRowField (ExlField_Item.ItemID);
				if ((int)row.GetRowField (ExlField_Item.ItemGroup) == groupId && (int)row.GetRowField (ExlField_Item.IFSell) == 1)
				{
					if (tempCount < InitItemCount)
					{
						CreatMyItemList(itemID, i);
						tempCount++;
					}
					else
					{
						break;
					}
				}
			}
		}
		
		// A group with fewer than five sellable rows has nothing to page, so the edge handler is
		// removed.
		if (tempCount < InitItemCount)
		{
			if (this._IsAddedScrollViewPosChangeEvent)
			{
				this.sView.onPositionChange -= this.onPositionChange;
				this._IsAddedScrollViewPosChangeEvent = false;
			}
		}

		ItemParents.GetComponent<UITable>().Reposition();
		sView.ResetPosition();
	}
	
	private ItemInfo GetFreeItemInfo()
	{
		// Reuses the first hidden pooled row; if none is hidden, it instantiates one and adds it
		// to the pool.
		foreach (var item in itemList)
		{
			if (item != null && item.gameObject.activeSelf == false)
			{
				return item;
			}
		}
		GameObject itemObj = NGUITools.AddChild (ItemParents, ItemListPrefab);
		ItemInfo itemInfo = itemObj.GetComponent<ItemInfo>();
		itemList.Add(itemInfo);
		return itemInfo;
	}
	
	/// <summary>
	/// Only changes rows whose state differs, leaving the rest untouched.
	/// </summary>
	private void SetItemInfo(bool active)
	{
		foreach (var item in itemList)
		{
			if (item != null && item.gameObject.activeSelf != active)
			{
				item.gameObject.SetActive(active);
			}
		}
	}
	
	void CreatMyItemList(int itemId, int index)
	{
		// Ids of 0 or below are ignored. The owned-list callers still advance their counter, so
		// such an entry uses up one of the five slots.
		if (itemId <= 0)
		{
			return;
		}

		ItemInfo itemInfo = GetFreeItemInfo();
		
		int Rank = ExlField_Item.GetItemRank(itemId);
		// Names the object by zero-padded rank, so rank 7 gives "Item007".
		itemInfo.gameObject.name = "Item" + String.Format ("{0:d3}", Rank);;
		UIDragScrollView dragScrollView = itemInfo.GetComponent<UIDragScrollView>() ;
		// Drags on the row are forwarded to this panel's scroll view.
		dragScrollView.scrollView = sView;
		
		// Row clicks are sent to this object by method name. The names must match ClickBuyItem and
		// ClickUseItem.
		itemInfo.FunctionSendMessage = this.gameObject;
		itemInfo.ItemUIObj = this.gameObject;
		
		if (ItemState == 0)
		{
			itemInfo.FunctionName = "ClickBuyItem";
		}
		else
		{
			itemInfo.FunctionName = "ClickUseItem";
		}
		
		itemInfo.InitItemList(itemId, ItemState, 0);
		itemInfo.Index = index;
		if (itemInfo.gameObject.activeSelf == false)
		{
			itemInfo.gameObject.SetActive(true);
		}
	}	

	public void RaidBtnSetFalse(int index)
	{
		// Index 0 clears the two mode buttons; any other value clears every group button.
		if (index == 0 )
		{
			StoreBtn.GetComponent<UIRadioButton>().Set(false);
			MyItemsBtn.GetComponent<UIRadioButton>().Set(false);
		}
		else
		{
			for (int i = 0; i < radioBtn.Length; i++)
			{
				radioBtn[i].Set(false);
			}
		}
	}

	void InitRaidBtnState()
	{
		for (int i = 0; i < radioBtn.Length; i++)
		{
			radioBtn[i].InitRaidBtn();
		}
	}
	
	//-------点击回调函数
	//商店
	public void ClickStoreBtn()
	{
		// Sets the two mode buttons with flags 0 and 1; ClickMyItemBtn passes them the other way
		// round.
		Game.Instance.ChangeRaidoBtnState(0, StoreBtn, StoreBtnLab);
		Game.Instance.ChangeRaidoBtnState(1, MyItemsBtn, MyItemsBtnLab);
		
		ItemState = 0;
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		// The store always opens on group 1 with TagIndex 0.
		Game.ItemsMgr.TagIndex = 0;
		InitRaidBtnState();
		InitItem(1);
	}
	
	//我的物资
	void ClickMyItemBtn()
	{
		Game.Instance.ChangeRaidoBtnState(1, StoreBtn, StoreBtnLab);
		Game.Instance.ChangeRaidoBtnState(0, MyItemsBtn, MyItemsBtnLab);
		
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		ItemState = 1;
		ItemGroups = 1;
		ifTreasures = false;
		Game.ItemsMgr.TagIndex = 1;
		InitRaidBtnState();

		// Destroys the rows instead of hiding them, so the owned view starts from a fresh pool.
		ClearItemList();
		
		// Builds from the first five special items, with list positions as Index.
		int tempCount = 0;
		foreach (var item in Game.ItemsMgr.SpecialItem)
		{
			if (tempCount < InitItemCount)
			{
				CreatMyItemList(item.item_id, tempCount);
			}
			else
			{
				break;
			}
			
			tempCount++;
		}
		if (tempCount < InitItemCount)
		{
			if (this._IsAddedScrollViewPosChangeEvent)
			{
				this.sView.onPositionChange -= this.onPositionChange;
				this._IsAddedScrollViewPosChangeEvent = false;
			}
		}
		ItemParents.GetComponent<UITable>().Reposition();
		sView.ResetPosition();
		Game.C2CGuide();
	}
	
	//特殊物品
    void ClickSpecialItemBtn()
    {
		// Each group tab follows one pattern. Store mode rebuilds through InitItem. Owned mode
		// clears the pool and builds from the matching ItemsMgr list, as below.
		Game.ItemsMgr.TagIndex = 1;
		ifTreasures = false;
		ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(1);
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		ItemGroups = 1;
		if (ItemState == 0)
		{
			InitItem(1);
		}
		else
		{
			ClearItemList();
		
			int tempCount = 0;
			foreach (var item in Game.ItemsMgr.SpecialItem)
			{
				if (tempCount < InitItemCount)
				{
					CreatMyItemList(item.item_id, tempCount);
				}
				else
				{
					break;
				}

				tempCount++;
			}
			if (tempCount < InitItemCount)
			{
				if (this._IsAddedScrollViewPosChangeEvent)
				{
					this.sView.onPositionChange -= this.onPositionChange;
					this._IsAddedScrollViewPosChangeEvent = false;
				}
			}
			ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}
    }
	
	//资源道具
    void ClickResourItemBtn()
    {
		// TagIndex 2 makes LoadItemRecource rebuild from the resources list on item updates.
		Game.ItemsMgr.TagIndex = 2;
		ifTreasures = false;
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(2);
		ItemGroups = 2;
		if (ItemState == 0)
		{
			InitItem(2);
		}
		else
		{
			ClearItemList();

			int tempCount = 0;
			foreach (var item in Game.ItemsMgr.ResourcesItem)
			{
				if (tempCount < InitItemCount)
				{
					CreatMyItemList(item.item_id, tempCount);
				}
				else
				{
					break;
				}

				tempCount++;
			}
			if (tempCount < InitItemCount)
			{
				if (this._IsAddedScrollViewPosChangeEvent)
				{
					this.sView.onPositionChange -= this.onPositionChange;
					this._IsAddedScrollViewPosChangeEvent = false;
				}
			}
			ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}
    }
	
	//加速道具
    void ClickSpeedUpItemBtn()
    {
		// TagIndex 0 here. LoadItemRecource picks the speed-up list from ItemGroups.
		Game.ItemsMgr.TagIndex = 0;
		ifTreasures = false;
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(3);
		ItemGroups = 3;
		if (ItemState == 0)
		{
			InitItem(3);
		}
		else
		{
			ClearItemList();

			int tempCount = 0;
			foreach (var item in Game.ItemsMgr.SpeedUpItem)
			{
				if (tempCount < InitItemCount)
				{
					CreatMyItemList(item.item_id, tempCount);
				}
				else
				{
					break;
				}

				tempCount++;
			}
			if (tempCount < InitItemCount)
			{
				if (this._IsAddedScrollViewPosChangeEvent)
				{
					this.sView.onPositionChange -= this.onPositionChange;
					this._IsAddedScrollViewPosChangeEvent = false;
				}
			}
			ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}
    }
	
	//战争道具
    void ClickWarItemBtn()
    {
		// TagIndex 4 makes LoadItemRecource rebuild from the war list on item updates.
		Game.ItemsMgr.TagIndex = 4;
		ifTreasures = false;
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(4);
		ItemGroups = 4;
		
		if (ItemState == 0)
		{
			InitItem(4);
		}
		else
		{
			ClearItemList();

			int tempCount = 0;
			foreach (var item in Game.ItemsMgr.WarItem)
			{
				if (tempCount < InitItemCount)
				{
					CreatMyItemList(item.item_id, tempCount);
				}
				else
				{
					break;
				}

				tempCount++;
			}
			if (tempCount < InitItemCount)
			{
				if (this._IsAddedScrollViewPosChangeEvent)
				{
					this.sView.onPositionChange -= this.onPositionChange;
					this._IsAddedScrollViewPosChangeEvent = false;
				}
			}
			ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}
    }
	
	//珍藏
    void ClickTreasuresItemBtn()
    {
		// Only this tab sets ifTreasures, which lets changeItem rebuild the treasure list on
		// updates.
		ifTreasures = true;
		Game.ItemsMgr.TagIndex = 5;
		if (!this._IsAddedScrollViewPosChangeEvent)
		{
			this.sView.onPositionChange += this.onPositionChange;
			this._IsAddedScrollViewPosChangeEvent = true;
		}
		ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(5);
		ItemGroups = 5;
		
		if (ItemState == 0)
		{
			InitItem(5);
		}
		else
		{
			ClearItemList();

			int tempCount = 0;
			foreach (var item in Game.ItemsMgr.TreasuresItem)
			{
				if (tempCount < InitItemCount)
				{
					CreatMyItemList(item.item_id, tempCount);
				}
				else
				{
					break;
				}

				tempCount++;
			}
			if (tempCount < InitItemCount)
			{
				if (this._IsAddedScrollViewPosChangeEvent)
				{
					this.sView.onPositionChange -= this.onPositionChange;
					this._IsAddedScrollViewPosChangeEvent = false;
				}
			}
			ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}
		Game.C2CGuide();
    }
	
	public void ItemGuidInterface(int itemId, int index)
	{	
		// Builds a row directly instead of from the pool, so it is not in itemList and the paging
		// and pool methods never touch it.
		GameObject itemObj = NGUITools.AddChild (ItemParents, ItemListPrefab);
		itemObj.name = "aItem000";
		ItemInfo itemInfo = itemObj.GetComponent<ItemInfo>();
		
		itemInfo.FunctionSendMessage = this.gameObject;
		itemInfo.ItemUIObj = this.gameObject;
		
		if (ItemState == 0)
		{
			itemInfo.FunctionName = "ClickBuyItem";
		}
		else
		{
			itemInfo.FunctionName = "ClickUseItem";
		}
		
		itemInfo.InitItemList(itemId, ItemState, 0);
		itemInfo.Index = index;
		// Table layout is deferred so the new child is in place first.
		ItemDestroyTabel();
	}
}
