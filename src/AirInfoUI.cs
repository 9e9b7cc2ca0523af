/*
 * Shows one aircraft item in a window with three tabs: info, level upgrade and quality upgrade.
 * InitAirInfoState stores the item and its table row, and it uses State to pick the first tab.
 * InitAirInfo then calls ClickAirBtn, ClickUpgradeBtn or ClickQualityBtn. Each of these calls
 * InitCommon to fill the shared header (icon, frame, stars, level, plane count, attack), then
 * switches panels and radio buttons and refreshes the gift push. The upgrade and quality panels
 * are built from prefabs the first time they are needed, and their effects and backgrounds are
 * cached from them. While enabled, the window listens for item and carrier changes and redraws
 * when the shown item is affected. SetInfoShow turns on a preview mode in which a quality selector
 * and a level slider change the displayed figures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// State holds the open tab (0 info, 1 upgrade, 2 quality). airItem and AirRow must be set by
/// InitAirInfoState before any tab method runs, because each one reads them.
/// </summary>
public class AirInfoUI : ComponentBase
{
	/// <summary>
	/// SetPlaneTitleInfo recolors these tab captions: the active tab is white and the other two use
	/// the muted _GreenTitle color.
	/// </summary>
	public UILabel CheckLa;
	public UILabel UpLevelLa;
	public UILabel UpQualityLa;
	public UILabel Title;

	public GameObject AirInfoPanel;
	/// <summary>
	/// These are not serialized. GetUpgradePanel and GetQualityPanel create them on first access,
	/// so read them only through those getters.
	/// </summary>
	GameObject UpgradePanel;
	GameObject QualityPanel;
	public GameObject AirDesc;
	public GameObject AllBtnObj;
	/// <summary>
	/// Indexed by tab number (0 info, 1 upgrade, 2 quality). SetTypeBtn and the ChangeRadioButton
	/// calls index it directly, so it needs at least three entries.
	/// </summary>
	public GameObject[] Buttons;
	public AirInfo Airinfo;
	AirUpgrade Airupgrade;
	AirQuality Airquality;
	/// <summary>
	/// Templates for the floating increase popups. InitCommon clones more of them when every pooled
	/// copy is busy.
	/// </summary>
	public AirAddNums AddAttack;
	public AirAddNums AddAirNums;
	
	public UITexture PlaneIcon;
	public GameObject PlayerPos;
	
	/// <summary>
	/// InitCommon activates exactly one of these three frames for EvolutionaryQuality 1, 2 or 3.
	/// Any other value leaves them as they were.
	/// </summary>
	public GameObject putong;
	public GameObject bojin;
	public GameObject heijin;

	public UISprite QualitySpr;
	
	public UILabel PlaneLevel;
	public UILabel PlaneNumLabel;
	public UILabel PlaneNumLabel2;
	/// <summary>
	/// The green "+N" suffix that the upgrade and quality tabs append to PlaneNumLabel. InitCommon
	/// resets it to null.
	/// </summary>
	public string PlaneNumLabel2Str = null;
	public UILabel PlaneNameLabel;
	public UILabel PlaneTypeLabel;
	public UILabel PlaneAtkLabel;
	public UILabel PlaneAtkRange;
	public UISlider PlaneAtkSlider;
	public UISprite PlaneAtkSliderSpr;

	public AirAddAndSubSlider AirSlider;
	public AirSelectQuality AirSelectQual;

    public GameObject ObjTitleInfoNode;

    public UIRadioButton BtnScore;

    public UIRadioButton BtnDesc;

    public UISprite Back;

	public GameObject GiftParent;
	public UpGiftUI GiftUI;
	
	/// <summary>
	/// Taken from the AirUpgrade component on first use by GetEffect and GetUpLevelEffect.
	/// </summary>
	GameObject Effect;
	GameObject UpLevelEffect;

	int State;
	ExlRow AirRow;
	PBItem airItem;
	/// <summary>
	/// The last values InitCommon displayed. A later call that shows a larger value pops the
	/// difference, for example 120 then 150 pops +30. Zero counts as "no previous value", so the
	/// first display never pops.
	/// </summary>
	int OldAttack = 0;
	int OldAirNum = 0;
	/// <summary>
	/// Pools of popup instances. A popup is free while its GameObject is inactive.
	/// </summary>
	List<AirAddNums> AddAttackList = new List<AirAddNums>();
	List<AirAddNums> AddAirNumsList = new List<AirAddNums>();
	Vector3 UpV3 = new Vector3(0, 0, 0);
	/// <summary>
	/// Entry point for showing an item. AllBtnObj is shown unless isPve. The Old counters are reset
	/// so a newly opened item shows no increase popups. id becomes State and selects the first tab.
	/// </summary>
	public void InitAirInfoState(PBItem airItem, ExlRow AirRow, int id = 0, bool isOnAC = false, bool isshowDecomposeBtn1 = false, bool isPve = false)
    {
        if (AllBtnObj != null)
            AllBtnObj.SetActive(true);

        if (isPve && AllBtnObj != null)
        {
            AllBtnObj.SetActive(false );
        }

        ObjTitleInfoNode.SetActive(false);
		OldAirNum = 0;
		OldAttack = 0;
		this.isOnAC = isOnAC;
		this.airItem = airItem;
		this.AirRow = AirRow;
		this.State = id;
		// The tooltip texts are cached here for PressIcon.
		PlaneTipName = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
		PlaneTipLabel = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.EquipTip).ToString());
        this.Title.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
        InitAirInfo();

        // Whether the decompose button may show depends on the plane type, and ShowDecomposeBtn
        // also checks the module switch.
        int typeId = (int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        ShowDecomposeBtn(ExlField_PlaneInfo.GetIfResolve(typeId));
	}

    Color _WhiteTitle = new Color(1, 1, 1, 1);   
    Color _GreenTitle = new Color(94/255f, 131/255f, 141/255f, 1);   
    /// <summary>
    /// Only 1, 2 and 3 are handled; any other value leaves the caption colors unchanged.
    /// </summary>
    void SetPlaneTitleInfo(int TitleColor)
    {
        switch (TitleColor)
        { 
            case 1:
                CheckLa.color = _WhiteTitle;
                UpLevelLa.color = _GreenTitle;
                UpQualityLa.color = _GreenTitle;
                break;
            case 2:
                CheckLa.color = _GreenTitle;
                UpLevelLa.color = _WhiteTitle;
                UpQualityLa.color = _GreenTitle;
                break;
            case 3:
                CheckLa.color = _GreenTitle;
                UpLevelLa.color = _GreenTitle;
                UpQualityLa.color = _WhiteTitle;
                break;
        }
    }

	
	/// <summary>
	/// Every enable appends the serialized templates to the pools and subscribes to the two Game
	/// events. OnDisable removes the handlers so a hidden window does not redraw.
	/// </summary>
	void OnEnable()
	{
		AddAttackList.Add(AddAttack);
		AddAirNumsList.Add(AddAirNums);
		
		SetWeakGuide(false);
		// The static field lets the static HideWeakGuide reach the finger of the most recently
		// enabled window.
		WeakGuideFingerObj =	WeakGuideFinger;
		Game.Instance.AirItemAdd += AirItemAdd;
		Game.Instance.AirOnACChanged += AirOnACChanged;
		PlaySound();
	}
	
	void PlaySound()
	{
		// Plays a one-shot clip from the asset cache each time the window is enabled. Nothing
		// plays if the clip does not load.
		AudioClip a = GameAssetCache.LoadAudioClip(17);
		if(a != null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(a);
		}
	}
	
	void OnDisable()
	{
		Game.Instance.AirItemAdd -= AirItemAdd;
		Game.Instance.AirOnACChanged -= AirOnACChanged;
	}
	
	
	/// <summary>
	/// The match is on item_id. The new item replaces the stored one and the current tab is
	/// redrawn, so a level increase pops through InitCommon.
	/// </summary>
	void AirItemAdd(PBItem Equip)
	{
		if(Equip.item_id == airItem.item_id)
		{
			airItem = Equip;
			InitAirInfo();
		}
	}
	
	/// <summary>
	/// The match is on the plane's produce_id. The new plane info replaces the stored one, the
	/// current tab is redrawn and the click effect is replayed.
	/// </summary>
	void AirOnACChanged(PBPlaneInfo info)
	{
		if(info.produce_id == airItem.plane.produce_id)
		{
			airItem.plane = info;
			InitAirInfo();
			PlayClickEffect();
		}
	}




    Color Red = new Color(194 / 255f, 14 / 255f, 16 / 255f, 1);

    /// <summary>
    /// Fills the header shared by all tabs. showTween false suppresses the popups but still updates
    /// OldAirNum and OldAttack. addquality raises the shown quality by one, capped at 6: quality 5
    /// becomes 6, and 6 stays 6.
    /// </summary>
    void InitCommon(bool showTween = true, bool addquality = false)
	{
		PlaneAtkLabel.text = string.Empty;
        PlaneNumLabel2Str = null;
		PlaneNumLabel2.gameObject.SetActive(false);
		PlaneIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID)));
		PlaneIcon.MakePixelPerfect();
        // The position and the scale are each applied only when the table gives exactly two parts.
        // float.Parse throws if either part is not a number.
        string[] posStr = ExlField_AirPlane.GetDesShowPos((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
        if (posStr.Length == 2)
        {
            PlayerPos.transform.localPosition = new Vector3(float.Parse(posStr[0]), float.Parse(posStr[1]), 0);
        }
        string[] showStr = ExlField_AirPlane.GetDesShow((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
        if (showStr.Length == 2)
        {
            PlayerPos.transform.localScale = new Vector3(float.Parse(showStr[0]), float.Parse(showStr[1]),1);
        }
		switch((int)AirRow.GetRowField(ExlField_AirPlane.EvolutionaryQuality))
		{
		case 1:
			putong.SetActive(true);
			bojin.SetActive(false);
			heijin.SetActive(false);
			
			break;
		case 2:
			putong.SetActive(false);
			bojin.SetActive(true);
			heijin.SetActive(false);
			break;
		case 3:
			putong.SetActive(false);
			bojin.SetActive(false);
			heijin.SetActive(true);
			break;
		}
        
		// quality drives the background tint, the quality icon and the level label color below.
		int quality = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);
		if(addquality)
		{
			if(quality < 6)
			{
				quality +=1;
			}
		}

        SetTitleBgColor(quality);

        QualitySpr.spriteName = Game.DockMgr.GetqualityIcon(quality);
        // The quality sprite name is set but the sprite is kept hidden.
        QualitySpr.gameObject.SetActive(false);
	
		int starNum =  (int)AirRow.GetRowField(ExlField_AirPlane.PlaneStart);
		
		PlaneStarsManager.AddPlanStars(starNum, 28, this.gameObject, new Vector2(20, 172), 
		                               0.8f, PlaneStarsManager.AlignType.Left);

        PlaneLevel.color = AirItemList.GetqualityLineIcon(quality);
		PlaneLevel.text = " " + airItem.plane.level; 
        int typeId = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        int NextId = (int)ExlField_AirPlane.GetPlaneRowByTypeIdAndQuality(typeId,quality).GetRowField(ExlField_AirPlane.PlaneID);
        NextId = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneID);
		// The plane count is the table value for this plane id and level plus the total of the
		// AirNums_ADD boost.
		int AirNums = ExlField_AirPlane.GetAirPlaneNum(NextId, airItem.plane.level)+Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.AirNums_ADD);
		// The first inactive popup in the pool is reused. If none is free and showTween is on, a
		// clone of the template is added under the same parent and kept in the pool.
		if(AirNums > OldAirNum && OldAirNum!=0)
		{
			bool CanShow = false;
			for(int i = 0; i < AddAirNumsList.Count; i++)
			{
				if(!AddAirNumsList[i].gameObject.activeSelf)
				{
					if(showTween)
					{
						AddAirNumsList[i].InitAirAddNums(AirNums - OldAirNum);
						playEffect();
					}
					
					CanShow = true;
					break;
				}
			}
			if(!CanShow && showTween)
			{
				GameObject Temp = NGUITools.AddChild(AddAirNums.transform.parent.gameObject, AddAirNums.gameObject);
				AirAddNums aiAdan = Temp.GetComponent<AirAddNums>();
				AddAirNumsList.Add(aiAdan);
				aiAdan.InitAirAddNums(AirNums - OldAirNum);
				playEffect();
			}
		}
		// This is stored even without a popup, so the next call compares against the value just
		// shown.
		OldAirNum = AirNums;


	
		// Every branch sets the text through ToQianFenHaoString. The color is reset to white
		// except when the count exceeds the carrier's recorded nonzero value, where the current
		// color is kept.
		if(isOnAC)
		{
			int oldairnums = Game.CVMgr.GetCommondByAirId(airItem.plane.produce_id);
			if(isOnAC && AirNums > oldairnums && oldairnums != 0)
			{
				PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(AirNums);
			}
			else
			{
				PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(AirNums);
				PlaneNumLabel.color = UnityEngine.Color.white;
			}
		}
		else
		{
			PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(AirNums);
			PlaneNumLabel.color = UnityEngine.Color.white;
		}
		
		
		
        PlaneNameLabel.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
		PlaneTypeLabel.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
		
		
		// MaxAttack is the denominator of the attack slider value below.
		int MaxAttack = (int)AirRow.GetRowField(ExlField_AirPlane.MaxNum);
		int attack = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level);
		
		// This uses the same pooling as the plane-count popup, but the condition is OldAttack > 0
		// instead of a nonzero check.
		if(attack > OldAttack && OldAttack > 0)
		{
			bool CanShow = false;
			for(int i = 0; i < AddAttackList.Count; i++)
			{
				if(!AddAttackList[i].gameObject.activeSelf)
				{
					if(showTween)
					{
						AddAttackList[i].InitAirAddNums(attack - OldAttack);
						playEffect();
					}
					CanShow = true;
					break;
				}
			}
			if(!CanShow && showTween)
			{
				GameObject Temp = NGUITools.AddChild(AddAttack.transform.parent.gameObject, AddAttack.gameObject);
				AirAddNums aiAdan = Temp.GetComponent<AirAddNums>();
				AddAttackList.Add(aiAdan);
				aiAdan.InitAirAddNums(attack - OldAttack);
				playEffect();
			}
		}
		OldAttack = attack;
		string AttackParty = string.Empty;
		// Enemy_Eff is a comma list. A single "-1" yields an empty range text. Otherwise the
		// entries other than 11 are counted: "1,2,11" gives "2", and a count of zero also leaves
		// the text empty. int.Parse throws on a non-numeric entry.
		string parties = ExlDataMgr.AttackType.GetRowById((int)AirRow.GetRowField(ExlField_AirPlane.AttackWay)).GetRowField(ExlField_AttackType.Enemy_Eff).ToString();
		string[] PriorParty = parties.Split(',');
		if(PriorParty.Length < 2 && int.Parse(PriorParty[0]) == -1)
		{
			AttackParty = "";
		}
		else
		{
			int targetKindCount =0;
			for(int i=0; i<PriorParty.Length; i++)
			{
				if (int.Parse (PriorParty[i]) != 11)
				{
					targetKindCount ++;
				}
			}
			if (targetKindCount > 0)
				AttackParty = targetKindCount.ToString();
		}
		
		PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(attack);
		PlaneAtkSlider.value = attack/(float)MaxAttack;
		PlaneAtkRange.text = AttackParty;	
		SetAttackColor(quality);
	}
	
	/// <summary>
	/// Turning the object off and then on restarts its effect, so back-to-back calls replay it from
	/// the start.
	/// </summary>
	void playEffect(){
		 GetUpLevelEffect().SetActive(false);
		GetUpLevelEffect().SetActive(true);
	}
	
	 void PlayClickEffect(){
		GetEffect().SetActive(false);
		GetEffect().SetActive(true);
	}
	
	void SetAttackColor(int quality)
	{
	}

    /// <summary>
    /// Qualities 1 to 6 each map to one tint, which is applied to the info background and to the
    /// upgrade and quality backgrounds. Calling the getters here creates both panels if they do not
    /// exist yet. Any other quality leaves the colors unchanged.
    /// </summary>
    void  SetTitleBgColor(int quality)
    {
        switch (quality)
        { 
            case 1:
                Color a = new Color(165 / 255f, 192 / 255f, 212 / 255f);
                InfoBg.color = a;
                InfoBgColor.SetDiColor(a);

                GetUpLevelBg().color = a;
                GetUpLevelBgColor().SetPinColor(a);
                GetUpLevelBgColor().SetDiColor(a);

                GetQualityLevelBg().color = a;
                GetQualityLevelBgColor().SetPinColor(a);
                GetQualityLevelBgColor().SetDiColor(a);

                break;
            case 2:

                Color b = new Color(161 / 255f, 240 / 255f, 159 / 255f);
                InfoBg.color = b;
                InfoBgColor.SetDiColor(b);

                GetUpLevelBg().color = b;
                GetUpLevelBgColor().SetPinColor(b);
                GetUpLevelBgColor().SetDiColor(b);

                GetQualityLevelBg().color = b;
                GetQualityLevelBgColor().SetPinColor(b);
                GetQualityLevelBgColor().SetDiColor(b);

                break;
            case 3:

                Color c = new Color(133 / 255f, 185 / 255f, 248 / 255f);
                InfoBg.color = c;
                InfoBgColor.SetDiColor(c);

                GetUpLevelBg().color = c;
                GetUpLevelBgColor().SetPinColor(c);
                GetUpLevelBgColor().SetDiColor(c);

                GetQualityLevelBg().color = c;
                GetQualityLevelBgColor().SetPinColor(c);
                GetQualityLevelBgColor().SetDiColor(c);
                
                break;
            case 4:

                Color d = new Color(186 / 255f, 145 / 255f, 244 / 255f);
                InfoBg.color = d;
                InfoBgColor.SetDiColor(d);

                GetUpLevelBg().color = d;
                GetUpLevelBgColor().SetPinColor(d);
                GetUpLevelBgColor().SetDiColor(d);

                GetQualityLevelBg().color = d;
                GetQualityLevelBgColor().SetPinColor(d);
                GetQualityLevelBgColor().SetDiColor(d);

                break;
            case 5:

                Color e = new Color(255 / 255f, 207 / 255f, 122 / 255f);
                InfoBg.color = e;
                InfoBgColor.SetDiColor(e);

                GetUpLevelBg().color = e;
                GetUpLevelBgColor().SetPinColor(e);
                GetUpLevelBgColor().SetDiColor(e);

                GetQualityLevelBg().color = e;
                GetQualityLevelBgColor().SetPinColor(e);
                GetQualityLevelBgColor().SetDiColor(e);

                break;
            case 6:

                Color f = new Color(255 / 255f, 135 / 255f, 135 / 255f);
                InfoBg.color = f;
                InfoBgColor.SetDiColor(f);

                GetUpLevelBg().color = f;
                GetUpLevelBgColor().SetPinColor(f);
                GetUpLevelBgColor().SetDiColor(f);

                GetQualityLevelBg().color = f;
                GetQualityLevelBgColor().SetPinColor(f);
                GetQualityLevelBgColor().SetDiColor(f);
                
                break;
        }
    }

    public CVSortSpColor InfoBgColor;
    public UISprite InfoBg;

    CVSortSpColor UpLevelBgColor;
    UISprite UpLevelBg;

    CVSortSpColor QualityLevelBgColor;
    UISprite QualityLevelBg;



    public GameObject WeakGuideFinger;
	/// <summary>
	/// Static so HideWeakGuide can be called without an instance. It holds whichever finger
	/// OnEnable stored last.
	/// </summary>
	static		GameObject WeakGuideFingerObj;
	/// <summary>
	/// Opens the tab held in State. The quality tab may return early if the factory level is too
	/// low. The weak guide is opened for recommended quest 14001 unless the quality tab is current.
	/// Finally the attribute info view is shown instead of the diagram.
	/// </summary>
	public void InitAirInfo()
	{
		switch(State)
		{
			case 0:
			ClickAirBtn();
			break;
			case 1:
			ClickUpgradeBtn();
			break;
			case 2:
			ClickQualityBtn();
			break;
		}
		if(State != 2 && AjustQuest.Instance != null && AjustQuest.Instance.RecommonedID == 14001)
		{
			WorldUIMain.Instance.OpenWeakGuide();
		}
        setAttrDiagramOrInfo(true);
	}

    public GameObject AirInfoObj;
    public AttrDiagramMgr AirDiagramObj;
    UILabel CheckDecLabel;
    /// <summary>
    /// Sets the toggle label and fills the attribute diagram for the plane's id. Used only by
    /// SetInfoShow.
    /// </summary>
    void setDiagram()
    {
        if (CheckDecLabel != null)
        {
            CheckDecLabel.text =  ExlDataMgr.GetText(2000565);
        }
        if (AirDiagramObj != null)
        {
            AirDiagramObj.Init( 5, 72);
            AirDiagramObj.SetDiagram(2,airItem.plane.plane_id);
        }
    }
    /// <summary>
    /// true shows AirInfoObj and hides the diagram; false does the reverse. Either object may be
    /// null.
    /// </summary>
    void setAttrDiagramOrInfo(bool isactive)
    {
        if (AirInfoObj != null)
        {
            AirInfoObj.SetActive(isactive);
        }
        if (AirDiagramObj != null)
        {
            AirDiagramObj.gameObject.SetActive(!isactive);
        }
    }
    bool isClickSlider;
    /// <summary>
    /// Each call flips between the info view and the diagram, and the label text changes to match.
    /// </summary>
    public void OnClickDiagramOrSlider()
    {
        if (isClickSlider == false)
        {
            setAttrDiagramOrInfo(true);
            isClickSlider = true;
            if (CheckDecLabel != null)
            {
                CheckDecLabel.text = ExlDataMgr.GetText(2000564);
            }
        }
        else
        {
            setAttrDiagramOrInfo(false);
            isClickSlider = false;
            if (CheckDecLabel != null)
            {
                CheckDecLabel.text = ExlDataMgr.GetText(2000565);
            }
        }

    }
	public static void HideWeakGuide()
	{
		if(WeakGuideFingerObj != null)
		WeakGuideFingerObj.SetActive(false);
	}
	/// <summary>
	/// Shows the finger only for the quest-guided case where the current tab's action is not yet
	/// possible. On the upgrade tab, x = index*140-140 places it under the needed item: index 1
	/// gives 0 and index 2 gives 140.
	/// </summary>
	public void JudgeWeakGuide()
	{
		if(AjustQuest.Instance != null)
		{
			if(State == 1 && AjustQuest.Instance.RecommonedID == 14006 && Game.QuestMgr.GetRecommonedQuestId() == 14006 && airItem != null && !AirUpgrade.CanUpgraade(airItem, false, false))
			{
				SetWeakGuide(true);
				if(WeakGuideFinger != null)
				{
					WeakGuideFinger.transform.localPosition = new Vector3(AirUpgrade.GetNeedItemIndex(airItem)*140-140, -130, 0);
				}
			}
			if(State == 2 && AjustQuest.Instance.RecommonedID == 14001 && Game.QuestMgr.GetRecommonedQuestId() == 14001 && airItem != null && !AirQuality.CanQualityUp(airItem, false, true))
			{
				if(WeakGuideFinger != null)
				{
					WeakGuideFinger.transform.localPosition = new Vector3(215, -190, 0);
				}
				SetWeakGuide(true);
			}
		}
	}
	

	
	
	/// <summary>
	/// Tab 0. InitCommon runs before the panel switch. For ChangeRadioButton, the active tab's
	/// button gets 0 as its first argument and the others get 1. Calling the panel getters here
	/// instantiates both panels even on the info tab. InitGiftUI(-1) clears the gift item.
	/// </summary>
	public void ClickAirBtn()
	{
		SetWeakGuide(false);
        SetPlaneTitleInfo(1);
        InitCommon(true, false);
		State = 0;
		SetTypeBtn();
		AirInfoPanel.SetActive(true);
        ObjTitleInfoNode.SetActive(false);
		GetQualityPanel().SetActive(false);
		GetUpgradePanel().SetActive(false);
		AirDesc.SetActive(true);
		Game.Instance.ChangeRadioButton(0, Buttons[0], 172);
		Game.Instance.ChangeRadioButton(1, Buttons[1], 171);
		Game.Instance.ChangeRadioButton(1, Buttons[2], 170);
		Airinfo.Init(airItem, airItem.plane, AirRow);

	    InitGiftUI(-1);
	}
	
	
	
	/// <summary>
	/// Tab 1. Both effects are hidden before InitCommon, so only a popup from this refresh replays
	/// them. Below maximum level, the next-level gains are appended in NGUI color tags: attack 100
	/// with 120 at the next level shows "100[3DDB29]+20".
	/// </summary>
	public void ClickUpgradeBtn()
	{
		SetWeakGuide(false);
		SetPlaneTitleInfo(2);
		GetEffect().SetActive(false);
        ObjTitleInfoNode.SetActive(false);
		GetUpLevelEffect().SetActive(false);
		InitCommon(true, false);
		State = 1;
		SetTypeBtn();
		AirInfoPanel.SetActive(false);
        ObjTitleInfoNode.SetActive(false);
		GetQualityPanel().SetActive(false);
		GetUpgradePanel().SetActive(true);
		AirDesc.SetActive(true);
		Game.Instance.ChangeRadioButton(1, Buttons[0], 171);
		Game.Instance.ChangeRadioButton(0, Buttons[1], 172);
		Game.Instance.ChangeRadioButton(1, Buttons[2], 170);
		GetAirUpgrade().InitAirUpgrade(airItem, AirRow);
		// Called by name after 0.1 s, so renaming SendToGuide breaks this call.
		Invoke("SendToGuide", 0.1f);
		
		if(airItem.plane.level != ExlField_AirPlane.GetLevelMax(airItem.plane.plane_id))
		{
			int MaxAttack = (int)AirRow.GetRowField(ExlField_AirPlane.MaxNum);
			int attack 		 = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level);
			int nextAttack = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level+1);
			PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(attack)+"[3DDB29]+"+GameCoinUtil.ToQianFenHaoString(nextAttack - attack);
			int airplaneNum =  ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);
			int NextNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level + 1);
			if(PlaneNumLabel2.gameObject.activeSelf)
			{
				PlaneNumLabel2.gameObject.SetActive(false);	
			}
			PlaneNumLabel2Str = "[3DDB29]+"+GameCoinUtil.ToQianFenHaoString(NextNum - airplaneNum);
            // Appended to the count text InitCommon has just written.
            PlaneNumLabel.text += PlaneNumLabel2Str;
		}
		else
		{
			PlaneNumLabel2.gameObject.SetActive(false);
		}
		InitGiftUI(0);

		
		JudgeWeakGuide();
	}

    bool isOnAC = false;

	/// <summary>
	/// Tab 2. If the factory is below level 6, a message is pushed, SetTypeBtn reselects the
	/// current tab's button and State stays unchanged. Otherwise InitCommon shows the quality one
	/// step up.
	/// </summary>
	public void ClickQualityBtn()
	{
		SetWeakGuide(false);
		WorldUIMain.Instance.HideWeakGuide();
		int temLevel = Game.CityMgr.BuildLevel(BuildingType.AircraftFactory);
		if (temLevel < 6)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127010, false);
			SetTypeBtn();
			return;
		}
		SetPlaneTitleInfo(3);
		InitCommon(true, true);
		State = 2;
		SetTypeBtn();
		AirInfoPanel.SetActive(false);
        ObjTitleInfoNode.SetActive(false);
		GetQualityPanel().SetActive(true);
		GetUpgradePanel().SetActive(false);
		Game.Instance.ChangeRadioButton(1, Buttons[0], 171);
		Game.Instance.ChangeRadioButton(1, Buttons[1], 170);
		Game.Instance.ChangeRadioButton(0, Buttons[2], 172);
		GetAirQuality().InitAirQuality(airItem, AirRow, isOnAC);
		int quality = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);
		// The gains are computed at the same level for the row named by NextID. Without a next
		// row, no delta is appended.
		int nextID = (int)AirRow.GetRowField(ExlField_AirPlane.NextID);
		ExlRow nextRow = ExlDataMgr.AirPlane.GetRowById(nextID);
		if(nextRow != null)
		{
			int attack 		 = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level);
			int nextAttack = ExlField_AirPlane.GetAirPlaneAttack(nextID, airItem.plane.level);
			PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(attack)+"[3DDB29]+"+GameCoinUtil.ToQianFenHaoString(nextAttack - attack);
			int airplaneNum =  ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);
			int NextNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id+1, airItem.plane.level);
			
			PlaneNumLabel2Str ="[3DDB29]+"+GameCoinUtil.ToQianFenHaoString(NextNum - airplaneNum);
            PlaneNumLabel.text += PlaneNumLabel2Str;
			
			int qaulityMax = (int)AirRow.GetRowField(ExlField_AirPlane.MaxNum);
		}
		
		InitGiftUI(1);
		
		
		JudgeWeakGuide();
	}
	
	string PlaneTipName;
	string PlaneTipLabel;
	public void PressIcon()
	{
		DesTipMgr.OnenTip(PlaneTipName, PlaneTipLabel, gameObject,new Vector3(0f,120,0f));
	}
	
	public void RelaseIcon()
	{
			DesTipMgr.CloseTip();
	}
	
	/// <summary>
	/// These two show and close a tooltip with a fixed text, paired like PressIcon and RelaseIcon.
	/// </summary>
	public void ClickAirNumsDown()
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(3280), gameObject ,new Vector3(-50f,120f,0f),false);
	}
	
	public void ClickAirNumsUp()
	{
		DesTipMgr.CloseTip();
	}

	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase();
	}
	
	public void SendToGuide()
	{
		Game.C2CGuide();
	}


    public void SetWeakGuide(bool temp = false)
    {
        if (WeakGuideFinger != null)
        {
            WeakGuideFinger.SetActive(temp);
        }
    }



    /// <summary>
    /// Enters preview mode: it fills the diagram, hides the tab buttons and decompose button, shows
    /// the diagram side and the title node, and primes the quality selector and level slider with
    /// the item's real values.
    /// </summary>
    public void SetInfoShow()
    {
        setDiagram();
        if (AllBtnObj != null)
        {
            AllBtnObj.SetActive(false);
        }
        setAttrDiagramOrInfo(false);
        BtnDesc.Set(false);
        BtnScore.Set(true);
        DecomposeBtn.gameObject.SetActive(false);
        ObjTitleInfoNode.SetActive(true);

        InitialChangeQualNode((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality), airItem.plane.level);
    }


    public void setCheckDecBtn(bool isactive)
    {

    }

	/// <summary>
	/// Only the button at index State is set. A State outside the array touches none of them.
	/// </summary>
	void SetTypeBtn()
	{
		for(int i = 0; i < Buttons.Length; i++)
		{
			if(i == State)
			{
				Buttons[State].GetComponent<UIRadioButton>().Set(true);
			}
		}
	}
	
	
	
	public void OnClickDec()
	{
		setAttrDiagramOrInfo(true);
	}

	public void OnClickScore()
	{
		setAttrDiagramOrInfo(false);
	}

	public UIButton DecomposeBtn;
	public GameObject LVAndAttack;
	public GameObject ItemParents;
	/// <summary>
	/// Refuses decomposition when the plane is in the timed upgrade queue or matches the role's
	/// current plane info. It also refuses when a negative item_id, negated as a formation id (-3
	/// gives 3), is the alert formation or a formation whose state is neither NOT_FORMATION nor
	/// PVE. Otherwise it opens the decompose window.
	/// </summary>
	public void ClickDecomposeBtn()
	{
        if (airItem == null || airItem.plane == null)
        {
            return;
        }
        int produceId = QueueTimeUI.AirIdOfQueueTimeUpPlane();
        if (produceId == airItem.plane.produce_id)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127133, false);
            return;
        }

        if (Game.Instance.ClientRoleInfo != null && Game.Instance.ClientRoleInfo.planeInfo != null &&
            Game.Instance.ClientRoleInfo.planeInfo.info != null &&
            Game.Instance.ClientRoleInfo.planeInfo.info.produce_id == airItem.plane.produce_id)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127133, false);
            return;
        }

        int shipId = -airItem.item_id;
        if (shipId > 0)
        {
            if (shipId == Game.DockMgr.AlertFormationID)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127114, false);
                return;
            }
            for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
            {
                if (Game.DockMgr.WarShipFormation[i].formationId == shipId &&
                    Game.DockMgr.WarShipFormation[i].state != (int)FormationState.Formation_NOT_FORMATION &&
                    Game.DockMgr.WarShipFormation[i].state != (int)FormationState.Formation_PVE)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127114, false);
                    return;
                }
            }
        }


		ComponentBase t = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirDecomposeUI", 0);
		AirDecomposeUI cp = (AirDecomposeUI)t;
        cp.InitDecomposeUI(airItem);
	}

	/// <summary>
	/// If the DecomposeAir module is switched off, the button is hidden whatever canDecompose is.
	/// </summary>
	void ShowDecomposeBtn(bool canDecompose)
	{
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.DecomposeAir))
        {
            DecomposeBtn.gameObject.SetActive(false);
            return;
        }
		if(canDecompose)
		{
				DecomposeBtn.gameObject.SetActive(true);
		}
		else
		{
				DecomposeBtn.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The panel is created once under ItemParents and reused for as long as the field still refers
	/// to it.
	/// </summary>
	GameObject GetUpgradePanel()
	{
		if(UpgradePanel == null)
		{
			UpgradePanel = NGUITools.AddChild(ItemParents,(GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirUpgradePanel"));
		}
		return UpgradePanel;
	}
	
	GameObject GetQualityPanel()
	{
		if(QualityPanel == null)
		{
			QualityPanel = NGUITools.AddChild(ItemParents,(GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirQualityPanel"));
		}
		return QualityPanel;
	}
	
	
	/// <summary>
	/// Expects the AirUpgrade component on the panel's first child. This also creates the panel
	/// when it does not exist yet.
	/// </summary>
	AirUpgrade GetAirUpgrade()
	{
		if(Airupgrade == null)
		{
			Airupgrade = GetUpgradePanel().transform.GetChild(0).GetComponent<AirUpgrade>();
		}
		return Airupgrade;
	}
	
	AirQuality GetAirQuality()
	{
		if(Airquality == null)
		{
			Airquality = GetQualityPanel().transform.GetChild(0).GetComponent<AirQuality>();
		}
		return Airquality;
	}
	
	
	/// <summary>
	/// This getter and the background-color getters below borrow objects from the upgrade or
	/// quality component, so calling any of them builds that panel.
	/// </summary>
	GameObject GetEffect()
	{
		if(Effect == null)
		{
			Effect = GetAirUpgrade().Effect;
		}
		return Effect;
	}
	
	GameObject GetUpLevelEffect()
	{
		if(UpLevelEffect == null)
		{
			UpLevelEffect = GetAirUpgrade().UpLevelEffect;
		}
		return UpLevelEffect;
	}

    CVSortSpColor GetUpLevelBgColor()
    {
        if (UpLevelBgColor == null)
        {
            UpLevelBgColor = GetAirUpgrade().UpLevelBgColor;
        }
        return UpLevelBgColor;
    }

    UISprite GetUpLevelBg()
    {
        if (UpLevelBg == null)
        {
            UpLevelBg = GetAirUpgrade().UpLevelBg;
        }
        return UpLevelBg;
    }




    CVSortSpColor GetQualityLevelBgColor()
    {
        if (QualityLevelBgColor == null)
        {
            QualityLevelBgColor = GetAirQuality().QualityLevelBgColor;
        }
        return QualityLevelBgColor;
    }

    UISprite GetQualityLevelBg()
    {
        if (QualityLevelBg == null)
        {
            QualityLevelBg = GetAirQuality().QualityLevelBg;
        }
        return QualityLevelBg;
    }




    /// <summary>
    /// -1 clears the gift item. 0 (upgrade tab) or 1 (quality tab) is passed with the plane id,
    /// level and quality to look up the pushed gift. The gift UI is refreshed in every case.
    /// </summary>
    public void InitGiftUI(int Uptype)
    {
        if (Uptype < 0)
        {
            Game.UpgradeGiftMgr.Getitem = string.Empty;
        }
        else
        {
            int level = ExlField_AirPlane.GetPlaneQuality(airItem.plane.plane_id);
            Game.UpgradeGiftMgr.Getitem = ExlField_GiftPush.GetItemId(airItem.plane.plane_id, airItem.plane.level, 0, Uptype, level);
        }
        GiftUI.InitUpGiftUI(true);
    }



    #region Equitites

    /// <summary>
    /// The level and quality chosen in the preview. They are written by InitialChangeQualNode and
    /// by the selector and slider callbacks.
    /// </summary>
    int tempPlaneLeve;
    int tempPlaneQual;
    /// <summary>
    /// The selector and slider are initialized and given their callbacks only once, guarded by
    /// IsInitialItems. Every call selects the given quality and moves the slider to the given
    /// level.
    /// </summary>
    void InitialChangeQualNode(int qual, int level)
    {
        tempPlaneQual = qual;
        tempPlaneLeve = level;
        if (AirSelectQual.IsInitialItems == false)
        {
            List<int> qualList = Game.AirPlaneMgr.GetAllQuals();
            AirSelectQual.Initial(qualList, EventRefreshQual);
            AirSlider.Initial(level, Game.AirPlaneMgr.GetMaxLevelPlane(), EventRefreshLevel);
        }
        AirSelectQual.SelectQual(qual);
        AirSlider.RefreshSlider(level);
    }


    void EventRefreshLevel(int level)
    {
        tempPlaneLeve = level;
        RefreshPlaneAttribute();
    }
    void EventRefreshQual(int qual)
    {
        tempPlaneQual = qual;
        RefreshPlaneAttribute();
    }

    /// <summary>
    /// Finds the plane type from the item's plane_id row and renders the row for that type at the
    /// chosen quality. If either row is missing, it returns with the real values kept.
    /// </summary>
    void RefreshPlaneAttribute()
    {
        int cId = airItem.plane.plane_id;
        ExlRow cRow = ExlDataMgr.AirPlane.GetRowById(cId);
        if (cRow == null)
        {
            return;
        }
        int cPid = (int)cRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        ExlRow oRow = AirRow;
        int olevel = airItem.plane.level;

        // The preview borrows the live item: the plane's level and AirRow are overwritten so
        // InitCommon and Airinfo render the chosen level and quality. AirRow and the level are put
        // back at the end so the other tabs keep the real values.
        airItem.plane.level = tempPlaneLeve;
        AirRow = ExlField_AirPlane.GetPlaneRowByTypeIdAndQuality(cPid, tempPlaneQual);
        if (AirRow == null)
        {
            AirRow = oRow;
            airItem.plane.level = olevel;
            return;
        }
        AirSlider.LabNumber.text = tempPlaneLeve.ToString();

        // showTween false suppresses popups, but OldAirNum and OldAttack now hold the preview
        // values.
        InitCommon(false);
        Airinfo.Init(airItem, airItem.plane, AirRow);

        // This overwrites the count InitCommon wrote and leaves out the AirNums_ADD boost total
        // that InitCommon includes.
        int shownum = ExlField_AirPlane.GetAirPlaneNum(((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID)), airItem.plane.level);
        PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(shownum);

        AirRow = oRow;
        airItem.plane.level = olevel;
    }


    #endregion

}
