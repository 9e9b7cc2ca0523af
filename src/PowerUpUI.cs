/*
 * Lists every PowerUp table row as a pooled PowerUpItemUI and handles the jump buttons those rows
 * send to it. Start builds the list and registers OnClickClose with the Android back button
 * manager. Most click handlers leave the world view if needed, wait in Guide until isInWorld is
 * false, then point at a building and close the panel. Closing destroys this GameObject
 * immediately and pops the back-button entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpUI : ComponentBase
{

    public UIScrollView ScrollView;

    public UIGrid Table;

    private GameObject _ItemPrefab;
    private List<PowerUpItemUI> _ItemList;

    void Start()
    {
        InitList();
    }

    void Update()
    {

    }


    void InitList()
    {
        int rowCount = ExlDataMgr.PowerUp.GetRowCount();
        ExlRow line = null;
        // Rows that come back null are skipped, so the cell count can be lower than GetRowCount.
        for (int i = 0; i < rowCount; i++)
        {
            line = ExlDataMgr.PowerUp.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }

            PowerUpItemUI item = GetFreeItem();
            item.Init(line);
            // Each cell's drag is tied to ScrollView, so dragging a cell scrolls the list.
            item.GetComponent<UIDragScrollView>().scrollView = ScrollView;
        }
        ScrollView.ResetPosition();
        // The flag asks UIGrid to lay out the cells on its next update rather than at once.
        Table.repositionNow = true;

        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(this, OnClickClose);
        }
    }

    PowerUpItemUI GetFreeItem()
    {
        // Reuses the first inactive cell; otherwise the prefab is loaded once and cached,
        // instantiated under Table, and its button message aimed at this panel so the row's chosen
        // function name reaches these handlers.
        if (_ItemList != null)
        {
            for (int i = 0; i < _ItemList.Count; i++)
            {
                if (_ItemList[i].gameObject.activeSelf)
                {
                    continue;
                }
                return _ItemList[i];
            }
        }
        if (_ItemPrefab == null)
        {
            _ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpItemUI") as GameObject;
        }
        GameObject itemObj = NGUITools.AddChild(Table.gameObject, _ItemPrefab);
        itemObj.GetComponent<UIButtonMessage>().target = this.gameObject;
        PowerUpItemUI item = itemObj.GetComponent<PowerUpItemUI>();
        if (_ItemList == null)
        {
            _ItemList = new List<PowerUpItemUI>();
        }
        _ItemList.Add(item);
        return item;
    }

    public void OnClickClose()
    {
        // The object is deactivated before DestroyImmediate, and the back-button entry is popped
        // afterwards.
        this.gameObject.SetActive(false);
        UnityEngine.Object.DestroyImmediate(this.gameObject);

        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }

    }
    public void clickTechnologyBtn() {
        // Each jump handler does nothing outside the city scene.
        if (!Game.Instance.IsCityScene)
        {
            return;
        }
        toCity();

        toCity();
        StartCoroutine(Guide(6));
    }
    public void clickShipBtn() {
        if (!Game.Instance.IsCityScene)
        {
            return;
        }
        toCity();

        toCity();
        if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BBSHIP).Count == 0)
        {
            StartCoroutine(Guide(31));
        }
        else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_CCSHIP).Count == 0)
        {
            StartCoroutine(Guide(32));
        }
        else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_DDSHIP).Count == 0)
        {
            StartCoroutine(Guide(33));
        }
        else
        {
            StartCoroutine(Guide(31));
        }
    }
    public void clickCarrierBtn() {
        if (!Game.Instance.IsCityScene)
        {
            return;
        }
        // Carrier does not go through Guide: it only closes all panels and this window, calling
        // MoveCloud first when not in the world view.
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
            WorldUIMain.Instance.MoveCloud();
            WorldUIMain.Instance.CloseAllUIPanel();
            OnClickClose();
        }
        else {

            WorldUIMain.Instance.CloseAllUIPanel();
            OnClickClose();

        }
       
    }
    public void clickPlaneBtn() {
        if (!Game.Instance.IsCityScene)
        {
            return;
        }
        toCity();

        toCity();
        StartCoroutine(Guide(9));
    }

    /// <summary>
    /// In the world view it calls MoveCloud; otherwise it closes all UI panels.
    /// </summary>
    public void toCity() {
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
          

        }
        else
        {
            WorldUIMain.Instance.CloseAllUIPanel();

        }
    }
    IEnumerator Guide(int id){
        // Yields one frame at a time while isInWorld stays true, then guides to the building and
        // closes this panel.
        while (WorldUIMain.Instance.isInWorld)
        {

            yield return 0;
        }

        findTarget(id);
        OnClickClose();

        yield return null;
    
    }
    void findTarget(int bulidingID) {
        AjustQuest.Instance.CloseQuestFinger();
        AjustQuest.Instance.HideThisFinger(0);
        AjustQuest.Instance.GotoBuilding(bulidingID);



    }

}
