/*
 * Drives the main-screen quest bar. It picks which empire quest to show: the recommended one, or a
 * finished one waiting to be collected. It renders that quest's translated text and colours. On
 * click it either delivers the reward or guides the player to the quest's target. Refresh runs on
 * enable and after each mission response; when the display switches between progress and collect
 * modes, it flattens the bar with a scale tween, lets SetQuest swap the content, and then expands
 * the bar again. Guiding ends in FindBtn (a UI arrow kept over a named button every frame), in a
 * camera tween followed by a land arrow in MoveFinish, or in GoToPirate for world targets, while
 * Update blinks a hint finger on a config-driven cycle below a set base level.
 */
using net_pb;
using UnityEngine;

public class AjustQuest : MonoBehaviour
{
    public GameObject ScaleObj;
    public TweenScale Ts;
    public UILabel QuestLab;
    public BoxCollider QuestBox;
    public GameObject ThisFinger;
    /// <summary>
    /// Seconds left in the current shown or hidden phase of the hint finger blink; Update subtracts
    /// real time from it and flips IfShowFinger once it drops below zero.
    /// </summary>
    private float CountDown;
    /// <summary>
    /// Full blink cycle length and its visible part, read from config row 100 in Awake; the hidden
    /// part is AllTime minus ShowTime.
    /// </summary>
    private float AllTime;
    private float ShowTime;
    private EmpireQuest quest;
    /// <summary>
    /// Level gate from config row 100: the finger blinks only while BaceLv is below it.
    /// </summary>
    private int ShowLv;
    /// <summary>
    /// Cached CVBase level, refreshed on enable and on each city data event; GotoBuilding and
    /// SetAjustGuideEffect read this cached value.
    /// </summary>
    private int BaceLv;
    /// <summary>
    /// Blink phase flag: true while ThisFinger should be visible.
    /// </summary>
    private bool IfShowFinger;
    public GameObject Effect;
    /// <summary>
    /// Object the next arrow points at, set by the guide paths, SetTarget or the building search,
    /// and read every frame by MoveToBtn.
    /// </summary>
    private GameObject Target;
    private CityBuildingMgr targetMgr;
    public GameObject EffectScale;
    //QuestLine
    [HideInInspector]public int RecommonedFinishedID;
    [HideInInspector]public int RecommonedID;
    private Vector3 Smaller = new Vector3(0.05f,0.05f,0.05f);
    private bool Twoline;
    /// <summary>
    /// Guide restores position 1, and SetBoxFalse moves the finger to position 2 when the bar is
    /// closed.
    /// </summary>
    private Vector3 FingerPositon1 = new Vector3(28,-4,0.2f);
    private Vector3 FingerPositon2 = new Vector3(-216, -4, 0.2f);

    public GameObject Collection;
    public GameObject ExclamationMark;
    /// <summary>
    /// Last mission response given to Refresh, kept so the deferred tween callback and
    /// ResetQuestLater can pass it to SetQuest.
    /// </summary>
    private S2CMissionInfo Info;
    public UISprite TanHaoBack;
    /// <summary>
    /// True when the bar shows a finished quest to collect. OldShowCollect holds the value from
    /// before the latest Refresh that had a response, so a mode change can be detected.
    /// </summary>
    private bool ShowCollect;
    private bool OldShowCollect;

    public UISprite Tao;
    public TweenScale AllTs;

    public UISprite BackEffect;

    public GameObject LiziEffect;
    public static AjustQuest Instance;

    public GameObject QuestFinger;
    public GameObject QuestEffect;
    public GameObject LandFinger;
    /// <summary>
    /// Quest whose description is shown, chosen by Refresh or RefreshForGuide.
    /// </summary>
    private int ShowQuestID;
    private TweenPosition CityTP;
    /// <summary>
    /// False after SetBoxFalse; it suppresses the Effect flash in SetQuest and the guide effect
    /// until ShowQuest opens the bar again.
    /// </summary>
    private bool ShowQuestBar=true;
    /// <summary>
    /// Arrow prefab loaded in Awake and instantiated on demand as QuestFinger or LandFinger.
    /// </summary>
    private GameObject AddChild; 
    private Vector3 Vone = new Vector3(1f,1,1f);
    /// <summary>
    /// Only y is zero, so tweening from Vone to Vzero flattens the bar vertically and keeps its
    /// width.
    /// </summary>
    private Vector3 Vzero=new Vector3(1f,0,1f);
    /// <summary>
    /// Each list holds one delegate so that exact instance can later be passed to RemoveOnFinished.
    /// </summary>
    private System.Collections.Generic.List<EventDelegate> tweenEvtList;
    private System.Collections.Generic.List<EventDelegate> AlltweenEvtList;
    private Color Yellow= new Color(1,239/255f,107/255f,1);
    private Color Green= new Color(160/255f,1,131/255f,1);
    /// <summary>
    /// Same value as Green; SetCollection applies it to Tao.
    /// </summary>
    private Color Green2 = new Color(160 / 255f, 1, 131 / 255f, 1);

