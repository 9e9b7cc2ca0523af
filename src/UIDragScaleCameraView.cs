/*
 * Pinch-zooms one or more cameras, keeps a target inside the main camera's view, and reports
 * positions and clicks in the target's local space. A two-finger press records the finger spread,
 * and each drag turns the change in spread into a size or field-of-view step for every camera
 * item. TweenCameraViewScale instead spreads a fixed change over a duration, driven by Update.
 * Both routes pass through SetCameraScale into SetCameraView. LateUpdate pushes the target back
 * into view and raises onScaleEvt.
 */
using UnityEngine;

public class UIDragScaleCameraView : MonoBehaviour
{
    public delegate void OnScaleDelegate (float scale, float x, float y);
    public delegate void OnClickDelegate (float x, float y);
    public delegate void TweenCameraView ();

    public UIDragScaleCameraItem[] ScaleCameraItems;
    public Transform target;
    public Camera MainCamera;
    public bool CheckMove;
    public float MoveDisCheckMove = 50f;
    public bool CanScale = true;
    /// <summary>
    /// Last local position reported under CheckMove; set in Start and after each CheckMove report.
    /// </summary>
    Vector3 _OldLocalPos = Vector3.zero;
    public event OnScaleDelegate onScaleEvt;
    public event OnClickDelegate onClickEvt;
    public event TweenCameraView OnTweenCameraView;

    void Start()
    {
        _OldLocalPos = target.localPosition;
    }

    bool _IsTween = false;
    float _ScaleViewUnit = 0;
    float _ScaleViewTotal = 0;
    float _ScaleViewTotalCurr = 0;

    float _Duration = 0;

    /// <summary>
    /// The rate per second is (from - to) / duration: with from 10, to 6 and duration 2, each
    /// second subtracts 2 from every camera's current value. A duration of zero or less skips the
    /// tween and invokes callback at once.
    /// </summary>
    public void TweenCameraViewScale(float duration , float from , float to , TweenCameraView callback)
    {
        if(duration <= 0f)
        {
            callback();
            return;
        }
        _ScaleViewTotal = from - to;
        _Duration = duration;
        _ScaleViewTotalCurr = 0;
        _ScaleViewUnit = _ScaleViewTotal / _Duration;
        // Replaces any subscribed OnTweenCameraView handlers with this callback.
        OnTweenCameraView = callback;
        _IsTween = true;
    }


    void Update()
    {
        if (!_IsTween) return;

        float delta = Time.deltaTime;

        // Frame step; with a rate of 2 and a 0.5 second frame, calc is 1.
        float calc = delta * _ScaleViewUnit;

        if(_ScaleViewTotal > 0)
        {
            if ((_ScaleViewTotalCurr + calc) > _ScaleViewTotal) calc = _ScaleViewTotal - _ScaleViewTotalCurr;
        }
        else
        {
            if ((_ScaleViewTotalCurr + calc) < _ScaleViewTotal) calc = _ScaleViewTotal - _ScaleViewTotalCurr;
        }

        SetCameraViewDist(calc);

        _Duration -= delta;

        // The tween ends by elapsed time, on the first frame the remaining duration reaches zero
        // or below.
        if (_Duration > 0) return;
        _IsTween = false;

        if (OnTweenCameraView != null) OnTweenCameraView();
    }


    /// <summary>
    /// Pinch path: dist is the change in finger spread in pixels, scaled by each item's smooth;
    /// spreading fingers gives a positive value, which lowers size or field of view.
    /// </summary>
    void UpdateCameraViewSize(float dist)
    {
        if (ScaleCameraItems == null) return;
        if (dist == 0) return;
        for (int i = 0; i < ScaleCameraItems.Length; i++)
        {
            SetCameraScale(ScaleCameraItems[i], dist * ScaleCameraItems[i].smooth);
        }
    }

    void SetCameraViewDist(float dist)
    {
        if (ScaleCameraItems == null) return;
        if (dist == 0) return;
        for (int i = 0; i < ScaleCameraItems.Length; i++)
        {
            SetCameraScale(ScaleCameraItems[i], dist);
        }
    }

    void SetCameraViewSize(float view)
    {
        if (ScaleCameraItems == null) return;
        if (view == 0) return;
        for (int i = 0; i < ScaleCameraItems.Length; i++)
        {
            SetCameraView(ScaleCameraItems[i], view);
        }
    }

    void SetCameraView(UIDragScaleCameraItem cameraItem, float view)
    {
        bool SetCamera = false;
        if (cameraItem == null) return;
        if (view == 0) return;
        // Items whose isOrthographic flag disagrees with the camera's actual projection are left
        // untouched.
        if (cameraItem.isOrthographic)
        {
            if (!cameraItem.camera.orthographic) return;
               
            cameraItem.camera.orthographicSize = view;
            // Clamping runs only when the guide manager exists, its GuideId is not 1 and gettype()
            // is false. MaxScale acts as the lower limit and MinScale as the upper: with 3 and 10,
            // a view of 2 becomes 3.
            if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 1 && !UIGuideMgr.gettype())
            {
                if (cameraItem.camera.orthographicSize <= cameraItem.MaxScale)//最大
                    cameraItem.camera.orthographicSize = cameraItem.MaxScale;
                if (cameraItem.camera.orthographicSize >= cameraItem.MinScale)//最小
                    cameraItem.camera.orthographicSize = cameraItem.MinScale;
            }

            SetCamera = true;
        }
            
