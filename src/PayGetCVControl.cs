/*
 * Shows a CV reward tile. Init looks up the CV's quality and shows that many star sprites in
 * StarGrid. SetIsActive recolours the tile for the selected or unselected state, and OnClickCVDes
 * opens a detail panel for the stored CV id. Stars are pooled in a six-slot array and reused
 * across calls: all are hidden, then as many as needed are reactivated.
 */
using UnityEngine;
using net_pb;

public class PayGetCVControl : MonoBehaviour
{
    public UITexture CVIcon;

    public UILabel CVName;

    public UISprite CVPinZhiDi;

    public UIGrid StarGrid;

    private int curCVInfoId;

    GameObject _StarPrefab;

    /// <summary>
    /// Slots fill from index 0 and stay filled, because stars are hidden rather than destroyed.
    /// </summary>
    UISprite[] _StarGridChilds = new UISprite[6];

    public void Init(int infoId)
    {
        curCVInfoId = infoId;

        int qualityOld = ExlField_CVData.GetQuality(infoId);

        SetStarByQualityOld(qualityOld);
    }

    public void SetStarByQualityOld(int qualityOld)
    {
        int indexSprite = 0;

        if (StarGrid == null)
        {
            return;
        }

        // Every pooled star is hidden first, so a lower quality on a later call shows fewer stars.
        // After quality 3, a call with quality 2 hides all three stars and reactivates slots 0 and
        // 1.
        SetStarsActive(false);

        for (int i = 0; i < qualityOld; i++)
        {
            UISprite qualityButton = GetFreeStar();

            // Stars are named star0, star1 and so on, in display order.
            qualityButton.gameObject.name = "star" + indexSprite;

            indexSprite += 1;
        }
        StarGrid.Reposition();
    }

    private UISprite GetFreeStar()
    {
        int indexsp = 0;
        // Searches slots in order and stops at the first empty slot, where a newly created star is
        // stored. The prefab is loaded only the first time a star has to be created.
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            indexsp = i;
            if (_StarGridChilds[i] == null)
            {
                break;
            }

            if (_StarGridChilds[i].gameObject.activeSelf == false)
            {
                _StarGridChilds[i].gameObject.SetActive(true);
                return _StarGridChilds[i];

            }
        }
        if (_StarPrefab == null)
        {
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true) as GameObject;
        }

        GameObject child = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (child == null)
        {
            return null;
        }
        UISprite planeChild = child.GetComponent<UISprite>();

        if (indexsp > _StarGridChilds.Length - 1)
        {
            return null;
        }
        else
        {
            _StarGridChilds[indexsp] = planeChild;
            return _StarGridChilds[indexsp];
        }
    }
    private bool ChangParent = false;
    private void SetStarsActive(bool active)
    {
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            if (_StarGridChilds[i] != null && _StarGridChilds[i].gameObject.activeSelf != active)
            {
                _StarGridChilds[i].gameObject.SetActive(active);
            }
        }
    }
    #region 点击事件


    /// <summary>
    /// 设置是否被选中
    /// </summary>
    /// <param name="active"></param>
    public void SetIsActive(bool active,int qua)
    {
        // Unselected turns the icon and quality background black and the name grey (144/255, about
        // 0.56, per channel). Selected restores white and colours the quality background by qua,
        // for values 2 to 5 only. Any other qua leaves that background's colour unchanged, for
        // example still black after a deselect.
        if (active == false)
        {


            if (CVIcon != null)
            {
                CVIcon.color = new Color(0, 0, 0);
            }

            if (CVName != null)
            {
                CVName.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }

            if (CVPinZhiDi != null)
            {
                CVPinZhiDi.color = new Color(0, 0, 0);
            }

        }
        else
        {
            if (CVIcon != null)
            {
                CVIcon.color = new Color(1, 1, 1);
            }

            if (CVName != null)
            {
                CVName.color = new Color(1, 1, 1);
            }

            if (qua == 2)
            {
                CVPinZhiDi.color = new Color(24f / 255f, 141f/255f, 4f / 255f);
            }
            else if (qua == 3)
            {
                CVPinZhiDi.color = new Color(16f / 255f, 97f/255f, 173f / 255f);
            }
            else if (qua == 4)
            {
                CVPinZhiDi.color = new Color(137f / 255f, 31f/255f, 130f / 255f);
            }
            else if (qua == 5)
            {
                CVPinZhiDi.color = new Color(212f / 255f, 75f/255f, 0f / 255f);
            }
            

        }
    }
    public void SetDesActive(bool active)
    {
    }

    private void OnClickCVDes()
    {
        // The panel gets only the CV id, with fixed level 1, exp 0 and colour quality 1.
        S2CAirCraftCarrier tmpsThd = new S2CAirCraftCarrier();
        tmpsThd.exp = 0;
        tmpsThd.infoId = curCVInfoId;
        tmpsThd.level = 1;
        tmpsThd.colorQuality = 1;

        ComponentBase ui0 = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel", 0);
        CVDesOtherPanel ui2 = ui0 as CVDesOtherPanel;

        ui2.Init(tmpsThd, true);

    }

    #endregion
}
