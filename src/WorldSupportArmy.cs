/*
 * Shows a reinforcement march that is already under way, without letting it be edited. It copies
 * the ship type and troop count for each grid slot from a PBMarchInfo into the slot widgets, then
 * writes the total troop count and the march speed to two labels.
 */
using UnityEngine;

public class WorldSupportArmy : ComponentBase
{
    public UILabel Speed;          //行军速度
    public UILabel ArmNum;         //军队数量
    public DockFormationShip[] Ships;
    public void Close()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    /// <summary>
    /// A slot with no matching key in info.ship keeps its previous ShipId. A slot with no matching
    /// key in info.troop gets no count and is not redrawn.
    /// </summary>
    public void InitSupportArmy(net_pb.PBMarchInfo info)
    {
        int ArmAllNum = 0;
        for (int i = 0; i < Ships.Length; i++)
        {
            foreach (var item in info.ship)
            {
                if (item.key == Ships[i].GridID)
                {
                    Ships[i].ShipId = item.value;
                    break;
                }
            }
        }
        for (int i = 0; i < Ships.Length; i++)
        {
            foreach (var item in info.troop)
            {
                if (item.key == Ships[i].GridID)
                {
                    Ships[i].ShipNum = item.value;
                    // The total only counts troops whose key matches a slot's GridID, so troops
                    // for grids outside Ships never reach ArmNum.
                    ArmAllNum += item.value;
                    Ships[i].InitWarShipDetail(false);
                    break;
                }
            }
        }
        Speed.text = GameCoinUtil.ToQianFenHaoString(Mathf.RoundToInt(info.speed / float.Parse(ExlField_GameConfig.GetArg2(17)))) + " " + ExlDataMgr.GetText(4901);//每小时
        ArmNum.text = GameCoinUtil.ToQianFenHaoString(ArmAllNum);
    }
}
