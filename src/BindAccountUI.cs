/*
 * Only the close handler acts, closing the current base window; the other click handlers and
 * lifecycle methods are empty.
 */
using UnityEngine;

public class BindAccountUI : MonoBehaviour {

	void Awake(){
	}
	
	void OnEnable(){
	}
	
	void OnDisable(){
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ClickGooglePlus(){
	}
	
	public void ClickFacebook(){
	}
	
	public void ClickEmail(){
	}
	
	public void ClickCloseBtn(){
		WorldUIMain.Instance.CloseWindowsBase();
	}
}
