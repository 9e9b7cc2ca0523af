/*
 * Drives the summon panel for an alliance boss part before a battle starts. It shows the part's
 * weakness and grade info, the attack count, level, part time and the activity points needed, and
 * it enables the summon button only when the alliance has enough points. InitialRow supplies the
 * three table rows; InitialInfo must follow, because it reads those rows and stores _needActPoint
 * for RefreshActivePoint to compare against. While the component is enabled, it subscribes to
 * Game's AllianceBossChange event and re-runs RefreshActivePoint each time that event is raised.
 */
using UnityEngine;
using net_pb;
using System.Text;

public class AllianceBossInfoNodeSummon : MonoBehaviour
{
    public UILabel LabTipsWeek;
    public UILabel LabTipsEvent;

    public UILabel LabCurrentPointHas;
    public UILabel LabCurrentPointText;
    public UILabel LabActivePointHas;
    public UILabel LabNeedPointText;
    public UILabel LabTimeLeft;
    //level
    public UILabel LabLevel;
    public UIButton BtnSummon;

    public UILabel LabLeftAttCount;

    public ExlRow RowBossMonster;

    public ExlRow RowBossPart;

    public ExlRow RowBossData;

    int _needActPoint;
    /// <summary>
    /// A single space passed as the format argument of the two point-caption texts.
    /// </summary>
    string Nul = " ";

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a hidden panel is not refreshed and the handler
        // is not left registered.
        Singleton<Game>.Instance.AllianceBossChange += EventAllianceBossChange;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceBossChange -= EventAllianceBossChange;
    }

    public void InitialRow(ExlRow boss, ExlRow part, ExlRow monster)
    {
        RowBossData = boss;
        RowBossPart = part;
        RowBossMonster = monster;
    }

    public void InitialInfo()
    {
        // Read the part id from the part row.
        int bossPartId = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossPartID);
        //此boss讨厌
        string sWeak = ExlDataMgr.GetTranslation(RowBossPart.GetRowField(ExlField_AllianceBossPart.PartWeak).ToString());
        AllianceBossHelper.SetLableText(LabTipsWeek, string.Format(ExlDataMgr.GetText(2001239), sWeak));
        //惩罚什么
        string sPunishment = RowBossPart.GetRowField(ExlField_AllianceBossPart.GradeInfo).ToString();
        if (AllianceBossHelper.TextIsNullEmpty(sPunishment) == false)
        {
            string sPSign = ExlDataMgr.GetTranslation(sPunishment);
            AllianceBossHelper.SetLableText(LabTipsEvent, string.Format(ExlDataMgr.GetText(2001240), sPSign));
        }
        else
        {
            AllianceBossHelper.SetLableText(LabTipsEvent, string.Empty);
        }

        int totalAttTimes = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.AttackTimes);
        // Shown as "count/total", for example 2/5; ConvertConditionStr gets false only when the
        // count is 0.
        int killedTimes = Game.AlliancesBossMgr.GetAllianceBossLeftWeedKillNum(bossPartId);
        string sDesAttTimes = killedTimes + "/" + totalAttTimes;
        sDesAttTimes = AllianceBossHelper.ConvertConditionStr(sDesAttTimes,!(killedTimes == 0));
        // This label may be left unassigned, so it is set only when present.
        if (LabLeftAttCount != null)
            AllianceBossHelper.SetLableText(LabLeftAttCount, ExlDataMgr.GetText(2001506) + sDesAttTimes);

        //level
        string sHard = ExlDataMgr.GetText(2000066) + RowBossData.GetRowField(ExlField_AllianceBoss.BossLevel).ToString();
        AllianceBossHelper.SetLableText(LabLevel, sHard);
       

        // The part's fixed duration, formatted as hours, minutes and seconds. It is set once here
        // and does not count down.
        string sLeftTime = string.Format(ExlDataMgr.GetText(2001238),
                    DateTimeExtend.ToHourMinuteSecondString(
                    RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.PartTime)));
        AllianceBossHelper.SetLableText(LabTimeLeft, sLeftTime);
        //活跃度
        _needActPoint = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.ActiveValue);
        string sNeedPoint = GameCoinUtil.ToQianFenHaoString(_needActPoint);
        AllianceBossHelper.SetLableText(LabActivePointHas, sNeedPoint);
        LabNeedPointText.text = string.Format(ExlDataMgr.GetText(2001224), Nul);

        // Initial refresh; later refreshes come from AllianceBossChange.
        RefreshActivePoint();
    }
    void EventAllianceBossChange(int value)
    {
        RefreshActivePoint();
    }

    void RefreshActivePoint()
    {
        int pointHas = Game.AlliancesBossMgr.GetAllianceActivePoint();
        string sConditition = GameCoinUtil.ToQianFenHaoString(pointHas) + "/" + GameCoinUtil.ToQianFenHaoString(_needActPoint);
        string sPointHas = GameCoinUtil.ToQianFenHaoString(pointHas);
        // The button is enabled once points reach the requirement. For example, needing 5,000 with
        // 3,200 disables the button and styles the number with false; 5,000 exactly enables it.
        if (_needActPoint > pointHas)
        {
            sPointHas = AllianceBossHelper.ConvertConditionStr(sPointHas, false);
            BtnSummon.isEnabled = false;
        }
        else
        {
            sPointHas = AllianceBossHelper.ConvertConditionStr(sPointHas, true);
            BtnSummon.isEnabled = true;
        }
        AllianceBossHelper.SetLableText(LabCurrentPointHas, sPointHas);
        LabCurrentPointText.text = string.Format(ExlDataMgr.GetText(2001226), Nul);
    }

    public void OnClickBtnSummon()
    {
        // Summons by the monster id from the monster row set in InitialRow.
        AllianceBossMgr.SummonMonster(RowBossMonster.GetRowFieldInt(ExlField_AllianceBossMonster.BossMonsterID));
    }

    public void OnClickBtnDesc()
    {
        AllianceBossMgr.ShowRewardTips(RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossPartID));
    }

    public void OnClickBtnTips()
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        strBuilder.AppendLine(ExlDataMgr.GetText(2001256));
        strBuilder.AppendLine(ExlDataMgr.GetText(2001257));
        strBuilder.AppendLine(ExlDataMgr.GetText(2001274));
        string sPartDamage = AllianceBossMgr.GetBossPartDamageStr(RowBossPart);
        strBuilder.AppendLine(sPartDamage);
        // Unlike the battle panel, the first text is passed as the tip's title rather than as a
        // body line.
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2000878), strBuilder.ToString(), gameObject,
            new Vector3(0f, 130f, 0f), true, true);
    }
}
