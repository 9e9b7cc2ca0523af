/*
 * Holds mail groups keyed by (group id, arg id). Each group carries its loaded mail list, the head
 * mail shown in the group list, a total count and an unread count. Server messages come in through
 * the public methods. These create groups on demand through GetGroup, adjust the counts, call
 * RecountUnread, and then notify the UI through Game callbacks. Counts can exist for groups whose
 * mails were never loaded, so methods that look up mails by id skip mails that are not in a loaded
 * list.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 邮件管理器：按 (分组, 参数) 保存邮件分组、每组的邮件数和未读数、写信草稿和联系人
/// </summary>
public class MailMgr
{
    /// <summary>
    /// Entries are found by scanning the keys and comparing GroupId and ArgId. Code that removes
    /// entries elsewhere passes the stored key instance returned by GetGroupKey.
    /// </summary>
    public Dictionary<MailGroupKey, MailGroupInfo> MailGroupList = new Dictionary<MailGroupKey, MailGroupInfo>();
    /// <summary>最近联系人</summary>
    public List<string> MailLinkMan = new List<string>();
    //写信草稿
    public string MailSendName = "";
    public string MailSendSub = "";
    public string MailSendDesc = "";
    public bool IsOpenAllianceMail;
    public bool IsOpenPlayerMail;
    public bool IsClickPlayerMove;
    public bool IsOpenByGroupList;
    public int MailIndex;
    /// <summary>收件箱未读数（战报以外的分组）</summary>
    public int InboxCount;
    /// <summary>战报未读数</summary>
    public int ReportsCount;

    /// <summary>
    /// Linear scan over all keys, returning the first key that matches both ids, or null when the
    /// pair has no group.
    /// </summary>
    public MailGroupKey GetGroupKey(int groupId, long argId)
    {
        foreach (MailGroupKey key in MailGroupList.Keys)
        {
            if (key.GroupId == groupId && key.ArgId == argId)
                return key;
        }
        return null;
    }

    public bool CheckGroupListContainKey(int groupId, long argId)
    {
        return GetGroupKey(groupId, argId) != null;
    }

    /// <summary>
    /// When create is true, a missing group is added with its GroupMail stamped with the same group
    /// and arg. Callbacks that later read GroupMail.group and GroupMail.arg then see the right
    /// pair. When create is false, callers get null and must handle it.
    /// </summary>
    MailGroupInfo GetGroup(int groupId, long argId, bool create)
    {
        MailGroupKey key = GetGroupKey(groupId, argId);
        if (key != null)
            return MailGroupList[key];
        if (!create)
            return null;
        key = new MailGroupKey();
        key.GroupId = groupId;
        key.ArgId = argId;
        MailGroupInfo info = new MailGroupInfo();
        info.GroupMail.group = groupId;
        info.GroupMail.arg = argId;
        MailGroupList.Add(key, info);
        return info;
    }

    /// <summary>
    /// The three count queries never create a group, and an unknown pair reads as 0.
    /// </summary>
    public int GetGroupCountByType(int groupId, long argId)
    {
        MailGroupInfo info = GetGroup(groupId, argId, false);
        return info == null ? 0 : info.InGroupCount;
    }

    public int GetGroupNotCountByType(int groupId, long argId)
    {
        MailGroupInfo info = GetGroup(groupId, argId, false);
        return info == null ? 0 : info.InGrouNoReadCount;
    }

    public int GetGroupIsOpenedByType(int groupId, long argId)
    {
        MailGroupInfo info = GetGroup(groupId, argId, false);
        // IsOpened becomes 1 once S2CMailList has loaded this group's mails.
        return info == null ? 0 : info.IsOpened;
    }

    /// <summary>
    /// Rebuilt from zero on every call rather than adjusted, so the totals always equal the sum of
    /// the groups' unread counts. For example, a BattleRecord group with 3 unread and two other
    /// groups with 2 and 1 unread give ReportsCount 3 and InboxCount 3.
    /// </summary>
    void RecountUnread()
    {
        InboxCount = 0;
        ReportsCount = 0;
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> item in MailGroupList)
        {
            if (item.Key.GroupId == (int)GroupEnum.BattleRecord)
                ReportsCount += item.Value.InGrouNoReadCount;
            else
                InboxCount += item.Value.InGrouNoReadCount;
        }
    }

    /// <summary>
    /// Searches only mails already present in some group's GroupMail.mails and returns the first id
    /// match. When nothing matches, both the mail and the group are null.
    /// </summary>
    S2CMaillInfo FindMail(long mailId, out MailGroupInfo group)
    {
        foreach (MailGroupInfo info in MailGroupList.Values)
        {
            foreach (S2CMaillInfo mail in info.GroupMail.mails)
            {
                if (mail.id == mailId)
                {
                    group = info;
                    return mail;
                }
            }
        }
        group = null;
        return null;
    }

    /// <summary>登录时服务器推送的各组未读数</summary>
    public void MailGroupNotCountInit(S2CMailNoReadNum info)
    {
        foreach (S2CGroupMailNoReadNum entry in info.entry)
            GetGroup(entry.group, entry.arg, true).InGrouNoReadCount = entry.num;
        RecountUnread();
        Game.S2CMailGroupInitCount();
    }

    /// <summary>各组的邮件总数</summary>
    public void MailGroupCountInit(S2CMailNoReadNum info)
    {
        foreach (S2CGroupMailNoReadNum entry in info.entry)
            GetGroup(entry.group, entry.arg, true).InGroupCount = entry.num;
        // Only total counts change here, so the unread totals need no recount.
        Game.S2CMailInGroupCount();
    }

    void SetGroupHeads(S2CTypeMail info)
    {
        foreach (S2CGroupMail groupMail in info.groupMails)
        {
            MailGroupInfo group = GetGroup(groupMail.group, groupMail.arg, true);
            // Only the first mail of each server group becomes the head. A group that arrives with
            // an empty list keeps its previous head.
            if (groupMail.mails.Count > 0)
                group.CurShowInfo = groupMail.mails[0];
        }
    }

    /// <summary>分组列表：每组带最新的一封</summary>
    public void S2CMailGroupListInit(S2CTypeMail info)
    {
        SetGroupHeads(info);
        Game.S2CMailGroupList();
    }

    public void MailGroupLoadMore(S2CTypeMail info)
    {
        SetGroupHeads(info);
        Game.S2CMailGroupLoadMore(info);
    }

    /// <summary>打开分组后收到的这一组邮件</summary>
    public void S2CMailList(S2CGroupMail info)
    {
        MailGroupInfo group = GetGroup(info.group, info.arg, true);
        // Replaces the whole local list with the server's and marks the group opened. From then
        // on, MailGroupNew reopens this group when new mail arrives.
        group.GroupMail = info;
        group.IsOpened = 1;
        if (info.mails.Count > 0)
            group.CurShowInfo = info.mails[0];
    }

    public void S2CMailListLoadMore(S2CGroupMail info)
    {
        MailGroupInfo group = GetGroup(info.group, info.arg, true);
        foreach (S2CMaillInfo mail in info.mails)
        {
            // Skips ids already held, so a page that overlaps loaded mails adds no duplicates. New
            // mails are appended at the end in server order.
            if (!group.GroupMail.mails.Exists(m => m.id == mail.id))
                group.GroupMail.mails.Add(mail);
        }
        Game.S2CMailListLoadMore(info);
    }

    /// <summary>把一封新邮件放到它那组的最前面</summary>
    MailGroupInfo AddMail(S2CMaillInfo info)
    {
        MailGroupInfo group = GetGroup(info.group, info.arg, true);
        // Removes any copy with the same id before inserting at the front, so a resent mail moves
        // to the top instead of appearing twice.
        group.GroupMail.mails.RemoveAll(m => m.id == info.id);
        group.GroupMail.mails.Insert(0, info);
        group.CurShowInfo = info;
        group.InGroupCount++;
        return group;
    }

    /// <summary>服务器推送的新邮件</summary>
    public void MailGroupNew(S2CMaillInfo info)
    {
        MailGroupInfo group = AddMail(info);
        // Only mails that arrive in STATE_NONE add to the unread count.
        if (info.state == (int)Mail.State.STATE_NONE)
            group.InGrouNoReadCount++;
        RecountUnread();
        Game.S2CMailNew(info);
        Game.S2CMailGroupNew();
        Game.UpdateGroupListInfo(info);
        // When the group's list was already loaded, it is opened again so the new mail shows at
        // once.
        if (group.IsOpened == 1)
            Game.OpenMailInGroupList(info.group, info.arg);
    }

    /// <summary>自己发出的邮件</summary>
    public void S2CNewMailList(S2CMaillInfo info)
    {
        // A sent mail goes to the front of its group, but the unread counts are not touched.
        AddMail(info);
        Game.S2CMailSend(info);
        Game.UpdateGroupListInfo(info);
    }

    /// <summary>
    /// Lowers the unread count only when a mail moves out of STATE_NONE, and never below zero. For
    /// example, with 2 unread, setting a STATE_NONE mail to STATE_READ gives 1. Setting it again
    /// leaves 1.
    /// </summary>
    void SetRead(MailGroupInfo group, S2CMaillInfo mail, int state)
    {
        if (mail.state == (int)Mail.State.STATE_NONE && state != (int)Mail.State.STATE_NONE && group.InGrouNoReadCount > 0)
            group.InGrouNoReadCount--;
        mail.state = state;
    }

    /// <summary>打开邮件成功：本地改为已读</summary>
    public void S2CMailOpenStateUpdate(S2CMaillInfo info)
    {
        MailGroupInfo group;
        S2CMaillInfo mail = FindMail(info.id, out group);
        if (mail != null)
        {
            // A successful open that still reports STATE_NONE is stored as STATE_READ.
            SetRead(group, mail, info.state == (int)Mail.State.STATE_NONE ? (int)Mail.State.STATE_READ : info.state);
            int index = group.GroupMail.mails.IndexOf(mail);
            // The server's object replaces the stored one at the same position, but it carries the
            // locally computed state. The head is swapped too if it was the same mail.
            info.state = mail.state;
            group.GroupMail.mails[index] = info;
            if (group.CurShowInfo != null && group.CurShowInfo.id == info.id)
                group.CurShowInfo = info;
            RecountUnread();
        }
        // The open notification is sent even when the mail is not in any loaded group.
        Game.S2CMailOpen(info);
    }

    /// <summary>界面打开了一封邮件：刷新分组列表上显示的那封</summary>
    public void ClickOpenMail(S2CMaillInfo info, bool refreshGroupList = true)
    {
        MailGroupInfo group;
        S2CMaillInfo mail = FindMail(info.id, out group);
        // Only a different object carrying a state is applied to the stored copy. When the stored
        // mail itself is passed in, counts are left as they are.
        if (mail != null && mail != info)
        {
            SetRead(group, mail, info.state);
            RecountUnread();
        }
        if (refreshGroupList)
            Game.UpdateGroupListInfo(info);
    }

    /// <summary>分享出来的邮件：不进分组，直接显示</summary>
    public void OpenShareMail(S2CMaillInfo info)
    {
        // Shared mails never enter a group, so only the move flag is reset before showing the
        // mail.
        IsClickPlayerMove = false;
        Game.S2CMailOpen(info);
    }

    public void MailOnceDelete(long mailId)
    {
        MailGroupInfo group;
        S2CMaillInfo mail = FindMail(mailId, out group);
        // The type comes from the local copy and is 0 when the mail is not loaded. Local lists
        // change only when MailDeleteUpdate arrives.
        GameSendMsg.MailDeleteOnce(mail == null ? 0 : mail.type, new List<long> { mailId });
    }

    /// <summary>服务器删除了这些邮件</summary>
    public void MailDeleteUpdate(PBLongs info)
    {
        foreach (long id in info.ids)
        {
            MailGroupInfo group;
            S2CMaillInfo mail = FindMail(id, out group);
            // Ids without a loaded mail are skipped entirely, so their group's counts stay
            // unchanged.
            if (mail == null)
                continue;
            if (mail.state == (int)Mail.State.STATE_NONE && group.InGrouNoReadCount > 0)
                group.InGrouNoReadCount--;
            group.GroupMail.mails.Remove(mail);
            if (group.InGroupCount > 0)
                group.InGroupCount--;
            // If the deleted mail was the head, the next first mail takes its place, or null when
            // the list is now empty.
            if (group.CurShowInfo != null && group.CurShowInfo.id == id)
                group.CurShowInfo = group.GroupMail.mails.Count > 0 ? group.GroupMail.mails[0] : null;
        }
        RecountUnread();
        Game.S2CMailDeleteOnce(info);
    }

    /// <summary>整组删除</summary>
    public void S2CMailGroupDeleteUpdate(C2SMailGroupsDelete info)
    {
        foreach (PBIntLongKeyValue entry in info.entry)
        {
            // Pairs without a group are ignored. Removing whole groups also drops their unread
            // counts from the totals through the recount.
            MailGroupKey key = GetGroupKey(entry.key, entry.value);
            if (key != null)
                MailGroupList.Remove(key);
        }
        RecountUnread();
    }

    /// <summary>选中的邮件一键已读</summary>
    public void MailSelectOpenAll(List<long> ids)
    {
        MailGroupInfo last = null;
        foreach (long id in ids)
        {
            MailGroupInfo group;
            S2CMaillInfo mail = FindMail(id, out group);
            if (mail == null)
                continue;
            SetRead(group, mail, (int)Mail.State.STATE_READ);
            // Only the group of the last id found is passed to the UI, even when the selection
            // spans several groups.
            last = group;
        }
        RecountUnread();
        if (last != null)
            Game.S2CMailSelectOpen(last.GroupMail.group, last.GroupMail.arg);
    }

    /// <summary>选中的邮件一键领取</summary>
    public void MailSelectGetAll(S2CRewardMailInfos info)
    {
        // Only notifies the UI. Reward and read flags are updated per mail through
        // GetRewardUpdateState.
        Game.S2CGetRewardSuccess();
    }

    /// <summary>领了奖励的邮件：有奖励标记去掉，并算作已读</summary>
    public void GetRewardUpdateState(int groupId, long argId, long mailId)
    {
        // Does nothing when the group or the mail is not loaded. Otherwise it clears the reward
        // flag and marks the mail read.
        MailGroupInfo group = GetGroup(groupId, argId, false);
        if (group == null)
            return;
        S2CMaillInfo mail = group.GroupMail.mails.Find(m => m.id == mailId);
        if (mail == null)
            return;
        mail.have_reward = false;
        SetRead(group, mail, (int)Mail.State.STATE_READ);
        RecountUnread();
    }
}
