/*
 * Shows one ship grid of a spy report, picked out by GridID, with detail gated by radar level:
 * name and icon from 5, counts from 8, support counts from 14. Init stores the grid's ship and the
 * radar level; InitDefend, InitShipInAlertPrepareNum and InitShipInSupportNum then build the count
 * text in NGUI color tags (white for ships, green for prepared, blue for support) from counts kept
 * in fields, so Init has to run first and the prepare list before the support list. MailWarInit is
 * a separate path that fills the grid from a PBArg3 with no radar gating.
 */
using net_pb;
using UnityEngine;

public class MailInfoSpyOnShipInfoList : MonoBehaviour
{
    public int GridID;
    public UILabel ShipName;
    public UITexture ShipIcon;
    public UILabel ShipNum;
    public GameObject NoShip;

    /// <summary>
    /// Running total used with curShipNum to choose between the filled and empty look in
    /// ISHAveShip.
    /// </summary>
    private int HaveShipNum = 0;

    public UITexture GridBgSpr;

    private int curShipId;
    private S2CGridWarShip curShipInfo;
    private int curShipNum = 0;
    private int curPrepareNum = 0;
    private int curSupportNum = 0;

    void Start()
    {
    }

    private const string Green = "[45F72E]";
    private const string White = "[ffffff]";
    private const string Blue = "[0F87DA]";

    private int mailRadarLv;

