/*
 * Keeps the client's record of exchange purchases, keyed by exchange config id: a count for each
 * entry and a first-exchange time. The Set overloads clear and refill these from a full server
 * list. The Modify overloads upsert one entry after a purchase; for config rows whose ItemType is
 * 3, they also show the gained item through GetResAndGoosMgr. The getters and Set methods create
 * the dictionaries lazily. The first Modify overload assumes the count dictionary already exists.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
public class MunitionStoreMgr
{
    /// <summary>
    /// 兑换的Dictionary
    /// </summary>
    Dictionary<int, int> CommodityEidAndBuyBum;

    /// <summary>
    /// 兑换的Dictionary
    /// </summary>
    Dictionary<int, int> CommodityEidAndTime;


    /// <summary>
    /// The getters allocate an empty dictionary on first use, so callers never receive null.
    /// </summary>
    public Dictionary<int, int> GetCommodityEidAndBuyBum()
    {
        if (CommodityEidAndBuyBum == null)
        {
            CommodityEidAndBuyBum = new Dictionary<int, int>();
        }
        return CommodityEidAndBuyBum;
    }

    public Dictionary<int, int> GetCommodityEidAndTime()
    {
        if (CommodityEidAndTime == null)
        {
            CommodityEidAndTime = new Dictionary<int, int>();
        }

        return CommodityEidAndTime;
    }

    /// <summary>
    /// 初始设置
    /// </summary>
    public void SetCommodityEidAndBuyBum(S2CExchangeInfos ays)
    {
        if (CommodityEidAndBuyBum == null)
        {
            CommodityEidAndBuyBum = new Dictionary<int, int>();
        }
        CommodityEidAndBuyBum.Clear();
        // Dictionary.Add throws if the server sends the same key twice in one list.
        for (int i = 0; i < ays.infos.Count; i++)
        {
            CommodityEidAndBuyBum.Add(ays.infos[i].key, ays.infos[i].value);
        }
    }

    public void SetCommodityEidAndBuyBum(S2CExchangeInfosNew ays)
    {
        if (CommodityEidAndBuyBum == null)
        {
            CommodityEidAndBuyBum = new Dictionary<int, int>();
        }
        CommodityEidAndBuyBum.Clear();

        if (CommodityEidAndTime == null)
        {
            CommodityEidAndTime = new Dictionary<int, int>();
        }
        CommodityEidAndTime.Clear();
        for (int i = 0; i < ays.infos.Count; i++)
        {
            CommodityEidAndBuyBum.Add(ays.infos[i].key, ays.infos[i].value);
        }
        for (int i =0; i < ays.firstExchangeTimes.Count; i++)
        {
            CommodityEidAndTime.Add(ays.firstExchangeTimes[i].key, ays.firstExchangeTimes[i].value);
        } 
    }

    /// <summary>
    /// 修改
    /// </summary>
    public void ModifyCommodityEidAndBuyBum(int Key, int Value)
    {
        // CommodityEidAndBuyBum must already exist, through a Set or Get call, because the upsert
        // below indexes it directly.
        int ItemType = (int)ExlDataMgr.ExchangeConfig.GetRowById(Key).GetRowField(ExlField_ExchangeConfig.ItemType);
        if (ItemType == 3)
        {
            int ItemNumber = (int)ExlDataMgr.ExchangeConfig.GetRowById(Key).GetRowField(ExlField_ExchangeConfig.ItemNumber);
            List<PBReward> useList = new List<PBReward>();
            PBReward ber = new PBReward();
            // The reward uses type 7, with the config's ItemID as arg1 and ItemNumber as arg2, for
            // GetResAndGoosMgr.ItemUpDate.
            ber.type = 7;
            int Eid = (int)ExlDataMgr.ExchangeConfig.GetRowById(Key).GetRowField(ExlField_ExchangeConfig.ItemID);
            ber.arg1 = Eid;
            ber.arg2 = ItemNumber;
            useList.Add(ber);
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(useList, 0f, false, 1f);
        }

        if (CommodityEidAndBuyBum.ContainsKey(Key))
        {
            CommodityEidAndBuyBum[Key] = Value;
        }
        else
        {
            CommodityEidAndBuyBum.Add(Key, Value);
        }
    }

    public void ModifyCommodityEidAndBuyBum(S2CExchangeShopNew ays)
    {
        int Key = ays.eid;
        int FirstExchangeTime = ays.firstExchangeTime;

        ExlRow row = ExlDataMgr.ExchangeConfig.GetRowById(Key);
        // FillUp chooses which server count is stored. When it is 0, exchangeNum is stored;
        // otherwise everyRoundNum is stored.
        int isFullUp = (int)row.GetRowField(ExlField_ExchangeConfig.FillUp);//是否填满
        int ItemType = (int)ExlDataMgr.ExchangeConfig.GetRowById(Key).GetRowField(ExlField_ExchangeConfig.ItemType);
        if (ItemType == 3)
        {
            int ItemNumber = (int)ExlDataMgr.ExchangeConfig.GetRowById(Key).GetRowField(ExlField_ExchangeConfig.ItemNumber);
            List<PBReward> useList = new List<PBReward>();
            PBReward ber = new PBReward();
            ber.type = 7;
            int Eid = (int)ExlDataMgr.ExchangeConfig.GetRowById(Key).GetRowField(ExlField_ExchangeConfig.ItemID);
            ber.arg1 = Eid;
            // The shown amount is scaled by the batch size. Example: ItemNumber 5 with
            // ExchangeCount 3 shows 15.
            ber.arg2 = ItemNumber * ItemCostMoreUI.ExchangeCount;
            useList.Add(ber);
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(useList, 0f, false, 1f);
        }
        // ExchangeCount is reset to 1 after use, whatever the ItemType, so the next purchase does
        // not reuse this batch size.
        ItemCostMoreUI.ExchangeCount = 1;

        int Value = ays.everyRoundNum;
        if (isFullUp == 0)
        {
            Value = ays.exchangeNum;
        }

        if (CommodityEidAndBuyBum.ContainsKey(Key))
        {
            CommodityEidAndBuyBum[Key] = Value;
        }
        else
        {
            CommodityEidAndBuyBum.Add(Key, Value);
        }

        // CommodityEidAndTime must already exist. Only the S2CExchangeInfosNew overload and the
        // getter create it.
        if (CommodityEidAndTime.ContainsKey(Key))
        {
            CommodityEidAndTime[Key] = FirstExchangeTime;
        }
        else
        {
            CommodityEidAndTime.Add(Key, FirstExchangeTime);
        }
    }
}
