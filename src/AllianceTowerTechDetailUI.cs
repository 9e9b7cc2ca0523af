/*
 * Shows the detail panel for one alliance tower tech. Init stores the tech id and level and fills
 * the name, description, quality frames, icon and max level from the SkillTypeCVP row. It then
 * runs SetTechDetail, which builds the bonus text for the shown level and the next one, and after
 * that SetTechIsMax, which lays out the prerequisite rows and sets the state of the choose button.
 * SetTechIsMax reads nextSkillline and nextLvNeedExp, so it must run after SetTechDetail.
 * Requirement rows come from a pool that GetFreeItem reuses. While the panel is enabled, a tech
 * update for the shown tech closes the window.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AllianceTowerTechDetailUI : ComponentBase
{
    public UILabel TechNameTitleLab;
    public UITexture TechIconTex;
    public UISprite TechQualityBg1;
    public UITexture TechQualityBg2;
    public UILabel TechLvLabel;
    public GameObject TechAttrDetailArrow1;
    public UILabel TechAttrDetailLab1;
    public UILabel TechAttrDetailLab1_Add;
    public UITable NeedItemParent;
    public GameObject ItemNoMaxObj;
    public GameObject ItemMaxObj;
    public UILabel ItemExpObj;
    public GameObject TechDesLabObj;
    public UILabel TechDesLab;
    public GameObject ItemFlagObj;
    public UIButton ChooseBtn;
    public UILabel ChooseBtnLab;

    /// <summary>
    /// Id of the shown tech, set by Init and sent by OnClickChooseBtn.
    /// </summary>
    private int curCVPTechId;
    private int curCVPTechLv;
    /// <summary>
    /// Stays at its previous value (0 at first) when Init finds no SkillTypeCVP row, so any level
    /// of 0 or more then counts as max in SetTechIsMax.
    /// </summary>
    private int curCVPTechMaxLv;
    /// <summary>
    /// Prefab loaded once in Awake and cloned by GetFreeItem for every new requirement row.
    /// </summary>
    private GameObject needItem;
    /// <summary>
    /// Pool of requirement rows; rows are hidden and reactivated rather than destroyed, so the list
    /// only grows.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();
    /// <summary>
    /// Suffix for the names of spawned rows; it starts at 103 and is never reset, so every name
    /// stays distinct.
    /// </summary>
    private int index = 103;
    /// <summary>
    /// Row for the shown level, or for level 1 while the tech is unlearned.
    /// </summary>
    ExlRow skillline = null;
    /// <summary>
    /// Row for the next level; SetTechDetail fills it, and SetTechIsMax reads it for prerequisites.
    /// </summary>
    ExlRow nextSkillline = null;
    int curLvNeedExp;
    /// <summary>
    /// Shown in the exp label; it keeps its earlier value when no next-level row exists.
    /// </summary>
    int nextLvNeedExp;


    void Awake()
    {
        needItem = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerTechDetailReqItem") as GameObject;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enabled period, so
        // a re-enabled panel does not get duplicate callbacks.
        Game.Instance.S2CAllianceTechUpdateEvent += s2cAllianceTechUpdate;
    }
    void OnDisable()
    {
        Game.Instance.S2CAllianceTechUpdateEvent -= s2cAllianceTechUpdate;
    }

    private void s2cAllianceTechUpdate(PBAllianceScienceInfo info)
    {
        if (info == null)
        {
            return;
        }
        // Updates for other techs are ignored; only the shown tech closes the window.
        if (info.scienceId == curCVPTechId)
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
    }


    /// <summary>
    /// Entry point, called before the panel is usable; techLv 0 means unlearned.
    /// </summary>
    public void Init(int techId, int techLv)
    {
        curCVPTechId = techId;
        curCVPTechLv = techLv;
        ExlRow skillCVP = ExlDataMgr.SkillTypeCVP.GetRowById(techId);
        if (skillCVP != null)
        {
            TechNameTitleLab.text = ExlDataMgr.GetTranslation(skillCVP.GetRowField(ExlField_SkillTypeCVP.SkillCVPName).ToString());
            TechDesLab.text = ExlDataMgr.GetTranslation(skillCVP.GetRowField(ExlField_SkillTypeCVP.SkillCVPTip).ToString());
            int quality = (int)skillCVP.GetRowField(ExlField_SkillTypeCVP.SkillCVPQua);
            TechQualityBg1.spriteName = GameAssetCache.GetQualityFrame(quality);
            TechQualityBg2.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityColorPath(quality));
            string iconPath = skillCVP.GetRowField(ExlField_SkillTypeCVP.IconRes).ToString();
            Texture iconTexture = GameAssetCache.LoadTexture(iconPath);
            if (iconTexture != null)
            {
                TechIconTex.mainTexture = iconTexture;
            }
            // int.Parse throws if the field is not numeric text.
            curCVPTechMaxLv = int.Parse(skillCVP.GetRowField(ExlField_SkillTypeCVP.SkillCVP_LvMax).ToString());
        }


        // Order matters: SetTechDetail sets nextSkillline and nextLvNeedExp, which SetTechIsMax
        // reads.
        SetTechDetail();
        SetTechIsMax();
    }

    void SetTechDetail()
    {

        // At max level nextTechLv stays 0, so the lookup below asks for level 0; when that yields
        // null, the next-level column stays empty.
        int nextTechLv = 0;
        if (curCVPTechLv < curCVPTechMaxLv)
        {
            nextTechLv = curCVPTechLv + 1;
        }
        nextSkillline = ExlField_SkillCVP.GetRowByIdAndLv(curCVPTechId, nextTechLv);

        // An unlearned tech uses the level-1 row so the bonus names still appear, while the
        // amounts below are forced to zero.
        if (curCVPTechLv <= 0)
        {
            skillline = ExlField_SkillCVP.GetRowByIdAndLv(curCVPTechId, 1);
        }
        else
        {
            skillline = ExlField_SkillCVP.GetRowByIdAndLv(curCVPTechId, curCVPTechLv);
        }
        TechAttrDetailLab1.gameObject.SetActive(false);
        string attrAdd1 = string.Empty;
        string attrAdd2 = string.Empty;
        string attrAdd3 = string.Empty;
        if (skillline != null)
        {
            curLvNeedExp = (int)skillline.GetRowField(ExlField_SkillCVP.NeedCVPEXP);
            int aType1 = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPType_1);
            int aId1 = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPID_1);
            // Type 1 means the bonus id is a RoleBoosts row; any other type takes its label from
            // GetTextId.
            if (aType1 == 1)
            {
                // An id of -1 marks an empty slot, and attrAdd1 stays empty.
                if (aId1 != -1)
                {

                    string aAdd = string.Empty;
                    ExlRow roleBoost = ExlDataMgr.RoleBoosts.GetRowById(aId1);
                    if (roleBoost != null)
                    {
                        // ValueType 0 formats the amount with GameCoinUtil.ToQianFenHaoString; any
                        // other value treats it as ten-thousandths, e.g. 250 → 250/10000*100 = 2.5
                        // → "2.5%".
                        int valueType = (int)roleBoost.GetRowField(ExlField_RoleBoosts.ValueType);
                        if (curCVPTechLv > 0)
                        {
                            int aNum = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_1);
                            if (valueType == 0)
                            {
                                aAdd = GameCoinUtil.ToQianFenHaoString(aNum);
                            }
                            else
                            {
                                aAdd = (aNum * 1.0f / 10000 * 100) + "%";
                            }
                        }
                        else
                        {
                            // Unlearned level: a zero in the same format as the boost's value
                            // type.
                            if (valueType == 0)
                            {
                                aAdd = "0";
                            }
                            else
                            {
                                aAdd = "0%";
                            }
                        }

                        attrAdd1 = ExlDataMgr.GetTranslation((string)roleBoost.GetRowField(ExlField_RoleBoosts.BoostsName)) + " +" + aAdd;
                    }

                }
            }
            else
            {
                // For non-type-1 slots, id -1 gives an empty label (GetTextId) and an empty
                // amount, so the slot string is empty; an id outside 1001–1004 gives no label but
                // still " +N".
                int aNum = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_1);
                string preStr = string.Empty;
                if (aId1 != -1)
                {
                    // A non-positive amount, or an unlearned tech, shows " +0".
                    if (aNum > 0 && curCVPTechLv > 0)
                    {
                        preStr = " +" + aNum.ToString();
                    }
                    else
                    {
                        preStr = " +0";
                    }
                }
                attrAdd1 = GetTextId(aId1) + preStr;
            }

            // Second slot, with the same rules as the first.
            int aType2 = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPType_2);
            int aId2 = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPID_2);

            if (aType2 == 1)
            {
                if (aId2 != -1)
                {

                    string aAdd = string.Empty;
                    ExlRow roleBoost = ExlDataMgr.RoleBoosts.GetRowById(aId2);
                    if (roleBoost != null)
                    {
                        int valueType = (int)roleBoost.GetRowField(ExlField_RoleBoosts.ValueType);
                        if (curCVPTechLv > 0)
                        {
                            int aNum = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_2);
                            if (valueType == 0)
                            {
                                aAdd = GameCoinUtil.ToQianFenHaoString(aNum);
                            }
                            else
                            {
                                aAdd = (aNum * 1.0f / 10000 * 100) + "%";
                            }
                        }
                        else
                        {
                            if (valueType == 0)
                            {
                                aAdd = "0";
                            }
                            else
                            {
                                aAdd = "0%";
                            }
                        }

                        attrAdd2 = ExlDataMgr.GetTranslation((string)roleBoost.GetRowField(ExlField_RoleBoosts.BoostsName)) + " +" + aAdd;
                    }

                }
            }
            else
            {
                int aNum = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_2);
                string preStr = string.Empty;
                if (aId2 != -1)
                {
                    if (aNum > 0 && curCVPTechLv > 0)
                    {
                        preStr = " +" + aNum.ToString();
                    }
                    else
                    {
                        preStr = " +0";
                    }
                }
                attrAdd2 = GetTextId(aId2) + preStr;
            }

            // Third slot, with the same rules.
            int aType3 = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPType_3);
            int aId3 = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPID_3);

            if (aType3 == 1)
            {
                if (aId3 != -1)
                {

                    string aAdd = string.Empty;
                    ExlRow roleBoost = ExlDataMgr.RoleBoosts.GetRowById(aId3);
                    if (roleBoost != null)
                    {
                        int valueType = (int)roleBoost.GetRowField(ExlField_RoleBoosts.ValueType);
                        if (curCVPTechLv > 0)
                        {
                            int aNum = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_3);
                            if (valueType == 0)
                            {
                                aAdd = GameCoinUtil.ToQianFenHaoString(aNum);
                            }
                            else
                            {
                                aAdd = (aNum * 1.0f / 10000 * 100) + "%";
                            }
                        }
                        else
                        {
                            if (valueType == 0)
                            {
                                aAdd = "0";
                            }
                            else
                            {
                                aAdd = "0%";
                            }
                        }

                        attrAdd3 = ExlDataMgr.GetTranslation((string)roleBoost.GetRowField(ExlField_RoleBoosts.BoostsName)) + " +" + aAdd;
                    }

                }
            }
            else
            {
                int aNum = (int)skillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_3);
                string preStr = string.Empty;
                if (aId3 != -1)
                {
                    if (aNum > 0 && curCVPTechLv > 0)
                    {
                        preStr = " +" + aNum.ToString();
                    }
                    else
                    {
                        preStr = " +0";
                    }
                }
                attrAdd3 = GetTextId(aId3) + preStr;
            }
        }

        TechAttrDetailLab1.gameObject.SetActive(true);
        // A blank line goes in before slot 2 or 3 only when that slot is non-empty, e.g. "A +5",
        // "", "C +1%" → "A +5\n\nC +1%"; an empty slot 1 with a filled slot 2 leaves leading blank
        // lines.
        TechAttrDetailLab1.text = attrAdd1 + (string.IsNullOrEmpty(attrAdd2) ? string.Empty : "\n\n") + attrAdd2 + (string.IsNullOrEmpty(attrAdd3) ? string.Empty : "\n\n") + attrAdd3;


        string attrAddLearn1 = string.Empty;
        string attrAddLearn2 = string.Empty;
        string attrAddLearn3 = string.Empty;

        // Next-level column; with no next row, all three strings stay empty.
        if (nextSkillline != null)
        {
            nextLvNeedExp = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NeedCVPEXP);
            int aType1 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPType_1);
            int aId1 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPID_1);
            if (aType1 == 1)
            {
                if (aId1 != -1)
                {

                    string aAdd = string.Empty;
                    ExlRow roleBoost = ExlDataMgr.RoleBoosts.GetRowById(aId1);
                    if (roleBoost != null)
                    {
                        int valueType = (int)roleBoost.GetRowField(ExlField_RoleBoosts.ValueType);
                        // For type 1 only the bare value is kept, with no boost name or "+"; at
                        // level 0 it stays empty.
                        if (nextTechLv > 0)
                        {
                            int aNum = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_1);
                            if (valueType == 0)
                            {
                                aAdd = GameCoinUtil.ToQianFenHaoString(aNum);
                            }
                            else
                            {
                                // Same ten-thousandths conversion as the current column.
                                aAdd = (aNum * 1.0f / 10000 * 100) + "%";
                            }
                        }

                        attrAddLearn1 = aAdd;
                    }

                }
            }
            else
            {
                int aNum = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_1);
                string preStr = string.Empty;
                if (aId1 != -1)
                {
                    if (aNum > 0 && nextTechLv > 0)
                    {
                        preStr = " +" + aNum.ToString();
                    }
                    else
                    {
                        preStr = " +0";
                    }
                    // Set only for a real id, so an empty slot adds no separator below.
                    attrAddLearn1 = preStr;
                }

            }

            int aType2 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPType_2);
            int aId2 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPID_2);

            if (aType2 == 1)
            {
                if (aId2 != -1)
                {

                    string aAdd = string.Empty;
                    ExlRow roleBoost = ExlDataMgr.RoleBoosts.GetRowById(aId2);
                    if (roleBoost != null)
                    {
                        int valueType = (int)roleBoost.GetRowField(ExlField_RoleBoosts.ValueType);
                        if (nextTechLv > 0)
                        {
                            int aNum = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_2);
                            if (valueType == 0)
                            {
                                aAdd = GameCoinUtil.ToQianFenHaoString(aNum);
                            }
                            else
                            {
                                aAdd = (aNum * 1.0f / 10000 * 100) + "%";
                            }
                        }

                        attrAddLearn2 = aAdd;
                    }
                }
            }
            else
            {
                int aNum = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_2);
                string preStr = string.Empty;
                if (aId2 != -1)
                {
                    if (aNum > 0 && nextTechLv > 0)
                    {
                        preStr = " +" + aNum.ToString();
                    }
                    else
                    {
                        preStr = " +0";
                    }
                    attrAddLearn2 = preStr;
                }
            }

            int aType3 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPType_3);
            int aId3 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPID_3);

            if (aType3 == 1)
            {
                if (aId3 != -1)
                {

                    string aAdd = string.Empty;
                    ExlRow roleBoost = ExlDataMgr.RoleBoosts.GetRowById(aId3);
                    if (roleBoost != null)
                    {
                        int valueType = (int)roleBoost.GetRowField(ExlField_RoleBoosts.ValueType);
                        if (nextTechLv > 0)
                        {
                            int aNum = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_3);
                            if (valueType == 0)
                            {
                                aAdd = GameCoinUtil.ToQianFenHaoString(aNum);
                            }
                            else
                            {
                                aAdd = (aNum * 1.0f / 10000 * 100) + "%";
                            }
                        }
                        attrAddLearn3 = aAdd;
                    }

                }
            }
            else
            {
                int aNum = (int)nextSkillline.GetRowField(ExlField_SkillCVP.BonusCVPNum_3);
                string preStr = string.Empty;
                if (aId3 != -1)
                {
                    if (aNum > 0 && nextTechLv > 0)
                    {
                        preStr = " +" + aNum.ToString();
                    }
                    else
                    {
                        preStr = " +0";
                    }
                    attrAddLearn3 = preStr;
                }
            }
        }
        // Joined with the same blank-line rule as the current column.
        TechAttrDetailLab1_Add.text = attrAddLearn1 + (string.IsNullOrEmpty(attrAddLearn2) ? string.Empty : "\n\n") + attrAddLearn2 + (string.IsNullOrEmpty(attrAddLearn3) ? string.Empty : "\n\n") + attrAddLearn3;
    }

    /// <summary>
    /// Maps the four ids 1001–1004 to their text entries; any other id, including -1, yields an
    /// empty string.
    /// </summary>
    string GetTextId(int skillCVPId)
    {
        switch (skillCVPId)
        {
            case 1001:
                return ExlDataMgr.GetText(2000274);
            case 1002:
                return ExlDataMgr.GetText(2000275);
            case 1003:
                return ExlDataMgr.GetText(2000276);
            case 1004:
                return ExlDataMgr.GetText(2000277);
        }
        return string.Empty;
    }


    /// <summary>
    /// Rebuilds the prerequisite rows for the next level and decides whether the choose button is
    /// enabled.
    /// </summary>
    void SetTechIsMax()
    {

        // Hiding every child returns the rows from the last call to the pool that GetFreeItem
        // draws from.
        for (int i = 0; i < NeedItemParent.transform.childCount; i++)
        {
            NeedItemParent.transform.GetChild(i).gameObject.SetActive(false);
        }


        // Each flag says whether one prerequisite is met; they stay false when nextSkillline is
        // null.
        bool reqNetBool1 = false;
        bool reqNetBool2 = false;
        bool reqNetBool3 = false;

        if (nextSkillline != null)
        {

            // Type -1 means no prerequisite and counts as met; a type other than -1, 1 or 2 leaves
            // the flag false, which disables the button.
            int aType1 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPType_1);
            if (aType1 != -1)
            {
                if (aType1 == 1)
                {
                    int aTech1Id = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPID_1);
                    // The id goes to bolInitAllianceLvRequire, which sets up the row and returns
                    // whether the requirement is met.
                    reqNetBool1 = GetFreeItem().bolInitAllianceLvRequire(aTech1Id);

                }
                else if (aType1 == 2)
                {
                    int aCVPId = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPID_1);
                    // For type 2 the id names a SkillCVP row, whose tech id and level give the
                    // tech level required; a missing row leaves the flag false.
                    ExlRow skillCVP = ExlDataMgr.SkillCVP.GetRowById(aCVPId);
                    if (skillCVP != null)
                    {
                        int aTechId = (int)skillCVP.GetRowField(ExlField_SkillCVP.SkillCVPID);
                        int aTechLv = (int)skillCVP.GetRowField(ExlField_SkillCVP.SkillCVP_Lv);
                        reqNetBool1 = GetFreeItem().InitTechRequire(aTechId, aTechLv);
                    }
                }
            }
            else
            {
                reqNetBool1 = true;
            }

            // Second prerequisite, with the same rules.
            int aType2 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPType_2);
            if (aType2 != -1)
            {
                if (aType2 == 1)
                {
                    int aTech2Id = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPID_2);
                    reqNetBool2 = GetFreeItem().bolInitAllianceLvRequire(aTech2Id);

                }
                else if (aType2 == 2)
                {
                    int aCVPId = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPID_2);
                    ExlRow skillCVP = ExlDataMgr.SkillCVP.GetRowById(aCVPId);
                    if (skillCVP != null)
                    {
                        int aTechId = (int)skillCVP.GetRowField(ExlField_SkillCVP.SkillCVPID);
                        int aTechLv = (int)skillCVP.GetRowField(ExlField_SkillCVP.SkillCVP_Lv);
                        reqNetBool2 = GetFreeItem().InitTechRequire(aTechId, aTechLv);
                    }
                }
            }
            else
            {
                reqNetBool2 = true;
            }

            // Third prerequisite, with the same rules.
            int aType3 = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPType_3);
            if (aType3 != -1)
            {
                if (aType3 == 1)
                {
                    int aTech3Id = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPID_3);
                    reqNetBool3 = GetFreeItem().bolInitAllianceLvRequire(aTech3Id);

                }
                else if (aType3 == 2)
                {
                    int aCVPId = (int)nextSkillline.GetRowField(ExlField_SkillCVP.NecessaryCVPID_3);
                    ExlRow skillCVP = ExlDataMgr.SkillCVP.GetRowById(aCVPId);
                    if (skillCVP != null)
                    {
                        int aTechId = (int)skillCVP.GetRowField(ExlField_SkillCVP.SkillCVPID);
                        int aTechLv = (int)skillCVP.GetRowField(ExlField_SkillCVP.SkillCVP_Lv);
                        reqNetBool3 = GetFreeItem().InitTechRequire(aTechId, aTechLv);
                    }
                }
            }
            else
            {
                reqNetBool3 = true;
            }
        }


        // At or above max: exp text and arrow are hidden, and the button is disabled whatever the
        // prerequisites are.
        if (curCVPTechLv >= curCVPTechMaxLv)
        {
            ItemMaxObj.SetActive(true);
            ItemExpObj.gameObject.SetActive(false);
            TechAttrDetailArrow1.SetActive(false);
            ChooseBtn.isEnabled = false;
            ChooseBtnLab.color = Color.gray;

        }
        else
        {
            ItemNoMaxObj.SetActive(true);
            ItemExpObj.gameObject.SetActive(true);
            // NGUI colour markup: [RRGGBB] starts a colour and [-] ends it, so the label text and
            // the exp number get different colours.
            ItemExpObj.text = "[46717D]" + ExlDataMgr.GetText(2000271) + "[-][9BFF7C]" + nextLvNeedExp;
            TechAttrDetailArrow1.SetActive(true);

            // The button is enabled only when all three prerequisites are met.
            if (reqNetBool1 && reqNetBool2 && reqNetBool3)
            {
                ChooseBtn.isEnabled = true;
                ChooseBtnLab.color = Color.white;
            }
            else
            {
                ChooseBtn.isEnabled = false;
                ChooseBtnLab.color = Color.gray;
            }
        }

        TechDesLabObj.gameObject.SetActive(true);
        ItemFlagObj.SetActive(true);
        // Makes the UITable lay out its children again after the rows above were shown or hidden.
        NeedItemParent.Reposition();
    }

    /// <summary>
    /// Checks happen in order: rank, then exp of the alliance's current research, then sending; the
    /// server's reply arrives through s2cAllianceTechUpdate.
    /// </summary>
    public void OnClickChooseBtn()
    {

        // Ranks below 4 get message -127027 and nothing is sent.
        if (Game.AlliancesMgr.SelfRank < 4)
        {
            MessageTotalMgr.Instance.PushMessage(-127027);
            return;
        }

        // This uses the alliance's current research (TechInfo.scienceInfo), not the shown tech: it
        // looks up the level after scienceOldLv.
        ExlRow nextskillline = ExlField_SkillCVP.GetRowByIdAndLv(Game.AlliancesMgr.TechInfo.scienceInfo.scienceId, Game.AlliancesMgr.TechInfo.scienceInfo.scienceOldLv + 1);
        // A missing row gives 0, so the exp check below cannot block.
        int nextExp = nextskillline != null ? (int)nextskillline.GetRowField(ExlField_SkillCVP.NeedCVPEXP) : 0;
        // Blocks only while some research is set (id > 0) and its exp is below the next level's
        // need.
        if (Game.AlliancesMgr.TechInfo.scienceInfo.scienceId > 0 && Game.AlliancesMgr.TechInfo.scienceInfo.scienceExp < nextExp)
        {
            MessageTotalMgr.Instance.PushMessage(-127028);
            return;
        }
        if (curCVPTechId > 0)
        {
            GameSendMsg.C2SAllianceTechUpdate(curCVPTechId);
        }

    }



    /// <summary>
    /// Returns an active requirement row: the first inactive pooled row, or else a new clone of
    /// needItem under NeedItemParent.
    /// </summary>
    CityBUildingRequireItemMgr GetFreeItem()
    {
        foreach (var itemScript in totalItem)
        {
            // The null check skips entries whose objects were destroyed.
            if (itemScript != null && !itemScript.gameObject.activeSelf)
            {
                itemScript.gameObject.SetActive(true);
                return itemScript;
            }
        }

        GameObject itemObj = NGUITools.AddChild(NeedItemParent.gameObject, needItem);
        // A null clone is logged only; execution goes on to SetName and GetComponent.
        if (itemObj == null)
            Debug.LogError("Load itemList is null...");

        SetName(itemObj);
        CityBUildingRequireItemMgr item = itemObj.GetComponent<CityBUildingRequireItemMgr>();
        // New rows join the pool, so later calls can reuse them once SetTechIsMax hides them.
        totalItem.Add(item);
        return item;
    }
    private void SetName(GameObject go)
    {
        // Names run Item103, Item104 and so on, for as long as the component lives.
        go.name = "Item" + index;
        index++;
    }

}
