/*
 * Rescales its own transform once at Start from its projected pixel size, then removes this
 * component so the change is not repeated.
 */
using UnityEngine;

public class AutoSize : MonoBehaviour {
	public bool ScaleXYByX = true;
	public bool ScaleY = false;
	public bool ScaleX = false;
	public Transform root;
	public Camera cam;
	// Use this for initialization
	void Start () {
		// If either reference is unset, both are replaced from the object named "UI Root" and the
		// first camera under it.
		if(root == null || cam == null)
		{
			GameObject uiroot = GameObject.Find("UI Root");
			root = uiroot.transform;
			cam = root.GetComponentInChildren<Camera>();
		}
		Transform trans = transform;
		Vector3 scale = trans.localScale;
		Vector3 scale_save = scale;
		scale.x *= root.localScale.x;
		scale.y *= root.localScale.y;
		// The scale is projected as a point; its distance from the screen's center line gives the
		// on-screen size in pixels.
		scale = cam.WorldToScreenPoint(scale);
		if(ScaleXYByX)
		{
			// 	func(640)屏宽时不变
			// 		func(1280) = func(640)*640/(1280-1280/2) = func(640)
			// 		func(2560) = func(640)*640/(2560-2560/2) = func(640)
			float scale_x = scale_save.x / 640 * Screen.width / Mathf.Abs( scale.x - Screen.width * 0.5f );
			scale.x = scale_save.x * scale_x;
			scale.y = scale_save.y * scale_x;
			scale.z = scale_save.z * scale_x;
		}else
		{
			if(ScaleX)
				scale.x = scale_save.x * scale_save.x / 640 * Screen.width / Mathf.Abs( scale.x - Screen.width * 0.5f );
			else
				scale.x = scale_save.x;
			
			if(ScaleY)
				scale.y = scale_save.y * scale_save.y / 960 * Screen.height / Mathf.Abs( scale.y - Screen.height * 0.5f );
			else
				scale.y = scale_save.y;
			// z keeps its current value.
			scale.z = trans.localScale.z;
		}
		
		trans.localScale = scale;
		
		Destroy(this);
	}


}
