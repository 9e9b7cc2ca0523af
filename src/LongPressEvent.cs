/*
 * Runs the onPress delegates when the object is clicked, and the onRelease delegates when
 * ClickRelease is called. Update also times a hold while _IsPressed is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class LongPressEvent : MonoBehaviour {
    public List<EventDelegate> onPress = new List<EventDelegate>();

    public List<EventDelegate> onRelease = new List<EventDelegate>();

    private bool _IsPressed;
    private Vector2 _OldVector = Vector2.zero;
    private Vector2 _CurrVector = Vector2.zero;
    private float _CurrTime = 0f;
    /// <summary>
    /// Hold length in seconds that must be exceeded before ProcessPress runs.
    /// </summary>
    private float _LongPressTime = 0.5f;
    /// <summary>
    /// Set once the hold has fired, so ProcessPress runs at most once per hold.
    /// </summary>
    private bool _ProcessPress;
    /// <summary>
    /// Points to the most recently started instance; each later Start replaces it.
    /// </summary>
    public static LongPressEvent instance;

    void Start() {
        instance = this;
    }

    void Update() {
        if (!_IsPressed)
            return;

        _CurrVector = UICamera.lastTouchPosition;
        // If the touch is more than 20 pixels from _OldVector on either axis, the frame returns
        // without adding time. The timer pauses but is not reset.
        if (_CurrVector.x < _OldVector.x - 20 || _CurrVector.x > _OldVector.x + 20)
            return;

        if (_CurrVector.y < _OldVector.y - 20 || _CurrVector.y > _OldVector.y + 20)
            return;

        if (_ProcessPress == true)
            return;

        // Time accumulates across frames. At 60 fps the hold fires on roughly the 31st frame, when
        // the total first goes over 0.5.
        _CurrTime += Time.deltaTime;
        if (_CurrTime > _LongPressTime) {
            ProcessPress();
            _ProcessPress = true;
        }
    }

    void OnPress(bool pressed) {
    }

    void ProcessPress() {
    }

    void ProcessRelease() {
    }

    void OnClick() {
        ClickPress();
    }

    void ClickPress() {
        if (onPress != null)
            EventDelegate.Execute(onPress);
    }

    public void ClickRelease() {
        if (onRelease != null)
            EventDelegate.Execute(onRelease);
    }
}
