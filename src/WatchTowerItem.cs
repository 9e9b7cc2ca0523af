/*
 * Drives one row of the watch tower list, built either from a server watch entry or from pirate
 * animation data. Each Init overload stores its source, sets isNormal to record which source is in
 * use, and picks the icon, description and colour palette from the row type and the tower level.
 * Update runs every frame and advances the progress bar and the remaining-time label. For server
 * entries it first re-fetches the latest copy from Game.MyMarchListMgr. An expired pirate row asks
 * the parent WatchTowerMain to remove an item. OnClick opens the detail panel for whichever source
 * isNormal selects.
 */
using UnityEngine;
using net_pb;
public class WatchTowerItem : MonoBehaviour {
	//Description
	public UILabel Des;
	public UILabel Times;
	//进度条
	public UIProgressBar bar;
	//图标
	private const string GONGJI = "SJ-gongji";
	private const string GONGJIk = "FJ-hongsejiao_01";
	private const string LMJI = "SJ-lianmengjijie";
	private const string ZHENCHA = "SJ-zhencha";
	private const string ZHENCHAk = "FJ-hongsejiao_01";
	private const string YUANZHU = "SJ-ziyuanzhiyuan";
	private const string YUANZHUk = "FJ-lansejiao_01";
	private const string ZJYUANZHU = "SJ-yuanjunzhiyuan";
	private const string ZJANZHUk = "FJ-lansejiao_01";
	private const string ZHUIZONG = "TY-biaozhu";
	private const string ZHUIZONGk = "FJ-lansejiao_01";
	//屏蔽成员名
	public string _OnlyPlayName;
	private GameObject go;
	private WatchTowerDetail detail;
	private string _MonoInfo;
	public UISprite ldIcons;
	public UISprite ldBGK;
	//海盗
	public bool isCome_Pirate = false;
	private S2CWatchInfo watch;
	//海盗动画数据
	private PirateAnimationData pirate;

	public UISprite _changeBgColor;
	public UITexture _changeBg;
	public UISprite _jianTou;
	private double time;
	private double totalTime;
	private float SvTime;
	/// <summary>
	/// A value of 1 picks the red-toned palette in SetChangeColor. Any other value picks the
	/// green-toned one.
	/// </summary>
	private int _changeColor = 1;
	/// <summary>
	/// 1.进攻
	/// 2.援助
	/// 3.侦查
	/// 4.协防
	/// 5.追踪
	/// </summary>
	private int type=-1,level=-1;//用来存储 该创建的UI
	private bool isNormal = true;

	public void OnEnable()
	{

	}

	public void Init(WatchTowerMain main, S2CWatchInfo watch)
	{
		isNormal = true;
		this.watch = watch;
		level = level = Game.CityMgr.GetWatchTowerLevel();
		
		// Watch type 1 takes its row type from the hint's intent, and watch type 2 becomes
		// tracking (5). Any other watch type keeps the previous row type, which is -1 the first
		// time.
		if (watch.type == 1) {
			type = watch.hint.target.intent;
		}else if (watch.type == 2) {
			type = 5;
		}
		string title = string.Empty;
		switch (type) {
		case 1:
			ldIcons.spriteName = GONGJI;
			_changeColor = 1;
			// The two conditions cover every level. Below 6 the text is generic; from 6 on, the
			// march owner is formatted into it.
			if(level<6)
			{
				_OnlyPlayName = ExlDataMgr.GetText(4304);
			}else if(level>5)
			{
				_OnlyPlayName = string.Format(ExlDataMgr.GetText(4305),watch.hint.march.owner);
			}
			break;
		case 2:
			_changeColor = 2;
			ldIcons.spriteName = YUANZHU;
			if(level<6)
			{
				_OnlyPlayName = ExlDataMgr.GetText(4308);
			}else if(level>5)
			{
				_OnlyPlayName = string.Format(ExlDataMgr.GetText(4309),watch.hint.march.owner);
			}
			break;
		case 3:
			_changeColor = 1;
			ldIcons.spriteName = ZHENCHA;
			if(level<6)
			{
				_OnlyPlayName = ExlDataMgr.GetText(4302);
			}else if(level>5)
			{
				_OnlyPlayName = string.Format(ExlDataMgr.GetText(4303),watch.hint.march.owner);
			}
			break;
		case 4:
			_changeColor = 2;
			ldIcons.spriteName = ZJYUANZHU;
			if(level<6)
			{
				_OnlyPlayName = ExlDataMgr.GetText(4306);
			}else if(level>5)
			{
				_OnlyPlayName = string.Format(ExlDataMgr.GetText(4307),watch.hint.march.owner);
			}
			break;
		default:
			break;
		}
		//追踪
		if (type == 5) {	
			_changeColor = 1;
			ldIcons.spriteName = ZHUIZONG;
			// An empty alliance tag gives text 4310 followed by the name. Otherwise the text is
			// text 2201, then "(TAG)", then the name, so tag "ABC" and name "X" yield "…(ABC)X".
			if(watch.track.allianceTag.Length==0){
				_OnlyPlayName = ExlDataMgr.GetText(4310)+watch.track.name;
			}else{
				_OnlyPlayName  = ExlDataMgr.GetText(2201)+"("+watch.track.allianceTag+")"+watch.track.name;
			}
			title = _OnlyPlayName;
		} else {
			string strType = WatchTowerMain.GetTitleText(type);
			title = _OnlyPlayName;
		}
		SetChangeColor();
		Des.text = _OnlyPlayName;
		level = Game.CityMgr.GetWatchTowerLevel();

		// Non-tracking rows below level 6 hide the timer and bar. At level 6 and above these are
		// left as they were. Tracking rows always show them.
		if(type!=5)
		{
			if(level<6)
			{
				Times.gameObject.SetActive(false);
				bar.gameObject.SetActive(false);
			}
		}else
		{
			Times.gameObject.SetActive(true);
			bar.gameObject.SetActive(true);
		}
	}

