/*
 * Shows the spending ranking for a promotion. Init and the refresh button request the list from
 * the server behind a loading indicator. RankUpdate, which is subscribed only while the panel is
 * enabled, fills the player's own row and resizes a recycled scroll list to the received ranking.
 * UpdateItem draws rows on demand by index from the shared Game.PayMsg.CostRank data.
 */
using System;
using net_pb;
using UnityEngine;

public class PayActivityCostRankPanel : ComponentBase
{
    public GameObject ListTable;

    public UILabel MyRankLabel;

    public UILabel MyNameLabel;

    public UILabel MyCostLabel;

    /// <summary>
    /// Kept so OnClickUpdateBtn can request the same list again.
    /// </summary>
    private int curPromotePayId;

    private UIWrapContent wrapContent;

    private UIWrapContentHelper WrapContentHelper;

    private void OnEnable()
    {
        // Subscribed only while enabled, so pushes that arrive while the panel is disabled are not
        // handled.
        Game.Instance.OnPromotePayCostRankListEvt += RankUpdate;
    }

    private void OnDisable()
    {
        Game.Instance.OnPromotePayCostRankListEvt -= RankUpdate;
    }

    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        // Awake runs before OnEnable, so the helper exists before RankUpdate can be subscribed.
        if (wrapContent == null)
        {
            wrapContent = ListTable.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    /// <summary>
    /// Init the specified promotePayId.
    /// </summary>
    /// <param name="promotePayId">Promote pay identifier.</param>
    public void Init(int promotePayId)
    {
        curPromotePayId = promotePayId;

        LittleLoading.Open(20);

        GameSendMsg.C2SPayActivityCostRankList(promotePayId);
    }

    /// <summary>
    /// Rank the update.
    /// </summary>
    private void RankUpdate()
    {
        // Closes the loading indicator opened by Init or the refresh button.
        LittleLoading.Close();

        // With no self entry, the cost shows as 0.
        MyCostLabel.text = Game.PayMsg.CostRank.selfData == null ? "0" : GameCoinUtil.ToQianFenHaoString((long)Game.PayMsg.CostRank.selfData.value);

        // A self rank of 0 is shown as 10000+.
        MyRankLabel.text = Game.PayMsg.CostRank.selfRank == 0 ? "10000+" : Game.PayMsg.CostRank.selfRank + string.Empty;

        MyNameLabel.text = Singleton<Game>.Instance.ClientRoleInfo.city_name;

        // 刷新滚动列表
        WrapContentHelper.ResetScroll();
        // The scroll is reset first, so the list starts from the top with the new count.
        WrapContentHelper.Refresh(Game.PayMsg.CostRank.ranking.Count, 2, 3, false, false);
    }

    /// <summary>
    /// Updates the item.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="realIndex">Real index.</param>
    private void UpdateItem(GameObject obj, int realIndex)
    {

        // realIndex can arrive negative from the wrap content, and the absolute value maps it to
        // ranking index 0, 1, 2 and so on.
        int index = Mathf.Abs(realIndex);
        SetRankList2(obj, index);

    }

    /// <summary>
    /// Sets the rank list2.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="index">Index.</param>
    private void SetRankList2(GameObject go, int index)
    {
        // A row whose index is past the list is left as it was.
        if (Game.PayMsg.CostRank.ranking.Count <= index)
        {
            return;
        }

        if (Game.PayMsg.CostRank.ranking[index] != null)
        {
            PBRanker ranker = Game.PayMsg.CostRank.ranking[index];
            PayActivityCostRankItem item = go.GetComponent<PayActivityCostRankItem>();
            // A name with an alliance tag shows as (TAG) followed by the role name.
            string name = string.IsNullOrEmpty(ranker.aliance_tag) ? ranker.role_name : "(" + ranker.aliance_tag + ")" + ranker.role_name;
            // The displayed rank is index + 1. Passing index gives alternate shading and keeps the
            // header style off.
            item.Init((index + 1) + string.Empty, name, GameCoinUtil.ToQianFenHaoString((long)ranker.value), index);
        }
    }

    /// <summary>
    /// Ons the click update button.
    /// </summary>
    public void OnClickUpdateBtn()
    {
        LittleLoading.Open(20);

        GameSendMsg.C2SPayActivityCostRankList(curPromotePayId);
    }
}
