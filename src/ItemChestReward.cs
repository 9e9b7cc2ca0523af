/*
 * Lists what a chest item contains. InitItemChestReward hides every pooled row, then, only for
 * item type 30 with Arg1 equal to 1, reads the chest row with the same id and lays out one
 * ItemChestList per entry. Rows are pooled: GetFreeChestReward returns the first inactive row or
 * instantiates a new one from the prefab, so hiding before reuse keeps earlier rows from showing
 * stale rewards.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

/*
 * 宝箱类道具提示界面
 */
public class ItemChestReward : MonoBehaviour
{
    private int ItemId;

    private GameObject RewardListObj;
    private GameObject RewardListPrefab;
    private List<ItemChestList> _ItemChestList = new List<ItemChestList>();
    void Start()
    {

    }

    void Update()
    {

    }

    public void InitItemChestReward(int itemId)
    {
        ItemId = itemId;
        // Must run before any row is taken, since inactive rows are what GetFreeChestReward hands
        // out.
        SetChestRewardActive(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row == null)
        {
            return;
        }
        int type = (int)row.GetRowField(ExlField_Item.ItemType);
        int arg1 = (int)row.GetRowField(ExlField_Item.Arg1);
        switch (type)
        {
            case 30:
                {
                    if (arg1 == 1)
                    {
                        CreatChestReward();
                    }
                    break;
                }
        }
    }

    private void CreatChestReward()
    {
        ExlRow row = ExlDataMgr.Chest.GetRowById(ItemId);
        if (row == null)
        {
            return;
        }
        int itemid = -1;
        int itemnum = -1;
        // GetItem and GetNum are parallel '|'-separated lists; the loop stops at the shorter one,
        // so "5|6|7" with "1|2" gives two rows, and a non-numeric part makes int.Parse throw.
        string additem = row.GetRowField(ExlField_Chest.GetItem).ToString();
        string additemnum = row.GetRowField(ExlField_Chest.GetNum).ToString();
        string[] additemlist = additem.Split('|');
        string[] additemnumlist = additemnum.Split('|');
        for (int i = 0; i < additemlist.Length && i < additemnumlist.Length; i++)
        {
            itemid = int.Parse(additemlist[i]);
            itemnum = int.Parse(additemnumlist[i]);
            // An id of -1 is skipped, but its index still advances the layout, leaving a 45-unit
            // gap.
            if (itemid != -1)
            {
                ItemChestList itemchest = GetFreeChestReward();
                itemchest.name = "reward" + string.Format("{0:d2}", i);
                // Rows step down 45 units from y -15: index 0 at -15, 1 at -60, 2 at -105.
                itemchest.transform.localPosition = new Vector3(0, -15 - 45 * i, 0);
                itemchest.InitLevelUpRewardUIList(itemid, itemnum);
                // Activating the row marks it as used, so the next GetFreeChestReward call skips
                // it.
                itemchest.gameObject.SetActive(true);
            }
        }
    }

    private void SetChestRewardActive(bool active)
    {
        foreach (ItemChestList item in _ItemChestList)
        {
            // Null entries are skipped, and only rows whose state differs are toggled.
            if (item != null && item.gameObject.activeSelf != active)
            {
                item.gameObject.SetActive(active);
            }
        }
    }

    private ItemChestList GetFreeChestReward()
    {
        foreach (ItemChestList item in _ItemChestList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                return item;
            }
        }
        // The prefab is loaded the first time the pool has no inactive row left.
        if (RewardListPrefab == null)
        {
            RewardListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemChestList", false, true, true, null);
        }
        RewardListObj = NGUITools.AddChild(gameObject, RewardListPrefab);
        ItemChestList listinfo = RewardListObj.GetComponent<ItemChestList>();
        _ItemChestList.Add(listinfo);
        return listinfo;
    }
}
