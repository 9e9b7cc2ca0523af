/*
 * Fills one list row for a hero record. The level, talent and name labels and the quality
 * background take their colors from a quality computed from level and talent. The icon texture is
 * loaded with a download callback. Clicking the row passes the stored record to the callback given
 * at init.
 */
using UnityEngine;
using System;

public class TipsGeniusInfosItem : MonoBehaviour
{
    public UISprite QualityBackLeft;
    public UITexture HeroIcon;
    public UILabel HeroName;
    public UILabel HeroLevel;
    public UILabel HeroTalent;

    public GameObject ChooseObj;
    public UIRadioButton RadioBtn;

    [HideInInspector]
    public PowerAreaOtherHeroDetailData CurrentMember;

    Action<PowerAreaOtherHeroDetailData> _clickEvent;
    /// <summary>
    /// Remembers the requested icon so that a finished download is applied only if the row still
    /// wants that icon.
    /// </summary>
    string _CurrHeroIcon = string.Empty;

    public void InitPowerAreaHeroItem(PowerAreaOtherHeroDetailData member, Action<PowerAreaOtherHeroDetailData> clickEvent)
    {
        _clickEvent = clickEvent;
        CurrentMember = member;
        int geniusID = member.Id;
        int geniusQuality = ExlField_GeniusLevel.GetQuality(member.Level, member.Talent);
        HeroLevel.text = ExlDataMgr.GetText(2000051) + member.Level;
        HeroTalent.text = member.StrTalent;
        HeroName.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusNameBYID(geniusID));

        HeroLevel.color = Game.PowerAreaMgr.GetQualityTextColor(geniusQuality);
        HeroTalent.color = Game.PowerAreaMgr.GetQualityTextColor(geniusQuality);
        HeroName.color = Game.PowerAreaMgr.GetQualityTextColor(geniusQuality);

        _CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(geniusID);
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        QualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(geniusQuality);
    }

    void DownLoadHeroIconIconCallback(string assetName)
    {
        // Names are compared case-insensitively; a download for an icon the row no longer shows is
        // ignored, otherwise the texture is requested again now that its asset has arrived.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }

    /// <summary>
    /// Does nothing when no callback was given at init.
    /// </summary>
    public void ClickGeniusItem()
    {
        if (_clickEvent != null)
        {
            _clickEvent(CurrentMember);
        }
    }
}
