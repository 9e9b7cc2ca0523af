/*
 * Displays one requirement row: an icon, a label with a name or an owned/needed count, a mark
 * sprite and a get-more button, shown green with one mark when the requirement is met and red with
 * the other when it is not. Most Init methods first call ResetMoreBtnArg and then set one routing
 * field (NeedBuidingID, isSkill, needQueueTimeType or resType). GetMoreRes reads those fields in
 * that order of priority to pick the screen to open. Icons load through GameAssetCache, and
 * DownLoadAssetCallback reloads the icon when the asset named in _Currlogo finishes downloading.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class CityBUildingRequireItemMgr : MonoBehaviour
{
	public UILabel nameLabel;

	public UISprite gouchaSprite;

	public UISprite SpriteBg1;

	public UISprite SpriteBg2;

	public GameObject getMoreBtn;

	public UITexture logo;

	public UISprite BuildingKuang;

	public UISprite BgTitleSpr;

	private const float logoHeight = 50f;

	/// <summary>
	/// Sprite name for the met mark; the methods use the same literal directly rather than this
	/// constant.
	/// </summary>
	private const string gouStr = "TY_anniu_tishil";

	/// <summary>
	/// Sprite name for the unmet mark; the methods also use this literal directly.
	/// </summary>
	private const string chaStr = "TY_anniu_tishih";

	/// <summary>
	/// Static, so every row shares it and the last InitItemRequire call wins: 1 when that item was
	/// met, 2 when it was short.
	/// </summary>
	public static int RewardCount = 0;

	/// <summary>
	/// resId, resCount, resType and _bagType keep InitItemRequire's arguments so ItemUpdate can
	/// rebuild the row with the same values.
	/// </summary>
	private int resId;

	private int resCount;

	public bool isSkill;

	public int NeedBuidingID;

	private int NeedSkiillID;

	private int _bagType;

	private int numCount = -1;

	/// <summary>
	/// ENull means no resource route; GetMoreRes switches on this value when no building, skill or
	/// queue route is set.
	/// </summary>
	private ResourceType resType = ResourceType.ENull;

	/// <summary>
	/// -1 means no queue route; 1, 7, 11 and 12 each select a different queue in GetMoreRes.
	/// </summary>
	public int needQueueTimeType = -1;

	/// <summary>
	/// When false, a short item row keeps the get-more button hidden.
	/// </summary>
	private bool _isBuildItem = true;

	/// <summary>
	/// Building id that the ItmePowerArea route uses to look up which item box to open.
	/// </summary>
	private int powerbuilding = 0;

	/// <summary>
	/// Path of the icon this row currently wants; DownLoadAssetCallback ignores finished downloads
	/// whose name does not match it.
	/// </summary>
	private string _Currlogo = string.Empty;

	/// <summary>
	/// Optional group for the reduced-cost display; when it is null, boosts are not computed and
	/// InitNotEnoughResU does nothing.
	/// </summary>
	public GameObject CutDownRes;

	public UILabel CutDownMyRes;

	public UILabel CutDownOldNeedRes;

	public UILabel CutDownNewNeedRes;

	/// <summary>
	/// Amount taken off the needed resource count; nonzero only for stone or wood when CutDownRes
	/// is set.
	/// </summary>
	private int boost = 0;

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Only rally book rows refresh; it re-runs InitItemRequire with the stored arguments, which
	/// recounts owned items and recolours the row.
	/// </summary>
	private void ItemUpdate(int itemid)
	{
		if (resType == ResourceType.RallyBook)
		{
			InitItemRequire(resId, resCount, resType, _bagType);
		}
	}

	/// <summary>
	/// Fixes the height at 50 and scales the width to the texture's aspect ratio; for example, a
	/// 200x100 texture gives 50*200/100 = width 100.
	/// </summary>
	private void SetLogoSize(UITexture logo)
	{
		float scaledWidth = 50f * logo.mainTexture.width / logo.mainTexture.height;
		logo.height = 50;
		logo.width = (int)scaledWidth;
	}

	/// <summary>
	/// Type 0, 1 or 2 picks a fixed icon; any other type leaves _Currlogo unchanged, so the
	/// previous icon is loaded again. Unlike the other Init methods, this one does not clear the
	/// routing fields.
	/// </summary>
	public void InitReward(int type, string text)
	{
		nameLabel.text = text;
		if (type == 0)
		{
			_Currlogo = "Textures/CommonIcons/BoostsUp";
		}
		else if (type == 1)
		{
			_Currlogo = "Textures/CommonIcons/HeroXP";
		}
		else if (type == 2)
		{
			_Currlogo = "Textures/CommonIcons/WJ-Powericom";
		}
		logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
		gouchaSprite.gameObject.SetActive(false);
		getMoreBtn.SetActive(false);
		if (BuildingKuang != null)
		{
			BuildingKuang.gameObject.SetActive(false);
		}
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// Compares names case-insensitively. Once the asset is cached, the second LoadTexture call
		// returns the real texture.
		if (!string.IsNullOrEmpty(_Currlogo) && _Currlogo.ToLower() == assetName.ToLower())
		{
			logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}

	/// <summary>
	/// The label reads the building name, the text with id 2147 and the level. NeedBuidingID is set
	/// only when CheckNeedBuilding fails, so only an unmet row routes to OpenBuilding.
	/// </summary>
	public void InitBuildingRequire(int buildingID, int level)
	{
		ResetMoreBtnArg();
		ExlRow rowById = ExlDataMgr.Building.GetRowById(buildingID);
		string translation = ExlDataMgr.GetTranslation((string)rowById.GetRowField(ExlField_Building.BuildingName));
		getMoreBtn.SetActive(false);
		if (CityBuildNeedChecker.CheckNeedBuilding(buildingID, level))
		{
			gouchaSprite.spriteName = "TY_anniu_tishil";
			nameLabel.text = translation + " " + ExlDataMgr.GetText(2147) + level;
			nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
		}
		else
		{
			gouchaSprite.spriteName = "TY_anniu_tishih";
			nameLabel.text = translation + " " + ExlDataMgr.GetText(2147) + level;
			nameLabel.color = new Color(0.99607843f, 0.3647059f, 0.3647059f);
			getMoreBtn.SetActive(true);
			NeedBuidingID = buildingID;
		}
		_Currlogo = rowById.GetRowField(ExlField_Building.BuildingIcon).ToString();
		logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
		if (BuildingKuang != null)
		{
			BuildingKuang.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Starts red and unmet and turns green only when a match is found. isSkill is set for every
	/// skillType, so get-more always routes to the academy. A skillType other than 1 or 2 leaves
	/// only the red mark and the previous text and icon.
	/// </summary>
	public void InitNeedSkill(int needSkillId, int needSkillLv, int skillType)
	{
		ResetMoreBtnArg();
		isSkill = true;
		NeedSkiillID = needSkillId;
		gouchaSprite.spriteName = "TY_anniu_tishih";
		nameLabel.color = new Color(0.99607843f, 0.3647059f, 0.3647059f);
		if (BuildingKuang != null)
		{
			BuildingKuang.gameObject.SetActive(false);
		}
		if (skillType == 1)
		{
			getMoreBtn.gameObject.SetActive(false);
			ExlRow rowById = ExlDataMgr.Unlock.GetRowById(needSkillId);
			string empty = string.Empty;
			// The level is appended only when it is positive; 0 or less adds no suffix.
			if (needSkillLv > 0)
			{
				empty = needSkillLv.ToString();
			}
			if (rowById != null)
			{
				nameLabel.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Unlock.UnlockName).ToString()) + empty;
				// UnlockType "1" checks the SorWID id against the troops in the barrack list; any
				// other type checks it against the unlocked ship weapon list. int.Parse throws if
				// the field is not numeric.
				if (rowById.GetRowField(ExlField_Unlock.UnlockType).ToString() == "1")
				{
					int troopId = int.Parse(rowById.GetRowField(ExlField_Unlock.SorWID).ToString());
					using (List<S2CTroopInfo>.Enumerator troopEnumerator = Game.BarrackMgr.BarrackInfo.GetEnumerator())
					{
						while (troopEnumerator.MoveNext())
						{
							if (troopEnumerator.Current.id == troopId)
							{
								gouchaSprite.spriteName = "TY_anniu_tishil";
								nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
							}
						}
					}
				}
				else
				{
					int weaponId = int.Parse(rowById.GetRowField(ExlField_Unlock.SorWID).ToString());
					using (List<int>.Enumerator weaponEnumerator = Game.WarshipAcademyMgr.UnlockShipWeaponList.GetEnumerator())
					{
						while (weaponEnumerator.MoveNext())
						{
							if (weaponEnumerator.Current == weaponId)
							{
								gouchaSprite.spriteName = "TY_anniu_tishil";
								nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
							}
						}
					}
				}
				_Currlogo = rowById.GetRowField(ExlField_Unlock.Res).ToString();
				logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
			}
		}
		if (skillType != 2)
		{
			return;
		}
		ExlRow rowById2 = ExlDataMgr.SkillType.GetRowById(needSkillId);
		if (rowById2 != null)
		{
			string empty2 = string.Empty;
			// A level of -1 adds no suffix, and because the owned level is compared with >= -1,
			// any entry with the matching key then counts as met.
			empty2 = ((needSkillLv != -1) ? needSkillLv.ToString() : string.Empty);
			nameLabel.text = ExlDataMgr.GetTranslation(rowById2.GetRowField(ExlField_SkillType.SkillName).ToString()) + " " + ExlDataMgr.GetText(2147) + empty2;
			getMoreBtn.gameObject.SetActive(true);
			foreach (PBIntKeyValue academySkill in Game.AcademyMgr.AcademySkillList)
			{
				if (academySkill.key == needSkillId && academySkill.value >= needSkillLv)
				{
					gouchaSprite.spriteName = "TY_anniu_tishil";
					nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
					getMoreBtn.gameObject.SetActive(false);
				}
			}
			_Currlogo = rowById2.GetRowField(ExlField_SkillType.Res).ToString();
			logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}

	/// <summary>
	/// Always shows an unmet row with the get-more button. queuetimtType is stored so GetMoreRes
	/// can open the matching speed-up window.
	/// </summary>
	public void InitQueueTimeRequire(PBQueueTimeInfo queueTimeInfo = null, int queuetimtType = 1)
	{
		ResetMoreBtnArg();
		needQueueTimeType = queuetimtType;
		getMoreBtn.gameObject.SetActive(true);
		gouchaSprite.spriteName = "TY_anniu_tishih";
		_Currlogo = "Textures/CommonIcons/TY-jinzhi";
		logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
		nameLabel.text = ExlDataMgr.GetText(1114);
		nameLabel.color = new Color(0.99607843f, 0.3647059f, 0.3647059f);
		if (BuildingKuang != null)
		{
			BuildingKuang.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The arguments are stored before the table lookup, so a missing item row returns early but
	/// ItemUpdate can still retry with the same values.
	/// </summary>
	public void InitItemRequire(int itemId, int count, ResourceType rType, int bagType = 0, bool isBuildItem = true)
	{
		ResetMoreBtnArg();
		resId = itemId;
		resCount = count;
		resType = rType;
		_bagType = bagType;
		_isBuildItem = isBuildItem;
		ExlRow rowById = ExlDataMgr.Item.GetRowById(itemId);
		if (rowById == null)
		{
			return;
		}
		string rowField = rowById.GetRowField(ExlField_Item.Res).ToString();
		_Currlogo = rowField;
		Texture mainTexture = GameAssetCache.LoadTexture(rowField, true, true, true, true, true, null, DownLoadAssetCallback);
		logo.mainTexture = mainTexture;
		if (BuildingKuang != null)
		{
			BuildingKuang.gameObject.SetActive(false);
		}
		string itemName = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Item.ItemName).ToString());
		int ownedCount = 0;
		// Bag type 0 counts from the items manager and bag type 8 from the barrack manager. For
		// any other bag type, the owned count stays 0 and the label keeps its old text.
		if (bagType == 0)
		{
			ownedCount = Game.ItemsMgr.ItemOwnCount(itemId);
			nameLabel.text = itemName + " " + GameCoinUtil.ToQianFenHaoString(ownedCount) + "/" + GameCoinUtil.ToQianFenHaoString(count);
		}
		else if (bagType == 8)
		{
			ownedCount = Game.BarrackMgr.ItemOwnCount(itemId);
			// Caps the displayed owned count at the need. For example, owning 7 of 5 shows "5/5",
			// while owning 3 of 5 shows "3/5".
			nameLabel.text = ((ownedCount < count) ? (itemName + " " + GameCoinUtil.ToQianFenHaoString(ownedCount) + "/" + GameCoinUtil.ToQianFenHaoString(count)) : (itemName + " " + GameCoinUtil.ToQianFenHaoString(count) + "/" + GameCoinUtil.ToQianFenHaoString(count)));
		}
		if (ownedCount >= count)
		{
			nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
			gouchaSprite.spriteName = "TY_anniu_tishil";
			gouchaSprite.gameObject.SetActive(true);
			getMoreBtn.gameObject.SetActive(false);
			RewardCount = 1;
		}
		else
		{
			nameLabel.color = new Color(0.99607843f, 0.3647059f, 0.3647059f);
			gouchaSprite.spriteName = "TY_anniu_tishih";
			gouchaSprite.gameObject.SetActive(true);
			if (_isBuildItem)
			{
				getMoreBtn.gameObject.SetActive(true);
			}
			else
			{
				getMoreBtn.gameObject.SetActive(false);
			}
			RewardCount = 2;
		}
	}

	public void InitPowerAreaBuildingId(int buildingid)
	{
		powerbuilding = buildingid;
	}

	/// <summary>
	/// Returns true only when the alliance's current level for techId is at least lv. A missing
	/// table row returns false and leaves the label and mark unchanged.
	/// </summary>
	public bool InitTechRequire(int techId, int lv)
	{
		ResetMoreBtnArg();
		getMoreBtn.SetActive(false);
		ExlRow rowById = ExlField_SkillTypeCVP.GetRowById(techId);
		if (rowById == null)
		{
			return false;
		}
		string id = (string)rowById.GetRowField(ExlField_SkillTypeCVP.SkillCVPName);
		nameLabel.text = ExlDataMgr.GetTranslation(id) + " " + ExlDataMgr.GetText(2147) + lv;
		if (lv > Game.AlliancesMgr.GetTechLvById(techId))
		{
			nameLabel.color = new Color(0.99607843f, 0.3647059f, 0.3647059f);
			gouchaSprite.spriteName = "TY_anniu_tishih";
			return false;
		}
		gouchaSprite.spriteName = "TY_anniu_tishil";
		nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
		return true;
	}

	/// <summary>
	/// Met when the alliance gift_level is at least lv. This hides the logo object, and no other
	/// method here shows it again.
	/// </summary>
	public bool bolInitAllianceLvRequire(int lv)
	{
		ResetMoreBtnArg();
		getMoreBtn.SetActive(false);
		logo.gameObject.SetActive(false);
		nameLabel.text = ExlDataMgr.GetText(2000281) + " " + ExlDataMgr.GetText(2000051) + lv;
		if (Game.AlliancesMgr.AllianceInfo.gift_level >= lv)
		{
			gouchaSprite.spriteName = "TY_anniu_tishil";
			nameLabel.color = new Color(0.627451f, 1f, 0.5137255f);
			return true;
		}
		gouchaSprite.spriteName = "TY_anniu_tishih";
		nameLabel.color = new Color(0.99607843f, 0.3647059f, 0.3647059f);
		return false;
	}

	/// <summary>
	/// Clears every routing field that GetMoreRes checks, so a reused row cannot route by its
	/// previous content. NeedSkiillID and powerbuilding are kept, but they are read only when their
	/// route is active.
	/// </summary>
	private void ResetMoreBtnArg()
	{
		NeedBuidingID = 0;
		isSkill = false;
		needQueueTimeType = -1;
		resType = ResourceType.ENull;
	}

	/// <summary>
	/// Handles the get-more action. The checks run in this priority order: a building id, then the
	/// skill flag, then queue types 1, 7, 11 and 12, and finally the item window picked by resType.
	/// </summary>
	private void GetMoreRes()
	{
		if (NeedBuidingID != 0)
		{
			OpenBuilding();
		}
		else if (isSkill)
		{
			// Looks for buildings of type 6. If one is locked, a message is pushed; if it is
			// unlocked, the academy panel opens and scrolls to NeedSkiillID. The loop does not
			// stop at the first match.
			foreach (S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
			{
				if (item.type != 6)
				{
					continue;
				}
				if (item.unlock == 0)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-120014, false);
				}
				else
				{
					ComponentBase academyPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI");
					if (academyPanel == null)
					{
						return;
					}
					StrengthenAcademyUI obj = (StrengthenAcademyUI)(object)academyPanel;
					obj.Init(item);
					obj.InitPosition(NeedSkiillID);
				}
			}
		}
		else if (needQueueTimeType == 1)
		{
			List<PBQueueTimeInfo> buildingTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
			if (buildingTimeInfo != null)
			{
				// With one building queue entry, that entry is sped up. With two, the entry with
				// the shorter begin-to-end span is chosen, and a tie picks the first; for example,
				// spans of 600 and 900 choose the first. Any other count opens nothing.
				if (buildingTimeInfo.Count == 1)
				{
					ComponentBase speedUpWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
					if (speedUpWindow == null)
					{
						return;
					}
					((QueueTimeSpeedUp)(object)speedUpWindow).InitQueueSpeedUp(buildingTimeInfo[0].type, buildingTimeInfo[0].index);
				}
				else if (buildingTimeInfo.Count == 2)
				{
					ComponentBase speedUpWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
					if (speedUpWindow == null)
					{
						return;
					}
					int firstDuration = buildingTimeInfo[0].endTime - buildingTimeInfo[0].beginTime;
					int secondDuration = buildingTimeInfo[1].endTime - buildingTimeInfo[1].beginTime;
					if (firstDuration <= secondDuration)
					{
						QueueTimeSpeedUp speedUp = speedUpWindow.GetComponent<QueueTimeSpeedUp>();
						// The fourth value of the queue's args is parsed and passed on; int.Parse
						// throws if it is missing or not numeric.
						speedUp.InitQueueSpeedUp(buildingTimeInfo[0].type, buildingTimeInfo[0].index, int.Parse(buildingTimeInfo[0].args.values[3]));
					}
					else
					{
						QueueTimeSpeedUp speedUp = speedUpWindow.GetComponent<QueueTimeSpeedUp>();
						speedUp.InitQueueSpeedUp(buildingTimeInfo[1].type, buildingTimeInfo[1].index, int.Parse(buildingTimeInfo[1].args.values[3]));
					}
				}
			}
		}
		else if (needQueueTimeType == 7)
		{
			// Types 7, 11 and 12 each speed up the single queue of their ship kind.
			PBQueueTimeInfo queueTimeInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP);
			ComponentBase speedUpWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			if (speedUpWindow == null)
			{
				return;
			}
			((QueueTimeSpeedUp)(object)speedUpWindow).InitQueueSpeedUp(queueTimeInfo.type, queueTimeInfo.index);
		}
		else if (needQueueTimeType == 11)
		{
			PBQueueTimeInfo queueTimeInfo2 = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP);
			ComponentBase speedUpWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			if (speedUpWindow == null)
			{
				return;
			}
			((QueueTimeSpeedUp)(object)speedUpWindow).InitQueueSpeedUp(queueTimeInfo2.type, queueTimeInfo2.index);
		}
		else if (needQueueTimeType == 12)
		{
			PBQueueTimeInfo queueTimeInfo3 = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP);
			ComponentBase speedUpWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			if (speedUpWindow == null)
			{
				return;
			}
			((QueueTimeSpeedUp)(object)speedUpWindow).InitQueueSpeedUp(queueTimeInfo3.type, queueTimeInfo3.index);
		}
		else
		{
			ComponentBase itemShopWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
			if (itemShopWindow == null)
			{
				return;
			}
			ItemCommon itemCommon = (ItemCommon)(object)itemShopWindow;
			// The label is split at '/' into owned and needed. When InitNotEnoughResU has emptied
			// nameLabel, the cut-down labels are joined instead; for example, "1200/" + "2500"
			// gives a missing amount of 1300.
			string[] ownedAndNeeded = ((string.IsNullOrEmpty(nameLabel.text) && CutDownRes != null) ? (CutDownMyRes.text + CutDownNewNeedRes.text) : nameLabel.text).Split('/');
			switch (resType)
			{
			case ResourceType.ESilver:
			{
				double missingAmount = double.Parse(ownedAndNeeded[1]) - double.Parse(ownedAndNeeded[0]);
				itemCommon.ResouseDifference = (long)missingAmount;
				itemCommon.InitItemResources(ItemBox.ResourcesSilver);
				break;
			}
			case ResourceType.EStone:
			{
				double missingAmount = double.Parse(ownedAndNeeded[1]) - double.Parse(ownedAndNeeded[0]);
				itemCommon.ResouseDifference = (long)missingAmount;
				itemCommon.InitItemResources(ItemBox.ResourcesStone);
				break;
			}
			case ResourceType.EWood:
			{
				double missingAmount = double.Parse(ownedAndNeeded[1]) - double.Parse(ownedAndNeeded[0]);
				itemCommon.ResouseDifference = (long)missingAmount;
				itemCommon.InitItemResources(ItemBox.ResourcesWood);
				break;
			}
			case ResourceType.RallyBook:
				itemCommon.InitItemCommon(32);
				break;
			// Uses the building id that InitPowerAreaBuildingId stored to find the item box. A
			// resType that no case handles opens the window without initialising it.
			case ResourceType.ItmePowerArea:
			{
				int itemBoxByBuildingID = ExlField_AbilityAreaBuiding.GetItemBoxByBuildingID(powerbuilding);
				itemCommon.InitItemCommon(itemBoxByBuildingID);
				break;
			}
			}
		}
	}

	/// <summary>
	/// Leaves the inner city, closes all panels and sets ClickGotoLand before navigating. Without
	/// an AjustQuest instance it stops there. It goes to NeedBuidingID only if some city building's
	/// type matches that id; otherwise it calls GotoBuilding(0).
	/// </summary>
	private void OpenBuilding()
	{
		CityMainManager.Instance.ChangeInnerCity(false);
		WorldUIMain.Instance.CloseAllUIPanel();
		WorldUIMain.ClickGotoLand = true;
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.HideThisFinger(0f);
		}
		if (AjustQuest.Instance == null)
		{
			return;
		}
		foreach (S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
		{
			if (item.type == NeedBuidingID)
			{
				AjustQuest.Instance.GotoBuilding(NeedBuidingID);
				return;
			}
		}
		AjustQuest.Instance.GotoBuilding(0);
	}

	/// <summary>
	/// Met when owned &gt;= count - boost. For example, owning 2500 of 3000 with a boost of 500
	/// shows green. Only stone and wood with CutDownRes set get a boost, and the boost is returned.
	/// A type with no case here leaves owned at 0 and keeps the previous icon path.
	/// </summary>
	public long InitResoureceRequire(ResourceType type, int count, int Indextype = 0)
	{
		if (Indextype != 0)
		{
			SetBgTitle(Indextype);
		}
		if (CutDownRes != null)
		{
			CutDownRes.SetActive(false);
		}
		ResetMoreBtnArg();
		numCount = count;
		long ownedAmount = 0L;
		resType = type;
		boost = 0;
		switch (type)
		{
		case ResourceType.ESilver:
			ownedAmount = Game.LocalResMgr.GetLocalSilver();
			_Currlogo = "Textures/Item/ICON-DJ-you";
			break;
		case ResourceType.EStone:
			ownedAmount = Game.LocalResMgr.GetLocalStone();
			_Currlogo = "Textures/Item/ICON-DJ-shiyou";
			if (CutDownRes != null)
			{
				boost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Skillful_Craftsman);
			}
			break;
		case ResourceType.EWood:
			ownedAmount = Game.LocalResMgr.GetLocalWood();
			_Currlogo = "Textures/Item/ICON-DJ-dianli";
			if (CutDownRes != null)
			{
				boost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.Skillful_Craftsman);
			}
			break;
		}
		nameLabel.text = GameCoinUtil.ToQianFenHaoString(ownedAmount) + "/" + GameCoinUtil.ToQianFenHaoString(count);
		if (ownedAmount >= count - boost)
		{
			nameLabel.color = new Color(0.60784316f, 1f, 0.4862745f);
			gouchaSprite.transform.gameObject.SetActive(true);
			gouchaSprite.spriteName = "TY_anniu_tishil";
			getMoreBtn.gameObject.SetActive(false);
		}
		else
		{
			nameLabel.color = new Color(1f, 0.3254902f, 0.3254902f);
			gouchaSprite.transform.gameObject.SetActive(true);
			gouchaSprite.spriteName = "TY_anniu_tishih";
			getMoreBtn.gameObject.SetActive(true);
		}
		logo.mainTexture = GameAssetCache.LoadTexture(_Currlogo, true, true, true, true, true, null, DownLoadAssetCallback);
		if (BuildingKuang != null)
		{
			BuildingKuang.gameObject.SetActive(false);
		}
		// With a boost, the reduced-cost labels show owned/, the old need and the reduced need,
		// and nameLabel is cleared.
		if (boost > 0)
		{
			InitNotEnoughResU(ownedAmount, count, count - boost);
			InitNotEnoughResU(ownedAmount, count, count - boost);
		}
		return boost;
	}

	/// <summary>
	/// The reduced need is clamped at 0 when the boost exceeds the count. Emptying nameLabel is
	/// what makes GetMoreRes read these labels instead.
	/// </summary>
	public void InitNotEnoughResU(long mineres, int oldres, int newres)
	{
		if (!(CutDownRes == null))
		{
			CutDownMyRes.text = GameCoinUtil.ToQianFenHaoString(mineres) + "/";
			CutDownOldNeedRes.text = GameCoinUtil.ToQianFenHaoString(oldres);
			if (newres < 0)
			{
				newres = 0;
			}
			CutDownNewNeedRes.text = GameCoinUtil.ToQianFenHaoString(newres);
			CutDownRes.SetActive(true);
			nameLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Alternates the row background: an even index uses one sprite and an odd index uses the
	/// other.
	/// </summary>
	public void SetBgTitle(int index)
	{
		if (index % 2 == 0)
		{
			SpriteBg2.spriteName = "TY_wenzidi1";
		}
		else
		{
			SpriteBg2.spriteName = "a0";
		}
		index++;
	}
}
