/*
 * Builds a two-column grid of reward entries from a list of PBReward, reusing entries made by
 * earlier calls. GetGameObj hands out pooled objects by a running index, and ClearUnuseItem
 * destroys any pooled object at or past the final index. Init activates the object while it works
 * and deactivates it at the end. When a background is given, it is stretched to the last entry
 * placed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TroopsQuestItem : MonoBehaviour
{
    private GameObject prefab;
    private int index;
    /// <summary>
    /// Row y position; Init resets it, and it drops by 50 after each second item.
    /// </summary>
    private int height = -68;
    private int width = 140;
    /// <summary>
    /// True when the next item goes into the left column.
    /// </summary>
    private bool isDanshu = true;

    /// <summary>
    /// Pool keyed by position in the last built list.
    /// </summary>
    private Dictionary<int, GameObject> itemList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Returns the object already stored under index, or adds a new child built from the prefab
    /// argument, which hides the field of that name. Either way index moves on by one.
    /// </summary>
    private GameObject GetGameObj(GameObject prefab)
    {
        if (itemList.ContainsKey(index))
        {
            GameObject existingObj = itemList[index];
            index++;
            return existingObj;
        }

        GameObject newObj = NGUITools.AddChild(this.gameObject, prefab);
        itemList.Add(index, newObj);
        index++;
        return newObj;
    }

    /// <summary>
    /// Called after a build, so index equals the list count; for example a list of 3 after one of 5
    /// destroys entries 3 and 4.
    /// </summary>
    private void ClearUnuseItem()
    {
        List<int> deleteList = new List<int>();
        foreach (KeyValuePair<int, GameObject> item in itemList)
        {
            int key = item.Key;
            if (key >= index)
            {
                deleteList.Add(key);
            }
        }

        foreach (int key in deleteList)
        {
            GameObject obj = itemList[key];
            UnityEngine.Object.Destroy(obj);
            itemList.Remove(key);
        }
    }

    public void Init(List<net_pb.PBReward> list, UISprite bg = null)
    {
        if (prefab == null)
        {
            // Loaded once and kept in the field across calls.
            prefab = GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItem", useCache: false,
                exitScene: true, exitRelease: true) as GameObject;
        }

        index = 0;
        height = -68;
        width = 140;
        isDanshu = true;
        this.gameObject.SetActive(true);
        foreach (net_pb.PBReward item in list)
        {
            GameObject obj = GetGameObj(prefab);
            UILabel lab = obj.GetComponentInChildren<UILabel>();
            string rewardText = RewardTools.GetRewardText(item);
            lab.text = rewardText;
            string path = string.Empty;
            string iconText;
            int itemType = 0;
            // When arg2 is 1, the icon and label text come from GetRewardIconPathByArgs, and the
            // item type is read from the Item table using arg1.
            if (item.arg2 == 1)
            {
                path = RewardTools.GetRewardIconPathByArgs(item, out iconText);
                itemType = (int)ExlDataMgr.Item.GetRowById((int)item.arg1).GetRowField(ExlField_Item.ItemType);
                lab.text = iconText;
            }
            else
            {
                path = RewardTools.GetRewardIconPath(item);
            }

            obj.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(path, useCache: true,
                exitScene: true, exitRelease: true, nonReadable: true);
            // Only items of type 39 have their icon scaled to 0.8.
            if (itemType == 39)
            {
                obj.GetComponentInChildren<UITexture>().gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            Vector3 lpos = Vector3.zero;
            // Three rewards land at (-140,-68), (140,-68) and (-140,-118).
            if (isDanshu)
            {
                lpos = new Vector3(-width, height, 0);
                isDanshu = false;
            }
            else
            {
                lpos = new Vector3(width, height, 0);
                height -= 50;
                isDanshu = true;
            }

            obj.transform.localPosition = lpos;
            if (bg != null)
            {
                // Re-anchored for every item, so the background's bottom ends 20 units below the
                // last one.
                bg.bottomAnchor.target = obj.transform;
                bg.bottomAnchor.relative = 0;
                bg.bottomAnchor.absolute = -20;
                bg.ResetAnchors();
                bg.UpdateAnchors();
            }
        }

        ClearUnuseItem();
        gameObject.SetActive(false);
    }
}
