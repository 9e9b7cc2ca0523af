/*
 * Shows the alliance tech currently being upgraded, the player's own donation totals, the recent
 * donation records and the controls for choosing how much to donate, and starts the donate march.
 * OnEnable subscribes to server events and opens a loading indicator. s2cAllianceTech closes it,
 * copies the tech id and levels from AlliancesMgr.TechInfo and calls initTechInfo. That fills the
 * tech view and then runs donateSelf, which leads to InitNum, setDonateNum and setCanDonateNum,
 * followed by donateRecord. The fields min, max, curretDonateNum and canDonateNum are shared by
 * the slider, the +/- buttons and the labels. Update counts down the cooldown that setCanDonateNum
 * starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class AllianceTowerTechUI : ComponentBase {

    /// <summary>
    /// Parent of the pooled record labels. donateRecord hides every child, and GetFreeList
    /// reactivates or adds them.
    /// </summary>
    public UITable RecordTable;
    public UILabel HonorLabel;

    public GameObject TechObj;
    public UILabel TechNameLabel;
    public UILabel TechLvLabel;
    public UILabel TechExpLabel;
    public UITexture TechIcon;
    /// <summary>
    /// Paths last requested for the icon and quality background, kept so DownLoadAssetCallback can
    /// tell which texture finished.
    /// </summary>
    string TechIconStr;
    string SkillQualityBgStr;
    public UISprite SkillQualityBg1;
    public UITexture SkillQualityBg2;
    public UISlider TechExpSlider;
    public GameObject ErrorTipsObj;

    public UILabel MyDonateLabel1;
    public UILabel MyDonateLabel2;
    public UILabel MyDonateLabel3;

    public UISlider DonateSlider;
    public UILabel DonateNumLab;
    public UILabel DonateLimitNumLab;
    public UIButton DonateBtn;
    public UILabel DonateBtnLabel;

    public UIButton CdDonateBtn;
    public UILabel CdDonateBtnLab;


    public GameObject DesTipsPanel;
    public UILabel DesTipsTitle;
    public UILabel DesTipsDes;


    /// <summary>
    /// A positive id means a tech is being upgraded. The id and both levels are re-read from
    /// AlliancesMgr.TechInfo before each initTechInfo call.
    /// </summary>
    int upgradingTechId;
    int upgradingTechLv;
    /// <summary>
    /// initTechInfo raises this by one, so it must be refreshed before every call or it would climb
    /// again.
    /// </summary>
    int upgradingTechOldLv;
    /// <summary>
    /// Exp needed for the level shown, or 0 when no table row exists; setExp shows an empty bar
    /// when this is 0 or less.
    /// </summary>
    int curMaxExp;

    GameObject recordListPrefab;

    /// <summary>
    /// Owned count of item 201, the upper bound from the inventory.
    /// </summary>
    int MaxDonateNum;
    /// <summary>
    /// Remaining donation allowance reported by AlliancesMgr; 0 or less switches the panel to the
    /// cooldown button.
    /// </summary>
    int canDonateNum;
    /// <summary>
    /// Chosen donation amount, kept between min and max by InitNum, SliderFinish and the +/-
    /// buttons.
    /// </summary>
    int curretDonateNum;

    /// <summary>
    /// Set by setExp when current exp meets the requirement; OnClickDonateBtn refuses to donate
    /// while it is true.
    /// </summary>
    bool isMaxExp;


    /// <summary>
    /// Bounds for curretDonateNum, recomputed in InitNum; min always ends as 1 and max is never
    /// below 1.
    /// </summary>
    int max = 0;
    int min = 0;
    bool isCoolDown;
    /// <summary>
    /// Seconds left on the cooldown, taken from AlliancesMgr.OneDonateFinishTime and reduced each
    /// frame in Update.
    /// </summary>
    float coolDownTime;
    /// <summary>
    /// Cost of skipping the cooldown, computed in setCanDonateNum and shown in the confirmation
    /// dialog.
    /// </summary>
    int cdCostCount;
    /// <summary>
    /// Denominator of the allowance label: config arg 138 plus the donate boost total, set in
    /// InitNum.
    /// </summary>
    int slidermax;
    bool isFristClick;

    /// <summary>
    /// Tracks whether DesTipsPanel is open; OnClickOpenDesTip flips it each click.
    /// </summary>
    bool isOpenDes;

    /// <summary>
    /// Pool of record labels; it only grows, and entries are reused by deactivating them.
    /// </summary>
    List<UILabel> totalLabel = new List<UILabel>();

    void Awake()
    {
        // The prefab is loaded once here; GetFreeList clones it for each new record label.
        recordListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerTechRecordList", false, true, true, null);

    }


    /// <summary>
    /// Handlers are added on every enable and removed in OnDisable, so a hidden panel gets no
    /// updates and re-enabling does not double them.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CAllianceTechEvent += s2cAllianceTech;
        Singleton<Game>.Instance.S2CAllianceTechUpdateEvent += s2cAllianceTechUpdate;
        Singleton<Game>.Instance.S2CAllianceSelfDonateUpdateEvent += donateSelf;
        Singleton<Game>.Instance.S2CAllianceAllDonateUpdateEvent += donateOther;
        Singleton<Game>.Instance.S2CAllianceDonateRankEvent += clickRecordRank2;
        Singleton<Game>.Instance.S2CCVPCdRightNowEvent += cdRightbNow;
        DonateSlider.onDragFinished += SliderFinish;
        // The loading indicator opened here is closed by s2cAllianceTech.
        LittleLoading.Open(20f);
        Game.AlliancesMgr.OpenCVPTree(true);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CAllianceTechEvent -= s2cAllianceTech;
        Singleton<Game>.Instance.S2CAllianceTechUpdateEvent -= s2cAllianceTechUpdate;
        Singleton<Game>.Instance.S2CAllianceSelfDonateUpdateEvent -= donateSelf;
        Singleton<Game>.Instance.S2CAllianceAllDonateUpdateEvent -= donateOther;
        Singleton<Game>.Instance.S2CAllianceDonateRankEvent -= clickRecordRank2;
        Singleton<Game>.Instance.S2CCVPCdRightNowEvent -= cdRightbNow;
        DonateSlider.onDragFinished -= SliderFinish;
    }


    /// <summary>
    /// Ignores any payload and reads the tech state from AlliancesMgr.TechInfo; it is the handler
    /// that ends the loading indicator.
    /// </summary>
    void s2cAllianceTech()
    {
        LittleLoading.Close();
        upgradingTechId = Game.AlliancesMgr.TechInfo.scienceInfo.scienceId;
        upgradingTechLv = Game.AlliancesMgr.TechInfo.scienceInfo.scienceLv;
        upgradingTechOldLv = Game.AlliancesMgr.TechInfo.scienceInfo.scienceOldLv;
        initTechInfo();
    }

    /// <summary>
    /// The info argument is unused; state is read from AlliancesMgr.TechInfo as in s2cAllianceTech.
    /// </summary>
    void s2cAllianceTechUpdate(PBAllianceScienceInfo info)
    {
        upgradingTechId = Game.AlliancesMgr.TechInfo.scienceInfo.scienceId;
        upgradingTechLv = Game.AlliancesMgr.TechInfo.scienceInfo.scienceLv;
        upgradingTechOldLv = Game.AlliancesMgr.TechInfo.scienceInfo.scienceOldLv;
        initTechInfo();

    }

    /// <summary>
    /// Builds the tech view for upgradingTechId, or a disabled placeholder view when no tech is
    /// set. Both branches end by refreshing personal stats, limits and records.
    /// </summary>
    void initTechInfo()
    {
        bool isLv = false;
        if (upgradingTechId > 0)
        {
            isLv = true;
        }

        // Resets the button sprites, which OnClickDonateBtn swaps when the allowance is used up.
        DonateBtn.normalSprite = "TY_anniu1_lan";
        DonateBtn.hoverSprite = "TY_anniu1_lan";
        DonateBtn.pressedSprite = "TY_anniu1_lan";
        DonateBtn.disabledSprite = "TY_anniu1_lan";

        if (isLv)
        {

            ExlRow expRow = ExlDataMgr.SkillTypeCVP.GetRowById(upgradingTechId);
            int maxLv = 0;
            if (expRow != null)
            {
                maxLv = (int)expRow.GetRowField(ExlField_SkillTypeCVP.SkillCVP_LvMax);

                // Shows the requirement for the next level unless already at max. Example: old
                // level 3 with max 5 reads the row for level 4; old level 5 stays 5.
                if (upgradingTechOldLv < maxLv)
                {
                    upgradingTechOldLv += 1;
                }
            }
            ExlRow curRow = ExlField_SkillCVP.GetRowByIdAndLv(upgradingTechId, upgradingTechOldLv);
            curMaxExp = 0;
            if (curRow != null)
                curMaxExp = (int)curRow.GetRowField(ExlField_SkillCVP.NeedCVPEXP);

            // The warning shows when stored exp already meets the requirement. With no row
            // curMaxExp is 0, so any non-negative exp also shows it.
            if (Game.AlliancesMgr.TechInfo.scienceInfo.scienceExp >= curMaxExp)
            {
                ErrorTipsObj.SetActive(true);
            }
            else
            {
                ErrorTipsObj.SetActive(false);
            }

            TechLvLabel.gameObject.SetActive(true);
            TechNameLabel.gameObject.SetActive(true);
            TechIcon.gameObject.SetActive(true);
            if (expRow != null)
            {
                TechLvLabel.text = upgradingTechLv + "/" + (int)expRow.GetRowField(ExlField_SkillTypeCVP.SkillCVP_LvMax);

                TechNameLabel.text = ExlDataMgr.GetTranslation(expRow.GetRowField(ExlField_SkillTypeCVP.SkillCVPName).ToString());

                int quality = (int)expRow.GetRowField(ExlField_SkillTypeCVP.SkillCVPQua);
                if (SkillQualityBg2 != null)
                {
                    SkillQualityBgStr = GameAssetCache.GetQualityColorPath(quality);
                    // The path is stored before loading so the callback can match it when a
                    // pending download ends.
                    SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(SkillQualityBgStr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                }
                if (SkillQualityBg1 != null)
                {
                    SkillQualityBg1.spriteName = GameAssetCache.GetQualityFrame(quality);
                }


                TechIconStr = expRow.GetRowField(ExlField_SkillTypeCVP.IconRes).ToString();
                if (TechIcon != null)
                {
                    TechIcon.mainTexture = GameAssetCache.LoadTexture(TechIconStr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                }

                string tips = expRow.GetRowField(ExlField_SkillTypeCVP.SkillCVPTip).ToString();
                // The description panel is filled now but hidden; OnClickOpenDesTip shows it.
                if (DesTipsPanel != null)
                {
                    DesTipsTitle.text = TechNameLabel.text;
                    DesTipsDes.text = ExlDataMgr.GetTranslation(tips);
                    DesTipsPanel.gameObject.SetActive(false);

                }


            }

            DonateBtn.isEnabled = true;
            DonateBtnLabel.color = new Color(1.0f, 1.0f, 1.0f);

        }
        else
        {
            // With no tech, the button is disabled and greyed, and a fixed quality 2 frame is
            // shown as a placeholder.
            ErrorTipsObj.SetActive(true);

            DonateBtn.isEnabled = false;
            DonateBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);

            TechLvLabel.gameObject.SetActive(false);
            TechNameLabel.gameObject.SetActive(false);
            TechIcon.gameObject.SetActive(false);

            if (SkillQualityBg2 != null)
            {
                SkillQualityBgStr = GameAssetCache.GetQualityPath(2);
                SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(SkillQualityBgStr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            }
            if (SkillQualityBg1 != null)
            {
                SkillQualityBg1.spriteName = GameAssetCache.GetQualityFrame(2);
            }

            TechExpSlider.value = 0.0f;
            TechExpLabel.text = string.Empty;
        }

        // Runs in both branches, so honor, exp, personal stats and donation limits are refreshed
        // before the records are rebuilt.
        donateSelf(Game.AlliancesMgr.SelfDonate);
        donateRecord();
    }
    /// <summary>
    /// A texture whose download finishes later is assigned again here. The tech icon and the
    /// quality background are matched, case-insensitively.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        // Both sides are lowercased, so the match ignores case; the icon is checked first, and the
        // first match returns.
        assetName = assetName.ToLower();

        if (!string.IsNullOrEmpty(TechIconStr) && TechIconStr.ToLower() == assetName)
        {
            TechIcon.mainTexture = GameAssetCache.LoadTexture(TechIconStr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            return;
        }
        if (!string.IsNullOrEmpty(SkillQualityBgStr) && SkillQualityBgStr.ToLower() == assetName && SkillQualityBg2 != null)
        {
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(SkillQualityBgStr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }


    }
    /// <summary>
    /// Also the handler for S2CAllianceSelfDonateUpdateEvent. Exp and honor are refreshed before
    /// the labels, and InitNum last, so the limits reflect the new totals.
    /// </summary>
    void donateSelf(PBAllianceScienceDonate selfInfo)
    {
        RefreshHonor();
        setExp();
        MyDonateLabel1.text = string.Format(ExlDataMgr.GetText(2000262), selfInfo.donateNum);
        MyDonateLabel2.text = string.Format(ExlDataMgr.GetText(2000263), selfInfo.loyalty);
        MyDonateLabel3.text = string.Format(ExlDataMgr.GetText(2000264), GetExpValueColor(selfInfo.donateNum, selfInfo.exp));
        InitNum();
    }
    /// <summary>
    /// After an instant cooldown finish, InitNum re-reads the owned count and allowance, which may
    /// hide the cooldown button.
    /// </summary>
    void cdRightbNow()
    {
        InitNum();
    }
    /// <summary>
    /// Example: allowance 5 and 3 owned give max 3, min 1 and current 3. Allowance 0 with 10 owned
    /// gives max 1 and min 0, raised to 1, with current 0 raised to 1. The selection is therefore
    /// never below 1, and the donate button checks the real limits itself.
    /// </summary>
    void InitNum()
    {
        MaxDonateNum = Game.ItemsMgr.ItemOwnCount(201);
        canDonateNum = Game.AlliancesMgr.GetCanDonateNum();
        max = Mathf.Max(Mathf.Min(canDonateNum, MaxDonateNum), 1);
        min = Mathf.Min(Mathf.Min(canDonateNum, MaxDonateNum), 1);
        curretDonateNum = Mathf.Min(canDonateNum, MaxDonateNum);
        if (min <= 0)
        {
            min = 1;
        }
        if (curretDonateNum > max)
        {
            curretDonateNum = max;
        }
        else if (curretDonateNum < min)
        {
            curretDonateNum = min;
        }
        // int.Parse throws if the config arg is not a whole number.
        slidermax = int.Parse(ExlField_GameConfig.GetArg1(138));
        slidermax += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)TBoostType.VirtualMoneyDonateCoefficient);
        setDonateNum();
        setCanDonateNum();
    }

    /// <summary>
    /// Notices about other techs are ignored; only the shown tech's exp bar and records refresh.
    /// </summary>
    void donateOther(S2CAllianceScienceNoticDonate info)
    {
        if (upgradingTechId == info.scienceInfo.scienceId)
        {
            setExp();
            donateRecord();
        }
    }

    /// <summary>
    /// Example: exp 250 of 1000 gives slider 0.25 and label "250/1000", and isMaxExp stays false
    /// until exp reaches 1000.
    /// </summary>
    void setExp()
    {
        int curExp = Game.AlliancesMgr.TechInfo.scienceInfo.scienceExp;
        if (curMaxExp <= 0)
        {
            TechExpSlider.value = 0.0f;
        }
        else
        {
            TechExpSlider.value = (curExp / (float)curMaxExp);
        }
        TechExpLabel.text = curExp + "/" + curMaxExp;
        if (curExp >= curMaxExp)
        {
            isMaxExp = true;
        }
        else
        {
            isMaxExp = false;
        }
    }
    /// <summary>
    /// Hides every pooled label, then activates one per entry of DonateRecordList in list order, so
    /// stale records never remain visible.
    /// </summary>
    void donateRecord()
    {
        for (int i = 0; i < RecordTable.transform.childCount; i++)
        {
            RecordTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < Game.AlliancesMgr.DonateRecordList.Count; i++)
        {
            int j = 0;
            int time = Game.AlliancesMgr.DonateRecordList[i].donateTime;
            string name = Game.AlliancesMgr.DonateRecordList[i].roleName;
            int donatedAmount = Game.AlliancesMgr.DonateRecordList[i].donateNum;

            // Each label is renamed after its donate time and filled with the relative time from
            // formatTime, the name in 【】 brackets and the amount.
            UILabel label = GetFreeList();
            label.name = "donate" + time;
            label.text = string.Format(ExlDataMgr.GetText(2000282), formatTime(time), "【" + name + "】", donatedAmount);
            j++;

        }
        RecordTable.Reposition();

    }

    /// <summary>
    /// Returns the first inactive pooled label after activating it, or clones the prefab under
    /// RecordTable and adds it to the pool.
    /// </summary>
    UILabel GetFreeList()
    {
        for (int i = 0; i < totalLabel.Count; i++)
        {
            if (totalLabel[i] != null && !totalLabel[i].gameObject.activeSelf)
            {
                totalLabel[i].gameObject.SetActive(true);
                return totalLabel[i];
            }
        }

        GameObject obj = NGUITools.AddChild(RecordTable.gameObject, recordListPrefab);
        UILabel label = obj.GetComponent<UILabel>();
        totalLabel.Add(label);
        return label;
    }

    void RefreshHonor()
    {
        HonorLabel.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.ClientRoleInfo.loyalty);
    }


    /// <summary>
    /// Does nothing unless a cooldown is running. At zero it re-reads the allowance, and
    /// setCanDonateNum starts a new cooldown if it is still 0.
    /// </summary>
    void Update()
    {
        if (!isCoolDown)
        {
            return;
        }

        coolDownTime -= Time.deltaTime;
        // The float is truncated, so 4.7 seconds left shows as 4.
        DonateLimitNumLab.text = DateTimeExtend.ToDayHourMinuteSecondString((int)coolDownTime);
        if (coolDownTime <= 0.0f)
        {
            isCoolDown = false;
            canDonateNum = Game.AlliancesMgr.GetCanDonateNum();
            setCanDonateNum();
        }
    }

    /// <summary>
    /// The slider is scaled to the allowance, not to the owned count. Example: 3 chosen of an
    /// allowance of 6 gives 0.5, and the label shows "3/" followed by the owned count.
    /// </summary>
    void setDonateNum()
    {
        DonateNumLab.text = curretDonateNum + "/" + MaxDonateNum;
        if (canDonateNum <= 0)
        {
            DonateSlider.value = 0.0f;
        }
        else
        {
            DonateSlider.value = (curretDonateNum / (float)canDonateNum);
        }
        DonateLimitNumLab.text = canDonateNum + "/" + slidermax;

    }

    /// <summary>
    /// Shows the donate button and stops any countdown. When the allowance is 0 or less, it shows
    /// the cooldown button instead and restarts the countdown from OneDonateFinishTime.
    /// </summary>
    void setCanDonateNum()
    {
        DonateLimitNumLab.text = canDonateNum + "/" + slidermax;
        isCoolDown = false;
        DonateBtn.gameObject.SetActive(true);
        CdDonateBtn.gameObject.SetActive(false);

        if (canDonateNum <= 0)
        {
            DonateLimitNumLab.text = string.Empty;
            DonateBtn.gameObject.SetActive(false);
            CdDonateBtn.gameObject.SetActive(true);

            coolDownTime = Game.AlliancesMgr.OneDonateFinishTime;
            // The skip cost is config arg 178 multiplied by slidermax; for example, an arg of 10
            // with slidermax 20 costs 200.
            cdCostCount = int.Parse(ExlField_GameConfig.GetArg1(178)) * slidermax;
            CdDonateBtnLab.text = GameCoinUtil.ToQianFenHaoString(cdCostCount);
            isCoolDown = true;
        }
    }

    /// <summary>
    /// Maps the slider back through the allowance and then clamps. Example: value 0.6 with
    /// allowance 5 rounds to 3, which is then clamped into min..max, so with 2 owned it becomes 2.
    /// </summary>
    void SliderFinish()
    {
        int chosenNum = Mathf.RoundToInt(DonateSlider.value * canDonateNum);
        if (chosenNum < min)
        {
            chosenNum = min;
        }
        if (chosenNum > max)
        {
            chosenNum = max;
        }
        curretDonateNum = chosenNum;
        setDonateNum();
    }

    /// <summary>
    /// Colours the exp by its ratio to the donation count. Ratios 1, 3, 8 and 15 each have their
    /// own colour, and ratio 0 or less is green. Any other ratio shows the exp in green.
    /// </summary>
    string GetExpValueColor(int num, long exp)
    {
        int value = 0;
        if (num != 0)
        {
            // Integer division: exp 35 over 10 donations gives 3, while exp 40 gives 4, which
            // falls to the last return.
            value = ((int)exp) / num;
        }
        if (value <= 0)
        {
            return string.Format("[9BFF7C]{0}[-]", exp);//绿色
        }
        else if (value == 1)
        {
            return string.Format("[9BFF7C]{0}[-]", exp);//绿色
        }
        else if (value == 3)
        {
            return string.Format("[7BCFFF]{0}[-]", exp);//蓝色
        }
        else if (value == 8)
        {
            return string.Format("[FF7AE4]{0}[-]", exp);//紫色
        }
        else if (value == 15)
        {
            return string.Format("[FFE745]{0}[-]", exp);//橙色
        }
        return string.Format("[9BFF7C]{0}[-]", exp);
    }

    /// <summary>
    /// Turns a record's epoch-second time into elapsed text, picking seconds, minutes, hours or
    /// days. Counts above 1 use one text and others the singular text. Example: 7200 seconds gives
    /// 2 with text 1815, and 90 seconds gives 1 minute with text 1814.
    /// </summary>
    string formatTime(int time)
    {
        string str = string.Empty;
        long NowTime = Game.GetServerTimeMilliseconds() / 1000;
        long Secto = NowTime - time;
        if (Secto < 60)
        {
            if (Secto > 1)
            {
                str = string.Format(ExlDataMgr.GetText(1811), Secto);
            }
            else if (Secto == 1)
            {
                str = string.Format(ExlDataMgr.GetText(1812), Secto);
            }
            else
            {
                // Reached when the record time is now or in the future, so the elapsed value is 0
                // or negative; it shows 0.
                str = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (Secto < 60 * 60)
        {
            Secto = Secto / 60;
            if (Secto > 1)
            {
                str = string.Format(ExlDataMgr.GetText(1813), Secto);
            }
            else
            {
                str = string.Format(ExlDataMgr.GetText(1814), Secto);
            }
        }
        else if (Secto < 60 * 60 * 24)
        {
            Secto = Secto / 3600;
            if (Secto > 1)
            {
                str = string.Format(ExlDataMgr.GetText(1815), Secto);
            }
            else
            {
                str = string.Format(ExlDataMgr.GetText(1816), Secto);
            }
        }
        else
        {
            Secto = Secto / (3600 * 24);
            if (Secto > 1)
            {
                str = string.Format(ExlDataMgr.GetText(1817), Secto);
            }
            else
            {
                str = string.Format(ExlDataMgr.GetText(1818), Secto);
            }
        }
        return str;
    }

    public void OnClickHonorShop()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceStore");
    }
    public void OnClickTree()
    {
        ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceTowerTechTreeUI");
        AllianceTowerTechTreeUI ui = (AllianceTowerTechTreeUI)com;
        // The window is cast to AllianceTowerTechTreeUI, so the prefab must carry that component.
        ui.Init();

    }
    /// <summary>
    /// The loading indicator stays open until the rank reply reaches clickRecordRank2.
    /// </summary>
    public void OnClickRecordRank()
    {
        LittleLoading.Open(20f);
        GameSendMsg.C2SGetAllianceDonateRank();
    }

    /// <summary>
    /// Handler for S2CAllianceDonateRankEvent; it closes the loading indicator and opens the rank
    /// window.
    /// </summary>
    void clickRecordRank2()
    {
        isFristClick = true;
        LittleLoading.Close();
        ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceTowerDoanteRankUI");
        AllianceTowerDoanteRankUI ui = (AllianceTowerDoanteRankUI)com;
        ui.Init();
    }

    /// <summary>
    /// Incrementing is capped by max, so the count stays within both the remaining allowance and
    /// the owned amount.
    /// </summary>
    public void OnClickAddBtn()
    {
        // Adding is refused when nothing is owned, even though min and max are both 1 in that
        // case.
        if (MaxDonateNum <= 0)
        {
            return;
        }
        if (curretDonateNum >= max)
        {
            return;
        }
        curretDonateNum += 1;
        setDonateNum();

    }
    public void OnClickDelBtn()
    {
        // Stops at min, which InitNum always sets to 1.
        if (curretDonateNum <= min)
        {
            return;
        }
        curretDonateNum -= 1;
        setDonateNum();

    }
    /// <summary>
    /// Checks in order: distance to the tower, exp already full, time since joining, items owned
    /// and remaining allowance. The first failure pushes a message and returns. Only then are
    /// panels closed, the scene switched and a Donate march sent with the chosen amount.
    /// </summary>
    public void OnClickDonateBtn()
    {
        WorldUnit towerunit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);

        WorldUnit selfUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);

        int distance = World.GetDistance(selfUnit.x, selfUnit.y, towerunit.x, towerunit.y);

        // The distance limit is config arg3 98, compared against World.GetDistance between the two
        // world units.
        if (distance > int.Parse(ExlField_GameConfig.GetArg3(98)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16120, false, int.Parse(ExlField_GameConfig.GetArg3(98)));
            return;

        }

        if (isMaxExp)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127026, false);
            return;

        }

        // Donation is blocked until eight hours after SelfJoinTime; the hour count in the message
        // comes from config arg 139.
        int allianceTime = Game.AlliancesMgr.SelfJoinTime + (3600 * 8);
        int nowTime = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (nowTime < allianceTime)
        {
            int waitSeconds = int.Parse(ExlField_GameConfig.GetArg1(139));
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127035, false, waitSeconds / 3600, DateTimeExtend.ToHourMinuteSecondString(allianceTime - nowTime));
            return;
        }

        if (MaxDonateNum <= 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127025, false);
            return;
        }
        if (Game.AlliancesMgr.GetCanDonateNum() <= 0)
        {
            // These sprites stay until initTechInfo resets them.
            DonateBtn.normalSprite = "TY_anniu1_hong";
            DonateBtn.hoverSprite = "TY_anniu1_hong";
            DonateBtn.pressedSprite = "TY_anniu1_hong";
            DonateBtn.disabledSprite = "TY_anniu1_hong";
            int time = int.Parse(ExlField_GameConfig.GetArg2(138));
            // The base interval is divided by 1 + boost/10000. Example: 3600 with boost 2000 gives
            // 3600 / 1.2 = 3000, shown as 50 minutes.
            time = (int)(time / (1.0f + (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)TBoostType.DonationTimeIntervalCoefficient) / 10000.0f)));
            string timeStr = DateTimeExtend.ToHourMinuteSecondString(Game.AlliancesMgr.OneDonateFinishTime);
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127024, false, time / 60, timeStr);
            return;

        }

        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> uiIndexs = new List<int>();
        uiIndexs.Add(1);
        uiIndexs.Add(0);

        WorldUIMain.Instance.OnSceneChange(uiIndexs, true);

        GameSendMsg.C2SMarch(WorldMarchEnum.Donate, towerunit.x, towerunit.y, 0L, 0L, 0, 0, null, 0, -1, null, curretDonateNum);

    }

    /// <summary>
    /// Opens a confirmation showing the cost and slidermax; confirming calls OnCDRightNow2, and the
    /// server reply reaches cdRightbNow.
    /// </summary>
    public void OnCDRightNow()
    {
        MessageCase messageCase = new MessageCase();
        messageCase.Show(string.Format(ExlDataMgr.GetText(2000493), GameCoinUtil.ToQianFenHaoString(cdCostCount), GameCoinUtil.ToQianFenHaoString(slidermax)), WorldUIMain.Instance.CenterCityUI, OnCDRightNow2, null, null, null, string.Empty, 0);
    }
    void OnCDRightNow2(System.Object obj)
    {
        GameSendMsg.C2SCVPCdRightNow();
    }

    /// <summary>
    /// Ignored when no tech is set; otherwise each click shows or hides the description filled by
    /// initTechInfo.
    /// </summary>
    public void OnClickOpenDesTip()
    {
        if (upgradingTechId <= 0)
        {
            return;
        }

        if (!isOpenDes)
        {
            if (DesTipsPanel != null)
            {
                DesTipsPanel.gameObject.SetActive(true);
            }
            isOpenDes = true;
        }
        else
        {
            if (DesTipsPanel != null)
            {
                DesTipsPanel.gameObject.SetActive(false);
            }
            isOpenDes = false;
        }
    }

}
