/*
 * Drives the city background: it exposes itself as a static instance, animates the city camera's
 * orthographic zoom, clamps positions to the bounds of its BoxCollider, keeps a list of building
 * ids that limits which buildings can be clicked, and reads building positions from the
 * ExlField_CitySpaceNew table. ScaleBigger and ScaleSmaller start a countdown of CountDownRange
 * seconds, and Update changes the camera size each frame until it runs out. AddOnClickBuildId,
 * RemoveOnClickBuildId, ResetClickBuildId and ClearOnClickBuildIds change the list and call the
 * drag toggles when it turns non-empty or empty again. JudgeOnclickBuilding and
 * JudgeIfContainBudingID read that list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;
using net_pb;

public class CityMainBackgroupMgr : MonoBehaviour
{
    public static CityMainBackgroupMgr _Instance;
    public CityCameraControl CityCameraControl;
    public Camera CityCamera;

    public CityCameraControl InnerCityCameraControl;
    public Camera InnerCityCamera;

    public Camera UICamera;

    public float _MoveSpeed = 2000;
    private Vector3 centerV3;
    /// <summary>
    /// Building ids that may still be clicked; an empty list means every building is clickable.
    /// </summary>
    private List<int> _CanOnclickBuildIdList = new List<int>();

    private UIDragMove _UIDragMove;
    private UIDragPinchObject _UIDragPinchObject;
    private UIDragScaleCameraView _UIDragScaleCameraView;

    private Camera _UICamera;
    private UpdatePosScaleByUITarget _UpdatePosScaleByUITarget;

    private bool ViewBigger = false;
    private bool IfResetCameraSize = false;

    public float CityRange = 0;
    public float CityWaterRange = 0;
    public float dealyDis = 1f;
    public GameObject CityBackObj;
    public const float guideLaterMoveDis = -5f;
    private float CountDown;
    private float CountDownRange = 0.5f;
    /// <summary>
    /// Resting orthographic size of the city camera, the target that zoom animations grow from or
    /// shrink back to.
    /// </summary>
    private float CityScale = 0;
    private float CityWaterScale = 0;
    private Vector3 CurrentPoaition = new Vector3(0, 0, 0);
    #region 关闭拖拽推出判断的bounds

    float valid_y_Max;
    float valid_y_Min;
    float valid_x_Max;
    float valid_x_Min;
    private BoxCollider bc;

    public float CityScaleAwake
    {
        get
        {
            return CityScale;
        }
    }
    #endregion
    void Awake()
    {
        _Instance = this;
        // Stores the camera's starting size as the resting zoom before any animation changes it.
        CityScale = CityCamera.orthographicSize;
        if (CityCamera != null)
        {
            centerV3 = CityCamera.transform.position + new Vector3(0, 0.8f, 0);
        }
    }

    void OnDisable()
    {
        CountDown = 0;
        StopMove();
    }
    void OnEnable()
    {
        Global.Instance.GamePingWorking = true;
    }

    public void StopMove()
    {
    }

    public UpdatePosScaleByUITarget UpdatePosScaleByUITarget
    {
        get
        {
            if (_UpdatePosScaleByUITarget == null)
            {
                // Looked up by name on first access and cached after that.
                _UpdatePosScaleByUITarget = GameObject.Find("CityGameBackGroup").GetComponent<UpdatePosScaleByUITarget>();
            }
            return _UpdatePosScaleByUITarget;
        }
    }

    /// 获取单例
    /// <summary>
    /// 获取拖拽场景实例
    /// </summary>
    /// <value></value>
    public static CityMainBackgroupMgr Instance
    {
        get
        {
            return _Instance;
        }
    }

    void Update()
    {
        // Trace with CityRange 10 and CountDownRange 0.5: after ScaleSmaller the size grows at 10
        // per second until it reaches CityScale + 5; after ScaleBigger it shrinks at 10 per second
        // toward CityScale.
        if (CountDown>0)
        {
            CountDown -= RealTime.deltaTime;

            if(ViewBigger)
            {
                if (CityCamera.orthographicSize > CityScale)
                {
                    CityCamera.orthographicSize = CityCamera.orthographicSize - (CityRange) * RealTime.deltaTime;
                }
            }
            else 
            {
                if (CityCamera.orthographicSize < CityScale + CountDownRange * CityRange)
                {
                    CityCamera.orthographicSize = CityCamera.orthographicSize + (CityRange) * RealTime.deltaTime;
                }
            }
        }
        else
        {
            // A shrinking step can pass below CityScale, so once the countdown ends the size is
            // snapped to CityScale exactly, once. After ScaleSmaller, ViewBigger is false, so the
            // grown size is kept.
            if (ViewBigger&&IfResetCameraSize)
            {
                if (CityCamera.orthographicSize != CityScale)
                {
                    CityCamera.orthographicSize = CityScale;
                }
                IfResetCameraSize = false;
            }
        }
    }

    /// <summary>
    /// 寻路浏览时，获得changO2S的最大值/最小值,从服务器的地图行数，目前地图是2048 * 2048的   640* 360
    /// </summary>
    /// <param name="from"></param>
    public UnityEngine.Vector3 GetTPTo(UnityEngine.Vector3 from)
    {
        float floatX = from.x;
        float floatY = from.y;
        bc = this.GetComponent<BoxCollider>();

        int ScreenUIWidth = 640;
        // The UI width is fixed at 640 and the height follows the screen's aspect ratio, so a
        // 1920x1080 screen gives 640 * 1080 / 1920 = 360.
        float ScreenUIHeight = ScreenUIWidth * (Screen.height / (float)(UnityEngine.Screen.width));

        // Without a collider, the bounds from the last call are used; before any call they are all
        // zero.
        if (bc != null)
        {
            // Each limit is half the scaled collider size, offset by its scaled center and pulled
            // in by half the view. For example, size.y 2000, scale 1, center 0 and height 360 give
            // a y range of -820 to 820.
            valid_y_Max = bc.size.y * this.transform.localScale.y / 2 - bc.center.y * this.transform.localScale.y - ScreenUIHeight / 2f;
            valid_y_Min = -(bc.size.y * this.transform.localScale.y) / 2 - bc.center.y * this.transform.localScale.y + ScreenUIHeight / 2f;

            valid_x_Max = bc.size.x * this.transform.localScale.x / 2 - bc.center.x * this.transform.localScale.y - ScreenUIWidth / 2;
            valid_x_Min = -(bc.size.x * this.transform.localScale.x) / 2 - bc.center.x * this.transform.localScale.y + ScreenUIWidth / 2;
        }
        // The 20-unit margins narrow the range further: with the example above, y ends up clamped
        // to -800 through 820.
        float tempFloatX = Mathf.Clamp(floatX, valid_x_Min, valid_x_Max - 20);//默认扩大的页面右移20
        float tempFloatY = Mathf.Clamp(floatY, valid_y_Min + 20, valid_y_Max);////默认扩大的页面下移20

        return new UnityEngine.Vector3(tempFloatX, tempFloatY, from.z);
    }

    public void AddOnClickBuildId(int buildingId)
    {
        // Ids of zero or below and ids already in the list are ignored, so the drag toggles run
        // only for a newly added id.
        if (buildingId <= 0)
        {
            return;
        }

        if (_CanOnclickBuildIdList == null)
        {
            _CanOnclickBuildIdList = new List<int>();
        }

        if (_CanOnclickBuildIdList.Contains(buildingId))
        {
            return;
        }
        _CanOnclickBuildIdList.Add(buildingId);
        SetDragObjectEnabled(false);
        //直接关闭滑动脚本
        SetDragPinchObjectEnabled(false);
    }
    public void SetDragObjectEnabled(bool enabled)
    {
    }
    public void SetDragPinchObjectEnabled(bool enabled)
    {
    }
    public void RemoveOnClickBuildId(int buildingId)
    {
        if (_CanOnclickBuildIdList == null || buildingId <= 0)
        {
            return;
        }

        if (_CanOnclickBuildIdList.Contains(buildingId))
        {
            _CanOnclickBuildIdList.Remove(buildingId);
        }

        //移除当前的id 列表是空闲
        if (_CanOnclickBuildIdList.Count <= 0)
        {
            SetDragObjectEnabled(true);
            //直接关闭滑动脚本
            SetDragPinchObjectEnabled(true);
        }
    }

    //回复到建筑物创建之前的状态
    public void ResetClickBuildId()
    {
        if (_CanOnclickBuildIdList == null)
        {
            return;
        }
        if (_CanOnclickBuildIdList.Count > 0)
        {
            GameDebug.Log("回复建筑点击默认的状态");
            _CanOnclickBuildIdList.Clear();
            SetDragObjectEnabled(true);
            //直接关闭滑动脚本
            SetDragPinchObjectEnabled(true);
        }
        else
        {
            return;
        }
    }
    //清理点击列表的数量
    public void ClearOnClickBuildIds(int buildingId)
    {
        if (_CanOnclickBuildIdList == null)
        {
            return;
        }
        //修改之前建筑物的size值
        CityBuildingMgr _CityBuildingMgr = null;

        CityMainManager.Instance.BuildingDic.TryGetValue(buildingId, out _CityBuildingMgr);

        // Expects buildingId to be in BuildingDic. It shrinks the size of the first child
        // BoxCollider not named "4StateButton" to a third, and leaves other colliders alone.
        BoxCollider[] colliders = _CityBuildingMgr.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.name != "4StateButton")
            {
                colliders[i].size = colliders[i].size / 3;
                break;
            }
        }

        // Empties the whole list, not just this building's id.
        _CanOnclickBuildIdList.Clear();
        SetDragObjectEnabled(true);
        //直接关闭滑动脚本
        SetDragPinchObjectEnabled(true);
    }


    /// <summary>
    /// 判断点击建筑物时是否可以点击
    /// 默认都可以点击，有建筑物创建时，只有该建筑物可以点击
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public bool JudgeOnclickBuilding(int buildingId)
    {
        // With no restriction every building is clickable; otherwise only listed ids are.
        if (null == _CanOnclickBuildIdList || _CanOnclickBuildIdList.Count <= 0)
        {
            return true;
        }
        return _CanOnclickBuildIdList.Contains(buildingId);
    }

    /// <summary>
    /// 判断是否已经点击到地图中包含的建筑物
    /// 用在 从主界面  --》 二级界面（如航母）--->建筑创建界面,的时候需要拖入状态条
    /// </summary>
    /// <returns></returns>
    public bool JudgeIfContainBudingID()
    {
        if (_CanOnclickBuildIdList == null)
        {
            return false;
        }
        if (_CanOnclickBuildIdList.Count > 0)//如果有建筑物在创建界面，拖入状态条
        {
            return true;
        }
        return false;
    }
    #region  以后都是关于主界面移动的方法

    public Vector3 GetBackgroupPosByBuildingId(int buildingId, out float duration)
    {
        duration = 0.2f;
        // The table value is read as "x,y,z" text. It needs at least three comma-separated parts,
        // and float.Parse reads them with the current culture's number format.
        string[] posParts = ExlField_CitySpaceNew.GetPosByID(buildingId).ToString().Split(',');
        float x = float.Parse(posParts[0]);
        float y = float.Parse(posParts[1]);
        float z = float.Parse(posParts[2]);
        Vector3 _Vector3 = new Vector3(x, y, z);
        return _Vector3;
    }

    public Vector3 GetLocalPos(int type, out float duration)
    {
        //获取标准位置
        Vector3 pos = GetPos(type, out duration);
        return pos;
    }

    private Vector3 GetPos(int type, out float duration)
    {
        // This zero is overwritten by GetBackgroupPosByBuildingId, so callers of GetLocalPos
        // always receive a duration of 0.2.
        duration = 0.0f;
        return GetBackgroupLocalPosByBuildingId(type, out duration);
    }

    /// <summary>
    /// 获得建筑物在背景的位置。并且转换成便于编辑 的数据
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public Vector3 GetBackgroupLocalPosByBuildingId(int buildingId, out float duration)
    {
        Vector3 _Vector3 = GetBackgroupPosByBuildingId(buildingId, out duration);
        _Vector3 = new Vector3(_Vector3.x, _Vector3.y, _Vector3.z);
        return _Vector3;
    }
    #endregion

    public void ScaleBigger()
    {
        CountDown = CountDownRange;
        ViewBigger = true;
        IfResetCameraSize = true;
        // Also returns the background to CurrentPoaition, which starts at the origin.
        this.gameObject.transform.localPosition = CurrentPoaition;
    }

    public void ScaleSmaller()
    {
        // Records the current size as the resting zoom before the camera grows, so Update grows
        // from this size.
        CityScale = CityCamera.orthographicSize;
        CountDown = CountDownRange;
        ViewBigger = false;
        IfResetCameraSize = true;
    }

    public void SetCameraSize()
    {
        CityCamera.orthographicSize = CityScale;
    }

    public void ResetCityBackObjPos()
    {
        if (CityCamera != null)
        {
            // guideLaterMoveDis + 45 puts the camera at local y 40 and keeps its x and z.
            Vector3 CameraPos = new Vector3(CityCamera.transform.localPosition.x, guideLaterMoveDis + 45,
                CityCamera.transform.localPosition.z);
            CityCamera.transform.localPosition = CameraPos;
        }
    }

    public void GuideLaterMove()
    {
        if (CityCamera != null)
        {
            // Tweens the camera for 1 second, starting after a 1-second delay. The from and to
            // positions both sit at local y 40 and use the camera's x and z at the time of the
            // call.
            TweenPosition tp = TweenPosition.Begin(CityCamera.gameObject, 1f, Vector3.zero);
            tp.from = new Vector3(CityCamera.transform.localPosition.x, guideLaterMoveDis + 45,
                CityCamera.transform.localPosition.z);
            tp.to = new Vector3(CityCamera.transform.localPosition.x, guideLaterMoveDis + 45,
                CityCamera.transform.localPosition.z);
            tp.delay = 1f;
        }
    }

}
