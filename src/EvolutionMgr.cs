/*
 * Builds one EvolutionInfo per WorkContent table row and grades it on four tiers. For content type
 * 1 the grading uses owned carriers from Game.CVMgr; for type 2 it uses the AllAirItems snapshot
 * of owned planes. InitEvolutionMgr rebuilds the list once the EvolutionFactory module is open and
 * the CVBase building has reached the configured level. RejudgeTrigger re-grades existing entries
 * under the same gates. Both end by calling Game.S2CEvolution. The lookup methods find, for a
 * tier's PreNeed id, the best owned carrier or plane by quality and then level.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class EvolutionMgr
{
    /// <summary>
    /// Required CVBase level parsed from the EvolutionLimit config argument; RejudgeTrigger loads
    /// it on its own while it is still 0. int.Parse throws if the argument is not numeric.
    /// </summary>
    private int NeedLv = 0;

    private List<EvolutionInfo> _EvolutionInfoList = new List<EvolutionInfo>();
    public List<EvolutionInfo> EvolutionInfoList { get { return _EvolutionInfoList; } set { _EvolutionInfoList = value; } }

    /// <summary>
    /// Snapshot of owned planes taken by InitEvolutionMgr or RejudgeTrigger(true); all plane checks
    /// read this list, and an empty snapshot makes them find nothing.
    /// </summary>
    private List<PBItem> AllAirItems = new List<PBItem>();

    public int GetNeedLv()
    {
        return NeedLv;
    }

    /// <summary>
    /// Opens the evolution UI once, and only if some entry has a first-init tier above 0; otherwise
    /// no panel opens.
    /// </summary>
    public void OpenEvolution()
    {
        EvolutionInfo temp = null;
        for (int i = 0; i < _EvolutionInfoList.Count; i++)
        {
            temp = _EvolutionInfoList[i];
            if (temp.FrisInitClass > 0)
            {
                ComponentBase compB = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Evolution/EvolutionUI", (int)UI_GAMELAYERTYPE.FUNCTION);
                EvolutionUI dialog = (EvolutionUI)compB;
                dialog.InitEvolutionUI();
                return;
            }
        }
    }

    /// <summary>
    /// With index 0 the entry's own TriggerClass picks the tier, and TriggerClass 0 yields null
    /// because no tier matches. With a non-zero index the search walks down to tier 1. Example:
    /// index 3, no carrier for tier 3's PreNeed, one for tier 2: the tier 2 carrier is returned.
    /// </summary>
    public S2CAirCraftCarrier GetTrggerCVinfo(EvolutionInfo info, int index = 0)
    {
        if (info == null)
        {
            return null;
        }

        ExlRow line = ExlDataMgr.WorkContent.GetRowById(info.ContentId);
        if (line == null)
        {
            return null;
        }
        if (index == 0)
        {
            index = info.TriggerClass;
            return GetTrggerCVinfoByIndex(line, index);
        }
        else
        {
            while(index>=1)
            {
                S2CAirCraftCarrier temp = GetTrggerCVinfoByIndex(line, index);
                if (temp != null)
                {
                    return temp;
                }
                index--;
            }
        }
        return null;
    }

    /// <summary>
    /// Indexes outside 1–4 leave needid at 0 and return null. Among carriers whose infoId equals
    /// the tier's PreNeed, the highest colorQuality wins and ties go to the higher level. On a full
    /// tie the first one found is kept.
    /// </summary>
    private S2CAirCraftCarrier GetTrggerCVinfoByIndex(ExlRow line, int index)
    {
        int needid = 0;
        switch (index)
        {
            case 1:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_1);
                break;
            case 2:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_2);
                break;
            case 3:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_3);
                break;
            case 4:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_4);
                break;
        }

        if (needid <= 0)
        {
            return null;
        }

        S2CAirCraftCarrier quality = null;
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            if (Game.CVMgr.CVInfoList[i].infoId == needid)
            {
                if (quality == null)
                {
                    quality = Game.CVMgr.CVInfoList[i];
                }
                else
                {
                    if (Game.CVMgr.CVInfoList[i].colorQuality > quality.colorQuality)
                    {
                        quality = Game.CVMgr.CVInfoList[i];
                    }
                    else
                    {
                        if (Game.CVMgr.CVInfoList[i].colorQuality == quality.colorQuality)
                        {
                            if (Game.CVMgr.CVInfoList[i].level > quality.level)
                            {
                                quality = Game.CVMgr.CVInfoList[i];
                            }
                        }
                    }
                }
            }
        }
        return quality;
    }

    public void InitEvolutionMgr()
    {
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.EvolutionFactory))
        {
            return;
        }

        // Returns early, leaving the existing list untouched, while CVBase is below NeedLv.
        int levelClass = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        NeedLv = int.Parse(ExlField_GameConfig.GetArg1((int)ServiceArg.EvolutionLimit));
        if (levelClass < NeedLv)
        {
            return;
        }

        int serverId =  Singleton<Game>.Instance.ClientRoleInfo.serverId;

        if (_EvolutionInfoList.Count != 0)
        {
            _EvolutionInfoList.Clear();
        }

        // The plane snapshot must be taken before JudAllContentID, because grading type 2 content
        // reads it.
        AllAirItems = Game.AirPlaneMgr.GetAllPlanes();
        JudAllContentID();
        Game.S2CEvolution();
    }

    private void JudAllContentID()
    {
        for (int i = 0; i < ExlDataMgr.WorkContent.GetRowCount();i++)
        {
            JudgeContentId(i);
        }
    }

    /// <summary>
    /// The argument is a row index, not a content id. Rank is 1000 plus the row's Priority, e.g.
    /// Priority 5 gives 1005.
    /// </summary>
    private void JudgeContentId(int ContentId)
    {        
        ExlRow line = ExlDataMgr.WorkContent.GetRowByIndex(ContentId);
        if (line != null)
        {
            EvolutionInfo info = new EvolutionInfo();
            int Type = (int)line.GetRowField(ExlField_WorkContent.ContentType);
            info.ContentId = (int)line.GetRowField(ExlField_WorkContent.ContentId);
            info.ContentType = Type;
            info.Rank = 1000 + (int)line.GetRowField(ExlField_WorkContent.Priority);
            InitTriggerClass(info);
            _EvolutionInfoList.Add(info);
        }
    }

    /// <summary>
    /// Re-grades the existing entries without rebuilding them. The plane snapshot is refreshed only
    /// when AddAir is true, so plane changes made elsewhere need AddAir to be seen.
    /// </summary>
    public void RejudgeTrigger(bool AddAir=false)
    {
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.EvolutionFactory))
        {
            return;
        }
        int levelClass = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (NeedLv == 0)
        {
            NeedLv = int.Parse(ExlField_GameConfig.GetArg1((int)ServiceArg.EvolutionLimit));
        }
        if (levelClass < NeedLv)
        {
            return;
        }
        if (AddAir)
        {
            AllAirItems = Game.AirPlaneMgr.GetAllPlanes();
        }
        for (int i = 0; i < _EvolutionInfoList.Count; i++)
        {
            InitTriggerClass(_EvolutionInfoList[i]);
        }
        Game.S2CEvolution();
    }

    /// <summary>
    /// Checks tiers 4, 3, 2, then 1 and stops at the first tier whose prerequisite and limit are
    /// met, setting TriggerClass to it. FrisInitClass records the highest tier met when the
    /// prerequisite level is ignored. Show becomes true when any tier's group limit is not yet
    /// reached. Example: tier 4 unset, tier 3 carrier owned but below its level, tier 2 fully met:
    /// FrisInitClass 3, TriggerClass 2.
    /// </summary>
    private void InitTriggerClass(EvolutionInfo info)
    {
        if(info==null)
            return;
        ExlRow line = ExlDataMgr.WorkContent.GetRowById(info.ContentId);
        if(line==null)
            return;
        // Both fields are reset so a re-grade never keeps a stale tier from the previous run.
        info.FrisInitClass = 0;
        info.Show = false;
        int frisinitclass = 0;

        int Class = (int)line.GetRowField(ExlField_WorkContent.Class_4);
        int PreNeed = (int)line.GetRowField(ExlField_WorkContent.PreNeed_4);
        int PreNeedLevel = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_4);
        string LimitGroup = line.GetRowField(ExlField_WorkContent.LimitGroup_4).ToString();
        int LimitNum = (int)line.GetRowField(ExlField_WorkContent.LimitNum_4);

        if(!info.Show)
        {
            if (info.ContentType == 1 && LimitNum>0)
            {
                if (!Game.CVMgr.IfBeyond(LimitGroup, LimitNum))
                {
                    info.Show = true;
                }
            }
            if (info.ContentType == 2 && LimitNum > 0)
            {
                if (!JudgeIFBeyondOwnAir(LimitGroup, LimitNum))
                {
                    info.Show = true;
                }
            }
        }
        if (info.FrisInitClass == 0)
        {
            // Passing level 0 turns this into an ownership-only test, which feeds FrisInitClass.
            if (JudgeClassOk(Class, info.ContentType, PreNeed, 0, LimitGroup, LimitNum))
            {
                info.FrisInitClass = 4;
            }
        }
        if (JudgeClassOk(Class, info.ContentType, PreNeed, PreNeedLevel, LimitGroup, LimitNum))
        {
            info.TriggerClass = 4;
            return;
        }
        else
        {
            // A configured tier that failed is remembered; each lower failed tier overwrites it,
            // so frisinitclass ends at the lowest configured tier among 4 to 2 that failed.
            if (Class > 0)
            {
                frisinitclass = 4;
            }
        }

        

        Class = (int)line.GetRowField(ExlField_WorkContent.Class_3);
        PreNeed = (int)line.GetRowField(ExlField_WorkContent.PreNeed_3);
        PreNeedLevel = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_3);
        LimitGroup = line.GetRowField(ExlField_WorkContent.LimitGroup_3).ToString();
        LimitNum = (int)line.GetRowField(ExlField_WorkContent.LimitNum_3);

        if (!info.Show)
        {
            if (info.ContentType == 1 && LimitNum > 0)
            {
                if (!Game.CVMgr.IfBeyond(LimitGroup, LimitNum))
                {
                    info.Show = true;
                }
            }
            if (info.ContentType == 2 && LimitNum > 0)
            {
                if (!JudgeIFBeyondOwnAir(LimitGroup, LimitNum))
                {
                    info.Show = true;
                }
            }
        }
        if (info.FrisInitClass == 0)
        {
            if (JudgeClassOk(Class, info.ContentType, PreNeed, 0, LimitGroup, LimitNum))
            {
                info.FrisInitClass = 3;
            }
        }
        if (JudgeClassOk(Class, info.ContentType, PreNeed, PreNeedLevel, LimitGroup, LimitNum))
        {
            info.TriggerClass = 3;
            return;
        }
        else
        {
            if (Class > 0)
            {
                frisinitclass = 3;
            }
        }       

        Class = (int)line.GetRowField(ExlField_WorkContent.Class_2);
        PreNeed = (int)line.GetRowField(ExlField_WorkContent.PreNeed_2);
        PreNeedLevel = (int)line.GetRowField(ExlField_WorkContent.PreNeed_Level_2);
        LimitGroup = line.GetRowField(ExlField_WorkContent.LimitGroup_2).ToString();
        LimitNum = (int)line.GetRowField(ExlField_WorkContent.LimitNum_2);

        if (!info.Show)
        {
            if (info.ContentType == 1 && LimitNum > 0)
            {
                if (!Game.CVMgr.IfBeyond(LimitGroup, LimitNum))
                {
                    info.Show = true;
                }
            }
            if (info.ContentType == 2 && LimitNum > 0)
            {
                if (!JudgeIFBeyondOwnAir(LimitGroup, LimitNum))
                {
                    info.Show = true;
                }
            }
        }
        if (info.FrisInitClass == 0)
        {
            if (JudgeClassOk(Class, info.ContentType, PreNeed, 0, LimitGroup, LimitNum))
            {
                info.FrisInitClass = 2;
            }
        }
        if (JudgeClassOk(Class, info.ContentType, PreNeed, PreNeedLevel, LimitGroup, LimitNum))
        {
            info.TriggerClass = 2;
            return;
        }
        else
        {
            if (Class > 0)
            {
                frisinitclass = 2;
            }
        }

        // Tier 1 has no prerequisite: it counts when Price_1 is positive and the tier's group
        // limit has not been reached.
        LimitGroup = line.GetRowField(ExlField_WorkContent.LimitGroup_1).ToString();
        LimitNum = (int)line.GetRowField(ExlField_WorkContent.LimitNum_1);
        int Price = (int)line.GetRowField(ExlField_WorkContent.Price_1);

        if (Price > 0)
        {
            if (info.ContentType == 1)
            {
                if (!Game.CVMgr.IfBeyond(LimitGroup, LimitNum))
                {
                    if (info.FrisInitClass == 0)
                    {
                        info.FrisInitClass = 1;
                    }
                    info.TriggerClass = 1;
                    return;
                }
            }
            if (info.ContentType == 2)
            {
                if (!JudgeIFBeyondOwnAir(LimitGroup, LimitNum))
                {
                    if (info.FrisInitClass == 0)
                    {
                        info.FrisInitClass = 1;
                    }
                    info.TriggerClass = 1;
                    return;
                }
            }
        }        
        // Reached only when no tier qualifies; if some limit still has room, FrisInitClass is
        // replaced by the remembered failed tier, or by 0 when none was configured.
        info.TriggerClass = 0;

        if (info.Show)
        {
            info.FrisInitClass = frisinitclass;
        }
    }

    /// <summary>
    /// A currentid of 0 or below means the tier is not configured. Content type 1 needs the carrier
    /// and level from CVMgr, type 2 needs an owned plane of that type and level, and both need the
    /// group limit not yet reached. Any other type fails.
    /// </summary>
    private bool JudgeClassOk(int currentid,int contentype,int needid,int needlevel,string limitgroup,int limitnum)
    {
        if (currentid <= 0)
        {
            return false;
        }
        if (contentype == 1 && Game.CVMgr.ContainAcAndLevel(needid, needlevel) && !Game.CVMgr.IfBeyond(limitgroup, limitnum))
        {
            return true;
        }
        if (contentype == 2 && JudgeIFHavePlaneTypeIDAir(needid, needlevel) && !JudgeIFBeyondOwnAir(limitgroup, limitnum))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts owned planes whose PlaneTypeID appears in the '|'-separated group and returns true
    /// once the count reaches limitnum. Example: group "3|5", limit 2, owning one type-3 and one
    /// type-5 plane gives true. A limit of 0 or less means no cap, and int.Parse throws on a
    /// non-numeric part.
    /// </summary>
    public bool JudgeIFBeyondOwnAir(string limitgroup, int limitnum)
    {
        if (limitnum <= 0)
        {
            return false;
        }

        int currentnum = 0;
        string[] tempStr = limitgroup.Split('|');
        int[] tempID = new int[tempStr.Length];
        for (int i = 0; i < tempID.Length; i++)
        {
            tempID[i] = int.Parse(tempStr[i]);
        }
        for (int i = 0; i < AllAirItems.Count; i++)
        {
            PBItem temp = AllAirItems[i];
            if (temp.plane != null)
            {
                ExlRow tempRow = ExlDataMgr.AirPlane.GetRowById(temp.plane.plane_id);
                if (tempRow != null)
                {
                    int tempTypeId = (int)tempRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
                    for (int j = 0; j < tempID.Length; j++)
                    {
                        if (tempTypeId == tempID[j])
                        {
                            currentnum += 1;
                            if (currentnum >= limitnum)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A negative level or a non-positive type id means no requirement and passes. Otherwise it
    /// needs one owned plane of that type at or above the level.
    /// </summary>
    public bool JudgeIFHavePlaneTypeIDAir(int planetypeid, int level)
    {
        if (level < 0)
        {
            return true;
        }
        if (planetypeid <= 0)
        {
            return true;
        }
        PBItem temp = null;
        for (int i = 0; i < AllAirItems.Count; i++)
        {
            temp = AllAirItems[i];
            if (temp.plane != null)
            {
                ExlRow tempRow = ExlDataMgr.AirPlane.GetRowById(temp.plane.plane_id);
                if (tempRow != null)
                {
                    int tempTypeId = (int)tempRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
                    if (tempTypeId == planetypeid && temp.plane.level >= level)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Walks the tiers from index down to 1 and returns the PlaneQuality-derived quality of the
    /// best plane for the first tier that has one. It falls back to 1 for a null row, an index of 0
    /// or below, or no owned plane.
    /// </summary>
    public int GetTrggerAirQuailty(ExlRow line, int index)
    {
        if (line == null)
        {
            return 1;
        }
        PBPlaneInfo temp=null;
        while (index > 0)
        {
            temp = GetTrggerAirinfoByIndex(line, index);
            if (temp != null)
            {
                return ExlField_AirPlane.GetPlaneQuality(temp.plane_id);
            }
            index--;
        }
        return 1;
    }

    private PBPlaneInfo GetTrggerAirinfoByIndex(ExlRow line, int index)
    {
        int needid = 0;
        switch (index)
        {
            case 1:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_1);
                break;
            case 2:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_2);
                break;
            case 3:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_3);
                break;
            case 4:
                needid = (int)line.GetRowField(ExlField_WorkContent.PreNeed_4);
                break;
        }

        if (needid <= 0)
        {
            return null;
        }
        PBPlaneInfo tempInfo = GetTrggerAirinfo(needid);
        return tempInfo;
    }

    /// <summary>
    /// Picks the owned plane of the given type with the highest PlaneQuality, breaking ties by
    /// higher level; null when none is owned.
    /// </summary>
    public PBPlaneInfo GetTrggerAirinfo(int planetypeid)
    {
        PBItem temp = null;
        PBPlaneInfo outInfo = null;
        int quality = 0;
        for (int i = 0; i < AllAirItems.Count; i++)
        {
            temp = AllAirItems[i];
            if (temp.plane != null)
            {
                ExlRow tempRow = ExlDataMgr.AirPlane.GetRowById(temp.plane.plane_id);
                if (tempRow != null)
                {
                    int tempTypeId = (int)tempRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
                    
                    if (tempTypeId == planetypeid)
                    {
                        int temoqual = (int)tempRow.GetRowField(ExlField_AirPlane.PlaneQuality);
                        if (outInfo == null)
                        {
                            outInfo = temp.plane;
                            quality = temoqual;
                        }
                        else
                        {
                            if (temoqual > quality)
                            {
                                outInfo = temp.plane;
                                quality = temoqual;
                            }
                            else
                            {
                                if (temoqual == quality)
                                {
                                    if (temp.plane.level > outInfo.level)
                                    {
                                        outInfo = temp.plane;
                                        quality = temoqual;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } 
        return outInfo;
    }



}

public class EvolutionInfo
{
    public int ContentId = 0;
    public int ContentType = 0;// 只有1和2两种
    /// <summary>
    /// Highest tier, 1–4, reached when prerequisite levels are ignored; 0 when none. OpenEvolution
    /// opens the UI only if an entry is above 0.
    /// </summary>
    public int FrisInitClass = 0;
    /// <summary>
    /// Tier 1–4 whose full conditions were met first, checking from 4 down; 0 when none.
    /// </summary>
    public int TriggerClass = 0;
    /// <summary>
    /// True when at least one tier's group limit still has room.
    /// </summary>
    public bool Show = false;
    public int Rank = 0;
}
