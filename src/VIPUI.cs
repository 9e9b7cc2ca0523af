/*
 * Drives the VIP panel. InitVIP fills the level label, points, next-login reward, remaining time
 * and progress slider from the role's VIP data. The first time, it also builds one VIPItem per
 * VIPLimit row, plus a matching mark on the slider. InitVIP2 repeats the refresh without building
 * anything; it runs whenever Game raises its VIP time, point or level events while the panel is
 * enabled. Centering the scroll list on an item fires ShowDetaiel, which alternates the two
 * VipDetailUI panels and slides them according to whether the new level is higher or lower than
 * the last one. ResetPosition runs 0.1 s after each refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPUI : ComponentBase {
    public GameObject TableOb;
    public GameObject Effect;
    public GameObject VIPEffect;
    public UIScrollView Scrollview;
    public UISlider slider;//进度条
    public UISprite SliderWigt;//进度条背景框
    public UITexture MyHeadImg;//我的头像
    public UILabel ThisLevelLabel;//当前的VIP等级
    public UILabel Remaintime;//VIP剩余时间
    public UILabel totalPoints;//当前VIP分数
    public UILabel NextLogin;//下次领取
    public UILabel currentStreak;//连续登陆时间
    public GameObject ItemParent;
    public  GameObject SilderParent;
    public UIButton AddPointBtn;
    public UILabel AddPointBtnLabel;
    public UILabel ActiveBtnLabel;
    public UICenterOnChild CenterOnChild;
    public VipDetailUI DetailUI1;
    public VipDetailUI DetailUI2;
    public UIScrollView ScoreSV;
    public CommonUITitleSmall uiTitle;


    /// <summary>
    /// Cleared by whichever of InitVIP or InitVIP2 runs first. Only InitVIP also schedules
    /// SetScroView.
    /// </summary>
    private bool FristInit = true; //稀疏化的表格之后编译器一直找不到scroll ratio 核心同步错误 关闭对象再打开解决
    /// <summary>
    /// Keyed by VIP level; level 0 is never added. InitVIP fills it once. It is then used to
    /// refresh items, to find the centered level and to step one level left or right.
    /// </summary>
    private Dictionary<int, VIPItem> vititemlist = new Dictionary<int,VIPItem>();
    private GameObject Item;
    private GameObject VipLevelMark;
    private double countdown;
    /// <summary>
    /// Ends up as the NeedPt of the last row read in the refresh loop, which ShowButton compares
    /// with the role's points.
    /// </summary>
    private int maxPoint;    //最高等级所需积分
    private int ThisLevel;
    private int OldLevel = 0;
    private string VIPStr = "VIP ";
    private int maxLevel;    //最高等级
    private static readonly int Height=130;
    private static readonly int Width=120;
    void Awake()
    {
        // Both run once when the object wakes. VIPStr changes only here, so the audit-service
        // prefix stays fixed for the panel's lifetime.
        HeadIconInit(Singleton<Game>.Instance.ClientRoleInfo.avatar);
        if (Singleton<Game>.Instance.IfInAuditService())
        {
            VIPStr = "会员 ";
        }
    }

    void InitAwake()
    {
        Effect.SetActive(false);
        if (Item == null)
        {
            // Both prefabs are loaded once and kept in fields for every later InitVIP.
            Item = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItem", false, true, true, null) as GameObject;
        }
        if (VipLevelMark == null)
        {
            VipLevelMark = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPLevelMark", false, true, true, null) as GameObject;
        }
    }
    /// <summary>
    /// Every subscription here has a matching removal in OnDisable. If one side is dropped,
    /// InitVIP2 keeps firing while the panel is hidden, or a second delegate is added on each
    /// enable.
    /// </summary>
    void OnEnable()
    {
        CenterOnChild.onFinished += ShowDetaiel;
        Singleton<Game>.Instance.VIPTime += InitVIP2;
        Singleton<Game>.Instance.VIPPoint += InitVIP2;
        Singleton<Game>.Instance.VIPLevel += InitVIP2;
        Singleton<Game>.Instance.ShowEffect += ShowEffect;
    }


    void OnDisable()
    {
        CenterOnChild.onFinished -= ShowDetaiel;
        Singleton<Game>.Instance.VIPTime -= InitVIP2;
        Singleton<Game>.Instance.VIPPoint -= InitVIP2;
        Singleton<Game>.Instance.VIPLevel -= InitVIP2;
        Singleton<Game>.Instance.ShowEffect -= ShowEffect;
    }

    //这个方法是个委托推修改特效
    void ShowEffect(bool ifshow)
    {
        if (Effect != null)
        {
            Effect.SetActive(ifshow);
        }
    }

    void Update()
    {
        ShowCountDown();
    }

    //头像初始化
    void HeadIconInit(string avatar)
    {
        // The bundled icon is set at once. The same key and the role's custom avatar are then
        // passed on to HeadImageDownAndLoadMgr.
        string avatarKey = "Textures/HeadIcons/" + avatar;
        MyHeadImg.mainTexture = GameAssetCache.LoadTexture(avatarKey);
        Game.HeadImageDownAndLoadMgr.SetImage(MyHeadImg, "Textures/HeadIcons/" + avatar,
            Singleton<Game>.Instance.ClientRoleInfo.avatarCustom);
    }

    //初始化VIP
    public void InitVIP()
    {
        // The last row of VIPLimit gives the highest level.
        ExlRow vipLimit = ExlDataMgr.VIPLimit.GetRowByIndex(ExlDataMgr.VIPLimit.GetRowCount() - 1);
        maxLevel = (int)vipLimit.GetRowField(ExlField_VIPLimit.VIP);
        // The background widens by 63 units per table row. The level marks below are also 63 units
        // apart (x = lv*63-348, so level 1 sits at -285).
        SliderWigt.width = (63 * ExlDataMgr.VIPLimit.GetRowCount())-103;
        if(FristInit)
        {
            FristInit = false;
            //因为打开前界面不会加载，所以需要等界面真正启动后调整
            ScoreSV.ResetClipping();
            Invoke("SetScroView", 0.10f);
        }

        InitAwake();
        ShowCountDown();
        uiTitle.Init(ExlDataMgr.GetText(2612),ExlField_StrategyId.GetUIToStrategyId("VIPUI"),true);
        int thisLevel = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        // Levels above 10 always use the plain "VIP" prefix with no space. Lower levels use
        // VIPStr.
        if (thisLevel > 10)
        {
            ThisLevelLabel.text = "VIP" + thisLevel;
        }
        else
        {
            ThisLevelLabel.text = VIPStr + thisLevel;
        }
        ShowNestLogin(thisLevel);
        int thisPoints = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
        totalPoints.text = string.Format(ExlDataMgr.GetText(2614), GameCoinUtil.ToQianFenHaoString(thisPoints));
        // ShowCountDown runs just above and again every frame, and it sets VIPEffect and
        // ActiveBtnLabel from the countdown. Its result therefore replaces this one on the next
        // Update.
        if (Game.VIPMgr.GetifActive())
        {
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
        else
        {
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }

        // Once ItemParent has children, the items already exist and later calls only refresh them.
        bool ifneedInit = true;
        if (ItemParent.transform.childCount != 0)
        {
            ifneedInit = false;
        }
        // Null rows are skipped. maxPoint ends as the NeedPt of the last non-null row.
        for (int i = 0; i <= ExlDataMgr.VIPLimit.GetRowCount(); i++)
        {
            ExlRow vipLimits = ExlDataMgr.VIPLimit.GetRowByIndex(i);
            if (vipLimits != null)
            {
                int lv = (int)vipLimits.GetRowField(ExlField_VIPLimit.VIP);
                int needPoint = (int)vipLimits.GetRowField(ExlField_VIPLimit.NeedPt);
                maxPoint = needPoint;
                // Level 0 gets neither an item nor a slider mark.
                if (lv != 0 && ifneedInit)
                {
                    GameObject item = NGUITools.AddChild(ItemParent, Item);
                    item.name = "VIP" + lv;
                    VIPItem vitem = item.GetComponent<VIPItem>();
                    vititemlist.Add(lv, vitem);
                    vitem.InitVIPItem(lv, thisLevel);
                    UIDragScrollView vs = item.GetComponent<UIDragScrollView>();
                    vs.scrollView = Scrollview;

                    GameObject itemMark = NGUITools.AddChild(SilderParent, VipLevelMark);
                    itemMark.transform.localPosition = new Vector3(lv * 63 - 348, -47, 0);
                    VIPLevelMark vm = itemMark.GetComponent<VIPLevelMark>();
                    vm.InitVIPLevelMark(lv, needPoint);
                }
                else if (lv != 0 && vititemlist.ContainsKey(lv))
                {
                    vititemlist[lv].InitVIPItem(lv, thisLevel);
                }
                // Each of the maxLevel-1 intervals takes an equal share of the slider. The share
                // is filled by how far the points lie between this level's NeedPt and the next
                // one's. Example: maxLevel 10, level 3, NeedPt 100 and 200, 150 points gives
                // 50/(100*9)=0.056 plus 2/9=0.222, so 0.278.
                if (lv != 0 && lv != maxLevel && thisLevel == lv)
                {
                    ExlRow currentLv_1 = ExlDataMgr.VIPLimit.GetRowByIndex(i + 1);
                    int needpoint_1 = (int)currentLv_1.GetRowField(ExlField_VIPLimit.NeedPt);
                    float width = (thisPoints - needPoint) / (float)((needpoint_1 - needPoint) * (maxLevel - 1));
                    slider.value = width + (thisLevel - 1) / (float)(maxLevel - 1);
                }
                else if (thisLevel == 0)
                {
                    slider.value = 0f;
                }
                else if (thisLevel == maxLevel)
                {
                    slider.value = 1f;
                }
            }
        }
        ShowButton();
        InitSV();
        Invoke("ResetPosition", 0.1f);//稀疏化的表格之后编译器一直找不到scroll ratio 核心同步错误 关闭对象再打开解决
    }

    /// <summary>
    /// Turning the score view off and on again makes it rebuild after the delayed Invoke.
    /// </summary>
    void SetScroView()
    {
        ScoreSV.gameObject.SetActive(false);
        ScoreSV.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same refresh as InitVIP, but it never creates items or marks. Levels without an entry in
    /// vititemlist are left as they are.
    /// </summary>
    void InitVIP2()
    {
        ExlRow vipLimit = ExlDataMgr.VIPLimit.GetRowByIndex(ExlDataMgr.VIPLimit.GetRowCount() - 1);
        maxLevel = (int)vipLimit.GetRowField(ExlField_VIPLimit.VIP);
        if (FristInit)
        {
            FristInit = false;
            ScoreSV.ResetClipping();//因为打开前界面不会加载，所以需要等界面真正启动后调整
        }
        ShowCountDown();
        int thisLevel = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        if (thisLevel > 10)
        {
            ThisLevelLabel.text = "VIP" + thisLevel;
        }
        else
        {
            ThisLevelLabel.text = VIPStr + thisLevel;
        }
        ShowNestLogin(thisLevel);
        int thisPoints = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
        totalPoints.text = string.Format(ExlDataMgr.GetText(2614), GameCoinUtil.ToQianFenHaoString(thisPoints));
        if (Game.VIPMgr.GetifActive())
        {
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
        else
        {
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        for (int i = 0; i <= ExlDataMgr.VIPLimit.GetRowCount(); i++)
        {
            ExlRow vipLimits = ExlDataMgr.VIPLimit.GetRowByIndex(i);
            if (vipLimits != null)
            {
                int lv = (int)vipLimits.GetRowField(ExlField_VIPLimit.VIP);
                int needPoint = (int)vipLimits.GetRowField(ExlField_VIPLimit.NeedPt);
                maxPoint = needPoint;
                if (vititemlist.ContainsKey(lv))
                {
                    vititemlist[lv].InitVIPItem(lv, thisLevel);
                }
                if (lv != 0 && lv != maxLevel && thisLevel == lv)
                {
                    ExlRow currentLv_1 = ExlDataMgr.VIPLimit.GetRowByIndex(i + 1);
                    int needpoint_1 = (int)currentLv_1.GetRowField(ExlField_VIPLimit.NeedPt);
                    // The divisor uses maxLevel-1, the same as InitVIP.
                    float width = (thisPoints - needPoint) / (float)((needpoint_1 - needPoint) * (maxLevel - 1));
                    slider.value = width + (thisLevel - 1) / (float)(maxLevel - 1);
                }
                else if (thisLevel == 0)
                {
                    slider.value = 0f;
                }
                else if (thisLevel == maxLevel)
                {
                    slider.value = 1f;
                }
            }
        }
        ShowButton();
        InitSV();
        Invoke("ResetPosition", 0.1f);//稀疏化的表格之后编译器一直找不到scroll ratio 核心同步错误 关闭对象再打开解决

    }

    /// <summary>
    /// Uses the role's current level, not the last centered one. If that level has no item, such as
    /// level 0, nothing happens.
    /// </summary>
    void ResetPosition()
    {
        int Level = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        if (vititemlist.ContainsKey(Level))
        {
            CenterOnChild.CenterOn(vititemlist[Level].transform);
        }
    }

    void ShowButton()
    {
        // The add-points button is disabled only when the points equal maxPoint exactly.
        if (Singleton<Game>.Instance.ClientRoleInfo.vip_point == maxPoint)
        {
            AddPointBtn.isEnabled = false;
            AddPointBtnLabel.color = Color.gray;
        }
        else
        {
            AddPointBtn.isEnabled = true;
            AddPointBtnLabel.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    void ShowCountDown()
    {
        // A countdown of zero or less shows the inactive text and hides VIPEffect. Otherwise the
        // remaining seconds are formatted and the effect is shown.
        countdown = Game.VIPMgr.CountDown;
        if (countdown <= 0)
        {
            Remaintime.text = ExlDataMgr.GetText(2613);
            Remaintime.effectStyle = UILabel.Effect.None;
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        else
        {
            Remaintime.effectStyle = UILabel.Effect.Outline;
            Remaintime.text = ((int)countdown).ToSmartTimeFormatString(); 
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
    }

    void ShowNestLogin(int thislevel)
    {
        // Starts at 0 and is overwritten only when a VIPPt row matches the given level.
        NextLogin.text = string.Format(ExlDataMgr.GetText(2614), "0");
        if (Singleton<Game>.Instance.RoleData[net_pb.RoleDataIndex.SERIES_LOGIN_DAY] == 1)//如果是第一天登陆，连续登陆天数从0开始计算，显示为“1”天
        {
            currentStreak.text = string.Format(ExlDataMgr.GetText(2615), Singleton<Game>.Instance.RoleData[net_pb.RoleDataIndex.SERIES_LOGIN_DAY]);
        }
        else
        {
            currentStreak.text = string.Format(ExlDataMgr.GetText(2616), Singleton<Game>.Instance.RoleData[net_pb.RoleDataIndex.SERIES_LOGIN_DAY]);
        }
        for (int i = 0; i <= ExlDataMgr.VIPPt.GetRowCount(); i++)
        {
            ExlRow VIPPt = ExlDataMgr.VIPPt.GetRowByIndex(i);
            if (VIPPt != null)
            {
                if ((int)VIPPt.GetRowField(ExlField_VIPPt.VIP) == thislevel)
                {
                    // Next login counts as the streak plus one, capped at the row's Day limit. The
                    // reward is BasePt + ExtraAdd*day plus the VIP boost. Example: BasePt 100,
                    // ExtraAdd 10, streak 2 and Day 5 give day 3, so 130 plus the boost.
                    long day = Singleton<Game>.Instance.RoleData[net_pb.RoleDataIndex.SERIES_LOGIN_DAY] + 1;
                    int maxday = (int)VIPPt.GetRowField(ExlField_VIPPt.Day);
                    if (day >= maxday)
                    {
                        day = maxday;
                    }
                    long nextTimeTotalPoints = (int)VIPPt.GetRowField(ExlField_VIPPt.BasePt) + (int)VIPPt.GetRowField(ExlField_VIPPt.ExtraAdd) * day;
                    int VipBoost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.VIP_EXPERT);
                    nextTimeTotalPoints += VipBoost;
                    string nextlogin = GameCoinUtil.ToQianFenHaoString(nextTimeTotalPoints);
                    NextLogin.text = string.Format(ExlDataMgr.GetText(2614), nextlogin);
                }
            }
        }
    }

    //最多显示两个详细面板
    public void ShowDetaiel()
    {
        // The centered object must carry a VIPItem. An OldLevel of 0 means no panel has been shown
        // yet, so the first centering fills DetailUI1 without any move.
        ThisLevel = CenterOnChild.centeredObject.GetComponent<VIPItem>().ThisLevel;
        if (OldLevel == 0)
        {
            OldLevel = ThisLevel;
            DetailUI1.ShowDetaiel(ThisLevel);
        }
        // A higher level slides the panels left and a lower one slides them right. The same level
        // only updates OldLevel.
        if (ThisLevel > OldLevel && OldLevel != 0)
        {
            MoveLeft(ThisLevel);
        }
        if (ThisLevel < OldLevel)
        {
            MoveRight(ThisLevel);
        }
        OldLevel = ThisLevel;
    }
    void MoveLeft(int level)
    {
        // DetailUI2 takes the new level when it is empty or sits off-center at 320 or more to
        // either side; otherwise DetailUI1 takes it. Move 4 brings the filled panel in from the
        // right, and Move 3 sends the other one off to the left.
        if (DetailUI2.DetailParent.transform.childCount == 0||
            (DetailUI2.transform.localPosition.x>=320) || (DetailUI2.transform.localPosition.x<= -320))//第一次的时候2可能已经在第一面板中
        {
            DetailUI2.ShowDetaiel(level);
            DetailUI2.Move(4);
            DetailUI1.Move(3);   
        }
        else
        {
            DetailUI1.ShowDetaiel(level);
            DetailUI2.Move(3);
            DetailUI1.Move(4);
        }
    }
    void MoveRight(int level)
    {
        // Mirrors MoveLeft. Move 1 brings the filled panel in from the left, and Move 2 sends the
        // centered one off to the right.
        if (DetailUI2.DetailParent.transform.childCount == 0||
            (DetailUI2.transform.localPosition.x>=320)||(DetailUI2.transform.localPosition.x<= -320))//第一次的时候2可能已经在第一面板中
        {
            DetailUI2.ShowDetaiel(level);
            DetailUI2.Move(1);
            DetailUI1.Move(2);
        }
        else
        {
            DetailUI1.ShowDetaiel(level);
            DetailUI2.Move(2);
            DetailUI1.Move(1);
        }
    }

    //点击左移
    public void ClickLeft()
    {
        // When no item is centered GetIndex returns -100. Neither neighbouring key exists then, so
        // the click does nothing.
        int level = GetIndex();
        if (vititemlist.ContainsKey(level - 1))
        {
            CenterOnChild.CenterOn(vititemlist[level - 1].transform);
        }
    }

    //点击右移
    public void ClickRight()
    {
        int level = GetIndex();
        if (vititemlist.ContainsKey(level + 1))
        {
            CenterOnChild.CenterOn(vititemlist[level + 1].transform);
        }
    }
    //返回当前等级
    int GetIndex()
    {
        // Checks the levels from 0 up to the child count of ItemParent and returns the one whose
        // item is centered.
        for (int i = 0; i <= ItemParent.transform.childCount; i++)
        {
            if (vititemlist.ContainsKey(i))
            {
               
                if(vititemlist[i].gameObject==CenterOnChild.centeredObject)
                {
                    return i;
                }
            }
        }
        return -100;
    }

    //点击头像
    public void PressIcon()
    {
        // The tip opens at a fixed offset while the icon is pressed, and RelaseIcon closes it on
        // release.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2654), base.gameObject,
            new Vector3(-250f, 240, 0f), false, true);
    }

    public void RelaseIcon()
    {
        DesTipMgr.CloseTip();
    }

    //获取VIP积分
    public void ClickGetPoint()
    {
        // If the window can't be opened the method just returns; otherwise the window is set to
        // the point-getting list.
        ComponentBase panel=WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if(panel==null)
        {
            return;
        }
        (panel as ItemCommon).InitItemCommon(ItemCommon.ItemArryType.GetPoint);
    }

    //激活
    public void ClickActive()
    {
        // Opens the same window as ClickGetPoint, set to the activation list instead.
        ComponentBase panel=WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if(panel==null)
        {
            return;
        }
        (panel as ItemCommon).InitItemCommon(ItemCommon.ItemArryType.Active);
    }
    void InitSV()
    {
        // ThisLevel here is the last level centered by ShowDetaiel, not the role's level. At 7 or
        // higher the score view scrolls to its far end; below that it scrolls to its start.
        if(ThisLevel>=7)
        {
            ScoreSV.SetDragAmount(1, 0, false);  
        }
        else
        {
            ScoreSV.SetDragAmount(0, 0, false);  
        }
    }
}
