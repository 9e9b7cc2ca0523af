using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The window that lists wonder war battle videos. OnEnable registers it as Single, loads the row
/// prefab, subscribes to the video list event and opens a loading indicator. InitVideoRss stores
/// the resource and sends the request. When the event fires, InitVideo takes
/// Game.MiracleMgr.AttackVideoList and records its last entry as LastAttckVideo, which rows use for
/// colouring. It fills up to MaxCount pooled rows, newest first, and places the play marker on the
/// newest one. Longer lists add a UIWrapContent that recycles rows while scrolling.
/// </summary>
public class MiracleHistoryUI : ComponentBase
{
    public static MiracleHistoryUI Single;
    public UILabel titletext;
    public UILabel titleText;
    public UILabel actionText;
    public UILabel guardText;
    public GameObject titleInfo;
    public GameObject ActionDou;
    public UIScrollView SV;
    public GameObject parent;
    public GameObject MiraclePlay;

    private GameObject miracleHistoryItemPrefab;
    private List<net_pb.PBAttackVideo> AttackVideoList;
    private List<MiracleHistoryItem> HistotyItemList = new List<MiracleHistoryItem>();
    /// <summary>
    /// MaxCount caps how many rows are filled directly. Height is the item size given to the wrap
    /// content.
    /// </summary>
    private int MaxCount = 16;
    private int Height = 65;
    private int playIndex;
    private long playerId;
    private net_pb.PBRss _pb;


    [HideInInspector]
    public net_pb.PBAttackVideo LastAttckVideo;

    MiracleActioningUI parentUI = null;

    private UIWrapContent WrapContent;
    void Start()
    {
        titletext.text = ExlDataMgr.GetText(7008);
        titleText.text = ExlDataMgr.GetText(7009);
        actionText.text = ExlDataMgr.GetText(7010);
        guardText.text = ExlDataMgr.GetText(7011);
    }

    //显示的时候加载
    void OnEnable() {

        // Rows read Single while they fill, so it is set each time the window is enabled.
        Single = this;
        miracleHistoryItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryItem") as GameObject;
        Singleton<Game>.Instance.OnS2CMiracleVideoListEvt += InitVideo;
        LittleLoading.Open(3f);
    }

    void OnDisable() {
		Singleton<Game>.Instance.OnS2CMiracleVideoListEvt -= InitVideo;
        // Rows are hidden but kept in HistotyItemList for reuse.
        ResetHistoryItem();
    }

    void ResetHistoryItem()
    {
        MiraclePlay.SetActive(false);
        for (int i = 0; i < HistotyItemList.Count; i++)
        {
            if (HistotyItemList[i].gameObject.activeSelf)
                HistotyItemList[i].gameObject.SetActive(false);
        }
    }

    public void InitVideoRss(net_pb.PBRss pb = null, MiracleActioningUI parentUI = null)
    {
        _pb = pb;
        this.parentUI = parentUI;

        // pb is dereferenced at once, so a caller must pass one. Type 4 requests with id 0, and
        // any other type requests with its wonderId.
        if (_pb.type == 4)
        {
            GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS(0);
        }
        else
        {
             GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS(_pb.wonderId);
        }
        
    }


    void InitVideo()
    {

        AttackVideoList = Game.MiracleMgr.AttackVideoList;
        if (AttackVideoList == null)
        {
            return;
        }
        bool isHavebattle = AttackVideoList.Count > 0;
        // ShowTitle leaves titleInfo active only when the list is empty, and ActionDou active only
        // when it is not.
        ShowTitle(isHavebattle);
        if (isHavebattle)
        {
            //先取最后一场战斗，再生成实例
            int lastIndex = AttackVideoList.Count - 1;
            // This must be set before ShowBattleList, because each row's SetItemInfo compares
            // against it.
            LastAttckVideo = AttackVideoList[lastIndex];
            judgeIfAddWrapcontent();
            ShowBattleList();
            SetPlayPos(LastAttckVideo);
            SV.ResetPosition();
        }
        else
        {        
            LastAttckVideo = null;
        }

    }

    void ShowTitle(bool havebattle)
    {
        if (titleInfo.activeSelf == havebattle)
        {
            titleInfo.SetActive(!havebattle);
        }
        if( ActionDou.activeSelf != havebattle)
        ActionDou.SetActive(havebattle);
    }

    void ShowBattleList()
    {
        ResetHistoryItem();

        if (AttackVideoList == null) return;

        // i counts from the newest entry. With 20 videos, the first row shows index 19 (named
        // "19") and the sixteenth row shows index 4.
        for (int i = 0; i < MaxCount && i < AttackVideoList.Count; i++)
        {
            int a = AttackVideoList.Count - 1 - i;
            MiracleHistoryItem Item = GetFreeMiracleHistoryItem();
            Item.SelfInfo = AttackVideoList[AttackVideoList.Count - 1 - i];
            Item.gameObject.name = a.ToString();
            Item.SetItemInfo(a);
        }
        // The wrap content is re-sorted after 0.1 s so that it includes the rows just activated.
        // Without a wrap content this does nothing.
        Invoke("ReSetWrap", 0.1f);
    }

