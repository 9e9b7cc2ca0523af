/*
 * Holds the player's pirate battle records and first-kill notifications. _PirateCD collects
 * PBRolePirateInfo entries, replaced in bulk by InitAllpirateInfos and appended one at a time by
 * InitCurrpirateInfo, and IfFirstAttack and IfGoOnFirstAttack scan it by pirateId for a win or an
 * attack. First-kill pushes are stored in three parallel collections by InitFirstBloodInfo, while
 * pirates without a win go into _BloodLoseList; Game is notified in both cases. The Remove methods
 * take single ids back out of the dictionary and the loss list.
 */
using System.Collections.Generic;
using net_pb;

public class PirateFirstBloodMgr
{
    private List<PBRolePirateInfo> _PirateCD = new List<PBRolePirateInfo>();
    private PBRolePirateInfo CurrPirateInfo;
    /// <summary>
    /// 海盗id
    /// </summary>
    public int CurrPirateId;
    /// <summary>
    /// 攻击过
    /// </summary>
    public int attCount;
    /// <summary>
    /// 赢过几次
    /// </summary>
    public int winCount;

    public List<PBRolePirateInfo> PirateCD { set { _PirateCD = value; } get { return _PirateCD; } }

    private Dictionary<int, long> _InfoDic = new Dictionary<int, long>();
    /// <summary>
    /// 记录第一次被击的id和mailId
    /// </summary>
    public Dictionary<int, long> InfoDic { set { _InfoDic = value; } get { return _InfoDic; } }

    private List<S2CPirateFirstBloodPop> _BloodRawList = new List<S2CPirateFirstBloodPop>();
    /// <summary>
    /// 记录推送的首杀id
    /// </summary>
    public List<S2CPirateFirstBloodPop> BloodRawList { set { _BloodRawList = value; } get { return _BloodRawList; } }

    private List<int> _BloodList = new List<int>();
    /// <summary>
    /// 记录推送的首杀id
    /// </summary>
    public List<int> BloodList { set { _BloodList = value; } get { return _BloodList; } }

    private List<int> _BloodLoseList = new List<int>();
    /// <summary>
    /// 记录失败的海盗id
    /// </summary>
    public List<int> BloodLoseList { set { _BloodLoseList = value; } get { return _BloodLoseList; } }


    public void InitAllpirateInfos(S2CRolePirateInfos infos)
    {
        // Replaces the whole list with infos.infos; the Count check only skips clearing a list
        // that is already empty.
        if (_PirateCD.Count != 0)
        {
            _PirateCD.Clear();
        }
        _PirateCD.AddRange(infos.infos);
    }

    /// <summary>
    /// 初始化pirateinfo
    /// </summary>
    /// <param name="info"></param>
    public void InitCurrpirateInfo(S2CRolePirateInfo info)
    {
        CurrPirateInfo = info.info;
        CurrPirateId = info.info.pirateId;
        attCount = info.info.attCount;
        winCount = info.info.winCount;
        // Appended even when this pirateId is already present, so _PirateCD can hold several
        // records for one pirate and the scans below accept any of them.
        _PirateCD.Add(info.info);

        // A winCount below 1 adds the pirate to _BloodLoseList and then calls Game.C2CBloodLose.
        if (winCount < 1)
        {
            _BloodLoseList.Add(CurrPirateId);
        }

        if (winCount < 1)
        {
            Game.C2CBloodLose();
        }
    }

    public void InitFirstBloodInfo(S2CPirateFirstBloodPop info)
    {
        // Dictionary.Add throws if this pirateId is already a key, and then the list adds and
        // Game.S2CFirstBlood below do not run; RemoveShowedId frees the key.
        _InfoDic.Add(info.pirateId, info.mailId);
        _BloodList.Add(info.pirateId);
        _BloodRawList.Add(info);
        Game.S2CFirstBlood();
    }

    /// <summary>
    /// 是不是已经攻击过的海盗
    /// </summary>
    /// <param name="landdata"></param>
    /// <returns></returns>
    public bool IfFirstAttack(WorldLandData landdata)
    {
        int _PirateId = 0;
        // The key joins x and y with a "_" between, so different coordinates never yield the same
        // string, for example (1,23) and (12,3).
        PirateData parData = Game.PirateMgr.GetADictionary("Pirate" + landdata.xIndex + "_" + landdata.yIndex);
        // Without PirateMgr data for this tile, _PirateId stays 0 and the scan looks for pirateId
        // 0.
        if (parData != null)
        {
            int _Lvl = parData.Level;
            int _num = parData.num;
            _PirateId = ExlField_PirateData.GetPirateID(_num,_Lvl);
        }

        // No records at all means a first attack; otherwise false only when some record for this
        // pirate has a win.
        int List_Size = _PirateCD.Count;
        if (List_Size <= 0)
        {
            return true;
        }
        for (int i = 0; i < _PirateCD.Count; i++)
        {
            if (_PirateCD[i].pirateId == _PirateId && _PirateCD[i].winCount > 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 检查该海盗是否是第一次打
    /// </summary>
    /// <param name="_PirateId"></param>
    /// <returns></returns>
    public bool IfGoOnFirstAttack(int _PirateId)
    {
        int List_Size = _PirateCD.Count;
        // Unlike IfFirstAttack, an empty list gives false, and true needs a record for the pirate
        // with attCount above 0.
        if (List_Size <= 0)
            return false;
        for (int i = 0; i < _PirateCD.Count; i++)
        {
            if (_PirateCD[i].pirateId == _PirateId && _PirateCD[i].attCount > 0)
                return true;
        }

        return false;
    }

    public void RemoveShowedId(int pirateid)
    {
        // Removing a missing key does nothing.
        _InfoDic.Remove(pirateid);
    }

    public void RemoveShowedMgId(int pirateid)
    {
        // Removes only the first occurrence; a pirate added twice stays in the list once.
        _BloodLoseList.Remove(pirateid);
    }


}
