/// <summary>
/// 场景编号：WorldUIMain.OnSceneChange 的参数，与 MailAddJumpPoint 等调用者写的 1、0 相同
/// </summary>
public enum SceneID
{
    World = 1,
    BattleField = 0,
}
