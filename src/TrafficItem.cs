/*
 * Shows alliance members as a recycled scrolling list, one MarketplaceList row per member, and
 * opens an information popup listing every marketplace level. Awake binds UIWrapContentHelper to
 * the list parent so each rendered row goes to UpdateItem. While enabled, the component listens
 * for member changes and rebuilds the list on enable and on each change. InitMarketplace stores
 * the building info the popup uses to flag the current level, so it must run before
 * ClickMarketplaceInformation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrafficItem : MonoBehaviour
{
    
	public GameObject MarketListParents;
	public GameObject InformationBtn;
	public UILabel MarketDesc;
    private net_pb.S2CBuildingInfo info;
    public UIScrollView InfoListParentScro;
    private UIWrapContent wrapcontent;
    private UIWrapContentHelper WrapContentHelper;
    private int rowCount = 0;
    private GameObject ItemListPrefab;
    private List<GameObject> RescouseHelpList = new List<GameObject>();
    void Awake()
    {
        ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/DockArti/MarketplaceList", false) as GameObject;
        
        if (wrapcontent == null)
        {
            wrapcontent = MarketListParents.GetComponent<UIWrapContent>();
        }

        WrapContentHelper = UIWrapContentHelper.Create(wrapcontent);

        // Every row the wrap content renders is routed to UpdateItem.
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    void Start()
    {
	}
    void OnEnable()
    {
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate; 
        Singleton<Game>.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
        InitMarketList();
    }
    /// <summary>
    /// Removes the handlers added in OnEnable, so a disabled panel no longer rebuilds on member
    /// changes.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
        WrapContentHelper.ResetScroll();
    }

    void UpdateItem(GameObject go,int realIndex)
    {
       // Wrap content can report negative indices; the absolute value maps them onto member
       // positions, e.g. -3 → members[3], in the order set by MemberRankSort in InitMarketList.
       int index = Mathf.Abs(realIndex);
       MarketplaceList MarketplaceListItem = go.GetComponent<MarketplaceList>();
       MarketplaceListItem.InitMarketplaceList(Game.AlliancesMgr.AllianceInfo.members[index]);
    }

    void Instance_AllianceChangeMember()
    {
        if(MarketListParents != null)
        {
            InitMarketList();
        }
    }

    void BuildUpdate()
    {
    }
    CommonUITitle uiTitle;
    public void InitMarketplace(net_pb.S2CBuildingInfo info)
    {
        this.info = info;
        // The title bar is created once and reused on later calls.
        if(uiTitle == null)
        {
            GameObject TempGameObj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false) as GameObject;
            uiTitle = NGUITools.AddChild(gameObject, TempGameObj).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, MarketListParents.transform.parent.gameObject, -1, true);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("MarketPlaceUI"));
        CheckAllianceState();
	}

    /// <summary>
    /// Opens the alliance join tips when the player has no alliance.
    /// </summary>
    void CheckAllianceState()
    {
        if (Game.AlliancesMgr.AllianceState == false)
        {
            if (Game.AlliancesMgr.AllianceState == false)
            {
                AllianceMgr.OpenAllianceJoinTipsUI(false);
            }
        }
    }

    public void InitAllianceResourceHelp()
    {
        InitMarketList();
    }

	void InfoBtnState()
	{
		// The description label is shown only when the alliance has at most one member.
		if(Game.AlliancesMgr.AllianceInfo.members.Count <= 1)
		{
			MarketDesc.gameObject.SetActive(true);
		}
		else
		{
			MarketDesc.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Rebuild order: sort members so rows match what UpdateItem indexes, hide every row,
    /// reactivate seven pooled rows, then refresh the wrap content with the member count.
    /// </summary>
    void InitMarketList()
    {
        if (Game.AlliancesMgr.AllianceState == false)
        {
            MarketDesc.text = ExlDataMgr.GetText(204);
        }
        else
        {
            MarketDesc.text = ExlDataMgr.GetText(2836);
        }

        Game.AlliancesMgr.MemberRankSort();
        InfoBtnState();
        HideAllContent();
        CreateItem();
        InitWrapContent();
    }


    void InitWrapContent()
    {
        WrapContentHelper.ResetScroll();
        rowCount = Game.AlliancesMgr.AllianceInfo.members.Count;
        WrapContentHelper.Refresh(rowCount, 0, 2);
        InfoListParentScro.disableDragIfFits = true;

        InfoListParentScro.RepositionLate();
    }

    void HideAllContent()
    {
        for (int i = 0; i < MarketListParents.transform.childCount; i++)
        {
            MarketListParents.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    void CreateItem()
    {
        // Seven rows spaced 129 units downward, e.g. row 3 at y = -387; rows hidden by
        // HideAllContent are reused before new ones are created.
        for (int i = 0; i < 7; i++)
        {
            GetFreeList().transform.localPosition = new Vector3(0, (0 -129) * i, 0);
        }
    }

    /// <summary>
    /// Returns an inactive pooled row after activating it, or creates and registers a new child of
    /// MarketListParents.
    /// </summary>
    public GameObject GetFreeList()
    {
        for (int i = 0; i < RescouseHelpList.Count; i++)
        {
            if ((RescouseHelpList[i] != null) && (RescouseHelpList[i].activeSelf == false))
            {
                RescouseHelpList[i].SetActive(true);
                return RescouseHelpList[i];
            }
        }
        GameObject go = NGUITools.AddChild(MarketListParents, ItemListPrefab);
        RescouseHelpList.Add(go);
        return go;
    }

    /// <summary>
    /// Like GetFreeList but without creating: returns null when every pooled row is active.
    /// </summary>
    GameObject FindRescoustList()
    {
        foreach (GameObject thelist in RescouseHelpList)
        {
            if (thelist.activeSelf == false)
            {
                thelist.SetActive(true);
                return thelist;
            }
        }
        return null;
    }

	void MarketListTabel()
	{
		// With more than one member the table and its scroll view are repositioned.
		if(Game.AlliancesMgr.AllianceInfo.members.Count <= 1)
		{
			if(InformationBtn != null)
			{
			}
		}
		else
		{
			MarketListParents.GetComponent<UITable>().RepositionLate();
			MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
		}
	}
	
	void ClickMarketplaceInformation()
	{
		ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI", 0, 0);
        if (cb == null)
        {
            return;
        }
	    InformationUI TheInfoUI = (InformationUI)cb;
        TheInfoUI.SetInfoHeading(ExlDataMgr.GetText(1042));
        TheInfoUI.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription((int)BuildingType.Marketplace)));
        TheInfoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1905));
        TheInfoUI.SetInfoValueLabelThreeCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1906), ExlDataMgr.GetText(1907), false, false);
        
        ExlRow mpRow = null;
        int level = 0;
        long Capacity = 0;
        long MarketTax = 0;
        // One value row per marketplace level; only the row whose ID equals the stored building
        // level gets true as its fourth argument.
        for (int i = 0; i < ExlDataMgr.MarketPlaceUP.GetRowCount(); i++)
        {
            mpRow = ExlDataMgr.MarketPlaceUP.GetRowByIndex(i);
            level = (int)mpRow.GetRowField(ExlField_MarketplaceUP.ID);
            Capacity = long.Parse(mpRow.GetRowField(ExlField_MarketplaceUP.ResourcesHelpCapacity).ToString());
            MarketTax = long.Parse(mpRow.GetRowField(ExlField_MarketplaceUP.MarketTax).ToString());
            if (level == this.info.level)
            {
                // MarketTax is shown divided by 100 with integer division, e.g. 250 → 2%.
                TheInfoUI.SetInfoValueLabelThreeCenter(level.ToString(), GameCoinUtil.ToQianFenHaoString(Capacity), MarketTax / 100 + "%", true, false);
            }
            else
            {
                TheInfoUI.SetInfoValueLabelThreeCenter(level.ToString(), GameCoinUtil.ToQianFenHaoString(Capacity), MarketTax / 100 +"%", false, false);
            }
        }
	}
}
