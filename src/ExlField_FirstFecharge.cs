/*
 * Resolves FirstFecharge column indexes once and finds a reward item for a server. GetReward walks
 * the rows in order and considers only those with AutomaticUse equal to 1. It returns the ItemId
 * text of the first of these whose EffectiveArea covers the server id.
 */
using System;

public class ExlField_FirstFecharge
{
    public static readonly int OrderId;
	public static readonly int ItemId;
	public static readonly int Duration;
	public static readonly int EffectiveArea;
	public static readonly int AutomaticUse;
	
    static ExlField_FirstFecharge()
    {
        ExlData exlData = ExlDataMgr.FirstFecharge;
        if(exlData != null)
        {
			exlData.GetFieldByName("OrderId", out OrderId) ;
			exlData.GetFieldByName("ItemId", out ItemId) ;
			exlData.GetFieldByName("Duration", out Duration) ;
			exlData.GetFieldByName("EffectiveArea", out EffectiveArea) ;
			exlData.GetFieldByName("AutomaticUse", out AutomaticUse) ;

        }
    }
	//根据服务器编号获得自动使用的首充奖励物品
	public static string GetReward(int serverid)
    {
        ExlRow exlRow = null;
        //遍历table里面所有的项
        for (int id = 0; id < ExlDataMgr.FirstFecharge.GetRowCount(); id++)
        {
            exlRow = ExlDataMgr.FirstFecharge.GetRowByIndex(id);
            if ( exlRow != null && (int)exlRow.GetRowField(AutomaticUse) == 1)
            {
                string areaText = exlRow.GetRowField(EffectiveArea).ToString();
                string[] _text = areaText.Split(new char[] { ',' });
                // EffectiveArea is either one server id, matched as text ("12" matches serverid
                // 12), or an inclusive "low,high" pair such as "1,10"; any other part count never
                // matches.
                if(_text.Length == 1)
                {
                    if (serverid.ToString() == _text[0])
                        return exlRow.GetRowField(ItemId).ToString();
                }
                else if(_text.Length == 2)
                {
                    int low = int.Parse(_text[0]);
                    int high = int.Parse(_text[1]);
                    if(low<= serverid && serverid <= high)
                        return exlRow.GetRowField(ItemId).ToString();
                }
            }
        }
        // Empty when no auto-use row covers the server.
        return string.Empty;
    }

}
