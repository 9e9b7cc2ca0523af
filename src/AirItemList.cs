/*
 * Shows one aircraft cell in a list. Init reads the plane's config row to load its icon,
 * placement, quality colours, stars, level text and evolution frame, then works out the action
 * badge and the formation number. While the component is enabled, it listens to item and resource
 * updates and recomputes the badge, so the badge stays current as materials change. BtnState is
 * set by that badge logic and passed to the info window that ClickRadioBtn opens, so the badge and
 * the window agree on whether the plane can level up or rise in quality.
 */
using net_pb;
using System;
using UnityEngine;

public class AirItemList : MonoBehaviour
{
    public UITexture FJIcon;//飞机Icon
    public UISprite QualitySpr;//进阶
    public UISprite AirDot;//详情
    public UITexture QualityLineSpr;//品阶线
    public UISprite State;//状态
    public GameObject Effect;
    public UILabel Level;//等级
    public UISprite BianduiSpr;
    public UILabel BianduiLabel;
    [HideInInspector]
    public int ProduceId;
    private ExlRow AirRow;
    private PBPlaneInfo curPlaneInfo;
    private PBItem airItem;
    private bool IsOnAC = false;
    private string _CurrFJIcon = string.Empty;
    /// <summary>
    /// 状态 0是无状态,1是升级,2是升品状态
    /// </summary>
    private int BtnState = 0;//按钮状态
    public TweenPosition Tp;//位置
    private Vector3 TpPosition = new Vector3(-59, 145, 0);//初始位置
    /// <summary>
    /// AirRow must be supplied even though it defaults to null, because every field below is read
    /// from it. ProduceId is set first because setBianDui matches on it.
    /// </summary>
    public void Init(PBItem airItem, PBPlaneInfo plane, ExlRow AirRow = null,bool isonac = false)
    {
        ProduceId = airItem.plane.produce_id;
        // Clears the badge so a reused cell starts with no action; SetQualityAndUp may set it
        // again further down.
        BtnState = 0;
        State.gameObject.SetActive(false);
        IsOnAC = isonac;
        this.airItem = airItem;
        curPlaneInfo = plane;
        this.AirRow = AirRow;
        _CurrFJIcon = ExlField_AirPlane.GetRes((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
        // The texture may still be downloading; DownLoadAssetCallback reloads it once the file
        // named by _CurrFJIcon arrives.
        FJIcon.mainTexture = GameAssetCache.LoadTexture(_CurrFJIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        FJIcon.MakePixelPerfect();
        string[] showPos = ExlField_AirPlane.GetShopShowPos((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
        // The config field is split into two strings and parsed with float.Parse, which throws on
        // non-numeric text; any other length leaves the transform unchanged. For example, values
        // "10" and "-20" place PlayerPos at (10, -20, 0).
        if (showPos.Length == 2)
        {
            PlayerPos.transform.localPosition = new Vector3(float.Parse(showPos[0]), float.Parse(showPos[1]), 0);
        }
       string[] showScale = ExlField_AirPlane.GetShopShow((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
       if (showScale.Length==2)
       {
           PlayerPos.transform.localScale = new Vector3(float.Parse(showScale[0]),float.Parse(showScale[1]),1);
       }
        QualitySpr.spriteName = Game.DockMgr.GetqualityIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
        QualitySpr.gameObject.SetActive(false);
        int curStarsNum = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneStart);
        PlaneStarsManager.AddPlanStars(curStarsNum, 28, this.gameObject, new Vector2(0f, -80f), 0.65f, PlaneStarsManager.AlignType.Center);
        // Both colour lookups take the same quality value; one tints the line texture and the
        // other the level label, and qualities outside 1–6 give white.
        QualityLineSpr.color = GetqualityLineIconA((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
        Level.color =  GetqualityLineIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
        Level.text = ExlDataMgr.GetText(2000173) + airItem.plane.level;
        setBianDui();
        SetQualityAndUp();
        // Exactly one of putong, bojin and heijin is shown for values 1, 2 or 3; any other value
        // leaves all three as they were.
        switch ((int)AirRow.GetRowField(ExlField_AirPlane.EvolutionaryQuality))
        {
            case 1:
                putong.SetActive(true);
                bojin.SetActive(false);
                heijin.SetActive(false);
                break;
            case 2:
                putong.SetActive(false);
                bojin.SetActive(true);
                heijin.SetActive(false);
                break;
            case 3:
                putong.SetActive(false);
                bojin.SetActive(false);
                heijin.SetActive(true);
                break;            
        }
    }
    //下载资源回调
    private void DownLoadAssetCallback(string assetName)
    {
        // Names are compared case-insensitively, and callbacks for other assets are ignored.
        // Unlike Init, this path also sets the icon scale to 0.8.
        if (!string.IsNullOrEmpty(assetName) && _CurrFJIcon.ToLower() == assetName.ToLower())
        {
            FJIcon.mainTexture = GameAssetCache.LoadTexture(_CurrFJIcon, true, true, true, true, true, null, DownLoadAssetCallback);
            FJIcon.MakePixelPerfect();
            FJIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }

    public GameObject PlayerPos;
    /// <summary>
    /// 普通
    /// </summary>
    public GameObject putong;
    /// <summary>
    /// 铂金
    /// </summary>
    public GameObject bojin;
    /// <summary>
    /// 黑金
    /// </summary>
    public GameObject heijin;
    /// <summary>
    /// These subscriptions are paired with the removals in OnDisable, so a hidden cell stops
    /// recomputing its badge.
    /// </summary>
    private void OnEnable()
    {
        Game.Instance.ItemUpdate += ItemS2CUpdate;
        Game.Instance.OnResourceUpdate += OnResourceUpdate;
    }

    private void OnDisable()
    {
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
        Game.Instance.OnResourceUpdate -= OnResourceUpdate;
    }

    /// <summary>
    /// Both handlers ignore their argument; any item or resource change re-evaluates the badge.
    /// </summary>
    private void ItemS2CUpdate(int itemid)
    {
        SetQualityAndUp();
    }

    private void OnResourceUpdate(int type)
    {
        SetQualityAndUp();
    }

    /// <summary>
    /// 设置品质
    /// </summary>
    private void SetQualityAndUp()
    {
        // Guards against updates that arrive before Init has supplied an item.
        if (airItem == null) return;
        // Quality-up takes precedence over upgrade and also needs the AircraftFactory building at
        // level 6 or higher; its badge animates through Tp.
        if (AirQuality.CanQualityUp(airItem, true, true) && Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) >= 6)
        {
            BtnState = 2;
            State.gameObject.SetActive(true);
            State.spriteName = "TY_anniu_shengpinzhi";
            Tp.enabled = true;
        }
        else
        {
            // Upgrade stops the tween and puts Tp back at TpPosition. BtnState becomes 1 only when
            // UIGuideMgr.gettype() is false; otherwise it keeps its previous value while the badge
            // still shows upgrade. When neither check passes, both the badge and BtnState stay as
            // they were.
            if (AirUpgrade.CanUpgraade(airItem, true, false))
            {   
                if(!UIGuideMgr.gettype())
                    BtnState = 1;
                State.gameObject.SetActive(true);
                State.spriteName = "TY_anniu_shengji";
                Tp.enabled = false;
                Tp.transform.localPosition = TpPosition;
            }
        }
    }
    /// <summary>
    /// 显示编队
    /// </summary>
    private void setBianDui()
    {
        // Scans every carrier's battlePlane list for an entry with this ProduceId; if several
        // match, the last carrier scanned wins. A ProduceId of 0 never matches.
        int formationId = 0;
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            if (Game.CVMgr.CVInfoList[i].battlePlane!=null)
            {
                for (int j = 0; j < Game.CVMgr.CVInfoList[i].battlePlane.Count; j++)
                {

                    if (Game.CVMgr.CVInfoList[i].battlePlane[j].info != null && ProduceId != 0 && Game.CVMgr.CVInfoList[i].battlePlane[j].info.produce_id == ProduceId)
                    {
                        formationId = Game.CVMgr.CVInfoList[i].formationId;
                    }
                }
            }           
        }
        if (BianduiSpr != null)
        {
            BianduiSpr.gameObject.SetActive(true);
        }
        // formationId stays 0 when nothing matched, which hides the sprite. Otherwise the label
        // shows the number; for example, a match on formation 2 shows "2".
        if (formationId > 0)
        {
            if (BianduiSpr != null)
            {
                BianduiSpr.gameObject.SetActive(true);
            }
            if (BianduiLabel != null)
            {
                BianduiLabel.text = formationId.ToString();
            }
        }
        else
        {
            if (BianduiSpr != null)
            {
                BianduiSpr.gameObject.SetActive(false);
            }
        }
    } 
    /// <summary>
    /// Maps quality 1–6 to a fixed colour; any other value returns white.
    /// </summary>
    public static Color GetqualityLineIconA(int quality)
    {
        Color m_value = Color.white;
        switch (quality)
        {
            case 1: m_value = new Color(165f / 255, 192f / 255, 212f / 255); break;
            case 2: m_value = new Color(161f / 255, 240f / 255, 159f / 255); break;
            case 3: m_value = new Color(133f / 255, 185f / 255, 248f / 255); break;
            case 4: m_value = new Color(186f / 255, 145f / 255, 244f / 255); break;
            case 5: m_value = new Color(255f / 255, 207f / 255, 122f / 255); break;
            case 6: m_value = new Color(255f / 255, 135f / 255, 135f / 255); break;
        }
        return m_value;
    }
    public static Color GetqualityLineIcon(int quality)
    {
        Color m_value = Color.white;
        switch (quality)
        {
            case 1: m_value = new Color(255f/255,255f/255,255f/255); break;
            case 2: m_value = new Color(155f/255, 255f/255, 124f/255); break;
            case 3: m_value = new Color(123f/255, 207f/255, 255f/255); break;
            case 4: m_value = new Color(255f/255, 122f/255, 228f/255); break;
            case 5: m_value = new Color(255f/255, 231f/255, 69f/255);  break;
            case 6: m_value = new Color(255f/255, 84f/255, 84f/255);   break;
        }
        return m_value;
    }

    public void ClickRadioBtn()
    {
        // The opened window is cast to AirInfoUI and given the item, the row and the current
        // BtnState.
        var m_ab1=WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", 0);
        var m_s1=m_ab1 as AirInfoUI;
        m_s1.InitAirInfoState(airItem, AirRow, BtnState, IsOnAC, false, false);
        WorldUIMain.Instance.HideWeakGuide();
        // The quest hint on the shared AirPlaneUI.CB is hidden only when both CB and the hint
        // exist.
        if(AirPlaneUI.CB != null && AirPlaneUI.CB.findQuest != null)
            AirPlaneUI.CB.findQuest.SetActive(false);
    }
}
