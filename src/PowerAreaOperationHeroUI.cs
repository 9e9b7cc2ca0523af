/*
 * Drives the hero panel of one special building, which runs in two modes. Experience mode shows
 * the member being upgraded and its timer, and FindNew mode shows find costs, VIP rules and a
 * daily countdown. Whoever opens the panel calls InitPowerAreaOperationHeroUI with the building
 * info and then Experience or FindNew. The handlers wired in OnEnable react to server replies in
 * the same way: each closes the loading indicator, fetches a fresh copy of the building by
 * buildId, resets the panel and rebuilds the current mode. Child views for the find result, the
 * queue timer and the emotion are loaded from prefabs on first use and reused afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every mode method reads BuildingInfo, so InitPowerAreaOperationHeroUI must run before any of
/// them.
/// </summary>
public class PowerAreaOperationHeroUI : ComponentBase
{

    public CommonUITitle Title;
    public UITexture HeroIcon;
    public UISprite QualityBackRight;
    public UILabel HeroName;
    public UILabel HeroLevel;
    public UILabel HeroTalent;
    public UILabel HeroOrigin;
    public GameObject TipsBtn;
    public GameObject TipsObj;
    public UILabel TipsName;
    public UILabel TipsAgent;
    public UILabel TipsDec;
    public GameObject AllAddBuffer;
    public PowerAreaHeroBuffer[] HeroBuffer;
    public UIScrollView Sv;

    public UIButton AppointBtn;
    public UIButton ExperienceBtn;
    public UIButton FindNewBtn;
    public UIButton HandbookBtn;

    public UILabel AppointBtnLabel;
    public UILabel ExperienceBtnLabel;
    public GameObject LevelLimit;

    public UILabel FindNewFreeLabel;
    public UILabel FineNewCostLabel;
    public UILabel FindNewBtnLabel;
    public UISprite GoldSpr;

    public GameObject AddBuffer;
    public GameObject Labels;
    public GameObject HeroDetail;

    public UILabel HeroDec;
    public UILabel RefreshTime;
    public UILabel HeroTips;

    public GameObject CurrentHero;
    
    public GameObject GetAHeroParent;
    public GameObject GetAHeroTarget;
    
    public AirAddNums AddAge;
    public AirAddNums AddTalent;
    /// <summary>
    /// Level and talent from the last Experience display, used to show gains. Zero means there is
    /// no baseline yet.
    /// </summary>
    private int OldAge = 0;
    private int OldTalent = 0;

    /// <summary>
    /// Set only by InitPowerAreaOperationHeroUI. The event handlers replace it with a fresh copy
    /// from PowerAreaMgr, looked up by the same buildId.
    /// </summary>
    private net_pb.PBPeculiarBuildInfo BuildingInfo;

    /// <summary>
    /// Created on the first AddQueuetime call and then only shown or hidden.
    /// </summary>
    private PowerAreaExperienceTimeUI QueuetimeUI;

    /// <summary>
    /// The discounted gold price worked out by FindNew, or zero when the next find is free.
    /// ClickFindBtn reads it to check gold and to build the confirmation text.
    /// </summary>
    private int FindNewGoldCost;
    private int FindNewNeedVip;
    /// <summary>
    /// Seconds left on the find countdown, reduced each frame by SetCountDown.
    /// </summary>
    private float FindNewCountDown;

    private int CurrentHeroId;

    /// <summary>
    /// Set by FindNew when the button is enabled but the VIP state still blocks finding.
    /// ClickFindBtn then shows a message instead of sending.
    /// </summary>
    private bool NeedVip;

    private PowerAreaGetAHeroUI GetAHeroUI;

    private PowerAreaEmotionUI PowerAreaEmotion;

    private string DackBlue = "[bacae6]";
    private string LightGreen = "[a0ff83]";
    /// <summary>
    /// Where the experience button moves when the level-limit notice takes its place.
    /// </summary>
    private Vector3 UpBtnPosition = new Vector3(0, -20, 0);


    private string kong = "Textures/HeadIcons/yinengqu/tiancai_kong";
    /// <summary>
    /// The path of the icon the panel currently wants. The download callback compares against it so
    /// that late downloads of an older icon are ignored.
    /// </summary>
    private string _CurrHeroIcon = string.Empty;


    /// <summary>
    /// Resets the panel to a blank state. It hides the appoint, experience, find and handbook
    /// controls, the queue timer, the tips and all buffer slots. It picks no mode, so callers
    /// follow it with Experience or FindNew.
    /// </summary>
    public void InitPowerAreaOperationHeroUI(net_pb.PBPeculiarBuildInfo info)
    {
        if (CurrentHero != null)
        {
            CurrentHero.SetActive(true);

        }
        BuildingInfo = info;
        CloseTips();

        if (AppointBtn != null)
        {
            AppointBtn.gameObject.SetActive(false);
        }

        if (ExperienceBtn != null)
        {
            ExperienceBtn.gameObject.SetActive(false);
        }

        // Hides the whole find section through the button's parent. RefreshGetAHero uses that
        // parent's active state to tell whether FindNew mode is showing.
        FindNewBtn.transform.parent.gameObject.SetActive(false);

        HandbookBtn.transform.gameObject.SetActive(false);

        if (QueuetimeUI != null)
        {
            QueuetimeUI.gameObject.SetActive(false);
        }

        HeroName.text = string.Empty;
        TipsName.text = HeroName.text;
        // "[-]" ends the NGUI color tag opened by the DackBlue prefix.
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]";

        AllAddBuffer.SetActive(false);
        for (int i = 0; i < HeroBuffer.Length; i++)
        {
            HeroBuffer[i].ResetBuffer();
        }
    }
    /// <summary>
    /// Subscribes to the server reply events while the panel is visible. OnDisable removes the same
    /// three handlers, so a hidden panel gets no callbacks. A find-result popup left over from
    /// before is hidden so it does not come back when the panel reopens.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.GetAPowerAreaHero += GetAHero;
        Game.Instance.ExperienceAHero += ExperienceAhero;
        Game.Instance.RefreshGetAHero += RefreshGetAHero;
        if (GetAHeroUI != null)
        {
            GetAHeroUI.gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        Game.Instance.GetAPowerAreaHero -= GetAHero;
        Game.Instance.ExperienceAHero -= ExperienceAhero;
        Game.Instance.RefreshGetAHero -= RefreshGetAHero;
        // Clearing the baseline means the first Experience display after reopening shows no gain
        // numbers.
        OldAge = 0;
        OldTalent = 0;
    }
    /// <summary>
    /// Moves the find-result parent to the target's world position each frame. The check skips the
    /// write when the two already match.
    /// </summary>
    void Update()
    {
        if (GetAHeroParent.transform.position != GetAHeroTarget.transform.position)
        {
            GetAHeroParent.transform.position = GetAHeroTarget.transform.position;
        }
    }

    /// <summary>
    /// Handles a find result. It rebuilds FindNew mode from fresh building data so costs and counts
    /// are up to date, then shows the result popup over it. The popup is created on first use or
    /// made active again. CurrentHero is hidden while the popup is shown, and ShowCurrentHero is
    /// the public way to show it again.
    /// </summary>
    private void GetAHero(net_pb.PBPeculiarMemberInfo info)
    {
        LittleLoading.Close();
        net_pb.PBPeculiarBuildInfo TargetBuildingInfo = Game.PowerAreaMgr.GetBuildingInfo(BuildingInfo.buildId);
        InitPowerAreaOperationHeroUI(TargetBuildingInfo);
        FindNew();

        if (GetAHeroUI == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaGetAHeroUI", false, true, true, null) as GameObject;
            GetAHeroUI = NGUITools.AddChild(GetAHeroParent, prefab).GetComponent<PowerAreaGetAHeroUI>();
        }
        else if (!GetAHeroUI.gameObject.activeSelf)
        {
            GetAHeroUI.gameObject.SetActive(true);
        }
        GetAHeroUI.InitCurrentHero(info, this, false);
        CurrentHero.SetActive(false);
    }
    /// <summary>
    /// Rebuilds only when the find section is visible, so a refresh that arrives during Experience
    /// mode does not switch the panel into FindNew.
    /// </summary>
    private void RefreshGetAHero()
    {
        LittleLoading.Close();
        if (FindNewBtn.transform.parent.gameObject.activeSelf == true)
        {
            net_pb.PBPeculiarBuildInfo TargetBuildingInfo = Game.PowerAreaMgr.GetBuildingInfo(BuildingInfo.buildId);
            InitPowerAreaOperationHeroUI(TargetBuildingInfo);
            FindNew();
        }
    }

    private void ExperienceAhero()
    {
        LittleLoading.Close();
        net_pb.PBPeculiarBuildInfo TargetBuildingInfo = Game.PowerAreaMgr.GetBuildingInfo(BuildingInfo.buildId);
        InitPowerAreaOperationHeroUI(TargetBuildingInfo);
        Experience();

    }

    public void ShowCurrentHero()
    {
        CurrentHero.SetActive(true);
    }

    /// <summary>
    /// Sends the experience request only when an upgrade member is set and that member's level is
    /// below the building level. In every other case it does nothing. The loading indicator it
    /// opens is closed by ExperienceAhero.
    /// </summary>
    public void SendToGetExperience()
    {
        if (BuildingInfo.upgradeId != 0)
        {
            for (int i = 0; i < BuildingInfo.members.Count; i++)
            {
                if (BuildingInfo.members[i].memberId == BuildingInfo.upgradeId && BuildingInfo.members[i].level < BuildingInfo.buildLevel)
                {
                    LittleLoading.Open(3.0f);
                    GameSendMsg.C2SGetExperenceHero(BuildingInfo.buildId);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Works through these cases. With upgradeId 0, the button shows the start label and the limit
    /// notice is hidden. With an upgrade member whose level is below buildLevel (say 3 against 5),
    /// the queue timer is shown instead of the button. At an equal level (5 against 5), the button
    /// shows and SetLimitLevel(true) moves it up. If no member matches, the button stays hidden and
    /// LevelLimit keeps its earlier state.
    /// </summary>
    public void Experience()
    {
        Title.TitleLab.text = ExlDataMgr.GetText(2000458);
        AddBuffer.SetActive(true);
        HeroIcon.transform.localPosition = new Vector3(0, 30, 0);
        Labels.SetActive(true);
        HeroDetail.SetActive(false);
        SetNullHero();
        for (int i = 0; i < BuildingInfo.members.Count; i++)
        {
            if (BuildingInfo.members[i].memberId == BuildingInfo.upgradeId)
            {
                InitCurrentHero(BuildingInfo.buildId, BuildingInfo.members[i], true);
                
                if (BuildingInfo.upgradeId == 0)
                {
                    ExperienceBtn.gameObject.SetActive(true);
                    ExperienceBtnLabel.text = ExlDataMgr.GetText(2000458);  
                }
                else
                {
                    ExperienceBtnLabel.text = ExlDataMgr.GetText(4916);
                    if (BuildingInfo.buildLevel > BuildingInfo.members[i].level)
                    {
                        AddQueuetime(BuildingInfo.upgradeId);
                    }
                    else
                    {
                        ExperienceBtn.gameObject.SetActive(true);
                    }
                }
                break;
            }
        }
        // Runs after the loop so the upgradeId 0 case is handled even when no member has memberId
        // 0.
        if (BuildingInfo.upgradeId == 0)
        {
            ExperienceBtn.gameObject.SetActive(true);
            ExperienceBtnLabel.text = ExlDataMgr.GetText(2000458);
        }

        if (BuildingInfo.upgradeId == 0)
        {
            SetLimitLevel(false);
        }
        else
        {
            for (int i = 0; i < BuildingInfo.members.Count; i++)
            {
                if (BuildingInfo.members[i].memberId == BuildingInfo.upgradeId)
                {
                    if (BuildingInfo.members[i].level == BuildingInfo.buildLevel)
                    {
                        SetLimitLevel(true);
                    }
                    break;
                }
            }
        }
        
    }
    /// <summary>
    /// Moves the experience button to UpBtnPosition while the limit notice is shown, and back to
    /// the origin when it is hidden.
    /// </summary>
    private void SetLimitLevel(bool visiable)
    {
        LevelLimit.SetActive(visiable);
        if (visiable)
        {
            ExperienceBtn.transform.localPosition = UpBtnPosition;
        }
        else
        {
            ExperienceBtn.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Builds FindNew mode. The button starts disabled with a black gold sprite, and only the
    /// branches below enable it. If there is no VIP row or the needed VIP is negative, it stays
    /// disabled and the cost label keeps its old text. The free check comes before the VIP checks,
    /// so a free find is never blocked by VIP.
    /// </summary>
    public void FindNew()
    {
        SetNullHero();
        Title.TitleLab.text = ExlDataMgr.GetText(2000459);
        FindNewBtn.transform.parent.gameObject.SetActive(true);
        FindNewBtn.gameObject.SetActive(true);
        HandbookBtn.transform.gameObject.SetActive(true);
        AddBuffer.SetActive(false);
        HeroIcon.transform.localPosition = Vector3.zero;
        Labels.SetActive(false);
        HeroDetail.SetActive(true);
        int FindCount = BuildingInfo.findDayTotal;
        FindNewBtn.isEnabled = false;
        NeedVip = false;
        GoldSpr.color = Color.black;

        ExlRow VipRow = null;
        // The cost row uses the player's VIP level only while VIP is active. Otherwise it uses the
        // row for level 0.
        if (Game.VIPMgr.GetifActive())
        {
            VipRow = ExlField_RecruitNew.GetCurrentLine(Game.Instance.ClientRoleInfo.vip_level);
        }
        else
        {
            VipRow = ExlField_RecruitNew.GetCurrentLine(0);
        }
        FindNewNeedVip = ExlField_RecruitNew.GetNeedVip(FindCount);
        if (VipRow != null && FindNewNeedVip >= 0)
        {
            // Prices the next paid find (findDayCost + 1). The boost is in units of 1/10000, so a
            // base of 200 with a boost of 2500 becomes round(200 × 0.75) = 150. The label shows
            // this price even when the find then turns out to be free.
            FindNewGoldCost = ExlField_RecruitNew.GetCostGold(VipRow, BuildingInfo.findDayCost + 1);

            FindNewGoldCost = Mathf.RoundToInt(FindNewGoldCost * (1f - Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.FindGeniusDiscount) / 10000f));
            FineNewCostLabel.text = GameCoinUtil.ToQianFenHaoString((FindNewGoldCost));

            // A free find sets the price to zero, which makes SetFindNewBtn show the free label
            // and lets ClickFindBtn skip both the gold check and the confirmation.
            if (BuildingInfo.findFree < int.Parse(ExlField_GameConfig.GetArg4(172)) || BuildingInfo.findDayFree <= 0)
            {
                FindNewGoldCost = 0;
                SetFindNewBtn(FindNewGoldCost);
                FindNewBtn.isEnabled = true;
                GoldSpr.color = Color.white;
                FindNewBtnLabel.text = string.Empty;
            }
            else
            {
                SetFindNewBtn(FindNewGoldCost);
                if (FindNewNeedVip > 0)
                {
                    // If the VIP level is too low, the button is hidden and the required level is
                    // shown. If the level is high enough but VIP is inactive, the button is
                    // enabled and NeedVip makes a click show a message instead.
                    if (Game.VIPMgr.GetifActive() == false || Game.Instance.ClientRoleInfo.vip_level < FindNewNeedVip)
                    {
                        if (Game.Instance.ClientRoleInfo.vip_level < FindNewNeedVip)
                        {
                            FindNewBtn.isEnabled = false;
                            GoldSpr.color = Color.black;
                            FindNewBtn.gameObject.SetActive(false);
                            FindNewBtnLabel.text = string.Format(ExlDataMgr.GetText(2000484), FindNewNeedVip);
                        }
                        else
                        {
                            FindNewBtn.isEnabled = true;
                            GoldSpr.color = Color.white;
                            NeedVip = true;
                            FindNewBtnLabel.text = string.Empty;
                        }
                    }
                    else
                    {
                        FindNewBtn.isEnabled = true;
                        GoldSpr.color = Color.white;
                        FindNewBtnLabel.text = string.Empty;
                    }
                }
                else if (FindNewNeedVip == 0)
                {
                    FindNewBtn.isEnabled = true;
                    GoldSpr.color = Color.white;
                    FindNewBtnLabel.text = string.Empty;
                }
            }
        }

        // Counts the finds left before the guaranteed one. For example, with a maximum of 10 and a
        // findMustCount of 7, NextCount is 3 and is shown in the LightGreen color. At 1 or below,
        // a different fixed text is used.
        int MaxCount = int.Parse(ExlField_GameConfig.GetArg2(172));
        int NextCount = MaxCount - BuildingInfo.findMustCount;
        if (NextCount <= 1)
        {
            HeroTips.text = DackBlue + ExlDataMgr.GetText(2000477);
        }
        else
        {
            HeroTips.text = string.Format(ExlDataMgr.GetText(2000467), string.Format("{0}{1}{2}", LightGreen, NextCount, "[-]"));
        }

        FindNewCountDown = Game.PowerAreaMgr.GetCountDown(BuildingInfo.buildId);
        // StopAllCoroutines stops every coroutine on this component, so repeated FindNew calls
        // never leave two countdowns writing RefreshTime.
        StopAllCoroutines();
        StartCoroutine(SetCountDown());

        // The hero to be found is unknown, so the panel shows the fixed placeholder icon and
        // "???". Only the description comes from findGeniusId.
        _CurrHeroIcon = kong;
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadHeroIconIconCallback));
        HeroName.text = "???";
        HeroDec.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusInfoNewBYID(BuildingInfo.findGeniusId));
    }

    /// <summary>
    /// Texture loads may finish later. When a download for the current icon arrives, with a
    /// case-insensitive path match, the texture is loaded again so the finished asset replaces what
    /// was shown before.
    /// </summary>
    void DownLoadHeroIconIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadHeroIconIconCallback));
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name. All four sprite states get the same sprite,
    /// so enabling or disabling the button does not change its look. A cost of zero or less shows
    /// the free label, and anything else shows the cost label.
    /// </summary>
    private void SetFindNewBtn(int FindNewGoldCost)
    {
        if (FindNewGoldCost <= 0)
        {
            FindNewBtn.normalSprite = "TY_anniu1_zi";
            FindNewBtn.hoverSprite = "TY_anniu1_zi";
            FindNewBtn.pressedSprite = "TY_anniu1_zi";
            FindNewBtn.disabledSprite = "TY_anniu1_zi";
            FindNewFreeLabel.gameObject.SetActive(true);
            FineNewCostLabel.gameObject.SetActive(false);
        }
        else
        {
            FindNewBtn.normalSprite = "TY_anniu1_huang";
            FindNewBtn.hoverSprite = "TY_anniu1_huang";
            FindNewBtn.pressedSprite = "TY_anniu1_huang";
            FindNewBtn.disabledSprite = "TY_anniu1_huang";
            FindNewFreeLabel.gameObject.SetActive(false);
            FineNewCostLabel.gameObject.SetActive(true);
           
        }
    }

    /// <summary>
    /// If the countdown starts at zero or below, the loop never runs and the label stays empty.
    /// Otherwise, when the time drops to zero or below it adds 24 × 3600 seconds. For example,
    /// -0.02 becomes 86399.98, so the loop runs until StopAllCoroutines or until the object is
    /// disabled.
    /// </summary>
    private IEnumerator SetCountDown()
    {
        RefreshTime.text = string.Empty;
        while (FindNewCountDown > 0)
        {
            // The shown time is cut to whole seconds before it is formatted.
            RefreshTime.text = string.Format(ExlDataMgr.GetText(2000235), ((int)FindNewCountDown).ToSmartTimeFormatString());
            FindNewCountDown -= RealTime.deltaTime;
            if (FindNewCountDown <= 0)
            {
                FindNewCountDown += 24 * 3600;
            }

            // Yielding a plain value makes Unity resume the coroutine on the next frame.
            yield return 1;
        }
    }

    /// <summary>
    /// Fills the name, icon, tips and description from the genius tables for one hero id. The
    /// emotion view is created as a child of the icon on first use. Here it is given an empty
    /// string, and the Experience overload then fills it with a real value.
    /// </summary>
    private void InitCurrentHero(int heroid)
    {
        CurrentHeroId = heroid;
        _CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(heroid);
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadHeroIconIconCallback));
        HeroName.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusNameBYID(heroid));
        TipsName.text = HeroName.text;
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]" + ExlField_Genius.GetGeniusInfoBYID(heroid);
        HeroDec.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusInfoNewBYID(heroid));
   
        if (PowerAreaEmotion == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaEmotionUI", false, true, true, null) as GameObject;
            PowerAreaEmotion = NGUITools.AddChild(HeroIcon.gameObject, prefab).GetComponent<PowerAreaEmotionUI>();
        }
        PowerAreaEmotion.InitPowerAreaEmotionUI(string.Empty);
    }

    /// <summary>
    /// The empty-slot look that both modes start from. It hides the tips button and shows the
    /// placeholder icon, blank name and talent, the quality-0 text and a white quality background.
    /// </summary>
    private void SetNullHero()
    {
        TipsBtn.SetActive(false);
        _CurrHeroIcon = kong;
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadHeroIconIconCallback));
        HeroName.text = string.Empty;
        TipsName.text = HeroName.text;
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482);
        HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487);
        HeroTalent.text = string.Empty;
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(0);
        QualityBackRight.color = Color.white;
    }

    /// <summary>
    /// Adds level, talent, quality and the three buffer slots to the basic hero display. In
    /// experience mode, a baseline from an earlier call shows the change, for example OldAge 3 and
    /// level 4 give +1. The baseline is then moved to the current values.
    /// </summary>
    private void InitCurrentHero(int buildingid, net_pb.PBPeculiarMemberInfo info, bool experience = false)
    {
        InitCurrentHero(info.geniusId);
        TipsBtn.SetActive(true);

        if (experience)
        {
            if (this.PowerAreaEmotion == null)
            {
                GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaEmotionUI", false, true, true, null) as GameObject;
                this.PowerAreaEmotion = NGUITools.AddChild(this.HeroIcon.gameObject, prefab).GetComponent<PowerAreaEmotionUI>();
            }
            this.PowerAreaEmotion.InitPowerAreaEmotionUI(ExlField_GeniusGrow.GetExpersition(info.geniusLine, info.level));
        
            if (OldAge != 0)
            {
                AddAge.InitAirAddNums(info.level - OldAge);
                AddTalent.InitAirAddNums((int)info.talent - OldTalent);
            }
            OldAge = info.level;
            OldTalent = (int) info.talent;
        }

        // Quality comes from both level and talent, and it sets the origin text and the background
        // color.
        int Level = ExlField_GeniusLevel.GetQuality(info.level, info.talent);
        
            TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]" + ExlField_Genius.GetGeniusInfoBYID(info.geniusId);
            HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + info.level;
            HeroTalent.text = ((int) info.talent).ToString();
            HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(Level);
       
        QualityBackRight.color = Game.PowerAreaMgr.GetQualityColor(Level);
        ExlRow Reallyrow = ExlDataMgr.Genius.GetRowById(info.geniusId);
        // HeroBuffer must hold at least three entries. Each slot reads its own numbered set of
        // genius columns (_1, _2, _3) and also gets the member's talent and level.
        if (Reallyrow == null)
        {
            AllAddBuffer.SetActive(false);
            HeroBuffer[0].ResetBuffer();
            HeroBuffer[1].ResetBuffer();
            HeroBuffer[2].ResetBuffer();
        }
        else
        {
            AllAddBuffer.SetActive(true);
            HeroBuffer[0].InitPowerAreaHeroBuffer(Reallyrow.GetRowField(ExlField_Genius.Res_1).ToString(), (int)Reallyrow.GetRowField(ExlField_Genius.BonusID_1)
                                                        , (int)Reallyrow.GetRowField(ExlField_Genius.ValueID_1), (int)info.talent, info.level
                                                        , (float)Reallyrow.GetRowField(ExlField_Genius.Arg_1), (int) Reallyrow.GetRowField(ExlField_Genius.ResQua_1));

            HeroBuffer[1].InitPowerAreaHeroBuffer(Reallyrow.GetRowField(ExlField_Genius.Res_2).ToString(), (int)Reallyrow.GetRowField(ExlField_Genius.BonusID_2)
                                                        , (int)Reallyrow.GetRowField(ExlField_Genius.ValueID_2), (int)info.talent, info.level
                                                        , (float)Reallyrow.GetRowField(ExlField_Genius.Arg_2), (int)Reallyrow.GetRowField(ExlField_Genius.ResQua_2));

            HeroBuffer[2].InitPowerAreaHeroBuffer(Reallyrow.GetRowField(ExlField_Genius.Res_3).ToString(), (int)Reallyrow.GetRowField(ExlField_Genius.BonusID_3)
                                                        , (int)Reallyrow.GetRowField(ExlField_Genius.ValueID_3), (int)info.talent, info.level
                                                        , (float)Reallyrow.GetRowField(ExlField_Genius.Arg_3), (int)Reallyrow.GetRowField(ExlField_Genius.ResQua_3));
        }
    }

    /// <summary>
    /// Shows the timer for the upgrading member, creating it under this panel on first use. If the
    /// timer is inactive after InitPowerAreaExperienceTimeUI, the experience button is shown in its
    /// place.
    /// </summary>
    private void AddQueuetime(int memeberid)
    {
        if (QueuetimeUI == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaExperienceTimeUI", false, true, true, null) as GameObject;
            GameObject gobj = NGUITools.AddChild(gameObject, prefab);
            QueuetimeUI = gobj.GetComponent<PowerAreaExperienceTimeUI>();
        }
        else if (!QueuetimeUI.gameObject.activeSelf)
        {
            QueuetimeUI.gameObject.SetActive(true);
        }
        QueuetimeUI.InitPowerAreaExperienceTimeUI(BuildingInfo);

        if (!QueuetimeUI.gameObject.activeSelf)
        {
            ExperienceBtn.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Shows the tips object if it is hidden. CloseTips does the reverse, and both do nothing when
    /// TipsObj is not assigned.
    /// </summary>
    public void ClickTips()
    {
        if (TipsObj != null)
        {
            if (!TipsObj.activeSelf)
            {
                TipsObj.SetActive(true);
            }
        }
    }

    public void CloseTips()
    {
        if (TipsObj != null)
        {
            if (TipsObj.activeSelf)
            {
                TipsObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Checks run in this order: the VIP block, then gold against FindNewGoldCost, then an optional
    /// confirmation. The confirmation appears only when RoleData[209] is non-zero and the find
    /// costs gold, and its callback is SendMessageToFindNew.
    /// </summary>
    public void ClickFindBtn()
    {
        if (NeedVip)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127078, false, new object[0]);
            return;
        }
        if (FindNewGoldCost > Game.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false, new object[0]);
            return;
        }
        if (Game.Instance.RoleData[209] != 0 && FindNewGoldCost > 0)
        {
            MessageCase msgCase = new MessageCase();
            msgCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(FindNewGoldCost)), WorldUIMain.Instance.CenterCityUI, SendMessageToFindNew, null, null, null, string.Empty, 0);
        }
        else
        {
            SendMessageToFindNew(null);
        }
    }

    /// <summary>
    /// The argument is not used. The signature only has to fit the MessageCase confirm callback.
    /// </summary>
    private void SendMessageToFindNew(object obj)
    {
        LittleLoading.Open(3.0f);
        GameSendMsg.C2SFindHero(BuildingInfo.buildId);
    }

    /// <summary>
    /// Opens the shared hero window with mode 1. ClickAppointBtn opens the same window with mode 2.
    /// Both refuse with a message when the building has no members.
    /// </summary>
    public void ClickExperienceBtn()
    {
        if (BuildingInfo.members.Count == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127079, false, new object[0]);
            return;
        }
        ComponentBase pui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroUI", 0);
        PowerAreaHeroUI ui = (PowerAreaHeroUI)pui;
        ui.InitPowerAreaHeroUI(BuildingInfo, 1, 0);
    }

    public void ClickAppointBtn()
    {
        if (BuildingInfo.members.Count == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127079, false, new object[0]);
            return;
        }
        ComponentBase pui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroUI", 0);
        PowerAreaHeroUI ui = (PowerAreaHeroUI)pui;
        ui.InitPowerAreaHeroUI(BuildingInfo, 2, 0);
    }

    public void ClickFireBtn()
    {
         
    }

    /// <summary>
    /// Returns early when the panel was never initialized, and casts only when the window opened.
    /// </summary>
    public void ClickHandbookBtn()
    {
        if (BuildingInfo == null)
        {
            return;
        }
        ComponentBase pui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHandbookUI", 0);
        if (pui != null)
        {
            PowerAreaHandbookUI ui = (PowerAreaHandbookUI)pui;
            ui.InitPowerAreaHandbookUI(BuildingInfo.buildId);
        }
    }
}
