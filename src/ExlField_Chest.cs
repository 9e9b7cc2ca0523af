/*
 * Maps the Chest table's columns to static handles and turns a chest's item columns into key/value
 * pairs. The static constructor sets the handles once before first use, leaving them 0 when
 * ExlDataMgr.Chest is null. GetItemIdNumForBoxId reads the GetItem and GetNum cells of one row as
 * parallel '|'-separated lists.
 */
using System;
using System.Collections.Generic;


public class ExlField_Chest
{
    /// <summary>
    /// 静态构造函数，字段赋值
    /// </summary>
    static ExlField_Chest()
    {
        ExlData data = ExlDataMgr.Chest;
        if (data != null)
        {
            data.GetFieldByName("ChestID", out ChestID);//宝箱id
            data.GetFieldByName("OpenLimit", out OpenLimit);//开启所需钥匙数量
            data.GetFieldByName("Arg1", out Arg1);//英金库存下限
            data.GetFieldByName("Arg2", out Arg2);//英金上限
            data.GetFieldByName("Arg3", out Arg3);//开启次数

            data.GetFieldByName("GetItem", out GetItem);//获取一次开启宝箱的道具
            data.GetFieldByName("GetNum", out GetNum);//获取一次开启宝箱的道具数量

            data.GetFieldByName("Pro", out Pro);//道具系数


            data.GetFieldByName("ShowType", out ShowType);//展示类型
            data.GetFieldByName("IfPopup", out IfPopup);//是否显示弹
        }
    }

    /// <summary>
    /// 通过宝箱Id获取宝箱内道具Id与数量
    /// </summary>
    /// <param name="boxId"></param>
    /// <returns></returns>
    public static List<net_pb.PBIntKeyValue> GetItemIdNumForBoxId(int boxId)
    {
        ExlRow ExlChest = ExlDataMgr.Chest.GetRowById(boxId);
        // An unknown boxId returns null, not an empty list, so callers have to handle both
        // results.
        if (ExlChest == null) return null;

        List<net_pb.PBIntKeyValue> boxLsit = new List<net_pb.PBIntKeyValue>();
        string itemId = ExlChest.GetRowField(GetItem).ToString();
        string itemNum = ExlChest.GetRowField(GetNum).ToString();
        char[] split = new char[] { '|' };
        string[] spId = itemId.Split(split);
        string[] spNum = itemNum.Split(split);
        // Ids and counts are paired by position, and the loop stops at the shorter list. For
        // example "101|102|-1" with "5|3|1" gives (101,5) and (102,3); the third pair is dropped
        // because its id is -1.
        for (int i = 0; i < spId.Length && i < spNum.Length; i++)
        {
            // int.Parse throws on any piece that is not an integer.
            int id = int.Parse(spId[i]);
            int amount = int.Parse(spNum[i]);
            if (id != -1 && amount != -1)
            {
                net_pb.PBIntKeyValue box = new net_pb.PBIntKeyValue();
                box.key = id;
                box.value = amount;
                boxLsit.Add(box);
            }
        }
        return boxLsit;
    }

    public static readonly int ChestID;
    public static readonly int OpenLimit;
    public static readonly int Arg1;
    public static readonly int Arg2;
    public static readonly int Arg3;
    public static readonly int GetItem;
    public static readonly int GetNum;
    public static readonly int Pro;
    public static readonly int ShowType;

    public static readonly int IfPopup;



}  
