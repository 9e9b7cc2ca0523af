/*
 * Forwards Unity's renderer visibility callbacks to subscribers of BecameVisibleProcessEvt,
 * passing true when any camera starts seeing this object and false when none does.
 */
using UnityEngine;

public class WorldLandObjBecameVisible : MonoBehaviour {
    public delegate void OnBecameVisibleProcess(bool visible);
    public event WorldLandObjBecameVisible.OnBecameVisibleProcess BecameVisibleProcessEvt;
    public void BecameVisibleProcess(bool visible)
    {
        if(BecameVisibleProcessEvt !=null)
        {
            BecameVisibleProcessEvt(visible);
        }
    }
    void OnBecameVisible()
    {
        BecameVisibleProcess(true);
    }
    void OnBecameInvisible()
    {
        BecameVisibleProcess(false);
    }
}
