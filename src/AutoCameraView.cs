/*
 * Sets every listed camera's field of view from the screen's height-to-width ratio; the first
 * instance to wake becomes Intance.
 */
using UnityEngine;

public class AutoCameraView : MonoBehaviour 
{
	public Camera[] MainCamera;
	private static AutoCameraView _Intance;
	public float Scale = 28.57f;

	void Awake()
	{
		if (_Intance == null)
		{
			_Intance = this;
		}
	}

	void Start () 
	{
	}

	public static AutoCameraView Intance
	{
		get { return _Intance; }
	}

	public void AutoView()
	{
		float l_FieldOfView = GetAutoView ();
		if(MainCamera == null)
		{
			return;
		}
		for(int i = 0; i < MainCamera.Length; i++)
			MainCamera[i].fieldOfView = l_FieldOfView;
	}

	public float GetAutoView()
	{
		// A 960x640 (height x width) screen gives ratio 1.5, so 30 degrees.
		return 30f+((Screen.height/(float)Screen.width)-1.5f)*Scale;
	}
}
