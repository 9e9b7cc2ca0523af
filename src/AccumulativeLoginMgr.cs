/*
 * Keeps the client's copy of the thirty-day login rewards: one server record per day with a daily
 * reward state and, for days listed in the StageReward table, a stage reward state, where 0 means
 * claimable and any other value means claimed. Static send methods open a short loading overlay
 * and ask the server for the list or for a claim; the two Process methods close the overlay, merge
 * the server records with AddData and recompute the claimable flags. When a claim turns a state to
 * 1, the matching configured rewards are shown, with aircraft and items of group 10 taking their
 * own presentation paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 累计数据管理
/// </summary>
public class AccumulativeLoginMgr
{
    /// <summary>
    /// Set by RefreshCanGetReward when any stored day still has a daily reward in state 0.
    /// </summary>
    private bool _canGetReward = false;
    public bool CanGetReward
    {
        get
        {
            return _canGetReward;
        }
    }

    /// <summary>
    /// Set by RefreshCanGetReward when any stored stage day still has its stage reward in state 0.
    /// </summary>
    private bool _canGetRewardStage;

    public bool CanGetRewardStage
    {
        get
        {
            return _canGetRewardStage;
        }
    }

    #region 具体逻辑方法

    /// <summary>
    /// 获得下次领取的剩余时间
    /// </summary>
    /// <returns></returns>
    public int GetNextRewardTime()
    {
        int nowtimeseconds = (int)(Game.GetServerTimeMilliseconds() / 1000);
        int temp = nowtimeseconds % (24 * 3600);
        if (temp == 0)
        {
            temp++;
        }
        int time = 24 * 3600 - temp;
        return time;

    }
    public string GetNextRewardTimeStr()
    {
        return DateTimeExtend.ToHourMinuteSecondString(GetNextRewardTime());
    }
    /// <summary>
    /// 是否还有下一个刷新
    /// </summary>
    /// <returns></returns>
    public bool HasNextReward()
    {
        int serverType = ExlField_SeverGroup.GetServerType();
        if (ListDatas.Count == ExlField_RewardConfig.GetAllRows(serverType).Count)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否领取了所有的奖励
    /// </summary>
    /// <returns></returns>
    public bool IsGetAllReward()
    {
        bool result = true;
        int serverType = ExlField_SeverGroup.GetServerType();
        var arrays = ExlField_RewardConfig.GetAllRows(serverType);
        for (int i = 0; i < arrays.Count; i++)
        {
            int dayNum = arrays[i].GetRowFieldInt(ExlField_RewardConfig.ID);

            var data = GetData(dayNum);
            if (data == null)
            {
                result = false;
                break;
            }
            else
            {
                if (data.rewardState == 0)
                {
                    result = false;
                    break;
                }
                else
                {
                    if (data.HasStage)
                    {
                        if (data.stageRewardState == 0)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 获得总登录天数
    /// </summary>
    /// <returns></returns>
    public int GetSumDayCount()
    {
        return ListDatas.Count;
    }

    /// <summary>
    /// 刷新是否可领取的状态 (仅获取 并刷新 当前可领取状态 不会退出)
    /// </summary>
    public void RefreshCanGetReward()
    {
        _canGetRewardStage = false;
        _canGetReward = false;
        for (int i = 0; i < ListDatas.Count; i++)
        {
            if (ListDatas[i].HasStage)
            {
                if (!CanGetRewardStage)
                {
                    if (ListDatas[i].stageRewardState == 0)
                    {
                        _canGetRewardStage = true;
                    }
                }
            }
            if (ListDatas[i].rewardState == 0)
            {
                _canGetReward = true;
            }
            if (CanGetReward && CanGetRewardStage)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 每日登录奖励状态
    /// </summary>
    public AccumulativeRewardState GetRewardStageState(int dayNum)
    {
        S2CThirtyDayReward data = GetData(dayNum);
        if (data != null && data.HasStage)
        {
            if (data.stageRewardState == 0)
            {
                return AccumulativeRewardState.CanGet;
            }
            else
            {
                return AccumulativeRewardState.Get;
            }
        }
        return AccumulativeRewardState.None;
    }

    /// <summary>
    /// 每日登录奖励状态
    /// </summary>
    /// <param name="id">1-30</param>
    /// <returns></returns>
    public AccumulativeRewardState GetRewardState(int id)
    {
        S2CThirtyDayReward data = GetData(id);
        if (data != null)
        {
            if (data.rewardState == 0)
            {
                return AccumulativeRewardState.CanGet;
            }
            else
            {
                return AccumulativeRewardState.Get;
            }
        }
        return AccumulativeRewardState.None;
    }

    /// <summary>
    ///  有阶段奖励的指定天数
    /// </summary>
    public static bool HasStageReward(int dayNum)
    {
        if (_listStageDay == null)
        {
            _listStageDay = new List<int>();
            int serverType = ExlField_SeverGroup.GetServerType();
            var arrays = ExlField_StageReward.GetAllRows(serverType);
            for (int i = 0; i < arrays.Count; i++)
            {
                _listStageDay.Add(arrays[i].GetRowFieldInt(ExlField_StageReward.NeedDay));
            }
        }
        return _listStageDay.Contains(dayNum);
    }

    /// <summary>
    /// Fixed RGB colours: one for CanGet, one for Get and one for all other states.
    /// </summary>
    public static Color GetStageColor(AccumulativeRewardState state)
    {
        if (state == AccumulativeRewardState.CanGet)
        {
            return AllianceBossHelper.ConvertColor(254, 239, 107);
        }
        else if (state == AccumulativeRewardState.Get)
        {
            return AllianceBossHelper.ConvertColor(126, 167, 195);
        }
        else
        {
            return AllianceBossHelper.ConvertColor(255, 122, 0);
        }
    }
    #endregion

    #region 网络方法

    /// <summary>
    /// 发送消息领取指定天 登录奖励
    /// </summary>
    public static void SendMsgC2SThirtyDayRewardDay(int day)
    {
        // The overlay is closed again by ProcessS2CThirtyDayReward or
        // ProcessS2CThirtyDayRewardInto.
        LittleLoading.Open(3f);
        GameSendMsg.C2SThirtyDayReward(day, 0);
    }

    /// <summary>
    /// 发送消息领取指定阶段 累计登录  丰厚奖励
    /// </summary>
    public static void SendMsgC2SThirtyDayRewardState(int stage)
    {
        LittleLoading.Open(3f);
        GameSendMsg.C2SThirtyDayReward(0, stage);
    }
    /// <summary>
    /// 进入界面刷新
    /// </summary>
    public static void SendMsgC2SThirtyDayRewardInto()
    {
        LittleLoading.Open(3f);
        GameSendMsg.C2SThirtyDayRewardInto();
    }
    #endregion

    #region 其他方法
    private static List<int> _listStageDay = null;
    #endregion

    #region 数据
    private List<net_pb.S2CThirtyDayReward> _listDatas = new List<net_pb.S2CThirtyDayReward>();

    public List<net_pb.S2CThirtyDayReward> ListDatas
    {
        get { return _listDatas; }
    }
    #endregion

    #region 接收 30天信息同步
    /// <summary>
    /// Merges every server record into the list, replacing any record for the same day, then
    /// recomputes the flags before notifying Game.
    /// </summary>
    public void ProcessS2CThirtyDayRewardInto(net_pb.S2CThirtyDayRewardInto data)
    {
        LittleLoading.Close();
        for (int i = 0; i < data.thirtyDayRewardList.Count; i++)
        {
            AddData(data.thirtyDayRewardList[i]);
        }
        RefreshCanGetReward();


        Game.S2CThirtyDayRewardInto();
    }
    #endregion

    #region 30天领取信息 接收
    /// <summary>
    /// Works out which rewards this message just claimed and shows them, then stores the record.
    /// The old record has to be read before AddData replaces it, or the state changes could not be
    /// detected.
    /// </summary>
    public void ProcessS2CThirtyDayReward(net_pb.S2CThirtyDayReward data)
    {
        LittleLoading.Close();


        net_pb.S2CThirtyDayReward old = GetData(data.dayNum);

        bool isGetDay = false;
        bool isGetStage = false;
        // With no earlier record, any state equal to 1 counts as newly claimed.
        if (old == null)
        {
            if (data.rewardState == 1)
            {
                isGetDay = true;
            }
            //判定阶段
            if (data.stageRewardState == 1)
            {
                isGetStage = true;
            }
        }
        else
        {
            // A state counts as newly claimed only when it moves from a different value to 1, so a
            // repeated message with the same states shows nothing again.
            if (old.rewardState != data.rewardState && data.rewardState == 1)
            {
                isGetDay = true;
            }
            //判定阶段
            if (old.stageRewardState != data.stageRewardState && data.stageRewardState == 1)
            {

                isGetStage = true;
            }
        }

        List<PBReward> datas = new List<PBReward>();

        if (isGetDay)
        {
            ExlRow line = ExlField_RewardConfig.GetRowByDayNum(data.dayNum);
            PBReward dayReward = new PBReward();
            dayReward.arg1 = line.GetRowFieldInt(ExlField_RewardConfig.RewardID);
            dayReward.arg2 = line.GetRowFieldInt(ExlField_RewardConfig.RewardNum);
            // Both daily and stage rewards are built as type 7 entries.
            dayReward.type = 7;
            datas.Add(dayReward);
        }
        if (isGetStage)
        {
            ExlRow line = ExlField_StageReward.GetRowByNeedDay(data.dayNum);
            PBReward dayReward = new PBReward();
            dayReward.arg1 = line.GetRowFieldInt(ExlField_StageReward.RewardID);

            // The stage reward is always shown with a count of 1.
            dayReward.arg2 = 1;

            dayReward.type = 7;
            datas.Add(dayReward);
        }
        if (datas.Count != 0)
        {
            List<PBReward> others = new List<PBReward>();
            for (int i = 0; i < datas.Count; i++)
            {
                var p = datas[i];
                int group = ExlField_Item.GetItemGroup((int)p.arg1);
                // Items of group 10 found in CVData, or of group 9 found in AirPlane, get their
                // own presentation and are left out of the shared item display; any other item, or
                // one not found in those tables, goes to ItemUpDate.
                if (group == 10)
                {
                    var exchangeLine = ExlDataMgr.CVData.GetRowById((int)p.arg1);
                    if (exchangeLine != null)
                    {
                        GetACV(exchangeLine);
                        continue;
                    }
                }
                else if (group == 9)
                {
                    var temexchangeLine = ExlDataMgr.AirPlane.GetRowById((int)p.arg1);
                    if (temexchangeLine != null)
                    {
                        GetAPlane((int)p.arg1);
                        continue;
                    }
                }
                others.Add(p);
            }
            if (others.Count != 0)
            {
                Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(others,0,false,1);
            }
        }

        AddData(data);
        RefreshCanGetReward();
        Game.S2CThirtyDayReward(data);
    }
    /// <summary>
    /// Shows the aircraft effect for a level-1 plane with this ID; when an effect is already
    /// playing, nothing is shown for this plane.
    /// </summary>
    public void GetAPlane(int itemId)
    {
        if (Game.AirPlaneMgr.ISPlayAirEffect)
        {
            return;
        }

        PBHavePlaneInfo tempPlane = new PBHavePlaneInfo();
        PBPlaneInfo tempPlane2 = new PBPlaneInfo();
        tempPlane2.level = 1;
        tempPlane2.plane_id = itemId;
        tempPlane.info = tempPlane2;

        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect") as GameObject;
        GameObject temAirEffect = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
        temAirEffect.GetComponent<AirEffect>().InitAirEffect(tempPlane);
    }


    /// <summary>
    /// Opens the success panel under the city UI with a count of 1 and pushes message 222 with the
    /// row's CVImageID.
    /// </summary>
    public void GetACV(ExlRow exchangeLine)
    {
        if (exchangeLine != null)
        {
            GameObject obj = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel") as GameObject;
            var go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
            CVGetSuccessUI gainCD = go.GetComponent<CVGetSuccessUI>();
            gainCD.Init(exchangeLine, 1);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, new object[] { exchangeLine.GetRowField(ExlField_CVData.CVImageID) });
        }
    }

    /// <summary>
    /// First record for this day, or null when none is stored.
    /// </summary>
    private net_pb.S2CThirtyDayReward GetData(int num)
    {
        return ListDatas.Find(item =>
        {
            return item.dayNum == num;
        });
    }

    /// <summary>
    /// Keeps at most one record per day: any old one is removed first, and the new one is tagged
    /// with whether the day has a stage reward before it is added at the end.
    /// </summary>
    private void AddData(net_pb.S2CThirtyDayReward data)
    {
        net_pb.S2CThirtyDayReward old = GetData(data.dayNum);
        if (old != null)
        {
            RemoveData(old);
        }

        data.SetHasStage(HasStageReward(data.dayNum));

        _listDatas.Add(data);
    }

    /// <summary>
    /// Removes the stored record for this day, if there is one.
    /// </summary>
    private void RemoveData(int num)
    {
        net_pb.S2CThirtyDayReward old = GetData(num);
        if (old != null)
        {
            RemoveData(old);
        }
    }

    private void RemoveData(net_pb.S2CThirtyDayReward data)
    {
        if (data != null)
        {
            _listDatas.Remove(data);
        }
    }
    #endregion
}
