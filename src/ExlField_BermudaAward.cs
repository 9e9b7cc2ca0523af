/*
 * Resolves the BermudaAward table's column positions by name, once, into static indices, then
 * turns one row into five reward tiers and finds the lowest power value across all rows. The
 * static constructor runs before any static method of the class, so GetResultByRow, GetIsEffect
 * and GetMinPower read indices that are already set; if the table is null, every index keeps the
 * default 0. GetResultByRow calls GetIsEffect once per tier, and each tier's RewardInfoResult
 * fills in its own display name through SetItemName before it is added to the list.
 */
using System.Collections.Generic;

public class ExlField_BermudaAward
{
	public static readonly int ID;
	public static readonly int AreaStart;

	public static readonly int PowerRange;

	public static readonly int Target_1;

	public static readonly int Arg1_1;

	public static readonly int Arg1_2;

	public static readonly int Arg1_3;

	public static readonly int Target_2;

	public static readonly int Arg2_1;

	public static readonly int Arg2_2;

	public static readonly int Arg2_3;

	public static readonly int Target_3;

	public static readonly int Arg3_1;

	public static readonly int Arg3_2;

	public static readonly int Arg3_3;

	public static readonly int Target_4;

	public static readonly int Arg4_1;

	public static readonly int Arg4_2;

	public static readonly int Arg4_3;

	public static readonly int Target_5;

	public static readonly int Arg5_1;

	public static readonly int Arg5_2;

	public static readonly int Arg5_3;

	public static readonly int SpecialEffects_1;

    /// <summary>
    /// Each index is bound by the quoted column name, so that string, not the field name, must
    /// match the table header; declaration order plays no part.
    /// </summary>
    static ExlField_BermudaAward()
    {
        ExlData ex = ExlDataMgr.BermudaAward;

        if (ex != null)
        {
            ex.GetFieldByName("ID", out ID);
            ex.GetFieldByName("AreaStart", out AreaStart);
            ex.GetFieldByName("PowerRange", out PowerRange);
            ex.GetFieldByName("Target_1", out Target_1);
            ex.GetFieldByName("Arg1_1", out Arg1_1);
            ex.GetFieldByName("Arg1_2", out Arg1_2);
            ex.GetFieldByName("Arg1_3", out Arg1_3);
            ex.GetFieldByName("Target_2", out Target_2);
            ex.GetFieldByName("Arg2_1", out Arg2_1);
            ex.GetFieldByName("Arg2_2", out Arg2_2);
            ex.GetFieldByName("Arg2_3", out Arg2_3);
            ex.GetFieldByName("Target_3", out Target_3);
            ex.GetFieldByName("Arg3_1", out Arg3_1);
            ex.GetFieldByName("Arg3_2", out Arg3_2);
            ex.GetFieldByName("Arg3_3", out Arg3_3);
            ex.GetFieldByName("Target_4", out Target_4);
            ex.GetFieldByName("Arg4_1", out Arg4_1);
            ex.GetFieldByName("Arg4_2", out Arg4_2);
            ex.GetFieldByName("Arg4_3", out Arg4_3);
            ex.GetFieldByName("Target_5", out Target_5);
            ex.GetFieldByName("Arg5_1", out Arg5_1);
            ex.GetFieldByName("Arg5_2", out Arg5_2);
            ex.GetFieldByName("Arg5_3", out Arg5_3);
            ex.GetFieldByName("SpecialEffects_1", out SpecialEffects_1);
        }
    }

