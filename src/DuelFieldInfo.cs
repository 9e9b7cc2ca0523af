/*
 * Drives a duel summary panel. Init and SetSettlementBean copy data from a DuelFieldBean into the
 * blue and red DuelAllianceInfo children. RefreshLabelValue writes the schedule and the duel's
 * phase into two labels, choosing the phase by comparing server time with the copied start and end
 * times and picking winners by battle points. SetSelfMembers forwards member counts to whichever
 * child reports being the player's own alliance.
 */
using System;
using UnityEngine;

public class DuelFieldInfo : MonoBehaviour
{
    /// <summary>
    /// RefreshLabelValue writes to each label only while that label's GameObject is active.
    /// </summary>
    public UILabel TimeLabel;
    public UILabel ProcessLabel;
    public DuelAllianceInfo blueAllianceInfo;
    public DuelAllianceInfo redAllianceInfo;

    /// <summary>
    /// Copied from the bean in Init; startTime and endTime are in milliseconds and drive the phase
    /// check in RefreshLabelValue.
    /// </summary>
    private int battleTimeId;
    private int battleZoneId;
    private long startTime ;
    private long endTime;
    public DuelFieldInfo()
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="currentBean"></param>
    /// <param name="openType">Open type. 0 is normal. 1 is over.</param>
    public void Init(DuelFieldBean currentBean, int openType)
    {
        if(currentBean == null)
        {
            return;
        }
        battleTimeId = currentBean.GetBattleTimeId();
        if (currentBean != null)
        {
            //panel init
            blueAllianceInfo.SetBattleAllianceBean(currentBean.GetDuelPanelBluePB(), 1, openType);
            // The blue panel gets flag 1 and the red panel flag 0, both with the same openType.
            redAllianceInfo.SetBattleAllianceBean(currentBean.GetDuelPanelRedPB(), 0, openType);
        }

        // The times must be copied before RefreshLabelValue, which compares them with server time.
        startTime = currentBean.GetStartTime();
        endTime = currentBean.GetEndTime();
        RefreshLabelValue(currentBean);

    }

    private void RefreshLabelValue(DuelFieldBean currentBean)
    {
        if(TimeLabel.gameObject.activeSelf)
        {
            // Shows the start day, then the start and end clock times; milliseconds are divided by
            // 1000 and cast to int before formatting.
            TimeLabel.text =  String.Format("{0} {1}-{2}", DateTimeExtend.ToDayString(currentBean.GetStartTime(), "-"),
                DateTimeExtend.ToTimeFormatStringByQuan((int)(currentBean.GetStartTime() / 1000), 2),
                DateTimeExtend.ToTimeFormatStringByQuan((int)(currentBean.GetEndTime() / 1000), 2));
        }
        if(ProcessLabel.gameObject.activeSelf)
            {
            // Before the start it shows the pending text; after the end, or once the bean's GetEnd
            // is true, it shows the ended text and the winners; otherwise it shows the in-progress
            // text.
            if (Game.GetServerTimeMilliseconds() < startTime)
            {
                ProcessLabel.text = ExlDataMgr.GetText(2000929);
                ProcessLabel.color = new Color(0.60784316f, 1.0f, 0.4862745f);
            }
            else if (Game.GetServerTimeMilliseconds() > endTime || currentBean.GetEnd())
            {
                ProcessLabel.text = ExlDataMgr.GetText(2000930);
                ProcessLabel.color = new Color(0.52156866f, 0.52156866f, 0.52156866f);
                if (currentBean.GetDuelPanelBluePB() != null && currentBean.GetDuelPanelRedPB() != null)
                {
                    // The comparison is strict, so equal points make red the winner. With only one
                    // side present, that side wins; with neither present, red is marked as winner
                    // with 0 points.
                    bool isBlueWin = currentBean.GetDuelPanelBluePB().battlePoint > currentBean.GetDuelPanelRedPB().battlePoint;
                    blueAllianceInfo.SetVictory(isBlueWin, currentBean.GetDuelPanelBluePB().battlePoint);
                    redAllianceInfo.SetVictory(!isBlueWin, currentBean.GetDuelPanelRedPB().battlePoint);
                }
                else if (currentBean.GetDuelPanelBluePB() != null)
                {
                    blueAllianceInfo.SetVictory(true, currentBean.GetDuelPanelBluePB().battlePoint);
                    redAllianceInfo.SetVictory(false, 0);
                }
                else if (currentBean.GetDuelPanelRedPB() != null)
                {
                    blueAllianceInfo.SetVictory(false, 0);
                    redAllianceInfo.SetVictory(true, currentBean.GetDuelPanelRedPB().battlePoint);
                }
                else
                {
                    blueAllianceInfo.SetVictory(false, 0);
                    redAllianceInfo.SetVictory(true, 0);
                }
            }
            else
            {
                ProcessLabel.text = ExlDataMgr.GetText(2000928);
                ProcessLabel.color = new Color(0.972549f, 0.2627451f, 0.2627451f);
            }
        }
    }

