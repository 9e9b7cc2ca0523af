/*
 * Fills one carrier item from a server carrier record. SetCvinfo looks up the carrier's table row
 * and passes the body resource to a lazily created CreateModelHelper. It then sets the name,
 * level, quality colours, health bar and state icon. FleetCardMain calls SetCvinfo both when it
 * creates the item and when it reuses a cached one, so every call overwrites the displayed values.
 */
using UnityEngine;
using System;
using net_pb;

public class FleetCradCvItem : MonoBehaviour
{

    public UITexture CvZheZhao;

    public UISprite CvZheZhaoTiaoDown;

    public UISlider CVHealthBar;

    public UILabel CurHealthVal;

    public UILabel MaxHealthVal;

    public GameObject CvTitleShow;

    public GameObject CVHeadObj;

    /// <summary>
    /// 舰只状态
    /// </summary>
    public UISprite CvStrctIcon;

    /// <summary>
    /// 国籍
    /// </summary>
    public UITexture CvFlagIcon;


    /// <summary>
    /// 等级
    /// </summary>
    public UILabel CvLvLable;

    /// <summary>
    /// 名称
    /// </summary>
    public UILabel CvName;

    /// <summary>
    /// 品质
    /// </summary>
    public UISprite CvQuality;

    /// <summary>
    /// 编队标识
    /// </summary>
    public UISprite CvBiaozhi;

    /// <summary>
    /// 生命变化背景图
    /// </summary>
    public UISprite PressBg;

    /// <summary>
    /// produceId of the last record passed to SetCvinfo; it is set even when the table lookup
    /// fails.
    /// </summary>
    public int prodoucId = 0;

    public CVBasicInfoUI BasicInfoUI;

    private int _warShipId;

    private CreateModelHelper _modelHelper;


    private string _CurrCvTexture = string.Empty;
    private string _CurrCvFlagIcon = string.Empty;

    public void SetCvinfo(S2CAirCraftCarrier warShipInfo)
    {
        prodoucId = warShipInfo.produceId;
        ExlRow cvRow = ExlDataMgr.CVData.GetRowById(warShipInfo.infoId);
        // Returns early, leaving the previous display in place, when infoId has no CVData row.
        if (cvRow == null)
            return;
		
        _CurrCvTexture = cvRow.GetRowField(ExlField_CVData.BodyRes).ToString();

        if (BasicInfoUI != null)
        {
            BasicInfoUI.SetStarByQualityOld((int)cvRow.GetRowField(ExlField_CVData.CVQuality_New));
        }

        int colorQuality = warShipInfo.colorQuality;
        int curHealth = warShipInfo.currentHp;
        long maxHealth = Game.CVMgr.GetCVHpByCvId(warShipInfo);
        CvName.text = ExlField_CVData.GetName(warShipInfo.infoId);
		
		CvName.color = Game.DockMgr.GetQualityColor(colorQuality);

		setShipShowModel(_CurrCvTexture);


        CvLvLable.text = ExlDataMgr.GetText(2000173) + warShipInfo.level.ToString();
        CvLvLable.color = Game.DockMgr.GetQualityColor(colorQuality);
        if (CvQuality != null)
        {
            CvQuality.color = GameAssetCache.GetQualityPlaneBgColor(colorQuality);
        }

        // Float ratio of current to maximum health: 600 of 800 gives 0.75. A maximum of 0 gives
        // Infinity or NaN rather than an exception.
        CVHealthBar.value = curHealth * 1f / (maxHealth * 1f);
        // Both branches use the same sprite, unless health differs from the maximum and state is
        // 3, which switches to the other progress sprite.
        if (curHealth == maxHealth)
        {
            PressBg.spriteName = "TY_jindutiao6";
        }
        else
        { 
            PressBg.spriteName = "TY_jindutiao6";
			if(warShipInfo.state==3)
			{
				PressBg.spriteName = "TY_jindutiao4";
			}
                
        }
        setState(warShipInfo.state);
    }


	private void setShipShowModel(string resId)
	{

		
		// Creates the helper child under CVHeadObj on first use and keeps it, so later calls only
		// refresh the model for the new resource.
		if(_modelHelper==null)
		{
			GameObject helper = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
			GameObject modelHelper = NGUITools.AddChild(CVHeadObj, helper);
			_modelHelper = modelHelper.GetComponent<CreateModelHelper>();
			
		}
		
		
		_modelHelper.CreateOrRefresh(resId);
	}



    void DownLoadAssetCallback(string assetName)
    {
        // Reloads the flag texture when the finished asset's name matches the stored flag name,
        // ignoring case.
        if (string.IsNullOrEmpty(assetName))
            return;

        assetName = assetName.ToLower();
        if (_CurrCvFlagIcon.ToLower() == assetName)
        {
            CvFlagIcon.mainTexture = GameAssetCache.LoadTexture(_CurrCvFlagIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            return;
        }
    }

    void setState(int state)
    {
        // States 0 to 5 each select a sprite; any other value leaves the icon visible with its
        // previous sprite.
        CvStrctIcon.gameObject.SetActive(true);
        if (state == 0)
        {
            CvStrctIcon.spriteName = "MT-zhuangtai_fuxianzhong";
        }
        else if (state == 1)
        {
            CvStrctIcon.spriteName = "MT-zhuangtai_daimingzhong";
        }
        else if (state == 2)
        {
            CvStrctIcon.spriteName = "MT-zhuangtai_zhufangzhong";
        }
        else if (state == 3)
        {
            CvStrctIcon.spriteName = "MT-zhuangtai_weixiuzhong";
        }
        else if (state == 4)
        {
            CvStrctIcon.spriteName = "MT-zhuangtai_waichuzhong";
        }
        else if (state == 5)
        {
            CvStrctIcon.spriteName = "MT-zhuangtai_jijiezhong";
        }
    }

    void setBianDui(int bianduiId)
    {
        // A value of 0 or below hides the marker, 1 to 5 each pick a sprite, and larger values
        // leave it visible with its previous sprite.
        CvBiaozhi.gameObject.SetActive(true);
        if (bianduiId <= 0)
        {
            CvBiaozhi.gameObject.SetActive(false);
        }
        else if (bianduiId == 1)
        {
            CvBiaozhi.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            CvBiaozhi.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            CvBiaozhi.spriteName = "TY-biandui_3";
        }
        else if (bianduiId == 4)
        {
            CvBiaozhi.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            CvBiaozhi.spriteName = "TY-biandui_5";
        }
    }
}
