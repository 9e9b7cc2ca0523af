using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 强约定: 发送方指定response名称; 接收方检查response名称。
/// 发送方currId有默认值，也可外部设置
/// 接收方在每一个回响的处理中，将currId设为response名称
/// 任何方使用AcceptQuest或AcceptResponse时，都必须对currId做出判断
/// </summary>

public partial class GameProcessMsg : IGameProcess_bw
{
    /// <summary>
    /// Maps incoming message numbers to their handlers; a duplicate number would need a replacement
    /// or a rejected add.
    /// </summary>
    private Dictionary<int, GameProcessHandler> _MsgHandles;

    /// <summary>
    /// Static, so one confirmation callback is shared by every instance.
    /// </summary>
    private static MessageCase.OnOK oa;
}
