/*
 * Carrier equipment state for the CVMgr partial class: bag items, items fitted to each carrier
 * slot, equipment skill cooldowns, and the places whose new-item dot has been dismissed. Server
 * updates come in through the Add, Update and Remove methods, each of which replaces any entry
 * with the same key, so duplicates never build up. Queries combine these lists with the
 * CVEquipment and EquipmentSkill tables to sum attributes, find the break-shield skill and decide
 * red dots. The carrier list they iterate, _CVInfoList, is shared with CVMgr.cs.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 航母装备：背包里的装备、装在航母上的装备（按位置）、装备技能的冷却、红点
/// </summary>
public partial class CVMgr
{
	/// <summary>背包里的航母装备（itemId, 数量, 是否新得）</summary>
	public List<PBRoleItemCVEquip> RoleItemCVEquipList = new List<PBRoleItemCVEquip>();
	/// <summary>装在航母上的装备（航母produceId, 位置, itemId）</summary>
	public List<PBRoleAircraftCVEquip> RoleAircraftCVEquipList = new List<PBRoleAircraftCVEquip>();
	/// <summary>航母装备技能的冷却（航母produceId, 技能类别, 冷却开始/结束秒）</summary>
	private List<PBRoleAircraftCVEquipSkill> _SkillList = new List<PBRoleAircraftCVEquipSkill>();
	/// <summary>装备界面正在看的航母</summary>
	public int CurCVEquipmentProductID;
	public bool isOpenRedDot;
	public bool isFirstOpenEquip;
	/// <summary>看过的装备位置（关掉该位置的新装备红点）</summary>
	private HashSet<int> _SeenPlaces = new HashSet<int>();

	public void AddRoleItemCVEquipList(PBRoleItemCVEquip equip)
	{
		// Add only delegates to Update, so adding an item that is already in the bag replaces it
		// instead of stacking.
		UpdateRoleItemCVEquipList(equip);
	}

	/// <summary>数量为0时移出背包</summary>
	public void UpdateRoleItemCVEquipList(PBRoleItemCVEquip equip)
	{
		// Example: item 5 in the bag with num 3. An update with num 0 removes it and does not add
		// it back; num 4 replaces the entry.
		RoleItemCVEquipList.RemoveAll(e => e.itemId == equip.itemId);
		if (equip.num > 0)
		{
			RoleItemCVEquipList.Add(equip);
			if (equip.isNew == 1)
			{
				// A newly flagged item reopens the new-item dot for its whole place by taking that
				// place out of the seen set.
				_SeenPlaces.Remove(ExlField_CVEquipment.GetPlaceById(equip.itemId));
			}
		}
	}

	public void AddRoleAircraftCVEquipList(PBRoleAircraftCVEquip equip)
	{
		UpdateRoleAircraftCVEquipList(equip);
	}

	/// <summary>一个航母的一个位置只装一件</summary>
	public void UpdateRoleAircraftCVEquipList(PBRoleAircraftCVEquip equip)
	{
		// The key is carrier produceId plus pos, so sending the same slot again overwrites what
		// was there.
		RoleAircraftCVEquipList.RemoveAll(e => e.produceId == equip.produceId && e.pos == equip.pos);
		RoleAircraftCVEquipList.Add(equip);
	}

	public void RemoveRoleAircraftCVEquipList(PBRoleAircraftCVEquip equip)
	{
		RoleAircraftCVEquipList.RemoveAll(e => e.produceId == equip.produceId && e.pos == equip.pos);
	}

	/// <summary>
	/// DeleteCV calls this to drop a removed carrier's fitted equipment and cooldowns. Bag items
	/// are left unchanged.
	/// </summary>
	void RemoveEquipOf(int produceId)
	{
		RoleAircraftCVEquipList.RemoveAll(e => e.produceId == produceId);
		_SkillList.RemoveAll(s => s.produceId == produceId);
	}

	public void AddRoleAircraftCVEquipSkillList(PBRoleAircraftCVEquipSkill skill)
	{
		UpdateRoleAircraftCVEquipSkillList(skill);
	}

	public void UpdateRoleAircraftCVEquipSkillList(PBRoleAircraftCVEquipSkill skill)
	{
		// Cooldowns are keyed by carrier plus skill category, so there is at most one entry per
		// pair.
		_SkillList.RemoveAll(s => s.produceId == skill.produceId && s.category == skill.category);
		_SkillList.Add(skill);
	}

	public int GetOwnEquipmentNum(int itemId)
	{
		PBRoleItemCVEquip equip = RoleItemCVEquipList.Find(e => e.itemId == itemId);
		return equip == null ? 0 : equip.num;
	}

	/// <summary>技能的剩余冷却秒数，0为可用</summary>
	public int GetEquipSkillCanUse(int produceId, int category)
	{
		PBRoleAircraftCVEquipSkill skill = _SkillList.Find(s => s.produceId == produceId && s.category == category);
		if (skill == null)
		{
			return 0;
		}
		// Server milliseconds are divided by 1000 to get the same seconds unit as cdEnd.
		long now = Game.GetServerTimeMilliseconds() / 1000;
		// Example: cdEnd 1000 with now 990 gives 10. With now 1005, the negative value is clamped
		// to 0.
		return (int)System.Math.Max(0, skill.cdEnd - now);
	}

	/// <summary>航母装着带技能的装备</summary>
	public bool haveEquipmentSkill(int produceId)
	{
		return RoleAircraftCVEquipList.Exists(e => e.produceId == produceId && ExlField_CVEquipment.GetSkillidById(e.itemId) > 0);
	}

	/// <summary>航母所装装备对某属性的数值之和（装备表的4个属性格）</summary>
	public int GetCVEquipAddByAttriID(int produceId, int attriId)
	{
		int add = 0;
		foreach (PBRoleAircraftCVEquip equip in RoleAircraftCVEquipList)
		{
			ExlRow row = equip.produceId == produceId ? ExlDataMgr.CVEquipment.GetRowById(equip.itemId) : null;
			if (row == null)
			{
				continue;
			}
			// These are the equipment row's four attribute/value column pairs. Every pair whose
			// attribute equals attriId adds its value, so one item can contribute more than once.
			int[,] cells = {
				{ ExlField_CVEquipment.Attribute_1, ExlField_CVEquipment.Value_1 }, { ExlField_CVEquipment.Attribute_2, ExlField_CVEquipment.Value_2 },
				{ ExlField_CVEquipment.Attribute_3, ExlField_CVEquipment.Value_3 }, { ExlField_CVEquipment.Attribute_4, ExlField_CVEquipment.Value_4 } };
			for (int i = 0; i < 4; i++)
			{
				if ((int)row.GetRowField(cells[i, 0]) == attriId)
				{
					add += (int)row.GetRowField(cells[i, 1]);
				}
			}
		}
		return add;
	}

	/// <summary>航母所装装备的附带效果（效果id）数值之和</summary>
	public int GetCVEquipSkillAdd(int produceId, int effectId)
	{
		int add = 0;
		foreach (PBRoleAircraftCVEquip equip in RoleAircraftCVEquipList)
		{
			if (equip.produceId != produceId)
			{
				continue;
			}
			// Effect values come from the fitted record sent by the server, not from the table.
			foreach (PBRoleAircraftCVEquipSkillEffect effect in equip.skillEffects)
			{
				if (effect.effectId == effectId)
				{
					add += effect.effectValue;
				}
			}
		}
		return add;
	}

	#region 突破护盾技能
	/// <summary>航母所装的突破护盾技能（装备技能表SkillType），没有时为0</summary>
	public int GetBreakShieldSkillByID(int produceId)
	{
		// Returns the skill of the first matching fitted item in list order, so list order decides
		// when several qualify.
		foreach (PBRoleAircraftCVEquip equip in RoleAircraftCVEquipList)
		{
			int skillId = ExlField_CVEquipment.GetSkillidById(equip.itemId);
			ExlRow row = equip.produceId == produceId && skillId > 0 ? ExlDataMgr.EquipmentSkill.GetRowById(skillId) : null;
			if (row != null && (int)row.GetRowField(ExlField_EquipmentSkill.SkillType) == BREAK_SHIELD_SKILL_TYPE)
			{
				return skillId;
			}
		}
		return 0;
	}

	public bool IsHaveBreakShieldSkill()
	{
		return _CVInfoList.Exists(c => GetBreakShieldSkillByID(c.produceId) > 0);
	}

	/// <summary>有突破护盾技能且不在冷却中</summary>
	public bool IsHaveEnableBreakShieldSkillByID(int produceId)
	{
		int skillId = GetBreakShieldSkillByID(produceId);
		// Finds the fitted item that carries skillId to get its skill category; the cooldown for
		// that category must be 0. The Find cannot come back null, because GetBreakShieldSkillByID
		// has just matched the same carrier and skill.
		return skillId > 0 && GetEquipSkillCanUse(produceId, ExlField_CVEquipment.GetSkillCategoryIdById(RoleAircraftCVEquipList.Find(
			e => e.produceId == produceId && ExlField_CVEquipment.GetSkillidById(e.itemId) == skillId).itemId)) == 0;
	}

	public bool IsHaveEnableBreakShieldSkill()
	{
		return _CVInfoList.Exists(c => IsHaveEnableBreakShieldSkillByID(c.produceId));
	}
	#endregion

	#region 红点
	/// <summary>该位置有没看过的新装备</summary>
	public bool EquipNewDotJudgment(int place)
	{
		// A place in the seen set shows no dot until an item flagged new for that place arrives
		// through UpdateRoleItemCVEquipList.
		return !_SeenPlaces.Contains(place) && RoleItemCVEquipList.Exists(e => e.isNew == 1 && ExlField_CVEquipment.GetPlaceById(e.itemId) == place);
	}

	public bool EquipNewDotJudgmentByItemID(int itemId)
	{
		PBRoleItemCVEquip equip = RoleItemCVEquipList.Find(e => e.itemId == itemId);
		return equip != null && equip.isNew == 1 && !_SeenPlaces.Contains(ExlField_CVEquipment.GetPlaceById(itemId));
	}

	public void CloseEquipRedDotByPlace(int place)
	{
		// Adding a place twice is harmless. It stays dismissed until a new item for that place
		// clears it.
		_SeenPlaces.Add(place);
	}

	/// <summary>航母这个位置空着，而背包里有这个位置的装备</summary>
	public bool EquipRedDotJudgmentByPlace(int produceId, int place)
	{
		// An occupied place never shows a dot, whatever is in the bag.
		if (RoleAircraftCVEquipList.Exists(e => e.produceId == produceId && ExlField_CVEquipment.GetPlaceById(e.itemId) == place))
		{
			return false;
		}
		// This check ignores the carrier's level; EquipRedDotJudgmentByPlaceInAllItem applies it.
		return RoleItemCVEquipList.Exists(e => e.num > 0 && ExlField_CVEquipment.GetPlaceById(e.itemId) == place);
	}

	/// <summary>背包里有这个位置、航母等级能装的装备</summary>
	public bool EquipRedDotJudgmentByPlaceInAllItem(int place, int cvLevel)
	{
		return RoleItemCVEquipList.Exists(e => e.num > 0 && ExlField_CVEquipment.GetPlaceById(e.itemId) == place && ExlField_CVEquipment.GetLevelById(e.itemId) <= cvLevel);
	}

	/// <summary>任一艘航母有可装的空位</summary>
	public bool EquipAllRedDot()
	{
		foreach (S2CAirCraftCarrier cv in _CVInfoList)
		{
			// Places 1 to 6 are checked. A dot needs both an empty slot and a bag item for that
			// place at or below the carrier's level.
			for (int place = 1; place <= 6; place++)
			{
				if (EquipRedDotJudgmentByPlace(cv.produceId, place) && EquipRedDotJudgmentByPlaceInAllItem(place, cv.level))
				{
					return true;
				}
			}
		}
		return false;
	}
	#endregion

	#region 品质底图
	/// <summary>
	/// These quality lookups only forward to the asset cache or the equipment table and read no
	/// CVMgr state.
	/// </summary>
	public string EquapQualityAttBgSpr(int quality)
	{
		return GameAssetCache.GetQualityBgItem(quality);
	}

	public string ShowQualityItemBackgroundSpr(int quality)
	{
		return GameAssetCache.GetQualityPath(quality);
	}

	public string ShowQualityAttBgSpr(int quality)
	{
		return GameAssetCache.GetQualityFrameTexture(quality);
	}

	public Color ShowQualgroundSpr(int quality)
	{
		return ExlField_CVEquipment.GetQualityEquipBgColor(quality);
	}
	#endregion
}
