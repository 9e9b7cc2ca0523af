/*
 * Shows one timed queue as a countdown with a progress bar and a speed-up label, and reports the
 * queue's end to the server. InitQueueTimeBottomUI stores the queue kind and building id, then
 * FindAQueue picks the first matching entry from the queue manager's list and passes it through
 * QueueTimeUpdate into InitQueueTime. Each frame, Update recomputes the remaining seconds through
 * ShowQueueTime and switches the name label every three seconds. Once the remaining time reaches
 * zero, Update sends C2SQueueTimeOver with the stored type and index and destroys the object.
 * Event handlers are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using net_pb;

public class QueueTimeBottomUI : MonoBehaviour {


	public UILabel labName;

	public UISlider slider;

    public UILabel SpeedUpLabel;

	public UILabel LeftTime;

	/// <summary>
	/// Remaining seconds of the shown queue, capped at AllTime so the bar never goes below zero
	/// progress.
	/// </summary>
	private double lefttime;

    /// <summary>
    /// Set to 3 when alliance help can be asked and 1 otherwise. It becomes 2 once a type 1 queue
    /// drops below FreeTime, and it is sent as the first argument of C2SQueueTimeSpeedUp.
    /// </summary>
    private int queuestate;

    /// <summary>
    /// VIP free-time limit compared against lefttime. It is refreshed by the VIP events and once
    /// per second in Update.
    /// </summary>
    private int FreeTime;

	private long AllTime;

	/// <summary>
	/// One-second timer that throttles the FreeTime refresh in Update.
	/// </summary>
	private float CutDown = 1f;

	private QueueTimeType Queuetype;

	private PBQueueTimeInfo QueueTimeInfo;

	private int BuildingID;

    private bool FirstIn;

	/// <summary>
	/// Seconds left until the name label switches between its two texts.
	/// </summary>
	private float TICKT_TIME = 3f;

	/// <summary>
	/// True means the next switch shows the slot type name; false means it shows the formatted slot
	/// info.
	/// </summary>
	private bool changebol = true;

    /// <summary>
    /// Copy of lefttime; Update treats zero or less as the queue having ended.
    /// </summary>
    private double d_delta;

    /// <summary>
    /// Queue type and index saved by FindAQueue for the end report sent from Update.
    /// </summary>
    private int type;
    private int index;

	void Awake(){
		FreeTime = Game.VIPMgr.GetVIPLimit (VIPEnum.FREE_TIME);
		FirstIn = true;
	}

	void OnEnable(){
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
		Singleton<Game>.Instance.VIPLevel += GetVipFreeTime;
		Singleton<Game>.Instance.VIPTime += GetVipFreeTime;
        // The first enable skips the search. Later enables repeat FindAQueue so a re-shown bar
        // picks up the current queue.
        if (!FirstIn) {
            FindAQueue();
        }
	}

	void OnDisable(){
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
		Singleton<Game>.Instance.VIPLevel -= GetVipFreeTime;
		Singleton<Game>.Instance.VIPTime -= GetVipFreeTime;
        FirstIn = false;
	}


	void Update () {
		if (CutDown > 0) {
			CutDown -= RealTime.deltaTime;
		} else {
			CutDown = 1;
			FreeTime = Game.VIPMgr.GetVIPLimit (VIPEnum.FREE_TIME);
		}
		// For type 1 queues that have args, the first arg value goes into the end report,
		// otherwise "0". The return stops the rest of Update from running on the destroyed object.
		if (d_delta <= 0) {
            if (QueueTimeInfo.type == 1 && QueueTimeInfo.args != null) {
                GameSendMsg.C2SQueueTimeOver(type, index, DateTime.UtcNow.Ticks, QueueTimeInfo.args.values[0]);
            } else {
                GameSendMsg.C2SQueueTimeOver(type, index, DateTime.UtcNow.Ticks, "0");
            }
			DestroyImmediate (gameObject);
			return;
		}
		TICKT_TIME-=RealTime.deltaTime;
		if(TICKT_TIME<=0){   
			if(changebol){
				labName.text=ExlField_SlotsType.GetSlotsShowType(type);
				TICKT_TIME = Mathf.Round(3f);
				changebol = false;
			}else{
				TICKT_TIME = Mathf.Round(3f);

				string text_str=ExlField_SlotsType.GetSlotsShowInfo(type);
				if(QueueTimeInfo.args.values.Count!=0){
					// For type 9 queues with at least three values, only the third value fills the
					// format; all other cases pass every value.
					if(QueueTimeInfo.type==9){
						if(QueueTimeInfo.args.values.Count>=3){
							labName.text = string.Format(text_str,QueueTimeInfo.args.values[2]);
						}else{
							labName.text = string.Format(text_str,QueueTimeInfo.args.values.ToArray());
						}
					}else{
						labName.text = string.Format(text_str,QueueTimeInfo.args.values.ToArray());
					}
				}
				changebol = true;
			}
		}

        ShowQueueTime();
	}

	private void QueueTimeUpdate(PBQueueTimeInfo qInfo){
		// Only queues of this kind are taken. For building queues, args value 3, parsed as an int,
		// must also equal BuildingID.
		if (qInfo.type == (int)Queuetype) {
            if (Queuetype == QueueTimeType.QUEUE_BUILDING) {
                if (int.Parse(qInfo.args.values[3]) == BuildingID) {
                    InitQueueTime(qInfo);
                }
            } else {
                InitQueueTime(qInfo);
            }
		}
	}

    private void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == Queuetype)
        {
            slider.value = 0;
            gameObject.SetActive(false);
        }
	}

    private void InitQueueTime(PBQueueTimeInfo qInfo)
    {
		gameObject.SetActive (true);
		QueueTimeInfo = qInfo;
        AllTime = qInfo.finalTime - qInfo.beginTime; //s
		// Alliance help is offered only when the queue has not been helped, its slot type supports
		// help and the player is in an alliance.
		if (qInfo.is_helped == 0 && ExlField_SlotsType.GetSlotsSupportHelp (qInfo.type) == 1 && Game.AlliancesMgr.AllianceState) {
            queuestate = 3;
            SpeedUpLabel.text = ExlDataMgr.GetText(6034);
		} else {
            queuestate = 1;
            SpeedUpLabel.text = ExlDataMgr.GetText(6035);
		}
		ShowQueueTime ();
	}
		
	private void ShowQueueTime(){
        if (QueueTimeInfo == null)
        {
            return;
        }
        // Converts the server's milliseconds to seconds: with endTime 1000 and a server time of
        // 940000 ms, lefttime is 60.
        lefttime = QueueTimeInfo.endTime - Game.GetServerTimeMilliseconds() / 1000;
		if (lefttime > AllTime) {
			lefttime = AllTime;
		}
		LeftTime.text = ((int)lefttime).ToSmartTimeFormatString();
        d_delta = lefttime;
        // Progress fraction: with AllTime 300 and lefttime 60, the slider gets 240/300 = 0.8.
        double d_have_time = AllTime - d_delta;
        slider.value = (float)(d_have_time / AllTime);
		// FreeTime is re-read before the check, so a raised VIP limit counts. The switch to state
		// 2 happens once and only for type 1 queues.
		if (lefttime < FreeTime) {
            FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
            if (lefttime < FreeTime && queuestate != 2 && QueueTimeInfo.type == 1) {
                queuestate = 2;
                SpeedUpLabel.text = ExlDataMgr.GetText(6033);
				
			}
		}
	}

	private void GetVipFreeTime(){
		FreeTime = Game.VIPMgr.GetVIPLimit (VIPEnum.FREE_TIME);
	}

	/// <summary>
	/// Asks for confirmation, with a different text for forging queues. Confirming calls
	/// Queuetimeover, which sends the delete request.
	/// </summary>
	public void ClickCancle(){
		MessageCase mc=new MessageCase();
		if (Queuetype == QueueTimeType.QUEUE_FORGING) {
            mc.Show(ExlDataMgr.GetText(6028), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null,string.Empty,0);
		} else {
            mc.Show(ExlDataMgr.GetText(6029), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null, string.Empty, 0);
		}
	}

	private void Queuetimeover(object obj){
		GameSendMsg.C2SQueueTimeDelete (QueueTimeInfo);
	}

	public void ClickQueueSpeedUp(){
		//队列加速界面
		if (QueueTimeInfo.is_helped == 1 || ExlField_SlotsType.GetSlotsSupportHelp (QueueTimeInfo.type) != 1 || !Game.AlliancesMgr.AllianceState) {
			ComponentBase _queuetimeSpeedUp = WorldUIMain.Instance.OpenUIWindowBase ("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			if (_queuetimeSpeedUp == null) {
				return;
			}
			((QueueTimeSpeedUp)_queuetimeSpeedUp).InitQueueSpeedUp (QueueTimeInfo.type, QueueTimeInfo.index);
		} else {
			// This branch runs when help can be asked. It sends the speed-up with queuestate,
			// using the first arg value for type 1 queues.
			if (QueueTimeInfo.args != null && QueueTimeInfo.type == 1) {
				GameSendMsg.C2SQueueTimeSpeedUp (queuestate, QueueTimeInfo.type, QueueTimeInfo.index, 0, QueueTimeInfo.args.values [0], 1);
			} else {
				GameSendMsg.C2SQueueTimeSpeedUp (queuestate, QueueTimeInfo.type, QueueTimeInfo.index, 0, "0", 1);
			}
		}
	}

	public void InitQueueTimeBottomUI(QueueTimeType queuetype, int builingid = 0){
		Queuetype = queuetype;
		BuildingID = builingid;
        FindAQueue();
	}

    /// <summary>
    /// Takes the first queue of this type (for building queues, of this building). Its type and index are stored for the end report.
    /// </summary>
    private void FindAQueue()
    {
        for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
        {
            var queueTimeInfo = Game.QueTimeMgr.QueueTimeList[i];
            if (queueTimeInfo.type == (int)Queuetype && (Queuetype != QueueTimeType.QUEUE_BUILDING || int.Parse(queueTimeInfo.args.values[3]) == BuildingID))
            {
                gameObject.SetActive(true);
                type = queueTimeInfo.type;
                index = queueTimeInfo.index;
                QueueTimeUpdate(queueTimeInfo);
                return;
            }
        }
        // If nothing matched and no queue was ever shown, the bar hides itself.
        if (QueueTimeInfo == null)
        {
            Close();
        }
    }

	/// <summary>
	/// Hides the bar and resets the slider without destroying it, so it can be shown again later.
	/// </summary>
	public void Close(){
		slider.value = 0;
		gameObject.SetActive(false);
	}
}