    public void Init(System.Collections.Generic.List<S2CGridWarShip> shipinfos, int radarLv)
    {
        mailRadarLv = radarLv;
        ShipIcon.gameObject.SetActive(false);
        ShipName.gameObject.SetActive(false);
        ShipNum.gameObject.SetActive(false);

        // The last entry with this GridID wins; curShipInfo is not cleared first, so when nothing
        // matches, a reused grid keeps the ship from an earlier call.
        foreach (S2CGridWarShip tp in shipinfos)
        {
            if (tp.gridId == GridID)
            {
                curShipInfo = tp;
            }
        }

        if (curShipInfo != null)
        {
            curShipId = curShipInfo.warShipId;
            curShipNum = curShipInfo.num;

            // ShipNum is made visible here only from level 8; its text is written by the later
            // Init calls.
            if (radarLv >= 5)
            {
                ShipIcon.gameObject.SetActive(true);
                ShipName.gameObject.SetActive(true);

                string shipName = ExlField_Ship.GetShipName(curShipId);
                ShipName.text = shipName;
                int rank = ExlField_Ship.GetShipRank(curShipId);
                ShipName.color = Game.DockMgr.GetQualityColor(rank);

                string photoIcon = ExlField_Ship.GetResPhotoIcon(curShipId);
                ShipIcon.mainTexture = GameAssetCache.LoadTexture(photoIcon);
                if (radarLv >= 8)
                {
                    ShipNum.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Any positive total or ship count shows name, count and icon and hides NoShip; otherwise the
    /// reverse.
    /// </summary>
    private void ISHAveShip()
    {
        if (HaveShipNum > 0 || curShipNum > 0)
        {
            HaveShip();
        }
        else
        {
            NoneShip();
        }
    }

    public void NoneShip()
    {
        ShipName.gameObject.SetActive(false);
        ShipNum.gameObject.SetActive(false);
        ShipIcon.gameObject.SetActive(false);

        if (NoShip != null)
        {
            NoShip.gameObject.SetActive(true);
        }
    }

    public void HaveShip()
    {
        ShipName.gameObject.SetActive(true);
        ShipNum.gameObject.SetActive(true);
        ShipIcon.gameObject.SetActive(true);

        if (NoShip != null)
        {
            NoShip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The parameter is a ship type; type modulo 3 picks the texture, e.g. 3 gives the first, 4 the
    /// second and 5 the third. A grid with no ships at all is drawn with the third texture tinted
    /// black instead.
    /// </summary>
    private void SetShipBg(int ShipId)
    {
        GridBgSpr.color = Color.white;
        if (ShipId%3 == 0)
        {
            GridBgSpr.mainTexture =
                GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_huang", false, true, true) as
                    Texture;
        }
        else if (ShipId%3 == 1)
        {
            GridBgSpr.mainTexture =
                GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_hong", false, true, true) as
                    Texture;
        }
        else
        {
            GridBgSpr.mainTexture =
                GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_lv", false, true, true) as
                    Texture;
        }

        if (HaveShipNum <= 0 && curShipNum <= 0)
        {
            GridBgSpr.color = Color.black;
            GridBgSpr.mainTexture =
                GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_lv", false, true, true) as
                    Texture;
        }
    }

    /// <summary>
    /// Counts are written only at radar 8 and above, but the background is set whenever the grid
    /// has a ship.
    /// </summary>
    public void InitDefend()
    {
        if (curShipInfo != null)
        {
            if (mailRadarLv >= 8)
            {
                ShipNum.text = White + GameCoinUtil.ToQianFenHaoString(curShipNum);
                HaveShipNum = 0;
                HaveShipNum = curShipNum;
                ISHAveShip();
            }

            int type = ExlField_Ship.GetShipTypeInt(curShipInfo.warShipId);
            SetShipBg(type);
        }
    }

    /// <summary>
    /// Finds this grid's prepared count and, at radar 8 or more, writes it after the ship count,
    /// e.g. 1200 ships and 300 prepared give white 1200 then green +300 with a total of 1500. At
    /// radar 8 and above, visibility is refreshed even when no entry matches, using totals from
    /// earlier calls.
    /// </summary>
    public void InitShipInAlertPrepareNum(System.Collections.Generic.List<S2CGridWarShip> prepares)
    {
        foreach (S2CGridWarShip tp in prepares)
        {
            if (tp.gridId == GridID)
            {
                curPrepareNum = tp.num;
                if (mailRadarLv >= 8)
                {
                    HaveShipNum = 0;
                    HaveShipNum = curPrepareNum;
                    if (curShipNum == 0)
                    {
                        ShipNum.text = Green + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]";
                    }
                    else
                    {
                        ShipNum.text = White + GameCoinUtil.ToQianFenHaoString(curShipNum) + "[-]" + Green +
                                       "+" + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]";
                        HaveShipNum += curShipNum;
                    }
                }

                int type = ExlField_Ship.GetShipTypeInt(tp.warShipId);
                SetShipBg(type);
                break;
            }
        }

        if (mailRadarLv >= 8)
        {
            ISHAveShip();
        }
    }

    /// <summary>
    /// At radar 14 or more, rebuilds the text with all three parts, e.g. 0 ships, 200 prepared and
    /// 50 support give green 200 then blue +50 and a total of 250. Visibility is refreshed from
    /// radar 8, so between 8 and 13 it uses totals left by the prepare call.
    /// </summary>
    public void InitShipInSupportNum(System.Collections.Generic.List<S2CGridWarShip> ships)
    {
        foreach (S2CGridWarShip tp in ships)
        {
            if (tp.gridId == GridID)
            {
                curSupportNum = tp.num;
                if (mailRadarLv >= 14)
                {
                    HaveShipNum = 0;
                    HaveShipNum = curSupportNum + curPrepareNum;
                    if (curShipNum == 0)
                    {
                        ShipNum.text = Green + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]" + Blue +
                                       "+" + GameCoinUtil.ToQianFenHaoString(curSupportNum) + "[-]";
                    }
                    else
                    {
                        HaveShipNum += curShipNum;
                        ShipNum.text = White + GameCoinUtil.ToQianFenHaoString(curShipNum) + "[-]" + Green +
                                       "+" + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]" +
                                       Blue + "+" + GameCoinUtil.ToQianFenHaoString(curSupportNum) + "[-]";
                    }
                }
                int type = ExlField_Ship.GetShipTypeInt(tp.warShipId);
                SetShipBg(type);
                break;
            }
        }

        if (mailRadarLv >= 8)
        {
            ISHAveShip();
        }
    }

    /// <summary>
    /// Name color comes from the ship type via GetTypeColor rather than rank; the count shows arg2
    /// followed by arg3 in a red tag with a minus sign, while the total used for visibility adds
    /// the two.
    /// </summary>
    public void MailWarInit(PBArg3 shipinfo)
    {
        string shipName = ExlField_Ship.GetShipName(shipinfo.arg1);
        ShipName.text = shipName;
        int type = ExlField_Ship.GetShipTypeInt(shipinfo.arg1);
        ShipName.color = GetTypeColor(type);
        string photoIcon = ExlField_Ship.GetResPhotoIcon(shipinfo.arg1);
        ShipIcon.mainTexture = GameAssetCache.LoadTexture(photoIcon);

        HaveShipNum = 0;
        HaveShipNum = shipinfo.arg2 + shipinfo.arg3;
        if (ShipNum != null)
        {
            ShipNum.text = shipinfo.arg2 + "[c20e10]-" + shipinfo.arg3 + "[-]";
        }
        SetShipBg(type);
        ISHAveShip();
    }

    /// <summary>
    /// Types 1 to 3 get fixed RGB colors built from hex components; any other type stays white.
    /// </summary>
    private Color GetTypeColor(int type)
    {
        Color color = Color.white;
        switch (type)
        {
            case 1:
                color = new Color(0xEa/255.0f, 0x4f/255.0f, 0x48/255.0f);
                break;
            case 2:
                color = new Color(0x53/255.0f, 0xc9/255.0f, 0x48/255.0f);
                break;
            case 3:
                color = new Color(1.0f, 0xE7/255.0f, 0x45/255.0f);
                break;
        }
        return color;
    }
}
