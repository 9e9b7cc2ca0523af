/*
 * Looks up rows of the PowerRankEventDetail table and turns them into reward lists, counts and
 * goal values. The static constructor runs once, before any member is used, and resolves each
 * column name to an index that the methods pass to GetRowField; if the table is null at that
 * moment, every index stays 0. The lookups scan the table in row order and skip null rows. The
 * reward and CV lookups both start from GetRowByTypeAndId, so a pair of group and ID resolves only
 * to the first matching row.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class ExlField_PowerRankDetail
{
		public static readonly int ID;
		public static readonly int SevenDayID;
		public static readonly int Goal;
		public static readonly int RewardType;
		public static readonly int RewardID_1;
		public static readonly int RewardNUM_1;
		public static readonly int RewardID_2;
		public static readonly int RewardNUM_2;
		public static readonly int RewardID_3;
		public static readonly int RewardNUM_3;

		static ExlField_PowerRankDetail ()
		{
				ExlData tableData = ExlDataMgr.PowerRankEventDetail;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("SevenDayID", out SevenDayID);
					tableData.GetFieldByName ("Goal", out Goal);
						// The reward type comes from the column named Type, not RewardType;
						// GetRewardByTypeAndId, GetCVInfoIdByTypeAndId and GetTypeCount all branch
						// on this value.
						tableData.GetFieldByName ("Type", out RewardType);
						tableData.GetFieldByName ("RewardID_1", out RewardID_1);
						tableData.GetFieldByName ("RewardNUM_1", out RewardNUM_1);
						tableData.GetFieldByName ("RewardID_2", out RewardID_2);
						tableData.GetFieldByName ("RewardNUM_2", out RewardNUM_2);
						tableData.GetFieldByName ("RewardID_3", out RewardID_3);
						tableData.GetFieldByName ("RewardNUM_3", out RewardNUM_3);
				}
		}
		
	
              /// <summary>
              /// Collects every row whose SevenDayID cell equals the argument, in table order, and
              /// returns an empty list, never null, when nothing matches.
              /// </summary>
              public static List<ExlRow> GetEntryListsByType( int promotePayId)
							{
							List<ExlRow> list=new List<ExlRow>();
								for (int i = 0; i < ExlDataMgr.PowerRankEventDetail.GetRowCount(); i++) {
									ExlRow row = ExlDataMgr.PowerRankEventDetail.GetRowByIndex (i);
									if(row==null){
									   continue;
									}
						  if(promotePayId==(int)row.GetRowField(SevenDayID)){
											list.Add(row);
										}
								}
							return list;
							}


							/// <summary>
							/// Returns the first row in table order whose SevenDayID group and ID
							/// both match, or null; with duplicate pairs, later rows are never
							/// reached.
							/// </summary>
							public static ExlRow GetRowByTypeAndId(int promotePayId, int rewardId)
							{
								for (int i = 0; i < ExlDataMgr.PowerRankEventDetail.GetRowCount(); i++) {
								
									ExlRow row = ExlDataMgr.PowerRankEventDetail.GetRowByIndex (i);
									if(row==null){
										continue;
									}
									if(promotePayId==(int)row.GetRowField(SevenDayID)&&rewardId==(int)row.GetRowField(ID)){
										return row;
									}
								}
								return null;
							}
		
		
							/// <summary>
							/// Only rows of type 1 yield rewards. Each of the three slots becomes
							/// an item reward with arg1 = item ID and arg2 = count, unless its ID
							/// is 0 or -1, which mark an empty slot. Example: IDs 1001, 0 and -1,
							/// with count 5 in slot 1, give one reward of item 1001 x5. No matching
							/// row, or another type, gives an empty list.
							/// </summary>
							public static List<PBReward> GetRewardByTypeAndId(int promotePayId, int rewardId)
							{
							List<PBReward> rewards = new List<PBReward>();
								ExlRow row  = GetRowByTypeAndId(promotePayId,rewardId);	       
								if(row!=null){
									int type = (int)row.GetRowField(RewardType);
									if(type==1){
											int rewardID1 = (int)row.GetRowField(RewardID_1);
											if(rewardID1 !=0 && rewardID1 !=-1)
											{
											 int rewardNum1 = (int)row.GetRowField(RewardNUM_1);
											 PBReward reward = new PBReward();
											 reward.type=(int)ERewardNew.REWARD_TYPE_ITEM;
											 reward.arg1 = rewardID1;
											 reward.arg2 = rewardNum1;
											 rewards.Add(reward);
											}
											int rewardID2 = (int)row.GetRowField(RewardID_2);
											if(rewardID2 !=0 && rewardID2 !=-1)
											{
											 int rewardNum2 = (int)row.GetRowField(RewardNUM_2); 
											 PBReward reward = new PBReward();
											 reward.type=(int)ERewardNew.REWARD_TYPE_ITEM;
											 reward.arg1 = rewardID2;
											 reward.arg2 = rewardNum2;
											 rewards.Add(reward);
											}
											int rewardID3 = (int)row.GetRowField(RewardID_3);
											if(rewardID3 !=0 && rewardID3 !=-1)
											{
											 int rewardNum3 = (int)row.GetRowField(RewardNUM_3);
											 PBReward reward = new PBReward();
											 reward.type=(int)ERewardNew.REWARD_TYPE_ITEM;
											 reward.arg1 = rewardID3;
											 reward.arg2 = rewardNum3;
											 rewards.Add(reward);
											}
									}
								}
								return rewards;
							}

					
				
						/// <summary>
						/// Returns RewardID_1 of a type-3 row. A result of 0 covers no row, another
						/// type and an empty slot (0 or -1), so callers cannot tell these cases
						/// apart.
						/// </summary>
						public static int GetCVInfoIdByTypeAndId(int promotePayId, int rewardId)
							{
								ExlRow row  = GetRowByTypeAndId(promotePayId,rewardId);

								if(row!=null){
									int type = (int)row.GetRowField(RewardType);
									if(type==3){
										int rewardID1 = (int)row.GetRowField(RewardID_1);
										if(rewardID1 !=0 && rewardID1 !=-1)
										{
											 return rewardID1;
										}
									}
								}
								return 0;
							}

						/// <summary>
						/// Counts the rows in this SevenDayID group whose type is 1, the same type
						/// that GetRewardByTypeAndId turns into rewards; 0 when there are none.
						/// </summary>
						public static int GetTypeCount(int promotePayId)
							{
								 int count = 0;
								for (int i = 0; i < ExlDataMgr.PowerRankEventDetail.GetRowCount(); i++) {
											ExlRow row = ExlDataMgr.PowerRankEventDetail.GetRowByIndex (i);
											if(row==null){
											   	continue;
											}
											int sevenDayId =(int)row.GetRowField(SevenDayID);
											int type=(int)row.GetRowField(RewardType);
													if(sevenDayId==promotePayId&&type==1){
														count++;
													}
								 }
								return count;
							}

				
								/// <summary>
								/// Returns the Goal of the row with this ID, parsed from its text
								/// with int.Parse, so a non-numeric cell throws FormatException. It
								/// returns 0 when no such row exists or the table has no rows,
								/// because the loop body then never assigns.
								/// </summary>
								public static int GetGoalById(int id)
									{
										int goal=0;
									for (int i = 0; i < ExlDataMgr.PowerRankEventDetail.GetRowCount(); i++) {
											ExlRow row = ExlDataMgr.PowerRankEventDetail.GetRowById(id);
											if(row==null){
												continue;
											}
											goal=int.Parse(row.GetRowField(Goal).ToString());
								}
										return goal;
									}

}
