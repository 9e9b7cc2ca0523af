/*
 * Shows one equipment entry in the props list and reports clicks through OnClickEqupItemEvent,
 * passing the record, the dress flag and the two upgrade flags. InitEquip can derive the dress
 * state from the record's produceId and can run the upgrade checks; each step happens only when
 * its parameter asks for it. When the checks are skipped, the flags keep the values they already
 * held. The upgrade checks first rule out equipment that has a produceId for which
 * Game.CVMgr.IsCVWait is false. They then apply the currency and material tests from the level-up
 * and quality-up tables.
 */
using System;
using net_pb;
using UnityEngine;

public class EquipmentItem_Props : MonoBehaviour
{
	/// <summary>
	/// Handlers receive the clicked record together with the upgrade flags as they were last
	/// computed, not recomputed at click time.
	/// </summary>
	public delegate void ClickEquipItem(PBCVEquip equipInfo, bool isDress, bool isUpgradeLevel, bool isUpgradeQuality);
	
	[HideInInspector]
	public int ItemId;
	
	public UITexture Icon;
	private string IconStr;
	
	public UILabel LevelLab;
	
	[HideInInspector]
	public int Level;
	
	public UISprite Quality;
	
	public UISprite QualityGround;
	
	public GameObject DressSpr;
	
	[HideInInspector]
	public bool IsDress = false;
	
	public GameObject UpgradeSpr;
	bool isUpgradeQuality = false;
	bool isUpgradeLevel = false;
	
	public GameObject RedDot;
	
	UITable InfoListTable;
	UISprite DropDownPanelSpr;
	
	UIRadioButton RadioButton;
	/// <summary>
	/// The record from the last InitEquip; the upgrade checks read its produceId, and OnClick
	/// passes it on.
	/// </summary>
	public PBCVEquip equipInfo;
	
	[HideInInspector]
	public ClickEquipItem OnClickEqupItemEvent;

	public UISprite BgFrameObj;


