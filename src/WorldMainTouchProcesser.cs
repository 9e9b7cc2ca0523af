/*
 * Turns a one-finger tap on the world view into a click on the world object under it, and ignores
 * touches that land on UI. Update sorts touches by phase: Began records the start point, and Ended
 * compares the end point with it. A short move sets _IsPress, so OnClick runs that frame. OnClick
 * casts a ray from the world camera through the touch and hands the hit to a rally mark, a land
 * object or a world-space click handler, in that order. The cameras and the event system are found
 * by name and cached on first use.
 */
using UnityEngine;

using UnityEngine;
using System;
using UnityEngine.EventSystems;


public class WorldMainTouchProcesser : MonoBehaviour {

    public LayerMask EventLayer;

    /// <summary>
    /// Set in Awake, so Instance returns whichever component woke last, and null before any has.
    /// </summary>
    static WorldMainTouchProcesser _instance;
    bool _IsPress = false;
    Camera _Camera;
    Camera _uiCamera;
    EventSystem _eventSystem;

    public static WorldMainTouchProcesser Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Screen positions taken at Began and then at Ended; the distance between them tells a tap
    /// from a drag.
    /// </summary>
    Vector2 mTouchPos = new Vector2();
    Vector2 mLastTouchPos = new Vector2();
    private float timer;
    private float offsetTime = 0.05f;//阈值
    //当点击事件受阻时的射线发射数
    private int ray_num = 2;
    //当检测到阻挡向上发射的射线数
    private int ray_js;

    // Update is called once per frame
    // 非UI按钮 点击 交互
    void Update () {
        // A touch over an EventSystem UI element is left to the UI and never reaches the world.
        if (Input.touchCount > 0 )
        {
          if(MainEventSystem.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }


        Vector3 inputPos = Vector3.zero;
        if (Input.touchCount == 1)
        {
            inputPos = Input.touches[0].position;
        }

        if (UICamera.Raycast(inputPos)) //检测current鼠标指针是否与游戏对象碰撞
        {
            return;
        }

        // A new touch resets the start position and timer, so each tap is measured from its own
        // Began.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            _IsPress = false;
            mLastTouchPos = Input.mousePosition;
            mTouchPos = Input.mousePosition;
            timer = 0;
        }
        else if(Input.touchCount==1&& Input.touches[0].phase == TouchPhase.Moved)
        {
            _IsPress = false;
        }
        else if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Canceled)
        {
            mTouchPos = Input.mousePosition;
            timer += offsetTime;
            if (timer >= offsetTime)
            {
                float distence = Vector2.Distance(mTouchPos, mLastTouchPos);
                mLastTouchPos = mTouchPos;
                // Up to 10 pixels of travel counts as a tap: (100,100) to (106,108) is exactly 10
                // and clicks, while (100,100) to (110,101) is about 10.05 and does not.
                if (distence > 10)
                {
                    _IsPress = false;
                }
                else
                {
                    _IsPress = true;
                }
            }
        }
        else
        {
            // No touch, several touches, a stationary finger or a cancelled touch all clear the
            // press.
            _IsPress = false;
        }

        //逻辑
        if (!_IsPress)
        {
            return;
        }
        OnClick();
		
	}

    void OnClick()
    {
        _IsPress = false;
        // While the guide is unfinished, any world tap hides the quest pointer, even when the UI
        // checks below then stop the click.
        bool Type = UIGuideMgr.gettype();//引导是否结束
        if (!Type)
        {
            AjustQuest.Instance.CloseQuestFinger();//隐藏指针
        }
        Vector3 inputPos = Vector3.zero;
            if (Input.touchCount == 1)
            {
                inputPos = Input.touches[0].position;
            }
            //防止事件穿透
            if (UICamera.Raycast(inputPos)) //检测鼠标指针是否与某个UI对象发生碰撞，是的话反返回true
                {
                    return;
                }

        //专门处理PAD84事件穿透的处理方案
        if (Input.touchCount > 0)//屏幕上最大的接触点数。
        {
            if (MainEventSystem.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }
        //从点射出的射线
        Ray worldRay = WorldCamera.ScreenPointToRay(inputPos);


            int layer = EventLayer.value;
        RaycastHit hit;
        // Only colliders on EventLayer within 10000 units of the world camera can be hit, and the
        // nearest one is taken.
        if (Physics.Raycast(worldRay, out hit, 10000, layer))
        {
            Debug.DrawLine(transform.position, hit.point);
            if (hit.collider != null)
            {
                GameObject obj = hit.collider.gameObject;
                if (obj == null)
                {
                    return;
                }

                //行军队伍名
                WorldRallyMark rallymark = obj.GetComponent<WorldRallyMark>();
                // A rally mark takes the click alone; nothing else on that object is tried.
                if (rallymark != null)
                {
                    rallymark.OnClick();
                    return;
                }

                WorldLandObj wl = obj.transform.GetComponent<WorldLandObj>();
                //找不到的情况
                if (wl == null)
                {
                    //看看父亲有没有
                    wl = NGUITools.FindInParents<WorldLandObj>(obj);
                }
                //找不到的情况
                if (wl == null && obj.transform.parent != null && obj.transform.parent.parent != null)
                {
                    //叔叔有没有
                    wl = obj.transform.parent.parent.GetComponentInChildren<WorldLandObj>();
                }
                // The search widens step by step: the hit object, then its ancestors, then
                // everything under its grandparent, which also reaches siblings and cousins. The
                // first component found is used. An inactive one falls through to a
                // WorldSpaceClick on the hit object itself.
                if (wl != null && wl.gameObject.activeSelf)
                {
                    //走入else请搜索Quad
                    wl.OnClick();
                }
                else
                {
                    WorldSpaceClick wc = obj.GetComponent<WorldSpaceClick>();
                    if (wc != null)
                    {
                        wc.OnClick();
                    }
                }
            }
        }
    }
    public Camera WorldCamera
    {
        get
        {
            if (_Camera == null)
            {
                // This needs an active object named WorldCamera; if GameObject.Find returns null,
                // GetComponent throws.
                _Camera = GameObject.Find("WorldCamera").GetComponent<Camera>();
            }

            return _Camera;
        }
    }

    public Camera UI_Camera
    {
        get
        {
            if (_uiCamera == null)
            {
                _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }

            return _uiCamera;
        }
    }


    public EventSystem MainEventSystem
    {
        get
        {
            if (_eventSystem == null)
            {
                // The search runs only under the UI camera's hierarchy, so the EventSystem has to
                // sit below the UICamera object.
                _eventSystem = UI_Camera.GetComponentInChildren<EventSystem>();
            }

            return _eventSystem;

        }
    }
}
