/*
 * Gives an attribute icon a press-and-hold tip: Start picks the description text for
 * attributeType, pressing the icon shows it and releasing hides it. setDes lets other code choose
 * the attribute by a small numeric id instead of the enum.
 */
using UnityEngine;

public class CVAttributeDes : MonoBehaviour
{
    public enum ATTRIBUTETYPE
    {
        attribute_health = 1,
        attribute_def = 2,
        attribute_zhihuili = 3,
        attribute_speed = 4,
        attribute_load = 5,
        attribute_gather = 6,
        attribut_Attack=7,
    }

    public ATTRIBUTETYPE attributeType;

    string Dec;
    /// <summary>
    /// Dec is resolved only here, so setDes must run before Start for its choice to change the
    /// shown text; a type with no case leaves Dec null.
    /// </summary>
    public void Start()
    {
        switch (attributeType)
        {
            case ATTRIBUTETYPE.attribute_health:
                Dec = ExlDataMgr.GetText(4906);
                break;
            case ATTRIBUTETYPE.attribute_gather:
                Dec = ExlDataMgr.GetText(4911);
                break;
            case ATTRIBUTETYPE.attribute_def:
                Dec = ExlDataMgr.GetText(4907);
                break;
            case ATTRIBUTETYPE.attribute_zhihuili:
                Dec = ExlDataMgr.GetText(4908);
                break;
            case ATTRIBUTETYPE.attribute_load:
                Dec = ExlDataMgr.GetText(4910);
                break;
            case ATTRIBUTETYPE.attribute_speed:
                Dec = ExlDataMgr.GetText(4909);
                break;
            case ATTRIBUTETYPE.attribut_Attack:
                Dec = ExlDataMgr.GetText(4905);
                break;
            default:
                break;

        }
    }
    float CountDown = 0;
    bool StartCountDown = false;
    /// <summary>
    /// Shows the tip anchored to this object; ClickPhotoUp closes it again.
    /// </summary>
    public void ClickPhotoDown()
    {
        ShowDes(Dec);
    }
    public void ClickPhotoUp()
    {
        HideDes();
    }
    void ShowDes(string des)
    {
        DesTipMgr.OnenTip(string.Empty, des, this.gameObject, new Vector3(30, 7, 0));
    }
    void HideDes()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Maps ids onto the enum, whose values differ: 1 gives attribut_Attack (7) and 3 gives
    /// attribute_health (1). Ids other than 1 to 5 keep the current type, and attribute_zhihuili
    /// and attribute_gather have no id here.
    /// </summary>
    public void setDes(int id)
    {

        switch (id)
        {
            case 1:
                attributeType = ATTRIBUTETYPE.attribut_Attack;
                break;
            case 2:
                attributeType = ATTRIBUTETYPE.attribute_def;
                break;
            case 3:
                attributeType = ATTRIBUTETYPE.attribute_health;
                break;
            case 4:
                attributeType = ATTRIBUTETYPE.attribute_speed;
                break;
            case 5:
                attributeType = ATTRIBUTETYPE.attribute_load;
                break;
            default:
                break;

        }
  
    }
}
