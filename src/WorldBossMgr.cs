/*
 * Keeps the world boss state sent by the server: the boss activity list, the per-product cooldown
 * list and the attack-limit countdown. Init methods replace a list wholesale, while the Update and
 * Remove methods edit single entries, and changes are reported to Game through its S2C
 * notifications. Update is ticked from outside and counts RefreshTime down while a cooldown is
 * active, then restores the attack count. When the activity list is replaced or gains a new boss,
 * a local push reminder is rescheduled from the world boss table times.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class WorldBossMgr
{
    /// <summary>
    /// Activity list, matched by worldBossId for updates and removal and by gdId in
    /// GetActivityBossByID.
    /// </summary>
    private List<PBWorldBoss> _WorldBossActivityList = new List<PBWorldBoss>();
    /// <summary>
    /// Cooldown entries, kept one per pair of productId and worldBossId by UpdateOneWorldBossCD.
    /// </summary>
    private List<PBWorldBossCD> _WorldBossCDList = new List<PBWorldBossCD>();

    public List<PBWorldBoss> WorldBossActivityList
    {
        get { return _WorldBossActivityList; }
        set { _WorldBossActivityList = value; }
    }

    public List<PBWorldBossCD> WorldBossCDList
    {
        get { return _WorldBossCDList; }
        set { _WorldBossCDList = value; }
    }

    //刷新时间
    int RefreshTime;
    //剩余攻打次数
    int AttackBossLeftCount;
    //限制的次数
    int AllAttackCount;
    //限制的时间
    int AllAttaclTime;
    //警报CD倒计时
    bool IsWorldBossCountDown = false;


    /// <summary>
    /// Each call while a countdown is active lowers RefreshTime by one, whatever times holds. Once
    /// it is no longer positive, the timer is reset to AllAttaclTime times 60, the attack count
    /// returns to the full limit, and counting stops until WorldBossCD starts it again.
    /// </summary>
    public void Update(float times)
    {
        if (!IsWorldBossCountDown)
        {
            return;
        }

        if (RefreshTime > 0)
        {
            RefreshTime--;
        }
        else
        {
            RefreshTime = AllAttaclTime * 60;
            AttackBossLeftCount = AllAttackCount;
            IsWorldBossCountDown = false;
        }
    }


    //游戏活动BOSS
    public void InitAllWorldBossActivity(PBAllWorldBoss info)
    {
        // Clears before adding, so the list holds exactly the server's bosses. It then notifies
        // Game and reschedules the push reminder.
        if (_WorldBossActivityList.Count != 0)
        {
            _WorldBossActivityList.Clear(); 
        }
        _WorldBossActivityList.AddRange(info.worldBosses);
        Game.S2CAllWorldBossActivity();
        SetTipsWhenOffLine();
    }

    //攻击世界BOSS出征冷却时间
    public void WorldBossCD(S2CWorldBossLimit info)
    {
        // The limit and the time come from the two arguments of the World_Boss_Attack config row;
        // int.Parse throws if either is not numeric.
        AllAttackCount = int.Parse(ExlField_GameConfig.GetArg2((int)ConfigID.World_Boss_Attack));
        AllAttaclTime = int.Parse(ExlField_GameConfig.GetArg1((int)ConfigID.World_Boss_Attack));
        // A zero cdStart or cdEnd means no cooldown: all attacks are left and nothing counts down.
        // Otherwise the attacks left are the limit minus atkCount, and RefreshTime is the seconds
        // from now to cdEnd, so a cdEnd 100 seconds ahead starts it at 100.
        if (info.cdStart == 0 || info.cdEnd == 0)
        {
            RefreshTime = AllAttaclTime;
            AttackBossLeftCount = AllAttackCount;
            IsWorldBossCountDown = false;
            return;
        }
        else
        {
            IsWorldBossCountDown = true;
            AttackBossLeftCount = AllAttackCount - info.atkCount;
            RefreshTime = info.cdEnd - (int)(Game.GetServerTimeMilliseconds() / 1000.0); 
        }
    }

    public int GetWorldBossCDRefreshTime()
    {
        return RefreshTime;
    }

    public int GetWorldBossLeftCount()
    {
        return AttackBossLeftCount;
    }

    //更新世界Boss
    public void UpdateWorldBossActivity(PBWorldBoss info)
    {
        // A boss with the same id is replaced and moved to the end of the list, Game is notified,
        // and the method returns without rescheduling the push. A new id is appended and does
        // reschedule it.
        for (int i = 0; i < _WorldBossActivityList.Count; i++)
        {
            if (_WorldBossActivityList[i].worldBossId == info.worldBossId)
            {
                _WorldBossActivityList.Remove(_WorldBossActivityList[i]);
                _WorldBossActivityList.Add(info);
                Game.S2CUpdateWorldBossActivity(info);
                return;
            }
        }
        _WorldBossActivityList.Add(info);
        Game.S2CUpdateWorldBossActivity(info);
        SetTipsWhenOffLine();
    }

    //查看当前有没有开启中的世界BOSS
    public int HaveStartWorldBoss()
    {
        // Returns the seconds left for the first boss whose state is 0, which becomes zero or
        // negative once its endTime has passed. Returns 0 when no boss is in that state.
        for (int i = 0; i < _WorldBossActivityList.Count; i++)
        {
            if (_WorldBossActivityList[i].state == 0)
            {
                return _WorldBossActivityList[i].endTime - (int)(Game.GetServerTimeMilliseconds() / 1000.0);
            }
        }
        return 0;
    }

    private void SetTipsWhenOffLine()
    {
        // Removes any pending world boss reminder first, so at most one stays queued. It then
        // walks the table and schedules a reminder before the start time of the first row that
        // qualifies.
        if (LocalPushManager.instance != null)
        {
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.WorldBossBeFall);

            long diffInSecond = 0;
            int currentDay = Game.ActivityMgr.GetTime(1, 0);
            int currentHour = Game.ActivityMgr.GetTime(2, 0);
            int currentMinu = Game.ActivityMgr.GetTime(3, 0);
            // Current time on the scale of the table's ShowTime and StartTime; the differences
            // below become milliseconds by multiplying by 3600 and 1000.
            float currentTime = currentDay + currentHour / 60f + currentMinu / 3600f;
            for (int i = 0; i <= ExlDataMgr.WorldBoss.GetRowCount(); i++)
            {
                ExlRow row = ExlDataMgr.WorldBoss.GetRowByIndex(i);
                if (row != null)
                {
                    string bossName = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_WorldBoss.BossName).ToString());
                    int showTime = (int)row.GetRowField(ExlField_WorldBoss.ShowTime);
                    int startTime = (int)row.GetRowField(ExlField_WorldBoss.StartTime);
                    // When ShowTime is after StartTime, the next start may lie in the following
                    // cycle. Past ShowTime, 168 is added to reach the next StartTime; before
                    // StartTime, the current cycle's start is used; between the two, the row
                    // schedules nothing.
                    if (showTime > startTime)
                    {
                        if (currentTime > showTime)
                        {
                            float dayDiff = startTime - currentTime + 168f;
                            diffInSecond = (long)(dayDiff * 3600f * 1000f);
                            // Only a start more than 300000 ms (five minutes) away gets a
                            // reminder, placed five minutes early. diffInSecond then holds that
                            // moment as absolute server milliseconds, and the loop stops at this
                            // row.
                            if (diffInSecond > 300000L)
                            {
                                diffInSecond -= 300000L;
                                if (diffInSecond > 0)
                                {
                                    diffInSecond += Game.GetServerTimeMilliseconds();
                                    LocalPushManager.instance.AddPushMsg((int)LocalPushManager.PushMsgId.Ntf_WorldBossBeFallLocalNotification, (int)LocalPushManager.PushMsgKey.WorldBossBeFall, diffInSecond, true, bossName);
                                    break;
                                }
                            }
                        }
                        else if (currentTime < startTime)
                        {
                            float dayDiff = startTime - currentTime;
                            diffInSecond = (long)(dayDiff * 3600f * 1000f);
                            if (diffInSecond > 300000L)
                            {
                                diffInSecond -= 300000L;
                                if (diffInSecond > 0)
                                {
                                    diffInSecond += Game.GetServerTimeMilliseconds();
                                    LocalPushManager.instance.AddPushMsg((int)LocalPushManager.PushMsgId.Ntf_WorldBossBeFallLocalNotification, (int)LocalPushManager.PushMsgKey.WorldBossBeFall, diffInSecond, true, bossName);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When ShowTime is not after StartTime, the row qualifies only while the
                        // current time is from ShowTime up to, but not including, StartTime.
                        if (currentTime >= showTime && currentTime < startTime)
                        {
                            float dayDiff = startTime - currentTime;
                            diffInSecond = (long)(dayDiff * 3600f * 1000f);
                            if (diffInSecond > 300000L)
                            {
                                diffInSecond -= 300000L;
                                if (diffInSecond > 0)
                                {
                                    diffInSecond += Game.GetServerTimeMilliseconds();
                                    LocalPushManager.instance.AddPushMsg((int)LocalPushManager.PushMsgId.Ntf_WorldBossBeFallLocalNotification, (int)LocalPushManager.PushMsgKey.WorldBossBeFall, diffInSecond, true, bossName);
                                    break;
                                }
                            }
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Removes the first entry with the id, and notifies Game even when none matched.
    /// </summary>
    public void RemoveWorldBossActivity(int worldbossid)
    {
        for (int i = 0; i < _WorldBossActivityList.Count; i++)
        {
            if (_WorldBossActivityList[i].worldBossId == worldbossid)
            {
                _WorldBossActivityList.Remove(_WorldBossActivityList[i]);
                break;
            }
        }
        Game.S2CAllWorldBossActivity();
    }

    //游戏活动BossCD
    public void InitAllWorldBossCDS(S2CWorldBossCDs infos)
    {
        // Replaces the cooldown list with the server's entries.
        if (_WorldBossCDList.Count != 0)
        {
            _WorldBossCDList.Clear();
            
        }
        _WorldBossCDList.AddRange(infos.worldBossCDs);
    }

    //更新世界BossCD
    public void UpdateOneWorldBossCD(PBWorldBossCD info)
    {
        // Updates or inserts by productId and worldBossId: a matching entry is removed, the new
        // one is appended, and Game is notified.
        for (int i = 0; i < _WorldBossCDList.Count; i++)
        {
            if (_WorldBossCDList[i].productId == info.productId && _WorldBossCDList[i].worldBossId == info.worldBossId)
            {
                _WorldBossCDList.Remove(_WorldBossCDList[i]);
                break;
            }
        }
        _WorldBossCDList.Add(info);

        Game.S2CUpdateWorldBossCD(info);
    }

    /// <summary>
    /// Seconds left on a cooldown: lastCD plus a configured duration minus the current server
    /// seconds, then minus the BossTimeCutDown boost total. Returns -1 when no entry matches.
    /// Example: lastCD 1000, duration 600, now 1300 and boost 50 give 250.
    /// </summary>
    public int GetWorldBossCDTime(int ACProduceID, int worldbossid)
    {
        for (int i = 0; i < _WorldBossCDList.Count; i++)
        {
            if (_WorldBossCDList[i].productId == ACProduceID && _WorldBossCDList[i].worldBossId == worldbossid)
            {
                return (int)(WorldBossCDList[i].lastCD + int.Parse(ExlField_GameConfig.GetArg2(155)) - Game.GetServerTimeMilliseconds() / 1000) - Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BossTimeCutDown);
            }
        }
        return -1;
    }

    /// <summary>
    /// 根据ID 获得 活动世界boss
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public PBWorldBoss GetActivityBossByID(int id)
    {
        for (int i = 0; i < _WorldBossActivityList.Count; i++)
        {
            if (_WorldBossActivityList[i].gdId == id)
            {
                return _WorldBossActivityList[i];
            }
        }
        return null;
    }


    /// <summary>
    /// 获取GdId根据BossId
    /// </summary>
    /// <param name="Bossid"></param>
    /// <returns></returns>
    public int GetGDId(int Bossid)
    {
        // Returns 0 when no activity has the boss id.
        for (int i = 0; i < _WorldBossActivityList.Count; i++)
        {
            if (_WorldBossActivityList[i].worldBossId == Bossid)
            {
                return _WorldBossActivityList[i].gdId;
            }
        }
        return 0;
    }

    /// <summary>
    ///获取活动Boss 根据BossId
    /// </summary>
    /// <param name="Bossid"></param>
    /// <returns></returns>
    public PBWorldBoss GetWorldBossActivity(int Bossid)
    {
        for (int i = 0; i < _WorldBossActivityList.Count; i++)
        {
            if (_WorldBossActivityList[i].worldBossId == Bossid)
            {
                return _WorldBossActivityList[i];
            }
        }
        return null;
    }

    public void ClickWorldBossFromWorld(int BossGdID, PBPoint point)
    {
        ExlRow BossRow = ExlDataMgr.WorldBoss.GetRowById(BossGdID);
        if (BossRow == null)
        {
            return;
        }
        // The window opens only when the boss is both in the table and in the activity list.
        PBWorldBoss bossActivity = Game.WorldBossMgr.GetActivityBossByID(BossGdID);
        if (bossActivity == null)
        {
            return;
        }
        BossState  type = (BossState)bossActivity.state;
        float Time = 0;
        // Time is in hours. For a started boss it is the time left to endTime, so 7200 seconds
        // gives 2. Otherwise it is the table's EndTime plus AddTime/3600 minus the current time,
        // with 168 added when negative. It is multiplied back by 3600 when passed to the UI.
        if (type == BossState.Start)
        {
            Time = (bossActivity.endTime - (int)(Game.GetServerTimeMilliseconds() / 1000.0)) / 3600f;
        }
        else
        {
            int day = Game.ActivityMgr.GetTime(1, 0);
            int hour = Game.ActivityMgr.GetTime(2, 0);
            int minu = Game.ActivityMgr.GetTime(3, 0);
            float currentTime = day + hour / 60f + minu / 3600f;
            int closetime = (int)BossRow.GetRowField(ExlField_WorldBoss.EndTime);
            int addtime = (int)BossRow.GetRowField(ExlField_WorldBoss.AddTime);
            float netTime = closetime + addtime / 3600f;
            Time = netTime - currentTime;
            if (Time < 0)
            {
                Time = Time + 168f;
            }
        }

        ComponentBase ComBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldBoss/WorldBossUI", 0);
        WorldBossUI WorldUI = (WorldBossUI)ComBase;
        WorldUI.InitWorldBossUI(BossRow, type, bossActivity, Time * 3600, point);
    }


    public bool CanAttackWorldBoss()
    {
        // Fails and pushes a message carrying the required level when the CVBase building is below
        // the World_Boss_BaseLevel config value.
        int Level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        int NeedLevel = int.Parse(ExlField_GameConfig.GetArg1((int)ConfigID.World_Boss_BaseLevel));
        if (Level < NeedLevel)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false, new object[] { NeedLevel });
            return false;
        }
        return true;
    }

}
