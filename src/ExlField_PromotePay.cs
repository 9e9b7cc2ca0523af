/*
 * Reads single cells of PromotePay rows by ID. The static constructor maps each column name to an
 * index once, before first use, and leaves the indexes at 0 if the table is null then. Every
 * getter looks up the row with GetRowById and returns one cell. Text getters fall back to
 * string.Empty and numeric getters to 0 when the ID has no row.
 */
using UnityEngine;

public class ExlField_PromotePay
{
		public static readonly int ID;
		public static readonly int PromoteID;
		public static readonly int Rank;
		public static readonly int Heading;
		public static readonly int Header;
		public static readonly int IconRes;//大图标
		public static readonly int Size;
		public static readonly int IconRes_People;
		public static readonly int Text;
		public static readonly int Info;
		public static readonly int If_New;
		public static readonly int Register;
		public static readonly int Date;
		public static readonly int OverTime;
		public static readonly int GrowthCost;

		static ExlField_PromotePay ()
		{
				ExlData tableData = ExlDataMgr.PromotePay;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("PromoteID", out PromoteID);
						tableData.GetFieldByName ("Rank", out Rank);
						tableData.GetFieldByName ("Heading", out Heading);
						tableData.GetFieldByName ("Header", out Header);
						tableData.GetFieldByName ("IconRes", out IconRes);
						tableData.GetFieldByName ("Size", out Size);
						tableData.GetFieldByName ("IconRes_People", out IconRes_People);
						tableData.GetFieldByName ("Text", out Text);
						tableData.GetFieldByName ("Info", out Info);
						tableData.GetFieldByName ("If_New", out If_New);
						tableData.GetFieldByName ("Register", out Register);
						tableData.GetFieldByName ("Date", out Date);
						tableData.GetFieldByName ("OverTime", out OverTime);
						tableData.GetFieldByName ("GrowthCost",out GrowthCost);
						
						
				}
		}
		
	    	public static string GetIcon (int id)
		 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.IconRes).ToString ();
					}
					
					return string.Empty;
		 }
	
	
			public static string GetPhotoIcon (int id)
		 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.IconRes_People).ToString ();
					}
					
					return string.Empty;
		 }
	
	
		/// <summary>
		/// Reads the Size column and returns it as text rather than as a number.
		/// </summary>
		public static string GetIconSize (int id)
		 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.Size).ToString ();
					}
					
					return string.Empty;
		 }
		 
		 
		 public static string GetTitletext (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.Text).ToString ();
					}
					
					return string.Empty;
	 	}
		 
		 public static string GetInfotext (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.Info).ToString ();
					}
					
					return string.Empty;
	 	}
		
			public static string GetHeading (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.Heading).ToString ();
					}
					
					return string.Empty;
	 	}
	
			public static string GetHeader (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePay.Header).ToString ();
					}
					
					return string.Empty;
	 	}
	
			 /// <summary>
			 /// The numeric getters convert the cell through its text with int.Parse, so a blank or
			 /// non-numeric cell throws FormatException instead of yielding the 0 used for a
			 /// missing row.
			 /// </summary>
			 public static int GetPromoteId(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PromotePay.PromoteID).ToString ());
					}
					
					return 0;
	 	}
		 
		  /// <summary>
		  /// Returns the Rank cell as an int; the 0 for a missing row cannot be told apart from a
		  /// stored rank of 0.
		  /// </summary>
		  public static int GetRank(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PromotePay.Rank).ToString ());
					}
					
					return 0;
	 	}

		  /// <summary>
		  /// Returns the OverTime cell as an int, parsed the same way as GetPromoteId; 0 for a
		  /// missing row.
		  /// </summary>
		  public static int GetOverTime(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePay.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PromotePay.OverTime).ToString ());
					}
					
					return 0;
	 	}
			
}
