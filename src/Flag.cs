using UnityEngine;

/// <summary>
/// The country flag on the player's city: clicking it opens the flag choice, as the flag in the
/// role screen does (RoleAttrbute.OnClickFlag).
/// </summary>
public class Flag : MonoBehaviour
{
	public void ClickFlag()
	{
		ComponentBase flagPanel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagPanel", 0);
		if (flagPanel != null)
		{
			((RoleAttrbutFlagPanel)flagPanel).InitFlag();
		}
	}
}
