/*
 * Tracks the player's VIP status from the expiry time in ClientRoleInfo. VIPTime arms a countdown
 * in seconds. Update lowers it each tick and, when it runs out, sends one end-of-VIP message and
 * refreshes the VIP display. The limit lookups compare the expiry with server time directly.
 */
using UnityEngine;
using net_pb;

public class VIPMgr
{
    /// <summary>
    /// Starts true, so Update sends nothing until VIPTime has armed a countdown.
    /// </summary>
    bool SendMessaged = true;
    public double CountDown;
    public void Update(float interval)
    {
        if (CountDown > 0)
        {
            CountDown -= interval;
        }
        else
        {
            if (!SendMessaged)
            {
                GameSendMsg.C2SVIPTimeEnd();
                Game.S2CVIPTime();
                CountDown = 0;
                SendMessaged = true;
            }
        }
    }

    public int GetVIPLimit(VIPEnum type)
    {
        int count;
        bool ifActive;
        // Expiry is in seconds: expiry 1000 at server second 900 leaves 100, so the VIP level's
        // limit applies. An expired VIP falls back to the level-0 row.
        long time = Game.Instance.ClientRoleInfo.vip_expire_time - (Game.GetServerTimeMilliseconds() / 1000);
        if (time <= 0)
        {
            ifActive = false;
        }
        else
        {
            ifActive = true;
        }
        if (ifActive)
        {
            count = ExlField_VIPLimit.GetVIPLimit(Game.Instance.ClientRoleInfo.vip_level, type);
        }
        else
        {
            count = ExlField_VIPLimit.GetVIPLimit(0, type);
        }
        return count;
    }


    public bool GetifActive()
    {
        bool ifActive;
        long time = Game.Instance.ClientRoleInfo.vip_expire_time - (Game.GetServerTimeMilliseconds() / 1000);
        if (time <= 0)
        {
            ifActive = false;
        }
        else
        {
            ifActive = true;
        }
        return ifActive;
    }

    public void VIPTime()
    {
        // A past expiry gives 0 and leaves the end message disarmed; a future expiry rearms it for
        // Update.
        CountDown = Game.Instance.ClientRoleInfo.vip_expire_time - (Game.GetServerTimeMilliseconds() / 1000);
        if (CountDown <= 0)
        {
            CountDown = 0;
            SendMessaged = true;
        }
        else
        {
            SendMessaged = false;
        }
        Game.S2CVIPTime();
    }
}
