/*
 * Shows and hides one shared backdrop object under the MyUI camera, telling WorldUIMain when
 * opening begins and ends; all state is static.
 */
using UnityEngine;

public class BackPanel : MonoBehaviour {

	static GameObject Prefab;
	static GameObject Parents;
	private static GameObject Obj = null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void Open()
	{
		Parents = NGUITools.FindCameraForLayer (LayerMask.NameToLayer ("MyUI")).gameObject;

		if (Prefab == null)
		{
			Prefab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/CommonPrefab/BackPanel");
		}

		if (Obj == null)
		{
			// Instantiated only while Obj is null, so repeated Open calls reuse the same object.
			Obj = NGUITools.AddChild (Parents, Prefab);
		}

		if (Obj != null) 
		{
			Obj.SetActive (true);
		}
		// Clearing Prefab makes each Open call load it again.
		Prefab = null;

		if (WorldUIMain.Instance != null)
		{
			WorldUIMain.Instance.BeginOpen();
		}
		GUIDebugger.AddDebugString("打开背景盒子");
	}


	
	public static void Close()
	{
		if (Obj != null)
		{
			Obj.SetActive(false);
			GUIDebugger.AddDebugString("关闭背景盒子");
		}
		if (WorldUIMain.Instance != null)
		{
			WorldUIMain.Instance.EndOpen();
		}
		
	}

}
