/*
 * Looks up rows of the PromoteGift table by PromotePayID group and ID, and converts reward rows
 * into PBReward lists. Column indexes are resolved once in the static constructor, before any
 * member is used, and stay 0 if the table is null then. Every lookup scans the table in row order
 * and skips null rows. GetRewardByTypeAndId and GetCVInfoIdByTypeAndId both go through
 * GetRowByTypeAndId, so only the first row matching a group and ID is ever used.
 */
using System.Collections.Generic;

using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class ExlField_PromoteGift
{
		public static readonly int ID;
		public static readonly int PromotePayID;
		public static readonly int Gift;
		public static readonly int RewardType;
		public static readonly int RewardID_1;
		public static readonly int RewardNUM_1;
		public static readonly int RewardID_2;
		public static readonly int RewardNUM_2;
		public static readonly int RewardID_3;
		public static readonly int RewardNUM_3;
	
	

		static ExlField_PromoteGift ()
		{
				ExlData tableData = ExlDataMgr.PromoteGift;
				if (tableData != null) {
						tableData.GetFieldByName ("ID", out ID);
						tableData.GetFieldByName ("PromotePayID", out PromotePayID);
						tableData.GetFieldByName ("Gift", out Gift);
						tableData.GetFieldByName ("RewardType", out RewardType);
						tableData.GetFieldByName ("RewardID_1", out RewardID_1);
						tableData.GetFieldByName ("RewardNUM_1", out RewardNUM_1);
						tableData.GetFieldByName ("RewardID_2", out RewardID_2);
						tableData.GetFieldByName ("RewardNUM_2", out RewardNUM_2);
						tableData.GetFieldByName ("RewardID_3", out RewardID_3);
						tableData.GetFieldByName ("RewardNUM_3", out RewardNUM_3);
				}
		}
		
	
              /// <summary>
              /// Returns every row of one PromotePayID group in table order, or an empty list when
              /// the group has none.
              /// </summary>
              public static List<ExlRow> GetEntryListsByType( int promotePayId)
							{
							List<ExlRow> list=new List<ExlRow>();
								for (int i = 0; i < ExlDataMgr.PromoteGift.GetRowCount(); i++) {
									ExlRow row = ExlDataMgr.PromoteGift.GetRowByIndex (i);
									if(row==null){
									   continue;
									}
						  if(promotePayId==(int)row.GetRowField(PromotePayID)){
											list.Add(row);
										}
								}
							return list;
							}

							/// <summary>
							/// Returns the first row whose PromotePayID and ID both match, or null;
							/// a duplicate pair further down the table is never returned.
							/// </summary>
							public static ExlRow GetRowByTypeAndId(int promotePayId, int rewardId)
							{
								for (int i = 0; i < ExlDataMgr.PromoteGift.GetRowCount(); i++) {
								
									ExlRow row = ExlDataMgr.PromoteGift.GetRowByIndex (i);
									if(row==null){
										continue;
									}
									if(promotePayId==(int)row.GetRowField(PromotePayID)&&rewardId==(int)row.GetRowField(ID)){
										return row;
									}
								}
								return null;
							}
		
		
							/// <summary>
							/// Builds item rewards only for rows with RewardType 1. Each slot whose
							/// ID is neither 0 nor -1 adds one reward with arg1 = ID and arg2 =
							/// count. Example: slots (2001, 10), (2002, 1) and (0, 0) give two
							/// rewards. Any other type, or no matching row, gives an empty list.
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
						/// Returns RewardID_1 only for a RewardType 3 row with a filled slot; 0
						/// covers every other case, including no matching row.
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

}
