/*
 * Keeps the client's own marches, keyed by march id, and a list of watch tower entries, and
 * answers many small queries over them. Init replaces the march dictionary from a full list,
 * UpdateMyBattleMarchInfo applies one change at a time, and the watch tower methods replace or
 * remove entries matched by id and type; each of these ends by calling
 * Game.OnWathTowerInfoTriggerSt. Update advances the locally held timers of every march and of
 * type 1 and type 2 watch entries by the frame interval, clamping each at its target, so position
 * and remaining-time queries read current progress between updates. Most queries are linear scans
 * that return the first match the enumeration reaches.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MyMarchListMgr
{
    //我的行军信息
    public Dictionary<int, PBMarchInfo> MyBattleMarchInfoList = new Dictionary<int, PBMarchInfo>();

    //瞭望塔的信息
    public List<S2CWatchInfo> WatchTowerInfoList = new List<S2CWatchInfo>();

    /// <summary>
    /// Scratch reference used only inside Update to hold the watch entry being advanced; after the
    /// loop it still points at the last entry.
    /// </summary>
    S2CWatchInfo _info = null;

    public MyMarchListMgr()
    {
    }

    /// <summary>
    /// 初始化玩家行军信息
    /// </summary>
    /// <param name="list"></param>
    public void Init(List<PBMarchInfo> list)
    {
        // Clearing first makes Init a full replacement of the marches; WatchTowerInfoList is not
        // touched here.
        MyBattleMarchInfoList.Clear();

        foreach (PBMarchInfo item in list)
        {
            // When the input repeats a march id, the first entry is kept and later ones are
            // skipped entirely, including the pirate handling below.
            if (!MyBattleMarchInfoList.ContainsKey(item.marchId))
            {
                MyBattleMarchInfoList.Add(item.marchId, item);

                // For marchType 20, 21 or 22 with a positive pirateId, the pirate at the target is
                // recorded in Game.PirateMgr and its land tile may be repainted.
                if (item.marchType == 20 || item.marchType == 21 || item.marchType == 22) 
                {
                    if (item.pirateId > 0) 
                    {
                        // PirateMgr receives the coordinates after TransformLandToUnit, not the
                        // raw target values.
                        WorldUnit unit = World.TransformLandToUnit(item.target.x, item.target.y);
                        ExlRow row = ExlDataMgr.PirateData.GetRowById(item.pirateId);
                        if (null != row)
                        {
                            // The number comes from GetPrivateNum and the level from the table
                            // row; a missing row skips both the save and the repaint.
                            int monsterNum = ExlField_PirateData.GetPrivateNum(item.pirateId);
                            int monsterLevel = (int)row.GetRowField(ExlField_PirateData.Pirate_LV);
                            Game.PirateMgr.SavePirateInfo(unit.x, unit.y, monsterLevel, monsterNum, true);
                            // World.Instance may be null; the save to PirateMgr above happens
                            // either way.
                            if (null != World.Instance)
                            {
                                WorldLandData lanData = World.Instance.GetWorldLandData(unit.x, unit.y);
                                // A null lanData passes this outer test but fails the inner one,
                                // so a repaint needs an existing land entry with a worldLandObj,
                                // landType 11 and the player being in the world view.
                                if (null == lanData || (null != lanData.Data && lanData.Data.landType == 11))
                                {
                                    if (WorldUIMain.Instance.isInWorld && null != lanData && null != lanData.worldLandObj)
                                    {
                                        lanData.worldLandObj.SetTexture(lanData);
                                    }
                                }
                            }
                        }
                    }            
                }
            }
        }

        // Fired once after the whole list is processed, not once per march.
        Game.OnWathTowerInfoTriggerSt();
    }

    /// <summary>
    /// 更新玩家出征信息
    /// </summary>
    /// <param name="info"></param>
    public void UpdateMyBattleMarchInfo(PBMarchInfo info)
    {
        //如果信息有变更
        if (MyBattleMarchInfoList.ContainsKey(info.marchId))
        {
            //删除部队
            if (info.state == 100)
            {
                // State 100 on a known march removes it; any other state replaces the stored
                // object with the incoming one.
                MyBattleMarchInfoList.Remove(info.marchId);
            }
            else
            {
                MyBattleMarchInfoList[info.marchId] = info;
            }
        }
        else
        {
            // An unknown march is added only if its state is not 100 and its roleId equals the
            // client's role_id, so a removal for an unknown id or another player's march changes
            // nothing.
            if (info.state != 100 &&  info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                MyBattleMarchInfoList.Add(info.marchId, info);
        }

        // Fires even when the dictionary did not change, for example for another player's march.
        Game.OnWathTowerInfoTriggerSt();
    }

    /// <summary>
    /// 根据index得到某次行军的刀去出发的MarchId
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int GetBattleMarchIdByIndex(int x, int y)
    {
        // Returns the first march aimed at (x, y) whose state is 4 or 5; -1 is the not-found value
        // callers must check.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.target.x == x &&  item.Value.target.y == y)
            {
                if (item.Value.state == 5 || item.Value.state == 4)
                {
                    return item.Value.marchId;
                }       
            }     
        }
        return -1;
    }

    /// <summary>
    /// 根据marchId获取行军信息
    /// </summary>
    /// <param name="marchId"></param>
    /// <returns></returns>
    public PBMarchInfo GetBattleMarchById(int marchId)
    {
        // Scans the values although the dictionary is keyed by marchId; Init and
        // UpdateMyBattleMarchInfo always add under item.marchId, so this finds the same entry a
        // key lookup would, or null.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.marchId == marchId)
            {
                return item.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// 是否在建设要塞的行军
    /// </summary>
    /// <returns></returns>
    public bool IfHaveWonderMarch() 
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // A marchType 25 march counts in every state except 6.
            if (item.Value.marchType == 25)
            {
                if (item.Value.state != 6)
                {
                    return true;
                }
                
            }
        }

        return false;
    }

    public bool IfHaveRepariMarch() 
    {
        // True for any marchType 9 march in any state; IfHaveAllianceMarch checks the same type
        // but also needs state 12.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.marchType == 9)//repari
            {
                return true;
            }
        }

        return false;
    }

    public bool IfHaveStoreRes() 
    {
        // True as soon as one march has marchType 23 or 24.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.marchType == 24 || item.Value.marchType == 23)
            {
                return true;
            }
        }

        return false;
    }

    public net_pb.PBMarchInfo GetBattleMarchByMarchType(int marchType) 
    {
        // With several marches of this type, which one is returned depends on enumeration order;
        // null when none.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.marchType == marchType)
            {
                return item.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取传送时是否有迁城行军
    /// </summary>
    /// <returns></returns>
    public bool CanTeleport() 
    {
        if (MyBattleMarchInfoList.Count == 0)
        {
            return true;
        }

        // Teleport is allowed only when every march is marchType 24; one march of any other type
        // blocks it. For example types 24 and 24 give true, 24 and 9 give false.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.marchType != 24)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 获取资源返回行军的当前坐标
    /// </summary>
    /// <returns></returns>
    public WorldUnit  getResBackUnit() 
    {
        // (-1, -1) is the result when no marchType 24 march exists.
        WorldUnit wu=new WorldUnit ();
        wu.x = -1;
        wu.y = -1;
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // For each marchType 24 march the animated position is preferred, and a linear
            // estimate from origin to target is used when there is no WorldMarchMgr or that
            // position has a zero coordinate.
            if(item.Value.marchType == 24)
            {
                //先求出行军Pixel座标
                WorldMarchMgr worldmarches = World.Instance.GetWorldMarchMgr(item.Value.marchId);
                if (worldmarches != null)
                {
                    WorldUnit pixelCoord = new WorldUnit();
                    pixelCoord.x = (int)worldmarches.GetAnimationPosition().x;
                    pixelCoord.y = (int)worldmarches.GetAnimationPosition().y;
                    // A zero x or y is treated as no usable position, which sends the march to the
                    // estimate below.
                    if (pixelCoord.x != 0 && pixelCoord.y != 0)
                    {
                        GameDebug.Log("处理前的坐标："+pixelCoord.x+ " "+pixelCoord.y);
                        // Returns at the first march with a usable animated position, converted
                        // from pixels to land coordinates.
                        wu = World.TransformPixelToLand(pixelCoord.x, pixelCoord.y);
                        GameDebug.Log("处理后的坐标：" + wu.x + " " + wu.y);
                        return wu;
                    }
                }
                //求出Land作标
                float percent = item.Value.curTime / item.Value.targetTime;
                // Update caps curTime at targetTime, and Mathf.Lerp clamps its factor to 0..1. For
                // example origin (10,20), target (30,20) and percent 0.25 give (15,20).
                wu.x = Mathf.RoundToInt(Mathf.Lerp(item.Value.origin.x, item.Value.target.x, percent));
                wu.y = Mathf.RoundToInt(Mathf.Lerp(item.Value.origin.y, item.Value.target.y, percent));
                // The estimate does not return, so with several such marches a later estimate
                // overwrites an earlier one.
                GameDebug.Log("处理后的坐标：" + wu.x + " " + wu.y);
            }
        }
        return wu;
    }

    /// <summary>
    /// 根据坐标Land坐标得行军
    /// </summary>
    /// <returns></returns>
    public PBMarchInfo GetBattleMarchByIndex(int x, int y, int type = 0)
    {
        // The type argument is compared with state, not marchType; 0 accepts any state.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.target.x == x  && item.Value.target.y == y )
            {
                if (type == 0)
                {
                    return item.Value;
                }
                else if (item.Value.state == type)
                {
                    return item.Value;
                }
            }
        }

        return null;
    }


    /// <summary>
    /// 根据rallyId判断是否有集结部队
    /// </summary>
    /// <param name="rallyid"></param>
    public bool HaveRallyByRallyID(int rallyid)
    {
        foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // True when any march carries this rallyId, whatever its state.
            if (item.Value.rallyId == rallyid)
            {
                return true;
            }
        }
        return false;
    }

    public bool RallyByRallyIDReached(int rallyid)
    {
        foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.rallyId == rallyid )//在Reach路上的部队
            {
                // Only a march of this rally in state 12 makes the result true.
                if (item.Value.state == 12)//Reach完成退回
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveRally(bool containPVE = false)
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // A march counts as a rally when marchType is 6 in any state, or 21 in state 1, 7 or
            // 9.
            if (item.Value.marchType == 6 || (item.Value.marchType == 21 && (item.Value.state == 1 ||
                                                                             item.Value.state == 7 ||
                                                                             item.Value.state == 9)))//集结中，军团集结
            {
                if (containPVE)
                {
                    return true;
                }
                //如果不包含pve集结则需判断pirateId(pirateId 不为0为pve)
                if (item.Value.pirateId <= 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 根据坐标Land坐标得行军
    /// </summary>
    /// <returns></returns>
    public PBMarchInfo GetBattleMarchByMarchType(int x, int y, int type = 0, bool ContainReturn = true)
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // type 0 accepts any marchType, otherwise marchType must equal type; with
            // ContainReturn false a match in state 6 is skipped and the scan goes on to later
            // marches.
            if (item.Value.target.x == x && item.Value.target.y == y)
            {
                if (type == 0)
                {           
                    if (ContainReturn)
                    {
                        return item.Value;
                    }
                    else 
                    {
                        if (item.Value.state != 6)
                        {
                            return item.Value;
                        }
                    }
                    
                }
                else if (item.Value.marchType == type)
                {
                    if (ContainReturn)
                    {
                        return item.Value;
                    }
                    else
                    {
                        if (item.Value.state != 6)
                        {
                            return item.Value;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 根据RallyID得行军
    /// </summary>
    /// <param name="Rallyid"></param>
    /// <returns></returns>
    public PBMarchInfo GetByRallyID(int Rallyid)
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // Returns the first march with this rallyId, or null.
            if (item.Value.rallyId == Rallyid)
            {
                return item.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// 根据formatoio得行军
    /// </summary>
    /// <param name="formationID"></param>
    /// <returns></returns>
    public PBMarchInfo GetMarchByID(int formationID)
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // Matches on formationId, not marchId.
            if (item.Value.formationId == formationID)
            {
                return item.Value;
            }

        }

        return null;
    }

    /// <summary>
    /// 效验当前行军带走飞船数量
    /// </summary>
    /// <param name="shipId"></param>
    /// <returns></returns>
    public int GetMarchShipNumById(int shipId)
    {
        int iNum = 0;
        // Each ship entry whose value equals shipId adds the troop values whose key equals that
        // entry's key, summed over all marches. For example ship {key 2, value 7} with troop {key
        // 2, value 50} gives 50 for shipId 7.
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            foreach (PBIntKeyValue ship in item.Value.ship)
            {
                if (shipId == ship.value)
                {
                    foreach (PBIntKeyValue troop in item.Value.troop)
                    {
                        if (troop.key == ship.key)
                        {
                            iNum += troop.value;
                        }
                    }
                }
            }
        }
        return iNum;
    }

    /// <summary>
    /// 检查英雄如果带英雄出征，则不是在城内
    /// </summary>
    /// <returns></returns>
    public bool isHeroInCity()
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // Any march whose heroLevel is not -1, including 0, makes the result false; with no
            // marches the result is true.
            if (item.Value.heroLevel != -1)
            {
                return false;

            }
        }

        return true;
    }

    /// <summary>
    /// 是否在帮壶贡的行军
    /// </summary>
    /// <returns></returns>
    public bool IfHaveAllianceMarch()
    {
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            // Needs both marchType 9 and state 12.
            if (item.Value.marchType == 9)
            {
                if (item.Value.state == 12)
                {
                    return true;
                }

            }
        }

        return false;
    }

    public void RemoveWatchTowerInfoList(S2CWatchInfo watch)
    {
        // Only the first entry matching both id and type is removed, and the break right after
        // Remove keeps the enumerator from moving on over the changed list.
        foreach (S2CWatchInfo item in WatchTowerInfoList)
        {
            if (item.id == watch.id && item.type == watch.type)
            {
                WatchTowerInfoList.Remove(item);
                break;
            }
        }

        // Fires even when no entry matched.
        Game.OnWathTowerInfoTriggerSt();
    }

    public S2CWatchInfo GetWatchTowerInfoByIdAndType(long id, int type)
    {
        // Returns null when no entry has both this id and this type.
        foreach (S2CWatchInfo item in WatchTowerInfoList)
        {
            if (item.id == id && item.type == type)
            {
                return item;
            }
        }
        return null;
    }

    public void UpdateWatchTowerInfoList(S2CWatchInfo watch)
    {
        // Drops the first entry with the same id and type, then appends the new one, so an updated
        // entry moves to the end of the list.
        foreach (S2CWatchInfo item in WatchTowerInfoList)
        {
            if (item.id == watch.id && item.type == watch.type)
            {
                WatchTowerInfoList.Remove(item);
                break;
            }
        }

        WatchTowerInfoList.Add(watch);

        Game.OnWathTowerInfoTriggerSt();
    }

    public void Update(float interval)
    {
        // Type 1 entries advance hint.march.currTime and type 2 entries advance track.time, each
        // capped at its total; other types are left alone.
        for (int i = 0; i < WatchTowerInfoList.Count; i++)
        {
            _info = WatchTowerInfoList[i];

            if (_info.type == 1)
            {
                if(_info.hint!=null && _info.hint.march!=null)
                {
                    _info.hint.march.currTime += interval;
                    if (_info.hint.march.currTime > _info.hint.march.targetTime)
                        _info.hint.march.currTime = _info.hint.march.targetTime;
                }
            }

            if (_info.type == 2)
            {
                if (_info.track != null && _info.track != null)
                {
                    _info.track.time += interval;
                    if (_info.track.time > _info.track.totalTime)
                        _info.track.time = _info.track.totalTime;
                }
            }

        }

        // Every march advances curTime and is clamped to targetTime, which keeps the ratio in
        // getResBackUnit at most 1 and the remaining time in GetPirateAttackMarch at least 0.
        foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
        {
            item.Value.curTime += interval;
            if (item.Value.curTime > item.Value.targetTime)
                item.Value.curTime = item.Value.targetTime;
        }

    }


    public void OnWatchTowerInfoRemove(int id)
    {

        // Only a type 1 entry with this id is removed; it is handed to Game.OnDoWatchTowerInfoRm
        // before the break ends the loop.
        foreach (S2CWatchInfo item in WatchTowerInfoList)
        {
            if (item.id == id && item.type == 1)
            {
                WatchTowerInfoList.Remove(item);
                Game.OnDoWatchTowerInfoRm(item);
                break;
            }
        }

        Game.OnWathTowerInfoTriggerSt();
    }

    /// <summary>
    /// 远征部队
    /// </summary>
    /// <returns></returns>
    public PBMarchInfo GetPirateAttackMarch()
    {
        PBMarchInfo info = null;
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> item in MyBattleMarchInfoList)
        {
            if (item.Value.marchType == 20 || item.Value.marchType == 21 || item.Value.marchType == 22)
            {
                if (info == null)
                {
                    info = item.Value;
                }
                else
                {
                    // Keeps the march with the least targetTime minus curTime among types 20, 21
                    // and 22; the strict comparison makes a later march win a tie. For example
                    // remaining 30 then 12 returns the 12 one; null when there is none.
                    info = info.targetTime - info.curTime < item.Value.targetTime - item.Value.curTime ? info : item.Value;
                }
            }
        }
        return info;
    }

    public bool IfInMyWatchAnimationList(long roleid)//判断我是否是瞭望塔的一员
    {
        // True when any type 2 entry has a non-null track whose trackRoleId equals roleid.
        for (int i = 0; i < WatchTowerInfoList.Count; i++)
        {
            if (WatchTowerInfoList[i].type == 2)
            {
                if (WatchTowerInfoList[i].track != null)
                {
                    if (WatchTowerInfoList[i].track.trackRoleId == roleid)
                    {
                        return true;
                    }
                }
            }
        }


        return false;
    }

}
