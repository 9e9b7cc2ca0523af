/*
 * Fills a carrier info panel from a server carrier record and its CVData table row: quality tint,
 * a row of star sprites on a stretched background, name, level, body icon and an experience bar.
 * Both public Init methods look the row up by infoId and run the same setter sequence, differing
 * only in the quality tint they pass. Star sprites are pooled in _StarGridChilds and created on
 * demand from a prefab loaded once. The icon helper is likewise created once under IconTexture and
 * refreshed on later calls.
 */
using UnityEngine;

public class CVBasicInfoUI : CVSortSpColor
{
    public GameObject IconTexture;
    public UITexture CVPinZhiBigDi;
    public UISprite CVPinZhiDi;
    public UILabel CVBaseNameLabel;
    public UILabel CVBaseLevelLabel;
    public UISlider ExpSlider;
	public UILabel CvExp;
	
	public UIGrid StarGrid;//品阶
    public UISprite StarBgLeft;                         // 黄色星底左
    public UISprite StarBgRight;                        // 黄色星底右
    public int StarBgWidth = 15;                // 每加一级的宽度增量

    private GameObject _StarPrefab;                     // 星星预制
    public UISprite[] _StarGridChilds = new UISprite[6];// 星星集合
    /// <summary>
    /// -1 means not captured yet. The first sizing call stores the width of StarBgLeft, or of
    /// StarBgRight if there is no left sprite, and every later width is computed from it rather
    /// than from the already resized width.
    /// </summary>
    private int _StarBgInitWidth = -1;                  // 星底初始宽度

    private ExlRow _CVBaseDataRow;
	
    private string _CurrIconTexture;
    private CreateModelHelper _moduleHelper;

    /// <summary>
    /// The tint uses colorQuality + 1, so this panel shows the tint one step above the carrier's
    /// current colorQuality (colorQuality 2 gives the tint for 3), unlike InitCurrentQuality.
    /// </summary>
    public void Init(net_pb.S2CAirCraftCarrier info, ExlRow row)
    {
        _CVBaseDataRow = ExlDataMgr.CVData.GetRowById(info.infoId); 
        SetQualityColor(info.colorQuality + 1);
        // The star count comes from the table's CVQuality_New field, not from the server record.
        SetStarByQualityOld((int)_CVBaseDataRow.GetRowField(ExlField_CVData.CVQuality_New));
        SetCVBaseName(_CVBaseDataRow);
        SetCVBaseLevel(info.level);
        SetCVIcon(_CVBaseDataRow);        
        SetExpSlider(info, _CVBaseDataRow);       
    }

    public void InitCurrentQuality(net_pb.S2CAirCraftCarrier info)
    {
        _CVBaseDataRow = ExlDataMgr.CVData.GetRowById(info.infoId);
        SetQualityColor(info.colorQuality);
        SetStarByQualityOld((int)_CVBaseDataRow.GetRowField(ExlField_CVData.CVQuality_New));
        SetCVBaseName(_CVBaseDataRow);
        SetCVBaseLevel(info.level);
        SetCVIcon(_CVBaseDataRow);
        SetExpSlider(info, _CVBaseDataRow);
    }

    public void SetExpSlider(net_pb.S2CAirCraftCarrier info, ExlRow cvDataRow)
    {
        if (ExpSlider == null)
        { return; }
		
        // The cap for the current level at this carrier's table quality; exp 500 against a cap of
        // 2000 sets the slider to 0.25.
        long Max_Quality_exp = ExlField_CVLevel.GetMaxExpByLv((int)cvDataRow.GetRowField(ExlField_CVData.CVQuality_New), info.level);
        // Multiplying by 1f forces float division, since long division would truncate every
        // partial fill to 0.
        ExpSlider.value = (info.exp * 1f) / (Max_Quality_exp * 1.0f);
		
		if (CvExp != null)
        {
            // The label shows text 5044, then exp and cap, each passed through
            // GameCoinUtil.ToQianFenHaoString and joined by "/".
            CvExp.text = string.Format("{0}{1}{2}{3}", ExlDataMgr.GetText(5044), GameCoinUtil.ToQianFenHaoString(info.exp), "/", GameCoinUtil.ToQianFenHaoString(Max_Quality_exp));
        }
    }

