/*
 * Keeps one gacha library's configuration, read from a BoxGacha row, together with the client's
 * record of which eggs have been opened. UpdateConfig works out the timing, server ranges and
 * content id, then finds the first prize. While IsShow returns 1, it also builds boxDic, with one
 * empty slot per matching Egg row, and the price list. SetAllGotEgg and GetEgg fill the slots and
 * advance eggNum, and RefreshConsumeGold uses eggNum to pick the price of the next open. IsShow
 * codes are -3 for no config, -1 for not started, -2 for ended, -4 for a server outside the
 * ranges, and 1 for shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewEggLibraryBean
{

    int libId;
    int orderId;
    long startTime;
    long endTime;
    /// <summary>
    /// One hour in milliseconds, matching the millisecond server clock used by IsShow.
    /// </summary>
    private static readonly long OneHour = 1000 * 60 * 60;
    private static int AdvanceTime = 1000 * 60 * 10;
    long activityStartTime;
    int contentId;
    List<net_pb.PBIntKeyValue> serverIdList;
    int startServerId;
    int endServerId;
    ExlRow libLine = null;
    NewEggBean firstPrizeBean;
    int boxGaChaIndex;
    /// <summary>
    /// One-based position of the next egg to open: SetAllGotEgg and ResetLibrary set it to 1, and
    /// each newly opened box adds one.
    /// </summary>
    int eggNum = 0;
    /// <summary>
    /// First-prize draws so far, set by SetFirstPirceNum or counted in GetEgg; GetCanRefresh
    /// compares it with maxFirstCount.
    /// </summary>
    int firstPirceNum = 0;
    int maxFirstCount = 0;
    //原价扣取黄金数
    int consumeGold;
    //扣取货币类型
    int consumeType;
    /// <summary>
    /// Keyed by Egg row ID (the client box id); a value stays null until that box is opened.
    /// </summary>
    Dictionary<int, NewEggBean> boxDic;
    /// <summary>
    /// Egg ids already drawn, kept without duplicates.
    /// </summary>
    List<int> gotEggIdList;
    /// <summary>
    /// Prices in Gold_New row order for this content id; key is the price type and value the
    /// amount, indexed by eggNum - 1.
    /// </summary>
    List<net_pb.PBIntKeyValue> consumeDic;

    public NewEggLibraryBean()
    {
    }

    public void UpdateConfig(ExlRow libLine)
    {
        this.libLine = libLine;
        if (libLine == null)
        {
            return;
        }
        libId = int.Parse(libLine.GetRowField(ExlField_BoxGacha.ID).ToString());
        orderId = int.Parse(libLine.GetRowField(ExlField_BoxGacha.Order).ToString());
        activityStartTime = DateTimeExtend.ToTimeStamp(libLine.GetRowField(ExlField_BoxGacha.StartTime).ToString());
        //活动开始时间
        int startDown = int.Parse(libLine.GetRowField(ExlField_BoxGacha.Startdown).ToString());
        // For example, Startdown 2 and ContinueTime 24 give a start 2 h and an end 26 h after the
        // activity start.
        startTime = activityStartTime + startDown * OneHour;
        //持续时间
        int continueTime = int.Parse(libLine.GetRowField(ExlField_BoxGacha.ContinueTime).ToString());
        endTime = activityStartTime + (startDown + continueTime) * OneHour;
        boxGaChaIndex = int.Parse(libLine.GetRowField(ExlField_BoxGacha.IfBoxGacha).ToString());

        if (serverIdList == null)
        {
            serverIdList = new List<net_pb.PBIntKeyValue>();
        }

        serverIdList.Clear();
        // Ranges are written "from,to|from,to"; for example "1,10|20,30" gives two ranges, and a
        // piece that is not exactly two numbers is skipped.
        string[] wServers = libLine.GetRowField(ExlField_BoxGacha.WorkServer).ToString().Split('|');
        for (int i = 0; i < wServers.Length; i++)
        {
            string[] str = wServers[i].Split(',');
            if (str.Length == 2)
            {
                Int32 formServerId = Int32.Parse(str[0]);
                Int32 toServerId = Int32.Parse(str[1]);
                net_pb.PBIntKeyValue pb = new net_pb.PBIntKeyValue();
                pb.key = formServerId;
                pb.value = toServerId;
                serverIdList.Add(pb);
            }
        }

        contentId = int.Parse(libLine.GetRowField(ExlField_BoxGacha.ContentId).ToString());
        long curTime = Game.GetServerTimeMilliseconds();
        InitFirstPrize(curTime);
        // Only IsShow returning 1 gets past all four checks, so content is built only for a
        // running pool on a listed server.
        if (IsShow(curTime) != -1 && IsShow(curTime) != -4 && IsShow(curTime) != -3 && IsShow(curTime) != -2)
        {
            InitContent();
        }
    }

    /// <summary>
    /// 刷新其他数据
    /// </summary>
    public void RefreshLibrary(long serverTime)
    {
        InitFirstPrize(serverTime);
        // A missing config or an unlisted server drops the content; GetMaxCount then returns 0 and
        // GetCanOpen returns true.
        if (IsShow(serverTime) == -3 || IsShow(serverTime) == -4)
        {
            if (boxDic != null)
            {
                boxDic.Clear();
                boxDic = null;
            }

            if (gotEggIdList != null)
            {
                gotEggIdList.Clear();
                gotEggIdList = null;
            }
        }
        else
        {
            // Any other code rebuilds the content only if it was dropped, so open state survives
            // refreshes.
            if (boxDic == null)
            {
                InitContent();
            }

        }
    }
    /// <summary>
    /// Takes the Egg rows whose content id and order both match this library; a repeated egg ID
    /// keeps a single slot.
    /// </summary>
    private void InitContent()
    {
        ExlRow[] eggList = ExlDataMgr.Egg.RowList;
        if (eggList != null && eggList.Length > 0)
        {
            if (boxDic == null)
            {
                boxDic = new Dictionary<int, NewEggBean>();
            }
            else
            {
                boxDic.Clear();
            }
            ExlRow exlRow = null;
            int cgiId;
            int orderId;
            for (int i = 0; i < eggList.Length; i++)
            {
                exlRow = eggList[i];
                if (exlRow == null)
                {
                    continue;
                }
                cgiId = int.Parse(exlRow.GetRowField(ExlField_Egg.ContentId).ToString());
                orderId = int.Parse(exlRow.GetRowField(ExlField_Egg.OrderId).ToString());
                if (cgiId == contentId && orderId == this.orderId)
                {
                    int eggId = int.Parse(exlRow.GetRowField(ExlField_Egg.ID).ToString());
                    if (boxDic.ContainsKey(eggId))
                    {
                        continue;
                    }
                    boxDic.Add(eggId, null);
                }
                exlRow = null;
            }
        }

        InitConsumeGoldDic();
    }

    /// <summary>
    /// Searches only until a first prize is found, taking the first matching row that
    /// NewEggBean.IsFirstPrize accepts, and logs an error when none matches.
    /// </summary>
    private void InitFirstPrize(long serverTime)
    {
        if (IsShow(serverTime) != -3 && IsShow(serverTime) != -4)
        {
            if (firstPrizeBean == null)
            {
                ExlRow[] eggList = ExlDataMgr.Egg.RowList;
                if (eggList != null && eggList.Length > 0)
                {
                    ExlRow exlRow = null;
                    int cgiId;
                    int orderId;
                    for (int i = 0; i < eggList.Length; i++)
                    {
                        exlRow = eggList[i];
                        if (exlRow == null)
                        {
                            continue;
                        }
                        cgiId = int.Parse(exlRow.GetRowField(ExlField_Egg.ContentId).ToString());
                        orderId = int.Parse(exlRow.GetRowField(ExlField_Egg.OrderId).ToString());
                        if (cgiId == contentId && orderId == this.orderId)
                        {
                            bool isFirstLimit = NewEggBean.IsFirstPrize(exlRow);
                            if (isFirstLimit)
                            {
                                firstPrizeBean = new NewEggBean(exlRow);
                                maxFirstCount = firstPrizeBean.GetLimitNum();
                                break;
                            }
                        }
                        exlRow = null;
                    }

                    if (firstPrizeBean == null)
                    {
                        GameDebug.LogError("==头奖为空==orderId==" + this.orderId + "==ContentId==" + contentId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds open state from the server list. eggNum is set to 1 before any early return, then
    /// increased once for each entry whose clientBoxId is in boxDic; three matched entries give
    /// eggNum 4 and price index 3. Returns false when content cannot be built or the list is null.
    /// </summary>
    public bool SetAllGotEgg(List<net_pb.PBNewGasahpon> gashaponBoxIds)
    {
        eggNum = 1;
        if (boxDic == null)
        {
            // Re-runs the config with the stored row, which builds boxDic only when IsShow returns
            // 1.
            UpdateConfig(libLine);
        }
        if (boxDic == null)
        {
            return false;
        }
        if (gashaponBoxIds == null)
        {
            return false;
        }
        if (gotEggIdList == null)
        {
            gotEggIdList = new List<int>();
        }
        for (int i = gashaponBoxIds.Count - 1; i > -1; i--)
        {
            if (!gotEggIdList.Contains(gashaponBoxIds[i].boxId))
            {
                gotEggIdList.Add(gashaponBoxIds[i].boxId);
            }

            if (boxDic.ContainsKey(gashaponBoxIds[i].clientBoxId))
            {
                if (boxDic[gashaponBoxIds[i].clientBoxId] == null)
                {
                    ExlRow boxEgg = ExlDataMgr.Egg.GetRowById(gashaponBoxIds[i].boxId);
                    if (boxEgg != null)
                    {
                        boxDic[gashaponBoxIds[i].clientBoxId] = new NewEggBean(boxEgg);
                        boxDic[gashaponBoxIds[i].clientBoxId].OpenedEgg(gashaponBoxIds[i].boxId, false, true);
                    }
                }
                else
                {
                    boxDic[gashaponBoxIds[i].clientBoxId].OpenedEgg(gashaponBoxIds[i].boxId, false, true);
                }
                eggNum++;
            }

            if (firstPrizeBean != null)
            {
                // The first prize's open state follows any server entry with its egg id, whatever
                // box holds it.
                if (gashaponBoxIds[i].boxId == firstPrizeBean.GetEggId())
                {
                    firstPrizeBean.OpenedEgg(gashaponBoxIds[i].boxId, false, true);
                }
            }
        }

        RefreshConsumeGold();

        return true;
    }
    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="boxId"></param>
    /// <param name="eggId"></param>
    public bool GetEgg(int boxId, int eggId, bool isClose = true)
    {
        if (firstPrizeBean != null)
        {
            if (firstPrizeBean.GetEggId() == eggId)
            {
                firstPirceNum++;
                firstPrizeBean.OpenedEgg(eggId, false, true);
            }
        }

        bool isSucc = false;
        if (boxDic == null)
        {
            return false;
        }
        if (boxDic.ContainsKey(boxId))
        {
            if (boxDic[boxId] == null)
            {
                ExlRow boxEgg = ExlDataMgr.Egg.GetRowById(eggId);
                if (boxEgg == null)
                {
                    return isSucc;
                }
                boxDic[boxId] = new NewEggBean(boxEgg);
            }
            if (!boxDic[boxId].IsOpen())
            {
                boxDic[boxId].OpenedEgg(eggId, true, isClose);
                eggNum++;
                isSucc = true;

                // Relies on gotEggIdList already existing, as SetAllGotEgg creates it.
                if (!gotEggIdList.Contains(eggId))
                {
                    gotEggIdList.Add(eggId);
                }
            }
        }
        if (isSucc)
        {
            RefreshConsumeGold();
        }
        return isSucc;
    }

    /// <summary>
    /// Keeps every bean and slot but clears their open data; firstPirceNum is left as it was.
    /// </summary>
    public void ResetLibrary()
    {
        eggNum = 1;
        if (firstPrizeBean != null)
        {
            firstPrizeBean.ResetData();
        }
        if (boxDic != null && boxDic.Count > 0)
        {
            foreach (int key in boxDic.Keys)
            {
                if (boxDic[key] != null)
                {
                    boxDic[key].ResetData();
                }
            }
        }

        if (gotEggIdList != null)
        {
            gotEggIdList.Clear();
        }
        RefreshConsumeGold();
    }

    /// <summary>
    /// 砸蛋消费黄金数量
    /// </summary>
    private void InitConsumeGoldDic()
    {
        int rowCount = ExlDataMgr.Gold_New.GetRowCount();
        if (consumeDic == null)
        {
            consumeDic = new List<net_pb.PBIntKeyValue>(boxDic.Count);
        }
        consumeDic.Clear();
        for (int i = 0; i < rowCount; i++)
        {
            ExlRow row = ExlDataMgr.Gold_New.GetRowByIndex(i);
            // This field is cast directly to int, while the other fields are parsed from their
            // text.
            int curActiveId = (int)row.GetRowField(ExlField_Gold_New.ContentId);
            if (curActiveId == contentId)
            {
                net_pb.PBIntKeyValue pb = new net_pb.PBIntKeyValue();
                int order = int.Parse(row.GetRowField(ExlField_Gold_New.Order).ToString());
                pb.key = int.Parse(row.GetRowField(ExlField_Gold_New.PriceType).ToString());
                pb.value = int.Parse(row.GetRowField(ExlField_Gold_New.Price).ToString());
                consumeDic.Add(pb);
            }
        }
    }

    /// <summary>
    /// Defaults to the last price, or to type 1 with price 0 when there are none, then takes the
    /// entry at eggNum - 1 if it exists. With three prices, eggNum 2 picks index 1 and eggNum 5
    /// keeps the last price.
    /// </summary>
    public void RefreshConsumeGold()
    {
        consumeType = 1;
        consumeGold = 0;
        if (consumeDic != null && consumeDic.Count > 0)
        {
            consumeType = consumeDic[consumeDic.Count - 1].key;
            consumeGold = consumeDic[consumeDic.Count - 1].value;
        }

        if (boxDic == null || consumeDic == null)
        {
            return;
        }
        int rIndex = this.eggNum - 1;
        if (rIndex > -1 && rIndex < consumeDic.Count)
        {
            consumeType = consumeDic[rIndex].key;
            consumeGold = consumeDic[rIndex].value;
        }
    }

    public void SetFirstPirceNum(int firstPirceNum)
    {
        this.firstPirceNum = firstPirceNum;
    }

    /// <summary>
    /// Checks run in order, so a pool that has ended on an unlisted server returns -2, not -4.
    /// Times equal to the start or the end still count as inside the window.
    /// </summary>
    public int IsShow(long serverTime)
    {
        if (libLine == null)
        {
            return -3;
        }
        if (startTime > serverTime)
        {
            return -1;
        }
        else if (endTime < serverTime)
        {
            return -2;
        }
        bool isIn = IsInServer();
        if (!isIn)
        {
            return -4;
        }
        return 1;
    }
    /// <summary>
    /// Both range bounds are inclusive; a null or empty list gives false.
    /// </summary>
    public bool IsInServer()
    {
        bool isIn = false;
        if (serverIdList != null)
        {
            for (int i = 0; i < serverIdList.Count; i++)
            {
                if (Game.Instance.CurrentServerId >= serverIdList[i].key &&
                     Game.Instance.CurrentServerId <= serverIdList[i].value)
                {
                    isIn = true;
                    break;
                }
            }
        }
        return isIn;
    }
    public int GetEggNum()
    {
        return eggNum;
    }

    public int GetMaxCount()
    {
        if (boxDic != null)
        {
            return boxDic.Count;
        }
        return 0;
    }
    public int GetContentId()
    {
        return contentId;
    }

    public long GetStartTime()
    {
        return startTime;
    }

    public long GetEndTime()
    {
        return endTime;
    }

    public int GetOrderId()
    {
        return orderId;
    }

    public long GetActivityStartTime()
    {
        return activityStartTime;
    }

    public NewEggBean GetFirstPrizeBean()
    {
        return firstPrizeBean;
    }
    public int GetFirstPrizeCount()
    {
        return firstPirceNum;
    }

    public bool IsBoxGaCha()
    {
        return boxGaChaIndex == 1;
    }

    public Dictionary<int, NewEggBean> GetBoxDic()
    {
        return boxDic;
    }

    public int GetConsumeGold()
    {
        return consumeGold;
    }

    public int GetConsumeType()
    {
        return consumeType;
    }

    /// <summary>
    /// Requires boxDic to be built; a box id that is not present gives null.
    /// </summary>
    public NewEggBean GetBox(int boxId)
    {
        if (boxDic.ContainsKey(boxId))
        {
            return boxDic[boxId];
        }
        return null;
    }

    /// <summary>
    /// 能否刷新
    /// </summary>
    /// <returns></returns>
    public bool GetCanRefresh()
    {
        // For example, a limit of 3 with 3 first prizes drawn gives false.
        return this.firstPirceNum < this.maxFirstCount;
    }

    /// <summary>
    /// True once the first prize has been opened; false when the library has no first prize.
    /// </summary>
    public bool GetCanFreeRefresh()
    {
        if (firstPrizeBean != null)
        {
            return firstPrizeBean.IsOpen();
        }
        return false;
    }

    public List<int> GetGotEggIdList()
    {
        return gotEggIdList;
    }

    /// <summary>
    /// 是否可以继续开蛋
    /// </summary>
    public bool GetCanOpen()
    {
        if (boxDic != null)
        {
            return eggNum <= boxDic.Count;
        }
        return true;
    }
}
