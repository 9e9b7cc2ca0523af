/*
 * Shows a scrolling power ranking list for a pay activity. Init stores the event id, opens the
 * loading indicator and asks the server for the list. While the component is enabled, the rank
 * list event calls RankUpdate. RankUpdate closes the indicator, fills in the player's rank and
 * city name, and refreshes the wrap content with the number of rankings. The wrap helper then
 * calls UpdateItem for each visible row, and that row is filled from the shared Game.PayMsg
 * ranking list.
 */
using UnityEngine;

public class PayActivityPowerRankDetail : ComponentBase
{
    public GameObject ListTable;
    public UILabel MyRankLabel;
    public UILabel MyNameLabel;
    private int curEventId = 0;

    private UIWrapContent wrapContent;
    private UIWrapContentHelper WrapContentHelper;

    void OnEnable()
    {
        Singleton<Game>.Instance.OnPromotePayPowerRankListEvt += RankUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnPromotePayPowerRankListEvt -= RankUpdate;
    }

    private void Awake()
    {
        if (wrapContent == null)
        {
            wrapContent = ListTable.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += this.UpdateItem;
    }

    public void Init(int eventId)
    {
        curEventId = eventId;

        LittleLoading.Open();

        GameSendMsg.C2SPayActivityPowerRankList();
    }

    //用于刷新排名
    void RankUpdate()
    {
        LittleLoading.Close();

        // A selfRank of 0 is shown as 10000+; any other value is printed as it is.
        MyRankLabel.text = (Game.PayMsg.PowerRankEventRankList.selfRank == 0 ? "10000+" : Game.PayMsg.PowerRankEventRankList.selfRank + "");

        MyNameLabel.text = Singleton<Game>.Instance.ClientRoleInfo.city_name;

        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(Game.PayMsg.PowerRankEventRankList.rankings.Count, 2, 3, false, false);
    }

    private void UpdateItem(GameObject obj, int realIndex)
    {
        // realIndex can be negative, so its absolute value is used: for -3 the row shows entry 3
        // as rank 4.
        int index = Mathf.Abs(realIndex);
        SetRankList2(obj, index);
    }

    void SetRankList2(GameObject go, int index)
    {
        if (Game.PayMsg.PowerRankEventRankList.rankings.Count <= index)
        {
            return;
        }

        if (Game.PayMsg.PowerRankEventRankList.rankings[index] != null)
        {
            net_pb.PBRanker rankItem = Game.PayMsg.PowerRankEventRankList.rankings[index];

            PayActivityCostRankItem rankList = go.GetComponent<PayActivityCostRankItem>();

            // With a tag the row reads "(tag)name"; without one it is just the role name.
            string nameStr = string.IsNullOrEmpty(rankItem.aliance_tag) ?
                rankItem.role_name :
                "(" + rankItem.aliance_tag + ")" + rankItem.role_name;

            rankList.InitPowerRank((index + 1) + "", nameStr, GameCoinUtil.ToQianFenHaoString(rankItem.value), index);
        }
    }
}
