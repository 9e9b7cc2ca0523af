/*
 * Records how much of each basic resource an upgrade screen needs, so that a gift offer covering
 * the shortfall can be looked up. One screen type at a time owns the record: while showType is
 * set, SetResGift calls from other screens are ignored, and ClearResDic calls from other screens
 * do nothing. GetResGift subtracts current holdings from the stored need and asks the GiftPush
 * table for a matching gift.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class UpgradeGiftMgr
{
    public enum UpGiftOpenEnum
    {
        Null,
        GraduateSchool,
        ShipFactory,
        BuildingUpgrade,
        PowerAreaUpgrade,
    }
    /// <summary>
    /// The screen that currently owns dic; Null means any caller may claim it.
    /// </summary>
    UpGiftOpenEnum showType;

    string _Getitem = string.Empty;
    public string Getitem
    {
        get { return _Getitem; }
        set { _Getitem = value; }
    }

    S2CPayReward curPayReward;
    public S2CPayReward CurPayReward
    {
        get
        {
            return curPayReward;
        }
        set
        {
            curPayReward = value;
        }
    }

    Dictionary<ResourceType, long> dic = new Dictionary<ResourceType, long>();
    public void ClearResDic(UpGiftOpenEnum closeType)
    {
        if (showType != UpGiftOpenEnum.Null)
        {
            if (closeType != showType)
            {
                return;
            }
        }
        showType = UpGiftOpenEnum.Null;
        Getitem = string.Empty;
        dic.Clear();
    }

    public void SetResGift(ResourceType resType, long need, long boosts, UpGiftOpenEnum showType)
    {
        if (this.showType != UpGiftOpenEnum.Null)
        {
            if (this.showType != showType)
            {
                return;
            }
        }
        // The screen claims ownership before the resource check, so even an unsupported resource
        // type locks out other screens until the record is cleared.
        this.showType = showType;
        long current = 0;
        GiftPushEnum giftPush = ParseGiftPushEnum(resType, out current);
        if (current == -1)
        {
            return;
        }
        // Boosts reduce the need before it is stored: need 1000 with boosts 200 stores 800. The
        // result is cast to int.
        int needCount = (int)(need - boosts);
        AddToDic(resType, needCount, giftPush);
    }

    public void SetResGift(ResourceType resType, long need, UpGiftOpenEnum showType)
    {
        if (this.showType != UpGiftOpenEnum.Null)
        {
            if (this.showType != showType)
            {
                return;
            }
        }
        this.showType = showType;
        long current = 0;
        GiftPushEnum giftPush = ParseGiftPushEnum(resType, out current);
        if (current == -1)
        {
            return;
        }
        long needCount = need;
        AddToDic(resType, needCount, giftPush);
    }

    void AddToDic(ResourceType resType, long needCount, GiftPushEnum giftPush)
    {
        // Negative needs are ignored and leave any earlier value for that resource in place;
        // otherwise the new need replaces the old one.
        if (needCount < 0)
        {
            return;
        }
        if (!dic.ContainsKey(resType))
        {
            dic.Add(resType, needCount);
        }
        else
        {
            dic[resType] = needCount;
        }
    }

    GiftPushEnum ParseGiftPushEnum(ResourceType resType, out long current)
    {
        // Silver and wood map to their own push types and stone maps to Oil. Any other resource
        // returns Air with current set to -1, which callers treat as unsupported.
        GiftPushEnum giftPush = GiftPushEnum.Oil;
        switch (resType)
        {
            case ResourceType.ESilver:
                giftPush = GiftPushEnum.Silver;
                current = Game.LocalResMgr.GetLocalSilver();
                break;
            case ResourceType.EWood:
                giftPush = GiftPushEnum.Wood;
                current = Game.LocalResMgr.GetLocalWood();
                break;
            case ResourceType.EStone:
                giftPush = GiftPushEnum.Oil;
                current = Game.LocalResMgr.GetLocalStone();
                break;
            default:
                current = -1;
                return GiftPushEnum.Air;

        }
        return giftPush;
    }

    public void ClearStrengthenOneSkillResDic()
    {
        // Releases the record only when the GraduateSchool screen owns it.
        if (showType == UpGiftOpenEnum.GraduateSchool)
        {
            ClearResDic(showType);
        }
    }

    public string GetResGift(ResourceType resType)
    {
        if (dic == null) return string.Empty;
        if (dic.ContainsKey(resType))
        {
            long current = 0;
            GiftPushEnum giftPush = ParseGiftPushEnum(resType, out current);
            long counter = dic[resType];
            // The shortfall is the stored need minus what the player holds now: 800 needed with
            // 300 held gives 500. Resources with no stored need return string.Empty.
            counter -= current;
            return ExlField_GiftPush.GetResForNeedCount(giftPush, counter);
        }
        return string.Empty;
    }


    public void UpdateResource(int type, long value)
    {
        // Only logs the resource change.
        GameDebug.Log("==type==" + type + "==UpdateResource Value==" + value, 1);
    }
}
