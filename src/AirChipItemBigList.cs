/*
 * Shows a large card for a craftable aircraft blueprint in a list and opens the making window when
 * clicked. InitAirChipItemBig takes the item or a bare id, loads the plane texture, applies the
 * shop display position and scale, adds stars, picks one of three quality frames and sets the
 * source label. SetFromLabel also records the base level or activity needed and prefixes the
 * GameObject name with "1" or "0". SetShowState decides whether the lock tip shows and hides the
 * stars while it does. OnClick opens AirChipMakeUI and passes the source text only while the card
 * is still locked, plus sale data when a cost was given.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirChipItemBigList : MonoBehaviour {

    public UITexture ChipIcon;
    public UITexture kuang;
    public GameObject Tips;
    public GameObject PlayerPos;
    public GameObject putong;
    public GameObject bojin;
    public GameObject heijin;
    public UILabel From;

    ExlRow AirChip_Row;
    net_pb.PBItem Item;

    /// <summary>
    /// Taken from Item when one is passed, otherwise from the itemid argument; it drives the source
    /// text, the stars and the lookups in SetShowState.
    /// </summary>
    [HideInInspector]
    public int ItemId;
    int SaleCost;
    int OldSaleCost;
    int SaleId;
    int CostType;
    int chipnum;

    /// <summary>
    /// Both are reset by each Init and set by SetFromLabel; OnClick reads them to decide whether to
    /// pass the source text.
    /// </summary>
    private int needBaseLv;
    private bool ActivityToGet;

    private string _CurrChipIcon;


    /// <summary>
    /// 初始化制作图纸栏显示
    /// </summary>
    public void InitAirChipItemBig(net_pb.PBItem Item, ExlRow row, int itemid = 0, int saleid = 0, int cost = 0, int oldCost = 0, int costtype = 0)
    {
        // Item may be null when itemid is given. ItemId is used below for the id and stars.
        AirChip_Row = row;
        if (Item != null)
        {
            this.Item = Item;
            ItemId = Item.item_id;
            chipnum = Item.num;
        }
        else
        {
            ItemId = itemid;
        }

        needBaseLv = 0;
        ActivityToGet = false;

        SetFromLabel(ExlField_AirPlaneMake.GetShowFrom(ItemId));
        SaleCost = cost;
        OldSaleCost = oldCost;
        SaleId = saleid;
        CostType = costtype;

        ExlRow _Item = ExlDataMgr.Item.GetRowById(ItemId);

        _CurrChipIcon = ExlField_AirPlane.GetRes((int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID));
        // The texture may still be downloading; DownLoadAssetCallback loads it again once the
        // asset arrives.
        ChipIcon.mainTexture = GameAssetCache.LoadTexture(_CurrChipIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        ChipIcon.MakePixelPerfect();

        string[] folding = ExlField_AirPlane.GetShopShowPos((int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID));
        // The shop position is an "x,y" string, so "10,-20" puts the model at (10,-20,0); any
        // other number of parts leaves the position as it is.
        if (folding.Length == 2)
        {
            PlayerPos.transform.localPosition = new Vector3(float.Parse(folding[0]), float.Parse(folding[1]), 0);
        }
        string[] play = ExlField_AirPlane.GetShopShow((int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID));
        if (play.Length == 2)
        {
            PlayerPos.transform.localScale = new Vector3(float.Parse(play[0]), float.Parse(play[1]), 1f);
        }
        PlaneStarsManager.AddPlanStarsByChipId(ItemId, 28, gameObject, new Vector3(0, -80, 0), 0.65f, PlaneStarsManager.AlignType.Center);
        // Quality 1 to 3 turns on exactly one of the three frame objects; any other value leaves
        // all three unchanged.
        switch ((int)row.GetRowField(ExlField_AirPlaneMake.EvolutionaryQuality))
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
            default:
                break;
        }
        kuang.color = new Color(165f / 255f, 192f / 255f, 212f / 255f);
    }

    private void DownLoadAssetCallback(string assetName)
    {
        // The names are compared without case, so only a download of the current icon triggers a
        // reload; callbacks for an older icon are ignored.
        if (!string.IsNullOrEmpty(_CurrChipIcon) && _CurrChipIcon.ToLower() == assetName.ToLower())
        {
            ChipIcon.mainTexture = GameAssetCache.LoadTexture(_CurrChipIcon, true, true, true, true, true, null, DownLoadAssetCallback);
            ChipIcon.MakePixelPerfect();
        }
    }

    void OnClick()
    {
       
        // The base level is read again at click time, so if the base was upgraded since Init the
        // source text is no longer passed.
        int baseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        string from = string.Empty;

        if (baseLv < needBaseLv || ActivityToGet)
        {
            from = From.text;
        }

        // OpenUIWindowBase can return null, in which case nothing more happens.
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirChipMakeUI", 0, 0);
        if (window == null)
            return;
        AirChipMakeUI ac = window as AirChipMakeUI;

        ac.Init(Item, AirChip_Row, chipnum, ItemId, 1, from);
        if (SaleCost > 0)
        {
            ac.SetSale(SaleId, SaleCost, OldSaleCost, CostType);
        }

    }


    /// <summary>
    /// Three forms of text: one containing "{" is an activity source translated for display, "1"
    /// hides the label, and anything else is a required base level.
    /// </summary>
    void SetFromLabel(string text)
    {
        if (From == null)
            return;

        From.gameObject.SetActive(true);
        bool isset = false;
        if (text.Contains("{"))
        {
            ActivityToGet = true;
            From.text = ExlDataMgr.GetTranslation(text);            
            isset = true;
        }
        else if (text == "1")
        {
            isset = false;
        }
        else
        {
            // A text that is neither "1", numeric, nor contains "{" makes int.Parse throw.
            needBaseLv = int.Parse(text);
            int baseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
            From.text = string.Format(ExlDataMgr.GetText(5055), text);
            if (baseLv < needBaseLv)
            {
                isset = true;
            }
            else
            {
                isset = false;
            }
        }

        // The "1" or "0" is put in front of whatever name the object already has.
        if (isset)
        {
            From.gameObject.SetActive(true);
            this.gameObject.name = "1" + this.gameObject.name;           
        }
        else
        {
            From.gameObject.SetActive(false);
            this.gameObject.name = "0" + this.gameObject.name;
        }
    }
    /// <summary>
    /// 设置未上锁ui显示
    /// </summary>
    bool isTip = false;
    /// <summary>
    /// The tip shows only while the CVAndAirShield module is open, and only if the item has no
    /// table row, or its IFSell field is "0" and the player owns no matching plane.
    /// </summary>
    public void SetShowState(List<net_pb.PBItem> list)
    {
        isTip = false;
        ExlRow Item = ExlDataMgr.Item.GetRowById(ItemId);
        if (Game.FunctionMgr.IsOpenModule(FunctionSwitchType.CVAndAirShield))
        {
            if (Item == null)
            {
                isTip = true;
            }
            else
            {
                if (Item.GetRowField(ExlField_Item.IFSell).ToString() == "0")
                {
                      // A plane matches when its id rounded down to tens equals ItemId, e.g.
                      // plane_id 10235 gives 10230.
                      net_pb.PBItem info= list.Find(x => (x.plane!=null)&&(x.plane.plane_id/10)*10==ItemId);
                      if (info!=null)
                      {
                          isTip = false;
                      }
                      else
                      {
                          isTip = true;
                      }
                }
            }
        }
        if (isTip)
        {
            Tips.SetActive(true);          
        }
        else
        {
            // With no tip, the icon returns to white and the frame to its default blue-grey.
            ChipIcon.color = Color.white;
            kuang.color = new Color(165f / 255f, 192f / 255f, 212f / 255f);
        }

        // Found on first use, including inactive children, and cached in airPlaneStars.
        if (airPlaneStars == null)
        {
            airPlaneStars = this.GetComponentInChildren<PlaneStarsManager>(true);
        }
        if (airPlaneStars != null)
        {
            // Toggles only when needed, so the stars are visible exactly when the tip is not.
            if (airPlaneStars.gameObject.activeSelf == isTip)
            {
                airPlaneStars.gameObject.SetActive(!isTip);
            }
        }
        
    }
    PlaneStarsManager airPlaneStars = null;
}
