/*
 * Shows the training progress of the member named by upgradeId in a power-area building.
 * InitPowerAreaExperienceTimeUI uses the server time and the GeniusLevel cost table to find the
 * level that member has reached and the seconds left to the next one. Update counts that down each
 * frame, fills the slider, and switches the label between the member's name and level and an
 * animated waiting text. When the countdown runs out, Update asks the server for new data.
 * SetAllTime computes the time left up to the building level and passes it to the
 * PowerAreaSpeedUpUI that ClickQueueSpeed opened.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;


public class PowerAreaExperienceTimeUI : MonoBehaviour
{

    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;

    public UILabel AllTimeLabel;

    public UISprite sliderForeg;
    public UISprite sliderBack;
    public UISprite sliderThumb;
    public UIButton timeListBtn;
    public UIButton timeCancelBtn;
    public UILabel timeCancelBtnLab;
    public UILabel timeListBtnLab;
    public UISprite timeListBtnSpr;

    //总加速时间
    double AllUpgradeTime = 0;
    //倒计时时间
    double CountDown = 0;
    //当前正在升级的英雄Info
    PBPeculiarBuildInfo BuildingInfo;
    //当前升级的英雄等级
    int CurrentLv = 0;

    /// <summary>
    /// Set only when InitPowerAreaExperienceTimeUI finds a level still in progress; Update does
    /// nothing while it is false.
    /// </summary>
    bool StartCountDown = false;
    //上一次的需要时间
    int OldCostTime = 0;

    //名称间隔变化
    float ChangeTime = 3;
    /// <summary>
    /// Counts down from ChangeTime; each time it drops below zero, ChangeText flips, so the label
    /// switches every 3 seconds.
    /// </summary>
    float ChangeCountDown = 3;
    //名字开关
    bool ChangeText = false;
    //名字
    string HeroName = string.Empty;

    //这段时间消耗的时间
    int AllNeedTime = 0;

    /// <summary>
    /// Scaled seconds from CurrentLv's cost to the building level's cost, set in SetAllTime.
    /// </summary>
    int AllUpTime = 0;

    /// <summary>
    /// Set to 1 plus the building's experience rate divided by 10000, and every cost is divided by
    /// it. A rate of 2500 gives 1.25, so a 1000-second step takes 800 seconds.
    /// </summary>
    float Timerate = 1;

    /// <summary>
    /// Set by ClickQueueSpeed. While set, SetAllTime sends it the remaining time, and
    /// InitPowerAreaExperienceTimeUI hides it together with this bar.
    /// </summary>
    PowerAreaSpeedUpUI SpeedUp;


    public void InitPowerAreaExperienceTimeUI(PBPeculiarBuildInfo BuildingInfo)
    {
        StartCountDown = false;

        this.BuildingInfo = BuildingInfo;
        int Hero = BuildingInfo.upgradeId;

        // upgradeStartTime is a start timestamp.
        int surplusTime = BuildingInfo.surplusTime;
        int upgradeStartTime = BuildingInfo.upgradeTime;
        int speedUpTime = BuildingInfo.upgSpeedUpTime;

        int geniuslevel = 0;

        int Exebonue = ExlField_AbilityArea.GetExperenceRate(BuildingInfo.buildId, BuildingInfo.buildLevel);

        // Finds the training member's level. If it is at or above the building level, the bar and
        // any speed-up window are hidden, but the time calculation below still runs.
        for (int i = 0; i < BuildingInfo.members.Count; i++)
        {
            if (BuildingInfo.members[i].memberId == BuildingInfo.upgradeId)
            {
                geniuslevel = BuildingInfo.members[i].level;
                CurrentLv = geniuslevel;

                //大于等于建造房间等级
                if (geniuslevel >= BuildingInfo.buildLevel)
                {
                    gameObject.SetActive(false);
                    if (SpeedUp != null)
                    {
                        SpeedUp.gameObject.SetActive(false);
                    }
                }
                break;
            }
        }

        HeroName = string.Empty;
        OldCostTime = 0;

        // Elapsed training seconds are server time in whole seconds minus the start, plus
        // speedUpTime and surplusTime. For example, now 10,500, start 10,000, speed-up 60 and
        // surplus 40 give 600.
        AllUpgradeTime = (double)(Game.GetServerTimeMilliseconds() / 1000) - upgradeStartTime + speedUpTime + surplusTime;

        int OldTimer=0;
        AllNeedTime = 0;
        // CostTime works as a running total: the time from the member's level to row SkillID is
        // that row's cost minus the cost at the member's level. Rows below the member's level are
        // skipped.
        for (int i = 0; i < ExlDataMgr.GeniusLevel.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.GeniusLevel.GetRowByIndex(i);
            if (line != null)
            {
                int SkillID = (int)line.GetRowField(ExlField_GeniusLevel.ID);

                if (SkillID < geniuslevel)
                {
                    continue;
                }
                else if (SkillID > BuildingInfo.buildLevel)
                {
                    gameObject.SetActive(false);
                    if (SpeedUp != null)
                    {
                        SpeedUp.gameObject.SetActive(false);
                    }
                    return;
                }

                int allCost = (int)line.GetRowField(ExlField_GeniusLevel.CostTime);
                if (SkillID == geniuslevel)
                {
                    OldTimer = allCost;
                }

                if (SkillID > geniuslevel)
                {
                    // Scaled cost of this single step (this row minus the previous row), which
                    // Update uses as the slider's full length. For example, (1600 - 1000) / 1.25 =
                    // 480.
                    AllNeedTime = allCost - OldCostTime;

                    Timerate = 1 + Exebonue / 10000f;
                    AllNeedTime = (int)(AllNeedTime / Timerate);

                    // When elapsed time already covers reaching SkillID, CurrentLv advances and
                    // the loop goes on. The exception is when that level reaches the building's
                    // max experience level, which hides the bar.
                    if (AllUpgradeTime > (allCost - OldTimer) / Timerate)
                    {
                        //resetCountDown
                        CurrentLv = SkillID;

                        if (CurrentLv >= ExlField_AbilityArea.GetMaxExperenceLevel(BuildingInfo.buildId, BuildingInfo.buildLevel))
                        {
                            StartCountDown = false;
                            gameObject.SetActive(false);
                            if (SpeedUp != null)
                            {
                                SpeedUp.gameObject.SetActive(false);
                            }
                            return; 
                        }
                    }
                    else
                    {
                        // This is the step in progress; the countdown is the scaled cost from the
                        // member's level minus elapsed time. For example, costs 1000 and 2000 with
                        // Timerate 1.25 and 600 elapsed give 800 - 600 = 200.
                        CountDown = (allCost - OldTimer) / Timerate - AllUpgradeTime;

                        labName.text = ExlDataMgr.GetText(2000470);
                        StartCountDown = true;

                        // A zero or negative remainder becomes 0.3 s, so Update counts briefly and
                        // then sends the refresh request.
                        if (CountDown <= 0)
                            CountDown = 0.3f;

                        SetAllTime();
                        return; 
                    }
                }

                OldCostTime = allCost;
            }
        }

        // Reached when the table ends before any level in progress is found; StartCountDown stays
        // false, so Update shows no countdown.
        SetAllTime();
    }


    /// <summary>
    /// 初始化UI需要的时间
    /// </summary>
    void SetAllTime()
    {
        int Cost = 0;
        int MaxCost = 0;
        for (int i = 0; i < ExlDataMgr.GeniusLevel.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.GeniusLevel.GetRowByIndex(i);
            if (line != null)
            {
                int SkillID = (int)line.GetRowField(ExlField_GeniusLevel.ID);
                if (CurrentLv == SkillID)
                {
                    Cost = (int)line.GetRowField(ExlField_GeniusLevel.CostTime);
                }

                if (SkillID == this.BuildingInfo.buildLevel)
                {
                    MaxCost = (int)line.GetRowField(ExlField_GeniusLevel.CostTime);
                    AllUpTime = (int)((MaxCost - Cost) / Timerate);
                    AllTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(AllUpTime);
                }
            }
        }

        if (SpeedUp != null)
        {
            // Time passed to the speed-up window: total to the cap plus the current countdown
            // minus this step's length. For example, 2000 + 200 - 480 = 1720.
            int lasttime = AllUpTime + (int)CountDown - AllNeedTime;
            SpeedUp.ResetLastTime(lasttime);
        }
    }

    /// <summary>
    /// Returns the level of the first member with the given genius id, or 0 when none matches.
    /// </summary>
    int GetGeniusLevel(int geniusId, List<PBPeculiarMemberInfo> member)
    {
        for (int i = 0; i < member.Count; i++)
        {
            if (member[i].geniusId == geniusId)
            {
                return member[i].level;
            }
        }
        return 0;
    }


    void Update()
    {
        if (StartCountDown && BuildingInfo != null)
        {
            if (CountDown >= 0)
            {
                CountDown-=RealTime.deltaTime;

                if (AllNeedTime != 0)
                {
                    // The slider fills as the countdown falls: with AllNeedTime 480 and 120 s left
                    // it shows 0.75. When AllNeedTime is 0 the slider is left unchanged.
                    queueSlider.value = 1-(float)(CountDown / AllNeedTime);
                }

                timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)CountDown);

                ChangeCountDown -= RealTime.deltaTime;

                if (ChangeCountDown < 0)
                {
                    ChangeCountDown = ChangeTime;
                    ChangeText = !ChangeText;

                    if (ChangeText)
                    {
                        // The name is looked up once per initialisation, because
                        // InitPowerAreaExperienceTimeUI resets it to empty.
                        if (HeroName == string.Empty)
                        {
                            int geniusId = 0;
                            for (int i = 0; i < this.BuildingInfo.members.Count; i++)
                            {
                                if (this.BuildingInfo.members[i].memberId == this.BuildingInfo.upgradeId)
                                {
                                    geniusId = this.BuildingInfo.members[i].geniusId;
                                    break;
                                }
                            }
                            HeroName = ExlField_Genius.GetGeniusNameBYID(geniusId);
                        }

                        labName.text = HeroName + " " + ExlDataMgr.GetText(2000051)+CurrentLv; 
                    }
                }
                else
                {
                    if (!ChangeText)
                    {
                        // During the waiting half of each cycle, the dot count grows at 2.2 steps
                        // per second since the last flip: one dot for the first ~0.45 s, and six
                        // dots after about 2.3 s.
                        switch ((int)((ChangeTime - ChangeCountDown) * 2.2f))
                        {
                            case 0:
                                labName.text = ExlDataMgr.GetText(2000470) + ".";
                                break;
                            case 1:
                                labName.text = ExlDataMgr.GetText(2000470) + "..";
                                break;
                            case 2:
                                labName.text = ExlDataMgr.GetText(2000470) + "...";
                                break;
                            case 3:
                                labName.text = ExlDataMgr.GetText(2000470) + "....";
                                break;
                            case 4:
                                labName.text = ExlDataMgr.GetText(2000470) + ".....";
                                break;
                            default:
                                labName.text = ExlDataMgr.GetText(2000470) + "......";
                                break;
                        }
                    }
                }
            }
            else
            {
                // Cleared first, so the request is sent only once; the countdown starts again only
                // when InitPowerAreaExperienceTimeUI finds another level in progress.
                StartCountDown = false;
                LittleLoading.Open(3);
                GameSendMsg.C2SGetExperenceHero(this.BuildingInfo.buildId);
            }
        }
    }

    /// <summary>
    /// Opens the speed-up window with the same remaining time that SetAllTime computes. The
    /// reference is kept so later SetAllTime calls update the window. Nothing happens if the window
    /// fails to open.
    /// </summary>
    public void ClickQueueSpeed()
    {
        ComponentBase UI=WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaSpeedUpUI");
        if (UI == null)
            return;

        int lasttime = AllUpTime + (int)CountDown - AllNeedTime;
        SpeedUp = (PowerAreaSpeedUpUI)UI;
        SpeedUp.InitPowerAreaSpeedUpUI(this.BuildingInfo, lasttime);
    }

    public void ClickReplace()
    {
        ComponentBase UI= WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroUI");
        PowerAreaHeroUI HeroUI = (PowerAreaHeroUI)UI;
        HeroUI.InitPowerAreaHeroUI(this.BuildingInfo, 1);	
    }
}
