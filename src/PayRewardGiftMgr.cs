/*
 * Tracks a gift's valid state, its rewards as an "id:count" string and a day-long countdown in
 * milliseconds. UpdateData resets all of these from a server message. Update moves the clock
 * forward by the elapsed time it is given, marks the gift invalid when the day runs out, and
 * afterwards asks the server for new data, with at most three requests at least ten seconds apart.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class PayRewardGiftMgr : Singleton<PayRewardGiftMgr>
{
    /// <summary>
    /// One day in milliseconds, 86,400,000; the time left is this value minus
    /// _CurrMinutesAndSeconds.
    /// </summary>
    private const long OPEN_TIME = 24 * 60 * 60 * 1000;

    private string _sItemIds;
    private int _State;
    private int _SendTime = -1;
    private const int REDUNDANCE_TIME = 10;
    private const int MIN_REDUNDANCE_TIME = 5;
    private const int SEND_MESSAGE_MAX_COUNT = 3;
    private long _CurrTime;
    private int _CurrCount;
    private long _TimeLeft;
    private long _CurrMinutesAndSeconds = OPEN_TIME;

    public void UpdateData(int state, List<PBReward> itemIds)
    {
        GameDebug.Log("------------UpdateData state : " + state + "   itemIds : " + itemIds.Count);
        ValidState = state;
        ParseRewardToString(itemIds);
        // The clock starts from Game.GetMinutesAndSecondsTimestamps of the server time, so the
        // time left is measured from that value.
        _CurrMinutesAndSeconds = Game.GetMinutesAndSecondsTimestamps(Game.GetServerTimeMilliseconds());
        _SendTime = -REDUNDANCE_TIME;
    }

    private void ParseRewardToString(List<PBReward> itemIds)
    {
        _sItemIds = string.Empty;
        if (null == itemIds) return;
        for (int i = 0; i < itemIds.Count; i++)
        {
            if (null == itemIds[i]) continue;
            // Each entry becomes "arg1:arg2" and entries are joined by commas, so (39,1) and
            // (10001,500) give "39:1,10001:500".
            _sItemIds += itemIds[i].arg1 + ":" + itemIds[i].arg2;
            if (i < itemIds.Count - 1)
            {
                _sItemIds += ",";
            }
        }
    }

    public void Update(long deleTime)
    {
        _CurrMinutesAndSeconds += deleTime;
        _TimeLeft = OPEN_TIME - _CurrMinutesAndSeconds;
        if (_TimeLeft < 0)
        {
            if (IsValid())
            {
                ValidState = 0;
                // Moving the clock back by 1,200,000 ms makes the time left positive again, so
                // requests begin about 20 minutes after expiry.
                _CurrMinutesAndSeconds -= 20 * 60 * 1000;
                GameDebug.Log("------------ValidState chanage from valid to invalid...");
            }
            else
            {
                if (_SendTime < 0)
                {
                    // Random.Range with ints excludes its upper bound, so the threshold is between
                    // -9000 and -5000 ms; a request is sent once the time left falls below it.
                    _SendTime = -UnityEngine.Random.Range(MIN_REDUNDANCE_TIME, REDUNDANCE_TIME) * 1000;
                }
                if (_TimeLeft < _SendTime)
                {
                    SendC2SUpdatePayRewardGift();
                }
            }
        }
    }

    public string RewardsItems() { return _sItemIds; }

    public bool IsValid()
    {
        if (1 == ValidState)
        {
            return true;
        }
        return false;
    }

    public int ValidState
    {
        get
        {
            return _State;
        }
        set
        {
            _State = value;
        }
    }

    public void SendC2SUpdatePayRewardGift()
    {
        GameDebug.Log("------------SendC2SUpdatePayRewardGift ： _CurrCount ： " + _CurrCount 
            + "   Game.GetLocaleUTCTimeMilliseconds () - _CurrTime : " + (Game.GetLocaleUTCTimeMilliseconds() - _CurrTime));
        // _CurrCount is only ever incremented, so one instance sends at most three requests, each
        // at least 10 s after the last on the local UTC clock.
        if (_CurrCount >= SEND_MESSAGE_MAX_COUNT
            || Game.GetLocaleUTCTimeMilliseconds() - _CurrTime < REDUNDANCE_TIME * 1000) return;
        GameSendMsg.C2SFirstRechargeWeek();
        _CurrTime = Game.GetLocaleUTCTimeMilliseconds();
        _CurrCount++;
    }

    /// <summary>
    /// Clamped at 0 so the display never shows a negative time.
    /// </summary>
    public long LastTime { get { if (_TimeLeft < 0) return 0; return _TimeLeft; } }
}
