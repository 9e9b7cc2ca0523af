/*
 * Resolves the EggItem table's columns, several of them under names that differ from the field
 * names. It then reads a row's size, colour or item count by row id and returns it as an integer.
 */
using UnityEngine;

public class ExlField_EggItem
{
    public static readonly int OrderId;             //活动id或者当前批次id
    public static readonly int ID;                  //物品id
    public static readonly int IDGroup;             //物品组
    public static readonly int Probability;         //基础概率
    public static readonly int Size;                //物品体积
    public static readonly int isOnlyOnce;
    public static readonly int Colour;              //物品颜色
    public static readonly int SortId;              //排序
    public static readonly int ItemCount;           //物品数量
    public static readonly int EggLevel;            //砸蛋等级
    static ExlField_EggItem()
    {
        ExlData exlData = ExlDataMgr.EggItem;

        if (exlData == null)
        {
            return;
        }

        // Some table columns fill fields with different names: ItemId fills ID, IdGroup fills
        // IDGroup, OnlyOnce fills isOnlyOnce, Id fills SortId, and ItemAccount fills ItemCount.
        exlData.GetFieldByName("OrderId", out OrderId);
        exlData.GetFieldByName("ItemId", out ID);
        exlData.GetFieldByName("IdGroup", out IDGroup);
        exlData.GetFieldByName("Probability", out Probability);
        exlData.GetFieldByName("Size", out Size);
        exlData.GetFieldByName("OnlyOnce", out isOnlyOnce);
        exlData.GetFieldByName("Colour", out Colour);
        exlData.GetFieldByName("Id", out SortId);
        exlData.GetFieldByName("ItemAccount", out ItemCount);
        exlData.GetFieldByName("EggLevel", out EggLevel);
    }

    /// <summary>
    /// Parses the Size cell through its text form. A missing row yields 1, the same fallback the
    /// colour and count getters use, so a caller cannot tell a missing row from a stored 1.
    /// </summary>
    public static int GetEggItemSize(int id)
    {
        ExlRow er = ExlDataMgr.EggItem.GetRowById(id);
        if (er != null)
        {
            return int.Parse(er.GetRowField(Size).ToString());
        }
        return 1;
    }
    /// <summary>
    /// The value returned here comes from the Colour column.
    /// </summary>
    public static int GetEggItemQua(int id)
    {
        ExlRow er = ExlDataMgr.EggItem.GetRowById(id);
        if (er != null)
        {
            return int.Parse(er.GetRowField(Colour).ToString());
        }
        return 1;
    }
    public static int GetEggItemCount(int id)
    {
        ExlRow er = ExlDataMgr.EggItem.GetRowById(id);
        if (er != null)
        {
            return int.Parse(er.GetRowField(ItemCount).ToString());
        }
        return 1;
    }
}
