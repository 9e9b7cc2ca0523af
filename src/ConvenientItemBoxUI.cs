/*
 * Shows the queued items one at a time in a sliding box: icon, quality background, owned count and
 * a tip text. Its buttons open the tip, use all owned copies, or skip. ClickNext pulls the next id
 * from the manager's ItemQueue, skips ids with none owned, fills the widgets through InitItem and
 * slides the box in; an empty queue hides it. CurrentItem ties the parts together: RefreshCount,
 * ClickItem and ClickOpenItem act on it, and the manager compares against it through
 * GetCurrentItem.
 */
using UnityEngine;

public class ConvenientItemBoxUI : MonoBehaviour
{
    public TweenPosition TP;
    public UITexture Icon;
    public UITexture QualityBack;
    public UILabel RewardCount;
    public UILabel OwnCount;

    private string Dec = string.Empty;
    private string namedes = string.Empty;
    private string NameStr = string.Empty;

    private string _CurrIconSpr = string.Empty;
    /// <summary>
    /// Id on display. It is set to 0 after hiding, so the manager's id comparison cannot match a
    /// hidden box.
    /// </summary>
    private int CurrentItem;


    public void InitConvenientItemBoxUI()
    {
        ClickNext();
    }
    /// <summary>
    /// 刷新自己现拥有的数据
    /// </summary>
    public void RefreshCount()
    {
        // Reads the live count for CurrentItem; the manager calls it when the count of the
        // displayed item changes.
        OwnCount.text = "×" + Game.ItemsMgr.ItemOwnCount(CurrentItem);
    }

    /// <summary>
    /// 返回当前显示的道具id，用于元宝购买成功之后的刷新
    /// </summary>
    /// <returns></returns>
    public int GetCurrentItem()
    {
        return CurrentItem;
    }

    void DownLoadAssetCallback(string assetName)
    {
        // Downloads finish later. Only a completion whose name matches the current icon, ignoring
        // case, reloads it, so a late download for an earlier item is ignored.
        if (!string.IsNullOrEmpty(assetName) && _CurrIconSpr.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }


    private void PlayShowTween()
    {
        gameObject.SetActive(true);
        // Slides in from x 200 to 0; ClickNext later treats an x above 10 as not yet in place.
        TP.from = new Vector3(200, 0, 1000);
        TP.to = new Vector3(0, 0, 1000);
        TP.ResetToBeginning();
        TP.PlayForward();
    }

    private void PlayHideTween()
    {
        CurrentItem = 0;
        gameObject.SetActive(false);
    }

    public void ClickNext()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }
        // While the tween is running, the click is ignored and the queue is left untouched.
        if (TP.enabled == true)  // has tween
        {
            return;
        }

        if (Game.ConvenientItemBoxMgr.ItemQueue.Count == 0)  // empty queue
        {
            PlayHideTween();
            return;
        }
        int itemid = Game.ConvenientItemBoxMgr.ItemQueue.Dequeue();

        int chestnum = Game.ItemsMgr.ItemOwnCount(itemid);
        // Ids with none left are dropped and the next one is tried at once, recursing until an
        // owned item is found or the queue is empty.
        if (chestnum == 0)   // not need show
        {
            ClickNext();
            return;
        }
        ExlRow currrow = ExlDataMgr.Item.GetRowById(itemid);
        // The id has already left the queue here, so returning keeps the previous item on screen.
        if (currrow == null)   // error itemid
        {
            return;
        }
        if ((int)currrow.GetRowField(ExlField_Item.ItemType) != 30) // not Chest item
        {
            return;
        }

        InitItem(itemid);

        if (TP.transform.localPosition.x > 10 || !this.gameObject.activeSelf)
        {
            PlayShowTween();
        }
    }

    private void InitItem(int ItemId)
    {
        CurrentItem = ItemId;
        ExlRow currrow = ExlDataMgr.Item.GetRowById(ItemId); ;
        if (currrow != null)
        {
            _CurrIconSpr = ExlField_Item.GetItemRes(ItemId);
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            
            SetItemBg((int)currrow.GetRowField(ExlField_Item.ItemQuality));

            OwnCount.text = "×" + Game.ItemsMgr.ItemOwnCount(ItemId);
            Dec = ExlDataMgr.GetTranslation(currrow.GetRowField(ExlField_Item.ItemDescription).ToString());
            // A translation of "0" counts as no description; ClickItem then shows namedes alone.
            if (Dec == "0")
            {
                Dec = string.Empty;
            }
            // In this branch the item name is a format string filled with the owned count: namedes
            // gets thousands separators, and NameStr gets the coin format.
            if (ExlField_Item.GetItemTypeState(ItemId))
            {
                string newStrColor = currrow.GetRowField(ExlField_Item.ItemColor).ToString();
                namedes = string.Format(ExlDataMgr.GetTranslation(currrow.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                NameStr = string.Format(ExlDataMgr.GetTranslation(currrow.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(ItemId)));
            }
            else
            {
                string newStrColor = currrow.GetRowField(ExlField_Item.ItemColor).ToString();
                NameStr = ExlDataMgr.GetTranslation(currrow.GetRowField(ExlField_Item.ItemName).ToString());
                // Here the description is the format string. If it is non-empty, it is replaced by
                // the formatted text. A format error is logged, and Dec keeps the unformatted
                // translation.
                try
                {
                    namedes = string.Format(ExlDataMgr.GetTranslation(currrow.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                    if (Dec != string.Empty)
                    {
                        Dec = namedes;
                    }
                }
                catch
                {
                    GameDebug.Log("有异常了     ItemId: " + ItemId);
                }
            }
        }
    }

    public void ClickItem()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }
        // When this check returns true, no description tip is opened.
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(CurrentItem))
        {
            return;
        }        
        if (Dec == string.Empty)
        {
            DesTipMgr.OnenTip(string.Empty, namedes, this.gameObject, new Vector3(10, -30, 0), false, true);
        }
        else
        {

            DesTipMgr.OnenTip(NameStr, Dec, this.gameObject, new Vector3(0, -50, 0), true, true);
        }
    }

    public void ClickOpenItem()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }
        // The use request covers every owned copy, and the box then moves on without waiting for a
        // reply.
        int ownedCount = Game.ItemsMgr.ItemOwnCount(CurrentItem);
        if (ownedCount > 0)
        {
            GameSendMsg.C2SItemUSe(CurrentItem, ownedCount);
        }
        ClickNext();
    }


    private void SetItemBg(int itemquality)
    {
        // Quality -1 hides the background, and 1 to 6 each load their own texture. Any other value
        // is logged and leaves the background as it was.
        switch (itemquality)
        {
            case -1:
                QualityBack.gameObject.SetActive(false);
                break;
            case 1: QualityBack.gameObject.SetActive(true);
                QualityBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_bai", true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                break;
            case 2: QualityBack.gameObject.SetActive(true);
                QualityBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_lv", true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                break;
            case 3: QualityBack.gameObject.SetActive(true);
                QualityBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_lan", true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                break;
            case 4: QualityBack.gameObject.SetActive(true);
                QualityBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_zi", true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                break;
            case 5: QualityBack.gameObject.SetActive(true);
                QualityBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_huang", true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                break;
            case 6: QualityBack.gameObject.SetActive(true);
                QualityBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_hong", true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                break;
            default:
                GameDebug.Log("出现了不同颜色的背景");
                break;
        }
    }
}
