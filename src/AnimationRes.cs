/*
 * Spawns table-driven city effects, either animation controllers or particle systems, as children
 * of its own game object and times them. Each effect belongs to a group given by the trigger
 * condition in its AnimRes row. InitAnim registers ids, reading each row once into a dictionary
 * and a parallel key list. Game events subscribed in Awake then start or stop the group tied to a
 * build queue, the watch tower, alliance membership or gifts. Most start and stop routines change
 * one item per call and re-schedule themselves with Invoke until nothing is left to change, which
 * staggers the effects; once the object is unlocked, Normaled items instead cycle in Update
 * between a play span and a rest span.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;


public class AnimationRes : ComponentBase
{
    /// <summary>
    /// 动画资源列表
    /// </summary>
    private Dictionary<int, AnimationResItem> _ItemList;
    /// <summary>
    /// Holds the same ids as _ItemList, in the order GetResItem added them, and Update walks this
    /// list rather than the dictionary. Both stay null until the first usable row is loaded, which
    /// is why most methods first check _ItemList for null.
    /// </summary>
    private List<int> _ItemKeyList;

    private EAnimTriggerCondition[] StopNoDestroyItemType = new EAnimTriggerCondition[1];

    /// <summary>
    /// Separator for the comma-separated id strings given to InitAnim and InitAnimNoInitPlay.
    /// </summary>
    private char[] idSplit = new char[] { ',' };
    /// <summary>
    /// Set when ProcessRadarRad starts a red radar item and cleared when StopRadarRad stops one.
    /// While it is set, ProcessRadarGreen starts nothing.
    /// </summary>
    private bool isRadarRad;
    /// <summary>
    /// InitPlay returns at once when this is greater than the last dictionary index. At its default
    /// of 0 that happens only for an empty dictionary.
    /// </summary>
    private int index;
    /// <summary>
    /// Gates the Normaled loop in Update. Only InitAnim sets it, and only when called with isUnlock
    /// true.
    /// </summary>
    private bool isUnlock = false;
    /// <summary>
    /// Scratch reference reused by Update for the item being checked.
    /// </summary>
    private AnimationResItem _AimResItem;


	/// <summary>
	/// Every handler added here is removed again in OnDestroy. The singletons hold these delegates,
	/// so each new subscription needs a matching removal there, or the singleton keeps referring to
	/// this component after it is destroyed.
	/// </summary>
	void Awake ()
    {
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += MakingPlaneQueueFinish;
        Game.Instance.OnS2CEnterGameEvt += OnS2CEnterGame;
        Game.Instance.OnReloadWatchTowerEvt += OnReloadWatchTower;
        Game.Instance.OnUpdateWatchTowerInfoListEvt += OnUpdateCityEffectByWatchTowerState;
        Game.Instance.OnWatchTowerInfoRmEvt += OnUpdateCityEffectByWatchTowerState;

        Game.Instance.AllianceJoinOrCreate += JoinAlliance;
        Game.Instance.AllianceLeave += LeaveAlliance;

        CityMainManager.Instance.OnCanGetGiftEvent += GiftsGetting;
        Game.Instance.OnlineRewardInfo += StopGiftsGetting;
    }
    void OnDestroy()
    {
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= MakingPlaneQueueFinish;
        Game.Instance.OnS2CEnterGameEvt -= OnS2CEnterGame;
        Game.Instance.OnReloadWatchTowerEvt -= OnReloadWatchTower;
        Game.Instance.OnUpdateWatchTowerInfoListEvt -= OnUpdateCityEffectByWatchTowerState;
        Game.Instance.OnWatchTowerInfoRmEvt -= OnUpdateCityEffectByWatchTowerState;

        CityMainManager.Instance.OnCanGetGiftEvent -= GiftsGetting;
        Game.Instance.OnlineRewardInfo -= StopGiftsGetting;

        Game.Instance.AllianceJoinOrCreate -= JoinAlliance;
        Game.Instance.AllianceLeave -= LeaveAlliance;
    }
    void OnEnable()
    {
    }

	/// <summary>
	/// Does nothing until the object is unlocked and at least one item exists. For a Normaled item,
	/// once CurrTime exceeds TotalTime, a playing item is stopped, which draws a rest span, and a
	/// resting item is played, which draws a play span; both reset CurrTime to 0. Example: a 6 s
	/// play span ends on the first frame past 6 s, and a rest drawn as 4 s restarts play on the
	/// first frame past 4 s.
	/// </summary>
	void Update () 
    {
        if (!isUnlock) return;
        if (_ItemList == null) return;

        float dt = Time.deltaTime;

        int key = -1;
        for (int i = 0; i < _ItemKeyList.Count; i++)
        {
            key = _ItemKeyList[i];
            if (!_ItemList.ContainsKey(key)) continue;
            
            _AimResItem = _ItemList[key];

            if (_AimResItem.ETriggerCondition != EAnimTriggerCondition.Normaled) continue;

            _AimResItem.CurrTime += dt;

            if (_AimResItem.Playing)
            {
                if (_AimResItem.CurrTime > _AimResItem.TotalTime)
                {
                    StopItem(_AimResItem);
                }
            }
            else
            {
                if (_AimResItem.CurrTime > _AimResItem.TotalTime)
                {
                    PlayItem(_AimResItem, false);
                }
            }
            
            // Every Normaled item in key order has its timer advanced each frame.
        }
	}
    /// <summary>
    /// Registers every listed id, then branches on isUnlock. A null, empty or "0" string does
    /// nothing. Any part int.Parse cannot read throws FormatException, and ids registered before it
    /// keep their cached items.
    /// </summary>
    public void InitAnim(string sIds,bool isUnlock = false)
    {
        if(string.IsNullOrEmpty(sIds)||sIds=="0")
            return;

        string[] ids = sIds.Split(idSplit);

        for (int i = 0; i < ids.Length; i++)
        {
            InitAnim(int.Parse(ids[i]));
        }

        // When locked, only the UnLock group is started and the field is left as it was, so the
        // Normaled loop in Update stays off and InitPlay is not run.
        if (!isUnlock)
        {
            ProcessUnLock();
            return;
        }
        // Moving from locked to unlocked removes the UnLock items. StopUnLock passes isDestroy
        // true, so their objects are destroyed rather than hidden.
        if (this.isUnlock!=isUnlock)
        {
            StopUnLock();
        }
            
            
        // The parameter shadows the field, so this. names the field here; this is the only path
        // that sets it.
        this.isUnlock = isUnlock;

        InitPlay();
    }
    /// <summary>
    /// Same parsing and registration as InitAnim, but nothing is played and the unlocked state is
    /// not touched.
    /// </summary>
    public void InitAnimNoInitPlay(string sIds, bool isUnlock = false)
    {
        if (string.IsNullOrEmpty(sIds) || sIds == "0")
            return;

        string[] ids = sIds.Split(idSplit);

        for (int i = 0; i < ids.Length; i++)
        {
            InitAnim(int.Parse(ids[i]));
        }
    }
    /// <summary>
    /// Picks non-Normaled items that have IsPlay1Frame set and have not been shown yet, shows one
    /// through InitProcessPlay, and calls itself again after 1–3 s. When none remain, it starts the
    /// Normaled group, replays the current build queues and checks alliance state. Those effects
    /// therefore start only after every IsPlay1Frame item has been shown.
    /// </summary>
    void InitPlay()
    {
        if (_ItemList == null||index>_ItemList.Count-1)
            return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition == EAnimTriggerCondition.Normaled) continue;

            if (!kvp.Value.IsPlay1Frame||kvp.Value.IsPlay1Frameing) continue;

            InitProcessPlay(kvp.Value);

            // Invoke looks the method up by name, so renaming InitPlay would silently end this
            // repeat. The same holds for every Invoke string in this class.
            Invoke("InitPlay", UnityEngine.Random.Range(1f, 3f));
            return;
        }

        PlayNormal();

        QueueTimeUpdate(null);
        JoinAlliance();
    }
    /// <summary>
    /// PlayItem receives IsPlay1Frame, which is true here, as isPause, so an animation item is left
    /// paused after set-up. Setting IsPlay1Frameing afterwards keeps InitPlay from picking the item
    /// again.
    /// </summary>
    void InitProcessPlay(AnimationResItem item)
    {
        if (item == null || !item.IsPlay1Frame || item.IsPlay1Frameing) return;

        PlayItem(item, item.IsPlay1Frame);

        item.IsPlay1Frameing = true;
    }
    /// <summary>
    /// Only registers the id through GetResItem. Ids below 1 are ignored.
    /// </summary>
    void InitAnim(int id)
    {
        if (id < 1) return;

        AnimationResItem item = GetResItem(id);

        if (item == null) return;
    }
    /// <summary>
    /// Returns the cached item, or builds one from its AnimRes row and caches it. A missing row, or
    /// a Res that is empty, "-1" or "0", gives null and caches nothing, so the row is read again on
    /// the next request. Numeric columns go through int.Parse and float.Parse, which throw on
    /// unreadable text before anything is added.
    /// </summary>
    AnimationResItem GetResItem(int id)
    {
        if (_ItemList != null && _ItemList.ContainsKey(id)) return _ItemList[id];

        if (id < 1) return null;
        if (_ItemList != null && _ItemList.ContainsKey(id)) return _ItemList[id];

        ExlRow row = ExlDataMgr.AnimRes.GetRowById(id);
        if (row == null) return null;

        AnimationResItem item = new AnimationResItem();
        
        item.Res = row.GetRowField(ExlField_AnimRes.Res).ToString();
        if (string.IsNullOrEmpty(item.Res) || item.Res == "-1" || item.Res == "0") return null;

        item.Id = id;
        item.Depth = int.Parse(row.GetRowField(ExlField_AnimRes.Depth).ToString()); ;
        item.ETriggerCondition = (EAnimTriggerCondition)int.Parse(row.GetRowField(ExlField_AnimRes.TriggerCondition).ToString());
        item.AnimationType = int.Parse(row.GetRowField(ExlField_AnimRes.Type).ToString());
        item.Depth = int.Parse(row.GetRowField(ExlField_AnimRes.Depth).ToString());
        item.IsPlay1Frame = row.GetRowField(ExlField_AnimRes.IsPlay1Frame).ToString() == "1";
        item.StopedActive = row.GetRowField(ExlField_AnimRes.StopedActive).ToString() == "1";
        item.LoacalScale = row.GetRowField(ExlField_AnimRes.LoacalScale).ToString();
        item.LoacalPosition = row.GetRowField(ExlField_AnimRes.LoacalPosition).ToString();

        item.PlayMaxCount = float.Parse(row.GetRowField(ExlField_AnimRes.PlayMaxCount).ToString());
        item.PlayMinCount = float.Parse(row.GetRowField(ExlField_AnimRes.PlayMinCount).ToString());
        item.StopMaxTime = float.Parse(row.GetRowField(ExlField_AnimRes.StopMaxTime).ToString());
        item.StopMinTime = float.Parse(row.GetRowField(ExlField_AnimRes.StopMinTime).ToString());
        // Both collections are created lazily here. The ContainsKey check at the top keeps Add
        // from throwing on an id that is already registered.
        if (_ItemList == null) _ItemList = new Dictionary<int, AnimationResItem>();

        if (_ItemKeyList == null) _ItemKeyList = new List<int>();
        _ItemList.Add(id, item);
        _ItemKeyList.Add(id);

        return item;
    }
    /// <summary>
    /// Starts the first Normaled item that is not playing, then comes back after 0.1–0.5 s for the
    /// next one. The chain ends once every Normaled item is playing, and Update takes over their
    /// timing.
    /// </summary>
    void PlayNormal()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.Normaled) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);

            this.Invoke("PlayNormal", UnityEngine.Random.Range(0.1f, 0.5f));
            break;
        }
    }

    /// <summary>
    /// Stops one playing Normaled item per call without destroying it, so its object is reused on
    /// the next play.
    /// </summary>
    void StopNormal()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.Normaled) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopNormal", UnityEngine.Random.Range(0.1f, 0.5f));
            break;
        }
    }

    /// <summary>
    /// Entering the game rebuilds queue effects from the current queue list.
    /// </summary>
    void OnS2CEnterGame()
    {
        QueueTimeUpdate();
    }

    /// <summary>
    /// The argument is ignored; the whole queue list is scanned each time, and each matching queue
    /// starts its group. Several queues of one type call the same routine again, which does nothing
    /// once all of its items are playing.
    /// </summary>
    void QueueTimeUpdate(PBQueueTimeInfo qInfo=null)
    {

        if (_ItemList == null) return;

        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                ProcessMakingPlane();
            }
            else if (info.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                ProcessMakingBBShip();
            }
            else if (info.type == (int)QueueTimeType.QUEUE_CCSHIP)
            {
                ProcessMakingCCShip();
            }
            else if (info.type == (int)QueueTimeType.QUEUE_DDSHIP)
            {
                ProcessMakingDDShip();
            }
            else if (info.type == (int)QueueTimeType.QUEUE_SCIENCE)
            {
                ProcessResearching();
            }

        }
    }

    /// <summary>
    /// Stops the group tied to the queue type that finished. All five handled types are covered
    /// here, and any other type is ignored.
    /// </summary>
    void MakingPlaneQueueFinish(QueueTimeType type)
    {
        if (_ItemList == null) return;
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            StopMakingPlane();

        }
        else if (type == QueueTimeType.QUEUE_BBSHIP)
        {
            StopMakingBBShip();

        }
        else if (type == QueueTimeType.QUEUE_CCSHIP)
        {
            StopMakingCCShip();

        }
        else if (type == QueueTimeType.QUEUE_DDSHIP)
        {
            StopMakingDDShip();

        }else if(type == QueueTimeType.QUEUE_SCIENCE)
        {
            StopResearching();
        }

    }

    /// <summary>
    /// A reload runs the same full recompute as an update.
    /// </summary>
    public void OnReloadWatchTower()
    {
        OnUpdateCityEffectByWatchTowerState();
    }
    /// <summary>
    /// Recomputes the radar state from the whole watch list and ignores its argument. Only entries
    /// of type 1 count. The first entry with intent 1 or 3 starts the red group and ends the scan;
    /// an entry with any other intent that comes before it starts the green group.
    /// </summary>
    public void OnUpdateCityEffectByWatchTowerState(S2CWatchInfo w = null)
    {
        if (_ItemList == null) return;

        bool playRadarRad = false;
        bool playRadarGreen = false;

        foreach (S2CWatchInfo info in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (info.type != 1) continue;

            if (info.hint.target.intent == 1 || info.hint.target.intent == 3)// 敌军 1防守 2侦查3进攻 
            {
                ProcessRadarRad();
                playRadarRad = true;

                break;
            }
            else
            {
                ProcessRadarGreen();

                playRadarGreen = true;

                continue;
            }
        }

        // No entry had intent 1 or 3, so the red group is stopped.
        if (!playRadarRad)
        {
            StopRadarRad();

        }

        // Green is stopped when red won, because entries before the red one may have started it,
        // or when no green entry exists. Example: intents 2 then 3 start green, then red, and this
        // line stops green again.
        if (playRadarRad || !playRadarGreen)
        {
            StopRadarGreen();
        }

    }

    #region 造兵

    /// <summary>
    /// Like every Process routine below, it plays one idle item of its condition per call and
    /// reschedules after 0.1–0.5 s until all such items play.
    /// </summary>
    public void ProcessMakingPlane()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingPlane) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessMakingPlane", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    /// <summary>
    /// 关闭所有的特效-转盘
    /// </summary>
    public void StopEffectLottery()
    {
        // Both lottery groups are stopped with isDestroy true. Unity then treats their destroyed
        // references as null, so the next show rebuilds them from the prefab.
        StopShowLotteryEffect();
        StopShowLotteryEffect2();
    }
    /// <summary>
    /// 抽奖显示与否特效
    /// </summary>
    public void ShowEffectLottery(bool visable)
    {
        // True shows the purple group and removes the blue one; false does the reverse. This call
        // therefore never leaves both groups shown.
        if (visable)
        {
            ShowLotteryEffect();
            StopShowLotteryEffect2();
        }
        else
        {
            StopShowLotteryEffect();
            ShowLotteryEffect2();
        }
    }
    /// <summary>
    /// 开启抽奖特效
    /// </summary>
    void ShowLotteryEffect()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.LotteryPurple) continue;

            // Plays every LotteryPurple item in one pass, with no stagger. Items that are already
            // playing are played again, which redraws their spans and resets their timers.
            PlayItem(kvp.Value, false);
        }
    }
    /// <summary>
    /// 关闭抽奖特效
    /// </summary>
    void StopShowLotteryEffect()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.LotteryPurple) continue;

            StopItem(kvp.Value,true);
        }
    }
    /// <summary>
    /// 开启抽奖特效
    /// </summary>
    void ShowLotteryEffect2()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.LotteryBlue) continue;

            PlayItem(kvp.Value, false);
        }
    }
    /// <summary>
    /// 关闭抽奖特效
    /// </summary>
    void StopShowLotteryEffect2()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.LotteryBlue) continue;

            StopItem(kvp.Value,true);
        }
    }




    /// <summary>
    /// 开启军械特效
    /// </summary>
    public void ShowArmTowerEffect(bool visable)
    {
        // Both branches act on all ArmTower items at once, with no stagger. Hiding destroys the
        // objects.
        if (_ItemList == null) return;
        if (visable)
        {
            foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
            {
                if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.ArmTower) continue;

                PlayItem(kvp.Value, false);
            }
        }
        else
        {
            foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
            {
                if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.ArmTower) continue;

                StopItem(kvp.Value,true);
            }
        }

    }


    /// <summary>
    /// Stops one playing item per call and reschedules itself. No destroy flag is passed, so the
    /// object stays cached and is hidden unless StopedActive is set.
    /// </summary>
    public void StopMakingPlane()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingPlane) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopMakingPlane", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }
    #endregion

    #region 战列生产

    /// <summary>
    /// Same one-item-per-call chain as ProcessMakingPlane, applied to MakingBBShip items; the stop
    /// routine below mirrors StopMakingPlane.
    /// </summary>
    public void ProcessMakingBBShip()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingBBShip) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessMakingBBShip", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopMakingBBShip()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingBBShip) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopMakingBBShip", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    #endregion

    #region 巡洋生产

    /// <summary>
    /// Same chain applied to MakingCCShip items.
    /// </summary>
    public void ProcessMakingCCShip()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingCCShip) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessMakingCCShip", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopMakingCCShip()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingCCShip) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopMakingCCShip", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    #endregion

    #region 驱逐生产

    /// <summary>
    /// Same chain applied to MakingDDShip items.
    /// </summary>
    public void ProcessMakingDDShip()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingDDShip) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessMakingDDShip", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopMakingDDShip()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.MakingDDShip) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopMakingDDShip", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    #endregion

    #region 学习显示
    public void ProcessResearching()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.Researching) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessResearching", UnityEngine.Random.Range(0.1f, 0.5f));
            break;
        }
    }

    public void StopResearching()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.Researching) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            // Several stop chains, from here on, use a fixed 0.1 s gap instead of a random one.
            this.Invoke("StopResearching", 0.1f);
            break;
        }
    }
    #endregion

    #region 加入联盟

    /// <summary>
    /// Starts the alliance group only when AllianceState is set. Leaving always stops it.
    /// </summary>
    void JoinAlliance()
    {
        if (!Game.AlliancesMgr.AllianceState) return;

        ProcessJoinedAlliance();
    }

    void LeaveAlliance()
    {
        StopJoinedAlliance();
    }

    public void ProcessJoinedAlliance()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.JoinedAlliance) continue;


            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessJoinedAlliance", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopJoinedAlliance()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.JoinedAlliance) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopJoinedAlliance", 0.1f);
            break;
        }
    }
    #endregion

    #region 敌人来袭
    public void ProcessRadarRad()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.RadarRad) continue;


            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            // The flag is set as soon as the first red item starts, so green stays blocked while
            // the rest of the red chain is still starting.
            isRadarRad = true;
            this.Invoke("ProcessRadarRad", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopRadarRad()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.RadarRad) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);
            // Cleared when the first red item stops, before the rest of the chain finishes.
            isRadarRad = false;
            this.Invoke("StopRadarRad", 0.1f);
            break;
        }
    }
    #endregion

    #region 雷达正常
    public void ProcessRadarGreen()
    {
        // Relies on the caller having already checked _ItemList for null; the only caller shown
        // does so.
        if (isRadarRad) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.RadarGreen) continue;


            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessRadarGreen", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopRadarGreen()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.RadarGreen) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopRadarGreen", 0.1f);
            break;
        }
    }
    #endregion
    #region 礼包可领取
    /// <summary>
    /// Precondition: at least one item must be registered, because _ItemList is used here and in
    /// StopGiftsGetBefore without a null check.
    /// </summary>
    public void ProcessGiftsGetBefore()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetBefore) continue;


            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessGiftsGetBefore", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopGiftsGetBefore()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetBefore) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopGiftsGetBefore", UnityEngine.Random.Range(0.1f, 0.5f));
            break;
        }
    }
    #endregion
    #region 礼包领取
    /// <summary>
    /// Skips starting while the child RewardUI's GiftObject is active; otherwise the GiftsGetting
    /// chain starts.
    /// </summary>
    public void GiftsGetting()
    {
        if (_ItemList == null) return;

        RewardUI rewardui = gameObject.GetComponentInChildren<RewardUI>();
        if (rewardui != null && rewardui.GiftObject.activeSelf)
        {
            return;
        }

        ProcessGiftsGetting();
    }

    /// <summary>
    /// Stops the chain whenever the reward countdown is still running or the reward cannot be
    /// claimed. The event payload is not read.
    /// </summary>
    public void StopGiftsGetting(S2COnlineRewardInfo info)
    {
        if (_ItemList == null) return;

        if(Game.RewardMgr.CountDown > 0 ||!Game.RewardMgr.CanGetReward)
        {
            StopGiftsGetting();
        }
    }

    public void ProcessGiftsGetting()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetting) continue;


            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);

            this.Invoke("ProcessGiftsGetting", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    /// <summary>
    /// Same precondition as the GiftsGetBefore pair: _ItemList must already exist.
    /// </summary>
    public void StopGiftsGetting()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetting) continue;

            if (!kvp.Value.Playing) continue;
            StopItem(kvp.Value);
            

            this.Invoke("StopGiftsGetting", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }
    #endregion
    #region 获取航母
    /// <summary>
    /// The carrier pair also uses _ItemList without a null check, so items must be registered
    /// first.
    /// </summary>
    public void ProcessGetCarrier()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.GetCarrier) continue;

            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessGetCarrier", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopGetCarrier()
    {
        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.GetCarrier) continue;

            if (!kvp.Value.Playing) continue;

            StopItem(kvp.Value);

            this.Invoke("StopGetCarrier", UnityEngine.Random.Range(0.1f, 0.5f));
            break;
        }
    }
    #endregion


    #region 解锁-锁著动态效果
    /// <summary>
    /// This is the locked-state group, started from InitAnim while the object is not unlocked.
    /// </summary>
    public void ProcessUnLock()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.UnLock) continue;


            if (kvp.Value.Playing) continue;

            PlayItem(kvp.Value, false);
            this.Invoke("ProcessUnLock", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }

    public void StopUnLock()
    {
        if (_ItemList == null) return;

        foreach (KeyValuePair<int, AnimationResItem> kvp in _ItemList)
        {
            if (kvp.Value.ETriggerCondition != EAnimTriggerCondition.UnLock) continue;

            if (!kvp.Value.Playing) continue;

            // Passes destroy true, so unlocking removes the lock objects instead of hiding them.
            StopItem(kvp.Value, true);

            this.Invoke("StopUnLock", UnityEngine.Random.Range(0.1f, 0.5f));

            break;
        }
    }
    #endregion


    #region 通用
    /// <summary>
    /// Draws a whole number of play-throughs and turns it into seconds, using the controller's
    /// length or the particle system's duration. It then resets CurrTime so that Update measures
    /// the span from now.
    /// </summary>
    public void PlayItem(AnimationResItem item, bool isPause)
    {
        if (item == null) return;

        // The floor of a random value between the two counts gives a whole count. For example,
        // counts 2 and 4 give 2 or 3, and 4 only on an exact draw. A count of 0 makes TotalTime 0,
        // so Update stops a Normaled item on the next frame.
        item.TotalTime = Mathf.Floor(UnityEngine.Random.Range(item.PlayMaxCount, item.PlayMinCount));

        // AnimationType 1 selects the animation controller path; any other value is handled as a
        // particle system.
        if (item.AnimationType == 1)
        {
            PlayAnimCtrl(item, isPause);
            // Multiplies the count by the controller's own TotalTime. For example, 3 × 1.5 s gives
            // 4.5 s.
            item.TotalTime = item.TotalTime * item.AnimCtrl.TotalTime;
            // Playing copies isPlaying. If the controller did not start, it is stopped and the
            // item counts as idle, so Update plays it once the span has passed.
            item.Playing = item.AnimCtrl.isPlaying;

            if (!item.AnimCtrl.isPlaying)
            {
                item.AnimCtrl.Stop();
            }
        }
        else
        {
            PlayParticle(item);
            // For particles the count is multiplied by the system's duration.
            item.TotalTime = item.TotalTime * item.ParticleSys.duration;

            if (!item.Playing) item.ParticleSys.Stop();

        }

        // Restarts the timer that Update compares against TotalTime.
        item.CurrTime = 0;
    }


    /// <summary>
    /// Pauses rather than stops. An item with StopedActive set stays active in its paused state;
    /// otherwise it is deactivated and removed from the in-view tracker. With isDestroy the object
    /// is destroyed immediately and unused assets are unloaded, a heavy call made once for each
    /// destroyed item.
    /// </summary>
    public void StopItem(AnimationResItem item, bool isDestroy = false)
    {
        if (item == null) return;

        if (item.AnimationType == 1)
        {
            if (item.AnimCtrl != null)
            {
                item.AnimCtrl.Pause();
                if (!item.StopedActive)
                {
                    item.AnimCtrl.gameObject.SetActive(false);
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.AnimCtrl.GetComponent<JudgeJfInView>());
                }


                if (isDestroy)
                {
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.AnimCtrl.GetComponent<JudgeJfInView>());
                    GameObject.DestroyImmediate(item.AnimCtrl.gameObject);
                    Resources.UnloadUnusedAssets();
                }

            }


        }
        else
        {
            // A particle item with no system returns here, and Playing and its timers are left
            // unchanged.
            if (item.ParticleSys == null) return;

            item.ParticleSys.Pause();

            if (isDestroy)
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.ParticleSys.GetComponent<JudgeJfInView>());

                GameObject.DestroyImmediate(item.ParticleSys.gameObject);

                item.ParticleSys = null;
                item.Playing = false;
                Resources.UnloadUnusedAssets();
                // The destroy branch clears the reference and returns before the rest span is
                // drawn, so TotalTime and CurrTime keep their last values.
                return;
            }
            else
            {
                if (!item.StopedActive)
                {
                    item.ParticleSys.gameObject.SetActive(false);
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.ParticleSys.GetComponent<JudgeJfInView>());
                }
            }


        }

        item.Playing = false;
        // The rest span is in seconds between the two stop times and is not floored. For example,
        // 2 and 5 may give 3.7 s.
        item.TotalTime = UnityEngine.Random.Range(item.StopMaxTime, item.StopMinTime);
        item.CurrTime = 0;
    }

    /// <summary>
    /// Builds the controller object on first use. The prefab is added as a child on this object's
    /// layer, the id is appended to its name, and it gets the prefab's transform; the table's scale
    /// and position strings then override it unless they are empty or "0". Every call resets depth
    /// and id and pauses, and PausePlay is called afterwards only when isPause is false.
    /// </summary>
    void PlayAnimCtrl(AnimationResItem item, bool isPause)
    {
        if (item == null) return;

        if (item.AnimCtrl == null)
        {
            GameObject obj = GameAssetCache.LoadPrefab(item.Res, false, true, true) as GameObject;

            // When the prefab cannot be loaded, the method returns and the item still has no
            // controller.
            if (obj == null) return;

            GameObject go = NGUITools.AddChild(gameObject, obj);
            go.layer = gameObject.layer;
            GUIDebugger.AddDebugString("gameObject.layer = " + gameObject.layer + "   name = " + LayerMask.LayerToName(gameObject.layer));
            go.name += item.Id;
            go.transform.localPosition = obj.transform.localPosition;
            go.transform.localRotation = obj.transform.localRotation;
            go.transform.localScale = obj.transform.localScale;
            if (!string.IsNullOrEmpty(item.LoacalScale) && item.LoacalScale != "0")
            {
                go.transform.localScale = FString.GetVector(item.LoacalScale);
            }

            if (!string.IsNullOrEmpty(item.LoacalPosition) && item.LoacalPosition != "0")
            {
                go.transform.localPosition = FString.GetVector(item.LoacalPosition);
            }
            item.AnimCtrl = GetComponentInChild<UIAnimationCtrl>(go);
            item.JudgeInView = item.AnimCtrl.gameObject.AddComponent<JudgeJfInView>();
        }

        item.AnimCtrl.StartPlay = false;
        item.AnimCtrl.id = item.Id;
        item.AnimCtrl.SetDepth(item.Depth);
        item.AnimCtrl.Pause();


        if (!isPause)
        {
            item.AnimCtrl.PausePlay();
        }
    }

    /// <summary>
    /// Same first-use set-up as PlayAnimCtrl, but for a ParticleSystem and without adding the
    /// in-view component. If the prefab has no ParticleSystem, the method returns with ParticleSys
    /// still null and Playing unchanged.
    /// </summary>
    void PlayParticle(AnimationResItem item)
    {
        if (item == null) return;

        if (item.ParticleSys == null)
        {
            GameObject obj = GameAssetCache.LoadPrefab(item.Res, false, true, true) as GameObject;

            GameObject go = NGUITools.AddChild(gameObject, obj);
            go.layer = gameObject.layer;
            GUIDebugger.AddDebugString("gameObject.layer = " + gameObject.layer + "   name = "+LayerMask.LayerToName(gameObject.layer));
            go.name += item.Id;
            go.transform.localPosition = obj.transform.localPosition;
            go.transform.localRotation = obj.transform.localRotation;
            go.transform.localScale = obj.transform.localScale;

            if (!string.IsNullOrEmpty(item.LoacalScale) && item.LoacalScale != "0")
            {
                go.transform.localScale = FString.GetVector(item.LoacalScale);
            }

            if (!string.IsNullOrEmpty(item.LoacalPosition) && item.LoacalPosition != "0")
            {
                go.transform.localPosition = FString.GetVector(item.LoacalPosition);
            }
            
            item.ParticleSys = GetComponentInChild<ParticleSystem>(go);
            if (item.ParticleSys == null)
            {
                return;
            }
        }

        item.ParticleSys.Play();
        item.Playing = true;
        Vector3 v = item.ParticleSys.transform.localPosition;
        // Depth is applied as a z offset from the current local position on each play.
        v.z += item.Depth;

        item.ParticleSys.transform.localPosition = v;

        // StopItem deactivates the object when StopedActive is unset, so it is reactivated here.
        if (!item.ParticleSys.gameObject.activeSelf)
        {
            item.ParticleSys.gameObject.SetActive(true);
        }
    }
    #endregion
}
