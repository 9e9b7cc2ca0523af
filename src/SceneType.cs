/// <summary>
/// 场景类型：WorldUIMain.OnSceneChange 的第一个参数，MailAddJumpPoint 等调用者去世界写 1
/// </summary>
public enum SceneType
{
    WORLD = 1,
}
