/*
 * Shows one owned equipment stack in the upgrade list. InitEquip keeps the record, reads the item
 * id and count from it, runs the level and quality upgrade checks, then fills the red dot, count
 * label, icon, quality frame, tint and labels. The checks set isUpgradeLevel and isUpgradeQuality,
 * which OnClick later hands to the upgrade details window with the stored record and callbacks.
 * The flags therefore reflect the state at InitEquip time, not at click time. Clicking an entry
 * whose dot is showing also clears its new mark in Game.CVMgr's shared equipment list and sends
 * C2SCVEquipTouch.
 */
using System;
using net_pb;
using UnityEngine;

public class EquipmentItem_Adjust_Upgrade : MonoBehaviour {
	
	[HideInInspector]
	public int ItemId;
	
	public UITexture Icon;
	private string IconStr;
	
	public UILabel LevelLab;
	
	public UILabel PlusLab;
	
	[HideInInspector]
	public int Level;
	
	public UISprite Quality;
	
	public UISprite QualityGround;
	
	public GameObject DressSpr;
	
	public bool IsDress = false;
	
	public UILabel EquipmentNum;
	
	public UISprite EquipmentNumDown;
	
	public GameObject UpgradeSpr;
	/// <summary>
	/// Set by the two Judge...DisplaySatisfied checks and forwarded unchanged by OnClick, so they
	/// keep the result from the last UpgradeLogoView call.
	/// </summary>
	bool isUpgradeQuality = false;
	bool isUpgradeLevel = false;
	
	public GameObject RedDot;

	public UISprite BgFrameObj;
	
	/// <summary>
	/// Stack count copied from the record; it is shown as "x" followed by the coin-formatted
	/// number.
	/// </summary>
	int num;
	
	UITable InfoListTable;
	
	UIRadioButton RadioButton;
	[HideInInspector]
	public int index;
	ClickLeftEquipTab onClickLeftEquipTab;
	ClickRightEquipTab onClickRightEquipTab;
	ClickBtn clickBtn;
	/// <summary>
	/// The record passed to InitEquip, kept so that OnClick can hand the whole entry to the details
	/// window.
	/// </summary>
	PBRoleItemCVEquip roleItemCVEquip;

	bool isMaxIndex = false;

