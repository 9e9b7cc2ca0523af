/*
 * Runs the resupply second panel for the library that Game.ResupplyMgr has open. InitData shows
 * one pooled EggBoxItem per entry in the library's box dictionary, fills the first-prize preview
 * and refreshes the cost labels and refresh buttons. Server events are subscribed in OnEnable and
 * removed in OnDisable, so the panel reacts only while enabled. A refresh result of 1 or a
 * got-eggs answer rebuilds everything, and an open-egg answer updates only the matching box.
 * Button handlers check end time, gold and ids before sending refresh requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 新版军需兑换界面、包括战车、飞机、道具等；
/// 
/// 刷新次数每天清零；
/// 
/// 上一期的开蛋信息将被删除，取而代之的是这期的开蛋信息；
/// </summary>
public class ResupplySecondUI : ComponentBase
{
    /// <summary>
    /// 1级奖励的战车、飞机、道具预览界面
    /// </summary>
    public RewardSingleInfo NewEggFirstPrizeInfo;

    public UILabel GoldLabel1;
    public UILabel GoldLabel2;
    public UILabel GoldLabel3;
    public GameObject BoxItemParent;
    public GameObject RefreshButton;
    public GameObject FreeButton;
    public GameObject LimitButton;
    public UIGrid ResearchTable;
    public UITable Table;
    public UIScrollView ResupplyScroll;
    public GameObject Label;

    private GameObject EggBoxItemPre;
    /// <summary>
    /// Cached by InitData. RefreshConsumeGold reads the manager again rather than this field.
    /// </summary>
    private NewEggLibraryBean libraryBean;

    /// <summary>
    /// Created lazily by GetFreeBoxItem, and its items are hidden rather than destroyed between
    /// rebuilds.
    /// </summary>
    private List<EggBoxItem> boxItemList;

    void Awake()
    {
        if (EggBoxItemPre == null)
        {
            EggBoxItemPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Resupply/EggBoxItem");
        }
    }

    void OnEnable()
    {
        // Each += here is matched by a -= in OnDisable, so a disabled panel receives no events.
        Game.Instance.C2CGetEggEvent += GetEgg;
        Game.Instance.S2CLookHasGotEggEvent += LookHasGotEgg;
        Game.Instance.S2CRefreshEggEvent += RefreshEgg;
    }


    void OnDisable()
    {
        Game.Instance.C2CGetEggEvent -= GetEgg;
        Game.Instance.S2CLookHasGotEggEvent -= LookHasGotEgg;
        Game.Instance.S2CRefreshEggEvent -= RefreshEgg;
    }

    /// <summary>
    /// 兑换物品的通知, 针对武将和道具
    /// </summary>
    /// <param name="pbdata"></param>
    private void RefreshEgg(PBInt pbdata)
    {
        // Any value other than 1 leaves the boxes as they are.
        if (pbdata.value == 1)//刷新成功；
        {
            InitData();

        }
    }

    /// <summary>
    /// 获取宝箱信息
    /// </summary>
    /// <param name="pbdata"></param>
    private void LookHasGotEgg(S2CSeeAllGashaponNew pbdata)
    {
        // The payload is not read, and InitData rebuilds from manager state.
        InitData();
    }

    /// <summary>
    /// 获取当前打开的宝箱的奖品
    /// </summary>
    private void GetEgg(int tempBoxId, S2CExtractGashaponNew pbdata)
    {
        // This is null until InitData has asked for a box item.
        if (boxItemList == null)
            return;

        for (int i = 0; i < boxItemList.Count; i++)
        {
            // Only the first box with the matching id is refreshed, and true marks it as a new
            // open.
            if (boxItemList[i].GetBoxId() == tempBoxId)
            {
                boxItemList[i].RefreshOpenState(true);
                break;
            }
        }
        // The cost labels and buttons are read again from the manager after an open.
        RefreshConsumeGold();
    }

    /// <summary>
    /// 刷新宝箱状态
    /// </summary>
    public void InitData()
    {

        // Every item is hidden first, so items not needed by the new dictionary stay hidden and
        // the rest are reactivated by GetFreeBoxItem.
        if (boxItemList != null)
        {
            for (int i = 0; i < boxItemList.Count; i++)
            {
                boxItemList[i].gameObject.SetActive(false);
            }
        }

        //显示普通宝箱的信息
        libraryBean = Game.ResupplyMgr.GetOpenedLib();
        Dictionary<int, NewEggBean> eggBeanDic = libraryBean != null ? libraryBean.GetBoxDic() : null;
        // Without a library or box dictionary, the panel closes the last UI panel instead of
        // showing empty boxes.
        if (eggBeanDic == null || libraryBean == null)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            return;
        }

        foreach (var boxId in eggBeanDic.Keys)
        {
            EggBoxItem eggBoxItem = GetFreeBoxItem();

            // GetFreeBoxItem returns null only when a new instance has no EggBoxItem component,
            // and that box id is then skipped.
            if (eggBoxItem == null)//池子都为满了，还是为空，这说明出问题了； 
            {
                GameDebug.LogError("==BoxItem is null==" + boxId);
                continue;
            }

            // The dictionary value is passed as is, so an entry that holds null makes an unopened
            // slot.
            eggBoxItem.InitEggBean(boxId, eggBeanDic[boxId]);
        }
        //显示1级宝箱的信息
        if (libraryBean.GetFirstPrizeBean() != null && NewEggFirstPrizeInfo != null)
        {
            NewEggFirstPrizeInfo.SetLibraryBean(libraryBean);
            Table.Reposition();
        }

        // The scroll view and table are laid out again after items change visibility.
        ResupplyScroll.RepositionLate();
        ResearchTable.Reposition();
        RefreshConsumeGold();
    }

    /// <summary>
    /// 刷新消耗的元宝数
    /// </summary>
    private void RefreshConsumeGold()
    {
        // GoldLabel1 and GoldLabel3 both show the refresh cost, and GoldLabel2 shows the library's
        // consume gold.
        GoldLabel1.text = GameCoinUtil.ToQianFenHaoString(Game.ResupplyMgr.GetRefreshGold());
        GoldLabel3.text = GameCoinUtil.ToQianFenHaoString(Game.ResupplyMgr.GetRefreshGold());

        NewEggLibraryBean libraryBean = Game.ResupplyMgr.GetOpenedLib();
        if (libraryBean != null)
        {
            // SetActive is called only when the state really changes.
            if (Label.activeSelf != libraryBean.GetCanOpen())
                Label.SetActive(libraryBean.GetCanOpen());

            GoldLabel2.text = GameCoinUtil.ToQianFenHaoString(libraryBean.GetConsumeGold());

            // For example, refreshable and free gives 1 and shows FreeButton, refreshable but not
            // free gives 2 and shows RefreshButton, and not refreshable gives 3 and shows
            // LimitButton, so exactly one of the three is active.
            int refreshButtonIndex = 0;
            if (libraryBean.GetCanRefresh())
            {
                if (libraryBean.GetCanFreeRefresh())
                    refreshButtonIndex = 1;
                else
                    refreshButtonIndex = 2;
            }
            else
            {
                refreshButtonIndex = 3;
            }
            RefreshButton.SetActive(refreshButtonIndex == 2);
            FreeButton.SetActive(refreshButtonIndex == 1);
            LimitButton.SetActive(refreshButtonIndex == 3);
        }
    }

    /// <summary>
    /// 获取空闲状态的宝箱
    /// </summary>
    /// <returns></returns>
    private EggBoxItem GetFreeBoxItem()
    {
        // The pool is created on first use.
        if (boxItemList == null)
        {
            boxItemList = new List<EggBoxItem>();
        }
        EggBoxItem eggBoxItem = null;

        //查找已经激活隐藏的宝箱
        for (int i = 0; i < boxItemList.Count; i++)
        {
            // A hidden item is one freed by InitData and can be reused.
            if (boxItemList[i].gameObject.activeSelf == false)
            {
                eggBoxItem = boxItemList[i];
                break;
            }
        }

        //如果没有则添加新的进去
        if (eggBoxItem == null)
        {
            // A new instance is added under BoxItemParent from the prefab loaded in Awake.
            GameObject go = NGUITools.AddChild(BoxItemParent, EggBoxItemPre);
            eggBoxItem = go.GetComponent<EggBoxItem>();

            // The item joins the pool only when it has an EggBoxItem component.
            if (eggBoxItem != null && boxItemList.Contains(eggBoxItem) == false)
            {
                boxItemList.Add(eggBoxItem);
            }
        }

        //如果宝箱已经隐藏过则重新激活
        if (eggBoxItem != null && eggBoxItem.gameObject.activeSelf == false)
        {
            eggBoxItem.gameObject.SetActive(true);
        }

        return eggBoxItem;
    }

    #region 点击事件

    /// <summary>
    /// 免费刷新按钮
    /// </summary>
    public void OnFreeBtnClick()
    {
        // A library whose end time is already past the server time shows message -127146, and no
        // request is sent.
        if (Game.ResupplyMgr.GetOpenedLib() != null && Game.ResupplyMgr.GetOpenedLib().GetEndTime()< Game.GetServerTimeMilliseconds())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146);
            return;
        }
        int tempActivityId = Game.ResupplyMgr.GetCurrentActivityId();
        int tempLibraryId = Game.ResupplyMgr.GetCurrentLibId();

        GameDebug.Log("==activityId==" + tempActivityId + "==contentId==" + tempLibraryId);
        // The request needs both ids, and -1 means none is current.
        if (tempActivityId != -1 && tempLibraryId != -1)
        {
            GameSendMsg.C2SRefreshEgg(tempActivityId, tempLibraryId);  //刷新
        }
        else
            GameDebug.LogError("==免费刷新失败==");
    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    public void OnFlushBtnClick()
    {
        if (Game.ResupplyMgr.GetOpenedLib() != null && Game.ResupplyMgr.GetOpenedLib().GetEndTime() < Game.GetServerTimeMilliseconds())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146);
            return;
        }
        //检查元宝数是否足够
        if (Game.ResupplyMgr.GetRefreshGold() > Game.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }

        // When RoleData entry 209 is non-zero, a confirmation box shows the cost and runs
        // RefreshBoxs from its callback. Otherwise the refresh is sent at once.
        if (Game.Instance.RoleData[209] != 0)
        {
            MessageCase messageCase = new MessageCase();
            string title = string.Format(ExlDataMgr.GetText(2001052),GameCoinUtil.ToQianFenHaoString(Game.ResupplyMgr.GetRefreshGold()));
            messageCase.Show(title, WorldUIMain.Instance.CenterCityUI, RefreshBoxs);
        }
        else
        {
            RefreshBoxs(null);
        }
    }

    /// <summary>
    /// The argument is not read, so the method works both as a MessageCase callback and as a direct
    /// call with null.
    /// </summary>
    private void RefreshBoxs(object obj)
    {
        int tempActivityId = Game.ResupplyMgr.GetCurrentActivityId();
        int tempLibraryId = Game.ResupplyMgr.GetCurrentLibId();

        GameDebug.Log("==activityId==" + tempActivityId + "==contentId==" + tempLibraryId);
        if (tempActivityId != -1 && tempLibraryId != -1)
        {
            GameSendMsg.C2SRefreshEgg(tempActivityId, tempLibraryId);
        }
        else
            GameDebug.LogError("==刷新失败==");
    }

    /// <summary>
    /// 查看剩余军需按钮
    /// </summary>
    public void OnLookBtnClick()
    {
        int tempActivityId = Game.ResupplyMgr.GetCurrentActivityId();
        int tempLibraryId = Game.ResupplyMgr.GetCurrentLibId();
        if (tempActivityId != -1 && tempLibraryId != -1)
        {
            ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Resupply/RestSupplyPanel", -500);
            RestSupplyUI restSupplyUI = (RestSupplyUI)window;
            // The opened window gets the got-egg id list of the open library together with its
            // activity and library ids.
            restSupplyUI.Init(Game.ResupplyMgr.GetOpenedLib().GetGotEggIdList(), Game.ResupplyMgr.GetCurrentActivityId(), Game.ResupplyMgr.GetCurrentLibId());
        }
        else
            GameDebug.LogError("==查看剩余军需失败==");
    }
    #endregion
}
