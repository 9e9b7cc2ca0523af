/*
 * Shows a small blueprint tile in material lists with either the owned count or, in shop mode, a
 * countdown to the end of the item's sale. Init stores the item or a bare id, sets the count text,
 * works out the remaining seconds for the shop, shows a can-be-made marker, loads the chip icon
 * and quality background, and adds stars. Update ticks the countdown down on the label every frame
 * until it reaches zero. OnClick opens an AirInfoUI preview in carrier-base mode and AirChipMakeUI
 * otherwise.
 */
using UnityEngine;
using System;

public class AirChipItemList : MonoBehaviour {

    public UITexture ChipIcon;
    public UILabel chipNum;
    public UISprite[] QualitySpr; // 0-2 ： 两个角 一个边
    public UISprite qualityColor; //题词背景
    public UITexture qualityKT;

    public GameObject SpecialEffect;
    public GameObject CanBeMade;
    public UISprite numBG;

    ExlRow AirChip_Row;
    net_pb.PBItem Item;

    [HideInInspector]
    public int ItemId;
    bool isShop = false;
	
	bool isCVBase = false;

    /// <summary>
    /// True while the shop countdown runs; Update clears it when the countdown hits zero.
    /// </summary>
    private bool bol = false;
    /// <summary>
    /// Seconds left until the sale ends, counted down in Update.
    /// </summary>
    double times = 0;
    string timeStr;
    int chipnum = 0;

    private string _CurrChipIcon = string.Empty;

