/*
 * Keeps three activity buttons and two red-dot markers in step with game state, and opens the
 * matching panel when a button is clicked. Start stores the static instance and runs Initial,
 * which sets up both supply managers and caches the activity time window, level limit and server
 * match from config tables. Update hides two buttons while a league match is joined; otherwise it
 * re-checks every button at most once per real-time second.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using System.Net.Sockets;
using UnityEngine.UI;

public class CapsuleToysBtnUI : MonoBehaviour
{
	public static CapsuleToysBtnUI Instance = null;		// 单例

	public GameObject CapsuleToysBtn;
	public GameObject NewEggBtn;
	public GameObject IsFirstLogin;

	public GameObject BoxGaChaBtn;
	public GameObject IsFirstBoxGaChaLogin;

	void Start()
	{
		Instance = this;

		Initial();
	}

	long SecondIntSTART = 0;
	long SecondIntEND = 0;
	public void Initial()
	{
		Game.ResupplyMgr.InitResupplyMgr();
		Game.BoxGaChaMgr.InitResupplyMgr();

		string startDate = ExlField_EggActivity.GetStartDate(CYL_STATE);
		SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(startDate));
		
		string overDate = ExlField_EggActivity.GetOverDate(CYL_STATE);
		// Adds 86400 seconds, one day, to the converted over date, so the window ends a day later
		// than that value.
		SecondIntEND = long.Parse(PayAcvitityList.endDateSeconds(overDate)) + 86400;

		limieLevel = int.Parse(ExlField_EggConfig.GetEggConfigArg1((int)Constants.GaChaEggConfig._boxLimieLevel));
		string strCacheContext = ExlField_EggActivity.GetServerIds(CYL_STATE);
		serverList = strCacheContext;
		isCurServer = false;
		// Server ids are '|'-separated entries of "low,high", matched inclusively; entries without
		// exactly two parts are skipped. For example, "1,10|20,30" with current server 25 matches
		// the second entry.
		string[] eggServerContext = strCacheContext.Split('|');
		for (int i = 0; i < eggServerContext.Length; i++) {
			string[] eggServer = eggServerContext[i].Split(',');
			if (eggServer.Length == 2) {
				if (int.Parse(eggServer[0]) <= Singleton<Game>.Instance.CurrentServerId
					&& Singleton<Game>.Instance.CurrentServerId <= int.Parse(eggServer[1])) {
					isCurServer = true;
					break;
				}
			}
		}
	}
	
	private string serverList = string.Empty;
	private float delayTime = 1.0f;
	void Update(){

		// Only CapsuleToysBtn and NewEggBtn are hidden here. Returning early also skips the
		// red-dot updates and BoxGaChaBtn.
		if(Game.LeagueMatchMgr != null
			&& Game.LeagueMatchMgr.GetJoinState()){
			if(CapsuleToysBtn != null && CapsuleToysBtn.activeSelf) {
				CapsuleToysBtn.SetActive(false);
			}
			if(NewEggBtn != null && NewEggBtn.activeSelf) {
				NewEggBtn.SetActive(false);
			}
			return;
		}
		
		// nextTime starts at 0, so the first Update runs the checks at once. After that they run
		// every delayTime seconds.
		if (Time.realtimeSinceStartup > nextTime) {
			nextTime = Time.realtimeSinceStartup + delayTime;

			checkCapsuleToysBtn ();
			checkNewEggBtn ();
			checkBoxGaChaBtn ();
		}
	}

	/// <summary>
	/// Shows the button only outside audit mode, with a CVBase level at or above the config limit,
	/// on a matching server, and with the current seconds inside the cached window. Audit mode and
	/// being outside the window hide it; the other early returns leave it as it is.
	/// </summary>
	void checkCapsuleToysBtn(){
		// 审核不显示
		if (Singleton<Game>.Instance.IfInAuditService ()) {
			if (CapsuleToysBtn != null && CapsuleToysBtn.activeSelf) {
				CapsuleToysBtn.SetActive (false);
			}
			return;
		}

		if (Game.CityMgr == null) {
			return;
		}
		
		if (Game.CityMgr.BuildLevel (BuildingType.CVBase) < limieLevel) {
			return;
		}
		
		if (!isCurServer) {
			return;
		}

		if (Game.CityMgr.BuildLevel (BuildingType.CVBase) < int.Parse (ExlField_EggConfig.GetEggConfigArg1 ((int)Constants.GaChaEggConfig._boxLimieLevel))) {
			return;
		}

		if (SecondIntSTART <= 0 || SecondIntEND <= 0) {
			return;
		}

		long SecondIntCurr = long.Parse (PayAcvitityList.xDateSeconds ());
		if (SecondIntCurr > SecondIntEND || SecondIntCurr < SecondIntSTART) {
			if (CapsuleToysBtn != null && CapsuleToysBtn.activeSelf) {
				CapsuleToysBtn.SetActive (false);
			}
			return;
		}
		
		if (CapsuleToysBtn != null && CapsuleToysBtn.activeSelf) {
			return;
		}

		if (CapsuleToysBtn != null) {
			CapsuleToysBtn.SetActive (true);
		}
	}

	void checkNewEggBtn(){
		// Toggles only when the marker's state equals GetOpenedRed, so it ends up as the inverse:
		// shown while not opened.
		if (IsFirstLogin != null) {
			if (Game.ResupplyMgr != null && IsFirstLogin.activeSelf == Game.ResupplyMgr.GetOpenedRed()) {
				IsFirstLogin.SetActive (!Game.ResupplyMgr.GetOpenedRed ());		// 是否红点 
			}
		}

		if (NewEggBtn == null) {
			return;
		}

		// 审核不显示
		if (Singleton<Game>.Instance.IfInAuditService ())
		{
			if (NewEggBtn.activeSelf) {
				NewEggBtn.SetActive (false);
			}
			return;
		}

		// Visibility follows the manager's answer for the current server time in milliseconds. A
		// null manager hides the button.
		if (Game.ResupplyMgr != null && Game.ResupplyMgr.IsShowNewEggBtn(Game.GetServerTimeMilliseconds())) {
			if (!NewEggBtn.activeSelf) {
				NewEggBtn.SetActive (true);
			}
		} else {
			if (NewEggBtn.activeSelf) {
				NewEggBtn.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Same pattern as checkNewEggBtn, driven by BoxGaChaMgr.
	/// </summary>
	void checkBoxGaChaBtn(){
		if (IsFirstBoxGaChaLogin != null) {
			if (Game.BoxGaChaMgr != null && IsFirstBoxGaChaLogin.activeSelf == Game.BoxGaChaMgr.GetOpenedRed()) {
				IsFirstBoxGaChaLogin.SetActive (!Game.BoxGaChaMgr.GetOpenedRed ());		// 是否红点 
			}
		}

		if (BoxGaChaBtn == null) {
			return;
		}

		// 审核不显示
		if (Singleton<Game>.Instance.IfInAuditService ())
		{
			if (BoxGaChaBtn.activeSelf) {
				BoxGaChaBtn.SetActive (false);
			}
			return;
		}

		if (Game.BoxGaChaMgr != null && Game.BoxGaChaMgr.IsShowNewEggBtn(Game.GetServerTimeMilliseconds())) {
			if (!BoxGaChaBtn.activeSelf) {
				BoxGaChaBtn.SetActive (true);
			}
		} else {
			if (BoxGaChaBtn.activeSelf) {
				BoxGaChaBtn.SetActive (false);
			}
		}
	}

    public void OnClickBtn() { 
		if (UIGuideMgr.Instance.ISGuideforExit ()) {
			return;
		}

		ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/CapsuleToys/CapsuleToysPanel", 0);
	}

	#region 火神补充计划
	/// <summary>
	/// Row selector passed to the ExlField_EggActivity lookups in Initial.
	/// </summary>
	private const int CYL_STATE = 1; 
	public void OnNewEggBtnClick()
	{
		if (UIGuideMgr.Instance.ISGuideforExit ()) {
			return;
		}
		// The opened panel is cast to its type, and Init runs only when the result is non-null.
		ResupplyPanelUI panel = (ResupplyPanelUI)WorldUIMain.Instance.OpenCommonUIPanelBase ("Prefabs/Resupply/ResupplyPanel", 0);

		if (panel != null) {
			panel.Init ();
		}
	}

	public void OnBoxGaChaBtnClick(){
		if (UIGuideMgr.Instance.ISGuideforExit ()) {
			return;
		}
		BoxGaChaPanel panel = (BoxGaChaPanel)WorldUIMain.Instance.OpenCommonUIPanelBase ("Prefabs/ResupplyBoxGaCha/BoxGaChaPanel", 0);
		if (panel != null) {
			panel.Init ();
		}
	}

	int limieLevel = 0;
	bool isCurServer = false;
	#endregion

	float nextTime = 0;


}
