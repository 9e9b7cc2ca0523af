using System.Collections.Generic;

/// <summary>
/// A config table: the column names and the rows. The first column is the row id; Init builds the
/// id lookup, and must run again whenever RowList is replaced.
/// </summary>
public class ExlData
{
	public string[] FieldNames;

	public ExlRow[] RowList;

	private Dictionary<int, ExlRow> mRowDic = new Dictionary<int, ExlRow>();

	public void Init()
	{
		mRowDic.Clear();
		for (int i = 0; i < RowList.Length; i++)
		{
			// A repeated id keeps its first row.
			if (RowList[i] != null && RowList[i].FieldList.Length > 0 && RowList[i].FieldList[0] is int && !mRowDic.ContainsKey((int)RowList[i].FieldList[0]))
			{
				mRowDic.Add((int)RowList[i].FieldList[0], RowList[i]);
			}
		}
	}

	/// <summary>
	/// Column index by header name; a missing column gives -1 and false.
	/// </summary>
	public bool GetFieldByName(string name, out int index)
	{
		index = System.Array.IndexOf(FieldNames, name);
		return index >= 0;
	}

	public int GetFieldCount()
	{
		return FieldNames.Length;
	}

	public int GetRowCount()
	{
		return RowList.Length;
	}

	public ExlRow GetRowById(int id)
	{
		ExlRow row;
		mRowDic.TryGetValue(id, out row);
		return row;
	}

	/// <summary>
	/// Null when the index is outside the table.
	/// </summary>
	public ExlRow GetRowByIndex(int index)
	{
		if (index < 0 || index >= RowList.Length)
		{
			return null;
		}
		return RowList[index];
	}

	public object GetField(int id, int fieldIndex)
	{
		return GetRowById(id).GetRowField(fieldIndex);
	}

	public object GetFieldByRowIndexAndFieldIndex(int rowIndex, int fieldIndex)
	{
		return RowList[rowIndex].GetRowField(fieldIndex);
	}
}
