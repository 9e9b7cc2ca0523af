/*
 * Shows a resource icon and name picked by item type and forwards its button press to the callback
 * given to Init.
 */
using UnityEngine;
using net_pb;

public class OneClickUseItemUI : MonoBehaviour {

    public UITexture m_IconTex;
    public UILabel m_GoodsName;
    public UILabel m_GoodsDes;
    private OnClickUseBtn clickBtn;
    private string IconPath;
    private string OilIconPath = "Textures/Item/ICON-DJ-shiyou";
    private string EleIconPath = "Textures/Item/ICON-DJ-dianli";
    private string UIconPath = "Textures/Item/ICON-DJ-you";

    /// <summary>
    /// Types 1, 2 and 3 set the icon path and text ids 10, 11 and 14; any other type keeps the
    /// previous IconPath and uses text 10.
    /// </summary>
    public void Init(int itemType,OnClickUseBtn onClickUseBtn)
    {
        clickBtn = onClickUseBtn;
        int nameID = 10;
        switch (itemType)
        {
            case 1:
                IconPath = OilIconPath;
                nameID = 10;
                break;
            case 2:
                IconPath = EleIconPath;
                nameID = 11;
                break;
            case 3:
                IconPath = UIconPath;
                nameID = 14;
                break;
                }
        m_IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        m_GoodsName.text = ExlDataMgr.GetText(nameID);
    }

    public void OneClickUse()
    {
        clickBtn();
      }

    /// <summary>
    /// Reloads the icon when its download finishes, comparing names without case so that only this
    /// cell's icon is refreshed.
    /// </summary>
    void DownLoaAssetCallback(string assetName) {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        assetName = assetName.ToLower();
        if(IconPath.ToLower()==assetName)
        m_IconTex.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
      }
    public delegate void OnClickUseBtn();
}
