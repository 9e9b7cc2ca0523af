/*
 * Drives a panel where the player picks amounts of three resources to send as help to another
 * alliance member and then launches a ResourceHelp march. InitMarket records the target, resets
 * the sliders and labels, shows the player's stock and help capacity, and asks the server for the
 * remaining time, whose reply arrives through S2CMarketHelpTime. Pressing a slider sets
 * _changeType. The matching Select*Slider handler turns the slider position into an amount, trims
 * the other two amounts when the total passes MaxResourcesLoad, and refreshes the tax and load
 * labels. ClickHelpBtn reads the chosen amounts back from the labels to build the march request.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MarketplaceHelp : MonoBehaviour
{
    /// <summary>
    /// Target of the help, together with AHelpUserId below. InitMarket sets both; the role id is
    /// matched against alliance members, and both ids are sent in the march request.
    /// </summary>
    public long AHelpRoleId = 0;
    public long AHelpUserId = 0;
    public UIButton HelpBtn;

    //剩余时间
    public UILabel TimeLab;
    //拥有资源
    public UILabel MyStoneNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    //市场库容
    public UILabel TaxRateNum;
    //税损
    public UILabel TaxRateResNum;
    public UILabel ResourcesLoadNum;
    //选择要帮助的数量
    public UILabel SelectStoneNum;
    public UILabel SelectWoodNum;
    public UILabel SelectSilverNum;

    //滑动slider
    public UISlider StoneSlider;
    public UISlider WoodSlider;
    public UISlider SilverSlider;
    
    //城市研究院等级
    int BuildLevel;
    /// <summary>
    /// Help capacity taken from the player's boost value in InitTaxRate. It is shown as the
    /// right-hand side of the load label.
    /// </summary>
    float ResourcesHelpCapacity;

    /// <summary>
    /// Tax deducted from the current total, recomputed by TaxRateResLodUpdate on every selection
    /// change.
    /// </summary>
    float MaxTaxRate = 1;

    //最大承载量
    int MaxResourcesLoad = 1;

    /// <summary>
    /// Divided by 10000 in TaxRateResLodUpdate, so a value of 500 takes 5% of the chosen total.
    /// </summary>
    float MarketTax;
    /// <summary>
    /// Amounts currently chosen for each resource. The Select*Slider handlers and the rebalancing
    /// methods keep them in step with the labels and slider positions.
    /// </summary>
    int StoneNum = 0;
    int WoodNum = 0;
    int SilverNum = 0;
    int OldStoneNum = 0;
    int OldWoodNum = 0;
    int OldSilverNum = 0;

    /// <summary>
    /// 0: 刷新加减
    /// 1: 滑动条滑动
    /// </summary>
    int _changeType = 0;

    /// <summary>
    /// Sum of the three chosen amounts. ResourcesLodUpdate compares it with MaxResourcesLoad, so
    /// each slider handler refreshes it before calling that method.
    /// </summary>
    int resAllnum = 0;

    /// <summary>
    /// Instantiates the common small title prefab under this panel once and sets its text.
    /// </summary>
    void Awake()
    {
		GameObject Title = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
        GameObject TitleSmall = NGUITools.AddChild(gameObject, Title);
        TitleSmall.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText((int)TextForMatEnum._position_assistance), 0, false);
    }
    /// <summary>
    /// Subscriptions added here are removed in matching pairs in OnDisable. A hidden panel
    /// therefore receives no slider or server events, and re-enabling it does not attach the
    /// handlers twice.
    /// </summary>
    void OnEnable()
    {
        StoneSlider.onDragFinished += SliderFinish;
        WoodSlider.onDragFinished += SliderFinish;
        SilverSlider.onDragFinished += SliderFinish;

        // The press handlers record which slider is being dragged, and each Select*Slider handler
        // acts only for its own slider.
        StoneSlider.onDragPressed += onDragPressedStone;
        WoodSlider.onDragPressed += onDragPressedWood;
        SilverSlider.onDragPressed += onDragPressedSilver;

        Singleton<Game>.Instance.MarketHelpTime += S2CMarketHelpTime;

        // Lets the panel close itself when the member being helped leaves the alliance.
        Singleton<Game>.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
    }

    void OnDisable()
    {
        StoneSlider.onDragFinished -= SliderFinish;
        WoodSlider.onDragFinished -= SliderFinish;
        SilverSlider.onDragFinished -= SliderFinish;

        StoneSlider.onDragPressed -= onDragPressedStone;
        WoodSlider.onDragPressed -= onDragPressedWood;
        SilverSlider.onDragPressed -= onDragPressedSilver;

        Singleton<Game>.Instance.MarketHelpTime -= S2CMarketHelpTime;

        Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
    }

    /// <summary>
    /// Scans the current alliance member list for AHelpRoleId. If no member matches, including when
    /// the list is empty, the topmost panel is closed with the close effect.
    /// </summary>
    void Instance_AllianceChangeMember()
    {
        bool isLeaveAlliance = true;
        foreach(net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id.Equals(AHelpRoleId))
            {
                isLeaveAlliance = false;
                break;
            }
        }
        if (isLeaveAlliance)
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    /// <summary>
    /// Server reply to the request sent at the end of InitMarket. It hides the loading indicator
    /// opened there and shows the received time in its formatted form.
    /// </summary>
    void S2CMarketHelpTime(int time)
    {

        LittleLoading.Close();
        TimeLab.text = DateTimeExtend.ToSmartTimeFormatString(time);
    }

    /// <summary>
    /// Must run before the panel is used. It resets the selection to zero so the first
    /// TaxRateResLodUpdate shows a zero total, fills the stock and capacity labels, then opens the
    /// loading indicator and sends the time request whose reply closes it.
    /// </summary>
    public void InitMarket(long userId, long roleId)
    {
        AHelpUserId = userId;
        AHelpRoleId = roleId;

        // Sliders are zeroed together with the amounts so slider positions and numbers start out
        // consistent.
        StoneSlider.value = 0;
        WoodSlider.value = 0;
        SilverSlider.value = 0;
        StoneNum = 0;
        WoodNum = 0;
        SilverNum = 0;
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);

        InitMyResource();
        InitTaxRate();
        TaxRateResLodUpdate();
        LittleLoading.Open(10);

        GameSendMsg.C2SMarketHelpTime(AHelpUserId, AHelpRoleId);
    }

    /// <summary>
    /// Takes the amounts from the selection labels rather than the fields, removing the thousands
    /// separators before parsing. If all three are zero or less, it shows the empty-resource
    /// message and sends nothing.
    /// </summary>
    void ClickHelpBtn()
    {
        if (int.Parse(SelectStoneNum.text.Replace(",", string.Empty)) <= 0 && int.Parse(SelectWoodNum.text.Replace(",", string.Empty)) <= 0 && int.Parse(SelectSilverNum.text.Replace(",", string.Empty)) <= 0)
        {
            MessageCase HelpMessageStylePop = new MessageCase();
            HelpMessageStylePop.ShowSingleBtn(ExlDataMgr.GetText((int)TextForMatEnum._at_resource_cannot_be_empty), null);//资源不能为空
            return;
        }

        // Only positive amounts become entries, so the list holds one to three PBNeedResource
        // items tagged with the server's resource ids.
        List<PBNeedResource> ResourceList = new List<PBNeedResource>();
        if (int.Parse(SelectStoneNum.text.Replace(",", string.Empty)) > 0)
        {
            PBNeedResource StoreRow = new PBNeedResource();
            StoreRow.resource_id = (int)ResourceS2CType.STONE;
            StoreRow.value = long.Parse(SelectStoneNum.text.Replace(",", string.Empty));
            ResourceList.Add(StoreRow);
        }

        if (int.Parse(SelectWoodNum.text.Replace(",", string.Empty)) > 0)
        {
            PBNeedResource WoodRow = new PBNeedResource();
            WoodRow.resource_id = (int)ResourceS2CType.WOOD;
            WoodRow.value = long.Parse(SelectWoodNum.text.Replace(",", string.Empty));
            ResourceList.Add(WoodRow);
        }

        if (int.Parse(SelectSilverNum.text.Replace(",", string.Empty)) > 0)
        {
            PBNeedResource SilverRow = new PBNeedResource();
            SilverRow.resource_id = (int)ResourceS2CType.SILVER;
            SilverRow.value = long.Parse(SelectSilverNum.text.Replace(",", string.Empty));
            ResourceList.Add(SilverRow);
        }

        // Sends the march to the helped role and user with this list, then closes every panel and
        // switches the scene using the camera list built below.
        GameSendMsg.C2SMarch(WorldMarchEnum.ResourceHelp, 0, 1, AHelpRoleId, AHelpUserId, 0, 0, null, 0, -1, ResourceList, 0, 0, 0);

        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> Cam = new List<int>();
        Cam.Add(1);
        Cam.Add(0);
        WorldUIMain.Instance.OnSceneChange(Cam,true);
    }

    /// <summary>
    /// Ending a drag clears the slider code, so all three Select*Slider handlers ignore value
    /// changes until the next press.
    /// </summary>
    void SliderFinish()
    {
        _changeType = 0;
    }

    /// <summary>
    /// Of the press codes, only 1, 2 and 5 are acted on by ResourcesLodUpdate and the Select*Slider
    /// handlers.
    /// </summary>
    void onDragPressedStone()
    { 
        _changeType = 1;
    }
    void onDragPressedWood()
    {
        _changeType = 2;
    }
    void onDragPressedOre()
    {
        _changeType = 3;
    }
    void onDragPressedFood()
    {
        _changeType = 4;
    }
    void onDragPressedSilver()
    {
        _changeType = 5;
    }

    /// <summary>
    /// 计算资源承载量
    /// </summary>
    void ResourcesLodUpdate()
    {
        // Keeps the total within MaxResourcesLoad. When resAllnum exceeds the cap, the two
        // resources not being dragged are cut by the overflow in proportion to their shares. The
        // dragged resource is then set to the remainder, which also absorbs truncation from the
        // int casts. Example with a cap of 1000: dragging stone to 600 with wood at 300 and silver
        // at 200 gives an overflow of 100. Wood loses 60 to 240, silver loses 40 to 160, and stone
        // becomes 1000 - 240 - 160 = 600.
        float ResoucesLoadUpdateValue = resAllnum - MaxResourcesLoad;
        if (resAllnum <= MaxResourcesLoad)
            return;
        ResoucesLoadUpdateValue = resAllnum - MaxResourcesLoad;

        // Any code other than 1, 2 or 5 leaves the amounts unchanged here.
        switch (_changeType)
        { 
            case 1://改变石油
                ProcessResExceptStone(ResoucesLoadUpdateValue);
                StoneNum = MaxResourcesLoad - WoodNum - SilverNum;
                break;
            case 2://改变电能
                ProcessResExceptWood(ResoucesLoadUpdateValue);
                WoodNum = MaxResourcesLoad - StoneNum - SilverNum;
                break;
            case 5://改变铀
                ProcessResExceptSilver(ResoucesLoadUpdateValue);
                SilverNum = MaxResourcesLoad - StoneNum - WoodNum;
                break;  
        }
        
        
        // Refreshed because the amounts changed; TaxRateResLodUpdate sums them again right after.
        resAllnum = StoneNum + WoodNum + SilverNum;
    }
    /// <summary>
    ///改变油的时候 , 再去获取电能和铀
    /// </summary>
    /// <param name="overNum"></param>
    void ProcessResExceptStone(float overNum)
    {
        //处理除会选定资源外的资源量
        float processValue = WoodNum + SilverNum;
        
        //获取除会选定资源外各项资源在总资源中的比率
        float rateInRes_2 = WoodNum / processValue;
        // Both shares are taken from the amounts before either is reduced, so together they split
        // overNum in full before truncation.
        float rateInRes_6 = SilverNum / processValue;
        
        //将除选定资源外的各项资源按照比率减去相应的资源量
        WoodNum = (int)(WoodNum - overNum * rateInRes_2);
        // The wood slider is moved back to match the reduced amount, using the same denominator as
        // SelectWoodSlider. That denominator is the cap when the player owns at least that much
        // electric, otherwise the amount owned.
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = WoodNum / (float)Singleton<Game>.Instance.ClientRoleInfo.electric;
        }

        // The int casts truncate, so the two cuts can leave the sum slightly off.
        // ResourcesLodUpdate then sets stone to the exact remainder.
        SilverNum = (int)(SilverNum - overNum * rateInRes_6);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = SilverNum / (float)Singleton<Game>.Instance.ClientRoleInfo.uranium;
        }
    }

    /// <summary>
    /// 改变电能的时候 , 再去获取油和铀
    /// </summary>
    /// <param name="overNum"></param>
    void ProcessResExceptWood(float overNum)
    {
        //处理除会选定资源外的资源量
        float processValue = StoneNum + SilverNum;

        //获取除会选定资源外各项资源在总资源中的比率
        float rateInRes_1 = StoneNum / processValue;
        // Same rebalancing as ProcessResExceptStone, here reducing stone and silver while wood is
        // dragged.
        float rateInRes_6 = SilverNum / processValue;

        //将除选定资源外的各项资源按照比率减去相应的资源量
        StoneNum = (int)(StoneNum - overNum * rateInRes_1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = StoneNum / (float)Singleton<Game>.Instance.ClientRoleInfo.oil;
        }

        SilverNum = (int)(SilverNum - overNum * rateInRes_6);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = SilverNum / (float)Singleton<Game>.Instance.ClientRoleInfo.uranium;
        }
    }
    /// <summary>
    /// 改变矿物的时候 , 再去获取油和电能和铀
    /// </summary>
    /// <param name="overNum"></param>
    void ProcessResExceptOre(float overNum)
    {
        //处理除会选定资源外的资源量
        float processValue = StoneNum + WoodNum + SilverNum;

        //获取除会选定资源外各项资源在总资源中的比率
        float rateInRes_1 = StoneNum / processValue;
        // Spreads overNum over all three resources by their shares of the full total, updating
        // each label and slider the same way.
        float rateInRes_2 = WoodNum / processValue;
        float rateInRes_6 = SilverNum / processValue;

        //将除选定资源外的各项资源按照比率减去相应的资源量
        StoneNum = (int)(StoneNum - overNum * rateInRes_1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = StoneNum / (float)Singleton<Game>.Instance.ClientRoleInfo.oil;
        }

        WoodNum = (int)(WoodNum - overNum * rateInRes_2);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = WoodNum / (float)Singleton<Game>.Instance.ClientRoleInfo.electric;
        }

        SilverNum = (int)(SilverNum - overNum * rateInRes_6);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = SilverNum / (float)Singleton<Game>.Instance.ClientRoleInfo.uranium;
        }
    }
    /// <summary>
    /// 改变食物的时候 , 再去获取油和电能和铀
    /// </summary>
    /// <param name="overNum"></param>
    void ProcessResExceptFood(float overNum)
    {
        //处理除会选定资源外的资源量
        float processValue = StoneNum + WoodNum + SilverNum;
        
        //获取除会选定资源外各项资源在总资源中的比率
        float rateInRes_1 = StoneNum / processValue;
        // Same computation as ProcessResExceptOre: all three resources share the reduction.
        float rateInRes_2 = WoodNum / processValue;
        float rateInRes_6 = SilverNum / processValue;
        
        //将除选定资源外的各项资源按照比率减去相应的资源量
        StoneNum = (int)(StoneNum - overNum * rateInRes_1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = StoneNum / (float)Singleton<Game>.Instance.ClientRoleInfo.oil;
        }

        WoodNum = (int)(WoodNum - overNum * rateInRes_2);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = WoodNum / (float)Singleton<Game>.Instance.ClientRoleInfo.electric;
        }

        SilverNum = (int)(SilverNum - overNum * rateInRes_6);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = SilverNum / (float)Singleton<Game>.Instance.ClientRoleInfo.uranium;
        }
    }
    /// <summary>
    /// 改变铀的时候 , 再去获取油和电能
    /// </summary>
    /// <param name="overNum"></param>
    void ProcessResExceptSilver(float overNum)
    {
        //处理除会选定资源外的资源量
        float processValue = StoneNum + WoodNum;
        
        //获取除会选定资源外各项资源在总资源中的比率
        float rateInRes_1 = StoneNum / processValue;
        // Reduces stone and wood by their shares of overNum while silver is dragged;
        // ResourcesLodUpdate then sets silver to the remainder.
        float rateInRes_2 = WoodNum / processValue;
        
        //将除选定资源外的各项资源按照比率减去相应的资源量
        StoneNum = (int)(StoneNum - overNum * rateInRes_1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = StoneNum / (float)Singleton<Game>.Instance.ClientRoleInfo.oil;
        }

        WoodNum = (int)(WoodNum - overNum * rateInRes_2);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Singleton<Game>.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = WoodNum / (float)Singleton<Game>.Instance.ClientRoleInfo.electric;
        }
    }

    /// <summary>
    /// 计算税损
    /// </summary>
    void TaxRateResLodUpdate()
    { 
        // Example: a total of 10000 with MarketTax 500 gives a tax of 500. The tax label shows
        // minus 500, and the load label shows 9500 over the capacity. The tax is truncated to an
        // int before it is shown or subtracted.
        resAllnum = StoneNum + WoodNum + SilverNum;
        MaxTaxRate = resAllnum * (MarketTax / 10000);
        TaxRateResNum.text = "-" + GameCoinUtil.ToQianFenHaoString((int)MaxTaxRate);
        ResourcesLoadNum.text = GameCoinUtil.ToQianFenHaoString(resAllnum - (int)MaxTaxRate) + "/" + GameCoinUtil.ToQianFenHaoString((int)ResourcesHelpCapacity);
    }
    /// <summary>
    /// Drags the calback stone.
    /// </summary>
    public void SelectStoneSlider()
    {
        // Acts only while the stone slider is being dragged, so values set by code during
        // rebalancing or resets are not taken as player input.
        if (_changeType != 1) return;

        // A full slider means the smaller of the cap and the oil owned. With 400 oil and a cap of
        // 1000, a slider at 0.5 gives 200.
        if (Singleton<Game>.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneNum = (int)(StoneSlider.value * MaxResourcesLoad);
        }
        else
        {
            StoneNum = (int)(StoneSlider.value * Singleton<Game>.Instance.ClientRoleInfo.oil);
        }
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        // The total must be current before ResourcesLodUpdate compares it with the cap, and the
        // cap check must run before the tax labels are refreshed.
        resAllnum = StoneNum + WoodNum + SilverNum;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
    }
    public void SelectWoodSlider()
    {
        // Wood counterpart of SelectStoneSlider, scaled by the electric owned and acting only
        // under code 2.
        if (_changeType != 2) return;

        if (Singleton<Game>.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodNum = (int)(WoodSlider.value * MaxResourcesLoad);
        }
        else
        {
            WoodNum = (int)(WoodSlider.value * Singleton<Game>.Instance.ClientRoleInfo.electric);
        }
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        resAllnum = StoneNum + WoodNum + SilverNum;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
    }
    public void SelectSilverSlider()
    {
        // Silver counterpart, scaled by the uranium owned and acting only under code 5.
        if (_changeType != 5) return;

        if (Singleton<Game>.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverNum = (int)(SilverSlider.value * MaxResourcesLoad);
        }
        else
        {
            SilverNum = (int)(SilverSlider.value * Singleton<Game>.Instance.ClientRoleInfo.uranium);
        }
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        resAllnum = StoneNum + WoodNum + SilverNum;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
    }
    /// <summary>
    /// 初始化税率和救济库容 Init TaxRate with Resources Help Capacity
    /// </summary>
    void InitTaxRate()
    {
        // Capacity is the player's total for the resource-help-capacity boost. The load label
        // starts at zero over that value until TaxRateResLodUpdate runs.
        int Boosts = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_RESOURCES_HELP_CAPACITY);
        ResourcesHelpCapacity = Boosts;
        ResourcesLoadNum.text = "0" + "/" + GameCoinUtil.ToQianFenHaoString((int)ResourcesHelpCapacity);
    }
    /// <summary>
    /// 初始化自由资源 
    /// </summary>
    void InitMyResource()
    {
        // Shows the player's current oil, electric and uranium stock, which also bound the slider
        // ranges.
        MyStoneNum.text = GameCoinUtil.CoinFormat(Singleton<Game>.Instance.ClientRoleInfo.oil);
        MyWoodNum.text = GameCoinUtil.CoinFormat(Singleton<Game>.Instance.ClientRoleInfo.electric);
        MySilverNum.text = GameCoinUtil.CoinFormat(Singleton<Game>.Instance.ClientRoleInfo.uranium);
    }

    void Update()
    {
        
    }
}
