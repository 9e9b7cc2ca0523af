/*
 * Client-side store and logic for pirate bases on the world map. It holds the server's pirate base
 * points, the wanted-pirate key/value pairs, per-base cooldowns, live attack animations, attack
 * energy, find-pirate quest targets and seek-resource entries. Server messages arrive through
 * handlers such as GetPirates, AllPirateCD, OnePirateCD and SomeOneAttackMe, which update these
 * lists and refresh textures or effects on loaded land objects. Each base's level, count,
 * stronghold level and day stamp are kept as a JSON string under the key "Pirate{x}_{y}", written
 * by SavePirateInfo to PirateDic, CacheDataManager and optionally PlayerPrefs. A stored record
 * counts as stale when its stronghold level or day stamp differs from the current one, and stale
 * records are regenerated. Init must run before the distance searches, and Update must be called
 * with the elapsed time for energy to regenerate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_pb;


public class PirateMgr
{
    /// <summary>
    /// Set by Init from the role's server id.
    /// </summary>
    public int ServerId;
    public int PirateKinds = 5;
    /// <summary>
    /// The player's position in world units, set by Init, TelePort and GetPirateUnit. It is the
    /// centre for distance sorting and for every ring search in this class.
    /// </summary>
    private int ClientRoleInfoUnitX;
    private int ClientRoleInfoUnitY;
    /// <summary>
    /// Level given to a base chosen as an attack source, read from config in Init. A value of -1
    /// makes SomeOneAttackMe and ReSetPirateAttack ignore attacks.
    /// </summary>
    public int AttackLevel;
    /// <summary>
    /// Inner and outer distances of the search ring, parsed by Init from a "min,max" config string.
    /// </summary>
    public int MiniDis;
    public int MaxDis;
    /// <summary>
    /// Bounds passed to WorldLandObj.GetPirateLevel whenever a base record must be generated.
    /// </summary>
    public int Min;
    public int Max;
    /// <summary>
    /// Stamped into every saved record. Once Init loads the current CVBase level, records saved
    /// under another level count as stale. A value of 0 blocks attack handling.
    /// </summary>
    public int StrongHoldLevelForPirate = 1;
    /// <summary>
    /// In-memory copy of saved records, keyed "Pirate{x}_{y}" with unit coordinates. SetADictionary
    /// fills it and Init clears it.
    /// </summary>
    public Dictionary<string, PirateData> PirateDic = new Dictionary<string, PirateData>();

    /// <summary>
    /// Cooldown entries from the server. Their time field is compared with server time in whole
    /// seconds.
    /// </summary>
    public List<S2CPirateCD> PirateCD
    {
        get { return _PirateCD; }
        set { _PirateCD = value; }
    }


    /// <summary>
    /// Live attack animations, updated every frame by Update and matched to server messages by
    /// PVEInfo.startTime.
    /// </summary>
    public List<PirateAnimationData> PVEInforList = new List<PirateAnimationData>();

    /// <summary>
    /// Pirate base points in land coordinates. GetPirates clears the list only for a range-6 batch
    /// and appends every other batch.
    /// </summary>
    public List<PBPoint> PirateList
    {
        get { return _PirateList; }
        set { _PirateList = value; }
    }

    public List<PBIntKeyValue> WantedPirate
    {
        get { return _WantedPirate; }
        set { _WantedPirate = value; }
    }

    /// <summary>
    /// Seconds until energy is full. Update counts it down while energy is below the cap.
    /// </summary>
    public float EnergyRecoverCountDown
    {
        get { return _EnergyRecoverCountDown; }
        set { _EnergyRecoverCountDown = value; }
    }

    public int AttackEnergy
    {
        get { return _AttackEnergy; }
        set { _AttackEnergy = value; }
    }

    /// <summary>
    /// Base the camera should move to. It counts as set only while both coordinates are above zero.
    /// </summary>
    WorldUnit TargetPirateUnit = new WorldUnit();
    List<S2CPirateCD> _PirateCD = new List<S2CPirateCD>();

    List<PBPoint> _PirateList = new List<PBPoint>();
    List<PBIntKeyValue> _WantedPirate = new List<PBIntKeyValue>();

    List<PBPoint> templist = new List<PBPoint>();

    float _EnergyRecoverCountDown;
    /// <summary>
    /// Seconds until the next single energy point is added.
    /// </summary>
    float AddEnergeCountDown;

    /// <summary>
    /// Energy cap from config. While it is 0, Update does not regenerate energy.
    /// </summary>
    int AllAttackEnengy = 0;
    /// <summary>
    /// Seconds per energy point after the recovery boost is applied.
    /// </summary>
    int AddEnergyNeedTime;

    int _AttackEnergy;
    /// <summary>
    /// Range of the last received batch. SendToGetPirate raises it by one for each wider request.
    /// </summary>
    int PirateRange;
    /// <summary>
    /// Size of the most recent batch. RandomForPirate picks only from that tail of the list.
    /// </summary>
    int LastPirateCount;


    /// <summary>
    /// Limit on PirateRange in SendToGetPirate, and the camera distance within which SetTexture
    /// redraws a base.
    /// </summary>
    private const int SetTextDis = 20;

    /// <summary>
    /// An entry with the same key is removed and the new one appended, so the updated entry moves
    /// to the end. Both paths notify Game, but only a new key is logged.
    /// </summary>
    public void InitWantedPirate(PBIntKeyValue info)
    {
        for (int i = 0; i < _WantedPirate.Count; i++)
        {
            if (_WantedPirate[i].key == info.key)
            {
                _WantedPirate.Remove(_WantedPirate[i]);
                _WantedPirate.Add(info);
                Game.WantedPirateUpdate();
                return;
            }


        }
        _WantedPirate.Add(info);
        Game.WantedPirateUpdate();
        GameDebug.Log("收到一个通缉海盗基地改变：" + info.key + " " + info.value);
    }

    /// <summary>
    /// Range 6 is treated as the first ring: the list is cleared before adding, while other ranges
    /// append to it.
    /// </summary>
    public void GetPirates(S2CRangePirate info)
    {
        if (info.range == 6)
        {
            if (_PirateList.Count != 0)
            {
                _PirateList.Clear();
            }



        }
        PirateRange = info.range;
        LastPirateCount = info.point.Count;
        _PirateList.AddRange(info.point);
        GameDebug.Log(info.range + "圈 收到 " + LastPirateCount + " 个海盗基地");
        GameDebug.Log("总共收到 " + _PirateList.Count + " 个海盗基地");
        Sort();


        // Attack handling needs a non-empty base list, so once the first ring arrives, the stored
        // attack messages are replayed and their lines redrawn.
        if (info.range == 6)
        {
            ResetPirateAttackAndLine();
        }
    }

    /// <summary>
    /// With SortRange false, the list is sorted whenever it is non-empty. Otherwise sorting is
    /// skipped once PirateRange is above 6, so batches from wider rings stay after the sorted first
    /// ring in arrival order.
    /// </summary>
    public void Sort(bool SortRange = true)
    {
        GameDebug.Log("从新排序");
        if (!SortRange)
        {
            if (_PirateList.Count == 0)
            {
                return;
            }
            _PirateList.Sort(SortPiratelist);
            return;
        }

        if (PirateRange > 6)
        {
            return;
        }

        if (_PirateList.Count == 0)
        {
            return;
        }

        _PirateList.Sort(SortPiratelist);

    }

    /// <summary>
    /// Comparator for ascending distance from the stored player unit. For example, a base 5 away
    /// sorts before one 12 away because the method returns -1. Ties return 0, and List.Sort does
    /// not keep the order of equal items.
    /// </summary>
    private int SortPiratelist(PBPoint a, PBPoint b)
    {
        WorldUnit aUnit = World.TransformLandToUnit(a.x, a.y);
        WorldUnit bUnit = World.TransformLandToUnit(b.x, b.y);

        int aDis = World.GetDistance(aUnit.x, aUnit.y, ClientRoleInfoUnitX, ClientRoleInfoUnitY);
        int bDis = World.GetDistance(bUnit.x, bUnit.y, ClientRoleInfoUnitX, ClientRoleInfoUnitY);

        if (aDis > bDis)
        {
            return 1;
        }

        if (aDis < bDis)
        {
            return -1;
        }

        return 0;

    }

    /// <summary>
    /// Replaces every wanted entry. Unlike InitWantedPirate, it sends no update notification.
    /// </summary>
    public void InitWantedPirateAll(PBIntMap info)
    {
        if (_WantedPirate.Count != 0)
        {
            _WantedPirate.Clear();
        }
        _WantedPirate.AddRange(info.entry);

        GameDebug.Log("收到所有通缉海盗基地");
    }

    /// <summary>
    /// Returns the value of the first entry with this key, or 0 when none exists. A stored value of
    /// 0 therefore looks the same as a missing key.
    /// </summary>
    public int GetPirateIdByKey(int key)
    {
        for (int i = 0; i < _WantedPirate.Count; i++)
        {
            if (_WantedPirate[i].key == key)
            {
                return _WantedPirate[i].value;
            }
        }

        return 0;
    }

    /// <summary>
    /// Builds a new list on each call, holding the animations whose PVEInfo.type is 1.
    /// </summary>
    public List<PirateAnimationData> GetPirateAttackList()
    {

        List<PirateAnimationData> tempdata = new List<PirateAnimationData>();
        foreach (PirateAnimationData data in PVEInforList)
        {
            if (data.PVEInfo.type == 1)
            {
                tempdata.Add(data);
            }
        }
        return tempdata;
    }


    /// <summary>
    /// Replaces all cooldowns, then collects those already over so the server can be told in one
    /// message.
    /// </summary>
    public void AllPirateCD(S2CPirateCDs info)
    {
        if (_PirateCD.Count > 0)
        {
            _PirateCD.Clear();
        }

        _PirateCD.AddRange(info.pirateCD);
        GameDebug.Log("收到 " + info.pirateCD.Count + " 个CD时间");
        if (TempPirateCDList.Count != 0)
        {
            TempPirateCDList.Clear();
        }

        for (int i = 0; i < _PirateCD.Count; i++)
        {
            // Server milliseconds are turned into whole seconds. For example, time 1000 at second
            // 1030 gives -30, so the cooldown has ended.
            float countdown = _PirateCD[i].time - (int)(Game.GetServerTimeMilliseconds() / 1000L);
            GameDebug.Log("倒计时剩余:" + ((int)countdown).ToSmartTimeFormatString());
            if (countdown < 0)
            {
                // An expired base gets a new random level and count, saved to PlayerPrefs.
                WorldUnit tempUnit = World.TransformLandToUnit(_PirateCD[i].point.x, _PirateCD[i].point.y);
                SavePirateInfo(tempUnit.x, tempUnit.y, -1, -1, true);

                TempPirateCDList.Add(_PirateCD[i].point);
            }
        }
        SendBackEndTimes();
    }

    /// <summary>
    /// Points whose cooldown ended, gathered by AllPirateCD and cleared before each use.
    /// </summary>
    List<PBPoint> TempPirateCDList = new List<PBPoint>();

    /// <summary>
    /// 把已经到时间的发回
    /// </summary>
    private void SendBackEndTimes()
    {
        // Nothing is sent when no cooldown has ended.
        if (TempPirateCDList.Count != 0)
        {
            GameSendMsg.C2SPiratesTimeEnd(TempPirateCDList);
        }
    }

    /// <summary>
    /// A time of -1 means the cooldown ended. The base gets a new random record and its texture is
    /// redrawn if the world view is shown. The entry stays in _PirateCD.
    /// </summary>
    public void OnePirateCD(S2CPirateCD info)
    {
        if (info.time == -1)
        {
            WorldUnit unit = World.TransformLandToUnit(info.point.x, info.point.y);
            WorldUnit VUnit = World.TransformLandToViewUnit(info.point.x, info.point.y);
            GameDebug.Log("点：" + VUnit.x + " " + VUnit.y);
            SavePirateInfo(unit.x, unit.y, -1, -1, true);
            if (WorldUIMain.Instance.isInWorld)
            {
                WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y, false);
                if (data != null)
                {
                    if (data.worldLandObj != null && WorldUIMain.Instance.isInWorld)
                    {
                        data.worldLandObj.SetTexture(data);
                    }
                }
            }

            return;
        }

        // An existing entry at the same point is replaced. The method returns right after the
        // Remove, so the foreach never advances over the changed list.
        foreach (S2CPirateCD data in _PirateCD)
        {
            if (data.point.x == info.point.x && data.point.y == info.point.y)
            {
                _PirateCD.Remove(data);
                _PirateCD.Add(info);

                SetFierEffect(info);
                return;
            }
        }

        // A point not seen before is appended and gets the same effect check.
        _PirateCD.Add(info);

        SetFierEffect(info, true);
        GameDebug.Log("收到 " + 1 + " 个CD时间");

    }

    /// <summary>
    /// Removes the first cooldown entry at this land point, skipping entries with no point.
    /// </summary>
    public void OnePirateCDEnd(PBPoint point)
    {
        for (int i = 0; i < _PirateCD.Count; i++)
        {
            if (_PirateCD[i].point != null)
            {
                if (_PirateCD[i].point.x == point.x && _PirateCD[i].point.y == point.y)
                {
                    _PirateCD.Remove(_PirateCD[i]);
                    break;
                }
            }
        }
        GameDebug.Log("收到 " + 1 + " 个CD时间OVER.............");

        // The base then gets a new random record. The texture is redrawn only when both UI and
        // world singletons exist and the world view is shown.
        WorldUnit unit = World.TransformLandToUnit(point.x, point.y);

        SavePirateInfo(unit.x, unit.y, -1, -1, true);

        if (WorldUIMain.Instance != null)
        {
            if (WorldUIMain.Instance.isInWorld && World.Instance != null)
            {
                WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y, false);
                if (data != null)
                {
                    if (data.worldLandObj != null && WorldUIMain.Instance.isInWorld)
                    {
                        data.worldLandObj.SetTexture(data);
                    }
                }
            }
        }

    }


    /// <summary>
    /// Redraws the base and plays the bomb effect only when its land data is loaded, the cooldown
    /// is still running, a land object exists and the world view is shown.
    /// </summary>
    private void SetFierEffect(S2CPirateCD info, bool Bomb = false)
    {
        WorldUnit unit = World.TransformLandToUnit(info.point.x, info.point.y);

        WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y, false);

        if (data != null)
        {
            int countdown = ((int)(info.time - Game.GetServerTimeMilliseconds() / 1000L));
            if (countdown > 0)
            {
                if (data.worldLandObj != null && WorldUIMain.Instance.isInWorld)
                {
                    data.worldLandObj.SetTexture(data);
                    data.PlayBombEffect();
                }
            }
        }
    }

    /// <summary>
    /// x and y are compared directly with the stored points, so they are land coordinates. A
    /// message is sent only when a cooldown entry exists there.
    /// </summary>
    public void ContainPirateCDAndSendMessage(int x, int y)
    {
        foreach (S2CPirateCD data in _PirateCD)
        {
            if (data.point.x == x && data.point.y == y)
            {
                GameSendMsg.C2SPirateTimeEnd(x, y);
                return;
            }
        }
    }

    /// <summary>
    /// Seconds left on the cooldown at unit x, y. A positive result means the base is still cooling
    /// down. With no entry, GetCD gives 0 and the result is negative.
    /// </summary>
    public int GetCountDown(int x, int y)
    {
        return GetCD(x, y) - (int)(Game.GetServerTimeMilliseconds() / 1000L);
    }

    /// <summary>
    /// Takes unit coordinates and converts them to land coordinates to match the stored points.
    /// Returns the first matching end time, or 0 when there is none.
    /// </summary>
    public int GetCD(int x, int y)
    {
        WorldUnit unit = World.TransformUnitToLand(x, y);
        for (int i = 0; i < _PirateCD.Count; i++)
        {
            if (_PirateCD[i].point.x == unit.x && _PirateCD[i].point.y == unit.y)
            {
                return _PirateCD[i].time;
            }
        }

        return 0;
    }


    /// <summary>
    /// An entry whose six fields all equal the new values is left as it is. Otherwise the entry is
    /// overwritten or added, stamped with the current day and stronghold level.
    /// </summary>
    private void SetADictionary(string name, int x, int y, short level, short num)
    {
        PirateData temp = new PirateData();
        temp.PointX = x;
        temp.PointY = y;
        temp.Level = level;
        temp.num = num;
        temp.DayTime = GetDay();
        temp.StrongholdLevel = StrongHoldLevelForPirate;

        if (PirateDic.ContainsKey(name))
        {
            if (PirateDic[name].PointX == x && PirateDic[name].PointY == y && PirateDic[name].Level == level && PirateDic[name].num == num && PirateDic[name].DayTime == GetDay() && PirateDic[name].StrongholdLevel == StrongHoldLevelForPirate)
            {
                return;
            }

            PirateDic[name] = temp;

        }
        else
        {
            PirateDic.Add(name, temp);
        }
    }

    /// <summary>
    /// 获取海盗基地的等级
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public PirateData GetADictionary(string name)
    {
        // Returns null when no record exists under this key.
        if (PirateDic.ContainsKey(name))
        {
            return PirateDic[name];
        }


        return null;
    }

    /// <summary>
    /// The result depends only on whether level equals AttackLevel.
    /// </summary>
    private bool JudgeApointDetail(int x, int y, short level, short num)
    {
        if (level == AttackLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 初始化攻击PVE数据
    /// </summary>

    public void InitAttackPirateEnergy(S2CPhysicqueInfo info)
    {
        // Config row 153 gives the energy cap and the base seconds per point. The recovery boost
        // is read in units of 1/10000. For example, 600 s with a boost of 5000 gives 600 / 1.5 =
        // 400 s.
        int attackEnergy = info.physicque;
        int RecoverTime = info.overTime;

        AllAttackEnengy = int.Parse(ExlField_GameConfig.GetArg1(153));
        AddEnergyNeedTime = int.Parse(ExlField_GameConfig.GetArg2(153));

        AddEnergyNeedTime = (int)(AddEnergyNeedTime / (1.0f + (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BODY_POWER_RECOVERY) / 10000f)));

        _EnergyRecoverCountDown = RecoverTime;

        // The remainder of the seconds-to-full gives the time to the next point. For example, 1000
        // % 400 = 200. An exact multiple such as 800 gives 0, so a full 400 is used instead.
        if (RecoverTime > 0)
        {
            AddEnergeCountDown = (RecoverTime % AddEnergyNeedTime);
            if (AddEnergeCountDown == 0)
            {
                AddEnergeCountDown = AddEnergyNeedTime;
            }

        }
        else
        {
            // When the server reports no time left, the next point is added after one second if
            // energy is still below the cap.
            AddEnergeCountDown = 1.0f;
        }

        _AttackEnergy = attackEnergy;

        Game.C2CUpdateAttackPirate();

    }
    int lastEnergyBuff;
    int curEnergyBuff;

    /// <summary>
    /// Advances every attack animation, then regenerates energy only while a cap is configured and
    /// energy is below it.
    /// </summary>
    public void Update(float interval)
    {

        for (int i = 0; i < PVEInforList.Count; i++)
        {
            PVEInforList[i].Update();
        }

        if (AllAttackEnengy != 0)
        {
            if (_AttackEnergy < AllAttackEnengy)
            {
                if ((_EnergyRecoverCountDown) > 0)
                {
                    _EnergyRecoverCountDown -= interval;
                }


                // When the point timer runs out, it restarts at the full interval and one point is
                // added. Game and the server are both told.
                if ((AddEnergeCountDown) > 0)
                {
                    AddEnergeCountDown -= interval;
                }
                else
                {
                    AddEnergeCountDown = AddEnergyNeedTime;
                    _AttackEnergy++;
                    Game.C2CUpdateAttackPirate();
                    GameSendMsg.C2SAttackPirateEnergyChange(1);

                }

                // lastEnergyBuff starts at 0, so the first frame with a non-zero boost, and each
                // later change, sends an energy change message.
                curEnergyBuff = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BODY_POWER_RECOVERY);
                if (curEnergyBuff != lastEnergyBuff)
                {
                    GameSendMsg.C2SAttackPirateEnergyChange(1);
                    lastEnergyBuff = curEnergyBuff;

                }
            }

        }
    }

    /// <summary>
    /// 传送地应调用
    /// </summary>
    public void TelePort()
    {
        // Refreshes the stored player unit used for sorting and for the ring searches.
        WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        ClientRoleInfoUnitX = unit.x;
        ClientRoleInfoUnitY = unit.y;

    }

    public void InitStrongHoldLevel()
    {
        // Only runs Init.
        Init();
    }

    /// <summary>
    /// Loads the stronghold level, config distances, level bounds and attack level, and clears
    /// PirateDic.
    /// </summary>
    private void  Init()
    {
        StrongHoldLevelForPirate = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        ServerId = Singleton<Game>.Instance.ClientRoleInfo.serverId;
        PirateDic.Clear();
        Min = ExlField_PirateRnd.GetMinLevel();
        Max = ExlField_PirateRnd.GetMaxLevel();
        // The value must be "min,max". int.Parse throws if either part is not an integer or the
        // comma is missing.
        object Value = ExlField_GameConfig.GetArg3(72);
        string strValue = Value.ToString();
        string[] TempString;
        TempString = strValue.Split(',');
        MiniDis = int.Parse(TempString[0]);
        MaxDis = int.Parse(TempString[1]);
        AttackLevel = ExlField_PirateRnd.GetAttackLevel();

        // The player position is kept from before when the role or its point is not available yet.
        if (Singleton<Game>.Instance != null && Singleton<Game>.Instance.ClientRoleInfo != null)
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.point != null)
            {
                WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
                ClientRoleInfoUnitX = unit.x;
                ClientRoleInfoUnitY = unit.y;
            }
        }

    }

    /// <summary>
    /// Every attack message received, at most one per startTime. ReSetPirateAttack replays them.
    /// </summary>
    List<S2CPirate> tempAttackList = new List<S2CPirate>();
    /// <summary>
    /// Bases within the distance ring that may be attack sources. It is built only when empty and
    /// shrinks as candidates are rejected.
    /// </summary>
    List<PBPoint> PirateAttackList = new List<PBPoint>();
    /// <summary>
    /// Start time of the attack being handled. Getted sends it to the server.
    /// </summary>
    int startTime;

    /// <summary>
    /// The message is stored before the checks, so an attack rejected now can still be replayed
    /// once the base list arrives.
    /// </summary>
    public void SomeOneAttackMe(S2CPirate info)
    {
        GameDebug.Log(" 收到别海盗基地攻击的消息了，Type为：" + info.type + " starttime" + info.startTime + " level:" + info.level + " num:" + info.num + "时间：" + ((int)(Game.GetServerTimeMilliseconds() / 1000L) - info.startTime));

        foreach (S2CPirate detail in tempAttackList)
        {
            if (detail.startTime == info.startTime)
            {
                tempAttackList.Remove(detail);
                break;
            }
        }

        tempAttackList.Add(info);



        if (World.Instance == null)
        {
            GameDebug.Log("World.Instance为空了 不处理");
            return;
        }

        if (_PirateList.Count == 0)
        {
            GameDebug.Log("海盗基地列表为0 不处理");
            return;
        }

        if (StrongHoldLevelForPirate == 0)
        {
            GameDebug.Log("主城基地等级为0 不处理");
            return;
        }

        if (AttackLevel == -1)
        {
            GameDebug.Log("海盗攻击等级等级为-1 不处理");
            return;
        }

        DetailPVEInfo(info);

    }

    /// <summary>
    /// Replays the stored attacks, then redraws the line of every animation.
    /// </summary>
    public void ResetPirateAttackAndLine()
    {

        ReSetPirateAttack();

        foreach (PirateAnimationData data in PVEInforList)
        {
            data.SetLine();
        }
    }

    /// <summary>
    /// Uses the same checks as SomeOneAttackMe before replaying each stored message.
    /// </summary>
    private void ReSetPirateAttack()
    {
        if (tempAttackList.Count == 0)
        {
            return;
        }

        if (World.Instance == null)
        {
            return;
        }

        if (_PirateList.Count == 0)
        {
            return;
        }

        if (StrongHoldLevelForPirate == 0)
        {
            return;
        }

        if (AttackLevel == -1)
        {
            return;
        }

        foreach (S2CPirate info in tempAttackList)
        {
            DetailPVEInfo(info);
        }

    }

    /// <summary>
    /// startTime is set first because Getted sends it. Type -1 is ignored.
    /// </summary>
    private void DetailPVEInfo(S2CPirate info)
    {
        startTime = info.startTime;
        if (info.type == -1)
        {
            return;
        }

        // Type 0 needs a source base. The searches run in order (base list, saved records, loaded
        // land), and each one calls Getted itself when it succeeds.
        if (info.type == 0)
        {
            if (GetInPirateList())
            {

            }
            else
                if (GetAPointInCache())
                {

                }
                else
                {
                    GetAPointinLand();
                }
            return;
        }

        // An existing animation with the same start time is re-initialised. Type 4 removes it
        // afterwards, and the immediate return keeps the foreach from running on after the Remove.
        foreach (PirateAnimationData data in PVEInforList)
        {
            if (data.PVEInfo.startTime == info.startTime)
            {
                data.InitPVEAnimationData(info);

                Game.PirateAttack();

                if (info.type == 4)
                {
                    PVEInforList.Remove(data);

                }


                return;
            }
        }

        // An unknown start time gets a new animation unless the message is type 4. Game is
        // notified either way.
        if (info.type != 4)
        {
            PirateAnimationData data = new PirateAnimationData();
            data.InitPVEAnimationData(info);
            PVEInforList.Add(data);
        }
        Game.PirateAttack();

    }

    /// <summary>
    /// Looks for an attack source among the server's bases. The candidate list keeps bases with
    /// MiniDis &lt;= distance &lt;= MaxDis; with 10 and 20, a base 15 away qualifies.
    /// </summary>
    private bool GetInPirateList()
    {
        if (_PirateList.Count != 0)
        {
            GameDebug.Log("先从通缉的海盗岛里找");
            if (PirateAttackList.Count == 0)
            {
                for (int i = 0; i < _PirateList.Count; i++)
                {
                    WorldUnit UnitPirate = World.TransformLandToUnit(_PirateList[i].x, _PirateList[i].y);
                    int dis = World.GetDistance(UnitPirate.x, UnitPirate.y, ClientRoleInfoUnitX, ClientRoleInfoUnitY);
                    if (dis <= MaxDis && dis >= MiniDis)
                    {
                        PirateAttackList.Add(_PirateList[i]);
                    }
                }
            }

            int count = PirateAttackList.Count;
            GameDebug.Log("通缉的海盗岛里有 " + count + " 个满足距离条件");

            // Each pass either returns or removes one candidate, so count passes test every
            // candidate once.
            if (count != 0)
            {

                for (int j = 0; j < count; j++)
                {
                    int index1;
                    index1 = (int)(UnityEngine.Random.value * PirateAttackList.Count);
                    WorldUnit unit = World.TransformLandToUnit(PirateAttackList[index1].x, PirateAttackList[index1].y);

                    string save = Singleton<CacheDataManager>.Instance.GetCachePirateData("Pirate" + unit.x + "_" + unit.y);

                    // The cache is tried first. A PlayerPrefs hit is copied into the cache so
                    // later reads find it there.
                    if (string.IsNullOrEmpty(save))
                    {
                        save = UnityEngine.PlayerPrefs.GetString("Pirate" + unit.x + "_" + unit.y);
                        if (!string.IsNullOrEmpty(save))
                        {
                            Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + unit.x + "_" + unit.y, save);

                        }
                    }

                    if (save != null && save != string.Empty)
                    {
                        Hashtable j1 = (Hashtable)NGUIJson.jsonDecode(save);

                        if (j1.ContainsKey("StrongholdLevel") && j1.ContainsKey("DayTime") && j1.ContainsKey("level") && j1.ContainsKey("num"))
                        {


                            short lv = short.Parse(j1["level"].ToString());
                            short pirateNum = short.Parse(j1["num"].ToString());
                            int pirateday = int.Parse(j1["DayTime"].ToString());
                            int pirateStrongholdLevel = int.Parse(j1["StrongholdLevel"].ToString());


                            // A stale record is ignored and the base is taken with AttackLevel and
                            // a count generated for that level.
                            if (pirateStrongholdLevel != StrongHoldLevelForPirate || pirateday != GetDay())
                            {
                                int pirateCount = WorldLandObj.GetPirateNum(AttackLevel);
                                Getted(unit.x, unit.y, AttackLevel, pirateCount);
                                return true;
                            }

                            // A current record is accepted only when its level equals AttackLevel.
                            // Otherwise the base is dropped from the candidates.
                            if (lv == AttackLevel)
                            {
                                int pirateCount = WorldLandObj.GetPirateNum(AttackLevel);
                                Getted(unit.x, unit.y, AttackLevel, pirateCount);
                                return true;
                            }
                            else
                            {
                                PirateAttackList.Remove(PirateAttackList[index1]);
                            }

                        }
                        else
                        {
                            PirateAttackList.Remove(PirateAttackList[index1]);
                        }

                    }
                    else
                    {
                        // A base with no saved record is always accepted.
                        int pirateCount = WorldLandObj.GetPirateNum(AttackLevel);
                        Getted(unit.x, unit.y, AttackLevel, pirateCount);
                        return true;
                    }




                }

                return false;
            }

        }

        return false;

    }

    /// <summary>
    /// Saved records found around the player, gathered once when empty and trimmed as entries are
    /// rejected.
    /// </summary>
    List<PirateData> CachePirateLand = new List<PirateData>();
    /// <summary>
    /// Scans the square from -MaxDis to MaxDis on x and from -MaxDis to MaxDis - 1 on y, skipping
    /// the inner square of MiniDis. With MaxDis 3 and MiniDis 1, that is 7 x 6 - 9 = 33 cells.
    /// </summary>
    private bool GetAPointInCache()
    {

        GameDebug.Log("在缓存中找海盗基地");

        if (CachePirateLand.Count == 0)
        {

            for (int i = -MaxDis; i <= MaxDis; i++)
            {
                for (int j = -MaxDis; j < MaxDis; j++)
                {
                    if (i >= -MiniDis && i <= MiniDis && j >= -MiniDis && j <= MiniDis)//检测范围
                    {
                        continue;
                    }

                    string save = Singleton<CacheDataManager>.Instance.GetCachePirateData("Pirate" + (ClientRoleInfoUnitX + i) + "_" + (ClientRoleInfoUnitY + j));
                    if (string.IsNullOrEmpty(save))
                    {
                        save = UnityEngine.PlayerPrefs.GetString("Pirate" + (ClientRoleInfoUnitX + i) + "_" + (ClientRoleInfoUnitY + j));
                        if (!string.IsNullOrEmpty(save))
                        {
                            Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + (ClientRoleInfoUnitX + i) + "_" + (ClientRoleInfoUnitY + j), save);

                        }
                    }

                    if (save != null && save != string.Empty)
                    {
                        Hashtable j1 = (Hashtable)NGUIJson.jsonDecode(save);
                        if (j1.ContainsKey("StrongholdLevel") && j1.ContainsKey("DayTime") && j1.ContainsKey("level") && j1.ContainsKey("num"))
                        {
                            PirateData pirateTmp = new PirateData();
                            pirateTmp.PointX = (ClientRoleInfoUnitX + i);
                            pirateTmp.PointY = (ClientRoleInfoUnitY + j);
                            pirateTmp.Level = short.Parse(j1["level"].ToString());
                            pirateTmp.num = short.Parse(j1["num"].ToString());
                            pirateTmp.DayTime = int.Parse(j1["DayTime"].ToString());
                            pirateTmp.StrongholdLevel = int.Parse(j1["StrongholdLevel"].ToString());

                            CachePirateLand.Add(pirateTmp);


                        }
                    }
                }
            }
        }
        // As in GetInPirateList, each pass returns or removes one entry, so every entry is tried
        // once.
        if (CachePirateLand.Count > 0)
        {
            int count = CachePirateLand.Count;
            for (int h = 0; h < count; h++)
            {
                int index;
                index = (int)(UnityEngine.Random.value * CachePirateLand.Count);

                // A stale record is taken with AttackLevel and a new count. A current record needs
                // a matching level and keeps its own count.
                if (CachePirateLand[index].StrongholdLevel != StrongHoldLevelForPirate || CachePirateLand[index].DayTime != GetDay())
                {
                    int pirateCount = WorldLandObj.GetPirateNum(AttackLevel);
                    Getted(CachePirateLand[index].PointX, CachePirateLand[index].PointY, AttackLevel, pirateCount);

                    return true;
                }

                if (JudgeApointDetail(CachePirateLand[index].PointX, CachePirateLand[index].PointY, CachePirateLand[index].Level, CachePirateLand[index].num))
                {

                    Getted(CachePirateLand[index].PointX, CachePirateLand[index].PointY, AttackLevel, CachePirateLand[index].num);
                    return true;
                }
                else
                {
                    CachePirateLand.Remove(CachePirateLand[index]);
                }


            }

            return false;
        }
        else
        {
            return false;
        }
    }

    List<WorldLandData> Piratelist = new List<WorldLandData>();
    /// <summary>
    /// Last fallback: it looks at loaded land cells in the same ring that have no saved record and
    /// have either no data or pirate land type. The list is kept between calls and rebuilt only
    /// when empty.
    /// </summary>
    public void GetAPointinLand()
    {
        GameDebug.Log("从地块信息里找海盗岛");
        if (Piratelist.Count == 0)
        {
            WorldLandData ld = null;
            for (int i = -MaxDis; i <= MaxDis; i++)
            {
                for (int j = -MaxDis; j < MaxDis; j++)
                {
                    if (i >= -MiniDis && i <= MiniDis && j >= -MiniDis && j <= MiniDis)//检测范围
                    {
                        continue;
                    }

                    string save = Singleton<CacheDataManager>.Instance.GetCachePirateData("Pirate" + (ClientRoleInfoUnitX + i) + "_" + (ClientRoleInfoUnitY + j));
                    if (string.IsNullOrEmpty(save))
                    {
                        save = UnityEngine.PlayerPrefs.GetString("Pirate" + (ClientRoleInfoUnitX + i) + "_" + (ClientRoleInfoUnitY + j));
                        if (!string.IsNullOrEmpty(save))
                        {
                            Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + (ClientRoleInfoUnitX + i) + "_" + (ClientRoleInfoUnitY + j), save);

                        }
                    }
                    if (string.IsNullOrEmpty(save))
                    {
                        ld = World.Instance.GetWorldLandData(ClientRoleInfoUnitX + i, ClientRoleInfoUnitY + j, false);

                        if (ld != null)
                        {
                            if (ld.Data == null || ld.Data.landType == (int)ENUM_LandType.Pirate)
                            {
                                Piratelist.Add(ld);
                            }
                        }
                    }
                }
            }
        }


        // Then the band from MaxDis out to MaxDis + 50 is searched, keeping only cells loaded with
        // pirate land type. If that finds none, no point is sent.
        if (Piratelist.Count == 0)
        {
            GameDebug.Log("还是没有找到 开始在更远范围找  范围大于最大范围加50  一定可以找到");
            for (int i = -(MaxDis + 50); i <= MaxDis + 50; i++)
            {
                for (int j = -(MaxDis + 50); j < MaxDis + 50; j++)
                {
                    if (i >= -MaxDis && i <= MaxDis && j >= -MaxDis && j <= MaxDis)//检测范围
                    {
                        continue;
                    }
                    WorldLandData ld = World.Instance.GetWorldLandData(ClientRoleInfoUnitX + i, ClientRoleInfoUnitY + j, false);

                    if (ld != null)
                    {
                        if (ld.Data != null)
                        {
                            if (ld.Data.landType == (int)ENUM_LandType.Pirate)
                            {
                                Piratelist.Add(ld);
                            }
                        }
                    }

                }

            }
            if (Piratelist.Count == 0)
            {
                return;
            }
            int index;
            index = (int)(UnityEngine.Random.value * Piratelist.Count);
            int pirateCount = WorldLandObj.GetPirateNum(AttackLevel);
            Getted(Piratelist[index].xIndex, Piratelist[index].yIndex, AttackLevel, pirateCount);

        }
        else
        {
            // A random cell found by the first scan is sent to the server via Getted.
            int index;
            index = (int)(UnityEngine.Random.value * Piratelist.Count);
            int pirateCount = WorldLandObj.GetPirateNum(AttackLevel);
            Getted(Piratelist[index].xIndex, Piratelist[index].yIndex, AttackLevel, pirateCount);
        }
    }



    /// <summary>
    /// Walks _PirateList in its current order, nearest first after sorting, and returns the first
    /// fitting base that is not on cooldown.
    /// </summary>
    public WorldUnit GetPirateUnit(int level, int num, bool containdis = true)
    {

        WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        ClientRoleInfoUnitX = unit.x;
        ClientRoleInfoUnitY = unit.y;




        for (int i = 0; i < _PirateList.Count; i++)
        {
            WorldUnit landUnit = World.TransformLandToUnit(_PirateList[i].x, _PirateList[i].y);

            if (landUnit != null)
            {
                // The loaded land at the chosen base gets a record with the given level and count,
                // and the texture is redrawn.
                if (containdis)
                {
                    // Straight-line distance in units. The first base not on cooldown from 9 up
                    // to but not including 30 away is returned, whatever its level.
                    float distance = (float)UnityEngine.Mathf.Sqrt((landUnit.x - ClientRoleInfoUnitX) * (landUnit.x - ClientRoleInfoUnitX) + (landUnit.y - ClientRoleInfoUnitY) * (landUnit.y - ClientRoleInfoUnitY));


                    if (distance >= 9 && distance < 30)
                    {
                        if (Game.PirateMgr.GetCountDown(landUnit.x, landUnit.y) > 0)
                        {
                            continue;
                        }
                        GetaPiratePoint(landUnit.x, landUnit.y, level, num);

                        WorldLandData data = World.Instance.GetWorldLandData(landUnit.x, landUnit.y, false);

                        if (data != null)
                        {
                            if (data.Data != null)
                            {
                                if (data.Data.landType == (int)ENUM_LandType.Pirate)
                                {
                                    if (data.worldLandObj != null)
                                    {
                                        data.worldLandObj.SetTexture(data);
                                    }
                                }
                            }
                        }
                        return landUnit;
                    }
                }
                else
                {
                    // Without the distance limit, a base fits when JudgePirateUnitDetail accepts
                    // the requested level and count.
                    int countdown = Game.PirateMgr.GetCountDown(landUnit.x, landUnit.y);
                    if (countdown > 0)
                    {
                        continue;
                    }

                    if (JudgePirateUnitDetail(landUnit, level, num))
                    {
                        WorldLandData data = World.Instance.GetWorldLandData(landUnit.x, landUnit.y, false);

                        if (data != null)
                        {
                            if (data.Data != null)
                            {
                                if (data.Data.landType == (int)ENUM_LandType.Pirate)
                                {
                                    if (data.worldLandObj != null)
                                    {
                                        data.worldLandObj.SetTexture(data);
                                    }
                                }
                            }


                        }
                        return landUnit;

                    }




                }


            }
        }




        // With no match, a new default WorldUnit is returned instead of null.
        return new WorldUnit();
    }

    /// <summary>
    /// Picks a random base and forces the given level and count onto it, saving to PlayerPrefs.
    /// </summary>
    public WorldUnit GetRandomPriate(int level, int num)
    {
        int count = _PirateList.Count;


        if (count > 0)
        {

            int index;
            index = (int)(UnityEngine.Random.value * count);

            // Maps the random index into the back half of the list. With count 10, index 3 gives 6
            // and index 9 gives 9, so the pick falls in 5..9. The clamp keeps index2 below count.
            int index2 = (index + count) / 2;
            if (index2 >= count)
            {
                index2 = count - 1;
            }
            WorldUnit FindTargetUnit = World.TransformLandToUnit(_PirateList[index2].x, _PirateList[index2].y);


            if (FindTargetUnit != null)
            {

                SavePirateInfo(FindTargetUnit.x, FindTargetUnit.y, level, num, true);

                WorldLandData data = World.Instance.GetWorldLandData(FindTargetUnit.x, FindTargetUnit.y, false);

                if (data != null)
                {
                    if (data.Data != null)
                    {
                        if (data.Data.landType == (int)ENUM_LandType.Pirate)
                        {
                            if (data.worldLandObj != null)
                            {
                                data.worldLandObj.SetTexture(data);
                            }
                        }
                    }
                }


                return FindTargetUnit;
            }

        }

        // With no bases, the next wider ring is requested and a default unit is returned.
        SendToGetPirate();

        return new WorldUnit();
    }

    /// <summary>
    /// Returns true when a current record has exactly this level and count, or when the record is
    /// stale or missing. In those two cases a new record with the requested values is saved without
    /// PlayerPrefs. A current record that does not match returns false.
    /// </summary>
    private bool JudgePirateUnitDetail(WorldUnit unit, int lv, int num)
    {

        if (Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y) != null)
        {
            int templevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).Level;
            int tempnum = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).num;

            int tempStrongHoldLevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).StrongholdLevel;
            int tempDayTime = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).DayTime;

            if (tempStrongHoldLevel == Game.PirateMgr.StrongHoldLevelForPirate && tempDayTime == GetDay())
            {
                if (templevel == lv && num == tempnum)
                {
                    return true;
                }
            }
            else
            {
                SavePirateInfo(unit.x, unit.y, lv, num, false);

                return true;
            }

        }
        else
        {
            // Without an in-memory record, the cache and then PlayerPrefs are read. The JSON must
            // hold all four keys, or int.Parse throws.
            string save = Singleton<CacheDataManager>.Instance.GetCachePirateData("Pirate" + unit.x + "_" + unit.y);

            if (string.IsNullOrEmpty(save))
            {
                save = UnityEngine.PlayerPrefs.GetString("Pirate" + unit.x + "_" + unit.y);
                if (!string.IsNullOrEmpty(save))
                {
                    Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + unit.x + "_" + unit.y, save);

                }
            }


            if (!string.IsNullOrEmpty(save))
            {

                Hashtable j = (Hashtable)NGUIJson.jsonDecode(save);

                int templevel = int.Parse(j["level"].ToString());
                int tempnum = int.Parse(j["num"].ToString());

                int tempStrongHoldLevel = int.Parse(j["StrongholdLevel"].ToString());
                int tempDayTime = int.Parse(j["DayTime"].ToString());

                if (tempStrongHoldLevel == Game.PirateMgr.StrongHoldLevelForPirate && tempDayTime == GetDay())
                {
                    if (templevel == lv && num == tempnum)
                    {
                        return true;
                    }
                }
                else
                {
                    SavePirateInfo(unit.x, unit.y, lv, num, false);

                    return true;
                }

            }
            else
            {
                SavePirateInfo(unit.x, unit.y, lv, num, false);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns null unless the land is loaded with pirate land type and off cooldown. A valid base
    /// gets a record without PlayerPrefs and a redraw.
    /// </summary>
    private WorldUnit GetaPiratePoint(int x, int y, int level, int num)
    {
        WorldLandData data = World.Instance.GetWorldLandData(x, y, false);

        if (data != null)
        {
            if (data.Data != null)
            {
                if (data.Data.landType == (int)ENUM_LandType.Pirate)
                {
                    int countdown = Game.PirateMgr.GetCountDown(x, y);
                    if (countdown > 0)
                    {
                        return null;
                    }
                    WorldUnit unitTemp = new WorldUnit();
                    unitTemp.x = x;
                    unitTemp.y = y;

                    SavePirateInfo(unitTemp.x, unitTemp.y, level, num, false);
                    if (data.worldLandObj != null)
                    {
                        data.worldLandObj.SetTexture(data);
                    }

                    return unitTemp;
                }
            }
        }

        return null;

    }
    /// <summary>
    /// info holds every find-pirate quest entry from the server. FindPirateList holds those not yet
    /// got when the list was set.
    /// </summary>
    public List<FindPirateInfo> info = new List<FindPirateInfo>();
    public List<FindPirateInfo> FindPirateList = new List<FindPirateInfo>();

    public void InitFindPirateList(List<FindPirateInfo> FindPirate)
    {

        if (info.Count != 0)
        {
            info.Clear();
        }

        info.AddRange(FindPirate);


        if (FindPirateList.Count != 0)
        {
            FindPirateList.Clear();
        }

        for (int i = 0; i < info.Count; i++)
        {
            if (info[i].Geted == false)
            {
                FindPirateList.Add(info[i]);
            }


        }
    }

    /// <summary>
    /// Asks for the first ring only while no bases are known, a guide manager exists,
    /// ISGuideforExit is true and the guide step is not 11.
    /// </summary>
    public void SendToGetPirates()
    {
        if (_PirateList.Count <= 0)
        {
            if (UIGuideMgr.Instance != null)
            {
                if (UIGuideMgr.Instance.ISGuideforExit())
                {
                    if (UIGuideMgr.Instance.GuideId != 11)//巡逻报警引导步骤
                    {
                        GameSendMsg.C2SGetPirates(6);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Widens the request by one ring per call. For example, from 6 it asks for 7, and it stops
    /// asking once the range reaches 20.
    /// </summary>
    public void SendToGetPirate()
    {
        if (PirateRange < SetTextDis)
        {
            PirateRange += 1;

            GameDebug.Log("发送要海盗的消息：  范围是：" + PirateRange);
            GameSendMsg.C2SGetPirates(PirateRange);
        }
    }

    /// <summary>
    /// Assigns quest targets from the most recent batch. LastPirateCount is clamped to Count - 1;
    /// with an empty list it becomes -1, sum is 0 and the method returns.
    /// </summary>
    public void RandomForPirate()
    {
        if (LastPirateCount >= _PirateList.Count)
        {
            LastPirateCount = _PirateList.Count - 1;
        }
        int tempCount = 0;
        // FindPirateTargetOver notifies Game each time it returns true, so the loop condition can
        // also fire that notification.
        while (!FindPirateTargetOver())
        {
            int index;
            // index runs from 0 up to LastPirateCount. With Count 10 and LastPirateCount 4, sum
            // falls in 5..8.
            index = (int)(UnityEngine.Random.value * LastPirateCount);
            int sum = _PirateList.Count - 1 - LastPirateCount + index;
            if (sum < 0 || sum >= _PirateList.Count)
            {
                GameDebug.Log("超过范围了 返回");
                return;
            }
            if (SetWantedPirate(_PirateList[sum], true))
            {
                return;
            }
            tempCount++;
            // Gives up after 1000 failed tries.
            if (tempCount > 999)
            {
                GameDebug.Log("找了1000次都没找到");
                return;
            }


        }
    }

    /// <summary>
    /// Bases still on cooldown are skipped. Returns true only when, after this base, every quest
    /// target has been got.
    /// </summary>
    public bool SetWantedPirate(PBPoint point, bool Force = false)
    {
        WorldUnit tempunit = World.TransformLandToUnit(point.x, point.y);
        int countdown = Game.PirateMgr.GetCountDown(tempunit.x, tempunit.y);
        if (countdown > 0)
        {
            return false;
        }

        FindDetail(tempunit, Force);

        if (FindPirateTargetOver())
        {

            return true;
        }

        return false;
    }


    /// <summary>
    /// With Force, the first target not yet got takes this base with its own level and count. The
    /// record is saved without PlayerPrefs and the base is redrawn.
    /// </summary>
    public void FindDetail(WorldUnit unit, bool Force)
    {
        int lvtemp = 0;
        int ownertemp = 0;
        if (Force)
        {
            for (int l = 0; l < FindPirateList.Count; l++)
            {
                if (FindPirateList[l].Geted == false)
                {
                    lvtemp = FindPirateList[l].FindPirateLevel;
                    ownertemp = FindPirateList[l].num;
                    FindPirateList[l].unit = new WorldUnit();
                    FindPirateList[l].unit.x = unit.x;
                    FindPirateList[l].unit.y = unit.y;
                    FindPirateList[l].Geted = true;
                    SavePirateInfo(unit.x, unit.y, lvtemp, ownertemp, false);
                    SetTexture(unit);
                    return;
                }
            }
        }
        // Otherwise the base's level and count come from a current record, or are generated from
        // Min and Max when the record is stale or missing. Every target is then offered the base.
        int countdown = Game.PirateMgr.GetCountDown(unit.x, unit.y);
        if (countdown > 0)
        {
            return;
        }


        if (Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y) != null)
        {
            lvtemp = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).Level;
            ownertemp = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).num;

            int tempStrongHoldLevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).StrongholdLevel;
            int tempDayTime = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).DayTime;

            // A current record is saved again with the same values, which refreshes the cache and
            // PirateDic.
            if (tempStrongHoldLevel == Game.PirateMgr.StrongHoldLevelForPirate && tempDayTime == GetDay())
            {
                SavePirateInfo(unit.x, unit.y, lvtemp, ownertemp, false);

                for (int l = 0; l < FindPirateList.Count; l++)
                {
                    JudgeFindPirateInfo(FindPirateList[l], unit, lvtemp, ownertemp);
                }
            }
            else
            {
                lvtemp = WorldLandObj.GetPirateLevel(Min, Max, false);
                ownertemp = WorldLandObj.GetPirateNum(lvtemp);
                SavePirateInfo(unit.x, unit.y, lvtemp, ownertemp, false);

                SetTexture(unit);

                for (int l = 0; l < FindPirateList.Count; l++)
                {
                    JudgeFindPirateInfo(FindPirateList[l], unit, lvtemp, ownertemp);
                }
            }

        }
        else
        {
            string save = Singleton<CacheDataManager>.Instance.GetCachePirateData("Pirate" + unit.x + "_" + unit.y);

            if (string.IsNullOrEmpty(save))
            {
                save = UnityEngine.PlayerPrefs.GetString("Pirate" + unit.x + "_" + unit.y);
                if (!string.IsNullOrEmpty(save))
                {
                    Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + unit.x + "_" + unit.y, save);

                }
            }

            if (!string.IsNullOrEmpty(save))
            {
                Hashtable j = (Hashtable)NGUIJson.jsonDecode(save);

                lvtemp = int.Parse(j["level"].ToString());
                ownertemp = int.Parse(j["num"].ToString());
                int tempStrongHoldLevel = int.Parse(j["StrongholdLevel"].ToString());
                int tempDayTime = int.Parse(j["DayTime"].ToString());

                if (tempStrongHoldLevel == Game.PirateMgr.StrongHoldLevelForPirate && tempDayTime == GetDay())
                {
                    SavePirateInfo(unit.x, unit.y, lvtemp, ownertemp, false);

                    for (int l = 0; l < FindPirateList.Count; l++)
                    {
                        JudgeFindPirateInfo(FindPirateList[l], unit, lvtemp, ownertemp);

                    }
                }
                else
                {
                    lvtemp = WorldLandObj.GetPirateLevel(Min, Max, false);
                    ownertemp = WorldLandObj.GetPirateNum(lvtemp);
                    SavePirateInfo(unit.x, unit.y, lvtemp, ownertemp, false);

                    SetTexture(unit);

                    for (int l = 0; l < FindPirateList.Count; l++)
                    {
                        JudgeFindPirateInfo(FindPirateList[l], unit, lvtemp, ownertemp);
                    }
                }

            }
            else
            {
                lvtemp = WorldLandObj.GetPirateLevel(Min, Max, false);
                ownertemp = WorldLandObj.GetPirateNum(lvtemp);
                SavePirateInfo(unit.x, unit.y, lvtemp, ownertemp, false);

                SetTexture(unit);

                for (int l = 0; l < FindPirateList.Count; l++)
                {
                    JudgeFindPirateInfo(FindPirateList[l], unit, lvtemp, ownertemp);
                }
            }
        }
    }

    /// <summary>
    /// A target not yet got, with matching level and count, takes the base once its count is 0 or
    /// less; otherwise count goes down by one. A target with count 2 skips two matching bases and
    /// takes the third.
    /// </summary>
    private void JudgeFindPirateInfo(FindPirateInfo Pirateinfo, WorldUnit unit, int templv, int tempnum)
    {

        {
            if (Pirateinfo.FindPirateLevel == templv && Pirateinfo.num == tempnum && Pirateinfo.Geted == false)
            {


                if (Pirateinfo.count <= 0)
                {
                    Pirateinfo.unit = new WorldUnit();
                    Pirateinfo.unit.x = unit.x;
                    Pirateinfo.unit.y = unit.y;
                    Pirateinfo.Geted = true;
                }
                else
                {
                    Pirateinfo.count--;
                }
            }
        }
    }

    /// <summary>
    /// Redraws only pirate-type land within 20 units of the camera's current unit.
    /// </summary>
    private void SetTexture(WorldUnit unit)
    {

        int x = World.GetDistance(unit.x, unit.y, World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());

        if (x < SetTextDis)
        {

            WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y, false);
            if (data != null)
            {
                if (data.Data != null)
                {
                    if (data.Data.landType == (int)ENUM_LandType.Pirate)
                    {
                        if (data.worldLandObj != null)
                        {
                            data.worldLandObj.SetTexture(data);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// An empty FindPirateList counts as finished at once. Otherwise every entry must be got.
    /// </summary>
    public bool FindPirateTargetOver()
    {
        for (int i = 0; i < FindPirateList.Count; i++)
        {
            if (FindPirateList[i].Geted == false)
            {
                return false;
            }
        }

        // Each finished entry replaces the info entry with the same Index, which moves it to the
        // end of info.
        for (int i = 0; i < FindPirateList.Count; i++)
        {
            for (int j = 0; j < info.Count; j++)
            {
                if (info[j].Index == FindPirateList[i].Index)
                {
                    info.Remove(info[j]);
                    info.Add(FindPirateList[i]);
                    break;
                }
            }
        }
        Game.FindPirateOver();
        return true;
    }

    /// <summary>
    /// Saves the record to PlayerPrefs, then reports the base's land point, the player's land
    /// point, the current attack startTime, the level and the count.
    /// </summary>
    public void Getted(int x, int y, int level, int num)
    {
        GameDebug.Log("找到一个海盗点了");
        SavePirateInfo(x, y, level, num);
        WorldUnit startUnit = World.TransformUnitToLand(x, y);
        GameSendMsg.C2SPointAndType(startUnit.x, startUnit.y, Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y,startTime, level, num, 1);
    }

    /// <summary>
    /// A level or count of -1 is generated, the count from the final level. Every call writes the
    /// cache and PirateDic; PlayerPrefs is written only when SavePrefs is true.
    /// </summary>
    public void SavePirateInfo(int x, int y, int level = -1, int num = -1, bool SavePrefs = true)
    {
        string save = string.Empty;

        Hashtable j = new Hashtable();

        if (level == -1)
        {
            level = WorldLandObj.GetPirateLevel(Min, Max, false);
        }

        if (num == -1)
        {
            num = WorldLandObj.GetPirateNum(level);
        }

        // All four values are stored as strings, and readers parse them back with short.Parse or
        // int.Parse.
        j.Add("level", level.ToString());

        j.Add("num", num.ToString());
        j.Add("StrongholdLevel", StrongHoldLevelForPirate.ToString());
        j.Add("DayTime", GetDay().ToString());

        save = NGUIJson.jsonEncode(j);

        if (SavePrefs)
        {
            UnityEngine.PlayerPrefs.SetString("Pirate" + x + "_" + y, save);
        }
        Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + x + "_" + y, save);


        // Level and count are cast to short for PirateDic.
        Game.PirateMgr.SetADictionary("Pirate" + x + "_" + y, x, y, (short)level, (short)num);
    }

    /// <summary>
    /// Takes the six-digit yyMMdd part of server time as a number and adds one. The value is only
    /// compared for equality, to mark records from another day as stale.
    /// </summary>
    public int GetDay()
    {
        string time = Game.FormatTime(Game.GetServerTimeMilliseconds(), "yyMMdd HH:mm:ss");

        string[] temp = time.Split(' ');

        return int.Parse(temp[0]) + 1;
    }

    public void SetTargetPirate(WorldUnit unit)
    {
        TargetPirateUnit = unit;
    }

    /// <summary>
    /// Both coordinates must be positive, so the default 0 and the reset value -1 both mean no
    /// target.
    /// </summary>
    public bool GetIfHaveTargetPirate()
    {
        if (TargetPirateUnit.x > 0 && TargetPirateUnit.y > 0)
        {
            return true;
        }

        return false;
    }

    public void MoveToTargetPirate()
    {
        // Moves the camera only when a target is set.
        if (TargetPirateUnit.x > 0 && TargetPirateUnit.y > 0)
        {
            World.Instance.GotoPositionByUnit(TargetPirateUnit.x, TargetPirateUnit.y, true, false, 0.3f);
        }
    }

    /// <summary>
    /// The land data is read before the target is reset to -1, so each arrival is handled once. A
    /// land object then gets the blink effect and the arrival marker.
    /// </summary>
    public void MoveToTargetPirateOver()
    {
        if (!GetIfHaveTargetPirate())
        {
            return;
        }

        WorldLandData data = World.Instance.GetWorldLandData(TargetPirateUnit.x, TargetPirateUnit.y, false);
        TargetPirateUnit.x = -1;
        TargetPirateUnit.y = -1;
        if (data != null)
        {
            if (data.worldLandObj != null)
            {
                data.worldLandObj.SetBlinkEffect(TargetPirateUnit.x, TargetPirateUnit.y);
                PriateIsHere.AddPriateIsHere(data.worldLandObj.gameObject);
            }
        }



    }
    /// <summary>
    /// Seek-resource entries. GetResDataByPos and UpdateResInfo match them by pos.
    /// </summary>
    private List<PBSeekResUpdate> _seekResInfos = new List<PBSeekResUpdate>();
    public bool IsPirate = true;
    public KeyValuePair<int, int> CurrentResInfo = default(KeyValuePair<int, int>);
    public List<PBSeekResUpdate> SeekResInfos
    {
        get { return _seekResInfos; }
        set { _seekResInfos = value; }
    }
    /// <summary>
    /// 根据点获取是否有资源数据
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public PBSeekResUpdate GetResDataByPos(int pos)
    {
        // Returns the first entry with this pos, or null after logging.
        var data = _seekResInfos.Find(x => x.pos == pos);
        if (data != null)
        {
            return data;
        }
        else
        {
            GameDebug.Log("没有找到此位置的数据");
            return null;
        }

    }
    /// <summary>
    /// 设置服务器资源信息
    /// </summary>
    /// <param name="info"></param>
    public void InitSeekResInfo(S2CSeekResInfos info)
    {
        // The message's list object is adopted rather than copied; the Clear only empties the
        // previous list.
        if (_seekResInfos.Count != 0)
        {
            _seekResInfos.Clear();
        }
        _seekResInfos = info.infos;
        GameDebug.Log("服务器搜索矿点设置数据");
    }

 
    /// <summary>
    /// 移动到目标资源点
    /// </summary>
    /// <param name="pos"></param>
    public void MoveToTargetRes(PBPoint pos)
    {
        // Closes all panels and converts the view unit to a world unit. A null result or a zero
        // coordinate is treated as not found.
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUnit unit = World.TransformViewUnitToUnit(pos.x, pos.y);
        if (unit == null || unit.x == 0 || unit.y == 0)
        {
            GameDebug.Log("没有找到资源点");
            return;
        }
        //需要转成unit才能切换
        WorldUnit tmpCrtUnit = new WorldUnit();
        tmpCrtUnit.x = World.Instance.GetCurrentUnitX();
        tmpCrtUnit.y = World.Instance.GetCurrentUnitY();
        int dis = World.GetDistance(unit.x,unit.y,tmpCrtUnit.x,tmpCrtUnit.y);
        // Move time is the distance / 20, clamped to 0.5..1 s. A distance of 14 gives 0.7; 5 gives
        // 0.5; 40 gives 1.
        float CrtTime = dis / 20.0f;
        if (CrtTime < 0.5)
            CrtTime = 0.5f;
        if (CrtTime > 1)
            CrtTime = 1.0f;

        World.Instance.GotoPositionByUnit(unit.x, unit.y, true, false, CrtTime);

        // After the move starts, the end-of-move effect is queued, the water is moved to the
        // camera and the world is told to request resources.
        World.Instance.ShowEffectWhenMoveEnd(unit, true);
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();

        World.Instance.SetSendToGetRes();
    }
    /// <summary>
    /// 更新单个矿点信息
    /// </summary>
    /// <param name="ays"></param>
    public  void UpdateResInfo(PBSeekResUpdate ays)
    {
        // Game is notified before the local list changes. A known pos has its type and level
        // updated in place; a new pos is appended.
        Game.S2CSeekResUpdate(ays);
        for (int i = 0; i < _seekResInfos.Count; i++)
        {
            if (_seekResInfos[i].pos == ays.pos)
            {
                _seekResInfos[i].type = ays.type;
                _seekResInfos[i].level = ays.level;
                return;
            }
        }
        _seekResInfos.Add(ays);
    }


}
