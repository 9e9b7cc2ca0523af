/*
 * Sets its small title from text 125 in Awake. Each ClickRankN handler opens the permissions panel
 * and fills it for rank N, from 1 to 5.
 */
using UnityEngine;

public class AllianceViewRank : MonoBehaviour
{
    private AllianceViewPermissions permission;
	void Awake () {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(125));
	}
    void Start()
    {
    }
   void CreatPermissionObj()
    {
        // The opened panel is cast to AllianceViewPermissions and kept in permission, so the click
        // handler can fill it for its rank straight afterwards.
        ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceViewPermissions"); 
        if (panel == null)
        {
            return;
        }
        permission = (AllianceViewPermissions)panel;

    }
    void ClickRank1()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(1);
    }
    void ClickRank2()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(2);
    }
    void ClickRank3()
    {
        CreatPermissionObj();

        permission.InitAViewPermissions(3);
    }
    void ClickRank4()
    {
        CreatPermissionObj();

        permission.InitAViewPermissions(4);
    }
    void ClickRank5()
    {
        CreatPermissionObj();

        permission.InitAViewPermissions(5);
    }
}
