/*
 * Counts down a power-area hero's training and lists the speed-up items the player owns, type 23
 * with a count above zero. Clicking an item sends one use of that item for the stored building.
 * The end time is kept as an absolute realtime value, so Update can redraw the remaining time
 * every frame. ResetLastTime accepts a new remaining time from outside.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// Speed-up window of a power-area hero's training: shows the time left and lists the owned speed-up items
/// (item type 23); using one sends C2SUpgradeHeroSpeedUp for the building.
/// </summary>
public class PowerAreaSpeedUpUI : ComponentBase
{
    public UILabel LastTimeLabel;
    public UITable ItemParents;

    private PBPeculiarBuildInfo buildingInfo;
    private float endTime;

    public void InitPowerAreaSpeedUpUI(PBPeculiarBuildInfo info, int lasttime)
    {
        buildingInfo = info;
        ResetLastTime(lasttime);
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemList", false, true, true, null) as GameObject;
        if (prefab == null || ItemParents == null)
        {
            return;
        }
        foreach (PBItem item in Game.ItemsMgr.ItemAllList)
        {
            ExlRow line = ExlDataMgr.Item.GetRowById(item.item_id);
            // Skips items without a table row, items with no count left, and items of any other
            // type.
            if (line == null || item.num <= 0 || (int)line.GetRowField(ExlField_Item.ItemType) != 23)
            {
                continue;
            }
            ItemInfo info2 = NGUITools.AddChild(ItemParents.gameObject, prefab).GetComponent<ItemInfo>();
            info2.Initparent(this);
            info2.FunctionSendMessage = gameObject;
            // ClickUseSpeedItem is referenced only through this name string, so renaming the
            // method requires changing the string too.
            info2.FunctionName = "ClickUseSpeedItem";
            info2.InitItemList(item.item_id, (int)ItemState.HAVE, 1);
        }
        ItemParents.Reposition();
    }

    public void ResetLastTime(int lasttime)
    {
        // realtimeSinceStartup keeps counting regardless of Time.timeScale. For example, lasttime
        // 90 sets the end 90 real seconds from now.
        endTime = Time.realtimeSinceStartup + lasttime;
        ShowLastTime();
    }

    void ClickUseSpeedItem(int itemId)
    {
        if (buildingInfo != null)
        {
            // Sends exactly one item per click.
            GameSendMsg.C2SUpgradeHeroSpeedUp(buildingInfo.buildId, itemId, 1);
        }
    }

    void Update()
    {
        ShowLastTime();
    }

    private void ShowLastTime()
    {
        // Whole seconds are truncated and clamped at 0, so the label stops at zero instead of
        // going negative.
        int left = Mathf.Max(0, (int)(endTime - Time.realtimeSinceStartup));
        if (LastTimeLabel != null)
        {
            LastTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(left);
        }
    }
}
