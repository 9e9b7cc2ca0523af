/*
 * Shows the detail panel for one empire quest. Init reads the quest's table row, fills the title,
 * description and icons, rebuilds the reward rows and sets the collect button from the quest
 * state. While enabled, SetProgress listens to the game's progress event and redraws the bar only
 * when the event type equals the stored QuestType, using arg1–arg3 cached by Init, so Init must
 * run before a matching event is handled. Reward rows are pooled in GetList: Init hides them all,
 * then SetItem reuses hidden rows or creates new ones under anchor. Collecting sends a deliver
 * request and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestDetailMgr : ComponentBase
{

	public GameObject anchor;
	public GameObject collectBtn;
	public UILabel collectBtnLabel;
	public UILabel titleLabel;
	public UILabel detailLabel;
	public UITexture TypeIcon;
	public UITexture Icon;


	private EmpireQuest mQuest;
	/// <summary>
	/// Y offset for the next reward row. SetItem lowers it by 50 for each row.
	/// </summary>
	private int height;
	private Color Yellow = new Color(255/255f,163/255f,0/255f,255/255f);
	private bool ShowBg;

	/// <summary>
	/// Pool of reward row components. Entries are deactivated for reuse and never removed.
	/// </summary>
	private List<QuestRewardItemDetail> GetList = new List<QuestRewardItemDetail>();

	public UISlider ProgressSlider;
	public UISprite ProgressSliderForeground;
	public UILabel ProgressLabel;

	private int QuestType;

	void Awake()
	{

	}

	void OnEnable()
	{
		// height is reset only here, so the first reward row after the panel is enabled sits at y
		// = 0.
		height = 0;
		// The handler is removed in OnDisable, so only enabled panels react to progress updates.
		Singleton<Game>.Instance.UpdateQuestProgressEvt += SetProgress;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.UpdateQuestProgressEvt  -= SetProgress;
	}

	/// <summary>
	/// Progress arguments cached by Init from the quest row and passed to QuestMgr on every
	/// progress update.
	/// </summary>
	private string arg1;
	private int arg2;
	private int arg3;

	/// <summary>
	/// Events for other quest types are ignored. A finished quest passes true to GetQuestProgress
	/// and then forces the slider full. A full slider, whether forced or reached, enables the
	/// collect button. A slider below 1 only swaps the sprite and leaves the button as Init set it.
	/// </summary>
	private void SetProgress(int type)
	{
		if(type == QuestType)
		{
			if(mQuest.state == EmpireQuestState.Finished)
			{
				Game.QuestMgr.GetQuestProgress(QuestType,arg1,arg2,arg3,ProgressLabel,ProgressSlider,true);
			}
			else
			{
				Game.QuestMgr.GetQuestProgress(QuestType,arg1,arg2,arg3,ProgressLabel,ProgressSlider,false);
			}
			if(mQuest.state == EmpireQuestState.Finished)
			{
				ProgressSlider.value = 1;
			}
			if(ProgressSlider.value == 1)
			{
				collectBtn.GetComponent<UIButton>().isEnabled = true;
				collectBtnLabel.color = Color.white;
				ProgressSliderForeground.spriteName = "TY_jindutiao4";
			}
			else
			{
				ProgressSliderForeground.spriteName = "TY_jindutiao3";
			}
		}
	}

	/// <summary>
	/// Places one reward row at the current height and then lowers height. For example, three calls
	/// put rows at y = 0, -50 and -100. The first inactive pooled row is reused. If none is free, a
	/// new instance of prefab is added under anchor and pooled. ShowBg is always passed as false.
	/// </summary>
	private void SetItem(GameObject prefab,string resname,string num,string icon,string spritename,int itemid = 0)
	{
		ShowBg = false;
		Vector3 position = Vector3.zero;

		position = new Vector3(0,height,0);
		height -= 50;
		for(int i = 0;i<GetList.Count;i++)
		{
			if(!GetList[i].gameObject.activeSelf)
			{
				GetList[i].gameObject.SetActive(true);
				GetList[i].gameObject.transform.localPosition = position;
				GetList[i].InitQuestRewardItemDetail(resname,num,icon,spritename,ShowBg,itemid);
				return;
			}
		}


		GameObject go = NGUITools.AddChild(anchor,prefab);
		QuestRewardItemDetail q = go.GetComponent<QuestRewardItemDetail>();
		GetList.Add(q);
		q.InitQuestRewardItemDetail(resname,num,icon,spritename,ShowBg,itemid);
		go.transform.localPosition = position;
	}


	public	void Init(EmpireQuest quest)
	{
		mQuest = quest;
		// A type of -1 leaves TypeIcon unchanged.
		int type = Game.QuestMgr.GetEmpireQuestType(quest.id);
		if(type!=-1)
		{
			TypeIcon.mainTexture = (GameAssetCache.LoadTexture(EmpireQuestListMgr.GetQuestIcon(type)));
		}

		ExlRow	row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);

		QuestType = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
		arg1 = row.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
		arg2 = (int)row.GetRowField(ExlField_EmpireQuest.Arg2);
		arg3 = (int)row.GetRowField(ExlField_EmpireQuest.Arg3);
		// Runs after the args and QuestType are cached, because SetProgress reads them.
		SetProgress(QuestType);

		string icontexture = (string)row.GetRowField(ExlField_EmpireQuest.QuestIcon);
		Icon.mainTexture = GameAssetCache.LoadTexture(icontexture);
		// Building icons are first set to their native pixel size and then scaled down to 80%.
		if(icontexture.Contains("BuildingIcon"))
		{
			Icon.MakePixelPerfect();
			Icon.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		}

		GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItemDetail");

		titleLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestName));
		detailLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));


		// All pooled rows are hidden before any SetItem call, so SetItem can reuse them for the
		// new quest.
		for(int i = 0;i<GetList.Count;i++)
		{
			if(GetList[i].gameObject.activeSelf)
			{
				GetList[i].gameObject.SetActive(false);
			}
		}

		// A resource reward of -1 means none. Rows are added in this order: gold, energy, oil,
		// uranium, item.
		int gold = (int)row.GetRowField(ExlField_EmpireQuest.RewardGold);
		if(gold != -1)
		{
			string name = ExlDataMgr.GetText(1081);
			SetItem(go,name,"+" + GameCoinUtil.ToQianFenHaoString(gold),string.Empty,"ICON-DJ-jinbi");
		}

		int energy = (int)row.GetRowField(ExlField_EmpireQuest.RewardEnergy);
		if(energy != -1)
		{
			string name = ExlDataMgr.GetText(2317);
			SetItem(go,name,"+" + GameCoinUtil.ToQianFenHaoString(energy),string.Empty,"ICON-DJ-dianli");
		}

		int oil = (int)row.GetRowField(ExlField_EmpireQuest.RewardOil);
		if(oil != -1)
		{
			string name = ExlDataMgr.GetText(2314);
			SetItem(go,name,"+" + GameCoinUtil.ToQianFenHaoString(oil),string.Empty,"ICON-DJ-shiyou");
		}

		int uranium = (int)row.GetRowField(ExlField_EmpireQuest.RewardUranium);
		// Uranium is also skipped when the value is 0. The other resources show a row for 0.
		if(uranium!= -1 && uranium!= 0)
		{
			string name = ExlDataMgr.GetText(2313);
			SetItem(go,name,"+" + GameCoinUtil.ToQianFenHaoString(uranium),string.Empty,"ICON-DJ-you");
		}

		int itemId = (int)row.GetRowField(ExlField_EmpireQuest.RewardItem);
		int itemCount = (int)row.GetRowField(ExlField_EmpireQuest.Num);
		// Item rewards show the count prefixed with "*" and an item resource icon instead of a
		// sprite.
		if(itemId != -1)
		{
			string name = ExlField_Item.GetItemName(itemId,0);
			SetItem(go,name,"*" + itemCount.ToString(),ExlField_Item.GetItemRes(itemId),string.Empty,itemId);
		}

		if(quest.state == EmpireQuestState.Finished)
		{
			collectBtn.GetComponent<UIButton>().isEnabled = true;
			collectBtnLabel.color = Color.white;
		}
		else
		{
			collectBtn.GetComponent<UIButton>().isEnabled = false;
			collectBtnLabel.color = Color.gray;
		}
	}
	public void OnCollectBtnClick()
	{
		// A loading overlay is shown for up to 5 seconds while the deliver request is pending. The
		// window is closed right away.
		GameSendMsg.C2SDeliverMission(QuestConstant.QUEST_TYPE_EMPIRE,mQuest.id);
		LittleLoading.Open(5f);
		CloseUIWindow();
	}

	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(WinID.QuestWin);
	}
}