        else
        {
            if (cameraItem.camera.orthographic) return;
               
            cameraItem.camera.fieldOfView = view;

            if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 1 && !UIGuideMgr.gettype())
            {
                if (cameraItem.camera.fieldOfView <= cameraItem.MaxScale)//最大
                    cameraItem.camera.fieldOfView = cameraItem.MaxScale;

                if (cameraItem.camera.fieldOfView >= cameraItem.MinScale)//最小
                    cameraItem.camera.fieldOfView = cameraItem.MinScale;
            }
            SetCamera = true;
        }
        // After a write, JudgeIfInViewCtrl re-evaluates which objects are in view.
        if(SetCamera)
        {
            if (JudgeIfInViewCtrl.Instance != null)
                JudgeIfInViewCtrl.Instance.ProcessInVewActive();
        }

    }

    void SetCameraScale(UIDragScaleCameraItem cameraItem, float scale)
    {
        if (cameraItem == null) return;
        if (scale == 0) return;
        if (cameraItem.isOrthographic)
        {
            if (!cameraItem.camera.orthographic) return;
            // Subtracts the step, so a positive scale zooms in.
            SetCameraView(cameraItem, cameraItem.camera.orthographicSize - scale);
        }
            
        else
        {
            if (cameraItem.camera.orthographic) return;
            SetCameraView(cameraItem, cameraItem.camera.fieldOfView - scale);
        }
    }

    float _OldDis;
    float _CurrDis;
    bool mPressed = false;
    void OnPress(bool pressed)
    {
        // Only a two-finger press starts a pinch; the distance stored here is the baseline OnDrag
        // compares against.
        if (!enabled || !gameObject.active || Input.touchCount != 2)
            return;
        mPressed = pressed;

        if (!mPressed) return;
       
        Vector3 posA = Input.GetTouch(0).position;
        Vector3 posB = Input.GetTouch(1).position;
        _OldDis = FMath.GetDis2DXY(posA, posB);

    }

    void OnDrag(Vector2 delta)
    {
        if (!CanScale || Input.touchCount != 2)
            return;

        if (Input.GetTouch(0).phase != TouchPhase.Moved &&
           Input.GetTouch(1).phase != TouchPhase.Moved)
            return;

        Vector3 posA = Input.GetTouch(0).position;
        Vector3 posB = Input.GetTouch(1).position;

        _CurrDis = FMath.GetDis2DXY(posA, posB);

        UpdateCameraViewSize(_CurrDis - _OldDis);

        // Moves the baseline forward so each drag applies only the change since the previous drag.
        _OldDis = _CurrDis;
    }

    Vector3 position;
    bool scaleMove;
    void LateUpdate()
    {
        if (MainCamera == null) return;

        // Offset that brings the target's collider bounds back inside the viewport in world space;
        // zero on an axis means no push.
        Vector3 cs = CalculateConstrainOffset();

        position = target.position;

        scaleMove = false;
        if (cs.x != 0)
        {
            position.x += cs.x;
            scaleMove = true;

        }
        if (cs.y != 0)
        {
            position.y += cs.y;
            scaleMove = true;

        }

        if (scaleMove)
        {
            target.position = position;
            if (onScaleEvt != null) onScaleEvt(0, target.localPosition.x, target.localPosition.y);
        }
        else
        {
            if (CheckMove)
            {
                // Without a push, a report is raised only after the target moves more than
                // MoveDisCheckMove from the last reported position.
                if (FMath.GetDis2DXY(_OldLocalPos, target.localPosition) > MoveDisCheckMove)
                {
                    if (onScaleEvt != null) onScaleEvt(0, target.localPosition.x, target.localPosition.y);

                    _OldLocalPos = target.localPosition;
                }
            }

        }
    }

    Vector3 CalculateConstrainOffset()
    {
        // Camera rect is in viewport fractions; multiplying by screen size gives pixel corners,
        // then projected to world points.
        Vector3 noGuiVec = new Vector3(MainCamera.rect.xMin * Screen.width, MainCamera.rect.yMin * Screen.height, 0);

        Vector3 guiVec = new Vector3(MainCamera.rect.xMax * Screen.width, MainCamera.rect.yMax * Screen.height, 0);

        noGuiVec = MainCamera.ScreenToWorldPoint(noGuiVec);
        guiVec = MainCamera.ScreenToWorldPoint(guiVec);

        // Needs a Collider on target; only the x and y of its bounds are used.
        Vector2 min = new Vector2(target.gameObject.GetComponent<Collider>().bounds.min.x, target.gameObject.GetComponent<Collider>().bounds.min.y);

        Vector2 max = new Vector2(target.gameObject.GetComponent<Collider>().bounds.max.x, target.gameObject.GetComponent<Collider>().bounds.max.y);

        return NGUIMath.ConstrainRect(min, max, noGuiVec, guiVec);
    }


    void OnClick()
    {
        // Raycasts at the current touch to refresh UICamera.lastHit before it is read.
        UICamera.Raycast(UICamera.currentTouch.pos);
        Vector3 lhit = target.InverseTransformPoint(UICamera.lastHit.point);
        if (onClickEvt != null) onClickEvt(lhit.x, lhit.y);
    }



}