    /// <summary>
    /// Cleared at the start of Refresh and set again by SetQuest or ResetQuestLater, so clicks
    /// while a switch is pending are ignored.
    /// </summary>
    private bool CanClick = true;
    private bool IFShowQuest = true;
    /// <summary>
    /// False when the camera search returned a zero vector and the camera stayed where it was.
    /// </summary>
    private bool FindedLand = true;
    private int EmpireQuestType;
    private Vector3 TwoLineHeight= new Vector3(1,1.36f,1);
    /// <summary>
    /// Cached by ShowGuideFinger so ShowGaiPian can enable the same renderer later.
    /// </summary>
    private MeshRenderer gaipian1Meshrenderer;

    /// <summary>
    /// Building matched by the last successful GotoBuilding search.
    /// </summary>
    public CityBuildingMgr TargetMgr
    {
        get
        {
            return targetMgr;
        }

        set
        {
            targetMgr = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        // This runs before AllTime and ShowTime are parsed, so the countdown it sets is replaced
        // below.
        HideThisFinger();
        // After one second the finger is shown, if ShowThisFinger's conditions allow.
        Invoke("ShowThisFinger",1);
        AddChild=(GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/QuestFinger");
        QuestBox.enabled = true;
        Effect.SetActive(false);
        // float.Parse and int.Parse throw if these config entries are not numeric.
        AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
        ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
        ShowLv = int.Parse(ExlField_GameConfig.GetArg1(100));
        IfShowFinger = true;
        // Blinking starts in the visible phase.
        CountDown = ShowTime;
    }

    void Start()
    {
        // The language handler follows Start and OnDestroy, while the mission and city handlers
        // follow enable and disable.
        Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
        JudgeIfShowQuest();
    }

    /// <summary>
    /// Hides the whole bar only when the base is level 1, freshman guide 5 has not happened, and
    /// GamePlayerConfig.Guide equals 1; any other Guide value forces the bar visible. Deactivating
    /// here runs OnDisable, which drops the event subscriptions until ShowQuestGameObject enables
    /// the bar again.
    /// </summary>
    private void JudgeIfShowQuest()
    {
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) == 1 && Game.FreshmanGuideMgr.ifHappendByID(5) == false)
        {
            IFShowQuest = false;
        }
        else
        {
            IFShowQuest = true;
        }
        if(GamePlayerConfig.Guide!=1)
        {
            IFShowQuest = true;
        }
        gameObject.SetActive(IFShowQuest);
    }

    /// <summary>
    /// Enabling the object runs OnEnable, which subscribes again and refreshes the content.
    /// </summary>
    public void ShowQuestGameObject()
    {
        if (IFShowQuest == false)
        {
            IFShowQuest = true;
            gameObject.SetActive(IFShowQuest);
        }
    }

    void OnEnable()
    {
        BaceLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        Singleton<Game>.Instance.MainMissionRespEvt += Refresh;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        // A null response makes Refresh skip the collapse tween and the Effect flash and set the
        // content at once.
        Refresh(null);
        if (QuestEffect != null)
        {
            QuestEffect.SetActive(SetAjustGuideEffect());
        }
        LiziEffect.SetActive(false);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MainMissionRespEvt -= Refresh;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Effect.SetActive(false);
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
    }

    /// <summary>
    /// Runs on each city data event. Once the base reaches ShowLv the finger is hidden for good,
    /// because Update only blinks it while BaceLv is below ShowLv.
    /// </summary>
    private void BuildUpdate()
    {
        BaceLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (BaceLv >= ShowLv)
        {
            HideThisFinger();
        }
        if (QuestEffect != null)
        {
            QuestEffect.SetActive(SetAjustGuideEffect());
        }
    }

