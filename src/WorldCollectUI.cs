/*
 * Lists world-map bookmarks, filtered by a row of radio buttons. OnEnable subscribes SetItems to
 * the bookmark event. It then asks the server for the list if the manager is not initialised, or
 * shows filter 0 at once from the cached list. SetItems hides every row, then reuses pooled rows
 * for each matching bookmark and stacks them downward. It shows the empty label when nothing
 * matched. The subscription is removed in OnDisable, so closed panels stop reacting.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;
public class WorldCollectUI : ComponentBase
{
    public UIScrollView ScrollView;
    public GameObject Grid;
    public UILabel None;
    public UIRadioButton[] RadionBtn;
    /// <summary>
    /// Index of the selected radio button, compared directly with each bookmark's type value.
    /// </summary>
    int type;

    GameObject prefab;
    List<WorldCollectItemUI> totalItem = new List<WorldCollectItemUI>();

    void OnEnable()
    {
        Singleton<Game>.Instance.BookMarkInfoEvt += SetItems;
        if (!Game.BookMarkMgr.hasInit)
        {
            GameSendMsg.C2SBookMarkInfo();
        }
        else
        {
            OnRadioBtnClick(0);
        }
        
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.BookMarkInfoEvt -= SetItems;
    }

    void Start()
    {
    }

    void SetItems(List<S2CBookMarkInfo> bookMarkInfoList)
    {
        SetRadioBtn();
        // Every grid child is hidden first, so rows left over from a longer earlier list vanish.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        int itemIndex = 0;
        foreach (S2CBookMarkInfo item in bookMarkInfoList)
        {
            if (item.type == type || type == (int)BookMarkType.AllType)
            {
                WorldCollectItemUI collectObj = GetFreeItemList();
                collectObj.gameObject.name = item.time.ToString();
                // Rows are spaced 95 units apart by match order; the third match, with itemIndex
                // 2, sits at y -190.
                collectObj.gameObject.transform.localPosition = new Vector3(0, -95 * itemIndex, 0);
                itemIndex++;
                collectObj.Init(item);
            }
        }
        if (itemIndex > 0)
        {
            None.gameObject.SetActive(false);
        }
        else
        {
            None.gameObject.SetActive(true);
        }
        ScrollView.RepositionLate();
        Grid.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// The prefab is loaded on first use. The first inactive pooled row is returned, already
    /// re-activated; a new child is created only when none is free. Null entries, such as destroyed
    /// rows, are skipped.
    /// </summary>
    WorldCollectItemUI GetFreeItemList()
    {
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldCollectItemUI") as GameObject;
        }
        for (int i = 0; i < totalItem.Count; i++)
        {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf)
            {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject obj = NGUITools.AddChild(Grid, prefab);
        WorldCollectItemUI collectObj = obj.GetComponent<WorldCollectItemUI>();
        totalItem.Add(collectObj);
        return collectObj;

    }

    void SetRadioBtn()
    {
        for (int i = 0; i < RadionBtn.Length; i++)
        {
            if (i == type)
            {
                RadionBtn[i].Set(true);
                // The selected button gets style 0 and every other button gets style 1; button
                // index i is matched against type.
                Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[i].gameObject);
            }
            else
            {
                RadionBtn[i].Set(false);
                Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[i].gameObject);
            }
        }
    }

    void OnRadioBtnClick(int id)
    {
        type = id;
        SetItems(Game.BookMarkMgr.bookMarkInfoList);
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
