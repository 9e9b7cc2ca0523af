/*
 * Fills one empire quest row from its ExlDataMgr.EmpireQuest table row: name, detail, buttons and
 * background by state, and an optional icon. It then draws progress through
 * QuestMgr.GetQuestProgress. While enabled, it listens for progress events and redraws only when
 * the event's quest type matches this row's. The collect button sends a deliver request unless one
 * of several guards blocks it. The go-to button closes all panels and passes the quest id to
 * AjustQuest's guide.
 */
using UnityEngine;
using System.Linq;
using net_pb;

public class EmpireQuestItemMgr : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel DetailLabel;
    public UISlider ProgressSlider;
    public UISprite ProgressSliderForeground;
    public UILabel ProgressLabel;
    public GameObject Collect;
    public GameObject GoToBtn;

    public UISprite Bg;
    public EmpireQuest mQuest;

    public UITexture Icon;
    private string IconStr;
    public TweenPosition TP;

    //任务领取时的特效
    public GameObject Effect;

    /// <summary>
    /// Quest type and three arguments are cached by Init, so SetProgress can redraw without another
    /// table lookup.
    /// </summary>
    int QuestType;

    string arg1;
    int arg2;
    int arg3;

	/// <summary>
	/// Owning list; when it is null, the JudgeQuest check in OnCollectBtnClick is skipped.
	/// </summary>
	private EmpireQuestListMgr mgr;

	private void Awake()
	{
	}
	
	void OnEnable() {
        // Hidden on both enable and disable so a reused row never shows a leftover effect.
        if (Effect != null)
        {
            Effect.SetActive(false);
        }

        Singleton<Game>.Instance.UpdateQuestProgressEvt += SetProgress;
    }

    void OnDisable()
    {
        if (Effect != null)
        {
            Effect.SetActive(false);
        }

        Singleton<Game>.Instance.UpdateQuestProgressEvt -= SetProgress;
    }

    public void Init(EmpireQuestListMgr mgr, EmpireQuest quest, bool withIcon = false)
    {
		this.mgr = mgr;
        mQuest = quest;
        ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);

        QuestType = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType);

        arg1 = row.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
        arg2 = (int)row.GetRowField(ExlField_EmpireQuest.Arg2);
        arg3 = (int)row.GetRowField(ExlField_EmpireQuest.Arg3);
        
        NameLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestName));
        DetailLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestName2));
        
        // Only Finished and state 0 are handled; any other state leaves the buttons and background
        // as the previous Init set them.
        if (quest.state == EmpireQuestState.Finished)
        {
            Collect.SetActive(true);
            GoToBtn.SetActive(false);
            if(Bg != null)
                Bg.color = Color.yellow;
        }
        if (quest.state == 0)
        {
            
            Collect.SetActive(false);
            GoToBtn.SetActive(true);
            if (Bg != null)
                Bg.color = Color.white;
        }
        if (withIcon)
        {
            Icon.gameObject.SetActive(true);
            IconStr = (string)row.GetRowField(ExlField_EmpireQuest.QuestIcon);
            // The callback lets the texture be loaded again once the named asset has been
            // downloaded.
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, delegate(string assetName) {
                DownLoadAssetCallback(assetName); });
            // Building icons are set to native pixel size and then scaled to 0.8.
            if (IconStr.Contains("BuildingIcon"))
            {
                Icon.MakePixelPerfect();
				Icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        else
        {
            if(Icon != null)
                Icon.gameObject.SetActive(false);
        }
        SetProgress(QuestType);
    }

    /// <summary>
    /// Empty names are ignored. The comparison with the current IconStr is case-insensitive, so a
    /// callback for an icon this row no longer shows does nothing.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        assetName = assetName.ToLower();
        if (IconStr.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, delegate (string s) {
                DownLoadAssetCallback(s); });
            if (IconStr.Contains("BuildingIcon"))
            {
                Icon.MakePixelPerfect();
				Icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
             return;
        }
    }

   
    void SetProgress(int type)
    {
        // Events for other quest types are ignored.
        if (type == QuestType)
        {
            if (mQuest.state == EmpireQuestState.Finished)
            {
                Game.QuestMgr.GetQuestProgress(QuestType,arg1,arg2,arg3,ProgressLabel,ProgressSlider,true);
            }
            else
            {
                Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider,false);
            }
            // A finished quest always shows a full bar, whatever GetQuestProgress set.
            if (mQuest.state == EmpireQuestState.Finished)
            {
                ProgressSlider.value = 1;
            }
            // The full-bar sprite is used only when the value is exactly 1.
            if (ProgressSlider.value == 1)
            {
                ProgressSliderForeground.spriteName = "TY_jindutiao4";
            }
            else
            {
                ProgressSliderForeground.spriteName = "TY_jindutiao3";
            }
        }
    }


    public void OnItemClick()
    {
        GameDebug.Log("打开详细的情况！");
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Quest/QuestDetailPrefab");
        if (cb == null)
        {
            return;
        }

        ((QuestDetailMgr)cb).Init(mQuest);
    }

    public void OnCollectBtnClick()
    {
		// The click is refused if the owning list's JudgeQuest returns true, if the row is scaled
		// below 0.1 in y, or while its position tween is enabled.
		if(mgr != null && mgr.JudgeQuest())
        {
            return;
        }

		if(gameObject.transform.localScale.y < 0.1)
        {
            return;
        }

        if(TP != null && TP.enabled)
        {
            return;
        }

        // Shows the loading overlay for 5 seconds before sending the deliver request for this
        // quest.
        LittleLoading.Open(5.0f);
        GameSendMsg.C2SDeliverMission(1, mQuest.id);

        //运营监控
        MonitorSDK.MonitorSDKManager.SetRewardAchieved(mQuest.id);

        //帝国任务领奖后判定引导
        Game.C2CGuide();
    }

	public void OnGoToBtn()
	{
        // In cross-server mode, this pushes the cross-server message and does nothing else.
        if(Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return ;
        }

		WorldUIMain.Instance.CloseAllUIPanel();
		int posId = 0;
		ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(mQuest.id);

		int questType = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType);

		// For these two quest types, Arg1 is parsed as an integer position id; int.Parse throws if
		// Arg1 is not integer text.
		if (questType == 1020)
		{
			posId = int.Parse(row.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
		}

		if (questType == 1026)
		{
			posId = int.Parse(row.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
		}

		// The scene change call runs only when no position id was set and the world view is
		// active.
		if (posId == 0 && WorldUIMain.Instance.isInWorld) {
			//是则刷新场景的保护罩
			WorldUIMain.Instance.OnSceneChange (null, true);
		}

		AjustQuest.Instance.Guide (mQuest.id);

	}
}