	//初始化海盗
	public void Init(WatchTowerMain main, PirateAnimationData pirate)
	{
		// Setting this to false makes OnClick send the pirate data. The row is always treated as
		// an attack (type 1).
		isNormal = false;
		this.pirate = pirate;
		
		level = level = Game.CityMgr.GetWatchTowerLevel();
		
		type = 1;
		
		string title = string.Empty;
		ldIcons.spriteName = GONGJI;
		_changeColor = 1;
		
		if(level<6)
		{
			_OnlyPlayName = ExlDataMgr.GetText(4304);
		}else if(level>5)
		{
			_OnlyPlayName = string.Format(ExlDataMgr.GetText(4305),ExlField_PirateData.GetPirateNameByID(ExlField_PirateData.GetPirateID(pirate.PVEInfo.num, pirate.PVEInfo.level)));
		}
		
		string strType = WatchTowerMain.GetTitleText(type);
		title = _OnlyPlayName;
		SetChangeColor();
		Des.text = _OnlyPlayName;
		level = Game.CityMgr.GetWatchTowerLevel();
		
		if(type!=5)
		{
			if(level<6)
			{
				Times.gameObject.SetActive(false);
				bar.gameObject.SetActive(false);
			}
		}
	}
	void Update()
	{
		double currTime = 0;
		double targetTime = 0;
		// Pirate rows count down. The bar shows the elapsed share, (target − remaining) / target.
		// For example, 600 s total with 150 s left gives 0.75 and a label of 150 s. The return
		// keeps pirate rows off the watch path below.
		if (watch == null && pirate!=null) {
			currTime = pirate.GetCountDown ();
			targetTime = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;

			if(currTime < 0)
			{
				WatchTowerMain parent = GetComponentInParent<WatchTowerMain>();
				if(parent != null)
				{
					parent.RemoveWatchTowerItem (null);
				}
			}

			if (currTime < targetTime) {
				float value = (float)((targetTime - currTime) / targetTime);
				if(bar!=null)
				{
					bar.value = value;
				}
				float diffTime = (float)currTime;
				Times.text = DateTimeExtend.ToSmartTimeFormatString((int)diffTime);
			
			}
			return;
		}
		// A row with neither hint nor track data has no times to show.
		if (watch.hint == null && watch.track==null) {
			return;
		}
		// The latest copy is looked up by id and type each frame. If none is found, the stored
		// entry is kept.
		S2CWatchInfo newWatch = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType (watch.id, watch.type);
		if(newWatch != null)
		{
			watch = newWatch;
		}
		// Watch type 1 reads march times; any other type reads track times.
		if (watch.type == 1) {
			currTime = watch.hint.march.currTime;
			targetTime = watch.hint.march.targetTime;
		}else {
			currTime = watch.track.time;
			targetTime = watch.track.totalTime;
		}
		if(type!=5)
		{
			if (level >= 6) {
				if (currTime < targetTime) {
					// Here the bar shows current / target. For example, 30 of 120 gives 0.25 with
					// 90 s shown. Once current reaches target, the bar and label keep their last
					// values.
					float value = (float)(currTime / targetTime);
					if(bar!=null)
					{
						bar.value = value;
					}
					float diffTime = (float)(targetTime - currTime);
					Times.text = DateTimeExtend.ToSmartTimeFormatString((int)diffTime);
					
				}
			}
		}else
		{
			if (currTime < targetTime) {
				float value = (float)(currTime / targetTime);
				if(bar!=null)
				{
					bar.value = value;
				}
				float diffTime = (float)(targetTime - currTime);
				Times.text = DateTimeExtend.ToSmartTimeFormatString((int)diffTime);
				
			}
		}
	}
	
	/// <summary>
	/// Des gets the same green in both palettes. Only the arrow and the two backgrounds change, and
	/// the background sprite keeps partial alpha (121/255).
	/// </summary>
	private void SetChangeColor(){
		if(_changeColor==1){
			Des.color = new Color(160/255f,1f,131/255f,1);
			_changeBgColor.color  = new Color(254/255f,93/255f,93/255f,121/255f);
			_changeBg.color= new Color(242/255f,68/255f,68/255f,68/255f);
			_jianTou.color = new Color(254/255f,93/255f,93/255f,1);
		}else{
			Des.color = new Color(160/255f,1f,131/255f,1);
			_jianTou.color = new Color(160/255f,1f,131/255f,1);
			_changeBg.color = new Color(160/255f,1f,131/255f,1);
			_changeBgColor.color = new Color(160/255f,1f,131/255f,121/255f);
		}
	}
	
	private void OnClick()
	{
		// The panel is opened before the data checks, so it opens even when no data is passed.
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Radar/RadarLevelDiffPanel");
		RadarLevelDiffPanel radarLevelDiffPanel = (RadarLevelDiffPanel) componentBase;
		if (isNormal) {
			if(watch!=null)
			{
				radarLevelDiffPanel.RadarLevelDiffPanelInit(watch,type,Des.text);
			}
		}else{
			if(pirate!=null)
			{
				radarLevelDiffPanel.RadarLevelDiffPanelInit(pirate,type,Des.text);
			}
		}
	}
}

/// <summary>
/// Holds the same id and type pair that Update uses to look up a watch entry.
/// </summary>
public class WatchTowerKey
{
	public long id;
	public int type;
}
public class WatchTowerItemAndObj
{
	public WatchTowerItem WatchTowerItem;
	public GameObject Obj;
}
