/*
 * Client-side cache and helper for alliance bosses. The ProcessS2C handlers store server replies
 * (per-part boss info, the current battle, summon cooldowns, damage rank, kill-time rank), and
 * most of them then notify Game. The query methods combine that cache with the AllianceBossPart
 * and AllianceBossMonster tables to work out part state, remaining weekly kills and damage bonus.
 * The static helpers open windows, run the summon-and-teleport flow and send requests. State
 * answers are only meaningful after ProcessS2CAllianceBossInfos has filled ListBossinfos.
 */
#region

using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;
using LitJson;

#endregion

/// <summary>
///     联盟Boss管理器
/// </summary>
public class AllianceBossMgr
{
    public bool CurrIfOnlcikAllianceBoss;
    /// <summary>
    /// Static and shared by all instances; filled lazily by GetBossHealthColor and keyed by 1-based
    /// Colour table row index, plus any fallback entries added for unknown keys.
    /// </summary>
    private static Dictionary<int, Color> _mapBossHealthColor; //boss血量颜色
    /// <summary>
    /// Static and filled lazily by GetModesNameColor with grades 1 to 3 only.
    /// </summary>
    private static Dictionary<int, Color> _mapPartGradeBGColor; //boss难度颜色

    /// <summary>
    /// Replaced by ProcessS2CAllianceBossInfo and ProcessS2CAllianceBossChange; GetWorldBossCDTime
    /// treats each entry's value as a start time in seconds.
    /// </summary>
    private PBIntMap _bossCdTimes;

    /// <summary>
    ///     副本内boss血量信息
    /// </summary>
    private PBAllianceBossBattle _bossBattleInfo;

    /// <summary>
    ///     联盟boss伤害排序
    /// </summary>
    private S2CAllianceBossHurtRank _rankHurtInfo;

    /// <summary>
    ///     联盟击杀boss时间排行
    /// </summary>
    private S2CAllianceBossKillTimeRank _rankTimes;

    /// <summary>
    ///     客户端返回的BOSS信息
    /// </summary>
    private List<PBAllianceBossInfo> _listBossinfos = new List<PBAllianceBossInfo>();

    public AllianceBossMgr()
    {
    }