    void Update()
    {
        // Keeps the UI arrow on its target every frame.
        MoveToBtn();
        if (UIGuideMgr.Instance != null && ThisFinger != null && BaceLv < ShowLv)
        {
            // RealTime is NGUI's unscaled clock, so the blink keeps its pace when the time scale
            // changes.
            CountDown -= RealTime.deltaTime;
            if (CountDown < 0)
            {
                // The phases alternate. For example, AllTime 10 and ShowTime 3 give 3 seconds
                // shown, then 7 hidden, then 3 shown again.
                IfShowFinger = !IfShowFinger;
                if (IfShowFinger)
                {
                    CountDown = ShowTime;
                }
                else
                {
                    CountDown = AllTime - ShowTime;
                }
                // The phase advances even when the finger object is left untouched: during an exit
                // guide, while another arrow is visible, or while the login reward weak guide
                // shows.
                if (!UIGuideMgr.Instance.ISGuideforExit())
                {
                    bool questFingerHidden = QuestFinger == null || !QuestFinger.activeSelf;
                    bool landFingerHidden = LandFinger == null || !LandFinger.activeSelf;
                    if (questFingerHidden && landFingerHidden)
                    {
                        if (LoginRewardBtn.Instance != null && LoginRewardBtn.Instance.ShowWeakGuide)
                        {
                            return;
                        }
                        ThisFinger.SetActive(IfShowFinger);
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the login reward weak guide is active and UIGuideMgr.gettype() is false, that guide
    /// wins: all quest arrows are hidden and the weak guide is set on again. Otherwise, below
    /// ShowLv and outside an exit guide, the other arrows are closed and a fresh visible phase
    /// starts.
    /// </summary>
    public void ShowThisFinger()
    {
        if (LoginRewardBtn.Instance != null && LoginRewardBtn.Instance.ShowWeakGuide && !UIGuideMgr.gettype())
        {
            HideThisFinger();
            CloseQuestFinger();
            LoginRewardBtn.Instance.SetWeakGuide(true);
            return;
        }
        if (BaceLv < ShowLv && UIGuideMgr.Instance != null && !UIGuideMgr.Instance.ISGuideforExit())
        {
            CloseQuestFinger();
            ThisFinger.SetActive(true);
            CountDown = ShowTime;
            IfShowFinger = true;
        }
    }

    /// <summary>
    /// With times equal to 0, the finger waits the normal hidden phase before Update shows it
    /// again; any other value replaces that delay.
    /// </summary>
    public void HideThisFinger(float times = 0f)
    {
        if (ThisFinger != null)
        {
            ThisFinger.SetActive(false);
        }
        if (times == 0f)
        {
            CountDown = AllTime - ShowTime;
        }
        else
        {
            CountDown = times;
        }
        IfShowFinger = false;
    }

    /// <summary>
    /// Closes the bar's interaction: the click box is disabled, the finger moves to position 2, and
    /// the guide effect stays off until ShowQuest sets ShowQuestBar again.
    /// </summary>
    public void SetBoxFalse()
    {
        QuestBox.enabled = false;
        ThisFinger.transform.localPosition = FingerPositon2;
        if(QuestEffect != null)
        {
            QuestEffect.SetActive(false);
        }
        ShowQuestBar = false;
    }

    /// <summary>
    /// Shows the recommended quest directly and clears both collect flags, so a later Refresh does
    /// not start from collect mode; no tween or Effect flash is played.
    /// </summary>
    public void RefreshForGuide()
    {
        RecommonedID = Game.QuestMgr.GetRecommonedQuestId();
        RecommonedFinishedID = Game.QuestMgr.GetTheLatestUncollectedQuestID();
        ShowCollect = false;
        OldShowCollect = false;
        ShowQuestID = RecommonedID;
        SetQuest();
    }

    public void Refresh(S2CMissionInfo info)
    {
        Info = info;
        CanClick = false;
        RecommonedID = Game.QuestMgr.GetRecommonedQuestId();
        RecommonedFinishedID = Game.QuestMgr.GetTheLatestUncollectedQuestID();
        if (info != null)
        {
            OldShowCollect = ShowCollect;
        }
        // This decides which quest wins when both a recommended and an uncollected quest exist.
        bool GetRecommond = GetShowRecommond(RecommonedID, RecommonedFinishedID);
        // The recommended quest is shown when nothing waits for collection or when it sorts
        // earlier.
        if (RecommonedFinishedID == -1 || GetRecommond)
        {
            ShowCollect = false;
            ShowQuestID = RecommonedID;
        }
        else
        {
            // A finished quest whose ID is a value in section 50's task dictionary is never
            // offered for collection; the bar stays on the recommended quest.
            int HandQuestGroup = 50;
            System.Collections.Generic.Dictionary<int, int> dict =
                ExlField_EmpireQuest.GetAllTaskIdBySection(HandQuestGroup);
            if (dict.ContainsValue(RecommonedFinishedID))
            {
                ShowCollect = false;
                ShowQuestID = RecommonedID;
            }
            else
            {
                ShowCollect = true;
                ShowQuestID = RecommonedFinishedID;
            }
        }

        // After a response that follows collect mode, ResetQuestLater turns clicks back on first
        // and then either tweens or sets the content.
        if (OldShowCollect == true && info != null)
        {
            ResetQuestLater();
            return;
        }
        // A response that switches modes flattens and re-expands the bar, and CanClick stays false
        // until PlayAllTween2 calls SetQuest. Without a response, or with no mode change, the
        // content is set at once.
        if (OldShowCollect != ShowCollect && info != null)
        {
            PlayAllTween();
        }
        else
        {
            SetQuest(info);
        }
    }

    void ResetQuestLater()
    {
        CanClick = true;
        if (OldShowCollect != ShowCollect)
        {
            PlayAllTween();
        }
        else if (Info != null)
        {
            SetQuest(Info);
        }

    }

    /// <summary>
    /// Compares the Sort fields of the two quest rows. For example, recommended Sort 3 against
    /// finished Sort 5 gives true, while equal Sorts give false. If either row is missing,
    /// including for ID -1, the result is true.
    /// </summary>
    public static bool GetShowRecommond(int recommonedid, int recommonedfinishedid)
    {
        ExlRow rowdata = ExlDataMgr.EmpireQuest.GetRowById(recommonedid);
        ExlRow rowdata2 = ExlDataMgr.EmpireQuest.GetRowById(recommonedfinishedid);

        if (rowdata != null && rowdata2 != null)
        {
            int RecommondSort = (int)rowdata.GetRowField(ExlField_EmpireQuest.Sort);
            int FinishSort = (int)rowdata2.GetRowField(ExlField_EmpireQuest.Sort);

            if (RecommondSort < FinishSort)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// First half of the mode-switch animation: AllTs flattens the bar from Vone to Vzero, and its
    /// finish callback runs PlayAllTween2.
    /// </summary>
    void PlayAllTween()
    {
        if (AllTs != null)
        {
            AlltweenEvtList = new System.Collections.Generic.List<EventDelegate>();
            AlltweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(PlayAllTween2)));
            AllTs.from = Vone;
            AllTs.to = Vzero;
            AllTs.SetOnFinished(AlltweenEvtList[0]);
            AllTs.ResetToBeginning();
            AllTs.PlayForward();
        }
    }

    /// <summary>
    /// Swaps the content while the bar is flat. It then removes the finish callback so the
    /// expanding tween does not call back here, and plays Vzero to Vone.
    /// </summary>
    void PlayAllTween2()
    {
        if (Info != null)
        {
            SetQuest(Info);
        }
        if (AllTs != null)
        {
            AllTs.RemoveOnFinished(AlltweenEvtList[0]);
            AllTs.from = Vzero;
            AllTs.to = Vone;
            AllTs.ResetToBeginning();
            AllTs.PlayForward();
        }
    }


    /// <summary>
    /// By the time a missing quest row causes an early return, CanClick and the collect visuals are
    /// already set, but the text, height and finger are left unchanged.
    /// </summary>
    void SetQuest(S2CMissionInfo info = null)
    {
        CanClick = true;
        SetCollection();

        ExlRow QuestRow = ExlDataMgr.EmpireQuest.GetRowById(ShowQuestID);
        if (QuestRow == null) return;
        QuestLab.text = ExlDataMgr.GetTranslation((string)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));

        ChangeHeight();

        quest.id = ShowQuestID;
        quest.state = EmpireQuestState.Common;

        // Turning Effect off and on restarts it. This happens only for updates that carry a
        // response while the bar is open.
        if (info != null && ShowQuestBar)
        {
            Effect.SetActive(false);
            Effect.SetActive(true);
        }
        ShowThisFinger();
    }



    /// <summary>
    /// Collect mode shows the collection icon instead of the exclamation mark and tints both
    /// backgrounds green; progress mode uses yellow.
    /// </summary>
    private void SetCollection()
    {
        if (Collection != null)
        {
            Collection.SetActive(ShowCollect);
        }

        if (ExclamationMark != null)
        {
            ExclamationMark.SetActive(!ShowCollect);
        }

        if (ShowCollect)
        {
            if (TanHaoBack != null)
            {
                TanHaoBack.spriteName = "ZJM-renwuxinxidi_wancheng";
            }

            BackEffect.color = Green;
            Tao.color = Green2;
        }
        else
        {
            if (TanHaoBack != null)
            {
                TanHaoBack.spriteName = "ZJM-renwuxinxidi";
            }

            
            BackEffect.color = Yellow;
            Tao.color = Yellow;
        }
    }

    /// <summary>
    /// A label height above 30 stretches EffectScale by TwoLineHeight, and a height below 30
    /// restores it; exactly 30 leaves it unchanged. Twoline skips the write when the state is
    /// already right.
    /// </summary>
    private void ChangeHeight()
    {
        if (QuestLab.height > 30)
        {
            if (Twoline)
            {
                return;
            }
            EffectScale.transform.localScale = TwoLineHeight;
            Twoline = true;
        }
        else if (QuestLab.height < 30)
        {
            if (!Twoline)
            {
                return;
            }
            EffectScale.transform.localScale = Vector3.one;
            Twoline = false;
        }
    }

    /// <summary>
    /// Re-reads the shown quest's translated description after a language change; ShowQuestID and
    /// the mode are unchanged.
    /// </summary>
    public void RefreshLanguage()
    {
        ExlRow QuestRow = ExlDataMgr.EmpireQuest.GetRowById(ShowQuestID);
        if (QuestRow == null) return;

        QuestLab.text = ExlDataMgr.GetTranslation((string)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));

        ChangeHeight();

        quest.id = ShowQuestID;
        quest.state = EmpireQuestState.Common;
    }

    /// <summary>
    /// Looks only in the first list of EmpireQuestUnfinished for quest 1002 and, if found, shows
    /// its description. ShowQuestID is left unchanged, so a later SetQuest or RefreshLanguage puts
    /// the usual text back. It returns true whenever 1002 is found, even if its row is missing.
    /// </summary>
    public bool SetContentForGuide()
    {
        bool ifHavingSecretOrder = false;
        if (!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))
        {
            foreach (var item in Game.QuestMgr.EmpireQuestUnfinished[0])
            {
                if (item.id == 1002)
                {
                    ifHavingSecretOrder = true;
                }
            }
        }
        if (ifHavingSecretOrder)
        {
            //触发描述
            ExlRow QuestRow = ExlDataMgr.EmpireQuest.GetRowById(1002);
            if (QuestRow == null) return ifHavingSecretOrder;
            QuestLab.text = ExlDataMgr.GetTranslation((string)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
            ChangeHeight();
        }
        return ifHavingSecretOrder;
    }

    public void ClickQuest()
    {
        // This runs on every click, including clicks ignored because CanClick is false.
        CommentUI.JudgeIfShowComment();
        if (CanClick == false)
        {
            return;
        }
        // A closed bar is expanded first, whichever action follows.
        ShowQuest();
        if (ShowCollect == true)
        {
            // Collect mode sends the delivery request for the shown quest and plays the reward
            // effects; LiziEffect is turned off and on so it restarts.
            GameSendMsg.C2SDeliverMission(1, ShowQuestID);
            MonitorSDK.MonitorSDKManager.SetRewardAchieved(ShowQuestID);
            GetResourceNumEffect.Instance.InitClickQuest(3);
            LiziEffect.SetActive(false);
            LiziEffect.SetActive(true);
        }
        else
        {
            // The argument -1 makes Guide use the recommended quest.
            Guide(-1);
        }
    }

    /// <summary>
    /// Expands ScaleObj from zero width to full, with TSFinish on this object named as the finish
    /// callback; it does nothing if ScaleObj is already active.
    /// </summary>
    public void ShowQuest()
    {
        if (ScaleObj.activeSelf == false)
        {
            ShowQuestBar = true;
            ScaleObj.SetActive(true);
            Ts.from = new Vector3(0.0f, 1, 1);
            Ts.to = Vector3.one;
            Ts.callWhenFinished = "TSFinish";
            Ts.eventReceiver = gameObject;
            Ts.ResetToBeginning();
            Ts.PlayForward();
            QuestBox.enabled = true;
            if (QuestEffect != null)
            {
                QuestEffect.SetActive(SetAjustGuideEffect());
            }
        }
    }

    /// <summary>
    /// Clears every arrow and the login reward weak guide before a new guide target is chosen.
    /// </summary>
    private void PrepareToGuide()
    {
        CloseQuestFinger();
        HideThisFinger();
        if (LoginRewardBtn.Instance != null)
        {
            LoginRewardBtn.Instance.SetWeakGuide(false);
        }
    }

    /// <summary>
    /// A negative id guides to the recommended quest and tries a pirate target first; otherwise the
    /// given quest row is used. World quest types then go to a pirate, and the quest group decides
    /// how Referralguide is read.
    /// </summary>
    public void Guide(int id)
    {
        PrepareToGuide();
        ThisFinger.transform.localPosition = FingerPositon1;
        ExlRow QuestRow = null;
        if (id < 0)
        {
            QuestRow = ExlDataMgr.EmpireQuest.GetRowById(RecommonedID);
            if (QuestRow != null && GoToPirate(QuestRow)) return;
        }
        else
        {
            QuestRow = ExlDataMgr.EmpireQuest.GetRowById(id);
        }

        if (QuestRow != null)
        {
            //建筑任务或英雄任务
            if (GoToPirate(QuestRow)) return;
            EmpireQuestType = (int)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
            switch ((int)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup))
            {
                case ((int) ClientMission.MISSION_GROUP_BUILD):
                case ((int)ClientMission.MISSION_GROUP_OPEN):
                case ((int)ClientMission.MISSION_UPDATE_BUILDLEVEL):
                    int buildId = -1;
                    // An integer in Referralguide is a building type for GotoBuilding. Non-numeric
                    // text makes int.Parse throw; the catch swallows it and buildId stays -1, so
                    // the text is used as a GameObject name for FindBtn.
                    try
                    {
                        buildId = int.Parse(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                    }
                    catch
                    {
                    }
                    if (buildId == -1)
                    {
                        Target = GameObject.Find(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                        FindBtn();
                    }
                    else
                    {
                        GotoBuilding(buildId);
                    }
                    break;
                case ((int)ClientMission.MISSION_GROUP_UPDATE):
                case ((int)ClientMission.MISSION_GROUP_DETECT):
                    // In these groups only the two player-level detect types may name a building
                    // type; other types always use Referralguide as an object name.
                    if ((int)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == ((int)ClientMission.MISSION_DETECT_PLAYER_OUT_LV) || (int)QuestRow.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == ((int)ClientMission.MISSION_DETECT_PLAYER_UP_LV))
                    {
                        int LandBuildId = -1;
                        try
                        {
                            LandBuildId = int.Parse(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                        }
                        catch
                        {
                        }
                        if (LandBuildId == -1)
                        {
                            Target = GameObject.Find(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                            FindBtn();
                        }
                        else
                        {
                            GotoBuilding(LandBuildId);
                        }

                    }
                    else
                    {
                        Target = GameObject.Find(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                        FindBtn();
                    }
                    break;
                case ((int)ClientMission.MISSION_GROUP_CHALLENGE):
                    Target = GameObject.Find(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                    FindBtn();
                    break;
                default:
                    Target = GameObject.Find(QuestRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                    FindBtn();
                    break;
            }
        }
    }

    //活动任务
    public void GuideForTask(int guideType, string guide)
    {
        PrepareToGuide();
        if (guideType == 1)
        {
            int buildId = -1;
            try
            {
                buildId = int.Parse(guide);
            }
            catch
            {
            }
            if (buildId != -1)
            {
                GotoBuilding(buildId);
            }
        }
        else
        {
            Target = GameObject.Find(guide);
            FindBtn();
        }
    }

    /// <summary>
    /// Quest types 1020 and 1026 carry a pirate ID in Arg1. A zero ID, or any other type, returns
    /// false so the caller goes on with normal guiding; a non-numeric Arg1 throws.
    /// </summary>
    private bool GoToPirate(ExlRow line)
    {
        int pirateID = 0;

        int questType = (int)line.GetRowField(ExlField_EmpireQuest.EmpireQuestType);

        //世界任务
        if (questType == 1020)
        {
            pirateID = int.Parse(line.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
        }

        if (questType == 1026)
        {
            pirateID = int.Parse(line.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
        }


        if (pirateID != 0)
        {
            GoToPirate(pirateID);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Moves the city camera to the building's backdrop position over the returned time, with no
    /// finish callback and no arrow. The camera's TweenPosition is found, or added, once and cached
    /// in CityTP.
    /// </summary>
    public void GotoBuild(int buildingType)
    {
        float waitTime = 0;
        Vector3 pos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(buildingType, out waitTime);
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.CityCamera.GetComponent<TweenPosition>();
        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.CityCamera.gameObject.AddComponent<TweenPosition>();
        }
        CityTP.from = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
        CityTP.to = pos;
        CityTP.duration = waitTime;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
    }

    //主城任务没有特殊建筑物的查找方式
    public void GotoBuilding(int buildingType)
    {
        bool LevelUpAll= false;
        // LevelUpAll holds while the cached base level is below config row 121 arg3. The manager's
        // LevelUpProcess(false) is then called, and the matched building gets LevelUpProcess(true)
        // only when EmpireQuestType, last set by Guide, is 1002.
        if (Game.CityMgr.MainCityInfo != null && BaceLv < int.Parse(ExlField_GameConfig.GetArg3(121)))
        {
            LevelUpAll = true;
        }
        if (LevelUpAll && CityMainManager.Instance != null)
        {
            CityMainManager.Instance.LevelUpProcess(false);
        }
        foreach (var building in CityMainManager.Instance.BuildingDic.Values)
        {
            if (building.BuildingInfo.type == buildingType)
            {
                //主城
                if (building.GetIfUnlock() && buildingType == 0)
                {
                    targetMgr = building;
                    if(LevelUpAll && EmpireQuestType==1002 && building!=null)
                    {
                        building.LevelUpProcess(true);
                    }
                    Target = building.gameObject;
                    FindInWorld();
                    return;
                }
                else if (buildingType != 0)
                {
                    targetMgr = building;
                    if (LevelUpAll && EmpireQuestType == 1002 && building != null)
                    {
                        building.LevelUpProcess(true);
                    }
                    Target = building.gameObject;
                    FindInWorld();
                    return;
                }
            }
        }
        if (buildingType == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127002);
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 0 && UIGuideMgr.Instance.ISGuideforExit())
            {
                Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
            }
        }
        else
        {
            GetOtherBuilding(buildingType);
        }
    }

    public void SetTarget(GameObject obj)
    {
        Target = obj;
    }


    //若没有找到在身边
    private void GetOtherBuilding(int type)
    {
        CloseQuestFinger();
        HideThisFinger();
        if (LoginRewardBtn.Instance != null)
        {
            LoginRewardBtn.Instance.SetWeakGuide(false);
        }
        CityMainBackgroupMgr.Instance.StopMove();
        if (UIGuideMgr.gettype())
        {
            Game.C2CGuide();
            return;
        }
        float waitTime = 0.1f;
        Vector3 pos = CityMainBackgroupMgr.Instance.GetLocalPos(type, out waitTime);
        tweenEvtList = new System.Collections.Generic.List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(MoveFinish)));
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.CityCamera.GetComponent<TweenPosition>();
        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.CityCamera.gameObject.AddComponent<TweenPosition>();
        }
        CityTP.SetOnFinished(tweenEvtList[0]);
        CityTP.from = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
        // A zero vector means no position was found; the tween then stays in place and FindedLand
        // records the miss.
        if (pos.x == 0 && pos.y == 0 && pos.z == 0)
        {
            FindedLand = false;
            pos = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
        }
        else
        {
            FindedLand = true;
        }
        CityTP.to = pos;
        // Short moves get 0.2 s more. For example, 0.1 becomes 0.3 and 0.25 becomes 0.45, while
        // 0.3 or more is kept.
        if (waitTime < 0.3f)
        {
            waitTime = waitTime + 0.2f;
        }
        CityTP.duration = waitTime;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
    }

    //若身边没找到，在世界中找
    private void FindInWorld()
    {
        CloseQuestFinger();
        HideThisFinger();
        if (LoginRewardBtn.Instance != null)
        {
            LoginRewardBtn.Instance.SetWeakGuide(false);
        }
        CityMainBackgroupMgr.Instance.StopMove();
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 43)
        {
            Game.C2CGuide();
            if (UIGuideMgr.Instance.GuideId == 101)
            {
                UIGuideMgr.Instance.judgeType(5, 0);
            }
            return;
        }
        string ObjName = Target.name;
        // The type comes from the Target name's text after its first 'g'. For example,
        // "Building12" splits into "Buildin" and "12", which gives 12. A name without that shape
        // makes the index or int.Parse throw.
        string[] StrNames = ObjName.Split('g');
        int type = int.Parse(StrNames[1]);
        float waitTime = 0.1f;
        Vector3 pos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(type, out waitTime);
        tweenEvtList = new System.Collections.Generic.List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(MoveFinish)));
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.CityCamera.GetComponent<TweenPosition>();
        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.CityCamera.gameObject.AddComponent<TweenPosition>();
        }
        CityTP.SetOnFinished(tweenEvtList[0]);
        CityTP.from = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
        if (pos.x == 0 && pos.y == 0 && pos.z == 0)
        {
            FindedLand = false;
            pos = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
        }
        else
        {
            FindedLand = true;
        }
        CityTP.to = pos;
        if (waitTime < 0.3f)
        {
            waitTime = waitTime + 0.2f;
        }
        CityTP.duration = waitTime;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
        GameDebug.Log("引导位置完毕");
    }

    /// <summary>
    /// 活跃度任务
    /// </summary>
    /// <param name="str"></param>
    public void GotoGuideForActiveDaily(string str)
    {
        Target = GameObject.Find(str);
        FindBtn();
    }

    /// <summary>
    /// Does nothing if the named object was not found. QuestFinger is created once under this
    /// object's grandparent and reused after that; MoveToBtn(true) then places it and sends
    /// C2CGuide.
    /// </summary>
    private void FindBtn()
    {
        if (Target == null)
        {
            return;
        }
        CloseQuestFinger();
        HideThisFinger();
        if (LoginRewardBtn.Instance != null)
        {
            LoginRewardBtn.Instance.SetWeakGuide(false);
        }
        if (QuestFinger == null)
        {
            QuestFinger = NGUITools.AddChild(gameObject.transform.parent.parent.gameObject, AddChild);
        }
        else
        {
            QuestFinger.transform.localScale = Vector3.one;
            QuestFinger.SetActive(true);
        }
        MoveToBtn(true);
    }

    /// <summary>
    /// Copies Target's world position, zeroes local z, and mirrors the arrow on x, y or both
    /// depending on the button name; "1BuildingBtn" is also moved 20 units down.
    /// </summary>
    private void MoveToBtn(bool SendForGuide = false)
    {
        if (Target == null||QuestFinger == null || QuestFinger.activeSelf == false)
        {
            return;
        }
        QuestFinger.transform.position = Target.transform.position;
        if(Target.name=="1BuildingBtn")
        {
            QuestFinger.transform.localScale = new Vector3(-1,1,1);
            QuestFinger.transform.localPosition = new Vector3(QuestFinger.transform.localPosition.x,QuestFinger.transform.localPosition.y-20,0);
        }
        else
        {
            QuestFinger.transform.localPosition = new Vector3(QuestFinger.transform.localPosition.x, QuestFinger.transform.localPosition.y, 0);
            if (Target.name == "2bagBtn" || Target.name == "worldBtn" || Target.name == "3MailBtn" || Target.name == "4AllianceBtn" || Target.name == "1questBtn")
            {
                QuestFinger.transform.localScale = new Vector3(1, -1, 1);
            }
            else if(Target.name == "7moreBtn")
            {
                QuestFinger.transform.localScale = new Vector3(-1, -1, 1);
            }
            else
            {
                QuestFinger.transform.localScale = Vector3.one;
            }
        }
        if (SendForGuide)
        {
            Game.C2CGuide();
        }
        // This is scheduled on every call, including each frame from Update while the arrow shows;
        // FindFigerInfo only logs.
        Invoke("FindFigerInfo", 0.1f);
    }

    private void FindFigerInfo()
    {
        GameDebug.Log("UI箭头显示是否真正完毕" + QuestFinger.activeSelf);
    }

    private void MoveFinish()
    {
        GameDebug.Log("箭头开始显示");
        if (SectionTaskBtn.Instance != null)
        {
            SectionTaskBtn.Instance.ThisFinger.SetActive(false);
        }
        // Removing the callback here keeps later uses of CityTP, such as GotoBuild, from running
        // MoveFinish again.
        CityTP.RemoveOnFinished(tweenEvtList[0]);
        if (Target == null)
        {
            return;
        }
        if (LandFinger == null)
        {
            LandFinger = NGUITools.AddChild(CityMainBackgroupMgr.Instance.UICamera.gameObject, AddChild);
            LandFinger.transform.localScale = Vector3.one;
            GameDebug.Log("箭头显示完毕1");
        }
        else
        {
            LandFinger.SetActive(FindedLand);
            HideThisFinger();
            GameDebug.Log("箭头显示完毕2");
        }
        // After either branch the land arrow is active, sits at the UI camera's local origin with
        // no rotation, and C2CGuide is sent.
        if (LandFinger.activeSelf == false)
        {
            LandFinger.SetActive(true);
        }
        LandFinger.transform.localPosition = Vector3.zero;
        LandFinger.transform.localEulerAngles = new Vector3(0,0,0);
        Game.C2CGuide();
        Invoke("LookFigerInfo", 0.1f);
    }

    private void LookFigerInfo()
    {
        GameDebug.Log("地块箭头显示是否真正完毕" + LandFinger.activeSelf);
    }

    /// <summary>
    /// Shows the land arrow at a fixed spot for guide steps: 215 units up for guide 210, centred
    /// otherwise, with UIGuideMgr's Box2 moved to match. It also hides the "gaipian1" mesh until
    /// ShowGaiPian turns it back on.
    /// </summary>
    public void ShowGuideFinger(GameObject target)
    {
        if (LandFinger == null)
        {
            LandFinger = NGUITools.AddChild(CityMainBackgroupMgr.Instance.UICamera.gameObject, AddChild);
            LandFinger.transform.localScale = Vector3.one;
        }
        else
        {
            LandFinger.SetActive(true);
            HideThisFinger();
        }
        
        LandFinger.transform.localEulerAngles = new Vector3(0, 0, 0);
        if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 210)
        {
            LandFinger.transform.localPosition = new Vector3(0, 215, 0);
            UIGuideMgr.Instance.Box2.transform.localPosition = new Vector3(0, 215, 0);
        }
        else
        {
            LandFinger.transform.localPosition = Vector3.zero;
            UIGuideMgr.Instance.Box2.transform.localPosition = Vector3.zero;
        }
        LandFinger.GetComponent<QuestFinger>().ShowLandAnimation();
        GameObject gaipian1 = GameObject.Find("gaipian1");
        if (gaipian1 != null)
        {
            gaipian1Meshrenderer = gaipian1.GetComponent<MeshRenderer>();
        }
        if (gaipian1Meshrenderer != null)
        {
            gaipian1Meshrenderer.enabled = false;
        }
    }

    /// <summary>
    /// 显示地块的盖板
    /// </summary>
    public void ShowGaiPian()
    {
        // Uses the renderer cached by ShowGuideFinger, if one was found.
        if (gaipian1Meshrenderer != null)
        {
            gaipian1Meshrenderer.enabled = true;
        }
    }

    /// <summary>
    /// Hides both arrows but keeps the objects for reuse.
    /// </summary>
    public void CloseQuestFinger()
    {
        if (QuestFinger != null)
        {
            QuestFinger.SetActive(false);
        }
        if (LandFinger != null)
        {
            LandFinger.SetActive(false);
        }
    }

    public bool HaveGuideFinger()
    {
        if (QuestFinger != null && QuestFinger.activeSelf == true)
        {
            return true;
        }
        if (LandFinger != null && LandFinger.activeSelf == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called through Ts.callWhenFinished. It swaps the endpoints to full width then zero and
    /// resets, but does not play the tween.
    /// </summary>
    private void TSFinish()
    {
        Ts.from = Vector3.one;
        Ts.to = new Vector3(0.0f, 1, 1);
        Ts.ResetToBeginning();
    }

    /// <summary>
    /// True only while the bar is open and the cached base level is in the range from arg1 up to
    /// but not including arg2 of config row 111; for example, 3 and 8 allow levels 3 to 7.
    /// </summary>
    private bool SetAjustGuideEffect()
    {
        if (!ShowQuestBar)
        {
            return false;
        }
        int BuildingLevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int BuildingLevelMax = int.Parse(ExlField_GameConfig.GetArg2(111));
        if (BaceLv >= BuildingLevel && BaceLv < BuildingLevelMax)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Static form for other callers: the same level range, but the base level is read fresh, and
    /// an exit guide gives false in place of the ShowQuestBar check.
    /// </summary>
    public static bool SetEffect()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit()==true)
        {
            return false;
        }
        int BuildingLevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int BuildingLevelMax = int.Parse(ExlField_GameConfig.GetArg2(111));
        int BaceLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (BaceLv >= BuildingLevel && BaceLv < BuildingLevelMax)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// In cross-server mode only a message is pushed. Otherwise panels close. Outside the world
    /// view the cloud transition starts and the pirate is only set as the target; in the world view
    /// the camera also goes to the pirate.
    /// </summary>
    public void GoToPirate(int PirateFindId)
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        bool nMoveCloud = false;
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
            nMoveCloud = true;
        }
        int Lv = ExlField_PirateData.GetLvByID(PirateFindId);
        int PirateNum = ExlField_PirateData.GetPrivateNum(PirateFindId);
        WorldUnit randomPirate = Game.PirateMgr.GetPirateUnit(Lv, PirateNum);
        if (randomPirate != null)
        {
            if (nMoveCloud)
            {
                // A pirate at a non-positive x or y is replaced by a random one with the same
                // level and count; if GetPirateUnit returns null, nothing is targeted.
                if (randomPirate.x > 0 && randomPirate.y > 0)
                {
                    Game.PirateMgr.SetTargetPirate(randomPirate);
                }
                else if (randomPirate.x <= 0 || randomPirate.y <= 0)
                {
                    randomPirate = Game.PirateMgr.GetRandomPriate(Lv, PirateNum);
                    Game.PirateMgr.SetTargetPirate(randomPirate);
                }
            }
            else
            {
                if (randomPirate.x > 0 && randomPirate.y > 0)
                {
                    Game.PirateMgr.SetTargetPirate(randomPirate);
                    World.Instance.GotoPositionByUnit(randomPirate.x, randomPirate.y);
                }
                else if (randomPirate.x <= 0 || randomPirate.y <= 0)
                {
                    randomPirate = Game.PirateMgr.GetRandomPriate(Lv, PirateNum);
                    Game.PirateMgr.SetTargetPirate(randomPirate);
                    World.Instance.GotoPositionByUnit(randomPirate.x, randomPirate.y);
                }
            }
        }
    }
}
