/*
 * Switches one list item between two display modes. Type 1 shows the _jfe background and pay
 * button and hides the name sprite and the _sbl objects; type 2 does the reverse. In type 1 the
 * background texture is requested from GameAssetCache with DownLoadAssetCallback as the completion
 * callback, and that callback assigns the texture again when the matching asset is reported.
 */
using UnityEngine;
using System;
public class CvGoldBuyItemChild : MonoBehaviour {
    public UILabel CVNameLab;
    public GameObject CVNameSpr;
    public GameObject CVStarObj;
    public GameObject BgSpr_jfe;
    public GameObject PayBtn_jfe;
    public GameObject BgSpr_sbl;
    public GameObject PayBtn_sbl;
    /// <summary>
    /// Asset path of the type 1 background. DownLoadAssetCallback compares incoming asset names
    /// against it without regard to case.
    /// </summary>
    const string BgSpr_jfe_path = "Textures/NewCommonIcons/FF-hangmu";
    /// <summary>
    /// A type other than 1 or 2 changes nothing, so every object keeps its current active state.
    /// </summary>
    public void Init(int type)
    {
        if (type == 1)
        {
            if (CVNameSpr != null)
            {
                CVNameSpr.SetActive(false);
            }
            if (BgSpr_jfe != null)
			{
                BgSpr_jfe.SetActive(true);
                // The callback passed here loads the texture again once the asset is reported, so
                // the texture assigned now can be replaced later.
                BgSpr_jfe.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(BgSpr_jfe_path, true,true,true,true,true,null,new DownLoadEndCallback(DownLoadAssetCallback));
            }
            if (PayBtn_jfe != null)
            {
                PayBtn_jfe.SetActive(true);
            }

            if (BgSpr_sbl != null)
            {
                BgSpr_sbl.SetActive(false);
            }
            if (PayBtn_sbl != null)
            {
                PayBtn_sbl.SetActive(false);
            }
        }
        else if (type == 2)
        {
            if (CVNameSpr != null)
            {
                CVNameSpr.SetActive(true);
            }
            if (BgSpr_jfe != null)
            {
                BgSpr_jfe.SetActive(false);
            }
            if (PayBtn_jfe != null)
            {
                PayBtn_jfe.SetActive(false);
            }

            if (BgSpr_sbl != null)
            {
                BgSpr_sbl.SetActive(true);
            }
            if (PayBtn_sbl != null)
            {
                PayBtn_sbl.SetActive(true);
            }
        }
    }
    private void DownLoadAssetCallback(string assetName)
    {
        // Both names are lowercased, so a notification that differs only in case still matches. A
        // null or empty name is ignored.
        if (!string.IsNullOrEmpty(assetName) && CvGoldBuyItemChild.BgSpr_jfe_path.ToLower() == assetName.ToLower())
        {
            if (this.BgSpr_jfe != null)
            {
                // The reload passes the same callback again, so each matching notification leads
                // to another reload.
                this.BgSpr_jfe.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(BgSpr_jfe_path, true,true,true,true,true,null,new DownLoadEndCallback(DownLoadAssetCallback));
            }
        }
    }
}
