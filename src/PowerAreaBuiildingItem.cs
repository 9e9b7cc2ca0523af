/*
 * Drives one building entry on the area map. It fills the name, level, hero portrait, appointment
 * slots and pop-up action buttons from a PBPeculiarBuildInfo record held by Game.PowerAreaMgr and
 * from the building's table row. Game events for resources, items, hero changes and language all
 * lead into RefreshBuilding, which calls InitPowerAreaBuiildingItem to rebuild the whole view from
 * the manager's current record. Clicks open or close the button panel (ClickObj) with a
 * TweenScale; its end callback, PlayOver, either rebuilds or hides content, then broadcasts
 * PowerAreaMgr.HideOtherObj so other entries hide or reappear. Each handler added in Awake has a
 * matching removal in OnDestroy, and the two lists must be changed together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using net_pb;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance is tied to one building through BuildingID and the cached BuildingInfo, and most
/// methods assume BuildingInfo was set by an earlier RefreshBuilding or InitPowerAreaBuiildingItem
/// call.
/// </summary>
public class PowerAreaBuiildingItem : MonoBehaviour
{
	public GameObject CanvasObj;
	public Text BuildingName;
	private string _buildingName;
	public Text BuildingLv;
	/// <summary>
	/// Texture path put into HeroIcon each time the view is rebuilt, before InitHero swaps in a
	/// member's icon.
	/// </summary>
	private string kong = "Textures/HeadIcons/yinengqu/tiancai_kong";
	/// <summary>
	/// Copied from info.buildState on every rebuild.
	/// </summary>
	private int _buildingState;
	public GameObject ClickObj;
	public GameObject Btns;
	public Text HeroName;
	public RawImage HeroIcon;
	public BoxCollider HeroBox;
	public Image QualityFg;
	public GameObject HeroObj;
	public GameObject AllOther;
	public GameObject LevelUPBtn;
	public GameObject ExperienceBtn;
	public GameObject FindNewBtn;
	public GameObject AppointBtn;
	[HideInInspector]
	public int BuildingID;
	/// <summary>
	/// Set to true by InitPowerAreaBuiildingItem; while false, clicks go to the detail window built
	/// from OtherBuildingInfo instead of the local buttons.
	/// </summary>
	private bool BoolMine;
	private PowerAreaOtherUI OtherAreaUI;
	private TweenScale TS;
	private PBPeculiarBuildInfo BuildingInfo;
	/// <summary>
	/// Read only on the OnClick and ClickPhoto paths taken while BoolMine is false.
	/// </summary>
	private PBPeculiarBuildShow OtherBuildingInfo;
	/// <summary>
	/// Child panel created on first need in InitPowerAreaBuiildingItem once the building is
	/// unlocked; many paths hide it, and ShowThis and PlayOver re-initialise it.
	/// </summary>
	private PowerAreaState State;
	/// <summary>
	/// Stored by SetClickObj so PlayOver, which runs only after the tween ends, knows whether to
	/// rebuild the item or just hide State and HeroObj.
	/// </summary>
	private bool Refresh;
	/// <summary>
	/// A zero vector marks "not set yet", and SetHeroObjPosition then fills in the default.
	/// </summary>
	private Vector3 HeroObjPosition;
	private Vector3 HeroObjScale;
	public string _CurrBuildingIcon;
	public string _CurrHeroIcon;
	public GameObject Lockdes;
	public Text Des;
	private bool ifOpen;
	public GameObject lockObj;
	private ParticleSystem UpdateEffect;
	/// <summary>
	/// Button slots named by how many buttons are visible (4, 3 or 2) and the slot number from left
	/// to right; SetBtnPosition picks among them. With one button, FindNewBtn uses Position3_2, the
	/// centre slot.
	/// </summary>
	private Vector3 Position4_1 = new Vector3(-160f, -35f, 0f);
	private Vector3 Position4_2 = new Vector3(-60f, -116f, 0f);
	private Vector3 Position4_3 = new Vector3(60f, -116f, 0f);
	private Vector3 Position4_4 = new Vector3(160f, -35f, 0f);
	private Vector3 Position3_1 = new Vector3(-100f, -80f, 0f);
	private Vector3 Position3_2 = new Vector3(0f, -120f, 0f);
	private Vector3 Position3_3 = new Vector3(100f, -80f, 0f);
	private Vector3 Position2_1 = new Vector3(-60f, -90f, 0f);
	private Vector3 Position2_2 = new Vector3(60f, -90f, 0f);
	/// <summary>
	/// Filled by index in InitHeroItems; indices past the list's count are skipped.
	/// </summary>
	public List<PowerAreaAppointHeroItem> HeroItems;
	/// <summary>
	/// Level applied at the last rebuild; ResetLv compares it with the record to decide whether to
	/// play the upgrade effect.
	/// </summary>
	private int buildlevel;
	/// <summary>
	/// The three effect references are created on first play and reused, except
	/// UnlockLandSceneEffect, which is destroyed and cleared after each play.
	/// </summary>
	private GameObject UnlockObject;
	private ParticleSystem UnlockEffect;
	private ParticleSystem UnlockLandSceneEffect;

	private void Awake()
	{
		// Every game event below ends in a rebuild of this item, apart from language changes,
		// which only refresh texts.
		Singleton<Game>.Instance.UpdataPowerAreaBuildings += this.RefreshBuilding;
		Singleton<Game>.Instance.OnResourceUpdate += this.ResourceUpdate;
		Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(this.ItemUpdate);
		Singleton<Game>.Instance.GetAPowerAreaHero += new Game.OnS2CGetAPowerAreaHero(this.GetAHero);
		Singleton<Game>.Instance.AppointAPowerAreaHero += new Game.OnS2CAppointAPowerAreaHero(this.AppointAHero);
		Singleton<Game>.Instance.ExperienceAHero += new Game.OnS2CExperienceAHero(this.ExperienceAhero);
		Singleton<Game>.Instance.RefreshGetAHero += new Game.OnS2CRefreshGetAHero(this.RefreshGetAHero);
		Singleton<Game>.Instance.ChangeLanguageEvt += new Game.OnChangeLanguage(this.ChangeLanguage);
		PowerAreaMgr._closeWindowsObjEvent += new PowerAreaMgr.OnCloseWindowsObjEvent(this.closeWindowsObj);
		PowerAreaMgr.OnHideOtherObjEvent += new PowerAreaMgr.OnHideOtherObj(this.hideOtherObj);
	}

	private void OnDestroy()
	{
		// Removing a new delegate built from the same method and instance works because delegate
		// equality compares target and method.
		Singleton<Game>.Instance.UpdataPowerAreaBuildings -= this.RefreshBuilding;
		Singleton<Game>.Instance.OnResourceUpdate -= this.ResourceUpdate;
		Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(this.ItemUpdate);
		Singleton<Game>.Instance.GetAPowerAreaHero -= new Game.OnS2CGetAPowerAreaHero(this.GetAHero);
		Singleton<Game>.Instance.AppointAPowerAreaHero -= new Game.OnS2CAppointAPowerAreaHero(this.AppointAHero);
		Singleton<Game>.Instance.ExperienceAHero -= new Game.OnS2CExperienceAHero(this.ExperienceAhero);
		Singleton<Game>.Instance.RefreshGetAHero -= new Game.OnS2CRefreshGetAHero(this.RefreshGetAHero);
		Singleton<Game>.Instance.ChangeLanguageEvt -= new Game.OnChangeLanguage(this.ChangeLanguage);
		PowerAreaMgr._closeWindowsObjEvent -= new PowerAreaMgr.OnCloseWindowsObjEvent(this.closeWindowsObj);
		PowerAreaMgr.OnHideOtherObjEvent -= new PowerAreaMgr.OnHideOtherObj(this.hideOtherObj);
	}

	private void OnEnable()
	{
		// Reapplies translated texts whenever the object is enabled; it does nothing until
		// BuildingInfo has been set.
		this.ChangeLanguage();
	}

	private void ChangeLanguage()
	{
		if (this.BuildingInfo != null)
		{
			// Builds the text from the table row: the translated name, the lock description (text
			// 2002000 formatted with the prerequisite's name and level), and the level label,
			// which is text 2000051, a space and the level (level 5 gives "<text> 5").
			ExlRow lineByBuildingId = ExlField_AbilityAreaBuiding.GetLineByBuildingId(this.BuildingInfo.buildId);
			this._buildingName = ExlDataMgr.GetTranslation(lineByBuildingId.GetRowField(ExlField_AbilityAreaBuiding.BuildingText).ToString());
			this.BuildingName.text = ExlDataMgr.GetAyu(this._buildingName);
			this.Des.text = ExlDataMgr.GetAyu(string.Format(ExlDataMgr.GetText(2002000), this.getPrepositionName(), ExlField_AbilityAreaBuiding.GetPrepositionLvByBuildingID(this.BuildingInfo.buildId)));
			this.BuildingLv.text = ExlDataMgr.GetAyu(string.Format("{0}{1}{2}", ExlDataMgr.GetText(2000051), " ", this.BuildingInfo.buildLevel));
		}
	}

	private void ResourceUpdate(int type)
	{
		// The argument is ignored; any resource change triggers a full rebuild.
		this.RefreshBuilding();
	}

	private void ItemUpdate(int id)
	{
		this.RefreshBuilding();
	}

	private void GetAHero(PBPeculiarMemberInfo info)
	{
		// Hidden items skip the work; they are rebuilt on the next refresh.
		if (base.gameObject == null || !base.gameObject.activeSelf)
		{
			return;
		}
		// Only the building the manager has selected is rebuilt. The incoming member info is
		// ignored because InitPowerAreaBuiildingItem fetches the record again by id.
		if (Game.PowerAreaMgr.Buildingid == this.BuildingInfo.buildId)
		{
			this.InitPowerAreaBuiildingItem(this.BuildingInfo);
		}
	}

	private void AppointAHero()
	{
		this.RefreshBuilding();
	}

	private void ExperienceAhero()
	{
		this.RefreshBuilding();
	}

	private void RefreshGetAHero()
	{
		this.RefreshBuilding();
	}

	private void RefreshBuilding()
	{
		// Closes the loading indicator before any early return, so it closes even when no record
		// exists for BuildingID.
		LittleLoading.Close();
		if (this.BuildingInfo == null)
		{
			this.BuildingInfo = Game.PowerAreaMgr.GetBuildingInfo(this.BuildingID);
		}
		// With no record for this building, nothing is drawn.
		if (this.BuildingInfo == null)
		{
			return;
		}
		// Fetched again so the rebuild uses the manager's latest record rather than the cached
		// one.
		PBPeculiarBuildInfo buildingInfo = Game.PowerAreaMgr.GetBuildingInfo(this.BuildingID);
		this.InitPowerAreaBuiildingItem(buildingInfo);
	}

	public void InitPowerAreaBuiildingItem(PBPeculiarBuildInfo info)
	{
		if (info == null)
		{
			return;
		}
		// The experience button appears only at or above the level in config argument 177. For
		// example, if that argument reads 3, level 2 hides it and level 3 shows it.
		if (info.buildLevel < int.Parse(ExlField_GameConfig.GetArg1(177)))
		{
			this.ExperienceBtn.SetActive(false);
		}
		else
		{
			this.ExperienceBtn.SetActive(true);
		}
		// The level-up button shows only if some genius id is non-zero; a list of [0, 0] or an
		// empty list keeps it hidden.
		this.LevelUPBtn.SetActive(false);
		for (int i = 0; i < info.geniusIds.Count; i++)
		{
			if (info.geniusIds[i] != 0)
			{
				this.LevelUPBtn.SetActive(true);
			}
		}
		this.AppointBtn.SetActive(info.members.Count != 0);
		// Must come after the three SetActive calls above, because SetBtnPosition chooses its
		// layout from their activeSelf flags.
		this.SetBtnPosition();
		// Clears the portrait first; InitHero restores the name and icon only if a member matches.
		this.HeroName.gameObject.SetActive(false);
		this._CurrHeroIcon = this.kong;
		this.HeroIcon.texture = GameAssetCache.LoadTexture(this._CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadHeroIconIconCallback));
		this.ShowThis();
		// From here on BuildingInfo is the manager's record for info.buildId, and later steps read
		// that record instead of the argument.
		this.BuildingInfo = Game.PowerAreaMgr.GetBuildingInfo(info.buildId);
		this.BoolMine = true;
		this.buildlevel = info.buildLevel;
		this._buildingState = info.buildState;
		if (info != null && info.buildState == 1)
		{
			// Shows the cached name as it stands; InitBuildingItem below sets it again in its
			// GetAyu form when the row exists.
			this.BuildingName.text = this._buildingName;
		}
		else
		{
			this.BuildingName.text = this._buildingName;
		}
		this.BuildingLv.text = ExlDataMgr.GetAyu(string.Format("{0}{1}{2}", ExlDataMgr.GetText(2000051), " ", info.buildLevel));
		// Must run after BuildingInfo is reassigned, since InitHeroItems reads the level and ids
		// from it.
		this.InitHeroItems();
		// The portrait shows the member whose memberId equals the first genius id. With no ids, 0
		// is looked up instead.
		if (info.geniusIds.Count > 0)
		{
			this.InitHero(info.geniusIds[0]);
		}
		else
		{
			this.InitHero(0);
		}
		if (this.HeroBox != null)
		{
			this.HeroBox.enabled = true;
		}
		// The row supplies the position, scale, BuildingID, icon and name used by
		// InitBuildingItem.
		ExlRow lineByBuildingId = ExlField_AbilityAreaBuiding.GetLineByBuildingId(info.buildId);
		if (lineByBuildingId != null)
		{
			this.InitBuildingItem(lineByBuildingId);
		}
		this.SetHeroObjPosition((int)lineByBuildingId.GetRowField(ExlField_AbilityAreaBuiding.IconPositionY));
		if (this.State != null)
		{
			this.State.InitPowerAteaState(this, info);
		}
		// The portrait stays hidden while the building is locked (state 0) or has no members.
		if (info.buildState == 0 || info.members.Count == 0)
		{
			this.HeroObj.SetActive(false);
		}
		else
		{
			this.HeroObj.SetActive(true);
		}
		// Prerequisite not met: State is hidden and Lockdes shows which building and level are
		// required.
		if (!this.PrepositionLvNum())
		{
			if (this.State != null)
			{
				this.State.gameObject.SetActive(false);
			}
			this.Lockdes.SetActive(true);
			this.Des.text = ExlDataMgr.GetAyu(string.Format(ExlDataMgr.GetText(2002000), this.getPrepositionName(), ExlField_AbilityAreaBuiding.GetPrepositionLvByBuildingID(this.BuildingInfo.buildId)));
		}
		else
		{
			this.Lockdes.SetActive(false);
			// Prerequisite met but still state 0: the lock overlay shows until OnClick unlocks the
			// building.
			if (this.BuildingInfo.buildState == 0)
			{
				if (this.lockObj != null)
				{
					this.lockObj.SetActive(true);
				}
				if (this.State != null)
				{
					this.State.gameObject.SetActive(false);
				}
			}
			else
			{
				// The state panel is created once from its prefab, under CanvasObj or under this
				// object when CanvasObj is unset, at local offset (180, 30, 0).
				if (this.State == null)
				{
					GameObject gameObject = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaState", false, true, true, null) as GameObject;
					GameObject statePanel = NGUITools.AddChild(this.CanvasObj == null ? base.gameObject : this.CanvasObj, gameObject);
					statePanel.transform.localPosition = new Vector3(180f, 30f, 0f);
					this.State = statePanel.GetComponent<PowerAreaState>();
				}
				if (this.State != null)
				{
					this.State.InitPowerAteaState(this, info);
				}
				this.lockObj.SetActive(false);
			}
		}
	}

	private void SetHeroObjPosition(int y)
	{
		// Because zero marks "unset", a stored position of exactly (0,0,0) would be replaced by
		// the default (-65, 40, 0).
		if (this.HeroObjPosition == Vector3.zero)
		{
			this.HeroObjPosition = new Vector3(-65f, 40f, 0f);
		}
		if (this.HeroObjScale == Vector3.zero)
		{
			this.HeroObjScale = Vector3.one;
		}
		this.HeroObj.transform.localPosition = this.HeroObjPosition;
		this.HeroObj.transform.localScale = this.HeroObjScale;
	}

	/// <summary>
	/// FindNewBtn is always placed; the other three buttons add slots when active. The seven
	/// explicit branches cover every other on/off mix, so the final else is the case where all
	/// three are active and four slots are used.
	/// </summary>
	private void SetBtnPosition()
	{
		if (!this.AppointBtn.activeSelf && !this.ExperienceBtn.activeSelf && !this.LevelUPBtn.activeSelf)
		{
			this.FindNewBtn.transform.localPosition = this.Position3_2;
		}
		else if (!this.AppointBtn.activeSelf && !this.ExperienceBtn.activeSelf && this.LevelUPBtn.activeSelf)
		{
			this.LevelUPBtn.transform.localPosition = this.Position2_1;
			this.FindNewBtn.transform.localPosition = this.Position2_2;
		}
		else if (this.AppointBtn.activeSelf && !this.ExperienceBtn.activeSelf && !this.LevelUPBtn.activeSelf)
		{
			this.FindNewBtn.transform.localPosition = this.Position2_1;
			this.AppointBtn.transform.localPosition = this.Position2_2;
		}
		else if (!this.AppointBtn.activeSelf && this.ExperienceBtn.activeSelf && !this.LevelUPBtn.activeSelf)
		{
			this.ExperienceBtn.transform.localPosition = this.Position2_1;
			this.FindNewBtn.transform.localPosition = this.Position2_2;
		}
		else if (!this.AppointBtn.activeSelf && this.ExperienceBtn.activeSelf && this.LevelUPBtn.activeSelf)
		{
			this.LevelUPBtn.transform.localPosition = this.Position3_1;
			this.ExperienceBtn.transform.localPosition = this.Position3_2;
			this.FindNewBtn.transform.localPosition = this.Position3_3;
		}
		else if (!this.ExperienceBtn.activeSelf && this.AppointBtn.activeSelf && this.LevelUPBtn.activeSelf)
		{
			this.LevelUPBtn.transform.localPosition = this.Position3_1;
			this.FindNewBtn.transform.localPosition = this.Position3_2;
			this.AppointBtn.transform.localPosition = this.Position3_3;
		}
		else if (this.ExperienceBtn.activeSelf && this.AppointBtn.activeSelf && !this.LevelUPBtn.activeSelf)
		{
			this.ExperienceBtn.transform.localPosition = this.Position3_1;
			this.FindNewBtn.transform.localPosition = this.Position3_2;
			this.AppointBtn.transform.localPosition = this.Position3_3;
		}
		else
		{
			this.LevelUPBtn.transform.localPosition = this.Position4_1;
			this.ExperienceBtn.transform.localPosition = this.Position4_2;
			this.FindNewBtn.transform.localPosition = this.Position4_3;
			this.AppointBtn.transform.localPosition = this.Position4_4;
		}
	}

	public void ResetLv()
	{
		// Plays the upgrade effect only when the item was built before (buildlevel not 0) and the
		// record's level has since changed. This works because buildlevel is updated only by
		// InitPowerAreaBuiildingItem, so ResetLv must run before the next rebuild.
		if (this.buildlevel != 0 && this.buildlevel != this.BuildingInfo.buildLevel)
		{
			this.PlayUpdateEffect();
		}
		if (this.BuildingInfo != null && this.BuildingInfo.buildState == 1)
		{
			this.BuildingName.text = ExlDataMgr.GetAyu(this._buildingName);
		}
		else
		{
			this.BuildingName.text = ExlDataMgr.GetAyu(this._buildingName);
		}
		this.BuildingLv.text = ExlDataMgr.GetAyu(string.Format("{0}{1}{2}", ExlDataMgr.GetText(2000051), " ", this.BuildingInfo.buildLevel));
		// Hides the portrait and state panel; the next rebuild shows them again.
		this.HeroObj.SetActive(false);
		if (this.State != null)
		{
			this.State.gameObject.SetActive(false);
		}
	}

	public void ShowThis()
	{
		this.AllOther.SetActive(true);
		// State is re-initialised only when it exists, a record is cached and the prerequisite is
		// met, so locked buildings never show their state panel.
		if (this.State != null && this.BuildingInfo != null && this.PrepositionLvNum())
		{
			this.State.InitPowerAteaState(this, this.BuildingInfo);
		}
	}

	public void HideThis()
	{
		this.AllOther.SetActive(false);
		if (this.State != null)
		{
			this.State.gameObject.SetActive(false);
		}
	}

	private void InitHero(int geniusId)
	{
		// Each matching member is applied in turn, so if ids repeat, the last match decides the
		// portrait.
		for (int i = 0; i < this.BuildingInfo.members.Count; i++)
		{
			if (this.BuildingInfo.members[i].memberId == geniusId)
			{
				this.InitHero(this.BuildingInfo.members[i]);
			}
		}
	}

	private void InitHero(PBPeculiarMemberInfo member)
	{
		this.HeroName.gameObject.SetActive(true);
		this.HeroName.text = ExlField_Genius.GetGeniusNameBYID(member.geniusId);
		this._CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(member.geniusId);
		this.HeroIcon.texture = GameAssetCache.LoadTexture(this._CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadHeroIconIconCallback));
		// The border colour comes from the quality that the table gives for the member's level and
		// talent.
		int quality = ExlField_GeniusLevel.GetQuality(member.level, member.talent);
		this.QualityFg.color = Game.PowerAreaMgr.GetQualityColor(quality);
	}

	private void InitHeroItems()
	{
		// appointCount is the number of slots open at the current level; appointCount2 is the
		// count at level 100, used as the maximum. With current 2 and maximum 4, slots 0 and 1
		// show the members for geniusIds[0] and [1], and slots 2 and 3 show their unlock level.
		int appointCount = ExlField_AbilityArea.GetAppointCount(this.BuildingInfo.buildId, this.BuildingInfo.buildLevel);
		int appointCount2 = ExlField_AbilityArea.GetAppointCount(this.BuildingInfo.buildId, 100);
		for (int i = 0; i < appointCount2; i++)
		{
			if (i < this.HeroItems.Count)
			{
				PowerAreaAppointHeroItem powerAreaAppointHeroItem = this.HeroItems[i];
				if (powerAreaAppointHeroItem == null)
				{
					powerAreaAppointHeroItem.gameObject.name = "PowerAreaAppointHeroItem" + (100 + i);
				}
				// Slots at or beyond the current open count show what level unlocks them instead
				// of a member.
				if (appointCount2 > appointCount && i > appointCount - 1)
				{
					powerAreaAppointHeroItem.InitNextAppointLv(null, i, this.BuildingInfo.buildId, true);
				}
				else
				{
					PBPeculiarMemberInfo appoinMember = this.GetAppoinMember(i);
					powerAreaAppointHeroItem.InitPowerAreaAppointHeroItem(null, appoinMember, i);
				}
			}
		}
	}

	private PBPeculiarMemberInfo GetAppoinMember(int index)
	{
		// Returns null when the slot has no id, or when no member has that id (for example, id 0
		// with no member 0); the slot item then receives null.
		if (index >= this.BuildingInfo.geniusIds.Count)
		{
			return null;
		}
		int genId = this.BuildingInfo.geniusIds[index];
		PBPeculiarMemberInfo result = null;
		for (int i = 0; i < this.BuildingInfo.members.Count; i++)
		{
			if (this.BuildingInfo.members[i].memberId == genId)
			{
				result = this.BuildingInfo.members[i];
				break;
			}
		}
		return result;
	}

	private void DownLoadHeroIconIconCallback(string assetName)
	{
		// A download finishing late only reloads if its name still matches the icon now wanted
		// (case-insensitive), so an older request cannot overwrite a newer portrait.
		if (!string.IsNullOrEmpty(this._CurrHeroIcon) && this._CurrHeroIcon.ToLower() == assetName.ToLower())
		{
			this.HeroIcon.texture = GameAssetCache.LoadTexture(this._CurrHeroIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadHeroIconIconCallback));
		}
	}

	public void InitBuildingItem(ExlRow line)
	{
		if (line == null)
		{
			return;
		}
		if (this.Btns != null)
		{
			// The action buttons are available only for the player's own buildings.
			this.Btns.SetActive(this.BoolMine);
		}
		// Any open pop-up is closed at once, without the tween or PlayOver.
		this.SetClickObjFalse(true);
		float x = (float)line.GetRowField(ExlField_AbilityAreaBuiding.CoordinateX);
		float y = (float)line.GetRowField(ExlField_AbilityAreaBuiding.CoordinateY);
		float z = (float)line.GetRowField(ExlField_AbilityAreaBuiding.CoordinateZ);
		base.gameObject.transform.localPosition = new Vector3(x, y, z);
		// The scale is stored as "x,y,z" and parsed with the invariant culture so a decimal point
		// parses on any locale. "0.8,0.8,1" gives (0.8, 0.8, 1); any other part count leaves the
		// scale unchanged.
		string scaleText = (string)line.GetRowField(ExlField_AbilityAreaBuiding.BuildingTextScale);
		string[] scaleParts = scaleText.Split(new char[]
		{
			','
		});
		if (scaleParts.Length == 3)
		{
			base.gameObject.transform.localScale = new Vector3(float.Parse(scaleParts[0], CultureInfo.InvariantCulture), float.Parse(scaleParts[1], CultureInfo.InvariantCulture), float.Parse(scaleParts[2], CultureInfo.InvariantCulture));
		}
		this.BuildingID = (int)line.GetRowField(ExlField_AbilityAreaBuiding.BuildingId);
		this._CurrBuildingIcon = line.GetRowField(ExlField_AbilityAreaBuiding.Pictures).ToString();
		this._buildingName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AbilityAreaBuiding.BuildingText).ToString());
		if (this.BuildingInfo != null && this.BuildingInfo.buildState == 1)
		{
			this.BuildingName.text = ExlDataMgr.GetAyu(this._buildingName);
		}
		else
		{
			this.BuildingName.text = ExlDataMgr.GetAyu(this._buildingName);
		}
	}

	/// <summary>
	/// Returns true when the building has no prerequisite (id -1), or when the prerequisite
	/// building's current level is at least the required level. For example, with a requirement of
	/// building 3 at level 5, a current level of 4 gives false. A set id with level -1 also gives
	/// false.
	/// </summary>
	private bool PrepositionLvNum()
	{
		int prepositionIDByBuildingID = ExlField_AbilityAreaBuiding.GetPrepositionIDByBuildingID(this.BuildingInfo.buildId);
		int prepositionLvByBuildingID = ExlField_AbilityAreaBuiding.GetPrepositionLvByBuildingID(this.BuildingInfo.buildId);
		if (prepositionIDByBuildingID == -1)
		{
			return true;
		}
		if (prepositionLvByBuildingID != -1 && Game.PowerAreaMgr.GetCurrLevel(prepositionIDByBuildingID) >= prepositionLvByBuildingID)
		{
			return true;
		}
		return false;
	}

	private string getPrepositionName()
	{
		return ExlDataMgr.GetTranslation(ExlField_AbilityAreaBuiding.GetPrepositionNameByBuildingID(this.BuildingInfo.buildId));
	}

	/// <summary>
	/// The effect object is created once as a child of this item. Stop before Play restarts it from
	/// the beginning, and after 3 seconds UnlockEffectDisplay hides it; the Invoke string must
	/// match that method's name.
	/// </summary>
	private void PlayUnlockEffect()
	{
		if (this.UnlockObject == null)
		{
			GameObject original = (GameObject)GameAssetCache.LoadPrefab("X_particle/prefabs/ui_jiesuojianzhu", true, true, true, null);
			GameObject gameObject = NGUITools.AddChild(base.gameObject, original);
			this.UnlockObject = gameObject;
			this.UnlockEffect = gameObject.GetComponentInChildren<ParticleSystem>();
		}
		if (this.UnlockObject != null)
		{
			this.UnlockObject.SetActive(true);
			if (this.UnlockEffect != null)
			{
				if (!this.UnlockEffect.transform.parent.gameObject.activeSelf)
				{
					this.UnlockEffect.transform.parent.gameObject.SetActive(true);
				}
				this.UnlockEffect.Stop();
				this.UnlockEffect.Play();
			}
		}
		base.Invoke("UnlockEffectDisplay", 3f);
	}

	private void UnlockEffectDisplay()
	{
		if (this.UnlockObject != null)
		{
			this.UnlockObject.SetActive(false);
		}
		if (this.UnlockEffect != null)
		{
			this.UnlockEffect.Stop();
			if (this.UnlockEffect.transform.parent.gameObject.activeSelf)
			{
				this.UnlockEffect.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Unlike the other effects, this one is destroyed after 3 seconds and the field cleared, so
	/// each call creates a fresh instance at offset (0,-150,-100) with a 42° tilt.
	/// </summary>
	private void PlayUnlockLandSceneEffect()
	{
		if (this.UnlockLandSceneEffect == null)
		{
			GameObject original = (GameObject)GameAssetCache.LoadPrefab("X_particle/prefabs/tx_jiesuo_jianzhu", true, true, true, null);
			GameObject gameObject = NGUITools.AddChild(base.gameObject, original);
			this.UnlockLandSceneEffect = gameObject.GetComponentInChildren<ParticleSystem>();
			this.UnlockLandSceneEffect.gameObject.transform.localPosition = new Vector3(0f, -150f, -100f);
			this.UnlockLandSceneEffect.gameObject.transform.localEulerAngles = new Vector3(42f, 0f, 180f);
		}
		if (this.UnlockLandSceneEffect != null)
		{
			if (!this.UnlockLandSceneEffect.transform.parent.gameObject.activeSelf)
			{
				this.UnlockLandSceneEffect.transform.parent.gameObject.SetActive(true);
			}
			this.UnlockLandSceneEffect.Stop();
			this.UnlockLandSceneEffect.Play();
		}
		base.Invoke("UnPlayUnlockLandSceneEffect", 3f);
	}

	private void UnPlayUnlockLandSceneEffect()
	{
		if (this.UnlockLandSceneEffect != null)
		{
			this.UnlockLandSceneEffect.Stop();
			UnityEngine.Object.Destroy(this.UnlockLandSceneEffect.gameObject);
		}
		this.UnlockLandSceneEffect = null;
	}

	public void OnClick(int index = 0)
	{
		// Checked first, so a building with an unmet prerequisite only shows the requirement
		// message and never unlocks.
		if (!this.PrepositionLvNum())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127501, false, new object[]
			{
				this.getPrepositionName(),
				ExlField_AbilityAreaBuiding.GetPrepositionLvByBuildingID(this.BuildingInfo.buildId)
			});
			return;
		}
		// Unlock path: the local state is set to 1 before the server message and RefreshBuilding,
		// so the rebuild treats the building as unlocked, creates State and hides lockObj.
		if (this.BuildingInfo.buildState == 0)
		{
			this.lockObj.SetActive(false);
			this.BuildingInfo.buildState = 1;
			this.PlayUnlockEffect();
			if (this.State != null)
			{
				this.State.gameObject.SetActive(true);
			}
			GameSendMsg.C2SPexuliarBuildLock(this.BuildingInfo.buildId);
			this.RefreshBuilding();
			this.PlayUnlockLandSceneEffect();
			Singleton<MessageTotalMgr>.Instance.PushMessage(3000, false, new object[]
			{
				ExlField_AbilityAreaBuiding.GetNameByBuildingID(this.BuildingInfo.buildId)
			});
			return;
		}
		// For another player's building, the detail window opens only if it has an appointed
		// genius; otherwise message -127077 is shown.
		if (!this.BoolMine)
		{
			if (this.OtherBuildingInfo.geniusIds.Count > 0 || this.OtherBuildingInfo.geniusId != 0)
			{
                ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherAppointDetailUI", 0);
                PowerAreaOtherAppointDetailUI powerAreaOtherAppointDetailUI = (PowerAreaOtherAppointDetailUI)componentBase;
				powerAreaOtherAppointDetailUI.InitPowerAreaHeroDetailUI(this.OtherBuildingInfo, index);
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-127077, false, new object[0]);
			}
			return;
		}
		if ((this.BuildingInfo != null && this.BuildingInfo.members.Count == 0) || this.BuildingInfo.buildState == 0)
		{
			this.HeroObj.SetActive(false);
		}
		else
		{
			this.HeroObj.SetActive(true);
		}
		if (this.State != null)
		{
			this.State.gameObject.SetActive(false);
		}
		// Toggles the pop-up: if it is open and AllOther is visible, the panel animates closed;
		// otherwise it animates open and ShowThis makes AllOther visible again.
		if (this.ClickObj != null && this.ClickObj.activeSelf && this.AllOther.activeSelf)
		{
			this.SetClickObj(false, true);
		}
		else if (this.ClickObj != null)
		{
			if (!this.ClickObj.activeSelf || !this.AllOther.activeSelf)
			{
				this.SetClickObj(true, true);
				this.ShowThis();
			}
			else
			{
				this.SetClickObj(false, true);
			}
		}
	}

	public void ClickPhoto(int index = 0)
	{
		// Clicks are ignored while CityBuildingText reports type 2.
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		if (!this.BoolMine)
		{
			this.OnClick(index);
		}
		else if (this.BuildingInfo != null)
		{
			// An empty first slot (id 0) opens the appoint window and triggers its appoint action
			// directly. Any other case, including an empty id list, just opens the window at the
			// given index.
			if (this.BuildingInfo.geniusIds.Count > 0 && this.BuildingInfo.geniusIds[0] == 0)
			{
				this.ClickAppointUIAndWindows(index);
			}
			else
			{
				this.ClickAppointBtn(index);
			}
		}
	}

	/// <summary>
	/// Returns 2 only when the pointer hits an NGUI element and some EventSystem object is
	/// selected; otherwise returns 1.
	/// </summary>
	public int OnClickType()
	{
		int result = 1;
		Vector3 mousePosition = Input.mousePosition;
		if (UICamera.Raycast(mousePosition))
		{
			result = 1;
			if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject)
			{
				result = 2;
			}
		}
		return result;
	}

	/// <summary>
	/// ClickObj and this object are activated even when closing, because the tween must run from
	/// scale one to zero before PlayOver can hide it.
	/// </summary>
	private void SetClickObj(bool visable, bool refresh = true)
	{
		this.Refresh = refresh;
		base.gameObject.SetActive(true);
		if (this.ClickObj != null)
		{
			this.ClickObj.SetActive(true);
			// The TweenScale is looked up or added only once and then reused for both directions.
			if (this.TS == null)
			{
				this.TS = this.ClickObj.GetComponent<TweenScale>();
			}
			if (this.TS == null)
			{
				this.TS = this.ClickObj.AddComponent<TweenScale>();
			}
			if (visable)
			{
				this.TS.from = Vector3.zero;
				this.TS.to = Vector3.one;
			}
			else
			{
				this.TS.to = Vector3.zero;
				this.TS.from = Vector3.one;
			}
			this.TS.gameObject.SetActive(true);
			this.TS.duration = 0.2f;
			this.TS.ResetToBeginning();
			this.TS.PlayForward();
			// When the 0.2 s tween ends, PlayOver is called on this object by name.
			this.TS.callWhenFinished = "PlayOver";
			this.TS.eventReceiver = base.gameObject;
		}
	}

	private void PlayOver()
	{
		// A final scale under 0.5 means a closing tween finished, since closing ends at zero and
		// opening at one.
		if (this.TS.transform.localScale.x < 0.5f)
		{
			this.TS.gameObject.SetActive(false);
			if (this.BoolMine)
			{
				if (this.State != null)
				{
					this.State.InitPowerAteaState(this, this.BuildingInfo);
				}
				if (this.Refresh)
				{
					this.InitPowerAreaBuiildingItem(this.BuildingInfo);
				}
				else
				{
					if (this.State != null)
					{
						this.State.gameObject.SetActive(false);
					}
					this.HeroObj.SetActive(false);
				}
			}
		}
		// Broadcast on both opening and closing. hideOtherObj in every item then receives this
		// building's id and whether the pop-up closed.
		PowerAreaMgr.HideOtherObj(this.BuildingID, this.TS.transform.localScale.x < 0.5f);
	}

	public void ClickLevelUpBtn()
	{
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		// Closes without refresh, so PlayOver hides State and HeroObj instead of rebuilding behind
		// the window.
		this.SetClickObj(false, false);
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaBuildingUI", 0);
        PowerAreaBuildingUI powerAreaBuildingUI = (PowerAreaBuildingUI)componentBase;
		// AdditionNum3 is recomputed as the sum of Num_3 for every other building at its current
		// level. For example, two other buildings giving 2 and 3 make 5.
		this.BuildingInfo.AdditionNum3 = 0;
		List<PBPeculiarBuildInfo> buildingList = Game.PowerAreaMgr.BuildingList;
		for (int i = 0; i < buildingList.Count; i++)
		{
			if (buildingList[i].buildId != this.BuildingInfo.buildId)
			{
				ExlRow buildingLinebyIDAndLevel = ExlField_AbilityArea.GetBuildingLinebyIDAndLevel(buildingList[i].buildId, buildingList[i].buildLevel);
				this.BuildingInfo.AdditionNum3 += (int)buildingLinebyIDAndLevel.GetRowField(ExlField_AbilityArea.Num_3);
			}
		}
		powerAreaBuildingUI.InitPowerAreaBuildingUI(this.BuildingInfo);
		// The window starts fully transparent; TweenAlter fades it in.
		componentBase.gameObject.GetComponent<UIPanel>().alpha = 0f;
		base.StartCoroutine(this.TweenAlter(componentBase.gameObject));
	}

	/// <summary>
	/// The loop yields three times (i goes 0→1, 1→2, 2→3) before the 0.3 s fade from 0 to 1 starts.
	/// </summary>
	private IEnumerator TweenAlter(GameObject obj)
	{
		int i = 0;
		if (obj != null)
		{
			while (i <= 2)
			{
				i++;
				yield return 1;
			}
		}
		TweenAlpha ta = obj.GetComponent<TweenAlpha>();
		if (ta == null)
		{
			ta = obj.AddComponent<TweenAlpha>();
		}
		ta.from = 0f;
		ta.to = 1f;
		ta.duration = 0.3f;
		ta.ResetToBeginning();
		ta.PlayForward();
	}

	/// <summary>
	/// Turning the window off and on again makes Unity run its OnDisable and OnEnable after the new
	/// data is set.
	/// </summary>
	public void ClickExperienceBtn()
	{
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		this.SetClickObj(false, true);
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaOperationHeroUI", 0);
        PowerAreaOperationHeroUI powerAreaOperationHeroUI = (PowerAreaOperationHeroUI)componentBase;
		if (powerAreaOperationHeroUI == null)
		{
			return;
		}
		powerAreaOperationHeroUI.InitPowerAreaOperationHeroUI(this.BuildingInfo);
		powerAreaOperationHeroUI.SendToGetExperience();
		powerAreaOperationHeroUI.Experience();
		powerAreaOperationHeroUI.gameObject.SetActive(false);
		powerAreaOperationHeroUI.gameObject.SetActive(true);
	}

	public void ClickExperienceBtnAndWindows()
	{
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		// With members present, the window opens and runs its own experience action; otherwise
		// this falls back to ClickExperienceBtn.
		if (this.BuildingInfo.members.Count > 0)
		{
			this.SetClickObj(false, true);
            ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaOperationHeroUI", 0);
            PowerAreaOperationHeroUI powerAreaOperationHeroUI = (PowerAreaOperationHeroUI)componentBase;
			if (powerAreaOperationHeroUI == null)
			{
				return;
			}
			powerAreaOperationHeroUI.InitPowerAreaOperationHeroUI(this.BuildingInfo);
			powerAreaOperationHeroUI.SendToGetExperience();
			powerAreaOperationHeroUI.Experience();
			powerAreaOperationHeroUI.ClickExperienceBtn();
		}
		else
		{
			this.ClickExperienceBtn();
		}
	}

	public void ClickFindNewBtn()
	{
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		this.SetClickObj(false, true);
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaOperationHeroUI", 0);
        PowerAreaOperationHeroUI powerAreaOperationHeroUI = (PowerAreaOperationHeroUI)componentBase;
		if (powerAreaOperationHeroUI == null)
		{
			return;
		}
		powerAreaOperationHeroUI.InitPowerAreaOperationHeroUI(this.BuildingInfo);
		powerAreaOperationHeroUI.FindNew();
		powerAreaOperationHeroUI.gameObject.SetActive(false);
		powerAreaOperationHeroUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// Opens the appoint window at the given slot index after starting the pop-up's closing tween.
	/// </summary>
	public void ClickAppointBtn(int index = 0)
	{
		
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		this.SetClickObj(false, true);
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaAppointHeroUI", 0);
        PowerAreaAppointHeroUI powerAreaAppointHeroUI = (PowerAreaAppointHeroUI)componentBase;
		if (powerAreaAppointHeroUI == null)
		{
			return;
		}
		powerAreaAppointHeroUI.InitPowerAreaAppointHeroUI(this.BuildingInfo, index);
		powerAreaAppointHeroUI.gameObject.SetActive(false);
		powerAreaAppointHeroUI.gameObject.SetActive(true);
	}

	public void ClickAppointUIAndWindows(int index = 0)
	{
		if (CityBuildingText.OnClickType() == 2)
		{
			return;
		}
		this.SetClickObj(false, true);
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerArea/PowerAreaAppointHeroUI", 0);
        PowerAreaAppointHeroUI powerAreaAppointHeroUI = (PowerAreaAppointHeroUI)componentBase;
		powerAreaAppointHeroUI.InitPowerAreaAppointHeroUI(this.BuildingInfo, index);
		if (powerAreaAppointHeroUI == null)
		{
			return;
		}
		powerAreaAppointHeroUI.ClickAppointBtn();
	}

	public void StopMove()
	{
	}

	/// <summary>
	/// directly=true hides ClickObj at once, skipping the tween and PlayOver; false animates it
	/// closed with a rebuild.
	/// </summary>
	public void SetClickObjFalse(bool directly = true)
	{
		if (this.ClickObj != null && this.ClickObj.activeSelf)
		{
			if (directly)
			{
				this.ClickObj.SetActive(false);
			}
			else
			{
				this.SetClickObj(false, true);
			}
		}
	}

	/// <summary>
	/// Acts only when this item's pop-up is open and AllOther is visible, and passes isClose as the
	/// requested visibility.
	/// </summary>
	private void closeWindowsObj(bool isClose)
	{
		if (this.ClickObj != null && this.ClickObj.activeSelf && this.AllOther.activeSelf)
		{
			this.SetClickObj(isClose, true);
			return;
		}
	}

	/// <summary>
	/// The order matters: every item first follows isClose, then the item matching buildingId is
	/// reactivated. For example, opening building 7 sends false, so all items hide, item 7 comes
	/// back, and the others also hide their ClickObj.
	/// </summary>
	private void hideOtherObj(int buildingId, bool isClose)
	{
		if (base.gameObject == null)
		{
			return;
		}
		if (isClose)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
		if (buildingId == this.BuildingID)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			this.ClickObj.SetActive(false);
		}
	}

	/// <summary>
	/// Same pattern as the unlock effect: created once, restarted, and hidden by UnUpdateEffDisplay
	/// after 2 seconds.
	/// </summary>
	private void PlayUpdateEffect()
	{
		if (this.UpdateEffect == null)
		{
			GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaUpgradeEffect", true, true, true, null);
			GameObject gameObject = NGUITools.AddChild(base.gameObject, original);
			this.UpdateEffect = gameObject.GetComponentInChildren<ParticleSystem>();
		}
		if (this.UpdateEffect != null)
		{
			if (!this.UpdateEffect.transform.parent.gameObject.activeSelf)
			{
				this.UpdateEffect.transform.parent.gameObject.SetActive(true);
			}
			this.UpdateEffect.Stop();
			this.UpdateEffect.Play();
		}
		base.Invoke("UnUpdateEffDisplay", 2f);
	}

	private void UnUpdateEffDisplay()
	{
		if (this.UpdateEffect != null)
		{
			this.UpdateEffect.Stop();
			if (this.UpdateEffect.transform.parent.gameObject.activeSelf)
			{
				this.UpdateEffect.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	public void SetAllActivity(bool ISActivity)
	{
		this.AllOther.SetActive(ISActivity);
	}
}
