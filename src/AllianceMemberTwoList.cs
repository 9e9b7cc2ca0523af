/*
 * Holds up to two alliance member entries side by side, filling the first inactive slot on each
 * InitMember call and keeping that member's data in the matching Members slot.
 */
using UnityEngine;

public class AllianceMemberTwoList : MonoBehaviour {

    public AllianceMemberList[] AllianceMemberLists;

    public net_pb.PBAllianceMember[] Members = new net_pb.PBAllianceMember[2];

    private bool isFirst = true;

	// Use this for initialization
	void Start ()
	{
        
	}

    public void InitMember(net_pb.PBAllianceMember member, bool isMyAlliance = true)
    {
        int index = 0;
        if (!AllianceMemberLists[index].gameObject.activeSelf)
        {
            AllianceMemberLists[index].gameObject.SetActive(true);
        }
        else 
        {
            // Once slot 0 is active, every later call writes slot 1, so a third call overwrites
            // the second entry.
            index = 1;
        }

        Members[index] = member;

        if (!AllianceMemberLists[index].gameObject.activeSelf)
        {
            AllianceMemberLists[index].gameObject.SetActive(true);
        }

        AllianceMemberLists[index].InitMemberList(member, isMyAlliance);
    }
    
}
