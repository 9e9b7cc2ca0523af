/*
 * Shows one equipment entry in a list. InitEquip stores the item id, the list index, the dress
 * flag and the click callbacks. It then fills the icon, quality frame, background tint, level
 * label and plus label from the equipment table. Clicking the entry hides its red dot, reports the
 * id through clickBtn and opens the unload details window, passing on the stored index, dress flag
 * and tab callbacks. The upgrade checks combine a currency test with a material test read from the
 * level-up or quality-up table, and they read ItemId, so InitEquip must run first.
 */
using System;
using net_pb;
using UnityEngine;

public class EquipmentItem_Adjust : MonoBehaviour {

	[HideInInspector]
	public int ItemId;

	public UITexture Icon;
	/// <summary>
	/// Icon asset name for the current item; DownLoadAssetCallback compares each finished download
	/// against it to decide whether the asset belongs to this entry.
	/// </summary>
	private string IconStr;

	public UILabel LevelLab;

	public UILabel PlusLab;

	[HideInInspector]
	public int Level;

	public UISprite Quality;

	public UISprite QualityGround;

	public GameObject DressSpr;

	public bool IsDress = false;

	public GameObject UpgradeSpr;
	/// <summary>
	/// Each flag is set by its Judge...DisplaySatisfied check and cleared at the start of that
	/// check, so a failed check leaves it false.
	/// </summary>
	bool isUpgradeQuality = false;
	bool isUpgradeLevel = false;

	public GameObject RedDot;

	public UISprite BgFrameObj;

	UITable InfoListTable;

	UIRadioButton RadioButton;
	[HideInInspector]
	public int index;
	ClickLeftEquipTab onClickLeftEquipTab;
	ClickRightEquipTab onClickRightEquipTab;
	ClickBtn clickBtn;

	/// <summary>
	/// Passed unchanged to the details window's InitAllEquip on click.
	/// </summary>
	bool isMaxIndex = false;

	public void InitEquip(int infoId, int index, bool isDress, ClickLeftEquipTab onClickLeftEquipTab, ClickRightEquipTab onClickRightEquipTab, ClickBtn clickBtn, bool isMaxIndex, ButtonMakeState buttonMakeState)
	{
		this.index = index;
		ItemId = infoId;
		IsDress = isDress;
		this.onClickLeftEquipTab = onClickLeftEquipTab;
		this.onClickRightEquipTab = onClickRightEquipTab;
		this.clickBtn = clickBtn;
		this.isMaxIndex = isMaxIndex;
		// The red dot is only forced off when the global switch is off; otherwise its current
		// state is left as it is.
		if (Game.CVMgr.isOpenRedDot == false) {
			RedDot.SetActive (false);
		}
		// IconStr is set before the load so that the download callback, which may fire later, can
		// match the finished asset against it.
		IconStr = ExlField_CVEquipment.GetIconById (ItemId);
		Icon.mainTexture = GameAssetCache.LoadTexture (IconStr, true, true, true, true, true, null, DownLoadAssetCallback);

		//profilePicBottom
		Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr (ExlField_CVEquipment.GetQualityById (ItemId));
		ShowQualgroundSpr (ExlField_CVEquipment.GetQualityById (ItemId));
		LevelLab.text = ExlDataMgr.GetText (1619) + ExlField_CVEquipment.GetLevelById (ItemId);
		string newStrengthen = ExlField_CVEquipment.GetNewStrengthenById (ItemId);
		// Only the exact string "0" hides the plus label; any other text, an empty string
		// included, is shown as it stands.
		if (newStrengthen == "0") {
			PlusLab.gameObject.SetActive (false);
		} else {
			PlusLab.gameObject.SetActive (true);
			PlusLab.text = newStrengthen;
		}
	}
	void UpgradeLogoView()
	{
		// The single | evaluates both checks, so isUpgradeLevel and isUpgradeQuality are both
		// refreshed even when the level check already passed; with || the quality flag would keep
		// its old value.
		if (JudgeLevelDisplaySatisfied () | JudgeQualityDisplaySatisfied ()) {
			UpgradeSpr.SetActive (true);
		} else {
			UpgradeSpr.SetActive (false);
		}
	}
	private void DownLoadAssetCallback(string assetName)
	{
		// The names are compared case-insensitively, and downloads for any other name are ignored,
		// including one for an icon this entry has since replaced through a new InitEquip. On a
		// match, the same load is issued again, now finds the asset, and keeps this method as its
		// callback.
		if (String.IsNullOrEmpty (IconStr) == false && IconStr.ToLower () == assetName.ToLower ()) {
			Icon.mainTexture = GameAssetCache.LoadTexture (IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	public void ShowQualgroundSpr(int qualityId)
	{

		// Quality ids 1 to 6 each pick a fixed tint; any other id leaves the previous colour, so a
		// reused entry keeps its old tint.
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

	private void Awake()
	{
	}
	
	private void OnEnable ()
	{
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
		if (RedDot.activeSelf) {
			RedDot.SetActive (false);
		}
		
		if(clickBtn != null)
		{
			clickBtn(ItemId);
		}
		// OpenWindowsBase may return null, and then no details are set up; clickBtn has already
		// run by that point.
		ComponentBase detailsWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/EquipmentDetailsOperation_unload", -300);
		if(detailsWindow==null)
		{
			return;
		}
		((EquipmentDetailsOperation_unload)detailsWindow).InitAllEquip(ItemId, index,IsDress, onClickLeftEquipTab, onClickRightEquipTab, isMaxIndex);
	}

	bool isExecute;

	int isDelayExecute;

	/// <summary>
	/// While isExecute is set, LateUpdate counts its calls and repositions the table on the third.
	/// It then resets both fields, so the next request waits another three frames.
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
		// Both cost arrays are indexed by Game.EquipmentMgr.CurSelectIndex, so that index must lie
		// within the arrays for this item. The && chain stops at the first failing test, so the
		// material and table checks only run once the currency test passes.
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
		// The quality cost is a single id and amount rather than an array. A next quality id above
		// zero is required here, because IsQualityItemFullfill itself does not read NextID.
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
		// A missing row, or a NextID of zero or less, means there is no further level, so the
		// check fails before any material is counted.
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
		
		// Ids and counts are paired by position, so both fields must list the same number of
		// integer entries. For example, "101|102" with "5|2" needs 5 of item 101 and 2 of item
		// 102; owning 5 and 1 fails at the second entry.
		string[] materialIds = needMaterial.Split (new char[]{'|'});
		string[] materialCounts = materialNum.Split (new char[]{'|'});
		
		for (int j = 0; j < materialIds.Length; j++) {
			int iOwnNum = 0;
			// For materials of equipment type, the owned count gets one extra when this entry is
			// dressed. A dressed item with 1 spare copy therefore meets a need of 2.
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

	bool JudgeResourceSatisfied(int needResourceId, int needNum)
	{
		// Resource ids below 1 mean no cost, and unknown ids fall through to false. The amount
		// must be strictly below the balance: needing 100 fails with 100 gold and passes with 101.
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
		if(isActive)
		{
			BgFrameObj.gameObject.SetActive(true);
		}
		else
		{
			BgFrameObj.gameObject.SetActive(false);
		}
	}
}
