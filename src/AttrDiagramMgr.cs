/*
 * Chooses between a five-axis and a six-axis radar layout and feeds it scores. Init shows the
 * matching backdrop and builds the mesh in DiagramControl. SetDiagram then reads one score, title
 * and level per axis for a carrier (type 1) or a plane (type 2) and passes each score to the
 * control. Init must come first because _pointCount bounds the SetDiagram loops.
 */
using System;
using UnityEngine;

public class AttrDiagramMgr: MonoBehaviour
{
    public GameObject Diagram_5;
    public GameObject Diagram_6;
    public AttrDiagramControl DiagramControl;
    public DiagramLabels[] DiagramAttrs_5;
    public DiagramLabels[] DiagramAttrs_6;
    [Serializable]
    public struct DiagramLabels
    {
        public UILabel TitleLabel;
        public UILabel LvLabel;
    }
  
    private int _pointCount;

    private UISortBehavior _SortBehavior;

    public UISortBehavior SortBehavior
    {
        get
        {
            if (_SortBehavior == null)
            {
                _SortBehavior = GetComponent<UISortBehavior>();
            }
            return _SortBehavior;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pointCount">点的个数(5或6)</param>
    /// <param name="radius">半径</param>
    public void Init(int pointCount, int radius)
    {
        _pointCount = pointCount;
        // Counts other than 5 or 6 leave both backdrops as they were but still reach
        // DiagramControl.Init, which rejects counts below 3.
        if (pointCount == 5)
        {
            Diagram_5.SetActive(true);
            Diagram_6.SetActive(false);
        }
        else if (pointCount == 6)
        {
            Diagram_5.SetActive(false);
            Diagram_6.SetActive(true);
        }

        if (DiagramControl != null)
        {
            DiagramControl.Init(pointCount, radius);
        }
    }

    public void SetDiagram(int type, int id)
    {
        GameDebug.Log("SetDiagram  type  : " + type + ", id :" + id + "., _pointCount==" + _pointCount);
        if (type == 1)
        {
            // Carrier data fills the six-axis labels. The length check skips labels for axes
            // beyond the array while still setting every mesh value.
            for (int i = 0; i < _pointCount; i++)
            {
                float temp = ExlField_CVScore.GetScore(id, i);
                DiagramControl.SetValue(i, temp);
                if (i < DiagramAttrs_6.Length)
                {
                    string title = ExlField_CVScore.GetTitleText(id, i);
                    DiagramAttrs_6[i].TitleLabel.text = title;
                    string lv = ExlField_CVScore.GetLevel(id, i);
                    DiagramAttrs_6[i].LvLabel.text = lv;
                }
            }
        }
        else if (type == 2)
        {
            for (int i = 0; i < _pointCount; i++)
            {
                float temp = ExlField_PlaneScore.GetScore(id, i);
                DiagramControl.SetValue(i, temp);
                if (i < DiagramAttrs_5.Length)
                {
                    string title = ExlField_PlaneScore.GetTitleText(id, i);
                    DiagramAttrs_5[i].TitleLabel.text = title;
                    string lv = ExlField_PlaneScore.GetLevel(id, i);
                    DiagramAttrs_5[i].LvLabel.text = lv;
                }
            }
        }

        // Toggling the object off and on makes Unity run its OnDisable and OnEnable again before
        // the sort behavior and parent panel are refreshed. Any type other than 1 or 2 reaches
        // here with no values set.
        DiagramControl.gameObject.SetActive(false);
        DiagramControl.gameObject.SetActive(true);
        if (SortBehavior != null)
        {
            SortBehavior.ReUpdate();
        }
        DiagramControl.refreshPanel();
    }
}
