using UnityEngine;

/// <summary>
/// One call a UIAnimationCtrl makes while it plays: _CallbackFunction is sent to _CallbackTarget
/// _CallbackTime seconds after the start.
/// </summary>
public class UIAnimationCallback
{
	public string _CallbackFunction;

	public GameObject _CallbackTarget;

	public float _CallbackTime;
}
