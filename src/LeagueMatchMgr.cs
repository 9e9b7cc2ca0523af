/*
 * Keeps the client-side state of the alliance league match: its timetable of battle time slots,
 * which of those slots the player's alliance signed up for, the duel field in play, fight member
 * lists, rankings and cached leaderboards. Server responses arrive through the public handlers,
 * which close the loading indicator, rebuild or merge the slot list, and then pick the current
 * duel field. Most queries go through GetCurrentDuelBean, which lazily re-selects a field from
 * SignUpBeanList and TimeCompetitionBeanList, so those lists must be filled before the
 * duel-dependent queries return anything. Requests are sent through GameSendMsg, and their replies
 * come back through the matching S2C handlers here.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;

public class LeagueMatchMgr
{
	/// <summary>
	/// Radius passed to the duel field for transfer and teleport checks; loaded from battle config
	/// row 12 in InitConfig.
	/// </summary>
	public int	TransferDistance;
	/// <summary>
	/// True while SignUpBeanList is non-empty; the countdown getters return 0 when it is false.
	/// </summary>
	bool isSign = false;
	/// <summary>
	/// Read from config row 7; CanSignUp scales it by 60 before comparing it with the bean's sign
	/// cooldown.
	/// </summary>
	int prohibitCdTime = 0;
	/// <summary>
	/// Stays null unless config row 9 exists when InitConfig runs.
	/// </summary>
	public WorldUnit MinPoint{ get; private set; }
	public WorldUnit MaxPoint{ get; private set; }
	LeagueMatchBean lmBean;
	/// <summary>
	/// Every known battle time slot, kept sorted by TimeCompetitionBean.Sort after each rebuild or
	/// merge.
	/// </summary>
	List<TimeCompetitionBean> TimeCompetitionBeanList;
	/// <summary>
	/// Subset of TimeCompetitionBeanList that the alliance is signed up for, in the order the slots
	/// were added.
	/// </summary>
	List<TimeCompetitionBean> SignUpBeanList = new List<TimeCompetitionBean>();
	/// <summary>
	/// Distinct day ids of the known slots; InitTimeCompetitionBeanList sorts it ascending, the
	/// message handlers only append.
	/// </summary>
	List<int> dayList;
	/// <summary>
	/// Cached duel field; GetCurrentDuelBean re-selects it whenever it is null.
	/// </summary>
	DuelFieldBean currentDuelBean;
	// 跳转至联盟竞技场（true：跳转，false：未跳转）
	bool isJoin = false;
	// 联盟竞技场编号（13：竞技场1，14：竞技场2，15：竞技场3）
	int serverId = 0;
	// 联盟竞技场基础编号
	int battleZoneId = 0;
	// 联盟竞技场排名
	public List<PBRanker> rankerList;
	// 联盟竞技场是否已获取报名列表
	bool isGetFightList = false;
	/// <summary>
	/// Set from the server's need-confirm reply and cleared once a confirm reply carries a non-zero
	/// value.
	/// </summary>
	bool isNeedConfirm = false;
	bool isGetNeedConfirm = false;
	/// <summary>
	/// Alliances allowed to sign up, sorted by descending alliance power when received.
	/// </summary>
	List<S2CBattleAlliance> canSignList;

	/// <summary>
	/// Per data type, the last 30-minute bucket for which GetData returned true.
	/// </summary>
	Dictionary<LMDataType, int> dataTimeDic;

	/// <summary>
	/// The four rank caches are filled by the two response handlers according to cycleRankType and
	/// topRankType.
	/// </summary>
	public S2CBattleCycleRank CycleRank;
	public S2CBattleCycleRank CycleRankAll;
	public S2CBattleCycleRank TopRank;
	public S2CBattleCycleRank TopRankAll;
	/// <summary>
	/// Remembers the type of the last cycle rank request so S2CBattleCycleRank knows which cache to
	/// fill; the top rank field below does the same for S2CGetTopRank.
	/// </summary>
	int cycleRankType = 0;
	int topRankType = 0;

	/// <summary>
	/// Top-match member selections keyed by role id, kept in step with the server list by
	/// BuildTopMembers.
	/// </summary>
	Dictionary<long, BattleRoleBean> tempTopMembers;

	/// <summary>
	/// 1,800,000 ms, which is 30 minutes, the bucket width GetData uses.
	/// </summary>
	static readonly int halfTime = 1800000;

	PBBattleSelectTime battleSelectTime = null;

	/// <summary>
	/// Releases each slot bean but keeps the list itself, so the beans must not be used after this
	/// call.
	/// </summary>
	public void Release() {
		if (TimeCompetitionBeanList != null) {
			for (int i = 0; i < TimeCompetitionBeanList.Count; i++) {
				if(TimeCompetitionBeanList[i] != null){
					TimeCompetitionBeanList[i].Release();
				}
			}
		}
	}

	/// <summary>
	/// int.Parse throws if rows 7 or 12 hold non-numeric text; row 9 is optional and only the
	/// corner points depend on it.
	/// </summary>
	public void InitConfig(){
		prohibitCdTime = int.Parse (ExlDataMgr.BattleConfig.GetRowById (7).GetRowField (ExlField_BattleConfig.Arg1).ToString ());
		TransferDistance = int.Parse (ExlDataMgr.BattleConfig.GetRowById (12).GetRowField (ExlField_BattleConfig.Arg1).ToString ());

		ExlRow row = ExlDataMgr.BattleConfig.GetRowById (9);
		if (row != null) {
			// Row 9 holds two land coordinates: Arg1 and Arg3 form the minimum corner, Arg2 and
			// Arg4 the maximum.
			int v0 = int.Parse (row.GetRowField (ExlField_BattleConfig.Arg1).ToString ());
			int v1 = int.Parse (row.GetRowField (ExlField_BattleConfig.Arg3).ToString ());
			int v2 = int.Parse (row.GetRowField (ExlField_BattleConfig.Arg2).ToString ());
			int v3 = int.Parse (row.GetRowField (ExlField_BattleConfig.Arg4).ToString ());
			WorldUnit unit = World.TransformLandToUnit (v0, v1);
			// The unit coordinates go into the constructor and the pixel coordinates are then set
			// separately from a second transform of the same land point.
			MinPoint = new WorldUnit (v0, v1, v0, v1, -1, -1, unit.x, unit.y);
			unit = World.TransformLandToPixel (v0, v1);
			MinPoint.Pixelx = unit.x;
			MinPoint.Pixely = unit.y;
			unit = World.TransformLandToUnit (v2, v3);
			MaxPoint = new WorldUnit (v2, v3, v2, v3, -1, -1, unit.x, unit.y);
			unit = World.TransformLandToPixel (v2, v3);
			MaxPoint.Pixelx = unit.x;
			MaxPoint.Pixely = unit.y;
		}
	}

	public bool GetSelfFightState(int battleTimeId) {
		if (GetCurrentDuelBean () != null) {
			return GetCurrentDuelBean ().GetSelfFightState (battleTimeId);
		}
		return false;
	}

	public bool GetFightState(long roleId) {
		if (GetCurrentDuelBean () != null) {
			return GetCurrentDuelBean ().GetFightState (roleId);
		}
		return false;
	}


	/// <summary>
	/// Drops the bean so the next GetBean builds a fresh one and refreshes its state from server
	/// time.
	/// </summary>
	public void ResetLeagueMatchBean() {
		if (lmBean != null) {
			lmBean = null;
		}
	}

	/// <summary>
	/// Lazily creates the bean, and also re-runs RefeshState whenever the state is still None, so
	/// callers never get an unrefreshed bean.
	/// </summary>
	public LeagueMatchBean GetBean(){
		if (lmBean == null) {
			lmBean = new LeagueMatchBean ();
			lmBean.RefeshState (Game.GetServerTimeMilliseconds ());
		}
		if (lmBean.GetState () == LeagueMatchState.None) {
			lmBean.RefeshState (Game.GetServerTimeMilliseconds ());
		}
		return lmBean;
	}

	/// <summary>
	/// Unlike GetDefaultFightList, this uses TryParse and returns 0 for a non-numeric config value.
	/// </summary>
	public int GetMaxMemberCount() {
		int v0 = 0;
		if (int.TryParse (ExlDataMgr.BattleConfig.GetRowById (1).GetRowField (ExlField_BattleConfig.Arg1).ToString (), out v0)) {
			return v0;
		}
		return 0;
	}

	public void UpdateActivityTime(long serverTime){
		// The time slot list is rebuilt only when RefeshState reports a change; the state is
		// refreshed with the current server time, not with the argument.
		if (GetBean().RefeshState (Game.GetServerTimeMilliseconds ()))
		{
			InitTimeCompetitionBeanList ();
		}
	}

	public void InitTimeCompetitionBeanList(){
		// Builds the slots from config rows for the bean's sign-up ids, replacing whatever the
		// server handlers had merged in.
		if (GetBean () != null && GetBean().GetState() != LeagueMatchState.None) {
			int[] signupIds = GetBean ().GetSignupIds ();
			List<ExlRow> list = ExlField_BattleTime.GetListForID (signupIds);
			if (list == null) {
				return;
			}
			if (TimeCompetitionBeanList == null) {
				TimeCompetitionBeanList = new List<TimeCompetitionBean> (list.Count);
			}
			if (dayList == null) {
				dayList = new List<int> ();
			}
			dayList.Clear ();

			TimeCompetitionBeanList.Clear ();
			TimeCompetitionBean tcBean = null;
			for (int i = 0; i < list.Count; i++) {
				tcBean = new TimeCompetitionBean (list [i]);
				int tempDayId = tcBean.GetDayId ();
				// Contains keeps the day list duplicate-free; for example, three slots on days 2,
				// 1, 2 give [1, 2] after the sort.
				if (!dayList.Contains (tempDayId)) {
					dayList.Add (tempDayId);
				}
				TimeCompetitionBeanList.Add (tcBean);
			}
			dayList.Sort ();
			TimeCompetitionBeanList.Sort (TimeCompetitionBean.Sort);
		}
	}

	/// <summary>
	/// Handles the sign-up reply: marks the slot signed, records it, then asks the server to
	/// confirm it, storing the slot in tempConfirmBean for S2CBattleConfirm.
	/// </summary>
	public void BattleSignup(S2CBattleSignUp ays){
		LittleLoading.Close ();
		TimeCompetitionBean tcBean = TimeCompetitionBeanList.Find (p => p.GetId () == ays.battleTimeId);
		if (tcBean != null) {
			tcBean.SignCallBack ();
			// isSign is recomputed only when the slot is new to the list; a repeated reply leaves
			// it unchanged.
			if (!SignUpBeanList.Contains (tcBean)) {
				SignUpBeanList.Add (tcBean);
				isSign = SignUpBeanList.Count > 0;
			}
			tempConfirmBean = tcBean;
			GameSendMsg.C2SBattleConfirm(tcBean.GetId());
			// Member confirmation is requested only during the SignUp state.
			if (isSign && GetBean().GetState() == LeagueMatchState.SignUp) {
				GameSendMsg.C2SBattleConfirmMembers (tcBean.GetId ());
			}
		}
	}

	void SetDefaultFightMemberList(TimeCompetitionBean bean) {
		List<long> list = GetDefaultFightList ();
		if (list != null && list.Count > 0) {
			GameSendMsg.C2SBattleSetMembers (bean.GetId (), list);
		}
	}

	/// <summary>
	/// Sends the default fight member list for a slot the server reports as signed; nothing is sent
	/// if no list could be built.
	/// </summary>
	public void S2CBattleSigned(int battleTimeId) {
		List<long> list = GetDefaultFightList ();
		if (list != null && list.Count > 0) {
			GameSendMsg.C2SBattleSetMembers (battleTimeId, list);
		}
	}

	/// <summary>
	/// Picks the strongest alliance members who had joined by the sign-up start, up to the config
	/// row 1 limit. Returns null without an alliance.
	/// </summary>
	List<long> GetDefaultFightList() {
		if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null) {
			List<PBAllianceMember> list = Game.AlliancesMgr.AllianceInfo.members;
			if (list != null) {
				List<long> memeberList = new List<long> (10);
				// Sorts the alliance's shared member list in place, so its order is changed for
				// every other user of AllianceInfo.members.
				list.Sort (MemberPower);
				int maxMemberCount = int.Parse (ExlDataMgr.BattleConfig.GetRowById (1).GetRowField (ExlField_BattleConfig.Arg1).ToString ());
				int leaeTime = 0;
				if (lmBean != null) {
					// Sign start time is in milliseconds while join_time is compared in seconds,
					// hence the division; with no bean the cutoff stays 0.
					leaeTime = (int)(lmBean.GetSignStartTime() / 1000);
				}
				PBAllianceMember pb = null;
				for (int i = 0; i < list.Count; i++) {
					pb = list [i];
					// A member who joined after the sign-up start is skipped; e.g. sign start
					// 1,000,000 ms gives a cutoff of 1000, so join_time 1001 is left out.
					if (pb == null || pb.join_time > leaeTime) {
						continue;
					}
					memeberList.Add (pb.role_id);
					if (memeberList.Count >= maxMemberCount) {
						break;
					}
				}
				return memeberList;
			}
		}
		return null;
	}
	/// <summary>
	/// Orders by descending power with null entries pushed to the end.
	/// </summary>
	int MemberPower(PBAllianceMember pb1, PBAllianceMember pb2) {
		if (pb1 == null)
			return 1;
		if (pb2 == null)
			return -1;
		if (pb1.power > pb2.power)
			return -1;
		else if (pb2.power > pb1.power)
			return 1;
		else 
			return 0;
	}

	/// <summary>
	/// Handles the cancel reply: posts a chat notice, resets the slot, and drops it from the signed
	/// list.
	/// </summary>
	public void BattleCancleSignup(S2CBattleCancleSignUp ays){
		LittleLoading.Close ();
		if (TimeCompetitionBeanList == null) {
			return;
		}
		TimeCompetitionBean tcBean = TimeCompetitionBeanList.Find (p => p.GetId () == ays.battleTimeId);
		if (tcBean != null) {
			SendCancelMessage ();
			tcBean.CancelSignCallBack ();
			if (SignUpBeanList.Contains (tcBean)) {
				SignUpBeanList.Remove (tcBean);
				isSign = SignUpBeanList.Count > 0;
			}
		}
	}
	private void SendCancelMessage(){
		string info = ExlField_Chatroom.GetText (46);
		// Sends the chat text with id 46 through channel argument 2.
		GameSendMsg.C2SChatSend (2, info,-1, -1);
	}

	/// <summary>
	/// Applies the server's slot list after ScreenOut: if the first known slot is absent from the
	/// reply, the list is rebuilt from scratch; otherwise reply slots are merged in and slots
	/// missing from the reply are kept.
	/// </summary>
	public void BattleGetBattleTimes(S2CBattleTimes ays){
		LittleLoading.Close ();
		if (TimeCompetitionBeanList == null) {
			TimeCompetitionBeanList = new List<TimeCompetitionBean> ();
		}
		if (dayList == null) {
			dayList = new List<int> ();
		}
		ays = ScreenOut (ays);
		S2CBattleTime v0 = null;
		if (TimeCompetitionBeanList.Count > 0) {
			v0 = ays.battleTimes.Find (p => p.battleTimeId == TimeCompetitionBeanList [0].GetId ());
		}
		TimeCompetitionBean tcBean = null;
		// The signed list and current duel field are cleared here and refilled from each slot's
		// sign state below.
		SignUpBeanList.Clear ();
		currentDuelBean = null;
		if (v0 == null) {
			dayList.Clear ();
			TimeCompetitionBeanList.Clear ();
			for (int i = 0; i < ays.battleTimes.Count; i++) {
				tcBean = new TimeCompetitionBean (ays.battleTimes [i].battleTimeId);
				TimeCompetitionBeanList.Add (tcBean);
				int tempDayId = tcBean.GetDayId ();
				if (!dayList.Contains (tempDayId)) {
					dayList.Add (tempDayId);
				}
				tcBean.SetAllianceList (ays.battleTimes [i]);
				if (tcBean.GetSignState ()) {
					SignUpBeanList.Add (tcBean);
					// After the loop this holds the field of the last signed slot in reply order;
					// InitDuelBean may replace it.
					currentDuelBean = tcBean.GetDFBeanForAlliance (Game.AlliancesMgr.AllianceInfo.id);
				}
				tcBean = null;
			}
		} else {
			for (int i = 0; i < ays.battleTimes.Count; i++) {
				tcBean = TimeCompetitionBeanList.Find (p => p.GetId () == ays.battleTimes [i].battleTimeId);
				if (tcBean == null) {
					tcBean = new TimeCompetitionBean (ays.battleTimes [i].battleTimeId);
					TimeCompetitionBeanList.Add (tcBean);
					int tempDayId = tcBean.GetDayId ();
					if (!dayList.Contains (tempDayId)) {
						dayList.Add (tempDayId);
					}
				}
				tcBean.SetAllianceList (ays.battleTimes [i]);
				if (tcBean.GetSignState ()) {
					SignUpBeanList.Add (tcBean);
					currentDuelBean = tcBean.GetDFBeanForAlliance (Game.AlliancesMgr.AllianceInfo.id);
				}
				tcBean = null;
			}
		}
		isSign = SignUpBeanList.Count > 0;
		// Requests member confirmation for each signed slot while sign-up is open.
		if (isSign && GetBean().GetState() == LeagueMatchState.SignUp) {
			for (int i = 0; i < SignUpBeanList.Count; i++) {
				GameSendMsg.C2SBattleConfirmMembers (SignUpBeanList [i].GetId ());
			}
		}
		TimeCompetitionBeanList.Sort (TimeCompetitionBean.Sort);
		// Runs after the sort so that InitDuelBean scans the signed slots in their current order.
		InitDuelBean ();
	}

	/// <summary>
	/// Removes, in place, slots that end after the overall battle end time or have already ended,
	/// and returns the same message object.
	/// </summary>
	S2CBattleTimes ScreenOut(S2CBattleTimes ays){
		//如果时间已过，剔除
		int[] signupIds = GetBean ().GetSignupIds ();
		long serverTime = Game.GetServerTimeMilliseconds ();
		long overTime = ExlField_BattleTime.GetBattlesOverTime (signupIds);
		int v0 = 0;
		// Walks backwards so that removing an entry does not shift the ones still to be checked.
		for (int i = ays.battleTimes.Count - 1; i >= 0; i--) {
			v0 = ays.battleTimes [i].battleTimeId;
			long v1 = ExlField_BattleTime.GetEndTimeById (v0);
			if( v1 > overTime || serverTime > v1){
				ays.battleTimes.Remove (ays.battleTimes [i]);
			}
		}
		return ays;
	}

	/// <summary>
	/// Applies the members echoed back by the set reply and also asks the server for the member
	/// list of the current field.
	/// </summary>
	public void BattleSetMembers(S2CBattleSetMembers ays){
		LittleLoading.Close ();
		if (GetCurrentDuelBean () != null) {
			GameSendMsg.C2SBattleGetMembers (GetCurrentDuelBean ().GetBattleTimeId ());
			GetCurrentDuelBean ().SetMembers (ays.battleTimeId, ays.members);
		}
	}

	public void BattleGetMembers(S2CBattleGetMembers ays){
		LittleLoading.Close ();
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().SetMembers (ays.battleTimeId, ays.members);
		}
		// When the server reports no members, the player may sign up, and the alliance has a
		// signed slot, the default member list is sent for the first signed slot.
		if (ays.members.Count < 1 && GetSignLimit () && SignUpBeanList.Count > 0) {
			SetDefaultFightMemberList (SignUpBeanList [0]);
		}
	}

	/// <summary>
	/// Falls back to the first signed slot's zone when no duel field is selected, and to 0 when
	/// nothing is signed.
	/// </summary>
	public int GetSelfAllianceZone(){
		if (GetCurrentDuelBean () != null) {
			return GetCurrentDuelBean ().GetSelfAllianceZone ();
		} else if (SignUpBeanList != null && SignUpBeanList.Count > 0) {
			return SignUpBeanList [0].GetSelfAllianceZone ();
		}
		return 0;
	}

	/// <summary>
	/// Each call while the field is null repeats the search in InitDuelBean, so callers may see a
	/// field appear once the lists are filled.
	/// </summary>
	public DuelFieldBean GetCurrentDuelBean(){
		if (currentDuelBean == null) {
			InitDuelBean ();
		}
		return currentDuelBean;
	}

	//	联盟号
	public Dictionary<long, BattleRoleBean> GetMemberStateDic(long allianceId) {
		if (GetCurrentDuelBean () != null) {
			return GetCurrentDuelBean ().GetMemberStateDic (allianceId);
		}
		return null;
	}

	public List<TimeCompetitionBean> GetTimeCompetitionBeanList(){
		return TimeCompetitionBeanList;
	}

	public List<int> GetDayList(){
		return dayList;
	}

	public List<TimeCompetitionBean> GetSignUpTimeComBean(){
		return SignUpBeanList;
	}

	/// <summary>
	/// Returns the latest end time among signed slots, or 0 when none are signed.
	/// </summary>
	public long GetSignUpEndTime() {
		List<TimeCompetitionBean> list = GetSignUpTimeComBean ();
		if (list == null || list.Count < 1) {
			return 0;
		}
		long time = 0;
		for (int i = 0; i < list.Count; i++) {
			if (list [i].GetEndTime () > time) {
				time = list [i].GetEndTime ();
			}
		}
		return time;
	}
	public int GetMaxSignCount(){
		return GetBean ().GetMaxSignCount ();
	}

	public int GetProhibitCdTime(){
		return prohibitCdTime;
	}

	/// <summary>
	/// Reads lmBean directly rather than through GetBean, so GetBean must have created it first.
	/// For example, a config value of 5 becomes 300, and the sign cooldown must exceed it.
	/// </summary>
	public bool CanSignUp(){
		int cdTime = prohibitCdTime * 60;
		if (lmBean.GetSignCD () > cdTime) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when the player's alliance id appears in the last received list of alliances
	/// allowed to sign up.
	/// </summary>
	public bool CanSignUpForRank() {
		if (canSignList != null && Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null) {
			for (int i = 0; i < canSignList.Count; i++) {
				if (canSignList [i].allianceId == Game.AlliancesMgr.AllianceInfo.id) {
					return true;
				}
			}
		}
		return false;
	}

	//	报名权限
	public bool GetSignLimit(){
		// Permission 22 is checked against the player's rank in the alliance; permission 23 below
		// is checked the same way.
		return (ExlField_AllianceLimit.GetAllianceLimitRank (22, Game.AlliancesMgr.SelfRank) == 1);
	}

	//	战斗列表编辑权限
	public bool GetManageFightAuth(){
		return (ExlField_AllianceLimit.GetAllianceLimitRank (23, Game.AlliancesMgr.SelfRank) == 1);
	}

	/// <summary>开始倒计时</summary>
	public int GetJoinCDTime(){
		// Returns whole seconds until the field starts, truncated and negative once the start has
		// passed; e.g. a start 10,500 ms ahead gives 10.
		if (!isSign) {
			return 0;
		}
		int time = 0;
		if (GetCurrentDuelBean () != null) {
			time = (int)((currentDuelBean.GetStartTime () - Game.GetServerTimeMilliseconds ()) / 1000);
		}
		return time;
	}

	public int GetBattleEndCDTime() {
		if (!isSign) {
			return 0;
		}
		int time = 0;
		if (GetCurrentDuelBean () != null) {
			time = (int)((currentDuelBean.GetEndTime () - Game.GetServerTimeMilliseconds ()) / 1000);
		}
		return time;
	}

	/// <summary>
	/// Picks the duel field only in the SignUpOver or RaceCourse states. It starts from the first
	/// signed slot, takes the next slot's field while none is found, and moves to a later slot that
	/// is still running once the chosen one has ended.
	/// </summary>
	void InitDuelBean(){
		if (GetBean ().GetState () != LeagueMatchState.SignUpOver && GetBean ().GetState () != LeagueMatchState.RaceCourse) {
			return;
		}
		if (SignUpBeanList.Count > 0) {
			long allianceid = 0;
			if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null) {
				allianceid = Game.AlliancesMgr.AllianceInfo.id;
			}
			long serverTime = Game.GetServerTimeMilliseconds ();
			currentDuelBean = SignUpBeanList [0].GetDFBeanForAlliance (allianceid);
			// Example: slot A ended and slot B ends after the current time, so B's field is chosen
			// and the scan stops.
			for (int i = 1; i < SignUpBeanList.Count; i++) {
				if (currentDuelBean == null) {
					currentDuelBean = SignUpBeanList [i].GetDFBeanForAlliance (allianceid);
				} else if (currentDuelBean.GetEndTime () < serverTime &&
					SignUpBeanList [i].GetEndTime () > serverTime) {
					currentDuelBean = SignUpBeanList [i].GetDFBeanForAlliance (allianceid);
					break;
				}
			}
		}
		//如果未报名数据为空，那么找当前时间段的时间
		if (currentDuelBean == null && TimeCompetitionBeanList != null && TimeCompetitionBeanList.Count > 0) {
			for (int i = 0; i < TimeCompetitionBeanList.Count; i++) {
				if (TimeCompetitionBeanList [i].IsCurrentDuel ()) {
					currentDuelBean = TimeCompetitionBeanList [i].GetNullDFBean ();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs ChangerWorldServer first so that isJoin reflects the new zone before the arena-specific
	/// steps.
	/// </summary>
	public void ChangeWorldPosition(S2CWorldPoint ays){
		LittleLoading.Close ();
		ChangerWorldServer (ays.zone);
		//跳转至联盟竞技场
		if (isJoin) {
			serverId = ays.zone;
			WorldUIMain.Instance.CloseAllUIPanel();
			if (World.Instance != null) {
				// The player's building is removed at the old point before the point is
				// overwritten with the new coordinates.
				World.Instance.RemoveBuildLandData(Singleton<Game>.Instance.ClientRoleInfo.point, true);
			}
			Singleton<Game>.Instance.ClientRoleInfo.point.x = ays.point.x;
			Singleton<Game>.Instance.ClientRoleInfo.point.y = ays.point.y;
		}
		if (WorldUIMain.Instance != null) {
			if (WorldUIMain.Instance.isInWorld) {
				WorldUIMain.Instance.isInWorld = false;
			}
			WorldUIMain.Instance.MoveCloud ();
		}
	}

	/// <summary>
	/// Entering an arena zone records it, refreshes the land lock range, and requests the battle
	/// times; other zones only clear isJoin.
	/// </summary>
	public void ChangerWorldServer(int serverid){
		isJoin = (serverid == 13 || serverid == 14 || serverid == 15);
		if (isJoin) {
			serverId = serverid;
			//脱掉海的限制
			if (World.Instance != null) {
				World.Instance.RefreshLockLandForRange ();
			}
			GameSendMsg.C2SGetBattleTimes ();
		}
	}

	public int GetServerId() {
		return serverId;
	}

	public void AddTeleportBuildCount(PBRss rss){
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().AddTeleportBuildCount (rss, TransferDistance);
		}
	}

	/// <summary>
	/// 更新已被传送过去的建筑
	/// </summary>
	/// <param name="ays">Ays.</param>
	public void GetFreedTeleportBuilding(PBInts ays){
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().UpdateFreedTeleportBuilding (ays);
		}
	}


	/// <summary>
	/// Maps an error code to a user message; codes without a case, such as 7, show nothing.
	/// </summary>
	public void ErrorTip(int errorTip = 1,object data = null){
		switch (errorTip)
		{
		case 1:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127166, false, new object[0]);
			break;
		case 2:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-13115, false, new object[0]);
			break;
		case 3:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127142, false, new object[0]);
			break;
		case 4:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127141, false, new object[0]);
			break;
		case 5:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127143, false, new object[0]);
			break;
		case 6:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127135, false, new object[0]);
			break;
		case 8:
			// Code 8 expects data to be a boxed int of seconds; unboxing anything else throws. The
			// seconds are appended to text 2698 as hours, minutes and seconds.
			int time = (int)data;
			ErrorBox.InitErrorBoxMild (string.Format ("{0}{1}", ExlDataMgr.GetText (2698), DateTimeExtend.ToHourMinuteSecondString (time)), false, 0);
			break;
		case 9:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127147, false, new object[0]);
			break;
		case 10:
			// Code 10 passes the value from config row 8 as the message argument.
			int type = int.Parse (ExlDataMgr.BattleConfig.GetRowById (8).GetRowField (ExlField_BattleConfig.Arg1).ToString ());
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127140, false, new object[] { type });
			break;
		case 11:
			Singleton<MessageTotalMgr>.Instance.PushMessage (-127148, false, new object[0]);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Both overloads call the current duel field without a null check, so a field must exist
	/// before they are used.
	/// </summary>
	public Color GetBuildingColor(PBRss rss,LeagueColorType type){
		return GetCurrentDuelBean ().GetBuildColor (rss, type);
	}

	public Color GetBuildingColor(BuildingBean bbBean,LeagueColorType type){
		return GetCurrentDuelBean ().GetBuildColor (bbBean, type);
	}

	public bool GetJoinState() {
		return isJoin;
	}

	public int GetTransferDistance(){
		return TransferDistance;
	}
	/// <summary>
	/// Only checks that a transfer-range building exists; GetFreeTransfer below also asks that
	/// building whether the transfer is free.
	/// </summary>
	public bool GetTransferContain(WorldUnit unit){
		if (GetCurrentDuelBean () != null) {
			//不足以再计算一次免费，只要包含即可
			return GetCurrentDuelBean ().GetTransferContain (unit, TransferDistance) != null;
		}
		return false;
	}

	public bool GetFreeTransfer(WorldUnit unit){
		if (GetCurrentDuelBean () != null) {
			BuildingBean bean = GetCurrentDuelBean ().GetTransferContain (unit, TransferDistance);
			if (bean != null) {
				return bean.GetFreeTransfer ();
			}
		}
		return false;
	}

	//是否可以进行迁城
	public bool CanTransfer(){
		if (GetCurrentDuelBean () != null) {
			return GetCurrentDuelBean ().CanTransfer ();
		}
		return false;
	}

	/// <summary>
	/// Stores the war info first so that the settlement panel, opened when isFinish is 1, shows the
	/// updated data.
	/// </summary>
	public void BattleBermudaWarInfo(S2CBattleBermudaWarInfos ays){
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().SetWarInfo (ays);
			//结算
			if (ays.isFinish == 1) {
				LeagueSettlementPanel panel = (LeagueSettlementPanel)WorldUIMain.Instance.OpenWindowsBase ("Prefabs/LeagueMatch/LeagueSettlementPanel", 0);
				panel.SetDuelFieldInfo ();
			}
		}
	}

	public void OnUpdate(){
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().OnUpdate ();
		}
	}

	public long GetBuildOpenTime(LeagueLandType landType){
		return GetCurrentDuelBean ().GetTargetOpenTime ((int)landType);
	}
		
	/// <summary>
	/// Stores the ranking and, unless the game is running on the audit service, requests photos for
	/// every ranked role with type 4.
	/// </summary>
	public void BermudaWarRanking(S2CCommonRanking ays){
		rankerList = ays.ranking;
		if (rankerList != null) {
			List<long> ids = new List<long> ();
			for (int i = 0; i < rankerList.Count; i++) {
				ids.Add (rankerList [i].role_id);
			}
			if (ids.Count > 0 && Singleton<Game>.Instance.IfInAuditService() == false) {
				long roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id;
                GameSendMsg.C2SGetUploadPhotos(4, roleId, ids);
			}
		}
	}

	/// <summary>
	/// Returns null for an index outside the list or when no ranking has been received.
	/// </summary>
	public PBRanker GetRanker(int index){
		if (rankerList == null) {
			return null;
		}
		if (index > -1 && index < rankerList.Count) {
			return rankerList [index];
		}
		return null;
	}

	public void BermudaWarRemind(){
		ErrorBox.InitErrorBox (ExlDataMgr.GetTranslation ("{1712742}"), false, false, -500);
	}

	public void GetBermudaWarMembers(S2CBermudaWarAllianceMembers ays){
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().GetBermudaWarMembers (ays.inWarMembers, ays.memberReminds);
		}
	}

	/// <summary>
	/// Copies avatars onto matching rankers and removes each used entry from the message's list, so
	/// later searches are shorter and the message is changed. Game.S2CRankingAvatarCustoms is
	/// called even when nothing matched.
	/// </summary>
	public void InitRankingAvatars(S2CRoleAvatars ays){
		if (rankerList != null && ays.showAvatars != null) {
			for (int i = 0; i < rankerList.Count; i++) {
				for (int j = ays.showAvatars.Count - 1; j > -1; j--) {
					if (ays.showAvatars [j].roleId == rankerList [i].role_id) {
						rankerList [i].avatar = ays.showAvatars [j].avatar;
						rankerList [i].avatarCustom = ays.showAvatars [j].avatarCustom;
						ays.showAvatars.RemoveAt (j);
						break;
					}
				}
			}
		}
		Game.S2CRankingAvatarCustoms (); 
	}

	public void BattleCanSignupAlliances(S2CBattleAlliances pbdata) {
		canSignList = pbdata.battleAlliances;
		if (canSignList != null && canSignList.Count > 0) {
			canSignList.Sort (AllianceSort);
		}
	}
		
	/// <summary>
	/// Sorts by descending alliance power with nulls last; equal powers compare as 0.
	/// </summary>
	int AllianceSort(S2CBattleAlliance x,S2CBattleAlliance y) {
		if (x == null && y == null) {
			return 0;
		}
		if (x == null) {
			return 1;
		}
		if (y == null) {
			return -1;
		}
		if(x.alliancePower == y.alliancePower) {
			return 0;
		}else if (x.alliancePower < y.alliancePower) {
			return 1;
		}else if (x.alliancePower > y.alliancePower) {
			return -1;
		}
		return 0;
	}

	public List<S2CBattleAlliance> GetCanSignList() {
		return canSignList;
	}

	/// <summary>
	/// Requests the sign-up alliance list once per manager instance while the activity countdown is
	/// positive; nothing in this class clears isGetFightList.
	/// </summary>
	public void OpenLeaguePanel() {
		if (GetBean () != null) {
			int act = GetBean ().GetActivityCD ();
			if (act > 0 && !isGetFightList) {
				isGetFightList = true;
				GameSendMsg.C2SBattleCanSignupAlliances ();
			}
		}
	}


	public bool GetConfirmedState() {
		return isNeedConfirm;
	}

	/// <summary>
	/// Asks the server whether sign-up needs confirmation, only during the SignUp state.
	/// </summary>
	public void GetNeedRedPoint(){
		if (GetBean ().GetState () != LeagueMatchState.SignUp) {
			return;
		}
		isGetNeedConfirm = true;
		GameSendMsg.C2SBattleNeedConfirmSignUp ();
	}

	public void SetBattleConfirmedAvatars(S2CRoleAvatars ays) {
		if (SignUpBeanList != null) {
			for (int i = 0; i < SignUpBeanList.Count; i++) {
				SignUpBeanList [i].SetBattleConfirmedAvatars (ays);
			}
		}
	}

	public void S2CBattleNeedConfirmSignup(PBInt ays) {
		isNeedConfirm = ays.value == 1;
	}

	TimeCompetitionBean tempConfirmBean = null;
	/// <summary>
	/// Unsigned slots are ignored. Otherwise the loading indicator is shown and the slot is kept so
	/// the reply can be routed to it.
	/// </summary>
	public void C2SBattleConfirm(TimeCompetitionBean bean){
		if (!bean.GetSignState ()) {
			return;
		}
		LittleLoading.Open ();
		tempConfirmBean = bean;
		GameSendMsg.C2SBattleConfirm(bean.GetId());
	}

	/// <summary>
	/// tempConfirmBean is cleared after every reply. isNeedConfirm can only go from true to false
	/// here: it stays true only if the reply value is 0.
	/// </summary>
	public void S2CBattleConfirm(PBInt ays){
		LittleLoading.Close ();
		if (tempConfirmBean != null) {
			tempConfirmBean.S2CBattleConfirm (ays);
		}
		tempConfirmBean = null;
		isNeedConfirm = isNeedConfirm && ays.value == 0;
	}

	public void S2CBattleConfirmMembers(S2CBattleConfirmMembers ays) {
		if (TimeCompetitionBeanList == null) {
			return;
		}
		TimeCompetitionBean tcBean = TimeCompetitionBeanList.Find (p => p.GetId () == ays.battleTimeId);
		if (tcBean != null) {
			tcBean.S2CBattleConfirmMembers (ays);
		}
	}

	public void S2CBermudaWarWinRanking(S2CBattleAlliances ays){
		LittleLoading.Close ();
	}


	/// <summary>
	/// Returns true the first time it is called in each new 30-minute bucket of server time. For
	/// example, 3,700,000 ms gives bucket 2; the first call stores 2 and returns true, and a second
	/// call in that bucket returns false.
	/// </summary>
	public bool GetData(LMDataType btnType, long serverTime) {
		if (dataTimeDic == null) {
			dataTimeDic = new Dictionary<LMDataType, int> ();
		}
		if (!dataTimeDic.ContainsKey (btnType)) {
			dataTimeDic.Add (btnType, 0);
		}
		// serverTime / halfTime is integer long division, so the result is already floored before
		// Mathf.FloorToInt.
		int time = Mathf.FloorToInt (serverTime / halfTime);
		bool isLaterBucket = time > dataTimeDic [btnType];
		if (isLaterBucket) {
			dataTimeDic [btnType] = time;
		}
		return isLaterBucket;
	}

	public void S2CBattleTop(S2CBattleTop ays) {
		GetBean ().SetCurrentRow (ays);
	}

	public void S2CBattleTopSelectTime(PBBattleSelectTime ays) {
		LittleLoading.Close ();
		battleSelectTime = ays;
	}

	public List<PBBattleSelectTimeInfo> GetSelectTimeList() {
		if (battleSelectTime == null) {
			return null;
		}
		return battleSelectTime.times;
	}

	/// <summary>
	/// Same rebuild-or-merge logic as BattleGetBattleTimes, but without ScreenOut filtering.
	/// </summary>
	public void S2CBattleTopGetBattleTimes(S2CBattleTopTimes ays){
		LittleLoading.Close ();
		if (TimeCompetitionBeanList == null) {
			TimeCompetitionBeanList = new List<TimeCompetitionBean> ();
		}
		if (dayList == null) {
			dayList = new List<int> ();
		}
		S2CBattleTopTime v0 = null;
		if (TimeCompetitionBeanList.Count > 0) {
			v0 = ays.battleTopTimes.Find (p => p.battleTimeId == TimeCompetitionBeanList [0].GetId ());
		}
		TimeCompetitionBean tcBean = null;
		SignUpBeanList.Clear ();
		currentDuelBean = null;
		if (v0 == null) {
			dayList.Clear ();
			TimeCompetitionBeanList.Clear ();
			for (int i = 0; i < ays.battleTopTimes.Count; i++) {
				// Both the rebuild path and the merge path below pass the begin and end times from
				// the message.
				tcBean = new TimeCompetitionBean (ays.battleTopTimes [i].battleTimeId,ays.battleTopTimes[i].beginTime,ays.battleTopTimes[i].endTime);
				TimeCompetitionBeanList.Add (tcBean);
				int tempDayId = tcBean.GetDayId ();
				if (!dayList.Contains (tempDayId)) {
					dayList.Add (tempDayId);
				}
				tcBean.SetAllianceList (ays.battleTopTimes [i]);
				if (tcBean.GetSignState ()) {
					SignUpBeanList.Add (tcBean);
					currentDuelBean = tcBean.GetDFBeanForAlliance (Game.AlliancesMgr.AllianceInfo.id);
				}
				tcBean = null;
			}
		} else {
			for (int i = 0; i < ays.battleTopTimes.Count; i++) {
				tcBean = TimeCompetitionBeanList.Find (p => p.GetId () == ays.battleTopTimes [i].battleTimeId);
				if (tcBean == null) {
					tcBean = new TimeCompetitionBean (ays.battleTopTimes [i].battleTimeId,ays.battleTopTimes[i].beginTime,ays.battleTopTimes[i].endTime);
					TimeCompetitionBeanList.Add (tcBean);
					int tempDayId = tcBean.GetDayId ();
					if (!dayList.Contains (tempDayId)) {
						dayList.Add (tempDayId);
					}
				}
				tcBean.SetAllianceList (ays.battleTopTimes [i]);
				if (tcBean.GetSignState ()) {
					SignUpBeanList.Add (tcBean);
					currentDuelBean = tcBean.GetDFBeanForAlliance (Game.AlliancesMgr.AllianceInfo.id);
				}
				tcBean = null;
			}
		}
		isSign = SignUpBeanList.Count > 0;
		if (isSign && GetBean().GetState() == LeagueMatchState.SignUp) {
			for (int i = 0; i < SignUpBeanList.Count; i++) {
				GameSendMsg.C2SBattleConfirmMembers (SignUpBeanList [i].GetId ());
			}
		}
		TimeCompetitionBeanList.Sort (TimeCompetitionBean.Sort);
		InitDuelBean ();
	}

	/// <summary>
	/// Returns the cached ranking immediately, possibly null, while a refresh is requested when the
	/// cache is empty or a new 30-minute bucket has started. The reply is stored under the most
	/// recently requested type.
	/// </summary>
	public S2CBattleCycleRank GetCycleRank(int cycleRankType) {
		this.cycleRankType = cycleRankType;
		if (cycleRankType == 1) {
			if (CycleRankAll == null || GetData (LMDataType.CycleRankAll, Game.GetServerTimeMilliseconds ())) {
				LittleLoading.Open ();
				GameSendMsg.C2SGetCycleRank (cycleRankType);
			}
			return CycleRankAll;
		} else {
			if (CycleRank == null || GetData (LMDataType.CycleRank, Game.GetServerTimeMilliseconds ())) {
				LittleLoading.Open ();
				GameSendMsg.C2SGetCycleRank (cycleRankType);
			}
			return CycleRank;
		}
	}

	/// <summary>
	/// Same caching scheme as GetCycleRank, applied to the top rankings.
	/// </summary>
	public S2CBattleCycleRank GetTopRank(int topRankType) {
		this.topRankType = topRankType;
		if (topRankType == 1) {
			if (TopRankAll == null || GetData (LMDataType.TopRankAll, Game.GetServerTimeMilliseconds ())) {
				LittleLoading.Open ();
				GameSendMsg.C2SGetTopRank (topRankType);
			}
			return TopRankAll;
		} else {
			if (TopRank == null || GetData (LMDataType.TopRank, Game.GetServerTimeMilliseconds ())) {
				LittleLoading.Open ();
				GameSendMsg.C2SGetTopRank (topRankType);
			}
			return TopRank;
		}
	}

	public void S2CBattleCycleRank(S2CBattleCycleRank ays) {
		LittleLoading.Close ();
		if (cycleRankType == 1) {
			CycleRankAll = ays;
		} else {
			CycleRank = ays;
		}
	}

	public void S2CGetTopRank(S2CBattleCycleRank ays) {
		LittleLoading.Close ();
		if (topRankType == 1) {
			TopRankAll = ays;
		} else {
			TopRank = ays;
		}
	}

	public void BattleSetTopMembers(S2CBattleTopSetMembers ays){
		LittleLoading.Close ();
	}

	/// <summary>
	/// Updates the current field's members and also rebuilds the top member selection from the same
	/// list.
	/// </summary>
	public void BattleGetTopMemebers(S2CBattleTopGetMembers ays){
		LittleLoading.Close ();
		if (GetCurrentDuelBean () != null) {
			GetCurrentDuelBean ().SetMembers (ays.battleTimeId, ays.members);
		}
		BuildTopMembers (ays.members);
	}

	/// <summary>
	/// Keeps tempTopMembers equal to the incoming member set. New ids get a selected
	/// BattleRoleBean, existing entries keep their state, and ids missing from the list are
	/// removed. For example, keys {1, 2} with members [2, 3] add 3 and remove 1.
	/// </summary>
	void BuildTopMembers(List<long> members) {
		if (tempTopMembers == null) {
			tempTopMembers = new Dictionary<long, BattleRoleBean> ();
		}
		// Starts as every existing key; each id found in members is struck off, so whatever is
		// left must be removed.
		List<long> removeList = new List<long> ();
		foreach(long key in tempTopMembers.Keys) {
			if (!removeList.Contains (key)) {
				removeList.Add (key);
			}
		}
		for (int i = 0; i < members.Count; i++) {
			if (!tempTopMembers.ContainsKey (members [i])) {
				BattleRoleBean bBean = new BattleRoleBean (members [i]);
				bBean.Select (true);
				tempTopMembers.Add (members [i], bBean);
			}
			for(int j = 0; j < removeList.Count; j++) {
				if (members [i] == removeList [j]) {
					removeList.RemoveAt (j);
					break;
				}
			}
		}
		//剔除掉不存在排行榜中的联盟成员
		for (int i = 0; i < removeList.Count; i++) {
			tempTopMembers.Remove (removeList[i]);
		}
	}

	public Dictionary<long, BattleRoleBean> GetTopMembers() {
		return tempTopMembers;
	}
}
