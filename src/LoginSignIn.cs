/*
 * Sign-in panel buttons: submit opens the LoginSubmit window through WorldUIMain, while the login
 * button only writes a debug message.
 */
using UnityEngine;

public class LoginSignIn : MonoBehaviour {

    public UIInput InputUserName;                                       //用户名输入框
    public UIInput InputPwd;                                            //密码输入框

    #region 初始化

    #region Unity回调

    /// <summary>
    /// The Unity callbacks below are empty, so the panel has no setup of its own.
    /// </summary>
    void OnEnable() {

    }

    void OnDisable() {
    }

    void Start() {

    }

    void Update() {

    }

    #endregion

    #endregion


    #region 按钮事件

    //点击提交按钮
    public void ClickSubmitBtn() {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginSubmit", 0, 0);
    }

    #endregion

    //点击登录按钮
    public void ClickLoginBtn() {
        GameDebug.Log("往服务器发消息");
    }

    #region 游戏跳转

    /// <summary>
    /// 游戏登录成功
    /// </summary>
    private void LoginGameSuccess() {
        // The scene is looked up by name, so a scene called Login must be in the build.
        Application.LoadLevel("Login");
    }

    #endregion
}
