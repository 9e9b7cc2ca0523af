/*
 * Shows one reward icon for an item ID and its tooltip. InitPirateGetDetail reads the Item row,
 * loads the icon and the quality background, and caches the translated name and description.
 * Pressing opens either the equipment detail window or a text tip, and releasing closes the tip.
 */
using UnityEngine;

public class PirateGetDetail : MonoBehaviour
{

    public UITexture GetIcon;
    public UITexture QualityStr;



    private ExlRow Line;
    private string Title;
    private string Dec;
    private string _CurrGetIcon;
    int curId;

    public void InitPirateGetDetail(int id)
    {
		curId = id;
        // On a missing row the ID is logged and the icon, name and description keep their earlier
        // values.
        Line = ExlDataMgr.Item.GetRowById(id);
        if (Line != null)
        {
            _CurrGetIcon = Line.GetRowField(ExlField_Item.Res).ToString();
            GetIcon.mainTexture = GameAssetCache.LoadTexture(_CurrGetIcon, true, true, true, true, true, null, DownLoadAssetCallback);
            // The background texture path is chosen by AirPlaneMgr from the item quality.
            QualityStr.mainTexture = GameAssetCache.LoadTexture(Game.AirPlaneMgr.ShowQualBackgroundSpr((int)Line.GetRowField(ExlField_Item.ItemQuality)));

            Title = ExlDataMgr.GetTranslation(Line.GetRowField(ExlField_Item.ItemName).ToString());
            Dec = ExlDataMgr.GetTranslation(Line.GetRowField(ExlField_Item.ItemDescription).ToString());
        }
        else
        {
            GameDebug.Log("为空了 " + id);
        }
    }

    private void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrGetIcon) &&
            _CurrGetIcon.ToLower() == assetName.ToLower())
        {
            GetIcon.mainTexture = GameAssetCache.LoadTexture(_CurrGetIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }


    public void ClickPhotoDown()
    {
        // Equipment-build items open the equipment details window for curId; all other items use a
        // text tip.
        if ((int)Line.GetRowField(ExlField_Item.ItemType) == (int)ItemType.EquipmentBuild)
        {
            ComponentBase equipDetail = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/EquipmentDetailsOnClick");
            if (equipDetail == null)
            {
                return;
            }
            ((EquipmentDetailsOnClick)equipDetail).InitAllEquip(curId, gameObject, new Vector3(0, -50, 0));
        }
        else
        {
            // A description of "0" counts as none, so the name becomes the tip body with no title
            // and a different offset.
            if (Dec == "0")
            {
                DesTipMgr.OnenTip("", Title, gameObject, new Vector3(-50, -50, 0), false, true);
            }
            else
            {
                DesTipMgr.OnenTip(Title, Dec, gameObject, new Vector3(0, -50, 0), true, true);
            }
        }
    }

    public void ClickPhotoUP()
    {
        // Closes whichever tip DesTipMgr has open.
        DesTipMgr.CloseTip();
    }
}
