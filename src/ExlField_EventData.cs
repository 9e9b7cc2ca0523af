/*
 * Maps the EventData table's column names to column indexes once, in the static constructor, and
 * keeps them in static readonly fields. GetLeastPower then uses those fields to read rows of
 * ExlDataMgr.EventData. The indexes are filled only when ExlDataMgr.EventData is non-null at type
 * initialization; otherwise each stays 0. GetLeastPower takes rows matching a given Object and
 * EventType and parses their comma-separated PowerRange, AreaStart and ServerID pairs. It returns
 * the power lower bound of the first row whose server and time ranges fit, or else a fallback
 * bound.
 */
using System;

public class ExlField_EventData
{
    public static readonly int ID;
	public static readonly int Object;
	public static readonly int EventType;
	public static readonly int AreaStart;
	public static readonly int ServerID;
	public static readonly int PowerRange;
	public static readonly int Target_1;
	public static readonly int Arg1_1;
	public static readonly int Arg1_2;
	public static readonly int Arg1_3;
	public static readonly int AllianceGift_1;
	public static readonly int Target_2;
	public static readonly int Arg2_1;
	public static readonly int Arg2_2;
	public static readonly int Arg2_3;
	public static readonly int AllianceGift_2;
	public static readonly int Target_3;
	public static readonly int Arg3_1;
	public static readonly int Arg3_2;
	public static readonly int Arg3_3;
	public static readonly int AllianceGift_3;
	public static readonly int PayGroupID;
	
    /// <summary>
    /// Runs once, before the first use of any field or method; readonly static fields can be
    /// assigned only during type initialization, so a null table here leaves every index at 0 for
    /// the rest of the run.
    /// </summary>
    static ExlField_EventData()
    {
        ExlData exlData = ExlDataMgr.EventData;
        if(exlData != null)
        {
            exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("Object", out Object) ;
			exlData.GetFieldByName("EventType", out EventType) ;
			exlData.GetFieldByName("AreaStart", out AreaStart) ;
			exlData.GetFieldByName("ServerID", out ServerID) ;
			exlData.GetFieldByName("PowerRange", out PowerRange) ;
			exlData.GetFieldByName("Target_1", out Target_1) ;
			exlData.GetFieldByName("Arg1_1", out Arg1_1) ;
			exlData.GetFieldByName("Arg1_2", out Arg1_2) ;
			exlData.GetFieldByName("Arg1_3", out Arg1_3) ;
			exlData.GetFieldByName("AllianceGift_1", out AllianceGift_1) ;
			exlData.GetFieldByName("Target_2", out Target_2) ;
			exlData.GetFieldByName("Arg2_1", out Arg2_1) ;
			exlData.GetFieldByName("Arg2_2", out Arg2_2) ;
			exlData.GetFieldByName("Arg2_3", out Arg2_3) ;
			exlData.GetFieldByName("AllianceGift_2", out AllianceGift_2) ;
			exlData.GetFieldByName("Target_3", out Target_3) ;
			exlData.GetFieldByName("Arg3_1", out Arg3_1) ;
			exlData.GetFieldByName("Arg3_2", out Arg3_2) ;
			exlData.GetFieldByName("Arg3_3", out Arg3_3) ;
			exlData.GetFieldByName("AllianceGift_3", out AllianceGift_3) ;
			exlData.GetFieldByName("PayGroupID", out PayGroupID) ;
        }
    }
	//通过该活动内的积分要求获得该活动而要求的积分下限
    public static int GetLeastPower(int ob,int eventtype,int starttime,int serverid)
    {
        // Fallback result: the smallest PowerRange lower bound over matching rows. 0 also means no
        // bound seen yet, so a row whose bound is 0 is replaced by the next row's bound, and 0
        // comes back when no matching row has a two-part PowerRange.
        int getPower = 0;
        //遍历table里面所有的项
        for (int id = 0; id < ExlDataMgr.EventData.GetRowCount(); id++)
        {
            ExlRow exlRow = ExlDataMgr.EventData.GetRowByIndex(id);
            // Both cells are unboxed as int, so they must hold int values for this comparison to
            // run.
            if(exlRow != null && (int)exlRow.GetRowField(Object) == ob && (int)exlRow.GetRowField(EventType) == eventtype)
            {
                //获得该活动的开始时间和服务器编号
                string powerRangeText = exlRow.GetRowField(PowerRange).ToString();
                string areaStartText = exlRow.GetRowField(AreaStart).ToString();
                string serverIdText = exlRow.GetRowField(ServerID).ToString();
                // Each cell is expected as two comma-separated integers such as "100,500"; any
                // other part count skips the checks below that need that cell.
                string[] powerRangeArray = powerRangeText.Split(new char[] { ',' });
                string[] areaArray = areaStartText.Split(new char[] { ',' });
                string[] serverIDArray = serverIdText.Split(new char[] { ',' });

                //没事先找出一个能参加该活动的需求积分的下限，为了当策划没配好情况下的TABLE。先判断出每行需求积分的最小值
                if(powerRangeArray.Length == 2)
                {
                    int low = int.Parse(powerRangeArray[0]);
                    if (getPower == 0)
                        getPower = low;
                    else
                    {
                        if (low < getPower)
                            getPower = low;
                    }
                }
                //判断该活动时间是否开始
                if(powerRangeArray.Length == 2 && areaArray.Length == 2 
                   && serverIDArray.Length == 2 && serverid >= int.Parse(serverIDArray[0]) && serverid <= int.Parse(serverIDArray[1]))
                {
                    //策划把活动没有结束时间配置成-1
                    if (int.Parse(areaArray[1]) != -1)
                    {
                        // Both ends are inclusive. Example: row A has PowerRange "100,500",
                        // AreaStart "10,20" and ServerID "1,5", and row B has "50,300", "21,-1"
                        // and "1,5". For serverid 3 and starttime 25, A sets the fallback to 100
                        // but 25 lies outside 10..20. B lowers the fallback to 50 and, being open
                        // from 21, returns 50.
                        if (int.Parse(areaArray[0]) <= starttime && starttime <= int.Parse(areaArray[1]))
                        {
                            return int.Parse(powerRangeArray[0]);
                        }
                    }
                    else
                    {
                        if (int.Parse(areaArray[0]) <= starttime)
                            return int.Parse(powerRangeArray[0]);
                    }
                }
            }
        }
        // Reached when no row fits both server and time; with serverid 9 in the example above this
        // returns 50.
        return getPower;
    }
}
