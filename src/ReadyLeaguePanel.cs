/*
 * Pre-season waiting panel. It counts down to sign-up start and lists the season's first rewards.
 * When the countdown reaches zero, ChangePanel closes the child windows this panel opened, closes
 * the last UI panel and opens LeagueMatchPanel. compon and rlPanel record those child windows and
 * are cleared in OnDisable. Reward entries are pooled in totalinfoList and reused across
 * refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadyLeaguePanel : ComponentBase
{
    public UILabel CDTimeLabel;
    public UILabel ResultTipLabel;
    public UITable RewardGrid;
    public UIScrollView RewardScroll;
    GameObject ItemListPrefab;
    /// <summary>
    /// Tip window opened by OnSeasonDetailClick, kept so ChangePanel can close it.
    /// </summary>
    CityDefenceTipPanel compon;
    /// <summary>
    /// Reward window opened by OnSeasonRewardClick, kept so ChangePanel can close it.
    /// </summary>
    RewardLeaguePanel rlPanel;
    long cdTime;
    ExchangeShopCro shopCro = new ExchangeShopCro();
    List<RewardItemInfo> totalinfoList = new List<RewardItemInfo>();

    #region Mono
    void Awake()
    {
        ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/ReadyRewardItemInfo", false, true, true) as GameObject;
    }
    void OnDisable()
    {
        compon = null;
        rlPanel = null;
    }
    #endregion

    public void Init()
    {
        // Shows the sign-up start and battle end time strings as a UTC range.
        ResultTipLabel.text = string.Format("UTC {0}~{1}", Game.LeagueMatchMgr.GetBean().GetSignStartTimeStr(), Game.LeagueMatchMgr.GetBean().GetBattleEndTimeStr());
        string[] rewards = ExlField_KnockoutAward.GetFirstRewardForSeasonId(Game.LeagueMatchMgr.GetBean().GetID());
        // rewards[0] holds '|'-separated reward ids and rewards[1] the matching counts.
        RefreshRewardList(rewards[0], rewards[1]);
    }

    public void Update()
    {
        if (Game.LeagueMatchMgr == null)
        {
            // Without a LeagueMatchMgr the countdown counts as finished, which triggers
            // ChangePanel.
            cdTime = 0;
        }
        else 
        {
            cdTime = Game.LeagueMatchMgr.GetBean().GetSignStartTime() - Game.GetServerTimeMilliseconds();
        }
       
        if (cdTime <= 0)
        {
            // ChangePanel runs on every frame in which cdTime is at most zero, for as long as
            // Update keeps running.
            ChangePanel();
        }
        string countdownTime = string.Format("{0}", DateTimeExtend.ToDayHourMinuteSecondString((int)(cdTime / 1000)));
        CDTimeLabel.text = string.Format(ExlDataMgr.GetText(2001160), countdownTime);
    }

    void ChangePanel()
    {
        if (compon != null)
        {
            WorldUIMain.Instance.CloseWindowsBase(compon);
        }
        if (rlPanel != null)
        {
            WorldUIMain.Instance.CloseWindowsBase(rlPanel);
        }
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        LeagueMatchPanel panel = (LeagueMatchPanel)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LeagueMatch/LeagueMatchPanel");
        if (panel != null)
        {
            panel.Init();
        }
    }

    public void RefreshRewardList(string rewardIds, string rewardCounts)
    {
        //将以前遍历到的数据隐藏
        for (int i = 0; i < totalinfoList.Count; i++)
        {
	        // Hiding every pooled entry first lets GetFreeList hand them out again in order;
	        // entries not reused stay hidden.
	        totalinfoList[i].gameObject.SetActive(false);
        }

        // Example: "101|202" with counts "5|10" gives two entries, 101 × 5 and 202 × 10. If there
        // are more ids than counts, the list is left empty; extra counts are ignored.
        string[] id = rewardIds.Split('|');
        string[] counts = rewardCounts.Split('|');
        if (id == null || id.Length < 1 || counts == null || counts.Length < 1 || id.Length > counts.Length)
        {
            return;
        }
        for(int i=0; i<id.Length; i++)
        {
            RewardItemInfo item = GetFreeList(id[i]);
            // int.Parse throws on a non-numeric piece, leaving the entries already filled in
            // place.
            int rewardId = int.Parse(id[i]);
            int rewardCount = int.Parse(counts[i]);
            item.Init(rewardId, rewardCount, null);
        }
        RewardGrid.Reposition();
        RewardScroll.ResetPosition();
    }

    /// <summary>
    /// Reactivates the first inactive pooled entry. Otherwise it clones the prefab under
    /// RewardGrid, names the clone "Reward" followed by the id, and adds it to the pool.
    /// </summary>
    RewardItemInfo GetFreeList(string id)
    {
        for (int i = 0; i < totalinfoList.Count; i++)
        {
            if (totalinfoList[i] != null && !(totalinfoList[i].gameObject.activeSelf))
            {
                totalinfoList[i].gameObject.SetActive(true);
                return totalinfoList[i];
            }
        }

        GameObject obj = NGUITools.AddChild(RewardGrid.gameObject, ItemListPrefab);
        obj.name = "Reward" + string.Format("{0:d3}", id);
        RewardItemInfo item = obj.GetComponent<RewardItemInfo>();
        totalinfoList.Add(item);
        return item;
    }

    public void OnSeasonDetailClick()
    {
        compon = (CityDefenceTipPanel)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/CityDefenceTipPanel");
        List<string> cdTip = new List<string>();
        cdTip.Add(ExlDataMgr.GetText(2001159));
        // Adds five consecutive text ids after the heading line. With the four time lines that
        // follow, the tip holds ten lines.
        for (int i = 2001164; i <= 2001168; i++)
        {
            cdTip.Add(ExlDataMgr.GetText(i));
        }
        cdTip.Add(string.Format(ExlDataMgr.GetText(2001169), Game.LeagueMatchMgr.GetBean().GetSignStartTimeStr()));
        cdTip.Add(string.Format(ExlDataMgr.GetText(2001170), Game.LeagueMatchMgr.GetBean().GetBattleStartTimeStr()));
        cdTip.Add(string.Format(ExlDataMgr.GetText(2001171), Game.LeagueMatchMgr.GetBean().GetBattleEndTimeStr()));
        cdTip.Add(string.Format(ExlDataMgr.GetText(2001172), Game.LeagueMatchMgr.GetBean().GetBattleEndTimeStr()));
        compon.UpdateTipLabel(2001163, cdTip);
    }

    public void OnSeasonRewardClick()
    {
        rlPanel = (RewardLeaguePanel)WorldUIMain.Instance.OpenWindowsBase("Prefabs/LeagueMatch/RewardLeaguePanel");
        if (rlPanel != null)
        {
            rlPanel.Init();
        }
    }

    public void OnMunitionsShopBtnClick()
    {
        // The shop opens only when shopCro allows it. Otherwise a message is pushed instead.
        if (shopCro.IfOpenAtlastType())
        {
            GameSendMsg.C2SExchangeUIOpen();
            ComponentBase obj = WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/MunitionStore/MunitionsShop");
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146, false);
        }
    }
}
