/*
 * Manages two ItemInfoItem slots in one row. InitItemInfo fills the first inactive slot, and
 * ResetItemInfoGroup hides both slots and zeroes their ids.
 */
using UnityEngine;
/// <summary>
/// 描述用Item背包内的道具，一个物品分两个框绑定的脚本
/// </summary>
public class ItemInfoGroup : MonoBehaviour {

	
	//每一项元素的物品格式一致
	public ItemInfoItem[] Iteminfo;
	public int[] ItemId = new int[2];
	
	public void InitItemInfo(int itemid, int itemstate , int allianceItemQua = 1)
	{
		// If slot 0 is inactive, slot 0 is used; otherwise slot 1 is used. A third call therefore
		// overwrites slot 1.
		int id = 0;
		if(!Iteminfo[id].gameObject.activeSelf)
		{
			Iteminfo[id].gameObject.SetActive(true);
		}
		else
		{
			id = 1;
		}

		ItemId[id] = itemid;
        if (!Iteminfo[id].gameObject.activeSelf)
        {
            Iteminfo[id].gameObject.SetActive(true);
        }
        Iteminfo[id].InitItemList(itemid, itemstate, allianceItemQua);
	}
	
	public void ResetItemInfoGroup()
	{
		if(Iteminfo[0].gameObject.activeSelf)
		{
			Iteminfo[0].gameObject.SetActive(false);
		}
		if(Iteminfo[1].gameObject.activeSelf)
		{
			Iteminfo[1].gameObject.SetActive(false);
		}
		Iteminfo[0].ItemId = 0;
		Iteminfo[1].ItemId = 0;
	}
}
