/*
 * Drives a panel where the player picks how much of three resources to send by march to the
 * alliance tower, with one slider for each. Each Select handler turns its slider value into an
 * amount. ResourcesLodUpdate then trims the other two amounts when the combined total passes
 * _resNumLimit, and TaxRateResLodUpdate redraws the total, the time labels and the send button.
 * Uranium counts in the total as UraniumNum * Rate, so every limit check works in oil-equivalent
 * units. _changeType tells the trimming step which amount the player is moving, and OnClickHelpBtn
 * sends the chosen amounts and leaves the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using net_pb;

public class AllianceTowerResOpt : ComponentBase
{
    public UILabel ResNumLimitLab;
    public UILabel ResTimeLimitLab;
    public UIButton HelpBtn;
    public UILabel HelpBtnLabel;

    public UILabel TimeLab;

    public UILabel MyStoneNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;

    public UILabel SelectStoneNum;
    public UILabel SelectWoodNum;
    public UILabel SelectSilverNum;

    public UISlider StoneSlider;
    public UISlider WoodSlider;
    public UISlider SilverSlider;

    public UISprite BgSprite;
    public UILabel TipsLable;

    /// <summary>
    /// Combined amount in oil-equivalent units, OilNum + ElectricNum + UraniumNum * Rate,
    /// recomputed after each change.
    /// </summary>
    private long resAllnum = 0;
    private Color Blue = new Color(75/255f,182/255f,241/255f,1);
    private int BuildLevel;

    /// <summary>
    /// Cap on the combined oil-equivalent amount, taken from alliance storage plus a role boost in
    /// OnEnable.
    /// </summary>
    private long _resNumLimit;

    /// <summary>
    /// Divisor that turns an amount into the number passed to ToMinuteSecondString; for example, a
    /// limit of 100000 with a rate of 100 gives 1000.
    /// </summary>
    private int _resTimeLimitRate;

    /// <summary>
    /// Tax in parts per 10000, applied to the total in TaxRateResLodUpdate.
    /// </summary>
    private float MarketTax;
    /// <summary>
    /// Holds the tax amount computed in TaxRateResLodUpdate, not a rate.
    /// </summary>
    private float MaxTaxRate = 1;

    private int Rate = 1000;          //铀比石油的比列是1比1000

    private long OilNum = 0;          //本次运送石油的数量
    private long ElectricNum = 0;     //本次运送钢材的数量
    private long UraniumNum = 0;      //本次运送铀的数量

    /// <summary>
    /// Which slider is moving: 0 for none, 1 for StoneSlider/OilNum, 2 for WoodSlider/ElectricNum,
    /// 3 for SilverSlider/UraniumNum; it picks the branch in ResourcesLodUpdate.
    /// </summary>
    private int _changeType;

    // Use this for initialization
    void OnEnable()
    {
        // The limit is recomputed on every enable, so the boost value is read fresh each time;
        // handlers are added here and removed in OnDisable, so repeated enables don't stack
        // subscriptions.
        _resNumLimit = Game.AlliancesMgr.MaxStorageNum + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(RoleBufferModule.RoleBufferD);
        StoneSlider.onDragFinished += SliderFinish;
        WoodSlider.onDragFinished += SliderFinish;
        SilverSlider.onDragFinished += SliderFinish;

        StoneSlider.onDragPressed += onDragPressedOil;
        WoodSlider.onDragPressed += onDragPressedElectric;
        SilverSlider.onDragPressed += onDragPressedUranium;
    }

    void OnDisable()
    {
        StoneSlider.onDragFinished -= SliderFinish;
        WoodSlider.onDragFinished -= SliderFinish;
        SilverSlider.onDragFinished -= SliderFinish;

        StoneSlider.onDragPressed -= onDragPressedOil;
        WoodSlider.onDragPressed -= onDragPressedElectric;
        SilverSlider.onDragPressed -= onDragPressedUranium;
    }

    void Start()
    {
        // Int32.Parse throws if the config argument is not a plain integer.
        _resTimeLimitRate = Int32.Parse(ExlField_GameConfig.GetArg2((int)GameConfigField.PG_AllianceCapitalMarket));
    }

    /// <summary>
    /// Shows an empty selection, 0 against the limit and 00:00 against the limit's time, then
    /// refreshes holdings and travel time.
    /// </summary>
    public void InitMarket()
    {
        StoneSlider.value = 0;
        WoodSlider.value = 0;
        SilverSlider.value = 0;
        ResNumLimitLab.text = 0 + "/[96FF7C]" + _resNumLimit;
        // Uses the same limit-time formula as TaxRateResLodUpdate, so the right-hand figure stays
        // the same after the first drag.
        ResTimeLimitLab.text = "00:00/[96FF7C]" + ((int)(_resNumLimit * 1f / _resTimeLimitRate * 1f)).ToMinuteSecondString();

        InitMyResource();
        SetMarketHelpTime();
    }

    /// <summary>
    /// 设置市场的协助时间
    /// </summary>
    void SetMarketHelpTime()
    {
        // Base march speed from a config entry, scaled below by the march speed rate; both
        // positions are converted from land to world units before the travel time from the player
        // to the tower is computed.
        int Speed = Int32.Parse(ExlField_GameConfig.GetArg1(98));
        WorldUnit roleUnit = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
        WorldUnit towerUnit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
        float time=WorldMarchMgr.GetMoveTotalTime(new Vector2(roleUnit.x, roleUnit.y), new Vector2(towerUnit.x, towerUnit.y), Speed * float.Parse(ExlField_GameConfig.GetArg2((int)GameConfigField.PG_MarchSpeedRate)));
        TimeLab.text = Mathf.RoundToInt(time).ToMinuteSecondString();
    }

    void SliderFinish()
    {
        // Ending a drag clears the moving-slider marker.
        _changeType = 0;
    }

    void onDragPressedOil()
    {
        _changeType = 1;//拖动石油点
    }

    void onDragPressedElectric()
    {
        _changeType = 2;//拖动钢材点
    }

    void onDragPressedUranium()
    {
        _changeType = 3;//拖动铀点
    }

    

    /// <summary>
    /// Does nothing while the total is within the limit; otherwise the two other amounts shrink by
    /// shares of the excess, and the dragged amount is reset to the room left, capped at holdings.
    /// </summary>
    private void ResourcesLodUpdate()
    {
        float overNum = resAllnum - _resNumLimit;

        if (resAllnum <= _resNumLimit)
        {
            return;
        }
        else
        {
            overNum = resAllnum - _resNumLimit;

            switch (_changeType)
            {
                case 1:
                    ProcessResExceptStone(overNum);
                   // Example with a limit of 100000, electric 40000 and uranium 20: dragging oil
                   // to 80000 gives an excess of 40000, electric falls to 13333 and uranium to 6,
                   // so oil becomes 100000 - 13333 - 6000 = 80667.
                   OilNum = _resNumLimit - ElectricNum - UraniumNum * Rate;
                    if (OilNum > Game.LocalResMgr.GetRuleStone())
                    {
                        OilNum = (int)Game.LocalResMgr.GetRuleStone();
                    }
                    break;
                case 2:
                    ProcessResExceptWood(overNum);
                    ElectricNum = _resNumLimit - OilNum - UraniumNum * Rate;
                    if (ElectricNum > Game.LocalResMgr.GetRuleWood())
                    {
                        ElectricNum = (int)Game.LocalResMgr.GetRuleWood();
                    }
                    break;
                case 3:
                    ProcessResExceptSilver(overNum);
                    // Integer division drops any remainder below Rate, so the total can land just
                    // under the limit.
                    UraniumNum = (_resNumLimit - OilNum - ElectricNum) / Rate;
                    if (UraniumNum > Game.LocalResMgr.GetRuleSilver())
                    {
                        UraniumNum = (int)Game.LocalResMgr.GetRuleSilver();
                    }
                    break;
                default:
                    break;

            }

            // The total is rebuilt from the final three amounts so that TaxRateResLodUpdate reads
            // the trimmed value.
            resAllnum = OilNum + ElectricNum + UraniumNum * Rate;

        }
    }

    /// <summary>
    /// Splits overNum between electric and uranium by each one's share of their oil-equivalent sum,
    /// then updates their labels and sliders; 40000 and 20000 give shares of 2/3 and 1/3.
    /// </summary>
    private void ProcessResExceptStone(float overNum)
    {
        float sum = ElectricNum + UraniumNum * Rate;
        float ElectricPercent = ElectricNum / sum;
        float UraniumPercent = UraniumNum * Rate / (float)sum;

        ElectricNum = (int)(ElectricNum - overNum * ElectricPercent);
        if (ElectricNum > Game.LocalResMgr.GetRuleWood())
        {
            ElectricNum = (int)Game.LocalResMgr.GetRuleWood();
        }
        SelectWoodNum.text = GameCoinUtil.CoinFormat(ElectricNum);

        // The slider spans the limit when holdings reach it and the holdings otherwise, the same
        // range SelectWoodSlider uses to read it back.
        if (Game.LocalResMgr.GetRuleWood() >= _resNumLimit)
        {
            WoodSlider.value = ElectricNum / (float)_resNumLimit;
        }
        else
        {
            WoodSlider.value = ElectricNum / (float)Game.LocalResMgr.GetRuleWood();
        }

        // Subtracts in oil-equivalent, truncates, then integer-divides by Rate so uranium stays
        // whole: (int)(20000 - 13333.3) / 1000 = 6.
        UraniumNum = (int)(UraniumNum * Rate - overNum * UraniumPercent) / Rate;
        if (UraniumNum > Game.LocalResMgr.GetRuleSilver())
        {
            UraniumNum = (int)Game.LocalResMgr.GetRuleSilver();
        }
        SelectSilverNum.text = GameCoinUtil.CoinFormat(UraniumNum);

        // Uranium holdings are compared after multiplying by Rate; below the limit the slider is a
        // fraction of uranium units, matching SelectSilverSlider.
        if (Game.LocalResMgr.GetRuleSilver() * Rate >= _resNumLimit)
        {
            SilverSlider.value = UraniumNum * Rate / (float)_resNumLimit;
        }
        else
        {
            SilverSlider.value = UraniumNum / (float)Game.LocalResMgr.GetRuleSilver();
        }

        InitMyResource();
    }

    /// <summary>
    /// Same proportional trim as ProcessResExceptStone, applied to oil and uranium while wood is
    /// being dragged.
    /// </summary>
    private void ProcessResExceptWood(float overNum)
    {
        float sum = OilNum + UraniumNum * Rate;
        float OilPercent = OilNum / sum;
        float UraniumPercent = UraniumNum * Rate / (float)sum;

        OilNum = (int)(OilNum - overNum * OilPercent);
        if (OilNum > Game.LocalResMgr.GetRuleStone())
        {
            OilNum = (int)Game.LocalResMgr.GetRuleStone();
        }
        SelectStoneNum.text = GameCoinUtil.CoinFormat(OilNum);

        if (Game.LocalResMgr.GetRuleStone() >= _resNumLimit)
        {
            StoneSlider.value = OilNum / (float)_resNumLimit;
        }
        else
        {
            StoneSlider.value = OilNum / (float)Game.LocalResMgr.GetRuleStone();
        }

        UraniumNum = (int)(UraniumNum * Rate - overNum * UraniumPercent) / Rate;
        if (UraniumNum > Game.LocalResMgr.GetRuleSilver())
        {
            UraniumNum = (int)Game.LocalResMgr.GetRuleSilver();
        }
        SelectSilverNum.text = GameCoinUtil.CoinFormat(UraniumNum);

        if (Game.LocalResMgr.GetRuleSilver() * Rate >= _resNumLimit)
        {
            SilverSlider.value = UraniumNum * Rate / (float)_resNumLimit;
        }
        else
        {
            SilverSlider.value = UraniumNum / (float)Game.LocalResMgr.GetRuleSilver();
        }

        InitMyResource();
    }

    /// <summary>
    /// Same proportional trim applied to oil and electric; uranium has no Rate factor here because
    /// it is the one being dragged.
    /// </summary>
    private void ProcessResExceptSilver(float overNum)
    {
        float sum = OilNum + ElectricNum;
        float OilPercent = OilNum / sum;
        float ElectricPercent = ElectricNum / sum;

        OilNum = (int)(OilNum - overNum * OilPercent);
        if (OilNum > Game.LocalResMgr.GetRuleStone())
        {
            OilNum = (int)Game.LocalResMgr.GetRuleStone();
        }
        SelectStoneNum.text = GameCoinUtil.CoinFormat(OilNum);

        if (Game.LocalResMgr.GetRuleStone() >= _resNumLimit)
        {
            StoneSlider.value = OilNum / (float)_resNumLimit;
        }
        else
        {
            StoneSlider.value = OilNum / (float)Game.LocalResMgr.GetRuleStone();
        }

        ElectricNum = (int)(ElectricNum - overNum * ElectricPercent);
        if (ElectricNum > Game.LocalResMgr.GetRuleWood())
        {
            ElectricNum = (int)Game.LocalResMgr.GetRuleWood();
        }
        SelectWoodNum.text = GameCoinUtil.CoinFormat(ElectricNum);

        if (Game.LocalResMgr.GetRuleWood() >= _resNumLimit)
        {
            WoodSlider.value = ElectricNum / (float)_resNumLimit;
        }
        else
        {
            WoodSlider.value = ElectricNum / (float)Game.LocalResMgr.GetRuleWood();
        }

        InitMyResource();
    }

    /// <summary>
    /// Recomputes the total, subtracts tax, and draws the net amount and its time against the limit
    /// and the limit's time.
    /// </summary>
    private void TaxRateResLodUpdate()
    {
        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;

        // For example, a total of 50000 with MarketTax 500 gives a tax of 2500 and a net of 47500.
        MaxTaxRate = resAllnum * (MarketTax / 10000f);  //计算的税

        #region 协助运送数量和时间
        // At or above the limit, the color tag moves from the limit figure to the current figure.
        if ((resAllnum - (int)MaxTaxRate) >= _resNumLimit)
        {
            ResNumLimitLab.text = "[96FF7C]" + (resAllnum - (int)MaxTaxRate).ToQianFenHaoString() + "/" + ((int)_resNumLimit).ToQianFenHaoString();
            // The current-time figure and the limit figure both divide by
            // _resTimeLimitRate.
            ResTimeLimitLab.text = "[96FF7C]" + ((int)((resAllnum - MaxTaxRate) * 1f / _resTimeLimitRate)).ToMinuteSecondString() + "/" + ((int)(_resNumLimit * 1f / _resTimeLimitRate * 1f)).ToMinuteSecondString();
        }
        else
        {
            ResNumLimitLab.text = (resAllnum - (int)MaxTaxRate).ToQianFenHaoString() + "/[96FF7C]" + ((int)_resNumLimit).ToQianFenHaoString();
            ResTimeLimitLab.text = ((int)((resAllnum - MaxTaxRate) * 1f / _resTimeLimitRate)).ToMinuteSecondString() + "/[96FF7C]" + ((int)(_resNumLimit * 1f / _resTimeLimitRate * 1f)).ToMinuteSecondString();
        }
        // The send button is greyed out only when the net amount is exactly zero.
        if (resAllnum - (int)MaxTaxRate == 0)
        {
            HelpBtn.isEnabled = false;
            HelpBtnLabel.color = new Color(142 / 255f, 142 / 255f, 142 / 255f);
        }
        else
        {
            HelpBtn.isEnabled = true;
            HelpBtnLabel.color = Color.white;
        } 
        #endregion

    }

    /// <summary>
    /// Sets _changeType itself, so the trimming step keeps the oil amount even when the value
    /// changed without a drag press. A slider value of 0.5 gives 50000 when 300000 is held against
    /// a limit of 100000, and 30000 when 60000 is held.
    /// </summary>
    public void SelectStoneSlider()
    {
        _changeType = 1;
        if (Game.LocalResMgr.GetRuleStone() >= _resNumLimit)
        {
            OilNum = (int)(StoneSlider.value * _resNumLimit);
        }
        else
        {
            OilNum = (int)(StoneSlider.value * Game.LocalResMgr.GetRuleStone());
        }
        if (OilNum > Game.LocalResMgr.GetRuleStone())
        {
            OilNum = (int)Game.LocalResMgr.GetRuleStone();
        }
        SelectStoneNum.text = GameCoinUtil.CoinFormat(OilNum);

        // The total must be current before ResourcesLodUpdate compares it with the limit.
        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;

        // Trimming runs before drawing, so the labels show the trimmed amounts.
        ResourcesLodUpdate();
        TaxRateResLodUpdate();

        InitMyResource();
    }

    public void SelectWoodSlider()
    {
        _changeType = 2;
        if (Game.LocalResMgr.GetRuleWood() >= _resNumLimit)
        {
            ElectricNum = (int)(WoodSlider.value * _resNumLimit);
        }
        else
        {
            ElectricNum = (int)(WoodSlider.value * Game.LocalResMgr.GetRuleWood());
        }
        if (ElectricNum > Game.LocalResMgr.GetRuleWood())
        {
            ElectricNum = (int)Game.LocalResMgr.GetRuleWood();
        }
        SelectWoodNum.text = GameCoinUtil.CoinFormat(ElectricNum);

        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;

        ResourcesLodUpdate();
        TaxRateResLodUpdate();

        InitMyResource();
    }

    public void SelectSilverSlider()
    {
        _changeType = 3;
        if (Game.LocalResMgr.GetRuleSilver() * Rate >= _resNumLimit)
        {
            // The slider spans the limit in oil-equivalent units, so the value is divided by Rate:
            // 0.5 × 100000 / 1000 = 50 uranium.
            UraniumNum = (int)(SilverSlider.value * _resNumLimit / Rate);
        }
        else
        {
            UraniumNum = (int)(SilverSlider.value * Game.LocalResMgr.GetRuleSilver());
        }
        if (UraniumNum > Game.LocalResMgr.GetRuleSilver())
        {
            UraniumNum = (int)Game.LocalResMgr.GetRuleSilver();
        }
        SelectSilverNum.text = GameCoinUtil.CoinFormat(UraniumNum);

        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;

        ResourcesLodUpdate();
        TaxRateResLodUpdate();

        InitMyResource();
    }

    /// <summary>
    /// While the ResourceSwitch module is closed, local holdings are shown at full background
    /// height; once it is open, the rule amounts are shown, the background shrinks to 0.9 height
    /// and the tip label appears.
    /// </summary>
    void InitMyResource()
    {
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ResourceSwitch))
        {
            MyStoneNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
            MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
            MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());

            BgSprite.transform.localScale = new Vector3(1, 1, 1);
            TipsLable.transform.gameObject.SetActive(false);
        }
        else
        {
            MyStoneNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleStone());
            MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleWood());
            MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleSilver());
            BgSprite.transform.localScale = new Vector3(1, 0.9f, 1);
            TipsLable.transform.gameObject.SetActive(true);
        }
        
    }

    void OnClickHelpBtn()
    {
        // With nothing selected, a single-button message is shown and no march is sent.
        if (OilNum <= 0 && ElectricNum <= 0 && UraniumNum <= 0)
        {
            MessageCase msgCase = new MessageCase();
            msgCase.ShowSingleBtn(ExlDataMgr.GetText(1908));
            return;
        }

        // Only positive amounts are added, so the request carries one to three entries.
        List<PBNeedResource> resList = new List<PBNeedResource>();
        if (OilNum > 0)
        {
            PBNeedResource preNeedResource = new PBNeedResource();
            preNeedResource.resource_id = (int)BuildMaterialType.PB_MATERIAL_OIL;
            preNeedResource.value = OilNum;
            resList.Add(preNeedResource);
        }
        if (ElectricNum > 0)
        {
            PBNeedResource preNeedResource = new PBNeedResource();
            preNeedResource.resource_id = (int)BuildMaterialType.PB_MATERIAL_STEEL;
            preNeedResource.value = ElectricNum;
            resList.Add(preNeedResource);
        }
        if (UraniumNum > 0)
        {
            PBNeedResource preNeedResource = new PBNeedResource();
            preNeedResource.resource_id = (int)BuildMaterialType.PB_MATERIAL_URANIUM;
            preNeedResource.value = UraniumNum;
            resList.Add(preNeedResource);
        }

        // The march target is the alliance tower converted to world units.
        WorldUnit towerUnit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
        GameSendMsg.C2SMarch(WorldMarchEnum.CVPResOptTo, towerUnit.x, towerUnit.y, 0, 0, 0, 0, null,0,-1, resList);

        // After sending, all panels close and the view returns to the player's position with the
        // alliance and world tool buttons.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> toolBtn = new List<int> { (int)WorldToolBtnEnum.AllianceBtn, (int)WorldToolBtnEnum.WorldBtn };
        WorldUIMain.Instance.OnSceneChange(toolBtn, true);
        World.Instance.GotoMyPosition();
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
