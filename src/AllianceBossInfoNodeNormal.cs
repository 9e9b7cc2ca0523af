/*
 * Drives the in-battle panel for an alliance boss. It fills the tips, level and damage-increase
 * labels from three table rows and the battle record, updates two countdowns once a second, and
 * shows a damage ranking that can be folded away. InitialRow must run before InitialInfo, because
 * InitialInfo reads the rows and stores the battle record; RefreshTime does nothing until that
 * record exists. InitialRank passes EventGetItem and EventSetData to
 * AllianceBossHelper.SetListData as the item factory and data setter, and EventSetData records the
 * local player's entry as it goes. _isHideRank is shared by the toggle button, the tween-finish
 * handler and the rank refresh, and it decides whether the whole grid or only the player's own row
 * is visible.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class AllianceBossInfoNodeNormal : MonoBehaviour
{
    public UITable TipsTable;
    public UILabel LabTipsWeek;
    public UILabel LabTipsEvent;
    public UILabel LabTipsNextPart;
    public UILabel LabTimeLeft;
    //state
    public UILabel LabDamage;
    public UILabel LabCurrentLeftTime;
    public GameObject LabCurrentBG;
    //level
    public UILabel LabLevel;
    //damage
    public UIGrid GridDamage;
    public UIScrollView RankView;
    public WorldBossDamageItem MyDamageItem;
    /// <summary>
    /// Item prefab loaded once in Awake; EventGetItem instantiates a copy of it under GridDamage
    /// for each ranking row.
    /// </summary>
    GameObject _prefabItem;
    /// <summary>
    /// Kept across InitialRank calls so the helper works on the same item list each time.
    /// </summary>
    List<WorldBossDamageItem> _listItems = new List<WorldBossDamageItem>();
    List<PBAllianceBossHurtRanker> _listDatas;
    PBAllianceBossHurtRanker _mineRankInfo;

    /// <summary>
    /// True means the ranking is folded. OnEnable resets it to true, so every reopen starts folded.
    /// </summary>
    bool _isHideRank = true;
    public TweenPosition RankDetail;
    public TweenRotation TweenBtn;
    public ExlRow RowBossMonster;

    public ExlRow RowBossPart;

    public ExlRow RowBossData;

    PBAllianceBossBattle _battleInfo;
    /// <summary>
    /// Scratch values in seconds, overwritten on every RefreshTime tick.
    /// </summary>
    private int tempTime, serverTime;

    public PBRss Res;

    void Awake()
    {
        _prefabItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossDamageItem", false, true, true);
    }

    void OnEnable()
    {
        _isHideRank = true;
        // Runs RefreshTime at once and then every second, until OnDisable cancels it. The method
        // is found by its string name, so renaming RefreshTime silently stops the timers.
        InvokeRepeating("RefreshTime", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshTime");
        // Snaps both tweens to their start pose so the panel reopens folded, matching the
        // _isHideRank reset in OnEnable.
        RankDetail.value = RankDetail.from;
        TweenBtn.value = Quaternion.Euler(TweenBtn.from);
        // If the ranking was unfolded, the tweens are also rewound so the next PlayForward starts
        // from the beginning.
        if (!_isHideRank)
        {
            RankDetail.ResetToBeginning();
            TweenBtn.ResetToBeginning();
        }
    }

    /// <summary>
    /// Must be called before InitialInfo, RefreshTime and the button handlers, which all read these
    /// rows.
    /// </summary>
    public void InitialRow(ExlRow boss, ExlRow part, ExlRow monster)
    {
        RowBossData = boss;
        RowBossPart = part;
        RowBossMonster = monster;
    }

    public void InitialInfo(PBAllianceBossBattle battleInfo)
    {
        // The damage increase depends on the part row and on how many roles have joined the
        // battle.
        string per = AllianceBossMgr.CalcDamageAdditionStr(RowBossPart,battleInfo.joinRoleNum);
        AllianceBossHelper.SetLableText(LabDamage, "伤害加深:" + per);

        //此boss讨厌
        string sWeak = ExlDataMgr.GetTranslation(RowBossMonster.GetRowField(ExlField_AllianceBossMonster.BossWeak).ToString());
        AllianceBossHelper.SetLableText(LabTipsWeek, string.Format(ExlDataMgr.GetText(2001239), sWeak));
        //惩罚什么
        string sPunishment = RowBossMonster.GetRowField(ExlField_AllianceBossMonster.BossPunishmentWeak).ToString();
        // An empty punishment field clears the label instead of showing an empty formatted
        // sentence.
        if (AllianceBossHelper.TextIsNullEmpty(sPunishment) == false)
        {
            string sPSign = ExlDataMgr.GetTranslation(sPunishment);
            AllianceBossHelper.SetLableText(LabTipsEvent, string.Format(ExlDataMgr.GetText(2001240), sPSign));
        }
        else
        {
            AllianceBossHelper.SetLableText(LabTipsEvent, string.Empty);
        }
        //level
        string sHard = ExlDataMgr.GetText(2000066) + RowBossData.GetRowField(ExlField_AllianceBoss.BossLevel).ToString();
        AllianceBossHelper.SetLableText(LabLevel, sHard);

        // The record is stored before the immediate RefreshTime call so the timers show at once
        // rather than up to a second later.
        _battleInfo = battleInfo;
        RefreshTime();
    }

    public void RefreshHpInfo(int curHp, int maxHp)
    {
        // Only curHp reaches the label; maxHp is accepted but not shown.
        AllianceBossHelper.SetLableText(LabTipsNextPart, string.Format(ExlDataMgr.GetText(2001253), curHp));
    }

    public void InitialRank(List<PBAllianceBossHurtRanker> list)
    {
        // Cleared so that EventSetData can find the local player again in the new list; if the
        // player is not ranked, a substitute entry is built below.
        _mineRankInfo = null;//clear
        _listDatas = list;

        AllianceBossHelper.SetListData<WorldBossDamageItem, PBAllianceBossHurtRanker>(_listItems, _listDatas, EventGetItem, EventSetData);
        if (_mineRankInfo == null)
        {
            _mineRankInfo = new PBAllianceBossHurtRanker();
            // The substitute gets rank index 10001 and the player's city name, prefixed with the
            // alliance tag when the player is in an alliance, for example "(TAG)City".
            _mineRankInfo.SetRankIndex(10001);
            string rankName = Singleton<Game>.Instance.ClientRoleInfo.city_name;
            if (Game.AlliancesMgr.AllianceState)
            {
                rankName = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Singleton<Game>.Instance.ClientRoleInfo.city_name;
            }
            _mineRankInfo.roleName = rankName;
        }
        // MyDamageItem is always filled, either from the player's real list entry or from the
        // substitute.
        EventSetData(MyDamageItem, _mineRankInfo);
        // The grid is visible only while the ranking is unfolded.
        AllianceBossHelper.SetActiveObject(GridDamage, !_isHideRank);
        RefreshDamageState();
    }

    WorldBossDamageItem EventGetItem()
    {
        GameObject go = NGUITools.AddChild(GridDamage.gameObject, _prefabItem);
        WorldBossDamageItem item = go.GetComponent<WorldBossDamageItem>();
        return item;
    }

    void EventSetData(WorldBossDamageItem item, PBAllianceBossHurtRanker info)
    {
        string rankName = info.roleName;
        // A non-empty alliance tag is shown in brackets before the role name, the same way as for
        // the local substitute.
        if (!string.IsNullOrEmpty(info.allianceTag))
        {
            rankName = "(" + info.allianceTag + ")" + info.roleName;
        }
        bool isMine = false;
        // Side effect: remembers the local player's entry so InitialRank does not need to build a
        // substitute.
        if (Singleton<Game>.Instance.ClientRoleInfo.role_id == info.roleId)
        {
            _mineRankInfo = info;
            isMine = true;
        }
        // Total damage is shown with thousands separators.
        item.InitAllianceBossTimeItem(rankName, GameCoinUtil.ToQianFenHaoString(info.totalHurt), info.RankIndex,
            10000, isMine);
    }

    public void OnClickTweenBtn()
    {
        // Flips the fold state: reverse tweens fold the ranking away and forward tweens open it.
        _isHideRank = !_isHideRank;
        if (_isHideRank)
        {
            TweenBtn.PlayReverse();
            RankDetail.PlayReverse();
        }
		else
		{
			TweenBtn.PlayForward();
			RankDetail.PlayForward();		
		}
		RefreshDamageState();
    }

    void RefreshDamageState()
    {
        // The single own-damage row is shown only when folded; unfolded, the full grid takes its
        // place.
        AllianceBossHelper.SetActiveObject(MyDamageItem, _isHideRank);
        if (!_isHideRank)
        {
            // The grid is re-laid out and the scroll view reset only when unfolded, since a hidden
            // grid needs no layout.
            GridDamage.Reposition();
            RankView.ResetPosition();
        }
    }

    /// <summary>
    /// Brings grid visibility in line with _isHideRank once a tween ends, so the grid is hidden
    /// only after the fold animation has finished.
    /// </summary>
    public void TweenFinish()
    {
        AllianceBossHelper.SetActiveObject(GridDamage, !_isHideRank);
        GridDamage.Reposition();
        RankView.ResetPosition();
    }

    void RefreshTime()
    {
        if (_battleInfo != null)
        {
            // Server time arrives in milliseconds; dividing by 1000 matches the second-based times
            // in the battle record.
            serverTime = (int)(Game.GetServerTimeMilliseconds() / 1000);
            tempTime = _battleInfo.endTime - serverTime;
            // Zero or more seconds left shows a countdown, for example endTime 1000 and server 940
            // gives 60 s as minutes and seconds. Once the time has passed, the label is cleared.
            if (tempTime > -1)
            {
                AllianceBossHelper.SetLableText(LabTimeLeft, string.Format(ExlDataMgr.GetText(2001238), DateTimeExtend.ToMinuteSecondString(tempTime)));
            }
            else
            {
                AllianceBossHelper.SetLableText(LabTimeLeft, string.Empty);
            }

            // Strictly between hatch and birth, a countdown to birth is shown, for example hatch
            // 100, birth 160 and server 130 give 30 s.
            if (serverTime > _battleInfo.monsterHatchTime && serverTime < _battleInfo.monsterBirthTime)
            {
                tempTime = _battleInfo.monsterBirthTime - serverTime;
                AllianceBossHelper.SetLableText(LabCurrentLeftTime, string.Format(ExlDataMgr.GetText(2001251), DateTimeExtend.ToMinuteSecondString(tempTime)));
                LabCurrentBG.SetActive(true);
            }
            else
            {
                // Otherwise a countdown to monsterOverTime is shown, but only while it has not
                // passed and the monster's PunishmentType is non-zero; in all other cases the
                // label and its background are hidden.
                tempTime = _battleInfo.monsterOverTime - serverTime;
                if (tempTime > -1 && RowBossMonster.GetRowFieldInt(ExlField_AllianceBossMonster.PunishmentType) != 0)
                {
                    AllianceBossHelper.SetLableText(LabCurrentLeftTime, string.Format(ExlDataMgr.GetText(2001250), DateTimeExtend.ToMinuteSecondString(tempTime)));
                    LabCurrentBG.SetActive(true);
                }
                else
                {
                    AllianceBossHelper.SetLableText(LabCurrentLeftTime, string.Empty);
                    LabCurrentBG.SetActive(false);
                }
            }
        }
    }

    public void OnClickBtnAttack()
    {
        Game.AlliancesBossMgr.AttackAllianceBoss(_battleInfo);
    }

    public void OnClickBtnDesc()
    {
        AllianceBossMgr.ShowRewardTips(RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossPartID));
    }

    public void OnClickBtnTips()
    {
        // The tip is built line by line from fixed texts, the part's damage string and the
        // manager's current damage value.
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        strBuilder.AppendLine(ExlDataMgr.GetText(2000878));
        strBuilder.AppendLine(ExlDataMgr.GetText(2001256));
        strBuilder.AppendLine(ExlDataMgr.GetText(2001257));
        strBuilder.AppendLine(ExlDataMgr.GetText(2001274));
        string sPartDamage = AllianceBossMgr.GetBossPartDamageStr(RowBossPart);
        strBuilder.AppendLine(sPartDamage);
        strBuilder.AppendLine(Game.AlliancesBossMgr.GetCurrentDamageValueStr());
        DesTipMgr.OnenTip(string.Empty, strBuilder.ToString(), gameObject,
            new Vector3(0f, 130f, 0f), true, true);
    }
}
