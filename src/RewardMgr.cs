/*
 * Keeps the online-reward countdown and the latest reward list from the server. Update must be
 * called with the elapsed time; when the countdown reaches zero while no reward is claimable, it
 * sends C2SOnlineRewardEnd once. Server messages clear the send guard and either store deliverable
 * rewards or restart the countdown, then are forwarded to Game.
 */
using System.Collections.Generic;
using net_pb;
public class RewardMgr
{
    public int IsMoreGet;
    public float CountDown;
    public bool CanGetReward;
    public bool isStop;  
    /// <summary>
    /// Prevents a second end message for the same countdown; cleared by each OnlineRewardInfo.
    /// </summary>
    private bool isSend;
    private List<net_pb.PBReward> _RewardInfo = new List<net_pb.PBReward>();


    public RewardMgr()
    {
          
    }

    public void Update(float interval)
    { 
        if (CountDown <= 0 && !CanGetReward && !isSend)
        {
            isSend = true;
            GameSendMsg.C2SOnlineRewardEnd();
            CountDown = 0;
        }
        else if (CountDown > 0)
        {
            // For example, CountDown 0.5 with interval 1 drops to -0.5, which sends once and
            // resets it to 0.
            CountDown -= interval;
            if (CountDown <= 0 && !CanGetReward && !isSend)
            {
                isSend = true;
                GameSendMsg.C2SOnlineRewardEnd();
                CountDown = 0;
            }
        }  
    }

    public void InitReward(net_pb.S2COnlineRewardInfo info)
    {
        OnlineRewardInfo(info);
    }

    public List<net_pb.PBReward> RewardInfo
    {
        get
        {
            return _RewardInfo;
        }
        set
        {
            _RewardInfo = value;
        }
    }

    public void OnlineRewardInfo(net_pb.S2COnlineRewardInfo info)
    {
        if (info.can_deliver)
        {
            isSend = false;
            CanGetReward = info.can_deliver;
            CountDown = 0;
            _RewardInfo.Clear();
            // The list object stays the same; its contents are replaced, so holders of RewardInfo
            // see the new rewards.
            _RewardInfo.AddRange(info.rewards.reward);
        }
        else
        {
            CanGetReward = false;
            CountDown = info.lef_time;
            isSend = false;
        }
        Game.S2COnlineRewardInfo(info);
    }

    public void OnlineRewardDeliverResp(net_pb.PBRewardList info)
    {
        _RewardInfo.Clear();
        _RewardInfo.AddRange(info.reward);
        Game.S2COnlineRewardDeliverResp(info);
    }
}
