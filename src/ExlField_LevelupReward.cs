/*
 * Resolves the LevelupReward table's column handles, including ten numbered pairs of item and
 * count columns that are kept in two parallel arrays.
 */
using UnityEngine;


public class ExlField_LevelupReward
{
    public static readonly int ID;
    public static readonly int BuildID;
    public static readonly int Level;
    public static readonly int Num;
    public static readonly int[] ItemID;
    public static readonly int[] Count;

    public static readonly int Show_1;
    public static readonly int Show_2;

    #region 构造函数 -- ExlField_LevelupReward

    /// <summary>
    /// Num and both arrays are set before the table check, so the arrays always hold 10 entries.
    /// Their handles stay 0 when the table is missing.
    /// </summary>
    static ExlField_LevelupReward()
    {
        ExlField_LevelupReward.Num = 10;
        ExlField_LevelupReward.ItemID = new int[ExlField_LevelupReward.Num];
        ExlField_LevelupReward.Count = new int[ExlField_LevelupReward.Num];

        ExlData xmlData = ExlDataMgr.LevelupReward;

        if (xmlData != null)
        {
            xmlData.GetFieldByName("ID", out ID);
            xmlData.GetFieldByName("BuildID", out BuildID);
            xmlData.GetFieldByName("Level", out Level); 
            xmlData.GetFieldByName("Show_1", out Show_1);
            xmlData.GetFieldByName("Show_2", out Show_2);

            // Slot i holds the handles of columns ItemID_{i+1} and Count_{i+1}, so slot 0 maps to
            // ItemID_1 and Count_1, and slot 9 maps to ItemID_10 and Count_10.
            for (int i = 0; i < ExlField_LevelupReward.Num; i++)
            {
                xmlData.GetFieldByName(string.Format("ItemID_{0}", i + 1), out ExlField_LevelupReward.ItemID[i]);
                xmlData.GetFieldByName(string.Format("Count_{0}", i + 1), out ExlField_LevelupReward.Count[i]);
            }

        }
    }
    #endregion
}
