/// <summary>
/// 弹窗队列的弹窗类型（PopupControlMgr.SetPopInfo 的第一个参数）
/// </summary>
public static class PopupControlManager
{
    public enum EPI_code_base
    {
        /// <summary>PopupControlMgr 的 14 号弹窗打开联盟迁城提示</summary>
        EPIcb_showAllianceMsgBox = 14,
    }
}
