/*
 * Drives the build or upgrade confirmation panel for one building. Awake adds a small title bar;
 * Init then fills the name, base and boosted build time, icon, level progress, button enablement
 * and gold label from the building table and its upgrade table, and stores the info and state the
 * button handlers use. Both buttons send a build message in the normal state or an upgrade message
 * in the upgrade state, differing only in opt_type and the loading overlay. UpgradeState is a
 * static check of whether a building can be upgraded now.
 */
using UnityEngine;
using net_pb;

public class CityBuildingUIMgr : MonoBehaviour
{
	public UIImageButton leftBtnObj;
	public UIImageButton rightBtnObj;
	public UITexture Icon;
	public UISlider Slider;
	public UILabel LevelLab;
	public UILabel OriginalTime;
	public UILabel RealTime;
	public UILabel GoldLab;
	int golds;
	private S2CBuildingInfo mInfo;
	private BuildingCreateOrUpgradeState mState;
	private CommonUITitleSmall CommonSmall;
	
	private void Awake()
	{
		GameObject goTitle = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
		CommonSmall = NGUITools.AddChild(gameObject, goTitle).GetComponent<CommonUITitleSmall>();
		CommonSmall.Init("Building");
	}
	
	/// <summary>
	/// Only state 3 changes anything, enabling both buttons; other values leave the buttons as they
	/// are.
	/// </summary>
	public void SetActiveState(int state)
	{
		if (state == 3)
		{
			leftBtnObj.isEnabled = true;
			rightBtnObj.isEnabled = true;
		}
	}
	
