/*
 * Adapts the login buttons to Game.Instance.IsBind. When it is zero, the sign button gets text
 * 3104 and opens a warning window. Otherwise the create-account button is hidden, the sign button
 * is relabeled 3113, and clicking it resets game data, logs out and reloads the Login scene.
 */
using UnityEngine;

public class LoginSwitch : MonoBehaviour
{  
    public UIButton CreatAccountBtn;                 //创建账号按钮
    public UIButton SignBtn;                         //登录、切换账号按钮
    public UILabel SignBtnLab;                       //登录、切换账号文本

    void Start()
    {
        // Start runs once, so the layout reflects IsBind only as it was when the panel first
        // became active.
        InitLoginSwitch();
    }
    

    // Update is called once per frame
    void Update()
    {

    }

    #region 初始化

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitLoginSwitch()
    {
        
        if (Game.Instance.IsBind == 0)
        {
            SignBtnLab.text = ExlDataMgr.GetText(3104);
            
        }
        else
        {
            CreatAccountBtn.gameObject.SetActive(false);
            // Sets the sign button to x 0, y -95 in its parent's local space once the other button
            // is hidden.
            SignBtn.transform.localPosition = new Vector3(0, -95, 0);
            SignBtnLab.text = ExlDataMgr.GetText(3113);
        } 
    }
    #endregion

    #region 按钮事件
    /// <summary>
    /// 点击创建账户按钮
    /// </summary>
    public void ClickCreatAccountBtn()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginSubmit", 0, 0);
    }

    /// <summary>
    /// 点击登入、切换账户按钮
    /// </summary>
    public void ClickSignBtn()
    {
        if (Game.Instance.IsBind == 0)
        {
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginWarning", 0, 0);
        }
        else
        {
            // The order is: clear the entered flag, clear local data, collect garbage,
            // reinitialize, then log out and load the scene, so Login starts from fresh state.
            Game.Instance._EnterGamed = false;
            Game.Instance.ClearLocalData_bw();
            System.GC.Collect();
            
            Game.Instance.InitGame_bw();
           
            GameSendMsg.LoginOut();
            Application.LoadLevel("Login");
        }
    }
    #endregion
}