    /// <summary>
    ///     玩家是否可以选择改BOSS（攻击）
    /// </summary>
    /// <param name="bossRes"></param>
    /// <returns></returns>
    public bool CanSelectWorldMonster(PBRss bossRes)
    {
        if (bossRes == null)
        {
            return false;
        }

        //判断怪物是否是玩家联盟
        if (bossRes.allianceId != Game.AlliancesMgr.AllianceInfo.id)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127174);
            return false;
        }
        return true;
    }

    /// <summary>
    ///     打开联盟BOSS选择信息界面
    /// </summary>
    /// <param name="bossRes"></param>
    public void SelectWorldMonster(PBRss bossRes)
    {
        if (bossRes == null)
        {
            return;
        }
        // The window is opened first and then initialized with the boss resource it should show.
        var temp = (AllianceBossInfoUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceBossInfoUI", 0);
        temp.InitialNormalWorld(bossRes);
    }

    /// <summary>
    ///     是否拥有联盟BOSS
    /// </summary>
    /// <returns></returns>
    public bool IfOwnAllianceBoss()
    {
        // Reads the global manager's battle; a battle object whose bossId or partId is zero counts
        // as no boss.
        var tempInfo = Game.AlliancesBossMgr.BossBattleInfo;
        if (tempInfo != null && tempInfo.bossId != 0 && tempInfo.partId != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    ///     是否拥有活跃度宝箱可以领取
    /// </summary>
    /// <returns></returns>
    public bool IfOwnAllianceActiveOpint()
    {
        int bossPartId;
        var rows = ExlDataMgr.AllianceBossPart.GetRowCount();
        var tempBool = false;
        // The loop runs over the table's rows. GetRowByIndex may return null for an index, and
        // that row is skipped.
        for (int i = 0; i < rows; i++)
        {
            var row = ExlDataMgr.AllianceBossPart.GetRowByIndex(i);
            if (row != null)
            {
                // int.Parse on the field text throws if the table cell is not numeric.
                bossPartId = int.Parse(row.GetRowField(ExlField_AllianceBossPart.BossPartID).ToString());
                var statusPart = GetBossPartState(bossPartId);
                if (statusPart == AllianceBossState.Nothing || statusPart == AllianceBossState.UnLock)
                {
                    var activeCost = int.Parse(row.GetRowField(ExlField_AllianceBossPart.ActiveValue).ToString());
                    // True as soon as any part that is not passed costs no more active value than
                    // the alliance holds, e.g. ActiveValue 300 with activePoint 500.
                    if (activeCost <= GetAllianceActivePoint())
                    {
                        tempBool = true;
                        break;
                    }
                }
            }
            // Reached only when no break happened, so the result stays false unless a qualifying
            // row was found.
            tempBool = false;
        }
        return tempBool;
    }

    /// <summary>
    ///     是否拥有可以挑战的BOSS
    /// </summary>
    /// <returns></returns>
    public bool IfOwnAlliancBossUnlock()
    {
        // Same scan as IfOwnAllianceActiveOpint, but a part qualifies when it is not passed and
        // still has weekly kills left.
        int bossPartId;
        var rows = ExlDataMgr.AllianceBossPart.GetRowCount();
        var tempBool = false;
        for (int i = 0; i < rows; i++)
        {
            var row = ExlDataMgr.AllianceBossPart.GetRowByIndex(i);
            if (row != null)
            {
                bossPartId = int.Parse(row.GetRowField(ExlField_AllianceBossPart.BossPartID).ToString());
                var statusPart = GetBossPartState(bossPartId);
                if (statusPart == AllianceBossState.Nothing || statusPart == AllianceBossState.UnLock)
                {
                    if (GetAllianceBossLeftWeedKillNum(bossPartId) > 0)
                    {
                        tempBool = true;
                        break;
                    }
                }
            }
            tempBool = false;
        }
        return tempBool;
    }

    /// <summary>
    ///     判断是否有排行版本信息
    /// </summary>
    /// <param name="battleId"></param>
    /// <returns></returns>
    public bool HasBattleRankInfo(int battleId)
    {
        // False means the cached damage rank is missing or belongs to another battle, so the rank
        // must be requested again before BossHurtRanks is read.
        if (RankHurtInfo == null)
        {
            return false;
        }
        if (RankHurtInfo.battleId != battleId)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    ///     获取boss剩余周击杀次数
    /// </summary>
    /// <param name="partId"></param>
    /// <returns></returns>
    public int GetAllianceBossLeftWeedKillNum(int partId)
    {
        // Weekly allowance from the part table minus the server's weekKillNum, e.g. 3 allowed and
        // 1 killed gives 2. With no server info for the part the full allowance is returned. The
        // result can drop below zero, and callers only test for greater than zero.
        var allWeedKillNums = ExlField_AllianceBossPart.GetPartAttackTimes(partId);
        var tempBoss = GetAllianceBossInfo(partId);
        if (tempBoss != null)
        {
            return allWeedKillNums - tempBoss.weekKillNum;
        }
        return allWeedKillNums;
    }

    /// <summary>
    ///     获取该boss信息
    /// </summary>
    /// <param name="partId"></param>
    /// <returns></returns>
    public PBAllianceBossInfo GetAllianceBossInfo(int partId)
    {
        // List.Find returns the first info with this part id, or null when the server sent none.
        var tempBoss = ListBossinfos.Find(item => item.partId == partId);
        return tempBoss;
    }

    /// <summary>
    /// Returns the boss's part row that matches the current battle's part; if no battle matches, it
    /// returns the boss's first part row, and null when the boss has no parts.
    /// </summary>
    public ExlRow GetHighestPartDataForPassBoss(ExlRow bossRow)
    {
        var bossId = bossRow.GetRowFieldInt(ExlField_AllianceBoss.BossID);
        var listParts = ExlField_AllianceBossPart.GetPartsForBossId(bossId);
        if (listParts.Count == 0)
        {
            return null;
        }
        if (BossBattleInfo != null)
        {
            for (int i = 0; i < listParts.Count; i++)
            {
                if (listParts[i].GetRowFieldInt(ExlField_AllianceBossPart.BossPartID) == BossBattleInfo.partId)
                {
                    return listParts[i];
                }
            }
        }
        return listParts[0];
    }

    /// <summary>
    ///     判断boss是否锁定
    /// </summary>
    /// <param name="bossId"></param>
    /// <returns></returns>
    public bool BossIsLock(int bossId)
    {
        // The boss that owns the first unlocked part in table order is treated as open. Any other
        // boss is locked unless some server info for it has pass set to 1.
        var maxPartId = GetPassMaxPartId();
        var rowPart = ExlDataMgr.AllianceBossPart.GetRowById(maxPartId);
        var maxBossId = rowPart.GetRowFieldInt(ExlField_AllianceBossPart.BossID);
        if (maxBossId == bossId)
        {
            return false;
        }
        if (ListBossinfos == null)
        {
            return true;
        }
        var tempBoss = ListBossinfos.Find(item => item.bossId == bossId && item.pass == 1);
        return tempBoss == null;
    }

    /// <summary>
    /// A part is Pass when its server info has pass 1. Otherwise it is UnLock when it has no
    /// prerequisite (PrePartID 0) or when the prerequisite part is passed, and Lock otherwise.
    /// Example: part 2 with PrePartID 1 and part 1 passed gives UnLock.
    /// </summary>
    public AllianceBossState GetBossPartState(int partId)
    {
        var partInfo = ListBossinfos.Find(item => item.partId == partId);
        if (partInfo != null && partInfo.pass == 1)
        {
            return AllianceBossState.Pass;
        }
        var rowPart = ExlDataMgr.AllianceBossPart.GetRowById(partId);
        var preId = rowPart.GetRowFieldInt(ExlField_AllianceBossPart.PrePartID);
        if (preId == 0)
        {
            return AllianceBossState.UnLock;
        }
        partInfo = ListBossinfos.Find(item => item.partId == preId);
        if (partInfo != null && partInfo.pass == 1)
        {
            return AllianceBossState.UnLock;
        }
        return AllianceBossState.Lock;
    }

    /// <summary>
    /// Walks the part table in row order and returns the first UnLock part id, e.g. rows 101 Pass
    /// and 102 UnLock give 102. If none is unlocked, the last row's id is returned, and 0 for an
    /// empty table.
    /// </summary>
    public int GetPassMaxPartId()
    {
        var rows = ExlDataMgr.AllianceBossPart.RowList;
        var rowPartId = 0;
        for (int i = 0; i < rows.Length; i++)
        {
            rowPartId = rows[i].GetRowFieldInt(ExlField_AllianceBossPart.BossPartID);
            var states = GetBossPartState(rowPartId);
            if (states == AllianceBossState.UnLock)
            {
                return rowPartId;
            }
        }
        return rowPartId;
    }

    /// <summary>
    /// Text 2001276 is formatted with the current bonus followed by a percent sign.
    /// </summary>
    public string GetCurrentDamageValueStr()
    {
        return string.Format(ExlDataMgr.GetText(2001276), GetCurrentDamageValue() + "%");
    }

    /// <summary>
    ///     获取当前伤害加成值
    /// </summary>
    /// <returns></returns>
    public int GetCurrentDamageValue()
    {
        // The bonus comes from the current battle's part row and its joinRoleNum; with no battle
        // or no row it is 0.
        if (BossBattleInfo != null)
        {
            var row = ExlDataMgr.AllianceBossPart.GetRowById(BossBattleInfo.partId);
            if (row != null)
            {
                return CalcDamageAddition(row, BossBattleInfo.joinRoleNum);
            }
        }
        return 0;
    }

    public int GetAllianceActivePoint()
    {
        return Game.AlliancesMgr.AllianceInfo.activePoint;
    }

    /// <summary>
    ///     攻击联盟BOSS
    /// </summary>
    /// <param name="info"></param>
    public void AttackAllianceBoss(PBAllianceBossBattle info)
    {
        // Server milliseconds are converted to whole seconds. Attacking is refused with a message
        // only strictly between monsterHatchTime and monsterBirthTime.
        var nowSeconds = (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (nowSeconds > info.monsterHatchTime && nowSeconds < info.monsterBirthTime)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127176);
            return;
        }

        // A PBRss target is assembled from the battle so the generic world-attack path can be
        // used: the part id goes in wonderId and the monster id in skinId.
        var role = new PBRss();
        role.point = info.point;
        role.allianceId = info.allianceId;
        role.wonderId = info.partId;
        role.skinId = info.monsterId;
        role.type = 105;

        // Land coordinates are converted to world-unit coordinates, and the open window is closed
        // before the attack starts.
        var worldUnit = World.TransformLandToUnit(role.point.x, role.point.y);
        WorldUIMain.Instance.CloseWindowsBase();
        WorldUIMain.Instance.OnWorldAttack(role, worldUnit.x, worldUnit.y, false);
    }

    /// <summary>
    /// After clearing, the next kill-time rank reply starts again at page 1 instead of being
    /// appended.
    /// </summary>
    public void ClearTimeRank()
    {
        _rankTimes = null;
    }

    /// <summary>
    ///     计算伤害加成
    /// </summary>
    /// <param name="rowPart"></param>
    /// <param name="playerNum"></param>
    /// <returns></returns>
    public static int CalcDamageAddition(ExlRow rowPart, int playerNum)
    {
        // JoinArea and JoinDmgRatio are parallel pipe-separated lists of player-count thresholds
        // and ratios. The ratio for the largest threshold not above playerNum wins, whatever the
        // list order. Example: areas 5|10|20, ratios 500|1000|2000 and 12 players select 1000, and
        // 1000/100 gives 10. Lists of different length give 0.
        var damageAddtion = 0;
        var areaMin = 0;

        var arrArea = rowPart.GetRowField(ExlField_AllianceBossPart.JoinArea).ToString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        var arrAddition = rowPart.GetRowField(ExlField_AllianceBossPart.JoinDmgRatio).ToString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        if (arrArea != null && arrAddition != null && arrArea.Length == arrAddition.Length)
        {
            int area;
            for (int i = 0; i < arrArea.Length; i++)
            {
                area = int.Parse(arrArea[i]);
                if (playerNum >= area && areaMin <= area)
                {
                    areaMin = area;
                    damageAddtion = int.Parse(arrAddition[i]);
                }
            }
        }
        if (damageAddtion != 0)
        {
            // Integer division truncates, so a ratio of 250 becomes 2.
            damageAddtion /= 100;
        }

        return damageAddtion;
    }

    /// <summary>
    ///     返回伤害加成值
    /// </summary>
    /// <param name="rowPart"></param>
    /// <param name="playerNum"></param>
    /// <returns></returns>
    public static string CalcDamageAdditionStr(ExlRow rowPart, int playerNum)
    {
        // Same bonus as CalcDamageAddition, with a percent sign appended.
        return CalcDamageAddition(rowPart, playerNum) + "%";
    }

    /// <summary>
    ///     展示排行榜
    /// </summary>
    public static void ShowRewardTips(int partId)
    {
        // Opens the rank window and initializes it for the given part.
        var temp = (WorldBossRankUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldBoss/WorldBossRankUI", 0);
        temp.InitAllianceBossRankUI(partId);
    }

    /// <summary>
    ///     召唤BOSS
    /// </summary>
    /// <param name="monsterId"></param>
    public static void SummonMonster(int monsterId)
    {
        // The checks run in a fixed order: rank permission, no boss already summoned, weekly kills
        // left, then enough active points. The first check that fails pushes its own message and
        // stops the summon.
        if (ExlField_AllianceLimit.GetAllianceLimitRank(LimitDefind.召唤联盟BOSS, Game.AlliancesMgr.SelfRank) !=
            AttributeLimitState.Allow)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120002);
            return;
        }
        // Only one boss can be summoned at a time; a current battle with a nonzero bossId blocks
        // the summon.
        if (Game.AlliancesBossMgr.BossBattleInfo != null && Game.AlliancesBossMgr.BossBattleInfo.bossId != 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127171);
            return;
        }
        // The monster id is mapped to a part id, and that part id is used as the key into
        // AllianceBossPart. The active value is then read from that part row.
        var partId = GetBossPartIdForBossMonsterId(monsterId);
        var rowPart = ExlDataMgr.AllianceBossPart.GetRowById(partId);
        // The weekly kill check uses the part found from the monster id, not the monster id
        // itself.
        var bossAttackNum = Game.AlliancesBossMgr.GetAllianceBossLeftWeedKillNum(partId);
        if (bossAttackNum <= 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127192);
            return;
        }
        var allianceActivePoint = Game.AlliancesMgr.AllianceInfo.activePoint;
        var bossActivePoint = rowPart.GetRowFieldInt(ExlField_AllianceBossPart.ActiveValue);
        // The part's ActiveValue must not exceed the alliance's current active points.
        if (bossActivePoint > allianceActivePoint)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127172);
            return;
        }
        //关闭相关界面，并打开联盟传送界面
        WorldUIMain.Instance.CloseAllUIPanel();

        WorldUnit unit = null;
        // Both branches build the same unit from the player's own point; the only difference is
        // that MoveCloud runs when the player is outside the world view.
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
            unit = new WorldUnit();
            unit.x = Singleton<Game>.Instance.ClientRoleInfo.point.x;
            unit.y = Singleton<Game>.Instance.ClientRoleInfo.point.y;
        }
        else
        {
            unit = new WorldUnit();
            unit.x = Singleton<Game>.Instance.ClientRoleInfo.point.x;
            unit.y = Singleton<Game>.Instance.ClientRoleInfo.point.y;
        }

        // The teleport object is created from its prefab under WorldNameParent the first time, and
        // later it is only reactivated.
        if (AllianceWorldTeleport.Instance == null)
        {
            var tempGo = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/AllianceWorldTeleport", false, true, true, null);
            NGUITools.AddChild(World.Instance.WorldNameParent, tempGo);
        }
        else
        {
            AllianceWorldTeleport.Instance.gameObject.SetActive(true);
        }
        World.Instance.CloseLandInfoCircle();
        World.Instance.GotoMyPosition();
        // The teleport panel is initialized with the player's coordinates first and is then given
        // the monster to summon.
        AllianceWorldTeleport.Instance.InitWorldteleport(unit);
        AllianceWorldTeleport.Instance.SetBossInfo(monsterId);
    }

    /// <summary>
    /// Reads BossPartID from the monster row; if the read fails it logs an error and returns
    /// whatever value the out call left.
    /// </summary>
    public static int GetBossPartIdForBossMonsterId(int bossMonsterId)
    {
        var rowMonster = ExlDataMgr.AllianceBossMonster.GetRowById(bossMonsterId);
        int bossMonsterPartId;
        if (!rowMonster.GetRowFieldInt(ExlField_AllianceBossMonster.BossPartID, out bossMonsterPartId))
        {
            GameDebug.LogError("GetBossPartIdForBossMonsterId  Error : " + bossMonsterId);
        }
        return bossMonsterPartId;
    }

    /// <summary>
    /// Returns -1 when the part row is missing, without logging. A failed field read logs an error
    /// and returns the out value.
    /// </summary>
    public static int GetBossIdForBossPartId(int bossPartId)
    {
        var rowPart = ExlDataMgr.AllianceBossPart.GetRowById(bossPartId);
        int bossId = -1;
        if (rowPart != null && !rowPart.GetRowFieldInt(ExlField_AllianceBossPart.BossID, out bossId))
        {
            GameDebug.LogError("GetBossIdForBossPartId  Error : " + bossPartId);
        }
        return bossId;
    }

    /// <summary>
    /// Returns the monster's position among the monsters of its part (BossPartID), and 0 when it is
    /// not found, which is the same value as the first position.
    /// </summary>
    public static int GetBossMonsterIdIndex(ExlRow rowMonster)
    {
        var monsterId = rowMonster.GetRowFieldInt(ExlField_AllianceBossMonster.BossMonsterID);
        var bossId = rowMonster.GetRowFieldInt(ExlField_AllianceBossMonster.BossPartID);
        var listMonsters = ExlField_AllianceBossMonster.GetDatasForPartId(bossId);
        var tempId = 0;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            tempId = listMonsters[i].GetRowFieldInt(ExlField_AllianceBossMonster.BossMonsterID);
            if (tempId == monsterId)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    ///     返回_BOSS伤害说明
    /// </summary>
    /// <param name="rowPart"></param>
    /// <returns></returns>
    public static string GetBossPartDamageStr(ExlRow rowPart)
    {
        // Text 2001275 is filled with the thresholds joined by slashes and the ratios divided by
        // 100 with percent signs. Example: 5|10 and 500|1000 give 5/10 and 5%/10%. If the two
        // lists differ in length, the template is returned unformatted.
        var result = ExlDataMgr.GetText(2001275);

        var arrArea = rowPart.GetRowField(ExlField_AllianceBossPart.JoinArea).ToString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        var arrAddition = rowPart.GetRowField(ExlField_AllianceBossPart.JoinDmgRatio).ToString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        if (arrArea != null && arrAddition != null && arrArea.Length == arrAddition.Length)
        {
            var strArea = string.Empty;
            var strAddition = string.Empty;
            for (int i = 0; i < arrArea.Length; i++)
            {
                if (i == arrArea.Length - 1)
                {
                    strArea += arrArea[i];
                    strAddition += int.Parse(arrAddition[i]) / 100 + "%";
                }
                else
                {
                    strArea += arrArea[i] + "/";
                    strAddition += int.Parse(arrAddition[i]) / 100 + "%/";
                }
            }
            result = string.Format(result, strArea, strAddition);
        }

        return result;
    }

    /// <summary>
    ///     获取当前难度信息
    /// </summary>
    /// <param name="degree"></param>
    /// <returns></returns>
    public static string GetRankDegreeName(int degree)
    {
        // The degree is an offset onto text 2001233, so degree 1 reads text 2001234.
        return ExlDataMgr.GetText(2001233 + degree);
    }

    /// <summary>
    /// -1 means not yet loaded; the page size comes from the second argument of GameConfig 226 and
    /// is parsed only once.
    /// </summary>
    private static int _rankPageNum = -1;

    /// <summary>
    ///     排行版每页显示数量
    /// </summary>
    /// <returns></returns>
    public static int GetRankPageNum()
    {
        if (_rankPageNum == -1)
        {
            _rankPageNum = int.Parse(ExlField_GameConfig.GetArg2(226));
        }
        return _rankPageNum;
    }

    /// <summary>
    /// Same caching as the page size, but it reads the first argument of GameConfig 226.
    /// </summary>
    private static int _rankMaxNum = -1;

    /// <summary>
    ///     排行版最多显示数量
    /// </summary>
    /// <returns></returns>
    public static int GetRankMaxNum()
    {
        if (_rankMaxNum == -1)
        {
            _rankMaxNum = int.Parse(ExlField_GameConfig.GetArg1(226));
        }
        return _rankMaxNum;
    }

    /// <summary>
    ///     获取boss召唤倒计时
    /// </summary>
    /// <returns></returns>
    public int GetWorldBossCDTime(int ACProduceID)
    {
        // Remaining time is the stored start plus the GameConfig 228 duration, minus the current
        // seconds and the eBoost77 boost. Example: 1000 + 3600 - 2000 - 600 = 2000. It returns -1
        // when there is no entry for the id, and the result can go negative once the time has
        // passed.
        if (BossCdTimes != null)
        {
            if (BossCdTimes.entry.Count != 0)
            {
                for (int i = 0; i < BossCdTimes.entry.Count; i++)
                {
                    if (BossCdTimes.entry[i].key == ACProduceID)
                    {
                        return (int)(BossCdTimes.entry[i].value + int.Parse(ExlField_GameConfig.GetArg1(228)) -
                               Game.GetServerTimeMilliseconds()/1000 -
                               Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.eBoost77));
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Colour table values are 0 to 255 and are divided by 255; the three-argument Color has alpha
    /// 1. An unknown number gets a fallback color with alpha 0, and that color is stored in the
    /// map.
    /// </summary>
    public static Color GetBossHealthColor(int number)
    {
        if (_mapBossHealthColor == null)
        {
            _mapBossHealthColor = new Dictionary<int, Color>();
            var rows = ExlDataMgr.Colour.RowList;
            if (rows != null)
            {
                float r, g, b;
                for (int i = 0; i < rows.Length; i++)
                {
                    r = rows[i].GetRowFieldFloat(ExlField_Colour.Colour_R);
                    g = rows[i].GetRowFieldFloat(ExlField_Colour.Colour_G);
                    b = rows[i].GetRowFieldFloat(ExlField_Colour.Colour_B);
                    _mapBossHealthColor.Add(i + 1,
                        new Color(r == 0 ? 0 : r/255f, g == 0 ? 0 : g/255f, b == 0 ? 0 : b/255f));
                }
            }
        }
        if (!_mapBossHealthColor.ContainsKey(number))
        {
            _mapBossHealthColor.Add(number, new Color(25/255f, 53/255f, 76/255f, 0));
        }
        return _mapBossHealthColor[number];
    }

    /// <summary>
    /// Grades outside 1 to 3 return white, and they are not added to the map.
    /// </summary>
    public static Color GetModesNameColor(int partGrade)
    {
        if (_mapPartGradeBGColor == null)
        {
            _mapPartGradeBGColor = new Dictionary<int, Color>();
            _mapPartGradeBGColor.Add(1, AllianceBossHelper.ConvertColor(50, 250, 111));
            _mapPartGradeBGColor.Add(2, AllianceBossHelper.ConvertColor(255, 208, 50));
            _mapPartGradeBGColor.Add(3, AllianceBossHelper.ConvertColor(235, 46, 46));
        }
        if (!_mapPartGradeBGColor.ContainsKey(partGrade))
        {
            return Color.white;
        }
        return _mapPartGradeBGColor[partGrade];
    }

    #region Get Send Msg

    public static void SendMsgBossInfo(int bossId)
    {
        GameSendMsg.C2SAllianceBossInfo(Game.AlliancesMgr.AllianceInfo.id, bossId);
    }

    public static void SendMsgBossInfos()
    {
        GameSendMsg.C2SAllianceBossInfos(Game.AlliancesMgr.AllianceInfo.id);
    }

    public static void SendMsgC2SAllianceBossHurtRank(int battleId)
    {
        // Uses the alliance id from the current battle, so BossBattleInfo must be set before this
        // is called.
        GameSendMsg.C2SAllianceBossHurtRank(Game.AlliancesBossMgr.BossBattleInfo.allianceId, battleId);
    }

    public static void SendMsgC2SAllianceBossKillTimeRank(int bossId, int degree, int page, int opt)
    {
        GameSendMsg.C2SAllianceBossKillTimeRank(bossId, degree, 0, page, opt);
    }

    #endregion

    #region Get,Set

    public PBIntMap BossCdTimes
    {
        get { return _bossCdTimes; }
    }

    public List<PBAllianceBossInfo> ListBossinfos
    {
        get { return _listBossinfos; }
    }

    public PBAllianceBossBattle BossBattleInfo
    {
        get { return _bossBattleInfo; }
    }

    /// <summary>
    /// Dereferences the cached damage rank, so HasBattleRankInfo should be true before this is
    /// read.
    /// </summary>
    public List<PBAllianceBossHurtRanker> BossHurtRanks
    {
        get { return RankHurtInfo.hurtRankers; }
    }
    private S2CAllianceBossHurtRank RankHurtInfo
    {
        get { return _rankHurtInfo; }
    }
    /// <summary>
    /// The only place in this class that writes _bossBattleInfo.
    /// </summary>
    private void SetBattleInfo(PBAllianceBossBattle data)
    {
        _bossBattleInfo = data;
    }

    public S2CAllianceBossKillTimeRank RankTimes
    {
        get { return _rankTimes; }
    }

    #endregion

    #region ProcessRespServer

    /// <summary>
    /// The boss list is replaced as a whole and the battle is updated before Game is notified, so
    /// listeners read the new data.
    /// </summary>
    public void ProcessS2CAllianceBossInfos(S2CAllianceBossInfos infos)
    {
        _listBossinfos.Clear();
        _listBossinfos.AddRange(infos.allInfos);

        SetBattleInfo(infos.bossBattle);
        Game.S2CAllianceBossInfos();
    }

    public void ProcessS2CAllianceBossInfo(S2CAllianceBossInfo info)
    {
        SetBattleInfo(info.bossBattle);
        _bossCdTimes = info.cdTimes;
        Game.S2CAllianceBossInfo();
    }

    /// <summary>
    /// Unlike the other handlers, a summon reply updates the battle without notifying Game.
    /// </summary>
    public void ProcessS2CAllianceBossSummon(S2CAllianceBossSummon info)
    {
        SetBattleInfo(info.bossBattle);
    }

    public void ProcessS2CAllianceBossBattle(S2CAllianceBossBattle info)
    {
        SetBattleInfo(info.bossBattle);
        Game.S2CAllianceBossInfo();
    }

    public void ProcessS2CAllianceBossChange(S2CAllianceBossChange info)
    {
        SetBattleInfo(info.battle);
        _bossCdTimes = info.cdTimes;
        Game.S2CAllianceBossInfo();
    }

    public void ProcessS2CAllianceBossHurtRank(S2CAllianceBossHurtRank info)
    {
        _rankHurtInfo = info;
        // Sorts the received list in place by totalHurt, highest first; on equal totals the
        // earlier lastTime ranks higher. Example: C 800, B 500 at t=10 and A 500 at t=20 give
        // ranks C 1, B 2, A 3.
        _rankHurtInfo.hurtRankers.Sort((x, y) =>
        {
            if (x.totalHurt == y.totalHurt)
            {
                return x.lastTime.CompareTo(y.lastTime);
            }
            return y.totalHurt.CompareTo(x.totalHurt);
        });
        //设置排名
        for (int i = 0; i < _rankHurtInfo.hurtRankers.Count; i++)
        {
            // Rank numbers start at 1 and follow the sorted order.
            _rankHurtInfo.hurtRankers[i].SetRankIndex(i + 1);
        }
        Game.S2CAllianceBossHurtRank();
    }

    /// <summary>
    ///     加载新排名数据
    /// </summary>
    /// <param name="data"></param>
    public void ProcessS2CAllianceBossKillTimeRank(S2CAllianceBossKillTimeRank data)
    {
        // The first reply is kept as it is and set to page 1. Later replies are appended and
        // advance the page only when they are not empty, so an empty page leaves the count
        // unchanged. Game receives the new reply rather than the merged one.
        if (_rankTimes == null)
        {
            _rankTimes = data;
            _rankTimes.SetRankPage(1);
        }
        else
        {
            if (data.ranking.Count != 0)
            {
                _rankTimes.ranking.AddRange(data.ranking);
                _rankTimes.SetRankPage(_rankTimes.RankPage + 1);
            }
        }
        Game.S2CAllianceBossKillTimeRank(data);
    }

    #endregion
}
