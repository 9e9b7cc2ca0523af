/*
 * Fills an equipment detail window from one equipment table row: the name, its colour, the place,
 * up to four attribute rows and an optional skill block. InitDecomposeDec first hides every
 * attribute slot and the skill block through HideAll. It then claims slots in attribute order with
 * GetFreeGO, so each call fully replaces what an earlier call showed. Textures load through
 * GameAssetCache with DownLoadAssetCallback as the load callback, and the tables are repositioned
 * last so the layout matches the new content.
 */
using UnityEngine;
using System;

public class DecomposeDec : ComponentBase 
{
	public UILabel       ItemName;
	public UILabel       ItemPlaceName;
	//技能
	public GameObject 	 Skill;
	public UILabel       SkillName;
	public UILabel       SkillDis;
	public UITexture     SkillSpr;
	public UITexture     SkillQuality;
	public UILabel       SkillLab;
	string               skillIconStr;
	public UITable 		 SkillGrid;

	[HideInInspector]
	public int ItemId;
	private int atr_1, atr_2, atr_3, atr_4;
	private int atr_value_1, atr_value_2, atr_value_3, atr_value_4;
	/// <summary>
	/// Pool of four attribute rows. Child 0 of each holds the attribute name label and child 1
	/// holds its value label.
	/// </summary>
	public GameObject[] Atr = new GameObject[4];
	private int level;
	int skill;
	int skill_value;

	public UITable DropDownTabel;
	private UITable skillTable;
	
	bool isHave;
	bool isDress;
	int DressPlace;
	bool isUpgradeQuality;

	[HideInInspector]
	public int curACproductID;

	public void InitDecomposeDec(int id)
	{
		ItemId = id;
        ExlRow row = ExlDataMgr.CVEquipment.GetRowById(ItemId);
        level = ExlField_CVEquipment.GetLevelById(ItemId);
        ItemName.color = ExlField_CVEquipment.GetItemColor(ItemId);
        ItemName.text = ExlDataMgr.GetTranslation(ExlField_CVEquipment.GetNameById(ItemId));
        ItemPlaceName.text = ExlField_CVEquipment.GetPlace(ItemId);


        atr_1 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_1); atr_2 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_2);
        atr_3 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_3); atr_4 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_4);
        atr_value_1 = (int)row.GetRowField(ExlField_CVEquipment.Value_1); atr_value_2 = (int)row.GetRowField(ExlField_CVEquipment.Value_2);
        atr_value_3 = (int)row.GetRowField(ExlField_CVEquipment.Value_3); atr_value_4 = (int)row.GetRowField(ExlField_CVEquipment.Value_4);
        // Must run before the GetFreeGO calls, because those only pick inactive slots. Without it,
        // stale rows from an earlier item would stay visible and new attributes would find no free
        // slot.
        HideAll();
        // An attribute id of zero or less marks an empty column and uses no slot, so later
        // attributes move up. For example, with only atr_2 and atr_4 set, they fill slots 0 and 1.
        if (atr_1 > 0) { GetFreeGO(atr_1, atr_value_1); }
        if (atr_2 > 0) { GetFreeGO(atr_2, atr_value_2); }
        if (atr_3 > 0) { GetFreeGO(atr_3, atr_value_3); }
        if (atr_4 > 0) { GetFreeGO(atr_4, atr_value_4); }

        skill = (int)row.GetRowField(ExlField_CVEquipment.Skill);
        if (skill > 0)
        {
            Skill.SetActive(true);
            SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skill));
            skillIconStr = ExlField_EquipmentSkill.GetIconById(skill);
            // Passing DownLoadAssetCallback lets SkillSpr be set again when an icon that is still
            // downloading arrives.
            SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            SkillDis.text = ExlField_EquipmentSkill.GetDescribeById(skill);
            SkillQuality.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skill)), true, true, true, true, true, null, DownLoadAssetCallback);
            SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skill);
            SkillGrid.Reposition();
        }
        else
        {
            Skill.SetActive(false);
        }
        // Covers a call that comes while skillTable is still unset, such as one made before Awake
        // has cached it.
        if (skillTable == null)
        {
            skillTable = SkillLab.GetComponentInParent<UITable>();
        }
		skillTable.Reposition();
		DropDownTabel.RepositionLate();
	}
	void Awake()
	{
		skillTable = SkillLab.GetComponentInParent<UITable>();
	}
	//加载回调
	void DownLoadAssetCallback(string assetName)
	{
		// The names compare without regard to case. Only a match with the current skill icon
		// reloads SkillSpr, and other arriving assets cause no change here.
		if(!string.IsNullOrEmpty(skillIconStr) && skillIconStr.ToLower() == assetName.ToLower())
		{
			SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	void HideAll()
	{
		for (int i = 0; i < Atr.Length; i++)
		{
			if (Atr[i].activeSelf)
			{
				Atr[i].SetActive(false);
			}
		}
		Skill.SetActive(false);
	}
	/// <summary>
	/// Fills the first slot that is non-null and inactive with the boost name and value, then
	/// stops. If all four slots are already active, the attribute is not shown.
	/// </summary>
	void GetFreeGO(int atr, int value)
	{
		for (int i = 0; i < Atr.Length; i++)
		{
			if (Atr[i] != null && !Atr[i].activeSelf)
			{
				Atr[i].SetActive(true);
                ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(atr);
                Atr[i].transform.GetChild(0).GetComponent<UILabel>().text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());

                int type = ExlField_RoleBoosts.GetValueType(atr);
                // Value type 1 is a rate in ten-thousandths shown as a percentage: 2500 gives 2500
                // / 10000 * 100 = 25, shown as "25%". Other types print the raw integer.
                if (type == 1)
                {
                    Atr[i].transform.GetChild(1).GetComponent<UILabel>().text = (value / 10000f) * 100f + "%";
                }
                else
                {
                    Atr[i].transform.GetChild(1).GetComponent<UILabel>().text = value.ToString();
                }
				break;
			}
		}
	}


	public void CloseWindows()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
}
