/*
 * Shows a text bubble that fades in over half a second when it gets non-empty text. Update counts
 * down about four seconds of real time, then SetFalse plays the same TweenAlpha back to 0. Empty
 * text hides the object at once.
 */
using UnityEngine;
public class PowerAreaEmotionUI : MonoBehaviour
{

    public UILabel Dec;

    float countdown = 4;
    TweenAlpha Ta;

    bool Setfalsed = false;

    public void InitPowerAreaEmotionUI(string text)
    {
        Dec.text = text;

        if (text == string.Empty)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            countdown = 4;
            Setfalsed = false;
            gameObject.SetActive(true);

            if (Ta == null)
            {
                Ta = gameObject.AddComponent<TweenAlpha>();
            }

            Ta.from = 0;
            Ta.to = 1;
            Ta.duration = 0.5f;
            Ta.ResetToBeginning();
            Ta.PlayForward();

            Game.ExpressionMgr.TransformWithEmotion(Dec, true);
        }
    }

    void Update()
    {
        if (countdown >= 0)
        {
            countdown -= RealTime.deltaTime;
        }
        else
        {
            if (!Setfalsed)
            {

                Setfalsed = true;
                SetFalse();
            }
        }
    }

    /// <summary>
    /// Only fades alpha to 0; the GameObject stays active until the next empty text.
    /// </summary>
    void SetFalse()
    {
        Ta.from = 1;
        Ta.to = 0;
        Ta.ResetToBeginning();
        Ta.PlayForward();
    }
}
