/*
 * Drives a purchase/upgrade panel for a carrier: its 3D model, name, stars, six stat bars with
 * bonus overlays, special-attribute texts, price, item costs and a countdown. CvGoldInit is the
 * entry point: it picks new-buy, upgrade or plain-buy mode, resets the bar state and reaches
 * SetInfoShow either directly or through one of the B/A/S tab handlers. SetInfoShow fills the Now,
 * NowAdd and Max fields from table rows through SetQualityNewAttri and SetBarText, then
 * SetValueShowBar turns them into target fractions. Update ticks the countdown each real second,
 * eases every bar toward its target and then lays the bonus overlays on, and also swaps the
 * diagram and slider pages after a delay. ClickBuyBt sends a store purchase, a gold upgrade
 * request or an error message, and then closes the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class CvGoldBuyItem : ComponentBase
{
	public UITexture GafurTexture;
	public UILabel GafurDes;
	public UILabel PremiumLab;
	public GameObject SliderAllObj;
	public GameObject ItemGropObj;
	public CvComItem OneItem;
	public CvComItem TwoItem;
	public CvComItem ThreeItem;
	public UILabel CvNameTex;
	public GameObject CVHeadObj;
	public UISlider ForceSlider;
	public UISlider HpSlider;
	public UISlider ArmorSlider;
	public UISlider SpeedSlider;
	public UISlider TruckSlider;
	public UISlider ExplorationSlider;
	public UIGrid StarGrid;
	public GameObject StarGridItme99;
	/// <summary>
	/// Id of the carrier reached by upgrading, read from the NextCVID column of the current row in
	/// CvGoldInit. It is only reassigned on the upgrade path, so other modes keep whatever value it
	/// held before.
	/// </summary>
	private int _UpCvID;
	/// <summary>
	/// Set by CvGoldInit. It decides whether quality bonuses go into the NowAdd fields or the base
	/// fields, which row SetInfoShow reads, and whether SetBarText turns the bonuses into
	/// differences.
	/// </summary>
	private bool _IsUpGrade;
	/// <summary>
	/// Denominators for the six bar fractions. AllSliderInit zeroes them, and SetInfoShow fills
	/// them from the CVData row's _Z columns only when that row exists.
	/// </summary>
	private float MaxForce;
	private float MaxHp;
	private float MaxArmor;
	private float MaxSpeed;
	private float MaxTruck;
	private float MaxExploration;
	/// <summary>
	/// Base stat values at NormalLevel, plus any quality bonus routed into the base by
	/// SetQualityNewAttri. They are shown as the main numbers and as the main bar fill.
	/// </summary>
	private int NowForce;
	private int NowHp;
	private int NowArmor;
	private int NowSpeed;
	private int NowTruck;
	private int NowExploration;
	/// <summary>
	/// Bonus amounts shown as "+N" labels and as the overlay part of each bar. SetInfoShow resets
	/// them to zero before SetQualityNewAttri adds to them.
	/// </summary>
	private int NowAddForce;
	private int NowAddHp;
	private int NowAddArmor;
	private int NowAddSpeed;
	private int NowAddTruck;
	private int NowAddExploration;
	/// <summary>
	/// Target fractions of the six bars, computed by SetValueShowBar. Update moves each UISlider
	/// toward its target in steps of 0.1.
	/// </summary>
	private float SliderForce;
	private float SliderHp;
	private float SliderArmor;
	private float SliderSpeed;
	private float SliderTruck;
	private float SliderExploration;
	/// <summary>
	/// Overlay fractions, bonus divided by max. Update passes them to AddValue once all six bars
	/// have reached their targets.
	/// </summary>
	private float AddSliderForce;
	private float AddSliderHp;
	private float AddSliderArmor;
	private float AddSliderSpeed;
	private float AddSliderTruck;
	private float AddSliderExploration;
	public UILabel ForceTex;
	public UILabel HpTex;
	public UILabel ArmorTex;
	public UILabel SpeedTex;
	public UILabel TruckTex;
	public UILabel ExplorationTex;
	public UILabel AddForceTex;
	public UILabel AddHpTex;
	public UILabel AddArmorTex;
	public UILabel AddSpeedTex;
	public UILabel AddTruckTex;
	public UILabel AddExplorationTex;
	public UILabel AttributeOneTex;
	public UITexture AttributeOneIcon;
	public UISprite IconQualityBg1;
	public UISprite IconQualityBg2;
	public UILabel AttributeTwoTex1;
	public UITexture AttributeTwoIcon1;
	public UISprite Icon1QualityBg1;
	public UISprite Icon1QualityBg2;
	public UILabel AttributeTwoTex1Value;
	public UILabel AttributeTwoTex2;
	public UITexture AttributeTwoIcon2;
	public UISprite Icon2QualityBg1;
	public UISprite Icon2QualityBg2;
	public UILabel AttributeTwoTex2Value;
	public UILabel AttributeTwoTex3;
	public UILabel AttributeTwoTex3Value;
	public UITexture AttributeTwoIcon3;
	public UISprite Icon3QualityBg1;
	public UISprite Icon3QualityBg2;
	public UILabel BuyCvTex;
	public UILabel BuyCvBtTex;
	public UILabel Gafur1BuyCvBtTex;
	public UILabel GoldFontLa;
	public UILabel GoldNumLa;
	public UISprite GoldIconBg;
	public UIButton BuyAndUp;
	public UILabel TimeCountLa;
	public UILabel TopTitleLa;
	public GameObject DisCountObj;
	public UILabel PriceTitleLa;
	public UILabel NoPriceLa;
	public UILabel PriceLa;
	public CvGoldBuyItemChild CvGoldBuyItemChild;
	public GameObject GafurObj;
	public GameObject OtherObj;
	public UICenterOnChild uiCenterOnChild;
	public AttrDiagramMgr AttrDiagramMgr;
	public CommoObjMgr AttrDiagramMgrObj;
	public CommoObjMgr AttrSliderMgrObj;
	public UITexture AttrDiagramState;
	public UITexture AttrSliderState;
	public UIRadioButton B_RadioBtn;
	public UILabel B_RadioBtnLabel;
	public UIRadioButton A_RadioBtn;
	public UILabel A_RadioBtnLabel;
	public UIRadioButton S_RadioBtn;
	public UILabel S_RadioBtnLabel;
	public GameObject Btns;
	/// <summary>
	/// One flag per bar, set by Update when that bar reaches its target. SetInfoShow clears all six
	/// so the animation runs again. Flag 4 belongs to exploration and flag 5 to force.
	/// </summary>
	private bool flag1;
	private bool flag2;
	private bool flag3;
	private bool flag4;
	private bool flag5;
	private bool flag6;
	/// <summary>
	/// Owned-carrier record from the CV manager, or null when the carrier isn't owned or in new-buy
	/// mode. When present, it supplies the HP, the level and the colour quality used for the
	/// quality row.
	/// </summary>
	private net_pb.S2CAirCraftCarrier _CurInfo;
	/// <summary>
	/// True when CvGoldInit was called for a new buy. That mode takes its remaining time from the
	/// resTime argument, skips the tab handlers and changes how ClickBuyBt behaves.
	/// </summary>
	private bool isNewBuy;
	/// <summary>
	/// Number of the three quality-row boost slots with an id above zero, counted by
	/// SetQualityNewAttri. SetInfoShow reads it afterwards to choose between the single-line and
	/// the multi-row attribute layout.
	/// </summary>
	private int cvSpecialProCount;
	private Texture change_hui_ad;
	private Texture change_lan_ad;
	/// <summary>
	/// Arms the page-swap timer. TweenPositionFinish sets it, and Update clears it after calling
	/// changeItem.
	/// </summary>
	private bool bolChange;
	/// <summary>
	/// Seconds left before the page swap, counted down in Update with RealTime.deltaTime.
	/// </summary>
	private float changeTimes;
	private bool _initActivtying;
	/// <summary>
	/// True while the slider page is the centered child. changeItem uses it to center the other
	/// page.
	/// </summary>
	private bool isSlider;
	/// <summary>
	/// Store product info looked up by NeedGoldID. When it is non-null, its formatted price is
	/// shown and its product id is used at purchase time.
	/// </summary>
	private Product_Pay payItemInfo;
	/// <summary>
	/// Store goods id read from the channel-specific CVData column in SetGoodIdTex. It is the
	/// purchase argument when no product info was found.
	/// </summary>
	private string NeedGoldID;
	/// <summary>
	/// Model helper for type 1 in setShipShowModel. It is created once under the target object and
	/// refreshed on later calls.
	/// </summary>
	private CreateModelHelper _modelHelper;
	private CreateModelHelper _model;
	private GameObject _StarPrefab;
	/// <summary>
	/// Set by SetNeedItem to true when the shown gold price is at most the player's gold.
	/// ClickBuyBt refuses the gold upgrade while it is false.
	/// </summary>
	private bool IsGoldlLack;
	/// <summary>
	/// Together with isCanChange, this lets Update animate the bars. Update clears it once all six
	/// bars are done, so the overlays are added only once per SetInfoShow.
	/// </summary>
	private bool isChange;
	private bool isCanChange;
	public GameObject Gafur1;
	public UIGrid Gafur1Grid;
	public UIScrollView Gafur1ScroView;
	public UILabel Gafur1OneTex;
	public UITexture Gafur1OneIcon;
	public UISprite Gafur1IconQualityBg1;
	public UISprite Gafur1IconQualityBg2;
	private GameObject Gafur1Item;
	/// <summary>
	/// Real-time moment of the next countdown tick. It starts at zero, so the first Update after
	/// enabling ticks immediately.
	/// </summary>
	private float nextCuredTime;
	/// <summary>
	/// Remaining seconds for the offer, set by CvGoldInit and reduced by one per tick in Update.
	/// Reaching zero closes all windows.
	/// </summary>
	private float ResTime;
	/// <summary>
	/// Level used for the base stat lookups. CvGoldInit sets it back to 1, and the upgrade path
	/// replaces it with the owned carrier's level.
	/// </summary>
	private int NormalLevel = 1;
	/// <summary>
	/// Carrier id passed to CvGoldInit. SetQualityNewAttri and SetBarText compare against it to
	/// decide how upgrade bonuses are split and shown.
	/// </summary>
	private int NormalCVId = 1;
	/// <summary>
	/// Carrier ids for the B, A and S tabs. CvGoldInit tests the same three literal values to
	/// decide whether GafurObj or OtherObj is shown.
	/// </summary>
	private int GafurB = 10007;
	private int GafurA = 10011;
	private int GafurS = 10020;
	/// <summary>
	/// Asset paths last requested for each icon. DownLoadAssetCallback compares a finished download
	/// against them and reapplies the texture that matches.
	/// </summary>
	private string _CurrCvIconTexture = string.Empty;
	private string _CurrAttributeOneIcon = string.Empty;
	private string _CurrAttributeTwoIcon1 = string.Empty;
	private string _CurrAttributeTwoIcon2 = string.Empty;
	private string _CurrAttributeTwoIcon3 = string.Empty;
	private string _CurrGafurTexturePath = string.Empty;
	/// <summary>
	/// Tab state used by the click handlers to show buttons or descriptions: -1 in plain-buy mode,
	/// 1 when upgrading to the A id, 2 for any other upgrade target.
	/// </summary>
	private int IsHaveGafur = -1;
	/// <summary>
	/// Pool of six star sprites under StarGrid. It is filled on demand by GetFreeStar and reused by
	/// toggling active state.
	/// </summary>
	private UISprite[] _StarGridChilds = new UISprite[6];
	private string GafurTextureBPath = "Textures/NewCommonIcons/FF-hangmu_01";
	private string GafurTextureAPath = "Textures/NewCommonIcons/FF-hangmu_02";
	private string GafurTextureSPath = "Textures/NewCommonIcons/FF-hangmu_03";
	/// <summary>
	/// Pool of reward entries under Gafur1Grid. GetFreeGafur1Item fills it, and SetGafur1
	/// deactivates every entry before reusing them.
	/// </summary>
	private List<Paypackage_info> totalinfoList = new List<Paypackage_info>();
	private string timeRes = "00:00:00";
	/// <summary>
	/// Countdown tick interval in real seconds.
	/// </summary>
	private float delayCuredTime = 1f;

	/// <summary>
	/// Subscribes to the end of centering, which drives the page-state textures and the swap timer.
	/// It also repositions the buttons each time the panel is enabled.
	/// </summary>
	private void OnEnable()
	{
		this.uiCenterOnChild.onFinished += this.OnDragFinished;
		this.SetBtnPosition();
	}

	/// <summary>
	/// Removes the subscription added in OnEnable so that a disabled panel no longer reacts to
	/// centering.
	/// </summary>
	private void OnDisable()
	{
		this.uiCenterOnChild.onFinished -= this.OnDragFinished;
	}

	/// <summary>
	/// Shows the button group and places it by aspect ratio. For example, 1920/1080 gives about
	/// 1.78, which is at least 1.6, so the buttons go to y -950; 1024/768 gives about 1.33, so they
	/// go to -790.
	/// </summary>
	private void SetBtnPosition()
	{
		this.Btns.SetActive(true);
		if (Screen.height / (float)Screen.width >= 1.6f)
		{
			this.Btns.transform.localPosition = new Vector3(0f, -950f, 0f);
		}
		else
		{
			this.Btns.transform.localPosition = new Vector3(0f, -790f, 0f);
		}
	}

	/// <summary>
	/// Shows or hides the attribute diagram object, but does nothing while this component's own
	/// game object is inactive.
	/// </summary>
	private void windowsOpen(bool isOpen)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (!isOpen)
		{
			this.AttrDiagramMgr.gameObject.SetActive(false);
		}
		else
		{
			this.AttrDiagramMgr.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Loads the two page-state textures once; the null checks keep repeated Awake calls from
	/// reloading them. OnDragFinished assigns them to the two state indicators.
	/// </summary>
	private void Awake()
	{
		if (this.change_hui_ad == null)
		{
			this.change_hui_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui", true, true, true, true, true, null, null);
		}
		if (this.change_lan_ad == null)
		{
			this.change_lan_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan", true, true, true, true, true, null, null);
		}
	}

	/// <summary>
	/// Runs when UICenterOnChild finishes centering. It reads the CenterOnId of the centered child,
	/// which SetInfoShow set to 1 for the diagram page and 2 for the slider page.
	/// </summary>
	private void OnDragFinished()
	{
		CommoObjMgr centerObj = this.uiCenterOnChild.centeredObject.GetComponent<CommoObjMgr>();
		// A centered child without CommoObjMgr is ignored and leaves the indicators and the timer
		// unchanged.
		if (centerObj == null)
		{
			return;
		}
		int centerOnId = centerObj.CenterOnId;
		// Id 1 means the diagram page is centered: its indicator gets one texture and isSlider
		// becomes false. Id 2 does the reverse. Any other id keeps the textures but still re-arms
		// the timer below.
		if (centerOnId == 1)
		{
			this.AttrDiagramState.mainTexture = this.change_lan_ad;
			this.AttrSliderState.mainTexture = this.change_hui_ad;
			this.isSlider = false;
		}
		else if (centerOnId == 2)
		{
			this.AttrDiagramState.mainTexture = this.change_hui_ad;
			this.AttrSliderState.mainTexture = this.change_lan_ad;
			this.isSlider = true;
		}
		this.TweenPositionFinish();
	}

	/// <summary>
	/// Arms the swap timer: Update counts five real seconds down and then calls changeItem. Calling
	/// this again before the timer expires restarts the full five seconds.
	/// </summary>
	private void TweenPositionFinish()
	{
		this.changeTimes = 5f;
		this.bolChange = true;
	}

	/// <summary>
	/// Centers whichever page isn't current, using the isSlider value from the last OnDragFinished.
	/// </summary>
	private void changeItem()
	{
		if (this.isSlider)
		{
			this.uiCenterOnChild.CenterOn(this.AttrDiagramMgrObj.transform);
		}
		else
		{
			this.uiCenterOnChild.CenterOn(this.AttrSliderMgrObj.transform);
		}
	}

	/// <summary>
	/// Fills all stat state for one carrier and restarts the bar animation. The order matters: base
	/// values and zeroed bonuses must exist before SetQualityNewAttri adds to them, SetBarText must
	/// run before SetValueShowBar because it can rewrite the bonuses, and cvSpecialProCount must be
	/// computed before the attribute layout is chosen.
	/// </summary>
	public void SetInfoShow(int curCVInfoId, int upCVInfoId)
	{
		this.flag1 = false;
		this.flag2 = false;
		this.flag3 = false;
		this.flag4 = false;
		this.flag5 = false;
		this.flag6 = false;
		ExlRow cvRow = null;
		// In upgrade mode the max values and diagram come from the upgrade target, except when the
		// current id equals the B id. The base values below always come from curCVInfoId.
		if (this._IsUpGrade)
		{
			if (curCVInfoId == this.GafurB)
			{
				cvRow = ExlDataMgr.CVData.GetRowById(curCVInfoId);
				this.AttrDiagramMgr.Init(6, 76);
				this.AttrDiagramMgr.SetDiagram(1, curCVInfoId);
			}
			else
			{
				cvRow = ExlDataMgr.CVData.GetRowById(upCVInfoId);
				this.AttrDiagramMgr.Init(6, 76);
				this.AttrDiagramMgr.SetDiagram(1, upCVInfoId);
			}
		}
		else
		{
			cvRow = ExlDataMgr.CVData.GetRowById(curCVInfoId);
			this.AttrDiagramMgr.Init(6, 76);
			this.AttrDiagramMgr.SetDiagram(1, curCVInfoId);
		}
		if (cvRow != null)
		{
			// MaxHp goes through a string parse of the CV_HP_Z column, while the other maxima
			// below are cast directly.
			this.MaxHp = int.Parse(cvRow.GetRowField(ExlField_CVData.CV_HP_Z).ToString());
		}
		// An owned carrier's HP comes from the CV manager. Otherwise HP is taken from the table at
		// NormalLevel, like the other five stats.
		if (this._CurInfo == null)
		{
			this.NowHp = ExlField_CVData.GetHpRealValue(curCVInfoId, this.NormalLevel);
		}
		else
		{
			this.NowHp = Game.CVMgr.GetCVHpByCvId(this._CurInfo);
		}
		this.NowArmor = ExlField_CVData.GetDefRealValue(curCVInfoId, this.NormalLevel);
		this.NowSpeed = ExlField_CVData.GetSpeedRealValue(curCVInfoId, this.NormalLevel);
		this.NowForce = ExlField_CVData.GetCommandRealValue(curCVInfoId, this.NormalLevel);
		this.NowTruck = ExlField_CVData.GetLoadRealValue(curCVInfoId, this.NormalLevel);
		this.NowExploration = ExlField_CVData.GetGatherRealValue(curCVInfoId, this.NormalLevel);
		// All six bonuses start at zero so the quality row added next is the only source of "+N"
		// values.
		this.NowAddHp = this.NowAddArmor = this.NowAddSpeed = this.NowAddForce = this.NowAddTruck = this.NowAddExploration = 0;
		// A carrier that isn't owned uses colour quality 1 for its quality row.
		if (this._CurInfo == null)
		{
			this.SetQualityNewAttri(curCVInfoId, 1, this._IsUpGrade);
		}
		else
		{
			this.SetQualityNewAttri(curCVInfoId, this._CurInfo.colorQuality, this._IsUpGrade);
		}
		if (cvRow != null)
		{
			this.MaxArmor = (int)cvRow.GetRowField(ExlField_CVData.CVDef_Z);
		}
		if (cvRow != null)
		{
			this.MaxSpeed = (int)cvRow.GetRowField(ExlField_CVData.Speed_Z);
		}
		if (cvRow != null)
		{
			this.MaxForce = (int)cvRow.GetRowField(ExlField_CVData.Command_Z);
		}
		if (cvRow != null)
		{
			this.MaxTruck = (int)cvRow.GetRowField(ExlField_CVData.Cargo_Z);
		}
		if (cvRow != null)
		{
			this.MaxExploration = (int)cvRow.GetRowField(ExlField_CVData.Gather_Z);
		}
		// Both flags must be true for Update to animate the bars; isChange is cleared again when
		// the animation ends.
		this.isChange = true;
		this.isCanChange = true;
		this.SetBarText(curCVInfoId);
		this.SetValueShowBar();
		// Tags the two pages with the ids that OnDragFinished later reads back.
		this.AttrDiagramMgrObj.InitCenterOnIndex(1);
		this.AttrSliderMgrObj.InitCenterOnIndex(2);
		this.uiCenterOnChild.transform.parent.GetComponent<UIPanel>().Refresh();
		int colorQuality = (this._CurInfo == null) ? 1 : this._CurInfo.colorQuality;
		// Layout choice: upgrading with the B id uses the single-line label, any other upgrade and
		// new buys use the multi-row block, and the plain view picks by boost count, single-line
		// for one boost or fewer.
		if (this._IsUpGrade)
		{
			if (curCVInfoId == this.GafurB)
			{
				// The layout is chosen here by its own branch, while attCount decides inside
				// SetSpecialProile whether the single-line text or the row texts get written.
				this.SetSpecialProile(cvRow, curCVInfoId, colorQuality, this.cvSpecialProCount);
				this.AttributeTwoTex1.gameObject.SetActive(false);
				this.AttributeOneTex.gameObject.SetActive(true);
			}
			else
			{
				this.SetSpecialProile(cvRow, upCVInfoId, colorQuality, this.cvSpecialProCount);
				this.AttributeTwoTex1.gameObject.SetActive(true);
				this.AttributeOneTex.gameObject.SetActive(false);
			}
			this.RefreshCVSkillIcon_QualifyColor(cvRow);
		}
		else if (this.isNewBuy)
		{
			this.AttributeTwoTex1.gameObject.SetActive(true);
			this.AttributeOneTex.gameObject.SetActive(false);
			this.SetSpecialProile(cvRow, curCVInfoId, 1, this.cvSpecialProCount);
			this.RefreshCVSkillIcon_QualifyColor(cvRow);
		}
		else
		{
			if (this.cvSpecialProCount <= 1)
			{
				this.AttributeOneTex.gameObject.SetActive(true);
				this.AttributeTwoTex1.gameObject.SetActive(false);
			}
			else
			{
				this.AttributeOneTex.gameObject.SetActive(false);
				this.AttributeTwoTex1.gameObject.SetActive(true);
			}
			this.SetSpecialProile(cvRow, curCVInfoId, colorQuality, this.cvSpecialProCount);
			this.RefreshCVSkillIcon_QualifyColor(cvRow);
		}
	}

	/// <summary>
	/// Loads the three special-attribute icons and their quality backgrounds from the CV row. The
	/// single icon and the first of the three share the Special_Icon_1 path and the IconQuality_1
	/// value. Each load registers DownLoadAssetCallback so a texture that arrives later is
	/// reapplied.
	/// </summary>
	private void RefreshCVSkillIcon_QualifyColor(ExlRow CvRow)
	{
		this._CurrAttributeOneIcon = CvRow.GetRowField(ExlField_CVData.Special_Icon_1).ToString();
		this.AttributeOneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeOneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.Gafur1OneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeOneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this._CurrAttributeTwoIcon1 = CvRow.GetRowField(ExlField_CVData.Special_Icon_1).ToString();
		this.AttributeTwoIcon1.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeTwoIcon1, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this._CurrAttributeTwoIcon2 = CvRow.GetRowField(ExlField_CVData.Special_Icon_2).ToString();
		this.AttributeTwoIcon2.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeTwoIcon2, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this._CurrAttributeTwoIcon3 = CvRow.GetRowField(ExlField_CVData.Special_Icon_3).ToString();
		this.AttributeTwoIcon3.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeTwoIcon3, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		// A quality value sets both the background tint and the frame sprite name, for the
		// single-line view and for the Gafur1 list view alike.
		int oneQuality = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_1);
		this.IconQualityBg1.color = GameAssetCache.GetQualityTipBgColor(oneQuality);
		this.IconQualityBg2.spriteName = GameAssetCache.GetZhuangbeiQualityBg(oneQuality);
		this.Gafur1IconQualityBg1.color = GameAssetCache.GetQualityTipBgColor(oneQuality);
		this.Gafur1IconQualityBg2.spriteName = GameAssetCache.GetZhuangbeiQualityBg(oneQuality);
		int twoQuality1 = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_1);
		this.Icon1QualityBg1.color = GameAssetCache.GetQualityTipBgColor(twoQuality1);
		this.Icon1QualityBg2.spriteName = GameAssetCache.GetZhuangbeiQualityBg(twoQuality1);
		int twoQuality2 = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_2);
		this.Icon2QualityBg1.color = GameAssetCache.GetQualityTipBgColor(twoQuality2);
		this.Icon2QualityBg2.spriteName = GameAssetCache.GetZhuangbeiQualityBg(twoQuality2);
		int twoQuality3 = (int)CvRow.GetRowField(ExlField_CVData.IconQuality_3);
		this.Icon3QualityBg1.color = GameAssetCache.GetQualityTipBgColor(twoQuality3);
		this.Icon3QualityBg2.spriteName = GameAssetCache.GetZhuangbeiQualityBg(twoQuality3);
	}

	/// <summary>
	/// Adds val to one stat chosen by attribute id: 2 armor, 4 speed, 5 truck, 11 force, 12
	/// exploration. Any other id, HP included, changes nothing. isAddValue picks the bonus field
	/// over the base field; for example (4, 30, true) raises NowAddSpeed by 30.
	/// </summary>
	private void AddQualityValueByAttId(int attributeId, int val, bool isAddValue)
	{
		switch (attributeId)
		{
		case 2:
			if (!isAddValue)
			{
				this.NowArmor += val;
			}
			else
			{
				this.NowAddArmor += val;
			}
			break;
		case 4:
			if (!isAddValue)
			{
				this.NowSpeed += val;
			}
			else
			{
				this.NowAddSpeed += val;
			}
			break;
		case 5:
			if (!isAddValue)
			{
				this.NowTruck += val;
			}
			else
			{
				this.NowAddTruck += val;
			}
			break;
		case 11:
			if (!isAddValue)
			{
				this.NowForce += val;
			}
			else
			{
				this.NowAddForce += val;
			}
			break;
		case 12:
			if (!isAddValue)
			{
				this.NowExploration += val;
			}
			else
			{
				this.NowAddExploration += val;
			}
			break;
		}
	}

	/// <summary>
	/// Applies the quality row for (infoId, colorQuality) to the stat fields and counts its special
	/// boosts. Without a row, the count stays 0 and no stat changes. The flat _Z columns go into
	/// the bonus fields when upgrading and into the base fields otherwise. For example, with
	/// CVDef_Z at 50 while upgrading, NowAddArmor rises by 50.
	/// </summary>
	private void SetQualityNewAttri(int infoId, int colorQuality, bool isUpGrade)
	{
		this.cvSpecialProCount = 0;
		ExlRow qualityRow = ExlField_CVQualityNew.GetQualityRow(infoId, colorQuality);
		if (qualityRow == null)
		{
			return;
		}
		if (isUpGrade)
		{
			this.NowAddArmor += (int)qualityRow.GetRowField(ExlField_CVQualityNew.CVDef_Z);
		}
		else
		{
			this.NowArmor += (int)qualityRow.GetRowField(ExlField_CVQualityNew.CVDef_Z);
		}
		if (isUpGrade)
		{
			this.NowAddSpeed += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Speed_Z);
		}
		else
		{
			this.NowSpeed += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Speed_Z);
		}
		if (isUpGrade)
		{
			this.NowAddForce += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Command_Z);
		}
		else
		{
			this.NowForce += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Command_Z);
		}
		if (isUpGrade)
		{
			this.NowAddTruck += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Cargo_Z);
		}
		else
		{
			this.NowTruck += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Cargo_Z);
		}
		if (isUpGrade)
		{
			this.NowAddExploration += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Gather_Z);
		}
		else
		{
			this.NowExploration += (int)qualityRow.GetRowField(ExlField_CVQualityNew.Gather_Z);
		}
		// Each of the three slots with a boost id above zero adds one to cvSpecialProCount, even
		// when its RoleBoosts row is missing or its value isn't applied.
		int boostId1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
		if (boostId1 > 0)
		{
			this.cvSpecialProCount++;
			ExlRow boostRow1 = ExlDataMgr.RoleBoosts.GetRowById(boostId1);
			int attributeId1 = 0;
			int battleType1 = 0;
			int valueType1 = 0;
			// A missing boost row leaves battle type 0, which fails the check below, so the slot's
			// value is skipped.
			if (boostRow1 != null)
			{
				attributeId1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			// Only battle types 4 and 6 with a value type other than 1 change stats. Value type 1
			// is displayed as a percentage by returnValue and is never added here.
			if (battleType1 == 4 || battleType1 == 6)
			{
				if (valueType1 != 1)
				{
					int boostValue1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
					// Routing: outside an upgrade the value is a bonus. In an upgrade of the
					// carrier passed to CvGoldInit it goes into the base, which SetBarText then
					// subtracts from the bonuses. For any other upgrade id it is a bonus.
					if (!isUpGrade)
					{
						this.AddQualityValueByAttId(attributeId1, boostValue1, true);
					}
					else if (infoId == this.NormalCVId)
					{
						this.AddQualityValueByAttId(attributeId1, boostValue1, false);
					}
					else
					{
						this.AddQualityValueByAttId(attributeId1, boostValue1, true);
					}
				}
			}
		}
		int boostId2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
		if (boostId2 > 0)
		{
			this.cvSpecialProCount++;
			ExlRow boostRow2 = ExlDataMgr.RoleBoosts.GetRowById(boostId2);
			int attributeId2 = 0;
			int battleType2 = 0;
			int valueType2 = 0;
			if (boostRow2 != null)
			{
				attributeId2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			if (battleType2 == 4 || battleType2 == 6)
			{
				if (valueType2 != 1)
				{
					int boostValue2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
					if (!isUpGrade)
					{
						this.AddQualityValueByAttId(attributeId2, boostValue2, true);
					}
					else if (infoId == this.NormalCVId)
					{
						this.AddQualityValueByAttId(attributeId2, boostValue2, false);
					}
					else
					{
						this.AddQualityValueByAttId(attributeId2, boostValue2, true);
					}
				}
			}
		}
		int boostId3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
		if (boostId3 > 0)
		{
			this.cvSpecialProCount++;
			ExlRow boostRow3 = ExlDataMgr.RoleBoosts.GetRowById(boostId3);
			int attributeId3 = 0;
			int battleType3 = 0;
			int valueType3 = 0;
			if (boostRow3 != null)
			{
				attributeId3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			if (battleType3 == 4 || battleType3 == 6)
			{
				if (valueType3 != 1)
				{
					int boostValue3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
					if (!isUpGrade)
					{
						this.AddQualityValueByAttId(attributeId3, boostValue3, true);
					}
					else if (infoId == this.NormalCVId)
					{
						this.AddQualityValueByAttId(attributeId3, boostValue3, false);
					}
					else
					{
						this.AddQualityValueByAttId(attributeId3, boostValue3, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides all six "+N" labels so that only the bonuses SetBarText finds positive become visible
	/// again. CvGoldInit calls it first.
	/// </summary>
	private void SetAddTextActive()
	{
		if (this.AddForceTex.gameObject.activeSelf)
		{
			this.AddForceTex.gameObject.SetActive(false);
		}
		if (this.AddHpTex.gameObject.activeSelf)
		{
			this.AddHpTex.gameObject.SetActive(false);
		}
		if (this.AddArmorTex.gameObject.activeSelf)
		{
			this.AddArmorTex.gameObject.SetActive(false);
		}
		if (this.AddSpeedTex.gameObject.activeSelf)
		{
			this.AddSpeedTex.gameObject.SetActive(false);
		}
		if (this.AddTruckTex.gameObject.activeSelf)
		{
			this.AddTruckTex.gameObject.SetActive(false);
		}
		if (this.AddExplorationTex.gameObject.activeSelf)
		{
			this.AddExplorationTex.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resets every bar value, maximum and fraction to zero so a new CvGoldInit doesn't animate
	/// from the previous carrier's state.
	/// </summary>
	private void AllSliderInit()
	{
		this.ForceSlider.value = 0f;
		this.HpSlider.value = 0f;
		this.ArmorSlider.value = 0f;
		this.SpeedSlider.value = 0f;
		this.TruckSlider.value = 0f;
		this.ExplorationSlider.value = 0f;
		this.MaxForce = 0f;
		this.MaxHp = 0f;
		this.MaxArmor = 0f;
		this.MaxSpeed = 0f;
		this.MaxTruck = 0f;
		this.MaxExploration = 0f;
		this.SliderForce = 0f;
		this.SliderHp = 0f;
		this.SliderArmor = 0f;
		this.SliderSpeed = 0f;
		this.SliderTruck = 0f;
		this.SliderExploration = 0f;
		this.AddSliderForce = 0f;
		this.AddSliderHp = 0f;
		this.AddSliderArmor = 0f;
		this.AddSliderSpeed = 0f;
		this.AddSliderTruck = 0f;
		this.AddSliderExploration = 0f;
	}

	/// <summary>
	/// Entry point. CvId is the carrier shown, IsUpGrade selects upgrade mode, _isNewBuy selects
	/// new-buy mode, and resTime is used only in new-buy mode. Outside new-buy mode the stats come
	/// from a tab handler, so IsHaveGafur must be set before that handler is called.
	/// </summary>
	public void CvGoldInit(int CvId = 0, bool IsUpGrade = false, bool _isNewBuy = false, int resTime = 0)
	{
		this.SetAddTextActive();
		this._IsUpGrade = IsUpGrade;
		this.NormalCVId = CvId;
		this.BuyAndUp.enabled = true;
		this.SetGoldBtColor(true);
		this.NormalLevel = 1;
		// The same three literal ids as GafurB, GafurA and GafurS decide which of the two content
		// roots is visible.
		bool isGafur = CvId == 10007 || CvId == 10011 || CvId == 10020;
		if (this.GafurObj != null)
		{
			this.GafurObj.SetActive(isGafur);
		}
		if (this.OtherObj != null)
		{
			this.OtherObj.SetActive(!isGafur);
		}
		this.isNewBuy = _isNewBuy;
		// The countdown comes from the CV manager's buy time or upgrade time, or from the argument
		// for a new buy.
		if (!_isNewBuy)
		{
			if (!IsUpGrade)
			{
				this.ResTime = Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime;
			}
			else
			{
				this.ResTime = Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime;
			}
		}
		else
		{
			this.ResTime = resTime;
		}
		this.AllSliderInit();
		// cvRow first points at CvId's row. The upgrade path redirects it to the upgrade target,
		// and the code at the end uses it for the model, name and stars.
		ExlRow cvRow = null;
		cvRow = ExlDataMgr.CVData.GetRowById(this.NormalCVId);
		if (!_isNewBuy)
		{
			this.TopTitleLa.gameObject.SetActive(true);
			this._CurInfo = Game.CVMgr.GetCVInfo(CvId);
			if (this.TopTitleLa != null)
			{
				this.TopTitleLa.text = ExlDataMgr.GetText(10400);
				this.TopTitleLa.leftAnchor.target = this.StarGridItme99.transform;
				this.TopTitleLa.leftAnchor.absolute = 0;
				this.TopTitleLa.rightAnchor.target = this.StarGridItme99.transform;
				this.TopTitleLa.rightAnchor.absolute = 390;
			}
			this.CvGoldBuyItemChild.Init(1);
			if (this._IsUpGrade)
			{
				this.SliderAllObj.transform.localPosition = new Vector3(-58f, this.SliderAllObj.transform.localPosition.y, this.SliderAllObj.transform.localPosition.z);
				// When the carrier isn't owned, DeleC is called on the buy window with this id,
				// and 10007 is replaced with 10011 before the next-id lookup, so the upgrade
				// target is read from the 10011 row.
				if (this._CurInfo == null)
				{
					if (WorldUIMainCVBuy.Instance != null)
					{
						WorldUIMainCVBuy.Instance.DeleC(CvId);
					}
					if (CvId == 10007)
					{
						CvId = 10011;
					}
				}
				if (this._CurInfo != null)
				{
					this.NormalLevel = this._CurInfo.level;
				}
				ExlRow curRow = ExlDataMgr.CVData.GetRowById(CvId);
				if (curRow != null)
				{
					this._UpCvID = (int)curRow.GetRowField(ExlField_CVData.NextCVID);
				}
				if (this.TopTitleLa != null)
				{
					if (this._UpCvID == 10011)
					{
						this.TopTitleLa.text = ExlDataMgr.GetText(10401);
					}
					else
					{
						this.TopTitleLa.text = ExlDataMgr.GetText(10463);
					}
				}
				cvRow = ExlDataMgr.CVData.GetRowById(this._UpCvID);
				// BuyType 1 is the gold upgrade, which shows a gold price and item costs. Any
				// other type shows a store price and hides the item group.
				if (Game.CVMgr.GoldCvStrctInfoC.BuyType == 1)
				{
					// The discount is a multiplier from config 103; 1 means no discount.
					float discount = float.Parse(ExlField_GameConfig.GetArg1(103).ToString());
					// With UpdataCount 2 and a multiplier other than 1, the gold label shows the
					// already reduced price, for example 1200 * 0.5 = "600". Otherwise the full
					// price is shown, with the discount block filled when the multiplier isn't 1.
					if (Game.CVMgr.GoldCvStrctInfoC.UpdataCount != 2)
					{
						if (discount != 1f)
						{
							if (cvRow != null)
							{
								this.SetGoldBtInfo(cvRow.GetRowField(ExlField_CVData.GoldPrice).ToString(), false);
							}
							if (cvRow != null)
							{
								this.SetDisCountInfo(int.Parse(cvRow.GetRowField(ExlField_CVData.GoldPrice).ToString()));
							}
						}
						else if (cvRow != null)
						{
							this.SetGoldBtInfo(cvRow.GetRowField(ExlField_CVData.GoldPrice).ToString(), false);
						}
					}
					else if (discount != 1f)
					{
						if (cvRow != null)
						{
							float goldPrice = float.Parse(cvRow.GetRowField(ExlField_CVData.GoldPrice).ToString());
							this.SetGoldBtInfo((goldPrice * discount).ToString(), false);
						}
					}
					else if (cvRow != null)
					{
						this.SetGoldBtInfo(cvRow.GetRowField(ExlField_CVData.GoldPrice).ToString(), false);
					}
					// Must run after SetGoldBtInfo, because it parses GoldNumLa to compare the
					// price with the player's gold.
					this.SetNeedItem(cvRow);
				}
				else
				{
					this.SetBuyCvAnr();
					this.SetGoodIdTex(this._UpCvID);
				}
				// IsHaveGafur is set before the tab handler runs, since each handler reads it to
				// decide which buttons and descriptions to show.
				if (this._UpCvID == this.GafurA)
				{
					this.IsHaveGafur = 1;
					this.OnClick_A_CV();
				}
				else
				{
					this.IsHaveGafur = 2;
					this.OnClick_S_CV();
				}
			}
			else
			{
				// Plain buy opens on the B tab, which calls SetInfoShow for the B id no matter
				// which CvId was passed.
				this.IsHaveGafur = -1;
				this.OnClick_B_CV();
				this.SliderAllObj.transform.localPosition = new Vector3(-15f, this.SliderAllObj.transform.localPosition.y, this.SliderAllObj.transform.localPosition.z);
				this.SetGoodIdTex(this.NormalCVId);
			}
		}
		else
		{
			// New buy skips the tabs and calls SetInfoShow directly with NormalCVId. Not being
			// upgrade mode, it reads NormalCVId's own row.
			this.GafurTexture.gameObject.SetActive(false);
			this.TopTitleLa.gameObject.SetActive(false);
			this._CurInfo = null;
			this.CvGoldBuyItemChild.Init(2);
			if (this.TopTitleLa != null)
			{
				this.TopTitleLa.text = ExlDataMgr.GetText(2000381);
				this.TopTitleLa.leftAnchor.target = this.StarGridItme99.transform;
				this.TopTitleLa.leftAnchor.absolute = 0;
				this.TopTitleLa.rightAnchor.target = this.StarGridItme99.transform;
				this.TopTitleLa.rightAnchor.absolute = 470;
			}
			this.SliderAllObj.transform.localPosition = new Vector3(-15f, this.SliderAllObj.transform.localPosition.y, this.SliderAllObj.transform.localPosition.z);
			this.SetBuyCvAnr();
			this.SetGoodIdTex(this.NormalCVId);
			this.SetInfoShow(this.NormalCVId, this._UpCvID);
		}
		// Runs after the tab handlers, so the name and stars end on cvRow's values, the upgrade
		// target or CvId, even when a tab showed another carrier.
		if (cvRow != null)
		{
			this._CurrCvIconTexture = cvRow.GetRowField(ExlField_CVData.BodyRes).ToString();
			this.setShipShowModel(this._CurrCvIconTexture, this.CVHeadObj, 1);
			this.CvNameTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVName).ToString());
			this.SetStarByQualityOld((int)cvRow.GetRowField(ExlField_CVData.CVQuality_New));
		}
	}

	/// <summary>
	/// Creates a CreateModelHelper under CVObj the first time it is needed, then refreshes it with
	/// strResId. Type 1 uses _modelHelper and other types use _model, so each keeps one helper.
	/// </summary>
	private void setShipShowModel(string strResId, GameObject CVObj, int type = 0)
	{
		if (type == 1)
		{
			if (this._modelHelper == null)
			{
				GameObject helperPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true, null) as GameObject;
				GameObject helperObj = NGUITools.AddChild(CVObj, helperPrefab);
				this._modelHelper = helperObj.GetComponent<CreateModelHelper>();
			}
			this._modelHelper.CreateOrRefresh(strResId);
		}
		else
		{
			if (this._model == null)
			{
				GameObject modelPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true, null) as GameObject;
				GameObject modelObj = NGUITools.AddChild(CVObj, modelPrefab);
				this._model = modelObj.GetComponent<CreateModelHelper>();
			}
			this._model.CreateOrRefresh(strResId);
		}
		// The model holder is visible only while the Gafur content root is hidden, whatever CVObj
		// was passed.
		this.CVHeadObj.SetActive(!this.GafurObj.activeSelf);
	}

	/// <summary>
	/// Reapplies any texture whose requested path matches the finished asset, compared
	/// case-insensitively. Several checks can match the same asset, as the single icon and the
	/// first of the three share a path, and each match is reloaded.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return;
		}
		assetName = assetName.ToLower();
		if (this._CurrAttributeOneIcon.ToLower() == assetName)
		{
			this.AttributeOneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeOneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
			this.Gafur1OneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeOneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
		if (this._CurrAttributeTwoIcon1.ToLower() == assetName)
		{
			this.AttributeTwoIcon1.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeTwoIcon1, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
		if (this._CurrAttributeTwoIcon2.ToLower() == assetName)
		{
			this.AttributeTwoIcon2.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeTwoIcon2, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
		if (this._CurrAttributeTwoIcon3.ToLower() == assetName)
		{
			this.AttributeTwoIcon3.mainTexture = GameAssetCache.LoadTexture(this._CurrAttributeTwoIcon3, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
		if (this._CurrGafurTexturePath.ToLower() == assetName)
		{
			this.GafurTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrGafurTexturePath, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	/// <summary>
	/// Writes the special-attribute texts from the quality row. With attCount 1, the first slot
	/// whose value is above zero sets the single-line text and returns. Otherwise slots fill rows 1
	/// to 3, and remainCount, starting at attCount, drops by one for each row written.
	/// </summary>
	private void SetSpecialProile(ExlRow cvRow, int infoId, int colorQuality, int attCount = 1)
	{
		this.AttributeTwoTex3.gameObject.SetActive(false);
		ExlRow qualityRow = ExlField_CVQualityNew.GetQualityRow(infoId, colorQuality);
		if (qualityRow == null)
		{
			return;
		}
		int remainCount = attCount;
		int boostId1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_1);
		if (boostId1 > 0)
		{
			ExlRow boostRow1 = ExlDataMgr.RoleBoosts.GetRowById(boostId1);
			int attributeId1 = 0;
			int battleType1 = 0;
			int valueType1 = 0;
			if (boostRow1 != null)
			{
				attributeId1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType1 = (int)boostRow1.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			int boostValue1 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_1);
			// A slot whose boost id is positive but whose value is zero or less writes nothing and
			// doesn't lower remainCount.
			if (boostValue1 > 0)
			{
				if (attCount == 1)
				{
					// The single-line text always uses the CVSpecial name, whichever slot supplies
					// the value.
					this.AttributeOneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + this.returnValue(valueType1, boostValue1);
					this.Gafur1OneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + this.returnValue(valueType1, boostValue1);
					return;
				}
				else
				{
					this.AttributeTwoTex1.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString());
					this.AttributeTwoTex1Value.text = this.returnValue(valueType1, boostValue1);
					remainCount--;
				}
			}
		}
		int boostId2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_2);
		if (boostId2 > 0)
		{
			ExlRow boostRow2 = ExlDataMgr.RoleBoosts.GetRowById(boostId2);
			int attributeId2 = 0;
			int battleType2 = 0;
			int valueType2 = 0;
			if (boostRow2 != null)
			{
				attributeId2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType2 = (int)boostRow2.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			int boostValue2 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_2);
			if (boostValue2 > 0)
			{
				if (attCount == 1)
				{
					this.AttributeOneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + this.returnValue(valueType2, boostValue2);
					this.Gafur1OneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + this.returnValue(valueType2, boostValue2);
					return;
				}
				if (remainCount <= 1)
				{
					this.AttributeTwoTex2.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial_2).ToString());
					this.AttributeTwoTex2Value.text = this.returnValue(valueType2, boostValue2);
				}
				else
				{
					this.AttributeTwoTex2.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial_2).ToString());
					this.AttributeTwoTex2Value.text = this.returnValue(valueType2, boostValue2);
				}
				remainCount--;
			}
		}
		// The third row is shown only when rows remain. For example, attCount 3 with slots 1 and 2
		// written leaves 1, so row 3 appears; attCount 2 with both written leaves 0 and row 3
		// stays hidden.
		if (remainCount < 1)
		{
			return;
		}
		this.AttributeTwoTex3.gameObject.SetActive(true);
		int boostId3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.SpecialBoostID_3);
		if (boostId3 > 0)
		{
			ExlRow boostRow3 = ExlDataMgr.RoleBoosts.GetRowById(boostId3);
			int attributeId3 = 0;
			int battleType3 = 0;
			int valueType3 = 0;
			if (boostRow3 != null)
			{
				attributeId3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.AttributeID);
				battleType3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.BattleType);
				valueType3 = (int)boostRow3.GetRowField(ExlField_RoleBoosts.ValueType);
			}
			int boostValue3 = (int)qualityRow.GetRowField(ExlField_CVQualityNew.Num_3);
			if (boostValue3 > 0)
			{
				if (attCount == 1)
				{
					this.AttributeOneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + this.returnValue(valueType3, boostValue3);
					this.Gafur1OneTex.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial).ToString()) + this.returnValue(valueType3, boostValue3);
					return;
				}
				this.AttributeTwoTex3.text = ExlDataMgr.GetTranslation(cvRow.GetRowField(ExlField_CVData.CVSpecial_3).ToString());
				this.AttributeTwoTex3Value.text = this.returnValue(valueType3, boostValue3);
			}
		}
	}

	/// <summary>
	/// Formats a boost value in an NGUI colour tag. Type 0 gives "+val"; type 1 treats val as parts
	/// of 10000 shown as a percentage, so 1500 becomes "+15%". Any other type gives an empty
	/// string.
	/// </summary>
	private string returnValue(int valueyType, int val)
	{
		if (valueyType == 0)
		{
			return "[1AFF4B] +" + val + "[-]";
		}
		if (valueyType == 1)
		{
			return "[1AFF4B] +" + val * 1f / 10000f * 100f + "%[-]";
		}
		return string.Empty;
	}

	/// <summary>
	/// Shows qualityOld stars from the pool and moves StarGridItme99 after them. For example, 3
	/// stars give x = 33 * 4 - 291 = -159, and 0 stars give -258. CvGoldInit anchors the title
	/// label to that object.
	/// </summary>
	public void SetStarByQualityOld(int qualityOld)
	{
		int starCount = 0;
		if (this.StarGrid == null)
		{
			return;
		}
		// Every pooled star is hidden first, so the stars shown match this call's count only.
		this.SetStarsActive(false);
		this.StarGridItme99.gameObject.SetActive(true);
		for (int i = 0; i < qualityOld; i++)
		{
			UISprite freeStar = this.GetFreeStar();
			freeStar.gameObject.name = "star" + starCount;
			starCount++;
		}
		this.StarGrid.Reposition();
		this.StarGridItme99.transform.localPosition = new Vector3(33 * (starCount + 1) - 291, this.StarGridItme99.transform.localPosition.y);
	}

	/// <summary>
	/// Returns a star for the grid: the first inactive pooled star is reactivated, and scanning
	/// stops at the first empty slot, which receives a newly created star. The prefab is loaded
	/// once and kept in _StarPrefab.
	/// </summary>
	private UISprite GetFreeStar()
	{
		int freeIndex = 0;
		for (int i = 0; i < this._StarGridChilds.Length; i++)
		{
			freeIndex = i;
			if (this._StarGridChilds[i] == null)
			{
				break;
			}
			if (!this._StarGridChilds[i].gameObject.activeSelf)
			{
				this._StarGridChilds[i].gameObject.SetActive(true);
				return this._StarGridChilds[i];
			}
		}
		if (this._StarPrefab == null)
		{
			this._StarPrefab = (GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true, null) as GameObject);
		}
		GameObject starObj = NGUITools.AddChild(this.StarGrid.gameObject, this._StarPrefab);
		if (starObj == null)
		{
			return null;
		}
		UISprite star = starObj.GetComponent<UISprite>();
		if (freeIndex > this._StarGridChilds.Length - 1)
		{
			return null;
		}
		this._StarGridChilds[freeIndex] = star;
		return this._StarGridChilds[freeIndex];
	}

	/// <summary>
	/// Toggles only the pooled stars whose state differs and skips empty slots.
	/// </summary>
	private void SetStarsActive(bool active)
	{
		for (int i = 0; i < this._StarGridChilds.Length; i++)
		{
			if (!(this._StarGridChilds[i] == null))
			{
				if (this._StarGridChilds[i].gameObject.activeSelf != active)
				{
					this._StarGridChilds[i].gameObject.SetActive(active);
				}
			}
		}
	}

	/// <summary>
	/// Finds the store goods id for this carrier and shows its price on the buy button. Channel 1
	/// reads Goods_ID_IOS and channel 2 reads Goods_ID. Any other channel looks up a column named
	/// from channel and platform, so channel 5 on platform 2 reads "ClientChannel_5_2".
	/// </summary>
	private void SetGoodIdTex(int inputid)
	{
		ExlRow cvRow = ExlDataMgr.CVData.GetRowById(inputid);
		// Without a CV row, NeedGoldID keeps its earlier value and the price lookup below uses it.
		if (cvRow != null)
		{
			int fieldId = ExlField_CVData.Goods_ID;
			if (GamePlayerConfig.ClientChannel == 1)
			{
				fieldId = ExlField_CVData.Goods_ID_IOS;
			}
			else if (GamePlayerConfig.ClientChannel == 2)
			{
				fieldId = ExlField_CVData.Goods_ID;
			}
			else
			{
				ExlDataMgr.CVData.GetFieldByName("ClientChannel_" + GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out fieldId);
			}
			this.NeedGoldID = cvRow.GetRowField(fieldId).ToString();
			GameDebug.Log("cvGoldBuy . SetGoodIdTex : NeedGoldID : " + this.NeedGoldID + "    fieldId : " + fieldId);
		}
		this.payItemInfo = Game.PayMsg.getProductItem(this.NeedGoldID);
		// A product known to the pay system shows its own formatted price. Otherwise PayReward
		// rows matching goods id, channel and platform (the DealType column) show "$" plus their
		// Pay value, and if several rows match, the last one wins.
		if (this.payItemInfo != null)
		{
			this.SetGoldBtInfo(this.payItemInfo.GetFormat_Price(), true);
		}
		else
		{
			string channel = GamePlayerConfig.ClientChannel.ToString();
			string platform = GamePlayerConfig.Platform.ToString();
			int rowCount = ExlDataMgr.PayReward.GetRowCount();
			for (int i = 0; i < rowCount; i++)
			{
				ExlRow payLine = ExlDataMgr.PayReward.GetRowByIndex(i);
				if (payLine != null && !(this.NeedGoldID != payLine.GetRowField(ExlField_Pay.Goods_ID).ToString()) && !(channel != payLine.GetRowField(ExlField_Pay.ClientChannel).ToString()) && !(platform != payLine.GetRowField(ExlField_Pay.DealType).ToString()))
				{
					GameDebug.Log("cvGoldBuy . SetGoodIdTex payLine.GetRowField(ExlField_Pay.Pay).ToString() : " + payLine.GetRowField(ExlField_Pay.Pay).ToString() + "    sPlatform : " + platform + "    sChannel : " + channel);
					this.SetGoldBtInfo("$" + payLine.GetRowField(ExlField_Pay.Pay).ToString(), true);
				}
			}
		}
	}

	/// <summary>
	/// Sets the three item costs for a gold upgrade. NextCVItemNum and NextCVItemID are comma
	/// lists, so "5,10,2" gives counts 5, 10 and 2. Counts and ids are applied only when the count
	/// list has exactly three entries.
	/// </summary>
	private void SetNeedItem(ExlRow Cvline = null)
	{
		string[] itemNums = null;
		string fieldText = Cvline.GetRowField(ExlField_CVData.NextCVItemNum).ToString();
		if (fieldText != null)
		{
			itemNums = fieldText.Split(new char[]
			{
				','
			});
			if (itemNums.Length == 3)
			{
				this.OneItem.NeedItemNum = int.Parse(itemNums[0]);
				this.TwoItem.NeedItemNum = int.Parse(itemNums[1]);
				this.ThreeItem.NeedItemNum = int.Parse(itemNums[2]);
			}
		}
		fieldText = Cvline.GetRowField(ExlField_CVData.NextCVItemID).ToString();
		string[] itemIds = fieldText.Split(new char[]
		{
			','
		});
		if (fieldText != null && itemNums.Length == 3)
		{
			this.OneItem.InitItem(int.Parse(itemIds[0]));
			this.TwoItem.InitItem(int.Parse(itemIds[1]));
			this.ThreeItem.InitItem(int.Parse(itemIds[2]));
		}
		// In upgrade mode the gold price already written to GoldNumLa is compared with the
		// player's gold. An affordable price sets IsGoldlLack true with the normal colour,
		// otherwise false with the other colour.
		if (this._IsUpGrade)
		{
			this.GoldFontLa.text = ExlDataMgr.GetText(3254);
			if (float.Parse(this.GoldNumLa.text) <= Singleton<Game>.Instance.ClientRoleInfo.gold)
			{
				this.IsGoldlLack = true;
				this.SetGoldBtColor(true);
			}
			else
			{
				this.IsGoldlLack = false;
				this.SetGoldBtColor(false);
			}
		}
	}

	/// <summary>
	/// Writes the six base numbers, with unit texts on speed, truck and exploration, then the bonus
	/// labels. When upgrading the carrier passed to CvGoldInit, each bonus becomes bonus minus
	/// base, so NowAddArmor 300 and NowArmor 200 show "+100".
	/// </summary>
	private void SetBarText(int curCVId)
	{
		this.HpTex.text = GameCoinUtil.ToQianFenHaoString((long)this.NowHp);
		this.ArmorTex.text = GameCoinUtil.ToQianFenHaoString((long)this.NowArmor);
		this.SpeedTex.text = GameCoinUtil.ToQianFenHaoString((long)this.NowSpeed) + " " + ExlDataMgr.GetText(4901);
		this.ForceTex.text = GameCoinUtil.ToQianFenHaoString((long)this.NowForce);
		this.TruckTex.text = GameCoinUtil.ToQianFenHaoString((long)this.NowTruck) + " " + ExlDataMgr.GetText(4900);
		this.ExplorationTex.text = GameCoinUtil.ToQianFenHaoString((long)this.NowExploration) + " " + ExlDataMgr.GetText(4904);
		if (this._IsUpGrade && curCVId == this.NormalCVId)
		{
			this.NowAddArmor -= this.NowArmor;
			this.NowAddHp -= this.NowHp;
			this.NowAddSpeed -= this.NowSpeed;
			this.NowAddTruck -= this.NowTruck;
			this.NowAddForce -= this.NowForce;
			this.NowAddExploration -= this.NowExploration;
		}
		// Each bonus label is cleared and gets text only when its value is above zero. A label
		// left active from earlier stays active but blank for zero or negative values.
		this.AddArmorTex.text = string.Empty;
		if (this.NowAddArmor > 0)
		{
			if (!this.AddArmorTex.gameObject.activeSelf)
			{
				this.AddArmorTex.gameObject.SetActive(true);
			}
			this.AddArmorTex.text = "+" + GameCoinUtil.ToQianFenHaoString((long)this.NowAddArmor);
		}
		this.AddHpTex.text = string.Empty;
		if (this.NowAddHp > 0)
		{
			if (!this.AddHpTex.gameObject.activeSelf)
			{
				this.AddHpTex.gameObject.SetActive(true);
			}
			this.AddHpTex.text = "+" + GameCoinUtil.ToQianFenHaoString((long)this.NowAddHp);
		}
		this.AddSpeedTex.text = string.Empty;
		if (this.NowAddSpeed > 0)
		{
			if (!this.AddSpeedTex.gameObject.activeSelf)
			{
				this.AddSpeedTex.gameObject.SetActive(true);
			}
			this.AddSpeedTex.text = "+" + GameCoinUtil.ToQianFenHaoString((long)this.NowAddSpeed);
		}
		this.AddTruckTex.text = string.Empty;
		if (this.NowAddTruck > 0)
		{
			if (!this.AddTruckTex.gameObject.activeSelf)
			{
				this.AddTruckTex.gameObject.SetActive(true);
			}
			this.AddTruckTex.text = "+" + GameCoinUtil.ToQianFenHaoString((long)this.NowAddTruck);
		}
		this.AddForceTex.text = string.Empty;
		if (this.NowAddForce > 0)
		{
			if (!this.AddForceTex.gameObject.activeSelf)
			{
				this.AddForceTex.gameObject.SetActive(true);
			}
			this.AddForceTex.text = "+" + GameCoinUtil.ToQianFenHaoString((long)this.NowAddForce);
		}
		this.AddExplorationTex.text = string.Empty;
		if (this.NowAddExploration > 0)
		{
			if (!this.AddExplorationTex.gameObject.activeSelf)
			{
				this.AddExplorationTex.gameObject.SetActive(true);
			}
			this.AddExplorationTex.text = "+" + GameCoinUtil.ToQianFenHaoString((long)this.NowAddExploration);
		}
	}

	/// <summary>
	/// Turns the stat fields into bar fractions of their maxima. The overlay fractions are linear
	/// for all six bars, HP included: NowAddArmor 100 with MaxArmor 1000 gives 0.1.
	/// </summary>
	private void SetValueShowBar()
	{
		float hpPower = float.Parse(ExlField_GameConfig.GetArg1(83));
		// The HP bar is the only nonlinear bar. Both the current and the max HP are raised to a
		// configured power (config 83) before dividing. For example, with a power of 0.5, NowHp
		// 2500 and MaxHp 10000 give 50/100 = 0.5 instead of the linear 0.25. The other bars below
		// are plain ratios of current to max.
		this.SliderHp = Mathf.Pow(NowHp, hpPower) * 1f / (Mathf.Pow(this.MaxHp, hpPower) * 1f);
		this.SliderArmor = NowArmor * 1f / (this.MaxArmor * 1f);
		this.SliderSpeed = NowSpeed * 1f / (this.MaxSpeed * 1f);
		this.SliderForce = NowForce * 1f / (this.MaxForce * 1f);
		this.SliderTruck = NowTruck * 1f / (this.MaxTruck * 1f);
		this.SliderExploration = NowExploration * 1f / (this.MaxExploration * 1f);
		this.AddSliderArmor = NowAddArmor * 1f / (this.MaxArmor * 1f);
		this.AddSliderHp = NowAddHp * 1f / (this.MaxHp * 1f);
		this.AddSliderSpeed = NowAddSpeed * 1f / (this.MaxSpeed * 1f);
		this.AddSliderTruck = NowAddTruck * 1f / (this.MaxTruck * 1f);
		this.AddSliderForce = NowAddForce * 1f / (this.MaxForce * 1f);
		this.AddSliderExploration = NowAddExploration * 1f / (this.MaxExploration * 1f);
	}

	/// <summary>
	/// Closes every world window; Update calls it when the countdown reaches zero.
	/// </summary>
	private void CloseThisWorld()
	{
		WorldUIMain.Instance.CloseAllWindows();
	}

	/// <summary>
	/// Counts down once per real second with realtimeSinceStartup, so time scale has no effect.
	/// Each frame it also steps every bar by 0.1 toward its target until all six are done, and runs
	/// the page-swap timer.
	/// </summary>
	private void Update()
	{
		if (Time.realtimeSinceStartup > this.nextCuredTime)
		{
			this.nextCuredTime = Time.realtimeSinceStartup + this.delayCuredTime;
			// One second comes off per tick. After a long pause the ticks resume one per second
			// instead of catching up.
			this.ResTime -= 1f;
			if (this.ResTime <= 0f)
			{
				this.timeRes = "00:00:00";
				this.CloseThisWorld();
			}
			else
			{
				this.timeRes = DateTimeExtend.ToDayHourMinuteSecondString((int)this.ResTime);
			}
			if (this.TimeCountLa != null)
			{
				this.TimeCountLa.text = this.timeRes;
			}
		}
		// Each bar moves 0.1 per frame and is clamped to its target. Going from 0 to 0.35 takes
		// four frames: 0.1, 0.2, 0.3, then 0.4 clamped to 0.35. A bar already at its target takes
		// the downward branch and finishes in one frame.
		if (this.isChange && this.isCanChange)
		{
			if (this.HpSlider.value < this.SliderHp)
			{
				this.HpSlider.value += 0.1f;
				if (this.HpSlider.value >= this.SliderHp)
				{
					this.HpSlider.value = this.SliderHp;
					this.flag1 = true;
				}
			}
			else
			{
				this.HpSlider.value -= 0.1f;
				if (this.HpSlider.value <= this.SliderHp)
				{
					this.HpSlider.value = this.SliderHp;
					this.flag1 = true;
				}
			}
			if (this.ArmorSlider.value < this.SliderArmor)
			{
				this.ArmorSlider.value += 0.1f;
				if (this.ArmorSlider.value >= this.SliderArmor)
				{
					this.ArmorSlider.value = this.SliderArmor;
					this.flag2 = true;
				}
			}
			else
			{
				this.ArmorSlider.value -= 0.1f;
				if (this.ArmorSlider.value <= this.SliderArmor)
				{
					this.ArmorSlider.value = this.SliderArmor;
					this.flag2 = true;
				}
			}
			if (this.SpeedSlider.value < this.SliderSpeed)
			{
				this.SpeedSlider.value += 0.1f;
				if (this.SpeedSlider.value >= this.SliderSpeed)
				{
					this.SpeedSlider.value = this.SliderSpeed;
					this.flag3 = true;
				}
			}
			else
			{
				this.SpeedSlider.value -= 0.1f;
				if (this.SpeedSlider.value <= this.SliderSpeed)
				{
					this.SpeedSlider.value = this.SliderSpeed;
					this.flag3 = true;
				}
			}
			if (this.ExplorationSlider.value < this.SliderExploration)
			{
				this.ExplorationSlider.value += 0.1f;
				if (this.ExplorationSlider.value >= this.SliderExploration)
				{
					this.ExplorationSlider.value = this.SliderExploration;
					this.flag4 = true;
				}
			}
			else
			{
				this.ExplorationSlider.value -= 0.1f;
				if (this.ExplorationSlider.value <= this.SliderExploration)
				{
					this.ExplorationSlider.value = this.SliderExploration;
					this.flag4 = true;
				}
			}
			if (this.ForceSlider.value < this.SliderForce)
			{
				this.ForceSlider.value += 0.1f;
				if (this.ForceSlider.value >= this.SliderForce)
				{
					this.ForceSlider.value = this.SliderForce;
					this.flag5 = true;
				}
			}
			else
			{
				this.ForceSlider.value -= 0.1f;
				if (this.ForceSlider.value <= this.SliderForce)
				{
					this.ForceSlider.value = this.SliderForce;
					this.flag5 = true;
				}
			}
			if (this.TruckSlider.value < this.SliderTruck)
			{
				this.TruckSlider.value += 0.1f;
				if (this.TruckSlider.value >= this.SliderTruck)
				{
					this.TruckSlider.value = this.SliderTruck;
					this.flag6 = true;
				}
			}
			else
			{
				this.TruckSlider.value -= 0.1f;
				if (this.TruckSlider.value <= this.SliderTruck)
				{
					this.TruckSlider.value = this.SliderTruck;
					this.flag6 = true;
				}
			}
			// Only when all six bars are done are the overlays added, each with an offset of -16;
			// isChange turns false so this happens once.
			if (this.flag1 && this.flag2 && this.flag3 && this.flag4 && this.flag5 && this.flag6)
			{
				this.isChange = false;
				this.ArmorSlider.SetAddValueOffset(-16f);
				this.ArmorSlider.AddValue(this.AddSliderArmor);
				this.HpSlider.SetAddValueOffset(-16f);
				this.HpSlider.AddValue(this.AddSliderHp);
				this.SpeedSlider.SetAddValueOffset(-16f);
				this.SpeedSlider.AddValue(this.AddSliderSpeed);
				this.TruckSlider.SetAddValueOffset(-16f);
				this.TruckSlider.AddValue(this.AddSliderTruck);
				this.ForceSlider.SetAddValueOffset(-16f);
				this.ForceSlider.AddValue(this.AddSliderForce);
				this.ExplorationSlider.SetAddValueOffset(-16f);
				this.ExplorationSlider.AddValue(this.AddSliderExploration);
			}
		}
		if (this.bolChange)
		{
			// RealTime.deltaTime counts down the five seconds set by TweenPositionFinish, after
			// which the other page is centered.
			this.changeTimes -= RealTime.deltaTime;
			if (this.changeTimes <= 0f)
			{
				this.changeItem();
				this.bolChange = false;
			}
		}
	}

	/// <summary>
	/// Hides the item-cost group, used on the store-price paths. SetUpdataCvAnr is its counterpart
	/// that shows the group.
	/// </summary>
	private void SetBuyCvAnr()
	{
		if (this.ItemGropObj.activeSelf)
		{
			this.ItemGropObj.SetActive(false);
		}
	}

	private void SetUpdataCvAnr()
	{
		if (!this.ItemGropObj.activeSelf)
		{
			this.ItemGropObj.SetActive(true);
		}
	}

	/// <summary>
	/// Sets up the six-axis diagram with the same arguments SetInfoShow uses and draws the given
	/// carrier.
	/// </summary>
	private void setAttrDiagram(int cvInfoId)
	{
		this.AttrDiagramMgr.Init(6, 76);
		this.AttrDiagramMgr.SetDiagram(1, cvInfoId);
	}

	/// <summary>
	/// Selects the B tab: its texture, radio and label states, stats for the B id with no upgrade
	/// target, name and stars, and the reward list through SetGafur1. In upgrade modes the buttons
	/// are hidden after SetGafur1 has shown them, and the description stays hidden.
	/// </summary>
	private void OnClick_B_CV()
	{
		this.GafurTexture.gameObject.SetActive(true);
		this._CurrGafurTexturePath = this.GafurTextureBPath;
		this.GafurTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrGafurTexturePath, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.B_RadioBtn.Set(true);
		this.B_RadioBtnLabel.color = Color.white;
		this.A_RadioBtn.Set(false);
		this.A_RadioBtnLabel.color = Color.grey;
		this.S_RadioBtn.Set(false);
		this.S_RadioBtnLabel.color = Color.grey;
		this.SetInfoShow(this.GafurB, 0);
		ExlRow gafurBRow = ExlDataMgr.CVData.GetRowById(this.GafurB);
		if (gafurBRow != null)
		{
			this._CurrCvIconTexture = gafurBRow.GetRowField(ExlField_CVData.BodyRes).ToString();
			this.CvNameTex.text = ExlDataMgr.GetTranslation(gafurBRow.GetRowField(ExlField_CVData.CVName).ToString());
			this.SetStarByQualityOld((int)gafurBRow.GetRowField(ExlField_CVData.CVQuality_New));
		}
		this.SetGafur1(this.GafurB);
		if (this.IsHaveGafur > 0)
		{
			this.Btns.SetActive(false);
		}
		this.GafurDes.gameObject.SetActive(false);
	}

	/// <summary>
	/// Selects the A tab, passing the B row's NextCVID as the upgrade target so upgrade mode shows
	/// that row's maxima. The buttons appear only when IsHaveGafur is 1; plain buy (-1) shows the
	/// description instead, and 2 shows neither.
	/// </summary>
	private void OnClick_A_CV()
	{
		this.GafurTexture.gameObject.SetActive(true);
		this._CurrGafurTexturePath = this.GafurTextureAPath;
		this.GafurTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrGafurTexturePath, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.B_RadioBtn.Set(false);
		this.B_RadioBtnLabel.color = Color.grey;
		this.A_RadioBtn.Set(true);
		this.A_RadioBtnLabel.color = Color.white;
		this.S_RadioBtn.Set(false);
		this.S_RadioBtnLabel.color = Color.grey;
		int nextCvId = 0;
		ExlRow gafurBRow = ExlDataMgr.CVData.GetRowById(this.GafurB);
		if (gafurBRow != null)
		{
			nextCvId = (int)gafurBRow.GetRowField(ExlField_CVData.NextCVID);
		}
		this.SetInfoShow(this.GafurA, nextCvId);
		ExlRow gafurARow = ExlDataMgr.CVData.GetRowById(this.GafurA);
		if (gafurARow != null)
		{
			this._CurrCvIconTexture = gafurARow.GetRowField(ExlField_CVData.BodyRes).ToString();
			this.CvNameTex.text = ExlDataMgr.GetTranslation(gafurARow.GetRowField(ExlField_CVData.CVName).ToString());
			this.SetStarByQualityOld((int)gafurARow.GetRowField(ExlField_CVData.CVQuality_New));
		}
		this.SetGafur1(this.GafurA);
		// The description text is replaced only when the lookup returns non-null; otherwise the
		// label keeps its previous text.
		if (ExlDataMgr.GetText(2001433) != null)
		{
			this.GafurDes.text = ExlDataMgr.GetText(2001433);
		}
		if (this.IsHaveGafur < 0)
		{
			this.Btns.SetActive(false);
			this.GafurDes.gameObject.SetActive(true);
		}
		else if (this.IsHaveGafur == 1)
		{
			this.Btns.SetActive(true);
			this.GafurDes.gameObject.SetActive(false);
		}
		else
		{
			this.Btns.SetActive(false);
			this.GafurDes.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Selects the S tab, passing the A row's NextCVID as the upgrade target. The buttons appear
	/// only when IsHaveGafur is 2; in plain buy (-1) and with 1 the description shows instead.
	/// </summary>
	private void OnClick_S_CV()
	{
		this.GafurTexture.gameObject.SetActive(true);
		this._CurrGafurTexturePath = this.GafurTextureSPath;
		this.GafurTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrGafurTexturePath, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.B_RadioBtn.Set(false);
		this.B_RadioBtnLabel.color = Color.grey;
		this.A_RadioBtn.Set(false);
		this.A_RadioBtnLabel.color = Color.grey;
		this.S_RadioBtn.Set(true);
		this.S_RadioBtnLabel.color = Color.white;
		int nextCvId = 0;
		ExlRow gafurARow = ExlDataMgr.CVData.GetRowById(this.GafurA);
		if (gafurARow != null)
		{
			nextCvId = (int)gafurARow.GetRowField(ExlField_CVData.NextCVID);
		}
		this.SetInfoShow(this.GafurS, nextCvId);
		ExlRow gafurSRow = ExlDataMgr.CVData.GetRowById(this.GafurS);
		if (gafurSRow != null)
		{
			this._CurrCvIconTexture = gafurSRow.GetRowField(ExlField_CVData.BodyRes).ToString();
			this.CvNameTex.text = ExlDataMgr.GetTranslation(gafurSRow.GetRowField(ExlField_CVData.CVName).ToString());
			this.SetStarByQualityOld((int)gafurSRow.GetRowField(ExlField_CVData.CVQuality_New));
		}
		this.SetGafur1(this.GafurS);
		if (ExlDataMgr.GetText(2001434) != null)
		{
			this.GafurDes.text = ExlDataMgr.GetText(2001434);
		}
		if (this.IsHaveGafur < 0)
		{
			this.Btns.SetActive(false);
			this.GafurDes.gameObject.SetActive(true);
		}
		else if (this.IsHaveGafur == 1)
		{
			this.Btns.SetActive(false);
			this.GafurDes.gameObject.SetActive(true);
		}
		else
		{
			this.Btns.SetActive(true);
			this.GafurDes.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the CvGoldBuyPanel window and calls InitCVResearch on it when opening returns a
	/// window.
	/// </summary>
	public void OnClickMore()
	{
		ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CvGoldBuyPanel", 0);
		if (window != null)
		{
			((CvGoldBuyPanel)window).InitCVResearch();
		}
	}

	/// <summary>
	/// Routes the purchase. Outside new-buy mode, a carrier in state 0, 1 or 2 goes to the store
	/// while buy time remains, otherwise to the upgrade path while upgrade time remains, and any
	/// other state gets message -19320. New buy goes to the store only while ResTime is above zero.
	/// The window closes afterwards on every path except the gold-shortage return.
	/// </summary>
	public void ClickBuyBt()
	{
		if (!this.isNewBuy)
		{
			int cvState = Game.CVMgr.GetCVStateByInfoId(this.NormalCVId);
			if (cvState == 0 || cvState == 1 || cvState == 2)
			{
				if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime > 0L)
				{
					// The pay system's product id is preferred, and the raw goods id from
					// SetGoodIdTex is the fallback.
					if (this.payItemInfo != null)
					{
						SdkforWin.ThroughArgs(this.payItemInfo.GetProductID());
					}
					else
					{
						SdkforWin.ThroughArgs(this.NeedGoldID);
					}
				}
				else if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0L)
				{
					if (Game.CVMgr.GoldCvStrctInfoC.BuyType == 1)
					{
						// IsGoldlLack false means SetNeedItem found the price above the player's
						// gold, so a message is pushed and the window stays open.
						if (!this.IsGoldlLack)
						{
							Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false, new object[0]);
							return;
						}
						int produceId = 0;
						// Finds the produce id of the owned carrier with NormalCVId. If several
						// entries match, the last one wins; with no match, message -13115 is shown
						// instead of sending the upgrade.
						for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
						{
							if (Game.CVMgr.CVInfoList[i].infoId == this.NormalCVId)
							{
								produceId = Game.CVMgr.CVInfoList[i].produceId;
							}
						}
						if (produceId == 0)
						{
							Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false, new object[0]);
						}
						else
						{
							GameSendMsg.C2SUpGradeCV(produceId);
						}
					}
					else if (this.payItemInfo != null)
					{
						SdkforWin.ThroughArgs(this.payItemInfo.GetProductID());
					}
					else
					{
						SdkforWin.ThroughArgs(this.NeedGoldID);
					}
				}
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-19320, false, new object[0]);
			}
		}
		else if (this.ResTime > 0f)
		{
			if (this.payItemInfo != null)
			{
				SdkforWin.ThroughArgs(this.payItemInfo.GetProductID());
			}
			else
			{
				SdkforWin.ThroughArgs(this.NeedGoldID);
			}
		}
		this.DelObj();
	}

	/// <summary>
	/// Closes the current base window and, when a popup controller exists, marks it closed and
	/// calls OverCallNext(0).
	/// </summary>
	private void DelObj()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
		if (Game.PopupControlMgr != null)
		{
			Game.PopupControlMgr.NowOpen = false;
			Game.PopupControlMgr.OverCallNext(0);
		}
	}

	/// <summary>
	/// Switches the button between the store-price label (isBuy true) and the gold label pair.
	/// States are changed only when they differ.
	/// </summary>
	private void SetGoldBtShow(bool isBuy = true)
	{
		if (isBuy)
		{
			if (!this.BuyCvBtTex.gameObject.activeSelf)
			{
				this.BuyCvBtTex.gameObject.SetActive(true);
			}
			if (this.GoldFontLa.gameObject.activeSelf)
			{
				this.GoldFontLa.gameObject.SetActive(false);
			}
			if (this.GoldNumLa.gameObject.activeSelf)
			{
				this.GoldNumLa.gameObject.SetActive(false);
			}
		}
		else
		{
			if (this.BuyCvBtTex.gameObject.activeSelf)
			{
				this.BuyCvBtTex.gameObject.SetActive(false);
			}
			if (!this.GoldFontLa.gameObject.activeSelf)
			{
				this.GoldFontLa.gameObject.SetActive(true);
			}
			if (!this.GoldNumLa.gameObject.activeSelf)
			{
				this.GoldNumLa.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Store prices (isGoodid true) go to BuyCvBtTex and gold prices to GoldNumLa. The Gafur1
	/// button label gets either. SetNeedItem later parses GoldNumLa as a number, so gold prices
	/// must be numeric strings.
	/// </summary>
	private void SetGoldBtInfo(string btGoldString, bool isGoodid = false)
	{
		if (isGoodid)
		{
			this.BuyCvBtTex.text = btGoldString;
			if (this.Gafur1BuyCvBtTex != null)
			{
				this.Gafur1BuyCvBtTex.text = btGoldString;
			}
		}
		else
		{
			this.GoldNumLa.text = btGoldString;
			if (this.Gafur1BuyCvBtTex != null)
			{
				this.Gafur1BuyCvBtTex.text = btGoldString;
			}
		}
	}

	/// <summary>
	/// Colours both gold labels: one colour when IsNorom is true and another when SetNeedItem finds
	/// the gold insufficient.
	/// </summary>
	private void SetGoldBtColor(bool IsNorom = true)
	{
		Color color;
		if (IsNorom)
		{
			color = new Color(0f, 0.36862746f, 0.10980392f);
			this.GoldNumLa.color = color;
			this.GoldFontLa.color = color;
		}
		else
		{
			color = new Color(1f, 0.3254902f, 0.3254902f);
			this.GoldNumLa.color = color;
			this.GoldFontLa.color = color;
		}
	}

	private void SetDisCountInfo(int _pirce)
	{
		// PriceTitleLa gets text 10415 and PriceLa keeps the undiscounted price.
		this.PriceTitleLa.text = ExlDataMgr.GetText(10415);
		// The discounted figure is the price times the config 103 multiplier. For example, 1000 *
		// 0.8 gives 800.
		this.NoPriceLa.text = (_pirce * float.Parse(ExlField_GameConfig.GetArg1(103).ToString())).ToString();
		this.PriceLa.text = _pirce.ToString();
	}

	/// <summary>
	/// Shows or hides the discount block when one is assigned, changing its state only when it
	/// differs.
	/// </summary>
	private void IsShowDiscount(bool isShow = false)
	{
		if (this.DisCountObj != null)
		{
			if (isShow)
			{
				if (!this.DisCountObj.activeSelf)
				{
					this.DisCountObj.SetActive(true);
				}
			}
			else if (this.DisCountObj.activeSelf)
			{
				this.DisCountObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets the name and stars for the tab's carrier, then either shows the reward list or the
	/// buttons. The list appears only for the B id in plain-buy mode (IsHaveGafur below zero); the
	/// callers may change the buttons again after this returns.
	/// </summary>
	public void SetGafur1(int GafurId)
	{
		ExlRow gafurRow = ExlDataMgr.CVData.GetRowById(GafurId);
		this.CvNameTex.text = ExlDataMgr.GetTranslation(gafurRow.GetRowField(ExlField_CVData.CVName).ToString());
		this.SetStarByQualityOld((int)gafurRow.GetRowField(ExlField_CVData.CVQuality_New));
		if (GafurId == this.GafurB && this.IsHaveGafur < 0)
		{
			if (this.IsHaveGafur > 0)
			{
				this.Gafur1.SetActive(false);
				this.Btns.SetActive(false);
				this.AttributeOneTex.gameObject.SetActive(true);
				this.Gafur1ScroView.enabled = false;
				return;
			}
			this.Gafur1.SetActive(true);
			// All pooled entries are hidden first so the list holds only this config's items.
			for (int i = 0; i < this.totalinfoList.Count; i++)
			{
				this.totalinfoList[i].gameObject.SetActive(false);
			}
			// Config 234's third argument is a fraction shown as a percentage, so 0.25 gives
			// "+25%".
			this.PremiumLab.text = "+" + float.Parse(ExlField_GameConfig.GetArg3(234)) * 100f + "%";
			// Item ids and counts are '|'-separated lists paired by index, so "101|102" with "5|3"
			// gives five of 101 and three of 102.
			string[] itemIds = ExlField_GameConfig.GetArg1(234).Split(new char[]
			{
				'|'
			});
			string[] itemNums = ExlField_GameConfig.GetArg2(234).Split(new char[]
			{
				'|'
			});
			if (itemIds != null && itemIds.Length > 0)
			{
				for (int j = 0; j < itemIds.Length; j++)
				{
					Paypackage_info item = this.GetFreeGafur1Item();
					item.InitItemList(int.Parse(itemIds[j]), int.Parse(itemNums[j]));
				}
				this.Gafur1Grid.Reposition();
				this.Gafur1Grid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
			}
			this.Gafur1ScroView.enabled = true;
			this.Btns.SetActive(false);
			this.AttributeOneTex.gameObject.SetActive(false);
			return;
		}
		// For every other tab or mode the buttons are shown and repositioned, and the list is
		// hidden with its scroll reset and disabled.
		this.Btns.SetActive(true);
		this.SetBtnPosition();
		this.Gafur1ScroView.ResetPosition();
		this.Gafur1ScroView.enabled = false;
		this.Gafur1.SetActive(false);
	}

	/// <summary>
	/// Returns a reward entry under Gafur1Grid, reactivating the first inactive pooled one or
	/// creating a new one from the prefab, which is loaded once, and adding it to the pool.
	/// </summary>
	private Paypackage_info GetFreeGafur1Item()
	{
		if (this.Gafur1Item == null)
		{
			this.Gafur1Item = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList", false, true, true, null);
		}
		for (int i = 0; i < this.totalinfoList.Count; i++)
		{
			if (this.totalinfoList[i] != null && !this.totalinfoList[i].gameObject.activeSelf)
			{
				this.totalinfoList[i].gameObject.SetActive(true);
				return this.totalinfoList[i];
			}
		}
		GameObject itemObj = NGUITools.AddChild(this.Gafur1Grid.gameObject, this.Gafur1Item);
		Paypackage_info item = itemObj.GetComponent<Paypackage_info>();
		this.totalinfoList.Add(item);
		return item;
	}
}
