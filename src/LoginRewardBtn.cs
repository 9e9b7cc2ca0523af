/*
 * Runs the login-reward button in the world UI. Start subscribes Init to the game's login-reward
 * and get-reward responses, then calls Init once. Init decides whether the button is visible and
 * which reward preview to show (item icon, upgrade icon, seven-day art or gold effect). It also
 * sets whether the claim effect, countdown label or guide finger appears, and which local push
 * reminders are scheduled. Update ticks the countdown and, once it runs out, asks the game for
 * fresh reward state. Awake must run first, because it caches the static button and effect
 * references that Init relies on.
 */
using UnityEngine;
using net_pb;

public class LoginRewardBtn : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so the most recently awakened button wins; ShowGetAReward calls Init through
	/// this reference.
	/// </summary>
	private static LoginRewardBtn _instance;
	public static LoginRewardBtn Instance{
		get{
			return _instance;
		}
		set{
			_instance = value;
		}
	}
	
	public GameObject Effectobj;
#region
	public UILabel Timecountdown;
	public UITexture AirIcon;
	private string AirIconStr;
	private string AirUpStr;
	public GameObject AirUp;	
	public GameObject GoldEffect;
	public GameObject SevenDay;
	public GameObject WeakGuideFinger;
	private int itemID;
	private int itemType;
	
	
	
	private bool ShowCountDownLabel;
	/// <summary>
	/// Static copies of gameObject and Effectobj set in Awake; Init and the Judge methods show and
	/// hide through these rather than the instance fields.
	/// </summary>
	private static GameObject ThisLoginRewardBtn;
	private static GameObject ThisEffectobj;
	
	/// <summary>
	/// The collider grows to BigBox only for an item-type preview; JudgeifShowAir resets it to
	/// SmallBox on every refresh.
	/// </summary>
	private Vector3 BigBox = new Vector3(160, 85, 0);
	private Vector3 SmallBox = new Vector3(100, 85, 0);
	/// <summary>
	/// The same key is used for PlayerPrefs and for CacheDataManager, holding the day value of the
	/// last daily popup.
	/// </summary>
	private string SevenDayLogin = "SevenDayLogin";
	#endregion
	
	private bool StartCountDown;
	[HideInInspector] public bool ShowWeakGuide;
	private bool IfShowFinger;
	
	private float CountDown;
	private float WeakGuideCountDown;
	private float AllTime;
	private float ShowTime;
	
	private UIGrid grid;
	
	void Awake()
	{
		_instance = this;
		// float.Parse throws if the config argument is not numeric text.
		AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
		ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
		ThisLoginRewardBtn = gameObject;
		ThisEffectobj = Effectobj;
		// Reading transform.parent assumes the button has a parent; if that parent has no UIGrid,
		// grid stays null and Reposition does nothing.
		grid = gameObject.transform.parent.gameObject.GetComponent<UIGrid>();
	}

	void OnEnable()
	{
		// The countdown is re-read on each activation, and the grid relayout is deferred by 0.2
		// seconds.
		CountDown = Game.LoginRewardMgr.GetCountDown();
		Invoke("Reposition", 0.2f);
	}
	
	/// <summary>
	/// Removes exactly the handlers Start added, so the Game singleton stops calling into a
	/// destroyed button.
	/// </summary>
	void OnDestroy(){
		Singleton<Game>.Instance.LoginRewardResp -= Init;
		Singleton<Game>.Instance.GetLoginRewardResp -= ShowGetAReward;
	}
	
	void Start()
	{
		Singleton<Game>.Instance.LoginRewardResp += Init;
		Singleton<Game>.Instance.GetLoginRewardResp += ShowGetAReward;
		Init();
	}
	
	/// <summary>
	/// The reward payload is ignored; any claim simply triggers a full refresh.
	/// </summary>
	void ShowGetAReward(net_pb.PBReward reward)
	{
		_instance.Init();
	}
	
	/// <summary>
	/// Acts only when HaveMsgCount is exactly 1 and the button should be shown. The stored day
	/// comes from the cache, or from PlayerPrefs when the cache returns -1 (PlayerPrefs gives 0 if
	/// unset), and the cache is then seeded with it. The popup is requested only when today's value
	/// differs, so it appears at most once per day value.
	/// </summary>
	void InitPopWindow()
	{
		if(Game.LoginRewardMgr.HaveMsgCount != 1)
		{
			return;
		}
		if(Game.LoginRewardMgr.GetIfShow())
		{
			int lastdaily=Singleton<CacheDataManager>.Instance.GetCacheIntData(SevenDayLogin);
			if(lastdaily == -1)
			{
				lastdaily= PlayerPrefs.GetInt(SevenDayLogin);
				Singleton<CacheDataManager>.Instance.SaveCacheIntData(SevenDayLogin,lastdaily);
			}
			int day=GetDay();
			if(lastdaily!=day)
			{
				PlayerPrefs.SetInt(SevenDayLogin,day);
				Singleton<CacheDataManager>.Instance.SaveCacheIntData(SevenDayLogin,day);
				// The popup is requested only when UIGuideMgr exists and UIGuideMgr.gettype()
				// returns false; the stored day is updated either way.
				if(UIGuideMgr.Instance != null && !UIGuideMgr.gettype())
				{
					Game.PopupControlMgr.SetPopInfo(new object[]{0});
				}
			}
		}
	}
	
	/// <summary>
	/// Formats server time, keeps the yyMMdd part as an integer, then adds 1. Different calendar
	/// days give different values, and the result is only compared for equality.
	/// </summary>
	int GetDay(){
		string str = Game.FormatTime(Game.GetServerTimeMilliseconds(), "yyMMdd HH:mm:ss");
		string[] dateAndTime = str.Split(' ');
		return int.Parse(dateAndTime[0]) + 1;
	}
	
	void Update()
	{
		if(StartCountDown)
		{
			// For example, with CountDown at 0.3 the label shows 0 until the value drops below
			// zero. It then stops updating, and the request fires once the value passes -0.5.
			CountDown -= RealTime.deltaTime;
			if(ShowCountDownLabel && CountDown >= 0)
			{
				Timecountdown.text = ((int)CountDown).ToSmartTimeFormatString();
			}
			if(CountDown < -0.5f)
			{
				// Clamping the value and clearing StartCountDown make the request fire only once,
				// until Init restarts the countdown.
				CountDown = -0.5f;
				StartCountDown = false;
				++Game.LoginRewardMgr.CanNotGetId;
				Game.S2CLoginReward();
			}
		}
	}
	
	void Reposition()
	{
		if(grid != null)
		{
			grid.Reposition();
			grid.repositionNow = true;
		}
	}
	
	/// <summary>
	/// False always hides the finger. True shows it only when there is no AjustQuest or it has no
	/// guide finger, hiding AjustQuest's finger 0 first; otherwise the finger stays hidden.
	/// </summary>
	public void SetWeakGuide(bool temp)
	{
		if(temp)
		{
			if(AjustQuest.Instance != null)
			{
				if(!AjustQuest.Instance.HaveGuideFinger())
				{
					AjustQuest.Instance.HideThisFinger(0);
				if(WeakGuideFinger != null)
				{
					WeakGuideFinger.SetActive(temp);
				}
				}else{
					if(WeakGuideFinger != null)
					{
						WeakGuideFinger.SetActive(false);
					}
				}
			}else{
				if(WeakGuideFinger != null)
				{
					WeakGuideFinger.SetActive(temp);
				}
			}
		}else{
			if(WeakGuideFinger != null)
			{
				WeakGuideFinger.SetActive(temp);
			}
		}
	}
	
	void Init()
	{
		InitPopWindow();

		// When FristRewardTime is 0, StartCountDown keeps whatever value it already had.
		if(Game.LoginRewardMgr.FristRewardTime  != 0)
		{
			CountDown = Game.LoginRewardMgr.GetCountDown();
			if(CountDown > 0)
			{
				StartCountDown = true;
			}else{
				StartCountDown = false;
			}
		}
		if(Game.LoginRewardMgr.GetIfShow())
		{
			if(ThisLoginRewardBtn != null)
			{
				ThisLoginRewardBtn.SetActive(true);
				if(WorldTopCity.Instance != null)
				{
					WorldTopCity.Instance.SetCityActivityPosition(true);
				}
			}
			// JudgeifShowAir must run before JudgeShowEffect. It resets the label and effect, and
			// sets the itemID that JudgeShowEffect compares with 73.
			JudgeifShowAir();
			JudgeShowEffect();
			JudgeIfWeakGuide();
			SetTipsWhenOffLine();
		}else{
			if(ThisLoginRewardBtn != null)
			{
				ThisLoginRewardBtn.SetActive(false);
			}
			if(WorldTopCity.Instance != null)
			{
				WorldTopCity.Instance.SetCityActivityPosition(false);
			}
		}
	}
	
	/// <summary>
	/// Clears the LoginReward2 to LoginReward7 reminders, then re-adds one for each later reward ID
	/// up to 7 whose Push field is 1, in slot i-2. For example, if ShoudGetRewardID is 3, IDs 4 to
	/// 7 use slots 2 to 5. When the ID is 7 or more, nothing is added.
	/// </summary>
	void SetTipsWhenOffLine(){
		if(LocalPushManager.instance != null){
			LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward2);
			LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward3);
			LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward4);
			LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward5);
			LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward6);
			LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward7);
			if(Game.LoginRewardMgr.GetIfNew()){
				long countDown = 0L;
				for (int i = Game.LoginRewardMgr.ShoudGetRewardID()+1; i <= 7; i++)
				{
					ExlRow row = ExlDataMgr.LoginReward.GetRowById(i);
					bool pushOn = (int)row.GetRowField(ExlField_LoginReward.Push) == 1;
					if(pushOn)
					{
						countDown = Game.LoginRewardMgr.GetCountDownTimeByID(i);
						// In the GetIfNew branch only reminders with a positive countdown are
						// added; the LastRewardDay branch below adds them whatever the countdown.
						if(countDown > 0)
						{
							int messagId = (int)row.GetRowField(ExlField_LoginReward.MessageId);
							LocalPushManager.instance.AddPushMsg(i-2,messagId,countDown,true,string.Empty);
						}
					}
				}
			}else if(Game.LoginRewardMgr.LastRewardDay > 0){
				long countDown = 0L;
				for (int i = Game.LoginRewardMgr.ShoudGetRewardID()+1; i <= 7; i++)
				{
					ExlRow row = ExlDataMgr.LoginReward.GetRowById(i);
					bool pushOn = (int)row.GetRowField(ExlField_LoginReward.Push) == 1;
					if (pushOn)
					{
						countDown = Game.LoginRewardMgr.GetCountDownTimeByID(i);
						int messagId = (int)row.GetRowField(ExlField_LoginReward.MessageId);
						LocalPushManager.instance.AddPushMsg(i-2,messagId,countDown,true,string.Empty);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// In the older mode the effect shows while ShoudGetRewardID is ahead of LastRewardDay and the
	/// preview is not item 73. For example, ID 3 with day 2 shows the effect; ID 3 with day 3 hides
	/// it and shows the countdown, since 3 is less than 7.
	/// </summary>
	void JudgeShowEffect()
	{
		if(Game.LoginRewardMgr.GetIfNew())
		{
			bool temp = Game.LoginRewardMgr.ShowCanGetEffect();
			ThisEffectobj.SetActive(temp);
			if(temp == false && Game.LoginRewardMgr.ShoudGetRewardID() < 8)
			{
				Timecountdown.gameObject.SetActive(true);
				ShowCountDownLabel = true;
			}
		}else{
			if(Game.LoginRewardMgr.ShoudGetRewardID() - Game.LoginRewardMgr.LastRewardDay > 0 && itemID != 73)
			{
				ThisEffectobj.SetActive(true);
			}else{
				ThisEffectobj.SetActive(false);
				if(Game.LoginRewardMgr.LastRewardDay < 7)
				{
					Timecountdown.gameObject.SetActive(true);
					ShowCountDownLabel = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Resets every preview element, then picks the row to preview. The new mode uses
	/// GetShowIconID; the older mode uses ID if it exceeds LastRewardDay, else ID+1 (ID 3 with day
	/// 3 gives row 4). If that row is missing, everything stays reset and itemID keeps its old
	/// value.
	/// </summary>
	void JudgeifShowAir()
	{
		Timecountdown.gameObject.SetActive(false);
		ShowCountDownLabel = false;
		ThisEffectobj.transform.localPosition = Vector3.zero;
		GoldEffect.SetActive(false);
		SevenDay.SetActive(false);
		AirUp.SetActive(false);
		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if(bc != null)
		{
			bc.size = SmallBox;
		}
		int id = Game.LoginRewardMgr.ShoudGetRewardID();
		int day = Game.LoginRewardMgr.LastRewardDay;
		int refreh = 0;
		if(Game.LoginRewardMgr.GetIfNew())
		{
				refreh = Game.LoginRewardMgr.GetShowIconID();
		}else{
			if(id > day)
			{
				refreh = id;
			}else{
				refreh = id + 1;
			}
		}
		ExlRow row = ExlDataMgr.LoginReward.GetRowById(refreh);
		if (row!= null) {
			itemType =(int)row.GetRowField(ExlField_LoginReward.ItemType);
			if(itemType == 1)
			{
				itemID =(int)row.GetRowField(ExlField_LoginReward.ItemId);
				AirIconStr =ExlField_Item.GetItemRes(itemID-1);
				// The texture may not be loaded yet; DownLoadAssetCallback applies it again when
				// an asset with this name arrives.
				AirIcon.mainTexture = GameAssetCache.LoadTexture(AirIconStr,true,true,true,true,true,null,DownLoadAssetCallback);
				if(bc != null)
				{
					bc.size = BigBox;
				}
				AirIcon.gameObject.SetActive(true);
				SevenDay.SetActive(false);
				GoldEffect.SetActive(false);
				ThisEffectobj.SetActive(false);
				ThisEffectobj.transform.localPosition = new Vector3(22, 0, 0);
				Timecountdown.gameObject.SetActive(true);
				Timecountdown.gameObject.transform.localPosition = new Vector3(0, -50, 0);
				ShowCountDownLabel = true;
			}else{
				itemID = (int)row.GetRowField(ExlField_LoginReward.ItemId);
				if(itemID == 73)
				{
					Timecountdown.gameObject.SetActive(false);
					AirIcon.gameObject.SetActive(false);
					SevenDay.SetActive(false);
					GoldEffect.SetActive(true);
				}else{
					// Checks the row before the previewed one. If that row is an item reward,
					// SetAirUp shows its icon and the seven-day art is skipped.
					if(SetAirUp(refreh - 1))
					{
						return;
					}
					Timecountdown.gameObject.transform.localPosition = new Vector3(0,-50,0);
					AirIcon.gameObject.SetActive(false);
					SevenDay.SetActive(true);
					GoldEffect.SetActive(false);	
				}
			}
		}
	}
	
	/// <summary>
	/// Names are compared case-insensitively through ToLower, and one download can refresh both
	/// AirIcon and AirUp.
	/// </summary>
	void DownLoadAssetCallback(string assetName)
	{
		if(string.IsNullOrEmpty(assetName))
		{
			return;
		}
		assetName = assetName.ToLower();
		if(!string.IsNullOrEmpty(AirIconStr) && AirIconStr.ToLower() == assetName)
		{
			AirIcon.mainTexture = GameAssetCache.LoadTexture(AirIconStr,true,true,true,true,true,null,DownLoadAssetCallback);
		}
		if(!string.IsNullOrEmpty(AirUpStr) && AirUpStr.ToLower() == assetName)
		{
			AirUp.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(AirUpStr,true,true,true,true,true,null,DownLoadAssetCallback);
		}
	}
	
	/// <summary>
	/// Returns true only when the row exists with ItemType 1. It overwrites the itemType field, but
	/// itemID keeps the value from the previewed row.
	/// </summary>
	bool SetAirUp(int id)
	{
		ExlRow row = ExlDataMgr.LoginReward.GetRowById(id);
		if(row != null)
		{
			itemType = (int)row.GetRowField(ExlField_LoginReward.ItemType);
			if(itemType == 1)
			{
				SevenDay.SetActive(false);
				GoldEffect.SetActive(false);
				ThisEffectobj.SetActive(false);
				AirUpStr = ExlField_Item.GetItemRes((int)row.GetRowField(ExlField_LoginReward.ItemId));
				AirUp.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(AirUpStr,true,true,true,true,true,null,DownLoadAssetCallback);
				AirUp.SetActive(true);
				AirIcon.gameObject.SetActive(false);
				Timecountdown.gameObject.SetActive(true);
				Timecountdown.gameObject.transform.localPosition = new Vector3(0,-50,0);
				ThisEffectobj.transform.localPosition = new Vector3(10, 0, 0);
				ShowCountDownLabel = true;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The finger is shown only while the button is active and the first reward (ID 1) has not been
	/// claimed, judged by an empty GetRewardList in the new mode or LastRewardDay 0 otherwise.
	/// AjustQuest's fingers are hidden at the same time so that only one guide finger is visible.
	/// </summary>
	void JudgeIfWeakGuide()
	{
		ShowWeakGuide = false;
		if(WeakGuideFinger != null)
		{
			WeakGuideFinger.SetActive(false);
		}
		if(ThisLoginRewardBtn != null && ThisLoginRewardBtn.activeSelf)
		{
			bool temp = false;
			if(Game.LoginRewardMgr.GetIfNew())
			{
				if(Game.LoginRewardMgr.ShoudGetRewardID() == 1 && Game.LoginRewardMgr.GetRewardList.Count == 0)
					temp = true;
			}else{
				if(Game.LoginRewardMgr.ShoudGetRewardID() == 1 && Game.LoginRewardMgr.LastRewardDay == 0)
					temp = true;
			}
			if(temp)
			{
				ShowWeakGuide = true;
				if(AjustQuest.Instance != null)
				{
					AjustQuest.Instance.HideThisFinger(0);
					AjustQuest.Instance.CloseQuestFinger();
				}
				if(WeakGuideFinger != null)
				{
					WeakGuideFinger.SetActive(true);
				}
			}
		}
	}
	
	public void ClickLoginReward()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		// The cast assumes the opened window's component is a LoginRewardNewUI.
		ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/LoginReward/LoginRewardNewUI",0);
		((LoginRewardNewUI)com).InitLoginRewardUI();
	}
}
