/*
 * Builds up to MaxCount slot items under Grid and reuses the items created by earlier calls. Slots
 * whose index is at or above the count unlocked by the CVBase level are initialised as locked.
 * PirateMgr.IsPirate decides whether the slots and the edit window work on pirates or on
 * resources.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 海盗/资源搜索界面: one PirateFindItem per wanted slot; slots beyond the count the CVBase level unlocks are
/// shown locked. A slot's edit button opens PirateFindEditUI on that slot (slot numbers are 1-based there).
/// </summary>
public class PirateFindUI : ComponentBase
{
    public UIGrid Grid;
    public int MaxCount = 5;

    private List<PirateFindItem> items = new List<PirateFindItem>();

    public void InitPirateFindUI()
    {
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindItem", false, true, true) as GameObject;
        // Number of unlocked slots. For example, open = 3 makes slots 0 to 2 usable and slots 3
        // and 4 locked.
        int open = ExlField_GameConfig.GetWantedPirateCount(Game.CityMgr.BuildLevel(BuildingType.CVBase));
        for (int i = 0; i < MaxCount; i++)
        {
            if (i >= items.Count)
            {
                // Items are created lazily. Without a prefab or Grid the loop stops, and only
                // items that already exist are refreshed.
                if (prefab == null || Grid == null)
                {
                    break;
                }
                items.Add(NGUITools.AddChild(Grid.gameObject, prefab).GetComponent<PirateFindItem>());
            }
            if (Game.PirateMgr.IsPirate)
            {
                items[i].InitPirateFindItem(this, i, i >= open);
            }
            else
            {
                items[i].InitResFindItem(this, i, i >= open);
            }
        }
        if (Grid != null)
        {
            Grid.Reposition();
        }
    }

    public void AddPirateFindEditUI(int index)
    {
        // Guards against indexes of slots that were never created.
        if (index < 0 || index >= items.Count)
        {
            return;
        }
        PirateFindEditUI editUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateFindEditUI", 0) as PirateFindEditUI;
        if (editUI == null)
        {
            return;
        }
        PirateFindItem item = items[index];
        if (Game.PirateMgr.IsPirate)
        {
            // Passes the 1-based slot number together with the slot's current pirate type and
            // level, or its resource type and level.
            editUI.InitPirateFindEditUI(index + 1, ExlField_PirateData.GetPirateType(item.PirateFindId), item.FindPirateLevel);
        }
        else
        {
            editUI.InitResFindEditUI(index + 1, item.ResFindType, item.FindResLevel);
        }
    }
}