    void OnEnable()
    {
        // Each enable starts with the special effect hidden.
        if (SpecialEffect.gameObject.activeSelf)
            SpecialEffect.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化制作图纸栏显示（材料列表中即将可兑换的材料）
    /// </summary>
    public void Init(net_pb.PBItem Item, ExlRow row, int itemid = 0, bool isShop = false, bool _isCVBase = false)
    {
        this.isShop = isShop;
        AirChip_Row = row;
        if (Item != null)
        {
            this.Item = Item;
            ItemId = Item.item_id;
            // Init restores the plain name; OnDisable renames the object to "ZZAirChipItemList".
            gameObject.name = "AirChipItemList";
            chipnum = Item.num;
            chipNum.text = Item.num.ToString();           
        }
        else
        {
            ItemId = itemid;
            chipnum = 0;
            chipNum.text = "0";
        }
        // Shop mode reads Item.item_id, so it needs a non-null Item; a SellTime of "-1" hides the
        // count and its background, and any other SellTime starts a countdown.
        if (isShop == true)
        {
            ExlRow _Item = ExlDataMgr.Item.GetRowById(Item.item_id);
            if (_Item != null && _Item.GetRowField(ExlField_Item.SellTime).ToString() == "-1")
            {
                chipNum.gameObject.SetActive(false);
                numBG.gameObject.SetActive(false);
            }
            else if (_Item != null)
            {
                chipNum.gameObject.SetActive(true);
                numBG.gameObject.SetActive(true);
                double endTime = double.Parse(PayAcvitityList.endDateSeconds(_Item.GetRowField(ExlField_Item.SellTime).ToString()));
                double xtime = double.Parse(PayAcvitityList.xDateSeconds());
                // Remaining time is the end time in seconds minus the value from xDateSeconds,
                // e.g. 7200 − 3600 leaves 3600 seconds to count down.
                times = endTime - xtime;
                bol = true;
                
            }            
        }
		isCVBase = _isCVBase;
        // Carrier-base mode never shows the marker; otherwise it shows when the item can be made
        // and the plane is not already owned.
        if (_isCVBase)
        {
            CanBeMade.SetActive(false);
        }
        else
        {
            if (AirChipMakeUI.CanMakeAir(Item) && !Game.AirPlaneMgr.IsExistPlane(Item))
                CanBeMade.SetActive(true);
            else
                CanBeMade.SetActive(false);
        }
		
        _CurrChipIcon = ExlField_AirPlaneMake.GetRes((int)row.GetRowField(ExlField_AirPlaneMake.ChipID));
        ChipIcon.mainTexture = GameAssetCache.LoadTexture(_CurrChipIcon, true, true, true, true, true, null, DownLoadAssetCallback);

        // The quality background uses the same callback, which reloads only the chip icon.
        qualityKT.mainTexture = GameAssetCache.LoadTexture(Game.AirPlaneMgr.ShowQualBackgroundSpr((int)row.GetRowField(ExlField_AirPlaneMake.ChipQua)), true, true, true, true, true, null, DownLoadAssetCallback);
        PlaneStarsManager.AddPlanStarsByChipId(Item.item_id, 28, gameObject, new Vector3(0, 33.33f, 0), 0.5f, PlaneStarsManager.AlignType.Center);
    }

    private void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrChipIcon) && _CurrChipIcon.ToLower() == assetName.ToLower())
        {
            ChipIcon.mainTexture = GameAssetCache.LoadTexture(_CurrChipIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    //设置角标 
    void ShowQualitySpr(int qualityId)
    {
        // Qualities 1 to 4 each map to a corner sprite and a background texture; any other value
        // leaves both null.
        string sprName = null;
        string qualityKTName = null;

        switch (qualityId)
        {
            case 1:
                sprName = "FJ-lvsejiao_01";
                qualityKTName = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                break;
            case 2:
                sprName = "FJ-lansejiao_01";
                qualityKTName = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case 3:
                sprName = "FJ-zisejiao_01";
                qualityKTName = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case 4:
                sprName = "FJ-jinsejiao_01";
                qualityKTName = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;

            default:
                break;
        }
        qualityKT.mainTexture = GameAssetCache.LoadTexture(qualityKTName, true, true, true, true, true, null, DownLoadAssetCallback);
        for (int i = 0; i < QualitySpr.Length; i++)
        {
            QualitySpr[i].spriteName = sprName;
        }
    }


    void OnClick()
    {
        if (isCVBase)
        {
            ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", 0);
            AirInfoUI ai = window as AirInfoUI;
            // Builds a level-1 plane item for the plane made from this chip, so AirInfoUI can show
            // its details without owning one.
            net_pb.PBItem mybj = new net_pb.PBItem();
            net_pb.PBPlaneInfo myplan = new net_pb.PBPlaneInfo();
            int planId = ExlField_AirPlaneMake.GetMakePlaneID(ItemId);
            myplan.level = 1;
            myplan.plane_id = planId;
            mybj.item_id = planId;
            mybj.plane = myplan;
            ExlRow tag = ExlDataMgr.AirPlane.GetRowById(planId);
            ai.InitAirInfoState(mybj, tag, 0, false, false, false);
            ai.SetInfoShow();
			WorldUIMain.Instance.HideWeakGuide();
        }
        else
        {
            ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirChipMakeUI", 0, 0);
            if (window == null)
                return;
            AirChipMakeUI ac = window as AirChipMakeUI;
            // Shop tiles open the making window with mode 1 and list tiles with mode 0.
            if (isShop)
            {
                ac.Init(Item, AirChip_Row, chipnum, ItemId, 1, string.Empty);
            }
            else
            {
                ac.Init(Item, AirChip_Row, chipnum, ItemId, 0, string.Empty);
            }  
        }
    }


    void Update()
    {
        if (bol)
        {
            // Real time is used for the countdown; (int)times truncates, so it stops once less
            // than one second is left and the label ends at zero.
            times -= RealTime.deltaTime;
            timeStr = DateTimeExtend.ToSmartTimeFormatString((int)times);
            chipNum.text = timeStr;
            if ((int)times == 0)
            {
                bol = false;
            }
        }
    }

    void OnDisable()
    {
        this.gameObject.name = "ZZAirChipItemList";
    }
}
