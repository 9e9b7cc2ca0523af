/*
 * Lists every configured entry of the offer, the featured aircraft included, as ZeroGoldItem cells
 * under a grid, using the countdown and price handed over by the main panel.
 * InitZeroGoldMoreItemUI hides the existing cells, re-reads config row 212 and takes a free cell
 * from the pool for each entry. New cells are created from the prefab only when no inactive cell
 * is left. Buying closes the window after the request is sent, and the window also closes when the
 * countdown runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class ZeroGoldMoreItemUI : ComponentBase
{
    public UILabel Title;
    public UILabel CountDownLabel;

    public UIScrollView SV;
    public UIGrid Parent;

    public UILabel CostGold;

    private float CountDown = 0;
    private int Cost = 0;

    private GameObject ZeroGoldItemPrafab;
    /// <summary>
    /// Pool of created cells; an inactive cell counts as free for reuse by GetfreeItem.
    /// </summary>
    private List<ZeroGoldItem> ItemList = new List<ZeroGoldItem>();

    string AirName = string.Empty;

    void OnEnable()
    {
        Game.Instance.S2CZeroGoldInfoEve += GetZeroGoldInfo;
    }

    void OnDisable()
    {
        Game.Instance.S2CZeroGoldInfoEve -= GetZeroGoldInfo;
    }

    void GetZeroGoldInfo()
    {
        // Only the timer is refreshed from the manager; the cells stay as they were built.
        CountDown = Game.ZeroGoldBuyMgr.GetCountDown();
    }

    public void InitZeroGoldMoreItemUI(float countdown, int Cost)
    {
        CountDown = countdown;
        CostGold.text = GameCoinUtil.ToQianFenHaoString(Cost);
        this.Cost = Cost;
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }

        string itemNum = ExlField_GameConfig.GetArg1(212);
        string costNum = ExlField_GameConfig.GetArg2(212);
        string[] itemNums = itemNum.Split('|');
        string[] costNums = costNum.Split('|');
        // Unlike the main panel, entry 0 gets a cell too, and its name becomes the title; the
        // second list supplies each cell's count, and both int.Parse calls throw on non-numeric
        // entries.
        for (int i = 0; i < itemNums.Length && i < costNums.Length; i++)
        {
            if (i == 0)
            {
                int airId = int.Parse(itemNums[i]);
                AirName = ExlField_Item.GetItemName(airId, 0);
                Title.text = AirName;
            }
            ZeroGoldItem item = GetfreeItem();
            item.InitZeroGoldItem(int.Parse(itemNums[i]), int.Parse(costNums[i]));
        }
    }

    void Update()
    {
        if (CountDown > 0)
        {
            CountDown = CountDown - RealTime.deltaTime;
            CountDownLabel.text = ExlDataMgr.GetText(6004) + DateTimeExtend.ToSmartTimeFormatString((int)(CountDown));
        }
        else
        {
            CloseWindows();
        }
    }

    ZeroGoldItem GetfreeItem()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (!ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(true);
                return ItemList[i];
            }

        }

        // The prefab is loaded once and kept for later cells.
        if (ZeroGoldItemPrafab == null)
        {
            ZeroGoldItemPrafab = GameAssetCache.LoadPrefab("Prefabs/ZeroGoldBuy/ZeroGoldItem") as GameObject;
        }
        GameObject itemObj = NGUITools.AddChild(Parent.gameObject, ZeroGoldItemPrafab);
        ZeroGoldItem item = itemObj.GetComponent<ZeroGoldItem>();
        ItemList.Add(item);
        return item;
    }

    public void ClickBuyBtn()
    {
        if (Game.Instance.ClientRoleInfo.gold < Cost)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        // Same confirmation rule as ZeroGoldBuyUI.BuyZeroItem, using the Cost passed in by the
        // main panel.
        if (Game.Instance.RoleData[209] != 0)
        {
            MessageCase msgUI = new MessageCase();
            msgUI.Show(string.Format(ExlDataMgr.GetText(2001038), Cost, AirName, ExlField_GameConfig.GetArg3(211)), WorldUIMain.Instance.CenterCityUI, SendToGetGift);
        }
        else
            SendToGetGift();
    }

    void SendToGetGift(object obj = null)
    {
        LittleLoading.Open(3f);
        GameSendMsg.C2SZeroGoldBuy();
        CloseWindows();
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }


}
