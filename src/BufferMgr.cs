using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's timed boosts (buffs from used items): the list the server sends when entering the
/// game (Init) and each change it pushes (UpdateBuffer), keyed by boost id. A buff counts until
/// its end_time (server seconds); Update drops the ones that ran out.
/// </summary>
public class BufferMgr
{
	public static Dictionary<int, PBBoostsLimitCount> itemUserBuff = new Dictionary<int, PBBoostsLimitCount>();

	public List<PBBoostsLimitCount> BuffList = new List<PBBoostsLimitCount>();

	public void Init(List<PBBoostsLimitCount> boosts)
	{
		itemUserBuff.Clear();
		BuffList.Clear();
		for (int i = 0; i < boosts.Count; i++)
		{
			SetBuffer(boosts[i]);
		}
		Game.S2CBufferInit();
	}

	/// <summary>
	/// An end_time of 0 takes the buff away.
	/// </summary>
	public void UpdateBuffer(PBBoostsLimitCount boost)
	{
		SetBuffer(boost);
		Game.S2CBuffUpdate();
	}

	private void SetBuffer(PBBoostsLimitCount boost)
	{
		PBBoostsLimitCount old;
		if (itemUserBuff.TryGetValue(boost.id, out old))
		{
			BuffList.Remove(old);
			itemUserBuff.Remove(boost.id);
		}
		if (boost.end_time == 0)
		{
			return;
		}
		itemUserBuff[boost.id] = boost;
		BuffList.Add(boost);
	}

	public void Update()
	{
		long now = Game.GetServerTimeMilliseconds() / 1000L;
		bool changed = false;
		for (int i = BuffList.Count - 1; i >= 0; i--)
		{
			if (BuffList[i].end_time <= now)
			{
				itemUserBuff.Remove(BuffList[i].id);
				BuffList.RemoveAt(i);
				changed = true;
			}
		}
		if (changed)
		{
			Game.S2CBuffUpdate();
		}
	}

	public bool IsContainsBuff(BoostsEnum boostId)
	{
		PBBoostsLimitCount boost;
		return itemUserBuff.TryGetValue((int)boostId, out boost) && boost.end_time > Game.GetServerTimeMilliseconds() / 1000L;
	}

	/// <summary>
	/// The city cannot be attacked while its protection buff (OTHER_PEACE_TIME, the 58 that
	/// DockUI.IsCityInProtect and WorldResInfo read) lasts.
	/// </summary>
	public bool IsMyCityInProtect()
	{
		return IsContainsBuff(BoostsEnum.OTHER_PEACE_TIME);
	}

	/// <summary>
	/// The value the player's buffs add to a boost.
	/// </summary>
	public static int GetSumValueByID(int boostId)
	{
		PBBoostsLimitCount boost;
		if (itemUserBuff.TryGetValue(boostId, out boost))
		{
			return boost.count;
		}
		return 0;
	}

	/// <summary>
	/// Only buffs from used items (ITEM_USE) are kept here; other sources give null.
	/// </summary>
	public static PBBoostsLimitCount GetBufferByID(int boostId, BufferEnums type)
	{
		PBBoostsLimitCount boost;
		if (type == BufferEnums.ITEM_USE && itemUserBuff.TryGetValue(boostId, out boost))
		{
			return boost;
		}
		return null;
	}

	/// <summary>
	/// Whether the Buff table shows this boost in the buff list (IfShow of its row).
	/// </summary>
	public static bool GetIfShowByBoostsID(int boostId)
	{
		ExlData buff = ExlDataMgr.Buff;
		for (int i = 0; i < buff.GetRowCount(); i++)
		{
			ExlRow row = buff.GetRowByIndex(i);
			if ((int)row.GetRowField(ExlField_Buff.BoostsID) == boostId)
			{
				return (int)row.GetRowField(ExlField_Buff.IfShow) != 0;
			}
		}
		return false;
	}
}
