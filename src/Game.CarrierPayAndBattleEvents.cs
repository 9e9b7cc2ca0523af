/*
 * Relays client events through the single shared Game instance: each public static method checks
 * whether the matching instance event on Singleton<Game>.instance has any subscribers and, if so,
 * invokes it with the arguments it was given. This lets code outside Game trigger events without
 * holding a Game reference. Subscribers must attach to that singleton instance, and they only hear
 * calls made after they attach. A few methods do more than relay: S2CGetPlane also closes the
 * plane UI and sends a follow-up request, CityDefenceInfo falls back to DefenceMgr when nobody
 * listens, S2C_PIRATE_CITY_REWARDS filters rewards before showing them, and IfInAuditService reads
 * role and config state instead of raising anything.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;
using LitJson;
using ProtoBuf;

public partial class Game : Singleton<Game>
{

    /// <summary>
    /// Raises S2CchargeUpdateAfterEvent only when at least one handler is attached, so calling it
    /// with no listeners does nothing. C# lets only the declaring class invoke an event, so outside
    /// code has to go through a static raiser like this one.
    /// </summary>
    public static void S2CchargeUpdateAfterDelete()
    {
        // The null check matters because invoking an event with no subscribers would throw a
        // NullReferenceException; every raiser in this class uses the same guard.
        if (Singleton<Game>.instance.S2CchargeUpdateAfterEvent != null)
        {
            Singleton<Game>.instance.S2CchargeUpdateAfterEvent();
        }
    }

    /// <summary>
    /// The default of 0 only applies to direct delegate calls; OnBindAccountDelete always passes
    /// isBind explicitly.
    /// </summary>
    public delegate void OnBindAccount(int isBind = 0);
    /// <summary>
    /// Instance event on the singleton: a handler added on any other Game object is never reached
    /// by the static raiser.
    /// </summary>
    public event OnBindAccount OnBindAccountEvent;
    /// <summary>
    /// Passes isBind to every handler unchanged; this method never applies the delegate's default
    /// value.
    /// </summary>
    public static void OnBindAccountDelete(int isBind)
    {
        if (Singleton<Game>.instance.OnBindAccountEvent != null)
        {
            Singleton<Game>.instance.OnBindAccountEvent(isBind);
        }
    }

    /// <summary>
    /// Parameterless notice: handlers must re-read any plane state they need, because no data comes
    /// with the call.
    /// </summary>
    public delegate void OnCVPlaneUpdate();
	public event OnCVPlaneUpdate CVPlaneUpdateEvent;
	public static void CVPlaneUpdate()
	{
		if (Singleton<Game>.instance.CVPlaneUpdateEvent != null)
		{
			Singleton<Game>.instance.CVPlaneUpdateEvent();
		}
	}

	/// <summary>
	/// Handlers receive only the integer infoId; looking up the record it refers to is left to
	/// them.
	/// </summary>
	public delegate void OnS2CCVReveice(int infoId);
	public event OnS2CCVReveice S2CCVReveiceEvent;
	public static void S2CCVReveice(int infoId)
	{
		if(Singleton<Game>.instance.S2CCVReveiceEvent!=null)
		{
			Singleton<Game>.instance.S2CCVReveiceEvent(infoId);
		}
	}

    /// <summary>
    /// Forwards a clicked item's ID to all listeners, so several panels can react to the same
    /// click.
    /// </summary>
    public delegate void OnItemClick(int itemID);
    public event OnItemClick onItemClickEvent;
    public static void ItemClick(int itemID)
    {
        if (Singleton<Game>.instance.onItemClickEvent != null)
        {
            Singleton<Game>.instance.onItemClickEvent(itemID);
        }
    }

    /// <summary>
    /// Takes the same S2CAirCraftCarrier payload type as OnS2CCVBuyAndUp, but it has its own
    /// subscriber list, so raising one does not notify the other.
    /// </summary>
    public delegate void OnUpdateFirePower(S2CAirCraftCarrier info);
    public event OnUpdateFirePower onUpdateFirePowerEvent;
    /// <summary>
    /// The same info object reference goes to every handler, so a handler that changes it changes
    /// what later handlers see.
    /// </summary>
    public static void UpdateFirePower(S2CAirCraftCarrier info)
    {
        if (Singleton<Game>.instance.onUpdateFirePowerEvent != null)
        {
            Singleton<Game>.instance.onUpdateFirePowerEvent(info);
        }
    }

	/// <summary>
	/// Carries no payload; handlers must look up the current buy or upgrade timing state
	/// themselves.
	/// </summary>
	public delegate void OnS2CCVBuyAndUpTime();
	public event OnS2CCVBuyAndUpTime S2CCVBuyAndUpTimeEvt;
	public static void S2CCVBuyAndUpTime()
	{
		if(Singleton<Game>.instance.S2CCVBuyAndUpTimeEvt!=null)
		{
			Singleton<Game>.instance.S2CCVBuyAndUpTimeEvt();
		}
	}

	/// <summary>
	/// Skin notices come in several shapes: init, use and reddot carry nothing, while buy carries a
	/// skinId and other-skin carries a full message.
	/// </summary>
	public delegate void OnShipSkinInit();
	public event OnShipSkinInit OnShipSkinInitEvt;
	public static void ShipSkinInit()
	{
		if(Singleton<Game>.instance.OnShipSkinInitEvt !=null)
		{
			Singleton<Game>.instance.OnShipSkinInitEvt();
		}
	}

	/// <summary>
	/// Handlers get the skinId as passed; the method does no range or existence check.
	/// </summary>
	public delegate void OnShipSkinBuy(int skinId);
	public event OnShipSkinBuy OnShipSkinBuyEvt;
	public static void ShipSkinBuy(int skinId)
	{
		if(Singleton<Game>.instance.OnShipSkinBuyEvt!=null)
		{
			Singleton<Game>.instance.OnShipSkinBuyEvt(skinId);
		}
	}

	public delegate void OnShipSkinUse();
	public event OnShipSkinUse OnShipSkinUseEvt;
	public static void ShipSkinUse()
	{
		if(Singleton<Game>.instance.OnShipSkinUseEvt!=null)
		{
			Singleton<Game>.instance.OnShipSkinUseEvt();
		}
	}

	public delegate void OnShipSkinReddot();
	public event OnShipSkinReddot OnShipSkinReddotEvt;
	public static void ShipSkinReddot()
	{
		if(Singleton<Game>.instance.OnShipSkinReddotEvt!=null)
		{
			Singleton<Game>.instance.OnShipSkinReddotEvt();
		}
	}

	/// <summary>
	/// Delivers an S2CShipSkinShow message whole, with no checks or changes on the way.
	/// </summary>
	public delegate void OnShipOtherSkin(S2CShipSkinShow other);
	public event OnShipOtherSkin OnShipOtherSkinEvt;
	public static void ShipOtherSkin(S2CShipSkinShow other)
	{
		if(Singleton<Game>.instance.OnShipOtherSkinEvt!=null)
		{
			Singleton<Game>.instance.OnShipOtherSkinEvt(other);
		}
	}

	public delegate void OnS2CCVShowBuy ();
	public event OnS2CCVShowBuy S2CCVShowBuyEvt;
	public static void S2CCVShowBuy()
	{
		if(Singleton<Game>.instance.S2CCVShowBuyEvt!=null)
		{
			Singleton<Game>.instance.S2CCVShowBuyEvt();
		}
	}

    /// <summary>
    /// The profile message is passed by reference to every handler without copying.
    /// </summary>
    public delegate void OnS2CCVProfile(S2CAirCraftCarrierProfile ays);
    public event OnS2CCVProfile OnS2CCVProfileEvt;
	public static void S2CCVProfile(S2CAirCraftCarrierProfile ays)
    {
		if (Singleton<Game>.instance.OnS2CCVProfileEvt != null)
        {
            Singleton<Game>.instance.OnS2CCVProfileEvt(ays);
        }
    }

	/// <summary>
	/// Forwards the carrier info after a buy or upgrade; see UpdateFirePower for another event with
	/// the same payload type.
	/// </summary>
	public delegate void OnS2CCVBuyAndUp(S2CAirCraftCarrier info);
	public event OnS2CCVBuyAndUp S2CCVBuyAndUpEvt;
	public static void S2CCVBuyAndUp(S2CAirCraftCarrier info)
	{
		if(Singleton<Game>.instance.S2CCVBuyAndUpEvt!=null)
		{
			Singleton<Game>.instance.S2CCVBuyAndUpEvt(info);
		}
	}

    /// <summary>
    /// GetPlane has no parameters even though S2CGetPlane receives a PBHavePlaneInfo; the message
    /// never reaches these handlers.
    /// </summary>
    public delegate void OnS2CGetPlane();
    public event OnS2CGetPlane GetPlane;

    /// <summary>
    /// Raises GetPlane and then, still only when GetPlane has subscribers, runs two follow-ups
    /// based on ClientRoleInfo.planeInfo.opt. With no subscribers, neither the UI close nor the
    /// request below happens. Because ays.info is read in that branch, ays must not be null
    /// whenever there are listeners.
    /// </summary>
    public static void S2CGetPlane(PBHavePlaneInfo ays)
    {

        if (Singleton<Game>.instance.GetPlane != null)
        {
            // Subscribers run before opt is read, so any change a handler makes to planeInfo.opt
            // affects both checks that follow.
            Singleton<Game>.instance.GetPlane();
            // Skips the UI step when no AirPlaneUI.CB exists or opt is 0.
            if (AirPlaneUI.CB != null && Game.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                // Tag values 0, 1 and 3 (and any negative value) pass this check; 2 and anything
                // above 3 leave the panel open.
                if (AirPlaneUI.CB.TagIn <= 1 || AirPlaneUI.CB.TagIn == 3)
                {
                    if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 1)//穿戴成功者就消失
                        AirPlaneUI.CB.Invoke("CloseAllUIPanel", 0.1f);
                }
            }

            // Does not depend on the UI branch above: with opt 1 and a non-null ays.info,
            // C2SGetPlane is sent even if no panel exists or TagIn is 2.
            if (ays.info != null && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 1)//穿戴成功者发飞机航速
            {
                GameSendMsg.C2SGetPlane();
            }
			else
			{
				
			}
        }
    }


    /// <summary>
    /// Forwards the changed PBPlaneInfo to listeners without updating any stored state itself.
    /// </summary>
    public delegate void OnS2CAirOnACChanged(PBPlaneInfo info);
    public event OnS2CAirOnACChanged AirOnACChanged;
    public static void S2CAirOnACChanged(PBPlaneInfo info)
    {
        if (Singleton<Game>.instance.AirOnACChanged != null)
        {
            Singleton<Game>.instance.AirOnACChanged(info);
        }
    }

    /// <summary>
    /// Returns true only when the channel is 4, a role is loaded, and the first four digits of
    /// role_id equal AuditServiceID; in every other case it returns false.
    /// </summary>
    public bool IfInAuditService()
    {
        if (GamePlayerConfig.ClientChannel == 4 && ClientRoleInfo != null)
        {
            // Takes the first four characters of the role_id text. An ID that prints as fewer than
            // four characters makes Substring throw. For a negative ID the minus sign counts as
            // one of the four, so -1234567 gives "-123".
            String RoleID_String = ClientRoleInfo.role_id.ToString().Substring(0, 4);
            // Int32.Parse turns those characters back into a number. Example: role_id 100012345
            // gives "1000", which becomes 1000.
            Int32 RoleID = Int32.Parse(RoleID_String);
            // In environment 2 this permanently overwrites the AuditServiceID field with 1000
            // before comparing, so later calls and other readers also see 1000. In other
            // environments the comparison uses whatever value the field already holds.
            if (GamePlayerConfig.ClientEnvironment == 2)
            {
                AuditServiceID = 1000;
            }
            // Continuing the example, a prefix of 1000 in environment 2 matches and returns true,
            // while 1001 falls through to false.
            if (RoleID == AuditServiceID)
            {
                return true;

            }
        }

        return false;
    }

    /// <summary>
    /// Handlers receive the carrier produce ID, skill ID and skill level as three separate
    /// integers, in that order.
    /// </summary>
    public delegate void OnCVSkillUpdate(int cvproduceId, int skillID, int skillLv);
    public event OnCVSkillUpdate CVSkillUpdateEvent;
    public static void CVSkillUpdate(int cvproduceId, int skillID, int skillLv)
    {
        if (Singleton<Game>.instance.CVSkillUpdateEvent != null)
        {
            Singleton<Game>.instance.CVSkillUpdateEvent(cvproduceId, skillID, skillLv);
        }
    }

    /// <summary>
    /// Delivers a PBIntKeyValue; what its key and value mean is up to the handlers.
    /// </summary>
    public delegate void OnCVSkillPointUpdate(PBIntKeyValue point);
    public event OnCVSkillPointUpdate CVSkillPointUpdateEvent;
    public static void CVSkillPointUpdate(PBIntKeyValue point)
    {
        if (Singleton<Game>.instance.CVSkillPointUpdateEvent != null)
        {
            Singleton<Game>.instance.CVSkillPointUpdateEvent(point);
        }
    }

    /// <summary>
    /// The event name is spelled CVSkilResetUpdateEvent, with one l, so subscribers must use that
    /// exact name.
    /// </summary>
    public delegate void OnCVSkillResetUpdate();
    public event OnCVSkillResetUpdate CVSkilResetUpdateEvent;
    public static void CVSkillResetUpdate()
    {
        if (Singleton<Game>.instance.CVSkilResetUpdateEvent != null)
        {
            Singleton<Game>.instance.CVSkilResetUpdateEvent();
        }
    }

    /// <summary>
    /// Shared parameterless delegate type: both CancelUpgradeEvt and RadarUnLockEvt use it.
    /// </summary>
    public delegate void OnClickCancelUpgradeD();
    public event OnClickCancelUpgradeD CancelUpgradeEvt;
    public static void OnCancelUpgradeEvt()
    {
        if (Singleton<Game>.instance.CancelUpgradeEvt != null)
        {
            Singleton<Game>.instance.CancelUpgradeEvt();
        }
    }
    /// <summary>
    /// Uses the cancel-upgrade delegate type, so any parameterless method fits, but its subscriber
    /// list is separate from CancelUpgradeEvt.
    /// </summary>
    public event OnClickCancelUpgradeD RadarUnLockEvt;
    public static void OnRadarUnLockEvt()
    {
        if (Singleton<Game>.instance.RadarUnLockEvt != null)
        {
            Singleton<Game>.instance.RadarUnLockEvt();
        }
    }


    /// <summary>
    /// Start and end are two separate events; this class does not make sure the end event follows
    /// the start event.
    /// </summary>
    public delegate void OnExlDataInitStart();
    public event OnExlDataInitStart ExlDataInitStartEvt;
    public static void OnExlDataInitStartEvt()
    {
        if (Singleton<Game>.instance.ExlDataInitStartEvt != null)
        {
            Singleton<Game>.instance.ExlDataInitStartEvt();
        }
    }
    /// <summary>
    /// The raiser passes no arguments, so handlers for this event take no parameters.
    /// </summary>
    public event OnExlDataInitEnd ExlDataInitEndEvt;
    public static void OnExlDataInitEndEvt()
    {
        if (Singleton<Game>.instance.ExlDataInitEndEvt != null)
        {
            Singleton<Game>.instance.ExlDataInitEndEvt();
        }
    }

    /// <summary>
    /// Passes the payId unchanged to every pay-activity listener.
    /// </summary>
    public delegate void OnUpdatePayActivity(int payId);
    public event OnUpdatePayActivity OnUpdatePayActivityEvt;
    public static void UpdatePayActivityEvent(int payId)
    {
        if (Singleton<Game>.instance.OnUpdatePayActivityEvt != null)
        {
            Singleton<Game>.instance.OnUpdatePayActivityEvt(payId);
        }
    }

    /// <summary>
    /// num goes to handlers as given; this method does not check or clamp it.
    /// </summary>
    public delegate void OnFullScreen(int num);
    public event OnFullScreen FullScreenEvt;
    public static void OnFullScreenDelete(int num)
    {
        if (Singleton<Game>.instance.FullScreenEvt != null)
        {
            Singleton<Game>.instance.FullScreenEvt(num);
        }
    }
    /// <summary>
    /// Parameterless notice that a pay reward changed; handlers must fetch the details themselves.
    /// </summary>
    public delegate void OnPayReward();
    public event OnPayReward OnPayRewardEvt;
    public static void S2COnPayReward()
    {
        if (Singleton<Game>.instance.OnPayRewardEvt != null)
        {
            Singleton<Game>.instance.OnPayRewardEvt();
        }
    }


    /// <summary>
    /// Carries no data; listeners re-read the month reward state on their own.
    /// </summary>
    public delegate void OnS2CMonthReward();
    public event OnS2CMonthReward OnS2CMonthRewardEvt;
    public static void S2CMonthReward()
    {
        if (Singleton<Game>.instance.OnS2CMonthRewardEvt != null)
        {
            Singleton<Game>.instance.OnS2CMonthRewardEvt();
        }
    }
    /// <summary>
    /// PromotePayNew raises OnPromoteEvt. OnPromotePayEvt further down is a different event with a
    /// payload.
    /// </summary>
    public delegate void OnPromotePay();
	public event OnPromotePay OnPromoteEvt;
	public static void PromotePayNew()
	{
		if(Singleton<Game>.instance.OnPromoteEvt!=null)
		{
			Singleton<Game>.instance.OnPromoteEvt();
		}
	}

    /// <summary>
    /// Forwards the seven-day power reward message as received.
    /// </summary>
    public delegate void OnPowerRankReward(PBPower7DaysReward powerRankReward);
    public event OnPowerRankReward OnPowerRankRewardEvt;
    public static void PowerRankReward(PBPower7DaysReward powerRankReward)
    {
        if (Singleton<Game>.instance.OnPowerRankRewardEvt != null)
        {
            Singleton<Game>.instance.OnPowerRankRewardEvt(powerRankReward);
        }
    }

    /// <summary>
    /// Separate from OnPromoteEvt: this one passes the full S2CPromotePay message to its own
    /// subscribers.
    /// </summary>
    public delegate void OnPromotePayUpdate(S2CPromotePay promotePay);
	public event OnPromotePayUpdate OnPromotePayEvt;
	public static void PromotePayUpdate(S2CPromotePay promotePay)
	{
		if(Singleton<Game>.instance.OnPromotePayEvt!=null)
		{
			Singleton<Game>.instance.OnPromotePayEvt(promotePay);
		}
	}

    /// <summary>
    /// Forwards the rebate goods message; the parameterless PayRebateEvent below is a separate
    /// notice with its own listeners.
    /// </summary>
    public delegate void OnPayRebateGoods(S2CPayRebateGoods goods);
    public event OnPayRebateGoods OnPayRebateGoodsEvt;
    public static void PayRebateGoods(S2CPayRebateGoods goods)
    {
        if (Singleton<Game>.instance.OnPayRebateGoodsEvt != null)
        {
            Singleton<Game>.instance.OnPayRebateGoodsEvt(goods);
        }
    }
    public delegate void OnPayRebateEvent();
    public event OnPayRebateEvent OnPayRebateEventCall;
    public static void PayRebateEvent()
    {
        if (Singleton<Game>.instance.OnPayRebateEventCall != null)
        {
            Singleton<Game>.instance.OnPayRebateEventCall();
        }
    }

    /// <summary>
    /// The three reward-update events below carry no payload and have independent subscriber lists.
    /// </summary>
    public delegate void OnHaveRewardUpdate();
    public event OnHaveRewardUpdate HaveRewardUpdateEvt;
    public static void HaveRewardUpdate()
    {
        if (Singleton<Game>.instance.HaveRewardUpdateEvt != null)
        {
            Singleton<Game>.instance.HaveRewardUpdateEvt();
        }
    }
    public delegate void OnHavePowerRankRewardUpdate();
    public event OnHavePowerRankRewardUpdate HavePowerRankRewardUpdateEvt;
    public static void HavePowerRankRewardUpdate()
    {
        if (Singleton<Game>.instance.HavePowerRankRewardUpdateEvt != null)
        {
            Singleton<Game>.instance.HavePowerRankRewardUpdateEvt();
        }
    }
    public delegate void OnHavePowerRankTargetUpdate();
    public event OnHavePowerRankTargetUpdate HavePowerRankTargetUpdateEvt;
    public static void HavePowerRankTargetUpdate()
    {
        if (Singleton<Game>.instance.HavePowerRankTargetUpdateEvt != null)
        {
            Singleton<Game>.instance.HavePowerRankTargetUpdateEvt();
        }
    }
    /// <summary>
    /// Passes the player's own rank as an integer; the list events that follow carry no data.
    /// </summary>
    public delegate void OnPromotePaySelfCostRank(int myrank);
    public event OnPromotePaySelfCostRank OnPromotePaySelfCostRankEvt;
    public static void PromotePaySelfCostRank(int myrank)
    {
        if (Singleton<Game>.instance.OnPromotePaySelfCostRankEvt != null)
        {
            Singleton<Game>.instance.OnPromotePaySelfCostRankEvt(myrank);
        }
    }
    public delegate void OnPromotePayCostRankList();
    public event OnPromotePayCostRankList OnPromotePayCostRankListEvt;
    public static void PromotePayCostRankList()
    {
        if (Singleton<Game>.instance.OnPromotePayCostRankListEvt != null)
        {
            Singleton<Game>.instance.OnPromotePayCostRankListEvt();
        }
    }

    public delegate void OnPromotePayPowerRankList();
    public event OnPromotePayPowerRankList OnPromotePayPowerRankListEvt;
    public static void PromotePayPowerRankList()
    {
        if (Singleton<Game>.instance.OnPromotePayPowerRankListEvt != null)
        {
            Singleton<Game>.instance.OnPromotePayPowerRankListEvt();
        }
    }
    /// <summary>
    /// Listeners re-read their localized text when this fires; nothing is passed to them.
    /// </summary>
    public delegate void OnChangeLanguage();
    public event OnChangeLanguage ChangeLanguageEvt;
    public static void OnChangeLanguageEvt()
    {
        if (Singleton<Game>.instance.ChangeLanguageEvt != null)
        {
            Singleton<Game>.instance.ChangeLanguageEvt();
        }
    }
    /// <summary>
    /// The reward list reference is shared across all handlers, so a handler that removes entries
    /// changes what later handlers receive.
    /// </summary>
    public delegate void OnS2CUseExchange(List<net_pb.PBReward> ays);
    public event OnS2CUseExchange UseExchangeEvent;
    public static void S2CUseExchange(List<net_pb.PBReward> ays)
    {
        if (Singleton<Game>.instance.UseExchangeEvent != null)
        {
            Singleton<Game>.instance.UseExchangeEvent(ays);
        }
    }

    /// <summary>
    /// Delivers the server list message as received.
    /// </summary>
    public delegate void OnS2CGetServer(net_pb.S2CServerList list);
    public event OnS2CGetServer OnS2CGetServerEvent;
    public static void S2CGetServerList(net_pb.S2CServerList list)
    {
        if (Singleton<Game>.instance.OnS2CGetServerEvent != null)
        {
            Singleton<Game>.instance.OnS2CGetServerEvent(list);
        }
    }

    /// <summary>
    /// Forwards a key and value pair for the wonder score without interpreting it.
    /// </summary>
    public delegate void OnS2CWONDER_SEE_SCORE(net_pb.PBIntKeyValue info);
    public event OnS2CWONDER_SEE_SCORE S2CWONDER_SEE_SCORE_Event;
    public static void S2CWONDER_SEE_SCORE(net_pb.PBIntKeyValue info)
    {
        if (Singleton<Game>.instance.S2CWONDER_SEE_SCORE_Event != null)
        {
            Singleton<Game>.instance.S2CWONDER_SEE_SCORE_Event(info);
        }
    }


    /// <summary>
    /// Shows battle rewards directly and raises no event. It removes every reward whose type is 2,
    /// 3 or 4, and does so in place, so the caller's list is changed too. A null message or a null
    /// reward list is ignored.
    /// </summary>
    public static void S2C_PIRATE_CITY_REWARDS(net_pb.PBRewardList pbRewardList)
    {
        if (pbRewardList != null && pbRewardList.reward != null)
        {
            // RemoveAll tests each entry once. Example: entries with types 1, 3 and 5 leave types
            // 1 and 5.
            pbRewardList.reward.RemoveAll((e) =>
            {
                return e.type >= 2 && e.type <= 4;
            });

            // If filtering left nothing, returns without showing a reward display; Count cannot be
            // negative, so this is the empty case.
            if (pbRewardList.reward.Count <= 0)
            {
                return;
            }
            // Receives the same message object, now holding only the rewards that passed the
            // filter.
            Global.Instance.ShowRewardForBattle(pbRewardList);
        }
    }


    /// <summary>
    /// The account bind and unbind events below have one-line raisers with the same no-subscriber
    /// guard.
    /// </summary>
    public delegate void OnS2CAccountUnbind();
    public event OnS2CAccountUnbind OnS2CAccountUnbindEvent;                   //账号解绑
    public static void S2CAccountUnbind()
    {
        if (Singleton<Game>.instance.OnS2CAccountUnbindEvent != null)
            Singleton<Game>.instance.OnS2CAccountUnbindEvent();
    }

    public delegate void OnS2CAccountBind();
    public event OnS2CAccountBind OnS2CAccountBindEvent;                        //账号绑定
    public static void S2CAccountBind()
    {
        if (Singleton<Game>.instance.OnS2CAccountBindEvent != null)
            Singleton<Game>.instance.OnS2CAccountBindEvent();
    }

    public delegate void OnS2CAccountBindName();
    public event OnS2CAccountBindName OnS2CAccountBindNameEvent;                //切换账号发送昵称
    public static void S2CAccountBindName()
    {
        if (Singleton<Game>.instance.OnS2CAccountBindNameEvent != null)
            Singleton<Game>.instance.OnS2CAccountBindNameEvent();
    }

    /// <summary>
    /// Passes the whole S2CAccountChange message to the handlers.
    /// </summary>
    public delegate void OnS2CAccountSwitch(S2CAccountChange info);
    public event OnS2CAccountSwitch OnS2CAccountSwitchEvent;                    //切换账号
    public static void S2CAccountSwitch(S2CAccountChange info)
    {
        if (Singleton<Game>.instance.OnS2CAccountSwitchEvent != null)
            Singleton<Game>.instance.OnS2CAccountSwitchEvent(info);
    }

    public delegate void OnS2CAccountBindType(int type);
    /// <summary>
    /// The type code goes to the handlers untouched; this method does not check it against the
    /// values its comment lists.
    /// </summary>
    public event OnS2CAccountBindType OnS2CAccountBindTypeEvent;                //返回账号绑定 1-绑定 2-解绑
    public static void S2CAccountBindType(int type)
    {
        if (Singleton<Game>.instance.OnS2CAccountBindTypeEvent != null)
            Singleton<Game>.instance.OnS2CAccountBindTypeEvent(type);
    }

    public delegate void OnS2CAccountUnBindType(int type);
    /// <summary>
    /// Uses the same code convention as the bind-type event but reaches a separate list of
    /// subscribers.
    /// </summary>
    public event OnS2CAccountUnBindType OnS2CAccountUnBindTypeEvent;            //返回账号解绑 1-绑定 2-解绑
    public static void S2CAccountUnBindType(int type)
    {
        if (Singleton<Game>.instance.OnS2CAccountUnBindTypeEvent != null)
            Singleton<Game>.instance.OnS2CAccountUnBindTypeEvent(type);
    }


    /// <summary>
    /// The parameter is spelled platfrom; it is passed through as an integer without checks.
    /// </summary>
    public delegate void OnS2CAccountNewGame(int platfrom);
    public event OnS2CAccountNewGame OnS2CAccountNewGameEvent;                  //返回进入新游戏
    public static void S2CAccountNewGame(int platfrom)
    {
        if (Singleton<Game>.instance.OnS2CAccountNewGameEvent != null)
            Singleton<Game>.instance.OnS2CAccountNewGameEvent(platfrom);
    }

    /// <summary>
    /// Forwards the translation message as received.
    /// </summary>
    public delegate void OnS2CTranslationText(net_pb.S2CTranslateText translationText);
    public event OnS2CTranslationText OnS2CTranslationTextEvent;                  //返回翻译
    public static void S2CTranslationText(net_pb.S2CTranslateText translationText)
    {
        if (Singleton<Game>.instance.OnS2CTranslationTextEvent != null)
            Singleton<Game>.instance.OnS2CTranslationTextEvent(translationText);
    }


    /// <summary>
    /// The country code string goes to handlers unchanged; the method does not check for null or
    /// empty values.
    /// </summary>
    public delegate void OnChangeCountryFlag(string newCountryCode);
    public event OnChangeCountryFlag OnChangeCountryFlagEvent;                  //返回设置国籍的消息
    public static void s2cChangeCountryFlag(string newCountryCode)
    {
        if (Singleton<Game>.instance.OnChangeCountryFlagEvent != null)
            Singleton<Game>.instance.OnChangeCountryFlagEvent(newCountryCode);
    }


    /// <summary>
    /// The auth string is only relayed to handlers; this class neither stores nor logs it.
    /// </summary>
    public delegate void OnS2CGetUploadAuth(String auth);
    public event OnS2CGetUploadAuth OnS2CGetUploadAuthEvent;                  //返回获取上传的认证token数据
    public static void S2CGetUploadAuth(String auth)
    {
        if (Singleton<Game>.instance.OnS2CGetUploadAuthEvent != null)
            Singleton<Game>.instance.OnS2CGetUploadAuthEvent(auth);
    }

    /// <summary>
    /// Parameterless notice; the avatar data itself comes through the upload-photo events below.
    /// </summary>
    public delegate void OnS2CChangePhoto();
	public event OnS2CChangePhoto OnS2CChangePhotoEvent;                  //返回通知换头像的消息
	public static void S2CChangePhoto()
	{
		if (Singleton<Game>.instance.OnS2CChangePhotoEvent != null)
			Singleton<Game>.instance.OnS2CChangePhotoEvent();
	}

	/// <summary>
	/// Single-avatar and multi-avatar messages travel on two separate events with different payload
	/// types.
	/// </summary>
	public delegate void OnS2CGetUploadPhoto(S2CRoleAvatar ays);
	public event OnS2CGetUploadPhoto OnS2CGetUploadPhotoEvent;
	public static void S2CGetUploadPhoto(S2CRoleAvatar ays)
	{
		if (Singleton<Game>.instance.OnS2CGetUploadPhotoEvent != null)
			Singleton<Game>.instance.OnS2CGetUploadPhotoEvent(ays);
	}

    public delegate void OnS2CGetUploadPhotos(S2CRoleAvatars ays);
	public event OnS2CGetUploadPhotos OnS2CGetUploadPhotosEvent;
	public static void S2CGetUploadPhotos(S2CRoleAvatars ays)
	{
		if (Singleton<Game>.instance.OnS2CGetUploadPhotosEvent != null)
			Singleton<Game>.instance.OnS2CGetUploadPhotosEvent(ays);
	}


	/// <summary>
	/// The info and times events carry no data, while the open event passes the S2CExtractGashapon
	/// result.
	/// </summary>
	public delegate void OnS2CCapsuleToysInfo();
	public event OnS2CCapsuleToysInfo OnS2CCapsuleToysInfoEvent; //返回抽扭蛋信息
	public static void S2CCapsuleToysInfo()
	{
		if (Singleton<Game>.instance.OnS2CCapsuleToysInfoEvent != null)
			Singleton<Game>.instance.OnS2CCapsuleToysInfoEvent();
	}

	public delegate void OnS2CCapsuleToysTimes();
	public event OnS2CCapsuleToysTimes OnS2CCapsuleToysTimesEvent;  //返回抽扭蛋时间
	public static void S2CCapsuleToysTimes()
	{
		if (Singleton<Game>.instance.OnS2CCapsuleToysTimesEvent != null)
			Singleton<Game>.instance.OnS2CCapsuleToysTimesEvent();
	}

	public delegate void OnS2COpenCapsuleToys(S2CExtractGashapon info);
	public event OnS2COpenCapsuleToys OnS2COpenCapsuleToysEvent;  //返回抽扭蛋
	public static void S2COpenCapsuleToys(S2CExtractGashapon info)
	{
		if (Singleton<Game>.instance.OnS2COpenCapsuleToysEvent != null)
			Singleton<Game>.instance.OnS2COpenCapsuleToysEvent(info);
	}

	/// <summary>
	/// Parameterless refresh signal for a red-dot counter; listeners read the count themselves.
	/// </summary>
	public delegate void OnHelpShiftMsgCount();
	public event OnHelpShiftMsgCount OnHelpShiftMsgCountEvent;          //绑定红点刷新
	public static void HelpShiftMsgCountEvent()
	{
		if (Singleton<Game>.instance.OnHelpShiftMsgCountEvent != null)
			Singleton<Game>.instance.OnHelpShiftMsgCountEvent();
	}

    /// <summary>
    /// Relays defence increases only; no state is updated here when nobody is subscribed.
    /// </summary>
    public delegate void OnCityDefenceIncr(net_pb.S2CCityDefenceIncr info);
    public event OnCityDefenceIncr OnCityDefenceIncrEvent;                  //防御值有更新
    public static void CityDefenceIncr(net_pb.S2CCityDefenceIncr info)
    {
        if (Singleton<Game>.instance.OnCityDefenceIncrEvent != null)
            Singleton<Game>.instance.OnCityDefenceIncrEvent(info);
    }

	/// <summary>
	/// Unlike its neighbours, this raiser has a fallback path.
	/// </summary>
	public delegate void OnCityDefenceInfo(net_pb.S2CCityDefenceInfo info);
	public event OnCityDefenceInfo OnCityDefenceInfoEvent;                  //防御值详情
	/// <summary>
	/// If any handler is attached, only the handlers run and DefenceMgr.UpdateDevenceValue is not
	/// called here. The manager is updated directly only when nobody listens. A subscriber that
	/// needs the manager kept up to date must pass the info on itself.
	/// </summary>
	public static void CityDefenceInfo(net_pb.S2CCityDefenceInfo info)
	{
		if (Singleton<Game>.instance.OnCityDefenceInfoEvent != null)
			Singleton<Game>.instance.OnCityDefenceInfoEvent(info);
        else
            DefenceMgr.UpdateDevenceValue(info);
    }


    /// <summary>
    /// Forwards the out-of-fire message; with no subscribers it is dropped.
    /// </summary>
    public delegate void OnCityDefenceOutFire(net_pb.S2CCityDefenceOutFire info);
	public event OnCityDefenceOutFire OnCityDefenceOutFireEvent;              //战斗城市中防御值生效百分比
	public static void CityDefenceOutFire(net_pb.S2CCityDefenceOutFire info)
	{
		if (Singleton<Game>.instance.OnCityDefenceOutFireEvent != null)
			Singleton<Game>.instance.OnCityDefenceOutFireEvent(info);
	}

    /// <summary>
    /// Parameterless; listeners query the dock state themselves.
    /// </summary>
    public delegate void OnUpdateDockState();
    public event OnUpdateDockState OnUpdateDockStateEvent;                      //当船坞的状态变化
    public static void UpdateDockState()
    {
        if (Singleton<Game>.instance.OnUpdateDockStateEvent != null)
            Singleton<Game>.instance.OnUpdateDockStateEvent();
    }


    /// <summary>
    /// The event field name starts with a lowercase letter (onRoleCVEquips), unlike most of the
    /// events here.
    /// </summary>
    public delegate void OnRoleCVEquips(net_pb.S2CRoleCVEquips info);
    public event OnRoleCVEquips onRoleCVEquips;
    public static void RoleCVEquips(net_pb.S2CRoleCVEquips info)
    {
        if (Singleton<Game>.instance.onRoleCVEquips != null)
            Singleton<Game>.instance.onRoleCVEquips(info);
    }

    public delegate void OnUpdateCVEquip();
	public event OnUpdateCVEquip onUpdateCVEquipEvent;
	public static void UpdateCVEquip()
	{
		if (Singleton<Game>.instance.onUpdateCVEquipEvent != null)
		{
			Singleton<Game>.instance.onUpdateCVEquipEvent();
		}
	}

	/// <summary>
	/// Parameterless refresh after an item is used; no item data is passed.
	/// </summary>
	public delegate void OnCVEquipmengSkillUse();
	public event OnCVEquipmengSkillUse  OnCVEquipmengSkillUseEvent;  //使用飞机强化道具 刷新飞机界面
	public static void CVEquipmengSkillUse()
	{
		if (Singleton<Game>.instance.OnCVEquipmengSkillUseEvent != null)
			Singleton<Game>.instance.OnCVEquipmengSkillUseEvent();
	}	


	/// <summary>
	/// Delivers the upgraded equipment record to listeners.
	/// </summary>
	public delegate void OnEquipUPQC(net_pb.PBRoleItemCVEquip ary);
	public event OnEquipUPQC onEquipUPQCEvent;
	public static void EquipUPQC(PBRoleItemCVEquip ary)
	{
		if (Singleton<Game>.instance.onEquipUPQCEvent != null)
			Singleton<Game>.instance.onEquipUPQCEvent(ary);
	}


    /// <summary>
    /// Install and uninstall share the PBRoleAircraftCVEquip payload type but have separate
    /// subscriber lists.
    /// </summary>
    public delegate void OnCVEquipUninstall(net_pb.PBRoleAircraftCVEquip ary);
    public event OnCVEquipUninstall onCVEquipUninstallEvent;
    public static void CVEquipUninstall(net_pb.PBRoleAircraftCVEquip ary)
    {
        if (Singleton<Game>.instance.onCVEquipUninstallEvent != null)
            Singleton<Game>.instance.onCVEquipUninstallEvent(ary);
    }


    public delegate void OnCVEquipInstall(net_pb.PBRoleAircraftCVEquip ary);
    public event OnCVEquipInstall onCVEquipInstallEvent;
    public static void CVEquipInstall(net_pb.PBRoleAircraftCVEquip ary)
    {
        if (Singleton<Game>.instance.onCVEquipInstallEvent != null)
            Singleton<Game>.instance.onCVEquipInstallEvent(ary);
    }

    /// <summary>
    /// Uses PBRoleItemCVEquip like EquipUPQC, but the two notices go to different listeners.
    /// </summary>
    public delegate void OnCVEquipGet(net_pb.PBRoleItemCVEquip ary);
    public event OnCVEquipGet onCVEquipGetEvent;
    public static void CVEquipGet(net_pb.PBRoleItemCVEquip ary)
    {
        if (Singleton<Game>.instance.onCVEquipGetEvent != null)
            Singleton<Game>.instance.onCVEquipGetEvent(ary);
    }



	/// <summary>
	/// Forwards the defend info message; the win count arrives separately as a PBInt.
	/// </summary>
	public delegate void OnS2CWonderDevendInfo(S2CWonderDefendInfo ays);
	public event OnS2CWonderDevendInfo OnS2CWonderDevendInfoEvent;
	public static void S2CWonderDevendInfo(S2CWonderDefendInfo ays)
	{
		if (Singleton<Game>.instance.OnS2CWonderDevendInfoEvent != null)
			Singleton<Game>.instance.OnS2CWonderDevendInfoEvent(ays);

	}

	public delegate void OnS2CWonderDevendWinCount(PBInt winCount);
	public event OnS2CWonderDevendWinCount OnS2CWonderDevendWinCountEvent;
	public static void S2CWonderDevendWinCount(PBInt winCount)
	{
		if (Singleton<Game>.instance.OnS2CWonderDevendWinCountEvent != null)
			Singleton<Game>.instance.OnS2CWonderDevendWinCountEvent(winCount);
	}


	/// <summary>
	/// The battle signup, cancel, member and times events below each pass their message unchanged
	/// to their own handlers.
	/// </summary>
	public delegate void OnS2CBattleSignup(S2CBattleSignUp ays);
	public event OnS2CBattleSignup OnS2CBattleSignupEvent;
	public static void S2CBattleSignup(S2CBattleSignUp ays)
	{
		if (Singleton<Game>.instance.OnS2CBattleSignupEvent != null)
			Singleton<Game>.instance.OnS2CBattleSignupEvent(ays);

	}

	/// <summary>
	/// The cancel spelling (Cancle) has to match exactly in the message type, delegate and event
	/// names.
	/// </summary>
	public delegate void OnS2CBattleCancleSignup(S2CBattleCancleSignUp ays);
	public event OnS2CBattleCancleSignup S2CBattleCancleSignupEvent;
	public static void S2CBattleCancleSignup(S2CBattleCancleSignUp ays)
	{
		if (Singleton<Game>.instance.S2CBattleCancleSignupEvent != null)
			Singleton<Game>.instance.S2CBattleCancleSignupEvent(ays);

	}

	public delegate void OnS2CBattleSetMembers(S2CBattleSetMembers ays);
	public event OnS2CBattleSetMembers  S2CBattleSetMembersEvent;
	public static void S2CBattleSetMembers(S2CBattleSetMembers ays)
	{
		if (Singleton<Game>.instance.S2CBattleSetMembersEvent != null)
			Singleton<Game>.instance.S2CBattleSetMembersEvent(ays);

	}

	public delegate void OnS2CBattleGetBattleTimes(S2CBattleTimes ays);
	public event OnS2CBattleGetBattleTimes  S2CBattleGetBattleTimesEvent;
	public static void S2CBattleGetBattleTimes(S2CBattleTimes ays)
	{
		if (Singleton<Game>.instance.S2CBattleGetBattleTimesEvent != null)
			Singleton<Game>.instance.S2CBattleGetBattleTimesEvent(ays);

	}

	public delegate void OnS2CBattleGetMembers(S2CBattleGetMembers ays);
	public event OnS2CBattleGetMembers S2CBattleGetMembersEvent;
	public static void S2CBattleGetMembers(S2CBattleGetMembers ays)
	{
		if (Singleton<Game>.instance.S2CBattleGetMembersEvent != null)
			Singleton<Game>.instance.S2CBattleGetMembersEvent(ays);
	}
	
	/// <summary>
	/// The top-member set and get events keep their subscriber lists separate from the ordinary
	/// member events above.
	/// </summary>
	public delegate void OnS2CBattleSetTopMembers(S2CBattleTopSetMembers ays);
	public event OnS2CBattleSetTopMembers S2CBattleSetTopMembersEvent;
	public static void S2CBattleSetTopMembers(S2CBattleTopSetMembers ays)
	{
		if (Singleton<Game>.instance.S2CBattleSetTopMembersEvent != null)
			Singleton<Game>.instance.S2CBattleSetTopMembersEvent(ays);

	}

	public delegate void OnS2CBattleGetTopMembers(S2CBattleTopGetMembers ays);
	public event OnS2CBattleGetTopMembers S2CBattleGetTopMembersEvent;
	public static void S2CBattleGetTopMembers(S2CBattleTopGetMembers ays)
	{
		if (Singleton<Game>.instance.S2CBattleGetTopMembersEvent != null)
			Singleton<Game>.instance.S2CBattleGetTopMembersEvent(ays);

	}

	/// <summary>
	/// The names differ: S2CFirstBlood raises S2CPirateBloodRewardEvent.
	/// </summary>
	public delegate void OnS2CPirateBloodRewardUI();
	public event OnS2CPirateBloodRewardUI S2CPirateBloodRewardEvent;
	public static void S2CFirstBlood()
	{
		if (Singleton<Game>.instance.S2CPirateBloodRewardEvent != null)
			Singleton<Game>.instance.S2CPirateBloodRewardEvent();

	}


	/// <summary>
	/// The event field starts with C2C while its delegate type starts with S2C; C2CBloodLose is the
	/// method that raises it.
	/// </summary>
	public delegate void OnS2CPirateBloodLose();
	public event OnS2CPirateBloodLose C2CPirateBloodLoseEvent;
	public static void C2CBloodLose()
	{
		if (Singleton<Game>.instance.C2CPirateBloodLoseEvent != null)
			Singleton<Game>.instance.C2CPirateBloodLoseEvent();
	}

	/// <summary>
	/// C2CShowBlood is a delegate type, and its raiser is the method named C2CBloodShow.
	/// </summary>
	public delegate void C2CShowBlood();
	public event C2CShowBlood C2CShowBloodEvent;
	public static void C2CBloodShow()
	{
		if (Singleton<Game>.instance.C2CShowBloodEvent != null)
			Singleton<Game>.instance.C2CShowBloodEvent();
	}

	/// <summary>
	/// Delivers a PBInts list; handlers decide what the integers stand for.
	/// </summary>
	public delegate void OnS2CGetFreedTeleportBuilding(PBInts ays);
	public event OnS2CGetFreedTeleportBuilding S2CGetFreedTeleportBuildingEvent;
	public static void S2CGetFreedTeleportBuilding(PBInts ays)
	{
		if (Singleton<Game>.instance.S2CGetFreedTeleportBuildingEvent != null)
			Singleton<Game>.instance.S2CGetFreedTeleportBuildingEvent(ays);

	}


	/// <summary>
	/// Passes the war info message to all handlers without changes.
	/// </summary>
	public delegate void OnS2CBattleBermudaWarInfo(S2CBattleBermudaWarInfos ays);
	public event OnS2CBattleBermudaWarInfo S2CBattleBermudaWarInfoEvent;
	public static void S2CBattleBermudaWarInfo(S2CBattleBermudaWarInfos ays)
	{
		if (Singleton<Game>.instance.S2CBattleBermudaWarInfoEvent != null)
			Singleton<Game>.instance.S2CBattleBermudaWarInfoEvent(ays);

	}


    /// <summary>
    /// Forwards a general ranking message for this war.
    /// </summary>
    public delegate void OnS2CBermudaWarRanking(S2CCommonRanking ays);
    public event OnS2CBermudaWarRanking S2CBermudaWarRankingEvent;
    public static void S2CBermudaWarRanking(S2CCommonRanking ays)
    {
        if (Singleton<Game>.instance.S2CBermudaWarRankingEvent != null)
            Singleton<Game>.instance.S2CBermudaWarRankingEvent(ays);
    }


	/// <summary>
	/// Delivers the alliance member list reference to every handler.
	/// </summary>
	public delegate void OnS2CGetBermudaWarMembers(S2CBermudaWarAllianceMembers memberList);
	public event OnS2CGetBermudaWarMembers S2CGetBermudaWarMembersEvent;
	public static void S2CGetBermudaWarMembers(S2CBermudaWarAllianceMembers memberList)
	{
		if (Singleton<Game>.instance.S2CGetBermudaWarMembersEvent != null)
			Singleton<Game>.instance.S2CGetBermudaWarMembersEvent(memberList);
	}

	/// <summary>
	/// Parameterless reminder signal.
	/// </summary>
	public delegate void OnS2CBermudaWarRemind();
	public event OnS2CBermudaWarRemind S2CBermudaWarRemindEvent;
	public static void S2CBermudaWarRemind()
	{
		if (Singleton<Game>.instance.S2CBermudaWarRemindEvent != null)
			Singleton<Game>.instance.S2CBermudaWarRemindEvent();
	}


    /// <summary>
    /// The names differ: S2CBattleAlliance raises S2CBERMUDAWARWINRANKINGEvent with the alliances
    /// message.
    /// </summary>
    public delegate void OnS2C_BERMUDA_WAR_WINRANKING(S2CBattleAlliances pbdata);
    public event OnS2C_BERMUDA_WAR_WINRANKING S2CBERMUDAWARWINRANKINGEvent;
    public static void S2CBattleAlliance(S2CBattleAlliances pbdata)
    {
        if (Singleton<Game>.instance.S2CBERMUDAWARWINRANKINGEvent != null)
            Singleton<Game>.instance.S2CBERMUDAWARWINRANKINGEvent(pbdata);
    }


	public delegate void OnUpdateWonderFirePower();

    /// <summary>
    /// The raiser passes a PBInt, so handlers take one PBInt argument.
    /// </summary>
    public event OnS2CBattleGetRepairCount S2CBattleGetRepairCountEvent;
    public static void S2CBattleGetRepairCount(net_pb.PBInt pbdata)
    {
        if (Singleton<Game>.instance.S2CBattleGetRepairCountEvent != null)
            Singleton<Game>.instance.S2CBattleGetRepairCountEvent(pbdata);
    }

   /// <summary>
   /// Handlers receive the S2CBattleAlliancePowers message as given.
   /// </summary>
   public event OnS2CBattleAlliancePower S2CBattleAlliancePowerEvent;
   public static void S2CBattleAlliancePower(net_pb.S2CBattleAlliancePowers ays)
    {
        if (Singleton<Game>.instance.S2CBattleAlliancePowerEvent != null)
            Singleton<Game>.instance.S2CBattleAlliancePowerEvent(ays);
    }

    public delegate void OnS2CBattleCanSignupAlliances(net_pb.S2CBattleAlliances ays);
    public event OnS2CBattleCanSignupAlliances S2CBattleCanSignupAlliancesEvent;

}
