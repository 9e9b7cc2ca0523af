/*
 * Keeps a scene object aligned with a UI target seen through a different camera. Depending on
 * inspector flags, it either copies the target's x and y directly, or maps the target's position
 * from the target camera's screen into its own camera's world with a speed factor and drags an
 * optional water background along. Another mode pushes the target back inside the target camera's
 * view through UIDragPinchObject. Each mode runs once in Start and, per its loop flag, every frame
 * in Update, and each can schedule the one-shot UpdateCallBackByTarget 0.1 seconds later.
 */
using UnityEngine;

/// <summary>
/// 更新位置和大小
/// 根据UI的缩放和平移更新晶铸尘寰的大小
/// </summary>
public class UpdatePosScaleByUITarget : MonoBehaviour
{
    public delegate void UpdatedCallBack();
    /// <summary>
    /// One-shot callback: CallBack clears it after invoking it, so it has to be assigned again for
    /// each notification.
    /// </summary>
    public UpdatedCallBack UpdateCallBackByTarget;
	#region 选项
	/// <summary>
	/// 更新和目标一样的大小位置
	/// </summary>
	public Transform _TargetTrans;
	public Camera _TargetCamera;
	public Camera _MySelfCamera;

	public bool _UpdatePosition;
	public bool _UpdateScale;	
	public bool _UpdatePositionLoop;
	public bool _UpdateScaleLoop;
	/// <summary>
	/// Zero turns off collider resizing in UpdateBoxColliderSize.
	/// </summary>
	public float ScaleCollider;
	/// <summary>
	/// 更新和目标相同位置不相同缩放
	/// </summary>
	public bool _UpdatePosSameCamera;
    /// <summary>
    /// Background multipliers, applied together with a fixed 0.01 factor to the already scaled
    /// position.
    /// </summary>
    public float BGMoveSpeedX = 1;
    public float BGMoveSpeedY = 1;
    public float offset = 1.1f;
    /// <summary>
    /// Factor applied to the whole mapped position before it is stored; z is then put back.
    /// </summary>
    public float MoveSpeedOffset = 0.9f;
	public GameObject WaterBG;
	#endregion

	#region 成员变量
	private Camera uiCamere;
	/// <summary>
	/// Captured in Start; UpdateBoxColliderSize rewrites only y, so x and z keep their captured
	/// values.
	/// </summary>
	private Vector3 _BoxColliderSize = Vector3.zero;
    public float CityScaleMin = 0.85f;
    public float CityScaleMax = 0.9f;
    public float MinView = 35.0f;
	public float MaxView = 65.0f;
	private float ScaleOffset;
	private bool canScale;
	#endregion
	#region 初始化
	/// <summary>
	/// Set in Awake, so with several instances the last one to wake is returned.
	/// </summary>
	private static UpdatePosScaleByUITarget _Instance;
	private BoxCollider _BoxCollider;
	void Awake()
	{
		_Instance = this;
	}
	// Use this for initialization
	void Start()
	{
        // With the defaults this is 500 / (0.9 - 0.85), about 10000.
        ScaleOffset = 500.0f / (CityScaleMax - CityScaleMin);
		if(_TargetCamera != null)
		{
			uiCamere = _TargetCamera.GetComponent<Camera>();
		}
		if(OBoxCollider != null)
		{
			_BoxColliderSize = OBoxCollider.size;
		}
		if(_UpdateScale)
		{
			UpdateScaleByTarget();
		}
		if(_UpdatePosition)
		{
			UpdatePosByTarget();
		}
		if(_UpdatePosSameCamera)
		{
			UpdatePosByTargetSameCamera();
		}
	}
	
	// Update is called once per frame
	void Update()
	{		
		// Scale and position modes repeat only when their loop flag is also set; the same-camera
		// mode repeats whenever it is enabled.
		if(_UpdateScale && _UpdateScaleLoop)
		{
			UpdateScaleByTarget();
		}
		if (_UpdatePosition && _UpdatePositionLoop)
		{
			UpdatePosByTarget();
		}
		if(_UpdatePosSameCamera)
		{
			UpdatePosByTargetSameCamera();
		}
	}
	#endregion

