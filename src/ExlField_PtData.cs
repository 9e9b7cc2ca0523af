/*
 * Resolves the PtData column indexes once, before the class is first used, and filters the table's
 * rows by their EventType cell.
 */
using System.Collections.Generic;

using UnityEngine;

public class ExlField_PtData
{
		public static readonly int ID;
		public static readonly int EventType;
		public static readonly int Arg1;
		public static readonly int Arg2;
		public static readonly int Arg3;
		public static readonly int Arg4;
		public static readonly int _Text;
		public static readonly int _GetWay;
		public static readonly int GetPt;
		public static readonly int GetWay;
		public static readonly int Arg5;
		public static readonly int Arg6;
	
		static ExlField_PtData ()
		{
				ExlData tableData = ExlDataMgr.PtData;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("EventType", out EventType);
						tableData.GetFieldByName ("Arg1", out Arg1);
						tableData.GetFieldByName ("Arg2", out Arg2);
						tableData.GetFieldByName ("Arg3", out Arg3);
						tableData.GetFieldByName ("Arg4", out Arg4);
						// _Text and _GetWay are columns separate from GetWay and are resolved by
						// their exact names, underscore included.
						tableData.GetFieldByName ("_Text", out _Text);
						tableData.GetFieldByName ("_GetWay", out _GetWay);
						tableData.GetFieldByName ("GetPt", out GetPt);
						tableData.GetFieldByName ("GetWay", out GetWay);
						tableData.GetFieldByName ("Arg5", out Arg5);
						tableData.GetFieldByName ("Arg6", out Arg6);
						
				}
		}
		
		/// <summary>
		/// Scans every row in table order and returns those whose EventType cell, cast to int,
		/// equals the argument; the result is an empty list, never null, when no row matches.
		/// </summary>
		public static List<ExlRow> GetPtDataLines (int _eventType)
		{
				List<ExlRow> _result = new List<ExlRow> ();
		
				for (int i = 0; i < ExlDataMgr.PtData.GetRowCount(); i++) {
						ExlRow _row = ExlDataMgr.PtData.GetRowByIndex (i);
						int _tmp_eventType = (int)_row.GetRowField (EventType);
						if (_tmp_eventType == _eventType) {
								_result.Add (_row);
						}
				}
				return _result;
		}
}
