/*
 * Shows the target reward tab of the season league view. RefreshState hides the panel unless the
 * TargetReward tab is selected and season data is given; otherwise it stores the data and fills
 * the panel. RefreshIntergalProgress shows the alliance points and fills one child per reward row.
 * It also switches between the points display and the no-alliance label. While the panel is
 * enabled, each season ranking event reruns the fill with the stored data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetRewardInfo : MonoBehaviour
{
    public UITable TargetRewardTable;//发奖（分组）
    public GameObject RewardGroupPre;
    public UILabel AllianceIntegralLabel;//军团积分
    public UIScrollView TargetRewardScroll;
    public GameObject AllianceIntegral;
    public UILabel NoAlliance;

    /// <summary>
    /// Set only by RefreshState. The ranking handler passes it on unchecked, so RefreshState must
    /// run before a ranking event arrives.
    /// </summary>
    private MiracleLeagueBean seasonBean; //赛季数据

    void Start()
    {
        NoAlliance.text = ExlDataMgr.GetTranslation("{1712511}");
    }

    void OnEnable()
    {
        Game.Instance.S2CSeasonRankingShowEvent += SeasonRankingShow;
    }
    void OnDisable()
    {
        Game.Instance.S2CSeasonRankingShowEvent -= SeasonRankingShow;
    }

    private void SeasonRankingShow(net_pb.S2CCommonRanking pbdata)
    {
        RefreshIntergalProgress(seasonBean);
    }

    /// <summary>
    /// 获取积分牌的点击
    /// </summary>
    public void GetIntegral_TipBtnClick()
    {
        var panel =
               WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityGetWay") as ActivityGetWay;
        int activityId = 2709;
        int growUpEventId = 2001086;
        panel.InitStrongestLegionReward(activityId, growUpEventId);
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    /// <param name="seasonBean"></param>
    /// <param name="mlBtnType">标签</param>
    public void RefreshState(MiracleLeagueBean seasonBean, MLBtnType mlBtnType)
    {
        // Either another tab or missing data hides the panel; SetActive is called only when the
        // active state would change.
        if (mlBtnType != MLBtnType.TargetReward||seasonBean==null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        this.seasonBean = seasonBean;
        RefreshIntergalProgress(seasonBean);
    }

    private void RefreshIntergalProgress(MiracleLeagueBean seasonBean)
    {
        // Children left from a longer earlier list stay hidden, since only indexes below
        // exlReList.Count are fetched again.
        TargetRewardTable.transform.ShowAllChild(false);
        AllianceIntegralLabel.text = seasonBean.GetIntegral().ToString();
        List<ExlRow> exlReList = Game.MiracleLeagueMgr.GetTargetRewardList();
        RewardGroupInfo ri;

        ExlRow exlRow;

        for (int i = 0; i < exlReList.Count; i++)
        {
            ri = TargetRewardTable.transform.GetOrCreateChild(i, RewardGroupPre).GetComponent<RewardGroupInfo>();
            exlRow = exlReList[i];
            if (ri != null && exlRow != null)
            {
                ri.RefreshInfo(exlRow);//刷新显示
                // The names set the order when the table sorts by name. With 5 rows, a sent group
                // at index 1 is named "6" and sorts after every unsent group named 0 to 4.
                if (ri.isSended)
                {
                    ri.name =string.Format("{0}",(i + exlReList.Count));
                }
                else
                {
                    ri.name =string.Format("{0}",(i));
                }
            }
        }
        //当有军团时显示积分，反之显示没有军团
        if (Game.AlliancesMgr.AllianceState&&Game.AlliancesMgr.AllianceInfo != null)
        {
            NoAlliance.gameObject.SetActive(false);
            AllianceIntegral.SetActive(true);
        }
        else
        {
            NoAlliance.gameObject.SetActive(true);
            AllianceIntegral.SetActive(false);
        }
        TargetRewardTable.Reposition();

        TargetRewardScroll.RepositionLate();
    }
}
