/*
 * Shows a chest item's name, colour, description and a grid of the item-and-count pairs it
 * contains. Initial does nothing when the item id has no table row. Otherwise it loads the
 * contents, starts a coroutine that builds one Paypackage_info cell per pair, and fills the
 * labels.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TipsItemInfosUI : ComponentBase
{
    public UILabel LabItemName;
    public UILabel LabItemDesc;
    public UIScrollView ScrollView;
    public UIGrid GridParent;
    public Paypackage_info ItemPrefab;

	List<net_pb.PBIntKeyValue> _listDatas = null;
    List<Paypackage_info> _listItems = new List<Paypackage_info>();

	public void Initial(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row!=null) 
		{
            // Each pair is an item id and a count. A null result becomes an empty list, so the
            // grid shows no cells.
            _listDatas = ExlField_Chest.GetItemIdNumForBoxId(itemId);
            if (_listDatas == null) _listDatas = new List<net_pb.PBIntKeyValue>();

			StartCoroutine(LoadAllItems());
            string strDesc = string.Empty;
            // When this check is true, the name text is used as a format string, and {0} is filled
            // with the player's owned count formatted by GameCoinUtil.CoinFormat.
            if (ExlField_Item.GetItemTypeState(itemId))
            {
                string color = row.GetRowField(ExlField_Item.ItemColor).ToString();
                // The colour field is an "r|g|b" string of 0–255 values. For example, "255|155|0"
                // gives roughly (1, 0.61, 0). Fewer than three parts or non-numeric parts throw
                // here.
                LabItemName.color = new Color(float.Parse(color.Split('|')[0]) / 255, float.Parse(color.Split('|')[1]) / 255, float.Parse(color.Split('|')[2]) / 255);
                LabItemName.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(itemId)));
            }
            else
            {
                string color = row.GetRowField(ExlField_Item.ItemColor).ToString();
                LabItemName.color = new Color(float.Parse(color.Split('|')[0]) / 255, float.Parse(color.Split('|')[1]) / 255, float.Parse(color.Split('|')[2]) / 255);
                LabItemName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            }
            strDesc = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
			// A translation of "0" means no description.
			if (strDesc == "0") strDesc = string.Empty;
			LabItemDesc.text = strDesc;
		}
	}
	
	IEnumerator LoadAllItems()
	{
		// The cell list, the data list, a cell creator and a binder go to
		// AllianceBossHelper.SetListData. The grid is then laid out again and the scroll view
		// moved back to its start.
		AllianceBossHelper.SetListData<Paypackage_info, net_pb.PBIntKeyValue>(_listItems, _listDatas,
		                                                                                                EventGetItem, EventSetData);

		GridParent.Reposition();
		ScrollView.ResetPosition();

		yield return 0;
	}
	
	Paypackage_info EventGetItem()
	{
		// Cells are copies of ItemPrefab under the grid, switched on because the prefab may be
		// inactive.
		GameObject obj = NGUITools.AddChild(GridParent.gameObject,ItemPrefab.gameObject);
		obj.SetActive(true);
		Paypackage_info item = obj.GetComponent<Paypackage_info>();
		return item;
	}
	
    void EventSetData(Paypackage_info item, net_pb.PBIntKeyValue data)
	{
		// key is the item id and value is the count shown on the cell.
		item.InitItemShow(data.key, data.value);
	}
	
	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
}
