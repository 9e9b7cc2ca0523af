/*
 * Fills one boost row with the name and formatted value of a boost id. Init scans the RoleBoosts
 * table for the row whose ID matches and branches on that row's boost type. Build and arm boosts
 * get a name, a plain or percentage value and a color based on the value's sign. Any other type
 * leaves both labels unchanged, and build boosts with four specific ids also get their value
 * wrapped in markup.
 */
using UnityEngine;
using net_pb;

public class PvePirateDetailBoots : MonoBehaviour
{
    public UILabel TypeNameLab;
    public UILabel ValueLabel;
    private int _valueType;

    public void Init(int profileId, int myValue)
    {
        int profileType = 0;
        string translationId = string.Empty;
        // Scans every row. If several rows share the id, the last match wins; with no match,
        // profileType stays 0.
        for (int i = 0; i < ExlDataMgr.RoleBoosts.GetRowCount(); i++)
        {
            ExlRow temp = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
            int curid = (int)temp.GetRowField(ExlField_RoleBoosts.ID);
            if (curid == profileId)
            {
                profileType = (int)temp.GetRowField(ExlField_RoleBoosts.BoostType);
                translationId = temp.GetRowField(ExlField_RoleBoosts.BoostsInfo).ToString();
            }
        }

        if (profileType == (int)PBNavyType.PBNavyType_BUILD)
        {
            TypeNameLab.text = ExlField_RoleBoosts.GetBoostsName(profileId);

            int valueType = ExlField_RoleBoosts.GetValueType(profileId);
            // Stored only on the build-boost path.
            _valueType = valueType;
            // Value type 0 shows the number through ToQianFenHaoString. Type 1 treats the value as
            // ten-thousandths, so 2500 gives 2500 / 10000 * 100 = "25%". Other types keep the
            // previous text.
            if (valueType == 0)
            {
                ValueLabel.text = GameCoinUtil.ToQianFenHaoString(myValue);
            }
            else if (valueType == 1)
            {
                ValueLabel.text = (myValue / 10000f) * 100f + "%";
            }

            //颜色调整
            if (myValue > 0)
            {
                // Positive values are tinted green and negative values red, and zero is white.
                ValueLabel.color = new Color(155f / 255f, 1f, 124f / 255f, 1);
            }
            else if (myValue == 0)
            {
                ValueLabel.color = Color.white;
            }
            else
            {
                ValueLabel.color = new Color(1f, 83f / 255f, 83f / 255f, 1);
            }

            //特殊加成文字高亮
            if (profileId == (int)PBNavyBoost.NAVY_BUILD_T_DAMAGE || profileId == (int)PBNavyBoost.NAVY_BUILD_T_DEF || profileId == (int)PBNavyBoost.NAVY_BUILD_DAMAGE || profileId == (int)PBNavyBoost.NAVY_BUILD_HP)
            {
                string tempValue = ValueLabel.text;
                // The value text is wrapped in NGUI [u] and [-] markup.
                ValueLabel.text = "[u]" + tempValue + "[-]";
            }
        }
        else if (profileType == (int)PBNavyType.PBNavyType_ARM)
        {
            TypeNameLab.text = ExlField_RoleBoosts.GetBoostsName(profileId);

            int valueType = ExlField_RoleBoosts.GetValueType(profileId);
            if (valueType == 0)
            {
                ValueLabel.text = GameCoinUtil.ToQianFenHaoString(myValue);
            }
            else if (valueType == 1)
            {
                ValueLabel.text = (myValue / 10000f) * 100f + "%";
            }


            // Overrides the name set above with the translation of the row's BoostsInfo text.
            TypeNameLab.text = ExlDataMgr.GetTranslation(translationId);

            //颜色调整
            if (myValue > 0)
            {
                ValueLabel.color = new Color(155f / 255f, 1f, 124f / 255f, 1);
            }
            else if (myValue == 0)
            {
                ValueLabel.color = Color.white;
            }
            else
            {
                ValueLabel.color = new Color(1f, 83f / 255f, 83f / 255f, 1);
            }
        }
    }
}
