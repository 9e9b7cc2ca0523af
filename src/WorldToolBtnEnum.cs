/// <summary>
/// 世界界面工具按钮：WorldUIMain.OnSceneChange 的参数，与 MailAddJumpPoint 等调用者写的 1、0 相同
/// </summary>
public enum WorldToolBtnEnum
{
    AllianceBtn = 1,
    WorldBtn = 0,
}
