/*
 * Resolves the column positions of ExlDataMgr.Event once and offers two helpers. One turns a row's
 * Object value into display text; the other scans every event row for an icon path matching an
 * object type and event type. As elsewhere, the static constructor runs on first static member
 * access, so the event table must be loaded first or all positions stay 0.
 */
#region StatementsUsing
using System;
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_Event
{
        public static readonly int ID;
        public static readonly int Object;
        public static readonly int EventType;
        public static readonly int StartHour;
        public static readonly int OverHour;
        public static readonly int _text;
        public static readonly int Res;
        public static readonly int Icon;


    static ExlField_Event()
    {
        ExlData ty = ExlDataMgr.Event;
        if (ty != null)
        {
            ty.GetFieldByName("ID", out ID);
            ty.GetFieldByName("Object", out Object);
            ty.GetFieldByName("EventType", out EventType);
            ty.GetFieldByName("StartHour", out StartHour);
            ty.GetFieldByName("OverHour", out OverHour);
            ty.GetFieldByName("_text", out _text);
            ty.GetFieldByName("Res", out Res);
            ty.GetFieldByName("Icon", out Icon);
        }

    }




public static string GetActivityType(ExlRow line)
{
        if (line != null)
        {

            string type;
            // Object values 1 to 6 map to text ids 2701 to 2706, so a value of 4 gives
            // GetText(2704). Any other value, or a null row, gives an empty string.
            switch ((int)line.GetRowField(Object))
            {
                case 1:
                    type = ExlDataMgr.GetText(2701);
                    break;

                case 2:
                    type = ExlDataMgr.GetText(2702);
                    break;

                case 3:
                    type = ExlDataMgr.GetText(2703);
                    break;

                case 4:
                    type = ExlDataMgr.GetText(2704);
                    break;

                case 5:
                    type = ExlDataMgr.GetText(2705);
                    break;

                case 6:
                    type = ExlDataMgr.GetText(2706);
                    break;

                default: type = string.Empty;
                    break;

            }
            return type;

        }
        return string.Empty;
}


    public static string GetActivityIconPath(int objType,int eventType)
    {
        string strIcon= string.Empty;
        // The scan has no break, so when several rows match, the icon of the last one wins. With
        // no match, the result stays empty.
        for (int i = 0; i < ExlDataMgr.Event.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Event.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }
            int obj=(int)line.GetRowField(Object);
            int evt=(int)line.GetRowField(EventType);
            if (obj == objType && evt == eventType)
            {
                strIcon = (string)line.GetRowField(Icon);

            }
        }
        return strIcon;
    }


}
#endregion
