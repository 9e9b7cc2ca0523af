/*
 * Gives a UI element a press-and-hold description tip. Start picks a localized text once for the
 * configured attribute type. Pressing shows that text through DesTipMgr, anchored to an object
 * chosen from the hierarchy, and releasing closes the tip.
 */
using UnityEngine;

public class CVAttributeDesNew : MonoBehaviour {

    /// <summary>
    /// The first member is set to 1 and the rest count up from there, so air_radar_Fire is 7,
    /// aircraftCarrier_ForceLa is 12 and aircraftCarrier_ExplorationLa is 17. The numbers in the
    /// trailing comments are not the text ids Start uses.
    /// </summary>
    public enum ATTRIBUTENEWTYPE
    {//属性介绍类型
        aircraftCarrier_radar_Command = 1,		//指挥-航母81079
        aircraftCarrier_radar_Life,		        //生命-航母81081
        aircraftCarrier_radar_Speed,		    //航速-航母81082
        aircraftCarrier_radar_Trans,		    //运输量-航母81083
        aircraftCarrier_radar_Plane,		    //攻击-舰载机
        aircraftCarrier_radar_Fire,		        //进攻-航母81080

        air_radar_Fire,				            //雷达_火控
        air_radar_Control,				        //雷达_控制
        air_radar_AttackScope,				    //雷达_攻击范围
        air_radar_InjuryDeepened,				//雷达_伤害加深
        air_radar_AuxiliaryDefense,             //雷达_辅助防御

        aircraftCarrier_ForceLa,				//战力-航母81087
        aircraftCarrier_HpLa,				    //生命-航母81081
        aircraftCarrier_ArmorLa,				//装甲-航母81089
        aircraftCarrier_SpeedLa,				//航速-航母81082
        aircraftCarrier_TruckLa,				//运输量-航母81090
        aircraftCarrier_ExplorationLa,			//侦察-航母81091
    }

    /// <summary>
    /// new ATTRIBUTENEWTYPE() is 0, which names no member. A component left at this default
    /// therefore gets no text in Start and never shows a tip.
    /// </summary>
    public ATTRIBUTENEWTYPE attributeType = new ATTRIBUTENEWTYPE();//哪种类型

    /// <summary>
    /// Description text, null until Start matches attributeType. It is computed only once, so
    /// changing attributeType after Start has no effect.
    /// </summary>
    string Dec;
    /// <summary>
    /// Each member maps to one text id through ExlDataMgr.GetText. The ids do not follow member
    /// order: air_radar_Control uses 2002050, while air_radar_AttackScope uses 2002049.
    /// </summary>
    public void Start()
    {
        switch (attributeType)
        {
            case ATTRIBUTENEWTYPE.aircraftCarrier_radar_Command:
                Dec = ExlDataMgr.GetText(2002055);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_radar_Life:
                Dec = ExlDataMgr.GetText(2002056);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_radar_Speed:
                Dec = ExlDataMgr.GetText(2002057);

                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_radar_Trans:
                Dec = ExlDataMgr.GetText(2002058);

                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_radar_Plane:
                Dec = ExlDataMgr.GetText(2002053);

                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_radar_Fire:
                Dec = ExlDataMgr.GetText(2002054);

                break;
            case ATTRIBUTENEWTYPE.air_radar_Fire:
                Dec = ExlDataMgr.GetText(2002048);
                break;
            case ATTRIBUTENEWTYPE.air_radar_Control:
                Dec = ExlDataMgr.GetText(2002050);

                break;
            case ATTRIBUTENEWTYPE.air_radar_AttackScope:
                Dec = ExlDataMgr.GetText(2002049);
                break;
            case ATTRIBUTENEWTYPE.air_radar_InjuryDeepened:
                Dec = ExlDataMgr.GetText(2002051);
                break;
            case ATTRIBUTENEWTYPE.air_radar_AuxiliaryDefense:
                Dec = ExlDataMgr.GetText(2002052);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_ForceLa:
                Dec = ExlDataMgr.GetText(2002059);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_HpLa:
                Dec = ExlDataMgr.GetText(2002060);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_ArmorLa:
                Dec = ExlDataMgr.GetText(2002061);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_SpeedLa:
                Dec = ExlDataMgr.GetText(2002062);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_TruckLa:
                Dec = ExlDataMgr.GetText(2002063);
                break;
            case ATTRIBUTENEWTYPE.aircraftCarrier_ExplorationLa:
                Dec = ExlDataMgr.GetText(2002064);
                break;
        }

    }

    /// <summary>
    /// Press handler, paired with ClickPhotoUp on release; it does nothing while Dec is null.
    /// </summary>
    public void ClickPhotoDown()
    {
        if (Dec != null)
        {
            ShowDes(Dec);
        }
    }

    /// <summary>
    /// Release handler; it calls HideDes even when the matching press showed no tip.
    /// </summary>
    public void ClickPhotoUp()
    {
        HideDes();
    }

    /// <summary>
    /// Anchors the tip to a particular ancestor depending on the hierarchy names: the grandparent
    /// when it is named AttrDiagramMgr or Slider, the parent under 2AttributeSlider or when the
    /// great-grandparent has one of those two names, otherwise this object itself. The tip always
    /// sits 20 units above that anchor. The checks run in that order, and each dereferences parents
    /// in turn, so the object must be at least two levels deep; the great-grandparent check is
    /// skipped when there is none.
    /// </summary>
    private void ShowDes(string des)
    {
        if (this.gameObject.transform.parent.gameObject.transform.parent.gameObject.name == "AttrDiagramMgr" ||
            this.gameObject.transform.parent.gameObject.transform.parent.gameObject.name == "Slider")
        {
            DesTipMgr.OnenTip(string.Empty,
            des, this.gameObject.transform.parent.gameObject.transform.parent.gameObject,
            new Vector3(0, 20, 0));
        }
        else if (this.gameObject.transform.parent.gameObject.name == "2AttributeSlider")
        {
            DesTipMgr.OnenTip(string.Empty,
            des, this.gameObject.transform.parent.gameObject,
            new Vector3(0, 20, 0));
        }
        else if (this.gameObject.transform.parent.parent.parent != null &&
            (this.gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.name == "AttrDiagramMgr" ||
            this.gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.name == "Slider"))
        {
            DesTipMgr.OnenTip(string.Empty,
            des, this.gameObject.transform.parent.gameObject,
            new Vector3(0, 20, 0));
        }
        else
        {
            DesTipMgr.OnenTip(string.Empty,
             des, this.gameObject,
             new Vector3(0, 20, 0));
        }
    }

    /// <summary>
    /// CloseTip is called with no reference to this object or to its text.
    /// </summary>
    private void HideDes()
    {
        DesTipMgr.CloseTip();
    }

}
