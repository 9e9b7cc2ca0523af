/*
 * Static helpers that turn a PBReward into display data: icon path, amount, name and a
 * "name:amount" line. For resource types arg1 is the amount; for ITEM, arg1 is the item id and
 * arg2 the count. Item types 101–106, 108, 109 and 111 form one group throughout: their count
 * shows as 1 and their name comes from ExlField_Item.GetItemName with arg2. Unknown reward types
 * give an empty string or 0.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;
public class RewardTools
{
    /// <summary>
    /// 奖励图片路径
    /// </summary>
    public static string GetRewardIconPath(PBReward reward)
    {
        // Each resource type has a fixed icon; items look up their own by arg1, and unknown types
        // return an empty path.
        GameReward rt = (GameReward)reward.type;
        switch (rt)
        {
            case GameReward.RES_COIN:
                return "Textures/CommonIcons/ANicom-jinbi"; 
            case GameReward.RES_FOOD:
                return "Textures/CommonIcons/TY-liangshi-da";
            case GameReward.HERO_EXP:
                return "Textures/CommonIcons/HeroXP";
            case GameReward.ITEM:
                string path = ExlField_Item.TryToGetItemRes((int)reward.arg1);
                return path;
            case GameReward.UNION_CONTRIBUTE:
                return "Textures/AllianceIcon/LM-rongyudian";
            case GameReward.RES_MINERAL:
                return "Textures/CommonIcons/TY-tiekuang-da";
            case GameReward.RES_OIL:
                return "Textures/Item/ICON-DJ-you";
            case GameReward.RES_ORE:
                return "Textures/Item/ICON-DJ-shiyou";
            case GameReward.RES_ELE:
                return "Textures/Item/ICON-DJ-dianli";
            default:
                return string.Empty;
        }
    }

    public static string GetRewardIconPathByArgs(net_pb.PBReward reward, out string name)
    {
        name = string.Empty;
        // The item's ItemType picks the table: 38 reads Material, 39 reads Gem. Any other type, or
        // a missing item row (type stays 0), returns empty strings for both path and name.
        var row    = ExlDataMgr.Item.GetRowById((int)reward.arg1);
        int type   = 0;
        if (row != null)
        { type = (int)row.GetRowField(ExlField_Item.ItemType); }

        switch (type)
        {
            case 38:
                // Material names are translated, gem names are used as stored; the `as string`
                // cast yields null if Res is not a string.
                name = ExlDataMgr.GetTranslation(ExlDataMgr.Material.GetRowById((int)reward.arg1).GetRowField(ExlField_Material.Name).ToString());
                return ExlDataMgr.Material.GetRowById((int)reward.arg1).GetRowField(ExlField_Material.Res) as string;
            case 39:
                name = ExlDataMgr.Gem.GetRowById((int)reward.arg1).GetRowField(ExlField_EquipGem.Name).ToString();
                return ExlDataMgr.Gem.GetRowById((int)reward.arg1).GetRowField(ExlField_EquipGem.Res) as string;
            default:
                break;
        }
        return string.Empty;
    }

    public static string GetRewardName(PBReward reward)
    {
        // Chooses the table the same way as GetRewardIconPathByArgs but returns only the name; the
        // item row's field is read directly, so the id must exist in the Item table.
        switch ((int)ExlDataMgr.Item.GetRowById((int)reward.arg1).GetRowField(ExlField_Item.ItemType))
        {
            case 38:
                return ExlDataMgr.GetTranslation(ExlDataMgr.Material.GetRowById((int)reward.arg1).GetRowField(ExlField_Material.Name) as string);
            case 39:
                return ExlDataMgr.Gem.GetRowById((int)reward.arg1).GetRowField(ExlField_EquipGem.Name) as string;
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// 奖励VAJUE
    /// </summary>
    public static long GetRewardCount(PBReward reward)
    {
        GameReward rt = (GameReward)reward.type;
        switch (rt)
        {
            case GameReward.RES_COIN:
            case GameReward.RES_FOOD:
            case GameReward.HERO_EXP:
            case GameReward.UNION_CONTRIBUTE:
            case GameReward.RES_MINERAL:
            case GameReward.RES_OIL:
            case GameReward.RES_ORE:
            case GameReward.RES_ELE:
                // Resource rewards carry their amount in arg1.
                return reward.arg1;
            case GameReward.ITEM:


                // For items the count is arg2, except for the grouped types below.
                int itemType = ExlField_Item.GetItemType((int)reward.arg1);

                //当检测为皮肤时，个数显示为1
                if (itemType == 101 ||
                    itemType == 102 ||
                    itemType == 103 ||
                    itemType == 104 ||
                    itemType == 105 ||
                    itemType == 106 ||
                    itemType == 108 ||
                    itemType == 109 ||
                    itemType == 111)
                { return 1; }

                return reward.arg2;
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// 奖励名称
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    public static string GetRewardNameLab(PBReward reward)
    {
        // Each resource type maps to a fixed text id from ExlDataMgr.
        GameReward rt = (GameReward)reward.type;
        switch (rt)
        {
            case GameReward.RES_COIN:
                return ExlDataMgr.GetText(1081);
            case GameReward.RES_FOOD:
                return ExlDataMgr.GetText(13);
            case GameReward.HERO_EXP:
                return ExlDataMgr.GetText(1124);
            case GameReward.ITEM:
                {
                    string rewardName = string.Empty;
                    int itemType = ExlField_Item.GetItemType((int)reward.arg1);
                    // Grouped item types get their name from GetItemName with arg2; other items
                    // use the translated ItemName field.
                    if (itemType == 101 ||
                        itemType == 102 ||
                        itemType == 103 ||
                        itemType == 104 ||
                        itemType == 105 ||
                        itemType == 106 ||
                        itemType == 108 ||
                        itemType == 109 ||
                        itemType == 111)
                    {
                        rewardName = ExlField_Item.GetItemName((int)reward.arg1, reward.arg2);
                    }
                    else
                    {
                        rewardName = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField((int)reward.arg1, ExlField_Item.ItemName).ToString());
                    }
                    return rewardName;
                }
            case GameReward.UNION_CONTRIBUTE:
                return ExlDataMgr.GetText(1125);
            case GameReward.RES_MINERAL:
                return ExlDataMgr.GetText(12);
            case GameReward.RES_OIL:
                return ExlDataMgr.GetText(14);
            case GameReward.RES_ORE:
                return ExlDataMgr.GetText(10);
            case GameReward.RES_ELE:
                return ExlDataMgr.GetText(11);
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same naming as the ITEM case above but from raw values; non-item types also fall back to
    /// GetItemName(id, count).
    /// </summary>
    public static string GetRewardNameLab(int type, int id, int count)
    {
        if (type == (int)GameReward.ITEM)
        {
            string rewardName = string.Empty;
            int itemType = ExlField_Item.GetItemType(id);
            if (itemType == 101 ||
                itemType == 102 ||
                itemType == 103 ||
                itemType == 104 ||
                itemType == 105 ||
                itemType == 106 ||
                itemType == 108 ||
                itemType == 109 ||
                itemType == 111)
            {
                rewardName = ExlField_Item.GetItemName(id, count);
            }
            else
            {
                rewardName = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField(id, ExlField_Item.ItemName).ToString());
            }
            return rewardName;
        }
        return ExlField_Item.GetItemName(id, count);
    }
    /// <summary>
    /// 奖励名称+奖励VALUE
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    public static string GetRewardText(PBReward reward)
    {
        // Each case joins the type's label, a colon and the amount formatted by
        // GameCoinUtil.ToQianFenHaoString.
        GameReward rt = (GameReward)reward.type;
        switch (rt)
        {
            case GameReward.RES_COIN:
                return ExlDataMgr.GetText(1081) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.RES_FOOD:
                return ExlDataMgr.GetText(13) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.HERO_EXP:
                return ExlDataMgr.GetText(1124) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.ITEM:
                {
                    string rewellName = string.Empty;
                    int itemType = ExlField_Item.GetItemType((int)reward.arg1);
                    if (itemType == 101 ||
                        itemType == 102 ||
                        itemType == 103 ||
                        itemType == 104 ||
                        itemType == 105 ||
                        itemType == 106 ||
                        itemType == 108 ||
                        itemType == 109 ||
                        itemType == 111)
                    {
                        // Grouped item types always show ":1" whatever arg2 is, in line with
                        // GetRewardCount.
                        rewellName = ExlField_Item.GetItemName((int)reward.arg1, reward.arg2) + ":1";
                    }
                    else
                    {
                        // Other items show the translated item name and arg2, the item count,
                        // formatted the same way as resource amounts.
                        rewellName = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField((int)reward.arg1, ExlField_Item.ItemName).ToString()) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg2);
                    }
                    return rewellName;
                }
            case GameReward.UNION_CONTRIBUTE:
                return ExlDataMgr.GetText(1125) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.RES_MINERAL:
                return ExlDataMgr.GetText(12) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.RES_OIL:
                return ExlDataMgr.GetText(14) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.RES_ORE:
                return ExlDataMgr.GetText(10)+":"+ GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case GameReward.RES_ELE:
                return ExlDataMgr.GetText(11) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            default:
                break;
        }
        return string.Empty;
    }

    public static string RewardInfoText(List<PBReward> rewardList)
    {
        string rewardText = string.Empty;
        foreach (net_pb.PBReward reward in rewardList)
        {
            // Each entry is followed by three spaces, the last one included; an empty list gives
            // an empty string.
            rewardText += GetRewardText(reward) + "   ";
        }
        return rewardText;
    }
}
