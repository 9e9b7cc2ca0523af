/*
 * Runs the main HUD of the city and world views as a singleton. It keeps the UI prefabs it opens
 * by path in a cache and shows each one in one of three ways: as a full panel on uiPanelStack, as
 * a pop-up on uiWindowsStack, or as the single replaceable window in winObj. Closing only hides an
 * instance and stamps its CloseTime; ProcessPanelCloseDestroy later destroys instances that have
 * been closed long enough and whose CheckClose allows it. Most opens finish two frames later
 * through coroutines that count frames in shared fields. The class also switches between city and
 * world views, drives the radar lights from server events subscribed in OnEnable, and places weak
 * guide fingers from quest table rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldUIMain : MonoBehaviour
{

	/// <summary>
	/// Scene HUD objects switched together by SetUIObjects. They are hidden while a full panel
	/// covers the scene and shown again by ShowScenceBg unless the inner city view is up.
	/// </summary>
	public GameObject[] UIObjects;

	public GameObject TopWorldUI;
	public WorldTop WorldTopUI;
	public GameObject TopCityUI;
	public WorldBottomCity BottomUI;
	public GameObject TopRight;
	[HideInInspector]
	public GameObject TopRightTimeQueueObj;
	public GameObject TopWorldPanel;
	public GameObject BottomCityPanel;
	public GameObject CenterCityUI;
	public ChatUI chatui;

	public UISprite MainBtnSprite;
	public GameObject MainBtnSpr2;
	public GameObject MainBtnEffect;
	private const string citySpriteName = "jidi";
	private const string worldSpriteName = "jidi";
	
	private const string worldViewSpriteName = "show";
	private const string worldUnViewSpriteName = "full";

	public UITexture RedEffect;
	public UITexture RedKuang;

	/// <summary>
	/// Cache of every instance created by AddComponentBase, matched by GameObject name, which
	/// AddComponentBase sets to the prefab path. Entries stay after a close and leave only through
	/// DestroyWindows or ProcessPanelCloseDestroy.
	/// </summary>
	private List<ComponentBase> _windowList = new List<ComponentBase>();
	
	private Vector3 _BottomLocalPos = new Vector3(0, -700, 0);
	private Vector3 _zero = new Vector3(0, 0, 0);
	private Vector3 _TopLocalPos = new Vector3(0, 700, 0);
	
	private Vector3 _FromScale = new Vector3(0.1f, 0.1f, 0.1f);
	private Vector3 _ToScale = new Vector3(1, 1, 1);
	private Vector3 _ToScaleEnd=new Vector3(0.9f,0.9f,0.9f);
	private Vector3 _CloseLocalPos = new Vector3(0, 3000, 0);
	private Vector3 _CloseBottomLocalPos=new Vector3(0,-3000,0);

	public bool SomeoneHelpme;

	/// <summary>
	/// Full panels; the top one is visible. Opening another hides the previous top, and
	/// CloseLastUIPanel pops the top and re-shows the one below.
	/// </summary>
	public Stack<BtnData> uiPanelStack = new Stack<BtnData>();

	/// <summary>
	/// Pop-ups opened by OpenWindowsBase and OpenWindowsBaseByPay. Unlike panels, windows lower in
	/// the stack are not hidden when a new one is pushed.
	/// </summary>
	public Stack<BtnData> uiWindowsStack = new Stack<BtnData>();

	public GameObject MenuView;

	public GameObject Queuetime;

	/// <summary>
	/// Set in Awake; JudgeIfGuideFix and callers outside this class reach the HUD through it.
	/// </summary>
	public static WorldUIMain Instance;

	/// <summary>
	/// deathOrZ values for OpenWindowsBase; Normal is its default.
	/// </summary>
	public static class UILevelNum
	{
		public const int Normal = 0;
	}

	//主UI显示界面的布尔值，防止多次点击按钮，发送界面切换的请求
	public bool isWorldUIView = false;
	//判断是世界还是城市
	public bool isInWorld = false;
	public bool isCityState = false;
	public GameObject RedLight;
	public GameObject GreenLight;

	public UILabel ServerTimeLabel;

	/// <summary>
	/// Update rewrites the server clock at most once per delayServerTime seconds of real time,
	/// tracked in nextServerTime.
	/// </summary>
	private float delayServerTime = 1f;
	private float nextServerTime = 0;


	public GameObject ToMoveBottom;

	public GameObject ToMoveTop;

	[HideInInspector]
	public GameObject ToMoveRight;
	
	public GameObject BottomAll;
	
	public GameObject QuestGameObject;


	/// <summary>
	/// Counts the fight results that pass the arg6 filter in ShowFightTips; it only appears in log
	/// text.
	/// </summary>
	private int CurrNum = 0;


	public GameObject GoHomeFinger;
	
	/// <summary>
	/// Frame counter for TweenSubBegin. TweenState resets it, and because it is shared, a new
	/// TweenState restarts the two-frame wait of any tween still waiting.
	/// </summary>
	private int indexx = 0;

	/// <summary>
	/// True from a panel open until the panel stack empties. OnSceneChange reads it to decide
	/// whether a scene switch should first only close panels.
	/// </summary>
	private bool isUIPanelOpen = false;

	/// <summary>
	/// Panel handed from CloseTweenState or CloseLastUIPanel to CloseOnLastUIPanel, which hides it
	/// and stamps its CloseTime.
	/// </summary>
	private ComponentBase _CloseComp;

	/// <summary>
	/// 关闭窗口的最大时间
	/// </summary>
	private const int CLOSE_MAX_TIME = 10000;

	/// <summary>
	/// Static cache for JudgeIfGuideFix. Once the dock is seen unlocked it stays true, so IfUnlock
	/// is no longer queried, even by a later instance.
	/// </summary>
	private static bool UnlockDock = false;
	
	/// <summary>
	/// One-shot flag read by TweenScaleFinish: the close that finds it set clears it and skips
	/// showing the quest finger.
	/// </summary>
	public static bool ClickGotoLand = false;
	
	/// <summary>
	/// Gate for OnRenderObject; 0 means EnterGameState has not yet been raised since Awake.
	/// </summary>
	private int index = 0;

	/// <summary>
	/// Set the first time OnSceneChange arrives in the world, so GetKingID is requested once per
	/// instance.
	/// </summary>
	private bool SendForKingID = false;

	/// <summary>
	/// Frame counter shared by TweenWindowsBegin and TweenWindowsAlpheBegin; OpenWindowsBase and
	/// OpenWindowsBaseByPay reset it.
	/// </summary>
	private int indexwindow = 0;

	/// <summary>
	/// The single replaceable window from OpenUIWindowBase, or null when none is open. It is not on
	/// uiWindowsStack, but GetWindowCount counts it.
	/// </summary>
	public BtnData winObj = null;

	public GameObject[] BufferBtns;
	public GameObject BufferBtnsGrid;

	/// <summary>
	/// True for one second after each OpenUIWindowBase, through BeginOpen and EndOpen.
	/// </summary>
	public bool IsOpening = false;

	/// <summary>
	/// _NewComponenBase is non-null only for a panel from OpenCommonUIPanelBase whose push is
	/// deferred. TweenSubBegin uses it to pick TweenScaleOver, which pushes it. Both fields are
	/// cleared when an open or close finishes.
	/// </summary>
	private ComponentBase _NewComponenBase = null;
	private ComponentBase _CurrComponenBase = null;

	/// <summary>
	/// True only during the scene switch Awake makes, so entering the city view at startup sends no
	/// C2SQuitWorld; Start clears it.
	/// </summary>
	private bool FristIN = true;

	private int FightId;

	[HideInInspector]
	public bool ShowMoreworldLand = false;

	/// <summary>
	/// Pool of battle result tips under TopRight. ShowFightTips reuses the first inactive tip and
	/// instantiates a new one only when all are showing.
	/// </summary>
	[HideInInspector]
	public List<WorldBattleTip> BattleTips = new List<WorldBattleTip>();  
	private float BattlePos = -250;
	private float BattleBt = 80;


	private GameObject NewObj;

	private GameObject SceneRoot = null;

	public GameObject MiracleBtnParentParent;

	/// <summary>
	/// Windows popped by CloseWindowsBase or CloseUPShowWindowsBase and waiting for
	/// CloseWindowsOver, which hides and removes the first entry.
	/// </summary>
	private List<ComponentBase> closeWindowsComp = new List<ComponentBase>();

	/// <summary>
	/// Refreshed from PirateMgr on each watch tower update. Any entry turns the radar light red and
	/// makes ClickRedLight open the alert.
	/// </summary>
	public List<PirateAnimationData> PirateAttacklist = new List<PirateAnimationData>();

	/// <summary>
	/// Cached in Start from the top panel, the bottom panel and the view button; ChangeView
	/// retargets them to slide the bars out or back.
	/// </summary>
	private TweenPosition tempWorldTopTween;

	private TweenPosition tempBottomTween;

	private TweenPosition tempViewBtnTween;

	private bool flag = false;

	private GameObject _MapLightPanel;
	private GameObject MapLightPanel
	{
		get {
			if(_MapLightPanel == null)
			{
				_MapLightPanel = GameObject.Find("MapLightPanel");
			}
			return _MapLightPanel;
		}
	}

	/// <summary>
	/// Path of the last UI opened. OpenCommonUIPanelBase refuses to reopen the same path while it
	/// is set, and the close methods reset it to empty.
	/// </summary>
	private string _OpenedPath = string.Empty;

	/// <summary>
	/// Saved together with flag by OnWorldScout, so DoWorldScout can pass both after the optional
	/// confirmation, whose callback carries only WorldScoutData.
	/// </summary>
	private long rolleId = 0;

	/// <summary>
	/// Held between OpenGetAPowerAreaGenius and its delayed OpenGetAPowerAreaGenius2.
	/// </summary>
	private net_pb.PBPeculiarMemberInfo Geniusinfo;

	/// <summary>
	/// Instantiates the prefab at name under goParent and registers the copy in the cache; a null
	/// or empty name returns null. The local z is replaced with dethOrZ, and the copy starts
	/// inactive, so callers activate it after pushing it.
	/// </summary>
	private ComponentBase AddComponentBase(string name, GameObject goParent, int dethOrZ = 0)
	{
		if(string.IsNullOrEmpty(name))
		{
			return null;
		}
		// The template is made active before it is copied; the copy is then switched off
		// explicitly below, so activation is always left to the caller.
		GameObject prefab = GameAssetCache.LoadPrefab(name, false, true) as GameObject;
		prefab.SetActive(true);
		GameObject go = NGUITools.AddChild(goParent, prefab);
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, dethOrZ);
		go.SetActive(false);
		// The ComponentBase may sit on a child of the new root. Its name is set to the path so
		// that GetComponentBase can match it by path later.
		ComponentBase temp = go.GetComponentInChildren<ComponentBase>();
		temp.name = name;
		_windowList.Add(temp);
		return temp;
	}
	
	/// <summary>
	/// Drops a cached instance at once, whatever its CloseTime or CheckClose. The lookup goes
	/// through GetComponentBase, so the instance is deactivated before it is destroyed.
	/// </summary>
	public void DestroyWindows(string name)
	{
		ComponentBase temp = GetComponentBase(name);
		if(temp != null)
		{
			_windowList.Remove(temp);
			DestroyImmediate(temp.gameObject);
		}
	}
	
	/// <summary>
	/// Returns the first cached instance named name and deactivates it as a side effect, so every
	/// open path re-activates it and resets CloseTime afterwards. Null entries left by destroyed
	/// objects are skipped; no match returns null.
	/// </summary>
	private ComponentBase GetComponentBase(string name)
	{
		if(string.IsNullOrEmpty(name))
		{
			return null;
		}
		for (int i = 0; i < _windowList.Count; i++)
		{
			if(_windowList[i] != null && _windowList[i].name == name)
			{
				if(_windowList[i].gameObject.activeSelf)
				{
					_windowList[i].gameObject.SetActive(false);
				}
				return _windowList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the cache backwards so that a removal does not shift entries not yet visited. It keeps
	/// instances that are missing, active, never closed (CloseTime below 1, such as the -1 set on
	/// open) or closed too recently.
	/// </summary>
	private void ProcessPanelCloseDestroy()
	{
		if(_windowList == null)
		{
			return;
		}
		ComponentBase go = null;
		long nowtime = Game.GetServerTimeMilliseconds();
		for (int i = _windowList.Count - 1; i >= 0; --i)
		{
			go = _windowList[i];
			if(go == null || go.gameObject.activeSelf || go.CloseTime < 1)
			{
				continue;
			}
			// Elapsed time compares server seconds from GetServerTimeMilliseconds with CloseTime.
			// Example: closed at 1000, now 5000, so 4000 < 10000 and the instance is kept.
			if(CLOSE_MAX_TIME > nowtime - go.CloseTime)
			{
				continue;
			}
			// Age alone is not enough: the instance must also agree through CheckClose, otherwise
			// it stays cached and is checked again on a later pass.
			if(go.CheckClose)
			{
				_windowList.Remove(go);
				DestroyImmediate(go.gameObject);
			}
		}
		// Runs after every pass, even when nothing was destroyed, to release assets that are no
		// longer referenced.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Sets isInWorld to the opposite of the view wanted, because OnSceneChange toggles it.
	/// Example: in an ECity scene it starts true, OnSceneChange takes its city branch and leaves it
	/// false. FristIN stays true during that call, so no C2SQuitWorld is sent.
	/// </summary>
	void Awake()
	{
		index = 0;
		Instance = this;
		isWorldUIView = true;
		if (Singleton<Game>.Instance.SceneType == ESceneType.ECity)
		{
			isInWorld = true;
		}
		else
		{
			isInWorld = false;
		}
		isUIPanelOpen = false;
		TopWorldUI.SetActive(false);
		FristIN = true;
		OnSceneChange(null, false);
		// Buffer buttons and the time queue depend on the CVBase level, so they are set before the
		// first frame and again on each MainCityDataEvt.
		JudgeShowBufferBtn();
		JudgeShowTimeQueue();
	}
	
	/// <summary>
	/// Runs after Awake, so FristIN is cleared only after the startup scene switch; later switches
	/// into the city do send C2SQuitWorld. The tween components are cached here for ChangeView.
	/// </summary>
	void Start()
	{
		FristIN = false;
		tempWorldTopTween = TopWorldPanel.GetComponent<TweenPosition>();
		tempBottomTween = BottomCityPanel.GetComponent<TweenPosition>();
		tempViewBtnTween = MenuView.GetComponent<TweenPosition>();

		GetResourceNumEffect.Instance.Init();

		BattleRecordMgr.JudgeIfGotoWonderPanel();
	}
	
	/// <summary>
	/// Each of these subscriptions is removed one for one in OnDisable, so a disabled HUD receives
	/// no server events.
	/// </summary>
	void OnEnable()
	{
		Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt += OnWorldCityInfo;
		
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += InitWonder;
		Singleton<Game>.Instance.OnAddTrackingPositonEvt += OnAddTrackingPositon;
		Singleton<Game>.Instance.AllianceReinforceMax += OnReinForceCase;
		Singleton<Game>.Instance.S2CMaxRallyCountEvt += OnMaxRallyCount;
		Singleton<Game>.Instance.OnS2CWonderMarchsEvt += WorldWonderViewArmyInfo;

		Singleton<Game>.Instance.OnReloadWatchTowerEvt += OnReloadWatchTower;
		Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnUpdateCityEffectByWatchTowerState;
		Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += OnUpdateCityEffectByWatchTowerState;
		// Applies the current watch tower state once, without waiting for a list event.
		OnUpdateCityEffectByWatchTowerState(null);

		Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;

		Singleton<Game>.Instance.S2CFightScriptID += ShowFightTips;
		
		Singleton<Game>.Instance.PirateAttackEve += PirateAttackMe;

		Singleton<Game>.Instance.ShowWindowEffect += JudgeGuide;

		Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;

		Singleton<Game>.Instance.QueueTimeUpdate += QueuetimeUpdate;

	}

	void OnDisable()
	{
		Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt -= OnWorldCityInfo;
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= InitWonder;
		Singleton<Game>.Instance.OnAddTrackingPositonEvt -= OnAddTrackingPositon;
		Singleton<Game>.Instance.AllianceReinforceMax -= OnReinForceCase;
		Singleton<Game>.Instance.S2CMaxRallyCountEvt -= OnMaxRallyCount;
		Singleton<Game>.Instance.OnS2CWonderMarchsEvt -= WorldWonderViewArmyInfo;

		Singleton<Game>.Instance.OnReloadWatchTowerEvt -= OnReloadWatchTower;
		Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnUpdateCityEffectByWatchTowerState;
		Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= OnUpdateCityEffectByWatchTowerState;

		Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;

		Singleton<Game>.Instance.S2CFightScriptID -= ShowFightTips;
		
		Singleton<Game>.Instance.PirateAttackEve -= PirateAttackMe;

		Singleton<Game>.Instance.ShowWindowEffect -= JudgeGuide;

		Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;

		Singleton<Game>.Instance.QueueTimeUpdate -= QueuetimeUpdate;
	}
	/// <summary>
	/// realtimeSinceStartup is not affected by timeScale, so the clock keeps ticking while the game
	/// is paused. nextServerTime starts at 0, so the label is written on the first frame and then
	/// every second.
	/// </summary>
	void Update()
	{
		if(Time.realtimeSinceStartup > nextServerTime)
		{
			nextServerTime = Time.realtimeSinceStartup + delayServerTime;
			if(ServerTimeLabel != null)
			{
				ServerTimeLabel.text = Game.FormatTime(Game.GetServerTimeMilliseconds(), "HH:mm:ss");
			}
		}
	}
	
	/// <summary>
	/// Raises EnterGameState on the first render after Awake; index then stays 1, so later renders
	/// do nothing.
	/// </summary>
	void OnRenderObject()
	{
		if(index == 0)
		{
			Singleton<Game>.Instance.EnterGameState = true;
			index ++;
		}
	}





	/// <summary>
	/// Read by JudgeIfGuideFix to hold back guide checks while a full panel is open.
	/// </summary>
	public bool getPanelOpen()
	{
		return isUIPanelOpen;
	}


	private void QueueTimeRefresh(QueueTimeType type)
	{
	}
	
	/// <summary>
	/// Handles a fight result. Results with arg6 equal to 33 are ignored. Otherwise the home weak
	/// guide may be offered and a tip shown from the pool, with arg1 as fightId, arg2 as the win
	/// flag (replaced by arg5 when arg4 is 1) and arg3 as the tip id.
	/// </summary>
	private void ShowFightTips(net_pb.PBArg3 info)
	{
		if (info.arg6 == 33)
		{
			return;
		}
		GameDebug.Log("战斗结束出现的tips");
		CurrNum++;
		int BuildValue = Game.CityMgr.BuildLevel(BuildingType.CVBase);

		// The weak guide is offered when the CVBase level lies in [Arg1, Arg2) of config 112 and
		// is not 3. Example: Arg1 2 and Arg2 6 offer it at levels 2, 4 and 5. This check runs even
		// when battle tips are turned off.
		if (BuildValue >= int.Parse(ExlField_GameConfig.GetArg1(112)) && BuildValue < int.Parse(ExlField_GameConfig.GetArg2(112)) && BuildValue != 3)
		{
			JudgeWeakGuide();
		}

		int fightId = info.arg1;
		int isWin = info.arg2;
		int tipID = info.arg3;
		//是否显示tip，默认是显示的
		if (!Singleton<Game>.Instance.IsShowBattaleTip)
		{
			return;
		}
		// Fallback height when QueueTimeBattleUI is absent. arg4 values 2 and 3 ask for the height
		// with win flag 0; any other value uses isWin.
		float Pos = -170;
		if (info.arg4 == 1)
		{
			isWin = info.arg5;
		}
		if (info.arg4 == 3 || info.arg4 == 2)
		{
			if (QueueTimeBattleUI.Instance != null)
			{
				Pos = QueueTimeBattleUI.Instance.getBattleTipsHeight(0);
			}
		}
		else
		{
			if (QueueTimeBattleUI.Instance != null)
			{
				Pos = QueueTimeBattleUI.Instance.getBattleTipsHeight(isWin);
			}
		}

		// An inactive pooled tip is reused before a new one is instantiated under TopRight; both
		// branches that create a new tip do the same work.
		if (BattleTips.Count == 0)
		{
			GameDebug.Log("玩家上线后进行第一次战斗结束tips");
			GameObject ItemProfabTips = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip");
			GameObject BattleShare = NGUITools.AddChild(TopRight, ItemProfabTips);
			WorldBattleTip worldbattleTwo = BattleShare.GetComponent<WorldBattleTip>();
			BattleTips.Add(worldbattleTwo);
			worldbattleTwo.InitBattleTip(fightId, isWin, Pos, tipID);
		}
		else
		{ 
			GameDebug.Log("玩家上线后进行第几次战斗结束tips：" + CurrNum);
			foreach(WorldBattleTip worldbattle in BattleTips)
			{
				if (!worldbattle.gameObject.activeSelf)
				{
					worldbattle.gameObject.SetActive(true);
					worldbattle.InitBattleTip(fightId, isWin, Pos, tipID);
					return;
				}
			}
			GameObject ItemProfabTips = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip");
			GameObject BattleShare = NGUITools.AddChild(TopRight, ItemProfabTips);
			WorldBattleTip worldbattleTwo = BattleShare.GetComponent<WorldBattleTip>();
			BattleTips.Add(worldbattleTwo);
			worldbattleTwo.InitBattleTip(fightId, isWin, Pos, tipID);
		}

	}

	/// <summary>
	/// Same level range as in ShowFightTips, but without excluding level 3.
	/// </summary>
	public void JudgeGohomeGuideWhenACLvUPClose()
	{
		int BuildValue = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		if (BuildValue >= int.Parse(ExlField_GameConfig.GetArg1(112)) && BuildValue < int.Parse(ExlField_GameConfig.GetArg2(112)))
		{
			JudgeWeakGuide();
		}
	}

	/// <summary>
	/// Shows the go-home finger only in the world view, and only when no exit guide is running, no
	/// single window is open and the window stack is empty.
	/// </summary>
	public void JudgeWeakGuide()
	{
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
		{
			return;
		}

		if (WorldUIMain.Instance.winObj != null)
		{
			return;
		}

		if (WorldUIMain.Instance.uiWindowsStack.Count != 0)
		{
			return;
		}
		if (WorldUIMain.Instance != null && WorldUIMain.Instance.isInWorld)
		{
			SetGoHomWeakGuide(true);
		}
	}

	/// <summary>
	/// Same as JudgeWeakGuide except that open windows do not hold the finger back.
	/// </summary>
	public void IfOpenWeakGuide()
	{
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
		{
			return;
		}
		
		if (WorldUIMain.Instance != null && WorldUIMain.Instance.isInWorld)
		{
			SetGoHomWeakGuide(true);
		}
	}

	/// <summary>
	/// Handler for ShowWindowEffect. Whatever the flag, it hides the go-home finger, the weak guide
	/// and the pirate button finger.
	/// </summary>
	void JudgeGuide(bool temp)
	{
		SetGoHomWeakGuide(false);
		HideWeakGuide();
		SetBattleGuideFalse();
	}

	/// <summary>
	/// Showing the go-home finger also hides the pirate button finger, so only one of the two is
	/// visible.
	/// </summary>
	public void SetGoHomWeakGuide(bool temp)
	{
		if(GoHomeFinger == null)
		{
			return;
		}
		GoHomeFinger.SetActive(temp);
		if(temp)
		{
			SetBattleGuideFalse();
		}
	}

	public void SetBattleGuideFalse()
	{
		if (WorldTopUI != null)
		{
			WorldTopUI.FindPirateBtn.HideFingerAndEffect();
		}
	}
	
	/// <summary>
	/// True when the pool is empty or every pooled tip is inactive.
	/// </summary>
	public bool HaveNoBattleTips()
	{
		bool No = true;
		if (BattleTips.Count == 0)
		{
			return No;
		}
		for (int i = 0; i < BattleTips.Count; i++)
		{
			if(BattleTips[i].gameObject.activeSelf)
			{
				No = false;
			}
		}
		return No;
	}
	
	/// <summary>
	/// Starts the deferred finish of an open. Type 0 or 100 ends in TweenPositionOver behind
	/// BackPanel, type 2 in TweenPositionOver alone, and any other type, such as the 1 used by
	/// panel opens, in a scale finish.
	/// </summary>
	public void TweenState(ComponentBase comp, int type = 0)
	{
		if(comp == null)
		{
			return;
		}
		indexx = 0;

		StartCoroutine(TweenSubBegin(comp, type));
	}
	
	/// <summary>
	/// Waits two frames: indexx 0 yields and becomes 1, yields again and becomes 2, then the loop
	/// breaks. If comp has been destroyed by then, it compares equal to null and nothing runs.
	/// </summary>
	IEnumerator TweenSubBegin(ComponentBase comp,int type = 0)
	{
		while(true)
		{
			if(indexx < 2)
			{
				yield return 0;
			}
			else
			{
				break;
			}
			indexx++;
		}
		if(comp == null)
		{
			yield break;
		}
		float CommonTime = 0.15f;
		if(type == 0 || type == 100)
		{
			BackPanel.Open();
			TweenPositionOver();
		}
		else if(type == 2)
		{
			TweenPositionOver();
		}
		else
		{
			BackPanel.Open();
			// _NewComponenBase is set only by OpenCommonUIPanelBase, and TweenScaleOver then
			// pushes it. OpenMainFuncUIPanelBase has already pushed its panel and cleared the
			// field, so its open ends in CityMainTweenScaleOver.
			if(_NewComponenBase != null)
			{
				TweenScaleOver();
			}
			else
			{
				CityMainTweenScaleOver();
			}
		}   
	}

	/// <summary>
	/// Sets IsOpening for one second. A second call during that second returns early and does not
	/// extend it.
	/// </summary>
	public void BeginOpen()
	{
		if(IsOpening)
		{
			return;
		}
		IsOpening = true;
		Invoke("EndOpen", 1f);
	}

	public void EndOpen()
	{
		if(IsOpening)
		{
			IsOpening = false;
		}
	}
	
	/// <summary>
	/// Type 0 closes the single window through TweenPositionFinish. Any other type closes the panel
	/// kept in _CloseComp through TweenScaleFinish, behind BackPanel.
	/// </summary>
	public void CloseTweenState(ComponentBase comp, int type = 0)
	{
		_CloseComp = comp;

		if(type == 0)
		{
			if(comp.TwnPosition != null)
			{
				TweenPositionFinish();
			}
			else
			{
				TweenPositionFinish();
			}
		}
		else
		{
			BackPanel.Open();
			TweenScaleFinish();
		}
	}
	
	/// <summary>
	/// Finishes a window close and re-runs the guide checks. C2CGuide is skipped when there is no
	/// guide manager or guide 35 is active.
	/// </summary>
	private void TweenPositionFinish()
	{
		CloseOnUIWindow();
		if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 35)
		{
			Game.C2CGuide();
		}
		JudgeIfGuideFix();
		
		if(uiPanelStack.Count > 0)
		{
			return;
		}
	}

	/// <summary>
	/// Offers city guides only in the city scene, with no full panel, no window of either kind,
	/// UIGuideMgr.gettype() false and no isShowMM prompt. In the city view without an AirEffect,
	/// the Fix guide needs an unlocked dock, while GoToCVP is judged every time.
	/// </summary>
	private static void JudgeIfGuideFix()
	{
		if (!Singleton<Game>.Instance.IsCityScene)
		{
			return;
		}

		if (WorldUIMain.Instance.getPanelOpen())
		{
			return;
		}
		
		if (WorldUIMain.Instance.GetWindowCount() > 0)
		{
			return;
		}
		
		if (UIGuideMgr.gettype())
		{
			return;
		}
		
		if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.isShowMM)
		{
			return ;
		}

		if (!WorldUIMain.Instance.isInWorld && AirEffect.Instance == null)
		{
			if (!UnlockDock)
			{
				UnlockDock = Game.CityMgr.IfUnlock(BuildingType.Dock);
			}
			
			if (UnlockDock)
			{
				Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Fix);
			}
			
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.GoToCVP);
		}
	}
	
	/// <summary>
	/// Finishes a panel close: CloseOnLastUIPanel hides _CloseComp, guides resume, and the quest
	/// finger is shown unless ClickGotoLand was set.
	/// </summary>
	private void TweenScaleFinish()
	{
		BackPanel.Close();
		
		CloseOnLastUIPanel();
		
		Game.C2CGuide();
		
		BackPanel.Close();

		JudgeIfGuideFix();

		if (ClickGotoLand)
		{
			ClickGotoLand = false;
		}
		else
		{
			if (AjustQuest.Instance != null)
			{
				AjustQuest.Instance.ShowThisFinger();
			}
		}
		
		if(uiPanelStack.Count > 0)
		{
			return;
		}
	}
	
	/// <summary>
	/// Opens path as the main panel. CloseAllUIPanel first closes open panels and windows, then the
	/// cached or new instance is pushed at once. _NewComponenBase is cleared so that the deferred
	/// type 1 finish takes the CityMainTweenScaleOver route.
	/// </summary>
	public ComponentBase OpenMainFuncUIPanelBase(string path)
	{
		CloseAllUIPanel();
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}


		_CurrComponenBase = GetComponentBase(path);
		if(_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI);
		}
		uiPanelStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypePanel));
		_NewComponenBase = null;
		
		_OpenedPath = path;
		
		this.TweenState(_CurrComponenBase, 1);
		
		// The quest view is shown in the city view and hidden in the world view; the other open
		// and close paths repeat this rule.
		if(!isInWorld)
		{
			if(BottomUI != null)
			{
				BottomUI.AjustQuestView(true);
			}
		}
		else
		{
			if(BottomUI != null)
			{
				BottomUI.AjustQuestView(false);
			}
		}
		isUIPanelOpen = true;
		chatui.setchatips(false);

		// CloseTime -1 marks the instance as open, so ProcessPanelCloseDestroy skips it.
		if(!_CurrComponenBase.gameObject.activeSelf)
		{
			_CurrComponenBase.gameObject.SetActive(true);
			_CurrComponenBase.CloseTime = -1;
		}

		return _CurrComponenBase;
	}
	
	/// <summary>
	/// Shows path as the single window and at once replaces any window already there. Type 100
	/// keeps finish type 100, any other non-zero type becomes 2, and 0 stays 0. dethOrZ applies
	/// only when the instance is first created; a cached instance keeps its earlier depth.
	/// </summary>
	public ComponentBase OpenUIWindowBase(string path, int dethOrZ = 0, int type = 0)
	{
		CloseOnUIWindow();
		
		BackPanel.Open();
		
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}
		
		_CurrComponenBase = GetComponentBase(path);
		if(_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI, dethOrZ);
		}
		winObj = new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypeWinObj);
		
		if(type == 100)
		{
			this.TweenState(winObj.MyComp, 100);
		}
		else if (type != 0)
		{
			this.TweenState(winObj.MyComp, 2);
		}
		else
		{
			this.TweenState(winObj.MyComp);
		}

		// BackPanel is closed right after the finish is scheduled; TweenSubBegin opens it again
		// two frames later for types 0 and 100.
		BackPanel.Close();
		//需延迟关闭引导，防止标签点击tween
		BeginOpen();

		_OpenedPath = path;
		
		if(!_CurrComponenBase.gameObject.activeSelf)
		{
			_CurrComponenBase.gameObject.SetActive(true);
			_CurrComponenBase.CloseTime = -1;
		}
		
		return winObj.MyComp;
	}

	/// <summary>
	/// Pushes path onto the window stack without hiding the windows below it, finishes two frames
	/// later through TweenWindowsBegin, and reports the open through Game.OnWindowsOpened(true).
	/// Opening a path already on the stack reuses that instance and pushes a second entry for it;
	/// deathOrZ applies only on creation.
	/// </summary>
	public ComponentBase OpenWindowsBase(string path, int deathOrZ = 0)
	{		
		BackPanel.Open();
		
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}

		indexwindow = 0;
		_CurrComponenBase = GetComponentBase(path);

		if(_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI, deathOrZ);
		}
		uiWindowsStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypeWindow));

		StartCoroutine(TweenWindowsBegin(_CurrComponenBase));
		
		_OpenedPath = path;
		
		if(!_CurrComponenBase.gameObject.activeSelf)
		{
			_CurrComponenBase.gameObject.SetActive(true);
			_CurrComponenBase.CloseTime = -1;
		}
		Game.OnWindowsOpened(true);
		return _CurrComponenBase;
	}


	/// <summary>
	/// Filters for StartWeakGuide. Nothing is shown unless WeakGuideBuildingID equals the quest's
	/// referral guide number; on step 0, JudgeContainBuildingID also requires the row's BuildingID
	/// to be 0 or to match.
	/// </summary>
	public static bool JudgeContainBuildingID = true;
	public static int WeakGuideBuildingID = 0;

	private GameObject WeakGuideChild;
	private GameObject WeakGuideObj;


	/// <summary>
	/// Positions chosen by SetMiracleBtnPosition. The world position used without the arm tower
	/// button is the same as the city one.
	/// </summary>
	private Vector3 MiracleParentnWorldPosition = new Vector3(-330, 440,0);
	
	private Vector3 MiracleParentnCityPosition = new Vector3(-330, 230, 0);

	private Vector3 MiracleParentnWorldPosition2 = new Vector3(-330, 230, 0);

	/// <summary>
	/// Step passed to GetWeakGuideID: 0, 1, 2 or 100. The Open*WeakGuide methods set it, and it is
	/// read only when the delayed StartWeakGuide runs.
	/// </summary>
	private int WeakGuideIndex = 0;

	/// <summary>
	/// Row of the last guide step, kept so FindTargetWhenQueueTimeUpdate can retry placing it.
	/// </summary>
	private ExlRow WeakGuideLine = null;

	/// <summary>
	/// Name of a guide target that could not be found; empty means no retry is pending.
	/// </summary>
	private string WeakGuideTarget = string.Empty;

	/// <summary>
	/// Same push as OpenWindowsBase, but the finish runs at once with no two-frame wait, and
	/// Game.OnWindowsOpened is not called; CloseUPShowWindowsBase likewise skips the matching call.
	/// </summary>
	public ComponentBase OpenWindowsBaseByPay(string path, bool IsUPShow = false)
	{		
		BackPanel.Open();
		
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}
		
		indexwindow = 0;
		_CurrComponenBase = GetComponentBase(path);
		
		if(_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI, 0);
		}
		uiWindowsStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypeWindow));
		
		OpenWindowsBegin(_CurrComponenBase);
		
		_OpenedPath = path;
		
		if(!_CurrComponenBase.gameObject.activeSelf)
		{
			_CurrComponenBase.gameObject.SetActive(true);
			_CurrComponenBase.CloseTime = -1;
		}
		
		return _CurrComponenBase;	
	}
	
	/// <summary>
	/// Same two-frame wait as TweenSubBegin, counted on indexwindow; then OpendWindows lowers
	/// BackPanel and runs the guide and the window effect.
	/// </summary>
	IEnumerator TweenWindowsBegin(ComponentBase comp)
	{
		while(true)
		{
			if(indexwindow < 2)
			{
				yield return 0;
			}
			else
			{
				break;
			}
			indexwindow++;
		}
		if(comp == null)
		{
			yield break;
		}
		
		OpendWindows();
	}
	
	private void OpenWindowsBegin(ComponentBase comp)
	{
		if(comp == null)
		{
			return;
		}
		
		OpendWindows();
	}
	
	/// <summary>
	/// Used for a panel whose UIPanel alpha is below 1: after two frames it becomes
	/// _CurrComponenBase and OnFinishedAlphaOpen pushes it.
	/// </summary>
	IEnumerator TweenWindowsAlpheBegin(ComponentBase comp)
	{
		while(true)
		{
			if(indexwindow < 2)
			{
				yield return 0;
			}
			else
			{
				break;
			}
			indexwindow++;
		}
		if(comp == null)
		{
			yield break;
		}                                   
		
		_CurrComponenBase = comp;
		OnFinishedAlphaOpen();   
	}
	
	/// <summary>
	/// Hides the previous top and pushes only while the panel stack still holds an entry; with an
	/// empty stack, nothing happens here.
	/// </summary>
	private void OnFinishedAlphaOpen()
	{
		if(this.uiPanelStack.Count > 0 )
		{
			this.uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
			uiPanelStack.Push (new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypePanel));
			BackPanel.Close();
			_CurrComponenBase = null;
		}
	}
	
	private void OpendWindows()
	{
		BackPanel.Close();

		Game.C2CGuide();
		
		Game.C2CShowWindowEffect(true);
		
	}
	
	/// <summary>
	/// Stacked windows plus one for a live single window. Example: two stacked windows with winObj
	/// open give 3.
	/// </summary>
	public int GetWindowCount()
	{
		if (winObj != null && winObj.MyComp != null)
		{
			return uiWindowsStack.Count + 1;
		}
		
		return uiWindowsStack.Count;
	}

	
	//永久隐藏去面板（再次打开会在先前的基础上打开）
	public void CloseWindowsBase(ComponentBase comp = null)
	{
		// Closes the top window: it is queued in closeWindowsComp, and CloseWindowsOver hides it
		// at once and stamps its CloseTime. An empty stack only clears _OpenedPath.
		_OpenedPath = string.Empty;
		
		if(uiWindowsStack.Count <= 0)
		{
			return;
		}
		BtnData go = uiWindowsStack.Pop();         
		if(go == null)
		{
			GameDebug.Log("windows Stack为空");
			return;
		}
		BackPanel.Open();
		closeWindowsComp.Add(go.MyComp);  
		CloseWindowsOver();
		
		
		Game.OnWindowsOpened(false);
	}
	
	/// <summary>
	/// Same as CloseWindowsBase but without Game.OnWindowsOpened(false), matching
	/// OpenWindowsBaseByPay.
	/// </summary>
	public void CloseUPShowWindowsBase(ComponentBase go = null)
	{
		_OpenedPath = string.Empty;
		
		if(uiWindowsStack.Count <= 0)
		{
			return;
		}
		BtnData g = uiWindowsStack.Pop();
		if(g == null)
		{
			GameDebug.Log("windows Stack为空");
			return;
		}
		BackPanel.Open();
		closeWindowsComp.Add(g.MyComp);
		CloseWindowsOver();
	}
	
	/// <summary>
	/// Hides every active stacked window and stamps its CloseTime, clears the stack, then runs the
	/// destroy pass. The single window in winObj is left alone.
	/// </summary>
	public void CloseAllWindows()
	{
		_OpenedPath = string.Empty;
		
		foreach(BtnData data in uiWindowsStack)
		{
			if(data == null || data.MyComp == null || !data.MyComp.gameObject.activeSelf)
			{
				continue;
			}
			data.MyComp.gameObject.SetActive(false);
			data.MyComp.CloseTime = Game.GetServerTimeMilliseconds();
		}
		this.uiWindowsStack.Clear();
		
		BackPanel.Close();
		
		JudgeIfGuideFix();
		
		DesTipMgr.CloseTip();
		
		ProcessPanelCloseDestroy();
	}
	
	/// <summary>
	/// Handles the oldest queued window. C2CGuide is skipped only while guide detail 174 is active,
	/// and both component fields are cleared.
	/// </summary>
	private void CloseWindowsOver()
	{
		BackPanel.Close();
		if(closeWindowsComp != null && closeWindowsComp.Count > 0)
		{
			closeWindowsComp[0].gameObject.SetActive(false);
			closeWindowsComp[0].CloseTime = Game.GetServerTimeMilliseconds();
			closeWindowsComp.Remove(closeWindowsComp[0]);
		}

		if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuidetailID == 174)
		{
			
		}
		else
		{
			Game.C2CGuide();
		}
		
		JudgeIfGuideFix();
		
		_NewComponenBase = null;
		_CurrComponenBase = null;
	}
	
	/// <summary>
	/// End of a position open: resumes guides, lowers BackPanel, turns the window effect on and
	/// clears both component fields.
	/// </summary>
	public void TweenPositionOver()
	{
		Game.C2CGuide();
		
		BackPanel.Close();
		
		Game.C2CShowWindowEffect(true);
		_NewComponenBase = null;
		_CurrComponenBase = null;
	}
	
	/// <summary>
	/// End of a panel open whose push has already happened; CloseAllScenceBg hides the scene behind
	/// it.
	/// </summary>
	private void CityMainTweenScaleOver()
	{
		Game.C2CGuide();
		
		BackPanel.Close();
		
		CloseAllScenceBg();
		
		_NewComponenBase = null;
		_CurrComponenBase = null;
	}
	
	/// <summary>
	/// End of a deferred panel open: hides the previous top, pushes _NewComponenBase, turns on the
	/// panel effect and hides the scene.
	/// </summary>
	private void TweenScaleOver()
	{
		if(this.uiPanelStack.Count > 0)
		{
			this.uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
		}
		uiPanelStack.Push (new BtnData(_NewComponenBase, BtnData.OpenUIType.TypePanel));
		
		Game.C2CShowEffect(true);
		
		BackPanel.Close();

		Game.C2CGuide();
		
		CloseAllScenceBg();
		
		_NewComponenBase = null;
		_CurrComponenBase = null;
	}
	
	/// <summary>
	/// Opens name as a full panel on top of the stack. It returns null and does nothing when name
	/// is the path opened last and not closed since. It first closes the single window, and brings
	/// the HUD bars back if ChangeView had hidden them.
	/// </summary>
	public ComponentBase OpenCommonUIPanelBase(string name, int openEffectType = 0)
	{
		if(_OpenedPath == name)
		{

			return null;
		}
		
		CloseUIWindow(0);
		
		if(!WorldUIMain.Instance.isWorldUIView)
		{
			WorldUIMain.Instance.OnView();
		}
		
		BackPanel.Open();
		
		if(AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}
		
		_CurrComponenBase = GetComponentBase(name);
		if(_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(name, CenterCityUI);
		}
		_NewComponenBase = _CurrComponenBase;
		
		_OpenedPath = name;
		
		// How the push happens: an empty stack or openEffectType 1 defers it two frames to
		// TweenScaleOver; a panel with alpha below 1 defers it through the alpha coroutine;
		// otherwise the old top is hidden and the new panel pushed at once.
		if(uiPanelStack.Count == 0)
		{	
			this.TweenState(_CurrComponenBase, 1);
		}
		else if(openEffectType == 1)
		{
			this.TweenState(_CurrComponenBase, 1);
		}
		else if(_CurrComponenBase != null && _CurrComponenBase.PanelUI.alpha < 1)
		{
			StartCoroutine(TweenWindowsAlpheBegin(_CurrComponenBase));
		}
		else if(uiPanelStack.Count > 0 )
		{
			uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
			uiPanelStack.Push (new BtnData(_NewComponenBase, BtnData.OpenUIType.TypePanel));
			BackPanel.Close();
		}
		
		if(!isInWorld)
		{
			BottomUI.AjustQuestView(true);
		}
		else
		{
			BottomUI.AjustQuestView(false);
		}
		isUIPanelOpen = true;
		chatui.setchatips(false);

		if(!_CurrComponenBase.gameObject.activeSelf)
		{
			_CurrComponenBase.gameObject.SetActive(true);
			_CurrComponenBase.CloseTime = -1;
		}

		return _CurrComponenBase;
	}
	

	/// <summary>
	/// Immediate close of the single window: hides it, stamps CloseTime and clears winObj, then
	/// re-runs the guide checks and the destroy pass.
	/// </summary>
	public void CloseOnUIWindow()
	{
		_OpenedPath = string.Empty;
		BackPanel.Close();
		
		if(winObj != null && winObj.MyComp != null)
		{
			winObj.MyComp.gameObject.SetActive(false);
			winObj.MyComp.CloseTime = Game.GetServerTimeMilliseconds();
			winObj = null;
		}
		
		JudgeIfGuideFix();

		ProcessPanelCloseDestroy();
	}
	
	/// <summary>
	/// Resets WorldMarchItemUI.MarchID and turns off the window effect even when no window is open.
	/// Type 0 closes through CloseTweenState, which also resumes guides; any other type closes
	/// directly.
	/// </summary>
	public void CloseUIWindow(int type = 0)
	{
		_OpenedPath = string.Empty;
		
		Game.C2CShowWindowEffect(false);
		
		WorldMarchItemUI.MarchID = 0;
		if(winObj != null && winObj.MyComp != null )
		{
			if(type == 0)
			{
				CloseTweenState(winObj.MyComp);
			}
			else
			{
				CloseOnUIWindow();
			}
		}
	}
	
	
	private GameObject GetSceneRoot()
	{
		if(SceneRoot == null)
		{
			SceneRoot = GameObject.Find("Scene Root");
		}
		return SceneRoot;
	}
	
	/// <summary>
	/// Hides _CloseComp if one is set. Once the stack is empty, it restores the quest view and chat
	/// tips and clears isUIPanelOpen. The remaining stack size is passed to
	/// LocalWorldMianRadioBtnState either way.
	/// </summary>
	public void CloseOnLastUIPanel()
	{
		_OpenedPath = string.Empty;
		
		if(_CloseComp != null)
		{
			_CloseComp.gameObject.SetActive(false);
			_CloseComp.CloseTime = Game.GetServerTimeMilliseconds();
		}
		
		if(uiPanelStack.Count <= 0)
		{
			if(!isInWorld)
			{
				BottomUI.AjustQuestView(true);
			}
			else
			{
				BottomUI.AjustQuestView(false);
			}
			
			isUIPanelOpen = false;
			chatui.setchatips(true);
		}
		
		Game.LocalWorldMianRadioBtnState(uiPanelStack.Count);
		
		ProcessPanelCloseDestroy();
	}

	/// <summary>
	/// OnSceneChange value that keeps the world view (1 cancels a move to the city).
	/// </summary>
	public const int MainCityState = 1;

	/// <summary>
	/// Kinds of shared or bookmarked places (C2SShareLand).
	/// </summary>
	public enum WorldCollectionType{
		land,
	}

	/// <summary>
	/// Only NO_CLOSE_EFFECT changes what CloseLastUIPanel does; CLOSE_PANEL and CLOSE_EFFECT take
	/// the same path.
	/// </summary>
	public enum ClosePanelEnum{
		CLOSE_PANEL,
		NO_CLOSE_EFFECT,
		CLOSE_EFFECT
	}
	
	/// <summary>
	/// Pops the top panel and re-activates the one below; with an empty stack it only shows the
	/// scene. The popped panel closes at once when other panels remain or NO_CLOSE_EFFECT is given.
	/// Closing the last one otherwise goes through CloseTweenState type 1 and TweenScaleFinish.
	/// </summary>
	public void CloseLastUIPanel(ClosePanelEnum CloseEnum = ClosePanelEnum.CLOSE_EFFECT)
	{
		_OpenedPath = string.Empty;
		
		Game.C2CShowEffect(false);
		
		if(uiPanelStack.Count == 0)
		{
			GameDebug.Log("关闭最后一个面板为0了");
			ShowScenceBg();
			return;
		}


		if (Instance.isInWorld)
		{
			BottomUI.AjustQuestView(false);
		}
		else
		{
			BottomUI.AjustQuestView(true);
		}

		BtnData go = uiPanelStack.Pop();
		if(go == null)
		{
			GameDebug.Log("Go为空了");
			return;
		}

		if(uiPanelStack.Count > 0)
		{
			_CurrComponenBase = uiPanelStack.Peek().MyComp;
			if(_CurrComponenBase.gameObject != null && !_CurrComponenBase.gameObject.activeSelf)
			{
				_CurrComponenBase.gameObject.SetActive(true);
			}
		}
		else
		{
			ShowScenceBg();
		}
		if(CloseEnum == ClosePanelEnum.NO_CLOSE_EFFECT || uiPanelStack.Count > 0)
		{
			_CloseComp = go.MyComp;

			CloseOnLastUIPanel();
			JudgeIfGuideFix();
		}
		else
		{
			BackPanel.Open();
			ShowScenceBg();
			CloseTweenState(go.MyComp, 1);
		}
	}

	/// <summary>
	/// Order: the single window, then all stacked windows, then the scene background, then each
	/// active panel hidden with CloseTime stamped and the stack cleared. JudgePowerArea may open
	/// PowerAreaUI right away, so the panel stack can be non-empty on return.
	/// </summary>
	public void CloseAllUIPanel()
	{
		_OpenedPath = string.Empty;
		
		CloseUIWindow(0);
		
		Game.C2CShowEffect(false);
		
		CloseAllWindows();
		
		ShowScenceBg();
		
		if(uiPanelStack != null)
		{
			foreach(BtnData data in uiPanelStack)
			{
				if(!data.MyComp.gameObject.activeSelf)
				{
					continue;
				}
				data.MyComp.gameObject.SetActive(false);
				data.MyComp.CloseTime = Game.GetServerTimeMilliseconds();
			}
		}
		uiPanelStack.Clear();
		
		isUIPanelOpen = false;
		chatui.setchatips(true);
		
		JudgePowerArea();
		
		Game.LocalWorldMianRadioBtnState(uiPanelStack.Count);
		
		JudgeIfGuideFix();
	}

	
	/// <summary>
	/// Bundles the target for DoWorldAttack. While the player's city is protected, any target whose
	/// rss.type is not 11, 102 or 105 first gets a confirmation box, whose confirm callback
	/// receives the bundle.
	/// </summary>
	public void OnWorldAttack(net_pb.PBRss rss, int x, int y, bool isenForcementAttack = false, int useMoppingUpItemId = 0)
	{
		WorldAttackData data = new WorldAttackData();
		data.rss = rss;
		data.x = x;
		data.y = y;
		data.isenForcementAttack = isenForcementAttack;
		data.sweepId = useMoppingUpItemId;
		if(Game.BufferMgr.IsMyCityInProtect() && rss.type != 11 && rss.type != 102 && rss.type != 105)
		{
			MessageCase mc = new MessageCase();
			mc.Show(ExlDataMgr.GetText(1225), Instance.CenterCityUI, DoWorldAttack, null, data);
		}
		else
		{
			DoWorldAttack(data);
		}
	}

	/// <summary>
	/// Reopens PowerAreaUI when no panel is left and the inner city view is shown.
	/// </summary>
	private void JudgePowerArea()
	{
		if(uiPanelStack != null && uiPanelStack.Count == 0 && CityMainManager.isInnerCityShow)
		{
			Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaUI", 0);
		}
	}

	/// <summary>
	/// Returns true when some stacked panel is active or, failing that, when _CurrComponenBase or
	/// _NewComponenBase is active; CloseAllScenceBg hides the scene only in that case.
	/// </summary>
	public bool CanCloseAllScenceBg()
	{
		bool hasActive = false;
		if(uiPanelStack != null)
		{
			foreach(BtnData go in uiPanelStack)
			{
				if(go.MyComp.gameObject.activeSelf)
				{
					GameDebug.Log("========go.MyComp.gameObject.name = " + go.MyComp.gameObject.name + "    active = " + go.MyComp.gameObject.activeSelf);
					hasActive = true;
					break;
				}
			}
		}
		if(!hasActive)
		{
			if((_CurrComponenBase != null && _CurrComponenBase.gameObject.activeSelf)
			   || (_NewComponenBase != null && _NewComponenBase.gameObject.activeSelf))
			{
				GameDebug.Log("========_NewComponenBase.MyComp.gameObject.name = " + _NewComponenBase.gameObject.name + "    active = " + _NewComponenBase.gameObject.activeSelf);
				GameDebug.Log("========_CurrComponenBase.MyComp.gameObject.name = " + _CurrComponenBase.gameObject.name + "    active = " + _CurrComponenBase.gameObject.activeSelf);
				hasActive = true;
			}
		}
		return hasActive;
	}

	/// <summary>
	/// Hides the world labels, both obj_f objects and UIObjects behind a full panel; the 2D city
	/// scene stays on only while the inner city view is shown.
	/// </summary>
	public void CloseAllScenceBg()
	{
		if(!CanCloseAllScenceBg())
		{
			return;
		}
		_OpenedPath = string.Empty;
		if(!CityMainManager.isInnerCityShow)
		{
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
		}
		else if(!WorldInit.Instance.My2DCitySceneMainObj.activeSelf)
		{
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
		}
		World.Instance.WorldNameParentUI.SetActive(false);
		World.Instance.WorldResInfoUIParent.SetActive(false);
		WorldInit.Instance.obj_f1.SetActive(false);
		WorldInit.Instance.obj_f2.SetActive(false);
		SetUIObjects(false);
		GameDebug.Log("===========================CloseAllScenceBg--------");
	}

	/// <summary>
	/// Restores the scene for the current view: in the world view the world objects and labels come
	/// on and the 2D city goes off, and the city view does the reverse. UIObjects come back unless
	/// the inner city view is shown.
	/// </summary>
	public void ShowScenceBg()
	{
		GameDebug.Log("===========================ShowScenceBg--------isInWorld = " + isInWorld);
		if(isInWorld)
		{
			if(WorldInit.Instance.My2DCitySceneMainObj.activeSelf)
			{
				WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
			}
			if(!World.Instance.WorldNameParentUI.activeSelf)
			{
				World.Instance.WorldNameParentUI.SetActive(true);
			}
			if(!World.Instance.WorldResInfoUIParent.activeSelf)
			{
				World.Instance.WorldResInfoUIParent.SetActive(true);
			}
			if(!WorldInit.Instance.MyWorldSceneMainObj.activeSelf)
			{
				WorldInit.Instance.MyWorldSceneMainObj.SetActive(true);
			}
			WorldInit.Instance.obj_f1.SetActive(true);
			WorldInit.Instance.obj_f2.SetActive(true);
		}
		else
		{
			if(!WorldInit.Instance.My2DCitySceneMainObj.activeSelf)
			{
				WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
			}
			if(WorldInit.Instance.MyWorldSceneMainObj.activeSelf)
			{
				WorldInit.Instance.MyWorldSceneMainObj.SetActive(false);
			}
			if(World.Instance.WorldNameParentUI.activeSelf)
			{
				World.Instance.WorldNameParentUI.SetActive(false);
			}
			if(World.Instance.WorldResInfoUIParent.activeSelf)
			{
				World.Instance.WorldResInfoUIParent.SetActive(false);
			}
		}
		GameDebug.Log("显示出主界面的对象");
		if(!CityMainManager.isInnerCityShow)
		{
			SetUIObjects(true);
		}
	}

	private void SetUIObjects(bool visable)
	{
		for(int i = 0; i < UIObjects.Length; i++)
		{
			if(UIObjects[i] != null)
			{
				UIObjects[i].SetActive(visable);
			}
		}
	}
	
	/// <summary>
	/// Unlike OnWorldAttack, this asks for confirmation for every scout while the city is
	/// protected.
	/// </summary>
	public void OnWorldScout(int x, int y, bool flag = false, int level = -1, long roleid = 0 )
	{
		this.flag = flag;
		this.rolleId = roleid;
		WorldScoutData data = new WorldScoutData();
		data.x = x;
		data.y = y;
		data.level = level;
		if(Game.BufferMgr.IsMyCityInProtect())
		{
			MessageCase mc = new MessageCase();
			mc.Show(ExlDataMgr.GetText(1226), Instance.CenterCityUI, DoWorldScout, null, data);
		}
		else
		{
			DoWorldScout (data);
		}
	}

	#region 军队信息
	
	/// <summary>
	/// 打开显示军队信息
	/// </summary>
	/// <param name="troops">Troops.</param>
	/// <param name="troopAction">Troop action.</param>
	/// <param name="heroLevel">Hero level.</param>
	/// <param name="heroName">Hero name.</param>
	public void ViewTroopInfo(List<net_pb.PBIntKeyValue> troops, int troopAction, int heroLevel, string heroName)
	{
		// Uses the single-window slot, so any open window is replaced. Hero rows appear only when
		// heroLevel is above 0, and troops is sorted in place, which changes the order of the
		// caller's list.
		ComponentBase wwo = Instance.OpenUIWindowBase("Prefabs/CommonWindowPrefab/CmWinMainUI");
		CmWinMainUI newWin = (CmWinMainUI)wwo;
		newWin.SetTitle(ExlDataMgr.GetText(1041));
		if(heroLevel > 0)
		{
			newWin.SetCmWinKeyTwoCt(ExlDataMgr.GetText(1555), ExlDataMgr.GetText(1328));
			newWin.SetCmWinValTwoCt(heroName, heroLevel.ToString());
		}
		newWin.SetCmWinKeyOneCt(ExlDataMgr.GetText(1041) + " " + GetMarchTypeName(troopAction));
		newWin.SetCmWinValOneCt(GameCoinUtil.ToQianFenHaoString(GetTroopsNum(troops)));
		if(troops != null && troops.Count > 0)
		{
			newWin.SetCmWinKeyTwoCt(ExlDataMgr.GetText(1083), ExlDataMgr.GetText(1084));
			troops.Sort(this.SortTroopList);
			foreach(net_pb.PBIntKeyValue info in troops)
			{
				int key = info.key;
				string name2 = ExlDataMgr.Troop.GetField(key, ExlField_Troop.TroopName).ToString();
				newWin.SetCmWinValTwoCtLineD(name2, GameCoinUtil.ToQianFenHaoString(info.value));
			}
		}
	}

	public void ViewLandInfo(WorldLandData data)
	{
	}

	/// <summary>
	/// Orders by TroopRank descending, then TroopID ascending. Example: ranks 3 and 1 put rank 3
	/// first; with equal ranks, ids 5 and 2 put 2 first.
	/// </summary>
	private int SortTroopList(net_pb.PBIntKeyValue info1, net_pb.PBIntKeyValue info2)
	{
		ExlRow row1 = ExlDataMgr.Troop.GetRowById(info1.key);
		ExlRow row2 = ExlDataMgr.Troop.GetRowById(info2.key);
		int rank1 = (int)row1.GetRowField(ExlField_Troop.TroopRank);
		int rank2 = (int)row2.GetRowField(ExlField_Troop.TroopRank);
		if (rank1 < rank2)
		{
			return 1;
		}
		if (rank1 > rank2)
		{
			return -1;
		}
		int troopId1 = (int)row1.GetRowField(ExlField_Troop.TroopID);
		int troopId2 = (int)row2.GetRowField(ExlField_Troop.TroopID);
		if (troopId1 < troopId2)
		{
			return -1;
		}
		if (troopId1 > troopId2)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// 得到军队的总数量
	/// </summary>
	/// <returns>The troops number.</returns>
	/// <param name="troops">Troops.</param>
	public static int GetTroopsNum(List<net_pb.PBIntKeyValue> troops)
	{
		// Adds up the value of every entry; an empty list gives 0.
		int totalTroops = 0;
		foreach(net_pb.PBIntKeyValue info in troops)
		{
			totalTroops += info.value;
		}
		return totalTroops;
	}
	/// <summary>
	/// 得到军队移动状态的贴图
	/// </summary>
	/// <returns>The march type tx.</returns>
	/// <param name="state">State.</param>
	public static Texture GetMarchTypeTx(int state)
	{
		// States 1, 9 and 11 share the marching icon, and states 4 and 5 the encamping one; any
		// state not listed returns null.
		if(state == 1
		   || state == 9
		   || state == 11)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/marching", true);
		}
		else if(state == 6)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/returning", true);
		}
		else if(state == 2)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/scouting", true);
		}
		else if(state == 3)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/trading", true);
		}
		else if(state == 4)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/encamping", true);
		}
		else if(state == 5)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/encamping", true);
		}
		else if(state == 7)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/war", true);
		}
		else if(state == 8)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/reinfocing", true);
		}
		else if(state == 10)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/wonder", true);
		}
		return null;
	}
	
	/// <summary>
	/// 得到军队移动状态的国际化文本ID
	/// </summary>
	/// <returns>The march type I.</returns>
	/// <param name="state">State.</param>
	public static string GetMarchTypeName(int state)
	{
		// Covers states 1 to 8 only. States 9, 10 and 11, and any other state, return an empty
		// string, although GetMarchTypeTx has icons for some of them.
		if(state == 1)
		{
			return ExlDataMgr.GetText(1026);
		}
		else if(state == 6)
		{
			return ExlDataMgr.GetText(1031);
		}
		else if(state == 2)
		{
			return ExlDataMgr.GetText(1027);
		}
		else if(state == 3)
		{
			return ExlDataMgr.GetText(1028);
		}
		else if(state == 4)
		{
			return ExlDataMgr.GetText(1029);
		}
		else if(state == 5)
		{
			return ExlDataMgr.GetText(1030);
		}
		else if(state == 7)
		{
			return ExlDataMgr.GetText(1032);
		}
		else if(state == 8)
		{
			return ExlDataMgr.GetText(1033);
		}
		return string.Empty;
	}

	#endregion

	#region 军队移动速度相关
	/// <summary>
	/// 军队加速之前点击军队
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="itemId">Item identifier.</param>
	public void MarchSpeenUpProcess(object data, int itemId)
	{
		// data must be a boxed int; any other type makes this cast throw.
		int marchId = (int)data;
		GameSendMsg.C2SMarchSpeedUp(marchId, itemId);
	}
	#endregion
	
	/// <summary>
	/// Runs directly or as the confirmation callback. It closes the single window and drops attacks
	/// on rss.type 102 when the world boss cannot be attacked. It then picks the send UI by
	/// formation count: more than one opens the formation chooser, exactly one opens that formation
	/// directly, and none opens nothing.
	/// </summary>
	private void DoWorldAttack(object obj)
	{
		WorldAttackData data = (WorldAttackData)obj;
		
		Instance.CloseUIWindow();

		if(obj != null && data.rss != null)
		{
			
			if(data.rss.type == 102 && !Game.WorldBossMgr.CanAttackWorldBoss())
			{
				return;
			}
		
		}
		
		if(Game.DockMgr.WarShipFormation.Count > 1)
		{

			ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI");
			WorldArmSendFormationUI uis = (WorldArmSendFormationUI) comp;
			uis.Init(data.rss, data.x, data.y, 0, true, data.isenForcementAttack, data.sweepId);
		}
		if(Game.DockMgr.WarShipFormation.Count == 1)
		{

			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
			DockFormationInfo dis = (DockFormationInfo) comp;
			dis.InitSendArmy(data.rss, data.x, data.y, 0, true);
			dis.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true, false, -1, data.isenForcementAttack, data.sweepId);
		}
	}
	
	/// <summary>
	/// Uses the flag and rolleId saved by OnWorldScout, so a second OnWorldScout before
	/// confirmation overwrites them.
	/// </summary>
	private void DoWorldScout(object obj)
	{
		WorldScoutData data = (WorldScoutData)obj;

		{
			ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldScoutUI");
			WorldScoutUI uis = (WorldScoutUI) comp;
			uis.Init(ExlDataMgr.GetText(1002), data.x, data.y, data.level, flag, rolleId);
		}
	}

	public void OnProfile(long roleId,long userId = 0, WorldLandData landData = null)
	{
		ComponentBase comp = OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
		RoleOtherAttrbute dis = (RoleOtherAttrbute) comp;
		dis.InitOtherAttrbute (roleId,userId, true);
	}
	//判断是否军队援助有格子
	public void OnReinForceCase(net_pb.S2CPlayerMaxReinforces ays)
	{
		// The loading indicator is closed for every reply; only an empty grids list shows the
		// message.
		LittleLoading.Close();
		if(ays.grids.Count == 0)
		{
			MessageCase mc = new MessageCase();
			mc.ShowSingleBtn(ExlDataMgr.GetText(2000084), null);
			return;
		}
	}

	/// <summary>
	/// Plane info copied by GetAplane and passed to the AirEffect when the camera arrives.
	/// </summary>
	private net_pb.PBHavePlaneInfo air = new net_pb.PBHavePlaneInfo();

	/// <summary>
	/// Closes panels, switches to the city view if needed, then tweens the city camera to building
	/// 7. The target position and the duration both come from GetBackgroupLocalPosByBuildingId,
	/// whose out value replaces the 0.5 default.
	/// </summary>
	public void GetAplane()
	{
		CloseAllUIPanel();
		air = Singleton<Game>.Instance.ClientRoleInfo.planeInfo;
		if(WorldUIMain.Instance.isInWorld)
		{
			WorldUIMain.Instance.OnSceneChange();
		}
		float MoveTima = 0.5f;
		Vector3 to = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(7, out MoveTima);

		if(CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.CityCamera.GetComponent<TweenPosition>();
		}
		
		if(CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.CityCamera.gameObject.AddComponent<TweenPosition>();
		}
		
		GameDebug.Log("准备领取飞机");
		// While guide 23 runs with gettype() true, the effect starts at once and no finish
		// callback is added. Otherwise GetAplaneMoveFinish runs when the tween ends and removes
		// its own callback, so it fires once.
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.gettype())
		{
			GetAplaneMoveFinish();
		}
		else
		{

			tweenEvtList  =	new List<EventDelegate>();
			
			tweenEvtList.Add(new EventDelegate(GetAplaneMoveFinish));
			CityTP.SetOnFinished(tweenEvtList[0]);
		}



		CityTP.from = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
		CityTP.to = to;
		CityTP.duration = MoveTima;
		CityTP.ResetToBeginning();
		CityTP.PlayForward();

	}

	/// <summary>
	/// TweenPosition on the city camera, found or added on first use and shared by GetAplane and
	/// MoveToBuilding.
	/// </summary>
	private TweenPosition CityTP;




	List<EventDelegate> tweenEvtList;

	private void GetAplaneMoveFinish()
	{
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.gettype())
		{

		}
		else
		{
			CityTP.RemoveOnFinished(tweenEvtList[0]);
		}

		// The effect is created under CenterCityUI and receives the plane info saved by GetAplane.
		GameObject beginEffect = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
		GameObject startEffect = NGUITools.AddChild(Instance.CenterCityUI, beginEffect);
		
		startEffect.GetComponent<AirEffect>().InitAirEffect(air);
		GameDebug.Log("领取飞机");
	}
	
	#region world
	/// <summary>
	/// Stops any background movement, then reuses CityTP to move the camera to landid, with no
	/// finish callback.
	/// </summary>
	public void MoveToBuilding(int landid)
	{
		CityMainBackgroupMgr.Instance.StopMove();
		float MoveTima = 0.5f;
		Vector3 to = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(landid, out MoveTima);

		if(CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.CityCamera.GetComponent<TweenPosition>();
		}
		
		if(CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.CityCamera.gameObject.AddComponent<TweenPosition>();
		}
		
		CityTP.from = CityMainBackgroupMgr.Instance.CityCamera.transform.localPosition;
		CityTP.to = to;
		CityTP.duration = MoveTima;
		CityTP.ResetToBeginning();
		CityTP.PlayForward();
	}
	
	/// <summary>
	/// On a cross server only a message is pushed. An open teleport is dismissed instead of opening
	/// the list; the world buttons below use the same guard.
	/// </summary>
	public void OnCollectList()
	{
		if(Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
		}
		else
		{
			if(Worldteleport.Instance != null)
			{
				GameObject.Destroy(Worldteleport.Instance.gameObject);
				return;
			}
			OpenUIWindowBase("Prefabs/WorldUI/WorldCollectUI");
		}
	}
	
	public void OnCollect(int x, int y, string name)
	{
		if(Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
		}
		else
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/WorldUI/WorldCollectEditUI");
			WorldCollectEditUI uis = (WorldCollectEditUI) comp;
			uis.Init(x, y, name, -1);
		}
	}
	
	/// <summary>
	/// Same formation choice as DoWorldAttack, with no protection prompt and no enforcement or
	/// sweep options.
	/// </summary>
	public void OnOccupy(WorldLandData data)
	{
		if(Game.DockMgr.WarShipFormation.Count > 1)
		{
			ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI");
			WorldArmSendFormationUI uis = (WorldArmSendFormationUI) comp;
			uis.Init(data.res, data.xIndex, data.yIndex, 0, false, false, 0);
		}
		if(Game.DockMgr.WarShipFormation.Count == 1)
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
			DockFormationInfo dis = (DockFormationInfo) comp;
			dis.InitSendArmy(data.res, data.xIndex, data.yIndex, 0, false);
			dis.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true, false, -1, false, 0);
		}
	}
	
	/// <summary>
	/// Args {1, 0}: value 1 makes OnSceneChange return early when already in the world, so this
	/// call never leaves the world for the city. Without a tower point, only message -19319 is
	/// pushed.
	/// </summary>
	private void OnGotoMyPositionInWorld()
	{
		if(Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
		}
		else
		{
			if(Game.AlliancesMgr.AllianceInfo.towerPoint != null)
			{
				Instance.CloseAllUIPanel();

				List<int> args = new List<int>();
				args.Add(1);
				args.Add(0);
				Instance.OnSceneChange(args);

				WorldUnit unit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
				
				World.Instance.GotoPositionByUnit(unit.x, unit.y, true, false);
				WorldLandObj.SetBlink(unit.x, unit.y);
				World.Instance.CloseLandInfoCircle();
				World.Instance.NullMinMiracleUISetFalse();
				World.Instance.NullMiracleUISetFlaset();
				WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-19319, false);
			}
		}
	}
	
	private void OnGotoQiji()
	{
		if(Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		World.Instance.OnGotoQiji();
	}
	
	private void OnSearch()
	{
		if(Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldSearchUI");
		if(comp == null)
		{
			return;
		}
		WorldSearchUI uis = (WorldSearchUI)comp;
		// GotoPositionByUnit is handed to WorldSearchUI as its callback.
		uis.Init(GotoPositionByUnit, ExlDataMgr.GetText(1072));
	}
	
	
	/// <summary>
	/// Mini map instance, created on the first OnLittleDiTu and re-shown on later calls.
	/// </summary>
	private GameObject LittleDitu;
	/// <summary>
	/// Besides showing the mini map, closes the single window, zooms the world out and hides the
	/// time queue.
	/// </summary>
	private void OnLittleDiTu()
	{
		if(Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		
		if(LittleDitu == null)
		{
			GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuUI");
			LittleDitu = NGUITools.AddChild(Instance.CenterCityUI, go);
		}
		else
		{
			LittleDitu.SetActive(true);
		}
		CloseUIWindow ();
		World.Instance.ScaleSmaller();

		if(Queuetime != null)
		{
			Queuetime.gameObject.SetActive(false);
		}
	}
	
	public void SetLittleDitu(bool visable)
	{
		if(LittleDitu != null)
		{
			LittleDitu.SetActive(visable);
		}
	}
	
	/// <summary>
	/// ShowMoreworldLand keeps the view state from before ChangeView flips it.
	/// </summary>
	public void OnView()
	{
		if(Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		ShowMoreworldLand = isWorldUIView;
		ChangeView();
	}
	
	/// <summary>
	/// With the bars shown, tweens the top bar up 120, the bottom bar down 150 and the view button
	/// up 73; otherwise tweens all three back to 0. The flag flips after the tweens are set, so
	/// each call undoes the previous one.
	/// </summary>
	public void ChangeView()
	{
		if(isWorldUIView)
		{
			if(tempWorldTopTween != null)
			{
				tempWorldTopTween.enabled = true;
				tempWorldTopTween.from =  new Vector3(0, 0, 0);
				tempWorldTopTween.to = new Vector3(0, 120, 0);
				tempWorldTopTween.ResetToBeginning();
			}
			if(tempBottomTween != null)
			{
				tempBottomTween.enabled = true;
				tempBottomTween.from =  new Vector3(0, 0, 0);
				tempBottomTween.to = new Vector3(0, -150, 0);
				tempBottomTween.ResetToBeginning();
			}
			
			if(tempViewBtnTween != null)
			{
				tempViewBtnTween.enabled = true;
				tempViewBtnTween.from =  new Vector3(0, 0, 0);
				tempViewBtnTween.to = new Vector3(0, 73, 0);
				tempViewBtnTween.ResetToBeginning();
			}
			if(Queuetime != null)
			{
				Queuetime.SetActive(false);
			}
			SetLittleDiTuPos(false);	
		}
		else
		{
			if(tempWorldTopTween != null)
			{
				tempWorldTopTween.enabled = true;
				tempWorldTopTween.from =  new Vector3(0, 120, 0);
				tempWorldTopTween.to = new Vector3(0, 0, 0);
				tempWorldTopTween.ResetToBeginning();
			}
			if(tempBottomTween != null)
			{
				tempBottomTween.enabled = true;
				tempBottomTween.from =  new Vector3(0, -150, 0);
				tempBottomTween.to = new Vector3(0, 0, 0);
				tempBottomTween.ResetToBeginning();
			}
			
			if(tempViewBtnTween != null)
			{
				tempViewBtnTween.enabled = true;
				tempViewBtnTween.from =  new Vector3(0, 73, 0);
				tempViewBtnTween.to = new Vector3(0, 0, 0);
				tempViewBtnTween.ResetToBeginning();
			}
			// The time queue comes back only when no object named WorldLittleDiTuUI(Clone) is
			// found.
			if(GameObject.Find ("WorldLittleDiTuUI(Clone)") != null)
			{
				if(Queuetime != null)
				{
					Queuetime.SetActive(false);
				}
			}
			else if(Queuetime != null)
			{
				Queuetime.SetActive(true);
			}
			SetLittleDiTuPos(true);
		}
		MenuView.SetActive(true);
		isWorldUIView = !isWorldUIView;
	}
	
	public void PanelTweenFinish()
	{
	}
	
	/// <summary>
	/// When the bottom tween ends with the bars shown, pins the bottom bar at its rest position.
	/// </summary>
	public void BottomPanelTweenFinish()
	{
		if(tempBottomTween != null && isWorldUIView)
		{
			tempBottomTween.gameObject.transform.localPosition = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// Looks up the mini map by name on each call and tells it whether the bars are about to be
	/// shown.
	/// </summary>
	private void SetLittleDiTuPos(bool worldView)
	{
		if(GameObject.Find("WorldLittleDiTuUI(Clone)") != null)
		{
			GameObject.Find("WorldLittleDiTuUI(Clone)").GetComponent<WorldLittleDiTuUI>().UpdatePosByWorldView(worldView);
		}
	}
	
	public void ViewWorldPosition(int x, int y)
	{
		BottomUI.SetWorldPosition(x, y);
	}
	
	/// <summary>
	/// Frees unused assets and forces a garbage collection before the scene switch, which starts
	/// 0.6 s later in MoveCloudProcess.
	/// </summary>
	public void MoveCloud()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Invoke("MoveCloudProcess", 0.6f);
	}
	
	/// <summary>
	/// Zooms the current scene out; 0.4 s later PlayCloudAnimationOpen switches the scene and zooms
	/// in. isInWorld has flipped by then, so the scene enlarged is the new one.
	/// </summary>
	private void PlayCloudAnimationClose()
	{
		if(isInWorld)
		{
			World.Instance.ScaleSmaller();
		}
		else
		{
			CityMainBackgroupMgr.Instance.ScaleSmaller();
		}
		Invoke("PlayCloudAnimationOpen",0.4f);
	}
	
	private void PlayCloudAnimationOpen()
	{
		OnSceneChange(null, false);
		if(isInWorld)
		{
			World.Instance.ScaleBigger();
		}
		else
		{

			CityMainBackgroupMgr.Instance.ScaleBigger();
		}
	}
	
	/// <summary>
	/// With a panel open the scene switches at once; otherwise the switch goes through the cloud
	/// tween when CloudTweenUI exists. An open teleport is dismissed instead.
	/// </summary>
	private void MoveCloudProcess()
	{
		
		SetGoHomWeakGuide(false);
		
		if(Worldteleport.Instance != null)
		{
			GameObject.Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		
		if(isUIPanelOpen)
		{
			OnSceneChange(null, false);
		}
		else
		{
			if(CloudTweenUI.Instance != null)
			{
				CloudTweenUI.Instance.CloudTweenBegin();
			}
		}

		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}
	}
		
	/// <summary>
	/// Toggles between the world and city views. data, when given, must be a List&lt;int&gt; of at
	/// least two items, value and num; anything else falls back to 0 and 0. isInWorld names the
	/// view being left and flips only when the switch completes; every early return leaves it
	/// unchanged.
	/// </summary>
	public void OnSceneChange(object data = null, bool SetCameraSize = true)
	{
		int value = 0;
		int num = 0;
		if(data != null)
		{
			try
			{
				List<int> args = (List<int>)data;
				value = args[0];
				num = args[1];
			}
			catch(Exception)
			{
				value = 0;
				num = 0;
			}
		}
		if(World.Instance!=null)World.Instance.ReSetWorldLand();
		// City to world. An open panel is closed first, and with num 0 nothing more happens; value
		// 2 also cancels the switch. Example: {0, 1} with a panel open closes it and still enters
		// the world.
		if(!isInWorld)
		{									
			SetGoHomWeakGuide(false);
			if(isUIPanelOpen)
			{
				CloseAllUIPanel();
				isUIPanelOpen = false;
				chatui.setchatips(true);

				MainBtnSprite.spriteName = citySpriteName;
				if(num == 0) return;
			}
			if(value == 2) return;
			if(WorldInit.Instance != null)
			{
				WorldInit.Instance.obj_f1.SetActive(true);
				WorldInit.Instance.obj_f2.SetActive(true);
			}
			CloseUIWindow();
			TopWorldUI.SetActive(true);
			TopCityUI.SetActive(false);
			BottomUI.SetWorldPositionState(true);
			BottomUI.AjustQuestView(false);
			
			WorldBattleManager.Instance.ShowCityWorldPanelActive();
			
			WorldInit.Instance.MyWorldSceneMainObj.SetActive(true);
			
			World.Instance.DisplayWorld();
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);	
			
			World.Instance.WorldNameParentUI.SetActive(true);
			
			World.Instance.WorldResInfoUIParent.SetActive(true);
			
			MainBtnSprite.spriteName = worldSpriteName;
			
			if (AjustQuest.Instance != null)
			{
				AjustQuest.Instance.HideThisFinger(0);
			}

			AudioClip world = Resources.Load("Musics/backmusic/worldbackmusic") as AudioClip;
			BackSoundMgr.Instance.PlaySound_bw(world, true);
			
			if (SetCameraSize)
			{
				World.Instance.SetCameraSize();
			}
			if(FullScreenReward._instance != null)
			{
				FullScreenReward._instance.SetRewardBtnActive(false);
				FullScreenReward._instance.TableReset();
			}

			if(PromotePay.Instance != null)
			{
				PromotePay.Instance.SetBtnActive(false);
			}
			
			if(MinMiracleEnterUI.Instance !=null)
			{
				MinMiracleEnterUI.Instance.SetMinmiracleBtnActive(false);
			}
			if(MinMiracleEnterUI.Instance != null)
			{
				MinMiracleEnterUI.Instance.SetMiracleBtnActive(false);
			}
			if(PaySPromptionReward.Instance != null)
			{
				PaySPromptionReward.Instance.SetBtnActive(false);
				PaySPromptionReward.Instance.TableReset();
			}

			if (Game.PirateMgr != null)
			{
				Game.PirateMgr.SendToGetPirates();	
			}
		}
		else
		{
			// World to city, mirrored: num 0 stops after closing panels, and value 1 keeps the
			// world view.
			if(isUIPanelOpen)
			{
				CloseAllUIPanel();
				isUIPanelOpen = false;
				chatui.setchatips(true);
				
				MainBtnSprite.spriteName = worldSpriteName;
				BottomUI.AjustQuestView(false);
				BottomUI.SetWorldPositionState(true);
				if(num == 0) return;
			}
			if(value == 1) return;
			CloseUIWindow ();
			TopCityUI.SetActive(true);
			TopWorldUI.SetActive(false);
			BottomUI.AjustQuestView(true);
			BottomUI.SetWorldPositionState(false);
			
			if(isCityState)
			{
				WorldBattleManager.Instance.ShowCityWorldPanelActive();
			}
			if(WorldInit.Instance != null)
			{
				
				WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
				WorldInit.Instance.MyWorldSceneMainObj.SetActive(false);
				
				World.Instance.WorldNameParentUI.SetActive(false);
				
				World.Instance.WorldResInfoUIParent.SetActive(false);
				World.Instance.CloseLandInfoCircle();

				World.Instance.NullMiracleUISetFlaset();
			}
			MainBtnSprite.spriteName = citySpriteName;

			if (AjustQuest.Instance != null)
			{
				AjustQuest.Instance.ShowThisFinger();
			}

			// Skipped only during the switch made in Awake.
			if (!FristIN)
			{
				GameSendMsg.C2SQuitWorld();
			}

			AudioClip cityback = Resources.Load("Musics/backmusic/citybackmusic") as AudioClip;
			BackSoundMgr.Instance.PlaySound_bw(cityback, true);				
			
			if(SetCameraSize)
			{
				CityMainBackgroupMgr.Instance.SetCameraSize();
			}
			
			if(FullScreenReward._instance != null)
			{
				FullScreenReward._instance.SetRewardBtnActive(true);
				FullScreenReward._instance.TableReset();
			}
			if(PromotePay.Instance != null)
			{
				PromotePay.Instance.SetBtnActive(true);
			}
			
			if(MinMiracleEnterUI.Instance != null)
			{
				MinMiracleEnterUI.Instance.SetMinmiracleBtnActive(true);
			}

			if(MinMiracleEnterUI.Instance != null)
			{
				MinMiracleEnterUI.Instance.SetMiracleBtnActive(true);
			}

			if(PaySPromptionReward.Instance != null)
			{
				PaySPromptionReward.Instance.SetBtnActive(true);
				PaySPromptionReward.Instance.TableReset();
			}
			if(Game.FreshmanGuideMgr.EnteredGameScene)
			{
				Game.PopupControlMgr.InitPlay();
			}
		}
		
		isInWorld = !isInWorld;

		if(TaskBtn.Instance != null)
		{
			TaskBtn.Instance.JudgeBtnWhenChangeScence();
		}

		if(SectionTaskBtn.Instance != null)
		{
			SectionTaskBtn.Instance.JudgeBtnWhenChangeScence();
		}
	    
	    if (PveBtn.Instance != null)
	    {
	        PveBtn.Instance.refresh();
	    }
		
		// After the flip, false means the city view is now shown.
		if(!isInWorld)
		{
			{
				JudgeIfGuideFix();
			}
			if(WorldUIMainCVBuy.Instance != null)
			{
				WorldUIMainCVBuy.Instance.SetBtnActive(true);
			}
			if(EvolutionBtn.Instance != null)
			{
				EvolutionBtn.Instance.SetEvolutionBtn(true);
			}
		}
		else
		{
			if(WorldUIMainCVBuy.Instance != null)
			{
				WorldUIMainCVBuy.Instance.SetBtnActive(false);
			}
			if(EvolutionBtn.Instance != null)
			{
				EvolutionBtn.Instance.SetEvolutionBtn(false);
			}
		}
		
		if(ArmTowerBtn.Instance != null)
		{
			ArmTowerBtn.Instance.SetPosition();
		}
		
		Game.C2CGuide();
		
		// The king id is requested once, on the first arrival in the world.
		if(World.Instance != null && isInWorld && !SendForKingID)
		{
			SendForKingID = true;
			GameSendMsg.GetKingID(World.Instance.ServerId);
		}
		SetMiracleBtnPosition();
	}
	
	//不同状态调整战斗按钮位置
	public void SetMiracleBtnPosition()
	{
			// Only the world view with ArmTowerBtn.ShowBtn uses the higher position; every other
			// case uses y 230.
			if(MiracleBtnParentParent != null)
			{
				if(isInWorld)
				{
					if(ArmTowerBtn.ShowBtn)
					{
						MiracleBtnParentParent.transform.localPosition = MiracleParentnWorldPosition;
					}
					else
					{
						MiracleBtnParentParent.transform.localPosition = MiracleParentnWorldPosition2;
					}
				}
				else
				{
					MiracleBtnParentParent.transform.localPosition = MiracleParentnCityPosition;
				}
			}


	}
	
	/// <summary>
	/// States 1 to 5 map to watch tower icons; any other state returns null.
	/// </summary>
	public static Texture GetWatchTowerTx(int state)
	{
		if(state == 1)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Attacked", true);
		}
		else if(state == 2)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/RssHelped", true);
		}
		else if(state == 3)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Scouted", true);
		}
		else if(state == 4)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Reinforced", true);
		}
		else if(state == 5)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Track", true);
		}
		return null;
	}
	

	
	
	public void OnReloadWatchTower()
	{
		OnUpdateCityEffectByWatchTowerState();
	}
	
	/// <summary>
	/// Recomputes the radar light, and only once the radar is unlocked. Priority: any pirate attack
	/// gives red; otherwise the first watch entry with intent 1 or 3 gives red; otherwise any
	/// intent 2 or 4 gives green and sets SomeoneHelpme; otherwise both lights go off.
	/// </summary>
	public void OnUpdateCityEffectByWatchTowerState(net_pb.S2CWatchInfo w = null)
	{
		//没解锁雷达不处理
		if(!Game.CityMgr.IfUnlock(BuildingType.Radar))
		{
			return;
		}
		
		bool someOneMe = false;
		SetRedLight(false);
		SomeoneHelpme = false;
		
		PirateAttacklist = Game.PirateMgr.GetPirateAttackList();		
		
		if(PirateAttacklist.Count > 0)
		{
			RedKuang.gameObject.SetActive(true);
			
			RedKuang.color = Color.red;
			SetRedLight(true);
			
			return;
		}

		foreach(net_pb.S2CWatchInfo data in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			// Type 1 entries take their intent from the hint, type 2 entries count as 5, which
			// sets neither light, and other types stay at -1. Example: intents 2 then 3 end red,
			// because the red case returns as soon as it is met.
			int intent = -1;
			if(data.type == 1)
			{
				intent = data.hint.target.intent;
			}
			else if(data.type == 2)
			{
				intent = 5;
			}
			if(intent == 1 
			   || intent == 3)
			{
				SetRedLight(true);
				
				return;
			}
			else if(intent == 2
			        || intent == 4)
			{
				someOneMe = true;
			}
		}
		if(someOneMe)
		{
			SomeoneHelpme = true;
			RedKuang.color = Color.green;
			SetGreenLight();
		}
		else
		{
			SetRedLight(false);
		}
		
	}
	
	public void PirateAttackMe()
	{
		OnUpdateCityEffectByWatchTowerState();
	}
	
	/// <summary>
	/// The green light is always switched off. true hides the frame and restarts the red colour
	/// tween; false hides both the frame and the effect.
	/// </summary>
	public void SetRedLight(bool temp)
	{
		RedLight.SetActive(temp);
		GreenLight.SetActive(false);
		if(temp)
		{
			if(RedKuang.gameObject.activeSelf)
			{
				RedKuang.gameObject.SetActive(false);
			}
			if(!RedEffect.gameObject.activeSelf)
			{
				RedEffect.gameObject.SetActive(true);
			}
			if (RedEffect.gameObject.activeSelf)
			{
				TweenColor tween = UITweener.Begin<TweenColor>(RedEffect.gameObject);
				tween.ResetToBeginning();
				tween.Play();
			}
		}
		else
		{
			if(RedKuang.gameObject.activeSelf)
			{
				RedKuang.gameObject.SetActive(false);
			}
			if(RedEffect.gameObject.activeSelf)
			{
				RedEffect.gameObject.SetActive(false);
			}
		}

		if (temp)
		{
			foreach(net_pb.S2CWatchInfo data in Game.MyMarchListMgr.WatchTowerInfoList)
			{
				if (data.type == 1 && data.hint.target.intent == 1 && data.hint.target.target == 1)
				{
					break;
				}
				else 
				{
					continue;
				}
			}

		}
	}
	
	/// <summary>
	/// Shows the frame with its colour tween restarted and the green light on, and hides the red
	/// effect.
	/// </summary>
	private void SetGreenLight()
	{
		if(RedEffect.gameObject.activeSelf)
		{
			RedEffect.gameObject.SetActive(false);
		}
		if(!RedKuang.gameObject.activeSelf)
		{
			RedKuang.gameObject.SetActive(true);
		}
		if (RedKuang.gameObject.activeSelf)
		{
			TweenColor tween = UITweener.Begin<TweenColor>(RedKuang.gameObject);
			tween.ResetToBeginning();
			tween.Play();
		}
		GreenLight.SetActive(true);
	}
	
	/// <summary>
	/// Opens the alert when pirates attack or any type 1 entry has intent 1 and target 1. Otherwise
	/// it opens the tip, whose green variant depends on SomeoneHelpme from the last update.
	/// </summary>
	public void ClickRedLight()
	{
		bool fight = false;

		if (PirateAttacklist.Count > 0)
		{
			fight = true;
			OpenRedLight(fight);
			return;
		}

		foreach(net_pb.S2CWatchInfo data in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			if(data.type == 1 && data.hint.target.intent == 1 && data.hint.target.target == 1)
			{
				fight = true;
				break;
			}
		}
		
		OpenRedLight (fight);
	}
	
	private void OpenRedLight(bool temp)
	{
		if(temp)
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockRedLightAlert");
			((DockRedLightAlert)comp).InitDockRedLightAlert();
		}
		else
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockRedLightTip");
			if(SomeoneHelpme)
			{
				((DockRedLightTip)comp).InitGreenLightTip();
			}
			else
			{
				
				((DockRedLightTip)comp).InitDockRedLightTip();
			}
		}
	}
	
	/// <summary>
	/// Jumps to step 2 when a dock or radar building queue exists; otherwise shows step 0 after 0.2
	/// s.
	/// </summary>
	public void OpenWeakGuide()
	{
		bool TempVALUE = Game.QueTimeMgr.HaveBuildingQueueForDockOrRadar();
		
		if(TempVALUE)
		{
			OpenThirdWeakGuide();
			return;
		}
		
		WeakGuideIndex = 0;

		GameDebug.Log("显示第1小步弱引导");
		Invoke("StartWeakGuide", 0.2f);

	}
	
	
	/// <summary>
	/// Jumps to step 2 when any building queue exists; otherwise shows step 1 after 0.1 s.
	/// </summary>
	public void OpenSecondWeakGuide()
	{
		bool TempVALUEss = Game.QueTimeMgr.HaveBuildingQueue();
		
		if(TempVALUEss)
		{
			OpenThirdWeakGuide();
			return;
		}
		
		WeakGuideIndex = 1;

		GameDebug.Log("显示第2小步弱引导");
		Invoke("StartWeakGuide", 0.1f);
		
	}
	
	/// <summary>
	/// The step is read only when the delayed StartWeakGuide runs, so a later Open call before the
	/// delay ends changes the step of every run still pending.
	/// </summary>
	public void OpenThirdWeakGuide()
	{
		WeakGuideIndex = 2;

		GameDebug.Log("显示第3小步弱引导");
		
		Invoke("StartWeakGuide", 0.3f);


	}

	/// <summary>
	/// Step 100 is passed to GetWeakGuideID unchanged.
	/// </summary>
	public void OpenLastWeakGuide()
	{

		WeakGuideIndex = 100;
		GameDebug.Log("显示最后小步弱引导");
		Invoke("StartWeakGuide", 0.3f);
		
	}

	/// <summary>
	/// Places the single shared finger on the target of the current step. It needs AjustQuest, no
	/// exit guide, a WeakGuide row, and WeakGuideBuildingID equal to the quest's referral guide
	/// number; a value that cannot be parsed counts as 0.
	/// </summary>
	void StartWeakGuide()
	{
		HideWeakGuide();


		
		if(AjustQuest.Instance == null)
		{
			return;
		}

		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
		{
			return;
		}
		
		
		int WeakGuideID = ExlField_EmpireQuest.GetWeakGuideID(AjustQuest.Instance.RecommonedID, WeakGuideIndex);

		GameDebug.Log("弱引导的ID 是 " + WeakGuideID);
		WeakGuideLine = ExlDataMgr.WeakGuide.GetRowById(WeakGuideID);
		if(WeakGuideLine != null)
		{
			if(AjustQuest.Instance != null)
			{
				int RProfes = 0;
				string WFproft = ExlField_EmpireQuest.GetReferralguide(AjustQuest.Instance.RecommonedID);
				
				try
				{
					RProfes =int.Parse(WFproft);
				}
				catch
				{

				}
				
				
				
				if( WeakGuideBuildingID != RProfes)
				{
					return ;
				}
				// Step 0 with JudgeContainBuildingID also needs the row's BuildingID to be 0 or to
				// match. Example: BuildingID 0 always passes; 5 passes only when
				// WeakGuideBuildingID is 5.
				if (WeakGuideIndex == 0 && JudgeContainBuildingID)
				{
					
					int TempBuildingID = (int)WeakGuideLine.GetRowField(ExlField_WeakGuide.BuildingID);
					
					if(TempBuildingID != 0 && TempBuildingID != WeakGuideBuildingID)
					{
						
						return;
					}
				}
			}
		
			string target = WeakGuideLine.GetRowField(ExlField_WeakGuide.Target).ToString();
			
			// The target is a GameObject name. It must have an enabled BoxCollider, and ArichipBtn
			// is excluded.
			GameObject go = GameObject.Find(target);
			
			if(go != null)
			{
				
				GameDebug.Log(" 找到目标了 " + target);
				BoxCollider bcComp = go.GetComponent<BoxCollider>();
				
				if(bcComp == null)
				{
					return;
				}
				
				if(!bcComp.enabled)
				{
					return;
				}
				
				if(go.name == "ArichipBtn")
				{
					return;
				}
				
				
				// One finger object is reused: the prefab is loaded once, and the finger is
				// re-parented to each new target at its origin.
				if(WeakGuideObj == null)
				{
					if(WeakGuideChild == null)
					{
						WeakGuideChild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/WeakGuide");
					}
					
					if(WeakGuideChild != null)
					{
						WeakGuideObj = NGUITools.AddChild(go, WeakGuideChild);
					}
				}
				else
				{
					WeakGuideObj.SetActive(true);
					WeakGuideObj.transform.parent = go.transform;
					WeakGuideObj.transform.localPosition = Vector3.zero;
				}
				if(WeakGuideObj != null)
				{
					
					// On 5MakeBtn the finger is flipped vertically by a y scale of -1.
					if(go.name == "5MakeBtn")
					{
						WeakGuideObj.transform.localScale = new Vector3(1, -1, 1);
					}
					else
					{
						WeakGuideObj.transform.localScale = Vector3.one;
					}
						
					WeakGuide tempWG = WeakGuideObj.GetComponent<WeakGuide>();
					
					if(tempWG != null)
					{
						tempWG.InitWeakGuide(WeakGuideLine);
						tempWG.SetWeakGuideEffect(false);

						if(AjustQuest.Instance != null)
						{
							// The extra effect is turned on only for recommended quests 4001,
							// 4003, 2002 and 2003.
							if(AjustQuest.Instance.RecommonedID == 4001
							   || AjustQuest.Instance.RecommonedID == 4003)
							{
								tempWG.SetWeakGuideEffect(true);
							}

							if(AjustQuest.Instance.RecommonedID == 2002
							   || AjustQuest.Instance.RecommonedID == 2003)
							{
								tempWG.SetWeakGuideEffect(true);
							}
						}
					}
				}
			}
			else
			{
				// A missing target is remembered for one retry on the next queue time update.
				GameDebug.Log("木有找到 " + target);
				WeakGuideTarget = target;
			}
		}
		 
	}

	/// <summary>
	/// Retries the pending target 0.1 s after each queue time update.
	/// </summary>
	void QueuetimeUpdate(net_pb.PBQueueTimeInfo info)
	{
		Invoke("FindTargetWhenQueueTimeUpdate", 0.1f);
	}

	/// <summary>
	/// Same placement as StartWeakGuide but without the table checks. A missing or disabled
	/// collider returns early and keeps the target for the next update; otherwise the target and
	/// row are cleared, found or not, so the retry happens once.
	/// </summary>
	private void FindTargetWhenQueueTimeUpdate()
	{
		if(WeakGuideTarget == string.Empty)
		{
			return;
		}
		GameDebug.Log("上一步没有找到 有时间队列了继续找");
		GameObject go = GameObject.Find(WeakGuideTarget);
		
		if(go != null)
		{

			BoxCollider bcComp = go.GetComponent<BoxCollider>();
			
			if(bcComp == null)
			{
				return;
			}
			
			if(!bcComp.enabled)
			{
				return;
			}
			
			if(WeakGuideObj == null)
			{
				if(WeakGuideChild == null)
				{
					WeakGuideChild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/WeakGuide");
				}
				
				
				if(WeakGuideChild != null)
				{
					WeakGuideObj = NGUITools.AddChild(go, WeakGuideChild);
				}
			}
			else
			{
				WeakGuideObj.SetActive(true);
				WeakGuideObj.transform.parent = go.transform;
				WeakGuideObj.transform.localPosition = Vector3.zero;
			}
			if(WeakGuideObj != null)
			{
				
				if(go.name == "5MakeBtn")
				{
					WeakGuideObj.transform.localScale = new Vector3(1, -1, 1);
				}
				else
				{
					WeakGuideObj.transform.localScale = Vector3.one;
				}
				
				WeakGuide tempWG = WeakGuideObj.GetComponent<WeakGuide>();
				
				if(tempWG != null && WeakGuideLine != null)
				{
					tempWG.InitWeakGuide(WeakGuideLine);
					tempWG.SetWeakGuideEffect(false);

					if(AjustQuest.Instance != null)
					{
						if(AjustQuest.Instance.RecommonedID == 4001
						   || AjustQuest.Instance.RecommonedID == 4003)
						{
							tempWG.SetWeakGuideEffect(true);
						}
						
						if(AjustQuest.Instance.RecommonedID == 2002
						   || AjustQuest.Instance.RecommonedID == 2003)
						{
							tempWG.SetWeakGuideEffect(true);
						}
					}
				}
			}
		}

		WeakGuideTarget = string.Empty;
		WeakGuideLine = null;
	}
	
	/// <summary>
	/// Only deactivates the finger; it stays parented where it was and is reused.
	/// </summary>
	public void HideWeakGuide()
	{
		if(WeakGuideObj != null && WeakGuideObj.activeSelf)
		{
			WeakGuideObj.SetActive(false);

			GameDebug.Log("弱引导指引隐藏了");

		}
		
	}
	
	/// <summary>
	/// Hides the finger only while it sits under 4UpBtn.
	/// </summary>
	public void HideForUpAirFactury()
	{
		if(WeakGuideObj != null && WeakGuideObj.transform.parent.gameObject.name == "4UpBtn")
		{
			HideWeakGuide();
		}
	}
	
	
	public void CallNestPop()
	{
		Game.PopupControlMgr.OverCallNext(0);
	}

	private bool _isShareEnter = false;
	
	
	/// <summary>
	/// The flag is kept for OpenMailPanelDetail, which runs 0.1 s later.
	/// </summary>
	public void OpenMailPanel(bool isShareEnter)
	{
		_isShareEnter = isShareEnter;
		Invoke("OpenMailPanelDetail", 0.1f);
	}
	

	
	
	private void OpenMailPanelDetail()
	{
		BattleRecordMgr.OpenMailPanel(_isShareEnter);
	}


	private LeagueMatchTopPanel topPanel;





	/// <summary>
	/// Shown in the world view while joined. In the city view, it is hidden while joined and
	/// destroyed when not joined; a destroyed Unity object compares equal to null, so the next call
	/// creates it again.
	/// </summary>
	public void OpenLeagueTopPanel()
	{
		if(isInWorld && Game.LeagueMatchMgr.GetJoinState())
		{
			if(topPanel == null)
			{
				GameObject go = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/LeagueMatchTopPanel") as GameObject;
				
				topPanel = NGUITools.AddChild(TopWorldPanel,go).GetComponent<LeagueMatchTopPanel>();
			}
			
			topPanel.gameObject.SetActive(true);
		}
		else
		{
			if(topPanel != null)
			{
				if(Game.LeagueMatchMgr.GetJoinState())
				{
					topPanel.gameObject.SetActive(false);
				}
				else
				{
					GameObject.DestroyObject(topPanel.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Keeps MiracleBtnParentParent visible exactly when not joined. Example: joined and active
	/// both true, so it is deactivated; when the two already differ, nothing changes.
	/// </summary>
	public void ChangePayPanelState()
	{
		if(MiracleBtnParentParent.activeSelf == Game.LeagueMatchMgr.GetJoinState())
		{
			MiracleBtnParentParent.gameObject.SetActive(!Game.LeagueMatchMgr.GetJoinState());
		}
	}
	
	/// <summary>
	/// Applies the reply only when its point matches the selected land's res point, so replies for
	/// a land no longer selected are dropped.
	/// </summary>
	private void OnWorldCityInfo(net_pb.PBRss info)
	{
		LittleLoading.Close();
		if(World.Instance.data != null 
		   && World.Instance.data.res != null 
		   && info.point.x == World.Instance.data.res.point.x
		   && info.point.y == World.Instance.data.res.point.y)
		{
			World.Instance.AddWorldRseInfoObj(World.Instance.data, info, null, true);
		}
	}

	/// <summary>
	/// Applies only when the selected land has res type 4 or land type 4. Its res is replaced by
	/// the wonder and the march info cleared before the info object is rebuilt.
	/// </summary>
	private void InitWonder(net_pb.S2CWonderInfo info)
	{
		LittleLoading.Close();
		if(World.Instance.data != null)
		{
			if((World.Instance.data.res != null 
			    && World.Instance.data.res.type == 4) 
			   || (World.Instance.data.Data != null 
			   && World.Instance.data.Data.landType == 4))
			{
				World.Instance.data.res = info.wonder;
				if(World.Instance.GetWorldResInfoUI() != null)
				{
					World.Instance.GetWorldResInfoUI().SetMarchInfo(null);
				}
				
				World.Instance.AddWorldRseInfoObj(World.Instance.data, info.wonder, info, true);
			}
		}
	}
	
	private void OnMaxRallyCount(int x,int y,int rallyId, int count, int rallyType)
	{
	}
	
	/// <summary>
	/// target 0 does nothing. Otherwise the label is text 1082, a colon, the alliance in brackets
	/// when there is one, then the name; example: alliance A and name B give text:(A)B. Item 150
	/// goes to ItemSingle with AddTracking as the callback.
	/// </summary>
	private void OnAddTrackingPositon(net_pb.S2CTrackLocal ays)
	{
		if(ays.target == 0)
		{
		}
		else
		{
			string str = string.Empty;
			if(ays.allianceName == string.Empty)
			{
				str = ExlDataMgr.GetText(1082) + ":" + ays.name;
			}
			else
			{
				str = ExlDataMgr.GetText(1082) + ":(" + ays.allianceName + ")" + ays.name;
			}
			ComponentBase comp = OpenUIWindowBase("Prefabs/Items/ItemSingle");
			if(comp == null)
			{
				return;
			}
			ItemSingle item = (ItemSingle)comp;
			item.InitItemSingle(150, AddTracking, ays, str, 0, "Target");
		}
	}
	
	/// <summary>
	/// Tracking target held between AddTracking and AddTracking2 and cleared once the request is
	/// sent.
	/// </summary>
	private net_pb.S2CTrackLocal trackPositionData = new net_pb.S2CTrackLocal();
	
	void AddTracking(object data)
	{
		trackPositionData = (net_pb.S2CTrackLocal)data;
		int track = 0;
		foreach(net_pb.PBItem item in Game.ItemsMgr.ItemAllList)
		{
			
			if(item.item_id == 150)
			{
				track = item.num;
			}
			
		}
		AddTracking2(null);
	}
	
	/// <summary>
	/// Sends the tracking request, clears the stored target and closes the single window.
	/// </summary>
	void AddTracking2(object obj)
	{
		GameSendMsg.C2SAddTracking(trackPositionData.track_role_id, trackPositionData.point, trackPositionData.name, trackPositionData.countryId, trackPositionData.allianceName, trackPositionData.allianceTag);
		trackPositionData = null;
		Instance.CloseUIWindow();
	}
	
	/// <summary>
	/// These land info helpers all use the single-window slot, so each one replaces whatever window
	/// was shown before.
	/// </summary>
	public void WorldWonderViewArmyInfo(net_pb.S2CMarches info)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldWonderViewArmyUI");
		if(comp == null)
		{
			return;
		}
		WorldWonderViewArmyUI uis = (WorldWonderViewArmyUI) comp;
		uis.PlayerReinforcesSuccess(info.marches);
	}

	public void WorldLandWonderInfo(net_pb.S2CWonderInfo info)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandWonderUIInfo");
		if(comp == null)
		{
			return;
		}
		
		WorldLandWonderUI uis = (WorldLandWonderUI) comp;
		uis.Init(info);
		GameDebug.Log("点击奇迹");
	}
	
	public void WorldCityInfoLocal(WorldLandData data)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandCityUIInfo");
		if(comp == null)
		{
			return;
		}
		WorldLandCityUIInfo uis = (WorldLandCityUIInfo) comp;
		uis.InitLocal(data);
	}
	
	public void WorldResInfoLocal(WorldLandData data)
	{	
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandResUIInfo");
		WorldLandResUIInfo uis = (WorldLandResUIInfo) comp;
		uis.Init(data);
	}

	/// <summary>
	/// Shows the hero window 1 s later, after closing all panels. A second call within that second
	/// overwrites Geniusinfo and schedules another run.
	/// </summary>
	public void OpenGetAPowerAreaGenius(net_pb.PBPeculiarMemberInfo info)
	{
		Geniusinfo = info;
		Invoke("OpenGetAPowerAreaGenius2", 1f);
	}

	void OpenGetAPowerAreaGenius2()
	{
		Instance.CloseAllUIPanel();
		ComponentBase wwo = Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaGetAHeroUI");
		if (wwo != null)
		{
			PowerAreaGetAHeroUI ji = (PowerAreaGetAHeroUI)wwo;
			ji.InitCurrentHero(Geniusinfo, null, false);
		}
	}

	/// <summary>
	/// Switches to the world first when in the city; with a panel open, that switch only closes
	/// panels, since num is 0. The camera then moves, and the land at x, y blinks if it has an
	/// object.
	/// </summary>
	public void GotoPositionByUnit(int x , int y)
	{ 

		if(!isInWorld)
		{
			OnSceneChange(null, true);
		}
		World.Instance.GotoPositionByUnit(x,y,false);
		WorldUnit unit = World.TransformUnitToLand(x,y);
		
		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
		WorldLandData data = World.Instance.GetWorldLandData(x, y, false);
		if(data != null && data.worldLandObj != null)
		{
			data.worldLandObj.SetBlinkEffect(x, y);
		}
	}
	
	/// <summary>
	/// The setter calls SetActive only when the value actually changes.
	/// </summary>
	public bool RedEffectActive
	{
		get
		{
			return RedEffect.gameObject.activeSelf;
		}
		set
		{
			if(RedEffect.gameObject.activeSelf != value)
			{
				RedEffect.gameObject.SetActive(value);
			}
		}
	}
	/// <summary>
	/// On each main city data event, re-checks the buffer buttons and the time queue, and refreshes
	/// the mail count once CVBase reaches Arg1 of config 120.
	/// </summary>
	void BuildUpdate()
	{
		JudgeShowBufferBtn();
		JudgeShowTimeQueue();

		if(Game.CityMgr.MainCityInfo != null && Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(120)) && WorldBottomCity.Instance != null)
		{
			WorldBottomCity.Instance.MailCount();
		}
	}
	
	/// <summary>
	/// Buffer buttons appear from CVBase level Arg1 of config 116 upward; int.Parse throws if that
	/// config value is not a number.
	/// </summary>
	private void JudgeShowBufferBtn()
	{
		int BuildValue = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		
		if(BuildValue >= int.Parse(ExlField_GameConfig.GetArg1(116)))
		{
			SetBufferBtn(true);
		}
		else
		{
			SetBufferBtn(false);
		}
	}
	
	public void JudgeShow()
	{
		JudgeShowTimeQueue();
	}
	
	/// <summary>
	/// The time queue is shown from CVBase level Arg3 of config 120 upward.
	/// </summary>
	private void JudgeShowTimeQueue()
	{
		int BuildValue = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		if(BuildValue >= int.Parse(ExlField_GameConfig.GetArg3(120)))
		{
			if(TopRightTimeQueueObj != null)
			{
				TopRightTimeQueueObj.SetActive(true);
			}
		}
		else
		{
			if(TopRightTimeQueueObj != null)
			{
				TopRightTimeQueueObj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Null entries are skipped. Reposition lays the grid out now, and repositionNow asks UIGrid to
	/// lay it out again on its next update.
	/// </summary>
	private void SetBufferBtn(bool temp)
	{
		for(int i = 0; i < BufferBtns.Length; i ++)
		{
			if(BufferBtns[i]!=null)BufferBtns[i].SetActive(temp);
		}
		BufferBtnsGrid.transform.GetComponent<UIGrid>().Reposition();
		BufferBtnsGrid.transform.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void ShowQuestGameObject()
	{
		if(QuestGameObject != null)
		{
			QuestGameObject.SetActive(true);
		}
	}
	#endregion
}
