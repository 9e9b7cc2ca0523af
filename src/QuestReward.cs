/*
 * Lays out a quest's rewards as pooled item widgets in a three-column grid and loads their icons.
 * Init fills slots from 0 upward through the shared index counter; GetGameObj reuses widgets kept
 * in itemList by slot and creates the rest from a cached prefab. ClearUnuseItem then destroys
 * widgets whose slot was not reached this time. Resource rewards show a sprite and others a
 * texture, whose path is recorded in iconPaths so DownLoadAssetCallback can reload it when the
 * asset arrives. Init ends with the object inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class QuestReward : MonoBehaviour
{
    GameObject prefab;
    UITexture Icon;
    private string IconStr;
    private Dictionary<UITexture, string> iconPaths = new Dictionary<UITexture, string>();
    /// <summary>
    /// Next slot to fill; Init resets it to 0 and each GetGameObj call advances it.
    /// </summary>
    int index;
    /// <summary>
    /// Grid coordinates; Init resets them, so these initial values only hold before the first Init.
    /// </summary>
    int height = -80;
    int width1 = -150;
    int width2 = 40;
    int width3 = 230;

    private Dictionary<int, GameObject> itemList = new Dictionary<int, GameObject>();


    /// <summary>
    /// Returns the widget for the current slot and advances the slot, creating and registering a
    /// child of this object when the slot has none.
    /// </summary>
    GameObject GetGameObj(GameObject prefab)
    {
        if (itemList.ContainsKey(index))
        {
            GameObject _go = itemList[index];
            index++;
            return _go;
        }
        else
        {
            GameObject _go = NGUITools.AddChild(this.gameObject, prefab);
            itemList.Add(index, _go);
            index++;
            return _go;
        }
    }


    /// <summary>
    /// Destroys and unregisters every widget at or past index, so if 2 rewards are shown and 5
    /// widgets are pooled, slots 2 to 4 go.
    /// </summary>
    void ClearUnuseItem()
    {
        List<int> clearList = new List<int>();
        foreach (var item in itemList)
        {
            int tmpIndex = item.Key;
            if (tmpIndex >= index)
            {
                clearList.Add(tmpIndex);
            }
        }

        // Keys are gathered first because removing entries while enumerating the dictionary would
        // throw.
        foreach (var item in clearList)
        {
            GameObject tmpGameObj = itemList[item];
            Destroy(tmpGameObj);
            itemList.Remove(item);
        }
    }

    public void Init(List<PBReward> list, UISprite bg = null)
    {
        if (prefab == null)
        {
            prefab =
                GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItem", false, true, true) as GameObject;
        }

        index = 0;
        height = -80;
        width1 = -150;
        width2 = 0;
        width3 = 150;

        this.gameObject.SetActive(true);

        // Advances only for rewards that are shown, so skipped rewards leave no gap in the grid.
        int count = 1;

        foreach (PBReward reward in list)
        {
            // 如果是钞票，就不要显示数量0
            if (reward.type == 2 && reward.arg2 != 1)
            {
                if (reward.arg1 == 0) continue;
            }

            GameObject go = GetGameObj(prefab);

            UILabel question = go.GetComponentInChildren<UILabel>();

            // Formatted amount; item rewards replace it below with the item name.
            string rewardNum = GameCoinUtil.ToQianFenHaoString(reward.arg1);

            question.text = rewardNum;

            string path = string.Empty;
            string name;
            int itemType = 0;
            // 如果是道具
            if (reward.arg2 >= 1)
            {
                path = RewardTools.GetRewardIconPathByArgs(reward, out name);
                itemType = (int)ExlDataMgr.Item.GetRowById((int)reward.arg1).GetRowField(ExlField_Item.ItemType);

                // A quantity of 3 shows as "name * 3"; exactly 1 shows the name alone.
                if (reward.arg2 > 1)
                {
                    question.text = name + " * " + reward.arg2;
                }
                else
                {
                    question.text = name;
                }
            }
            else
            {
                path = RewardTools.GetRewardIconPath(reward);
            }

            QuestRewardItem questRewardItem = go.GetComponent<QuestRewardItem>();

            // 资源
            if (reward.arg2 != 1 && (reward.type == 3 || reward.type == 4 || reward.type == 2 || reward.type == 1))
            {
                // Types 1 to 4 with arg2 other than 1 draw a sprite and hide the texture and
                // frame; any other reward, including types 1 to 4 with arg2 equal to 1, uses the
                // texture.
                string iconName = string.Empty;
                switch (reward.type)
                {
                    case 1:
                        iconName = "ICON-DJ-jinbi";
                        break;
                    case 4:
                        iconName = "ICON-DJ-shiyou";
                        break;
                    case 2:
                        iconName = "ICON-DJ-you";
                        break;
                    case 3:
                        iconName = "ICON-DJ-dianli";
                        break;

                }

                questRewardItem.ResSprite.gameObject.SetActive(true);
                questRewardItem.TextureObj.gameObject.SetActive(false);
                questRewardItem.Kuang.SetActive(false);
                questRewardItem.ResSprite.spriteName = iconName;

            }
            else
            {
                questRewardItem.ResSprite.gameObject.SetActive(false);
                questRewardItem.TextureObj.gameObject.SetActive(true);
               
                if (reward.type != 9)
                {
                    questRewardItem.Kuang.SetActive(true);
                }
                else
                {
                    questRewardItem.Kuang.SetActive(false);
                }


                // IconStr and Icon hold only the latest texture item; every texture's path is kept
                // in iconPaths so the download callback can reload each matching icon.
                IconStr = path;
                Icon = questRewardItem.TextureObj;
                iconPaths[Icon] = IconStr;
                Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            }

            // Item type 39 shrinks the texture to 0.8 scale.
            if(itemType == 39)
            {
                questRewardItem.TextureObj.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }

            Vector3 pos = Vector3.zero;

            // Columns cycle by count % 3: counts 1, 2 and 3 go to x -150, 0 and 150 at y -80, then
            // the row drops 30, so count 4 sits at (-150, -110).
            if (count % 3 == 1)
            {
                pos = new Vector3(width1, height, 0);
            }
            else if (count % 3 == 2)
            {
                pos = new Vector3(width2, height, 0);
            }
            else if (count % 3 == 0)
            {
                pos = new Vector3(width3, height, 0);
                height = height - 30;
            }

            count++;
            go.transform.localPosition = pos;
            // The background's bottom edge is anchored 20 below the latest widget, so after the
            // loop it follows the last reward.
            if (bg != null)
            {
                bg.bottomAnchor.target = go.transform;
                bg.bottomAnchor.relative = 0f;
                bg.bottomAnchor.absolute = -20;
                bg.ResetAnchors();
                bg.UpdateAnchors();
            }
        }

        ClearUnuseItem();
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// Reloads every texture whose current path matches the finished asset, ignoring letter case.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName)) return;
        assetName = assetName.ToLower();
        foreach (var pair in iconPaths)
        {
            // Entries whose texture has been destroyed compare equal to null and are skipped.
            if (!string.IsNullOrEmpty(pair.Value) && pair.Value.ToLower() == assetName && pair.Key != null)
            {
                pair.Key.mainTexture = GameAssetCache.LoadTexture(pair.Value, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
    }

}
