/*
 * Keeps the player's stat boosts received from the server in two forms: the raw per-type lists,
 * and five per-category caches that map a boost id to its amount. RoleBoostsDictionary rebuilds
 * everything from the login list and routes each entry through ChoseBoostsDictionary to its
 * category cache. UpdateTypeBoost later replaces one category cache wholesale. Readers sum a boost
 * id across all categories with BoostsOnceTotalValue, or across hero and equipment only with
 * GetHeroAndEquipmentBoost. The setters let callers swap any dictionary, and the clear and add
 * steps then act on whatever instance is current.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class RoleBoostsMgr
{
    /// <summary> 加成数据 </summary>
    Dictionary<int, List<PBBoostsCount>> _roleBoosts = new Dictionary<int, List<PBBoostsCount>>();
    /// <summary>
    /// Keyed by the server's boost type number, and each value is the boosts_count list from that
    /// type's message. UpdateTypeBoost never touches this dictionary, so it holds what the last
    /// login delivered.
    /// </summary>
    public Dictionary<int, List<PBBoostsCount>> RoleBoosts
    {
        get { return _roleBoosts; }
        set { _roleBoosts = value; }
    }

    #region 缓存的加成数组
    /// <summary> 英雄加成数据 </summary>
    Dictionary<int, int> _HeroBoosts = new Dictionary<int, int>();
    /// <summary>
    /// Maps boost id to amount for hero-sourced boosts. The other four caches below have the same
    /// shape and are filled by the same two routines.
    /// </summary>
    public Dictionary<int, int> HeroBoosts
    {
        get { return _HeroBoosts; }
        set { _HeroBoosts = value; }
    }

    /// <summary> 萌妹子加成 </summary>
    Dictionary<int, int> _SexyGirlBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> SexyGirlBoosts
    {
        get { return _SexyGirlBoosts; }
        set { _SexyGirlBoosts = value; }
    }

    /// <summary> 装备加成 </summary>
    Dictionary<int, int> _EquipBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> EquipBoosts
    {
        get { return _EquipBoosts; }
        set { _EquipBoosts = value; }
    }

    /// <summary> 通用加成 </summary>
    Dictionary<int, int> _CommonBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> CommonBoosts
    {
        get { return _CommonBoosts; }
        set { _CommonBoosts = value; }
    }

    /// <summary> 联盟加成 </summary>
    Dictionary<int, int> _AllianceBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> AllianceBoosts
    {
        get { return _AllianceBoosts; }
        set { _AllianceBoosts = value; }
    }
    #endregion

    /// <summary>
    /// 登录初始化 加成数值
    /// </summary>
    /// <param name="RoleBoost"></param>
    public void RoleBoostsDictionary(List<S2CBoosts> RoleBoost)
    {
        // Every store is emptied before refilling, so ids from an earlier login do not linger in
        // any category.
        if (RoleBoosts != null)
        {
            RoleBoosts.Clear();
            HeroBoosts.Clear();
            SexyGirlBoosts.Clear();
            EquipBoosts.Clear();
            CommonBoosts.Clear();
            AllianceBoosts.Clear();
        }
        // Each server type must appear only once in the list, because Dictionary.Add throws
        // ArgumentException on a repeated key in RoleBoosts.
        for (int i = 0; i < RoleBoost.Count; i++)
        {
            RoleBoosts.Add(RoleBoost[i].type, RoleBoost[i].boosts_count);
            // Types outside the five handled categories end up only in RoleBoosts.
            ChoseBoostsDictionary(RoleBoost[i]);
        }
    }

    /// <summary>
    /// 按类型 初始化角色加成数据
    /// </summary>
    private void ChoseBoostsDictionary(S2CBoosts boosts)
    {
        GameDebug.Log("-----------------ChoseBoostsDictionary boosts.type : " + boosts.type);
        // Within one category, a boost id that repeats keeps the last count seen. The branches
        // below differ only in which cache they write.
        if ((BoostType)boosts.type == BoostType.HERO)
        {
            foreach (PBBoostsCount hero in boosts.boosts_count)
            {
                GameDebug.Log("-----------------HERO boosts.id : " + hero.id + "    count : " + hero.count);
                if (HeroBoosts.ContainsKey(hero.id))
                {
                    GameDebug.Log("已经包含了 " + hero.id);
                    HeroBoosts[hero.id] = hero.count;
                }
                else
                {
                    HeroBoosts.Add(hero.id, hero.count);
                }
            }
        }
        else if ((BoostType)boosts.type == BoostType.SEXY_GIRL)
        {
            foreach (PBBoostsCount sgirl in boosts.boosts_count)
            {
                GameDebug.Log("-----------------SEXY_GIRL boosts.id : " + sgirl.id + "    count : " + sgirl.count);
                if (SexyGirlBoosts.ContainsKey(sgirl.id))
                {
                    GameDebug.Log("已经包含了 " + sgirl.id);
                    SexyGirlBoosts[sgirl.id] = sgirl.count;
                }
                else
                {
                    SexyGirlBoosts.Add(sgirl.id, sgirl.count);
                }
            }
        }
        else if ((BoostType)boosts.type == BoostType.EQUIP)
        {
            foreach (PBBoostsCount equip in boosts.boosts_count)
            {
                GameDebug.Log("-----------------EQUIP boosts.id : " + equip.id + "    count : " + equip.count);
                if (EquipBoosts.ContainsKey(equip.id))
                {
                    GameDebug.Log("已经包含了 " + equip.id);
                    EquipBoosts[equip.id] = equip.count;
                }
                else
                {
                    EquipBoosts.Add(equip.id, equip.count);
                }
            }
        }
        else if ((BoostType)boosts.type == BoostType.COMMON)
        {
            foreach (PBBoostsCount common in boosts.boosts_count)
            {
                GameDebug.Log("-----------------COMMON boosts.id : " + common.id + "    count : " + common.count);
                if (CommonBoosts.ContainsKey(common.id))
                {
                    GameDebug.Log("已经包含了 " + common.id);
                    CommonBoosts[common.id] = common.count;
                }
                else
                {
                    CommonBoosts.Add(common.id, common.count);
                }
            }
        }
        else if ((BoostType)boosts.type == BoostType.ALLIANCE_ATTACT)
        {
            // Alliance boosts arrive here under BoostType.ALLIANCE_ATTACT, while UpdateTypeBoost
            // selects the alliance cache by the literal type 5.
            foreach (PBBoostsCount alliance in boosts.boosts_count)
            {
                GameDebug.Log("-----------------ALLIANCE boosts.id : " + alliance.id + "    count : " + alliance.count);
                if (AllianceBoosts.ContainsKey(alliance.id))
                {
                    GameDebug.Log("已经包含了 " + alliance.id);
                    AllianceBoosts[alliance.id] = alliance.count;
                }
                else
                {
                    AllianceBoosts.Add(alliance.id, alliance.count);
                }
            }
        }
    }
    /// <summary>
    /// 按类型 更新角色加成
    /// </summary>
    /// <param name="info"></param>
    public void UpdateTypeBoost(S2CBoosts info)
    {
        // Each branch clears its category and refills it from the message, so ids missing from the
        // update disappear. Unlike the login path, an id repeated within one message throws from
        // Dictionary.Add.
        if (info.type == 5)
        {   // 联盟加成 
            AllianceBoosts.Clear();
            for (int i = 0; i < info.boosts_count.Count; i++)
            {
                AllianceBoosts.Add(info.boosts_count[i].id, info.boosts_count[i].count);
            }
        }
        else if (info.type == (int)BoostType.HERO)
        {   // 修改英雄加成
            HeroBoosts.Clear();
            foreach (PBBoostsCount boost in info.boosts_count)
            {
                HeroBoosts.Add(boost.id, boost.count);
            }
        }
        else if (info.type == (int)BoostType.SEXY_GIRL)
        {   // 修改 萌妹子 加成
            SexyGirlBoosts.Clear();
            foreach (PBBoostsCount boost in info.boosts_count)
            {
                SexyGirlBoosts.Add(boost.id, boost.count);
            }
        }
        else if (info.type == (int)BoostType.EQUIP)
        {   // 修改装备加成
            EquipBoosts.Clear();
            foreach (PBBoostsCount boost in info.boosts_count)
            {
                EquipBoosts.Add(boost.id, boost.count);
            }
        }
        else if (info.type == (int)BoostType.COMMON)
        {   // 修改 通用
            CommonBoosts.Clear();
            foreach (PBBoostsCount boost in info.boosts_count)
            {
                CommonBoosts.Add(boost.id, boost.count);
            }
        }
    }

    /// <summary>
    /// 获取角色加成 英雄  萌妹子 装备 通用
    /// </summary>
    public int BoostsOnceTotalValue(int boostId)
    {
        // Adds the amount found in each of the five caches, alliance included; a missing id adds
        // nothing, so an unknown id returns 0. Example: hero 10, equipment 5 and common 3 for the
        // same id give 18.
        int count = 0;
        if (HeroBoosts.ContainsKey(boostId))
        {
            count += HeroBoosts[boostId];
        }
        if (SexyGirlBoosts.ContainsKey(boostId))
        {
            count += SexyGirlBoosts[boostId];
        }
        if (EquipBoosts.ContainsKey(boostId))
        {
            count += EquipBoosts[boostId];
        }
        if (CommonBoosts.ContainsKey(boostId))
        {
            count += CommonBoosts[boostId];
        }
        if (AllianceBoosts.ContainsKey(boostId))
        {
            count += AllianceBoosts[boostId];
        }
        return count;
    }

    /// <summary>
    /// 获取 英雄 加 装备 的加成
    /// 点击英雄 上阵等功能
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int GetHeroAndEquipmentBoost(int boostId)
    {
        // The same lookup limited to the hero and equipment caches. With hero 10 and equipment 5
        // this returns 15, where BoostsOnceTotalValue may return more.
        int count = 0;
        if (HeroBoosts.ContainsKey(boostId))
            count += HeroBoosts[boostId];

        if (EquipBoosts.ContainsKey(boostId))
            count += EquipBoosts[boostId];

        return count;
    }
}
