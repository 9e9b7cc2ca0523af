/*
 * Client-side carrier state built from server messages: owned carriers with their skills and
 * fitted planes, carrier pieces, claim counts, show-buy entries, gold-carrier timers, commander
 * skills and ship skins. Init methods clear and rebuild a collection; Update methods replace
 * entries by key. The other methods are queries that combine this state with tables to get HP,
 * power, fire power and quality-up eligibility. Update must run every frame, because repair times
 * and gold-carrier timers count down locally. CVSkillDic mirrors each carrier's skill list and is
 * refreshed wherever skills change.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 航母管理：拥有的航母（等级、经验、状态、技能、舰载机）、航母碎片、可领取的航母、
/// 金币航母的购买/升级倒计时、指挥官技能、皮肤；装备部分见CVMgr.Equip.cs
/// </summary>
public partial class CVMgr
{
	/// <summary>航母状态（CVState）：0 待命, 1 在编队中, 3 维修中, 4 外出, 5 集结（击毁：EnumCVState）</summary>
	public const int STATE_WAIT = (int)CVState.CS_NONE;
	public const int STATE_OUT = (int)CVState.ACRest;
	public const int STATE_CURE = (int)CVState.CS_RECOVERING;
	/// <summary>背包类型7：航母碎片</summary>
	public const int BAG_CV_PIECE = 7;
	/// <summary>突破护盾技能的技能类型（装备技能表SkillType）</summary>
	public const int BREAK_SHIELD_SKILL_TYPE = 5;

	/// <summary>金币航母：购买和升级的剩余秒数</summary>
	public class GoldCvStrctInfo
	{
		public long GoldBuyTime;
		public long GoldUpGradeTime;
		public bool IsBuy;
		public int BuyType;
		/// <summary>
		/// Incremented on every SetBuyAndUpTime call, so it counts the refreshes received.
		/// </summary>
		public int UpdataCount;
	}

	/// <summary>
	/// Sorted by SortCVList after Init and Add. CVInfoListUpdate alone does not re-sort it.
	/// </summary>
	private List<S2CAirCraftCarrier> _CVInfoList = new List<S2CAirCraftCarrier>();
	public List<S2CAirCraftCarrier> CVInfoList { get { return _CVInfoList; } }
	/// <summary>航母碎片：道具id -> 数量</summary>
	public Dictionary<int, int> CVPieceList = new Dictionary<int, int>();
	/// <summary>航母技能：produceId -> (技能id, 等级)</summary>
	public Dictionary<int, List<PBIntKeyValue>> CVSkillDic = new Dictionary<int, List<PBIntKeyValue>>();
	/// <summary>可领取的航母：infoId -> 数量</summary>
	private Dictionary<int, int> _CVReceive = new Dictionary<int, int>();
	/// <summary>指挥官技能：技能id -> 等级</summary>
	private Dictionary<int, int> _HeroSkills = new Dictionary<int, int>();
	private List<S2CAirCraftShowBuy> _ShowBuys = new List<S2CAirCraftShowBuy>();
	private Dictionary<int, S2CAirCraftCarrierProfile> _Profiles = new Dictionary<int, S2CAirCraftCarrierProfile>();
	public GoldCvStrctInfo GoldCvStrctInfoC = new GoldCvStrctInfo();
	/// <summary>
	/// Realtime of the last whole second that Update has consumed; 0 means the countdown has not
	/// started.
	/// </summary>
	private float _LastSecond;

	public S2CShipSkinInfo ShipSkinInfo;
	public S2CShipSkinUse CurShipSkinInfo;

	// 金币航母弹窗的状态（城外航母控件设置，打开窗口时读取）
	public bool IsPopWindow;
	public int nowID;
	public bool isUPdate;
	public bool isNewBuy;
	public float resTime;
	/// <summary>有航母被分解/删除，城外航母要重排</summary>
	public bool IsDeleteCV;
	public bool IsHaveResetShow;

	/// <summary>出征动画用的航母：第一艘航母的图像id</summary>
	public int SubACId
	{
		// Depends on sort order: index 0 is the highest-level carrier.
		get { return _CVInfoList.Count > 0 ? ExlField_CVData.GetCVImageID(_CVInfoList[0].infoId) : 0; }
	}

	#region 航母列表
	public void CVInfoListInit(S2CRoleAirCraftCarrier data)
	{
		_CVInfoList.Clear();
		CVSkillDic.Clear();
		if (data != null)
		{
			foreach (S2CAirCraftCarrier cv in data.airCraftCarrier)
			{
				_CVInfoList.Add(cv);
				// CVSkillDic stores a reference to the same list as cv.skill, so edits made to
				// cv.skill in place also show through it.
				CVSkillDic[cv.produceId] = cv.skill;
			}
		}
		SortCVList();
	}

	public void CVInfoListAdd(S2CAirCraftCarrier cv)
	{
		CVInfoListUpdate(cv);
		SortCVList();
	}

	public void CVInfoListDelete(S2CAirCraftCarrier cv)
	{
		DeleteCV(cv.produceId);
	}

	public void DeleteCV(int produceId)
	{
		_CVInfoList.RemoveAll(c => c.produceId == produceId);
		CVSkillDic.Remove(produceId);
		RemoveEquipOf(produceId);
		// The flag is only set here and is not reset in this class.
		IsDeleteCV = true;
	}

	/// <summary>整条替换（没有时加入）</summary>
	public void CVInfoListUpdate(S2CAirCraftCarrier cv)
	{
		// The whole object is replaced. Other code still holding the previous object keeps stale
		// values.
		int index = _CVInfoList.FindIndex(c => c.produceId == cv.produceId);
		if (index < 0)
		{
			_CVInfoList.Add(cv);
		}
		else
		{
			_CVInfoList[index] = cv;
		}
		CVSkillDic[cv.produceId] = cv.skill;
	}

	/// <summary>等级高的在前，同级按品质、再按生产顺序</summary>
	public void SortCVList()
	{
		// Example: levels 5 and 3 put 5 first. Two level-5 carriers with qualities 2 and 4 put 4
		// first. A full tie puts the lower produceId first.
		_CVInfoList.Sort((a, b) => a.level != b.level ? b.level.CompareTo(a.level)
			: a.colorQuality != b.colorQuality ? b.colorQuality.CompareTo(a.colorQuality) : a.produceId.CompareTo(b.produceId));
	}

	public S2CAirCraftCarrier GetCVInfoByProduceId(int produceId)
	{
		return _CVInfoList.Find(c => c.produceId == produceId);
	}

	/// <summary>按航母种类（infoId）取拥有的航母</summary>
	public S2CAirCraftCarrier GetCVInfo(int infoId)
	{
		// When several carriers of one kind are owned, returns the first in sort order.
		return _CVInfoList.Find(c => c.infoId == infoId);
	}

	public int GetCVInfoId(int produceId)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(produceId);
		return cv == null ? 0 : cv.infoId;
	}

	public bool GetCVIsExist(int infoId)
	{
		return GetCVInfo(infoId) != null;
	}

	/// <summary>拥有该种航母且等级不低于level</summary>
	public bool ContainAcAndLevel(int infoId, int level)
	{
		return _CVInfoList.Exists(c => c.infoId == infoId && c.level >= level);
	}

	/// <summary>限购组（逗号分隔的航母种类）里拥有的航母已达num艘</summary>
	public bool IfBeyond(string limitGroup, int num)
	{
		// Example: group "101,102" with num 2, owning one 101 and one 102, gives true. num 0
		// always gives false.
		List<string> group = new List<string>(limitGroup.Split(','));
		int count = 0;
		foreach (S2CAirCraftCarrier cv in _CVInfoList)
		{
			if (group.Contains(cv.infoId.ToString()))
			{
				count++;
			}
		}
		return num > 0 && count >= num;
	}

	public int GetCVStateByInfoId(int infoId)
	{
		S2CAirCraftCarrier cv = GetCVInfo(infoId);
		// -1 means the carrier kind is not owned.
		return cv == null ? -1 : cv.state;
	}

	public bool IsCVWait(int produceId)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(produceId);
		return cv != null && cv.state == STATE_WAIT;
	}

	public string GetStateLabelText(S2CAirCraftCarrier cv)
	{
		switch (cv.state)
		{
			case STATE_WAIT: return "待命";
			case STATE_OUT: return "编队中";
			case STATE_CURE: return "维修中";
			case (int)EnumCVState.ENUM_CV_DEAD: return "已击毁";
		}
		// Any other state, including 4 and 5, gets empty text.
		return string.Empty;
	}

	public Color GetStateLabelColor(S2CAirCraftCarrier cv)
	{
		switch (cv.state)
		{
			case STATE_WAIT: return Color.green;
			case (int)EnumCVState.ENUM_CV_DEAD: return Color.red;
		}
		// Every state except waiting and destroyed is shown yellow.
		return Color.yellow;
	}
	#endregion

	#region 航母更新
	public void CVExpUpdate(PBIntLongKeyValue data)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(data.key);
		if (cv != null)
		{
			cv.exp = data.value;
		}
	}

	public void CVLevelUpdate(PBIntKeyValue data)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(data.key);
		if (cv != null)
		{
			cv.level = data.value;
		}
	}

	public void CVSkillPointUpdate(PBIntKeyValue data)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(data.key);
		if (cv != null)
		{
			cv.skillPoint = data.value;
		}
	}

	/// <summary>arg1 航母produceId, arg2 技能id, arg3 技能等级</summary>
	public void CVSkillUpdate(PBArg3 data)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(data.arg1);
		if (cv == null)
		{
			return;
		}
		// Updates the level of an existing skill id, or appends a new one.
		PBIntKeyValue skill = cv.skill.Find(s => s.key == data.arg2);
		if (skill == null)
		{
			cv.skill.Add(new PBIntKeyValue { key = data.arg2, value = data.arg3 });
		}
		else
		{
			skill.value = data.arg3;
		}
		CVSkillDic[cv.produceId] = cv.skill;
	}

	/// <summary>技能重置：技能等级清零（点数由服务器的技能点更新返还）</summary>
	public void CVResetSkill(int produceId)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(produceId);
		if (cv != null)
		{
			// Cleared in place, so the CVSkillDic entry that shares this list is emptied as well.
			cv.skill.Clear();
			CVSkillDic[produceId] = cv.skill;
		}
	}

	public void CVStateUpdate(S2CAirCraftCarrierState data)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(data.produceId);
		if (cv != null)
		{
			cv.state = data.state;
			cv.currentHp = data.currentHp;
			cv.needTime = data.needTime;
		}
	}

	/// <summary>舰载机换位：放到格子上（飞机为空时清空该格）</summary>
	public void CVPlaneUpdate(S2CBattlePlaneArrange data)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(data.airCraftCarrierId);
		if (cv == null || data.info == null)
		{
			return;
		}
		// The grid's occupant is removed first and a plane is added back only when its plane_id is
		// positive, so an empty info clears the grid.
		cv.battlePlane.RemoveAll(p => p.gridId == data.info.gridId);
		if (data.info.info != null && data.info.info.plane_id > 0)
		{
			cv.battlePlane.Add(data.info);
		}
	}

	/// <summary>舰载机升级/升品后，航母上的那架飞机跟着更新</summary>
	public void CAAirChanged(PBPlaneInfo plane)
	{
		foreach (S2CAirCraftCarrier cv in _CVInfoList)
		{
			foreach (PBIntPlaneInfo grid in cv.battlePlane)
			{
				// Matched by plane produce_id, and replaced in every grid that holds that plane.
				if (grid.info != null && grid.info.produce_id == plane.produce_id)
				{
					grid.info = plane;
				}
			}
		}
	}

	/// <summary>航母所装装备的技能：装备的位置（key）与其 EquipmentSkill 的 id（value）</summary>
	public List<PBIntKeyValue> GetSkillIDbyCVProductID(int produceId)
	{
		return RoleAircraftCVEquipList.FindAll(e => e.produceId == produceId && ExlField_CVEquipment.GetSkillidById(e.itemId) > 0)
			.ConvertAll(e => new PBIntKeyValue { key = e.pos, value = ExlField_CVEquipment.GetSkillidById(e.itemId) });
	}

	/// <summary>航母的技能（CVSkillType 的 id 与等级）</summary>
	public List<PBIntKeyValue> GetCVSkillList(int produceId)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(produceId);
		return cv == null ? new List<PBIntKeyValue>() : cv.skill;
	}

	public int GetSkillLv(int produceId, int skillId)
	{
		PBIntKeyValue skill = GetCVSkillList(produceId).Find(s => s.key == skillId);
		return skill == null ? 0 : skill.value;
	}

	/// <summary>航母技能对某加成（RoleBoosts的id）的数值之和</summary>
	public int GetCVSkillAdd(int produceId, int bonusId)
	{
		int add = 0;
		foreach (PBIntKeyValue skill in GetCVSkillList(produceId))
		{
			ExlRow row = ExlDataMgr.CVSkillType.GetRowById(skill.key);
			// Skills below level 1, with no table row, or with a different bonus are skipped.
			if (skill.value < 1 || row == null || (int)row.GetRowField(ExlField_CVSkillType.BonusId) != bonusId)
			{
				continue;
			}
			string[] values = row.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
			if (values.Length >= skill.value)
			{
				// ValueId lists one value row per level, and level n uses entry n. Example:
				// "11,12,13" at level 2 adds row 12's bonus. Levels past the end of the list add
				// nothing.
				add += ExlField_CVSkillValue.GetBonusNumById(int.Parse(values[skill.value - 1]));
			}
		}
		return add;
	}
	#endregion

	#region 舰载机
	public bool HavePlaneOnAC(int formationId)
	{
		return _CVInfoList.Exists(c => c.formationId == formationId && c.battlePlane.Count > 0);
	}

	public bool NoAirInAC()
	{
		return !_CVInfoList.Exists(c => c.battlePlane.Count > 0);
	}

	public bool NoAirInFristAC()
	{
		// Looks only at the first carrier in sort order.
		return _CVInfoList.Count == 0 || _CVInfoList[0].battlePlane.Count == 0;
	}

	/// <summary>带着这架飞机的航母的指挥（可载飞机数）</summary>
	public int GetCommondByAirId(int planeProduceId)
	{
		foreach (S2CAirCraftCarrier cv in _CVInfoList)
		{
			if (cv.battlePlane.Exists(p => p.info != null && p.info.produce_id == planeProduceId))
			{
				// Returns the value for the first carrier found holding the plane.
				return ExlField_CVData.GetCommandRealValue(cv.infoId, cv.level);
			}
		}
		return 0;
	}
	#endregion

	#region 血量/战力
	/// <summary>基础血量加品质加成</summary>
	public int GetCVBaseHpByCvId(S2CAirCraftCarrier cv)
	{
		int qualityHp, qualityRatio;
		ExlField_CVQualityNew.GetCVQualityHpByCvId(cv.infoId, cv.colorQuality, out qualityHp, out qualityRatio);
		// The ratio is in ten-thousandths and the sum is widened to long before multiplying.
		// Example: base 1000 plus quality 200, ratio 500, gives 1200*10500/10000 = 1260.
		return (int)((long)(ExlField_CVData.GetHpRealValue(cv.infoId, cv.level) + qualityHp) * (10000 + qualityRatio) / 10000);
	}

	/// <summary>最大血量：基础、品质、技能、装备的数值相加，再乘各自的比例加成</summary>
	public int GetCVHpByCvId(S2CAirCraftCarrier cv)
	{
		if (cv == null)
		{
			// The result is never below 1, so the division in GetCurFirePower has a nonzero
			// divisor.
			return 1;
		}
		int qualityHp, qualityRatio, skillHp, skillRatio;
		ExlField_CVQualityNew.GetCVQualityHpByCvId(cv.infoId, cv.colorQuality, out qualityHp, out qualityRatio);
		ExlField_CVSkillType.GetCVSkillHpByCvId(cv.skill, out skillHp, out skillRatio);
		int equipHp = 0, equipRatio = 0;
		foreach (PBRoleAircraftCVEquip equip in RoleAircraftCVEquipList)
		{
			if (equip.produceId == cv.produceId)
			{
				equipHp += ExlField_CVEquipment.GetBoostAddHP(equip.itemId);
				equipRatio += ExlField_CVEquipment.GetBoostAddOnHP(equip.itemId);
			}
		}
		// All flat bonuses are summed before one combined ratio is applied. Example: base 5000,
		// quality 500, skill 300, equipment 200 give 6000; ratios 1000+500+0 give 6000*11500/10000
		// = 6900.
		long hp = (long)(ExlField_CVData.GetHpRealValue(cv.infoId, cv.level) + qualityHp + skillHp + equipHp) * (10000 + qualityRatio + skillRatio + equipRatio) / 10000;
		return hp < 1 ? 1 : (int)hp;
	}

	/// <summary>维修剩余秒数</summary>
	public float GetCureTimeById(int produceId)
	{
		S2CAirCraftCarrier cv = GetCVInfoByProduceId(produceId);
		// Only a carrier that is being repaired reports time; negative values become 0.
		return cv == null || cv.state != STATE_CURE ? 0f : Mathf.Max(0, cv.needTime);
	}

	/// <summary>航母战力：等级和品质的战力加上品质、装备的战力（编队无航母时为0）</summary>
	public int GetACPower(S2CAirCraftCarrier cv)
	{
		if (cv == null)
		{
			return 0;
		}
		int power = ExlField_CVLevel.GetACPower(cv.level, ExlField_CVData.GetQuality(cv.infoId)) + ExlField_CVQualityNew.GetQualityAddPower(cv.infoId, cv.colorQuality);
		foreach (PBRoleAircraftCVEquip equip in RoleAircraftCVEquipList)
		{
			if (equip.produceId == cv.produceId)
			{
				power += ExlField_CVEquipment.GetPowerById(equip.itemId);
			}
		}
		return power;
	}

	/// <summary>满血时的火力</summary>
	public float GetAllFirePower(S2CAirCraftCarrier cv)
	{
		return ExlField_CVLevel.GetFirePower(cv.level) + ExlField_CVQualityNew.GetFirePower(cv.infoId, cv.colorQuality);
	}

	/// <summary>当前火力：按当前血量的比例</summary>
	public float GetCurFirePower(S2CAirCraftCarrier cv)
	{
		// Example: full fire power 200 at 300 of 600 HP gives 100. Clamp01 caps HP above the
		// maximum at full power.
		return GetAllFirePower(cv) * Mathf.Clamp01((float)cv.currentHp / GetCVHpByCvId(cv));
	}
	#endregion

	#region 航母品质
	/// <summary>已是该航母的最高品质</summary>
	public bool JudgeQualityMaxLevel(int infoId, int colorQuality)
	{
		return ExlField_CVQualityNew.GetNextQualityRow(infoId, colorQuality) == null;
	}

	/// <summary>能升品：有下一品质，航母基地等级够，当前品质行的所需道具都够</summary>
	public bool JudgeCanUpQua(S2CAirCraftCarrier cv)
	{
		ExlRow cur = ExlField_CVQualityNew.GetQualityRow(cv.infoId, cv.colorQuality);
		int needLevel;
		// The needed base level is an out value required by the call; it is not used here.
		if (cur == null || JudgeQualityMaxLevel(cv.infoId, cv.colorQuality) || !JudgeBaseLevelLimitColorQuality(cv.colorQuality, out needLevel))
		{
			return false;
		}
		int[] ids = { ExlField_CVQualityNew.NeedItemID_1, ExlField_CVQualityNew.NeedItemID_2, ExlField_CVQualityNew.NeedItemID_3 };
		int[] nums = { ExlField_CVQualityNew.NeedItemNUM_1, ExlField_CVQualityNew.NeedItemNUM_2, ExlField_CVQualityNew.NeedItemNUM_3 };
		for (int i = 0; i < ids.Length; i++)
		{
			int id = (int)cur.GetRowField(ids[i]);
			// Only columns with a positive item id are checked.
			if (id > 0 && Game.ItemsMgr.ItemOwnCount(id) < (int)cur.GetRowField(nums[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>航母基地等级是否允许从该品质升品（LevelLimit表PromoteLevel）；不允许时needLevel为所需基地等级</summary>
	public bool JudgeBaseLevelLimitColorQuality(int colorQuality, out int needLevel)
	{
		needLevel = 0;
		for (int i = 0; i < ExlDataMgr.LevelLimit.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.LevelLimit.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_LevelLimit.Quality) == colorQuality)
			{
				needLevel = (int)row.GetRowField(ExlField_LevelLimit.PromoteLevel);
				// The first LevelLimit row for this quality decides. With no row, needLevel stays
				// 0 and the check always passes.
				break;
			}
		}
		return Game.CityMgr.BuildLevel(BuildingType.CVBase) >= needLevel;
	}
	#endregion

	#region 领取/碎片/购买显示
	public void CVReceiveInit(List<PBIntKeyValue> entry)
	{
		_CVReceive.Clear();
		foreach (PBIntKeyValue kv in entry)
		{
			// For duplicate keys, the last entry wins.
			_CVReceive[kv.key] = kv.value;
		}
	}

	public void CVReceiveUpdate(PBIntKeyValue kv)
	{
		_CVReceive[kv.key] = kv.value;
	}

	public int GetCVReceiveCount(int infoId)
	{
		int count;
		return _CVReceive.TryGetValue(infoId, out count) ? count : 0;
	}

	/// <summary>航母列表里有可领取的航母：金币一类（BuyWay 1，Button 0）领取次数未满 GetNum，基地等级够它的 BaseLevel（CVResearchList 的领取按钮）</summary>
	public bool CanReveice()
	{
		for (int i = 0; i < ExlDataMgr.CVData.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.CVData.GetRowByIndex(i);
			int getNum, baseLevel;
			// Rows count only if BuyWay is 1 and Button is "0", and if GetNum and the first
			// BaseLevel entry both parse. The claim count is looked up by the row's CVImageID.
			if ((int)row.GetRowField(ExlField_CVData.BuyWay) == 1 && row.GetRowField(ExlField_CVData.Button).ToString() == "0"
				&& int.TryParse(row.GetRowField(ExlField_CVData.GetNum).ToString(), out getNum)
				&& int.TryParse(row.GetRowField(ExlField_CVData.BaseLevel).ToString().Split(',')[0], out baseLevel)
				&& GetCVReceiveCount((int)row.GetRowField(ExlField_CVData.CVImageID)) < getNum && Game.CityMgr.BuildLevel(BuildingType.CVBase) >= baseLevel)
			{
				return true;
			}
		}
		return false;
	}

	public void CVPieceListInit(List<PBAllBags> bags)
	{
		CVPieceList.Clear();
		foreach (PBAllBags bag in bags)
		{
			// Only bags of type 7 hold carrier pieces; a later duplicate item id overwrites an
			// earlier one.
			if (bag.type != BAG_CV_PIECE)
			{
				continue;
			}
			foreach (PBItem item in bag.items)
			{
				CVPieceList[item.item_id] = item.num;
			}
		}
	}

	public void CVPieceListUpdate(S2CItemUpdate update)
	{
		if (update.type != BAG_CV_PIECE)
		{
			return;
		}
		// A count of zero or less removes the piece entry.
		if (update.num > 0)
		{
			CVPieceList[update.item_id] = update.num;
		}
		else
		{
			CVPieceList.Remove(update.item_id);
		}
	}

	public void CVShowBuyInit(List<S2CAirCraftShowBuy> buys)
	{
		// Copies the list, so later changes to the caller's list do not affect this one.
		_ShowBuys = new List<S2CAirCraftShowBuy>(buys);
	}

	public void CVShowBuyUpdate(S2CAirCraftShowBuy buy)
	{
		// Replaced by infoId, so each carrier kind has one entry.
		_ShowBuys.RemoveAll(b => b.airCraftInfoId == buy.airCraftInfoId);
		_ShowBuys.Add(buy);
	}

	/// <summary>首个展示购买的航母（还没有拥有的）</summary>
	public S2CAirCraftShowBuy GetCVShowBuyInfo()
	{
		// Returns null when every listed carrier is already owned.
		return _ShowBuys.Find(b => !GetCVIsExist(b.airCraftInfoId));
	}

	public bool IsShowCv(int infoId)
	{
		return _ShowBuys.Exists(b => b.airCraftInfoId == infoId && b.buyTime > 0);
	}

	public void CVProfile(S2CAirCraftCarrierProfile profile)
	{
		_Profiles[profile.produceId] = profile;
	}

	/// <summary>金币航母的购买/升级剩余时间</summary>
	public void SetBuyAndUpTime(S2CQualityInfo data)
	{
		GoldCvStrctInfoC.GoldBuyTime = data.buyTime;
		GoldCvStrctInfoC.GoldUpGradeTime = data.upTime;
		GoldCvStrctInfoC.IsBuy = data.isBuy == 1;
		GoldCvStrctInfoC.BuyType = data.buyType;
		GoldCvStrctInfoC.UpdataCount++;
		// Resetting the clock makes Update count down from the moment the server value arrived.
		_LastSecond = Time.realtimeSinceStartup;
	}

	public void ResetBuyCVTime(S2cResetBuyTime data)
	{
		GoldCvStrctInfoC.GoldBuyTime = data.buyTime;
		IsHaveResetShow = true;
		_LastSecond = Time.realtimeSinceStartup;
	}

	/// <summary>每秒把金币航母的倒计时和维修中航母的剩余时间减一</summary>
	public void Update()
	{
		// The first call only starts the clock.
		if (_LastSecond == 0f)
		{
			_LastSecond = Time.realtimeSinceStartup;
		}
		if (Time.realtimeSinceStartup - _LastSecond < 1f)
		{
			return;
		}
		int seconds = (int)(Time.realtimeSinceStartup - _LastSecond);
		// Only whole seconds are consumed and the fraction carries over. Example: last 10.0 and
		// now 12.7 give seconds 2, and last becomes 12.0.
		_LastSecond += seconds;
		foreach (S2CAirCraftCarrier cv in _CVInfoList)
		{
			// Only repairing carriers count down, and they stop at 0.
			if (cv.state == STATE_CURE && cv.needTime > 0)
			{
				cv.needTime = System.Math.Max(0, cv.needTime - seconds);
			}
		}
		if (GoldCvStrctInfoC.GoldBuyTime > 0)
		{
			GoldCvStrctInfoC.GoldBuyTime = System.Math.Max(0, GoldCvStrctInfoC.GoldBuyTime - seconds);
		}
		if (GoldCvStrctInfoC.GoldUpGradeTime > 0)
		{
			GoldCvStrctInfoC.GoldUpGradeTime = System.Math.Max(0, GoldCvStrctInfoC.GoldUpGradeTime - seconds);
		}
	}
	#endregion

	#region 指挥官技能
	public void HeroSkillLists(List<PBIntKeyValue> entry)
	{
		_HeroSkills.Clear();
		foreach (PBIntKeyValue kv in entry)
		{
			_HeroSkills[kv.key] = kv.value;
		}
	}

	public void HeroSkillUp(PBIntKeyValue kv)
	{
		_HeroSkills[kv.key] = kv.value;
	}

	public void HeroSkillReset()
	{
		_HeroSkills.Clear();
	}
	#endregion

	#region 皮肤
	public void ShipSkinInfoInit(S2CShipSkinInfo info)
	{
		ShipSkinInfo = info;
		// The in-use flag picks the current skin. If no skin is in use, CurShipSkinInfo keeps its
		// previous value.
		PBShipSkin inUse = info.shipSkins.Find(s => s.inUse == 1);
		if (inUse != null)
		{
			CurShipSkinInfo = new S2CShipSkinUse { currSkinInfo = inUse };
		}
	}

	public PBShipSkin getShipSkinInfo(int skinId)
	{
		return ShipSkinInfo == null ? null : ShipSkinInfo.shipSkins.Find(s => s.skinId == skinId);
	}

	void SetSkin(PBShipSkin skin)
	{
		if (ShipSkinInfo == null)
		{
			ShipSkinInfo = new S2CShipSkinInfo();
		}
		// Replaced by skinId, so each skin appears once.
		ShipSkinInfo.shipSkins.RemoveAll(s => s.skinId == skin.skinId);
		ShipSkinInfo.shipSkins.Add(skin);
	}

	public void ShipBuySkin(S2CShipSkinBuy msg)
	{
		SetSkin(msg.shipSkin);
	}

	public void ShipUseSkin(S2CShipSkinUse msg)
	{
		if (msg.prevSkinInfo != null)
		{
			// The previous skin is written before the current one, so if they share an id the
			// current skin wins.
			SetSkin(msg.prevSkinInfo);
		}
		SetSkin(msg.currSkinInfo);
		CurShipSkinInfo = msg;
	}

	/// <summary>看过了：数量记为已看</summary>
	public void ShipSkinReddot(int skinId)
	{
		PBShipSkin skin = getShipSkinInfo(skinId);
		if (skin != null)
		{
			// Setting befCount equal to count is what stops haveNewSkin reporting this skin.
			skin.befCount = skin.count;
		}
	}

	public bool HaveSkin(int skinId)
	{
		PBShipSkin skin = getShipSkinInfo(skinId);
		return skin != null && (skin.count > 0 || skin.active == 1);
	}

	public bool haveNewSkin()
	{
		return ShipSkinInfo != null && ShipSkinInfo.shipSkins.Exists(s => s.count > s.befCount);
	}

	/// <summary>同一类型的皮肤没有正在激活中的才能激活</summary>
	public bool canSkinActiveByType(int skinId)
	{
		int type = ExlField_ShipSkin.GetSkinType(skinId);
		// Only a different active skin of the same type blocks activation. With no skin info
		// loaded, the result is true.
		return ShipSkinInfo == null || !ShipSkinInfo.shipSkins.Exists(s => s.active == 1 && s.skinId != skinId && ExlField_ShipSkin.GetSkinType(s.skinId) == type);
	}
	#endregion
}
