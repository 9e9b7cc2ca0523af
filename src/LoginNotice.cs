/*
 * A popup that shows a title and a scrollable tip, whose close button either logs out and quits
 * the application or only dismisses itself, depending on a flag passed at initialization.
 * InitLoginNotice sets the texts and flag before the player can close it, and ContackUs opens the
 * plugin conversation screen.
 */
using UnityEngine;

public class LoginNotice : MonoBehaviour {

    public UILabel Title;                                      //标题文本
    public UILabel Tips;                                       //提示信息
    public UIScrollView SV;

    /// <summary>
    /// Starts as true, so closing a notice that was never initialized logs out and quits.
    /// </summary>
    private bool Islogin = true;

    /// <summary>
    /// 初始化提示语界面
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="tip">提示</param>
    /// <param name="islogin">是否可退出游戏</param>
    public void InitLoginNotice(string title, string tip, bool islogin) {
        Title.text = title;
        Tips.text = tip;
        Islogin = islogin;
        // Scrolls the tip view back to its start so new text is not shown at an old scroll offset.
        SV.ResetPosition();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void CloseWindows() {
        //关闭弹窗 判断是否可退出
        if (Islogin) {
            GameSendMsg.LoginOut();
            Application.Quit();
        } else {
            //销毁加载界面
            if (LoadXmlMgr.Instance != null) {
                // DestroyImmediate removes the loading object at once rather than at frame end.
                DestroyImmediate(LoadXmlMgr.Instance.gameObject);
            }
            Destroy(gameObject);
        }
    }

    public void ContackUs() {
        Singleton<PluginMgr>.Instance.showConversation();
    }
}