	/// <summary>
	/// 通过表格获取数据
	/// </summary>
	/// <param name="row"></param>
	/// <returns></returns>
	public static List<RewardInfoResult> GetResultByRow(ExlRow row)
	{
		// Builds tiers 1 to 5 in table order and gives them descending level values 4 down to 0,
		// so the first list entry is level 4 and the last is level 0. Within tier n, Argn_1 goes
		// to type, Argn_2 to id and Argn_3 to num. Every value goes through ToString and Parse, so
		// an empty or non-numeric cell throws FormatException and no list is returned.
		List<RewardInfoResult> reultList = new List<RewardInfoResult>();
		RewardInfoResult result = new RewardInfoResult();
		result.targetPoint = long.Parse(row.GetRowField(ExlField_BermudaAward.Target_1).ToString());
		result.id = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg1_2).ToString());
		result.num = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg1_3).ToString());
		result.type = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg1_1).ToString());
		
		result.isEffect = GetIsEffect(row,1);
		
		result.level = 4;
		// Called only after type, id and num are set, because the name is built from them.
		result.SetItemName();
		reultList.Add(result);
		// A fresh object per tier; reusing the previous one would put the same reference in the
		// list several times.
		result = new RewardInfoResult();
		result.targetPoint = long.Parse(row.GetRowField(ExlField_BermudaAward.Target_2).ToString());
		result.id = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg2_2).ToString());
		result.num = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg2_3).ToString());
		result.type = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg2_1).ToString());
		

		result.isEffect = GetIsEffect(row,2);
		
		result.level = 3;
		result.SetItemName();
		reultList.Add(result);
		result = new RewardInfoResult();
		result.targetPoint = long.Parse(row.GetRowField(ExlField_BermudaAward.Target_3).ToString());
		result.id = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg3_2).ToString());
		result.num = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg3_3).ToString());
		result.type = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg3_1).ToString());
		

		result.isEffect = GetIsEffect(row,3);
		result.level = 2;
		result.SetItemName();
		reultList.Add(result);
		result = new RewardInfoResult();
		result.targetPoint = long.Parse(row.GetRowField(ExlField_BermudaAward.Target_4).ToString());
		result.id = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg4_2).ToString());
		result.num = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg4_3).ToString());
		result.type = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg4_1).ToString());
		
		result.isEffect = GetIsEffect(row,4);
		result.level = 1;
		result.SetItemName();
		reultList.Add(result);
		result = new RewardInfoResult();
		result.targetPoint = long.Parse(row.GetRowField(ExlField_BermudaAward.Target_5).ToString());
		result.id = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg5_2).ToString());
		result.num = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg5_3).ToString());
		result.type = int.Parse(row.GetRowField(ExlField_BermudaAward.Arg5_1).ToString());
		result.isEffect = GetIsEffect(row,5);
		result.level = 0;
		result.SetItemName();
		reultList.Add(result);
		return reultList;
	}

	/// <summary>
	/// Splits SpecialEffects_1 on '|' and returns the part for the 1-based tier index. The value is
	/// used only when there are exactly five parts: '0|1|0|0|1' with index 2 yields 1, while '1|1'
	/// yields 0 for every index, as does an index outside 1 to 5. A part that is not an integer
	/// throws.
	/// </summary>
	private static int GetIsEffect(ExlRow row,int index)
	{
		string resultString = row.GetRowField (ExlField_BermudaAward.SpecialEffects_1).ToString ();
		string[] results = resultString.Split ('|');

		if (results.Length == 5 && index<=results.Length && index-1>=0) {
			return int.Parse(results[index-1]);
		}
		return 0;
	}

	/// <summary>
	/// 获取最小的排名
	/// </summary>
	/// <returns></returns>
	public static long GetMinPower()
	{
		// Gathers every comma-separated number in PowerRange across all rows, drops the -1
		// entries, and returns the smallest one left, or -1 when nothing remains. Example: rows
		// '100,200' and '-1,50' give 100, 200, -1, 50; removing -1 and sorting leaves 50, 100,
		// 200, so 50 is returned. An empty cell splits into one empty string, and long.Parse
		// throws on it.
		List<long> listNum = new List<long>();
		for (int i=0;i< ExlDataMgr.BermudaAward.GetRowCount();i++)
		{
			ExlRow row = ExlDataMgr.BermudaAward.GetRowByIndex (i);
			string[] arr = row.GetRowField(ExlField_BermudaAward.PowerRange).ToString().Split (',');
			if (arr != null && arr.Length>0) {
				for(int j=0;j<arr.Length;j++)
				{
					listNum.Add(long.Parse(arr[j]));
				}

			}
		}
		listNum.RemoveAll (item => item == -1);
		listNum.Sort (SortByNum);
		if (listNum.Count > 0) {
			return listNum [0];
		} else {
			return -1;
		}
	}

	/// <summary>
	/// Ascending order, so after Sort the minimum sits at index 0.
	/// </summary>
	private static int SortByNum(long a ,long b)
	{
		return a.CompareTo (b);
	}


}

/// <summary>
/// Holds one reward tier; isEffect starts at -1, but GetResultByRow always overwrites it with 0 or
/// a parsed value.
/// </summary>
public class RewardInfoResult
{

	public long targetPoint;
	public int num;
	public int id;
	public int level;
	public int type;
	public string nameStr = string.Empty;
	/// <summary>
	/// -1不显示，0不显示特效，1显示特效
	/// </summary>
	public int isEffect=-1;
	/// <summary>
	/// Only type 7 gets a name; for any other type nameStr keeps its current value, which is empty
	/// on a new object. The name comes from RewardTools.GetRewardNameLab through a PBReward built
	/// with type, id as arg1 and num as arg2.
	/// </summary>
	public void SetItemName()
	{
		if(type == 7)
		{
			nameStr = RewardText(type, id,num);
			nameStr = RewardText(type, id,num);
		}

	}

	private string RewardText(int type, long arg1, int arg2) {
		return RewardTools.GetRewardNameLab (new net_pb.PBReward (){
			type = type,
			arg1 =  arg1,
			arg2 = arg2,
		});
	}
}
