/*
 * Fills a panel that shows another player's hero. Awake attaches a shared small title bar.
 * InitHero writes the name, level and experience from a server hero record, then passes the avatar
 * key to InitHeroPhoto. InitHeroPhoto finds the matching hero image row, replaces the shown name,
 * loads the body texture and hands the row's image ID to HeroPlace, which applies a per-image
 * offset.
 */
using UnityEngine;

public class RoleOtherHero : ComponentBase
{
    public UILabel HeroName;
    public UILabel Level;
    public UILabel Exp;
    public UITexture photo;
    public UISlider ExpSlider;

    #region InitUIStart
    void Awake()
    {
        // Loads the shared small-title prefab, attaches an instance under this object and sets its
        // caption from text 1712.
        UnityEngine.GameObject TitleInfo = (UnityEngine.GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        UnityEngine.GameObject title = NGUITools.AddChild(this.gameObject, TitleInfo);
        CommonUITitleSmall PanelTitle = title.GetComponent<CommonUITitleSmall>();
        PanelTitle.Init(ExlDataMgr.GetText(1712));
    }

    void Start()
    {

    }

    void Enable()
    {
        DonotshowQuest();
    }

    /// <summary>
    /// Experience is shown relative to the current level. With thresholds of 1,000 for this level
    /// and 1,500 for the next and an exp of 1,200, the label reads 200/500 and the slider sits at
    /// 0.4.
    /// </summary>
    public void InitHero(net_pb.S2CHeroInfo OHeroInfo)
    {
        HeroName.text = OHeroInfo.name;
        int level = OHeroInfo.level;
        Level.text = level.ToString();
        long CurExp = OHeroInfo.exp;
        int OldExp = ExlField_Hero.GetHeroReachExp(level);
        long temCurExp = CurExp - OldExp;
        long NextHeroLevelExp = ExlField_Hero.GetHeroReachExp(level + 1);
        // A next-level threshold of zero or less is treated as having no further level, so the bar
        // shows full with a placeholder label.
        if (NextHeroLevelExp > 0)
        {
            long AllExp = NextHeroLevelExp - OldExp;
            Exp.text = GameCoinUtil.ToQianFenHaoString(temCurExp) + "/" + GameCoinUtil.ToQianFenHaoString(AllExp);
            // Casting AllExp to float keeps the division from truncating to 0 or 1.
            ExpSlider.value = temCurExp / (float)AllExp;
        }
        else
        {
            Exp.text = "==/==";
            ExpSlider.value = 1f;
        }
        InitHeroPhoto(OHeroInfo.avatar);
    }

    void InitHeroPhoto(string headicon)
    {
        // Scans the hero image table for rows whose head resource equals the avatar key. A match
        // overwrites the name set by InitHero, and if several rows match, the last one's name,
        // texture and offset remain.
        for (int i = 0; i <= ExlDataMgr.HeroImage.GetRowCount(); i++)
        {
            ExlRow Line = ExlDataMgr.HeroImage.GetRowByIndex(i);
            if (Line != null)
            {
                if (Line.GetRowField(ExlField_HeroImage.HeadRes).ToString() == headicon)
                {
                    HeroName.text = Line.GetRowField(ExlField_HeroImage.HeroName).ToString();
                    string ImageName = "Textures/HeroImage/" + Line.GetRowField(ExlField_HeroImage.BodyRes).ToString();
                    photo.mainTexture = GameAssetCache.LoadTexture(ImageName);
                    photo.MakePixelPerfect();
                    int ID = (int)Line.GetRowField(ExlField_HeroImage.HeroImageID);
                    HeroPlace(ID);
                }
            }
        }
    }

    /// <summary>
    /// Image IDs 1 to 3 raise the portrait by 10, 20 or 30 units, and ID 3 also scales it to 0.9.
    /// Other IDs leave the transform as it is.
    /// </summary>
    void HeroPlace(int heroId)
    {
        switch (heroId)
        {
            case 1:
                photo.transform.localPosition = new Vector3(0, 10, 0);
                break;
            case 2:
                photo.transform.localPosition = new Vector3(0, 20, 0);
                break;
            case 3:
                photo.transform.localPosition = new Vector3(0, 30, 0);
                photo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            case 4:
                break;
        }
    }

    #endregion InitUIEnd

    void DonotshowQuest()
    {

    }

}
