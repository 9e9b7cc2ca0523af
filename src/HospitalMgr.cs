/*
 * Keeps the server's wounded-troop list, the player's local heal selection and the hospital
 * countdown. Init replaces the list and sorts it by rank, then type, highest first. It also clears
 * the selection, recomputes WoundNum and notifies Game. SetCutDownTime turns an absolute expiry
 * into seconds remaining. Update, called each frame with the elapsed seconds, counts down and
 * sends the end message once the value goes below zero. Listeners subscribe to
 * OnTroopHealChangeEvt and are raised by MonitorTroopHealChange.
 */
using System;
using System.Collections.Generic;
using net_pb;

public class HospitalMgr {
    public delegate void OnTroopHealChangeDelegate();
    public event OnTroopHealChangeDelegate OnTroopHealChangeEvt;
    //记录本地需要收起来多少
    public int WoundNum = 0;
    //用来显示 现在需要多少士兵养伤
    private List<S2CTroopInfo> _WoundTroopInfo = new List<S2CTroopInfo>();
    //倒计时，时间到了发送时间结束协议
    private float CutDownTime = 0;
    //上报当前需要治疗的兵的类型，服务端不论医院是否可用不做验证
    public List<C2SCureTroop> TroopToHeal = new List<C2SCureTroop>();

    public void MonitorTroopHealChange() {
        if (OnTroopHealChangeEvt != null) {
            OnTroopHealChangeEvt();
        }
    }

    #region property
    public List<S2CTroopInfo> WoundTroopInfo {
        get {
            return _WoundTroopInfo;
        }
        set {
            _WoundTroopInfo = value;
        }
    }
    #endregion

    /// <summary>
    /// With a selection, returns the sum of its counts (counts 3 and 4 give 7); with an empty or
    /// null selection, returns WoundNum.
    /// </summary>
    public int GetAllWound() {
        if (TroopToHeal == null || TroopToHeal.Count == 0)
            return WoundNum;
        int addNum = 0;
        for (int i = 0; i < TroopToHeal.Count; i++) {
            addNum += TroopToHeal[i].count;
        }
        return addNum;
    }

    /// <summary>
    /// countdown is treated as an absolute server time in seconds. For example, expiry 1000 at
    /// server time 990000 ms leaves 1000 - 990 = 10 seconds. A past expiry gives a negative value,
    /// so the next Update sends the end message. 0 means no countdown.
    /// </summary>
    public void SetCutDownTime(int countdown) {
        LocalPushManager.instance.SetHospitalExpire(countdown);
        if (countdown == 0)
            CutDownTime = 0;
        else
            CutDownTime = countdown - Game.GetServerTimeMilliseconds() / 1000L;
    }
    //需要在update里面增加这个逻辑
    public void Update(float interval) {
        if (CutDownTime > 0) {
            CutDownTime -= interval;
        }

        // Fires once, because the value is then reset to 0. A countdown landing exactly on 0 sends
        // nothing: 0.5 minus an interval of 0.5 gives 0.
        if (CutDownTime < 0) {
            GameSendMsg.C2SWoundCutDownTimeEnd();
            CutDownTime = 0;
        }
    }

    //获取剩余时间 
    public float GetCountDown() {
        return CutDownTime;
    }

    //便利所有兵种拿到victim
    public void Init(S2CTroop Info) {
        _WoundTroopInfo.Clear();
        _WoundTroopInfo.AddRange(Info.troops);
        //根据类型排序
        _WoundTroopInfo.Sort(TroopCamparator);
        TroopToHeal.Clear();

        WoundNum = GetNum();
        Game.MonitorS2CWound();
    }

    private int GetNum() {
        int ret = 0;
        for (int i = 0; i < _WoundTroopInfo.Count; i++) {
            ret += _WoundTroopInfo[i].count;
        }
        return ret;
    }

    public int GetCountByShipId(int id) {
        for (int i = 0; i < _WoundTroopInfo.Count; i++) {
            if (_WoundTroopInfo[i].id == id)
                return _WoundTroopInfo[i].count;
        }
        return 0;
    }
    private static Comparison<S2CTroopInfo> ns = null;
    /// <summary>
    /// Returns -1 when troop1 has the higher rank, so higher ranks sort first. Equal ranks are
    /// ordered by higher type first. If either troop has no table row, the pair counts as equal.
    /// </summary>
    public static int TroopCamparator(S2CTroopInfo troop1, S2CTroopInfo troop2) {
        ExlData troop = ExlDataMgr.Troop;
        ExlRow row_troop1 = troop.GetRowById(troop1.id);
        ExlRow row_troop2 = troop.GetRowById(troop2.id);
        if (row_troop1 == null || row_troop2 == null) {
            return 0;
        }

        int Rank1 = (int)row_troop1.GetRowField(ExlField_Troop.TroopRank);

        int Rank2 = (int)row_troop2.GetRowField(ExlField_Troop.TroopRank);
        #region artiDock
        int Type1;
        int Type2;
        #endregion
        Type1 = (int)row_troop1.GetRowField(ExlField_Troop.TroopType);
        Type2 = (int)row_troop2.GetRowField(ExlField_Troop.TroopType);
        if (Rank1 > Rank2) {
            return -1;
        } else if (Rank1 < Rank2) {
            return 1;
        } else {
            if (Rank1 == Rank2) {
                if (Type1 > Type2) {
                    return -1;
                } else if (Type1 < Type2) {
                    return 1;
                }
            }
            return 0;
        }


    }
}
