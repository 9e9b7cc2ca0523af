/*
 * Fills one row of the player's own capsule toy history. It formats the record time, prefixes the
 * item name with a color tag for its quality, and switches the background sprite by row parity.
 */
using UnityEngine;

public class CapsuleToysSelfGetList : MonoBehaviour {
    public UILabel TimeLabel;
    public UILabel DesLabel;
    public UISprite BgSpr;

    public void Init(int index, net_pb.PBGashaponRecord record) {
        TimeLabel.text = record.recordTime.ToTimeFormatString(3);

        int qua = ExlField_EggItem.GetEggItemQua(record.orderId);
        DesLabel.text = string.Format(ExlDataMgr.GetText(2000536), getItemColor(qua) + ExlField_Item.GetItemName(record.itemId, record.itemNum));

        // Even indexes get one sprite and odd indexes the other, which stripes the list.
        if (index % 2 == 0) {
            BgSpr.spriteName = "TY-xinxishensedi";
        } else {
            BgSpr.spriteName = "TY-gonggongdi";
        }
    }

    /// <summary>
    /// Maps quality 0 to 5 to an NGUI [RRGGBB] color tag, with 0 and 1 sharing one color. Any other
    /// value returns an empty string, so the name keeps the label's own color.
    /// </summary>
    private string getItemColor(int qua) {
        if (qua == 0 || qua == 1) {
            return "[D2D2D2]";
        } else if (qua == 2) {
            return "[4CFB14]";
        } else if (qua == 3) {
            return "[40A4FF]";
        } else if (qua == 4) {
            return "[FF47F2]";
        } else if (qua == 5) {
            return "[FF9A01]";
        }
        return string.Empty;
    }
}