    /// <summary>
    /// How many people refresh
    /// </summary>
    /// <param name="ays"></param>
    public void SetSelfMembers(net_pb.S2CBattleSetMembers ays)
    {
        // Blue is checked first, so only one panel is refreshed even if both report being the
        // player's alliance.
        if (blueAllianceInfo != null && blueAllianceInfo.IsSelfAlliance())
        {
            blueAllianceInfo.RefreshMemberCount(ays);
        }
        else if (redAllianceInfo != null && redAllianceInfo.IsSelfAlliance())
        {
            redAllianceInfo.RefreshMemberCount(ays);
        }
    }
    /// <summary>
    /// How many people refresh
    /// </summary>
    /// <param name="ays"></param>
    public void SetSelfMembers(net_pb.S2CBattleGetMembers ays)
    {
        if (blueAllianceInfo != null && blueAllianceInfo.IsSelfAlliance())
        {
            blueAllianceInfo.RefreshMemberCount(ays);
        }
        else if (redAllianceInfo != null && redAllianceInfo.IsSelfAlliance())
        {
            redAllianceInfo.RefreshMemberCount(ays);
        }
    }
    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        if(ProcessLabel.gameObject.activeSelf)
        {
        }
    }

    public void SetSettlementBean(DuelFieldBean duelFieldBean)
    {
        if (duelFieldBean == null)
        {
            return;
        }
        battleTimeId = duelFieldBean.GetBattleTimeId();
        if (duelFieldBean != null)
        {
            if (duelFieldBean.GetBlueBABean() != null && duelFieldBean.GetRedBABean() != null)
            {
                // The winner is decided by GetAllIntergal with the same strict comparison, so a
                // tie goes to red; when only one side exists, the other panel receives its null
                // bean with false.
                bool isBlueWin = duelFieldBean.GetBlueBABean().GetAllIntergal() > duelFieldBean.GetRedBABean().GetAllIntergal();
                blueAllianceInfo.SetSettlementBean(duelFieldBean.GetBlueBABean(), isBlueWin);
                redAllianceInfo.SetSettlementBean(duelFieldBean.GetRedBABean(), !isBlueWin);
            }
            else if (duelFieldBean.GetBlueBABean() != null)
            {
                blueAllianceInfo.SetSettlementBean(duelFieldBean.GetBlueBABean(), true);
                redAllianceInfo.SetSettlementBean(duelFieldBean.GetRedBABean(), false);
            }
            else if (duelFieldBean.GetRedBABean() != null)
            {
                blueAllianceInfo.SetSettlementBean(duelFieldBean.GetBlueBABean(), false);
                redAllianceInfo.SetSettlementBean(duelFieldBean.GetRedBABean(), true);
            }
            else
            {
                blueAllianceInfo.SetSettlementBean(duelFieldBean.GetBlueBABean(), true);
                redAllianceInfo.SetSettlementBean(duelFieldBean.GetBlueBABean(), true);
            }
        }
    }
}
