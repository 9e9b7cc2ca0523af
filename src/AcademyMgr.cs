/*
 * Tracks the player's academy (research) skill levels as key/value pairs of skill ID and level,
 * and decides whether any research can be started. Server updates replace entries in the shared
 * skill list and notify Game. GetIfCanResearch walks the SkillType table and calls Judge with each
 * skill's current level. Judge finds the Skill row for the next level, then checks resources with
 * JudgeByRes and up to three prerequisites through JudgeBuilding, JudgeAcademy and JudgeAcademy2.
 * Those helpers talk through the CanResearch and TemCan fields, so each check relies on the flag
 * values left by the one before it.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AcademyMgr
{
    /// <summary>
    /// Skill ID to current level; a skill with no entry is treated as level 0 by GetLevel and
    /// GetIfCanResearch.
    /// </summary>
    private List<PBIntKeyValue> _AcademySkillList = new List<PBIntKeyValue>();
    /// <summary>
    /// Running verdict for the Skill row being judged; set by Judge and cleared or set by the
    /// prerequisite helpers.
    /// </summary>
    private bool CanResearch;
    /// <summary>
    /// Collects the "any one of several skills is enough" result from JudgeAcademy2 before Judge
    /// copies it into CanResearch.
    /// </summary>
    private bool TemCan;
    private PBIntKeyValue academyinfo;

    private int needOil;
    private int needEnergy;
    private int needUranium;
    private long haveOil;
    private long haveEnergy;
    private long haveAranium;

    public List<PBIntKeyValue> AcademySkillList { get { return _AcademySkillList; } set { _AcademySkillList = value; } }

    public void InitAcadmyList(List<PBIntKeyValue> AInfo)
    {
        // Stores the passed list itself, so later edits by AcadmyUpdate change the caller's list
        // too.
        AcademySkillList = AInfo;
    }
    /// <summary>
    /// Replaces the entry with the same key (only the first match) and appends the new one, so an
    /// updated skill moves to the end of the list.
    /// </summary>
    public void AcadmyUpdate(PBIntKeyValue acadmyUp)
    {
        academyinfo = acadmyUp;
         for (int i = 0; i < _AcademySkillList.Count; i++)
         {
             if (_AcademySkillList[i].key == acadmyUp.key)
             {
                 _AcademySkillList.Remove(_AcademySkillList[i]);
                 break;
             }
         }
         _AcademySkillList.Add(academyinfo);
         // Notifies Game only after the list holds the new level, so listeners reading GetLevel
         // see the updated value.
         Game.S2CAcademySkillUpdate(academyinfo.key);
    }
    public void AcademyUpdateOk()
    {
    }
    /// <summary>
    /// Returns the level of the first entry with this skill ID, or 0 when the skill has never been
    /// learned.
    /// </summary>
    public int GetLevel(int id)
    {
        for (int i = 0; i < _AcademySkillList.Count; i++)
        {
            if (_AcademySkillList[i].key == id)
            {
                return _AcademySkillList[i].value;
            }
        }
        return 0;
    }

    #region 科技研究判定
    /// <summary>
    /// True when at least one skill's next level can be researched now; false at once if the queue
    /// already holds an entry of type 2.
    /// </summary>
    public bool GetIfCanResearch()
    {
        //路条判定研究所
        for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
        {
            if (Game.QueTimeMgr.QueueTimeList[i].type == 2)
            {
                return false;//路条判定研究所
            }
        }

        for (int i = 0; i <= ExlDataMgr.SkillType.GetRowCount(); i++)
        {
            ExlRow temSkillTypeLine = ExlDataMgr.SkillType.GetRowByIndex(i);
            if (temSkillTypeLine != null)
            {
                int temSkillID = (int)temSkillTypeLine.GetRowField(ExlField_SkillType.SkillID);
                // Stays 0 for a skill with no entry, so Judge then looks for the level-1 row of
                // that skill.
                int skillLevel = 0;
                for (int j = 0; j < _AcademySkillList.Count; j++)
                {
                    if (_AcademySkillList[j].key == temSkillID)
                    {
                        skillLevel = _AcademySkillList[j].value;
                        break;
                    }
                }
                if (Judge(temSkillID, skillLevel))
                {
                    return true;
                }
            }
            else
            {
                continue;
            }
        }
        return false;
    }
  
    /// <summary>
    /// Finds the Skill row with SkillID == id and Skill_Lv == level + 1 for the current server and
    /// returns whether it passes resources and all prerequisites. Rows that are null or don't match
    /// clear CanResearch before the next row is tried; a matching row returns directly.
    /// </summary>
    public bool Judge(int id, int level)
    {
        CanResearch = true;
        for (int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Skill.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_Skill.SkillID) == id
                   && (int)line.GetRowField(ExlField_Skill.Skill_Lv) == level + 1) //找到需要判定的那一级
                {
                    string temstr = line.GetRowField(ExlField_Skill.ServerID).ToString();
                    if (!ExlDataMgr.IsCurrentServer(temstr))//区分阵营
                    {
                        // A row for another server is skipped without clearing the flag, and the
                        // scan goes on to the next row.
                        continue;
                    }

                    //判定研究所资源
                    if (!JudgeByRes(line))
                    {
                        // Resources are checked before any prerequisite, so a lack of resources
                        // ends the check whatever the buildings and skills are.
                        return false;
                    }

                    CanResearch = true;
                    // Building checks only ever clear CanResearch. A building type missing from
                    // the city counts as level 0.
                    if ((int)line.GetRowField(ExlField_Skill.Necessary1Type) == 1)//判定条件为建筑
                    {

                        string ID = line.GetRowField(ExlField_Skill.Necessary1ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary1_Lv);
                        // Every building type listed must reach Lv: e.g. "101,102" with Lv 3 fails
                        // if either building is below level 3.
                        string[] stringarr = ID.Split(',');
                        for (int j = 0; j < stringarr.Length; j++)
                        {
                            int temMaxBuidingID = int.Parse(stringarr[j]);
                            JudgeBuilding(temMaxBuidingID, Lv);
                        }
                    }
                    else if ((int)line.GetRowField(ExlField_Skill.Necessary1Type) == 2 && CanResearch)//判定条件为科技
                    {
                        string ID = line.GetRowField(ExlField_Skill.Necessary1ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary1_Lv);
                        string[] stringarr = ID.Split(',');
                        TemCan = false;
                        for (int j = 0; j < stringarr.Length; j++)
                        {
                            // With several IDs it is enough for one skill to reach Lv
                            // (JudgeAcademy2 only raises TemCan); with one ID JudgeAcademy decides
                            // CanResearch directly.
                            if (stringarr.Length > 1)
                            {
                                int temMinSkillID = int.Parse(stringarr[j]);
                                JudgeAcademy2(temMinSkillID, Lv);
                            }
                            else
                            {
                                int temMinSkillID = int.Parse(stringarr[j]);
                                JudgeAcademy(temMinSkillID, Lv);
                            }
                        }

                        // Only the multi-ID case writes TemCan back; in the single-ID case
                        // CanResearch was already set by JudgeAcademy.
                        if (stringarr.Length > 1)
                        {
                            CanResearch = TemCan;
                        }
                    }


                    //第二种判定类型
                    if ((int)line.GetRowField(ExlField_Skill.Necessary2Type) == 1)//判定条件为建筑
                    {
                        string ID = line.GetRowField(ExlField_Skill.Necessary2ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary2_Lv);
                        string[] stringarr = ID.Split(',');
                        for (int j = 0; j < stringarr.Length; j++)
                        {
                            int temMaxBuidingID = int.Parse(stringarr[j]);
                            JudgeBuilding(temMaxBuidingID, Lv);
                        }
                    }
                    else if ((int)line.GetRowField(ExlField_Skill.Necessary2Type) == 2 && CanResearch)//判定条件为科技
                    {
                        string ID = line.GetRowField(ExlField_Skill.Necessary2ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary2_Lv);
                        string[] stringarr = ID.Split(',');
                        TemCan = false;
                        for (int j = 0; j < stringarr.Length; j++)
                        {
                            if (stringarr.Length > 1)
                            {
                                int temMinSkillID = int.Parse(stringarr[j]);
                                JudgeAcademy2(temMinSkillID, Lv);
                            }
                            else
                            {
                                int temMinSkillID = int.Parse(stringarr[j]);
                                JudgeAcademy(temMinSkillID, Lv);
                            }
                        }

                        if (stringarr.Length > 1)
                        {
                            CanResearch = TemCan;
                        }
                    }


                    //第三种判定类型
                    if ((int)line.GetRowField(ExlField_Skill.Necessary3Type) == 1)//判定条件为建筑
                    {
                        string ID = line.GetRowField(ExlField_Skill.Necessary3ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary3_Lv);
                        string[] stringarr = ID.Split(',');
                        for (int j = 0; j < stringarr.Length; j++)
                        {
                            int temMaxBuidingID = int.Parse(stringarr[j]);
                            JudgeBuilding(temMaxBuidingID, Lv);
                        }
                    }
                    else if ((int)line.GetRowField(ExlField_Skill.Necessary3Type) == 2 && CanResearch)//判定条件为科技
                    {
                        string ID = line.GetRowField(ExlField_Skill.Necessary3ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary3_Lv);
                        string[] stringarr = ID.Split(',');
                        TemCan = false;
                        for (int j = 0; j < stringarr.Length; j++)
                        {
                            if (stringarr.Length > 1)
                            {
                                int temMinSkillID = int.Parse(stringarr[j]);
                                JudgeAcademy2(temMinSkillID, Lv);
                            }
                            else
                            {
                                int temMinSkillID = int.Parse(stringarr[j]);
                                JudgeAcademy(temMinSkillID, Lv);
                            }
                        }

                        if (stringarr.Length > 1)
                        {
                            CanResearch = TemCan;
                        }
                    }
                    // The result now combines the flags left by all three prerequisite checks.
                    return CanResearch;
                }
            }
            // Reached for null or non-matching rows; clearing here means a match is needed on a
            // later row to return true.
            CanResearch = false;
        }
        return CanResearch;
    }

    /// <summary>
    /// Clears CanResearch for any building of type _id whose level is below _lv. A missing
    /// building counts as level 0. It never sets the flag to true.
    /// </summary>
    void JudgeBuilding(int _id, int _lv)
    {
        bool found = false;
        for (int j = 0; j < Game.CityMgr.MainCityInfo.building_info.Count; j++)
        {
            if (Game.CityMgr.MainCityInfo.building_info[j].type == _id)
            {
                found = true;
                if (Game.CityMgr.MainCityInfo.building_info[j].level < _lv)
                {
                    CanResearch = false;
                }
            }
            else
            {
                continue;
            }
        }
        if (!found && _lv > 0)
        {
            CanResearch = false;
        }
    }
    /// <summary>
    /// When the flag is still true, resets it and sets it back to true only if the skill's level in
    /// Game.AcademyMgr's list is at least _lv; a skill with no entry fails.
    /// </summary>
    void JudgeAcademy(int _id, int _lv)
    {
        if (CanResearch)
        {
            CanResearch = false;
            for (int j = 0; j < Game.AcademyMgr.AcademySkillList.Count; j++)
            {
                if (Game.AcademyMgr.AcademySkillList[j].key == _id)
                {
                    if (Game.AcademyMgr.AcademySkillList[j].value >= _lv)
                    {
                        CanResearch = true;
                    }
                }
                else
                {
                    continue;
                }
            }
        }
    }
    /// <summary>
    /// Only ever sets TemCan to true, so after a loop over several IDs TemCan is true when any one
    /// of them meets _lv.
    /// </summary>
    void JudgeAcademy2(int _id, int _lv)
    {
        for (int j = 0; j < Game.AcademyMgr.AcademySkillList.Count; j++)
        {
            if (Game.AcademyMgr.AcademySkillList[j].key == _id)
            {
                if (Game.AcademyMgr.AcademySkillList[j].value >= _lv)
                {
                    TemCan = true;
                }
            }
            else
            {
                continue;
            }
        }
    }
    //判定是否有足够资源研究
    public bool JudgeByRes(ExlRow line)
    {
        needOil = (int)line.GetRowField(ExlField_Skill.NeedOil);
        needEnergy = (int)line.GetRowField(ExlField_Skill.NeedEnergy);
        needUranium = (int)line.GetRowField(ExlField_Skill.NeedUranium);
        haveOil = Game.LocalResMgr.GetLocalStone();
        haveEnergy = Game.LocalResMgr.GetLocalWood();
        haveAranium = Game.LocalResMgr.GetLocalSilver();
        if (needOil > haveOil)
        {
            return false;
        }
        if (needEnergy > haveEnergy)
        {
            return false;
        }
        if (needUranium > haveAranium)
        {
            return false;
        }
        return true;
    }

    #endregion
}
