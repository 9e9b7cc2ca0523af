/*
 * Drives the league panel's three tabs: target rewards, week ranking from the stage bean and
 * season ranking from the season bean. RefreshInitUI fetches both beans from the league manager,
 * fills the top info and selects the target reward tab; each tab click only refreshes when the tab
 * changes. A refresh may request display ranking data from the server, then lets each sub-view
 * decide whether it is shown and updates the three radio buttons. While the top info reports no
 * activity, the panel closes itself.
 */
using UnityEngine;
using net_pb;
public class MiracleLeaguePanel : ComponentBase
{
    public MLTopInfo MLTopInfo;
    public SeasonRanksInfo WeekRanksInfo;
    public SeasonRanksInfo AllRanksInfo;
    public TargetRewardInfo TargetRewardInfo;
    public UIRadioButton TargetRewardBtn;
    public UIRadioButton WeekRankBtn;
    public UIRadioButton AllRankBtn;
    static readonly float UpdateRate = 1.0f;
    private MLBtnType mlBtnType;
    private MiracleLeagueBean seasonBean;
    private MiracleLeagueBean stageBean;
    void Update()
    {
        // Checked every frame, so the panel closes as soon as the activity period ends while it is
        // shown.
        if (!MLTopInfo.IsInActivity() && gameObject.activeSelf)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    public void RefreshInitUI()
    {
        seasonBean = Game.MiracleLeagueMgr.GetSeasonBean();
        stageBean = Game.MiracleLeagueMgr.GetStageBean();
        MLTopInfo.RefreshInitUI(seasonBean);
        // Opening always starts on the target reward tab, whatever tab was selected before.
        if (mlBtnType != MLBtnType.TargetReward)
            mlBtnType = MLBtnType.TargetReward;
        RefreshShowType(mlBtnType);
    }

  
    public void TargetRewardBtnClick()
    {
        if (mlBtnType != MLBtnType.TargetReward)
        {
            mlBtnType = MLBtnType.TargetReward;
            RefreshShowType(mlBtnType);
        }
    }

    public void WeekRankBtnClick()
    {
        if (mlBtnType != MLBtnType.Week)
        {
            mlBtnType = MLBtnType.Week;
            RefreshShowType(mlBtnType);
        }
    }

    public void AllRankBtnClick()
    {
        if (mlBtnType != MLBtnType.All)
        {
            mlBtnType = MLBtnType.All;
            RefreshShowType(mlBtnType);
        }
    }

    private void RefreshShowType(MLBtnType btnType)
    {
        // Only the week tab needs stage display data; the all-rank and target-reward tabs both
        // read the season bean, so both request season display data.
        MLDataType type = MLDataType.SeasonShow;
        if (btnType == MLBtnType.Week)
            type = MLDataType.StageShow;
        // GetData decides whether a fresh request is needed at this time; when it is, a 10 second
        // loading overlay opens and the reply later refreshes the rank views through their show
        // event.
        if (Game.MiracleLeagueMgr.GetData(type, Game.GetServerTimeMilliseconds()))
        {
            LittleLoading.Open(10f);
            GameSendMsg.C2SSeasonRankingShow((int)type);
        }
        // Each sub-view checks the tab itself and hides when it does not match, so all three are
        // always called.
        WeekRanksInfo.RefreshState(stageBean, mlBtnType);
        AllRanksInfo.RefreshState(seasonBean, mlBtnType);
        TargetRewardInfo.RefreshState(seasonBean, mlBtnType);
        // The selected tab's button gets 0 and the other two get 1.
        Singleton<Game>.Instance.ChangeRadioButton(mlBtnType == MLBtnType.All ? 0 : 1, AllRankBtn.gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(mlBtnType == MLBtnType.Week ? 0 : 1, WeekRankBtn.gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(mlBtnType == MLBtnType.TargetReward ? 0 : 1, TargetRewardBtn.gameObject, 120);
        AllRankBtn.Set(mlBtnType == MLBtnType.All);
        WeekRankBtn.Set(mlBtnType == MLBtnType.Week);
        TargetRewardBtn.Set(mlBtnType == MLBtnType.TargetReward);
    }
}
