/*
 * Fills the grid with one attribute row for each RoleStats entry at indexes 11 to 14 whose
 * If_Show_1 field is 1, then lets the UITable lay the rows out. The close button shuts UI window
 * 0.
 */
using UnityEngine;

public class PowerInfo:ComponentBase {
	public GameObject Grid;
	public void Init(){
	NGUITools.ClearChildren (Grid.transform, true);
	
	GameObject roleAttrbuteList = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/HeroRoleAttrbuteList", false, true, true) as GameObject;
        int estimatePowerIndex = 1;
        for (int i = 11; i <= 14; i++){
            ExlRow powerRow = ExlDataMgr.RoleStats.GetRowByIndex(i);
            if (powerRow != null && (int)powerRow.GetRowField(ExlField_RoleStats.If_Show_1) == 1) {
                GameObject AttrbuteListObject = NGUITools.AddChild(Grid, roleAttrbuteList);
                RoleAttrbuteList attrbuteConponent = AttrbuteListObject.GetComponent<RoleAttrbuteList>();
                // estimatePowerIndex counts only the rows that are shown, so if index 12 is
                // hidden, the rows for 11, 13 and 14 get 1, 2 and 3.
                attrbuteConponent.InitRoleAttrbuteList(powerRow,estimatePowerIndex,1);
                estimatePowerIndex++;
              }
          }
	Grid.gameObject.GetComponent<UITable>().RepositionLate();
}
	public void CLoseBtn(){
	WorldUIMain.Instance.CloseUIWindow(0);
}
}
