/*
 * Fills one comment row with the sender's icon, name, message and a relative time label. The icon
 * comes from the alliance icon folder when the comment has an alliance id, otherwise from the head
 * icon folder. The name is "(tag)alliance name" when a tag exists, otherwise the role name. The
 * creation time is kept, so InitTime can recompute the label whenever the owning panel calls
 * RefreshTime.
 */
using UnityEngine;

public class AllianceLeaveMessageList : MonoBehaviour
{
    public UITexture LeaveMessageIcon;
    public UILabel LeaveMessageName;
    public UILabel LeaveMessageDesc;
    public UILabel LeaveMessageTime;
	public UISprite LeaveMessageIconBg;
    string iconStr = "Textures/AllianceIcon/";
    string HeadImageStr = "Textures/HeadIcons/";
    int CreatLeaveTime;
	
    public void InitLeaveMessageList(net_pb.PBAllianceComment comment)
    {
        string icon = HeadImageStr + comment.avatar;
        // When the comment has an alliance id, the texture is set only if Resources.Load finds the
        // alliance icon. Otherwise this row keeps whatever texture and background state it already
        // had, which matters for reused rows.
        if (comment.save_alliance_id > 0)
        {
            icon = iconStr + comment.avatar;
            if (Resources.Load(icon))
            {
                LeaveMessageIcon.mainTexture = GameAssetCache.LoadTexture(icon, true, true);
                LeaveMessageIconBg.enabled = false;
            }
        }
        else
        {
            LeaveMessageIcon.mainTexture = GameAssetCache.LoadTexture(icon, true, true);
            LeaveMessageIconBg.enabled = true;
        }
        // Example: tag "AB" with alliance name "Foo" gives "(AB)Foo"; an empty tag shows
        // save_role_name instead.
        if (comment.save_alliance_tag != string.Empty)
        {
            LeaveMessageName.text = "(" + comment.save_alliance_tag + ")" + comment.save_alliance_name;
        }
        else
        {
            LeaveMessageName.text = comment.save_role_name;
        }
        LeaveMessageDesc.text = comment.message;
        // The height is read right after the new text is set. A height of 24 gets two line breaks,
        // 48 gets one, and any other height is left unchanged.
        if (LeaveMessageDesc.height == 24)
        {
            LeaveMessageDesc.text = LeaveMessageDesc.text + "\n\n";
        }
        else if (LeaveMessageDesc.height == 48)
        {
            LeaveMessageDesc.text = LeaveMessageDesc.text + "\n";
        }
        // Stored so InitTime can be run again later. A value of 0 makes InitTime return at once
        // and leave the label as it was.
        CreatLeaveTime = comment.create_time;
        InitTime(); 
    }

    public void InitTime()
    {
        if (CreatLeaveTime == 0)
        {
            return;
        }
        // Elapsed seconds are server milliseconds divided by 1000, minus the creation time. The
        // result is bucketed as seconds under 60, minutes under 3600, hours under 86400, and days
        // beyond that. A value above 1 picks the plural text id, anything else the singular one.
        // Example: 7300 seconds gives 7300/3600 = 2 and text 1815.
        long IntervalTime = Game.GetServerTimeMilliseconds() / 1000 - CreatLeaveTime;
        if (IntervalTime < 60)
        {
            if (IntervalTime > 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1811), IntervalTime);
            }
            else if (IntervalTime == 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1812), IntervalTime);
            }
            else
            {
                // Covers 0 and negative intervals, such as a creation time ahead of server time,
                // and always shows 0.
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (IntervalTime < 3600)
        {
            // Integer division truncates: 119 seconds gives 1, so it shows text 1814.
            IntervalTime = IntervalTime / 60;
            if (IntervalTime > 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1813), IntervalTime);
            }
            else
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1814), IntervalTime);
            }
        }
        else if (IntervalTime < 86400)
        {
            IntervalTime = IntervalTime / 3600;
            if (IntervalTime > 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1815), IntervalTime);
            }
            else
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1816), IntervalTime);
            }
        }
        else
        {
            IntervalTime = IntervalTime / 86400;
            if (IntervalTime > 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1817), IntervalTime);
            }
            else
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1818), IntervalTime);
            }
        }
    }
}
