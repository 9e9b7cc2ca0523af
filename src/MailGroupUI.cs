/*
 * Mail group list window that stays reachable through the static Instance while it is alive. After
 * a mail is deleted in the detail view, DeleteClickAfter checks MailMgr's count for that group. If
 * the group held one mail or none, it removes the group's key from MailMgr.MailGroupList and asks
 * Game to redraw the list.
 */
using UnityEngine;

/// <summary>
/// 邮件分组列表界面：打开时记为 Instance；邮件详情删除后更新这里的分组
/// </summary>
public class MailGroupUI : ComponentBase
{
    public static MailGroupUI Instance;
    /// <summary>是否从 PVE 界面打开</summary>
    public bool isPveOpen;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        // Clears Instance only when it still points at this window, so destroying an older window
        // does not unset a newer one.
        if (Instance == this)
            Instance = null;
    }

    /// <summary>详情里删了一封：这一组没有邮件了就去掉这一组</summary>
    public void DeleteClickAfter(int groupId, long argId)
    {
        if (Game.MailMgr.GetGroupCountByType(groupId, argId) <= 1)
            DeleteMailInfo(groupId, argId);
    }

    /// <summary>去掉一组</summary>
    public void DeleteMailInfo(int groupId, long argId)
    {
        // Removes the stored key instance found by field comparison. Unknown pairs only trigger
        // the redraw.
        MailGroupKey key = Game.MailMgr.GetGroupKey(groupId, argId);
        if (key != null)
            Game.MailMgr.MailGroupList.Remove(key);
        Game.S2CMailGroupList();
    }
}
