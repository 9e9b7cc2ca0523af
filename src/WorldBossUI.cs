/*
 * Fills a world boss panel from a config row and server data, and keeps it current while the panel
 * is shown. A caller first passes the row, state, boss record, remaining seconds and an optional
 * map point to InitWorldBossUI, which sets the name, state labels, countdown, HP bar, 3D model and
 * reward slots, and then asks the server for position and HP. While the panel is enabled, three
 * server events refresh the same fields: BossInfo, Bossstate, LeftTime and BossLine. A sliding
 * damage-ranking drawer is opened by ClickTween, filled by InitDamageRanking, and Update keeps the
 * player's own row pinned to their entry in that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 世界Boss的书面UI类
/// </summary>
public class WorldBossUI : ComponentBase
{
    /// <summary>
    /// 限制在框内
    /// </summary>
    public UIScrollView SV;

    /// <summary>
    /// boss的血量Slider
    /// </summary>
    public UISlider BloodSlider;
    /// <summary>
    /// boss名字标题
    /// </summary>
    public UILabel TitleLab;

    /// <summary>
    /// slider百分比
    /// </summary>
    public UILabel BloodProgress;

    /// <summary>
    /// slider数字
    /// </summary>
    public UILabel BloodNums;

    /// <summary>
    /// "死于XX",或"游走地点"的 Str
    /// </summary>
    public UILabel LoactionLabel;

    /// <summary>
    /// "击杀者"的 Str
    /// </summary>
    public UILabel Killer;

    /// <summary>
    /// 击杀者名字
    /// </summary>
    public UILabel KillName;

    /// <summary>
    /// "该世界BOSS已经逃遁"
    /// </summary>
    public UILabel EscapeLabel;

    /// <summary>
    /// boss位置点
    /// </summary>
    public UILabel LoactionNum;

    /// <summary>
    /// "出现/活动/存活/逃离"的 Str
    /// </summary>
    public UILabel TimeLab;

    /// <summary>
    /// 倒计时时间
    /// </summary>
    public UILabel TimeLabel;

    /// <summary>
    /// "世界BOSS的弱点"的 Str
    /// </summary>
    public UILabel WeakTitle;

    /// <summary>
    /// 世界BOSS的弱点
    /// </summary>
    public UILabel WeakTips;

    /// <summary>
    /// "伤害排名"的 Str
    /// </summary>
    public UILabel RankTitleLabel;

    /// <summary>
    /// 点击打开伤害排名
    /// </summary>
    public UIButton RankTitleBtn;

    /// <summary>
    /// 斩杀目标奖励的Str
    /// </summary>
    public UILabel KillRewardLabel;

    /// <summary>
    /// 普通奖励的Str
    /// </summary>
    public UILabel CommonRewardLabel;
    
    /// <summary>
    /// 创建Boss的父物体
    /// </summary>
    public GameObject BossParent;

    /// <summary>
    /// 创建斩杀目标奖励的父物体
    /// </summary>
    public GameObject KillRewardParent;
    
    /// <summary>
    /// 创建普通奖励的父物体
    /// </summary>
    public GameObject CommonRewardParent;
    
    /// <summary>
    /// false表示世界上开启，true表示世界外开启
    /// </summary>
    public GameObject BlackBack;
    
    /// <summary>
    /// 伤害排名UI的父物体
    /// </summary>
    public GameObject DamageParent;
    
    /// <summary>
    /// 伤害排名UI动画的
    /// </summary>
    public TweenPosition TweenPosition;

    /// <summary>
    /// 拉伸动画控制的Child
    /// </summary>
    public GameObject TweenBtn;

    /// <summary>
    /// 自己的伤害排名UI
    /// </summary>
    public WorldBossDamageItem MyDamageItem;

    /// <summary>
    /// 未开始的Object；
    /// </summary>
    public GameObject StartObj;

    /// <summary>
    /// 已经开启的Object
    /// </summary>
    public GameObject HistroyObj;

    /// <summary>
    /// TW下拉动画对应的目标GameObject
    /// </summary>
    GameObject DamageTarget;

    /// <summary>
    /// 进入动画标记
    /// </summary>
    bool OpenTween = false;

    /// <summary>
    /// boss的TableLine
    /// </summary>
    ExlRow BossLine;

    /// <summary>
    /// 地点
    /// </summary>
    WorldUnit LocationUnit = new WorldUnit();

    /// <summary>
    /// 临时Boss
    /// </summary>
    GameObject TempBoss = null;

    /// <summary>
    /// 蓝色或灰色
    /// </summary>
    string BlackBlue = "[5E838D]";

    /// <summary>
    /// 奖励列表1
    /// </summary>
    List<ItemChestList> CommonRewardList = new List<ItemChestList>();

    /// <summary>
    /// 奖励列表2
    /// </summary>
    List<ItemChestList> KillRewardList = new List<ItemChestList>();

    /// <summary>
    /// 用于显示排名的伤害条目
    /// </summary>
    GameObject DamagePrefab;

    /// <summary>
    /// 存伤害排名条目的列表
    /// </summary>
    List<WorldBossDamageItem> DamageList = new List<WorldBossDamageItem>();

    /// <summary>
    /// key:prefab路径, value: prefab的GameObject
    /// </summary>
    Dictionary<string, GameObject> BossDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// 动画目标
    /// </summary>
    Vector3 Rotation1 = new Vector3(0, 0, 90);

    /// <summary>
    /// 初始角度
    /// </summary>
    Vector3 Rotation2 = new Vector3(0, 0, -90);

    /// <summary>
    /// 动画开始坐标
    /// </summary>
    Vector3 TPPosition1 = new Vector3(0, -810, 0);

    /// <summary>
    /// 动画目标坐标
    /// </summary>
    Vector3 TPPosition2 = new Vector3(0, -600, 0);

    /// <summary>
    /// 排名条目初始坐标
    /// </summary>
    Vector3 DamageParentPosition = new Vector3(0, -600, 0);

    /// <summary>
    /// 自己的排名条目坐标
    /// </summary>
    Vector3 MyDamagePosition = new Vector3(0, -865, 0);

    /// <summary>
    /// 倒计时记录
    /// </summary>
    float LeftTime = 1f;

    /// <summary>
    /// 伤害排名-子标题
    /// </summary>
    GameObject DamageSubHead;

    /// <summary>
    /// BOSS的基本信息
    /// </summary>
    PBWorldBoss BossInfo;

    /// <summary>
    /// WorldBoss的状态
    /// </summary>
    BossState Bossstate;

    /// <summary>
    /// 是否从外部点击开启
    /// </summary>
    bool FromWorld = false;

    /// <summary>
    /// TimeSetted = true:已经开启了一个Time协程
    /// </summary>
    bool TimeSetted = false;

    /// <summary>
    /// 标记是否已经发送过point数据，避免重复发送。
    /// </summary>
    bool SendMessage = false;

    /// <summary>
    /// Loads the damage-row prefab once, so every ranking row and the ranking sub-header added
    /// later are built from this same instance.
    /// </summary>
    void Awake()
    {
        DamagePrefab = GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossDamageItem") as GameObject;
    }

    /// <summary>
    /// 重置对象状态
    /// </summary>
    void OnEnable()
    {
        // Puts the panel back in its closed-drawer state each time it is shown: no countdown is
        // marked as running, the drawer is shut, and the ranking is not yet requested, so the
        // first ClickTween asks the server again.
        TimeSetted = false;
        OpenTween = false;
        SendMessage = false;
        TweenPosition.gameObject.transform.localPosition = TPPosition1;
        TweenBtn.transform.localEulerAngles = Rotation2;
        DamageParent.transform.localPosition = DamageParentPosition;
        // The drawer's parent goes back to the origin, and the player's own row returns to its
        // fixed slot at y -865, below the visible list.
        DamageParent.transform.parent.localPosition = Vector3.zero;
        MyDamageItem.transform.localPosition = MyDamagePosition;
        // Until a ranking arrives with the player's role_id in it, there is no row to follow, and
        // Update does nothing.
        DamageTarget = null;

        // Clearing the stored map unit makes ClickLocation ignore clicks until a new point is
        // converted.
        LocationUnit.x = 0;
        LocationUnit.y = 0;

        LoactionNum.text = string.Empty;
        LoactionLabel.text = string.Empty;

        if (DamageSubHead != null)
            DamageSubHead.SetActive(false);

        // These subscriptions are removed again in OnDisable, so each show and hide pair leaves at
        // most one handler on each Game event.
        Singleton<Game>.Instance.S2CWorldBossPointEve += InitWorldBoss;
        Singleton<Game>.Instance.S2CUpdateWorldBossActivityEve += UpdateWorldBossInfo;
        Singleton<Game>.Instance.S2CWorldBossRankingEve += InitDamageRanking;
    }

    /// <summary>
    /// 移除事件监听
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.S2CWorldBossPointEve -= InitWorldBoss;
        Singleton<Game>.Instance.S2CUpdateWorldBossActivityEve -= UpdateWorldBossInfo;
        Singleton<Game>.Instance.S2CWorldBossRankingEve -= InitDamageRanking;
    }

    /// <summary>
    /// 伤害排名本体Go，在动画进行中，与拉伸排名条目位置同步
    /// </summary>
    void Update()
    {
        // The own row is only repositioned while the drawer is open and the player appears in the
        // ranking list.
        if (DamageTarget == null || !OpenTween)
            return;

        // While the drawer is sliding, the own row is hidden; once the tween has stopped, it is
        // moved onto the player's entry in the list.
        if (!TweenPosition.enabled)
            SetDamagePosition();
        else
            MyDamageItem.gameObject.SetActive(false);

        // Any local y above -640 puts the own row inside the visible list area, where the list
        // entry itself already shows the player, so the copy is hidden.
        if (MyDamageItem.transform.localPosition.y > -640f)
            MyDamageItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// 将自己的排名条目坐标同步到排名中与自身排名相同的条目坐标上。
    /// </summary>
    void SetDamagePosition()
    {
        if (!MyDamageItem.gameObject.activeSelf)
            MyDamageItem.gameObject.SetActive(true);

        // The position is only copied when the heights differ, which avoids rewriting the
        // transform every frame once the two rows are aligned.
        if (MyDamageItem.transform.position.y != DamageTarget.transform.position.y)
        {
            MyDamageItem.transform.position = DamageTarget.transform.position;
            // The copy is clamped so it never sinks below the fixed slot at -865. For example, an
            // entry far down the list at -1200 keeps the copy at -865.
            if (MyDamageItem.transform.localPosition.y < MyDamagePosition.y)
                MyDamageItem.transform.localPosition = MyDamagePosition;

            // The copy is shown only while it sits below -600, the top edge of the drawer; higher
            // than that, the real list entry is already visible.
            MyDamageItem.gameObject.SetActive((MyDamageItem.transform.localPosition.y < -600) ? true : false);
        }
    }

    /// <summary>
    /// 供其他界面发送世界BOSS的关联数据，
    /// </summary>
    /// <param name="line">BOSS的配置行</param>
    /// <param name="state">BOSS的状态</param>
    /// <param name="info">BOSS的基本信息</param>
    /// <param name="lefttime">倒计时剩余时间</param>
    /// <param name="point">游戏位置</param>
    public void InitWorldBossUI(ExlRow line, BossState state, PBWorldBoss info, float lefttime, PBPoint point = null)
    {

        // The state fields are stored before InitWorldBoss(point) runs, because that method reads
        // BossInfo and Bossstate to decide whether to show coordinates.
        Bossstate = state;
        BossInfo = info;
        LeftTime = lefttime;
        BossLine = line;

        // A point is given when the panel is opened from the world map, and FromWorld then also
        // shows the dark backdrop hidden, and stops later position events from overwriting the
        // coordinates.
        if (point != null)
        {
            FromWorld = true;
            InitWorldBoss(point);
        }
        else
        {
            FromWorld = false;
        }


        // With no config row, none of the boss-specific display is built, and only the ranking
        // rows are hidden.
        if (BossLine != null)
        {
            SetWorldBossState();//设定名字 状态等信息 

            SetBlood();

            //设定Boss基光的角度
            string ParentRotation = (string)BossLine.GetRowField(ExlField_WorldBoss.ParentRotation);
            // The config's ParentRotation string, such as "0,90,0", turns the effect parent. The
            // values "0", "-1" or an empty string leave it unrotated.
            if (BossParent != null)
                BossParent.transform.localEulerAngles = getParentRotation(ParentRotation);

            float Scale = (float)BossLine.GetRowField(ExlField_WorldBoss.Zoom);

            // Zoom, Rotation and XY_2 from the row are only applied the first time this resource
            // path is loaded. See SetChild.
            SetChild(BossLine.GetRowField(ExlField_WorldBoss.BossResources).ToString(), BossLine.GetRowField(ExlField_WorldBoss.Rotation).ToString(), Scale, BossLine.GetRowField(ExlField_WorldBoss.XY_2).ToString());

            SetReward();

            // The reply to this request comes back through S2CWorldBossPointEve and is handled by
            // InitWorldBoss(S2CBossPoint).
            SendPositionMessage();

        }

        // Ranking rows from a previous boss stay hidden until an S2CWorldBossRankingEve for this
        // boss fills them again.
        SetAllDamageListFalse();

    }

    /// <summary>
    /// 获得WorldBoss特效的角度。
    /// </summary>
    /// <param name="rotation"></param>
    /// <returns></returns>
    Vector3 getParentRotation(string rotation)
    {
        // A value that is empty, "0" or "-1" means no rotation.
        if (string.IsNullOrEmpty(rotation) || rotation == "0" || rotation == "-1")
            return Vector3.zero;

        string[] str = rotation.Split(',');
        // Only exactly three comma-separated numbers are used, for example "10,0,-5" gives (10, 0,
        // -5). Any other count falls through to zero. float.Parse throws on text that is not a
        // number.
        if (str.Length == 3)
            return new Vector3(float.Parse(str[0]), float.Parse(str[1]), float.Parse(str[2]));

        return Vector3.zero;
    }

    /// <summary>
    /// 发送世界BOSS的坐标信息
    /// </summary>
    void SendPositionMessage()
    {
        // Without a boss record there is no worldBossId to ask about, so no request is sent.
        if (BossInfo != null)
            GameSendMsg.C2SGetWorldPossPositionAndBlood(BossInfo.worldBossId);
    }

    /// <summary>
    /// 世界BOSS的状态
    /// </summary>
    void SetWorldBossState()
    {
        // The boss name and weakness come from translation keys in the config row, while the
        // headings come from fixed text IDs.
        TitleLab.text = ExlDataMgr.GetTranslation(BossLine.GetRowField(ExlField_WorldBoss.BossName).ToString());

        RankTitleLabel.text = ExlDataMgr.GetText(2000371);

        KillRewardLabel.text = ExlDataMgr.GetText(2000363);

        CommonRewardLabel.text = ExlDataMgr.GetText(2000364);

        WeakTitle.text = ExlDataMgr.GetText(2000365);

        WeakTips.text = ExlDataMgr.GetTranslation(BossLine.GetRowField(ExlField_WorldBoss.BossWeak).ToString());

        // The backdrop is shown only when the panel was not opened with a map point.
        BlackBack.SetActive(!FromWorld);

        // The killer fields and the escape notice are cleared before the state branch, so that
        // only the current state's branch can turn them back on.
        KillName.text = string.Empty;
        Killer.text = string.Empty;
        EscapeLabel.gameObject.SetActive(false);

        // Four separate ifs are used, so a state outside these four leaves the labels as cleared
        // above and starts no countdown.
        if (Bossstate == BossState.UnStart)//未开始
        {
            LoactionNum.text = string.Empty;
            LoactionLabel.text = string.Empty;
            // Both UnStart and Active start the countdown, but SetTime ignores the call while one
            // is already running, so repeated refreshes do not stack coroutines.
            StartCoroutine(SetTime());
            
            StartObj.SetActive(false);
            HistroyObj.SetActive(true);
        }
        if (Bossstate == BossState.Active)//已经开始
        {
            StartCoroutine(SetTime());

            StartObj.SetActive(true);
            HistroyObj.SetActive(false);
        }
        if (Bossstate == BossState.Dead)//已经死亡
        {
            LoactionNum.text = string.Empty;
            LoactionLabel.text = string.Empty;
            TimeLabel.text = string.Empty;
            TimeLab.text = string.Empty;

            Killer.text = ExlDataMgr.GetText(2000369);//"击杀者";
            // The Dead branch reads BossInfo directly, so it expects a boss record to be present
            // whenever the state is Dead.
            KillName.text = BossInfo.killerName;
            StartObj.SetActive(true);
            HistroyObj.SetActive(false);
        }
        if (Bossstate == BossState.Escape)//游走状态
        {
            TimeLabel.text = string.Empty;
            TimeLab.text = string.Empty;
            LoactionNum.text = string.Empty;
            LoactionLabel.text = string.Empty;
            EscapeLabel.gameObject.SetActive(true);
            EscapeLabel.text = ExlDataMgr.GetText(2000375);//"该世界BOSS已经逃遁！";
            StartObj.SetActive(true);
            HistroyObj.SetActive(false);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator SetTime()
    {

        // TimeSetted is true from the first frame until the loop ends, so a second StartCoroutine
        // call returns at once and adds no countdown.
        if (!TimeSetted)//防止出现多个倒计时协程同时执行
        {
            TimeSetted = true;

            // The prefix is fixed once when the countdown starts. It is wrapped in the NGUI colour
            // tag held in BlackBlue and closed with "[-]", and it does not change if the state
            // changes partway through.
            string temp = string.Empty;
            if (Bossstate == BossState.UnStart)
            {
                temp = BlackBlue + ExlDataMgr.GetText(2000357) + ":" + "[-]";
            }
            if (Bossstate == BossState.Active)
            {
                temp = BlackBlue + ExlDataMgr.GetText(2000358) + ":" + "[-]";
            }
            if (Bossstate == BossState.Dead)
            {
                temp = BlackBlue + ExlDataMgr.GetText(2000360) + ":" + "[-]";
            }
            if (Bossstate == BossState.Escape)
            {
                temp = BlackBlue + ExlDataMgr.GetText(2000359) + ":" + "[-]";
            }

            // LeftTime is read fresh each frame, so when UpdateWorldBossUI writes a new end time,
            // the running loop continues from the new value.
            while (LeftTime >= 0)
            {
                // Bossstate is also checked each frame, so a boss that dies or escapes during the
                // countdown has its time labels blanked while the loop keeps counting down.
                if (Bossstate == BossState.Escape || Bossstate == BossState.Dead)
                {
                    TimeLabel.text = string.Empty;
                    TimeLab.text = string.Empty;
                }
                else
                {
                    TimeLab.text = temp;
                    // The seconds are truncated to an int before formatting, so for example 59.8
                    // is shown as 59.
                    TimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)LeftTime);
                }
                // RealTime.deltaTime is subtracted once per frame, and the loop ends on the first
                // frame on which LeftTime drops below zero.
                LeftTime -= RealTime.deltaTime;
                yield return 0;
            }

            // The flag is cleared here so that a later SetWorldBossState call can start a new
            // countdown.
            TimeSetted = false;

            // For a dead or escaped boss, the window closes itself once its timer runs out.
            if (Bossstate == BossState.Dead ||
                Bossstate == BossState.Escape)//boss都死亡或逃跑了，倒计时后关闭UI
            {
                WorldUIMain.Instance.CloseWindowsBase();
            }
        }
    }

    /// <summary>
    /// 设置Boss血量的slider
    /// </summary>
    void SetBlood()
    {
        // Without a server record, the HP comes from the boss HP table and the bar is shown as
        // full.
        int maxhp = ExlField_BossHP.GetBossAllHP((int)BossLine.GetRowField(ExlField_WorldBoss.BossID));

        int nowhp = maxhp;
        if (BossInfo != null)
        {
            maxhp = BossInfo.max_hp;
            // Example: max_hp 1000 and lost_hp 250 give 750, shown as "750/1000", a slider value
            // of 0.75 and "75%".
            nowhp = BossInfo.max_hp - BossInfo.lost_hp;
        }

        // A negative lost_hp would make the current HP larger than the maximum, so it is capped at
        // the maximum.
        if (nowhp > maxhp)
            nowhp = maxhp;

        BloodNums.text = nowhp + "/" + maxhp;

        if (maxhp != 0)
        {
            // The float cast avoids integer division, and the percentage is truncated, so 0.999
            // shows as 99%.
            BloodSlider.value = nowhp / (float)maxhp;
            BloodProgress.text = ExlDataMgr.GetText(2000362) + (int)(BloodSlider.value * 100) + "%";
        }
        else
        {
            // A maximum of zero leaves the slider empty but still prints 100%, which avoids a
            // division by zero.
            BloodSlider.value = 0;
            BloodProgress.text = ExlDataMgr.GetText(2000362) + "100%";
        }
    }

    /// <summary>
    /// 设置Boss本体
    /// </summary>
    /// <param name="path"></param>
    /// <param name="rotation"></param>
    /// <param name="scale"></param>
    /// <param name="xy"></param>
    void SetChild(string path, string rotation, float scale, string xy)
    {

        // Only one boss model is active at a time. The previous one is hidden rather than
        // destroyed, so it can be reused.
        if (TempBoss != null && TempBoss.activeSelf)
            TempBoss.SetActive(false);


        // A model already built for this path is simply reactivated, and the scale, rotation,
        // position and materials set when it was first created stay as they were.
        if (BossDic.ContainsKey(path))
        {
            BossDic[path].SetActive(true);
            TempBoss = BossDic[path];
        }
        else
        {

            GameObject AssetObj = GameAssetCache.LoadPrefab(path) as GameObject;
            if (AssetObj != null)
            {
                // The prefab is added as a child of BossParent, so it inherits the effect rotation
                // set in InitWorldBossUI.
                TempBoss = NGUITools.AddChild(BossParent, AssetObj);
                TempBoss.transform.localScale = new Vector3(scale, scale, scale);

                // Rotation needs exactly three comma-separated numbers and XY_2 exactly two. Other
                // counts leave the prefab's own values in place.
                string[] rot = rotation.Split(',');
                if (rot.Length == 3)
                    TempBoss.transform.localEulerAngles = new Vector3(float.Parse(rot[0]), float.Parse(rot[1]), float.Parse(rot[2]));

                string[] xys = xy.Split(',');
                if (xys.Length == 2)
                    TempBoss.transform.localPosition = new Vector3(float.Parse(xys[0]), float.Parse(xys[1]), 0);

                // Models are cached by prefab path, so each path is loaded and added to BossParent
                // at most once over the panel's lifetime.
                if (!BossDic.ContainsKey(path))
                    BossDic.Add(path, TempBoss);

                //开始设置材质球
                SkinnedMeshRenderer skin = GetComponentInChild<SkinnedMeshRenderer>(TempBoss);
                if (skin != null)
                {
                    // MeshRendererRes names the folder that holds the UI variants of the model's
                    // materials.
                    string res = BossLine.GetRowField(ExlField_WorldBoss.MeshRendererRes).ToString();

                    bool IsChange = false;
                    // The array starts as a copy of the current materials, so any slot without a
                    // "_ui" variant keeps its original material.
                    Material[] Mats = new Material[skin.materials.Length];
                    for (int i = 0; i < skin.materials.Length; ++i)
                    {
                        Mats[i] = skin.materials[i];

                        if (skin.materials[i] != null)
                        {
                            string ResName = skin.materials[i].name;
                            // Only the text before the first space is kept, so a name such as
                            // "Body (Instance)" becomes "Body", and the file "<res>/Body_ui" is
                            // loaded.
                            string[] streN = ResName.Split(' ');
                            if (streN.Length > 0)
                                ResName = streN[0];

                            Material mat = GameAssetCache.LoadMaterial(res + "/" + ResName + "_ui");
                            if (mat != null)
                            {
                                Mats[i] = mat;
                                IsChange = true;
                                continue;
                            }
                        }

                    }
                    // The materials are only assigned back when at least one slot was replaced.
                    if (IsChange)
                        skin.materials = Mats;

                }
            }
        }
    }

    /// <summary>
    /// 设置奖励
    /// </summary>
    void SetReward()
    {
        // The kill rewards come from a variable-length list in the reward table, while the common
        // rewards always use three slots.
        SetKillReward(KillRewardParent, KillRewardList);
        SetCommonReward(CommonRewardParent, CommonRewardList, 3);
    }

    /// <summary>
    /// 由于是世界内，SV被拉伸时才会进行的动态回调;
    /// </summary>
    /// <param name="WorldBossInfo"></param>
    void InitWorldBoss(S2CBossPoint WorldBossInfo)
    {
        // Point events that arrive before InitWorldBossUI has supplied a boss record are ignored.
        if (BossInfo == null) return;

        // The coordinates from the event are only used when the panel was opened without a map
        // point, so a point passed by the world map is not overwritten.
        if (!FromWorld)
            InitWorldBoss(WorldBossInfo.bossPoint);

        // The event's boss record replaces the stored one before the HP bar and state are redrawn
        // from it.
        BossInfo = WorldBossInfo.worldBoss;

        SetBlood();
        SetWorldBossState();

        // The player's own row is filled from the rank data carried in the event, even before the
        // drawer has been opened.
        SetMyRank(WorldBossInfo.selfRank, WorldBossInfo.selfData);
        
    }

    /// <summary>
    /// 设置坐标
    /// </summary>
    /// <param name="point"></param>
    void InitWorldBoss(PBPoint point)
    {

        // Coordinates are only shown for an active boss. LocationUnit keeps its last value here,
        // but ClickLocation also checks the state.
        if (BossInfo == null || (Bossstate != BossState.Active))
        {
            LoactionNum.text = string.Empty;
            return;
        }

        // The land point is converted to a world unit, which is kept for ClickLocation, and then
        // to view coordinates for the underlined "[u]X:.. Y:..[/u]" link text.
        LocationUnit = World.TransformLandToUnit(point.x, point.y);
        WorldUnit ViewUnit = World.TransformUnitToViewUnit(LocationUnit.x, LocationUnit.y);

        LoactionNum.text = "[u]X:" + ViewUnit.x + " Y:" + ViewUnit.y + "[/u]";
        LoactionLabel.text = ExlDataMgr.GetText(1106);
    }

    /// <summary>
    /// 更新世界BOSS的状态信息
    /// </summary>
    /// <param name="info"></param>
    void UpdateWorldBossInfo(PBWorldBoss info)
    {

        // The update is taken if its gdId matches this config row's ID, or if its worldBossId
        // matches the boss already shown, so updates for other bosses are ignored.
        if (BossLine != null && ((int)BossLine.GetRowField(ExlField_WorldBoss.ID) == info.gdId))
            BossInfo = info;

        if (BossInfo != null && BossInfo.worldBossId == info.worldBossId)
            BossInfo = info;

        if (BossInfo != null)
            UpdateWorldBossUI();

        // If no coordinates are shown yet and the update says the boss is now active, position and
        // HP are requested again.
        if (LoactionNum.text == string.Empty && info.state == (int)(BossState.Active) && BossInfo != null)
            GameSendMsg.C2SGetWorldPossPositionAndBlood(BossInfo.worldBossId);
    }

    /// <summary>
    /// 根据信息设置世界BOSS的状态信息
    /// </summary>
    void UpdateWorldBossUI()
    {
        if (BossInfo != null)
        {
            Bossstate = (BossState)BossInfo.state;
            // The remaining time is the end time minus the server clock in whole seconds. For
            // example, an endTime 600 above the current server second gives 600, which a running
            // SetTime loop then counts down from.
            LeftTime = BossInfo.endTime - (int)(Game.GetServerTimeMilliseconds() / 1000);
        }


        // Unlike InitWorldBossUI, this refresh does not rotate the effect parent or send a
        // position request.
        if (BossLine != null)
        {
            SetWorldBossState();

            SetBlood();

            float Scale = (float)BossLine.GetRowField(ExlField_WorldBoss.Zoom);
            SetChild(BossLine.GetRowField(ExlField_WorldBoss.BossResources).ToString(), 
                     BossLine.GetRowField(ExlField_WorldBoss.Rotation).ToString(), Scale, 
                     BossLine.GetRowField(ExlField_WorldBoss.XY_2).ToString());

            SetReward();
        }

        // A state update hides all ranking rows, and they reappear only with the next ranking
        // event for this boss.
        SetAllDamageListFalse();

    }

    /// <summary>
    /// 设置自己的排名
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="info"></param>
    void SetMyRank(int rank, PBRanker info)
    {
        // With no own rank data, the player's city name is shown, prefixed by "(tag)" when they
        // are in an alliance, with damage "0" and rank 100001.
        if (info == null)
        {
            MyDamageItem.gameObject.SetActive(true);

            string RoleName = Singleton<Game>.Instance.ClientRoleInfo.city_name;

            if (Game.AlliancesMgr.AllianceState)
                RoleName = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Singleton<Game>.Instance.ClientRoleInfo.city_name;

            MyDamageItem.InitWorldBossDamageItem(RoleName,"0",100001,true);

        }
        else
        {
            MyDamageItem.gameObject.SetActive(true);

            string RoleName = "(" + info.aliance_tag + ")" + info.role_name;

            // An empty alliance tag drops the parentheses, so the row shows just the role name
            // rather than "()name".
            if (info.aliance_tag == string.Empty)
                RoleName = info.role_name;

            MyDamageItem.InitWorldBossDamageItem(RoleName, info.value.ToString(), rank, true);
        }
    }

    /// <summary>
    /// 设置世界BOSS伤害排名信息
    /// </summary>
    /// <param name="info"></param>
    void InitDamageRanking(S2CCommonRanking info)
    {

        // Rankings are dropped until a boss record exists, and also when the event's eventId is
        // for a different boss.
        if (BossInfo == null)
            return;

        if (BossInfo.worldBossId != info.eventId)
            return;


        // When the boss is active, arrival of a ranking switches from the history view to the
        // current-boss view.
        if (Bossstate == BossState.Active)
        {
            StartObj.SetActive(true);
            HistroyObj.SetActive(false);
        }

        // The sub-header is created once from the same row prefab at y -45, above the first entry,
        // and is reused afterwards.
        if (DamageSubHead == null)
        {
            DamageSubHead = NGUITools.AddChild(DamageParent.gameObject, DamagePrefab);
            DamageSubHead.transform.localPosition = new Vector3(0, -45, 0);
        }
        else
            DamageSubHead.SetActive(true);

        //设置标题：排名 玩家名 伤害总值
        WorldBossDamageItem SubHead = DamageSubHead.GetComponent<WorldBossDamageItem>();
        SubHead.InitWorldBossDamageTitle(ExlDataMgr.GetText(2000372), ExlDataMgr.GetText(2000373), ExlDataMgr.GetText(2000374));

        // The own-row target is searched for again in every ranking, so if the player has dropped
        // out of the list, Update stops following.
        DamageTarget = null;


        // Rows are reused by index and created only when the list is longer than before. Surplus
        // rows from an earlier, longer ranking stay as they were.
        for (int i = 0; i < info.ranking.Count; ++i)
        {
            string RoleName = "(" + info.ranking[i].aliance_tag + ")" + info.ranking[i].role_name;

            if (info.ranking[i].aliance_tag == string.Empty)
                RoleName = info.ranking[i].role_name;

            string damageNum = info.ranking[i].value.ToString();

            bool IsMe = false;
            // The player's own entry is found by comparing role_id with the logged-in role.
            if (info.ranking[i].role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                IsMe = true;

            if (i < DamageList.Count)
            {
                if (!DamageList[i].gameObject.activeSelf)
                    DamageList[i].gameObject.SetActive(true);

                DamageList[i].InitWorldBossDamageItem(RoleName, damageNum, i + 1, IsMe);

                if (IsMe)
                {
                    MyDamageItem.InitWorldBossDamageItem(RoleName, damageNum, i + 1, IsMe);
                    DamageTarget = DamageList[i].gameObject;
                }

            }
            else
            {
                GameObject tempObj = NGUITools.AddChild(DamageParent.gameObject, DamagePrefab);
                // Rows are 50 units apart, starting below the sub-header. For example, i = 0 gives
                // y -95 and i = 2 gives y -195.
                tempObj.transform.localPosition = new Vector3(0, -i * 50 - 95, 0);
                WorldBossDamageItem damageitem = tempObj.GetComponent<WorldBossDamageItem>();

                damageitem.InitWorldBossDamageItem(RoleName, damageNum, i + 1, IsMe);

                DamageList.Add(damageitem);

                if (IsMe)
                {
                    MyDamageItem.InitWorldBossDamageItem(RoleName, damageNum, i + 1, IsMe);
                    DamageTarget = damageitem.gameObject;
                }
            }
        }


        // SetMyRank runs last, so the own row ends up showing selfRank and selfData even if the
        // loop already filled it from the list.
        SetMyRank(info.selfRank, info.selfData);

    }

    /// <summary>
    /// 设置 斩杀目标奖励
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="ItemList"></param>
    void SetKillReward(GameObject Parent, List<ItemChestList> ItemList)
    {
        // Both fields are '|'-separated lists read in parallel, for example IDs "101|102" with
        // counts "5|10" make two items. The code expects the same number of entries in both, and
        // every entry must parse as an int.
        GameObject AssetObj = GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossItemPrefab") as GameObject;

        if (AssetObj == null)
            return;

        int BossID = (int)BossLine.GetRowField(ExlField_WorldBoss.BossID);
        ExlRow rewardexlrow = ExlField_BOSSReward.GetRewardLineByBossID(BossID);

        string StrRewardID = rewardexlrow.GetRowField(ExlField_BOSSReward.Kill_ID).ToString();
        string StrRewardNum = rewardexlrow.GetRowField(ExlField_BOSSReward.Kill_NUM).ToString();

        string[] RewardIDs = StrRewardID.Split('|');
        string[] RewardNums = StrRewardNum.Split('|');

        for (int i = 0; i < RewardIDs.Length; ++i)
        {
            // Existing slots are reused by index, and a new slot is added from the item prefab
            // only when there are more rewards than slots.
            if (i < ItemList.Count)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].InitItemForWorldBoss(int.Parse(RewardIDs[i]), int.Parse(RewardNums[i]));
            }
            else
            {
                GameObject tempObj = NGUITools.AddChild(Parent, AssetObj);
                ItemChestList itemlist = tempObj.GetComponent<ItemChestList>();
                itemlist.InitItemForWorldBoss(int.Parse(RewardIDs[i]), int.Parse(RewardNums[i]));
                ItemList.Add(itemlist);
            }

        }

        // 隐藏多余项
        for (int i = RewardIDs.Length; i < ItemList.Count; ++i)
        {
            // Slots beyond the current reward count are hidden, not destroyed, so they can be
            // reused for a boss with more rewards.
            if (ItemList[i] != null && ItemList[i].gameObject.activeSelf)
                ItemList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏所有排名条目
    /// </summary>
    void SetAllDamageListFalse()
    {
        // Rows are only deactivated, and DamageList keeps them, so InitDamageRanking can reuse
        // them.
        for (int i = 0; i < DamageList.Count; ++i)
        {
            DamageList[i].gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// 设置 普通奖励
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="ItemList"></param>
    void SetCommonReward(GameObject Parent, List<ItemChestList> ItemList, int needadd)
    {
        GameObject AssetObj = GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossItemPrefab") as GameObject;

        if (AssetObj == null)
            return;

        ItemChestList itemlist = null;

        // needadd sets the number of slots. The switch only covers indices 0 to 2, so any higher
        // slot would be shown with ID 0 and count 0.
        for (int i = 0; i < needadd; ++i)
        {
            if (i < ItemList.Count)
            {
                itemlist = ItemList[i];
                itemlist.gameObject.SetActive(true);
            }
            else
            {
                GameObject tempObj = NGUITools.AddChild(Parent, AssetObj);

                itemlist = tempObj.GetComponent<ItemChestList>();

                ItemList.Add(itemlist);
            }

            int ItemID = 0;
            int ItemNum = 0;

            // The boss's reward row is looked up again on every iteration. It is the same row for
            // all slots.
            int BossID = (int)BossLine.GetRowField(ExlField_WorldBoss.BossID);
            ExlRow rewardexlrow = ExlField_BOSSReward.GetRewardLineByBossID(BossID);

            switch (i)
            {
                case 0:
                    {
                        ItemID = (int)rewardexlrow.GetRowField(ExlField_BOSSReward.Hit_ID_1);
                        ItemNum = (int)rewardexlrow.GetRowField(ExlField_BOSSReward.Hit_NUM_1);
                    }
                    break;
                case 1:
                    {
                        ItemID = (int)rewardexlrow.GetRowField(ExlField_BOSSReward.Hit_ID_2);
                        ItemNum = (int)rewardexlrow.GetRowField(ExlField_BOSSReward.Hit_NUM_2);
                    }
                    break;
                case 2:
                    {
                        ItemID = (int)rewardexlrow.GetRowField(ExlField_BOSSReward.Hit_ID_3);
                        // The third common reward has no count column and is always shown with a
                        // count of 1.
                        ItemNum = 1;
                    }
                    break;
            }

            itemlist.InitItemForWorldBoss(ItemID, ItemNum);
        }

        // 隐藏多余项
        for (int i = needadd; i < ItemList.Count; ++i)
        {
            if (ItemList[i] != null && ItemList[i].gameObject.activeSelf)
                ItemList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// 点击文字显示boss的位置
    /// </summary>
    public void ClickLocation()
    {
        // Nothing happens unless a positive map unit was stored and the boss is currently active.
        if (LocationUnit.x <= 0 || LocationUnit.y <= 0)
            return;

        if (Bossstate != BossState.Active)
            return;

        // All panels are closed, and the scene is switched to the world map if needed, before the
        // camera is moved to the boss.
        WorldUIMain.Instance.CloseAllUIPanel();

        if (!WorldUIMain.Instance.isInWorld)
            WorldUIMain.Instance.OnSceneChange(null);

        if (LocationUnit.x > 0 && LocationUnit.y > 0)
        {
            World.Instance.GotoPositionByUnit(LocationUnit.x, LocationUnit.y);
            // The water is repositioned to follow the camera after the jump.
            WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
        }
    }

    /// <summary>
    /// 点击查看世界Boss历史记录
    /// </summary>
    public void ClickHistroy()
    {
        if (BossLine != null)
        {
            // The history window is opened and then cast to WorldBossHistroyUI, so the prefab at
            // this path must carry that component.
            ComponentBase SmallUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldBoss/WorldBossHistroyUI", -600);

            WorldBossHistroyUI Histroy = (WorldBossHistroyUI)SmallUI;

            Histroy.InitWorldBossHistroyUI((int)BossLine.GetRowField(ExlField_WorldBoss.BossID));
        }
    }

    /// <summary>
    /// 点击文字，显示tips
    /// </summary>
    public void ClickTips()
    {
        ComponentBase SmallUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldBoss/WorldBossRankUI", -800);
        // Without a boss record, the rank window is opened with the id 1.
        if (BossInfo != null)
        {
            (SmallUI as WorldBossRankUI).InitWorldBossRankUI(BossInfo.gdId);
        }
        else
        {
            (SmallUI as WorldBossRankUI).InitWorldBossRankUI(1);
        }
    }

    /// <summary>
    /// 按动画控制器反转
    /// </summary>
    public void ClickTween()
    {
        // The ranking is requested only once per enable. SendMessage is reset in OnEnable, and the
        // reply arrives through InitDamageRanking.
        if (!SendMessage && BossInfo != null)
        {
            SendMessage = true;
            GameSendMsg.GetWorldBossRanking(BossInfo.worldBossId);
        }

        // Clicks are ignored while a slide is still playing, so the open flag and the tween
        // direction cannot get out of step.
        if (TweenPosition.enabled == true)
            return;

        TweenPosition.eventReceiver = gameObject;
        TweenPosition.callWhenFinished = "TweenFinish";

        // When closing, the own row is put back into its fixed slot and shown at once, because
        // Update stops moving it once OpenTween is false.
        OpenTween = !OpenTween;

        if (!OpenTween)
        {
            MyDamageItem.transform.localPosition = MyDamagePosition;
            MyDamageItem.gameObject.SetActive(true);
        }

        // Opening slides from y -810 up to -600, and closing reverses this. from and to are
        // swapped rather than played backwards, so PlayForward works in both directions.
        if (OpenTween)
        {
            TweenPosition.from = TPPosition1;
            TweenPosition.to = TPPosition2;
            TweenPosition.ResetToBeginning();
            TweenPosition.PlayForward();
        }
        else
        {
            TweenPosition.from = TPPosition2;
            TweenPosition.to = TPPosition1;
            TweenPosition.ResetToBeginning();
            TweenPosition.PlayForward();
        }
    }

    /// <summary>
    /// 动画完成回调
    /// </summary>
    void TweenFinish()
    {
        // The arrow is turned only once the slide has finished: 90 degrees when the drawer is open
        // and -90 when it is closed.
        TweenBtn.transform.localEulerAngles = (OpenTween) ? Rotation1 : Rotation2;
    }
}
