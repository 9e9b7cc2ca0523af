/*
 * Shows the tooltip text des beside this object while pressed and closes it on release; empty text
 * or the string "null" shows nothing.
 */
using UnityEngine;

public class ShiporAirDes : MonoBehaviour
{
	[HideInInspector]
	public string des;
		
    public void ClickPhotoDown()
    {
        ShowDes(des);
    }

    public void ClickPhotoUp()
    {
        HideDes();
    }

    void ShowDes(string des)
    {
        if (des == string.Empty || des == "null")
        {
            return;
        }
        DesTipMgr.OnenTip(string.Empty, des, gameObject, new Vector3(-50, 50, 0), false, true);
    }

    void HideDes()
    {
        DesTipMgr.CloseTip();
    }
}
