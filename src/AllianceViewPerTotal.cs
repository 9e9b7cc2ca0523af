//权限总界面
using UnityEngine;

public class AllianceViewPerTotal : ComponentBase
{
    public GameObject GridParent;
    public GameObject Rank5Parent;
    public GameObject Rank4Parent;
    public GameObject Rank3Parent;
    public GameObject Rank2Parent;
    public GameObject Rank1Parent;
    public UISprite Rank5Arrow;
    public UISprite Rank4Arrow;
    public UISprite Rank3Arrow;
    public UISprite Rank2Arrow;
    public UISprite Rank1Arrow;
    public UIPlayTween uiPlayTween5;
    public UIPlayTween uiPlayTween4;
    public UIPlayTween uiPlayTween3;
    public UIPlayTween uiPlayTween2;
    public UIPlayTween uiPlayTween1;

    AllianceViewPermissions ViewPer;
    GameObject PermissionsListPrefab;

    bool isOnClick1 = false;
    bool isOnClick2 = false;
    bool isOnClick3 = false;
    bool isOnClick4 = false;
    bool isOnClick5 = false;

    void Awake()
    {
        // The list-item prefab is loaded once here and reused for every entry in every rank
        // section, so InitViewPer needs Awake to have run first.
        PermissionsListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceViewPermissionsList", false, true) as GameObject;

    }
    //创建权限界面
    public void InitViewPer()
    {
        // Builds the five rank sections from rank 5 down to 1, each into its own parent. The outer
        // table is repositioned only after every inner table has been filled and repositioned, so
        // it lays out using their final sizes.
        for (int i = 0; i < 5; ++i)
        {
            if (i == 0)
            {
                SetRankPermissions(5, Rank5Parent);
            }
            else if (i == 1)
            {
                SetRankPermissions(4, Rank4Parent);
            }
            else if (i == 2)
            {
                SetRankPermissions(3, Rank3Parent);
            }
            else if (i == 3)
            {
                SetRankPermissions(2, Rank2Parent);
            }
            else if (i == 4)
            {
                SetRankPermissions(1, Rank1Parent);
            }
        }
        GridParent.GetComponent<UITable>().Reposition();
    }

    //每个职位创建
    private void SetRankPermissions(int rank, GameObject parent)
    {
        // j counts only the rows actually shown, so item names and the alternating background
        // follow display order rather than table index.
        int j = 0;
        //清空子物体
        NGUITools.ClearChildren(parent.transform, false);
        // Indices run up to and including GetRowCount, and null rows are skipped. Only rows whose
        // show_1 field parses to 1 produce an entry.
        for (int i = 0; i <= ExlDataMgr.AllianceLimit.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AllianceLimit.GetRowByIndex(i);
            if (row != null)
            {
                int isCanDel = int.Parse(row.GetRowField(ExlField_AllianceLimit.show_1).ToString());
                if (isCanDel == 1)
                {
                    int AllianceLimit = (int)row.GetRowField(ExlField_AllianceLimit.Limits);
                    GameObject permessionsList = NGUITools.AddChild(parent, PermissionsListPrefab);
                    // The counter is zero-padded to two digits, so j = 3 gives persion103, and
                    // names compare in creation order for up to 100 entries.
                    permessionsList.name = "persion1" + string.Format("{0:d2}", j);
                    // Whether this rank holds the permission is looked up by the row's Limits
                    // value, not by its index. A result of 0 shows the item as not granted.
                    int limintLevel = ExlField_AllianceLimit.GetAllianceLimitRank(AllianceLimit, rank);
                    AllianceViewPermissionsList viewRankList = permessionsList.GetComponent<AllianceViewPermissionsList>();
                    viewRankList.InitViewPermissions(row, limintLevel, j);
                    ++j;
                }
            }
        }
        // Repositioning after all children are added lays the entries out in one pass. Without it,
        // new children stay where AddChild placed them.
        parent.GetComponent<UITable>().Reposition();
    }

    #region//总权限界面不同职务选择按钮
    /// <summary>
    /// Each OnClickPlayTweenN toggles its isOnClickN flag. The first click turns that rank's arrow
    /// from 0 to -90 degrees on Z over 0.2 seconds, the next click turns it back, and every click
    /// plays that section's UIPlayTween.
    /// </summary>
    void OnClickPlayTween5()
    {
        if (!isOnClick5)
        {
            isOnClick5 = true;
            // Begin starts from identity, then from and to are overwritten, so the tween runs
            // between the explicit angles set below.
            TweenRotation tr = TweenRotation.Begin(Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 0f, -90f);
            uiPlayTween5.Play(true);
        }
        else
        {
            isOnClick5 = false;
            TweenRotation tr = TweenRotation.Begin(Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, -90f);
            tr.to = new Vector3(0f, 0f, 0f);
            uiPlayTween5.Play(true);
        }
    }
    void OnClickPlayTween4()
    {
        if (!isOnClick4)
        {
            isOnClick4 = true;
            TweenRotation tr = TweenRotation.Begin(Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 0f, -90f);
            uiPlayTween4.Play(true);
        }
        else
        {
            isOnClick4 = false;
            TweenRotation tr = TweenRotation.Begin(Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, -90f);
            tr.to = new Vector3(0f, 0f, 0f);
            uiPlayTween4.Play(true);
        }
    }
    void OnClickPlayTween3()
    {
        if (!isOnClick3)
        {
            isOnClick3 = true;
            TweenRotation tr = TweenRotation.Begin(Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 0f, -90f);
            uiPlayTween3.Play(true);
        }
        else
        {
            isOnClick3 = false;
            TweenRotation tr = TweenRotation.Begin(Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, -90f);
            tr.to = new Vector3(0f, 0f, 0f);
            uiPlayTween3.Play(true);
        }
    }
    void OnClickPlayTween2()
    {
        if (!isOnClick2)
        {
            isOnClick2 = true;
            TweenRotation tr = TweenRotation.Begin(Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 0f, -90f);
            uiPlayTween2.Play(true);
        }
        else
        {
            isOnClick2 = false;
            TweenRotation tr = TweenRotation.Begin(Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, -90f);
            tr.to = new Vector3(0f, 0f, 0f);
            uiPlayTween2.Play(true);
        }
    }
    void OnClickPlayTween1()
    {
        if (!isOnClick1)
        {
            isOnClick1 = true;
            TweenRotation tr = TweenRotation.Begin(Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 0f, -90f);
            uiPlayTween1.Play(true);
        }
        else
        {
            isOnClick1 = false;
            TweenRotation tr = TweenRotation.Begin(Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
            tr.from = new Vector3(0f, 0f, -90f);
            tr.to = new Vector3(0f, 0f, 0f);
            uiPlayTween1.Play(false);
        }
    }

    /// <summary>
    /// 控件的刷新，位置重排
    /// </summary>
    public void PlayTweenFinish() 
    {
        // After a section expands or collapses, the table is laid out again. The parent scroll
        // view is then reset so its content sits within the new bounds.
        GridParent.GetComponent<UITable>().Reposition();
        GridParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    } 
        #endregion
}
