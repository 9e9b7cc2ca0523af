using System.Collections.Generic;
using net_pb;

/// <summary>
/// 功能开关: which modules (FunctionSwitchType) the server has switched on. S2CFunctionSwitch sends
/// module id → 1 (on) or 0 (off); a later message overrides the ids it names. A module the server
/// has not named is off, as a missing FunctionSwitch table row is.
/// </summary>
public class FunctionSwitchMgr
{
	private Dictionary<int, int> _FuncSwitchs = new Dictionary<int, int>();

	public void AddFuncSwitchs(S2CFunctionSwitch msg)
	{
		if (msg.funcSwitchs == null)
		{
			return;
		}
		foreach (PBIntKeyValue kv in msg.funcSwitchs.entry)
		{
			_FuncSwitchs[kv.key] = kv.value;
		}
	}

	public bool IsOpenModule(FunctionSwitchType type)
	{
		int value;
		return _FuncSwitchs.TryGetValue((int)type, out value) && value == 1;
	}

	/// <summary>联盟周卡（每日汇总礼包）是否开放</summary>
	public bool JudgeIfCanAllianceWeeklyCard()
	{
		return IsOpenModule(FunctionSwitchType.AllianceWeeklyCard);
	}

	/// <summary>航母分解是否开放</summary>
	public bool JudgeIfCanDecomposeAC()
	{
		return IsOpenModule(FunctionSwitchType.DecomposeAC);
	}

	/// <summary>航母装备是否开放</summary>
	public bool JudgeCVEquipmentFunction()
	{
		return IsOpenModule(FunctionSwitchType.CVEquipment);
	}

	/// <summary>飞机进化礼包是否开放</summary>
	public bool JudgeIfCanBuyAirEvolutionGift()
	{
		return IsOpenModule(FunctionSwitchType.AirEvolutionGift);
	}

	/// <summary>金币礼包是否开放 (the black market's gift, StoreMgr)</summary>
	public bool JudgeIfCanBuyGoldGift()
	{
		return IsOpenModule(FunctionSwitchType.ActivityGift);
	}
}
