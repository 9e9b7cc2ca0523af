using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 聊天管理器：王国、联盟、聊天室、私聊的消息和未读数
/// </summary>
public class ChatMgr
{
    /// <summary>暂存的消息在收到后过这么多秒再显示</summary>
    const int CacheDelaySeconds = 1;

    /// <summary>当前打开的聊天类型（ResChat / ChatType）</summary>
    public int type;
    /// <summary>当前打开的聊天室或联系人</summary>
    public long ID;
    /// <summary>聊天室或联系人 id -> 未读数</summary>
    public Dictionary<long, int> Count = new Dictionary<long, int>();
    /// <summary>聊天室 id -> 1 表示还没显示过欢迎语</summary>
    public Dictionary<long, int> FristIn = new Dictionary<long, int>();
    /// <summary>聊天室或联系人 id -> 消息</summary>
    public Dictionary<long, List<PBChatMessage>> ChatList = new Dictionary<long, List<PBChatMessage>>();
    public List<PBChatMessage> KingdomChatList = new List<PBChatMessage>();
    public List<PBChatMessage> AllianceChatList = new List<PBChatMessage>();
    public List<S2CChatRoomInfo> ChatRoomList = new List<S2CChatRoomInfo>();
    public List<ChatCacheStruct> ChatCacheList = new List<ChatCacheStruct>();
    public int ContactChatCount;
    public int ChatRoomChatCount;
    public int AllianceChatCount;

    /// <summary>进入游戏：清掉上一次登录的聊天数据</summary>
    public void Init()
    {
        type = 0;
        ID = 0;
        Count.Clear();
        FristIn.Clear();
        ChatList.Clear();
        KingdomChatList.Clear();
        AllianceChatList.Clear();
        ChatRoomList.Clear();
        ChatCacheList.Clear();
        ContactChatCount = 0;
        ChatRoomChatCount = 0;
        AllianceChatCount = 0;
    }

    public void Update()
    {
        if (ChatCacheList.Count == 0)
            return;
        long now = Game.GetServerTimeMilliseconds();
        while (ChatCacheList.Count > 0 && now - ChatCacheList[0].BeginTime >= CacheDelaySeconds)
        {
            PBChatMessage msg = ChatCacheList[0].Message;
            ChatCacheList.RemoveAt(0);
            ChatUpdate(msg);
            Game.FriendMgr.ChatUpdate(msg);
        }
    }

    List<PBChatMessage> GetList(long id)
    {
        List<PBChatMessage> list;
        if (!ChatList.TryGetValue(id, out list))
        {
            list = new List<PBChatMessage>();
            ChatList[id] = list;
        }
        return list;
    }

    public void ChatUpdate(PBChatMessage info)
    {
        bool mine = info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id;
        if (info.type == (int)ResChat.KingDom)
        {
            KingdomChatList.Add(info);
        }
        else if (info.type == (int)ResChat.Alliance)
        {
            AllianceChatList.Add(info);
            if (type != (int)ResChat.Alliance && !mine)
                AllianceChatCount++;
        }
        else if (info.type == (int)ChatType.CHAT_TYPE_ROOM)
        {
            GetList(info.chatRoomId).Add(info);
            if (!mine && !(type == info.type && ID == info.chatRoomId))
            {
                Count[info.chatRoomId] = (Count.ContainsKey(info.chatRoomId) ? Count[info.chatRoomId] : 0) + 1;
                ChatRoomChatCount++;
                Game.C2CChangeRoomMessageNum(ChatRoomChatCount);
            }
        }
        else if (info.type == (int)ChatType.CHAT_TYPE_FRIEND)
        {
            long id = mine ? info.chatToRole : info.role_id;
            GetList(id).Add(info);
            if (!mine && !(type == info.type && ID == id))
            {
                Count[id] = (Count.ContainsKey(id) ? Count[id] : 0) + 1;
                ContactChatCount++;
                ChangeMessageNum();
            }
        }
        Game.S2CChatUpdate(info);
    }

    public void ChangeMessageNum()
    {
        Game.C2CChangeMessageNum(ContactChatCount);
    }

    public void AllianceChatUpdate(PBChatRecord info)
    {
        AllianceChatList.Clear();
        AllianceChatList.AddRange(info.message);
        Game.S2CAllianceChatUpdate(info);
    }

    /// <summary>世界聊天的初始记录</summary>
    public void ChatRoomWelcomeInit(PBChatRecord info)
    {
        KingdomChatList.Clear();
        KingdomChatList.AddRange(info.message);
        Game.S2CKingdomChatUpdate(info);
    }

    public void ClearAllianceMessage()
    {
        AllianceChatList.Clear();
        AllianceChatCount = 0;
    }

    void SetRoom(S2CChatRoomInfo info)
    {
        ChatRoomList.RemoveAll(r => r.id == info.id);
        ChatRoomList.Add(info);
        if (!Count.ContainsKey(info.id))
            Count[info.id] = 0;
        if (!FristIn.ContainsKey(info.id))
            FristIn[info.id] = 1;
        Game.S2CChatRoomUpdate(info);
    }

    public void ChatRoomCreat(S2CChatRoomInfo info)
    {
        SetRoom(info);
    }

    public void ChatRoomJoin(S2CChatRoomInfo info)
    {
        SetRoom(info);
    }

    public void ChatRoomInIt(S2CChatRoom info)
    {
        foreach (S2CChatRoomInfo room in info.info)
            SetRoom(room);
    }

    public void ChatRoomQuit(PBLong info)
    {
        long id = info.value;
        ChatRoomList.RemoveAll(r => r.id == id);
        ChatList.Remove(id);
        FristIn.Remove(id);
        if (Count.ContainsKey(id))
        {
            ChatRoomChatCount -= Count[id];
            Count.Remove(id);
            Game.C2CChangeRoomMessageNum(ChatRoomChatCount);
        }
        Game.S2CChatRoomDeleteUpdate(info);
    }

    public void ChatRoomMember(S2CChatRoomMember info)
    {
        Game.S2CChatRoomGetMember(info);
    }

    /// <summary>升降职、踢人、屏蔽后服务器回的成员列表</summary>
    public void ChatRoomUpDown(S2CChatRoomMember info)
    {
        Game.S2CChatRoomGetMember(info);
    }

    public void ChatRoomJoinNotice(PBChatMember info)
    {
        Game.S2CChatRoomJoinNotice(info);
    }

    public void ChatRoomRecord(S2CChatRoomRecord info)
    {
        List<PBChatMessage> list = GetList(info.chatRoomId);
        list.Clear();
        list.AddRange(info.message);
        Game.S2CChatRoomMessageUpdate(info);
    }

    public void FriendRecord(S2CFriendRecord info)
    {
        List<PBChatMessage> list = GetList(info.roleId);
        list.Clear();
        if (info.message != null)
            list.AddRange(info.message.message);
        Game.S2CFriendMessageUpdate(info);
    }

    /// <summary>欢迎语改了：当前聊天室再显示一次欢迎语</summary>
    public void ChatRoomWelcom()
    {
        FristIn[ID] = 1;
    }

    public void Chaterinfo(S2CChaterInfo info)
    {
        Game.C2CchaterInfo(info);
    }

    public void ChatingCount(S2CChatCountList info)
    {
        Game.C2CChangeOnlineNum();
    }
}
