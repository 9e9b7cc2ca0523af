/*
 * Shows one owned material in a list with its quality background, icon and count. Clicking it
 * opens the material in AirPlaneUI.CB and records its id in the static MateraiID. Because
 * MateraiID is static, every cell reads the same id, and ShowEffect combines it with
 * CB.AirCombleId to light the effect only on cells whose item matches the most recently combined
 * material.
 */
using net_pb;
using System;
using UnityEngine;

public class AirMaterialList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel num;
    public UISprite[] QualitySpr;
    public UITexture Quality;
    private ExlRow AirMat_Row;
    private PBItem airItem;
    [HideInInspector]
    public UIRadioButton RadioButton;
    public GameObject Effect;
    /// <summary>
    /// Shared by all cells, and also set by AirMaterialInfo.ClickOK to the id of the combine
    /// result.
    /// </summary>
    public static int MateraiID;
    private bool ShowSpecialEffect;
    private string _CurrIcon;
    private string _CurrQuality;

    void Awake()
    {
        RadioButton = gameObject.GetComponent<UIRadioButton>();
        ShowSpecialEffect = true;
    }

    private void OnEnable()
    {
        Game.Instance.ShowEffect += ShowEffect;
        // The effect starts hidden each time the cell is enabled; ShowEffect turns it on when the
        // ids agree.
        Effect.SetActive(false);
    }

    private void OnDisable()
    {
        Game.Instance.ShowEffect -= ShowEffect;
    }
    public void Init(PBItem airItem, ExlRow AirMaterial_Row)
    {
        // Without an Item row, the quality background is left unchanged.
        ExlRow _iexRow = ExlDataMgr.Item.GetRowById(airItem.item_id);
        if (_iexRow != null)
        {
                 // The quality background and the icon share one callback. That callback reloads
                 // whichever of the two names matches the finished download.
                 _CurrQuality = Game.AirPlaneMgr.ShowQualBackgroundSpr((int)_iexRow.GetRowField(ExlField_Item.ItemQuality));
                 Quality.mainTexture = GameAssetCache.LoadTexture(Game.AirPlaneMgr.ShowQualBackgroundSpr((int)_iexRow.GetRowField(ExlField_Item.ItemQuality)), true, true, true, true, true, null, DownLoadAssetCallback);           
        }        
        AirMat_Row = AirMaterial_Row;
        _CurrIcon = ExlField_Material.GetRes((int)AirMaterial_Row.GetRowField(ExlField_Material.ID));
        Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        num.text = airItem.num.ToString();
        this.airItem = airItem;
    }
    //下载资源回调
    private void DownLoadAssetCallback(string assetName)
    {
        // The two checks are independent, so an asset matching both names reloads both textures.
        if (!string.IsNullOrEmpty(_CurrQuality) && _CurrQuality.ToLower() == assetName.ToLower())
        {
            Quality.mainTexture = GameAssetCache.LoadTexture(_CurrQuality, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (!string.IsNullOrEmpty(_CurrIcon) && _CurrIcon.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);           
        }
    }
    /// <summary>
    /// OnClick and RadionBtn do the same work.
    /// </summary>
    void OnClick()
    {
        AirPlaneUI.CB.ShowMaterial(AirMat_Row, airItem);
        MateraiID = airItem.item_id;
    }

    public void RadionBtn()
    {
        AirPlaneUI.CB.ShowMaterial(AirMat_Row, airItem);
        MateraiID = airItem.item_id;
    }

    void ShowEffect(bool ifshow)
    {
        ShowSpecialEffect = ifshow;
    }

    public void ShowEffect()
    {
        // id stays 0 unless CB.CheckItemIs contains an item equal to AirCombleId. The effect shows
        // only when that id, MateraiID and this cell's item all agree; for example, after
        // combining into item 5, only cells holding item 5 light up.
        int id=0;
        Effect.SetActive(false);
        if (AirPlaneUI.CB.CheckItemIs!=null)
        {
            ShowSpecialEffect = false;
            for (int i = 0; i < AirPlaneUI.CB.CheckItemIs.Count; i++)
            {
                if (AirPlaneUI.CB.CheckItemIs[i].item_id == AirPlaneUI.CB.AirCombleId)
                {
                    ShowSpecialEffect = true;
                    id = AirPlaneUI.CB.AirCombleId;
                }
            }
        }
        if (id == MateraiID && MateraiID == airItem.item_id)
        {
            Effect.SetActive(true);
        }
    }
}
