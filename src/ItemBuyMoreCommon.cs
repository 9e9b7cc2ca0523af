/*
 * Shows one item the player needs, with its icon, quality background, name, description and an
 * owned/needed counter, plus one child row built from a prefab for buying it.
 * InitItemBuyMoreCommon stores the id and needed count, creates that row on the first call and
 * reuses it afterwards, then fills the labels from the item table. While the component is enabled
 * it listens to the game's item-update event and refreshes the counter only when the updated id
 * matches the stored one.
 */
using UnityEngine;

public class ItemBuyMoreCommon : ComponentBase
{
    public UILabel Title;
    public UILabel ItemDec;
    public UILabel ItemCount;
    public UITexture IconText;
    public UITexture IconBack;
    public UITable Parent;
    public UIScrollView SV;
    public UpGiftUI GiftUI;
    private Color Green = new Color(61f / 255, 219 / 255f, 41 / 255f, 1);
    private Color Red = new Color(194f / 255, 14 / 255f, 16 / 255f, 1);


    public UnityEngine.GameObject All;



    private int ItemId;
    private int NeedCount;
    private GameObject ItemPrefab;
    private ItemBuyMoreCommonItem BuyItem;

    void Awake()
    {
        // The prefab is loaded once here and cloned under Parent the first time
        // InitItemBuyMoreCommon runs.
        ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemBuyMoreCommonItem", false, true, true, null) as GameObject;
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
    }


    void OnDisable()
    {
        // Pairs with the subscription in OnEnable, so a disabled window stops refreshing its
        // counter.
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
    }

    public void InitItemBuyMoreCommon(int itemid, int needcount)
    {
        ItemId = itemid;
        NeedCount = needcount;
        // The buy row is built once; later calls only re-init the existing row with the new id and
        // count.
        if (BuyItem == null)
        {
            GameObject item = NGUITools.AddChild(Parent.gameObject, ItemPrefab);
            BuyItem = item.GetComponent<ItemBuyMoreCommonItem>();
            SV.RepositionLate();

        }
        BuyItem.InitItemBuyMoreCommonItem(ItemId, needcount);

        SetOwnCount();
        ExlRow row = ExlDataMgr.Item.GetRowById(itemid);
        if (row != null)
        {
            IconText.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Item.Res).ToString(), true, true, true, true, true, null, null);
            int quality = (int)row.GetRowField(ExlField_Item.ItemQuality);
            IconBack.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality), true, true, true, true, true, null, null);
            Title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            ItemDec.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
        }
        GiftUI.gameObject.SetActive(false);
        // activeSelf reads the scroll view's own flag, so it is not affected by GiftUI having just
        // been deactivated; when it is set, the content shifts down 60 units.
        if (GiftUI.SV.gameObject.activeSelf)
        {
            All.transform.localPosition = new Vector3(0, -60, 0);
        }
        else
        {
            All.transform.localPosition = Vector3.zero;
        }
    }


    private void ItemS2CUpdate(int itemId)
    {
        if(itemId==ItemId)
        {
            SetOwnCount();
        }
    }

    private void SetOwnCount()
    {
        int ItemCounts = Game.ItemsMgr.ItemOwnCount(ItemId);
        ItemCount.text = ItemCounts + "/" + NeedCount;

        // Red while owned is below needed, e.g. 3/5, and green once it reaches or passes it, e.g.
        // 5/5.
        if (ItemCounts < NeedCount)
        {
            ItemCount.color = Red;
        }
        else
        {
            ItemCount.color = Green;
        }
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
