/*
 * Resolves three PushType column indexes once, when the class is first used; the class derives
 * from MonoBehaviour but defines no instance behaviour.
 */
using UnityEngine;

public class ExlField_PushType:MonoBehaviour
{
	

		public static readonly int PushGroup;
		public static readonly int GroupName;
		public static readonly int GroupTip;

		static ExlField_PushType (){
				
				
				ExlData tableData = ExlDataMgr.PushType;
				if (tableData != null) {

			tableData.GetFieldByName ("PushGroup", out PushGroup);	
			tableData.GetFieldByName ("GroupName", out GroupName);
			tableData.GetFieldByName ("GroupTip", out GroupTip);
			
			}


		}
	
	
	
	

}
