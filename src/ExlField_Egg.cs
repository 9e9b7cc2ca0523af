/*
 * Maps the Egg table's columns to fixed positions 0 through 8 instead of looking them up by name.
 * It also offers a lookup from an egg row id to the name of the item that row holds.
 */
using UnityEngine;

public class ExlField_Egg
{
    public static readonly int ID;             //活动
    public static readonly int OrderId;        //活动
    public static readonly int ContentId;      //物品id
    public static readonly int ItemType;       //相对应物品类型id
    public static readonly int ItemId;         //物品通用表id
    public static readonly int Quantity;       //物品数量
    public static readonly int EggProbability; //砸蛋概率
    public static readonly int limitNum;       //最大数量限制
    public static readonly int EggLevel;      //砸蛋等级
    /// <summary>
    /// The indices are hard-coded, so they hold only while the table's columns stay in this order.
    /// </summary>
    static ExlField_Egg()
    {
        ID = 0;
        OrderId = 1;
        ContentId = 2;
        ItemType = 3;
        ItemId = 4;
        Quantity = 5;
        EggProbability = 6;
        limitNum = 7;
        EggLevel = 8;
    }


    /// <summary>
    /// Parses the ItemId cell through its text form and asks ExlField_Item for the name. Returns
    /// null when no row has that id.
    /// </summary>
    public static string GetItemName(int eggId)
    {
        ExlRow er = ExlDataMgr.Egg.GetRowById(eggId);
        if (er != null)
        {
            int itemId = int.Parse(er.GetRowField(ItemId).ToString());
            return ExlField_Item.GetItemName(itemId);
        }
        return null;
    }




}
