/*
 * Shows a clickable coordinate link in a mail. InitLabel stores land coordinates, anchors the
 * label to the given transform and writes the view-unit coordinates into the text. OnClick hides
 * the link, closes all panels, changes to scenes 1 and 0 and moves the world view to that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailAddJumpPoint : MonoBehaviour 
{
    public UILabel LabelContext;

    private int JumpX = 0;
    private int JumpY = 0;

    public void InitLabel(Transform topConGoTrans, string context, int x,int y)
    {
        JumpX = x;
        JumpY = y;
        WorldUnit unit = World.TransformLandToViewUnit(JumpX, JumpY);
        LabelContext.topAnchor.target = topConGoTrans;
        LabelContext.leftAnchor.target = topConGoTrans; 
        LabelContext.UpdateAnchors();
        // context is a format string whose {0} and {1} receive the view x and y.
        LabelContext.text = string.Format(context, unit.ViewUnitx, unit.ViewUnity);
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }


    void OnClick()
    {
        if(gameObject.activeSelf)
            gameObject.SetActive(false);

        List<int> sceneIDs = new List<int>();
        sceneIDs.Add(1);
        sceneIDs.Add(0);
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.Instance.OnSceneChange(sceneIDs, true);
        // Clicking converts with TransformLandToUnit, not the view conversion used for the label
        // text.
        WorldUnit unit = World.TransformLandToUnit(JumpX, JumpY);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
    }

	
}
