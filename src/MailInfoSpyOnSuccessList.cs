/*
 * Fills one row of a scouting troop list, and the type chooses which labels show. Type 0 shows a
 * troop type, 1 a troop name, 2 a player name, 3 a name with a rounded count and 4 a name with an
 * exact count.
 */
using UnityEngine;
using System;
using net_pb;

public class MailInfoSpyOnSuccessList : MonoBehaviour
{
    public UILabel TroopsTypeLab;

    public UILabel TroopsName;

    public UILabel TroopsCount;

    void Start ()
    {

    }

    /// <summary>
    /// tInfo must be non-null for types 1, 3 and 4, and name is read only for type 2. Any other
    /// type changes nothing.
    /// </summary>
    public void InitMailInfoSpyOnSuccessList ( int type, int troopsType = 0, S2CTroopInfo tInfo = null, string name = "" )
    {
        if ( type == 0 )    //队伍类型
        {
            TroopsName.gameObject.SetActive(false);
            TroopsCount.gameObject.SetActive(false);

            TroopsTypeLab.text = ExlField_Troop.GetTroopsType(troopsType);
        }
        else if ( type == 1 )   //兵种名称
        {
            TroopsTypeLab.gameObject.SetActive(false);
            TroopsCount.gameObject.SetActive(false);

            TroopsName.text = ExlField_Troop.GetTroopName(tInfo.id);
        }
        else if ( type == 2 )   //玩家名称
        {
            TroopsTypeLab.gameObject.SetActive(false);
            TroopsCount.gameObject.SetActive(false);

            TroopsName.text = name;
        }
        else if ( type == 3 )   //估算数量
        {
            TroopsTypeLab.gameObject.SetActive(false);

            TroopsName.text = ExlField_Troop.GetTroopName(tInfo.id);

            if (tInfo.count.ToString().Length == 1)
            {
                TroopsCount.text = "about 1";
            }
            else
            {
                // divisor is 10 to the power (digits - 2), so the count keeps its two leading digits
                // and the rest are shown as zeros. For example, 45678 has 5 digits, so divisor is
                // 1000, 45678/1000 is 45, and the text is "about 45000".
                int divisor = int.Parse(string.Format("1{0:d" + (tInfo.count.ToString().Length - 2) + "}", 0));
                // The quotient is floored and the same number of zeros, digits minus two, is
                // appended. For 123 the divisor is 10, 123/10 floors to 12, and the text is about
                // 120.
                TroopsCount.text = "about " + Math.Floor(tInfo.count / (float)divisor) + string.Format("{0:d" + (tInfo.count.ToString().Length - 2) + "}", 0);
            }
        } 
        else if (type == 4)
        {
            TroopsTypeLab.gameObject.SetActive(false);

            TroopsName.text = ExlField_Troop.GetTroopName(tInfo.id);
            // Type 4 keeps TroopsCount visible and shows the exact count as formatted by
            // GameCoinUtil.ToQianFenHaoString.
            TroopsCount.text = GameCoinUtil.ToQianFenHaoString( tInfo.count );
        }
    }
}
