/*
 * Drives one HUD button that cycles through timed purchase and upgrade countdowns held in a slot
 * array. Slot 0 is set by JudgeShowAir, slot 1 by JudgeShowAcEvolution, and slots 2 and up by
 * JudgeShowAC, one per resId. The first two setters only record state, while JudgeShowAC also
 * shows or hides the button at once. Update steps Index every 3 seconds and, outside the world
 * view, judgeShowAirOrAC shows the first qualifying slot through ShowAc, or hides the button and
 * stops the countdown when none qualifies. OnClickGoldCv hands the last shown entry to the
 * purchase window.
 */
#region

using System;
using UnityEngine;

#endregion

public class WorldUIMainCVBuy : MonoBehaviour
{
    public UILabel TimeLabel;
    public GameObject Btn;

    public GameObject goldCVIcon;
    public GameObject NewBuyCVIcon;


    /// <summary>
    /// Set in Awake, so Instance is null until this component has woken, and a later copy replaces
    /// an earlier one.
    /// </summary>
    private static WorldUIMainCVBuy _instance;
    private int _resInfoId;
    private bool _isUpgrard;
    private bool isNewBuy = false;
    /// <summary>
    /// Seconds left on the entry now shown. Update ticks it into TimeLabel, and OnClickGoldCv
    /// passes it on truncated to int.
    /// </summary>
    private float resTime;

    private UIGrid Grid;
    /// <summary>
    /// Seconds until the next rotation step. It starts at 0, so the first Update moves Index
    /// straight from 0 to 1 and checks at once.
    /// </summary>
    private float CountDown;
    /// <summary>
    /// While false, Update neither rotates nor ticks resTime. Any setter that records a positive
    /// time sets it again.
    /// </summary>
    private bool StartCountDown = true;
    private int Index;

    /// <summary>
    /// Stays -1 until Awake sizes it. Index wraps back to 0 on reaching it.
    /// </summary>
    private int All = -1;
    private AirOrACState[] AirOrACStates;
    private UIWidget Widget;

    /// <summary>
    /// Set when ShowAc hides the button for a zero time. The next ShowAc that gets past those
    /// checks forces both icons to match its entry, then clears the flag.
    /// </summary>
    private bool canRefresh = false;
    private UIGrid parentGrid;

    // Use this for initialization
    private void Awake()
    {
        _instance = this;
        Widget = _instance.gameObject.GetComponent<UIWidget>();
        // Example: 3 CVReplace rows give All 5, with slots 0 and 1 for the two fixed entries and
        // slots 2 to 4 for entries keyed by resId.
        All = ExlDataMgr.CVReplace.GetRowCount() + 2;
        AirOrACStates = new AirOrACState[All];
    }

    /// <summary>
    /// Clears every slot whose resId equals id, not only the first. Slots 0 and 1 never have resId
    /// set and keep 0, so an id of 0 clears them as well.
    /// </summary>
    public void DeleC(int id)
    {
        for (int i = 0; i < AirOrACStates.Length; i++)
        {
            if (AirOrACStates[i] != null)
            {
                if (AirOrACStates[i].resId == id)
                {
                    AirOrACStates[i] = null;
                }
            }
        }
    }

    public static WorldUIMainCVBuy Instance
    {
        get { return _instance; }
    }

    // Update is called once per frame
    private void Update()
    {
        if (StartCountDown)
        {
            if (CountDown > 0)
            {
                CountDown -= RealTime.deltaTime;
            }
            else
            {
                // Index advances before the check, so each 3-second step moves the display on. If
                // that slot does not qualify, judgeShowAirOrAC searches forward from it. In the
                // world view Index still advances but nothing is shown.
                Index++;
                if (Index == All)
                {
                    Index = 0;
                }
                CountDown = 3;
                if (WorldUIMain.Instance.isInWorld == false)
                {
                    judgeShowAirOrAC();
                }
            }

            // When resTime crosses zero, the slot at Index is checked again from its recorded
            // state and shown again only if that still qualifies.
            if (resTime > 0)
            {
                resTime -= RealTime.deltaTime;
                TimeLabel.text = ((int) resTime).ToDayHourMinuteSecondString();

                if (resTime <= 0)
                {
                    judgeShowAirOrACOk();
                }
            }
        }
    }

