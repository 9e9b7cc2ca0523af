/*
 * Resolves Flag column indexes, with Res reading the "RES" column, and looks rows up by their ABB
 * code text. GetName and GetRes both scan rows in order and return from the first row whose ABB
 * equals the argument exactly, case-sensitively. GetName passes the Country cell through
 * ExlDataMgr.GetTranslation, while GetRes returns the Res cell as text.
 */
using System;

public class ExlField_Flag
{
    public static readonly int ID;
	public static readonly int Country;
	public static readonly int ABB;
	public static readonly int Res;
	
    static ExlField_Flag()
    {
        ExlData exlData = ExlDataMgr.Flag;
        if(exlData != null)
        {
			exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("Country", out Country) ;
			exlData.GetFieldByName("ABB", out ABB) ;
			exlData.GetFieldByName("RES", out Res) ;
        }
    }

    //获得国家名字
    public static string GetName(string ABBname)
    {
        for (int id = 0; id < ExlDataMgr.Flag.GetRowCount(); id++)
        {
            ExlRow exlRow = ExlDataMgr.Flag.GetRowByIndex(id);
            if (exlRow != null)
            {
                if (exlRow.GetRowField(ABB).ToString().Equals(ABBname))
                    return ExlDataMgr.GetTranslation(exlRow.GetRowField(Country).ToString());
            }
        }
        // Empty string when no row's ABB matches.
        return string.Empty;
    }

    //获得国家原始ID
    public static string GetRes(string ABBname)
    {
        for (int id = 0; id < ExlDataMgr.Flag.GetRowCount(); id++)
        {
            ExlRow exlRow = ExlDataMgr.Flag.GetRowByIndex(id);
            if (exlRow != null)
            {
                if (exlRow.GetRowField(ABB).ToString().Equals(ABBname))
                    return exlRow.GetRowField(Res).ToString();
            }
        }
        return string.Empty;
    }
}
