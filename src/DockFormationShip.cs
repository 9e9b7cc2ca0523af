/*
 * Drives one grid slot of a dock formation on screen, showing a ship's portrait, a frame texture
 * and a count label, and reacting to clicks. Callers fill it from server data keyed by GridID,
 * through InitShip, InitNumAndIconByPVE, SetNum or the AlertPrepare and SupportNum initialisers,
 * and most of these end by redrawing the label in SetShipNum. SetShipNum sets Full by comparing
 * ShipNum with a per-slot share of All, then appends coloured extras for prepared, support and
 * reinforcement ships, read from Game.DockMgr. A click either asks to confirm dispatching the
 * formation or opens the ship chooser for this slot. FormatoinInfo is read without a null check in
 * OnClick and SetShipNum, so it must be assigned before either runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockFormationShip : MonoBehaviour
{
    public int GridID;
    public UITexture Icon;
    public int ShipNum;
    int SupportShipNum;
    public UILabel Num;
    public DockFormationInfo FormatoinInfo;
    public GameObject NoShip;
    public GameObject NumBg;
    private net_pb.S2CGridWarShip ShipInfo;

    /// <summary>
    /// Total ship count for the whole formation; one sixth of it is the amount this slot needs to
    /// count as full.
    /// </summary>
    public int All = 0;

    public int ShipId = 0;
    /// <summary>
    /// True unless the slot is empty or under-filled; it starts true in Awake and is recomputed by
    /// InitShip and SetShipNum.
    /// </summary>
    public bool Full;
    public bool DontShowWindow;

    private int FormationID;

    /// <summary>
    /// NGUI colour tags that are put in front of label text; the "[-]" suffix used later closes the
    /// colour again.
    /// </summary>
    string Green = "[9BFF7C]";
    string Red = "[FF5353]";
    string Blue = "[7BCFFF]";

    void Awake()
    {
        Full = true;
    }

    void OnClick()
    {
        if (DontShowWindow)
            return;
        // Formations in state 4 or 5 cannot be edited here, so a message is pushed instead of
        // opening any window.
        if (FormatoinInfo.State == 4 || FormatoinInfo.State == 5)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16025);
            return;
        }
        if (FormatoinInfo != null && FormatoinInfo.ChangeCV())
        {
            MessageCase message = new MessageCase();
            // The confirmation text and button label depend on whether the centred list item has
            // Index 0.
            if (FormatoinInfo.CenterOnChild.centeredObject != null && FormatoinInfo.CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0)
            {
                // The same dialog is used in both branches, and confirming it goes to OnClick2,
                // which dispatches the formation.
                message.Show(ExlDataMgr.GetText(2112), WorldUIMain.Instance.CenterCityUI, OnClick2, null, null, null, ExlDataMgr.GetText(2161));
            }
            else
                message.Show(ExlDataMgr.GetText(2111), WorldUIMain.Instance.CenterCityUI, OnClick2, null, null, null, ExlDataMgr.GetText(2129));
        }
        else
        {
            var ship = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockChooseShipNew");
            DockChooseShipNew s = (DockChooseShipNew)ship;
            // Passes All / 6 as the target count for this slot, the same threshold SetShipNum
            // uses.
            s.InitDockChooseShip(GridID, FormatoinInfo, All / 6, ShipId, ShipNum);
        }
    }

    //开始派遣
    private void OnClick2(object obj)
    {
        // Dispatches only when the formation's OK button is enabled; otherwise an error message is
        // shown.
        if (FormatoinInfo != null && FormatoinInfo.OkBtn.isEnabled)
        {
            FormatoinInfo.IfSendArmy();
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120018);
        }
    }

    /// <summary>
    /// Uses the first entry whose gridId matches this slot to set the ship type; if none matches,
    /// nothing changes.
    /// </summary>
    public void InitShipInAlertPrepare(List<net_pb.S2CGridWarShip> ships)
    {
        foreach (var t in ships)
        {
            if (t.gridId == GridID)
            {
                InitShipInAlertPrepare(t.warShipId);
                break;
            }
        }
    }

    public void InitShipInSupportNum(List<net_pb.PBIntKeyValue> ships)
    {
        foreach (var x in ships)
        {
            if (x.key == GridID)
            {
                ShipNum = x.value;
                // Support counts are shown in blue with thousands separators and are not compared
                // against the full threshold.
                Num.text = Blue + GameCoinUtil.ToQianFenHaoString(ShipNum);
                break;
            }
        }
    }

    /// <summary>
    /// Private overload that takes a ship id; it sets the portrait and frame but leaves the count
    /// label unchanged.
    /// </summary>
    void InitShipInAlertPrepare(int ShipId)
    {
        this.ShipId = ShipId;
        string s = ExlField_Ship.GetResPhotoIcon(ShipId);
        Icon.mainTexture = GameAssetCache.LoadTexture(s, true, true, true, true, true); ;
        SetShipBg();
    }

    public void InitShipInAlertPrepareNum()
    {
        foreach (var x in Game.DockMgr.PrepareList)
        {
            if (x.key == GridID)
            {
                ShipNum = x.value;
                Num.text = Green + GameCoinUtil.ToQianFenHaoString(ShipNum);
                // The placeholder is shown only when the prepared count for this grid is zero or
                // negative.
                if (ShipNum > 0)
                {
                    NoShip.gameObject.SetActive(false);
                }
                else
                {
                    NoShip.gameObject.SetActive(true);
                }
                break;
            }
        }
    }

    public void InitShip(net_pb.S2CGridWarShip shipinfo, int all)
    {
        All = all;
        if (shipinfo != null)
        {
            this.ShipId = shipinfo.warShipId;
            this.ShipInfo = shipinfo;
            ShipNum = shipinfo.num;
            string s = ExlField_Ship.GetResPhotoIcon(ShipId);
            Icon.mainTexture = GameAssetCache.LoadTexture(s, true, true, true, true, true); ;
            SetShipBg();
        }
        else
        {
            // With no ship data, the slot counts as not full only if the formation expects ships
            // (All > 0).
            if (All > 0)
                Full = false;
            else
                Full = true;
        }
        SetShipNum();
    }

    /// <summary>
    /// Stores the values only; the icon and label are not refreshed until InitWarShipDetail or
    /// SetShipNum runs.
    /// </summary>
    public void InitNumAndIcon(int id, int num, int all)
    {
        ShipId = id;
        All = all;
        ShipNum = num;
    }
    public void InitNumAndIconByPVE(int id, int num, int all)
    {
        ShipId = id;
        All = all;
        ShipNum = num;
        string s = ExlField_Ship.GetShipIcon(id);
        Icon.mainTexture = GameAssetCache.LoadTexture(s, true, true, true, true, true); ;
        SetShipBg();
        SetShipNum();
    }
    public void SetNum(int num)
    {
        ShipNum = num;
        SetShipNum();
    }
    public void SetAllNum(int num)
    {
        All = num;
    }
    public void InitWarShipDetail(bool isPVE = false)
    {
        if(NumBg !=null)
            NumBg.SetActive(true);
        NoShip.SetActive(false);
        Num.gameObject.SetActive(true);
        Num.text = ShipNum.ToString();
        // In PVE, a zero count hides the number and shows the placeholder, but only when a NumBg
        // object exists.
        if (ShipNum == 0 && isPVE && NumBg != null)
        {
            Num.gameObject.SetActive(false);
            if (NumBg != null)
                NumBg.SetActive(false);
            NoShip.SetActive(true);
        }
        string s = ExlField_Ship.GetResPhotoIcon(ShipId);
        Icon.mainTexture = GameAssetCache.LoadTexture(s, true, true, true, true, true);
        SetShipBg();
        var pMono = gameObject.GetComponent<ShiporAirDes>();
        if (pMono != null)
            pMono.des = ExlField_Ship.GetShipName(ShipId);
    }

    void SetShipBg()
    {
        string aliceblue = "Textures/NewCommonIcons/TY_jianchuan_huang";
        string aliceorange = "Textures/NewCommonIcons/TY_jianchuan_hong";
        string alicegreen = "Textures/NewCommonIcons/TY_jianchuan_lv";
        // Picks one of three frame textures by ShipId modulo 3; for example, id 7 gives 1 and
        // loads the second path. A negative id gives a negative remainder and falls to the last
        // branch.
        if (ShipId % 3 == 0)
        {
            gameObject.GetComponent<UITexture>().mainTexture =GameAssetCache.LoadTexture(aliceblue, true, true, true, true, true);
        }
        else if (ShipId % 3 == 1)
        {
            gameObject.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(aliceorange, true, true, true, true, true);
        }
        else
        {
            gameObject.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(alicegreen, true, true, true, true, true);
        }
    }

    public void InitFormationID(int temp)
    {
        FormationID = temp;

        // Hides the portrait; SetShipNum shows it again the next time it runs.
        Icon.gameObject.SetActive(false);
    }

    public void OnClickPveDes()
    {
        // Id 0 means no ship, so no tooltip opens; an id with no table row also returns silently.
        if (ShipId != 0)
        {
            ExlData exlShip = ExlDataMgr.Ship;
            ExlRow row = exlShip.GetRowById(ShipId);
            if (row == null)
                return;
            var ship = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PVE/PveShipDesTips");
            PveShipDesTips s = (PveShipDesTips)ship;
            s.Init(row);
        }
    }


    void SetShipNum()
    {
        Icon.gameObject.SetActive(true);
        NoShip.SetActive(false);
        // An empty formation or state 0 shows "0" and counts as full, so no threshold check or
        // extras run.
        if (All == 0 || FormatoinInfo.State == 0)
        {
            Num.text = "0";
            Full = true;
            return;
        }
        // Threshold example: with All = 60 the slot needs 10, so ShipNum 7 is drawn red with Full
        // false, and ShipNum 10 is drawn plain with Full true.
        if (ShipNum < (All / 6))
        {
            Full = false;
            Num.text = Red + ShipNum.ToString() + "[-]";
        }
        else
        {
            Full = true;
            Num.text = ShipNum.ToString();
        }
        SupportShipNum = 0;
        // There is no break, so if several support entries match this formation and grid, the last
        // one wins.
        foreach (var temp in Game.DockMgr.SupportArmy)
        {
            if (temp.arg1 == FormationID && temp.arg2 == GridID)
            {
                SupportShipNum = temp.arg3;
            }
        }
        // Only the alert formation shows prepared (green) and reinforcement (blue) extras; other
        // formations can show only the support extra.
        if (FormatoinInfo.FormationID == Game.DockMgr.AlertFormationID)
        {
            if (FormatoinInfo.State != 4 && FormatoinInfo.State != 5)
            {
                foreach (var t in Game.DockMgr.PrepareList)
                {
                    // While the formation is marching, being sent, or in the first peace time, the
                    // prepared bonus is skipped.
                    if (FormatoinInfo.IsMarching || FormatoinInfo.SendArmy||DockUI.IsFristPeaceTime) break;
                    if (t.key == GridID)
                    {
                        if (t.value != 0)
                            Num.text = Num.text + Green + "+" + t.value + "[-]";
                        break;
                    }
                }
            }
            // State 5 shows the support count; reinforcements are added only when the formation is
            // neither in state 4 or 5 nor marching or sending.
            if (FormatoinInfo.State == 5 && SupportShipNum > 0)
            {
                Num.text = Num.text + Blue + "+" + SupportShipNum + "[-]";
            }
            else if (FormatoinInfo.State != 5 && FormatoinInfo.State != 4 && (!FormatoinInfo.IsMarching && !FormatoinInfo.SendArmy))
            {
                var t = Game.DockMgr.GetAllReinforcesArmy(GridID);
                if (t != 0)
                {
                    Num.text = Num.text + Blue + "+" + t + "[-]";
                }
            }
        }
        else if (FormatoinInfo.State == 5 && SupportShipNum > 0)
        {
            Num.text = Num.text + Blue + "+" + SupportShipNum + "[-]";
        }

    }
}
