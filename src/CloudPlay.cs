/*
 * Asks CloudTweenUI to open its clouds on the first render call in which that instance exists,
 * then stops asking.
 */
using UnityEngine;

public class CloudPlay : MonoBehaviour {
	bool _IsRendered = false;

	void OnRenderObject()
	{
		if (_IsRendered)
		{
			return;
		}
		if (CloudTweenUI.Instance != null)
		{
			GUIDebugger.AddDebugString("-----------OnRenderObject.............. name = " + name);
			CloudTweenUI.Instance.OpenClouds ();
			_IsRendered = true;
		}
	}
}