	public void InitEquip(PBRoleItemCVEquip info, int index, ClickLeftEquipTab onClickLeftEquipTab, ClickRightEquipTab onClickRightEquipTab, ClickBtn clickBtn, bool isMaxIndex, ButtonMakeState buttonMakeState)
	{
		this.index = index;
		roleItemCVEquip = info;
		ItemId = info.itemId;
		this.onClickLeftEquipTab = onClickLeftEquipTab;
		this.onClickRightEquipTab = onClickRightEquipTab;
		this.clickBtn = clickBtn;
		this.isMaxIndex = isMaxIndex;
		num = info.num;
		// Runs after ItemId is set, because every check reads it; it also computes the two flags
		// that OnClick forwards.
		UpgradeLogoView();

		// Game.CVMgr decides the dot per item id, and both branches overwrite whatever this entry
		// showed before.
		if (Game.CVMgr.EquipNewDotJudgmentByItemID(ItemId))
		{
			RedDot.SetActive(true);
		}
		else
		{
			RedDot.SetActive(false);
		}
		EquipmentNum.text="x"+GameCoinUtil.CoinFormat(num);
		// The count background is tinted by Game.CVMgr from the quality, while QualityGround below
		// uses this class's own colour table.
		EquipmentNumDown.color=Game.CVMgr.ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));
		
		
		IconStr = ExlField_CVEquipment.GetIconById(ItemId);
		Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		
		//profilePicBottom
		Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
		ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));
		LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);
		string newStrengthen = ExlField_CVEquipment.GetNewStrengthenById (ItemId);
		// Only the exact string "0" hides the plus label; any other value is shown as it stands.
		if (newStrengthen == "0") {
			PlusLab.gameObject.SetActive(false);
		} else {
			PlusLab.gameObject.SetActive(true);
			PlusLab.text=newStrengthen;
		}
	}
	void UpgradeLogoView()
	{
		// The single | runs both checks so both flags are fresh for OnClick. The label is shifted
		// slightly depending on whether the upgrade marker is shown.
		if( JudgeLevelDisplaySatisfied() | JudgeQualityDisplaySatisfied())
		{
			UpgradeSpr.SetActive(true);
			LevelLab.transform.localPosition=new Vector3(20,27,0);
		}
		else
		{
			UpgradeSpr.SetActive(false);
			LevelLab.transform.localPosition=new Vector3(22,27,0);
		}
	}
	private void DownLoadAssetCallback(string assetName)
	{
		// A case-insensitive match against the current IconStr reloads the now-downloaded icon,
		// and downloads for other names are ignored. This keeps a late download for an earlier
		// item from replacing the current icon.
		if (String.IsNullOrEmpty(IconStr) == false && IconStr.ToLower() == assetName.ToLower()) {
			Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	public void ShowQualgroundSpr(int qualityId)
	{
		
		// Quality ids 1 to 6 each set a fixed tint; other ids leave the previous colour.
		switch (qualityId)
		{
		case 1:
		{
			QualityGround.color=new Color(1,1,1);
		}
			break;
		case 2:
		{
			QualityGround.color=new Color(0.607843137254902f,1f,0.4862745098039216f);
		}
			break;
		case 3:
		{
			QualityGround.color=new Color(0.4823529411764706f,0.8117647058823529f,1f);
		}
			break;
			
		case 4:
		{
			QualityGround.color=new Color(1f,0.4784313725490196f,0.8941176470588236f);
		}
			break;
		case 5:
		{
			QualityGround.color=new Color(1f,0.9058823529411765f,0.2705882352941176f);
		}
			break;
		case 6:
		{
			QualityGround.color=new Color(1f,0.3294117647058823f,0.3294117647058823f);
		}
			break;
			
		}
	}
	
	public void SetRadioButton(bool state)
	{
		if(RadioButton != null)
		{
			RadioButton.Set(false);
		}
	}
	
	void OnClick()
	{
		// The clear only happens while the dot is visible. The first list entry with this item id
		// gets isNew set to 0 and a touch message is sent, so a second click sends nothing. When
		// ItemId is 0, the dot is hidden without either step.
		if (RedDot.activeSelf) {
			RedDot.SetActive (false);
			if (ItemId != 0) {
				for (int i = 0; i < Game.CVMgr.RoleItemCVEquipList.Count; i++) {
					if (Game.CVMgr.RoleItemCVEquipList [i].itemId == ItemId) {
						Game.CVMgr.RoleItemCVEquipList [i].isNew = 0;
						break;
					}
				}
				GameSendMsg.C2SCVEquipTouch (ItemId, 0);
			}
		}
		
		if(clickBtn != null)
		{
			clickBtn(ItemId);
		}
		// If no window comes back, the click ends here, after clickBtn has already been called.
		ComponentBase detailsWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/EquipmentDetailsOperation_Upgrade", 0);
		if(detailsWindow==null)
		{
			return;
		}
		((EquipmentDetailsOperation_Upgrade)detailsWindow).InitAllEquip(roleItemCVEquip, index, onClickLeftEquipTab,onClickRightEquipTab, isMaxIndex, isUpgradeLevel, isUpgradeQuality);
	}
	
	bool isExecute;
	
	int isDelayExecute;
	
	/// <summary>
	/// Waits three LateUpdate calls after isExecute is set, then repositions the table once and
	/// resets the counter and flag.
	/// </summary>
	void LateUpdate()
	{
		if(isExecute)
		{
			isDelayExecute ++;
			if(isDelayExecute<3)
				return;
			isDelayExecute = 0;
			isExecute = false;
			InfoListTable.Reposition();
		}
	}
	
	void DelayExecute()
	{
		InfoListTable.RepositionLate();
	}
	
	bool JudgeLevelDisplaySatisfied()
	{
		isUpgradeLevel = false;
		// Both cost arrays are indexed by Game.EquipmentMgr.CurSelectIndex, which must be in range
		// for this item; && skips the later tests once one fails.
		if( JudgeResourceSatisfied(ExlField_EquipmentLevelUp.GetResourceIDbyid(ItemId)[Game.EquipmentMgr.CurSelectIndex],ExlField_EquipmentLevelUp.GetNeedNumIDbyid(ItemId)[Game.EquipmentMgr.CurSelectIndex])
		    && IsLevelItemFullfill()
		    && ExlField_EquipmentLevelUp.IfCanUpdateLv(ItemId))
		{
			isUpgradeLevel = true;
			return true;
		}
		return false;
	}
	
	bool JudgeQualityDisplaySatisfied()
	{
		isUpgradeQuality = false;
		// The quality cost is a single id and amount, and the chain also requires a next quality
		// id above zero.
		if( JudgeResourceSatisfied(ExlField_EquipmentQualityUp.GetResourceIDbyid(ItemId),ExlField_EquipmentQualityUp.GetNeedNumIDbyid(ItemId))
		   && IsQualityItemFullfill()
		   && ExlField_EquipmentQualityUp.GetNextIDbyid(ItemId) > 0)
		{ 
			isUpgradeQuality = true;
			return true;
		}
		return false;
	}
	bool IsLevelItemFullfill()
	{
		// A missing row, or a NextID of zero or less, fails before any materials are counted.
		ExlRow rowEquipmentLevelUp = ExlDataMgr.EquipmentLevelUp.GetRowById(ItemId);
		if (rowEquipmentLevelUp == null) {
			return false;
		}
		int nextId = (int)rowEquipmentLevelUp.GetRowField (ExlField_EquipmentLevelUp.NextID);
		if (nextId <= 0) {
			return false;
		}
		string needMaterial = rowEquipmentLevelUp.GetRowField(ExlField_EquipmentLevelUp.Need_Material).ToString();
		string materialNum = rowEquipmentLevelUp.GetRowField(ExlField_EquipmentLevelUp.Material_Num).ToString();
		
		// Ids and counts pair up by position, so both fields need the same number of integer
		// entries. For example, "7|8" with "3|1" needs 3 of item 7 and 1 of item 8.
		string[] materialIds = needMaterial.Split (new char[]{'|'});
		string[] materialCounts = materialNum.Split (new char[]{'|'});
		
		for (int j = 0; j < materialIds.Length; j++) {
			int iOwnNum = 0;
			// For equipment-type materials, one extra copy is counted when IsDress is true.
			if (ExlField_Item.GetItemType (Convert.ToInt32 (materialIds [j])) == (int)ItemType.TYPE_CVEQUIP) {
				iOwnNum = Game.CVMgr.GetOwnEquipmentNum (Convert.ToInt32 (materialIds [j]));
				if (IsDress) {
					iOwnNum++;
				}
			} else {
				iOwnNum = Game.ItemsMgr.ItemOwnCount (Convert.ToInt32 (materialIds [j]));
			}
			if (iOwnNum < Convert.ToInt32 (materialCounts [j])) {
				return false;
			}
		}
		return true;
	}
	bool IsQualityItemFullfill()
	{
		ExlRow rowEquipmentQualityUp = ExlDataMgr.EquipmentQualityUp.GetRowById(ItemId);
		if (rowEquipmentQualityUp == null) {
			return false;
		}
		// This method also checks the quality row's own NextID, so an item at its last quality
		// fails here as well as in the caller.
		int nextId = (int)rowEquipmentQualityUp.GetRowField (ExlField_EquipmentQualityUp.NextID);
		if (nextId <= 0) {
			return false;
		}
		string needMaterial = rowEquipmentQualityUp.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString();
		string materialNum = rowEquipmentQualityUp.GetRowField(ExlField_EquipmentQualityUp.Material_Num).ToString();
		
		string[] materialIds = needMaterial.Split (new char[]{'|'});
		string[] materialCounts = materialNum.Split (new char[]{'|'});
		
		for (int j = 0; j < materialIds.Length; j++) {
			int iOwnNum = 0;
			if (ExlField_Item.GetItemType (Convert.ToInt32 (materialIds [j])) == (int)ItemType.TYPE_CVEQUIP) {
				iOwnNum = Game.CVMgr.GetOwnEquipmentNum (Convert.ToInt32 (materialIds [j]));
				if (IsDress) {
					iOwnNum++;
				}
			} else {
				iOwnNum = Game.ItemsMgr.ItemOwnCount (Convert.ToInt32 (materialIds [j]));
			}
			if (iOwnNum < Convert.ToInt32 (materialCounts [j])) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Ids below 1 cost nothing and unknown ids fail. The need must be strictly less than the
	/// balance, so an exact balance is not enough.
	/// </summary>
	bool JudgeResourceSatisfied(int needResourceId, int needNum)
	{
		if(needResourceId < 1)
			return true;
		
		switch(needResourceId)
		{
		case 1:
			if(needNum < Game.Instance.ClientRoleInfo.gold)
				return true;
			break;
		case 2:
			if(needNum < Game.Instance.ClientRoleInfo.uranium)
				return true;
			break;
		case 3:
			if(needNum < Game.Instance.ClientRoleInfo.electric)
				return true;
			break;
		case 4:
			if(needNum < Game.Instance.ClientRoleInfo.oil)
				return true;
			break;
		}
		return false;
	}
	
	public void SetDressState(bool state)
	{
		if(state == true)
		{
			DressSpr.SetActive(true);
			IsDress = true;
		}
		else
		{
			DressSpr.SetActive(false);
			IsDress = false;
		}
	}
	public void setChoose(bool isActive)
	{
	}
}
