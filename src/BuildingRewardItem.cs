/*
 * Fills one row of a building reward list with a title, a value and an optional icon, alternating
 * the background by index.
 */
using UnityEngine;

public class BuildingRewardItem : MonoBehaviour
{
    public UILabel Title;
    public UILabel num;
    public UITexture typeIcon;
    public UISprite BgSpr;

    public void InitReward(string title, string value, string resPath, int index)
    {
        Title.text = title + ":";
        num.text = value.ToString();
        // An empty path or "0" skips loading, leaving the icon's existing texture.
        if (resPath != string.Empty && resPath != "0")
        {
            typeIcon.mainTexture = GameAssetCache.LoadTexture(resPath);
        }

        // Even indexes use one background sprite and odd ones the other, giving striped rows.
        if (index % 2 == 0)
        {
            BgSpr.spriteName = "TY_wenzidi1";
        }
        else
        {
            BgSpr.spriteName = "a0";
        }
    }
}