	#region 公共方法
	/// <summary>
	/// 获取实例
	/// </summary>
	/// <value>The instance.</value>
	public static UpdatePosScaleByUITarget Instance
	{
		get
		{
			return _Instance;
		}
	}
	/// <summary>
	/// 更新和目标一样的位置，不同的缩放
	/// </summary>
	public void UpdatePosByTargetSameCamera()
	{
		if (_TargetTrans == null)
			return;
		Vector3 target = _TargetTrans.position;
		if (this.transform.position.x != target.x || this.transform.position.y != target.y)
		{
			// Only x and y follow the target; z stays at this object's depth.
			target.z = this.transform.position.z;
			target.x = target.x;
			target.y = target.y;
			this.transform.position = target;
			Invoke("CallBack", 0.1f);
		} 
	}
	/// <summary>
	/// 根据提供的目标更新位置(基于UI的移动而移动)
	/// </summary>
	public void UpdatePosByTarget()
	{
		Vector3 targetPos = GetTargetPosition();
		if (this.transform.position.x != targetPos.x || this.transform.position.y != targetPos.y)
		{
            // The stored position is the scaled one, so the next comparison against the unscaled
            // mapped point usually differs again and the move is reapplied each frame.
            targetPos *= MoveSpeedOffset;
			targetPos.z = this.transform.position.z;
			this.transform.position = targetPos;
            if(WaterBG != null)
            {
                // Example: a mapped x of 100 becomes 90 after a 0.9 offset, and with BGMoveSpeedX
                // 1 the background x becomes 0.9; the background takes this object's z.
                Vector3 bgV = targetPos;
                bgV.x = targetPos.x * BGMoveSpeedX * 0.01f;
                bgV.y = targetPos.y * BGMoveSpeedY * 0.01f;
                WaterBG.transform.position = bgV;
            }
		}
		// Unlike the other modes, the callback is scheduled even when nothing moved.
		Invoke("CallBack", 0.1f);
	}

