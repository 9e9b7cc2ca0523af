/*
 * Shows the boxes of the library the manager has open, along with the refresh and open costs.
 * While enabled, it subscribes to the egg events and sets the manager's second-panel flag and
 * MunitionsShop's open flag; OnDisable undoes all of these. InitData keeps a pool of box items: it
 * hides all of them, then reactivates or creates one per box. Got-egg lists and refresh replies
 * with value 1 rebuild the panel, and an extraction updates one box. The button handlers check the
 * library end time, and for a paid refresh also the gold, before asking the server for a refresh.
 */
using System;
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class BoxGaChaSecondPanel : ComponentBase
{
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
    /// <summary>
    /// Loaded once in Awake and used as the template for every pooled box item.
    /// </summary>
    private GameObject EggBoxItemPre;

    public UITexture HaveIcon;
    public UITexture NeedIcon;
    public UITexture BuyIcon;
    public UILabel HaveCount;
    /// <summary>
    /// Path of the currency icon on display. DownLoadAssetCallback compares finished downloads
    /// against it.
    /// </summary>
    private string consumeIconStr;

    private NewEggLibraryBean libraryBean = null;

    private List<BoxGaChaBoxItem> boxItemList = null;

    void Awake()
    {
        if (EggBoxItemPre == null)
        {
            EggBoxItemPre = GameAssetCache.LoadPrefab("Prefabs/ResupplyBoxGaCha/BoxGaChaBoxItem", false, true) as GameObject;
        }
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.C2CGetEggEvent += new Game.OnC2CGetEgg(GetEgg);
        Singleton<Game>.Instance.S2CLookHasGotEggEvent += new Game.OnS2CLookHasGotEgg(LookHasGotEgg);
        Singleton<Game>.Instance.S2CRefreshEggEvent += new Game.OnS2CRefreshEgg(RefreshEgg);
        Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(ItemUpdate);
        Game.BoxGaChaMgr.OpenSecondPanel();

        MunitionsShop.ISOpenMunitiionsShop = true;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.C2CGetEggEvent -= new Game.OnC2CGetEgg(GetEgg);
        Singleton<Game>.Instance.S2CLookHasGotEggEvent -= new Game.OnS2CLookHasGotEgg(LookHasGotEgg);
        Singleton<Game>.Instance.S2CRefreshEggEvent -= new Game.OnS2CRefreshEgg(RefreshEgg);
        Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(ItemUpdate);
        Game.BoxGaChaMgr.CloseSecondPanel();

        MunitionsShop.ISOpenMunitiionsShop = false;
    }


    /// <summary>
    /// Reacts only when the updated item id equals the open library's consume type, and then shows
    /// the held count, or 0 when the item is absent.
    /// </summary>
    void ItemUpdate(int itemId)
    {
        NewEggLibraryBean currentLibBean = Game.BoxGaChaMgr.GetOpenedLib();
        if (currentLibBean != null)
        {
            int consumeType = currentLibBean.GetConsumeType();
            if (itemId == consumeType)
            {
                PBItem pbItem = Game.ItemsMgr.ItemAllList.Find(p => p.item_id == itemId);
                if (pbItem != null)
                {
                    HaveCount.text = GameCoinUtil.ToQianFenHaoString(pbItem.num);
                }
                else
                {
                    HaveCount.text = GameCoinUtil.ToQianFenHaoString(0L);
                }
            }
        }
    }

    void RefreshEgg(PBInt pbdata)
    {
        if (pbdata.value == 1)
        {
            InitData();
        }
    }

    void LookHasGotEgg(S2CSeeAllGashaponNew pbdata)
    {
        InitData();
    }

    /// <summary>
    /// tempBoxId is the client box id that the manager passes through C2CGetEgg. Only the first
    /// matching item is marked open. The costs are then refreshed so labels and buttons match the
    /// library after the extraction.
    /// </summary>
    void GetEgg(int tempBoxId, S2CExtractGashaponNew pbdata)
    {
        if (boxItemList == null)
        {
            return;
        }

        for (int i = 0; i < boxItemList.Count; i++)
        {
            if (boxItemList[i].GetBoxId() == tempBoxId)
            {
                boxItemList[i].RefreshOpenState(true);
                break;
            }
        }

        RefreshConsumeGold();
    }

    /// <summary>
    /// All pooled items are hidden first so that GetFreeBoxItem reuses them in list order. For
    /// example, a pool of 9 and a library of 6 boxes reactivates 6 items and leaves 3 hidden; boxes
    /// beyond the pool size get new items.
    /// </summary>
    public void InitData()
    {
        if (boxItemList != null)
        {
            for (int i = 0; i < boxItemList.Count; i++)
            {
                boxItemList[i].gameObject.SetActive(false);
            }
        }

        libraryBean = Game.BoxGaChaMgr.GetOpenedLib();

        Dictionary<int, NewEggBean> boxDic = libraryBean != null ? libraryBean.GetBoxDic() : null;

        // Closes the panel when no library is open or it has no boxes.
        if (boxDic == null || libraryBean == null)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            return;
        }

        foreach (int boxId in boxDic.Keys)
        {
            BoxGaChaBoxItem item = GetFreeBoxItem();
            if (item == null)
            {
                GameDebug.LogError("==BoxItem is null==" + boxId);
                continue;
            }

            item.InitEggBean(boxId, boxDic[boxId]);
        }

        // The first-prize section is bound only when the library has a first prize.
        if (libraryBean.GetFirstPrizeBean() != null && NewEggFirstPrizeInfo != null)
        {
            NewEggFirstPrizeInfo.SetLibraryBean(libraryBean);
            Table.Reposition();
        }

        ResupplyScroll.RepositionLate();
        ResearchTable.Reposition();

        RefreshConsumeGold();
    }

    /// <summary>
    /// Labels 1 and 3 show the refresh cost and label 2 the open cost. Label is toggled only when
    /// its state differs from GetCanOpen.
    /// </summary>
    private void RefreshConsumeGold()
    {
        GoldLabel1.text = GameCoinUtil.ToQianFenHaoString(Game.BoxGaChaMgr.GetRefreshGold());
        GoldLabel3.text = GameCoinUtil.ToQianFenHaoString(Game.BoxGaChaMgr.GetRefreshGold());

        NewEggLibraryBean bean = Game.BoxGaChaMgr.GetOpenedLib();
        if (bean != null)
        {
            if (Label.activeSelf != bean.GetCanOpen())
            {
                Label.SetActive(bean.GetCanOpen());
            }

            int consumeType = bean.GetConsumeType();
            GoldLabel2.text = GameCoinUtil.ToQianFenHaoString(bean.GetConsumeGold());
            RefreshGoldIcon(consumeType);
            // 0 不刷新，1 免费刷新，2 收费刷新，3 刷新到上限
            int refreshType = 0;
            // Each case sets refreshType to 1, 2 or 3, so exactly one button is shown. For
            // example, a library that can refresh but has no free refresh gives 2, which shows
            // RefreshButton.
            if (bean.GetCanRefresh())
            {
                if (bean.GetCanFreeRefresh())
                {
                    refreshType = 1;
                }
                else
                {
                    refreshType = 2;
                }
            }
            else
            {
                refreshType = 3;
            }

            RefreshButton.SetActive(refreshType == 2);
            FreeButton.SetActive(refreshType == 1);
            LimitButton.SetActive(refreshType == 3);
        }
    }

    /// <summary>
    /// Returns the first inactive pooled item, or creates a child from the prefab. A created item
    /// is pooled only if it has a BoxGaChaBoxItem, and otherwise null is returned and InitData logs
    /// it. A non-null result is always active.
    /// </summary>
    private BoxGaChaBoxItem GetFreeBoxItem()
    {
        if (boxItemList == null)
        {
            boxItemList = new List<BoxGaChaBoxItem>();
        }

        BoxGaChaBoxItem boxItem = null;
        for (int i = 0; i < boxItemList.Count; i++)
        {
            if (!boxItemList[i].gameObject.activeSelf)
            {
                boxItem = boxItemList[i];
                break;
            }
        }

        if (boxItem == null)
        {
            GameObject eggBoxItem = NGUITools.AddChild(BoxItemParent, EggBoxItemPre);
            boxItem = eggBoxItem.GetComponent<BoxGaChaBoxItem>();

            if (boxItem != null && !boxItemList.Contains(boxItem))
            {
                boxItemList.Add(boxItem);
            }

        }

        if (boxItem != null && !boxItem.gameObject.activeSelf)
        {
            boxItem.gameObject.SetActive(true);
        }

        return boxItem;
    }

    /// <summary>
    /// The library end time is compared with server time in milliseconds. Unlike OnFlushBtnClick,
    /// there is no gold check and no confirmation.
    /// </summary>
    public void OnFreeBtnClick()
    {
        if (Game.BoxGaChaMgr.GetOpenedLib() != null && Game.BoxGaChaMgr.GetOpenedLib().GetEndTime() < Game.GetServerTimeMilliseconds())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146);
            return;
        }
        int currentActivityId = Game.BoxGaChaMgr.GetCurrentActivityId();

        int currentLibId = Game.BoxGaChaMgr.GetCurrentLibId();

        GameDebug.Log("==activityId==" + currentActivityId + "==contentId==" + currentLibId);
        if (currentActivityId != -1 && currentLibId != -1)
        {
            GameSendMsg.C2SRefreshEgg(currentActivityId, currentLibId);
        }
        else
        {
            GameDebug.LogError("==免费刷新失败==");
        }
    }

    /// <summary>
    /// Checks run in order: the library has ended, then not enough gold for the refresh cost, then
    /// confirmation. When RoleData[209] is non-zero, a dialog appears whose OK calls RefreshBoxs;
    /// otherwise the request goes straight out.
    /// </summary>
    public void OnFlushBtnClick()
    {
        if (Game.BoxGaChaMgr.GetOpenedLib() != null && Game.BoxGaChaMgr.GetOpenedLib().GetEndTime() < Game.GetServerTimeMilliseconds())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146);
            return;
        }
        if (Game.BoxGaChaMgr.GetRefreshGold() > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }

        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {

            MessageCase msgBox = new MessageCase();
            msgBox.Show(string.Format(ExlDataMgr.GetText(2001052), GameCoinUtil.ToQianFenHaoString(Game.BoxGaChaMgr.GetRefreshGold())), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(RefreshBoxs));
        }
        else
        {
            RefreshBoxs(null);
        }
    }

    /// <summary>
    /// The argument from the dialog is ignored. The ids are read again when OK is pressed.
    /// </summary>
    void RefreshBoxs(System.Object obj)
    {
        int currentActivityId = Game.BoxGaChaMgr.GetCurrentActivityId();

        int currentLibId = Game.BoxGaChaMgr.GetCurrentLibId();

        GameDebug.Log("==activityId==" + currentActivityId + "==contentId==" + currentLibId);

        if (currentActivityId != -1 && currentLibId != -1)
        {
            GameSendMsg.C2SRefreshEgg(currentActivityId, currentLibId);
        }
        else
        {
            GameDebug.LogError("==刷新失败==");
        }
    }

    /// <summary>
    /// A lib id other than -1 means GetOpenedLib is non-null, so the got-egg list below can be
    /// read.
    /// </summary>
    public void OnLookBtnClick()
    {
        int activityId = Game.BoxGaChaMgr.GetCurrentActivityId();

        int libId = Game.BoxGaChaMgr.GetCurrentLibId();

        if (activityId != -1 && libId != -1)
        {
            ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Resupply/RestSupplyPanel", -500);
            RestSupplyUI supplyUI = (RestSupplyUI)panel;
            supplyUI.Init(Game.BoxGaChaMgr.GetOpenedLib().GetGotEggIdList(), Game.BoxGaChaMgr.GetCurrentActivityId(), Game.BoxGaChaMgr.GetCurrentLibId());
        }
        else
        {
            GameDebug.LogError("==查看剩余军需失败==");
        }
    }

    public void OnDesBtnClick()
    {
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2001148), HaveCount.gameObject, Vector3.zero);
    }

    public void OnBuyBtnClick()
    {
        ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/ResupplyBoxGaCha/BoxGaChaBuyPanel", -500);
        BoxGaChaBuyPanel sup = (BoxGaChaBuyPanel)com;
        sup.Init();
    }

    /// <summary>
    /// Item id 1 uses the gold icon and the role's gold. Any other id uses the item's resource and
    /// its inventory count, or "0" if the item is absent. Only HaveIcon registers the download
    /// callback here.
    /// </summary>
    public void RefreshGoldIcon(int itemId)
    {
        if (itemId == 1)
        {
            consumeIconStr = "Textures/CommonIcons/ANicom-jinbi";
            HaveIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            NeedIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true);
            BuyIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true);
            HaveCount.text = GameCoinUtil.CoinFormat(Singleton<Game>.Instance.ClientRoleInfo.gold);
        }
        else
        {
            consumeIconStr = ExlField_Item.GetItemRes(itemId);
            HaveIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            NeedIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true);
            BuyIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true);
            PBItem pbItem = Game.ItemsMgr.ItemAllList.Find(p => p.item_id == itemId);
            if (pbItem != null)
            {
                HaveCount.text = GameCoinUtil.CoinFormat(pbItem.num);
            }
            else
            {
                HaveCount.text = "0";
            }
        }
    }

    /// <summary>
    /// Downloads of other assets are ignored. A case-insensitive match with the current icon path
    /// reloads all three textures, this time with the callback on each.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName) && consumeIconStr.ToLower() == assetName.ToLower())
        {
            HaveIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            NeedIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            BuyIcon.mainTexture = GameAssetCache.LoadTexture(consumeIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
}
