/*
 * Lists first-prize rows, one per current library in the resupply manager. Awake creates a row for
 * each library and fills it. Init closes the panel when there is no activity; otherwise it shows a
 * loading indicator and sends two requests. The event is subscribed only while the panel is
 * enabled. When the first-reward reply arrives, the rows are filled again and the table is
 * repositioned. A row is hidden when its library or RewardSingleInfo is missing or the current
 * server is outside the library's ranges.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResupplyPanelUI : ComponentBase
{
    public GameObject Table;
    public UITable FirstPrizeTable;
    public UIScrollView ResupplyScroll;
    static int maxFirstPrizeCount = 7;
    GameObject NewEggFirstPrizeInfoPre;
    List<GameObject> eggInfoList;
    public float MinScale = 1;
    public float MaxScale = 1;
    void Awake()
    {
        
        eggInfoList = new List<GameObject>();
        NewEggFirstPrizeInfoPre = GameAssetCache.LoadPrefab("Prefabs/Resupply/NewEggFirstPrizeInfo", false, true, true, null) as GameObject;
        int count = Game.ResupplyMgr.GetCurrentLibCount();
        for (int i = 0; i < count; i++)
        {
            GameObject go = NGUITools.AddChild(Table, NewEggFirstPrizeInfoPre);
            eggInfoList.Add(go);
            // A null row is still added so list positions stay aligned with library indices.
            if (go == null)
            {
                continue;
            }
            UpdateItem(go, i, i);
        }
        FirstPrizeTable.transform.GetComponent<UIAnchor>().enabled = true;
        FirstPrizeTable.RepositionLate();
    }

    void OnEnable()
    {
        Game.ResupplyMgr.OpenActivityPanel();
        Game.Instance.S2CLookHasGotFirstRewardEvent += S2CLookHasGotFirstReward;
	}
	void OnDisable()
	{
        Game.Instance.S2CLookHasGotFirstRewardEvent -= S2CLookHasGotFirstReward;
}

    public void Init()
    {
        int activityId = Game.ResupplyMgr.GetCurrentActivityId();
        if (activityId == -1)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            return;
        }
        LittleLoading.Open(10f);
        GameSendMsg.C2SLookHasGotFirstReward(activityId);
        GameSendMsg.C2SGetEggNum(activityId);
    }

    private void S2CLookHasGotFirstReward(net_pb.S2CSeeFirstPirceContentId pbdata)
    {
        int libCount = Game.ResupplyMgr.GetCurrentLibCount();
        // A reply that leaves no libraries closes the panel.
        if (libCount < 1)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            return;
        }

        int count = Game.ResupplyMgr.GetCurrentLibCount();
        for (int i = 0; i < count; i++)
        {
            GameObject go = GetFreeEggInfo(i);
            if (go == null)
            {
                continue;
            }
            UpdateItem(go, i, i);
        }
        FirstPrizeTable.transform.GetComponent<UIAnchor>().enabled = true;
        FirstPrizeTable.RepositionLate();
    }
    /// <summary>
    /// A negative index is treated as 0, an index equal to the count appends a new row, and a
    /// larger index gives null. The caller counts up from 0, so the list grows one row at a time.
    /// </summary>
    GameObject GetFreeEggInfo(int i)
    {
        if (i < 0)
        {
            i = 0;
        }
        else if (i == eggInfoList.Count)
        {
            GameObject go = NGUITools.AddChild(Table, NewEggFirstPrizeInfoPre);
            eggInfoList.Add(go);
            return eggInfoList[i];
        }
        else if (i > eggInfoList.Count)
        {
            return null;
        }
        return eggInfoList[i];

    }

    void UpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        // A negative index is looked up by its absolute value.
        int index = Mathf.Abs(realIndex);
        NewEggLibraryBean boxInfo = Game.ResupplyMgr.GetCurrentLib(index);
        RewardSingleInfo item = go.GetComponent<RewardSingleInfo>();

        if (boxInfo == null || item == null)//before and after not change index, remove no use 
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            return;
        }
        if (!boxInfo.IsInServer())
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            return;
        }
        go.SetActive(true);
        // Filling the row is left to its RewardSingleInfo component, which receives the library.
        item.SetLibraryBean(boxInfo);
    }
    public void OnClickTips()
    {
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2002068), this.gameObject, new Vector3(8, 350, 0), false, true);
    }
}
