using UnityEngine;

/// <summary>
/// Sits on a panel that was opened together with a stacked UI entry (BtnData) and ties the two:
/// when the panel goes away, the entry no longer points at it.
/// </summary>
public class OpenWindowControl : MonoBehaviour
{
	public BtnData Data;

	public void Init(BtnData data)
	{
		Data = data;
	}

	void OnDestroy()
	{
		if (Data != null && Data.openWindowControl == this)
		{
			Data.openWindowControl = null;
		}
		Data = null;
	}
}
