/*
 * Resolves PayTabType column indices once and turns a tab type number into its translated display
 * name.
 */
using UnityEngine;

public class ExlField_PayTabType
{
	static ExlField_PayTabType ()
	{
		// If the table is null, every index stays 0.
		ExlData data = ExlDataMgr.PayTabType;
		if (null != data) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("TypeID", out TypeID);
			data.GetFieldByName ("TypeName", out TypeName);
		}
	}

	/// <summary>
	/// 编号
	/// </summary>
	public static readonly int ID;
	/// <summary>
	/// 类型编号
	/// </summary>
	public static readonly int TypeID;
	/// <summary>
	/// 类型名称
	/// </summary>
	public static readonly int TypeName;

    /// <summary>
    /// Scans for the first row whose TypeID (not ID) equals typeId and returns the translation of
    /// its TypeName cell. It returns an empty string when no row matches or the table is empty.
    /// </summary>
    public static string GetTypeName(int typeId)
    {
        for (int i = 0; i < ExlDataMgr.PayTabType.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PayTabType.GetRowByIndex(i);
            if(line != null)
            {
                if (typeId == (int)line.GetRowField(TypeID))
                {
                    return ExlDataMgr.GetTranslation(line.GetRowField(TypeName).ToString());
                }
            }
        }
        return string.Empty;
    }
}
