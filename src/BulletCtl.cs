/*
 * Moves one projectile through a battle scene and applies its effects. BulletRun reads the
 * bullet's row from the bullet table, sorts the targets by height and collects buffers. It then
 * places the object and calls InitRunType, which picks one of the seven flight patterns handled
 * here and fills the shared path fields (start, peak, unrotated positions, parabola coefficients,
 * scale rate). Update advances that pattern each frame at the battle play speed, and each mover
 * returns whether it is still flying. When a flight ends, EndRun applies buffers and a hit flash
 * to the current target, may spawn follow-up bullets through BulletCreateCtl, and enters
 * EndWaiting; after the wait the object deactivates (or a plane flies back) and NextAttack hands
 * the target's pending changes to BattleSceneCtl. Plane patterns run a state machine over
 * EBulletRunState, while the other curves use EBulletRunDir to mark their rising and falling
 * halves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Phase of the run. Top, ChangeDir, FlyTarget, FlyBack and FlyLanding are states of the plane
/// pattern, and LinearPlaneLineMotion starts in FlyTarget. EndWaiting makes Update only count down
/// _EndWaitTime. None is the state every other pattern keeps until EndRun.
/// </summary>
public enum EBulletRunState
{
    Top,
    ChangeDir,
    FlyTarget,//Fly到目地
    FlyBack,
    FlyLanding,//降落地面
    None,
    EndWaiting,//结束后等待销毁时间
}
/// <summary>
/// Which half of a two-leg path is being flown: Top while heading for the peak or turn point,
/// Bottom after it; in the non-plane patterns the switch to Bottom also sets the scale rate toward
/// _MinScale.
/// </summary>
public enum EBulletRunDir
{
    None,
    Bottom,
    Top,
}

public class BulletCtl : MonoBehaviour {
    public const int _BuffeCountMax = 2;

    #region 组件
    public ResourceMgr _ResourceMgr;
    public Vector3 _EndPos;
    /// <summary>
    /// Left unset, BulletCreateCtrl fills it from the same GameObject; it is used to spawn
    /// follow-up bullets.
    /// </summary>
    public BulletCreateCtl _BulletCreateCtl;
    /// <summary>
    /// Degrees from the bullet table; it sets the plane's climb slope in InitPlaneLineMotion and
    /// the centre of the random angle in GetRandomVectorByTarget.
    /// </summary>
    public float _FlyAngle;
    #endregion

    #region 内部变量
    /// <summary>
    /// Speed actually used for each step; every mover recomputes it from _BulletSpeed, often
    /// reduced by _TopReduceSpeed counted in ten-thousandths, before moving.
    /// </summary>
    private float _CurrBulletSpeed = 200;
    private EBulletRunType _RunType;
    /// <summary>
    /// This frame's mover result, true while still flying; separate from the Working property,
    /// which is the GameObject's active state.
    /// </summary>
    private bool _Working = false;
    /// <summary>
    /// Index into the sorted _TargetList; BulletRun sets -1 so the first GetNextPlayer call returns
    /// element 0.
    /// </summary>
    private int _CurrIndex = 0;
    private PlayerCtl[] _TargetList;
    private PlayerCtl _CurrTarget = null;

    //子弹当前位置(不需要换算子弹角度,因为坐标是从起始点往目标点做无限接近)
    private Vector3 _CurrTargetPos = Vector3.zero;
    /// <summary>
    /// End of the current leg for the broken-line and plane patterns: first the peak or turn point,
    /// then the final point.
    /// </summary>
    private Vector3 _TargetPos = Vector3.zero;
    private Vector3 _CurrPos = Vector3.zero;

    //没有旋转子弹角度前位置
    private Vector3 _CurrPosNoRotation;
    /// <summary>
    /// In the horizontal patterns, the path's end in the unrotated frame, where the whole trip is
    /// laid along the x axis before RotationCurrVector turns it by _Angle about _StartPos; its y is
    /// the level the falling half may not pass.
    /// </summary>
    private Vector3 _TargetPosNoRotation = Vector3.zero;

    /// <summary>
    /// Buffers applied on hit, kept unique by BufferId through AddBuffer and cleared on each
    /// BulletRun.
    /// </summary>
    private List<BufferParams> _BufferList = new List<BufferParams>();
    public int _BulletId;

    private Transform _Trans;

    //抛物线的方程  
    //y=ax²+xx+ (y目标y原始 , x目标x原始
    private float _ParabolaA;
    /// <summary>
    /// _ParabolaA above is the y coefficient of the vertex-form curve in the unrotated frame;
    /// _ParabolaZA is the coefficient of the depth curve used by ParabolaMotion and set in
    /// InitParabolaMotion.
    /// </summary>
    private float _ParabolaZA;

    /// <summary>
    /// +1 or -1 from GetParabolaRandomDir; in the plane pattern a non-negative value inserts the
    /// ChangeDir dip after take-off, a negative one goes straight to the arc toward the target.
    /// </summary>
    private float _ParabolaDir = 1.0f;
    /// <summary>
    /// Vertex of the current curve or peak of a broken line; each Init method sets only the axes it
    /// uses, so the others keep earlier values.
    /// </summary>
    private Vector3 _MaxHeightVector;//最高点的坐标
    /// <summary>
    /// Plane turn point reached after take-off; the plane also flies its return arc back to it and
    /// lands from it.
    /// </summary>
    private Vector3 _FlyChangePos = Vector3.zero;

    /// <summary>
    /// Degrees by which the unrotated horizontal path is turned about _StartPos; leftward trips
    /// take 180 off because their unrotated path already runs toward negative x.
    /// </summary>
    private float _Angle;
    /// <summary>
    /// Rotation pivot and dirX reference in the horizontal patterns, base of depth interpolation in
    /// BrokenLineMotion, and the per-target dive threshold point in LinearPlaneLineMotion.
    /// </summary>
    private Vector3 _StartPos;
    private EBulletRunState _RunState;
    private EBulletRunDir _RunDir;

    private int _NextBulletMinCount;
    private float _NextBulletInterval;
    private string _NextBullets;
    private float _Rotation;
    /// <summary>
    /// Seconds of flight left, read from the table; once below zero Update ends the run with no
    /// hit.
    /// </summary>
    private float _RunTime;
    /// <summary>
    /// Seconds spent in EndWaiting before deactivation or the plane's return.
    /// </summary>
    private float _EndWaitTime;
    private EPlayerPosDir _PosDir;

    /// <summary>
    /// These public defaults are overwritten from the bullet row on every BulletRun, and _TopHeight
    /// is rewritten again mid-flight by the plane pattern.
    /// </summary>
    public float _TopHeight = 3000;
    public float _TopReduceSpeed = 6000;
    public float _BulletSpeed = 200;
    public float _StopRadiusByTarget = 100;
    /// <summary>
    /// False from BulletRun until the first Update that runs a mover, which shows the resource
    /// items and starts particles once.
    /// </summary>
    private bool _ResItemDisplay;

    /// <summary>
    /// Fixed local Euler pose applied every frame in LinearPlaneLineMotion.
    /// </summary>
    private Vector3 _VRotation = Vector3.zero;
    /// <summary>
    /// Position where the run began; straight shots and the depth curves measure from it, and the
    /// plane lands back on it.
    /// </summary>
    private Vector3 _InitBeginPos = Vector3.zero;
    /// <summary>
    /// Scale change per second, added as deltaTime * _Scale each frame; e.g. (_MaxScale -
    /// _BeginScale) / _ScaleTime = (1.5 - 1) / 0.1 = 5 grows scale by about 0.083 per frame at 60
    /// fps.
    /// </summary>
    private float _Scale = 0.002f;
    /// <summary>
    /// Copied from BulletRun; when false AttackTargetProcess applies no attribute or buffer change.
    /// </summary>
    private bool checkEnd = true;
    /// <summary>
    /// Static, so every bullet shares it; AttackTargetProcess zeroes it before and after applying
    /// the target's changes.
    /// </summary>
    public static int TempBuffID;
    private bool _BeginCreateNext;

    #region 变化变量  
    /// <summary>
    /// Passed to BulletCreateCtl with the follow-up bullets.
    /// </summary>
    private int _NextAttackMode;
    /// <summary>
    /// _BeginScale, _MaxScale, _MinScale and _ScaleTime are read from the table; SetScale rejects
    /// any value outside [_MinScale, _MaxScale].
    /// </summary>
    public float _BeginScale = 1f;
    public float _MaxScale = 1.5f;
    public float _MinScale = 0.5f;
    public float _ScaleTime = 0.1f;
    #endregion

    #endregion

    #region 引擎方法
    // Use this for initialization
    void Start() 
    {
        // Cached transform; BulletRun also fills it when it is called before Start.
        _Trans = transform;
    }
    
    // Update is called once per frame
    void Update()
    {
        // The battle play speed scales every movement, countdown and scale change, so a PlaySpeed
        // of 2 makes flights and waits run twice as fast.
        float deltaTime = Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;

        // While waiting nothing else runs; the early return keeps the movers and the run-time
        // check out of this frame.
        if (_RunState == EBulletRunState.EndWaiting)
        {
            _EndWaitTime -= deltaTime;
            if (_EndWaitTime <= 0)
            {
                // Plane bullets stay active and fly the return arc prepared in
                // PlaneLineMotionFlyTarget; every other type deactivates itself, which also stops
                // Update.
                if (_RunType == EBulletRunType.PlaneLineMotion)
                {
                    //飞机类型的要先随机转向再回去
                    _RunState = EBulletRunState.FlyBack;
                }
                else
                {
                    Working = false;
                }

                //针对多个飞机类型的恢复数据
                if (_RunType != EBulletRunType.LinearPlaneLineMotion)
                {
                    // Skipped for LinearPlaneLineMotion; the other types let the target's pending
                    // changes apply and may start the next attack.
                    NextAttack();
                }
            }
            return;
        }

        // A run that outlasts its table time ends with no hit; EndRun(false) still spawns any
        // follow-up bullets and enters EndWaiting.
        if (_RunTime < 0)
        {
            EndRun(false);
            return;
        }

        //处理
        switch (_RunType)
        {
            case EBulletRunType.LinearMotion:
                _Working = Linearmotion(deltaTime);
                break;

            case EBulletRunType.HorizontalParabolaMotion:
                _Working = HorizontalParabolaMotion(deltaTime);
                break;

            case EBulletRunType.HorizontalBrokenLineMotion:
                _Working = HorizontalBrokenLineMotion(deltaTime);
                break;

            case EBulletRunType.ParabolaMotion:
                _Working = ParabolaMotion(deltaTime);
                break;

            case EBulletRunType.BrokenLineMotion:
                _Working = BrokenLineMotion(deltaTime);
                break;

            case EBulletRunType.PlaneLineMotion:
                _Working = PlaneLineMotion(deltaTime);
                break;

            case EBulletRunType.LinearPlaneLineMotion:
                _Working = LinearPlaneLineMotion(deltaTime);
                break;
        }

        _RunTime -= deltaTime;

        // Resources are hidden in BulletRun and shown here, after the first mover step has moved
        // the bullet from its launch point.
        if (!_ResItemDisplay)
        {
            Resource.SetResAllItemsActive(true);
            Resource.PlayParticle();

            _ResItemDisplay = true;
        }

        // A mover returning true keeps the bullet flying; plane movers return true until landing
        // is complete.
        if (_Working)
        {
            return;
        }

        // Only the landing phase makes PlaneLineMotion return false, and LinearPlaneLineMotion
        // always returns true, so the else branch deactivates a landed plane whose hit was already
        // dealt in PlaneLineMotionFlyTarget.
        if (_RunType != EBulletRunType.PlaneLineMotion 
            && _RunType != EBulletRunType.LinearPlaneLineMotion)
        {
            EndRun();
        }
        else
        {
            Working = false;
        }
    }

    /// <summary>
    /// Falls back to the BulletCreateCtl on the same GameObject and caches it.
    /// </summary>
    private BulletCreateCtl BulletCreateCtrl
    {
        get
        {
            if(_BulletCreateCtl == null)
            {
                _BulletCreateCtl 
                    = GetComponent<BulletCreateCtl>();
            }
            return _BulletCreateCtl;
        }
    }

    /// <summary>
    /// Advances _CurrIndex before reading, returning null for a null or empty list or once the
    /// index is past the end.
    /// </summary>
    private PlayerCtl GetNextPlayer()
    {
        _CurrIndex += 1;

        if(_TargetList == null 
            || _TargetList.Length == 0 
            || _CurrIndex >= _TargetList.Length)
        {
            return null;
        }

        return _TargetList[_CurrIndex];
    }

    /// <summary>
    /// Ends the flight: optionally hits _CurrTarget, spawns follow-ups aimed at _CurrTarget alone,
    /// then enters EndWaiting so Update starts the wait countdown.
    /// </summary>
    private void EndRun(bool isAttack = true)
    {
        if(isAttack)
        {
            Attack(_CurrTarget);
        }

        // An empty value, "0" or "-1" in the NextBullets column means no follow-up bullets.
        if (!string.IsNullOrEmpty(_NextBullets) 
            && _NextBullets != "0" 
            && _NextBullets != "-1")
        {
            BulletCreateCtrl.CreateBullet(
                _PosDir,
                _NextBulletMinCount, 
                _NextBulletInterval, 
                _NextBullets,
                new PlayerCtl[] { _CurrTarget },
                _NextAttackMode,
                false, 0);
        }
        _RunState = EBulletRunState.EndWaiting;
    }

    /// <summary>
    /// Same spawn as in EndRun but aimed at the whole _TargetList; LinearPlaneLineMotion calls it
    /// as it passes a target.
    /// </summary>
    private void CreateNextBullet()
    {
        if (!string.IsNullOrEmpty(_NextBullets) 
            && _NextBullets != "0" 
            && _NextBullets != "-1")
        {
            BulletCreateCtrl.CreateBullet(_PosDir,
                _NextBulletMinCount,
                _NextBulletInterval,
                _NextBullets, _TargetList,
                _NextAttackMode, false, 0);
        }
    }

    /// <summary>
    /// 处理下一次攻击
    /// </summary>
    private void NextAttack()
    {
        // A bullet whose speed is at most 0.1, or that has no target, applies no attribute changes
        // and does not advance the battle.
        if (_BulletSpeed <= 0.1f || _CurrTarget == null)
        {
            return;
        }

        AttackTargetProcess();

        // BeginAttack runs only when BattleSceneCtl.CheckAttackEnd reports true.
        if (BattleSceneCtl.Instance.CheckAttackEnd())
        {
            BattleSceneCtl.Instance.BeginAttack();
        }
    }

    /// <summary>
    /// 处理目标的属性与Buffer变化
    /// </summary>
    private void AttackTargetProcess()
    {
        // Three guards in order: the battle must report this target's attack ended, the target
        // must have a pending attribute change, and the bullet must have been run with checkEnd
        // true.
        if (!BattleSceneCtl.Instance.CheckTargetAttackEnd(_CurrTarget))
        {
            return;
        }

        if (_CurrTarget.CurrFightChange.attChange == null)
        {
            return;
        }

        if (!checkEnd)
        {
            return;
        }

        // Order is attribute change, then removal of old buffers, then new buffers, with
        // TempBuffID reset around the sequence.
        TempBuffID = 0;
        BattleSceneCtl.Instance.SetAttributeValueChange(
            _CurrTarget.CurrFightChange.attChange, _CurrTarget);
        BattleSceneCtl.Instance.ProcessRemoveBufferByPos(
            _CurrTarget, _CurrTarget.CurrFightChange.oldBuffer);
        BattleSceneCtl.Instance.ProcessAddBufferByPos(
            _CurrTarget,
            _CurrTarget.CurrFightChange.newBuffer,
            _CurrTarget.CurrFightChange.attChange);
        TempBuffID = 0;
    }

    /// <summary>
    /// 3D坐标转换为UI坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 Pos3DToUIPos(Vector3 pos)
    {
        // Raises the point by _FightNumHight, projects it to screen space with the 3D camera, then
        // back into the UI camera's world at a depth equal to minus that camera's z, e.g. 10 for a
        // camera at z = -10.
        pos.y += BattleSceneCtl.Instance._FightNumHight;

        Vector3 uiPos = BattleSceneCtl.Instance.Camera3D.WorldToScreenPoint(pos);
        uiPos.z = -BattleSceneCtl.Instance.CameraUI.transform.position.z;
        uiPos = BattleSceneCtl.Instance.CameraUI.ScreenToWorldPoint(uiPos);

        return uiPos;
    }

    /// <summary>
    /// Applies every stored buffer with id 1 or more to player, then flashes the hit; a null player
    /// does nothing.
    /// </summary>
    private void Attack(PlayerCtl player)
    {
        if(player == null)
        {
            return;
        }

        ExlRow line = null;
        BufferParams buffer;

        for (int i = 0; i < _BufferList.Count; ++i)
        {
            buffer = _BufferList[i];

            if(buffer.BufferId < 1)
            {
                continue;
            }

            // Buffers whose table EffectType is "1" get params 2 and 3 replaced by the x and y
            // offset of the aim point from _CurrTarget's position; e.g. aim (105, 240) on a target
            // at (100, 200) gives "5" and "40".
            line = ExlDataMgr.Buffers.GetRowById(buffer.BufferId);

            if(line != null 
                && line.GetRowField(ExlField_Buffers.EffectType)
                    .ToString() == "1")
            {
                //纠正偏移量
                buffer.BufferParams2 = (
                    _CurrTargetPos.x - _CurrTarget.transform.position.x)
                    .ToString();
                buffer.BufferParams3 = (
                    _CurrTargetPos.y - _CurrTarget.transform.position.y)
                    .ToString();
            }

            player.BufferCtrl.AddBuffer(
                buffer.BufferId, 
                buffer.BufferParams1,
                buffer.BufferParams2,
                buffer.BufferParams3);
        }

        // Positions 0 to 3 flash _LeftBottomPlayer[0] and 10 to 13 flash _RightTopPlayer[0]
        // instead of the hit player; any other position flashes the player itself.
        if(player.Pos >= 0 
            && player.Pos <= 3)
        {
            BattleSceneCtl
                .Instance
                ._LeftBottomPlayer[0]
                .HitColor();
        }
        else if(player.Pos >= 10 && player.Pos <= 13)
        {
            BattleSceneCtl
                .Instance
                ._RightTopPlayer[0]
                .HitColor();
        }
        else
        {
            player.HitColor();
        }
    }
    #endregion

    #region 处理子弹飞行方式
    /// <summary>
    /// Straight flight toward the point picked on the target in InitRunType.
    /// </summary>
    private bool Linearmotion(float deltaTime)
    {
        return Linearmotion(deltaTime, _InitBeginPos,
            _CurrTargetPos);
    }

    /// <summary>
    /// Rotates currVect about startVect in the XY plane by angle degrees, counter-clockwise for
    /// positive angles, keeping currVect's z; e.g. pivot (0,0), point (10,0) and 90 degrees give
    /// about (0,10).
    /// </summary>
    private Vector3 RotationCurrVector(Vector3 startVect,
        Vector3 currVect, float angle)
    {
        //Xnew = x*cos(a) - y*sin(a)
        //Ynew = x*sin(a) + y*cos(a) 
        float cos = Mathf.Cos(angle * Mathf.Deg2Rad);
        float sin = Mathf.Sin(angle * Mathf.Deg2Rad);

        Vector3 rotated = currVect;
        rotated.x = startVect.x 
            + (currVect.x - startVect.x) * cos 
            - (currVect.y - startVect.y) * sin;

        rotated.y = startVect.y 
            + (currVect.x - startVect.x) * sin 
            + (currVect.y - startVect.y) * cos;

        return rotated;
    }

    /// <summary>
    /// Vertex form y = A(x - h)² + k with the vertex in _MaxHeightVector; e.g. A = -0.012 and
    /// vertex (500, 3000) give y = 0 at x = 0 and at x = 1000.
    /// </summary>
    private float GetParabolaMotionY(float x)
    {
        //y=ax²+xx+ (y目标y原始 , x目标x原始
        return _ParabolaA * ((x - _MaxHeightVector.x) 
            * (x - _MaxHeightVector.x)) + _MaxHeightVector.y;
    }

    /// <summary>
    /// Depth on a parabola whose variable is the 3D distance travelled from _InitBeginPos rather
    /// than an axis; with a positive _ParabolaZA it is lowest, at _MaxHeightVector.z, where that
    /// distance equals the start-to-vertex distance. At the start point it returns the current
    /// depth unchanged.
    /// </summary>
    private float GetParabolaMotionZ(Vector3 currPos)
    {
        float distance = Vector3.Distance(
            _InitBeginPos, currPos);

        if(distance == 0)
        {
            return currPos.z;
        }

        //注意不能超过目标到原始的距离            
        float halfDis = Vector3.Distance(
            _InitBeginPos, _MaxHeightVector);

        //y=ax²+xx+ (y目标y原始 , x目标x原始
        return _ParabolaZA 
            * ((distance - halfDis) * (distance - halfDis))
            + _MaxHeightVector.z;
    }

    /// <summary>
    /// 水平抛物线运动
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    private bool _OffestX = true;
    /// <summary>
    /// Steps x along the unrotated path, takes y from the parabola, turns the point by _Angle about
    /// _StartPos, then sets and clamps depth; returns false once x sits on the target x and the
    /// unrotated y on the target level. _OffestX, declared above, latches once x passes the target
    /// so later frames keep x pinned.
    /// </summary>
    private bool HorizontalParabolaMotion(float deltaTime)
    {
        // dirX follows the world direction from start to target, which matches the unrotated path
        // because leftward trips are laid out toward negative x.
        float dirX = 1.0f;

        if(_StartPos.x > _CurrTargetPos.x)
        {
            dirX = -1.0f;
        }

        //先处理X坐标是否往目的点移动
        if(_RunDir == EBulletRunDir.Top)
        {
            //减速
            _CurrBulletSpeed = _BulletSpeed 
                * (1.0f - _TopReduceSpeed / 10000.0f);
        }
        else
        {
            _CurrBulletSpeed = _BulletSpeed;
        }

        // On the rising half the speed is _BulletSpeed * (1 - _TopReduceSpeed / 10000), e.g. 200 *
        // (1 - 6000/10000) = 80; a _TopReduceSpeed above 10000 gives a negative speed.
        _CurrPosNoRotation.x += dirX * _CurrBulletSpeed * deltaTime;

        //根据Y轴往上还是往下是否有下坠变化               
        float offestY = _CurrPosNoRotation.y;

        _CurrPosNoRotation.y = GetParabolaMotionY(_CurrPosNoRotation.x);

        offestY = _CurrPosNoRotation.y - offestY; //当前帧下坠数值

        // For a downward-opening curve, which InitHorizontalParabolaMotion builds for a positive
        // _TopHeight, a falling y means the peak is passed: switch to Bottom once, start shrinking
        // toward _MinScale over _ScaleTime, and never drop below the target level. The
        // upward-opening branch mirrors this.
        if (_ParabolaA > 0) //开口向上
        {
            //Y轴改变是向上还是向下探索
            if (offestY > 0 && _RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
                _Scale = (_MinScale - Resource.GetCurrScale()) 
                    / _ScaleTime;
            }

            //结果向下,判断是否达到目标Y轴 
            if (_RunDir == EBulletRunDir.Bottom 
                && _CurrPosNoRotation.y 
                    > _TargetPosNoRotation.y)
            {
                _CurrPosNoRotation.y 
                    = _TargetPosNoRotation.y;
            }
        }
        else
        {
            if (offestY < 0 && _RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
                _Scale = (_MinScale - Resource.GetCurrScale()) 
                    / _ScaleTime;
            }

            if (_RunDir == EBulletRunDir.Bottom 
                && _CurrPosNoRotation.y 
                    < _TargetPosNoRotation.y)
            {
                _CurrPosNoRotation.y 
                    = _TargetPosNoRotation.y;
            }
        }

        _CurrPos = _CurrPosNoRotation;
        _CurrPos = RotationCurrVector(_StartPos, 
            _CurrPosNoRotation, _Angle);

        // Scale moves by _Scale per second; once a step would leave [_MinScale, _MaxScale]
        // SetScale ignores it and the size holds.
        float scale = Resource.GetCurrScale();

        scale += deltaTime * _Scale;
        SetScale(scale);

        // Once the rotated x passes the target x it is pinned there, and _OffestX keeps it pinned
        // on later frames while y finishes its descent.
        if ((dirX >= 0 && _CurrPos.x > _CurrTargetPos.x) 
            || (dirX < 0 && _CurrPos.x < _CurrTargetPos.x)
            || !_OffestX)
        {
            _CurrPos.x = _CurrTargetPos.x;
            _OffestX = false;
        }

        // Depth takes the FMath.GetZByXY offset from the start for the current XY, then is clamped
        // so it never passes the target depth in the travel direction.
        _CurrPos.z = _InitBeginPos.z + FMath.GetZByXY(
            _InitBeginPos, _CurrTargetPos, _CurrPos);

        SetRotation(_CurrPos);

        int dir = 1;

        if (_CurrTargetPos.z < _InitBeginPos.z)
        {
            dir = -1;
        }

        if ((dir < 0 && _CurrPos.z < _CurrTargetPos.z)
            || (dir > 0 && _CurrPos.z > _CurrTargetPos.z))
        {
            _CurrPos.z = _CurrTargetPos.z;
        }

        _Trans.position = _CurrPos;

        // Both tests use exact equality, which the clamps above make reachable by snapping to the
        // target values.
        if (_CurrPos.x == _CurrTargetPos.x
            && _CurrPosNoRotation.y == _TargetPosNoRotation.y)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves straight toward the aim point in 3D, replaces the depth with the distance-based
    /// parabola, and ends when all three coordinates match the target.
    /// </summary>
    private bool ParabolaMotion(float deltaTime)
    {
        if (_RunDir == EBulletRunDir.Top)
        {
            //减速
            _CurrBulletSpeed = _BulletSpeed 
                * (1.0f - _TopReduceSpeed / 10000.0f);
        }
        else
        {
            _CurrBulletSpeed = _BulletSpeed;
        }

        _CurrPos = LinearmotionRun(deltaTime, 
            _CurrTargetPos);

        // The long cast truncates toward zero at three decimals, e.g. -12.34567 becomes -12.345.
        _CurrPos.z = (long)(GetParabolaMotionZ(
            _CurrPos) * 1000) / 1000.0f;
        // Measured before the clamp below, against the position reached last frame.
        float offestZ = _CurrPos.z - _Trans.position.z;

        //最低点是最高点
        if (_CurrPos.z < _MaxHeightVector.z)
        {
            _CurrPos.z = _MaxHeightVector.z;
        }

        //Z轴改变是向上还是向下探索
        if (offestZ >= 0)
        {
            // A depth that stopped decreasing means the curve has turned: switch to Bottom once
            // and start shrinking.
            if (_RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
                _Scale = (_MinScale 
                    - Resource.GetCurrScale()) / _ScaleTime;
            }

            // On the way back the depth snaps to the target once it is within 0.05 below it or
            // beyond it, or when it stopped changing, so the exact-equality end test can pass.
            if (_RunDir == EBulletRunDir.Bottom)
            {
                if (_CurrTargetPos.z - _CurrPos.z < 0.05f
                    || _Trans.position.z == _CurrPos.z)
                {
                    _CurrPos.z = _CurrTargetPos.z;
                }
            }
        }

        float scale = Resource.GetCurrScale();
        scale += deltaTime * _Scale;

        SetRotation(_CurrPos);
        _Trans.position = _CurrPos;

        if (_CurrPos.x == _CurrTargetPos.x 
            && _CurrPos.y == _CurrTargetPos.y 
            && _CurrPos.z == _CurrTargetPos.z)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Lays the trip along x in an unrotated frame: both points are flattened to the current depth,
    /// D is their XY distance, the vertex is D/2 along the travel direction and _TopHeight up, the
    /// end is D from the start, and A = (y0 - k) / (D/2)². E.g. D = 1000 and _TopHeight = 3000 give
    /// A = -0.012, so the arc returns to the start level at the end. Coincident points return
    /// false, and InitRunType then deactivates the bullet.
    /// </summary>
    private bool InitHorizontalParabolaMotion(
        float parabolaDir, Vector3 currVect, Vector3 targetVect)
    {
        currVect.z = _Trans.position.z;
        targetVect.z = _Trans.position.z;

        float distance = Vector3.Distance(currVect, targetVect);

        if(distance == 0)
        {
            return false;
        }

        //我们以顶部来做目标点去计算轨迹  
        _MaxHeightVector.y = currVect.y 
            + Mathf.Abs(parabolaDir) * _TopHeight;
       
        float offestX = targetVect.x - currVect.x;

        _TargetPosNoRotation = currVect;

        if (offestX > 0)
        {
            _MaxHeightVector.x = currVect.x + distance / 2.0f;
            _TargetPosNoRotation.x += distance; //以左右方向做为距离计算
        }
        else if (offestX < 0)
        {
            _MaxHeightVector.x = currVect.x - distance / 2.0f;
            _TargetPosNoRotation.x -= distance; //以左右方向做为距离计算
        }

        _ParabolaA = (currVect.y - _MaxHeightVector.y) / ((
            (currVect.x - _MaxHeightVector.x)
            * (currVect.x - _MaxHeightVector.x)));

        // _Angle turns the unrotated x axis onto the start-to-target direction; leftward trips
        // take 180 off because their unrotated path already points toward negative x.
        _Angle = FMath.GetAngleXY(currVect, targetVect);

        if (offestX < 0)
        {
            _Angle -= 180;
        }

        // Pivot and unrotated position both start at the real position, so the rotation leaves the
        // first point of the path in place.
        _StartPos = _Trans.position;
        _CurrPosNoRotation = _Trans.position;
        _RunDir = EBulletRunDir.Top;
        _OffestX = true;
        return true;
    }

    /// <summary>
    /// Vertex at the XY midpoint and _TopHeight below the start depth; ZA = _TopHeight / (D²/4)
    /// with D the 3D start-to-target distance, e.g. D = 1000 and _TopHeight = 3000 give 0.012.
    /// Coincident points return false.
    /// </summary>
    private bool InitParabolaMotion(Vector3 currVect, Vector3 targetVect)
    {
        float distance = Vector3.Distance(currVect, targetVect);

        if(distance == 0)
        {
            return false;
        }

        _MaxHeightVector.z = currVect.z - _TopHeight;
        _MaxHeightVector.x = currVect.x 
            + (targetVect.x - currVect.x) / 2.0f;
        _MaxHeightVector.y = currVect.y 
            + (targetVect.y - currVect.y) / 2.0f;

        //要保证 ZA * ((distance /2)的平方 + top
        _ParabolaZA = _TopHeight / (distance * distance / 4.0f);

        _StartPos = _Trans.position;

        _RunDir = EBulletRunDir.Top;
        _OffestX = true;
        return true;
    }

    /// <summary>
    /// Two straight legs in the unrotated frame, first to the peak held in _TargetPos and then to
    /// _TargetPosNoRotation, each point turned by _Angle about _StartPos, with depth set and
    /// clamped as in HorizontalParabolaMotion. Here the reduced speed applies on the second leg.
    /// </summary>
    private bool HorizontalBrokenLineMotion(float deltaTime)
    {
        float dis = Vector3.Distance(_CurrPosNoRotation, _TargetPos);

        if(dis == 0)
        {
            return false;
        }

        if (_RunDir == EBulletRunDir.Bottom)
        {
            //减速
            _CurrBulletSpeed = _BulletSpeed 
                * (1.0f - _TopReduceSpeed / 10000.0f);
        }
        else
        {
            _CurrBulletSpeed = _BulletSpeed;
        }

        // Step length this frame; x and y move along the unit direction to _TargetPos and each
        // axis snaps to the target once it would overshoot.
        float speed = _CurrBulletSpeed * deltaTime;

        float offestX = _TargetPos.x - _CurrPosNoRotation.x;
        float offestY = _TargetPos.y - _CurrPosNoRotation.y;

        _CurrPosNoRotation.x += (_TargetPos.x 
            - _CurrPosNoRotation.x) / dis * speed;
        _CurrPosNoRotation.y += (_TargetPos.y
            - _CurrPosNoRotation.y) / dis * speed;

        //认为已经接近目标点
        if((offestX >= 0 && _CurrPosNoRotation.x > _TargetPos.x)
            || (offestX < 0 && _CurrPosNoRotation.x < _TargetPos.x))
        {
            _CurrPosNoRotation.x = _TargetPos.x;
        }

        if ((offestY >= 0 && _CurrPosNoRotation.y > _TargetPos.y)
            || (offestY < 0 && _CurrPosNoRotation.y < _TargetPos.y))
        {
            _CurrPosNoRotation.y = _TargetPos.y;
        }

        _CurrPos = RotationCurrVector(_StartPos, _CurrPosNoRotation, _Angle);

        SetRotation(_CurrPos);

        float scale = Resource.GetCurrScale();
        scale += deltaTime * _Scale;

        SetScale(scale);

        _CurrPos.z = _InitBeginPos.z + FMath.GetZByXY(
            _InitBeginPos, _TargetPos, _CurrPos);

        int dir = 1;
        if (_TargetPos.z < _InitBeginPos.z)
        {
            dir = -1;
        }

        if ((dir < 0 && _CurrPos.z < _TargetPos.z)
            || (dir > 0 && _CurrPos.z > _TargetPos.z))
        {
            _CurrPos.z = _TargetPos.z;
        }

        _Trans.position = _CurrPos;

        // Reaching the peak swaps in the final unrotated point and starts shrinking; reaching the
        // final point ends the flight.
        if (_CurrPosNoRotation.x == _TargetPos.x
            && _CurrPosNoRotation.y == _TargetPos.y)
        {
            if(_RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
                _TargetPos = _TargetPosNoRotation;
                _Scale = (_MinScale - Resource.GetCurrScale()) 
                    / _ScaleTime;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Peak is _TopHeight across and _TopHeight up from the start in the unrotated frame, a
    /// 45-degree climb, e.g. start (0,0) heading right with _TopHeight 300 gives (300,300); the end
    /// lies the full 3D distance along x. Only x and y of _MaxHeightVector are set here.
    /// </summary>
    private bool InitHorizontalBrokenLineMotion(Vector3 currVect, Vector3 targetVect)
    {
        float distance = Vector3.Distance(currVect, targetVect);

        if(distance == 0)
        {
            return false;
        }

        //我们以顶部来做目标点去计算轨迹  
        _MaxHeightVector.y = currVect.y + _TopHeight;

        float offsetX = targetVect.x - currVect.x;

        _TargetPosNoRotation = currVect;

        if (offsetX > 0)
        {
            _MaxHeightVector.x = currVect.x + _TopHeight;
            _TargetPosNoRotation.x += distance; //以左右方向做为距离计算
        }
        else if (offsetX < 0)
        {
            _MaxHeightVector.x = currVect.x - _TopHeight;
            _TargetPosNoRotation.x -= distance; //以左右方向做为距离计算
        }

        _Angle = FMath.GetAngleXY(currVect, targetVect);

        if (offsetX < 0)
        {
            _Angle -= 180;
        }

        _StartPos = _Trans.position;
        _CurrPosNoRotation = _Trans.position;
        _RunDir = EBulletRunDir.Top;
        _TargetPos = _MaxHeightVector;
        return true;
    }

    /// <summary>
    /// Straight 3D legs, first to the peak at reduced speed, then to the aim point at full speed;
    /// depth comes from FMath.GetZByXY relative to _StartPos and is clamped per leg, and the bullet
    /// faces the end of the current leg.
    /// </summary>
    private bool BrokenLineMotion(float deltaTime)
    {
        if (_RunDir == EBulletRunDir.Top)
        {
            //减速
            _CurrBulletSpeed = _BulletSpeed 
                * (1.0f - _TopReduceSpeed / 10000.0f);
        }
        else
        {
            _CurrBulletSpeed = _BulletSpeed;
        }

        _CurrPos = LinearmotionRun(deltaTime, _TargetPos);

        float scale = Resource.GetCurrScale();
        scale += deltaTime * _Scale;

        SetScale(scale);

        float dir = 1;
        if (_RunDir == EBulletRunDir.Top)
        {
            dir = -1;
        }

        _CurrPos.z = _StartPos.z + FMath.GetZByXY(
            _StartPos,  _TargetPos, _CurrPos);
        if ((_RunDir == EBulletRunDir.Top 
            && _CurrPos.z < _TargetPos.z)
            || (_RunDir == EBulletRunDir.Bottom 
                && _CurrPos.z > _TargetPos.z))
        {
            _CurrPos.z = _TargetPos.z;
        }

        SetRotation(_TargetPos);
        _Trans.position = _CurrPos;

        if (_CurrPos.x == _TargetPos.x
            && _CurrPos.y == _TargetPos.y)
        {
            // At the peak: switch to Bottom, aim at _CurrTargetPos, start shrinking, and move
            // _StartPos to the peak so depth interpolation restarts from there.
            if (_RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
                _TargetPos = _CurrTargetPos;
                _Scale = (_MinScale - Resource.GetCurrScale()) 
                    / _ScaleTime;
                _StartPos = _CurrPos;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Peak a quarter of the way in XY and _TopHeight below the start depth, e.g. start (0,0,0),
    /// target (400,200,0) and _TopHeight 3000 give (100,50,-3000). Sets the growth rate and always
    /// returns true.
    /// </summary>
    private bool InitBrokenLineMotion(Vector3 currVect, Vector3 targetVect)
    {
        //我们以顶部来做目标点去计算轨迹  
        _MaxHeightVector.z = currVect.z - _TopHeight;
        _MaxHeightVector.x = currVect.x 
            + (targetVect.x - currVect.x) / 4.0f;
        _MaxHeightVector.y = currVect.y 
            + (targetVect.y - currVect.y) / 4.0f;
        _StartPos = _Trans.position;
        _RunDir = EBulletRunDir.Top;
        _TargetPos = _MaxHeightVector;
        _Scale = (_MaxScale - _BeginScale) / _ScaleTime; 
        return true;
    }

    /// <summary>
    /// 初始化飞机起飞轨迹
    /// </summary>
    /// <param name="currVect"></param>
    /// <param name="targetVect"></param>
    /// <returns></returns>
    private bool InitPlaneLineMotion(Vector3 currVect, Vector3 targetVect)
    {
        // Horizontal run needed to climb _TopHeight at _FlyAngle is _TopHeight / tan(angle), e.g.
        // 3000 at 45 degrees gives 3000; an angle of 0 keeps offsetX at 0 and the climb is
        // vertical.
        float offsetX = 0;

        if (_FlyAngle != 0)
        {
            offsetX = _TopHeight / Mathf.Tan(_FlyAngle * Mathf.Deg2Rad);
        }

        //起飞后转向点
        _FlyChangePos.y = currVect.y + _TopHeight;

        // The turn point lies _TopHeight above the start, shifted right when the target is higher
        // and left when it is lower; with equal heights its x keeps its earlier value.
        float offsetY = targetVect.y - currVect.y;

        if (offsetY > 0)
        {
            _FlyChangePos.x = currVect.x + offsetX;
            SetRotation(new Vector3(0, 180, 0));
        }
        else if (offsetY < 0)
        {
            _FlyChangePos.x = currVect.x - offsetX;
            SetRotation(new Vector3(0, 90, 0));
        }

        _TargetPosNoRotation = targetVect;
        _StartPos = _Trans.position;
        _CurrPosNoRotation = _Trans.position;
        // The plane pattern starts in state Top and flies to _FlyChangePos first.
        _RunState = EBulletRunState.Top;
        _TargetPos = _FlyChangePos;
        return true;
    }

    /// <summary>
    /// 初始化飞机转向,返回转向目标点
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="currVect"></param>
    /// <param name="targetVect"></param>
    /// <returns></returns>
    private Vector3 InitPlaneChangeDir(float dir, Vector3 currVect, Vector3 targetVect)
    {
        // Picks a point 20 to 39 percent of the way along the straight line to the target, e.g.
        // from (0,0) to (1000,500) with 30 percent gives (300,150), prepares a dipping arc to it
        // and returns it. Coincident points return the target, and equal x returns the start
        // without setting up an arc.
        float distance = Vector3.Distance(currVect, targetVect);

        if (distance == 0)
        {
            return targetVect;
        }

        float percent = UnityEngine.Random.Range(20, 40);
        float offsetX = targetVect.x - currVect.x;
        float moveX = offsetX * percent / 100.0f;

        Vector3 changePos = currVect;

        if (offsetX == 0)
        {
            return changePos;
        }

        if (offsetX > 0)
        {
            changePos.x += moveX;
        }
        else
        {
            changePos.x += moveX;
        }

        changePos.y += (targetVect.y - currVect.y) * moveX / offsetX;

        InitPlaneChangeDirParabola(dir, currVect, changePos);
        return changePos;
    }

    /// <summary>
    /// _TopHeight becomes 1000 to 3900 in steps of 100, and the vertex sits that many
    /// ten-thousandths of the distance away in y: below the start when _ParabolaDir is
    /// non-negative, giving an upward-opening dip, above otherwise. E.g. distance 500 and
    /// _TopHeight 2000 put the vertex 100 lower, so A = 100 / 250² = 0.0016. The rest matches
    /// InitHorizontalParabolaMotion.
    /// </summary>
    private bool InitPlaneChangeDirParabola(float dir, Vector3 currVect, Vector3 targetVect)
    {
        float distance = Vector3.Distance(currVect, targetVect);

        if (distance == 0)
        {
            return false;
        }

        _TopHeight = UnityEngine.Random.Range(10, 40) * 100;

        float height = distance * _TopHeight / 10000.0f;

        if (_ParabolaDir >= 0)
        {
            _MaxHeightVector.y = currVect.y - height;
        }
        else
        {
            _MaxHeightVector.y = currVect.y + height;
        }

        float offsetX = targetVect.x - currVect.x;

        _TargetPosNoRotation = currVect;

        if (offsetX > 0)
        {
            _MaxHeightVector.x = currVect.x + distance / 2.0f;
            _TargetPosNoRotation.x += distance; //以左右方向做为距离计算
        }
        else if (offsetX < 0)
        {
            _MaxHeightVector.x = currVect.x - distance / 2.0f;
            _TargetPosNoRotation.x -= distance; //以左右方向做为距离计算
        }

        _ParabolaA = (currVect.y - _MaxHeightVector.y) / (
            (currVect.x - _MaxHeightVector.x)
            * (currVect.x - _MaxHeightVector.x));

        _Angle = FMath.GetAngleXY(currVect, targetVect);

        if (offsetX < 0)
        {
            _Angle -= 180;
        }

        _StartPos = _Trans.position;
        _CurrPosNoRotation = _Trans.position;
        _OffestX = true;
        _RunDir = EBulletRunDir.Top;
        return true;
    }

    /// <summary>
    /// 往目标点直线移动一帧
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    private Vector3 LinearmotionRun(float deltaTime, Vector3 target)
    {
        // Starts from the transform's position, moves speed * deltaTime along the unit direction
        // and snaps each axis that would overshoot; e.g. from (0,0,0) to (30,40,0) at 200 units/s
        // and 0.05 s the step is 10, giving (6,8,0). The last short step lands exactly on the
        // target, which callers test with equality.
        _CurrPos = _Trans.position;

        float distance = Vector3.Distance(_CurrPos, target);

        if (distance == 0)
        {
            return _CurrPos;
        }

        float speed = _CurrBulletSpeed * deltaTime;

        _CurrPos.x += (target.x - _CurrPos.x) / distance * speed;
        _CurrPos.y += (target.y - _CurrPos.y) / distance * speed;
        _CurrPos.z += (target.z - _CurrPos.z) / distance * speed;

        // Overshoot is judged per axis against the direction before the step.
        float offsetX = target.x - _Trans.position.x;
        float offsetY = target.y - _Trans.position.y;
        float offsetZ = target.z - _Trans.position.z;

        //认为已经接近目标点
        if ((offsetX >= 0 && _CurrPos.x > target.x)
            || (offsetX < 0 && _CurrPos.x < target.x))
        {
            _CurrPos.x = target.x;
        }

        if ((offsetY >= 0 && _CurrPos.y > target.y)
            || (offsetY < 0 && _CurrPos.y < target.y))
        {
            _CurrPos.y = target.y;
        }

        if ((offsetZ >= 0 && _CurrPos.z > target.z)
            || (offsetZ < 0 && _CurrPos.z < target.z))
        {
            _CurrPos.z = target.z;
        }

        return _CurrPos;
    }

    /// <summary>
    /// Straight flight at full speed; faces the target except in the plane's Top and FlyLanding
    /// states, which set their own pose. Returns false on arrival.
    /// </summary>
    private bool Linearmotion(float deltaTime, Vector3 startPos, Vector3 target)
    {
        if (_RunState != EBulletRunState.Top
            && _RunState != EBulletRunState.FlyLanding)
        {
            SetRotation(target);
        }

        _CurrBulletSpeed = _BulletSpeed;

        _CurrPos = LinearmotionRun(deltaTime, target);
        _Trans.position = _CurrPos;

        if (_CurrPos.x == target.x
            && _CurrPos.y == target.y
            && _CurrPos.z == target.z)
        {
            return false;
        }

        return true;
    }
    #endregion

    #region 飞机飞行方式
    /// <summary>
    /// 转头
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    private bool PlaneLineMotionTop(float deltaTime)
    {
        _CurrBulletSpeed = _BulletSpeed 
            * (1.0f - (_TopReduceSpeed + _TopReduceSpeed)
                / 10000.0f); //减速

        float scale = Resource.GetCurrScale();
        scale += deltaTime * _Scale;

        SetScale(scale);

        // Climbs straight from the launch point toward _FlyChangePos, growing as it goes.
        bool reault = Linearmotion(deltaTime,
            _InitBeginPos, _FlyChangePos);

        // Fixed local pose during the climb; its y angle becomes 180 while the plane is above its
        // aim point.
        Vector3 vect = new Vector3(310, 339, 338);
        if(_Trans.position.y > _CurrTargetPos.y)
        {
            vect.y = 180;
        }
        SetRotation(vect, true);

        // At the turn point a non-negative _ParabolaDir inserts the ChangeDir dip; otherwise an
        // arc straight to the aim point is set up with a height of 20 to 49 percent of the
        // remaining distance, e.g. 1000 away with 30 gives 300.
        if (!reault)
        {
            if(_ParabolaDir >= 0)
            {
                _TargetPos = InitPlaneChangeDir(
                    -1.0f * _ParabolaDir,
                    _Trans.position, _CurrTargetPos);
                _RunState = EBulletRunState.ChangeDir;
            }
            else
            {
                //注意,这里的_ParabolaDir用于确定部分变化
                //不能做为水平方向变化

                //计算高度
                float distance = Vector3.Distance(
                    _Trans.position, _CurrTargetPos);

                //计算水平方向高度
                _TopHeight = distance * UnityEngine.Random.Range(
                    20, 50) / 100;

                InitHorizontalParabolaMotion(_ParabolaDir, 
                    _Trans.position, _CurrTargetPos);

                _RunState = EBulletRunState.FlyTarget;
            }
        }

        // Always true: the plane keeps flying while its state machine advances.
        return true;
    }

    /// <summary>
    /// 曲线走向
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    private bool PlaneLineMotionParabola(float deltaTime, Vector3 targetPos)
    {
        // Same stepping as HorizontalParabolaMotion without scale or depth changes, ending at
        // targetPos's x and the level in _TargetPosNoRotation set by the last arc setup.
        float dirX = 1.0f;

        if (_StartPos.x > targetPos.x)
        {
            dirX = -1.0f;
        }

        //先处理X坐标是否往目的点移动
        if (_RunDir == EBulletRunDir.Top)
        {
            //减速
            _CurrBulletSpeed = _BulletSpeed 
                * (1.0f - _TopReduceSpeed / 10000.0f);
        }
        else
        {
            _CurrBulletSpeed = _BulletSpeed;
        }

        _CurrPosNoRotation.x += dirX * _CurrBulletSpeed * deltaTime;

        //根据Y轴往上还是往下是否有下坠变化               
        float offestY = _CurrPosNoRotation.y;

        _CurrPosNoRotation.y = GetParabolaMotionY(_CurrPosNoRotation.x);

        offestY = _CurrPosNoRotation.y - offestY; //当前帧下坠数值

        if (_ParabolaA > 0) //开口向上
        {
            //Y轴改变是向上还是向下探索
            if (offestY > 0 && _RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
            }

            //结果向下,判断是否达到目标Y轴 
            if (_RunDir == EBulletRunDir.Bottom 
                && _CurrPosNoRotation.y 
                    > _TargetPosNoRotation.y)
            {
                _CurrPosNoRotation.y = _TargetPosNoRotation.y;
            }
        }
        else
        {
            if (offestY < 0 && _RunDir == EBulletRunDir.Top)
            {
                _RunDir = EBulletRunDir.Bottom;
            }

            if (_RunDir == EBulletRunDir.Bottom 
                && _CurrPosNoRotation.y
                    < _TargetPosNoRotation.y)
            {
                _CurrPosNoRotation.y = _TargetPosNoRotation.y;
            }
        }

        _CurrPos = RotationCurrVector(_StartPos,
            _CurrPosNoRotation, _Angle);

        if ((dirX >= 0 && _CurrPos.x > targetPos.x) 
            || (dirX < 0 && _CurrPos.x < targetPos.x)
            || !_OffestX)
        {
            _CurrPos.x = targetPos.x;
            _OffestX = false;
        }

        SetRotation(_CurrPos);
        _Trans.position = _CurrPos;

        if (_CurrPos.x == targetPos.x
            && _CurrPosNoRotation.y == _TargetPosNoRotation.y)
        {
            return false;
        }

        return true;
    }

    private bool PlaneLineMotionChange(float deltaTime)
    {
        // Flies the dip to the ChangeDir point, then sets up an arc to the aim point whose height
        // is 20 to 49 percent of the remaining distance and moves to FlyTarget.
        _CurrBulletSpeed = _BulletSpeed 
            * (1.0f - (_TopReduceSpeed + 1500) / 10000.0f);
        bool reault = PlaneLineMotionParabola(
            deltaTime, _TargetPos);

        if (!reault && _ParabolaDir >= 0)
        {
            //初始化飞机攻击时的水平轨迹
            float distance = Vector3.Distance(
                _Trans.position, _CurrTargetPos);

            //计算水平方向高度
            _TopHeight = distance * UnityEngine.Random.Range(
                20, 50) / 100;

            InitHorizontalParabolaMotion(
                _ParabolaDir,
                _Trans.position,
                _CurrTargetPos);

            _RunState = EBulletRunState.FlyTarget;
        }
        return true;
    }

    private bool PlaneLineMotionFlyTarget(float deltaTime)
    {
        // Full-speed arc to the aim point. On arrival the return arc toward _FlyChangePos is
        // prepared with the opposite _ParabolaDir, then EndRun(true) hits the target and replaces
        // FlyBack with EndWaiting; Update restores FlyBack after the wait and the prepared arc is
        // flown then.
        _CurrBulletSpeed = _BulletSpeed;

        bool reault = PlaneLineMotionParabola(deltaTime, _CurrTargetPos);
        if (!reault)
        {
            //底部高度间距是顶部的高度
            float distance = Vector3.Distance(
                _Trans.position, _FlyChangePos);

            //调整加高度设置
            _TopHeight = distance * UnityEngine.Random.Range(20, 50) / 100;

            InitHorizontalParabolaMotion(
                -1.0f * _ParabolaDir,
                _Trans.position, _FlyChangePos);

            //飞回去有个压顶效果,伤害判断在这里来
            _RunState = EBulletRunState.FlyBack;
            EndRun(true);
        }
        return true;
    }

    private bool PlaneLineMotionFlyBack(float deltaTime)
    {
        // Arc back to the turn point; on arrival the plane starts landing and shrinking toward
        // _MinScale.
        _CurrBulletSpeed = _BulletSpeed;

        bool reault = PlaneLineMotionParabola(
            deltaTime, _FlyChangePos);

        if (!reault)
        {
            _RunState = EBulletRunState.FlyLanding;

            //开始降落
            _Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
        }
        return true;
    }

    /// <summary>
    /// 降落
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    private bool PlaneLineMotionFlyLanding(float deltaTime)
    {
        // Straight flight from the turn point back to _InitBeginPos; arrival sets state None and
        // returns false, which makes Update deactivate the plane.
        _CurrBulletSpeed = _BulletSpeed 
            * (1.0f - _TopReduceSpeed / 10000.0f);

        if(_Rotation > 90 && _Rotation < 270)
        {
            SetRotation(new Vector3(0, 90, 0));
        }
        else
        {
            SetRotation(new Vector3(0, 180, 0));
        }

        bool reault = Linearmotion(deltaTime,
            _FlyChangePos, _InitBeginPos);

        if (!reault)
        {
            _RunState = EBulletRunState.None;
            return false;
        }

        return true;
    }

    private bool PlaneLineMotion(float deltaTime)
    {
        // Dispatches on _RunState; only the landing branch's result is returned, so every other
        // phase keeps the plane running.
        if(_RunState == EBulletRunState.Top)
        {
            PlaneLineMotionTop(deltaTime);
        }
        else if(_RunState == EBulletRunState.ChangeDir)
        {
            PlaneLineMotionChange(deltaTime);
        }
        else if(_RunState == EBulletRunState.FlyTarget)
        {
            PlaneLineMotionFlyTarget(deltaTime);
        }
        else if (_RunState == EBulletRunState.FlyBack)
        {
            PlaneLineMotionFlyBack(deltaTime);
        }
        else
        {
            return PlaneLineMotionFlyLanding(deltaTime);
        }

        return true;
    }

    /// <summary>
    /// 直线飞行
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    private bool LinearPlaneLineMotion(float deltaTime)
    {
        // Flies straight from one side's air position to the other under a fixed pose. On arrival
        // it enters EndWaiting but still returns true, so Update neither hits nor deactivates
        // until the wait ends.
        bool reault = Linearmotion(deltaTime,
            _InitBeginPos, _EndPos);

        //认为已经抵达目的地
        if (!reault)
        {
            _RunState = EBulletRunState.EndWaiting;
            return true;
        }

        //判断当前高度,是否已经飞过了
        float dis = _EndPos.y - _InitBeginPos.y;
               
        SetRotation(_VRotation, true);

        // After the follow-ups have been spawned _TargetList is null and the plane just flies on.
        if(_TargetList == null)
        {
            return true;
        }

        // A positive dis means flying toward larger y. Each frame every target gets a fresh random
        // point, below it when climbing and above it when descending; once the plane's height
        // passes that point, follow-ups aimed at the whole list are spawned and the scan stops.
        // _CurrTarget is left at the last target checked.
        bool isAttack = true;

        for (int i = 0; i < _TargetList.Length; ++i)
        {
            _CurrTarget = _TargetList[i];

            if(_CurrTarget == null)
            {
                continue;
            }
            
            //不是子弹连锁时俯冲,是子弹创建时俯冲
            if (dis > 0)
            {            
                _StartPos = GetRandomToYVectorByTarget(
                    _CurrTarget.transform.position, -1.0f);

                //接近目的地高度了,创建第二个子弹进行射击
                if (_CurrPos.y > _StartPos.y)
                { 
                    CreateNextBullet();

                    //停止攻击
                    isAttack = false;
                    break;
                }
            }
            else
            {
                //俯冲起飞点
                _StartPos = GetRandomToYVectorByTarget(
                    _CurrTarget.transform.position, 1.0f);
                if (_CurrPos.y < _StartPos.y)
                {                    
                    CreateNextBullet();

                    //停止攻击
                    isAttack = false;
                    break;
                }
            }
        }

        //只创建一次
        if (!isAttack)
        {
            // Clearing the list makes the spawn happen once and makes JudgeHaveTagetNoAttack
            // return false afterwards.
            _TargetList = null;
        }
       
        return true;
    }

    /// <summary>
    /// 判断是否还有目标没被攻击
    /// </summary>
    /// <returns></returns>
    public bool JudgeHaveTagetNoAttack()
    {
        // True when the list holds at least one non-null target.
        if (_TargetList == null)
        {
            return false;
        }

        for (int i = 0; i < _TargetList.Length; ++i)
        {
            if (_TargetList[i] == null)
            {
                continue;
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断是否包含这个目标
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public bool ContainTargetPlayer(PlayerCtl target)
    {
        // Matches by Pos rather than by reference; a null target or list entry never matches.
        if(target == null)
        {
            return false;
        }

        if (_TargetList == null)
        {
            return false;
        }

        for (int i = 0; i < _TargetList.Length; ++i)
        {
            if (_TargetList[i] == null)
            {
                continue;
            }

            if (target.Pos == _TargetList[i].Pos)
            {
                return true;
            }
        }
        return false;
    }
#endregion

    #region 处理旋转与缩放
    /// <summary>
    /// Out-of-range values are ignored rather than clamped, so the size stays at its last accepted
    /// value, e.g. with a max of 1.5 a step from 1.45 to 1.53 leaves 1.45.
    /// </summary>
    private void SetScale(float scale)
    {
        if(scale < _MinScale || scale > _MaxScale)
        {
            return;
        }

        Resource.SetScale(scale);
    }

    /// <summary>
    /// Without fixedRotation the vector is a world point to face via LookAt; with it the vector is
    /// assigned as local Euler angles.
    /// </summary>
    private void SetRotation(Vector3 vrotation, bool fixedRotation = false)
    {
        if(fixedRotation)
        {
            _Trans.localEulerAngles = vrotation;
            return;
        }
        _Trans.LookAt(vrotation);
    }
    #endregion

    /// <summary>
    /// 获取资源管理脚本
    /// </summary>
    public ResourceMgr Resource
    {
        // Falls back to the ResourceMgr on the same GameObject and caches it.
        get
        {
            if (_ResourceMgr == null)
            {
                _ResourceMgr = GetComponent<ResourceMgr>();
            }
            return _ResourceMgr;
        }
    }

    /// <summary>
    /// 获取目标的当前攻击点
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private Vector3 GetCurrAttackTargetPosByTarget(PlayerCtl player)
    {
        // Aims at the target's position moved sideways at random within a quarter of its collider
        // width and up by a third of its collider height, depth unchanged; e.g. width 200 and
        // height 300 give x within ±50 and y +100.
        Vector3 pos = player.transform.position;

        pos.z = pos.z;
        pos.x = UnityEngine.Random.Range(pos.x - player._ColliderWidth / 4f,
            pos.x + player._ColliderWidth / 4f);
        pos.y = UnityEngine.Random.Range(pos.y + player._ColliderHeight / 3f
            , pos.y + player._ColliderHeight / 3f);

        return pos;
    }

    /// <summary>
    /// Resets both phase markers, records the launch point and, per run type, picks the aim point,
    /// initial scale rate and path setup; Working takes the setup's result, so a setup that fails
    /// on coincident points leaves the bullet inactive.
    /// </summary>
    private void InitRunType()
    {
        _RunState = EBulletRunState.None;
        _RunDir = EBulletRunDir.None;

        _InitBeginPos = _Trans.position;

        switch (_RunType)
        {
            case EBulletRunType.LinearMotion:

                // Straight shots shrink when the aim point is above the launch point and grow
                // otherwise.
                _CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);

                _CurrPos = _Trans.position;
                if (_CurrPos.y < _CurrTargetPos.y)
                {
                    _Scale = (_MinScale - _BeginScale) / _ScaleTime;
                }
                else
                {
                    _Scale = (_MaxScale - _BeginScale) / _ScaleTime;
                }

                Working = true;
                break;

            // Each curve type aims at a collider point and starts by growing toward _MaxScale.
            case EBulletRunType.HorizontalParabolaMotion:
                _CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
                _ParabolaDir = GetParabolaRandomDir();
                _Scale = (_MaxScale - _BeginScale) / _ScaleTime;
                Working = InitHorizontalParabolaMotion(
                    _ParabolaDir,
                    _Trans.position, _CurrTargetPos);
                break;

            case EBulletRunType.HorizontalBrokenLineMotion:
                _CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
                _Scale = (_MaxScale - _BeginScale) / _ScaleTime;
                Working = InitHorizontalBrokenLineMotion(_Trans.position,
                    _CurrTargetPos);
                break;

            case EBulletRunType.ParabolaMotion:
                _CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
                _Scale = (_MaxScale - _BeginScale) / _ScaleTime;
                Working = InitParabolaMotion(
                    _Trans.position, _CurrTargetPos);
                break;

            case EBulletRunType.BrokenLineMotion:
                _CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
                _Scale = (_MaxScale - _BeginScale) / _ScaleTime;
                Working = InitBrokenLineMotion(_Trans.position, _CurrTargetPos);
                break;

            // Planes aim at a random point near the target's origin rather than a collider point.
            case EBulletRunType.PlaneLineMotion:
                _ParabolaDir = GetParabolaRandomDir();
                _CurrTargetPos = GetRandomVectorByTarget(_CurrTarget.transform.position);                
                _Scale = (_MaxScale - _BeginScale) / _ScaleTime;
                Working = InitPlaneLineMotion(_Trans.position, _CurrTargetPos);
                break;

            case EBulletRunType.LinearPlaneLineMotion:
                // Attackers at position 9 or below fly from LeftBottomAirPos to the matching
                // RightTopAirPos slot, others the other way, using slot Pos - 1 or Pos - 11; e.g.
                // Pos 3 and Pos 13 both use slot 2.
                if (BattleSceneCtl.Instance.CurrPlayer.Pos <= 9)
                {
                    int index = BattleSceneCtl.Instance.CurrPlayer.Pos;
                    _EndPos = BattleSceneCtl
                        .Instance.RightTopAirPos[
                            BattleSceneCtl.Instance.CurrPlayer.Pos - 1]
                             .transform.position;
                    _InitBeginPos = BattleSceneCtl
                        .Instance.LeftBottomAirPos[
                            BattleSceneCtl.Instance.CurrPlayer.Pos - 1]
                            .transform.position;
                    _VRotation.x = -90;
                }
                else
                {
                    int index = BattleSceneCtl.Instance.CurrPlayer.Pos - 10;
                    _InitBeginPos = BattleSceneCtl
                        .Instance.RightTopAirPos[index - 1]
                            .transform.position;
                    _EndPos = BattleSceneCtl
                        .Instance.LeftBottomAirPos[index - 1]
                            .transform.position;

                    _VRotation.x = 90;
                }

                // The flight depth is 20 below the bullet's current depth at both ends.
                _InitBeginPos.z = _Trans.position.z - 20f;
                _EndPos.z = _InitBeginPos.z;
                _StartPos = _InitBeginPos;

                _Trans.position = _InitBeginPos;

                _RunState = EBulletRunState.FlyTarget;
                _BeginCreateNext = false;
                Working = true;

                //旋转角度
                SetRotation(_EndPos);
                // Faces the end point once, then keeps those angles with z forced to 90 as the
                // pose applied every frame.
                _VRotation = _Trans.localEulerAngles;
                _VRotation.z = 90;
                break;
        }
    }

    /// <summary>
    /// 获取随机弧度方向
    /// </summary>
    /// <returns></returns>
    private float GetParabolaRandomDir()
    {
        // The int overload excludes the upper bound, so value is -1 or 0 and the result -1 or +1.
        int value = UnityEngine.Random.Range(-1, 1);

        float forwardDir = 1.0f;
        if (value < 0)
        {
            forwardDir = -1.0f;
        }
        return forwardDir;
    }

    /// <summary>
    /// 添加Buffer
    /// </summary>
    /// <param name="buffer"></param>
	private void AddBuffer(BufferParams buffer)
    {
        // Keeps the first buffer per id, so passed-in buffers added before the table's own ones
        // win on equal ids.
        foreach(var bf in _BufferList)
        {
            if(bf.BufferId == buffer.BufferId)
            {
                return;
            }
        }

        _BufferList.Add(buffer);
    }

    /// <summary>
    /// 清除所有Buffer
    /// </summary>
    private void ClearBuffer()
    {
        _BufferList.Clear();
    }

    /// <summary>
    /// 获取子弹飞行的目标点,以爱心范围去获取
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    private Vector3 GetRandomVectorByTarget(Vector3 pos)
    {
        //在圆形区域内随机一个半径  
        float radius = UnityEngine.Random.Range(0, _StopRadiusByTarget);

        //随机一个角度
        float angle = UnityEngine.Random.Range(_FlyAngle - 10, _FlyAngle + 10);

        // Offsets by a random radius up to _StopRadiusByTarget at an angle within 10 degrees of
        // _FlyAngle, up in y and back in x; e.g. radius 100 at 45 degrees gives about (-70.7,
        // +70.7).
        pos.y += radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        pos.x -= radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        return pos;
    }

    /// <summary>
    /// 获取子弹飞行的目标点,以爱心范围去获取
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    private Vector3 GetRandomToYVectorByTarget(Vector3 pos, float dirY)
    {
        //在圆形区域内随机一个半径  
        float radius = UnityEngine.Random.Range(
            _StopRadiusByTarget / 2, _StopRadiusByTarget);
        // Radius lies between half and all of _StopRadiusByTarget; the point moves along y by
        // radius * dirY and sideways to a random side by radius * tan of 10 to 29 degrees, e.g.
        // radius 100 at 20 degrees shifts x by about ±36.4.
        float angle = UnityEngine.Random.Range(10, 30);

        //当前高度增长
        pos.y += radius * dirY;

        //dir获取左或右
        float dir = UnityEngine.Random.Range(-1.0f, 1.0f);
        if (dir >= 0)
        {
            pos.x += radius * Mathf.Tan(angle * Mathf.Deg2Rad);
        }
        else
        {
            pos.x -= radius * Mathf.Tan(angle * Mathf.Deg2Rad);
        }

        return pos;
    }

    /// <summary>
    /// 排序目标,以y轴从小到大
    /// </summary>
    /// <returns></returns>
    private PlayerCtl[] SortingTargetList(PlayerCtl[] targetList)
    {
        if(targetList == null)
        {
            return null;
        }

        PlayerCtl swapPlayer = null;

        // Sorts in place by ascending y with a swap sort and returns the same array, so the
        // caller's array is reordered too; every element must be non-null since each transform is
        // read.
        for (int i = 0; i < targetList.Length - 1; ++i)
        {
            swapPlayer = targetList[i];
            for (int j = i + 1; j < targetList.Length; ++j)
            {
                if(swapPlayer.transform.position.y 
                    > targetList[j].transform.position.y)
                {
                    targetList[i] = targetList[j];
                    targetList[j] = swapPlayer;
                    swapPlayer = targetList[i];
                }
            }
        }

        return targetList;
    }

    /// <summary>
    /// Being active is the running flag: setting false deactivates the GameObject and stops its
    /// Update.
    /// </summary>
    public bool Working
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public EBulletRunState BulletRunState
    {
        get { return _RunState; }
    }

    public EBulletRunType BulletRunType
    {
        get { return _RunType; }
    }

    /// <summary>
    /// 运行子弹
    /// </summary>
    /// <param name="targetPlayer"></param>
    /// <param name="bulletId"></param>
    /// <param name="posDir"></param>
    /// <param name="position"></param>
    /// <param name="scale"></param>
    /// <param name="bufferList"></param>
    /// <param name="checkEnd"></param>
    public void BulletRun(PlayerCtl[] targetPlayer, int bulletId,
        EPlayerPosDir posDir, Vector3 position, float scale
        , BufferParams[] bufferList, bool checkEnd)
    {
        // A null target array returns with only checkEnd changed; an unknown bullet id returns
        // after the targets are sorted and the buffers cleared, without moving or activating the
        // bullet.
        this.checkEnd = checkEnd;

        if (targetPlayer == null)
        {
            return;
        }

        //排序目标
        _TargetList = SortingTargetList(targetPlayer);

        ClearBuffer();

        _BulletId = bulletId;
        ExlRow line = ExlDataMgr.Bullets.GetRowById(bulletId);
        if (line == null)
        {
            return;
        }

        // Passed-in buffers are copied field by field before the table's own are added, so on
        // equal ids they take precedence.
        if (bufferList != null)
        {
            BufferParams buffer;
            foreach (var bf in bufferList)
            {
                buffer = new BufferParams();
                buffer.BufferId = bf.BufferId;
                buffer.BufferParams1 = bf.BufferParams1;
                buffer.BufferParams2 = bf.BufferParams2;
                buffer.BufferParams3 = bf.BufferParams3;
                AddBuffer(buffer);
            }
        }

        // Table values go through int.Parse and float.Parse, which throw on text that is not a
        // number.
        _RunType = (EBulletRunType)int.Parse(line.GetRowField(
            ExlField_Bullet.RunType).ToString());
        _RunTime = float.Parse(line.GetRowField(
            ExlField_Bullet.RunTime).ToString());
        _EndWaitTime = float.Parse(line.GetRowField(
            ExlField_Bullet.EndWaitTime).ToString());

        _PosDir = posDir;

        // The launch offset depends on the attacker's side.
        if (posDir == EPlayerPosDir.LeftBottom)
        {
            position.x += float.Parse(line.GetRowField(
                ExlField_Bullet.OffsetXByLeftBottom).ToString());
            position.y += float.Parse(line.GetRowField(
                ExlField_Bullet.OffsetYByLeftBottom).ToString());
        }
        else
        {
            position.x += float.Parse(line.GetRowField(
                ExlField_Bullet.OffsetXByRightTop).ToString());
            position.y += float.Parse(line.GetRowField(
                ExlField_Bullet.OffsetYByRightTop).ToString());
        }

        _TopHeight = float.Parse(line.GetRowField(
            ExlField_Bullet.Height).ToString());
        _BulletSpeed = float.Parse(line.GetRowField(
            ExlField_Bullet.BulletSpeed).ToString());
        _TopReduceSpeed = float.Parse(line.GetRowField(
            ExlField_Bullet.TopReduceSpeed).ToString());
        _FlyAngle = float.Parse(line.GetRowField(
            ExlField_Bullet.BulletFlyAngle).ToString());
        _StopRadiusByTarget = float.Parse(line.GetRowField(
            ExlField_Bullet.StopRadiusByTarget).ToString());
        _NextBulletMinCount = int.Parse(line.GetRowField(
            ExlField_Bullet.NextBulletMinCount).ToString());
        _NextBulletInterval = float.Parse(line.GetRowField(
            ExlField_Bullet.NextBulletInterval).ToString());
        _NextBullets = line.GetRowField(
            ExlField_Bullet.NextBullets).ToString();
        _BeginScale = float.Parse(line.GetRowField(
            ExlField_Bullet.BeginScale).ToString());
        _MaxScale = float.Parse(line.GetRowField(
            ExlField_Bullet.MaxScale).ToString());
        _MinScale = float.Parse(line.GetRowField(
            ExlField_Bullet.MinScale).ToString());
        _ScaleTime = float.Parse(line.GetRowField(
            ExlField_Bullet.ScaleTime).ToString());
        _NextAttackMode = int.Parse(line.GetRowField(
            ExlField_Bullet.NextAttackMode).ToString());
        
        // Set to -1 so GetNextPlayer returns the lowest target after sorting.
        _CurrIndex = -1;
        _CurrTarget = GetNextPlayer();

        InitBuffer(line);
        // Self buffers go onto the current player at launch, not on hit.
        InitOneselfBuffer(line);

        if (_Trans == null)
        {
            _Trans = transform;
        }

        _Trans.position = position;

        SetScale(_BeginScale);

        //初始化子弹运行类型
        InitRunType();

        // Resource depth is the launch z truncated to int; items stay hidden until the first
        // Update shows them.
        Resource.SetResAndInit(int.Parse(line.GetRowField(
            ExlField_Bullet.ResourceId).ToString()),
            (int)_Trans.position.z,
            EResourceState.E_Normal);
        Resource.SetResAllItemsActive(false);
        _ResItemDisplay = false;

        string sound = line.GetRowField(
            ExlField_Bullet.SoundRes).ToString();
        // The sound column uses an empty value, "0" or "-1" for no sound.
        if(!string.IsNullOrEmpty(sound)
            && sound != "-1"
            && sound != "0")
        {
            AudioClip audio = GameAssetCache.LoadAudioClip(
                sound, ExlField_FunctionSound.GetSoundLanguage(sound), null);
            BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
        }
    }

    /// <summary>
    /// Reads up to four buffer slots from the bullet row; a slot with id 0 or less is skipped, and
    /// AddBuffer drops ids already held.
    /// </summary>
    private void InitBuffer(ExlRow line)
    {
        BufferParams buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.BufferId1).ToString());
        if(buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.BufferPamar1_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.BufferPamar1_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.BufferPamar1_3).ToString();
            AddBuffer(buffer);
        }

        buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.BufferId2).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.BufferPamar2_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.BufferPamar2_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.BufferPamar2_3).ToString();
            AddBuffer(buffer);
        }

        buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.BufferId3).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.BufferPamar3_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.BufferPamar3_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.BufferPamar3_3).ToString();
            AddBuffer(buffer);
        }


        buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.BufferId4).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.BufferPamar4_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.BufferPamar4_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.BufferPamar4_3).ToString();
            AddBuffer(buffer);
        }
    }

    /// <summary>
    /// Applies up to four self buffers to BattleSceneCtl's current player right away; with no
    /// current player none are applied.
    /// </summary>
    private void InitOneselfBuffer(ExlRow line)
    {
        if(BattleSceneCtl.Instance.CurrPlayer == null)
        {
            return;
        }

        BufferParams buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.OneselfBufferId1).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar1_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar1_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar1_3).ToString();
            BattleSceneCtl
                .Instance
                .CurrPlayer
                .BufferCtrl
                .AddBuffer(
                    buffer.BufferId,
                    buffer.BufferParams1,
                    buffer.BufferParams2,
                    buffer.BufferParams3);
        }

        buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.OneselfBufferId2).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar2_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar2_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar2_3).ToString();
            BattleSceneCtl
                .Instance
                .CurrPlayer
                .BufferCtrl
                .AddBuffer(
                    buffer.BufferId,
                    buffer.BufferParams1,
                    buffer.BufferParams2,
                    buffer.BufferParams3);
        }

        buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.OneselfBufferId3).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar3_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar3_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar3_3).ToString();
            BattleSceneCtl
                .Instance
                .CurrPlayer
                .BufferCtrl
                .AddBuffer(
                    buffer.BufferId,
                    buffer.BufferParams1,
                    buffer.BufferParams2,
                    buffer.BufferParams3);
        }

        buffer = new BufferParams();
        buffer.BufferId = int.Parse(line
            .GetRowField(ExlField_Bullet.OneselfBufferId4).ToString());
        if (buffer.BufferId > 0)
        {
            buffer.BufferParams1 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar4_1).ToString();
            buffer.BufferParams2 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar4_2).ToString();
            buffer.BufferParams3 = line
                .GetRowField(ExlField_Bullet.OneselfBufferPamar4_3).ToString();
            BattleSceneCtl
                .Instance
                .CurrPlayer
                .BufferCtrl
                .AddBuffer(
                    buffer.BufferId,
                    buffer.BufferParams1,
                    buffer.BufferParams2,
                    buffer.BufferParams3);
        }
    }


    /// <summary>
    /// The target hit when the flight ends; in LinearPlaneLineMotion, the last target scanned.
    /// </summary>
    public PlayerCtl CurrTargetPlayer
    {
        get { return _CurrTarget; }
    }
}
