/*
 * Browses every table genius tied to one building. PowerAreaHandbookUI lists them as pooled
 * PowerAreaHandbookItem entries, coloured by quality when owned and greyed when not, and tracks
 * the selected index with radio buttons. ClickViewBtn opens PowerAreaHandbookDetailUI with the
 * same id list and index. Paging in the detail view calls SetCurrentHero on the list so its
 * selection follows. Both views show the owned member with the highest talent from
 * GetMaxTalentGeniusInBuilding, and show "???" and a question mark when there is none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class PowerAreaHandbookDetailUI : ComponentBase
{
    public UITexture HeroIcon;                   //神将左侧大图标 
    public UISprite HeroQualityLeft;             //神将左侧Logo    
    public UILabel HeroName;                     //神将左侧名字   
    public UILabel HeroLevel;                    //等级
    public UILabel HeroTalent;                   //天赋
    public UILabel HeroOrigin;                   //来源
    public GameObject TipsObj;                   //tips
    public UILabel TipsName;                   //tips
    public UILabel TipsAgent;                   //tips
    public UILabel TipsDec;                   //tips
    public UIButton LeftBtn;                   //左按钮
    public UIButton RightBtn;                   //右按钮
    public UISprite Bg;                   //背景
    public GameObject BufferObj;                   //enable关掉buffer 打开问号 
    public GameObject QuestionObj;                   // enable关掉buffer 打开问号 
    public PowerAreaHeroBuffer[] HeroBuffer;   //神将buffer
    public UILabel GetWayLabel;               //获得途径  
    private string DackBlue = "[46717D]";
    /// <summary>
    /// Ids are copied into this list, so clearing the parent's list later does not change paging
    /// here.
    /// </summary>
    private List<int> Genius = new List<int>();
    /// <summary>
    /// Kept within 0 to Genius.Count - 1 by the clamps and the paging guards.
    /// </summary>
    private int CurrentIndex;
    private PowerAreaHandbookUI ParentUI;
    private int BuilidingId;

    public void InitPowerAreaHandbookDetailUI(PowerAreaHandbookUI ui, List<int> GeniusList,int index,int buildingid)
    {
        BuilidingId = buildingid;
        ParentUI = ui;
        if (Genius.Count != 0)
        {
            Genius.Clear();
        }
        Genius.AddRange(GeniusList);
        CurrentIndex = index;
        // Clamp example: index 7 with 5 ids becomes 4. With an empty list it becomes -1 and then
        // 0, and InitHero then returns early because 0 >= 0.
        if (CurrentIndex >= GeniusList.Count)
        {
            CurrentIndex = GeniusList.Count - 1;
        }
        if (CurrentIndex < 0)
        {
            CurrentIndex = 0;
        }
        // Any tips panel left open from an earlier visit is closed before redrawing.
        CloseTips();
        InitHero();
    }
    public void ClickTips()
    {
        if (TipsObj != null)
        {
            if (!TipsObj.activeSelf)
            {
                TipsObj.SetActive(true);
            }
        }
    }
    public void CloseTips()
    {
        if (TipsObj != null)
        {
            if (TipsObj.activeSelf)
            {
                TipsObj.SetActive(false);
            }
        }
    }
    public void ClickLeft()
    { 
        // Paging stops at both ends instead of wrapping.
        if (CurrentIndex <= 0)
        {
            return;
        }
        CurrentIndex -= 1;
        InitHero();
    }
    public void ClickRight()
    { 
        if (CurrentIndex >= Genius.Count-1)
        {
            return;
        }
        CurrentIndex += 1;                                                       
        InitHero();
    }
    private void SetLeftRightBtn()
    { 
        // Each arrow is hidden at its end; with a single id both are hidden.
        LeftBtn.gameObject.SetActive(CurrentIndex > 0);
        RightBtn.gameObject.SetActive(CurrentIndex < Genius.Count-1);
    }

    private void InitHero()
    {
        if (CurrentIndex >= Genius.Count)
        {
            return;
        }
        SetLeftRightBtn(); 
        // Keeps the parent list's selection on the same entry as this page.
        ParentUI.SetCurrentHero(CurrentIndex);
        InitHeroDetail(Genius[CurrentIndex]);
    }
    private void InitHeroDetail(int geniusid)
    {
        // Null when the player owns no member of this genius in the building.
        PBPeculiarMemberInfo currenthero = Game.PowerAreaMgr.GetMaxTalentGeniusInBuilding(BuilidingId,geniusid);
        ExlRow GeniusLine = ExlDataMgr.Genius.GetRowById(geniusid);    //单条图鉴数据
        if (GeniusLine == null)
        {
            return;
        }
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(GeniusLine.GetRowField(ExlField_Genius.Head).ToString());
        HeroName.text = ExlDataMgr.GetTranslation(GeniusLine.GetRowField(ExlField_Genius.Name).ToString());
        GetWayLabel.text = ExlDataMgr.GetTranslation(GeniusLine.GetRowField(ExlField_Genius.Text).ToString());
        TipsName.text = HeroName.text;
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]" + ExlField_Genius.GetGeniusInfoBYID(geniusid);
        // When nothing is owned, the name, icon and acquisition text still come from the table,
        // while quality, talent and level show "???" and the logo is white.
        if (currenthero == null)//No hero,Do not unlock hero.   如果获取不到
        {
            string NoGenius = "???";
            HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + NoGenius;
            HeroQualityLeft.color = Color.white;
            HeroTalent.text = NoGenius;
            HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + NoGenius;
            TipsAgent.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + NoGenius;
        }
        else
        {
            int level = currenthero.level;
            int quality = ExlField_GeniusLevel.GetQuality(currenthero.level, currenthero.talent);
            HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(quality);           //品质
            HeroQualityLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);             //左侧logo
            HeroTalent.text = ((int)currenthero.talent).ToString();                       //天赋
            HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + currenthero.level;       //等级
            TipsAgent.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(quality);
        }
        // Uses the same owned member, so buffer values match the shown talent and level.
        InitBoost(currenthero, GeniusLine);
    }
    private void InitBoost(PBPeculiarMemberInfo currenthero, ExlRow GeniusLine)
    {
        if (GeniusLine == null)
        {
            return;
        }
        // Buffer slots are shown only for an owned member; otherwise the question-mark object
        // takes their place.
        if (currenthero != null)
        {
            BufferObj.SetActive(true);
            QuestionObj.SetActive(false);
            HeroBuffer[0].InitPowerAreaHeroBuffer(GeniusLine.GetRowField(ExlField_Genius.Res_1).ToString(), (int)GeniusLine.GetRowField(ExlField_Genius.BonusID_1), (int)GeniusLine.GetRowField(ExlField_Genius.ValueID_1), (int)currenthero.talent, currenthero.level, (float)GeniusLine.GetRowField(ExlField_Genius.Arg_1), (int)GeniusLine.GetRowField(ExlField_Genius.ResQua_1));
            HeroBuffer[1].InitPowerAreaHeroBuffer(GeniusLine.GetRowField(ExlField_Genius.Res_2).ToString(), (int)GeniusLine.GetRowField(ExlField_Genius.BonusID_2), (int)GeniusLine.GetRowField(ExlField_Genius.ValueID_2), (int)currenthero.talent, currenthero.level, (float)GeniusLine.GetRowField(ExlField_Genius.Arg_2), (int)GeniusLine.GetRowField(ExlField_Genius.ResQua_2));
            HeroBuffer[2].InitPowerAreaHeroBuffer(GeniusLine.GetRowField(ExlField_Genius.Res_3).ToString(), (int)GeniusLine.GetRowField(ExlField_Genius.BonusID_3), (int)GeniusLine.GetRowField(ExlField_Genius.ValueID_3), (int)currenthero.talent, currenthero.level, (float)GeniusLine.GetRowField(ExlField_Genius.Arg_3), (int)GeniusLine.GetRowField(ExlField_Genius.ResQua_3));
        }
        else
        {
            BufferObj.SetActive(false);
            QuestionObj.SetActive(true);
        }

    }
    public void ClickClose()//关闭当前窗口
    {

        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
public class PowerAreaHandbookItem : MonoBehaviour
{
    public UISprite QualityBackLeft;
    public UISprite QualityBackRight;
    public UITexture HeroIcon;
    public UILabel HeroName;
    public GameObject ChooseObj;
    [HideInInspector]
    public int Index;
    private string _CurrHeroIcon = string.Empty;           //神将ICON
    private PowerAreaHandbookUI HandbookUI;

    public void InitPowerAreaHandbookItem(PowerAreaHandbookUI parentui, int buildingid, int geniusid, int index)
    {
        HandbookUI = parentui;
        HeroName.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusNameBYID(geniusid));    //神将名字
        _CurrHeroIcon=ExlField_Genius.GetGeniusIconBYID(geniusid); 
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);   //神将图片
        // Zero-padded so names follow list order, e.g. index 7 gives "HeroItem007".
        gameObject.name = "HeroItem" + index.ToString("000");
        PBPeculiarMemberInfo currenthero= Game.PowerAreaMgr.GetMaxTalentGeniusInBuilding(buildingid,geniusid);
        // Owned entries take quality colours; unowned ones are grey with a black icon.
        if (currenthero != null)
        {
            /// 已拥有
            int quality=ExlField_GeniusLevel.GetQuality(currenthero.level ,currenthero.talent);
            HeroName.color = Game.PowerAreaMgr.GetQualityTextColor(quality);
            QualityBackLeft.color=  Game.PowerAreaMgr.GetQualityColor(quality);
            QualityBackRight.color = Game.PowerAreaMgr.GetQualityColor(quality);
            HeroIcon.color = Color.white;
        }
        else
        {
            ///未拥有
            HeroName.color = Color.gray;
            QualityBackLeft.color = Color.gray;
            QualityBackRight.color = Color.gray;
            HeroIcon.color = Color.black;
        }
        Index = index;
    }
    private void DownLoadHeroIconIconCallback(string assetName)
    { 
        // Same case-insensitive name check as the detail view; stale downloads are ignored.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }

    public void ClickHeroItem()
    {
        HandbookUI.SetCurrentHero(Index);
    }
}
public class PowerAreaHandbookUI : ComponentBase
{
    public UIScrollView SV;                  //scrollview
    public UIGrid Parent;                    //UIGrid
    /// <summary>
    /// Entry prefab, loaded once in Awake and cloned by GetHeroItem.
    /// </summary>
    private GameObject Child;
    private int BuildingId;
    /// <summary>
    /// Ids in table row order; entry i and index i refer to the same genius.
    /// </summary>
    private List<int> GeniusList = new List<int>();        //刷新的神将列表
    private List<PowerAreaHandbookItem> Herolist = new List<PowerAreaHandbookItem>();   //神将列表
    [HideInInspector]
    public int ChooseIndex;

    void Awake()
    {
            
        Child = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaHandbookItem") as GameObject;     //神将图鉴的对象预设
    }
    /// <summary>
    /// 初始化神将图鉴
    /// </summary>
    /// <param name="buildingid"></param>
    public void InitPowerAreaHandbookUI(int buildingid)
    {
        BuildingId = buildingid;
        if (GeniusList.Count != 0)
        {
            GeniusList.Clear();
        } 
        // Every table row is scanned and only rows whose area id equals this building are kept.
        for (int i = 0; i < ExlDataMgr.Genius.GetRowCount(); i++)
        {
            ExlRow GeniusLine = ExlDataMgr.Genius.GetRowByIndex(i);
            if (GeniusLine != null 
                && (int)GeniusLine.GetRowField(ExlField_Genius.AbilityAreaID) == BuildingId )  //取出图鉴表中体现神将ID
            {
                GeniusList.Add((int)GeniusLine.GetRowField(ExlField_Genius.GeniusID));
            }
        }
        // Hiding every entry first makes GetHeroItem hand them out again from index 0, so
        // Herolist[i] matches GeniusList[i] for the active entries that SetCurrentHero compares.
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (Herolist[i].gameObject.activeSelf)
            {
                Herolist[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < GeniusList.Count; i++)
        {
            PowerAreaHandbookItem item = GetHeroItem();
            item.InitPowerAreaHandbookItem(this, BuildingId,    GeniusList[i], i);
        }
        Parent.Reposition();  
        ChooseIndex = 0;
        SetCurrentHero(ChooseIndex);
    }
    /// <summary>
    /// Clamps like the detail view; an empty list gives -1 and then 0, which matches no active
    /// entry.
    /// </summary>
    public void SetCurrentHero(int index = 0)
    {
        ChooseIndex = index;
        if (ChooseIndex >= GeniusList.Count)
        {
            ChooseIndex = GeniusList.Count-1;
        }
        if (ChooseIndex < 0)
        {
            ChooseIndex = 0;
        }
        // Only active entries are updated; each needs a UIRadioButton, and only the entry at
        // ChooseIndex is set on.
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (Herolist[i].gameObject.activeSelf)
            {
                UIRadioButton rb = Herolist[i].gameObject.GetComponent<UIRadioButton>();
                rb.Set(i == ChooseIndex);
            }
        }
    }
    public PowerAreaHandbookItem GetHeroItem()
    {
        // The first hidden entry is reused; only when none is free is a new one added under
        // Parent.
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (!Herolist[i].gameObject.activeSelf)
            {
                Herolist[i].gameObject.SetActive(true);
                return Herolist[i];
            }
        }
        GameObject go = NGUITools.AddChild(Parent.gameObject, Child);
        PowerAreaHandbookItem Item = go.GetComponent<PowerAreaHandbookItem>();
        Herolist.Add(Item); 
        return Item;
    }
    public void ClickClose()//关闭当前窗口
    {
 
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void ClickViewBtn()
    { 
        // Nothing opens when the list is empty or the selection is out of range.
        if (GeniusList.Count == 0)
        {
            return;
        }
        if (GeniusList.Count <= ChooseIndex)
        {
            return;
        }
        // The opened window is cast directly, so that prefab must carry PowerAreaHandbookDetailUI.
        ComponentBase UICom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHandbookDetailUI", 0);
        PowerAreaHandbookDetailUI detailui = (PowerAreaHandbookDetailUI)UICom;
        detailui.InitPowerAreaHandbookDetailUI(this, GeniusList, ChooseIndex,BuildingId);//右侧神将item
    }

   
}
