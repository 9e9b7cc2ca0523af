/*
 * Drives one expandable chapter entry in the PVE chapter list. InitChapterList reads a chapter
 * table row and fills in the name, description, preview picture and reward items. It then asks
 * Game.PveMgr for the chapter and button states, which set the label, the icons and the challenge
 * button. OnClickPlayTween toggles the entry open or closed by rotating the arrow and playing the
 * attached UIPlayTween. The button and item click handlers open the mission UI, send a reward
 * request or open an item detail window.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PveChapterList : MonoBehaviour {
    public UILabel ChapterName;
    public UILabel StateLabel;
    public UISprite LockStateIcon;
    public UISprite FinishStateIcon;
    public UITexture Icon;
    public UISprite Arrow;
    public UILabel Text;
    public UITexture PlaneIcon;
    public GameObject PlayerPos;
    public GameObject CVObj;
    public UITexture GeniusIcon;
    public UITable Grid;
    public UIButton ChallengeBtn;
    public UILabel btnLabel;
    public GameObject MissionPanel;
	

	/// <summary>
	/// Resource name of the carrier model that was last requested. Kept as state so the model can
	/// be recreated by the helper.
	/// </summary>
	private string CurrentCvRes = string.Empty;
	/// <summary>
	/// Tween component on this same GameObject, fetched in Awake. It plays for both opening and
	/// closing.
	/// </summary>
	private UIPlayTween uiPlayTween;

	private string CurrentPlaneRes = string.Empty;
	private string CurrentGeniusRes = string.Empty;

	/// <summary>
	/// True while the entry is expanded. OnClickPlayTween flips it, and PlayScaleTweenFinish reads
	/// it to decide whether to hide MissionPanel.
	/// </summary>
	private bool isOpen = false;
	private bool isShowIcon = false;

	/// <summary>
	/// Chooses which preview holder InitChapterList fills: 1 for the carrier model, 2 for the plane
	/// icon, 3 for the genius icon.
	/// </summary>
	private int PictureType = 0;
	/// <summary>
	/// Reward item views that are reused across InitChapterList calls. Index i always holds the
	/// i-th reward slot.
	/// </summary>
	private List<Paypackage_info> Rewardlist = new List<Paypackage_info>();
	private ExlRow PVEline = null;
	/// <summary>
	/// Reward item prefab that is instantiated under Grid when the chapter needs more slots than
	/// Rewardlist already holds.
	/// </summary>
	private GameObject reward = null;
	/// <summary>
	/// Created the first time a carrier-type chapter is shown. OnClickPlayTween checks it to decide
	/// whether CVObj may be shown.
	/// </summary>
	private CreateModelHelper _modelHelper;
	public int curChapterId = 0;
    private ChapterBtnState btnState = ChapterBtnState.UnLock;
	private ChapterBtnState _btnState = ChapterBtnState.UnLock;
	private PveChapterState chapterState = PveChapterState.Lock;
	private PveChapterState _chapterState = PveChapterState.Lock;
	private int curItemID = 0;
	/// <summary>
	/// Set by GetState only in the RECEIVE_NOT case. It makes OnClickChallengeBtn send a reward
	/// request instead of opening the mission UI.
	/// </summary>
	private bool canGetReward = false;
	/// <summary>
	/// Set by GetState for an unlocked chapter. InitChapterList consumes it once to auto-expand the
	/// entry.
	/// </summary>
	private bool openState = false;
	/// <summary>
	/// Sets btnLabel to the same text that GetState uses for the UnLock and Lock cases, so the
	/// label is filled before any state is known.
	/// </summary>
	void Awake()
	{
		uiPlayTween = gameObject.GetComponent<UIPlayTween>();
		reward = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PVE/PveRewardItem");

		
		if (btnLabel != null)
		{
			btnLabel.text = ExlDataMgr.GetText(2002072);
		}

	}

	/// <summary>
	/// A null row leaves the entry untouched. Any lookup below that fails returns early and also
	/// skips the rewards, the state and the auto-expand.
	/// </summary>
	public void InitChapterList(ExlRow line)
	{
		if (line == null)
			return;
		PVEline = line;
		curChapterId = (int)PVEline.GetRowField(ExlField_PVEChapter.ChapterId);
		
		if (ChapterName != null)
		{
			ChapterName.text = ExlField_PVEChapter.GetChapterName(curChapterId);
		}

		if (Text != null)
		{
			Text.text = ExlField_PVEChapter.GetChapterDescription(curChapterId);
		}

		if (CVObj != null)
		{
			CVObj.transform.gameObject.SetActive(false);
		}
		
		if (PlaneIcon != null)
		{
			PlaneIcon.transform.gameObject.SetActive(false);
		}
		
		if (GeniusIcon != null)
		{
			GeniusIcon.transform.gameObject.SetActive(false);
		}
		// PictureRoute holds an item id as text. int.Parse throws if the field is not numeric.
		PictureType = ExlField_PVEChapter.GetPictureType(curChapterId);
		string itemId = PVEline.GetRowField(ExlField_PVEChapter.PictureRoute).ToString();
		curItemID = int.Parse(itemId);
		// Each holder was hidden above, so only the one matching PictureType is turned on, and the
		// other two stay hidden.
		switch (PictureType)
		{
		   case 1:
				CVObj.transform.gameObject.SetActive(true);
                ExlRow cv = ExlDataMgr.CVData.GetRowById(curItemID);
                if (cv == null)
                {
                    return;
                }
                CurrentCvRes = cv.GetRowField(ExlField_CVData.BodyRes).ToString();
                // The helper is added once as a child of CVObj. Later calls reuse it and only swap
                // the model resource.
                if (_modelHelper == null)
				{
					GameObject obj = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
					GameObject o = NGUITools.AddChild(CVObj, obj);
					_modelHelper = o.GetComponent<CreateModelHelper>();
				}

				_modelHelper.CreateOrRefresh(CurrentCvRes);
				// The model stays hidden until the entry is expanded, when OnClickPlayTween shows
				// CVObj again.
				CVObj.transform.gameObject.SetActive(false);
			   break;
		   case 2:
				PlaneIcon.transform.gameObject.SetActive(true);
                ExlRow plane = ExlDataMgr.Item.GetRowById(curItemID);
                if (plane == null)
                {
                    return;
                }
                CurrentPlaneRes = plane.GetRowField(ExlField_Item.Res).ToString();
                // DownLoadAssetCallback is passed so the texture can be reloaded once the asset
                // finishes downloading.
                PlaneIcon.mainTexture = GameAssetCache.LoadTexture(CurrentPlaneRes, true, true, true, true, true, null, DownLoadAssetCallback);
                PlaneIcon.MakePixelPerfect();
			   break;
		   case 3:
				GeniusIcon.transform.gameObject.SetActive(true);
                ExlRow genius = ExlDataMgr.Item.GetRowById(curItemID);
                 if (genius == null)
                 {
                     return;
                 }
                  CurrentGeniusRes = genius.GetRowField(ExlField_Item.Res).ToString();
                GeniusIcon.mainTexture = GameAssetCache.LoadTexture(CurrentGeniusRes, true, true, true, true, true, null, DownLoadAssetCallback);
                GeniusIcon.MakePixelPerfect();
			   break;
		}
	    // Rewards are built first. GetState then sets openState, and that must happen before the
	    // check below reads it.
	    GetReward(PVEline);
        GetState(curChapterId);
	    if(MissionPanel != null)
	    {
		   MissionPanel.SetActive(false);
	    }

		// The short delay lets the row settle before it expands. openState is cleared so a refresh
		// does not open the entry a second time.
		if (openState)
		{
			Invoke("OnClickPlayTween", 0.05f);
			openState = false;
		}
	}

	/// <summary>
	/// Each state writes the label text inside an NGUI color tag and shows at most one of the
	/// finish and lock icons.
	/// </summary>
	void SetStateLabel(PveChapterState state)
	{
		switch (state)
		{
			case PveChapterState.Pass:
				StateLabel.text = string.Format("[93D371FF]{0}[-]", ExlDataMgr.GetText(2002073));
				FinishStateIcon.gameObject.SetActive(true);
				LockStateIcon.gameObject.SetActive(false);
				break;
			case PveChapterState.Lock:
				StateLabel.text = string.Format("[FF5353FF]{0}[-]", ExlDataMgr.GetText(2002075));
				FinishStateIcon.gameObject.SetActive(false);
				LockStateIcon.gameObject.SetActive(true);
				break;
			case PveChapterState.UnLock:
                if (curChapterId == 5)
                {
                    Game.PveMgr.GetChapterState(curChapterId);
                }
				// The progress text comes from PveMgr.GetChapterProcess as "passed/total", for
				// example "2/5", and is inserted into the localized format string.
				string proc = string.Format(ExlDataMgr.GetText(2002074), Game.PveMgr.GetChapterProcess(curChapterId));
				StateLabel.text = string.Format("[FFEF6BFF]{0}[-]", proc);
				FinishStateIcon.gameObject.SetActive(false);
				LockStateIcon.gameObject.SetActive(false);
				break;
		}
	}
	/// <summary>
	/// Icon is shown for item groups 9, 10 and 14 and hidden for any other group.
	/// </summary>
	void GetIconIsShow(int type)
	{
		if (type == 9 || type == 10 || type == 14)
		{
			Icon.transform.gameObject.SetActive(true);
		}
		else
		{
			Icon.transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// RewardIds and RewardNums are '|'-separated lists that are paired by position. For example,
	/// ids "11|12|13" with nums "5|10" produce two slots, and id 13 is skipped because it has no
	/// count.
	/// </summary>
	void GetReward(ExlRow line)
	{
        if (line != null)
        {
            string rewardIds = line.GetRowField(ExlField_PVEChapter.RewardIds).ToString();
            string rewardNums = line.GetRowField(ExlField_PVEChapter.RewardNums).ToString();

            string[] ids = rewardIds.Split('|');
            string[] nums = rewardNums.Split('|');

            for (int i = 0; i < ids.Length; i++)
            {
                // A skipped id also skips the GetIconIsShow call below.
                if (i >= nums.Length) continue;
                // Existing slots are reactivated and refilled. New slots are created only when the
                // list runs short.
                if (i < Rewardlist.Count)
                {
                    Rewardlist[i].gameObject.SetActive(true);
                    Rewardlist[i].InitItemList(int.Parse(ids[i]), int.Parse(nums[i]));
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(Grid.gameObject, reward);
                    Paypackage_info pInfo = obj.GetComponent<Paypackage_info>();
                    Rewardlist.Add(pInfo);
                    pInfo.InitItemList(int.Parse(ids[i]), int.Parse(nums[i]));
                }

                // GetIconIsShow runs for every paired reward, so the last paired reward decides
                // whether Icon ends up visible.
                int type = ExlField_Item.GetItemGroup(int.Parse(ids[i]));
                GetIconIsShow(type);
            }
            // Reposition is needed so the table lays out slots that were added or reactivated.
            Grid.Reposition();
        }
	}

	/// <summary>
	/// Called by the asset cache when a download finishes. The name is compared without regard to
	/// case against both stored resource names, and a match reloads that texture, which is now in
	/// the cache.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty(assetName))
			return;
		assetName = assetName.ToLower();
        if (CurrentPlaneRes.ToLower() == assetName)
        {
            PlaneIcon.mainTexture = GameAssetCache.LoadTexture(CurrentPlaneRes, true, true, true, true, true, null, DownLoadAssetCallback);
            PlaneIcon.MakePixelPerfect();
        }
        if (CurrentGeniusRes.ToLower() == assetName)
        {
            GeniusIcon.mainTexture = GameAssetCache.LoadTexture(CurrentGeniusRes, true, true, true, true, true, null, DownLoadAssetCallback);
            GeniusIcon.MakePixelPerfect();
        }
	}



      /// <summary>
      /// Maps the button state from PveMgr to the button sprite and label and to the two flags.
      /// Each branch only runs when both ChallengeBtn and btnLabel are assigned.
      /// </summary>
      public void GetState(int chapterId)
      {
          btnState = Game.PveMgr.GetChapterBtnState(chapterId);
          switch (btnState)
          {
              case ChapterBtnState.UnLock:
				  if (ChallengeBtn != null && btnLabel != null)
				  {
					  ChallengeBtn.normalSprite = "TY_anniu1_huang";
					  btnLabel.text = ExlDataMgr.GetText(2002072);
					  // Only the UnLock case sets openState, so only unlocked chapters auto-expand
					  // in InitChapterList.
					  openState = true;
					  canGetReward = false;
				  }
                  break;
              case ChapterBtnState.Lock:
				  if (ChallengeBtn != null && btnLabel != null)
				  {
					  ChallengeBtn.normalSprite = "TY_anniu1_huang";
					  btnLabel.text = ExlDataMgr.GetText(2002072);
					  openState = false;
					  canGetReward = false;
				  }
                  break;
              case ChapterBtnState.RECEIVE_NOT:
				  if (ChallengeBtn != null && btnLabel != null)
				  {
					  ChallengeBtn.normalSprite = "TY_anniu1_lv";
					  btnLabel.text = ExlDataMgr.GetText(2002076);
					  openState = false;
					  canGetReward = true;
				  }
                  break;
              case ChapterBtnState.RECEIVE_GOT:
				  if (ChallengeBtn != null && btnLabel != null)
				  {
					  ChallengeBtn.normalSprite = "TY_anniu1_lv";
					  btnLabel.text = ExlDataMgr.GetText(2002077);
					  // The reward has already been received, so the button is disabled and the
					  // label is grayed.
					  ChallengeBtn.isEnabled = false;
					  btnLabel.color = Color.gray;
					  openState = false;
					  canGetReward = false;
				  }
                  break;
          }
          // The label uses the chapter state, not the button state. A passed chapter therefore
          // shows its pass label even when its reward is still pending.
          chapterState = Game.PveMgr.GetChapterState(chapterId);
          SetStateLabel(chapterState);
      }

	/// <summary>
	/// Toggles the expanded state. Each call starts a 0.2 second arrow rotation, from 0 to -90
	/// degrees on open and from -90 back to 0 on close, and plays the tween again.
	/// </summary>
	private void OnClickPlayTween()
	{

		if (!isOpen)
		{
			isOpen = true;
			TweenRotation tween = TweenRotation.Begin(Arrow.gameObject, 0.2f, Quaternion.identity);
			tween.from = new Vector3(0f, 0f, 0f);
			tween.to = new Vector3(0f, 0f, -90f);
						
			uiPlayTween.Play(true);
			//play.
			if(MissionPanel != null)
			{
				MissionPanel.SetActive(true);
			}
			// CVObj is shown only when a model helper exists, meaning a carrier picture was set
			// up.
			if (_modelHelper != null)
				CVObj.transform.gameObject.SetActive(true);
		}
		else
		{
		    isOpen = false;
			//stop play.
			if (_modelHelper != null)
				CVObj.transform.gameObject.SetActive(false);
			// MissionPanel is not hidden here. PlayScaleTweenFinish hides it after the scale tween
			// ends, so it stays visible while the entry collapses.
			TweenRotation tween = TweenRotation.Begin(Arrow.gameObject, 0.2f, Quaternion.identity);
			tween.from = new Vector3(0f, 0f, -90f);
			tween.to = new Vector3(0f, 0f, 0f);
			uiPlayTween.Play(true);
		}
	}

	/// <summary>
	/// Tween-end callback. It asks PveUI to lay out the parent grid again, because this entry's
	/// height has changed.
	/// </summary>
	public void PlayTweenFinish()
	{
		if (PveUI.Instance != null)
			PveUI.Instance.BaseGridRepositon();
	}

	/// <summary>
	/// Checks isOpen because it also fires after the opening tween, when the panel must stay
	/// visible.
	/// </summary>
	public void PlayScaleTweenFinish()
	{
		if (!isOpen)
			MissionPanel.SetActive(false);
	}

	/// <summary>
	/// A locked chapter only pushes a message. A pending reward sends a receive request for this
	/// chapter. In every other case the mission UI opens for this chapter.
	/// </summary>
	public void OnClickChallengeBtn()
	{
        if (btnState == ChapterBtnState.Lock)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127209);
            return;
        }
        if (canGetReward)
        {
            // Shows a loading overlay with a 20 second limit while the receive request is pending.
            LittleLoading.Open(20f);
            GameSendMsg.C2SPVEStageReceive(Singleton<Game>.Instance.ClientRoleInfo.role_id, 1, curChapterId, 0);
        }
        else
        {
            ComponentBase ui = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PVE/PveMissionUI");
            PveMissionUI missionUI = (PveMissionUI)ui;
            missionUI.InitMission(curChapterId);
        }
	}

	/// <summary>
	/// Opens a detail window for the chapter's picture item. Item types 62 to 64 and 68 use the
	/// hero detail window, and item group 9 uses the plane info window. An id of 0 means no item
	/// was set.
	/// </summary>
	public void OnClickItem()
	{
		if (curItemID == 0)
			return;

		int type = ExlField_Item.GetItemType(curItemID);
		// These types read their three item args. arg3 (or arg2 for type 68) selects a genius row,
		// and the value passed to the window is then computed from it.
		if ((type >= 62 && type <= 64) || type == 68)
		{
			ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherHeroDetailUI", -500);
			PowerAreaOtherHeroDetailUI heroDetail = (PowerAreaOtherHeroDetailUI)window;
			int arg1 = ExlField_Item.GetItemArg1(curItemID);
			int arg2 = ExlField_Item.GetItemArg2(curItemID);
			int arg3 = ExlField_Item.GetItemArg3(curItemID);
			// The overrides come before the row lookup, so type 68 selects its row by quality tier
			// 45.
			if (type == 64) arg2 = 40;
			if (type == 68) arg2 = 45;

			ExlRow geniusrow = null;
			double pow = 0;
			if (type == 62)
			{
				geniusrow = ExlField_GeniusGrow.GetRowByLine(arg3);
			}
			if (type == 63 || type == 64)
			{
				geniusrow = ExlField_GeniusGrow.GetRowByQuaTier(arg3);
			}
			if (type == 68)
			{
				geniusrow = ExlField_GeniusGrow.GetRowByQuaTier(arg2);
			}
			// When arg2 is 40 or 45 and a row was found, the row's QuaTier field is used as the
			// value. Otherwise GetPointByLevel computes it from the row and arg2.
			if (arg2 == 45 && geniusrow != null)
			{
				pow = (int)geniusrow.GetRowField(ExlField_GeniusGrow.QuaTier);
			}
			else if (arg2 == 40 && geniusrow != null)
			{
				pow = (int)geniusrow.GetRowField(ExlField_GeniusGrow.QuaTier);
			}
			else
			{
				pow = ExlField_GeniusGrow.GetPointByLevel(geniusrow, arg2);
			}
			heroDetail.InitPowerAreaHeroDetailUI(arg1, arg2, pow);
			if (type == 64 || type == 68)
			{
				heroDetail.ShowItemHero();
			}
			return;
		}

		// Reached only for items outside the hero types.
		int itemgroup = ExlField_Item.GetItemGroup(curItemID);
		if (itemgroup == 9)
		{
			ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI", 0);
			AirInfoUI airui = (AirInfoUI)window;

			// Builds a local item at plane level 1, so the info window shows the base plane
			// without a server record.
			net_pb.PBItem ite = new net_pb.PBItem();
			net_pb.PBPlaneInfo pl = new net_pb.PBPlaneInfo();
			pl.level = 1;
			pl.plane_id = curItemID;
			ite.item_id = curItemID;
			ite.plane = pl;
			ExlRow link = ExlDataMgr.AirPlane.GetRowById(curItemID);
			airui.InitAirInfoState(ite, link, 0, false, true, false);
			airui.SetInfoShow();
			airui.setCheckDecBtn(true);
			WorldUIMain.Instance.HideWeakGuide();
		}
	}
}
