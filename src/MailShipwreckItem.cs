/*
 * Shows one lost-ship entry built from a "shipId:count" string: the count with a minus sign, the
 * translated ship name coloured by ship id, and the ship icon and background. Both textures load
 * as temporary assets through one shared download callback, which reloads whichever texture's path
 * matches the finished asset.
 */
using UnityEngine;
using net_pb;

public class MailShipwreckItem : MonoBehaviour
{
    public UITexture ShipIcon;
    public UILabel ShipNum;
    public UILabel ShipName;
    public UITexture ShipBG;

    private string IconPath;

    private string IconbgPath;

    /// <summary>
    /// 船型ID
    /// </summary>
    private int ShipID;
    /// <summary>
    /// 表格
    /// </summary>
    private ExlRow row;

    /// <summary>
    /// 初始化舰船显示
    /// </summary>
    /// <param name="IdAndNum">舰船id:损失数量</param>
    public void Init(string IdAndNum)
    {
        string[] newstr = IdAndNum.Split(new char[] { ':' });
        // Input that does not split into exactly two parts is ignored; e.g. "12:5" gives ship 12
        // and shows "-5", while a non-numeric id makes int.Parse throw.
        if (newstr != null && newstr.Length == 2)
        {
            ShipID = int.Parse(newstr[0]);
            ShipNum.text = "-" + newstr[1];
            row = ExlDataMgr.Ship.GetRowById(ShipID);
            if (row == null)
            {
                return;
            }
            ShipName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Ship.ShipName).ToString());

            // The colour is chosen from ShipID modulo 3, e.g. ship 12 gives 0.
            ShipName.color = ExlField_Ship.setTypeColor(ShipID % 3);

            IconPath = row.GetRowField(ExlField_Ship.ResPhoto).ToString();
            ShipIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, downLoadEndCallback: DownLoaAssetCallback, isTemporary: true);

            IconbgPath = ExlField_Ship.GetShipBgName(ShipID);
            ShipBG.mainTexture = GameAssetCache.LoadTexture(IconbgPath, downLoadEndCallback: DownLoaAssetCallback, isTemporary: true);
        }
    }

    private void DownLoaAssetCallback(string assetName)
    {
        // Paths are compared case-insensitively, and both are checked because one callback serves
        // the icon and the background.
        if (string.IsNullOrEmpty(assetName))
            return;
        assetName = assetName.ToLower();

        if (IconPath.ToLower() == assetName)
        {
            ShipIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, downLoadEndCallback: DownLoaAssetCallback, isTemporary: true);
        }
        if (IconbgPath.ToLower() == assetName)
        {
            ShipBG.mainTexture = GameAssetCache.LoadTexture(IconbgPath, downLoadEndCallback: DownLoaAssetCallback, isTemporary: true);
        }
    }
}
