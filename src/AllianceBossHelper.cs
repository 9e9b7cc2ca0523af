/*
 * Static helpers for alliance-boss UI: syncing a pool of item components with a data list, setters
 * that tolerate null, NGUI colour markup, colour conversion, and texture loading that retries
 * after downloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllianceBossHelper
{
	/// <summary>
	/// Grows listItem with getItem until it matches datas, hides items past the data count, then
	/// shows and fills the first datas.Count items in order. E.g. 3 items and 5 data create two and
	/// fill all five; 5 items and 2 data hide items 2 to 4. A null from getItem stops the call
	/// before any item is filled.
	/// </summary>
	public static void SetListData<TItem, TData>(IList<TItem> listItem, IList<TData> datas, Func<TItem> getItem, Action<TItem, TData> setItemData) where TItem : Component
	{
		if (listItem == null || datas == null) {
			Debug.LogError (" List Item " + listItem + "   ListData " + datas);
			return;
		}

		int listCount = listItem.Count;
		int difValue = listCount - datas.Count;
		if (difValue < 0) {
			for (int i = 0; i < Math.Abs (difValue); i++) {
				TItem item = getItem ();
				if (item == null) {
					Debug.LogError ("SetListData Get Item Is Null");
					return;
				}
				listItem.Add (item);
			}
		}
		else if (difValue > 0) {
			for (int i = datas.Count; i < listItem.Count; i++) {
				listItem [i].gameObject.SetActive (false);
			}
		}

		for (int i = 0; i < datas.Count; i++) {
			listItem [i].gameObject.SetActive (true);
			if (setItemData != null) {
				setItemData (listItem[i], datas[i]);
			}
		}
	}

	public static void SetActiveObject(Component obj,bool active) 
	{
		if (obj != null) {
			SetActiveObject (obj.gameObject,active);
		}
	}
	public static void SetActiveObject(GameObject obj,bool active) 
	{
		// SetActive is called only when the state actually changes.
		if (obj != null && obj.activeSelf != active) {
			obj.SetActive(active);
		}
	}

	public static void SetLableText(UILabel lab,string text)
	{
		if (lab != null) {
			lab.text = text;
		}
	}

	public static void SetWidgetGray(UIWidget widget,bool isGray) 
	{ 
		if (widget != null) {
			// Gray here means tinted black; false restores white.
			widget.color = isGray ? Color.black : Color.white;
		}
	}


    public static string ConvertConditionStr(string str, bool isTrue)
    {
        if (isTrue)
        {
            // NGUI colour markup: green when the condition holds, red otherwise, closed with [-].
            return "[33C520]" + str + "[-]";
        }

        return "[FF0000]" + str + "[-]";
    }

    public static Color ConvertColor(int r, int g, int b)
    {
        // Channels are 0 to 255; e.g. (255, 128, 0) gives (1, 0.502, 0).
        return new Color(r == 0 ? 0f : r / 255f, g == 0 ? 0f : g / 255f, b == 0 ? 0f : b / 255f);
    }

    /// <summary>
    /// Each download callback uses up one retry. If the finished asset is not this path, it starts
    /// another load with the remaining count, and at 0 it logs an error and stops; the default of 5
    /// allows five loads at most.
    /// </summary>
    public static void SetTextureIcon(UITexture tex, string path, int repeatCount = 5)
    {
        if (repeatCount > 0)
        {
            tex.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, false, null,
            (assetName) =>
            {
                repeatCount -= 1;
                // Both the name and path are lowercased, so a path with capitals still matches
                // without using up its retries.
                if (!string.IsNullOrEmpty(assetName) && (assetName.ToLower() == path.ToLower()))
                {
                    tex.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null);
                }
                else
                {
                    SetTextureIcon(tex, path, repeatCount);
                    GameDebug.Log(" Repeat Load Texture " + path + "   Repeat Count" + repeatCount);
                }
            });
        }
        else
        {
            GameDebug.LogError(" Repeat Load Texture Not Find " + path + "   Repeat Count  " + repeatCount);
        }
    }

    public static bool TextIsNullEmpty(string content)
    {
        if (string.IsNullOrEmpty(content)) return true;
        // "0" and "-1" count as empty, along with null and "".
        if (content == "0" || content == "-1") return true;
        return false;
    }



}