	public void InitEquip (PBCVEquip info, ClickEquipItem onClickEqupItemEvent, bool isViewAllDress = false, bool isViewAllUpgrade = false)
	{
		equipInfo = info;
		ItemId = info.infoId;
		OnClickEqupItemEvent = onClickEqupItemEvent;
		
		// With isViewAllDress, a produceId of 0 means not dressed and any other value means
		// dressed. Without it, IsDress keeps its earlier value, for example one set by
		// SetDressState.
		if (isViewAllDress) {
			if (info.produceId == 0) {
				IsDress = false;
				DressSpr.SetActive (false);
			} else {
				IsDress = true;
				DressSpr.SetActive (true);
			}
		}
		
		// Runs after ItemId and, when requested, IsDress are set, because the material counts read
		// both.
		if (isViewAllUpgrade) {
			UpgradeLogoView ();
		}
		
		// Only isNew equal to 1 shows the dot; any other value hides it.
		if (equipInfo.isNew == 1) {
			RedDot.SetActive (true);
		} else {
			RedDot.SetActive (false);
		}
		
		IconStr = ExlField_CVEquipment.GetIconById (ItemId);
		Icon.mainTexture = GameAssetCache.LoadTexture (IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		
		Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr (ExlField_CVEquipment.GetQualityById (ItemId));
		ShowQualgroundSpr (ExlField_CVEquipment.GetQualityById (ItemId));
		LevelLab.text = ExlDataMgr.GetText (1619) + ExlField_CVEquipment.GetLevelById (ItemId);
	}
	void UpgradeLogoView ()
	{
		// The single | evaluates both checks so that both flags are refreshed before they are
		// passed on by OnClick.
		if (JudgeLevelDisplaySatisfied () | JudgeQualityDisplaySatisfied ()) {
			UpgradeSpr.SetActive (true);
		} else {
			UpgradeSpr.SetActive (false);
		}
	}
	private void DownLoadAssetCallback (string assetName)
	{
		// Case-insensitive match against the current icon name; downloads for other names,
		// including an icon this entry has since replaced, are ignored.
		if (String.IsNullOrEmpty (IconStr) == false && IconStr.ToLower () == assetName.ToLower ()) {
			Icon.mainTexture = GameAssetCache.LoadTexture (IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	public void ShowQualgroundSpr (int qualityId)
	{
		
		// Quality ids 1 to 6 pick fixed tints with full alpha; any other id keeps the previous
		// colour.
		switch (qualityId) {
		case 1:
			{
				QualityGround.color = new Color (0.49411764705882354f, 0.6549019607843137f, 0.7647058823529411f, 1);
			}
			break;
		case 2:
			{
				QualityGround.color = new Color (0.2980392156862745f, 0.9176470588235294f, 0.7411764705882353f, 1);
			}
			break;
		case 3:
			{
				QualityGround.color = new Color (0.023529411764705882f, 0.4745098039215686f, 0.7411764705882353f, 1);
			}
			break;
			
		case 4:
			{
				QualityGround.color = new Color (0.8509803921568627f, 0.17647058823529413f, 0.7411764705882353f, 1);
			}
			break;
		case 5:
			{
				QualityGround.color = new Color (1f, 0.6f, 0f, 1);
			}
			break;
		case 6:
			{
				QualityGround.color = new Color (1f, 0f, 0f, 1);
			}
			break;
			
		}
	}
	public void OnClick ()
	{
		// Only the dot is hidden here; equipInfo.isNew is not changed by this class.
		if (RedDot.activeSelf) {
			RedDot.SetActive (false);
		}
		if (OnClickEqupItemEvent != null) {
			OnClickEqupItemEvent (equipInfo, IsDress, isUpgradeLevel, isUpgradeQuality);
		}
		setChoose (true);//点击设置这个 bgframe 为选中状态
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
	bool JudgeLevelDisplaySatisfied ()
	{
		isUpgradeLevel = false;
		// Equipment with a produceId above zero is only considered when Game.CVMgr.IsCVWait
		// returns true for it; otherwise the check fails before any table lookup, leaving the flag
		// false.
		if (equipInfo.produceId > 0 && !Game.CVMgr.IsCVWait (equipInfo.produceId)) {
			return false;
		}
		// Both cost arrays are indexed by Game.EquipmentMgr.CurSelectIndex, which must be in
		// range; && stops at the first failing test.
		if (JudgeResourceSatisfied (ExlField_EquipmentLevelUp.GetResourceIDbyid (ItemId) [Game.EquipmentMgr.CurSelectIndex], ExlField_EquipmentLevelUp.GetNeedNumIDbyid (ItemId) [Game.EquipmentMgr.CurSelectIndex])
		    && IsLevelItemFullfill ()
		    && ExlField_EquipmentLevelUp.IfCanUpdateLv (ItemId)) {
			isUpgradeLevel = true;
			return true;
		}
		return false;
	}
	
	bool JudgeQualityDisplaySatisfied ()
	{
		isUpgradeQuality = false;
		if (equipInfo.produceId > 0 && !Game.CVMgr.IsCVWait (equipInfo.produceId)) {
			return false;
		}
		if (JudgeResourceSatisfied (ExlField_EquipmentQualityUp.GetResourceIDbyid (ItemId), ExlField_EquipmentQualityUp.GetNeedNumIDbyid (ItemId))
		    && IsQualityItemFullfill ()
		    && ExlField_EquipmentQualityUp.GetNextIDbyid (ItemId) > 0) { 
			isUpgradeQuality = true;
			return true;
		}
		return false;
	}
	bool IsLevelItemFullfill ()
	{
		// A missing row, or a NextID of zero or less, fails before any materials are counted.
		ExlRow rowEquipmentLevelUp = ExlDataMgr.EquipmentLevelUp.GetRowById (ItemId);
		if (rowEquipmentLevelUp == null) {
			return false;
		}
		int nextId = (int)rowEquipmentLevelUp.GetRowField (ExlField_EquipmentLevelUp.NextID);
		if (nextId <= 0) {
			return false;
		}
		string needMaterial = rowEquipmentLevelUp.GetRowField (ExlField_EquipmentLevelUp.Need_Material).ToString ();
		string materialNum = rowEquipmentLevelUp.GetRowField (ExlField_EquipmentLevelUp.Material_Num).ToString ();
		
		// Ids and counts are paired by position and must be integers of equal number. For example,
		// "101|102" with "5|2" fails when only 1 of item 102 is owned.
		string[] materialIds = needMaterial.Split (new char[]{'|'});
		string[] materialCounts = materialNum.Split (new char[]{'|'});
		
		for (int j = 0; j < materialIds.Length; j++) {
			int iOwnNum = 0;
			// For equipment-type materials, the owned count gets one extra when IsDress is true,
			// so a dressed item with 1 spare meets a need of 2.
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
	bool IsQualityItemFullfill ()
	{
		ExlRow rowEquipmentQualityUp = ExlDataMgr.EquipmentQualityUp.GetRowById (ItemId);
		if (rowEquipmentQualityUp == null) {
			return false;
		}
		// NextID is not read here; JudgeQualityDisplaySatisfied requires a next quality id
		// instead.
		string needMaterial = rowEquipmentQualityUp.GetRowField (ExlField_EquipmentQualityUp.Need_Material).ToString ();
		string materialNum = rowEquipmentQualityUp.GetRowField (ExlField_EquipmentQualityUp.Material_Num).ToString ();
		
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
	/// Ids below 1 mean no cost, and unknown ids fail. An exact balance is enough.
	/// </summary>
	bool JudgeResourceSatisfied (int needResourceId, int needNum)
	{
		if (needResourceId < 1)
			return true;
		
		switch (needResourceId) {
		case 1:
			if (needNum <= Game.Instance.ClientRoleInfo.gold)
				return true;
			break;
		case 2:
			if (needNum <= Game.Instance.ClientRoleInfo.uranium)
				return true;
			break;
		case 3:
			if (needNum <= Game.Instance.ClientRoleInfo.electric)
				return true;
			break;
		case 4:
			if (needNum <= Game.Instance.ClientRoleInfo.oil)
				return true;
			break;
		}
		return false;
	}
	
	public void SetDressState (bool state)
	{
		if (state == true) {
			DressSpr.SetActive (true);
			IsDress = true;
		} else {
			DressSpr.SetActive (false);
			IsDress = false;
		}
	}
}
