/*
 * A slide-out panel listing the player's tasks from Game.TaskMgr. InitTaskUI activates the panel,
 * slides it in and fills the list. While the panel is enabled, the all-task event rebuilds the
 * list and the one-task event refreshes the matching item, and both refresh the title count and
 * the reward button style. Task items are pooled: a rebuild hides every item, and GetFreeItem
 * reuses hidden ones before loading new prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class TaskUI:ComponentBase
{
	public UILabel title;
	public UILabel Subhead;
	public UIScrollView SV;
	public UIGrid Parent;
	public UIButton CollectBtn;
	public UILabel CollectBtnLabel;
	public UISprite Bg;
	public UIWidget Widget;
	public TweenPosition TP;
	Vector3 V3From = Vector3.zero;
	/// <summary>
	/// Offset of the hidden position. Showing tweens from here to zero, and hiding tweens the other
	/// way.
	/// </summary>
	Vector3 V3To = new Vector3(-330,0,0);
	bool IsShow=true;

	List<TaskItem> Tasklist = new List<TaskItem>();
	bool CanGetReward;

	public void InitTaskUI()
	{
		IsShow=true;
		TP.gameObject.SetActive(IsShow);
		PlayTween();
		AddChild();
	}

	void OnEnable()
	{
		Game.Instance.S2CAllTaskEve+=AddChild;
		Game.Instance.S2CUpdateOneTaskEve+=UpdateOneTask;
	}
	
	void OnDisable()
	{
		Game.Instance.S2CAllTaskEve-=AddChild;
		Game.Instance.S2CUpdateOneTaskEve-=UpdateOneTask;
	}

	void SetTitle()
	{
		int FinishNum=Game.TaskMgr.GetFinishTast();
		int AllNum=Game.TaskMgr.getAllTastNum();
		title.text=ExlDataMgr.GetText(2000337)+"("+FinishNum+"/"+AllNum+")";		
		// Example: 3 of 5 finished shows "(3/5)" and the not-ready style, while 5/5 switches to
		// the reward style. 0/0 also counts as ready, but GetRewardBtn returns early when there
		// are no tasks.
		SetBtnStyle(FinishNum==AllNum);
	}

	void SetBtnStyle(bool canGet)
	{
		CanGetReward=canGet;
		if(CanGetReward)
		{
			CollectBtnLabel.text=ExlDataMgr.GetText(2000316);
			CollectBtn.hoverSprite  = "DL-ANhuang";
			CollectBtn.normalSprite = "DL-ANhuang";
			CollectBtn.pressedSprite= "DL-ANhuang_01";
			CollectBtn.disabledSprite= "DL-ANhuang_01";
		}
		else
		{
			CollectBtnLabel.text=ExlDataMgr.GetText(2000339);
			CollectBtn.hoverSprite  = "DL-ANlan";
			CollectBtn.normalSprite = "DL-ANlan";
			CollectBtn.pressedSprite= "DL-ANlan_01";
			CollectBtn.disabledSprite= "DL-ANlan_01";
		}
	}

	void UpdateOneTask(S2CEpicMission info)
	{
		for(int i=0;i<Tasklist.Count;i++)
		{
			// If no item has this id, only the title is refreshed.
			if(Tasklist[i].GetTaskId()==info.missionId)
			{
				Tasklist[i].InitTaskItem(info);
				break;
			}
		}

		SetTitle();
	}


	void AddChild()
	{

		SetTitle();

		for(int j=0;j<Tasklist.Count;j++)
		{
			Tasklist[j].gameObject.SetActive(false);
		}

		for(int i=0;i<Game.TaskMgr.getAllTastNum();i++)
		{
			// The subhead takes its group name from the first task only.
			if(i==0)
			{
				ExlRow row=ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
				if(row!=null)
				{
					int GroupId=(int)row.GetRowField(ExlField_EpicQuest.EpicGroup);
					Subhead.text=ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetGroupNameByID(GroupId));
				}
			}

			TaskItem item=GetFreeItem();
			item.InitTaskItem(Game.TaskMgr.TaskList[i]);
		}
		SV.RepositionLate();
	}
	
	TaskItem GetFreeItem()
	{
		for(int i=0;i<Tasklist.Count;i++)
		{
			if(!Tasklist[i].gameObject.activeSelf)
			{
				Tasklist[i].gameObject.SetActive(true);
				return Tasklist[i];
			}
		}	
		GameObject child = GameAssetCache.LoadPrefab("Prefabs/Task/TaskItem", false, true, true, null) as GameObject;
		GameObject childGo = NGUITools.AddChild(Parent.gameObject, child);
		TaskItem item=childGo.GetComponent<TaskItem>();
		if(item!=null)
		{
			Tasklist.Add(item);
		}
		return item;
	}

	void Update()
	{
		SetQueueListHeight();
	}

	void SetQueueListHeight()
	{
		// Bg follows the content height while that height is under 640. Example: widget height 500
		// sets bg to 500, and widget height 700 leaves bg unchanged.
		if(Bg.height!=Widget.height && Widget.height<640)
		{
			Bg.height=Widget.height;
		}
	}

	public void ClickHide()
	{
		IsShow=false;
		PlayTween();
	}

	void PlayTween()
	{
		if(IsShow)
		{
			TP.from=V3To;
			TP.to=V3From;
		}
		else
		{
			TP.from=V3From;
			TP.to=V3To;
		}
		TP.duration=0.2f;
		TP.callWhenFinished="TweenFinished";
		TP.eventReceiver=gameObject;
		TP.ResetToBeginning();
		TP.PlayForward();
	}

	public void GetRewardBtn()
	{
		if(Game.TaskMgr.TaskList.Count==0)
		{
			return;
		}
		ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/ActiveDaily/ActiveDailyReward", 0);
		ActiveDailyReward ActiveDaily=(ActiveDailyReward)cb;
		// Opens the reward window in either case and tells it whether all tasks are finished.
		ActiveDaily.InitTaskReward(CanGetReward);
	}
	
	void TweenFinished()
	{
		// The panel is deactivated only after it slides out. Showing reactivates it in InitTaskUI
		// before the tween starts.
		if(!IsShow)
		{
			TP.gameObject.SetActive(IsShow);
		}
	}
}
