/*
 * Shows one ranking tab, bound to a Season bean on the all-rank tab or to a Stage bean on the week
 * tab. RefreshState binds the bean, shows or hides the view, and fills the player's rank and a
 * fixed set of rank slots from the bean's display list. While enabled, the view listens for server
 * ranking replies: a display reply refreshes it, and a full ranking reply opens the detail window.
 * The history and prizes buttons open detail and reward windows, requesting data first when the
 * league manager says it is needed.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class SeasonRanksInfo : MonoBehaviour
{
    public UILabel RankingLabel;
    public UITable AllianceRankTable;
    public UIScrollView TargetRewardScroll;
    public List<GameObject> AllianceRankPreList;
    public GameObject Title;
    public UILabel NoAlliance;

    private MiracleLeagueBean mlBean;

    void Start()
    {
        NoAlliance.text = ExlDataMgr.GetTranslation("{1712511}");
    }

    void OnEnable()
    {
        // Handlers are attached only while enabled; RefreshState disables the view that does not
        // match the tab, so a hidden view ignores ranking replies.
        Game.Instance.S2CSeasonRankingEvent +=  SeasonRanking;
        Game.Instance.S2CSeasonRankingShowEvent += SeasonRankingShow;
    }

    void OnDisable()
    {
        Game.Instance.S2CSeasonRankingEvent -=  SeasonRanking;
        Game.Instance.S2CSeasonRankingShowEvent -= SeasonRankingShow;
    }

    private void SeasonRanking(S2CCommonRanking pbdata)
    {
        if (mlBean == null) return;
        // Both rank views listen to the same events, so each reacts only when the data type the
        // manager last opened matches its bean: Season with Season, Stage with Stage.
        if (Game.MiracleLeagueMgr.GetOpenDataType() == MLDataType.Season && mlBean.MiracleLeagueType == MiracleLeagueType.Season
            || Game.MiracleLeagueMgr.GetOpenDataType() == MLDataType.Stage && mlBean.MiracleLeagueType == MiracleLeagueType.Stage)
        {
            OpenRankDetailUI();
        }
    }

    private void SeasonRankingShow(S2CCommonRanking pbdata)
    {
        if (mlBean == null) return;
        // A display reply refreshes this view only when the manager's open type is the show type
        // for this bean's kind.
        if (Game.MiracleLeagueMgr.GetOpenDataType() == MLDataType.SeasonShow && mlBean.MiracleLeagueType == MiracleLeagueType.Season
            || Game.MiracleLeagueMgr.GetOpenDataType() == MLDataType.StageShow && mlBean.MiracleLeagueType == MiracleLeagueType.Stage)
        {
            RefreshRanksInfo(mlBean);
        }
    }

    public void RefreshRankPre(List<GameObject> rankList, List<PBRanker> infoList)
    {
        // Slots are filled in order with rank i + 1; a slot beyond the data is left as it was,
        // which is hidden after RefreshState, and a null entry hides its slot.
        if(null == rankList || null == infoList) return;
        
        GameObject pre = null;
        PBRanker info = null;
        for (int i = 0; i < rankList.Count; i++)
        {
            pre = rankList[i];
            if (i >= infoList.Count) continue;
            info = infoList[i];
            if (null==pre || null==info)
            {
                if (null != pre) pre.SetActive(false);
            }
            else
            {
                pre.SetActive(true);
                pre.GetComponent<AllianceRankInfo>().Init(info, i + 1);
            }
        }
    }

    public void HistroyBtnClick()
    {
        // RefreshState must have bound a bean first, as mlBean is read here without a null check.
        MLDataType type = MLDataType.Season;
        if (mlBean.MiracleLeagueType == MiracleLeagueType.Stage)
            type = MLDataType.Stage;
        // When GetData asks for fresh data, the request goes out and the SeasonRanking handler
        // opens the window on reply; otherwise the stored list is shown at once.
        if (Game.MiracleLeagueMgr.GetData(type, Game.GetServerTimeMilliseconds()))
        {
            LittleLoading.Open(10f);
            // The request carries the bean's league type as an int, while GetData above takes the
            // matching data type.
            GameSendMsg.C2SSeasonRanking((int)mlBean.MiracleLeagueType);
        }
        else
        {
            OpenRankDetailUI();
        }
    }

    private void OpenRankDetailUI()
    {
        // The window opens before the bean check and is closed again if no bean is bound.
        ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityAllRankDetail", 0);
        ActivityAllRankDetail script = (ActivityAllRankDetail)comp;

        if (mlBean != null)
        {
            // Season and stage use different cooldown sources and title text ids; both pass the
            // full list and the own rank.
            if (mlBean.MiracleLeagueType == MiracleLeagueType.Season)
                script.InitMiracleAllRankDetail(mlBean.GetAllRankList(), Game.MiracleLeagueMgr.GetMLCd(Game.GetServerTimeMilliseconds()), mlBean.GetRank(), 2000860);
            else
                script.InitMiracleAllRankDetail(mlBean.GetAllRankList(), Game.MiracleLeagueMgr.GetStageBeanCd(Game.GetServerTimeMilliseconds()), mlBean.GetRank(), 2000859);
        }
        else
        {
            script.CloseWindows();
        }
    }

    public void AllPrizesBtnClick()
    {
        List<ExlRow> exlRowList = null;
        if (mlBean.MiracleLeagueType == MiracleLeagueType.Season)
            exlRowList = Game.MiracleLeagueMgr.GetAllExlRowList();
        else if (mlBean.MiracleLeagueType == MiracleLeagueType.Stage)
            exlRowList = Game.MiracleLeagueMgr.GetWeekExlRowList(mlBean.GetIndex());
        ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation", 0);
        if (mlBean.MiracleLeagueType == MiracleLeagueType.Season)
            ((ActivityRewardInformation)comp).InitMiracleLeagueRank(exlRowList, 2000869);
        else
            ((ActivityRewardInformation)comp).InitMiracleLeagueRank(exlRowList, 2000868);
    }

    public void RefreshState(MiracleLeagueBean rankBean, MLBtnType mlBtnType)
    {
        // This view belongs to the All tab for a Season bean and to the Week tab for a Stage bean;
        // on the target-reward tab both views hide and stop here.
        if (rankBean.MiracleLeagueType == MiracleLeagueType.Season && mlBtnType == MLBtnType.All
          || rankBean.MiracleLeagueType == MiracleLeagueType.Stage && mlBtnType == MLBtnType.Week)
        {
            mlBean = rankBean;
            if (!gameObject.activeSelf) gameObject.SetActive(true);
        }
        else
        {
            if (gameObject.activeSelf) gameObject.SetActive(false);
            return;
        }

        // All slots are hidden before refilling, so slots the new list does not reach stay hidden.
        for (int i = 0; i < AllianceRankPreList.Count; i++)
        {
            if (AllianceRankPreList[i].activeSelf) AllianceRankPreList[i].SetActive(false);
        }

        RefreshRanksInfo(mlBean);
    }

    private void RefreshRanksInfo(MiracleLeagueBean mlBean)
    {
        // Only a player in an alliance sees the own-rank title; ranks 1 to 100 show as the number,
        // anything else, including 0 for no rank, shows "100+".
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            if (mlBean.GetRank() > 0 && mlBean.GetRank() < 101)
                RankingLabel.text = string.Format("{0}", mlBean.GetRank());
            else
                RankingLabel.text = string.Format("100+");
            NoAlliance.gameObject.SetActive(false);
            Title.SetActive(true);
        }
        else
        {
            NoAlliance.gameObject.SetActive(true);
            Title.SetActive(false);
        }

        // The rank list is filled whether or not the player is in an alliance.
        RefreshRankPre(AllianceRankPreList, mlBean.GetRankList());

        AllianceRankTable.Reposition();

        TargetRewardScroll.RepositionLate();
    }
}
