/// <summary>
/// One row of a config table. FieldList holds the cells in column order, each already typed by
/// its column (a boxed int for an int column, a string for a string column ...).
/// </summary>
public class ExlRow
{
	public object[] FieldList;

	public object GetRowField(int index)
	{
		return FieldList[index];
	}
}
