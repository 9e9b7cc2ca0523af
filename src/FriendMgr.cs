/*
 * Keeps the client's copy of friend state: friends, received and sent invitations, the block list
 * and private chat grouped by the other party's role id. FriendInit replaces all of it from a full
 * snapshot. Later handlers patch single entries, usually removing any entry with the same key
 * before adding, so a repeated server message replaces the old entry instead of duplicating it.
 * After a change they call the matching Game refresh. Chat lists are created on first use for each
 * role id.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 好友管理器：好友、邀请、黑名单和好友私聊记录
/// </summary>
public class FriendMgr
{
    public List<S2CFriendInfo> FriendList = new List<S2CFriendInfo>();
    /// <summary>别人发给我的邀请</summary>
    public List<S2CFriendApply> BeiyaoqingList = new List<S2CFriendApply>();
    /// <summary>我发出的邀请</summary>
    public List<S2CFriendApply> YaoqingList = new List<S2CFriendApply>();
    public List<S2CFriendBlock> BlockList = new List<S2CFriendBlock>();
    /// <summary>好友id -> 私聊记录</summary>
    public Dictionary<long, List<PBChatMessage>> FriendChatList = new Dictionary<long, List<PBChatMessage>>();

    /// <summary>
    /// Every collection is cleared before it is filled, so a second snapshot replaces the first one
    /// instead of stacking on it. Only the received-invitation refresh is raised here.
    /// </summary>
    public void FriendInit(S2CFriend info)
    {
        FriendList.Clear();
        FriendList.AddRange(info.friendInfo);
        BeiyaoqingList.Clear();
        BeiyaoqingList.AddRange(info.receive);
        YaoqingList.Clear();
        YaoqingList.AddRange(info.send);
        BlockList.Clear();
        BlockList.AddRange(info.block);
        FriendChatList.Clear();
        foreach (S2CFriendChat chat in info.chat)
            AddChat(chat);
        Game.S2CFriendBeiyaoaoqingUpdate();
    }

    /// <summary>
    /// These records are appended to the existing history; nothing is cleared first.
    /// </summary>
    public void FriendMessage(S2CFriendChatLogin info)
    {
        foreach (S2CFriendChat chat in info.record)
            AddChat(chat);
    }

    void AddChat(S2CFriendChat chat)
    {
        // The list is created even when the record is null, so a friend with no history still gets
        // a key.
        if (!FriendChatList.ContainsKey(chat.friend_id))
            FriendChatList[chat.friend_id] = new List<PBChatMessage>();
        if (chat.record != null)
            FriendChatList[chat.friend_id].AddRange(chat.record.message);
    }

    public void ChatUpdate(PBChatMessage info)
    {
        // Any chat type other than friend chat is ignored.
        if (info.type != (int)ChatType.CHAT_TYPE_FRIEND)
            return;
        long friendId = info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id ? info.chatToRole : info.role_id;
        if (!FriendChatList.ContainsKey(friendId))
            FriendChatList[friendId] = new List<PBChatMessage>();
        FriendChatList[friendId].Add(info);
    }

    public void SearchFriend(S2CPlayerInfoList info)
    {
        Game.S2CSearchFriend(info);
    }

    /// <summary>
    /// Returns null when no friend has that role id.
    /// </summary>
    S2CFriendInfo FindFriend(long roleId)
    {
        return FriendList.Find(f => f.role_id == roleId);
    }

    public void FriendOnLine(PBLong info)
    {
        // Online and offline notices for ids not in FriendList are ignored, and no refresh is
        // raised for them.
        S2CFriendInfo friend = FindFriend(info.value);
        if (friend == null)
            return;
        friend.online = true;
        Game.S2CFriendUpdate(friend);
    }

    public void FriendOffLine(PBLong info)
    {
        S2CFriendInfo friend = FindFriend(info.value);
        if (friend == null)
            return;
        friend.online = false;
        Game.S2CFriendUpdate(friend);
    }

    public void FriendInviteResp(S2CFriendApply info)
    {
        // Any earlier entry with the same invite_id is removed first, so sending again replaces
        // the entry instead of adding a second one.
        YaoqingList.RemoveAll(a => a.invite_id == info.invite_id);
        YaoqingList.Add(info);
        Game.S2CFriendYaoqingUpdate();
    }

    public void S2CFriendInviteNotice(S2CFriendApply info)
    {
        // Works the same way for received invitations: the same invite_id replaces the earlier
        // entry.
        BeiyaoqingList.RemoveAll(a => a.invite_id == info.invite_id);
        BeiyaoqingList.Add(info);
        Game.S2CFriendBeiyaoaoqingUpdate();
    }

    void AddFriend(S2CFriendInfo info)
    {
        // An existing friend with the same role_id is replaced, so the list keeps one entry per
        // role.
        FriendList.RemoveAll(f => f.role_id == info.role_id);
        FriendList.Add(info);
        Game.S2CFriendUpdate(info);
    }

    /// <summary>我接受了邀请</summary>
    public void FriendAcceptResp(S2CFriendInfo info)
    {
        // The received invitation is matched against the new friend's role id.
        BeiyaoqingList.RemoveAll(a => a.invite_id == info.role_id);
        AddFriend(info);
        Game.S2CFriendBeiyaoaoqingUpdate();
    }

    /// <summary>对方接受了我的邀请</summary>
    public void FriendAcceptNotice(S2CFriendInfo info)
    {
        // The sent invitation is matched against the new friend's role id.
        YaoqingList.RemoveAll(a => a.invite_id == info.role_id);
        AddFriend(info);
        Game.S2CFriendYaoqingUpdate();
    }

    public void FriendRejectResp(PBLong info)
    {
        // Only the received list changes; the friend list is not touched.
        BeiyaoqingList.RemoveAll(a => a.invite_id == info.value);
        Game.S2CFriendBeiyaoaoqingUpdate();
    }

    public void FriendRejectNotice(PBLong info)
    {
        YaoqingList.RemoveAll(a => a.invite_id == info.value);
        Game.S2CFriendYaoqingUpdate();
    }

    /// <summary>
    /// This handles removal by me, removal by the other side and being blocked by them. The chat
    /// history for that id is left in FriendChatList.
    /// </summary>
    public void FriendDeleteResp(PBLong info)
    {
        FriendList.RemoveAll(f => f.role_id == info.value);
        Game.S2CFriendDelete(info.value);
    }

    public void FriendDeleteNotice(PBLong info)
    {
        FriendDeleteResp(info);
    }

    public void FriendBlockResp(S2CFriendBlock info)
    {
        // A block entry with the same roleId is replaced.
        BlockList.RemoveAll(b => b.roleId == info.roleId);
        BlockList.Add(info);
        // Blocking also drops the person from the friend list.
        FriendList.RemoveAll(f => f.role_id == info.roleId);
        Game.S2CFriendBlockAdd(info);
    }

    /// <summary>对方把我拉黑：从好友中移除</summary>
    public void FriendBlockNotice(PBLong info)
    {
        FriendDeleteResp(info);
    }

    public void FriendUnBlockResp(PBLong info)
    {
        // Unblocking only removes the block entry; the person is not added back as a friend.
        BlockList.RemoveAll(b => b.roleId == info.value);
        Game.S2CFriendBlockDelete(info.value);
    }

    public void FriendChangeNameNotice(PBLongStringKeyValue info)
    {
        S2CFriendInfo friend = FindFriend(info.key);
        // The stored name changes only for a known friend, but the notice is forwarded to Game in
        // every case.
        if (friend != null)
            friend.name = info.value;
        Game.S2CFriendChangeNameNotice(info);
    }

    public void FriendChangePowerNotice(PBLongIntKeyValue info)
    {
        S2CFriendInfo friend = FindFriend(info.key);
        if (friend != null)
            friend.power = info.value;
        Game.S2CFriendChangePowerNotice(info);
    }

    /// <summary>撤回的邀请：key 邀请人, value 被邀请人</summary>
    public void FriendApplyDeleteResp(PBLongKeyValue info)
    {
        // Sent invitations are matched on the invitee (value) and received ones on the inviter
        // (key). Both lists are cleaned and both refreshes are raised, so one message covers
        // either side.
        YaoqingList.RemoveAll(a => a.invite_id == info.value);
        BeiyaoqingList.RemoveAll(a => a.invite_id == info.key);
        Game.S2CFriendYaoqingUpdate();
        Game.S2CFriendBeiyaoaoqingUpdate();
    }

    /// <summary>本人改名后，被邀请和聊天记录里我的名字随之更新</summary>
    public void ChangeNameResp(string name)
    {
        // Only messages whose sender is me are renamed; the other party's messages are left
        // unchanged, and no refresh is raised.
        long myId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
        foreach (List<PBChatMessage> list in FriendChatList.Values)
            foreach (PBChatMessage msg in list)
                if (msg.role_id == myId)
                    msg.role_name = name;
    }

    /// <summary>本人联盟变化后，私聊记录里我的联盟简称与当前联盟保持一致</summary>
    public void changAnllianceName()
    {
        long myId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
        PBAlliance alliance = Game.AlliancesMgr.AllianceInfo;
        // With no alliance, my messages get an empty tag.
        string tag = alliance == null ? string.Empty : alliance.tag;
        foreach (List<PBChatMessage> list in FriendChatList.Values)
            foreach (PBChatMessage msg in list)
                if (msg.role_id == myId)
                    msg.aliance_tag = tag;
    }
}
