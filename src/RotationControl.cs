using UnityEngine;

/// <summary>
/// Turns a shown model around its vertical axis while the player drags it, when CanRotation is on
/// (ResourceMgr.SetCanRotation).
/// </summary>
public class RotationControl : MonoBehaviour
{
	public bool CanRotation = false;

	public float Speed = 0.5f;

	void OnDrag(Vector2 delta)
	{
		if (!CanRotation)
		{
			return;
		}
		transform.localRotation = Quaternion.Euler(0f, -delta.x * Speed, 0f) * transform.localRotation;
	}
}
