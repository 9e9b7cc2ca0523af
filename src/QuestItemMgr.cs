/*
 * Drives one row of the daily, alliance or VIP quest list from a server S2CDailyMissionInfo. Init
 * chooses the layout. When the player's VIP limit row grants no-time for alliance or daily quests
 * and VIP is active, the row shows only auto-complete or a countdown. Otherwise the start and
 * collect buttons follow the quest state. QueueTimeState shows a countdown only when the queue of
 * the row's tab holds this row's QuestId, and it records that queue in qTime. OnEnable hides the
 * timer and checks it again through RefreshQueueTime, which does nothing before Init has stored
 * mInfo.
 */
using UnityEngine;

using net_pb;


public class QuestItemMgr :MonoBehaviour
{
	public int QuestId;
	public UILabel QuestName;
	public UILabel TimeLabel;
	public GameObject startBtn;
	public UILabel StartBtnLabel;
	public UILabel StartBtnTimeLabel;
	public UISprite StartBtnTimeBg;
	public GameObject collectBtn;
	public GameObject tanhaoSprite;
	public GameObject autoComplete;
	public UISprite BackSprite;
	public QuestReward Reward;

	public UISprite Bg;

	private S2CDailyMissionInfo mInfo;
	public UnityEngine.GameObject Arrow;
	public TweenScale  Ts;
	/// <summary>
	/// Arrow scales: an x of -1 mirrors the arrow horizontally, and 1 restores it.
	/// </summary>
	private Vector3 ChangeUp = new Vector3(-1,1,1);
	private Vector3 ChangeDown = new Vector3(1,1,1);

	public QueueTimeStudyList Queuetime;
	/// <summary>
	/// The queue whose countdown this row shows. It stays QUEUE_NULL until QueueTimeState finds a
	/// match.
	/// </summary>
	private QueueTimeType qTime = QueueTimeType.QUEUE_NULL;

	/// <summary>
	/// Title colors per quality. Gray is white.
	/// </summary>
	Color Gray = Color.white;
	Color Green = new Color(160/255f,1,131/255f);
	Color Blue = new Color(132/255f,248/255f,1);
	Color Purple = new Color(233/255F,153/255F,1);
	Color Yellow = new Color(1,239/255F,107/255F);


	Color SpriteGray = Color.white;
	Color SpriteGreen = new Color(76/255f,1,105/255f);
	Color SpriteBlue = new Color(36/255f,204/255f,253/255f);
	Color SpritePurple = new Color(170/255f,78/255f,1);
	Color SpriteYellow = new Color(234/255f,205/255f,71/255f);

	Color BlueStartBtnLabel = new Color(75/255f,182/255f,241/255f);

	void OnEnable()
	{
		Queuetime.gameObject.SetActive(false);
		RefreshQueueTime();
	}

	void OnDisable()
	{
	}


	/// <summary>
	/// Collapses the tween only when its object is active and its y scale is exactly 1.
	/// </summary>
	public void ResetTween()
	{
		if(Ts.gameObject.activeSelf)
		{
			if(Ts.transform.localScale.y == 1)
			{
				Ts.ResetToBeginning();
				Ts.gameObject.SetActive(false);
			}
		}
	}

	private void Instance_QueueTimeFinish(QueueTimeType type)
	{
		// Reacts only after a countdown was started for this row and the finished queue is that
		// same one. It then shows collect and asks the parent UITable to lay out again, which
		// needs the parent to have a UITable.
		if(qTime != QueueTimeType.QUEUE_NULL && type == qTime)
		{
			Reward.transform.localPosition = new Vector3(-13,-5,0);
			collectBtn.SetActive(true);
			tanhaoSprite.SetActive(false);
			transform.parent.GetComponent<UITable>().repositionNow = true;
		}
	}

	public void OnStartBtnClick()
	{
		GameSendMsg.C2SDoDailyMission(mInfo.id,mInfo.type);
	}

	private void OnCollectBtnClick()
	{
		LittleLoading.Open(5f);
		GameSendMsg.C2SDeliverMission(mInfo.type,mInfo.id);
	}

	private void OnAutoCompleteClick()
	{
		if(Game.VIPMgr.GetifActive())
		{
			OnCollectBtnClick();
		}
		else
		{
			WorldUIMain.Instance.OpenUIWindowBase("Prefabs/VIP/VIPQuests");
		}
	}

