/*
 * Moves this object against its target's movement. After a 0.2-second delay, LateUpdate compares
 * the target's position with the last one recorded and shifts this object's x by -dx·_OffestSpeedX
 * and its z by -dy·_OffestSpeedZ, leaving y alone. It then notifies _MoveCallTarget by
 * SendMessage. Start records the starting positions once, and UpdatePosByTarget calls Start itself
 * if it runs first.
 */
using UnityEngine;

/// <summary>
/// 更新世界坐标
/// 会更跟随者同步移动跟随目标物体
/// </summary>
public class UpdateWorldPosByTarget : MonoBehaviour
{
	
	#region 成员变量
	/// <summary>
	/// 跟随移动的目标
	/// </summary>
	public Transform _Target;
	/// <summary>
	/// X的偏移
	/// </summary>
    [HideInInspector]
	public float _OffestSpeedX = 1;
    /// <summary>
    /// Y的偏移
    /// </summary>
    [HideInInspector]
    public float _OffestSpeedY= 1;
    /// <summary>
    /// Z的偏移
    /// </summary>
	public float _OffestSpeedZ;
	/// <summary>
	/// 移动后回调的对象
	/// </summary>
	public GameObject _MoveCallTarget;
	/// <summary>
	/// 移动后回调的函数
	/// </summary>
	public string _MoveCallFunction;
	
	/// <summary>
	/// Last target position seen; movement is measured from here.
	/// </summary>
	private Vector3 _OldPos;
	private Vector3 _TargetCurrPos;
	/// <summary>
	/// Accumulated position written to the transform on each move, so changes other code makes to
	/// this transform in between are overwritten.
	/// </summary>
	private Vector3 _MyPos;
	private Vector3 _MyLocalePos;
	private Vector3 _MyLocalePosNew;
	private Transform _Trans;
	#endregion
	 
	#region 初始化
	private static UpdateWorldPosByTarget _Intance;
	/// <summary>
	/// 获取实例化对象
	/// </summary>
	/// <value>The intance.</value>
	public static UpdateWorldPosByTarget Intance
	{
		get
		{
			return _Intance;
		}
	}
	void Awake()
	{
		_Intance = this;
	}
	private bool isStart = false;
	
	// Use this for initialization
	void Start()
	{
		// Guards against a second run when UpdatePosByTarget has already called Start.
		if(isStart)
			return;
		_Trans = this.transform;
		if (_Target != null)
		{
			_OldPos = _Target.position;
		}
		_MyPos = _Trans.position;
		_MyLocalePos = _Trans.localPosition;
		isStart = true;
		// Following starts 0.2 seconds after Start.
		Invoke("BeginUpdate",0.2f);
	}
	private bool beginUpdate = false;
	void BeginUpdate()
	{
		beginUpdate = true;
	}
	// Update is called once per frame
	void LateUpdate()
	{
		// LateUpdate runs after every Update, so target moves made this frame are already visible
		// here.
		if (!beginUpdate)
			return;
		UpdatePosByTarget();
	}
	#endregion


    #region 公共方法
    /// <summary>
    /// 通过Target的移动而移动
    /// </summary>
    public void UpdatePosByTarget()
	{
		if (_Target == null)
		{
			return;
		}
		//判断是否有移动
		if (_OldPos.x == _Target.position.x)
		{
			if (_OldPos.y == _Target.position.y)
			{
				return;
			}
		}
		//获取当前位置
		_TargetCurrPos = _Target.position;
		float moveOffestX = _TargetCurrPos.x - _OldPos.x;
		float moveOffestY = _TargetCurrPos.y - _OldPos.y;
		float moveOffestZ = _TargetCurrPos.z - _OldPos.z;
		// Example: the target moving x from 2 to 5 with _OffestSpeedX 1 moves this object 3 units
		// left; the target moving y up by 1 with _OffestSpeedZ 2 lowers z by 2.
		_MyPos.x -= moveOffestX * _OffestSpeedX;
		_MyPos.z -= moveOffestY * _OffestSpeedZ;
		// When this runs before Start, _OldPos is still zero, and Start then resets _MyPos to the
		// current position, discarding the offsets just computed; the first call only records
		// positions.
		if (!isStart)
		{
			Start();
		}		
		_Trans.position = _MyPos;
		_OldPos = _TargetCurrPos;
		if (_MoveCallTarget != null)
		{
			_MoveCallTarget.SendMessage(_MoveCallFunction,SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion
}
