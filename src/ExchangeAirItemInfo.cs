/*
 * Shows one exchangeable aircraft. The exchange row's item ID leads into the AirPlane table, which
 * supplies the name, icon, quality and star count. That many stars are drawn from a pool of Star
 * copies under the grid, and the quality sprite is tinted to match. Clicking passes the item ID on
 * to the resupply manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeAirItemInfo : MonoBehaviour
{
    public UILabel AirName;
    public UITexture AirTexture;
    public UISprite AirQueity;
    int ItemID;
    string CvIconPath;
    private int AirQueitID;
    public GameObject Star;
    public UIGrid AirStarGrid;
    private List<GameObject> CVList = new List<GameObject>();
    public void InitAir(ExlRow row)
    {
        // With a null row, ItemID keeps the value from the previous call, so the entry redraws the
        // last aircraft.
        if (row != null)
        {
            ItemID = (int)row.GetRowField(ExlField_ExchangeConfig.ItemID);
        }
        ExlRow ItemInfo = ExlDataMgr.AirPlane.GetRowById(ItemID);
        // If no AirPlane row exists, the icon path and quality from the previous call are used
        // below.
        if (ItemInfo != null)
        {
            AirName.text = ExlDataMgr.GetTranslation(ItemInfo.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            CvIconPath = ItemInfo.GetRowField(ExlField_AirPlane.OneOfRes).ToString();
            AirQueitID = (int)ItemInfo.GetRowField(ExlField_AirPlane.PlaneQuality);
            int starNum = (int)ItemInfo.GetRowField(ExlField_AirPlane.PlaneStart);

            // Hiding every pooled star first lets GetCVStarItem hand them out again. With five
            // pooled and starNum 3, three are reactivated and two stay hidden.
            for (int i = 0; i < CVList.Count; i++)
            {
                CVList[i].SetActive(false);
            }
            for (int i = 0; i < starNum; i++)
            {
                GameObject starIcon = GetCVStarItem();
                // Activating each star right away matters: GetCVStarItem returns the first
                // inactive star, so otherwise every pass would get the same object.
                starIcon.gameObject.SetActive(true);
            }

            AirStarGrid.Reposition();
        }
        AirTexture.mainTexture = GameAssetCache.LoadTexture(CvIconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        ShowQualgroundSpr(AirQueitID);
    }

    /// <summary>
    /// Returns the first pooled star that still exists and is inactive. Otherwise it instantiates
    /// Star under the grid and adds it to the pool, so the pool only grows.
    /// </summary>
    private GameObject GetCVStarItem()
    {
        foreach (var item in CVList)
        {
            if (item != null && item.activeSelf == false)
            {
                return item;
            }
        }
        var categoryItem = GameAssetCache.LoadPrefab("Prefabs/MunitionStore/ExchangeItem", false, true, true, null) as GameObject;
        var createdItem = NGUITools.AddChild(AirStarGrid.gameObject, Star);
        CVList.Add(createdItem);
        return createdItem;
    }

    /// <summary>
    /// Quality ids 1 to 6 each set a fixed tint, with 6 being plain red. Any other value leaves the
    /// sprite's previous color.
    /// </summary>
    public void ShowQualgroundSpr(int qualityId)
    {

        switch (qualityId)
        {
            case 1://普通一阶（无色-灰色）
                AirQueity.color = new Color(126f/255f,167f/255f,195f/255f,1);
                break;
            case 2://精英二阶（银色-绿）
                AirQueity.color=new Color(76f/255f,234f/255f,189f/255f,1);
                break;
            case 3://稀有三阶（金色-蓝）
                AirQueity.color = new Color(6f / 255f, 121f / 255f, 189f / 255f, 1);
                break;
            case 4://史诗四阶（钻石-紫）
                AirQueity.color = new Color(217f / 255f, 45f / 255f, 189f / 255f, 1);
                break;
            case 5://传奇五阶
                AirQueity.color =new Color(1f,153f/255f,0,1);
                break;
            case 6://神话六阶
                AirQueity.color = Color.red;
                break;
        }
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
        // The reported name is matched against the icon path ignoring case before the texture is
        // requested again.
        assetName = assetName.ToLower();
        if (this.CvIconPath.ToLower() == assetName)
        {
            this.AirTexture.mainTexture = GameAssetCache.LoadTexture(CvIconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }
}
