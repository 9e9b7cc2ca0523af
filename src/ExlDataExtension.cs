/*
 * Extension methods that read one cell of an ExlRow by column index and convert it to an int, a
 * float or a Vector3. Each conversion has two forms. The try-form returns a bool and gives the
 * value through an out parameter. The plain form calls the try-form and returns whatever it wrote,
 * so on failure it hands back -1, 0 or Vector3.zero, which callers cannot tell apart from real
 * data. A null row is treated as a failed read, not as an error.
 */
using System.Globalization;
using UnityEngine;

public static class ExlDataExtension
{

	public static bool GetRowFieldInt(this ExlRow exlRow, int index, out int id)
	{
		if(exlRow != null)
		{
			object tempId = exlRow.GetRowField(index);
			// The cell object is turned into text with ToString and parsed with int.TryParse in
			// the current culture. For example, a cell holding 12 yields 12, while "1.5" or an
			// empty cell fails and falls through to -1.
			if(tempId != null && int.TryParse(tempId.ToString(), out id))
			{
				return true;
			}
		}
		// This line runs both for a null row and for a cell that is null or does not parse, so -1
		// marks every failure case.
		id = -1;
		return false;
	}
	

	public static int GetRowFieldInt(this ExlRow exlRow, int index)
	{
		int id;
		// The bool result is dropped, so a failed read returns the -1 written by the try-form.
		GetRowFieldInt(exlRow, index, out id);
		return id;
	}
	

	/// <summary>
	/// Uses float.TryParse with the invariant culture. On failure the value is 0, which looks the
	/// same as a real 0.
	/// </summary>
	public static bool GetRowFieldFloat(this ExlRow exlRow, int index, out float value)
	{
		if(exlRow != null)
		{
			object val = exlRow.GetRowField(index);
			if(val != null && float.TryParse(System.Convert.ToString(val, CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
			{
				return true;
			}
		}
		value = 0.0f;
		return false;
	}
	

	public static float GetRowFieldFloat(this ExlRow exlRow, int index)
	{
		float value;
		GetRowFieldFloat(exlRow, index, out value);
		return value;
	}
	

	public static bool GetRowFieldVector3(this ExlRow exlRow, int index, out Vector3 pos)
	{
		// The out value is zeroed before any check, so every false return leaves pos at
		// Vector3.zero.
		pos = Vector3.zero;
		if(exlRow != null)
		{
			object val = exlRow.GetRowField(index);
			if(val != null)
			{
				// The text is split on commas. "1.5,2" becomes (1.5, 2, 0) and "1,2,3" becomes (1,
				// 2, 3). Any other piece count returns false. Each piece goes through float.Parse,
				// which throws on a non-numeric piece rather than returning false.
				string[] arr = val.ToString().Split(',');
				if(arr != null)
				{
					if(arr.Length == 2)
					{
						pos.Set(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture), 0f);
						return true;
					}
					else if(arr.Length == 3)
					{
						pos.Set(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture), float.Parse(arr[2], CultureInfo.InvariantCulture));
						return true;
					}
				}
			}
		}
		return false;
	}
	

	public static Vector3 GetRowFieldVector3(this ExlRow exlRow, int index)
	{
		Vector3 val;
		GetRowFieldVector3(exlRow, index, out val);
		return val;
	}
}
