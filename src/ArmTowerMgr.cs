/*
 * Client-side state for the PVE tower: energy with a refill countdown, and the alliance's list of
 * PVE rally marches. RefreshTowerEnergy stores the energy values and, when energy is below
 * maximum, computes the seconds to the next refill from the last refresh time plus an interval
 * that depends on rank. Update, driven by an outside tick, counts this down and requests fresh
 * energy at zero. The rally list is replaced, updated one march at a time or cleared, each change
 * followed by Game.S2CGetPveRallyList, and GetCanJoinPVERallyNum counts the rallies the player can
 * still join.
 */
using System;
using System.Collections.Generic;
using net_pb;

	public class ArmTowerMgr
	
	{
		private int energy;
		private int allEnergy;
		private int EnergyLastTime;
		private float CountDown;
		private bool StartCountDown=false;
		
		List<PBMarchInfo> _PVERallyList=new List<PBMarchInfo>();
		public List<PBMarchInfo> PVERallyList
		{
			get{return _PVERallyList;}
			set
			{
				_PVERallyList=value;
			}
		}
		
		
		/// <summary>
		/// The interval is subtracted from a countdown held in seconds. StartCountDown is cleared
		/// before the request, so the request is sent once, on the first tick after the countdown
		/// reaches zero or below.
		/// </summary>
		public void Update(float interval)
		{
			if(StartCountDown)
			{
				if(CountDown>0)
				{
					CountDown-=interval;
				}
				else
				{
					StartCountDown=false;
					GameSendMsg.C2SGetArmTowerEnergy();
				}		
			}
		}
		
		public float GetCountDown()
		{
			return CountDown;
		}
		
		public int GetEnergy()
		{
			return energy;
		}
		
		public bool GetStartCountDown()
		{
			return StartCountDown;
		}

		/// <summary>
		/// Copies the server values into ClientRoleInfo, recalculates the countdown, then calls
		/// Game.C2CUpdateArmTower.
		/// </summary>
		public void RefreshTowerEnergy(S2CRefreshPveTower info)
		{
			Singleton<Game>.Instance.ClientRoleInfo.pve_tower_cur_energy = info.pve_tower_cur_energy;
			Singleton<Game>.Instance.ClientRoleInfo.pve_tower_max_energy = info.pve_tower_max_energy;
			Singleton<Game>.Instance.ClientRoleInfo.pve_tower_last_refresh_time = info.pve_tower_last_refresh_time;
			RefreshTowerEnergy(info.pve_tower_cur_energy,info.pve_tower_max_energy,info.pve_tower_last_refresh_time);
			Game.C2CUpdateArmTower();
		}

		public void RefreshTowerEnergy(int haveEnergy, int allEnengy, int lastTime)
		{
			energy=haveEnergy;
			allEnergy=allEnengy;
			EnergyLastTime=lastTime;
			// At or above maximum there is no countdown. Otherwise remaining = lastTime + interval
			// − server seconds. Example: 10000 + 600 − 10450 gives 150, so the countdown starts.
			// If the result is not positive, StartCountDown is not set to true here.
			if(energy>=allEnergy)
			{
				StartCountDown=false;
			}
			else
			{
				CountDown=lastTime+GetAddEnergyNeedTime()-Game.GetServerTimeMilliseconds()/1000L;
				if(CountDown>0)
				{
					StartCountDown=true;
				}
			}
		}

		/// <summary>
		/// Recalculates with the stored values, so a new rank picks up its own interval.
		/// </summary>
		public void RefreshTowerEnergyByRankChange()
		{
			RefreshTowerEnergy(energy,allEnergy,EnergyLastTime);
		}

		public int GetAllEnergy()
		{
			return allEnergy;
		}

		
		private int GetAddEnergyNeedTime()
		{
			int needTime=0;
			// The config holds one interval per rank, separated by '|' and read at index rank−1; a
			// rank of 0 or below uses the first entry and stops the countdown. The interval is
			// then divided by 1 + boost/10000. Example: "900|800|700" at rank 2 gives 800, and a
			// boost of 2500 gives 800 / 1.25 = 640.
			string timeArg=ExlField_GameConfig.GetArg2((int)GameConfigNames.pve_energy_lost_times);
			string[] timeList=timeArg.Split(new char[1]{'|'});
			
			int playRank=Game.AlliancesMgr.GetRankByRoleID(Singleton<Game>.Instance.ClientRoleInfo.role_id);
			
			int index=playRank-1;
			if(playRank>0&&index>=0)
			{
				needTime=int.Parse(timeList[index]);
			}
			else
			{
				needTime=int.Parse(timeList[0]);
				StartCountDown=false;
			}
			needTime=(int)(needTime/(1+Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BufferType.PveMonsterEnergyRefreshSpeed)/10000f));
			return needTime;
		}

		public void ClearPVERallyList()
		{
			// An empty list is left alone and sends no notification.
			if(_PVERallyList.Count>0)
			{
				_PVERallyList.Clear();
				Game.S2CGetPveRallyList();
			}
		}
		/// <summary>
		/// 联盟发动的PVE怪物活动
		/// </summary>
		/// <param name="infos"></param>
		public void IntiPVERallyList(S2CMarches infos)
		{
			// An empty reply leaves the current list unchanged and sends no notification.
			if(infos.marches.Count>0)
			{
				_PVERallyList.Clear();
				_PVERallyList.AddRange(infos.marches);

				Game.S2CGetPveRallyList();
			}
		}

		/// <summary>
		/// Ignores marches when the player has no alliance, when the march belongs to another
		/// alliance, or when it is not a pve_rally_monster march.
		/// </summary>
		public void UpdatePveRally(PBMarchInfo info)
		{
			if(!Game.AlliancesMgr.AllianceState)
			{
				return;
			}
			if(Game.AlliancesMgr.AllianceInfo.id!=info.originAllianceId)
			{
				return;
			}
			if(info.marchType!=(int)MarchType.pve_rally_monster)
			{
				return;
			}
	
			// A known march is removed and added back at the end only if it is in prepare or
			// rallyIdle state. A new march is added only in those states. Every march that passes
			// the filters ends in a notification.
			for(int i=0;i<_PVERallyList.Count;i++)
			{
				if(_PVERallyList[i].marchId==info.marchId)
				{
					//原本存在集合中，改变状态
					_PVERallyList.Remove(_PVERallyList[i]);
					if(info.state==(int)MarchStateType.prepare||
					   info.state==(int)MarchStateType.rallyIdle)
					{
						_PVERallyList.Add(info);
					}
					Game.S2CGetPveRallyList();
					return;
				}
			}
			//原本不存在,如是存储状态的则添加
			
			if(info.state==(int)MarchStateType.prepare||
			   info.state==(int)MarchStateType.rallyIdle)
			{
				_PVERallyList.Add(info);
			}
			Game.S2CGetPveRallyList();
		}

		/// <summary>
		/// Counts rallies in prepare state with a pirateId above 0. It skips the player's own
		/// rallies and any the checks below exclude. Example: one own rally, one in rallyIdle and
		/// one eligible rally in prepare give 1.
		/// </summary>
		public int GetCanJoinPVERallyNum()
		{
			int joinableCount=0;
			PBMarchInfo info=null;
			for(int i=0;i<_PVERallyList.Count;i++)
			{
				if(_PVERallyList[i].pirateId>0)
				{
					info=_PVERallyList[i];
					WorldUnit unit=World.TransformLandToUnit(info.target.x,info.target.y);

					if(Singleton<Game>.Instance.ClientRoleInfo.role_id==info.roleId
					   //已行进中，已处于进行战斗中
					   ||Game.MyMarchListMgr.GetBattleMarchByMarchType(info.target.x,info.target.y,(int)MarchType.pve_monster_attack)!=null
					   //已经行军中并是自己发起的
					   ||Game.MyMarchListMgr.GetByRallyID(info.rallyId)!=null
					   //是否有其他怪物在进攻
					   || Game.PirateMgr.GetCountDown(unit.x, unit.y) > 0.0f
					  )
					{
						continue;
					}
					if(info.state==(int)MarchStateType.prepare)
					{
						joinableCount=joinableCount+1;
					}
				}
			}
			return joinableCount;
		}
      
  
}
