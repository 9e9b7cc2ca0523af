/*
 * Fills one VIP level's detail card. It shows a header naming the level, one line per perk from
 * that level's VIPLimit row, and buttons that depend on how the level compares with the player's
 * current VIP level. Awake loads the line prefab, and SetValueByLevel clones it into the table
 * once per perk. Init stores the level, builds the header and the lines, then sets the buttons.
 * OnEnable applies the button state again, so expiry and points reflect current values each time
 * the card is shown.
 */
using UnityEngine;

public class VIPDetailItem : MonoBehaviour
{
	public UITable table;

	public UILabel activeState;

	public UILabel needPointLable;

	public UISprite needPointBtn;

	public UIButton activeBtn;

	public UIButton addVIPPointBtn;

	public UIPanel contentPanel;

	private GameObject detailObj;

	private GameObject vipDetailItemPrefab;

	private int _level;

	private void Awake()
	{
		this.detailObj = (GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItemLine", false, true, true, null) as GameObject);
	}

	private void OnEnable()
	{
		// A level of 0 means Init has not stored a level yet, so there are no buttons to set.
		if (this._level != 0)
		{
			this.ButtonState(this._level);
		}
	}

	public void Init(int level)
	{
		this._level = level;
		// The player's own level gets text 2625 in parentheses after the level number.
		if (level == Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			this.activeState.text = string.Concat(new object[]
			{
				ExlDataMgr.GetText(2612),
				level,
				"(",
				ExlDataMgr.GetText(2625),
				")"
			});
		}
		else
		{
			this.activeState.text = ExlDataMgr.GetText(2612) + level;
		}
		this.SetValueByLevel(level);
		this.ButtonState(level);
	}

	private void SetValueByLevel(int level)
	{
		// Lines are only added here, never removed, so each call appends to whatever the table
		// already holds.
		GameObject freeTimeLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
		freeTimeLine.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2617), ((int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.FreeTime)).ToSmartTimeFormatString());
		GameObject dailyQuestLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
		dailyQuestLine.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2618), (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.DailyQuestNum));
		GameObject allianceQuestLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
		allianceQuestLine.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2619), (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.AllianceQuestNum));
		GameObject vipQuestLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
		vipQuestLine.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2620), (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.VIPQuestNum));
		// These optional lines appear only when the flag field equals exactly 1.
		if ((int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.DailyQuestNoTime) == 1)
		{
			GameObject dailyNoTimeLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
			dailyNoTimeLine.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2621);
		}
		if ((int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.AllianceQuestNoTime) == 1)
		{
			GameObject allianceNoTimeLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
			allianceNoTimeLine.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2622);
		}
		// Each VIPLimit row has 20 boost slots read by index; a BoostID of -1 marks an empty slot,
		// and no line is added for it.
		int boostSlotCount = 20;
		for (int i = 0; i < boostSlotCount; i++)
		{
			int boostId = (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.BoostID[i]);
			int boostValue = (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.NUM[i]);
			if (boostId != -1)
			{
				ExlRow rowById = ExlDataMgr.RoleBoosts.GetRowById(boostId);
				string translation = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
				GameObject boostLine = NGUITools.AddChild(this.table.gameObject, this.detailObj);
				// Integer division drops the remainder, so a stored value of 1550 shows as
				// ":+15%".
				boostLine.GetComponentInChildren<UILabel>().text = translation + ":+" + boostValue / 100 + "%";
			}
		}
	}

	private void ButtonState(int level)
	{
		// Levels below the current one show no buttons, and the panel bottom anchor becomes 20.
		// The anchor is 80 whenever any button is visible and 20 when none are.
		if (level < Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			this.activeBtn.gameObject.SetActive(false);
			this.needPointBtn.gameObject.SetActive(false);
			this.addVIPPointBtn.gameObject.SetActive(false);
			this.contentPanel.bottomAnchor.absolute = 20;
		}
		else if (level == Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			// The expire time is compared in seconds. With an expire time of 1000 and a server
			// time of 999500 ms, 1 second is left, so the activate button stays hidden.
			long secondsLeft = Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time - Game.GetServerTimeMilliseconds() / 1000L;
			if (secondsLeft <= 0L)
			{
				this.activeBtn.gameObject.SetActive(true);
				this.contentPanel.bottomAnchor.absolute = 80;
			}
			else
			{
				this.activeBtn.gameObject.SetActive(false);
				this.contentPanel.bottomAnchor.absolute = 20;
			}
			this.needPointBtn.gameObject.SetActive(false);
			this.addVIPPointBtn.gameObject.SetActive(false);
		}
		else
		{
			this.activeBtn.gameObject.SetActive(false);
			this.needPointBtn.gameObject.SetActive(true);
			this.addVIPPointBtn.gameObject.SetActive(true);
			int needPoints = (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.NeedPt);
			// Shows the points still needed, which is NeedPt minus the player's vip_point; 5000
			// needed with 1200 held shows 3800.
			this.needPointLable.text = string.Format(ExlDataMgr.GetText(2623), (needPoints - Singleton<Game>.Instance.ClientRoleInfo.vip_point).ToQianFenHaoString());
			this.contentPanel.bottomAnchor.absolute = 80;
		}
		// Resets and updates the anchors so the new bottom offset takes effect immediately.
		this.contentPanel.ResetAnchors();
		this.contentPanel.UpdateAnchors();
	}

	public void AddPoints()
	{
		// Opens the shared item window in mode 1; ClickActive uses mode 2.
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
		if (componentBase == null)
		{
			return;
		}
		(componentBase as ItemCommon).InitItemCommon(1, null, null);
	}

	public void ClickActive()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
		if (componentBase == null)
		{
			return;
		}
		(componentBase as ItemCommon).InitItemCommon(2, null, null);
	}

	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
