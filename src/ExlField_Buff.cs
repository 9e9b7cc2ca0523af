/// <summary>
/// Resolves Buff table columns by name and reads a row's translated title, its icon name, or the
/// first row whose ItemBox is -1.
/// </summary>
public class ExlField_Buff {
	public static readonly int ID;
	public static readonly int IfShow;
	public static readonly int ItemBox;
	public static readonly int Title;
	public static readonly int Tip;
	
	public static readonly int Icon;
	public static readonly int BoostsID;

    static ExlField_Buff()
    {
        ExlData ex = ExlDataMgr.Buff;

        if (ex != null)
        {
            ex.GetFieldByName("ID", out ID);
            ex.GetFieldByName("IfShow", out IfShow);
            ex.GetFieldByName("ItemBox", out ItemBox);
            ex.GetFieldByName("BoostsID", out BoostsID);
            ex.GetFieldByName("Title", out Title);
            ex.GetFieldByName("Tip", out Tip);
            ex.GetFieldByName("Icon", out Icon);
        }
    }

	/// <summary>
	/// The parameter is a row id, not a title. The Title cell goes through
	/// ExlDataMgr.GetTranslation, and a missing row yields the literal text "null", not a null
	/// reference.
	/// </summary>
	public static string GetTitle(int title)
	{

		ExlRow bufferDataRow = ExlDataMgr.Buff.GetRowById (title);
		if (bufferDataRow != null) {
			return ExlDataMgr.GetTranslation( bufferDataRow.GetRowField (Title).ToString ());
		}
		return "null";
	}

	/// <summary>
	/// Also takes a row id; the Icon cell is returned untranslated, with the same "null" text when
	/// the row is missing.
	/// </summary>
	public static string GetIcon(int icon)
	{

		ExlRow bufferDataRow = ExlDataMgr.Buff.GetRowById (icon);
		if (bufferDataRow != null) {
			return bufferDataRow.GetRowField (Icon).ToString ();
		}
		return "null";
	}

	/// <summary>
	/// Returns the first row whose ItemBox is -1, or null when none matches.
	/// </summary>
	public static ExlRow GetRowByBoxId()
	{
		ExlRow row = null;
		for(int i=0;i<ExlDataMgr.Buff.GetRowCount();i++)
		{
			row = ExlDataMgr.Buff.GetRowByIndex(i);
			if( row!=null && (int)row.GetRowField(ItemBox) == -1 )
			{
				return row;
			}
		}
		return null;
	}

}
