/*
 * Lists the members of one building as pooled, radio-selectable items and sends appoint or
 * experience requests for the chosen member. InitPowerAreaHeroUI must run first. It stores the
 * building info, the option state and the appoint position, fills the grid and selects the first
 * member through SetCurrentHero. ClickReplaceBtn checks the selection, may ask for confirmation,
 * opens the loading overlay and sends a request. The matching Game event handler closes the
 * overlay and either rebuilds the list from the stored building info or closes the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerAreaHeroUI : ComponentBase
{
    public UIScrollView SV;
    public UIGrid Parent;
    public UILabel OptionBtnLabel;
    public UIButton OptionBtn;

    public UILabel LabTipOne;

    /// <summary>
    /// Item prefab loaded in Awake; GetHeroItem instantiates it under Parent when no pooled item is
    /// free.
    /// </summary>
    GameObject Child = null;
    /// <summary>
    /// Pool of item instances that are hidden rather than destroyed. After a rebuild, the active
    /// entries are exactly indices 0 to members.Count-1, so a list index equals a member index.
    /// </summary>
    List<PowerAreaHeroItem> Herolist = new List<PowerAreaHeroItem>();

    net_pb.PBPeculiarBuildInfo BuildingInfo = null;
    [HideInInspector]
    public int ChooseIndex = 0;

    /// <summary>
    /// Set from InitPowerAreaHeroUI. A value of 1 takes the experience path and any other value
    /// takes the appoint path in SetCurrentHero and ClickReplaceBtn.
    /// </summary>
    int OptionState = 0;
    /// <summary>
    /// Position being appointed, passed on to CanAppoint, the appoint request and the detail
    /// window.
    /// </summary>
    int AppointIndex = 0;
    /// <summary>
    /// Quality of the selected member, worked out from level and talent and reset to 0 before each
    /// recompute.
    /// </summary>
    int CurrentQuality = 0;

    void Awake()
    {
        Child = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaHeroItem", false, true) as GameObject;
    }

	 /// <summary>
	 /// Handlers are attached only while the window is enabled, so replies that arrive while it is
	 /// disabled are not handled here.
	 /// </summary>
	 void OnEnable()
    {
        Singleton<Game>.Instance.FireAPowerAreaHero += new Game.OnS2CFireAPowerAreaHero(FireAHero);
        Singleton<Game>.Instance.AppointAPowerAreaHero += new Game.OnS2CAppointAPowerAreaHero(AppointAHero);
        Singleton<Game>.Instance.ExperienceAHero += new Game.OnS2CExperienceAHero(ExperienceAhero);

        Singleton<Game>.Instance.PowerAreaGeniusFuseEve += new Game.OnS2CPowerAreaGeniusFuse(RefresFuseResult); 
    }

    /// <summary>
    /// Removing a new delegate works because delegates built from the same method and instance
    /// compare equal.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.FireAPowerAreaHero -= new Game.OnS2CFireAPowerAreaHero(FireAHero);
        Singleton<Game>.Instance.AppointAPowerAreaHero -= new Game.OnS2CAppointAPowerAreaHero(AppointAHero);
        Singleton<Game>.Instance.ExperienceAHero -= new Game.OnS2CExperienceAHero(ExperienceAhero);

        Singleton<Game>.Instance.PowerAreaGeniusFuseEve -= new Game.OnS2CPowerAreaGeniusFuse(RefresFuseResult); 
    }

    /// <summary>
    /// Rebuilds only when the reply concerns the building on display, reusing the stored state and
    /// position.
    /// </summary>
    void RefresFuseResult(net_pb.S2CPeculiarMemberFuse info)
    {
        LittleLoading.Close();
        if (this.BuildingInfo.buildId != info.buildId)
        {
            return;
        }
        InitPowerAreaHeroUI(this.BuildingInfo, OptionState, AppointIndex);
    }

    /// <summary>
    /// Rebuilds from the stored BuildingInfo, but closes the window once no members remain.
    /// </summary>
    void FireAHero()
    {
        LittleLoading.Close();
        if (this.BuildingInfo.members.Count == 0)
        {
            ClickClose();
        }
        else
        {
            InitPowerAreaHeroUI(this.BuildingInfo, OptionState, AppointIndex);
        }
    }

    /// <summary>
    /// Appoint and experience replies both close the overlay and the window without rebuilding.
    /// </summary>
    void AppointAHero()
    {
        LittleLoading.Close();
        ClickClose();
    }

    void ExperienceAhero()
    {
        LittleLoading.Close();
        ClickClose();
    }

    /// <summary>
    /// Hides every pooled item first, so reused items are handed out from index 0 again and stale
    /// members never stay visible. The button label depends on the state. In state 1 it depends on
    /// whether an upgrade member is set, and in state 2 on whether the position already has an
    /// appointment. OptionState is assigned only after the items are built, and the first member is
    /// then selected.
    /// </summary>
    public void InitPowerAreaHeroUI(net_pb.PBPeculiarBuildInfo buildinginfo, int optionstate, int index = 0)
    {
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (Herolist[i].gameObject.activeSelf)
            {
                Herolist[i].gameObject.SetActive(false);
            }
        }

        AppointIndex = index;
        this.BuildingInfo = buildinginfo;

        CurrentQuality = 0;

        if (optionstate == 1)
        {
            if (this.BuildingInfo.upgradeId == 0)
            {
                OptionBtnLabel.text = ExlDataMgr.GetText(2000458);
            }
            else
            {
                OptionBtnLabel.text = ExlDataMgr.GetText(4916);
            }
        }
        if (optionstate == 2)
        {
            if (!Game.PowerAreaMgr.IfHaveAppoint(this.BuildingInfo, AppointIndex))
            {
                OptionBtnLabel.text = ExlDataMgr.GetText(2000460);
            }
            else
            {
                OptionBtnLabel.text = ExlDataMgr.GetText(4916);
            }
        }

        // Item i shows members[i], because GetHeroItem returns the first inactive item and all
        // items were just hidden.
        for (int i = 0; i < this.BuildingInfo.members.Count; i++)
        {
            PowerAreaHeroItem item = GetHeroItem();
            item.InitPowerAreaHeroItem(this, this.BuildingInfo.members[i], this.BuildingInfo, i);
        }
        Parent.Reposition();
        SV.RepositionLate();

        OptionState = optionstate;

        SetCurrentHero(0);
    }

    /// <summary>
    /// The default of -1 keeps the current ChooseIndex, which is then clamped. With 3 members an
    /// index of 5 becomes 2. With 0 members it becomes -1 and then 0.
    /// </summary>
    public void SetCurrentHero(int index = -1)
    {
        CurrentQuality = 0;
        if (index >= 0)
        {
            ChooseIndex = index;
        }

        if (ChooseIndex >= this.BuildingInfo.members.Count)
        {
            ChooseIndex = this.BuildingInfo.members.Count - 1;
        }

        if (ChooseIndex < 0)
        {
            ChooseIndex = 0;
        }

        // Only active items are toggled; their list index equals the member index.
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (Herolist[i].gameObject.activeSelf)
            {
                UIRadioButton radiobtn = Herolist[i].gameObject.GetComponent<UIRadioButton>();
                radiobtn.Set(i == ChooseIndex);
            }
        }

        // With no members the method stops here, leaving the button state and the tips as they
        // were.
        if (this.BuildingInfo.members.Count > 0)
        {
            OptionBtn.isEnabled = true;
        }
        else
        {
            return;
        }

        // In state 1 the button is disabled when the chosen member is already the upgrade member.
        // Otherwise it is disabled when that member is already appointed or its genius conflicts
        // with another position.
        if (OptionState == 1)
        {
            if (this.BuildingInfo.upgradeId == this.BuildingInfo.members[ChooseIndex].memberId)
            {
                OptionBtn.isEnabled = false;
            }
        }
        else
        {
            if (Game.PowerAreaMgr.IfAppointByGeniusId(this.BuildingInfo, this.BuildingInfo.members[ChooseIndex].memberId))
            {
                OptionBtn.isEnabled = false;
            }

            var choosegeniusid = this.BuildingInfo.members[ChooseIndex].geniusId;
            if (!CanAppoint(choosegeniusid, AppointIndex, this.BuildingInfo))
            {
                OptionBtn.isEnabled = false;
            }
        }
        var level = this.BuildingInfo.members[ChooseIndex].level;
        var talent = this.BuildingInfo.members[ChooseIndex].talent;

        // Recomputed for each selection and read back in ClickReplaceBtn.
        CurrentQuality = ExlField_GeniusLevel.GetQuality(level,talent);
        RefreshBottomTips(this.BuildingInfo.members[ChooseIndex]);
    }

    /// <summary>
    /// In state 1 the tip comes from appraisal: a fixed text when the member's state is not 1,
    /// otherwise a text formatted with the QuaTier of its genius line. It stays empty when
    /// appraisal is not possible or the row is missing. Other states show the genius's own tips.
    /// </summary>
    private void RefreshBottomTips(net_pb.PBPeculiarMemberInfo info)
    {
        string appraiseTip = string.Empty;
        if (Game.PowerAreaMgr.CanAppraise(info))
        {
            if (info.state != 1)
            {
                appraiseTip = ExlDataMgr.GetText(2001132);
            }
            else
            {
                var row = ExlField_GeniusGrow.GetRowByLine(info.geniusLine);
                if (row != null)
                {
                    var tier = (int)row.GetRowField(ExlField_GeniusGrow.QuaTier);
                    appraiseTip = string.Format(ExlDataMgr.GetText(2001134), tier);
                }
            }
        }
        if (OptionState == 1)
        {
            LabTipOne.text = appraiseTip;
        }
        else
        {
            LabTipOne.text = ExlField_Genius.GetShowTips(info.geniusId);
        }
    }

    /// <summary>
    /// Reuses and activates the first hidden item; otherwise it instantiates the prefab under the
    /// grid and adds it to the pool.
    /// </summary>
    public PowerAreaHeroItem GetHeroItem()
    {
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (!Herolist[i].gameObject.activeSelf)
            {
                Herolist[i].gameObject.SetActive(true);
                return Herolist[i];
            }
        }

        GameObject itemobj = NGUITools.AddChild(this.Parent.gameObject, Child);
        PowerAreaHeroItem item = itemobj.GetComponent<PowerAreaHeroItem>();
       
        Herolist.Add(item);
        return item;
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// State 1 requests experience for the chosen member. It does nothing if that member is already
    /// the upgrade member. It asks through the hero message window when the member is appointed. It
    /// warns when the current upgrade member's level is below the building level and then goes
    /// ahead only through ConfirmReplaceExperience.
    /// </summary>
    public void ClickReplaceBtn()
    {
        if (this.BuildingInfo.members.Count == 0)
        {
            return;
        }

        if (OptionState == 1)
        {
            if (this.BuildingInfo.upgradeId == this.BuildingInfo.members[ChooseIndex].memberId)
            {
                return;
            }

            if (Game.PowerAreaMgr.IfAppointByGeniusId(this.BuildingInfo, this.BuildingInfo.members[ChooseIndex].memberId))
            {
                ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroMsgUI");
                var herowin = (PowerAreaHeroMsgUI)window;
                // The callback reads ChooseIndex when it runs, not when the window opens.
                herowin.InitItemBuyMoreUI(2001150, 2001129, (result) =>
                {
                    if (result == PowerAreaHeroMsgUI.Result.OK)
                    {
                        GameSendMsg.C2SExperenceHeroNew(this.BuildingInfo.buildId, this.BuildingInfo.members[ChooseIndex].memberId);
                    }
                });                
                return;                
            }
              
            //如果英雄战力比较低，弹出警告
            for (int i = 0; i < this.BuildingInfo.members.Count; i++)
            {
                // The loop stops at the first member matching upgradeId, whether or not it warns.
                if (this.BuildingInfo.members[i].memberId == this.BuildingInfo.upgradeId)
                {
                    if (this.BuildingInfo.members[i].level < this.BuildingInfo.buildLevel)
                    {
                        MessageCase msg = new MessageCase();
                        msg.Show(ExlDataMgr.GetText(2000489), WorldUIMain.Instance.CenterCityUI, ConfirmReplaceExperience, null, null, null, string.Empty, 0);
                        return;
                    }
                 
                    break;
                }
            }
            // The overlay stays open until the ExperienceAhero handler closes it.
            LittleLoading.Open(3);
            GameSendMsg.C2SExperenceHeroNew(this.BuildingInfo.buildId, this.BuildingInfo.members[ChooseIndex].memberId);
        }
        else
        {
            // On the appoint path, replacing the upgrade member while its level is below the
            // building level needs confirmation and then goes through ConfirmReplace.
            if (this.BuildingInfo.upgradeId == this.BuildingInfo.members[ChooseIndex].memberId 
                && this.BuildingInfo.members[ChooseIndex].level < this.BuildingInfo.buildLevel)
            {
                ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroMsgUI");
                var herowin = (PowerAreaHeroMsgUI)window;

                herowin.InitItemBuyMoreUI(2001151, 2001130, (result) =>
                {
                    if (result == PowerAreaHeroMsgUI.Result.OK)
                    {
                        ConfirmReplace();
                    }
                });
                return;
            }
            // A member already appointed to this building is not appointed again.
            if (Game.PowerAreaMgr.IfAppointByGeniusId(this.BuildingInfo, this.BuildingInfo.members[ChooseIndex].memberId))
            {
                return;
            }

            for (int i = 0; i < this.BuildingInfo.members.Count; i++)
            {
                if (Game.PowerAreaMgr.IfAppointByGeniusId(this.BuildingInfo, this.BuildingInfo.members[ChooseIndex].memberId))
                {
                    int quality = ExlField_GeniusLevel.GetQuality(this.BuildingInfo.members[i].level, this.BuildingInfo.members[i].talent);
                    if (quality >= 4 && CurrentQuality < quality)
                    {
                        MessageCase msg = new MessageCase();
                        msg.Show(ExlDataMgr.GetText(2000488), WorldUIMain.Instance.CenterCityUI, ConfirmReplace, null, null, null, string.Empty, 0);
                        return;
                    }
                }
                
            }
            ConfirmReplace();
        }

    }

    /// <summary>
    /// Confirmation callback of the low-level warning; sends the experience request for the member
    /// selected at that time.
    /// </summary>
    void ConfirmReplaceExperience(object obj)
    {
        LittleLoading.Open(3);
        GameSendMsg.C2SExperenceHeroNew(this.BuildingInfo.buildId, this.BuildingInfo.members[ChooseIndex].memberId);
    }

    /// <summary>
    /// Rechecks CanAppoint when the confirmation runs; on a conflict it pushes a message instead of
    /// sending the request.
    /// </summary>
    void ConfirmReplace(object obj = null)
    {
        var geniusid = this.BuildingInfo.members[ChooseIndex].geniusId;
        //需要检查这个武将是否不能任命到此位置
        if (CanAppoint(geniusid, AppointIndex, this.BuildingInfo))
        {
            LittleLoading.Open(3);
            GameSendMsg.C2SAppointHeroNew(this.BuildingInfo.buildId, this.BuildingInfo.members[ChooseIndex].memberId, AppointIndex);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127163, false);
        }
    }

    /// <summary>
    /// Checks every position except the target one. Each position's member id is resolved to a
    /// genius id, and a match with the chosen genius, or a place in its excluded list compared as
    /// strings, blocks the appointment. Example: with geniusIds [0, 12, 7] and position 1, index 1
    /// is skipped and index 0 resolves to 0, so only member 7 is checked.
    /// </summary>
    bool CanAppoint(int chooseGeniusId, int position,net_pb.PBPeculiarBuildInfo BuildingInfo)
    {
        var limit = ExlField_Genius.GetUnPointGenius(chooseGeniusId);
        for (int i = 0; i < BuildingInfo.geniusIds.Count; i++)
        {
            if (i == position)
            {
                continue;
            }
            var memberId = BuildingInfo.geniusIds[i];

            var posGeniusId = getgeniusid(memberId, BuildingInfo);
            if (posGeniusId != 0)
            {
                if (posGeniusId == chooseGeniusId || limit.Contains(posGeniusId.ToString()))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns 0 for member id 0 or an unknown id, which CanAppoint treats as an empty position.
    /// </summary>
    int getgeniusid(int memberid,net_pb.PBPeculiarBuildInfo BuildingInfo)
    {
        if (memberid != 0)
        {
            for (int i = 0; i < BuildingInfo.members.Count; i++)
            {
                if (BuildingInfo.members[i].memberId == memberid)
                {
                    return BuildingInfo.members[i].geniusId;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Opens the detail window with the current selection, state and position; it does nothing when
    /// the building has no members.
    /// </summary>
    public void ClickViewBtn()
    {
        if (this.BuildingInfo.members.Count == 0)
        {
            return;
        }
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroDetailUI");
        var herowin = (PowerAreaHeroDetailUI)window;
        herowin.InitPowerAreaHeroDetailUI(this, ChooseIndex, this.BuildingInfo, OptionState, AppointIndex);
    }
}
