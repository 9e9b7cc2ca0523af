/*
 * Builds two views of the player's marches. WorldMarchTipsUI is a badge that shows how many
 * marches there are and opens the march list panel when clicked. WorldMarchsUI builds one
 * WorldMarchItemUI row per march into a UITable grid. Both read
 * Game.MyMarchListMgr.MyBattleMarchInfoList and refresh on S2CPlayerMarchChangeEvt, and the badge
 * also listens to S2CPlayerMarchInitEvt. The list is rebuilt whole on enable and patched one march
 * at a time on change events.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class WorldMarchTipsUI : MonoBehaviour {
    public UISprite MarchIcon;
    public UILabel NumLab;
    public GameObject IconKuang;
    public GameObject NumTips;

    void Start() {

    }

    void Update() {

    }

    void OnEnable() {
        UpdateTips();
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += OnMarcheChange;
        Singleton<Game>.Instance.S2CPlayerMarchInitEvt += OnMarchInit;
    }

    /// <summary>
    /// With no marches every part of the badge is hidden; otherwise the number shows the full list
    /// count.
    /// </summary>
    void UpdateTips() {
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0) {
            MarchIcon.gameObject.SetActive(false);
            NumLab.gameObject.SetActive(false);
            IconKuang.SetActive(false);
            NumTips.SetActive(false);
        }
        else {
            MarchIcon.gameObject.SetActive(true);
            NumLab.gameObject.SetActive(true);
            IconKuang.SetActive(true);
            NumTips.SetActive(true);
            NumLab.text = Game.MyMarchListMgr.MyBattleMarchInfoList.Count.ToString();
        }
    }

    void OnDisable() {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= OnMarcheChange;
        Singleton<Game>.Instance.S2CPlayerMarchInitEvt -= OnMarchInit;
    }

    void OnMarchInit() {
        UpdateTips();
    }

    void OnMarcheChange(PBMarchInfo info) {
        UpdateTips();
    }

    public void OnBtnClick() {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/WorldUI/WorldMarchsUI", 0);
    }
}

public class WorldMarchsUI : MonoBehaviour {
    public GameObject Grid;
    /// <summary>
    /// Rows are keyed by marchId so that change events can find the row of the march they describe.
    /// </summary>
    Dictionary<int, WorldMarchItemUI> list = new Dictionary<int, WorldMarchItemUI>();

    private bool hasInit = false;

    void Awake() {
        GameObject title = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        NGUITools.AddChild(this.gameObject, title).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1085));
        // Subscribed in Awake and removed in OnDestroy, so the list keeps receiving changes while
        // it is disabled.
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += OnMarcheChange;
    }

    void OnDestroy() {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= OnMarcheChange;
    }

    /// <summary>
    /// On the first enable OnEnable runs before Start; hasInit keeps that first pass from building
    /// the list twice.
    /// </summary>
    void OnEnable() {
        if (hasInit)
            Init();
    }
    void Start() {
        hasInit = true;
        Init();
    }

    public GameObject NoneMarchGO;
    private void CheckMarchList() {
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0) {
            NoneMarchGO.SetActive(true);
        }
        else {
            NoneMarchGO.SetActive(false);
        }
    }

    /// <summary>
    /// Throws away all rows and rebuilds them; marches in state 100 get no row.
    /// </summary>
    void Init() {
        NGUITools.ClearChildren(Grid.transform);
        list.Clear();

        GameObject combine = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldMarchItem");
        foreach (KeyValuePair<int, PBMarchInfo> item in Game.MyMarchListMgr.MyBattleMarchInfoList) {
            if (item.Value.state != 100) {
                WorldMarchItemUI marchItem = NGUITools.AddChild(Grid, combine).GetComponent<WorldMarchItemUI>();
                marchItem.Init(item.Value);
                list.Add(item.Value.marchId, marchItem);
            }
        }
        CheckMarchList();
        Grid.GetComponent<UITable>().RepositionLate();
        Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Only marches that already have a row are handled, so a march that is new since the last Init
    /// gets no row until the list is rebuilt. State 100 destroys the row.
    /// </summary>
    void OnMarcheChange(PBMarchInfo info) {
        foreach (KeyValuePair<int, WorldMarchItemUI> item in list) {
            if (info.marchId == item.Key) {
                if (info.state == 100) {
                    DestroyImmediate(list[item.Key].gameObject);
                    list.Remove(item.Key);
                }
                else {
                    list[item.Key].Init(info);
                }

                if (list.Count == 0) {
                    NoneMarchGO.SetActive(true);
                }
                else {
                    NoneMarchGO.SetActive(false);
                }

                Grid.GetComponent<UITable>().RepositionLate();
                Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
                // Leaving the loop right after the dictionary changes keeps the enumerator from
                // being advanced over a modified collection.
                break;
            }
        }
    }
}
