/// <summary>
/// 消息处理接口: MsgProcessMgr_bw hands each decoded message to it on the main thread.
/// </summary>
public interface IGameProcess_bw
{
    void GameMessageProcess(MessageStruct msg);
}
