/*
 * Resolves the ShopGroup columns once in the static constructor, then answers two questions per
 * group id: whether it needs unlocking, and which item group its goods map to. Both lookups treat
 * a missing row as the negative answer.
 */
using UnityEngine;

public class ExlField_ShopGroup
{


	public static readonly int ID;
	public static readonly int GroupName;
	public static readonly int ShowOrder;
	public static readonly int IfLock;
	public static readonly int IfItem;
	public static readonly int ItemGroup;
	
	static ExlField_ShopGroup()
	{
		var data = ExlDataMgr.ShopGroup;
		if( data != null )
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("GroupName", out GroupName);
			data.GetFieldByName("ShowOrder", out ShowOrder);
			data.GetFieldByName("IfLock", out IfLock);
			data.GetFieldByName("IfItem", out IfItem);
			data.GetFieldByName("ItemGroup", out ItemGroup);
						
		}
	}

    //解锁这个类型的商品是否需要玩家解锁
    public static bool IfUnlockByID(int id)
    {
        // True only when IfLock equals exactly 1; a missing row counts as not locked.
        ExlRow line = ExlDataMgr.ShopGroup.GetRowById(id);
        if (line != null)
        {
            return (int)line.GetRowField(IfLock) == 1;
        }
        return false;
    }

    //如果group的商品是物品，则返回该物品在道具表的group的id
    //返回-1表示不是物品，不需要到道具表中查找数据
    public static int GetItemGroup(int id)
    {
        // A missing row also returns -1, the same as a group whose IfItem is not 1.
        ExlRow line = ExlDataMgr.ShopGroup.GetRowById(id);
        if (line != null && (int)line.GetRowField(IfItem) == 1)
        {
            return (int)line.GetRowField(ItemGroup);
        }
        return -1;
    }

	
}
