/*
 * A speed-up handler opens the common item window and initialises it with 3, stopping if opening
 * fails.
 */
using UnityEngine;

public class CityBuildingSpeedUpUI : MonoBehaviour
{
	public CityBuildingSpeedUpUI()
	{
		
	}
	
	private void OnSpeedUp()
	{
		ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
		if(com==null)
		{
			return;
		}
		((ItemCommon)com).InitItemCommon(3, null, null);
	}
}
