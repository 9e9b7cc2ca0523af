/*
 * One reward row or cell that shows an item's icon, quality background, name and count, and opens
 * a description tip on click. InitLevelUpRewardUIList is the basic fill; the battle variant
 * colours the count and parks the row at x=660 for PlayTween to slide in, and the world-boss
 * variant hides the count and shows a table-driven reward number instead. Texture loads pass
 * DownLoadAssetCallback, which reloads the icon or background once its asset arrives.
 */
using UnityEngine;

/// <summary>
/// 一条奖励信息
/// </summary>
public class ItemChestList : MonoBehaviour
{
    public UITexture ItemIcon;

    public UITexture ItemBg;

    public UILabel ItemName;

    public UILabel RewardCount;

    public UILabel ItemCount;

    public TweenPosition Tp;
    public TweenScale TS;

    private int ItemId;

    //奖励物品名字
    private string ItemNameStr;
    //奖励物品数目
    private int ItemCountNum;

    private string _CurrItemIcon;

    private Color GreenColor = new Color(155 / 255f, 1f, 124 / 255f);

    private bool ISWorldBoss;//是否部落战报名界面
    public void InitLevelUpRewardUIList(int itemId, int itemCount, string itemCountArg = "")
    {
        ItemId = itemId;
        ItemCountNum = itemCount;
        SetQuality();
        // The name embeds the id padded to three digits, e.g. id 7 gives "Item007"; longer ids are
        // kept whole.
        gameObject.name = "Item" + string.Format("{0:d3}", itemId);
        ItemNameStr = ExlField_Item.GetItemName(itemId, itemCount);
        if (ItemName != null)
        {
            ItemName.text = ItemNameStr;
        }
        if (ItemIcon != null)
        {
            _CurrItemIcon = ExlField_Item.GetItemRes(itemId);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        // Rows without a count label stop here after name and icon are set.
        if (ItemCount == null)
        {
            return;
        }
        // Items where GetItemTypeState is true always show "1"; others show the optional prefix
        // followed by the count, e.g. "x" and 5 give "x5".
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            ItemCount.text = "1";
        }
        else
        {

            ItemCount.text = itemCountArg + itemCount;
        }
    }

    private void DownLoadAssetCallback(string assetName)
    {

        // SetQuality also routes its background load here; an asset matching the icon name reloads
        // the icon, one matching the quality background reloads the background.
        if (!string.IsNullOrEmpty(_CurrItemIcon) && _CurrItemIcon.ToLower() == assetName.ToLower())
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (ItemBg != null && ItemId != 0 && GameAssetCache.GetQualityPath(ExlField_Item.GetItemQua(ItemId)).ToLower() == assetName.ToLower())
        {
            SetQuality();
        }
    }

