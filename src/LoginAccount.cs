/*
 * On OnClick, closes every open UI panel and opens the LoginSwitch window prefab.
 */
using UnityEngine;


public class LoginAccount : MonoBehaviour {
    void Start () {
	}
	
	void Update () {
	}

    void OnClick()
    {       
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.Instance.OpenUIWindowBase(@"Prefabs/LoginPrefab/LoginSwitch");
    }
}
