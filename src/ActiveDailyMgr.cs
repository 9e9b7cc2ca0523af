/*
 * Holds the daily activity state sent by the server: the points reached for each behaviour, the
 * reward boxes already claimed and the per-box boost flags, plus a countdown to the next daily
 * refresh. InitActiveDaily replaces all three lists and starts the countdown; ChangeScoreList and
 * AddActiveDailyBox apply later single updates and re-sort. The score list is sorted by completion
 * ratio from BehaviorAndScore and the box list by ID. Update must be called each frame so that,
 * when the countdown runs out, the client asks the server once for fresh data.
 */
using System;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 活跃度管理器
/// </summary>
public class ActiveDailyMgr
{
    /// <summary>
    /// Seconds until the daily refresh; decreased by Update and floored at 0 when the request is
    /// sent.
    /// </summary>
    private float _CountDowm = 0;
    /// <summary>
    /// 0点倒计时
    /// </summary>
    public float CountDown
    {
        get
        {
            return _CountDowm;
        }
        set
        {
            _CountDowm = value;
        }
    }

    private List<PBIntKeyValue> _ScoreList = new List<PBIntKeyValue>();
    /// <summary>
    /// 各行为，完成了的数量，排序后
    /// </summary>
    public List<PBIntKeyValue> ScoreList
    {
        get
        {
            return _ScoreList;
        }
        set
        {
            _ScoreList = value;
        }
    }

    private List<PBIntKeyValue> _BoxList = new List<PBIntKeyValue>();
    /// <summary>
    /// 已被领取的宝箱
    /// </summary>
    public List<PBIntKeyValue> BoxList
    {
        get
        {
            return _BoxList;
        }
        set
        {
            _BoxList = value;
        }
    }

    private List<PBIntKeyValue> _BoostEffectList = new List<PBIntKeyValue>();
    /// <summary>
    /// 各宝箱的领取加成信息
    /// </summary>
    public List<PBIntKeyValue> BoostEffectList
    {
        get
        {
            return _BoostEffectList;
        }
        set
        {
            _BoostEffectList = value;
        }
    }

    /// <summary>
    /// Starts true, so nothing is requested before the first InitActiveDaily; after one request it
    /// stays true until the next InitActiveDaily.
    /// </summary>
    private bool isSend = true;//请求刷新活跃度行为

    /// <summary>
    /// 初始化活跃度管理器
    /// </summary>
    /// <param name="info"></param>
    public void InitActiveDaily(S2CAnimateInfo info)
    {
        GameDebug.Log("收到所有的活跃度任务初始化列表");

        isSend = false;

        // Seconds until beginTime plus one day: with beginTime 1000 and server time 50000 s this
        // gives 86400 - 50000 + 1000 = 37400.
        _CountDowm = 86400 - Game.GetServerTimeMilliseconds() / 1000 + info.beginTime;
        InitActiveDailyBoxes(info.receive);
        InitBoostEffect(info.activists);
        InitActiveDailyScoreList(info.idAndScore);

        Game.S2CActiveDailyScore();
    }

    /// <summary>
    /// 放入的active是已经领取的奖励宝箱id
    /// </summary>
    /// <param name="info"></param>
    private void InitActiveDailyBoxes(List<PBIntKeyValue> info)
    {
        if (_BoxList.Count != 0)
        {
            _BoxList.Clear();
        }
        _BoxList.AddRange(info);
        _BoxList.Sort(Order);
    }

    private void InitBoostEffect(List<PBIntKeyValue> info)
    {
        if (_BoostEffectList.Count != 0)
        {
            _BoostEffectList.Clear();
        }
        _BoostEffectList.AddRange(info);
    }

    /// <summary>
    /// 放入的数据是指定行为的id,行为以完成的次数
    /// </summary>
    /// <param name="info"></param>
    private void InitActiveDailyScoreList(List<PBIntKeyValue> info)
    {
        if (_ScoreList.Count != 0)
        {
            _ScoreList.Clear();
        }
        _ScoreList.AddRange(info);
        _ScoreList.Sort(OrderScore);
    }

    /// <summary>
    /// 获得物品后，添加其唯一数据
    /// </summary>
    /// <param name="info"></param>
    public void AddActiveDailyBox(S2CAnimateReceive info)
    {
        ExlRow temrow = ExlDataMgr.PointsCorrespondingReward.GetRowById(info.id);
        if (temrow != null)
        {

            List<PBReward> datas = new List<PBReward>();
            string gainTempItemIDStr = temrow.GetRowField(ExlField_PointsCorrespondingReward.Arg1_1).ToString();
            string gainTempItemNumStr = temrow.GetRowField(ExlField_PointsCorrespondingReward.Arg1_2).ToString();
            // IDs and counts are paired by position: "101|102" with "5|3" gives 5 of item 101 and
            // 3 of item 102; an ID with no count at its index is skipped.
            string[] gainTempItemIDList = gainTempItemIDStr.Split('|');
            string[] gainTempItemNumIDList = gainTempItemNumStr.Split('|');
            for (int i = 0; i < gainTempItemIDList.Length; i++)
            {
                if (i < gainTempItemNumIDList.Length)
                {
                    PBReward p = new PBReward();
                    p.type = 7;
                    p.arg1 = int.Parse(gainTempItemIDList[i]);
                    p.arg2 = int.Parse(gainTempItemNumIDList[i]);
                    // A boost value of 1 doubles each count, so 5 becomes 10.
                    if (info.activist == 1)
                    {
                        p.arg2 = p.arg2 * 2;
                    }
                    datas.Add(p);
                }
            }
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(datas, 0, false, 1);
        }
        //刷新活跃度宝箱加成
        UpdateBoostEffect(info.id, info.activist);

        PBIntKeyValue box = new PBIntKeyValue();
        box.key = info.id;
        box.value = 1;
        // An existing entry for this box is replaced instead of duplicated.
        for (int i = 0; i < _BoxList.Count; i++)
        {
            if (_BoxList[i].key == info.id)
            {
                _BoxList.Remove(_BoxList[i]);
                _BoxList.Add(box);
                _BoxList.Sort(Order);
                Game.S2CActiveDailyBox();

                return;
            }
        }
        _BoxList.Add(box);
        _BoxList.Sort(Order);
        Game.S2CActiveDailyBox();
    }

