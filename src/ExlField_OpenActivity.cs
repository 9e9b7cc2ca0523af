/*
 * Resolves column indices of the OpenActivity table once, in the static constructor, and then uses
 * them to read rows. Each row has an ID column and nine numbered slots, and each slot has a type,
 * Num, NewNum and Integral column. GettLineByID scans the rows for a matching ID. GetTextByID
 * takes that row's slots, fetches a translation template for each qualifying slot and formats the
 * slot's amount into it. If the table is null when the class is first touched, every index stays
 * at its default of 0.
 */
using System;
using UnityEngine;

public class ExlField_OpenActivity : MonoBehaviour
{
	public static readonly int ID;
	/// <summary>
	/// Slot i reads the columns suffixed i+1, so slot 0 maps to "ActivityType_1" and slot 8 maps to
	/// "ActivityType_9".
	/// </summary>
	public static readonly int Count = 9;

	/// <summary>
	/// These arrays hold column indices, not cell values, and the static constructor fills them.
	/// </summary>
	public static readonly int[] ActivityType = new int[Count];
	public static readonly int[] Num = new int[Count];
	public static readonly int[] NewNum = new int[Count];
	public static readonly int[] Integral = new int[Count];

	static ExlField_OpenActivity ()
	{
		ExlData data = ExlDataMgr.OpenActivity;
		// When the table is missing, both ID and every array entry stay 0.
		if (null != data) {
			data.GetFieldByName ("ID", out ID);
            for (int i = 0; i < Count; ++i)
            {
                data.GetFieldByName("ActivityType_" + (i+1), out ActivityType[i]);
                data.GetFieldByName("Num_" + (i+1), out Num[i]);
                data.GetFieldByName("NewNum_" + (i+1), out NewNum[i]);
                data.GetFieldByName("Integral_" + (i+1), out Integral[i]);
            }

		}
	}

    /// <summary>
    /// Linear scan by the ID column. When no row matches, null is returned.
    /// </summary>
    public static ExlRow GettLineByID(int activityId)
    {
        ExlRow line = null;
        // The first matching row is returned, so any later row with the same ID is never reached.
        for (int i = 0; i < ExlDataMgr.OpenActivity.GetRowCount(); i++)
        {
            line = ExlDataMgr.OpenActivity.GetRowByIndex(i);
            if (line!= null)
            {
                // The cast requires the ID cell to box an int, otherwise it throws
                // InvalidCastException.
                int field_Id = (int) line.GetRowField(ID);
                if(field_Id == activityId)
                {
                    return line;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Joins one translated line per slot whose type and NewNum are both positive, separated by
    /// "\n". An unmatched id or an empty table yields an empty string.
    /// </summary>
    public static string GetTextByID(int activityId)
    {
        ExlRow line = GettLineByID(activityId);
        string str = String.Empty;
        if (line != null)
        {
            for (int i = 0;i <Count;i++)
            {
                // Both cells are unboxed as int, so the table must store them as ints.
                int type = (int) line.GetRowField(ActivityType[i]);
                int amount = (int)line.GetRowField(NewNum[i]);
                if (amount > 0 && type > 0)
                {
                    // The Integral cell holds a translation key, and its translated text is used
                    // as a format template.
                    string translation = ExlDataMgr.GetTranslation(line.GetRowField(Integral[i]).ToString());
                    // A "-1" translation drops the slot without adding a separator.
                    if(translation == "-1")
                        continue;
                    if(str != string.Empty)
                        str += "\n";
                    if (amount != 0)
                        str += string.Format(translation, 1, 1f*amount);
                }
            }
        }
        return str;
    }
}
