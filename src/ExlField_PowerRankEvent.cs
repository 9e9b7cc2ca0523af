/*
 * Reads display and timing cells of single PowerRankEvent rows by ID. The static constructor
 * resolves each column index once, before first use, and a null table leaves all indexes at 0.
 * Each getter fetches the row with GetRowById and reads one cell, returning string.Empty or 0 when
 * the ID has no row.
 */
using UnityEngine;

public class ExlField_PowerRankEvent
{
		public static readonly int ID;
		public static readonly int Heading;
		public static readonly int IconRes;//大图标
		public static readonly int IconType;
		public static readonly int IconRes_People;
		public static readonly int Text;
		public static readonly int Info;
		public static readonly int OverTime;
		public static readonly int OnTime;
		public static readonly int OverShow;
		public static readonly int IsLimitPower;
		public static readonly int LimitPower;
		public static readonly int ServerID;

		static ExlField_PowerRankEvent ()
		{
				ExlData tableData = ExlDataMgr.PowerRankEvent;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("Heading", out Heading);
						tableData.GetFieldByName ("IconRes", out IconRes);
						tableData.GetFieldByName ("IconType", out IconType);
						tableData.GetFieldByName ("IconRes_People", out IconRes_People);
						tableData.GetFieldByName ("Text", out Text);
						tableData.GetFieldByName ("Info", out Info);
						tableData.GetFieldByName ("OverTime", out OverTime);
						tableData.GetFieldByName ("OnTime", out OnTime);
						tableData.GetFieldByName("OverShow",out OverShow);
						// Here the field names differ from the column names: IsLimitPower reads
						// the LimitPowerRank column and ServerID reads the ServerId column.
						tableData.GetFieldByName("LimitPowerRank",out IsLimitPower);
						tableData.GetFieldByName("LimitPower",out LimitPower);
						tableData.GetFieldByName("ServerId",out ServerID);
						
						
				}
		}

	    	/// <summary>
	    	/// The getters below read rows from the PowerRankEvent table using column indexes
	    	/// resolved against PowerRankEvent.
	    	/// </summary>
	    	public static string GetIcon (int id)
		 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.IconRes).ToString ();
					}
					
					return string.Empty;
		 }
	
	
			public static string GetPhotoIcon (int id)
		 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.IconRes_People).ToString ();
					}
					
					return string.Empty;
		 }
	
	
		/// <summary>
		/// Returns the IconType cell as unparsed text; a missing ID yields string.Empty, not a
		/// default type.
		/// </summary>
		public static string GetIconType (int id)
		 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.IconType).ToString ();
					}
					
					return string.Empty;
		 }
		 
		 
		 public static string GetTitletext (int id)
	 	 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.Text).ToString ();
					}
					
					return string.Empty;
	 	}
		 
		 public static string GetInfotext (int id)
	 	 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.Info).ToString ();
					}
					
					return string.Empty;
	 	}
		
			public static string GetHeading (int id)
	 	 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.Heading).ToString ();
					}
					
					return string.Empty;
	 	}
		 

		 /// <summary>
		 /// Converts the OverTime cell through its text with int.Parse, so a non-numeric cell
		 /// throws FormatException instead of returning the 0 used for a missing row.
		 /// </summary>
		 public static int GetOverTime(int id)
	 	 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PowerRankEvent.OverTime).ToString ());
					}
					
					return 0;
	 	}

		/// <summary>
		/// Returns the ServerId cell as raw text, without parsing; string.Empty when no row has
		/// this ID.
		/// </summary>
		public static string GetSeverId(int id)
	 	 {
					ExlRow row = ExlDataMgr.PowerRankEvent.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PowerRankEvent.ServerID).ToString ();
					}

					return string.Empty;
	 	}
			
}