    /// <summary>
    /// Sets the boost value for box id, adding an entry if the box has none yet.
    /// </summary>
    private void UpdateBoostEffect(int id, int value)
    {
        for (int i = 0; i < _BoostEffectList.Count; i++)
        {
            if (_BoostEffectList[i].key == id)
            {
                _BoostEffectList[i].value = value;
                return;
            }
        }
        PBIntKeyValue info = new PBIntKeyValue();
        info.key = id;
        info.value = value;
        _BoostEffectList.Add(info);
    }

    /// <summary>
    /// True only when the box has an entry with value 1; unknown boxes are not boosted.
    /// </summary>
    public bool IfBoostActive(int id)
    {
        for (int i = 0; i < _BoostEffectList.Count; i++)
        {
            if (_BoostEffectList[i].key == id)
                return (_BoostEffectList[i].value == 1);
        }
        return false;
    }

    /// <summary>
    /// 宝箱排序，按id从小到大，放入_BoxList
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int Order(PBIntKeyValue a, PBIntKeyValue b)
    {
        if (a.key > b.key) //a比b大，a在后
            return 1;
        else if (b.key > a.key) //b比a大，b在后
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// 指定行为排序，按完成数占总数由大到小排序，已完成的在后，放入_ScoreList
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int OrderScore(PBIntKeyValue a, PBIntKeyValue b)
    {
        ExlRow temRow = ExlDataMgr.BehaviorAndScore.GetRowById(a.key);
        ExlRow temRow2 = ExlDataMgr.BehaviorAndScore.GetRowById(b.key);
        if (temRow == null || temRow2 == null)
            return 0;
        int aNum = (int)temRow.GetRowField(ExlField_BehaviorAndScore.GetPoints) * (int)temRow.GetRowField(ExlField_BehaviorAndScore.Arg3);
        int bNum = (int)temRow2.GetRowField(ExlField_BehaviorAndScore.GetPoints) * (int)temRow2.GetRowField(ExlField_BehaviorAndScore.Arg3);
        float aJw = (float)a.value / aNum;
        float bJw = (float)b.value / bNum;
        if (aJw != bJw)
        {
            if (aJw == 1) //a已完成，a在后
                return 1;
            else if (bJw == 1) //b已完成，b在后
                return -1;
            else if (aJw > bJw) //a比b大，a在前
                return -1;
            else if (bJw > aJw) //b比a大，b在前
                return 1;
        }

        if (a.key > b.key) //a比b大，a在后
            return 1;
        else if (b.key > a.key) //b比a大，b在后
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// 更改得分列表某行为的得分
    /// </summary>
    /// <param name="info"></param>
    public void ChangeScoreList(PBIntKeyValue info)
    {
        GameDebug.Log("收到活跃度任务的id: " + info.key + " : " + info.value);

        for (int i = 0; i < _ScoreList.Count; i++)
        {
            if (_ScoreList[i].key == info.key)
            {
                _ScoreList.Remove(_ScoreList[i]);
                _ScoreList.Add(info);
                _ScoreList.Sort(OrderScore);
                Game.S2CActiveDailyScore();
                return;
            }
        }

        _ScoreList.Add(info);
        _ScoreList.Sort(OrderScore);
        Game.S2CActiveDailyScore();
    }

    /// <summary>
    /// 判定是否有可领取的宝箱
    /// </summary>
    /// <returns></returns>
    public bool IfCanGetReward()
    {
        int temAllIntegral = GetAllScore();
        for (int i = 0; i < _BoxList.Count; i++)
        {
            if (_BoxList[i].value != 1)
            {
                ExlRow temRow = ExlDataMgr.PointsCorrespondingReward.GetRowById(_BoxList[i].key);
                if (temRow != null && temAllIntegral >= (int)temRow.GetRowField(ExlField_PointsCorrespondingReward.Target_1))//是否可以领取宝箱
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// 获得总获取积分
    /// </summary>
    /// <returns></returns>
    public int GetAllScore()
    {
        int totalScore = 0;
        for (int i = 0; i < _ScoreList.Count; i++)
        {
            totalScore = totalScore + _ScoreList[i].value;
        }

        return totalScore;
    }

    /// <summary>
    /// Counts down by interval while above zero; at zero it sends one refresh request and sets
    /// isSend, so later frames send nothing until InitActiveDaily clears it again.
    /// </summary>
    public void Update(float interval)
    {
        if (_CountDowm <= 0 && !isSend)
        {
            _CountDowm = 0;
            GameSendMsg.C2SActiveDaily();
            isSend = true;
        }
        else if (_CountDowm > 0)
        {
            _CountDowm -= interval;
        }
    }
}
