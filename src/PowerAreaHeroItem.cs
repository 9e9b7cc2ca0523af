/*
 * Renders one member tile in a building's member list. Effect objects mark a member that is the
 * upgrade target still below building level, or one that is appointed, and a red point marks new
 * members. Level, talent and name are coloured by the quality derived from level and talent.
 * Clicking the tile tells the owning PowerAreaHeroUI which index to select, so
 * InitPowerAreaHeroItem must run before any click. The icon is reloaded when its download
 * finishes, as long as the tile still shows that icon.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 势力区-六个武将之一
/// </summary>
public class PowerAreaHeroItem : MonoBehaviour
{
    public UISprite QualityBackRight;           //品质背景
    public UITexture HeroIcon;                  //武将图标
    public UILabel HeroName;                    //部将名称
    public UILabel HeroLevel;                   //武将等级
    public UILabel HeroTalent;                  //武将天赋
    public GameObject ChooseObj;                //是否显示当前武将

    public GameObject RedPoint;                 //是否是新获得的武将
    public GameObject ExperienceEffect;         //武将特效（获得经验）
    public GameObject AppointEffect;            //武将特效（正在升级）

    [HideInInspector]
    public int Index;                           //当前的武将位置
    [HideInInspector]
    public int MemberId;                        //英雄ID

    private PBPeculiarMemberInfo CurrentMember;
    private PowerAreaHeroUI powerareaheroui;
    /// <summary>
    /// Icon name last requested; the download callback compares against it to ignore icons this
    /// tile no longer shows.
    /// </summary>
    private string _CurrHeroIcon = string.Empty;

    /// <summary>
    /// 势力区-六个武将之一
    /// </summary>
    /// <param name="ui">势力区-六个武将信息</param>
    /// <param name="member">伙伴信息</param>
    /// <param name="BuildingInfo">建筑信息</param>
    /// <param name="index">第几个武将</param>
    public void InitPowerAreaHeroItem(PowerAreaHeroUI ui, PBPeculiarMemberInfo member, PBPeculiarBuildInfo BuildingInfo, int index)
    {
        //武将升级特效
        if (BuildingInfo.upgradeId == member.memberId && member.level < BuildingInfo.buildLevel)
        {
            // This is the same test ClickFireBtn uses to refuse firing, e.g. a level 4 upgrade
            // target in a level 6 building.
            ExperienceEffect.SetActive(true);
        }
        else
        {
            ExperienceEffect.SetActive(false);
        }

        if (Game.PowerAreaMgr.IfAppointByGeniusId(BuildingInfo, member.memberId))
        {
            AppointEffect.SetActive(true);
        }
        else
        {
            AppointEffect.SetActive(false);
        }

        //武将新获得脉冲效果
        CurrentMember = member;
        MemberId = member.memberId;
        RedPoint.SetActive(Game.PowerAreaMgr.IfIsNew(BuildingInfo.buildId, MemberId));


        powerareaheroui = ui;
        Index = index;

        int geniusid = member.geniusId;
        int quality = ExlField_GeniusLevel.GetQuality(member.level,member.talent);
		HeroLevel.text = ExlDataMgr.GetText(2000051) + member.level;
        // The cast truncates, so talent 3.9 shows as 3.
        HeroTalent.text = ((int)member.talent).ToString();
        HeroName.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusNameBYID(geniusid));

        HeroLevel.color = Game.PowerAreaMgr.GetQualityTextColor(quality);
        HeroTalent.color = Game.PowerAreaMgr.GetQualityTextColor(quality);
        HeroName.color = Game.PowerAreaMgr.GetQualityTextColor(quality);

        _CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(geniusid);
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true,null, DownLoadHeroIconIconCallback);
        
        // The index is zero-padded to three digits (5 gives HeroItem005), so names sort in index
        // order as strings up to 999.
        name = "HeroItem" + index.ToString("000");
        QualityBackRight.color = Game.PowerAreaMgr.GetQualityColor(quality);

    }
    private void DownLoadHeroIconIconCallback(string assetName)
    {
        // The match is case-insensitive; downloads for other icons are ignored.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }
    //显示当前选中的武将
    public void ClickHeroItem()
    {
        powerareaheroui.SetCurrentHero(Index);
    }
}
