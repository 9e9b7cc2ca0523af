/*
 * Shows the loading screen. Start loads the LoginMain prefab and, if no camera is assigned, finds
 * the one for the "MyUI" layer. After InitStart is called, Update fills the slider; when it is
 * full, it adds LoginMain under the camera and deactivates itself.
 */
using UnityEngine;

public class StartMain : MonoBehaviour {
	private static bool _InitStart = false;
	public UILabel lab;
	public UISlider slider;
	public GameObject CameraParent;
	private GameObject LoginMainObj;

	// Use this for initialization
	void Start () {
		LoginMainObj = GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/LoginMain") as GameObject;

		if(null == CameraParent)
		{
			CameraParent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}

	}
	
	public static void InitStart()
	{
		_InitStart = true;
	}

	
	// Update is called once per frame
	private float index=0.1f;
	void Update () {
		if( _InitStart){
			slider.value = index;
			index += Time.deltaTime * 0.8f;
			// Starting at 0.1 and rising 0.8 per second, index reaches 1 after about 1.125
			// seconds. If the prefab failed to load, this check simply repeats every frame.
			if ((int)index >= 1) {
				lab.text = "进入游戏。。。";
				if(null != LoginMainObj )
				{
					NGUITools.AddChild(CameraParent,LoginMainObj);
					_InitStart = false;
					this.gameObject.SetActive(false);
				}
			} 
		}
	}

}
