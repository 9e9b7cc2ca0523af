/*
 * Controls two entry buttons on the world screen, one for small wonders and one for the main
 * wonder. Awake hides both buttons. Each button is shown only when its check method finds every
 * configured condition met: base building level, alliance membership, days since game start, a
 * value from the activity manager and the server hour. Update retries the checks about once a
 * second while a button is hidden. The close-mark event hides the small-wonder button when no
 * marks remain. The static Instance points at the most recently awakened object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MinMiracleEnterUI : MonoBehaviour
{
	public GameObject MinMiracleBtn;

	public GameObject MiracleBtn;

	public UIGrid Grid;

	private static MinMiracleEnterUI _instance;

	private bool canSendMsg;

	private float nextTime;

	private float delayTime = 1f;

	public static MinMiracleEnterUI Instance => _instance;

	private void Awake()
	{
		_instance = this;
		Singleton<Game>.Instance.MinmiracleCloseMarkEvent += Refresh;
		canSendMsg = false;
		SetMinmiracleBtnActive(isActive: false);
		SetMiracleBtnActive(isActive: false);
		checkMirMiracleBtn();
	}

	private void OnDestroy()
	{
		Singleton<Game>.Instance.MinmiracleCloseMarkEvent -= Refresh;
	}

	private void Refresh(int wonderId)
	{
		if (Game.MiracleMgr.MinWoderMarkList.Count <= 0)
		{
			SetMinmiracleBtnActive(isActive: false);
		}
	}

	private void Update()
	{
		// Both checks share nextTime: when both buttons are hidden, the first block moves nextTime
		// a second ahead, so the second block waits until the small-wonder button is showing.
		if (!MinMiracleBtn.activeSelf && Time.realtimeSinceStartup > nextTime)
		{
			nextTime = Time.realtimeSinceStartup + delayTime;
			checkMirMiracleBtn();
		}
		if (!MiracleBtn.activeSelf && Time.realtimeSinceStartup > nextTime)
		{
			nextTime = Time.realtimeSinceStartup + delayTime;
			checkMiracleBtn();
		}
	}

	private void checkMirMiracleBtn()
	{
		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg2(159)))
		{
			return;
		}
		if (Game.AlliancesMgr == null || !Game.AlliancesMgr.AllianceState)
		{
			return;
		}
		if (Singleton<Game>.Instance.GameStartDays < int.Parse(ExlField_GameConfig.GetArg1(50)))
		{
			return;
		}
		int time = Game.ActivityMgr.GetTime(-1);
		if (time < int.Parse(ExlField_GameConfig.GetArg1(49)))
		{
			return;
		}
		string timeText = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000), 1);
		DateTime dateTime = Convert.ToDateTime(timeText);
		int hour = dateTime.Hour;
		GameDebug.Log("==MinMiracleBtn curHour ===" + hour);
		// The button shows only while the hour is below the configured value; with a setting of
		// 20, hours 0 through 19 pass.
		if (hour > int.Parse(ExlField_GameConfig.GetArg2(49)) - 1)
		{
			return;
		}
		if (Game.MiracleMgr.MinWoderMarkList.Count == 0)
		{
			return;
		}
		MinMiracleBtn.SetActive(value: true);
		// canSendMsg becomes true only once the button has been shown, and it is later handed to
		// the mark panel.
		canSendMsg = true;
		if (Grid != null)
		{
			Grid.Reposition();
		}
	}

	private void checkMiracleBtn()
	{
		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(159)))
		{
			return;
		}
		if (Game.AlliancesMgr != null && !Game.AlliancesMgr.AllianceState)
		{
			return;
		}
		if (Singleton<Game>.Instance.GameStartDays < int.Parse(ExlField_GameConfig.GetArg1(46)))
		{
			return;
		}
		int thisWeek = (Game.ActivityMgr != null) ? Game.ActivityMgr.GetTime(-1) : 0;
		GameDebug.Log("==MiracleBtn thisweek ===" + thisWeek);
		if (thisWeek < int.Parse(ExlField_GameConfig.GetArg2(46)))
		{
			return;
		}
		string timeText = DateTimeExtend.ToTimeFormatStringByQuan((int)(Game.GetServerTimeMilliseconds() / 1000), 0);
		DateTime dateTime = Convert.ToDateTime(timeText);
		int hour = dateTime.Hour;
		GameDebug.Log("==MiracleBtn curHour ===" + hour);
		// Here the test runs the other way: with a setting of 20 the button shows from hour 19
		// onward.
		if (hour < int.Parse(ExlField_GameConfig.GetArg3(46)) - 1)
		{
			return;
		}
		MiracleBtn.SetActive(value: true);
		if (Grid != null)
		{
			Grid.Reposition();
		}
	}

	public void SetMinmiracleBtnActive(bool isActive)
	{
		// Passing true does not force the button on; it reruns the checks, which may leave it
		// hidden.
		if (isActive)
		{
			checkMirMiracleBtn();
		}
		else
		{
			MinMiracleBtn.SetActive(value: false);
		}
		if (Grid != null)
		{
			Grid.Reposition();
		}
	}

	public void SetMiracleBtnActive(bool isActive)
	{
		if (isActive)
		{
			checkMiracleBtn();
		}
		else
		{
			MiracleBtn.SetActive(value: false);
		}
		if (Grid != null)
		{
			Grid.Reposition();
		}
	}

	public void OnClickBtn()
	{
		if (!Game.AlliancesMgr.AllianceState)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-15008, false);
			return;
		}
		// The mark-state request is sent before the panel opens, and the panel is then initialised
		// with canSendMsg.
		GameSendMsg.SendRequestMarkState();
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/MinMiracle/WorldMinMiracleMarkPanel");
		((WorldMinMiracleMarkPanel)componentBase).Init(canSendMsg);
	}

	public void OnClickMiracleBtn()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		List<int> list = new List<int>();
		list.Add(1);
		list.Add(0);
		WorldUIMain.Instance.OnSceneChange(list);
		WorldUnit worldUnit = World.TransformViewUnitToUnit(513, 1025);
		WorldUIMain.Instance.GotoPositionByUnit(worldUnit.x, worldUnit.y);
	}
}
