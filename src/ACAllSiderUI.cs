/*
 * Fills a carrier attribute panel with six stats: HP, armor, speed, force, truck and exploration.
 * InitACAllSiderUI first reads level-scaled base values from the CV table and adds the quality-row
 * bonuses. It then reads each stat's cap from the same CV row and writes the label text and slider
 * fill. The Now* fields are shared state built up in that order, so SetQualityNewAttri must run
 * after the base values are assigned and before SetBarText and SetValueShowBar read them. The Add*
 * labels show a "+" bonus only when the matching NowAdd* field is positive.
 */
using UnityEngine;
using LitJson;
using net_pb;

public class ACAllSiderUI : MonoBehaviour
{
    public UILabel HpTex;
    public UILabel ArmorTex;
    public UILabel SpeedTex;
    public UILabel ForceTex;
    public UILabel TruckTex;
    public UILabel ExplorationTex;
    public UILabel AddArmorTex;
    public UILabel AddHpTex;
    public UILabel AddSpeedTex;
    public UILabel AddTruckTex;
    public UILabel AddForceTex;
    public UILabel AddExplorationTex;
    public UISlider SliderHp;
    public UISlider SliderArmor;
    public UISlider SliderSpeed;
    public UISlider SliderForce;
    public UISlider SliderTruck;
    public UISlider SliderExploration;
    /// <summary>
    /// Per-stat cap read from the CV row; these are used only as the divisors for the slider fill.
    /// </summary>
    private int MaxHp = 0;
    private int NowHp = 0;
    private int NowArmor = 0;
    private int NowSpeed = 0;
    private int NowForce = 0;
    private int NowTruck = 0;
    private int NowExploration = 0;
    /// <summary>
    /// Bonus amounts for the Add* labels. They are reset to zero on every init, so a label shows
    /// "+n" only if a positive value is set before SetBarText runs.
    /// </summary>
    private int NowAddHp = 0;
    private int NowAddArmor = 0;
    private int NowAddSpeed = 0;
    private int NowAddForce = 0;
    private int NowAddTruck = 0;

    private int MaxArmor = 0;
    private int MaxSpeed = 0;
    private int MaxForce = 0;
    private int MaxTruck = 0;
    private int MaxExploration;
    private int NowAddExploration = 0;
    /// <summary>
    /// 初始化战列舰里条
    /// </summary>
    /// <param name="curCVInfoId"></param>
    /// <param name="cvinfo"></param>
    public void InitACAllSiderUI(int curCVInfoId, S2CAirCraftCarrier cvinfo)
    {
        // An id with no CV row leaves every label and slider untouched.
        ExlRow curCVRow = ExlDataMgr.CVData.GetRowById(curCVInfoId);
        if (curCVRow == null)
        {
            return;
        }
        // Without server data the stats are computed as quality 1, level 1.
        int colorQuality = 1;
        int cvLevel = 1;
        if (cvinfo != null)
        {
            colorQuality = cvinfo.colorQuality;
            cvLevel = cvinfo.level;
        }
        //战列舰属性
        NowHp = NowHp = ExlField_CVData.GetHpRealValue(curCVInfoId, cvLevel);
        NowArmor = ExlField_CVData.GetDefRealValue(curCVInfoId, cvLevel);
        NowSpeed = ExlField_CVData.GetSpeedRealValue(curCVInfoId, cvLevel);
        NowForce = ExlField_CVData.GetCommandRealValue(curCVInfoId, cvLevel);
        NowTruck = ExlField_CVData.GetLoadRealValue(curCVInfoId, cvLevel);
        NowExploration = ExlField_CVData.GetGatherRealValue(curCVInfoId, cvLevel);

        NowAddHp = NowAddArmor = NowAddSpeed = NowAddForce = NowAddTruck = NowAddExploration = 0;

        //品质属性
        SetQualityNewAttri(curCVInfoId, colorQuality);

        if (curCVRow != null)
        {
            // Caps come from the same row as the base stats, so each fill is the carrier's current
            // value over that carrier's own cap.
            MaxHp = int.Parse(curCVRow.GetRowField(ExlField_CVData.CV_HP_Z).ToString());
            MaxArmor = (int)curCVRow.GetRowField(ExlField_CVData.CVDef_Z);
            MaxSpeed = (int)curCVRow.GetRowField(ExlField_CVData.Speed_Z);
            MaxForce = (int)curCVRow.GetRowField(ExlField_CVData.Command_Z);
            MaxTruck = (int)curCVRow.GetRowField(ExlField_CVData.Cargo_Z);
            MaxExploration= (int)curCVRow.GetRowField(ExlField_CVData.Gather_Z);
        }
        SetBarText(curCVInfoId);
        SetValueShowBar();
    }

