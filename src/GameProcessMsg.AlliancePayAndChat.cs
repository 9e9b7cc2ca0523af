/*
 * Handles server messages for alliances, titles, VIP, the hospital, payments and promotions, hero
 * progress, the academy and chat. Most handlers turn the MessageStruct into a typed protocol
 * object with DeSerializeProtocol and pass it on to a manager reached through Game or
 * Singleton<Game>.Instance. Some first write a field of ClientRoleInfo, and some push a numbered
 * notice through MessageTotalMgr. Several handlers depend on order: they read a value before a
 * manager call replaces it, or save an old value that a later handler uses to compute a change.
 * S2CAllianceOptResp and PayRewardResp also send requests back through GameSendMsg.
 */
using net_pb;
using System;
using UnityEngine;

public partial class GameProcessMsg : IGameProcess_bw
{
    /// <summary>
    /// Every operation response goes to Game.S2CAllianceOptResp first. Only opt_type 2 and 120 get
    /// extra handling here; any other value stops after that call.
    /// </summary>
    public void S2CAllianceOptResp(MessageStruct message)
	{
		S2CAllianceOperate response = this.DeSerializeProtocol<S2CAllianceOperate>(message);
		Game.S2CAllianceOptResp(response);
		if (response.opt_type == 2)
		{
			// extend and extend1 are compared as exact strings. For example, extend "0" with
			// extend1 "1" pushes notice 48 with response.name, while extend "00" matches nothing.
			if (response.extend == "0" && response.extend1 == "1")
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(48, false, new object[]
				{
					response.name
				});
			}
		}
		else if (response.opt_type == 120)
		{
			if (response.extend == "1")
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(42, false, new object[]
				{
					response.name
				});
			}
			PBAllianceGift pBAllianceGift = null;
			// A gift is added only when it is present, its index is zero or more and its type is
			// positive, so a gift with type 0 is ignored.
			if (response.newGift != null && !response.newGift.Equals(pBAllianceGift) && response.newGift.index >= 0 && response.newGift.type > 0)
			{
				Game.AlliancesMgr.AddGift(response.newGift);
			}
			if (response.giftRewards != null && response.giftRewards.reward != null && response.giftRewards.reward != null)
			{
				// Each reward entry is checked on its own. An entry with type, arg1 or arg2 at
				// zero or below is skipped, and every passing entry sends its own request, so
				// three passing entries send three C2SItemUSe calls.
				for (int i = 0; i < response.giftRewards.reward.Count; i++)
				{
					if (response.giftRewards.reward[i].type > 0 && response.giftRewards.reward[i].arg1 > 0L && response.giftRewards.reward[i].arg2 > 0)
					{
						// arg1 is a long and is cast to int for the request; arg2 is passed
						// unchanged.
						GameSendMsg.C2SItemUSe((int)response.giftRewards.reward[i].arg1, response.giftRewards.reward[i].arg2);
					}
				}
			}
		}
	}

    public void S2CReinforceMax(MessageStruct message)
	{
		S2CPlayerMaxReinforces extend = this.DeSerializeProtocol<S2CPlayerMaxReinforces>(message);
		Game.S2CAllianceReinforceMax(extend);
	}

    public void S2CChangeRank(MessageStruct message)
	{
		S2CAllianceRankChangeList s2CAllianceRankChangeList = this.DeSerializeProtocol<S2CAllianceRankChangeList>(message);
		Game.AlliancesMgr.AllianceChangeRank(s2CAllianceRankChangeList.rank_change_list);
		// After the rank changes are applied, the application count is refreshed with 0 on every
		// rank change message.
		Game.AlliancesMgr.ApplianceCountUpdate(0);
	}

    public void S2CApplyResp(MessageStruct message)
	{
		PBPlayerInfo response = this.DeSerializeProtocol<PBPlayerInfo>(message);
		Game.AlliancesMgr.AllianceApplyResp(response);
	}

	public void S2CAllianceCommentAddResp(MessageStruct message)
	{
		PBAllianceComment comment = this.DeSerializeProtocol<PBAllianceComment>(message);
        Game.S2CACommentAddResp(comment);
	}

    public void S2CAllianceCommentListResp(MessageStruct message)
	{
		S2CAllianceCommentList s2CAllianceCommentList = this.DeSerializeProtocol<S2CAllianceCommentList>(message);
		Game.S2CAllianceCommentResp(s2CAllianceCommentList.comments);
	}

	public void S2CAllianceChangeDesc(MessageStruct message)
	{
		PBString pBString = this.DeSerializeProtocol<PBString>(message);
		// The description is applied before notice 73, which takes no arguments.
		Game.AlliancesMgr.AllianceChangeDesc(pBString.value);
		Singleton<MessageTotalMgr>.Instance.PushMessage(73, false, new object[0]);
	}

	public void S2CAlliancePostCommentSuccess(MessageStruct message)
	{
		PBAllianceComment lineMessage = this.DeSerializeProtocol<PBAllianceComment>(message);
		Game.S2CAlliancePostCommentSuccess(lineMessage);
	}

    public void S2CGetPlayerInfo(MessageStruct message)
	{
		S2CPlayerInfoList s2CPlayerInfoList = this.DeSerializeProtocol<S2CPlayerInfoList>(message);
		// The old list is emptied before the field is replaced, so any other holder of that same
		// list object also sees it empty. The field then refers to the players list from this
		// message.
		if (Game.AlliancesMgr.SendInvites.Count > 0)
		{
			Game.AlliancesMgr.SendInvites.Clear();
		}
		Game.AlliancesMgr.SendInvites = s2CPlayerInfoList.players;
		// Game is notified only once SendInvites holds the new players, and FriendMgr receives the
		// whole message for its search.
		Game.S2CGetPlayerInfo();
		Game.FriendMgr.SearchFriend(s2CPlayerInfoList);
	}

	public void S2COtherAllianceMemberInfo(MessageStruct message)
	{
		S2CAllianceMemberList userInfo = this.DeSerializeProtocol<S2CAllianceMemberList>(message);
		Game.S2COtherAllianceMemberInfo(userInfo);
	}

    public void S2COtherAllianceInfo(MessageStruct message)
	{
		PBAlliance alliance = this.DeSerializeProtocol<PBAlliance>(message);
		Game.S2COtherAllianceInfo(alliance);
	}

    public void S2COtherHeroInfo(MessageStruct message)
	{
		S2CHeroInfo extend = this.DeSerializeProtocol<S2CHeroInfo>(message);
		Game.S2COtherRoleHeroInfo(extend);
	}

    public void S2CSetTitle(MessageStruct message)
	{
		// LittleLoading.Close runs before the payload is read, so it runs even if deserializing
		// fails.
		LittleLoading.Close();
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.S2CSetTitleSuccess(pBInt.value);
	}

	public void S2CShowGetTitle(MessageStruct message)
	{
		LittleLoading.Close();
		S2CTitles temp = this.DeSerializeProtocol<S2CTitles>(message);
		// The same title data goes to MiracleMgr first and then to Game.
		Game.MiracleMgr.SetNameList(temp);
		Game.S2CGetTitleInfo(temp);
	}

    public void S2CShowOtherAttribute(MessageStruct message)
	{
		S2COtherAttbrInfo userInfo = this.DeSerializeProtocol<S2COtherAttbrInfo>(message);
		Game.S2COtherRoleDateInfo(userInfo);
	}

    public void S2CAllianceNoticeMember(MessageStruct message)
	{
		PBAllianceMember member = this.DeSerializeProtocol<PBAllianceMember>(message);
		Game.AlliancesMgr.AllianceNoticeMember(member);
		// The member change is applied before notice 50, which takes no arguments.
		Singleton<MessageTotalMgr>.Instance.PushMessage(50, false, new object[0]);
	}

    public void S2CAllianceLeave(MessageStruct message)
	{
		PBLong pBLong = this.DeSerializeProtocol<PBLong>(message);
		// The name is read before AllianceLeaver runs, because the check below reads
		// AllianceInfo.name again after the leave is applied, and the notice needs the earlier
		// value.
		string allianceName = Game.AlliancesMgr.AllianceInfo.name;
		Game.AlliancesMgr.AllianceLeaver(pBLong.value);
		// Notice 57 is pushed only when the name is null or empty after the leave, and it carries
		// the name saved beforehand.
		if (Game.AlliancesMgr.AllianceInfo.name == null || Game.AlliancesMgr.AllianceInfo.name == string.Empty)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(57, false, new object[]
			{
				allianceName
			});
		}
	}

    public void S2CAllianceDisMiss(MessageStruct message)
	{
		Game.AlliancesMgr.AllianceDisMiss();
	}

    public void S2CAllianceChangeLeaderSuccess(MessageStruct message)
	{
		S2CAllianceRankChangeList rankChangeList = this.DeSerializeProtocol<S2CAllianceRankChangeList>(message);
		// The rank changes are applied before the loop, so the member name lookup and the alliance
		// name below read the updated state.
		Game.AlliancesMgr.AllianceChangeLeader(rankChangeList);
		// Only the first entry with rank 5 is used, because the loop breaks after it. A list with
		// no rank 5 entry pushes no notice.
		foreach (S2CAllianceRankChange rankChange in rankChangeList.rank_change_list)
		{
			if (rankChange.rank == 5)
			{
				// If that entry is the local role, notice 59 takes the alliance name. Otherwise
				// notice 58 takes that member's name and the alliance name.
				if (rankChange.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(59, false, new object[]
					{
						Game.AlliancesMgr.AllianceInfo.name
					});
				}
				else
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(58, false, new object[]
					{
						Game.AlliancesMgr.GetAllianceMemberName(rankChange.role_id),
						Game.AlliancesMgr.AllianceInfo.name
					});
				}
				break;
			}
		}
	}

    public void S2CAllianceChangeRecruitSuccess(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		// The new state is stored before Game is told, so code that reads recruit_state sees it. A
		// value of 0 pushes notice 65, and any other value, such as 1, pushes 64.
		Game.AlliancesMgr.AllianceInfo.recruit_state = pBInt.value;
		Game.S2CAllianceChangeRecruitSuccess();
		if (pBInt.value == 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(65, false, new object[0]);
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(64, false, new object[0]);
		}
	}

    public void S2CAllianceKickMemberSuccess(MessageStruct message)
	{
		PBLong pBLong = this.DeSerializeProtocol<PBLong>(message);
		// The notice is built before AllianceKickMember is called with the same id, so the name
		// lookup runs on the member list as it stood before the kick. No notice is pushed when the
		// alliance name is null or empty.
		if (!string.IsNullOrEmpty(Game.AlliancesMgr.AllianceInfo.name))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(56, false, new object[]
			{
				Game.AlliancesMgr.GetAllianceMemberName(pBLong.value),
				Game.AlliancesMgr.AllianceInfo.name
			});
		}
		Game.AlliancesMgr.AllianceKickMember(pBLong.value);
	}

    public void S2CAllianceChangeNameSuccess(MessageStruct message)
	{
		PBStringKeyValue pBStringKeyValue = this.DeSerializeProtocol<PBStringKeyValue>(message);
		// The notice pairs the current alliance name with key before ChangeAllianceName receives
		// key and value, so its first argument is the name as it was before this message.
		if (Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name != null)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(66, false, new object[]
			{
				Game.AlliancesMgr.AllianceInfo.name,
				pBStringKeyValue.key
			});
		}
		Game.AlliancesMgr.ChangeAllianceName(pBStringKeyValue.key, pBStringKeyValue.value);
	}

    public void S2CAllianceChangeSymbolSuccess(MessageStruct message)
	{
		PBString pBString = this.DeSerializeProtocol<PBString>(message);
		Game.AlliancesMgr.ChangeAllianceSymbol(pBString.value);
		// The symbol is applied before notice 67, which takes no arguments.
		Singleton<MessageTotalMgr>.Instance.PushMessage(67, false, new object[0]);
	}

	public void S2CAllianceStoreBuyItem(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		int value = pBInt.value;
		Game.S2CAllianceStoreItemBuy(value);
	}

    public void S2CAllianceInit(MessageStruct message)
	{
		PBAlliance pBAlliance = this.DeSerializeProtocol<PBAlliance>(message);
		// Init, create and join messages all go through AllianceJoinOrCreate. Init pushes no
		// notice, create pushes 131 and join pushes 47, each with the alliance name.
		Game.AlliancesMgr.AllianceJoinOrCreate(pBAlliance);
	}

    public void S2CAllianceFirstReward(MessageStruct message)
	{
		S2CFirstEnterAlliance _S2CFirstEnterAlliance = this.DeSerializeProtocol<S2CFirstEnterAlliance>(message);
		// The first argument is the tag in brackets followed by the name; for example, tag ABC and
		// name Sea give "(ABC)Sea". The second argument is the reward text from RewardTools.
		Singleton<MessageTotalMgr>.Instance.PushMessage(96, false, new object[]
		{
			"(" + _S2CFirstEnterAlliance.alliance_tag + ")" + _S2CFirstEnterAlliance.alliance_name,
			RewardTools.GetRewardText(_S2CFirstEnterAlliance.reward)
		});
	}

    public void S2CAllianceCreateSuccess(MessageStruct message)
	{
		PBAlliance pBAlliance = this.DeSerializeProtocol<PBAlliance>(message);
		Game.AlliancesMgr.AllianceJoinOrCreate(pBAlliance);
		Singleton<MessageTotalMgr>.Instance.PushMessage(131, false, new object[]
		{
			pBAlliance.name
		});
	}

    public void S2CAllianceJoinSuccess(MessageStruct message)
	{
		PBAlliance pBAlliance = this.DeSerializeProtocol<PBAlliance>(message);
		Game.AlliancesMgr.AllianceJoinOrCreate(pBAlliance);
		Singleton<MessageTotalMgr>.Instance.PushMessage(47, false, new object[]
		{
			pBAlliance.name
		});
	}

    public void S2CGetAllianceList(MessageStruct message)
	{
		S2CAllianceList response = this.DeSerializeProtocol<S2CAllianceList>(message);
		Game.AlliancesMgr.GetAllianceList(response.allianceList);
	}

    public void S2CCheckAllianceName(MessageStruct message)
	{
	}

    public void S2CWound(MessageStruct message)
	{
		S2CTroop s2CTroop = this.DeSerializeProtocol<S2CTroop>(message);
		// The wound troop data is kept on ays_EnterGame and also handed to HospitalMgr, and
		// InitRepair runs after the hospital is set up.
		Singleton<Game>.Instance.ays_EnterGame.wound = s2CTroop;
		Game.HospitalMgr.Init(s2CTroop);
		Game.AlliancesMgr.InitRepair();
	}

    public void VIPLevel(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Singleton<Game>.Instance.IsVipUpdateByLogin = false;
		// OldVipLevel is saved before vip_level is overwritten, so the log call below receives the
		// level from before this message.
		Singleton<Game>.Instance.OldVipLevel = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
		Singleton<Game>.Instance.ClientRoleInfo.vip_level = pBInt.value;
		int i = -1;
		if (Singleton<Game>.Instance.IsVipUpdateByLogin)
		{
			i = 1;
		}
		else
		{
			i = 2;
		}
		// The point change is vip_point minus OldVipPoint, which VIPPoint saves. For example,
		// OldVipPoint 100 and vip_point 150 log 50. The figure comes from the last VIPPoint
		// message, not from this payload.
		LogManager.Instance.PushVIPLvLog(Singleton<Game>.Instance.OldVipLevel, Singleton<Game>.Instance.ClientRoleInfo.vip_point - Singleton<Game>.Instance.OldVipPoint, i);
		Game.S2CVIPLevel();
		Singleton<MessageTotalMgr>.Instance.PushMessage(1006, false, new object[]
		{
			pBInt.value
		});
		// The guide check for VIP level runs last, after the role data, Game and the notice are
		// updated.
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level, 0);
	}

    public void VIPPoint(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		// The previous points are kept in OldVipPoint before the overwrite, and VIPLevel uses them
		// to compute the point change it logs.
		Singleton<Game>.Instance.OldVipPoint = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
		Singleton<Game>.Instance.ClientRoleInfo.vip_point = pBInt.value;
		Game.S2CVIPPoint();
	}

    public void VIPTime(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		// Both VIPTime and VIPTimeEnd end in VIPMgr.VIPTime, but only VIPTime stores its payload
		// as vip_expire_time first.
		Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time = pBInt.value;
		Game.VIPMgr.VIPTime();
	}

    public void VIPTimeEnd(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.VIPMgr.VIPTime();
	}

    public void WouldCutDownTime(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		// The time is stored on the role before HospitalMgr is given that stored value.
		Singleton<Game>.Instance.ClientRoleInfo.shipcure_outtime = pBInt.value;
		Game.HospitalMgr.SetCutDownTime(Singleton<Game>.Instance.ClientRoleInfo.shipcure_outtime);
	}

    public void GetPVERallyList(MessageStruct message)
	{
		S2CMarches lmsg = this.DeSerializeProtocol<S2CMarches>(message);
		Game.ArmTowerMgr.IntiPVERallyList(lmsg);
	}

    public void UpdatePveRally(MessageStruct message)
	{
		PBMarchInfo lmsg = this.DeSerializeProtocol<PBMarchInfo>(message);
		Game.ArmTowerMgr.UpdatePveRally(lmsg);
	}

	public void Pay_total_charge_gold(MessageStruct message)
	{
	}

    public void Pay_Get_Charge_Activity_Resp(MessageStruct message)
	{
	}

    public void PayChestByLevelResp(MessageStruct message)
	{
		S2CGotPayChestList response = this.DeSerializeProtocol<S2CGotPayChestList>(message);
		// Each chest opens its own reward panel, in list order, before Game gets the full
		// response. An empty list opens no panel but still notifies Game.
		foreach (S2CGotPayChest chest in response.chests)
		{
			PayLevelUI.OpenRewardPanelList(chest);
		}
		Game.S2CPayChestByLevelResp(response);
	}

    public void PayRewardResp(MessageStruct message)
	{
		S2CGotChargeReward s2CGotChargeReward = this.DeSerializeProtocol<S2CGotChargeReward>(message);
		// goodsid is split on dots, and the second-to-last piece is parsed as an int. For
		// "a.b.250.x" that piece is 250, which passes the check below. A goodsid with fewer than
		// two pieces, or with a non-numeric piece there, throws before anything else runs.
		string[] array = s2CGotChargeReward.goodsid.Split(new char[]
		{
			'.'
		});
		int num = int.Parse(array[array.Length - 2]);
		// Only values above 200 open the panel, notify Game and request the new reward list; 200
		// or below does nothing further.
		if (num > 200)
		{
			PayRewardUI.OpenRewardPanel(s2CGotChargeReward.rewards, s2CGotChargeReward.gold, s2CGotChargeReward.box_type, s2CGotChargeReward.mailId, s2CGotChargeReward.goodsid, s2CGotChargeReward.goodsStartTime, s2CGotChargeReward.goodsEndTime, s2CGotChargeReward.goodsChannel, s2CGotChargeReward.goodsOs);
			Game.S2CPayRewardResp(s2CGotChargeReward);
			GameSendMsg.C2SGetPayRewardsNew();
		}
	}

    public void S2CMailForPopUp(MessageStruct message)
	{
		S2CMailForPopUp s2CMailForPopUp = this.DeSerializeProtocol<S2CMailForPopUp>(message);
		// Mail pop-ups reuse the pay reward panel with only the rewards and mail id filled in.
		// Gold, box type and both times are 0, the goods id is null, and channel and OS are -1.
		PayRewardUI.OpenRewardPanel(s2CMailForPopUp.rewards, 0, 0, s2CMailForPopUp.mailId, null, 0, 0, -1, -1);
	}

    public void GetPayThroughArg(MessageStruct message)
	{
		PBString pBString = this.DeSerializeProtocol<PBString>(message);
		Game.ThroughArgDelete(pBString.value.ToString());
	}

	public void GetChargeCountUpdate(MessageStruct message)
	{
		PBArg3List pBArg3List = this.DeSerializeProtocol<PBArg3List>(message);
		GameDebug.Log("=-=============GameProcessMsg GetChargeCountUpdate============");
		// GetChargeCountUpdate and GetRoleChargeCountUpdate pass the same PBArg3List type to the
		// same Game method; only this one writes a debug log first.
		Game.S2CchargeUpdateDelete(pBArg3List);
	}

    public void GetCanHelpList(MessageStruct message)
	{
		S2CGetCanHelpList msg = this.DeSerializeProtocol<S2CGetCanHelpList>(message);
		Game.S2CGetCanHelpList(msg);
	}

    public void chargeHelpFinish(MessageStruct message)
	{
		S2CChargeHelpFinsh s2CChargeHelpFinsh = this.DeSerializeProtocol<S2CChargeHelpFinsh>(message);
		Game.PayMsg.ChargeHelpFinish(s2CChargeHelpFinsh);
	}

	public void GetRoleChargeCountUpdate(MessageStruct message)
	{
		PBArg3List pBArg3List = this.DeSerializeProtocol<PBArg3List>(message);
		Game.S2CchargeUpdateDelete(pBArg3List);
	}

    public void GetFullScreenArg(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.OnFullScreenDelete(pBInt.value);
	}

    public void GetRewardCNDTimeInfoSingle(MessageStruct message)
	{
		PBIntKeyValue pBIntKeyValue = this.DeSerializeProtocol<PBIntKeyValue>(message);
		// A single key-value entry is queued in PayMsg, whereas GetRewardCNDTimeInfoALL passes the
		// full map straight to Game.
		Game.PayMsg.AddToQueue(pBIntKeyValue);
	}

    public void GetRewardCNDTimeInfoALL(MessageStruct message)
	{
		PBIntMap pBIntMap = this.DeSerializeProtocol<PBIntMap>(message);
		Game.S2CsetRewardCNDALL(pBIntMap.entry);
	}

    public void S2CPayRewardList(MessageStruct message)
	{
		S2CPayRewards msg = this.DeSerializeProtocol<S2CPayRewards>(message);
		Game.PayMsg.S2CPayRewardList(msg);
	}

    public void S2CPayRewardNewList(MessageStruct message)
	{
		S2CPayRewardsNew msg = this.DeSerializeProtocol<S2CPayRewardsNew>(message);
		Game.PayMsg.S2CPayRewardsNewList(msg);
	}

	public void S2CPayCheck(MessageStruct message)
	{
		PBIntKeyValue pBIntKeyValue = this.DeSerializeProtocol<PBIntKeyValue>(message);
		Game.S2CPayCheck(pBIntKeyValue);
	}

    public void S2CGetPayInfos(MessageStruct message)
	{
		S2CPayChannelGoodsList s2CPayChannelGoodsList = this.DeSerializeProtocol<S2CPayChannelGoodsList>(message);
		Game.PayMsg.InitChannelList(s2CPayChannelGoodsList);
	}

    public void S2CGetChannelOrder(MessageStruct message)
	{
		S2CPayChannelOrder msg = this.DeSerializeProtocol<S2CPayChannelOrder>(message);
		Game.S2CGetChannelOrder(msg);
	}

	public void S2CChargeLogPush(MessageStruct message)
	{
		S2CChargeLogPush s2CChargeLogPush = this.DeSerializeProtocol<S2CChargeLogPush>(message);
		// Only result 1 is reported to MonitorSDK, with the goods id, type and order id; any other
		// result stops here.
		if (s2CChargeLogPush.result == 1)
		{
			MonitorSDK.MonitorSDKManager.PaySuccessByProductId(s2CChargeLogPush.goodsId, s2CChargeLogPush.type, s2CChargeLogPush.orderId);
		}
	}

    public void S2CGetChannelPayInfo(MessageStruct message)
	{
		S2CPayChannelOrder s2CPayChannelOrder = this.DeSerializeProtocol<S2CPayChannelOrder>(message);
	}

	public void S2CMonthReward(MessageStruct message)
	{
		PBInts pBInts = this.DeSerializeProtocol<PBInts>(message);
		// The month, week and permanent reward handlers all read a PBInts payload and differ only
		// in the PayMsg method they call.
		Game.PayMsg.InitMonthReward(pBInts);
	}

    public void S2CWeekReward(MessageStruct message)
	{
		PBInts pBInts = this.DeSerializeProtocol<PBInts>(message);
		Game.PayMsg.InitWeekReward(pBInts);
	}

    public void S2CPerManentReward(MessageStruct message)
	{
		PBInts pBInts = this.DeSerializeProtocol<PBInts>(message);
		Game.PayMsg.InitPerManentReward(pBInts);
	}

    public void S2CPromotion(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.S2CPromotion(pBInt.value);
	}

    public void S2CShopPromotion(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.StoreMgr.InitPromotion(pBInt.value);
	}

    public void S2CZeroBuy(MessageStruct message)
	{
		S2CZeroBuyInfo response = this.DeSerializeProtocol<S2CZeroBuyInfo>(message);
		Game.ZeroGoldBuyMgr.InitZeroGoldBuyMgr(response);
	}

    public void GetBindInfo(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.OnBindAccountDelete(pBInt.value);
	}

    /// <summary>
    /// Each promote handler below reads one payload and forwards it, or one field of it, to a
    /// PayMsg method; none keeps state in this class.
    /// </summary>
    private void S2CPromotePay(MessageStruct message)
	{
		S2CPromotePay response = this.DeSerializeProtocol<S2CPromotePay>(message);
		Game.PayMsg.PromotePayList(response);
	}

    private void S2CPromotePayReward(MessageStruct message)
	{
		PBIntKeyValue pBIntKeyValue = this.DeSerializeProtocol<PBIntKeyValue>(message);
		Game.PayMsg.PromotePayGetReward(pBIntKeyValue);
	}

    private void S2CPromoteUpdate(MessageStruct message)
	{
		S2CPromotePayCond cond = this.DeSerializeProtocol<S2CPromotePayCond>(message);
		Game.PayMsg.PromotePayUpdate(cond);
	}

    private void S2CPromoteHaveReward(MessageStruct message)
	{
		PBIntKeyValue pBIntKeyValue = this.DeSerializeProtocol<PBIntKeyValue>(message);
		Game.PayMsg.PromotePayHaveReward(pBIntKeyValue);
	}

    private void S2CPromoteSelfCostRank(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.PayMsg.PromotePaySelfCostRank(pBInt.value);
	}

    private void S2CPromoteCostRankList(MessageStruct message)
	{
		S2CCommonRanking response = this.DeSerializeProtocol<S2CCommonRanking>(message);
		Game.PayMsg.PromotePayCostRankList(response);
	}

    private void S2CPromoteOverShowList(MessageStruct message)
	{
		S2COverShowPromotePays s2COverShowPromotePays = this.DeSerializeProtocol<S2COverShowPromotePays>(message);
		// Only the overShowPromotePay list is forwarded, not the message that wraps it.
		Game.PayMsg.PromotePayOverShowList(s2COverShowPromotePays.overShowPromotePay);
	}

    private void S2CPromoteOver(MessageStruct message)
	{
		S2CRemovePromotePay msg = this.DeSerializeProtocol<S2CRemovePromotePay>(message);
		Game.PayMsg.PromotePayRemove(msg);
	}

    private void S2CScoreActivityRank(MessageStruct message)
	{
		S2CIndexCommonRanking msg = this.DeSerializeProtocol<S2CIndexCommonRanking>(message);
		Game.S2CScoreActivityRank(msg);
	}

    private void S2CScoreActivityScore(MessageStruct message)
	{
		S2CScoreActivityScore msg = this.DeSerializeProtocol<S2CScoreActivityScore>(message);
		Game.S2CScoreActivityScore(msg);
	}

    private void S2CScoreActivityAllRank(MessageStruct message)
	{
		S2CCommonRanking msg = this.DeSerializeProtocol<S2CCommonRanking>(message);
		Game.S2CScoreActivityAllRank(msg);
	}

    public void S2CBindingAlliance(MessageStruct message)
	{
		S2CBindingAlliance response = this.DeSerializeProtocol<S2CBindingAlliance>(message);
		// Binding and alliance charge messages both go to AllianceChargeActivityMgr, each to its
		// own method.
		Game.AllianceChargeActivityMgr.BindingAlliance(response);
	}

    public void S2CPromotePayAllianceCharge(MessageStruct message)
	{
		S2CPromotePayAllianceCharge response = this.DeSerializeProtocol<S2CPromotePayAllianceCharge>(message);
		Game.AllianceChargeActivityMgr.AllianceChargeActivity(response);
	}

    public void S2CHeroLevelUpdate(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		// Level and experience are written to ClientRoleInfo before Game is told, so any code it
		// triggers reads the new value.
		Singleton<Game>.Instance.ClientRoleInfo.level = pBInt.value;
		Game.S2CHeroLevelUpdate();
	}

    public void S2CHeroExpUpdate(MessageStruct message)
	{
		PBLong pBLong = this.DeSerializeProtocol<PBLong>(message);
		Singleton<Game>.Instance.ClientRoleInfo.experience = pBLong.value;
		Game.S2CHeroExpUpdate();
	}

    public void S2CHeroSkillPointUpdate(MessageStruct message)
	{
		PBLong pBLong = this.DeSerializeProtocol<PBLong>(message);
		// The long payload is cast to int for skill_point, and no Game notification follows,
		// unlike level and experience.
		Singleton<Game>.Instance.ClientRoleInfo.skill_point = (int)pBLong.value;
	}

    public void S2CHeroSkillUpdate(MessageStruct message)
	{
		PBIntKeyValue pBIntKeyValue = this.DeSerializeProtocol<PBIntKeyValue>(message);
		// The skill change is applied through CVMgr first, and then notice 104 carries the key and
		// value.
		Game.CVMgr.HeroSkillUp(pBIntKeyValue);
		Singleton<MessageTotalMgr>.Instance.PushMessage(104, false, new object[]
		{
			pBIntKeyValue.key,
			pBIntKeyValue.value
		});
	}

    public void S2CHeroSkillReset(MessageStruct message)
	{
		// The reset message carries no payload; the reset runs before notice 110.
		Game.CVMgr.HeroSkillReset();
		Singleton<MessageTotalMgr>.Instance.PushMessage(110, false, new object[0]);
	}

    public void S2CAcademyUnlock(MessageStruct message)
	{
		PBInt pBInt = this.DeSerializeProtocol<PBInt>(message);
		Game.WarshipAcademyMgr.UnlockOne(pBInt.value);
	}

    public void S2CAcademySkillUpdate(MessageStruct message)
	{
		PBIntKeyValue pBIntKeyValue = this.DeSerializeProtocol<PBIntKeyValue>(message);
		Game.AcademyMgr.AcadmyUpdate(pBIntKeyValue);
	}

    public void S2CAcademySkillUpdateOk(MessageStruct message)
	{
		// The academy confirmation carries no payload and only calls AcademyUpdateOk.
		Game.AcademyMgr.AcademyUpdateOk();
	}

    public void S2CChatUpdate(MessageStruct message)
	{
		GameDebug.Log("收到聊天消息了");
		int functionId = 10001;
		PBChatMessage pBChatMessage = this.DeSerializeProtocol<PBChatMessage>(message);
		// The function flag 10001 decides how chat is routed. When it is off, every message is
		// shown at once.
		bool ifShowByID = Game.HideOrShowMgr.GetIfShowByID(functionId);
		if (!ifShowByID)
		{
			// On this path both ChatMgr and FriendMgr receive every message.
			Game.ChatMgr.ChatUpdate(pBChatMessage);
			Game.FriendMgr.ChatUpdate(pBChatMessage);
		}
		else if (!pBChatMessage.isfinsh && pBChatMessage.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			// With the flag on, a message from another role whose isfinsh is false is not shown
			// yet. It goes into ChatMgr.ChatCacheList, stamped with the current server time in
			// milliseconds.
			ChatCacheStruct chatCacheStruct = new ChatCacheStruct();
			chatCacheStruct.BeginTime = Game.GetServerTimeMilliseconds();
			chatCacheStruct.Message = pBChatMessage;
			Game.ChatMgr.ChatCacheList.Add(chatCacheStruct);
		}
		else
		{
			// Messages from the local role, and finished ones, skip the cache and go to both
			// managers at once.
			Game.ChatMgr.ChatUpdate(pBChatMessage);
			Game.FriendMgr.ChatUpdate(pBChatMessage);
		}
	}

    public void S2CAllianceChatUpdate(MessageStruct message)
	{
		PBChatRecord msg = this.DeSerializeProtocol<PBChatRecord>(message);
		Game.ChatMgr.AllianceChatUpdate(msg);
	}

	public void S2CChatRoomCreat(MessageStruct message)
	{
		S2CChatRoomInfo response = this.DeSerializeProtocol<S2CChatRoomInfo>(message);
		Game.ChatMgr.ChatRoomCreat(response);
	}

    public void S2CChatRoomInIt(MessageStruct message)
	{
		S2CChatRoom msg = this.DeSerializeProtocol<S2CChatRoom>(message);
		Game.ChatMgr.ChatRoomInIt(msg);
	}

    public void S2CChatRoomJoin(MessageStruct message)
	{
		S2CChatRoomInfo s2CChatRoomInfo = this.DeSerializeProtocol<S2CChatRoomInfo>(message);
		Game.ChatMgr.ChatRoomJoin(s2CChatRoomInfo);
	}

    public void S2CChatRoomQuit(MessageStruct message)
	{
		PBLong pBLong = this.DeSerializeProtocol<PBLong>(message);
		Game.ChatMgr.ChatRoomQuit(pBLong);
	}

    public void S2CChatRoomMember(MessageStruct message)
	{
		S2CChatRoomMember response = this.DeSerializeProtocol<S2CChatRoomMember>(message);
		Game.ChatMgr.ChatRoomMember(response);
	}

	public void S2CChatRoomRecord(MessageStruct message)
	{
		S2CChatRoomRecord response = this.DeSerializeProtocol<S2CChatRoomRecord>(message);
		Game.ChatMgr.ChatRoomRecord(response);
	}

    public void S2CChatRoomJoinNotice(MessageStruct message)
	{
		PBChatMember response = this.DeSerializeProtocol<PBChatMember>(message);
		Game.ChatMgr.ChatRoomJoinNotice(response);
	}

    public void S2CChatRoomDropNotice(MessageStruct message)
	{
		// Drop notices carry only a role id in a PBLong and are handled by the same ChatRoomQuit
		// call as a quit.
		PBLong response = this.DeSerializeProtocol<PBLong>(message);
		Game.ChatMgr.ChatRoomQuit(response);
	}

    public void S2CChatRoomBeOutNotice(MessageStruct message)
	{
		// Be-out notices take the same ChatRoomQuit path as quit and drop notices.
		PBLong response = this.DeSerializeProtocol<PBLong>(message);
		Game.ChatMgr.ChatRoomQuit(response);
	}

    public void S2CChatRoomUpDown(MessageStruct message)
	{
		S2CChatRoomMember response = this.DeSerializeProtocol<S2CChatRoomMember>(message);
		Game.ChatMgr.ChatRoomUpDown(response);
	}

    public void S2CChatRoomBeOut(MessageStruct message)
	{
		// Be-out, block and unblock responses all reuse ChatRoomUpDown with the member message,
		// the same path as S2CChatRoomUpDown.
		S2CChatRoomMember response = this.DeSerializeProtocol<S2CChatRoomMember>(message);
		Game.ChatMgr.ChatRoomUpDown(response);
	}

    public void S2CChatRoomBlockResp(MessageStruct message)
	{
		S2CChatRoomMember response = this.DeSerializeProtocol<S2CChatRoomMember>(message);
		Game.ChatMgr.ChatRoomUpDown(response);
	}

	public void S2CChatRoomUnBlockResp(MessageStruct message)
	{
		S2CChatRoomMember response = this.DeSerializeProtocol<S2CChatRoomMember>(message);
		Game.ChatMgr.ChatRoomUpDown(response);
	}

    public void S2CChatRoomWelcome(MessageStruct message)
	{
		Game.ChatMgr.ChatRoomWelcom();
	}

    public void S2CChatRoomWorldInit(MessageStruct message)
	{
		PBChatRecord msg = this.DeSerializeProtocol<PBChatRecord>(message);
		// World init reads a PBChatRecord, the same type as alliance chat, but passes it to
		// ChatRoomWelcomeInit.
		Game.ChatMgr.ChatRoomWelcomeInit(msg);
	}

    public void S2CFriendRecord(MessageStruct message)
	{
		S2CFriendRecord msg = this.DeSerializeProtocol<S2CFriendRecord>(message);
		// Friend chat history goes to ChatMgr rather than FriendMgr.
		Game.ChatMgr.FriendRecord(msg);
	}
}
