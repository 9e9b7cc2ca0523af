/*
 * Resolves EventInfo column indexes by name, with the RankText field reading the "Rank_Text"
 * column. It also offers two linear searches for the first row matching an Object and EventType
 * pair. GetEventInfoLine returns the row itself or null. GetEventTypeName returns that row's Name
 * cell passed through ExlDataMgr.GetTranslation, or an empty string.
 */
using System;

public class ExlField_EventInfo
{
	public static readonly int ID;
	public static readonly int Object;
	public static readonly int EventType;
	public static readonly int Name;
	public static readonly int Description;
	public static readonly int Information;
	public static readonly int RankText;
	
    static ExlField_EventInfo()
    {
        ExlData exlData = ExlDataMgr.EventInfo;
        if(exlData != null)
        {
			exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("Object", out Object) ;
			exlData.GetFieldByName("EventType", out EventType) ;
			exlData.GetFieldByName("Name", out Name) ;
			exlData.GetFieldByName("Description", out Description) ;
			exlData.GetFieldByName("Information", out Information) ;
			exlData.GetFieldByName("Rank_Text", out RankText) ;
        }

    }

    public static ExlRow GetEventInfoLine(int objType,int eventType)
    {
        for(int id = 0; id < ExlDataMgr.EventInfo.GetRowCount(); id++)
        {
            ExlRow row = ExlDataMgr.EventInfo.GetRowByIndex(id);
            // Both cells are unboxed as int, so they must hold int values; when a pair repeats,
            // the first row in table order wins.
            int type = (int)row.GetRowField(Object);
            int even = (int)row.GetRowField(EventType);
            if(type == objType && even == eventType)
            {
                return row;
            }
        }
        return null;
    }

    public static string GetEventTypeName(int objType, int eventType)
    {
        for (int id = 0; id < ExlDataMgr.EventInfo.GetRowCount(); id++)
        {
            ExlRow row = ExlDataMgr.EventInfo.GetRowByIndex(id);
            int type = (int)row.GetRowField(Object);
            int even = (int)row.GetRowField(EventType);
            if (type == objType && even == eventType)
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
            }
        }
        return string.Empty;
    }
}
