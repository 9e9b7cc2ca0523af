/*
 * Shows the result screen for a battle cycle, made of a fixed set of rank rows, a winner line and
 * a reward preview. Start wraps each RankItems object in a RankItem that looks up its labels and
 * sprites. It then loads the knockout-award table into reward entries and fills the rows with
 * sample data. A later GetBattleCycleRankEvent reply overwrites the rows through ShowRank. All
 * reward entries are kept for OnClickAllPrizesBtn, while only the first table row's rewards are
 * drawn in RewardTable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class StormOverPanel : ComponentBase
{
    public GameObject[] RankItems;
    public GameObject RewardTable;
    public UILabel WinnerLbl;

    private GameObject _rewardListPrefab;
    private List<RankItem> _rankItems = new List<RankItem>();
    /// <summary>
    /// Holds one entry per knockout-award row, filled by InitReward and passed to the all-prizes
    /// window.
    /// </summary>
    private List<S2CEventRankReward> _tempRankrewards = new List<S2CEventRankReward>();
    private List<S2CBattleCycleRankInfo> _curData = new List<S2CBattleCycleRankInfo>();
    /// <summary>
    /// Pool of reward widgets under RewardTable, reused by GetFreeItemList.
    /// </summary>
    private List<ActivityRewardItemList> totalItem = new List<ActivityRewardItemList>();

    void Awake()
    {
        _rewardListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardList") as GameObject;
    }

    void Start()
    {
        // This handler is subscribed in Start and removed in OnDestroy, so the panel also receives
        // replies to requests made by other windows.
        Singleton<Game>.Instance.GetBattleCycleRankEvent += ShowRank;
        for (int i = 0; i < RankItems.Length; i++)
        {
            RankItem item = new RankItem(RankItems[i]);
            _rankItems.Add(item);
        }

        // The RankItem wrappers must exist before MakeData, which writes into them.
        InitReward();
        MakeData();
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.GetBattleCycleRankEvent -= ShowRank;
    }

    void OnEnable()
    {

    }

    void MakeData()
    {
        // Writes indexes 0 to 5 of _rankItems, so RankItems needs at least six entries. Each row
        // is ranked i+1 with wins (i+1)*10, and the rank-1 row sets the winner line.
        for (int i = 0; i < 6; i++)
        {
            S2CBattleCycleRankInfo info = new S2CBattleCycleRankInfo();
            info.rank = i+1;
            info.win = (i+1) * 10;
            info.allianceIcon = "AllianceSymbol0";
            info.allianceId = 100115335524585701;
            info.allianceName = "测试" + i;
            info.allianceTag = "CS" + i;
            _curData.Add(info);
            _rankItems[i].InitInfo(info);

            if (info.rank == 1)
            {
                WinnerLbl.text = string.Format(ExlDataMgr.GetText(2001207), info.allianceName);
            }
        }
    }

    void InitReward()
    {
        for (int i = 0; i < ExlDataMgr.KnockoutAward.RowList.Length; i++)
        {
            var exRow = ExlDataMgr.KnockoutAward.RowList[i];
            // Each table row becomes one S2CEventRankReward whose ranking_range is "top,lowest",
            // so top 1 and lowest 3 give "1,3". reward_gift is -1, and each reward-dictionary pair
            // becomes a PBReward of type 7 with the key in arg1 and the amount in arg2.
            int id = (int)exRow.GetRowField(ExlField_KnockoutAward.OrderId);
            string name = exRow.GetRowField(ExlField_KnockoutAward.TopRanking).ToString();
            string description = exRow.GetRowField(ExlField_KnockoutAward.LowestRanking).ToString();
            S2CEventRankReward info = new S2CEventRankReward();
            info.reward_gift = -1;
            info.ranking_range = name + "," + description;
            var dic = ExlField_KnockoutAward.GetReward(id);
            var keys = new List<int>(dic.Keys);
            for (int j = 0; j < keys.Count; j++)
            {
                var type = keys[j];
                var amount = dic[type];
                PBReward reward = new PBReward();
                reward.type = 7;
                reward.arg1 = type;
                reward.arg2 = amount;
                info.rewards.Add(reward);

                // Only the first table row's rewards get widgets in RewardTable; the other rows
                // reach the player only through the all-prizes window.
                if (i == 0)
                {
                    var itemList = GetFreeItemList();
                    itemList.gameObject.name = "Temp01" + j;
                    itemList.InitById(7, type, amount);
                }
            }
            _tempRankrewards.Add(info);
        }

        // The table is repositioned once, after all widgets are added.
        RewardTable.GetComponent<UITable>().Reposition();
    }

    ActivityRewardItemList GetFreeItemList()
    {
        // Reuses the first inactive pooled widget by reactivating it, skipping null entries, and
        // instantiates a new one from the prefab only when none is free.
        for (int i = 0; i < totalItem.Count; i++)
        {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf)
            {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject go = NGUITools.AddChild(RewardTable, _rewardListPrefab);
        ActivityRewardItemList item = go.GetComponent<ActivityRewardItemList>();
        totalItem.Add(item);
        return item;
    }

    public void ShowDesc()
    {
    }

    public void ShowAllRank()
    {
        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Storm/StormAllRankDetail");
    }

    public void OnClickAllPrizesBtn()
    {
        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation");
        ((ActivityRewardInformation)c).InitStormRewardInformation(_tempRankrewards);
    }

    void ShowRank(S2CBattleCycleRank info)
    {
        LittleLoading.Close();
        // Rows are filled in reply order, not by the rank field. The winner line follows whichever
        // entry has rank 1, even one beyond the visible rows.
        for (int i = 0; i < info.rank.Count; i++)
        {
            var item = info.rank[i];
            // Entries beyond the number of RankItems are not shown in the overview rows.
            if (i < _rankItems.Count)
                _rankItems[i].InitInfo(item);

            if (item.rank == 1)
            {
                WinnerLbl.text = string.Format(ExlDataMgr.GetText(2001207), item.allianceName);
            }
        }
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public void OnClickGoExchangeShopBtn()
    {
        GameSendMsg.C2SExchangeUIOpen();
        var cpBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/MunitionStore/MunitionsShop");
    }

    /// <summary>
    /// Wraps one rank row object and caches its widgets by child name.
    /// </summary>
    public class RankItem
    {
        public UILabel LblRank;
        public UISprite SpRank;
        public UILabel LblName;
        public UILabel LblScore;
        public UISprite OtherSp;
        public UISprite OwnSp;
        public GameObject Go;

        string _currIconimage;

        List<Transform> childs = new List<Transform>();

        public RankItem(GameObject go)
        {
            Go = go;
            // Only direct children are collected, so the widget names below must be immediate
            // children of the row.
            childs.AddRange(go.transform.GetChildArray());

            LblRank = this.GetUIWidget<UILabel>("0RankLabel");
            SpRank = this.GetUIWidget<UISprite>("1RankSprite");
            LblName = this.GetUIWidget<UILabel>("3PlayerNameLabel");
            LblScore = this.GetUIWidget<UILabel>("4PowerNum");
            OtherSp = this.GetUIWidget<UISprite>("otherBg");
            OwnSp = this.GetUIWidget<UISprite>("selfBg");
        }

        T GetUIWidget<T>(string name)
        {
            // Find returns null when no child has that name, and GetComponent on that null then
            // throws, so a renamed child makes construction fail.
            return childs.Find(x => x.name.Equals(name)).GetComponent<T>();
        }

        public void InitInfo(S2CBattleCycleRankInfo item)
        {
            // Ranks 1 to 3 use the rank sprite with the label hidden; rank 4 and above show the
            // number, so rank 7 shows "7".
            if (item.rank <= 3)
            {
                LblRank.gameObject.SetActive(false);
                SpRank.gameObject.SetActive(true);
            }
            else
            {
                LblRank.text = item.rank.ToString();
                LblRank.gameObject.SetActive(true);
                SpRank.gameObject.SetActive(false);
            }
            // Shown as the name followed by the tag in brackets, for example "Alpha(AL)".
            LblName.text = item.allianceName + "(" + item.allianceTag + ")";
            LblScore.text = item.win.ToString();

            // The player's alliance id decides whether the own or the other background is shown.
            var isSelfAlliance = Game.AlliancesMgr.AllianceInfo.id == item.allianceId;

            if (isSelfAlliance)
            {
                OtherSp.gameObject.SetActive(false);
                OwnSp.gameObject.SetActive(true);
            }
            else
            {
                OtherSp.gameObject.SetActive(true);
                OwnSp.gameObject.SetActive(false);
            }
        }
    }
}
