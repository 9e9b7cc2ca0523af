using System.Collections.Generic;
using System.IO;

/// <summary>
/// 消息缓存与分发: the receive thread pushes each decoded packet here; ProcessMsg, called from the
/// frame loop (Global.Update → Game.ProCessMsg), hands them in arrival order to the game's handler.
/// </summary>
public class MsgProcessMgr_bw
{
    private Queue<MessageStruct> _MessageCacheList = new Queue<MessageStruct>();

    private IGameProcess_bw _GameProcess;

    public void SetGameProcess(IGameProcess_bw process)
    {
        _GameProcess = process;
    }

    /// <summary>
    /// The reader reuses its body stream for the next packet, so the bytes are copied here.
    /// </summary>
    public void PushMsg(int msgId, int msgType, MemoryStream_bw body)
    {
        MessageStruct msg = new MessageStruct();
        msg.MessageId = msgId;
        msg.MessageBody = new MemoryStream(body.ToArray());
        lock (_MessageCacheList)
        {
            _MessageCacheList.Enqueue(msg);
        }
    }

    /// <summary>
    /// Messages wait in the queue while no handler is set.
    /// </summary>
    public void ProcessMsg()
    {
        while (_GameProcess != null)
        {
            MessageStruct msg;
            lock (_MessageCacheList)
            {
                if (_MessageCacheList.Count == 0)
                {
                    return;
                }
                msg = _MessageCacheList.Dequeue();
            }
            _GameProcess.GameMessageProcess(msg);
        }
    }

    public void ResetMessageCacheList()
    {
        lock (_MessageCacheList)
        {
            _MessageCacheList.Clear();
        }
    }
}
