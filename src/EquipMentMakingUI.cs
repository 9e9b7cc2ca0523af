/*
 * Builds the list of craftable items for one equipment type name. Each matching making row gets a
 * list item, stacked vertically. InitEquipMentMaking adds a title, then scans ids 20001 to 20022.
 * An item is added only where both the making row and the equipment row exist and the type name
 * matches. It also leaves the static LineRow and EquipMentRow set to the last pair found.
 */
using UnityEngine;

public class EquipMentMakingUI : ComponentBase
{
    /// <summary>
    /// 装备信息放置相关
    /// </summary>
    public GameObject grid;
    private GameObject EquipMentMakingListUI;
    private UIScrollView sView;

    string EquipMentName;

    public static ExlRow LineRow;
    public static ExlRow EquipMentRow;

    GameObject obj;

    //调整位置参数
    static readonly float Height = -610f;


    /// <summary>
    /// 初始化装备制作信息
    /// </summary>
    public void InitEquipMentMaking(string EquipmnetName)
    {
        EquipMentName = EquipmnetName;

        #region Title
        GameObject title = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true, null);
        GameObject Title = NGUITools.AddChild(this.gameObject, title);
        Title.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3230), ExlField_StrategyId.GetUIToStrategyId("ForgeUI"), true);
        #endregion
        EquipMentMakingListUI = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentMakingItemListUI", false, true, true, null);
        int k = 0;
        for (int i = (int)smithyid.weaponsmithy; i < 20023; i++)
        {
            ExlRow Line = ExlDataMgr.EquipmentMake.GetRowById(i);
            ExlRow EquipMent = ExlDataMgr.Equipment.GetRowById(i);

            if (Line != null && EquipMent != null)
            {
                // These are overwritten for every id that has both rows, matching or not. After
                // the loop they hold the last such pair.
                LineRow = Line;
                EquipMentRow = EquipMent;
                if (EquipMentName == Line.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString())
                {
                    obj = NGUITools.AddChild(grid, EquipMentMakingListUI);
                    obj.transform.localPosition = new Vector3(0, LocalPostion(k), 0);
                    // k counts only the items added, so the items stay contiguous when
                    // non-matching ids are skipped.
                    k++;
                    EquipMentMakingListUI Equipment = obj.GetComponent<EquipMentMakingListUI>();
                    Equipment.Init(Line, EquipMent, i);
                }
            }
           
        }
        Game.C2CGuide();
    }

    //  0 -1200 -2400 -3600  -4800
    float LocalPostion(int index)
    {
        float Position = 0;
        if(index == 0)
        {
            Position = 0;
            return Position;
        }
        // For example, index 2 gives 2 × -610 = -1220. Index 0 takes the early return, which gives
        // the same 0.
        Position = index*Height;
        return Position;
    }
}
