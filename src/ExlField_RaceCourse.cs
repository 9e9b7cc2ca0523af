/*
 * Turns the day counts stored in a RaceCourse season row into millisecond durations and end times.
 * Column indexes are resolved once in the static constructor, before first use. Both methods look
 * up the season row by ID and read one Time column from it.
 */
using UnityEngine;
using net_pb;

public class ExlField_RaceCourse
{
	
	public static readonly int BattleRank;
	public static readonly int Time_1;
	public static readonly int Time_2;
	public static readonly int Time_3;
	public static readonly int Time_4;
	public static readonly int Time_5;
	public static readonly int Time_6;
	public static readonly int Time_7;

	static ExlField_RaceCourse ()
	{
		ExlData tableData = ExlDataMgr.RaceCourse;
		if(tableData!=null)
		{
			//设置每一列对应的变量
			tableData.GetFieldByName ("BattleRank", out BattleRank);		
			tableData.GetFieldByName ("Time_1", out Time_1);
			tableData.GetFieldByName ("Time_2", out Time_2);
			tableData.GetFieldByName ("Time_3", out Time_3);
			tableData.GetFieldByName ("Time_4", out Time_4);
			tableData.GetFieldByName ("Time_5", out Time_5);
			tableData.GetFieldByName ("Time_6", out Time_6);
			tableData.GetFieldByName ("Time_7", out Time_7);
		}
	}

	public static long GetPaiWeiShowTime(int seasonId)
	{
		// Milliseconds in a day: 3,600,000 × 24 = 86,400,000, which fits in an int before it is
		// widened to long.
		long oneDay =3600000*24;
		ExlRow row = ExlDataMgr.RaceCourse.GetRowById(seasonId);
		if(row!=null)
		{
			// Time_1 holds a day count, so 2 days give 172,800,000 ms; a missing season row
			// returns 0.
			int showDay = int.Parse (row.GetRowField (Time_1).ToString());
			long showTime = showDay*oneDay;
			return showTime;
		}
				
		return 0;   
	}

	public static long GetRaceCourseEndTime(int seasonId,int raceCourseId, long raceCourseStartTime)
	{
		long raceCourseEndTime = raceCourseStartTime;
		ExlRow row = ExlDataMgr.RaceCourse.GetRowById(seasonId);
		if(row!=null)
		{			
			int time = 0;
			// Each race course ID selects one column from Time_2 to Time_7. Any other ID leaves
			// time at 0, so the start time is returned unchanged.
			switch (raceCourseId) {
				 case (int)ERaceCourse.ERACE_COURE_ID_64:
					time = int.Parse (row.GetRowField (Time_2).ToString());
					break;
				  case (int)ERaceCourse.ERACE_COURE_ID_32:
					time = int.Parse (row.GetRowField (Time_3).ToString());
					break;
				  case (int)ERaceCourse.ERACE_COURE_ID_16:
					time = int.Parse (row.GetRowField (Time_4).ToString());
					break;
				  case (int)ERaceCourse.ERACE_COURE_ID_8:
					time = int.Parse (row.GetRowField (Time_5).ToString());
					break;
				  case (int)ERaceCourse.ERACE_COURE_ID_4:
					time = int.Parse (row.GetRowField (Time_6).ToString());
					break;
				  case (int)ERaceCourse.ERACE_COURE_ID_2:
					time = int.Parse (row.GetRowField (Time_7).ToString());
					break;
			   }
			// Converts the days to milliseconds before adding them: 3 days add 259,200,000 ms to
			// the start.
			raceCourseEndTime+=time*24*60*60*1000;
		}
		return raceCourseEndTime;
	}
}
