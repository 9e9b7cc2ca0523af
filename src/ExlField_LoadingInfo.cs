/*
 * Resolves the LoadingInfo table's column handles and finds translated text through the Name
 * column.
 */
using UnityEngine;

public class ExlField_LoadingInfo
{
	public static readonly int ID;
	public static readonly int Info;
	public static readonly int Name;
    public static readonly int Info_2;
    static ExlField_LoadingInfo()
	{
		ExlData xmlData = ExlDataMgr.LoadingInfo;
		
		if(xmlData != null)
		{
			// The ID handle comes from the column named LoadingID.
			xmlData.GetFieldByName("LoadingID", out ID);
			xmlData.GetFieldByName("Info", out Info);
			xmlData.GetFieldByName("Name", out Name);
			xmlData.GetFieldByName("Info_2", out Info_2);
		}
	}

    /// <summary>
    /// An instance method, unlike the lookups elsewhere. It returns the translated Info_2 of the
    /// first row, in table order, whose Name equals the argument, or an empty string when none
    /// does.
    /// </summary>
    public string getStr(string name)
    {
        string str = string.Empty;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.LoadingInfo.GetRowCount(); i++)
        {
            row = ExlDataMgr.LoadingInfo.GetRowByIndex(i);
            if (row != null && row.GetRowField(Name).ToString() == name)
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(Info_2).ToString());
            }
        }
        return str;
    }
}
