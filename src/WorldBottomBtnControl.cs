/*
 * Decides which of seven world-screen bottom buttons are visible and reveals newly shown ones with
 * an effect. Show and Btns are indexed 1 to 7 (index 0 unused), and each index matches a BottomBtn
 * table row id. InitBtns marks a button visible unless its row's quest is still unfinished, then
 * JudgeLevel and JudgeByGuide can turn hidden buttons on by building level or by a completed
 * guide, and JudgeBtns applies the flags to the objects. Game events call back into this chain
 * when a mission or the city data updates, and ShomBtn forces a single button on.
 */
using UnityEngine;
using net_pb;

public class WorldBottomBtnControl : MonoBehaviour {
    /// <summary>
    /// Scratch row reused by the loop in Refresh.
    /// </summary>
    ExlRow BottomBtnLine;
    public GameObject WorldCityBtn;
    public GameObject ChatObj;
    public GameObject RecommendQuestObj;
    public GameObject FunctionPanelBtn;
    public GameObject SpriteAll;
    /// <summary>
    /// Visibility flag per button index; outside InitBtns the code only ever turns flags on.
    /// </summary>
    bool[] Show = new bool[8];
    /// <summary>
    /// Condition1 quest id of each BottomBtn row, filled by InitBtns.
    /// </summary>
    int[] Questid = new int[8];
    /// <summary>
    /// Maps each index to its object; Awake fills it and index 0 stays null.
    /// </summary>
    GameObject[] Btns = new GameObject[8];
    public GameObject ItemBtnObj;
    public GameObject MailBtnObj;
    public GameObject QuestBtnObj;
    public GameObject AllianceBtnObj;
    public GameObject EventBtnObj;
    public GameObject MoreBtnObj;

	void Awake () {
        for (int i = 1; i < Show.Length; i++)
        {
            Show[i] = false;
        }
        Btns[1] = WorldCityBtn;
        Btns[2] = ItemBtnObj;
        Btns[3] = MailBtnObj;
        Btns[4] = QuestBtnObj;
        Btns[5] = AllianceBtnObj;
        Btns[6] = EventBtnObj;
        Btns[7] = MoreBtnObj;

        // OnDestroy removes these handlers with new delegates for the same methods, which works
        // because C# delegate removal matches by target and method.
        Singleton<Game>.Instance.MainMissionRespEvt += new Game.OnS2CMainMissionResp(Refresh);
        Singleton<Game>.Instance.MainCityDataEvt += new Game.OnS2CMainCityDel(BuildUpdate);
        Singleton<Game>.Instance.ShowBottomBtn += new Game.OnC2CShowBottomBtn(ShomBtn);
	}

    void Start()
    {
        InitBtns();
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.MainMissionRespEvt -= new Game.OnS2CMainMissionResp(Refresh);
        Singleton<Game>.Instance.MainCityDataEvt -= new Game.OnS2CMainCityDel(BuildUpdate);
        Singleton<Game>.Instance.ShowBottomBtn -= new Game.OnC2CShowBottomBtn(ShomBtn);
    }

    /// <summary>
    /// Rebuilds all flags only when the mission id equals the Condition1 of some row whose
    /// UpdateTask is 1. The loop runs up to GetRowCount inclusive and skips null rows.
    /// </summary>
    public void Refresh(S2CMissionInfo info)
    {
        if (ExlDataMgr.BottomBtn == null)
            return;
        for (int i = 0; i <= ExlDataMgr.BottomBtn.GetRowCount();i++ )
        {
            BottomBtnLine = ExlDataMgr.BottomBtn.GetRowByIndex(i);
            if (BottomBtnLine == null)
                continue;

            if ((int)BottomBtnLine.GetRowField(ExlField_BottomBtn.Condition1) == info.id
                && (int)BottomBtnLine.GetRowField(ExlField_BottomBtn.UpdateTask)==1)
            {
                InitBtns();
                return;
            }

        }
        
    }
    /// <summary>
    /// City data updates can only add buttons by building level, and only once CVBase is at level 5
    /// or more; no flag is turned off here.
    /// </summary>
    void BuildUpdate()
    {
        int VaBase = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (VaBase < 5)
            return;

        JudgeLevel();
    }
    /// <summary>
    /// Forces one button on. Ids of 8 or more are ignored, and id 0 has no button, so SetObj does
    /// nothing for it.
    /// </summary>
    void ShomBtn(int id)
    {
        if (Show.Length <= id)
            return;
        Show[id] = true;
        SetObj(Btns[id],id);
    }

