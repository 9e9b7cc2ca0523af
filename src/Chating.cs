using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 聊天列表里的一条消息：发言人、内容、多久以前；自己的消息靠右
/// </summary>
public class Chating : MonoBehaviour
{
    public UILabel Person;
    public UILabel Message;
    public UILabel times;
    public UIDragScrollView dragscrollview;
    /// <summary>对象池里是否已被占用</summary>
    public bool Used;
    /// <summary>消息时间（服务器秒）</summary>
    private long _time;

    /// <summary>被屏蔽的玩家的消息不显示</summary>
    public static bool IfShowMessage(PBChatMessage info)
    {
        return !Game.FriendMgr.BlockList.Exists(b => b.roleId == info.role_id);
    }

    /// <summary>系统格式的消息：display_content 是文字 id，display_param 是参数</summary>
    public static string getContent(PBChatMessage info)
    {
        if (info.display_content.Count == 0)
            return info.content;
        return ExlDataMgr.GetText(info.display_content[0], info.display_param.ToArray());
    }

    public void InitChating(PBChatMessage info, int type)
    {
        Person.text = string.IsNullOrEmpty(info.aliance_tag) ? info.role_name : "(" + info.aliance_tag + ")" + info.role_name;
        Message.text = info.display_type == 0 ? info.content : getContent(info);
        Game.ExpressionMgr.TransformWithEmotion(Message);
        _time = info.time;
        InitTime();
    }

    public void InitChating2(string person, int time, string message)
    {
        Person.text = person;
        Message.text = message;
        _time = time;
        InitTime();
    }

    /// <summary>显示离现在多少分钟</summary>
    public void InitTime()
    {
        long minutes = Math.Max(0L, (Game.GetServerTimeMilliseconds() - _time) / 60);
        times.text = string.Format(ExlDataMgr.GetText(StaticTextID.ST_CHAT_DE_TIME), minutes);
    }

    /// <summary>自己的消息：放到右边</summary>
    public void ResetPosition()
    {
        SetSide(1f);
    }

    /// <summary>别人的消息：放到左边</summary>
    public void setPosition()
    {
        SetSide(-1f);
    }

    void SetSide(float side)
    {
        foreach (UILabel label in new UILabel[] { Person, Message })
        {
            Vector3 pos = label.transform.localPosition;
            label.transform.localPosition = new Vector3(side * Mathf.Abs(pos.x), pos.y, pos.z);
        }
    }
}
