/*
 * Shows a battle-result strip for one fight. An init method sets the win or lose text, texture,
 * colour and sound, then a TweenPosition slides the strip from x=300 to x=0 at a fixed height.
 * When that slide ends, StartOver starts a countdown that Update runs down, and Finish then slides
 * the strip back to x=300, where FinishOver deactivates it. tweenEvtList holds the one finish
 * callback for whichever slide is running, so each callback can unregister itself. Along the way
 * several newcomer-guide checks may show a pointing finger or a weak guide, and ClickGoToSee asks
 * the server to replay the fight.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using net_pb;

public class WorldBattleTip : MonoBehaviour
{
    public UILabel Num;
    public UILabel ResultLabel;
    /// <summary>
    /// Local y used by both slides; the strip moves only along x.
    /// </summary>
    public float Height;
    public UITexture TiaoBg;
    public GameObject GuideFinger;
    TweenPosition TP;
    /// <summary>
    /// Set only after the slide-in ends, so the countdown does not run while the strip is still
    /// moving in.
    /// </summary>
    bool StartCountDown;
    /// <summary>
    /// Seconds the strip stays at x=0 before Finish; each init method resets it to 2.8.
    /// </summary>
    float CountDown;
    int FightID;
    /// <summary>
    /// Set by Finish so that ClickOther does nothing once this strip has started leaving.
    /// </summary>
    bool IsFinishing;
    private int FormationId;
    string Win = "Textures/NewCommonIcons/PVE_anniu_shengli";
    string Lose = "Textures/NewCommonIcons/PVE_anniu_shibai";
    Color WinColor = new Color(224 / 255.0f, 200 / 255.0f, 132 / 255.0f, 1);
    Color LoseColor = new Color(204 / 255.0f, 177 / 255.0f, 177 / 255.0f, 1);
    /// <summary>
    /// Lets ClickGoToSee send its request only once per activation; Awake and OnEnable clear it.
    /// </summary>
    bool Clicked=false;
    /// <summary>
    /// Read by JudgeIfGuideForLoss, which acts only after a lost battle.
    /// </summary>
    bool WonBattle = true;
    /// <summary>
    /// StartPlay and Finish rebuild this with one delegate, so when StartOver or FinishOver removes
    /// element 0 it removes the delegate of the slide that just ended.
    /// </summary>
    private List<EventDelegate> tweenEvtList;
    void Awake()
    {
        TP = gameObject.GetComponent<TweenPosition>();
        Clicked = false;
    }
    void OnEnable()
    {
        Clicked = false;
        ShowFinger = false;
        GuideFinger.SetActive(ShowFinger);
    }
    /// <summary>
    /// A result of 1 counts as a win and any other value as a loss. A positive id leaves Num empty;
    /// zero or less shows formationid followed by text 3941, e.g. formationid 3 gives "3" plus that
    /// text. Must run after Awake, since StartPlay uses TP.
    /// </summary>
    public void InitBattleTip(int id,int formationid,float height,int result)
    {
        FormationId = formationid;
        if (result ==1)
        {
            ResultLabel.text = ExlDataMgr.GetText(3958);
            TiaoBg.mainTexture = GameAssetCache.LoadTexture(Win);
            ResultLabel.color = WinColor;
            WonBattle = true;
        }
        else
        {
            ResultLabel.text = ExlDataMgr.GetText(3959);
            TiaoBg.mainTexture = GameAssetCache.LoadTexture(Lose);
            ResultLabel.color = LoseColor;
            // Clip 39 plays once, only on a loss and only if it loads.
            AudioClip clip = GameAssetCache.LoadAudioClip(39);
            if(clip!=null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
            }
            WonBattle = false;
        }
       
        if (id>0)
        {
            Num.text ="";
        }
        else 
        {
            Num.text = formationid.ToString()+ExlDataMgr.GetText(3941);
        }
        IsFinishing = false;
        CountDown = 2.8f;

        int Cvbase = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (Cvbase == 6)
        {
            GuideFinger.SetActive (true);
			if(AjustQuest.Instance != null)
			{
				AjustQuest.Instance.CloseQuestFinger();
				// HideThisFinger receives the countdown value set just above, so CountDown must be
				// assigned before this block.
				AjustQuest.Instance.HideThisFinger(CountDown);
			}
        }
        else
        {
            GuideFinger.SetActive(false);
        }

        StartCountDown = false;
        Height = height;
        // Places the strip at the slide-in start point, x=300, before StartPlay tweens it.
        gameObject.transform.localPosition = new Vector3(300, height, 0);
        FightID = id;
        StartPlay();
        JudgeIfGuideForLoss();
    }
	/// <summary>
	/// PVE variant: arg1 is the fight id, arg2 the formation and arg3 the result (1 = win). The
	/// strip always sits at y=0 and Num stays empty.
	/// </summary>
	public void InitPVEChapter(net_pb.PBArg3 arg)
	{
		FormationId = arg.arg2;
		if (arg.arg3 == 1)
		{
			ResultLabel.text = ExlDataMgr.GetText(3958);
			TiaoBg.mainTexture = GameAssetCache.LoadTexture(Win);
			ResultLabel.color = WinColor;
			WonBattle = true;
		}
		else
		{
			ResultLabel.text = ExlDataMgr.GetText(3959);
			TiaoBg.mainTexture = GameAssetCache.LoadTexture(Lose);
			ResultLabel.color = LoseColor;
			AudioClip clip = GameAssetCache.LoadAudioClip(39);
			if(clip!=null)
			{
				BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
			}
			WonBattle = false;
		}
		Num.text ="";
		IsFinishing = false;
		CountDown = 2.8f;
		
		int Cvbase = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		if (Cvbase == 6)
		{
			GuideFinger.SetActive (true);
			if(AjustQuest.Instance != null)
			{
				AjustQuest.Instance.CloseQuestFinger();
				AjustQuest.Instance.HideThisFinger(CountDown);
			}
		}
		else
		{
			GuideFinger.SetActive(false);
		}
		
		StartCountDown = false;
		Height = 0;
		gameObject.transform.localPosition = new Vector3(300, 0, 0);
		FightID = arg.arg1;
		StartPlay();
        JudgeIfGuideForLoss();
	}
    /// <summary>
    /// ResetToBeginning is needed because the same TweenPosition is reused for both directions and
    /// may still sit at its end from an earlier run.
    /// </summary>
    void StartPlay()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(StartOver));
        TP.from = new Vector3(300, Height, 0);
        TP.to = new Vector3(0, Height, 0);
        TP.SetOnFinished(tweenEvtList[0]);
        TP.ResetToBeginning();
        TP.PlayForward();
    }
    /// <summary>
    /// Runs when the slide-in ends. It unhooks itself so a later use of the tween does not call it
    /// again, then starts the countdown and the guide checks.
    /// </summary>
    void StartOver()
    {
        TP.RemoveOnFinished(tweenEvtList[0]);
        StartCountDown = true;
        JudgeGuide();
    }
    /// <summary>
    /// First may start the BattleTip guide step when no guide type is set and HavePlaneOnAC is true
    /// for FormationId. Then, if GuideForGotoSeeBattle is on, it shows the finger and records that
    /// in ShowFinger so GuideOver can end that guide later.
    /// </summary>
    void JudgeGuide()
    {


        if (!UIGuideMgr.gettype())
        {
            if (Game.CVMgr.HavePlaneOnAC(FormationId))
            {
                Game.FreshmanGuideMgr.JodgeBattle(GuideTouchTypeEnum.BattleTip);
            }

        }

        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideForGotoSeeBattle)
        {
            ShowFinger = true;
            GuideFinger.SetActive(ShowFinger);
            if (UIGuideMgr.Instance != null)
            {
                UIGuideMgr.Instance.settype(false);
            }

        }
    }
    /// <summary>
    /// Does nothing unless JudgeGuide showed the finger. Otherwise it hides the finger, clears the
    /// go-to-see guide flag, ends guide 37 and lets WorldUIMain recheck its weak guide. It is
    /// called both on click and when the strip leaves, and the flag makes this ending run only
    /// once.
    /// </summary>
    void GuideOver()
    {
        if (ShowFinger)
        {
            ShowFinger = false;
            GuideFinger.SetActive(ShowFinger);
            UIGuideMgr.Instance.GuideForGotoSeeBattle = false;
            if (UIGuideMgr.Instance != null)
            {
                UIGuideMgr.Instance.settype(false);
            }
            Game.FreshmanGuideMgr.EndGuide(37);

            WorldUIMain.Instance.JudgeWeakGuide();
        }
    }

    /// <summary>
    /// True only while the finger shown by JudgeGuide is up; OnEnable and GuideOver clear it.
    /// </summary>
    bool ShowFinger=false;
    void Update ()
    {
        if(StartCountDown==true)
        {
            CountDown-=RealTime.deltaTime;
            // When time runs out during guide 12, counting just stops, so the strip stays on
            // screen until something else calls Finish.
            if(CountDown<0)
            {
                
                if(UIGuideMgr.Instance!=null && UIGuideMgr.Instance.GuideId==12)
                {
                    StartCountDown = false;
                }
                else
                {
                    Finish();
                }
               
            }
        }
	}
    /// <summary>
    /// Sends away every active strip that has finished sliding in, this one included. Strips whose
    /// TweenPosition is still enabled are mid-slide and are skipped.
    /// </summary>
    public void ClickOther()
    {
        if (IsFinishing == true)
            return;
        foreach (var v in WorldUIMain.Instance.BattleTips)
        {
            if (v.gameObject.activeSelf == false)
                continue;
            if (v.gameObject.GetComponent<TweenPosition>().enabled == true)
                continue;
            v.Finish();
        }
    }
    /// <summary>
    /// Opens WorldUIMain's weak guide only while the current section id is below 10.
    /// </summary>
    void IfGuideFiger()
    {
        if (SectionTaskBtn.Instance != null && SectionTaskBtn.Instance.GetThisSectionByID() < 10)
            WorldUIMain.Instance.IfOpenWeakGuide();
    }
    /// <summary>
    /// Clearing StartCountDown keeps Update from calling Finish again while the strip slides out.
    /// </summary>
    public void Finish()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(FinishOver));
        IsFinishing = true;
        StartCountDown = false;
        TP.from = new Vector3(0, Height, 0);
        TP.to = new Vector3(300, Height, 0);
        TP.SetOnFinished(tweenEvtList[0]);
        TP.ResetToBeginning();
        TP.PlayForward();
    }
    /// <summary>
    /// Ends any finger guide and unhooks itself, then deactivates the strip. After that it may run
    /// the FINISH_QUEST guide check, once for guide 11 and once when the Dock is at level 1.
    /// </summary>
    void FinishOver()
    {
        GuideOver();
        IfGuideFiger();
        TP.RemoveOnFinished(tweenEvtList[0]);
        gameObject.SetActive(false);

        if(UIGuideMgr.Instance.GuideId==11)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST, 0);
        }
        if (UIGuideMgr.Instance != null && Game.CityMgr.BuildLevel(BuildingType.Dock) == 1)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST, 0);
        }
    }
    /// <summary>
    /// Ends the finger guide first, then sends C2SShowFight with the stored fight id.
    /// </summary>
    public void ClickGoToSee()
    {
        if (Clicked == true)
            return;
        Clicked = true;
        GuideOver();
        GameSendMsg.C2SShowFight(FightID);
    }
    /// <summary>
    /// After a loss, reads the LIFE role attribute (0 when absent) and compares it with the integer
    /// parsed from config arg 148. At or below that value a weak guide with text 2000342 appears,
    /// unless a PVE army send is in progress or ISGuideforExit is true.
    /// </summary>
    private void JudgeIfGuideForLoss()
    {
        if (WonBattle == true)
            return;
        long MothershipLifeValue = 0;
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)eRoleAttr.LIFE) == true)
            MothershipLifeValue += Singleton<Game>.Instance.RoleData[(int)eRoleAttr.LIFE];
        
        if (MothershipLifeValue <= int.Parse(ExlField_GameConfig.GetArg1(148)))
        {
            if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)// 在pve打的时候,不蹦引导
                return;
            if (UIGuideMgr.Instance != null && !UIGuideMgr.Instance.ISGuideforExit())
            {
                UIGuideMgr.Instance.ShowWeakGuideFreshman(ExlDataMgr.GetText(2000342));
            }
        }
    }
}
