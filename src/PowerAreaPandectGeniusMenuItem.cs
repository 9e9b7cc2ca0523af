/*
 * A building entry in a menu with a check mark. SetValue stores and shows the checked state, and a
 * click reports the building id and the current state to the parent UI.
 */
using UnityEngine;
using net_pb;

public class PowerAreaPandectGeniusMenuItem : MonoBehaviour 
{
    public UILabel LabName;
    public GameObject ObjCheckMark;

    private bool _value;
    private PowerAreaPandectUI _parentUI;
    private net_pb.PBPeculiarBuildInfo _info;
    public PBPeculiarBuildInfo Info
    {
        get
        {
            return _info;
        }
    }

    public void Initial(net_pb.PBPeculiarBuildInfo info, PowerAreaPandectUI parentUI)
    {
        _parentUI = parentUI;
        // Stored before the row lookup, so even with a missing table row, clicks still report this
        // building.
        _info = info;
        ExlRow row = ExlField_AbilityAreaBuiding.GetLineByBuildingId(info.buildId);
        if (row == null)
        {
            return;
        }
        LabName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AbilityAreaBuiding.BuildingText).ToString());
    }

    public void SetValue(bool value)
    {
        // Kept so the click can pass the state as it is before any change.
        _value = value;
        ObjCheckMark.SetActive(value);
    }

    public void OnClickThis()
    {
        if (_parentUI == null || _info == null)
        {
            return;
        }

        // Passes the current value; the tile itself changes nothing here, and the parent decides
        // what happens next.
        _parentUI.SetShowMenuId(_info.buildId, _value);
    }
}
