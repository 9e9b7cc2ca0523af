/*
 * Hides panel when pressed; if a QueueTimeUI instance exists, it first resets the city timer
 * buttons and the battle march highlights, and also resets the button positions unless
 * queueTimeTween.flag is 1.
 */
using UnityEngine;

public class QueuePanelClose : MonoBehaviour {

    private int _btnindex;
    public GameObject panel;
    CityTimeBtn _tween;
    public void Set(int btnindex,CityTimeBtn tween)
    {
        _btnindex = btnindex;
        _tween = tween;
    }

    void OnPress()
    {
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.CityTimeBT.AllResetPostion();
            QueueTimeUI.Instance.queueTimeBattleUi.ResetMarchBtnPosition();
            if (QueueTimeUI.Instance.queueTimeTween.flag != 1)
            {
                QueueTimeUI.Instance.CityTimeBT.AllResetBtPostion();
            }
        }
        panel.gameObject.SetActive(false);
    }
}
