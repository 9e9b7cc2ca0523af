/*
 * Animates one resource icon flying to a target, then hides it and plays the matching gain
 * animation on the top bars. InitPos picks the sprite frames for type 10, 11 or 12, hides the
 * object and places it. InitTween activates it and configures the position and scale tweens, and
 * BeginMove restarts both. When the position tween ends, SetEffectActiveFalse hides the object,
 * fires the top-bar animation and schedules FinishClose; a later InitPos cancels that so the
 * object can be reused.
 */
using UnityEngine;

public class GetResEffectItem : MonoBehaviour
{
    public TweenPosition TP;
    public TweenScale TS;
    public UISpriteAnimation spriteAnim;
    private Vector3 fromPos = Vector3.zero;
    private Vector3 toPos = Vector3.zero;

    /// <summary>
    /// Stays -1 until InitPos. Types other than 10, 11 and 12 keep the previous sprite prefix and
    /// trigger no top-bar animation.
    /// </summary>
    private int curBuildType = -1;

    void Start()
    {
    }

    public void InitPos(int buildType, Vector3 fromPos)
    {
        // Cancels a pending FinishClose from a previous run so the reused object is not destroyed
        // mid-flight.
        CancelInvoke("FinishClose");
        curBuildType = buildType;
        if (buildType == 10)
        {
            spriteAnim.namePrefix = "kuangshi_0";
        }
        else if (buildType == 11)
        {
            spriteAnim.namePrefix = "mucai_0";
        }
        else if (buildType == 12)
        {
            spriteAnim.namePrefix = "liangshi_0";
        }
        gameObject.SetActive(false);
        TP.enabled = false;
        // Both tweens stay disabled so nothing moves until BeginMove.
        TS.enabled = false;

        gameObject.transform.position = fromPos;
    }

    public void InitTween(GetResEffectStruct item)
    {
        gameObject.SetActive(true);
        // The start point is the local position that InitPos produced from the world-space
        // fromPos.
        TP.from = this.gameObject.transform.localPosition;
        TP.to = item.ToPos;
        TP.duration = item.TPDuration;
        // Only the position tween's end drives cleanup; the scale tween's duration does not.
        TP.SetOnFinished(new EventDelegate(SetEffectActiveFalse));

        TS.from = item.FromScale;
        TS.to = item.ToScale;
        TS.duration = item.TSDuration;
    }

    public void BeginMove()
    {
        TP.enabled = true;
        TS.enabled = true;
        // Resetting before playing makes a reused tween start again from its from value.
        TP.ResetToBeginning();
        TP.PlayForward();
        TS.ResetToBeginning();
        TS.PlayForward();
    }

    private void SetEffectActiveFalse()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        if (curBuildType == 10)
        {
            if (WorldTopCity.Instance != null)
            {
                WorldTopCity.Instance.PlayGetUraniumAnim();
            }
            if (WorldTop.Instance != null)
            {
                WorldTop.Instance.PlayGetUraniumAnim();
            }
        }
        else if (curBuildType == 11)
        {
            if (WorldTopCity.Instance != null)
            {
                WorldTopCity.Instance.PlayGetOilAnim();
            }
            if (WorldTop.Instance != null)
            {
                WorldTop.Instance.PlayGetOilAnim();
            }
        }
        else if (curBuildType == 12)
        {
            if (WorldTopCity.Instance != null)
            {
                WorldTopCity.Instance.PlayGetElectricAnim();
            }
            if (WorldTop.Instance != null)
            {
                WorldTop.Instance.PlayGetElectricAnim();
            }
        }
        // Destroy is delayed rather than immediate; FinishClose destroys only if the object was
        // reactivated in the meantime without a new InitPos (which cancels it), otherwise it stays for reuse.
        Invoke("FinishClose", 4.0f);
    }

    private void FinishClose()
    {
        if (gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
        // Puts the sprite back on frame "a0" for the next use.
        spriteAnim.gameObject.GetComponent<UISprite>().spriteName = "a0";
    }

    public void SetEffectActive(bool isActive)
    {
        if (gameObject.activeSelf != isActive)
        {
            gameObject.SetActive(isActive);
        }
    }

}
