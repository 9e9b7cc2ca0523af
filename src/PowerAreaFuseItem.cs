/*
 * Fills one member card. The level label takes one colour when the member's level reaches minlevel
 * and another when it does not. Below minlevel, the quality strip and icon are tinted black
 * instead of the quality colour and white. Quality comes from level and talent. The icon texture
 * is loaded from the member's genius row and stays unchanged when that row is missing.
 */
using UnityEngine;
using net_pb;

public class PowerAreaFuseItem : MonoBehaviour
{
    public UILabel HeroLevel;
    public UILabel HeroTalent;
    public UITexture HeroIcon;
    public UISprite HeroQualityLeft;

    [HideInInspector]
    public PBPeculiarMemberInfo CurrentInfo;

    string DackBlue = "[46717D]";

    public void InitPowerAreaFuseItem(PBPeculiarMemberInfo info,int minlevel)
    {
        
        CurrentInfo = info;

        int level = info.level;
        bool IsAccess=level >= minlevel;
        if (IsAccess)
        {
            HeroLevel.color = new Color(15f / 255, 135f / 255, 218f / 255);  
        }
        else
        {
            HeroLevel.color = new Color(194f / 255, 14f / 255, 16f / 255);  
        }

        int quality = ExlField_GeniusLevel.GetQuality(info.level, info.talent);
        HeroLevel.text = ExlDataMgr.GetText(1619) + info.level;
        HeroTalent.text = ((int)info.talent).ToString();

        if (IsAccess)
        {
            HeroQualityLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
            HeroIcon.color = Color.white;
        }
        else
        {
            HeroQualityLeft.color = Color.black;
            HeroIcon.color = Color.black;
        }

        ExlRow geniusline = ExlDataMgr.Genius.GetRowById(info.geniusId);
        if (geniusline == null)
            return;

        HeroIcon.mainTexture = GameAssetCache.LoadTexture(geniusline.GetRowField(ExlField_Genius.Head).ToString());
    }
}