    /// <summary>
    /// Quality 1 to 6 picks tints for the large and small backgrounds and passes colors to the
    /// base-class SetPinColor and SetDiColor. Small-background tints from 2 upward carry alpha
    /// 180/255. Any other value changes nothing and leaves the previous colors in place.
    /// </summary>
    private void SetQualityColor(int quality)
    {
        if (quality == 1)
        {
            CVPinZhiBigDi.color = new Color(1, 1, 1);
            CVPinZhiDi.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f);
            SetPinColor(Color.white);
            SetDiColor(new Color(1, 1, 1));
        }
        else if (quality == 2)
        {
            CVPinZhiBigDi.color = new Color(159.0f / 255.0f, 1, 131.0f / 255.0f);
            CVPinZhiDi.color = new Color(33.0f / 255, 150.0f / 255, 41.0f / 255, 180.0f / 255);
            SetPinColor(new Color(159.0f / 255.0f, 1, 131.0f / 255.0f));
            SetDiColor(new Color(99.0f / 255.0f, 219.0f / 255.0f, 52.0f / 255.0f));
        }
        else if (quality == 3)
        {
            CVPinZhiBigDi.color = new Color(132.0f / 255.0f, 248.0f / 255.0f, 1);
            CVPinZhiDi.color = new Color(35.0f / 255.0f, 99.0f / 255.0f, 163.0f / 255.0f, 180.0f / 255.0f);
            SetPinColor(new Color(132.0f / 255.0f, 248.0f / 255.0f, 1));
            SetDiColor(new Color(15.0f / 255.0f, 146.0f / 255.0f, 255.0f / 255.0f));
        }
        else if (quality == 4)
        {
            CVPinZhiBigDi.color = new Color(223.0f / 255.0f, 153.0f / 255.0f, 1);
            CVPinZhiDi.color = new Color(185.0f / 255.0f, 55.0f / 255.0f, 188.0f / 255.0f, 180.0f / 255.0f);
            SetPinColor(new Color(223.0f / 255.0f, 153.0f / 255.0f, 1));
            SetDiColor(new Color(1, 68.0f / 255.0f, 250.0f / 255.0f));
        }
        else if (quality == 5)
        {
            CVPinZhiBigDi.color = new Color(255.0f / 255.0f, 239.0f / 255.0f, 107.0f / 255.0f);
            CVPinZhiDi.color = new Color(1, 142.0f / 255.0f, 0, 180.0f / 255.0f);
            SetPinColor(new Color(255.0f / 255.0f, 239.0f / 255.0f, 107.0f / 255.0f));
            SetDiColor(new Color(214.0f / 255.0f, 66.0f / 255.0f, 0));
        }
        else if (quality == 6)
        {
            Color Qcolor = new Color(254.0f / 255.0f, 93.0f / 255.0f, 93.0f / 255.0f);
            CVPinZhiBigDi.color = Qcolor;
            CVPinZhiDi.color = new Color(1, 47.0f / 255.0f, 47.0f / 255.0f, 180.0f / 255.0f);
            SetPinColor(Qcolor);
            SetDiColor(Qcolor);
        }
    }

    /// <summary>
    /// Hides every pooled star, reactivates qualityOld of them through GetFreeStar, then lays out
    /// the grid. With no StarGrid, only the backgrounds are sized, as for zero stars.
    /// </summary>
    public void SetStarByQualityOld(int qualityOld)
    {
        if (StarGrid == null)
        {
            SetStarBgWidthAndActive(0);
            return;
        }
        SetStarsActive(false);
        for (int i = 0; i < qualityOld; i++)
        {
            // Each call returns an inactive pooled star or a newly created one, so each pass turns
            // on another star.
            UISprite star = GetFreeStar();
            if (star != null && !star.gameObject.activeSelf)
            {
                star.gameObject.SetActive(true);
            }
        }

        // Without hideInactive, the grid would still reserve space for the hidden stars when it
        // repositions.
        if (!StarGrid.hideInactive)
        {
            StarGrid.hideInactive = true;
        }
        StarGrid.Reposition();
        SetStarBgWidthAndActive(qualityOld);
    }

    /// <summary>
    /// 底图宽度以及显示
    /// </summary>
    /// <param name="star"></param>
    public void SetStarBgWidthAndActive(int star)
    {
        // Width is the initial width plus (star - 1) * StarBgWidth. With the default of 15, three
        // stars widen it by 30, one star keeps the initial width, and zero stars makes it 15
        // narrower. A negative count hides the sprite instead of resizing it.
        if (StarBgLeft != null)
        {
            if (_StarBgInitWidth < 0)
            {
                _StarBgInitWidth = StarBgLeft.width;
            }
            if (star < 0)
            {
                if (StarBgLeft.gameObject.activeSelf)
                {
                    StarBgLeft.gameObject.SetActive(false);
                }
            }
            else
            {
                StarBgLeft.width = _StarBgInitWidth + ((star-1) * StarBgWidth);
                if (!StarBgLeft.gameObject.activeSelf)
                {
                    StarBgLeft.gameObject.SetActive(true);
                }
            }
        }
        if (StarBgRight != null)
        {
            if (_StarBgInitWidth < 0)
            {
                _StarBgInitWidth = StarBgRight.width;
            }
            if (star < 0)
            {
                if (StarBgRight.gameObject.activeSelf)
                {
                    StarBgRight.gameObject.SetActive(false);
                }
            }
            else
            {
                StarBgRight.width = _StarBgInitWidth + ((star - 1) * StarBgWidth);
                if (!StarBgRight.gameObject.activeSelf)
                {
                    StarBgRight.gameObject.SetActive(true);
                }
            }
        }
    }
   
    /// <summary>
    /// Scans the slots in order and returns the first existing star that is inactive. It stops at
    /// the first null slot and remembers its index. If no inactive star is found, it instantiates
    /// the cached prefab under StarGrid, stores its UISprite in that slot and returns it. A failed
    /// instantiation returns null.
    /// </summary>
    private UISprite GetFreeStar()
    {
        int index = 0;
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            index = i;
            if (_StarGridChilds[i] == null)
            {
                break;
            }
            else
            {
                if (!_StarGridChilds[i].gameObject.activeSelf)
                {
                    return _StarGridChilds[i];
                }
            }
        }

        if (_StarPrefab == null)
        {
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true) as GameObject;
        }
        GameObject item = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (item == null)
        {
            return null;
        }
        UISprite sprite = item.GetComponent<UISprite>();
        if (index > (_StarGridChilds.Length - 1))
        {
            return null;
        }
        _StarGridChilds[index] = sprite;
        return _StarGridChilds[index];
    }

    /// <summary>
    /// Only objects whose state differs are touched, which avoids redundant SetActive calls.
    /// </summary>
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

    private void SetCVBaseName(ExlRow cvDataRow)
    {
        if (CVBaseNameLabel != null)
        {
            // The CVName field holds a key, which GetTranslation turns into the shown name.
            CVBaseNameLabel.text = ExlDataMgr.GetTranslation(cvDataRow.GetRowField(ExlField_CVData.CVName).ToString());
        }
    }


    private void SetCVBaseLevel(int level)
    {
        if (CVBaseLevelLabel != null)
        {
            CVBaseLevelLabel.text = ExlDataMgr.GetText(2000173) + level;
        }
    }

    private void SetCVIcon(ExlRow cvDataRow)
    {
        // The helper is created once under IconTexture. Later calls reuse it and only swap the
        // BodyRes resource through CreateOrRefresh.
        if (_moduleHelper == null)
        {
            GameObject _moduleHelperObject = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper",
                false, true, true) as GameObject;
            GameObject _moduleHelperChild = NGUITools.AddChild(IconTexture, _moduleHelperObject);
            _moduleHelper = _moduleHelperChild.GetComponent<CreateModelHelper>();
        }
        _moduleHelper.CreateOrRefresh(cvDataRow.GetRowField(ExlField_CVData.BodyRes).ToString());
    }
}
