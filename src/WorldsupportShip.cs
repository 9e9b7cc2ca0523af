/*
 * One ship cell in a support or rally-defence troop picker. InitShip binds the cell to its owning
 * WorldSupportArmyUI or RallyDefendInfo and draws its icon and Count/All. SetNum changes the
 * chosen count and lets the owners recount. OnClick opens the detail window for unlocked ships and
 * passes this cell along.
 */
using UnityEngine;

public class WorldsupportShip : MonoBehaviour
{
    public int GridID;
    public int ShipId;
    public int Count;
    public int All;
    public UITexture Icon;
    public UITexture IconBack;
    public UILabel Num;
    WorldSupportArmyUI SupportUI;
    RallyDefendInfo Defenceinfo;
    string Green = "[45F72E]";
    string Red = "[C20E10]";
    string Blue = "[A0FF83]";
    private bool IsPveRally;

    public void InitShip(WorldSupportArmyUI Supportui, int shipId, int all, RallyDefendInfo defenceinfo = null,
        bool IsPvERally = false)
    {
        GameDebug.Log("Shipid" + shipId + " All" + all);
        IsPveRally = IsPvERally;
        SupportUI = Supportui;
        Defenceinfo = defenceinfo;
        ShipId = shipId;
        All = all;
        // Count is not reset here, so the label starts from whatever Count already holds, 0 by
        // default.
        Num.text = Blue + Count + "/" + All;
        InitShipID(ShipId);
    }

    void InitShipID(int ShipId)
    {
        string Res = ExlField_Ship.GetResPhotoIcon(ShipId);
        Icon.mainTexture = GameAssetCache.LoadTexture(Res);
        // The background follows ShipId modulo 3; for example, 7 gives 1 and the second texture. A
        // negative id gives a negative remainder in C#, so it falls to the last branch.
        if (ShipId%3 == 0)
        {
            IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_jianchuan_huang");
        }
        else if (ShipId%3 == 1)
        {
            IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_jianchuan_hong");
        }
        else
        {
            IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_jianchuan_lv");
        }
    }

    /// <summary>
    /// With refreshall false, only this label changes and neither owner's InitNums runs.
    /// </summary>
    public void SetNum(int Count,bool refreshall=true)
    {
        this.Count = Count;
        Num.text = Blue + Count + "/" + All;
        if (refreshall)
        {
            if (SupportUI != null)
            {
                SupportUI.InitNums();
            }
            if (Defenceinfo != null)
            {
				Defenceinfo.InitNums();
            }
		}
    }

    public void OnClick()
    {
        // Locked ships push message -11401 and open nothing.
        if (Game.BarrackMgr.GetIfUnlock(ShipId) == false)
        {
            MessageTotalMgr.Instance.PushMessage(-11401);
            return;
        }
        var _WorldSupportShipDetail =
              WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldSupportShipDetail") as
                  WorldSupportShipDetail;
        if (_WorldSupportShipDetail == null)
        {
            return;
        }
        // Passes this cell along with its current count and grid id, so the detail window works on
        // this cell.
        _WorldSupportShipDetail.InitSupportArmy(SupportUI, this, ShipId, All, Count, GridID, Defenceinfo,
            IsPveRally);
    }
}
