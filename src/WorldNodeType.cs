/// <summary>
/// 世界节点类型：WorldUIMain.OnSceneChange 的第二个参数，MailAddJumpPoint 等调用者写 0
/// </summary>
public enum WorldNodeType
{
    AREA,
}
