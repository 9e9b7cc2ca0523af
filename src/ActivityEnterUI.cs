/*
 * One activity button, city or world, with a countdown label, an icon, a rotation tween and an
 * effect; ActivityEnter calls one of the three icon setters each second. Each setter hides the
 * whole button when time is 0 or less. Otherwise it shows the button and updates the label, and it
 * reloads the icon and replays the tween only when the type differs from lastEventType. Clicking
 * opens the activity panel.
 */
using System;
using UnityEngine;
public class ActivityEnterUI : MonoBehaviour {
	public UITexture EventIcon;
	public UILabel TimeLabel;
	public GameObject Effect;
	public GameObject CrossServerObj;
	int lastEventType = 0;
	TweenRotation tween;
	/// <summary>
	/// Re-lays out the parent UIGrid, since showing or hiding sibling buttons changes the layout;
	/// OnEnable defers this by 0.2 s.
	/// </summary>
	public void Reposition()
	{
		if (grid != null) {
			grid.Reposition ();
			grid.repositionNow = true;
		}
	}
	void Awake()
	{
		//特效层级为77，刚好包住打开活动详情界面有loading页面
		if (CrossServerObj != null) {
			UIAnimationCtrl ani = CrossServerObj.GetComponent<UIAnimationCtrl>();
			ani.SetDepth(77);
		}
		if (EventIcon != null) {
			tween = EventIcon.GetComponent<TweenRotation>();
		}
		if (TimeLabel != null) {
			TimeLabel.gameObject.SetActive(false);
		}
		Effect.SetActive(false);
		// grid is null when the parent has no UIGrid, which Reposition checks.
		grid =  transform.parent.gameObject.GetComponent<UIGrid>();
	}
	void OnEnable()
	{
		Invoke ("Reposition",0.2f);
	}
	UIGrid grid;
	/// <summary>
	/// 设置活动图标
	/// </summary>
	/// <param name="objType"></param> 活动目标类型
	/// <param name="activityType"></param>活动类别
	/// <param name="time"></param> 活动剩余时间
	public void SetActivityIcon(int objType,int activityType, int time)
	{
		if (CrossServerObj != null) {
			CrossServerObj.SetActive(false);
		}
		// Hiding deactivates this whole object; ActivityEnter.Refresh activates it again.
		if (time <= 0) {
			SetBtnActive(false);
			return;
		}
		SetBtnActive(true);
		Effect.SetActive(true);
		string timeStr = DateTimeExtend.ToSmartTimeFormatString(time);
		if (TimeLabel != null) {
			TimeLabel.text = timeStr;
		}
		if (TimeLabel != null && !TimeLabel.gameObject.activeSelf) {
			TimeLabel.gameObject.SetActive(true);
		}
		string path = string.Empty;
		// Comparing with lastEventType limits the texture load and tween restart to type changes
		// rather than every tick.
		if (activityType != lastEventType) {
			if (tween != null) {
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			path = ExlField_Event.GetActivityIconPath(objType,activityType);
			if (EventIcon != null) {
				EventIcon.gameObject.SetActive(true);
				EventIcon.mainTexture = GameAssetCache.LoadTexture(path);
				// These two icons keep their native size; any other is forced to 80 by 80.
				if (path.Equals("Textures/NewCommonIcons/YJ-caiji")  || path.Equals("Textures/CommonIcons/SJ-gongji")) {
					EventIcon.MakePixelPerfect();
				}else {
					EventIcon.width = 80;
					EventIcon.height =80;
					
				}
			}
			lastEventType = activityType;
		}
	}
	public void SetBossIcon()
	{
		if (CrossServerObj != null) {
			CrossServerObj.SetActive(false);
		}
		// The remaining time comes from WorldBossMgr, not from the caller's countdown.
		int time = Game.WorldBossMgr.HaveStartWorldBoss();
		int bbosstype =100;
		if (time <= 0) {
			SetBtnActive(false);
			return;
		}
		SetBtnActive(true);
		Effect.SetActive(true);
		string timeStr = DateTimeExtend.ToSmartTimeFormatString(time);
		if (TimeLabel != null) {
			TimeLabel.text = timeStr;
		}
		if (TimeLabel != null && !TimeLabel.gameObject.activeSelf) {
			TimeLabel.gameObject.SetActive(true);
		}
		string path = string.Empty;
		if (bbosstype != lastEventType) {
			if (tween != null) {
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			path = "Textures/NewCommonIcons/HDTB-BOSS";
			if (EventIcon != null) {
				EventIcon.gameObject.SetActive(true);
				EventIcon.mainTexture = GameAssetCache.LoadTexture(path);
				EventIcon.width = 80;
				EventIcon.height =80;
			}
			// Records 100 so the boss icon is not reloaded on the next tick.
			lastEventType = bbosstype;
		}
	}
	public void SetCrossServerIcon()
	{
		int time = (int)Game.CrossServerMgr.CountDowm;
		int bbosstype =(int)ActivityEnum.CrossServerIcon;
		// The cross-server object is shown and EventIcon is hidden, instead of loading a texture.
		if (CrossServerObj != null) {
			CrossServerObj.SetActive(true);
		}
		if (time <= 0) {
			SetBtnActive(false);
			return;
		}
		SetBtnActive(true);
		Effect.SetActive(true);
		string timeStr = DateTimeExtend.ToSmartTimeFormatString(time);
		if (TimeLabel != null) {
			TimeLabel.text = timeStr;
		}
		if (TimeLabel != null && !TimeLabel.gameObject.activeSelf) {
			TimeLabel.gameObject.SetActive(true);
		}
		if (bbosstype != lastEventType) {
			if (tween != null) {
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			if (EventIcon != null) {
				EventIcon.gameObject.SetActive(false);
			}
			lastEventType = bbosstype;
		}
	}
	void SetBtnActive(bool active)
	{
		gameObject.SetActive(active);
	}
	/// <summary>
	/// Follows the same path as OpenWindow but without waiting for server time or a loading
	/// overlay.
	/// </summary>
	void OnClick()
	{
		Game.CrossServerMgr.SendGetCorssServerTime();
		Game.LeagueMatchMgr.GetNeedRedPoint();
		
		var unittest =  WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Activity/ActivityNewUI");
		if (unittest == null) {
			return;
		}
		((ActivityNewUI)unittest).InitEvent ();
	}
}
