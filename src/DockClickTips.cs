/*
 * Shows a description tip next to this object while it is pressed and closes it on release, both
 * through DesTipMgr.
 */
using net_pb;
using UnityEngine;

public class DockClickTips : MonoBehaviour
{

    /// <summary>
    /// Picks a case in ShowDes; values outside 1 to 6 fall to the default.
    /// </summary>
    public int index = 0;

    public void ClickUP()
    {
        DesTipMgr.CloseTip();
    }

    void ShowDes()
    {
        string str = string.Empty;
        switch (index)
        {
            case 1:
                str = string.Empty;
                break;
            case 2:
                str = string.Empty;
                break;
            case 3:
                str = string.Empty;
                break;
            case 4:
                str = string.Empty;
                break;
            case 5:
                str = string.Empty;
                break;
            case 6:
                str = string.Empty;
                break;
            default:
                break;
        }
        // The tip is anchored to this object at an offset of (30, 7, 0).
        DesTipMgr.OnenTip(string.Empty, str, gameObject, new Vector3(30, 7, 0), false);
    }

    public void ClickDown()
    {
        ShowDes();
    }
}
