/*
 * Fills a plane attribute panel from a plane table row and a level: attack and plane count from
 * level-based lookups, a level label colored by quality, and a count of target kinds from the
 * attack type row. Pressing and releasing the count label shows and then closes a text tip.
 */
using UnityEngine;

public class AirPlaneAttributeNode : MonoBehaviour
{
    public UILabel PlaneLevel;
    public UILabel PlaneAtkLabel;
    public UILabel PlaneAtkRange;
    public UILabel PlaneNumLabel;

    public void Initial(ExlRow airRow,int level)
    {
        int quality = (int)airRow.GetRowField(ExlField_AirPlane.PlaneQuality);
        int planeId = (int)airRow.GetRowField(ExlField_AirPlane.PlaneID);

        int atk = ExlField_AirPlane.GetAirPlaneAttack(planeId, level);
        PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(atk);

        string AtkWidthType = string.Empty;
        // Enemy_Eff is a ',' list of ids. A lone -1 leaves the range label empty; otherwise it
        // shows how many ids are not ER_Tank, so three ids with one ER_Tank show "2", and a count
        // of zero leaves it empty.
        string atkType = ExlDataMgr.AttackType.GetRowById((int)airRow.GetRowField(ExlField_AirPlane.AttackWay)).GetRowField(ExlField_AttackType.Enemy_Eff).ToString();
        string[] AtkWidthTypes = atkType.Split(',');
        if (AtkWidthTypes.Length < 2 && int.Parse(AtkWidthTypes[0]) == -1)
        {

        }
        else
        {
            int AtkNum = 0;
            for (int i = 0; i < AtkWidthTypes.Length; i++)
            {
                if (int.Parse(AtkWidthTypes[i]) != (int)EResType.ER_Tank)
                {
                    AtkNum++;
                }
            }
            if (AtkNum > 0)
            {
                AtkWidthType = AtkNum.ToString();
            }

        }
        PlaneAtkRange.text = AtkWidthType;
        PlaneLevel.color = AirItemList.GetqualityLineIcon(quality);
        PlaneLevel.text = " " +  level;

        int nums = ExlField_AirPlane.GetAirPlaneNum(planeId,level);
        PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(nums);
        PlaneNumLabel.color = Color.white; 
    }
    public void ClickAirNumsDown()
    {
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(3280), gameObject, new Vector3(-50, 120, 0), false, true);
    }
    public void ClickAirNumsUp()
    {
        DesTipMgr.CloseTip();
    }
}
