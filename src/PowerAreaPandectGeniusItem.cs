/*
 * One genius tile in the overview list. It shows the experience, appoint, fuse, appraise and new
 * markers, plus level, talent, quality colour, name and head icon. The tile keeps its parent UI
 * and index, so a click clears the new flag and reports the index to the parent.
 */
using UnityEngine;
using net_pb;

public class PowerAreaPandectGeniusItem : MonoBehaviour {

    public UITexture HeroIcon;
    public UISprite HeroQualityRight;
    public UILabel HeroName;
    public UILabel HeroLevel;
    public UILabel HeroTalent;
    public GameObject ExperienceObj;
    public GameObject AppointObj;
    public GameObject NewObject;
    public GameObject ObjIsFuse;
    public UITexture TexAppraise;    // 评价图标

    /// <summary>
    /// Position reported to the parent on click.
    /// </summary>
    public int Index { get; private set; }
    public bool Appoint { get; private set; }
    public bool Experience { get; private set; }

    private PowerAreaPandectUI ParentUI;
    public PBPeculiarMemberInfo Info;
    private string _CurrHeroIcon;

    /// <summary>
    /// The appraise item icon is loaded once per tile instance, even when the tile is reused for
    /// another member.
    /// </summary>
    private bool _isInitialAppraiseIcon = false;  // 是否已经完成了初始化，只初始化一次

    public void InitPowerAreaPandectGeniusItem(PowerAreaPandectUI parentui, PBPeculiarMemberInfo info, bool appoint, bool experience, int index)
    {
        ParentUI = parentui;
        Index = index;
        Info = info;
        Appoint = appoint;
        Experience = experience;

        ExperienceObj.SetActive(experience);
        AppointObj.SetActive(appoint);

        bool canFuse = Game.PowerAreaMgr.CanFuse(info);
        ObjIsFuse.SetActive(canFuse);

        // 是否开启评价功能
        if (Game.PowerAreaMgr.CanAppraise(info) && info.state != 1)
        {
            TexAppraise.gameObject.SetActive(true);

            if (!_isInitialAppraiseIcon)
            {
                // 设置评价道具
                _isInitialAppraiseIcon = true;
                int itemId = Game.PowerAreaMgr.GetAppraiseItemId();

                ExlRow itemRow = ExlDataMgr.Item.GetRowById(itemId);
                if (itemRow == null)
                {
                    return;
                }

                string iconName = ExlField_Item.GetItemRes(itemId);
                // The lambda reloads the icon when the finished asset name matches exactly; unlike
                // the hero icon callback, the comparison is case-sensitive.
                TexAppraise.mainTexture = GameAssetCache.LoadTexture(iconName, true, true, true, true, true, null, (assetname) =>
                {
                    if (assetname == iconName && !string.IsNullOrEmpty(iconName))
                    {
                        TexAppraise.mainTexture = GameAssetCache.LoadTexture(iconName, true, true, true, true, true, null, null);
                    }
                });
            }  
        }
        else
        {
            TexAppraise.gameObject.SetActive(false);
        }
        bool isNew = Game.PowerAreaMgr.IsNewHero(info);
        NewObject.SetActive(isNew);
        int quality = ExlField_GeniusLevel.GetQuality(info.level, info.talent);
        HeroLevel.text = ExlDataMgr.GetText(1619) +info.level.ToString();
        // The cast truncates the talent, so 87.9 shows as "87".
        HeroTalent.text = ((int)info.talent).ToString();
        HeroQualityRight.color = Game.PowerAreaMgr.GetQualityColor(quality);
        ExlRow row = ExlDataMgr.Genius.GetRowById(info.geniusId);
        if (row == null)
        {
            // With a missing row, the name and icon keep whatever the tile showed before.
            return;
        }
        HeroName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Genius.Name).ToString());
        HeroName.color = Game.PowerAreaMgr.GetQualityTextColor(quality);
        _CurrHeroIcon = row.GetRowField(ExlField_Genius.Head).ToString();
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);

    }

    void DownLoadHeroIconIconCallback(string assetName)
    {
        // Reloads only when the finished download, compared case-insensitively, is the icon
        // currently wanted.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }

    void OnClick()
    {
        // Ignored until the tile has been given a parent. The new flag is cleared in PowerAreaMgr
        // as well as on the tile.
        if (ParentUI != null)
        {
            Game.PowerAreaMgr.SetNewMemberFalse(Info.BulidId, Info.memberId);
            ParentUI.ClickGeniusByIndex(Index);
            NewObject.SetActive(false);
        }
    }
}
