/*
 * Lists the game servers and shows the player's current one. Start sends the server list request
 * behind a 20 s loading overlay. GetServerSuccess closes the overlay, sorts the servers, finds the
 * server of the logged-in role to label the current server, and tells the wrap helper how many
 * rows there are. The helper then renders each visible row through UpdateItem, which binds it to
 * infoList by index.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class SwitchServerPanel : ComponentBase {
    public UILabel CurServerNameLab = null;
    public GameObject ListParemt = null;
    private UIWrapContent wrapContent = null;
    private UIWrapContentHelper WrapContentHelper = null;
    /// <summary>
    /// Set in Awake and never cleared in the code shown.
    /// </summary>
    private static SwitchServerPanel _instance = null;
    public static SwitchServerPanel Instance { get { return _instance; } }

    List<PBServerInfo> infoList;
    List<PBUserRole> roleList;
    private GameObject serverListPrefab;

    void OnEnable() {
        Game.Instance.OnS2CGetServerEvent += GetServerSuccess;
    }

    void OnDisable() {
        Game.Instance.OnS2CGetServerEvent -= GetServerSuccess;
    }

    void Awake() {
        _instance = this;
        ListParemt.SetActive(false);
        if (wrapContent == null) { wrapContent = ListParemt.GetComponent<UIWrapContent>(); }
        // The helper recycles row objects. OnRenderEvent fires with a row object and the index it
        // now shows.
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }
    void UpdateItem(GameObject obj, int realIndex) {
        // Mathf.Abs maps a negative realIndex, for example -3, to row 3.
        int rowIndex = Mathf.Abs(realIndex);
        SetRankList2(obj, rowIndex);
    }
    void Start() {
        GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000166), 0, false);
        serverListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/SwitchServer/SwitchServerList", false, true);
        LittleLoading.Open(20f);
        GameSendMsg.C2S_GETSERVERLIST();
    }

    public override void InitUI(params object[] paramsList) { }

    void GetServerSuccess(S2CServerList list) {
        LittleLoading.Close();
        ListParemt.SetActive(true);

        // The overlay is closed and the list is shown even for a null reply, which then leaves the
        // rows unchanged.
        if (list == null) return;


        infoList = list.servers;
        roleList = list.roles;

        // The list is sorted before roles are matched, so row indices refer to the sorted order.
        infoList.Sort(ListSort);


        if (roleList != null) {
            for (int i = 0; i < roleList.Count; i++) {
                GameDebug.Log("  SwitchServerPanel GetServerSuccess roleList:"+ roleList.Count);
                // Only the role matching the logged-in role_id is used, and that role's server_id
                // is looked up in infoList to find its name.
                if (Game.Instance.ClientRoleInfo.role_id == roleList[i].role_id) {
                    if (infoList != null) {
                        GameDebug.Log("  SwitchServerPanel GetServerSuccess infoList:" + infoList.Count);
                        for (int j = 0; j < infoList.Count; j++)
                        {
                            GameDebug.Log("  SwitchServerPanel GetServerSuccess roleList[i].server_id :" + roleList[i].server_id + ",, infoList[j].server_id ：" + infoList[j].server_id);
                            if (roleList[i].server_id == infoList[j].server_id) {
                                SetCurServerName(infoList[j].server_name);
                                break;
                            }
                        }
                    }
                    // Stops after the first matching role, whether or not its server was found in
                    // the list.
                    break;
                }
            }
        }
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(infoList.Count, 2f, 3f, false, false);
    }
    /// <summary>
    /// Recommended servers come first (higher is_recommend), then higher server_id. Example: ids 5,
    /// 9 and 7 with equal flags sort as 9, 7, 5.
    /// </summary>
    int ListSort(PBServerInfo a, PBServerInfo b) {
        if (a.is_recommend > b.is_recommend)
            return -1;
        if (a.is_recommend < b.is_recommend)
            return 1;
        if (a.server_id > b.server_id)
            return -1;
        return 1;
    }

    private void SetRankList2(GameObject go, int index) {
        // Indices at or past the end are ignored, which covers recycled rows that lie beyond a
        // shorter list.
        if (infoList != null && infoList.Count <= index) { return; }
        SwitchServerList resultCell = go.GetComponent<SwitchServerList>();
        resultCell.Init(infoList[index], roleList);
    }
    public void SetCurServerName(string name) {
        if (CurServerNameLab != null) {
            CurServerNameLab.text = name;
        }
    }
}
