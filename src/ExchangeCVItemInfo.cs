/*
 * Shows one exchangeable CV entry. The exchange row's item ID leads to an Item row whose Arg1 is
 * the CVData id. That CVData row supplies the body resource and a quality value that sets the star
 * count. Stars come from a grow-only pool under the grid. The body picture is handed to a
 * CreateModelHelper that is created once per entry. Clicking passes the item ID to the resupply
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeCVItemInfo : MonoBehaviour
{
    public UILabel CvName;
    public UITexture CvTexture;
    int ItemID;
    int CvID;
    string CvIconPath;
    public GameObject Star;
    public UIGrid CVStarGrid;
    private List<GameObject> AtrList = new List<GameObject>();
    private CreateModelHelper _modelHelper;

    public void InitCV(ExlRow row)
    {
        // With a null row, ItemID, and through it CvID, keep their previous values.
        if (row != null)
        {
            ItemID = (int)row.GetRowField(ExlField_ExchangeConfig.ItemID);
        }
        ExlRow ItemInfo = ExlDataMgr.Item.GetRowById(ItemID);
        if (ItemInfo != null)
        {
            CvID = (int)ItemInfo.GetRowField(ExlField_Item.Arg1);
            this.CvName.text = ExlDataMgr.GetTranslation(ItemInfo.GetRowField(ExlField_Item.ItemName).ToString());
        }
        // If CVData has no row for the id, the star layout is left as it was and the previous
        // CvIconPath is used.
        ExlRow CvInfo = ExlDataMgr.CVData.GetRowById(CvID);
        if (CvInfo != null)
        {
            CvIconPath = CvInfo.GetRowField(ExlField_CVData.BodyRes).ToString();
            int ability = (int)CvInfo.GetRowField(ExlField_CVData.CVQuality);
            // All pooled stars are hidden first, and each star is activated right after it is
            // fetched; otherwise GetAirStarItem would return the same inactive star every time.
            // For example, quality 4 with two pooled stars reuses both and creates two more.
            for (int i = 0; i < AtrList.Count; i++)
            {
                AtrList[i].SetActive(false);
            }
            for (int i = 0; i < ability; i++)
            {
                GameObject ability_star = GetAirStarItem();
                ability_star.SetActive(true);
            }
            CVStarGrid.Reposition();
        }
        SetCVIcon(CvTexture, CvIconPath, this.CvName);
    }

    private void SetCVIcon(UITexture texture, string strResId, UIWidget widget)
    {
        // The helper is created once as a child of CvTexture and reused on later InitCV calls, so
        // each call refreshes the picture instead of adding another helper.
        if (_modelHelper == null)
        {
            var prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true, null) as GameObject;
            var helper = NGUITools.AddChild(CvTexture.gameObject, prefab);
            _modelHelper = helper.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(CvTexture, CvIconPath, CvName);
    }

    /// <summary>
    /// Returns the first existing inactive star in AtrList. Otherwise it instantiates Star under
    /// CVStarGrid and keeps it for reuse.
    /// </summary>
    private GameObject GetAirStarItem()
    {
        foreach (var item in AtrList)
        {
            if (item != null && item.activeSelf == false)
            {
                return item;
            }
        }
        var categoryItem = GameAssetCache.LoadPrefab("Prefabs/MunitionStore/ExchangeItem", false, true, true, null) as GameObject;
        var createdItem = NGUITools.AddChild(CVStarGrid.gameObject, Star);
        AtrList.Add(createdItem);
        return createdItem;
    }

    public void OnClick()
    {
        Game.ResupplyMgr.ClickItem(ItemID, 1, this.gameObject);
    }

    private void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (this.CvIconPath.ToLower() == assetName)
        {
            this.CvTexture.mainTexture = GameAssetCache.LoadTexture(CvIconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }
}
