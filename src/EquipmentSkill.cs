/*
 * Shows one equipment skill. InitSkill stores the skill and product ids, fills the name,
 * description and cooldown text from the skill table, loads the icon and quality background, draws
 * the cooldown state and repositions the grid. Update redraws the cooldown every frame from the
 * stored ids, so the fill and countdown follow the remaining time.
 */
using System;
using net_pb;
using UnityEngine;

public class EquipmentSkill : ComponentBase
{
	
	public UITexture SkillIcon;
	string IconStr;
	public UILabel SkillName;
	
	public UILabel SkillDes;
	
	public UITexture SkillQuality;
	
	public UILabel SkillLab;
	
	public UILabel SkillCDLab;
	
	public UISprite SkillCDSpr;
	
	public UITable SkillGrid;
	
	private int skillId;	
	
	private int productId;
	
	public void InitSkill(int skillid, int productId)
	{
		this.skillId = skillid;
		this.productId = productId;
		SkillName.text=ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skillid));
		
		IconStr = ExlField_EquipmentSkill.GetIconById(skillid);
		SkillIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		
		SkillDes.text = ExlField_EquipmentSkill.GetDescribeById(skillid);
		// This texture shares the icon's download callback, which only reloads SkillIcon, so a
		// late-arriving quality texture is not reapplied by it.
		SkillQuality.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skillid)), true, true, true, true, true, null, DownLoadAssetCallback);
		
		SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skillid);	
		SkillCDView (skillid, productId);		
		SkillGrid.Reposition();		
	}

	private void DownLoadAssetCallback(string assetName)
	{
		if (String.IsNullOrEmpty(IconStr) == false && IconStr.ToLower() == assetName.ToLower()) {
			SkillIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	
	private void SkillCDView(int skillid,int productid)
	{        
		// Missing widgets or a zero id skip the cooldown display and leave the widgets as they
		// were.
		if(SkillCDSpr == null || SkillCDLab == null || skillid == 0 || productid == 0)
			return;
		
		int slotpos=ExlField_EquipmentSkill.GetSkillCategoryById(skillid);       
		float skillcd = Game.CVMgr.GetEquipSkillCanUse(productid, slotpos);
		if( skillcd > 0)
		{
			 SkillCDSpr.gameObject.SetActive(true);
			 SkillCDLab.gameObject.SetActive(true);
			
			float sumskillcd = ExlField_EquipmentSkill.GetSkillCDNumById(skillid);
			if(sumskillcd > 0)
			{
				// The fill shows the remaining fraction: 30 left of 120 gives 0.25. When the total
				// is zero or less, both widgets are shown but neither the fill nor the text is
				// updated. The cast to int drops any fraction before formatting.
				SkillCDSpr.fillAmount = skillcd / sumskillcd;
				SkillCDLab.text = DateTimeExtend.ToDayHourMinuteSecondString((int)skillcd);
			}
		}
		else
		{
			SkillCDSpr.gameObject.SetActive(false);
			SkillCDLab.gameObject.SetActive(false);
		}
	}
	void Update()
	{
		SkillCDView(skillId, productId);
	}
}
