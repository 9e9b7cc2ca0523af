/*
 * Resolves the column indexes of the PowerUp table once, when the class is first used; the class
 * holds only these indexes and no lookups.
 */
using UnityEngine;


public class ExlField_PowerUp
{
		public static readonly int ID;
		public static readonly int Title;
		public static readonly int Context;
		public static readonly int Res;//推广入口图标
		public static readonly int ButtonName;
		public static readonly int JumpPrefab;
		static ExlField_PowerUp ()
		{
				ExlData tableData = ExlDataMgr.PowerUp;
				// When the table is null, every index keeps its default of 0.
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("Title", out Title);
						tableData.GetFieldByName ("Context", out Context);
						tableData.GetFieldByName ("Res", out Res);
						tableData.GetFieldByName ("ButtonName", out ButtonName);
						tableData.GetFieldByName ("JumpPrefab", out JumpPrefab);
				}
		}
}
