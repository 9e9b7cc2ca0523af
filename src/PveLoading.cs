/*
 * Closes its own loading screen by destroying its GameObject. This happens 15 seconds after Awake,
 * or 1 second after a PVE attack-reward event arrives, whichever comes first.
 */
using UnityEngine;

public class PveLoading : ComponentBase  {

    void Awake()
    {
        Singleton<Game>.Instance.getPVEAttaclRewardEvent += AttackReward;
		//call the CloseLoading() at Invoke, let 15 second later close PVELoading.
		Invoke("CloseLoading", 15);
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.getPVEAttaclRewardEvent -= AttackReward;
    }

    /// <summary>
    /// The event subscription is removed in OnDestroy.
    /// </summary>
    void AttackReward(net_pb.S2CPVEStageAttackRewards ays)
    {
        CloseLoadingLater();
    }

    public void CloseLoadingLater()
    {
        //如果这个关卡只能打一次，服务器就会直接走领取奖励的消息，不会收到打完怪的消息，这时这个loading画面就关不掉，所以加了个延迟，等领取完成把这个loading关掉
        Invoke("CloseLoading", 1);
    }
    void CloseLoading()
    {
        if(this.gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