    void ReSetWrap()
    {
        UIWrapContent wrap = parent.GetComponent<UIWrapContent>();
        if (wrap != null)
            wrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 找出没有激活的条目
    /// </summary>
    /// <returns></returns>
    MiracleHistoryItem GetFreeMiracleHistoryItem()
    {
        // An inactive pooled row is reused first. Only when all rows are active is a new child of
        // parent created and added to the pool.
        for (int i = 0; i < HistotyItemList.Count; i++)
        {
            if (!HistotyItemList[i].gameObject.activeSelf)
            {
                HistotyItemList[i].gameObject.SetActive(true);

                return HistotyItemList[i];
            }
        }

        GameObject _go = NGUITools.AddChild(parent, miracleHistoryItemPrefab);
        MiracleHistoryItem _item = _go.GetComponent<MiracleHistoryItem>();

        HistotyItemList.Add(_item);
        return _item;

    }

    private void judgeIfAddWrapcontent()
    {
        // Lists of at most MaxCount entries do not need recycling, so any existing wrap content is
        // sorted one last time and destroyed.
        if (AttackVideoList == null || AttackVideoList.Count <= MaxCount)
        {
            if (WrapContent != null)
            {
                WrapContent.onInitializeItem -= InitGetItem;
                WrapContent.minIndex = -(AttackVideoList.Count- 1);
                WrapContent.SortBasedOnScrollMovement();
                Destroy(WrapContent);
            }
        }
        else
        {
            if (WrapContent == null)
            {
                WrapContent = parent.AddComponent<UIWrapContent>();
                WrapContent.itemSize = Height;
                WrapContent.cullContent = false;
                WrapContent.onInitializeItem += InitGetItem;
            }
            // Wrap indices run from 0 down to minIndex, and InitGetItem negates them. With 30
            // videos minIndex is -29, and realindex -5 gives index 5, which is video 24.
            WrapContent.minIndex = -(AttackVideoList.Count- 1);
            WrapContent.SortBasedOnScrollMovement();
        }
    }
    //重写下拉刷新的方法
    void InitGetItem(GameObject go, int wapindex, int realindex)
    {
        if (AttackVideoList == null) return;
        int index = -realindex;
        // An index outside the list is ignored, and the row keeps its old contents.
        if (index < 0 || index >= AttackVideoList.Count) return;
        int a = AttackVideoList.Count - 1 - index;
        MiracleHistoryItem Item = go.GetComponent<MiracleHistoryItem>();
        Item.SelfInfo = AttackVideoList[AttackVideoList.Count - 1 - index];
        Item.gameObject.name = a.ToString();
        Item.SetItemInfo(a);
    }

    public void SetPlayPos(net_pb.PBAttackVideo Video)
    {

        if (HistotyItemList != null && HistotyItemList.Count > 0)
        {
            for (int i = 0; i < HistotyItemList.Count; i++)
            {
                // Rows are matched by fightId. If no row matches, the marker and the stored play
                // values stay as they were.
                if (HistotyItemList[i].SelfInfo.fightId == Video.fightId)
                {
                    // Setting transform.parent keeps the world position. So the marker lands on
                    // the row, and the second reparenting detaches it from the scrolling rows
                    // without moving it.
                    MiraclePlay.transform.parent = HistotyItemList[i].gameObject.transform;
                    MiraclePlay.transform.localPosition = Vector3.zero;
                    MiraclePlay.SetActive(true);
                    MiraclePlay.transform.parent = parent.transform.parent;
                    playIndex = Video.fightId;
                    playerId = Video.attackerId;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 回放
    /// </summary>
    public void ClickPlayBt()
    {
        // The stored attacker id is converted by IdTools.GetRoleFourId before it is sent with the
        // fight id.
        int id = IdTools.GetRoleFourId(playerId);
        GameSendMsg.C2SFightScriptNew(id, playIndex);

        // Windows opened with a parent UI use the wonderBattleAndHisTroy battle position, and all
        // others use None.
        if (parentUI != null)
        {
            BattleRecordMgr.SetWonderRes(_pb, BattlePosition.wonderBattleAndHisTroy);            
        }
        else
        {
            BattleRecordMgr.SetWonderRes(_pb, BattlePosition.None);
        }
    }

	public void CloseWindow()
	{
		WorldUIMain.Instance.CloseWindowsBase();
		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
	}
}
