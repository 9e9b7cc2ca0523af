/*
 * Shows one item that an evolution needs: its icon, quality background, an optional badge, and an
 * own/need count that turns green-tinted when enough is held and red-tinted when not. Init fills
 * the fields and loads the textures, RefreshNum recomputes the count and the ISEnough flag, and
 * the item-update event keeps the count current while the object is active. All texture loads
 * share one download callback, which re-assigns whichever texture's path matches the finished
 * asset. Clicking opens the shared ACEvolutionTipsUI popup for the same item and amount.
 */
using UnityEngine;

public class ACEvolutionNeedItem : MonoBehaviour
{
    public UITexture IconTex;
    public UITexture IconBg;
    public UILabel OwnNum;
    string IconPath;
    string IconBgPath;

    [HideInInspector]
    public int ItemId;
    int PayGroup;
    [HideInInspector]
    public int NeecNum;
    [HideInInspector]
    public bool ISEnough;


    /// <summary>
    /// Subscribes for the object's whole lifetime; OnDestroy removes the handler with an equal
    /// delegate, so the game singleton does not keep calling a destroyed component.
    /// </summary>
    void Awake()
    {
        Singleton<Game>.Instance.S2CUpdateItemEvent += new Game.S2CUpdateItem(Refreshnum);
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CUpdateItemEvent -= new Game.S2CUpdateItem(Refreshnum);
    }

    void Refreshnum(net_pb.S2CItemUpdate info)
    {
        // Updates that arrive while the object is inactive are dropped, so the count can stay
        // stale until Init or RefreshNum runs again.
        if (!gameObject.activeSelf)
            return;
        if (info.item_id != ItemId)
            return;
        // The fly-in effect plays only when the new owned count is nonzero; the label refreshes
        // either way.
        if (Game.ItemsMgr.ItemOwnCount(ItemId) != 0)
            Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(WorldUIMain.Instance.CenterCityUI.transform,
                WorldUIMain.Instance.CenterCityUI.transform,
                info.item_id,
                1,
                null);

        RefreshNum();
    }

    void RefreshNum()
    {
        int curCount = Game.ItemsMgr.ItemOwnCount(ItemId);
        // Example: owning 1200 with NeecNum 1000 sets ISEnough true and the green tint; owning 999
        // sets it false and the red tint.
        if (curCount >= NeecNum)
        {
            ISEnough = true;
            OwnNum.color = new Color(160f / 255f, 1f, 131f / 255f, 1f);
        }
        else
        {
            ISEnough = false;
            OwnNum.color = new Color(1f, 83f / 255f, 83f / 255f, 1f);
        }
        OwnNum.text = GameCoinUtil.ToQianFenHaoString(curCount) + "/" + GameCoinUtil.ToQianFenHaoString(NeecNum);
    }

    string Evolutionarypath;
    public UITexture EvolutionaryBg;
    public void Init(int itemId, int needNum, int payGroup = -1, int EvolutionaryQuality = 0)
    {
        ItemId = itemId;
        PayGroup = payGroup;
        NeecNum = needNum;
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        IconPath = row.GetRowField(ExlField_Item.Res).ToString();
        IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoadAssetCallback);

        int ItemQuality = (int)row.GetRowField(ExlField_Item.ItemQuality);
        IconBgPath = GameAssetCache.GetQualityPath(ItemQuality);
        IconBg.mainTexture = GameAssetCache.LoadTexture(IconBgPath, true, true, true, true, true, null, DownLoadAssetCallback);

        RefreshNum();

        // A value of 2 or 3 shows the badge and loads its texture; 1 and any other value hide it.
        switch (EvolutionaryQuality)
        {
            case 1:
                EvolutionaryBg.gameObject.SetActive(false);
                GameDebug.Log("无标识");
                break;
            case 2:
                EvolutionaryBg.gameObject.SetActive(true);
                Evolutionarypath = "Textures/NewCommonIcons/CG-jingrui";
                EvolutionaryBg.mainTexture = GameAssetCache.LoadTexture(Evolutionarypath, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 3:
                EvolutionaryBg.gameObject.SetActive(true);
                Evolutionarypath = "Textures/NewCommonIcons/CG-huangjia";
                EvolutionaryBg.mainTexture = GameAssetCache.LoadTexture(Evolutionarypath, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            default:
                EvolutionaryBg.gameObject.SetActive(false);
                break;

        }
    }
    /// <summary>
    /// Matching is case-insensitive through ToLower, and each path is checked separately, so one
    /// finished asset can refresh more than one texture. Relies on Init having set IconPath and
    /// IconBgPath first.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (IconPath.ToLower() == assetName)
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoadAssetCallback);
        }

        if (IconBgPath.ToLower() == assetName)
        {
            IconBg.mainTexture = GameAssetCache.LoadTexture(IconBgPath, true, true, true, true, true, null, DownLoadAssetCallback);
        }

        if (!string.IsNullOrEmpty(Evolutionarypath) && Evolutionarypath.ToLower() == assetName)
        {

            EvolutionaryBg.mainTexture = GameAssetCache.LoadTexture(Evolutionarypath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Passes payGroup -1, so the popup's buy button takes the gold-purchase path rather than the
    /// pay-product path.
    /// </summary>
    public void OnClickItem()
    {
        ACEvolutionTipsUI.OpenACEvolutionTips(NeecNum, ItemId, -1);
    }
}