    /// <summary>
    /// Sets slider fill from value over cap for each stat. HP alone is scaled with a power curve
    /// whose exponent comes from game config entry 83. With rate 0.5, 2500 of 10000 fills
    /// sqrt(2500)/sqrt(10000) = 50/100 = 0.5 instead of the linear 0.25.
    /// </summary>
    void SetValueShowBar()
    {
        float rate = float.Parse(ExlField_GameConfig.GetArg1(83));
        this.SliderHp.value = Mathf.Pow(NowHp,rate) / Mathf.Pow(MaxHp,rate);
        // The other five stats fill linearly. The 1.0f factors force float division, so 300 of
        // 1200 gives 0.25 rather than integer 0.
        this.SliderArmor.value = NowArmor * 1.0f / (MaxArmor * 1.0f);
        this.SliderSpeed.value = NowSpeed * 1.0f / (MaxSpeed * 1.0f);
        this.SliderForce.value = NowForce * 1.0f / (MaxForce * 1.0f);
        this.SliderTruck.value = NowTruck * 1.0f / (MaxTruck * 1.0f);
        this.SliderExploration.value = NowExploration * 1.0f / (MaxExploration * 1.0f);
    }

    /// <summary>
    /// Writes each Now* value through GameCoinUtil.ToQianFenHaoString. Speed, truck and exploration
    /// also get a space and a text looked up by id appended.
    /// </summary>
    void SetBarText(int curCVId)
    {
        HpTex.text = GameCoinUtil.ToQianFenHaoString(NowHp);
        ArmorTex.text = GameCoinUtil.ToQianFenHaoString(NowArmor);
        SpeedTex.text = GameCoinUtil.ToQianFenHaoString(NowSpeed) + " " + ExlDataMgr.GetText(4901);
        ForceTex.text = GameCoinUtil.ToQianFenHaoString(NowForce);
        TruckTex.text = GameCoinUtil.ToQianFenHaoString(NowTruck) + " " + ExlDataMgr.GetText(4900);
        ExplorationTex.text= GameCoinUtil.ToQianFenHaoString(NowExploration) + " " + ExlDataMgr.GetText(4904);

        // Each bonus label is cleared first so a bonus from an earlier init disappears. It is
        // switched active and filled only when its bonus is positive; a cleared label keeps
        // whatever active state it had.
        AddArmorTex.text = string.Empty;
        if (NowAddArmor > 0)
        {
            if (!AddArmorTex.gameObject.activeSelf)
            {
                AddArmorTex.gameObject.SetActive(true);
            }
            AddArmorTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddArmor);
        }

        AddHpTex.text = string.Empty;
        if (NowAddHp > 0)
        {
            if (!AddHpTex.gameObject.activeSelf)
            {
                AddHpTex.gameObject.SetActive(true);
            }
            AddHpTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddHp);
        }

        AddSpeedTex.text = string.Empty;
        if (NowAddSpeed > 0)
        {
            if (!AddSpeedTex.gameObject.activeSelf)
            {
                AddSpeedTex.gameObject.SetActive(true);
            }
            AddSpeedTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddSpeed);
        }

        AddTruckTex.text = string.Empty;
        if (NowAddTruck > 0)
        {
            if (!AddTruckTex.gameObject.activeSelf)
            {
                AddTruckTex.gameObject.SetActive(true);
            }
            AddTruckTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddTruck);
        }

        AddForceTex.text = string.Empty;
        if (NowAddForce > 0)
        {
            if (!AddForceTex.gameObject.activeSelf)
            {
                AddForceTex.gameObject.SetActive(true);
            }
            AddForceTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddForce);
        }

        AddExplorationTex.text = string.Empty;
        if (NowAddExploration > 0)
        {
            if(!AddExplorationTex.gameObject.activeSelf)
            {
                AddExplorationTex.gameObject.SetActive(true);
            }
            AddExplorationTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddExploration);
        }
    }

    /// <summary>
    /// Adds the flat bonuses from the quality row for this carrier id and quality onto the six Now*
    /// values. If no row exists, the base values stand unchanged.
    /// </summary>
    void SetQualityNewAttri(int infoId, int colorQuality)
    {
        ExlRow row = ExlField_CVQualityNew.GetQualityRow(infoId, colorQuality);

        if (row == null)
        {
            return;
        }
        NowHp += (int)row.GetRowField(ExlField_CVQualityNew.CV_HP_Z);
        NowArmor += (int)row.GetRowField(ExlField_CVQualityNew.CVDef_Z);
        NowSpeed += (int)row.GetRowField(ExlField_CVQualityNew.Speed_Z);
        NowForce += (int)row.GetRowField(ExlField_CVQualityNew.Command_Z);
        NowTruck += (int)row.GetRowField(ExlField_CVQualityNew.Cargo_Z);
        NowExploration += (int)row.GetRowField(ExlField_CVQualityNew.Gather_Z);
    }
}
