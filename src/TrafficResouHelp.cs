/*
 * Drives the market panel in which the player ships stone, wood and silver to an alliance member.
 * InitMarket must run first: it stores the target, reads the player's stock, the load capacity
 * from boosts and the aid tax rate from the dock level, and asks the server for the travel time.
 * The time comes back through the MarketHelpTime event. Each slider handler turns a slider value
 * into an amount and recomputes the combined load, which counts silver at Rate times its number.
 * When the load exceeds capacity, ResourcesLodUpdate cuts the other two resources in proportion.
 * The help button then sends the untaxed amounts as a resource-help march.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;


//--------------------这货是市场的交易------------------


public class TrafficResouHelp : ComponentBase
{
    /// <summary>
    /// Not used anywhere in the class.
    /// </summary>
    Color Blue = new Color(75f / 255, 182f / 255, 241f / 255);
    public long AHelpRoleId;

    public long AHelpUserId;
    public UITexture Bg;
    public UIButton HelpBtn;
    public UILabel HelpBtnLabel;
    public UILabel TimeLab;
    public UILabel MyStoneNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    public UILabel ResourcesLoadNum;
    public UILabel SelectStoneNum;
    public UILabel SelectWoodNum;
    public UILabel SelectSilverNum;
    public UISlider StoneSlider;
    public UISlider WoodSlider;
    public UISlider SilverSlider;
    //最大援助税率
    private float MaxTaxRate = 1.0f;
    //最大携带资源量
    private int MaxResourcesLoad = 1;
    //资源比例
    private int Rate = 1000;
    //建筑等级
    private int BuildLevel = 0;
    //资源援助所能携带的容量
    private float ResourcesHelpCapacity = 0.0f;
    //市场信用值
    private float MarketTax = 0.0f;
    //援助税值
    public UILabel RateTitle;
    //获取玩家名字
    public UILabel GetPlayerName;
    //获取 石 木 粮 预计减少值
    public UILabel FoodLab;
    public UILabel WoodLab;
    public UILabel StoneLab;
    //当前援助税比率
    private Double CurrRate;
    //当前建筑等级
    private float currLevel =0;
    //选择出兵资源的值
    private int StoneNum = 0;
    private int WoodNum = 0;
    private int SilverNum = 0;
    //扣除援助税后的资源值
    private long FinishStoneNum = 0;
    private long FinishWoodNum = 0;
    private long FinishSilverNum = 0;
    //记录变化情况
    private int OldStoneNum = 0;
    private int OldWoodNum = 0;
    private int OldSilverNum = 0;
    //部队实际运输所需资源量变化控制
    private int _changeType = 0;
    /// <summary>
    /// Combined load: stone plus wood plus silver times Rate.
    /// </summary>
    private int resAllnum = 0;

    private void Awake()
    {
    }

    /// <summary>
    /// The handlers are added here and removed in OnDisable, so a hidden panel gets no slider or
    /// server events.
    /// </summary>
    void OnEnable()
    {
        StoneSlider.onDragFinished += SliderFinish;
        WoodSlider.onDragFinished += SliderFinish;
        SilverSlider.onDragFinished += SliderFinish;
        StoneSlider.onDragPressed += onDragPressedStone;
        WoodSlider.onDragPressed += onDragPressedWood;
        SilverSlider.onDragPressed += onDragPressedSilver;
        Game.Instance.MarketHelpTime += S2CMarketHelpTime;
        Game.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
    }


    void OnDisable()
    {
        StoneSlider.onDragFinished -= SliderFinish;
        WoodSlider.onDragFinished -= SliderFinish;
        SilverSlider.onDragFinished -= SliderFinish;
        StoneSlider.onDragPressed -= onDragPressedStone;
        WoodSlider.onDragPressed -= onDragPressedWood;
        SilverSlider.onDragPressed -= onDragPressedSilver;
        Game.Instance.MarketHelpTime -= S2CMarketHelpTime;
        Game.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
    }
    //联盟退出，援助盟友失败
    private void Instance_AllianceChangeMember()
    {
        bool isChange = true;
        foreach (var item in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (item.role_id.Equals(AHelpRoleId))
            {
                isChange = false;
                break;
            }
        }
        if (isChange)
        {
            WorldUIMain.Instance.CloseUIWindow(UIWindowType.List);
        }
        
    }

    /// <summary>
    /// The server reply to the request sent in InitMarket; it closes the loading overlay opened
    /// there.
    /// </summary>
    private void S2CMarketHelpTime(int time)
    {
        LittleLoading.Close();
        TimeLab.text = time.ToSmartTimeFormatString();
    }

    public void InitMarket(long userId, long roleId, bool turnGray = true)
    {
        // Bg is resized to its texture only when turnGray is false.
        if (!turnGray&&Bg!=null) Bg.MakePixelPerfect();
        AHelpUserId = userId;
        AHelpRoleId = roleId;
        StoneSlider.value = 0;
        WoodSlider.value = 0;
        SilverSlider.value = 0;
        InitMyResource();
        InitTaxRate();
        //援助税率显示
        RateTitle.text = string.Format(ExlDataMgr.GetText(2002044), GetResTaxRate());
        //显示被援助方的用户名
        GetPlayerName.text = string.Format(ExlDataMgr.GetText(2002045), Game.AlliancesMgr.GetMemberName(userId));
        // The overlay opens before the request and closes in S2CMarketHelpTime.
        LittleLoading.Open(10f);
        GameSendMsg.C2SMarketHelpTime(AHelpUserId, AHelpRoleId);
    }

    /// <summary>
    /// Finds the DockArtiUP row whose Level equals the current ArtiDock level, then reads TaxRate
    /// from the AidTax row with that id. A TaxRate of 1500 sets CurrRate to 0.15 and returns "15%".
    /// With no matching row it returns "0%" and leaves CurrRate as it was.
    /// </summary>
    private string GetResTaxRate()
    {
        string taxRate = "0";
        int _level = Game.CityMgr.GetBuildingLevelByType(BuildingType.ArtiDock);
        ExlData data = ExlDataMgr.GetDataByName("DockArtiUP");
        // Called with the same table name before any field is read through
        // ExlField_BuildingUpgradeCommon.Level.
        ExlField_BuildingUpgradeCommon.Init("DockArtiUP");
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row != null)
            {
                int levelIndex = (int)row.GetRowField(ExlField_BuildingUpgradeCommon.Level);
                if (levelIndex == _level)
                {
                    _level = (int)row.GetRowField(ExlField_BuildingUpgradeCommon.Level);
                    taxRate = ExlDataMgr.AidTax.GetRowById(_level).GetRowField(ExlField_AidTax.TaxRate).ToString();
                    CurrRate = double.Parse(taxRate) / 10000;
                }
            }
        }
        return float.Parse(taxRate) / 100 + "%";
    }

    //点击援助
    private void ClickHelpBtn()
    {
        if (StoneNum <= 0 && WoodNum <= 0 && SilverNum <= 0)
        {
            MessageCase tip = new MessageCase();
            tip.ShowSingleBtn(ExlDataMgr.GetText(1908));
            return;
        }
        // Only resources with a positive amount go into the request, so it can carry one, two or
        // three entries.
        List<PBNeedResource> needRes = new List<PBNeedResource>();
        if (StoneNum > 0)
        {
            PBNeedResource PBNeedRes = new PBNeedResource();
            PBNeedRes.resource_id = (int)ResourceType.EStone;
            PBNeedRes.value = StoneNum;
            needRes.Add(PBNeedRes);
        }
        if (WoodNum > 0)
        {
            PBNeedResource PBNeedRes = new PBNeedResource();
            PBNeedRes.resource_id = (int)ResourceType.EWood;
            PBNeedRes.value = WoodNum;
            needRes.Add(PBNeedRes);
        }
        if (SilverNum > 0)
        {
            PBNeedResource PBNeedRes = new PBNeedResource();
            PBNeedRes.resource_id = (int)ResourceType.ESilver;
            PBNeedRes.value = SilverNum;
            needRes.Add(PBNeedRes);
        }
        GameSendMsg.C2SMarch(WorldMarchEnum.ResourceHelp, 0, 1, AHelpRoleId, AHelpUserId, 0, 0, null, 0, -1, needRes);
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> types = new List<int>();
        // Switches the scene to main-city state with the Normal logic state, then centres the view
        // on the player's own position.
        types.Add(WorldUIMain.MainCityState);
        types.Add((int)UILogicState.Normal);
        WorldUIMain.Instance.OnSceneChange(types);
        World.Instance.GotoMyPosition();
    }

    private void SliderFinish()
    {
        _changeType = 0;
    }

    private void onDragPressedStone()
    {
        _changeType = 1;
    }

    /// <summary>
    /// A stock of zero or less gives 0 instead of dividing by it.
    /// </summary>
    private float StockRatio(float num, float stock)
    {
        return stock > 0 ? num / stock : 0f;
    }

    private void onDragPressedWood()
    {
        _changeType = 2;
    }

    private void onDragPressedSilver()
    {
        _changeType = 3;
    }
    //判断滑动条改变时携带量是否超过剩余总载重量
    private void ResourcesLodUpdate()
    {
        float overNum = resAllnum - MaxResourcesLoad;
        if (resAllnum <= MaxResourcesLoad)
            return;
        overNum = resAllnum - MaxResourcesLoad;
        // With _changeType 0 nothing is trimmed, but resAllnum is still recomputed.
        switch (_changeType)
        {
            case 1:
                ProcessResExceptStone(overNum);
                //木+石油优先扣减
                StoneNum = MaxResourcesLoad - WoodNum - SilverNum * Rate;
                if (StoneNum > Game.LocalResMgr.GetLocalStone())
                    StoneNum = (int)Game.LocalResMgr.GetLocalStone();
                break;
            case 2:
                ProcessResExceptWood(overNum);
                WoodNum = MaxResourcesLoad - StoneNum - SilverNum * Rate;
                if (WoodNum > Game.LocalResMgr.GetLocalWood())
                    WoodNum = (int)Game.LocalResMgr.GetLocalWood();
                break;
            case 3:
                ProcessResExceptSilver(overNum);
                // Integer division: the leftover capacity becomes whole silver units, and any
                // remainder under Rate is dropped.
                SilverNum = (MaxResourcesLoad - StoneNum - WoodNum) / Rate;
                break;
        }
        resAllnum = StoneNum + WoodNum + SilverNum * Rate;
    }
    //石费改变后 重新计算木和石油的数量
    private void ProcessResExceptStone(float overNum)
    {
        float totalWillProcess = (WoodNum + SilverNum * Rate);
        float WoodTemp = WoodNum / totalWillProcess;
        float SilverTemp = SilverNum * Rate / totalWillProcess;
        WoodNum = (int)(WoodNum - overNum * WoodTemp);
        SelectWoodNum.text = GameCoinUtil.CoinFormat(WoodNum);
        FoodLab.text = GameCoinUtil.CoinFormat((long)((WoodNum) * (1 - CurrRate)));
        if (Game.LocalResMgr.GetLocalWood() >= MaxResourcesLoad)
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        else
            WoodSlider.value = StockRatio(WoodNum, Game.LocalResMgr.GetLocalWood());
        // The silver load is cut and truncated to an int first, then integer-divided by Rate:
        // (2000 - 400) / 1000 gives 1.
        SilverNum = (int)(SilverNum * Rate - overNum * SilverTemp) / Rate;
        SelectSilverNum.text = GameCoinUtil.CoinFormat(SilverNum);
        StoneLab.text = GameCoinUtil.CoinFormat((long)((SilverNum) * (1 - CurrRate)));
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= MaxResourcesLoad)
            SilverSlider.value = SilverNum * (float)Rate / MaxResourcesLoad;
        else
            SilverSlider.value = StockRatio(SilverNum, Game.LocalResMgr.GetLocalSilver());
        InitMyResource();
    }



    //木费改变后 重新计算石和石油的数量
    private void ProcessResExceptWood(float overNum)
    {
        // Same trimming as ProcessResExceptStone, applied to stone and silver while wood is
        // dragged.
        float totalWillProcess = (StoneNum + SilverNum * Rate);
        float StoneTemp = StoneNum / totalWillProcess;
        float SilverTemp = SilverNum * Rate / totalWillProcess;
        StoneNum = (int)(StoneNum - overNum * StoneTemp);
        SelectStoneNum.text = GameCoinUtil.CoinFormat(StoneNum);
        WoodLab.text = GameCoinUtil.CoinFormat((long)((StoneNum) * (1 - CurrRate)));
        if (Game.LocalResMgr.GetLocalStone() >= MaxResourcesLoad)
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        else
            StoneSlider.value = StockRatio(StoneNum, Game.LocalResMgr.GetLocalStone());
        SilverNum = (int)(SilverNum * Rate - overNum * SilverTemp) / Rate;
        SelectSilverNum.text = GameCoinUtil.CoinFormat(SilverNum);
        StoneLab.text = GameCoinUtil.CoinFormat((long)((SilverNum) * (1 - CurrRate)));
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= MaxResourcesLoad)
            SilverSlider.value = SilverNum * (float)Rate / MaxResourcesLoad;
        else
            SilverSlider.value = StockRatio(SilverNum, Game.LocalResMgr.GetLocalSilver());
        InitMyResource();
    }




    //油费改变后 重新计算石和木油的数量
    private void ProcessResExceptSilver(float overNum)
    {
        // Silver is kept here, so only stone and wood share the excess, each in plain units.
        float totalWillProcess = (StoneNum + WoodNum);
        float StoneTemp = StoneNum / totalWillProcess;
        float WoodTemp = WoodNum / totalWillProcess;
        StoneNum = (int)(StoneNum - overNum * StoneTemp);
        SelectStoneNum.text = GameCoinUtil.CoinFormat(StoneNum);
        //设置石油损耗税率值
        WoodLab.text = GameCoinUtil.CoinFormat((long)((StoneNum) * (1 - CurrRate)));
        if (Game.LocalResMgr.GetLocalStone() >= MaxResourcesLoad)
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        else
            StoneSlider.value = StockRatio(StoneNum, Game.LocalResMgr.GetLocalStone());
        WoodNum = (int)(WoodNum - overNum * WoodTemp);
        SelectWoodNum.text = GameCoinUtil.CoinFormat(WoodNum);
        //设置木头损耗税率值
        FoodLab.text = GameCoinUtil.CoinFormat((long)((WoodNum) * (1 - CurrRate)));
        if (Game.LocalResMgr.GetLocalWood() >= MaxResourcesLoad)
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        else
            WoodSlider.value = StockRatio(WoodNum, Game.LocalResMgr.GetLocalWood());
        InitMyResource();
    }

    //税率改变后 
    private void TaxRateResLodUpdate()
    {
        resAllnum = StoneNum + WoodNum + SilverNum * Rate;
        MaxTaxRate = (resAllnum * (MarketTax / 10000));
        ResourcesLoadNum.text = GameCoinUtil.CoinFormat(resAllnum - (int)MaxTaxRate) + "/[96FF7C]" + GameCoinUtil.CoinFormat((int)ResourcesHelpCapacity);
        if (resAllnum - (int)MaxTaxRate == 0)
        {
            HelpBtn.isEnabled = false;
            HelpBtnLabel.color = new UnityEngine.Color(142f / 255, 142f / 255, 142f / 255);
        }
        else
        {
            HelpBtn.isEnabled = true;
            HelpBtnLabel.color = UnityEngine.Color.white;
        }
    }
    /// <summary>
    /// If stock covers capacity, the slider spans 0 to capacity; otherwise it spans 0 to stock.
    /// With capacity 10000 and stock 4000, a value of 0.5 gives 2000. The order matters: the amount
    /// is clamped first, then the net-load label is updated.
    /// </summary>
    public void SelectStoneSlider()
    {
        _changeType = 1;
        if (Game.LocalResMgr.GetLocalStone() >= MaxResourcesLoad)
            StoneNum = (int)(StoneSlider.value * MaxResourcesLoad);
        else
            StoneNum = (int)(StoneSlider.value * Game.LocalResMgr.GetLocalStone());
        SelectStoneNum.text = GameCoinUtil.CoinFormat(StoneNum);
        resAllnum = StoneNum + WoodNum + SilverNum * Rate;
        //设置石油损耗税率值
        WoodLab.text = GameCoinUtil.CoinFormat((long)((StoneNum) * (1 - CurrRate)));
        FinishStoneNum = (long)((StoneNum) * (1 - CurrRate));
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }



    public void SelectWoodSlider()
    {
        _changeType = 2;
        if (Game.LocalResMgr.GetLocalWood() >= MaxResourcesLoad)
            WoodNum = (int)(WoodSlider.value * MaxResourcesLoad);
        else
            WoodNum = (int)(WoodSlider.value * Game.LocalResMgr.GetLocalWood());
        SelectWoodNum.text = GameCoinUtil.CoinFormat(WoodNum);
        resAllnum = StoneNum + WoodNum + SilverNum * Rate;
        FoodLab.text = GameCoinUtil.CoinFormat((long)((WoodNum) * (1 - CurrRate)));
        FinishWoodNum = (long)(WoodNum * (1 - CurrRate));
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }



    public void SelectSilverSlider()
    {
        _changeType = 3;
        // Silver is scaled in load units: with capacity 10000 and Rate 1000, a value of 0.5 gives
        // 5 silver. Below that stock, the value is applied to the stock count.
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= MaxResourcesLoad)
            SilverNum = (int)(SilverSlider.value * MaxResourcesLoad / Rate);
        else
            SilverNum = (int)(SilverSlider.value * Game.LocalResMgr.GetLocalSilver());
        SelectSilverNum.text = GameCoinUtil.CoinFormat(SilverNum);
        resAllnum = StoneNum + WoodNum + SilverNum * Rate;
        StoneLab.text = GameCoinUtil.CoinFormat((long)((SilverNum) * (1 - CurrRate)));
        FinishSilverNum = (long)(SilverNum * (1 - CurrRate));
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }
    //初始化我的援助信息
    private void InitTaxRate()
    {
        int tempValue = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)MachineType.HelpAllianceArrCap);
        ResourcesHelpCapacity = tempValue;
        MaxResourcesLoad = (int)ResourcesHelpCapacity;
        ResourcesLoadNum.text = "0/[3DDB29]" + GameCoinUtil.CoinFormat((int)ResourcesHelpCapacity);
        HelpBtn.isEnabled = false;
        HelpBtnLabel.color = new UnityEngine.Color(142f / 255, 142f / 255, 142f / 255);
    }

    //初始化我的资源
    private void InitMyResource()
    {
        MyStoneNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(UIWindowType.List);
    }


    void Update()
    {

    }


    public void TipButtonClick()
    {
        // BurningTime divided by 60.0 fills the placeholder in text 2002046.
        DesTipMgr.OnenTip(string.Empty, string.Format(ExlDataMgr.GetText(2002046), Game.DefenceMgr.BurningTime/60.0), gameObject, new Vector3(0, -70, 0));
    }
}
