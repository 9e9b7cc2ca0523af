/*
 * Plays a configured waypoint animation of a resource object when the game raises S2CGetCVEvent,
 * or when PlayMakedCVBase is called directly. The carrier's data row supplies a waypoint string,
 * which InitList parses into _AnimItemList, and a resource id used to create or reuse the animated
 * object. BeginMove tweens the object to the next waypoint, and the position tween's finish
 * callback calls BeginMove again until the last waypoint, where the object is hidden. _CurrIndex
 * is shared by these steps and reset only by PlayMakedCVBase.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CVBaseAnim : MonoBehaviour
{
    /// <summary>
    /// Holds the instance whose Awake ran most recently.
    /// </summary>
    private static CVBaseAnim _Intance;
    public static CVBaseAnim Intance
    {
        get { return _Intance; }
    }

    /// <summary>
    /// 所有的移动动画
    /// </summary>
    private List<AnimItemPlane> _AnimItemList;

    private ExlRow _Line;

    private ResourceMgr _ResGameObj;

    private bool _Init;

    private int _CurrIndex;


    private GameObject prefab;

    void Awake()
    {
        _Intance = this;
    }

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        // The subscription lasts only while enabled; removal in OnDisable works with a new
        // delegate because C# delegates compare equal by target and method.
        Singleton<Game>.Instance.S2CGetCVEvent += new Game.OnS2CGetCV(PlayAddCVBaseFunction);
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent -= new Game.OnS2CGetCV(PlayAddCVBaseFunction);
    }
    void OnDestroy()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    private void BeginMove()
    {
        AnimItemPlane currItem = GetNextAnimItem();

        if (currItem == null)
        {
            return;
        }
        // 移动
        Vector3 newLocalPos = new Vector3(currItem.Position.x, currItem.Position.y, _ResGameObj.transform.localPosition.z);

        // The tween lasts the distance from FMath.GetDis2DXY divided by Speed: 300 units at Speed
        // 150 gives 2 seconds. A Speed of 0 gives a zero duration.
        float length = 0;
        if (currItem.Speed != 0)
        {
            length = FMath.GetDis2DXY(_ResGameObj.transform.localPosition, newLocalPos) / currItem.Speed;
        }

        TweenPosition tweenPos = UITweener.Begin<TweenPosition>(_ResGameObj.gameObject);
        tweenPos.enabled = true;
        tweenPos.from = _ResGameObj.transform.localPosition;
        tweenPos.to = newLocalPos;
        tweenPos.duration = length;
        // Only the position tween reports its end, by message to this object's
        // TweenPosCallWhenFinished. The scale tween runs for the same time with no receiver, so it
        // never advances the sequence.
        tweenPos.eventReceiver = gameObject;
        tweenPos.callWhenFinished = "TweenPosCallWhenFinished";
        tweenPos.ResetToBeginning();

        TweenScale tweenScale = UITweener.Begin<TweenScale>(_ResGameObj.gameObject);
        tweenScale.enabled = true;
        tweenScale.from = _ResGameObj.transform.localScale;
        tweenScale.to = currItem.Scale;
        tweenScale.duration = length;
        tweenScale.callWhenFinished = string.Empty;
        tweenScale.ResetToBeginning();
        tweenScale.eventReceiver = null;


        // 旋转
        _ResGameObj.transform.localEulerAngles = currItem.Rotation;

        // Rotation snaps to the waypoint's value above rather than tweening. Activating here is
        // what first makes a freshly created object visible.
        _ResGameObj.gameObject.SetActive(true);
    }


    private void TweenPosCallWhenFinished()
    {
        // Stops at the last index. With three waypoints, the steps target indexes 1 and 2, and the
        // end of the step to 2 hides the object.
        if (_CurrIndex >= _AnimItemList.Count - 1)
        {
            _ResGameObj.gameObject.SetActive(false);
            return;
        }
        BeginMove();
    }

    public void PlayAddCVBaseFunction(net_pb.S2CAirCraftCarrier newinfo)
    {
        if (newinfo == null)
        {
            return;
        }
        CityOutSortMgr.Instance.InitCV();

        PlayMakedCVBase(newinfo.infoId);
    }
    public void PlayMakedCVBase(int cvId)
    {
        if (cvId <= 0)
        {
            return;
        }

        _Line = ExlDataMgr.CVData.GetRowById(cvId);
        if (_Line == null)
        {
            return;
        }

        // 移动坐标队列
        InitList(_Line.GetRowField(ExlField_CVData.AnimResArgs).ToString());
        if (_AnimItemList == null || _AnimItemList.Count < 1)
        {
            return;
        }
        // 初始化资源动画
        int resId = int.Parse(_Line.GetRowField(ExlField_CVData.AnimResMaked).ToString());
        // The object is rebuilt only when absent or when its ResId differs from the configured
        // resource id. Otherwise the existing object is reused and moved back to waypoint 0.
        if (_ResGameObj == null || _ResGameObj.ResId != resId)
        {
            // 如果资源改变,则删除以前的资源，创建一个新的
            if (_ResGameObj != null)
            {
                DestroyImmediate(_ResGameObj.gameObject, true);
                _ResGameObj = null;
            }
            _ResGameObj = CreateResGameObj(resId, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }

        _ResGameObj.transform.localPosition = _AnimItemList[0].Position;
        _ResGameObj.transform.localScale = _AnimItemList[0].Scale;
        _ResGameObj.transform.localEulerAngles = _AnimItemList[0].Rotation;

        // A single waypoint only places the object. It is not shown, because CreateResGameObj
        // leaves it inactive and only BeginMove activates it.
        // The index is reset before BeginMove advances it, so the first step targets waypoint 1.
        _CurrIndex = 0;
        if (_AnimItemList.Count > 1)
        {
            BeginMove();
        }
        _Init = true;
    }


    private ResourceMgr CreateResGameObj(int resId, Vector3 localPos, Vector3 localScale, Vector3 localRotation)
    {
        // The prefab is loaded on first use and cached in the field for later rebuilds.
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirAnimResource") as GameObject;
        }

        if (prefab == null)
        {
            return null;
        }
        GameObject go = NGUITools.AddChild(this.gameObject, prefab);
        if (go == null)
        {
            return null;
        }
        ResourceMgr mgr = go.GetComponent<ResourceMgr>();

        mgr.SetRes(resId, 0, 1, EResourceState.E_None);

        mgr.transform.localPosition = localPos;
        mgr.transform.localScale = localScale;
        mgr.transform.localEulerAngles = localRotation;

        mgr.gameObject.SetActive(false);
        return mgr;
    }
    /// <summary>
    /// 获取下一个动画项
    /// </summary>
    private AnimItemPlane GetNextAnimItem()
    {
        if (_AnimItemList == null)
        {
            return null;
        }
        // Pre-increments before reading, so after a reset to 0 the first item returned is index 1.
        // Past the end it returns null.
        _CurrIndex++;
        if (_CurrIndex > _AnimItemList.Count - 1)
        {
            return null;
        }
        return _AnimItemList[_CurrIndex];
    }



    // 转换配置的动画参数，成为动画列表
    private void InitList(string sArge)
    {
        // An empty string or "0" means no waypoints and clears any previous list, which makes
        // PlayMakedCVBase return early.
        if (string.IsNullOrEmpty(sArge) || sArge == "0")
        {
            if (_AnimItemList != null)
            {
                _AnimItemList.Clear();
            }
            return;
        }

        // Entries are separated by ';'. Each valid entry adds one item in order and invalid ones
        // are skipped, so "a;;b" with a and b valid yields two waypoints.
        string[] allItemArgs = sArge.Split(';');
        if (allItemArgs == null || sArge.Length <= 0)
        {
            return;
        }
        if (_AnimItemList == null)
        {
            _AnimItemList = new List<AnimItemPlane>();
        }
        if (_AnimItemList.Count > 0)
        {
            _AnimItemList.Clear();
        }

        AnimItemPlane currItem = null;
        for (int itemPos = 0; itemPos < allItemArgs.Length; itemPos++)
        {
            currItem = GetAnimItem(allItemArgs[itemPos]);

            if (currItem == null)
            {
                continue;
            }
            _AnimItemList.Add(currItem);
        }

    }

    private AnimItemPlane GetAnimItem(string itemArgs)
    {
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0")
        {
            return null;
        }

        // An entry needs exactly four ':'-separated parts, read as speed, scale, rotation and
        // position. Any other count, an empty entry or "0" yields null.
        string[] oneItem = itemArgs.Split(':');

        if (oneItem == null || oneItem.Length != 4)
        {
            return null;
        }
        return new AnimItemPlane
        {
            Speed = float.Parse(oneItem[0]),
            Scale = FString.GetVector2(oneItem[1]),
            Rotation = FString.GetVector2(oneItem[2]),
            Position = FString.GetVector2(oneItem[3])
        };
    }
}
