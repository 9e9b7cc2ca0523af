/*
 * Reads cells of PromotePayNew rows by ID and derives countdowns from each row's start date,
 * duration and extra display time. Column indexes are resolved once in the static constructor,
 * before first use, and stay 0 if the table is null then. Each getter fetches the row with
 * GetRowById; text getters return string.Empty and numeric getters return 0 when the ID has no
 * row. GetShowTime and GetActivityTime share one path: they split the Date cell into year, month
 * and day, turn it with Game.GetLongTimeSpan into a timestamp that the arithmetic treats as
 * milliseconds, add the durations and subtract Game.GetServerTimeMilliseconds.
 */
using System;

using UnityEngine;

public class ExlField_PromotePayNew
{
		public static readonly int ID;
		public static readonly int PromoteID;
		public static readonly int Rank;
		public static readonly int Heading;
		public static readonly int Header;
		public static readonly int IconRes;//大图标
		public static readonly int IconType;
		public static readonly int IconRes_People;
		public static readonly int Text;
		public static readonly int Info;
		public static readonly int If_New;
		public static readonly int Register;
		public static readonly int Date;
		public static readonly int OverTime;
		public static readonly int GrowthCost;
		public static readonly int ServerID;
		public static readonly int OverShow;
		public static readonly int LimitCost;//限购数量
		public static readonly int Quality;
		public static readonly int LimitCostRank;//限购
		
