/*
 * Shows the alliance donation ranking through a UIWrapContent, with a countdown label. Awake wraps
 * the content in a UIWrapContentHelper whose render event fills each visible item from
 * DonateRankList. Init computes the seconds remaining and refreshes the helper with the list
 * count. Update then lowers the countdown by one each real second.
 */
using System;
using net_pb;
using UnityEngine;

public class AllianceTowerDoanteRankUI : ComponentBase {
	
	public GameObject DoanteRankTable;
	private UIWrapContent wrapContent;
	private UIWrapContentHelper WrapContentHelper;
	public UILabel CountDownLab;
	private float targetTime;
	private float nextTime;    
	private float delayTime = 1;

	void Awake(){
		if (wrapContent == null) {
			wrapContent = DoanteRankTable.GetComponent<UIWrapContent>();
		}
		WrapContentHelper = UIWrapContentHelper.Create (wrapContent);
		WrapContentHelper.OnRenderEvent += UpdateItem;
	}
	
	public void Init() {

		// Today's date at "00:00:00" is rebuilt from the server seconds and parsed. Seven days are
		// added to the date GetMondayDate returns, the result is converted to seconds since 1970,
		// and current server seconds are subtracted to give the time remaining.
		string DateTimeStr = DateTimeExtend.ToTimeFormatStringByQuan ((int)(Game.GetServerTimeMilliseconds () / 1000), 1).ToString () + " 00:00:00";
		DateTime NowTimes = Convert.ToDateTime(DateTimeStr);  
		DateTime dt1970 = new DateTime(1970, 1, 1);
		DateTime today = Game.GetMondayDate(NowTimes).AddSeconds(7 * 24 * 60 * 60);
		TimeSpan ts = today - dt1970;
		int syssec = (int)ts.TotalSeconds;
		targetTime = syssec - (int)(Game.GetServerTimeMilliseconds () / 1000);

		CountDownLab.text = string.Empty;
		WrapContentHelper.ResetScroll ();
		WrapContentHelper.Refresh (Game.AlliancesMgr.DonateRankList.Count, -1, 1);
	}


	void Update() {
		// Uses realtimeSinceStartup, so time scale has no effect. nextTime starts at 0, so the
		// label is written on the first frame, and the countdown stops at 0.
		if (Time.realtimeSinceStartup > nextTime)
		{
			nextTime = Time.realtimeSinceStartup + delayTime;
			
			if(targetTime>0)	
				targetTime-=1;
					
            CountDownLab.text = ExlDataMgr.GetText(2000255) + " " + ((int)targetTime).ToSmartTimeFormatString(); 
		}

	}
	
	void UpdateItem(GameObject go,int realIndex){
		// The absolute value of realIndex is used directly as the index into DonateRankList.
		int topindex =  Mathf.Abs(realIndex);
		SetRankList2 (go, topindex);
	}
	
	void SetRankList2(GameObject go,int index){
		if (Game.AlliancesMgr.DonateRankList.Count > 0 && Game.AlliancesMgr.DonateRankList[index] !=null) {
			// Flags the client's own entry so RankingDetailItemMsg can show it differently; the
			// displayed rank is index + 1.
			bool isMe = Game.AlliancesMgr.DonateRankList[index].role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id ? true : false;
			RankingDetailItemMsg msg =  go.GetComponent<RankingDetailItemMsg>();
			msg.Init(Game.AlliancesMgr.DonateRankList[index],3,index + 1,0,isMe);
		}
	}
}
