/*
 * Pans a camera as one finger drags across the screen, and lets it glide on afterwards. Update
 * turns each touch movement into a clamped position change and records that change in _velocity.
 * LateUpdate then replays the velocity while decaying it, and for a non-city camera it raises
 * onMoveScaleEvt each frame. A city camera moves across the X/Z plane; any other camera moves
 * across X/Y with the drag inverted. Touches that land on NGUI widgets are ignored, and
 * CanTouchMove switches touch handling off.
 */
using UnityEngine;

/// <summary>
/// 摄像机控制
/// 滑动屏幕之后，摄像头的运动应该有惯性
/// </summary>
public class CityCameraControl : MonoBehaviour
{
    public delegate void OnMoveScaleDelegate();

    public event OnMoveScaleDelegate onMoveScaleEvt;
    public bool IsCityCamera = true;

    /// <summary>
    /// Pan bounds: X stays within LeftPoint..RightPoint, and the second axis (Z for a city camera,
    /// Y otherwise) stays within BotttomPoint..TopPoint.
    /// </summary>
    public float TopPoint = -2.5f;
    public float BotttomPoint = -57.0f;
    public float LeftPoint = -62.0f;
    public float RightPoint = 12.0f;

    public float offsetAmount = 0.1f;      //双手偏移量转换 
    public float scaleFactor = 1f;         //缩放灵敏度系数  
    public float maxDistance = 50;       //最大缩放距离  
    public float minDistance = 20;         //最小缩放距离  

    private Vector2 oldPosition1 = new Vector2(); //当前第一个手指位置   
    private Vector2 oldPosition2 = new Vector2(); //当前第二个手指位置    
    private Vector2 oPosition1 = new Vector2(); //第一个手指位置   
    private Vector2 oPosition2 = new Vector2(); //第二个手指位置    

    private float distance = 40.0f;         //相机与对象的距离  
    private Vector2 mTouchPos = new Vector2();
    private Vector2 mLastTouchPos = new Vector2();
    private float offsetTime = 0.01f;

    private int isForward = 0;
    private int isLeft = 0;

    private float timer = 0f;

    private Transform mTrans;

    private Vector3 _oldThisPos;
    private bool m_IsSingleFinger = true; //判断是否单指操作   
    private bool isDraging = false;

    private float _curSmoothTime;
    private bool _underInertia = false;
    private float _smoothTime = 2f;

    private Vector3 _velocity = Vector3.zero;

    private bool _canTouchMove = true;

    public bool CanTouchMove
    {
        get { return _canTouchMove; }
        set { _canTouchMove = value; }
    }

    void Awake()
    {
        Input.multiTouchEnabled = true;
        mTrans = transform;
    }

    void Update()
    {
        // An isDraging flag set by the previous frame's drag is consumed here, so CloseQuestFinger
        // is called once per dragged frame, even when touch movement is switched off.
        if (isDraging)
        {
            if (AjustQuest.Instance != null)
            {
                AjustQuest.Instance.CloseQuestFinger();
            }
            isDraging = false;
        }
		if (!_canTouchMove) {
			return;
		}
        // With zero touches or several, the UI raycast is made at the screen origin.
        Vector3 touchPos = Vector3.zero;
        if (Input.touchCount == 1)
        {
            touchPos = Input.touches[0].position;
        }

        if (UICamera.Raycast(touchPos))
        {
            // Positions are resynced here so that a drag continuing off the UI starts from this
            // point instead of jumping.
            if (Input.touchCount == 1)
            {
                mTouchPos = Input.touches[0].position;
                mLastTouchPos = mTouchPos;
            }
            return;
        }

        if (Input.touchCount <= 0)
            return;

        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began || !m_IsSingleFinger)
            {
                mTouchPos = Input.touches[0].position;
                mLastTouchPos = mTouchPos;
                isDraging = false;
                _underInertia = false;
                timer = 0f;
            }

