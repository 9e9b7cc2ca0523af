/*
 * Lists one prize row per library of the current activity. Awake creates rows for the libraries
 * known at that moment. Init either closes the panel when no activity is current, or shows a
 * loading overlay and asks the server for first-prize and egg-count data. The first-prize reply
 * event, subscribed only while the panel is enabled, refills rows by index, adds rows when there
 * are more libraries, hides rows that have no usable library, and lays the table out again.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class BoxGaChaPanel : ComponentBase
{
    public GameObject Table;
    public UITable FirstPrizeTable;
    public UIScrollView ResupplyScroll;

    public float MinScale = 1f;
    public float MaxScale = 1f;

    GameObject NewEggFirstPrizeInfoPre;
    private static int maxFirstPrizeCount = 7;
    List<GameObject> eggInfoList;

    void Awake()
    {
        eggInfoList = new List<GameObject>();
        NewEggFirstPrizeInfoPre = GameAssetCache.LoadPrefab("Prefabs/ResupplyBoxGaCha/BoxGaChaPrizeInfo", false, true) as GameObject;

        int count = Game.BoxGaChaMgr.GetCurrentLibCount();
        for (int i = 0; i < count; i++)
        {
            GameObject eggInfo = NGUITools.AddChild(Table, NewEggFirstPrizeInfoPre);
            // The row is added to the list even when it is null, so list indices keep matching
            // library indices.
            eggInfoList.Add(eggInfo);

            if (eggInfo == null)
            {
                continue;
            }

            UpdateItem(eggInfo, i, i);
        }

        FirstPrizeTable.RepositionLate();
    }

    void OnEnable()
    {
        Game.BoxGaChaMgr.OpenActivityPanel();

        Singleton<Game>.Instance.S2CLookHasGotFirstRewardEvent += new Game.OnS2CLookHasGotFirstReward(S2CLookHasGotFirstReward);
    }

    void OnDisable()
    {
        // Removing a new delegate instance works because C# delegate equality compares the target
        // and the method.
        Singleton<Game>.Instance.S2CLookHasGotFirstRewardEvent -= new Game.OnS2CLookHasGotFirstReward(S2CLookHasGotFirstReward);
    }

    public void Init()
    {
        int activityId = Game.BoxGaChaMgr.GetCurrentActivityId();
        if (activityId == -1)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            return;
        }

        LittleLoading.Open(10f);
        GameSendMsg.C2SLookHasGotFirstReward(activityId);
        GameSendMsg.C2SGetEggNum(activityId);
    }

    void S2CLookHasGotFirstReward(S2CSeeFirstPirceContentId pbdata)
    {
        int count = Game.BoxGaChaMgr.GetCurrentLibCount();

        // Closes the panel when the current activity has no libraries.
        if (count < 1)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            return;
        }

        // The count is read again on every loop iteration.
        for (int i = 0; i < Game.BoxGaChaMgr.GetCurrentLibCount(); i++)
        {
            GameObject eggInfo = GetFreeEggInfo(i);

            if (eggInfo == null)
            {
                continue;
            }

            UpdateItem(eggInfo, i, i);
        }

        FirstPrizeTable.GetComponent<UIAnchor>().enabled = true;
        FirstPrizeTable.Reposition();
        ResupplyScroll.RepositionLate();
    }

    /// <summary>
    /// A negative index is clamped to 0. An index equal to Count adds a new row, and one beyond
    /// Count gives null. The caller counts up from 0, so each missing index is exactly Count when
    /// it is reached. For example, with 3 rows and 5 libraries, indices 3 and 4 each add a row.
    /// </summary>
    private GameObject GetFreeEggInfo(int i)
    {
        if (i < 0)
        {
            i = 0;
        }
        else if (i == eggInfoList.Count)
        {
            GameObject eggInfo = NGUITools.AddChild(Table, NewEggFirstPrizeInfoPre);
            eggInfoList.Add(eggInfo);

            return eggInfoList[i];
        }
        else if (i > eggInfoList.Count)
        {
            return null;
        }

        return eggInfoList[i];
    }

    /// <summary>
    /// The row is hidden when its library is missing, has no RewardSingleInfo, or is not on this
    /// server. Otherwise it is shown and bound to the library.
    /// </summary>
    void UpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        int index = Mathf.Abs(realIndex);
        NewEggLibraryBean libBean = Game.BoxGaChaMgr.GetCurrentLib(index);
        RewardSingleInfo rInfo = go.GetComponent<RewardSingleInfo>();

        if (libBean == null || rInfo == null)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            return;
        }

        if (!libBean.IsInServer())
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            return;
        }

        go.SetActive(true);
        rInfo.SetLibraryBean(libBean);
    }



    public void OnClickTips()
    {
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2002068), base.gameObject, new Vector3(8, 350f, 0f));
    }
}
