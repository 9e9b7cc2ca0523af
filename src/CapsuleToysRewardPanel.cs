/*
 * Builds the capsule toy reward list shown in a UITable. Init rebuilds everything on each call. It
 * clears the three group lists and reads every EggItem row into a line. Each line goes into a
 * group by SortId 1, 2 or 3, but only when isLevel accepts the row's level ranges for the current
 * CVBase build level. It then replaces the table's children with a title and rows for each
 * non-empty group, and calls Reposition. Awake loads both prefabs, so it has to run before Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class CapsuleToysRewardPanel : ComponentBase {
    public UITable Table;

    private GameObject itemPrefab;
    private GameObject itemTitlePrefab;

    /// <summary>
    /// Rows with SortId 1. They are shown first, each on its own row.
    /// </summary>
    private List<ExlRowCapsuleToyLine> rewardLines_Spuer = new List<ExlRowCapsuleToyLine>();
    private List<ExlRowCapsuleToyLine> rewardLines_First = new List<ExlRowCapsuleToyLine>();
    /// <summary>
    /// Rows with SortId 3. They share one row, filled through InitItems.
    /// </summary>
    private List<ExlRowCapsuleToyLine> rewardItemLines_Second = new List<ExlRowCapsuleToyLine>();

    private void Awake() {
        itemPrefab = GameAssetCache.LoadPrefab("Prefabs/CapsuleToys/CapsuleToysRewardList") as GameObject;
        itemTitlePrefab = GameAssetCache.LoadPrefab("Prefabs/CapsuleToys/CapsuleToysRewardListTitle") as GameObject;
    }

    /// <summary>
    /// The lists are emptied first, so calling Init again rebuilds the groups instead of adding
    /// duplicate rows.
    /// </summary>
    public void Init() {
        if (rewardLines_Spuer.Count > 0)
            rewardLines_Spuer.Clear();
        if (rewardLines_First.Count > 0)
            rewardLines_First.Clear();
        if (rewardItemLines_Second.Count > 0)
            rewardItemLines_Second.Clear();

        ExlRow row = null;

        for (int i = 0; i < ExlDataMgr.EggItem.GetRowCount(); i++) {
            row = ExlDataMgr.EggItem.GetRowByIndex(i);
            int id = (int)row.GetRowField(ExlField_EggItem.ID);
            int sortId = (int)row.GetRowField(ExlField_EggItem.SortId);
            int itemCount = (int)row.GetRowField(ExlField_EggItem.ItemCount);
            string eggLevel = (string)row.GetRowField(ExlField_EggItem.EggLevel);
            // The value is the same on every pass, so all rows are tested against the same CVBase
            // level.
            int curLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);

            ExlRowCapsuleToyLine reward = new ExlRowCapsuleToyLine();
            reward.ItemId = id;
            reward.SortId = sortId;
            reward.ItemCount = itemCount;
            // A SortId of 0, or any value other than 1, 2 or 3, leaves the row out of every group.
            if (sortId != 0) {
                int itemGroup = ExlField_Item.GetItemGroup(id);
                if (sortId == 1 && isLevel(eggLevel, curLevel)) {
                    rewardLines_Spuer.Add(reward);
                } else if (sortId == 2 && isLevel(eggLevel, curLevel)) {
                    rewardLines_First.Add(reward);
                } else if (sortId == 3 && isLevel(eggLevel, curLevel)) {
                    rewardItemLines_Second.Add(reward);
                }
            }
        }

        // Old rows are removed so that a repeated Init does not stack new entries under the
        // previous ones.
        if (Table.transform.childCount > 0) {
            NGUITools.ClearChildren(Table.transform);
        }

        // Each group's rows are numbered from one above its title's number (title item100, then
        // rows item101, item102 and so on). Compared as strings, every title therefore comes
        // before its own rows.
        int titleIdx = 101;
        int spuerIdx = 201;
        int firstIdx = 301;


        if (rewardLines_Spuer != null && rewardLines_Spuer.Count > 0) {

            // The title text is looked up by id, and the title always sits ahead of that group's
            // rows.
            GameObject itemTitle = NGUITools.AddChild(Table.gameObject, itemTitlePrefab);
            CapsuleToysRewardListTitle itemT = itemTitle.GetComponent<CapsuleToysRewardListTitle>();
            itemT.gameObject.name = "item" + 100;
            itemT.Init(ExlDataMgr.GetText(2000543));

            for (int j = 0; j < rewardLines_Spuer.Count; j++) {

                GameObject itemRL = NGUITools.AddChild(Table.gameObject, itemPrefab);
                CapsuleToysRewardList item = itemRL.GetComponent<CapsuleToysRewardList>();
                item.gameObject.name = "item" + titleIdx;
                item.Init(rewardLines_Spuer[j]);
                titleIdx++;
            }
        }

        if (rewardLines_First != null && rewardLines_First.Count > 0) {

            GameObject itemTitle = NGUITools.AddChild(Table.gameObject, itemTitlePrefab);
            CapsuleToysRewardListTitle itemT = itemTitle.GetComponent<CapsuleToysRewardListTitle>();
            itemT.gameObject.name = "item" + 200;
            itemT.Init(ExlDataMgr.GetText(2000544));

            for (int j = 0; j < rewardLines_First.Count; j++) {
                GameObject itemRL = NGUITools.AddChild(Table.gameObject, itemPrefab);
                CapsuleToysRewardList item = itemRL.GetComponent<CapsuleToysRewardList>();
                item.gameObject.name = "item" + spuerIdx;
                item.Init(rewardLines_First[j]);
                spuerIdx++;
            }

        }

        // Unlike the first two groups, all lines here go to a single row object named item301,
        // which receives the whole list.
        if (rewardItemLines_Second != null && rewardItemLines_Second.Count > 0) {

            GameObject itemTitle = NGUITools.AddChild(Table.gameObject, itemTitlePrefab);
            CapsuleToysRewardListTitle itemT = itemTitle.GetComponent<CapsuleToysRewardListTitle>();
            itemT.gameObject.name = "item" + 300;
            itemT.Init(ExlDataMgr.GetText(2000545));

            GameObject itemItems = NGUITools.AddChild(Table.gameObject, itemPrefab);
            CapsuleToysRewardList item = itemItems.GetComponent<CapsuleToysRewardList>();
            item.gameObject.name = "item" + firstIdx;
            item.InitItems(rewardItemLines_Second);
        }

        // Without this call the newly added children keep their default positions instead of being
        // laid out by the table.
        Table.Reposition();
    }

    /// <summary>
    /// Comparison for List.Sort that puts lines in ascending SortId order; equal ids return 0.
    /// </summary>
    private int sortReward(ExlRowCapsuleToyLine a, ExlRowCapsuleToyLine b) {
        if (a.SortId < b.SortId)
            return -1;
        if (a.SortId > b.SortId)
            return 1;
        return 0;
    }

    /// <summary>
    /// Returns true if the current level lies within any range listed for the row. An empty or null
    /// string means no limit, so it returns true. Example: levelStrs "3,5" with curLevel 7, where
    /// id 3 maps to "1,10", gives 1 &lt;= 7 &lt;= 10, so true.
    /// </summary>
    private bool isLevel(string levelStrs, int curLevel) {
        if (string.IsNullOrEmpty(levelStrs))
            return true;

        string[] strArry = levelStrs.Split(',');
        for (int i = 0; i < strArry.Length; i++) {
            // int.Parse throws on a part that is not a number, such as the empty part left by a
            // trailing comma.
            int id = int.Parse(strArry[i]);
            string eggLeval = ExlField_EggLevel.GetEggLevel(id);
            if (string.IsNullOrEmpty(eggLeval))
                continue;
            string[] levels = eggLeval.Split(',');
            // The range is inclusive at both ends. A string with only one value has no upper bound
            // and is skipped.
            if (levels.Length > 1) {
                if (curLevel >= int.Parse(levels[0]) && curLevel <= int.Parse(levels[1]))
                    return true;
            } else {
                continue;
            }
        }
        // Reached when no listed range contains curLevel, or when every lookup came back empty.
        return false;

    }

    public void OnClickCloseBtn() {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}

/// <summary>
/// Value type, so List.Add stores a copy. Init never sets OrderId, so it keeps its default of 0.
/// </summary>
public struct ExlRowCapsuleToyLine {
    public int SortId { get; set; }
    public int OrderId { get; set; }
    public int ItemId { get; set; }
    public int ItemCount { get; set; }
}
