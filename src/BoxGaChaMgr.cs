/*
 * Groups box-gacha library rows into activities and tracks which activity is running and which
 * library is open. InitResupplyMgr reads the BoxGacha table, which the ProcessS2C methods can
 * rewrite from server messages, and groups the libraries into activities by order id.
 * IsShowNewEggBtn uses RefreshCurrentActivity to pick the running activity and to remember the
 * earliest next start time, so it skips rescanning until then. Server replies close the loading
 * overlay and pass their data to the current activity or to the library chosen through
 * ChangeOpenLibrary. Configuration pushes are delayed: S2CEggConfiguartion starts a random
 * countdown, and CheckSendMsg counts it down and then requests the data.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxGaChaMgr
{
    /// <summary>
    /// Earliest start time among activities that end after the current one, or after 0 when none is
    /// current. While serverTime is before it, IsShowNewEggBtn returns false without rescanning. A
    /// value of 0 means no such activity was found.
    /// </summary>
    private long nextStartTime;

    /// <summary>
    /// Set true when the activity panel opens. Nothing in this class sets it back to false.
    /// </summary>
    private bool isOpenedRed = false;
    /// <summary>
    /// Both values come from game config row 208 in InitResupplyMgr: the refresh cost from arg1 and
    /// the required base level from arg3.
    /// </summary>
    private int refreshGold;
    private int openLevel;

    /// <summary>
    /// Library shown on the second panel. The egg reply handlers act only on it and return early
    /// while it is null.
    /// </summary>
    private NewEggLibraryBean openedLibraryBean = null;

    private bool isOpened = false;

    /// <summary>
    /// Activity picked by RefreshCurrentActivity. It is null when none is running.
    /// </summary>
    private NewEggActivityBean currentActivity = null;

    /// <summary>
    /// Activities keyed by library order id, created on first use. Calling InitResupplyMgr again
    /// adds libraries to existing entries; it does not rebuild the dictionary.
    /// </summary>
    private Dictionary<int, NewEggActivityBean> activityDic = null;

    public void InitResupplyMgr()
    {
        ExlRow[] rowList = ExlDataMgr.BoxGacha.RowList;

        if (rowList != null && rowList.Length > 0)
        {
            if (activityDic == null)
            {
                activityDic = new Dictionary<int, NewEggActivityBean>();
            }

            NewEggLibraryBean newBean = null;
            // A row is skipped when it is null, not flagged as box gacha, or not for this server.
            for (int i = 0; i < rowList.Length; i++)
            {
                if (rowList[i] == null)
                {
                    continue;
                }
                newBean = new NewEggLibraryBean();
                newBean.UpdateConfig(rowList[i]);
                if (!newBean.IsBoxGaCha())
                {
                    continue;
                }
                if (!newBean.IsInServer())
                {
                    continue;
                }

                // Libraries that share an order id form one activity. The first library seen for
                // that id seeds the activity through InitData. For example, two rows with order 3
                // give one activity configured from the first row, holding both libraries.
                if (activityDic.ContainsKey(newBean.GetOrderId()))
                {
                    activityDic[newBean.GetOrderId()].AddLibrary(newBean);
                }
                else
                {
                    NewEggActivityBean activityBean = new NewEggActivityBean();
                    activityBean.InitData(newBean);

                    activityBean.AddLibrary(newBean);

                    activityDic.Add(newBean.GetOrderId(), activityBean);
                }
            }
        }

        // int.Parse throws when arg1 is not a number. TryParse instead leaves openLevel at 0 when
        // arg3 cannot be parsed.
        refreshGold = int.Parse(ExlField_GameConfig.GetArg1(208));
        int.TryParse(ExlField_GameConfig.GetArg3(208), out openLevel);
    }

    public void OpenActivityPanel()
    {
        isOpenedRed = true;
    }

    public void OpenSecondPanel()
    {
        isOpened = true;
    }

    public void CloseSecondPanel()
    {
        isOpened = false;
    }

    public bool IsOpened()
    {
        return isOpened;
    }

    /// <summary>
    /// Closes the overlay opened by BoxGaChaPanel.Init and passes first-prize data to the current
    /// activity, if there is one.
    /// </summary>
    public void LookHasGotFirstReward(S2CSeeFirstPirceContentId ays)
    {
        LittleLoading.Close();

        if (currentActivity != null)
        {
            currentActivity.RefreshLibrayFirstPirceNum(ays);
        }
    }

    public NewEggBean GetOpenedEggBean(int boxId)
    {
        if (openedLibraryBean == null)
        {
            return null;
        }

        return openedLibraryBean.GetBox(boxId);
    }

    /// <summary>
    /// Replaces the opened library's got-egg state with the box ids in the reply.
    /// </summary>
    public void LookHasGotEgg(S2CSeeAllGashaponNew ays)
    {
        LittleLoading.Close();

        if (openedLibraryBean == null)
        {
            return;
        }

        openedLibraryBean.SetAllGotEgg(ays.gashaponBoxIds);
    }

    /// <summary>
    /// Only a value of 1 resets the opened library. Any other value leaves it as it is.
    /// </summary>
    public void RefreshEgg(PBInt ays)
    {
        LittleLoading.Close();

        if (openedLibraryBean == null)
        {
            return;
        }

        if (ays.value == 1)
        {
            openedLibraryBean.ResetLibrary();
        }
    }

    /// <summary>
    /// Order matters: the activity's egg count and the library's box state are updated before
    /// C2CGetEgg is raised, so listeners such as the second panel read the state after the
    /// extraction.
    /// </summary>
    public void GetEgg(S2CExtractGashaponNew ays)
    {
        LittleLoading.Close();

        if (openedLibraryBean == null)
        {
            return;
        }

        if (currentActivity != null)
        {
            currentActivity.AddEggNum();
        }
        openedLibraryBean.GetEgg(ays.clientBoxId, ays.boxId, false);

        Game.C2CGetEgg(ays.clientBoxId, ays);
    }

    /// <summary>
    /// Unlike the other replies, this one does not close the loading overlay.
    /// </summary>
    public void GetEggNum(PBInt ays)
    {
        if (currentActivity != null)
        {
            currentActivity.SetEggNum(ays.value);
        }
    }

    /// <summary>
    /// A null bean is still stored, so GetCurrentLibId returns -1 and the egg handlers return early
    /// afterwards.
    /// </summary>
    public void ChangeOpenLibrary(NewEggLibraryBean libBean)
    {
        if (libBean == null)
        {
            ClearLibrary();
        }

        openedLibraryBean = libBean;
    }

    public void ClearLibrary()
    {

    }

    private int tempBoxId;

    public void ChangeClickBox(int boxId)
    {
        tempBoxId = boxId;
    }

    /// <summary>
    /// Returns 0 when there is no current activity or its library list is null.
    /// </summary>
    public int GetCurrentLibCount()
    {
        if (currentActivity == null)
        {
            return 0;
        }

        if (currentActivity.GetLibraryList() == null)
        {
            return 0;
        }

        return currentActivity.GetLibraryList().Count;
    }

    /// <summary>
    /// Returns null for a missing activity or list, or for an index outside [0, Count).
    /// </summary>
    public NewEggLibraryBean GetCurrentLib(int index)
    {
        if (currentActivity == null)
        {
            return null;
        }

        if (currentActivity.GetLibraryList() == null)
        {
            return null;
        }

        if (index < 0 || index >= currentActivity.GetLibraryList().Count)
        {
            return null;
        }

        return currentActivity.GetLibraryList()[index];
    }

    /// <summary>
    /// Checks run in this order: base level, the module switch, then time. Running means start &lt;
    /// serverTime &lt; end, with strict bounds at both ends. For example, if the current activity
    /// ended at 1000 and nextStartTime is 5000, a call at 3000 returns false without scanning, and
    /// a call at 6000 rescans.
    /// </summary>
    public bool IsShowNewEggBtn(long serverTime)
    {
        // 王城等级限制
        if (!GetLevelOpen())
        {
            return false;
        }

        if (Game.FunctionMgr.IsOpenModule(FunctionSwitchType.NewEgg) == false)
        {
            return false;
        }

        bool isshow = false;
        if (currentActivity == null)
        {
            if (nextStartTime > serverTime)
            {
                return isshow;
            }

            return RefreshCurrentActivity(serverTime);
        }

        if (currentActivity.GetStartTime() < serverTime && currentActivity.GetEndTime() > serverTime)
        {
            isshow = true;
        }
        else
        {
            if (nextStartTime > serverTime)
            {
                isshow = false;
            }
            else
            {
                return RefreshCurrentActivity(serverTime);
            }
        }

        return isshow;
    }

    /// <summary>
    /// Returns early if the current activity is still running. Otherwise it clears the state and
    /// walks activityDic, refreshing each activity's libraries, until the first activity whose
    /// IsShow is true in enumeration order. Activities after that one are not refreshed in this
    /// pass. It then computes nextStartTime and reports whether an activity was found.
    /// </summary>
    private bool RefreshCurrentActivity(long serverTime)
    {
        if (activityDic == null)
        {
            return false;
        }

        if (currentActivity != null && currentActivity.GetStartTime() < serverTime && currentActivity.GetEndTime() > serverTime)
        {
            return (true);
        }

        // The state is cleared before the scan, so a scan that finds nothing leaves no current
        // activity and no stale next start.
        currentActivity = null;
        nextStartTime = 0;

        long maxEndTime = 0;
        foreach (int key in activityDic.Keys)
        {
            activityDic[key].RefreshLibrary(serverTime);

            if (activityDic[key].IsShow(serverTime))
            {
                currentActivity = activityDic[key];
                maxEndTime = currentActivity.GetEndTime();
                break;
            }
        }

        // Among activities ending after maxEndTime, keep the smallest start time; the current
        // activity is excluded because its end is not greater than itself. For example, if the
        // current one ends at 100, A (start 150, end 200) and B (start 120, end 300) give 120. If
        // the result is already at or before serverTime, later calls rescan every time.
        foreach (int key in activityDic.Keys)
        {
            if (activityDic[key].GetEndTime() > maxEndTime)
            {
                if (nextStartTime == 0)
                {
                    nextStartTime = activityDic[key].GetStartTime();
                }

                if (activityDic[key].GetStartTime() < nextStartTime)
                {
                    nextStartTime = activityDic[key].GetStartTime();
                }
            }
        }

        return currentActivity != null;
    }

    /// <summary>
    /// Returns -1 when no activity is current. Panels test for -1 before sending requests.
    /// </summary>
    public int GetCurrentActivityId()
    {
        if (currentActivity != null)
        {
            return currentActivity.GetActivityId();
        }

        return -1;
    }

    public int GetCurrentLibId()
    {
        if (openedLibraryBean != null)
        {
            return openedLibraryBean.GetContentId();
        }

        return -1;
    }

    public NewEggActivityBean GetCurrentActivity()
    {
        return currentActivity;
    }

    public NewEggLibraryBean GetOpenedLib()
    {
        return openedLibraryBean;
    }


    public int GetRefreshGold()
    {
        return refreshGold;
    }

    /// <summary>
    /// Compares the configured level with the base building level. An unparsed arg3 leaves
    /// openLevel at 0.
    /// </summary>
    public bool GetLevelOpen()
    {
        return openLevel <= Game.CityMgr.BuildLevel(BuildingType.CVBase);
    }

    public bool GetOpenedRed()
    {
        return isOpenedRed;
    }



    /// <summary>
    /// Replaces the BoxGacha table with the message contents. The positions 0 to 8 set the column
    /// layout that row readers see. activityDic is built only by InitResupplyMgr, so the new rows
    /// reach the activities only after that runs.
    /// </summary>
    public void ProcessS2CEggBoxGachas(S2CEggBoxGachas ays)
    {
        ExlDataMgr.ClearBoxGacha();

        ExlData eggBoxGachaData = ExlDataMgr.BoxGacha;

        if (eggBoxGachaData != null)
        {
            // An empty gachas list gives a zero-length row list, which InitResupplyMgr treats as
            // nothing to add.
            eggBoxGachaData.RowList = new ExlRow[ays.gachas.Count];
            for (int i = 0; i < ays.gachas.Count; i++)
            {
                eggBoxGachaData.RowList[i] = new ExlRow();
                eggBoxGachaData.RowList[i].FieldList = new object[9];

                eggBoxGachaData.RowList[i].FieldList[0] = ays.gachas[i].id;
                eggBoxGachaData.RowList[i].FieldList[1] = ays.gachas[i].order;
                eggBoxGachaData.RowList[i].FieldList[2] = ays.gachas[i].startTime;
                eggBoxGachaData.RowList[i].FieldList[3] = ays.gachas[i].contentId;
                eggBoxGachaData.RowList[i].FieldList[4] = ays.gachas[i].workServer;
                eggBoxGachaData.RowList[i].FieldList[5] = ays.gachas[i].startdown;
                eggBoxGachaData.RowList[i].FieldList[6] = ays.gachas[i].continueTime;
                eggBoxGachaData.RowList[i].FieldList[7] = ays.gachas[i].show;
                eggBoxGachaData.RowList[i].FieldList[8] = ays.gachas[i].ifBoxGacha;
            }

            // Init runs only after every row is filled.
            eggBoxGachaData.Init();
        }
    }

    public void ProcessS2CEggBigPrizes(S2CEggBigPrizes ays)
    {

    }

    /// <summary>
    /// Same rebuild pattern as the box-gacha table, with six columns per row.
    /// </summary>
    public void ProcessS2CEggGoldNews(S2CEggGoldNews ays)
    {
        ExlDataMgr.ClearGold_New();

        ExlData eggGoldNews = ExlDataMgr.Gold_New;

        if (eggGoldNews != null)
        {
            eggGoldNews.RowList = new ExlRow[ays.goldNews.Count];
            for (int i = 0; i < ays.goldNews.Count; i++)
            {
                eggGoldNews.RowList[i] = new ExlRow();
                eggGoldNews.RowList[i].FieldList = new object[6];

                eggGoldNews.RowList[i].FieldList[0] = ays.goldNews[i].id;
                eggGoldNews.RowList[i].FieldList[1] = ays.goldNews[i].order;
                eggGoldNews.RowList[i].FieldList[2] = ays.goldNews[i].contentId;
                eggGoldNews.RowList[i].FieldList[3] = ays.goldNews[i].price;
                eggGoldNews.RowList[i].FieldList[4] = ays.goldNews[i].probability;
                eggGoldNews.RowList[i].FieldList[5] = ays.goldNews[i].priceType;
            }

            eggGoldNews.Init();
        }
    }

    /// <summary>
    /// Same rebuild pattern, with nine columns per egg row.
    /// </summary>
    public void ProcessS2CEggEggs(S2CEggEggs ays)
    {
        ExlDataMgr.ClearEgg();

        ExlData eggEggs = ExlDataMgr.Egg;

        if (eggEggs != null)
        {
            eggEggs.RowList = new ExlRow[ays.eggs.Count];
            for (int i = 0; i < ays.eggs.Count; i++)
            {
                eggEggs.RowList[i] = new ExlRow();
                eggEggs.RowList[i].FieldList = new object[9];

                eggEggs.RowList[i].FieldList[0] = ays.eggs[i].id;
                eggEggs.RowList[i].FieldList[1] = ays.eggs[i].order;
                eggEggs.RowList[i].FieldList[2] = ays.eggs[i].contentId;
                eggEggs.RowList[i].FieldList[3] = ays.eggs[i].itemType;
                eggEggs.RowList[i].FieldList[4] = ays.eggs[i].itemId;
                eggEggs.RowList[i].FieldList[5] = ays.eggs[i].quantity;
                eggEggs.RowList[i].FieldList[6] = ays.eggs[i].eggProbability;
                eggEggs.RowList[i].FieldList[7] = ays.eggs[i].limitNum;
                eggEggs.RowList[i].FieldList[8] = ays.eggs[i].eggLevel;
            }

            eggEggs.Init();
        }
    }


    // 后台配置时候
    private PBInt tempData = null;
    /// <summary>
    /// Countdown in [1, 5], reduced by 0.5 on each CheckSendMsg call. It fires on the first value
    /// below zero, which takes 3 calls when it starts at 1 and 11 calls when it starts at 5.
    /// </summary>
    private float _tempNumber;

    /// <summary>
    /// A new push overwrites any pending one and restarts the countdown with a new random value.
    /// </summary>
    public void S2CEggConfiguartion(PBInt ays)
    {
        tempData = ays;
        _tempNumber = UnityEngine.Random.Range(1f, 5f);
    }

    /// <summary>
    /// Does nothing unless a push is pending.
    /// </summary>
    public void CheckSendMsg()
    {
        if (tempData != null)
        {
            _tempNumber -= 0.5f;
            if (_tempNumber < 0)
            {
                if (CapsuleToysBtnUI.Instance != null)
                {
                    // The button is reinitialised before the request is sent. tempData is then
                    // cleared, so each push triggers only one request.
                    CapsuleToysBtnUI.Instance.Initial();
                }
                GameSendMsg.C2SEggConfiguartion();
                tempData = null;
            }
        }
    }
}
