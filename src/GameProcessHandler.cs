/// <summary>
/// 协议处理方法: the handler bound to one reply id in GameProcessMsg._MsgHandles.
/// </summary>
public delegate void GameProcessHandler(MessageStruct message);
