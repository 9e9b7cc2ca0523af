/*
 * Moves a helicopter sprite along the walk route whose WalkID is 42, spot by spot, and at a stand
 * spot plays a gift-drop tween and waits until told to fly on. Init collects the route, places the
 * object at the first spot and calls StartWalkTo. StartWalkTo resolves the next spot through
 * LinkID and picks the sprite resource and speed from the people row. Update runs UpdateMove until
 * arrival, which either chains into StartWalkTo or switches to standing. The gift tween's finish
 * callback calls letItFly, which ends the wait.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardHelicopter : MonoBehaviour
{
    public GameObject GiftObject;

    private Vector3 from;
    private Vector3 to;
    private float delayMoveTime = 0;
    public bool isCanFly = true;
    private float Speed = 30;
    private ExlRow _PeopleData = null;
    private ExlRow _CurrData = null;
    private ExlRow _LinkData = null;
    /// <summary>
    /// A value below zero means the base speed has not been read yet; StartWalkTo reads it from the
    /// people row once.
    /// </summary>
    private float _InitSpeed = -10;
    private EWalkStateType _CurrState = EWalkStateType.EMOVE;
    private ResourceMgr _ResourceMgr;
    private Vector3 initVec=Vector3.zero;
    private bool mShouldStart = false;
    private float _CurrStandTime = 0;
    private Vector3 _FromPos;
    private Vector3 _ToPos;

    private bool _NeedSetRes = false;
    private Transform _BackGroudTrans;
    private float targetZZ = 0;
    /// <summary>
    /// Shared tween callback; it calls letItFly on CityMainManager's rewardHelicopter, not on this
    /// instance, and UpdateMove adds it to the gift tween at most once.
    /// </summary>
    private EventDelegate onGiftFinish = new EventDelegate(() => {
        CityMainManager.Instance.rewardHelicopter.letItFly();
    });

    private Vector3 giftV = Vector3.zero;
    private List<ExlRow> walkLineList;
    private ResourceSortLayer layer;

    void Awake()
    {
        // The gift's starting local position, captured once so Init can put the gift back after a
        // drop.
        initVec = GiftObject.transform.localPosition;
    }

    public void Init()
    {
        gameObject.SetActive(true);

        walkLineList = new List<ExlRow>();
        ExlRow line = null;
        for (int i = 0; i < ExlDataMgr.Walk.GetRowCount(); i++)
        {
            line = ExlDataMgr.Walk.GetRowByIndex(i);

            // Keeps only rows of route 42, in table order; the first kept row is the starting
            // spot.
            if ((int)line.GetRowField(ExlField_Walk.WalkID) == 42)
            {
                walkLineList.Add(line);
            }
        }

        // Resets the gift to its Awake position and hides it; clearing _LinkData makes StartWalkTo
        // resolve the next spot from the first row.
        GiftObject.transform.localPosition = initVec;
        GiftObject.gameObject.SetActive(false);

        _LinkData = null;
        Active = true;
        if (walkLineList == null || walkLineList.Count == 0)
        {
            return;
        }

        int peopleId = ExlField_WalkPeople.GetWalkPeopleId(42);
        _PeopleData = ExlDataMgr.WalkPeople.GetRowById(peopleId);

        _CurrData = walkLineList[0];
        GiftObject.GetComponent<TweenPosition>().ResetToBeginning();

        if (_CurrData != null)
        {
            // Every position on this route uses z = 100.
            targetZZ = 100.0f;

            Vector2 pos = GetSpotPoint(walkLineList[0]);
            transform.localPosition = new Vector3(pos.x, pos.y, targetZZ);

            StartWalkTo(_CurrData);
        }
    }

    private Vector2 GetSpotPoint(ExlRow line)
    {
        Vector2 pos = Vector2.zero;

        if (line != null)
        {
            pos.x = float.Parse(line.GetRowField(ExlField_Walk.CoordinateX).ToString());
            pos.y = float.Parse(line.GetRowField(ExlField_Walk.CoordinateY).ToString());

        }
        return pos;
    }

    //开始走
    public void StartWalkTo(ExlRow row)
    {
        _FromPos = transform.localPosition;
        // A link already chosen by letItFly or setToStandPos is kept; otherwise the next spot
        // comes from this row's LinkID.
        if (_LinkData == null)
        {
            _LinkData = GetLinkRow(row.GetRowField(ExlField_Walk.LinkID).ToString());
        }

        if (_LinkData == null)
        {
            // With no next spot the target is the current position and the object is hidden, which
            // ends the route.
            _ToPos = _FromPos;

            gameObject.SetActive(false);
        }
        else
        {
            Vector2 pos = GetSpotPoint(_LinkData);
            _ToPos = new Vector3(pos.x, pos.y, targetZZ);
        }

        if (_InitSpeed < 0)
        {
            _InitSpeed = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.Speed).ToString());
        }

        // Speed is the base plus the row's SpeedAdd, so a base of 30 and a SpeedAdd of 10 give 40
        // units per second.
        Speed = _InitSpeed + float.Parse(row.GetRowField(ExlField_Walk.SpeedAdd).ToString());

        SetRes(_CurrState, _FromPos, _ToPos);

        WalkTo(_FromPos, _ToPos, Speed);

        _CurrState = EWalkStateType.EMOVE;
        mShouldStart = true;
    }

    //得到下一个的row
    private ExlRow GetLinkRow(string str)
    {
        // An empty string or "0" means the spot has no successor.
        if (string.IsNullOrEmpty(str) || str == "0")
        {
            return null;
        }
        string[] linkAr;
        // Only the first comma-separated id is used, and it is compared against each row's SpotID;
        // a non-numeric entry makes int.Parse throw.
        linkAr = str.Split(',');

        if (linkAr.Length < 1)
        {
            return null;
        }

        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Walk.GetRowCount(); i++)
        {
            row = ExlDataMgr.Walk.GetRowByIndex(i);

            if ((int)row.GetRowField(ExlField_Walk.SpotID) == int.Parse(linkAr[0]))
            {
                return row;
            }
        }
        // If no row matches, null is returned.
        return null;
    }

    //设置资源
    private void SetRes(EWalkStateType state, Vector3 fromPos, Vector3 toPos)
    {
        // While the model object is inactive, neither the resource nor the direction changes;
        // _NeedSetRes records that an update was skipped.
        if (_ResourceMgr != null && !(_ResourceMgr.gameObject.activeSelf))
        {
            _NeedSetRes = true;
            return;
        }
        int resId = 0;
        resId = GetMoveResId(fromPos, toPos);

        if (_ResourceMgr == null)
        {
            _ResourceMgr = ResourceAddMgr.AddRes(gameObject, resId, 0, 1);
        }
        else
        {
            _ResourceMgr.SetRes(resId, 0, 1, EResourceState.E_Normal);
        }

        // Moving right (larger x) uses LeftDir; moving left or straight up or down keeps RightDir.
        Vector3 dir = FResourceDir.RightDir;
        if (toPos.x > fromPos.x)
        {
            dir = FResourceDir.LeftDir;
        }
        _ResourceMgr.SetDir(dir);
    }

    //得到资源
    private int GetMoveResId(Vector3 fromPos, Vector3 toPos)
    {
        int resId = 0;

        // Rising in y picks ResId1; equal or falling y picks ResId2.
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

    public void WalkTo(Vector3 from, Vector3 to, float Speed)
    {
        this.from = from;
        this.to = to;
        this.Speed = Speed;

        // SetRes always leaves _ResourceMgr non-null here; this re-shows its object if it was
        // hidden.
        if (!_ResourceMgr.gameObject.activeSelf)
        {
            _ResourceMgr.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // Until a walk starts, or while the stand phase has cleared mShouldStart, the helicopter
        // is kept hidden.
        if (!mShouldStart)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        switch (_CurrState)
        {
            case EWalkStateType.EMOVE:
                UpdateMove();
                break;
            case EWalkStateType.ESTAND:
                // Raised on every stand frame; UpdateStand uses it only while no drop is in
                // progress.
                isCanDrop = true;
                UpdateStand();
                break;
        }
    }

    void UpdateMove()
    {
        // The object is hidden first and shown again only when CityMainManager allows gifts, so it
        // does not move while gifts are blocked.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        if (!mShouldStart)
        {
            return;
        }

        if (!CityMainManager.Instance.CanGetGift)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        // Moves in a straight line toward the target at Speed units per second.
        Vector3 dir = (to - transform.localPosition).normalized;
        Vector3 off = dir * Speed * Time.deltaTime;
        transform.localPosition += off;


        float delayVal = -1;
        if (_LinkData != null)
        {
            delayVal = (float)_LinkData.GetRowField(ExlField_Walk.isStand);
        }

        // Arrival is when the remaining distance is shorter than this frame's step, or the step is
        // zero because the object sits on the target. For example, Speed 40 at 0.02 s is a 0.8
        // step, so 0.5 left counts as arrived.
        if ((to - transform.localPosition).magnitude < off.magnitude || off == Vector3.zero)
        {
            // At the last spot it stays put and checks again each frame.
            if (_LinkData == null)
            {
                return;
            }

            _CurrData = _LinkData;
            _LinkData = null;

            // An isStand of -1 or 0 means pass straight through; any other value is the stand time
            // in seconds.
            if (delayVal == -1 || delayVal == 0)
            {
                Game.RewardMgr.isStop = false;
                //到达目的地
                _CurrState = EWalkStateType.EMOVE;
                StartWalkTo(_CurrData);
            }
            else
            {
                // Standing blocks departure until letItFly sets isCanFly again.
                isCanFly = false;
                _CurrStandTime = 0;
                delayMoveTime = delayVal;
                _CurrState = EWalkStateType.ESTAND;

                GiftObject.gameObject.SetActive(true);
                TweenPosition giftTween = GiftObject.GetComponent<TweenPosition>();

                // Guards against adding the callback again on each stand visit.
                if (!giftTween.onFinished.Contains(onGiftFinish))
                {
                    giftTween.onFinished.Add(onGiftFinish);
                }

                giftTween.Play();
                giftV = GiftObject.transform.localPosition;
            }
        }
    }

    /// <summary>
    /// 到达直升机的正确位置
    /// </summary>
    public void setToStandPos()
    {
        // Jumps to the first route row with isStand above zero and enters the stand state with the
        // timer already full, but with isCanFly false, so it still waits for letItFly.
        for (int i = 0; walkLineList.Count > i; i++)
        {
            if ((float)walkLineList[i].GetRowField(ExlField_Walk.isStand) > 0)
            {
                _LinkData = walkLineList[i];
                break;
            }
        }
        
        transform.localPosition = new Vector3((float)_LinkData.GetRowField(ExlField_Walk.CoordinateX), (float)_LinkData.GetRowField(ExlField_Walk.CoordinateY), transform.localPosition.z);

        float delayVal = -1;
        if (_LinkData != null)
        {
            delayVal = (float)_LinkData.GetRowField(ExlField_Walk.isStand);
        }

        isCanFly = false;
        _CurrStandTime = 0;
        delayMoveTime = delayVal;
        
        _CurrStandTime = delayMoveTime;
        mShouldStart = true;
        _CurrState = EWalkStateType.ESTAND;
        
        GiftObject.gameObject.SetActive(true);
        isCanDrop = false;
        giftV = GiftObject.transform.localPosition;

        // Opens gift collection directly and hides the gift instead of playing the drop tween.
        CityMainManager.Instance.CanGetGift = true;

        GiftObject.SetActive(false);
        Game.RewardMgr.isStop = true;
        CityMainManager.CanGetGiftFunc();
    }


    public void letItFly()
    {
        // The next link becomes the row after the first stand row; filling the stand timer lets
        // UpdateStand depart on its next frame.
        for (int i = 0; walkLineList.Count > i; i++)
        {
            if ((float)walkLineList[i].GetRowField(ExlField_Walk.isStand) > 0)
            {
                _LinkData = walkLineList[i + 1];
                break;
            }
        }
        isCanFly = true;
        _CurrStandTime = delayMoveTime;
    }

    void UpdateStand()
    {
        if (!mShouldStart)
        {
            return;
        }

        // Resets the gift tween once per drop; isDroping blocks further resets until
        // GiftTweenFinish clears it.
        if (isCanDrop&&!isDroping)
        {
            GiftObject.GetComponent<TweenPosition>().ResetToBeginning();
            isCanDrop = false;
            isDroping = true;
        }

        _CurrStandTime += Time.deltaTime;
        if (_CurrStandTime >= delayMoveTime && isCanFly)
        {
            // Cleared before StartWalkTo, which sets it again for the next leg.
            mShouldStart = false;
            //到达目的地
            StartWalkTo(_CurrData);
        }
    }

    /// <summary>
    /// Hides the gift, notifies CityMainManager, and allows the next drop reset.
    /// </summary>
    public void GiftTweenFinish()
    {
        GiftObject.gameObject.SetActive(false);
        CityMainManager.CanGetGiftFunc();
        isDroping = false;
        Game.RewardMgr.isStop = true;
    }

    public bool Active
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            // Writes each target only when it differs from the requested state.
            if (_ResourceMgr != null)
            {
                if (_ResourceMgr.Active != value)
                {
                    _ResourceMgr.Active = value;
                }
            }

            if (gameObject.activeSelf != value)
            {
                gameObject.SetActive(value);
            }
        }
    }

    private bool isCanDrop = true;
    private bool isDroping = false;
}
