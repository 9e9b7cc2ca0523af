/*
 * Handles buttons on the VIP quest panel. The info button opens the VIPUI panel and initializes
 * it. The activate button opens the shared item window in mode 2, and close closes UI window 0.
 */
using UnityEngine;

public class VIPQuests : ComponentBase
{
	public void ClickInfoBtn()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/VIP/VIPUI", 0);
		if (componentBase == null)
		{
			return;
		}
		VIPUI vipui = componentBase as VIPUI;
		vipui.InitVIP();
	}

	public void ClickActivatebtn()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
		if (componentBase == null)
		{
			return;
		}
		(componentBase as ItemCommon).InitItemCommon(2, null, null);
	}

	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
