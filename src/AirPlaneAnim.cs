/*
 * Drives a plane display: one plane that flies along a configured path while a forging queue item
 * runs, and static planes placed at per-type slots. Plane table rows give the path as
 * "speed:scale:rotation:position" points and time ranges as "min,max". PlayMakingPlane or
 * PlayMakedPlane parse these, create the moving object at the first point and start BeginMove,
 * which tweens to the next point and runs again from the tween's finish callback until the path
 * ends. PutAirPlane fills the static slots from the player's plane lists through SetAirTypePoint,
 * which keeps each type's slots ordered. The Game events subscribed in Start drive both flows.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirPlaneAnim : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and exposed through Intance; the last instance to wake replaces any earlier
    /// one.
    /// </summary>
    static AirPlaneAnim _Intance;

    List<AnimItemPlane> _AnimItemList;         //当前类型的布置点
    /// <summary>
    /// Slots per plane type id, built once from the type table; the slot count per type is fixed by
    /// the configured points, and empty slots have Res 0.
    /// </summary>
    Dictionary<int, List<AnimPointPlane>> _AnimTypePointList ;
    ExlRow _Line;
    ResourceMgr _ResGameObj;                   //资源

    float _BeginMinTime;                       //执行飞机运动的起始时间
    float _BeginMaxTime;                       //执行飞机运动的起始时间
    float _IntervalMinTime;                    //运动间隔
    float _IntervalMaxTime;                    //运动间隔

    bool _Init;                                //是否已经初始化
    /// <summary>
    /// Index into _AnimItemList of the point last reached; 0 is the start point, so the first move
    /// targets index 1.
    /// </summary>
    int _CurrIndex;                            //当前的运动节点
    /// <summary>
    /// Set when the forging queue finishes; BeginMove stops at its next call, but a running tween
    /// is left to finish.
    /// </summary>
    bool _MakingEnd;                           //是否播放结束
    /// <summary>
    /// 1 loops the path after a random interval (making); 2 plays it once (made).
    /// </summary>
    int _AnimType;                             //动画类型
    /// <summary>
    /// Loaded by the first CreateResGameObj call and reused for every object created after it.
    /// </summary>
    GameObject prefab;
	void Awake()
    {
        _Intance = this;
    }

	void Start() 
    {
        // OnDestroy removes these subscriptions. The call to OnQueueTimeUpdate(null) picks up a
        // forging item already in the queue before any update event arrives.
        Singleton<Game>.Instance.QueueTimeUpdate += OnQueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.GetPlane += OnS2CGetPlane;
        Singleton<Game>.Instance.AirDeleteSuccessEve += DeleteAir;
        OnQueueTimeUpdate(null);
        PutAirPlane();
	}
	void OnDestroy()
	{
        Singleton<Game>.Instance.GetPlane -= OnS2CGetPlane;
		Singleton<Game>.Instance.QueueTimeUpdate -= OnQueueTimeUpdate;
		Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.AirDeleteSuccessEve -= DeleteAir;
    }

    public static AirPlaneAnim Intance { get { return _Intance; } }

    //运动
    void BeginMove()
    {
        // After the forging queue finishes, pending Invoke calls and tween callbacks end here.
        if (_MakingEnd){
            return;
        }
        AnimItemPlane airPlaneItem = GetNextAnimItem();
        if (airPlaneItem == null){
            return;
        }
        // The target keeps the object's current z, so only x and y are animated. The duration is
        // 2D distance over the point's speed: 300 units at speed 150 take 2 seconds, and a speed
        // of 0 gives a 0-second tween.
        Vector3 over = new Vector3(airPlaneItem.Position.x, airPlaneItem.Position.y, _ResGameObj.transform.localPosition.z);
        float runTime = 0;
        if (airPlaneItem.Speed != 0f){
            runTime = FMath.GetDis2DXY(_ResGameObj.transform.localPosition, over)/airPlaneItem.Speed;
        }
        tweenPositon(_ResGameObj.transform.localPosition, over, airPlaneItem.Scale, runTime);
        _ResGameObj.gameObject.SetActive(true);
    }
    //移动效果
    void tweenPositon(Vector3 currPos, Vector3 endPos, Vector3 scale, float time)
    {
        // Only the position tween reports completion to this object, so TweenPosCallWhenFinished
        // runs once per segment. The scale tween runs for the same time with no callback, and both
        // start from the object's current transform.
        TweenPosition tweenerPos = UITweener.Begin<TweenPosition>(_ResGameObj.gameObject);
        tweenerPos.enabled = true;
        tweenerPos.from = _ResGameObj.transform.localPosition;
        tweenerPos.to = endPos;
        tweenerPos.duration = time;
        tweenerPos.eventReceiver = this.gameObject;
        tweenerPos.callWhenFinished = "TweenPosCallWhenFinished";
        tweenerPos.ResetToBeginning();

        TweenScale tweenerScale = UITweener.Begin<TweenScale>(_ResGameObj.gameObject);
        tweenerScale.enabled = true;
        tweenerScale.from = _ResGameObj.transform.localScale;
        tweenerScale.to = scale;
        tweenerScale.duration = time;
        tweenerScale.callWhenFinished = string.Empty;
        tweenerScale.ResetToBeginning();
        tweenerScale.eventReceiver = null;
    }

    //NGUI中的回调  运行结束
    void TweenPosCallWhenFinished()
    {
        // At the last point the object is hidden. For the making animation it is reset to the
        // first point and the path restarts after a random delay from the interval range;
        // otherwise the next segment starts at once.
        if (_CurrIndex >= _AnimItemList.Count -1)
        {
            _ResGameObj.gameObject.SetActive(false);
            if (_AnimType == 1)
            {
                _ResGameObj.transform.localPosition = _AnimItemList[0].Position;
                _ResGameObj.transform.localScale = _AnimItemList[0].Scale;
                _ResGameObj.transform.localEulerAngles = _AnimItemList[0].Rotation;
               
                _CurrIndex = 0;
                Invoke("BeginMove", Random.Range(_IntervalMinTime, _IntervalMaxTime));
            }
        }
        else
        {
            BeginMove();
        }
    }
    //制作飞机的更新回调
    void OnQueueTimeUpdate(net_pb.PBQueueTimeInfo ays)
	{
        // Once an animation is set up, further queue updates are ignored until OnQueueTimeFinish
        // clears _Init.
        if (_Init){
            return;
        }
        // The plane id is the second value of the queue item's args; with a null argument, the
        // first forging item in the queue list is used.
        if (ays != null)
        {
            if (ays.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                PlayMakingPlane(int.Parse(ays.args.values[1]));
            }
        }
        else
        {
            foreach (var node in Game.QueTimeMgr.QueueTimeList)
            {
                if (node == null || node.type != (int)QueueTimeType.QUEUE_FORGING)
                {
                    continue;
                }
                PlayMakingPlane(int.Parse(node.args.values[1]));
                break;
            }
        }
	}
    void OnQueueTimeFinish(QueueTimeType type)
	{
        // Only the forging queue affects the animation; clearing _Init lets the next update start
        // a new one.
        if (type != QueueTimeType.QUEUE_FORGING)
        {
            return;
        }
		_MakingEnd = true;
        _Init = false;
    }
    void OnS2CGetPlane()
    {
        // Starts the making animation when the role's plane info has a nonzero opt and carries
        // plane details.
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.info != null)
            {
                PlayMakingPlane(Singleton<Game>.Instance.ClientRoleInfo.planeInfo.info.plane_id);
            }
        }
    }


    public void PlayMakingPlane(int planeId)//制作飞机动画
	{
		// Reads the begin and interval ranges and the path from the plane row. The moving object
		// is reused if it already shows the row's making resource; otherwise it is replaced by a
		// new inactive one at the first point. With one point no move is scheduled; with more, the
		// first move starts after a random delay in the begin range.
		if (planeId <= 0){
			return;
		}
		_Line = ExlDataMgr.AirPlane.GetRowById(planeId);
		if (_Line == null){
			return;
		}
        SetTime(_Line.GetRowField(ExlField_AirPlane.BeginTime).ToString(), out _BeginMinTime, out _BeginMaxTime);
        SetTime(_Line.GetRowField(ExlField_AirPlane.IntervalTime).ToString(), out _IntervalMinTime, out _IntervalMaxTime);
        InitList(_Line.GetRowField(ExlField_AirPlane.AnimResArgs).ToString());
		if (_AnimItemList == null || _AnimItemList.Count < 1){
			return;
        }
		int makingResId = int.Parse(_Line.GetRowField(ExlField_AirPlane.AnimResMaking).ToString());
        if ((_ResGameObj == null || _ResGameObj.ResId != makingResId))
        {
			if (_ResGameObj != null){
				DestroyImmediate(_ResGameObj.gameObject, true);
				_ResGameObj = null;
			}
			_ResGameObj = CreateResGameObj(makingResId, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }
		_MakingEnd = false;
		if (_AnimItemList.Count > 1){
			Invoke("BeginMove", Random.Range(_BeginMinTime, _BeginMaxTime));
		}
		_Init = true;
        // Resetting after the Invoke still takes effect before the first move, because Invoke runs
        // BeginMove on a later frame.
        _CurrIndex = 0;
        _AnimType = 1;
	}

    public void PlayMakedPlane(int planeId)//制作飞机完毕后飞机动画
    {
        // Unlike PlayMakingPlane, this does not reread the timing ranges. It always destroys and
        // recreates the object for the made resource at the first point and starts the first move
        // at once. With _AnimType 2 the path plays once, and PutAirPlane then refreshes the static
        // slots.
        if (planeId <= 0)
        {
            return;
        }
        _Line = ExlDataMgr.AirPlane.GetRowById(planeId);
        if (_Line == null)
        {
            return;
        }
        InitList(_Line.GetRowField(ExlField_AirPlane.AnimResArgs).ToString());
        if (_AnimItemList == null || _AnimItemList.Count < 1)
        {
            return;
        }
        int makedResId = int.Parse(_Line.GetRowField(ExlField_AirPlane.AnimResMaked).ToString());
        if ((_ResGameObj == null || _ResGameObj.ResId != makedResId))
        {
            if (_ResGameObj != null)
            {
                DestroyImmediate(_ResGameObj.gameObject, true);
                _ResGameObj = null;
            }
            _ResGameObj = CreateResGameObj(makedResId, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }
        else if (_ResGameObj != null)
        {
            DestroyImmediate(_ResGameObj.gameObject, true);
            _ResGameObj = null;
            _ResGameObj = CreateResGameObj(makedResId, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }
        _MakingEnd = false;
        _CurrIndex = 0;
        if (_AnimItemList.Count > 1)
        {
            BeginMove();
        }
        PutAirPlane();
        _Init = true;
        _CurrIndex = 0;
        _AnimType = 2;
    }
    private void DeleteAir(int airinfoid)
    {
        // A missing row leaves res and type at 0. Only the first slot of the plane's type whose
        // shown object has the plane's put resource is emptied, and PutAirPlane then refills the
        // slots from the current plane lists.
        ExlRow line = ExlDataMgr.AirPlane.GetRowById(airinfoid);
        int resId = 0;
        int type = 0;
        if (line != null)
        {
            resId = int.Parse(line.GetRowField(ExlField_AirPlane.AnimResPut).ToString());
            type = int.Parse(line.GetRowField(ExlField_AirPlane.PlaneType).ToString());
        }
        if (_AnimTypePointList.ContainsKey(type)
            && _AnimTypePointList.ContainsKey(type))
        {
            List<AnimPointPlane> slots = _AnimTypePointList[type];
            for (int i = 0; i < slots.Count; i++)
            {
                AnimPointPlane node = slots[i];
                if (node != null && node.ResMgr != null && node.ResMgr.ResId == resId)
                {
                    // Unity treats a destroyed object as equal to null, so PutAirPlane replaces
                    // this slot's stale ResMgr reference when the slot is refilled.
                    DestroyImmediate(node.ResMgr.gameObject, true);
                    node.PlaneLv = 0;
                    node.PlaneNum = 0;
                    node.Res = 0;
                    PutAirPlane();
                    break;
                }
            }
        }
    }

	public void PutAirPlane()//放置静态飞机
	{
        // Slots are never cleared here: each plane from both lists is merged into the existing
        // slot state, then every slot's object is matched to its Res. Slots with Res 0 lose an
        // active object, and slots whose object is missing or shows another resource get a new
        // one.
        if (_AnimTypePointList == null)
        {
            InitTypeConfig();
        }
		for (int i = 0; i < Game.AirPlaneMgr.AirPlaneList.Count; ++i)
        {
			SetAirTypePoint(Game.AirPlaneMgr.AirPlaneList[i]);
        }
		List<net_pb.PBItem> airList = AirPlaneMgr.GetPlaneOnAC();
        for (int i = 0; i < airList.Count; ++i)
        {
            SetAirTypePoint(airList[i]);
        }
        foreach (var node in _AnimTypePointList)
        {
            foreach (var item in node.Value)
            {
                if (item == null){
                    continue;
                }
				if (item.Res <= 0){
					if (item.ResMgr != null && item.ResMgr.gameObject.activeSelf){
						DestroyImmediate(item.ResMgr.gameObject, true);
					}
					continue;
				}
				if (item.ResMgr == null || item.ResMgr.ResId != item.Res){
					if (item.ResMgr != null){
						DestroyImmediate(item.ResMgr.gameObject, true);
						item.ResMgr = null;
					}
					item.ResMgr = CreateResGameObj(item.Res, item.Position, item.Scale, item.Rotation);
				}
                item.ResMgr.gameObject.SetActive(true);
            }
        }
	}

	private ResourceMgr CreateResGameObj(int resId, Vector3 localPos, Vector3 localScale, Vector3 localRotation)
	{
		// Each call adds a new inactive child under this object with the given resource and local
		// transform. It returns null if the prefab or the child cannot be made.
		if (prefab == null){
			prefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirAnimResource", false, true, true, null) as GameObject;
		}
		if (prefab == null){
			return null;
		}
		GameObject go = NGUITools.AddChild(this.gameObject, prefab);
		if (go == null){
			return null;
		}
		ResourceMgr resMgr = go.GetComponent<ResourceMgr>();
        resMgr.SetRes(resId, 0, 1, EResourceState.E_None);
		resMgr.transform.localPosition = localPos;
		resMgr.transform.localScale = localScale;
		resMgr.transform.localEulerAngles = localRotation;
		resMgr.gameObject.SetActive(false);
		return resMgr;
	}

    private void InitTypeConfig()//解析出每个类型有多少个布置点
    {
		// Each type row's TypeID and point list go to InitTypeList, and rows that share a TypeID
		// append to the same slot list.
		if (ExlDataMgr.AirPlaneType == null){
			return;
		}

		ExlRow line = null;
		for (int i = 0; i < ExlDataMgr.AirPlaneType.GetRowCount(); ++i)
        {
			line = ExlDataMgr.AirPlaneType.GetRowByIndex(i);
			if (line == null){
				continue;
			}
            InitTypeList(int.Parse(line.GetRowField(ExlField_AirPlaneType.TypeID).ToString()), line.GetRowField(ExlField_AirPlaneType.Point).ToString());
        }
    }
    //每条类型的飞机线路中每一条节点的飞机情况
    private void SetAirTypePoint(net_pb.PBItem item)
    {
		// A plane with no row is logged and treated as res 0 and type 0; planes of a type with no
		// configured slots are ignored.
		if (item == null || item.plane.plane_id <= 0){
            return;
        }
		ExlRow line = ExlDataMgr.AirPlane.GetRowById(item.plane.plane_id);
        int planeNum = ExlField_AirPlane.GetAirPlaneNum(item.plane.plane_id, item.plane.level);
        int level = item.plane.level;
        int res = 0;
        int type = 0;
		if (line != null){
            res = int.Parse(line.GetRowField(ExlField_AirPlane.AnimResPut).ToString());
            type = int.Parse(line.GetRowField(ExlField_AirPlane.PlaneType).ToString());
		}
        else
        {
            GameDebug.Log("飞机的模型ID" + item.plane.plane_id + " 序列ID " + item.plane.produce_id);
        }

        if (_AnimTypePointList == null || !_AnimTypePointList.ContainsKey(type))
        {
            return;
        }
        List<AnimPointPlane> slots = _AnimTypePointList[type];
        // Slots stay ordered by level descending and, at equal level, by res descending, with each
        // res shown once. The walk skips slots that outrank the new plane and returns if the same
        // res is already at this level or higher. A lower entry for the same res is upgraded in
        // place; otherwise the plane is inserted at the first slot it outranks, and a plane
        // ranking below every slot is not added.
        for (int i = 0; i < slots.Count; ++i)
        {
            if (slots[i] == null || slots[i].Type != type)
            {
                continue;
            }
            if (slots[i].Res == res && slots[i].PlaneLv >= level)
            {
                return;
            }
            if (slots[i].Res == res && slots[i].PlaneLv < level)
            {
                slots[i].PlaneNum = planeNum;
                slots[i].PlaneLv = level;
                slots[i].Res = res;
                break;
            }
            else if (slots[i].PlaneLv > level)
            {
                continue;
            }
            else if (slots[i].PlaneLv == level)
            {
                if (slots[i].Res > res)
                {
                    continue;
                }
            }
            // Before inserting, a lower entry for the same res further down is removed by shifting
            // later slots left and zeroing the last level. The right shift then opens slot i,
            // dropping the last slot's plane if nothing was removed. For example,
            // [(5,300),(3,200),(0,0)] plus level 4, res 100 becomes [(5,300),(4,100),(3,200)].
            for (int j = slots.Count -1; j > i; --j)
            {
                if (slots[j].Res == res)
                {
                    for (int n = j + 1; n < slots.Count; ++n)
                    {
                        slots[n - 1].PlaneNum = slots[n].PlaneNum;
                        slots[n - 1].Res = slots[n].Res;
                        slots[n - 1].PlaneLv = slots[n].PlaneLv;
                    }
                    slots[slots.Count - 1].PlaneLv = 0;
                    slots[slots.Count - 1].PlaneLv = 0;
                    slots[slots.Count - 1].PlaneLv = 0;
					break;
                }
            }
            for (int m = slots.Count - 1; m > i; --m)
            {
                slots[m].PlaneNum = slots[m - 1].PlaneNum;
                slots[m].Res = slots[m - 1].Res;
                slots[m].PlaneLv = slots[m - 1].PlaneLv;
            }
            slots[i].PlaneNum = planeNum;
            slots[i].PlaneLv = level;
            slots[i].Res = res;
            break;
        }
    }

    void Log()
    {
        // Writes each slot's type, transform, count and resource to the debug log.
        foreach (var node in _AnimTypePointList)
        {
            foreach (var slot in node.Value)
            {
                GameDebug.Log("type = " + slot.Type + "   pos : " + slot.Position + ";" + slot.Scale + ";" + slot.Rotation + "   num : " + slot.PlaneNum + "   res : " + slot.Res);
            }
        }
    }

    private void InitTypeList(int type, string args)
    {
        // args is a ';' list of "scale:rotation:position" points. Entries that are empty, "0" or
        // not three fields are skipped, and the type's list is created even if none of them parse.
        if (string.IsNullOrEmpty(args))
        {
            return;
        }
        string[] aa = args.Split(';');
        if (aa == null)
        {
            return;
        }
        if (_AnimTypePointList == null)
        {
            _AnimTypePointList = new Dictionary<int, List<AnimPointPlane>>();
        }
        List<AnimPointPlane> slots = null;
        for (int i = 0; i < aa.Length; ++i)
        {
            if (!_AnimTypePointList.ContainsKey(type)){
                slots = new List<AnimPointPlane>();
                _AnimTypePointList.Add(type, slots);
            }else{
                slots = _AnimTypePointList[type];
            }
			AnimPointPlane planeItem = ParseTypeArgsPoint(aa[i]);
			if (planeItem == null){
				continue;
			}
            planeItem.Type = type;
			slots.Add(planeItem);
        }
    }
    AnimPointPlane ParseTypeArgsPoint(string itemArgs)
    {
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0"){
            return null;
        }
        string[] aa = itemArgs.Split(':');
        if (aa == null)
        {
            return null;
        }
        if (aa.Length != 3)
        {
            return null;
        }
        return new AnimPointPlane()
        {
            Scale = FString.GetVector2(aa[0]),
            Rotation = FString.GetVector2(aa[1]),
            Position = FString.GetVector2(aa[2])
        };
    }
    //获取下一个节点
    AnimItemPlane GetNextAnimItem()
    {
        // Advances _CurrIndex before reading and returns null once past the last point; the index
        // stays past the end until it is reset.
        if (_AnimItemList == null)
        {
            return null;
        }
        _CurrIndex += 1;
        if (_CurrIndex > _AnimItemList.Count - 1)
        {
            return null;
        }
        return _AnimItemList[_CurrIndex];
    }

    //设置时间
    void SetTime(string stime, out float minTime, out float maxTime)
    {
        // Expects "min,max", so "2,5" gives 2 and 5. A value without exactly two parts leaves both
        // at 0, and non-numeric parts make float.Parse throw.
        minTime = 0f;
        maxTime = 0f;
        if (string.IsNullOrEmpty(stime))
        {
            return;
        }
        string[] aa = stime.Split(',');
        if (aa == null || aa.Length != 2)
        {
            return;
        }
        minTime = float.Parse(aa[0]);
        maxTime = float.Parse(aa[1]);
    }
    void InitList(string sArge)
    {
        // An empty or "0" string leaves the previous path in place. Otherwise the list is rebuilt
        // from ';'-separated points, skipping entries that GetAnimItem rejects.
        if (string.IsNullOrEmpty(sArge) || sArge == "0")
        {
            return;
        }
        string[] aa = sArge.Split(';');
        if (aa == null || sArge.Length <= 0)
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
        AnimItemPlane item = null;
        for (int i = 0; i < aa.Length; ++i)
        {
            item = GetAnimItem(aa[i]);
            if (item == null){
                continue;
            }
            _AnimItemList.Add(item);
        }
    }

    AnimItemPlane GetAnimItem(string itemArgs)
    {
        // Each point has four ':' fields: speed, then scale, rotation and position; any other
        // field count gives null.
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0"){
            return null;
        }
        string[] aa = itemArgs.Split(':');
        if (aa == null)
        {
            return null;
        }
        if (aa.Length != 4)
        {
            return null;
        }
        return new AnimItemPlane()
        {
            Speed = float.Parse(aa[0]),
            Scale = FString.GetVector2(aa[1]),
            Rotation = FString.GetVector2(aa[2]),
            Position = FString.GetVector2(aa[3])
        };
    }
}
