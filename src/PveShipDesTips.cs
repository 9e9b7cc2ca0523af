/*
 * Fills a ship tooltip from a ship table row. It shows attack, defense, health, speed and load,
 * each as a formatted number with a slider filled to current over maximum, plus the translated
 * ship name and description. Every stat is read with int.Parse. A widget reference that is null
 * only skips that one display.
 */
using UnityEngine;
using net_pb;

public class PveShipDesTips : ComponentBase
{
    public UILabel AtkLabel;
    public UISlider AtkSlider;
    public UILabel DefLabel;
    public UISlider DefSlider;
    public UILabel HealthLabel;
    public UISlider HealthSlider;
    public UILabel SpeedLabel;
    public UISlider SpeedSlider;
    public UILabel LoadLabel;
    public UISlider LoadSlider;

    /// <summary>
    /// Current and maximum values of each stat are kept as fields after Init. They are used only to
    /// fill the labels and sliders.
    /// </summary>
    private int curShipAtk;
    private int maxShipAtk;

    private int curShipDef;
    private int maxShipDef;

    private int curShipHealth;
    private int maxShipHealth;

    private int curShipSpeed;
    private int maxShipSpeed;

    private int curShipLoad;
    private int maxShipLoad;


    public UILabel _ShipName;
    public UILabel _ShipDes;


    public void Init(ExlRow line)
    {
        // A null row leaves every widget unchanged.
        if (line != null)
        {
            curShipAtk = int.Parse(line.GetRowField(ExlField_Ship.Attack).ToString());
            maxShipAtk = int.Parse(line.GetRowField(ExlField_Ship.Attack_Max).ToString());
            if (AtkLabel != null)
            {
                AtkLabel.text = GameCoinUtil.ToQianFenHaoString(curShipAtk);
            }
            if (AtkSlider != null)
            {
                // The fill is current over maximum in floats, so attack 300 with a maximum of 1200
                // gives 0.25.
                AtkSlider.value = (curShipAtk * 1f) / (maxShipAtk * 1f);
            }

            curShipDef = int.Parse(line.GetRowField(ExlField_Ship.Defense).ToString());
            maxShipDef = int.Parse(line.GetRowField(ExlField_Ship.Defense_Max).ToString());
            if (DefLabel != null)
            {
                DefLabel.text = GameCoinUtil.ToQianFenHaoString(curShipDef);
            }
            if (DefSlider != null)
            {
                DefSlider.value = (curShipDef * 1f) / (maxShipDef * 1f);
            }

            curShipHealth = int.Parse(line.GetRowField(ExlField_Ship.Health).ToString());
            maxShipHealth = int.Parse(line.GetRowField(ExlField_Ship.Health_Max).ToString());
            if (HealthLabel != null)
            {
                HealthLabel.text = GameCoinUtil.ToQianFenHaoString(curShipHealth);
            }
            if (HealthSlider != null)
            {
                HealthSlider.value = (curShipHealth * 1f) / (maxShipHealth * 1f);
            }

            curShipSpeed = int.Parse(line.GetRowField(ExlField_Ship.Speed).ToString());
            maxShipSpeed = int.Parse(line.GetRowField(ExlField_Ship.Speed_Max).ToString());
            if (SpeedLabel != null)
            {
                // The speed and load labels append a localized text after a space.
                SpeedLabel.text = GameCoinUtil.ToQianFenHaoString(curShipSpeed) + " " + ExlDataMgr.GetText(4901);
            }
            if (SpeedSlider != null)
            {
                SpeedSlider.value = (curShipSpeed * 1f) / (maxShipSpeed * 1f);
            }

            curShipLoad = int.Parse(line.GetRowField(ExlField_Ship.Load).ToString());
            maxShipLoad = int.Parse(line.GetRowField(ExlField_Ship.Load_Max).ToString());
            if (LoadLabel != null)
            {
                LoadLabel.text = GameCoinUtil.ToQianFenHaoString(curShipLoad) + " " + ExlDataMgr.GetText(4900);
            }
            if (LoadSlider != null)
            {
                LoadSlider.value = (curShipLoad * 1f) / (maxShipLoad * 1f);
            }

            if (_ShipName != null)
            {
                // Name and description fields hold translation keys that are resolved through
                // GetTranslation.
                _ShipName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
            }
            if (_ShipDes != null)
            {
                _ShipDes.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipDetail).ToString());
            }
        }


    }

    public void CloseTip()
    {
        // Closes through CloseWindowsBase, passing null.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