    /// <summary>
    /// Once every flag is on, returns early so the visible buttons stay as they are. Otherwise
    /// every flag is set on and then turned off for each index whose quest id appears in any
    /// unfinished empire quest list, so a button can hide again here.
    /// </summary>
    void InitBtns()
    {
        for (int i = 1; i < Questid.Length; i++)
        {
            Questid[i] = GetQuestIDById(i);
        }

        if (IfShowAll() == true)
            return;

        for(int i=1;i<Show.Length;i++)
        {
            Show[i] = true;
        }                   

        for (int i = 0; i < Game.QuestMgr.EmpireQuestUnfinished.Length; i++)
        {
            if (Game.QuestMgr.EmpireQuestUnfinished[i] == null)
                continue;
            for (int j = 0; j < Game.QuestMgr.EmpireQuestUnfinished[i].Count; j++)
            {
                for (int m = 1; m < Questid.Length; m++)
                {
                    if (Game.QuestMgr.EmpireQuestUnfinished[i][j].id == Questid[m])
                    {
                        Show[m] = false;
                    }
                }
            }
        }

        JudgeLevel();
    }
    /// <summary>
    /// Only flags that are still off are checked, so building level never hides a button.
    /// </summary>
    void JudgeLevel()
    {
        
        for (int i = 1; i < Show.Length; i++)
        {
            if (Show[i]==false)
            {
                Show[i] = ifShowBtnByBuilding(i);
            }
        }

        JudgeByGuide();
    }
    /// <summary>
    /// Same pattern for guides: a hidden button appears once its row's GuideID is in GuidedList,
    /// and a GuideID of 0 never shows it.
    /// </summary>
    void JudgeByGuide()
    {

        for (int i = 1; i < Show.Length; i++)
        {
            if (Show[i] == false)
            {
                Show[i] = ifShowBtnByGuide(i);
            }
        }

        JudgeBtns();
    }
    /// <summary>
    /// Index 1 is the world city button. The function panel and chat appear when any of indexes 2
    /// to 7 is on, e.g. with only Show[3] on both appear, while with only Show[1] on both hide.
    /// SpriteAll needs all seven on.
    /// </summary>
    void JudgeBtns()
    {
        SetObj(WorldCityBtn, 1);
        if (IfhaveBtnShow()==false)
        {
            SetObj(FunctionPanelBtn, false);
            SetObj(ChatObj, false);
        }
        else
        {
            SetObj(FunctionPanelBtn, true);
            SetObj(ChatObj, true);
        }

        SetObj(ItemBtnObj, 2);
        SetObj(MailBtnObj, 3);
        SetObj(QuestBtnObj, 4);
        SetObj(AllianceBtnObj, 5);
        SetObj(EventBtnObj, 6);
        SetObj(MoreBtnObj, 7);

        if (IfShowAll() == true)
            SetObj(SpriteAll, true);
        else
            SetObj(SpriteAll, false);

    }

  /// <summary>
  /// Activates every bottom object directly without changing Show, so a later JudgeBtns can hide
  /// them again.
  /// </summary>
  public void SetAllBtnTrue()
    {

        FunctionPanelBtn.SetActive(true);
		if(AjustQuest.Instance != null)
		{
			AjustQuest.Instance.ShowQuestGameObject();
		}
		
        ChatObj.SetActive(true);
        SpriteAll.SetActive(true);
        for (int i = 0; i < Btns.Length;i++ )
        {
            if (Btns[i] != null)
            {
                   Btns[i].SetActive(true);
            }
        }
    }


    /// <summary>
    /// A missing row yields the fixed id 1004, and a missing table yields 0.
    /// </summary>
    int GetQuestIDById(int id)
    {
        if (ExlDataMgr.BottomBtn == null)
            return 0;
        ExlRow data = ExlDataMgr.BottomBtn.GetRowById(id);
        if (data != null)
        {
            return (int)data.GetRowField(ExlField_BottomBtn.Condition1);
        }
        else
        {
            return 1004;
        }
    }

