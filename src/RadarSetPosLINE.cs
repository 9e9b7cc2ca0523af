/*
 * setUiLine switches on the GameObject of the assigned line sprite.
 */
using UnityEngine;

public class RadarSetPosLINE : MonoBehaviour {

    public UISprite uilines;

    public void setUiLine()
    {
        uilines.gameObject.SetActive(true);
    }
}
