/*
 * Lists the titles from the title table for a role and lets one be chosen. InitRoleTitlePanel
 * rebuilds the rows, lays them out, then requests the player's title data from the server. The
 * reply handler finds rows by title ID and shows their holders. A successful set closes this panel
 * and forwards the new title ID to the object passed in at init. Server events are listened to
 * only while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleTitlePanel : ComponentBase
{
    public GameObject RoleTitleListParents;

    GameObject RoleOtherAttrbuteObj;
    List<GameObject> TitleList = new List<GameObject>();

    #region UIStart
    void Awake()
    {
        UnityEngine.GameObject TitleInfo = (UnityEngine.GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        UnityEngine.GameObject title = NGUITools.AddChild(this.gameObject, TitleInfo);
        CommonUITitleSmall PanelTitle = title.GetComponent<CommonUITitleSmall>();
        PanelTitle.Init("Title");
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.GetTitleInfo += S2CGetTitleInfo;
        Singleton<Game>.Instance.SetTitleSuccess += S2CSetTitleSuccess;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.GetTitleInfo -= S2CGetTitleInfo;
        Singleton<Game>.Instance.SetTitleSuccess -= S2CSetTitleSuccess;
    }

    void Start()
    {

    }

    void S2CSetTitleSuccess(int titleId)
    {
        // RoleOtherAttrbuteObj must have been set by InitRoleTitlePanel. DontRequireReceiver means
        // there is no error if nothing on it handles TitleChangeSuccess.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
        RoleOtherAttrbuteObj.SendMessage("TitleChangeSuccess", titleId, SendMessageOptions.DontRequireReceiver);
    }

    void InitGetTitle()
    {
        // Opens the loading indicator, then requests the title list from the server.
        LittleLoading.Open(10);
        GameSendMsg.C2SGetTitles();
    }

    void S2CGetTitleInfo(net_pb.S2CTitles titleInfo)
    {
        // Each server title is matched against each row by TitleId. A title with no row is passed
        // over, and if several rows share an ID, each of them is updated.
        foreach (var titleinfo in titleInfo.titles)
        {
            foreach (var item in TitleList)
            {
                int titleId = item.GetComponent<RoleTitlePanelList>().TitleId;
                if (titleinfo.title == titleId)
                {

                    item.GetComponent<RoleTitlePanelList>().InitTitleChange(titleinfo);
                }
            }
        }
    }

    public void InitRoleTitlePanel(GameObject attrbuteObj, int rTitleId, long userId, long roleId, string roleName)
    {
        RoleOtherAttrbuteObj = attrbuteObj;
        if (TitleList.Count > 0)   //清空
        {
            // The earlier row objects are removed from the parent, then a new list replaces the old one.
            foreach (GameObject oldRow in TitleList)
            {
                NGUITools.Destroy(oldRow);
            }
            TitleList = new List<GameObject>();
        }
        GameObject TitleObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleTitlePanelList");
        // Rows are read by index from 1 through the row count, and indexes with no row are
        // skipped.
        for (int i = 1; i <= ExlDataMgr.Title.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Title.GetRowByIndex(i);
            if (line != null)
            {
                GameObject TitleInfoList = NGUITools.AddChild(RoleTitleListParents, TitleObj);
                TitleList.Add(TitleInfoList);
                int titleId = (int)line.GetRowField(ExlField_Title.TitleID);
                RoleTitlePanelList
                    RoleTitlePanelListCs = TitleInfoList.GetComponent<RoleTitlePanelList>();
                RoleTitlePanelListCs.InitRoleTitlePanelList(titleId, rTitleId, userId, roleId, roleName);
            }
        }
        RoleTitleListParents.GetComponent<UITable>().Reposition();
        // The list's parent must carry a UIScrollView; resetting it returns the view to its start
        // after the rebuild.
        RoleTitleListParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        InitGetTitle();
    }

    #endregion UIEnd


}