    /// <summary>
    /// True when the building of type Condition2_1 is at least level Condition2_2, e.g. a row
    /// asking for level 3 shows its button once that building reaches 3.
    /// </summary>
    bool ifShowBtnByBuilding(int id)
    {
        if (ExlDataMgr.BottomBtn == null)
            return false;
        ExlRow data = ExlDataMgr.BottomBtn.GetRowById(id);
        if (data != null)
        {
            if (Game.CityMgr.BuildLevel((BuildingType)(int)data.GetRowField(ExlField_BottomBtn.Condition2_1)) >= (int)data.GetRowField(ExlField_BottomBtn.Condition2_2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
            return false;
    }
    bool ifShowBtnByGuide(int id)
    {
        if (ExlDataMgr.BottomBtn == null)
            return false;
        ExlRow data = ExlDataMgr.BottomBtn.GetRowById(id);
        if (data != null)
        {
            int GuideId = (int)data.GetRowField(ExlField_BottomBtn.GuideID);

            if(GuideId==0)
                return false;

            for (int i = 0; i < Game.FreshmanGuideMgr.GuidedList.Count;i++ )
            {
                if(Game.FreshmanGuideMgr.GuidedList[i].key==GuideId)
                    return true;
            }
        }
        return false;
    }
    bool IfhaveBtnShow()
    {
        bool ifshow = false;
        // Starts at 2 so the world city button alone does not count.
        for (int i = 2; i < Show.Length; i++)
        {
            if (Show[i] == true)
                return true;
        }
        
        return ifshow;
    }
    bool IfShowAll()
    {
        bool ifshow = true;
        // Any single false flag makes the result false.
        for (int i = 1; i < Show.Length;i++)
        {
            if (Show[i] == false)
                ifshow = false;
        }

        return ifshow;
    }
    /// <summary>
    /// Hiding is applied every time, but the appear effect runs only when a flagged-on object is
    /// currently inactive, so buttons already shown are left untouched.
    /// </summary>
    void SetObj(GameObject obj,int id)
    {
        if (obj != null)
        {
            if (Show[id] == false)
            {
                obj.SetActive(Show[id]);
            }
            else if(obj.activeSelf==false)
            {
                obj.SetActive(Show[id]);
                // A newly shown button closes all open UI panels, except for buttons 6 and 7 or
                // while ISGuideforExit is true.
                if (UIGuideMgr.Instance != null && !UIGuideMgr.Instance.ISGuideforExit() && id != 6 && id!=7)
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                }

                #region effect
                ExlRow rowBtn = ExlDataMgr.BottomBtn.GetRowById(id);
                float Delay = 0;
                if (rowBtn != null)
                {
                    string music = rowBtn.GetRowField(ExlField_BottomBtn.Music).ToString();
                    AudioClip clip = GameAssetCache.LoadAudioClip(music, ExlField_FunctionSound.GetSoundLanguage(music));
                    if (clip != null)
                    {
                        BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
                    }
                    // The row's Delay postpones every tween on the button by the same amount.
                    Delay = (float)rowBtn.GetRowField(ExlField_BottomBtn.Delay);
                }
                TweenAlpha Ta = obj.GetComponent<TweenAlpha>();
                TweenScale Ts = obj.GetComponent<TweenScale>();
                TweenPosition Tp = obj.GetComponent<TweenPosition>();

                // Each tween found below overwrites this, so the last one present among alpha,
                // scale and position sets the wait. The 0.5 is kept only if none exists, and then
                // it is not used.
                float MaxDuration = 0.5f;
                    

                // Each tween is rewound by hand to its from value before it is enabled, so the
                // button starts in its initial state during the delay.
                if (Ta != null)
                {
                    UIWidget ThisWidget = obj.GetComponentInChildren<UIWidget>();
                    if (ThisWidget != null)
                    {
                        ThisWidget.alpha = Ta.from;
                    }
                    Ta.delay = Delay;
                    MaxDuration = Ta.duration;
                    Ta.enabled = true;
                }
                if (Ts != null)
                {
                    obj.transform.localScale = Ts.from;
                    Ts.delay = Delay;
                    MaxDuration = Ts.duration;
                    Ts.enabled = true;
                }
                if (Tp != null)
                {
                    obj.transform.localPosition = Tp.from;
                    Tp.delay = Delay;
                    MaxDuration = Tp.duration;
                    Tp.enabled = true;
                }

                // BackPanel stays open for the whole effect. For example, scale 0.4 s, position
                // 0.6 s and Delay 0.2 give 0.6 + 0.2 = 0.8 s before SetBoxFalse closes it.
                if (Ta != null || Ts != null || Tp != null)
                {
                    BackPanel.Open();
                    Invoke("SetBoxFalse", MaxDuration + Delay);
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// SetObj calls this by name through Invoke.
    /// </summary>
    void SetBoxFalse()
    {
        BackPanel.Close();
    }

    /// <summary>
    /// Plain overload for objects that have no Show index and no effect.
    /// </summary>
    void SetObj(GameObject obj,bool ifshow)
    {
        if (obj != null)
        {
            obj.SetActive(ifshow);
        }
    }
}
