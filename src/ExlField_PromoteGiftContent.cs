/*
 * Resolves the PromoteGiftContent column indexes once, before the class is first used, and groups
 * the table's rows by their PromotePayID cell.
 */
using System.Collections.Generic;

using UnityEngine;


public class ExlField_PromoteGiftContent
{
		public static readonly int ID;
		public static readonly int PromotePayID;
		public static readonly int ItemId;
		public static readonly int GetLove;
		public static readonly int ReGetLove;
		public static readonly int ExtraLove;

static ExlField_PromoteGiftContent ()
		{
				ExlData tableData = ExlDataMgr.PromoteGiftContent;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("PromotePayID", out PromotePayID);
						tableData.GetFieldByName ("ItemId", out ItemId);
						tableData.GetFieldByName ("GetLove", out GetLove);
						tableData.GetFieldByName ("ReGetLove", out ReGetLove);
						tableData.GetFieldByName ("ExtraLove", out ExtraLove);
				}
		}
		
	
              /// <summary>
              /// Scans the whole table and keeps, in table order, each non-null row whose
              /// PromotePayID equals the argument; returns an empty list, never null, when none
              /// match.
              /// </summary>
              public static List<ExlRow> GetEntryListsByType( int promotePayId)
							{
							List<ExlRow> list=new List<ExlRow>();
								for (int i = 0; i < ExlDataMgr.PromoteGiftContent.GetRowCount(); i++) {
									ExlRow row = ExlDataMgr.PromoteGiftContent.GetRowByIndex (i);
									if(row==null){
									   continue;
									}
						  if(promotePayId==(int)row.GetRowField(PromotePayID)){
											list.Add(row);
										}
								}
							return list;
							}
}
