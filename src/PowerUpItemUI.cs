/*
 * Fills one power-up suggestion row from a PowerUp table line: translated title, context and
 * button text, plus an icon texture. The row's ID picks which handler name its UIButtonMessage
 * sends, and the GameObject's name gets the ID appended. Icon downloads that finish later come
 * back through DownLoadAssetCallback, which reloads the texture when the name matches the current
 * icon path.
 */
using UnityEngine;

public class PowerUpItemUI : MonoBehaviour
{

    public UILabel LabelName;
    public UITexture TextureRes;
    public UILabel LabelContext;

    public UILabel LabelButton;

    private string _JumpPrefab;

    private string _CurrItemIcon;

    public void Init(ExlRow line)
    {
        // A null line leaves the row untouched.
        if (line == null)
        {
            return;
        }



        if (LabelName != null)
        {
            LabelName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PowerUp.Title).ToString());
        }
        if (TextureRes != null)
        {
            _CurrItemIcon = line.GetRowField(ExlField_PowerUp.Res).ToString();
            TextureRes.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (LabelContext != null)
        {
            LabelContext.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PowerUp.Context).ToString());
        }
        if (LabelButton != null)
        {
            LabelButton.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PowerUp.ButtonName).ToString());
            // IDs 1 to 4 map to the plane, ship, carrier and technology handlers; other IDs keep
            // the prefab's function name. The name is sent to the button's target, which PowerUpUI
            // sets to itself, and this mapping only runs when LabelButton is present.
            if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 1) {
                gameObject.GetComponent<UIButtonMessage>().functionName = "clickPlaneBtn";

            }
            if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 3)
            {
                gameObject.GetComponent<UIButtonMessage>().functionName = "clickCarrierBtn";

            }
            if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 2)
            {
                gameObject.GetComponent<UIButtonMessage>().functionName = "clickShipBtn";

            }
            if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 4)
            {
                gameObject.GetComponent<UIButtonMessage>().functionName = "clickTechnologyBtn";

            }
        }
        _JumpPrefab = line.GetRowField(ExlField_PowerUp.JumpPrefab).ToString();
        // Appends rather than replaces, so calling Init again on the same row adds a second ID,
        // e.g. "Item" becomes "Item2" and then "Item23".
        name += line.GetRowField(ExlField_PowerUp.ID).ToString();
    }
    private void DownLoadAssetCallback(string assetName)
    {
        // The comparison ignores case, and an empty name is ignored.
        if (!string.IsNullOrEmpty(assetName) && _CurrItemIcon.ToLower() == assetName.ToLower())
        {
            if (TextureRes != null)
            {
                TextureRes.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }

    }
    private void OnClickJumpPrefab()
    {

    }
}
