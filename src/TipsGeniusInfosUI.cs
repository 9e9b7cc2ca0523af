/*
 * Shows a chest's contents as hero-style entries in a scrolling grid, together with the item's
 * description. Initial turns each item-and-count pair of the chest into a
 * PowerAreaOtherHeroDetailData, then starts a coroutine that builds one grid cell per entry.
 * Clicking a cell opens a detail window. That window gets the whole list and the clicked index, so
 * it can page through every entry.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TipsGeniusInfosUI : ComponentBase
{
    public UIScrollView ScrollView;
    public UIGrid GridParent;
    public TipsGeniusInfosItem ItemPrefab;
    public UILabel LabItemDesc;

	/// <summary>
	/// Filled by Initial and never left null after it. EventClickData uses it again to pass the
	/// full list to the detail window.
	/// </summary>
	List<PowerAreaOtherHeroDetailData> _listDatas = null;
	List<TipsGeniusInfosItem> _listItems = new List<TipsGeniusInfosItem>();

	public void Initial(int itemId,int type)
	{
        _listDatas = GetGeniusForItemId(itemId,type);
        // GetGeniusForItemId returns null for an empty chest, so an empty list stands in and the
        // grid builds no cells.
        if (_listDatas == null)  _listDatas = new List<PowerAreaOtherHeroDetailData>();

		StartCoroutine(LoadAllItems());

		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
			string strDesc = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
			// A translation of "0" stands for no description and leaves the label blank.
			if (strDesc == "0") strDesc = string.Empty;
			LabItemDesc.text = strDesc;
        }
	}

	IEnumerator LoadAllItems()
	{
		// Hands the cell list, the data list, the cell creator EventGetItem and the binder
		// EventSetData to AllianceBossHelper.SetListData.
		AllianceBossHelper.SetListData<TipsGeniusInfosItem, PowerAreaOtherHeroDetailData>(_listItems, _listDatas, 
		                                                                                                EventGetItem, EventSetData);

		// Lays out the new children, then moves the scroll view back to its start position.
		GridParent.Reposition();
		ScrollView.ResetPosition();

		yield return 0;
	}
	
	TipsGeniusInfosItem EventGetItem()
	{
		// Each new cell is a copy of ItemPrefab parented under the grid and switched on, since the
		// prefab may be kept inactive.
		GameObject obj = NGUITools.AddChild(GridParent.gameObject,ItemPrefab.gameObject);
		obj.SetActive(true);
		TipsGeniusInfosItem item = obj.GetComponent<TipsGeniusInfosItem>();
		return item;
	}
	
	void EventSetData(TipsGeniusInfosItem item,PowerAreaOtherHeroDetailData data)
	{
		item.InitPowerAreaHeroItem(data, EventClickData);
	}
	
	void EventClickData(PowerAreaOtherHeroDetailData data)
	{
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherHeroDetailUI", 0);
        PowerAreaOtherHeroDetailUI ui1 = (PowerAreaOtherHeroDetailUI)ui;
        // FindIndex compares entries with ==. It gives -1 if data is no longer in the list.
        int index = _listDatas.FindIndex(delegate(PowerAreaOtherHeroDetailData item){return item == data;});
        ui1.InitialListDatas(_listDatas, index, EventSelectIndex);
	}

    public void EventSelectIndex(PowerAreaOtherHeroDetailData data)
    {
        
    }

	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

    /// <summary>
    /// 根据道具ID，获取背包英雄的ID集合
    /// </summary>
    private List<PowerAreaOtherHeroDetailData> GetGeniusForItemId(int itemId,int subType)
    {
        // Each pair holds an item id in key and a count in value.
        List<net_pb.PBIntKeyValue> listItem = ExlField_Chest.GetItemIdNumForBoxId(itemId);
        // Null on a missing or empty chest. Initial treats that case as an empty list.
        if (listItem == null || listItem.Count < 1) return null;
        List<PowerAreaOtherHeroDetailData> listGenius = new List<PowerAreaOtherHeroDetailData>();
        for (int i = 0; i < listItem.Count; i++)
        {
            net_pb.PBIntKeyValue item = listItem[i];
            int itemType = ExlField_Item.GetItemType(item.key);
	
			// Entries that convert to null are skipped, so the result can be shorter than the
			// chest list.
			PowerAreaOtherHeroDetailData data = ItemIdConvertGenius(item.key,itemType,item.value,subType);
			if(data != null)
				listGenius.Add(data);
        }
        return listGenius;
    }

	PowerAreaOtherHeroDetailData ItemIdConvertGenius(int itemId,int itemType ,int itemCount,int subType)
	{
		// The three item arguments are read as id, level and talent. The branches below change
		// them by case. For example, with arguments (101, 5, 3): a HEROLIST box gives Level 40,
		// Talent 3 and "3+". A HEROLIST_EX box gives Level 40, Talent 5 and "5+". Any other type
		// keeps (101, 5, 3) and "3".
		int Id = ExlField_Item.GetItemArg1(itemId);
		int Level = ExlField_Item.GetItemArg2(itemId);
		int Talent = ExlField_Item.GetItemArg3(itemId);
		string strTalent = Talent.ToString();

		// subType 3 takes precedence over the item type and always shows level 1 and talent 1 with
		// no "+".
		if(subType == 3)   //为两种技能书做适配
		{
			Level = 1;
			Talent = 1;
			strTalent = Talent + "";
		}
		else if(itemType == (int)BaseItemType.TYPE_BOX_HEROLIST)   //当前等级最优
		{
			strTalent = Talent + "+";
			Level = 40;
		}
		else if(itemType == (int)BaseItemType.TYPE_BOX_HEROLIST_EX)   //天赋
		{
			Talent = Level;
			strTalent = Level + "+";
			Level = 40;
		}

		PowerAreaOtherHeroDetailData data = new PowerAreaOtherHeroDetailData()
		{
			ItemId = itemId,ItemType = itemType,
			Id = Id,Level = Level,Talent = Talent,StrTalent = strTalent
		};

		return data;
	}
}
