using UnityEngine;

public class LoginWarning : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Opens the sign-in window from the warning screen.
	/// </summary>
	public void ClickLoginBtn()
	{
		WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginSignIn",0,0);
	}
}
