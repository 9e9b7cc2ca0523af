/*
 * Tracks the time left on a one-off pay gift and keeps its rewards as text.
 * InitTwentyFourHourRewardMgr requests the gift from the server only once, and BornPayGift stores
 * the reply and asks Game to refresh. Update then counts the countdown down, and -1 means the gift
 * is not shown.
 */
using System.Collections.Generic;

public class TwentyFourHourRewardMgr
{
    private float CountDwon;
    private string _sItemIds;
    private bool SendMsg;

    public void InitTwentyFourHourRewardMgr()
    {
        if (!SendMsg)
        {
            SendMsg = true;
            GameSendMsg.GetTwentyFourHourGift();
        }
    }

    public void BornPayGift(net_pb.S2CBornPayGift info)
    {
        if(info.isCurrentShow == 1)
        {
            CountDwon = info.time;
            ParseRewardToString(info.reward);
        }
        else
        {
            CountDwon = -1;
        }
        Game.RefreshTwentyFourGift();
    }

    private void ParseRewardToString(List<net_pb.PBReward> itemIds)
    {
        _sItemIds = string.Empty;
        if (itemIds == null)
            return;
        for (int i = 0; i < itemIds.Count; ++i)
        {
            if (itemIds[i] == null)
                continue;

            // Builds "arg1:arg2" pairs joined by commas, so rewards (1,5) and (2,3) give
            // "1:5,2:3".
            _sItemIds = _sItemIds + itemIds[i].arg1 + ":" + itemIds[i].arg2;
            if (i < itemIds.Count - 1)
                _sItemIds = _sItemIds + ",";
        }
    }

    public void Update(float sometime)
    {
        // Stops decrementing once the value is below zero, so it settles just under zero.
        if (CountDwon >= 0)
            CountDwon -= sometime;
    }

    public float GetCountDown()
    {
        return CountDwon;
    }

    public string RewardsItems()
    {
        return _sItemIds;
    }



}
