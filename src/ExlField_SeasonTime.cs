/*
 * Reads season timing rows from the SeasonTime table. The static constructor resolves each column
 * handle, then also collects the Part_1..Part_4 handles into PartArray so the parts can be walked
 * by index. Both GetStartEndStr overloads take a start label from the first part cell and an end
 * label from the last filled part. If the table was null at startup, PartArray stays null and both
 * overloads throw NullReferenceException.
 */
using System;

public class ExlField_SeasonTime
{

	public static readonly int Id;
	public static readonly int SeasonName;
	public static readonly int Part_1;
	public static readonly int Part_2;
	public static readonly int Part_3;
	public static readonly int Part_4;
	public static readonly int ServerId;
	public static readonly int CrossServerId;
	public static readonly int OverTime;

	public static readonly int[] PartArray;

	static ExlField_SeasonTime()
	{
		var data = ExlDataMgr.SeasonTime;
		if( data != null )
		{
			data.GetFieldByName("Id", out Id);
			data.GetFieldByName("SeasonName", out SeasonName);
			data.GetFieldByName("Part_1", out Part_1);
			data.GetFieldByName("Part_2", out Part_2);
			data.GetFieldByName("Part_3", out Part_3);
			data.GetFieldByName("Part_4", out Part_4);
			data.GetFieldByName("ServerId", out ServerId);
			data.GetFieldByName("CrossServerId", out CrossServerId);
			data.GetFieldByName("OverTime", out OverTime);

            // The names are built with string.Format, so PartArray[i] holds the same handle as
            // Part_{i+1}.
            int PathCount = 4;
            PartArray = new int[PathCount];
            for (int i = 0; i < PathCount; i++)
            {
                data.GetFieldByName(string.Format("Part_{0}", i + 1), out PartArray[i]);
            }
		}
	}


	/// <summary>
	/// names[0] is the text before the first comma of Part_1. The loop walks from Part_4 back to
	/// Part_1, skipping cells equal to "-1" and cells that do not split into exactly two comma
	/// parts. The first cell with two parts sets names[1] to its second part and length to its
	/// 1-based position. Example: Part_1 "a,b", Part_2 "c,d", Part_3 and Part_4 "-1" give {"a","d"}
	/// and length 2. If no cell qualifies, names[1] stays null and length stays 0. line must not be
	/// null.
	/// </summary>
	public static string[] GetStartEndStr(ExlRow line,out int length)
	{
		length = 0;
		string[] names = new string[2];
		
		names[0] = line.GetRowField(PartArray[0]).ToString().Split(new char[]{','})[0];

		for (int i = PartArray.Length -1; i > -1 ; i--)
		{
			string s = line.GetRowField(PartArray[i]).ToString();
			if(s.Equals("-1")) 
			{
				continue;
			} 
			else
			{
				string[] strs = line.GetRowField(PartArray[i]).ToString().Split(new char[]{','});
				if(strs.Length == 2)
				{
					length = i + 1;
					names[1] = strs[1];
					break;
				}
			}
		}
		return names;
	}

		/// <summary>
		/// Same backward walk as the overload above, but it does not report which part supplied the
		/// end label.
		/// </summary>
		public static string[] GetStartEndStr(ExlRow line)
	{
		string[] names = new string[2];
		
		names[0] = line.GetRowField(PartArray[0]).ToString().Split(new char[]{','})[0];

		for (int i = PartArray.Length -1; i > -1 ; i--)
		{
			string s = line.GetRowField(PartArray[i]).ToString();
			if(s.Equals("-1")) 
			{
				continue;
			} 
			else
			{
				string[] strs = line.GetRowField(PartArray[i]).ToString().Split(new char[]{','});
				if(strs.Length == 2)
				{
					
					names[1] = strs[1];
					break;
				}
			}
		}
		return names;
	}

	
}
