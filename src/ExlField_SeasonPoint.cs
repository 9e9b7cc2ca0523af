/*
 * Resolves the five SeasonPoint column names to static int handles once, in the static
 * constructor. If ExlDataMgr.SeasonPoint is null at that time, all five stay 0.
 */
using UnityEngine;

public class ExlField_SeasonPoint
{
    
	//赛季id
	public static readonly int Rank;
	//事件类型ID
	public static readonly int EventType;
	//Way_to_Get	获取方式
	public static readonly int GetWay;
	//RankRange
	public static readonly int RankRange;
	//获取赛季积分
	public static readonly int GetPoint;
    
	static ExlField_SeasonPoint()
	{
		var data = ExlDataMgr.SeasonPoint;
		if( data != null )
		{    
			data.GetFieldByName("Rank",out Rank);
			data.GetFieldByName("EventType",out EventType);
			data.GetFieldByName("GetWay",out GetWay);
			data.GetFieldByName("RankRange",out RankRange);
			data.GetFieldByName("GetPoint",out GetPoint);      
		}
	}
}
