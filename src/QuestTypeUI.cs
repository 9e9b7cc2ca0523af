/*
 * Lets a caller hide the assigned widget; nothing happens when none is set.
 */
using UnityEngine;

public class QuestTypeUI : MonoBehaviour {

    public GameObject Widget;

    public void setWidgetFalse()
    {
        if (Widget != null)
        {
            Widget.SetActive(false);
        }
    }
}
