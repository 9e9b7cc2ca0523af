/*
 * Manages a fixed row of ActiveDailyGetItem slots, and each InitDailyGetItems call fills the first
 * hidden slot. RefreshByIndex hides every slot and refills them from the list, starting at the
 * remembered start index. InitDailyGetItems sets that index whenever it is given a value other
 * than -1.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class ActiveDailyGetThreeItem : MonoBehaviour {


    public ActiveDailyGetItem[] DailyGetItems;
    private int DailyGetItemIndex;

    public void SetFree()
    {
        for (int i = 0; i < DailyGetItems.Length; i++)
        {
            DailyGetItems[i].gameObject.SetActive(false);
        }
    }
    public void InitDailyGetItems(PBIntKeyValue info,int index=-1)
    {
        if (index != -1)
            DailyGetItemIndex = index;
        for (int i = 0; i < DailyGetItems.Length; i++)
        {
            // Fills only the first hidden slot; if every slot is already visible, the entry is not
            // shown.
            if (!DailyGetItems[i].gameObject.activeSelf)
            {
                DailyGetItems[i].gameObject.SetActive(true);
                DailyGetItems[i].InitGetItem(info);
                return;
            }
        }
    }
    public void RefreshByIndex(List<PBIntKeyValue> ScoreInfoList)
    {
        SetFree();
        for (int i = 0; i < DailyGetItems.Length; i++)
        {
            // Slot i shows list entry DailyGetItemIndex + i when that entry exists. With start 3,
            // three slots and 5 entries, only slots 0 and 1 are filled.
            if (!DailyGetItems[i].gameObject.activeSelf && ScoreInfoList.Count > DailyGetItemIndex + i)
            {
                DailyGetItems[i].gameObject.SetActive(true);
                DailyGetItems[i].InitGetItem(ScoreInfoList[DailyGetItemIndex + i]);
            }
        }
    }

}