	public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState uiState, int state, int gold)
	{
		mState = uiState;
		mInfo = info;
		
		ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
		string nameStr = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_Building.BuildingName));
		CommonSmall.ChangeTitle(nameStr);
		
		string dataName = (string)row.GetRowField(ExlField_Building.Upgrade);
		ExlData data = ExlDataMgr.GetDataByName(dataName);
		ExlRow line = data.GetRowById(info.level + 1);
		// With no next-level row, the times, icon, slider, buttons and gold label keep their
		// previous values.
		if (line == null)
		{
			return;
		}
		int origTime = (int)line.GetRowField(ExlField_UpgradeCommon.OriginalTime);
		OriginalTime.text = DateTimeExtend.ToSmartTimeFormatString(origTime);

		int addPropTime = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_BUILDING_SPEED);
		// The boost is in units of 1/10000; e.g. 600 s with a boost of 2500 gives 600 / 1.25 = 480
		// s.
		int realTime = (int)(origTime*1f / (1.0f + addPropTime/10000.0f));
		RealTime.text = DateTimeExtend.ToSmartTimeFormatString(realTime);
		string icon = row.GetRowField(ExlField_Building.BuildingIcon).ToString();
		Texture Icontexture = GameAssetCache.LoadTexture(icon);
		if(Icontexture!=null)
		{
			int width = 146;
			// Width is fixed at 146 and height keeps the texture's aspect ratio: a 200x100 texture
			// gives 146x73.
			int height = width * Icontexture.height / Icontexture.width;
			Icon.width = width;
			Icon.height = height;
			Icon.mainTexture = Icontexture;
		}
		// The row count is taken as the maximum level; level 4 with 10 rows shows 5/10 and a
		// half-full slider.
		int maxLevel = data.GetRowCount();
		int nowLevel = info.level;
		Slider.value = (nowLevel + 1) / (float)maxLevel;
		LevelLab.text = (nowLevel + 1).ToString() + "/" + maxLevel.ToString();
		
		// State 0 disables both buttons, 1 and 2 enable only the left one, 3 enables both; other
		// values leave them unchanged.
		if (state == 0)
		{
			leftBtnObj.isEnabled = false;
			rightBtnObj.isEnabled = false;
		}
		else if (state == 1)
		{
			leftBtnObj.isEnabled = true;
			rightBtnObj.isEnabled = false;
		}
		else if (state == 2)
		{
			leftBtnObj.isEnabled = true;
			rightBtnObj.isEnabled = false;
		}
		else if (state == 3)
		{
			leftBtnObj.isEnabled = true;
			rightBtnObj.isEnabled = true;
		}
		
		// A shared count of 2 on CityBUildingRequireItemMgr forces the right button off; it is
		// reset to 0 afterwards so the next Init does not read a stale count.
		if (CityBUildingRequireItemMgr.RewardCount == 1)
		{
			if (state == 3)
			{
				rightBtnObj.isEnabled = true;
			}
		}
		else if (CityBUildingRequireItemMgr.RewardCount == 2)
		{
			rightBtnObj.isEnabled = false;
		}
		CityBUildingRequireItemMgr.RewardCount = 0;
		if(mState == BuildingCreateOrUpgradeState.ENormal)
		{
			if (rightBtnObj.gameObject.activeSelf)
			{
				rightBtnObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2009);
			}
		}
		else
		{
			if (rightBtnObj.gameObject.activeSelf)
			{
				rightBtnObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1113);
			}
		}
		golds = gold;
		GoldLab.text = GameCoinUtil.ToQianFenHaoString(gold);
	}
	
	private void OnSpeedUp()
	{
		WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingSpeedUpUI");
	}

	public void OnLeftButtonClick()
	{
		// Sends opt_type 1 and shows a 5 s loading overlay; states other than ENormal and EUpgrade
		// send nothing.
		if (mState == BuildingCreateOrUpgradeState.ENormal)
		{
			C2SBuild msgBuild = new C2SBuild();
			msgBuild.build_id = mInfo.type;
			msgBuild.land_id = mInfo.id;
			msgBuild.opt_type = 1;
			GameSendMsg.SendC2SBuild(msgBuild);
			LittleLoading.Open(5f);
		}
		else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
		{
			C2SUpgrade msgUpgrade = new C2SUpgrade();
			msgUpgrade.land_id = mInfo.id;
			msgUpgrade.opt_type = 1;
			GameSendMsg.SendC2SUpgrade(msgUpgrade);
			LittleLoading.Open(5f);
		}
	}
	
	public void OnRightButtonClick()
	{
		// Same messages as the left button, but with opt_type 0 and no loading overlay.
		if (mState == BuildingCreateOrUpgradeState.ENormal)
		{
			C2SBuild msgBuild = new C2SBuild();
			msgBuild.build_id = mInfo.type;
			msgBuild.land_id = mInfo.id;
			msgBuild.opt_type = 0;
			GameSendMsg.SendC2SBuild(msgBuild);
		}
		else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
		{
			C2SUpgrade msgUpgrade = new C2SUpgrade();
			msgUpgrade.land_id = mInfo.id;
			msgUpgrade.opt_type = 0;
			GameSendMsg.SendC2SUpgrade(msgUpgrade);
		}
	}

	/// <summary>
	/// True only when the building row and an upgrade table name exist, the level is below the cap
	/// parsed from game config entry 11, and the checker reports state 3 for the next-level row.
	/// </summary>
	public static bool UpgradeState(S2CBuildingInfo info)
	{
		ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
		if(row==null)
		{
			return false;
		}
		
		string dataName = (string)row.GetRowField(ExlField_Building.Upgrade);
		if(dataName=="0")
		{
			return false;
		}
		
		ExlData data = ExlDataMgr.GetDataByName(dataName);
		string MaxLevelStr = ExlField_GameConfig.GetArg2(11);
		if (info.level < int.Parse(MaxLevelStr))
		{
			ExlRow line = null;
			// The helper is initialised with the table name before Getline reads from it.
			ExlField_BuildingUpgradeCommon.Init(dataName);
			line = ExlField_BuildingUpgradeCommon.Getline(data, info.level + 1);
			int state = CityBuildNeedChecker.CheckBuildUpState(line, dataName);
			if (state == 3)
			{
				return true;
			}
			return false;
		}
		return false;
	}
}
