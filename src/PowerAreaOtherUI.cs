/*
 * Lists another player's buildings in a UITable, each building row followed by a people item for
 * each of its genius members. Rows and people items come from two separate pools that are hidden
 * and reused on each refresh. Names are built from the zero-padded buildId, with people items
 * adding a padded member index. Clicking a people item opens the single-genius detail panel for
 * that member.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PowerAreaOtherItem : MonoBehaviour {

    public UILabel BuildNameLv;

    public void Init(PBPeculiarBuildShow info)
    {
        // If no table row exists, the label keeps its old text, but the name is still set.
        ExlRow row = ExlField_AbilityAreaBuiding.GetLineByBuildingId(info.buildId);
        if (row != null)
        {
            // Building name, a space, the level text, then the level; for example, level 5 ends
            // with the level text followed by "5".
            BuildNameLv.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AbilityAreaBuiding.BuildingText).ToString()) + " " + ExlDataMgr.GetText(2000051) + info.buildLevel;
        }
        // The D10 format pads the id to ten digits, so id 12 gives "Item0000000012".
        name = "Item" + info.buildId.ToString("D10");
    }
}

public class PowerAreaOtherPeopleItem : MonoBehaviour {

    public UITexture HeroIcon;
    public UISprite HeroQuality;
    public UILabel PlayerName;
    public UILabel HeroTalent;
    private PBPeculiarMemberInfo Info;
    private string _CurrHeroIcon;
    private string kong = "Textures/HeadIcons/yinengqu/tiancai_kong";

    /// <summary>
    /// Starts with the placeholder head and a white quality tint until InitHero is called.
    /// </summary>
    void Awake()
    {
        _CurrHeroIcon = kong;
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        HeroQuality.color = Color.white;
    }

    public void InitHero(PBPeculiarMemberInfo member)
    {
        Info = member;
        PlayerName.text = ExlField_Genius.GetGeniusNameBYID(member.geniusId);
        _CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(member.geniusId);
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        // Quality is derived from level and talent together, as in the detail panels.
        int level = ExlField_GeniusLevel.GetQuality(member.level, member.talent);
        HeroQuality.color = Game.PowerAreaMgr.GetQualityColor(level);
        // Shows the full double value, whereas the detail panels truncate it to an integer.
        HeroTalent.text = member.talent.ToString();
    }

    void DownLoadHeroIconIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }

    void OnClick()
    {
        // Opens the detail window and casts it, then fills it from the member stored by InitHero.
        ComponentBase ScriptUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherHeroDetailUI",0);
        PowerAreaOtherHeroDetailUI ScriptUI1 = (PowerAreaOtherHeroDetailUI)ScriptUI;
        ScriptUI1.InitPowerAreaHeroDetailUI(Info.geniusId, Info.level, Info.talent);
    }

}


public class PowerAreaOtherUI : ComponentBase
{
    public UILabel Title;
    public UITable Parents;
    private GameObject ChildName;
    private GameObject ChildOther;
    private List<PowerAreaOtherItem> BuildingList = new List<PowerAreaOtherItem>();
    private List<PowerAreaOtherPeopleItem> BuildingOtheList = new List<PowerAreaOtherPeopleItem>();

    /// <summary>
    /// Both prefabs are loaded once and reused by every instantiation.
    /// </summary>
    void Awake()
    {
        ChildName = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaOtherItem", false, true, true, null) as GameObject;
        ChildOther = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaOtherPeopleItem", false, true, true, null) as GameObject;
    }

    public void InitPowerAreaOtherUI(S2CPeculiarShowInfo infos)
    {
        // Every pooled item is hidden first, so a shorter list leaves the surplus items inactive.
        for (int i = 0; i < BuildingList.Count; ++i)
        {
            if (BuildingList[i].gameObject.activeSelf)
            {
                BuildingList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < BuildingOtheList.Count; ++i)
        {
            if (BuildingOtheList[i].gameObject.activeSelf)
            {
                BuildingOtheList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < infos.showInfos.Count; ++i)
        {
            PowerAreaOtherItem item = GetAbuilding();
            item.Init(infos.showInfos[i]);
            int geniusId = infos.showInfos[i].geniusId;
            // With geniusIds present, every member whose memberId matches each id, taken in
            // geniusIds order, gets a people item. Otherwise only members matching the single
            // geniusId do. Members matching no id get no item.
            if (infos.showInfos[i].geniusIds.Count > 0)
            {
                for (int j = 0; j < infos.showInfos[i].geniusIds.Count; ++j)
                {
                    geniusId = infos.showInfos[i].geniusIds[j];
                    for (int k = 0; k < infos.showInfos[i].members.Count; ++k)
                    {
                        if (infos.showInfos[i].members[k].memberId == geniusId)
                        {
                            PowerAreaOtherPeopleItem Hero = GetAbuildingTent();
                            Hero.InitHero(infos.showInfos[i].members[k]);
                            // The name is built from the zero-padded buildId followed by the padded
                            // member index so the hero sorts right after its building row, e.g.
                            // building 12 member 3 gives "Item0000000012_0000000003".
                            Hero.name = "Item" + infos.showInfos[i].buildId.ToString("D10") + "_" + k.ToString("D10");
                        }
                    }
                }
            }
            else
            {
                for (int j = 0; j < infos.showInfos[i].members.Count; ++j)
                {
                    if (infos.showInfos[i].members[j].memberId == geniusId)
                    {
                        PowerAreaOtherPeopleItem Hero = GetAbuildingTent();
                        Hero.InitHero(infos.showInfos[i].members[j]);
                        // The suffix is the member's position in members, not its position among
                        // the genius ids.
                        Hero.name = "Item" + infos.showInfos[i].buildId.ToString("D10") + "_" + j.ToString("D10");
                    }
                }
            }

        }
        // Lays out the table once all rows and people items are active.
        Parents.Reposition();
    }

    /// <summary>
    /// Reuses the first hidden row, or instantiates a new one under the table and adds it to the
    /// pool.
    /// </summary>
    PowerAreaOtherItem GetAbuilding()
    {
        for (int i = 0; i < BuildingList.Count; ++i)
        {
            if (!BuildingList[i].gameObject.activeSelf)
            {
                BuildingList[i].gameObject.SetActive(true);
                return BuildingList[i];
            }
        }
        GameObject go = NGUITools.AddChild(Parents.gameObject, ChildName);
        PowerAreaOtherItem PowerAreaOtherItem = go.GetComponent<PowerAreaOtherItem>();
        BuildingList.Add(PowerAreaOtherItem);
        return PowerAreaOtherItem;
    }

    /// <summary>
    /// Same pooling as GetAbuilding, but for people items.
    /// </summary>
    PowerAreaOtherPeopleItem GetAbuildingTent()
    {
        for (int i = 0; i < BuildingOtheList.Count; ++i)
        {
            if (!BuildingOtheList[i].gameObject.activeSelf)
            {
                BuildingOtheList[i].gameObject.SetActive(true);
                return BuildingOtheList[i];
            }
        }
        GameObject go = NGUITools.AddChild(Parents.gameObject, ChildOther);
        PowerAreaOtherPeopleItem Item = go.GetComponent<PowerAreaOtherPeopleItem>();
        BuildingOtheList.Add(Item);
        return Item;
    }
    
    

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        // Runs after the window is closed; it unloads everything held by PowerAreaMgr.
        Game.PowerAreaMgr.CloseAndUnloadAll();
    }
}
