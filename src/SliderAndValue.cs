/*
 * Shows one ship attribute as a number, a type name and a two-part bar. SetValue picks the stat
 * pair for the id, turns the base value and the bonus into fractions of the stat's maximum, and
 * hands both to the SliderValueAndAddValue component on the slider. It also sets the attribute
 * description through CVAttributeDes on the same object.
 */
using UnityEngine;

public class SliderAndValue : MonoBehaviour
{

    public UILabel LabelValue;
    public UILabel AddLabelValue;
    public UISlider SliderValue;
    public UILabel TypeLabel;

    /// <summary>
    /// Base value as a fraction of the stat maximum.
    /// </summary>
    private float sliderValueTemp1;
    /// <summary>
    /// Bonus as a fraction of the stat maximum, trimmed so the two fractions add up to at most 1.
    /// </summary>
    private float sliderValueTemp2;

    void Start()
    {

    }

    /// <summary>
    /// Ids 1 to 5 select Attack, Defense, Health, Speed and Load. A bonus or total of zero or less
    /// returns before any label or bar is touched.
    /// </summary>
    public void SetValue(int id, ExlRow shipline, float fValue, float fTotalValue, bool isAdd = false)
    {
        if (fValue <= 0 || fTotalValue <= 0)
        {
            return;
        }
        if (LabelValue != null)
        {
            if (isAdd)
            {
                AddLabelValue.text = "+" + fValue;
            }
            else
            {
                AddLabelValue.text = "+" + fValue.ToString();
            }
        }
        if (SliderValue != null)
        {
            SliderValue.value = fValue / fTotalValue;
            int temp1 = 0;
            int temp2 = 0;
            switch (id)
            {
                case 1:
                    temp1 = (int)shipline.GetRowField(ExlField_Ship.Attack);
                    temp2 = (int)shipline.GetRowField(ExlField_Ship.Attack_Max);
                    break;
                case 2:
                    temp1 = (int)shipline.GetRowField(ExlField_Ship.Defense);
                    temp2 = (int)shipline.GetRowField(ExlField_Ship.Defense_Max);
                    break;
                case 3:
                    temp1 = (int)shipline.GetRowField(ExlField_Ship.Health);
                    temp2 = (int)shipline.GetRowField(ExlField_Ship.Health_Max);
                    break;
                case 4:
                    temp1 = (int)shipline.GetRowField(ExlField_Ship.Speed);
                    temp2 = (int)shipline.GetRowField(ExlField_Ship.Speed_Max);
                    break;
                case 5:
                    temp1 = (int)shipline.GetRowField(ExlField_Ship.Load);
                    temp2 = (int)shipline.GetRowField(ExlField_Ship.Load_Max);
                    break;
            }
            LabelValue.text = temp1.ToString();
            // Example: base 50 with maximum 200 gives 0.25; bonus 180 gives 0.9, and 1.15 is over
            // 1, so the bonus fraction becomes 0.75.
            sliderValueTemp1 = temp1 / (float)temp2;
            sliderValueTemp2 = fValue / temp2;
            if (sliderValueTemp1 + sliderValueTemp2 > 1)
            {
                sliderValueTemp2 = 1 - sliderValueTemp1;
            }

            // The bar is reset to 0 here and then given both fractions through Init.
            SliderValue.value = 0;
            SliderValue.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, AddLabelValue);
        }
        TypeLabel.text = GetTypeNameById(id);
        this.GetComponent<CVAttributeDes>().setDes(id);
    }
    /// <summary>
    /// Returns the localized name for ids 1 to 5 and an empty string for any other id.
    /// </summary>
    private string GetTypeNameById(int id)
    {
        switch (id)
        {
            case 1:
                return ExlDataMgr.GetText(5040);
            case 2:
                return ExlDataMgr.GetText(5042);
            case 3:
                return ExlDataMgr.GetText(5041);
            case 4:
                return ExlDataMgr.GetText(5037);
            case 5:
                return ExlDataMgr.GetText(5038);
        }
        return string.Empty;
    }
}
