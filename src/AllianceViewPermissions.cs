//权限界面
using UnityEngine;

public class AllianceViewPermissions : ComponentBase
{
    public UILabel TishiKuangLab;
    public UITexture RankIcon;
    public GameObject ViewPermissParents;
    GameObject PermissionsListPrefab;

    void Awake()
    {
        PermissionsListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceViewPermissionsList", false, true) as GameObject;
    }
    void Start()
    {
    }

    //创建每个职位的权限
    public void InitAViewPermissions(int rank)
    {
        // The header text id is 146 minus the rank, so rank 1 uses 145 and rank 5 uses 141. Any
        // other rank leaves the label as it was.
        switch (rank)
        {
            case 1:
                TishiKuangLab.text = ExlDataMgr.GetText(145);
                break;
            case 2:
                TishiKuangLab.text = ExlDataMgr.GetText(144);
                break;
            case 3:
                TishiKuangLab.text = ExlDataMgr.GetText(143);
                break;
            case 4:
                TishiKuangLab.text = ExlDataMgr.GetText(142);
                break;
            case 5:
                TishiKuangLab.text = ExlDataMgr.GetText(141);
                break;
        }
        // Unlike the total view, every non-null row is listed here. The permission id checked is
        // the loop index plus one, so index 0 checks id 1.
        for (int i = 0; i <= ExlDataMgr.AllianceLimit.GetRowCount(); ++i)
        {
            ExlRow row = ExlDataMgr.AllianceLimit.GetRowByIndex(i);
            if (row != null)
            {
                GameObject permessionsList = NGUITools.AddChild(ViewPermissParents, PermissionsListPrefab);
                // Each item is pointed at the scroll view on its parent's parent, so dragging an
                // item scrolls the whole list.
                UIDragScrollView drag= permessionsList.GetComponent<UIDragScrollView>();
                drag.scrollView = ViewPermissParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                int limintLevel = ExlField_AllianceLimit.GetAllianceLimitRank(i + 1, rank);
                AllianceViewPermissionsList viewRankList = permessionsList.GetComponent<AllianceViewPermissionsList>();
                // index keeps its default of 0, so every item here gets the same transparent
                // background.
                viewRankList.InitViewPermissions(row, limintLevel);
            }
        }
    }
}
