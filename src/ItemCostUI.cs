/*
 * A confirmation window that shows the cost of an action. The first InitUI overload takes an
 * exchange row and uses the tab's consume item. The second takes an item id, a count and a
 * callback directly. InitMoreCostUI fills a grid with pooled CostItemInfo entries for several
 * costs. OnclickCostBtn runs the stored callback once; with isContinue set it closes and stops
 * there. Otherwise it checks the activity end time and ownership and sends a one-unit exchange
 * request. DownLoaAssetCallback reapplies the quality background or the icon once the matching
 * asset arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemCostUI : ComponentBase
{
    public UIScrollView MoreCostSV;
    public UIGrid MoreCostGrid;
    public GameObject OneCostObj;

    /// <summary>
    /// The prefab is loaded on the first GetFreeItem call and cached after that.
    /// </summary>
    private GameObject MoreCostItem;
    private bool ISMoreCost = false;
    public UITexture CostIcon;
    public UILabel CostCount;
    public UITexture CostQualityBg;
    private int Eid;
    private int typeId;
    private int itemId;
    private int QualityId;
    private int costCount;
    private string IconPath;
    private int ItemType;
    private int CostItemID;
    private int TabEid;
    private System.Action okAction;
    /// <summary>
    /// When true, the callback alone completes the action and the exchange path is skipped.
    /// </summary>
    private bool isContinue = false;
    /// <summary>
    /// A pool of grid entries; entries are deactivated rather than destroyed so they can be reused.
    /// </summary>
    private List<CostItemInfo> costItemInfos = new List<CostItemInfo>();
    string quaTexStr;

    public void InitUI(ExlRow row,int tabEid, System.Action okAction = null)
    {
        OneCostObj.SetActive(true);
        MoreCostSV.gameObject.SetActive(false);
        this.ISMoreCost = false;
        this.okAction = okAction;
        isContinue = false;
        TabEid = tabEid;
        if (row != null)
        {
            typeId = (int)row.GetRowField(ExlField_ExchangeConfig.ExchangeGroupID);
            Eid = (int)row.GetRowField(ExlField_ExchangeConfig.Eid);
            CostItemID = (int)row.GetRowField(ExlField_ExchangeConfig.ItemID);
            ItemType = (int)row.GetRowField(ExlField_ExchangeConfig.ItemType);
            if (ExlDataMgr.ActivityTab.GetRowById(TabEid)!= null)
            {
                // The cost item is the tab's ConsumeItemID, not the row's own item.
                itemId = (int)ExlDataMgr.ActivityTab.GetRowById(TabEid).GetRowField(ExlField_ActivityTab.ConsumeItemID);
                ExlRow rows = ExlDataMgr.Item.GetRowById(itemId);
                if (rows != null)
                {
                    QualityId = (int)rows.GetRowField(ExlField_Item.ItemQuality);
                    quaTexStr = GameAssetCache.GetQualityBgItem(QualityId);
                    CostQualityBg.mainTexture = GameAssetCache.LoadTexture(quaTexStr, true, true, true, true, true, null, DownLoaAssetCallback);
                    IconPath = rows.GetRowField(ExlField_Item.Res).ToString();
                    CostIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
                }
                costCount =(int) row.GetRowField(ExlField_ExchangeConfig.ConsumeNumber);
                int owncount = Game.ItemsMgr.ItemOwnCount(itemId);
                
                          // The count shows white when enough is owned and a reddish tint (green
                          // and blue at 83/255) when short, with text in the form owned/required.
                          if (owncount >= costCount)
                          {
                              CostCount.color = Color.white;
                          }
                          else
                          {
                              CostCount.color = new Color(1, 83f / 255f, 83f / 255f, 1);
                          }
                CostCount.text = GameCoinUtil.ToQianFenHaoString(owncount) + "/" + GameCoinUtil.ToQianFenHaoString(costCount);
            }
        }
    }

    /// <summary>
    /// Does not set TabEid, Eid or costCount; with isContinue false, OnclickCostBtn uses the values
    /// left by an earlier init.
    /// </summary>
    public void InitUI(string tips,int itemId,int consumeCount,System.Action okAction,bool isContinue = true)
    {
        OneCostObj.SetActive(true);
        MoreCostSV.gameObject.SetActive(false);
        this.ISMoreCost = false;
        int owncount = Game.ItemsMgr.ItemOwnCount(itemId);
        if (owncount >= consumeCount)
        {
            CostCount.color = Color.white;
        }
        else
        {
            CostCount.color = new Color(1, 83f / 255f, 83f / 255f, 1);
        }
        CostCount.text = GameCoinUtil.ToQianFenHaoString(owncount) + "/" + GameCoinUtil.ToQianFenHaoString(consumeCount);
        this.itemId = itemId;
        this.QualityId = ExlField_Item.GetItemQua(itemId);
        quaTexStr = GameAssetCache.GetQualityBgItem(QualityId);
        CostQualityBg.mainTexture = GameAssetCache.LoadTexture(quaTexStr, true, true, true, true, true, null, DownLoaAssetCallback);
        this.IconPath = ExlField_Item.GetItemRes(itemId);
        CostIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        this.okAction = okAction;
        this.isContinue = isContinue;
    }

    public void InitMoreCostUI(List<ACEvolutionNeedItem> NeedItemInfo, System.Action okAction, bool isContinue = true)
    {
        OneCostObj.SetActive(false);
        MoreCostSV.gameObject.SetActive(true);
        this.ISMoreCost = true;
        this.okAction = okAction;
        this.isContinue = isContinue;
        // Every pooled entry is hidden first, so entries from an earlier call do not stay visible.
        for (int i = 0; i < costItemInfos.Count; ++i)
        {
            costItemInfos[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < NeedItemInfo.Count; ++i)
        {
            // Need items whose GameObject is inactive are left out of the list.
            if(!NeedItemInfo[i].gameObject.activeSelf)
                continue;

           CostItemInfo costInfo = GetFreeItem();
           costInfo.Init(NeedItemInfo[i].ItemId,NeedItemInfo[i].NeecNum);
        }
        // The grid is repositioned after filling because reused entries keep their old places.
        this.MoreCostGrid.Reposition();
        this.MoreCostSV.ResetPosition();
    }

    CostItemInfo GetFreeItem()
    {
        if (MoreCostItem == null)
        {
           MoreCostItem = GameAssetCache.LoadPrefab("Prefabs/MunitionStore/CostItem") as GameObject;
        }
        for (int i = 0; i < costItemInfos.Count; ++i)
        {
            // Reuses the first inactive entry that is not null; otherwise a new entry is created
            // under the grid and added to the pool.
            if (costItemInfos[i] != null && !costItemInfos[i].gameObject.activeSelf)
            {
                costItemInfos[i].gameObject.SetActive(true);
                return costItemInfos[i];
            }
        }
        GameObject go = NGUITools.AddChild(MoreCostGrid.gameObject, MoreCostItem);
        CostItemInfo info = go.GetComponent<CostItemInfo>();

        costItemInfos.Add(info);
        return info;
    }


    public void OnclickCostBtn()
    {
        if (okAction != null)
        {
            okAction();
            okAction = null;
            // In the continue path, the window is closed and the count label overwritten, without
            // any exchange check or request.
            if (isContinue)
            {
                closeBtn();
                CostCount.text = ExlDataMgr.GetText(2001084);
                return;
            }
        }
        ExchangeShopCro IfIn = new ExchangeShopCro();
        ExlRow libLine = ExlDataMgr.ActivityTab.GetRowById(TabEid);
        IfIn.UpdateConfig(libLine);
        if (IfIn.ISOpenAtlastType(TabEid))
        {
            int owncount = 0;

            if (ExlField_Item.GetItemType(itemId) == 66)
            {
                owncount = Game.CVMgr.GetOwnEquipmentNum(itemId);
            }
            else
            {
                owncount = Game.ItemsMgr.ItemOwnCount(itemId);
            }
            // Compares ownership against the cost of a single unit, since the request below always
            // asks for 1.
            if (costCount > owncount)
            {
                //物资不足
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127151, false);
            }
            else
            {
                //购买1个
                GameSendMsg.C2SExchangeItemInformationNew(Eid, TabEid, 1);
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146, false);
        }

        // Reached in every path that is not the continue path, whether the request was sent or
        // refused.
        closeBtn();

    }
    public void closeBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    public void OnclickItem() 
    {
        Game.ResupplyMgr.ClickItem(this.itemId, Game.ItemsMgr.ItemOwnCount(this.itemId), this.gameObject);
    }

    private void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        // Both names are lowercased, and the two checks are independent, so one arriving asset
        // name can refresh both textures.
        if (this.quaTexStr.ToLower() == assetName)
        {
            CostQualityBg.mainTexture = GameAssetCache.LoadTexture(quaTexStr, true, true, true, true, true, null, DownLoaAssetCallback);
        }
        if (this.IconPath.ToLower() == assetName)
        {
            CostIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }

}
