/*
 * Confirmation dialog: OK moves the world view two units past the alliance tower and shows a
 * teleport marker there, or pushes message -19319 when the player has no alliance or tower. Cancel
 * closes the window and lets the popup controller open the next popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceCSPFirstMove : ComponentBase
{
	private void OnClickOK()
	{
		if(Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.towerPoint != null)
		{
            WorldUIMain.Instance.CloseAllUIPanel();
            List<int> layerIds = new List<int>() ;
            layerIds.Add(1) ;
            layerIds.Add(0) ;
            WorldUIMain.Instance.OnSceneChange(layerIds, true);
        		
        	WorldUnit cityUint = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x,Game.AlliancesMgr.AllianceInfo.towerPoint.y) ;
        	// The +2 offset is applied in unit coordinates, then converted back to land
        	// coordinates for the teleport target.
        	WorldUIMain.Instance.GotoPositionByUnit(cityUint.x + 2,cityUint.y + 2);
            WorldUnit ur = World.TransformUnitToLand(cityUint.x + 2, cityUint.y + 2);
            // An existing teleport instance is reactivated and reinitialised; otherwise one is
            // created under WorldNameParent.
            if(Worldteleport.Instance == null)
            {
                GameObject prefabTeleport = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/Worldteleport");
                GameObject obj = NGUITools.AddChild(World.Instance.WorldNameParent, prefabTeleport);
                Worldteleport wt = obj.GetComponent<Worldteleport>();
                wt.InitWorldteleport(ur);
            }
            else
            {
                    Worldteleport.Instance.gameObject.SetActive(true);
                    Worldteleport.Instance.InitWorldteleport(ur);
             }
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19319,false);
		}
	}
	
	private void OnClickCancel()
	{
		if(WorldUIMain.Instance != null )
		{
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
		if(Game.PopupControlMgr != null)
		{
			// Marks the popup closed before asking the controller to proceed to the next one.
			Game.PopupControlMgr.NowOpen = false ;
			Game.PopupControlMgr.OverCallNext(0) ;
		}
	}
}
