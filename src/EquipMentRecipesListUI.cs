/*
 * Shows one equipment type entry, with a name, an icon and an id, in the type list. Clicking it
 * opens the making panel for that type. Init stores the id and picks the icon. OnClick calls
 * EquipmentCombinItemUI, which looks up the type name from the making table by the same id.
 */
using UnityEngine;
using System;
public class EquipMentRecipesListUI : MonoBehaviour {
    public UILabel nameLabel;
    public UITexture Icon;//装备图标

    /// <summary>
    /// The equipment id, from 20001 to 20005, that selects both the icon and the making table row.
    /// </summary>
    public int Index;

  // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化装备制作的信息
    /// </summary>
    /// <param name="EquipMentRowsData"></param>
    /// <param name="i"></param>
    public void Init(ExlRow EquipMentRowsData, int i)
    {
        // The label comes from the equipment row, but GetEquipMentName reads the type name from
        // the making row with the same id.
        nameLabel.text = EquipMentRowsData.GetRowField(ExlField_EquipMent.EquipTypeName).ToString();
        Index = i;
        ShowIcon(i);
    }


    void ShowIcon(int i)
	{
        string ic = string.Empty;
        // Only ids 20001 to 20005 map to an icon. Any other id leaves ic empty.
        switch (i)
        {
            case 20001:	//武器
                ic = "Textures/CommonIcons/TJP-WQ";
                break;
            case 20002:	//首饰
                ic = "Textures/CommonIcons/TJP-YF";
                break;
            case 20003:	//衣服
                ic = "Textures/CommonIcons/TJP-TK";
                break;
            case 20004:	//靴子
                ic = "Textures/CommonIcons/TJP-XZ";
                break;
            case 20005:	//饰品，通灵玉
                ic = "Textures/CommonIcons/TJP-SP";
                break;
            default:
                break;
        }
        Icon.mainTexture = GameAssetCache.LoadTexture(ic);
	}


    /// <summary>
    /// 注册各项按钮事件
    /// </summary>
    void OnClick()
    {
        // NGUI sends OnClick to this object when it is clicked.
        EquipmentCombinItemUI();
    }

    /// <summary>
    /// 服饰打造的相关信息
    /// </summary>
    public void EquipmentCombinItemUI()
    {
		ComponentBase UI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/EquipMentUI/EquipMentMakingUI", 0);
        // Returns if the panel failed to open.
        if (UI == null) return;
        ((EquipMentMakingUI)UI).InitEquipMentMaking(GetEquipMentName(Index));

    }

    /// <summary>
    /// 返回对应的装备名字
    /// </summary>
    /// <param name = "Index">装备的ID</param>
    private string GetEquipMentName(int Index)
    {
        string EquipMentName = null;
        ExlRow row = ExlDataMgr.EquipmentMake.GetRowById(Index);
        // A missing making row returns an empty string. An id outside 20001 to 20005 that has a
        // row returns null, because no case assigns a name.
        if (row == null) return string.Empty;
        switch(Index)
        {
            case 20001:
                EquipMentName = row.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case 20002:
                EquipMentName = row.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case 20003:
                EquipMentName = row.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case 20004:
                EquipMentName = row.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case 20005:
                EquipMentName = row.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
        }
        return EquipMentName;



    }
}
