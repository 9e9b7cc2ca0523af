/*
 * Drives one account-transfer window with four panels, of which only one shows at a time.
 * InitTransCode asks the server for a transfer code and waits behind a loading overlay,
 * InitTransInput takes a code to submit, InitTransOver shows success, and InitUnbind shows
 * unbinding. Each Init hides every panel through SetAllFalse before showing its own panel and
 * setting the title. The server's code reply arrives through the Game singleton's
 * AccountTransferCodeEvent, which is subscribed only while the component is enabled. The state
 * field decides whether confirming the success panel just closes the window or resets the session
 * and reloads the login scene.
 */
using UnityEngine;

public class AccounTransUI : ComponentBase
{
    public GameObject TransCodeObj;
    public UILabel TransCodeLabel;
    public GameObject TransInputObj;
    public UIInput TransInput;
    public GameObject TransOverObj;
    public GameObject UnbindObj;
    public UILabel UnbindTips;
    public UILabel Title;
    /// <summary>
    /// Starts at 0 as the int default and is set to 1 only by InitTransOver.
    /// </summary>
    private int state;//0表示绑定成功，1表示转移账号成功

    public void InitTransCode()
    {
        this.SetAllFalse();
        this.SetVisabel(this.TransCodeObj, true);
        this.Title.text = ExlDataMgr.GetText(2001140);
        // The request is sent before the 3-second loading overlay opens; SetTransCode closes the
        // overlay when the reply arrives.
        GameSendMsg.C2SAccountTransferCode();
        LittleLoading.Open(3f);
    }

    public void InitTransInput()
    {
        this.SetAllFalse();
        this.SetVisabel(this.TransInputObj, true);
        this.Title.text = ExlDataMgr.GetText(2001152);
    }

    //转移账号和绑定账号成功
    public void InitTransOver()
    {
        state = 1;
        LittleLoading.Close();
        this.SetAllFalse();
        this.SetVisabel(this.TransOverObj, true);
        this.Title.text = ExlDataMgr.GetText(2001152);
    }

    public void InitUnbind()
    {
        this.SetAllFalse();
        this.SetVisabel(this.UnbindObj, true);
        this.Title.text = ExlDataMgr.GetText(2001152);
    }

    private void OnDisable()
    {
        // Removing a newly built delegate works because C# delegates compare equal when their
        // target and method match, so this undoes the OnEnable subscription.
        Singleton<Game>.Instance.AccountTransferCodeEvent -= new Game.AccountTransferCode(this.SetTransCode);
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.AccountTransferCodeEvent += new Game.AccountTransferCode(this.SetTransCode);
    }

    private void SetAllFalse()
    {
        this.SetVisabel(this.UnbindObj, false);
        this.SetVisabel(this.TransOverObj, false);
        this.SetVisabel(this.TransCodeObj, false);
        this.SetVisabel(this.TransInputObj, false);
    }

    private void SetTransCode(net_pb.PBString code)
    {
        LittleLoading.Close();
        GameDebug.Log("收到账号转移码");
        this.TransCodeLabel.text = code.value;
    }

    private void SetVisabel(GameObject obj, bool visable)
    {
        // Skips null objects and avoids calling SetActive when the object is already in the wanted
        // state.
        if ((obj != null) && (obj.activeSelf != visable))
        {
            obj.SetActive(visable);
        }
    }

    /// <summary>
    /// 提交转移账号码
    /// </summary>
    public void OnClickSendTransAccountBtn()
    {
        GameSendMsg.C2SAccountTransfer(this.TransInput.value);
        CloseWindows();
    }

    public void OnclickCopyTransAccountBtn()
    {
        this.CopyText(this.TransCodeLabel.text);
    }

    /// <summary>
    /// 转移账号完成确定回到登陆界面
    /// </summary>
    public void OnclickTransOverToEnterGame()
    {
        //绑定账号成功点击确定直接关闭界面
        if (state == 0)
        {
            CloseWindows();
            return;
        }
        //转移账号成功后点击确定回到登录界面
        Singleton<Game>.Instance.BindType = 1;
        Singleton<Game>.Instance.LastLoginBingType = -1;
        Singleton<Game>.Instance.LastLoginServerIp = string.Empty;
        Singleton<Game>.Instance.LastLoginServerPort = string.Empty;
        Singleton<Game>.Instance.AuthType = 0;
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData_bw();
        System.GC.Collect();
        Singleton<Game>.Instance.InitGame_bw();
        Singleton<Game>.Instance.IsOnClickSwtichServer = false;
        Singleton<Game>.Instance.IsOnClickFBAccount = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
    }
    
    private void CopyText(string des)
    {
        CommonClipboard.CopyToClipboard(des);
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
