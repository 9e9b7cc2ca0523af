/*
 * Shows one warship slot whose detail depends on a level: the icon, name and name color need a
 * level above 10, and the count needs a level above 15 or type 4. SetSprActivity separately
 * toggles a disabled overlay.
 */
using UnityEngine;

public class WatchTowerSubShip : MonoBehaviour
{
    public UITexture ShipHead;
    public UILabel ShipNum;
    public UILabel ShipName;
    public UISprite ShipNumBg;
    public UITexture ShipDisableSpr;
    private int warShipId = 0;

    public void Init(net_pb.S2CGridWarShip ship,int level,int type = 0)
    {
        // The count is hidden first, so a reused slot never keeps an old count. For example, level
        // 12 with type 0 shows icon and name without a count, while level 8 with type 4 shows only
        // the count and leaves the icon as it was.
        ShipNumBg.gameObject.SetActive(false);
        ShipNum.gameObject.SetActive(false);
        if (level > 10)
        {
            string iconName = ExlField_Ship.GetShipIcon(ship.warShipId);
            ShipHead.mainTexture = GameAssetCache.LoadTexture(iconName, true, true, true, true, true);
            ShipName.text = ExlDataMgr.GetTranslation(ExlField_Ship.GetShipName(ship.warShipId));
            SetShipNameColor(ship.warShipId);
        }
        if (level>15 || type == 4)
        {
            ShipNumBg.gameObject.SetActive(true);
            ShipNum.gameObject.SetActive(true);
            ShipNum.text = ship.num.ToString();
        }
    }
    /// <summary>
    /// IDs 1 to 15 get one of three colors in steps of three, e.g. 1, 4 and 7 share a color; any
    /// other ID keeps the label's current color.
    /// </summary>
    private void SetShipNameColor(int TypeId)
    {
        switch (TypeId)
        {
            case 1:
            case 4:
            case 7:
            case 10:
            case 13:
                ShipName.color = new Color(234 / 255f, 79 / 255f, 72 / 255f, 255 / 255f);
                break;
            case 2:
            case 5:
            case 8:
            case 11:
            case 14:
                ShipName.color = new Color(83 / 255f, 201 / 255f, 88 / 255f, 255 / 255f);
                break;
            case 3:
            case 6:
            case 9:
            case 12:
            case 15:
                ShipName.color = new Color(226 / 255f, 194 / 255f, 97 / 255f, 255 / 255f);
                break;
        }
    }
    public void SetSprActivity(bool flag)
    {
        ShipDisableSpr.gameObject.SetActive(flag);
    }
}
