/*
 * Fades all child widgets in on ShowUI, keeps them visible for m_KeepVisableInterval seconds, then
 * fades them out; onClicks hides them at once. Each fade starts a TweenColor per widget. When all
 * the tweens have reported finishing, TweenColorEnd is sent to this object.
 */
using UnityEngine;

public class UIFade : MonoBehaviour
{
    public float m_FadeOutInterval = 3.0f;
    public float m_FadeInInterval = 1.0f;

    public float m_KeepVisableInterval = 2.0f;
    private int m_AllWidgetCnt = 0;
    private int _CountShowWndNum = 0;

    private float _VisiableTime = 0f;
    private bool _Disvisiable = false;

    private void BeginAlphaObj_bw(float sa, float ea, float duration)
    {
        UIWidget[] obj = gameObject.GetComponentsInChildren<UIWidget>();
        // The count is taken from the widgets found now, and each finished tween lowers it by one.
        _CountShowWndNum = obj.Length;
        foreach (UIWidget ui in obj)
        {
            Color startColor = ui.color;
            startColor.a = sa;
            ui.color = startColor;

            Color endColor = ui.color;
            endColor.a = ea;
            TweenColor tc = TweenColor.Begin(ui.gameObject, duration, endColor);
            tc.callWhenFinished = "WndFinishTweenColor_bw";
            tc.eventReceiver = gameObject;
        }
    }

    void WndFinishTweenColor_bw(TweenColor tc)
    {
        _CountShowWndNum--;
        if (_CountShowWndNum <= 0)
        {
            gameObject.SendMessage("TweenColorEnd", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Update()
    {
        if (_Disvisiable)
        {
            // Counts down only while shown; reaching zero starts the fade-out once.
            _VisiableTime -= Time.deltaTime;
            if (_VisiableTime <= 0f)
            {
                BeginAlphaObj_bw(1, 0, m_FadeOutInterval);
                _Disvisiable = false;
            }
        }
    }

    public void ShowUI()
    {
        // While the widgets are already shown, only the visible timer restarts, with no new
        // fade-in.
        if (!_Disvisiable)
        {
            BeginAlphaObj_bw(0, 1, m_FadeInInterval);
        }
        _Disvisiable = true;
        _VisiableTime = m_KeepVisableInterval;
    }

    public void onClicks()
    {
        if (_Disvisiable)
        {
            // A zero-length tween to alpha 0 hides the widgets immediately.
            BeginAlphaObj_bw(0, 0, 0);
            _Disvisiable = false;
        }

    }
}
