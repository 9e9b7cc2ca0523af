/*
 * Checks whether a carrier refit row from the CVRefit table can apply, using the carrier list held
 * by Game.CVMgr. One check counts owned carriers whose infoId is in the row's limit group and
 * compares that count with LimitNum. The other looks for an owned carrier whose infoId equals the
 * row's ShipType. InitACEvolutionInfo only closes the loading indicator.
 */
using UnityEngine;
using System;
using net_pb;

/// <summary>
/// 航母改装
/// </summary>
public class ACEvolutionMgr {

    float EvolutionCountDown;                                               //改装的持续时间
    float OverTime;                                                         //改装结束时间
    int triggerId;                                                          //改装信息ID
    net_pb.S2CAirCraftCarrier CVinfo;



    public ACEvolutionMgr()
    {

    }

    public void InitACEvolutionInfo(net_pb.S2CCVEvolutionTrigger info)
    {
        LittleLoading.Close();
    }
    #region 计算是否能够升级

    /// <summary>
    /// 判定是否超过拥有航母的限制数
    /// </summary>
    bool JudgeIFBeyondOwnAC(ExlRow Evolutionline)
    {
        if (Evolutionline == null)
        {
            // A null row is reported as not over the limit.
            return false;
        }
        // LimitGroup is read as '|'-separated integers, so "101|102" gives [101, 102]. Any part
        // that is not a plain integer makes int.Parse throw.
        string shipTypes = Evolutionline.GetRowField(ExlField_CVRefit.LimitGroup).ToString();
        int nums = (int)Evolutionline.GetRowField(ExlField_CVRefit.LimitNum);
        int count = 0;

        string[] shipInfos = shipTypes.Split('|');
        int[] shipIDs = new int[shipInfos.Length];
        for (int i = 0; i < shipIDs.Length; i++)
        {
            shipIDs[i] = int.Parse(shipInfos[i]);
        }
        S2CAirCraftCarrier info;
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            info = Game.CVMgr.CVInfoList[i];
            if (info != null)
            {
                int state = info.infoId;
                // An infoId listed twice in the group is counted twice for the same carrier.
                for (int j = 0; j < shipIDs.Length; j++)
                {
                    if (state == shipIDs[j])
                    {
                        count++;
                        // Stops at the first carrier that brings the count to LimitNum. With
                        // LimitNum 2, two owned carriers whose ids are in the group return true.
                        // With no matches it returns false, whatever LimitNum is.
                        if (count >= nums)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否已有所要的航母
    /// </summary>
    bool JudgeIFHaveOrialAC(ExlRow Evolutionline)
    {
        if (Evolutionline == null)
        {
            // A null row counts as not owning the carrier.
            return false;
        }
        int shipID = (int)Evolutionline.GetRowField(ExlField_CVRefit.ShipType);
        return JudgeIFHaveOrialAC(shipID);
    }

    /// <summary>
    /// Linear scan that skips null entries and returns true on the first carrier whose infoId
    /// matches.
    /// </summary>
    bool JudgeIFHaveOrialAC(int infoid)
    {

        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            if (Game.CVMgr.CVInfoList[i]!=null&&Game.CVMgr.CVInfoList[i].infoId == infoid)
            {
                return true;
            }
        }
        return false;
    }

    #endregion
}