    /// <summary>
    /// 战报专门的
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="itemCount"></param>
    /// <param name="itemCountArg"></param>
    public void InitLevelUpRewardUIListForBattle(int itemId, int itemCount, string itemCountArg = "")
    {
        ItemId = itemId;
        ItemCountNum = itemCount;
        SetQuality();
        gameObject.name = "Item" + string.Format("{0:d3}", itemId);
        ItemNameStr = ExlField_Item.GetItemName(itemId, itemCount);
        if (ItemName != null)
        {
            ItemName.text = ItemNameStr;
        }
        if (ItemIcon != null)
        {
            _CurrItemIcon = ExlField_Item.GetItemRes(itemId);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (ItemCount == null)
        {
            return;
        }
        // Resource ids always show their real count, green above zero and red at zero or below;
        // other type-state items show "1", and the rest show the count in green.
        if (ExlField_Item.GetItemTypeState(itemId) && !ifSource(itemId))
        {
            ItemCount.text = "1";
        }
        else
        {
            ItemCount.text = itemCountArg + itemCount;
            if(ifSource(itemId))
            {
                ItemCount.color = itemCount > 0 ? GreenColor : Color.red;
            }
            else
            {
                ItemCount.color = GreenColor;
            }
            
        }
        // Starts at x=660, the same point PlayTween animates from.
        transform.localPosition = new Vector3(660, 0, 0);
    }

    public void InitItemForWorldBoss(int itemId, int itemCount, string itemCountArg = "")
    {
        // Set before the shared init so ClickItemIcon anchors its tip higher up the hierarchy for
        // this row.
        ISWorldBoss = true;
        InitLevelUpRewardUIList(itemId, itemCount, itemCountArg);
        ItemCount.gameObject.SetActive(false);
        SetRewardCount();
    }

    private void SetRewardCount()
    {
        if (RewardCount != null)
        {
            ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
            if (row == null)
            {
                return;
            }
            string countstr = row.GetRowField(ExlField_Item.ShowNum).ToString();
            // ShowNum "-1" hides the reward number; text containing % is used as is, other text is
            // translated.
            if (countstr == "-1")
            {
                RewardCount.gameObject.SetActive(false);
            }
            else
            {
                if (!(countstr.Contains("%")))
                {
                    countstr = ExlDataMgr.GetTranslation(countstr);
                }

                int count = -1;
                // The Format column selects a placement 0–8; any other value leaves the label
                // where it was.
                SetRewardCountPosition((int)row.GetRowField(ExlField_Item.Format));
                RewardCount.gameObject.SetActive(true);
                // A numeric result is formatted with ToQianFenHaoString; anything else is shown as
                // text.
                if (int.TryParse(countstr, out count))
                {
                    RewardCount.text = GameCoinUtil.ToQianFenHaoString(count);
                }
                else
                {
                    RewardCount.text = countstr;
                }
            }
        }
    }

    /// <summary>
    /// Placements 0, 1 and 5 centre the label at y 0, 20 and -20; 2–4 right-pivot it on the right
    /// side; 6–8 left-pivot it on the left side.
    /// </summary>
    private void SetRewardCountPosition(int position)
    {
        switch (position)
        {
            case 0:
                {
                    RewardCount.pivot = UIWidget.Pivot.Center;
                    RewardCount.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    break;
                }
            case 1:
                {
                    RewardCount.pivot = UIWidget.Pivot.Center;
                    RewardCount.gameObject.transform.localPosition = new Vector3(0, 20, 0);
                    break;
                }
            case 2:
                {
                    RewardCount.pivot = UIWidget.Pivot.Right;
                    RewardCount.gameObject.transform.localPosition = new Vector3(25, 20, 0);
                    break;
                }
            case 3:
                {
                    RewardCount.pivot = UIWidget.Pivot.Right;
                    RewardCount.gameObject.transform.localPosition = new Vector3(25, 0, 0);
                    break;
                }
            case 4:
                {
                    RewardCount.pivot = UIWidget.Pivot.Right;
                    RewardCount.gameObject.transform.localPosition = new Vector3(35, -25, 0);
                    break;
                }
            case 5:
                {
                    RewardCount.pivot = UIWidget.Pivot.Center;
                    RewardCount.gameObject.transform.localPosition = new Vector3(0, -20, 0);
                    break;
                }
            case 6:
                {
                    RewardCount.pivot = UIWidget.Pivot.Left;
                    RewardCount.gameObject.transform.localPosition = new Vector3(-25, -20, 0);
                    break;
                }
            case 7:
                {
                    RewardCount.pivot = UIWidget.Pivot.Left;
                    RewardCount.gameObject.transform.localPosition = new Vector3(-25, 0, 0);
                    break;
                }
            case 8:
                {
                    RewardCount.pivot = UIWidget.Pivot.Left;
                    RewardCount.gameObject.transform.localPosition = new Vector3(-25, 20, 0);
                    break;
                }
        }
    }

    /// <summary>
    /// 设置品质、图片
    /// </summary>
    private void SetQuality()
    {
        // Skipped for id 0, which ClickItemIcon also treats as no item.
        if (ItemBg != null && ItemId != 0)
        {
            int quality = ExlField_Item.GetItemQua(ItemId);
            ItemBg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality), true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// 是否是，资源类型的道具
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    private bool ifSource(int itemId)
    {
        // Exactly three ids count as resource items.
        return itemId == 10002 || itemId == 10003 || itemId == 10004;
    }

    /// <summary>
    /// Slides from x=660 to 100×count after a delay of 0.3×count + 1; e.g. count 2 ends at x=200
    /// after 1.6. ResetToBeginning lets a row that already played start again.
    /// </summary>
    public void PlayTween(int count)
    {
        Tp.from = new Vector3(660, 0, 0);
        Tp.to = new Vector3(100 * count, 0, 0);
        Tp.delay = count * 0.3f + 1;
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    public void TSplay()
    {
        TS.PlayForward();
    }

    public void ClickItemIcon()
    {
        if(ItemId == 0)
        {
            return;
        }
        // When CanShowGeniusAndItemBox returns true, this method stops without opening a
        // description tip.
        if(Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemId))
        {
            return;
        }
        string Dec="";
        string KuanXingTip = string.Empty;
        ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
        if (row != null)
        {
            KuanXingTip = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            // The description is a format string filled with the owned count; on a format error
            // the exception is logged, KuanXingTip keeps the raw translation and Dec stays empty.
            try
            {
                Dec = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                KuanXingTip = Dec;
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: "+ItemId);
            }
            // A description of "0" means none.
            if (KuanXingTip == "0")
            {
                KuanXingTip = string.Empty;
            }
        }

        
        // The tip is anchored three parents up, or six for world-boss rows with z at -800, so the
        // row must sit at least that deep.
        GameObject showgameob = this.gameObject.transform.parent.parent.parent.gameObject;
        float zpos = 0;
        float xpos = 0;
        if (ISWorldBoss)
        {
            showgameob = this.gameObject.transform.parent.parent.parent.parent.parent.parent.gameObject;
            zpos = -800;
            xpos = 0;
        }

        // With no description, Dec is shown unless it is "0"; then the name is shown, with the
        // reward count for type-state items and 0 for the rest.
        if (KuanXingTip == string.Empty)
        {
            if(Dec!= "0")
            {
                DesTipMgr.OnenTip(string.Empty, Dec, showgameob, new Vector3(xpos, 20, zpos), false, true);
            }
            else if (ExlField_Item.GetItemTypeState(ItemId))
            {
                DesTipMgr.OnenTip(string.Empty, ExlField_Item.GetItemName(ItemId, ItemCountNum), showgameob, new Vector3(xpos, 20, zpos), false, true);
            }
            else
            {
                
               
                DesTipMgr.OnenTip(string.Empty, ExlField_Item.GetItemName(ItemId, 0), showgameob, new Vector3(xpos, 20, zpos), false, true);
            }
        }
        else
        {
            // With a description, the name is the title and the description the body; type-state
            // items pass the reward count to GetItemName, others pass 0.
            if (ExlField_Item.GetItemTypeState(ItemId))
            {
                DesTipMgr.OnenTip(ExlField_Item.GetItemName(ItemId, ItemCountNum), KuanXingTip, showgameob, new Vector3(xpos, 60, zpos), true, true);
            }
            else
            {
                DesTipMgr.OnenTip(ExlField_Item.GetItemName(ItemId, 0), KuanXingTip, showgameob, new Vector3(xpos, 60, zpos), true, true);
            }
        }
        DesTipMgr.SetNotChangePosition();
    }
}
