/*
 * Lists the summed attributes and the distinct skills of all equipment fitted to one product id.
 * InitInfo gathers item ids from CVMgr.RoleAircraftCVEquipList and sums up to four attribute/value
 * pairs per item through AddAllAtr. It collects skills without duplicates, hides every pooled row,
 * then fills rows again through GetFreeAtrList and GetFreeSkillList. Hidden rows are reused before
 * new ones are added under ItemParent, and ItemParent.Reposition lays the table out after each
 * fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentDetailsPanel : ComponentBase
{
    public UITable ItemParent;
    public GameObject SkillParent, None;

    /// <summary>
    /// Scratch fields reused for each row that InitInfo reads.
    /// </summary>
    int atr_1, atr_2, atr_3, atr_4;

    int atr_value_1, atr_value_2, atr_value_3, atr_value_4;

    int valueType;
    string valueAtr;

    int skill;

    GameObject atrItemListPrefab, skillItemListPrefab;

    int productID;

    List<int> equipintList = new List<int>();
    Dictionary<int, int> allAtr = new Dictionary<int, int>();
    List<int> allSkill = new List<int>();

    List<EquipmentAtr> atrList = new List<EquipmentAtr>();
    List<EquipmentSkill> skillList = new List<EquipmentSkill>();

    void Awake()
    {
        atrItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentAtr", false, true, true) as GameObject;
        skillItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentSkill", false, true, true) as GameObject;
    }

    public void InitInfo(int ACid)
    {
        productID = ACid;
        // All three collections are cleared first, so a previous product's data never adds into
        // this one.
        if (allSkill.Count > 0) allSkill.Clear();
        if (allAtr.Count > 0) allAtr.Clear();
        if (equipintList.Count > 0) equipintList.Clear();
            
        // An item listed twice for the product is added twice, so its attributes are summed twice.
        for (int i = 0; i < Game.CVMgr.RoleAircraftCVEquipList.Count; i++)
        {
            if (Game.CVMgr.RoleAircraftCVEquipList[i].produceId == ACid)
            {
                equipintList.Add(Game.CVMgr.RoleAircraftCVEquipList[i].itemId);
            }
        }
        
        // With no fitted equipment, all rows are hidden, only None shows, and the table is laid
        // out before returning.
        if (equipintList.Count == 0)
        {
            HideAll();
            None.SetActive(true);
            SkillParent.SetActive(false);
            ItemParent.Reposition();
            return;
        }

        for (int i = 0; i < equipintList.Count; i++)
        {
            ExlRow dataRow = ExlDataMgr.CVEquipment.GetRowById(equipintList[i]);
            atr_1 = (int)dataRow.GetRowField(ExlField_CVEquipment.Attribute_1);
            atr_value_1 = (int)dataRow.GetRowField(ExlField_CVEquipment.Value_1);

            // AddAllAtr skips empty slots, so all four attribute columns can be read without
            // checks.
            AddAllAtr(atr_1, atr_value_1);

            atr_2 = (int)dataRow.GetRowField(ExlField_CVEquipment.Attribute_2);
            atr_value_2 = (int)dataRow.GetRowField(ExlField_CVEquipment.Value_2);

            AddAllAtr(atr_2, atr_value_2);

            atr_3 = (int)dataRow.GetRowField(ExlField_CVEquipment.Attribute_3);
            atr_value_3 = (int)dataRow.GetRowField(ExlField_CVEquipment.Value_3);

            AddAllAtr(atr_3, atr_value_3);

            atr_4 = (int)dataRow.GetRowField(ExlField_CVEquipment.Attribute_4);
            atr_value_4 = (int)dataRow.GetRowField(ExlField_CVEquipment.Value_4);

            AddAllAtr(atr_4, atr_value_4);

            skill = (int)dataRow.GetRowField(ExlField_CVEquipment.Skill);

            // Each skill is kept once, in order of first appearance; a value of 0 or less means no
            // skill.
            if (skill > 0 && !allSkill.Contains(skill))
                allSkill.Add(skill);
        }

        // Every pooled row is hidden before refilling, so the GetFree methods hand out rows from
        // the start and no row from a previous product stays visible.
        HideAll();

        if (allAtr.Count == 0)
            None.SetActive(true);
        else
        {
            None.SetActive(false);
            foreach (KeyValuePair<int, int> keyValue in allAtr)
    		{
                valueType = ExlField_RoleBoosts.GetValueType(keyValue.Key);

                // Type 1 values are shown as a percentage of ten-thousandths: 2500 gives 2500 /
                // 10000 * 100 = "25%". Other types print the raw sum.
                if (valueType == 1)
                    valueAtr = (keyValue.Value / 10000f) * 100 + "%";
                else
                    valueAtr = keyValue.Value.ToString();

                GetFreeAtrList(keyValue.Key).Init(ExlField_RoleBoosts.GetBoostsTipsInfo(keyValue.Key), valueAtr);
    		}
        }

        if (allSkill.Count == 0)
            SkillParent.SetActive(false);
        else
        {
            SkillParent.SetActive(true);
            for (int i = 0; i < allSkill.Count; i++)
            {
                GetFreeSkillList(allSkill[i]).InitSkill(allSkill[i], productID);
            }
        }

        // Runs after rows are switched on and off, so the table packs only the active ones.
        ItemParent.Reposition();
    }

    void AddAllAtr(int key,int value)
    {
        // Pairs with a non-positive key or value add nothing. Repeated keys are summed: 100 and
        // then 50 for the same attribute give 150.
        if (key <= 0 || value <= 0)
            return;

        if (allAtr.ContainsKey(key))
            allAtr[key] += value;
        else
            allAtr.Add(key, value);
    }

    void HideAll()
    {
        if (atrList.Count > 0)
        {
            for (int i = 0; i < atrList.Count; i++)
            {
                if (atrList[i].gameObject.activeSelf)
                    atrList[i].gameObject.SetActive(false);
            }
        }

        if (skillList.Count > 0)
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                if (skillList[i].gameObject.activeSelf)
                    skillList[i].gameObject.SetActive(false);
            }
        }
    }

    public EquipmentAtr GetFreeAtrList(int id)
    {
        for (int i = 0; i < atrList.Count; i++)
        {
            // Returns the first hidden pooled row, reactivated and renamed for this id. A new row
            // is created under ItemParent only when every pooled row is active.
            if (atrList[i] != null && !atrList[i].gameObject.activeSelf)
            {
                atrList[i].gameObject.SetActive(true);
                atrList[i].gameObject.name = "SkillAtr1" + id;
                return atrList[i];
            }
        }

        GameObject go = NGUITools.AddChild(ItemParent.gameObject, atrItemListPrefab);
        go.name = "SkillAtr1" + id;

        EquipmentAtr eqatr = go.GetComponent<EquipmentAtr>();

        atrList.Add(eqatr);

        return eqatr;
    }

    public EquipmentSkill GetFreeSkillList(int id)
    {
        // Uses the same pooling as GetFreeAtrList, over skillList and the skill prefab.
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i] != null && !skillList[i].gameObject.activeSelf)
            {
                skillList[i].gameObject.SetActive(true);
                skillList[i].gameObject.name = "SkillAtr2" + id;
                return skillList[i];
            }
        }

        GameObject go = NGUITools.AddChild(ItemParent.gameObject, skillItemListPrefab);
        go.name = "SkillAtr2" + id;

        EquipmentSkill eqski = go.GetComponent<EquipmentSkill>();

        skillList.Add(eqski);

        return eqski;
    }

    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
