/*
 * Forwards a click to the assigned OnClickEvent delegate, passing the stored param object.
 */
using UnityEngine;

public class UIEventProcess : MonoBehaviour {

    public delegate void OnClickDelegate(Object parma);

    public OnClickDelegate OnClickEvent;

    public Object param;

    public void OnClick()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(param);
        }
    }
}
