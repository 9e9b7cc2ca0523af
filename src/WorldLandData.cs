/*
 * Tracks one world-map tile's runtime visuals. It holds the tile's map data and server resource
 * record, spawns and destroys effect prefabs under the world's parents, and runs timed effects
 * from Update. Each timed transition works the same way: a Set method stores a callback and a
 * flag, and may spawn a buffer prefab. Update then adds up RealTime.deltaTime, and after a fixed
 * delay the End method clears the flag, fires the stored callbacks once and resets them.
 * SetPosition must run before position-based effects, and worldLandObj must be set for effects
 * placed from its parent transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldLandData
{
    /// <summary>
    /// Backing field for Data; assign through the property so xIndex and yIndex stay in step with
    /// it.
    /// </summary>
    private SWorldLandData _Data;
    /// <summary>
    /// Mirrors Data.xIndex/yIndex; -1 means no data is assigned. UpdatePirateEffect converts these
    /// back to land coordinates when its countdown ends.
    /// </summary>
    public short xIndex = -1;
    public short yIndex = -1;
    /// <summary>
    /// Server resource record for the tile. burnEndTime drives the fire effects, type and level
    /// choose buffer placement, and roleId is handed to rally and defence marks. RemoveLandEffect
    /// clears it.
    /// </summary>
    public net_pb.PBRss res;
    public WorldLandObj worldLandObj;
    /// <summary>
    /// At most one of bufferEffect and CrossServerEffect exists at a time, because both play
    /// methods destroy both before spawning.
    /// </summary>
    private GameObject bufferEffect;
    private GameObject CrossServerEffect;
    private GameObject battleEffect;
    private GameObject trackEffect;

    //联盟集结点动画
    private GameObject RallyEffect;
    //联盟防御点动画
    private GameObject DefenceEffect;
    public GameObject PirateEffect;
    public GameObject AttackEffect;
    public GameObject BombEffect;

    public delegate void OnBattleEffectDel(object userData);
    /// <summary>
    /// Multicast: each SetTeleportEffect call adds a handler with +=. EndTeleportEffect invokes
    /// them all once with the last stored userData, then clears them.
    /// </summary>
    private OnBattleEffectDel battleEffectDel = null;
    private object battleEffectData = null;

    public delegate void OnTowerChangeEffectDel(object userData);
    private OnTowerChangeEffectDel TowerChangeEffectDel = null;
    private object TowerChangeEffectData = null;

    public delegate void OnTransmitEffectDel(object userData);
    /// <summary>
    /// Shared by SetTransmitEffect and SetDeadEffect. Whichever of EndTransmitEffect or
    /// EndDeadEffect runs first invokes and clears the handlers registered by both.
    /// </summary>
    private OnTransmitEffectDel TransmitEffectDel = null;
    private object TransmitEffectData = null;


    public delegate void OnTransCityEffectDel(object userData);
    private OnTransCityEffectDel TransCityEffectEve = null;
    private object TransCityEffectData = null;

    public float val = 0;

    /// <summary>
    /// Tile position in the land parent's local space, set by SetPosition. Buffer, cross-server,
    /// track and rally/defence placement read it.
    /// </summary>
    private float xPosition = 0;
    private float yPosition = 0;

    public SWorldLandData Data
    {
        get { return _Data; }
        set
        {
            _Data = value;

            if (_Data != null && _Data.landType == 102)
            {
                UnityEngine.Debug.LogError("-------------------");
            }

            // Null data resets the mirrors to -1 rather than leaving stale coordinates.
            if (_Data != null)
            {
                xIndex = _Data.xIndex;
                yIndex = _Data.yIndex;
            }
            else
            {
                xIndex = -1;
                yIndex = -1;
            }
        }
    }

    /// <summary>
    /// Fixed local Z depths: the cross-server effect uses -20, while battle, attack, bomb and
    /// pirate effects use -80.
    /// </summary>
    private const float bufferEffectZ = -20;
    private const float battleEffectZ = -80;

    public void SetPosition(float x, float y)
    {
        xPosition = x;
        yPosition = y;
    }

    private void DestroyOwnerTx()
    {
        if (worldLandObj != null)
        {
            worldLandObj.DestroyOwnerTx();
        }
    }

    private void DestroyBufferEffect()
    {
        if (bufferEffect != null)
        {
            GameObject.Destroy(bufferEffect);
            bufferEffect = null;
        }
    }

    private void DestroyCrossServerEffect()
    {
        if (CrossServerEffect != null)
        {
            GameObject.Destroy(CrossServerEffect);
            CrossServerEffect = null;
        }
    }

    private void DestroyBattleEffect()
    {
        if (battleEffect != null)
        {
            GameObject.Destroy(battleEffect);
            battleEffect = null;
        }
    }

    /// <summary>
    /// Removes the owner marker, battle effect and wonder effect unconditionally. By contrast,
    /// DestroyAllBattleAndWonderEffect keeps the battle effect while the burn is still running.
    /// </summary>
    private void DestroyAllBattleEffect()
    {
        DestroyOwnerTx();
        DestroyBattleEffect();
        if (worldLandObj != null)
            worldLandObj.DestoryWonderEffect();
    }

    /// <summary>
    /// The battle effect is removed only once the server time from PayAcvitityList.xDateSeconds()
    /// reaches res.burnEndTime. With no res, it is never removed here.
    /// </summary>
    private void DestroyAllBattleAndWonderEffect()
    {
        DestroyOwnerTx();
        if (res != null)
        {
            if(double.Parse(PayAcvitityList.xDateSeconds()) >= res.burnEndTime)
            {
                DestroyBattleEffect();
            }
        }
        if (worldLandObj != null)
            worldLandObj.DestoryWonderEffect();
    }

    /// <summary>
    /// Tears down the tile's effects but leaves timed-effect flags and callbacks untouched.
    /// UnDisplayLand ends a pending teleport separately.
    /// </summary>
    public void DestroyAll()
    {
        EndPlayLimitBuff();
        DestroyCrossServerEffect();
        DestroyAllBattleEffect();
        DestroyTrackEffect();
        DestroyRallyAndDefenceEffect();
        DestroyPirateEffect();
    }

    /// <summary>
    /// Called each frame by the owner: timed transitions run first, then burn expiry, limit-buff
    /// expiry and the pirate countdown.
    /// </summary>
    public void Update()
    {
        PlayTeleportEffect();
        PlayTransmitEffect();
        PlayTransCityEffect();
        UpdateRssTime();
        UpdateLimitBuff();
        UpdatePirateEffect();
    }

    /// <summary>
    /// Accumulator so the limit buff's expiry is checked about once per second instead of every
    /// frame.
    /// </summary>
    float currBuffTime = 0;
    net_pb.PBBoostsLimitCount currBuff;
    private void UpdateLimitBuff()
    {
        if (currBuff != null)
        {
            // Example: with 0.016 s frames, about 63 frames pass before currBuffTime exceeds 1. It
            // then resets to 0, and server time in seconds (milliseconds / 1000) is compared
            // against end_time.
            currBuffTime += RealTime.deltaTime;
            if (currBuffTime > 1)
            {
                currBuffTime = 0;

                long time = Game.GetServerTimeMilliseconds() / 1000;
                if (time > currBuff.end_time)
                {
                    EndPlayLimitBuff();
                }
            }
        }
    }

    private void EndPlayLimitBuff()
    {
        currBuff = null;
        currBuffTime = 0;
        DestroyBufferEffect();
    }

    /// <summary>
    /// Removes the fire once burnEndTime has passed. The xDateSeconds string is parsed on every
    /// frame.
    /// </summary>
    private void UpdateRssTime()
    {
        if (res != null)
        {
            if (double.Parse(PayAcvitityList.xDateSeconds()) >= res.burnEndTime)
            {
                DestroyBattleEffect();
            }
        }
    }

    float teleportTime = 0;
    bool isTeleport = false;

    /// <summary>
    /// Gohome only chooses the prefab; both variants end after 1.5 seconds through
    /// PlayTeleportEffect and EndTeleportEffect.
    /// </summary>
    public void SetTeleportEffect(OnBattleEffectDel del, object userData , bool Gohome = false)
    {
        battleEffectDel += del;
        battleEffectData = userData;

        isTeleport = true;
        teleportTime = 0;
        if(Gohome)
            PlayBufferEffect("Prefabs/Animation/WorldGoHome");
        else
            PlayBufferEffect("Prefabs/Animation/WorldTeleport");
    }

    bool IsTransCityEffect = false;
    float TransCityEffectTime = 0;
    /// <summary>
    /// Same flow as teleport, but PlayTransCityEffect ends it after 1 second, and
    /// EndTransCityEffect leaves the buffer prefab in place.
    /// </summary>
    public void SetTransCityEffect( OnTransCityEffectDel del,  object userData)
    {
        TransCityEffectEve += del;
        TransCityEffectData = userData;
        IsTransCityEffect = true;
        TransCityEffectTime = 0;
        PlayBufferEffect("Prefabs/Animation/WorldTeleport");
    }



    /// <summary>
    /// Also called from UnDisplayLand, so it must cope with no pending callback. The buffer effect
    /// is destroyed either way, while teleportTime is reset only when a callback ran.
    /// </summary>
    private void EndTeleportEffect()
    {
        isTeleport = false;
        DestroyBufferEffect();

        if (battleEffectDel != null)
        {
            battleEffectDel(battleEffectData);
            battleEffectData = null;
            battleEffectDel = null;

            teleportTime = 0;
        }
    }


    float TowerChangeTime = 0;
    bool IsTowerChange = false;
    /// <summary>
    /// The tower-change prefab stays after the effect ends; only the next buffer play or
    /// DestroyBufferEffect removes it.
    /// </summary>
    public void SetTowerChangeEffect(OnTowerChangeEffectDel del, object userData)
    {
        IsTowerChange = true;
        TowerChangeEffectDel += del;
        TowerChangeEffectData = userData;
        TowerChangeTime = 0;
        PlayBufferEffect("Prefabs/Animation/WorldAllianceBuildingEffect");
    }

    private void EndTowerChangeEffect()
    {
        IsTowerChange = false;
        if (TowerChangeEffectDel != null)
        {
            TowerChangeEffectDel(TowerChangeEffectData);
            TowerChangeEffectData = null;
            TowerChangeEffectDel = null;
            TowerChangeTime = 0;
        }
    }

    bool IsDeadEffect = false;
    float DeadTime = 0;
    /// <summary>
    /// Drives three independent timers (teleport, tower change and death), each ending after 1.5
    /// seconds of accumulated real time.
    /// </summary>
    private void PlayTeleportEffect()
    {
        if (isTeleport)
        {
            teleportTime += RealTime.deltaTime;
            if (teleportTime >= 1.5f)
            {
                EndTeleportEffect();
            }
        }

        if (IsTowerChange)
        {
            TowerChangeTime += RealTime.deltaTime;
            if (TowerChangeTime >= 1.5f)
            {
                EndTowerChangeEffect();
            }
        }

        if(IsDeadEffect)
        {
            DeadTime += RealTime.deltaTime;
            if (DeadTime >= 1.5f)
            {
                EndDeadEffect();
            }
        }
    }

    float TransmitTime = 0;
    bool IsTransmitEffect = false;
    //传送阵动画
    public void SetTransmitEffect(OnTransmitEffectDel del, object userData)
    {
        IsTransmitEffect = true;
        TransmitEffectDel += del;
        TransmitEffectData = userData;
        TransmitTime = 0;
        PlayBufferEffect("Prefabs/Animation/WorldAllianceBuildingEffect");
    }

    //玩家死亡动画
    public void SetDeadEffect(OnTransmitEffectDel del, object userData)
    {
        IsDeadEffect = true;
        TransmitEffectDel += del;
        TransmitEffectData = userData;
        DeadTime = 0;
    }
    private void EndDeadEffect()
    {
        IsDeadEffect = false;
        if (TransmitEffectDel != null)
        {
            TransmitEffectDel(TransmitEffectData);
            TransmitEffectData = null;
            TransmitEffectDel = null;
            DeadTime = 0;
        }
    }

    private void PlayTransmitEffect()
    {
        if (IsTransmitEffect)
        {
            TransmitTime += RealTime.deltaTime;
            if (TransmitTime >= 1.5f)
            {
                EndTransmitEffect();
            }
        }
    }

    private void EndTransmitEffect()
    {
        IsTransmitEffect = false;
        if (TransmitEffectDel != null)
        {
            TransmitEffectDel(TransmitEffectData);
            TransmitEffectData = null;
            TransmitEffectDel = null;
            TransmitTime = 0;
        }
    }


    /// <summary>
    /// Ends after 1 second rather than 1.5.
    /// </summary>
    private void PlayTransCityEffect()
    {
        if (IsTransCityEffect)
        {
            TransCityEffectTime += RealTime.deltaTime;
            if (TransCityEffectTime >= 1)
            {
                EndTransCityEffect();
            }
        }
    }

    private void EndTransCityEffect()
    {
        IsTransCityEffect = false;
        if (TransCityEffectEve != null)
        {
            TransCityEffectEve(TransCityEffectData);
            TransCityEffectData = null;
            TransCityEffectEve = null;
            TransCityEffectTime = 0;
        }
    }


    /// <summary>
    /// Always clears the current buff first, so a null or empty list just removes the effect. Only
    /// the first entry with id 58 whose end_time is still ahead of server time in seconds is kept
    /// and shown; later entries are ignored.
    /// </summary>
    public void SetLimitBuffer(List<net_pb.PBBoostsLimitCount> buffers)
    {
        EndPlayLimitBuff();
        if (buffers == null || buffers.Count == 0)
            return;
        
        foreach (var a in buffers)
        {
            if (a.id == 58)
            {
                long time = Game.GetServerTimeMilliseconds() / 1000;
                if (time < a.end_time)
                {
                    currBuff = a;
                    PlayBufferEffect("Prefabs/Animation/WorldBaohu");
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Replaces any buffer or cross-server effect. Placement changes only when res.type is 5, using
    /// the rank ExlField_WorldBuilding returns for its level. Other resources, and ranks outside 1
    /// to 6, keep the position and scale AddChild gives. Example: rank 3 with the tile at (200,
    /// 300) is placed at (215, 390, 0) with scale 21.
    /// </summary>
    private void PlayBufferEffect(string path)
    {
        DestroyBufferEffect();
        DestroyCrossServerEffect();

        GameObject bufferOjj = (GameObject)GameAssetCache.LoadPrefab(path, false, true, true);
        bufferEffect = NGUITools.AddChild(World.Instance.WorldLandParent, bufferOjj);

        if (res != null && res.type == 5)
        {
            int rank = ExlField_WorldBuilding.GetWorldBuildRank(res.type, res.level);
            if (rank == 1)
            {
                bufferEffect.transform.localPosition = new Vector3(xPosition, yPosition + 110, 0);
                bufferEffect.transform.localScale = new Vector3(15, 15, 15);
            }
            else if (rank == 2)
            {
                bufferEffect.transform.localPosition = new Vector3(xPosition, yPosition + 100, 0);
                bufferEffect.transform.localScale = new Vector3(20, 20, 20);
            }
            else if (rank == 3)
            {
                bufferEffect.transform.localPosition = new Vector3(xPosition + 15, yPosition + 90, 0);
                bufferEffect.transform.localScale = new Vector3(21, 21, 21);
            }
            else if(rank == 4)
            {
                bufferEffect.transform.localPosition = new Vector3(xPosition + 40, yPosition + 100, 0);
                bufferEffect.transform.localScale = new Vector3(22, 22, 22);
            }
            else if (rank == 5)
            {
                bufferEffect.transform.localPosition = new Vector3(xPosition, yPosition + 90, 0);
                bufferEffect.transform.localScale = new Vector3(25, 25, 25);
            }
            else if (rank == 6)
            {
                bufferEffect.transform.localPosition = new Vector3(xPosition + 10, yPosition + 90, 0);
                bufferEffect.transform.localScale = new Vector3(25, 25, 25);
            }
        }
    }

    /// <summary>
    /// Unlike buffer effects, always sits 64 above the tile at bufferEffectZ and keeps the prefab's
    /// own scale.
    /// </summary>
    private void PlayCrossServerEffect(string path)
    {
        DestroyBufferEffect();
        DestroyCrossServerEffect();

        GameObject CrossObj = (GameObject)GameAssetCache.LoadPrefab(path, false, true, true);
        CrossServerEffect = NGUITools.AddChild(World.Instance.WorldLandParent, CrossObj);

        CrossServerEffect.transform.localPosition = new Vector3(xPosition, yPosition + 64, bufferEffectZ);
        CrossServerEffect.transform.localScale = CrossObj.transform.localScale;
    }

    /// <summary>
    /// Dispatches on a land state. States 1 and 6 rebuild the burn effect, then clear the owner and
    /// wonder effects. State 2 removes the battle effect and, unless res.type is 6, lets
    /// worldLandObj apply its own effect. States 3 to 5 go to PlayEffect, and 20 shows the
    /// cross-server prefab. Other values do nothing.
    /// </summary>
    public void SetLandEffect(int state)
    {
        if (state == 1 || state == 6)
        {
            PlayEffect(1);
            // Runs after PlayEffect(1), so a fire spawned while res.burnEndTime is still ahead
            // survives. Once the burn time is reached, the fire is removed.
            DestroyAllBattleAndWonderEffect();
        }
        else if (state == 2)
        {
            if (battleEffect != null)
            {
                GameObject.Destroy(battleEffect);
                battleEffect = null;
            }

            if (res != null && res.type == 6)
            {
                return;
            }
            if (worldLandObj != null)
                worldLandObj.SetLandEffect();
        }
        else if (state == 3)
            PlayEffect(3);
        else if (state == 4)
            PlayEffect(4);
        else if (state == 5)
            PlayEffect(5);
        else if (state == 20)
            PlayCrossServerEffect("Prefabs/Animation/WorldBaohuCrossServer");


    }

    /// <summary>
    /// Path choice: states 1 and 3 show fire only while the current time is at or before
    /// res.burnEndTime, state 4 always shows smoke and state 5 always shows fire. Example: state 3
    /// with no res leaves the path empty, so the old effect is destroyed and nothing new spawns.
    /// </summary>
    private void PlayEffect(int state)
    {
        if (battleEffect != null)
        {
            GameObject.Destroy(battleEffect);
            battleEffect = null;
        }

        string path = string.Empty;
        if (res != null)
        {
            if(double.Parse(PayAcvitityList.xDateSeconds()) <= res.burnEndTime)
            {
                path = "Prefabs/Animation/WorldFire";
            }
        }

        if (state == 3)
        {

        }
        else if (state == 4)
        {
            path = "Prefabs/Animation/WorldSmoke";
        }
        else if (state == 5)
        {
            path = "Prefabs/Animation/WorldFire";
        }

        if (path != string.Empty)
        {
            GameObject battleOjj = (GameObject)GameAssetCache.LoadPrefab(path, false, true, true);
            battleEffect = NGUITools.AddChild(World.Instance.WorldLandParent, battleOjj);
            // Without worldLandObj, the effect keeps the position AddChild gives it.
            if (worldLandObj != null)
            {
                battleEffect.transform.localPosition = new Vector3(worldLandObj.transform.parent.localPosition.x, worldLandObj.transform.parent.localPosition.y, battleEffectZ);
            }
            battleEffect.transform.localScale = battleOjj.transform.localScale;
        }
    }

    public void RemoveLandEffect()
    {
        res = null;
        DestroyAll();
    }

    /// <summary>
    /// Detaches the tile from its display object. It hides the object, deactivates its ResMgr and
    /// resets it. It then removes res and all effects, ends any pending teleport (firing its
    /// callback) and drops the reference.
    /// </summary>
    public void UnDisplayLand()
    {
        worldLandObj.isDisplay = false;
        if (worldLandObj != null && worldLandObj.ResMgr != null)
        {
            worldLandObj.ResMgr.Active = false;
        }
        worldLandObj.Reset();

        RemoveLandEffect();
        EndTeleportEffect();

        worldLandObj = null;
    }


    /// <summary>
    /// Shows the tracking marker only when some watch-tower entry tracks exactly this point. A null
    /// point or no match leaves the marker removed.
    /// </summary>
    public void SetTrackingImg(net_pb.PBPoint point)
    {
        DestroyTrackEffect();
        if (point == null)
            return;
        foreach(net_pb.S2CWatchInfo a in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if(a.track != null)
            {
                if(a.track.point != null)
                {
                    if(a.track.point.x.Equals(point.x))
                    {
                        if(a.track.point.y.Equals(point.y))
                        {
                            ShowTrackEffct("Prefabs/WorldUI/WorldLandTrackPath");
                            return;
                        }
                    }
                }
            }
        }
    }

    private void ShowTrackEffct(string path)
    {
        DestroyTrackEffect();
        GameObject trackOjj = (GameObject)GameAssetCache.LoadPrefab(path, false, true,true);
        // Parented to WorldEffectParent rather than the land parent, placed 40 above the tile at z
        // -110 and tilted -45 degrees on X.
        trackEffect = NGUITools.AddChild(World.Instance.WorldEffectParent, trackOjj);
        trackEffect.transform.localPosition = new Vector3(xPosition, yPosition + 40, -110);
        trackEffect.transform.localEulerAngles = new Vector3(-45, 0, 0);
    }

    private void DestroyTrackEffect()
    {
        if (trackEffect != null)
        {
            GameObject.Destroy(trackEffect);
            trackEffect = null;
        }
    }

    /// <summary>
    /// Fire-and-forget: each call overwrites the field, and Unity destroys the instance after 2.5
    /// seconds. Requires worldLandObj.
    /// </summary>
    public void PlayAttackEffect()
    {
        GameObject attackObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/AttackEffect", false, true, true);
        AttackEffect = NGUITools.AddChild(World.Instance.WorldLandParent, attackObj);
        float y = worldLandObj.transform.parent.localPosition.y + 15;
        AttackEffect.transform.localPosition = new Vector3(worldLandObj.transform.parent.localPosition.x,y, battleEffectZ);
        AttackEffect.transform.localScale = attackObj.transform.localScale;
        GameObject.Destroy(AttackEffect, 2.5f);
    }

    /// <summary>
    /// Same pattern as the attack effect, but 105 below the tile's parent position and destroyed
    /// after 5 seconds.
    /// </summary>
    public void PlayBombEffect()
    {
        GameObject attackObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/WorldBomb", false, true, true);
        BombEffect = NGUITools.AddChild(World.Instance.WorldLandParent, attackObj);
        float Y = worldLandObj.transform.parent.localPosition.y - 105;
        BombEffect.transform.localPosition = new Vector3(worldLandObj.transform.parent.localPosition.x, Y, battleEffectZ);
        BombEffect.transform.localScale = attackObj.transform.localScale;
        GameObject.Destroy(BombEffect, 5f);
    }

    /// <summary>
    /// countdown is in seconds and is reduced by real frame time in UpdatePirateEffect; calling
    /// again restarts it.
    /// </summary>
    public void SetPirateEffect(int countdown)
    {
        DestroyPirateEffect();
        PirateCountDown = countdown;
        HavePirateCD = true;
        GameObject attackObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/WorldFire", false, true, true);
        PirateEffect = NGUITools.AddChild(World.Instance.WorldLandParent, attackObj);
        float Y = worldLandObj.transform.parent.localPosition.y - 105;
        PirateEffect.transform.localPosition = new Vector3(worldLandObj.transform.parent.localPosition.x, Y, battleEffectZ);
        PirateEffect.transform.localScale = attackObj.transform.localScale;
    }

    private void DestroyPirateEffect()
    {
        if (PirateEffect != null)
        {
            GameObject.Destroy(PirateEffect);
            PirateEffect = null;
        }
        HavePirateCD = false;
        PirateCountDown = 0;
    }

    bool HavePirateCD = false;
    float PirateCountDown = 0;
    /// <summary>
    /// At zero, the effect is removed first, which clears HavePirateCD so the message goes out
    /// once. The tile's unit index is then converted back to land coordinates for C2SPirateTimeEnd.
    /// </summary>
    private void UpdatePirateEffect()
    {
        if (HavePirateCD)
        {
            PirateCountDown -= RealTime.deltaTime;
            if(PirateCountDown <= 0)
            {
                DestroyPirateEffect();
                WorldUnit unit = World.TransformUnitToLand(xIndex, yIndex);
                GameSendMsg.C2SPirateTimeEnd(unit.x , unit.y);
            }
        }
    }

    /// <summary>
    /// Either mark can appear on its own, and both are cleared first, so passing 0 for both removes
    /// them. Offsets depend on the level band; at level 14, the rally mark sits at (x+145, y+220)
    /// and the defence mark at (x-85, y+240). Marks receive res.roleId when res is set.
    /// </summary>
    public void SetRallyMark(int rallyType,int DefendType,int level)
    {
        DestroyRallyAndDefenceEffect();
        if(rallyType > 0)
        {

            GameObject rallyOjj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldRallyMark", false, true,true);
            RallyEffect = NGUITools.AddChild(World.Instance.WorldLandParent, rallyOjj);
            RallyEffect.transform.localPosition = new Vector3(xPosition+115+ getRallyX(level), yPosition+240+ getRallyY(level), -10);
            RallyEffect.transform.localScale = rallyOjj.transform.localScale;

            if(res != null)
                RallyEffect.GetComponent<WorldRallyMark>().InitRoleID(res.roleId);
        }

        if(DefendType > 0)
        {
            GameObject defenceOjj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldDefenceMark", false, true,true);
            DefenceEffect = NGUITools.AddChild(World.Instance.WorldLandParent, defenceOjj);
            DefenceEffect.transform.localPosition = new Vector3(xPosition-125 + getDefendX(level), yPosition+260 + getDefendY(level), -10);
            DefenceEffect.transform.localScale = defenceOjj.transform.localScale;

            if (res != null)
                DefenceEffect.GetComponent<WorldRallyMark>().InitRoleID(res.roleId);
        }
    }

    /// <summary>
    /// Level bands are up to 7, 12, 16, 20 and 25; levels above 25 get 0.
    /// </summary>
    private float getRallyX(int level)
    {
        if(level <= 7)
        {
            return -20;
        }
        else if(level <= 12)
        {
            return -20;
        }
        else if(level <= 16)
        {
            return 30;
        }
        else if(level <= 20)
        {
            return 30;
        }
        else if(level <= 25)
        {
            return 30;
        }

        return 0;
    }

    private float getRallyY(int level)
    {
        if(level <= 7)
        {
            return -20;
        }
        else if(level <= 12)
        {
            return -40;
        }
        else if(level <= 16)
        {
            return -20;
        }
        else if(level <= 20)
        {
            return 0;
        }
        else if(level <= 25)
        {
            return 0;
        }


        return 0;
    }

    /// <summary>
    /// Uses the same level bands as the rally offsets with its own values; above 25 it returns 0.
    /// </summary>
    private float getDefendX(int level)
    {
        if(level <= 7)
        {
            return 30;
        }
        else if(level <= 12)
        {
            return 20;
        }
        else if(level <= 16)
        {
            return 40;
        }
        else if(level <= 20)
        {
            return 30;
        }
        else if(level <= 25)
        {
            return 20;
        }
        return 0;
    }

    private float getDefendY(int level)
    {
        if(level <= 7)
        {
            return -20;
        }
        else if(level <= 12)
        {
            return -40;
        }
        else if(level <= 16)
        {
            return -20;
        }
        else if(level <= 20)
        {
            return 0;
        }
        else if(level <= 25)
        {
            return 0;
        }
        return 0;
    }

    private void DestroyRallyAndDefenceEffect()
    {
        if (RallyEffect != null)
        {
            GameObject.Destroy(RallyEffect);
            RallyEffect = null;
        }

        if(DefenceEffect != null)
        {
            GameObject.Destroy(DefenceEffect);
            DefenceEffect = null;
        }
    }
}
