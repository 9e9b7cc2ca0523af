/*
 * Shows one equipment attribute row: its translated name and the value text as given.
 */
using UnityEngine;

public class EquipmentAtr : ComponentBase
{
    public UILabel AtrName;
    public UILabel AtrValue;

    public void Init(string name, string value)
    {
        AtrName.text = ExlDataMgr.GetTranslation(name);
        AtrValue.text = value;
    }
}
