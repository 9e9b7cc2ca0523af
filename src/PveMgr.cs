/*
 * Keeps the player's PVE progress as received from the server: per-stage pass records and
 * per-chapter reward flags. It derives subsection, chapter and button states by combining those
 * records with the PVESubsection and PVEChapter tables, and the chapter list UI queries those
 * states. Subsection state depends on the previous subsection's record, and chapter state depends
 * on the previous chapter's state, which is worked out recursively. Server handlers update the
 * records, apply reward items and raise Game events. Separate helpers add up carrier, plane,
 * equipment and ship power from table values.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
public class PveMgr
{

  
    public int rewardType;

    private int ifReceiveReward = 0;
    /// <summary>
    /// Holds the attack rewards when RoleData key 229 is 0. In that case GetAttaclReward skips
    /// applying the items, and they can be applied later through GetCurrAttaclReward.
    /// </summary>
    public S2CPVEStageAttackRewards CurrAys;

    public bool iflookMovePVe = false;//new input in pve list for other to look the attack over, default: don't look

    /// <summary>
    /// Each entry's key is a chapter id and its value is a receive flag. A value of 0 means not
    /// received.
    /// </summary>
    public List<PBIntKeyValue> ChaptersReward = new List<PBIntKeyValue>();

    /// <summary>
    /// One record per stage, keyed by the pair chapterId and orderId. pass == 1 marks a cleared
    /// stage.
    /// </summary>
    public List<PBPVEStageInfo> PVEStageInfo = new List<PBPVEStageInfo>();

    public PBRewardList rewardsList = new PBRewardList();

    public PBPVEStageInfo StageAttackRewardsInfo = new PBPVEStageInfo();

    /// <summary>
    /// Shared scratch field. Each GetSubsectionState call overwrites it.
    /// </summary>
    PBPVEStageInfo info = new PBPVEStageInfo();

    /// <summary>
    /// Shared scratch list that GetChapterState and GetChapterProcess overwrite. A recursive
    /// GetChapterState call replaces it, while the caller keeps its own count in a local variable.
    /// </summary>
    List<ExlRow> Subsectionline = new List<ExlRow>();

    /// <summary>
    /// Compared in GetCurrSec against the chapter id. -1 matches no chapter.
    /// </summary>
    public int CurrComeinSec = -1;

    /// <summary>
    /// Replaces both lists with the server's lists rather than merging them, then raises the
    /// chapter init event.
    /// </summary>
    public void InitPVEStageInfo(S2CPVEStageInfos ays)
    {
        PVEStageInfo = ays.infos;
        ChaptersReward = ays.chapters;

        Game.S2CEventPveChapterInit(ays.infos);
    }

    /// <summary>
    /// Inserts or updates the record for the attacked stage. empty becomes true when a record with
    /// the same chapter and order id was replaced. Otherwise the record is appended. The chapter
    /// update event is then raised with the whole list.
    /// </summary>
    public void InitPVEStageAttack(S2CPVEStageAttack ays)
    {
        bool empty = false;
        //是否在缓存里
        for (int i = 0; i < PVEStageInfo.Count; i++)
        {
            if (ays.info.chapterId == PVEStageInfo[i].chapterId && ays.info.orderId == PVEStageInfo[i].orderId)
            {
                empty = true;
                PVEStageInfo[i] = ays.info;
                break;
            }
        }
        if (!empty)
        {
            PVEStageInfo.Add(ays.info);
        }

        Game.S2CEventPveChapterUpdate(PVEStageInfo);
    }

    /// <summary>
    /// Stores the reward list and reward type, records the chapter as received, applies any reward
    /// items, then raises the receive event.
    /// </summary>
    public void InitPVEStageRecive(S2CPVEStageReceive ays)
    {
        rewardsList = ays.rewards;
        rewardType = ays.rewardType;

        PBIntKeyValue tmpInfo = new PBIntKeyValue();
        tmpInfo.key = ays.chapterId;
        tmpInfo.value = ays.receive;

        // Replaces any existing entry for the chapter. ifGetChapterReward reads the first entry for a chapter.
        ChaptersReward.RemoveAll(item => item != null && item.key == ays.chapterId);
        ChaptersReward.Add(tmpInfo);

        if (ays.rewards != null)
        {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(ays.rewards.reward);
        }

        Game.GetPVEStageReceive(ays);
    }

    /// <summary>
    /// Uses the first entry whose key matches. A value of 0 gives false, and any other value gives
    /// true. A chapter with no entry counts as not received.
    /// </summary>
    public bool ifGetChapterReward(int chapterId)
    {
        for (int i = 0; i < ChaptersReward.Count; i++)
        {
            if (ChaptersReward[i].key == chapterId)
            {
                if (ChaptersReward[i] != null && ChaptersReward[i].value == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }
    //小节解锁，提示新解锁的ID
    public bool GetOrderIdUnPass(int ChapterId, int Subsection)
    {
        // Finds the order id of the given chapter subsection and reports whether it is open but
        // not yet cleared. If no row matches, orderId stays -1 and the check runs on that value.
        int orderId = -1;
        for (int i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PVESubsection.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_PVESubsection.ChapterId) == ChapterId && (int)line.GetRowField(ExlField_PVESubsection.Subsection) == Subsection)
            {
                orderId = (int)line.GetRowField(ExlField_PVESubsection.OrderId);
                break;
            }
        }
        return GetSubsectionState(orderId) == SubsectionState.UnPass;
    }
    //判断是否小节是否解锁，进入不可进入的小节，提示未解锁，返回
    public bool GetOrderIdLock(int ChapterId, int Subsection)
    {
        // Looks at the stage after the given subsection (order id + 1) and returns true unless
        // that stage is Pass.
        int orderId = -1;
        for (int i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PVESubsection.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_PVESubsection.ChapterId) == ChapterId && (int)line.GetRowField(ExlField_PVESubsection.Subsection) == Subsection)
            {
                orderId = (int)line.GetRowField(ExlField_PVESubsection.OrderId) + 1;
                break;
            }
        }
        return GetSubsectionState(orderId) == SubsectionState.Lock || GetSubsectionState(orderId) == SubsectionState.UnPass;
    }

    //判断小节是是否通关
    public SubsectionState GetSubsectionState(int orderId)
    {
        // Returns Pass when the stage's own record is cleared. Otherwise it returns UnPass when
        // the table gives no previous subsection (0 or -1). Failing both, it returns UnPass if the
        // previous stage's record is cleared and Lock if not. For example, if stage 12 has no
        // record and stage 11 is cleared, stage 12 is UnPass.
        info = PVEStageInfo.Find(item => item.orderId == orderId);
        int ProSubsectionId = ExlField_PVESubsection.GetProSubsectionId(orderId);

        int i = 0;
        ExlRow line = null;
        int lastOrderId = 0;
        int chapterId = 0;

        for (i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
        {
            line = ExlDataMgr.PVESubsection.GetRowByIndex(i);
            int tmpOrderId = (int)line.GetRowField(ExlField_PVESubsection.OrderId);
            // The scan does not stop early, so if the table repeats an order id, the last matching
            // row's chapter wins.
            if (tmpOrderId == orderId)
            {
                chapterId = (int)line.GetRowField(ExlField_PVESubsection.ChapterId);
            }
        }

        if (info != null && info.pass == 1)
        {
            return SubsectionState.Pass;
        }
        //如果没有上一个小节，反回未打
        else if (ProSubsectionId == 0 || ProSubsectionId == -1)
        {
            return SubsectionState.UnPass;
        }
        else
        {
            //获取上一个小节信息
            if (chapterId != 0)
            {
                // lastOrderId stays 0 when no chapter was found, and the lookup below then
                // searches for order id 0.
                lastOrderId = ExlField_PVESubsection.GetProOrderId(chapterId, orderId);
            }

            PBPVEStageInfo lastInfo = PVEStageInfo.Find(item => item.orderId == lastOrderId);
            if (lastInfo != null && lastInfo.pass == 1)
            {
                return SubsectionState.UnPass;
            }
            else
            {
                return SubsectionState.Lock;
            }
        }
    }

    //获取章节状态
    public PveChapterState GetChapterState(int chapterId)
    {
        // Counts the chapter's cleared subsections. When none are cleared, the chapter is UnLock
        // if it has no previous chapter or the previous one is Pass, and Lock otherwise. When all
        // are cleared it is Pass, and in between it is UnLock. For example, 1 of 3 cleared gives
        // UnLock, and 3 of 3 gives Pass.
        Subsectionline = ExlField_PVESubsection.GetSubsectionCount(chapterId);
        int proChapterId = 0;
        proChapterId = ExlField_PVEChapter.GetProChapterId(chapterId);
        int count = Subsectionline.Count;
        int passCount = 0;
        for (int i = 0; i < Subsectionline.Count; i++)
        {
            int tmporderId = (int)Subsectionline[i].GetRowField(ExlField_PVESubsection.OrderId);
            SubsectionState state = GetSubsectionState(tmporderId);

            if (state == SubsectionState.Pass)
            {
                passCount++;
            }
        }

        // This branch comes first, so a chapter with no subsection rows never reaches Pass.
        if (passCount == 0)
        {
            if (proChapterId == 0 || proChapterId == -1)
            {
                return PveChapterState.UnLock;
            }
            else
            {
                if (GetChapterState(proChapterId) == PveChapterState.Pass)
                {
                    return PveChapterState.UnLock;
                }
                else
                {
                    return PveChapterState.Lock;
                }
            }
        }
        else if (passCount == count)
        {
            return PveChapterState.Pass;
        }
        else
        {
            return PveChapterState.UnLock;
        }
    }
    /// <summary>
    /// Returns progress as "passed/total". For example, 2 cleared out of 5 subsections gives "2/5".
    /// </summary>
    public string GetChapterProcess(int chapterId)
    {
        string str = string.Empty;

        Subsectionline = ExlField_PVESubsection.GetSubsectionCount(chapterId);
        int proChapterId = 0;
        proChapterId = ExlField_PVEChapter.GetProChapterId(chapterId);
        int count = Subsectionline.Count;
        int passCount = 0;

        int i = 0;
        for (i = 0; i < Subsectionline.Count; i++)
        {
            int tmporderId = (int)Subsectionline[i].GetRowField(ExlField_PVESubsection.OrderId);
            SubsectionState state = GetSubsectionState(tmporderId);

            if (state == SubsectionState.Pass)
            {
                passCount++;
            }
        }
        str = passCount + "/" + count;
        return str;
    }


    /// <summary>
    /// Lock and UnLock carry over from the chapter state. A Pass chapter becomes RECEIVE_GOT or
    /// RECEIVE_NOT depending on its entry in ChaptersReward.
    /// </summary>
    public ChapterBtnState GetChapterBtnState(int chapterId)
    {
        PveChapterState state = GetChapterState(chapterId);
        if (state == PveChapterState.Lock)
        {
            return ChapterBtnState.Lock;
        }
        else if (state == PveChapterState.Pass)
        {
            if (ifGetChapterReward(chapterId))
            {
                return ChapterBtnState.RECEIVE_GOT;
            }
            else
            {
                return ChapterBtnState.RECEIVE_NOT;
            }
        }
        else
        {
            return ChapterBtnState.UnLock;
        }
    }
    /// <summary>
    /// The attack-reward event is always raised first. Items are applied now only when RoleData key
    /// 229 is missing or not 0. Otherwise the message is kept in CurrAys.
    /// </summary>
    public void GetAttaclReward(S2CPVEStageAttackRewards ays)
    {
        Game.GetPVEAttaclReward(ays);
        if (Singleton<Game>.Instance.RoleData.ContainsKey(229)
             && Singleton<Game>.Instance.RoleData[229] == 0)
        {
            CurrAys = ays;
        }
        else if (ays.rewards != null)
        {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(ays.rewards.reward);
        }
    }
    /// <summary>
    /// Applies the reward items of the given message, and does nothing when it has no rewards.
    /// </summary>
    public void GetCurrAttaclReward(S2CPVEStageAttackRewards ays)
    {
        if (ays.rewards != null)
        {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(ays.rewards.reward);
        }
    }

    /// <summary>
    /// Returns GetCurrSec's result for the first UnLock chapter, or -1 when no chapter is UnLock.
    /// Both Pass and Lock chapters are skipped.
    /// </summary>
    public int GetCurrSection()
    {
        int chapterId = -1;

        int i = 0;
        // Chapter ids are assumed to run from 1 up to the table's row count. The first unlocked
        // chapter is the current one.
        for (; i < ExlDataMgr.PVEChapter.GetRowCount(); i++)
        {
            PveChapterState state = Game.PveMgr.GetChapterState(i + 1);

            if (state == PveChapterState.UnLock)
            {
                chapterId = GetCurrSec(i + 1, 1);
                break;
            }
        }
        
        return chapterId;
    }
    /// <summary>
    /// Finds the order id of the given subsection and checks its state. The value returned is a
    /// chapter-based number, not that order id.
    /// </summary>
    public int GetCurrSec(int ChapterId, int Subsection)
    {
        int orderId = -1;

        int i = 0;
        for (; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PVESubsection.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_PVESubsection.ChapterId) == ChapterId && (int)line.GetRowField(ExlField_PVESubsection.Subsection) == Subsection)
            {
                orderId = (int)line.GetRowField(ExlField_PVESubsection.OrderId);
                break;
            }
        }

        // For example, with ChapterId 3: if subsection 1 is UnPass and CurrComeinSec is not 3, the
        // result is 2. Otherwise it is 3.
        if (GetSubsectionState(orderId) == SubsectionState.UnPass && CurrComeinSec != ChapterId)
        {
            orderId = ChapterId - 1;
        }
        else
        {
            orderId = ChapterId;
        }

        return orderId;
    }

    /// <summary>
    /// //测试ai战斗镜头
    /// </summary>
    public void PveMoveCong()
    {
        // Sets the two BattleRecordMgr flags only when the mission UI exists and has isPveSendArmy
        // set.
        if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
        {
            BattleRecordMgr.OpenMail = true;

            BattleRecordMgr._isPveEnter = true;
        }
    }

    /// <summary>
    /// Adds the quality power and the level power for the carrier, with the level power scaled by
    /// the table's CV quality. It returns 0 when the carrier is null or has no CVData row.
    /// </summary>
    public int GetACPower(S2CAirCraftCarrier ac)
    {
        if (ac == null)
        {
            return 0;
        }
        int paw = 0;

        ExlRow link = ExlDataMgr.CVData.GetRowById(ac.infoId);
        if (link == null)
        {
            return 0;
        }

        paw += ExlField_CVQualityNew.GetQualityAddPower(ac.infoId, ac.colorQuality);
        paw += ExlField_CVLevel.GetACPower(ac.level, (int)link.GetRowField(ExlField_CVData.CVQuality));
        return paw;
    }

    /// <summary>
    /// Adds the table power for each plane at its level and skips null entries. An empty dictionary
    /// gives 0.
    /// </summary>
    public int GetAirPower(Dictionary<int, net_pb.PBPlaneInfo> planeInfo)
    {
        int pow = 0;
        foreach(KeyValuePair<int,net_pb.PBPlaneInfo> item in planeInfo)
        {
            if (item.Value != null)
            {
                pow += ExlField_AirPlane.GetPowerByIDandLv(item.Value.plane_id, item.Value.level);
            }
        }
        return pow;
    }
    /// <summary>
    /// Adds the equipment power of every CVMgr equip entry whose produceId matches the carrier's.
    /// It returns 0 when the carrier or the list is null.
    /// </summary>
    public int GetEquipPower(S2CAirCraftCarrier ac)
    {
        int pow = 0;
        if (ac == null)
        {
            return pow;
        }
        if(Game.CVMgr.RoleAircraftCVEquipList == null)
        {
            return pow;
        }
        for (int i = 0; i < Game.CVMgr.RoleAircraftCVEquipList.Count; i++)
        {
            if (Game.CVMgr.RoleAircraftCVEquipList[i] == null)
                continue;
            if (Game.CVMgr.RoleAircraftCVEquipList[i].produceId != ac.produceId)
                continue;
            pow += ExlField_CVEquipment.GetPowerById(Game.CVMgr.RoleAircraftCVEquipList[i].itemId);
        }
        return pow;
    }

    /// <summary>
    /// Adds the power of each ship group in the formation. A null formation gives 0.
    /// </summary>
    public int GetAllShipsPower(net_pb.S2CWarShipFormation info)
    {
        if (info == null)
        {
            return 0;
        }
        int power = 0;
        for (int i = 0; i < info.ship.Count; i++)
        {
            power += GetShipPower(info.ship[i].warShipId,info.ship[i].num);
        }
        return power;
    }

    /// <summary>
    /// Multiplies the table power by the count. For example, a power of 120 with num 3 gives 360. A
    /// zero id or count gives 0 without a table lookup.
    /// </summary>
    int GetShipPower(int shipid,int num = 1)
    {
        if (num == 0 || shipid == 0)
        {
            return 0;
        }
        return ExlField_Ship.GetShipPower(shipid) * num;
    }

    /// <summary>
    /// Adds GetAirFirePower for each non-null plane entry.
    /// </summary>
    public float GetCurFirePower(Dictionary<int, net_pb.PBPlaneInfo> planeInfo)
    {
        float allfirepower = 0;

        foreach(KeyValuePair<int,net_pb.PBPlaneInfo> item in planeInfo)
        {
            if (item.Value != null)
            {
                allfirepower += GetAirFirePower(item.Value.plane_id, item.Value.level);
            }
        }
        return allfirepower;
    }

    //算出单机的火力
    public float GetAirFirePower(int id, int level)
    {
        // Returns attack times plane count times the row's Fire factor. For example, 50 × 4 × 1.5
        // gives 300. When the AirPlane row is missing, the factor defaults to 1.
        float shelltype = ExlField_AirPlane.GetAirPlaneAttack(id, level);
        float planeCount = ExlField_AirPlane.GetAirPlaneNum(id, level);
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(id);
        float fire = 1; 
        if (row != null)
        {
            fire = (float)row.GetRowField(ExlField_AirPlane.Fire);
        }
        return shelltype * planeCount * fire;
    }
}
