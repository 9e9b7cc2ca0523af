/*
 * Shows a floating number with thousands separators and replays its fade and move tweens from the
 * start; TweenAFinish hides it again, and non-positive numbers are ignored.
 */
using UnityEngine;

public class AirAddNums : MonoBehaviour {
    public UILabel Numlabel;
    public TweenAlpha TA;
    public TweenPosition TP;

    public void InitAirAddNums(int num)
    {
        if (num <= 0)
            return;

        gameObject.SetActive(true);
        Numlabel.text = GameCoinUtil.ToQianFenHaoString(num); 

        TA.ResetToBeginning();
        TP.ResetToBeginning();

        TA.PlayForward();
        TP.PlayForward();
    }

    public void TweenAFinish()
    {
        gameObject.SetActive(false);
    }
}
