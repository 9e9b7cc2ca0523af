/*
 * Reads the client role's current and extra resource amounts from the game singleton and returns
 * each as a non-negative long. Every Get method returns 0 when ClientRoleInfo is null and clamps
 * negative values to 0. The GetRule methods subtract the matching GetLimit value from the GetLocal
 * value and clamp again. For example, 500 local and 120 limit give 380, while 100 local and 150
 * limit give 0.
 */
using UnityEngine;

public class LocalResMgr
{
	public long OldUraniumNum;
	public long OldOilNum;
	public long OldElectricNum;
	
	public long OldGoldNum;
	public long OldChipNum;
	/// <summary>
	/// Returns ClientRoleInfo.oil. Each other GetLocal and GetLimit method repeats the same null
	/// check and clamp on a different field.
	/// </summary>
	public long GetLocalStone()    //爆石
	{
		long locNum;    //库存量
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = Singleton<Game>.Instance.ClientRoleInfo.oil;
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetLocalWood()    //木材
	{
		long locNum;    //库存量
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = Singleton<Game>.Instance.ClientRoleInfo.electric;
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetLocalSilver()    //银币
	{
		long locNum;    //库存量
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = Singleton<Game>.Instance.ClientRoleInfo.uranium;
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetLimitStone()    //爆石
	{
		long locNum;    //库存量
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = Singleton<Game>.Instance.ClientRoleInfo.oilExtra;
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetLimitWood()    //木材
	{
		long locNum;    //库存量
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = Singleton<Game>.Instance.ClientRoleInfo.electricExtra;
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetLimitSilver()    //银币
	{
		long locNum;    //库存量
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = Singleton<Game>.Instance.ClientRoleInfo.uraniumExtra;
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetRuleWood()		// 木头的采集总和
	{
		long locNum;    
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			// Both operands are already clamped at 0, but the difference can still go negative
			// when the limit is larger than the local amount; the check below turns that into 0.
			locNum = GetLocalWood() - GetLimitWood();
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetRuleStone()		// 爆石采集总和
	{
		long locNum;    
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = GetLocalStone() - GetLimitStone();
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
	
	public long GetRuleSilver()		// 银币采集总和
	{
		long locNum;    
		locNum = 0;
		if(Singleton<Game>.Instance.ClientRoleInfo != null)
		{
			locNum = GetLocalSilver() - GetLimitSilver();
		}
		
		if(locNum < 0)
		{
			locNum = 0;
		}
		
		return locNum;
	}
}
