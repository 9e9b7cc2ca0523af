using UnityEngine;

/// <summary>
/// Entry screen that starts its colour tween 0.2 s after Awake and destroys itself when the tween
/// calls back.
/// </summary>
public class EnterCityGameUI : MonoBehaviour
{

    public TweenColor tweenColor;

    // Use this for initialization
    void Awake()
    {
        if (tweenColor != null)
        {
            // The tween is held off so it starts only when BeginTweenColor runs.
            tweenColor.enabled = false;
        }
        Invoke("BeginTweenColor", 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
    }
    void BeginTweenColor()
    {
        if (tweenColor != null)
        {
            tweenColor.enabled = true;
        }
    }

    /// <summary>
    /// tween回调
    /// </summary>
    public void TweenScaleCallbackDestory()
    {
        // The object is destroyed at once, not at the end of the frame.
        DestroyImmediate(this.gameObject);
    }
}
