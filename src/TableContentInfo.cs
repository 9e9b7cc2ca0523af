/*
 * Fills one row of a building score table from a BattleBuilding config row: the building names
 * stacked in one label, the alliance and personal points, and the behaviour type texts. Building
 * type 300 shows a single per-minute score row and can show a collection time. Every other type
 * shows the first-capture points plus a second per-minute row. The collection time container ends
 * up visible exactly when its label is.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableContentInfo : MonoBehaviour
{
   
    public UILabel BuildingNameLabel;
    public UILabel AllianceIntegralLabel;
    public UILabel BehaviourTypeLabel;
    public UILabel MemberIntegralLabel;

    public UILabel AllianceIntegralLabel2;
    public UILabel BehaviourTypeLabel2;
    public UILabel MemberIntegralLabel2;
    public UILabel CollectionTimeLabel;
    public GameObject CollectionTimeObj;

    /// <summary>
    /// Expects the row's BuildingType, LimitAllyPoint and PerMinAlliancePoint fields to parse as
    /// integers, because int.Parse throws otherwise; isShowRes only matters for type 300.
    /// </summary>
    public void RefreshTableContent(ExlRow row,bool isShowRes)
    {
        int buildingType = int.Parse(row.GetRowField(ExlField_BattleBuilding.BuildingType).ToString());
        AllianceIntegralLabel.text = row.GetRowField(ExlField_BattleBuilding.FirstAlliancePoint).ToString();
        MemberIntegralLabel.text = row.GetRowField(ExlField_BattleBuilding.FirstPersonalPoint).ToString();

        // The second row shows per-minute points followed by a translated unit suffix; the type
        // 300 branch later hides it.
        AllianceIntegralLabel2.text = string.Format("{0}/{1}", row.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString(), ExlDataMgr.GetTranslation("{1211133}"));
        MemberIntegralLabel2.text = string.Format("{0}/{1}", row.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString(), ExlDataMgr.GetTranslation("{1211133}"));
      

        // Cleared first because the loop appends; names are joined with newlines and get no
        // trailing one.
        BuildingNameLabel.text = string.Empty;
        List<string> nameArray = ExlField_BuildingDistribution.GetNameArrayByType(buildingType);

        for (int i = 0; i < nameArray.Count; i++)
        {
            BuildingNameLabel.text += nameArray[i];
            if (i < nameArray.Count - 1)
            {
                BuildingNameLabel.text += "\n";
            }
        }

        // Height grows by 26 per name, so three names give 78.
        BuildingNameLabel.height = nameArray.Count * 26;
        if (buildingType == 300)//资源点
        {
            if (isShowRes)
            {
                // When isShowRes is false the label keeps whatever visibility an earlier refresh
                // left it with.
                if (!CollectionTimeLabel.gameObject.activeSelf)
                {
                    CollectionTimeLabel.gameObject.SetActive(true);
                }

                //资源争夺需要指定读取 maxAllyPoint 而不是 firstAlliancePoint
                int firstPersonalPoint = int.Parse(row.GetRowField(ExlField_BattleBuilding.LimitAllyPoint).ToString());
                int PerMinPersonalPoint = int.Parse(row.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString());

                // The integer division happens before scaling: LimitAllyPoint 100 and
                // PerMinAlliancePoint 30 give 100/30 = 3, so the label reads "180 s".
                CollectionTimeLabel.text = string.Format("{0} s", (firstPersonalPoint/PerMinPersonalPoint)*60);
                               
            }
            // Fixed vertical position for this type, unlike the name-count based offset in the
            // other branch.
            BuildingNameLabel.transform.localPosition = new Vector3(BuildingNameLabel.transform.localPosition.x, 22);
            BehaviourTypeLabel.text = ExlDataMgr.GetText(2000918);

            // Overwrites the first-capture values set above with per-minute values, since this
            // type shows only one score row.
            AllianceIntegralLabel.text = string.Format("{0}/{1}", row.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString(), ExlDataMgr.GetTranslation("{1211133}"));
            MemberIntegralLabel.text = string.Format("{0}/{1}",row.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString(), ExlDataMgr.GetTranslation("{1211133}"));
            AllianceIntegralLabel2.gameObject.SetActive(false);
            BehaviourTypeLabel2.gameObject.SetActive(false);
            MemberIntegralLabel2.gameObject.SetActive(false);
        }
        else
        {
            // Moves the name block up 13, half of the 26-per-line height, for each name beyond the
            // first: three names give y = 36.
            BuildingNameLabel.transform.localPosition = new Vector3(BuildingNameLabel.transform.localPosition.x, 10+(nameArray.Count-1)*13);
            
            if(CollectionTimeLabel.gameObject.activeSelf)
            {
                CollectionTimeLabel.gameObject.SetActive(false);
            }
            
            BehaviourTypeLabel.text = ExlDataMgr.GetText(2000917);
            BehaviourTypeLabel2.text = ExlDataMgr.GetText(2000918);
            AllianceIntegralLabel2.gameObject.SetActive(true);
            BehaviourTypeLabel2.gameObject.SetActive(true);
            MemberIntegralLabel2.gameObject.SetActive(true);
        }
        // Syncs the container to the label's final state, which either branch may have changed.
        if (CollectionTimeObj.activeSelf != CollectionTimeLabel.gameObject.activeSelf)
        {
            CollectionTimeObj.SetActive(CollectionTimeLabel.gameObject.activeSelf);
        }
    }
}