    /// <summary>
    /// Fills the slot from 2 up that already holds this resId, else the first that is empty or has
    /// resId 0, then stops; if all such slots are taken the state is dropped.
    /// </summary>
    public void JudgeShowAC(bool active, int time = 0, int resId = 0, bool isUpgrard = false,bool  _isNewBuy = false)
    {
        // A time of 0 or below always records the entry as inactive, whatever active was passed.
        if (time <= 0)
        {
            active = false;
        }
        if (active)
        {
            StartCountDown = true;
        }
        // Shows or hides the whole button before the slot is recorded. A hide here happens even if
        // other slots still hold active entries.
        UpdateActive(active);

        int slot = -1;
        for (int i = 2; i < All; i++)
        {
            if (AirOrACStates[i] != null && AirOrACStates[i].resId == resId)
            {
                slot = i;
                break;
            }
        }

        for (int i = 2; i < All; i++)
        {
            // With a matching slot only that index passes, otherwise the first free one does. The
            // return below means at most one slot is written per call.
            if (slot >= 0 ? i == slot : (AirOrACStates[i] == null || AirOrACStates[i].resId == 0))
            {
                if (AirOrACStates[i] == null)
                {
                    var _AirOrACState = new AirOrACState();

                    AirOrACStates[i] = _AirOrACState;
                }


                AirOrACStates[i].active = active;
                AirOrACStates[i].time = time;
                AirOrACStates[i].resId = resId;
                AirOrACStates[i].isUpgrard = isUpgrard;
                AirOrACStates[i]._isNewBuy = _isNewBuy;
                AirOrACStates[i].IsAir = false;

                // For non-new-buy entries, when the manager exists and is not in new-buy mode, the
                // recorded time becomes the gold buy time if bought, else the upgrade time,
                // truncated to int. Active was already decided from the passed time, so an active
                // entry can end up with time 0, which judgeShowAirOrACOk skips.
                if (!_isNewBuy)
                    if (Game.CVMgr != null)
                        if (!Game.CVMgr.isNewBuy)
                        {

                            if (Game.CVMgr.GoldCvStrctInfoC.IsBuy)
                            {
                                AirOrACStates[i].time = (int) Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime;

                            }
                            else
                            {
                                AirOrACStates[i].time = (int) Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime;

                            }

                        }
                return;
            }
        }
    }

