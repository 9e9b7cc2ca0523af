using UnityEngine;

/// <summary>
/// The country flag on the player's city: clicking it opens the flag choice, as the flag in the
/// role screen does (RoleAttrbute.OnClickFlag).
/// </summary>
public class Flag : MonoBehaviour
{
	public void ClickFlag()
	{
		ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagPanel", 0);
		if (component != null)
		{
			((RoleAttrbutFlagPanel)component).InitFlag();
		}
	}
}
