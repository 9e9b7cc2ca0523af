/*
 * Shows one selected member on the left, lists every other member with the same genius id from all
 * buildings as fuse partners, and displays the fuse chance and cost for the pair. InitHero is the
 * entry point, called from InitPowerAreaFuseUI and again when the server's fuse result arrives. It
 * runs GetGeniusList, then AddFuseGenius, then InitBtns, with ThisGeniusInfo, CenterGeniusInfo and
 * memberlist shared between them. Dragging the list changes CenterGeniusInfo through DragFinish.
 * ClickFuseBtn sends the request with BuildingId, and RefresFuseResult redraws the window from the
 * upgraded member.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using System;
using System.Collections.Generic;

public class PowerAreaFuseUI : ComponentBase
{
    public UITexture HeroIcon;                   //神将左侧大图标 
    public GameObject ExperienceObj;             //经验值显示
    public GameObject AppointObj;                //任命显示
    public UISprite HeroQualityLeft;             //神将左侧Logo    
    public UILabel HeroName;                     //神将左侧名字   
    public UILabel HeroLevel;                    //等级
    public UILabel HeroTalent;                   //天赋
    public UILabel HeroOrigin;                   //来源
    public UILabel PercentNum;                   //神将右侧百分比数值
    public UILabel PowerUpNum;                 //神力上限提升数值
    public UIButton FuseBtn;                      //融合按钮   
    public GameObject PercentObj;                 // 不能融合的时候隐藏右边百分比栏目                                                   
    public UITexture ResIcon;                     //得到经验的资源
    public UILabel CostRes;                       //获得经验的数值
    public GameObject ChooseKuang;                //有神将的npc框
    public GameObject HaveNoGenius;               //没有神将的提示
    public UIGrid Grid;                           //列表背包
    public UICenterOnChild CenterUI;              //列表
    /// <summary>
    /// Fuse candidates, rebuilt on every InitHero and kept sorted by SortGenius, so index 0 is the
    /// best candidate.
    /// </summary>
    private List<PBPeculiarMemberInfo> memberlist=new List<PBPeculiarMemberInfo>();
    /// <summary>
    /// Pool of list entries; hidden entries are reused before new ones are created.
    /// </summary>
    private List<PowerAreaFuseItem> FuseItemList=new List<PowerAreaFuseItem>();
    private PBPeculiarBuildInfo BuildingInfo;      //建筑信息
    private PBPeculiarMemberInfo CenterGeniusInfo; //左中神将数据
    private PBPeculiarMemberInfo ThisGeniusInfo;   //右边神将数据
    private GameObject FuseItemPrefab;
    /// <summary>
    /// Set by GetGeniusList to the building that holds ThisGeniusInfo; it filters fuse results and
    /// is sent with the fuse request.
    /// </summary>
    private int BuildingId;      //建筑id
    /// <summary>
    /// Both members of a pair need at least this level for the fuse button to be enabled.
    /// </summary>
    private int minlevel;
    /// <summary>
    /// NGUI color prefix; each use closes it with "[-]" so only the label caption is tinted.
    /// </summary>
    private string DackBlue = "[46717D]";

    void Awake()
    {
        // int.Parse throws FormatException if the config value is not an integer.
        minlevel = int.Parse(ExlField_GameConfig.GetArg3(174));
    }

    /// <summary>
    ///  初始化神将 
    /// </summary>
    /// <param name="info"></param>
    public void InitPowerAreaFuseUI(PBPeculiarMemberInfo Memberinfo)
    {     
        InitHero(Memberinfo);
    }
    void OnEnable()
    {
        // Hooks are added in OnEnable and removed in OnDisable, so a hidden window neither
        // re-centers nor redraws on fuse results.
        CenterUI.onFinished += DragFinish;
        Singleton<Game>.Instance.PowerAreaGeniusFuseEve += RefresFuseResult;
    }
    void OnDisable()
    {
        CenterUI.onFinished -= DragFinish;
        Singleton<Game>.Instance.PowerAreaGeniusFuseEve -= RefresFuseResult;
    }
    void DragFinish()
    {
        // Only an active centered entry counts, because HideAll leaves pooled entries inactive
        // under the grid.
        if (CenterUI.centeredObject != null && CenterUI.centeredObject.activeSelf)
        {
            PowerAreaFuseItem item = CenterUI.centeredObject.GetComponent<PowerAreaFuseItem>();
            if (item != null)
            {
                CenterGeniusInfo = item.CurrentInfo;
                InitBtns();
            }
        }
        else
        {
            CenterGeniusInfo = null;
        }

    }
    private void RefresFuseResult(S2CPeculiarMemberFuse info)
    { 
        // The loading indicator opened by ClickFuseBtn is closed before the building check, so
        // results for other buildings close it too.
        LittleLoading.Close();
        if (BuildingId != info.buildId)
        {
            return;
        }
        InitHero(info.upMemberInfo); 
    }
    private void InitHero(PBPeculiarMemberInfo info)
    {
        // A null member leaves the window unchanged.
        if (info == null)
        {
             
            return;
        }
        PBPeculiarBuildInfo buildingInfo = null;
        ExperienceObj.gameObject.SetActive(false);
        AppointObj.gameObject.SetActive(false);
        // Buildings are scanned in list order and the scan stops at the first match; within each
        // building the upgrade slot is checked before appointment, so at most one of the two
        // markers shows.
        for (int i = 0; i < Game.PowerAreaMgr.BuildingList.Count; i++)
        {
            buildingInfo = Game.PowerAreaMgr.BuildingList[i];
            if (buildingInfo.upgradeId == info.memberId)
            {
                ExperienceObj.gameObject.SetActive(true);
                break;
            }
            if (Game.PowerAreaMgr.IfAppointByGeniusId(buildingInfo, info.memberId))
            {
                AppointObj.gameObject.SetActive(true);
                break;
            }
        }
        // Cleared so that AddFuseGenius picks the first sorted candidate; with no candidates it
        // stays null and InitPercent disables the button.
        CenterGeniusInfo = null;
        ThisGeniusInfo = info;
        int level = info.level;
        int quality = ExlField_GeniusLevel.GetQuality(info.level, info.talent);
        HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + info.level; //等级
        HeroTalent.text = ((int)info.talent).ToString();   //天赋                   
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(quality); //品质
        HeroQualityLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);     //左侧logo   
        ExlRow GeniusLine = ExlDataMgr.Genius.GetRowById(info.geniusId);
        // A missing table row returns before the list refresh, so the list and buttons keep their
        // earlier state.
        if (GeniusLine == null)
        {
            return;
        }
        HeroName.text = ExlDataMgr.GetTranslation(GeniusLine.GetRowField(ExlField_Genius.Name).ToString());
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(GeniusLine.GetRowField(ExlField_Genius.Head).ToString());
        ////刷新列表
        GetGeniusList();
        AddFuseGenius();
        InitBtns();
    }
    void InitBtns()
    {
        if (ThisGeniusInfo != null && CenterGeniusInfo != null)
        {
            // The member with the higher talent is the base for the rate and cost. For example,
            // left talent 5 and centered talent 7 gives InitPercent(center, left); ties use the
            // left member.
            if (ThisGeniusInfo.talent >= CenterGeniusInfo.talent)
            {
                InitPercent(ThisGeniusInfo, CenterGeniusInfo);
                Game.PowerAreaMgr.SetCostRes(ThisGeniusInfo, ResIcon, CostRes);
            }
            else
            {
                InitPercent(CenterGeniusInfo, ThisGeniusInfo);
                Game.PowerAreaMgr.SetCostRes(CenterGeniusInfo, ResIcon, CostRes);
            }
        }
        else
        {
            // At least one side is null here, so InitPercent takes its disable branch.
            InitPercent(CenterGeniusInfo, ThisGeniusInfo);
        }
    }
    void InitPercent(PBPeculiarMemberInfo info, PBPeculiarMemberInfo FuseInfo)
    {
        if (info == null || FuseInfo == null)
        {
            SetBtnEnable(false);
            CostRes.text = "0";
            return;
        }
        int type = ExlField_Genius.GetGeniusType(info.geniusId); 
        // The rate row is looked up by the base member's genius type and talent; if no row is
        // found, the labels and button keep their previous values.
        ExlRow Percentrow = ExlField_GeniusIntegration.GetPercentLine(type,(int)info.talent);
        if (Percentrow != null)
        {
            // The table stores the range with "|"; it is shown as "a~b".
            PowerUpNum.text = Percentrow.GetRowField(ExlField_GeniusIntegration.Add_NUM).ToString().Replace("|","~"); //神力 
            int show = (int)Percentrow.GetRowField(ExlField_GeniusIntegration.ProArg);//神将融合的概率
            int d_value = ExlField_GeniusRatio.GetD_value_Arg((int)info.talent,(int)FuseInfo.talent);//差值影响值  
            int Bouns = GetFuseBuse();
            // All factors are in ten-thousandths. Example: show 5000, d_value 8000, role boost
            // 1000 plus building boost 500 gives 0.5 × 0.8 × 1.15 = 0.46.
            float realpercent = show / 10000f * (d_value/10000f) * (1+ (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.GetGeniusFuseOn)+Bouns)/10000f); //天赋百分比   
            PercentNum.text = ExlField_GeniusDisplay.GetShowText(realpercent); //神将右侧百分比数值
            // Enabled only when both levels are at least minlevel.
            SetBtnEnable(info.level >= minlevel&&!(FuseInfo.level < minlevel));      
        }       
    }
    /// <summary>
    /// Sums the fuse boost of every building at its current level.
    /// </summary>
    private int GetFuseBuse() //获取建筑的融合加成
    {      
        int value = 0; 
        int buildcount = Game.PowerAreaMgr.BuildingList.Count;
        for (int i = 0; i <buildcount; ++i)
        {
            PBPeculiarBuildInfo info =Game.PowerAreaMgr.BuildingList[i];       
            value += ExlField_AbilityArea.GetBoost(info.buildId, info.buildLevel, BoostsEnum.GetGeniusFuseOn);          
        }
        return value;
    }
    private void GetGeniusList() 
    {
        if (memberlist.Count != 0)
        {
            memberlist.Clear();
        }
        int buildcount = Game.PowerAreaMgr.BuildingList.Count;
        for (int i = 0; i < buildcount; i++)
        {
            PBPeculiarBuildInfo info = Game.PowerAreaMgr.BuildingList[i];
            // The member equal to ThisGeniusInfo marks its building; every other member with the
            // same genius id, in any building, becomes a candidate.
            for (int j = 0; j < info.members.Count; j++) //取出这个建筑的神将
            {
                 if (ThisGeniusInfo.memberId == info.members[j].memberId)
                {
                    BuildingId = info.buildId;
                    BuildingInfo = info;
                }
                else if (ThisGeniusInfo.geniusId == info.members[j].geniusId)
                {
                   memberlist.Add(info.members[j]);
                }   
            }    
        }
        memberlist.Sort(SortGenius);
       HaveNoGenius.SetActive(memberlist.Count == 0);
       ChooseKuang.SetActive(!(memberlist.Count == 0));
    }
    private void AddFuseGenius()
    {
        // All entries are hidden first and reactivated one per candidate, so entries left over
        // from a longer list stay hidden.
        HideAll();
        int count = memberlist.Count;
        PowerAreaFuseItem item=null;
        for (int i = 0; i < count; i++)
        {
           item=GetFreeItem();   
           item.InitPowerAreaFuseItem(memberlist[i],minlevel);

           // The first entry is the highest-ranked candidate; centering on it makes it the default
           // partner.
           if (i ==0)
           {
               CenterUI.CenterOn(item.transform);
               CenterGeniusInfo = memberlist[i];
           }
        }
        // Reposition runs after activation changes so hidden entries leave no gaps.
        Grid.Reposition();
    }
    private void HideAll()
    { 
        var c = FuseItemList.Count;
        for (int i = 0; i < c; i++)
        {
            FuseItemList[i].gameObject.SetActive(false);
        }
    }
    private PowerAreaFuseItem GetFreeItem()
    {
        // The item prefab is loaded lazily on first use and kept.
        if (FuseItemPrefab == null)
        {
            FuseItemPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaFuseItem") as GameObject;
        }
        var c = FuseItemList.Count;
        // The first inactive pooled entry is reused; only when none is free is a new one created
        // under Grid.
        for (int i = 0; i < c; ++i)
        {
            if (!FuseItemList[i].gameObject.activeSelf)
            {
                FuseItemList[i].gameObject.SetActive(true);
                return FuseItemList[i];
            }
        }
        GameObject go = NGUITools.AddChild(Grid.gameObject, FuseItemPrefab);
        PowerAreaFuseItem item = go.GetComponent<PowerAreaFuseItem>();
        FuseItemList.Add(item);
        return item;

    }
     
    /// <summary>
    /// Sort order is talent descending, then level descending, then geniusId ascending. For
    /// example, a talent 3 against b talent 5 returns 1, so b comes first.
    /// </summary>
    private int SortGenius(PBPeculiarMemberInfo a, PBPeculiarMemberInfo b)
    {
        if (a.talent < b.talent)
        {
            return 1;
        } 
        else if (a.talent > b.talent)
        {
            return -1;
        } 
        else
        {
            if (a.level < b.level)
            {
                return 1;
            }
            else if (a.level > b.level)
            {
                return -1;
            }
            else
            {
                if (a.geniusId < b.geniusId)
                {
                    return -1;
                }
                else if (a.geniusId > b.geniusId)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }


    public void ClickClose()//关闭当前窗口
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    private void SetBtnEnable(bool canuse)
    {
        FuseBtn.isEnabled = canuse;
        // The cost icon is darkened and the percentage panel hidden whenever fusing is not
        // allowed.
        ResIcon.color =  canuse? Color.white:Color.black;
        PercentObj.SetActive(canuse);
    }
    public void ClickFuseBtn() //点击神将融合按钮
    {
        if (ThisGeniusInfo != null && CenterGeniusInfo != null) 
        {
            // Waits up to 3 seconds; RefresFuseResult closes the loading indicator when the reply
            // arrives.
            LittleLoading.Open(3f);
            GameSendMsg.C2SPeculiarMemberFuse(BuildingId, ThisGeniusInfo.memberId, CenterGeniusInfo.memberId);
        }
    }
}
