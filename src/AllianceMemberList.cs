/*
 * Keeps the member record in the public Member field and shows its role name and power.
 * isMyAlliance does not change what is shown.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 联盟成员列表里的一个成员
/// </summary>
public class AllianceMemberList : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel PowerLab;
    public PBAllianceMember Member;

    public void InitMemberList(PBAllianceMember member, bool isMyAlliance)
    {
        Member = member;
        if (NameLab != null)
            NameLab.text = member.role_name;
        if (PowerLab != null)
            PowerLab.text = member.power.ToString();
    }
}
