/*
 * Coordinates resource gain and loss feedback: a queue of number labels shown one at a time, and
 * flying resource effects. InitRes queues an entry for each nonzero amount and may start flight
 * effects. Update hands one queued entry every DealyTime seconds to a pooled GetResNumItem.
 * getResState chooses where flights start: 1 fixed anchors, 2 a clicked city point, 3 the quest
 * point, 4 a given position. InitClickPos and InitClickQuest set this state, and InitRes or
 * QuestSuccess return it to 1. Labels and effect controls are both pooled and reused once
 * inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetResourceNumEffect : MonoBehaviour
{
    public GameObject ItemParent;
    public GameObject ItemParentGold;
    public GameObject effectParent;
    public GameObject CenterPoint;
    public GameObject LeftPoint;
    public GameObject RightPoint;
    public GameObject QuestGetPoint;
    public float DealyTime = 1.5f;
    private float nextShowTime;
    private GameObject itemprefab;
    private GameObject controlPrefab;
    private static GameObject go;
    private static GetResourceNumEffect _instance;

    public static GetResourceNumEffect Instance
    {
        get
        {
            // Uses an existing instance in the scene first. Otherwise it instantiates the prefab
            // under the city UI.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GetResourceNumEffect>();
                if (_instance == null)
                {
                    GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResourceNumEffect");
                    // The static go is created at most once and reused if the instance is looked
                    // up again.
                    if (go == null)
                    {

                        go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
                    }
                    go.transform.localPosition = new Vector3(0, 0, -2000);
                    _instance = go.GetComponent<GetResourceNumEffect>();
                }
            }
            return _instance;
        }
    }

    Vector3 toOilVector = Vector3.zero;
    Vector3 toUraniumVector = Vector3.zero;
    Vector3 toElectricityVector = Vector3.zero;

    public void Init()
    {

    }

    void Start()
    {
        Singleton<Game>.Instance.QuestRewardSuccessEvent += new Game.OnQuestRewardSuccess(QuestSuccess);
        itemprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResNumItem");
        controlPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResEffectControl");
        // Creates one hidden item in advance. tempItemParent is still null here, so GetFreeItem's
        // creation branch sets it to ItemParent.
        GetFreeItem().InitNull();
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.QuestRewardSuccessEvent -= new Game.OnQuestRewardSuccess(QuestSuccess);
    }

    private void QuestSuccess()
    {
        if (getResState == 3)
        {
            isQuest = false;
            getResState = 1;
        }
    }

    List<GetResNumItem> total = new List<GetResNumItem>();

    int tempPosType = -1;
    GameObject tempItemParent;
    List<ResCountItemEntry> resItemList = new List<ResCountItemEntry>();

    #region 资源产出

    void Update()
    {
        if (canUpdate)
        {

            // Uses real time, so the pacing ignores Time.timeScale. nextShowTime starts at 0, so
            // the first entry shows at once and the next after 1.5 s by default.
            if (Time.realtimeSinceStartup > nextShowTime)
            {
                nextShowTime = Time.realtimeSinceStartup + DealyTime;
                // canUpdate stays true once set, so an empty queue just returns each interval.
                if (resItemList == null || resItemList.Count <= 0)
                {
                    return;
                }
                if (resItemList[0] != null)
                {
                    GetFreeItem().Init(resItemList[0].ResType, resItemList[0].ResCount, resItemList[0].IsUp);
                    // Entries leave in the order InitRes queued them.
                    resItemList.Remove(resItemList[0]);
                }
            }
        }
    }

    private GetResNumItem GetFreeItem()
    {
        for (int i = 0; i < total.Count; i++)
        {
            // A reused item is re-parented to the current tempItemParent, so later gold-slot calls
            // move it under ItemParentGold.
            if (total[i] != null && total[i].gameObject != null && total[i].gameObject.activeSelf == false)
            {
                total[i].SetGoActive(true);
                total[i].transform.parent = tempItemParent.transform;
                return total[i];
            }
        }
        if (tempItemParent == null)
        {
            tempItemParent = ItemParent;
        }
        GameObject go = NGUITools.AddChild(tempItemParent, itemprefab);
        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        GetResNumItem item = go.GetComponent<GetResNumItem>();
        total.Add(item);
        return item;
    }


    bool canUpdate;

    /// <summary>
    /// -1 until the first InitRes or click call; InitEffect plays nothing in this state.
    /// </summary>
    int getResState = -1;

    public void InitRes(int posType, long elecCount = 0, long oilCount = 0, long urainCount = 0, long goldCount = 0, long chipCount = 0)
    {
        tempPosType = posType;
        // posType 0 uses ItemParent, and any other value uses ItemParentGold.
        if (posType == 0)
        {
            tempItemParent = ItemParent;
        }
        else
        {
            tempItemParent = ItemParentGold;
        }
        if (elecCount != 0)
        {
            ResCountItemEntry entry = new ResCountItemEntry();
            entry.ResType = 1;
            entry.ResCount = elecCount;
            if (elecCount > 0)
            {
                entry.IsUp = true;
                // State 2 is skipped because InitClickPos already started the flight for the
                // clicked land. Electricity maps to effect type 12, oil to 11 and the urainCount
                // amount to 10.
                if (getResState != 2)
                {
                    InitEffect(12);
                }
            }
            else
            {
                entry.IsUp = false;
            }
            resItemList.Add(entry);
        }
        if (oilCount != 0)
        {
            ResCountItemEntry entry = new ResCountItemEntry();
            entry.ResType = 2;
            entry.ResCount = oilCount;
            if (oilCount > 0)
            {
                entry.IsUp = true;
                if (getResState != 2)
                {
                    InitEffect(11);
                }
            }
            else
            {
                entry.IsUp = false;
            }
            resItemList.Add(entry);
        }
        if (urainCount != 0)
        {
            ResCountItemEntry entry = new ResCountItemEntry();
            entry.ResType = 3;
            entry.ResCount = urainCount;
            if (urainCount > 0)
            {
                entry.IsUp = true;
                if (getResState != 2)
                {
                    InitEffect(10);
                }
            }
            else
            {
                entry.IsUp = false;
            }
            resItemList.Add(entry);
        }
        // Gold and chip amounts queue a label but start no flight effect.
        if (goldCount != 0)
        {
            ResCountItemEntry entry = new ResCountItemEntry();
            entry.ResType = 4;
            entry.ResCount = goldCount;
            if (goldCount > 0)
            {
                entry.IsUp = true;
            }
            else
            {
                entry.IsUp = false;
            }
            resItemList.Add(entry);
        }
        if (chipCount != 0)
        {
            ResCountItemEntry entry = new ResCountItemEntry();
            entry.ResType = 5;
            entry.ResCount = chipCount;
            if (chipCount > 0)
            {
                entry.IsUp = true;
            }
            else
            {
                entry.IsUp = false;
            }
            resItemList.Add(entry);
        }
        if (resItemList != null && resItemList.Count > 0)
        {
            canUpdate = true;
        }
        // Resets to the anchor state unless a quest reward is pending, in which case QuestSuccess
        // resets it.
        if (getResState != 3 && isQuest == false)
        {
            getResState = 1;
        }
    }

    int lastLandId;

    public int LastLandId
    {
        get
        {
            return lastLandId;
        }
        set
        {
            lastLandId = value;
        }
    }

    public void InitClickPos(Vector3 clickPos, int resState, int resType = 0, int landId = 0)
    {
        getResState = resState;
        targetPos = clickPos;
        // A flight plays only when the land differs from the last one. With the default landId 0
        // and lastLandId starting at 0, no flight plays until a nonzero id is passed.
        if (landId != LastLandId)
        {
            LastLandId = landId;
            InitEffect(resType);
        }
    }

    public void InitClickQuest(int resState)
    {
        // isQuest keeps InitRes from resetting the state until QuestSuccess runs.
        isQuest = true;
        getResState = resState;
    }

    bool isQuest;

    Vector3 targetPos = Vector3.zero;

    private void InitEffect(int buildType)
    {
        if (getResState == 1)
        {
            if (buildType == 12)
            {
                GetFreeControlItem().InitEffect(12, LeftPoint.transform.position, -1);
            }
            else if (buildType == 11)
            {
                GetFreeControlItem().InitEffect(11, CenterPoint.transform.position, -1);
            }
            else if (buildType == 10)
            {
                GetFreeControlItem().InitEffect(10, RightPoint.transform.position, -1);
            }
        }
        else if (getResState == 2)
        {
            // Projects the clicked city point to the screen and back into UI world space. z is
            // zeroed so the point lands on the UI camera's plane.
            Vector3 tempScreen = CityMainBackgroupMgr.Instance.CityCamera.WorldToScreenPoint(targetPos);
            tempScreen.z = 0f;
            Vector3 targetVector = CityMainBackgroupMgr.Instance.UICamera.ScreenToWorldPoint(tempScreen);
            GetFreeControlItem().InitEffect(buildType, targetVector, -1);
        }
        else if (getResState == 3)
        {
            GetFreeControlItem().InitEffect(buildType, QuestGetPoint.transform.position, 3);
        }
        else if (getResState == 4)
        {
            GetFreeControlItem().InitEffect(buildType, targetPos, 4);
        }
    }

    List<GetResEffectControl> totalControl = new List<GetResEffectControl>();

    private GetResEffectControl GetFreeControlItem()
    {
        // Reuses any inactive control; otherwise a new one is created under effectParent at local
        // zero.
        for (int i = 0; i < totalControl.Count; i++)
        {
            if (totalControl[i] != null && totalControl[i].gameObject != null && totalControl[i].gameObject.activeSelf == false)
            {
                totalControl[i].SetControlActive(true);
                return totalControl[i];
            }
        }
        if (controlPrefab == null)
        {
            controlPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResEffectControl");
        }
        GameObject go = NGUITools.AddChild(effectParent, controlPrefab);
        go.transform.localPosition = Vector3.zero;
        GetResEffectControl item = go.GetComponent<GetResEffectControl>();
        totalControl.Add(item);
        return item;
    }

    #endregion
}

/// <summary>
/// Holds one queued label. ResType is 1 for electricity, 2 for oil, 3 for urainCount, 4 for gold
/// and 5 for chip, as set by InitRes, and IsUp is true for positive amounts.
/// </summary>
public class ResCountItemEntry
{
    int _type;
    long _count;
    bool _isUp;

    public int ResType
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    public long ResCount
    {
        get
        {
            return _count;
        }
        set
        {
            _count = value;
        }
    }

    public bool IsUp
    {
        get
        {
            return _isUp;
        }
        set
        {
            _isUp = value;
        }
    }
}
