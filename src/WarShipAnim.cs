/*
 * Plays the fly-in of newly built warships for one ship type. When the game reports a troop added
 * from the barracks, the ship's table row is looked up. If its type matches ShipType, three copies
 * of the ship's animation resource are spawned under this object at the first waypoint. Waypoints
 * come from the row's animation-argument string: InitList and GetAnimItem parse them into
 * AnimItemPlane entries, which go to a WarShipAnimControl on each copy. Update then starts one
 * copy's move every delayTime seconds of real time until all three have launched, and each control
 * destroys its own object when its move ends.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 战机初始飞入动画
/// </summary>
public class WarShipAnim : MonoBehaviour
{
    /// <summary>
    /// Set to the instance whose Awake ran last; read through Intance.
    /// </summary>
    private static WarShipAnim _Intance;
    public int ShipType = 0;
    private List<AnimItemPlane> _AnimItemList = null;
    private ExlRow _Line = null;
    private bool _Init = false;
    /// <summary>
    /// Index into _AnimItemList of the waypoint last returned by GetNextAnimItem; reset to 0 per
    /// batch, so the next call yields waypoint 1.
    /// </summary>
    private int _CurrIndex = 0;
    private bool _MakingEnd = false;
    private int _AnimType = 0;
    private GameObject prefab = null;
    /// <summary>
    /// Next entry of AnimObjList that Update will launch; PlayMakedWarShip resets it to 0.
    /// </summary>
    private int _ObjIndex = 0;
    private bool isBeginAnim = false;
    /// <summary>
    /// Copies of the current batch, cleared and refilled per build event, while totalObjList keeps
    /// every copy spawned by this component.
    /// </summary>
    private List<ResourceMgr> AnimObjList = new List<ResourceMgr>();
    private int tempIndex = 0;
    /// <summary>
    /// Launches still pending; PlayMakedWarShip also uses it as the number of copies to spawn, so
    /// it must be set before that call.
    /// </summary>
    private int animCount = 3;
    /// <summary>
    /// Realtime stamp before which Update will not launch the next copy.
    /// </summary>
    private float nextTime = 0f;
    private List<ResourceMgr> totalObjList = new List<ResourceMgr>();
    private float delayTime = 2.7f;
    void Awake()
    {
        _Intance = this;
        // Paired with the removal in OnDestroy so the event no longer reaches a destroyed
        // component.
        Singleton<Game>.Instance.BarracksTroopAddUpdate += PlayMakedWarShipFunction;
    }
    void Start()
    {
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.BarracksTroopAddUpdate -= PlayMakedWarShipFunction;
    }
    void Update()
    {
        if (!isBeginAnim) return;
        if (animCount <= 0) return;
        // Example: a batch arriving at realtime 10 with nextTime already past launches copy 0 at
        // once, copy 1 at 12.7 and copy 2 at 15.4, leaving _ObjIndex at 3. If an earlier batch
        // left nextTime in the future, the first launch waits until then.
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + delayTime;
            if (AnimObjList != null && AnimObjList.Count > 0)
            {
                // The control was added and given its waypoints in PlayMakedWarShip; its BeginMove
                // runs the tween and later destroys the copy.
                WarShipAnimControl ctl = AnimObjList[_ObjIndex].gameObject.gameObject.GetComponent<WarShipAnimControl>();
                if (ctl != null)
                {
                    ctl.BeginMove();
                }
                _ObjIndex++;
                animCount--;
            }

            // Stops ticking once every copy in the list has been launched.
            if (_ObjIndex > AnimObjList.Count - 1)
            {
                isBeginAnim = false;
            }
        }
    }
    public static WarShipAnim Intance
    {
        get { return _Intance; }
    }

    /// <summary>
    /// Tweens the copy at _ObjIndex from its current local position to the next waypoint and toward
    /// that waypoint's scale, sets its rotation and shows it.
    /// </summary>
    private void BeginMove()
    {
        AnimItemPlane item = GetNextAnimItem();
        if (item == null) return;
        if (AnimObjList.Count < 0) return;
        // Keeps the copy's own z, so only x and y move.
        Vector3 finalPos = new Vector3(item.Position.x, item.Position.y, AnimObjList[_ObjIndex].transform.localPosition.z);
        float duration = 0f;
        if (item.Speed != 0)
        {
            // Duration is the distance divided by the waypoint speed; a speed of 0 leaves it at 0.
            duration = FMath.GetDis2DXY(AnimObjList[_ObjIndex].transform.localPosition, finalPos) / item.Speed;
        }
        
        //Move
        TweenPosition tp = UITweener.Begin<TweenPosition>(AnimObjList[_ObjIndex].gameObject);
        tp.enabled = true;
        tp.from = AnimObjList[_ObjIndex].transform.localPosition;
        tp.to = finalPos;
        tp.duration = duration;
        // The finish message goes to this component's TweenPosCallWhenFinished.
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "TweenPosCallWhenFinished";
        tp.ResetToBeginning();
        
        TweenScale ts = UITweener.Begin<TweenScale>(AnimObjList[_ObjIndex].gameObject);
        ts.enabled = true;
        ts.from = AnimObjList[_ObjIndex].transform.localScale;
        ts.to = item.Scale;
        ts.duration = duration;
        ts.callWhenFinished = string.Empty;
        ts.ResetToBeginning();
        ts.eventReceiver = null;
        //角度
        AnimObjList[_ObjIndex].transform.localEulerAngles = item.Rotation;
        AnimObjList[_ObjIndex].gameObject.SetActive(true);
        // Remembers which copy the finish callback should hide.
        tempIndex = _ObjIndex;
    }

    /// <summary>
    /// Hides the copy recorded in tempIndex, counts one launch down and stops the sequence once
    /// _ObjIndex reaches the last copy.
    /// </summary>
    void TweenPosCallWhenFinished()
    {
        if (AnimObjList[tempIndex].gameObject != null)
        {
            AnimObjList[tempIndex].gameObject.SetActive(false);
        }
        animCount--;

        if (_ObjIndex >= AnimObjList.Count - 1)
        {
            isBeginAnim = false;
        }
    }
    //打造返厂
    public void PlayMakedWarShipFunction(net_pb.S2CTroopInfo bInfo)
    {
        // Handler for the barracks event; ignores missing ids, unknown ships, other ship types and
        // non-positive types.
        if (bInfo == null || bInfo.id <= 0)
        {
            return;
        }
        ExlRow line = ExlDataMgr.Ship.GetRowById(bInfo.id);
        if (line == null)
        {
            return;
        }
        // The ShipType column goes through int.Parse, so non-numeric text throws here.
        int type = int.Parse(line.GetRowField(ExlField_Ship.ShipType).ToString());
        if (ShipType != type)
        {
            return;
        }
        if (type <= 0)
        {
            return;
        }
        CityOutSortMgr.Instance.InitShip(type);
        // Reset before PlayMakedWarShip because it sets how many copies are spawned.
        animCount = 3;
        // Reflects leftover copies; PlayMakedWarShip overwrites it with true once a batch is
        // spawned, but leaves this value when the row has no waypoints.
        isBeginAnim = _ObjIndex < AnimObjList.Count;
        PlayMakedWarShip(bInfo);

    }
    /// <summary>
    /// 播放建造好的战舰飞入动画
    /// </summary>
    /// <param name="bInfo"></param>
    private void PlayMakedWarShip(net_pb.S2CTroopInfo bInfo)
    {
        if (bInfo == null || bInfo.id <= 0)
        {
            return;
        }

        _Line = ExlDataMgr.Ship.GetRowById(bInfo.id);

        if (_Line == null)
        {
            return;
        }
        // Rebuilds the waypoint list from the row's animation arguments.
        InitList(_Line.GetRowField(ExlField_Ship.AnimResArgs).ToString());
        // Copies spawn at waypoint 0, so without at least one waypoint no batch is made.
        if (_AnimItemList == null || _AnimItemList.Count < 1)
        {
            return;
        }
        int resId = int.Parse(_Line.GetRowField(ExlField_Ship.AnimResMaked).ToString());
        // Only the current-batch list is emptied; earlier copies stay in totalObjList.
        if (AnimObjList.Count > 0)
        {
            AnimObjList.Clear();
        }
        //内存池测试的数量是每次三个
        for (int i = 0; i < animCount; i++)
        {
            ResourceMgr resourceMgr = null;
            // resourceMgr is null at the start of every pass, so each pass creates a new copy.
            if (resourceMgr == null || resourceMgr.ResId != resId)
            {
                resourceMgr = CreateResGameObj(resId, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
            }
            WarShipAnimControl control = null;
            if (control == null && resourceMgr.gameObject != null)
            {
                control = resourceMgr.gameObject.AddComponent<WarShipAnimControl>();
            }
            if (control != null)
            {
                // Init only sets up a path when exactly two waypoints were parsed.
                control.Init(_AnimItemList);
            }
            if (AnimObjList != null)
            {
                AnimObjList.Add(resourceMgr);
            }

            if (totalObjList != null)
            {
                totalObjList.Add(resourceMgr);
            }
        }
        // Rewinds both indexes so Update launches copies from 0.
        _ObjIndex = 0;
        _CurrIndex = 0;
        isBeginAnim = true;
        _Init = true;
    }
    /// <summary>
    /// 获取或创建战机显示动画UI
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="localPos"></param>
    /// <param name="localScale"></param>
    /// <param name="localRotation"></param>
    /// <returns></returns>
    private ResourceMgr CreateResGameObj(int resId, Vector3 localPos, Vector3 localScale, Vector3 localRotation)
    {
        // The prefab is loaded once and reused for later copies.
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/Shipyard/WarShipAnimResource") as GameObject ;
        }

        if (prefab == null)
        {
            return null;
        }

        // Each copy becomes a child of this object, so its positions are local to it.
        GameObject go = NGUITools.AddChild(gameObject, prefab);
        if (go == null)
        {
            return null;
        }
        ResourceMgr resMgr = go.GetComponent<ResourceMgr>();

        resMgr.SetRes(resId);
        resMgr.transform.localPosition = localPos;
        resMgr.transform.localScale = localScale;
        resMgr.transform.localEulerAngles = localRotation;
        // Stays hidden until its control's BeginMove activates it.
        resMgr.gameObject.SetActive(false);

        return resMgr;
    }

    private AnimItemPlane GetNextAnimItem()
    {
        if (_AnimItemList == null)
        {
            return null;
        }

        // Pre-increment: with two waypoints and _CurrIndex 0, the first call returns waypoint 1
        // and the second returns null.
        _CurrIndex++;
        if (_CurrIndex > _AnimItemList.Count - 1)
        {
            return null;
        }
        return _AnimItemList[_CurrIndex];
    }

    /// <summary>
    /// 设置动画
    /// </summary>
    /// <param name="sArge"></param>
    private void InitList(string sArge)
    {
        // An empty or "0" string returns before the list is cleared, so earlier waypoints stay in
        // place.
        if (string.IsNullOrEmpty(sArge) || sArge == "0") return;
        // Waypoints are separated by ';'; empty segments such as one after a trailing ';' are
        // skipped below.
        string[] arrItem = sArge.Split(';');
        if (arrItem == null || sArge.Length <= 0)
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

        AnimItemPlane i = null;

        for (int k = 0; k < arrItem.Length; k++)
        {
            if (string.IsNullOrEmpty(arrItem[k]))
            {
                continue;
            }
            i = GetAnimItem(arrItem[k]);

            if (i == null)
            {
                continue;
            }
            _AnimItemList.Add(i);
        }
    }

    private AnimItemPlane GetAnimItem(string itemArgs)
    {
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0")
        {
            return null;
        }
        // Each waypoint needs exactly four ':'-separated fields in the order speed, scale,
        // rotation, position. Any other count yields null, and a non-numeric speed makes
        // float.Parse throw.
        string[] argsCfg = itemArgs.Split(':');
        if (argsCfg == null || argsCfg.Length != 4)
        {
            return null;
        }
        return new AnimItemPlane
        {
            Speed = float.Parse(argsCfg[0]),
            Scale = (Vector3)FString.GetVector2(argsCfg[1]),
            Rotation = (Vector3)FString.GetVector2(argsCfg[2]),
            Position = (Vector3)FString.GetVector2(argsCfg[3]),
        };
    }
}
