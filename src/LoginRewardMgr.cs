/*
 * Tracks the seven-day sign-in reward on the client in two modes, set by which init method
 * receives the server message. In the older mode, the current reward comes from the hours elapsed
 * since the first sign-in, looked up in the LoginReward table. In the newer mode, a next-locked id
 * steps forward driven by a client-side countdown. Both init methods store the server's claimed-id
 * list and call Game.S2CLoginReward, as does Update whenever the countdown rolls over. The query
 * methods then read these shared fields to answer which reward to show, whether a day can be
 * claimed and how much time remains.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class LoginRewardMgr
{
    #region 变量
    /// <summary>
    /// 记录首次领取时间
    /// </summary>
    private int _FristRewardTime;

    /// <summary>
    /// 记录下一次可以领取的ID
    /// </summary>
    private int _CanNotGetId;

    /// <summary>
    /// 记录上一次领取的奖励
    /// </summary>
    private int _LastRewardDay;

    /// <summary>
    /// 记录每日签到奖励是否解锁
    /// </summary>
    private bool _UnlockRewardBtn;

    /// <summary>
    /// 记录是否是新的签到系统；
    /// </summary>
    private bool IsNew = false;

    /// <summary>
    /// 新签到系统的倒计时；
    /// </summary>
    private float _CountDown = 0;

    /// <summary>
    /// 记录所有已领取的奖励下标；
    /// </summary>
    private List<int> _GetRewardList = new List<int>();

    /// <summary>
    /// 是否已经领取完成；
    /// </summary>
    private bool IsOver = false;
    /// <summary>
    /// 收到签到消息的次数；
    /// </summary>

    public int HaveMsgCount = 0;

    #endregion

    #region 属性

    /// <summary>
    /// Seconds of server time: countdowns subtract the current server time in seconds from it, and
    /// GetCountDownTimeByID returns it in milliseconds.
    /// </summary>
    public int FristRewardTime
    {
        set
        {
            _FristRewardTime = value;
        }
        get
        {
            return _FristRewardTime;
        }
    }

    /// <summary>
    /// In the new mode, the first reward id that cannot be claimed yet; ids below it are claimable
    /// unless already in GetRewardList. Update raises it by one each time the countdown runs out.
    /// </summary>
    public int CanNotGetId
    {
        set
        {
            _CanNotGetId = value;
        }
        get
        {
            return _CanNotGetId;
        }
    }

    /// <summary>
    /// 记录上一次领取的奖励(0,3,5...etc)
    /// </summary>
    public int LastRewardDay
    {
        set
        {
            _LastRewardDay = value;
        }
        get
        {
            return _LastRewardDay;
        }
    }

    /// <summary>
    /// 记录每日签到奖励是否解锁
    /// </summary>
    public bool UnlockRewardBtn
    {
        set
        {
            _UnlockRewardBtn = value;
        }
        get
        {
            return _UnlockRewardBtn;
        }
    }
    /// <summary>
    /// 记录已领取的奖励列表(逆序)
    /// </summary>
    public List<int> GetRewardList
    {
        set
        {
            _GetRewardList = value;
        }
        get { return _GetRewardList; }
    }

    #endregion
    #region 方法
    /// <summary>
    /// 获取是否是新签到系统；
    /// </summary>
    /// <returns></returns>
    public bool GetIfNew()
    {
        return IsNew;
    }

    /// <summary>
    /// 更新新的签到系统的倒计时时间
    /// </summary>
    /// <param name="interval"></param>
    public void Update(float interval)
    {
        // Only the new mode counts down, and only while unlocked and not finished. interval is in
        // seconds, matching the 24 * 3600 steps.
        if (IsNew && _UnlockRewardBtn && !IsOver)
        {
            _CountDown -= interval;
            if (_CountDown < 0)
            {
                // A rollover unlocks the next id and adds one day while the id is 7 or below, or
                // GetKeepDays(7) days past that. Example: a countdown of -5 becomes 86395. If it
                // is still negative after the step, or seven rewards are claimed, counting stops
                // for good.
                _CanNotGetId++;
                if (_CanNotGetId <= 7)
                {
                    _CountDown += 24 * 3600;
                }
                else
                {
                    _CountDown += 24 * 3600 * ExlField_LoginReward.GetKeepDays(7);

                }
                if (_CountDown < 0 || _GetRewardList.Count >= 7)
                {
                    IsOver = true;
                }
                Game.S2CLoginReward();
            }
        }
    }

    /// <summary>
    /// 检测界面是否显示；
    /// </summary>
    /// <returns></returns>
    public bool GetIfShow()
    {
        // Hidden when the new mode is finished or has seven claims, or when the old mode's last
        // claim was day 7. In either mode it also needs the unlock flag and a reward id other than
        // -1.
        if(IsNew)
        {
            if (IsOver)
            {
                return false;
            }
            if (_GetRewardList.Count==7)
            {
                return false;
            }
        }
        else
        {
            if (_LastRewardDay == 7)
            {
                return false;
            }
        }
        if(!_UnlockRewardBtn)
        {
            return false;
        }
        if (ShoudGetRewardID()==-1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 在逻辑初始化更新线
    /// </summary>
    public void InitRewardTime(S2CContinueRewardInfo info)
    {
        IsNew = false;
        HaveMsgCount++;
        _FristRewardTime =(int)(info.beginTime);
        _LastRewardDay = info.receiveId;

        _UnlockRewardBtn = info.isUnlock;

        // The list object from the message is kept as is, so AddGetReward appends to that same
        // list.
        _GetRewardList = info.receiveList;
        GameDebug.Log("第一次 : "+_FristRewardTime+" 最后一次 : "+_LastRewardDay+" 是否解锁："+_UnlockRewardBtn);
        Game.S2CLoginReward();
    }

    /// <summary>
    /// 在逻辑初始化更新线
    /// </summary>
    public void InitRewardTime_New(S2CContinueRewardInfo info)
    {
        IsNew = true;
        HaveMsgCount++;
        _FristRewardTime = (int)(info.beginTime);
        _CanNotGetId = info.receiveId;
        _UnlockRewardBtn = info.isUnlock;
        _GetRewardList = info.receiveList;
        GameDebug.Log("第一次 : " + _FristRewardTime +" _CanNotGetId : "+_CanNotGetId + " 是否解锁：" + _UnlockRewardBtn);
        // The countdown is derived once here and is afterwards advanced only by Update.
        _CountDown = GetNewCountDown();
        Game.S2CLoginReward();
    }
    /// <summary>
    /// 获取新签到系统到倒计时时间
    /// </summary>
    /// <returns></returns>
    private float GetNewCountDown()
    {

        float countDown = 0;
        // Up to id 7, the countdown runs to _FristRewardTime itself; beyond that, GetKeepDays(7)
        // minus one extra days are added. Example: 100 seconds before the start time with
        // GetKeepDays(7) = 3 gives 100 + 172800.
        if (_CanNotGetId <= 7)
        {
            countDown = _FristRewardTime - (int)(Game.GetServerTimeMilliseconds() / 1000);
        }
        else
        {
            countDown = _FristRewardTime - (int)(Game.GetServerTimeMilliseconds() / 1000) + 24 * 3600 * ExlField_LoginReward.GetKeepDays(7) - 24 * 3600;
        }
        return countDown;
    }

    /// <summary>
    /// 大厅图标现实控制 
    /// </summary>
    /// <returns></returns>

    public int GetShowIconID()
    {
        // Starts at the current reward id and steps past ids already claimed, matching in list
        // order, then caps at 7. Example: id 3 with list 3, 4 gives 5, but with list 4, 3 it gives
        // 4, because the 4 was passed before the step.
        int show_ID = ShoudGetRewardID();
        for (int i = 0; i < _GetRewardList.Count; i++)
        {
            if (_GetRewardList[i] == show_ID)
            {
                show_ID++;
            }
        }
        if (show_ID>7)
        {
            show_ID = 7;
        }
        return show_ID;

       
    }

    /// <summary>
    /// 福利界面显示控制；
    /// </summary>
    /// <returns></returns>
    public int ShoudGetRewardID()
    {
        if (IsNew)
        {
            // New mode: the reward just before the locked id, clamped to 1..7. Example:
            // _CanNotGetId 4 gives 3, 1 or 2 give 1, and 10 gives 7.
            int id = _CanNotGetId - 1;
            if (id <= 1)
            {
                return 1;
            }
            if (id > 7)
            {
                id = 7;
            }
            return id;
        }
        // Old mode: with a prior claim, the hours since the first sign-in are looked up in the
        // table; with none, reward 1 is current.
        if (_LastRewardDay != 0)
        {
            int now_time = (int)(Game.GetServerTimeMilliseconds() / 1000);
            int interval = now_time - _FristRewardTime;
            float time = interval / 3600f;
            int id = ExlField_LoginReward.GetRewardIdByTime(time);

            return id;
        }
        return 1;
    }

    public float GetCountDown()
    {
        if (IsNew)
        {
            return _CountDown;
        }
        if (_LastRewardDay != 0)
        {
            int id = ShoudGetRewardID();
            ExlRow itemrow = ExlDataMgr.LoginReward.GetRowById(id);
            if (itemrow != null)
            {
                int hur = (int)itemrow.GetRowField(ExlField_LoginReward.EndTime);
                int now_time = (int)(Game.GetServerTimeMilliseconds() / 1000);
               
                // Seconds left until the current reward's EndTime hour; 0 when that hour has
                // passed or no row exists.
                float isHaveCountDown = hur * 3600f - (now_time - _FristRewardTime);
                if (isHaveCountDown > 0)
                {
                    return isHaveCountDown;
                }
            }
        }
        return 0;
    }

    public long GetCountDownTimeByID(int  id)
    {
        if (IsNew)
        {
            if (id == _CanNotGetId)
            {
                // New mode gives a time only for the locked id itself, and every other id returns
                // 0.
                return _FristRewardTime * 1000L;
            }
        }
        else
        {
            if (_LastRewardDay != 0)
            {
                ExlRow itemrow = ExlDataMgr.LoginReward.GetRowById(id);
                if (itemrow != null)
                {
                    int hur = (int)itemrow.GetRowField(ExlField_LoginReward.CollectionTime);
                    // CollectionTime hours after the start, returned as a millisecond timestamp;
                    // the long cast keeps the multiplications from overflowing int.
                    long getTime = (long)hur * 3600 + _FristRewardTime;
                    return getTime * 1000;
                }
            }
        }
        return 0;
    }

    public void AddGetReward(int getid)
    {
        _GetRewardList.Add(getid);
    }

    /// <summary>
    /// 是否显示所有可领取的小红点
    /// </summary>
    /// <returns></returns>
    public bool ShowCanGetEffect()
    {
        // Checks days 1 up to _CanNotGetId - 1, returning true for the first one not yet claimed.
        for(int i = 1;i < _CanNotGetId;i++)
        {
            if(IfCanGet(i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断当天是否已经领取
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public bool IfGotted(int day)
    {
        for(int i = 0;i < _GetRewardList.Count;i++)
        {
            if(day == _GetRewardList[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断当天是否可以领取
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public bool IfCanGet(int day)
    {
        for (int i = 0; i < _GetRewardList.Count; i++)
        {
            if (day == _GetRewardList[i])
            {
                return false;
            }
        }

        // Claimable means not in the claimed list and below the locked id. Example: with
        // _CanNotGetId 4 and claims 1 and 2, only day 3 qualifies.
        if(day < _CanNotGetId)
        {
            return true;
        }

        return false;
    }
    #endregion
}