            if (Input.touches[0].phase == TouchPhase.Moved)
            {
                mTouchPos = Input.touches[0].position;

                // timer is reset on Began, so the first Moved frame gives 0.01, which is not above
                // offsetTime, and is skipped. Movement starts from the second Moved frame.
                timer += offsetTime;

                if (timer > offsetTime)
                {
                    // The delta is the last screen position minus the current one, times
                    // offsetAmount: a 50-pixel swipe to the left gives dtPos.x = 50 × 0.1 = 5
                    // world units.
                    Vector3 dtPos = (Vector3)(mLastTouchPos - mTouchPos);
                    float dis = Vector3.Distance(mLastTouchPos ,mTouchPos);
                    if (dtPos.x != 0 || dtPos.y != 0)
                    {
                        isDraging = true;
                        _underInertia = false;
                        dtPos = mTrans.InverseTransformDirection(dtPos);
                        dtPos = mTrans.TransformDirection(dtPos);
                        dtPos *= offsetAmount;
                    }

                    Vector3 newPos = mTrans.position;
                    if (IsCityCamera)
                    {
                        newPos.x += dtPos.x;
                        newPos.x = Mathf.Clamp(newPos.x, LeftPoint, RightPoint);
                        newPos.y = mTrans.position.y;
                        newPos.z += dtPos.y;
                        newPos.z = Mathf.Clamp(newPos.z, BotttomPoint, TopPoint);
                    }
                    else
                    {
                        // Here the delta is subtracted, so this camera moves in the opposite sense
                        // to the city camera.
                        newPos.x -= dtPos.x;
                        newPos.x = Mathf.Clamp(newPos.x, LeftPoint, RightPoint);
                        newPos.y -= dtPos.y;
                        newPos.z = mTrans.position.z;
                        newPos.y = Mathf.Clamp(newPos.y, BotttomPoint, TopPoint);
                    }

                    // 记录位移速度;
                    _velocity = newPos - mTrans.position;
                    mTrans.position = newPos;
                    mLastTouchPos = mTouchPos;
                    m_IsSingleFinger = true;
                }
            }
        }
        else if (Input.touchCount > 1) //双指操作  
        {
            // 双指滑动关闭，没有缩放需求
        }
    }
    void LateUpdate()
    {
        //惯性
        if (_underInertia && _curSmoothTime <= _smoothTime)
        {
            // A zero velocity returns here, which also skips the event call at the end of the
            // method for that frame.
            if (_velocity.magnitude <= 0)
            {
                return;
            }
            mTrans.position += _velocity;
            Vector3 newPos = mTrans.position;
            newPos.x = Mathf.Clamp(newPos.x, LeftPoint, RightPoint);
            if (IsCityCamera)
            {
                newPos.z = Mathf.Clamp(newPos.z, BotttomPoint, TopPoint);
                if (!m_IsSingleFinger)
                {
                    // When m_IsSingleFinger is false, the height axis is pinned to distance
                    // clamped to the zoom range; the default 40 lies inside 20..50 and stays 40.
                    newPos.y = Mathf.Clamp(distance, minDistance, maxDistance);
                }
            }
            else
            {
                newPos.y = Mathf.Clamp(newPos.y, BotttomPoint, TopPoint);
                if (!m_IsSingleFinger)
                {
                    newPos.z = Mathf.Clamp(distance, minDistance, maxDistance);
                }
            }
            mTrans.position = newPos;

            // The lerp factor is the elapsed glide time. It is 0 on the first frame, so the full
            // velocity is applied once, and it grows each frame until at 1 the velocity becomes
            // zero. After 2 seconds, the else branch re-arms with time 0.
            _velocity = Vector3.Lerp(_velocity, Vector3.zero, _curSmoothTime);

            _curSmoothTime += Time.smoothDeltaTime;

        }
        else
        {
            // A frame in which Update dragged clears _underInertia, so this branch restarts the
            // glide timer and the glide runs on later frames without movement.
            _underInertia = true;
            _curSmoothTime = 0;
        }

        if (!IsCityCamera)
        {
            if (onMoveScaleEvt != null)
            {
                onMoveScaleEvt();
            }
        }
    }

    public void SetPos(Vector3 localPos)
    {
        // A zero vector leaves the position unchanged, since mTrans is this same transform. mTrans
        // is only set once Awake has run.
        if (localPos != Vector3.zero)
        {
            mTrans.localPosition = localPos;
        }
        else
        {
            gameObject.transform.localPosition = mTrans.localPosition;
        }        
    }
}