	/// <summary>
	/// For daily, alliance and VIP tabs, an empty queue resets the reward position and stops. Other
	/// tab types fall through, and QueueTimeState then returns early for them.
	/// </summary>
	private void RefreshQueueTime()
	{
		if(mInfo==null)
		{
			return;
		}

		if(mInfo.type == (int)QuestTab.QUEST_TAB_DAILY)
		{
			PBQueueTimeInfo queinfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY);
			if(queinfo == null)
			{
				Reward.transform.localPosition = new Vector3(-13,-5,0);
				return;
			}
		}

		if(mInfo.type ==(int)QuestTab.QUEST_TAB_ALLIANCE)
		{
			PBQueueTimeInfo queinfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_ALLIANCE);
			if(queinfo == null)
			{
				Reward.transform.localPosition = new Vector3(-13,-5,0);
				return;
			}

		}
		
		if(mInfo.type == (int)QuestTab.QUEST_TAB_VIP)
		{
			PBQueueTimeInfo queinfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_VIP);
			if(queinfo == null)
			{
				Reward.transform.localPosition = new Vector3(-13,-5,0);
				return;
			}
		}

		QueueTimeState(mInfo);
	}

	/// <summary>
	/// The queue is chosen from the stored mInfo tab, not from dailyInfo, so mInfo must be set
	/// first. The timer starts only when the queue's first argument parses to this row's id. For
	/// example, "1203" with QuestId 1203 starts it. int.Parse throws if that argument is not
	/// numeric.
	/// </summary>
	public void QueueTimeState(S2CDailyMissionInfo dailyInfo)
	{
		if(dailyInfo.id != QuestId)
		{
			return;
		}

		QueueTimeType queueType;
		if(mInfo.type == (int)QuestTab.QUEST_TAB_DAILY)
		{
			queueType = QueueTimeType.QUEUE_QUESTDAILY;
		}
		else if(mInfo.type == (int)QuestTab.QUEST_TAB_ALLIANCE)
		{
			queueType = QueueTimeType.QUEUE_ALLIANCE;
		}
		else if(mInfo.type == (int)QuestTab.QUEST_TAB_VIP)
		{
			queueType = QueueTimeType.QUEUE_VIP;
		}
		else
		{
			return;
		}

		PBQueueTimeInfo queinfo = Game.QueTimeMgr.GetQueueTimeInfo(queueType);
		if(queinfo == null)
		{
			Reward.transform.localPosition = new Vector3(-13,-5,0);
			return;
		}

		int queueQuestId = int.Parse(queinfo.args.values[0]);
		if(queueQuestId != QuestId)
		{
			return;
		}

		CreatQueueTime(queueType);
		qTime = queueType;
	}


	private void CreatQueueTime (QueueTimeType queueType)
	{
		Queuetime.gameObject.SetActive(true);
		Queuetime.QueueTimeStudyInfo(queueType);
	}

	public void Init(S2CDailyMissionInfo info)
	{
		// The row resets its visuals first, because list rows may be reused for different quests.
		Arrow.transform.localScale = ChangeUp;
		Queuetime.gameObject.SetActive(false);
		startBtn.SetActive(false);
		collectBtn.SetActive(true);
		tanhaoSprite.SetActive(true);
		autoComplete.SetActive(true);
		startBtn.gameObject.name = "startBtn" + info.id;

		ExlRow row = ExlDataMgr.VIPLimit.GetRowById(Singleton<Game>.Instance.ClientRoleInfo.vip_level);
		// VIP no-time alliance path. A given quest shows the exclamation mark and may start a
		// countdown. Any other state offers auto-complete. The start and collect buttons are
		// hidden, and TimeLabel is not set.
		if(row!=null && (int)row.GetRowField(ExlField_VIPLimit.AllianceQuestNoTime)>0 && info.type == (int)QuestTab.QUEST_TAB_ALLIANCE && Game.VIPMgr.GetifActive())
		{
			mInfo = info;

			QuestId = mInfo.id;

			ExlRow queRow = ExlDataMgr.QuestType.GetRowById(mInfo.quality);

			SetQuality(queRow);

			ExlRow quesRow = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);

			QuestName.text = ExlDataMgr.GetTranslation(quesRow.GetRowField(ExlField_DailyQuestArg.Name).ToString());


			if(mInfo.state == (int)QuestState.QUEST_STATE_GIVED)
			{
				QueueTimeState(info);
				tanhaoSprite.SetActive(true);
				autoComplete.SetActive(false);
			}
			else
			{
				tanhaoSprite.SetActive(false);
				autoComplete.SetActive(true);
			}

			startBtn.SetActive(false);
			collectBtn.SetActive(false);
			Reward.Init(info.rewards,Bg);
			return;
		}

		// Same as the alliance path, using the daily no-time flag.
		if(row!=null && (int)row.GetRowField(ExlField_VIPLimit.DailyQuestNoTime)>0 &&  info.type == (int)QuestTab.QUEST_TAB_DAILY && Game.VIPMgr.GetifActive())
		{
			mInfo = info;

			QuestId = mInfo.id;

			ExlRow queRow = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
			
			SetQuality(queRow);
			
			ExlRow quesRow = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
			
			QuestName.text = ExlDataMgr.GetTranslation(quesRow.GetRowField(ExlField_DailyQuestArg.Name).ToString());
			if(mInfo.state == (int)QuestState.QUEST_STATE_GIVED)
			{
				QueueTimeState(info);
				tanhaoSprite.SetActive(true);
				autoComplete.SetActive(false);
			}
			else
			{
				tanhaoSprite.SetActive(false);
				autoComplete.SetActive(true);
			}
			
			startBtn.SetActive(false);
			collectBtn.SetActive(false);
			Reward.Init(info.rewards,Bg);

			return;
		}

		 
		mInfo = info;
		
		QuestId = mInfo.id;

		// Normal path. This also starts the countdown when this quest is the one in its queue.
		QueueTimeState(info);

		Reward.Init(info.rewards,Bg);
		ExlRow queRow2 = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
		
		SetQuality(queRow2);

		ExlRow quesRow2 = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
		
		QuestName.text = ExlDataMgr.GetTranslation(quesRow2.GetRowField(ExlField_DailyQuestArg.Name).ToString());

		TimeLabel.text = mInfo.time.ToSmartTimeFormatString();
	
		// When another quest of the same type is in progress, the start button is shown but
		// disabled and greyed.
		bool ifdialing = QuestMgr.IsQuestDoingByType(mInfo.type);


		if(mInfo.state == (int)QuestState.QUEST_STATE_INIT)
		{
			startBtn.SetActive(true);
			if(ifdialing)
			{
				startBtn.GetComponent<UIButton>().isEnabled = false;
				StartBtnLabel.color = Color.gray;
				StartBtnTimeLabel.color = Color.gray;
				StartBtnTimeBg.color = Color.black;
			}
			else
			{
	
				
				startBtn.GetComponent<UIButton>().isEnabled = true;
				StartBtnLabel.color = Color.white;
				StartBtnTimeLabel.color = Color.white;
				StartBtnTimeBg.color = Color.white;
			}
			tanhaoSprite.SetActive(false);
			collectBtn.SetActive(false);
		}
		else if(mInfo.state == (int)QuestState.QUEST_STATE_GIVED)
		{
			startBtn.SetActive(false);
			tanhaoSprite.SetActive(true);
			collectBtn.SetActive(false);
		}
		else if(mInfo.state == (int)QuestState.QUEST_STATE_FINISHED)
		{
			startBtn.SetActive(false);
			tanhaoSprite.SetActive(false);
			collectBtn.SetActive(true);
		}
		else if(mInfo.state == (int)QuestState.QUEST_STATE_DELIVERED)
		{
			startBtn.SetActive(false);
			tanhaoSprite.SetActive(false);
			collectBtn.SetActive(false);
		}
		// Auto-complete is hidden on the normal path in every state.
		autoComplete.SetActive(false);
	}

	public void ChangeArrow_Btn()
	{
		// Any scale other than ChangeUp switches back to ChangeUp, so the arrow toggles between
		// the two.
		if(Arrow.transform.localScale != ChangeUp)
		{
			Arrow.transform.localScale = ChangeUp;
		}
		else
		{
			Arrow.transform.localScale = ChangeDown;
		}
	}


	private void SetQuality(ExlRow row)
	{
		// QuestType values 1 to 5 set matching title and background colors. Other values leave the
		// current colors unchanged.
		switch ((int)row.GetRowField(ExlField_DailyQuestType.QuestType))
		{
		case 1:
			QuestName.color = Gray;
			BackSprite.color = SpriteGray;
			break;
		case 2:
			QuestName.color = Green;
			BackSprite.color = SpriteGreen;
			break;
		case 3:
			QuestName.color = Blue;
			BackSprite.color = SpriteBlue;
			break;
		case 4:
			QuestName.color = Purple;
			BackSprite.color = SpritePurple;
			break;
		case 5:
			QuestName.color = Yellow;
			BackSprite.color = SpriteYellow;
			break;	
		}
	}
}
