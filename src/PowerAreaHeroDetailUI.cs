/*
 * Drives the hero detail panel. It copies a member list either from a building's members or from a
 * caller-supplied list, clamps the starting index, and renders the selected member's three
 * bonuses, stats, fuse state, appraise controls and clone button. One of two bottom-bar sets is
 * made current first, and every later bottom-bar update goes through curBottomBtn, so that choice
 * must precede InitHero. Left and right buttons step through memberlist, keeping the list UI in
 * sync when one is present. Buttons send fire, fuse, appraise and clone requests, and game events
 * subscribed while enabled refresh or close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using net_pb;

/// <summary>
/// Holds references to one bottom-bar layout; the detail UI keeps two instances and writes only to
/// the one chosen as current.
/// </summary>
public class PowerAreaHeroDetailBottomBtn : MonoBehaviour
{
    public UILabel FuseTips;        //融合提示(没有融合时才显示)
    public UIButton FuseBtn;        //融合按钮
    public UILabel FuseBtnLabel;        //融合按钮的Label
    public UITexture ResIcon;       //花费类型图标
    public UILabel CostRes;         //花费资源数
    public GameObject FuseBtns;     //同时显示融合和放逐按钮

    /*天赋攒值*/
    public GameObject ObjAppraiseNode;
    public GameObject ObjAppraiseBtn;
    public GameObject ObjGeniusCloneBtn;
    public GameObject AppAttribute;
    public GameObject AppAttributePre;
    public UILabel LabAppraiseNum;
    public UITexture TexAppraiseIcon;

}

/// <summary>
/// 势力区-武将详情
/// </summary>
public class PowerAreaHeroDetailUI : ComponentBase
{
    public UITexture HeroIcon;          //武将图标
    public UISprite HeroQualityRight;   //武将品质背景(右边)
    public UILabel HeroName;            //武将名字
    public UILabel HeroLevel;           //武将等级
    public UILabel HeroTalent;          //武将天赋
    public UILabel HeroOrigin;          //武将资质

    /*操作武将的Tips*/
    public GameObject TipsObj;
    public UILabel TipsName;            //武将名字
    public UILabel TipsAgent;           //操作说明，未使用
    public UILabel TipsDec;             //武将描述

    /*左右键与操作武将*/
    public UIButton LeftBtn;            //上一个武将按钮
    public UIButton RightBtn;           //下一个武将按钮

    public UIButton OptionBtn;          //操作武将按钮
    public UILabel OptionBtnLabel;      //操作按钮的label
    //只在校场中使用到-天赋卡片提示
    public UILabel TalentTips;

    

    /*武将加成*/
    public UISprite Bg;                 //整个背景
    public PowerAreaHeroDetailBottomBtn BottomBtns1;
    public PowerAreaHeroDetailBottomBtn BottomBtns2;
    /// <summary>
    /// Points at BottomBtns1 or BottomBtns2, whichever SetCurrentBottom1/2 last activated; it stays
    /// null until one of the Init methods runs.
    /// </summary>
    private PowerAreaHeroDetailBottomBtn curBottomBtn;

    /// <summary>
    /// InitBoost writes slots 0 to 2, so the array needs at least three entries.
    /// </summary>
    public PowerAreaHeroBuffer[] HeroBuffer;        //加成

    /// <summary>
    /// Set to null by InitAllBuildingHaveGenius; InitHero only pushes the selection to the list UI
    /// when it is set.
    /// </summary>
    private PowerAreaHeroUI HeroListUI;

    private int CurrentIndex;       //当前是第几个武将

    /// <summary>
    /// Set only by InitPowerAreaHeroDetailUI; the option label, option-button state, BulidId
    /// fallback and ClickFireBtn read it.
    /// </summary>
    private PBPeculiarBuildInfo BuildingInfo;
    /// <summary>
    /// Member last rendered by InitHero; the fuse, fire-member and appraise buttons act on it.
    /// </summary>
    private PBPeculiarMemberInfo MemberInfo;

    private int OptionState;        //操作状态 1：升级 2：派遣
    private int minlevel;           //使用融合的最低等级

    /// <summary>
    /// Entries the panel steps through; CurrentIndex indexes into it and is clamped to 0..Count-1
    /// on every Init.
    /// </summary>
    private List<PBPeculiarMemberInfo> memberlist = new List<PBPeculiarMemberInfo>();

