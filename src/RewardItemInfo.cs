/*
 * Shows one reward item as icon, quality background and an "X" count, and opens an item tip when
 * clicked. Init stores the id and count, looks up the quality in the item table and starts the
 * icon load with callBack, which reloads the icon when the loader reports this item's resource.
 * The tip text is built from the item's description, owned count and reward name.
 */
using UnityEngine;
using System;
using net_pb;

/// <summary>
/// 原先界面中的 RewardItem 物体----只包含勾，不包含多余物品数
/// </summary>
public class RewardItemInfo : MonoBehaviour
{
    public UILabel MoreNumLabel;
    public UITexture IconTex;
    public UISprite ItemQualityBg;
    private int id;
    private int num;
    private string res;

    /// <summary>
    /// 现实物品图标、物品数量
    /// </summary>
    public void Init(int id, int num, GameObject item)
    {
        this.id = id;
        this.num = num;

        res = ExlField_Item.GetItemRes(id);
        DownLoadEndCallback c = callBack;

        ExlRow itemRow = ExlDataMgr.Item.GetRowById(id);
        // Without an item row the quality background keeps its previous sprite, which matters when
        // this object is reused for another item.
        if (itemRow != null)
        {
            int itemQuality = (int)itemRow.GetRowField(ExlField_Item.ItemQuality);
            ItemQualityBg.spriteName = GameAssetCache.GetQualityBgItem(itemQuality);
        }

        //加载图片
        IconTex.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, c);
        // 设置数量，最终显示效果 X***
        MoreNumLabel.text = string.Format("{0}{1}", "X", num.ToString());
    }

    // 图片没有加载（过大），callback再次加在
    private void callBack(string texName)
    {
        // Names are compared case-insensitively, and only a notification for this item's resource
        // triggers a reload, which passes callBack again.
        if (!string.IsNullOrEmpty(texName) && res.ToLower() == texName.ToLower())
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, callBack);
        }
    }

    private void OnClick()
    {
        OnRewardClick(id, num);
    }

    private void OnRewardClick(int ItemId, int count)
    {
        // Id 0 means no item, so no tip opens.
        if (ItemId == 0) return;
        string title = string.Empty, content = string.Empty, number = string.Empty;
        ExlRow itemRow = ExlDataMgr.Item.GetRowById(ItemId);
        float offset = 0f;

        // 根据类型判断内容
        if (itemRow != null)
        {
            // The title uses the description as a format string filled with the owned count; if
            // formatting throws, the title stays empty and only a log line is written.
            try
            {
                // 个数
                title = string.Format(ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
            }
            // ItemDescription 表示 说明文字 
            content = ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString());
            int itemType = int.Parse(itemRow.GetRowField(ExlField_Item.ItemType).ToString());
            number = RewardTools.GetRewardNameLab(itemType, ItemId, count);
            // A description of "0" counts as no description.
            if (content == "0") content = string.Empty;
        }

        // 判断是显示基本文字 还是 详情文字
        if (content == string.Empty)
        {
            // title 表示 x拥有个数
            if (title != "0")
            {
                DesTipMgr.OnenTip(string.Empty, title, gameObject, new Vector3(offset, 20f, 0f), false, true);
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, number, gameObject, new Vector3(offset, 20f, 0f), false, true);
            }
        }
        else
            DesTipMgr.OnenTip(number, string.IsNullOrEmpty(title) ? content : title, gameObject, new Vector3(offset, 123f, 0f), true, true);
    }
}
