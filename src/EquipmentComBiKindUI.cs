/*
 * Builds the equipment type list, one entry per smithy id from 20001 to 20005 that has an
 * equipment row. Start adds the title and loads the entry prefab, then calls InitEquipmentKind.
 * That method adds each entry to the grid, wires it to the scroll view and initialises it with its
 * row and id.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentComBiKindUI : MonoBehaviour 
{
    public GameObject grid;
    private GameObject equipmentRecipesList;
    private UIScrollView sView;

     private List<GameObject> childrenList = new List<GameObject>();

	// Use this for initialization
	void Start () 
    {
        #region Title
        GameObject title = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true, null);
        GameObject Title = NGUITools.AddChild(this.gameObject, title);
        Title.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3229), ExlField_StrategyId.GetUIToStrategyId("ForgeUI"), true);
        #endregion
        
        equipmentRecipesList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentRecipesListUI", false, true, true, null);
        // The scroll view is repositioned here before any entries exist, and again after they are
        // added.
        grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        InitEquipmentKind();

	}
	
	// Update is called once per frame
	void Update () 
    {
       
	}


	private void InitEquipmentKind()
	{
		// The bound is inclusive of decorationsmithy, so ids 20001 to 20005 are covered.
		for (int i = (int)smithyid.weaponsmithy; i < (int)smithyid.decorationsmithy + 1; i++)
		{
			ExlRow row = ExlDataMgr.Equipment.GetRowById(i);
			if (row != null)
			{
				//装备种类
				GameObject obj = NGUITools.AddChild(grid, equipmentRecipesList);
				// The {0:d3} format only pads below three digits, so the ids print unchanged. The
				// first entry is named "EquipmentList20001" and later ones get a "Z" prefix, such
				// as "ZEquipmentList20002".
				if(i > (int)smithyid.weaponsmithy)
				{
					obj.name = "ZEquipmentList" + string.Format("{0:d3}",i );
				}
				else
				{
					obj.name = "EquipmentList" + string.Format("{0:d3}", i);
				}
				
				childrenList.Add(obj);
				#region Scroll
				UIDragScrollView dragView = obj.GetComponent<UIDragScrollView>();
				sView = grid.transform.parent.gameObject.GetComponent<UIScrollView>();
				// Links each entry to the parent scroll view, so that dragging on an entry scrolls
				// the list.
				dragView.scrollView = sView;
				#endregion

				EquipMentRecipesListUI equipmentRecipeList = obj.GetComponent<EquipMentRecipesListUI>();
				// The id is passed on so the entry can choose its icon and later open the making
				// panel for it.
				equipmentRecipeList.Init(row, i);
			}
		}
        grid.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
        Game.C2CGuide();
	}


    /// <summary>
    /// 装备更多介绍
    /// </summary>
    public void ClickMoreInformation()
    {
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(3218),ExlDataMgr.GetText(3215));
    }
}
