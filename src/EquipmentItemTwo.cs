/*
 * Fills one equipment cell in a drop-down list from the ExlField_CVEquipment tables and greys it
 * when IsHave is false. A click asks the shared DropDownPanel to show that item with
 * ButtonMakeState.Obtain. InitDropItem must run before the first click because it stores the panel
 * and the item ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentItemTwo : MonoBehaviour
{
	public UISprite DropDownRefer;
	[HideInInspector]
	public DropDownPanel DropDownPanel;
	[HideInInspector]
	public int ItemId;
	public UITexture Icon;
    string IconStr;
	public UILabel LevelLab;
    public UILabel PlusLab;
	[HideInInspector]
	public int Level;
	public UISprite Quality;
	public UISprite QualityGround;
	public GameObject DressSpr;
	UITable InfoListTable;
	UISprite DropDownPanelSpr;
	[HideInInspector]
	UIRadioButton RadioButton;
	public bool IsHave;
	/// <summary>
	/// Left empty here; nothing in this class reads or adds to it.
	/// </summary>
	public List<int> isHaveItem = new List<int>();

	#region main
	public void InitDropItem(int id, bool isHave, DropDownPanel dropdown, int num)
	{
		IsHave = isHave;
        DropDownPanel = dropdown;
		ItemId = id;
		if (isHave) {
            // The numbers are concatenated as text, so num 7 gives "EquipmentItemTwo17" for a held
            // item and "EquipmentItemTwo27" for one not held.
            gameObject.name = "EquipmentItemTwo" + 1 + num;
		} else {
            gameObject.name = "EquipmentItemTwo" + 2 + num;
		}
        IconStr = ExlField_CVEquipment.GetIconById(ItemId);
        // Registers DownLoadAssetCallback so the icon is loaded again once the asset arrives.
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);
        string tempPlusnum = ExlField_CVEquipment.GetNewStrengthenById(ItemId);
        // A strengthen value of "0" hides the plus label; any other string is shown.
        if (tempPlusnum == "0")
        {
            PlusLab.gameObject.SetActive(false);
        }
        else
        {
            PlusLab.gameObject.SetActive(true);
            PlusLab.text = tempPlusnum;
        }
		DropDownPanelSpr = DropDownPanel.GetComponent<UISprite>();
        Easyui();
	}

    void DownLoadAssetCallback(string assetName)
    {
        // Names are compared after ToLower; downloads of other assets leave the icon alone.
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    public void ShowQualgroundSpr(int qualityId)
    {
        // Same palette as the one in EquipmentItem: qualities 1 to 6 each tint the background, and
        // any other value keeps the current colour.
        switch (qualityId)
        {
            case 1:
                QualityGround.color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
                break;
            case 2:
                QualityGround.color = new Color(155f / 255, 255f / 255, 124f / 255);
                break;
            case 3:
                QualityGround.color = new Color(123f / 255, 207f / 255, 255f / 255);
                break;
            case 4:
                QualityGround.color = new Color(255f / 255, 122f / 255, 228f / 255);
                break;
            case 5:
                QualityGround.color = new Color(255f / 255, 231f / 255, 69f / 255);
                break;
            case 6:
                QualityGround.color = new Color(255f / 255, 84f / 255, 84f / 255);
                break;
        }
    }
	#endregion

	void Awake ()
	{
		// Fetched in Awake, so SetRadioButton works from the moment the object is created.
		RadioButton = GetComponent<UIRadioButton>();
		RadioButton.Startstate = false;
	}

	public void SetRadioButton(bool state)
	{
        // Does nothing when the object has no UIRadioButton.
        if (RadioButton != null)
        {
            RadioButton.Set(state);
        }
	}

	void OnClick()
	{
		// Passes IsHave so the panel can tell held and missing items apart.
		DropDownPanel.InItOnDropPan(ItemId, IsHave, ButtonMakeState.Obtain);
	}

    public void Easyui()
    {
        // A missing item gets the grey tint and quality-1 visuals; a held item gets white and the
        // quality from the table.
        if (!IsHave)
        {
            Icon.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            LevelLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            PlusLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            Quality.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            QualityGround.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(1);
            ShowQualgroundSpr(1);
        }
        else
        {
            Icon.color = new Color(1, 1, 1);
            LevelLab.color = new Color(1, 1, 1);
            PlusLab.color = new Color(1, 1, 1);
            Quality.color = new Color(1, 1, 1);
            QualityGround.color = new Color(1, 1, 1);
            Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
            ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));
        }
    }
}
