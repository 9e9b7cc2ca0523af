/*
 * Keeps the client-side copy of the player's equipment, gem and material bags and of the role
 * equipment panels, filled from server messages. Whole-bag messages replace a list outright, while
 * per-item updates patch it in place. Every equipment add, update or delete re-runs Sort, which
 * puts items already at their promote level ahead of the rest. IsContentMaterial and GetMaterial
 * check owned materials against the EquipmentPromote table through the shared Game.EquipmentMgr
 * instance. Per-produce skill choices are keyed by CurProduceId, so callers set that field before
 * reading or changing them.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class EquipmentMgr
{

    public int DeEquipID = 0;
    public ExlRow LineRow;
    public string IconRes;

    public int EquipInfoID = 0;
    public int EquipLevel = 0;
    public int _EquipMaterialID2 = 0;
    public int _EquipMaterialID3 = 0;
    public int _EquipMaterialID4 = 0;
    public int _EquipMaterialID5 = 0;
    public int _MaterialQualityId = 0;

    public int CurSelectIndex = 0;      // 镶嵌和卸下时候的标记位置。

    //装备槽监控
    PBInts _openGrid = null;

    public List<int> PveUseSkillId = new List<int>();


    List<PBItem> _EquipmentList = new List<PBItem>();
    public List<PBItem> EquipmentList { get { return _EquipmentList; } set { _EquipmentList = value; } }

    List<S2CEquipPanel> _EquipRoleList = new List<S2CEquipPanel>();
    public List<S2CEquipPanel> EquipRoleList { get { return _EquipRoleList; } set { _EquipRoleList = value; } }

    public PBInts openGrid { get { return _openGrid; } set { _openGrid = value; } }

    List<int> _GridId = new List<int>();
    /// <summary>
    /// FB是可以用的诱导池
    /// </summary>
    /// <value>The grid identifier.</value>
    public List<int> GridId { get { return _GridId; } set { _GridId = value; } }

	List<int> _OtherPlayGridId = new List<int>();

	/// <summary>
	/// 切换服务器后的诱导池（正式游戏不能用）
	/// </summary>
	/// <value>The other play grid identifier.</value>
	public List<int> OtherPlayGridId { get { return _OtherPlayGridId; } set { _OtherPlayGridId = value; } }


    List<PBItem> _EquipmentMakingList = new List<PBItem>();

    /// <summary>
    /// 当前锻造的装备的制造材料的集合。其中包含序列化的来源信息。
    /// </summary>
    public List<PBItem> EquipmentMakingList { get { return _EquipmentMakingList; } set { _EquipmentMakingList = value; } }

    /// <summary>
    /// Skill ids chosen per produce id; every accessor reads or writes the entry for the current
    /// CurProduceId.
    /// </summary>
    private Dictionary<int, List<int>> _equipmentSkillSetInfoData = new Dictionary<int, List<int>>();
    /// <summary>
    /// Returns the live list for CurProduceId, so edits by the caller change the stored data; null
    /// when nothing has been set for that id.
    /// </summary>
    public List<int> EquipmentSkillInfo { 
        get 
        { 
            if (!_equipmentSkillSetInfoData.ContainsKey(CurProduceId))
            {
                return null;
            }
            return _equipmentSkillSetInfoData[CurProduceId]; 
        } 
    }

    public int CurProduceId = 0;

    /// <summary>
    /// Adds skillId when addOrDel is true and removes it otherwise, creating an empty list for
    /// CurProduceId first. Adding an id that is already there, or removing one that is absent,
    /// changes nothing, so the list never holds duplicates.
    /// </summary>
    public void SetEquipmentSkillInfo(int skillId, bool addOrDel)
    {
        if (!_equipmentSkillSetInfoData.ContainsKey(CurProduceId))
        {
            _equipmentSkillSetInfoData.Add(CurProduceId, new List<int>());
        }
        List<int> curInfo = _equipmentSkillSetInfoData[CurProduceId];

        if (addOrDel)
        {
            if (!curInfo.Contains(skillId))
            {
                curInfo.Add(skillId);
            }
        }
        else
        {
            if (curInfo.Contains(skillId))
            {
                curInfo.Remove(skillId);
            }
        }
    }

    /// <summary>
    /// Drops only the entry for the current CurProduceId; entries for other produce ids stay.
    /// </summary>
    public void DelEquipmentSkillInfoByProduceId()
    {
        if (_equipmentSkillSetInfoData.ContainsKey(CurProduceId))
        {
            _equipmentSkillSetInfoData.Remove(CurProduceId);
        }
    }

    public void DelAllEquipmentSkillInfo()
    {
        _equipmentSkillSetInfoData.Clear();
    }

    List<PBItem> _EquipmentGemList = new List<PBItem>();
    public List<PBItem> EquipmentGemList { get { return _EquipmentGemList; } set { _EquipmentGemList = value; } }



    /// <summary>
    /// Sends bag type 3 to the gem list and bag type 4 to the material list; any other bag type and
    /// any non-positive item id are ignored.
    /// </summary>
    public void UpdateEquipItem(int bagType, int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        if (bagType == 3)
        {
            UpdateEquipGemItem(itemId, num, destroyTime);
        }
        else if (bagType == 4)
        {
            UpdateEquipMaterialItem(itemId, num, destroyTime);
        }
    }

    /// <summary>
    /// Patches one gem entry by item id: num 0 removes it, any other num overwrites count and
    /// destroy time, and an unknown id is appended. The return right after Remove ends the foreach
    /// before the changed list is enumerated again, which would otherwise throw.
    /// </summary>
    public void UpdateEquipGemItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        if (EquipmentGemList == null)
        {
            EquipmentGemList = new List<PBItem>();
        }

        foreach (PBItem item in EquipmentGemList)
        {
            if (item.item_id == itemId)
            {
                if (num == 0)
                {
                    EquipmentGemList.Remove(item);
                }
                else
                {
                    item.num = num;
                    item.destroy_time = destroyTime;
                }
                return;
            }
        }
        PBItem inItem = new PBItem();
        inItem.item_id = itemId;
        inItem.num = num;
        inItem.destroy_time = destroyTime;
        EquipmentGemList.Add(inItem);
    }

    /// <summary>
    /// Same patch rules as UpdateEquipGemItem, but every change to the material list is followed by
    /// JudgeIfPushMessage(true) so promotion hints are re-evaluated against the new materials.
    /// </summary>
    public void UpdateEquipMaterialItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        if (EquipmentMakingList == null)
        {
            EquipmentMakingList = new List<PBItem>();
        }

        foreach (PBItem item in EquipmentMakingList)
        {
            if (item.item_id == itemId)
            {
                if (num == 0)
                {
                    EquipmentMakingList.Remove(item);
                }
                else
                {
                    item.num = num;
                    item.destroy_time = destroyTime;
                }
                JudgeIfPushMessage(true);
                return;
            }
        }
        PBItem inItem = new PBItem();
        inItem.item_id = itemId;
        inItem.num = num;
        inItem.destroy_time = destroyTime;
        EquipmentMakingList.Add(inItem);
        JudgeIfPushMessage(true);
    }


    /// <summary>
    /// Clear empties the previous list object, which any other holder of that reference also sees;
    /// the field then adopts allBags.items itself, so later per-item updates edit the message's
    /// list.
    /// </summary>
    public void EquipMentMakings(net_pb.PBAllBags allBags)
    {
        if (EquipmentMakingList.Count != 0)
        {
            EquipmentMakingList.Clear();
        }
        EquipmentMakingList = allBags.items;

        JudgeIfPushMessage(true);
    }

    public void EquipMentGem(net_pb.PBAllBags allBags)
    {
        if (EquipmentGemList.Count != 0)
        {
            EquipmentGemList.Clear();
        }
        EquipmentGemList = allBags.items;
    }

    public void InitEquipment(net_pb.PBAllBags allBags)
    {
        Sort(allBags.items);
    }

    /// <summary>
    /// Copies the input into ListEquip before anything else because callers pass EquipmentList
    /// itself, which is cleared at the end; without the copy the items would be lost. Inside the
    /// loops the variable temp shadows the field, hence this.temp.
    /// </summary>
    public void Sort(List<net_pb.PBItem> item)
    {
        this.temp.Clear();
        ListEquip.Clear();
        foreach (net_pb.PBItem temp in item)
        {
            ListEquip.Add(temp);
        }
        // The comparer reports every pair as equal, so the grouping below, not this call, decides
        // the visible order.
        ListEquip.Sort(SortEquipByQuailityLevelIDTemp);

        //-----晋升或者进化-----
        //先找阶段
        foreach (net_pb.PBItem temp in ListEquip)
        {
            net_pb.PBEquipInfo equipInfo = temp.equip;
            int qurcy = equipInfo.quality;
            int level = equipInfo.level;
            ExlRow quality = ExlDataMgr.LevelLimit.GetRowById(qurcy);
            if (quality != null)
            {
                int promoteLv = (int)quality.GetRowField(ExlField_LevelLimit.PromoteLevel);
                if (promoteLv == -1)
                {
                    continue;
                }
                if (level >= promoteLv)
                {
                    this.temp.Add(temp);
                }
            }
        }
        // Second pass takes the rest: promote level -1 or level below it. An item whose quality
        // has no LevelLimit row passes neither test and does not reach EquipmentList.
        foreach (net_pb.PBItem temp in ListEquip)
        {
            net_pb.PBEquipInfo equipInfo = temp.equip;
            int qurcy = equipInfo.quality;
            int level = equipInfo.level;
            ExlRow quality = ExlDataMgr.LevelLimit.GetRowById(qurcy);
            if (quality != null)
            {
                int promoteLv = (int)quality.GetRowField(ExlField_LevelLimit.PromoteLevel);
                if (promoteLv == -1)
                {
                    this.temp.Add(temp);
                }
                if (level < promoteLv)
                {
                    this.temp.Add(temp);
                }
            }
        }

        if (EquipmentList.Count != 0)
        {
            EquipmentList.Clear();
        }
        EquipmentList.AddRange(this.temp);
    }

    /// <summary>
    /// Returns 0 for every pair of items.
    /// </summary>
    private int SortEquipByQuailityLevelIDTemp(PBItem x, PBItem y)
    {
        return 0;
    }


    // 检查是否存在一套完整的材料
    public bool IsContentMaterial(int ItemID, int quality)
    {
        int index = 0;
        int count = ExlDataMgr.EquipmentPromote.GetRowCount();
        List<int> ItemList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            ExlRow Item = ExlDataMgr.EquipmentPromote.GetRowByIndex(i);
            if ((int)Item.GetRowField(1) == ItemID && (int)Item.GetRowField(2) == quality)
            {
                int MaterialID_1 = (int)Item.GetRowField(ExlField_EquipMentPromote.MaterialID_1);
                int MaterialID_2 = (int)Item.GetRowField(ExlField_EquipMentPromote.MaterialID_2);
                int MaterialID_3 = (int)Item.GetRowField(ExlField_EquipMentPromote.MaterialID_3);
                int MaterialID_4 = (int)Item.GetRowField(ExlField_EquipMentPromote.MaterialID_4);

                ItemList.Add(MaterialID_1);
                ItemList.Add(MaterialID_2);
                ItemList.Add(MaterialID_3);
                ItemList.Add(MaterialID_4);
            }
        }
        // Each owned id ticks off as many required slots as its owned count allows; List.Remove
        // takes out one match per call.
        foreach (PBItem temp in Game.EquipmentMgr.EquipmentMakingList)
        {
            // The Contains test is re-checked each round, so an owned count larger than the
            // remaining matching slots stops early instead of over-counting.
            for (int n = 0; n < temp.num && ItemList.Contains(temp.item_id); n++)
            {
                index++;
                ItemList.Remove(temp.item_id);
            }
        }
        if (ItemList.Count != 0)
        {
            return GetMaterial(ItemList, index);
        }
        return true;
    }

    /// <summary>
    /// Tries to cover the remaining slots with owned materials that share the required Material
    /// row's MaterialID but have a strictly higher MaterialLevel. Example: index 2, remaining [A
    /// lv1, C lv1], owned A-type lv2 x1 and C-type lv3 x1: each covers one slot, index reaches 4
    /// and the result is true.
    /// </summary>
    private bool GetMaterial(List<int> ItemList, int index)
    {
        foreach (PBItem temp in Game.EquipmentMgr.EquipmentMakingList)
        {
            ExlRow tempRow = ExlDataMgr.Material.GetRowById(temp.item_id);
            // Ids and levels are compared as strings, and levels are parsed back with int.Parse
            // for the greater-than test.
            string tempMatrialID = tempRow.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
            string tempMatrialLv = tempRow.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
            int left = temp.num;
            for (int i = 0; i < ItemList.Count && left > 0; i++)
            {
                ExlRow ItemListRow = ExlDataMgr.Material.GetRowById(ItemList[i]);
                string MatrialID = ItemListRow.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
                string MatrialLv = ItemListRow.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
                // 包含相同ID的材料，而且拥用的材料的等级大于需要的材料的等级
                if (tempMatrialID == MatrialID && int.Parse(tempMatrialLv) > int.Parse(MatrialLv))
                {
                    index++;
                    left--;
                    if (index <= 4)
                    {
                        // Each owned unit stands in for one missing slot at most; the next
                        // element moves into i and is checked again.
                        ItemList.Remove(ItemList[i]);
                        i--;
                    }
                }
            }
        }
        // True only when exactly four slots were covered across both passes.
        if (index == 4)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 装备穿戴的信息
    /// </summary>
    /// <param name="equipPanelList"></param>
    public void EquipmentRoleInfo(List<S2CEquipPanel> equipPanelList)
    {
        if (EquipRoleList.Count != 0)
        {
            EquipRoleList.Clear();
        }
        // The old list object is emptied, then the field adopts the caller's list reference.
        EquipRoleList = equipPanelList;
    }

    /// <summary>
    /// 装备槽开启
    /// </summary>
    /// <param name="openEquipGrid"></param>
    public void OpenEquipGrid(PBInts openEquipGrid)
    {
        openGrid = openEquipGrid;

        if (GridId.Count != 0)
        {
            GridId.Clear();
        }
        // GridId shares the ids list of the stored message, so later edits to either list show in
        // both.
        GridId = openGrid.ids;

    }

    /// <summary>
    /// 后台放的开启槽
    /// </summary>
    /// <param name="ids"></param>
    public void OpenLockEquip(List<int> ids)
    {
        if (GridId.Count != 0)
        {
            GridId.Clear();
        }
        GridId = ids;
    }

    /// <summary>
    /// Marks only the panel whose id matches as in use and clears the flag on all others.
    /// Game.EquipmentSwitchSuccess runs once per matching panel and not at all when no id matches.
    /// </summary>
    public void EquipmentSwitch(int switchId)
    {
        foreach (S2CEquipPanel info in EquipRoleList)
        {
            info.isUse = false;
            if (info.id == switchId)
            {
                info.isUse = true;
                Game.EquipmentSwitchSuccess();
            }
        }
    }

    /// <summary>
    /// Applies the change only to the first panel flagged in use; with no panel in use nothing
    /// happens and no notification is sent.
    /// </summary>
    public void EquipmentChange(int State, int grilleId, int equipId)
    {


        foreach (S2CEquipPanel info in EquipRoleList)
        {
            if (info.isUse)
            {
                ChangeHeroEquipment(info, State, grilleId, equipId);
                break;
            }
        }

    }

    /// <summary>
    /// A down state writes 0 into the slot, any other state writes equipId. Only the first slot
    /// whose key equals grilleId changes, and the success notification fires even if no slot
    /// matched.
    /// </summary>
    private void ChangeHeroEquipment(S2CEquipPanel info, int State, int grilleId, int equipId)
    {
        foreach (PBIntKeyValue equip in info.equip)
        {
            if (equip.key == grilleId)
            {
                if (State == (int)EquipmentUpDown.down)
                {
                    equip.value = 0;
                }
                else
                {
                    equip.value = equipId;
                }
                break;
            }
        }
        Game.EquipmentChangeSuccess(State, grilleId, equipId);
    }

    /// <summary>
    /// 检测是否装备了相应的装备
    /// </summary>
    /// <param name="EquipId"></param>
    /// <returns></returns>
    public bool EquipmentCheck(int EquipId)
    {
        foreach (S2CEquipPanel info in EquipRoleList)
        {
            if (info.isUse)
            {
                foreach (PBIntKeyValue equip in info.equip)
                {
                    if (equip.value == EquipId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 查找自己是否有某个装备
    /// </summary>
    /// <param name="EquipId"></param>
    /// <returns></returns>
    public PBItem EquipmentFind(int EquipId)
    {
        foreach (PBItem info in EquipmentList)
        {
            if (info.item_id == EquipId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// An item whose id is already present is not stored again, yet Game.EquipmentAddSuccess still
    /// receives the passed object. The list is then re-sorted and promotion hints are re-checked.
    /// </summary>
    public void EquipmentAdd(PBItem Equip)
    {
        if (EquipmentFind(Equip.item_id) == null)
        {
            EquipmentList.Add(Equip);
        }
        Sort(EquipmentList);
        Game.EquipmentAddSuccess(Equip);
        JudgeIfPushMessage();
    }

    public void EquipmentUpdate(PBItem Equip)
    {
        bool SortOnce = false;

        // The matched item is removed and the new object appended; the break is needed because the
        // enumerator is invalid once the list changes. With no match the list keeps its items, but
        // Sort and the notification still run.
        foreach (PBItem item in EquipmentList)
        {
            if (item.item_id == Equip.item_id)
            {
                {
                    EquipmentList.Remove(item);
                    EquipmentList.Add(Equip);
                    break;
                }
            }
        }

        Sort(EquipmentList);
        Game.EquipmentUpdateSuccess(Equip);
        if (SortOnce)
        {
            JudgeIfPushMessage();
        }
    }


    /// <summary>
    /// Swaps by object reference, so EquipOld must be the very instance held in EquipmentList for
    /// Remove to find it.
    /// </summary>
    private void EquipOnceUpdate(PBItem EquipOld, PBItem EquipNew)
    {
        EquipmentList.Remove(EquipOld);
        EquipmentList.Add(EquipNew);

        Sort(EquipmentList);
        Game.EquipmentUpdateSuccess(EquipNew);
    }

    public void EquipmentDelete(int EquipId)
    {
        // Removes only the first item with EquipId and breaks before the changed list is
        // enumerated again; re-sort and notification happen only when a match was found.
        foreach (PBItem item in EquipmentList)
        {
            if (item.item_id == EquipId)
            {
                {
                    EquipmentList.Remove(item);

                    Sort(EquipmentList);
                    Game.EquipmentDeleteSuccess(EquipId);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 获取装备属性
    /// </summary>
    /// <param name="equipItem"></param>
    /// <returns></returns>
    public Dictionary<int, float> GetEquipBoostsById(PBItem equipItem)
    {
        if (equipItem == null)
        {
            return null;
        }

        Dictionary<int, float> dicBoostTypeNum = new Dictionary<int, float>();

        int initialValue = 0;
        int growthValue = 0;
        int equipBoostsLength = 5;

        ExlRow rowEquip = ExlDataMgr.Equipment.GetRowById(equipItem.equip.equip_id);
        if (rowEquip == null)
        {
            return dicBoostTypeNum;
        }

        // Reads five paired boost-type and boost-value columns from the Equipment row. A type id
        // of -1 marks an empty pair, and a type already recorded is skipped, so the first pair for
        // a type wins.
        for (int i = 0; i < equipBoostsLength; i++)
        {
            int boostTypeId = (int)rowEquip.GetRowField(ExlField_EquipMent.BoostsID[i]);
            int boostValue = (int)rowEquip.GetRowField(ExlField_EquipMent.BoostsNUM[i]);
            if (boostTypeId == -1 || dicBoostTypeNum.ContainsKey(boostTypeId))
            {
                continue;
            }

            //数值  * （初始数值因素 + 生长数值因素）/ 10000 / 10000

            float factNum = boostValue * 1.0f * (initialValue + growthValue) / 10000 / 10000*100;
            if (dicBoostTypeNum.ContainsKey(boostTypeId))
            {
                float boostTemp = dicBoostTypeNum[boostTypeId];
                boostTemp += factNum;
                dicBoostTypeNum[boostTypeId] = boostTemp;
            }
            else
            {
                dicBoostTypeNum.Add(boostTypeId, factNum);
            }
        }

        return dicBoostTypeNum;
    }

    /// <summary>
    /// 获取装备宝石属性
    /// </summary>
    /// <param name="equipItem"></param>
    /// <returns></returns>
    public Dictionary<int, float> GetGemBoostsById(PBItem equipItem)
    {
        if (equipItem == null)
        {
            return null;
        }

        Dictionary<int, float> dicBoostTypeNum = new Dictionary<int, float>();

        return dicBoostTypeNum;
    }


    #region 提示
    /// <summary>
    /// 判断是否可进阶。
    /// </summary>
    public void JudgeIfPushMessage(bool temp = false)
    {
        foreach (PBItem item in EquipmentList)
        {
            PBEquipInfo equip = item.equip;
            ExlRow rowEquip = ExlDataMgr.Equipment.GetRowById(equip.equip_id);
            if (rowEquip != null)
            {
                string name = rowEquip.GetRowField(ExlField_EquipMent.EquipName).ToString();
                int familyQuality = equip.quality;
                int LevelLimit = equip.level;
                ExlRow rowLevelLimit = ExlDataMgr.LevelLimit.GetRowById(familyQuality);
                int tuPoLevel = (int)rowLevelLimit.GetRowField(ExlField_LevelLimit.PromoteLevel);
                if (tuPoLevel < 0)
                {
                    break;
                }
                //---判断还有没有材料。
                bool judGe = IsContentMaterial(equip.equip_id, equip.quality);
                if (LevelLimit >= tuPoLevel && judGe)
                {
                    // 可以进阶
                }
                else
                {
                    if (LevelLimit >= tuPoLevel && !temp)
                    {
                        // 可以进阶
                        //  该界面提示进阶。
                    }
                }
            }

        }
    }



    #endregion


    /// <summary>
    /// Scratch list that Sort fills with the ordered result before copying it into EquipmentList;
    /// reused and cleared on every call.
    /// </summary>
    List<PBItem> temp = new List<PBItem>();
    /// <summary>
    /// Scratch copy of Sort's input, so sorting never enumerates a list that is being cleared.
    /// </summary>
    List<PBItem> ListEquip = new List<PBItem>();
}