    /// <summary>
    /// Toggles the button's own GameObject and repositions the parent UIGrid so its siblings close
    /// up. The grid is looked up once and cached. Unity skips Update on inactive objects, so hiding
    /// here also pauses rotation until something reactivates the button.
    /// </summary>
    private void UpdateActive(bool active)
    {
        if (active && !WorldUIMain.Instance.isInWorld)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                if (parentGrid == null)
                {
                    parentGrid = transform.parent.GetComponent<UIGrid>();
                }
                if (parentGrid != null)
                {
                    parentGrid.Reposition();
                }
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                if (parentGrid == null)
                {
                    parentGrid = transform.parent.GetComponent<UIGrid>();
                }
                if (parentGrid != null)
                {
                    parentGrid.Reposition();
                }
            }
        }
    }

    /// <summary>
    /// With visable false and the default id and time, it only hides. With an id, it records that
    /// entry as inactive, hides, then still falls through to judgeShowAirOrAC so another slot can
    /// take the button. With visable true it just searches for a slot to show.
    /// </summary>
    public void SetBtnActive(bool visable, int id = 0, int time = -1)
    {
        if (!visable)
        {
            if (id == 0 && time == -1)
            {
                SetTotalBtnUnvisable();
                return;
            }
            else
            {
                JudgeShowAC(false, time, id);
                SetTotalBtnUnvisable();
            }
        }
        judgeShowAirOrAC();
    }

    /// <summary>
    /// Records slot 0 only. A countdown of 0.9 truncates to 0 and is recorded as inactive, while
    /// 5.7 becomes 5 and restarts rotation. Nothing is shown until a rotation step reaches this
    /// slot.
    /// </summary>
    public void JudgeShowAir(float countdown)
    {
        bool active = false;
        var time = (int) countdown;
        if (time > 0)
        {
            active = true;
            StartCountDown = true;
        }

        if (AirOrACStates[0] == null)
        {
            var _AirOrACState = new AirOrACState();

            AirOrACStates[0] = _AirOrACState;
        }

        AirOrACStates[0].active = active;
        AirOrACStates[0].time = time;
        // IsAir makes ShowAc keep this slot's own time instead of reading the gold time.
        AirOrACStates[0].IsAir = true;
    }

    /// <summary>
    /// Same as JudgeShowAir but for slot 1, which is also flagged IsAir and so keeps its own time.
    /// </summary>
    public void JudgeShowAcEvolution(float countdown)
    {
        bool active = false;
        var time = (int) countdown;
        if (time > 0)
        {
            active = true;
            StartCountDown = true;
        }

        if (AirOrACStates[1] == null)
        {
            var _AirOrACState = new AirOrACState();

            AirOrACStates[1] = _AirOrACState;
        }

        AirOrACStates[1].active = active;
        AirOrACStates[1].time = time;
        AirOrACStates[1].IsAir = true;
    }

    /// <summary>
    /// Tries each of the All slots once, starting at Index and wrapping. Example: with All 5 and
    /// Index 3, slots 3, 4, 0, 1 and 2 are tried. On success Index is left on the shown slot.
    /// </summary>
    public void judgeShowAirOrAC()
    {
        for (int i = 0; i < All; i++)
        {
            if (judgeShowAirOrACOk()) return;
            Index++;
            if (Index == All)
            {
                Index = 0;
            }
        }
        SetTotalBtnUnvisable();
        StartCountDown = false;
    }

    private bool judgeShowAirOrACOk()
    {
        // A slot qualifies only if it exists, is active and has a recorded time above 0.
        if (Index < AirOrACStates.Length && AirOrACStates[Index] != null && AirOrACStates[Index].active == true &&
            AirOrACStates[Index].time > 0)
        {
            ShowAc(AirOrACStates[Index].active, AirOrACStates[Index].time, AirOrACStates[Index].resId,
                AirOrACStates[Index].isUpgrard, AirOrACStates[Index]._isNewBuy, AirOrACStates[Index].IsAir);

            // Re-enables the widget that SetTotalBtnUnvisable disabled and repositions the parent
            // grid for the visible button.
            if (Widget != null)
            {
                Widget.enabled = true;
            }

            if (gameObject != null)
            {
                var grid =
                    gameObject.transform.parent.gameObject.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// For non-new-buy carrier entries the label time is read again from the gold carrier info, so a
    /// zero buy or upgrade time hides the button at once; the air and evolution slots keep their own.
    /// </summary>
    private void ShowAc(bool active, int time = 0, int resId = 0, bool isUpgrard = false,bool _isNewBuy = false, bool isAir = false)
    {
        // The object is activated before the checks below, so an entry that fails them is shown
        // and hidden again within this call.
        gameObject.SetActive(true);

        if (!Btn.gameObject.activeSelf)
        {
            Btn.SetActive(true);
        }
        if (!TimeLabel.gameObject.activeSelf)
        {
            TimeLabel.gameObject.SetActive(true);
        }
        // These describe the shown entry for Update and OnClickGoldCv, and they are written even
        // when the entry is hidden just below.
        isNewBuy = _isNewBuy;
        resTime = time;
        if (_isNewBuy)
        {
            if (goldCVIcon.activeSelf)
            {
                goldCVIcon.SetActive(false);
            }
            if (!NewBuyCVIcon.activeSelf)
            {
                NewBuyCVIcon.SetActive(true);
            }
            if (resTime <= 0)
            {
                canRefresh = true;
                SetTotalBtnUnvisable();
                return;
            }
        }
        else
        {
            if (!goldCVIcon.activeSelf)
            {
                goldCVIcon.SetActive(true);
            }
            if (NewBuyCVIcon.activeSelf)
            {
                NewBuyCVIcon.SetActive(false);
            }
            if (!isAir && !Game.CVMgr.isNewBuy)
            {
                if (Game.CVMgr.GoldCvStrctInfoC.IsBuy)
                {
                    resTime = Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime;
                    if (resTime <= 0)
                    {
                        canRefresh = true;
                        SetTotalBtnUnvisable();
                        return;
                    }
                }
                else
                {
                    resTime = Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime;
                    if (resTime <= 0)
                    {
                        canRefresh = true;
                        SetTotalBtnUnvisable();
                        return;
                    }
                }
            }
        }

        // Callers only pass active states, but an inactive one would still have its label and ids
        // written after hiding.
        if (!active)
        {
            SetTotalBtnUnvisable();
        }


        // Sets both icons directly, without the activeSelf checks, so icons left from a hidden
        // entry match this one.
        if (canRefresh)
        {
            if (_isNewBuy)
            {
                goldCVIcon.SetActive(false);
                NewBuyCVIcon.SetActive(true);
            }
            else
            {
                goldCVIcon.SetActive(true);
                NewBuyCVIcon.SetActive(false);
            }
            canRefresh = false;
        }

        TimeLabel.text = ((int) resTime).ToDayHourMinuteSecondString();
        // Kept for OnClickGoldCv, which sends the last shown entry.
        _resInfoId = resId;
        _isUpgrard = isUpgrard;
    }

    /// <summary>
    /// Hides the button, the label and the widget, then the object itself, and repositions the
    /// parent grid. While hidden, Update does not run.
    /// </summary>
    private void SetTotalBtnUnvisable()
    {
        if (Btn.activeSelf)
        {
            Btn.SetActive(false);
        }
        if (TimeLabel.gameObject.activeSelf)
        {
            TimeLabel.gameObject.SetActive(false);
        }

        if (Widget != null)
        {
            Widget.enabled = false;
        }

        gameObject.SetActive(false);
        RefreshPositon();
    }

    /// <summary>
    /// Uses its own cached Grid field, separate from parentGrid, although both come from the same
    /// parent.
    /// </summary>
    private void RefreshPositon()
    {
        if (Grid == null)
        {
            Grid = transform.parent.GetComponent<UIGrid>();
        }
        if (Grid != null)
        {
            Grid.Reposition();
        }
    }

    public void ClickAirOrEvolutionAC()
    {
    }

    public void OnClickGoldCv()
    {
        // Passes the last shown entry's resId, upgrade flag, new-buy flag and remaining seconds
        // truncated to int. The popup call runs even when the window is not a CvGoldBuyItem.
        var win = WorldUIMain.Instance.OpenWindowsBaseByPay("Prefabs/Base/CvGoldBuyItem");
        var win2 = win as CvGoldBuyItem;
        if (win2 != null)
        {
            win2.CvGoldInit(_resInfoId, _isUpgrard,isNewBuy, (int) resTime);
        }
        Game.PopupControlMgr.InitPlay();
    }

    /// <summary>
    /// One record per slot. time is a whole-second snapshot taken when the setter ran.
    /// </summary>
    public class AirOrACState
    {
        public bool IsAir;
        public bool active;
        public int time;
        public int resId;
        public bool isUpgrard;
        public bool _isNewBuy;
    }
}
