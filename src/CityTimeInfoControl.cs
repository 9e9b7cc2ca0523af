/*
 * Builds and refreshes four groups of city queue rows (building, repair/making, research and
 * task), each a fixed set of QueueTimeCity slots whose values Awake reads from the SlotsCount
 * table. Each public *Info method creates its slots once under the matching _Obj container (index
 * 0 to 3). It then resets them to their idle state and pushes matching server PBQueueTimeInfo
 * entries into them. Each also drives the QueueTimeUI city button of the same index: it shows the
 * soonest-finishing entry chosen by NumSortTime and writes a busy/total count, or it hides the
 * button and zeroes its progress bar. Awake must run before any *Info call, because the slot
 * arrays stay null until then; SetFlyGet and SetFlyStrct switch the fly state of button 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using Random = UnityEngine.Random;

public class CityTimeInfoControl : MonoBehaviour
{
    /// <summary>
    /// Panels indexed like the groups; here only index 1 is used, to hide its _Line4 in
    /// RepairOrMakingsInfo.
    /// </summary>
    public CityTimePan[] cityTimePan;

    /// <summary>
    /// QueueTimeCity prefab, loaded in Awake and loaded again by any *Info method that finds it
    /// still null.
    /// </summary>
    private GameObject timePrefab;
    private GameObject freetimePrefab;

    /// <summary>
    /// Parent containers for the slot rows: 0 building, 1 repair/making, 2 research, 3 task; each
    /// needs a UITable component for repositioning.
    /// </summary>
    public GameObject[] _Obj;

    public UISprite _Line4;
    public UISprite[] _LightLine;

    /// <summary>
    /// Each array holds SlotsNum split on ';', one entry per slot; every entry must parse as an int
    /// or the *Info methods throw FormatException.
    /// </summary>
    private string[] BuildingArr;//0
    private string[] MakingArr;//1
    private string[] ResearchsArr;//2
    private string[] TaskArr;//3

    /// <summary>
    /// Set true when a food-plane entry arrives in RepairOrMakingsInfo; it is reset to false only
    /// when that method receives a non-empty list.
    /// </summary>
    public bool IsGetFly;
    void Awake()
    {
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity");
        }

        // GroupID 1 to 4 decides which array gets the row's SlotsNum. If two rows share a GroupID
        // the later row wins, and a group with no row leaves its array null, so the matching *Info
        // method throws on .Length.
        for (int i = 0; i < ExlDataMgr.SlotsCount.GetRowCount(); i++)
        {
            ExlRow rowByIndex = ExlDataMgr.SlotsCount.GetRowByIndex(i);
            if ((int)rowByIndex.GetRowField(ExlField_SlotsCount.GroupID) == 1)
            {
                String tempStr = rowByIndex.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                BuildingArr = tempStr.Split(';');
            }
            if ((int)rowByIndex.GetRowField(ExlField_SlotsCount.GroupID) == 2)
            {
                string tempStr = rowByIndex.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                MakingArr = tempStr.Split(';');
            }
            if ((int)rowByIndex.GetRowField(ExlField_SlotsCount.GroupID) == 3)
            {
                string tempStr = rowByIndex.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                ResearchsArr = tempStr.Split(';');
            }
            if ((int)rowByIndex.GetRowField(ExlField_SlotsCount.GroupID) == 4)
            {
                string tempStr = rowByIndex.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                TaskArr = tempStr.Split(';');
            }
        }
    }
    //建造中
    private Dictionary<int, QueueTimeCity> bulids;

    /// <summary>
    /// Slots are keyed 0..n-1 in BuildingArr order, which makes the bulids[i] lookups below valid;
    /// slots are created once and reused on later calls.
    /// </summary>
    public void BuildInfos(List<PBQueueTimeInfo> BuildInfo)
    {
        if (bulids == null)
        {
            bulids = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < BuildingArr.Length; i++)
        {
            if (!bulids.ContainsKey(i))
            {
                if (timePrefab == null)
                {
                    timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity");
                }

                QueueTimeCity item = NGUITools.AddChild(
                    _Obj[0],
                    timePrefab
                ).GetComponent<QueueTimeCity>();
                item.gameObject.name = "A000" + i;
                item.TypeInfo = int.Parse(BuildingArr[i]);
                // Idle state for a building slot: group 1 plus the slot's own value.
                item.SetNormalStrct(1, int.Parse(BuildingArr[i]));
                bulids.Add(i, item);
            }

        }
        int count = 0;
        // A slot matches an entry when its TypeInfo equals args.values[3] parsed as int. Each
        // non-matching entry seen before the match resets the slot to idle, and the break stops at
        // the first match. A slot therefore shows at most one entry, and count counts matched
        // slots, not entries. Example: slots 1 and 2 with entries whose values[3] are 2 and 3 give
        // count 1.
        if (BuildInfo != null && BuildInfo.Count > 0)
        {
            foreach (KeyValuePair<int, QueueTimeCity> pair in bulids)
            {
                foreach (PBQueueTimeInfo info in BuildInfo)
                {
                    if (pair.Value.TypeInfo == int.Parse(info.args.values[3]))
                    {
                        pair.Value.gameObject.SetActive(true);
                        pair.Value.SetInfoStrct(info );
                        ++count;
                        break;
                    }
                    else
                    {
                        pair.Value.SetNormalStrct(1, pair.Value.TypeInfo);
                    }
                }
            }
        }
        else
        {
            foreach (KeyValuePair<int, QueueTimeCity> pair in bulids)
            {
                pair.Value.SetNormalStrct(1, pair.Value.TypeInfo);
            }
        }

        // Counts active slots only; this is the total in the button's busy/total text.
        int countalls = 0;
        for (int i = 0; i < bulids.Count; i++)
        {
            if (bulids[i].gameObject.activeSelf)
            {
                countalls++;
            }
        }
        // count > 0 implies BuildInfo is non-empty, which NumSortTime needs because it reads
        // element 0.
        if (count > 0)
        {
            if (QueueTimeUI.Instance!=null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].SetTime(NumSortTime(BuildInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].IsShow = true;
            }

        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].IsShow = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0]._LineSpr.value = 0;
            }

        }

        _Obj[0].GetComponent<UITable>().RepositionLate();
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].SetTextNum(count, countalls);
        }


    }
    //  2维修中  3制造中
    private Dictionary<int, QueueTimeCity> Makings;
    /// <summary>
    /// Unlike building slots, the idle state here takes the slot value as the first argument and 0
    /// as the second.
    /// </summary>
    public void RepairOrMakingsInfo(List<PBQueueTimeInfo> TempInfo)
    {
        if (Makings == null)
        {
            Makings = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < MakingArr.Length; i++)
        {
            if (!Makings.ContainsKey(i))
            {
                if (timePrefab == null)
                {
                    timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity");
                }

                QueueTimeCity item = NGUITools.AddChild(
                      _Obj[1],
                      timePrefab
                  ).GetComponent<QueueTimeCity>();
                item.gameObject.name = "A000" + i;
                item.TypeInfo = int.Parse(MakingArr[i]);
                item.SetNormalStrct(int.Parse(MakingArr[i]), 0);
                Makings.Add(i, item);
            }
        }

        int count = 0;
        for (int i = 0; i < Makings.Count; i++)
        {
            // The heal slot is shown only while there are wounded, a healing queue, or a march
            // returned by GetBattleMarchByMarchType(9); otherwise it is hidden and left out of
            // count. Other slots keep whatever active state they already had.
            if (Makings[i].TypeInfo == (int)queue_type.QUEUE_TYPE_HEAL)
            {
                if (Game.HospitalMgr.WoundNum > 0 || Game.QueTimeMgr.CheckHealingQueue() || Game.MyMarchListMgr.GetBattleMarchByMarchType(9) != null)
                {
                    Makings[i].gameObject.SetActive(true);
                    Makings[i].SetNormalStrct(int.Parse(MakingArr[i]), 0);
                }
                else
                {
                    Makings[i].gameObject.SetActive(false);
                }
            }
            if (Makings[i].gameObject.activeSelf)
            {
                ++count;
            }
        }

        // countysd counts matched entries. count was taken before matching and is the total of
        // visible slots, so a slot reactivated by a match below is not part of it.
        int countysd = 0;
        foreach (KeyValuePair<int, QueueTimeCity> pair in Makings)
        {

            if (pair.Value.gameObject.activeSelf)
            {
                pair.Value.SetNormalStrct(pair.Value.TypeInfo, 0);
            }
        }

        // There is no break here, so a slot whose type appears in several entries is counted once
        // per entry and ends up showing the last of them. A match also reactivates a slot hidden
        // above, such as the heal slot.
        if (TempInfo != null && TempInfo.Count > 0)
        {
            // IsGetFly is only rewritten when entries arrive; an empty or null list leaves its
            // previous value.
            IsGetFly = false;
            foreach (KeyValuePair<int, QueueTimeCity> pair in Makings)
            {
                foreach (PBQueueTimeInfo info in TempInfo)
                {
                    if (pair.Value.TypeInfo == info.type)
                    {
                        pair.Value.gameObject.SetActive(true);
                        pair.Value.SetInfoStrct(info );
                        ++countysd;
                        if (pair.Value.TypeInfo == (int)queue_type.QUEUE_TYPE_FOODPLANE)
                        {
                            IsGetFly = true;
                            if (QueueTimeUI.Instance != null)
                            {
                                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "ZJM_jindutiao";
                            }

                        }
                    }
                }

            }
        }

        if (countysd > 0)
        {
            if (QueueTimeUI.Instance!=null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].SetTime(NumSortTime(TempInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = true;
            }
           
        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 0;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
            }
            
        }

        // A non-zero plane opt overrides the button state set above by calling SetFlyGet.
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
        {
            SetFlyGet();
        }
        // With four or fewer visible slots, the panel's _Line4 is hidden; with more, it is left as
        // it is.
        if (count > 4)
        {

        }
        else
        {
            cityTimePan[1]._Line4.gameObject.SetActive(false);
        }
        _Obj[1].GetComponent<UITable>().RepositionLate();
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].SetTextNum(countysd, count);
        }
        
    }


    //3 研究中
    private Dictionary<int, QueueTimeCity> Researchs;
    /// <summary>
    /// Entries are placed by position, not by type: args.values[2] parsed as int is a 1-based slot
    /// number. Example: an entry whose values[2] is "2" fills Researchs[1]. A slot with no such
    /// entry resets to idle with its 1-based position rather than its ResearchsArr value.
    /// </summary>
    public void ResearchsInfos(List<PBQueueTimeInfo> ResearchInfo)
    {
        if (Researchs == null)
        {
            Researchs = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < ResearchsArr.Length; i++)
        {
            if (!Researchs.ContainsKey(i))
            {
                if (timePrefab == null)
                {
                    timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity");
                }

                QueueTimeCity item = NGUITools.AddChild(
                    _Obj[2],
                    timePrefab
                ).GetComponent<QueueTimeCity>();
                item.gameObject.name = "A000" + i;
                item.TypeInfo = int.Parse(ResearchsArr[i]);
                item.SetNormalStrct(2, int.Parse(ResearchsArr[i]));
                Researchs.Add(i, item);
            }

        }
        // Here the busy count is the number of entries received, not the number of slots that
        // matched.
        int count = 0;
        if (ResearchInfo != null)
        {
            count = ResearchInfo.Count;
        }


        int countalls = 0;
        for (int i = 0; i < Researchs.Count; i++)
        {
            if (Researchs[i].gameObject.activeSelf)
            {
                countalls++;
            }
        }

        // isTemp guards NumSortTime below, which needs a non-empty list.
        bool isTemp = ResearchInfo != null && ResearchInfo.Count > 0;
        for (int i = 0; i < Researchs.Count; i++)
        {
            if (ResearchInfo != null && ResearchInfo.Count > 0)
            {
                bool isup = false;
                for (int a = 0; a < ResearchInfo.Count; a++)
                {
                    PBQueueTimeInfo info = ResearchInfo[a];

                    int keys = int.Parse(info.args.values[2]);

                    if (keys == i + 1)
                    {
                        Researchs[i].SetInfoStrct(info, keys);
                        isup = true;
                        break;
                    }
                }

                if (!isup)
                {
                    Researchs[i].SetNormalStrct(2, i + 1);
                }
            }
            else
            {

                Researchs[i].SetNormalStrct(2, i + 1);
            }
        }

        if (QueueTimeUI.Instance != null)
        {
            if (isTemp)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].SetTime(NumSortTime(ResearchInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = true;
            }
            else
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2]._LineSpr.value = 0;
            }

        }


        _Obj[2].GetComponent<UITable>().RepositionLate();
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].SetTextNum(count, countalls);
        }
        
    }

    //4 任务中
    private Dictionary<int, QueueTimeCity> Tasks;
    /// <summary>
    /// Unlike the other groups, task slots are keyed by their parsed type value. A value repeated
    /// in TaskArr yields only one slot, and the row name carries the type instead of the index.
    /// </summary>
    public void TaskInfo(List<PBQueueTimeInfo> TempInfo = null)
    {
        int count = 0;
        if (Tasks == null)
        {
            Tasks = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < TaskArr.Length; i++)
        {
            if (!Tasks.ContainsKey(int.Parse(TaskArr[i])))
            {
                if (timePrefab == null)
                {
                    timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity");
                }

                QueueTimeCity item = NGUITools.AddChild(
                    _Obj[3],
                    timePrefab
                ).GetComponent<QueueTimeCity>();
                item.gameObject.name = "A000" + int.Parse(TaskArr[i]);
                item.TypeInfo = int.Parse(TaskArr[i]);
                item.SetNormalStrct(int.Parse(TaskArr[i]), 0);
                Tasks.Add(int.Parse(TaskArr[i]), item);
            }
        }
        // These visibility rules run before matching. The VIP slot shows only while
        // vip_expire_time is later than the server time divided by 1000, the alliance slot only
        // while AllianceState is true, and the daily task slot is reset to idle.
        foreach (KeyValuePair<int, QueueTimeCity> pair in Tasks)
        {
            if (pair.Value.TypeInfo == (int)queue_type.QUEUE_TYPE_VIP)
            {
                if (Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time >(int)(Game.GetServerTimeMilliseconds() / 1000))
                {
                    pair.Value.gameObject.SetActive(true);
                }
                else
                {
                    pair.Value.gameObject.SetActive(false);
                }
            }

            if (pair.Value.TypeInfo == (int)queue_type.QUEUE_TYPE_ALLIANCE)
            {
                if (Game.AlliancesMgr.AllianceState)
                {
                    pair.Value.gameObject.SetActive(true);
                }
                else
                {
                    pair.Value.gameObject.SetActive(false);
                }
            }

            if (pair.Value.TypeInfo == (int)queue_type.QUEUE_TYPE_DAILYTASK)
            {
                pair.Value.SetNormalStrct(pair.Value.TypeInfo, 0);
            }
        }


        // 任务中
        if (TempInfo != null && TempInfo.Count > 0)
        {
            foreach (KeyValuePair<int, QueueTimeCity> pair in Tasks)
            {
                foreach (PBQueueTimeInfo info in TempInfo)
                {
                    if (pair.Value.TypeInfo == info.type)
                    {
                        pair.Value.gameObject.SetActive(true);
                        pair.Value.SetInfoStrct(info, 0);
                        ++count;
                        break;
                    }
                    else
                    {
                        pair.Value.SetNormalStrct(pair.Value.TypeInfo, 0);
                    }
                }
            }
        }
        else
        {
            foreach (KeyValuePair<int, QueueTimeCity> pair in Tasks)
            {
                pair.Value.SetNormalStrct(pair.Value.TypeInfo, 0);
            }
        }



        // Visible slots counted after matching give the total for the button text.
        int countsss = 0;
        foreach (KeyValuePair<int, QueueTimeCity> pair in Tasks)
        {
            if (pair.Value.gameObject.activeSelf)
            {
                countsss++;
            }
        }

        if (count > 0)
        {
            if (QueueTimeUI.Instance!=null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].SetTime(NumSortTime(TempInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].IsShow = true;
            }
            
        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].IsShow = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3]._LineSpr.value = 0;
            }
           
        }
       
        if (QueueTimeUI.Instance!=null)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].SetTextNum(count, countsss);
        }
       
        _Obj[3].GetComponent<UITable>().RepositionLate();
    }

    /// <summary>
    /// Returns the entry with the least remaining time; on a tie the earlier entry is kept. Element
    /// 0 is read first, so an empty or null list throws. Example: at server time 800000 ms,
    /// finalTime 1000 and 900 give 200 and 100, so the second entry is returned.
    /// </summary>
    public static PBQueueTimeInfo NumSortTime(List<PBQueueTimeInfo> TimeList)
    {
        PBQueueTimeInfo data = TimeList[0];

        foreach (PBQueueTimeInfo item in TimeList)
        {
            PBQueueTimeInfo data1 = item;
            data = NumTimeValue(data) > NumTimeValue(data1) ? data1 : data;
        }
        return data;
    }
    /// <summary>
    /// Remaining time is finalTime minus the server milliseconds divided by 1000; it goes negative
    /// once finalTime has passed.
    /// </summary>
    private static float NumTimeValue(PBQueueTimeInfo TimeInfo)
    {
        float time = TimeInfo.finalTime - Game.GetServerTimeMilliseconds()/1000;

        return time;
    }

    /// <summary>
    /// The Makings slot with key 3 is given a null info and QetueListUpdateFly(4), and button 1 is
    /// hidden with a full progress bar and its alternate sprite. RepairOrMakingsInfo must have
    /// built at least four slots first, or the key lookup throws.
    /// </summary>
    public void SetFlyGet()
    {
        Makings[3].SetInfoStrct(null );
        Makings[3].commQueue.QetueListUpdateFly(4);
        if (QueueTimeUI.Instance!=null)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 1f;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "ZJM_jindutiao1";
        }
    }
    /// <summary>
    /// Resets button 1 only: hidden, empty progress bar and default sprite; no slot is changed.
    /// </summary>
    public void SetFlyStrct()
    {
        if (QueueTimeUI.Instance!=null)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 0;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "ZJM_jindutiao";
        }
       
    }
}
