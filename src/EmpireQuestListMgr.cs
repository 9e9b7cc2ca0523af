/*
 * Builds and keeps up a scrollable NGUI list of empire quests: a recommended quest under its own
 * header, then one header and at most one quest item for each quest group. The data comes from
 * Game.QuestMgr, which holds one unfinished list per group plus a finished list; rows are looked
 * up in ExlDataMgr.EmpireQuest. Each time the component is enabled, InitQuest rebuilds the list.
 * It hides every existing row, then reactivates and re-inits the rows that still have content.
 * After that, server mission responses update rows in place, with a collapse-and-grow tween for
 * the group whose quest was accepted. Rows are reused across rebuilds through CategoryItemList,
 * RecommendQuest and Quest. The two tween steps share temp, Ts and the delegate lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmpireQuestListMgr : MonoBehaviour
{
	/// <summary>
	/// Parent UITable for every row. Its parent object is expected to carry the UIScrollView used
	/// by InitPosition and UpdateItem.
	/// </summary>
	public GameObject Grid;

	/// <summary>
	/// Length in seconds of each half of the collapse-and-grow animation, used by both
	/// RefreshOtherQuest and RefreshOtherQuest2.
	/// </summary>
	public float TweenDuration = 0.15f;

	private GameObject categoryPrefab;
	private GameObject questPrefab;
	private GameObject recommendPrefab;


	/// <summary>
	/// Group titles indexed by group index, so TitleStr[3] is the title for group 3. It must be
	/// filled before AddOtherItems2 creates any header.
	/// </summary>
	private string[] TitleStr;

	/// <summary>
	/// Header rows. Group i uses slot i + 1. The recommended header uses the DisplayUnderwayQuests
	/// slot, and index 0 is also used directly for it in RefreshRecommonedItems.
	/// </summary>
	private GameObject[] CategoryItemList = new GameObject[7];
	private EmpireQuestItemMgr RecommendQuest;
	/// <summary>
	/// Name counters for SetItemName. Recommended rows start at 1000 and group rows at 3000, so
	/// recommended names sort before group names.
	/// </summary>
	int recommonedIndex = 1000;
	int finishedIndex = 2000;
	int otherIndex = 3000;
	/// <summary>
	/// Most rows shown per group. With 1, a single Quest[i] object is enough, and a finished quest
	/// takes that place before any unfinished one.
	/// </summary>
	int questcount = 1; 
	/// <summary>
	/// One reusable quest row per group index, 0 through 5.
	/// </summary>
	EmpireQuestItemMgr[] Quest = new EmpireQuestItemMgr[6];
	Vector3 ParentSVV3 = new Vector3(0, -1327, 0);
	UIScrollView SV;

	List<EventDelegate> tweenEvtList;
	List<EventDelegate> tweenEvtList2;
	/// <summary>
	/// Group index handed from RefreshOtherQuest to RefreshOtherQuest2 across the collapse tween.
	/// </summary>
	int temp;
	TweenScale Ts;
	/// <summary>
	/// Maps a quest type to a texture resource path; types not listed fall through to string.Empty.
	/// Group rows ask for group index plus 2, so group 3 asks for type 5.
	/// </summary>
	static public string GetQuestIcon(int type)
	{
		if (type == (int)EmpireQuestType.Tracking)
		{
			return "Textures/NewCommonIcons/RW-tuijinrenwu";
		}
		else if (type == (int)EmpireQuestType.Reward)
		{
			return "Textures/NewCommonIcons/RW-yiwanchengrenwu";
		}
		else if(type == (int)EmpireQuestType.Build)
		{
			return "Textures/NewCommonIcons/RW-jianzaorenwu";
		}
		else if(type == (int)EmpireQuestType.Research)
		{
			return "Textures/NewCommonIcons/RW-yanjiurenwu";
		}
		else if(type == (int)EmpireQuestType.Shipyard)
		{
			return "Textures/NewCommonIcons/RW-zaochuanrenwu";
		}
		else if(type == (int)EmpireQuestType.Fight)
		{
			return "Textures/NewCommonIcons/RW-chuzhengrenwu";
		}
		else if(type == (int)EmpireQuestType.Special)
		{
			return "Textures/NewCommonIcons/RW-teshurenwu";
		}
		else if(type == (int)EmpireQuestType.Shop)
		{
			return "Textures/CommonIcons/ANicom-jinbi";
		}
		return string.Empty;
	}

	/// <summary>
	/// Titles and prefabs must exist before OnEnable builds rows. The language handler is removed
	/// in OnDestroy rather than OnDisable, so hidden headers still get relabelled.
	/// </summary>
	void Awake()
	{
		TitleStr = new string[] { ExlDataMgr.GetText(2311), ExlDataMgr.GetText(2312), ExlDataMgr.GetText(2315), ExlDataMgr.GetText(2316), ExlDataMgr.GetText(2308), ExlDataMgr.GetText(2000312) };

		LoadItemPrefab();

		Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
	}

	void OnDestroy()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
	}

	/// <summary>
	/// Relabels existing headers without rebuilding. Group headers at slot i take TitleStr[i - 1];
	/// slot 4, for example, shows TitleStr[3], the same text AddOtherItems2 gave group 3.
	/// </summary>
	void RefreshLanguage()
	{
		TitleStr = new string[] { ExlDataMgr.GetText(2311), ExlDataMgr.GetText(2312), ExlDataMgr.GetText(2315), ExlDataMgr.GetText(2316), ExlDataMgr.GetText(2308), ExlDataMgr.GetText(2000312) };

		for (int i = 0; i < CategoryItemList.Length; i++)
		{
			if (CategoryItemList[i] != null)
			{
				if (i == (int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests)
				{
					CategoryItemList[i].GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
				}
				else
				{
					CategoryItemList[i].GetComponentInChildren<UILabel>().text = TitleStr[i - 1];
				}
			}
		}
	}

	/// <summary>
	/// Resetting the counters only affects rows created in this pass; reused rows keep the names
	/// they already have.
	/// </summary>
	void InitQuest()//打开界面；重新NPC对话、接收任务信息等
	{ 
		recommonedIndex = 1000;
		finishedIndex = 2000;
		otherIndex = 3000;
		Init();
		InitPosition();
	}

	/// <summary>
	/// Caches the scroll view found on the Grid's parent the first time. RepositionLate defers the
	/// scroll view's repositioning.
	/// </summary>
	void InitPosition()
	{ 
		if (SV == null)
			SV = Grid.transform.parent.GetComponent<UIScrollView>();
		if (SV != null)
			SV.RepositionLate();
	}

	/// <summary>
	/// ClearItems has to run first because the Add methods only reactivate the rows that still have
	/// content. The table is repositioned last, once every visible row is active.
	/// </summary>
	void Init()  //生成新的任务列表
	{
		ClearItems();
		AddRecommonedItems();
		AddOtherItems();
		Refreshtable();
	}

	void Refreshtable()
	{
		Grid.GetComponent<UITable>().Reposition();
	}
		
	/// <summary>
	/// Each prefab is loaded only while its field is still null, so the loads happen once per
	/// component.
	/// </summary>
	void LoadItemPrefab()
	{
		if (categoryPrefab == null)
		{
			categoryPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/QuestCategory");
		}
		if (questPrefab == null)
		{
			questPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/EmpireQuestItem");
		}
		if (recommendPrefab == null)
		{
			recommendPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/RecommendQuestItem");
		}
	}

	/// <summary>
	/// Rows are hidden rather than destroyed so the Add methods can reuse them. Rows destroyed
	/// elsewhere compare equal to null in Unity, so they are skipped here and recreated on the next
	/// build.
	/// </summary>
	void ClearItems()
	{
		for (int i = 0; i < CategoryItemList.Length; i++)
		{
			if (CategoryItemList[i] != null)
			{
				CategoryItemList[i].SetActive(false);
			}
		}

		if (RecommendQuest != null && RecommendQuest.gameObject != null)
			RecommendQuest.gameObject.SetActive(false);
		for (int i = 0; i < Quest.Length; i++)
		{
			if (Quest[i] != null && Quest[i].gameObject != null)
			{
				Quest[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Every enable rebuilds the whole list. The subscription is paired with OnDisable, so a hidden
	/// list gets no server updates.
	/// </summary>
	void OnEnable()
	{
		Singleton<Game>.Instance.MainMissionRespEvt += UpdateItem;
		InitQuest();
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.MainMissionRespEvt -= UpdateItem;
	}

	/// <summary>
	/// A Finish response refreshes the recommended row and every group without animation. An Accept
	/// response runs the animated refresh for info.group, which is 1-based and must be 1 to 6 to
	/// index Quest.
	/// </summary>
	void UpdateItem(net_pb.S2CMissionInfo info)
	{
		if (info.state == (int)EmpireQuestAniState.Finish)
		{
			RefreshRecommonedItems();
			RefreshOtherQuest3();
		}
		if (info.state == (int)EmpireQuestAniState.Accept)
		{
			RefreshOtherQuest(info.group - 1);
		}
		// Only while the quest-widget guide is running: if the next guide step's Param_1 is
		// QuestWidget, the scroll view is set to vertical drag amount 0.8.
		if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == (int)UIGuideType.guideQuestWidget)
		{
			ExlRow Item = ExlDataMgr.GuideDetail.GetRowById(UIGuideMgr.Instance.GuidetailID + 1);
			if (Item != null)
			{
				if (Item.GetRowField(ExlField_GuideDetail.Param_1).ToString() == "QuestWidget")
				{
					Grid.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0.8f, false);
				}
			}
		}
	}

	/// <summary>
	/// Picks the lowest Sort among the first quest of each non-empty unfinished list. For example,
	/// heads with Sort 40, 25 and 60 give 25, unless a lower head is of a filtered type.
	/// </summary>
	void AddRecommonedItems()
	{

        // Sentinel meaning no candidate. If it survives the loop, no recommended row is shown or
        // reactivated.
        int Sort = 999999;
        foreach (var list in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (!list.Count.Equals(0))
            {
                // Ordinary types compete on Sort alone. ExceptionSignal and EssWarQuest heads fall
                // to the else branch. An ordinary head with Sort not below the current best
                // matches neither branch.
                if ((int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort) < Sort && 
					(int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.ExceptionSignal
					&& (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.EssWarQuest)
                {
                    Sort = (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if ((int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.ExceptionSignal
					|| (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.EssWarQuest)
                {
                    // A special-type head counts only when the pirate level for its Arg1 id
                    // reaches GetMinLevel. int.Parse throws FormatException if Arg1 is not a
                    // number.
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort) < Sort)
                    {
                        int id = int.Parse((ExlDataMgr.EmpireQuest.GetRowById(list[0].id)).GetRowField(ExlField_EmpireQuest.Arg1).ToString());
                        int lv = ExlField_PirateData.GetLvByID(id);
                        if (lv >= ExlField_PirateRnd.GetMinLevel())
                        {
                            Sort = (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }
        if (Sort != 999999)
        {
            if (CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests] == null)
            {
                GameObject obj = NGUITools.AddChild(Grid, categoryPrefab);
                obj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
                obj.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon((int)EmpireQuestType.Tracking));
                obj.GetComponent<QuestTypeUI>().setWidgetFalse();
                CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests] = obj;
                SetItemName(obj, 0);
            }
            else
            {
                CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests].SetActive(true);
            }

            EmpireQuest recommendquest = new EmpireQuest();

            // Finds the row with the chosen Sort by a full table scan; if several rows share that
            // Sort, the last one wins. The Sort came from an existing row, so at least one
            // matches.
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == Sort)
                {
                    recommendquest.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
                }
            }
            recommendquest.state = EmpireQuestState.Common;

            if (RecommendQuest == null)
            {
                GameObject newQuest = NGUITools.AddChild(Grid, recommendPrefab);
                RecommendQuest = newQuest.GetComponent<EmpireQuestItemMgr>();
                SetItemName(newQuest, 0);
            }
            else
            {
                RecommendQuest.gameObject.SetActive(true);
            }

            // The true argument marks this row as the recommended one, unlike group rows, which
            // pass false.
            RecommendQuest.Init(this, recommendquest, true);
        }
	}

	/// <summary>
	/// Call order sets the creation order, and so the name numbers, of group rows on the first
	/// build. For example, group 5 gets Item3000 and Item3001 when it is shown.
	/// </summary>
	void AddOtherItems()
	{
		///////审核期去掉该任务
		if (!Singleton<Game>.Instance.IfInAuditService())
		{
			AddOtherItems2(5); //添加探险任务    5
		}

		//添加建造任务  0
		AddOtherItems2(0);
		//添加研发任务  3
		AddOtherItems2(3);
		//添加制造任务  2
		AddOtherItems2(2);
		//添加新手任务  1
		AddOtherItems2(1);
		//添加特殊任务  4
		AddOtherItems2(4);
	}

	/// <summary>
	/// Shows header and row for group index i, whose rows carry EmpireQuestGroup i + 1. Group 3,
	/// for example, uses slot 4, TitleStr[3] and the icon for type 5.
	/// </summary>
	void AddOtherItems2(int i)
	{
		ExlRow quest = null;
		if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
		{
			var unfinishedQuestListForType = Game.QuestMgr.EmpireQuestUnfinished[i];

			//类型任务已完成  新手任务不加屏蔽任务列表
			bool bfinish = false;
			foreach (var finishedQuest in Game.QuestMgr.EmpireQuestFinished)
			{
				quest = ExlDataMgr.EmpireQuest.GetRowById(finishedQuest.id);
				if (quest != null)
				{
					if ((int)quest.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(finishedQuest.id))
					{
						bfinish = true;
						break;
					}
				}
			}

			// The header and row stay hidden from ClearItems, so the group simply drops out of the
			// table.
			if (unfinishedQuestListForType.Count == 0 && !bfinish)
			{
					//不显示
				return;
			}

			if (CategoryItemList[i + 1] == null)
			{
				GameObject category = NGUITools.AddChild(Grid, categoryPrefab);
				category.GetComponentInChildren<UILabel>().text = TitleStr[i];
				category.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon(i + 2));
				CategoryItemList[i + 1] = category;

				SetItemName(category, 2);
			}
			else
			{
				CategoryItemList[i + 1].SetActive(true);
			}

			int count = 0;
			// Finished quests fill the row before unfinished ones. With questcount 1, the
			// unfinished loop below runs only when no finished quest matched.
			foreach (var finishedQuest in Game.QuestMgr.EmpireQuestFinished)
			{
				quest = ExlDataMgr.EmpireQuest.GetRowById(finishedQuest.id);
				if (quest != null)
				{

					if ((int)quest.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(finishedQuest.id))
					{
						if (Quest[i] == null)
						{
							GameObject q = NGUITools.AddChild(Grid, questPrefab);
							Quest[i] = q.GetComponent<EmpireQuestItemMgr>();
							SetItemName(q, 2);
						}
						else
						{
							Quest[i].gameObject.SetActive(true);
						}
						Quest[i].Init(this, finishedQuest, false);

						count++;
						if (count >= questcount)
						{
							break;
						}
					}
				}
			}
			foreach (var q in unfinishedQuestListForType)
			{
				if (count >= questcount)
				{
					break;
				}
				//异常信号不满足开启条件则不显示
				if (i == 3)
				{
					if ((int)ExlDataMgr.EmpireQuest.GetRowById(q.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.ExceptionSignal
						|| (int)ExlDataMgr.EmpireQuest.GetRowById(q.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.EssWarQuest)
					{
						int id = int.Parse((ExlDataMgr.EmpireQuest.GetRowById(q.id)).GetRowField(ExlField_EmpireQuest.Arg1).ToString());
						int lv = ExlField_PirateData.GetLvByID(id);
						if (lv < ExlField_PirateRnd.GetMinLevel())
						{
							continue;
						}
					}
				}
				if (Quest[i] == null)
				{
					GameObject newQuest = NGUITools.AddChild(Grid, questPrefab);
					Quest[i] = newQuest.GetComponent<EmpireQuestItemMgr>();
					SetItemName(newQuest, 2);
				}
				else
				{
					Quest[i].gameObject.SetActive(true);
				}
				Quest[i].Init(this, q, false);

				count++;
				if (count >= questcount)
				{
					break;
				}
			}
		}
	}

	#region Refreah Recommond
	/// <summary>
	/// Mirrors the selection in AddRecommonedItems but works on live rows. It recreates a missing
	/// header yet only re-inits an existing RecommendQuest. A missing recommended row is created
	/// only by the next full rebuild.
	/// </summary>
	void RefreshRecommonedItems()
	{
        int Sort = 999999;
		foreach (var list in Game.QuestMgr.EmpireQuestUnfinished)
		{
			if (!list.Count.Equals(0))
			{
				if ((int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort) < Sort && 
					(int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.ExceptionSignal
					&& (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.EssWarQuest)
				{
					Sort = (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort);
				}
				else if ((int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.ExceptionSignal
					|| (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.EssWarQuest)
				{
					if ((int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort) < Sort)
					{
						int id = int.Parse((ExlDataMgr.EmpireQuest.GetRowById(list[0].id)).GetRowField(ExlField_EmpireQuest.Arg1).ToString());
						int lv = ExlField_PirateData.GetLvByID(id);
						if (lv >= ExlField_PirateRnd.GetMinLevel())
						{
							Sort = (int)ExlDataMgr.EmpireQuest.GetRowById(list[0].id).GetRowField(ExlField_EmpireQuest.Sort);
						}
					}
				}
			}
		}
		if (Sort != 999999)
		{
			if (CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests] == null)
			{
				CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests] = NGUITools.AddChild(Grid, categoryPrefab);
				recommonedIndex = 1000;
				SetItemName(CategoryItemList[0], 0);
			}
			CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests].GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
			CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests].GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon((int)EmpireQuestType.Tracking));
			CategoryItemList[(int)EmpireQuestSelectDisplayState.DisplayUnderwayQuests].GetComponent<QuestTypeUI>().setWidgetFalse();

			EmpireQuest recommendquest = new EmpireQuest();

			for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
			{
				if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == Sort)
				{
					recommendquest.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
				}
			}
			recommendquest.state = EmpireQuestState.Common;
			if (RecommendQuest != null)
			{
				RecommendQuest.Init(this, recommendquest, true);
			}
		}
		else
		{
			// With no candidate left, both recommended objects are destroyed. They then compare
			// equal to null, so AddRecommonedItems creates new ones later.
			if(CategoryItemList[0] != null)
				GameObject.Destroy(CategoryItemList[0]);
			if(RecommendQuest != null)
				GameObject.Destroy(RecommendQuest.gameObject);
			Refreshtable();
		}
	}
	/// <summary>
	/// Step one of a two-step refresh. The item collapses to zero height, then RefreshOtherQuest2
	/// rebuilds it and grows it back. The index and tween are kept in temp and Ts, so a second call
	/// before the first finishes overwrites them. If Quest[i] is missing, no tween starts and the
	/// whole list is rebuilt instead.
	/// </summary>
	void RefreshOtherQuest(int i)
	{
		tweenEvtList = new List<EventDelegate>();
		tweenEvtList.Add(new EventDelegate(RefreshOtherQuest2));
		temp = i;
		if (Quest[i] != null)
		{
			Ts = Quest[i].gameObject.GetComponent<TweenScale>();
			if (Ts == null)
				Ts = Quest[i].gameObject.AddComponent<TweenScale>();

			// Scaling y to 0 collapses the row vertically. ResetToBeginning restarts from full
			// height even if an earlier tween left it part-way.
			Ts.from = Vector3.one;
			Ts.to = new Vector3(1, 0, 1);
			Ts.duration = TweenDuration;
			Ts.ResetToBeginning();
			Ts.SetOnFinished(tweenEvtList[0]);
			Ts.PlayForward();
			GUIDebugger.AddDebugString("刷新任务缩小" + "\t" + i);
			}
		else
		{
			// Without an existing row there is nothing to animate, so the whole list is rebuilt.
			InitQuest();
		}
	}
	void RefreshOtherQuest2()
	{
		// Detaches this callback from Ts before Ts is reused for the grow tween below.
		Ts.RemoveOnFinished(tweenEvtList[0]);
		int i = temp;
		ExlRow quest = null;
		// Group indexes past the unfinished array have no data, and the else branch removes their
		// header and row.
		if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)//全部任务有 而该类型的任务不存在 也需要刷新任务列表
		{
			GUIDebugger.AddDebugString("刷新任务");
			bool bfinish = false;
			foreach (var finishedQuest in Game.QuestMgr.EmpireQuestFinished)
			{
				quest = ExlDataMgr.EmpireQuest.GetRowById(finishedQuest.id);
				if (quest != null)
				{
					if ((int)quest.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(finishedQuest.id))
					{
						bfinish = true;
						break;
					}
				}
			}
			var unfinishedQuestListForType = Game.QuestMgr.EmpireQuestUnfinished[i];
			// With nothing finished or unfinished left in the group, both its objects are
			// destroyed; AddOtherItems2 recreates them on the next rebuild if the group returns.
			if (unfinishedQuestListForType.Count == 0 && !bfinish)//该类型没有已完成的任务 又没有正在播任务 把该类型标签和任务的组件删除
			{
				if (i + 1 < CategoryItemList.Length && CategoryItemList[i + 1] != null)
				{
					GameObject.Destroy(CategoryItemList[i + 1]);
				}
				if (Quest[i] != null)
				{
					GameObject.Destroy(Quest[i].gameObject);
				}
				Refreshtable();
				return;
			}
			int count = 0;
			foreach (var finishedQuest in Game.QuestMgr.EmpireQuestFinished)
			{
				quest = ExlDataMgr.EmpireQuest.GetRowById(finishedQuest.id);
				if (quest != null)
				{
					if ((int)quest.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(finishedQuest.id))
					{
						// Only re-inits an existing row. The count rises only when Quest[i]
						// exists, so with no row the loops just run through.
						if (Quest[i] != null)
						{
							Quest[i].Init(this, finishedQuest, false);
							count++;
							if (count >= questcount)
							{
								break;
							}
						}
					}

				}
			}
			foreach (var q in unfinishedQuestListForType)
			{
				if (count >= questcount)
				{
					break;
				}
				//异常信号不满足开启条件则不显示
				if (i == 3)
				{
					if ((int)ExlDataMgr.EmpireQuest.GetRowById(q.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.ExceptionSignal
						|| (int)ExlDataMgr.EmpireQuest.GetRowById(q.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.EssWarQuest)
					{
						int id = int.Parse((ExlDataMgr.EmpireQuest.GetRowById(q.id)).GetRowField(ExlField_EmpireQuest.Arg1).ToString());
						int lv = ExlField_PirateData.GetLvByID(id);
						if (lv < ExlField_PirateRnd.GetMinLevel())
						{
							continue;
						}
					}
				}
				if (Quest[i] != null)
				{
					Quest[i].Init(this, q, false);
					count++;
					if (count >= questcount)
					{
						break;
					}
				}
			}

			// Grows the row back from zero height, then restarts Effect by toggling it off and on.
			// TweenOver later detaches the finish callback.
			if (Quest[i] != null)
			{
				if (Ts == null)
					Ts = Quest[i].gameObject.AddComponent<TweenScale>();
				tweenEvtList2 = new List<EventDelegate>();
				tweenEvtList2.Add(new EventDelegate(TweenOver));

				Ts.ResetToBeginning();
				Ts.SetOnFinished(tweenEvtList2[0]);
				Ts.from = new Vector3(1, 0, 1);
				Ts.to = Vector3.one;
				Ts.duration = TweenDuration;
				Ts.PlayForward();


				if (Quest[i].Effect != null)
				{
					Quest[i].Effect.SetActive(false);  //播放特效
					Quest[i].Effect.SetActive(true);
				}
				GUIDebugger.AddDebugString("刷新任务放大");
			}
		}
		else//不存在 直接删除任务列表中的该标签和节点
		{
			GUIDebugger.AddDebugString("不刷新任务");
			if (i + 1 < CategoryItemList.Length && CategoryItemList[i + 1] != null)
			{
				GameObject.Destroy(CategoryItemList[i + 1]);
			}
			if (Quest[i] != null)
			{
				GameObject.Destroy(Quest[i].gameObject);
			}
			Refreshtable();
		}
	}
	/// <summary>
	/// Runs the non-animated refresh for every group index in the same order AddOtherItems uses.
	/// </summary>
	void RefreshOtherQuest3()
	{
		RefreshOtherQuest4(5); //探险
		RefreshOtherQuest4(0); //建造分类
		RefreshOtherQuest4(3); //研究
		RefreshOtherQuest4(2); //制造
		RefreshOtherQuest4(1); //出征
		RefreshOtherQuest4(4); //特殊
	}
	/// <summary>
	/// Like RefreshOtherQuest2 but without animation or removal of empty groups. It only re-inits
	/// items that already exist, and it counts finished quests of the group that are not on the
	/// IsNotInFinishQuest list.
	/// </summary>
	void RefreshOtherQuest4(int i)
	{
		ExlRow quest = null;
		if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
		{
			var unfinishedQuestListForType = Game.QuestMgr.EmpireQuestUnfinished[i];
			int count = 0;
			foreach (var finishedQuest in Game.QuestMgr.EmpireQuestFinished)
			{
				quest = ExlDataMgr.EmpireQuest.GetRowById(finishedQuest.id);
				if (quest != null)
				{
					if ((int)quest.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(finishedQuest.id))
					{
						if (Quest[i] != null)
						{
							Quest[i].Init(this, finishedQuest, false);
							count++;
							if (count >= questcount)
							{
								break;
							}
						}
					}
				}
			}
			foreach (var q in unfinishedQuestListForType)
			{
				if (count >= questcount)
				{
					break;
				}
				//异常信号不满足开启条件则不显示
				if (i == 3)
				{
					if ((int)ExlDataMgr.EmpireQuest.GetRowById(q.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.ExceptionSignal
						|| (int)ExlDataMgr.EmpireQuest.GetRowById(q.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.EssWarQuest)
					{
						int id = int.Parse((ExlDataMgr.EmpireQuest.GetRowById(q.id)).GetRowField(ExlField_EmpireQuest.Arg1).ToString());
						int lv = ExlField_PirateData.GetLvByID(id);
						if (lv < ExlField_PirateRnd.GetMinLevel())
						{
							continue;
						}
					}
				}
				if (Quest[i] != null)
				{
					Quest[i].Init(this, q, false);
					count++;
					if (count >= questcount)
					{
						break;
					}
				}
			}
		}
		else
		{
			// Same removal as in RefreshOtherQuest2 for group indexes past the unfinished array.
			if (i + 1 < CategoryItemList.Length && CategoryItemList[i + 1] != null)
			{
				GameObject.Destroy(CategoryItemList[i + 1]);
			}
			if (Quest[i] != null)
			{
				GameObject.Destroy(Quest[i].gameObject);
			}
			Refreshtable();
		}
	}
	#endregion

	/// <summary>
	/// Ends the two-step refresh by removing the grow callback from Ts.
	/// </summary>
	void TweenOver()
	{
		GUIDebugger.AddDebugString("刷新完了任务");
		Ts.RemoveOnFinished(tweenEvtList2[0]);
	} 

	public void SendToGuide()
	{
		Game.C2CGuide();
	}

	/// <summary>
	/// Returns true while any of Quest[0] to Quest[4] is collapsed below a y scale of 0.1 or has an
	/// enabled TweenPosition; otherwise returns false.
	/// </summary>
	public bool JudgeQuest()
	{
		for (int i = 0; i < 5; i++)
		{
			if (Quest[i] != null)
			{
				if (Quest[i].transform.localScale.y < 0.1)
				{
					return true;
				}
			}
			if (Quest[i] != null)
			{
				TweenPosition T = Quest[i].GetComponent<TweenPosition>();
				if (T != null)
				{
					if (T.enabled)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Each type has its own counter: the first type-0 row is Item1000, the next Item1001, and
	/// type-2 rows start at Item3000. Types other than 0, 1 and 2 leave the name unchanged.
	/// </summary>
	void SetItemName(GameObject go, int type)
	{
		if (type == 0)
		{
			go.name = "Item" + recommonedIndex;
			recommonedIndex++;
		}
		else if (type == 1)
		{
			go.name = "Item" + finishedIndex;
			finishedIndex++;
		}
		else if (type == 2)
		{
			go.name = "Item" + otherIndex;
			otherIndex++;
		}
	}
}
