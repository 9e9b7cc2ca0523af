/*
 * Moves a walker through spots defined in the Walk and WalkPeople tables. Init or InitRandom load
 * a WalkPeople row, pick a Walk row of the matching walk type and place the object on its spot.
 * StartWalkTo then decides whether to stand or move, picks the next linked row, chooses an
 * animation resource and sets the target. Update dispatches on _CurrState: moving chains
 * StartWalkTo on arrival, standing replays the current row after a delay, and waiting reruns
 * InitRandom. mShouldStart gates all three handlers and is cleared before each transition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class WalkingPeopleController : MonoBehaviour {

    /// <summary>
    /// Current movement speed in local units per second, recomputed on each move leg as the table
    /// base speed plus the row's SpeedAdd.
    /// </summary>
    public float Speed = 20;       
    /// <summary>
    /// A negative value means unset: the first move leg loads it once from the WalkPeople Speed
    /// field and keeps it, while a non-negative value set beforehand is used as is.
    /// </summary>
    public float _InitSpeed = -10;
    /// <summary>
    /// Same negative-means-unset rule as _InitSpeed; BeginStand fills these from StandTime1 and
    /// StandTime2 on first use.
    /// </summary>
    public float _StandTime1 = -10;
    public float _StandTime2 = -10;
    public EventDelegate OnWalkFinished;

    public int WalkType;
    public float _StandTime;
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    private int _UpdateWidget = 1;
    private ExlRow _PeopleData = null;    //人数据 表Walk_People
    private ExlRow _CurrData = null;      //当前的走动数据
    private ExlRow _LinkData = null;      //要走去的下一个数据
    private EWalkStateType _CurrState = EWalkStateType.EMOVE;
    private ResourceMgr _ResourceMgr = null;
    /// <summary>
    /// Gates every update handler; it is cleared just before each transition so a finished leg is
    /// not handled twice, and StartWalkTo sets it again only for a non-null row.
    /// </summary>
    private bool mShouldStart = false;

    private float _CurrStandTime = 0;
    private int _CurrUpdateDepthFram = 0;
    private int _UpdateDepthFram = 0;

    private Vector3 _FromPos = Vector3.zero;
    private Vector3 _ToPos = Vector3.zero;
    private EWalkPeopleStand _CurrStandType;
    private bool _NeedSetRes = false;
    private Transform _BackGroudTrans = null;
    private Vector3 fromAngle =  Vector3.zero;
    private Vector3 toAngle = Vector3.zero;
    private bool isRotate = false;
	private float targetZZ=0;
    private int curPeopleId;
    /// 开始走动
    /// <param name="row">表Walk 的行</param>
    public void StartWalkTo(ExlRow row)
    {
        // A null row leaves mShouldStart as the caller left it, so arriving with no linked row
        // stops the walker.
        if (row == null)
            return;

        mShouldStart = true;

        _CurrState = GetRandomState();

        // Reused when already set, so after a stand the walker heads for the link chosen before
        // standing instead of rolling a new one.
        if(_LinkData == null)
            _LinkData = GetRandomLinkRow(row.GetRowField(ExlField_Walk.LinkID).ToString());

        _FromPos = this.transform.localPosition;
        // With no link the target is the current spot, so a move leg has a zero step and ends on
        // its first frame.
        if (_LinkData == null)
            _ToPos = _FromPos;
        else
        {
            Vector3 vec = ExlField_Walk.GetSpotPoint(int.Parse(_LinkData.GetRowField(ExlField_Walk.SpotID).ToString()));
            _ToPos = new Vector3(vec.x, vec.y, vec.z);
        }

        // Three comma-separated numbers such as "0,90,0" set toAngle to (0, 90, 0); any other
        // count leaves the rotation fields unchanged.
        string rotateStr = row.GetRowField(ExlField_Walk.Rotate).ToString();
        string[] angles = rotateStr.Split(',');
        if (angles.Length == 3)
        {
            isRotate = true;
            toAngle = new Vector3(float.Parse(angles[0]), float.Parse(angles[1]), float.Parse(angles[2]));
        }

        // BeginStand must run first because SetRes reads the stand type it picks.
        if (_CurrState == EWalkStateType.ESTAND)
        {
            BeginStand();
			SetRes(_CurrState, _FromPos, _ToPos, rotateStr);
        }
        else
        {
			SetRes(_CurrState, _FromPos, _ToPos, rotateStr);
            
            if (_InitSpeed < 0)
                _InitSpeed = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.Speed).ToString());

            // Example: a base of 30 and a SpeedAdd of -5 give a leg speed of 25.
            Speed = _InitSpeed + float.Parse(row.GetRowField(ExlField_Walk.SpeedAdd).ToString());
            WalkTo(_FromPos, _ToPos, Speed);

        }
    }

	/// <summary>
	/// Picks a stand or move animation id from the vertical direction, creates the resource manager
	/// on first use, and turns it to face the horizontal direction unless the rotate field is
	/// exactly "0".
	/// </summary>
	private void SetRes(EWalkStateType state, Vector3 fromPos, Vector3 toPos, string isrotate)
    {
        int resId = 0;

        if (state == EWalkStateType.ESTAND)
        {
            resId = GetStandResId(_CurrStandType, fromPos, toPos);
        }
        else
        {
            resId = GetMoveResId(fromPos, toPos);
        }

        // WalkTo dereferences _ResourceMgr, so this creation has to happen before the first move
        // leg.
        if(_ResourceMgr == null)
            _ResourceMgr = ResourceAddMgr.AddRes(this.gameObject, resId, 0);
        else
            _ResourceMgr.SetRes(resId, 0);

        if (isrotate == "0")
        {
            return;
        }

        Vector3 resDir = Vector3.zero;
        
        // Equal x values keep the right-facing direction; only a target further right switches to
        // LeftDir.
        Vector3 rotateDir = FResourceDir.RightDir;

        if (toPos.x > fromPos.x)
            rotateDir = FResourceDir.LeftDir;

        _ResourceMgr.SetDir(rotateDir);
    }

    /// <summary>
    /// A target above the start picks ResId3 or ResId5, otherwise ResId4 or ResId6, by stand type;
    /// any other stand type yields 0.
    /// </summary>
    private int GetStandResId(EWalkPeopleStand standType, Vector3 fromPos, Vector3 toPos)
    {
        int resId = 0;
        if (standType == EWalkPeopleStand.ESTAND1)
        {
            if (toPos.y > fromPos.y)
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId3).ToString());
            }
            else
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId4).ToString());
            }
        }
        else if (standType == EWalkPeopleStand.ESTAND2)
        {
            if (toPos.y > fromPos.y)
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId5).ToString());
            }
            else
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId6).ToString());
            }
        }

        return resId;
    }

    /// <summary>
    /// Also used for the wait state: with equal from and to, y is not greater, so ResId2 is chosen.
    /// </summary>
    private int GetMoveResId(Vector3 fromPos, Vector3 toPos)
    {
        int resId = 0;
        if (toPos.y > fromPos.y)
        {
            resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId1).ToString());
        }
        else
        {
            resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId2).ToString());
        }

        return resId;
    }

    private void BeginStand()
    {
        if (_StandTime1 < 0)
            _StandTime1 = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandTime1).ToString());

        if (_StandTime2 < 0)
            _StandTime2 = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandTime2).ToString());

        _CurrStandType = GetRandomStandType();

        if (_CurrStandType == EWalkPeopleStand.ESTAND1)
            _StandTime = _StandTime1;
        else
            _StandTime = _StandTime2;

        _CurrStandTime = 0;

    }

    /// <summary>
    /// StandPro is out of 10000 against an inclusive roll of 1 to 10000: a value of 2500 stands on
    /// 25 percent of legs, 0 never stands and 10000 always does.
    /// </summary>
    private EWalkStateType GetRandomState()
    {

        int val = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandPro).ToString());

        int rand = UnityEngine.Random.Range(1, 10000 + 1);

        if (val >= rand)
            return EWalkStateType.ESTAND;
        else
            return EWalkStateType.EMOVE;
    }

    /// <summary>
    /// Rolls 1 to 10000 and splits at 5000, so each pose has an even chance.
    /// </summary>
    private EWalkPeopleStand GetRandomStandType()
    {
        int rand = UnityEngine.Random.Range(1, 10000 + 1);
        if (rand <= 5000)
            return EWalkPeopleStand.ESTAND1;

        return EWalkPeopleStand.ESTAND2;
    }

    #region Move Function
    /// <summary>
    /// Set the speed of movement and the positions to make the object move towards.
    /// </summary>
    public void WalkTo(Vector3 from, Vector3 to, float Speed = 20)
    {
        this.from = from;
        this.to = to;
        this.Speed = Speed;
        if (!_ResourceMgr.gameObject.activeSelf)
            _ResourceMgr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Disable the movement script.
    /// </summary>
    public void StopWalking()
    {
        mShouldStart = false;
    }

    /// <summary>
    /// Enable the movement script.
    /// </summary>
    public void StartWalking()
    {
        mShouldStart = true;
    }

    /// <summary>
    /// Pause movement if the component gets disabled.
    /// </summary>
    void OnDisable()
    {
        StopWalking();

    }

    /// <summary>
    /// Restart movement if the component gets enabled.
    /// </summary>
    void OnEnable()
    {
        StartWalking();
    }

    void Awake()
    {
        
    }

    #endregion Move Function

    #region Init Info

    /// <summary>
    /// Looks up CityBackground by name once and caches it; if no such object exists, reading
    /// obj.transform throws.
    /// </summary>
    Transform BackGroudTrans
    {
        get
        {
            if (_BackGroudTrans == null)
            {
                GameObject obj = GameObject.Find("CityBackground");
                _BackGroudTrans = obj.transform;
            }

            return _BackGroudTrans;
        }
    }

    /// <summary>
    /// 传入什么样的人
    /// </summary>
    /// <param name="peopleId"></param>
    public void Init(int peopleId)
    {
        // Loads the person row, places the object on a random spot of its walk type and starts the
        // first leg; an unknown id or a walk type with no rows leaves the object where it is.
        _PeopleData = ExlDataMgr.WalkPeople.GetRowById(peopleId);

        if (_PeopleData == null)
        {
            return;
        }

        WalkType = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.WalkID).ToString());

        _CurrData = GetRandomRow();
        if (_CurrData == null)
        {
            return;
        }

        Vector3 vec = ExlField_Walk.GetSpotPoint(int.Parse(_CurrData.GetRowField(ExlField_Walk.SpotID).ToString()));

        this.transform.localPosition = new Vector3(vec.x, vec.y, vec.z);

        // Reseeds Unity's global generator with a value drawn from itself, which affects every
        // later Random call.
        UnityEngine.Random.seed = UnityEngine.Random.Range(5000, 9000000);
        _UpdateDepthFram = UnityEngine.Random.Range(2, 10);
        _UpdateWidget = UnityEngine.Random.Range(2, 8);

        StartWalkTo(_CurrData);
    }

    ResourceSortLayer layer;
    float _currWaitTime = 0;
    float _WaitTime = 0;
    /// <summary>
    /// 完成一次又随机选择下一种人
    /// </summary>
    /// <param name="peopleId"></param>
    public void InitRandom(int peopleId)
    {
        // Deactivating fires OnDisable, which clears mShouldStart, and reactivating at the end
        // fires OnEnable, so the object stays hidden while it is repositioned.
        Active = false;
        curPeopleId = peopleId;
        // The person row is only loaded when none is cached, so a later call with a different id
        // keeps the first person's data.
        if (_PeopleData == null)
        {
      		_PeopleData = ExlDataMgr.WalkPeople.GetRowById(peopleId);
        }
      
        if (_PeopleData == null)
        {
       		return;
        }

        WalkType = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.WalkID).ToString());

        _CurrData = GetRandomRow();
        if (_CurrData == null)
        {
            return;
        }

        Vector3 vec = ExlField_Walk.GetSpotPoint(int.Parse(_CurrData.GetRowField(ExlField_Walk.SpotID).ToString()));
        this.transform.localPosition = new Vector3(vec.x, vec.y, vec.z);
        _FromPos = this.transform.localPosition;
        _ToPos = _FromPos;
 

        _currWaitTime = 0;
        // Waits for StandTime1 read straight from the table, ignoring any _StandTime1 override.
        _WaitTime = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandTime1).ToString());
        // EWAIT shows the move animation while standing still; UpdateRandomWait reruns this method
        // with curPeopleId once the wait ends.
        _CurrState = EWalkStateType.EWAIT;

        string rotateStr = _CurrData.GetRowField(ExlField_Walk.Rotate).ToString();
        string[] angles = rotateStr.Split(',');
        if (angles.Length == 3)
        {
            isRotate = true;
            toAngle = new Vector3(float.Parse(angles[0]), float.Parse(angles[1]), float.Parse(angles[2]));
        }

        SetRes(_CurrState, _FromPos, _ToPos, rotateStr);

        Active = true;
        mShouldStart = true;
    }

    /// <summary>
    /// 随机获取下个位置
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    public ExlRow GetRandomLinkRow(string link)
    {
        // Example: "12,15" picks Walk row 12 or 15 with equal chance; an empty string or "0" means
        // the spot has no continuation.
        if (string.IsNullOrEmpty(link) || link == "0")
            return null;

        string[] links = link.Split(',');

        if (links.Length < 1)
            return null;

        int rand = UnityEngine.Random.Range(0, links.Length);
        while (rand < 0 && rand >= links.Length)
        {
            rand = UnityEngine.Random.Range(0, links.Length);
        }
        return ExlDataMgr.Walk.GetRowById(int.Parse(links[rand]));
    }

    /// <summary>
    /// 该类型的点中随机一个
    /// </summary>
    /// <returns></returns>
    public ExlRow GetRandomRow()
    {
        ExlData data = ExlDataMgr.Walk;
        int walkId = 0;
        if (data == null) { return null; }
        List<ExlRow> rows = new List<ExlRow>();
        for (int i = 0; i < data.GetRowCount(); ++i)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row != null)
            {
                walkId = int.Parse(row.GetRowField(ExlField_Walk.WalkID).ToString());

                if (WalkType == walkId)
                {
                    rows.Add(row);
                }
            }
        }

        if (rows.Count < 1)
            return null;

        // Walk types 40-42 always start on the first matching spot.
        if (WalkType == 40 || WalkType == 41 || WalkType == 42)
        {
            return rows[0];
        }

        // Range with integer bounds excludes the maximum, so rand is always a valid index.
        int rand = UnityEngine.Random.Range(0, rows.Count);
        while (rand < 0 || rand >= rows.Count)
        {
            rand = UnityEngine.Random.Range(0, rows.Count);
        }

        return rows[rand];
    }

    #endregion Init Info

    #region Update Function
    /// <summary>
    /// If everything is set up, move to the next node every * seconds based off speed.
    /// </summary>
    // Update is called once per frame
    void Update()
    {
        if (!mShouldStart)
        {
            return;
        }

        switch (_CurrState)
        {
            case EWalkStateType.EMOVE:
                UpdateMove();
                break;
            case EWalkStateType.ESTAND:
                UpdateStand();
                break;
            case EWalkStateType.EWAIT:
                UpdateRandomWait();
                break;
        }
    }

    private void UpdateMove()
    {
        if (!mShouldStart)
        {
            return;
        }

        //鼠精灵
        if (WalkType == 42 && !CityMainManager.Instance.CanGetGift)
        {
            return;
        }

        // At the target the direction normalizes to zero, so addpos is zero and the arrival test
        // below fires.
        Vector3 normal = (this.to - this.transform.localPosition).normalized;
        Vector3 addpos = normal * Speed * Time.deltaTime;
        this.transform.localPosition = this.transform.localPosition + addpos;
        // Arrival is when the remaining distance is under one frame's step; the position is not
        // snapped, so the next leg starts from within one step of the target.
        if ((this.to - this.transform.localPosition).magnitude < addpos.magnitude || addpos == Vector3.zero)
        {
            // The linked row becomes the current one and the link is cleared, so StartWalkTo picks
            // a fresh link from it.
            _CurrData = _LinkData;
            fromAngle = toAngle;
            _LinkData = null;

            mShouldStart = false;
            isRotate = false;
            StartWalkTo(_CurrData);
        }

        _CurrUpdateDepthFram++;


       if (isRotate)
            this.transform.localEulerAngles = Vector3.Slerp(fromAngle, toAngle, 9);
    }

    private void UpdateStand()
    {
        if (!mShouldStart)
        {
            return;
        }

        _CurrStandTime += Time.deltaTime;
        // On expiry the same row is replayed; StartWalkTo keeps the pending link, so the walker
        // either resumes toward it or stands again.
        if (_CurrStandTime >= _StandTime)
        {
            mShouldStart = false;
            StartWalkTo(_CurrData);
        }
    }

    private void UpdateRandomWait()
    {
        if (!mShouldStart)
        {
            return;
        }

        _currWaitTime += Time.deltaTime;
        if (_currWaitTime >= _WaitTime)
        {
            mShouldStart = false;
            InitRandom(curPeopleId);
        }
    }
    #endregion Update Function


    /// <summary>
    /// The getter reads only the object's own active flag; the setter changes the resource manager
    /// and the object only when their state differs, which avoids redundant OnEnable and OnDisable
    /// calls.
    /// </summary>
    public bool Active
    {
        get
        {
            return this.gameObject.activeSelf;
        }
        set
        {
            if (_ResourceMgr != null)
            {
                if (_ResourceMgr.Active != value)
                {
                    _ResourceMgr.Active = value;
                }
            }

            if (this.gameObject.activeSelf != value)
            {
                this.gameObject.SetActive(value);
            }
        }
    }


    /// <summary>
    /// Calls the resource manager's DestroyAll first, then removes this object immediately rather
    /// than at the end of the frame.
    /// </summary>
    public void DestroyAll()
    {
        if (_ResourceMgr != null)
            _ResourceMgr.DestroyAll();

        UnityEngine.Object.DestroyImmediate(this.gameObject);
    }
}
