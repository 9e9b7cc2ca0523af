/*
 * Two-tab reward window for the current season. Each tab click sets both radio buttons and refills
 * rewardInfomation from that tab's reward rows for the current season id. Init opens the knockout
 * tab.
 */
using UnityEngine;

public class RewardLeaguePanel : ComponentBase
{
    public UIRadioButton ExclusivekBtn;
    public UIRadioButton KnockoutBtn;
    public ActivityRewardInformation rewardInfomation;
    public void OnExclusiveClick()
    {
        // The clicked tab's button gets 0 and the other gets 1; OnKnockoutClick uses the reverse
        // order.
        Singleton<Game>.Instance.ChangeRadioButton(0, ExclusivekBtn.gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(1, KnockoutBtn.gameObject);
        ExclusivekBtn.Set(true);
        KnockoutBtn.Set(false);

        System.Collections.Generic.List<ExlRow> rewardList = ExlField_ExclusiveAward.GetRewardListForSeasonId(Game.LeagueMatchMgr.GetBean().GetID());
        rewardInfomation.InitExclusiveRank(rewardList, 2001173);
    }

    public void OnKnockoutClick()
    {
        Singleton<Game>.Instance.ChangeRadioButton(1, ExclusivekBtn.gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(0, KnockoutBtn.gameObject);
        ExclusivekBtn.Set(false);
        KnockoutBtn.Set(true);
        System.Collections.Generic.List<ExlRow> rewardList = ExlField_KnockoutAward.GetRewardListForSeasonId(Game.LeagueMatchMgr.GetBean().GetID());
        rewardInfomation.InitKnockoutRank(rewardList, 2001173);
    }

    public void Init()
    {
        OnKnockoutClick();
    }
}