	/// <summary>
	/// Example: with fieldOfView 60, aspect 16/9 and distance 10, the half-width is
	/// tan(30°)·1.78·10, about 10.3, around the camera's x.
	/// </summary>
	public float GetValidPosX(Vector3 newVector)
	{
		if (_MySelfCamera == null||OBoxCollider == null)
		{
			return newVector.x;
		}
		// fieldOfView is the vertical angle in degrees; half of it in radians, times the aspect,
		// gives the half-width per unit of distance.
		float size = Mathf.Tan(_MySelfCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) * _MySelfCamera.aspect;
		float distance = Mathf.Abs(_MySelfCamera.transform.position.z - transform.position.z);
		float _width = size * distance;
		float rightTop_x = _MySelfCamera.transform.position.x + _width;
		float leftBottom_x = _MySelfCamera.transform.position.x - _width;
		float pos_x = newVector.x + OBoxCollider.center.x;
		float cityRightTop_x = pos_x + OBoxCollider.size.x / 2 * transform.localScale.x;
		float cityLeftBottom_x = pos_x - OBoxCollider.size.x / 2 * transform.localScale.x;				
		// If the collider's left edge does not reach at least 1 unit left of the view's left edge,
		// the returned x puts the two edges together. The left check runs first, so it wins when
		// both edges fail.
		if (leftBottom_x < cityLeftBottom_x+1.0f)
		{
			return leftBottom_x + OBoxCollider.size.x / 2 * transform.localScale.x - OBoxCollider.center.x;
		}
		if (rightTop_x > cityRightTop_x-1.0f)
		{
			return rightTop_x - OBoxCollider.size.x / 2 * transform.localScale.x - OBoxCollider.center.x;
		}
		return newVector.x;
	}
	public float GetValidPosY(Vector3 newVector)
	{		
		if (_MySelfCamera == null||OBoxCollider == null)
		{
			return newVector.y;
		}
		// fieldOfView is the vertical angle in degrees; half of it in radians gives the
		// half-height per unit of distance.
		float size = Mathf.Tan(_MySelfCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float distance = Mathf.Abs(_MySelfCamera.transform.position.z - transform.position.z);
		float _width = size * distance;
		float rightTop_y = _MySelfCamera.transform.position.y + _width;
		float leftBottom_y = _MySelfCamera.transform.position.y - _width;
		float pos_y = newVector.y + OBoxCollider.center.y;
		float cityRightTop_y = pos_y + OBoxCollider.size.y / 2 * transform.localScale.y;
		float cityLeftBottom_y = pos_y - OBoxCollider.size.y / 2 * transform.localScale.y;
        // Same rule vertically: the half-height comes from tan(fieldOfView/2) alone, and the
        // bottom check wins when both edges fail.
        if (leftBottom_y < cityLeftBottom_y + 1.0f)
		{
			return leftBottom_y + OBoxCollider.size.y / 2 * transform.localScale.y - OBoxCollider.center.y;
		}
        if (rightTop_y > cityRightTop_y - 1.0f)
		{
			return rightTop_y - OBoxCollider.size.y / 2 * transform.localScale.y - OBoxCollider.center.y;
		}
		return newVector.y;
	}
	/// <summary>
	/// 根据提供的目标更新缩放(基于UI的缩放而缩放)
	/// </summary>
	public void UpdateScaleByTarget()
	{
		// The scale check only triggers the work. This object's own scale is not changed; instead
		// the target is moved back inside the target camera's viewport.
		Vector3 currLocalTargetScale = GetTargetLocalScale();
		if (transform.localScale.x != currLocalTargetScale.x || transform.localScale.y != currLocalTargetScale.y)
		{
			// The viewport rect is converted to pixels, then to world space at z 0.
			Vector3 min = new Vector3(_TargetCamera.rect.xMin * Screen.width, _TargetCamera.rect.yMin * Screen.height, 0);
			Vector3 max = new Vector3(_TargetCamera.rect.xMax * Screen.width, _TargetCamera.rect.yMax * Screen.height, 0);
			min = _TargetCamera.ScreenToWorldPoint(min);
			max = _TargetCamera.ScreenToWorldPoint(max);
			// The target needs a Collider; its world bounds give the rect to constrain.
			Vector2 ss = new Vector2(_TargetTrans.gameObject.GetComponent<Collider>().bounds.min.x, _TargetTrans.gameObject.GetComponent<Collider>().bounds.min.y);
			Vector2 ms = new Vector2(_TargetTrans.gameObject.GetComponent<Collider>().bounds.max.x, _TargetTrans.gameObject.GetComponent<Collider>().bounds.max.y);
			Vector3 inV = NGUIMath.ConstrainRect(ss, ms, min, max);
			// The target needs a UIDragPinchObject, which applies the correcting offset from
			// NGUIMath.ConstrainRect.
			_TargetTrans.GetComponent<UIDragPinchObject>().Move(inV,_TargetTrans);
			Invoke("CallBack", 0.1f);
		}
	}
	/// <summary>
	/// Several Invoke calls can be pending at once; the first runs and clears the callback, and
	/// later ones find it null.
	/// </summary>
	void CallBack()
	{
		//测试运维GM用
		if (UpdateCallBackByTarget != null)
		{
			UpdateCallBackByTarget();
			UpdateCallBackByTarget = null;
		}
	}
	#endregion
	#region 私有方法
	/// <summary>
	/// 获取目标大小
	/// </summary>
	/// <returns>The local scale.</returns>
	public Vector3 GetTargetLocalScale()
	{
		if (_TargetTrans != null)
		{
			return _TargetTrans.localScale;
		}
		// Without a target the identity scale is returned.
		return new Vector3(1.0f, 1.0f, 1.0f);
	}
	/// <summary>
	/// 获取目标坐标
	/// </summary>
	/// <returns>The position.</returns>
	public Vector3 GetTargetPosition()
	{
		if (_TargetTrans == null || _TargetCamera == null || _MySelfCamera == null)
		{
			return new Vector3(0, 0, 0);
		}
		// The screen point's z is the depth from the target camera, and ScreenToWorldPoint reuses
		// it as the distance in front of this object's camera.
		Vector3 targetPos = _TargetCamera.WorldToScreenPoint(_TargetTrans.position);
		targetPos = _MySelfCamera.ScreenToWorldPoint(targetPos);
		return targetPos;
	}
	
	private BoxCollider OBoxCollider
	{
		get
		{
			// Unity's null comparison also treats a destroyed collider as null, so it is looked up
			// again.
			if (_BoxCollider == null)
			{
				_BoxCollider = this.GetComponent<BoxCollider>();
			}
			return _BoxCollider;
		}
	}
	void UpdateBoxColliderSize(float currentScale)
	{
		if (ScaleCollider == 0 || OBoxCollider == null)
		{
			return;
		}
		// Example: ScaleCollider 100 at scale 0.8 gives a y of 512 + 100·0.2 = 532.
		_BoxColliderSize.y = 512 + ScaleCollider * (1.0f - currentScale);		
		OBoxCollider.size = _BoxColliderSize;
	}

    Vector3 screenPos = Vector3.zero;
	#endregion



    private float PointY, Scale,lastPos,currentPos,lastLeft,curLeft;
    private Vector3 bgScale = new Vector3(1, 1, 1);
}
