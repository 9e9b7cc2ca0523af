/*
 * Shows the detail panel for the geniuses appointed to another player's building.
 * InitPowerAreaHeroDetailUI stores the building data and resets the panel. It fills the header
 * hero, then builds one pooled list item per entry of geniusIds, resolving each to a member
 * through GetAppoinMember. ClickGenius then shows the entry at CurrentIndex. OtherBuildingInfo,
 * CurrentIndex, haveGenius and _CurrHeroIcon are shared across calls: haveGenius gates ClickTips,
 * and _CurrHeroIcon is what the texture download callback compares against.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PowerAreaOtherAppointDetailUI : ComponentBase
{
    public UITexture HeroIcon;
    public UISprite HeroQualityLeft;
    public UISprite HeroQualityRight;
    public UILabel HeroName;
    public UILabel HeroLevel;
    public UILabel HeroTalent;
    public UILabel HeroOrigin;
    public GameObject TipsObj;
    public UILabel TipsName;
    public UILabel TipsAgent;
    public UILabel TipsDec;
    public PowerAreaHeroBuffer[] HeroBuffer;
    public UIScrollView ItemSV;
    public UIGrid ItemParent;
    public GameObject AddBufferObj;

    /// <summary>
    /// Pool of list items; they are hidden and reused rather than destroyed, so the list only ever
    /// grows.
    /// </summary>
    private List<PowerAreaAppointHeroItem> ItemList = new List<PowerAreaAppointHeroItem>();

    private string DackBlue = "[46717D]";
    private PBPeculiarBuildShow OtherBuildingInfo;
    private string _CurrHeroIcon;
    private GameObject Child;
    private int CurrentIndex = 0;
    private bool haveGenius = false;
    /// <summary>
    /// Placeholder head texture shown when a slot has no genius.
    /// </summary>
    private string kong = "Textures/HeadIcons/yinengqu/tiancai_kong";

    public void InitPowerAreaHeroDetailUI(PBPeculiarBuildShow Info, int index = 0)
    {
        // Must be stored before the item loop, because GetAppoinMember reads OtherBuildingInfo
        // rather than the Info parameter.
        OtherBuildingInfo = Info;
        HideAllItem();
        CurrentIndex = index;
        CloseTips();
        for (int i = 0; i < HeroBuffer.Length; ++i)
        {
            HeroBuffer[i].ResetBuffer();
        }
        // The header hero defaults to the single geniusId; when geniusIds has entries, its first
        // entry wins and AddBufferObj is placed lower (y -204 instead of -22).
        int initGeniusId = Info.geniusId;
        if (Info.geniusIds.Count > 0)
        {
            initGeniusId = Info.geniusIds[0];
            if (AddBufferObj != null)
            {
                AddBufferObj.transform.localPosition = new Vector3(0, -204, 0);
            }
        }
        else
        {
            if (AddBufferObj != null)
            {
                AddBufferObj.transform.localPosition = new Vector3(0, -22, 0);
            }
        }
        // The loop does not break, so if several members share the id the last one ends up in the
        // header; with no match the header labels keep their previous text.
        for (int i = 0; i < Info.members.Count; ++i)
        {
            if (Info.members[i].memberId == initGeniusId)
            {
                InitHero(Info.members[i].geniusId, Info.members[i].level, Info.members[i].talent);
            }
        }
        for (int i = 0; i < Info.geniusIds.Count; ++i)
        {
            // Passing i reuses ItemList[i] (already hidden by HideAllItem) and only instantiates
            // when the pool is shorter than geniusIds.
            PowerAreaAppointHeroItem Item = GetAFreeItem(i);
            // Adding 100 keeps the suffix three digits long for the first 900 items, so string
            // order of the names matches index order.
            Item.name = "PowerAreaAppointHeroItem" + (i + 100);
            Item.Radiobutton.Set(i == 0);
            if (Item.Box != null)
            {
                // Only the selected slot gets its Box and UBox enabled.
                Item.Box.enabled = (i == CurrentIndex);
            }
            if (Item.UBox != null)
            {
                Item.UBox.enabled = (i == CurrentIndex);

            }
            // HeroInfo is null when no member carries this slot's id; ClickGenius then shows the
            // empty-slot state.
            PBPeculiarMemberInfo HeroInfo = GetAppoinMember(i);
            Item.InitOtherAppointItem(this, HeroInfo, i);
            if (i == CurrentIndex)
            {
                // Overrides the header filled above whenever CurrentIndex is within geniusIds; if
                // CurrentIndex is past the end, the header keeps the first genius.
                ClickGenius(HeroInfo, CurrentIndex);
            }
        }
        // Runs after every item is active so the grid and scroll view lay out the final set.
        InitGenius();
    }

    private void HideAllItem()
    {
        for (int i = 0; i < ItemList.Count; ++i)
        {
            if (ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Records the chosen slot and redraws the header; a null member means an empty slot.
    /// </summary>
    public void ClickGenius(PBPeculiarMemberInfo memberinfo, int index)
    {
        CurrentIndex = index;
        if (memberinfo == null)
        {
            SetNullHero();
        }
        else
        {
            InitHero(memberinfo.geniusId, memberinfo.level, memberinfo.talent);
        }       
    }

    /// <summary>
    /// Puts the header into the empty-slot state: placeholder icon, blank name and talent, quality
    /// 0 text, white quality sprites and reset buffers. Clearing haveGenius makes ClickTips do
    /// nothing until a real genius is shown.
    /// </summary>
    void SetNullHero()
    {
        haveGenius = false;
        _CurrHeroIcon = kong;
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        HeroName.color = Game.PowerAreaMgr.GetQualityTextColor(1);
        HeroName.text = string.Empty;
        TipsName.text = HeroName.text;
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482);
        HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487);
        HeroTalent.text = string.Empty;
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(0);
        HeroQualityLeft.color = Color.white;
        HeroQualityRight.color = Color.white;
        for (int i = 0; i < HeroBuffer.Length; ++i)
        {
            HeroBuffer[i].ResetBuffer();
        }
    }

    /// <summary>
    /// Maps a slot index to the id in geniusIds, then searches members linearly for that memberId.
    /// It returns null when the index is past the list or no member matches. Example: geniusIds [7,
    /// 9] and index 1 looks for memberId 9.
    /// </summary>
    PBPeculiarMemberInfo GetAppoinMember(int index)
    {
        if (index >= OtherBuildingInfo.geniusIds.Count)
        {
            return null;
        }
        int id = OtherBuildingInfo.geniusIds[index];
        PBPeculiarMemberInfo memberinfo = null;;
        for (int j = 0; j < OtherBuildingInfo.members.Count; ++j)
        {
            if (OtherBuildingInfo.members[j].memberId == id)
            {
                memberinfo = OtherBuildingInfo.members[j];
                break;
            }
        }
        return memberinfo;
    }

    void InitGenius()
    {
        // The grid is repositioned first so the scroll view's late reposition sees the final item
        // positions.
        ItemParent.Reposition();
        ItemSV.RepositionLate();
    }

    /// <summary>
    /// With a negative index, the first hidden item is reused. With an index, only that exact slot
    /// is reused, and only if it is hidden. Otherwise a new item is appended to ItemList, so with
    /// two pooled items, index 2 creates a third. The prefab is loaded once and cached in Child.
    /// </summary>
    PowerAreaAppointHeroItem GetAFreeItem(int index = -1)
    {
        if (index < 0)
        {
            for (int i = 0; i < ItemList.Count; ++i)
            {
                if (!ItemList[i].gameObject.activeSelf)
                {
                    ItemList[i].gameObject.SetActive(true);
                    return ItemList[i];
                }

            }
        }
        else
        {
            if (index < ItemList.Count)
            {
                if (!ItemList[index].gameObject.activeSelf)
                {
                    ItemList[index].gameObject.SetActive(true);
                    return ItemList[index];
                }
            }
        }

        if (Child == null)
        {
            Child = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaAppointHeroItem", false, true, true, null) as GameObject;

        }
        GameObject go = NGUITools.AddChild(ItemParent.gameObject, Child);
        PowerAreaAppointHeroItem ComponentItem = go.GetComponent<PowerAreaAppointHeroItem>();
        ItemList.Add(ComponentItem);
        return ComponentItem;
    }

    public void ClickTips()
    {
        // Tips are only offered while a real genius is displayed.
        if (!haveGenius)
        {
            return;
        }
        if (TipsObj != null && !TipsObj.activeSelf)
        {
            TipsObj.SetActive(true);
        }
    }

    public void CloseTips()
    {
        if (TipsObj != null && TipsObj.activeSelf)
        {
            TipsObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shared by the header fill and ClickGenius. Buffers are filled first, and quality comes from
    /// level and talent together.
    /// </summary>
    void InitHero(int heroid, int herolevel, double talent)
    {
        haveGenius = true;
        InitBoost(heroid, herolevel, talent);
        int quality = ExlField_GeniusLevel.GetQuality(herolevel, talent);
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]" + ExlField_Genius.GetGeniusInfoBYID(heroid);
        HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + herolevel;
        // The cast truncates the talent, so 87.9 shows as "87".
        HeroTalent.text = ((int)talent).ToString();
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(quality);
        HeroQualityLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
        HeroQualityRight.color = Game.PowerAreaMgr.GetQualityColor(quality);
        ExlRow row = ExlDataMgr.Genius.GetRowById(heroid);
        if (row == null)
        {
            // With no table row, the level, talent and quality labels are already updated, but the
            // name and icon keep their old values.
            return;
        }
        HeroName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Genius.Name).ToString());
        TipsName.text = HeroName.text;
        HeroName.color = Game.PowerAreaMgr.GetQualityTextColor(quality);
        _CurrHeroIcon = row.GetRowField(ExlField_Genius.Head).ToString();
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);

    }

    /// <summary>
    /// Called when an async texture arrives. It reloads only if the finished asset is still the
    /// current icon, compared case-insensitively, so a late download for a previously shown hero
    /// does not replace the current one.
    /// </summary>
    void DownLoadHeroIconIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }

    /// <summary>
    /// Fills the three buffer slots from the row's _1, _2 and _3 columns, so HeroBuffer needs at
    /// least three entries. A missing row leaves the buffers as they were.
    /// </summary>
    void InitBoost(int heroid, int herolevel, double talent)
    {
        ExlRow row = ExlDataMgr.Genius.GetRowById(heroid);
        if (row == null)
        {
            return;
        }
        HeroBuffer[0].InitPowerAreaHeroBuffer(row.GetRowField(ExlField_Genius.Res_1).ToString(), (int)row.GetRowField(ExlField_Genius.BonusID_1),
            (int)row.GetRowField(ExlField_Genius.ValueID_1), (int)talent, herolevel, (float)row.GetRowField(ExlField_Genius.Arg_1),
            (int)row.GetRowField(ExlField_Genius.ResQua_1));
        HeroBuffer[1].InitPowerAreaHeroBuffer(row.GetRowField(ExlField_Genius.Res_2).ToString(), (int)row.GetRowField(ExlField_Genius.BonusID_2),
            (int)row.GetRowField(ExlField_Genius.ValueID_2), (int)talent, herolevel, (float)row.GetRowField(ExlField_Genius.Arg_2),
            (int)row.GetRowField(ExlField_Genius.ResQua_2));
        HeroBuffer[2].InitPowerAreaHeroBuffer(row.GetRowField(ExlField_Genius.Res_3).ToString(), (int)row.GetRowField(ExlField_Genius.BonusID_3),
            (int)row.GetRowField(ExlField_Genius.ValueID_3), (int)talent, herolevel, (float)row.GetRowField(ExlField_Genius.Arg_3),
            (int)row.GetRowField(ExlField_Genius.ResQua_3));
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
