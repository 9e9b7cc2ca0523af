using System.Globalization;
using UnityEngine;

/// <summary>
/// A config table as it is stored (Resources/Data/&lt;Name&gt;.asset): the column names, the column
/// types (int, long, float, double, bool, string) and the rows, each row its cells joined by tabs.
/// Missing cells at the end of a row are empty; an empty number cell is 0.
/// </summary>
public class ExlDataAsset : ScriptableObject
{
	public string[] names;

	public string[] types;

	public string[] rows;

	/// <summary>
	/// Builds a new ExlData on each call, so a caller may change its rows freely.
	/// </summary>
	public ExlData GetExlData()
	{
		ExlData data = new ExlData();
		data.FieldNames = names;
		data.RowList = new ExlRow[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			string[] cells = rows[i].Split('\t');
			data.RowList[i] = new ExlRow();
			data.RowList[i].FieldList = new object[names.Length];
			for (int j = 0; j < names.Length; j++)
			{
				data.RowList[i].FieldList[j] = ParseCell(types[j], j < cells.Length ? cells[j] : string.Empty);
			}
		}
		data.Init();
		return data;
	}

	private static object ParseCell(string type, string cell)
	{
		bool empty = cell.Length == 0;
		switch (type)
		{
			case "int":
				return empty ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
			case "long":
				return empty ? 0L : long.Parse(cell, CultureInfo.InvariantCulture);
			case "float":
				return empty ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
			case "double":
				return empty ? 0d : double.Parse(cell, CultureInfo.InvariantCulture);
			case "bool":
				return cell == "1" || cell == "true";
			default:
				return cell;
		}
	}
}
