/*
 * Turns the raw byte stream into whole messages. Each frame is a 4-byte big-endian size, a 4-byte
 * message id, a 4-byte type, one flag byte and a body of size minus 9 bytes. DidReadData appends
 * received bytes to the socket stream's active buffer, parses every complete frame in it and
 * pushes each to the message manager. _ProcessState is kept across calls, so a frame split between
 * reads resumes where it stopped, and Reset clears both the parser and the buffered bytes.
 */
using System;
using System.Net;


public class SocketStreamReader_bw
{
    private int _MsgType;
    private int _MessageId;
    /// <summary>
    /// States 0 to 3 name the next header field to read, 4 means the header is read but unchecked,
    /// and 5 means the header was accepted and the body is still awaited.
    /// </summary>
    private int _ProcessState = 0;
    private int _StreamSize = 0;
    private byte _IsReward = 0;
    private MemoryStream_bw stream;
    
    private MsgProcessMgr_bw _ProcessMsg = new MsgProcessMgr_bw();
    
    MemoryStream_bw _MessageBody = new MemoryStream_bw();
    /// <summary>
    /// The accepted size range is 9 to 2,048,000. The size excludes its own 4 bytes, so 9 is a
    /// frame with an empty body.
    /// </summary>
    private static readonly int _MaxDataSize = 2*1024*1000;
    private static readonly int _MinDataSize = 9;	// msg , msgid, msg type , irewar ,  steam bytes

    SocketStream_bw _SocketStream = new SocketStream_bw();

    #region CheckData
    private bool CheckData()
    {
        return ((_StreamSize >= _MinDataSize) && (_StreamSize <= _MaxDataSize));
    }
    #endregion

    // 复制数据
    public void DidReadData(byte[] data, int size)
    {
        GameDebug.Log("DidReadData...... data : " + data.Length + "    size : " + size);
        stream = _SocketStream.GetActivedStream();
            
        stream.Write(data, 0, size);
            
        
        byte[] buffer = stream.GetBuffer();
        long length = stream.Length;
        
        while (true)
        {
            GameDebug.Log("============== = _ProcessState : " + _ProcessState);
            try
            {
                if (_ProcessState != 5)
                {
                    #region 格式解包
                    // Header fields are read at fixed offsets 0, 4, 8 and 12 of the buffer, so the
                    // active stream must begin at the current frame.
                    while (_ProcessState < 4)
                    {
                        if (length < 1)
                        {
                            GameDebug.Log("Message data not enough");
                            // Running out mid-header resets to state 0; the header bytes stay
                            // buffered and are reread from the start on the next call.
                            if (_ProcessState != 5)
                            {
                                _ProcessState = 0;
                            }
                            return;
                        }
                        switch (_ProcessState)
                        {
                            case 0:
                                {
                                    _StreamSize = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, _ProcessState * 4));
                                    length -= 4;
                                    GameDebug.Log("_StreamSize = " + _StreamSize);
                                }
                                break;
                            case 1:
                                {
                                    _MessageId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, _ProcessState * 4));
                                    GameDebug.Log("_MessageId = " + _MessageId);

                                    length -= 4;
                                }
                                break;
                            case 2:
                                {
                                    _MsgType = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, _ProcessState * 4));
                                    length -= 4;
                                    GameDebug.Log("_MsgType = " + _MsgType);
                                }
                                break;
                            case 3:
                                {
                                    _IsReward = buffer[12];
                                    length--;
                                }
                                break;
                        }

                        _ProcessState++;
                    }
                    #endregion

                    #region CheckData
                    if (CheckData())
                    {
                        _ProcessState = 5;
                    }
                    else
                    {
                        // A size outside the range cannot be trusted, so every buffered byte is
                        // dropped.
                        stream.Clear();
                        break;
                    }
                    #endregion
                }

                #region 数据包解析
                // Example: a size of 20 gives an 11-byte body and a 24-byte frame, so after the 13
                // header bytes and the body, MoveStream(24) consumes it.
                int count = _StreamSize - 9;	// msg , msgid, msg type , irewar ,  steam bytes
                bool bodyIncomplete = false;
                _MessageBody.Clear();

                GameDebug.Log("------------count : " + count + "    length = " + length);

                if (count > 0)
                {
                    if (length >= count)
                    {
                        // The body starts just past the bytes consumed so far: offset 13 after a
                        // fresh header, 0 when resuming in state 5.
                        _MessageBody.Write(buffer, (int)(stream.Length - length), count);
                        length -= count;
                        GameDebug.Log("----==========----count : " + count + "    length = " + length);
                    }
                    else
                    {
                        bodyIncomplete = true;
                    }
                }
                #endregion

                // Consumed bytes move out even when the body is short. With size 20 and 18 bytes
                // buffered, the 13 header bytes go, the state stays 5, and a later call reads the
                // 11-byte body from offset 0.
                stream = _SocketStream.MoveStream((int)(stream.Length - length));     
                if (bodyIncomplete)
                {
                    break;
                }
                try
                {
					GameDebug.Log(" 收到消息。。。。但不需要处理 msg id = " + _MessageId + "   is pause : " + Global.isPausd);
					// While paused, server-time messages are dropped; all others are pushed.
					if(!Global.isPausd || _MessageId != S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER)
					{
						_ProcessMsg.PushMsg(_MessageId, _MsgType, _MessageBody);
                    }
                }
                catch (Exception e)
                {
                    GameDebug.LogError("DidReadData Error:" + e);
                }

                // Buffer and length are reread after MoveStream, and state 0 starts the next
                // frame.
                buffer = stream.GetBuffer();
                length = stream.Length;

                _ProcessState = 0;
            }
            catch (Exception)
            {
                // A parse exception ends this call; state 5 is kept so a waiting body can still be
                // completed later.
                if (_ProcessState != 5)
                {
                    _ProcessState = 0;
                }
                break;
            }
        }
    }

    public void Reset()
    {
        _ProcessState = 0;
        _StreamSize = 0;

        _MessageId = 0;
        _MsgType   = 0;
        _SocketStream.Reset();

        _MessageBody.Clear();
        // Also resets the message manager's cache list.
        _ProcessMsg.ResetMessageCacheList();
    }

    public MsgProcessMgr_bw ProcessMsgHandle
    {
        get
        {
            return _ProcessMsg;
        }
        set
        {
            _ProcessMsg = value;
        }
    }
}
