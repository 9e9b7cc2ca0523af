/*
 * Submit panel whose button only writes a debug message; the input fields are inspector-assigned
 * but not read here.
 */
using UnityEngine;

public class LoginSubmit : MonoBehaviour {

    public UIInput InputUserName;                                       //用户名输入框
    public UIInput InputPwd;                                            //密码输入框

    #region 初始化

    #region Unity回调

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
        GameDebug.Log("往服务器发消息");
    }

    #endregion


    #region 游戏跳转

    /// <summary>
    /// 游戏登录成功
    /// </summary>
    private void LoginGameSuccess() {
        // Reloads the Login scene by name, the same step LoginSignIn uses.
        Application.LoadLevel("Login");
    }

    #endregion
}
