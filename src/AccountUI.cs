/*
 * Shows whether the account is bound. On enable it subscribes to the bind-account event, opens a
 * loading indicator and asks the server for bind info. The reply closes the indicator and sets the
 * bind button.
 */
using UnityEngine;

public class AccountUI : MonoBehaviour {
	
	public UIButton bindBtn;
	
	void OnEnable(){
		Singleton<Game>.Instance.OnBindAccountEvent += setBindBtnState;
		LittleLoading.Open(999f);
		GameSendMsg.C2SGetBindInfo();
	}
	
	void OnDisable(){
		Singleton<Game>.Instance.OnBindAccountEvent -= setBindBtnState;
	}
	
	/// <summary>
	/// A positive value disables the button (already bound), zero enables it, and a negative value
	/// closes the window; with no button assigned nothing changes.
	/// </summary>
	public void setBindBtnState(int isBind){
		LittleLoading.Close();
		if(bindBtn != null){
			if(isBind >0){
				bindBtn.isEnabled = false;
			}else if(isBind == 0){
				bindBtn.isEnabled = true;
			}else if(isBind<0){
				ClickCloseBtn();
			}
		}
	}

	
	public void ClickBindAccount(){
		WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/AccountUI_bing");	
	}
	
	public void ClickSwitchAccount(){
		GameDebug.Log("点击切换");	
	}
	
	 
	
	public void ClickNewGame(){
	}
	
	public void ClickCloseBtn(){
		WorldUIMain.Instance.CloseWindowsBase();	
	}
}