    private int AppointIndex;

    /// <summary>
    /// NGUI colour tag prefixed to captions; each use closes it with "[-]" so only the caption is
    /// tinted.
    /// </summary>
    private string DackBlue = "[46717D]";
    /// <summary>
    /// 势力区-武将详情
    /// </summary>
    /// <param name="HeroListUI">势力区-武将列表</param>
    /// <param name="index">当前是第几个</param>
    /// <param name="BuildingInfo">建筑信息</param>
    /// <param name="OptionState">操作状态</param>
    /// <param name="AppointIndex">派遣位置</param>
    public void InitPowerAreaHeroDetailUI(PowerAreaHeroUI HeroListUI, int index, PBPeculiarBuildInfo BuildingInfo, int OptionState, int AppointIndex)
    {
        this.HeroListUI = HeroListUI;
        this.OptionState = OptionState;
        this.BuildingInfo = BuildingInfo;
        this.AppointIndex = AppointIndex;
        // Bottom set 1 is the default and is replaced by set 2 only when a building is given.
        SetCurrentBottom1();
        if(BuildingInfo != null)
        {
            SetCurrentBottom2();
            SetBgHeigth();
            if(OptionState == 1)
            {
                // For OptionState 1 the label depends on whether the building's upgradeId is 0.
                if (BuildingInfo.upgradeId == 0)
                {
                    OptionBtnLabel.text = ExlDataMgr.GetText(2000458);
                }
                else
                {
                    OptionBtnLabel.text = ExlDataMgr.GetText(4916);
                }
            }
            if(OptionState == 2)
            {
                //已派遣武将的建筑
                if(!Game.PowerAreaMgr.IfHaveAppoint(BuildingInfo, AppointIndex))
                {
                    OptionBtnLabel.text = ExlDataMgr.GetText(2000460);
                }
                else
                {
                    OptionBtnLabel.text = ExlDataMgr.GetText(4916);
                }
            }

            //武将数据初始化
            if (memberlist.Count != 0)
            {
                memberlist.Clear();
            }
            memberlist.AddRange(BuildingInfo.members);
        }
       
        CloseTips();

        //显示最左的武将
        this.CurrentIndex = index;
        // Clamp example: index 7 with 3 members becomes 2; with an empty list it becomes -1 and
        // then 0, and InitHero returns at once because 0 is not below Count.
        if (CurrentIndex >= memberlist.Count)
        { CurrentIndex = memberlist.Count - 1; }
        if (CurrentIndex < 0)
        { CurrentIndex = 0; }
        InitHero();
        // This path always shows the fuse buttons, whereas InitAllBuildingHaveGenius shows them
        // only when the FuseGenius module is open.
        SetFuseBtn(true);
    }
    public void InitAllBuildingHaveGenius(int index, List<PBPeculiarMemberInfo> geniuslist)
    {
        SetCurrentBottom1();
        HeroListUI = null;
        SetFuseBtn(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.FuseGenius));
        SetBgHeigth();
        CloseTips();
        //武将数据初始化
        if (memberlist.Count != 0)
        {
            memberlist.Clear();
        }
        memberlist.AddRange(geniuslist);
        //显示最左的武将
        this.CurrentIndex = index;
        if (CurrentIndex >= memberlist.Count)
        { CurrentIndex = memberlist.Count - 1; }
        if (CurrentIndex < 0)
        { CurrentIndex = 0; }
        InitHero();
    }
    void Awake()
    {

        // Fuse level threshold from config row 174 arg3, read once and checked by ClickFuseBtn;
        // int.Parse throws if the config text is not an integer.
        minlevel = int.Parse(ExlField_GameConfig.GetArg3(174));
    }
    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable, so a hidden panel receives
        // no events; new handlers need to be added and removed in pairs.
        Singleton<Game>.Instance.FireAPowerAreaHero += FireAHero;
        Singleton<Game>.Instance.AppointAPowerAreaHero += AppointAHero;
        Singleton<Game>.Instance.ExperienceAHero += ExperienceAhero;
        Singleton<Game>.Instance.PowerAreaUpdateItem += GetItems;

        //天赋攒值
        Singleton<Game>.Instance.EventAppraiseHero += EventAppraiseHero;
    }



    void OnDisable()
    {
        Singleton<Game>.Instance.FireAPowerAreaHero -= FireAHero;
        Singleton<Game>.Instance.AppointAPowerAreaHero -= AppointAHero;
        Singleton<Game>.Instance.ExperienceAHero -= ExperienceAhero;
        Singleton<Game>.Instance.PowerAreaUpdateItem -= GetItems;

        //天赋攒值
        Singleton<Game>.Instance.EventAppraiseHero -= EventAppraiseHero;
    }

    private void SetCurrentBottom1()
    {
        BottomBtns1.gameObject.SetActive(true);
        BottomBtns2.gameObject.SetActive(false);
        curBottomBtn = BottomBtns1;
    }

    private void SetCurrentBottom2()
    {
        BottomBtns1.gameObject.SetActive(false);
        BottomBtns2.gameObject.SetActive(true);
        curBottomBtn = BottomBtns2;
    }

    private void GetItems(S2CItemUpdate info)
    {
        // Any item update closes the detail window, whatever item changed.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    private void FireAHero()
    {
        if (BuildingInfo == null)
        {
            return;
        }

        // With no members left the panel closes; otherwise it rebuilds from BuildingInfo at the
        // same index, and the Init clamp pulls that index back if the list has shrunk (index 2
        // with 2 members left becomes 1).
        if (BuildingInfo.members.Count == 0)
        {
            ClickClose();
        }
        else
        {
            if (BuildingInfo != null)
            {
                InitPowerAreaHeroDetailUI(HeroListUI, CurrentIndex, BuildingInfo, OptionState, AppointIndex);
            }
        }
    }

    private void AppointAHero()
    {
        ClickClose();
    }

    private void ExperienceAhero()
    {
        ClickClose();
    }

    private void SetFuseBtn(bool visable)
    {
        // Toggles the fuse group of the current bottom set; when it is shown, the tip is filled
        // with the same config value Awake stores in minlevel.
        curBottomBtn.FuseBtns.SetActive(visable);

        //显示融合的提示说明
        if (visable)
        {
            int minlevel = int.Parse(ExlField_GameConfig.GetArg3(174));
            curBottomBtn.FuseTips.text = string.Format(ExlDataMgr.GetText(2001026), minlevel.ToString());
        }       
    }

    private void SetBgHeigth()
    {
        // Height is 744 while the current bottom set is active and 644 otherwise; callers run this
        // after SetCurrentBottom1/2 so it reads the set just chosen.
        Bg.height = curBottomBtn.gameObject.activeSelf ? 744 : 644;
    }


    public void ClickTips()
    {
        if (TipsObj != null && TipsObj.activeSelf == false)
        {
            TipsObj.SetActive(true);
        }
    }

    public void CloseTips()
    {
        if (TipsObj != null && TipsObj.activeSelf == true)
        {
            TipsObj.SetActive(false);
        }
    }

    //上一个武将
    public void ClickLeft()
    {
        if (CurrentIndex <= 0) return;
        CurrentIndex--;
        InitHero();
    }

    //下一个武将
    public void ClickRight()
    {
        // With an empty list Count - 1 is -1, so any index returns here.
        if (CurrentIndex >= memberlist.Count - 1) return;
        CurrentIndex++;
        InitHero();
    }

    private void SetLeftRightBtn()
    {
        // Each arrow hides at its end of the list, so a single member hides both.
        LeftBtn.gameObject.SetActive(CurrentIndex > 0);
        RightBtn.gameObject.SetActive(CurrentIndex < memberlist.Count - 1);
    }

    //通过列表初始化
    private void InitHero()
    {
        // Covers the empty list left by the clamp (CurrentIndex 0, Count 0).
        if (CurrentIndex >= memberlist.Count) return;
        SetLeftRightBtn();
        if (HeroListUI != null)
        {
            HeroListUI.SetCurrentHero(CurrentIndex);
        }

        // Order matters: InitialAppraiseInfo may hide the clone button, and InitGeniusCloneBtn,
        // running last, decides its final state from level and CloneID.
        InitBoost(memberlist[CurrentIndex]);
        InitHero(memberlist[CurrentIndex], false);

        InitialAppraiseInfo(memberlist[CurrentIndex]);
        InitGeniusCloneBtn(memberlist[CurrentIndex]);
    }

    //克隆入口
    private void InitGeniusCloneBtn(PBPeculiarMemberInfo currenthero)
    {
       
        // The clone button is left unchanged when the module is closed or function 28 is off.
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.GeniusClone) || ExlField_FunctionSwitch.IsOpenFunctionbyId(28) == false) 
        {
            return;
        }
        if (curBottomBtn.ObjGeniusCloneBtn == null)
        {
            return;
        }
        ExlRow ExlRowGenius = ExlDataMgr.Genius.GetRowById(currenthero.geniusId);
        int CloneID = (int)ExlRowGenius.GetRowField(ExlField_Genius.CloneID);
        // Reaching the level in config row 224 arg1 shows the appraise node with its other
        // children hidden and shows the clone button; below that level the clone button is hidden.
        if (currenthero.level >= int.Parse(ExlField_GameConfig.GetArg1(224)))
        {
            curBottomBtn.ObjAppraiseNode.SetActive(true);
            curBottomBtn.AppAttribute.SetActive(false);
            curBottomBtn.AppAttributePre.SetActive(false);
            curBottomBtn.ObjAppraiseBtn.SetActive(false);
            curBottomBtn.ObjGeniusCloneBtn.SetActive(true);
          
        }
        else
        {
            curBottomBtn.ObjGeniusCloneBtn.SetActive(false);
        }
        // CloneID -1 overrides the level check above and hides the button even when the level
        // qualifies.
        if (CloneID == -1)
        {
            curBottomBtn.ObjGeniusCloneBtn.SetActive(false);
            return;
        }
    }

    //初始化武将加成
    private void InitBoost(PBPeculiarMemberInfo currenthero)
    {
        ExlRow ExlRowGenius = ExlDataMgr.Genius.GetRowById(currenthero.geniusId);
        // With no genius row, all three buffers keep what they showed for the previous member.
        if (ExlRowGenius == null)
        {
            return;
        }

        // Slot n of the genius row (Res_n, BonusID_n, ValueID_n, Arg_n, ResQua_n) feeds
        // HeroBuffer[n-1], with the member's talent and level shared by all three; a slot whose
        // computed value is 0 hides itself.
        HeroBuffer[0].InitPowerAreaHeroBuffer(ExlRowGenius.GetRowField(ExlField_Genius.Res_1).ToString(), (int)ExlRowGenius.GetRowField(ExlField_Genius.BonusID_1),
            (int)ExlRowGenius.GetRowField(ExlField_Genius.ValueID_1), (int)currenthero.talent, currenthero.level, (float)ExlRowGenius.GetRowField(ExlField_Genius.Arg_1), (int)ExlRowGenius.GetRowField(ExlField_Genius.ResQua_1));


        HeroBuffer[1].InitPowerAreaHeroBuffer(ExlRowGenius.GetRowField(ExlField_Genius.Res_2).ToString(), (int)ExlRowGenius.GetRowField(ExlField_Genius.BonusID_2),
            (int)ExlRowGenius.GetRowField(ExlField_Genius.ValueID_2), (int)currenthero.talent, currenthero.level, (float)ExlRowGenius.GetRowField(ExlField_Genius.Arg_2), (int)ExlRowGenius.GetRowField(ExlField_Genius.ResQua_2));

        
        HeroBuffer[2].InitPowerAreaHeroBuffer(ExlRowGenius.GetRowField(ExlField_Genius.Res_3).ToString(), (int)ExlRowGenius.GetRowField(ExlField_Genius.BonusID_3),
            (int)ExlRowGenius.GetRowField(ExlField_Genius.ValueID_3), (int)currenthero.talent, currenthero.level, (float)ExlRowGenius.GetRowField(ExlField_Genius.Arg_3), (int)ExlRowGenius.GetRowField(ExlField_Genius.ResQua_3));
    }

    /// <summary>
    /// 初始化武将
    /// </summary>
    /// <param name="info"></param>
    private void InitHero(PBPeculiarMemberInfo info,bool isAppraise)
    {
        this.MemberInfo = info;
        MemberInfo.SetBulidId(info.BulidId);
        // A member with BulidId 0 takes the shown building's id, so fire and appraise requests
        // built from MemberInfo carry a building id.
        if (MemberInfo.BulidId == 0 && BuildingInfo != null)
        {
            MemberInfo.SetBulidId(BuildingInfo.buildId);
        }
        int level = info.level;

        // In preview mode (isAppraise true) fusing is always disabled, and the fuse tip is shown
        // instead.
        bool isEnablefuse = Game.PowerAreaMgr.CanFuseLevel(info.level) && !isAppraise;

        curBottomBtn.FuseBtn.isEnabled = isEnablefuse;
        if (isEnablefuse)
        {
            curBottomBtn.FuseTips.gameObject.SetActive(false);
        }
        else
        {
            curBottomBtn.FuseTips.gameObject.SetActive(true);
        }
        curBottomBtn.FuseBtnLabel.color = isEnablefuse ? Color.white : Color.gray;
        // Config row 175 gives an inclusive level range plus a value for the talent tip; with a
        // range of 5..10, a level 10 member shows the tip and a level 11 member does not.
        int minlevel = int.Parse(ExlField_GameConfig.GetArg1(175));
        int maxlevel = int.Parse(ExlField_GameConfig.GetArg2(175));
        if(level >= minlevel && level <= maxlevel)
        {
            int arg = int.Parse(ExlField_GameConfig.GetArg3(175));
            TalentTips.text = string.Format(ExlDataMgr.GetText(2000486),arg);
            TalentTips.gameObject.SetActive(true);
        }
        else
        {
            TalentTips.gameObject.SetActive(false);
        }
        int qualityId = ExlField_GeniusLevel.GetQuality(info.level, info.talent);
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]" + ExlField_Genius.GetGeniusInfoBYID(info.geniusId);
		HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + info.level;
        // Talent is rounded up here, so 3.2 shows as 4, while PowerAreaHeroItem truncates it to 3.
        HeroTalent.text = Math.Ceiling(info.talent).ToString();
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(qualityId);
        HeroQualityRight.color = Game.PowerAreaMgr.GetQualityColor(qualityId);
        ExlRow ExlRowGenius = ExlDataMgr.Genius.GetRowById(info.geniusId);
        // With no genius row, the name, icon, option button and cost keep their previous values.
        if (ExlRowGenius == null)
        {
            return;
        }
        HeroName.text = ExlDataMgr.GetTranslation(ExlRowGenius.GetRowField(ExlField_Genius.Name).ToString());
        TipsName.text = HeroName.text;
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(ExlRowGenius.GetRowField(ExlField_Genius.Head).ToString(), true, true, true, true, true);
        // The button starts disabled for any non-empty list; only the branch for OptionState other
        // than 1 re-enables it, and only for a member that is not appointed.
        if(memberlist.Count > 0)
        {
            OptionBtn.isEnabled = false;
        }
        else
        {
            return;
        }
        if (BuildingInfo != null)
        {
            if (OptionState == 1)
            {
                //当前选中的武将是要升级的
                if (BuildingInfo.upgradeId == memberlist[CurrentIndex].memberId)
                {
                    OptionBtn.isEnabled = false;
                }
            }
            else
            {
                if (!Game.PowerAreaMgr.IfAppointByGeniusId(BuildingInfo, memberlist[CurrentIndex].memberId))
                {
                    OptionBtn.isEnabled = true;
                }
            }
        }
        // Preview mode skips the cost refresh, so the cost shown stays that of the real member.
        if(!isAppraise)
        {
            Game.PowerAreaMgr.SetCostRes(MemberInfo, curBottomBtn.ResIcon, curBottomBtn.CostRes);
        }      
    }

    /// <summary>
    /// 攒值key
    /// </summary>
    /// <param name="info"></param>
    private void InitialAppraiseInfo(PBPeculiarMemberInfo info)
    {
        // When the member can be appraised, the node shows either the preview-attribute button
        // (IsAppraise true) or the appraise button with its cost; the clone button hidden here may
        // be shown again by InitGeniusCloneBtn.
        bool canappraise = Game.PowerAreaMgr.CanAppraise(info);
        if(canappraise)
        {
            curBottomBtn.ObjAppraiseNode.SetActive(true);
            curBottomBtn.AppAttribute.SetActive(false);
            curBottomBtn.AppAttributePre.SetActive(false);
            curBottomBtn.ObjAppraiseBtn.SetActive(false);
            if(curBottomBtn.ObjGeniusCloneBtn != null)
            {
                curBottomBtn.ObjGeniusCloneBtn.SetActive(false);
            }
            if (Game.PowerAreaMgr.IsAppraise(info))
            {
                curBottomBtn.AppAttributePre.SetActive(true);
            }
            else
            {
                curBottomBtn.ObjAppraiseBtn.SetActive(true);
                Game.PowerAreaMgr.SetCostResAppraise(curBottomBtn.TexAppraiseIcon, curBottomBtn.LabAppraiseNum);
            } 
        }
        else
        {
            curBottomBtn.ObjAppraiseNode.SetActive(false);
        }
    }

    /// <summary>
    /// 攒值操作成功后，刷新面板
    /// </summary>
    /// <param name="info"></param>
    private void EventAppraiseHero(PBPeculiarMemberInfo info)
    {
        if (info == null) 
        {
            return;
        }
        // Redraws the currently selected member, not necessarily the one in info; info only gates
        // on null.
        InitHero();
    }
    #region SlotMethod

    //点击关闭按钮
    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    //点击武将替换按钮
    public void ClickReplaceBtn()
    {
        HeroListUI.ClickReplaceBtn();
    }

    //融合按钮
    public void ClickFuseBtn()
    {
        if (MemberInfo != null)
        { 
            // Below the threshold a message is pushed and nothing opens; otherwise this window
            // closes before the fuse window opens with the same member.
            if (MemberInfo.level < minlevel)
            { 
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127138);
                return; 
            }
                
            WorldUIMain.Instance.CloseWindowsBase(null);
            var ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaFuseUI");
            PowerAreaFuseUI PowerHeroUI = (PowerAreaFuseUI)ui;
            PowerHeroUI.InitPowerAreaFuseUI(MemberInfo);
        }
    }

    //升级面板-放逐按钮
    public void ClickFireBtn()
    {
        // Firing is refused while the member is the upgrade target still below buildLevel, or
        // while it is appointed; an upgrade target at level 4 in a level 6 building is refused,
        // and at level 6 it passes.
        if (( BuildingInfo.members[CurrentIndex].memberId == BuildingInfo.upgradeId && BuildingInfo.members[CurrentIndex].level < BuildingInfo.buildLevel)
            || Game.PowerAreaMgr.IfAppointByGeniusId(BuildingInfo, BuildingInfo.members[CurrentIndex].memberId))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127069);
            return;
        }

        int currentLevel = BuildingInfo.members[CurrentIndex].level;
        double currentTalent = BuildingInfo.members[CurrentIndex].talent;
        int quality = ExlField_GeniusLevel.GetQuality(currentLevel, currentTalent);

        int lowlevel = int.Parse(ExlField_GameConfig.GetArg1(174));
        int highlevel = int.Parse(ExlField_GameConfig.GetArg2(174));
        // Members at or below config row 174 arg1, or whose quality reaches arg2, need a
        // confirmation first; the rest are fired at once behind a 3-second loading overlay. With
        // arg1 at 5, a level 5 member gets the first dialog.
        if (currentLevel <= lowlevel)
        {
            MessageCase confirmFire = new MessageCase();
            confirmFire.Show(ExlDataMgr.GetText(2000479), WorldUIMain.Instance.CenterCityUI,
                obj => ConfirmFireBtn(BuildingInfo.members[CurrentIndex]));
            return;
        }

        if (quality >= highlevel)
        {
            MessageCase confirmFire = new MessageCase();
            confirmFire.Show(ExlDataMgr.GetText(2000480), WorldUIMain.Instance.CenterCityUI,
                obj => ConfirmFireBtn(BuildingInfo.members[CurrentIndex]));
            return;
        }

        LittleLoading.Open(3f);
        GameSendMsg.C2SFireHero(BuildingInfo.buildId, BuildingInfo.members[CurrentIndex].memberId);
    }

    //校场中的放逐
    public void ClickFireMember()
    {
        // Fires MemberInfo directly; unlike ClickFireBtn it skips the upgrade-target and
        // appointment checks.
        if (MemberInfo == null)
        {
            return;
        }
        // BulidId 0 falls back to the member's own buildId before any request is built.
        if (MemberInfo.BulidId == 0)
        {
            MemberInfo.SetBulidId(MemberInfo.buildId);
        }

        int currentLevel = MemberInfo.level;
        double currentTalent = MemberInfo.talent;
        int quality = ExlField_GeniusLevel.GetQuality(currentLevel, currentTalent);

        int lowlevel = int.Parse(ExlField_GameConfig.GetArg1(174));
        int highlevel = int.Parse(ExlField_GameConfig.GetArg2(174));
        if (currentLevel <= lowlevel)
        {
            MessageCase confirmFire = new MessageCase();
            confirmFire.Show(ExlDataMgr.GetText(2000479), WorldUIMain.Instance.CenterCityUI,
                obj => ConfirmFireBtn(MemberInfo));
            return;

        }

        if (quality >= highlevel)
        {
            MessageCase confirmFire = new MessageCase();
            confirmFire.Show(ExlDataMgr.GetText(2000480), WorldUIMain.Instance.CenterCityUI,
                obj => ConfirmFireBtn(MemberInfo));
            return;
        }

        LittleLoading.Open(3f);
        GameSendMsg.C2SFireHero( MemberInfo.BulidId, MemberInfo.memberId);

    }

    //确认放逐
    private void ConfirmFireBtn(object obj)
    {
        LittleLoading.Open(3f);
        GameSendMsg.C2SFireHero(BuildingInfo.buildId, BuildingInfo.members[CurrentIndex].memberId);
    }

    //确认放逐
    private void ConfirmFireBtn(PBPeculiarMemberInfo info)
    {
        if (info == null)
        {
            return;
        }
        LittleLoading.Open(3f);
        // Sends the member's own BulidId, which InitHero or ClickFireMember has already filled
        // when it was 0.
        GameSendMsg.C2SFireHero(info.BulidId, info.memberId);

    }

    /// <summary>
    /// 武将详情-攒值中的天赋攒值按钮
    /// </summary>
    public void ClickAppraiseBtn()
    {
        // Uses the same BulidId fallback as ClickFireMember; the panel refreshes later through
        // EventAppraiseHero, not here.
        if (MemberInfo.BulidId == 0)
        {
            MemberInfo.SetBulidId(MemberInfo.buildId);
        }
        Game.PowerAreaMgr.AppraiseHero(MemberInfo);
    }

    //武将详情-攒值中的显示属性 按钮
    public void ClickAppraiseAttributeBtn()
    {
        if (CurrentIndex >= memberlist.Count) { return; }
        // Redraws the real level and talent, then swaps the toggle back to the preview button.
        InitBoost(memberlist[CurrentIndex]);
        InitHero(memberlist[CurrentIndex], false);

        curBottomBtn.AppAttribute.SetActive(false);
        curBottomBtn.AppAttributePre.SetActive(true);
    }

    //武将详情-攒值中的预览属性 按钮
    public void ClickAppraiseAttributePreBtn()
    {
        if(CurrentIndex >= memberlist.Count) { return; }
        PBPeculiarMemberInfo info = memberlist[CurrentIndex];

        ExlRow ExlRowGeniusGrow = ExlField_GeniusGrow.GetRowByLine(info.geniusLine);
        if (ExlRowGeniusGrow != null)
        {
            // AppraiseLevelMax is read only after InitialAppriseLevel has run.
            Game.PowerAreaMgr.InitialAppriseLevel();
            int OlevelID = info.level;
            double OtalentID = info.talent;
            // The list entry itself is edited: level becomes AppraiseLevelMax + 1 and talent
            // becomes QuaTier, the panel renders in preview mode, and both are then restored, so
            // the member keeps its real values. Nothing happens when no grow row exists for
            // geniusLine.
            info.level = Game.PowerAreaMgr.AppraiseLevelMax + 1;
            info.talent = (int)ExlRowGeniusGrow.GetRowField(ExlField_GeniusGrow.QuaTier);

            InitBoost(memberlist[CurrentIndex]);
                InitHero(memberlist[CurrentIndex], true);

                curBottomBtn.AppAttributePre.SetActive(false);
                curBottomBtn.AppAttribute.SetActive(true);
                info.level = OlevelID;
                info.talent = OtalentID;
        }     
    }

    //武将详情-基因复制按钮
    public void ClickGeniusReproductionBtn()
    {
        PBPeculiarMemberInfo currenthero = memberlist[CurrentIndex];

        // Opens the reproduction window for the selected member without first closing this panel,
        // unlike ClickFuseBtn.
        ComponentBase compbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/GeniusReproduction");
        GeniusReproductionUI ui = (GeniusReproductionUI)compbase;
        ui.Init(currenthero);
    }
    #endregion
}
