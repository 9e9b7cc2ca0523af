/*
 * Builds a boosts panel. On Awake it adds a small title header. On Start it fills BoostsParents
 * with one RoleAttrbuteList row for each visible RoleBoosts table row, then re-lays out the table.
 * Rows are numbered from 1 in display order, and that number drives both their names and their
 * alternating backgrounds.
 */
using UnityEngine;
using LitJson;


public class RoleAttrbuteBoosts : MonoBehaviour
{
    public GameObject BoostsParents;

    void Awake()
    {
        GameObject BoostsTitle = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true);
        GameObject BoostsTitleGO = NGUITools.AddChild(this.gameObject, BoostsTitle);
        CommonUITitleSmall commonTitle = BoostsTitleGO.GetComponent<CommonUITitleSmall>();
        commonTitle.Init(ExlDataMgr.GetText(1556), 0, false);
    }

    // Use this for initialization
    void Start()
    {
        this.InitRoleAttrbuteBoosts();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitRoleAttrbuteBoosts()
    {
        GameObject BoostsChild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList", false, true);
        int count = 1;

        // The loop runs to GetRowCount inclusive. Rows that GetRowByIndex returns as null are
        // skipped, and only rows whose If_Show is 1 are shown.
        for (int i = 0; i <= ExlDataMgr.RoleBoosts.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)(line.GetRowField(ExlField_RoleBoosts.If_Show)) == 1)
                {
                    int rowType = (int)(line.GetRowField(ExlField_RoleBoosts.BoostType));
                    GameObject rolePlayerObj = NGUITools.AddChild(BoostsParents, BoostsChild);
                    // The name joins the boost type and a two-digit counter, e.g. type 3 and count
                    // 5 give Boosts305.
                    rolePlayerObj.name = "Boosts" + rowType.ToString() + string.Format("{0:d2}", count);

                    UIDragScrollView dragView = rolePlayerObj.GetComponent<UIDragScrollView>();
                    dragView.scrollView = BoostsParents.transform.parent.gameObject.GetComponent<UIScrollView>();

                    RoleAttrbuteList playerAttrbute = rolePlayerObj.GetComponent<RoleAttrbuteList>();

                    playerAttrbute.InitRoleAttrbuteList(line, count, 2);
                    count = count + 1;
                }
            }

        }


        // Reposition runs once after all rows are added, so the UITable lays them out together.
        BoostsParents.gameObject.GetComponent<UITable>().Reposition();
    }






}
