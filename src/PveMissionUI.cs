/*
 * Shows one PVE chapter: its description, a picture chosen by the chapter's picture type, the
 * chapter reward items, a chapter reward button and one PveMissionItem per subsection. InitMission
 * drives the whole refresh, and both reward widgets and mission items are pooled and reused across
 * calls. The static Instance holds the most recently awakened window, and mission items write
 * curOrderId through it. Game events for fight results, attack rewards and reward receipt either
 * show a battle tip or run GetState again. The mail button opens battle-report mail through
 * MailMgr, and the mail-open event closes the loading indicator.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using net_pb;


public class PveMissionUI : ComponentBase
{

    public UILabel Text;
    public UITexture PlaneIcon;
    public GameObject PlayerPos;
    public GameObject CVObj;
    public UITexture GeniusIcon;
    public UITable Grid;
    public UITable MissionTable;
    public UIScrollView ScrollView;

    public UIButton rewardBtn;
    public UILabel btnLabel;

    //战报Parent
    public GameObject BattleTipParent;

    /// <summary>
    /// Set by InitMission. It filters incoming events and is sent with the chapter reward request.
    /// </summary>
    public int curChapterId;
    //子关卡ID
    public int curOrderId;
    /// <summary>
    /// Last state read by GetState. OnClickRewardBtn checks this cached value, not a fresh one.
    /// </summary>
    private ChapterBtnState btnState;

    /// <summary>
    /// Picture type from the chapter row: 1 shows a CV model, 2 a plane texture and 3 a genius
    /// texture. Any other value shows no picture.
    /// </summary>
    private int PictureType;
    /// <summary>
    /// Created once under CVObj for the first type-1 chapter, then reused by later calls.
    /// </summary>
    private CreateModelHelper _modelHelper;
    /// <summary>
    /// Resource names of the current pictures. DownLoadAssetCallback compares finished downloads
    /// against them.
    /// </summary>
    private string CurrentCvRes = string.Empty;
    private string CurrentPlaneRes = string.Empty;
    private string CurrentGeniusRes = string.Empty;

    private List<Paypackage_info> Rewardlist = new List<Paypackage_info>();
    private List<PveMissionItem> MissionItemList = new List<PveMissionItem>();

    private GameObject reward;
    private GameObject pveMissionItem;
    private ExlRow thisMissionline;
    /// <summary>
    /// True while the window is enabled. OnEnable and OnDisable toggle it.
    /// </summary>
    public bool isPveSendArmy = true;
    /// <summary>
    /// Set in Awake; nothing in this class resets it.
    /// </summary>
    private static PveMissionUI _instance;
    public static PveMissionUI Instance { get { return _instance; } }

    /// <summary>
    /// Set when OnClickPveLoading(true) adds the loading prefab, and closed by
    /// OnClickPveLoading(false).
    /// </summary>
    PveLoading pveLoading;
    void OnEnable()
    {
        // Each handler is removed before it is added, so repeated enables keep a single
        // subscription. OnDisable removes only the mail handler, so the other three stay attached
        // until OnDestroy.
        isPveSendArmy = true;
        Game.Instance.S2CFightScriptID -= ShowFightResult;
        Game.Instance.S2CFightScriptID += ShowFightResult;
        Game.Instance.getPVEAttaclRewardEvent -= RefreshState;
        Game.Instance.getPVEAttaclRewardEvent += RefreshState;
        Game.Instance.getPVEStageReceive -= UpdateReward;
        Game.Instance.getPVEStageReceive += UpdateReward;

        //监听邮件打开事件
        Game.Instance.MailOpen += MailOpenSuccess;
    }

    void OnDisable()
    {
        isPveSendArmy = false;
        Game.Instance.MailOpen -= MailOpenSuccess;
    }

    void Awake()
    {
        _instance = this;
        reward = GameAssetCache.LoadPrefab("Prefabs/PVE/PveRewardItem") as GameObject;
        pveMissionItem = GameAssetCache.LoadPrefab("Prefabs/PVE/PveMissionItem") as GameObject;

        // Default label until GetState sets one for the chapter's state.
        btnLabel.text = ExlDataMgr.GetText(2002076);

        //初始化邮件界面
        GameSendMsg.MailInit((int)MailTypeEnum.MailTypeIngame);
    }

    void OnDestroy()
    {
        Game.Instance.S2CFightScriptID -= ShowFightResult;
        Game.Instance.getPVEAttaclRewardEvent -= RefreshState;
        Game.Instance.getPVEStageReceive -= UpdateReward;
    }


    public void InitMission(int chapterId)
    {       //章节ID 
        curChapterId = chapterId;

        //记下上次打到的章节
        if (Game.PveMgr != null)
        {
            // Recorded on PveMgr before the chapter row is looked up.
            Game.PveMgr.CurrComeinSec = curChapterId;
        }

        ExlRow chapterLine = ExlDataMgr.PVEChapter.GetRowById(curChapterId);
        // Null for an unknown chapter id, in which case the GetReward block below is skipped.
        thisMissionline = chapterLine;

        Text.text = ExlField_PVEChapter.GetChapterDescription(curChapterId);
        // All three picture holders are hidden first, so only the one matching the type becomes
        // visible.
        CVObj.transform.gameObject.SetActive(false);
        PlaneIcon.transform.gameObject.SetActive(false);
        GeniusIcon.transform.gameObject.SetActive(false);
        PictureType = ExlField_PVEChapter.GetPictureType(curChapterId);
        string pictureRoute = ExlDataMgr.PVEChapter.GetRowById(curChapterId).GetRowField(ExlField_PVEChapter.PictureRoute).ToString();
        switch (PictureType)
        {
            case 1:
                CVObj.transform.gameObject.SetActive(true);
                // PictureRoute is parsed as an int id. Type 1 looks it up in the CV table, and
                // types 2 and 3 look it up in the item table.
                ExlRow line = ExlDataMgr.CVData.GetRowById(int.Parse(pictureRoute));
                if (line == null)
                {
                    // Returning here leaves the rewards, the button state and the mission list
                    // unrefreshed for this chapter. The same holds for the other two picture
                    // types.
                    return;
                }

                CurrentCvRes = line.GetRowField(ExlField_CVData.BodyRes).ToString();

                if (_modelHelper == null)
                {
                    var prefabModel = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
                    var currModelGo = NGUITools.AddChild(CVObj, prefabModel);
                    _modelHelper = currModelGo.GetComponent<CreateModelHelper>();
                }

                // The same helper is reused and given the new body resource.
                _modelHelper.CreateOrRefresh(CurrentCvRes);
                break;
            case 2:
                PlaneIcon.transform.gameObject.SetActive(true);
                ExlRow line1 = ExlDataMgr.Item.GetRowById(int.Parse(pictureRoute));
                if (line1 == null)
                {
                    return;
                }

                CurrentPlaneRes = line1.GetRowField(ExlField_Item.Res).ToString();
                // DownLoadAssetCallback loads the texture again when a download for this name
                // finishes.
                PlaneIcon.mainTexture = GameAssetCache.LoadTexture(
                    CurrentPlaneRes, true, true, true, true, true, null, DownLoadAssetCallback);
                PlaneIcon.MakePixelPerfect();
                // Position and scale come from the plane table entry for this item's PlaneID. Each
                // is applied only when it splits into exactly two values, and the values are
                // parsed with the invariant culture so "1.5" reads the same under any locale.
                string[] pos = ExlField_AirPlane.GetShopShowPos((int)line1.GetRowField(ExlField_AirPlane.PlaneID));
                if (pos.Length == 2)
                {
                    PlayerPos.transform.localPosition = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), 0);
                }
                string[] size = ExlField_AirPlane.GetShopShow((int)line1.GetRowField(ExlField_AirPlane.PlaneID));
                if (size.Length == 2)
                {
                    PlayerPos.transform.localScale = new Vector3(float.Parse(size[0], CultureInfo.InvariantCulture), float.Parse(size[1], CultureInfo.InvariantCulture), 1);
                }
                break;
            case 3:
                GeniusIcon.transform.gameObject.SetActive(true);
                ExlRow line2 = ExlDataMgr.Item.GetRowById(int.Parse(pictureRoute));
                if (line2 == null)
                {
                    return;
                }
                CurrentGeniusRes = line2.GetRowField(ExlField_Item.Res).ToString();
                GeniusIcon.mainTexture = GameAssetCache.LoadTexture(
                    CurrentGeniusRes, true, true, true, true, true, null, DownLoadAssetCallback);
                GeniusIcon.MakePixelPerfect();
                break;
            default:
                break;
        };

        if (thisMissionline != null && Rewardlist != null)
        {
            GetReward(thisMissionline);
            Grid.Reposition();
            // The scroll view is repositioned late because the reward grid's content has just
            // changed.
            ScrollView.RepositionLate();
        }

        // Runs after the rewards are loaded, so the button shows the chapter's current state.
        GetState(curChapterId); //加载完奖励信息后判断状态。


        if (MissionItemList != null && MissionItemList.Count > 0)
        {
            for (int a = 0; a < MissionItemList.Count; a++)
            {
                // Every mission item is hidden first. GetFreeMissionItemList then reactivates them
                // one at a time, so items beyond the new subsection count stay hidden.
                MissionItemList[a].gameObject.SetActive(false);
            }
        }


        // Rows of the subsections that belong to this chapter. Each row gets one item, initialized
        // with its OrderId.
        List<ExlRow> MissionList = ExlField_PVESubsection.GetSubsectionCount(curChapterId);
        for (int i = 0; i < MissionList.Count; i++)
        {
            int orderId = (int)MissionList[i].GetRowField(ExlField_PVESubsection.OrderId);
            PveMissionItem tempControll = GetFreeMissionItemList();
            tempControll.Init(orderId);
        }

        MissionTable.Reposition();
        ScrollView.RepositionLate();
    }

    //从复用的列表里拿物体，否则通过资源克隆一个物体 
    private PveMissionItem GetFreeMissionItemList()
    {
        //从复用列表里拿 
        foreach (var tempItem in MissionItemList)
        {
            // Reuse takes the first inactive entry. Destroyed entries compare equal to null in
            // Unity and are passed over.
            if (tempItem != null && tempItem.gameObject.activeSelf == false)
            {
                tempItem.gameObject.SetActive(true);
                return tempItem;
            }

        }
        //克隆 
        GameObject obj = NGUITools.AddChild(MissionTable.gameObject, pveMissionItem);
        // New items become children of MissionTable and are added to the pool.
        PveMissionItem tempscri = obj.GetComponent<PveMissionItem>();
        //返回 
        MissionItemList.Add(tempscri);
        return tempscri;
    }

    /// <summary>
    /// Passed to LoadTexture as its callback. The match is case-insensitive, so "Plane_A" matches
    /// "plane_a", and the matching icon's texture is loaded again.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        assetName = assetName.ToLower();
        if (CurrentPlaneRes.ToLower() == assetName)
        {
            PlaneIcon.mainTexture = GameAssetCache.LoadTexture(
                    CurrentPlaneRes, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        else if (CurrentGeniusRes.ToLower() == assetName)
        {
            GeniusIcon.mainTexture = GameAssetCache.LoadTexture(
                 CurrentGeniusRes, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Same parallel '|' list rule as mission rewards: ids without a matching count are skipped,
    /// and surplus pooled widgets are hidden.
    /// </summary>
    void GetReward(ExlRow line)
    {
        if (line != null)
        {
            //物品礼包
            string ids = line.GetRowField(ExlField_PVEChapter.RewardIds).ToString();
            string nums = line.GetRowField(ExlField_PVEChapter.RewardNums).ToString();
            string[] id = ids.Split('|');
            string[] num = nums.Split('|');

            // Every pooled widget is hidden first, and then only the ones that are needed are
            // shown again. With 4 pooled widgets and 2 rewards, 2 stay hidden.
            for (int j = 0; j < Rewardlist.Count; j++)
            {
                Rewardlist[j].gameObject.SetActive(false);
            }

            for (int i = 0; i < id.Length; i++)
            {
                if (i >= num.Length) continue;

                if (i < Rewardlist.Count)
                {
                    Rewardlist[i].gameObject.SetActive(true);
                    Rewardlist[i].InitItemList(int.Parse(id[i]), int.Parse(num[i]));
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(Grid.gameObject, reward);
                    Paypackage_info tempscri = obj.GetComponent<Paypackage_info>();
                    Rewardlist.Add(tempscri);
                    tempscri.InitItemList(int.Parse(id[i]), int.Parse(num[i]));
                }
            }

            Grid.Reposition();
        }
    }

    //关卡奖励领取状态更新
    void RefreshState(S2CPVEStageAttackRewards ays)
    {
        // curOrderId here is the value a mission item set on its last challenge click, so only
        // that subsection's rewards trigger a refresh.
        if (ays.chapterId == curChapterId && ays.orderId == curOrderId)
        {
            GetState(ays.chapterId);
        }
    }

    //领取章节奖励更新
    void UpdateReward(S2CPVEStageReceive ays)
    {
        // Receiving the chapter reward reads the state again, using the same chapter and order id
        // filter.
        if (ays.chapterId == curChapterId && ays.orderId == curOrderId)
        {
            GetState(ays.chapterId);
        }
    }

    public void GetState(int chapterId)
    {
        // Lock, and any state not listed below, leaves the button and label as they were.
        btnState = Game.PveMgr.GetChapterBtnState(chapterId);
        switch (btnState)
        {
            // UnLock and RECEIVE_GOT disable the button and RECEIVE_NOT enables it. Only
            // RECEIVE_GOT switches to the second label.
            case ChapterBtnState.UnLock:
                if (rewardBtn != null && btnLabel != null)
                {
                    rewardBtn.isEnabled = false;
                    rewardBtn.normalSprite = "TY_anniu1_lv";
                    btnLabel.text = ExlDataMgr.GetText(2002076);
                }
                break;
            case ChapterBtnState.RECEIVE_NOT:
                if (rewardBtn != null && btnLabel != null)
                {
                    rewardBtn.isEnabled = true;
                    rewardBtn.normalSprite = "TY_anniu1_lv";
                    btnLabel.text = ExlDataMgr.GetText(2002076);
                    
                }
                break;
            case ChapterBtnState.RECEIVE_GOT:
                if (rewardBtn != null && btnLabel != null)
                {
                    rewardBtn.normalSprite = "TY_anniu1_lv";
                    rewardBtn.isEnabled = false;
                    btnLabel.text = ExlDataMgr.GetText(2002077);
                }
                break;
        }
    }

    /// <summary>
    /// Passing true adds a loading overlay under the city UI and keeps a reference to it, so a
    /// second true call keeps only the newest overlay. Passing false asks the kept overlay to close
    /// later.
    /// </summary>
    public void OnClickPveLoading(bool isOpen)
    {
        if (isOpen == true)
        {
            GameObject prefabLoading = GameAssetCache.LoadPrefab("Prefabs/PVE/PveLoading") as GameObject;
            if (prefabLoading != null)
            {
                GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefabLoading);
                if (go != null)
                {
                    pveLoading = go.GetComponent<PveLoading>();
                }
            }
        }
        else
        {
            if (pveLoading != null && pveLoading.gameObject != null)
            {
                pveLoading.CloseLoadingLater();
            }
        }
    }


    public void CloseWindow()
    {
        if (WorldUIMain.Instance != null)
        {
            // Closes every UI panel through WorldUIMain, not just this one.
            WorldUIMain.Instance.CloseAllUIPanel();
        }
    }

    public void OnClickRewardBtn()
    {
        // Only Lock is refused here. Otherwise the request goes out with the current chapter and
        // order ids.
        if (btnState == ChapterBtnState.Lock)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127209);
            return;
        }
        // A loading indicator is opened before the receive request is sent.
        LittleLoading.Open(20f);
        GameSendMsg.C2SPVEStageReceive(Game.Instance.ClientRoleInfo.role_id, (int)PVEBtnClick.ReceiveReward, curChapterId, curOrderId);
    }


    public void OnClickMail()
    {
        //统一记录，再进邮件之前才要设置;
        Game.MailMgr.IsOpenByGroupList = false;
        //标记为从PVE进去的;
        BattleRecordMgr._isPveEnter = true;

        // The group dictionary's values are copied into a list before they are searched.
        List<MailGroupInfo> tempList = new List<MailGroupInfo>();

        //检查邮件
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> item in Game.MailMgr.MailGroupList)
        {
            tempList.Add(item.Value);
        }

        //没邮件
        if (Game.MailMgr.GetGroupCountByType((int)GroupEnum.BattleRecord, 0) <= 0)
        {
            // With no battle-report groups, a message is pushed and the loop below finds nothing
            // to open.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11200);
        }

        // Only the first battle report group is handled. A group of at most one mail is opened directly; a
        // larger group opens the mail list window.
        foreach (MailGroupInfo item in tempList)
        {
            // The loop stops after the first battle-report group it finds, whichever branch runs.
            if (item.GroupMail.group == (int)GroupEnum.BattleRecord)
            {
                int groupMailCount = Game.MailMgr.GetGroupCountByType(item.GroupMail.group, item.CurShowInfo.arg);
                if (groupMailCount <= 1)
                {
                    // The single mail is opened by id. The reply arrives through the MailOpen
                    // event and is handled by MailOpenSuccess, and the BattleRecordMgr args are
                    // reset to -1.
                    Game.MailMgr.IsOpenByGroupList = true;

                    LittleLoading.Open(10f);
                    GameSendMsg.MailOpen(item.CurShowInfo.id);

                    BattleRecordMgr.SetMailArgs(-1, -1, -1);
                }
                else
                {
                    Game.MailMgr.IsOpenByGroupList = false;

                    // A larger group opens the mail list window with the group's type, group and
                    // arg. The same values are stored in BattleRecordMgr.
                    ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailUI");
                    if (cb == null)
                    {
                        return;
                    }
                    MailUI mailui = cb as MailUI;
                    mailui.Init(item.CurShowInfo.type, item.CurShowInfo.group, item.CurShowInfo.arg);
                    BattleRecordMgr.SetMailArgs(item.CurShowInfo.type, item.CurShowInfo.group, item.CurShowInfo.arg);
                }
                break;
            }
        }
    }

    //邮件打开回调
    private void MailOpenSuccess(S2CMaillInfo ays)
    {
        // Closes the indicator that OnClickMail opened, then hands the mail to MailMgr.
        LittleLoading.Close();
        Game.MailMgr.ClickOpenMail(ays, false);
    }


    //播放击杀效果和奖励
    void ShowFightResult(PBArg3 info)
    {
        // Fight results whose arg6 is not 33 are ignored.
        if (info.arg6 != 33)
            return;
        if (BattleTipParent == null)
        {
            return;
        }

        GameObject WorldBattleResult = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip") as GameObject;
        // Each accepted result adds a new tip object under BattleTipParent.
        GameObject go = NGUITools.AddChild(BattleTipParent, WorldBattleResult);
        WorldBattleTip scr = go.GetComponent<WorldBattleTip>();
        if (scr != null)
        {
            scr.InitPVEChapter(info);
        }



        // With either value of arg3, the loading overlay is asked to close.
        if (info.arg3 == 1)
        {
            OnClickPveLoading(false);
        }
        else
        {
            OnClickPveLoading(false);
        }
    }

    //打开pvepanel，引导结束的时候用
    public void OpenPVEPanel()
    {
        // Runs only while PveMgr.iflookMovePVe is set and clears it afterwards, so the panel opens
        // once each time the flag is set.
        if (Game.PveMgr.iflookMovePVe)
        {
            ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PVE/PveUI");
            if (cb != null)
            {
                PveUI pveui = cb as PveUI;
            }

            Game.PveMgr.iflookMovePVe = false;
        }
    }
}
