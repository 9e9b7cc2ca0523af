/*
 * Runs one step of a tutorial guide. It takes a guide-detail row, finds the step's target in the
 * UI or the city scene, points a finger sprite at it, sets up masks and effects, and then advances
 * or ends the guide when the target is clicked. InitGuideFinger stores the row and calls
 * InitGuideFinger2, which branches on DetailType. UI steps go through FindTarget, MoveTarget and
 * AddEvent to OnClick. City-building steps go through FindInWorld and a camera tween to
 * MoveFinish, with AddEvent2 hooking OnClick2. Queue-time steps go through JudgeQueueTime and the
 * Game queue events. The fields target, TargetParent, Tempanel, ep and the IfClickDown/ifInit pair
 * carry state from setup to the click handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuideFinger : MonoBehaviour {

	/// <summary>
	/// Moveback enables this object's BoxCollider for UI targets (setbox true) and disables it
	/// after the city camera tween (setbox false).
	/// </summary>
	public GameObject Back;

	/// <summary>
	/// For UI targets FindTarget gives it a _TargetTrans to follow on the same camera. For city
	/// buildings FindInWorld clears _TargetTrans, and UpdateFingerPosition moves it every frame
	/// instead.
	/// </summary>
	public UpdatePosScaleByUITarget Finger;

    /// <summary>
    /// FingerQuan is turned on only when the target is named worldBtn. FingerKuang is turned on for
    /// every other UI target.
    /// </summary>
    public GameObject FingerQuan;

    public GameObject FingerKuang;

	/// <summary>
	/// Moveback sizes its UITexture to Xscale and Yscale times 100, and hides it when either scale
	/// is 0 or -1.
	/// </summary>
	public GameObject Toushi;

	/// <summary>
	/// Hidden on enable and at every InitGuideFinger call. It is shown only by ShowLandAnimation,
	/// from MoveFinish's fallback branch.
	/// </summary>
	public GameObject LandAnimation;

    /// <summary>
    /// Active only while the row's Param_1 is exactly "QuestWidget".
    /// </summary>
    public GameObject QuestEffect;
	
	/// <summary>
	/// Touched in InitGuideFinger2 only while HaveBlock is true. FindInWorld always hides it.
	/// </summary>
	public UITexture Heidi;
	
	/// <summary>
	/// Indexed by the row's EffectNum. ShowEffect leaves at most one entry active.
	/// </summary>
	public GameObject[] Effect;

    /// <summary>
    /// Active only while the row's Param_1 is exactly "BlackGuide".
    /// </summary>
    public GameObject BlockGuide;

    private Color Normal = new Color(1f, 1f, 1f, 0.294117659f);

    private Color Transparent = new Color(1f, 1f, 1f, 0.0392156877f);

    /// <summary>
    /// The current guide-detail row, read by nearly every method here. Only InitGuideFinger assigns
    /// it, and only with a non-null row, so a null call leaves the previous row in place.
    /// </summary>
    private ExlRow thisline;
	/// <summary>
	/// The temporary panel made by MoveTarget. OnClick moves the target back out of it and then
	/// destroys it.
	/// </summary>
	private UIPanel Tempanel;
	
	/// <summary>
	/// The object the current step points at. It is set by FindTarget, by the building search in
	/// InitGuideFinger2, or by GameObject.Find in the -1 branch.
	/// </summary>
	private GameObject target;
	/// <summary>
	/// FindTarget records the target's original parent before MoveTarget reparents it, so that
	/// OnClick can put it back.
	/// </summary>
	private GameObject TargetParent;
	/// <summary>
	/// Holds the target's own localPosition, not the parent's. OnClick restores it after moving the
	/// target back under the original parent.
	/// </summary>
	private Vector3 targetParentLocalPosition;
	
	/// <summary>
	/// The most recent UIEventProcess added by AddEvent or AddEvent2. Each click handler destroys
	/// the one this field refers to.
	/// </summary>
	private UIEventProcess ep;
	
	/// <summary>
	/// Together with ifInit this works as a two-state switch. (true, false) means InitGuideFinger2
	/// will run the step setup, and (false, true) means a step is currently shown.
	/// </summary>
	private bool IfClickDown;
	
	private bool ifInit;
	
	/// <summary>
	/// Building number parsed from the target name in FindInWorld. OnClick2 passes it to
	/// RemoveOnClickBuildId to undo FindInWorld's AddOnClickBuildId.
	/// </summary>
	private int id;

	/// <summary>
	/// Timeid and TimeType come from Param_2 in detail type 6. OnClick resets both to 0.
	/// </summary>
	private int Timeid;
	
	private int TimeType;
	
	/// <summary>
	/// The GameObject named UICamera. The UIGuideMgr component is fetched from it in several
	/// places, and every such use is guarded by a null check.
	/// </summary>
	private GameObject camera;
	
	/// <summary>
	/// Update moves the finger only while this is true. It is set true only in MoveFinish's
	/// fallback branch, and cleared by InitGuideFinger and OnClick2.
	/// </summary>
	private bool IfUpdateFingerPosition;
	
	/// <summary>
	/// Screen-mapped position from the previous frame. UpdateFingerPosition re-activates the finger
	/// only when two frames in a row give the same value.
	/// </summary>
	private Vector3 uiWorldPos = new Vector3(0,0,0);

	/// <summary>
	/// Computed in InitAwake. It is true while the CVBase building level is below the integer in
	/// game-config arg 124, and only then does InitGuideFinger2 touch Heidi.
	/// </summary>
	private bool HaveBlock;
	
	/// <summary>
	/// The CityBuildingText found under building 8. It gets SetBox(false) while that building is
	/// the target, and OnClick2 calls SetBox(true) and clears it.
	/// </summary>
	private CityBuildingText tt;

    /// <summary>
    /// TweenPosition on the city camera. It is found once, or added if the camera has none, and
    /// reused for every building step.
    /// </summary>
    private TweenPosition CityTP;

    /// <summary>
    /// Holds the MoveFinish delegate so that the same instance given to SetOnFinished can later be
    /// passed to RemoveOnFinished.
    /// </summary>
    List<EventDelegate> tweenEvtList;

    /// <summary>
    /// Copy of id made in FindInWorld, so MoveFinish can tell whether the step targets building 8.
    /// </summary>
    private int SetBoxId;

    /// <summary>
    /// Both cameras are looked up by name on first use in UpdateFingerPosition and then cached.
    /// </summary>
    private Camera CityCamera;
    private Camera UiCamera;
	/// <summary>
	/// Resets per-activation state. The flags are set to (true, false) so that the next
	/// InitGuideFinger2 call performs setup. int.Parse throws a FormatException if config arg 124
	/// is not an integer. Example: with a configured value of 5 and a CVBase level of 3, HaveBlock
	/// becomes true.
	/// </summary>
	void InitAwake()
	{
        Heidi.gameObject.SetActive(false);
        LandAnimation.SetActive(false);
        IfUpdateFingerPosition = false;   
        IfClickDown = true;
        ifInit = false;
        camera = GameObject.Find("UICamera");
        QuestEffect.SetActive(false);

        int cvBaseLvl = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if( cvBaseLvl < int.Parse(ExlField_GameConfig.GetArg1(124)) )
        {
            HaveBlock = true;
        }
        else
        {
            HaveBlock = false;
        }
	}
	
	/// <summary>
	/// InitAwake runs on every activation. Paths that deactivate this object, such as Skip,
	/// therefore start from fresh flags the next time it is shown.
	/// </summary>
	void OnEnable () 
	{
		InitAwake();
	}

	// A queue step subscribes again when ShowFinger shows it (InitGuideFinger, JudgeQueueTime).
	void OnDisable ()
	{
		Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
	}

	/// <summary>
	/// Runs every frame, but UpdateFingerPosition returns at once unless IfUpdateFingerPosition is
	/// set.
	/// </summary>
	void Update () 
	{
		UpdateFingerPosition();
	}
	
	/// <summary>
    /// 展示着陆动画和放缩效果
    /// </summary>
    public void ShowLandAnimation()
    {
        LandAnimation.SetActive(true);
    }
	
	/// <summary>
	/// Public entry point for a new step. LandAnimation and finger tracking are cleared before the
	/// null check, so a null row still stops them but runs no setup.
	/// </summary>
	public void InitGuideFinger(ExlRow line)
	{
		LandAnimation.SetActive(false);
        IfUpdateFingerPosition = false;
		
        if (line == null)
        {
            return;
        }
		
        thisline = line;
        InitGuideFinger2();
    }
	
	/// <summary>
	/// Forces the flags back to the setup state before re-entering InitGuideFinger2. Without this
	/// reset the call would take the else branch again.
	/// </summary>
	private void SpecialWay()
	{
		IfClickDown = true;
		ifInit = false;
		
		InitGuideFinger2();
	}
	
	/// <summary>
	/// Runs the setup only in the (true, false) state, and then flips to (false, true). If it is
	/// called while a step is already shown, the else branch resets the flags and re-runs the setup
	/// through SpecialWay. For row ID 0 or 72 it only resets the flags.
	/// </summary>
	private void InitGuideFinger2()
	{
		if (HaveBlock)
		{
			int maskX = (int)thisline.GetRowField(ExlField_GuideDetail.HalfBlackMask_X);
			int maskY = (int)thisline.GetRowField(ExlField_GuideDetail.HalfBlackMask_Y);
			// A zero in either mask size hides Heidi. Otherwise the sizes are negated into all
			// four border sides, so maskX 200 and maskY 150 give border (-200, -150, -200, -150).
			if (maskX == 0 || maskY == 0)
			{
				Heidi.gameObject.SetActive(false);
			}else{
				Heidi.gameObject.SetActive(true);
				Heidi.border = new Vector4(-maskX,-maskY,-maskX,-maskY);
			}
		}

		if (IfClickDown && ifInit == false)
		{
			switch ((int)thisline.GetRowField(ExlField_GuideDetail.DetailType))
			{
                case 2: //点击指定目标按钮
                case 3: //点击指定目标地块
                    FindTarget(thisline);
                    break;
                // Param_1 is split on 'n' and the second piece is parsed as an item id, so a value
                // like "xn42" gives id 42. This local id hides the id field, which stays
                // unchanged. With fewer than two pieces the step goes straight to FindTarget.
                case 4:
                    string juri = thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString();
                    string[] cca = juri.Split('n');
                    if (cca.Length >= 2) {
                        int id = int.Parse(cca[1]);
                        if (Game.ItemsMgr.ItemOwnCount(id) > 0)
                        {
                            RepositionForItem(id);
                        }
                        else
                        {
                            // With none of the item owned, the current guide is ended and the
                            // method returns before the flags flip, so they stay in the setup
                            // state.
                            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
                            GameDebug.Log("道具不足！");

                            return;
                        }
                    }
                    FindTarget(thisline);
                    break;
                case 5:
                    FindTarget(thisline);
                    break;
                // Param_2 must hold at least two comma-separated integers, "Timeid,TimeType". A
                // single value makes abb[1] throw, and non-numbers make int.Parse throw.
                case 6:
                    string xjuu = thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString();
                    string[] abb = xjuu.Split(',');
                    Timeid = int.Parse(abb[0]);
                    TimeType = int.Parse(abb[1]);
                    bool fing = false;
                    GameDebug.Log("有 " + Game.QueTimeMgr.QueueTimeList.Count + " 个时间队列");
				
                    // Only the first queue whose type equals Timeid triggers JudgeQueueTime. If no
                    // queue matches, the guide named in the row's Guide field is ended.
                    foreach (net_pb.PBQueueTimeInfo time in Game.QueTimeMgr.QueueTimeList)
                    {
                        GameDebug.Log("真正有的类型是：" + time.type);
                        if (time.type == Timeid)
                        {
                            fing = true;

                            JudgeQueueTime();
						
                            break;
                        }
                    }
				
                    if (!fing)
                    {
                        GameDebug.Log("表里的类型是：" + Timeid);
                        Game.FreshmanGuideMgr.EndGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                    }
                    break;
                case 7:
                    FindTarget(thisline);
				
                    break;
                // Pre-fills the active UIInput named "Input" with Param_2 before pointing at the
                // target. If no object has that name, only FindTarget runs.
                case 11:
                    GameObject shuru = GameObject.Find("Input");
                    if (shuru != null)
                    {
                        shuru.GetComponent<UIInput>().value = thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString();
                    }
                    FindTarget(thisline);
				
                    break;
				
                case 12:
                    FindPirate(thisline);
				
                    break;
				
                // City-building step. AjustQuest's finger is closed and ChangSecne runs first.
                // Param_2 is then parsed as a building type, where -1 means the building is looked
                // up by the Param_1 object name instead.
                default:
                    AjustQuest.Instance.CloseQuestFinger();
					
                    ChangSecne();
                    int juzhen = int.Parse(thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString());
                    if (juzhen != -1)
                    {
                        target = null;
                        // The first building of the requested type in dictionary enumeration order
                        // becomes the target, and its search ends there. For CVBase, some building
                        // names are passed over with continue depending on the current guide id.
                        foreach (CityBuildingMgr building in CityMainManager.Instance.BuildingDic.Values)  {
                        if (building.BuildingInfo.type == juzhen)
                        {
							
                            if (juzhen == (int)BuildingType.CVBase)
                            {
							
                                if (UIGuideMgr.Instance != null )
								{
								// For guide 8, CityBuilding11 and CityBuilding12 are passed over.
								// For guide 3 only CityBuilding11 is. Example: guide 3 with CVBase
								// buildings 11 and 12 picks 12.
								if(UIGuideMgr.Instance.GuideId == 8)
								{
								if(building.gameObject.name == "CityBuilding12" || building.gameObject.name == "CityBuilding11")
								{
								continue;
								}
								}
								}
								
								
                                if (UIGuideMgr.Instance != null)
                                {
                                    if (UIGuideMgr.Instance.GuideId == 3)
                                    {
                                        if (building.gameObject.name == "CityBuilding11" )
                                        {
                                            continue;
                                        }
                                    }
                                }
							
                                target = building.gameObject;
                                FindInWorld();
                                break;
                            }
                            else
                            {
                                target = building.gameObject;
                                FindInWorld();
                                break;
                            }

                        }
                    }

                    // If no building of the requested type was found, the step is skipped. The
                    // target from an earlier step is cleared before the search.
                    if (target == null)
                    {
                        Skip();
                    }
                    }
                    else
                    {
                        // GameObject.Find returns only active objects. FindInWorld handles a null
                        // result by recording the guide and moving on.
                        target = GameObject.Find(thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString());
                        FindInWorld();
                    }
				
				
                    break;

            }
			
            // Reached after every case except the item-shortage return. The flags mark the step as
            // shown, so the next click handler resets them instead of re-running setup.
            IfClickDown = false;
            ifInit = true;
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
            GameDebug.Log("需要特殊处理！" + (int)thisline.GetRowField(ExlField_GuideDetail.ID));
            if ((int)thisline.GetRowField(ExlField_GuideDetail.ID) == 0 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 72)//铜币采集的教学特殊判断
            {}
            else 
            {
                SpecialWay();
            }
        }
	}
	
	/// <summary>
    /// 加速道具后的重新定位
    /// </summary>
    private void RepositionForItem(int id)
    {
        GameObject QueueTimeSpeedUp = GameObject.Find("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
        if (QueueTimeSpeedUp != null) {
            QueueTimeSpeedUp queTS = QueueTimeSpeedUp.GetComponent<QueueTimeSpeedUp>();
            queTS.ItemGuidInterface(id);
        }
    }
    /// 时间队列的返回和执行
    void OnS2CQueueTimeUpdate(net_pb.PBQueueTimeInfo ays)
    {
        JudgeQueueTime();
        GameDebug.Log("时间队列更新哦！");
    }
	
	/// <summary>
	/// Reads the queue state for Timeid from QueueTimeUI, defaulting to 0 when no instance exists.
	/// A state of 2 ends the step: the guide is recorded with AddGuide(..., -1), the finger is
	/// closed and judge moves to the next guide. Any other state subscribes both queue handlers,
	/// removing each first so that repeated calls leave a single subscription.
	/// </summary>
	private void JudgeQueueTime()
	{
		int type = 0;
		if (QueueTimeUI.Instance != null)
		{
			type = QueueTimeUI.Instance.QueueTimeStateGuidInterface(Timeid);
		}
		if (type == 2)
		{
            // This local tt is the UIGuideMgr on the UI camera, and it hides the CityBuildingText
            // field.
            UIGuideMgr tt = camera.GetComponent<UIGuideMgr>();
			if (tt.thisline != null)
			{
				Game.FreshmanGuideMgr.AddGuide((int)tt.thisline.GetRowField(ExlField_GuideDetail.Guide),-1);
			}

            tt.CloseFinger();
				tt.thisline = null;
                tt.Box.SetActive(false);
			
			
			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype,0);
		}
		else
		{
            Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
            Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
			Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(QueueFinish);
			Singleton<Game>.Instance.QueueTimeFinish += new Game.OnQueueTimeFinish(QueueFinish);
		
			// State 0 drops the update handler but keeps QueueFinish, then falls through to
			// FindTarget.
			if (type == 0)
			{
                Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
			}
			else
				if (TimeType == 3 && TimeType != type)
			{
                Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
				Game.C2CGuide();
				return;
			}
			
			FindTarget(thisline);
		}
	}
	
	
	
	/// <summary>
	/// One-shot handler: it unsubscribes itself on the first finish event. It turns on effect 0
	/// with unit position and scale. For guide 23 at detail 117 or later, only detail 119 with a
	/// forging queue jumps to detail 121. Guide 1000 is ended.
	/// </summary>
	void QueueFinish(QueueTimeType type)
	{
         GameDebug.Log("时间队列结束了哦！");
         GameDebug.Log("目前正在引导:" + UIGuideMgr.Instance.GuideId + " :　" + UIGuideMgr.Instance.GuidetailID);
        ShowEffect(0,Vector3.one, Vector3.one);
        Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(QueueFinish);
	 if(UIGuideMgr.Instance != null  && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.Instance.GuidetailID >= 117)
	{
		 if(UIGuideMgr.Instance.GuidetailID == 119 && type == QueueTimeType.QUEUE_FORGING)
		{
			UIGuideMgr.Instance.judgeType(23,121);
		}
	 }else 
	  if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 1000)
	 {
	 Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
	 }
	}
	
    /// <summary>
    /// Resolves Param_1 to an active GameObject and sets up the finger for it. Disabled-button and
    /// state checks can skip or abandon the step first. Otherwise the finger, masks, effects and
    /// tips are shown, and the target is lifted into its own panel with a click hook.
    /// </summary>
    void FindTarget(ExlRow line)
    {
        string a = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
        target = GameObject.Find(a);
        GameDebug.Log("按钮目标名字是：" + a);
		
        if (a == "AirEffectBack")
        {
            Game.FreshmanGuideMgr.GuideLogAndSendMessage(23, -1);
        }
        
        // For this research entry, a missing target ends the current guide before any finger
        // setup.
        if ( a == "CVResearchList30009")
        {
        	if(target == null)
        	{
        		Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
        		return;
        	}else
        	{
        		ExlRow RResearch30009 = ExlDataMgr.CVData.GetRowById(10009);
				if (RResearch30009 != null)
				{
					int CVPieceID = int.Parse(RResearch30009.GetRowField(ExlField_CVData.CVPieceID).ToString());
					int CVPieceNum = int.Parse(RResearch30009.GetRowField(ExlField_CVData.CVPieceNum).ToString());
					
					if (Game.CVMgr.CVPieceList.ContainsKey(CVPieceID))
					{
						if (Game.CVMgr.CVPieceList[CVPieceID] >= CVPieceNum)
						{
						}
					}
				}
        	}
        }
        
        // The name "-1" resets the flags to the setup state. Because no object is normally found
        // under that name, the else branch then deactivates this object without advancing the
        // guide.
        if (a == "-1")
        {
            IfClickDown = true;
            ifInit = false;
        }

        if (target != null)
        {
            // A disabled UIImageButton, or a disabled UIButton other than AutoAdd, abandons the
            // step. The UIGuideMgr line is cleared, the guide is recorded with AddGuide(..., -1)
            // and this object is deactivated. With no camera object these checks fall through.
            UIImageButton nn = target.GetComponent<UIImageButton>();
            if (nn != null && nn.isEnabled == false && camera != null)
            {
                UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
                neww.thisline = null;
                neww.settype(false);
                neww.Box.SetActive(false);
                Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide),-1);
                GameDebug.Log("销毁了Finger");

                gameObject.SetActive(false);
                return;
            }
            UIButton mm = target.GetComponent<UIButton>();
            if (mm != null && target.name != "AutoAdd")
            {
                if (!mm.isEnabled && camera != null)
                {
                    UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
                    neww.thisline = null;
                    neww.settype(false);
                    neww.Box.SetActive(false);
					
                    Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide),-1);
                    GameDebug.Log("销毁了Finger");

                    gameObject.SetActive(false);
                    return;
                }
            }
			
            // Without a Finger reference no pointer, panel, click hook or tips are set up for a
            // found target.
            if (Finger != null)
            {
                // Formation 1 or 2 in state 0, 4 or 5 makes its button step be skipped.
                if (target.name == "FormationListBtn1")
                {
                    foreach (net_pb.S2CWarShipFormation shipFormation in Game.DockMgr.WarShipFormation)
                    {
                        if (shipFormation.formationId == 1)
                        {
                            if (shipFormation.state == 0 || shipFormation.state == 4 || shipFormation.state == 5)
                            {
                                Skip();
                                return;
                            }
                        }
                    }
                }
                if (target.name == "FormationListBtn2")
                {
                    foreach (net_pb.S2CWarShipFormation shipFormation in Game.DockMgr.WarShipFormation)
                    {
                        if (shipFormation.formationId == 2)
                        {
                            if (shipFormation.state == 0 || shipFormation.state == 4 || shipFormation.state == 5)
                            {
                                Skip();
                                return;
                            }
                        }
                    }
                }
                // The repair step is skipped whenever any queue of type 10 is present.
                if (target.name == "RepairBtn")
                {
                    foreach (net_pb.PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (info.type == 10)
                        {
                            Skip();
                            return;
                        }
                    }
                }
				if(target.name == "QuestBG")
				{
					WorldUIMain.Instance.CloseAllUIPanel();
                    if (AjustQuest.Instance != null )
						AjustQuest.Instance.RefreshForGuide();
				}
                // Guide 41 skips the world-button step when the player is not in the world view.
                if(target.name == "worldBtn")
                {
                    FingerQuan.SetActive(true);

                    FingerKuang.SetActive(false);
                    if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 41 && !WorldUIMain.Instance.isInWorld)
                    {
                        Skip();

                        return;
                    }
                }
                else
                {
                    FingerQuan.SetActive(false);

                    FingerKuang.SetActive(true);
                }
                // The scale is reset before the flips below, so a flip from an earlier step does
                // not carry over.
                Finger.transform.localScale = Vector3.one;

                if (target.name == "1Btn")
                {
                    // A new child widget offset by (-37, -24) is used as the anchor for 1Btn, so
                    // the finger points at that offset instead of at the button's origin.
                    UIWidget child = NGUITools.AddChild<UIWidget>(target);
                    child.transform.localPosition = new Vector3(-37f, -24f, 0f);
                    Finger._TargetTrans = child.gameObject.transform;
                }
                else
                {
                    Finger._TargetTrans = target.transform;
                }
                Finger._UpdatePosSameCamera = true;
                // Positioning immediately means the localPosition checks further down see the
                // finger's new place and not its previous one.
                Finger.UpdatePosByTargetSameCamera();
                Finger.UpdateCallBackByTarget = new UpdatePosScaleByUITarget.UpdatedCallBack(CallBack);
                Finger.gameObject.SetActive(true);
                // AutoAdd in guide 13 and AirOkBtn in guide 25 end the guide when
                // IfAlertFormationAtHome(0) returns false. The finger is already active at that
                // point.
                if ((target.name == "AutoAdd" && (int)thisline.GetRowField(ExlField_GuideDetail.Guide) == 13) || (target.name == "AirOkBtn" && (int)thisline.GetRowField(ExlField_GuideDetail.Guide)==25))
                {
                    if (!Game.DockMgr.IfAlertFormationAtHome(0))
                    {
                        Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
                        return;
                    }
                }

                if ((target.name == "QuestBG" || target.name == "MakeChipBtn" || (target.name == "CollectBtn" && UIGuideMgr.Instance.GuideId == 5)))
                {
                    Finger.transform.localScale = new Vector3(1, -1, 1);
                }
                else if (target.name == "worldBtn")
                {
                    if (UIGuideMgr.Instance.GuideId == 11 && WorldUIMain.Instance.isInWorld)
                    {
                        Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
                        return;
                    }
                }
                // Position flips are applied after the name-based flip and can replace it.
                // Example: QuestBG first gets (1, -1, 1), but at local x 300 and y 0 the x > 240
                // branch sets (-1, 1, 1).
                if (Finger.gameObject.transform.localPosition.y < -350)
                {
                    Finger.transform.localScale = new Vector3(1, -1, 1);
                }
                else if (Finger.gameObject.transform.localPosition.x > 240)
                {
                    Finger.transform.localScale = new Vector3(-1, 1, 1);
                }
                GameDebug.Log("箭头Y: " + Finger.gameObject.transform.localPosition.y);

                Moveback(true);


                // The target must have a parent, otherwise transform.parent.gameObject throws.
                // Both values are read before MoveTarget reparents the target.
                TargetParent = target.transform.parent.gameObject;

                targetParentLocalPosition = target.transform.localPosition;

                MoveTarget();

                ShowTips();
            }
        }
        else
        {
            if (camera != null)
            {
                UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
                // A missing named target ends this step. The guide is recorded with AddGuide(...,
                // -1), this object is deactivated and judge picks the next guide.
                if (a != "-1")
                {
                    neww.thisline = null;
                    neww.settype(false);
                    neww.Box.SetActive(false);
					
                    Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide),-1);
                    gameObject.SetActive(false);
                    Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype,0);
                    GameDebug.Log("没有找到按钮名称：" + a);
                    GuideTips.CloseGuideTips();
                }
                else
                {
                    GameDebug.Log("销毁了Finger");

                    gameObject.SetActive(false);
                    return;
                }
            }
            GuideTips.CloseGuideTips();
        }
    }

    /// <summary>
    /// Param_1 is the maximum pirate level and 0 is the minimum. When the world view is open, the
    /// land tile at the pirate's coordinates has its texture refreshed. Coordinates (0, 0) end the
    /// guide.
    /// </summary>
    void FindPirate(ExlRow line)
    {
        int LVMax = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());

        int LVMin = 0;

        WorldUnit ppUnit = Game.PirateMgr.GetPirateUnit(LVMax, LVMin, true);

        GameDebug.Log("找到海盗的坐标是：" + ppUnit.x + " " + ppUnit.y);

        if (WorldUIMain.Instance.isInWorld)
        {
            WorldLandData wld = World.Instance.GetWorldLandData(ppUnit.x, ppUnit.y, false);
			
            if (wld != null)
            {
				if(wld.worldLandObj != null)
				{
				if(WorldUIMain.Instance.isInWorld)
				{
                    wld.worldLandObj.SetTexture(wld);
				}
				}
            }
			
        }
		
		
    	if (ppUnit.x == 0 && ppUnit.y == 0) {
    		Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
    	} else {
    		
    	}
    }
	
	
    /// <summary>
    /// Moves the city camera onto the target building and hooks OnClick2. It requires target's name
    /// to contain 'g' followed by an integer. The null-target branch records the guide and calls
    /// judge without deactivating this object, unlike Skip.
    /// </summary>
    void FindInWorld()
    {
		Heidi.gameObject.SetActive(false);
        GameDebug.Log("找地块");

        if (target == null)
        {
            GuideTips.CloseGuideTips();
            UIGuideMgr.Instance.thisline = null;
            UIGuideMgr.Instance.settype(false);
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.Box2.SetActive(false);
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype, 0);
            return;
        }

        // A fresh list holds the one MoveFinish delegate, so MoveFinish can remove exactly the
        // instance registered here.
        tweenEvtList = new List<EventDelegate>();

        if (UIGuideMgr.Instance != null)
        {
            // Box is turned on for the length of the tween. MoveFinish turns it off again through
            // SetCantScale.
            UIGuideMgr.Instance.Box.SetActive(true);
        }

        tweenEvtList.Add(new EventDelegate(MoveFinish));
        WorldUIMain.Instance.CloseAllUIPanel();
		AddEvent2();
		
        Finger._UpdatePosSameCamera = false;
        Finger._TargetTrans = null;
		
        string name = target.name;
        // Example: "CityBuilding12" splits into "CityBuildin" and "12", so id is 12. A name with
        // no 'g' makes idd[1] throw, and a non-number after the first 'g' makes int.Parse throw.
        string[] idd = name.Split('g');//城市建筑，取建筑编号
        id = int.Parse(idd[1]);
		SetBoxId = id;
        
        if (id == 8)
        {
            tt = target.GetComponentInChildren<CityBuildingText>();
            if (tt != null)
            {
                tt.SetBox(false);
            }
        }

        CityMainBackgroupMgr.Instance.AddOnClickBuildId(id);

        float time=0.5f;
        // The tween duration comes from the out value returned together with the camera position
        // for this building.
        Vector3 targetPos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(id,out time);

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

        CityTP.to = targetPos;

        CityTP.duration = time;

        // Resetting before PlayForward restarts the tween from 'from' even if this reused
        // component has already finished an earlier run.
        CityTP.ResetToBeginning();

        CityTP.PlayForward();

        GameDebug.Log("运行tween" + time);

         GameDebug.Log("tween结束是运行列表" + tweenEvtList.Count);
    }

    void CallBack()
    {
    }
    /// <summary>
    /// Tips are shown only when the translated Text is neither "0" nor empty. They open at the
    /// target's world position with the row's TextPositionY.
    /// </summary>
    private void ShowTips()
    {
        string tipText = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
        if (tipText != "0" && tipText != string.Empty)
        {
            float pos = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
            GuideTips.OpenGuideTips(target.transform.position, pos);
            GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), thisline.GetRowField(ExlField_GuideDetail.Title).ToString(), ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()), false);
        }
        else
        {
            GuideTips.CloseGuideTips();
        }
    }
    /// <summary>
    /// Runs when the city camera tween ends. Guide 4 at detail 25 sends detail 26 to the server.
    /// The finger is then handed to AjustQuest, except in guide 1 or when AjustQuest is missing,
    /// where local tracking and the land animation are used instead. Moveback(false) then disables
    /// Back's collider and shows Box2.
    /// </summary>
    private void MoveFinish()
    {
        GameDebug.Log("移动到了这个地块调用此方法");
		if (SetBoxId == 8)
		{
			
            // The text component is fetched and hidden again here because the building may have
            // refreshed it while the camera moved.
            tt = target.GetComponentInChildren<CityBuildingText>();
            if (tt != null)
            {
                tt.SetBox(false);
            }
		}
		if (UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 25)
		{
			GameSendMsg.C2SAddNewGuide(-1, 26);
		}

        SetCantScale();

        // Removing the delegate keeps a later tween on the same camera component from calling
        // MoveFinish for an old step.
        CityTP.RemoveOnFinished(tweenEvtList[0]);

		WorldUIMain.Instance.CloseAllUIPanel();
		if (AjustQuest.Instance != null && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 1)
		{
            AjustQuest.Instance.ShowGuideFinger(target);
		}else
		{
            IfUpdateFingerPosition = true;
		ShowLandAnimation();
		}

        Moveback(false);
    }

    private void SetCantScale()
    {
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.Box.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the building's world position through the city camera to screen space, and then through
    /// the UI camera back to world space. While the position keeps changing, the finger is moved
    /// but its active state is left alone. Once two consecutive frames agree, a hidden finger is
    /// turned on. Zeroing local z keeps the finger in the UI plane.
    /// </summary>
    private void UpdateFingerPosition()
    {
        if (IfUpdateFingerPosition)
        {
            if (CityCamera == null)
            {
                CityCamera = GameObject.Find("CityCamera").GetComponent<Camera>();
            }
            if (UiCamera == null)
            {
                UiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }

            Vector3 worldPos = CityCamera.WorldToScreenPoint(target.transform.position);
            Vector3 uiWorldPos2 = UiCamera.ScreenToWorldPoint(worldPos);
            if (uiWorldPos.x == uiWorldPos2.x && uiWorldPos.y == uiWorldPos2.y && uiWorldPos.z == uiWorldPos2.z)
            {
                if (!Finger.gameObject.activeSelf)
                {
                    Finger.gameObject.SetActive(true);
                }
            }
            else
            {
                uiWorldPos = uiWorldPos2;
            }
            Finger.transform.position = uiWorldPos;
            Vector3 targetwenvector = new Vector3(Finger.transform.localPosition.x, Finger.transform.localPosition.y, 0);

            Finger.transform.localPosition = targetwenvector;

        }

    }

    /// <summary>
    /// If the target already sits in a panel named APanel, from an earlier setup of the same step,
    /// neither a new panel nor a new click hook is added. Otherwise a depth-333 UIPanel is created
    /// under the original parent so the target draws above lower-depth panels. ChangedPanel rebinds
    /// its widgets to the new panel.
    /// </summary>
    private void MoveTarget()
    {
        if (TargetParent.transform.name != "APanel")
        {
            Tempanel = NGUITools.AddChild<UIPanel>(TargetParent);

            Tempanel.depth = 333;
            Tempanel.gameObject.name = "APanel";
            target.transform.parent = Tempanel.gameObject.transform;

            NGUITools.ChangedPanel(target);
			
            AddEvent();
        }
    }
    /// <summary>
    /// 底图的Box，true激活，false不激活
    /// </summary>
    /// <param name="setbox">If set to <c>true</c> setbox.</param>
    private void Moveback(bool setbox)
    {
        // Zero is tested before -1. Xscale 0 with Yscale -1 therefore hides only Toushi and keeps
        // the finger. Example: Xscale 3.5 and Yscale 2 give a 350 by 200 texture.
        if ((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) == 0 || (float)thisline.GetRowField(ExlField_GuideDetail.Yscale) == 0)
        {
            Toushi.SetActive(false);
        }
        else if ((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) == -1 || (float)thisline.GetRowField(ExlField_GuideDetail.Yscale) == -1)
        {
            Toushi.SetActive(false);
            Finger.gameObject.SetActive(false);
        }
        else
        {
            Toushi.SetActive(true);
        }
        Vector3 d = ExlField_GuideDetail.getEffectNumPos(thisline.GetRowField(ExlField_GuideDetail.EffectNumPos).ToString());
        Vector3 f = ExlField_GuideDetail.getEffectNumBig(thisline.GetRowField(ExlField_GuideDetail.EffectNumBig).ToString());
        ShowEffect((int)thisline.GetRowField(ExlField_GuideDetail.EffectNum),d, f);

        Toushi.GetComponent<UITexture>().width = (int)((float)thisline.GetRowField(ExlField_GuideDetail.Xscale)*100);

        Toushi.GetComponent<UITexture>().height = (int)((float)thisline.GetRowField(ExlField_GuideDetail.Yscale)*100);

        Back.GetComponent<BoxCollider>().enabled = setbox;
        if (thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString() == "QuestWidget")
        {
            QuestEffect.SetActive(true);
        }
        else 
        {
            QuestEffect.SetActive(false);    
        }


        if (thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString() == "BlackGuide")
        {
            BlockGuide.SetActive(true);
        }
        else
        {
            BlockGuide.SetActive(false);
        }
		
        // Setbox true, used for UI targets, hides Box2. False, used after the city tween, shows
        // Box2 and hides Box.
        if (camera != null)
        {
            UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
            if (setbox)
            {
                neww.Box2.SetActive(false);
            }
            else
            {
                neww.Box2.SetActive(true);
                neww.Box.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Activates Effect[id] and deactivates every other non-null entry. Only the first child gets
	/// the position and scale. An id outside the array, such as -1, leaves them all off.
	/// </summary>
	private void ShowEffect(int id, Vector3 pos, Vector3 big)
	{
		for (int i = 0; i < Effect.LongLength; i++)
		{
			if (Effect[i] != null)
			{
				if (id == i)
				{
					if (Effect[i] != null)
					{
						Effect[i].SetActive(true);
						if (Effect[i].transform.childCount > 0)
						{
							Effect[i].transform.GetChild(0).localPosition = pos;
							Effect[i].transform.GetChild(0).localScale = big;
						}
					}
				}
				else
				{
					if (Effect[i] != null)
					{
						Effect[i].SetActive(false);
					}
				}
			}
		}
    }

    /// <summary>
    /// Closes all UI panels and calls OnSceneChange(null, true) only when isInWorld is true, before
    /// a building is searched for in the city.
    /// </summary>
    private void ChangSecne()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
    }

    /// <summary>
    /// The click hook goes on the highest-depth BoxCollider under the target, or on the target
    /// itself if there is none. The ep field is overwritten each time.
    /// </summary>
    private void AddEvent()
    {
        BoxCollider box=NGUITools.GetMaxDepthBox(target);
        if (box == null) {
            ep = target.AddComponent<UIEventProcess>();
            ep.OnClickEvent += new UIEventProcess.OnClickDelegate(OnClick);
        } else {
            ep = box.gameObject.AddComponent<UIEventProcess>();
            ep.OnClickEvent += new UIEventProcess.OnClickDelegate(OnClick);	
        }
    }

    //调用点击地块事件方法
    private void AddEvent2()
    {
        // Only the first collider in the hierarchy whose object is not named "4StateButton" gets
        // the OnClick2 hook. If none qualifies, ep keeps its previous value.
        BoxCollider[] boxs = target.GetComponentsInChildren<BoxCollider>();

        foreach(BoxCollider box in boxs)
        {
            if (box.gameObject.name != "4StateButton")
            {
                ep = box.gameObject.AddComponent<UIEventProcess>();
                ep.OnClickEvent += new UIEventProcess.OnClickDelegate(OnClick2);
                break;
            }
        }
    }

    /// <summary>
    /// 点击小手后的执行操作
    /// </summary>
    /// <param name="row">Row.</param>
    public void OnClick(object row)
    {
        GuideTips.CloseGuideTips();

        if (target == null)
        {
            return;
        }
		if (target.name == "BuffBtn")
		{
			target.GetComponent<BoxCollider>().size = new Vector3(100,85,0);
		}
		if (target.name == "AddOk" && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11)
		{
			World.Instance.GotoMyPosition();
		}
		
        ep.OnClickEvent -= new UIEventProcess.OnClickDelegate(OnClick);

        if(Finger != null)
        {
            Finger.gameObject.SetActive(false);

            Finger._UpdatePosSameCamera = false;

            Finger._TargetTrans = null;
        }

        if (TargetParent != null && Tempanel != null)
        {
            // The target must be moved back under its original parent before Tempanel is
            // destroyed, because destroying the panel also destroys its children.
            target.transform.parent = Tempanel.gameObject.transform.parent;
            target.transform.localPosition = targetParentLocalPosition;
			if (target.name == "RepairBtn" || target.name == "AlertAgainstBtn")
			{
                Game.C2CResetDockBtns();
			}
            Destroy(Tempanel.gameObject);
        }

        if(target != null)
        {
            NGUITools.ChangedPanel(target);
        }


        // OverSound "0" means no sound. Otherwise the clip is loaded for the sound's language and
        // played once if it loaded.
        string musroka = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (musroka != "0")
        {
            AudioClip kamk = GameAssetCache.LoadAudioClip(musroka, ExlField_FunctionSound.GetSoundLanguage(musroka));
            if (kamk != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(kamk);
            }
        }

        // Next -1 marks the last step of a guide. The guide is recorded with AddGuide(..., -1),
        // the finger and Box are closed and judge picks the next guide. Any other value shows Box
        // and hides Box2.
        if((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide),-1);

            UIGuideMgr.Instance.CloseFinger();
			UIGuideMgr.Instance.Box.SetActive(false);
			UIGuideMgr.Instance.settype(false);
			
			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype,0);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }
        else
        {
            if(camera != null)
            {
                UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();

                neww.Box.SetActive(true);
				
                neww.Box2.SetActive(false);
            }
        }

        Destroy(ep);

        // After a normal setup the flags are (false, true), so this reaches the else branch and
        // resets them for the next InitGuideFinger call.
        if (IfClickDown && ifInit == false)
        {
            InitGuideFinger(thisline);
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
        }
        if(camera != null)
        {
            UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
            neww.Box2.SetActive(false);
        }
		
		// Clearing the queue handler and the queue ids ends any queue-time tracking started by
		// JudgeQueueTime for this step.
		Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
		Timeid = 0;
		TimeType = 0;
    }

    /// <summary>
    /// 点击地块后方法执行内容
    /// </summary>
    /// <param name="row">Row.</param>
    public void OnClick2(object row)
    {
        GameDebug.Log("点击了地块2！");
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.ShowGaiPian();
        }
		string musroka = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (musroka != "0")
        {
            AudioClip kamk = GameAssetCache.LoadAudioClip(musroka, ExlField_FunctionSound.GetSoundLanguage(musroka));
            if (kamk != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(kamk);
            }
        }

        if (tt != null)
        {
            tt.SetBox(true);
            tt = null;
        }

        ep.OnClickEvent -= new UIEventProcess.OnClickDelegate(OnClick);
        if(Finger == null || Finger.gameObject == null)
        {
            GameDebug.Log("XXXXXXXXXXXXXXXXXXXXXXXXX");
            Skip();
            return;
        }
        Finger.gameObject.SetActive(false);
        IfUpdateFingerPosition = false;
		
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            if (camera != null)
            {
                UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
                neww.CloseFinger();
                neww.Box.SetActive(false);
                neww.Box2.SetActive(false);
                neww.settype(false);
            }
        }
        else
        {
            if (camera != null)
            {
                UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
                neww.Box.SetActive(true);
                neww.Box2.SetActive(false);
            }
        }

        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
            if (camera != null)
            {
                UIGuideMgr neww = camera.GetComponent<UIGuideMgr>();
                neww.CloseFinger();
                neww.Box.SetActive(false);
                neww.settype(false);
            }

            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype, 0);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }
			
        Destroy(ep);

        if (IfClickDown && ifInit == false)
        {
            InitGuideFinger(thisline);
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
        }
        CityMainBackgroupMgr.Instance.RemoveOnClickBuildId(id);
        // IfClickDown is forced to true whatever branch ran above, so the flags end in the setup
        // state.
        IfClickDown = true;
        GuideTips.CloseGuideTips();
    }

    /// <summary>
    /// 跳过本步
    /// </summary>
    public void Skip()
    {
        GuideTips.CloseGuideTips();

        UIGuideMgr.Instance.thisline = null;
        UIGuideMgr.Instance.settype(false);
        UIGuideMgr.Instance.Box.SetActive(false);
        UIGuideMgr.Instance.Box2.SetActive(false);
		
        Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide),-1);
        gameObject.SetActive(false);
        Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype,0);
    }
	
	
	/// <summary>
	/// Calls Game.C2CGuide and changes no state in this object.
	/// </summary>
	public void NextBtn()
	{
        Game.C2CGuide();
	}
}