		static ExlField_PromotePayNew ()
		{
				ExlData tableData = ExlDataMgr.PromotePayNew;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("PromoteID", out PromoteID);
						tableData.GetFieldByName ("Rank", out Rank);
						tableData.GetFieldByName ("Heading", out Heading);
						tableData.GetFieldByName ("Header", out Header);
						tableData.GetFieldByName ("IconRes", out IconRes);
						tableData.GetFieldByName ("IconType", out IconType);
						tableData.GetFieldByName ("IconRes_People", out IconRes_People);
						tableData.GetFieldByName ("Text", out Text);
						tableData.GetFieldByName ("Info", out Info);
						tableData.GetFieldByName ("If_New", out If_New);
						tableData.GetFieldByName ("Register", out Register);
						tableData.GetFieldByName ("Date", out Date);
						tableData.GetFieldByName ("OverTime", out OverTime);
						tableData.GetFieldByName ("GrowthCost",out GrowthCost);
						tableData.GetFieldByName ("ServerID",out ServerID);
						tableData.GetFieldByName ("OverShow",out OverShow);
						tableData.GetFieldByName ("LimitCost",out LimitCost);
						tableData.GetFieldByName ("Quality", out Quality);
						tableData.GetFieldByName("LimitCostRank", out LimitCostRank);
						
				}
		}
		
	    	public static string GetIcon (int id)
		 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.IconRes).ToString ();
					}
					
					return string.Empty;
		 }
	
	
			public static string GetPhotoIcon (int id)
		 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.IconRes_People).ToString ();
					}
					
					return string.Empty;
		 }
	
	
		/// <summary>
		/// Reads the IconType column, since this table resolves no Size column, and returns its
		/// text unparsed.
		/// </summary>
		public static string GetIconSize (int id)
		 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.IconType).ToString ();
					}
					
					return string.Empty;
		 }
		 
		 
		 public static string GetTitletext (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.Text).ToString ();
					}
					
					return string.Empty;
	 	}
		 
		 public static string GetInfotext (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.Info).ToString ();
					}
					
					return string.Empty;
	 	}
		
			public static string GetHeading (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.Heading).ToString ();
					}
					
					return string.Empty;
	 	}
	
			public static string GetHeader (int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.Header).ToString ();
					}
					
					return string.Empty;
	 	}
	
			 /// <summary>
			 /// Parses the text of the PromoteID cell with int.Parse, so a non-numeric cell throws
			 /// FormatException.
			 /// </summary>
			 public static int GetPromoteId(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PromotePayNew.PromoteID).ToString ());
					}
					
					return 0;
	 	}
		 
		  public static int GetRank(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PromotePayNew.Rank).ToString ());
					}
					
					return 0;
	 	}
		
		
		 public static int GetOverTime(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return  int.Parse(row.GetRowField (ExlField_PromotePayNew.OverTime).ToString ());
					}
					
					return 0;
	 	}
			
			
			 /// <summary>
			 /// Returns the OverShow cell, which GetShowTime treats as seconds added after the
			 /// activity end; 0 for a missing row.
			 /// </summary>
			 public static int GetOverShow(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return int.Parse(row.GetRowField (ExlField_PromotePayNew.OverShow).ToString ());
					}
					
					return 0;
	 	}
			


			public static string GetSeverId(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.ServerID).ToString ();
					}
					
					return string.Empty;
	 	}
			
			
				/// <summary>
				/// Returns the raw text of the Date cell; GetShowTime and GetActivityTime expect it
				/// as three '-'-separated numbers, year first.
				/// </summary>
				public static string GetStartDate(int id)
	 	 {
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return row.GetRowField (ExlField_PromotePayNew.Date).ToString ();
					}

					return string.Empty;
	 	}
				
				/// <summary>
				/// Unlike the other getters this is an instance member, so calling it needs an
				/// object of this class; it casts the Quality cell straight to int instead of
				/// parsing text.
				/// </summary>
				public int GetQuality(int id)
				{
					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return (int)row.GetRowField (Quality);
					}

					return 0;

				}

				/// <summary>
				/// Reads LimitCostRank with a direct int cast and returns 0 when the ID has no row.
				/// </summary>
				public static int GetLimitCostRank(int id)
				{

					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return (int)row.GetRowField (LimitCostRank);
					}
					
					return 0;
					
				}

				public static int GetLimitCost(int id)
				{

					ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
					if (row != null) {
							return (int)row.GetRowField (LimitCost);
					}
					
					return 0;
					
				}
			
				/// <summary>
				/// Gives the seconds left until the display period ends: the start of Date, plus
				/// OverTime days, plus OverShow seconds, minus the server time, truncated by
				/// integer division. Example: OverTime 7 and OverShow 3600 put the end 604,800,000
				/// + 3,600,000 ms after the start; with the server time 600,000,000 ms past the
				/// start, the result is 8,400. The value turns negative once the period is over,
				/// and a Date without exactly three parts returns 0.
				/// </summary>
				public static float GetShowTime(int id)
				{
					 
						ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);

						if (row != null) {
								string dateTime = row.GetRowField (Date).ToString ();
								int overTime = (int)row.GetRowField (OverTime);
								int overshow = (int)row.GetRowField(OverShow);
								string[] leftData = dateTime.Split ('-');
								if (leftData.Length != 3) {
										return 0;
								}
				
								int year = int.Parse (leftData [0]);
								int month = int.Parse (leftData [1]);
								int day = int.Parse (leftData [2]);
								long startDate = Game.GetLongTimeSpan (year, month, day, 0, 0, 0);
								// The 24L literal makes the product long from its first
								// multiplication, so large day counts do not overflow int.
								long overdate = startDate + overTime * 24L * 3600L * 1000L;
								long overShowDate = overdate +overshow*1000L;
								long sendTime = (overShowDate - Game.GetServerTimeMilliseconds()) / 1000;
				                return (float)sendTime;
						 
						}
						return 0;
				}

				/// <summary>
				/// Computes the same countdown as GetShowTime but without the OverShow extension:
				/// the seconds from server time to the Date start plus OverTime days. The result is
				/// negative after the end, and 0 for a missing row or a malformed Date.
				/// </summary>
				public static float GetActivityTime(int id)
				{
					 
						ExlRow row = ExlDataMgr.PromotePayNew.GetRowById (id);
						if (row != null) {
								string dateTime = row.GetRowField (Date).ToString ();
								int overTime = (int)row.GetRowField (OverTime);
								string[] leftData = dateTime.Split ('-');
								if (leftData.Length != 3) {
										return 0;
								}
				
								int year = int.Parse (leftData [0]);
								int month = int.Parse (leftData [1]);
								int day = int.Parse (leftData [2]);
								long startDate = Game.GetLongTimeSpan (year, month, day, 0, 0, 0);
								long overdate = startDate + overTime * 24L * 3600L * 1000L;
								long sendTime = (overdate - Game.GetServerTimeMilliseconds()) / 1000;
				                return (float)sendTime;
						 
						}
						return 0;
				}
}
