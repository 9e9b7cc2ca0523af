/*
 * Fills one requirement row, either with a building name and level or with a resource amount and
 * its icon, colored by whether the player owns enough.
 */
using UnityEngine;
using net_pb;

public class BuildingRecourcesItem : MonoBehaviour
{
    public UILabel buildingName;
    public UILabel buildingLv;

    public UITexture Icon;
    public UILabel BuildingRecourceNum;

    public GameObject buildingObj;
    public GameObject buildingRecourcesObj;

    void Start()
    {
    }

    /// <summary>
    /// 建筑资源
    /// </summary>
    public void InitBuildingRequire(int buildingID, int level)
    {
        // Hides the resource part and leaves buildingObj in whatever state it already had; a
        // missing building row leaves the labels unchanged.
        buildingRecourcesObj.SetActive(false);

        ExlRow row = ExlDataMgr.Building.GetRowById(buildingID);
        if (row == null)
            return;
        string str = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_Building.BuildingName));
        buildingName.text = str + " " + ExlDataMgr.GetText(2000051);
        buildingLv.text = level.ToString();
    }

    public void InitResoureceRequire(ResourceType type, int count)
    {
        buildingObj.SetActive(false);
        buildingRecourcesObj.SetActive(true);
        long ownCount = 0;
        string icon = string.Empty;
        // Types other than silver, stone and wood keep an owned count of 0, so any positive need
        // for them shows as short.
        switch (type)
        {
            case ResourceType.ESilver:
                ownCount = Game.LocalResMgr.GetLocalSilver();
                icon = "Textures/Item/ICON-DJ-you";
                break;
            case ResourceType.EStone:
                ownCount = Game.LocalResMgr.GetLocalStone();
                icon = "Textures/Item/ICON-DJ-shiyou";
                break;
            case ResourceType.EWood:
                ownCount = Game.LocalResMgr.GetLocalWood();
                icon = "Textures/Item/ICON-DJ-dianli";
                break;
        }
        // Enough stock shows owned/needed in white, with an NGUI color tag in front. Too little
        // sets the color to red through GetComponentInChildren, which also checks the label's own
        // GameObject; for example, 50 owned against 80 needed shows red.
        if (ownCount >= count)
        {
            BuildingRecourceNum.color = Color.white;

            BuildingRecourceNum.text = "[3C160E]" + GameCoinUtil.CoinFormat(ownCount) + "/" + GameCoinUtil.CoinFormat(count);
        }
        else
        {
            BuildingRecourceNum.GetComponentInChildren<UIWidget>().color = Color.red;
            BuildingRecourceNum.text = GameCoinUtil.CoinFormat(ownCount) + "/" + GameCoinUtil.CoinFormat(count);
        }

        Icon.mainTexture = GameAssetCache.LoadTexture(icon);
    }

}
