/*
 * One row of an alliance list. It records which alliance or player it stands for in Id and
 * AllianceName, and fills the name, power and member labels from a PBAlliance record.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 联盟列表的一行：推荐联盟、申请、邀请或黑名单里的一条
/// </summary>
public class AllianceJoinList : MonoBehaviour
{
    public UIButton JoinBtn;
    public UILabel JoinBtnLab;
    public UILabel NameLab;
    public UILabel PowerLab;
    public UILabel MemberLab;
    /// <summary>联盟 id；黑名单（类型 3、4）里是玩家 id</summary>
    public long Id;
    public string AllianceName;

    /// <summary>type: 0 推荐, 3 可拉黑的玩家, 4 已拉黑的玩家, 其他为申请/邀请</summary>
    public void InitAllianceRecommend(PBAlliance info, int type, int index)
    {
        // Types 3 and 4 describe a player, so the id and name come from the role fields instead of
        // the alliance fields.
        bool isPlayer = type == 3 || type == 4;
        Id = isPlayer ? info.role_id : info.id;
        AllianceName = isPlayer ? info.role_name : info.name;
        if (NameLab != null)
            NameLab.text = isPlayer ? info.role_name : "(" + info.tag + ")" + info.name;
        if (PowerLab != null)
            PowerLab.text = info.power.ToString();
        if (MemberLab != null)
            MemberLab.text = info.members_num.ToString();
    }
}
