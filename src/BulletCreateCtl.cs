/*
 * A Unity component that fires a timed series of bullets from its own position at a list of target
 * players. CreateBullet reads a comma-separated list of bullet ids, draws a random shot count,
 * stores the targets and starts a run. Update then calls AttackModeProcess each frame, which fires
 * at most once per interval. Mode 1 fires a volley at every target, mode 2 fires one bullet aimed
 * at all targets, and mode 3 fires a burst at each target in turn. Bullets come from
 * BattleSceneCtl's free-bullet pool and carry the registered buffers.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletCreateCtl : MonoBehaviour
{
    #region readonly params

    /// <summary>
    /// Seconds between shots, compared with the time gathered in _FireBulletTime; CreateBullet
    /// overwrites it.
    /// </summary>
    float _BulletInterval = 0.03f;

    #endregion

    #region private var represents the current status

    /// <summary>
    /// Shots fired so far in the run; in mode 3 it counts shots at the current target and is reset
    /// for each new target.
    /// </summary>
    int _CurrFiredBulletCount;
    bool _CreatingBullet;
    bool _IsCheckFightEnd = false; 
    PlayerCtl _CurrPlayer;
    int _MinCount;
    int _AttackMode;
    EPlayerPosDir _PosDir;
    #endregion

    #region

    char[] _Splite = new char[] { ',' };
    /// <summary>
    /// Time since the last shot; CreateBullet sets it very high so the first Update of a run fires
    /// at once.
    /// </summary>
    float _FireBulletTime = 10000.0f;
    int _FireBulletCount = 1;
    List<BufferParams> _BufferList = new List<BufferParams>();
    /// <summary>
    /// Position of _CurrPlayer in _CurrPlayerTargets; GetNextPlayer increments before reading, so
    /// -1 means no target yet.
    /// </summary>
    int _Index = -1;

    #endregion

    List<int> _BulletIds = new List<int>();
    List<PlayerCtl> _CurrPlayerTargets = new List<PlayerCtl>();

	void Start ()
    {
	
	}
	
	void Update () 
    {
        if (!_CreatingBullet)
            return;

        AttackModeProcess(_AttackMode, Time.deltaTime);
	}

    void AttackModeProcess(int mode, float deltaTime)
    {
        // The timer is reset to zero, not reduced by the interval, so at most one shot fires per
        // frame and leftover time is dropped: with a 0.03 interval, a 0.05 frame fires once and
        // starts again from zero.
        _FireBulletTime += deltaTime;
        if (_FireBulletTime < _BulletInterval)
            return;

        _FireBulletTime = 0.0f;
        // The counter goes up before firing, so a shot that finds no free bullet still counts
        // toward the total.
        _CurrFiredBulletCount++;
        if (mode==1)
        {
            // One tick fires the same bullet id at every remaining target; resetting _Index and
            // taking the first target again lets the next tick repeat the volley.
            AttackAllTargetProcess(GetNextBullet());
            _Index = -1;
            _CurrPlayer = GetNextPlayer();
            if (_CurrFiredBulletCount >= _FireBulletCount)
            {
                _CreatingBullet = false;
                _CurrPlayerTargets.Clear();
            }
        }
        else if (mode == 2)
        {
            FireBulletByTargetList();
            if (_CurrFiredBulletCount >= _FireBulletCount)
            {
                _CreatingBullet = false;
                _CurrPlayerTargets.Clear();
            }
        }
        else if (mode == 3)
        {            
            // Example with two targets and a count of 3: ticks 1 to 3 hit the first target, then
            // _Index moves to 1; ticks 4 to 6 hit the second, then _Index reaches 2 and the run
            // stops.
            FireBullet();
            if(_CurrFiredBulletCount >= _FireBulletCount)
            {
                _FireBulletTime = 0.0f;
                _CurrFiredBulletCount = 0;
                _CurrPlayer = GetNextPlayer();
            }
            
            if (_Index >= _CurrPlayerTargets.Count)
            {
                _CreatingBullet = false;
                _CurrPlayerTargets.Clear();
            }
        }
    }

    /// <summary>
    /// Moves _CurrPlayer through the remaining targets and fires at each; it stops early when the
    /// pool has no free bullet. An id of zero, which GetNextBullet gives when no ids exist, fires
    /// nothing.
    /// </summary>
    void AttackAllTargetProcess(int bulletId)
    {
        if (bulletId <= 0)
            return;
        int cnt = 0;
        while(_CurrPlayer!=null)
        {
            if(!FireBullet(bulletId))
                return;
            cnt++;
            _CurrPlayer = GetNextPlayer();
        }
    }

    #region public method

    public void CreateBullet(EPlayerPosDir posDir,int minCount, float interval,string bulletIds, PlayerCtl[] targetPlayers,int attackMode,bool isCheckFightEnd = false, int fixedNum = 0)
    {
        if (string.IsNullOrEmpty(bulletIds) || targetPlayers == null)
            return;
        _CurrPlayerTargets.Clear();
        AddTargetsPlayer(targetPlayers);
        _BulletInterval = interval;
        InitBulletIds(bulletIds);
        _MinCount = minCount;
        // Random.Range on ints excludes its upper bound, so passing the id count plus one makes it
        // inclusive: minCount 1 with three ids gives 1, 2 or 3 shots.
        _FireBulletCount = GetRandomFireBulletCount(_MinCount,_BulletIds.Count);
        _AttackMode = attackMode;
        _CurrFiredBulletCount = 0;
        _FireBulletTime = 999999.0f;
        _CreatingBullet = true;
        _IsCheckFightEnd = isCheckFightEnd;
        // Must come before GetNextPlayer so the first target taken is index 0.
        _Index = -1;
        _CurrPlayer = GetNextPlayer();
        _CurrBulletIndex = -1;
        _PosDir = posDir;
    }

    public bool CreatingBullet
    {
        get { return _CreatingBullet;}
    }

    /// <summary>
    /// Always runs in mode 1.
    /// </summary>
    public void CreateBullet(EPlayerPosDir posDir,int minCount, float interval, string bulletIds, PlayerCtl[] targetPlayers,bool isCheckFightEnd = false)
    {
        if (string.IsNullOrEmpty(bulletIds))
            return;
        _CurrPlayerTargets.Clear();
        AddTargetsPlayer(targetPlayers);
        _CurrPlayer = GetNextPlayer();
        _BulletInterval = interval;
        InitBulletIds(bulletIds);
        _FireBulletCount = GetRandomFireBulletCount(minCount, _BulletIds.Count);
        _CurrFiredBulletCount = 0;
        _FireBulletTime = 999999.0f;
        _CreatingBullet = true;
        _IsCheckFightEnd = isCheckFightEnd;
        _AttackMode = 1;
        _Index = -1;
        _CurrBulletIndex = -1;
    }

    void AddTargetsPlayer(PlayerCtl[] targetPlayers)
    {
        // Null entries are skipped, so the target list holds no nulls; its order sets the firing
        // order.
        foreach(PlayerCtl pc in targetPlayers){
            if(pc == null)
                continue;
            _CurrPlayerTargets.Add(pc);
        }
    }

    public void AddBulletBuffer(List<BufferParams> buffers)
    {
        foreach (BufferParams buffer in buffers)
        {
            this.AddBulletBuffer(buffer);
        }
    }


    /// <summary>
    /// Buffers are matched by BufferId and the first one added wins; nothing here removes them, so
    /// they go with every later bullet.
    /// </summary>
    public void AddBulletBuffer(BufferParams buffer)
    {
        if (buffer == null)
            return;
        foreach (BufferParams b in _BufferList)
        {
            if (b.BufferId == buffer.BufferId)
                return;
        }
        _BufferList.Add(buffer);
    }

    /// <summary>
    /// Returns false while the given target may still be shot. In modes 1 and 2 that is only while
    /// it is the current target of an active run; in mode 3 it also covers any target at or after
    /// _Index.
    /// </summary>
    public bool JudgeAttackEndByTargetPlayer(PlayerCtl targetPlayer)
    {
        if (targetPlayer == null)
            return true;
        if (_CurrPlayer == targetPlayer && CreatingBullet)
        {
            return false;
        }

        switch (_AttackMode)
        {
            case 1:
                
                return true;
            case 2:
                
                return true;
            default:
                if (_Index < 0 || _Index > _CurrPlayerTargets.Count - 1)
                {
                    return true;
                }
                for (int i = _Index; i < _CurrPlayerTargets.Count; i++)
                {
                    if (_CurrPlayerTargets[i] == targetPlayer)
                    {
                        return false;
                    }
                }
                break;
        }

        return true;
    }
    #endregion
    /// <summary>
    /// Takes the next id in rotation and aims at the current target only; it returns false when
    /// there is no target or no free bullet.
    /// </summary>
    bool FireBullet()
    {
        if (_CurrPlayer == null)
            return false;
        BulletCtl bc = BattleSceneCtl.Instance.GetFreeBulletCtl();
        if (bc == null)
            return false;
        // In mode 3 this is true for the final shot at the last target; the check precedes the
        // fire-count reset that advances the target.
        bool isLastFire = _Index >= _CurrPlayerTargets.Count - 1 && _CurrFiredBulletCount >= _FireBulletCount;
        bc.BulletRun(new PlayerCtl[]{_CurrPlayer}, GetNextBullet(), _PosDir, this.transform.position, this.transform.localScale.y, _BufferList.ToArray(),isLastFire);
        // The depth is this object's z minus the scene's depth unit, cut to an int.
        bc.Resource.SetDepth((int)(this.transform.position.z - BattleSceneCtl.Instance._DepthUnit));

        return true;
    }

    bool FireBullet(int bulletId)
    {
        if (_CurrPlayer == null)
            return false;
        BulletCtl bc = BattleSceneCtl.Instance.GetFreeBulletCtl();
        if (bc == null)
            return false;
        // The counter is incremented before this call, so in mode 1 every shot of the final volley
        // is marked as the last.
        bool isLastFire = _CurrFiredBulletCount>= _FireBulletCount;
        bc.BulletRun(new PlayerCtl[] { _CurrPlayer }, bulletId, _PosDir, this.transform.position, this.transform.localScale.y, _BufferList.ToArray(), isLastFire);
        bc.Resource.SetDepth((int)(this.transform.position.z - BattleSceneCtl.Instance._DepthUnit));

        return true;
    }

    bool FireBulletByTargetList()
    {
        BulletCtl bc = BattleSceneCtl.Instance.GetFreeBulletCtl();
        if (bc == null)
            return false;
        bool isLastFire = _CurrFiredBulletCount >= _FireBulletCount;
        bc.BulletRun(_CurrPlayerTargets.ToArray(), GetNextBullet(), _PosDir, this.transform.position, this.transform.localScale.y, _BufferList.ToArray(), isLastFire);
        bc.Resource.SetDepth((int)(this.transform.position.z - BattleSceneCtl.Instance._DepthUnit));

        return true;
    }

    int GetRandomFireBulletCount(int minCount,int maxCount)
    {
        return Random.Range(minCount, maxCount+1);
    }

    PlayerCtl GetNextPlayer()
    {
        // The index keeps growing past the end while null is returned; the mode 3 end check
        // depends on it reaching the target count.
        _Index++;
        if (_CurrPlayerTargets == null || _CurrPlayerTargets.Count == 0 || _Index >= _CurrPlayerTargets.Count)
            return null;
        return _CurrPlayerTargets[_Index];
    }

    int _CurrBulletIndex = -1;
    /// <summary>
    /// Cycles through the ids in order: with ids 5 and 7 it returns 5, 7, 5 and so on. CreateBullet
    /// resets _CurrBulletIndex so each run starts with the first id.
    /// </summary>
    int GetNextBullet()
    {
        if (_BulletIds.Count == 0)
            return 0;
        _CurrBulletIndex++;
        if (_CurrBulletIndex >= _BulletIds.Count)
        {
            _CurrBulletIndex = 0;
        }
        return _BulletIds[_CurrBulletIndex];
    }

    void InitBulletIds(string bullets)
    {
        _BulletIds.Clear();
        if (string.IsNullOrEmpty(bullets))
            return;
        string[] strs = bullets.Split(_Splite);
        if (strs == null || strs.Length == 0)
            return;
        int id = 0;
        // Example: "5,,7,-2" yields 5 and 7, since empty pieces are skipped and ids of zero or
        // less are dropped; int.Parse throws on a piece that is not a number.
        foreach (string b in strs)
        {
            if (string.IsNullOrEmpty(b))
                continue;
            id = int.Parse(b);
            if (id > 0)
                _BulletIds.Add(id);
        }
    }
}
