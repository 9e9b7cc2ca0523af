using net_pb;
using UnityEngine;

/// <summary>
/// 聊天室成员列表的一行：成员或被屏蔽的人
/// </summary>
public class ChatMember : MonoBehaviour
{
    public UILabel NameLab;
    /// <summary>解除屏蔽按钮，有权限时由列表打开</summary>
    public GameObject ButtonUnBlock;
    public long RoomId;
    public long RoleId;

    /// <summary>myJob：看列表的人的职位（ChatRoomPower）</summary>
    public void InitChatMember(int myJob, PBChatMember member)
    {
        RoomId = member.chatRoomId;
        RoleId = member.role_id;
        SetName(member.aliance_tag, member.role_name);
    }

    public void InitChatMemberBlock(long roomId, S2CChatRoomBlock block)
    {
        RoomId = roomId;
        RoleId = block.roleId;
        SetName(block.allianceTag, block.name);
    }

    void SetName(string tag, string name)
    {
        if (NameLab != null)
            NameLab.text = string.IsNullOrEmpty(tag) ? name : "(" + tag + ")" + name;
    }
}
