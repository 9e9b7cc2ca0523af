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
    /// Static, so one confirmation callback is shared by every instance.
    /// </summary>
    private static MessageCase.OnOK oa;

    /// <summary>
    /// 绑定处理方法: each reply id in S2C_ActionEnumEnum goes to the handler of the same name.
    /// </summary>
    public GameProcessMsg()
    {
        _MsgHandles = new Dictionary<int, GameProcessHandler>();
        foreach (System.Reflection.FieldInfo id in typeof(S2C_ActionEnumEnum).GetFields())
        {
            System.Reflection.MethodInfo handler = typeof(GameProcessMsg).GetMethod(id.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (handler != null)
                _MsgHandles[(int)id.GetValue(null)] = (GameProcessHandler)System.Delegate.CreateDelegate(typeof(GameProcessHandler), this, handler);
        }
        _MsgHandles[S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER] = S2CGetServerTime;
    }
}
