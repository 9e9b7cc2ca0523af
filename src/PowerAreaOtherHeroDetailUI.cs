/*
 * Shows the detail panel for a single genius. It can be filled from building data (the member
 * whose memberId equals geniusId), from explicit id, level and talent values, or from a list with
 * left and right navigation. InitHero always clears ItemHeroTips and hides both arrows, so
 * SetCurrentIndex re-shows the arrows after calling it, and ShowItemHero only has its effect if
 * called after initialisation. The icon download callback checks _CurrHeroIcon so only the latest
 * requested head texture is applied.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PowerAreaOtherHeroDetailData
{
    public int ItemId;
    public int ItemType;
    public int Id;              // 表Id
    public int Level;           // 等级
    public double Talent;       // 天赋
    /// <summary>
    /// In list mode this text replaces the numeric talent on the talent label.
    /// </summary>
    public string StrTalent;    // 显示的天赋  
}

public class PowerAreaOtherHeroDetailUI : ComponentBase
{
    public UITexture HeroIcon;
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
    public UILabel ItemHeroTips;

    private string DackBlue = "[9E885F]";
    private string Yellow = "[FFE396]";
    private PBPeculiarBuildShow OtherBuildingInfo;
    private string _CurrHeroIcon;

    public void InitPowerAreaHeroDetailUI(PBPeculiarBuildShow Info)
    {
        OtherBuildingInfo = Info;
        CloseTips();
        // Only the first matching member is shown; with no match the panel is left as it was.
        for (int i = 0; i < Info.members.Count; ++i)
        {
            if (Info.members[i].memberId == Info.geniusId)
            {
                InitHero(Info.members[i].geniusId, Info.members[i].level, Info.members[i].talent);
                return;
            }
        }
    }

    public void InitPowerAreaHeroDetailUI(int heroid, int herolevel, double talent)
    {
        CloseTips();
        InitHero(heroid, herolevel, talent);
    }

    public void ShowItemHero()
    {
        ItemHeroTips.text = ExlDataMgr.GetText(2000811);
        // Appends to whatever the label holds, so calling this twice gives two plus signs.
        HeroTalent.text = HeroTalent.text + "+";
    }

    public void ClickTips()
    {
        if (TipsObj != null && !TipsObj.activeSelf)
        {
            TipsObj.SetActive(true);
        }
    }

    public void CloseTips()
    {
        if (TipsObj !=null &&  TipsObj.activeSelf)
        {
            TipsObj.SetActive(false);
        }
    }

    private void InitHero(int heroid, int herolevel, double talent)
    {
        ItemHeroTips.text = string.Empty;
        // Hidden here on every fill; SetCurrentIndex turns them back on afterwards, while the
        // non-list entry points leave them hidden.
        ObjLeftBtn.SetActive(false);
        ObjRightBen.SetActive(false);
        InitBoost(heroid, herolevel, talent);
        int quality = ExlField_GeniusLevel.GetQuality(herolevel, talent);
        TipsDec.text = DackBlue + ExlDataMgr.GetText(2000482) + "[-]" + ExlField_Genius.GetGeniusInfoBYID(heroid);
        HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + herolevel;
        // Truncates the talent; list mode overwrites this with StrTalent.
        HeroTalent.text = ((int)talent).ToString();
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(quality);
        HeroQualityRight.color = Game.PowerAreaMgr.GetQualityColor(quality);
        ExlRow row = ExlDataMgr.Genius.GetRowById(heroid);
        if (row == null)
        {
            // With a missing row, the name and icon keep their previous values.
            return;
        }
        HeroName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Genius.Name).ToString());
        TipsName.text = HeroName.text;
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

    /// <summary>
    /// Same three-column buffer fill as the appoint panel; a missing row leaves the buffers
    /// untouched.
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

    private List<PowerAreaOtherHeroDetailData> _listAllHero = new List<PowerAreaOtherHeroDetailData>();
    private System.Action<PowerAreaOtherHeroDetailData> _eventSelect;
    // ====================================
    // 左右导航列表功能

    public GameObject ObjLeftBtn;
    public GameObject ObjRightBen;

    private int _currentIndex;


    /// <summary>
    /// The list must hold at least one entry, since index 0 is read even when it is empty. The
    /// redraw is forced so the panel updates even when the index equals the previous _currentIndex.
    /// </summary>
    public void InitialListDatas(List<PowerAreaOtherHeroDetailData> list, int index = 0, System.Action<PowerAreaOtherHeroDetailData> eventSelect = null)
    {
        _eventSelect = eventSelect;
        _listAllHero = list;
        SetCurrentIndex(index, true);
    }

    public void ClickLeft()
    {
        SetCurrentIndex(_currentIndex - 1);
    }

    public void ClickRight()
    {
        SetCurrentIndex(_currentIndex + 1);
    }

    private void SetCurrentIndex(int index, bool isForce = false)
    {
        // 计算最大的下标
        int maxIndex = _listAllHero.Count - 1;

        // Clamps into range: anything below 1 becomes 0, and anything past the end becomes the
        // last index. With three entries, ClickRight at index 2 asks for 3, which clamps to 2,
        // equals the current index and returns early.
        if (index < 1)
        {
            index = 0;
        }
        else if (index > maxIndex)
        {
            index = maxIndex;
        }

        if (_currentIndex == index && !isForce)
        {
            // 设置为了相同下标，则不处理，因为反正没变化
            return;
        }

        // 记录最新下标
        _currentIndex = index;

        // UI 初始化
        InitHero(_listAllHero[_currentIndex]);

        // 设置按钮是否显示
        if (_currentIndex < 1)
        {
            ObjLeftBtn.SetActive(false);
        }
        else
        {
            ObjLeftBtn.SetActive(true);
        }

        // The right arrow is shown unless the last entry is displayed.
        if (_currentIndex < _listAllHero.Count - 1)
        {
            ObjRightBen.SetActive(true);
        }
        else
        {
            ObjRightBen.SetActive(false);
        }

        // 发出事件
        if (_eventSelect != null)
        {
            // Raised after the panel is redrawn, including on the forced first call from
            // InitialListDatas.
            _eventSelect(_listAllHero[_currentIndex]);
        }
    }

    private void InitHero(PowerAreaOtherHeroDetailData data)
    {
        InitHero(data.Id, data.Level, data.Talent);
        HeroTalent.text = data.StrTalent;
    }
}
