/*
 * Drives the league match sign-up screen. It builds one button per selectable day, lists that
 * day's time slots as rows, and tracks the one selected slot in lastUIInfo and lastBean. Choosing
 * a day through RefreshDayList rebuilds the rows and tries to auto-select the earliest slot
 * already signed for that day. Server events subscribed while the panel is enabled rerun the day
 * list or the button refresh. RefreshSignBtnState is the shared end point that decides which of
 * the sign-up, confirm and cancel buttons show and which are enabled, and disabling the panel
 * clears the selection and the day.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;
public class BattleSignUpPanel : MonoBehaviour
{
    public UIScrollView TimeCompetitionScroll;
    public UIButton SignUpBtn;
    public UIButton TimeTitle_TipBtn;
    public UILabel SignCountLabel;
    public UITable TimeCompetitionTable;
    public GameObject TimeCompetitionPre;
    public UILabel UTCTimeLab;
    public UIButton ConfirmedBtn;
   
    public UIButton CancelBtn;
    public UILabel ConfirmedBtnLabel;
    /// <summary>
    /// The selected slot row and its data are set and cleared together; null means nothing is
    /// selected, which leaves sign-up disabled.
    /// </summary>
    public TimeCompetitionInfo lastUIInfo = null;
    public TimeCompetitionBean lastBean = null;
    public UITable TypeBtnGrid;
    public UISprite ConfirmedSpr;
    /// <summary>
    /// Prefab template loaded in Awake and cloned by GetFreeDayItem; the field shares its name with
    /// the LeagueMatchDayItem component type.
    /// </summary>
    private GameObject LeagueMatchDayItem;

    public UILabel ConfirmedLabel;
    public GameObject CountBtn;
    public GameObject AllianceCountBtn;
    public GameObject SelectDateTip;
    public GameObject DetailTip;

    /// <summary>
    /// Confirmed-count label colors: green once confirmed members reach the required count, red
    /// below it.
    /// </summary>
    private Color greenColor = new Color(154f / 255f, 1f, 124f / 255f);
    private Color redColor = new Color(1f, 83f / 255f, 83f / 255f);
    /// <summary>
    /// Selected day id, or -1 when no day is chosen; OnDisable resets it to -1.
    /// </summary>
    private int dayId = -1;

    /// <summary>
    /// Pool of day buttons: items are hidden rather than destroyed and are reused by
    /// GetFreeDayItem.
    /// </summary>
    private List<LeagueMatchDayItem> dayItemList = new List<LeagueMatchDayItem>();

    void Awake()
    {
        LeagueMatchDayItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/LeagueMatchDayItem");
        ConfirmedSpr.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so they only fire while the panel is
        // enabled and are not stacked again when it is re-enabled.
        Game.Instance.S2CBattleConfirmMembersEvent += BattleConfirmMembersHandle;
        Game.Instance.S2CBattleConfirmEvent += BattleConfirmHandle;
    }

    void OnDisable()
    {
        // Clearing the selection means the next opening starts with nothing chosen until
        // RefreshSignUpPanel runs.
        lastUIInfo = null;
        lastBean = null;
        dayId = -1;
        Game.Instance.S2CBattleConfirmMembersEvent -= BattleConfirmMembersHandle;
        Game.Instance.S2CBattleConfirmEvent -= BattleConfirmHandle;
    }

    void Update()
    {
        // The server time is divided by 1000 before formatting, so GetServerTimeMilliseconds is treated
        // as milliseconds here.
        UTCTimeLab.text = string.Format(ExlDataMgr.GetText(2001261), DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000), 0));
    }

    /// <summary>
    /// When the confirmed member list changes, reopens the day of the first signed-up slot so its
    /// rows and confirmed count are redrawn, then refreshes the buttons.
    /// </summary>
    private void BattleConfirmMembersHandle(S2CBattleConfirmMembers pbdata)
    {
        var result = Game.LeagueMatchMgr.GetSignUpTimeComBean();
        if (result != null && result.Count > 0)
        {
            RefreshDayList(result[0].GetDayId());
        }
        RefreshSignBtnState();
    }

    /// <summary>
    /// After a confirm reply, refreshes the buttons and reinitialises the selected row from its
    /// bean so the row matches the updated data.
    /// </summary>
    private void BattleConfirmHandle(PBInt pbdata)
    {
        RefreshSignBtnState();
        if (lastUIInfo != null && lastBean != null)
        {
            lastUIInfo.Init(lastBean);
        }
    }

    /// <summary>
    /// Opens the member list for the selected slot; does nothing when no slot is selected.
    /// </summary>
    public void OnConfirmedLabelClick()
    {
        if (lastBean == null)
        {
            return;
        }
        // The opened window is cast directly to LeagueMembersUI, so the prefab at this path must
        // carry that component.
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/LeagueMatch/LeagueMembersUI");
        LeagueMembersUI LeagueUI = (LeagueMembersUI)ui;
        var confirmMembers = lastBean.GetConfirmedMembers();        
        LeagueUI.Initial(confirmMembers);        
    }

    public void OnConfirmedHelpClick()
    {
        // The tip has a title and three table texts on separate lines, anchored at the confirmed
        // label.
        string title = ExlDataMgr.GetText(2001122);
        string des = string.Format("{0}\n{1}\n{2}", ExlDataMgr.GetText(2001119), ExlDataMgr.GetText(2001120),ExlDataMgr.GetText(2001121));
        DesTipMgr.OnenTip(title, des, ConfirmedLabel.gameObject, Vector3.zero, true);
    }

    /// <summary>
    /// Rebuilds the day buttons, then opens the day of the first signed-up slot, or passes -1 to
    /// show the choose-a-date tip when the alliance has no sign-ups. The count label puts a table
    /// text before used/max sign-ups; for example, two sign-ups against a maximum of 3 gives
    /// "…：2/3".
    /// </summary>
    public void RefreshSignUpPanel()
    {
        RefreshDayPage();
        var signUps = Game.LeagueMatchMgr.GetSignUpTimeComBean();
        if (signUps != null && signUps.Count > 0)
        {
            RefreshDayList(signUps[0].GetDayId());
            SignCountLabel.text = string.Format("{2}：{0}/{1}", signUps.Count, Game.LeagueMatchMgr.GetMaxSignCount(), ExlDataMgr.GetText(2001287));
        }
        else
        {
            RefreshDayList(-1);
            SignCountLabel.text = string.Format("{2}：{0}/{1}", 0, Game.LeagueMatchMgr.GetMaxSignCount(), ExlDataMgr.GetText(2000885));
        }
    }

    /// <summary>
    /// Shows the confirmed-member count for a signed slot and hides it for a null bean, no sign-ups
    /// or an unsigned slot. The required count comes from the first sign-up entry, not from
    /// timeBean. For example, 4 confirmed against a requirement of 5 shows red; 5 or more turns
    /// green with a different text.
    /// </summary>
    public void RefershConfirmedCount(TimeCompetitionBean timeBean)
    {
        var result = Game.LeagueMatchMgr.GetSignUpTimeComBean();
        if (timeBean == null || result == null || result.Count < 1 || !timeBean.GetSignState())
        {
            ConfirmedLabel.gameObject.SetActive(false);
            return;
        }
        List<BattleConfirmMember> members = timeBean.GetConfirmedMembers();
        ConfirmedLabel.gameObject.SetActive(true);
        if (members != null && members != null)
        {
            if (members.Count >= result[0].GetExlSignCount())
            {
                ConfirmedLabel.color = greenColor;
                ConfirmedLabel.text = string.Format("[u]{0}：{1}/{2}[/u]", ExlDataMgr.GetText(2001126), members.Count, result[0].GetExlSignCount());
            }
            else
            {
                ConfirmedLabel.color = redColor;
                ConfirmedLabel.text = string.Format("[u]{0}：{1}/{2}[/u]", ExlDataMgr.GetText(2001124), members.Count, result[0].GetExlSignCount());
            }
        }
        else
        {
            // A null member list is shown as 0 confirmed, in red.
            ConfirmedLabel.color = redColor;
            ConfirmedLabel.text = string.Format("[u]{0}：{1}/{2}[/u]", ExlDataMgr.GetText(2001124), 0, result[0].GetExlSignCount());
        }
    }
    /// <summary>
    /// 刷新当前报名日期页面按钮
    /// </summary>
    private void RefreshDayPage()
    {
        // Hides every pooled button first, so GetFreeDayItem reuses them in order and surplus
        // buttons from a longer previous list stay hidden.
        HideAllFreeDayItem();
        List<int> days = Game.LeagueMatchMgr.GetDayList();
        if (days!=null&&days.Count>0)
        {
            for (int i=0;i<days.Count;i++)
            {
                LeagueMatchDayItem item = GetFreeDayItem();
                // Each day id is formatted with mode 1 for the button caption, and RefreshDayList
                // is handed to the item as its callback.
                string format = DateTimeExtend.ToTimeFormatStringByQuan(days[i], 1);
                item.Init(days[i],format, RefreshDayList);
            }
        }
        TypeBtnGrid.RepositionLate();
    }
    
    /// <summary>
    /// Selects the given day, where -1 means none. It highlights the matching day button, clears
    /// the selection and hides all slot rows, then fills one row per slot of that day in list
    /// order. Row indexes count only the matching slots, so rows are packed from 0. If one row is
    /// the earliest signed slot, it goes through SelectTimeCom.
    /// </summary>
    private void RefreshDayList(int dayId)
    {
        this.dayId = dayId;
        for (int i = 0; i < dayItemList.Count; i++)
        {
            if (dayItemList[i].CurTypeId==dayId)
            {
                dayItemList[i].ClickSetActive(true);
            }
            else
            {
                dayItemList[i].ClickSetActive(false);
            }
        }

        // The selection is cleared before rows are rebuilt, so a row left over from another day
        // never stays selected.
        lastUIInfo = null;
        lastBean = null;
        ExtendTransformTools.ShowAllChild(TimeCompetitionTable.transform, false);
        SelectDateTip.SetActive(dayId==-1);            
        DetailTip.SetActive(!(dayId == -1));
        bool signed = false;
        if (dayId!=-1)
        {
            List<TimeCompetitionBean> competitionBean = Game.LeagueMatchMgr.GetTimeCompetitionBeanList();
            if (competitionBean!=null&&competitionBean.Count>0)
            {
                var firstSignedBean = GetFirstSignedBean(dayId);                
                int index = 0;
                for (int i = 0; i < competitionBean.Count; ++i)
                {
                    if (competitionBean[i] == null)
                    {
                        continue;
                    }

                    if (competitionBean[i].GetDayId() != dayId)
                    {
                        continue;
                    }
                    // The bitwise OR keeps the loop running over every slot while remembering
                    // whether any row was auto-selected.
                    signed |= RefreshItemTimeInfo(competitionBean[i],firstSignedBean,index++);                    
                }
            }
        }        
        // SelectTimeCom refreshes the buttons itself when it selects, so this call covers the case
        // where no row matched.
        if (!signed)
        {
            RefreshSignBtnState();
        }        
        TimeCompetitionTable.Reposition();
        TimeCompetitionScroll.ResetPosition();        
    }

    /// <summary>
    /// Fills the row at position index, creating it from TimeCompetitionPre if it does not exist
    /// yet. Returns true only when this bean is the earliest signed slot, after handing it to
    /// SelectTimeCom.
    /// </summary>
    private bool RefreshItemTimeInfo(TimeCompetitionBean timeBean,TimeCompetitionBean firstSignedBean,int index)
    {
        GameObject info = ExtendTransformTools.GetOrCreateChild(TimeCompetitionTable.transform, index, TimeCompetitionPre);
        var timeCompetitionInfo = info.GetComponent<TimeCompetitionInfo>();
        if (timeCompetitionInfo != null)
        {
            timeCompetitionInfo.Init(timeBean);
            if (firstSignedBean != null && firstSignedBean == timeBean)
            {
                SelectTimeCom(timeCompetitionInfo, firstSignedBean);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取对应日已报名的最早的比赛
    /// </summary>
    /// <param name="dayId"></param>
    /// <returns></returns>
    private TimeCompetitionBean GetFirstSignedBean(int dayId)
    {
        // Scans sign-ups backwards and keeps the one on dayId with the smallest start time. On
        // equal start times the higher-indexed entry, met first, is kept. For example, signed
        // slots on that day starting at 20 and 14 yield the one at 14; the result is null when
        // none match.
        var signUps = Game.LeagueMatchMgr.GetSignUpTimeComBean();
        if (signUps == null || signUps.Count < 1)
        {
            return null;
        }
        TimeCompetitionBean result = null;
        for (int i = signUps.Count - 1; i > -1; --i)
        {
            if (signUps[i].GetDayId() == dayId)
            {
                if (result == null)
                {
                    result = signUps[i];
                }
                else if (signUps[i].GetStartTime() < result.GetStartTime())
                {
                    result = signUps[i];
                }
            }            
        }
        return result;
    }

    public void SelectTimeCom(TimeCompetitionInfo uiInfo, TimeCompetitionBean bean)
    {
        // Clicks are ignored when the player has no alliance, when CanSignUpForRank is false, or
        // when the sign-up cap is reached and this slot is not already signed.
        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo == null)
        {
            return;
        }

        if (!Game.LeagueMatchMgr.CanSignUpForRank())
        {
            return;
        }

        if (Game.LeagueMatchMgr.GetSignUpTimeComBean().Count >= Game.LeagueMatchMgr.GetMaxSignCount() && !bean.GetSignState())
        {
            return;
        }

        // Clicking the selected row again deselects it only if it is unsigned; a signed slot stays
        // selected.
        if (lastUIInfo == uiInfo && !bean.GetSignState())
        {
            lastUIInfo.SetSelectState(false);
            lastUIInfo = null;
            lastBean = null;
            RefreshSignBtnState();
            return;
        }

        // Any other previous row is unhighlighted before the clicked row becomes the selection.
        if (lastUIInfo != null)
        {
            lastUIInfo.SetSelectState(false);
            lastUIInfo = null;
            lastBean = null;
        }
        if (uiInfo != null)
        {
            lastUIInfo = uiInfo;
            lastBean = bean;
        }
        if (lastUIInfo != null)
        {
            lastUIInfo.SetSelectState(true);
        }
        RefreshSignBtnState();
    }

    /// <summary>
    /// With no selection, or an unsigned slot while the cap is full, only a disabled sign-up button
    /// shows. A signed slot shows confirm and cancel instead, each enabled by its own rule. An
    /// unsigned slot under the cap enables sign-up only when GetSignLimit is true and its progress
    /// is below its maximum, for example 3 of 5 enabled and 5 of 5 disabled.
    /// </summary>
    private void RefreshSignBtnState()
    {
        RefershConfirmedCount(lastBean);
        // Hidden first; RefreshMemberConfirmedState shows it again only for a signed slot whose
        // confirm button is active.
        ConfirmedSpr.gameObject.SetActive(false);
        if (lastBean == null || (lastBean != null && !lastBean.GetSignState() && Game.LeagueMatchMgr.GetSignUpTimeComBean().Count >= Game.LeagueMatchMgr.GetMaxSignCount()))
        {
            SetBtnState(false);
            SignUpBtn.isEnabled = false;
        }
        else if (lastBean != null && lastBean.GetSignState())
        {
            SetBtnState(true);
            RefreshLimitState();
            RefreshMemberConfirmedState();
        }
        else if (lastBean != null)
        {
            SetBtnState(false);
            if (Game.LeagueMatchMgr.GetSignLimit() && lastBean.GetSignProcess() < lastBean.GetMaxProcess())
            {
                SignUpBtn.isEnabled = true;
            }
            else
            {
                SignUpBtn.isEnabled = false;
            }
        }        
    }

    private void SetBtnState(bool isSigned)
    {
        // Sign-up and the confirm/cancel pair are never shown together.
        SignUpBtn.gameObject.SetActive(!isSigned);
        ConfirmedBtn.gameObject.SetActive(isSigned);
        CancelBtn.gameObject.SetActive(isSigned);
    }

    private void RefreshLimitState()
    {
        // Cancel is enabled only while both CanSignUp and GetSignLimit are true.
        if (Game.LeagueMatchMgr.CanSignUp() && Game.LeagueMatchMgr.GetSignLimit())
        {
            CancelBtn.isEnabled = true;
        }
        else
        {
            CancelBtn.isEnabled = false;
        }
    }

    private void RefreshMemberConfirmedState()
    {
        // Relies on lastBean being set; it is only called from the signed branch of
        // RefreshSignBtnState.
        bool active = lastBean.GetConfirmedBtn();
        if (active)
        {
            ConfirmedSpr.gameObject.SetActive(true);
            ConfirmedBtn.isEnabled = true;
            ConfirmedBtnLabel.text = ExlDataMgr.GetText(2001126);
        }
        else
        {
            ConfirmedSpr.gameObject.SetActive(false);
            ConfirmedBtn.isEnabled = false;
            ConfirmedBtnLabel.text = ExlDataMgr.GetText(2001127);
        }
    }

    public void TimeTitle_TipBtnClick()
    {
        var msg2 = ExlDataMgr.GetText(2001029);
        DesTipMgr.OnenTip(string.Empty, msg2, gameObject, new Vector3(0, 20, 0), false);
    }

    //点击报名按钮
    public void SignUpBtnClick()
    {
        // Nothing happens without a selection. A rank that cannot sign up gets an error tip. When
        // GetSignLimit is true and the slot is unsigned, the request is sent under a 3-second
        // loading overlay; when GetSignLimit is false, only the buttons are refreshed.
        if (lastBean == null)
        {
            return;
        }
        if (!Game.LeagueMatchMgr.CanSignUpForRank())
        {
            Game.LeagueMatchMgr.ErrorTip(10);
            return;
        }
        if (Game.LeagueMatchMgr.GetSignLimit())
        {
            if (!lastBean.GetSignState())
            {
                LittleLoading.Open(3f);
                GameSendMsg.C2SBattleSignUp(lastBean.GetId());
            }
        }
        else
        {
            RefreshSignBtnState();
        }
    }

    public void OnLookBtnClick()
    {
        // The window is cast and initialised only if it was actually opened.
        ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LeagueMatch/LeagueCanSignPanel");
        if (ui != null)
        {
            LeagueCanSignPanel LeagueUI = (LeagueCanSignPanel)ui;
            LeagueUI.Init();
        }
    }

    public void InitAllFreeDay()
    {
 
    }

    public void HideAllFreeDayItem()
    {
        for (int i = 0; i < dayItemList.Count; i++)
        {
            dayItemList[i].gameObject.SetActive(false);
        }
    }

    public LeagueMatchDayItem GetFreeDayItem()
    {
        for (int i = 0; i < dayItemList.Count; i++)
        {
            if (!dayItemList[i].gameObject.activeSelf)
            {
                dayItemList[i].gameObject.SetActive(true);
                return dayItemList[i];
            }
        }
        GameObject go = NGUITools.AddChild(TypeBtnGrid.gameObject, LeagueMatchDayItem);
        go.SetActive(true);
        LeagueMatchDayItem item = go.GetComponent<LeagueMatchDayItem>();
        dayItemList.Add(item);
        return item;
    }

    public void OnCancelBtnClick()
    {
        // Asks for confirmation first, and the dialog's callback OnCancelBtnClick1 sends the
        // cancel; nothing happens when GetSignLimit is false.
        if (Game.LeagueMatchMgr.GetSignLimit())
        {
            MessageCase MessageBox = new MessageCase();
            MessageBox.Show(ExlDataMgr.GetText(2001286), WorldUIMain.Instance.CenterCityUI,OnCancelBtnClick1);
        }
    }

    private void OnCancelBtnClick1(object obj)
    {
        // CanSignUp is checked again when the dialog is answered, not when it was opened.
        if (Game.LeagueMatchMgr.CanSignUp())
        {
            if (lastBean == null)
            {
                return;
            }
            LittleLoading.Open(3f);
            if (lastBean.GetSignState())
            {
                GameSendMsg.C2SBattleCancelSignUp(lastBean.GetId());
            }
        }
    }

    public void OnConfirmedBtnClick()
    {
        // The confirm request goes through the league manager only when the selected slot reports
        // its confirm button as active.
        if (lastBean != null && lastBean.GetConfirmedBtn())
        {
            Game.LeagueMatchMgr.C2SBattleConfirm(lastBean);
        }        
    }
    //创建提示信息
    public void OnCountBtnClick()
    {
        // Joins four table texts with line breaks into an untitled tip anchored on CountBtn.
        string title = string.Empty;
        string content = string.Format("{0}\n{1}\n{2}\n{3}", ExlDataMgr.GetText(2001313), ExlDataMgr.GetText(2001314), ExlDataMgr.GetText(2001315), ExlDataMgr.GetText(2001316));
        DesTipMgr.OnenTip(title, content, CountBtn, Vector3.zero, false);
    }

    public void OnAllianceCountBtnClick()
    {
        // Same untitled tip with two table texts, anchored on AllianceCountBtn.
        string title = string.Empty;
        string content = string.Format("{0}\n{1}", ExlDataMgr.GetText(2001318), ExlDataMgr.GetText(2001319));
        DesTipMgr.OnenTip(title, content, AllianceCountBtn, Vector3.zero, false);
    }
}
