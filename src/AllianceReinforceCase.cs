/*
 * Holds one player's reinforce data and destroys its own GameObject once that player no longer
 * appears in the alliance member list, which it checks each time the member-changed event fires.
 */
using UnityEngine;

public class AllianceReinforceCase : MonoBehaviour
{
	public UILabel ZhanDouNum;

	private net_pb.S2CPlayerMaxReinforces myData;

	public void InitReinforceCase(net_pb.S2CPlayerMaxReinforces data)
	{
		myData = data;
	}

	private void ClickReinforceBtn()
	{

	}
	
	private void OnEnable()
	{
		// Removing before adding stops repeated enables from subscribing twice; removal happens
		// only in OnDestroy, so the handler also runs while disabled.
		Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
		Singleton<Game>.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
	}

	void Instance_AllianceChangeMember ()
	{
		if(myData == null)
		{
			return;
		}
		// 销毁条目
		bool destroy = true;
		foreach (var member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if(member.role_id.Equals(myData.roldId))
            {
				destroy = false;
				break;
			}
		}
		if(destroy)
		{
			GameObject.Destroy(this.gameObject);
		}
	}
	
	private void OnDestroy()
	{
		Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
	}

}
